// The missing core slice of form.SubForm: its fields, the TYPE_* and other constants and tables,
// the constructors, the helpers the other slices call, and the pieces of the Update/_draw chains
// nobody else holds (Update, Update1 for types 0-24, Update3 for 83-95, _draw for 0-23, _draw4_3 for 92-95).
// Values of constants follow their uses (see the helper's report); animation tables are plain timings.
using System;
using java.lang;
using java.util;
using data;
using game;
using main;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using surface;
using Graphics = bririlin.unity.ui.Graphics;
using TouchOption = bririlin.unity.surface.TouchOption;
using BillingForm = system.form.BillingForm;

namespace form
{
	public partial class SubForm : MyFormBase, JRunnable
	{
		// ---------------------------------------------------------------- sub-screen types
		private const int TYPE_TALK = 0;			// talk / event message (MakeTalkForm, MakeEvent, ExecEvent)
		private const int TYPE_DIALOG = 1;		// message box with buttons (MakeDialog)
		private const int TYPE_MAINMENU = 2;
		private const int TYPE_NEWS = 9;			// MakeNews
		private const int TYPE_WAIT = 13;		// MakeWait
		public const int TYPE_MEMBER_EXPLAIN_P = 32;
		public const int TYPE_LEAGUEINFO = 33;
		public const int TYPE_LEAGUESELECT_NEW = 34;
		public const int TYPE_MATCHNEXT = 36;
		public const int TYPE_MATCHEND = 37;
		public const int TYPE_MATCH_VICTORY = 38;
		public const int TYPE_FAN_FANACT = 39;
		public const int TYPE_FAN_FANACT_EF3 = 41;
		public const int TYPE_FAN_GET_FANBONUS = 42;
		public const int TYPE_FAN_BONUS_FANNUM = 43;
		public const int TYPE_SPONSOR_TOP = 44;
		public const int TYPE_SPONSOR = 45;
		public const int TYPE_SPONSOR2 = 46;
		public const int TYPE_SPONSOR_EF3 = 47;
		public const int TYPE_SPONSOR_CONTRACT = 48;
		public const int TYPE_SPONSOR_MAIN_TOP = 49;
		public const int TYPE_TRAINING_TOP = 51;
		public const int TYPE_TRAINING_T = 52;
		public const int TYPE_TRAINING_P = 53;
		public const int TYPE_TRAINING_EF3 = 54;
		public const int TYPE_TRAINING_COMBI_DIC = 55;
		public const int TYPE_TRAINING_COMBI_DIC_FROMINFO = 56;
		public const int TYPE_TRAINING_COMBI_ALL = 57;
		public const int TYPE_TRAINING_COMBI_ALL_FROMINFO = 58;
		public const int TYPE_SUPERVISOR_DATA = 59;
		public const int TYPE_SUPERVISOR_YEAREND = 61;
		public const int TYPE_TRADE_TOP = 62;
		public const int TYPE_TRADE_CHECK = 64;
		public const int TYPE_TRADE_EF = 65;
		public const int TYPE_TRADE_SUCCESS = 66;
		public const int TYPE_TRADE_SCOUTLVUP = 67;
		public const int TYPE_ITEMDROP = 68;
		public const int TYPE_EDITFORMATION_PRINT = 69;
		public const int TYPE_QUESTMATCH_LIST_NEW = 70;
		public const int TYPE_TENANT_STRENGTH = 71;
		public const int TYPE_TENANT_VAC = 72;
		public const int TYPE_TENANT_STRENGTH2 = 74;
		public const int TYPE_TENANT_LVUP = 75;
		public const int TYPE_TENANT_INFO = 76;
		public const int TYPE_TENANT_DESTRUCT = 77;
		public const int TYPE_TENANT_INITBUILD = 78;
		public const int TYPE_TEAM_INFO = 79;
		public const int TYPE_TICKET_PRICE = 80;
		public const int TYPE_FADE_OUT = 81;
		public const int TYPE_FADE_IN = 82;
		public const int TYPE_NEWGAME2 = 83;
		public const int TYPE_NEWGAME_CREATE = 84;
		public const int TYPE_INCOME = 85;
		public const int TYPE_FADE_OUT2 = 86;
		public const int TYPE_FADE_IN2 = 87;
		public const int TYPE_INFO_ITEMALL = 88;
		public const int TYPE_TRAINING_INIT = 89;
		public const int TYPE_REPORT = 92;
		public const int TYPE_GET_INJURY = 93;
		public const int TYPE_SHOPPING_TOP = 94;
		public const int TYPE_SHOPPING_ITEMSELECT = 95;
		public const int TYPE_LUCKYTARGET = 96;
		public const int TYPE_LUCKYTARGET_TRIAL = 97;
		public const int TYPE_LUCKYTARGET_GETCHARA = 98;
		public const int TYPE_LUCKYTARGET_PRIZELIST = 99;
		public const int TYPE_WORLDMAP = 100;
		public const int TYPE_WORLDMAP_LEAGUESELECT = 101;
		public const int TYPE_WORLDMAP_WINBONUS = 102;
		public const int TYPE_YEAR_STUDIO = 103;
		public const int TYPE_YEAR_WORLDMVP = 104;
		public const int TYPE_YEAR_BEST_ELEVEN = 105;
		public const int TYPE_YEAR_SUPERVISOR = 106;
		public const int TYPE_REPRESENTAION_REPORT = 107;
		public const int TYPE_EVENT_GETMONEY = 108;
		public const int TYPE_EVENT_REPRESENTAION_PLAYER = 109;
		public const int TYPE_EVENT_QUESTMATCH_VICTORY = 111;
		public const int TYPE_EVENT_GETEXP_ALL = 112;
		public const int TYPE_CHANGE_GAMEFORM = 113;
		public const int TYPE_CHANGE_GAMEFORM_FROMWORLDMAP = 114;
		public const int TYPE_LINEUP = 115;
		public const int TYPE_MARKET_NOTES = 116;
		public const int TYPE_USER_SEND = 117;
		public const int TYPE_RECOVERY_RECEIVE = 118;
		public const int TYPE_HTTP_CONNECT_ERR = 119;
		public const int TYPE_REVIEW = 120;
		public const int TYPE_ANNOUNCE_NETBATTLE = 121;
		public const int TYPE_ANNOUNCE_NETBATTLE_GETCOIN = 122;
		public const int TYPE_MATCH_FRIENDAPPLY = 123;
		public const int TYPE_CH_CONNANNOUNCE = 124;
		public const int TYPE_RESTORE = 125;
		public const int TYPE_MIGRATION = 126;
		public const int Type_Mail = 127;			// added by the port: server mail box
		public const int Type_MailContent = 128;	// also event flag 128 and half alpha
		public const int TYPE_UnityShow = 129;
		private const int TYPE_NUM = 130;

		// ---------------------------------------------------------------- layout and colours
		public const int DEF_WSIZE_H1 = 204;
		public const int DEF_WSIZE_H4 = 200;
		public const int DEF_WSIZE_W4 = 230;
		public const int DEF_WSIZE_W5 = 200;
		public const int DEF_WSIZE_W7 = 212;
		public const int ANIME_RIGHT_X = 170;
		public const int ANIME_Y = 114;
		public const int ANSTR_DISPWIN_H = 130;
		public const int MOVETOBUS_END = 160;
		public const int FW_RIGHT_X = 216;
		public const int FW_W = 192;
		public const int UPARROW_ADDH = -8;
		public const int WINDOW_OFFSET_Y = 0;
		public const int ELEMENT_NUM = 8;
		public const int ELEMENT_DISPNUM = 5;
		public const int FADE_TIME_V = 10;
		public readonly int BE_WAIT = 5;
		public const int ItemTopSelect_Value = 999;
		public const int view_MailList = 0;
		public const int view_OpenMail = 1;
		public const int mail_LeftBtn = 0;
		public const int mail_RightBtn = 1;
		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

		public static readonly int SC_WINDOW_BLACK = Graphics.GetColorOfRGB(48, 48, 48);
		public static readonly int SC_WINDOW_WHITE = Graphics.GetColorOfRGB(255, 255, 255);
		public readonly int SC_WINDOW_BLUE = Graphics.GetColorOfRGB(0, 100, 255);
		public static readonly int SC_WINDOW_RED = Graphics.GetColorOfRGB(255, 100, 25);
		public static readonly int SC_WINDOW_GRAY = Graphics.GetColorOfRGB(128, 128, 128);
		public readonly int SC_WINDOW_SELECT = Graphics.GetColorOfRGB(255, 236, 128);
		public static readonly int SC_MAINMENU_SELECT = Graphics.GetColorOfRGB(255, 255, 255);
		public static readonly int SC_MAINMENU_NOTSELECT = Graphics.GetColorOfRGB(48, 48, 48);

		// ---------------------------------------------------------------- animation timings (frames)
		public static readonly int[] ANIME_ITEM_USE = { 0, 10, 20, 30, 40, 50, 60 };
		public static readonly int[] ANIME_MATCH_RESULT = { 10, 20, 30, 40, 50, 60 };
		public static readonly int[] BE_ALL_TIME = { 10, 60 };
		public readonly int[] BE_ONE_TIME = { 0, 6, 12, 18, 24, 30 };
		public static readonly int[] CLEARPOINT_ANIMETIME = { 20, 20, 20, 20 };
		public static readonly int[] CLUBRANKUP_ANIME = { 0, 10, 20, 40 };
		public static readonly int[][] DLGSEL_TRECT = { new int[] { -4, -2, 8, 4 } };
		public readonly int[] EREP_PLAYER_ANIME = { 0, 10, 20, 30 };
		public readonly int[] EREP_PLAYER_FUKIDASHI_ANIME = { 0, 30, 40, 70, 80 };
		public static readonly int[] EREP_PLAYER_P0_ANIME = { 0, 10, 20, 30 };
		public static readonly int[] FA2_ANIME_TIME = { 0, 10, 20, 30, 40, 50, 80 };
		public static readonly int[] FACE_IMG = { 0, 1, 2, 3, 4, 5, 6, 7 };
		public static readonly int[] FANACT_ANIME = { 10, 40, 50, 60, 70 };
		public static readonly int[] FANACT_GFAN_ANIME = { 0, 10, 20, 40, 60 };
		public static readonly int[] FANBONUS_ANIME = { 10, 20, 30, 40 };
		public static readonly int[] FANNUM_ANIME = { 10, 40, 50, 60, 70, 80 };
		public static readonly int[] FW_ANIME = { 10, 20, 30, 40 };
		public static readonly int[] GETP_POS = { 20, 120 };
		public static readonly int[] GEXP_ONE_TIME = { 0, 20, 30 };
		public static readonly int[] ITEMDROP_ANIME = { 10, 20, 30, 40 };
		public static readonly int[] LIGHT_TIME = { 45, 90 };
		public static readonly int[][] MATCHFAP_ANIME = { new int[] { 0, 10, 20 }, new int[] { 0, 0, 0 }, new int[] { 0, 10, 20 } };
		public static readonly int[] NEWGAME_ANIME = { 10, 30 };
		public static readonly int[] SCENE_CHANGE_ONETIME = { 8, 8, 8 };
		public static readonly int[] SCENE_CHANGE_TIME = { 30, 30, 30 };
		public static readonly int[] SCENE_CHANGE_WAIT = { 3, 3, 2 };
		public static readonly int[] SCENE_IMG_DIV_X = { 6, 1 };
		public static readonly int[] SCENE_IMG_DIV_Y = { 6 };
		public static readonly int[] SCOUTLVUP_ANIME = { 20, 40, 60 };
		public static readonly int[] SPALLANIME_TIME = { 10, 70, 80, 90, 100 };
		public static readonly int[] SPANIME_ONE = { 0, 5, 10, 15, 20, 25, 30 };
		public static readonly int[] SPBTMBOARD_ANIME = { 0, 10, 20, 30, 40, 50 };
		public static readonly int[] SPEF_ONE_EFTIME = { 5, 10 };
		public static readonly int[][] SPEF_POS = { new int[] { 60, 100 }, new int[] { 120, 90 }, new int[] { 180, 100 } };
		public static readonly int[] STATUSBONUS_ANIME_P1 = { 0, 10, 30 };
		public static readonly int[] TLUP_ANIME_TIME = { 0, 10, 20, 30, 40, 50 };
		public static readonly int[] TLUP_ANIME_TIME2 = { 0, 10, 20, 40 };
		public static readonly int[] TRADE_PAYCOINEFF_ANIME = { 0, 10, 20, 30, 40, 50 };
		public static readonly int[] TRAINING_COMBI_ANIME = { 10, 20, 30, 40, 50 };
		public static readonly int[] TRA_ANIME_TIME2 = { 10, 40, 50, 60, 70 };
		public static readonly int[] TRA_AT = { 0, 12 };
		public static readonly int[] TRA_AT2 = { 20 };
		public static readonly int[] VICTORY_ANIME_TIME = { 20, 40, 60, 80 };
		public static readonly int[] YE_SVISOR_ANIME = { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130 };
		public static readonly int[] YE_WMMVP_ANIME = { 10, 30, 50, 70, 90 };
		public static readonly int[][] YOROKOBI_LINE = MakeYorokobiLine();
		public static readonly int[][][] VICTORY_BACK_COLOR = {
			new int[][] { new int[] { 41, 118 }, new int[] { 138, 217 }, new int[] { 250, 209 } },
			new int[][] { new int[] { 250, 255 }, new int[] { 190, 240 }, new int[] { 60, 160 } },
			new int[][] { new int[] { 120, 200 }, new int[] { 120, 200 }, new int[] { 140, 220 } },
		};
		public static readonly int[][] VICTORY_BACK_COLOR_RECT = { new int[] { 30, 90, 170 }, new int[] { 170, 110, 20 }, new int[] { 90, 90, 110 } };
		public static int[] WIN_CHA = new int[3];	// [anime, jump y, frame] of the window character
		public static int[] WIDTH = new int[3];
		public static readonly int[][] WIDTH_DATA = { new int[] { 112, 112, 96 } };

		// ---------------------------------------------------------------- texts
		public static readonly string[] MENU_STR = {
			"試合", "育成", "経営", "チーム", "記録", "特典", "システム", "メール",
			"購入について", "", "セーブ", "マニュアル", "練習", "アイテム", "監督", "スカウト",
			"地域の活動", "スポンサー", "施設", "チーム情報", "リーグ情報", "クラブの歴史", "収支", "オススメ",
			"お問合せ", "", "レビュー", "選手一覧", "フォーメーション", "", "", "データ引き継ぎ",
		};
		public static readonly string[][] MATCHFAP_RET_COMMENT = {
			new string[] { "次は負けないぞ", "いい試合だった" },
			new string[] { "またお願いします", "強かったです" },
		};
		public static readonly string[] PARAM_EXPLAIN1 = { "スピード", "スタミナ", "パワー", "テクニック", "キック", "ガッツ" };
		public static readonly string[] PARAM_EXPLAIN2 = { "走る速さ", "疲れにくさ", "競り合いの強さ", "ボール扱い", "パスとシュート", "気持ちの強さ" };
		public static readonly string[] SHOP_NAME = { "ショップ", "コイン", "アイテム", "ﾗｯｷｰﾀｰｹﾞｯﾄ" };
		public static readonly int[][] SHOP_TOP = { new int[] { 64, 2 }, new int[] { 256, 1 }, new int[] { 1024, 3 } };	// the shop top's entries: {event flag (script 45/47/49), SHOP_NAME}
		public static readonly string[] TROPHY_NAME = { "", "ブロンズ", "シルバー", "ゴールド", "プラチナ" };
		public static readonly string[] UNIFORM_NAME = { "ホーム", "アウェイ", "サード", "スペシャル" };
		public static readonly string[] REPORT_NAME = { "練習報告", "スカウト報告", "スポンサー報告", "施設報告", "年間報告" };
		public static readonly int[][] softLabels_ = MakeSoftLabels();

		// ---------------------------------------------------------------- shared state
		public static Vector effect_ = new Vector();		// {efId, frame, x, y, limit, arg}
		public static bool shopping_top = false;
		public static JThread connThread_;
		public static Vector anConnStrAry = new Vector();
		public static Vector anConnStrDataAry = new Vector();
		public static int anConnStrHeight;
		public static TextLayout anConnStrTextLay = new TextLayout();

		// ---------------------------------------------------------------- instance state
		public int type_;
		public int type2_;
		public int x_;
		public int y_;
		public int select_;
		public int frame_;
		public int frame2_;
		public int page_;
		public int page2_;
		public int value1_;
		public int value2_;
		public int value3_;
		public int scrollValue_;
		public int wait_;
		public int jingle_ = -1;
		public int anime_cnt;
		public int anime_mode;
		public int humanCharaType_ = -1;
		public int humanCharaIndex_ = -1;
		public int reportId_;
		public int tenantId_;
		public int tenantDataId_;
		public int processStep_;
		public int training_cnt;
		public int udArrowCnt;
		public int worldMapSaveSelect_ = -1;
		public int view_id;
		public int fw_commonWait;
		public int clearPoint_cnt;
		public int clearPoint_index;
		public int clearPoint_mode;
		public long clearPoint_score;
		public long clearPoint_highScore;
		public long touchInvalidTime_;
		public int saveScale_ = -1;
		public float subFrame_site;
		public int sponsor_income_;
		public int sponsor_num_;
		public static bool isTrainingLvUp;
		public string err_method;
		public string sendName_;
		public string sendAsk_;
		public string networkErr_;
		public string ticketPriceMessage;
		public Vector ary1;
		public Vector ary2;
		public Vector script_;
		public Vector anStrAry;
		public Vector anStrAryEn;
		public Vector anStrDataAry;
		public Vector mMailList;
		public Vector[] arys;
		public Vector[] arys2;
		public Vector[] arys_all;
		public Vector[] gladLine;
		public int[] valueAry;
		public int[] wmParam_;
		public int[] fw_goRate;
		public int[] fw_cnt;
		public int[] drawWindow_tmp;
		public int[][] valueArys;
		public int[][] meterParam;
		public int[][] menus_;
		public int[][] zsort_mhobj;
		public int[][] w_vic_data;
		public int[][] fw_pos;
		public int[][] fw_zsort;
		public float[] spotLightPos_;
		public Vector3D[] w_vic_pos;
		public TextLayout textLay_;
		public PlayerData playerData_;
		public ItemData itemData_;
		public LeagueData leagueData_;
		public FanActData fanActData_;
		public SponsorData sponsorData_;
		public TradeData tradeData_;
		public TrainingData trainingData_;
		public static TrainingData lvUpTrainingData;
		public TrainingCombiData trainingCombiData_;
		public QuestMatchData qmData_;
		public HistoryData historyData_;
		public TeamData teamData_;
		public TenantData tenantData_;
		public WorldMapData wmData_;
		public SubForm dialog_;
		public SubForm dialog2_;
		public SubForm subForm_;
		public Mail mail_clicked;
		public JThread th_;
		public int thMode_;
		public int threadState_;
		public object thArguments_;
		public object thResult_;
		public System.Exception thException_;
		private string[] btnStrs_;		// dialog buttons (type 1)

		// ---------------------------------------------------------------- constructors
		public SubForm(int type) : base(4)
		{
			type_ = type;
			meterParam = new int[8][];
			for (int i = 0; i < meterParam.Length; i++)
			{
				meterParam[i] = new int[10];
			}
		}

		/** value1: a parameter of the screen (e.g. the league-info page offset of TYPE_LEAGUEINFO). */
		public SubForm(int type, int value1) : this(type)
		{
			value1_ = value1;
		}

		/** x, y: where the window is drawn (the in-match menu sits under the top bar: (3, 1, 24)). */
		public SubForm(int type, int x, int y) : this(type)
		{
			x_ = x;
			y_ = y;
		}

		private static int[][] MakeSoftLabels()
		{
			int[][] t = new int[TYPE_NUM][];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = new int[] { 0, 2 };
			}
			t[TYPE_TALK] = new int[] { 0, 0 };
			t[TYPE_DIALOG] = new int[] { 0, 0 };
			t[12] = new int[] { 0, 0 };
			t[TYPE_WAIT] = new int[] { 0, 0 };
			t[22] = new int[] { 14, 2 };		// 変更: swap the chosen player (SubForm 23)
			t[25] = new int[] { 10, 2 };
			t[26] = new int[] { 9, 2 };
			t[27] = new int[] { 9, 2 };
			t[TYPE_TRAINING_TOP] = new int[] { 9, 2 };
			t[TYPE_TRAINING_P] = new int[] { 8, 2 };
			t[TYPE_TRAINING_COMBI_DIC] = new int[] { 17, 2 };
			t[TYPE_SUPERVISOR_DATA] = new int[] { 24, 2 };
			t[TYPE_TRADE_TOP] = new int[] { 10, 2 };
			t[TYPE_TRADE_CHECK] = new int[] { 8, 2 };
			t[TYPE_QUESTMATCH_LIST_NEW] = new int[] { 26, 2 };
			t[TYPE_TENANT_INFO] = new int[] { 11, 2 };
			t[TYPE_TICKET_PRICE] = new int[] { 24, 2 };
			t[TYPE_LUCKYTARGET] = new int[] { 25, 2 };		// 一覧: the prize list (99)
			t[TYPE_EVENT_GETEXP_ALL] = new int[] { 0, 20 };
			t[TYPE_ANNOUNCE_NETBATTLE] = new int[] { 27, 2 };
			for (int i = TYPE_FADE_OUT; i <= TYPE_FADE_IN; i++)
			{
				t[i] = new int[] { 0, 0 };
			}
			t[TYPE_FADE_OUT2] = new int[] { 0, 0 };
			t[TYPE_FADE_IN2] = new int[] { 0, 0 };
			t[TYPE_CHANGE_GAMEFORM] = new int[] { 0, 0 };
			t[TYPE_CHANGE_GAMEFORM_FROMWORLDMAP] = new int[] { 0, 0 };
			return t;
		}

		private static int[][] MakeYorokobiLine()
		{
			// [total glad lines] -> {rows, columns, row shift}
			int[][] t = new int[21][];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = new int[] { (i + 4) / 5, System.Math.Min(i, 5), i > 10 ? 2 : (i > 5 ? 1 : 0) };
			}
			return t;
		}
	}
}

namespace form
{
	public partial class SubForm
	{
		// ================================================================ factories
		/** A message box. buttons: tab-separated labels (none: one "OK"); result_ = chosen index, -1 when backed out. */
		public static SubForm MakeDialog(string msg)
		{
			return MakeDialog(msg, null, 0);
		}

		public static SubForm MakeDialog(string msg, string buttons)
		{
			return MakeDialog(msg, buttons, 0);
		}

		public static SubForm MakeDialog(string msg, string buttons, int select)
		{
			SubForm sf = new SubForm(TYPE_DIALOG);
			sf.InitDialog(msg, buttons);
			sf.select_ = select;
			return sf;
		}

		/** An event message: "charaType&charaIndex&text" (or plain text); <0>.. are filled from args (tab-separated). */
		public static SubForm MakeEvent(string msg, string args)
		{
			SubForm sf = new SubForm(TYPE_TALK);
			string text = msg == null ? string.Empty : msg;
			string[] parts = StringUtil.Split(text, "&");
			if (parts.Length >= 3)
			{
				sf.humanCharaType_ = ParseIntOr(parts[0], -1);
				sf.humanCharaIndex_ = ParseIntOr(parts[1], -1);
				text = text.Substring(parts[0].Length + parts[1].Length + 2);
			}
			sf.SetTalkText(text, args);
			return sf;
		}

		public static SubForm MakeTalkForm(int talkId, string args)
		{
			string[] talks = AppData.talks_;
			string text = (talks != null && talkId >= 0 && talkId < talks.Length) ? talks[talkId] : string.Empty;
			return MakeTalkForm(text, args);
		}

		public static SubForm MakeTalkForm(string talk, string args)
		{
			SubForm sf = new SubForm(TYPE_TALK);
			sf.SetTalkText(talk, args);
			return sf;
		}

		public static SubForm MakeNews(int newsId, string args)
		{
			AppData ap = AppData.GetInstance();
			SubForm sf = new SubForm(TYPE_NEWS);
			sf.value1_ = newsId;
			string title = string.Empty;
			string text = string.Empty;
			if (ap.newsTexts_ != null && newsId >= 0 && newsId < ap.newsTexts_.Length)
			{
				title = ap.newsTitles_[newsId];
				text = ap.newsTexts_[newsId];
			}
			sf.sendName_ = title;
			sf.SetTalkText(text, args);
			return sf;
		}

		/** Waits the given number of frames, then leaves. */
		public static SubForm MakeWait(int frames)
		{
			SubForm sf = new SubForm(TYPE_WAIT);
			sf.value1_ = frames;
			return sf;
		}

		private static int ParseIntOr(string s, int def)
		{
			int v;
			return int.TryParse(s.Trim(), out v) ? v : def;
		}

		private void SetTalkText(string text, string args)
		{
			if (text == null)
			{
				text = string.Empty;
			}
			if (args != null && args.Length > 0)
			{
				text = StringUtil.Replace(text, args);
			}
			ary1 = new Vector();
			string[] pages = StringUtil.Split(text, "|");
			for (int i = 0; i < pages.Length; i++)
			{
				ary1.AddElement(pages[i]);
			}
			page_ = 0;
			textLay_ = new TextLayout();
			textLay_.SetSize(196f, 60f);
			textLay_.SetLineSpace(4);
			textLay_.SetColor(SC_WINDOW_BLACK);
			textLay_.SetText((string)ary1.ElementAt(0));
			textLay_.Flush();
		}

		private void InitDialog(string msg, string buttons)
		{
			textLay_ = new TextLayout();
			textLay_.SetSize(180f, 80f);
			textLay_.SetLineSpace(4);
			textLay_.SetAnchor(Graphics.HCENTER);
			textLay_.SetColor(SC_WINDOW_BLACK);
			textLay_.SetText(msg == null ? string.Empty : msg);
			textLay_.Flush();
			btnStrs_ = (buttons == null || buttons.Length == 0) ? new string[0] : StringUtil.Split(buttons, "\t");
			result_ = -1;
		}

		/** Coins are short: says so and offers the coin shop (a dialog whose はい opens BillingForm(2), value1_ 1). */
		public static void PushGoCoinShopDialog()
		{
			SubForm sf = MakeDialog(LT("コインが足りません<br>コインショップへ行きますか"), BUTTONSTR_HAI_IIE, 0);
			sf.value1_ = 1;
			AppData.GetInstance().Push(sf);
		}

		/** The shop top's entries the event flags have opened (indexes of SHOP_TOP). */
		private Vector GetShopTopList()
		{
			Vector v = new Vector();
			for (int i = 0; i < SHOP_TOP.Length; i++)
			{
				if (udat_.ChEventFlg(SHOP_TOP[i][0]))
				{
					v.AddElement(i);
				}
			}
			return v;
		}

		// ================================================================ effects (shared by SubForm screens and SoccerForm)
		public static void AddEffectAnime(int efId, int x, int y, int limit, int arg)
		{
			if (limit <= 0)
			{
				limit = 30;
			}
			effect_.AddElement(new int[] { efId, 0, x, y, limit, arg });
		}

		public static void AddEffectAnime(int efId, int x, int y)
		{
			AddEffectAnime(efId, x, y, 0, 0);
		}

		public static void UpdateEffect()
		{
			for (int i = effect_.Size() - 1; i >= 0; i--)
			{
				int[] ef = (int[])effect_.ElementAt(i);
				ef[1]++;
				if (ef[1] >= ef[4])
				{
					effect_.RemoveElementAt(i);
				}
			}
		}

		public static void RemoveEffect()
		{
			effect_.RemoveAllElements();
		}

		public static void DrawEffect(Graphics g)
		{
			AppData ap = AppData.GetInstance();
			for (int i = 0; i < effect_.Size(); i++)
			{
				int[] ef = (int[])effect_.ElementAt(i);
				ap.resCom_.seb[ef[0]].DrawFrame(g, ef[2], ef[3], ap.resCom_.img, ef[1] / 3, -1);
			}
		}

		/** The sparkles of each negotiation phase (arys[phase]: {delay, 1 when the phase's mark is "+", SPEF_POS index}),
		 *  drawn by the sponsor and trade talk screens; after UserData.SetNegotiateResult. */
		public void CreateSponsorGetEffect()
		{
			arys = new Vector[UserData.NEGOTIATE_RESULT_TH.Length];
			for (int i = 0; i < arys.Length; i++)
			{
				arys[i] = new Vector();
				for (int p = 0; p < SPEF_POS.Length; p++)
				{
					arys[i].AddElement(new int[] { p * 5, UserData.NEGOTIATE_RESULT_TH[i] == 2 ? 1 : 0, p });
				}
			}
		}

		// ================================================================ announcements
		public static void InitConnAnStrAry()
		{
			InitConnAnStrAry(-1);
		}

		/** Picks one "while connecting" announcement (index, or at random when -1). */
		public static void InitConnAnStrAry(int index)
		{
			AppData ap = AppData.GetInstance();
			anConnStrAry = new Vector();
			anConnStrDataAry = new Vector();
			Vector list = new Vector();
			if (ap.announceData_ != null)
			{
				for (int i = 0; i < ap.announceData_.Length; i++)
				{
					AnnounceData ad = ap.announceData_[i];
					if (BitUtil.Check(ad.flag_, AnnounceData.FLAG_CONANNOUNCE))
					{
						list.AddElement(ad);
					}
				}
			}
			string text = "通信中です<br>しばらくお待ちください";
			if (list.Size() > 0)
			{
				int n = (index >= 0 && index < list.Size()) ? index : GameUtil.Random(list.Size());
				text = ((AnnounceData)list.ElementAt(n)).text_;
			}
			anConnStrDataAry.AddElement(new int[] { 1, 10 });
			string[] lines = StringUtil.Split(text, "<br>");
			for (int i = 0; i < lines.Length; i++)
			{
				anConnStrAry.AddElement(lines[i]);
				anConnStrDataAry.AddElement(new int[] { 0, 14 });
			}
			anConnStrDataAry.AddElement(new int[] { 1, 10 });
			anConnStrTextLay = new TextLayout();
			anConnStrTextLay.SetSize(170f, 200f);
			anConnStrTextLay.SetColor(SC_WINDOW_BLACK);
			anConnStrTextLay.SetText(text);
			anConnStrTextLay.Flush();
		}

		/** The notice board of TYPE_ANNOUNCE_NETBATTLE: every announcement shown now, parted by dotted lines. */
		private void InitAnStrAry()
		{
			anStrAry = new Vector();
			anStrAryEn = new Vector();
			anStrDataAry = new Vector();
			Vector list = new Vector();
			if (apdat_.announceData_ != null)
			{
				for (int i = 0; i < apdat_.announceData_.Length; i++)
				{
					AnnounceData ad = apdat_.announceData_[i];
					if (!BitUtil.Check(ad.flag_, AnnounceData.FLAG_DISP) || !apdat_.CheckTermScript(ad.termsScript_))
					{
						continue;
					}
					int k = 0;
					while (k < list.Size() && ((AnnounceData)list.ElementAt(k)).dispOrder_ <= ad.dispOrder_)
					{
						k++;
					}
					list.InsertElementAt(ad, k);
				}
			}
			for (int i = 0; i < list.Size(); i++)
			{
				string text = ((AnnounceData)list.ElementAt(i)).text_;
				if (i > 0)
				{
					anStrDataAry.AddElement(new int[] { 3, 10 });
				}
				if (Jp())
				{
					string[] lines = StringUtil.Split(text, "<br>");
					for (int j = 0; j < lines.Length; j++)
					{
						anStrAry.AddElement(lines[j]);
						anStrDataAry.AddElement(new int[] { 0, 14 });
					}
				}
				else
				{
					TextLayout lay = new TextLayout();
					lay.SetSize(160f, 400f);
					lay.SetText(text);
					lay.Flush();
					anStrAryEn.AddElement(lay);
					anStrDataAry.AddElement(new int[] { 1, lay.GetHeight() + 2 });
				}
			}
		}

		/** The happy players of a net-battle coin bonus: up to num members in two rows. */
		private void SetGladLine(int num)
		{
			gladLine = new Vector[] { new Vector(), new Vector() };
			int n = AppData.Clamp(num, 1, System.Math.Min(YOROKOBI_LINE.Length - 1, udat_.memberPDataist_.Size()));
			for (int i = 0; i < n; i++)
			{
				gladLine[i % 2 == 0 ? 1 : 0].AddElement(udat_.memberPDataist_.ElementAt(i));
			}
		}

		// ================================================================ threads
		/** Network work of a sub-screen (0: net-battle opponents, 2: friend trade data, 3: a friend's team on the world map).
		 *  0 puts random clubs on the net-battle map's spots (state 1); 3 downloads the spot's club into the spot's team
		 *  (state 2), or tells the server it could not. */
		public void SetConnThread(int type)
		{
			loopCounter_ = 0;
			InitConnAnStrAry();
			WorldMapData wmd = wmData_;
			TradeData td = tradeData_;
			connThread_ = new JThread(delegate()
			{
				try
				{
					friend.FriendData fData = friend.FriendData.GetInstance();
					if (type == 0)
					{
						WorldMapData.friendWorldMapData = new Vector();
						for (int i = 0; i < apdat_.worldMapData_.Length; i++)
						{
							if (apdat_.worldMapData_[i].mapId_ == WorldMapData.WORLDMAPID_NETBATTLE)
							{
								WorldMapData.friendWorldMapData.AddElement(apdat_.worldMapData_[i]);
							}
						}
						fData.UpdateRandomFriend();
						for (int i = 0; i < fData.randomList_.Size(); i++)
						{
							WorldMapData spot = WorldMapData.GetSetableFriendWorldMapData();
							if (spot == null)
							{
								break;
							}
							friend.Friend f = (friend.Friend)fData.randomList_.ElementAt(i);
							spot.SetNetBattleFriendId(f.friendId_);
							spot.SetNetBattleFriendName(f.name_);
							spot.SetNetBattleFriend(f);
							spot.ChangeNetBattleState(WorldMapData.NETBATTLESTATE_NEED_DOWNLOAD);
							spot.isFriendDataUpdate_ = false;
							WorldMapData.friendWorldMapData.RemoveElement(spot);
						}
					}
					else if (type == 2)
					{
						fData.RefreshFriendList();
						if (td != null)
						{
							udat_.Update_friendTradeData(fData.GetFriend(td.friend_friendId_), td);
						}
					}
					else if (type == 3)
					{
						TeamData team = apdat_.tData_[wmd.team_];
						if (fData.CgiGetTeamData(wmd.netBattleFriendId_, team))
						{
							// the created player (with names: the captain data) takes its own place in the squad
							friend.ServerPlayerData captain = fData.CgiGetCreateData(wmd.netBattleFriendId_);
							for (int i = 0; captain != null && i < team.serverPlayerData_.Length; i++)
							{
								if (team.serverPlayerData_[i].faceImg_ == captain.faceImg_ && System.Linq.Enumerable.SequenceEqual(team.serverPlayerData_[i].param_base_, captain.param_base_))
								{
									captain.id_ = i;
									team.serverPlayerData_[i] = captain;
									break;
								}
							}
							fData.CgiGetMatchData(wmd.netBattleFriendId_, team);
							team.name_ = wmd.netBattleFriendName_;
							team.nbRank_ = wmd.netBattleFriend_.nbRank_;
							wmd.ChangeNetBattleState(WorldMapData.NETBATTLESTATE_NORMAL);
						}
						else
						{
							fData.CgiRegistNbDlError(wmd.netBattleFriendId_);
						}
						wmd.isFriendDataUpdate_ = true;
					}
				}
				catch (System.Exception e)
				{
					Log.Info(e);
				}
				finally
				{
					connThread_ = null;
				}
			});
			connThread_.Start();
		}

		// ================================================================ world map helpers (TYPE_WORLDMAP)
		/** Moves the map camera toward wmd; true when it has arrived. */
		private bool Update_wmCameraMove(WorldMapData wmd)
		{
			if (wmParam_ == null)
			{
				wmParam_ = new int[3];
			}
			return wmParam_[1] >= 15;
		}

		/** Shows a newly discovered spot for a while; true when done. */
		private bool Update_wmDiscoverWm(WorldMapData wmd)
		{
			if (wmd != null)
			{
				wmd.new_ = false;
			}
			return wmParam_ == null || wmParam_[1] >= 30;
		}

		private void Update_generalMatch()
		{
			frame_++;
			formMan_.DrawAllForms();
		}

		/** Advances every meter line (SetMeterParam) to the given frame. */
		private void UpdateMeterParam(int frame)
		{
			for (int i = 0; meterParam != null && i < meterParam.Length; i++)
			{
				if (meterParam[i] != null)
				{
					UpdateMeterParam(frame, i);
				}
			}
		}

		private int GetJampH(int height, int time)
		{
			if (height == 0 || time <= 0)
			{
				return 0;
			}
			return -(int)GameUtil.GetParabolaValue((float)height, time, frame_ % (time * 2), true);
		}
	}
}

namespace form
{
	public partial class SubForm
	{
		// ================================================================ drawing helpers
		/** Icon of a kind: 3 item, 5 training, 6 money, 7 research points, 11 trophy, 13 a player's face (index: his
		 *  uid, the prize list 99), else category. */
		public static void Draw_icon(Graphics g, int x, int y, int kind, int index)
		{
			AppData ap = AppData.GetInstance();
			if (kind == 13)
			{
				index = UserData.GetPlayerDataFromUid(index).GetFaceImg();
			}
			ap.DrawSeb(g, x, y, ap.resCom_.seb[138], ap.resCom_.img[DEF_WSIZE_W4], kind * 16 + index);
		}

		public static void Draw_asistGageNum(Graphics g, int x, int y)
		{
			Draw_asistGageNum(g, x, y, UserData.GetInstance().fanParam_[1]);
		}

		public static void Draw_asistGageNum(Graphics g, int x, int y, int gauge)
		{
			AppData ap = AppData.GetInstance();
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawRect(x, y, 51, 10);
			g.SetColor(Graphics.GetColorOfRGB(255, 180, 40));
			g.FillRect(x + 1, y + 1, GameUtil.RateConvert(gauge, 0, 100, 0, 50, true), 9);
			ap.DrawNumImage(g, TYPE_MATCHNEXT, gauge, x + 53, y, 0, 0);
		}

		/** Vertical gradation from colour (r0,g0,b0) at y0 to (r1,g1,b1) at y1. */
		public static void Draw_gradationBack(Graphics g, int x0, int x1, int y0, int y1, int r0, int g0, int b0, int r1, int g1, int b1)
		{
			int h = y1 - y0;
			for (int i = 0; i <= h; i++)
			{
				g.SetColor(Graphics.GetColorOfRGB(GameUtil.RateConvert(i, 0, h, r0, r1, true), GameUtil.RateConvert(i, 0, h, g0, g1, true), GameUtil.RateConvert(i, 0, h, b0, b1, true)));
				g.DrawLine(x0, y0 + i, x1, y0 + i, 1);
			}
		}

		public static void Draw_backBlackAlpha(Graphics g)
		{
			GameView view = GameView.GetInstance();
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, Type_MailContent));
			g.FillRect(0, 0, view.GetGameWidth(), view.GetGameHeight());
		}

		/** The blinking "next" cursor at the bottom right of a window (frame < 0: not yet). */
		private void Draw_btmCursor(Graphics g, int x, int y, int frame)
		{
			if (frame < 0)
			{
				return;
			}
			apdat_.resCom_.seb[63].Draw(g, x, y + (frame % 16) / 8 * 2, apdat_.resCom_.img, -1);
			GameView.AddTouch(2, TouchOption.Create(2));
		}

		private void Draw_btmMsg(Graphics g, string str, int y)
		{
			Draw_btmMsg(g, str, y, true, true);
		}

		/** A button across the bottom of a window; select confirms. */
		private void Draw_btmMsg(Graphics g, string str, int y, bool select, bool on)
		{
			g.SetColor(on ? SC_WINDOW_SELECT : SC_WINDOW_WHITE);
			g.FillRect(40, y, 160, 16);
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawRect(40, y, 160, 16);
			g.DrawString(str, 120, y + 2, Graphics.HCENTER);
			if (select)
			{
				apdat_.resCom_.seb[63].Draw(g, 36, y + 9, apdat_.resCom_.img, -1);
			}
			GameView.AddTouch(g, 3, 40, y, 160, 16, 1048576);
		}

		private void Draw_btmMsg_touch(Graphics g, string str, int x, int y, bool select, bool on, int code)
		{
			Draw_btmMsg_touch(g, str, x, y, select, on ? 1 : 0, SC_WINDOW_BLACK, code, null, 64);
		}

		/** A button centred on x; a tap sends 0x20000|code. */
		private void Draw_btmMsg_touch(Graphics g, string str, int x, int y, bool select, int ev, int color, int code, TouchOption opt, int width)
		{
			int left = x - width / 2;
			g.SetColor(ev != 0 ? SC_WINDOW_SELECT : SC_WINDOW_WHITE);
			g.FillRect(left, y, width, 16);
			g.SetColor(color);
			g.DrawRect(left, y, width, 16);
			g.DrawString(str, x, y + 2, Graphics.HCENTER);
			if (select)
			{
				apdat_.resCom_.seb[63].Draw(g, left - 4, y + 9, apdat_.resCom_.img, -1);
			}
			GameView.AddTouch(g, 11, left, y, width, 16, 0x20000 | code);
		}

		private void Draw_btmMsg_touchOne(Graphics g, string str, int y, bool select, int ev, int color, int code)
		{
			Draw_btmMsg_touch(g, str, 120, y, select, ev, color, code, null, 96);
		}

		private void Draw_dottedLine(Graphics g, int x0, int x1, int y, int color, int len, int space)
		{
			g.SetColor(color);
			for (int x = x0; x < x1; x += len + space)
			{
				g.DrawLine(x, y, System.Math.Min(x + len, x1), y, 1);
			}
		}

		private void Draw_expMeter(Graphics g, PlayerData pd, int x, int y)
		{
			Draw_expMeter(g, x, y, pd.temp_exp, PlayerData.GetNextLvUpExp(pd.temp_lv), pd.temp_lv >= 30);	// as the screens (30, 112) count them up
		}

		private void Draw_expMeter(Graphics g, int x, int y, int exp, int expMax)
		{
			Draw_expMeter(g, x, y, exp, expMax, false);
		}

		private void Draw_expMeter(Graphics g, int x, int y, int exp, int expMax, bool isMax)
		{
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawRect(x, y, 41, 5);
			g.SetColor(Graphics.GetColorOfRGB(80, 200, 255));
			g.FillRect(x + 1, y + 1, isMax ? 40 : GameUtil.RateConvert(exp, 0, System.Math.Max(expMax, 1), 0, 40, true), 4);
		}

		private void Draw_tiredMeter(Graphics g, int x, int y, int rate)
		{
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawRect(x, y, 41, 5);
			g.SetColor(rate >= 70 ? SC_WINDOW_RED : Graphics.GetColorOfRGB(255, 200, 40));
			g.FillRect(x + 1, y + 1, GameUtil.RateConvert(rate, 0, 100, 0, 40, true), 4);
		}

		private void Draw_fanActTargetClip(Graphics g, int x, int y, int img)
		{
			g.DrawImage(apdat_.resCom_.img[243], x, y, 0, img * 32, 48, 32);
		}

		private void Draw_fanActTargetInfo(Graphics g, int x, int y, FanActData fad, bool explain, int h)
		{
			apdat_.DrawBox(g, x, y, x + 220, y + 40 + h);
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString(fad.name_, x + 6, y + 4);
			if (explain)
			{
				TextLayout.Draw(g, fad.explain_, x + 6, y + 20, 208, 20 + h, SC_WINDOW_BLACK, 2, 0);
			}
		}

		private void Draw_maphcipWindow(Graphics g, int x, int y, int w, int h, int sebIndex, int frame, TenantData td)
		{
			apdat_.DrawBox(g, x, y, x + w, y + h);
			apdat_.DrawSeb(g, x + w / 2, y + h - 4, apdat_.resCom_.seb[sebIndex], apdat_.resCom_.img[td.icon_], frame);
		}

		private void Draw_miniChara(Graphics g, int x, int y, int frame, int type, int direct, int index)
		{
			Draw_chara(g, 171 + type, 0, direct, frame, x, y);
		}

		/** The president and his secretary standing at x0/x1 on the line y. */
		private void Draw_miniPresidentAndHisho(Graphics g, int x0, int x1, int y, int frame, int direct0, int direct1, int mode)
		{
			Draw_chara(g, 172, 0, direct0, frame, x0, y);
			Draw_chara(g, 171, 0, direct1, frame, x1, y);
		}

		private void Draw_miniRectWindow(Graphics g, int x, int y, int w, int h, int mode)
		{
			g.SetColor(SC_WINDOW_WHITE);
			g.FillRect(x, y, w, h);
			g.SetColor(mode == 0 ? SC_WINDOW_BLACK : SC_WINDOW_BLUE);
			g.DrawRect(x, y, w, h);
		}

		/** Left/right arrows beside the title bar of a window w x h centred on the screen. */
		private void Draw_titleBarArrow(Graphics g, int w, int h)
		{
			int y = 120 - h / 2 + 7;
			int dx = (frame_ % 16) / 8 * 2;
			apdat_.resCom_.seb[24].DrawFrame(g, 120 - w / 2 + 4 - dx, y, apdat_.resCom_.img, 3, -1);
			apdat_.resCom_.seb[24].DrawFrame(g, 120 + w / 2 - 12 + dx, y, apdat_.resCom_.img, 0, -1);
			GameView.AddTouch(g, 1, 120 - w / 2, y - 4, 24, 20, 65536);
			GameView.AddTouch(g, 1, 120 + w / 2 - 24, y - 4, 24, 20, 262144);
		}

		/** The winner of the world championship (TYPE_YEAR_WORLDMVP). */
		private void Draw_wmWinner(Graphics g)
		{
			if (teamData_ == null)
			{
				return;
			}
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString2(teamData_.name_, 120, 100, Graphics.HCENTER);
		}

		/** A window with a title bar; returns the WNDRET_* rectangle. */
		private int[] DrawWindow2(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag, int titleSize)
		{
			return DrawWindow(g, width, height, title, sideSpace, topSpace, bottomSpace, barArwSpace, flag, 0, -1);	// no page count
		}
	}
}

namespace form
{
	public partial class SubForm
	{
		private const int KEY_LEFT = 65536;
		private const int KEY_UP = 131072;
		private const int KEY_RIGHT = 262144;
		private const int KEY_DOWN = 524288;
		private const int KEY_SELECT = 1048576;
		private const int KEY_SOFT2 = 4194304;

		// ================================================================ Update chain
		public override bool Update()
		{
			err_method = "update()";
			frame_++;
			frame2_++;
			if (connThread_ != null)
			{
				return false;	// the friend server is being asked (SetConnThread): the screen waits for it
			}
			if (type_ == Type_Mail)
			{
				return Update_mail();
			}
			return Update1();
		}

		private int mailTouch_ = -1;

		/** the mailbox (DrawMail): the cursor, back, and the answer to "take the attachment" (MailsDataGet, shown
		 *  by Draw's spinner while -1). The draw acts on select (open a mail, take/delete, back). */
		private bool Update_mail()
		{
			if (MailManager.MailsDataGet == -1)
			{
				return true;
			}
			System.Collections.Generic.List<Mail> list = Globals.Instance.MMailManager.InBoxMailList;
			if (MailManager.MailsDataGet == 1)
			{
				// the items of the answer (ids as AboutAffix names them): 101 coins; 100 medals have no holder in the game
				// (left untaken); any other id, the item of item.txt with that id
				MailManager.MailsDataGet = 0;
				Globals.Instance.MMailManager.RemoveInBoxMail(MailManager.GetMailID);	// taken with deleteAfter: the server deleted it
				string msg = string.Empty;
				foreach (MailManager.PlayerMailGoods goods in MailManager.MailsData)
				{
					ItemData item = System.Array.Find(apdat_.itemData_, x => x.id_ == goods.goodsID);
					if (goods.goodsID == 101)
					{
						apdat_.AddCoin(goods.goodsNum, 0);
						msg += (msg.Length > 0 ? "<br>" : "") + LT("コイン<0>枚ゲット!!", goods.goodsNum);
					}
					else if (goods.goodsID != 100 && item != null)
					{
						item.AddItem(goods.goodsNum);
						msg += (msg.Length > 0 ? "<br>" : "") + LT("ｱｲﾃﾑ「<0>」を<1>個ゲット!!", item.name_ + "\t" + goods.goodsNum);
					}
				}
				MailManager.MailsData.Clear();
				select_ = AppData.Clamp(select_, 0, System.Math.Max(0, list.Count - 1));
				if (msg.Length > 0)
				{
					return Push(MakeEvent(msg, string.Empty));
				}
			}
			else if (MailManager.MailsDataGet == 2)
			{
				MailManager.MailsDataGet = 0;
				return Push(MakeDialog("附件领取失败"));
			}
			int t = GetTouchValue(KEY_UP, 0);		// touch areas 0x20000 | index (DrawMail)
			if (t != mailTouch_)
			{
				mailTouch_ = t;
				if (t >= 0)
				{
					select_ = t;
				}
			}
			if (view_id == view_MailList)
			{
				int n = list.Count;
				if (n > 0 && canvas_.CheckKeyRepeat(KEY_UP))
				{
					select_ = (select_ - 1 + n) % n;
				}
				if (n > 0 && canvas_.CheckKeyRepeat(KEY_DOWN))
				{
					select_ = (select_ + 1) % n;
				}
				select_ = AppData.Clamp(select_, 0, System.Math.Max(0, n - 1));
				scrollValue_ = AppData.Clamp(scrollValue_, System.Math.Max(0, select_ - 3), select_);
				if (IsBack())
				{
					return Pop();
				}
			}
			else
			{
				if (canvas_.CheckKeyRepeat(KEY_LEFT) || canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = 1 - select_;
				}
				if (IsBack())
				{
					view_id = view_MailList;
					select_ = System.Math.Max(0, list.IndexOf(mail_clicked));
				}
			}
			return true;
		}

		/** Back (soft key 2 or its label) was pressed. */
		private bool IsBack()
		{
			return apdat_.IsPushSoftLabel(2) || canvas_.CheckKeyPulse(KEY_SOFT2);
		}

		/** types 0-24: talk, dialogs, menus, manual, save, formation and members. */
		private bool Update1()
		{
			if (type_ == TYPE_TALK || type_ == TYPE_NEWS || type_ == 10 || type_ == 19 || type_ == 20)
			{
				formMan_.DrawAllForms();
				if (wait_ > 0)
				{
					wait_--;
					return true;
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT) || IsBack())
				{
					if (ary1 != null && page_ + 1 < ary1.Size())
					{
						page_++;
						frame_ = 0;
						textLay_.SetText((string)ary1.ElementAt(page_));
						textLay_.Flush();
						return true;
					}
					return Pop();
				}
			}
			else if (type_ == TYPE_DIALOG)
			{
				formMan_.DrawAllForms();
				int n = btnStrs_ == null ? 0 : btnStrs_.Length;
				if (n >= 2)
				{
					if (canvas_.CheckKeyRepeat(KEY_LEFT))
					{
						select_ = (select_ - 1 + n) % n;
					}
					if (canvas_.CheckKeyRepeat(KEY_RIGHT))
					{
						select_ = (select_ + 1) % n;
					}
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT))
				{
					result_ = n == 0 ? 0 : select_;
					Pop();
					return value1_ == 1 && result_ == 0 ? Push(new BillingForm(BillingForm.TYPE_COIN)) : true;
				}
				if (IsBack())
				{
					result_ = n == 0 ? 0 : n - 1;
					return Pop();
				}
			}
			else if (IsMenu())
			{
				if (type_ == 8 && apdat_.sysSave_.ints[74] == 0 && java.lang.StringEx.Length(apdat_.sysSave_.strs[16]) > 0)
				{
					// the game's data was just sent (データ引き継ぎ, Update_migration): it can't be played here any more;
					// the title shows its code until it is received or the migration is cancelled
					return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
				}
				int[] menu = FrameMenu();
				if (menu != null)
				{
					return SelectMenu(menu[0]);
				}
			}
			else if (type_ == 11)
			{
				int num = apdat_.manualTexts_.Length;
				int old = page_;
				if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					page_ = (page_ - 1 + num) % num;
				}
				if (canvas_.CheckKeyRepeat(KEY_RIGHT) || canvas_.CheckKeyPulse(KEY_SELECT))
				{
					page_ = (page_ + 1) % num;
				}
				if (old != page_)
				{
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == 12)
			{
				formMan_.DrawAllForms();
				if (value1_ == 0 && frame_ >= 2)
				{
					apdat_.SetSavePlace();		// 1 in a match (SoccerForm.Init set isSoccerForm_): Continue resumes it
					apdat_.SaveGame();
					value1_ = 1;
					InitDialog(LT("セーブしました"), null);
				}
				else if (value1_ == 1 && (canvas_.CheckKeyPulse(KEY_SELECT) || IsBack()))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_WAIT)
			{
				formMan_.DrawAllForms();
				if (frame_ >= value1_)
				{
					return Pop();
				}
			}
			else if (type_ == 15)
			{
				Update_clearPoint();
			}
			else if (type_ == 21)
			{
				int num = udat_.editTest_formation.Size();
				if (num > 0)
				{
					if (canvas_.CheckKeyRepeat(KEY_UP))
					{
						udat_.et_cur[1] = (udat_.et_cur[1] - 1 + num) % num;
					}
					if (canvas_.CheckKeyRepeat(KEY_DOWN))
					{
						udat_.et_cur[1] = (udat_.et_cur[1] + 1) % num;
					}
					if (canvas_.CheckKeyPulse(KEY_SELECT))
					{
						FormationData fd = (FormationData)udat_.editTest_formation.ElementAt(udat_.et_cur[1]);
						udat_.selectFormationId_ = fd.id_;
						udat_.SetEditForPos(false);
						FormationData.UpdateStamemRole();		// the eleven take the new formation's roles
						return Pop();
					}
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == 22 || type_ == 23)
			{
				if (type_ == 22 && subForm_ != null)
				{
					// back from a swap (23): the list in the squad's new order
					subForm_ = null;
					ary1 = new Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
					}
				}
				int num = ary1.Size();
				if (num > 0)
				{
					if (canvas_.CheckKeyRepeat(KEY_UP))
					{
						select_ = (select_ - 1 + num) % num;
					}
					if (canvas_.CheckKeyRepeat(KEY_DOWN))
					{
						select_ = (select_ + 1) % num;
					}
					scrollValue_ = AppData.Clamp(scrollValue_, System.Math.Max(0, select_ - 7), select_);
					if (canvas_.CheckKeyPulse(KEY_SELECT))
					{
						PlayerData p = (PlayerData)ary1.ElementAt(select_);
						if (type_ == 22)
						{
							SubForm sf = new SubForm(24);
							sf.playerData_ = p;
							return Push(sf);
						}
						int a = udat_.memberPDataist_.IndexOf(playerData_);
						int b = udat_.memberPDataist_.IndexOf(p);
						if (a != -1 && b != -1)
						{
							udat_.memberPDataist_.SetElementAt(p, a);
							udat_.memberPDataist_.SetElementAt(playerData_, b);
							FormationData.UpdateStamemRole();
						}
						return Pop();
					}
					if (type_ == 22 && apdat_.IsPushSoftLabel(14))
					{
						// 変更: the chosen player changes places with a bench player (SubForm 23 lists them)
						subForm_ = new SubForm(23);
						subForm_.playerData_ = (PlayerData)ary1.ElementAt(select_);
						return Push(subForm_);
					}
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == 24)
			{
				int num = ary1.Size();
				if (num > 0)
				{
					if (canvas_.CheckKeyRepeat(KEY_LEFT))
					{
						page_ = (page_ - 1 + num) % num;
					}
					if (canvas_.CheckKeyRepeat(KEY_RIGHT))
					{
						page_ = (page_ + 1) % num;
					}
					page_ = AppData.Clamp(page_, 0, num - 1);
					playerData_ = (PlayerData)ary1.ElementAt(page_);
					if (canvas_.CheckKeyPulse(KEY_SELECT))
					{
						SubForm sf = new SubForm(25);
						sf.playerData_ = playerData_;
						return Push(sf);
					}
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else if (type_ <= 24)
			{
				if (canvas_.CheckKeyPulse(KEY_SELECT) || IsBack())
				{
					return Pop();
				}
			}
			else
			{
				return Update1_1();
			}
			return true;
		}

		/** TYPE_USER_SEND, the inquiry form (drawn by SubForm.Draw5_2.cs): rows value1_ 0 name, 1 inquiry, 2 send;
		 *  the name and the text come through the text panel; 送信 with a name hands them to the mailer (processStep_ 1 while th_ runs). */
		private bool Update_userSend()
		{
			if (processStep_ == 1)
			{
				if (th_ != null) return true;
				Pop();
				return Push(MakeDialog(LT("お問合せを送信しました")));
			}
			if (canvas_.CheckKeyRepeat(KEY_UP))
			{
				value1_ = (value1_ - 1 + 3) % 3;
			}
			if (canvas_.CheckKeyRepeat(KEY_DOWN))
			{
				value1_ = (value1_ + 1) % 3;
			}
			if (canvas_.CheckKeyPulse(KEY_SELECT) && value1_ == 0)
			{
				new panel.MainPanel(LT("お名前"), sendName_, 16).Show(canvas_, delegate (string text) { if (text != null) sendName_ = text; });
			}
			else if (canvas_.CheckKeyPulse(KEY_SELECT) && value1_ == 1)
			{
				new panel.MainPanel(LT("お問合せ内容"), sendAsk_, 200).Show(canvas_, delegate (string text)
				{
					if (text == null) return;
					sendAsk_ = text;
					textLay_ = new TextLayout();
					textLay_.SetSize(190, 64);
					textLay_.SetLineSpace(4);
					textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
					textLay_.SetText(sendAsk_);
					textLay_.Flush();
				});
			}
			else if (canvas_.CheckKeyPulse(KEY_SELECT) && value1_ == 2 && sendName_.Length > 0)
			{
				processStep_ = 1;
				th_ = new JThread(delegate () { native.AppPlugin.LaunchMailer(LT("お問合せ") + " " + sendName_, sendAsk_); th_ = null; });
				th_.Start();
			}
			else if (IsBack())
			{
				return Pop();
			}
			return true;
		}

		/** What a menu entry opens (menu ids as MENU_STR). */
		private bool SelectMenu(int menuId)
		{
			int next = -1;
			switch (menuId)
			{
			case 0: next = TYPE_WORLDMAP_LEAGUESELECT; break;		// the league select opens the world map (SubForm 100 needs leagueData_)
			case 1: next = 4; break;
			case 2: next = 5; break;
			case 3: next = 18; break;
			case 4: next = 7; break;
			case 5: next = TYPE_SHOPPING_TOP; break;
			case 6: next = 8; break;
			case 7: next = Type_Mail; break;
			case 8: next = TYPE_MARKET_NOTES; break;
			case 10: next = 12; break;
			case 11: next = 11; break;
			case 12: next = TYPE_TRAINING_TOP; break;
			case 13: next = 29; break;
			case 14: next = TYPE_SUPERVISOR_DATA; break;
			case 15: next = TYPE_TRADE_TOP; break;
			case 16: next = TYPE_FAN_FANACT; break;
			case 17: next = TYPE_SPONSOR_TOP; break;
			case 18: next = TYPE_TENANT_STRENGTH; break;
			case 19: next = TYPE_TEAM_INFO; break;
			case 20: next = TYPE_LEAGUEINFO; break;
			case 21: next = 90; break;
			case 22: next = TYPE_INCOME; break;
			case 23: next = TYPE_LINEUP; break;
			case 24: next = TYPE_USER_SEND; break;
			case 26: next = TYPE_REVIEW; break;
			case 27: next = 22; break;
			case 28: next = 21; break;
			case 31: next = TYPE_MIGRATION; break;
			}
			if (next == -1)
			{
				return true;
			}
			SubForm sf = new SubForm(next);
			if (next == 29)
			{
				sf.playerData_ = udat_.GetCaptainData();
			}
			if (next == TYPE_REVIEW)
			{
				sf.dialog_ = MakeDialog(LT("このアプリのレビューを<br>書きますか"), BUTTONSTR_HAI_IIE, 0);
				Push(sf);
				return Push(sf.dialog_);
			}
			return Push(sf);
		}

		/** types 83-95: new game, income, fades, history, bonus, reports, shop. */
		private bool Update3()
		{
			if (type_ == TYPE_NEWGAME2)
			{
				// page 0 rows (_draw4_2): 0 team name, 1 short name, 2 uniform, 3 captain (NEWGAME_CREATE),
				// 4 apply ("加盟申請する"; hard/normal when sysSave_.ints[13] == 1); page 1 the send-off, select confirms
				if (page_ == 0)
				{
					if (canvas_.CheckKeyRepeat(KEY_UP))
					{
						select_ = (select_ - 1 + 5) % 5;
					}
					if (canvas_.CheckKeyRepeat(KEY_DOWN))
					{
						select_ = (select_ + 1) % 5;
					}
					if (select_ == 4 && apdat_.sysSave_.ints[13] == 1 && (canvas_.CheckKeyRepeat(KEY_LEFT) || canvas_.CheckKeyRepeat(KEY_RIGHT)))
					{
						value2_ = 1 - value2_;
					}
					else if (select_ == 2 && canvas_.CheckKeyRepeat(KEY_LEFT))
					{
						udat_.selectUniform_ = (udat_.selectUniform_ - 1 + UNIFORM_NAME.Length) % UNIFORM_NAME.Length;
					}
					else if (select_ == 2 && canvas_.CheckKeyRepeat(KEY_RIGHT))
					{
						udat_.selectUniform_ = (udat_.selectUniform_ + 1) % UNIFORM_NAME.Length;
					}
					if (canvas_.CheckKeyPulse(KEY_SELECT))
					{
						TeamData tDat = apdat_.tData_[0];
						if (select_ == 0)
						{
							new panel.MainPanel(LT("チームの名前"), tDat.name_, 8).Show(canvas_, delegate (string text) { if (text != null && text.Length > 0) tDat.name_ = text; });
						}
						else if (select_ == 1)
						{
							new panel.MainPanel(LT("短縮名(4文字)"), tDat.name2_, 4).Show(canvas_, delegate (string text) { if (text != null && text.Length > 0) tDat.name2_ = text; });
						}
						else if (select_ == 3)
						{
							SubForm sf = new SubForm(TYPE_NEWGAME_CREATE);
							sf.playerData_ = udat_.GetCaptainData();
							return Push(sf);
						}
						else if (select_ == 4)
						{
							page_ = 1;
							frame_ = 0;
						}
					}
					else if (IsBack())
					{
						result_ = -1;
						return Pop();
					}
				}
				else if (canvas_.CheckKeyPulse(KEY_SELECT))
				{
					result_ = value2_;
					return Pop();
				}
				else if (IsBack())
				{
					page_ = 0;
				}
			}
			else if (type_ == TYPE_NEWGAME_CREATE)
			{
				// rows (_draw4_2): 0 face, 1 family name, 2 given name, 3 position, 4-9 the points added to each
				// parameter (30 to share out; none when the finished game's character carries over), 10 create
				PlayerData pDat = playerData_;
				bool carry = apdat_.sysSave_.ints[13] > 0 && apdat_.frmTitle_.isContinueData_;
				int[] up = apdat_.frmTitle_.createPlayerUpParam;
				if (canvas_.CheckKeyRepeat(KEY_UP))
				{
					select_ = (select_ - 1 + 11) % 11;
				}
				if (canvas_.CheckKeyRepeat(KEY_DOWN))
				{
					select_ = (select_ + 1) % 11;
				}
				int d = canvas_.CheckKeyRepeat(KEY_LEFT) ? -1 : (canvas_.CheckKeyRepeat(KEY_RIGHT) ? 1 : 0);
				if (d != 0 && select_ == 0)
				{
					int no = 0;
					for (int j = 0; j < FACE_IMG.Length; j++)
					{
						if (pDat.faceImg_ == FACE_IMG[j])
						{
							no = j;
						}
					}
					pDat.faceImg_ = FACE_IMG[(no + d + FACE_IMG.Length) % FACE_IMG.Length];
				}
				else if (d != 0 && select_ == 3)
				{
					value1_ = (value1_ + d + 4) % 4;
					apdat_.frmTitle_.createPlayerSuitablePosition_ = value1_;
				}
				else if (d != 0 && select_ >= 4 && select_ < 10 && !carry)
				{
					int total = 0;
					for (int i = 0; i < up.Length; i++)
					{
						total += up[i];
					}
					if (d < 0 && up[select_ - 4] > 0 || d > 0 && total < 30)
					{
						up[select_ - 4] += d;
					}
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT))
				{
					if (select_ == 1)
					{
						new panel.MainPanel(LT("姓"), pDat.GetName1(), 5).Show(canvas_, delegate (string text) { if (text != null && text.Length > 0) pDat.SetName1(text); });
					}
					else if (select_ == 2)
					{
						new panel.MainPanel(LT("名"), pDat.GetName2(), 5).Show(canvas_, delegate (string text) { if (text != null && text.Length > 0) pDat.SetName2(text); });
					}
					else if (select_ == 10)
					{
						result_ = 0;
						return Pop();
					}
				}
				else if (IsBack())
				{
					result_ = -1;
					return Pop();
				}
			}
			else if (type_ == TYPE_INCOME)
			{
				if (canvas_.CheckKeyRepeat(KEY_LEFT) || canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					page_ = 1 - page_;
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT) || IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_FADE_OUT2 || type_ == TYPE_FADE_IN2)
			{
				formMan_.DrawAllForms();
				if (frame_ > FADE_TIME_V)
				{
					return Pop();
				}
			}
			else if (type_ == 90)
			{
				int num = ary1.Size();
				if (num > 0)
				{
					if (canvas_.CheckKeyRepeat(KEY_UP))
					{
						select_ = (select_ - 1 + num) % num;
					}
					if (canvas_.CheckKeyRepeat(KEY_DOWN))
					{
						select_ = (select_ + 1) % num;
					}
					if (canvas_.CheckKeyRepeat(KEY_LEFT))
					{
						select_ = System.Math.Max(select_ - 18, 0);
					}
					if (canvas_.CheckKeyRepeat(KEY_RIGHT))
					{
						select_ = System.Math.Min(select_ + 18, num - 1);
					}
					page_ = select_ / 18;
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == 91)
			{
				// the play-time bonus (coins: value1_): the fade (page 0), the window (1), the coins (2, 3), then
				// 受け取る (select_ 0) / また次回 (1, the count stays for the next time) on page 4
				formMan_.DrawAllForms();
				if (page_ < 4)
				{
					bool skip = canvas_.CheckKeyPulse(KEY_SELECT);
					if (skip || frame_ >= new int[] { 25, STATUSBONUS_ANIME_P1[2], 10, 13 }[page_])
					{
						page_ = skip ? 4 : page_ + 1;
						frame_ = 0;
					}
					return true;
				}
				int t = GetTouchValue(KEY_UP, 0);		// the buttons' touch areas 0x20000 | select_
				if (t >= 0)
				{
					select_ = t;
				}
				if (canvas_.CheckKeyRepeat(KEY_LEFT) || canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = 1 - select_;
					SetTouchValue(KEY_UP, select_);
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT) && select_ == 0)
				{
					apdat_.AddCoin(value1_, 0);
					apdat_.sysSave_.ints[11] = 0;
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT) || IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_REPORT || type_ == TYPE_GET_INJURY)
			{
				formMan_.DrawAllForms();
				if (canvas_.CheckKeyPulse(KEY_SELECT) || IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_SHOPPING_TOP)
			{
				formMan_.DrawAllForms();
				Vector shops = GetShopTopList();
				int num = shops.Size();
				if (canvas_.CheckKeyRepeat(KEY_UP))
				{
					select_ = (select_ - 1 + num) % num;
				}
				if (canvas_.CheckKeyRepeat(KEY_DOWN))
				{
					select_ = (select_ + 1) % num;
				}
				if (canvas_.CheckKeyPulse(KEY_SELECT))
				{
					int shop = (int)shops.ElementAt(select_);
					if (shop == 0)
					{
						return Push(new SubForm(TYPE_SHOPPING_ITEMSELECT));
					}
					if (shop == 1)
					{
						shopping_top = true;
						return Push(new BillingForm(BillingForm.TYPE_COIN));
					}
					return Push(new SubForm(TYPE_LUCKYTARGET));
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_SHOPPING_ITEMSELECT)
			{
				if (dialog_ != null)
				{
					int res = dialog_.result_;
					dialog_ = null;
					if (res == 0)
					{
						ItemData id = (ItemData)ary1.ElementAt(select_);
						if (apdat_.ChPayMoney(id.price_))
						{
							apdat_.SubMoney(id.price_, 4);
							id.AddItem(1);
							id.buyNum_++;
							id.restNum_--;
							SetShopBuyElement();
							select_ = AppData.Clamp(select_, 0, System.Math.Max(ary1.Size() - 1, 0));
							Push(MakeDialog(LT("<0>を購入しました", id.name_)));
						}
						else
						{
							Push(MakeDialog(LT("お金が足りません")));
						}
					}
					return true;
				}
				int num = ary1.Size();
				if (num > 0)
				{
					if (canvas_.CheckKeyRepeat(KEY_UP))
					{
						select_ = (select_ - 1 + num) % num;
					}
					if (canvas_.CheckKeyRepeat(KEY_DOWN))
					{
						select_ = (select_ + 1) % num;
					}
					scrollValue_ = AppData.Clamp(scrollValue_, System.Math.Max(0, select_ - 5), select_);
					if (canvas_.CheckKeyPulse(KEY_SELECT))
					{
						ItemData id = (ItemData)ary1.ElementAt(select_);
						dialog_ = MakeDialog(LT("<0>を<br><1>で購入しますか", id.name_ + "\t" + YEN("", id.price_)), BUTTONSTR_HAI_IIE, 0);
						return Push(dialog_);
					}
				}
				if (IsBack())
				{
					return Pop();
				}
			}
			else
			{
				return Update3_1();
			}
			return true;
		}
	}
}

namespace form
{
	public partial class SubForm
	{
		// ================================================================ Draw chain
		/** types 0-23 */
		private void _draw(Graphics g)
		{
			if (type_ == TYPE_TALK || type_ == TYPE_NEWS || type_ == 10 || type_ == 19 || type_ == 20)
			{
				int y = 150;
				apdat_.DrawBox(g, 12, y, 227, y + 72);
				g.SetColor(SC_WINDOW_BLUE);
				if (type_ == TYPE_NEWS && sendName_ != null)
				{
					g.DrawString(sendName_, 20, y + 4);
				}
				else if (humanCharaType_ == 1 && humanCharaIndex_ != -1)
				{
					PlayerData pd = UserData.GetPlayerDataFromUid(humanCharaIndex_);
					if (pd != null)
					{
						g.DrawString(pd.GetFullName(), 20, y + 4);
					}
				}
				if (textLay_ != null)
				{
					textLay_.Draw(g, 20f, (float)(y + 20));
				}
				Draw_btmCursor(g, 213, y + 60, wait_ > 0 ? -1 : frame_);
				GameView.AddTouch(g, 3, 0, 0, 240, 240, KEY_SELECT);
			}
			else if (type_ == TYPE_DIALOG || type_ == 12)
			{
				int h = 60 + (textLay_ == null ? 0 : textLay_.GetHeight());
				int top = 120 - h / 2;
				apdat_.DrawBox(g, 24, top, 215, top + h);
				if (textLay_ != null)
				{
					textLay_.Draw(g, 30f, (float)(top + 12));	// the 180-wide box of InitDialog: its lines centred on 120
				}
				if (type_ == 12 && value1_ == 0)
				{
					return;
				}
				int n = btnStrs_ == null || btnStrs_.Length == 0 ? 1 : btnStrs_.Length;
				for (int i = 0; i < n; i++)
				{
					string s = btnStrs_ == null || btnStrs_.Length == 0 ? "OK" : btnStrs_[i];
					int w = 160 / n;
					int bx = 40 + w * i;
					int by = top + h - 24;
					g.SetColor(i == select_ || n == 1 ? SC_WINDOW_SELECT : SC_WINDOW_WHITE);
					g.FillRect(bx + 2, by, w - 4, 16);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawRect(bx + 2, by, w - 4, 16);
					g.DrawString(s, bx + w / 2, by + 2, Graphics.HCENTER);
					GameView.AddTouch(g, 3, bx + 2, by, w - 4, 16, 0x20000 | i);
				}
			}
			else if (IsMenu())
			{
				if (type_ == 2)
				{
					DrawMenu_btmInfo(g);
				}
				DrawMenu(g, type_ == 2 ? 0 : (type_ == 3 ? 1 : 2));
			}
			else if (type_ == 11)
			{
				int num = apdat_.manualTexts_.Length;
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, LT("マニュアル") + " " + (page_ + 1) + "/" + num);
				Draw_titleBarArrow(g, 228, DEF_WSIZE_H1);
				textLay_.Draw(g, (float)(120 - (Jp() ? 146 : 186) / 2), 50f);
			}
			else if (type_ == TYPE_WAIT)
			{
			}
			else if (type_ == 15)
			{
				apdat_.DrawWindow(g, 228, 176, 0, LT("クリアポイント"));
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("今回"), 40, 90);
				g.DrawString(AppData.CommaSeparate(clearPoint_score), 200, 90, Graphics.RIGHT);
				g.DrawString(LT("ハイスコア"), 40, 120);
				g.DrawString(AppData.CommaSeparate(clearPoint_highScore), 200, 120, Graphics.RIGHT);
			}
			else if (type_ == 21)
			{
				int num = udat_.editTest_formation.Size();
				apdat_.DrawWindow(g, 200, 176, 0, LT("フォーメーション"));
				for (int i = 0; i < num && i < 8; i++)
				{
					int k = (udat_.et_cur[1] / 8) * 8 + i;
					if (k >= num)
					{
						break;
					}
					FormationData fd = (FormationData)udat_.editTest_formation.ElementAt(k);
					int y = 56 + 18 * i;
					g.SetColor(k == udat_.et_cur[1] ? SC_WINDOW_RED : SC_WINDOW_BLACK);
					g.DrawString(fd.name_, 40, y);
					if (fd.id_ == udat_.selectFormationId_)
					{
						g.DrawString(LT("使用中"), 200, y, Graphics.RIGHT);
					}
					GameView.AddTouch(g, 3, 30, y - 2, 180, 18, KEY_SELECT);
				}
			}
			else if (type_ == 22 || type_ == 23 || type_ == TYPE_TRAINING_P)
			{
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, type_ == 22 ? LT("選手一覧") : type_ == 23 ? LT("入れ替える選手") : LT("練習する選手"));
				for (int i = 0; i < 8; i++)
				{
					int k = scrollValue_ + i;
					if (k >= ary1.Size())
					{
						break;
					}
					PlayerData p = (PlayerData)ary1.ElementAt(k);
					int y = 50 + 19 * i;
					if (k == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(16, y - 2, 208, 18);
					}
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(p.GetFullName(), 22, y);
					int order = udat_.memberPDataist_.IndexOf(p);		// the eleven by their role, then the bench
					if (type_ != TYPE_TRAINING_P) g.DrawString(order >= 0 && order < 11 ? Team.ROLE_NAME[AppData.Clamp(p.role_, 0, Team.ROLE_NAME.Length - 1)] : LT("控え"), 150, y, Graphics.RIGHT);
					// the training's player list: soft key 8 switches between the level and the experience and tiredness
					g.DrawString(type_ == TYPE_TRAINING_P && value1_ == 1 ? LT("経験") + p.exp_ + " " + LT("疲労") + p.GetTired() : "Lv" + p.lv_, 218, y, Graphics.RIGHT);
				}
				apdat_.DrawVerticalScroll2(g, 229, 50, 3, 152, scrollValue_, ary1.Size() - 1, 8);
			}
			else if (type_ <= 23)
			{
			}
			else
			{
				_draw1_1(g);
			}
		}

		/** types 92-95: report, injury, shop. */
		private void _draw4_3(Graphics g)
		{
			if (type_ == TYPE_REPORT || type_ == TYPE_GET_INJURY)
			{
				string title = type_ == TYPE_REPORT ? (reportId_ >= 0 && reportId_ < REPORT_NAME.Length ? REPORT_NAME[reportId_] : LT("報告")) : LT("ケガ人発生");
				apdat_.DrawWindow(g, 200, 120, 0, title);
				g.SetColor(SC_WINDOW_BLACK);
				if (type_ == TYPE_GET_INJURY && playerData_ != null)
				{
					g.DrawString2(LT("<0>がケガをしました", playerData_.GetFullName()), 120, 110, Graphics.HCENTER);
				}
				else if (type_ == TYPE_REPORT && trainingData_ != null)
				{
					g.DrawString2(trainingData_.name_, 120, 110, Graphics.HCENTER);
				}
				Draw_btmCursor(g, 206, 160, frame_ - 10);
			}
			else if (type_ == TYPE_SHOPPING_TOP)
			{
				Vector shops = GetShopTopList();
				apdat_.DrawWindow(g, 160, 100, 0, SHOP_NAME[0]);
				for (int i = 0; i < shops.Size(); i++)
				{
					int y = 100 + 22 * i;
					g.SetColor(i == select_ ? SC_WINDOW_RED : SC_WINDOW_BLACK);
					g.DrawString(SHOP_NAME[SHOP_TOP[(int)shops.ElementAt(i)][1]], 120, y, Graphics.HCENTER);
					GameView.AddTouch(g, 3, 50, y - 3, 140, 20, KEY_SELECT);
				}
			}
			else if (type_ == TYPE_SHOPPING_ITEMSELECT)
			{
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, SHOP_NAME[2]);
				for (int i = 0; i < 6; i++)
				{
					int k = scrollValue_ + i;
					if (k >= ary1.Size())
					{
						break;
					}
					ItemData id = (ItemData)ary1.ElementAt(k);
					int y = 50 + 26 * i;
					if (k == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(16, y - 2, 208, 24);
					}
					g.SetColor(id.isSale_ ? SC_WINDOW_RED : SC_WINDOW_BLACK);
					g.DrawString(id.name_, 22, y);
					g.DrawString(YEN("", id.price_), 218, y + 10, Graphics.RIGHT);
					g.SetColor(SC_WINDOW_GRAY);
					g.DrawString(LT("所持<0>", id.haveNum_), 22, y + 10);
				}
				apdat_.DrawVerticalScroll2(g, 229, 50, 3, 152, scrollValue_, ary1.Size() - 1, 6);
			}
			else if (type_ == Type_Mail)
			{
				DrawMail(g);
			}
			else
			{
				_draw4_4(g);
			}
		}
	}
}
