// The screen and the keys. Execute runs one frame's input and update: it fixes the key state
// from the engine stand-in's input (EngineInput), lets an open Dialog or text panel take its
// answer, hands the taps to the touch areas drawn last frame (surfaces), then updates the form
// manager. FormManagerBase.OnDraw draws between BeginDraw and EndDraw; the application presents
// the frame after its OnDraw (PresentFrame). Keys are masks 1<<code (DoJa codes: 16 left,
// 17 up, 18 right, 19 down, 20 select, 21 soft1, 22 soft2).
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using UnityEngine;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		public const int KEY_LEFT = 1 << 16;
		public const int KEY_UP = 1 << 17;
		public const int KEY_RIGHT = 1 << 18;
		public const int KEY_DOWN = 1 << 19;
		private const int KEY_SELECT = 1 << 20;
		private const int KEY_SOFT2 = 1 << 22;
		public const int BUTTON_LEFT = KEY_LEFT;
		public const int BUTTON_UP = KEY_UP;
		public const int BUTTON_RIGHT = KEY_RIGHT;
		public const int BUTTON_DOWN = KEY_DOWN;
		public const int BUTTON_1 = KEY_SELECT;

		private static Canvas instance_;
		private static readonly object lock_ = new object();

		private IApplication app_;
		private SurfaceManagerBase surfaceManager_;
		private int background_;
		private int targetFps_ = 30;
		private bool fullscreen_;
		private bool statusBarRead_;
		private bool statusBarPosRead_;

		private int state_, pulse_, repeat_;
		private int ignore_;					// held keys to disregard until released
		private readonly int[] held_ = new int[32];	// frames each key has been held
		private int repeatInterval_ = 10;
		private int doubleInterval_ = 4;

		private bririlin.unity.ad.AdMobView adView_;
		private Dialog dialog_;					// the dialog waiting for its answer
		private Dialog shownDialog_;			// a dialog shown for one frame only
		private kfw.panel.MainPanel panel_;		// the text panel waiting for its text
		private bool drawn_;

		public static Canvas GetInstance()
		{
			lock (lock_) {
				if (instance_ == null) {
					instance_ = new Canvas();
				}
				return instance_;
			}
		}

		public void SetDisplayCurrent(IApplication app)
		{
			app_ = app;
		}

		public void SetBackground(int color)
		{
			background_ = color;
		}

		public void SetTargetFps(int fps)
		{
			targetFps_ = fps;
		}

		public int GetTargetFps()
		{
			return targetFps_;
		}

		public void SetSurfaceManager(SurfaceManagerBase manager)
		{
			surfaceManager_ = manager;
		}

		public SurfaceManagerBase GetSurfaceManager()
		{
			return surfaceManager_;
		}

		// the canvas is the whole application screen
		public int GetWidth2()
		{
			IApplication app = app_ != null ? app_ : IApplication.GetCurrentApp();
			return app != null ? app.GetWidth() : 0;
		}

		public int GetHeight2()
		{
			IApplication app = app_ != null ? app_ : IApplication.GetCurrentApp();
			return app != null ? app.GetHeight() : 0;
		}

		public void Fullscreen(bool full)
		{
			fullscreen_ = full;
		}

		public bool IsFullscreen()
		{
			return fullscreen_;
		}

		// no status bar lies over this screen
		public int GetStatusBarHeight()
		{
			statusBarRead_ = true;
			return 0;
		}

		public bool IsGetStatusBarHeight()
		{
			return statusBarRead_;
		}

		public void GetStatusBarPosition()
		{
			statusBarPosRead_ = true;
		}

		public bool IsGetStatusBarPosition()
		{
			return statusBarPosRead_;
		}

		// the ad banner's view (it never loads here)
		public bririlin.unity.ad.AdMobView GetAdMobView()
		{
			if (adView_ == null) {
				adView_ = new bririlin.unity.ad.AdMobView();
			}
			return adView_;
		}

		// lays the ad banner out again: no banner is shown here, so nothing moves
		public void UpdateAdMobView()
		{
		}

		// no browser here: the address is logged
		public static bool OpenBrowser(string url)
		{
			System.Console.Error.WriteLine("[browser] " + url);
			return false;
		}

		// ---- keys ----

		// frames a key is held before it repeats
		public void SetKeyRepeatInterval(int frames)
		{
			repeatInterval_ = frames;
		}

		// frames within which a second press counts as a double press
		public void SetKeyDoubleInterval(int frames)
		{
			doubleInterval_ = frames;
		}

		// held (or pressed this frame)
		public bool CheckKeyState(int mask)
		{
			return (state_ & mask) != 0;
		}

		// pressed this frame
		public bool CheckKeyPulse(int mask)
		{
			return (pulse_ & mask) != 0;
		}

		// pressed this frame, or held past the repeat interval
		public bool CheckKeyRepeat(int mask)
		{
			return (repeat_ & mask) != 0;
		}

		// takes the key state anew: presses already seen (e.g. the one that opened a form) are spent
		public void DecideKeyState()
		{
			Decide(false);
		}

		// forgets the presses and the keys held now, until they are released
		public void ClearKeyBuffer()
		{
			EngineInput.TakePressed();
			ignore_ |= EngineInput.GetHeld();
			state_ = pulse_ = repeat_ = 0;
		}

		// a press made by the program (a touch area, a script), seen by this frame's checks
		public void KeyClick(int mask)
		{
			state_ |= mask;
			pulse_ |= mask;
			repeat_ |= mask;
		}

		// lets go of keys: they stop counting as held until pressed again
		public void KeyUp(int mask)
		{
			ignore_ |= mask & EngineInput.GetHeld();
			state_ &= ~mask;
			pulse_ &= ~mask;
			repeat_ &= ~mask;
		}

		private void Decide(bool frame)
		{
			int held = EngineInput.GetHeld();
			int pressed = EngineInput.TakePressed();
			ignore_ &= held & ~pressed;
			held &= ~ignore_;
			pulse_ = pressed;
			state_ = held | pressed;
			repeat_ = pressed;
			for (int i = 0; i < 32; i++) {
				int bit = 1 << i;
				if ((pressed & bit) != 0 || (held & bit) == 0) {
					held_[i] = 0;
				} else if (frame && ++held_[i] > repeatInterval_) {
					repeat_ |= bit;
				}
			}
		}

		// ---- the frame ----

		public void Execute()
		{
			Decide(true);
			int[][] taps = EngineInput.TakeTaps();
			if (dialog_ != null) {
				taps = new int[0][];
				Dialog d = dialog_;
				if (pulse_ != 0) {
					if ((pulse_ & KEY_SELECT) != 0) {
						dialog_ = null;
						d.Answer(0);
					} else if ((pulse_ & KEY_SOFT2) != 0) {
						dialog_ = null;
						d.Answer(d.GetButtonsNum() > 1 ? 1 : 0);
					}
				}
				state_ = pulse_ = repeat_ = 0;	// a dialog is modal: keys and taps are its own
			}
			if (panel_ != null) {
				kfw.panel.MainPanel p = panel_;
				string text = EngineInput.TakeText();
				if (text != null || (pulse_ & KEY_SOFT2) != 0) {
					panel_ = null;
					pulse_ &= ~KEY_SOFT2;
					repeat_ &= ~KEY_SOFT2;
					p.Finish(text);
				}
			}
			foreach (int[] tap in taps) {
				if (surfaceManager_ != null) {
					surfaceManager_.Touch(tap[0], tap[1]);
				} else {
					GameView.GetInstance().Touch(tap[0], tap[1]);
				}
			}
			FormManagerBase fm = app_ != null ? app_.GetFormManager() : null;
			if (fm != null) {
				fm.OnUpdate();
			}
		}

		// a new picture: the background, and no touch areas until the forms add theirs
		internal Graphics BeginDraw()
		{
			GameView.GetInstance().ClearTouchComponent();
			Graphics g = new Graphics();
			g.SetColor(background_);
			g.FillRect(0, 0, GetWidth2(), GetHeight2());
			return g;
		}

		// the surfaces over the forms, then a dialog or text panel over everything
		internal void EndDraw(Graphics g)
		{
			if (surfaceManager_ != null) {
				surfaceManager_.Draw(g);
			}
			Dialog d = dialog_ != null ? dialog_ : shownDialog_;
			shownDialog_ = null;
			if (d != null) {
				d.Draw();
			}
			kfw.panel.MainPanel p = panel_;
			if (p != null) {
				p.Draw();
			}
			drawn_ = true;
		}

		// ends a frame that drew: the engine's screen shows it
		internal void PresentFrame()
		{
			if (drawn_) {
				drawn_ = false;
				EngineScreen.Present();
			}
		}

		// a dialog waiting for the player's answer (modal), or shown for this frame only
		internal void OpenDialog(Dialog d, bool wait)
		{
			if (wait) {
				dialog_ = d;
			} else {
				shownDialog_ = d;
			}
		}

		internal void OpenPanel(kfw.panel.MainPanel p)
		{
			panel_ = p;
		}
	}
}
