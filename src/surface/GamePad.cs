// surface.GamePad: the pad area under the game view (soft keys, direction keys). Its height follows the mode
// (0 full pad, 1 plain, 2 none: full screen), set by SurfaceManager from the screen size.
using bririlin.unity.util;

namespace surface
{
	public class GamePad : bririlin.unity.surface.SurfaceBase
	{
		public static int SIZE_FULL = 160;			// pad height of each mode at 100% (px of the 240 design)
		public static int SIZE_PLAIN = 80;
		public static int SIZE_PLAIN_MIN = 40;
		private static GamePad instance_;

		public bool visibleTouchRange_;
		private int mode_ = -1;

		public static GamePad GetInstance()
		{
			if (instance_ == null) instance_ = new GamePad();
			return instance_;
		}

		/** The pad sizes in system.dat ("gamepad": full, plain, plain minimum as big-endian shorts). */
		public static void Load(JarInflater inf)
		{
			byte[] d = inf == null ? null : inf.GetData("gamepad");
			if (d == null || d.Length < 6) return;
			SIZE_FULL = (d[0] << 8) | d[1];
			SIZE_PLAIN = (d[2] << 8) | d[3];
			SIZE_PLAIN_MIN = (d[4] << 8) | d[5];
		}

		public int GetMode()
		{
			return mode_;
		}

		public void SetMode(int mode)
		{
			mode_ = mode;
		}
	}
}
