// system.billing.ui.BillingManager: the game's purchase bookkeeping (base of system.billing.MyBilling).
// Items come from the billing table; purchases the store reports go into a purchase log (system data), become
// ApplyTasks, are given through ExecuteApplyTask/Provisioning, and are registered at the game's server
// (regist_purchase.cgi). There is no store here: the store answers that nothing is paid, so no purchase arrives
// except through the publisher's server confirmation (NetPay*), which the stand-in servers never give.
using System.Collections.Generic;
using System.Text;
using bririlin.unity.util;
using java.io;

namespace system.billing.ui
{
	public class BillingManager
	{
		// the purchase in progress with the publisher's payment (cleared when the server confirms it)
		public static string NowOrderID = string.Empty;
		public static int CoinListNum = -1;
		public static BillingItem BuyItem = null;

		protected static BillingManager instance_;

		private BillingItem[] items_ = new BillingItem[0];
		private string coinProduct_;
		private readonly java.util.Vector applyTasks_ = new java.util.Vector();
		private readonly java.util.Vector purchaseLog_ = new java.util.Vector();
		private bool init_;

		public static BillingManager GetInstance()
		{
			return instance_;
		}

		/// <param name="table">rows: id, flags, product id, name, price text, value, explain</param>
		/// <param name="coinProduct">product-id prefix of coin products</param>
		public void Init(string[][] table, string coinProduct)
		{
			coinProduct_ = coinProduct;
			items_ = new BillingItem[table.Length];
			for (int i = 0; i < table.Length; i++)
			{
				items_[i] = new BillingItem(table[i]);
			}
			lock (applyTasks_)
			{
				applyTasks_.RemoveAllElements();
			}
			lock (purchaseLog_)
			{
				purchaseLog_.RemoveAllElements();
			}
			init_ = true;
		}

		public bool IsInitialized()
		{
			return init_;
		}

		public BillingItem GetItem(int index)
		{
			return 0 <= index && index < items_.Length ? items_[index] : null;
		}

		// by product id or table id
		public BillingItem GetItem(string id)
		{
			foreach (BillingItem item in items_)
			{
				if (item.productId_ == id)
				{
					return item;
				}
			}
			foreach (BillingItem item in items_)
			{
				if (item.id_ == id)
				{
					return item;
				}
			}
			return null;
		}

		public BillingItem[] GetItems()
		{
			return items_;
		}

		public java.util.Vector GetItemList(bool copy)
		{
			java.util.Vector list = new java.util.Vector();
			foreach (BillingItem item in items_)
			{
				list.AddElement(item);
			}
			return list;
		}

		public java.util.Vector GetApplyTaskList(bool copy)
		{
			lock (applyTasks_)
			{
				return copy ? Copy(applyTasks_) : applyTasks_;
			}
		}

		public java.util.Vector GetPurchaseLog()
		{
			lock (purchaseLog_)
			{
				return Copy(purchaseLog_);
			}
		}

		private static java.util.Vector Copy(java.util.Vector v)
		{
			java.util.Vector list = new java.util.Vector();
			for (int i = 0; i < v.Size(); i++)
			{
				list.AddElement(v.ElementAt(i));
			}
			return list;
		}

		// ---- hooks of the game

		// applies one task; true when it was handled
		public virtual bool ExecuteApplyTask(ApplyTask task)
		{
			if (task.type_ == ApplyTask.TYPE_CANCEL)
			{
				Cancel(task);
			}
			else
			{
				Provisioning(task);
			}
			return true;
		}

		// gives a purchase: a one-time product becomes provided, coins go to the player's paid coins
		public virtual void Provisioning(ApplyTask task)
		{
			BillingItem item = task.item_;
			string type = SecureString.ToString(task.provisionType_);
			if (item != null)
			{
				item.state_ = BillingItem.STATE_PURCHASED;
				item.provisioned_ = true;
			}
			if (type == coinProduct_)
			{
				main.AppData.GetInstance().AddCoin(task.provisionValueI_.Get(), item);
			}
			if (task.record_ != null)
			{
				task.record_.applied_ = true;
			}
		}

		// takes back a purchase the store cancelled (refund)
		public virtual void Cancel(ApplyTask task)
		{
			BillingItem item = task.item_;
			if (item != null && !item.IsConsumable())
			{
				item.state_ = BillingItem.STATE_NONE;
				item.provisioned_ = false;
				item.purchase_ = null;
			}
			if (task.record_ != null)
			{
				task.record_.applied_ = true;
			}
		}

		// true while purchases must wait (a match is being played)
		public virtual bool CheckPlayingGame()
		{
			return false;
		}

		// the server must judge the product as a non-consumable
		public virtual bool CheckPaymentProduct_NonConsumable(int productType, string productID, string paymentProduct)
		{
			return false;
		}

		// query added when purchases are registered at the server
		public virtual string GetMarketPurchaseFooterParam()
		{
			return string.Empty;
		}

		// ---- the store

		// asks the store for the products this account owns; there is no store here: none
		private static string[] QueryStoreOwned()
		{
			return null;
		}

		// refreshes the items' states from the store; without a store they keep what the purchase log says
		public void UpdateBillingItems(bool force)
		{
			string[] owned = QueryStoreOwned();
			if (owned == null)
			{
				return;
			}
			foreach (BillingItem item in items_)
			{
				if (!item.IsConsumable() && System.Array.IndexOf(owned, item.productId_) < 0 && item.state_ == BillingItem.STATE_PURCHASED)
				{
					RegistTask(item, null, ApplyTask.TYPE_CANCEL, false);
				}
			}
		}

		// restores one-time products from the store; false (and why) when it cannot
		public bool CallRestoreFlow(out string message)
		{
			string[] owned = QueryStoreOwned();
			if (owned == null)
			{
				message = Language.TranslateText("ストアに接続できませんでした", true);
				return false;
			}
			int n = 0;
			foreach (BillingItem item in items_)
			{
				if (!item.IsConsumable() && System.Array.IndexOf(owned, item.productId_) >= 0 && !item.CheckProvision())
				{
					RegistTask(item, null, ApplyTask.TYPE_PROVISION, false);
					n++;
				}
			}
			UpdateApplyTask(true);
			message = n > 0 ? Language.TranslateText("購入情報を復元しました", true) : Language.TranslateText("復元する購入情報はありません", true);
			return true;
		}

		// ---- purchases to apply

		// makes tasks of the logged purchases not given yet
		public void RegistApplyTask(bool notice)
		{
			lock (purchaseLog_)
			{
				for (int i = 0; i < purchaseLog_.Size(); i++)
				{
					PurchaseRecord r = (PurchaseRecord)purchaseLog_.ElementAt(i);
					if (!r.applied_ && FindTask(r) == null)
					{
						RegistTask(GetItem(r.productId_), r, ApplyTask.TYPE_PROVISION, notice);
					}
				}
			}
		}

		private ApplyTask FindTask(PurchaseRecord r)
		{
			lock (applyTasks_)
			{
				for (int i = 0; i < applyTasks_.Size(); i++)
				{
					ApplyTask t = (ApplyTask)applyTasks_.ElementAt(i);
					if (t.record_ == r)
					{
						return t;
					}
				}
			}
			return null;
		}

		private ApplyTask RegistTask(BillingItem item, PurchaseRecord record, int type, bool notice)
		{
			ApplyTask task = new ApplyTask();
			task.type_ = type;
			task.notice_ = notice;
			task.item_ = item;
			task.record_ = record;
			task.productId_ = item != null ? item.productId_ : record.productId_;
			string ptype;
			int value;
			ProvisionOf(item, out ptype, out value);
			if (record != null && record.value_ > 0)
			{
				value = record.value_;
			}
			task.provisionType_ = new SecureString(ptype);
			task.provisionValueI_ = new SecureInt(value);
			lock (applyTasks_)
			{
				applyTasks_.AddElement(task);
			}
			return task;
		}

		// what an item gives: "ad" (ad off), the coin product (value: coins, from "coin_N_..."), "subscription"
		private void ProvisionOf(BillingItem item, out string type, out int value)
		{
			type = string.Empty;
			value = 0;
			if (item == null)
			{
				return;
			}
			string pid = item.productId_;
			if (pid.StartsWith("ad_off"))
			{
				type = "ad";
			}
			else if (coinProduct_ != null && pid.StartsWith(coinProduct_ + "_"))
			{
				type = coinProduct_;
				string[] parts = pid.Split('_');
				int.TryParse(parts[1], out value);
			}
			else if (pid.StartsWith("subscription"))
			{
				type = "subscription";
				value = item.value_;
			}
		}

		// applies the waiting tasks (unless a match is being played) and drops the applied ones
		public void UpdateApplyTask(bool execute)
		{
			if (!execute || CheckPlayingGame())
			{
				return;
			}
			java.util.Vector list = GetApplyTaskList(true);
			for (int i = 0; i < list.Size(); i++)
			{
				ApplyTask task = (ApplyTask)list.ElementAt(i);
				if (task.lock_)
				{
					continue;
				}
				task.lock_ = true;
				if (!ExecuteApplyTask(task))
				{
					task.lock_ = false;
					continue;
				}
				lock (applyTasks_)
				{
					applyTasks_.RemoveElement(task);
				}
			}
		}

		// a logged purchase is still to be given
		public bool CheckNextConsume()
		{
			lock (purchaseLog_)
			{
				for (int i = 0; i < purchaseLog_.Size(); i++)
				{
					if (!((PurchaseRecord)purchaseLog_.ElementAt(i)).applied_)
					{
						return true;
					}
				}
			}
			return false;
		}

		// registers the purchases not yet sent at the game's server (one a line: order TAB product TAB time TAB receipt)
		public void ConnectRegistMarketPurchase()
		{
			List<PurchaseRecord> unsent = new List<PurchaseRecord>();
			lock (purchaseLog_)
			{
				for (int i = 0; i < purchaseLog_.Size(); i++)
				{
					PurchaseRecord r = (PurchaseRecord)purchaseLog_.ElementAt(i);
					if (!r.send_)
					{
						unsent.Add(r);
					}
				}
			}
			if (unsent.Count == 0)
			{
				return;
			}
			bririlin.unity.system.BririlinBase service = bririlin.unity.system.BririlinBase.GetInstance();
			if (service == null)
			{
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (PurchaseRecord r in unsent)
			{
				sb.Append(r.orderId_).Append('\t').Append(r.productId_).Append('\t').Append(r.time_).Append('\t').Append(r.receipt_).Append('\n');
			}
			service.Connect(service.MakeQuery("regist_purchase.cgi") + GetMarketPurchaseFooterParam(), Encoding.UTF8.GetBytes(sb.ToString()), true);
			foreach (PurchaseRecord r in unsent)
			{
				r.send_ = true;
			}
		}

		// ---- purchases confirmed by the publisher's payment server

		// logs a purchase the payment server confirmed and gives it
		private void NetPay(BillingItem item, int value)
		{
			if (item == null)
			{
				return;
			}
			PurchaseRecord r = new PurchaseRecord();
			r.orderId_ = NowOrderID != null && NowOrderID.Length > 0 ? NowOrderID : "net" + ClockTime.GetTime();
			r.productId_ = item.productId_;
			r.time_ = ClockTime.GetTime();
			r.receipt_ = string.Empty;
			r.value_ = value;
			item.purchase_ = r;
			lock (purchaseLog_)
			{
				purchaseLog_.AddElement(r);
			}
			RegistTask(item, r, ApplyTask.TYPE_PROVISION, false);
			UpdateApplyTask(true);
		}

		public void NetPayMedal(int goodsID, int goodsNum)
		{
			NetPay(GetItem(goodsID.ToString()) ?? BuyItem, goodsNum);
		}

		public void NetFlashPayMedal()
		{
			NetPay(BuyItem, 0);
		}

		public void NetPayAD(long adTime)
		{
			NetPay(GetItem(0), 0);
		}

		// landscape unlock: the same one-time product as ad off
		public void NetPayHS()
		{
			NetPay(GetItem(0), 0);
		}

		public void NetPayVIP(long vipTime)
		{
			NetPay(GetItem(1), 0);
		}

		// the monthly card's gift player (GameDefines.yueKa_SoccerPlayer) joins the club as a signed transfer
		public void AddPlayer2(data.TradeData tradeData)
		{
			data.PlayerData pd = tradeData == null ? null : game.UserData.GetPlayerDataFromUid(tradeData.playerData_uid_);
			if (pd == null)
			{
				return;
			}
			data.PlayerData.Employ(pd.uid_);
			tradeData.ChangeState(data.TradeData.STATE_MEMBER);
		}

		// ---- save data: the purchase log and the items' states are system data

		public void Load(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return;
			}
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				int n = StreamUtil.ReadInt(stream);
				for (int i = 0; i < n; i++)
				{
					BillingItem item = GetItem(StreamUtil.ReadString(stream));
					int state = StreamUtil.ReadInt(stream);
					bool provisioned = StreamUtil.ReadInt(stream) != 0;
					if (item != null)
					{
						item.state_ = state;
						item.provisioned_ = provisioned;
					}
				}
				n = StreamUtil.ReadInt(stream);
				lock (purchaseLog_)
				{
					purchaseLog_.RemoveAllElements();
					for (int i = 0; i < n; i++)
					{
						PurchaseRecord r = PurchaseRecord.Read(stream);
						purchaseLog_.AddElement(r);
						BillingItem item = GetItem(r.productId_);
						if (item != null)
						{
							item.purchase_ = r;
						}
					}
				}
			}
			finally
			{
				stream.Close();
			}
		}

		public byte[] Write()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, items_.Length);
			foreach (BillingItem item in items_)
			{
				StreamUtil.WriteString(os, item.productId_);
				StreamUtil.WriteInt(os, item.state_);
				StreamUtil.WriteInt(os, item.provisioned_ ? 1 : 0);
			}
			lock (purchaseLog_)
			{
				StreamUtil.WriteInt(os, purchaseLog_.Size());
				for (int i = 0; i < purchaseLog_.Size(); i++)
				{
					((PurchaseRecord)purchaseLog_.ElementAt(i)).Write(os);
				}
			}
			byte[] data = os.ToByteArray();
			os.Close();
			return data;
		}

		// a game save carries no billing data: purchases belong to the device (system data)
		public void NewGame(bool take)
		{
		}

		public void LoadGame(byte[] data)
		{
		}

		public byte[] WriteGame()
		{
			return new byte[0];
		}

		// waiting tasks are dropped (their purchases stay in the log and come back as tasks)
		public void Finish()
		{
			lock (applyTasks_)
			{
				applyTasks_.RemoveAllElements();
			}
		}
	}
}
