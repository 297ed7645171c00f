// game.AppConst: the '*' key as a key mask (DoJa key code 10), held to speed up the debug kick test (Ball.cs:1831).
namespace game
{
	public static class AppConst
	{
		public const int KEY_STAR = 1 << 10;
	}
}
