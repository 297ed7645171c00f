// game.Team: one side on the pitch: its eleven Players, the formation places they keep (moved up and down
// with the ball: the "amefto" line), who chases the ball, who receives a pass, and the debug drawing data
// Map.cs shows (frect_*, amefto_*, fPos_). Team 0 attacks z = +900, team 1 z = -900.
using java.util;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace game
{
public class Team
{
	public const int TEAM_HOME = 0;
	public const int TEAM_ENEMY = 1;
	public static readonly string[] ROLE_NAME = new string[] { "GK", "DF", "MF", "FW" };
	// a created player's starting values by position (stamina, kick, speed, technique, body, keeper)
	public static readonly int[][] ROLE_INITPARAM = new int[][] {
		new int[] { 150, 100, 100, 100, 150, 250 },
		new int[] { 150, 100, 130, 100, 200, 20 },
		new int[] { 180, 130, 130, 150, 100, 20 },
		new int[] { 130, 200, 150, 130, 100, 20 },
	};
	// how far the formation block moves up per tactic (normal, short-pass, long-pass)
	public static readonly int[] AMEFTO_PZ = new int[] { 0, -80, 120 };
	// attractiveness of each pitch cell (Map.SetDefaultCoatEva fills them in)
	public static int[][] DEAFULT_FORMATION_EVA;
	public static int[][] DEAFULT_FORMATION_EVA_PENALTYAREA;

	public int team_id_;
	public Player[] players_ = new Player[0];
	public Vector players_receive_ = new Vector();		// team-mates who may take the next pass (nearest first)
	public int[] receiverPIdBox_ = new int[4];
	public int lastKickeer_ = -1;
	public int chargeNum_;								// attacks made (Map debug "1st", "2nd"...)
	public int amefto_pz;
	public Vector3D[] amefto_goalPos_ = new Vector3D[] { new Vector3D(), new Vector3D() };
	public int[][] amefto_cameraPos_ = new int[][] { new int[2], new int[2] };
	public Vector3D[] frect_pos = new Vector3D[] { new Vector3D(), new Vector3D(), new Vector3D(), new Vector3D() };
	public int[][] frect_cpos = new int[][] { new int[2], new int[2], new int[2], new int[2] };
	public float[] fPos_ = new float[4];				// block centre x, z and half width, depth
	public Player chaser_;
	public int[][] formation_;							// FormationData cells {x 0-10, y 0-10} per player

	public Team(int teamId)
	{
		team_id_ = teamId;
	}

	/** Puts the eleven on the pitch in formation (pds: GK first). */
	public void Setting(data.PlayerData[] pds, int formationId, int body)
	{
		main.AppData ap = main.AppData.GetInstance();
		formation_ = ap.formationData_[main.AppData.Clamp(formationId, 0, ap.formationData_.Length - 1)].formation_;
		players_ = new Player[pds.Length];
		for (int i = 0; i < pds.Length; i++)
		{
			Player p = new Player(0);
			p.SetMatch(team_id_, i, pds[i], body);
			players_[i] = p;
		}
		amefto_pz = AMEFTO_PZ[0];
		lastKickeer_ = -1;
		chaser_ = null;
	}

	private float Dir() { return team_id_ == 0 ? 1 : -1; }

	/** Where player p stands now: his formation cell, moved with the ball and the tactic. */
	public void GetFormationPos(Player p, Vector3D outPos)
	{
		int[] f = formation_[System.Math.Min(p.p_id_, formation_.Length - 1)];
		Ball ball = UserData.GetInstance().ball_;
		float baseZ = (5 - f[1]) * 70f;						// y 0 = forward line, 10 = own goal
		float x = (f[0] - 5) * 75f * Dir();
		float shift = main.AppData.Clamp((int)(ball.pos_.z_ * Dir()), -400, 400) * 0.5f + amefto_pz;
		float z = (baseZ + shift) * Dir();
		outPos.Set(x + (ball.pos_.x_ - x) * 0.2f, 0, main.AppData.Clamp((int)z, -850, 850));
	}

	/** Kick-off line-up: everyone in his own half. */
	public void SetKickOffPos()
	{
		foreach (Player p in players_)
		{
			int[] f = formation_[System.Math.Min(p.p_id_, formation_.Length - 1)];
			float z = -(f[1] * 80f + 40f) * Dir();
			if (p.p_id_ == 0) z = -860 * Dir();
			p.pos_.Set((f[0] - 5) * 75f * Dir(), 0, z);
			p.goalPos_.Set(p.pos_);
			p.v_.Set(0, 0, 0);
			p.direct_ = team_id_ == 0 ? Player.DIRECT_BACK : Player.DIRECT_FRONT;
			p.ClearScript();
			p.seb_ = Player.SEB_H_WAIT;
		}
	}

	/** The team starts an attack (Ball.ReceiveBall when it wins the ball): the block moves up. */
	public void Amefto_start(bool start, Player holder)
	{
		if (!start) return;
		chargeNum_++;
		float z = holder.pos_.z_ + 200 * Dir();
		amefto_goalPos_[0].Set(-450, 0, z);
		amefto_goalPos_[1].Set(450, 0, z);
	}

	/** The player on the ball, or the one about to play it. */
	public Player GetPasser()
	{
		Ball ball = UserData.GetInstance().ball_;
		if (ball != null && ball.owner_ != null && ball.owner_.team_id_ == team_id_) return ball.owner_;
		return chaser_;
	}

	/** A team-mate to pass to: ahead and free, or the nearest free one (long: the furthest forward). */
	public Player GetReceiver(Player from, bool longPass)
	{
		Player[] opp = UserData.GetInstance().teams_[1 - team_id_].players_;
		Player best = null;
		float bestEva = float.MinValue;
		for (int i = 1; i < players_.Length; i++)
		{
			Player p = players_[i];
			if (p == from || BitUtil.Check(p.flag_, form.PlayerForm.FLG_NOTPLAY)) continue;
			float dist = Player.Dist(p.pos_, from.pos_);
			if (dist < 40 || !longPass && dist > 320) continue;
			float free = float.MaxValue;
			foreach (Player o in opp) free = System.Math.Min(free, Player.Dist(o.pos_, p.pos_));
			float ahead = (p.pos_.z_ - from.pos_.z_) * Dir();
			float eva = ahead * (longPass ? 1.5f : 0.6f) + System.Math.Min(free, 120) - dist * 0.2f + GameUtil.Random(60);
			if (eva > bestEva) { bestEva = eva; best = p; }
		}
		return best;
	}

	/** One frame: pick the chaser, list the receivers, move everyone. */
	public void Update()
	{
		UserData udat = UserData.GetInstance();
		Ball ball = udat.ball_;
		chaser_ = null;
		if (ball.owner_ == null || ball.owner_.team_id_ != team_id_)
		{
			float bl = float.MaxValue;
			for (int i = 1; i < players_.Length; i++)
			{
				Player p = players_[i];
				if (BitUtil.Check(p.flag_, form.PlayerForm.FLG_NOTPLAY)) continue;
				float l = Player.Dist(p.pos_, ball.shadowPos_);
				if (l < bl) { bl = l; chaser_ = p; }
			}
		}
		players_receive_.RemoveAllElements();
		if (ball.owner_ != null && ball.owner_.team_id_ == team_id_)
		{
			Player r = GetReceiver(ball.owner_, false);
			if (r != null) players_receive_.AddElement(r);
		}
		float minX = 450, maxX = -450, minZ = 900, maxZ = -900;
		foreach (Player p in players_)
		{
			p.Update();
			if (p.p_id_ == 0) continue;
			minX = System.Math.Min(minX, p.pos_.x_); maxX = System.Math.Max(maxX, p.pos_.x_);
			minZ = System.Math.Min(minZ, p.pos_.z_); maxZ = System.Math.Max(maxZ, p.pos_.z_);
		}
		frect_pos[0].Set(minX, 0, minZ); frect_pos[1].Set(maxX, 0, minZ);
		frect_pos[2].Set(maxX, 0, maxZ); frect_pos[3].Set(minX, 0, maxZ);
		fPos_[0] = (minX + maxX) / 2; fPos_[1] = (minZ + maxZ) / 2;
		fPos_[2] = (maxX - minX) / 2; fPos_[3] = maxZ - minZ;
	}

	/** Queues the players for the z-sorted pitch drawing. */
	public void Draw(Graphics g, bool offscreen)
	{
		foreach (Player p in players_) p.Draw_match();
	}
}
}
