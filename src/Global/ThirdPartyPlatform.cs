// What the publisher's SDK (channel, session, pay channel, ad and login switches) told the game, and the
// login to the publisher's login server. No SDK is here: nothing is signed in, no channel is set, and the
// login server address comes only from the setting GAME_PUBLISHER_LOGIN ("host:port") or the
// game-options answer (CYReceiver).
using obledex.NetLib.Network;

public static class ThirdPartyPlatform
{
	public enum GameQuality
	{
		LOW,
		NORMAL,
		PERFECT,
	}

	// SDK state
	public static bool initSDKOK;
	public static bool useSDKLogin;
	public static string SDKVersion = string.Empty;
	public static float SDKDelay;
	public static bool isSDKSetAdressOK;
	public static bool isSDKNeedPlayedMoving = true;
	public static string DeviceToken = string.Empty;
	public static GameQuality Quality = GameQuality.NORMAL;

	// channel and session
	public static string ChannelId = string.Empty;
	public static string ChannelID_Long = string.Empty;
	public static string ServerListChannelID = string.Empty;
	public static string PayChannelID = string.Empty;
	public static string ChannelPayParam = string.Empty;
	public static string PlatformName = string.Empty;
	public static string SessionId = string.Empty;
	public static string verifyId = string.Empty;

	// login server
	public static string LoginAdress = LoginSetting(0);
	public static int Port = StrParser.ParseDecInt(LoginSetting(1), 8000);
	public static bool isCYAllowLogin = true;
	public static string CYLoginWarningStr = string.Empty;
	public static int GameServerStartID;
	public static int GameServerEndID;
	public static bool NoticeContralLoginServer;
	public static int showNotifyWait;

	// activation code asked before entering the login server
	public static bool needActivtionCode;
	public static bool ForbidActiveCode;
	public static string AllPowerfulActiveCode = string.Empty;
	public static bool IsInputActivtionCode;
	public static bool IsInputActivtionCodeing;

	// ads, movie rewards and SDK pages
	public static bool isUseTapJoyMovie;
	public static int MovieADShow;
	public static int JifenADShow;
	public static int JifenADShowCoin;
	public static int JifenLeftTime = 180;
	public static bool ShowWeiChatShare;
	public static bool UseLink;
	public static bool ShowPlayerCenter;
	public static bool ShowCustomerService;
	public static bool ShowForum;
	public static string ForumUrl = string.Empty;

	private static string LoginSetting(int part)
	{
		string s = System.Environment.GetEnvironmentVariable("GAME_PUBLISHER_LOGIN");
		if (string.IsNullOrEmpty(s)) {
			return string.Empty;
		}
		string[] hp = s.Split(':');
		return part < hp.Length ? hp[part] : string.Empty;
	}

	public static void SetGameQuality(GameQuality q)
	{
		Quality = q;
	}

	// the SDK's login answer: signed in goes on to the login server
	public static void OnLogin(bool success, System.Action done)
	{
		if (success) {
			ConnectLoginServer();
		}
		if (done != null) {
			done();
		}
	}

	// login without the SDK: straight to the login server
	public static void AtlanticLogin()
	{
		ConnectLoginServer();
	}

	private static void ConnectLoginServer()
	{
		if (!Singleton<Globals>.Instance.MGSNetManager.ConnectLoginServer()) {
			Singleton<Globals>.Instance.Is_NextFlagRestart = true;
		}
	}
}
