using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace HuaweiNet
{
	public static class IconResource
	{
		public const string shell32Dll = "shell32.dll";
	}

	public enum ShellIconSize
	{
		SmallIcon
	}

	/// <summary>
	/// Icon number Index of the library Resource.
	/// </summary>
	public struct IconStruct
	{
		public string Resource;
		public int Index;
		public ShellIconSize Size;

		public IconStruct(string Resource, int Index, ShellIconSize Size)
		{
			this.Resource = Resource;
			this.Index = Index;
			this.Size = Size;
		}
	}

	internal static class IconTools
	{
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		private static extern int ExtractIconEx(string file, int index, IntPtr[] large, IntPtr[] small, int count);

		/// <summary>
		/// Extracts the icon from the library. Where the library or the icon is missing, a blank
		/// placeholder of the asked size is returned.
		/// </summary>
		public static Icon GetIcon(IconStruct icon)
		{
			try
			{
				IntPtr[] small = new IntPtr[1];
				if (ExtractIconEx(icon.Resource, icon.Index, null, small, 1) > 0 && small[0] != IntPtr.Zero)
				{
					return Icon.FromHandle(small[0]);
				}
			}
			catch (Exception)
			{
				// No shell library here (as under Mono): the placeholder below stands in.
			}
			Size size = System.Windows.Forms.SystemInformation.SmallIconSize;
			return Icon.FromHandle(new Bitmap(size.Width, size.Height).GetHicon());
		}
	}
}
