// Stand-in for TalkingDataGA as the publisher (CY) ships it: the TalkingData game-analytics bridge,
// extended with the CY channel SDK's calls (login, ads, OSS client, payment and event reports).
// None of that native code exists here: every call is logged and reaches nothing. No login reply,
// ad, upload or clock reply comes back to CYReceiver, so the player is never signed in by it.
public static class TalkingDataGA
{
	// asks the channel SDK to sign in; its reply would come as CYReceiver.CY_Login
	public static void Login()
	{
		Unreached("Login");
	}

	public static void CY_Event(string eventName)
	{
		Unreached("CY_Event " + eventName);
	}

	public static void CY_StartPayment(string goodsId, string goodsName, string goodsPrice, string goodsNumber, string orderId, string playerId, string serverId, string purchaseToken)
	{
		Unreached("CY_StartPayment " + goodsId + " order " + orderId);
	}

	public static void TalkingDataCreatRole(string playerId, string name, string level)
	{
		Unreached("TalkingDataCreatRole " + playerId);
	}

	// shows the channel's ads for that ad channel
	public static void DoCallAD(string adChannel)
	{
		Unreached("DoCallAD " + adChannel);
	}

	public static void AndroidADClose()
	{
		Unreached("AndroidADClose");
	}

	public static void AndroidShowLog(string text)
	{
		Unreached("AndroidShowLog " + text);
	}

	// the native OSS client for cloud saves; its replies would come as CYReceiver.CY_SaveScordCallBack etc.
	public static void InitOssClient(string endpoint)
	{
		Unreached("InitOssClient " + endpoint);
	}

	// the device clock reply would come as CYReceiver.CY_RealTimeSinceStartup
	public static void GetRealTimeSinceStartup()
	{
		Unreached("GetRealTimeSinceStartup");
	}

	private static void Unreached(string call)
	{
		UnityEngine.Debug.Log("TalkingDataGA." + call + ": no channel SDK here, nothing done");
	}
}
