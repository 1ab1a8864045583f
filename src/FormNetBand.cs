using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HuaweiNet.Text;

namespace HuaweiNet
{
	/// <summary>
	/// Band selection dialog. The chosen index reaches GlobalVar.BandIndex only through Apply.
	/// </summary>
	public class FormNetBand : Form
	{
		public FormNetBand()
		{
			InitializeComponent();

			//icons
			this.btnAbort.Image = IconTools.GetIcon(new IconStruct(IconResource.shell32Dll, 131, ShellIconSize.SmallIcon)).ToBitmap();
			this.btnAbort.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnApply.Image = IconTools.GetIcon(new IconStruct(IconResource.shell32Dll, 144, ShellIconSize.SmallIcon)).ToBitmap();
			this.btnApply.TextImageRelation = TextImageRelation.ImageBeforeText;

			// Items follow the order of BandContainer.Get(), so the stored index is a position in
			// that list.
			foreach (NetBand v in BandContainer.Get())
			{
				// Bands 0 and 44 show their text alone. Every other band gets an "only … / band N"
				// label.
				if (v.Band == 0 || v.Band == 44)
				{
					comboBoxBand.Items.Add(v.Text);
				}
				else
				{
					comboBoxBand.Items.Add(Localization.getString("LANG_Only") + " " + v.Text + " / " + Localization.getString("LANG_Band") + " " + v.Band.ToString());
				}
			}
			// Must be below the item count, otherwise the ComboBox throws
			// ArgumentOutOfRangeException.
			comboBoxBand.SelectedIndex = GlobalVar.BandIndex;

			SetLanguage();
		}

		public void SetLanguage()
		{
			this.Text = Localization.getString("LANG_FrequencyBand") + " " + Localization.getString("LANG_Set");
			this.btnApply.Text = Localization.getString("LANG_Apply");
			this.btnAbort.Text = Localization.getString("LANG_Cancel");
			this.labelDescBand.Text = Localization.getString("LANG_FrequencyBand");
			this.labelDescBandInfo.Text = Localization.getString("LANG_BandInfo");
		}

		private void btnAbort_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Apply has DialogResult OK, so the form closes after this handler stores the index.
			GlobalVar.BandIndex = comboBoxBand.SelectedIndex;
		}

		#region Designer-Teil

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBoxBand;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Label labelDescBandInfo;
		private System.Windows.Forms.Label labelDescBand;
		private System.Windows.Forms.ComboBox comboBoxBand;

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
			this.groupBoxBand = new System.Windows.Forms.GroupBox();
			this.comboBoxBand = new System.Windows.Forms.ComboBox();
			this.labelDescBand = new System.Windows.Forms.Label();
			this.labelDescBandInfo = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnAbort = new System.Windows.Forms.Button();
			this.groupBoxBand.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxBand
			// 
			this.groupBoxBand.Controls.Add(this.comboBoxBand);
			this.groupBoxBand.Controls.Add(this.labelDescBand);
			this.groupBoxBand.Controls.Add(this.labelDescBandInfo);
			this.groupBoxBand.Location = new System.Drawing.Point(5, 1);
			this.groupBoxBand.Name = "groupBoxBand";
			this.groupBoxBand.Size = new System.Drawing.Size(324, 84);
			this.groupBoxBand.TabIndex = 1;
			this.groupBoxBand.TabStop = false;
			// 
			// comboBoxBand
			// 
			this.comboBoxBand.DropDownHeight = 200;
			this.comboBoxBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBand.FormattingEnabled = true;
			this.comboBoxBand.IntegralHeight = false;
			this.comboBoxBand.Location = new System.Drawing.Point(98, 17);
			this.comboBoxBand.Name = "comboBoxBand";
			this.comboBoxBand.Size = new System.Drawing.Size(220, 21);
			this.comboBoxBand.TabIndex = 1;
			// 
			// labelDescBand
			// 
			this.labelDescBand.AutoSize = true;
			this.labelDescBand.Location = new System.Drawing.Point(6, 20);
			this.labelDescBand.Name = "labelDescBand";
			this.labelDescBand.Size = new System.Drawing.Size(10, 13);
			this.labelDescBand.TabIndex = 2;
			this.labelDescBand.Text = "-";
			// 
			// labelDescBandInfo
			// 
			this.labelDescBandInfo.ForeColor = System.Drawing.Color.DarkRed;
			this.labelDescBandInfo.Location = new System.Drawing.Point(6, 47);
			this.labelDescBandInfo.Name = "labelDescBandInfo";
			this.labelDescBandInfo.Size = new System.Drawing.Size(311, 34);
			this.labelDescBandInfo.TabIndex = 1;
			this.labelDescBandInfo.Text = "-";
			// 
			// btnApply
			// 
			this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnApply.Location = new System.Drawing.Point(71, 90);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(96, 26);
			this.btnApply.TabIndex = 3;
			this.btnApply.Text = "-";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnAbort
			// 
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnAbort.Location = new System.Drawing.Point(171, 90);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(96, 26);
			this.btnAbort.TabIndex = 2;
			this.btnAbort.Text = "-";
			this.btnAbort.UseVisualStyleBackColor = true;
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// FormNetBand
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(334, 121);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.groupBoxBand);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNetBand";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "-";
			this.groupBoxBand.ResumeLayout(false);
			this.groupBoxBand.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}

}
