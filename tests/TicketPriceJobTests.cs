// The ticket price, changed through its fan activity (fanActData.txt's type-0 row).
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void TicketPriceIsChangedThroughItsFanActivity()
		{
			// 地域の活動 -> チケット販売 -> the price screen (80): 3000円 lowered to 1000円, kept when it opens again
			string output = After(After(PlayJob("ticket"), "\"3000円\""), "\"1000円\"");
			Assert.Contains("\"1000円\"", After(output, "\"上下ｷｰで設定します。\""));
		}
	}
}
