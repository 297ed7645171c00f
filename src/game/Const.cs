// game.Const: the facing of a player as the training ball reads it (TBall.cs:424), the same numbers as
// Player.direct_ (Ball.Draw: 3 and 0 draw the ball behind the player, SAVING_OFF rows 3, 0/2, 1).
namespace game
{
	public static class Const
	{
		public const int PLAYER_DIRECT_L = 0;
		public const int PLAYER_DIRECT_R = 1;
		public const int PLAYER_DIRECT_U = 2;
		public const int PLAYER_DIRECT_D = 3;
	}
}
