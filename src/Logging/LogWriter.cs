using System;
using System.IO;

namespace HuaweiNet.Logging
{
	/// <summary>
	/// Appends timestamped lines to HuaweiNet\log.txt in the user's local application data folder.
	/// One shared instance; writes are locked, so the polling thread may call it too.
	/// </summary>
	internal sealed class LogWriter
	{
		public static readonly LogWriter Instance = new LogWriter();

		private readonly object sync = new object();
		private readonly string path;

		private LogWriter()
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HuaweiNet");
			Directory.CreateDirectory(dir);
			path = Path.Combine(dir, "log.txt");
		}

		public void WriteToLog(string message)
		{
			lock (sync)
			{
				File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
			}
		}
	}
}
