// Creates the scene object that carries the publisher layer's components (the server link and the SDK
// receiver), as the Unity scene held them, and hands them to Globals.
using obledex.NetLib.Network;

public static class Starter
{
	public const string GLOBAL_SCRIPT_NAME = "GlobalScript";

	public static void CreateGlobalScript()
	{
		if (UnityEngine.GameObject.Find(GLOBAL_SCRIPT_NAME) != null) {
			return;
		}
		UnityEngine.GameObject go = new UnityEngine.GameObject(GLOBAL_SCRIPT_NAME);
		Globals g = Singleton<Globals>.Instance;
		g.MGSNetManager = go.AddComponent<GSNetManager>();
		g.MCYReceiver = go.AddComponent<CYReceiver>();
		// no SDK signs in here (BootForm's login waits for one): with a login server set, log in at once
		if (!ThirdPartyPlatform.useSDKLogin && ThirdPartyPlatform.LoginAdress.Length > 0) {
			ThirdPartyPlatform.AtlanticLogin();
		}
	}
}
