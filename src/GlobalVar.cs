using System;
using System.IO;
using System.Reflection;

namespace HuaweiNet
{
	/// <summary>
	/// Values shared by the whole program.
	/// </summary>
	internal static class GlobalVar
	{
		/// <summary>
		/// Position of the selected band in BandContainer.
		/// </summary>
		public static int BandIndex;

		public static string UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:68.0) Gecko/20100101 Firefox/68.0";

		public static string appName = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>().Product;

		public static string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		public static DateTime appBuildTime = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
	}
}
