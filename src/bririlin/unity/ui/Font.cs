// bririlin.unity.ui.Font: the metrics of the one font the forms draw with, a fixed-width
// font: a half-width character (ASCII, half-width katakana) is size/2 wide, any other
// size wide; a line is size high. Also the colour/line-break markup the framework's
// text calls read: <co=RRGGBB> or <co=r,g,b> ... </co>, <br> and "\n".
using System;
using System.Collections.Generic;
using System.Text;

namespace bririlin.unity.ui
{
	public class Font
	{
		internal const int DEFAULT_SIZE = 12;

		private static readonly Stack<bool> localizes_ = new Stack<bool>();
		private static bool localize_ = true;

		internal int size_;

		public Font() : this(DEFAULT_SIZE)
		{
		}

		internal Font(int size)
		{
			size_ = size;
		}

		public int GetHeight()
		{
			return size_;
		}

		// width of the visible text (markup tags take no room)
		public int StringWidth(string str)
		{
			int w = 0;
			foreach (Run r in ParseMarkup(str, 0)) {
				w += TextWidth(r.text_);
			}
			return w;
		}

		internal int TextWidth(string str)
		{
			int w = 0;
			if (str != null) {
				foreach (char c in str) {
					w += CharWidth(c);
				}
			}
			return w;
		}

		internal int CharWidth(char c)
		{
			if (c < ' ') {
				return 0;
			}
			if (c < 0x80 || (c >= '\uFF61' && c <= '\uFF9F')) {
				return size_ / 2;
			}
			return size_;
		}

		// whether drawn texts are localized; LineupForm turns it off around texts already in the user's language
		public static void PushLocalizeSetting(bool localize)
		{
			localizes_.Push(localize_);
			localize_ = localize;
		}

		public static void PopLocalizeSetting()
		{
			if (localizes_.Count > 0) {
				localize_ = localizes_.Pop();
			}
		}

		// one piece of text in one colour; br_: a line break comes before it
		internal sealed class Run
		{
			internal string text_;
			internal int color_;
			internal bool br_;
		}

		// splits markup into runs; unknown tags stay as text
		internal static List<Run> ParseMarkup(string str, int color)
		{
			List<Run> runs = new List<Run>();
			if (str == null) {
				return runs;
			}
			Stack<int> colors = new Stack<int>();
			StringBuilder sb = new StringBuilder();
			bool br = false;
			int i = 0;
			while (i < str.Length) {
				char c = str[i];
				int tagEnd = c == '<' ? str.IndexOf('>', i) : -1;
				string tag = tagEnd > 0 ? str.Substring(i + 1, tagEnd - i - 1) : null;
				int newColor = 0;
				bool isBr = c == '\n' || tag == "br";
				bool isOpen = tag != null && tag.StartsWith("co=") && ParseColor(tag.Substring(3), out newColor);
				bool isClose = tag == "/co";
				if (!isBr && !isOpen && !isClose) {
					sb.Append(c);
					i++;
					continue;
				}
				if (sb.Length > 0 || isBr) {
					runs.Add(new Run { text_ = sb.ToString(), color_ = color, br_ = br });
					sb.Clear();
					br = false;
				}
				if (isBr) {
					br = true;
				} else if (isOpen) {
					colors.Push(color);
					color = newColor;
				} else if (colors.Count > 0) {
					color = colors.Pop();
				}
				i = c == '\n' ? i + 1 : tagEnd + 1;
			}
			if (sb.Length > 0 || br) {
				runs.Add(new Run { text_ = sb.ToString(), color_ = color, br_ = br });
			}
			return runs;
		}

		// "RRGGBB" (hex) or "r,g,b" (decimal)
		private static bool ParseColor(string s, out int color)
		{
			color = 0;
			string[] parts = s.Split(',');
			if (parts.Length == 3) {
				int r, g, b;
				if (int.TryParse(parts[0], out r) && int.TryParse(parts[1], out g) && int.TryParse(parts[2], out b)) {
					color = Graphics.GetColorOfRGB(r, g, b);
					return true;
				}
				return false;
			}
			int rgb;
			if (s.Length == 6 && int.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out rgb)) {
				color = unchecked((int)0xFF000000) | rgb;
				return true;
			}
			return false;
		}

		// the markup as lines, each a list of runs
		internal static List<List<Run>> Lines(string str, int color)
		{
			List<List<Run>> lines = new List<List<Run>>();
			lines.Add(new List<Run>());
			foreach (Run r in ParseMarkup(str, color)) {
				if (r.br_) {
					lines.Add(new List<Run>());
				}
				if (r.text_.Length > 0) {
					lines[lines.Count - 1].Add(r);
				}
			}
			return lines;
		}
	}
}
