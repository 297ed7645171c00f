// Stand-in for UnityEngine.Application: the platform, frame rate and data path of the engine.
// persistentDataPath is the save folder: the GAME_SAVE_DIR setting, else save/ in the working directory.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer
	}

	public enum NetworkReachability
	{
		NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static string persistentDataPath
		{
			get {
				string dir = System.Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(dir)) {
					dir = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "save");
				}
				System.IO.Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}
}
