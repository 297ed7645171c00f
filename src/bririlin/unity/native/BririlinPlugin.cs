// bririlin.unity.native.BririlinPlugin: the framework's bridge to its native (Android/iOS) plugin.
// There is no native plugin here: every call reports "unavailable" or does nothing; none claims a success.
namespace bririlin.unity.native
{
	public static class BririlinPlugin
	{
		// result code the install-bonus flow reports when its companion activity does not exist
		// (IbHelper.IBHELPER_ACTIVITY_NOT_FOUND_EXCEPTION)
		private const int BONUS_ACTIVITY_NOT_FOUND = -2;

		// language picker panel: there is none; it is "finished" at once with no choice made
		public static void StartLanguagePanel(string[] languages, int current, string downloadUrl, int mode)
		{
		}

		public static bool IsLanguagePanelFinish()
		{
			return true;
		}

		// [0] chosen index (null: nothing chosen), [1] language/pack
		public static string[] GetLanguagePanelResult()
		{
			return new string[2];
		}

		public static void ShowToast(string text, int duration)
		{
			bririlin.unity.util.Log.Info("[toast] " + text);
		}

		// no SD card: nothing is written and no path is given
		public static void SaveToSd(string fileName, byte[] data, out string path)
		{
			path = null;
		}

		// the tracking-restriction setting cannot be read without the plugin: no restriction is reported,
		// so the offerwall is attempted and fails as unavailable
		public static bool IsTapjoyRestriction()
		{
			return false;
		}

		// [0] response code, [1] message, [2] bonus payload (null: none)
		public static string[] LaunchBonusFlow(string data, int requestCode)
		{
			return new string[] { BONUS_ACTIVITY_NOT_FOUND.ToString(), "Install bonus application is not available.", null };
		}
	}
}
