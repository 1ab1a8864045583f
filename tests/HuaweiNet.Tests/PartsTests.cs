/*
 * Checks standalone parts of the program: localized strings and switching language, font fitting
 * and painting in BigControl and ButtonEx, and NumericUpDownEx with a unit. It also checks the
 * language, colour and band lookup tables with their out-of-range answers, password encryption,
 * and the log line written on a language change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using HuaweiNet.Text;
using Xunit;

namespace HuaweiNet.Tests
{
	public class PartsTests
	{
		public PartsTests()
		{
			Start.Once();
		}

		[Fact]
		public void LocalizationGivesEnglishGermanAndFallback()
		{
			try
			{
				Assert.Equal("Close", Localization.getString("LANG_Close"));
				Assert.Equal("The router stays locked to the chosen band" + Environment.NewLine + "until another one is set.", Localization.getString("LANG_BandInfo"));
				// An unknown key returns a fixed marker text instead of throwing.
				Assert.Equal("lang null str", Localization.getString("LANG_NoSuchKey"));

				Localization.UpdateLanguage("de-DE");
				Assert.Equal("de-DE", Localization.GetLanguageId());
				Assert.Equal("Schließen", Localization.getString("LANG_Close"));
			}
			finally
			{
				// The language is global, so English is restored even when an assertion fails.
				Localization.UpdateLanguage("en-US");
			}
		}

		[Fact]
		public void AppropriateFontFitsAndKeepsMinimum()
		{
			using (Bitmap bitmap = new Bitmap(10, 10))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Font start = new Font("Verdana", 2f))
			{
				SizeF extent;
				// Starting from a 2-point font, the fitted font ends up larger than the minimum of
				// 5, and its measured text, returned in extent, fits within 300x80.
				using (Font fitted = BigControl.AppropriateFont(g, 5, new Size(300, 80), "-95 dBm", start, out extent))
				{
					Assert.True(fitted.Size > 5);
					Assert.True(extent.Width <= 300 && extent.Height <= 80);
				}
				// When nothing fits in 4x4, the minimum size of 5 is returned rather than anything
				// smaller.
				using (Font tiny = BigControl.AppropriateFont(g, 5, new Size(4, 4), "-95 dBm", start, out extent))
				{
					Assert.Equal(5, tiny.Size);
				}
			}
		}

		[Fact]
		public void ControlsDrawWholeAreaAfterResize()
		{
			using (BigControl big = new BigControl { Size = new Size(100, 40), Text = "-95 dBm" })
			using (ButtonEx button = new ButtonEx { Size = new Size(50, 30), Text = "Band" })
			using (Bitmap shot = new Bitmap(300, 120))
			{
				// Both controls are drawn at their small size first, so the later resize happens
				// after an earlier paint.
				big.DrawToBitmap(shot, new Rectangle(0, 0, 100, 40));
				button.DrawToBitmap(shot, new Rectangle(0, 0, 50, 30));

				big.Size = new Size(300, 120);
				big.DrawToBitmap(shot, new Rectangle(0, 0, 300, 120));
				// The bottom-right corner after growing to 300x120 must hold the back colour, so
				// painting covers the new area and not only the old 100x40.
				Assert.Equal(big.BackColor.ToArgb(), shot.GetPixel(295, 115).ToArgb());

				button.Size = new Size(96, 48);
				button.DrawToBitmap(shot, new Rectangle(0, 0, 96, 48));
				// A pixel on the right edge, halfway down, must have this colour after the resize
				// to 96x48.
				Assert.Equal(Color.FromArgb(0x88, 0x98, 0xab).ToArgb(), shot.GetPixel(95, 24).ToArgb());
			}
		}

		[Fact]
		public void NumericUpDownExShowsValueAndUnit()
		{
			using (NumericUpDownEx numeric = new NumericUpDownEx())
			{
				numeric.SetUnit("s");
				numeric.Value = 5;
				Assert.Equal("5 s", numeric.Text);

				// Typed over the number while the unit stays.
				numeric.Text = "7 s";
				// The number is read from the text ahead of the unit suffix.
				Assert.Equal(7, numeric.Value);
			}
		}

		[Fact]
		public void ContainerLookupsAndOutOfRange()
		{
			// An unknown prefix gives index 0. Index 9 is past the list: its text is "Not set!",
			// while its prefix lookup still returns de-DE.
			Assert.Equal(1, LanguageContainer.GetIndexByPrefix("de-DE"));
			Assert.Equal(0, LanguageContainer.GetIndexByPrefix("fr-FR"));
			Assert.Equal("Not set!", LanguageContainer.GetText(9));
			Assert.Equal("de-DE", LanguageContainer.GetPrefix(9));

			// Colour index 9 falls back to colour 0.
			Assert.Equal(ColorContainer.GetColor(0), ColorContainer.GetColor(9));
			Assert.Equal("Not set!", ColorContainer.GetText(9));

			// Mask 0x80000 is band 20, at combo index 6. An unknown band gives index 0, and
			// unknown lookups return items with empty text.
			Assert.Equal(20, BandContainer.GetItemByBandId(0x80000).Band);
			Assert.Equal(6, BandContainer.GetIndexByBand(20));
			Assert.Equal(0, BandContainer.GetIndexByBand(99));
			Assert.Equal("", BandContainer.GetItemByIndex(99).Text);
			Assert.Equal("", BandContainer.GetItemByBand(99).Text);
		}

		[Fact]
		public void CryptStringRoundTripAndEmptyDefault()
		{
			string stored = CryptString.EncryptString(CryptString.ToSecureString("s3cret"));
			Assert.NotEqual("s3cret", stored);
			Assert.Equal("s3cret", CryptString.ToInsecureString(CryptString.DecryptString(stored)));
			// An empty stored string decrypts to an empty password instead of throwing.
			Assert.Equal("", CryptString.ToInsecureString(CryptString.DecryptString("")));
		}

		[Fact]
		public void LogWriterAppendsWhatLocalizationSends()
		{
			string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HuaweiNet", "log.txt");
			// Existing lines are counted first, so the test works with a log that already has
			// entries. One UpdateLanguage call must add exactly one matching line.
			int before = File.ReadLines(log).Count(line => line.EndsWith(" set Language to: en-US"));
			Localization.UpdateLanguage("en-US");
			Assert.Equal(before + 1, File.ReadLines(log).Count(line => line.EndsWith(" set Language to: en-US")));
		}

		[Fact]
		public void ButtonExDrawsWholeIcon()
		{
			using (Bitmap red = new Bitmap(16, 16))
			using (ButtonEx button = new ButtonEx { Size = new Size(96, 48), Text = "Band" })
			using (Bitmap shot = new Bitmap(96, 48))
			{
				using (Graphics g = Graphics.FromImage(red))
				{
					g.Clear(Color.Red);
				}
				button.SetIcon(Icon.FromHandle(red.GetHicon()));
				button.DrawToBitmap(shot, new Rectangle(0, 0, 96, 48));
				// The two sampled pixels are opposite corners of a 16x16 square, so both being red
				// means the whole icon is drawn there.
				Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(40, 8).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(55, 23).ToArgb());
			}
		}
	}
}
