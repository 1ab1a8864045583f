/*
 * Edits the user settings. The constructor fills each list and then selects entries from the
 * stored values. SetLanguage relabels the form and rebuilds the cell ID list. Apply, whose
 * DialogResult is OK, writes every field back, saves and switches the language. Abort's result
 * makes the caller skip its refresh.
 */
using System;
using System.Windows.Forms;
using HuaweiNet.Text;

namespace HuaweiNet
{
	/// <summary>
	/// Settings dialog. Apply saves Settings.Default; Abort changes nothing.
	/// </summary>
	public class FormSettings : Form
	{
		public FormSettings()
		{
			InitializeComponent();

			// Enum names come in value order, so the selected index equals the stored AccessMethod
			// value: Token is 0 and Login is 1.
			this.comboBoxAccess.Items.AddRange(Enum.GetNames(typeof(AccessMethod)));
			foreach (Language language in LanguageContainer.Get())
			{
				this.comboBoxLanguage.Items.Add(language.Text);
			}
			// The list follows ColorContainer order, so the stored Color is an index into it.
			this.comboBoxColor.Items.AddRange(ColorContainer.Get().ToArray());
			this.numericRefresh.SetUnit("s");

			this.textBoxHost.Text = Settings.Default.Host;
			// A stored index beyond the list makes the SelectedIndex setter throw
			// ArgumentOutOfRangeException.
			this.comboBoxAccess.SelectedIndex = Settings.Default.AccessMethod;
			this.comboBoxLanguage.SelectedIndex = LanguageContainer.GetIndexByPrefix(Settings.Default.Language);
			this.comboBoxColor.SelectedIndex = Settings.Default.Color;
			// Minimum and Maximum are already set by InitializeComponent, so a stored value
			// outside 1 to 60 throws here.
			this.numericRefresh.Value = Settings.Default.RefreshInterval;

			SetLanguage();
		}

		public void SetLanguage()
		{
			this.Text = Localization.getString("LANG_Settings");
			this.btnApply.Text = Localization.getString("LANG_Apply");
			this.btnAbort.Text = Localization.getString("LANG_Cancel");
			this.labelHost.Text = Localization.getString("LANG_Host");
			this.labelAccess.Text = Localization.getString("LANG_AccessMethod");
			this.labelPassword.Text = Localization.getString("LANG_Password");
			this.labelCellId.Text = Localization.getString("LANG_CellId");
			this.labelLanguage.Text = Localization.getString("LANG_Language");
			this.labelColor.Text = Localization.getString("LANG_Color");
			this.labelRefresh.Text = Localization.getString("LANG_Refresh");

			// Clearing also drops the selection, which is why it is set again below. The items
			// follow CellIdFormatting order: Hexadecimal is 0 and Decimal is 1.
			this.comboBoxCellId.Items.Clear();
			this.comboBoxCellId.Items.Add(Localization.getString("LANG_Hexadecimal"));
			this.comboBoxCellId.Items.Add(Localization.getString("LANG_Decimal"));
			this.comboBoxCellId.SelectedIndex = Settings.Default.CellIdFormatting;
		}

		private void btnAbort_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			Settings.Default.Host = this.textBoxHost.Text.Trim();
			Settings.Default.AccessMethod = this.comboBoxAccess.SelectedIndex;
			// An empty field keeps the stored password.
			if (this.textBoxPassword.Text != String.Empty)
			{
				// The typed text goes through a SecureString and is stored as Base64 text that
				// only this Windows user can decrypt.
				Settings.Default.Password = CryptString.EncryptString(CryptString.ToSecureString(this.textBoxPassword.Text));
			}
			Settings.Default.CellIdFormatting = this.comboBoxCellId.SelectedIndex;
			// The language is stored as its prefix, such as "de-DE", not as a list index.
			Settings.Default.Language = LanguageContainer.GetPrefix(this.comboBoxLanguage.SelectedIndex);
			Settings.Default.Color = this.comboBoxColor.SelectedIndex;
			Settings.Default.RefreshInterval = (int)this.numericRefresh.Value;
			Settings.Default.Save();

			// Switches the text lookup before the main window calls its own SetLanguage on OK.
			Localization.UpdateLanguage(Settings.Default.Language);
		}

		#region Designer-Teil

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Label labelHost;
		private System.Windows.Forms.TextBox textBoxHost;
		private System.Windows.Forms.Label labelAccess;
		private System.Windows.Forms.ComboBox comboBoxAccess;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelCellId;
		private System.Windows.Forms.ComboBox comboBoxCellId;
		private System.Windows.Forms.Label labelLanguage;
		private System.Windows.Forms.ComboBox comboBoxLanguage;
		private System.Windows.Forms.Label labelColor;
		private System.Windows.Forms.ComboBox comboBoxColor;
		private System.Windows.Forms.Label labelRefresh;
		private HuaweiNet.NumericUpDownEx numericRefresh;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBoxSettings = new System.Windows.Forms.GroupBox();
			this.labelHost = new System.Windows.Forms.Label();
			this.textBoxHost = new System.Windows.Forms.TextBox();
			this.labelAccess = new System.Windows.Forms.Label();
			this.comboBoxAccess = new System.Windows.Forms.ComboBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelCellId = new System.Windows.Forms.Label();
			this.comboBoxCellId = new System.Windows.Forms.ComboBox();
			this.labelLanguage = new System.Windows.Forms.Label();
			this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
			this.labelColor = new System.Windows.Forms.Label();
			this.comboBoxColor = new System.Windows.Forms.ComboBox();
			this.labelRefresh = new System.Windows.Forms.Label();
			this.numericRefresh = new HuaweiNet.NumericUpDownEx();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnAbort = new System.Windows.Forms.Button();
			this.groupBoxSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxSettings
			// 
			this.groupBoxSettings.Controls.Add(this.labelHost);
			this.groupBoxSettings.Controls.Add(this.textBoxHost);
			this.groupBoxSettings.Controls.Add(this.labelAccess);
			this.groupBoxSettings.Controls.Add(this.comboBoxAccess);
			this.groupBoxSettings.Controls.Add(this.labelPassword);
			this.groupBoxSettings.Controls.Add(this.textBoxPassword);
			this.groupBoxSettings.Controls.Add(this.labelCellId);
			this.groupBoxSettings.Controls.Add(this.comboBoxCellId);
			this.groupBoxSettings.Controls.Add(this.labelLanguage);
			this.groupBoxSettings.Controls.Add(this.comboBoxLanguage);
			this.groupBoxSettings.Controls.Add(this.labelColor);
			this.groupBoxSettings.Controls.Add(this.comboBoxColor);
			this.groupBoxSettings.Controls.Add(this.labelRefresh);
			this.groupBoxSettings.Controls.Add(this.numericRefresh);
			this.groupBoxSettings.Location = new System.Drawing.Point(5, 1);
			this.groupBoxSettings.Name = "groupBoxSettings";
			this.groupBoxSettings.Size = new System.Drawing.Size(324, 214);
			this.groupBoxSettings.TabIndex = 0;
			this.groupBoxSettings.TabStop = false;
			// 
			// labelHost
			// 
			this.labelHost.AutoSize = true;
			this.labelHost.Location = new System.Drawing.Point(6, 23);
			this.labelHost.Name = "labelHost";
			this.labelHost.Text = "-";
			// 
			// textBoxHost
			// 
			this.textBoxHost.Location = new System.Drawing.Point(130, 20);
			this.textBoxHost.Name = "textBoxHost";
			this.textBoxHost.Size = new System.Drawing.Size(188, 21);
			this.textBoxHost.TabIndex = 1;
			// 
			// labelAccess
			// 
			this.labelAccess.AutoSize = true;
			this.labelAccess.Location = new System.Drawing.Point(6, 51);
			this.labelAccess.Name = "labelAccess";
			this.labelAccess.Text = "-";
			// 
			// comboBoxAccess
			// 
			this.comboBoxAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAccess.Location = new System.Drawing.Point(130, 48);
			this.comboBoxAccess.Name = "comboBoxAccess";
			this.comboBoxAccess.Size = new System.Drawing.Size(188, 21);
			this.comboBoxAccess.TabIndex = 2;
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(6, 79);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Text = "-";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.UseSystemPasswordChar = true;
			this.textBoxPassword.Location = new System.Drawing.Point(130, 76);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(188, 21);
			this.textBoxPassword.TabIndex = 3;
			// 
			// labelCellId
			// 
			this.labelCellId.AutoSize = true;
			this.labelCellId.Location = new System.Drawing.Point(6, 107);
			this.labelCellId.Name = "labelCellId";
			this.labelCellId.Text = "-";
			// 
			// comboBoxCellId
			// 
			this.comboBoxCellId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCellId.Location = new System.Drawing.Point(130, 104);
			this.comboBoxCellId.Name = "comboBoxCellId";
			this.comboBoxCellId.Size = new System.Drawing.Size(188, 21);
			this.comboBoxCellId.TabIndex = 4;
			// 
			// labelLanguage
			// 
			this.labelLanguage.AutoSize = true;
			this.labelLanguage.Location = new System.Drawing.Point(6, 135);
			this.labelLanguage.Name = "labelLanguage";
			this.labelLanguage.Text = "-";
			// 
			// comboBoxLanguage
			// 
			this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLanguage.Location = new System.Drawing.Point(130, 132);
			this.comboBoxLanguage.Name = "comboBoxLanguage";
			this.comboBoxLanguage.Size = new System.Drawing.Size(188, 21);
			this.comboBoxLanguage.TabIndex = 5;
			// 
			// labelColor
			// 
			this.labelColor.AutoSize = true;
			this.labelColor.Location = new System.Drawing.Point(6, 163);
			this.labelColor.Name = "labelColor";
			this.labelColor.Text = "-";
			// 
			// comboBoxColor
			// 
			this.comboBoxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxColor.Location = new System.Drawing.Point(130, 160);
			this.comboBoxColor.Name = "comboBoxColor";
			this.comboBoxColor.Size = new System.Drawing.Size(188, 21);
			this.comboBoxColor.TabIndex = 6;
			// 
			// labelRefresh
			// 
			this.labelRefresh.AutoSize = true;
			this.labelRefresh.Location = new System.Drawing.Point(6, 191);
			this.labelRefresh.Name = "labelRefresh";
			this.labelRefresh.Text = "-";
			// 
			// numericRefresh
			// 
			this.numericRefresh.Minimum = 1;
			this.numericRefresh.Maximum = 60;
			this.numericRefresh.Location = new System.Drawing.Point(130, 188);
			this.numericRefresh.Name = "numericRefresh";
			this.numericRefresh.Size = new System.Drawing.Size(188, 21);
			this.numericRefresh.TabIndex = 7;
			// 
			// btnApply
			// 
			this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnApply.Location = new System.Drawing.Point(71, 221);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(96, 26);
			this.btnApply.TabIndex = 8;
			this.btnApply.Text = "-";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnAbort
			// 
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnAbort.Location = new System.Drawing.Point(171, 221);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(96, 26);
			this.btnAbort.TabIndex = 9;
			this.btnAbort.Text = "-";
			this.btnAbort.UseVisualStyleBackColor = true;
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// FormSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(334, 252);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.groupBoxSettings);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "-";
			this.groupBoxSettings.ResumeLayout(false);
			this.groupBoxSettings.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
