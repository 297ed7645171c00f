// The game's jobs from the program's start, as play/ joins them: each run is play/ with a script, in a
// save folder of the test's own, and the test reads what the screen showed.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class GameJobTests
	{
		private static string Play(string saveDir, string script, int extraFrames = 20)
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

		private static string NewSaveDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		// title -> new game: the club is named through the text panel, applied, and the club screen shows it
		private const string NEW_GAME = "wait 30\nkey select\nwait 5\nkey select\ntext ソウルFC\nwait 3\n"
			+ "key down\nkey down\nkey down\nkey down\nkey select\nwait 40\nkey select\nwait 40\n";

		[Fact]
		public void BootReachesTheTitle()
		{
			string output = Play(NewSaveDir(), "wait 60\nquit\n");
			Assert.Contains("\"New game\"", output);
			Assert.DoesNotContain("Continue", output);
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
			string saved = Play(dir, NEW_GAME + "key select\nwait 5\nkey down\nkey down\nkey down\nkey down\nkey down\n"
				+ "key select\nwait 5\nkey down\nkey down\nkey select\nwait 10\nkey select\nwait 5\n");
			Assert.Contains("\"Saved\"", saved);
			string output = Play(dir, "wait 30\nkey select\nwait 10\n");
			int title = output.IndexOf("\"Continue\"");
			Assert.True(title > 0, output);
			Assert.Contains("\"ソウルFC\" 4,4", output.Substring(title));
		}
	}
}
