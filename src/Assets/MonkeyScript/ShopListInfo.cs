// A goods entry of the publisher's shop list (from the SDK's goods list).
namespace Assets.MonkeyScript
{
	public class ShopListInfo
	{
		public string type = string.Empty;
		public string goods_register_id = string.Empty;
		public string goods_id = string.Empty;
		public string goods_name = string.Empty;
		public string goods_price = string.Empty;
		public string goods_number = string.Empty;
		public string goods_describe = string.Empty;
		public string goods_icon = string.Empty;
		public string goods_DanWei = string.Empty;
		// bonus texts shown on the first purchase ever and on the first purchase of this goods
		public string game_firstPayReward = string.Empty;
		public string game_firstPayDesc = string.Empty;
		// times bought, as the game server counts them
		public int buyTimes;
	}

	public class ShopListManager
	{
		// by goods id
		public System.Collections.Generic.Dictionary<string, ShopListInfo> shopListDictionary = new System.Collections.Generic.Dictionary<string, ShopListInfo>();
	}
}
