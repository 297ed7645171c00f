// game.Player: one footballer on the pitch (the match actor; TPlayer derives from it for the training ground).
// Holds position/motion, the per-match values PlayerData.SetGameData fills in, a small script queue
// (commands {type, args...}; TPlayer interprets its own) and the match behaviour: keep a place in the
// formation, chase a loose ball, dribble, pass and shoot through Ball, and the keeper's saves.
// Pitch: x -450..450, z -900..900; team 0 attacks z = +900 (Ball.SetShoot: TEAM_G2 -> GOAL2), team 1 z = -900.
using java.lang;
using java.util;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace game
{
public class Player
{
	// directions (Camera.cs:331: z+ 0, x+ 1, z- 2, x- 3)
	public const int DIRECT_BACK = 0;
	public const int DIRECT_SIDE = 1;
	public const int DIRECT_FRONT = 2;
	public const int DIRECT_RIGHT_BACK = 3;
	public const int DIRECT_MAX = 4;

	// flag_ bits (1<<20 aura: PlayerData.AuraUpdate; 1<<21 sent off, 1<<22 booked: SoccerForm.SetStatusPlayer)
	public const int FLG_HAVEBALL = 1 << 2;		// TBall.ReceiveBall sets 4 where Ball.ReceiveBall sets FLG_HAVEBALL
	public const int FLG_DIREFREE = 1 << 1;
	public const int FLG_ENA_RECEIVE = 1 << 0;
	public const int FLG_SAVING = 1 << 3;
	public const int FLG_SLIDING = 1 << 4;
	public const int FLG_TACKLING = 1 << 5;
	public const int FLG_HEAD = 1 << 6;
	public const int FLG_DOWN = 1 << 7;
	public const int FLG_HIDE = 1 << 8;
	public const int FLG_SLIP = 1 << 9;
	public const int FLG_TRA_SAVED = 1 << 10;
	public const int FLG_TRA_LIFTING = 1 << 11;
	public const int TPlayer_FLG_NOT_DISPLAY = 1 << 12;
	public const int FLG_AURA = 1 << 20;
	public const int FLG_CARD_RED = 1 << 21;
	public const int FLG_CARD = 1 << 22;
	public const int FLG2_SEB_H_ROULETTE = 1 << 0;

	// motions (seb_; TPlayer draws the sliding shadow for 6 and lifts the shadow for 13)
	public const int SEB_H_WAIT = 0;
	public const int PSEB_KICK = 1;
	public const int PSEB_RUNNING1 = 2;
	public const int PSEB_THROWIN = 4;
	public const int SEB_H_SLIDING_RAKE = 6;
	public const int PSEB_SLIP = 7;
	public const int PSEB_DOWN_BACK = 8;
	public const int PSEB_SAVING = 9;
	public const int PSEB_GOALGLAD = 10;
	public const int SEB_HEAD = 11;
	public const int SEB_H_JUMP = 13;
	// motion timings: frame at which each picture ends (the last entry is the length)
	public static readonly int[] SEB_H_KICK_ANIME = new int[] { 3, 6, 10 };
	public static readonly int[] SEB_H_HEAD_ANIME = new int[] { 4, 10, 16 };
	public static readonly int[] SEB_H_SAVING_ANIME = new int[] { 10, 24, 36 };
	public static readonly int[] SEB_H_SLIDING_ANIME = new int[] { 9, 18, 24 };
	public static readonly int[] SEB_H_SLIP_ANIME = new int[] { 12, 24 };
	public static readonly int[] SEB_H_THROWIN_ANIME = new int[] { 6, 12, 16 };
	public static readonly int[] SEB_H_GOALGLAD_ANIME = new int[] { 16, 20 };
	public const int SEB_H_DOWN_ANIME = 30;
	public const int SEB_H_WALK_ASPEED = 4;
	public const int SEB_H_ROULETTE_ANIME = 16;
	public const int SEB_H_ROULETTE_ONEF = 4;

	public const int PSTATE_WAIT = 0;
	public const int POSITION_GK = 0;
	public const int P_FACE_IMG01 = 0;
	public const int P_BODY_IMG01 = 0;
	public const int UI_HEIGHT = 1000;			// depth base of pitch objects
	public const int SHADOW_ADJUST_Y1 = 1;
	public const int SHADOW_ADJUST_Y2 = 3;
	public const int IMG_BALL_GROUND_SHADOW = 2;
	public const int SEB_DRIBBLE_BALL = 0;
	public const int REG_GOAL = 3;				// UserData.COLLISION_DATA reg 3
	public static int DRIBBLE_STOP_ACTCNT = 3;	// decisions a dribbler makes before he must play the ball

	// kinds of AppData.InsertGameObject / DrawZSortObjects for the training ground
	public static class GameObject
	{
		public const int OBJ_PLAYER = 1;		// a training player (Draw)
		public const int OBJ_MAT = 2;			// the tyre a runner drags (Draw_tire)
		public const int OBJ_SHADOW = 10;		// a sprite of resCom_ (img, seb, frame)
		public const int OBJ_CLUB = 17;			// the coach's prop: no sprite for it here, nothing is drawn
		public const int CLUB_UPPER = 1;		// drawn just above the coach
	}

	// script commands (the same numbers TPlayer interprets)
	protected const int CMD_WAIT = 1, CMD_CHANGE_SEB = 3, CMD_CHANGE_DIRECT = 4, CMD_FLAG_ON = 6, CMD_FLAG_OFF = 7;

	public main.AppData apdat_;
	public Canvas canvas_;
	public UserData udat_;

	public int obj_type_;
	public int pData_uid_;
	public data.PlayerData playerData_;
	public int p_id_;
	public int team_id_;
	public int tData_id_;
	public int role_;
	public int frame_;
	public int direct_;
	public int seb_;
	public int sebCnt_;
	public int seb_direct;
	public int faceImg_;
	public int bodyImg_;
	public Vector script_ = new Vector();
	public int insertScriptIndex_;
	public Vector3D pos_ = new Vector3D();
	public Vector3D shadowPos_ = new Vector3D();
	public Vector3D goalPos_ = new Vector3D();
	public Vector3D formationGo_ = new Vector3D();
	public Vector3D v_ = new Vector3D();
	public Vector3D old_pos = new Vector3D();
	public Vector3D temp_vec = new Vector3D();
	public Vector3D seb_startPos = new Vector3D();
	public Vector3D seb_v = new Vector3D();
	public float seb_ay;
	public int seb_time1;
	public int seb_time2;
	public int[] formation_ = new int[2];
	public int[][] formation_param_;
	public int[][] formation_address_;
	public int[] address_ = new int[2];
	public int[] mostEvaAddres_ = new int[2];
	public int[] screen_pos_ = new int[2];
	public int[] camera_pos = new int[2];
	public int[] effect_pos = new int[2];
	public int notMoveCnt_;
	public int flag_;
	public int flag2_;
	public int state_;
	public int stateCnt_;
	public int actId_;				// 0 formation, 1 chase the ball, 2 with the ball (SoccerForm.SetStatusPlayer)
	public int coliState_;
	public int coliBallState_;
	public int[] directBox_ = new int[4];
	public int physical_hp_;
	public int ballHaveTime_;
	public int ballDribbleTime_;
	private int decideCnt_;

	// match values (PlayerData.SetGameData)
	public float speed_min, speed_max, pass_data, throuhPass_data, longPass_data, shoot_min, shoot_max;
	public float shootV0y_min, shootV0y_max, trapball_data, keeperJmap_data, jamp_data, jamptop_data;
	public int headShootUpRadRate, chargeDamage_body, chargeDamage_sliding, physicalHp_data, catch_data;
	public int slidingRate_data, shootTrap_data, directPass_data, centeringPass_data;
	public int over1000_stamina, over1000_kick, over1000_speed, over1000_technique, over1000_body, over1000_gk;

	// what SetDrawParam chose
	private int drawFace_, drawBody_, drawMotion_, drawAnime_;

	public Player(int obj_type)
	{
		obj_type_ = obj_type;
		apdat_ = main.AppData.GetInstance();
		canvas_ = Canvas.GetInstance();
		udat_ = UserData.GetInstance();
	}

	/** The publisher's server notice shown by the payment receiver; there is no such server here. */
	public static string GetServerNotify()
	{
		return string.Empty;
	}

	public data.PlayerData GetPlayerData()
	{
		if (playerData_ == null || playerData_.uid_ != pData_uid_)
		{
			data.PlayerData pd = UserData.GetPlayerDataFromUid(pData_uid_);
			if (pd != null) playerData_ = pd;
		}
		return playerData_;
	}

	/** Sets this player up for a match: team side, slot, data, kit. */
	public void SetMatch(int teamId, int pId, data.PlayerData pd, int body)
	{
		team_id_ = teamId;
		p_id_ = pId;
		playerData_ = pd;
		pData_uid_ = pd.uid_;
		role_ = pId == 0 ? POSITION_GK : pd.role_;
		faceImg_ = pd.GetFaceImg();
		bodyImg_ = body;
		pd.SetGameData(this);
		physical_hp_ = physicalHp_data;
		flag_ = FLG_ENA_RECEIVE;
		flag2_ = 0;
		script_.RemoveAllElements();
		seb_ = SEB_H_WAIT;
		v_.Set(0, 0, 0);
	}

	// ---------------------------------------------------------------- script
	public object GetFirstScript()
	{
		return script_.Size() > 0 ? script_.FirstElement() : null;
	}

	public void ClearScript()
	{
		script_.RemoveAllElements();
	}

	public void AddCommand(int[] cmd)
	{
		script_.AddElement(cmd);
	}

	/** Inserts right after the command being run (Script sets insertScriptIndex_ to 1 while running, -1 after:
	 *  then in front, e.g. the other player of a pass, TPlayer SCR_TRA_BALLWAIT). */
	public void AddCommandFirst(int[] cmd)
	{
		int at = System.Math.Max(0, System.Math.Min(insertScriptIndex_, script_.Size()));
		script_.InsertElementAt(cmd, at);
		insertScriptIndex_ = at + 1;
	}

	public void AddCommandWait(int wait) { AddCommand(new int[] { CMD_WAIT, wait, 0 }); }
	public void AddCommandWaitFirst(int wait, bool hide) { AddCommandFirst(new int[] { CMD_WAIT, wait, hide ? 1 : 0 }); }
	public void AddCommandChangeSeb(int seb) { AddCommand(new int[] { CMD_CHANGE_SEB, seb }); }
	public void AddCommandChangeDirect(int direct) { AddCommand(new int[] { CMD_CHANGE_DIRECT, direct }); }
	public void AddCommandFlagOn(int flg) { AddCommand(new int[] { CMD_FLAG_ON, flg }); }
	public void AddCommandFlagOff(int flg) { AddCommand(new int[] { CMD_FLAG_OFF, flg }); }
	public void AddCommandFlagOnFirst(int flg) { AddCommandFirst(new int[] { CMD_FLAG_ON, flg }); }
	public void AddCommandFlagOffFirst(int flg) { AddCommandFirst(new int[] { CMD_FLAG_OFF, flg }); }

	/** Runs the queued commands; returns true while a command holds the player. */
	public virtual bool Script()
	{
		while (script_.Size() > 0)
		{
			insertScriptIndex_ = 1;
			int[] c = (int[])script_.FirstElement();
			if (c[0] == CMD_WAIT)
			{
				if (--c[1] > 0) return true;
			}
			else if (c[0] == CMD_CHANGE_SEB) { seb_ = c[1]; sebCnt_ = 0; }
			else if (c[0] == CMD_CHANGE_DIRECT) { direct_ = c[1]; }
			else if (c[0] == CMD_FLAG_ON) { flag_ = BitUtil.On(flag_, c[1]); }
			else if (c[0] == CMD_FLAG_OFF) { flag_ = BitUtil.Off(flag_, c[1]); }
			script_.RemoveElementAt(0);
		}
		return false;
	}

	public void ChangeState(int next)
	{
		state_ = next;
		stateCnt_ = 0;
	}

	// ---------------------------------------------------------------- movement
	public void Move(Vector3D goal, int direct) { Move(goal, direct, 50, false, 1f); }
	public void Move(Vector3D goal, int direct, int eva, bool atk) { Move(goal, direct, eva, atk, 1f); }

	/** Runs toward goal at the speed of eva (0-100) times rate; faces the way it runs unless direct >= 0. */
	public void Move(Vector3D goal, int direct, int eva, bool atk, float rate)
	{
		float dx = goal.x_ - pos_.x_, dz = goal.z_ - pos_.z_;
		float len = (float)JMath.Sqrt(dx * dx + dz * dz);
		float spd = data.PlayerData.GetSpeed(this, atk ? System.Math.Min(eva + 20, 100) : eva) * MOVE_RATE * rate;
		if (len <= spd || len < 0.5f)
		{
			v_.Set(dx, 0, dz);
			pos_.x_ = goal.x_;
			pos_.z_ = goal.z_;
			if (seb_ == PSEB_RUNNING1) seb_ = SEB_H_WAIT;
		}
		else
		{
			v_.Set(dx * spd / len, 0, dz * spd / len);
			pos_.x_ += v_.x_;
			pos_.z_ += v_.z_;
			if (seb_ == SEB_H_WAIT) seb_ = PSEB_RUNNING1;
		}
		direct_ = direct >= 0 ? direct : GetDirect(dx, dz, direct_);
	}

	public const float MOVE_RATE = 0.5f;

	public static int GetDirect(float dx, float dz, int now)
	{
		if (dx == 0 && dz == 0) return now;
		if (JMath.Abs(dz) >= JMath.Abs(dx)) return dz > 0 ? DIRECT_BACK : DIRECT_FRONT;
		return dx > 0 ? DIRECT_SIDE : DIRECT_RIGHT_BACK;
	}

	// dash bookkeeping (Ball.ReceiveBall/ReleaseBall): a fresh dribble starts slow, a free run ends
	public void SetInitDash() { ballDribbleTime_ = 0; decideCnt_ = 0; }
	public void EndDash() { ballDribbleTime_ = 0; decideCnt_ = 0; }
	public void SetInitFreeRunDash() { flag_ = BitUtil.On(flag_, FLG_DIREFREE); }
	public void EndFreeRunDash() { flag_ = BitUtil.Off(flag_, FLG_DIREFREE); }

	// ---------------------------------------------------------------- match behaviour
	/** One frame of the match for this player (Team.Update). */
	public virtual void Update()
	{
		frame_ = (frame_ + 1) % int.MaxValue;
		sebCnt_ = (sebCnt_ + 1) % int.MaxValue;
		stateCnt_++;
		old_pos.Set(pos_);
		bool busy = Script();
		GameManager gm = udat_.gm_;
		Ball ball = udat_.ball_;
		if (!busy && gm.state_ == UserData.GAMESTATE_PLAY && !BitUtil.Check(flag_, FLG_CARD_RED))
		{
			if (ball.owner_ == this) Update_haveBall(ball);
			else Update_noBall(ball);
		}
		else if (!busy && gm.state_ != UserData.GAMESTATE_PLAY && ball.owner_ != this)
		{
			actId_ = 0;
			Move(goalPos_, -1, 40, false);	// walk to the place GameManager gave for the restart
			if (seb_ == PSEB_RUNNING1 && pos_.x_ == goalPos_.x_ && pos_.z_ == goalPos_.z_) seb_ = SEB_H_WAIT;
		}
		pos_.x_ = main.AppData.Clamp(pos_.x_, -470, 470);
		pos_.z_ = main.AppData.Clamp(pos_.z_, -960, 960);
		if (pos_.y_ < 0) pos_.y_ = 0;
		shadowPos_.Set(pos_.x_, 0, pos_.z_);
		Camera.ConvertGlobalToAddress(pos_, address_);
		Camera.ConvertGlobalToScreen(pos_, screen_pos_);
		if (v_.x_ != 0 || v_.z_ != 0)
		{
			data.PlayerData pd = GetPlayerData();
			physical_hp_ = System.Math.Max(physical_hp_ - 1, 0);
			if (pd != null && frame_ % 60 == 0) pd.DecreaseMatchStamina(1);
		}
	}

	private float AttackZ() { return team_id_ == UserData.TEAM_G2 ? 900 : -900; }

	private void Update_haveBall(Ball ball)
	{
		actId_ = 2;
		ballHaveTime_++;
		ballDribbleTime_++;
		Team team = udat_.teams_[team_id_];
		float gz = AttackZ();
		float toGoal = JMath.Abs(gz - pos_.z_);
		if (role_ == POSITION_GK || p_id_ == 0)
		{
			// the keeper holds the ball a moment, then throws/kicks it to a free team-mate
			if (ballHaveTime_ >= 20)
			{
				Player mate = team.GetReceiver(this, true);
				Kick(ball, mate != null ? mate.p_id_ : 1, true);
			}
			return;
		}
		if (ballHaveTime_ % 8 != 0)
		{
			// dribble toward goal, drifting to the centre near it
			temp_vec.Set(pos_.x_ * (toGoal < 300 ? 0.7f : 1f), 0, gz);
			Move(temp_vec, -1, 60, true, 0.8f);
			return;
		}
		decideCnt_++;
		Player near = NearestOpponent();
		float press = near == null ? 9999 : Dist(near.pos_, pos_);
		int shootRate = toGoal < 220 ? 70 : toGoal < 360 ? 25 : 0;
		if (GameUtil.Random(100) < shootRate)
		{
			ball.SetShoot(this, Ball.SHOOTMODE_KICK);
			ball.ReleaseBall(this);
			Kicked(data.PlayerData.ACTSCORE_SHOOT);
			return;
		}
		if (press < 45 || decideCnt_ >= DRIBBLE_STOP_ACTCNT + GameUtil.Random(3))
		{
			int mode = udat_.gm_.statusAmeftoMode_;
			bool longPass = (udat_.gm_.halfTime ? 1 : 0) == team_id_ && mode == 2 || GameUtil.Random(100) < 15;
			Player mate = team.GetReceiver(this, longPass);
			if (mate != null) Kick(ball, mate.p_id_, longPass);
			else decideCnt_ = 0;
		}
	}

	private void Kick(Ball ball, int pId, bool jump)
	{
		ball.SetPassData(this, Ball.PASSMODE_ALLY, pId, 0, jump);
		ball.ReleaseBall(this);
		Kicked(data.PlayerData.ACTSCORE_PASS);
	}

	private void Kicked(int actScore)
	{
		ClearScript();
		seb_ = PSEB_KICK;
		sebCnt_ = 0;
		AddCommandWait(SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1]);
		AddCommandChangeSeb(SEB_H_WAIT);
		ballHaveTime_ = 0;
		decideCnt_ = 0;
		GetPlayerData().SetActScore(actScore);
	}

	private void Update_noBall(Ball ball)
	{
		Team team = udat_.teams_[team_id_];
		Vector3D bp = ball.pos_;
		if (p_id_ == 0)
		{
			// keeper: on the goal line, following the ball sideways
			float gz = -AttackZ();
			temp_vec.Set(main.AppData.Clamp((int)(bp.x_ * 0.2f), -60, 60), 0, gz - (gz > 0 ? 30 : -30));
			if (Dist(bp, temp_vec) < 160 && ball.owner_ == null) temp_vec.Set(bp.x_, 0, bp.z_);
			actId_ = 0;
			Move(temp_vec, GetDirect(bp.x_ - pos_.x_, bp.z_ - pos_.z_, direct_), 70, true);
			return;
		}
		bool chaser = team.chaser_ == this;
		bool target = ball.owner_ == null && ball.targetPId == p_id_ && ball.lastOwner_ != null && ball.lastOwner_.team_id_ == team_id_;
		if (chaser || target)
		{
			actId_ = 1;
			Vector3D aim = ball.owner_ != null ? ball.owner_.pos_ : ball.shadowPos_;
			if (ball.owner_ == null && (ball.pos_.y_ > 0 || ball.v_.y_ != 0))
			{
				if (target) aim = ball.receiverPos_;		// a ball in the air: where it comes down (Ball.SetSavePos)
			}
			else if (ball.owner_ == null && (ball.v_.x_ != 0 || ball.v_.z_ != 0))
			{
				// a rolling ball: cut in on its path (its next frames are in gPass_savePos)
				aim = ball.GetBallChasePlayerGoPos(ball.pos_, ball.gPass_savePos[ball.gPass_savePos.Length - 1], pos_);
			}
			Move(aim, -1, 80, true);
			return;
		}
		actId_ = 0;
		team.GetFormationPos(this, formationGo_);
		Move(formationGo_, -1, 50, false);
	}

	private Player NearestOpponent()
	{
		Player best = null;
		float bl = float.MaxValue;
		foreach (Player p in udat_.teams_[1 - team_id_].players_)
		{
			float l = Dist(p.pos_, pos_);
			if (l < bl) { bl = l; best = p; }
		}
		return best;
	}

	public static float Dist(Vector3D a, Vector3D b)
	{
		float dx = a.x_ - b.x_, dz = a.z_ - b.z_;
		return (float)JMath.Sqrt(dx * dx + dz * dz);
	}

	/** A tackle: the challenger may knock the ball off the dribbler (GameManager.Collision). */
	public bool Tackle(Player owner, Ball ball)
	{
		if (BitUtil.Check(flag_, FLG_TACKLING) || owner.ballHaveTime_ < 6) return false;
		flag_ = BitUtil.On(flag_, FLG_TACKLING);
		AddCommandWait(12);
		AddCommandFlagOff(FLG_TACKLING);
		int rate = data.PlayerData.GetBallShedRate(owner, this) + GameUtil.Random(40);
		if (rate < 40) return false;
		ball.ReleaseBall(owner);
		ball.ReceiveBall(this);
		return true;
	}

	// ---------------------------------------------------------------- drawing
	public int SetDrawParam(int seb, int frame)
	{
		return SetDrawParam(faceImg_, bodyImg_, seb, frame);
	}

	/** Chooses the figure Draw shows; frame < 0 animates from the motion counter. Returns the draw layer. */
	public int SetDrawParam(int face, int body, int seb, int frame)
	{
		drawFace_ = face;
		drawBody_ = body;
		drawMotion_ = seb;
		drawAnime_ = frame >= 0 ? frame : sebCnt_ % (SEB_H_WALK_ASPEED * 4) / SEB_H_WALK_ASPEED;
		return 0;
	}

	/** Draws the figure at camera position x, y (AppData.DrawZSortObjects). */
	public virtual void Draw(Graphics g, int x, int y, int layer, bool isMatch)
	{
		if (BitUtil.Check(flag_, FLG_HIDE)) return;
		if (isMatch) SetDrawParam(seb_, -1);
		udat_.SetDispPlayerData(drawMotion_, drawBody_, drawFace_, drawAnime_, direct_);
		udat_.DrawDispPlayer(g, x, y - (int)pos_.y_);
		effect_pos[0] = x + g.GetOriginX();
		effect_pos[1] = y + g.GetOriginY();
	}

	/** Queues the figure for the match's z-sorted drawing (Team.Draw). */
	public void Draw_match()
	{
		if (BitUtil.Check(flag_, FLG_HIDE)) return;
		Camera.ConvertGlobalToCamera(pos_, camera_pos);
		int[] sp = new int[2];
		Camera.ConvertGlobalToCamera_staticRender(shadowPos_, sp);
		apdat_.InsertGameObject(0, team_id_ * 100 + p_id_, UI_HEIGHT + sp[1] + 1, 0, 0, 0, camera_pos[0], camera_pos[1], false, 0);
	}
}
}
