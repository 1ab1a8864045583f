/*
 * Plain value holders with no logic: FormMain gets them from the control's fetch calls on the
 * polling thread and reads them on the UI thread for display.
 */
namespace HuaweiNet
{
	/// <summary>
	/// Signal and traffic values of one poll.
	/// </summary>
	public class DataContainer
	{
		/// <summary>
		/// Shown in the big control with " dBm" appended.
		/// </summary>
		public int RsrpQuality { get; set; }
		public int RsrqQuality { get; set; }
		public int SinrQuality { get; set; }
		public int RssiQuality { get; set; }
		public string CellId { get; set; }
		/// <summary>
		/// Turned into display text through FritzControl.GetMode.
		/// </summary>
		public int ConnectionMode { get; set; }
		/// <summary>
		/// Seconds; shown as a TimeSpan, e.g. 3725 becomes 01:02:05.
		/// </summary>
		public int ConnectionTime { get; set; }
		public int CurrentDownloadRate { get; set; }
		public int CurrentUploadRate { get; set; }
		/// <summary>
		/// Totals are long and are divided by 1048576 for display, while rates are divided by 1024;
		/// both use integer division.
		/// </summary>
		public long CurrentDownload { get; set; }
		public long CurrentUpload { get; set; }
	}

	public class DataNetModeInfo
	{
		public string NetworkMode { get; set; }
		public string NetworkBand { get; set; }
		public int Band { get; set; }
	}

	public class DataMonitoringInfo
	{
		public int ConnectionStatus { get; set; }
		public int RoamingStatus { get; set; }
		public int ServiceStatus { get; set; }
		public int SignalIcon { get; set; }
	}

	public class DataDriveInfo
	{
		public string DeviceName { get; set; }
		public string SoftwareVersion { get; set; }
		public string HardwareVersion { get; set; }
		public string Imei { get; set; }
		public string Imsi { get; set; }
		public string SerialNumber { get; set; }
	}

	public class DataProviderInfo
	{
		public string FullName { get; set; }
		public string ShortName { get; set; }
		public int State { get; set; }
		public int Rat { get; set; }
		public int Numeric { get; set; }
	}
}
