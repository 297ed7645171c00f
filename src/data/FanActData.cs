/*
 * Holds one fan-action entry parsed from a tab-separated master line, its per-save progress (found
 * state, new mark, rank, rank points, image and target index), and static helpers that read, scale
 * and change the shared fan values in UserData.fanParam_, indexed by FAID_FAN, FAID_ASSIST and
 * FAID_NAMEVALUE. A caller builds entries from text, then calls NewGame or Deserialize to set
 * progress and Serialize to save it. Every constructor sets the static apdat_ and udat_ to the
 * singletons. Helpers that read those fields instead of calling GetInstance (AddFanParam,
 * GetFanEvaToCommonValue, GetCost, GetTargetUpArrowNum(int)) need at least one instance built
 * first.
 */
using UnityEngine;
using bririlin.unity.util;

using java.lang;
using java.io;
using java.util;

using main;
using game;

namespace data
{
public class FanActData : BaseData
{
	// 定義
	public static readonly string[] FAN_CATEGORY_NAME  = { "子供男",  "子供女",  "若者男",  "若者女",  "年配男",  "年配女" };
	public static readonly string[] FAN_CATEGORY_NAME2 = { "男の子", "女の子", "若者", "女性", "おじさま", "おばさま" };

	public const int FLAG_INIT = 1;

	public const int STATE_UNFINDED = 0;
	public const int STATE_FINDED   = 1;
	
	public const int RANK_MAX = 6;
	

	public const int FATYPE_TICKET   = 0;
	public const int FATYPE_HANDSHAKE = 1;
	public const int FATYPE_SIGN      = 2;

	public const int FATYPE_SOCCER    = 3;
	public const int FATYPE_COACH     = 4;
	public const int FATYPE_TOURS      = 5;

	public const int FATYPE_MAINTENANCE    = 6;

	public const int FAID_FAN  = 0;
	public const int FAID_ASSIST = 1;
	public const int FAID_NAMEVALUE = 2;
	public const int FAID_RANKP = 3;

	public const int FAID_NUM = 3;
	public static int[] fa_id = new int[4];

	public static readonly string[] element_name = { "ファン", "応援熱", "知名度", "次のﾗﾝｸまで" };


	public const int FARESULT_SUB_OK = 1;
	public const int FARESULT_SUB_NO = 0;
	public const int FARESULT_SCCESS = 0;
	public const int FARESULT_NORMAL = 1;
	public const int FARESULT_FAIL   = 2;
	
	
	public static readonly int[] ADDTARGETFAN_MULTI = { 50, 40, 70, 100, 140, 200 };

	public const int COSTTYPE_FANSERVICE = 0;
	public const int COSTTYPE_IDEA       = 1;
	public const int COSTTYPE_PHYSICAL   = 2;
	public const int COSTTYPE_TACTICS    = 3;
	public const int COSTTYPE_MONEY      = 4;
	
	public const int FANACT_ACTIVE_TIME = 200;
	
	/// <summary>
	/// Ascending difficulty thresholds read by GetTargetUpArrowNum(); their count also fixes that
	/// method's largest result of 5.
	/// </summary>
	private static readonly int[] TARGETUP = { 20, 40, 60, 80, 100 };

	
	/// <summary>
	/// Shared singletons, reassigned by each constructor; static helpers that use these fields
	/// rather than GetInstance depend on an instance having been built.
	/// </summary>
	public static AppData apdat_;
	public static UserData udat_;
	// ファン行動のデータ
	public string  name_;
	public int type_;
	public int icon_;
	/// <summary>
	/// Four rows of two values, filled row by row from eight consecutive columns in Load.
	/// </summary>
	public int[][] eff_;
	public int costType_;
	/// <summary>
	/// Two values passed to GameUtil.RateConvert in GetCost as the target range for rank 0 through
	/// RANK_MAX.
	/// </summary>
	public int[] cost_;
	public int difficult_;
	public int[][][] execsScript_;
	public int actImgType_;
	public int actImgIndex_;
	public string actTargetName_;
	public int actAnimeType_;
	public int actAnimePresent_;
	/// <summary>
	/// Per-category upper bound for GetTargetUpArrowNum(int), indexed by the same fanIndex as
	/// UserData.fanCategoryNum_.
	/// </summary>
	public int[] targetUpArrowNum_;
	public int discoverScoutPosition_;
	public string explain_;
	
	// ファン獲得用
	public int rank_;
	public int rankPoint_;
	public int actImg_;
	public int targetIndex_;


	public FanActData()
	{
		apdat_ = AppData.GetInstance();
		udat_   = UserData.GetInstance();
	}

	
	public FanActData(string src)
	{
		apdat_ = AppData.GetInstance();
		udat_   = UserData.GetInstance();
		Load(src);
	}
	
	
	/// <summary>
	/// Columns are consumed strictly in order by the running index i, so the layout is fixed: id,
	/// name, type, icon, eight eff_ values, cost type, two cost_ values, difficulty, six scripts,
	/// image type, image index, target name, anime type, anime present, an &amp;-separated arrow
	/// list, scout position, explanation and flag, 31 columns in all. Inserting or dropping a
	/// column shifts every later field.
	/// </summary>
	public void Load(string src)
	{
		int i = 0;
		string[] tmp = StringUtil.Split(src, "\t");

		id_ = (int)JInteger.ParseInt(tmp[i++]);
		name_ = tmp[i++];
		type_ = (int)JInteger.ParseInt(tmp[i++]);
		icon_ = (int)JInteger.ParseInt(tmp[i++]);
		eff_ = JTool.MakeArray<int[][]>(new int[]{4, 2});
		for (int num4 = 0; num4 < eff_.Length; num4++) {
			for (int num5 = 0; num5 < eff_[num4].Length; num5++) {
				eff_[num4][num5] = (int)JInteger.ParseInt(tmp[i++]);
			}
		}
		costType_ = (int)JInteger.ParseInt(tmp[i++]);
		cost_ = new int[2];
		for (int num = 0; num < cost_.Length; num++) {
			cost_[num] = (int)JInteger.ParseInt(tmp[i++]);
		}
		difficult_ = (int)JInteger.ParseInt(tmp[i++]);
		execsScript_ = new int[6][][];
		for (int num2 = 0; num2 < execsScript_.Length; num2++) {
			execsScript_[num2] = EventData.ReadScript(tmp[i++]);
		}
		actImgType_ = (int)JInteger.ParseInt(tmp[i++]);
		actImgIndex_ = (int)JInteger.ParseInt(tmp[i++]);
		actTargetName_ = tmp[i++];
		actAnimeType_ = (int)JInteger.ParseInt(tmp[i++]);
		actAnimePresent_ = (int)JInteger.ParseInt(tmp[i++]);
		targetUpArrowNum_ = StringUtil.SplitIntegers(tmp[i++], "&");
		discoverScoutPosition_ = (int)JInteger.ParseInt(tmp[i++]);
		explain_ = tmp[i++];
		flag_ = (int)JInteger.ParseInt(tmp[i++]);
	}
	

	// ----------------------------------------
	// シリアライズ 
	// ----------------------------------------
	public void NewGame()
	{
		// Init runs first so the entry starts unfound, at rank 0, with image and target index
		// cleared.
		Init();
		
		if (BitUtil.Check(flag_, FLAG_INIT))
		{
			// ChangeState sets new_ when moving from unfound to found; clearing it straight after
			// keeps entries unlocked at the start from showing as new.
			ChangeState(STATE_FINDED);
			new_ = false;
		}
	}
	
	
	public void Init()
	{
		state_ = STATE_UNFINDED;
		new_ = false;
		rank_ = 0;
		rankPoint_ = 0;
		actImg_ = 0;
		targetIndex_ = 0;
	}

	
	/// <summary>
	/// Write order and widths (short, int, bool, short, int, short, short) must match Deserialize
	/// exactly; state, rank, image and target index are cast to 16 bits.
	/// </summary>
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteShort(os, (short)state_);
		StreamUtil.WriteInt(os, (int)stateCnt_);
		StreamUtil.WriteBoolean(os, new_);
		StreamUtil.WriteShort(os, (short)rank_);
		StreamUtil.WriteInt(os, rankPoint_);
		StreamUtil.WriteShort(os, (short)actImg_);
		StreamUtil.WriteShort(os, (short)targetIndex_);
	}

	
	public void Deserialize(InputStream var_is)
	{
		state_      = StreamUtil.ReadShort(var_is);
		stateCnt_   = StreamUtil.ReadInt(var_is);
		new_        = StreamUtil.ReadBoolean(var_is);
		rank_ = StreamUtil.ReadShort(var_is);
		rankPoint_ = StreamUtil.ReadInt(var_is);
		actImg_ = StreamUtil.ReadShort(var_is);
		targetIndex_ = StreamUtil.ReadShort(var_is);
	}


	
	// ----------------------------------------
	// 状態変更 
	// ----------------------------------------
	public void ChangeState(int state)
	{
		// Only the unfound-to-found transition marks the entry new; every other change leaves new_
		// as it is.
		if (state_ == STATE_UNFINDED && state == STATE_FINDED)
		{
			new_ = true;
		}
		
		state_   = state;
		// The counter restarts on every call, even when the state does not change.
		stateCnt_ = 0;
	}




	// 数値を表示用にコンバートして返す
	public static int GetFanDispParam(int eva, int F_ID) {
		
		// Each kind goes through GameUtil.RateConvert from its internal range to its display
		// range: fans 0–10000 to 0–100000, assist 0–1000 to 0–100, name value 0–10000 to 0–1000;
		// FAID_RANKP and any other id give 0.
		if (F_ID == FAID_FAN) {
			// Fans use the long overload and are clamped to 0..int.MaxValue so the cast back to
			// int cannot wrap.
			long num = GameUtil.RateConvert((long)eva, 0L, 10000L, 0L, 100000L, false);
			num = AppData.Clamp(num, (long)0, (long)2147483647L);
			return (int)num;
		} else if(F_ID == FAID_ASSIST) {
			return GameUtil.RateConvert(eva, 0, 1000, 0, 100);
		} else if(F_ID == FAID_NAMEVALUE) {
			return GameUtil.RateConvert(eva, 0, 10000, 0, 1000);
		}
		
		return 0;
	}
	
	// 表示用にコンバートした数値を元に戻す
	public static int GetDispParamToEva(int dispParam, int F_ID) {
		
		// Reverses GetFanDispParam with the ranges swapped; the results are ints, so a round trip
		// through a narrower range can lose precision.
		if (F_ID == FAID_FAN) {
			return GameUtil.RateConvert(dispParam, 0, 100000, 0, 10000, false);
		} else if(F_ID == FAID_ASSIST) {
			return GameUtil.RateConvert(dispParam, 0, 100, 0, 1000);
		} else if(F_ID == FAID_NAMEVALUE) {
			return GameUtil.RateConvert(dispParam, 0, 1000, 0, 10000);
		}
		
		return 0;
	}
	

	

	
	// ファン数などの加算数を取得する
	public static int GetFanAddParamNum(int eva, int F_ID) {
		// Returns a step of 1 to 3 by thresholds per kind; for fans 60 gives 1, 150 gives 2 and
		// 200 gives 3. Zero gives 0 for every kind, negative values land in the lowest step, and
		// unknown ids give 0.
		if (eva == 0) {
			return 0;
		}
		
		if (F_ID == FAID_FAN) {
			if (eva <= 60) {
				return 1;
			} else
			if (eva < FANACT_ACTIVE_TIME) {
				return 2;
			} else {
				return 3;
			}
		} else
		if (F_ID == FAID_ASSIST) {
			// Assist uses FANACT_ACTIVE_TIME (200) and 800 as exclusive bounds, while the fan and
			// name-value first bound of 60 is inclusive.
			if (eva < FANACT_ACTIVE_TIME) {
				return 1;
			} else
			if (eva < 800) {
				return 2;
			} else {
				return 3;
			}
		} else
		if (F_ID == FAID_NAMEVALUE) {
			if (eva <= 60) {
				return 1;
			} else
			if (eva < 120) {
				return 2;
			} else {
				return 3;
			}			
		}
		
		return 0;
	}
	
	
	
	public static int GetFanEva(int F_ID) {
		UserData udat = UserData.GetInstance();
		
		// ファン類を取得
		if (F_ID == FAID_FAN) {
			return udat.fanParam_[FAID_FAN];
		} else if (F_ID == FAID_ASSIST) {
			return udat.fanParam_[FAID_ASSIST];
		} else if (F_ID == FAID_NAMEVALUE) {
			return udat.fanParam_[FAID_NAMEVALUE];
		}
		
		return 0;
	}
	
	
	

	/// <summary>
	/// Trims add_eva so eva + add_eva stays within limit percent of the kind's maximum (10000 for
	/// fans and name value, 1000 for assist). Example: fans with limit 50 cap at 5000; eva 4800
	/// plus 500 is 5300, 300 over, so 200 is returned. An eva already above the cap is floored at 0
	/// by ClampMin; unknown ids return add_eva unchanged.
	/// </summary>
	public static int GetAddEvaLimitOver(int F_ID, int eva, int add_eva, int limit) {
		int after_eva = eva + add_eva;
		int over_eva = 0;

		if (F_ID == FAID_FAN) {
			if (after_eva > 10000 * limit / 100) {
				over_eva = after_eva - 10000 * limit / 100;
				add_eva = AppData.ClampMin(add_eva - over_eva, 0);
			}
		} else if (F_ID == FAID_ASSIST) {
			if (after_eva > 1000 * limit / 100) {
				over_eva = after_eva - 1000 * limit / 100;
				add_eva = AppData.ClampMin(add_eva - over_eva, 0);
			}
		} else if (F_ID == FAID_NAMEVALUE) {
			if (after_eva > 10000 * limit / 100) {
				over_eva = after_eva - 10000 * limit / 100;
				add_eva = AppData.ClampMin(add_eva - over_eva, 0);
			}
		}

		return add_eva;
	}
	
	// ファン数値等を共通の値(0～1000)に換算して取得
	public static int GetFanEvaToCommonValue(int F_ID) {
		// Brings each kind onto 0–1000; assist already spans that range. Reads the static udat_,
		// so an instance must have been constructed.
		if (F_ID == FAID_FAN) {
			return GameUtil.RateConvert((int)udat_.fanParam_[FAID_FAN], 0, 10000, 0, 1000);
		} else if (F_ID == FAID_ASSIST) {
			return GameUtil.RateConvert((int)udat_.fanParam_[FAID_ASSIST], 0, 1000, 0, 1000);
		} else if (F_ID == FAID_NAMEVALUE) {
			return GameUtil.RateConvert((int)udat_.fanParam_[FAID_NAMEVALUE], 0, 10000, 0, 1000);
		}	
		return 0;
	}




	// ファン数値等を加算する
	public static void AddFanParam(int add_eva, int F_ID) {
		UserData udat = UserData.GetInstance();
		
		// ファン類を取得
		if (F_ID == FAID_FAN) {
			// The old value lets difFan_ record the change actually applied after clamping, which
			// is smaller than add_eva when the sum is clamped at 0.
			int oldFanValue = udat.fanParam_[FAID_FAN];
			udat.fanParam_[FAID_FAN] = AppData.Clamp(udat.fanParam_[FAID_FAN] + add_eva, 0, int.MaxValue);
			apdat_.difFan_ = new SecureInt(apdat_.difFan_.Get() + (udat.fanParam_[FAID_FAN]-oldFanValue));
			// AddSvEva receives the raw add_eva, not the clamped difference.
			udat.AddSvEva((int)UserData.SV_ID.FAN, (int)add_eva);		// 昨日の差分を加算
		} else if (F_ID == FAID_ASSIST) {
			// Assist is held in 0–1000; name value below is only capped from above at 10000.
			udat.fanParam_[FAID_ASSIST] = AppData.Clamp(udat.fanParam_[FAID_ASSIST] + add_eva, 0, 1000);
		} else if (F_ID == FAID_NAMEVALUE) {
			udat.fanParam_[FAID_NAMEVALUE] = AppData.ClampMax(udat.fanParam_[FAID_NAMEVALUE] + add_eva, 10000);
		}
	}


	// ファンランク加算
	public static void AddRankUpParam(int add_eva, FanActData fa_data) {
		// ランク加算
		fa_data.rankPoint_ += (int)add_eva;
		// At most one rank is gained per call and only 100 points are spent: 90 plus 250 gives
		// 340, leaving 240 after one rank up. At RANK_MAX points keep accumulating without being
		// spent.
		if (fa_data.rankPoint_ >= 100 && fa_data.rank_ < RANK_MAX) {
			fa_data.rankPoint_ -= 100;
			RankUp(fa_data);
		} 	
	}
	
	// ランクアップ
	public static void RankUp(FanActData fa_data) {
		// Keeps rank_ at most RANK_MAX (6) when called directly.
		if (fa_data.rank_ >= RANK_MAX) {
			return;
		}
		fa_data.rank_++;
	}
	
	
	// アシスト値から評価値を計算して返す
    public static int ChangeAssistAddEva(int add_eva) {
		UserData udat = UserData.GetInstance();
		
		// Works from the stored assist level minus add_eva, passed to RateConvert with source
		// range -500 to 500 and target 300 down to 10; at 500 or more the result is forced to 0.
		int assistValue = udat.fanParam_[FAID_ASSIST] - add_eva;

		int comboadd_eval = GameUtil.RateConvert(assistValue, -500, 500, 300, 10);
		if (assistValue >= 500)
		{
			comboadd_eval = 0;
		}
		return comboadd_eval;
    }
    
    
    public static bool IsExistNew() {
		UserData udat = UserData.GetInstance();
		// Nothing counts as new until UserData.ChEventFlg(2) returns true, even when entries have
		// new_ set.
		if (!udat.ChEventFlg(2))
		{
			return false;
		}
		
		AppData apdat = AppData.GetInstance();
    	for (int i = 0; i < (int)apdat.fanActData_.Length; i++)
    	{
    		if (apdat.fanActData_[i].IsNew())
    		{
    			return true;
    		}
    	}
    	return false;
    }
    
    
    public static void RemoveNew() {
		AppData apdat = AppData.GetInstance();
    	for (int i = 0; i < (int)apdat.fanActData_.Length; i++)
    	{
    		apdat.fanActData_[i].new_ = false;
    	}
    }
    
    public bool IsNew()
	{
		if (new_)
		{
			return true;
		}
		return false;
	}	
	
	
	// 応援熱の回復に必要なファーンを算出する 
	public static int GetCost(FanActData fanactData)
	{
		// 基本消費FPT
		int cost = GameUtil.RateConvert(fanactData.rank_, 0, FanActData.RANK_MAX,fanactData.cost_[0], fanactData.cost_[1]);
		
		// スポンサースキルによる計算補正
		if (udat_.IsEquipSponsorSkill(SponsorSkillData.SKILLDATA_ROOT_TO_ID[(int)SponsorSkillData.ROOT.FAN]))
		{
			int value = udat_.GetSponsorSkillEffValue(SponsorSkillData.SKILLDATA_ROOT_TO_ID[(int)SponsorSkillData.ROOT.FAN]);
			// value acts as a percentage: a base cost of 120 with value 80 gives 120 * 80 / 100 =
			// 96, truncated by integer division.
			cost = cost * value / 100;
		}
		
		return cost;
	}
	

	// 難易度から注目度上昇値を表示用の値として返す
	public int GetTargetUpArrowNum()
	{
        // Returns the 1-based position of the first threshold above difficult_: 15 gives 1, 45
        // gives 3 (the first above is 60), and 100 or more falls through to 5.
        for (int i = 0; i < TARGETUP.Length; i++)
		{
			if (difficult_ < TARGETUP[i])
			{
	            return (int)(i + 1);
			}
		}
	
		return TARGETUP.Length - 1 + 1;
	}
	
	public int GetTargetUpArrowNum(int fanIndex)
	{
		float find_per;
		float find_num;
		
		// ファン数を取得
		int evaFan = FanActData.GetFanEva(FanActData.FAID_FAN);
		// ファン数を表示用に変換
		int beforeFanNum = FanActData.GetFanDispParam(evaFan, FanActData.FAID_FAN);
		
		// 割合を算出 （変換する前の状態でカテゴリ数をすでに保持している為、カテゴリの値をまるめるなどの
		// 変換を行うと、判定が正しく行えないので、変換時に計算しています。
		int assist_per = 0;
		// With no fans the share stays 0 and no division by zero happens; otherwise 300 of 1000
		// gives 300 * 100 / 1000 = 30 percent.
		if (beforeFanNum > 0)
		{
			// 差分算出
			assist_per = (int)(udat_.fanCategoryNum_[fanIndex] * 100 / beforeFanNum);
		}

		// ファン数からファン行動補正
		find_per = GameUtil.RateConvert(assist_per, 15, 50, targetUpArrowNum_[fanIndex], 1);
		
		// The steps below round half up in tenths: for a fractional value such as 2.56, times 10
		// is 25.6, truncated to 25, whose last digit 5 adds 10 for 35, and 35 / 10 gives 3; 2.46
		// gives 24 and then 2.
		find_per *= 10;
		find_num = (int)find_per;
		if (find_num % 10 >= 5)
		{
			// 切り上げ
			find_num += 10;
		}
		
		// 少数点第一以下切り捨て、切り上げ処理
		find_num = AppData.Clamp((int)find_num / 10, 1, targetUpArrowNum_[fanIndex]);
		
		return (int)find_num;
	}
	

}
}
