// The publisher's game log (errors, logins, recharges) and the results the game server sent for
// redeem codes and paid coins. No log server is here: the log lines go to the debug log only.
using System.Collections.Generic;

namespace Assets.MonkeyScript
{
	public static class MonkeyGameLog
	{
		public class PlayerDuihuanmaGoods
		{
			public int goodsID;
			public int goodsNum;
		}

		public class PlayerPayGoods
		{
			public int goodsID;
			public int goodsNum;
			public long payTime;
		}

		// what the game server last granted: state 1 coins (AddCoinData), 2 ad-off time, 3 VIP time, 4, 99 all coins (coinData); 0 handled
		public class PlayerPayData
		{
			public int state;
			public long VipTime;
			public long AdTime;
			public long ServerTime;
			public List<PlayerPayGoods> coinData = new List<PlayerPayGoods>();
			public PlayerPayGoods AddCoinData;
		}

		// redeem code: -1 waiting, 1 granted (DuihuamaData), 2 already used, 5 refused or not sent
		public static int DuihuanmaGet;
		public static List<PlayerDuihuanmaGoods> DuihuamaData = new List<PlayerDuihuanmaGoods>();
		public static PlayerPayData PlayerPayDataValue = new PlayerPayData();

		public static void SendGameError(string msg)
		{
			UnityEngine.Debug.LogWarning("[game log, not sent: no log server] error: " + msg);
		}

		public static void SendPlayerPlayData(string what)
		{
			UnityEngine.Debug.Log("[game log, not sent: no log server] play: " + what);
		}

		public static void SendPlayerRechargeData(object price, string channelId, string count, string kind, string productId)
		{
			UnityEngine.Debug.Log("[game log, not sent: no log server] recharge: " + kind + " " + productId + " x" + count + " price " + price + " channel " + channelId);
		}
	}
}
