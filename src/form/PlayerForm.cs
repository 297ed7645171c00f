// form.PlayerForm: only its constants remain in use (Ball.cs): the aura kinds of a kick, the score counters of
// a player's match panel and two flags.
namespace form
{
	public class PlayerForm
	{
		public const int MAKE_TYPE_SHOOT = data.PlayerData.AURAID_SHOOT;		// PlayerData.AuraUpdate(..., auraActId)
		public const int MAKE_TYPE_PASS = data.PlayerData.AURAID_PATH;
		public const int PANEL_ACTSCORE_PASS = data.PlayerData.ACTSCORE_PASS_SCCESS;	// a pass reached a team-mate
		public const int PANEL_ACTSCORE_CATCH_BALL = data.PlayerData.ACTSCORE_RECEIVE_BALL;
		public const int FLG_NOTPLAY = game.Player.FLG_CARD_RED;				// Player.flag_: off the pitch (sent off)
		public const int FLG_ARUAMISSION_RCVOK = 8192;							// PlayerData.flag_: the treasure mission is done
	}
}
