// bririlin.unity.ui.TextLayout: text (with the markup of Font.cs) laid out in lines within a
// width, drawn line by line inside a box by its anchor. TextFormat: how one DrawString
// call sets its text (size, letter spacing, vertical shift).
using System;
using System.Collections.Generic;
using System.Text;

namespace bririlin.unity.ui
{
	public class TextFormat
	{
		internal int size_;		// 0: the Graphics' current font size
		internal int spacing_;	// letter spacing, percent of the size
		internal int offsetY_;

		// "size,spacing,offsetY", each may be empty: e.g. "9,-1,+2", ",-20", "10,,+1"
		public TextFormat(string spec)
		{
			string[] f = (spec ?? "").Split(',');
			size_ = Field(f, 0);
			spacing_ = Field(f, 1);
			offsetY_ = Field(f, 2);
		}

		internal TextFormat(int size)
		{
			size_ = size;
		}

		private static int Field(string[] f, int i)
		{
			int v;
			return i < f.Length && int.TryParse(f[i].Trim(), out v) ? v : 0;
		}
	}

	public class TextLayout
	{
		// characters that may not start a line (kinsoku): they stay at the end of the previous one
		private const string NO_LINE_START = "、。，．,.!?！？」』）)ーｰ｡､…";

		private readonly bool kinsoku_;
		private readonly bool wordWrap_;
		private string text_ = "";
		private float width_ = 240;
		private float height_;
		private int lineSpace_;
		private int color_ = unchecked((int)0xFF000000);
		private int anchor_;
		private int fontSize_ = Font.DEFAULT_SIZE;
		private readonly List<string> lines_ = new List<string>();
		private readonly List<int> lineColors_ = new List<int>();

		public TextLayout() : this(true, true)
		{
		}

		// kinsoku: Japanese line-break rules; wordWrap: break Latin text between words
		public TextLayout(bool kinsoku, bool wordWrap)
		{
			kinsoku_ = kinsoku;
			wordWrap_ = wordWrap;
		}

		public void SetSize(float width, float height)
		{
			width_ = width;
			height_ = height;
		}

		public void SetLineSpace(int space)
		{
			lineSpace_ = space;
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetAnchor(int anchor)
		{
			anchor_ = anchor;
		}

		public void SetFontSize(int size)
		{
			fontSize_ = size;
		}

		public void SetText(string text)
		{
			text_ = text ?? "";
		}

		public string GetText()
		{
			return text_;
		}

		// lays the text out in lines no wider than the width
		public void Flush()
		{
			lines_.Clear();
			lineColors_.Clear();
			Font font = new Font(fontSize_);
			foreach (List<Font.Run> hard in Font.Lines(text_, color_)) {
				StringBuilder line = new StringBuilder();
				List<int> colors = new List<int>();
				int w = 0;
				bool wrapped = false;
				foreach (Font.Run r in hard) {
					foreach (char c in r.text_) {
						int cw = font.CharWidth(c);
						bool hang = kinsoku_ && NO_LINE_START.IndexOf(c) >= 0;
						if (line.Length > 0 && w + cw > width_ && !hang) {
							int cut = line.Length;
							if (wordWrap_ && c != ' ') {
								int sp = line.ToString().LastIndexOf(' ');
								if (sp > 0) {
									cut = sp + 1;
								}
							}
							AddLine(line.ToString(0, cut).TrimEnd(' '), colors[0]);
							line.Remove(0, cut);
							colors.RemoveRange(0, cut);
							w = font.TextWidth(line.ToString());
							wrapped = true;
						}
						if (wrapped && line.Length == 0 && c == ' ') {
							continue;
						}
						line.Append(c);
						colors.Add(r.color_);
						w += cw;
					}
				}
				AddLine(line.ToString(), colors.Count > 0 ? colors[0] : color_);
			}
		}

		private void AddLine(string text, int color)
		{
			lines_.Add(text);
			lineColors_.Add(color);
		}

		public int GetHeight()
		{
			int n = lines_.Count;
			return n == 0 ? 0 : n * fontSize_ + (n - 1) * lineSpace_;
		}

		public void Draw(Graphics g, float x, float y)
		{
			Draw(g, x, y, 0);
		}

		// from the given line on, in the box (x, y, width, height) placed by the anchor
		public void Draw(Graphics g, float x, float y, int line)
		{
			Font font = new Font(fontSize_);
			TextFormat tf = new TextFormat(fontSize_);
			int total = 0;
			for (int i = Math.Max(0, line); i < lines_.Count; i++) {
				total += (total > 0 ? lineSpace_ : 0) + fontSize_;
			}
			float ly = y;
			if ((anchor_ & Graphics.VCENTER) != 0) {
				ly += (int)(height_ - total) / 2;
			} else if ((anchor_ & Graphics.VBOTTOM) != 0) {
				ly += height_ - total;
			}
			for (int i = Math.Max(0, line); i < lines_.Count; i++) {
				float lx = x;
				int w = font.TextWidth(lines_[i]);
				if ((anchor_ & Graphics.HCENTER) != 0) {
					lx += (int)(width_ - w) / 2;
				} else if ((anchor_ & Graphics.RIGHT) != 0) {
					lx += width_ - w;
				}
				g.DrawText(tf, lines_[i], lx, ly, 0, lineColors_[i], false);
				ly += fontSize_ + lineSpace_;
			}
		}

		public static void Draw(Graphics g, string text, float x, float y, float width, float height, int color, int lineSpace, int anchor)
		{
			TextLayout lay = new TextLayout();
			lay.SetFontSize(g.GetFont().GetHeight());
			lay.SetSize(width, height);
			lay.SetColor(color);
			lay.SetLineSpace(lineSpace);
			lay.SetAnchor(anchor);
			lay.SetText(text);
			lay.Flush();
			lay.Draw(g, x, y);
		}
	}
}
