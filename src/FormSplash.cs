using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using HuaweiNet.Text;

namespace HuaweiNet
{
	/// <summary>
	/// Borderless, topmost splash that stays fully visible for 1.9 s, then fades out and closes
	/// itself.
	/// </summary>
	public class FormSplash : Form
	{
		private System.Windows.Forms.Timer updateTimer = new System.Windows.Forms.Timer();
		private System.Windows.Forms.Timer fadeTimer = new System.Windows.Forms.Timer();

		public FormSplash()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			updateTimer.Tick += new EventHandler(this.TimerEventProcessor);
			updateTimer.Interval = 1900;
			updateTimer.Start();
		}

		private void FadeToggleTimer(object sender, EventArgs e)
		{
			if (this.Opacity <= 0D)
			{
				this.fadeTimer.Stop();
				this.Close();

				return;
			}

			// In steps of 0.1 every 15 ms, about ten ticks bring the opacity to zero. The next
			// tick then stops the timer and closes the form.
			this.Opacity -= 0.1D;
		}

		private void TimerEventProcessor(Object obj, EventArgs e)
		{
			// Stopped first so the fade handler is attached and the fade timer started only once.
			updateTimer.Stop();

			this.fadeTimer.Interval = 15;
			this.fadeTimer.Tick += new EventHandler(FadeToggleTimer);
			this.fadeTimer.Start();
		}

		/// <summary>
		/// There is no OnPaint override, so all splash content is drawn here.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

			Rectangle r = new Rectangle(1, 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);

			LinearGradientBrush b = new LinearGradientBrush(
				r,
				Color.FromArgb(255, Color.White),
				Color.FromArgb(200, Color.LightGray),
				LinearGradientMode.Vertical);

			e.Graphics.DrawRectangle(new Pen(Color.FromArgb(255, 0xAB, 171, 171), 1), 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			e.Graphics.FillRectangle(b, r);

			Font f = new Font("Segoe UI", 23, FontStyle.Bold);
			Font f1 = new Font(f, FontStyle.Bold | FontStyle.Italic);
			Font f2 = new Font(this.Font.SystemFontName, 9f);
			Font f3 = new Font(f2, FontStyle.Bold);

			// The size of "F" in the title font is the layout unit. "WATCH" starts at two widths
			// plus 10 px and "[H]" at seven widths. The version and about lines sit 10 and 28 px
			// below its height.
			SizeF pivot = e.Graphics.MeasureString("F", f);

			e.Graphics.DrawString(
				"LTE",
				f,
				new SolidBrush(Color.FromArgb(255, 0xCA, 7, 32)),
				new Point(12, 12)
			);
			e.Graphics.DrawString(
				"WATCH",
				f1,
				new SolidBrush(Color.FromArgb(255, 31, 26, 23)),
				new Point((int)(pivot.Width * 2) + 10, 12)
			);
			e.Graphics.DrawString(
				"[H]",
				f,
				new SolidBrush(Color.FromArgb(255, 31, 26, 23)),
				new Point((int)(pivot.Width * 7), 12)
			);

			e.Graphics.DrawString(
				Localization.getString("LANG_Version") + ": " + GlobalVar.appVersion,
				f3,
				new SolidBrush(Color.FromArgb(0x40, 0x40, 0x40)),
				new Point(18, (int)pivot.Height + 10)
			);

			e.Graphics.DrawString(
				Localization.getString("LANG_Abouttext"),
				f2,
				new SolidBrush(Color.FromArgb(0x40, 0x40, 0x40)),
				new Point(18, (int)pivot.Height + 28)
			);
		}

		#region Designer-Teil
		private System.ComponentModel.IContainer components = null;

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
			this.SuspendLayout();
			// 
			// FormSplash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(280, 102);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSplash";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
