// main.AppDefine: the game's shared constants used by the training and trade screens (SubForm.Update2_1.cs).
// Values: the key masks are the Canvas masks (1 << DoJa code); the events lacking coins/points/money are the ids
// the other screens call in the same place (SubForm.Update2.cs:786 ExecEvent(201) before PushGoCoinShopDialog,
// :792 ExecEvent(13) when research points are short, SubForm.Update2_2.cs:547 ExecEvent(14) when money is short);
// the category states are TrainingCombiData's (STATE_UNFINDED 0 -> STATE_FINDED 1);
// I_RESEARCH_POINT is the last column of TrainingData.TRA_ADD (6 parameters, then the experience);
// the coin log types sit among SubCoin's (20 trade, 22, 24, 25). The other event ids are guesses, among the ids
// the code leaves free (events.txt).
namespace main
{
	public static class AppDefine
	{
		public const int KEY2_LEFT = 1 << 16;
		public const int KEY2_UP = 1 << 17;
		public const int KEY2_RIGHT = 1 << 18;
		public const int KEY2_DOWN = 1 << 19;
		public const int KEY2_SELECT = 1 << 20;

		public const int CATEGORY_STATE_NEW = 0;
		public const int CATEGORY_STATE_UNLOCK = 1;

		public const int EID_LACK_CASH = 14;
		public const int EID_LACK_COIN = 201;
		public const int EID_LACK_RESEARCHPOINT = 13;
		public const int EID_TRAINING_NOT_SELECT_PLAYER = 206;
		public const int EID_TALK_SV_TRA_2 = 210;
		public const int EID_TALK_SV_TRA_9 = 211;
		public const int EID_TALK_SV_TP_0 = 220;
		public const int EID_TALK_SV_TP_1 = 221;
		public const int EID_TALK_SV_TP_2 = 222;
		public const int EID_TALK_SV_TP_3 = 223;
		public const int EID_TRADE_SHOWKATUNIN_0 = 224;	// + the player's category id

		public const int REPORT_ID_TRAINING_LVUP = 0;
		public const int REPORT_ID_TRAINING_COMBI = 1;
		public const int I_RESEARCH_POINT = 6;
		public const int USECOIN_TRADE_PLAYER = 20;
		public const int USECOIN_UNLOCKREPORT = 23;

		// the SubForm type that flashes the coin count after coins were spent
		public const int SUBFORM_COINLIST_REPLACE_FLASH = 131;
	}
}
