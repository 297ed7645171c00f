// form.SoccerForm (missing slice): the frame entry (Update -> _update), ChangeState with what each state
// needs on entry (the after-match bookkeeping of states 1, 11, 12, 16, 17), the top bar and the result
// screens not drawn by the other slices (income, other results, players' experience).
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;

namespace form
{
	public partial class SoccerForm : MyFormBase
	{
		public const int STATE_BOXEFFECT = 18;		// a box effect covers the pitch (the camera holds still)
		public const int GAMEOBJ_BALL = 12;			// AppData.DrawZSortObjects kind 12: the ball sprite

		private static readonly string[] RESEARCH_NAME = new string[] { "ｽﾎﾟｰﾂ研究", "ｹﾞｰﾑ研究", "ｺｲﾝ" };
		private static readonly string[] INCOME_NAME = new string[] { "入場料", "グッズ", "賞金", "スポンサー", "選手年俸", "その他" };

		public override bool Update()
		{
			loopCounter_++;
			return _update(loopCounter_);
		}

		public void ChangeState(int next)
		{
			int prev = state_;
			state_ = next;
			stateCnt_ = 0;
			SetSoftLabel(main.AppData.softLabels_[softLabels_[next][0]], main.AppData.softLabels_[softLabels_[next][1]]);
			if (next == STATE_EDIT)
			{
				udat_.SetEditForPos(false);		// the line-up: cursor on the start row
			}
			else if (next == STATE_MAIN && prev == STATE_EDIT)
			{
				SetStartSoccerForm();		// the line-up is set: players on the pitch, kick-off (or the time-out's restart), music
				isFromTime_Edit_ = false;
			}
			else if (next == STATE_STADIUM)
			{
				stadiumMoveCnt_ = 0;
			}
			else if (next == STATE_MATCHEND)
			{
				scrollValue_ = 0;		// the growth screen's last page lists the players from here
				matchJoinList.RemoveAllElements();
				for (int i = 0; i < udat_.gm_.stamenMemerList_.Size(); i++)
				{
					PlayerData pd = UserData.GetPlayerDataFromUid(((JInteger)udat_.gm_.stamenMemerList_.ElementAt(i)).IntValue());
					if (pd == null || pd.matchJoinTime_ == 0) continue;		// on the bench all match
					pd.SetMatchScore(main.AppData.Clamp(pd.actScoreSum_, 0, 100));
					matchJoinList.AddElement(pd);
				}
				SetMatchScore();
				SetMatchExp();
				UpMatchPopular();
				for (int i = 0; i < matchJoinList.Size(); i++)
				{
					// research points by his match score's grade (none under the first): the defence brings sports (0), the rest game (1)
					PlayerData pd = (PlayerData)matchJoinList.ElementAt(i);
					int rank = pd.GetMatchScoreRank(pd.actScore_);
					pd.bonus_research[PlayerData.BONUS_R_ROOT] = rank == 0 ? -1 : pd.role_ >= PlayerData.POSITIONID_MF ? 1 : 0;
					pd.bonus_research[PlayerData.BONUS_R_POINT] = rank;
				}
			}
			else if (next == STATE_BONUS_FAN)
			{
				HistoryData.bonus_f_data1.RemoveAllElements();
				HistoryData.ChBonusEvent();
				bonus_f_cnt = 0;
				bonus_f_index = 0;
				TeamData td = apdat_.tData_[0];
				temp_fan = td.fan_;
				temp_assist = 0;
				temp_nameValue = 0;
				temp_addFan = temp_addAssist = temp_addNameValue = 0;
				if (HistoryData.bonus_f_data1.Size() > 0)
				{
					int[] work = (int[])((object[])HistoryData.bonus_f_data1.ElementAt(0))[3];
					temp_addFan = work[0];
					temp_addAssist = work[1];
					temp_addNameValue = work[2];
				}
				else
				{
					bonus_f_index = 0;
					state_ = STATE_BONUS_NP_LV2;
					pupAnimePage_ = 0;
					pupAnimeCnt_ = 0;
				}
			}
			else if (next == STATE_BONUS_NP_LV2)
			{
				pupAnimePage_ = 0;
				pupAnimeCnt_ = 0;
			}
			else if (next == STATE_BONUS_INCOME)
			{
				bonus_in_cnt = 0;
				bonus_in_index = 0;
				bool home = udat_.gm_.homeAway_ == 0;
				// a home match sells the tickets (yen, money is in 10,000s) and the goods; the prize comes home or away
				long tickets = home ? (long)udat_.gm_.customerNum[0] * udat_.ticketPrice_ / 10000 : 0;
				long[] income = new long[] { tickets, home ? GetGoodsPrice() : 0, GetMatchPrice(), GetSponsorPrice(), 0, 0 };
				long[] cost = new long[] { 0, 0, 0, 0, GetPlayersSalary(), 0 };
				for (int i = 0; i < bonus_in_param.Length; i++)
				{
					bonus_in_param[i][0] = income[i];
					bonus_in_param[i][1] = cost[i];
				}
			}
			else if (next == STATE_BONUS_SPONSOR)
			{
				for (int i = 0; i < udat_.sponsorMain_.Length; i++)
				{
					if (udat_.sponsorMain_[i] == -1) continue;
					SponsorData sdat = apdat_.sponsorData_[udat_.sponsorMain_[i]];
					sdat.temp_lv = sdat.lv_;
					sdat.temp_lvUp = false;
					sdat.temp_anime = 0;
				}
			}
		}

		/** The bar over the pitch: both clubs, the score. */
		public void Draw_topBar(Graphics g)
		{
			UpdateOffscreenTopBar(g, true);
		}

		/** The match's money: income and costs per item (bonus_in_param), counted up row by row. */
		public void Draw_bonusIncome(Graphics g)
		{
			int[] win = DrawWindow(g, 220, 180, LT("試合収支"), 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
			int x = win[MyFormBase.WNDRET_BOX_LEFT] + 6;
			int right = win[MyFormBase.WNDRET_BOX_RIGHT] - 6;
			int y = win[MyFormBase.WNDRET_BOX_TOP] + 4;
			long total = 0;
			for (int i = 0; i < bonus_in_param.Length; i++)
			{
				bool shown = state_ == STATE_BONUS_INCOME2 || bonus_in_cnt >= (i == 0 ? 0 : BONUS_IN_CYCLE[i - 1]);
				long v = bonus_in_param[i][0] - bonus_in_param[i][1];
				udat_.gm_.Draw_timeMessageWindow(g, y + i * 20, right - x + 8, i % 2, (x + right) / 2);
				g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
				g.DrawString(LT(INCOME_NAME[i]), x, y + i * 20 + 3);
				if (!shown) continue;
				total += v;
				g.SetColor(v < 0 ? Graphics.GetColorOfRGB(255, 125, 125) : Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(MyFormBase.YEN("", v), right, y + i * 20 + 3, 1);
			}
			y += bonus_in_param.Length * 20 + 6;
			g.SetColor(Graphics.GetColorOfRGB(245, 255, 139));
			g.DrawString(LT("合計"), x, y);
			g.DrawString(MyFormBase.YEN("", total), right, y, 1);
		}

		/** The other results: the league table after this round. */
		public void Draw_matchElse(Graphics g)
		{
			int[] win = DrawWindow(g, 220, 200, LT("リーグ順位"), 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
			int x = win[MyFormBase.WNDRET_BOX_LEFT] + 6;
			int right = win[MyFormBase.WNDRET_BOX_RIGHT] - 6;
			int y = win[MyFormBase.WNDRET_BOX_TOP] + 4;
			if (udat_.league_dispOlder_ == null || udat_.leagueScore_ == null) return;
			for (int i = 0; i < udat_.league_dispOlder_.Length && i < 8; i++)
			{
				int tid = udat_.league_dispOlder_[i][0];
				int[] s = udat_.leagueScore_[tid];
				udat_.gm_.Draw_timeMessageWindow(g, y + i * 18, right - x + 8, i % 2, (x + right) / 2);
				g.SetColor(tid == 0 ? Graphics.GetColorOfRGB(242, 190, 86) : Graphics.GetColorOfRGB(214, 241, 255));
				g.DrawString((i + 1) + " " + apdat_.tData_[tid].name_, x, y + i * 18 + 2);
				g.DrawString(s[0] + LT("点") + " " + s[1] + "-" + s[2] + "-" + s[3], right, y + i * 18 + 2, 1);
			}
		}

		/** The players of the match, the experience and research points they got (five a page; the last page
		 *  lists them all, scrolled). */
		public void Draw_newPlayerLv2(Graphics g)
		{
			int[] win = DrawWindow(g, 220, 160, LT("選手の成長"), 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
			int x = win[MyFormBase.WNDRET_BOX_LEFT] + 6;
			int right = win[MyFormBase.WNDRET_BOX_RIGHT] - 6;
			int y = win[MyFormBase.WNDRET_BOX_TOP] + 4;
			for (int i = 0; i < 5; i++)
			{
				int t = (pupAnimePage_ < 3 ? pupAnimePage_ * 5 : scrollValue_) + i;
				if (t >= matchJoinList.Size()) break;
				PlayerData pd = (PlayerData)matchJoinList.ElementAt(t);
				udat_.gm_.Draw_timeMessageWindow(g, y + i * 24, right - x + 8, i % 2, (x + right) / 2);
				g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
				g.DrawString(pd.GetName1() + pd.GetName2(), x, y + i * 24 + 4);
				if (pd.bonus_research[PlayerData.BONUS_R_ROOT] != -1)
				{
					g.DrawString(LT(RESEARCH_NAME[pd.bonus_research[PlayerData.BONUS_R_ROOT]]) + "+" + pd.bonus_research[PlayerData.BONUS_R_POINT], x + 72, y + i * 24 + 4);
				}
				g.SetColor(Graphics.GetColorOfRGB(245, 255, 139));
				g.DrawString("EXP +" + (pupAnimeCnt_ >= PUP_ANIME[3] ? pd.temp_addExp : pd.temp_addExp * pupAnimeCnt_ / PUP_ANIME[3]), right, y + i * 24 + 4, 1);
			}
		}
	}
}
