// system.coin.MyCoin: the premium-currency ("coin") balance.
// Free coins (bonuses, rewards) belong to the game save; paid coins (bought through billing) are kept per device in
// the service's system data as CoinSets (order id, count, purchase time, expiry). Coins are used paid-first (oldest
// first), then free. Every movement goes into a ledger that SendPaymentRecord sends to the game's server
// (payment_record.cgi, one entry a line: time TAB type TAB amount TAB paid(1/0) TAB order id TAB params).
using System.Collections.Generic;
using System.Text;
using bririlin.unity.util;
using ext.util;
using java.io;

namespace system.coin
{
	public class CoinSet
	{
		public string OrderId;
		internal ExInt count_;
		internal long time_;        // purchase time (ms)
		internal long expire_;      // 0: does not expire

		internal CoinSet(string orderId, int count, long time, long expire)
		{
			OrderId = orderId == null ? string.Empty : orderId;
			count_ = new ExInt(count);
			time_ = time;
			expire_ = expire;
		}
	}

	public class MyCoin
	{
		public const int COIN_MAX = 9999;
		public const int LOG_EXPIRE = -1;
		private const int RECORD_MAX = 1000;                  // unsent ledger lines kept                    // ledger type of paid coins lost by expiry
		private const long VALIDITY_MILLIS = 180L * 24 * 60 * 60 * 1000;   // paid-coin validity (guess: 180 days)

		private static MyCoin instance_;

		private List<CoinSet> coinList_ = new List<CoinSet>();
		private ExInt freeCoin_ = new ExInt(0);
		private List<string> record_ = new List<string>();
		private long validity_;
		private bool sending_;

		private MyCoin()
		{
		}

		public static MyCoin GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new MyCoin();
			}
			return instance_;
		}

		public void Init()
		{
			lock (this)
			{
				coinList_ = new List<CoinSet>();
				freeCoin_ = new ExInt(0);
				record_ = new List<string>();
			}
			// paid coins carry a validity period on the Japanese Android application (as MyBilling.IsExistValidityPeriod)
			validity_ = bririlin.common.cfg.Config.APPLI_TYPE == 2 && Language.Japanese() ? VALIDITY_MILLIS : 0;
		}

		public int GetCoin()
		{
			return System.Math.Min(COIN_MAX, GetFreeCoin() + GetPayCoin());
		}

		public int GetFreeCoin()
		{
			return freeCoin_.Get();
		}

		public int GetPayCoin()
		{
			int sum = 0;
			lock (this)
			{
				foreach (CoinSet set in coinList_)
				{
					sum += set.count_.Get();
				}
			}
			return sum;
		}

		public List<CoinSet> GetCoinList()
		{
			lock (this)
			{
				return new List<CoinSet>(coinList_);
			}
		}

		/// <summary>
		/// Adds coins: paid coins when they come from a billing item, free ones otherwise.
		/// </summary>
		public void AddCoin(int add, system.billing.ui.BillingItem item, int logType, params int[] logParams)
		{
			if (add <= 0)
			{
				return;
			}
			long now = ClockTime.GetTime();
			string orderId = null;
			lock (this)
			{
				add = System.Math.Min(add, System.Math.Max(0, COIN_MAX - GetFreeCoin() - GetPayCoin()));
				if (item != null)
				{
					orderId = item.GetOrderId();
					coinList_.Add(new CoinSet(orderId, add, now, validity_ > 0 ? now + validity_ : 0));
				}
				else
				{
					freeCoin_.Set(freeCoin_.Get() + add);
				}
				AddRecord(now, logType, add, item != null, orderId, logParams);
			}
		}

		/// <summary>
		/// Uses coins (paid ones first, oldest first, then free ones: "購入したｺｲﾝから先に消費", BootForm.cs:1969);
		/// never more than there are.
		/// </summary>
		public void UseCoin(int sub, int logType, params int[] logParams)
		{
			if (sub <= 0)
			{
				return;
			}
			long now = ClockTime.GetTime();
			lock (this)
			{
				while (sub > 0 && coinList_.Count > 0)
				{
					CoinSet set = coinList_[0];
					int use = System.Math.Min(sub, set.count_.Get());
					set.count_.Set(set.count_.Get() - use);
					AddRecord(now, logType, -use, true, set.OrderId, logParams);
					sub -= use;
					if (set.count_.Get() <= 0)
					{
						coinList_.RemoveAt(0);
					}
				}
				int free = System.Math.Min(sub, freeCoin_.Get());
				if (free > 0)
				{
					freeCoin_.Set(freeCoin_.Get() - free);
					AddRecord(now, logType, -free, false, null, logParams);
				}
			}
		}

		// paid coins past their validity are lost
		public void UpdateExpiration()
		{
			long now = ClockTime.GetTime();
			lock (this)
			{
				for (int i = coinList_.Count - 1; i >= 0; i--)
				{
					CoinSet set = coinList_[i];
					if (set.expire_ > 0 && set.expire_ <= now)
					{
						AddRecord(now, LOG_EXPIRE, -set.count_.Get(), true, set.OrderId, null);
						coinList_.RemoveAt(i);
					}
				}
			}
		}

		private void AddRecord(long time, int logType, int amount, bool paid, string orderId, int[] logParams)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(time).Append('\t').Append(logType).Append('\t').Append(amount).Append('\t').Append(paid ? 1 : 0);
			sb.Append('\t').Append(orderId == null ? string.Empty : orderId).Append('\t');
			if (logParams != null)
			{
				for (int i = 0; i < logParams.Length; i++)
				{
					sb.Append(i == 0 ? string.Empty : "&").Append(logParams[i]);
				}
			}
			record_.Add(sb.ToString());
			if (record_.Count > RECORD_MAX)
			{
				record_.RemoveAt(0);     // the server stays out of reach: the oldest lines go
			}
		}

		/// <summary>
		/// Sends the unsent ledger to the game's server (on a thread when async); sent lines are dropped.
		/// </summary>
		public void SendPaymentRecord(bool async)
		{
			lock (this)
			{
				if (record_.Count == 0 || sending_)
				{
					return;
				}
				sending_ = true;
			}
			if (async)
			{
				new java.lang.JThread(delegate() { SendRecord(); }).Start();
			}
			else
			{
				SendRecord();
			}
		}

		private void SendRecord()
		{
			try
			{
				bririlin.unity.system.BririlinBase service = bririlin.unity.system.BririlinBase.GetInstance();
				if (service == null || !service.IsInit())
				{
					return;
				}
				string[] lines;
				lock (this)
				{
					lines = record_.ToArray();
				}
				service.Connect(service.MakeQuery("payment_record.cgi"), Encoding.UTF8.GetBytes(string.Join("\n", lines)), true);
				lock (this)
				{
					record_.RemoveRange(0, System.Math.Min(lines.Length, record_.Count));
				}
			}
			catch (System.Exception e)
			{
				if (bririlin.common.cfg.Config.PRINT) { Log.Info(e); }
			}
			finally
			{
				lock (this)
				{
					sending_ = false;
				}
			}
		}

		// ---- system data: paid coins and the unsent ledger

		public void Load(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return;
			}
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				List<CoinSet> list = new List<CoinSet>();
				int n = StreamUtil.ReadInt(stream);
				for (int i = 0; i < n; i++)
				{
					string orderId = StreamUtil.ReadString(stream);
					int count = StreamUtil.ReadInt(stream);
					long time = StreamUtil.ReadLong(stream);
					long expire = StreamUtil.ReadLong(stream);
					list.Add(new CoinSet(orderId, count, time, expire));
				}
				List<string> record = new List<string>();
				n = StreamUtil.ReadInt(stream);
				for (int i = 0; i < n; i++)
				{
					record.Add(StreamUtil.ReadString(stream));
				}
				lock (this)
				{
					coinList_ = list;
					record_ = record;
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
			lock (this)
			{
				StreamUtil.WriteInt(os, coinList_.Count);
				foreach (CoinSet set in coinList_)
				{
					StreamUtil.WriteString(os, set.OrderId);
					StreamUtil.WriteInt(os, set.count_.Get());
					StreamUtil.WriteLong(os, set.time_);
					StreamUtil.WriteLong(os, set.expire_);
				}
				StreamUtil.WriteInt(os, record_.Count);
				foreach (string line in record_)
				{
					StreamUtil.WriteString(os, line);
				}
			}
			byte[] data = os.ToByteArray();
			os.Close();
			return data;
		}

		// ---- game data: free coins

		// take: the new game carries over the current game's coins
		public void NewGame(bool take)
		{
			if (!take)
			{
				freeCoin_ = new ExInt(0);
			}
		}

		public void LoadGame(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				freeCoin_ = new ExInt(StreamUtil.ReadInt(stream));
			}
			finally
			{
				stream.Close();
			}
		}

		public byte[] WriteGame()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, freeCoin_.Get());
			byte[] data = os.ToByteArray();
			os.Close();
			return data;
		}
	}
}
