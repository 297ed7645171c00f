// The event rows (res/jar/common/events.txt): a system row that unlocks content on its date, and a message the
// code names by its id.
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void ShopsOpenOnTheirDateAndTheMenuShowsTheirEntry()
		{
			// 1年3月: the row running script 45 opens ｱｲﾃﾑ屋; the menu then has 特典 before 記録
			string output = After(After(PlayJob("shops"), "\"1年3月1週\""), "ｱｲﾃﾑ屋がオープンしました");
			Assert.Contains("\"特典\" 50,123", output);
		}

		[Fact]
		public void ReleaseIsRefusedWithElevenPlayers()
		{
			// three releases take the squad from 14 to 11; the fourth says why it is refused (event 121)
			string output = After(PlayJob("release"), "\"選手情報 11/11\"");
			Assert.Contains("選手が11人しかいないので、解雇で", output);
		}
	}
}
