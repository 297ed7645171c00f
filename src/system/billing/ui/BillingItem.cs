// system.billing.ui: the game's billing layer. BillingItem (a product of the billing table), PurchaseRecord (one purchase
// as the store reported it), ApplyTask (a purchase or cancellation waiting to be applied to the game), ConsumeInfo.
using bririlin.unity.util;
using java.io;

namespace system.billing.ui
{
	public class BillingItem
	{
		public const int STATE_NONE = 0;        // not bought
		public const int STATE_PURCHASED = 1;   // bought (a non-consumable stays so)

		// one row of the table given to BillingManager.Init: id, flags, product id, name, price text, value, explain
		internal string id_;
		internal string flags_;
		internal string productId_;
		internal string name_;
		public string price_;
		internal int value_;
		internal string explain_;
		public bool testProduct_;               // uses the store's test product instead of the real one

		internal int state_ = STATE_NONE;
		internal bool provisioned_;
		internal PurchaseRecord purchase_;

		internal BillingItem(string[] row)
		{
			id_ = row[0];
			flags_ = row[1];
			productId_ = row[2];
			name_ = row[3];
			price_ = row[4];
			int.TryParse(row[5], out value_);
			explain_ = row.Length > 6 ? row[6] : string.Empty;
			testProduct_ = false;
		}

		public string GetId()
		{
			return id_;
		}

		public string GetProductId()
		{
			return productId_;
		}

		public string GetName()
		{
			return name_;
		}

		// flags "abcd": b = '1' for a consumable (coins, subscription); "0000" is a one-time product (ad off)
		public bool IsConsumable()
		{
			return flags_.Length > 1 && flags_[1] == '1';
		}

		public int GetState()
		{
			return state_;
		}

		// true when this (one-time) product was bought and given
		public bool CheckProvision()
		{
			return state_ == STATE_PURCHASED && provisioned_;
		}

		public PurchaseRecord GetPurchase()
		{
			return purchase_;
		}

		public string GetOrderId()
		{
			return purchase_ == null ? null : purchase_.orderId_;
		}
	}

	public class PurchaseRecord
	{
		public string orderId_;
		public string productId_;
		public long time_;
		public string receipt_;         // the store's receipt/signature, sent to the server with the purchase
		public int value_;              // coins (or other amount) given by this purchase
		public bool applied_;           // given to the player
		public bool send_;              // registered at the game's server

		internal void Write(OutputStream os)
		{
			StreamUtil.WriteString(os, orderId_);
			StreamUtil.WriteString(os, productId_);
			StreamUtil.WriteLong(os, time_);
			StreamUtil.WriteString(os, receipt_ == null ? string.Empty : receipt_);
			StreamUtil.WriteInt(os, value_);
			StreamUtil.WriteInt(os, (applied_ ? 1 : 0) | (send_ ? 2 : 0));
		}

		internal static PurchaseRecord Read(InputStream stream)
		{
			PurchaseRecord r = new PurchaseRecord();
			r.orderId_ = StreamUtil.ReadString(stream);
			r.productId_ = StreamUtil.ReadString(stream);
			r.time_ = StreamUtil.ReadLong(stream);
			r.receipt_ = StreamUtil.ReadString(stream);
			r.value_ = StreamUtil.ReadInt(stream);
			int f = StreamUtil.ReadInt(stream);
			r.applied_ = (f & 1) != 0;
			r.send_ = (f & 2) != 0;
			return r;
		}
	}

	public class ApplyTask
	{
		public const int TYPE_PROVISION = 0;
		public const int TYPE_CANCEL = 1;

		public int type_;
		public bool notice_;                // show the purchase to the player (BillingForm) before giving it
		public bool lock_;                  // being applied / applied
		public SecureString talkText_;      // message of a gift
		public SecureString provisionType_; // "ad", the coin product name, "subscription"
		public SecureInt provisionValueI_;
		public string productId_;
		public BillingItem item_;
		internal PurchaseRecord record_;
		internal bool gift_;

		public bool IsGift()
		{
			return gift_;
		}

		// the task changes the game data (coins, subscription), not only the system (ad off)
		public bool IsGameApply()
		{
			return item_ == null || item_.IsConsumable();
		}
	}

	// what is left of a consumed product (coins bought under the old billing version)
	public class ConsumeInfo
	{
		public BillingItem parent_;
		private int life_;
		private long expire_;

		public void Deserialize(InputStream stream)
		{
			life_ = StreamUtil.ReadInt(stream);
			expire_ = StreamUtil.ReadLong(stream);
		}

		// remaining amount; 0 once expired when checkExpire
		public int GetConsumeLife(bool checkExpire)
		{
			if (checkExpire && expire_ > 0 && expire_ <= ClockTime.GetTime())
			{
				return 0;
			}
			return life_;
		}
	}
}
