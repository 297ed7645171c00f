// Stand-in for UnityEngine.PlayerPrefs: small keyed values that outlive the program.
// Kept in playerprefs.json in the save folder (Application.persistentDataPath). Unity writes them out
// on Save() and on quit; here every change is written at once, so a run that ends any way keeps them.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static readonly object lock_ = new object();
		private static Store store_;
		private static string path_;

		public static void SetInt(string key, int value)
		{
			lock (lock_) {
				Store s = Load();
				s.strings.Remove(key);
				s.ints[key] = value;
				Write(s);
			}
		}

		// a key holding a string, or no value, gives defaultValue, as in Unity
		public static int GetInt(string key, int defaultValue)
		{
			lock (lock_) {
				int value;
				return Load().ints.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static void SetString(string key, string value)
		{
			lock (lock_) {
				Store s = Load();
				s.ints.Remove(key);
				s.strings[key] = value ?? "";
				Write(s);
			}
		}

		// "" when the key holds no string, as Unity's GetString(key)
		public static string GetString(string key)
		{
			lock (lock_) {
				string value;
				return Load().strings.TryGetValue(key, out value) ? value : "";
			}
		}

		public static void Save()
		{
			lock (lock_) {
				Write(Load());
			}
		}

		// read again whenever the save folder setting points somewhere else
		private static Store Load()
		{
			string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			if (store_ == null || path != path_) {
				path_ = path;
				store_ = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
			}
			return store_;
		}

		private static void Write(Store s)
		{
			string tmp = path_ + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(s));
			File.Move(tmp, path_, true);
		}
	}
}
