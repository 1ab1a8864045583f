// Router stand-in: runs the Router on 127.0.0.1 until the process is ended (Ctrl+C).
// Usage: RouterStub.exe PORT PASSWORD [RSRP RSRQ SINR RSSI CELLID] [--no-csrf]
using System;
using System.Linq;
using System.Threading;

namespace RouterStub
{
	internal static class Program
	{
		private static void Main(string[] args)
		{
			string[] values = args.Where(a => a != "--no-csrf").ToArray();
			Router router = new Router(int.Parse(values[0]), values[1]) { Csrf = !args.Contains("--no-csrf") };
			if (values.Length >= 7)
			{
				router.Rsrp = values[2];
				router.Rsrq = values[3];
				router.Sinr = values[4];
				router.Rssi = values[5];
				router.CellId = values[6];
			}
			router.Start();
			Console.WriteLine("Router stand-in on http://127.0.0.1:" + values[0] + "/, Ctrl+C ends it.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
