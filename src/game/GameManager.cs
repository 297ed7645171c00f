// game.GameManager (udat_.gm_): one match. The two clubs (teamId_[0] = the user's club, [1] the opponent),
// weather and ground, the line-up, the clock (each half runs gameTime_ 0..HALFTIME), the score, restarts
// (kick-off, throw-in, goal kick, corner), goals, half time (the sides change ends: the user's club plays
// as teams_[1] in the second half), a penalty shoot-out for a drawn cup match, and at the end it moves
// SoccerForm on to its result states (SoccerForm.STATE_MATCHEND).
// state_ values are UserData.GAMESTATE_*; besides them 9 = time up, 10 = a card is shown (SoccerForm script),
// 15 = the shoot-out board between kicks.
using java.lang;
using java.util;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;

namespace game
{
public class GameManager
{
	public const int HALFTIME = 45 * 60;			// game seconds in a half (shown mm:ss)
	public const float TIME_STEP = 1.0f;			// game seconds per frame of play
	public const int GAMESTATE_TIMEUP = 9;
	public const int GAMESTATE_CARD = 10;
	public const int GAMES_KICKOFF = UserData.GAMESTATE_KICKOFF_0;
	public const int GCOND_PENANLTYSHOOTOTU_SE = UserData.GAMESTATE_PKB_START_0;
	public const int GCOND_PENANLTYSHOOTOTU_SE1 = UserData.GAMESTATE_PKB_START_1;
	public const int GCOND_PENANLTYSHOOTOTU = 15;
	// waits (frames): [0] the kicker is ready, [last] the state ends
	public static readonly int[] WAIT_GOAL = new int[] { 30, 100 };
	public static readonly int[] WAIT_THROWIN = new int[] { 25, 40 };
	public static readonly int[] WAIT_GK = new int[] { 25, 40 };
	public static readonly int[] WAIT_CK = new int[] { 25, 40 };
	public static readonly int[] WAIT_CARD = new int[] { 20, 60 };
	public static readonly int[] WAIT_KICKOFF = new int[] { 40, 50 };
	public static readonly int[] WAIT_TIMEUP = new int[] { 60 };
	public static readonly int[] WAIT_PK = new int[] { 40, 60, 50 };	// board, set, after the kick
	public const int PK_KICKS = 5;
	// debug switches (DebugForm)
	public static int DEBUG_CHCARD = 0;
	public static int DEBUG_CHFREEZE = 0;
	public static int DEBUG_PKMATCH = 0;
	public static bool DEBUG_FORCE_FOUL = false;

	private static GameManager instance_;

	public int state_;
	public int stateCnt_;
	public int gameState_ = UserData.TEAM_NONE;		// team (index in teams_) on the ball
	public int[] teamId_ = new int[2];
	public int[] score_ = new int[4];				// user, opponent, shoot-out user, shoot-out opponent
	public int[] customerNum = new int[2];
	public int[] pkb_ = new int[3];					// kicks taken, goals of teamId_[0], of teamId_[1]
	public int pkbPhase_;
	public Vector pkbRetList_ = new Vector();		// per kick: 1 scored, 2 missed
	public int statusAmeftoMode_;
	public bool halfTime;
	public float gameTime_;
	public Vector stamenMemerList_ = new Vector();	// uids of the user's whole squad in line-up order (GK first; the first
													// eleven fit ones play; SoccerForm rebuilds memberPDataist_ from it)
	public Vector scorerListUserTeam = new Vector();
	public int weather_;
	public int ground_;
	public int homeAway_;
	public int getTresureNum_;
	public int getTresureNumCnt_;
	public int time_card, time_team, time_pId, time_animePattern;
	private int restartTeam_;
	private string message_;

	public static GameManager GetInstance()
	{
		if (instance_ == null) instance_ = new GameManager();
		return instance_;
	}

	public void Init()
	{
		state_ = UserData.GAMESTATE_PLAY;
		stateCnt_ = 0;
		score_ = new int[4];
		pkb_ = new int[3];
		main.AppData.GetInstance().InitCheckParameters();	// the scores the cheat check watches change as the game says
		pkbRetList_.RemoveAllElements();
		halfTime = false;
		gameTime_ = 0;
		statusAmeftoMode_ = 0;
		getTresureNum_ = 0;
		getTresureNumCnt_ = 0;
		gameState_ = UserData.TEAM_NONE;
	}

	/** The two clubs of the next match; slot (the user's place in the fixture) decides home and away. */
	public void SetBattleTeamId(int userTeamId, int enemyTeamId, int slot)
	{
		teamId_[0] = userTeamId < 0 ? 0 : userTeamId;
		if (enemyTeamId >= 0) teamId_[1] = enemyTeamId;
		homeAway_ = slot % 2;
	}

	public void SetMatchScore(int user, int enemy)
	{
		score_[0] = user;
		score_[1] = enemy;
		main.AppData.GetInstance().InitCheckParameters();
	}

	public void SetBallTeam(int team)
	{
		gameState_ = team;
	}

	/** Index in teams_ of the user's club (the ends change at half time). */
	public int UserSide() { return halfTime ? 1 : 0; }

	// ---------------------------------------------------------------- set-up
	/** Starts the match (SoccerForm.Init): environment, line-ups, ball, kick-off. */
	public void StartSoccerMatch()
	{
		main.AppData ap = main.AppData.GetInstance();
		UserData udat = UserData.GetInstance();
		Init();
		int homeTeam = teamId_[homeAway_];
		int stadium = ap.tData_[homeTeam].stadium_;
		ground_ = ap.stadiumData_[main.AppData.Clamp(stadium, 0, ap.stadiumData_.Length - 1)].groundInfo_;
		int r = GameUtil.Random(100);
		weather_ = r < 70 ? UserData.WEATHER_FINE : r < 90 ? UserData.WEATHER_RAIN : UserData.WEATHER_SNOW;
		scorerListUserTeam.RemoveAllElements();
		if (stamenMemerList_.Size() != udat.memberPDataist_.Size()) SetDefaultMembers();
		for (int i = 0; i < udat.memberPDataist_.Size(); i++)
		{
			// the records before this match: HistoryData's milestones fire when one is passed
			PlayerData pd = (PlayerData)udat.memberPDataist_.ElementAt(i);
			pd.pri_game_goalTotal_ = pd.game_goalTotal_;
			pd.pri_game_popular_ = pd.GetPopular();
		}
		for (int i = 0; i < stamenMemerList_.Size(); i++)
		{
			PlayerData pd = UserData.GetPlayerDataFromUid(((JInteger)stamenMemerList_.ElementAt(i)).IntValue());
			if (pd == null) continue;
			pd.staminaMatch_ = pd.GetUseMatchStamina();
			pd.matchJoinTime_ = 0;
		}
		if (udat.ball_ == null) udat.ball_ = new Ball();
		udat.ball_.Init();
		MakeTeams(true);
		StartKickOff(GameUtil.Random(2));
	}

	/** The squad in its order (FormationData.UpdateStamemRole uses the same order); UserMembers picks the eleven. */
	public void SetDefaultMembers()
	{
		UserData udat = UserData.GetInstance();
		stamenMemerList_.RemoveAllElements();
		for (int i = 0; i < udat.memberPDataist_.Size(); i++)
		{
			stamenMemerList_.AddElement(new JInteger(((PlayerData)udat.memberPDataist_.ElementAt(i)).uid_));
		}
	}

	/** Puts both clubs on the pitch; the user's club is teams_[UserSide()]. */
	private void MakeTeams(bool initKickOff)
	{
		UserData.GetInstance().teams_ = new Team[2];
		for (int side = 0; side < 2; side++) MakeTeam(side, initKickOff);
	}

	/** Puts one club on the pitch as teams_[side]. */
	private void MakeTeam(int side, bool initKickOff)
	{
		main.AppData ap = main.AppData.GetInstance();
		UserData udat = UserData.GetInstance();
		bool user = side == UserSide();
		TeamData td = ap.tData_[teamId_[user ? 0 : 1]];
		PlayerData[] pds = user ? UserMembers() : CpuMembers(td);
		for (int i = 0; i < pds.Length; i++)
		{
			pds[i].SetGameParamData(pds[i].paramPhysical_, initKickOff, !initKickOff, td, i);
		}
		Team t = new Team(side);
		t.Setting(pds, user ? udat.selectFormationId_ : td.formation_, user ? udat.selectUniform_ : td.uniform_);
		t.amefto_pz = user ? Team.AMEFTO_PZ[statusAmeftoMode_] : Team.AMEFTO_PZ[0];
		udat.teams_[side] = t;
	}

	private PlayerData[] UserMembers()
	{
		Vector v = new Vector();
		for (int i = 0; i < stamenMemerList_.Size() && v.Size() < 11; i++)
		{
			PlayerData pd = UserData.GetPlayerDataFromUid(((JInteger)stamenMemerList_.ElementAt(i)).IntValue());
			if (pd != null && !pd.isInjury_) v.AddElement(pd);
		}
		PlayerData[] r = new PlayerData[v.Size()];
		for (int i = 0; i < r.Length; i++) r[i] = (PlayerData)v.ElementAt(i);
		return r;
	}

	/** The opponent's eleven: the CPU player records (first half set 1, second half set 2; they share stamina). */
	private PlayerData[] CpuMembers(TeamData td)
	{
		main.AppData ap = main.AppData.GetInstance();
		int set = halfTime ? PlayerData.FLG_CPUDATA2 : PlayerData.FLG_CPUDATA1;
		Vector v = new Vector();
		for (int i = 0; i < ap.pData_.Length && v.Size() < 11; i++)
		{
			PlayerData pd = ap.pData_[i];
			if (BitUtil.Check(pd.flag_, PlayerData.FLG_CPUDATA) && BitUtil.Check(pd.flag_, set)) v.AddElement(pd);
		}
		for (int i = 0; i < ap.pData_.Length && v.Size() < 11; i++)
		{
			if (BitUtil.Check(ap.pData_[i].flag_, PlayerData.FLG_CPUDATA) && !v.Contains(ap.pData_[i])) v.AddElement(ap.pData_[i]);
		}
		PlayerData[] r = new PlayerData[v.Size()];
		for (int i = 0; i < r.Length; i++) r[i] = (PlayerData)v.ElementAt(i);
		return r;
	}

	/** Back to the pitch after the line-up screen before kick-off (setMembers: take the edited eleven). */
	public void StartSoccerForm(bool setMembers)
	{
		if (setMembers)
		{
			SetDefaultMembers();
			MakeTeams(!halfTime);
		}
		StartKickOff(restartTeam_);
	}

	/** Back to the pitch after a time-out edit: the user's new eleven take over where play stopped, and the
	 *  restart that was waiting is taken. */
	public void StartSoccerForm_fromTimeEdit(bool setMembers)
	{
		UserData udat = UserData.GetInstance();
		if (setMembers)
		{
			Team old = udat.teams_[UserSide()];
			SetDefaultMembers();
			MakeTeam(UserSide(), false);
			Team t = udat.teams_[UserSide()];
			for (int i = 0; i < t.players_.Length && i < old.players_.Length; i++) t.players_[i].pos_.Set(old.players_[i].pos_);
		}
		if (state_ == UserData.GAMESTATE_KICKOFF_0 || state_ == UserData.GAMESTATE_KICKOFF_1) StartKickOff(restartTeam_);
		else SetRestart(state_, restartTeam_, udat.ball_.pos_);
	}

	// ---------------------------------------------------------------- states
	public void ChangeState(int next)
	{
		UserData udat = UserData.GetInstance();
		Ball ball = udat.ball_;
		int lastTeam = ball.lastOwner_ != null ? ball.lastOwner_.team_id_ : ball.owner_ != null ? ball.owner_.team_id_ : 0;
		if (next == UserData.GAMESTATE_GOAL)
		{
			int scorer = ball.chInGoal_ == 1 ? 0 : 1;		// z > 0 is the goal team 0 attacks (Camera.cs:448)
			bool userGoal = scorer == UserSide();
			score_[userGoal ? 0 : 1]++;
			main.AppData.GetInstance().InitCheckParameters();
			Team st = udat.teams_[scorer];
			if (st.lastKickeer_ >= 0)
			{
				PlayerData pd = st.players_[st.lastKickeer_].GetPlayerData();
				pd.SetActScore(PlayerData.ACTSCORE_SHOOT_SCCESS);
				pd.AddAuraPoint(1, true);
				if (userGoal) scorerListUserTeam.AddElement(new JInteger(pd.uid_));
			}
			if (ball.owner_ != null) ball.ReleaseBall(ball.owner_);
			restartTeam_ = 1 - scorer;
			message_ = "GOAL!";
			udat.apdat_.PlaySe(8);
		}
		else if (next == UserData.GAMESTATE_THROWIN || next == UserData.GAMESTATE_GOALKICK || next == UserData.GAMESTATE_CORNERKICK)
		{
			if (state_ != UserData.GAMESTATE_PLAY) { return; }
			Vector3D at = new Vector3D();
			at.Set(ball.lineOutPos_);
			SetRestart(next, 1 - lastTeam, at);
			return;
		}
		state_ = next;
		stateCnt_ = 0;
	}

	/** Kick-off by team side (0/1) from the centre spot. */
	private void StartKickOff(int side)
	{
		UserData udat = UserData.GetInstance();
		restartTeam_ = side;
		foreach (Team t in udat.teams_) t.SetKickOffPos();
		Player k = udat.teams_[side].players_[udat.teams_[side].players_.Length - 1];
		k.pos_.Set(0, 0, side == 0 ? -8 : 8);
		k.goalPos_.Set(k.pos_);
		Ball ball = udat.ball_;
		ball.Init();
		ball.pos_.Set(0, 0, 0);
		ball.ReceiveBall(k, true);
		state_ = side == 0 ? UserData.GAMESTATE_KICKOFF_0 : UserData.GAMESTATE_KICKOFF_1;
		stateCnt_ = 0;
		message_ = "KICK OFF";
	}

	/** A restart for team side at pos: the nearest player takes it, the others go to their places. */
	private void SetRestart(int kind, int side, Vector3D pos)
	{
		UserData udat = UserData.GetInstance();
		Ball ball = udat.ball_;
		restartTeam_ = side;
		float dir = side == 0 ? 1 : -1;
		if (kind == UserData.GAMESTATE_GOALKICK) pos.Set(0, 0, -800 * dir);
		else if (kind == UserData.GAMESTATE_CORNERKICK) pos.Set(pos.x_ < 0 ? -445 : 445, 0, 895 * dir);
		else pos.Set(pos.x_ < 0 ? -448 : 448, 0, main.AppData.Clamp((int)pos.z_, -880, 880));
		Team t = udat.teams_[side];
		Player taker = t.players_[0];
		if (kind != UserData.GAMESTATE_GOALKICK)
		{
			float bl = float.MaxValue;
			for (int i = 1; i < t.players_.Length; i++)
			{
				float l = Player.Dist(t.players_[i].pos_, pos);
				if (l < bl) { bl = l; taker = t.players_[i]; }
			}
		}
		foreach (Team tt in udat.teams_)
		{
			foreach (Player p in tt.players_)
			{
				p.ClearScript();
				tt.GetFormationPos(p, p.goalPos_);
			}
		}
		if (ball.owner_ != null) ball.ReleaseBall(ball.owner_);
		ball.v_.Set(0, 0, 0);
		ball.a_.Set(0, 0, 0);
		ball.flag_ = BitUtil.Off(ball.flag_, Ball.FLG_NOTDISP | Ball.FLG_SHOOT | Ball.FLG_JAMP | Ball.FLG_CENTERING);
		taker.pos_.Set(pos);
		taker.goalPos_.Set(pos);
		ball.pos_.Set(pos);
		ball.ReceiveBall(taker, true);
		if (kind == UserData.GAMESTATE_THROWIN) taker.seb_ = Player.PSEB_THROWIN;
		state_ = kind;
		stateCnt_ = 0;
		message_ = kind == UserData.GAMESTATE_THROWIN ? "THROW IN" : kind == UserData.GAMESTATE_GOALKICK ? "GOAL KICK" : "CORNER KICK";
	}

	private int[] RestartWait()
	{
		if (state_ == UserData.GAMESTATE_THROWIN) return WAIT_THROWIN;
		if (state_ == UserData.GAMESTATE_GOALKICK) return WAIT_GK;
		if (state_ == UserData.GAMESTATE_CORNERKICK) return WAIT_CK;
		return WAIT_KICKOFF;
	}

	/** One frame of the match (SoccerForm.Update_main, after the ball and the teams). */
	public void Update()
	{
		UserData udat = UserData.GetInstance();
		Ball ball = udat.ball_;
		stateCnt_++;
		if (getTresureNum_ > 0) getTresureNumCnt_++;
		if (state_ == UserData.GAMESTATE_PLAY)
		{
			message_ = null;
			if (form.SoccerForm.DEBUG_GAMETIMESTOP == 0) gameTime_ += TIME_STEP;
			UpdateJoinTime();
			if (gameTime_ >= HALFTIME)
			{
				gameTime_ = HALFTIME;
				if (ball.owner_ != null) ball.ReleaseBall(ball.owner_);
				message_ = halfTime ? "FULL TIME" : "HALF TIME";
				state_ = GAMESTATE_TIMEUP;
				stateCnt_ = 0;
				udat.apdat_.PlaySe(7);
			}
		}
		else if (state_ == UserData.GAMESTATE_KICKOFF_0 || state_ == UserData.GAMESTATE_KICKOFF_1 || state_ == UserData.GAMESTATE_THROWIN
			|| state_ == UserData.GAMESTATE_GOALKICK || state_ == UserData.GAMESTATE_CORNERKICK)
		{
			form.SoccerForm sf = udat.apdat_.frmSoccer_;
			if (sf.isTime_)
			{
				// ﾀｲﾑ was pressed: play has stopped, the line-up opens; StartSoccerForm_fromTimeEdit takes this restart after it
				sf.isTime_ = false;
				sf.isFromTime_Edit_ = true;
				sf.ChangeState(form.SoccerForm.STATE_EDIT);
				return;
			}
			int[] wait = RestartWait();
			if (stateCnt_ >= wait[wait.Length - 1] && ball.owner_ != null)
			{
				Player k = ball.owner_;
				int kind = state_;
				Player mate = udat.teams_[k.team_id_].GetReceiver(k, state_ == UserData.GAMESTATE_GOALKICK);
				state_ = UserData.GAMESTATE_PLAY;
				stateCnt_ = 0;
				if (mate != null)
				{
					ball.SetPassData(k, kind == UserData.GAMESTATE_THROWIN ? Ball.PASSMODE_THROWIN : Ball.PASSMODE_ALLY, mate.p_id_, 0, false);
					ball.ReleaseBall(k);
				}
				k.seb_ = Player.PSEB_KICK;
				k.AddCommandWait(Player.SEB_H_KICK_ANIME[Player.SEB_H_KICK_ANIME.Length - 1]);
				k.AddCommandChangeSeb(Player.SEB_H_WAIT);
			}
		}
		else if (state_ == UserData.GAMESTATE_GOAL)
		{
			if (stateCnt_ >= WAIT_GOAL[WAIT_GOAL.Length - 1]) StartKickOff(restartTeam_);
		}
		else if (state_ == GAMESTATE_TIMEUP)
		{
			if (stateCnt_ >= WAIT_TIMEUP[0])
			{
				if (!halfTime)
				{
					halfTime = true;
					gameTime_ = 0;
					MakeTeams(false);
					StartKickOff(1 - restartTeam_);
				}
				else if (NeedShootOut()) StartShootOut();
				else FinishMatch();
			}
		}
		else if (state_ == GCOND_PENANLTYSHOOTOTU)
		{
			if (stateCnt_ >= WAIT_PK[0])
			{
				if (ShootOutDecided()) { state_ = UserData.GAMESTATE_PKB_RESULT; stateCnt_ = 0; }
				else SetPkKick();
			}
		}
		else if (state_ == UserData.GAMESTATE_PKB_START_0)
		{
			if (stateCnt_ >= WAIT_PK[1])
			{
				Player k = GetPkbKickPlayer();
				state_ = UserData.GAMESTATE_PKB_START_1;
				stateCnt_ = 0;
				pkbPhase_ = UserData.PKBPHASE_PK1_SHOOT;
				ball.SetShoot(k, Ball.SHOOTMODE_KICK);
				ball.ReleaseBall(k);
				k.seb_ = Player.PSEB_KICK;
				k.AddCommandWait(Player.SEB_H_KICK_ANIME[Player.SEB_H_KICK_ANIME.Length - 1]);
				k.AddCommandChangeSeb(Player.SEB_H_WAIT);
			}
		}
		else if (state_ == UserData.GAMESTATE_PKB_START_1)
		{
			if (stateCnt_ > 150 && pkbPhase_ == UserData.PKBPHASE_PK1_SHOOT) ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
		}
		else if (state_ == UserData.GAMESTATE_PKB_BREAK)
		{
			if (stateCnt_ >= WAIT_PK[2]) { state_ = GCOND_PENANLTYSHOOTOTU; stateCnt_ = 0; }
		}
		else if (state_ == UserData.GAMESTATE_PKB_RESULT)
		{
			if (stateCnt_ >= WAIT_TIMEUP[0])
			{
				score_[2] = pkb_[1];
				score_[3] = pkb_[2];
				FinishMatch();
			}
		}
	}

	private void UpdateJoinTime()
	{
		UserData udat = UserData.GetInstance();
		int t = (halfTime ? HALFTIME : 0) + (int)gameTime_;
		foreach (Player p in udat.teams_[UserSide()].players_)
		{
			PlayerData pd = p.GetPlayerData();
			if (pd != null) pd.matchJoinTime_ = t;
		}
	}

	/** The end: SoccerForm books the result (its state 1). */
	private void FinishMatch()
	{
		main.AppData ap = main.AppData.GetInstance();
		state_ = GAMESTATE_TIMEUP;
		stateCnt_ = 0;
		message_ = null;
		ap.frmSoccer_.ChangeState(form.SoccerForm.STATE_MATCHEND);
	}

	// ---------------------------------------------------------------- shoot-out
	private bool NeedShootOut()
	{
		if (DEBUG_PKMATCH != 0) return true;
		return score_[0] == score_[1] && UserData.GetInstance().GetMatchInfoJoin() == 1;
	}

	private void StartShootOut()
	{
		pkb_ = new int[3];
		main.AppData.GetInstance().InitCheckParameters();
		pkbRetList_.RemoveAllElements();
		state_ = GCOND_PENANLTYSHOOTOTU;
		stateCnt_ = 0;
		message_ = "PK";
	}

	/** Decided when one side can no longer catch up, or after sudden death with equal kicks. */
	private bool ShootOutDecided()
	{
		int kicks = pkb_[0];
		int k0 = (kicks + 1) / 2, k1 = kicks / 2;
		if (kicks < PK_KICKS * 2)
		{
			return pkb_[1] + (PK_KICKS - k0) < pkb_[2] || pkb_[2] + (PK_KICKS - k1) < pkb_[1];
		}
		return kicks % 2 == 0 && pkb_[1] != pkb_[2];
	}

	/** The kicker of this kick: pkb_[0] % 2 is the club (0 user), the order runs from the forwards back. */
	public Player GetPkbKickPlayer()
	{
		UserData udat = UserData.GetInstance();
		int club = pkb_[0] % 2;
		Team t = udat.teams_[club == 0 ? UserSide() : 1 - UserSide()];
		int n = t.players_.Length;
		return t.players_[n - 1 - (pkb_[0] / 2) % (n - 1)];
	}

	/** Sets the kicker on the spot in front of the goal of side 1 (the shoot-out end) and the keepers. */
	private void SetPkKick()
	{
		UserData udat = UserData.GetInstance();
		Ball ball = udat.ball_;
		Player k = GetPkbKickPlayer();
		Team keeperTeam = udat.teams_[1 - k.team_id_];
		foreach (Team t in udat.teams_)
		{
			foreach (Player p in t.players_)
			{
				p.ClearScript();
				p.pos_.Set((p.p_id_ - 5) * 30, 0, 500 + t.team_id_ * 30);
				p.goalPos_.Set(p.pos_);
			}
		}
		keeperTeam.players_[0].pos_.Set(0, 0, 880);
		keeperTeam.players_[0].goalPos_.Set(keeperTeam.players_[0].pos_);
		if (ball.owner_ != null) ball.ReleaseBall(ball.owner_);
		ball.Init();
		k.pos_.Set(0, 0, 780);
		k.goalPos_.Set(k.pos_);
		ball.pos_.Set(0, 0, 790);
		ball.ReceiveBall(k, true);
		state_ = UserData.GAMESTATE_PKB_START_0;
		stateCnt_ = 0;
		pkbPhase_ = 0;
	}

	/** Ball.cs reports the kick: PK1_GOAL scored, PK1_WAIT missed/saved. */
	public void ChangePKBPhase(int phase)
	{
		if (state_ != UserData.GAMESTATE_PKB_START_1 || pkbPhase_ != UserData.PKBPHASE_PK1_SHOOT) { pkbPhase_ = phase; return; }
		pkbPhase_ = phase;
		bool goal = phase == UserData.PKBPHASE_PK1_GOAL;
		int club = pkb_[0] % 2;
		if (goal) pkb_[1 + club]++;
		main.AppData.GetInstance().InitCheckParameters();
		pkbRetList_.AddElement(new JInteger(goal ? 1 : 2));
		pkb_[0]++;
		state_ = UserData.GAMESTATE_PKB_BREAK;
		stateCnt_ = 0;
		message_ = goal ? "GOAL!" : "MISS";
	}

	// ---------------------------------------------------------------- contacts
	/** Who touches the ball this frame: pick-ups, keeper saves, tackles. */
	public void Collision()
	{
		UserData udat = UserData.GetInstance();
		Ball ball = udat.ball_;
		if (state_ != UserData.GAMESTATE_PLAY && state_ != UserData.GAMESTATE_PKB_START_1) return;
		int[] pc = udat.GetCollisionData(0, 1);
		int[] bc = udat.GetCollisionData(0, 2);
		if (ball.owner_ != null)
		{
			if (state_ != UserData.GAMESTATE_PLAY) return;
			Player owner = ball.owner_;
			foreach (Player p in udat.teams_[1 - owner.team_id_].players_)
			{
				if (p.p_id_ == 0 || !Hit(p.pos_, pc, owner.pos_, pc)) continue;
				if (p.Tackle(owner, ball)) return;
			}
			return;
		}
		if (ball.pos_.y_ > Ball.TRAP_ABLE_H + 10 || BitUtil.Check(ball.flag_, Ball.FLG_NOTDISP)) return;
		bool shot = BitUtil.Check(ball.flag_, Ball.FLG_SHOOT) && ball.boundNum_ == 0;	// after a bounce anyone may take it
		foreach (Team t in udat.teams_)
		{
			foreach (Player p in t.players_)
			{
				bool keeper = p.p_id_ == 0;
				bool mine = ball.lastOwner_ != null && ball.lastOwner_.team_id_ == p.team_id_;
				if (shot && (!keeper || mine || !BitUtil.Check(ball.flag_, Ball.FLG_JAMP))) continue;	// no keeper reaches a forced shot
				if (!shot && !BitUtil.Check(ball.flag_, mine ? Ball.FLG_RECEIVABLE_MYTEAM : Ball.FLG_RECEIVABLE)) continue;
				if (state_ == UserData.GAMESTATE_PKB_START_1 && (!keeper || mine)) continue;
				if (keeper && shot)
				{
					// a shot moves further than the keeper's reach in a frame: test its path
					float r = System.Math.Min(12 + p.keeperJmap_data / 2, 40);
					if (SegDist(p.pos_, ball.old_pos, ball.pos_) > r || ball.pos_.y_ > 40) continue;
				}
				else if (!Hit(p.pos_, keeper ? udat.GetCollisionData(1, 1) : pc, ball.pos_, bc)
					&& SegDist(p.pos_, ball.old_pos, ball.pos_) > ((keeper ? udat.GetCollisionData(1, 1)[2] : pc[2]) + bc[2]) / 2) continue;	// a fast ball is tested along its path
				if (keeper && shot)
				{
					int ret = PlayerData.GetCatchProc(p, ball.v_len_, true, false);
					if (ret == 0) continue;
					p.GetPlayerData().AddAuraPoint(1, true);		// a save (parried or caught)
					if (ret == 1)
					{
						ball.v_.x_ = -ball.v_.x_ * 0.4f + GameUtil.Random(6) - 3;
						ball.v_.z_ = -ball.v_.z_ * 0.4f;
						ball.flag_ = BitUtil.Off(ball.flag_, Ball.FLG_SHOOT);
						ball.SetReceiveWait();
						ball.SetSavePos(ball.pos_, ball.v_, ball.a_);
						p.GetPlayerData().SetActScore(PlayerData.ACTSCORE_GK_SAVE);
						if (state_ == UserData.GAMESTATE_PKB_START_1) ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
						return;
					}
					p.GetPlayerData().SetActScore(PlayerData.ACTSCORE_GK_SAVE);
					if (state_ == UserData.GAMESTATE_PKB_START_1) { ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT); ball.SetStop(); return; }
				}
				ball.v_.Set(0, 0, 0);
				ball.a_.Set(0, 0, 0);
				ball.ReceiveBall(p);
				if (ball.owner_ == p)
				{
					ball.SetPassMode(Ball.PASSMODE_NONE);
					p.GetPlayerData().SetActScore(PlayerData.ACTSCORE_BALL_GET);
					if (mine && ball.lastOwner_ != p) ball.lastOwner_.GetPlayerData().AddAuraPoint(1, true);	// a pass that reached a team-mate
				}
				return;
			}
		}
	}

	private static float SegDist(Vector3D p, Vector3D a, Vector3D b)
	{
		float dx = b.x_ - a.x_, dz = b.z_ - a.z_;
		float l2 = dx * dx + dz * dz;
		float t = l2 == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, ((p.x_ - a.x_) * dx + (p.z_ - a.z_) * dz) / l2));
		float ex = a.x_ + dx * t - p.x_, ez = a.z_ + dz * t - p.z_;
		return (float)System.Math.Sqrt(ex * ex + ez * ez);
	}

	private static bool Hit(Vector3D a, int[] ca, Vector3D b, int[] cb)
	{
		return GameUtil.ChRectHitRect(a.x_ + ca[0], a.z_ + ca[1], ca[2], ca[3], b.x_ + cb[0], b.z_ + cb[1], cb[2], cb[3], true);
	}

	// ---------------------------------------------------------------- environment
	/** How the weather and ground suit a player: PlayerData.ENVIRIDX_GOOD / NORMAL / BAD. */
	public int GetEnvironmentEva(PlayerData pd)
	{
		Vector list = GetDrawEnviIconList();
		bool good = false;
		for (int i = 0; i < list.Size(); i++)
		{
			int idx = ((JInteger)list.ElementAt(i)).IntValue();
			if (pd.initEnvironment_ == null || idx >= pd.initEnvironment_.Length) continue;
			int v = pd.initEnvironment_[idx];
			if (v == PlayerData.ENVIRIDX_BAD) return PlayerData.ENVIRIDX_BAD;
			if (v == PlayerData.ENVIRIDX_GOOD) good = true;
		}
		return good ? PlayerData.ENVIRIDX_GOOD : PlayerData.ENVIRIDX_NORMAL;
	}

	/** The conditions of the coming match (PlayerData.ENVIRIDX_G_* ground, then ENVIRIDX_W_* weather). */
	public Vector GetDrawEnviIconList()
	{
		Vector v = new Vector();
		v.AddElement(new JInteger(ground_ == UserData.GROUND_SOIL ? PlayerData.ENVIRIDX_G_SOIL : ground_ == UserData.GROUND_TURF ? PlayerData.ENVIRIDX_G_TURF : PlayerData.ENVIRIDX_G_SAND));
		if (weather_ == UserData.WEATHER_RAIN) v.AddElement(new JInteger(PlayerData.ENVIRIDX_W_RAIN));
		if (weather_ == UserData.WEATHER_SNOW) v.AddElement(new JInteger(PlayerData.ENVIRIDX_W_SNOW));
		return v;
	}

	public void Draw_enviIcon(Graphics g, int x, int y, int enviIdx)
	{
		main.AppData ap = main.AppData.GetInstance();
		ap.DrawSeb(g, x, y, ap.resCom_.seb[112], ap.resCom_.img[198], PlayerData.ENVIRIDX_ICON_ID[enviIdx]);
	}

	// ---------------------------------------------------------------- drawing
	/** One 17-dot stripe of a result list, w wide, centred on cx; type 0/1 alternate the colour. */
	public void Draw_timeMessageWindow(Graphics g, int y, int w, int type, int cx)
	{
		Draw_timeMessageWindow(g, y, w, type, cx, 255, false);
	}

	public void Draw_timeMessageWindow(Graphics g, int y, int w, int type, int cx, int alpha, bool frame)
	{
		int x = cx - w / 2;
		if (alpha <= 0) alpha = 255;
		g.SetColor(type == 0 ? Graphics.GetColorOfRGB(24, 60, 110, alpha) : Graphics.GetColorOfRGB(36, 84, 150, alpha));
		g.FillRect(x, y, w, 17);
		if (frame)
		{
			g.SetColor(Graphics.GetColorOfRGB(214, 241, 255, alpha));
			g.DrawRect(x, y, w - 1, 16);
		}
	}

	/** The match message (kick-off, goal, half time...) over the pitch. */
	public void Draw(Graphics g)
	{
		if (message_ == null) return;
		int cx = bririlin.unity.surface.GameView.GetInstance().GetGameWidth() / 2;
		Draw_timeMessageWindow(g, 110, 160, 1, cx, 200, true);
		g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
		g.DrawString(message_, cx, 112, 2);
	}
}
}
