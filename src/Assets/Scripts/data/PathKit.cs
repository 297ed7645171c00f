// Folders of the publisher layer: RESROOT is where local copies of saves are written (the save folder),
// the streaming path is the resource folder (GAME_RES_DIR, else res/ beside the program, else the
// nearest res/ up from the working directory).
using System.IO;

namespace Assets.Scripts.data
{
	public static class PathKit
	{
		public static string RESROOT
		{
			get { return UnityEngine.Application.persistentDataPath.TrimEnd('/') + "/"; }
		}

		public static string GetStreamingPathByExt(string name, string ext)
		{
			return Path.Combine(bririlin.unity.io.Storage.GetResourceDir(), name + ext);
		}
	}
}
