/*
 * Builds an About dialog, fills its captions from the localization lookup and global app values,
 * and paints a white background with a light band behind the close button, plus the executable's
 * icon. The constructor must call InitializeComponent first, because the icon load, the Paint
 * hookup, SetLanguage and the stored button position all use the controls it creates. The link
 * labels hand their pages to the shell, and the button closes the form.
 */
using HuaweiNet.Text;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace HuaweiNet
{
	public class About : Form
	{
		/// <summary>
		/// Icon of the running executable. It stays null if extraction throws, and the paint
		/// handler then skips drawing it.
		/// </summary>
		private Icon ico;
		/// <summary>
		/// Close button position captured once at construction and used as the anchor for the
		/// painted band.
		/// </summary>
		private Point location;

		private System.ComponentModel.IContainer components;
		private Label labelAppName;
		private Button btnClose;
		private Label labelDev;
		private Label labelVersion;
		private Label labelBuildTime;
		private System.Windows.Forms.Label labelDevTester;
		private System.Windows.Forms.Label labelAboutText;
		private System.Windows.Forms.LinkLabel linkLabelFeedback;
		private System.Windows.Forms.LinkLabel linkLabelVersion;
		private Label labelTranslator;

		public About()
		{
			InitializeComponent();

			try
			{
				// If extraction fails, the error is shown and the dialog still opens, with ico
				// left unset and no icon painted.
				ico = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location);
			}
			catch (System.ArgumentException e)
			{
				MessageBox.Show(e.Message);
			}

			this.Paint += new PaintEventHandler(NoticePaint);
			SetLanguage();
			// The paint band is positioned from the button's place on the form, which is read only
			// once, here. If the button moves or the layout scales, the band will not follow.
			location = btnClose.Location;
		}

		/// <summary>
		/// Public, so it can be run again to refresh every caption after a language switch. The
		/// build time uses a fixed day-first, 24-hour pattern that does not follow the chosen
		/// language.
		/// </summary>
		public void SetLanguage()
		{
			this.Text = Localization.getString("LANG_About") + " " + GlobalVar.appName;
			btnClose.Text = Localization.getString("LANG_Close");
            labelAppName.Text = GlobalVar.appName;
            labelBuildTime.Text = String.Format("Build time: {0:d/M/yyyy HH:mm:ss}", GlobalVar.appBuildTime);
            labelVersion.Text = $"{Localization.getString("LANG_Version")}: {GlobalVar.appVersion}";
            labelDev.Text = Localization.getString("LANG_Developer");
            labelDevTester.Text = Localization.getString("LANG_Devtester");
            linkLabelFeedback.Text = Localization.getString("LANG_Feedback");
            linkLabelVersion.Text = Localization.getString("LANG_Newversion");
			labelAboutText.Text = Localization.getString("LANG_Abouttext");
			labelTranslator.Text = Localization.getString("LANG_Translator");
		}

		private void NoticePaint(object sender, PaintEventArgs e)
		{
            // With the designer values this is 351 - 37 - 16 = 298. The 300-pixel band drawn from
            // there reaches past the 395-pixel client height, so it fills to the bottom.
            var bandTop = location.Y - btnClose.Size.Height - 16;
            // background brush
            e.Graphics.FillRectangle(new SolidBrush(Color.White), this.ClientRectangle);

            // Four-pixel strip along the band's top edge, shaded from darker to lighter as a
            // divider.
            Rectangle borderTop = new Rectangle(0, bandTop, 400, 4);
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(241, 245, 251)), new Rectangle(0, bandTop, 400, 300));

            LinearGradientBrush borderBrush = new LinearGradientBrush(
                borderTop,
                Color.FromArgb(204, 217, 234),
                Color.FromArgb(241, 245, 251),
                LinearGradientMode.Vertical);

            e.Graphics.FillRectangle(borderBrush, borderTop);
            Rectangle appIconRectangle = new Rectangle(16, 22, 32, 32);
            if (ico != null)
            {
                e.Graphics.DrawIcon(ico, appIconRectangle);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

		private void linkLabelFeedback_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Passing a web address to Process.Start relies on the shell opening it in the default
			// browser.
			Process.Start("http://www.watchtool.example/lte-forum/forum.php");
		}

        private void linkVersion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(Localization.GetLanguageId() == "de-DE" ? "http://www.watchtool.example/ltewatch/huawei.php" : "http://www.watchtool.example/ltewatch/huawei.php");
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every caption starts as a "-" placeholder until SetLanguage replaces it. Layout stays
		/// suspended while the controls are configured.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelAppName = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.labelDev = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelBuildTime = new System.Windows.Forms.Label();
			this.labelDevTester = new System.Windows.Forms.Label();
			this.labelAboutText = new System.Windows.Forms.Label();
			this.linkLabelFeedback = new System.Windows.Forms.LinkLabel();
			this.linkLabelVersion = new System.Windows.Forms.LinkLabel();
			this.labelTranslator = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelAppName
			// 
			this.labelAppName.AutoSize = true;
			this.labelAppName.BackColor = System.Drawing.Color.Transparent;
			this.labelAppName.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelAppName.ForeColor = System.Drawing.Color.FromArgb(202, 7, 32);
			this.labelAppName.Location = new System.Drawing.Point(91, 31);
			this.labelAppName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelAppName.Name = "labelAppName";
			this.labelAppName.Size = new System.Drawing.Size(28, 37);
			this.labelAppName.TabIndex = 0;
			this.labelAppName.Text = "-";
			this.labelAppName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(129, 351);
			this.btnClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 37);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "-";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// labelDev
			// 
			this.labelDev.AutoSize = true;
			this.labelDev.BackColor = System.Drawing.Color.Transparent;
			this.labelDev.Location = new System.Drawing.Point(96, 168);
			this.labelDev.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelDev.Name = "labelDev";
			this.labelDev.Size = new System.Drawing.Size(14, 20);
			this.labelDev.TabIndex = 3;
			this.labelDev.Text = "-";
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.BackColor = System.Drawing.Color.Transparent;
			this.labelVersion.Location = new System.Drawing.Point(96, 103);
			this.labelVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(14, 20);
			this.labelVersion.TabIndex = 4;
			this.labelVersion.Text = "-";
			// 
			// labelBuildTime
			// 
			this.labelBuildTime.AutoSize = true;
			this.labelBuildTime.BackColor = System.Drawing.Color.Transparent;
			this.labelBuildTime.Location = new System.Drawing.Point(96, 130);
			this.labelBuildTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelBuildTime.Name = "labelBuildTime";
			this.labelBuildTime.Size = new System.Drawing.Size(14, 20);
			this.labelBuildTime.TabIndex = 5;
			this.labelBuildTime.Text = "-";
			// 
			// labelDevTester
			// 
			this.labelDevTester.AutoSize = true;
			this.labelDevTester.BackColor = System.Drawing.Color.Transparent;
			this.labelDevTester.Location = new System.Drawing.Point(96, 194);
			this.labelDevTester.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelDevTester.Name = "labelDevTester";
			this.labelDevTester.Size = new System.Drawing.Size(14, 20);
			this.labelDevTester.TabIndex = 6;
			this.labelDevTester.Text = "-";
			// 
			// labelAboutText
			// 
			this.labelAboutText.AutoSize = true;
			this.labelAboutText.BackColor = System.Drawing.Color.Transparent;
			this.labelAboutText.Font = new System.Drawing.Font("Verdana", 6.25F);
			this.labelAboutText.Location = new System.Drawing.Point(96, 68);
			this.labelAboutText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelAboutText.Name = "labelAboutText";
			this.labelAboutText.Size = new System.Drawing.Size(15, 16);
			this.labelAboutText.TabIndex = 7;
			this.labelAboutText.Text = "-";
			this.labelAboutText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// linkLabelFeedback
			// 
			this.linkLabelFeedback.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
			this.linkLabelFeedback.AutoSize = true;
			this.linkLabelFeedback.BackColor = System.Drawing.SystemColors.Window;
			this.linkLabelFeedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelFeedback.LinkColor = System.Drawing.SystemColors.Highlight;
			this.linkLabelFeedback.Location = new System.Drawing.Point(96, 263);
			this.linkLabelFeedback.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.linkLabelFeedback.Name = "linkLabelFeedback";
			this.linkLabelFeedback.Size = new System.Drawing.Size(16, 20);
			this.linkLabelFeedback.TabIndex = 8;
			this.linkLabelFeedback.TabStop = true;
			this.linkLabelFeedback.Text = "-";
			this.linkLabelFeedback.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFeedback_LinkClicked);
			// 
			// linkLabelVersion
			// 
			this.linkLabelVersion.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
			this.linkLabelVersion.AutoSize = true;
			this.linkLabelVersion.BackColor = System.Drawing.SystemColors.Window;
			this.linkLabelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelVersion.LinkColor = System.Drawing.SystemColors.Highlight;
			this.linkLabelVersion.Location = new System.Drawing.Point(96, 295);
			this.linkLabelVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.linkLabelVersion.Name = "linkLabelVersion";
			this.linkLabelVersion.Size = new System.Drawing.Size(16, 20);
			this.linkLabelVersion.TabIndex = 9;
			this.linkLabelVersion.TabStop = true;
			this.linkLabelVersion.Text = "-";
			this.linkLabelVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkVersion_LinkClicked);
			// 
			// labelTranslator
			// 
			this.labelTranslator.AutoSize = true;
			this.labelTranslator.BackColor = System.Drawing.Color.Transparent;
			this.labelTranslator.Location = new System.Drawing.Point(96, 220);
			this.labelTranslator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelTranslator.Name = "labelTranslator";
			this.labelTranslator.Size = new System.Drawing.Size(14, 20);
			this.labelTranslator.TabIndex = 10;
			this.labelTranslator.Text = "-";
			// 
			// About
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(378, 395);
			this.Controls.Add(this.labelTranslator);
			this.Controls.Add(this.linkLabelVersion);
			this.Controls.Add(this.linkLabelFeedback);
			this.Controls.Add(this.labelAboutText);
			this.Controls.Add(this.labelDevTester);
			this.Controls.Add(this.labelBuildTime);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelDev);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.labelAppName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "-";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
