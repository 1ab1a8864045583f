using System.Configuration;

namespace HuaweiNet
{
	/// <summary>
	/// User settings, saved with Settings.Default.Save().
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		[UserScopedSetting, DefaultSettingValue("192.168.8.1")]
		public string Host
		{
			get { return (string)this["Host"]; }
			set { this["Host"] = value; }
		}

		/// <summary>
		/// Value of AccessMethod.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public int AccessMethod
		{
			get { return (int)this["AccessMethod"]; }
			set { this["AccessMethod"] = value; }
		}

		/// <summary>
		/// Encrypted through CryptString.EncryptString.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("")]
		public string Password
		{
			get { return (string)this["Password"]; }
			set { this["Password"] = value; }
		}

		/// <summary>
		/// Value of CellIdFormatting.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public int CellIdFormatting
		{
			get { return (int)this["CellIdFormatting"]; }
			set { this["CellIdFormatting"] = value; }
		}

		/// <summary>
		/// Prefix of the UI language in LanguageContainer.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("en-US")]
		public string Language
		{
			get { return (string)this["Language"]; }
			set { this["Language"] = value; }
		}

		/// <summary>
		/// Index in ColorContainer of the big value's colour.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public int Color
		{
			get { return (int)this["Color"]; }
			set { this["Color"] = value; }
		}

		/// <summary>
		/// Seconds between two polls.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("2")]
		public int RefreshInterval
		{
			get { return (int)this["RefreshInterval"]; }
			set { this["RefreshInterval"] = value; }
		}
	}
}
