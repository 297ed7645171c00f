// The framework's settings: the base class of cfg.MyConfig, which re-declares (hides) most of these.
// Values: release build (every debug flag off), Android application (APPLI_TYPE 2), game id 97.
namespace bririlin.common.cfg
{
	public class Config
	{
		// Debug switches: all off in a release build.
		public static bool DEBUG = false;
		public static bool DEBUG_CMD = false;
		public static bool DEBUG_FAST = false;
		public static bool DEBUG_SLOW = false;
		public static bool SHOW_DEBUG = false;
		public static bool PRINT = false;			// Log/Debug print only while this is on
		public static bool PTW = false;
		public static bool UNITY_EDITOR = false;

		public static int APPLI_TYPE = 2;			// 0,1 feature phone, 2 Android, 3 own (iOS) application
		public static int PID = 97;					// the game's id on the company's servers
		public static int AD_SIZE = 0;				// 0:320x240 1:640x480 2:960x640 4:portrait
		public static int LANGUAGE = -1;			// 0 Japanese, 1 translated; -1 from the device (see Language.Get)
		public static bool ADMOB_ENABLE = false;
		public static string BASE64_PUBLIC_KEY = null;

		// Score server addresses, built by MyConfig.Init.
		public static string URL_RANKING = "";
		public static string URL_REGIST_SCORE = "";
		public static string URL_GET_SCORE = "";

		// The base part of the set-up: MyConfig.Init builds every address after calling this.
		public static void Init(string sourceUrl)
		{
			URL_RANKING = "";
			URL_REGIST_SCORE = "";
			URL_GET_SCORE = "";
		}
	}
}
