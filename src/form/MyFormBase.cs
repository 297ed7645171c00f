// form.MyFormBase: the game's layer over bririlin.unity.form.FormBase that every form derives from: the
// shared objects (canvas_, formMan_, view_, app_, apdat_, udat_), the soft-key labels, the text helpers
// (LT/LF/Jp/En/YEN), the font-size stack and the framed window of the system forms (DrawWindow).
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	public class MyFormBase : bririlin.unity.form.FormBase
	{
		public Canvas canvas_;
		public FormManager formMan_;
		public surface.GameView view_;
		public IApplication app_;
		public AppData apdat_;
		public game.UserData udat_;
		public int result_ = -1;
		public int loopCounter_;

		// the labels of the soft keys of the form that set them last; each form keeps its own (mySoftLabel_), and
		// the keys show the top form's (GetShownSoftLabel), so a form's labels come back when the one over it leaves
		public static readonly string[] softLabel_ = new string[] { "", "", null, null };
		private readonly string[] mySoftLabel_ = new string[] { "", "", null, null };

		// values a form is built with (InstallForm, BillingForm, LineupForm types)
		public const int TITLE_CLOSE = 0;
		public const int MOVE_CANCEL = 1;
		public const int MOVE_CLOSE = 2;

		// DrawWindow: the indices of the rectangle it returns, and its flags
		public const int WNDRET_TOP = 0;
		public const int WNDRET_LEFT = 1;
		public const int WNDRET_RIGHT = 2;
		public const int WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4;
		public const int WNDRET_BOX_RIGHT = 5;
		public const int WNDRET_BOX_TOP = 6;
		public const int WNDRET_BOX_BOTTOM = 7;
		public const int WNDRET_BOX_WIDTH = 8;
		public const int WNDRET_BOX_END = 9;
		public const int WNDFLAG_BOX = 1;
		public const int WNDFLAG_LEFT_ARW = 2;
		public const int WNDFLAG_RIGHT_ARW = 4;
		public const int TITLE_HEIGHT = 17;

		private int[] drawWindow_ = new int[WNDRET_BOX_END];

		public MyFormBase(int id) : base(id)
		{
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			view_ = surface.GameView.GetInstance();
			app_ = IApplication.GetCurrentApp();
			apdat_ = AppData.GetInstance();
			udat_ = game.UserData.GetInstance();
		}

		public override bool Update()
		{
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			return true;
		}

		// the main window of the form stack; false: this form only lies over it
		public virtual bool CheckMainWindow()
		{
			return true;
		}

		// on the form stack and not yet finished
		public bool CheckUsable()
		{
			return IsAlive();
		}

		// a message over this form (a SubForm dialog)
		public bool Push(string message)
		{
			return Push(SubForm.MakeDialog(message));
		}

		public void SetSoftLabel(string left, string right)
		{
			SetSoftLabel(left, right, null, null);
		}

		public void SetSoftLabel(string left, string right, string left2, string right2)
		{
			softLabel_[0] = mySoftLabel_[0] = left;
			softLabel_[1] = mySoftLabel_[1] = right;
			softLabel_[2] = mySoftLabel_[2] = left2;
			softLabel_[3] = mySoftLabel_[3] = right2;
		}

		// the label the soft key shows (0 left, 1 right): the top form's
		public static string GetShownSoftLabel(int index)
		{
			MyFormBase top = FormManager.GetInstance().GetTopForm() as MyFormBase;
			return top != null ? top.mySoftLabel_[index] : softLabel_[index];
		}

		// the form's background job: a runnable form runs it on a thread (a form that declares its own
		// ThreadStart(int, object) gets that one, also when called as base.ThreadStart)
		public void ThreadStart(int mode, object arg)
		{
			System.Reflection.MethodInfo m = GetType().GetMethod("ThreadStart", new System.Type[] { typeof(int), typeof(object) });
			if (m != null && m.DeclaringType != typeof(MyFormBase)) {
				m.Invoke(this, new object[] { mode, arg });
			} else if (this is java.lang.JRunnable) {
				new java.lang.JThread((java.lang.JRunnable)this).Start();
			}
		}

		// ---- text ----

		public static bool Jp()
		{
			return Language.Japanese();
		}

		public static bool En()
		{
			return !Language.Japanese();
		}

		public static string LT(string text)
		{
			return Language.TranslateText(text, true);
		}

		// text with <0>, <1>... filled from the tab-separated args; a text without <0> follows the value ("個" -> "3個")
		public static string LT(string text, string args)
		{
			string t = Language.TranslateText(text, true);
			if (t.IndexOf("<0>") < 0) {
				t = "<0>" + t;
			}
			return StringUtil.Replace(t, args);
		}

		public static string LT(string text, long value)
		{
			return LT(text, value.ToString());
		}

		// a text format: "size,spacing,offsetY"
		public static TextFormat LF(string spec)
		{
			return new TextFormat(spec);
		}

		// an amount of money with its unit ("万": ten thousand yen)
		public static string YEN(string unit, long value)
		{
			return LT("<0>" + unit, AppData.CommaSeparate(value));
		}

		public static void PushFontSize(Graphics g, int size)
		{
			g.PushFont(size);
		}

		public static void BackFontSize(Graphics g)
		{
			g.PopFont();
		}

		// ---- windows ----

		public int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int flag)
		{
			return DrawWindow(g, width, height, title, sideSpace, topSpace, bottomSpace, 0, flag);
		}

		// a titled window centred on the 240x240 screen; returns its rectangle and the inner box (WNDRET_*);
		// WNDFLAG_BOX draws the box, the arrow flags draw page arrows barArwSpace beside the centre
		public int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag)
		{
			apdat_.DrawWindow(g, width, height, 0, title);
			int[] r = drawWindow_;
			if (apdat_.IsTopForm(this)) {
				if (BitUtil.Check(flag, WNDFLAG_LEFT_ARW)) {
					apdat_.resCom_.seb[24].DrawFrame(g, 120 - barArwSpace - 6 - (loopCounter_ % 20) / 5, 7 + (240 - height) / 2, apdat_.resCom_.img, 0, -1);
				}
				if (BitUtil.Check(flag, WNDFLAG_RIGHT_ARW)) {
					apdat_.resCom_.seb[24].DrawFrame(g, 120 + barArwSpace + 3 + (loopCounter_ % 20) / 5, 7 + (240 - height) / 2, apdat_.resCom_.img, 1, -1);
				}
			}
			r[WNDRET_TOP] = 120 - height / 2 + TITLE_HEIGHT;
			r[WNDRET_LEFT] = 120 - width / 2;
			r[WNDRET_RIGHT] = r[WNDRET_LEFT] + width;
			r[WNDRET_BOTTOM] = r[WNDRET_TOP] + height - TITLE_HEIGHT;
			r[WNDRET_BOX_LEFT] = r[WNDRET_LEFT] + sideSpace;
			r[WNDRET_BOX_RIGHT] = r[WNDRET_RIGHT] - sideSpace;
			r[WNDRET_BOX_TOP] = r[WNDRET_TOP] + topSpace;
			r[WNDRET_BOX_BOTTOM] = r[WNDRET_BOTTOM] - bottomSpace;
			r[WNDRET_BOX_WIDTH] = r[WNDRET_BOX_RIGHT] - r[WNDRET_BOX_LEFT];
			if (BitUtil.Check(flag, WNDFLAG_BOX)) {
				apdat_.DrawBox(g, r[WNDRET_BOX_LEFT], r[WNDRET_BOX_TOP], r[WNDRET_BOX_RIGHT], r[WNDRET_BOX_BOTTOM]);
			}
			return r;
		}

		// the install-bonus window: the same window, its page (of pageMax) in the title when pageMax > 1
		public int[] DrawWindow2_installBonus(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag, int pageMax)
		{
			if (pageMax > 1) {
				flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
			}
			return DrawWindow(g, width, height, title, sideSpace, topSpace, bottomSpace, barArwSpace, flag);
		}
	}
}
