// The shops of 特典 (the item shop, the coin shop, the lucky target) and buy now with coins, from the program's
// start. 特典 appears once the shops' event flags are on (script commands 45/47/49): the scripts wait for the
// month its shop opens (1年3月 the item shop, 4月 the coin shop, 5月 the lucky target), then take it as the main
// menu's 5th entry.
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void ShopSellsAnItemThatIsUsedOnAPlayer()
		{
			// 特典 -> アイテム -> ドリンク -> はい: its price (10) is paid; then 育成 -> アイテム -> ドリンク on a player
			string output = PlayJob("shop");
			int at = output.IndexOf("ドリンクを購入しました");
			Assert.True(at > 0, output);
			MatchCollection money = Regex.Matches(output.Substring(0, at), "\"([0-9,]+)\" 236,4");
			int after = int.Parse(money[money.Count - 1].Groups[1].Value.Replace(",", ""));
			int before = after;
			for (int i = money.Count - 1; i >= 0 && before == after; i--) {
				before = int.Parse(money[i].Groups[1].Value.Replace(",", ""));
			}
			Assert.Equal(10, before - after);
			Assert.Contains("の疲労が回復した！", output.Substring(at));
		}

		[Fact]
		public void CoinShopPurchaseIsAnsweredUnpaid()
		{
			// 特典 -> コイン: the packs and the coins held; a pack -> the store can't be reached; reopened, the same coins
			string output = After(PlayJob("coinshop"), "\"奖牌10\"");
			string held = Regex.Match(output, "所持コイン [0-9]+枚").Value;
			Assert.NotEqual("", held);
			output = After(output, "現在ストアに接続できません");
			Assert.Contains(held, After(output, "\"奖牌10\""));
		}

		[Fact]
		public void LuckyTargetRoundWinsAPlayerForTheTradeList()
		{
			// the mail's 1000 coins; 特典 -> ﾗｯｷｰﾀｰｹﾞｯﾄ: the ticket takes 10 coins, a kick at stage 2 wins 渡辺, who
			// is then among the scouting candidates
			string output = PlayJob("lucky");
			Assert.Equal(Coins(output, "1回 コイン10枚") - 10, Coins(output, "ねらって決定!"));
			output = After(output, "ステージ2!");
			Assert.Contains("渡辺ﾀｸﾐを手に入れました", output);
			Assert.Contains("ﾄﾚｰﾄﾞﾘｽﾄに追加されました!!", output);
			Assert.Contains("\"渡辺 ﾀｸﾐ\"", After(output, "選手の獲得"));
		}

		// the coins held as drawn in the frame where `text` first appears (drawn before it)
		private static int Coins(string output, string text)
		{
			int at = output.IndexOf(text);
			Assert.True(at > 0, "no \"" + text + "\" in:\n" + output);
			MatchCollection m = Regex.Matches(output.Substring(0, at), "所持コイン ([0-9]+)枚");
			return int.Parse(m[m.Count - 1].Groups[1].Value);
		}

		[Fact]
		public void BuyNowWithoutCoinsIsRefusedAndTheCoinShopOffered()
		{
			// a new club (0 coins) negotiates: すぐ獲得 asks 10 coins; はい is refused, はい again opens the coin shop
			string output = After(PlayJob("buynow"), "ｺｲﾝ10枚で");
			output = After(output, "コインが足りません");
			Assert.Contains("所持コイン 0枚", After(output, "\"奖牌10\""));
		}
	}
}
