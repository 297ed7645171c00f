// A surface: a rectangle of the screen (the game view, a pad, a banner) with the touch areas
// registered on it for the frame. A tap on the surface goes to the last-registered area under
// it (the topmost drawn), as a TouchEvent to OnTouchEvent.
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.surface
{
	public class SurfaceBase
	{
		protected readonly List<TouchComponent> components_ = new List<TouchComponent>();
		protected int x_, y_, width_, height_;
		protected float scaleRatio_ = 100f;		// percent
		private TouchComponent touching_;		// the area whose tap is being handled

		public int GetX()
		{
			return x_;
		}

		public int GetY()
		{
			return y_;
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}

		public void SetLocation(float x, float y)
		{
			x_ = (int)x;
			y_ = (int)y;
		}

		public void SetSize(int width, int height)
		{
			width_ = width;
			height_ = height;
		}

		public void SetHeight(int height)
		{
			height_ = height;
		}

		public float GetScaleRatio()
		{
			return scaleRatio_;
		}

		public void SetScaleRatio(float ratio)
		{
			scaleRatio_ = ratio;
		}

		public virtual bool IsGameSurface()
		{
			return false;
		}

		// a touch is being handled on this surface
		public bool IsTouch()
		{
			return touching_ != null;
		}

		// the touch being handled is on the area of this id and value
		public bool CheckTouch(int id, int value)
		{
			TouchComponent c = touching_;
			return c != null && c.id == id && c.value == value;
		}

		// the touch being handled began on an area of this id
		public bool CheckFirstTouch(int id)
		{
			TouchComponent c = touching_;
			return c != null && c.id == id;
		}

		public void ClearTouchComponent()
		{
			lock (components_) {
				components_.Clear();
			}
		}

		internal void AddComponent(TouchComponent c)
		{
			lock (components_) {
				components_.Add(c);
			}
		}

		// a tap at (x, y) in screen coordinates; true when it hit a touch area of this surface
		internal bool Touch(int x, int y)
		{
			float scale = scaleRatio_ > 0 ? scaleRatio_ : 100f;
			int sx = (int) ((x - x_) * 100f / scale);
			int sy = (int) ((y - y_) * 100f / scale);
			TouchComponent hit = null;
			lock (components_) {
				for (int i = components_.Count - 1; i >= 0 && hit == null; i--) {
					if (components_[i].Contains(sx, sy)) {
						hit = components_[i];
					}
				}
			}
			if (hit == null) {
				return false;
			}
			TouchEvent e = new TouchEvent();
			e.type = TouchEvent.Type.TAP;
			e.x = sx;
			e.y = sy;
			e.component = hit;
			touching_ = hit;
			try {
				OnTouchEvent(e);
			} finally {
				touching_ = null;
			}
			return true;
		}

		protected virtual void OnTouchEvent(TouchEvent evt)
		{
		}

		public virtual void Draw(Graphics g)
		{
		}

		// outlines of the frame's touch areas (a debug view)
		public virtual void DrawComponents(Graphics g)
		{
			TouchComponent[] comps;
			lock (components_) {
				comps = components_.ToArray();
			}
			g.SetColor(Graphics.GetColorOfRGB(255, 0, 255));
			foreach (TouchComponent c in comps) {
				g.DrawRect(x_ + c.x_, y_ + c.y_, c.w_, c.h_);
			}
		}

		// the screen turned: what was laid out for the old orientation goes
		public virtual void RotateClear()
		{
			ClearTouchComponent();
		}
	}
}
