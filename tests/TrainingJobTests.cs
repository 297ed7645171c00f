// Training and the coach: the training's level-up report, and the club screen under a coach's policy.
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void TrainingLevelUpShowsItsReport()
		{
			// ダッシュ, chosen from the training list, levels up: its report names it
			Assert.Contains("\"ダッシュ\" 96,130", After(PlayJob("training_report"), "\"練習報告\""));
		}

		[Fact]
		public void ClubScreenRunsUnderEachCoachPolicy()
		{
			// each policy but バランス重視 in turn, the weeks passing on the club screen (play fails on a crash)
			string output = After(After(PlayJob("policies"), "\"攻撃重視\""), "\"体力重視\"");
			Assert.Contains("\"1年4月", output);
		}
	}
}
