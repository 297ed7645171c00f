// The match's jobs from the program's start: tiredness and injuries, the time-out line-up, the results page.
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void MatchesTireThePlayersUntilOneIsInjured()
		{
			// two league rounds: after the second the worn-out forwards get the injury screen
			string output = After(PlayJob("homematch"), "\"ケガ人発生\"");
			Assert.Matches("\"(鈴木 ｿｳﾀ|佐藤 ﾂﾊﾞｻ)がケガをしました\"", output);
		}

		[Fact]
		public void TimeOutOpensTheLineUpAndTheSwapPlays()
		{
			// ﾀｲﾑ, then the line-up at the goal ｻｸﾗ scores: 森 ﾕｳｷ swapped in, the kick-off taken, 森 on the ball
			string output = Play(NewSaveDir(), JobScript("timeout"), 10, "GAME_RANDOM_SEED", "3");
			output = After(After(output, "\"試合再開\""), "\"入れ替える選手\"");
			Assert.Contains("\"森ﾕｳｷ\" 47,265", After(output, "\"KICK OFF\""));
		}

		[Fact]
		public void TeamInfoListsTheMatchResult()
		{
			// the league match of match.txt (won 5-4 against ｻｸﾗ), then チーム情報's page 4
			string output = After(PlayJob("match", "results"), "\"試合結果 4/4\"");
			Assert.Contains("\"1\" 33,98\n  \"ｻｸﾗ\" 59,98\n  \"5-4\" 150,98\n  \"○\" 197,98", output);
		}
	}
}
