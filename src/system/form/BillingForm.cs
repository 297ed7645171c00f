// form.BillingForm: the purchase screen of one store item (2 coins, 3 the monthly card, MOVE_CANCEL ad
// removal) and, with an ApplyTask (4), the notice that a purchase arrived; confirming hands the task to the
// billing manager to be given. The store here answers as unavailable: nothing is ever bought.
// Namespace system.form: its users see it as BillingForm (system.form, or `using system.form`) and GameBanner,
// inside system.surface, as form.BillingForm, which is system.form.BillingForm there. MOVE_CANCEL is MyFormBase's.
using bririlin.unity.ui;
using system.billing.ui;
using MyFormBase = global::form.MyFormBase;

namespace system.form
{
	public class BillingForm : MyFormBase
	{
		public const int TYPE_COIN = 2;
		public const int TYPE_MONTHLY = 3;
		public const int TYPE_NOTICE = 4;
		// sprites of the billing resource (TapjoyForm resBilling_)
		public const int RESBILLING_SEB_FOUNDATION = 0;
		public const int RESBILLING_SEB_GET = 1;
		public const int RESBILLING_SEB_EFFECT00 = 2;

		public int type_;
		public BillingItem item_;
		public bool addOffTalk_;		// the purchase removed the ads: say so
		private ApplyTask task_;
		private string message_;

		public BillingForm(int type) : base(11)
		{
			type_ = type;
		}

		public BillingForm(int type, ApplyTask task) : this(type)
		{
			task_ = task;
			if (task != null) item_ = task.item_;
		}

		public override bool Update()
		{
			Canvas canvas = Canvas.GetInstance();
			if (canvas.CheckKeyPulse(1 << 22) || apdat_.IsPushSoftLabel(2))
			{
				return Pop();
			}
			if (canvas.CheckKeyPulse(1 << 20))
			{
				if (message_ != null) return Pop();
				if (type_ == TYPE_NOTICE && task_ != null)
				{
					BillingManager.GetInstance().Provisioning(task_);
					message_ = LT("アイテムを受け取りました") + (addOffTalk_ ? "<br>" + LT("広告が非表示になりました") : "");
				}
				else
				{
					message_ = LT("現在ストアに接続できません");
				}
			}
			return false;
		}

		public override void Draw(Graphics g)
		{
			int[] win = DrawWindow(g, 200, 100, LT("ショップ"), 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
			int x = win[MyFormBase.WNDRET_BOX_LEFT] + 6;
			int y = win[MyFormBase.WNDRET_BOX_TOP] + 6;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			if (message_ != null)
			{
				g.DrawString(message_.Replace("<br>", " "), x, y);
			}
			else if (item_ != null)
			{
				g.DrawString(item_.GetName(), x, y);
				g.DrawString(item_.price_ ?? "", x, y + 18);
			}
			bririlin.unity.surface.GameView.AddTouch(20);
		}
	}
}
