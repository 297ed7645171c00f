// お問合せ's 送信 from the program's start: refused while the name is empty, sent with one.
using Xunit;

namespace Game.Tests
{
	public partial class GameJobTests
	{
		[Fact]
		public void InquiryIsSentOnlyWithAName()
		{
			string output = After(PlayJob("inquiry"), "\"お問合せ内容\"");
			int named = output.IndexOf("\"ヤマダ\"");
			Assert.True(named > 0, output);
			Assert.DoesNotContain("データを送信しています", output.Substring(0, named));
			output = After(output.Substring(named), "データを送信しています");
			Assert.Contains("\"お問合せを送信しました\"", output);
		}
	}
}
