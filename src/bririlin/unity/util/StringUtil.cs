// String helpers for the data tables and texts.
// Text placeholders are <0>, <1>, ...; Replace(text, args) fills them from the tab-separated args.
using System.Collections.Generic;

namespace bririlin.unity.util
{
	public static class StringUtil
	{
		// Split(src, sep, true, false, true): tokens lose CR/LF at their ends, empty tokens stay except a
		// trailing one ("a|b|" -> a,b; "" -> none; "a||b" -> a,"",b).
		public static string[] Split(string src, string sep)
		{
			return Split(src, sep, true, false, true);
		}

		// trim: strip CR/LF from both ends of each token; skipEmpty: drop every empty token;
		// dropLastEmpty: drop the last token when it is empty. A null src gives no tokens.
		public static string[] Split(string src, string sep, bool trim, bool skipEmpty, bool dropLastEmpty)
		{
			if(src == null) {
				return new string[0];
			}
			string[] parts = src.Split(sep, System.StringSplitOptions.None);
			List<string> list = new List<string>(parts.Length);
			for(int i = 0; i < parts.Length; ++i) {
				string s = trim ? parts[i].Trim('\r', '\n') : parts[i];
				if(s.Length == 0 && (skipEmpty || (dropLastEmpty && i == parts.Length - 1))) {
					continue;
				}
				list.Add(s);
			}
			return list.ToArray();
		}

		// The integers of Split(src, sep) ("" -> none); throws FormatException on a non-number.
		public static int[] SplitIntegers(string src, string sep)
		{
			string[] parts = Split(src, sep);
			int[] values = new int[parts.Length];
			for(int i = 0; i < parts.Length; ++i) {
				values[i] = int.Parse(parts[i].Trim());
			}
			return values;
		}

		// Every occurrence of from replaced by to.
		public static string Replace(string src, string from, string to)
		{
			if(src == null || string.IsNullOrEmpty(from)) {
				return src;
			}
			return src.Replace(from, to ?? "", System.StringComparison.Ordinal);
		}

		// <i> replaced by the i-th tab-separated value of args.
		public static string Replace(string text, string args)
		{
			if(text == null || args == null) {
				return text;
			}
			string[] values = args.Split('\t');
			for(int i = 0; i < values.Length; ++i) {
				text = text.Replace("<" + i + ">", values[i], System.StringComparison.Ordinal);
			}
			return text;
		}

		public static string[] LoadStringArray(JarInflater ji, string name)
		{
			return LoadStringArray(ji, name, false);
		}

		// The lines of a UTF-8 text entry of the jar, one entry per non-empty line (CR/LF removed, a BOM skipped);
		// trim: also strip spaces and tabs around each line. null when the jar has no such entry.
		public static string[] LoadStringArray(JarInflater ji, string name, bool trim)
		{
			byte[] data = ji.GetData(name);
			if(data == null) {
				return null;
			}
			string text = System.Text.Encoding.UTF8.GetString(data);
			if(text.Length > 0 && text[0] == '\uFEFF') {
				text = text.Substring(1);
			}
			List<string> list = new List<string>();
			foreach(string line in text.Split('\n')) {
				string s = line.TrimEnd('\r');
				if(trim) {
					s = s.Trim(' ', '\t');
				}
				if(s.Length > 0) {
					list.Add(s);
				}
			}
			return list.ToArray();
		}
	}
}
