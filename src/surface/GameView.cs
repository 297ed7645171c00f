// surface.GameView: the game's view surface over the framework's (touch areas, game size). Adds what the
// game asks of it: the instance as this type, the side soft-key width from system.dat, and the background
// rotation shown behind a full-screen promotion, and the window bracket a form draws in (BeginWindow/EndWindow).
using bririlin.unity.util;

namespace surface
{
	public class GameView : bririlin.unity.surface.GameView
	{
		public static GameView instance_;
		public bool bgRotation_;

		protected GameView()
		{
			instance_ = this;
		}

		public static new GameView GetInstance()
		{
			if (instance_ == null) new GameView();
			return instance_;
		}

		/** The view settings in system.dat ("gameview": side soft-key width, a big-endian short). */
		public static void Load(JarInflater inf)
		{
			byte[] d = inf == null ? null : inf.GetData("gameview");
			GameView v = GetInstance();
			if (d != null && d.Length >= 2) v.sideSoftWidth_ = (d[0] << 8) | d[1];
		}

		private bririlin.unity.ui.Graphics window_;

		/** A form draws its window inside the game view: clipped to it until EndWindow. */
		public void BeginWindow(bririlin.unity.ui.Graphics g)
		{
			window_ = g;
			g.ClipRect(0, 0, GetGameWidth(), GetGameHeight(), true);
		}

		public void EndWindow()
		{
			if (window_ != null) window_.PopClip();
			window_ = null;
		}

		public void OpenBgRotation()
		{
			bgRotation_ = true;
		}

		public void CloseBgRotation()
		{
			bgRotation_ = false;
		}
	}
}
