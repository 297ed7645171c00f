// data.TeamData: one club of team.txt (index 0 is the player's club). Table columns (Load), plus the state the
// season changes (war potential, results against the player, net-battle squad) saved by Serialize (save_.bins[6]).
using bririlin.unity.util;
using java.io;
using java.lang;
using java.util;
using main;
using game;

namespace data
{
public class TeamData : BaseData
{
	public const int FLAG_INIT = 1;
	public const int FLAG_NETBATTLE = 2;	// world-map net battle / final tournament team (WorldMapData.cs:721)
	public const int MEMBER_NUM = 11;
	public const int WARP_MAX = 99999;

	public static AppData apdat_;
	public static UserData udat_;

	// table
	public string name_;
	public string name2_;
	public int bodyImg_;			// body (uniform) image of the club's players
	public int uniform_;			// uniform icon on the world map
	public int stadium_;			// home stadium (StadiumData index)
	public int initWarPotential_;
	public int initFan_;
	public int formation_;			// FormationData index
	public int matchStaminaValue_;	// 0-100: how fresh the CPU team starts a match
	public string[] goalGetter_;	// the club's scorers (news names the first)
	public int[] memberFaceId_;		// face image per position 0-10
	public int[] skillData_fw_;
	public int[] skillData_mf_;
	public int[] skillData_df_;
	public int[] skillData_gk_;
	public int initNbRank_;

	// state
	public int warPotential_;		// team strength
	public int fan_;				// supporters (hundreds)
	public int[] battleResult_;		// against the player: [0] player won, [1] draw, [2] player lost
	public int matchGoalNum_;		// goals the player scored against this team
	public int winTotal_;
	public int loseTotal_;
	public int nbRank_;				// net-battle rank
	public int nbRank2_;
	public int[] warP_paramPhysical_;	// average physical parameters (PlayerData.TID_*)
	public friend.ServerPlayerData[] serverPlayerData_;	// net-battle squad (null: CPU team)
	public int[][] formationAry_;	// net-battle formation (11 x {x,y})

	public TeamData()
	{
		apdat_ = AppData.GetInstance();
		udat_ = UserData.GetInstance();
		Setting();
	}

	public TeamData(string src)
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
		memberFaceId_ = new int[MEMBER_NUM];
		skillData_fw_ = new int[0];
		skillData_mf_ = new int[0];
		skillData_df_ = new int[0];
		skillData_gk_ = new int[0];
		battleResult_ = new int[3];
		warP_paramPhysical_ = new int[PlayerData.TID_END];
	}

	/** team.txt, tab separated:
	 *  id, name, name2, bodyImg, uniform, stadium, warPotential, fan, formation, matchStaminaValue,
	 *  memberFaceId (11, "&"), skill_fw ("&"), skill_mf ("&"), skill_df ("&"), skill_gk ("&"), nbRank,
	 *  goalGetter (its scorers' names, "&"), flag
	 *  (an empty skill column = no skills) */
	public void Load(string src)
	{
		int i = 0;
		string[] col = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(col[i++]);
		name_ = col[i++];
		name2_ = col[i++];
		bodyImg_ = JInteger.ParseInt(col[i++]);
		uniform_ = JInteger.ParseInt(col[i++]);
		stadium_ = JInteger.ParseInt(col[i++]);
		initWarPotential_ = JInteger.ParseInt(col[i++]);
		initFan_ = JInteger.ParseInt(col[i++]);
		formation_ = JInteger.ParseInt(col[i++]);
		matchStaminaValue_ = JInteger.ParseInt(col[i++]);
		int[] faces = Ints(col[i++]);
		for (int j = 0; j < memberFaceId_.Length && j < faces.Length; j++) memberFaceId_[j] = faces[j];
		skillData_fw_ = Ints(col[i++]);
		skillData_mf_ = Ints(col[i++]);
		skillData_df_ = Ints(col[i++]);
		skillData_gk_ = Ints(col[i++]);
		initNbRank_ = JInteger.ParseInt(col[i++]);
		goalGetter_ = StringUtil.Split(col[i++], "&");
		flag_ = JInteger.ParseInt(col[i++]);
		warPotential_ = initWarPotential_;
		fan_ = initFan_;
		nbRank_ = initNbRank_;
	}

	private static int[] Ints(string s)
	{
		if (s == null || s.Length == 0) return new int[0];
		return StringUtil.SplitIntegers(s, "&");
	}

	public void NewGame()
	{
		state_ = 0;
		warPotential_ = initWarPotential_;
		fan_ = initFan_;
		nbRank_ = initNbRank_;
		nbRank2_ = 0;
		battleResult_ = new int[3];
		matchGoalNum_ = 0;
		winTotal_ = 0;
		loseTotal_ = 0;
		serverPlayerData_ = null;
		formationAry_ = null;
		SetWarParamPhysical();
	}

	// ----------------------------------------
	// strength
	// ----------------------------------------
	public void SetTeamEva(int value)
	{
		warPotential_ = AppData.Clamp(value, 0, WARP_MAX);
		apdat_.InitCheckParameters();	// the club's strength (and rank) the cheat check watches change as the game says
	}

	public void AddTeamEva(int add)
	{
		int old = udat_.GetRankIndex(warPotential_);
		SetTeamEva(warPotential_ + add);
		if (id_ == 0)
		{
			udat_.teamEvaRank_ = udat_.GetRankIndex(warPotential_);
			if (udat_.teamEvaRank_ > old) apdat_.Push(new form.SubForm(110));		// the club's rank-up (its screen shows the rank before and now)
		}
	}

	public void SetWarP(int value)
	{
		SetTeamEva(value);
		SetWarParamPhysical();
	}

	/** Average parameters: the player's club from its members (10 field players, the keeper's keeping), a CPU
	 *  club from its strength (rank 0 .. RANK_VALUE max mapped to PlayerData.PARAM_MAX). */
	public void SetWarParamPhysical()
	{
		if (id_ == 0 && udat_.memberPDataist_ != null && udat_.memberPDataist_.Size() >= MEMBER_NUM)
		{
			for (int i = 0; i < warP_paramPhysical_.Length; i++)
			{
				if (i == PlayerData.TID_KEEPER)
				{
					warP_paramPhysical_[i] = ((PlayerData)udat_.memberPDataist_.ElementAt(0)).paramPhysical_[i];
					continue;
				}
				int cnt = 0;
				for (int j = 1; j < MEMBER_NUM; j++)
				{
					cnt += ((PlayerData)udat_.memberPDataist_.ElementAt(j)).paramPhysical_[i];
				}
				warP_paramPhysical_[i] = cnt / (MEMBER_NUM - 1);
			}
			return;
		}
		int max = UserData.RANK_VALUE[UserData.RANK_VALUE.Length - 1];
		for (int i = 0; i < warP_paramPhysical_.Length; i++)
		{
			warP_paramPhysical_[i] = GameUtil.RateConvert(warPotential_, 0, max, 0, PlayerData.PARAM_MAX, true);
		}
	}

	/** After a great victory over this club its strength grows by a tenth. */
	public void Update_warP_greatVictory()
	{
		SetWarP(warPotential_ + AppData.ClampMin(warPotential_ / 10, 1));
	}

	// ----------------------------------------
	// net battle
	// ----------------------------------------
	public bool IsNetBattleData()
	{
		return serverPlayerData_ != null && serverPlayerData_.Length > 0;
	}

	/** The captain of a net-battle squad: the member that carries names (ServerPlayerData captain data). */
	public friend.ServerPlayerData GetServerPlayerCaptainData()
	{
		if (serverPlayerData_ == null) return null;
		for (int i = 0; i < serverPlayerData_.Length; i++)
		{
			friend.ServerPlayerData sp = serverPlayerData_[i];
			if (sp != null && sp.name1_ != null && sp.name1_.Length > 0) return sp;
		}
		return serverPlayerData_.Length > 0 ? serverPlayerData_[0] : null;
	}

	/** The world-map spot this club stands on. */
	public WorldMapData GetJoinWorldMapData()
	{
		return WorldMapData.GetWorldMapDataFromTeamData(this);
	}

	// ----------------------------------------
	// league scorers: names -> ranking, int[]{goals, teamId, uid(-1: CPU ace)} -> list, most goals first
	// ----------------------------------------
	public static void SetScoreRanking(LeagueData ld, Vector ranking, Vector list)
	{
		AppData ap = AppData.GetInstance();
		UserData ud = UserData.GetInstance();
		ranking.RemoveAllElements();
		list.RemoveAllElements();
		for (int i = 0; i < ud.memberPDataist_.Size(); i++)
		{
			PlayerData pd = (PlayerData)ud.memberPDataist_.ElementAt(i);
			if (pd.game_goalInLeague_ > 0)
			{
				Insert(ranking, list, pd.GetFullName(), new int[] { pd.game_goalInLeague_, 0, pd.uid_ });
			}
		}
		for (int i = 0; i < ld.matchEnemy_.Length; i++)
		{
			int tid = ld.matchEnemy_[i];
			if (tid == 0) continue;
			int[] lg = ud.GetLeagueData(tid);
			int goals = lg[UserData.LEAGUE_GOAL] * 2 / 5;	// a CPU club's top scorer: about 40% of its goals (guess)
			if (goals > 0)
			{
				Insert(ranking, list, ap.tData_[tid].goalGetter_[0], new int[] { goals, tid, -1 });
			}
		}
	}

	private static void Insert(Vector ranking, Vector list, string name, int[] d)
	{
		int at = list.Size();
		for (int i = 0; i < list.Size(); i++)
		{
			if (((int[])list.ElementAt(i))[0] < d[0])
			{
				at = i;
				break;
			}
		}
		ranking.InsertElementAt(name, at);
		list.InsertElementAt(d, at);
	}

	// ----------------------------------------
	// save
	// ----------------------------------------
	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteShort(os, (short)state_);
		StreamUtil.WriteInt(os, warPotential_);
		StreamUtil.WriteInt(os, fan_);
		StreamUtil.WriteShort(os, (short)formation_);
		StreamUtil.WriteShort(os, (short)stadium_);
		StreamUtil.WriteShort(os, (short)uniform_);
		for (int i = 0; i < battleResult_.Length; i++) StreamUtil.WriteShort(os, (short)battleResult_[i]);
		StreamUtil.WriteInt(os, matchGoalNum_);
		StreamUtil.WriteInt(os, winTotal_);
		StreamUtil.WriteInt(os, loseTotal_);
		StreamUtil.WriteShort(os, (short)nbRank_);
		StreamUtil.WriteShort(os, (short)nbRank2_);
		StreamUtil.WriteString(os, name_);
		StreamUtil.WriteString(os, name2_);
		int n = serverPlayerData_ == null ? -1 : serverPlayerData_.Length;
		StreamUtil.WriteShort(os, (short)n);
		for (int i = 0; i < n; i++)
		{
			serverPlayerData_[i].Serialize(os, true);
		}
		StreamUtil.WriteBoolean(os, formationAry_ != null);
		if (formationAry_ != null)
		{
			for (int i = 0; i < MEMBER_NUM; i++)
			{
				StreamUtil.WriteShort(os, (short)formationAry_[i][0]);
				StreamUtil.WriteShort(os, (short)formationAry_[i][1]);
			}
		}
	}

	public void Deserialize(InputStream var_is)
	{
		state_ = StreamUtil.ReadShort(var_is);
		warPotential_ = StreamUtil.ReadInt(var_is);
		fan_ = StreamUtil.ReadInt(var_is);
		formation_ = StreamUtil.ReadShort(var_is);
		stadium_ = StreamUtil.ReadShort(var_is);
		uniform_ = StreamUtil.ReadShort(var_is);
		for (int i = 0; i < battleResult_.Length; i++) battleResult_[i] = StreamUtil.ReadShort(var_is);
		matchGoalNum_ = StreamUtil.ReadInt(var_is);
		winTotal_ = StreamUtil.ReadInt(var_is);
		loseTotal_ = StreamUtil.ReadInt(var_is);
		nbRank_ = StreamUtil.ReadShort(var_is);
		nbRank2_ = StreamUtil.ReadShort(var_is);
		name_ = StreamUtil.ReadString(var_is);
		name2_ = StreamUtil.ReadString(var_is);
		int n = StreamUtil.ReadShort(var_is);
		serverPlayerData_ = null;
		if (n >= 0)
		{
			serverPlayerData_ = new friend.ServerPlayerData[n];
			for (int i = 0; i < n; i++)
			{
				serverPlayerData_[i] = new friend.ServerPlayerData(i);
				serverPlayerData_[i].Deserialize(var_is, true);
			}
		}
		formationAry_ = null;
		if (StreamUtil.ReadBoolean(var_is))
		{
			formationAry_ = new int[MEMBER_NUM][];
			for (int i = 0; i < MEMBER_NUM; i++)
			{
				formationAry_[i] = new int[] { StreamUtil.ReadShort(var_is), StreamUtil.ReadShort(var_is) };
			}
		}
		SetWarParamPhysical();
	}
}
}
