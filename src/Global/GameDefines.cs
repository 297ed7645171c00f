// The publisher build's switches and addresses. Here the game runs without the publisher's SDK and
// servers: no SDK login (useMScript off), no ads, no store review mode, no billing through the SDK.
// Addresses come from settings, empty when unset: GAME_SERVER_HOST (the game's CGI server),
// GAME_SITE_URL (the site button), GAME_OPTIONS_URL (the game-options query), GAME_SERVERLIST_URL.
public static class GameDefines
{
	public class Button
	{
		public string URL_IsShowButton;
		public string URL_SeltSite;

		public Button(string isShow, string url)
		{
			URL_IsShowButton = isShow;
			URL_SeltSite = url;
		}
	}

	// SDK and review switches
	public static bool useMScript;
	public static bool sdkHasTellUseMScript;
	public static bool ISForShenHe;
	public static bool isHuaWei;
	public static bool ISOpenBilling;
	public static bool B_NeedCallSDKQuit;

	// login and loading progress
	public static bool waitLoadingLogin;
	public static bool hasAsksdkLogin;
	public static bool loginFinish;
	public static int loadSystemFinish;
	// set when a game is loaded; AutoSave runs only then
	public static bool LoadGameFinish;
	public static bool isMultiPlayerLogin;
	public static bool isBeBanedLogin;
	public static bool isServerFull;
	public static string Setting_LoginName = string.Empty;
	public static string Setting_LoginPass = string.Empty;

	// game identity and versions
	public static int GAME_ID;
	public static string GameVersion = string.Empty;
	public static int GameShowVersion = 100;

	// addresses
	public static string PHP_Server_Name = Setting("GAME_SERVER_HOST");
	// named by the setting as the channel SDK would name it: the URLs are built on the first frame
	public static bool PHP_Server_Url_Change = PHP_Server_Name.Length > 0;
	public static string URL_SITE = Setting("GAME_SITE_URL");
	public static string URL_GetGameOptions = Setting("GAME_OPTIONS_URL");
	public static string ServerListURL = Setting("GAME_SERVERLIST_URL");
	public static string DownloadSkipToUrl = string.Empty;
	public static bool isOpenSite;
	public static string webName = string.Empty;
	public static int ButtonNum = 2;
	public static int ButtonsIndex;
	public static Button[] Buttons = new Button[0];

	// ads
	public static bool ADMOB_ENABLE;
	public static bool ADMOBGOOLE_ENABLE;
	public static bool ADMOB_NEED_CLOSE_LIMIT;
	public static bool IS_SHOW_JIFEN;
	private static int adHeight_ = 150;

	// cloud saves
	public static bool UseCsharpOss = true;
	public static bool USE_Http_Download_Store;
	public static bool UseSplitUpdateData;

	// purchases: monthly card, medals, and the WeChat/gift pages (0 hidden, 1 to show, 2 shown)
	public static data.TradeData yueKa_SoccerPlayer;
	public static bool bIsAlreadyBuyYueKa;
	public static bool IsGetMedal;
	public static bool IsShowGet;
	public static int isShowWeixin;
	public static int isShowLiYi;

	// seconds the game has run (AutoSave counts from it)
	public static int GameTime
	{
		get { return (int)UnityEngine.Time.time; }
	}

	private static string Setting(string name)
	{
		string s = System.Environment.GetEnvironmentVariable(name);
		return s ?? string.Empty;
	}

	public static void SetUseMScript(bool use)
	{
		useMScript = use;
	}

	public static int GetAdHeight()
	{
		return adHeight_;
	}

	public static void SetAdHeight(int h)
	{
		adHeight_ = h;
	}
}
