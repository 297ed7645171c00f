// bririlin.unity.ui.Graphics: the drawing state (colour, origin, clip stack, font, render
// and blend modes, matrices) and the primitives the forms call. Nothing is rasterized:
// each primitive reaches UnityEngine.EngineScreen.Add(kind, text, x, y, w, h, value) in
// screen coordinates, or an offscreen's record when this Graphics draws into one.
//   "text"  text = the string (markup removed, one item per line), value = ARGB colour
//   "fill", "rect"  a filled / outlined rectangle, value = colour
//   "line"  from (x, y) to (x + w, y + h), value = colour
//   "arc"   the arc's bounding box, value = colour
//   "image" text = the image's name, x, y, w, h = where it lands, value = alpha 0-255
// Anchors: LEFT 1, HCENTER 2, RIGHT 4, VTOP 16, VCENTER 32, VBOTTOM 64 (0 = LEFT|VTOP);
// the values are the callers' literals (DrawString(s, 120, y, 2) centres on 120,
// LanguageForm.DrawButton tests 2/4 and 32/64). Items wholly outside the clip are dropped;
// fills and images are cut to it, texts, lines and outlines are kept whole.
using System;
using System.Collections.Generic;
using UnityEngine;
using bririlin.unity.graphics;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		public const int LEFT = 1;
		public const int HCENTER = 2;
		public const int RIGHT = 4;
		public const int VTOP = 16;
		public const int VCENTER = 32;
		public const int VBOTTOM = 64;

		public const int RENDER_NORMAL = 0;
		public const int RENDER_ALPHA_BLEND = 1;

		private static bool autoTextLayout_ = false;

		private int color_ = unchecked((int)0xFF000000);
		private int originX_;
		private int originY_;
		private readonly Stack<int[]> origins_ = new Stack<int[]>();
		private readonly int[] bounds_;		// an offscreen's size; null: the screen
		private int[] clip_;				// SetClip's rectangle (absolute); null: none
		private readonly List<int[]> clips_ = new List<int[]>();	// ClipRect's stack (absolute)
		private bool clipEnable_ = true;
		private int fontSize_ = Font.DEFAULT_SIZE;
		private readonly Stack<int> fonts_ = new Stack<int>();
		private int renderMode_ = RENDER_NORMAL;
		private int srcAlpha_ = 255;
		private int dstAlpha_ = 0;
		private readonly Stack<int[]> blends_ = new Stack<int[]>();
		private int[] blend_;				// {mode, r, g, b, a}
		private Matrix matrix_ = new Matrix();		// applied to screen coordinates
		private readonly Stack<Matrix> locals_ = new Stack<Matrix>();	// about each primitive's own position
		private int flipMode_;
		private bool linearFilter_;
		private readonly MeshManager mesh_ = new MeshManager();
		private readonly List<EngineScreen.Item> record_;

		// draws to the screen
		public Graphics()
		{
		}

		// draws into a record (an offscreen of the given size)
		internal Graphics(List<EngineScreen.Item> record, int width, int height)
		{
			record_ = record;
			bounds_ = new int[] { 0, 0, width, height };
		}

		// ---- colours

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return GetColorOfRGB(r, g, b, 255);
		}

		public static int GetColorOfRGB(int r, int g, int b, int a)
		{
			return ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetColor(int r, int g, int b)
		{
			color_ = GetColorOfRGB(r, g, b);
		}

		public int GetColor()
		{
			return color_;
		}

		// ---- origin

		public void SetOrigin(int x, int y)
		{
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX()
		{
			return originX_;
		}

		public int GetOriginY()
		{
			return originY_;
		}

		public void PushOrigin(int x, int y, bool relative)
		{
			origins_.Push(new int[] { originX_, originY_ });
			originX_ = relative ? originX_ + x : x;
			originY_ = relative ? originY_ + y : y;
		}

		public void PopOrigin()
		{
			if (origins_.Count > 0) {
				int[] o = origins_.Pop();
				originX_ = o[0];
				originY_ = o[1];
			}
		}

		// ---- clipping (rectangles relative to the origin)

		public void ClipRect(float x, float y, float w, float h)
		{
			ClipRect(x, y, w, h, true);
		}

		// pushes a clip; intersect: within the current one
		public void ClipRect(float x, float y, float w, float h, bool intersect)
		{
			int[] r = Rect(x + originX_, y + originY_, w, h);
			if (intersect && clips_.Count > 0) {
				r = Intersect(r, clips_[clips_.Count - 1]);
			}
			clips_.Add(r);
		}

		public void PopClip()
		{
			if (clips_.Count > 0) {
				clips_.RemoveAt(clips_.Count - 1);
			}
		}

		public void SetClip(float x, float y, float w, float h)
		{
			clip_ = Rect(x + originX_, y + originY_, w, h);
		}

		public void ClearClip()
		{
			clip_ = null;
		}

		public void SetClipEnable(bool enable)
		{
			clipEnable_ = enable;
		}

		// ---- font

		public Font GetFont()
		{
			return new Font(fontSize_);
		}

		// fills the given font with the current one, or makes one when null
		public Font GetFont(Font font)
		{
			if (font == null) {
				return GetFont();
			}
			font.size_ = fontSize_;
			return font;
		}

		public void PushFont(int size)
		{
			fonts_.Push(fontSize_);
			fontSize_ = size;
		}

		public void PopFont()
		{
			if (fonts_.Count > 0) {
				fontSize_ = fonts_.Pop();
			}
		}

		public int StringWidth(string str)
		{
			return GetFont().StringWidth(str);
		}

		public static bool IsAutoTextLayout()
		{
			return autoTextLayout_;
		}

		// ---- render state

		// mode RENDER_NORMAL or RENDER_ALPHA_BLEND; src: the alpha drawn with (0-255)
		public void SetRenderMode(int mode, int src, int dst)
		{
			renderMode_ = mode;
			srcAlpha_ = src;
			dstAlpha_ = dst;
		}

		public bool IsRenderModeEnable()
		{
			return true;
		}

		public static bool CheckAlphaRectEnable()
		{
			return true;
		}

		public void PushBlendMode(int mode, int r, int g, int b, int a)
		{
			blends_.Push(blend_);
			blend_ = new int[] { mode, r, g, b, a };
		}

		public void PopBlendMode()
		{
			if (blends_.Count > 0) {
				blend_ = blends_.Pop();
			}
		}

		public void SetFlipMode(int mode)
		{
			flipMode_ = mode;
		}

		public void LinearFilter(bool linear)
		{
			linearFilter_ = linear;
		}

		public bool IsLinearFilter()
		{
			return linearFilter_;
		}

		public MeshManager GetMeshManager()
		{
			return mesh_;
		}

		public int GetDepthBits()
		{
			return 24;
		}

		// ---- matrices

		// the screen transform: a copy, into m when given
		public Matrix GetMatrix(Matrix m)
		{
			if (m == null) {
				return matrix_.Copy();
			}
			matrix_.CopyTo(m);
			return m;
		}

		public void SetMatrix(Matrix m)
		{
			matrix_ = m == null ? new Matrix() : m.Copy();
		}

		// a transform about each following primitive's own position (its draw point); nests
		public void PushMatrix(Matrix m)
		{
			Matrix top = m.Copy();
			if (locals_.Count > 0) {
				top.PostConcat(locals_.Peek());
			}
			locals_.Push(top);
		}

		public void PopMatrix()
		{
			if (locals_.Count > 0) {
				locals_.Pop();
			}
		}

		// ---- anchors

		// the top-left corner of a w x h box anchored at (x, y)
		public static int[] GetAnchorPosition(int x, int y, int w, int h, int anchor)
		{
			if ((anchor & HCENTER) != 0) {
				x -= w / 2;
			} else if ((anchor & RIGHT) != 0) {
				x -= w;
			}
			if ((anchor & VCENTER) != 0) {
				y -= h / 2;
			} else if ((anchor & VBOTTOM) != 0) {
				y -= h;
			}
			return new int[] { x, y };
		}

		// ---- shapes

		public void FillRect(float x, float y, float w, float h)
		{
			Emit("fill", null, x, y, w, h, Shade(color_), x, y);
		}

		public void DrawRect(float x, float y, float w, float h)
		{
			Emit("rect", null, x, y, w, h, Shade(color_), x, y);
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			Emit("line", null, x1, y1, x2 - x1, y2 - y1, Shade(color_), x1, y1);
		}

		public void DrawLine(float x1, float y1, float x2, float y2, float width)
		{
			DrawLine(x1, y1, x2, y2);
		}

		public void DrawArc(int x, int y, int w, int h, int startAngle, int arcAngle, int width)
		{
			Emit("arc", null, x, y, w, h, Shade(color_), x, y);
		}

		// ---- strings

		public void DrawString(string str, float x, float y)
		{
			DrawText(null, str, x, y, 0, color_, false);
		}

		public void DrawString(string str, float x, float y, int anchor)
		{
			DrawText(null, str, x, y, anchor, color_, false);
		}

		public void DrawString(string str, float x, float y, int anchor, int color)
		{
			DrawText(null, str, x, y, anchor, color, false);
		}

		public void DrawString(TextFormat tf, string str, float x, float y)
		{
			DrawText(tf, str, x, y, 0, color_, false);
		}

		public void DrawString(TextFormat tf, string str, float x, float y, int anchor)
		{
			DrawText(tf, str, x, y, anchor, color_, false);
		}

		// with markup: <co=...>colour</co>, <br> and "\n"; the anchor places each line
		public void DrawString2(string str, float x, float y)
		{
			DrawText(null, str, x, y, 0, color_, true);
		}

		public void DrawString2(string str, float x, float y, int anchor)
		{
			DrawText(null, str, x, y, anchor, color_, true);
		}

		public void DrawString2(string str, float x, float y, int anchor, int color)
		{
			DrawText(null, str, x, y, anchor, color, true);
		}

		public void DrawStringBold(string str, float x, float y, int color)
		{
			DrawText(null, str, x, y, 0, color, false);
		}

		public void DrawStringBold(string str, float x, float y, int color, int anchor)
		{
			DrawText(null, str, x, y, anchor, color, false);
		}

		internal void DrawText(TextFormat tf, string str, float x, float y, int anchor, int color, bool markup)
		{
			if (str == null) {
				return;
			}
			Font font = new Font(tf != null && tf.size_ > 0 ? tf.size_ : fontSize_);
			float spacing = tf != null ? tf.spacing_ * font.size_ / 100f : 0;
			List<List<Font.Run>> lines;
			if (markup) {
				lines = Font.Lines(str, color);
			} else {
				lines = new List<List<Font.Run>>();
				lines.Add(new List<Font.Run> { new Font.Run { text_ = str, color_ = color } });
			}
			int h = font.GetHeight();
			float ly = y + (tf != null ? tf.offsetY_ : 0);
			if ((anchor & VCENTER) != 0) {
				ly -= h * lines.Count / 2;
			} else if ((anchor & VBOTTOM) != 0) {
				ly -= h * lines.Count;
			}
			foreach (List<Font.Run> line in lines) {
				string text = "";
				foreach (Font.Run r in line) {
					text += r.text_;
				}
				if (text.Length > 0) {
					float w = font.TextWidth(text) + spacing * (text.Length - 1);
					float lx = x;
					if ((anchor & HCENTER) != 0) {
						lx -= (int)w / 2;
					} else if ((anchor & RIGHT) != 0) {
						lx -= w;
					}
					Emit("text", text, lx, ly, w, h, Shade(line[0].color_), lx, ly);
				}
				ly += h;
			}
		}

		// ---- images

		public void DrawImage(Image img, float x, float y)
		{
			DrawScaledImage(img, x, y, img.width_, img.height_, 0, 0, img.width_, img.height_);
		}

		// the part (sx, sy, w, h) of the image at (x, y)
		public void DrawImage(Image img, float x, float y, float sx, float sy, float w, float h)
		{
			DrawScaledImage(img, x, y, w, h, sx, sy, w, h);
		}

		// the part (sx, sy, sw, sh) of the image stretched over (dx, dy, dw, dh)
		public void DrawScaledImage(Image img, float dx, float dy, float dw, float dh, float sx, float sy, float sw, float sh)
		{
			if (img.offscreen_ != null) {
				img.offscreen_.DrawTo(this, dx, dy, dw, dh, sx, sy, sw, sh);
				return;
			}
			DrawImagePart(img, dx, dy, dw, dh, dx, dy);
		}

		// an image (or its part) landing on (x, y, w, h); (px, py): the draw point pushed matrices turn about
		internal void DrawImagePart(Image img, float x, float y, float w, float h, float px, float py)
		{
			if (img.IsDisposed()) {
				return;
			}
			Emit("image", img.name_, x, y, w, h, Alpha(255), px, py);
		}

		// ---- output

		private int Alpha(int a)
		{
			if (renderMode_ == RENDER_ALPHA_BLEND) {
				a = a * Math.Max(0, Math.Min(255, srcAlpha_)) / 255;
			}
			if (blend_ != null) {
				a = a * Math.Max(0, Math.Min(255, blend_[4])) / 255;
			}
			return a;
		}

		private int Shade(int color)
		{
			int a = Alpha((color >> 24) & 0xFF);
			return (a << 24) | (color & 0xFFFFFF);
		}

		// a primitive at (x, y, w, h) relative to the origin: through the pushed matrices (about
		// (px, py)), the origin and the screen matrix, then the clip
		internal void Emit(string kind, string text, float x, float y, float w, float h, int value, float px, float py)
		{
			if (locals_.Count > 0) {
				Matrix l = locals_.Peek();
				float ox = x - px, oy = y - py;
				float lx = l.a_ * ox + l.c_ * oy + l.tx_, ly = l.b_ * ox + l.d_ * oy + l.ty_;
				x = px + lx;
				y = py + ly;
				w *= l.ScaleX();
				h *= l.ScaleY();
			}
			x += originX_;
			y += originY_;
			matrix_.Map(ref x, ref y);
			w *= matrix_.ScaleX();
			h *= matrix_.ScaleY();
			Output(kind, text, x, y, w, h, value);
		}

		private void Output(string kind, string text, float x, float y, float w, float h, int value)
		{
			int ix = Floor(x), iy = Floor(y);
			int iw = Floor(x + w) - ix, ih = Floor(y + h) - iy;
			int[] box = new int[] { Math.Min(ix, ix + iw), Math.Min(iy, iy + ih), Math.Abs(iw), Math.Abs(ih) };
			if (kind != "line") {
				ix = box[0]; iy = box[1]; iw = box[2]; ih = box[3];
			}
			int[] clip = GetClip();
			if (clip != null) {
				int[] cut = Intersect(box, clip);
				if (cut[2] < 0 || cut[3] < 0 || (cut[2] == 0 && box[2] > 0) || (cut[3] == 0 && box[3] > 0)) {
					return;
				}
				if (kind == "fill" || kind == "image") {
					ix = cut[0]; iy = cut[1]; iw = cut[2]; ih = cut[3];
				}
			}
			if (record_ != null) {
				record_.Add(new EngineScreen.Item { kind = kind, text = text, x = ix, y = iy, w = iw, h = ih, value = value });
			} else {
				EngineScreen.Add(kind, text, ix, iy, iw, ih, value);
			}
		}

		// the clip in force (absolute), or null when nothing clips
		private int[] GetClip()
		{
			if (!clipEnable_) {
				return null;
			}
			int[] c = bounds_;
			if (clip_ != null) {
				c = c == null ? clip_ : Intersect(c, clip_);
			}
			if (clips_.Count > 0) {
				int[] top = clips_[clips_.Count - 1];
				c = c == null ? top : Intersect(c, top);
			}
			return c;
		}

		private static int Floor(float v)
		{
			return (int)Math.Floor(v + 0.0001f);
		}

		private static int[] Rect(float x, float y, float w, float h)
		{
			int ix = Floor(x), iy = Floor(y);
			return new int[] { ix, iy, Floor(x + w) - ix, Floor(y + h) - iy };
		}

		// the overlap; a negative width or height when the two do not meet
		private static int[] Intersect(int[] a, int[] b)
		{
			int x = Math.Max(a[0], b[0]), y = Math.Max(a[1], b[1]);
			int r = Math.Min(a[0] + a[2], b[0] + b[2]), btm = Math.Min(a[1] + a[3], b[1] + b[3]);
			return new int[] { x, y, r - x, btm - y };
		}
	}
}
