// The game's view surface: the forms draw into it and register touch areas on it while drawing
// (AddTouch, coordinates relative to the Graphics origin). Only the top form's areas are kept;
// each is also shown to the engine stand-in's screen record as a "touch" item. A tap on an area
// goes to its form's OnTouchEvent; unless that returns false, the area's values apply: a value
// below 0x20000 clicks the key 1 << (value & 0xFFFF); a larger one is a touch value
// (type = value & 0xFFFF0000, index = value & 0xFFFF) set on the form, and tapping the index the
// form already has clicks select (first tap chooses, second confirms).
// The game's surface.GameView derives from this one; its constructor makes it the instance.
using bririlin.unity.form;
using bririlin.unity.ui;

namespace bririlin.unity.surface
{
	public class GameView : SurfaceBase
	{
		protected static GameView current_;
		protected int sideSoftWidth_;		// width of the soft-key columns beside the game (none here)

		private const int KEY_TYPE_MAX = 0x10000;
		private const int VALUE_SELECT = 0x10000 | 20;		// the select key

		protected GameView()
		{
			current_ = this;
		}

		public static GameView GetInstance()
		{
			if (current_ == null) {
				new GameView();
			}
			return current_;
		}

		public override bool IsGameSurface()
		{
			return true;
		}

		// the size the forms draw in: the application's viewport
		public int GetGameWidth()
		{
			IApplication app = IApplication.GetCurrentApp();
			return app != null ? app.GetViewport()[0] : width_;
		}

		public int GetGameHeight()
		{
			IApplication app = IApplication.GetCurrentApp();
			return app != null ? app.GetViewport()[1] : height_;
		}

		public int GetSideSoftWidth()
		{
			return sideSoftWidth_;
		}

		// areas over the whole game view (tap anywhere); the value defaults to the select key
		public static void AddTouch(int id)
		{
			AddTouch(id, VALUE_SELECT, null);
		}

		public static void AddTouch(int id, TouchOption option)
		{
			AddTouch(id, VALUE_SELECT, option);
		}

		public static void AddTouch(int id, int value, TouchOption option = null)
		{
			GameView v = GetInstance();
			Add(id, 0, 0, v.GetGameWidth(), v.GetGameHeight(), value, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h)
		{
			AddTouch(g, id, x, y, w, h, VALUE_SELECT, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option = null)
		{
			Add(id, x + g.GetOriginX(), y + g.GetOriginY(), w, h, value, option);
		}

		// the box of a sprite frame drawn at (x, y) (the union of its parts), widened by the margins
		public static void AddTouch(Graphics g, int id, int x, int y, SebAnimation seb, int frame, int value, TouchOption option = null)
		{
			int x0 = 0, y0 = 0, x1 = 0, y1 = 0;
			if (seb != null && frame >= 0 && frame < seb.GetMaxFrame()) {
				int[][] parts = seb.frames_[frame];
				for (int i = 0; i < parts.Length; i++) {
					int[] p = parts[i];
					x0 = i == 0 ? p[6] : System.Math.Min(x0, p[6]);
					y0 = i == 0 ? p[7] : System.Math.Min(y0, p[7]);
					x1 = i == 0 ? p[6] + p[4] : System.Math.Max(x1, p[6] + p[4]);
					y1 = i == 0 ? p[7] + p[5] : System.Math.Max(y1, p[7] + p[5]);
				}
			}
			Add(id, x + x0 + g.GetOriginX(), y + y0 + g.GetOriginY(), x1 - x0, y1 - y0, value, option);
		}

		private static void Add(int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			FormBase form = FormManagerBase.drawingForm_;
			if (form != null && form.manager_ != null && form.manager_.GetTopForm() != form) {
				return;		// a covered form's areas do not take taps
			}
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.value = value;
			c.option = option;
			c.owner_ = form;
			c.x_ = x;
			c.y_ = y;
			c.w_ = w;
			c.h_ = h;
			if (option != null) {
				c.x_ -= option.left_;
				c.y_ -= option.top_;
				c.w_ += option.left_ + option.right_;
				c.h_ += option.top_ + option.bottom_;
			}
			GameView v = GetInstance();
			v.AddComponent(c);
			UnityEngine.EngineScreen.Add("touch", null, v.x_ + c.x_, v.y_ + c.y_, c.w_, c.h_, value);
		}

		protected override void OnTouchEvent(TouchEvent evt)
		{
			TouchComponent c = evt.component;
			FormBase form = c.owner_ as FormBase;
			if (form == null) {
				IApplication app = IApplication.GetCurrentApp();
				FormManagerBase fm = app != null ? app.GetFormManager() : null;
				form = fm != null ? fm.GetTopForm() : null;
			}
			if (form == null || !form.Active() || !form.OnTouchEvent(evt)) {
				return;
			}
			if (c.option != null && c.option.extendValues != null) {
				foreach (int v in c.option.extendValues) {
					Apply(form, v, false);
				}
			}
			Apply(form, c.value, true);
		}

		private static void Apply(FormBase form, int value, bool confirm)
		{
			int type = (int) (value & 0xFFFF0000L);
			int index = value & 0xFFFF;
			Canvas canvas = Canvas.GetInstance();
			if ((uint) type < KEY_TYPE_MAX * 2) {
				if (index < 32) {
					canvas.KeyClick(1 << index);
				}
				return;
			}
			bool chosen = form.GetTouchValue(type, index) == index;
			form.SetTouchValue(type, index);
			if (confirm && chosen) {
				canvas.KeyClick(1 << 20);
			}
		}
	}
}
