// The net battle between two clubs on one friend server (two save folders, GAME_SERVER_STATE shared): club A
// registers; club B registers, finds A on the net-battle map, downloads and plays it and applies to be friends;
// A's next boot shows the application, A approves, and each then lists the other; B's next day's notice gives
// the coins of its net-battle record.
using System.IO;
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void NetBattleAgainstAnotherClubEndsInAFriendship()
		{
			string server = NewSaveDir(), a = NewSaveDir(), b = NewSaveDir();
			Assert.Contains("フレンド登録が完了しました", Play(a, JobScript("friendregist"), 10, "GAME_SERVER_STATE", server));
			// club B is named ミナトFC (netbattle.txt names no club)
			string output = Play(b, JobScript("netbattle").Replace("ソウルFC", "ミナトFC"), 10, "GAME_SERVER_STATE", server);
			output = After(After(output, "フレンド登録が完了しました"), "タッチでチーム情報をダウンロード");
			output = After(After(output, "\"ソウルFC\" 21,219"), "\"NET対戦\" 99,93");
			Assert.Contains("フレンド申請が完了しました", After(output, "\"ソウルFCさんに\""));
			// the server keeps both clubs (none registered twice) and B's result
			string[] clubs = File.ReadAllLines(Path.Combine(server, "friends"));
			Assert.Equal(2, clubs.Length);
			string[] record = clubs[1].Split(' ');
			Assert.Equal(1, int.Parse(record[4]) + int.Parse(record[5]));
			// A's second boot keeps its friend id: the application reaches it; 承認する, then its friends
			output = After(Play(a, "wait 30\nkey select\nwait 80\nkey select\nwait 40\n", 10, "GAME_SERVER_STATE", server), "\"ミナトFCさんから\"");
			Assert.Contains("\"ミナトFC\" 96,124", After(output, "\"フレンド一覧\""));
			// and B's, on the next day (the system save's day, sysSave_.ints[56], moved): the day's notice, then its
			// NET対戦ﾎﾞｰﾅｽ (122) gives a coin for B's one net battle, and B lists A
			SetSystemSaveInt(b, 56, 0);
			output = After(Play(b, "wait 30\nkey select\nwait 80\nkey select\nwait 80\nkey select\nwait 80\n", 10, "GAME_SERVER_STATE", server), "\"本日のおしらせ\"");
			Assert.Contains("\"コイン1枚\"", After(output, "\"NET対戦ﾎﾞｰﾅｽ\""));
			Assert.Contains("\"ソウルFC\" 96,124", After(output, "\"フレンド一覧\""));
		}
	}
}
