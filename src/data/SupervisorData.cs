// data.SupervisorData: one coach of supervisor.txt. state_: STATE_FINDED once he may be hired (FLAG_INIT, or the
// script "get a coach", AppData script 10); the hire list (SubForm 60) shows those. The hired one is
// udat_.selectSupervisorId_.
// Saved by Serialize (save_.bins[5]).
using bririlin.unity.util;
using java.io;
using java.lang;
using main;
using game;

namespace data
{
public class SupervisorData : BaseData
{
	public const int FLAG_INIT = 1;			// hireable from the start

	public const int STATE_UNFINDED = 0;
	public const int STATE_FINDED = 1;		// hireable: SubForm.Init2_1.cs:107 lists state 1, AppData script 10 and DebugForm.cs:3014 set it

	public const int LV_MAX = 10;
	public const int RESEARCH_NUM = 3;		// research point kinds (UserData.RESEARCHP_ICON)

	// training policies (SubForm.Update2_1.cs: EID_TALK_SV_TP_0..3); text guessed from the names
	public static readonly string[] TRAINING_POLICY_STR = new string[] { "バランス重視", "攻撃重視", "守備重視", "体力重視" };
	// what the coach says when every player gets experience (TYPE_EVENT_GETEXP_ALL balloon)
	public static readonly string[] ALLEXPGET_SV_MSG = new string[] { "よくがんばったな！", "この調子でいこう！", "みんな成長しているぞ！" };
	public const int ALLEXPGET_EXP = 100;		// the EXP every player gets there (SubForm 112, opened at the coach's change, SubForm.Update2_1.cs)

	public static AppData apdat_;
	public static UserData udat_;

	public string name_;
	public string name2_;
	public int bodyImg_;
	public int headImg_;
	public int initLv_;
	public int[] initParamPhysical_;	// paramPhysical_ at a new game (supervisor.txt)
	public int[] paramPhysical_;		// coaching strength per PlayerData.TID_*
	public int[] paramResearch_;		// research points brought in per month, per kind
	public int rankPhysical_;			// rank icon (0-)
	public int formation_;				// favourite FormationData index
	public int sallary_;				// monthly salary at lv 1 (万)
	public string explain_;

	public int lv_;
	public int exp_;
	public int workMonth_;
	public int winTotal_;

	public SupervisorData()
	{
		apdat_ = AppData.GetInstance();
		udat_ = UserData.GetInstance();
		Setting();
	}

	public SupervisorData(string src)
	{
		apdat_ = AppData.GetInstance();
		udat_ = UserData.GetInstance();
		Setting();
		Load(src);
	}

	private void Setting()
	{
		name_ = "";
		name2_ = "";
		explain_ = "";
		initParamPhysical_ = new int[PlayerData.TID_END];
		paramPhysical_ = new int[PlayerData.TID_END];
		paramResearch_ = new int[RESEARCH_NUM];
	}

	/** supervisor.txt, tab separated:
	 *  id, name, name2, bodyImg, headImg, lv, paramPhysical (6, "&"), paramResearch (3, "&"), rankPhysical,
	 *  formation, sallary, explain, flag */
	public void Load(string src)
	{
		int i = 0;
		string[] col = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(col[i++]);
		name_ = col[i++];
		name2_ = col[i++];
		bodyImg_ = JInteger.ParseInt(col[i++]);
		headImg_ = JInteger.ParseInt(col[i++]);
		initLv_ = JInteger.ParseInt(col[i++]);
		int[] pp = StringUtil.SplitIntegers(col[i++], "&");
		for (int j = 0; j < paramPhysical_.Length && j < pp.Length; j++) paramPhysical_[j] = initParamPhysical_[j] = pp[j];
		int[] pr = StringUtil.SplitIntegers(col[i++], "&");
		for (int j = 0; j < paramResearch_.Length && j < pr.Length; j++) paramResearch_[j] = pr[j];
		rankPhysical_ = JInteger.ParseInt(col[i++]);
		formation_ = JInteger.ParseInt(col[i++]);
		sallary_ = JInteger.ParseInt(col[i++]);
		explain_ = col[i++];
		flag_ = JInteger.ParseInt(col[i++]);
		lv_ = initLv_;
	}

	public void NewGame()
	{
		state_ = BitUtil.Check(flag_, FLAG_INIT) ? STATE_FINDED : STATE_UNFINDED;
		stateCnt_ = 0;
		lv_ = AppData.Clamp(initLv_, 1, LV_MAX);
		System.Array.Copy(initParamPhysical_, paramPhysical_, paramPhysical_.Length);
		exp_ = 0;
		workMonth_ = 0;
		winTotal_ = 0;
	}

	public void ChangeState(int state)
	{
		state_ = state;
		stateCnt_ = 0;
	}

	/** Monthly salary (万): base salary grows 10% a level. */
	public int GetSallay()
	{
		return sallary_ + sallary_ * (lv_ - 1) / 10;
	}

	/** Experience needed from lv to lv+1. */
	public static int GetNextLvUpExp(int lv)
	{
		return 100 + lv * lv * 50;
	}

	/** Adds experience and levels up; msg: tell the player about a level up. */
	public void AddExp(int add, bool msg)
	{
		exp_ += add;
		bool up = false;
		while (lv_ < LV_MAX && exp_ >= GetNextLvUpExp(lv_))
		{
			exp_ -= GetNextLvUpExp(lv_);
			lv_++;
			up = true;
		}
		if (lv_ >= LV_MAX) exp_ = 0;
		if (up)
		{
			for (int i = 0; i < paramPhysical_.Length; i++)
			{
				paramPhysical_[i] = AppData.ClampMax(paramPhysical_[i] + paramPhysical_[i] / 10, PlayerData.PARAM_MAX);
			}
			if (msg)
			{
				apdat_.AddPopupMessage(29, name_ + name2_ + "\t" + lv_);	// the level-up popup PlayerData uses
			}
		}
	}

	/** Hires coach id (continued: the same coach signs again, keeping his months; otherwise a new contract),
	 *  in place of the old one (who stays in the hire list). The salary is paid at each month's start
	 *  (GameForm.Update_weekEnd), the first month's too: pay charges nothing here. */
	public static void ContractSupervisor(int id, bool continued, bool pay)
	{
		AppData ap = AppData.GetInstance();
		UserData ud = UserData.GetInstance();
		SupervisorData sd = ap.svisorData_[id];
		if (!continued)
		{
			sd.workMonth_ = 0;
			sd.winTotal_ = 0;
		}
		sd.ChangeState(STATE_FINDED);
		ud.selectSupervisorId_ = id;
	}

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteShort(os, (short)state_);
		StreamUtil.WriteShort(os, (short)lv_);
		StreamUtil.WriteInt(os, exp_);
		StreamUtil.WriteInt(os, workMonth_);
		StreamUtil.WriteInt(os, winTotal_);
		for (int i = 0; i < paramPhysical_.Length; i++) StreamUtil.WriteShort(os, (short)paramPhysical_[i]);
	}

	public void Deserialize(InputStream var_is)
	{
		state_ = StreamUtil.ReadShort(var_is);
		lv_ = StreamUtil.ReadShort(var_is);
		exp_ = StreamUtil.ReadInt(var_is);
		workMonth_ = StreamUtil.ReadInt(var_is);
		winTotal_ = StreamUtil.ReadInt(var_is);
		for (int i = 0; i < paramPhysical_.Length; i++) paramPhysical_[i] = StreamUtil.ReadShort(var_is);
	}
}
}
