/*
 * Exercises FritzControl against the Router from RouterStub. Each test gets a new router on a free
 * loopback port, token access with the matching password, and hex cell ids, and Dispose stops the
 * router. The tests cover token, password and Base64 logins, a wrong password, an unreachable
 * host, LTE band locking, cell-id formatting and mode names. MainTests uses StartRouter and Use to
 * set up FormMain the same way.
 */
using System;
using System.Net;
using System.Net.Sockets;
using RouterStub;
using Xunit;

namespace HuaweiNet.Tests
{
	public class RouterTests : IDisposable
	{
		internal readonly Router router;

		public RouterTests()
		{
			Start.Once();
			router = StartRouter();
			Use(AccessMethod.Token, "secret");
			Settings.Default.CellIdFormatting = (int)CellIdFormatting.Hexadecimal;
		}

		public void Dispose()
		{
			router.Stop();
		}

		internal static int FreePort()
		{
			// Binding to port 0 makes the system pick an unused loopback port. The port is read
			// and released for the caller to use.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Starts the stand-in on a free port and points Settings.Default.Host at it.
		/// </summary>
		internal static Router StartRouter()
		{
			int port = FreePort();
			Router router = new Router(port, "secret");
			router.Start();
			// Host holds address and port together, and FritzControl connects to it.
			Settings.Default.Host = "127.0.0.1:" + port;
			return router;
		}

		internal static void Use(AccessMethod method, string password)
		{
			Settings.Default.AccessMethod = (int)method;
			// Stored encrypted, the same way the settings dialog stores it.
			Settings.Default.Password = CryptString.EncryptString(CryptString.ToSecureString(password));
		}

		[Fact]
		public void TokenLoginThenFetches()
		{
			// The router reports RSSI as text with a comparison prefix, and fetchSignalData parses
			// it to -51.
			router.Rssi = ">=-51dBm";
			FritzControl fritz = new FritzControl();
			Assert.Equal(ControlResponse.Successful, fritz.Init());

			DataContainer signal = fritz.fetchSignalData();
			Assert.Equal(-95, signal.RsrpQuality);
			Assert.Equal(-9, signal.RsrqQuality);
			Assert.Equal(12, signal.SinrQuality);
			Assert.Equal(-51, signal.RssiQuality);
			// With hex formatting, cell id 1234567 is 0x12D687. It is shown in lower case, with
			// the last two digits split off by a dash.
			Assert.Equal("12d6-87", signal.CellId);
			Assert.Equal(7, signal.ConnectionMode);
			Assert.Equal(250000, signal.CurrentDownloadRate);

			Assert.Equal("Stand-in Mobile", fritz.fetchProviderInfo().FullName);
			Assert.Equal("356789012345678", fritz.fetchDriveInfo().Imei);
			Assert.Equal(901, fritz.fetchMonitoringInfo().ConnectionStatus);
			Assert.True(fritz.IsDataValidRequest());
		}

		[Fact]
		public void PasswordLoginWithCsrfToken()
		{
			Use(AccessMethod.Login, "secret");
			FritzControl fritz = new FritzControl();
			Assert.Equal(ControlResponse.Successful, fritz.Init());
			Assert.Equal(-95, fritz.fetchSignalData().RsrpQuality);
		}

		[Fact]
		public void Base64LoginWithoutCsrfToken()
		{
			// Without a CSRF token the login takes the Base64 path, which must still succeed.
			router.Csrf = false;
			Use(AccessMethod.Login, "secret");
			FritzControl fritz = new FritzControl();
			Assert.Equal(ControlResponse.Successful, fritz.Init());
			Assert.Equal("LTE Router Stand-in", fritz.fetchDriveInfo().DeviceName);
		}

		[Fact]
		public void WrongPasswordEndsInLoginBlocked()
		{
			Use(AccessMethod.Login, "wrong");
			FritzControl fritz = new FritzControl();
			// Each repeated Init returns LoginBlocked and leaves no valid session.
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(ControlResponse.LoginBlocked, fritz.Init());
				Assert.False(fritz.IsValidSessionId());
			}
		}

		[Fact]
		public void UnreachableHostEndsInWebException()
		{
			// Nothing listens on a freshly freed port, so the connection is refused.
			Settings.Default.Host = "127.0.0.1:" + FreePort();
			FritzControl fritz = new FritzControl();
			Assert.Equal(ControlResponse.WebException, fritz.Init());
			Use(AccessMethod.Login, "secret");
			Assert.Equal(ControlResponse.WebException, fritz.Init());
			// After a failed Init, the signal data is empty (RSRP 0) and the data check is false.
			Assert.False(fritz.fetchSignalData().RsrpQuality != 0 || fritz.IsDataValidRequest());
		}

		[Fact]
		public void BandLockIsReportedBack()
		{
			FritzControl fritz = new FritzControl();
			fritz.Init();
			// Band 20's mask is formatted as uppercase hex without a prefix. Setting it also moves
			// GlobalVar.BandIndex to the matching combo index, 6.
			Assert.True(fritz.SetNetBandLTE(BandContainer.GetItemByBand(20).BandId.ToString("X")));
			Assert.Equal(20, fritz.fetchNetModeInfo().Band);
			Assert.Equal(6, GlobalVar.BandIndex);

			// A raw mask that does not come from BandContainer is sent as given and reads back as
			// band 44.
			Assert.True(fritz.SetNetBandLTE("44"));
			Assert.Equal(44, fritz.fetchNetModeInfo().Band);
			// Mask 7FFFFFFF reads back as band 0, and the index goes to 0, the Auto entry.
			Assert.True(fritz.SetNetBandLTE("7FFFFFFF"));
			Assert.Equal(0, fritz.fetchNetModeInfo().Band);
			Assert.Equal(0, GlobalVar.BandIndex);
		}

		[Fact]
		public void CellIdFollowsSetting()
		{
			FritzControl fritz = new FritzControl();
			fritz.Init();
			Settings.Default.CellIdFormatting = (int)CellIdFormatting.Decimal;
			Assert.Equal("1234567", fritz.fetchSignalData().CellId);

			Settings.Default.CellIdFormatting = (int)CellIdFormatting.Hexadecimal;
			// 4660 is 0x1234. It is shown as 1234, without the dash that the longer id gets.
			router.CellId = "4660";
			Assert.Equal("1234", fritz.fetchSignalData().CellId);
		}

		[Fact]
		public void ModeNames()
		{
			Assert.Equal("GSM (2G)", FritzControl.GetMode(0));
			Assert.Equal("UMTS (3G)", FritzControl.GetMode(2));
			Assert.Equal("LTE (4G)", FritzControl.GetMode(7));
			// A mode without a name falls back to "Mode n".
			Assert.Equal("Mode 4", FritzControl.GetMode(4));
		}
	}
}
