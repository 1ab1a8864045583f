/*
 * Builds the About, band and splash forms directly and checks their texts, the band combo's items
 * and selection, and that the splash window closes by itself. Each test's constructor calls
 * Start.Once so that Program.Init has run before any form is made.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HuaweiNet.Tests
{
	public class FormTests
	{
		public FormTests()
		{
			Start.Once();
		}

		/// <summary>
		/// Controls.Find searches all child controls recursively, and this takes the first match. A
		/// missing name throws IndexOutOfRangeException, and a control of another type throws
		/// InvalidCastException.
		/// </summary>
		internal static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void AboutShowsNameAndVersion()
		{
			using (About about = new About())
			{
				Assert.Equal("HuaweiNet", Find<Label>(about, "labelAppName").Text);
				Assert.Equal("Version: " + GlobalVar.appVersion, Find<Label>(about, "labelVersion").Text);
				Assert.Equal("About HuaweiNet", about.Text);

				// The icon was not extracted: the dialog still paints.
				typeof(About).GetField("ico", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(about, null);
				// DrawToBitmap forces a paint while the field is null. The test passes as long as
				// no exception is thrown.
				using (Bitmap shot = new Bitmap(about.Width, about.Height))
				{
					about.DrawToBitmap(shot, new Rectangle(Point.Empty, about.Size));
				}
			}
		}

		[Fact]
		public void NetBandListsBandsAndApplyStoresIndex()
		{
			// The form reads GlobalVar.BandIndex when it is built, so setting it to 6 first shows
			// up as SelectedIndex 6 below.
			GlobalVar.BandIndex = 6;
			using (FormNetBand form = new FormNetBand())
			{
				ComboBox combo = Find<ComboBox>(form, "comboBoxBand");
				Assert.Equal(8, combo.Items.Count);
				Assert.Equal("Auto", combo.Items[0]);
				Assert.Equal("only 800 MHz / Band 20", combo.Items[6]);
				Assert.Equal("1800 + 2600 MHz", combo.Items[7]);
				Assert.Equal(6, combo.SelectedIndex);

				// PerformClick only raises Click when the button can be selected, and that needs
				// the form to be shown.
				form.Show();
				combo.SelectedIndex = 2;
				Find<Button>(form, "btnApply").PerformClick();
				Assert.Equal(2, GlobalVar.BandIndex);
			}
		}

		[Fact]
		public void SplashClosesItself()
		{
			FormSplash splash = new FormSplash();
			Stopwatch watch = Stopwatch.StartNew();
			// Application.Run blocks until the splash closes. The lower bound of 1.9 s makes a
			// splash that closes at once fail.
			Application.Run(splash);
			Assert.True(splash.IsDisposed);
			Assert.InRange(watch.Elapsed.TotalSeconds, 1.9, 10);
		}
	}
}
