/*
 * Holds one achievement record parsed from a tab-separated row, plus its per-save progress (state,
 * new mark, achievement date), which is written and read as a small binary block. It also holds
 * the static logic that runs after a match. ChBonusEvent picks one FLAG_DISP_* bit for the match
 * and walks TERA_MODE_LIST, finding records through GetFanBonusData or GetFanBonusDataList. Each
 * matching record goes to SetBPFData, which scales its rewards, appends an Object[] laid out by
 * the BFD_* indices to bonus_f_data1 and marks the record achieved. It then queues world-map
 * treasure, big-win and thanks-match entries through the SetBPFData_* methods. The static apdat_
 * and udat_ are set only by the constructors, so a HistoryData must be built before the static
 * methods run.
 */
using System;
using java.io;
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using game;
using data;

/// <summary>
/// 歴史推移データ
/// </summary>
///////////////////////////////////////////////////////////////////////////////

namespace data
{
	/// <summary>
	/// id_, flag_, state_ and new_ are used here but not declared in this class, so they are
	/// inherited members; flag_ holds the FLAG_* bits read from the last column of the row.
	/// </summary>
	public class HistoryData : BaseData
	{
	
		/// １回必要なのは、それ以降はなくても良い
		public const int FLAG_GROUND      		=      1;
		/// <summary>
		/// When this bit is set, SetBPFData stores ADDPOPULAR_GENERIC in the BFD_POPULAR slot
		/// instead of 0.
		/// </summary>
		public const int FLAG_POPULARUP   		=      2;	// | 特定の人気UPと抱き合わせ
		/// <summary>
		/// IsExistNew counts a record's new mark only when this bit is set.
		/// </summary>
		public const int FLAG_HISTORY_DISP		=      4;	/// 履歴に表示する場合に立てる
		public const int FLAG_GOAL_50 	  		= 1 <<  3;	/// 50点目の入った時
		public const int FLAG_GOAL_100 			= 1 <<  4;	/// 100点目の入った時
		public const int FLAG_TRAININGAURA		= 1 <<  5;	// | トレーニングオーラの限界突破可能時
		public const int FLAG_NOTDISP_UNTILFIND	= 1 <<  6;	/// 対象を発見するまでは達成しても表示をしない
		/// 達成された時の約束で出るのはいつも１つ
		public const int FLAG_DISP_NORMAL 		= 1 <<  7;	/// 通常日付
		public const int FLAG_DISP_NB 			= 1 <<  8;	/// 日本代表の日付
		public const int FLAG_DISP_FRIEND 		= 1 <<  9;	/// フレンドの日付
		
		public const int DISPTIMING_AFTERMATCH	= 0;	/// 試合後すぐに発動を確認し追加ボーナスが出た場合は出す
		public const int DISPTIMING_MAINWINDOW	= 1;	/// メイン画面で発動が始まったら追加ボーナスが出る
	
		/// <summary>
		/// Indices into the five-int param array; BPF_END (5) sizes the arrays built by the
		/// SetBPFData_* methods and matches the five columns Load reads.
		/// </summary>
		public const int BPF_UP_FAN   		= 0;
		public const int BPF_UP_ASSIST  	= 1;
		public const int BPF_UP_NAMEVALUE  	= 2;
		public const int BPF_HNUM   		= 3;
		public const int BPF_HACT   		= 4;
		public const int BPF_END			= 5;	// 最後の値に+1の番号を入れる
		
		public const int BP_HACT_JAMPGLAD 	  	= 0;	/// ジャンプ喜びモーション。よく使う
		public const int BP_HACT_SAD 	 	  	= 1;	/// 残念モーション
		public const int BP_HACT_KICK 	 	  	= 2;	/// キックモーション
		public const int BP_HACT_GETTROPHY 	  	= 3;	/// トロフィーをもらうモーション
		public const int BP_HACT_JAMPGLAD_ROTATE= 4;	/// くるくるジャンプ喜び(6,24,30)
		public const int BP_HACT_KICK_SAVE	  	= 5;	/// キック＆ゴールキーパー(40,50,60)
		public const int BP_HACT_CHEERS		  	= 6;	/// 乾杯モーション
		public static readonly int[] BP_HJGROTATE_TIME = { 6, 24, 30 };
		public static readonly int[] BP_KICKSAVE_TIME = { 40, 50, 60 };
		/// <summary>
		/// Order in which ChBonusEvent evaluates term modes, which is also the order their entries
		/// land in bonus_f_data1.
		/// </summary>
		public static readonly int[] TERA_MODE_LIST = { 0, 13, 1, 28, 2, 21, 15, 16, 3, 14, 4, 5, 6, 7, 8, 9, 10, 11, 12, 18, 29, 30 };

		public const int TERM_MODE_WIN   					= 0;		// 勝利時
		public const int TERM_MODE_DRAW   					= 13;		// 引き分け時
		public const int TERM_MODE_LOSE  					= 1;		// 敗北時
		public const int TERM_MODE_WIN_CONSECUTIVE 			= 2;		// 連続勝利時
		public const int TERM_MODE_VICTORY_QUEST_1M			= 15;		// クエスト１本勝負
		public const int TERM_MODE_VICTORY_QUEST_T			= 16;		// クエストトーナメント
		public const int TERM_MODE_VICTORY_LEAGUE			= 3;		// リーグ戦勝利時
		public const int TERM_MODE_SCORERANKING 			= 14;		// 得点ランキング１位
		public const int TERM_MODE_SCORE3  					= 4;		// 3-3対戦時
		public const int TERM_MODE_HATTRICK  				= 5;		// ハットトリック
		public const int TERM_MODE_GAMEPLAYNUM  			= 6;		// 試合出場数
		public const int TERM_MODE_GOAL_CONSECUTIVE 		= 7;		// 連続得点
		public const int TERM_MODE_GOAL_TOTAL 				= 8;		// 生涯得点数
		public const int TERM_MODE_DEBUT_YOUTH				= 9;		// ユースデビュー
		public const int TERM_MODE_DEBUT_TRADE				= 10;		// トレードデビュー
		public const int TERM_MODE_SVISOR_WINNUM			= 11;		// 自分が所属するチームの監督が勝った時
		public const int TERM_MODE_CUSTOMER_TOTAL			= 12;		// お客さんの累計入場者数の更新
		public const int TERM_MODE_NUM_FAN					= 17;		// ファン増えていく
		public const int TERM_MODE_POPULAR					= 18;		// 人気値
		public const int TERM_MODE_HAVE_MONEY				= 19;		// 所持金
		public const int TERM_MODE_TOTAL_COIN				= 20;		// 累積獲得スター
		public const int TERM_MODE_SCORELESS_CONSECUTIVE	= 21;		// 無得点の連続
		public const int TERM_MODE_AWARD_MVP				= 22;		// MVP獲得
		public const int TERM_MODE_AWARD_ELECTREP			= 23;		// 優秀選手獲得
		public const int TERM_MODE_AWARD_TOP_GOALER			= 24;		// 得点王獲得
		public const int TERM_MODE_AWARD_VEST_ELEVEN		= 25;		// ベストイレブン獲得	
		public const int TERM_MODE_AWARD_HATTRICK			= 26;		// ハットトリック王獲得	
		public const int TERM_MODE_AWARD_50MATCH			= 27;		// ２年完了（試合数50に達した）
		public const int TERM_MODE_NOTWINNUM				= 28;		// 接戦を落とした
		public const int TERM_MODE_WINNUM_FRIEND			= 29;		// フレンドでの勝利数
		public const int TERM_MODE_WINNUM_NB				= 30;		// 日本代表での勝利数
		public const int TERM_MODE_MAP_ALLCLEAR				= 31;		/// ワールドマップ全クリア

		/// 試合結果初回取得ボーナスで渡すデータ
		public const int BFD_DATATYPE 				= 0;	/// Intのデータタイプ
		public const int BFD_TOPSTR	  				= 1;	/// Strの表示メッセージ
		public const int BFD_TOPSTRLEN	  			= 2;	/// Intのメッセージ長
		public const int BFD_PARAM 					= 3;	/// int[]の付け足す数値
		public const int BFD_DISPTYPE				= 4;	/// Intのキャラ表示の種類
		public const int BFD_CHARAINDEXARY			= 5;	/// int[]のキャラ表示用のデータインデックスさん
		public const int BFD_POPULAR				= 6;	/// Intの　人気カテゴリUP
		public const int BFD_HISTORYDATA			= 7;	/// HistoryDataデータ
		public const int BFD_WMDATA					= 8;	/// WorldMapDataデータ
		public const int BFD_WMDATA_SUCCESSINDEX	= 9;	/// Intの挑戦成功したインデックス
		public const int BFD_WMDATA_RANDITEMDATA	= 10;	/// ランダムアイテムに入った
		public const int BFD_WMDATA_ENEMYTEAMDATA	= 11;	/// 相手チームデータ

		/// データタイプ
		public const int DATATYPE_NORMAL			= 0;	/// 通常称号みたいに試合数などが多い場合
		public const int DATATYPE_WMTRESURE			= 1;	/// 宝箱
		public const int DATATYPE_GREATVICTORY		= 2;	/// 圧勝
		public const int DATATYPE_THANKSMATCH		= 3;	/// 対戦終了

		/// ボーナス演出時に出すキャラクタの種類
		public const int DISPCHARATYPE_GENERIC		= 0;	/// 汎用的
		public const int DISPCHARATYPE_PLAYER		= 1;	/// プレイヤー
		public const int DISPCHARATYPE_SVISOR		= 2;	/// スーパバイザ
		public const int DISPCHARATYPE_ENEMYTEAM	= 3;	/// 試合相手チーム
		public const int DISPCHARATYPE_PLAYER_AND_ENEMY	= 4;	/// プレイヤーと試合相手チーム

		public const int ADDPOPULAR_GENERIC			= 1;	/// BFD_POPULARの汎用
		public const int ADDPOPULAR_PLAYER			= 3;	/// 1人でもMVPならこれになる

		/// 達成情報
		public const int ACHIVE_YEAR 			= 0;		/// 達成年
		public const int ACHIVE_MONTH			= 1;		/// 達成月
		public const int ACHIVE_WEEK 			= 2;		/// 達成週
		/// <summary>
		/// Values of state_; ChangeState raises the new mark only on entry into STATE_ACHIEVE.
		/// </summary>
		public const int STATE_UNFINDED 		= 0;		/// 未発見
		public const int STATE_NOTACHIEVE_SEE 	= 1;		/// 未達成だが見方はわかる
		public const int STATE_ACHIEVE 			= 2;		/// 発見済み達成

		/// 発動したときに人気度アップに抱き合わせをするか
		public const int POPULARUPINFO_NONE 	= 0;	/// しない
		public const int POPULARUPINFO_ALL 		= 1;	/// チーム全体で（可能であれば）
		public const int POPULARUPINFO_PLAYER 	= 2;	/// 選手個別で（可能であれば）
		
		/// <summary>
		/// Queue of presentation entries shared by all records; this class only appends to it, and
		/// ChBonusEvent later scans it for a hat-trick entry.
		/// </summary>
		public static java.util.Vector bonus_f_data1 = new java.util.Vector();
		/// <summary>
		/// Scratch list reused by the treasure and big-win builders; each one empties it before
		/// copying the first 11 members.
		/// </summary>
		private static Vector playerList = new Vector();
		
		/// <summary>
		/// Shared singletons reassigned by every constructor; the static methods rely on them being
		/// set.
		/// </summary>
		public static AppData apdat_;
		public static UserData udat_;

		public HistoryData()
		{
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}

		/// <summary>
		/// Parses a table row right away, so the record's fixed data is ready but achiveDay_ stays
		/// null until NewGame.
		/// </summary>
		public HistoryData( String src )
		{
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
			Load( src );
		}

		public String message_;		// 演出時のメッセージ
		public String info_name_;	// 初回取得画面に出る達成しました以下の文言

		/// <summary>
		/// termMode_ picks the check in ChBonusEvent, and termModeIndex_ is the sub-key
		/// GetFanBonusData matches for modes with several tiers.
		/// </summary>
		public int dispTiming_;		// 画面の表示のタイミング										DISPTIMING_*
		public int termMode_;		// 表示すタイミング												TERM_MODE_*
		public int termModeIndex_;	// 上記で選んだモードで複数の種類があった場合は0から指定
		/// <summary>
		/// Threshold compared with a game counter; most modes need exact equality, some need a
		/// crossing, and CUSTOMER_TOTAL scales it by 10000.
		/// </summary>
		public long termModeValue_;	// 上記の条件の値
		public int dispCharaType_;	// ボーナス演出時に出すキャラクタの種類		DISPCHARATYPE_*
		/// <summary>
		/// Five ints indexed by BPF_*; SetBPFData copies them before scaling, so the table values
		/// themselves are never changed there.
		/// </summary>
		public int[] param;			// 表示情報
		public int clearPt_;		// 表彰時に足されるクリアポイント
		public int trophy_;			// 表彰時に表示されるトロフィー（アイテムNo）
		public int popularUpInfo_;	// 発動したときに人気度アップに抱き合わせをするか	POPULARUPINFO_*
		public int addCoinNum_;		// 発動したときに渡すスター個数	
		public int leagueData_;		// リーグは何位を取るか[1以上の引数がある場合はそれが満たされているか]
		public String explain_;		// 初回取得画面表示文言
		/// <summary>
		/// Allocated with three entries by NewGame; Deserialize reads into it, so NewGame must run
		/// first.
		/// </summary>
		public int[] achiveDay_;	// 達成した場合達成日を入れておく

		/// <summary>
		/// Reset and set at the start of each ChBonusEvent call, then read by every SetBPFData call
		/// that follows.
		/// </summary>
		public static int eventDispFlag_;		// この試合結果で発動している演出項目	FLAG_DISP_*

		/// <summary>
		/// Fields are read in a fixed column order, 20 columns in all, so a row needs at least 20
		/// tab-separated fields; extra trailing fields are ignored.
		/// </summary>
		public void Load(String src)
		{
			int sc = 0;
			String[] sa = StringUtil.Split(src, "\t");
			
			id_ = JInteger.ParseInt( sa[ sc++ ] );
			message_ = sa[ sc++ ];
			info_name_ = sa[ sc++ ];
			dispTiming_ = JInteger.ParseInt(sa[ sc++ ]);
			termMode_ = JInteger.ParseInt( sa[ sc++ ] );
			termModeIndex_ = JInteger.ParseInt( sa[ sc++ ] );
			String titem = sa[ sc++ ];
			// Only this column may be empty, which yields 0; the other numeric columns go straight
			// to ParseInt.
			if(StringEx.Length(titem) > 0)	termModeValue_ = JLong.ParseLong( titem );
			else							termModeValue_ = 0;
			dispCharaType_ = JInteger.ParseInt(sa[ sc++ ]);
			
			// Always five entries, consumed as columns 9 through 13 of the row.
			param = new int[5];
			for(int i=0; i<param.Length;i++){ 	param[i] = JInteger.ParseInt( sa[ sc++ ] ); 	}
			clearPt_ = JInteger.ParseInt( sa[ sc++ ] );
			trophy_ = JInteger.ParseInt( sa[ sc++ ] );
			popularUpInfo_ = JInteger.ParseInt( sa[ sc++ ] );
			addCoinNum_ = JInteger.ParseInt(sa[ sc++ ] );
			leagueData_ = JInteger.ParseInt(sa[ sc++ ] );
			explain_ = sa[ sc++ ];
			flag_ = JInteger.ParseInt( sa[ sc++ ] );
		}

		/// <summary>
		/// Resets per-save progress and allocates the date array that Serialize and Deserialize
		/// iterate over.
		/// </summary>
		public void NewGame()
		{
			new_ = false;
			achiveDay_ = new int[3];
			state_ = STATE_UNFINDED;
		}

		/// <summary>
		/// Layout is one short for state, one boolean for the new mark, then one short per date
		/// entry; the casts keep only 16 bits of each value.
		/// </summary>
		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteBoolean(os, new_);	
			for(int i=0; i<achiveDay_.Length; i++){
				StreamUtil.WriteShort(os, (short)achiveDay_[i]);
			}				
		}		

		/// <summary>
		/// Must read in exactly the order Serialize writes; the number of date shorts read comes
		/// from the current achiveDay_ length.
		/// </summary>
		public void Deserialize(java.io.InputStream _is)
		{
			state_ 		  = StreamUtil.ReadShort(_is);
			new_ 	 	  = StreamUtil.ReadBoolean(_is);
			for(int i=0; i<achiveDay_.Length; i++){
				achiveDay_[i]  = StreamUtil.ReadShort(_is);
			}
		}

		/// 状態を変更（新着を考慮にいれた設定）
		public void ChangeState(int state)
		{
			// For example, UNFINDED to ACHIEVE sets new_, while ACHIEVE to ACHIEVE or any other
			// change leaves new_ as it was.
			if(state_ != STATE_ACHIEVE && state == STATE_ACHIEVE)	{	new_ = true;	}
			state_ = state;
		}
		

		// ボーナスイベント処理本体

		/// キャラ指定なしで登録
		public static void SetBPFData(HistoryData fb_data, string topMessage, int[] param)
		{
			// With -1 as the character id, a DISPCHARATYPE_PLAYER record ends up showing the array
			// {-1}.
			SetBPFData(fb_data, topMessage, param, -1);
		}

		public static void SetBPFData(HistoryData fb_data, string topMessage, int[] param, int charaDataId)
		{
			// A record without the current match's display bit returns here, adding no entry and
			// leaving its state untouched.
			if(!BitUtil.Check(fb_data.flag_, eventDispFlag_)){	return;	}

			int[] charaIdAry = null;
			PlayerData pdata;

			switch (fb_data.dispCharaType_)
			{
				case DISPCHARATYPE_GENERIC:		
					{
						// Uses the first param[BPF_HNUM] members in list order, so the team list
						// must hold at least that many players.
						charaIdAry = new int[fb_data.param[3]];
						for (int i = 0; i < charaIdAry.Length; i++)
						{
							pdata = (PlayerData)udat_.memberPDataist_.ElementAt(i);
							charaIdAry[i] = pdata.uid_;
						}
					}
					break;
				case DISPCHARATYPE_PLAYER:
					/// MVPなら１人数字が入っているのをもらう
					charaIdAry = new int[1];
					charaIdAry[0] = charaDataId;	/// 名前指定MVP
					break;
				// Display types other than the three handled here leave charaIdAry null in the
				// queued entry.
				case DISPCHARATYPE_SVISOR:
					charaIdAry = new int[1];
					charaIdAry[0] = (int)udat_.selectSupervisorId_;
					break;
			}

			// Copies the record's param so the scaling below changes only this entry.
			int[] @params = new int[param.Length];
			int i2;
			for (i2 = 0; i2 < @params.Length; i2++) { @params[i2] = param[i2]; }
			// The rate depends on ticket price and the customer evaluation from the soccer frame;
			// it multiplies the first three slots (fan, assist, name value).
			float fanBonusRate = udat_.GetTicketPriceFanBonusRate(apdat_.frmSoccer_.GetEvaCumstomer(true));			
			// Worked example: fan 10 at rate 1.5 becomes 15; a skill value of 150 then gives 15 *
			// 150 / 100 = 22 after integer division.
			for (int i = 0; i < 3; i++)
			{
				// A negative assist value skips all scaling, including the assist skill below, so
				// it reaches the entry unchanged.
				if (i == BPF_UP_ASSIST && @params[i] < 0)
					continue;
				@params[i] = (int)(@params[i] * fanBonusRate);
				if(i == BPF_UP_FAN) {
					int k;
					/// ゴールド観覧券利用時
					if(udat_.IsEquipSponsorSkill(SponsorSkillData.SKILLDATA_ROOT_TO_ID[34])) {
						k = udat_.GetSponsorSkillEffValue(SponsorSkillData.SKILLDATA_ROOT_TO_ID[34]);
						@params[i] = @params[i] * k / 100;
					}
					// The test reads the opponent team (teamId_[1]); the break means only the
					// first element of the returned vector is applied.
					if(BitUtil.Check(apdat_.tData_[udat_.gm_.teamId_[1]].flag_, 8)){
					/// フレンドが応援に来ている場合
						Vector tmp2 = AnnounceData.GetBonusData(3);
						if (tmp2 != null)
						{
							for (int i4 = 0; i4 < tmp2.Size(); i4++)
							{
								AnnounceData ad_ = (AnnounceData)tmp2.ElementAt(i4);
								@params[i] = @params[i] * ad_.eff_value_ / 100;
								break;
							}
						}
					}
				}
				// Percent multiplier on the assist slot, applied after the fan-rate scaling.
				if(i == BPF_UP_ASSIST && udat_.IsEquipSponsorSkill(SponsorSkillData.SKILLDATA_ROOT_TO_ID[35])) {       /// ゴールド推薦枠利用時
					int k = udat_.GetSponsorSkillEffValue(SponsorSkillData.SKILLDATA_ROOT_TO_ID[35]);
					@params[i] = @params[i] * k / 100;
				}
			}
			int ins = 0;
			if(BitUtil.Check(fb_data.flag_, FLAG_POPULARUP)){
				ins = ADDPOPULAR_GENERIC;
			}
			Font CallFont = new Font();
			// BFD_TOPSTRLEN is the message's pixel width in the default Font plus 20 (the value of
			// the constant used).
			bonus_f_data1.AddElement(new Object[] {		new JInteger(BFD_DATATYPE), topMessage, 
														new JInteger(CallFont.StringWidth(topMessage) + TERM_MODE_TOTAL_COIN),
														@params, 
														new JInteger(fb_data.dispCharaType_), 
														charaIdAry, 
														new JInteger(ins), 
														fb_data,null,new JInteger(0),new JInteger(0),null });
			// The date is stamped only on the first achievement, so later fires keep the original
			// date and do not raise the new mark again.
			if (fb_data.state_ != HistoryData.STATE_ACHIEVE) {
				fb_data.ChangeState( HistoryData.STATE_ACHIEVE );
				fb_data.achiveDay_[ACHIVE_YEAR]  = apdat_.save_.ints[1];
				fb_data.achiveDay_[ACHIVE_MONTH] = apdat_.save_.ints[2];
				fb_data.achiveDay_[ACHIVE_WEEK]  = apdat_.save_.ints[3];
			}
		}


		/// ワールドマップの勝利ボーナス（宝箱）を登録する
		/// 表示するキャラは出場メンバーからランダムで選ぶ
		public static void SetBPFData_wmTresure(WorldMapData wmData, int successIndex)
		{
			// Marked before the entry is built; ChBonusEvent skips slots already marked, so each
			// treasure fires once.
			wmData.winBonus_isGet_[successIndex] = true;	/// 取得したことにする
			
			Font CallFont = new Font();
			int subButtonNum = 3;
			if(playerList.Size() > 0) { playerList.RemoveAllElements(); }
			// Copies the first 11 members, so memberPDataist_ must hold at least 11 players.
			for (int i = 0; i < 11; i++) {
				playerList.AddElement(udat_.memberPDataist_.ElementAt(i));
			}
			PlayerData pdat_;
			// Swaps each slot with one picked by GameUtil.Random over the list size; the first
			// three slots afterwards become the shown players.
			for (int i = 0; i < playerList.Size(); i++) {
				pdat_ = (PlayerData)playerList.ElementAt(i);
				int dvf = GameUtil.Random(playerList.Size());
				if(dvf == i){	continue;	}
				playerList.SetElementAt(playerList.ElementAt(dvf), i);
				playerList.SetElementAt(pdat_, dvf);
			}
			int Tbt_ = wmData.winBonus_type_[successIndex];
			int Tbtv_ = wmData.winBonus_typeValue_[successIndex];
			String topMessage = WorldMapData.GetWBonusTermMsg(Tbt_, Tbtv_);
			int[] @params = new int[BPF_END];
			@params[BPF_UP_FAN] = 0;
			@params[BPF_UP_ASSIST] = 0;
			@params[BPF_HNUM] = subButtonNum;
			@params[BPF_HACT] = BP_HACT_KICK;
			int[] charaIdAry = new int[subButtonNum];
			for (int i = 0; i < subButtonNum; i++) {
				pdat_ = (PlayerData)playerList.ElementAt(i);
				charaIdAry[i] = pdat_.uid_;
			}
			// Types 5 and 6 try to show joined players whose category flag has bit 2 or bit 4, the
			// same split ChBonusEvent counts in ckfanMax and kckfanMax.
			if(wmData.winBonus_type_[successIndex] == 5 || wmData.winBonus_type_[successIndex] == 6)
			{
				/// 指定された値の比較要素
				int ins = wmData.winBonus_typeValue_[successIndex];
				// Example: a type value of 2 sizes the array at 2, and the scan stops once two
				// matching players are found.
				charaIdAry = new int[ins];
				int nax = 0;
				for(int i = 0 ; i < udat_.memberPDataist_.Size() ; i++)
				{
					pdat_ = (PlayerData)udat_.memberPDataist_.ElementAt(i);
					if(!pdat_.isJoinMatch_)	{	continue;	}
					if(wmData.winBonus_type_[successIndex] == 5){
						if(BitUtil.Check(pdat_.GetCategoryData().flag_, 2)){
							charaIdAry[nax] = pdat_.uid_;
							nax++;
						}
					}
					else if(wmData.winBonus_type_[successIndex] == 6){
						if(BitUtil.Check(pdat_.GetCategoryData().flag_, 4)){
							charaIdAry[nax] = pdat_.uid_;
							nax++;
						}
					}

					if(nax >= wmData.winBonus_typeValue_[successIndex])	{	break;	}
				}
				// If fewer matching players were found, the three shuffled players are shown
				// instead.
				if(nax < wmData.winBonus_typeValue_[successIndex])
				{
					/// 集まらなかったら通常どおりランダム
					charaIdAry = new int[subButtonNum];
					for (int i = 0; i < subButtonNum; i++) {
						pdat_ = (PlayerData)playerList.ElementAt(i);
						charaIdAry[i] = pdat_.uid_;
					}
				}
			}
			
			/// 賞品がアイテムの場合
			int itemID = 0;
			// Only prize type 5 resolves an item id into the BFD_WMDATA_RANDITEMDATA slot; other
			// types leave it 0.
			if(wmData.winBonus_prizeType_[successIndex] == 5)
			{
				ItemData id = udat_.GetItemFromRank(wmData.winBonus_prizeValue_[successIndex]);
				itemID = id.id_;
			}
			
			// Uses a fixed extra width of 43, always shows players, and puts the map data and the
			// index in slots 8 and 9 with no HistoryData in slot 7.
			bonus_f_data1.AddElement(new Object[] {		new JInteger(DATATYPE_WMTRESURE), topMessage, 
														new JInteger(CallFont.StringWidth(topMessage)
														+ 43),
														@params, 
														new JInteger(DISPCHARATYPE_PLAYER), 
														charaIdAry, 
														new JInteger(0), 
														null,wmData,new JInteger(successIndex),new JInteger(itemID),null });
		}

		
		/// <summary>
		/// Queues a fixed big-win entry with a fan value of 3 and the sad motion, showing the enemy
		/// team.
		/// </summary>
		public static void SetBPFData_greatVictory(TeamData enemyTeamData)
		{
			String topMessage = "次は負けないぞ！";
			
			Font CallFont = new Font();
			int subButtonNum = 3;
			if(playerList.Size() > 0) { playerList.RemoveAllElements(); }
			for (int i = 0; i < 11; i++) {
				playerList.AddElement(udat_.memberPDataist_.ElementAt(i));
			}
			PlayerData pdat_;
			for (int i = 0; i < playerList.Size(); i++) {
				pdat_ = (PlayerData)playerList.ElementAt(i);
				int dvf = GameUtil.Random(playerList.Size());
				if(dvf == i){	continue;	}
				playerList.SetElementAt(playerList.ElementAt(dvf), i);
				playerList.SetElementAt(pdat_, dvf);
			}
			int[] @params = new int[BPF_END];
			@params[BPF_UP_FAN] = 3;
			@params[BPF_UP_ASSIST] = 0;
			@params[BPF_HNUM] = subButtonNum;
			@params[BPF_HACT] = BP_HACT_SAD;
			int[] charaIdAry = new int[subButtonNum];
			for (int i = 0; i < subButtonNum; i++) {
				// These are positions 0 to 2 rather than uids; the enemy team placed in slot 11 is
				// what gets shown.
				charaIdAry[i] = i;	/// データがそのままプレイヤーの位置
			}
			
			bonus_f_data1.AddElement(new Object[] {		new JInteger(DATATYPE_GREATVICTORY), topMessage, 
														new JInteger(CallFont.StringWidth(topMessage)
														+ TERM_MODE_TOTAL_COIN),
														@params, 
														new JInteger(DISPCHARATYPE_ENEMYTEAM), 
														charaIdAry, 
														new JInteger(0), 
														null,null,new JInteger(0),new JInteger(0),enemyTeamData });
		}

		/// <summary>
		/// Refreshes the match display list, then queues a cheers entry for four positions with
		/// both the map data and the enemy team attached.
		/// </summary>
		public static void SetBPFData_thanksMatch(TeamData enemyTeamData)
		{
			String topMessage = "対戦ありがとう!";
			
			Font CallFont = new Font();
			int subButtonNum = 4;
			udat_.UpdateMatchDispList();
			int[] @params = new int[BPF_END];
			@params[BPF_UP_FAN] = 0;
			@params[BPF_UP_ASSIST] = 0;
			@params[BPF_HNUM] = subButtonNum;
			@params[BPF_HACT] = BP_HACT_CHEERS;
			int[] charaIdAry = new int[subButtonNum];
			for (int i = 0; i < subButtonNum; i++) {
				charaIdAry[i] = i;	/// データがそのままプレイヤーの位置
			}
			
			// Looked up from the enemy team and may be null; it goes into the BFD_WMDATA slot as
			// is.
			WorldMapData wmData_ = WorldMapData.GetWorldMapDataFromTeamData(enemyTeamData);
			bonus_f_data1.AddElement(new Object[] {		new JInteger(DATATYPE_THANKSMATCH), topMessage, 
														new JInteger(CallFont.StringWidth(topMessage)
														+ TERM_MODE_TOTAL_COIN),
														@params, 
														new JInteger(DISPCHARATYPE_PLAYER_AND_ENEMY), 
														charaIdAry, 
														new JInteger(0), 
														null,wmData_,new JInteger(0),new JInteger(0),enemyTeamData });
		}
		
		/// <summary>
		/// Linear scan that returns the first record matching both mode and sub-index, or null;
		/// ChBonusEvent uses the result without a null check, so every pair it requests must exist
		/// in the table.
		/// </summary>
		public static HistoryData GetFanBonusData(int term_mode, int param)
		{
			AppData ap = AppData.GetInstance();
			for (int i = 0; i < ap.historyData_.Length; i++)
			{
				HistoryData fndat_ = ap.historyData_[i];
				if (fndat_.termMode_ == term_mode && fndat_.termModeIndex_ == param) { return fndat_; }
			}
			return null;
		}

		/// <summary>
		/// One shared vector: each call to GetFanBonusDataList clears and refills it, so an earlier
		/// result changes on the next call.
		/// </summary>
		private static Vector fb_list = new Vector();

		/// <summary>
		/// Keeps table order, so loops that break on the first hit favour the earlier row.
		/// </summary>
		public static Vector GetFanBonusDataList(int term_mode)
		{
			if (fb_list.Size() > 0) { fb_list.RemoveAllElements(); }
			for (int i = 0; i < apdat_.historyData_.Length; i++)
			{
				HistoryData fndat_ = apdat_.historyData_[i];
				if (fndat_.termMode_ != term_mode) { continue; }
				fb_list.AddElement(fndat_);
			}
			return fb_list;
		}

		/// <summary>
		/// Expects teamId_[0] to be the user's team and teamId_[1] the opponent; the queue order is
		/// term-mode checks first, then treasures, the big win and the thanks match.
		/// </summary>
		public static void ChBonusEvent()
		{
			AppData ap = AppData.GetInstance();
			UserData udat_ = UserData.GetInstance();
			TeamData ud_ = ap.tData_[udat_.gm_.teamId_[0]];
			TeamData ad_ = ap.tData_[udat_.gm_.teamId_[1]];
			HistoryData fndat_ = null;
			/// 試合の結果取得（0:勝ち 1:引き分け 2:負け）
			int result_ = udat_.GetMatchResult();

			/// この試合の演出項目を検出するフラグ変数
			eventDispFlag_ = 0;
			// With opponent flag bit 2 set and map data found, map id 8 selects FLAG_DISP_FRIEND
			// and 9 selects FLAG_DISP_NB; any other id falls through to normal.
			if(BitUtil.Check(ad_.flag_, 2))
			{
				WorldMapData nbMapData_ = WorldMapData.GetWorldMapDataFromTeamData(ad_);
				if(nbMapData_ != null){
					if(nbMapData_.mapId_ == 8)	{	eventDispFlag_ = BitUtil.On(eventDispFlag_, FLAG_DISP_FRIEND);	}
					else if(nbMapData_.mapId_ == 9)	{	eventDispFlag_ = BitUtil.On(eventDispFlag_, FLAG_DISP_NB);	}
				}
			}
			if(eventDispFlag_ == 0){
				/// フレンドでも国代表でもなかったら通常のイベント表示で決定
				eventDispFlag_ = BitUtil.On(eventDispFlag_, FLAG_DISP_NORMAL);
			}

			// Each mode is tested once per call, in TERA_MODE_LIST order.
			for (int i = 0; i < TERA_MODE_LIST.Length; i++)
			{
				int term_mode_ = TERA_MODE_LIST[i];
				if (term_mode_ == TERM_MODE_WIN) /// 勝利時
				{
					if (result_ == 0)
					{
						int mywp = ud_.warPotential_;
						int enwp = ad_.warPotential_;
						// Example: own strength 500 against 650 gives 150, so index 1; any gap
						// below 100, negative included, gives index 0.
						int wabun = enwp - mywp;
						if (wabun < 100)
						{
							fndat_ = GetFanBonusData(term_mode_, 0);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
						else if (wabun < 200)
						{
							fndat_ = GetFanBonusData(term_mode_, 1);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
						else
						{
							fndat_ = GetFanBonusData(term_mode_, 2);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
					}
				}
				else if (term_mode_ == TERM_MODE_DRAW) /// 引き分け時
				{
					if (result_ == 1)
					{
						int mywp = ud_.warPotential_;
						int enwp = ad_.warPotential_;
						int wabun = enwp - mywp;
						// Example: a gap of 150 picks index 0 and -150 picks index 1; a gap from
						// -100 to 100 fires nothing.
						if (wabun > 100)
						{
							fndat_ = GetFanBonusData(term_mode_, 0);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
						else if (wabun < -100)
						{
							fndat_ = GetFanBonusData(term_mode_, 1);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
					}
				}
				else if (term_mode_ == TERM_MODE_LOSE) /// 敗北時
				{
					if (result_ == 2)
					{
						int mywp = ud_.warPotential_;
						int enwp = ad_.warPotential_;
						int wabun = enwp - mywp;
						// Example: own 700 against 450 gives -250, below -200, so index 2; -150
						// gives index 1 and -50 gives index 0.
						if (wabun >= -100)
						{
							fndat_ = GetFanBonusData(term_mode_, 0);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
						else if (wabun >= -200)
						{
							fndat_ = GetFanBonusData(term_mode_, 1);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
						else
						{
							fndat_ = GetFanBonusData(term_mode_, 2);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
					}
				}
				else if (term_mode_ == TERM_MODE_NOTWINNUM) /// 接戦を落とした場合
				{
					// Runs on a draw or a loss; exact equality means a record fires only on the
					// match where the streak reaches its value.
					if (result_ != 0)
					{
						Vector fb_list = GetFanBonusDataList(term_mode_);
						for (int i2 = 0; i2 < fb_list.Size(); i2++)
						{
							HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
							if (udat_.game_notWinConsecutiv_ == fndat_2.termModeValue_)
							{
								SetBPFData(fndat_2, fndat_2.message_, fndat_2.param);
								break;
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_WIN_CONSECUTIVE) /// 連続勝利時
				{
					if (result_ == 0)
					{
						Vector fb_list = GetFanBonusDataList(term_mode_);
						for (int i2 = 0; i2 < fb_list.Size(); i2++)
						{
							HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
							if (udat_.game_winConsecutive_ == fndat_2.termModeValue_)
							{
								SetBPFData(fndat_2, fndat_2.message_, fndat_2.param);
								break;
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_SCORELESS_CONSECUTIVE) /// 連続無得点
				{
					// Has no result check, so a scoreless streak record can fire after any outcome
					// once the counter equals its value.
					Vector fb_list = GetFanBonusDataList(term_mode_);
					for (int i2 = 0; i2 < fb_list.Size(); i2++)
					{
						HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
						if (udat_.game_scoreLessConsecutive_ == fndat_2.termModeValue_)
						{
							SetBPFData(fndat_2, fndat_2.message_, fndat_2.param);
							break;
						}
					}
				}
				else if (term_mode_ == TERM_MODE_VICTORY_QUEST_1M || term_mode_ == TERM_MODE_VICTORY_QUEST_T)	/// クエストモード１本勝負かトーナメントか
				{
					if (result_ == 0)
					{
						int join_ = udat_.GetMatchInfoJoin();
						if (join_ == 1)
						{
							QuestMatchData qmd_ = ap.qmData_[udat_.selectQmId_];
							// Fires only on the last match of the quest, with match form 2 paired
							// with the one-match mode and form 1 with the tournament mode.
							if (udat_.battleQmIndex_ == qmd_.matchEnemy_.Length - 1)
							{
								if ((qmd_.matchForm_ == 2 && term_mode_ == TERM_MODE_VICTORY_QUEST_1M)||
									(qmd_.matchForm_ == 1 && term_mode_ == TERM_MODE_VICTORY_QUEST_T))
								{
									// The quest rank doubles as the sub-index, so ranks 0 to 6
									// need a row for each of both modes.
									if (qmd_.rank_ >= 0 && qmd_.rank_ <= 6)
									{
										fndat_ = GetFanBonusData(term_mode_, qmd_.rank_);
										SetBPFData(fndat_, fndat_.message_, fndat_.param);
									}
								}
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_VICTORY_LEAGUE) /// リーグ戦勝利時
				{
					int join_ = udat_.GetMatchInfoJoin();
					if (join_ == 0)
					{
						if (LeagueData.IsVictoryLeague())
						{
							LeagueData ld_ = ap.leagueData_[udat_.selectLeagueId_];
							// The league's id_ is the sub-index, so each league needs its own row.
							fndat_ = GetFanBonusData(term_mode_, ld_.id_);
							SetBPFData(fndat_, fndat_.message_, fndat_.param);
						}
					}
				}
				else if (term_mode_ == TERM_MODE_SCORERANKING) /// 得点ランキング
				{
					if (LeagueData.IsLastMatch())
					{
						LeagueData ld_ = ap.leagueData_[udat_.selectLeagueId_];
						Vector ranking = new Vector();
						Vector startlist = new Vector();
						TeamData.SetScoreRanking(ld_, ranking, startlist);
						if (startlist.Size() > 0)
						{
							// The first entry holds the rank at index 1 and the player uid at
							// index 2.
							int[] hjmj = (int[])startlist.ElementAt(0);
							if (hjmj[1] == 0) /// 得点ランキング１位ならそいつを表彰
							{
								PlayerData pdat_ = UserData.GetPlayerDataFromUid(hjmj[2]);
								fndat_ = GetFanBonusData(term_mode_, 0);
								SetBPFData(fndat_, StringUtil.Replace(fndat_.message_, pdat_.GetFullName()), fndat_.param, pdat_.uid_);
								pdat_.SetPopularGet(2);
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_SCORE3) /// 3-3競り合い
				{
					if (udat_.gm_.score_[0] >= 3 && udat_.gm_.score_[1] >= 3)
					{
						fndat_ = GetFanBonusData(term_mode_, 0);
						SetBPFData(fndat_, fndat_.message_, fndat_.param);
					}
				}
				else if (term_mode_ == TERM_MODE_HATTRICK) /// ハットトリック（１対戦で３点以上取った）
				{
					// Builds {uid, goals} pairs from the scorer list; for example, scorers 7, 7,
					// 9, 7 give {7,3} and {9,1}, so only uid 7 fires.
					Vector sd = new Vector();
					bool find = false;
					for (int i2 = 0; i2 < udat_.gm_.scorerListUserTeam.Size(); i2++)
					{
						int uid_ = ((JInteger)udat_.gm_.scorerListUserTeam.ElementAt(i2)).IntValue();
						find = false;
						for (int i3 = 0; i3 < sd.Size(); i3++)
						{
							int[] the_data = (int[])sd.ElementAt(i3);
							if (the_data[0] == uid_)
							{
								find = true;
								the_data[1]++;
								break;
							}
						}
						if (find) { continue; }
						sd.AddElement(new int[] { uid_, 1 });
					}
					for (int i2 = 0; i2 < sd.Size(); i2++)
					{
						int[] the_data = (int[])sd.ElementAt(i2);
						if (the_data[1] >= 3) /// 3得点以上でハットトリック
						{
							PlayerData pdat_ = UserData.GetPlayerDataFromUid(the_data[0]);
							fndat_ = GetFanBonusData(term_mode_, 0);
							SetBPFData(fndat_, StringUtil.Replace(fndat_.message_, pdat_.GetFullName()), fndat_.param, pdat_.uid_);
							pdat_.SetPopularGet(4);
						}
					}
				}
				else if (term_mode_ == TERM_MODE_GAMEPLAYNUM) /// 試合出場数
				{
					// Every pair of record and joined player with equal match counts appends its
					// own entry, with the name and count substituted into the message.
					Vector fb_list = GetFanBonusDataList(term_mode_);
					for (int i2 = 0; i2 < fb_list.Size(); i2++)
					{
						HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
						for (int i3 = 0; i3 < udat_.memberPDataist_.Size(); i3++)
						{
							PlayerData pdat_ = (PlayerData)udat_.memberPDataist_.ElementAt(i3);
							if (!pdat_.isJoinMatch_) { continue; }
							if (pdat_.matchNum_ == fndat_2.termModeValue_)
							{
								String name_ = StringUtil.Replace(fndat_2.message_, pdat_.GetFullName() + "\t" + pdat_.matchNum_);
								SetBPFData(fndat_2, name_, fndat_2.param, pdat_.uid_);
								if(fndat_2.termModeValue_ >= 50){
									pdat_.SetPopularGet(5);
								}
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_GOAL_CONSECUTIVE) /// 連続得点
				{
					Vector fb_list = GetFanBonusDataList(term_mode_);
					for (int i2 = 0; i2 < fb_list.Size(); i2++)
					{
						HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
						for (int i3 = 0; i3 < udat_.memberPDataist_.Size(); i3++)
						{
							PlayerData pdat_ = (PlayerData)udat_.memberPDataist_.ElementAt(i3);
							if (!pdat_.isJoinMatch_) { continue; }
							if (pdat_.game_goalConsecutive_ == fndat_2.termModeValue_)
							{
								String name_ = StringUtil.Replace(fndat_2.message_, pdat_.GetFullName() + "\t" + pdat_.game_goalConsecutive_);
								SetBPFData(fndat_2, name_, fndat_2.param, pdat_.uid_);
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_GOAL_TOTAL) /// 通算得点（連続得点数はその試合で達成しても２試合目以降に連続数が保持されていないと出ないが、
				{														/// これは生涯数なので１試合タコ殴りで5点取った場合などにも関係なくでるようになってる
					Vector fb_list = GetFanBonusDataList(term_mode_);
					for (int i2 = 0; i2 < fb_list.Size(); i2++)
					{
						HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
						for (int i3 = 0; i3 < udat_.memberPDataist_.Size(); i3++)
						{
							PlayerData pdat_ = (PlayerData)udat_.memberPDataist_.ElementAt(i3);
							// Fires on a crossing: for a threshold of 50, a previous total of 48
							// and a current one of 51 fire once, and a later match starting from
							// 51 does not; this check ignores isJoinMatch_.
							if (pdat_.game_goalTotal_ >= fndat_2.termModeValue_
								&& pdat_.pri_game_goalTotal_ < fndat_2.termModeValue_)
							{
								String name_ = StringUtil.Replace(fndat_2.message_, pdat_.GetFullName() + "\t" + pdat_.game_goalTotal_);
								SetBPFData(fndat_2, name_, fndat_2.param, pdat_.uid_);
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_SVISOR_WINNUM) /// 自分が属するチームの監督が勝った場合
				{
					if (result_ == 0)
					{
						// The supervisor id is passed as the character id, and the break stops at
						// the first equal threshold.
						SupervisorData sd_ = ap.svisorData_[udat_.selectSupervisorId_];
						Vector fb_list = GetFanBonusDataList(term_mode_);
						for (int i2 = 0; i2 < fb_list.Size(); i2++)
						{
							HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
							if (sd_.winTotal_ == fndat_2.termModeValue_)
							{
								String svname = StringUtil.Replace(fndat_2.message_, sd_.name_ + "\t" + sd_.winTotal_);
								SetBPFData(fndat_2, svname, fndat_2.param, sd_.id_);
								break;
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_CUSTOMER_TOTAL) /// 累積獲得観客さまの目標数が達成された場合
				{
					Vector fb_list = GetFanBonusDataList(term_mode_);
					for (int i2 = 0; i2 < fb_list.Size(); i2++)
					{
						HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
						// Thresholds are in units of 10000, so a value of 5 fires at 50000
						// customers; achieved rows are skipped, and the break allows at most one
						// per match.
						if (fndat_2.state_ == HistoryData.STATE_ACHIEVE) { continue; }
						if (udat_.customer_total_ >= fndat_2.termModeValue_ * 10000)
						{
							SetBPFData(fndat_2, fndat_2.message_, fndat_2.param);
							break;
						}
					}
				}
				else if (term_mode_ == TERM_MODE_POPULAR) /// 人気値
				{
					Vector fb_list = GetFanBonusDataList(term_mode_);
					for (int i2 = 0; i2 < fb_list.Size(); i2++)
					{
						HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
						for (int i3 = 0; i3 < udat_.memberPDataist_.Size(); i3++)
						{
							PlayerData pdat_ = (PlayerData)udat_.memberPDataist_.ElementAt(i3);
							// Same crossing rule as the goal total, comparing the current
							// popularity with pri_game_popular_.
							if (pdat_.GetPopular() >= fndat_2.termModeValue_
								&& pdat_.pri_game_popular_ < fndat_2.termModeValue_)
							{
								String name_ = StringUtil.Replace(fndat_2.message_, pdat_.GetFullName() + "\t" + pdat_.GetPopular());
								SetBPFData(fndat_2, name_, fndat_2.param, pdat_.uid_);
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_WINNUM_FRIEND) /// フレンドでの勝利数
				{
					if (result_ == 0)
					{
						Vector fb_list = GetFanBonusDataList(term_mode_);
						for (int i2 = 0; i2 < fb_list.Size(); i2++)
						{
							HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
							// Exact match on the counter in save_.ints[14]; the count itself is
							// substituted into the message.
							if (ap.save_.ints[14] == fndat_2.termModeValue_)
							{
								String winnum_ = StringUtil.Replace(fndat_2.message_, ap.save_.ints[14] + "");
								SetBPFData(fndat_2, winnum_, fndat_2.param);
								break;
							}
						}
					}
				}
				else if (term_mode_ == TERM_MODE_WINNUM_NB) /// 日本代表での勝利数
				{
					if (result_ == 0)
					{
						Vector fb_list = GetFanBonusDataList(term_mode_);
						for (int i2 = 0; i2 < fb_list.Size(); i2++)
						{
							HistoryData fndat_2 = (HistoryData)fb_list.ElementAt(i2);
							// Same exact-match rule, on the counter in save_.ints[15].
							if (ap.save_.ints[15] == fndat_2.termModeValue_)
							{
								String winnum_ = StringUtil.Replace(fndat_2.message_, ap.save_.ints[15] + "");
								SetBPFData(fndat_2, winnum_, fndat_2.param);
								break;
							}
						}
					}
				}
			}
			
			// Null when the opponent has no map data, which skips the treasure and thanks-match
			// steps.
			WorldMapData wmData_ = WorldMapData.GetWorldMapDataFromTeamData(ad_);
			int scoreThis = udat_.gm_.score_[0], scoreEnemy = udat_.gm_.score_[1];
			bool hatori = false;
			// Entries with no HistoryData, such as treasures, are skipped; any queued hat-trick
			// record makes hatori true.
			for (int i = 0; i < bonus_f_data1.Size(); i++)
			{
				Object[] bfdat_ = (Object[])bonus_f_data1.ElementAt(i);
				HistoryData fb_data = (HistoryData)bfdat_[BFD_HISTORYDATA];
				if (fb_data == null) { continue; }
				if (fb_data.termMode_ == TERM_MODE_HATTRICK) { hatori = true; break; }
			}
			// Counts joined players by category bit 2, or else bit 4, so a player with both bits
			// counts only in ckfanMax.
			int ckfanMax = 0;	/// カテゴリ別の出場人数
			int kckfanMax = 0;
			PlayerData mpdat_;
			CategoryData cdat__;
			for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
			{
				mpdat_ = (PlayerData)udat_.memberPDataist_.ElementAt(i);
				if (!mpdat_.isJoinMatch_) { continue; }
				cdat__ = mpdat_.GetCategoryData();
				if (BitUtil.Check(cdat__.flag_, 2)) { ckfanMax++; }
				else if (BitUtil.Check(cdat__.flag_, 4)) { kckfanMax++; }
			}
			if (wmData_ != null)
			{
				// Each unclaimed treasure slot is tested by its type; a type without a branch here
				// never fires.
				for (int i = 0; i < wmData_.winBonus_type_.Length; i++)
				{
					if (wmData_.winBonus_isGet_[i]) { continue; }
					int Tbt_ = wmData_.winBonus_type_[i];
					int Tbtv_ = wmData_.winBonus_typeValue_[i];
					// Type 0 example: a value of 2 with a 3-1 score gives 3 >= 1 + 2, so it fires.
					if (Tbt_ == 0)
					{
						/// 得点差
						if (scoreThis >= scoreEnemy + Tbtv_)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
					else if (Tbt_ == 1)
					{
						if (result_ == 0)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
					else if (Tbt_ == 2)
					{
						if (hatori)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
					else if (Tbt_ == 3)
					{
						/// 無失点で勝利
						if (result_ == 0 && scoreEnemy == 0)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
					else if (Tbt_ == 5)
					{
						if (result_ == 0 && ckfanMax >= Tbtv_)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
					else if (Tbt_ == 6)
					{
						if (result_ == 0 && kckfanMax >= Tbtv_)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
					else if (Tbt_ == 7)
					{
						// Compares the opponent team's matchGoalNum_ with the slot value and does
						// not check the result.
						if (ad_.matchGoalNum_ >= Tbtv_)
						{
							SetBPFData_wmTresure(wmData_, i);
						}
					}
				}
			}

			/// 大勝条件の得点差
			int gval = 5;
			// Example: a 4-1 win reaches a margin of 3 but not 5, so it counts as a big win only
			// when save_.ints[12] is 1.
			if (AppData.GetInstance().save_.ints[12] == 1) {
				gval = 3;
			}

			if (scoreThis >= scoreEnemy + gval)
			{
				SetBPFData_greatVictory(ad_);
			}

			// When the net-battle check forces a loss, the flag is cleared and no thanks entry is
			// queued; otherwise the flag stays 1.
			if(wmData_ != null && wmData_.nbBonus_[0] == 1){
				if(udat_.IsNetBattleForceLose()){
					wmData_.nbBonus_[0] = 0;
				}
				else{
					SetBPFData_thanksMatch(ad_);
				}
			}
		}

		/// ホーム画面で表示する新着を検知する項目
		public static bool IsExistNew()
		{
			AppData ap = AppData.GetInstance();
			for(int i=0; i<ap.historyData_.Length; i++)
			{
				// Only records with FLAG_HISTORY_DISP count, while RemoveNew clears the mark on
				// every record regardless of that bit.
				if(BitUtil.Check(ap.historyData_[i].flag_, FLAG_HISTORY_DISP) && ap.historyData_[i].IsNew()) {
					return true;
				}
			}
			return false;
		}
		
		public static void RemoveNew()
		{
			AppData ap = AppData.GetInstance();
			for(int i=0; i<ap.historyData_.Length; i++)
			{
				ap.historyData_[i].new_ = false;
			}
		}
		
		public bool IsNew()
		{
			if(new_){	return true;	}
			return false;
		}
	}
}
