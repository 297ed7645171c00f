/*
 * Holds one world-map location read from a tab-separated master row, plus its saved progress,
 * reward drawing and the optional net-battle bonus. Load fills the static master fields, then
 * NewGame or Init resets progress, and Serialize/Deserialize save and restore the progress fields
 * in one fixed order. Discovery is tracked in state_ and new_, and IsDiscover can promote a
 * location when its linked quest or league has been started. SetNBBonus rolls a bonus into
 * nbBonus_, which GetNbBonusLen, DrawNbBonus, GetNbBonusName and AddNbBonus then read by slot.
 * Static helpers scan AppData's worldMapData_ for new markers, team lookup and the per-map
 * achievement score.
 */
using System;
using java.io;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using game;
using data;
using friend;
using main;
using bririlin.common.cfg;
using Assets.Scripts.data;
using JInteger = java.lang.JInteger;
using JLong = java.lang.JLong;
using JString = java.lang.JString;

namespace data
{
	public class WorldMapData : BaseData
	{
		public const int FLAG_INIT = 1;

		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		public const int TENANT_NONE = 0;
		public const int TENANT_ASSOCIATION = 1;
		public const int TENANT_COAT_PRACTICE = 2;
		public const int TENANT_COAT_ADJUST = 3;
		public const int TENANT_COAT_STREN = 4;

		public const int WB_TYPE_WIN_SCORE = 0;
		public const int WB_TYPE_WIN_TEAM = 1;
		public const int WB_TYPE_HATTRICK = 2;
		public const int WB_TYPE_WIN_DEF0 = 3;
		public const int WB_TYPE_CATEGORY_SENIOR = 4;
		public const int WB_TYPE_CATEGORY_PINK = 5;
		public const int WB_TYPE_CATEGORY_KIDS = 6;
		public const int WB_TYPE_TOTAL_SCORE = 7;

		/// <summary>
		/// Indexed by the WB_TYPE_* values; GetWBonusTermMsg fills the &lt;0&gt; placeholder with a
		/// number or, for WB_TYPE_WIN_TEAM, a team name.
		/// </summary>
		public static readonly string[] WB_TYPE_MSG = {
        	"<0>点差以上で勝利",
        	"<0>に勝利",
        	"ﾊｯﾄﾄﾘｯｸ達成",
        	"無失点で勝利",
	        "ｼﾆｱ<0>人出場",
	        "なでしこ<0>人出場で勝利",
	        "お子様<0>人出場で勝利",
        	"総得点<0>点達成",
    	};

		public const int WB_PRIZETYPE_MONEY = 0;
		public const int WB_PRIZETYPE_MANAGEP = 1;
		public const int WB_PRIZETYPE_TACP = 2;
		public const int WB_PRIZETYPE_COIN = 3;
		public const int WB_PRIZETYPE_ITEM = 4;
		public const int WB_PRIZETYPE_RANDITEM = 5;
		public const int WB_PRIZETYPE_SPONSOR = 6;

		public const int WBTYPEIDX_TYPE = 0;
		public const int WBTYPEIDX_TYPEVALUE = 1;

		public const int DATA_NONE = -1;

		public const int NETBATTLESTATE_NONE = 0;
		public const int NETBATTLESTATE_NEED_DOWNLOAD = 1;
		public const int NETBATTLESTATE_NORMAL = 2;
        public const int WORLDMAPID_FRIEND = 8;
        public const int WORLDMAPID_NETBATTLE = 9;

		public const int NBB_EXIST = 0;
		public const int NBB_TYPE = 1;
		public const int NBB_VALUE1 = 2;
		public const int NBB_VALUE2 = 3;
		public const int NBB_MAX = 4;

		public const int NBBTYPE_NBSTAMINA = 0;
		public const int NBBTYPE_MONEY = 1;
		public const int NBBTYPE_RP_MANAGE = 2;
		public const int NBBTYPE_RP_TAC = 3;
		public const int NBBTYPE_RP_COIN = 4;
		public const int NBBTYPE_ITEM = 5;
		public const int NBBTYPE_LTT = 6;

		public static readonly int[][] NETBATTLE_BONUS = {
			new int[]{0, 10},
			new int[]{2, 10},
			new int[]{3, 5},
			new int[]{5, 5},
			new int[]{6, 5},
		};

		public static readonly string[] RANK_STR = {
			"F", "E", "D", "C", "B", "A", "S", "SS"
		};

		public static readonly string[] RANK_STR_EN = {
			"G", "F", "E", "D", "C", "B", "A", "A+"
		};

		/// <summary>
		/// Relative weights indexed by the NBBTYPE_* values and passed to GameUtil.GetAryRateIndex2
		/// to pick a bonus type; they add up to 70, not 100.
		/// </summary>
		public static readonly int[] NBBTYPE_RATE = {
			5,	//NBスタミナ増加
			10,	//NBマネー
			15,	//NB経営力
			10,	//NB戦術力
			5,	//NBコイン
			15,	//アイテム
			10,	//お試しターゲット
		};

		public static readonly string[] NBBTYPE_NAME = {
			"NBSTAMINA",
			"MONEY",
			"RP_MANAGE",
			"RP_TAC",
			"RP_COIN",
			"ITEM",
			"LTT"
		};

		/// <summary>
		/// Scratch list reused by GetLeagueArchiveValue; it is cleared at the start of each call,
		/// so results do not carry over between calls.
		/// </summary>
		private static Vector wmList = new Vector();

		public const string NBB_LTT_STR =
			"お試しﾀｰｹﾞｯﾄ";

		/// <summary>
		/// Per-category counters for GetLeagueArchiveValue: the first index is an AP_* category,
		/// the second is APIDX_NUM (achieved) or APIDX_SUM (total). It is static and zeroed on
		/// every call.
		/// </summary>
		static int[][] achiveParam = JTool.MakeArray<int[][]>(new int[]{4, 2});
		const int AP_LEAGUE = 0;
		const int AP_TOURNAMENT = 1;
		const int AP_ONEMATCH = 2;
		const int AP_TRESURE = 3;
		const int APIDX_NUM = 0;
		const int APIDX_SUM = 1;
		/// <summary>
		/// Category weights for the achievement score, indexed by AP_*; they add up to 1.0, so the
		/// final division leaves the weighted sum essentially unchanged.
		/// </summary>
		static readonly float[] W_AP = {
			0.2f, 0.15f, 0.15f, 0.5f,
		};
		static int[] eva_apAry = new int[4];

		/// <summary>
		/// Bounds passed to GameUtil.RateConvert when deciding whether a bonus appears: row 0 is
		/// used on the friend map, row 1 on every other map.
		/// </summary>
		static readonly int[][] NBB_SETRATE = {
			new int[]{80, 90},
			new int[]{45, 60},
		};

		public const int DRAWNBB_FROM_FANBONUS = 0;
		public const int DRAWNBB_FROM_WORLDMAP = 1;

		/// <summary>
		/// The parabola parameters for the bubble bounce in GetNBBFAy.
		/// </summary>
		private const int NBB_FA_DIS = 4;
		private const int NBB_FA_M = 6;
		private const int NBB_FA_W1 = 6;
		/// <summary>
		/// Used as the 100-point base: the range for GameUtil.Random rolls, the percent divisor,
		/// the money rounding step and the top achievement score.
		/// </summary>
		private const int NBB_FA_W2 = 100;

		/// <summary>
		/// Weights for the item-count roll in SetNBBonus; the chosen index plus one becomes the
		/// number of items.
		/// </summary>
		static readonly int[] NBB_GETITEM_RATE = {
			20,
			40,
			15,
			5,
			1,
		};

		public static bool NBB_CH_ISTYPE = false;	//チャレンジャー用 true:NBBTYPE指定 false:報酬タイプランダム
		public static int NBB_CH_TYPEVALUE = 0;		//チャレンジャー用 NBBTYPE

		public string name_;
		public int mapId_;
		public int objectIndex_;
		public int team_;
		public int tenant_;
		public int leagueData_;
		public int questData_;
		public int nationalFlag_;
		/// <summary>
		/// The four winBonus_* arrays are parallel, so each index describes one treasure: its
		/// condition type and value, and its prize type and value.
		/// </summary>
		public int[] winBonus_type_;
		public int[] winBonus_typeValue_;
		public int[] winBonus_prizeType_;
		public int[] winBonus_prizeValue_;
		public string explain_;
		public static AppData apdat_;
		public static game.UserData udat_;

		/// <summary>
		/// Sized from winBonus_type_ in Init, so it keeps one got-flag per treasure index.
		/// </summary>
		public bool[] winBonus_isGet_;

		/// <summary>
		/// Set when a location starts out found; Draw_standChara draws nothing while it is false.
		/// </summary>
		public bool isDiscoverEff_;

		public int netBattleState_;
		public string netBattleFriendId_;
		public string netBattleFriendName_;
		public Friend netBattleFriend_;
		/// <summary>
		/// Four slots addressed by NBB_EXIST, NBB_TYPE, NBB_VALUE1 and NBB_VALUE2; it is allocated
		/// in Init with NBB_MAX entries.
		/// </summary>
		public int[] nbBonus_;
		public bool isRevenge_;

		/// <summary>
		/// Frame boundaries for the bubble bounce; the last entry (124) is the cycle length used as
		/// the modulus in GetNBBFAy.
		/// </summary>
		private static readonly int[] NBB_FUKIDASHI_ANIME = {
			100,
			106,
			112,
			118,
			124,
			124,
		};

		//Editor用
		public WorldMapData()
		{
			apdat_ = AppData.GetInstance();
			udat_ = game.UserData.GetInstance();
		}

		//Game用
		public WorldMapData(string src)
		{
			apdat_ = AppData.GetInstance();
			udat_ = game.UserData.GetInstance();

			Load(src);
		}

		/// <summary>
		/// Fields are read in fixed column order and each read advances i, so inserting or removing
		/// a column shifts every later field. The four bonus lists are &amp;-separated integer
		/// lists, and flag_ is the last column.
		/// </summary>
		public void Load(string src)
		{
			int i = 0;
			string[] ss;

			ss = StringUtil.Split(src, "\t");

			id_ = JInteger.ParseInt(ss[i++]);
			name_ = ss[i++];
			mapId_ = JInteger.ParseInt(ss[i++]);
			objectIndex_ = JInteger.ParseInt(ss[i++]);
			team_ = JInteger.ParseInt(ss[i++]);
			tenant_ = JInteger.ParseInt(ss[i++]);
			leagueData_ = JInteger.ParseInt(ss[i++]);
			questData_ = JInteger.ParseInt(ss[i++]);
			nationalFlag_ = JInteger.ParseInt(ss[i++]);
			winBonus_type_ = StringUtil.SplitIntegers(ss[i++], "&");
			winBonus_typeValue_ = StringUtil.SplitIntegers(ss[i++], "&");
			winBonus_prizeType_ = StringUtil.SplitIntegers(ss[i++], "&");
			winBonus_prizeValue_ = StringUtil.SplitIntegers(ss[i++], "&");
			explain_ = ss[i++];

			flag_ = JInteger.ParseInt(ss[i++]);
		}

		/// <summary>
		/// Init must run first so that winBonus_isGet_ and nbBonus_ exist. When FLAG_INIT is set,
		/// the location starts found, but new_ is cleared again so no new marker appears; only the
		/// discovery effect is turned on.
		/// </summary>
		public void NewGame()
		{
			Init();

			if(BitUtil.Check(flag_, FLAG_INIT))
			{
				ChangeState(STATE_FINDED);
				new_ = false;
				isDiscoverEff_ = true;
			}
		}

		/// <summary>
		/// Requires Load to have run, because winBonus_isGet_ is sized from winBonus_type_. It
		/// resets all progress to undiscovered with no bonus and no linked friend.
		/// </summary>
		public void Init()
		{
			state_ = STATE_UNFINDED;
			winBonus_isGet_ = new bool[winBonus_type_.Length];
			isDiscoverEff_ = false;
            isRevenge_ = false;

            // The friend map (8) and the net-battle map (9) start with no net-battle state, so
            // they need data before showing an opponent; every other map starts as normal.
            int state = (mapId_ != WORLDMAPID_FRIEND && mapId_ != WORLDMAPID_NETBATTLE)? NETBATTLESTATE_NORMAL : NETBATTLESTATE_NONE;
			ChangeNetBattleState(state);
			SetNetBattleFriendId(string.Empty);
			SetNetBattleFriendName(string.Empty);
			SetNetBattleFriend(null);

			nbBonus_ = new int[NBB_MAX];

			isFriendDataUpdate_ = false;
			isFriendDataUpdateAfterDl_ = false;
        }

		/// <summary>
		/// new_ is raised only on the unfound-to-found transition, so calling this again with
		/// STATE_FINDED on a found location does not bring the new marker back. stateCnt_ restarts
		/// at zero on every call.
		/// </summary>
		public void ChangeState(int state)
		{
			if(state_ == STATE_UNFINDED && state == STATE_FINDED)
				new_ = true;

			state_ = state;
			stateCnt_ = 0;
		}

		/// <summary>
		/// The write order must match Deserialize exactly. The friend marker is 0 when a Friend
		/// object follows and -1 when none does. Array lengths are stored as shorts before the
		/// values, but nbBonus_ is written without a length, so the reader relies on its own array
		/// size.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteBoolean(os, new_);
			StreamUtil.WriteBoolean(os, isDiscoverEff_);
			StreamUtil.WriteShort(os, (short)netBattleState_);
			StreamUtil.WriteString(os, netBattleFriendId_);
			StreamUtil.WriteString(os, netBattleFriendName_);
			int fs = netBattleFriend_ != null ? 0 : -1;
			StreamUtil.WriteShort(os, (short)fs);
			if(netBattleFriend_ != null)
				netBattleFriend_.Serialize(os);
			StreamUtil.WriteShort(os, (short)winBonus_type_.Length);
			StreamUtil.WriteShort(os, (short)winBonus_typeValue_.Length);
			StreamUtil.WriteShort(os, (short)winBonus_prizeType_.Length);
			StreamUtil.WriteShort(os, (short)winBonus_prizeValue_.Length);
			StreamUtil.WriteShort(os, (short)winBonus_isGet_.Length);
			for(int i = 0; i < winBonus_type_.Length; i++)
				StreamUtil.WriteInt(os, winBonus_type_[i]);
			for(int i = 0; i < winBonus_typeValue_.Length; i++)
				StreamUtil.WriteInt(os, winBonus_typeValue_[i]);
			for(int i = 0; i < winBonus_prizeType_.Length; i++)
				StreamUtil.WriteInt(os, winBonus_prizeType_[i]);
			for(int i = 0; i < winBonus_prizeValue_.Length; i++)
				StreamUtil.WriteInt(os, winBonus_prizeValue_[i]);
			for(int i = 0; i < winBonus_isGet_.Length; i++)
				StreamUtil.WriteBoolean(os, winBonus_isGet_[i]);

			for(int i = 0; i < nbBonus_.Length; i++)
				StreamUtil.WriteInt(os, nbBonus_[i]);
		}

		/// <summary>
		/// Reads fields in the same order Serialize writes them. It returns false when the stored
		/// friend id does not parse as a long, and in that case the fields after the id are left
		/// unread. The saved bonus arrays replace the ones set by Load. nbBonus_ must already be
		/// allocated, which Init does.
		/// </summary>
		public bool Deserialize(InputStream var_is)
		{
			isFriendDataUpdate_ = false;
			isFriendDataUpdateAfterDl_ = false;

			int i;
			state_ = StreamUtil.ReadShort(var_is);
			new_ = StreamUtil.ReadBoolean(var_is);
			isDiscoverEff_ = StreamUtil.ReadBoolean(var_is);
			netBattleState_ = StreamUtil.ReadShort(var_is);
			netBattleFriendId_ = StreamUtil.ReadString(var_is);

            // Records a separate copy of the id as read from the stream, before any replacement
            // below.
            MonkeyForBanhao.FriendIDList.Add(new string(netBattleFriendId_.ToCharArray()));

            // When GetChangeToStr returns a non-empty string, that string replaces the stored
            // friend id; an empty result keeps the id as read.
            String strChangeFriendId = MonkeyGaojiChange.GetChangeToStr(netBattleFriendId_);
            if(strChangeFriendId.Length>0) netBattleFriendId_=strChangeFriendId;

            if (java.lang.StringEx.Length(netBattleFriendId_) > 0)
			{
                try
                {
                    if (Config.PRINT) bririlin.unity.util.Log.Info("■WorldMapData.java deserialize() netBattleFriendId_ = " + netBattleFriendId_);
				    // The parsed value is discarded; the parse only serves as a check that the id
				    // is numeric.
				    long friendId = JLong.ParseLong(netBattleFriendId_);
				}
				catch(Exception exception)
				{
					Log.Info(exception);
					return false;
				}
			}
			netBattleFriendName_ = StreamUtil.ReadString(var_is);
			// Any value other than -1 means a serialized Friend follows in the stream, which
			// matches the 0 / -1 marker written by Serialize.
			int isFriend = StreamUtil.ReadShort(var_is);
			if(isFriend != -1)
			{
				netBattleFriend_ = new Friend();
				netBattleFriend_.Deserialize(var_is);
			}

			int winBonus_type_len = StreamUtil.ReadShort(var_is);
			int winBonus_typeValue_len = StreamUtil.ReadShort(var_is);
			int winBonus_prizeType_len = StreamUtil.ReadShort(var_is);
			int winBonus_prizeValue_len = StreamUtil.ReadShort(var_is);
			int winBonus_isGet_len = StreamUtil.ReadShort(var_is);

			winBonus_type_ = new int[winBonus_type_len];
			winBonus_typeValue_ = new int[winBonus_typeValue_len];
			winBonus_prizeType_ = new int[winBonus_prizeType_len];
			winBonus_prizeValue_ = new int[winBonus_prizeValue_len];
			winBonus_isGet_ = new bool[winBonus_isGet_len];

			for(i = 0; i < winBonus_type_.Length; i++)
				winBonus_type_[i] = StreamUtil.ReadInt(var_is);
			for(i = 0; i < winBonus_typeValue_.Length; i++)
				winBonus_typeValue_[i] = StreamUtil.ReadInt(var_is);
			for(i = 0; i < winBonus_prizeType_.Length; i++)
				winBonus_prizeType_[i] = StreamUtil.ReadInt(var_is);
			for(i = 0; i < winBonus_prizeValue_.Length; i++)
				winBonus_prizeValue_[i] = StreamUtil.ReadInt(var_is);
			for(i = 0; i < winBonus_isGet_.Length; i++)
				winBonus_isGet_[i] = StreamUtil.ReadBoolean(var_is);

			// Reads exactly as many ints as the existing nbBonus_ holds (NBB_MAX after Init),
			// because no length was saved for this array.
			for(i = 0; i < nbBonus_.Length; i++)
				nbBonus_[i] = StreamUtil.ReadInt(var_is);

			return true;
		}

		/// <summary>
		/// True for a quest index or for any of the three coat tenants, which GetQuestData maps to
		/// shared quest data even when questData_ is DATA_NONE.
		/// </summary>
		public bool IsQuestData()
		{
			//二種のどちらか
			if(questData_ != DATA_NONE) return true;
			if(tenant_ == TENANT_COAT_PRACTICE) return true;
            if (tenant_ == TENANT_COAT_ADJUST) return true;
            if (tenant_ == TENANT_COAT_STREN) return true;
            return false;
		}

		/// <summary>
		/// Tenant is checked first, so a coat tenant returns its shared static quest even if
		/// questData_ also names a quest. It returns null only when the tenant is none of the three
		/// and questData_ is DATA_NONE.
		/// </summary>
		public QuestMatchData GetQuestData()
		{
            if (tenant_ == TENANT_COAT_PRACTICE) return QuestMatchData.questData_practice;
            if (tenant_ == TENANT_COAT_ADJUST) return QuestMatchData.questData_adjust;
            if (tenant_ == TENANT_COAT_STREN) return QuestMatchData.questData_stren;
			
			if(questData_==DATA_NONE ) return null;
			return apdat_.qmData_[questData_];
		}

		public bool IsLeagueData()
		{
			if(leagueData_ != DATA_NONE) return true;
			return false;
		}

		public LeagueData GetLeagueData()
		{
			if(leagueData_==DATA_NONE) return null;
			return apdat_.leagueData_[leagueData_];
		}

		/// <summary>
		/// This has a side effect: when the linked quest, or otherwise the linked league, has a
		/// non-zero state_, the location is switched to found, which also raises new_. Quest data
		/// takes precedence over league data.
		/// </summary>
		public bool IsDiscover()
		{
			if(state_ == STATE_FINDED)
				return true;

			if(IsQuestData())
			{
				if(GetQuestData().state_ != 0)
				{
					ChangeState(STATE_FINDED);
					return true;
				}
				else return false;
			}
			else if(IsLeagueData())
			{
				if(GetLeagueData().state_ != 0)
				{
					ChangeState(STATE_FINDED);
					return true;
				}
				else return false;
			}
			return false;
		}

		/// <summary>
		/// For a win-against-team condition, wbTypeValue is an index into tData_ and the team name
		/// fills the placeholder. For every other type the number itself is inserted; for example,
		/// type 0 with value 3 puts "3" into the first message.
		/// </summary>
		public static string GetWBonusTermMsg(int wbType, int wbTypeValue)
		{
            string s = string.Empty;

			if(wbType == WB_TYPE_WIN_TEAM)
			{
	            TeamData team = apdat_.tData_[wbTypeValue];
				s = StringUtil.Replace(Language.TranslateText(WB_TYPE_MSG[wbType], true), team.name_);
			}
			else s = StringUtil.Replace(Language.TranslateText(WB_TYPE_MSG[wbType], true), wbTypeValue+string.Empty);

			return s;
		}

		/// <summary>
		/// Each branch computes a total width len for the icon plus its label, so the icon sits at
		/// cx - len/2 and the value at cx + len/2, and the group is centred on cx. The width of the
		/// digit string is scaled by 8/6 for the number-drawing branches.
		/// </summary>
		public void Draw_prize(Graphics g, int cx, int cy, int tresureIndex, int randItemDataId)
		{
			Font font = g.GetFont();
			int val = 0;
			int len = 0;
			int margin = 3;

			// Money adds 2 extra margin and 8 more pixels, so with a value whose string is 12 px
			// wide, len = 18 + 5 + 16 + 8 = 47.
			if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MONEY)
			{
				margin += 2;
				val = winBonus_prizeValue_[tresureIndex];
				len = 18 + margin + font.StringWidth(val+string.Empty)*8/6 + 8;
				SubForm.Draw_icon(g, cx - len/2, cy - 3, 6, 6);
				apdat_.Draw_money(g, cx + len/2, cy+1, val, 36, 4);
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MANAGEP
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_TACP
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_COIN)
			{
				val = winBonus_prizeValue_[tresureIndex];
				len = 15 + margin + font.StringWidth(val+string.Empty)*8/6;
				int iconIndex = 0;
				if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MANAGEP) iconIndex = 1;
				else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_TACP) iconIndex = 2;
				else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_COIN) iconIndex = 3;
				SubForm.Draw_icon(g, cx - len/2, cy - 2, 7, iconIndex);
				apdat_.DrawNumImage(g, 79, val, cx + len/2, cy+1, 0, 4);
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
			{
				ItemData item = null;
				// A bad item index is caught here and replaced by udat_.GetItemFromRank(10). For
				// fixed items the replacement id is written back into winBonus_prizeValue_, so
				// GetPrizeName and Add_prize later use the same item; the randItemDataId update
				// changes only this call's parameter.
				try
				{
					if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM)
						item = apdat_.itemData_[winBonus_prizeValue_[tresureIndex]];
					else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
						item = apdat_.itemData_[randItemDataId];
				}
				catch(Exception e)
				{
					Log.Info(e);
					item = udat_.GetItemFromRank(10);
					if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM)
						winBonus_prizeValue_[tresureIndex] = item.id_;
					else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
						randItemDataId = item.id_;
				}
				len = 16 + margin + font.StringWidth(item.name_);
				SubForm.Draw_icon(g, cx - len/2, cy - 2, 3, item.id_);
				g.SetColor(SubForm.SC_WINDOW_BLACK);
				g.DrawString(item.name_, cx+len/2, cy, 4);
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_SPONSOR)
			{
				SponsorData sponsor = apdat_.sponsorData_[winBonus_prizeValue_[tresureIndex]];
				len = 16 + margin + font.StringWidth(sponsor.name_);
				// The sponsor character is drawn inside a 16x15 clip, so only that part of the
				// sprite shows beside the name.
				g.ClipRect(cx - len/2, cy - 2, 16, 15, true);
				SponsorData.Draw_sponsorChara(g, sponsor.charaIndex_, cx - len/2 + 8, cy - 2 + 26);
				g.PopClip();
				g.SetColor(SubForm.SC_WINDOW_BLACK);
				g.DrawString(sponsor.name_, cx+len/2, cy, 4);
			}
		}

		/// <summary>
		/// Money and point prizes return an empty string; only item and sponsor prizes have a name
		/// here.
		/// </summary>
		public string GetPrizeName(int tresureIndex, int randItemDataId)
		{
			string retStr = string.Empty;
			if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MONEY)
			{
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MANAGEP
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_TACP
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_COIN)
			{
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
			{
				ItemData item = null;
				if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM)
					item = apdat_.itemData_[winBonus_prizeValue_[tresureIndex]];
				else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
					item = apdat_.itemData_[randItemDataId];
				retStr = item.name_;
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_SPONSOR)
			{
				SponsorData sponsor = apdat_.sponsorData_[winBonus_prizeValue_[tresureIndex]];
				retStr = sponsor.name_;
			}
			return retStr;
		}

		/// <summary>
		/// Mirrors the branches of Draw_prize so the prize granted matches the prize shown. Manage
		/// and tactics points go to udat_ research slots 0 and 1, and coins go through
		/// apdat_.AddCoin instead.
		/// </summary>
		public void Add_prize(int tresureIndex, int randItemDataId)
		{
			if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MONEY)
				apdat_.AddMoney(winBonus_prizeValue_[tresureIndex], 5);
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MANAGEP
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_TACP
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_COIN)
			{
				int index = 0;
				if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_MANAGEP) index = 0;
				else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_TACP) index = 1;
				else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_COIN) index = 2;
				if(index != 2)
					udat_.AddResearchPoint(index, winBonus_prizeValue_[tresureIndex]);
				else apdat_.AddCoin(winBonus_prizeValue_[tresureIndex], 4);
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM
				|| winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
			{
				ItemData item = null;
				if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_ITEM)
					item = apdat_.itemData_[winBonus_prizeValue_[tresureIndex]];
				else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_RANDITEM)
					item = apdat_.itemData_[randItemDataId];
				item.AddItem();
			}
			else if(winBonus_prizeType_[tresureIndex] == WB_PRIZETYPE_SPONSOR)
			{
				SponsorData sponsor = apdat_.sponsorData_[winBonus_prizeValue_[tresureIndex]];
				// A sponsor prize is granted by switching that sponsor's state to 1.
				sponsor.ChangeState(1);
			}
		}

		//Battle用=========================================================
		public void Draw_battleBonus(Graphics g, int cx, int cy, int tresureIndex, int randItemDataId)
		{
			// Nothing is drawn unless SetNBBonus has marked a bonus as present.
			if(nbBonus_[NBB_EXIST] == 0) return;

			Font font = g.GetFont();
			int val = 0;
			int len = 0;
			int margin = 3;

			DrawNbBonus(g, cx, cy, 0, DRAWNBB_FROM_FANBONUS);
		}

		/// <summary>
		/// Returns the first location whose team_ equals the team's id, or null when none matches.
		/// </summary>
		public static WorldMapData GetWorldMapDataFromTeamData(TeamData teamData)
		{
			AppData apdat_ = AppData.GetInstance();

			for(int i = 0; i < apdat_.worldMapData_.Length; ++i)
			{
				WorldMapData wmd = apdat_.worldMapData_[i];

				if(wmd.team_ == teamData.id_)
				{
					return wmd;
				}
			}

			return null;
		}

		/// <summary>
		/// Scores how complete a map is, from 0 to 100. Each category's score is achieved * 100 /
		/// total, and an empty category counts as 100. For example, league 1/2 gives 50, no
		/// tournaments gives 100, one-match 1/1 gives 100 and treasure 3/4 gives 75. The weighted
		/// result is 0.2*50 + 0.15*100 + 0.15*100 + 0.5*75 = 77.5, which truncates to 77.
		/// </summary>
		public static int GetLeagueArchiveValue(int mapId)
		{
			if(wmList.Size() > 0) wmList.RemoveAllElements();

			for(int i = 0; i < achiveParam.Length; ++i)
			{
				for(int j = 0; j < achiveParam[i].Length; ++j)
				{
					achiveParam[i][j] = 0;
				}
			}

			for(int i = 0; i < apdat_.worldMapData_.Length; i++)
			{
				WorldMapData wmd = apdat_.worldMapData_[i];
				if(wmd.mapId_ == mapId)
				{
					wmList.AddElement(wmd);
				}
			}

			for(int i = 0; i < wmList.Size(); ++i)
			{
				WorldMapData wmd = (WorldMapData)wmList.ElementAt(i);
				if(wmd.leagueData_ != WorldMapData.DATA_NONE)
				{
					achiveParam[AP_LEAGUE][APIDX_SUM]++;
					// A trophy_ value of 4 is the only value counted as achieved, for leagues and
					// quests alike.
					if(apdat_.leagueData_[wmd.leagueData_].trophy_ == 4)
						achiveParam[AP_LEAGUE][APIDX_NUM]++;
				}
				else if(wmd.questData_ != WorldMapData.DATA_NONE)
				{
					QuestMatchData qmd = apdat_.qmData_[wmd.questData_];
					// A quest with more than one opponent counts as a tournament; a single
					// opponent counts as a one-off match.
					if(qmd.matchEnemy_.Length > 1)
					{
						achiveParam[AP_TOURNAMENT][APIDX_SUM]++;
						if(qmd.trophy_ == 4)
							achiveParam[AP_TOURNAMENT][APIDX_NUM]++;
					}
					else
					{
						achiveParam[AP_ONEMATCH][APIDX_SUM]++;
						if(qmd.trophy_ == 4)
							achiveParam[AP_ONEMATCH][APIDX_NUM]++;
					}
				}

				// Every treasure slot is counted, whatever kind of match the location holds.
				for(int j = 0; j < wmd.winBonus_type_.Length; j++)
				{
					achiveParam[AP_TRESURE][APIDX_SUM]++;
					if(wmd.winBonus_isGet_[j])
						achiveParam[AP_TRESURE][APIDX_NUM]++;
				}
			}

			bool sEvaConditions = true;			//S評価とする条件を満たしているか
			for(int i = 0; i < achiveParam.Length; ++i)
			{
				if(achiveParam[i][APIDX_NUM] != achiveParam[i][APIDX_SUM])
				{
					sEvaConditions = false;
					break;
				}
			}

			// When every category is fully achieved, including empty ones where 0 equals 0, the
			// top score is returned without weighting.
			if(sEvaConditions)
			{
				return WorldMapData.NBB_FA_W2;
			}

			for(int i = 0; i < achiveParam.Length; ++i)
			{
				if(achiveParam[i][APIDX_SUM] == 0)
				{
					eva_apAry[i] = WorldMapData.NBB_FA_W2;
					continue;
				}
				eva_apAry[i] = achiveParam[i][APIDX_NUM]
					 * WorldMapData.NBB_FA_W2 / achiveParam[i][APIDX_SUM];
			}

			int retAP = (int)((
					W_AP[AP_LEAGUE] * eva_apAry[AP_LEAGUE]
					+ W_AP[AP_TOURNAMENT] * eva_apAry[AP_TOURNAMENT]
					+ W_AP[AP_ONEMATCH] * eva_apAry[AP_ONEMATCH]
					+ W_AP[AP_TRESURE] * eva_apAry[AP_TRESURE]
				) / (
					W_AP[AP_LEAGUE] + W_AP[AP_TOURNAMENT] + W_AP[AP_ONEMATCH] + W_AP[AP_TRESURE]
				));
			return retAP;
		}

		public static int GetRankId(int mapId)
		{
			int rankId = mapId;
			return rankId;
		}

		public void Draw_standChara(Graphics g, int ox, int oy, int frame)
		{
			Draw_standChara(g, ox, oy, frame, false);
		}

		public void Draw_standChara(Graphics g, int ox, int oy, int frame, bool isSubWindow)
		{
			// Nothing is drawn until the location has its discovery effect.
			if(!isDiscoverEff_) return;

			int x = ox + 20;
			int y = oy + 9;

			if(questData_ != DATA_NONE)
			{
				QuestMatchData qmData = apdat_.qmData_[questData_];
				// The last entry of matchEnemy_ is the opponent drawn at the front, and bit 2 of
				// its team flags marks it as the final match.
				TeamData tData = apdat_.tData_[qmData.matchEnemy_[qmData.matchEnemy_.Length - 1]];
				bool isFinalMatch = BitUtil.Check(tData.flag_, 2);	//最終トナメ

				//背景の選手
				if(qmData.matchForm_ == 1)
				{
					for(int i = 0; i < 2; i++)
					{
						// Draws the two opponents before the last one behind it. With fewer than
						// three opponents, the negative indices are skipped; with a single
						// opponent, both are skipped.
						int eIndex = qmData.matchEnemy_.Length - 2 - i;
						if(eIndex < 0 || eIndex >= qmData.matchEnemy_.Length) continue;
						int ax = x - 6 + (8 - 16*i);
						int ay = y + 3 - 8;
						TeamData eTData = apdat_.tData_[qmData.matchEnemy_[eIndex]];
						udat_.SetDispPlayerData(0, eTData.uniform_, eTData.memberFaceId_[1], 0, 2);
						udat_.DrawDispPlayer(g, ax, ay);
					}
				}

				//リベンジ
				if(IsRevenge())
				{
					// Cycles through frames 0 to 3, changing every 3 ticks and repeating every 12.
					int frm = (((frame)%12)/3);
					apdat_.DrawSeb(g, x - 6, y, apdat_.resCom_.seb[71], apdat_.resCom_.img[76], frm);
				}

				//対戦相手
				int chOy = 0;
				if(qmData.matchForm_ == 1) chOy = 3;
				if(isFinalMatch)
				{
					if(netBattleState_ == NETBATTLESTATE_NONE)
					{
						//ロードなし
					}
					else if(netBattleState_ == NETBATTLESTATE_NEED_DOWNLOAD)
					{
						//ロード中
						apdat_.DrawSeb(g, x - 6 - 10, y + chOy - 20, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
					}
					else
					{
						// In the normal state, the opponent is shown only once captain data from
						// the server exists; until then, the same loading graphic as the download
						// state is shown.
						ServerPlayerData spData = tData.GetServerPlayerCaptainData();
						if(spData == null)
						{
							//ロード中
							apdat_.DrawSeb(g, x - 6 - 10, y + chOy - 20, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
						}
						else
						{
							udat_.SetDispPlayerData(0, tData.uniform_, spData.faceImg_, 0, 2);
							udat_.DrawDispPlayer(g, x - 6, y + chOy);
							// The bonus bubble appears only when a bonus exists and this is not
							// the sub-window view, and it bounces by the offset from GetNBBFAy.
							if(nbBonus_[NBB_EXIST] == 1 && !isSubWindow)
							{
								int lay = GetNBBFAy(frame);
								Draw_nbbFukidashi(g, x - 6, y + chOy - 35 + lay);
							}
						}
					}
				}
				else
				{
					udat_.SetDispPlayerData(0, tData.uniform_, tData.memberFaceId_[1], 0, 2);
					udat_.DrawDispPlayer(g, x - 6, y + chOy);
				}

				//国旗
				int iconVal = 0;
				int iconIndex = 8;
				if(nationalFlag_ != DATA_NONE && !isFinalMatch)
				{
					iconIndex = 9;
					iconVal = nationalFlag_;
				}
				else if(team_ != DATA_NONE)
				{
					iconIndex = 8;
					iconVal = tData.uniform_;
				}
				// Adds 9 to the icon value during the second half of every 16-frame cycle, which
				// alternates between two icon frames.
				if((frame%16)/8 == 1) iconVal += 9;
				// In the final match, the flag icon appears only once net-battle data is in the
				// normal state, and the trophy is never drawn.
				if(!isFinalMatch || netBattleState_ == NETBATTLESTATE_NORMAL)
					SubForm.Draw_icon(g, x + 6, y - 18, iconIndex, iconVal);
				if(!isFinalMatch) qmData.Draw_standTrophy(g, x - 24, y + 1);
				if(IsNew()) SubForm.Draw_newMark(g, x - 17, y - 31, frame);
			}
			else if(leagueData_ != DATA_NONE)
			{
				LeagueData lData = apdat_.leagueData_[leagueData_];
				lData.Draw_standTrophy(g, x - 9 + 9, y - 15 + 18);
				if(IsNew()) SubForm.Draw_newMark(g, x - 13, y - 29, frame);
			}
		}

		/// <summary>
		/// The bubble stretches to fit the bonus: boxWidth = len + 12, with 6-px end caps taken
		/// from the image at x 0 and x 66. The middle is copied from the 60-px strip at x 6. With
		/// len 50, boxWidth is 62 and a single 50-px middle is drawn. With len 80, boxWidth is 92,
		/// so the strip is drawn 60 px and then 20 px more.
		/// </summary>
		public void Draw_nbbFukidashi(Graphics g, int dx, int dy)
		{
			AppData apdat_ = AppData.GetInstance();
			int len = 0;
			len = GetNbBonusLen(g);
			if(len != -1)
			{
				int boxWidth = len + 12;
				if(boxWidth < 30 + 42)
				{
					g.DrawImage(apdat_.resCom_.img[130], dx - boxWidth/2 + 6, dy - 9,
						6, 0, boxWidth - 12, 18);
				}
				else
				{
					g.DrawImage(apdat_.resCom_.img[130], dx - boxWidth/2 + 6, dy - 9,
						6, 0, 30 + 30, 18);
					g.DrawImage(apdat_.resCom_.img[130], dx - boxWidth/2 + 6 + 30 + 30, dy - 9,
						6, 0, boxWidth - 12 - 30 - 30, 18);
				}

				g.DrawImage(apdat_.resCom_.img[130], dx - boxWidth/2, dy - 9,
					0, 0, 6, 18);
				//余り6ドット
				g.DrawImage(apdat_.resCom_.img[130], dx + boxWidth/2 - 6, dy - 9,
					66, 0, 6, 18);
				//三角
				g.DrawImage(apdat_.resCom_.img[130], dx - 1, dy + 7,
					72, 0, 5, 5);
			}
			else
			{
				g.DrawImage(apdat_.resCom_.img[130], dx - 36, dy - 9, 0, 0, 72, 18);
				g.DrawImage(apdat_.resCom_.img[130], dx - 1, dy + 7, 72, 0, 5, 5);
			}
			// Draws the bonus contents 6 px higher than the bubble's centre line.
			DrawNbBonus(g, dx, dy, -6, DRAWNBB_FROM_WORLDMAP);

			g.DrawImage(apdat_.resCom_.img[257], dx - 13, dy - 9 - 10);
		}

		/// <summary>
		/// IsDiscover is called on every entry first, so locations whose quest or league has just
		/// started count as new. The friend and net-battle maps are ignored until event flag 4096
		/// is set.
		/// </summary>
		public static bool IsExistNew()
		{
			AppData apdat_ = AppData.GetInstance();

			for(int i = 0; i < apdat_.worldMapData_.Length; i++)
			{
				WorldMapData wmd = apdat_.worldMapData_[i];
				wmd.IsDiscover();
				if(!udat_.ChEventFlg(4096)
					&& (wmd.mapId_ == WORLDMAPID_FRIEND || wmd.mapId_ == WORLDMAPID_NETBATTLE))
					continue;
				if(apdat_.worldMapData_[i].IsNew())
					return true;
			}
			return false;
		}

		/// <summary>
		/// Clears the new marker on every location without changing its found state.
		/// </summary>
		public static void RemoveNew()
		{
			AppData apdat_ = AppData.GetInstance();

			for(int i = 0; i < apdat_.worldMapData_.Length; i++)
				apdat_.worldMapData_[i].new_ = false;
		}

		public bool IsNew()
		{
			if(new_) return true;
			else return false;
		}

		public bool IsRevenge()
		{
			if(isRevenge_) return true;
			else return false;
		}

		public static void RemoveRevenge()
		{
			AppData apdat_ = AppData.GetInstance();

			for(int i = 0; i < apdat_.worldMapData_.Length; i++)
				apdat_.worldMapData_[i].isRevenge_ = false;
		}

		public void ChangeNetBattleState(int state)
		{
			netBattleState_ = state;
		}

		public void SetNetBattleFriendId(string friendId)
		{
			netBattleFriendId_ = JString.New(friendId);
		}

		public void SetNetBattleFriendName(string friendName)
		{
			netBattleFriendName_ = JString.New(friendName);
		}

		public void SetNetBattleFriend(Friend friend)
		{
			netBattleFriend_ = friend;
		}

		public static Vector friendWorldMapData;

		/// <summary>
		/// Returns the first friend-map location that is free, meaning it has no friend id or its
		/// friend is not already in FriendData's friend list; it returns null when none is free.
		/// friendWorldMapData must be assigned before this is called.
		/// </summary>
		public static WorldMapData GetSetableFriendWorldMapData()
		{
			for(int i = 0; i < friendWorldMapData.Size(); i++)
			{
				WorldMapData wmd = (WorldMapData)friendWorldMapData.ElementAt(i);
				if(java.lang.StringEx.Length(wmd.netBattleFriendId_) == 0)
					return wmd;
				bool isOwn = false;
				for(int j = 0; j < FriendData.GetInstance().friendList_.Size(); j++)
				{
					Friend friend = (Friend)FriendData.GetInstance().friendList_.ElementAt(j);
					if(friend.friendId_.Equals(wmd.netBattleFriendId_))
					{
						isOwn = true;
						break;
					}
				}
				if(isOwn)	//既に仲間になっている
					continue;
				return wmd;
			}
			return null;
		}

		/// <summary>
		/// Rolls the optional net-battle bonus into nbBonus_. The exist slot is cleared first, so
		/// every early return leaves no bonus. A bonus is rolled only in the normal state, when a
		/// random value from 0 to 100 falls below the rank-based rate and the opponent has server
		/// player data. GetQuestData must return quest data, and its first opponent supplies the
		/// rank and players.
		/// </summary>
		public void SetNBBonus()
		{
			nbBonus_[NBB_EXIST] = 0;
			if(netBattleState_ != NETBATTLESTATE_NORMAL) return;
            QuestMatchData qmd = GetQuestData();
			TeamData eTData = apdat_.tData_[qmd.matchEnemy_[0]];

			int rate = 0;
            if (mapId_ == WORLDMAPID_FRIEND)
            	rate = GameUtil.RateConvert(eTData.nbRank_, 0, 6,
            		NBB_SETRATE[0][0], NBB_SETRATE[0][1], true);
            else rate = GameUtil.RateConvert(eTData.nbRank_, 0, 6,
            		NBB_SETRATE[1][0], NBB_SETRATE[1][1], true);
			if(GameUtil.Random(NBB_FA_W2) >= rate)
				return;

			if(eTData.serverPlayerData_ == null) return;

			// amrSum is the integer mean over players of each player's integer mean base
			// parameter. For example, players with {10,20,30} and {40,50} give 20 and 45, so
			// amrSum is 65 / 2 = 32.
			long amrSum = 0;
			long amrSumSum = 0;
			int amr = 0;
			if(eTData.serverPlayerData_ != null)
			{
				for(int i = 0; i < eTData.serverPlayerData_.Length; i++)
				{
					ServerPlayerData spData = eTData.serverPlayerData_[i];
					amr = 0;
					for(int j = 0; j < spData.param_base_.Length; j++)
					{
						amr += spData.param_base_[j];
					}
					amrSumSum += amr / spData.param_base_.Length;
				}
				amrSum = amrSumSum / eTData.serverPlayerData_.Length;
			}

			int bonusIndex = GameUtil.GetAryRateIndex2(NBBTYPE_RATE);
			int bonusValue = 0;
			int itemConv = 0;
			// In debug builds, a challenger setting can force the bonus type instead of the
			// weighted roll.
			if(Config.DEBUG_CMD && WorldMapData.NBB_CH_ISTYPE)
				bonusIndex = WorldMapData.NBB_CH_TYPEVALUE;
			if(bonusIndex == NBBTYPE_NBSTAMINA)
			{
				// Stamina gives 2 on a roll below 60, 1 on a roll from 60 to 79, and 3 otherwise.
				int rndNbBvRate = GameUtil.Random(NBB_FA_W2);
				if(rndNbBvRate < 60)
					bonusValue = 2;
				else if(rndNbBvRate < 60 + 20)
					bonusValue = 1;
				else bonusValue = 3;
			}
			else if(bonusIndex == NBBTYPE_MONEY)
			{
				//1000万以下と超えたら基準を変更
				if(amrSum < 1000)
					bonusValue = (int)GameUtil.RateConvert(amrSum, 0, 1000, 1000, 10000, true);
				else bonusValue = (int)GameUtil.RateConvert(amrSum, 1000, 10000, 10000, 100000, true);
				// The base amount is scaled by a random factor of 50 to 149 percent, may then be
				// doubled and may also be halved, each on a 20 roll, and is finally rounded down
				// to a multiple of 100. For example, 5000 with a roll of 30 gives 4000, and 4321
				// would become 4300.
				bonusValue = bonusValue * (GameUtil.Random(NBB_FA_W2) + 50)/NBB_FA_W2;
				if(GameUtil.Random(NBB_FA_W2) < 20) bonusValue *= 2;
				if(GameUtil.Random(NBB_FA_W2) < 20) bonusValue /= 2;
				bonusValue -= bonusValue % NBB_FA_W2;
			}
			else if(bonusIndex == NBBTYPE_RP_MANAGE
				|| bonusIndex == NBBTYPE_RP_TAC)
			{
				if(amrSum < 1000)
					bonusValue = (int)GameUtil.RateConvert(amrSum, 0, 1000, 10, 25, true);
				else bonusValue = (int)GameUtil.RateConvert(amrSum, 1000, 10000, 25, 40, true);
				// Points are scaled by 70 to 119 percent, raised by half on a 10 roll, then cut
				// down to a multiple of 5 and passed to ClampMin with 5. For example, 20 with a
				// roll of 10 gives 16, which becomes 15.
				bonusValue = bonusValue * (GameUtil.Random(50) + 70)/NBB_FA_W2;
				if(GameUtil.Random(NBB_FA_W2) < 10) bonusValue = bonusValue * 3/2;
				bonusValue = AppData.ClampMin(bonusValue/5*5, 5);
			}
			else if(bonusIndex == NBBTYPE_RP_COIN)
			{
				bonusValue = 1;
			}
			else if(bonusIndex == NBBTYPE_ITEM)
			{
				int itemrank = 0;
				if(amrSum < 1000)
					itemrank = (int)GameUtil.RateConvert(amrSum, 0, 1000, 1, 7, true);
				else
				{
					itemrank = 8;
				}
				// The item rank is offset by GameUtil.Random(5) - 2, then clamped to the range 1
				// to ITEMLTRANK_MAX before the item is looked up by that rank.
				itemrank += GameUtil.Random(5) - 2;
				itemrank = AppData.Clamp(itemrank, 1, ItemData.ITEMLTRANK_MAX);

				ItemData itemData = ItemData.GetItemDataFromLtRank(itemrank);
				bonusValue = itemData.id_;
				itemConv = GameUtil.GetAryRateIndex2(NBB_GETITEM_RATE) + 1;
			}
			else if(bonusIndex == NBBTYPE_LTT)
			{
			}

			// The type slot always holds the rolled index. For the LTT type, both value slots stay
			// 0, and non-item types keep 0 in the second value slot.
			nbBonus_[NBB_EXIST] = 1;
			nbBonus_[NBB_TYPE] = bonusIndex;
			nbBonus_[NBB_VALUE1] = bonusValue;
			nbBonus_[NBB_VALUE2] = itemConv;
		}

		/// <summary>
		/// Returns the pixel width of the bonus group for the current type, which DrawNbBonus and
		/// the bubble sizing share. Types not listed give 0.
		/// </summary>
		public int GetNbBonusLen(Graphics g)
		{
			int len = 0;
			Font font = g.GetFont();
			if(nbBonus_[NBB_TYPE] == NBBTYPE_NBSTAMINA)
			{
				len = 18 + 45 + 8 + 10;
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_MONEY)
			{
				len = 32 + font.StringWidth(string.Empty+nbBonus_[NBB_VALUE1]) * 8/6 + 8;
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_MANAGE
				|| nbBonus_[NBB_TYPE] == NBBTYPE_RP_TAC
				|| nbBonus_[NBB_TYPE] == NBBTYPE_RP_COIN)
			{
				len = 29 + font.StringWidth(string.Empty+nbBonus_[NBB_VALUE1]) * 8/6;
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_ITEM)
			{
				ItemData itemData = apdat_.itemData_[nbBonus_[NBB_VALUE1]];
				len = 16 + 3 + font.StringWidth(itemData.name_) + 5 + 8 + 1 + 8;
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_LTT)
			{
				len = 13 + font.StringWidth(NBB_LTT_STR);
			}
			return len;
		}

		/// <summary>
		/// Uses the same width as the bubble so the icon sits at the left edge (dx - len/2) and the
		/// value at the right edge (dx + len/2). ay shifts everything vertically.
		/// </summary>
		public void DrawNbBonus(Graphics g, int dx, int dy, int ay, int drawFrom)
		{
			int len = GetNbBonusLen(g);
			if(nbBonus_[NBB_TYPE] == NBBTYPE_NBSTAMINA)
			{
				g.DrawImage(apdat_.resCom_.img[281], dx - len/2, dy +ay);
				apdat_.Draw_plusValue(g, dx + len/2, dy+1 +ay, nbBonus_[NBB_VALUE1], 36, 4);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_MONEY)
			{
				SubForm.Draw_icon(g, dx - len/2, dy - 2 +ay, 6, 6);
				apdat_.Draw_plusMoney(g, dx + len/2, dy+1 +ay, nbBonus_[NBB_VALUE1], 36, 4);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_MANAGE)
			{
				SubForm.Draw_icon(g, dx - len/2, dy - 2 +ay, 7, 1);
				apdat_.Draw_plusValue(g, dx + len/2, dy+1 +ay, nbBonus_[NBB_VALUE1], 36, 4);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_TAC)
			{
				SubForm.Draw_icon(g, dx - len/2, dy - 2 +ay, 7, 2);
				apdat_.Draw_plusValue(g, dx + len/2, dy+1 +ay, nbBonus_[NBB_VALUE1], 36, 4);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_COIN)
			{
				SubForm.Draw_icon(g, dx - len/2, dy - 2 +ay, 7, 3);
				apdat_.Draw_plusValue(g, dx + len/2, dy+1 +ay, nbBonus_[NBB_VALUE1], 36, 4);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_ITEM)
			{
				ItemData itemData = apdat_.itemData_[nbBonus_[NBB_VALUE1]];
				SubForm.Draw_icon(g, dx - len/2, dy - 2 +ay, 3, itemData.id_);
				g.SetColor(SubForm.SC_WINDOW_BLACK);
				g.DrawString(itemData.name_, dx - len/2 + 19, dy +ay, 1);
				// Item bonuses show the count from the second value slot as a multiplier next to
				// the item name.
				apdat_.Draw_multiValue(g, dx + len/2, dy+1 +ay, nbBonus_[NBB_VALUE2], 36, 4);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_LTT)
			{
				apdat_.DrawSeb(g, dx - len/2 + 5, dy +ay+11, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
				g.SetColor(SubForm.SC_WINDOW_BLACK);
				g.DrawString(NBB_LTT_STR, dx + len/2, dy +ay, 4);
			}
		}

		public string GetNbBonusName()
		{
			string retStr = string.Empty;
			if(nbBonus_[NBB_TYPE] == NBBTYPE_NBSTAMINA)
			{
				retStr = form.MyFormBase.LT("NET対戦ｽﾀﾐﾅ<0>回復しました!", nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_MONEY)
			{
				retStr = form.MyFormBase.LT("お金<0>をゲット!!",
					form.MyFormBase.YEN("万", nbBonus_[NBB_VALUE1]));
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_MANAGE)
			{
				retStr = form.MyFormBase.LT("ﾊｰﾄﾎﾟｲﾝﾄ<0>をゲット!!",
					nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_TAC)
			{
				retStr = form.MyFormBase.LT("電球ﾎﾟｲﾝﾄ<0>をゲット!!",
					nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_COIN)
			{
				retStr = form.MyFormBase.LT("コイン<0>枚ゲット!!",
					nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_ITEM)
			{
				ItemData itemData = apdat_.itemData_[nbBonus_[NBB_VALUE1]];
				retStr = form.MyFormBase.LT("ｱｲﾃﾑ「<0>」を<1>個ゲット!!",
					itemData.name_ + "\t" + nbBonus_[NBB_VALUE2]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_LTT)
			{
				retStr = form.MyFormBase.LT("", NBB_LTT_STR);
			}
			return retStr;
		}

		/// <summary>
		/// Grants whatever SetNBBonus stored, by type. It does not check the exist slot, so callers
		/// decide whether a bonus is present.
		/// </summary>
		public void AddNbBonus()
		{
			if(nbBonus_[NBB_TYPE] == NBBTYPE_NBSTAMINA)
			{
				// Stamina is set to the current value in sysSave_.ints[60] plus the bonus amount.
				apdat_.SetNbStamina(apdat_.sysSave_.ints[60]
					+ nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_MONEY)
			{
				apdat_.AddMoney(nbBonus_[NBB_VALUE1], 5);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_MANAGE)
			{
				udat_.AddResearchPoint(0, nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_TAC)
			{
				udat_.AddResearchPoint(1, nbBonus_[NBB_VALUE1]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_RP_COIN)
			{
				apdat_.AddCoin(nbBonus_[NBB_VALUE1], 3);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_ITEM)
			{
				ItemData itemData = apdat_.itemData_[nbBonus_[NBB_VALUE1]];
				itemData.AddItem(nbBonus_[NBB_VALUE2]);
			}
			else if(nbBonus_[NBB_TYPE] == NBBTYPE_LTT)
			{
				// The LTT bonus only raises a flag on the game form; no amount is involved.
				apdat_.frmGame_.chNbBonusTrialLt_ = true;
			}
		}

		/// <summary>
		/// Returns an upward offset for the bubble. Within each 124-frame cycle, frames 100 to 105
		/// and 112 to 117 follow the parabola, and all other frames return 0. For example, frame
		/// 226 gives 102, which is step 2 of the first bounce.
		/// </summary>
		public int GetNBBFAy(int frame)
		{
			int f = frame%NBB_FUKIDASHI_ANIME[NBB_FUKIDASHI_ANIME.Length - 1];
			int ay = 0;
	        if(f < NBB_FUKIDASHI_ANIME[0]) ay = 0;
	        else if(f < NBB_FUKIDASHI_ANIME[1])
	        {
	            ay = -(int)GameUtil.GetParabolaValue(NBB_FA_DIS, NBB_FA_M, f - NBB_FUKIDASHI_ANIME[0]);
	        }
	        else if(f < NBB_FUKIDASHI_ANIME[2]) ay = 0;
	        else if(f < NBB_FUKIDASHI_ANIME[3])
	        {
	            ay = -(int)GameUtil.GetParabolaValue(NBB_FA_DIS, NBB_FA_M, f - NBB_FUKIDASHI_ANIME[2]);
	        }
	        return ay;
		}

		/// <summary>
		/// Both flags are cleared by Init and at the start of Deserialize.
		/// </summary>
		public bool isFriendDataUpdate_;
		public bool isFriendDataUpdateAfterDl_;
	}
}
