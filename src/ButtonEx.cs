using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace HuaweiNet
{
	/// <summary>
	/// Gradient colour pair: First is the top colour and Second the bottom.
	/// </summary>
	public struct ColorFlow {
		public Color First;
		public Color Second;
		
		public ColorFlow(Color First, Color Second) {
			this.First = First;
			this.Second = Second;
		}
	}

	/// <summary>
	/// Flat gradient button with an optional icon above its caption. Border and fill switch to the
	/// highlight colours while pressed or Selected.
	/// </summary>
	public class ButtonEx : Control
	{
		private Bitmap off_screen = null;
		private Icon icon;
		private ColorFlow back_colors;
		private ColorFlow selected_colors;
		private SolidBrush text_brush;
		private Pen border_pen;
		private Pen selected_border_pen;
		private bool pushed = false;
		private bool shadow = false;
		private bool isSelected = false;


		public ButtonEx()
		{
			isSelected = false;

			BackColor = Color.FromArgb(0x2, 0x20, 0x9A);
			ForeColor = Color.Transparent;

			back_colors = new ColorFlow(Color.FromArgb(239, 247, 252), Color.FromArgb(231, 237, 245));
			selected_colors = new ColorFlow(Color.FromArgb(0xcf, 0xe6, 0xfd), Color.FromArgb(0xba, 0xdb, 251));
			border_pen = new Pen(Color.FromArgb(0x88, 0x98, 0xab));
			selected_border_pen = new Pen(Color.FromArgb(0x4d, 0xb0, 0xfd));
			text_brush = new SolidBrush(Color.FromArgb(0x1d, 0x1d, 0x1d));
			ResizeRedraw = true;
		}

		[DefaultValue(typeof(Color), "2; 32; 154")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			// Values assigned here are discarded; the caption colour always comes from text_brush.
			set
			{
			}
		}

		/// <summary>
		/// Returns the top colour of the highlight gradient; values assigned are discarded.
		/// </summary>
		public Color PushedColor
		{
			get
			{
				return selected_colors.First;
			}
			set
			{
			}
		}

		public bool DrawShadow
		{
			get
			{
				return shadow;
			}
			set
			{
				shadow = value;
			}
		}

		/// <summary>
		/// Setting this does not repaint; SetSelected also invalidates.
		/// </summary>
		public bool Selected{
			get{
				return this.isSelected;
			}
			set{
				this.isSelected = value;
			}
		}

		public void SetSelected(bool e)
		{
			this.isSelected = e;
			Invalidate();
		}

		public void SetIcon(Icon ico)
		{
			this.icon = ico;
			Invalidate();
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			if (off_screen == null || off_screen.Size != this.ClientSize)
			{
				off_screen?.Dispose();
				off_screen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			}

			using (Graphics g = Graphics.FromImage(off_screen))
			{
				// With DrawShadow the border rectangle is one pixel wider and taller.
				g.DrawRectangle((this.pushed || this.isSelected) ? selected_border_pen : border_pen, 0, 0, ClientSize.Width - (shadow ? 0 : 1), ClientSize.Height - (shadow ? 0 : 1));
				// Inset by one pixel on each side so the fill leaves the outer border line
				// visible.
				Rectangle r = new Rectangle(1, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
				LinearGradientBrush b = new LinearGradientBrush(r, back_colors.First, back_colors.Second, LinearGradientMode.Vertical);
				LinearGradientBrush b1 = new LinearGradientBrush(r, selected_colors.First, selected_colors.Second, LinearGradientMode.Vertical);
				g.FillRectangle((pushed || isSelected) ? b1 : b, r);
				b.Dispose();
				b1.Dispose();

				if (!String.IsNullOrEmpty(this.Text))
				{
					Font f = new Font("Verdana", 7.8f);
					SizeF extent = g.MeasureString(this.Text, f);
					// Caption is centred horizontally with its bottom 4 px above the lower edge.
					g.DrawString(this.Text, f, text_brush, (this.ClientSize.Width - extent.Width) / 2, this.ClientSize.Height - extent.Height - 4f);
					// The icon is drawn only when there is caption text, centred horizontally and
					// 8 px from the top.
					if (this.icon != null)
					{
						g.DrawIconUnstretched(this.icon, new Rectangle(this.ClientSize.Width/2 - this.icon.Width/2, 8, this.icon.Width, this.icon.Height));
					}
					f.Dispose();
				}
			}

			e.Graphics.DrawImage(off_screen, 0, 0);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// pushed is true only between mouse down and mouse up, showing the highlight while the
			// button is held.
			this.pushed = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			this.pushed = false;
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			Invalidate();
		}
	}
}
