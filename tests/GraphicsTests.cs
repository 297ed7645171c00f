// The rules the drawing rests on: the origin and the anchors place what reaches the engine's
// screen, and the clip cuts fills and drops what lies outside it.
using System.Collections.Generic;
using bririlin.unity.ui;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// EngineScreen is one static picture: tests that draw to it take turns
	[Collection("Engine")]
	public class GraphicsTests
	{
		static EngineScreen.Item Find(List<EngineScreen.Item> items, string kind, string text)
		{
			return items.Find(i => i.kind == kind && i.text == text);
		}

		[Fact]
		public void OriginAnchorsAndClipReachTheScreen()
		{
			EngineScreen.Present();
			Graphics g = new Graphics();
			g.SetOrigin(10, 20);
			g.SetColor(255, 0, 0);
			g.DrawString("ab", 100, 50, Graphics.HCENTER);				// 12px font: "ab" is 12 wide
			g.DrawString("abcd", 100, 50, Graphics.RIGHT | Graphics.VCENTER);
			g.ClipRect(0, 0, 50, 50, true);
			g.FillRect(40, 40, 30, 30);
			g.DrawString("outside", 60, 60);
			g.PopClip();
			g.DrawString2("<co=0064FF>x</co><br>yy", 0, 0);
			EngineScreen.Present();
			List<EngineScreen.Item> shown = EngineScreen.GetShown();

			EngineScreen.Item ab = Find(shown, "text", "ab");
			Assert.Equal(new[] { 104, 70, 12, 12 }, new[] { ab.x, ab.y, ab.w, ab.h });
			Assert.Equal(Graphics.GetColorOfRGB(255, 0, 0), ab.value);
			EngineScreen.Item abcd = Find(shown, "text", "abcd");
			Assert.Equal(new[] { 86, 64 }, new[] { abcd.x, abcd.y });
			EngineScreen.Item fill = Find(shown, "fill", null);
			Assert.Equal(new[] { 50, 60, 10, 10 }, new[] { fill.x, fill.y, fill.w, fill.h });
			Assert.Null(Find(shown, "text", "outside"));
			Assert.Equal(unchecked((int)0xFF0064FF), Find(shown, "text", "x").value);
			Assert.Equal(new[] { 10, 32 }, new[] { Find(shown, "text", "yy").x, Find(shown, "text", "yy").y });
			Assert.Equal(new[] { 88, 38 }, Graphics.GetAnchorPosition(100, 50, 24, 12, Graphics.HCENTER | Graphics.VBOTTOM));
		}
	}
}
