// Name replacement of the licensed edition: a name read from the data is shown as its replacement, or
// unchanged when the table has none ("" answers "no replacement"). The publisher's table is not in
// the sources: it is read from gaojichange.txt in the resource folder (name<TAB>replacement per line)
// when that file is there.
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.data
{
	public static class MonkeyGaojiChange
	{
		private static Dictionary<string, string> table_;

		private static void Load()
		{
			table_ = new Dictionary<string, string>();
			string path = PathKit.GetStreamingPathByExt("gaojichange", ".txt");
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] f = line.Split('\t');
				if (f.Length >= 2 && f[0].Length > 0) {
					table_[f[0]] = f[1];
				}
			}
		}

		public static string GetChangeToStr(string name)
		{
			if (table_ == null) {
				Load();
			}
			string r;
			if (name != null && table_.TryGetValue(name, out r)) {
				return r;
			}
			return string.Empty;
		}
	}
}
