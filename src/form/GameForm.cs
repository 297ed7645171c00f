// form.GameForm (apdat_.frmGame_): the club's town screen. Shows the town map (game.MapMain, test.gmap) with
// the club's facilities and the training ground, lets the camera be moved (keys, drags), opens the in-game
// menu (SubForm type 2) on select or the soft key, and starts a match: SetBattleData picks the opponent and
// the line-up, then (once the menu that asked for it has closed) the screen switches to apdat_.frmSoccer_.
// state_: 0 town, 1 a match is about to start, 2 faded out (a screen change in progress).
using java.lang;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;

namespace form
{
	public class GameForm : MyFormBase
	{
		public static int VIEW_W = 240;
		public static int VIEW_H = 240 - 23;
		public static int GAME_VIEW_W = 240;
		public static int GAME_VIEW_H = 240;
		public static int busgather_ph_cnt;			// frames of the "gather at the bus" animation
		public static int SHOW_WM_DEBUGDRAW = 0;

		public int state_;
		public int stateCnt_;
		public int scale_ = 100;
		public int[] matchParam_ = new int[2];		// net-battle coins won: [0] wins, [1] bonus
		public bool chAnnounce_ = true;				// show the day's announcement once
		public bool chNbBonusTrialLt_;				// a net-battle bonus trial is pending
		public Vector3D touchCameraSpeed_ = new Vector3D();
		public Vector3D touchCameraDecimal_ = new Vector3D();
		private bool allDraw_ = true;
		private java.lang.JThread connThread_;

		public GameForm() : base(1)
		{
		}

		public override bool Init()
		{
			base.Init();
			udat_ = UserData.GetInstance();
			// the town's map chips (record 10) and map objects (record 7; a match's SoccerForm.Finish frees these)
			if (apdat_.resMapChipMain_ == null)
			{
				apdat_.resMapChipMain_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resMapChipMain_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 10), 3);
			}
			if (apdat_.resMapObject_ == null)
			{
				apdat_.resMapObject_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resMapObject_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 7), 3);
			}
			ChangeState(0);
			SetAllDraw();
			return true;
		}

		public void ChangeState(int next)
		{
			state_ = next;
			stateCnt_ = 0;
		}

		public void SetAllDraw()
		{
			allDraw_ = true;
		}

		public void ResetOffscreen()
		{
			SetAllDraw();
		}

		public void SetScale(int scale)
		{
			scale_ = main.AppData.Clamp(scale, 50, 200);
			SetAllDraw();
		}

		/** The next match (league round or cup tie): opponent, line-up; the switch follows in Update. */
		public void SetBattleData()
		{
			udat_ = UserData.GetInstance();
			GameManager gm = udat_.gm_;
			int join = udat_.GetMatchInfoJoin();
			if (join == 0)
			{
				int[] idx = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
				if (idx == null) return;
				LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
				gm.SetBattleTeamId(0, ld.matchEnemy_[idx[0]], idx[1]);
			}
			else if (join == 1)
			{
				QuestMatchData qm = apdat_.qmData_[udat_.selectQmId_];
				gm.SetBattleTeamId(0, qm.matchEnemy_[main.AppData.Clamp(udat_.battleQmIndex_, 0, qm.matchEnemy_.Length - 1)], udat_.battleQmIndex_);
			}
			else
			{
				return;
			}
			FormationData.UpdateStamemRole();
			gm.SetDefaultMembers();
			ChangeState(1);
		}

		/** Talks to the friend server for the club (2 team data, 3 created player, else the friend list). */
		public void SetConnThread(int type)
		{
			if (connThread_ != null) return;
			connThread_ = new java.lang.JThread(delegate ()
			{
				friend.FriendData fd = friend.FriendData.GetInstance();
				bool ok = type == 2 ? fd.CgiRegistTeamData() : type == 3 ? fd.CgiRegistCreateData() : fd.RefreshFriendList();
				if (!ok)
				{
					string[] msg = friend.FriendData.GetErrorMsg(LT("フレンド"));
					Push(FriendForm.MakeErrorMsgForm(msg[0], msg[1]));
				}
				connThread_ = null;
			});
			connThread_.Start();
		}

		public override bool Update()
		{
			stateCnt_ = (stateCnt_ + 1) % int.MaxValue;
			busgather_ph_cnt = (busgather_ph_cnt + 1) % 1000;
			apdat_.CheckParameters();
			apdat_.UpdateEffect();
			if (state_ == 1)
			{
				ChangeState(0);
				return formMan_.ChangeCurrentForm(apdat_.frmSoccer_, true);
			}
			if (state_ == 2) return false;
			if (connThread_ != null) return false;
			apdat_.camera.Update_pos();
			UpdateTouchCamera();
			if (canvas_.CheckKeyPulse(1 << 20) || apdat_.IsPushSoftLabel(4) || canvas_.CheckKeyPulse(1 << 21))
			{
				return Push(new SubForm(2));
			}
			return false;
		}

		/** A drag keeps the camera sliding, slowing down. */
		private void UpdateTouchCamera()
		{
			if (touchCameraSpeed_.x_ == 0 && touchCameraSpeed_.z_ == 0) return;
			touchCameraDecimal_.x_ += touchCameraSpeed_.x_;
			touchCameraDecimal_.z_ += touchCameraSpeed_.z_;
			int dx = (int)touchCameraDecimal_.x_, dz = (int)touchCameraDecimal_.z_;
			touchCameraDecimal_.x_ -= dx;
			touchCameraDecimal_.z_ -= dz;
			Camera.pos.x_ -= dx;
			Camera.pos.y_ -= dz;
			touchCameraSpeed_.x_ *= 0.8f;
			touchCameraSpeed_.z_ *= 0.8f;
			if (JMath.Abs(touchCameraSpeed_.x_) < 0.1f && JMath.Abs(touchCameraSpeed_.z_) < 0.1f) touchCameraSpeed_.Set(0, 0, 0);
			SetAllDraw();
		}

		public override bool OnTouchEvent(bririlin.unity.surface.TouchEvent e)
		{
			return true;
		}

		public override void Draw(Graphics g)
		{
			bririlin.unity.surface.GameView view = bririlin.unity.surface.GameView.GetInstance();
			GAME_VIEW_W = view.GetGameWidth();
			GAME_VIEW_H = view.GetGameHeight();
			VIEW_W = GAME_VIEW_W;
			VIEW_H = GAME_VIEW_H - 23;
			apdat_.ClearZSortObjects();
			if (apdat_.mapMain_ != null)
			{
				apdat_.mapMain_.Draw(g, allDraw_);
				apdat_.mapMain_.Draw_tenantAround(g);
			}
			apdat_.DrawZSortObjects(g, 0);
			allDraw_ = false;
			// top bar: club, money, date
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0, 0, GAME_VIEW_W, 23);
			g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
			g.DrawString(apdat_.tData_[0].name_, 4, 4);
			g.DrawString(MyFormBase.YEN("", apdat_.save_.lngs[0]), GAME_VIEW_W - 4, 4, 1);
			bririlin.unity.surface.GameView.AddTouch(g, 1, 0, 23, GAME_VIEW_W, GAME_VIEW_H - 23);
			if (state_ == 2)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect(0, 0, GAME_VIEW_W, GAME_VIEW_H);
			}
		}

		/** The home stadium's name on a plate centred at cx (the match intro). */
		public void Draw_stadiumName(Graphics g, int y, int cx)
		{
			GameManager gm = UserData.GetInstance().gm_;
			TeamData home = apdat_.tData_[gm.teamId_[gm.homeAway_]];
			string name = apdat_.stadiumData_[main.AppData.Clamp(home.stadium_, 0, apdat_.stadiumData_.Length - 1)].name_;
			gm.Draw_timeMessageWindow(g, y, 200, 1, cx, 200, true);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(name, cx, y + 2, 2);
		}

		/** How many of the training coats are in use, over a coat (z-sorted kind 4). */
		public void Draw_tenantCoatUseNum(Graphics g, int x, int y)
		{
			UserData udat = UserData.GetInstance();
			int n = udat.tPlayers_ == null ? 0 : udat.tPlayers_.Length;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString("" + n, x, y, 2);
		}
	}
}
