// The surfaces on the canvas (set with Canvas.SetSurfaceManager): lays them out, draws them
// after the forms, and hands a tap to the topmost surface whose touch areas it hits.
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.surface
{
	public class SurfaceManagerBase
	{
		protected List<SurfaceBase> surfaceList_ = new List<SurfaceBase>();
		private int orientation_ = int.MinValue;

		// the game surfaces fill the canvas
		public virtual void AdjustSurfaceLayout()
		{
			Canvas canvas = Canvas.GetInstance();
			foreach (SurfaceBase s in surfaceList_) {
				if (s.IsGameSurface()) {
					s.SetLocation(0, 0);
					s.SetSize(canvas.GetWidth2(), canvas.GetHeight2());
				}
			}
		}

		// lays the surfaces out again when the orientation changed (or always, with force)
		public void CheckScreenRotation(bool force)
		{
			IApplication app = IApplication.GetCurrentApp();
			int orientation = app != null ? app.GetOrientation() : 0;
			if (!force && orientation == orientation_) {
				return;
			}
			orientation_ = orientation;
			foreach (SurfaceBase s in surfaceList_) {
				s.RotateClear();
			}
			AdjustSurfaceLayout();
		}

		public virtual void Draw(Graphics g)
		{
			foreach (SurfaceBase s in surfaceList_.ToArray()) {
				s.Draw(g);
			}
			DrawComponents(g);
		}

		public virtual void DrawComponents(Graphics g)
		{
			foreach (SurfaceBase s in surfaceList_.ToArray()) {
				s.DrawComponents(g);
			}
		}

		internal bool Touch(int x, int y)
		{
			SurfaceBase[] list = surfaceList_.ToArray();
			for (int i = list.Length - 1; i >= 0; i--) {
				if (list[i].Touch(x, y)) {
					return true;
				}
			}
			return false;
		}
	}
}
