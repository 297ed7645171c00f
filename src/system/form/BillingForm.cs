// form.BillingForm: the purchase screen of the store (2 the coin shop: the billing table's coin packs, 3 the
// monthly card, MOVE_CANCEL ad removal) and, with an ApplyTask (4), the notice that a purchase arrived; confirming
// hands the task to the billing manager to be given. The store here answers as unavailable: nothing is ever bought.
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
		private java.util.Vector packs_ = new java.util.Vector();	// TYPE_COIN: the billing table's coin packs offered in the shop
		private int select_;

		public BillingForm(int type) : base(11)
		{
			type_ = type;
			if (type == TYPE_COIN)
			{
				java.util.Vector list = system.billing.MyBilling.GetInstance().GetItemList(true);
				for (int i = 0; i < list.Size(); i++)
				{
					BillingItem item = (BillingItem)list.ElementAt(i);
					// flags "1100": listed in the shop, a consumable; product "coin_N_...": N coins
					if (item.flags_[0] == '1' && item.IsConsumable() && item.GetProductId().StartsWith(system.billing.MyBilling.COIN_PRODUCT + "_"))
					{
						packs_.AddElement(item);
					}
				}
			}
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
			if (packs_.Size() > 0 && message_ == null)
			{
				if (canvas.CheckKeyRepeat(1 << 17))
				{
					select_ = (select_ - 1 + packs_.Size()) % packs_.Size();
				}
				if (canvas.CheckKeyRepeat(1 << 19))
				{
					select_ = (select_ + 1) % packs_.Size();
				}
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
			int[] win = DrawWindow(g, 200, 100 + 18 * packs_.Size(), LT("ショップ"), 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
			int x = win[MyFormBase.WNDRET_BOX_LEFT] + 6;
			int y = win[MyFormBase.WNDRET_BOX_TOP] + 6;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			if (message_ != null)
			{
				g.DrawString(message_.Replace("<br>", " "), x, y);
			}
			else if (packs_.Size() > 0)
			{
				for (int i = 0; i < packs_.Size(); i++)
				{
					BillingItem item = (BillingItem)packs_.ElementAt(i);
					string[] name = item.GetName().Split('|');	// "ｺｲﾝ|枚|枚ｾｯﾄ": before and after the count
					int yi = y + 18 * i;
					g.SetColor(i == select_ ? Graphics.GetColorOfRGB(255, 80, 80) : Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawString(name[0] + item.GetProductId().Split('_')[1] + (name.Length > 1 ? name[1] : ""), x, yi);
					g.DrawString(item.price_, win[MyFormBase.WNDRET_BOX_RIGHT] - 6, yi, Graphics.RIGHT);
				}
			}
			else if (item_ != null)
			{
				g.DrawString(item_.GetName(), x, y);
				g.DrawString(item_.price_ ?? "", x, y + 18);
			}
			if (type_ == TYPE_COIN)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(LT("所持コイン <0>枚", apdat_.GetCoin()), x, y + 18 * packs_.Size() + 6);
			}
			bririlin.unity.surface.GameView.AddTouch(20);
		}
	}
}
