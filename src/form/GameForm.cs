// form.GameForm (apdat_.frmGame_): the club's town screen. Shows the town map (game.MapMain, test.gmap) with
// the club's facilities and the training ground, lets the camera be moved (keys, drags), opens the in-game
// menu (SubForm type 2) on select or the soft key, and starts a match: SetBattleData picks the opponent and
// the line-up, then (once the menu that asked for it has closed) the screen switches to apdat_.frmSoccer_.
// When the friend server has a new friend or application for the club, it opens the friend list (FriendForm 1).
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
		public int[] matchParam_ = new int[4];		// the net-battle record the boot read: [0] wins, [1] losses (121/122: their coins; [2], [3] read by 122)
		public bool chAnnounce_;					// the day's announcement was looked at (DebugForm clears it after changing the date)
		public bool chNbBonusTrialLt_;				// a net-battle bonus trial is pending
		public Vector3D touchCameraSpeed_ = new Vector3D();
		public Vector3D touchCameraDecimal_ = new Vector3D();
		private bool allDraw_ = true;
		private int clockFrame_;					// frames toward the game clock's next second
		private bool yearEnd_;						// the year-end screens are up; the new year begins once they are done
		private java.lang.JThread connThread_;

		public GameForm() : base(1)
		{
		}

		public override bool Init()
		{
			base.Init();
			udat_ = UserData.GetInstance();
			UserData.isSoccerForm_ = false;		// out of the match: saves here are club-screen saves (place 0)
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

		/** Talks to the friend server for the club (2 team data, 3 created player, else the friend list); nothing
		 *  before the club has a friend id (FriendForm(0) gives it). */
		public void SetConnThread(int type)
		{
			if (connThread_ != null || !friend.FriendData.GetInstance().AlreadyGetFriendId()) return;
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
			if (!chAnnounce_)
			{
				// the day's announcement (121), on the first boot of a day: UpdateTimeData(2) marks a new day in sysSave_.ints[68]
				chAnnounce_ = true;
				if (apdat_.sysSave_.ints[68] == 1)
				{
					apdat_.sysSave_.ints[68] = 0;
					apdat_.SaveSystem();
					return Push(new SubForm(SubForm.TYPE_ANNOUNCE_NETBATTLE));
				}
			}
			if (apdat_.PlayBonusCount() && apdat_.sysSave_.ints[12] == 0)
			{
				return Push(new SubForm(91));		// PLAY_BONUS_WAIT minutes more on the club screen: the play-time bonus
			}
			apdat_.camera.Update_pos();
			UpdateTouchCamera();
			Update_town();
			Update_popup();
			int tapped = GetTouchValue(TOUCH_TENANT, 0);
			if (tapped >= 0)
			{
				SetTouchValue(TOUCH_TENANT, -1);
				if (OpenTenant(tapped)) return true;
			}
			if (UpdateSystemEvent()) return false;
			if (friend.FriendData.GetInstance().news_)
			{
				// the friend server has a new friend or application for the club: the friend list answers it
				return Push(new FriendForm(FriendForm.TYPE_LIST));
			}
			FanActData fanAct = udat_.Update_fanAct();
			if (fanAct != null)
			{
				// the fan activity under way is over: its result (fans, support, name value, the activity's rank)
				SubForm result = new SubForm(SubForm.TYPE_FAN_FANACT_EF3);
				result.fanActData_ = fanAct;
				return Push(result);
			}
			if (UpdateFanNum()) return true;
			if (Update_time()) return true;
			if (canvas_.CheckKeyPulse(1 << 20) || apdat_.IsPushSoftLabel(4) || canvas_.CheckKeyPulse(1 << 21))
			{
				return Push(new SubForm(2));
			}
			return false;
		}

		/** The first system event (events.txt type 0) not yet run whose terms now hold runs, once; true if one ran. */
		private bool UpdateSystemEvent()
		{
			for (int i = 0; i < apdat_.eventData_.Length; i++)
			{
				EventData ed = apdat_.eventData_[i];
				if (ed == null || ed.type_ != EventData.TYPE_SYSTEM || ed.termsScript_.Length == 0 || apdat_.CheckAlreadyEvent(i)) continue;
				if (!apdat_.CheckTermScript(ed.termsScript_)) continue;
				apdat_.ExecEvent(i, null, null);
				return true;
			}
			return false;
		}

		/** The fans have passed a fan count of fanBonus.txt (term mode 17) not reached before: it is reached and its
		 *  screen (43) opens, which pays its coins when it closes. True if it opened. */
		private bool UpdateFanNum()
		{
			int fan = FanActData.GetFanDispParam(udat_.fanParam_[FanActData.FAID_FAN], FanActData.FAID_FAN);
			for (int i = 0; i < apdat_.historyData_.Length; i++)
			{
				HistoryData hd = apdat_.historyData_[i];
				if (hd.termMode_ != HistoryData.TERM_MODE_NUM_FAN || hd.state_ == HistoryData.STATE_ACHIEVE || fan < hd.termModeValue_) continue;
				hd.ChangeState(HistoryData.STATE_ACHIEVE);
				hd.achiveDay_[HistoryData.ACHIVE_YEAR] = apdat_.save_.ints[1];
				hd.achiveDay_[HistoryData.ACHIVE_MONTH] = apdat_.save_.ints[2];
				hd.achiveDay_[HistoryData.ACHIVE_WEEK] = apdat_.save_.ints[3];
				SubForm sf = new SubForm(SubForm.TYPE_FAN_BONUS_FANNUM);
				sf.historyData_ = hd;
				return Push(sf);
			}
			return false;
		}

		/** The game clock: save_.ints[4] counts the week's seconds (WEEK_SECOND of them, MONTH_FRAME / 4 frames a
		 *  week); at a week's end the date (ints[3] week, [2] month, [1] year) moves on. The year's last week ends
		 *  with the year-end screens (the date still the old year's); once they are done the new year begins.
		 *  True if a screen opened. */
		private bool Update_time()
		{
			if (!yearEnd_)
			{
				if (++clockFrame_ < main.AppData.MONTH_FRAME / 4 / main.AppData.WEEK_SECOND) return false;
				clockFrame_ = 0;
				if (++apdat_.save_.ints[4] < main.AppData.WEEK_SECOND) return false;
				if (apdat_.save_.ints[3] == 3 && apdat_.save_.ints[2] == 11)
				{
					apdat_.save_.ints[4] = main.AppData.WEEK_SECOND - 1;	// saved now, the year's end comes again
					yearEnd_ = true;
					return StartYearEnd();
				}
			}
			apdat_.save_.ints[4] = 0;
			if (++apdat_.save_.ints[3] >= 4)
			{
				apdat_.save_.ints[3] = 0;
				if (++apdat_.save_.ints[2] >= 12)
				{
					apdat_.save_.ints[2] = 0;
					apdat_.save_.ints[1]++;
					yearEnd_ = false;
					udat_.NewYear();
				}
			}
			Update_weekEnd(apdat_.save_.ints[3] == 0);
			return Update_matchWeek();
		}

		/** The year's screens, one after another (each pops to the next): the club's year (79), the news flash
		 *  (103), the world MVP ceremony (104, UserData.ChElectWorldMVP), the year's best players (105), the
		 *  coach's and the scouts' year (106: their experience) and the coach's contract (61: extend or change). */
		private bool StartYearEnd()
		{
			Push(new SubForm(SubForm.TYPE_SUPERVISOR_YEAREND));
			Push(new SubForm(SubForm.TYPE_YEAR_SUPERVISOR));
			Push(new SubForm(SubForm.TYPE_YEAR_BEST_ELEVEN));
			udat_.ChElectWorldMVP(false);
			Push(new SubForm(SubForm.TYPE_YEAR_STUDIO));
			return Push(new SubForm(SubForm.TYPE_TEAM_INFO));
		}

		// ---- the town's life: the training ground, the facilities, the week's and the month's accounts ----
		private const int TOUCH_TENANT = 0x30000;	// touch value of a facility lot on the map: 0x30000 | tenant index

		/** Each frame on the club screen: the training ground (players train, gather, walk to the facilities), the
		 *  facilities (building, strengthening, their users pay and earn research points) and the facility kinds
		 *  being strengthened (TenantData.Update opens the level-up screen, SubForm 75, when the work is done). */
		private void Update_town()
		{
			for (int r = 0; r < udat_.tAreas_.Length; r++)
			{
				for (int a = 0; a < udat_.tAreas_[r].Length; a++)
				{
					udat_.tAreas_[r][a].Update();
				}
			}
			for (int i = 0; i < udat_.tenants_.Length; i++)
			{
				udat_.tenants_[i].Update();
			}
			for (int i = 0; i < apdat_.tenantData_.Length; i++)
			{
				apdat_.tenantData_[i].Update();
			}
		}

		/** A week has ended: the training is chosen again (the tired rest at the facilities); a new month pays the
		 *  facilities' upkeep and the coach's salary and starts its money records afresh. */
		private void Update_weekEnd(bool newMonth)
		{
			udat_.ChangeTraining();
			for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
			{
				PlayerData pd = (PlayerData)udat_.memberPDataist_.ElementAt(i);		// an injury heals week by week (SoccerForm: months * 4 * 10800)
				if (pd.isInjury_ && (pd.injury_[PlayerData.INJURY_DAY_CNT] += 10800) >= pd.injury_[PlayerData.INJURY_DAY_MAX]) pd.isInjury_ = false;
			}
			if (!newMonth) return;
			int m = apdat_.save_.ints[2];
			for (int r = 0; r < udat_.records_[m].Length; r++)
			{
				udat_.records_[m][r][0] = 0;
				udat_.records_[m][r][1] = 0;
			}
			udat_.customer_month_[m] = 0;
			long upkeep = 0;
			for (int i = 0; i < udat_.tenants_.Length; i++)
			{
				Tenant t = udat_.tenants_[i];
				for (int k = 0; k < t.record_[m].Length; k++) t.record_[m][k] = 0;
				if (t.state_ == Tenant.STATE_VACANT || t.state_ == Tenant.STATE_DESTRUCT || t.tenantDataId_ < 0) continue;
				int cost = apdat_.tenantData_[t.tenantDataId_].paramKeepCost_;
				t.SetRecordData(Tenant.RECORDIDX_UPKEEP, cost);
				upkeep += cost;
			}
			if (upkeep > 0)
			{
				apdat_.SubMoney(upkeep, UserData.RECORD_TENANT);
				apdat_.AddPopupMessage(2, LT("施設の維持費") + " " + YEN(LT("万"), upkeep));
			}
			SupervisorData sv = apdat_.svisorData_[udat_.selectSupervisorId_];		// the club's coach
			sv.workMonth_++;
			apdat_.SubMoney(sv.GetSallay(), UserData.RECORD_SALARY);
			apdat_.AddPopupMessage(2, LT("監督の給料") + " " + YEN(LT("万"), sv.GetSallay()));
		}

		/** A tapped lot: an empty one offers the facilities to build (SubForm 72), a built one its info (76). */
		private bool OpenTenant(int index)
		{
			if (index < 0 || index >= udat_.tenants_.Length) return false;
			Tenant t = udat_.tenants_[index];
			SubForm sf;
			if (t.state_ == Tenant.STATE_VACANT)
			{
				sf = new SubForm(SubForm.TYPE_TENANT_VAC);
			}
			else if (t.state_ == Tenant.STATE_TENANT && t.tenantDataId_ >= 0)
			{
				sf = new SubForm(SubForm.TYPE_TENANT_INFO);
				sf.tenantDataId_ = t.tenantDataId_;
			}
			else
			{
				return false;		// building, strengthening or being pulled down
			}
			sf.tenantId_ = index;
			return Push(sf);
		}

		/** The popup messages (AppData.AddPopupMessage), one at a time for its frames. */
		private void Update_popup()
		{
			lock (apdat_.popups_)
			{
				if (apdat_.popups_.Size() == 0) return;
				object[] p = (object[])apdat_.popups_.ElementAt(0);
				p[2] = (int)p[2] - 1;
				if ((int)p[2] <= 0) apdat_.popups_.RemoveElementAt(0);
			}
		}

		/** A week of a league or cup has ended: the match week (schedule_ weeks after the last match, the menu's
		 *  "次の試合") ends with the next-match screen (SubForm 36), which sets the battle up (SetBattleData). */
		private bool Update_matchWeek()
		{
			int join = udat_.GetMatchInfoJoin();
			if (join == 2) return false;
			int schedule = join == 0 ? apdat_.leagueData_[udat_.selectLeagueId_].schedule_ : apdat_.qmData_[udat_.selectQmId_].schedule_;
			if (udat_.matchInfoWeek_ < schedule)
			{
				udat_.matchInfoWeek_++;
				return false;
			}
			return Push(new SubForm(SubForm.TYPE_MATCHNEXT));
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
			for (int r = 0; r < udat_.tAreas_.Length; r++)
			{
				for (int a = 0; a < udat_.tAreas_[r].Length; a++)
				{
					udat_.tAreas_[r][a].Draw(g);
				}
			}
			for (int i = 0; i < udat_.tenants_.Length; i++)
			{
				udat_.tenants_[i].Draw(g);
			}
			apdat_.DrawZSortObjects(g, 0);
			apdat_.DrawEffect(g);
			allDraw_ = false;
			// top bar: club, money, date
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0, 0, GAME_VIEW_W, 23);
			g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
			g.DrawString(apdat_.tData_[0].name_, 4, 4);
			g.DrawString(MyFormBase.YEN("", apdat_.save_.lngs[0]), GAME_VIEW_W - 4, 4, 1);
			g.DrawString(LT("<0>年<1>月<2>週", (apdat_.save_.ints[1] + 1) + "\t" + (apdat_.save_.ints[2] + 1) + "\t" + (apdat_.save_.ints[3] + 1)), GAME_VIEW_W / 2 + 20, 4, 2);
			bririlin.unity.surface.GameView.AddTouch(g, 1, 0, 23, GAME_VIEW_W, GAME_VIEW_H - 23);
			Draw_tenantTouch(g);
			Draw_popup(g);
			if (state_ == 2)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect(0, 0, GAME_VIEW_W, GAME_VIEW_H);
			}
		}

		private static int[] lot_cpos_ = new int[2];

		/** A touch area over each facility lot in view (the 2x2 map chips from its address); a tap opens it. */
		private void Draw_tenantTouch(Graphics g)
		{
			for (int i = 0; i < udat_.tenants_.Length; i++)
			{
				Tenant t = udat_.tenants_[i];
				if (t.root_ == 1 && udat_.tAreaRootNum_ == 1) continue;		// the second block is not open yet
				int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
				for (int k = 0; k < MapMain.SET_TMCHP_OFF.Length; k++)
				{
					int ay = t.address_[1] + MapMain.SET_TMCHP_OFF[k][1], ax = t.address_[0] + MapMain.SET_TMCHP_OFF[k][0];
					if (ay < 0 || ay >= MapMain.MAPCHIP_SPOS.Length || ax < 0 || ax >= MapMain.MAPCHIP_SPOS[ay].Length) continue;
					Camera.ConvertScreenToCamera(MapMain.MAPCHIP_SPOS[ay][ax], lot_cpos_);
					x0 = System.Math.Min(x0, lot_cpos_[0]);
					y0 = System.Math.Min(y0, lot_cpos_[1]);
					x1 = System.Math.Max(x1, lot_cpos_[0] + MapMain.STEP_W);
					y1 = System.Math.Max(y1, lot_cpos_[1] + MapMain.STEP_H);
				}
				if (x0 == int.MaxValue || x1 <= 0 || x0 >= GAME_VIEW_W || y1 <= 23 || y0 >= GAME_VIEW_H) continue;
				bririlin.unity.surface.GameView.AddTouch(g, 2, x0, y0, x1 - x0, y1 - y0, TOUCH_TENANT | i);
			}
		}

		/** The first popup message, on a bar under the top bar. */
		private void Draw_popup(Graphics g)
		{
			string text;
			lock (apdat_.popups_)
			{
				if (apdat_.popups_.Size() == 0) return;
				text = (string)((object[])apdat_.popups_.ElementAt(0))[1];
			}
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
			g.FillRect(4, 26, GAME_VIEW_W - 8, 18);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(text, GAME_VIEW_W / 2, 28, 2);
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
