// The game's jobs from the program's start, as play/ joins them: each run is play/ with a script, in a
// save folder of the test's own, and the test reads what the screen showed.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		private static string Play(string saveDir, string script, int extraFrames = 20, params string[] settings)
		{
			ProcessStartInfo psi = PlayStartInfo(saveDir, extraFrames, settings);
			using (Process p = Process.Start(psi)) {
				p.StandardInput.Write(script);
				p.StandardInput.Close();
				System.Text.StringBuilder log = new System.Text.StringBuilder();
				p.ErrorDataReceived += (s, e) => { lock (log) { log.AppendLine(e.Data); } };
				p.BeginErrorReadLine();
				string output = p.StandardOutput.ReadToEnd();
				Assert.True(p.WaitForExit(120000), "play did not end");
				p.WaitForExit();
				Assert.True(p.ExitCode == 0, "play failed:\n" + output + log);
				return output;
			}
		}

		// play/ in a save folder of the test's own, its script on standard input
		private static ProcessStartInfo PlayStartInfo(string saveDir, int extraFrames, params string[] settings)
		{
			ProcessStartInfo psi = new ProcessStartInfo("dotnet") {
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory,
			};
			psi.ArgumentList.Add(typeof(play.Runner).Assembly.Location);
			psi.ArgumentList.Add("-");
			psi.ArgumentList.Add(extraFrames.ToString());
			psi.Environment["GAME_SAVE_DIR"] = saveDir;
			psi.Environment.Remove("GAME_RES_DIR");	// another test may have pointed it elsewhere
			psi.Environment["GAME_RANDOM_SEED"] = "1";	// negotiations and the match repeat
			for (int i = 0; i + 1 < settings.Length; i += 2) {
				psi.Environment[settings[i]] = settings[i + 1];
			}
			return psi;
		}

		// sets sysSave_.ints[index] in a save folder's system save (record 0: the ints first, big-endian, after their count)
		private static void SetSystemSaveInt(string saveDir, int index, int value)
		{
			string sys = Path.Combine(saveDir, "rs0", "0.dat");
			byte[] save = File.ReadAllBytes(sys);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(save.AsSpan(4 + 4 * index), value);
			File.WriteAllBytes(sys, save);
		}

		private static string NewSaveDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		// title -> new game: the club is named through the text panel, applied, and the club screen shows it with the
		// day's notice (the first boot of a day)
		private const string NEW_GAME_NOTICE = "wait 30\nkey select\nwait 5\nkey select\ntext ソウルFC\nwait 3\n"
			+ "key down\nkey down\nkey down\nkey down\nkey select\nwait 40\nkey select\nwait 8\n";

		// ... and select closes the notice
		private const string NEW_GAME = NEW_GAME_NOTICE + "key select\nwait 37\n";

		// a new club, then the scripts tests/scripts/NAME.txt one after another (the keys of jobs, from the club screen)
		private static string PlayJob(params string[] names)
		{
			return Play(NewSaveDir(), JobScript(names), 10);
		}

		private static string JobScript(params string[] names)
		{
			string script = NEW_GAME;
			foreach (string name in names) {
				script += File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", name + ".txt"));
			}
			return script;
		}

		// the part of the output from the first frame that shows `from`
		private static string After(string output, string from)
		{
			int i = output.IndexOf(from);
			Assert.True(i >= 0, "no \"" + from + "\" in:\n" + output);
			return output.Substring(i);
		}

		[Fact]
		public void BootReachesTheTitle()
		{
			string output = Play(NewSaveDir(), "wait 60\nquit\n");
			Assert.Contains("\"New game\"", output);
			Assert.DoesNotContain("Continue", output);
			// a table that does not parse (player.txt's first id) stops the boot at its error
			string from = AppContext.BaseDirectory, res = NewSaveDir();
			while (!Directory.Exists(Path.Combine(from, "res"))) from = Path.GetDirectoryName(from);
			from = Path.Combine(from, "res");
			foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
				string to = Path.Combine(res, Path.GetRelativePath(from, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			using (ZipArchive jar = ZipFile.Open(Path.Combine(res, "rs1", "8.dat"), ZipArchiveMode.Update))
			using (Stream rows = jar.GetEntry("player.txt").Open()) {
				rows.WriteByte((byte)'x');
			}
			output = Play(NewSaveDir(), "wait 60\nquit\n", 20, "GAME_RES_DIR", res);
			Assert.Contains("\"ｴﾗｰ\"", output);
			Assert.DoesNotContain("New game", output);
		}

		[Fact]
		public void NewGameReachesTheClubScreenAndItsMenu()
		{
			string output = Play(NewSaveDir(), NEW_GAME + "key select\nwait 5\n");
			int club = output.IndexOf("\"ソウルFC\" 4,4");
			Assert.True(club > 0, output);
			Assert.Contains("\"システム\"", output.Substring(club));
		}

		[Fact]
		public void SaveThenContinueReachesTheSameClub()
		{
			string dir = NewSaveDir();
			// menu -> システム -> セーブ, then OK
			string saved = Play(dir, NEW_GAME_SAVED);
			Assert.Contains("\"Saved\"", saved);
			string output = Play(dir, "wait 30\nkey select\nwait 10\n");
			int title = output.IndexOf("\"Continue\"");
			Assert.True(title > 0, output);
			Assert.Contains("\"ソウルFC\" 4,4", output.Substring(title));
		}
	

		[Fact]
		public void LeagueMatchPlaysToTheResultAndTheNextRound()
		{
			// 試合 -> join the league -> the week ends -> the match -> the result screens -> the club screen
			string output = After(PlayJob("match"), "KICK OFF");
			output = After(output, "\"結果\"");
			output = After(output, "\"リーグ順位\"");
			Assert.Contains("\"1年1月2週\"", output);
		}

		[Fact]
		public void TrainingRaisesExperienceAndTiredness()
		{
			// the first player of the special training's list, before and after 実行する
			MatchCollection rows = Regex.Matches(
				PlayJob("training"), "\"経験(\\d+) 疲労(\\d+)\" \\d+,70");
			Assert.True(rows.Count >= 2);
			Group[] first = { rows[0].Groups[1], rows[0].Groups[2] }, last = { rows[rows.Count - 1].Groups[1], rows[rows.Count - 1].Groups[2] };
			Assert.True(int.Parse(last[0].Value) > int.Parse(first[0].Value));
			Assert.True(int.Parse(last[1].Value) > int.Parse(first[1].Value));
		}

		[Fact]
		public void FacilityIsBuiltForItsCostAndLevelsUp()
		{
			// a tap on an empty lot -> build -> money 5,000 -> 4,800; later the facility reaches Lv2
			string output = After(PlayJob("facility"), "\"4,800\"");
			Assert.Contains("グッズ店のレベルが2になった", output);
		}

		[Fact]
		public void SponsorIsSignedAfterNegotiating()
		{
			Assert.Contains("商店街と契約成立!!", After(PlayJob("sponsor"), "交渉成立"));
		}

		[Fact]
		public void FanActivityEndsWithNewFans()
		{
			Assert.Matches("ファンが[0-9]+人増えた", After(PlayJob("fans"), "活動完了"));
		}

		[Fact]
		public void ScoutedPlayerJoinsTheSquad()
		{
			// signed, then listed in チーム -> 選手一覧
			Assert.Contains("\"遠藤 ｱｷﾗ\"", After(PlayJob("trade"), "獲得を発表"));
		}

		[Fact]
		public void ItemRecoversAPlayersTiredness()
		{
			Assert.Contains("の疲労が回復した！", PlayJob("item"));
		}
	

		[Fact]
		public void LineUpSwapPutsABenchPlayerOnThePitch()
		{
			// before the kick-off: the last bench player (森) is swapped with the last forward (row 10)
			string output = After(PlayJob("lineup"), "\"入れ替える選手\"");
			Assert.Contains("KICK OFF", After(output, "\"森 ﾕｳｷ\" 42,157"));
		}

		[Fact]
		public void SeasonEndsThenACupIsWon()
		{
			// five league rounds to 終節, then the cup's two matches to its victory screen (the club wins them)
			string output = PlayJob("homematch", "injury", "injury", "injury", "cup");
			Assert.Contains("優勝しました!!", After(output, "\"終節\""));
		}

		[Fact]
		public void SquadFormationAndSwapAreKept()
		{
			// 4-3-3 is chosen and marked in use; the keeper (上田) is swapped with the bench's 林, who heads the list
			string output = PlayJob("squad");
			Assert.Contains("\"使用中\" 164,94", output);
			Assert.Contains("\"林 ｺｳｷ\" 22,70", After(output, "\"上田 ｼｭﾝ\" 22,70"));
		}

		[Fact]
		public void YearEndsWithItsReviewAndANewCoachIsHired()
		{
			// the year's end screens, the coach's contract screen -> 入替え -> hire, the new year pays him
			string output = After(After(PlayJob("coach"), "ﾜｰﾙﾄﾞMVP賞"), "黒田 ｺｰﾁ監督と契約");
			Assert.Contains("\"2年1月1週\"", output);
			Assert.Contains("監督の給料 80万", output);
		}
	

		// a new club, saved from the menu (システム -> セーブ)
		private const string NEW_GAME_SAVED = NEW_GAME + "key select\nwait 5\nkey down\nkey down\nkey down\nkey down\n"
			+ "key down\nkey select\nwait 5\nkey down\nkey down\nkey select\nwait 10\nkey select\nwait 5\n";

		[Fact]
		public void MigrationCarriesTheClubToAnEmptySave()
		{
			// the server keeps the sent data in its state folder, as it would between two devices
			string server = NewSaveDir(), first = NewSaveDir();
			Play(first, NEW_GAME_SAVED, 10, "GAME_SERVER_STATE", server);
			// title -> データ引き継ぎ -> send -> はい: the title shows the data code
			string sent = Play(first, "wait 30\nkey down\nkey select\nwait 20\nkey select\nwait 10\nkey select\nwait 2000\n", 20, "GAME_SERVER_STATE", server);
			Match code = Regex.Match(sent, "ﾃﾞｰﾀｺｰﾄﾞ ([0-9]+)");
			Assert.True(code.Success, sent);
			// another save: title -> データ引き継ぎ -> receive -> the code; the app restarts and continues the club
			string received = Play(NewSaveDir(), "wait 30\nkey down\nkey select\nwait 20\nkey down\nkey select\nwait 10\ntext "
				+ code.Groups[1].Value + "\nwait 6000\nkey select\nwait 40\n", 20, "GAME_SERVER_STATE", server);
			Assert.Contains("\"ソウルFC\" 4,4", After(received, "Restarting the app."));
		}

		[Fact]
		public void WithTheServerDownTheSaveStillContinues()
		{
			string dir = NewSaveDir();
			Play(dir, NEW_GAME_SAVED);
			// no request gets a reply: the boot goes on offline
			string output = Play(dir, "wait 60\nkey select\nwait 40\n", 20, "GAME_SERVER_DOWN", "*");
			Assert.Contains("\"ソウルFC\" 4,4", After(output, "\"Continue\""));
		}
	

		[Fact]
		public void MailAttachmentGivesItsCoins()
		{
			// 記録 -> メール: the publisher stand-in's welcome mail; open it, take (获取) the 1000 coins
			Assert.Contains("コイン1000枚ゲット!!", After(PlayJob("mail"), "\"欢迎\""));
		}
	

		[Fact]
		public void SaveOnTheLineUpContinuesToTheSameMatch()
		{
			// saved on the pre-match line-up (soft1), Continue reopens that line-up against the same opponent
			string dir = NewSaveDir();
			string saved = Play(dir, JobScript("midmatch"));
			Assert.Contains("\"Saved\"", After(saved, "\"ｻｸﾗ\""));
			string output = After(Play(dir, "wait 30\nkey select\nwait 120\n"), "\"Continue\"");
			Assert.Contains("\"ｻｸﾗ\"", output);
			Assert.Contains("\"試合開始\"", output);
		}
	}
}
