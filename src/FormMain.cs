/*
 * Shows the router's signal, provider, traffic and device values, which a background thread
 * fetches. Each new thread gets the next pollingId, and Poll loops only while that id is still
 * current. In each round it calls Init when the session or data check fails, fetches the values
 * and passes them to Display. Display posts them to the UI thread, where they are kept so a
 * language change can redraw them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using HuaweiNet.Logging;
using HuaweiNet.Text;

namespace HuaweiNet
{
	/// <summary>
	/// Main window: shows the router's values, which a background thread polls.
	/// </summary>
	public class FormMain : Form
	{
		// Only the polling thread with this id goes on; a new thread makes the old one end.
		private volatile int pollingId;
		/// <summary>
		/// Each polling thread sets this to its own control, so the band button uses the newest
		/// thread's session. It is null until the first thread has started.
		/// </summary>
		private FritzControl fritz;

		// Last values shown, kept on the UI thread so a language change can show them again.
		private string state = "LANG_Connecting";
		private DataContainer signal = new DataContainer();
		private DataProviderInfo provider = new DataProviderInfo();
		private DataMonitoringInfo monitoring = new DataMonitoringInfo();
		private DataDriveInfo drive = new DataDriveInfo();

		public FormMain()
		{
			InitializeComponent();

			//icons
			this.btnBand.SetIcon(IconTools.GetIcon(new IconStruct(IconResource.shell32Dll, 13, ShellIconSize.SmallIcon)));
			this.btnSettings.SetIcon(IconTools.GetIcon(new IconStruct(IconResource.shell32Dll, 21, ShellIconSize.SmallIcon)));
			this.btnAbout.SetIcon(IconTools.GetIcon(new IconStruct(IconResource.shell32Dll, 23, ShellIconSize.SmallIcon)));

			this.bigControl.ForeColor = ColorContainer.GetColor(Settings.Default.Color);
			SetLanguage();
		}

		public void SetLanguage()
		{
			this.Text = GlobalVar.appName + " - " + Localization.getString("LANG_MainTitle");
			this.btnBand.Text = Localization.getString("LANG_Band");
			this.btnSettings.Text = Localization.getString("LANG_Settings");
			this.btnAbout.Text = Localization.getString("LANG_About");
			ShowValues();
		}

		private void ShowValues()
		{
			this.bigControl.Text = signal.RsrpQuality + " dBm";
			// The LANG_Values text may refer to {0} through {16} in this argument order; a higher
			// index makes String.Format throw. Integer division scales bytes, so a rate of 1536
			// shows 1 and anything below 1024 shows 0.
			this.labelInfo.Text = String.Format(Localization.getString("LANG_Values"),
				provider.FullName, FritzControl.GetMode(signal.ConnectionMode), BandContainer.GetText(GlobalVar.BandIndex), signal.CellId,
				signal.RsrqQuality, signal.SinrQuality, signal.RssiQuality,
				signal.CurrentDownloadRate / 1024, signal.CurrentUploadRate / 1024, signal.CurrentDownload / 1048576, signal.CurrentUpload / 1048576,
				TimeSpan.FromSeconds(signal.ConnectionTime), drive.DeviceName, drive.Imei, drive.SoftwareVersion, monitoring.ConnectionStatus,
				Localization.getString(state));
		}

		/// <summary>
		/// Starts a new polling thread; the one before it ends after its current round.
		/// </summary>
		private void StartPolling()
		{
			// Only UI event handlers change pollingId, so this increment does not race with
			// another writer.
			MethodParameters parameters = new MethodParameters { ThreadCreated = DateTime.Now, ThreadId = ++pollingId };
			// A background thread does not keep the process alive once the window has closed.
			new Thread(Poll) { IsBackground = true }.Start(parameters);
		}

		private void Poll(object parameter)
		{
			MethodParameters parameters = (MethodParameters)parameter;
			LogWriter.Instance.WriteToLog("polling thread " + parameters.ThreadId + " created " + parameters.ThreadCreated);

			// Each thread has its own control and value objects, so it shares nothing with an
			// older thread that is still finishing its round.
			FritzControl control = new FritzControl();
			this.fritz = control;
			DataContainer signal = new DataContainer();
			DataProviderInfo provider = new DataProviderInfo();
			DataMonitoringInfo monitoring = new DataMonitoringInfo();
			DataDriveInfo drive = new DataDriveInfo();

			while (parameters.ThreadId == pollingId)
			{
				// Each round starts as LANG_NoConnection. Only a valid data request after fetching
				// turns it into LANG_Connected. An exception keeps it, while the last fetched
				// values are still shown.
				string state = "LANG_NoConnection";
				try
				{
					if (!control.IsValidSessionId() || !control.IsDataValidRequest())
					{
						Display("LANG_Connecting", signal, provider, monitoring, drive);
						ControlResponse response = control.Init();
						if (response == ControlResponse.LoginBlocked)
						{
							// Polling stops here until the settings change.
							Display("LANG_LoginBlocked", signal, provider, monitoring, drive);
							return;
						}
						if (response == ControlResponse.Successful)
						{
							// Drive info is fetched only after a successful Init, so it stays the
							// same between logins.
							drive = control.fetchDriveInfo();
							control.fetchNetModeInfo();
						}
					}
					if (control.IsValidSessionId())
					{
						signal = control.fetchSignalData();
						provider = control.fetchProviderInfo();
						monitoring = control.fetchMonitoringInfo();
						control.fetchNetModeInfo();
						state = control.IsDataValidRequest() ? "LANG_Connected" : state;
					}
				}
				catch (Exception ex)
				{
					LogWriter.Instance.WriteToLog("polling failed => " + ex.Message);
				}
				Display(state, signal, provider, monitoring, drive);
				// The dialog limits this to 1 to 60 seconds; the default of 2 sleeps 2000 ms. The
				// loop check runs after waking.
				Thread.Sleep(Settings.Default.RefreshInterval * 1000);
			}
		}

		/// <summary>
		/// Hands the values to the UI thread.
		/// </summary>
		private void Display(string state, DataContainer signal, DataProviderInfo provider, DataMonitoringInfo monitoring, DataDriveInfo drive)
		{
			try
			{
				// BeginInvoke only queues the update, so the polling thread does not wait for the
				// UI. The fields are written on the UI thread, where ShowValues and SetLanguage
				// read them.
				BeginInvoke(new Action(() =>
				{
					this.state = state;
					this.signal = signal;
					this.provider = provider;
					this.monitoring = monitoring;
					this.drive = drive;
					ShowValues();
				}));
			}
			catch (InvalidOperationException)
			{
				// The window is closed.
			}
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			StartPolling();
		}

		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Makes the running thread end after its current sleep.
			pollingId++;
		}

		private void btnBand_Click(object sender, EventArgs e)
		{
			using (FormNetBand form = new FormNetBand())
			{
				if (form.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
			}

			bool done = false;
			try
			{
				// BandId is sent as uppercase hex without a prefix, e.g. 0x80000 gives "80000". A
				// missing control, an exception or a false result all end in the same message.
				done = fritz != null && fritz.SetNetBandLTE(BandContainer.GetItemByIndex(GlobalVar.BandIndex).BandId.ToString("X"));
			}
			catch (Exception ex)
			{
				LogWriter.Instance.WriteToLog("band set failed => " + ex.Message);
			}
			if (!done)
			{
				MessageBox.Show(this, Localization.getString("LANG_BandFailed"), GlobalVar.appName);
			}
		}

		private void btnSettings_Click(object sender, EventArgs e)
		{
			using (FormSettings form = new FormSettings())
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.bigControl.ForeColor = ColorContainer.GetColor(Settings.Default.Color);
					SetLanguage();
					// The new thread uses the new settings and retires the old one. This also
					// restarts polling after a blocked login.
					StartPolling();
				}
			}
		}

		private void btnAbout_Click(object sender, EventArgs e)
		{
			using (About about = new About())
			{
				about.ShowDialog(this);
			}
		}

		#region Designer-Teil

		private System.ComponentModel.IContainer components = null;
		private HuaweiNet.BigControl bigControl;
		private System.Windows.Forms.Label labelInfo;
		private HuaweiNet.ButtonEx btnBand;
		private HuaweiNet.ButtonEx btnSettings;
		private HuaweiNet.ButtonEx btnAbout;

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
			this.bigControl = new HuaweiNet.BigControl();
			this.labelInfo = new System.Windows.Forms.Label();
			this.btnBand = new HuaweiNet.ButtonEx();
			this.btnSettings = new HuaweiNet.ButtonEx();
			this.btnAbout = new HuaweiNet.ButtonEx();
			this.SuspendLayout();
			// 
			// bigControl
			// 
			this.bigControl.Location = new System.Drawing.Point(0, 0);
			this.bigControl.Name = "bigControl";
			this.bigControl.Size = new System.Drawing.Size(360, 80);
			this.bigControl.TabIndex = 0;
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(8, 88);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(344, 240);
			this.labelInfo.TabIndex = 1;
			this.labelInfo.Text = "-";
			// 
			// btnBand
			// 
			this.btnBand.Location = new System.Drawing.Point(20, 336);
			this.btnBand.Name = "btnBand";
			this.btnBand.Size = new System.Drawing.Size(96, 48);
			this.btnBand.TabIndex = 2;
			this.btnBand.Click += new System.EventHandler(this.btnBand_Click);
			// 
			// btnSettings
			// 
			this.btnSettings.Location = new System.Drawing.Point(132, 336);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(96, 48);
			this.btnSettings.TabIndex = 3;
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// btnAbout
			// 
			this.btnAbout.Location = new System.Drawing.Point(244, 336);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(96, 48);
			this.btnAbout.TabIndex = 4;
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(360, 396);
			this.Controls.Add(this.bigControl);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.btnBand);
			this.Controls.Add(this.btnSettings);
			this.Controls.Add(this.btnAbout);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "-";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
