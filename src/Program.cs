/*
 * Starts the program. It fills the shared lists, then runs the splash window and, once that has
 * closed, the main window on the same STA thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using HuaweiNet.Text;

namespace HuaweiNet
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Init();

			Application.Run(new FormSplash());
			Application.Run(new FormMain());
		}

		/// <summary>
		/// Fills the languages, bands and colours and sets the UI language, once at start.
		/// </summary>
		internal static void Init()
		{
			byte[] flag;
			// A missing resource gives a null stream, so stream.Length would then throw.
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("HuaweiNet.Resources.flag.png"))
			{
				flag = new byte[stream.Length];
				stream.Read(flag, 0, flag.Length);
			}
			// Both languages share the same flag bytes.
			LanguageContainer.Add(new Language("English", "en-US", flag));
			LanguageContainer.Add(new Language("Deutsch", "de-DE", flag));
			Localization.UpdateLanguage(Settings.Default.Language);

			// The order of adding fixes the indexes, so GlobalVar.BandIndex 0 is Auto.
			BandContainer.Add(new NetBand("Auto", 0x7FFFFFFF, 0));
			BandContainer.Add(new NetBand("2100 MHz", 0x1, 1));
			BandContainer.Add(new NetBand("1800 MHz", 0x4, 3));
			BandContainer.Add(new NetBand("850 MHz", 0x10, 5));
			BandContainer.Add(new NetBand("2600 MHz", 0x40, 7));
			BandContainer.Add(new NetBand("900 MHz", 0x80, 8));
			BandContainer.Add(new NetBand("800 MHz", 0x80000, 20));
			BandContainer.Add(new NetBand("1800 + 2600 MHz", 0x44, 44));

			// Settings.Color indexes this order, so its default of 0 picks Red.
			ColorContainer.Add(new graphColor("Red", Color.Red));
			ColorContainer.Add(new graphColor("Green", Color.LimeGreen));
			ColorContainer.Add(new graphColor("Orange", Color.Orange));
			ColorContainer.Add(new graphColor("White", Color.White));
		}
	}
}
