using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace HuaweiNet
{
	/// <summary>
	/// Keeps the router password encrypted for the current user (DPAPI) as Base64 text.
	/// </summary>
	internal static class CryptString
	{
		public static string EncryptString(SecureString input)
		{
			byte[] encrypted = ProtectedData.Protect(Encoding.Unicode.GetBytes(ToInsecureString(input)), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(encrypted);
		}

		/// <summary>
		/// Text that does not decrypt, such as the empty default, gives an empty password.
		/// </summary>
		public static SecureString DecryptString(string encryptedData)
		{
			try
			{
				byte[] decrypted = ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), null, DataProtectionScope.CurrentUser);
				return ToSecureString(Encoding.Unicode.GetString(decrypted));
			}
			catch (Exception)
			{
				return new SecureString();
			}
		}

		public static SecureString ToSecureString(string input)
		{
			SecureString secure = new SecureString();
			foreach (char c in input)
			{
				secure.AppendChar(c);
			}
			secure.MakeReadOnly();
			return secure;
		}

		public static string ToInsecureString(SecureString input)
		{
			IntPtr ptr = Marshal.SecureStringToBSTR(input);
			try
			{
				return Marshal.PtrToStringBSTR(ptr);
			}
			finally
			{
				Marshal.ZeroFreeBSTR(ptr);
			}
		}
	}
}
