// The ticket price, changed through its fan activity (fanActData.txt's type-0 row), and the gate income it sets.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void TicketPriceIsChangedThroughItsFanActivity()
		{
			// 地域の活動 -> チケット販売 -> the price screen (80): 3000円 lowered to 1000円, kept when it opens again
			string cheap = PlayJob("ticket", "homematch");
			string output = After(After(cheap, "\"3000円\""), "\"1000円\"");
			Assert.Contains("\"1000円\"", After(output, "\"上下ｷｰで設定します。\""));
			// the league's first round is away (no gate), its second at home: the gate income follows the price
			Assert.Equal(new[] { "0", "25" }, GateIncomes(cheap));
			Assert.Equal(new[] { "0", "27" }, GateIncomes(PlayJob("homematch")));
		}

		// the 入場料 amounts 試合収支 shows, in their order
		private static string[] GateIncomes(string output)
		{
			return Regex.Matches(output, "\"入場料\" 21,80\n  \"(\\d+)\" 219,80").Select(m => m.Groups[1].Value).Distinct().ToArray();
		}
	}
}
