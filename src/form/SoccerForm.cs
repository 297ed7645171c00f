/*
 * Sets up and runs the soccer match screen: constants for screen states, layout and animation
 * timing, plus the per-match fields the rest of the form shares. Init picks the home stadium,
 * starts or restores the match in udat_.gm_, loads the map resources and creates an offscreen
 * whose render callbacks draw the view. It then enters the stadium state for a new match or the
 * edit state for a loaded one, or jumps straight to match end when a net battle is a forced loss.
 * The top bar is assembled from slices of one image and centred on wide screens. Script commands
 * are queued as int arrays and consumed by Script, and Finish releases everything Init allocated.
 */
using System;
using System.Threading;

using java.util;

namespace form
{
	/**************************************************
	 * 
	 * クラス名≪SoccerForm≫
	 * 
	 **************************************************/
	public partial class SoccerForm : MyFormBase
	{
		public SoccerForm()
			: base(2)
		{
		}
		
		#region 定数

		/// <summary>
		/// Status values 0 to 2 index the parallel STATUS_AMEFTO_NAME and STATUS_AMEFTO_COLOR
		/// arrays, so adding a status means adding an entry to both.
		/// </summary>
		public const int STATUS_AMEFTO_NORMAL   = 0;
		public const int STATUS_AMEFTO_SHORTPASS= 1;
		public const int STATUS_AMEFTO_LONGPASS = 2;
		/// <summary>
		/// Holds only two entries, unlike the three-entry name and colour tables.
		/// </summary>
		public static readonly int[] STATUS_AMEFTO_ANIME = new int[] {20,30};
		public static readonly string[] STATUS_AMEFTO_NAME = new String[]{"通常","ｼｮｰﾄﾊﾟｽ中心","ﾛﾝｸﾞﾊﾟｽ中心"};
		/// <summary>
		/// One packed RGB colour per status, in the same order as STATUS_AMEFTO_NAME.
		/// </summary>
		public static readonly int[] STATUS_AMEFTO_COLOR   = new int[]{
			bririlin.unity.ui.Graphics.GetColorOfRGB(  0,  0,  0),	/* 通常 */
			bririlin.unity.ui.Graphics.GetColorOfRGB(255,255, 84),	/* ｼｮｰﾄ */
			bririlin.unity.ui.Graphics.GetColorOfRGB( 31,143,255)	/* ロング */
			};
		
		/// <summary>
		/// Screen states stored in state_ and passed to ChangeState; values run from 0 to 17 with
		/// no gaps.
		/// </summary>
		public const int STATE_MAIN           =  0;	// 通常時
		public const int STATE_MATCHEND       =  1;	// 前半終了 / ｺｰﾄﾁｪﾝｼﾞ開始
		public const int STATE_MATCHEND2      =  2;	// 後半終了 / ｺｰﾄﾁｪﾝｼﾞ終了
		public const int STATE_MATCHFINISH    =  3;	// PK戦ﾊｲﾗｲﾄ開始
		public const int STATE_MATCHFINISH2   =  4;	// PK戦終了
		public const int STATE_MATCHFINISH3   =  5;	// 試合終了後呼び出し
		public const int STATE_MATCHFINISH4   =  6;	// PK戦ﾊｲﾗｲﾄ終了
		public const int STATE_MATCHFINISH5   =  7;	// 在庫の時の特別処理
		public const int STATE_EDIT           =  8;	// 選手編集
		public const int STATE_STADIUM        =  9;	// ｽﾀｼﾞｱﾑ移動
		public const int STATE_STADIUM_FADEOUT= 10;	// ﾌｪｰﾄﾞｱｳﾄ即アップ
		public const int STATE_BONUS_FAN      = 11;	// ﾎﾞｰﾅｽ発生
		public const int STATE_BONUS_INCOME   = 12;	// 得点ﾎﾞｰﾅｽ
		public const int STATE_BONUS_INCOME2  = 13;	// 得点ﾎﾞｰﾅｽ2
		public const int STATE_BONUS_MATCH_ELSE = 14;	// 他試合結果処理
		public const int STATE_BONUS_LEAGUE   = 15;	// 他試合結果処理
		public const int STATE_BONUS_NP_LV2    = 16;	// 他試合結果処理
		public const int STATE_BONUS_SPONSOR   = 17;	// スポンサー決定
		
		public static int VIEW_X     = 0;
		public static int VIEW_Y     = 23;
		public static int VIEW_W     = 240;
		public static int BOTTOM_INFO_BAR=0;
		/// <summary>
		/// Computed once when the type is initialised: 240 - 23 - 0 = 217. Because these are
		/// mutable statics, changing VIEW_Y or BOTTOM_INFO_BAR later does not update VIEW_H.
		/// </summary>
		public static int VIEW_H    = 240-VIEW_Y-BOTTOM_INFO_BAR;
		
		/**
		 * Pinch時のｽｹｰﾙのパディング
		 */
		public const int PINCH_SACLE_PADDING = 40;
		
		/**
		 * ｲﾍﾞﾝﾄ中の背景
		 */
		public const int ECM_MAINMENU  = 0;
		public const int ECM_MEMBER    = 1;
		public const int ECM_MEMBER2   = 2;
		public const int ECM_FORMATION_T1 = 3;
		public const int ECM_FORMATION_T2 = 4;
		public const int ECM_COAT      = 5;
		public const int ECM_COAT2     = 6;
		public const int ECM_END       = 7;
		
		/**
		 * 表示更新分割幅
		 */
		public const int E_F_W = 9;
		public const int E_F_H = 9;
		public const int E_F_OFFY = 10;
		public const int E_GRASS_W = 10;
		public const int E_GRASS_H = 10;
		
		/**
		 * ｽｸﾘﾌﾟﾄﾀｲﾌﾟ
		 */
		public const int SCR_EVENT = 0;
		/// <summary>
		/// Script command type codes, kept in element 0 of each int array queued in script_ and
		/// dispatched by Script.
		/// </summary>
		public const int SCR_WAIT = 1;
		public const int SCR_SCENE = 2;
		public const int SCR_SPECIAL = 3;
		public const int SCR_CARD = 4;
		public const int SCR_GM_CHANGESTATE = 5;
		
		public const int STADIUM_CAMERA_FADETIME= 25;

		/// <summary>
		/// Three ascending time thresholds for the stadium camera move, whose fade length is
		/// STADIUM_CAMERA_FADETIME.
		/// </summary>
		public static readonly int[] STADIUM_CAMERA_TIME = new int[]{ 20    , 185                 , 205                     };
		/// <summary>
		/// Five pairs of camera vectors; in every pair the second vector's y is the first's y plus
		/// 240 (for example -171 + 240 = 69, -210 + 240 = 30).
		/// </summary>
		public static readonly bririlin.unity.m3d4.util3d.Vector3D[][] STADIUM_CAERA_BASE_POS = new bririlin.unity.m3d4.util3d.Vector3D[][]{	/** 基本ｶﾒﾗ座標 */
			new bririlin.unity.m3d4.util3d.Vector3D[]{new bririlin.unity.m3d4.util3d.Vector3D(-480f,-171f,  0f),new bririlin.unity.m3d4.util3d.Vector3D(0f, 69f,0f)}/* ﾌｪｰﾄﾞｱｳﾄ用 */,
			new bririlin.unity.m3d4.util3d.Vector3D[]{new bririlin.unity.m3d4.util3d.Vector3D(-480f,-210f,  0f),new bririlin.unity.m3d4.util3d.Vector3D(0f, 30f,0f)}/* 開始位置 */,
			new bririlin.unity.m3d4.util3d.Vector3D[]{new bririlin.unity.m3d4.util3d.Vector3D(-480f,-143f,  0f),new bririlin.unity.m3d4.util3d.Vector3D(0f, 97f,0f)}/* 終了位置 */,
			new bririlin.unity.m3d4.util3d.Vector3D[]{new bririlin.unity.m3d4.util3d.Vector3D(-480f,-171f,  0f),new bririlin.unity.m3d4.util3d.Vector3D(0f, 69f,0f)}/* 戻り位置 */,
			new bririlin.unity.m3d4.util3d.Vector3D[]{new bririlin.unity.m3d4.util3d.Vector3D(-480f,-143f,  0f),new bririlin.unity.m3d4.util3d.Vector3D(0f, 97f,0f)}/* フェードアウト用 */
			};
		/// <summary>
		/// Like the other timing tables below, its values ascend, so each entry marks a later
		/// cut-off than the one before.
		/// </summary>
		public static readonly int[] STADIUM_BTMINFO_TIME = new int[]{ 20    , 65                  , 95                  , 115                     };
		public static readonly int[] BONUS_P_CYCLE = new int[]{ 20    , 50                  , 70                  , 95                      };
		// ｱﾆﾒﾀｲﾑﾃﾞｰﾀ
		public static readonly int[] BONUS_F_CYCLE = new int[]{30, 42, 102, 114, 144};
		public static readonly int[] BONUS_F_CYCLE_MAIN = new int[] {25, 40, 55, 60};
		/// <summary>
		/// Six entries, matching the six rows of bonus_in_param.
		/// </summary>
		public static readonly int[] BONUS_IN_CYCLE = new int[]{ 22    , 44                  , 66                  , 88                  , 110                  ,130};
		
		/// <summary>
		/// PBONUS_NP_LV_TIME and PBONUS_NP_LV_POPULAR have four ascending entries each; the
		/// TRAINING1 and T_GET tables have two.
		/// </summary>
		public static readonly int[] PBONUS_NP_LV_TIME = new int[]{ 0     , 40 , 55, 95 };
		public static readonly int[] PBONUS_NP_LV_POPULAR = new int[]{ 10     , 22 , 47, 77 };
		public static readonly int[] PBONUS_NP_LV_TRAINING1 = new int[]{ 10     , 232 };
		public static readonly int[] PBONUS_NP_LV_T_GET     = new int[]{ 42     , 62 };
		
		
		/**
		 * NPﾌｪｰｽﾞｱｯﾌﾟｲﾍﾞﾝﾄ
		 */
		public const int PBONUS_NP_LV_SANIME = 12; // ｱﾆﾒｽﾀｰﾄ
		/// <summary>
		/// Instance field despite its constant-style name; it can change per form.
		/// </summary>
		public int PBONUS_NP_LV_ADDEXP;       // 加算経験値
		
		/// <summary>
		/// Phase values 0 to 8 for the NP level-up display, held in pupAnimePage_ with pupAnimeCnt_
		/// as the counter.
		/// </summary>
		public const int PUP_P0_WAIT = 0;
		public const int PUP_P1_APPEAR = 1;
		public const int PUP_P2_WAIT = 2;
		public const int PUP_P3_EXPANIME = 3;
		public const int PUP_P4_WAIT = 4;
		public const int PUP_P5_METERANIME = 5;
		public const int PUP_P6_WAIT = 6;
		public const int PUP_P7_TRESURE = 7;
		public const int PUP_P8_WAIT = 8;
		
		
		/// <summary>
		/// Nine ascending entries, the same count as the PUP_P phase constants 0 to 8.
		/// </summary>
		public static readonly int[] PUP_ANIME = new int[]{ 5    , 13                  , 18                  , 38, 43, 63, 68             ,98, 103 };
		public static readonly int[] PUP_TRESURE_ANIME = new int[]{ 3    , 9                  , 11                  ,19 };
		
		/**
		 * 得点ﾎﾞｰﾅｽ設定
		 */
		public int PBONUS_ACTSCORE_MIN; 	// ﾎﾞｰﾅｽくじ最小得点数
		/// <summary>
		/// Instance fields with constant-style names, so they are set at run time, not fixed here.
		/// </summary>
		public int PBONUS_ACTSCORE_MAX; 	// ﾎﾞｰﾅｽくじ最大得点数
		
		/**
		 * スポンサー設定
		 */
		public const int SPONSOR_P0_WAIT = 0;
		/// <summary>
		/// Sponsor phases 0 to 2; SPONSOR_ANIME below has one ascending entry per phase.
		/// </summary>
		public const int SPONSOR_P1_METER = 1;
		public const int SPONSOR_P2_WAIT = 2;
		public static readonly int[] SPONSOR_ANIME = new int[]{ 5,           25,              30 };
		public int bonus_sponsorNum;
		
		/**
		 * ﾎﾟｰｽﾞ中の背景
		 */
		public const int SHOW_DEBUGDRAW2_NONE            = 0;
		/// <summary>
		/// Values for SHOW_DEBUGDRAW2, which stays below SHOW_DEBUGDRAW2_MAX.
		/// </summary>
		public const int SHOW_DEBUGDRAW2_THROUTHPASS     = 1;
		public const int SHOW_DEBUGDRAW2_AMEFTOLINE      = 2;
		public const int SHOW_DEBUGDRAW2_GOALPOS         = 3;
		public const int SHOW_DEBUGDRAW2_MAX             = 4;

		/**
		 * ﾄｯﾌﾟﾊﾞｰの種類
		 */
		public const int TBARTYPE_BLACK     = 0;
		/// <summary>
		/// Top bar part types 0 to 9, used as indices into TBAR_SX and TBAR_W.
		/// </summary>
		public const int TBARTYPE_T1        = 1;
		public const int TBARTYPE_T1_NAME   = 2;
		public const int TBARTYPE_T1_NAME_L1 = 3;
		public const int TBARTYPE_T1_NAME_L2 = 4;
		public const int TBARTYPE_CENTER    = 5;
		public const int TBARTYPE_T2_NAME   = 6;
		public const int TBARTYPE_T2        = 7;
		public const int TBARTYPE_SIDE1     = 8;
		public const int TBARTYPE_SIDE2     = 9;
		
		/**
		 * ｴﾃﾞｨｯﾄｶｰｿﾙ
		 */
		public const int ECIDX_KICKOFF     = 0;
		public const int ECIDX_KICKOFF_RAND= 1;
		public const int ECIDX_T1FORMATION = 2;
		public const int ECIDX_T1POTENTIAL = 3;
		public const int ECIDX_T2FORMATION = 4;
		public const int ECIDX_T2POTENTIAL = 5;
		
		// お客様数
		public const int CUSTOMER_MIN = 0;
		/// <summary>
		/// Upper bound paired with CUSTOMER_MIN for the customer count.
		/// </summary>
		public const int CUSTOMER_MAX = 100000;
		
		// パラメータ
		//  人気        ：人気の高さ。集客数に直接影響する。
		//　アシスト数　：今季のアシスト総数。（実装時には、リセットされない）
		//  ネーム      ：選手の一番下に表示される数値、今後利用先検討中
		//                ●宣伝力	ニュースやストアへの誘導数
		//                ●集客力	プレイヤー人気とリンク
		//                ●広告力	オーナー税収UP
		//                ●世間への露出度
		//  ファン人気　：チームのファンの数。
		private const float w_fan = 0.50f;
		private const float w_enemyWP = 0.05f;
		private const float w_sumPopular = 0.10f;
		public const int PLAYERPOPULARUP_NUM = 3; // 得点時の人気上昇人数
		
		// 接続タイプ
		public const int SETCONN_TYPE_MATCHFINISH = 0;
		public const int SETCONN_TYPE_PRI_MATCH   = 1;
		
		#endregion
		
		/// <summary>
		/// Static, so this list and playerPopularList below outlive any single form instance and
		/// are shared by all of them.
		/// </summary>
		private static java.util.Vector matchJoinList = new java.util.Vector();
		public  game.UserData udat_;
		public  int game_sec;
		public  int game_sec_old;
		private static bririlin.unity.m3d4.util3d.Vector3D weather_baseGPos = new bririlin.unity.m3d4.util3d.Vector3D();
		private static int[] weather_baseCPos = new int[2];
		public  int stadiumId_;
		public  static java.util.Vector playerPopularList = new java.util.Vector();

		public game.Player statusPlayer_;
		public int     statusPlayerChangeWait_;
		public int     statusAmeftoCnt_;
		
		/************************************************************
		 * ｸﾗｽ変数
		 ************************************************************/
		public int stateCnt_;	// 画面ｽﾃｰﾄの制御
		/// <summary>
		/// Current screen state, one of the STATE_ constants; ToString reports it.
		/// </summary>
		public int state_;
		private SubForm dialog_;
		private SubForm menu_;
		private int frame_;
		public  long proc_time;
		public  long draw_time;
		public static int GAME_VIEW_W;
		public static int GAME_VIEW_H;
		public  int scale_;
		public  int pinchScaleValue_;
		/// <summary>
		/// Created on the UI thread during Init and disposed in Finish; it stays null until the UI
		/// thread has run the creation step.
		/// </summary>
		private bririlin.unity.graphics.Offscreen offscreen_;
		private int[] offUpdateSRect = new int[]{0,0,0,0};
		public  bool buildTrackX_;
		public  bool buildTrachY_;
		public  bool isBuildTrack_;
		public  int buildDownX_;
		public  int buildDownY_;
		public  bool buildLock_;
		
		public  int touchBuildDragFrame_;
		
		/** ﾀｯﾁ操作中はﾀｯﾁでの操作をできないようにする */
		public  bool touchSkip_;
		/** ｾｰﾌ */
		public  bool autoSave_;
		/** ｶｰｿﾙ */
		public  int[] editCursor = new int[7];
		public  int[] editStock = new int[7];
		public int editCursorMode;	// 0:次へ 1:決定 2:現在へ
		public int editTeam;
		
		/** 画面移動中処理 */
		public java.util.Vector script_;
		public int bonus_p_cnt;
		public int bonus_p_index;
		public java.util.Vector bonus_p_list = new java.util.Vector();
		public int select_;
		public int select2_;
		public int scrollValue_;
		public int bonus_f_cnt;
		public int bonus_f_index;
		public int temp_fan;
		public int temp_assist;
		public int temp_nameValue;
		public int temp_addFan;
		public int temp_addAssist;
		public int temp_addNameValue;
		public int bonus_in_cnt;
		public int bonus_in_index;
		/// <summary>
		/// Six rows of two longs, one row per BONUS_IN_CYCLE entry.
		/// </summary>
		public long[][] bonus_in_param = java.util.JTool.MakeArray<long[][]>(new int[]{6,2});
		public int bonus_softKey;
		
		// 他試合表示関係
		public int pupAnimePage_;
		public int pupAnimeCnt_;
		
		// ﾒﾓﾘ計測用
		public static long CH_MEMORY_SUM = 0;
		public static long CH_MEMORY_OLD = 0;
		
		/// <summary>
		/// Static, so it is shared across instances rather than owned by one form.
		/// </summary>
		private static java.lang.JThread connThread_; // 試合終了後の接続
		
		// 画面移動関係
		public int stadiumMoveCnt_;

		/** 上のﾊﾞー表示ﾌﾗｸﾞ */
		private bool drawTopBar;
		
		/** ﾛｰﾄﾞﾌﾗｸﾞ */
		public bool isLoad_;
		
		/** 時間計測フラグ */
		public bool isTime_;
		public int isTimeCnt_;
		public bool isFromTime_Edit_;
		
		/** ｲﾍﾞﾝﾄｶｳﾝﾀｰ */
		private int loopCounter_;
		
		/** 全体再描画フラグ */
		private bool flg_allDraw;
		
		/**************************************************
		 * デバッグ用
		 **************************************************/
		public static readonly int[] TEST_STATE  = new int[]{ STATE_MAIN, STATE_EDIT, STATE_STADIUM };
		/// <summary>
		/// Parallel to TEST_STATE: index i names the state at TEST_STATE[i].
		/// </summary>
		public static readonly string[] TEST_STATE_NAME  = new String[]{"メイン","エディット","スタジアム"};
		
		public static int DISP_COPAREA      =     1;

		public static int FLG_PROCESSTIME   =     0;

		public static int SHOW_FPS          =     1;
		public static int SHOW_MEMORY       =     0;
		public static int SHOW_PDTIME       =     1;
		public static int SHOW_DRAWNUM      =     0;
		public static int SHOW_DEBUGDRAW    =     0;
		public static int SHOW_DEBUGDRAW2   =     0;
		
		public static int DEBUG_GK_MODE              =  0;    // 0以外でGKが動く
		/// <summary>
		/// Evaluated once at type initialisation from DEBUG_GK_MODE, which is declared first; it is
		/// 1 only when DEBUG_GK_MODE is exactly 1, and later changes to DEBUG_GK_MODE do not affect
		/// it.
		/// </summary>
		public static int DEBUG_PLAYER_NOTACT        =  DEBUG_GK_MODE != 1 ? 0 : 1;    // 0以外で選手が動かない
		public static int DEBUG_PASSSTOP_MODE        =  0;    // 0以外で次のﾊﾟｽ先でﾎﾞｰﾙが停止する
		public static int DEBUG_1KEYSTOP_MODE        =  0;    // 0以外で次のﾊﾟｽ先でﾎﾞｰﾙが停止する
		public static int DEBUG_WALLREFRECT          =  0;    //  1 0以外で壁ﾊﾞｰによる反射が行われる
		public static int DEBUG_3KEY_KICKTEST        =  1;    // キックの3キーテストプレイ
		public static int DEBUG_BALLTEST_MODE        =  0;    // ボール操作のテスト
		public static int DEBUG_BALLPLAYER           =  0;    // ボール操作プレイヤー
		public static int DEBUG_1KEYSTOP_MODE2       =  1;
		public static int DEBUG_8KEY_FAST            =  1;    // ８キーボタンで時間が進む
		public static int DEBUG_SCREENTRAVEL		 =  0;    // ステージスクロール情報の強制出力
		public static int DEBUG_START_STATE			 =  -1;    // スタートモードを特定のメニューにする時はここに入れる。
		public static int DEBUG_START_P1_TEAMID		 =	-1;
		public static int DEBUG_START_P2_TEAMID		 =	-1;
		public static int DEBUG_GAMETIMESTOP         =  0;
		public static int DEBUG_GAMEMODE_5KEY        =  0;
		public static int DEBUG_PKBATTLE_WIN = 0;

		/************************************************************
		 * Private処理
		 ************************************************************/
		public override String ToString()
		{
			// For example, a form in the stadium state prints as "SoccerForm:9".
			return "SoccerForm:" + state_;
		}
		

		
		internal bool touchDragCamera_;	// ｽﾜｲﾌﾟしてｶﾒﾗを動かす
		internal bool touchBuildDrag_;
		
		internal bririlin.unity.m3d4.util3d.Vector3D touchCameraSpeed_=new bririlin.unity.m3d4.util3d.Vector3D();
		internal bririlin.unity.m3d4.util3d.Vector3D touchCameraDecimal_=new bririlin.unity.m3d4.util3d.Vector3D();
		internal bririlin.unity.util.FastVector touchCameraPoint_=new bririlin.unity.util.FastVector();
		/// <summary>
		/// Paired with isUpdateStaticRender, which decides whether this count is cleared.
		/// </summary>
		public int updateStaticRenderNum = 0;	// ｽﾀﾃｨｯｸまたは、ｺｰﾄ選択ｴﾘｱの表示ﾌﾗｸﾞが変更された時
		public bool isUpdateStaticRender = false;			// 上の変数をｸﾘｱするかどうか
		
		//ここはクラス変数
		public static readonly int[][] softLabels_ = new int[][]{
			new int[]{16, 4},
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[]{3,0},
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
		};
		
		private int[] getScaleRange_tmp = new int[]{0, 0};
		public bool flg_priCustomerInStore;
		
		public static int temp_matchInfoJoin;
		public static int temp_selectQmId;
		
		
		/// <summary>
		/// Source x of each part inside resCom_.img[32], indexed by TBARTYPE. Both tables have ten
		/// entries, one per type.
		/// </summary>
		public static readonly int[] TBAR_SX = new int[] {
			/*TBARTYPE_BLACK*/99
		   ,/*TBARTYPE_T1 */ 0
		   ,/*TBARTYPE_T1_NAME*/14
		   ,/*TBARTYPE_T1_NAME_L1*/14
		   ,/*TBARTYPE_T1_NAME_L2*/80
		   ,/*TBARTYPE_CENTER*/99
		   ,/*TBARTYPE_T2_NAME*/141
		   ,/*TBARTYPE_T2*/226
		   ,/*TBARTYPE_SIDE1*/1
		   ,/*TBARTYPE_SIDE2*/227
		};
		/// <summary>
		/// Source widths per type. The main strip T1 + T1_NAME + CENTER + T2_NAME + T2 is 14 + 85 +
		/// 42 + 85 + 14 = 240, the base bar width used in the centring sums.
		/// </summary>
		public static readonly int[] TBAR_W = new int[] {
			/*TBARTYPE_BLACK*/17
		   ,/*TBARTYPE_T1 */ 14
		   ,/*TBARTYPE_T1_NAME*/85
		   ,/*TBARTYPE_T1_NAME_L1*/66
		   ,/*TBARTYPE_T1_NAME_L2*/19
		   ,/*TBARTYPE_CENTER*/42
		   ,/*TBARTYPE_T2_NAME*/85
		   ,/*TBARTYPE_T2*/14
		   ,/*TBARTYPE_SIDE1*/12
		   ,/*TBARTYPE_SIDE2*/12
		};

		/************************************************************
		 * 初期化
		 ************************************************************/
		public override bool Init()
		{
			// The base class runs first because apdat_ is used below and, elsewhere in this class,
			// view_ as well.
			base.Init();
			// udat_ must be set before anything else here, since every later step reads udat_.gm_.
			udat_ = game.UserData.GetInstance();
			menu_ = new SubForm(3, 1, 24);
			script_ = new java.util.Vector();
			
			// 対戦ﾁｰﾑの強制指定
			if(DEBUG_START_P1_TEAMID != -1 || DEBUG_START_P2_TEAMID != -1)
			{
				// Debug-only override: keeps the league index of the next scheduled battle but
				// swaps in the forced team ids.
				int[] leagueIndex = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
				udat_.gm_.SetBattleTeamId(DEBUG_START_P1_TEAMID, DEBUG_START_P2_TEAMID, leagueIndex[1]);
			}
			apdat_.camera.ChangeMode(2);
			
			// ﾎｰﾑ側のｽﾀｼﾞｱﾑ
			data.TeamData homeTeam = null;
			// homeAway_ 0 makes team slot 0 the host; any other value makes slot 1 the host. The
			// host's stadium picks the map.
			if(udat_.gm_.homeAway_ == 0)
			{
				homeTeam = apdat_.tData_[udat_.gm_.teamId_[0]];
			}
			else
			{
				homeTeam = apdat_.tData_[udat_.gm_.teamId_[1]];
			}
			stadiumId_ = homeTeam.stadium_;
			
			int startState = 0;
			// A fresh match is started, the user team's scorer list cleared and the customer count
			// set, then the stadium state follows. A loaded match clears isLoad_ so the next Init
			// starts fresh, and opens in the edit state.
			if(!isLoad_)
			{
				udat_.gm_.StartSoccerMatch();
				if(udat_.gm_.scorerListUserTeam.Size() > 0)
				{
					udat_.gm_.scorerListUserTeam.RemoveAllElements();
				}
				SetCustomerNum();
				startState = STATE_STADIUM;
			}
			else
			{
				isLoad_ = false;
				startState = STATE_EDIT;
			}
			// When a debug start state is set, no state change happens here.
			if(DEBUG_START_STATE == -1)
			{
				ChangeState(startState);
			}
			
			// ﾏｯﾌﾟﾘｿｰｽ
			if(apdat_.resMapChip_ != null)
			{
				// Any resource manager left over from an earlier form is disposed before being
				// replaced, so only one set is held at a time.
				apdat_.resMapChip_.Dispose();
			}
			apdat_.resMapChip_ = new bririlin.unity.ui.ResourceManager(null, null, null, null, null, null, null);
			// Map chips and map objects come from two different records, 6 and 7, of store 1.
			apdat_.resMapChip_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 6), 3);
			if(apdat_.resMapObject_ != null)
			{
				apdat_.resMapObject_.Dispose();
			}
			apdat_.resMapObject_ = new bririlin.unity.ui.ResourceManager(null, null, null, null, null, null, null);
			apdat_.resMapObject_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 7), 3);
			try
			{
				// If map creation throws, the exception is only logged and SetAllDraw is skipped,
				// so Init still returns true.
				game.Map.CreateMap(stadiumId_, apdat_.stadiumData_[stadiumId_].fileName_);
				SetAllDraw();
			}
			catch(System.Exception e)
			{
				bririlin.unity.util.Log.Info(e);
			}
			// Starts at 100 with a pinch value of 120; scale_ reads as a percentage.
			scale_ = 100;
			pinchScaleValue_ = 120;
			// The offscreen is created on the UI thread with DynamicRender, StaticRender and
			// GetLayoutMethod as callbacks, so its drawing goes through those methods.
			bririlin.unity.ui.IApplication.GetCurrentApp().RunOnUiThread(new ThreadStart(() => {
				offscreen_ = bririlin.unity.graphics.Offscreen.CreateOffscreen(
					new bririlin.unity.graphics.Offscreen.RenderMethod(DynamicRender),
					new bririlin.unity.graphics.Offscreen.RenderMethod(StaticRender),
					new bririlin.unity.graphics.Offscreen.GetLayoutMethod(GetLayoutMethod),
					0);
			}), true);
			
			bririlin.unity.ui.SoundPlayer sound = bririlin.unity.ui.SoundPlayer.GetInstance();
			sound.SetVolume(1, apdat_.sysSave_.ints[4] * 51);
			isTime_ = false;
			
			// Static flag marking that the soccer form is active; it is set on every Init.
			game.UserData.isSoccerForm_ = true;
			
			// 通信対戦の強制敗北
			if(udat_.IsNetBattleForceLose())
			{
				udat_.gm_.customerNum[0] = 0;
				if(!apdat_.CheckAlreadyEvent(260))
				{
					apdat_.ExecEvent(260, null, null);
				}
				// The starting list is emptied before refilling, so it holds each member's uid
				// exactly once.
				if(udat_.gm_.stamenMemerList_.Size() > 0)
				{
					udat_.gm_.stamenMemerList_.RemoveAllElements();
				}
				for(int i = 0; i < udat_.memberPDataist_.Size(); i++)
				{
					data.PlayerData member = (data.PlayerData)udat_.memberPDataist_.ElementAt(i);
					udat_.gm_.stamenMemerList_.AddElement(new java.lang.JInteger(member.uid_));
				}
				ChangeState(STATE_MAIN);
				udat_.gm_.ChangeState(1);
				udat_.gm_.halfTime = true;
				udat_.gm_.gameTime_ = game.GameManager.HALFTIME;
				udat_.gm_.SetMatchScore(0, 1);
				
				// ｶｰﾄﾞによる出場停止の更新
				for(int i = 0; i < udat_.memberPDataist_.Size(); i++)
				{
					data.PlayerData member = (data.PlayerData)udat_.memberPDataist_.ElementAt(i);
					if(member.card_[3] == 0)
					{
						if(!bririlin.unity.util.BitUtil.Check(member.flag_, 16))
						{
							if(member.card_[1] >= 3 || member.card_[2] >= 1)
							{
								member.card_[3] = 1;
							}
						}
					}
					else if(member.card_[3] == 1)
					{
						member.card_[3] = 0;
						member.card_[1] = 0;
						member.card_[2] = 0;
					}
				}
				// Overrides the main state set above, so the forced-loss form opens at match end.
				ChangeState(STATE_MATCHEND);
			}
			return true;
		}
		
		/// <summary>
		/// Only asks for a full redraw through SetAllDraw; the offscreen object itself is kept.
		/// </summary>
		public void ResetOffscreen()
		{
			SetAllDraw();
		}
		
		private void InitOffscreen(bririlin.unity.ui.Graphics g)
		{
			// Fills the game view area in green before the top bar is drawn over its top.
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 255, 0));
			g.FillRect(VIEW_X, VIEW_Y, VIEW_W, VIEW_H);
			
			data.TeamData team1 = apdat_.tData_[udat_.gm_.teamId_[0]];
			data.TeamData team2 = apdat_.tData_[udat_.gm_.teamId_[1]];
			surface.GameView view = surface.GameView.GetInstance();
			// Worked layout at width 320: offN is 30, so the bar is 240 + 60 = 300 wide and x =
			// (320 - 300) / 2 = 10. T1 sits at 10, T1 name at 24 (width 115), centre at 139, T2
			// name at 181 (width 115), and T2 at 296, ending at 310. Side fills cover 0-10 and
			// 310-320.
			int offN = GetTopBarOffN();
			int x = main.AppData.ClampMin((view.GetGameWidth() - (240 + offN * 2)) / 2, 0);
			
			// 両端
			if(x > 0)
			{
				Draw_topBarParts(g, TBARTYPE_SIDE1, 0, x);
				Draw_topBarParts(g, TBARTYPE_SIDE2, view.GetGameWidth() - x, x);
			}
			int t1X = x;
			Draw_topBarParts(g, TBARTYPE_T1, x, TBAR_W[TBARTYPE_T1]);
			x += TBAR_W[TBARTYPE_T1];
			int t1NameX = x;
			Draw_topBarParts(g, TBARTYPE_T1_NAME, x, TBAR_W[TBARTYPE_T1_NAME] + offN);
			x += TBAR_W[TBARTYPE_T1_NAME] + offN;
			Draw_topBarParts(g, TBARTYPE_CENTER, x, TBAR_W[TBARTYPE_CENTER]);
			x += TBAR_W[TBARTYPE_CENTER];
			int t2NameX = x;
			Draw_topBarParts(g, TBARTYPE_T2_NAME, x, TBAR_W[TBARTYPE_T2_NAME] + offN);
			x += TBAR_W[TBARTYPE_T2_NAME] + offN;
			int t2X = x;
			Draw_topBarParts(g, TBARTYPE_T2, x, TBAR_W[TBARTYPE_T2]);
			
			// ﾕﾆﾌｫｰﾑ
			apdat_.DrawSeb(g, t1X + 1, 4, apdat_.resCom_.seb[28], apdat_.resCom_.img[33], udat_.selectUniform_);
			apdat_.DrawSeb(g, t2X + 1, 4, apdat_.resCom_.seb[28], apdat_.resCom_.img[33], team2.uniform_);
			
			// ﾁｰﾑ名
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 241, 255));
			// Names are drawn at offN / 2 + 43 from each name slot's start, the same anchor
			// GetDrawTBAROff returns for callers.
			g.DrawString(team1.name_, (float)(t1NameX + offN / 2 + 43), 4f, 2);
			g.DrawString(team2.name_, (float)(t2NameX + offN / 2 + 43), 4f, 2);
		}
		
		/// <summary>
		/// Name slots widen by 30 pixels each once the game view is wider than the 240 base.
		/// </summary>
		public int GetTopBarOffN()
		{
			int offN = 0;
			if(surface.GameView.GetInstance().GetGameWidth() > 240)
			{
				offN = 30;
			}
			return offN;
		}
		
		/// <summary>
		/// Repeats the x walk of InitOffscreen. It returns the T1 block start, either name anchor,
		/// or for any other type the start of the T2 block. With width 320 the results are 10 (T1),
		/// 24 + 15 + 43 = 82 (T1 name), 181 + 58 = 239 (T2 name) and 296 otherwise.
		/// </summary>
		public int GetDrawTBAROff(int type)
		{
			int offN = GetTopBarOffN();
			int x = main.AppData.ClampMin((view_.GetGameWidth() - (240 + offN * 2)) / 2, 0);
			if(type == TBARTYPE_T1)
			{
				return x;
			}
			x += TBAR_W[TBARTYPE_T1];
			if(type == TBARTYPE_T1_NAME)
			{
				return x + offN / 2 + 43;
			}
			x += TBAR_W[TBARTYPE_T1_NAME] + offN;
			x += TBAR_W[TBARTYPE_CENTER];
			if(type == TBARTYPE_T2_NAME)
			{
				return x + offN / 2 + 43;
			}
			x += TBAR_W[TBARTYPE_T2_NAME] + offN;
			return x;
		}
		
		/// <summary>
		/// Draws a part at its default width from TBAR_W.
		/// </summary>
		public void Draw_topBarParts(bririlin.unity.ui.Graphics g, int type, int dx)
		{
			Draw_topBarParts(g, type, dx, TBAR_W[type]);
		}
		
		public void Draw_topBarParts(bririlin.unity.ui.Graphics g, int type, int dx, int w)
		{
			// All parts are 22 pixels tall (VIEW_Y - 1) and drawn at y 0.
			int h = VIEW_Y - 1;
			// The team blocks and centre are drawn once at width w. T1 also gets a 3-pixel slice
			// one pixel to its left, and T2 one at its right edge (dx - 1 + w). Types not listed
			// in any branch draw nothing.
			if(type == TBARTYPE_T1 || type == TBARTYPE_T2 || type == TBARTYPE_CENTER)
			{
				g.DrawImage(apdat_.resCom_.img[32], (float)dx, 0f, TBAR_SX[type], 0, w, h);
				if(type == TBARTYPE_T1)
				{
					g.DrawImage(apdat_.resCom_.img[32], (float)(dx - 1), 0f, TBAR_SX[type] + 1, 0, 3, h);
				}
				else if(type == TBARTYPE_T2)
				{
					g.DrawImage(apdat_.resCom_.img[32], (float)(dx - 1 + w), 0f, TBAR_SX[type] + 1, 0, 3, h);
				}
			}
			else if(type == TBARTYPE_T1_NAME)
			{
				// When widened, the T1 name is built from the 66-pixel L1 head plus tiled L2
				// pieces. For w 115 that is 66, then 49 filled as 19 + 19 + 11.
				if(w <= TBAR_W[type])
				{
					g.DrawImage(apdat_.resCom_.img[32], (float)dx, 0f, TBAR_SX[type], 0, w, h);
				}
				else
				{
					g.DrawImage(apdat_.resCom_.img[32], (float)dx, 0f, TBAR_SX[TBARTYPE_T1_NAME_L1], 0, TBAR_W[TBARTYPE_T1_NAME_L1], h);
					dx += TBAR_W[TBARTYPE_T1_NAME_L1];
					w -= TBAR_W[TBARTYPE_T1_NAME_L1];
					Draw_topBarTiled(g, TBARTYPE_T1_NAME_L2, dx, w, h);
				}
			}
			else if(type == TBARTYPE_BLACK || type == TBARTYPE_T2_NAME || type == TBARTYPE_SIDE1 || type == TBARTYPE_SIDE2)
			{
				// These types repeat their own slice when wider than their default width; at the
				// default or less a single cropped slice is drawn.
				if(w <= TBAR_W[type])
				{
					g.DrawImage(apdat_.resCom_.img[32], (float)dx, 0f, TBAR_SX[type], 0, w, h);
				}
				else
				{
					Draw_topBarTiled(g, type, dx, w, h);
				}
			}
		}
		
		/** 指定ﾊﾟｰﾂを横に並べて描画 */
		private void Draw_topBarTiled(bririlin.unity.ui.Graphics g, int srcType, int dx, int w, int h)
		{
			int rest = w;
			int offX = 0;
			while(rest > 0)
			{
				// Each piece is bounded to between 1 and the source width, so the last piece takes
				// the remainder and the loop ends once rest reaches 0. A w of 0 or less draws
				// nothing.
				int partW = main.AppData.Clamp(rest, 1, TBAR_W[srcType]);
				g.DrawImage(apdat_.resCom_.img[32], (float)(dx + offX), 0f, TBAR_SX[srcType], 0, partW, h);
				rest -= partW;
				offX += partW;
			}
		}
		
		/************************************************************
		 * ｽｸﾘﾌﾟﾄ
		 ************************************************************/
		public int[] GetFirstScript()
		{
			// Returns null on an empty queue; Script only calls this while the queue is non-empty.
			if(script_.Size() == 0)
			{
				return null;
			}
			return (int[])script_.FirstElement();
		}
		
		public void ClearScript()
		{
			script_.RemoveAllElements();
		}
		
		public void AddCommandWait(int wait)
		{
			// Each command is an int array whose element 0 is its SCR_ type and whose later
			// elements are its arguments.
			script_.AddElement(new int[]{SCR_WAIT, wait});
		}
		
		public void AddCommandEvent(int evtId)
		{
			script_.AddElement(new int[]{SCR_EVENT, evtId});
		}
		
		public void AddCommandScene(int on)
		{
			script_.AddElement(new int[]{SCR_SCENE, on});
		}
		
		public void AddCommandSpecial(int[] arg)
		{
			if(arg == null)
			{
				// A null argument list becomes empty, so the command is just the single element
				// SCR_SPECIAL.
				arg = new int[0];
			}
			int[] command = new int[arg.Length + 1];
			command[0] = SCR_SPECIAL;
			if(arg.Length > 0)
			{
				java.lang.JSystem.Arraycopy(arg, 0, command, 1, arg.Length);
			}
			script_.AddElement(command);
		}
		
		public void AddCommandCard(int card, int team, int p_id)
		{
			// Element 1 starts at 0 and serves as the frame counter that Script advances.
			script_.AddElement(new int[]{SCR_CARD, 0, card, team, p_id});
		}
		
		public void AddCommandGMChangeState(int gm_state)
		{
			script_.AddElement(new int[]{SCR_GM_CHANGESTATE, gm_state});
		}
		
		public void Script()
		{
			// Runs queued commands until one must wait. SCR_SCENE and SCR_GM_CHANGESTATE are
			// consumed and the loop continues. SCR_WAIT pushes a wait form, and SCR_EVENT and
			// SCR_SPECIAL are only removed; each of those three ends the call. The 10000 cap stops
			// runaway loops and logs only when DEBUG_CMD is set.
			int loop = 0;
			while(script_.Size() > 0)
			{
				loop++;
				if(loop >= 10000)
				{
					if(bririlin.common.cfg.Config.DEBUG_CMD)
					{
						bririlin.unity.util.Log.Info("■SoccerForm.java script() cnt = 10000", null);
					}
					break;
				}
				int[] command = GetFirstScript();
				int type = command[0];
				if(type == SCR_WAIT)
				{
					Push(SubForm.MakeWait(command[1]));
					script_.RemoveElementAt(0);
				}
				else if(type == SCR_EVENT)
				{
					script_.RemoveElementAt(0);
				}
				else if(type == SCR_SCENE)
				{
					script_.RemoveElementAt(0);
					continue;
				}
				else if(type == SCR_SPECIAL)
				{
					script_.RemoveElementAt(0);
				}
				else if(type == SCR_CARD)
				{
					// On the first pass the manager switches to state 10 with the card details and
					// a random pattern from 4. Each call adds one to the counter. When it reaches
					// the last WAIT_CARD value, state 0 is restored and the command removed, so
					// with a final value of N the card finishes on the Nth call.
					if(command[1] == 0)
					{
						udat_.gm_.ChangeState(10);
						udat_.gm_.time_card = command[2];
						udat_.gm_.time_team = command[3];
						udat_.gm_.time_pId = command[4];
						udat_.gm_.time_animePattern = game.GameUtil.Random(4);
					}
					command[1]++;
					if(command[1] >= game.GameManager.WAIT_CARD[game.GameManager.WAIT_CARD.Length - 1])
					{
						udat_.gm_.ChangeState(0);
						script_.RemoveElementAt(0);
						continue;
					}
				}
				else if(type == SCR_GM_CHANGESTATE)
				{
					udat_.gm_.ChangeState(command[1]);
					script_.RemoveElementAt(0);
					continue;
				}
				// Reached by any command that stops processing for this call; a card still in
				// progress stays at the front of the queue.
				break;
			}
		}
		
		public override bool Resume()
		{
			return true;
		}
		
		public override bool Finish()
		{
			// Undoes Init's allocations: both map resource managers and the offscreen are disposed
			// and nulled, and the map and team references are dropped before a garbage collection
			// request.
			if(apdat_.resMapChip_ != null)
			{
				apdat_.resMapChip_.Dispose();
			}
			apdat_.resMapChip_ = null;
			if(apdat_.resMapObject_ != null)
			{
				apdat_.resMapObject_.Dispose();
			}
			apdat_.resMapObject_ = null;
			if(offscreen_ != null)
			{
				offscreen_.Dispose();
			}
			offscreen_ = null;
			apdat_.map_ = null;
			udat_.teams_ = null;
			java.lang.JSystem.Gc();
			return true;
		}
	}
}
