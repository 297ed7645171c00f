// Named files in two areas: 1 = the save folder (UnityEngine.Application.persistentDataPath), any other
// area (3, StorageDefines.EXT_RESOURCE) = the resource folder, the data shipped with the game.
// Resource folder: the GAME_RES_DIR setting, else a "res" folder beside the running assembly
// (AppContext.BaseDirectory/res), else the nearest "res" folder walking up from the current directory.
using System.IO;

namespace bririlin.unity.io
{
	public static class Storage
	{
		private static readonly object writeLock_ = new object();

		// The file's bytes; null when it does not exist. The flag is the device API's and changes nothing here.
		public static byte[] Read(int area, bool flag, string name)
		{
			string path = GetPath(area, name);
			return path != null && File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		public static bool Exists(int area, string name)
		{
			string path = GetPath(area, name);
			return path != null && File.Exists(path);
		}

		// Writes a file of the save folder (area 1) through a temporary file, so a failed write keeps the old one.
		internal static void Write(int area, string name, byte[] data)
		{
			if(area != 1) {
				throw new IOException("storage area " + area + " is read-only");
			}
			WriteFile(GetPath(area, name), data);
		}

		// One write at a time (the auto-save runs on its own thread).
		internal static void WriteFile(string path, byte[] data)
		{
			lock(writeLock_) {
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				string tmp = path + ".tmp";
				File.WriteAllBytes(tmp, data);
				File.Move(tmp, path, true);
			}
		}

		private static string GetPath(int area, string name)
		{
			string dir = area == 1 ? GetSaveDir() : GetResourceDir();
			return dir == null ? null : Path.Combine(dir, name);
		}

		internal static string GetSaveDir()
		{
			return UnityEngine.Application.persistentDataPath;
		}

		// null when no resource folder is found.
		internal static string GetResourceDir()
		{
			string dir = System.Environment.GetEnvironmentVariable("GAME_RES_DIR");
			if(!string.IsNullOrEmpty(dir)) {
				return dir;
			}
			dir = Path.Combine(System.AppContext.BaseDirectory, "res");
			if(Directory.Exists(dir)) {
				return dir;
			}
			for(DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent) {
				dir = Path.Combine(d.FullName, "res");
				if(Directory.Exists(dir)) {
					return dir;
				}
			}
			return null;
		}
	}
}
