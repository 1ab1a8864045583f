using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using HuaweiNet.Logging;

namespace HuaweiNet.Text
{
	/// <summary>
	/// Wrapper-Class for Localization
	/// </summary>
	internal sealed class Localization
	{

		#region Variablen

		//Initial LanguageID
		private static string LanguageId = String.Empty;

		//Resource Manager
		private static ResourceManager resMgr = null;

		#endregion

		#region public überladene Methoden

		/// <summary>
		/// Changes the UI culture of the calling thread only. LanguageId is set before the culture
		/// is built, so it holds langID even when that fails and the error is only logged.
		/// </summary>
		public static void UpdateLanguage(string langID)
		{
			LogWriter.Instance.WriteToLog("set Language to: " + langID);

			try
			{
				//Variable für die Sprache aktualisieren
				LanguageId = langID;

				Thread.CurrentThread.CurrentUICulture = new CultureInfo(langID);
				//Objekt erstellen
				resMgr = new ResourceManager("HuaweiNet.Resources.ResStrings", Assembly.GetExecutingAssembly());
			}
			catch (Exception ex)
			{
				LogWriter.Instance.WriteToLog(ex.Message);
			}
		}

		public static string GetLanguageId()
		{
			//liefert die aktuelle Sprache zurück;
			return LanguageId;
		}

		/// <summary>
		/// Resources mark line breaks as [NEWLINE]. A missing key makes GetString return null; the
		/// Replace failure is then logged and the fallback text returned.
		/// </summary>
		public static string getString(string pattern)
		{
			string resLookup = "lang null str";  // wird nur returned ocb alle hier möglichen exceptions auftreten

			try
			{
				resLookup = resMgr.GetString(pattern).Replace("[NEWLINE]", Environment.NewLine);
			}
			catch (Exception ex)
			{
				LogWriter.Instance.WriteToLog(ex.Message);
			}
			return resLookup;
		}

		#endregion public überladene Methoden
	}
}
