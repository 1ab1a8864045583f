/*
 * Drives FormMain end to end against a Router from RouterStub on a free local port. Each test
 * starts the router, points Settings at it with token access, sets a one-second refresh and builds
 * the form. Dispose closes the form and stops the router. Tests pump the message loop until the
 * polled labelInfo text matches. They reach dialogs through their buttons, using a timer that acts
 * on the dialog while the click is still running.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RouterStub;
using Xunit;

namespace HuaweiNet.Tests
{
	public class MainTests : IDisposable
	{
		private readonly Router router;
		private readonly FormMain form;

		public MainTests()
		{
			Start.Once();
			router = RouterTests.StartRouter();
			RouterTests.Use(AccessMethod.Token, "secret");
			// A one-second refresh keeps poll results arriving well within the WaitFor time
			// limits.
			Settings.Default.RefreshInterval = 1;
			form = new FormMain();
		}

		public void Dispose()
		{
			form.Close();
			router.Stop();
		}

		private string Info
		{
			// The label is looked up and read again on each access, so WaitFor conditions see the
			// latest poll result.
			get { return FormTests.Find<Label>(form, "labelInfo").Text; }
		}

		/// <summary>
		/// Runs the window's messages until the condition holds, or fails after 15 s.
		/// </summary>
		private static void WaitFor(Func<bool> condition, double seconds = 15)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Application.DoEvents lets the form's timers and updates run on this thread. The
			// final assert checks the condition once more, so a timeout fails with TrueException,
			// which LoginBlockedShowsStateAndStopsPolling expects.
			while (!condition() && watch.Elapsed.TotalSeconds < seconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// Clicks the button; handle acts on the dialog T that the click opens.
		/// </summary>
		private void ClickWithDialog<T>(string button, Action<T> handle) where T : Form
		{
			// A Windows Forms timer ticks on this thread from whatever message loop is pumping.
			// That lets its handler reach a dialog the click has opened before Invoke returns.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				// Only a visible T counts, so a dialog that is built but not yet shown is skipped
				// until a later tick. The timer stops at the first match, so handle runs once.
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog != null)
				{
					timer.Stop();
					handle(dialog);
				}
			};
			timer.Start();
			// OnClick is protected, so it is called through reflection to raise the button's Click
			// directly.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(FormTests.Find<ButtonEx>(form, button), new object[] { EventArgs.Empty });
			// Disposed once the click returns, whether or not a dialog was found.
			timer.Dispose();
		}

		[Fact]
		public void ShowsRouterValuesAfterPoll()
		{
			form.Show();
			WaitFor(() => Info.Contains("Provider: Stand-in Mobile"));
			// The big display shows RSRP, which the router reports as -95 (see
			// TokenLoginThenFetches).
			Assert.Equal("-95 dBm", FormTests.Find<BigControl>(form, "bigControl").Text);
			Assert.EndsWith("Connected", Info);
			Assert.Contains("IMEI: 356789012345678", Info);
		}

		[Fact]
		public void BandFlowSendsMaskAndPollShowsBand()
		{
			form.Show();
			WaitFor(() => Info.EndsWith("Connected"));
			ClickWithDialog<FormNetBand>("btnBand", dialog =>
			{
				FormTests.Find<ComboBox>(dialog, "comboBoxBand").SelectedIndex = 6;
				FormTests.Find<Button>(dialog, "btnApply").PerformClick();
			});
			// Index 6 is band 20, whose mask BandContainer holds as 0x80000. The router receives
			// it as a hex string without a prefix.
			Assert.Equal("80000", router.LteBand);
			// Only a later poll shows the new band, so this waits rather than asserting at once.
			WaitFor(() => Info.Contains("Band: 800 MHz"));
		}

		[Fact]
		public void SettingsApplyStoresValuesAndRetitles()
		{
			try
			{
				form.Show();
				ClickWithDialog<FormSettings>("btnSettings", dialog =>
				{
					FormTests.Find<ComboBox>(dialog, "comboBoxAccess").SelectedIndex = (int)AccessMethod.Login;
					FormTests.Find<TextBox>(dialog, "textBoxPassword").Text = "secret";
					FormTests.Find<ComboBox>(dialog, "comboBoxCellId").SelectedIndex = (int)CellIdFormatting.Decimal;
					FormTests.Find<ComboBox>(dialog, "comboBoxLanguage").SelectedIndex = 1;
					FormTests.Find<ComboBox>(dialog, "comboBoxColor").SelectedIndex = 2;
					FormTests.Find<Button>(dialog, "btnApply").PerformClick();
				});

				Assert.Equal((int)AccessMethod.Login, Settings.Default.AccessMethod);
				// The password is stored encrypted, so the raw setting differs from the typed text
				// but decrypts back to it.
				Assert.NotEqual("secret", Settings.Default.Password);
				Assert.Equal("secret", CryptString.ToInsecureString(CryptString.DecryptString(Settings.Default.Password)));
				Assert.Equal((int)CellIdFormatting.Decimal, Settings.Default.CellIdFormatting);
				Assert.Equal("de-DE", Settings.Default.Language);
				Assert.Equal(2, Settings.Default.Color);
				Assert.Equal(ColorContainer.GetColor(2), FormTests.Find<BigControl>(form, "bigControl").ForeColor);
				// Language index 1 is de-DE, so the title and the later poll texts appear in
				// German.
				Assert.Equal("HuaweiNet - LTE-Signal", form.Text);
				// Decimal cell-ID formatting shows the router's id as 1234567, not as 12d6-87.
				WaitFor(() => Info.Contains("Zell-ID: 1234567") && Info.EndsWith("Verbunden"));
			}
			finally
			{
				// Host stays at the stand-in: a poll still running must not turn to the default.
				Settings.Default.Language = "en-US";
				Settings.Default.CellIdFormatting = (int)CellIdFormatting.Hexadecimal;
				Settings.Default.Color = 0;
				// Saving makes the restored values replace what Apply persisted, so later tests
				// run in English with hex cell ids and colour 0.
				Settings.Default.Save();
				Text.Localization.UpdateLanguage("en-US");
			}
		}

		[Fact]
		public void LoginBlockedShowsStateAndStopsPolling()
		{
			// A wrong password makes the first poll's login fail.
			RouterTests.Use(AccessMethod.Login, "wrong");
			form.Show();
			WaitFor(() => Info.Contains("Login blocked"));
			// The router now accepts this password, yet the form must not try again. Waiting 2.5 s
			// for "Connected" is expected to time out.
			router.Password = "wrong";
			Assert.Throws<Xunit.Sdk.TrueException>(() => WaitFor(() => Info.EndsWith("Connected"), 2.5));
			Assert.EndsWith("Login blocked: check the settings", Info);
		}
	}
}
