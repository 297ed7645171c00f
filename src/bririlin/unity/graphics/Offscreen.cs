// bririlin.unity.graphics.Offscreen: a picture drawn by the form's render methods. Each
// frame (Canvas calls RenderAll before the forms draw) the dynamic render method draws into
// the offscreen's own Graphics, whose items are kept; a method that returns false keeps the
// last picture. RenderStatics (called from the dynamic method) redraws the static layer,
// shown behind the dynamic one, moved by SetStaticsTransform. Drawing the offscreen's Image
// (Graphics.DrawImage/DrawScaledImage) puts the kept items onto that Graphics, mapped from
// the source rectangle to the destination and clipped to it.
using System;
using System.Collections.Generic;
using UnityEngine;
using bririlin.unity.ui;

namespace bririlin.unity.graphics
{
	public class Offscreen
	{
		public delegate bool RenderMethod(bririlin.unity.ui.Graphics g, Offscreen offscreen);

		public delegate void GetLayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filterMode);

		private static readonly List<Offscreen> live_ = new List<Offscreen>();
		private static float lowDepthScaling_ = 1.0f;

		private readonly RenderMethod dynamic_;
		private readonly RenderMethod statics_;
		private readonly GetLayoutMethod layout_;
		private readonly int flags_;
		private Image image_;
		private List<EngineScreen.Item> drawn_ = new List<EngineScreen.Item>();
		private List<EngineScreen.Item> staticItems_ = new List<EngineScreen.Item>();
		private float staticX_, staticY_, staticSx_ = 1, staticSy_ = 1;
		private bool empty_ = true;
		private int renderedFrame_ = -1;

		private Offscreen(RenderMethod dynamicRender, RenderMethod staticRender, GetLayoutMethod layout, int flags)
		{
			dynamic_ = dynamicRender;
			statics_ = staticRender;
			layout_ = layout;
			flags_ = flags;
			image_ = new Image("offscreen", 0, 0);
			image_.offscreen_ = this;
			Layout();
		}

		public static Offscreen CreateOffscreen(RenderMethod dynamicRender, RenderMethod staticRender, GetLayoutMethod layout, int flags)
		{
			Offscreen o = new Offscreen(dynamicRender, staticRender, layout, flags);
			lock (live_) {
				live_.Add(o);
			}
			return o;
		}

		// null once disposed
		public Image Image
		{
			get { return image_; }
		}

		// nothing rendered yet
		public bool IsEmpty
		{
			get { return empty_; }
		}

		public static void SetLowDepthScaling(float scaling)
		{
			lowDepthScaling_ = scaling;
		}

		// where the static layer lies in the offscreen: moved by (x, y), scaled by (sx, sy)
		public void SetStaticsTransform(int x, int y, int z, float sx, float sy)
		{
			staticX_ = x;
			staticY_ = y;
			staticSx_ = sx;
			staticSy_ = sy;
		}

		public void RenderStatics()
		{
			if (statics_ == null || image_ == null) {
				return;
			}
			List<EngineScreen.Item> rec = new List<EngineScreen.Item>();
			if (statics_(new bririlin.unity.ui.Graphics(rec, image_.width_, image_.height_), this)) {
				staticItems_ = rec;
			}
		}

		public void Dispose()
		{
			lock (live_) {
				live_.Remove(this);
			}
			if (image_ != null) {
				image_.offscreen_ = null;
				image_.Dispose();
				image_ = null;
			}
			drawn_.Clear();
			staticItems_.Clear();
		}

		// renders every live offscreen; the frame loop calls it once a frame before drawing
		public static void RenderAll()
		{
			Offscreen[] all;
			lock (live_) {
				all = live_.ToArray();
			}
			foreach (Offscreen o in all) {
				o.Render();
			}
		}

		private void Layout()
		{
			int w, h;
			Image.Format format;
			Image.Filter filter;
			layout_(out w, out h, out format, out filter);
			image_.width_ = w;
			image_.height_ = h;
		}

		internal void Render()
		{
			if (image_ == null) {
				return;
			}
			renderedFrame_ = Time.frameCount;
			Layout();
			List<EngineScreen.Item> rec = new List<EngineScreen.Item>();
			if (dynamic_(new bririlin.unity.ui.Graphics(rec, image_.width_, image_.height_), this)) {
				drawn_ = rec;
				empty_ = false;
			}
		}

		// the kept picture's part (sx, sy, sw, sh) onto g's (dx, dy, dw, dh)
		internal void DrawTo(bririlin.unity.ui.Graphics g, float dx, float dy, float dw, float dh, float sx, float sy, float sw, float sh)
		{
			if (renderedFrame_ != Time.frameCount) {
				Render();
			}
			float kx = sw != 0 ? dw / sw : 1, ky = sh != 0 ? dh / sh : 1;
			g.ClipRect(dx, dy, dw, dh, true);
			foreach (EngineScreen.Item it in staticItems_) {
				float x = it.x * staticSx_ + staticX_, y = it.y * staticSy_ + staticY_;
				Put(g, it, dx + (x - sx) * kx, dy + (y - sy) * ky, it.w * staticSx_ * kx, it.h * staticSy_ * ky);
			}
			foreach (EngineScreen.Item it in drawn_) {
				Put(g, it, dx + (it.x - sx) * kx, dy + (it.y - sy) * ky, it.w * kx, it.h * ky);
			}
			g.PopClip();
		}

		private static void Put(bririlin.unity.ui.Graphics g, EngineScreen.Item it, float x, float y, float w, float h)
		{
			g.Emit(it.kind, it.text, x, y, w, h, it.value, x, y);
		}
	}
}
