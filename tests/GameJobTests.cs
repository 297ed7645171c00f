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
			using (Process p = Process.Start(psi)) {
				p.StandardInput.Write(script);
				p.StandardInput.Close();
				p.ErrorDataReceived += (s, e) => { };
				p.BeginErrorReadLine();
				string output = p.StandardOutput.ReadToEnd();
				Assert.True(p.WaitForExit(120000), "play did not end");
				Assert.True(p.ExitCode == 0, "play failed:\n" + output);
				return output;
			}
		}

		private static string NewSaveDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void BootReachesTheTitle()
		{
			string output = Play(NewSaveDir(), "wait 60\nquit\n");
			Assert.Contains("はじめから", output);
			Assert.DoesNotContain("つづきから", output);
		}
	}
}
