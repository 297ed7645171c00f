// game.UserData: the career model (singleton): squad, league/cup progress, results, money records, research
// points, sponsors, fans, scouting, training ground, event flags, the match objects (gm_, teams_, ball_) and
// the small draw helpers the screens share. Saved whole by Serialize (save_.bins[19], AppData._saveGame);
// Deserialize reads it back in the same order.
// Values marked "guess" are not fixed by any use in src/; the rest follow their uses (file:line in comments).
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using java.io;
using java.lang;
using java.util;
using data;
using main;
using form;

namespace game
{
public class UserData
{
	// ================================================================
	// match constants (Ball.cs, Camera.cs, SoccerForm)
	// ================================================================
	public const int TEAM_NONE = -1;		// Ball.cs:1324 SetBallTeam(TEAM_NONE): nobody has the ball
	public const int TEAM_G2 = 0;			// the home side (player's club)
	public const int TEAM_G1 = 1;			// Ball.cs:1968 teams_[TEAM_G1 - team_id_]: the other side
	public const int TEAM_MYGK_ID = 0;		// players_[0] is the keeper (PlayerData.SetGameParamData: pId 0 = GK)
	public const int TEAM_MYP_ID = 10;		// guess: the user's own player slot

	// gm_.state_ (Camera.cs:444 goal = 8, SoccerForm.Draw.cs:665 PK kicker = 12, DebugForm 9 = stadium, 10 = card)
	public const int GAMESTATE_PLAY = 0;
	public const int GAMESTATE_KICKOFF_0 = 1;
	public const int GAMESTATE_KICKOFF_1 = 2;
	public const int GAMESTATE_THROWIN = 3;
	public const int GAMESTATE_GOALKICK = 4;
	public const int GAMESTATE_CORNERKICK = 5;
	public const int GAMESTATE_GOAL = 8;
	public const int GAMESTATE_PKB_START_0 = 11;
	public const int GAMESTATE_PKB_START_1 = 12;
	public const int GAMESTATE_PKB_BREAK = 13;
	public const int GAMESTATE_PKB_RESULT = 14;

	// gm_.pkbPhase_ during a shoot-out kick (guess: 0 is "ready")
	public const int PKBPHASE_PK1_SHOOT = 1;
	public const int PKBPHASE_PK1_GOAL = 2;
	public const int PKBPHASE_PK1_WAIT = 3;

	public const int WEATHER_FINE = 0;
	public const int WEATHER_RAIN = 1;		// SoccerForm.Stadium.cs:571 weather_ == 1 draws rain
	public const int WEATHER_SNOW = 2;
	public const int GROUND_TURF = 0;
	public const int GROUND_SOIL = 1;

	// ================================================================
	// training ground (TArea.cs:373: modes 0-3 and 6-9 have coats, 4 spans the whole block, 5 has none;
	// AppData draw: mode 1 = quick training with one counted ball (SAKAMOTO), mode 0 uses trainingId_[4] (70_30))
	// ================================================================
	public const int TAREA_MODE_70_30 = 0;
	public const int TAREA_MODE_SAKAMOTO = 1;
	public const int TAREA_MODE_DRIBBLE = 2;
	public const int TAREA_MODE_SHUFFLE_DRIBBLE = 3;
	public const int TAREA_MODE_RUNNIN_SHOOT = 4;
	public const int TAREA_MODE_REST = 5;
	public const int TAREA_MODE_LADDER = 6;
	public const int TAREA_MODE_HURDLE = 7;
	public const int TAREA_MODE_SHOOT_RANDOM = 8;
	public const int TAREA_MODE_SHOOT_RANDOM_FK = 9;
	public static readonly int[] GROUPAREA_NUM = new int[] { 2, 1, 2, 1, 1, 1, 2, 2, 1, 1 };
	public static readonly bool[] GROUPAREA_DIV_TATE = new bool[] { true, false, true, false, false, false, true, true, false, false };
	public const int TAREA_ROOT_MAX = 2;
	public const int TAREA_AREA_NUM = 4;		// per root: 0 = to the facilities, 1-2 = first block, 3 = second block (TArea.cs:352)
	public const int TBALL_NUM = 12;
	public const int TAREA_EXP_BONUS = 5;
	public const int GROUP_MEMBER_MAX = 4;		// players in one training group (guess: the 4 lanes of dribble and hurdles)
	// balls a group's player takes, per mode: lifting (70_30), dribble and shots one each (TGroupArea.GetBall);
	// SAKAMOTO's two players pass one ball (TBall.SetPassDataTraining); running, shuffle, ladder and hurdles none
	public static readonly int[] TAREA_PLAYER_BALL = new int[] { 1, 0, 1, 0, 0, 0, 0, 0, 1, 1 };

	// collision boxes {offset x, offset z, w, h}: [0] a player, [1] a goal/target; reg 0 body, 1 feet, 2 ball, 3 goal
	public static readonly int[][][] COLLISION_DATA = new int[][][] {
		new int[][] { new int[] { -6, 3, 12, 6 }, new int[] { -4, 2, 8, 4 }, new int[] { -3, 3, 6, 6 }, new int[] { -10, 4, 20, 8 } },
		new int[][] { new int[] { -16, 6, 32, 12 }, new int[] { -12, 4, 24, 8 }, new int[] { -20, 8, 40, 16 }, new int[] { -24, 8, 48, 16 } },
	};
	// screen-space outlines of the boxes above (debug drawing, AppData: COLLISION_SPOS[2])
	public static readonly int[][][] COLLISION_SPOS = new int[][][] {
		new int[][] { new int[] { -6, 0 }, new int[] { 6, 0 }, new int[] { 6, 6 }, new int[] { -6, 6 } },
		new int[][] { new int[] { -4, 0 }, new int[] { 4, 0 }, new int[] { 4, 4 }, new int[] { -4, 4 } },
		new int[][] { new int[] { -3, 0 }, new int[] { 3, 0 }, new int[] { 3, 6 }, new int[] { -3, 6 } },
	};

	// ================================================================
	// career constants
	// ================================================================
	// team evaluation needed for each rank (DebugForm.cs:695: first value above the evaluation = the rank)
	public static readonly int[] RANK_VALUE = new int[] { 300, 600, 1000, 1500, 2200, 3000, 4000, 5500, 7500, 10000 };
	public static readonly string[] RANK_NAME = new string[] { "G", "F", "E", "D", "C", "B", "A", "S", "SS", "SSS" };
	// net-battle wins to go up a rank (SoccerForm.Update.cs:126 indexed by sysSave_.ints[63])
	public static readonly int[] NB_NEXTRANK_WINNUM = new int[] { 3, 5, 7, 10, 15, 20, 30, 99999 };
	public static readonly string[] NB_RANK_NAME = new string[] { "ﾙｰｷｰ", "ﾌﾞﾛﾝｽﾞ", "ｼﾙﾊﾞｰ", "ｺﾞｰﾙﾄﾞ", "ﾌﾟﾗﾁﾅ", "ﾀﾞｲﾔ", "ﾏｽﾀｰ", "ﾚｼﾞｪﾝﾄﾞ" };
	public int[] NB_PARAM = new int[3];

	// research points: 0 sports, 1 game, 2 coins (AppData script 16-21: "スポーツ研究ポイント", "ゲーム研究ポイント")
	public const int RESEARCH_NUM = 3;
	public static readonly int[] RESEARCHP_ICON = new int[] { 0, 1, 2 };

	// money records (AppData.AddMoney/SubMoney recordId: 0 matches, 1 facilities, 2 sponsors, 3 players, 4 salaries and 5 other: その他)
	public const int RECORD_MATCH = 0;
	public const int RECORD_TENANT = 1;
	public const int RECORD_SPONSOR = 2;
	public const int RECORD_PLAYER = 3;
	public const int RECORD_SALARY = 4;
	public const int RECORD_ELSE = 5;
	public static readonly string[] RECORD_NAME = new string[] { "試合", "施設", "スポンサー", "選手", "その他" };

	public enum SV_ID { WIN = 0, DRAW = 1, LOSE = 2, FAN = 3, POPULAR = 4, END = 5 }

	// injuries (SoccerForm.Update.cs:238): [0][0] tiredness % from which injuries happen; [1] rate % at 70..100% tiredness
	public static readonly int[][] INJURY_RATE_RAND = new int[][] { new int[] { 80, 0 }, new int[] { 2, 20 } };
	public static readonly int[] INJURY_MONTH = new int[] { 60, 30, 10 };	// weights of 1, 2, 3 months

	// negotiations (sponsors, trades): three phases, each a mark 0 "-", 1 "=", 2 "+"
	public static readonly int[] NEGOTIATE_RESULT_TH = new int[3];
	public static readonly int[] NEGOTIATE_RESULT_DISPVALUE = new int[4];
	public static readonly int[] WAIT_TIME = new int[] { 25, 50, 75 };	// % of the animation at which each mark shows
	public static readonly string[][] EF_FEELPT_COMMENT_ = new string[][] {
		new string[] { "うーん…", "ちょっと厳しいですね", "考えさせてください" },
		new string[] { "なるほど", "悪くないですね", "検討しましょう" },
		new string[] { "すばらしい！", "ぜひお願いしたい！", "いい話ですね！" },
	};
	public static readonly string[] SPONSOR_ITEM_STR = new string[] { "資料", "実績", "熱意" };
	private static int negoType_;

	// fan activity object images per actImgIndex_ (SubForm.Init2.cs:35), guess
	public static readonly int[][] FAOBJIMGDATA = new int[][] { new int[] { 0, 1, 2 }, new int[] { 3, 4 }, new int[] { 5, 6, 7 }, new int[] { 8 } };

	// popups: message, display frames, talking character, by popup id (AppData.AddPopupMessage)
	public static readonly string[] POPUP_MEM = MakePopupMem();
	public static readonly int[] POPUP_WAIT = MakeFill(POPUP_MEM.Length, 60);
	public static readonly int[] POPUP_CHARAID = MakeFill(POPUP_MEM.Length, 0);

	// graph of the 6 parameters (SubForm.Draw4_1.cs:234): corner offsets of the hexagon
	public static readonly int[][] GRAPH_POS = new int[][] {
		new int[] { 0, -40 }, new int[] { 35, -20 }, new int[] { 35, 20 }, new int[] { 0, 40 }, new int[] { -35, 20 }, new int[] { -35, -20 } };

	public static int DEBUG_DISPFPS = 0;
	public static bool isSoccerForm_ = false;
	public static Vector allPDataist_ = new Vector();	// every PlayerData the game knows (AppData save bins[0])

	private static UserData instance_;

	// ================================================================
	// fields
	// ================================================================
	public AppData apdat_;
	public GameManager gm_;
	public Team[] teams_;
	public Ball ball_;

	public Vector memberPDataist_;		// the squad; [0..10] the starting eleven
	public int captainUid_;
	public int createPlayerUid_;		// the player made at new game (-1 none)
	public bool[] oc_skillDiscover_;

	public int selectUniform_;
	public int selectLeagueId_;
	public int selectQmId_;
	public int selectSupervisorId_;
	public int selectFormationId_;
	public int selectTrainingPolicy_;
	public int selectFanAct_;
	public int savePlace_;

	// league
	public int matchInfoJoin_;			// 0 league, 1 cup (quest match), 2 none
	public int league_setu_;
	public int[][] leagueScore_;		// per team id: points, win, draw, lose, goals for, goals against
	public int[][] league_dispOlder_;	// table order: {teamId}
	public int battleQmIndex_;
	public int matchFlgVictory_;
	public int matchInfoWeek_;
	public int[] matchResult_;			// [0] win [1] draw [2] lose
	public int[] victoryNum_;			// [0] leagues won [1] cups won
	public int matchGetGoalTotal_;
	public int game_winConsecutive_;
	public int game_notWinConsecutiv_;
	public int game_scoreLessConsecutive_;
	public bool isNetBattleMatch_;
	public bool isNetBattleForceLoose_;
	public Vector matchDispList;		// PlayerData shown on the match intro
	public Vector matchDispListEnemy;	// ServerPlayerData of a net-battle opponent
	public Vector tpplay_battleRecode;	// int[]{match no., enemyTeamId*10000 + myScore*100 + enemyScore, shoot-out*10000 + myPk*100 + enemyPk}

	// club
	public int teamEvaRank_;
	public int ticketPrice_;
	public int[] customer_month_;
	public long customer_total_;
	public int[][][] records_;			// [month][RECORD_*][0 income, 1 expense] (万)
	public int[] researchPoint_;
	public int[] researchPointTotal_;
	public int[] svEva_;				// SV_ID
	public int[] fanParam_;				// FanActData.FAID_*: [0] fans, [1] assist, [2] name value
	public int[] fanCategoryNum_;
	public int[] hfp_;					// fan activity under way: [0] frames left (0 none), [1] uid of the player leading it, [6] finds it reported
	public bool isActOplFan_;
	public int[] sponsorMain_;			// main sponsor slots (SponsorData id, -1 empty)
	public int[] temp_sponsorMain_;
	public int[] sponsorMainChangeWeek_;
	public int[] scoutLv_;
	public int[] scoutLvExp_;
	public int[] scoutLvDispWin_;
	public int[][] clear_point;			// {kind, points}
	public Vector historyAchieveList_;
	public Vector dungeonObjList_;		// int[] objects on the fan-activity map
	public Vector busDispList;
	public Vector editTest_formation;
	public int[] et_cur;
	public int[] kt_;					// the lucky target (Init_kt); [3],[4] the ticket price screen's buttons
	public int scrollValue_;
	public long eventFlg_;
	public bool isUpdateNBBData;
	public int[] base_spos;

	// training ground
	public Tenant[] tenants_;
	public TArea[][] tAreas_;
	public TPlayer[] tPlayers_;
	public TBall[] tBalls_;
	public TPlayer tp_svisor_;
	public Vector restTPlayers_;
	public int tAreaLv_;
	public int tAreaRootNum_;
	public int[][] trainingCategory_;	// per TrainingData.elementIndex_: {level (from 1, as TrainingData.elementLv_), progress}
	public int trainig_appearWait;

	// display scratch
	public int[] playerParam1;
	public int[] playerParam2;
	private int[] disp_;				// SetDispPlayerData: motion, body, face, anime, direction, ox, oy

	// talk characters (talk_specialChara.txt, BootForm.cs:2067)
	public int[] TALK_SCHARA_ID;
	public string[] TALK_SCHARA_NAME;
	public int[] TALK_SCHARA_IMGINDEX;

	// friend / purchase debug info
	public string ch_friendName_;
	public string ch_userid_;
	public string ch_friendId_;
	public Vector ch_purchaseList_;

	public static UserData GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new UserData();
		}
		return instance_;
	}

	public UserData()
	{
		memberPDataist_ = new Vector();
		matchDispList = new Vector();
		matchDispListEnemy = new Vector();
		tpplay_battleRecode = new Vector();
		historyAchieveList_ = new Vector();
		dungeonObjList_ = new Vector();
		busDispList = new Vector();
		editTest_formation = new Vector();
		restTPlayers_ = new Vector();
		ch_purchaseList_ = new Vector();
		tenants_ = new Tenant[0];
		tAreas_ = new TArea[0][];
		tPlayers_ = new TPlayer[0];
		tBalls_ = new TBall[0];
		teams_ = new Team[0];
		disp_ = new int[7];
		base_spos = new int[2];
		et_cur = new int[2];
		kt_ = new int[5];
		playerParam1 = new int[PlayerData.TID_END];
		playerParam2 = new int[PlayerData.TID_END];
		TALK_SCHARA_ID = new int[0];
		TALK_SCHARA_NAME = new string[0];
		TALK_SCHARA_IMGINDEX = new int[0];
		ch_friendName_ = "";
		ch_userid_ = "";
		ch_friendId_ = "";
		ResetCareer();
	}

	private static string[] MakePopupMem()
	{
		string[] s = new string[64];
		for (int i = 0; i < s.Length; i++) s[i] = "<x>";
		s[1] = "<x>の収入がありました";
		s[2] = "<x>の支出がありました";
		s[3] = "スカウトの候補が増えました";	// ExecuteScript 18 (a trade group found)
		s[4] = "スカウトの候補が見つかりました";	// ExecuteScript 17 (a trade found)
		s[6] = "<x>に参加できるようになりました";	// 19 (a league found)
		s[7] = "新しいカップ戦が現れました";	// 16 (a cup found)
		s[23] = "新しいスポンサー候補が現れました";	// 15 (a sponsor found)
		s[24] = "<x>ができるようになりました";	// 14 (a training found)
		s[25] = "<x>が建てられるようになりました";	// 12 (a facility found)
		s[26] = "<x>ができるようになりました";	// 13 (a fan activity found)
		s[27] = "新しい監督候補が見つかりました";	// 10 (a coach found)
		s[36] = "<x>を始めました";	// SubForm.Update2.cs:319 (a fan activity starts)
		s[28] = "<x>とスポンサー契約しました";	// SubForm.Update2.cs:900 (a sponsor signed)
		s[29] = "<x>がLv<y>になりました";
		s[31] = "<x>がLv<y>になりました";		// a facility's level up (SubForm.Update2_2.cs:686)
		s[32] = "<x>の建設を始めました";			// SubForm.Update2_2.cs:580
		s[33] = "<x>の強化を始めました";			// SubForm.Update2_2.cs:629
		s[34] = "<x>を強化しました";			// the training ground (SubForm.Update2_2.cs:640)
		s[35] = "<x>を強化しました";			// the stadium (SubForm.Update2_2.cs:638)
		s[38] = "練習方針を変更しました";	// SubForm.Update2_1.cs:433 (the coach's training policy changed)
		s[40] = "<x>を手に入れました";
		s[42] = "<x>選手を解雇しました";	// SubForm.Update1_1.cs:32 (a player released)
		s[45] = "<0>がオープンしました";	// 45/47/49 (a shop opens)
		return s;
	}

	private static int[] MakeFill(int n, int v)
	{
		int[] a = new int[n];
		for (int i = 0; i < n; i++) a[i] = v;
		return a;
	}

	/** The career state a new game starts from. */
	private void ResetCareer()
	{
		captainUid_ = 0;
		createPlayerUid_ = -1;
		oc_skillDiscover_ = new bool[0];
		selectLeagueId_ = 0;
		selectQmId_ = 0;
		selectSupervisorId_ = 0;
		selectFormationId_ = 0;
		selectTrainingPolicy_ = 0;
		selectFanAct_ = 0;
		matchInfoJoin_ = 2;
		league_setu_ = 0;
		leagueScore_ = new int[0][];
		league_dispOlder_ = new int[0][];
		battleQmIndex_ = 0;
		matchFlgVictory_ = 0;
		matchInfoWeek_ = 0;
		matchResult_ = new int[3];
		victoryNum_ = new int[2];
		matchGetGoalTotal_ = 0;
		game_winConsecutive_ = 0;
		game_notWinConsecutiv_ = 0;
		game_scoreLessConsecutive_ = 0;
		teamEvaRank_ = 0;
		ticketPrice_ = 3000;
		customer_month_ = new int[12];
		customer_total_ = 0;
		records_ = new int[12][][];
		for (int m = 0; m < 12; m++)
		{
			records_[m] = new int[RECORD_NAME.Length][];
			for (int r = 0; r < RECORD_NAME.Length; r++) records_[m][r] = new int[2];
		}
		researchPoint_ = new int[RESEARCH_NUM];
		researchPointTotal_ = new int[RESEARCH_NUM];
		svEva_ = new int[(int)SV_ID.END];
		fanParam_ = new int[3];
		fanCategoryNum_ = new int[8];
		hfp_ = new int[7];
		sponsorMain_ = new int[] { -1, -1, -1 };
		temp_sponsorMain_ = new int[] { -1, -1, -1 };
		sponsorMainChangeWeek_ = new int[3];
		scoutLv_ = new int[] { 1, 1, 1, 1 };
		scoutLvExp_ = new int[4];
		scoutLvDispWin_ = new int[4];
		clear_point = new int[6][];
		for (int i = 0; i < clear_point.Length; i++) clear_point[i] = new int[2];
		trainingCategory_ = new int[8][];
		for (int i = 0; i < trainingCategory_.Length; i++) trainingCategory_[i] = new int[] { 1, 0 };
		tAreaLv_ = 0;
		tAreaRootNum_ = 1;
		eventFlg_ = 0;
		isUpdateNBBData = false;
		isNetBattleMatch_ = false;
		isNetBattleForceLoose_ = false;
		isActOplFan_ = false;
		savePlace_ = 0;
	}

	// ================================================================
	// life cycle
	// ================================================================
	/** Called after AppData.NewData (the town map is loaded): a fresh career with the starting squad (PlayerData FLG_INIT). */
	public void NewGame()
	{
		apdat_ = AppData.GetInstance();
		ResetCareer();
		// the game's players are the table's own objects (TradeData.IsPlayerInMember looks pData_ up in the squad),
		// uid = table index (NewData: tp_svisor_ of uid 0 shows pData_[0])
		allPDataist_.RemoveAllElements();
		for (int i = 0; i < apdat_.pData_.Length; i++)
		{
			apdat_.pData_[i].uid_ = i;
			allPDataist_.AddElement(apdat_.pData_[i]);
		}
		// each scouting candidate is its table player (tradePlayer.txt playerDataId)
		for (int i = 0; i < apdat_.tradeData_.Length; i++)
		{
			apdat_.tradeData_[i].playerData_uid_ = apdat_.pData_[apdat_.tradeData_[i].playerDataId_].uid_;
		}
		memberPDataist_.RemoveAllElements();
		for (int i = 0; i < allPDataist_.Size(); i++)
		{
			PlayerData pd = (PlayerData)allPDataist_.ElementAt(i);
			if (BitUtil.Check(pd.flag_, PlayerData.FLG_INIT) && memberPDataist_.Size() < 25)
			{
				memberPDataist_.AddElement(pd);
			}
		}
		for (int i = 0; i < memberPDataist_.Size(); i++)
		{
			PlayerData pd = (PlayerData)memberPDataist_.ElementAt(i);
			if (BitUtil.Check(pd.flag_, PlayerData.FLG_HERO))
			{
				captainUid_ = pd.uid_;
				createPlayerUid_ = pd.uid_;
			}
		}
		if (createPlayerUid_ < 0 && memberPDataist_.Size() > 0)
		{
			captainUid_ = ((PlayerData)memberPDataist_.ElementAt(0)).uid_;
		}
		if (apdat_.skillData_ != null)
		{
			oc_skillDiscover_ = new bool[apdat_.skillData_.Length];
		}
		Training_init();
		Init_bus();
	}

	/** Called after a continued game was loaded: derived values. */
	public void ReflectContinueGameData()
	{
		apdat_ = AppData.GetInstance();
		if (apdat_.tData_ != null && apdat_.tData_.Length > 0)
		{
			teamEvaRank_ = GetRankIndex(apdat_.tData_[0].warPotential_);
		}
		UpdateDispOlder();
	}

	/** The masters AppData.NewData starts from (before the town map is loaded, which sets the tenants' places). */
	public void Init_common()
	{
		apdat_ = AppData.GetInstance();
		gm_ = GameManager.GetInstance();
		if (apdat_.tData_ != null && apdat_.tData_.Length > 0)
		{
			teamEvaRank_ = GetRankIndex(apdat_.tData_[0].warPotential_);
		}
		tenants_ = new Tenant[Tenant.MAINMAP_ADDRESS.Length];
		for (int i = 0; i < tenants_.Length; i++)
		{
			tenants_[i] = new Tenant();
		}
	}

	/** Once-per-start jobs after the main screen is ready (AppData.NewGameSave.cs:377): new-month bookkeeping. */
	public void ProcCommonMethod()
	{
		UpdateMatchDispList();
		SetCheckParam();
	}

	/** Keeps the saved values in range before saving (AppData._saveGame). */
	public void SetCheckParam()
	{
		ticketPrice_ = AppData.Clamp(ticketPrice_, 1000, 20000);
		for (int i = 0; i < researchPoint_.Length; i++) researchPoint_[i] = AppData.ClampMin(researchPoint_[i], 0);
		selectTrainingPolicy_ = AppData.Clamp(selectTrainingPolicy_, 0, SupervisorData.TRAINING_POLICY_STR.Length - 1);
		for (int i = 0; i < scoutLv_.Length; i++) scoutLv_[i] = AppData.Clamp(scoutLv_[i], 1, 10);
	}

	// ================================================================
	// players
	// ================================================================
	public static PlayerData GetPlayerDataFromUid(int uid)
	{
		for (int i = 0; i < allPDataist_.Size(); i++)
		{
			PlayerData pd = (PlayerData)allPDataist_.ElementAt(i);
			if (pd.uid_ == uid) return pd;
		}
		return null;
	}

	public PlayerData GetCaptainData()
	{
		PlayerData pd = GetPlayerDataFromUid(captainUid_);
		if (pd == null && memberPDataist_.Size() > 0) pd = (PlayerData)memberPDataist_.ElementAt(0);
		return pd;
	}

	public PlayerData GetCreatePlayerData()
	{
		if (createPlayerUid_ < 0) return null;
		return GetPlayerDataFromUid(createPlayerUid_);
	}

	/** The player whose skills are shown as "the captain's" (the created player if any). */
	public PlayerData GetCaptainSkillEquipData()
	{
		PlayerData pd = GetCreatePlayerData();
		return pd != null ? pd : GetCaptainData();
	}

	/** On-pitch player `pId` of team `team` (match). */
	public Player GetPlayer(int team, int pId)
	{
		if (teams_ == null || team < 0 || team >= teams_.Length || teams_[team] == null) return null;
		Player[] ps = teams_[team].players_;
		if (pId < 0 || pId >= ps.Length) return null;
		return ps[pId];
	}

	/** Training-ground player by training id. */
	public TPlayer GetTPlayer(int id)
	{
		if (id < 0 || id >= tPlayers_.Length) return null;
		return tPlayers_[id];
	}

	/** The item a released player leaves behind: an item of his rank. */
	public ItemData GetPlayerDismissalItem(PlayerData pd)
	{
		int rank = AppData.Clamp(pd.lv_ / 10 + 1, 1, ItemData.ITEMLTRANK_MAX);
		return ItemData.GetItemDataFromLtRank(rank);
	}

	/** A random general item of rank `rank` (rank_generalItem_). */
	public ItemData GetItemFromRank(int rank)
	{
		Vector v = new Vector();
		for (int i = 0; i < apdat_.itemData_.Length; i++)
		{
			if (apdat_.itemData_[i].rank_generalItem_ == rank) v.AddElement(apdat_.itemData_[i]);
		}
		if (v.Size() == 0) return ItemData.GetItemDataFromLtRank(rank);
		return (ItemData)v.ElementAt(GameUtil.Random(v.Size()));
	}

	/** The player leading the fan activity under way (hfp_[1] uid), or null. */
	public PlayerData GetJoinFanActPlayerData()
	{
		if (hfp_[0] == 0) return null;
		return GetPlayerDataFromUid(hfp_[1]);
	}

	public int GetJoinFanActId()
	{
		return hfp_[0] > 0 ? selectFanAct_ : -1;
	}

	/** Copies a friend's player into the trade offer (friend download). */
	public void Update_friendTradeData(friend.Friend fr, TradeData td)
	{
		if (fr == null) throw new System.Exception("friend not found");
		PlayerData pd = GetPlayerDataFromUid(td.playerData_uid_);
		if (pd == null) throw new System.Exception("trade player not found");
		pd.SetName1(fr.name_);
	}

	// ================================================================
	// event flags (bits of a long: ChEventFlg(4), (2), (32), (4096)...)
	// ================================================================
	public bool ChEventFlg(long bit)
	{
		return (eventFlg_ & bit) != 0;
	}

	public void OnEventFlg(long bit)
	{
		eventFlg_ |= bit;
	}

	public void OffEventFlg(long bit)
	{
		eventFlg_ &= ~bit;
	}

	// ================================================================
	// research points and money records
	// ================================================================
	public int GetResearchPoint(int type)
	{
		if (type == 2) return AppData.GetInstance().GetCoin();
		return researchPoint_[type];
	}

	public bool ChResearchPoint(int type, int cost)
	{
		return GetResearchPoint(type) >= cost;
	}

	public void AddResearchPoint(int type, int add)
	{
		if (type == 2)
		{
			AppData.GetInstance().AddCoin(add, 0);
			return;
		}
		int old = researchPoint_[type];
		researchPoint_[type] = AppData.ClampMin(researchPoint_[type] + add, 0);
		if (add > 0) researchPointTotal_[type] += add;
		NoteResearchPointChange(type, researchPoint_[type] - old);
	}

	/** Tells AppData.CheckParameters that a research point change is the game's own (as AddMoney does for money). */
	private static void NoteResearchPointChange(int type, int dif)
	{
		AppData ap = AppData.GetInstance();
		if (type == 0) ap.difRPManage_ = new SecureInt(ap.difRPManage_.Get() + dif);
		else if (type == 1) ap.difRPTac_ = new SecureInt(ap.difRPTac_.Get() + dif);
	}

	public void SubResearchPoint(int type, int sub)
	{
		if (type == 2)
		{
			AppData.GetInstance().SubCoin(sub, 0);
			return;
		}
		int old = researchPoint_[type];
		researchPoint_[type] = AppData.ClampMin(researchPoint_[type] - sub, 0);
		NoteResearchPointChange(type, researchPoint_[type] - old);
	}

	private int Month()
	{
		int m = AppData.GetInstance().save_.ints[2];
		return ((m % 12) + 12) % 12;
	}

	/** Money comes in (AppData.AddMoney): booked for this month (money is counted in 万, as the records show it). */
	public void RecordAddMoney(int recordId, long add)
	{
		int r = AppData.Clamp(recordId, 0, RECORD_NAME.Length - 1);
		if (add >= 0) records_[Month()][r][0] += (int)add;
		else records_[Month()][r][1] += (int)-add;
	}

	public void RecordSubMoney(int recordId, long sub)
	{
		RecordAddMoney(recordId, -sub);
	}

	// ================================================================
	// team evaluation, ranks
	// ================================================================
	public int GetRankIndex()
	{
		return GetRankIndex(AppData.GetInstance().tData_[0].warPotential_);
	}

	public int GetRankIndex(int warPotential)
	{
		for (int i = 0; i < RANK_VALUE.Length; i++)
		{
			if (warPotential < RANK_VALUE[i]) return i;
		}
		return RANK_VALUE.Length - 1;
	}

	public string GetTeamRankName(int rank)
	{
		return RANK_NAME[AppData.Clamp(rank, 0, RANK_NAME.Length - 1)];
	}

	public string GetNbRankStr(int rank, int rank2)
	{
		return NB_RANK_NAME[AppData.Clamp(rank, 0, NB_RANK_NAME.Length - 1)] + (rank2 > 0 ? "+" + rank2 : "");
	}

	public void DrawNbRank(Graphics g, int x, int y)
	{
		SysSaveNbRank(out int r, out int r2);
		DrawNbRank(g, x, y, r, r2);
	}

	private void SysSaveNbRank(out int r, out int r2)
	{
		AppData ap = AppData.GetInstance();
		r = ap.sysSave_.ints[63];
		r2 = 0;
	}

	public void DrawNbRank(Graphics g, int x, int y, int rank, int rank2)
	{
		g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
		g.DrawString(GetNbRankStr(rank, rank2), x, y, 4);
	}

	/** Adds to a coach evaluation counter (SV_ID). */
	public void AddSvEva(int id, int add)
	{
		svEva_[id] += add;
	}

	public void AddTestPlayerParam(int idx, int value)
	{
		if (idx >= 0 && idx < playerParam2.Length) playerParam2[idx] = value;
	}

	/** Copies a parameter set into the two graph buffers (before/after). */
	public void SetPlayerParam(int[] p1, int[] p2)
	{
		for (int i = 0; i < playerParam1.Length && i < p1.Length; i++) playerParam1[i] = p1[i];
		for (int i = 0; i < playerParam2.Length && i < p2.Length; i++) playerParam2[i] = p2[i];
	}

	public bool IsEquipSponsorSkill(int skillId)
	{
		return GetSponsorSkillEffValue(skillId) != 0;
	}

	/** Effect value of sponsor skill skillId if a main sponsor has it, else 0. */
	public int GetSponsorSkillEffValue(int skillId)
	{
		AppData ap = AppData.GetInstance();
		for (int i = 0; i < sponsorMain_.Length; i++)
		{
			if (sponsorMain_[i] < 0) continue;
			SponsorData sd = ap.sponsorData_[sponsorMain_[i]];
			if (sd.skill_ == skillId) return ap.sponsorSkillData_[skillId].effValue_;
		}
		return 0;
	}

	// ================================================================
	// league / cups / results
	// ================================================================
	public int GetMatchInfoJoin()
	{
		return matchInfoJoin_;
	}

	public void SetMatchInfoJoin(int join)
	{
		matchInfoJoin_ = join;
	}

	public int GetJoinMatchLeagueId()
	{
		return matchInfoJoin_ == 0 ? selectLeagueId_ : -1;
	}

	/** 0 win, 1 draw, 2 lose of the match just played (a shoot-out decides a drawn cup match). */
	public int GetMatchResult()
	{
		if (isNetBattleForceLoose_) return 2;
		int[] s = gm_.score_;
		if (s[0] > s[1]) return 0;
		if (s[0] < s[1]) return 2;
		if (s.Length >= 4 && (s[2] != 0 || s[3] != 0))
		{
			return s[2] > s[3] ? 0 : 2;
		}
		return 1;
	}

	public int GetMatchResult(int join, int qmId)
	{
		return GetMatchResult();
	}

	public bool IsPkBattleMatchResult()
	{
		int[] s = gm_.score_;
		return s[0] == s[1] && s.Length >= 4 && (s[2] != 0 || s[3] != 0);
	}

	public bool IsNetBattleForceLose()
	{
		return isNetBattleForceLoose_;
	}

	private LeagueData CurLeague()
	{
		return AppData.GetInstance().leagueData_[selectLeagueId_];
	}

	/** Starts the selected league: empty table, first round. */
	public void League_init()
	{
		league_setu_ = 0;
		League_resetScore();
		for (int i = 0; i < memberPDataist_.Size(); i++) ((PlayerData)memberPDataist_.ElementAt(i)).game_goalInLeague_ = 0;
	}

	public void League_resetScore()
	{
		AppData ap = AppData.GetInstance();
		leagueScore_ = new int[ap.tData_.Length][];
		for (int i = 0; i < leagueScore_.Length; i++) leagueScore_[i] = new int[6];
		UpdateDispOlder();
	}

	/** {points, win, draw, lose, goals for, goals against, goal difference, rank (1-), team id} */
	public const int LEAGUE_GOAL = 4;
	public int[] GetLeagueData(int teamId)
	{
		int[] r = new int[9];
		if (leagueScore_ == null || teamId < 0 || teamId >= leagueScore_.Length || leagueScore_[teamId] == null) { r[8] = teamId; return r; }
		int[] s = leagueScore_[teamId];
		for (int i = 0; i < 6; i++) r[i] = s[i];
		r[6] = s[4] - s[5];
		r[7] = 0;
		for (int i = 0; i < league_dispOlder_.Length; i++)
		{
			if (league_dispOlder_[i][0] == teamId) r[7] = i + 1;
		}
		r[8] = teamId;
		return r;
	}

	/** Round-robin (circle method) pairings of matchEnemy_ indices for round `setu`, the home side first (turned round every other round). */
	private int[][] Pairings(int[] teams, int setu)
	{
		int n = teams.Length;
		int m = n % 2 == 0 ? n : n + 1;
		int[] idx = new int[m];
		for (int i = 0; i < m; i++) idx[i] = i < n ? i : -1;
		int[] rot = new int[m];
		rot[0] = idx[0];
		for (int i = 1; i < m; i++)
		{
			rot[i] = idx[1 + ((i - 1 + setu) % (m - 1))];
		}
		int[][] pairs = new int[m / 2][];
		for (int i = 0; i < m / 2; i++)
		{
			pairs[i] = setu % 2 == 0 ? new int[] { rot[i], rot[m - 1 - i] } : new int[] { rot[m - 1 - i], rot[i] };
		}
		return pairs;
	}

	/** {opponent index in matchEnemy_, own side of the pairing (0 home, 1 away)} for the player's match of round setu; null after the last round. */
	public int[] GetNextBattleLeagueIndex(int setu)
	{
		LeagueData ld = CurLeague();
		int[] teams = ld.matchEnemy_;
		if (setu < 0 || setu >= RoundNum(teams)) return null;
		int[][] pairs = Pairings(teams, setu);
		for (int i = 0; i < pairs.Length; i++)
		{
			int a = pairs[i][0], b = pairs[i][1];
			if (a >= 0 && teams[a] == 0) return b < 0 ? null : new int[] { b, 0 };
			if (b >= 0 && teams[b] == 0) return a < 0 ? null : new int[] { a, 1 };
		}
		return null;
	}

	private static int RoundNum(int[] teams)
	{
		return teams.Length % 2 == 0 ? teams.Length - 1 : teams.Length;
	}

	private void AddScore(int team, int gf, int ga)
	{
		int[] s = leagueScore_[team];
		if (gf > ga) { s[0] += 3; s[1]++; }
		else if (gf == ga) { s[0] += 1; s[2]++; }
		else { s[3]++; }
		s[4] += gf;
		s[5] += ga;
	}

	/** Books the round just played: the player's match from gm_, the others by strength. */
	public void Update_league()
	{
		AppData ap = AppData.GetInstance();
		LeagueData ld = CurLeague();
		int[] teams = ld.matchEnemy_;
		if (leagueScore_ == null || leagueScore_.Length != ap.tData_.Length) League_resetScore();
		if (league_setu_ >= RoundNum(teams)) return;
		int[][] pairs = Pairings(teams, league_setu_);
		for (int i = 0; i < pairs.Length; i++)
		{
			if (pairs[i][0] < 0 || pairs[i][1] < 0) continue;
			int ta = teams[pairs[i][0]], tb = teams[pairs[i][1]];
			if (ta == 0 || tb == 0)
			{
				int opp = ta == 0 ? tb : ta;
				AddScore(0, gm_.score_[0], gm_.score_[1]);
				AddScore(opp, gm_.score_[1], gm_.score_[0]);
				continue;
			}
			int wa = ap.tData_[ta].warPotential_, wb = ap.tData_[tb].warPotential_;
			int ga = SimGoals(wa, wb), gb = SimGoals(wb, wa);
			AddScore(ta, ga, gb);
			AddScore(tb, gb, ga);
		}
		UpdateDispOlder();
	}

	private static int SimGoals(int my, int en)
	{
		int rate = GameUtil.RateConvert(my - en, -3000, 3000, 10, 70, true);
		int g = 0;
		for (int i = 0; i < 5; i++) if (GameUtil.Random(100) < rate) g++;
		return g;
	}

	/** League table order: points, goal difference, goals. */
	private void UpdateDispOlder()
	{
		AppData ap = AppData.GetInstance();
		if (ap.leagueData_ == null || selectLeagueId_ >= ap.leagueData_.Length || ap.leagueData_[selectLeagueId_] == null)
		{
			league_dispOlder_ = new int[0][];
			return;
		}
		int[] teams = ap.leagueData_[selectLeagueId_].matchEnemy_;
		league_dispOlder_ = new int[teams.Length][];
		for (int i = 0; i < teams.Length; i++) league_dispOlder_[i] = new int[] { teams[i] };
		if (leagueScore_ == null || leagueScore_.Length == 0) return;
		System.Array.Sort(league_dispOlder_, (a, b) =>
		{
			int[] sa = leagueScore_[a[0]], sb = leagueScore_[b[0]];
			if (sa[0] != sb[0]) return sb[0] - sa[0];
			int da = sa[4] - sa[5], db = sb[4] - sb[5];
			if (da != db) return db - da;
			if (sa[4] != sb[4]) return sb[4] - sa[4];
			return a[0] - b[0];
		});
	}

	/** After the round counter moved on: at the end of the league, title and leave the league. */
	public void League_finish()
	{
		LeagueData ld = CurLeague();
		if (league_setu_ < RoundNum(ld.matchEnemy_)) return;
		if (league_dispOlder_.Length > 0 && league_dispOlder_[0][0] == 0)
		{
			victoryNum_[0]++;
			ld.SetGetTrophy(ld.victoryTrophy_);
		}
		SetMatchInfoJoin(2);
	}

	/** Cup progress after a match: next opponent on a win, out on a loss (the cup's trophy: taken part), done
	 * after the last opponent: the cup's gold trophy and its victory event (SubForm 111) over the match. */
	public void Qm_update()
	{
		QuestMatchData qm = AppData.GetInstance().qmData_[selectQmId_];
		int res = GetMatchResult();
		qm.SetGetTrophy(QuestMatchData.TROPHY_JOIN);
		if (res == 0)
		{
			battleQmIndex_++;
			if (battleQmIndex_ >= qm.matchEnemy_.Length)
			{
				victoryNum_[1]++;
				qm.SetGetTrophy(QuestMatchData.TROPHY_GOLD);
				SetMatchInfoJoin(2);
				SubForm sf = new SubForm(SubForm.TYPE_EVENT_QUESTMATCH_VICTORY);
				sf.qmData_ = qm;
				AppData.GetInstance().Push(sf);
			}
		}
		else
		{
			SetMatchInfoJoin(2);
		}
	}

	/** Club bookkeeping after a match: streaks, the coach's wins, strength, record line. */
	public void Update_gameParam()
	{
		AppData ap = AppData.GetInstance();
		int res = GetMatchResult();
		if (res == 0) { game_winConsecutive_++; game_notWinConsecutiv_ = 0; ap.svisorData_[selectSupervisorId_].winTotal_++; }
		else { game_winConsecutive_ = 0; game_notWinConsecutiv_++; }
		if (gm_.score_[0] == 0) game_scoreLessConsecutive_++;
		else game_scoreLessConsecutive_ = 0;
		// each squad player: played or not, appearances, goals (total, this league, matches in a row with a goal)
		for (int i = 0; i < memberPDataist_.Size(); i++)
		{
			PlayerData pd = (PlayerData)memberPDataist_.ElementAt(i);
			pd.isJoinMatch_ = pd.matchJoinTime_ > 0;		// was on the pitch (GameManager.UpdateJoinTime)
			if (!pd.isJoinMatch_) continue;
			pd.matchNum_++;
			pd.AddTired(pd.GetUseMatchStamina() - pd.staminaMatch_);	// the stamina his play used (StartSoccerMatch gave him the first)
			int goals = 0;
			for (int k = 0; k < gm_.scorerListUserTeam.Size(); k++)
			{
				if (((JInteger)gm_.scorerListUserTeam.ElementAt(k)).IntValue() == pd.uid_) goals++;
			}
			pd.game_goalTotal_ += goals;
			if (GetMatchInfoJoin() == 0) pd.game_goalInLeague_ += goals;
			pd.game_goalConsecutive_ = goals > 0 ? pd.game_goalConsecutive_ + 1 : 0;
		}
		TeamData my = ap.tData_[0];
		TeamData en = ap.tData_[gm_.teamId_[1]];
		int diff = en.warPotential_ - my.warPotential_;
		int add = res == 0 ? GameUtil.RateConvert(diff, -2000, 2000, 10, 100, true)
			: res == 1 ? GameUtil.RateConvert(diff, -2000, 2000, 0, 30, true)
			: -GameUtil.RateConvert(diff, -2000, 2000, 40, 5, true);
		my.AddTeamEva(add);
		teamEvaRank_ = GetRankIndex(my.warPotential_);
		tpplay_battleRecode.InsertElementAt(new int[] { matchResult_[0] + matchResult_[1] + matchResult_[2],
			gm_.teamId_[1] * 10000 + gm_.score_[0] * 100 + gm_.score_[1], (IsPkBattleMatchResult() ? 10000 : 0) + gm_.score_[2] * 100 + gm_.score_[3] }, 0);
		while (tpplay_battleRecode.Size() > 50) tpplay_battleRecode.RemoveElementAt(tpplay_battleRecode.Size() - 1);
	}

	/** The match intro lists: the starting eleven (and a net-battle opponent's squad). */
	public void UpdateMatchDispList()
	{
		matchDispList.RemoveAllElements();
		for (int i = 0; i < memberPDataist_.Size() && i < TeamData.MEMBER_NUM; i++)
		{
			matchDispList.AddElement(memberPDataist_.ElementAt(i));
		}
		matchDispListEnemy.RemoveAllElements();
	}

	public void UpdateMatchDispList_friend()
	{
		UpdateMatchDispList();
		if (gm_ == null) return;
		TeamData en = AppData.GetInstance().tData_[gm_.teamId_[1]];
		if (en.serverPlayerData_ != null)
		{
			for (int i = 0; i < en.serverPlayerData_.Length; i++) matchDispListEnemy.AddElement(en.serverPlayerData_[i]);
		}
	}

	/** Net-battle data to send: the created player changed since the last upload? */
	public bool IsUpCreateData()
	{
		return GetCreatePlayerData() != null;
	}

	public bool IsUpTeamData()
	{
		return memberPDataist_.Size() >= TeamData.MEMBER_NUM;
	}

	/** Net-battle bonuses of the world map's match spots, rolled again once a day (isUpdateNBBData). */
	public void SetNBBonusAll()
	{
		if (!isUpdateNBBData) return;
		AppData ap = AppData.GetInstance();
		for (int i = 0; i < ap.worldMapData_.Length; i++)
		{
			if (ap.worldMapData_[i].IsQuestData()) ap.worldMapData_[i].SetNBBonus();
		}
		isUpdateNBBData = false;
	}

	/** Year-end world MVP: the ceremony (SubForm 104) opens; the club's best squad player by level wins it if he
	 *  is good enough (force: he wins), else another club's player does. The ceremony gives him the award. */
	public bool ChElectWorldMVP(bool force)
	{
		PlayerData best = BestMember();
		bool win = best != null && (force || best.lv_ >= 50);
		SubForm sf = new SubForm(SubForm.TYPE_YEAR_WORLDMVP);
		sf.value2_ = win ? 1 : 0;
		sf.playerData_ = best != null ? best : GetCaptainData();
		AppData.GetInstance().Push(sf);
		return win;
	}

	/** A new year has begun: the coach's year counters (SubForm 106) start again. */
	public void NewYear()
	{
		for (int i = 0; i < svEva_.Length; i++) svEva_[i] = 0;
	}

	/** National-team call-up of the best squad player. */
	public bool ChElectRepresent(bool force)
	{
		PlayerData best = BestMember();
		if (best == null) return false;
		if (force || best.lv_ >= 30)
		{
			best.SetPopularGet(1);
			return true;
		}
		return false;
	}

	private PlayerData BestMember()
	{
		PlayerData best = null;
		for (int i = 0; i < memberPDataist_.Size(); i++)
		{
			PlayerData pd = (PlayerData)memberPDataist_.ElementAt(i);
			if (best == null || pd.lv_ > best.lv_) best = pd;
		}
		return best;
	}

	/** Clear points of a finished season: {kind, points} per line (form/SubForm.cs:144). */
	public void SetClearPoint()
	{
		AppData ap = AppData.GetInstance();
		clear_point[0][1] = matchResult_[0] * 100;
		clear_point[1][1] = victoryNum_[0] * 3000 + victoryNum_[1] * 1000;
		clear_point[2][1] = ap.tData_[0].warPotential_;
		clear_point[3][1] = (int)System.Math.Min(int.MaxValue, customer_total_ / 100);
		clear_point[4][1] = matchGetGoalTotal_ * 10;
		clear_point[5][1] = 0;
		for (int i = 0; i < clear_point.Length; i++) clear_point[i][0] = i;
	}

	// ================================================================
	// fans, tickets, customers
	// ================================================================
	/** Standard ticket price for the expected number of customers. */
	public int GetStandartTicketPrice(int evaCustomer)
	{
		int p = 1000 + teamEvaRank_ * 1000 + evaCustomer / 10;
		p -= p % 1000;
		return AppData.Clamp(p, 1000, 20000);
	}

	/** Share of seats sold at the current price: 1.0 at the standard price, less when dearer. */
	public float GetTicketSalseRate(int evaCustomer)
	{
		int st = GetStandartTicketPrice(evaCustomer);
		float r = 1f - (ticketPrice_ - st) / (float)(st * 2);
		return System.Math.Clamp(r, 0.1f, 1.2f);
	}

	/** Fan gain rate: cheap tickets win fans. */
	public float GetTicketPriceFanBonusRate(int evaCustomer)
	{
		int st = GetStandartTicketPrice(evaCustomer);
		float r = 1f + (st - ticketPrice_) / (float)(st * 2);
		return System.Math.Clamp(r, 0.5f, 1.5f);
	}

	public void Draw_ticketPrice(Graphics g, int x, int y, int mode)
	{
		g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
		g.DrawString(ticketPrice_ + "円", x, y, 4);
	}

	/** A fan activity (selectFanAct_) starts (SubForm.Update2.cs:335): the captain leads it for a week of the town's
	 *  clock, its bar under the town screen starts afresh. */
	public void Init_fanActBtmBar()
	{
		kt_[1] = 0;
		hfp_[0] = AppData.MONTH_FRAME / 4;
		hfp_[1] = captainUid_;
		hfp_[6] = 0;
	}

	/** One frame of the fan activity under way (the town screen); the activity when it has just ended, else null. */
	public FanActData Update_fanAct()
	{
		if (hfp_[0] <= 0 || --hfp_[0] > 0) return null;
		return apdat_.fanActData_[selectFanAct_];
	}

	// ================================================================
	// negotiations (sponsors: SubForm.Init2.cs:331, trades: form/SubForm.cs:304)
	// ================================================================
	/** Rolls the three negotiation marks from the feeling points and difficulty, fills NEGOTIATE_RESULT_TH
	 *  (0 "-", 1 "=", 2 "+") and NEGOTIATE_RESULT_DISPVALUE (feeling before and after each mark). */
	public void SetNegotiateResult(int feelPt, int difficult, int type)
	{
		negoType_ = type;
		int v = feelPt;
		NEGOTIATE_RESULT_DISPVALUE[0] = v;
		for (int i = 0; i < 3; i++)
		{
			// difficulty on SponsorData.GetDifficultStr's scale (under 70 easy, under 200 normal, else hard)
			int plus = AppData.Clamp(70 - difficult / 5 + feelPt / 5, 5, 90);
			int r = GameUtil.Random(100);
			int mark = r < plus ? 2 : r < plus + (100 - plus) / 2 ? 1 : 0;
			NEGOTIATE_RESULT_TH[i] = mark;
			v += GetFeelPtEfValue(mark);
			v = AppData.Clamp(v, 0, 100);
			NEGOTIATE_RESULT_DISPVALUE[i + 1] = v;
		}
	}

	private static int GetFeelPtEfValue(int mark)
	{
		return mark == 2 ? 20 : mark == 1 ? 5 : -10;
	}

	private static int Phase(int t, int total)
	{
		if (total <= 0) return 3;
		for (int i = 0; i < WAIT_TIME.Length; i++)
		{
			if (t * 100 < total * WAIT_TIME[i]) return i;
		}
		return 3;
	}

	/** Feeling points shown at animation time t of total. */
	public static int GetFeelPtEf(int t, int total, object form)
	{
		return NEGOTIATE_RESULT_DISPVALUE[Phase(t, total)];
	}

	/** {phase, mark (row of EF_FEELPT_COMMENT_), comment index} at time t. */
	public static int[] GetFeelPtEfCommentParam(int t, int total)
	{
		int ph = AppData.ClampMax(Phase(t, total), 2);
		int mark = NEGOTIATE_RESULT_TH[ph];
		return new int[] { ph, mark, (ph + negoType_) % EF_FEELPT_COMMENT_[mark].Length };
	}

	/** {mark shown now (0 none, 1 "=", 2 "+", 3 "-"), its value} at time t. */
	public static int[] GetAddFeelPtEf(int t, int total)
	{
		int ph = Phase(t, total);
		if (ph == 0) return new int[] { 0, 0 };
		int mark = NEGOTIATE_RESULT_TH[ph - 1];
		return new int[] { mark == 2 ? 2 : mark == 1 ? 1 : 3, GetFeelPtEfValue(mark) };
	}

	public static string GetFeelPtEfRetStr(int result)
	{
		return result >= 100 ? "交渉成立！" : "交渉決裂…";
	}

	/** Which sales pitch is shown in negotiation phase `phase`. */
	public int GetSponsorItemIndex(int phase)
	{
		return ((phase % SPONSOR_ITEM_STR.Length) + SPONSOR_ITEM_STR.Length) % SPONSOR_ITEM_STR.Length;
	}

	// ================================================================
	// scouting
	// ================================================================
	public static int GetScoutNextLvUpExp(int lv)
	{
		return 50 + lv * lv * 30;
	}

	/** Scout experience of kind idx; msg: announce a level up. Level 10 is the top. */
	public void AddScoutExp(int idx, int add, bool msg)
	{
		scoutLvExp_[idx] += add;
		while (scoutLv_[idx] < 10 && scoutLvExp_[idx] >= GetScoutNextLvUpExp(scoutLv_[idx]))
		{
			scoutLvExp_[idx] -= GetScoutNextLvUpExp(scoutLv_[idx]);
			scoutLv_[idx]++;
			if (msg) AppData.GetInstance().AddPopupMessage(0, "ｽｶｳﾄLv" + scoutLv_[idx]);
		}
		if (scoutLv_[idx] >= 10) scoutLvExp_[idx] = 0;
	}

	// ================================================================
	// formation edit
	// ================================================================
	// The line-up edit (SoccerForm STATE_EDIT): the squad in its order (rows 0-10 the eleven on the formation's
	// positions, the rest the bench) and a last row that starts the match. Select picks a row, a second select on
	// another row swaps the two players (as SubForm 23 swaps a starter and a bench player); select on the last
	// row starts. Touch: a row's area sets the cursor, a second tap selects (GameView touch values). The first
	// rows shown: scrollValue_ (SoccerForm.GetTouchValue answers it for 0x40000 in this state).
	private const int EDIT_ROWS = 10;				// rows shown at once
	private const int EDIT_ROW_H = 15;
	private const int EDIT_TOP = 47;				// the first row's y (in the 240x240 box)
	private const int TOUCH_EDIT = 0x50000;			// touch value type: 0x50000 | row (SoccerForm keeps 0x20000 and 0x40000)
	private int et_pick_ = -1;						// the row picked for a swap (-1 none)

	/** Puts the edit cursor back (keep: leave it where it is): on the start row, the list from the top, nothing picked. */
	public void SetEditForPos(bool keep)
	{
		if (keep) return;
		et_cur[0] = memberPDataist_.Size();
		et_pick_ = -1;
		scrollValue_ = 0;
		AppData.GetInstance().frmSoccer_?.SetTouchValue(TOUCH_EDIT, -1);
	}

	/** The edit screen's per-frame step: moves, picks and swaps; true when the line-up is done (start the match). */
	public bool Update_edit(bool fromMatch)
	{
		Canvas canvas = Canvas.GetInstance();
		int num = memberPDataist_.Size() + 1;			// the players and the start row
		int cur = AppData.Clamp(et_cur[0], 0, num - 1);
		SoccerForm sf = apdat_.frmSoccer_;
		int tapped = sf != null ? sf.GetTouchValue(TOUCH_EDIT, 0) : -1;
		if (tapped >= 0 && tapped < num && tapped != cur)
		{
			cur = tapped;
		}
		if (canvas.CheckKeyRepeat(1 << 17)) cur = (cur - 1 + num) % num;
		if (canvas.CheckKeyRepeat(1 << 19)) cur = (cur + 1) % num;
		if (cur != et_cur[0] && sf != null) sf.SetTouchValue(TOUCH_EDIT, cur);
		et_cur[0] = cur;
		if (cur < num - 1) scrollValue_ = AppData.Clamp(scrollValue_, AppData.ClampMin(cur - EDIT_ROWS + 1, 0), cur);
		if (!canvas.CheckKeyPulse(1 << 20)) return false;
		if (cur == num - 1)
		{
			et_pick_ = -1;
			FormationData.UpdateStamemRole();
			apdat_.tData_[0].SetWarParamPhysical();
			return true;
		}
		if (et_pick_ < 0 || et_pick_ >= num - 1)
		{
			et_pick_ = cur;
		}
		else if (et_pick_ == cur)
		{
			et_pick_ = -1;
		}
		else
		{
			object a = memberPDataist_.ElementAt(et_pick_);
			memberPDataist_.SetElementAt(memberPDataist_.ElementAt(cur), et_pick_);
			memberPDataist_.SetElementAt(a, cur);
			et_pick_ = -1;
			FormationData.UpdateStamemRole();
			apdat_.PlaySe(6);
		}
		return false;
	}

	/** The edit screen in the 240x240 box: the rows (position, name, level or condition), the start row. */
	public void Draw_edit(Graphics g, bool fromMatch, bool cursor)
	{
		int num = memberPDataist_.Size();
		FormationData fd = apdat_.formationData_[AppData.Clamp(selectFormationId_, 0, apdat_.formationData_.Length - 1)];
		apdat_.DrawWindow(g, 228, 206, 8, et_pick_ >= 0 ? MyFormBase.LT("入れ替える選手") : MyFormBase.LT("メンバー編集") + " " + fd.name_);
		for (int i = 0; i < EDIT_ROWS; i++)
		{
			int k = scrollValue_ + i;
			if (k >= num) break;
			PlayerData pd = (PlayerData)memberPDataist_.ElementAt(k);
			int y = EDIT_TOP + EDIT_ROW_H * i;
			if (k == et_pick_)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 160, 120));
				g.FillRect(12, y - 1, 212, EDIT_ROW_H - 1);
			}
			else if (k == et_cur[0])
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 236, 128));
				g.FillRect(12, y - 1, 212, EDIT_ROW_H - 1);
			}
			if (k == TeamData.MEMBER_NUM)
			{
				g.SetColor(Graphics.GetColorOfRGB(89, 103, 91));		// the bench starts here
				g.DrawLine(12, y - 2, 224, y - 2);
			}
			g.SetColor(k < TeamData.MEMBER_NUM ? Graphics.GetColorOfRGB(0, 100, 255) : Graphics.GetColorOfRGB(128, 128, 128));
			g.DrawString(k < TeamData.MEMBER_NUM ? PlayerData.POSITION_NAME[EditSlotRole(fd, k)] : MyFormBase.LT("控"), 16, y);
			g.SetColor(Graphics.GetColorOfRGB(48, 48, 48));
			g.DrawString(pd.GetFullName(), 42, y);
			string cond = pd.isInjury_ ? MyFormBase.LT("ケガ") : pd.card_[3] != 0 ? MyFormBase.LT("停止") : "Lv" + pd.lv_;
			g.SetColor(pd.isInjury_ || pd.card_[3] != 0 ? Graphics.GetColorOfRGB(255, 100, 25) : Graphics.GetColorOfRGB(48, 48, 48));
			g.DrawString(cond, 216, y, Graphics.RIGHT);
			surface.GameView.AddTouch(g, 3, 12, y - 1, 212, EDIT_ROW_H - 1, TOUCH_EDIT | k);
		}
		if (num > EDIT_ROWS)
		{
			apdat_.DrawVerticalScroll2(g, 226, EDIT_TOP, 3, EDIT_ROWS * EDIT_ROW_H, scrollValue_, num - EDIT_ROWS, EDIT_ROWS);
		}
		// the start row
		int by = EDIT_TOP + EDIT_ROW_H * EDIT_ROWS + 4;
		bool on = et_cur[0] >= num;
		g.SetColor(on ? Graphics.GetColorOfRGB(255, 100, 25) : Graphics.GetColorOfRGB(89, 103, 91));
		g.FillRect(70, by, 100, 18);
		g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
		string start = !fromMatch ? MyFormBase.LT("決定") : apdat_.frmSoccer_ != null && apdat_.frmSoccer_.isFromTime_Edit_ ? MyFormBase.LT("試合再開") : MyFormBase.LT("試合開始");
		g.DrawString(start, 120, by + 3, Graphics.HCENTER);
		surface.GameView.AddTouch(g, 3, 70, by, 100, 18, TOUCH_EDIT | num);
		if (cursor && (apdat_.frmSoccer_ == null || apdat_.frmSoccer_.loopCounter_ % 20 < 10))
		{
			int cy = on ? by + 5 : EDIT_TOP + EDIT_ROW_H * (et_cur[0] - scrollValue_) + 3;
			g.SetColor(Graphics.GetColorOfRGB(255, 100, 25));
			g.FillRect(4, cy, 6, 8);
		}
	}

	/** The role of line-up slot k on formation fd (as FormationData.UpdateStamemRole): GK, DF, MF or FW. */
	private static int EditSlotRole(FormationData fd, int k)
	{
		if (k == 0) return 0;
		int y = fd.formation_[k][1];
		return y <= 2 ? 3 : y <= 5 ? 2 : y <= 8 ? 1 : 0;
	}

	// ================================================================
	// the lucky target (SubForm 96, 97 the trial): a ticket of KT_COIN coins (the trial is free), one kick at the
	// board's targets (x 11..231, y 88..201, where SubForm draws the effects); the target hit is the stage (rank)
	// of the prize: an item (rank_generalItem_), a formation or a scouting candidate (rankKickTarget_, not yet
	// found); a won candidate joins the trade list (SubForm 98).
	// kt_: [0] step (0 ticket, 1 aim, 2 kick, 3 prize) [1] frame of the step [2] type [3],[4] the ticket price
	// screen's buttons (SubForm.Update2_2.cs:844) [5] the mark's x on the board [6] the stage won
	// ================================================================
	public const int KT_COIN = 10;
	public static readonly int[] KT_RANK = { 1, 2, 3, 2, 1 };	// the targets, left to right
	private const int KT_W = 44;		// a target's width
	private string ktPrize_;			// the prize's name

	public void Init_kt(int type)
	{
		kt_ = new int[7];
		kt_[2] = type;
	}

	/** One frame of the lucky target; true when it closes. */
	public bool Update_kt(int type)
	{
		Canvas canvas = Canvas.GetInstance();
		kt_[1]++;
		if (kt_[0] == 0)
		{
			if (apdat_.IsPushSoftLabel(25))
			{
				apdat_.Push(new SubForm(SubForm.TYPE_LUCKYTARGET_PRIZELIST));
				return false;
			}
			if (apdat_.IsPushSoftLabel(2) || canvas.CheckKeyPulse(1 << 22))
			{
				return true;
			}
			if (!canvas.CheckKeyPulse(1 << 20))
			{
				return false;
			}
			if (type == SubForm.TYPE_LUCKYTARGET)
			{
				if (!ChResearchPoint(2, KT_COIN))
				{
					apdat_.ExecEvent(AppDefine.EID_LACK_COIN);
					SubForm.PushGoCoinShopDialog();
					return false;
				}
				apdat_.SubCoin(KT_COIN, 21);	// log type: guess (20 trade, 22-25 the other coin uses)
			}
			kt_[0] = 1;
			kt_[1] = 0;
		}
		else if (kt_[0] == 1)
		{
			int w = KT_W * KT_RANK.Length;
			kt_[5] = kt_[1] * 6 % (w * 2);		// the mark sweeps the board to and fro
			if (kt_[5] >= w) kt_[5] = w * 2 - 1 - kt_[5];
			if (canvas.CheckKeyPulse(1 << 20))
			{
				kt_[6] = KT_RANK[kt_[5] / KT_W];
				kt_[0] = 2;
				kt_[1] = 0;
				apdat_.PlaySe(6);
			}
		}
		else if (kt_[0] == 2)
		{
			if (kt_[1] >= 20)
			{
				SubForm.AddEffectAnime(AppData.EFID_WIN_GETPANELITEM_EFF, 11 + kt_[5] / KT_W * KT_W + KT_W / 2, 120);
				ktPrize_ = GetKtPrize(kt_[6]);
				kt_[0] = 3;
				kt_[1] = 0;
			}
		}
		else if (kt_[1] > 10 && canvas.CheckKeyPulse(1 << 20))
		{
			return true;
		}
		return false;
	}

	/** Gives a prize of the stage: one of its items, formations and candidates not yet found; its name. */
	private string GetKtPrize(int rank)
	{
		Vector v = new Vector();
		for (int i = 0; i < apdat_.itemData_.Length; i++)
		{
			if (apdat_.itemData_[i].rank_generalItem_ == rank) v.AddElement(apdat_.itemData_[i]);
		}
		for (int i = 0; i < apdat_.formationData_.Length; i++)
		{
			if (apdat_.formationData_[i].rankKickTarget_ == rank && apdat_.formationData_[i].state_ == FormationData.STATE_UNFINDED) v.AddElement(apdat_.formationData_[i]);
		}
		for (int i = 0; i < apdat_.tradeData_.Length; i++)
		{
			if (apdat_.tradeData_[i].rankKickTarget_ == rank && apdat_.tradeData_[i].state_ == TradeData.STATE_UNFINDED) v.AddElement(apdat_.tradeData_[i]);
		}
		object prize = v.Size() > 0 ? v.ElementAt(GameUtil.Random(v.Size())) : GetItemFromRank(rank);
		if (prize is TradeData)
		{
			TradeData td = (TradeData)prize;
			td.ChangeState(TradeData.STATE_FINDED);
			OnEventFlg(16);		// the trade menu (as script 17)
			SubForm sf = new SubForm(SubForm.TYPE_LUCKYTARGET_GETCHARA);
			sf.playerData_ = GetPlayerDataFromUid(td.playerData_uid_);
			apdat_.Push(sf);
			return sf.playerData_.GetName1() + sf.playerData_.GetName2();
		}
		if (prize is FormationData)
		{
			((FormationData)prize).state_ = FormationData.STATE_FINDED;
			return ((FormationData)prize).name_;
		}
		ItemData id = (ItemData)prize;
		id.AddItem();
		id.state_ = 1;		// found: the prize list marks it
		return id.name_;
	}

	/** The lucky target in the 240x240 box: the board, the targets, the mark, the ball, the ticket or the prize. */
	public void Draw_kt(Graphics g, int frame, int type, bool back)
	{
		apdat_.DrawWindow(g, 228, 206, 0, type == SubForm.TYPE_LUCKYTARGET ? "ﾗｯｷｰﾀｰｹﾞｯﾄ" : "お試しﾀｰｹﾞｯﾄ");
		g.SetColor(Graphics.GetColorOfRGB(40, 120, 60));
		g.FillRect(11, 88, 220, 113);
		for (int i = 0; i < KT_RANK.Length; i++)
		{
			int x = 11 + KT_W * i;
			g.SetColor(Graphics.GetColorOfRGB(255, 255 - 60 * KT_RANK[i], 80));
			g.FillRect(x + 4, 100, KT_W - 8, 36);
			g.SetColor(Graphics.GetColorOfRGB(48, 48, 48));
			g.DrawString("" + KT_RANK[i], x + KT_W / 2, 110, Graphics.HCENTER);
		}
		g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
		if (kt_[0] == 1 || kt_[0] == 2)
		{
			g.DrawString("▼", 11 + kt_[5], 88, Graphics.HCENTER);
		}
		if (kt_[0] == 2)
		{
			g.DrawString("●", GameUtil.RateConvert(kt_[1], 0, 20, 120, 11 + kt_[5], true), GameUtil.RateConvert(kt_[1], 0, 20, 185, 118, true), Graphics.HCENTER);
		}
		g.SetColor(Graphics.GetColorOfRGB(48, 48, 48));
		g.DrawString(MyFormBase.LT("所持コイン <0>枚", GetResearchPoint(2)), 120, 58, Graphics.HCENTER);
		if (kt_[0] == 0)
		{
			g.DrawString(type == SubForm.TYPE_LUCKYTARGET ? MyFormBase.LT("1回 コイン<0>枚", KT_COIN) : MyFormBase.LT("1回 無料"), 120, 40, Graphics.HCENTER);
			g.DrawString(MyFormBase.LT("決定でキック"), 120, 205, Graphics.HCENTER);
		}
		else if (kt_[0] == 1)
		{
			g.DrawString(MyFormBase.LT("ねらって決定!"), 120, 205, Graphics.HCENTER);
		}
		else if (kt_[0] == 3)
		{
			g.DrawString(MyFormBase.LT("ステージ<0>!", kt_[6]), 120, 40, Graphics.HCENTER);
			g.DrawString(MyFormBase.LT("<0>を手に入れました", ktPrize_), 120, 205, Graphics.HCENTER);
		}
	}

	// ================================================================
	// training ground
	// ================================================================
	public int[] GetCollisionData(int kind, int reg)
	{
		int[][] k = COLLISION_DATA[AppData.Clamp(kind, 0, COLLISION_DATA.Length - 1)];
		if (reg < 0 || reg >= k.Length) reg = k.Length - 1;
		return k[reg];
	}

	/** Builds the training ground from the squad and starts this month's training. */
	public void Training_init()
	{
		AppData ap = AppData.GetInstance();
		restTPlayers_.RemoveAllElements();
		tPlayers_ = new TPlayer[memberPDataist_.Size()];
		for (int i = 0; i < tPlayers_.Length; i++)
		{
			PlayerData pd = (PlayerData)memberPDataist_.ElementAt(i);
			TPlayer tp = new TPlayer(1);
			tp.Setting(i, pd.uid_);
			tp.faceImg_ = pd.GetFaceImg();
			tp.bodyImg_ = selectUniform_;
			pd.SetGameData(tp);
			tPlayers_[i] = tp;
		}
		tBalls_ = new TBall[TBALL_NUM];
		for (int i = 0; i < tBalls_.Length; i++)
		{
			tBalls_[i] = new TBall();
			tBalls_[i].Setting(i);
		}
		tAreas_ = new TArea[TAREA_ROOT_MAX][];
		for (int r = 0; r < TAREA_ROOT_MAX; r++)
		{
			tAreas_[r] = new TArea[TAREA_AREA_NUM];
			for (int a = 0; a < TAREA_AREA_NUM; a++)
			{
				tAreas_[r][a] = new TArea();
				tAreas_[r][a].Setting(r, a);
			}
		}
		trainig_appearWait = 0;
		ChangeTraining(true);
	}

	public void ChangeTraining()
	{
		ChangeTraining(false);
	}

	/** Chooses the training of each area from the policy and hands out players and balls. */
	public void ChangeTraining(bool init)
	{
		if (tAreas_.Length == 0) return;
		trainig_appearWait = 0;
		for (int r = 0; r < tAreas_.Length; r++)
		{
			for (int a = 0; a < tAreas_[r].Length; a++)
			{
				tAreas_[r][a].ChangeState(TArea.STATE_TRAINING_STOP);	// the players drop the last mode's script (TPlayer.StopTraining)
			}
		}
		SetTrainingData3();
		for (int r = 0; r < tAreas_.Length; r++)
		{
			for (int a = 0; a < tAreas_[r].Length; a++)
			{
				if (tAreas_[r][a].tGroupAreas_.Length > 0)
				{
					// the resting group (area 0) always gathers: TArea's gathering walks them to the facilities
					tAreas_[r][a].ChangeState(init || a == 0 ? TArea.STATE_GATHER : TArea.STATE_TRAINING_CHANGE);
				}
			}
		}
	}

	// modes per policy (TRAINING_POLICY_STR: balance, attack, defence, stamina), per active area
	private static readonly int[][] POLICY_MODE = new int[][] {
		new int[] { TAREA_MODE_70_30, TAREA_MODE_DRIBBLE, TAREA_MODE_SHOOT_RANDOM },
		new int[] { TAREA_MODE_SHOOT_RANDOM, TAREA_MODE_RUNNIN_SHOOT, TAREA_MODE_SHOOT_RANDOM_FK },
		new int[] { TAREA_MODE_SAKAMOTO, TAREA_MODE_70_30, TAREA_MODE_SHUFFLE_DRIBBLE },
		new int[] { TAREA_MODE_LADDER, TAREA_MODE_HURDLE, TAREA_MODE_DRIBBLE },
	};

	/** Players and balls into the areas: the tired go to the facilities (area 0), the rest share the training. */
	public void SetTrainingData3()
	{
		int[] modes = POLICY_MODE[AppData.Clamp(selectTrainingPolicy_, 0, POLICY_MODE.Length - 1)];
		restTPlayers_.RemoveAllElements();
		Vector active = new Vector();
		for (int r = 0; r < tAreas_.Length; r++)
		{
			for (int a = 0; a < tAreas_[r].Length; a++)
			{
				TArea ta = tAreas_[r][a];
				if (a == 0)
				{
					ta.SetTrainingArea(TAREA_MODE_REST);
				}
				else if (r < tAreaRootNum_ && a - 1 <= tAreaLv_)
				{
					ta.SetTrainingArea(modes[(a - 1 + r) % modes.Length]);
					active.AddElement(ta);
				}
				else
				{
					ta.tGroupAreas_ = new TGroupArea[0];
				}
			}
		}
		Vector groups = new Vector();
		for (int i = 0; i < active.Size(); i++)
		{
			TArea ta = (TArea)active.ElementAt(i);
			for (int n = 0; n < ta.tGroupAreas_.Length; n++) groups.AddElement(ta.tGroupAreas_[n]);
		}
		// a group takes up to GROUP_MEMBER_MAX players (SAKAMOTO two) and the balls its mode uses (GetBall: 70_30
		// picks tBallList_[trainingId_[4]]); who finds no room rests at the facilities
		int ballsLeft = tBalls_.Length;
		for (int i = 0; i < groups.Size(); i++)
		{
			if (((TGroupArea)groups.ElementAt(i)).tArea_.tMode_ == TAREA_MODE_SAKAMOTO) ballsLeft--;
		}
		int gi = 0;
		Vector resting = new Vector();
		for (int i = 0; i < tPlayers_.Length; i++)
		{
			TPlayer tp = tPlayers_[i];
			PlayerData pd = tp.GetPlayerData();
			if (IsInTenant(tp)) continue;		// stays at its facility until the facility sends it on (Tenant.Update)
			TGroupArea room = null;
			for (int k = 0; k < groups.Size() && room == null; k++)
			{
				TGroupArea c = (TGroupArea)groups.ElementAt((gi + k) % groups.Size());
				if (c.tPlayerList_.Size() < (c.tArea_.tMode_ == TAREA_MODE_SAKAMOTO ? 2 : GROUP_MEMBER_MAX) && ballsLeft >= TAREA_PLAYER_BALL[c.tArea_.tMode_]) room = c;
			}
			bool rest = pd == null || pd.isInjury_ || pd.GetTired() * 100 >= pd.GetTiredMax() * 80 || room == null;
			if (rest)
			{
				resting.AddElement(tp);
				continue;
			}
			TGroupArea g = room;
			gi++;
			ballsLeft -= TAREA_PLAYER_BALL[g.tArea_.tMode_];
			g.tPlayerList_.AddElement(tp);
			tp.SetTrainingId(g.tArea_.rootId_, g.tArea_.pId_, g.id_, g.tPlayerList_.Size() - 1);
			tp.tGroupArea_ = g;
		}
		for (int i = 0; i < groups.Size(); i++)
		{
			TGroupArea g = (TGroupArea)groups.ElementAt(i);
			if (g.tArea_.tMode_ == TAREA_MODE_SAKAMOTO && g.tPlayerList_.Size() == 1)		// a pass needs its two players
			{
				resting.AddElement(g.tPlayerList_.ElementAt(0));
				g.tPlayerList_.RemoveAllElements();
			}
		}
		TArea rest0 = tAreas_[0][0];
		for (int i = 0; i < resting.Size() && rest0.tGroupAreas_.Length > 0; i++)
		{
			TPlayer tp = (TPlayer)resting.ElementAt(i);
			tp.StopTraining();		// a tired player leaves his training's commands (its ball) behind
			rest0.tGroupAreas_[0].tPlayerList_.AddElement(tp);
			tp.SetTrainingId(0, 0, 0, rest0.tGroupAreas_[0].tPlayerList_.Size() - 1);
			tp.tGroupArea_ = rest0.tGroupAreas_[0];
		}
		for (int i = 0; i < tBalls_.Length; i++)
		{
			if (tBalls_[i].t_owner_ != null) tBalls_[i].ReleaseBall(tBalls_[i].t_owner_);		// nobody keeps a ball of the last hand-out
		}
		int bi = 0;
		for (int i = 0; i < groups.Size() && bi < tBalls_.Length; i++)
		{
			TGroupArea g = (TGroupArea)groups.ElementAt(i);
			int need = g.tArea_.tMode_ == TAREA_MODE_SAKAMOTO ? 1 : g.tPlayerList_.Size() * TAREA_PLAYER_BALL[g.tArea_.tMode_];
			for (int k = 0; k < need && bi < tBalls_.Length; k++, bi++)
			{
				g.tBallList_.AddElement(tBalls_[bi]);
				tBalls_[bi].tGroupArea_ = g;
			}
		}
	}

	/** Experience from one training action: its count, the coach's strength, facility level and policy. */
	public int GetTrainigExp(int tMode, int cnt, int shootInfo, TPlayer tp)
	{
		AppData ap = AppData.GetInstance();
		SupervisorData sv = ap.svisorData_[selectSupervisorId_];
		int coach = 0;
		for (int i = 0; i < sv.paramPhysical_.Length; i++) coach += sv.paramPhysical_[i];
		coach /= System.Math.Max(1, sv.paramPhysical_.Length);
		int exp = cnt + GameUtil.RateConvert(coach, 0, PlayerData.PARAM_MAX, 0, 20, true) + tAreaLv_ * TAREA_EXP_BONUS;
		if (shootInfo > 0) exp += 5;
		return AppData.ClampMin(exp, 1);
	}

	/** Tiredness from one training action: 5% of the player's maximum, 8% under the stamina policy. */
	public int GetTrainigTired(TPlayer tp)
	{
		return tp.GetPlayerData().GetTiredMax() * (selectTrainingPolicy_ == 3 ? 8 : 5) / 100;
	}

	/** Whether a training-ground player is using a facility (those waiting for one, restTPlayers_, are handed out again). */
	public bool IsInTenant(TPlayer tp)
	{
		for (int i = 0; i < tenants_.Length; i++)
		{
			if (tenants_[i].useTPlayers_.Contains(tp)) return true;
		}
		return false;
	}

	/** Sends a training-ground player to a free facility; false (and waiting in restTPlayers_) if all are full. */
	public bool SetTenantIn(TPlayer tp)
	{
		Vector free = new Vector();
		for (int i = 0; i < tenants_.Length; i++)
		{
			Tenant t = tenants_[i];
			if (t.state_ == Tenant.STATE_TENANT && t.tenantDataId_ >= 0 && t.useTPlayers_.Size() < Tenant.USE_TPLAYER_MAX
				&& !t.useTPlayers_.Contains(tp))
			{
				free.AddElement(t);
			}
		}
		if (free.Size() == 0)
		{
			if (!restTPlayers_.Contains(tp)) restTPlayers_.AddElement(tp);
			return false;
		}
		Tenant to = (Tenant)free.ElementAt(GameUtil.Random(free.Size()));
		to.useTPlayers_.AddElement(tp);
		return true;
	}

	/** The players shown walking to the bus: the starting eleven. */
	public void Init_bus()
	{
		busDispList.RemoveAllElements();
		for (int i = 0; i < memberPDataist_.Size() && i < TeamData.MEMBER_NUM; i++)
		{
			busDispList.AddElement(memberPDataist_.ElementAt(i));
		}
	}

	// ================================================================
	// draw helpers
	// ================================================================
	/** Chooses the figure DrawDispPlayer draws: motion, body (uniform) image, face image, anime frame, direction. */
	public void SetDispPlayerData(int motion, int body, int face, int anime, int dir)
	{
		SetDispPlayerData(motion, body, face, anime, dir, 0, 0);
	}

	public void SetDispPlayerData(int motion, int body, int face, int anime, int dir, int ox, int oy)
	{
		disp_[0] = motion;
		disp_[1] = body;
		disp_[2] = face;
		disp_[3] = anime;
		disp_[4] = dir;
		disp_[5] = ox;
		disp_[6] = oy;
	}

	/** The figure chosen by SetDispPlayerData: body from resCom_ sprite sheet, head on top. */
	public void DrawDispPlayer(Graphics g, int x, int y)
	{
		AppData ap = AppData.GetInstance();
		x += disp_[5];
		y += disp_[6];
		ap.DrawSeb(g, x, y, ap.resCom_.seb[0], ap.resCom_.img[0], disp_[1] * 4 + disp_[4]);
		DrawDispPlayer_headOnly(g, x, y - 16);
	}

	public void DrawDispPlayer_headOnly(Graphics g, int x, int y)
	{
		AppData ap = AppData.GetInstance();
		ap.DrawSeb(g, x, y, ap.resCom_.seb[1], ap.resCom_.img[1], disp_[2]);
	}

	/** Largest font size from max down to min whose width of str fits w. */
	public int GetLimitFontSize(Graphics g, string str, int w, int max, int min)
	{
		for (int size = max; size > min; size--)
		{
			MyFormBase.PushFontSize(g, size);
			int sw = g.GetFont(null).StringWidth(str);
			MyFormBase.BackFontSize(g);
			if (sw <= w) return size;
		}
		return min;
	}

	/** A blinking highlight frame (selected icon). */
	public void Draw_colorRect(Graphics g, int x, int y, int frame, int w, int h)
	{
		int c = 128 + GameUtil.RateConvert(frame % 20 < 10 ? frame % 10 : 10 - frame % 10, 0, 10, 0, 127, true);
		g.SetColor(Graphics.GetColorOfRGB(255, c, 0));
		g.DrawRect(x, y, w, h);
		g.DrawRect(x + 1, y + 1, w - 2, h - 2);
	}

	/** Parameter hexagon: p1 (before) outline and p2 (now), scaled so max fits the corner distance. */
	public void DrawGraph_menuElement(Graphics g, int x, int y, int[] p1, int[] p2, int size, int mode)
	{
		int n = System.Math.Min(GRAPH_POS.Length, System.Math.Min(p1.Length, p2.Length));
		for (int pass = 0; pass < 2; pass++)
		{
			int[] p = pass == 0 ? p1 : p2;
			g.SetColor(pass == 0 ? Graphics.GetColorOfRGB(128, 128, 128) : Graphics.GetColorOfRGB(255, 64, 64));
			for (int i = 0; i < n; i++)
			{
				int j = (i + 1) % n;
				int r1 = GameUtil.RateConvert(p[i], 0, PlayerData.PARAM_MAX, 0, size, true);
				int r2 = GameUtil.RateConvert(p[j], 0, PlayerData.PARAM_MAX, 0, size, true);
				g.DrawLine(x + GRAPH_POS[i][0] * r1 / 100, y + GRAPH_POS[i][1] * r1 / 100,
					x + GRAPH_POS[j][0] * r2 / 100, y + GRAPH_POS[j][1] * r2 / 100, 1);
			}
		}
	}

	// ================================================================
	// save
	// ================================================================
	private static void WriteInts(OutputStream os, int[] a)
	{
		StreamUtil.WriteShort(os, (short)a.Length);
		for (int i = 0; i < a.Length; i++) StreamUtil.WriteInt(os, a[i]);
	}

	private static int[] ReadInts(InputStream var_is)
	{
		int[] a = new int[StreamUtil.ReadShort(var_is)];
		for (int i = 0; i < a.Length; i++) a[i] = StreamUtil.ReadInt(var_is);
		return a;
	}

	private static void WriteInts2(OutputStream os, int[][] a)
	{
		StreamUtil.WriteShort(os, (short)a.Length);
		for (int i = 0; i < a.Length; i++) WriteInts(os, a[i] == null ? new int[0] : a[i]);
	}

	private static int[][] ReadInts2(InputStream var_is)
	{
		int[][] a = new int[StreamUtil.ReadShort(var_is)][];
		for (int i = 0; i < a.Length; i++) a[i] = ReadInts(var_is);
		return a;
	}

	private static void WriteVectorInts(OutputStream os, Vector v)
	{
		StreamUtil.WriteShort(os, (short)v.Size());
		for (int i = 0; i < v.Size(); i++) WriteInts(os, (int[])v.ElementAt(i));
	}

	private static void ReadVectorInts(InputStream var_is, Vector v)
	{
		v.RemoveAllElements();
		int n = StreamUtil.ReadShort(var_is);
		for (int i = 0; i < n; i++) v.AddElement(ReadInts(var_is));
	}

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteShort(os, (short)memberPDataist_.Size());
		for (int i = 0; i < memberPDataist_.Size(); i++)
		{
			StreamUtil.WriteInt(os, ((PlayerData)memberPDataist_.ElementAt(i)).uid_);
		}
		StreamUtil.WriteInt(os, captainUid_);
		StreamUtil.WriteInt(os, createPlayerUid_);
		StreamUtil.WriteShort(os, (short)oc_skillDiscover_.Length);
		for (int i = 0; i < oc_skillDiscover_.Length; i++) StreamUtil.WriteBoolean(os, oc_skillDiscover_[i]);
		WriteInts(os, new int[] { selectUniform_, selectLeagueId_, selectQmId_, selectSupervisorId_, selectFormationId_,
			selectTrainingPolicy_, selectFanAct_, savePlace_, matchInfoJoin_, league_setu_, battleQmIndex_, matchFlgVictory_,
			matchInfoWeek_, matchGetGoalTotal_, game_winConsecutive_, game_notWinConsecutiv_, game_scoreLessConsecutive_,
			teamEvaRank_, ticketPrice_, tAreaLv_, tAreaRootNum_, isActOplFan_ ? 1 : 0, isUpdateNBBData ? 1 : 0 });
		StreamUtil.WriteLong(os, eventFlg_);
		StreamUtil.WriteLong(os, customer_total_);
		WriteInts2(os, leagueScore_);
		WriteInts(os, matchResult_);
		WriteInts(os, victoryNum_);
		WriteInts(os, customer_month_);
		StreamUtil.WriteShort(os, (short)records_.Length);
		for (int m = 0; m < records_.Length; m++) WriteInts2(os, records_[m]);
		WriteInts(os, researchPoint_);
		WriteInts(os, researchPointTotal_);
		WriteInts(os, svEva_);
		WriteInts(os, fanParam_);
		WriteInts(os, fanCategoryNum_);
		WriteInts(os, hfp_);
		WriteInts(os, sponsorMain_);
		WriteInts(os, sponsorMainChangeWeek_);
		WriteInts(os, scoutLv_);
		WriteInts(os, scoutLvExp_);
		WriteInts(os, scoutLvDispWin_);
		WriteInts2(os, trainingCategory_);
		WriteInts2(os, clear_point);
		WriteVectorInts(os, tpplay_battleRecode);
		WriteVectorInts(os, dungeonObjList_);
	}

	public void Deserialize(InputStream var_is)
	{
		memberPDataist_.RemoveAllElements();
		int n = StreamUtil.ReadShort(var_is);
		for (int i = 0; i < n; i++)
		{
			PlayerData pd = GetPlayerDataFromUid(StreamUtil.ReadInt(var_is));
			if (pd != null) memberPDataist_.AddElement(pd);
		}
		captainUid_ = StreamUtil.ReadInt(var_is);
		createPlayerUid_ = StreamUtil.ReadInt(var_is);
		oc_skillDiscover_ = new bool[StreamUtil.ReadShort(var_is)];
		for (int i = 0; i < oc_skillDiscover_.Length; i++) oc_skillDiscover_[i] = StreamUtil.ReadBoolean(var_is);
		int[] v = ReadInts(var_is);
		int k = 0;
		selectUniform_ = v[k++]; selectLeagueId_ = v[k++]; selectQmId_ = v[k++]; selectSupervisorId_ = v[k++];
		selectFormationId_ = v[k++]; selectTrainingPolicy_ = v[k++]; selectFanAct_ = v[k++]; savePlace_ = v[k++];
		matchInfoJoin_ = v[k++]; league_setu_ = v[k++]; battleQmIndex_ = v[k++]; matchFlgVictory_ = v[k++];
		matchInfoWeek_ = v[k++]; matchGetGoalTotal_ = v[k++]; game_winConsecutive_ = v[k++]; game_notWinConsecutiv_ = v[k++];
		game_scoreLessConsecutive_ = v[k++]; teamEvaRank_ = v[k++]; ticketPrice_ = v[k++]; tAreaLv_ = v[k++];
		tAreaRootNum_ = v[k++]; isActOplFan_ = v[k++] != 0; isUpdateNBBData = v[k++] != 0;
		eventFlg_ = StreamUtil.ReadLong(var_is);
		customer_total_ = StreamUtil.ReadLong(var_is);
		leagueScore_ = ReadInts2(var_is);
		matchResult_ = ReadInts(var_is);
		victoryNum_ = ReadInts(var_is);
		customer_month_ = ReadInts(var_is);
		records_ = new int[StreamUtil.ReadShort(var_is)][][];
		for (int m = 0; m < records_.Length; m++) records_[m] = ReadInts2(var_is);
		researchPoint_ = ReadInts(var_is);
		researchPointTotal_ = ReadInts(var_is);
		svEva_ = ReadInts(var_is);
		fanParam_ = ReadInts(var_is);
		fanCategoryNum_ = ReadInts(var_is);
		hfp_ = ReadInts(var_is);
		sponsorMain_ = ReadInts(var_is);
		temp_sponsorMain_ = (int[])sponsorMain_.Clone();
		sponsorMainChangeWeek_ = ReadInts(var_is);
		scoutLv_ = ReadInts(var_is);
		scoutLvExp_ = ReadInts(var_is);
		scoutLvDispWin_ = ReadInts(var_is);
		trainingCategory_ = ReadInts2(var_is);
		clear_point = ReadInts2(var_is);
		ReadVectorInts(var_is, tpplay_battleRecode);
		ReadVectorInts(var_is, dungeonObjList_);
		UpdateDispOlder();
	}
}
}
