using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HuaweiNet.Tests
{
	/// <summary>
	/// Runs the program's registration once, as Main does, before the first test that needs it.
	/// </summary>
	internal static class Start
	{
		static Start()
		{
			Program.Init();
		}

		public static void Once()
		{
		}
	}
}
