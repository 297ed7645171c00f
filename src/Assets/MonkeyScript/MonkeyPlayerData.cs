// The player as the publisher's game server knows it: role, server, purchase counts, shop list and the
// bulletins waiting to be shown.
using System.Collections.Generic;

namespace Assets.MonkeyScript
{
	public class MonkeyPlayerData
	{
		public class BasicInfo
		{
			public string Name = string.Empty;
			public int LevelRole;
		}

		public long PlayerID;
		public int PortID;
		public string PresentServerID = string.Empty;
		public BasicInfo BasicData = new BasicInfo();
		public int TotalBuyNum;
		public ShopListManager MShopListManager = new ShopListManager();
		public Queue<NoticeInfo> NoticeStr = new Queue<NoticeInfo>();
		public List<string> LocalPayOrders = new List<string>();

		public void UpdateFromServerData(sg.Send_Player_Role role)
		{
			PlayerID = role.roleId;
			PortID = role.portId;
			PresentServerID = role.serverId ?? string.Empty;
			BasicData.Name = role.roleName ?? string.Empty;
			BasicData.LevelRole = role.roleLevel;
		}

		// orders of this role left unfinished on this device (CYReceiver keeps them: order, product, status, ..., role at column 9)
		public void LoadLocalPayData()
		{
			LocalPayOrders.Clear();
			string s = UnityEngine.PlayerPrefs.GetString("PayStoreData");
			if (string.IsNullOrEmpty(s)) {
				return;
			}
			foreach (string line in s.Split('\n')) {
				string[] f = line.Split('\t');
				if (f.Length > 9 && f[2] != "3" && f[9] == PlayerID.ToString()) {
					LocalPayOrders.Add(f[0]);
				}
			}
		}

		public void UpdatePlayerTotalBuyNum(int n)
		{
			TotalBuyNum = n;
		}

		public void UpdatePlayerShopState(string goodsId, int buyTimes, int totalBuyTimes)
		{
			TotalBuyNum = totalBuyTimes;
			ShopListInfo info;
			if (MShopListManager.shopListDictionary.TryGetValue(goodsId, out info)) {
				info.buyTimes = buyTimes;
			}
		}

		public void UpdatePlayerGoodsDataFromBilling(ShopListInfo info)
		{
			MShopListManager.shopListDictionary[info.goods_id] = info;
		}

		// the bulletin being shown (an empty one when there is none)
		public NoticeInfo GetNoticeInfo()
		{
			return NoticeStr.Count > 0 ? NoticeStr.Peek() : new NoticeInfo();
		}
	}
}
