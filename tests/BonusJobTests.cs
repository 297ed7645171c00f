// The daily notice (SubForm 121) with its install bonus page, and the play-time bonus (SubForm 91).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void DailyNoticeShowsOnceADayAndItsInstallBonusPageCloses()
		{
			// the first boot of a day: the notice; soft key 1 opens the install bonus page (InstallForm: with no native
			// plugin it closes, nothing chosen) back onto the notice; select closes the notice
			string dir = NewSaveDir();
			string[] frames = After(Play(dir, NEW_GAME_NOTICE + "key soft1\nwait 60\nkey select\nwait 40\n"), "\"Please wait...\"").Split("frame ");
			Assert.Contains("\"本日のおしらせ\"", frames[1]);
			Assert.DoesNotContain("\"Please wait...\"", frames[1]);
			Assert.DoesNotContain("\"本日のおしらせ\"", frames[frames.Length - 1]);
			// a second boot the same day (a new club again): no notice
			Assert.DoesNotContain("本日のおしらせ", Play(dir, NEW_GAME));
		}

		[Fact]
		public void PlayTimeBonusGivesItsCoins()
		{
			// a saved club 9 of the 10 minutes (PLAY_BONUS_WAIT) into its next play-time bonus, 4 bonuses kept for
			// later (sysSave_.ints[12], [11])
			string dir = NewSaveDir();
			Play(dir, NEW_GAME_SAVED);
			SetSystemSaveInt(dir, 11, 4);
			SetSystemSaveInt(dir, 12, 9);
			// Continue; the count goes by the clock (a second at most a club-screen frame): a frame a second for over a
			// minute, then 91 offers 5 coins and 受け取る gives them
			string output = PlayPaced(dir, "wait 30\nkey select\nwait 30\n", 68,
				File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "playbonus.txt")));
			Assert.Contains("\"空きｽﾛｯﾄ\"", After(output, "\"受け取る\""));
		}

		// play/ fed its script as Play does, but the `seconds` lines "wait 1" between start and then a second apart
		private static string PlayPaced(string saveDir, string start, int seconds, string then)
		{
			ProcessStartInfo psi = PlayStartInfo(saveDir, 10);
			using (Process p = Process.Start(psi)) {
				StringBuilder output = new StringBuilder(), log = new StringBuilder();
				p.OutputDataReceived += (s, e) => { lock (output) { output.AppendLine(e.Data); } };
				p.ErrorDataReceived += (s, e) => { lock (log) { log.AppendLine(e.Data); } };
				p.BeginOutputReadLine();
				p.BeginErrorReadLine();
				p.StandardInput.AutoFlush = true;
				p.StandardInput.Write(start);
				for (int i = 0; i < seconds; i++) {
					Thread.Sleep(1000);
					p.StandardInput.Write("wait 1\n");
				}
				p.StandardInput.Write(then);
				p.StandardInput.Close();
				Assert.True(p.WaitForExit(120000), "play did not end");
				p.WaitForExit();
				Assert.True(p.ExitCode == 0, "play failed:\n" + output + log);
				return output.ToString();
			}
		}
	}
}
