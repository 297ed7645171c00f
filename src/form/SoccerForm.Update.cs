/*
 * Runs one frame of a soccer match screen as a state machine keyed on state_, and draws its score
 * bar and view. State 0 plays the match. States 1 and 2 tally the result, and the bonus states
 * (fan, player level-up, sponsor, income, match-else) run as timed animations that a key press can
 * skip. States 3 to 7 apply injuries, save, wait for any connection thread and return to the game
 * form. States 9, 10 and 8 cover the stadium camera intro, its fade and the pre-match edit screen,
 * and state 8 goes back to play. stateCnt_ is the shared per-frame counter that the timed states
 * compare against their tables.
 */
using System;
using java.util;
using java.lang;
using java.io;
using main;
using data;
using game;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using form;
using bririlin.unity.form;
using bririlin.common.cfg;

namespace form
{
	public partial class SoccerForm : MyFormBase
	{
		private bool _update(int frameCount)
		{
			apdat_.CheckParameters();
			if (Config.DEBUG_CMD && canvas_.CheckKeyPulse(1))
			{
				return formMan_.Push(new DebugForm());
			}
			// The modulo keeps the counter from overflowing: at int.MaxValue - 1 the sum is
			// int.MaxValue, which wraps to 0.
			stateCnt_ = (stateCnt_ + 1) % int.MaxValue;
			Script();
			apdat_.UpdateEffect();
			if (state_ == 0)
			{
				isTimeCnt_++;
				Update_main();
				SetStatusPlayer();
				// Aura starts only when a status player is selected, its aura points are exactly
				// 10000, the player's own flag bit is clear and the game manager is in state 0.
				if (statusPlayer_ != null && canvas_.CheckKeyPulse(1048576))
				{
					PlayerData pdat = statusPlayer_.GetPlayerData();
					if (pdat.auraPoint_ == 10000 && !BitUtil.Check(statusPlayer_.flag_, 1048576) && udat_.gm_.state_ == 0)
					{
						pdat.Start_aura(statusPlayer_);
					}
				}
				// Aura is updated every frame for every player of team 0, whether or not it was
				// started this frame.
				for (int i = 0; i < udat_.teams_[0].players_.Length; i++)
				{
					Player player = udat_.teams_[0].players_[i];
					PlayerData pdat = player.GetPlayerData();
					pdat.Update_aura(player);
				}
				// statusAmeftoCnt_ acts as an open timer for the mode selector. While it is zero,
				// a key press only opens the selector and does not change the mode.
				if (statusAmeftoCnt_ > 0)
				{
					statusAmeftoCnt_--;
				}
				// The old mode is kept so that a change made by either key below can be detected
				// once and acted on together.
				int ameftoMode = udat_.gm_.statusAmeftoMode_;
				if (statusAmeftoCnt_ == 0)
				{
					if (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144))
					{
						statusAmeftoCnt_ = STATUS_AMEFTO_ANIME[1];
					}
				}
				else
				{
					if (canvas_.CheckKeyRepeat(65536))
					{
						// Adding 3 before the modulo keeps the result non-negative, so mode 0
						// stepping down wraps to 2.
						udat_.gm_.statusAmeftoMode_ = (udat_.gm_.statusAmeftoMode_ - 1 + 3) % 3;
					}
					if (canvas_.CheckKeyRepeat(262144))
					{
						// Steps the mode up and wraps, so mode 2 becomes 0.
						udat_.gm_.statusAmeftoMode_ = (udat_.gm_.statusAmeftoMode_ + 1 + 3) % 3;
					}
				}
				if (ameftoMode != udat_.gm_.statusAmeftoMode_)
				{
					apdat_.PlaySe(6);
					// In the first half the change goes to team 0's amefto_pz. After half time it
					// goes to team 1's.
					if (!udat_.gm_.halfTime)
					{
						udat_.teams_[0].amefto_pz = Team.AMEFTO_PZ[udat_.gm_.statusAmeftoMode_];
					}
					else
					{
						udat_.teams_[1].amefto_pz = Team.AMEFTO_PZ[udat_.gm_.statusAmeftoMode_];
					}
					// Each change restarts the open timer, so the selector stays open while the
					// player keeps cycling.
					statusAmeftoCnt_ = STATUS_AMEFTO_ANIME[1];
					if (udat_.gm_.statusAmeftoMode_ == 2)
					{
						// Events 139 and 140 fire at most once each, the first time modes 2 and 1
						// are chosen.
						if (!apdat_.CheckAlreadyEvent(139))
						{
							apdat_.ExecEvent(139, null, null);
						}
					}
					else if (udat_.gm_.statusAmeftoMode_ == 1)
					{
						if (!apdat_.CheckAlreadyEvent(140))
						{
							apdat_.ExecEvent(140, null, null);
						}
					}
				}
				if (apdat_.IsPushSoftLabel(4))
				{
					return Push(menu_);
				}
				if (apdat_.IsPushSoftLabel(16))
				{
					isTime_ = true;
					isFromTime_Edit_ = false;
					isTimeCnt_ = 0;
				}
			}
			else if (state_ == 1)
			{
				// The opponent is always the team in slot 1 of the game manager's team ids.
				TeamData oppoTdat = apdat_.tData_[udat_.gm_.teamId_[1]];
				int res = udat_.GetMatchResult();
				// Result 0 adds to win counts and result 2 to loss counts. Any other value is
				// tallied in slot 1 of the same arrays.
				if (res == 0)
				{
					udat_.matchResult_[0]++;
					udat_.AddSvEva(0, 1);
					oppoTdat.battleResult_[0]++;
					// Opponent flag bits pick extra bookkeeping. Bit 4 bumps a save counter.
					// Otherwise bit 8 adds a win and may set the rank-up marker. Bit 2 is checked
					// separately, so it can apply along with either.
					if (BitUtil.Check(oppoTdat.flag_, 4))
					{
						apdat_.save_.ints[14]++;
					}
					else if (BitUtil.Check(oppoTdat.flag_, 8))
					{
						apdat_.AddNBWinNum();
						apdat_.sysSave_.ints[65]++;
						// When the win counter reaches the threshold for the current rank in
						// NB_NEXTRANK_WINNUM, the marker at index 66 is set to 1.
						if (apdat_.sysSave_.ints[65] >= UserData.NB_NEXTRANK_WINNUM[apdat_.sysSave_.ints[63]])
						{
							apdat_.sysSave_.ints[66] = 1;
						}
					}
					if (BitUtil.Check(oppoTdat.flag_, 2))
					{
						apdat_.AddFNbTotalWin();
					}
				}
				else if (res == 2)
				{
					udat_.matchResult_[2]++;
					udat_.AddSvEva(2, 1);
					oppoTdat.battleResult_[2]++;
					if (BitUtil.Check(oppoTdat.flag_, 2))
					{
						apdat_.AddFNbTotalLose();
					}
				}
				else
				{
					udat_.matchResult_[1]++;
					udat_.AddSvEva(1, 1);
					oppoTdat.battleResult_[1]++;
				}
				// Only the user's goals (score_[0]) are added, both to the user total and to the
				// opponent's record.
				udat_.matchGetGoalTotal_ += udat_.gm_.score_[0];
				oppoTdat.matchGoalNum_ += udat_.gm_.score_[0];
				int membersJoinMatch = udat_.GetMatchInfoJoin();
				if (membersJoinMatch == 0)
				{
					udat_.Update_league();
				}
				// Power is read before Update_gameParam so the result sub form can show old value,
				// new value and difference. For example, 120 rising to 135 gives 15.
				int oldPotentialPower = apdat_.tData_[0].warPotential_;
				udat_.Update_gameParam();
				// State 2 is set before the sub forms are pushed, so this frame's result tally is
				// not repeated when the form resumes.
				ChangeState(2);
				if (membersJoinMatch == 0)
				{
					if (LeagueData.IsVictoryLeague())
					{
						SubForm subForm = new SubForm(38);
						subForm.value1_ = apdat_.leagueData_[udat_.selectLeagueId_].victoryBack_;
						Push(subForm);
					}
				}
				else if (membersJoinMatch == 1)
				{
					QuestMatchData qm = apdat_.qmData_[udat_.selectQmId_];
					if (BitUtil.Check(qm.flag_, 2) && QuestMatchData.IsVictoryQuestMatch())
					{
						SubForm subForm = new SubForm(38);
						subForm.value1_ = qm.victoryBack_;
						Push(subForm);
					}
				}
				SubForm sf = new SubForm(37);
				sf.value1_ = oldPotentialPower;
				sf.value2_ = apdat_.tData_[0].warPotential_;
				sf.value3_ = apdat_.tData_[0].warPotential_ - oldPotentialPower;
				Push(sf);
			}
			else if (state_ == 2)
			{
				// Leads into the fan bonus sequence, the first of the post-match bonus states.
				ChangeState(STATE_BONUS_FAN);
			}
			else if (state_ == 3)
			{
				SetAllDraw();
				formMan_.DrawAllForms();
				TeamData oppoTdat = apdat_.tData_[udat_.gm_.teamId_[1]];
				// The result is read again here because state 3 is also entered from the income
				// states, after the state-1 tally.
				int res = udat_.GetMatchResult();
				if (res == 0 && BitUtil.Check(oppoTdat.flag_, 8) && !apdat_.CheckAlreadyEvent(258))
				{
					apdat_.ExecEvent(258, null, null);
				}
				udat_.isNetBattleMatch_ = false;
				udat_.isNetBattleForceLoose_ = false;
				udat_.matchInfoWeek_ = 0;
				udat_.Init_bus();
				apdat_.camera.SetMapMainBasePos();
				int membersJoinMatch = udat_.GetMatchInfoJoin();
				// The join kind and quest id are kept before League_finish or Qm_update run, so
				// that state 6 judges the result against the values in force for this match.
				temp_matchInfoJoin = membersJoinMatch;
				temp_selectQmId = udat_.selectQmId_;
				if (membersJoinMatch == 0)
				{
					if (LeagueData.IsVictoryLeague())
					{
						udat_.matchFlgVictory_ = 1;
					}
					udat_.league_setu_++;
					udat_.League_finish();
				}
				else if (membersJoinMatch == 1)
				{
					if (QuestMatchData.IsVictoryQuestMatch())
					{
						udat_.matchFlgVictory_ = 1;
					}
					udat_.Qm_update();
				}
				// Each non-injured match participant rolls for injury based on how tired they are.
				for (int i = 0; i < matchJoinList.Size(); i++)
				{
					PlayerData pdat = (PlayerData)matchJoinList.ElementAt(i);
					if (pdat.isInjury_)
					{
						continue;
					}
					// Tiredness is turned into a percentage, for example 45 of 60 gives 75.
					int tiredVal = (int)(pdat.GetTired() * 100 / pdat.GetTiredMax());
					// The injury rate is taken from the 70 to 100 tiredness range, mapped onto the
					// bounds in INJURY_RATE_RAND[1]. A roll below it injures the player only if
					// tiredness is at least INJURY_RATE_RAND[0][0].
					int injuryR = GameUtil.RateConvert(tiredVal, 70, 100, UserData.INJURY_RATE_RAND[1][0], UserData.INJURY_RATE_RAND[1][1], true);
					if (tiredVal >= UserData.INJURY_RATE_RAND[0][0] && GameUtil.Random(100) < injuryR)
					{
						// Adding one makes the term at least 1. A term of 2 sets the injury length
						// to 2 * 4 * 10800 = 86400.
						int term = GameUtil.GetAryRateIndex2(UserData.INJURY_MONTH) + 1;
						pdat.isInjury_ = true;
						pdat.injury_[0] = 0;
						pdat.injury_[1] = term * 4 * 10800;
						SubForm subForm = new SubForm(93);
						subForm.playerData_ = pdat;
						Push(subForm);
						if (!apdat_.CheckAlreadyEvent(239))
						{
							apdat_.ExecEvent(239, null, null);
						}
					}
				}
				// memberPDataist_ is rebuilt from the game manager's uid list so it matches the
				// players who took part.
				if (udat_.memberPDataist_.Size() > 0)
				{
					udat_.memberPDataist_.RemoveAllElements();
				}
				for (int i = 0; i < udat_.gm_.stamenMemerList_.Size(); i++)
				{
					int uid = ((JInteger)udat_.gm_.stamenMemerList_.ElementAt(i)).IntValue();
					PlayerData pdat = UserData.GetPlayerDataFromUid(uid);
					udat_.memberPDataist_.AddElement(pdat);
				}
				ChangeState(4);
			}
			else if (state_ == 4)
			{
				udat_.isNetBattleMatch_ = false;
				udat_.isNetBattleForceLoose_ = false;
				apdat_.SetSavePlace(0);
				apdat_.SaveGame();
				// A save is followed by a connection thread only when the opponent is net battle
				// data. State 5 then waits for that thread to clear.
				if (apdat_.tData_[udat_.gm_.teamId_[1]].IsNetBattleData())
				{
					SetConnThread(0);
				}
				ChangeState(5);
				formMan_.DrawAllForms();
			}
			else if (state_ == 5)
			{
				formMan_.DrawAllForms();
				// Leaves the waiting state only once connThread_ is null. If no thread was started
				// this happens on the next frame.
				if (connThread_ == null)
				{
					ChangeState(6);
				}
			}
			else if (state_ == 6)
			{
				TeamData oppoTdat = apdat_.tData_[udat_.gm_.teamId_[1]];
				// Uses the join kind and quest id kept in state 3, because the league or quest
				// data may have changed since.
				int res = udat_.GetMatchResult(temp_matchInfoJoin, temp_selectQmId);
				if (BitUtil.Check(oppoTdat.flag_, 8))
				{
					SubForm subForm = new SubForm(123);
					subForm.teamData_ = oppoTdat;
					// The sub form is given 0 for a win and 1 for any other result.
					subForm.value1_ = ((res == 0) ? 0 : 1);
					Push(subForm);
				}
				ChangeState(7);
			}
			else if (state_ == 7)
			{
				formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
				apdat_.frmGame_.ChangeState(0);
				WorldMapData mdat = apdat_.tData_[udat_.gm_.teamId_[1]].GetJoinWorldMapData();
				// The net battle partner on map 9 is cleared only after the connection thread has
				// finished.
				if (mdat != null && mdat.mapId_ == 9 && connThread_ == null)
				{
					mdat.ChangeNetBattleState(0);
					mdat.SetNetBattleFriendId(string.Empty);
					mdat.SetNetBattleFriendName(string.Empty);
					mdat.SetNetBattleFriend(null);
				}
			}
			else if (state_ == 8)
			{
				apdat_.resCom_.seb[64].Frame();
				apdat_.resCom_.seb[63].Frame();
				apdat_.resCom_.seb[65].Frame();
				// Update_edit returning true ends the edit screen and starts play. Otherwise soft
				// label 3 opens the save sub form, unless a net battle match is active, in which
				// case a dialog is pushed instead.
				if (udat_.Update_edit(true))
				{
					ChangeState(0);
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					if (udat_.isNetBattleMatch_)
					{
						return Push(SubForm.MakeDialog("ネット対戦中は<br>セーブできません"));
					}
					// The save place is set before the save sub form is pushed.
					udat_.savePlace_ = 1;
					return Push(new SubForm(12));
				}
			}
			else if (state_ == 9)
			{
				stadiumMoveCnt_++;
				if (stateCnt_ < STADIUM_CAMERA_TIME[0])
				{
					// The camera stays at the first stadium position until TIME[0], moves x and y
					// from the first to the second position until TIME[1], then stays at the
					// second.
					Camera.pos.Set(STADIUM_CAERA_BASE_POS[stadiumId_][0]);
				}
				else if (stateCnt_ < STADIUM_CAMERA_TIME[1])
				{
					Camera.pos.x_ = GameUtil.RateConvert(stateCnt_, STADIUM_CAMERA_TIME[0], STADIUM_CAMERA_TIME[1], STADIUM_CAERA_BASE_POS[stadiumId_][0].x_, STADIUM_CAERA_BASE_POS[stadiumId_][1].x_, true);
					Camera.pos.y_ = GameUtil.RateConvert(stateCnt_, STADIUM_CAMERA_TIME[0], STADIUM_CAMERA_TIME[1], STADIUM_CAERA_BASE_POS[stadiumId_][0].y_, STADIUM_CAERA_BASE_POS[stadiumId_][1].y_, true);
				}
				else
				{
					Camera.pos.Set(STADIUM_CAERA_BASE_POS[stadiumId_][1]);
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					// A skip press only counts once the bottom info has been shown up to
					// STADIUM_BTMINFO_TIME[1]. It then jumps the counter to the end time, so the
					// state change below happens on the same frame.
					if (stateCnt_ >= STADIUM_BTMINFO_TIME[1])
					{
						stateCnt_ = STADIUM_CAMERA_TIME[2];
					}
				}
				if (stateCnt_ >= STADIUM_CAMERA_TIME[2])
				{
					ChangeState(10);
				}
			}
			else if (state_ == 10)
			{
				if (stateCnt_ >= STADIUM_CAMERA_FADETIME)
				{
					ChangeState(8);
					// After the fade, edit mode begins. For a net battle opponent, a connection
					// thread is started if created or team data is flagged as updated.
					if (apdat_.tData_[udat_.gm_.teamId_[1]].IsNetBattleData())
					{
						if (udat_.IsUpCreateData() || udat_.IsUpTeamData())
						{
							SetConnThread(1);
						}
					}
				}
			}
			else if (state_ == STATE_BONUS_FAN)
			{
				TeamData tdat_get_card = null;
				WorldMapData mdat_get_nbbonus = null;
				HistoryData hdat_get_code = null;
				// Each entry of bonus_f_data1 is an object array. It holds a kind at 0, fan gains
				// at 3, an exception mode at 4, a player list at 5, a sound flag at 6, history at
				// 7, map data at 8, a choice at 9 and a credit count at 10, with team data at
				// index STATE_BONUS_FAN.
				if (bonus_f_index < HistoryData.bonus_f_data1.Size())
				{
					object[] bonus_f_ary = (object[])HistoryData.bonus_f_data1.ElementAt(bonus_f_index);
					tdat_get_card = (TeamData)bonus_f_ary[STATE_BONUS_FAN];
					mdat_get_nbbonus = (WorldMapData)bonus_f_ary[8];
					hdat_get_code = (HistoryData)bonus_f_ary[7];
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					// Entries with a card or a history flagged 32 have a three-step skip: to
					// BONUS_F_CYCLE[1], to the midpoint of [1] and [2], then to the end. Other
					// entries skip in two steps.
					if (tdat_get_card != null || ( hdat_get_code != null && BitUtil.Check(hdat_get_code.flag_, 32) ))
					{
						if (bonus_f_cnt < BONUS_F_CYCLE[1])
						{
							bonus_f_cnt = BONUS_F_CYCLE[1];
						}
						else if (bonus_f_cnt < ((BONUS_F_CYCLE[1] + BONUS_F_CYCLE[2]) / 2))
						{
							bonus_f_cnt = ((BONUS_F_CYCLE[1] + BONUS_F_CYCLE[2]) / 2);
						}
						else
						{
							bonus_f_cnt = BONUS_F_CYCLE[BONUS_F_CYCLE.Length - 1];
						}
					}
					else if (bonus_f_cnt < BONUS_F_CYCLE[1])
					{
						bonus_f_cnt = BONUS_F_CYCLE[1];
					}
					else
					{
						bonus_f_cnt = BONUS_F_CYCLE[BONUS_F_CYCLE.Length - 1];
					}
				}
				// The sound plays once, on the frame the counter passes BONUS_F_CYCLE[1], because
				// the counter increments right after.
				if (mdat_get_nbbonus != null && bonus_f_cnt == BONUS_F_CYCLE[1])
				{
					apdat_.PlaySe(23);
				}
				bonus_f_cnt++;
				// When the current entry's cycle ends, the counter resets and the next entry's
				// fan, assist and name gains are loaded for display. Displayed fans never drop
				// below zero.
				if (bonus_f_cnt >= BONUS_F_CYCLE[BONUS_F_CYCLE.Length - 1])
				{
					bonus_f_cnt = 0;
					bonus_f_index++;
					if (bonus_f_index < HistoryData.bonus_f_data1.Size())
					{
						temp_fan = AppData.ClampMin(temp_fan + temp_addFan, 0);
						temp_assist += temp_addAssist;
						temp_nameValue += temp_addNameValue;
						object[] bonus_f_ary = (object[])HistoryData.bonus_f_data1.ElementAt(bonus_f_index);
						int[] work = (int[])bonus_f_ary[3];
						temp_addFan = work[0];
						temp_addAssist = work[1];
						temp_addNameValue = work[2];
					}
					// After the last entry is shown, every entry's gains are applied in a single
					// pass, so skipping the animation does not skip any reward.
					if (bonus_f_index >= HistoryData.bonus_f_data1.Size())
					{
						ChangeState(STATE_BONUS_NP_LV2);
						for (int i = 0; i < HistoryData.bonus_f_data1.Size(); i++)
						{
							object[] bonus_f_ary = (object[])HistoryData.bonus_f_data1.ElementAt(i);
							int kind = ((JInteger)bonus_f_ary[0]).IntValue();
							int[] fan_ = (int[])bonus_f_ary[3];
							int except_ = ((JInteger)bonus_f_ary[4]).IntValue();
							int[] fan_list_ = (int[])bonus_f_ary[5];
							int se_ = ((JInteger)bonus_f_ary[6]).IntValue();
							HistoryData hdat_ = (HistoryData)bonus_f_ary[7];
							WorldMapData mdat_ = (WorldMapData)bonus_f_ary[8];
							int choice = ((JInteger)bonus_f_ary[9]).IntValue();
							int creditNum = ((JInteger)bonus_f_ary[10]).IntValue();
							TeamData tdat_ = (TeamData)bonus_f_ary[STATE_BONUS_FAN];
							if (hdat_ != null)
							{
								FanActData.AddFanParam(fan_[0], 0);
								FanActData.AddFanParam(fan_[1], 1);
								FanActData.AddFanParam(fan_[2], 2);
								// With history flag 32 and exception mode 1, each listed player's
								// training aura count is set to the maximum.
								if (BitUtil.Check(hdat_.flag_, 32) && except_ == 1)
								{
									for (int j = 0; j < fan_list_.Length; j++)
									{
										PlayerData pdat = apdat_.pData_[fan_list_[j]];
										pdat.trainingAuraCnt_ = PlayerData.TRAININGAURA_CNTMAX;
									}
								}
							}
							else if (kind == 1 && mdat_ != null)
							{
								mdat_.Add_prize(choice, creditNum);
							}
							else if (kind == 2 && tdat_ != null)
							{
								tdat_.Update_warP_greatVictory();
								SubForm subForm = apdat_.ExecEvent(213 + GameUtil.Random(3), null, null);
								subForm.humanCharaType_ = 6;
								subForm.humanCharaIndex_ = tdat_.id_;
								if (!apdat_.CheckAlreadyEvent(212))
								{
									apdat_.ExecEvent(212, tdat_.name_, null);
								}
							}
							else if (kind == 3 && mdat_ != null)
							{
								mdat_.AddNbBonus();
								mdat_.nbBonus_[0] = 0;
							}
							// With the sound flag set, the listed players gain popularity: 1 each
							// in exception mode 0, 3 each in mode 1.
							if (se_ == 1)
							{
								if (except_ == 0)
								{
									for (int j = 0; j < fan_list_.Length; j++)
									{
										PlayerData pdat = UserData.GetPlayerDataFromUid(fan_list_[j]);
										pdat.AddPopular(1);
									}
								}
								else if (except_ == 1)
								{
									for (int j = 0; j < fan_list_.Length; j++)
									{
										PlayerData pdat = UserData.GetPlayerDataFromUid(fan_list_[j]);
										pdat.AddPopular(3);
									}
								}
							}
						}
					}
				}
			}
			else if (state_ == 12)
			{
				SubForm.UpdateEffect();
				if (canvas_.CheckKeyPulse(1048576))
				{
					bonus_in_cnt = BONUS_IN_CYCLE[BONUS_IN_CYCLE.Length - 1];
				}
				// The loop finds the stage the counter is in. If that stage's add and subtract
				// values are both zero, the counter jumps to the stage's end, so empty stages are
				// not animated.
				for (int i = 0; i < BONUS_IN_CYCLE.Length; i++)
				{
					if (bonus_in_cnt < BONUS_IN_CYCLE[i])
					{
						if (bonus_in_param[i][0] == 0 && bonus_in_param[i][1] == 0)
						{
							bonus_in_cnt = BONUS_IN_CYCLE[i];
						}
						break;
					}
				}
				bonus_in_cnt++;
				if (bonus_in_cnt >= BONUS_IN_CYCLE[BONUS_IN_CYCLE.Length - 1])
				{
					bonus_in_index++;
					SubForm.AddEffectAnime(AppData.EFID_WIN_GETPANELITEM_EFF, 195, 195, 0, 0);
					// With bonus_in_index starting at zero, this condition holds after the first
					// full cycle. The income is then applied once.
					if (bonus_in_index >= 1)
					{
						ChangeState(STATE_BONUS_INCOME2);
						select_ = 0;
						for (int i = 0; i < bonus_in_param.Length; i++)
						{
							// Rows 0 to 2 go to money type 0, row 3 to type 2, row 4 to type 3 and
							// any later row to type 5. Each row adds its first value and subtracts
							// its second.
							if (i == 0 || i == 1 || i == 2)
							{
								apdat_.AddMoney(bonus_in_param[i][0], 0);
								apdat_.SubMoney(bonus_in_param[i][1], 0);
							}
							else if (i == 3)
							{
								apdat_.AddMoney(bonus_in_param[i][0], 2);
								apdat_.SubMoney(bonus_in_param[i][1], 2);
							}
							else if (i == 4)
							{
								apdat_.AddMoney(bonus_in_param[i][0], 3);
								apdat_.SubMoney(bonus_in_param[i][1], 3);
							}
							else
							{
								apdat_.AddMoney(bonus_in_param[i][0], 5);
								apdat_.SubMoney(bonus_in_param[i][1], 5);
							}
						}
					}
				}
			}
			else if (state_ == STATE_BONUS_INCOME2)
			{
				SubForm.UpdateEffect();
				apdat_.resCom_.seb[63].Frame();
				if (canvas_.CheckKeyRepeat(1048576))
				{
					ChangeState(STATE_BONUS_MATCH_ELSE);
					int membersJoinMatch = udat_.GetMatchInfoJoin();
					// Only a match with join kind 0 goes through the match-else state. Other
					// matches go directly to state 3.
					if (membersJoinMatch == 0)
					{
						ChangeState(STATE_BONUS_MATCH_ELSE);
					}
					else
					{
						ChangeState(3);
					}
					SubForm.RemoveEffect();
				}
			}
			else if (state_ == STATE_BONUS_MATCH_ELSE)
			{
				apdat_.resCom_.seb[63].Frame();
				if (canvas_.CheckKeyPulse(1048576))
				{
					ChangeState(3);
					Push(new SubForm(33, 1));
				}
			}
			else if (state_ == STATE_BONUS_NP_LV2)
			{
				// Level-up display runs in three pages of up to five participants. After the last
				// page, the full list can be scrolled.
				pupAnimeCnt_++;
				// Just after the exp phase, a page where no player has a research bonus (all -1)
				// jumps to PUP_ANIME[7], skipping that section.
				if (pupAnimePage_ < 3 && pupAnimeCnt_ == PUP_ANIME[5] + 1)
				{
					bool condi = false;
					for (int i = 0; i < 5; i++)
					{
						if (pupAnimePage_ * 5 + i >= matchJoinList.Size())
						{
							break;
						}
						PlayerData pdat = (PlayerData)matchJoinList.ElementAt(pupAnimePage_ * 5 + i);
						if (pdat.bonus_research[0] != -1)
						{
							condi = true;
							break;
						}
					}
					if (!condi)
					{
						pupAnimeCnt_ = PUP_ANIME[7];
					}
				}
				if (pupAnimePage_ < 3)
				{
					for (int i = 0; i < matchJoinList.Size(); i++)
					{
						PlayerData pdat = (PlayerData)matchJoinList.ElementAt(i);
						if (pdat.temp_anime > 0)
						{
							pdat.temp_anime--;
						}
					}
					if (pupAnimeCnt_ >= PUP_ANIME[4] && pupAnimeCnt_ < PUP_ANIME[5])
					{
						for (int i = 0; i < 5; i++)
						{
							int t = 5 * pupAnimePage_ + i;
							if (t >= matchJoinList.Size())
							{
								break;
							}
							PlayerData pdat = (PlayerData)matchJoinList.ElementAt(t);
							// The gain for this frame is the difference between the scaled values
							// at the previous and current count. temp_exp therefore rises step by
							// step toward temp_addExp, and each level rolled over subtracts that
							// level's requirement. The level is capped at 30.
							int preVal = GameUtil.RateConvert(pupAnimeCnt_ - 1, PUP_ANIME[4], PUP_ANIME[5], 0, pdat.temp_addExp, true);
							int currentVal = GameUtil.RateConvert(pupAnimeCnt_, PUP_ANIME[4], PUP_ANIME[5], 0, pdat.temp_addExp, true);
							int sa = currentVal - preVal;
							pdat.temp_exp += sa;
							int nextLvExp = PlayerData.GetNextLvUpExp(pdat.temp_lv);
							if (pdat.temp_exp > nextLvExp)
							{
								pdat.temp_exp -= nextLvExp;
								pdat.temp_lv = AppData.ClampMax(pdat.temp_lv + 1, 30);
								pdat.temp_lvUp = true;
								pdat.temp_anime = 12;
							}
						}
					}
					// At the end of the exp phase the real AddExp is applied and the temp fields
					// are set to the true exp_ and lv_. Any level change is flagged even if the
					// animation missed it.
					if (pupAnimeCnt_ == PUP_ANIME[5])
					{
						for (int i = 0; i < 5; i++)
						{
							int t = 5 * pupAnimePage_ + i;
							if (t >= matchJoinList.Size())
							{
								break;
							}
							PlayerData pdat = (PlayerData)matchJoinList.ElementAt(t);
							pdat.AddExp(pdat.temp_addExp, false);
							pdat.temp_exp = pdat.exp_;
							if (pdat.temp_lv != pdat.lv_)
							{
								pdat.temp_lvUp = true;
							}
							pdat.temp_lv = pdat.lv_;
						}
					}
				}
				else
				{
					int itemMax = 5;
					// The scroll range is the list size minus 4, at least 0. With 8 players md is
					// 4, so scrollValue_ wraps over 0 to 3, and up from 0 gives 3.
					int md = AppData.ClampMin(matchJoinList.Size() - itemMax + 1, 0);
					if (md > 0)
					{
						if (canvas_.CheckKeyRepeat(131072))
						{
							scrollValue_ = (scrollValue_ - 1 + md) % md;
						}
						if (canvas_.CheckKeyRepeat(524288))
						{
							scrollValue_ = (scrollValue_ + 1) % md;
						}
					}
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					// On the last page a press grants each player's research bonus: kind 2 becomes
					// coins, other kinds become research points, and -1 is skipped.
					if (pupAnimePage_ >= 3)
					{
						for (int i = 0; i < matchJoinList.Size(); i++)
						{
							PlayerData pdat = (PlayerData)matchJoinList.ElementAt(i);
							if (pdat.bonus_research[0] == -1)
							{
								continue;
							}
							if (pdat.bonus_research[0] == 2)
							{
								apdat_.AddCoin(pdat.bonus_research[1], 7, new int[] { });
							}
							else
							{
								udat_.AddResearchPoint(pdat.bonus_research[0], pdat.bonus_research[1]);
							}
						}
						ChangeState(STATE_BONUS_SPONSOR);
					}
					else
					{
						if (pupAnimeCnt_ < PUP_ANIME[1])
						{
							pupAnimeCnt_ = PUP_ANIME[1];
						}
						else if (pupAnimeCnt_ < PUP_ANIME[3])
						{
							pupAnimeCnt_ = PUP_ANIME[3];
						}
						else if (pupAnimeCnt_ < PUP_ANIME[5])
						{
							// One frame short of PUP_ANIME[5], so the next frame's increment lands
							// exactly on it and the exp commit block runs instead of being
							// skipped.
							pupAnimeCnt_ = PUP_ANIME[5] - 1;
						}
						else if (pupAnimeCnt_ < PUP_ANIME[7])
						{
							pupAnimeCnt_ = PUP_ANIME[7];
						}
						// When the counter passes the last milestone, it moves on to the next page
						// and restarts.
						if (pupAnimeCnt_ >= PUP_ANIME[PUP_ANIME.Length - 1])
						{
							pupAnimePage_++;
							pupAnimeCnt_ = 0;
						}
					}
				}
			}
			else if (state_ == STATE_BONUS_SPONSOR)
			{
				// Sponsor slots holding -1 are empty and are skipped in each loop here.
				for (int i = 0; i < udat_.sponsorMain_.Length; i++)
				{
					if (udat_.sponsorMain_[i] == -1)
					{
						continue;
					}
					SponsorData sdat = apdat_.sponsorData_[udat_.sponsorMain_[i]];
					if (sdat.temp_anime > 0)
					{
						sdat.temp_anime--;
					}
				}
				if (stateCnt_ >= SPONSOR_ANIME[0] && stateCnt_ < SPONSOR_ANIME[1])
				{
					for (int i = 0; i < udat_.sponsorMain_.Length; i++)
					{
						if (udat_.sponsorMain_[i] == -1)
						{
							continue;
						}
						SponsorData sdat = apdat_.sponsorData_[udat_.sponsorMain_[i]];
						// Same step-by-step exp animation as the players, using the sponsor's
						// difficulty. Each rollover records the income gain between the old and
						// new level. The level is capped at 10.
						int preVal = GameUtil.RateConvert(stateCnt_ - 1, SPONSOR_ANIME[0], SPONSOR_ANIME[1], 0, sdat.temp_addExp, true);
						int currentVal = GameUtil.RateConvert(stateCnt_, SPONSOR_ANIME[0], SPONSOR_ANIME[1], 0, sdat.temp_addExp, true);
						int sa = currentVal - preVal;
						sdat.temp_exp += sa;
						int nextLvExp = SponsorData.GetNextLvUpExp(sdat.temp_lv, sdat.lvUpDifficult_);
						if (sdat.temp_exp > nextLvExp)
						{
							int preIncome = sdat.GetIncome(sdat.temp_lv);
							sdat.temp_exp -= nextLvExp;
							sdat.temp_lv = AppData.ClampMax(sdat.temp_lv + 1, 10);
							sdat.temp_lvUp = true;
							int nextIncome = sdat.GetIncome(sdat.temp_lv);
							sdat.temp_upIncome = nextIncome - preIncome;
							sdat.temp_anime = 12;
						}
					}
				}
				// The real exp is committed when stateCnt_ reaches SPONSOR_ANIME[1]. The income
				// gain is worked out from the animated level to the true one.
				if (stateCnt_ == SPONSOR_ANIME[1])
				{
					for (int i = 0; i < udat_.sponsorMain_.Length; i++)
					{
						if (udat_.sponsorMain_[i] == -1)
						{
							continue;
						}
						SponsorData sdat = apdat_.sponsorData_[udat_.sponsorMain_[i]];
						int preIncome = sdat.GetIncome(sdat.temp_lv);
						sdat.AddExp(sdat.temp_addExp, false);
						sdat.temp_exp = sdat.exp_;
						if (sdat.temp_lv != sdat.lv_)
						{
							sdat.temp_lvUp = true;
							int nextIncome = sdat.GetIncome(sdat.lv_);
							sdat.temp_upIncome = nextIncome - preIncome;
						}
						sdat.temp_lv = sdat.lv_;
					}
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					if (stateCnt_ < SPONSOR_ANIME[0])
					{
						stateCnt_ = SPONSOR_ANIME[0];
					}
					else if (stateCnt_ < SPONSOR_ANIME[1])
					{
						// Set one short because stateCnt_ is increased at the top of the next
						// frame, so it reaches SPONSOR_ANIME[1] and the commit still runs.
						stateCnt_ = SPONSOR_ANIME[1] - 1;
					}
					else if (stateCnt_ < SPONSOR_ANIME[2])
					{
						stateCnt_ = SPONSOR_ANIME[2];
					}
					else
					{
						ChangeState(12);
					}
				}
			}
			return false;
		}

		public void ChangeEditMode(int next_mode)
		{
			editCursorMode = next_mode;
		}

		/// <summary>
		/// Each frame moves the ball, then each team in array order, then runs game-manager
		/// collision and the game manager's update.
		/// </summary>
		public bool Update_main()
		{
			udat_.ball_.Update();
			for (int i = 0; i < udat_.teams_.Length; i++)
			{
				udat_.teams_[i].Update();
			}
			udat_.gm_.Collision();
			udat_.gm_.Update();
			return false;
		}

		/// <summary>
		/// Draws team names while in play, then both scores around the centre of the screen with a
		/// frame image behind each.
		/// </summary>
		public void UpdateOffscreenTopBar(Graphics g, bool all_update)
		{
			Font f = g.GetFont(null);
			InitOffscreen(g);
			if (state_ == 0)
			{
				TeamData left_tdat = apdat_.tData_[udat_.gm_.teamId_[0]];
				TeamData right_tdat = apdat_.tData_[udat_.gm_.teamId_[1]];
				int tbx = 57;
				int tby = 4;
				if (state_ == 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
					tbx = GetDrawTBAROff(2);
					g.DrawString(left_tdat.name_, tbx, tby, 2);
					tbx = GetDrawTBAROff(6);
					g.DrawString(right_tdat.name_, tbx, tby, 2);
				}
			}
			int fx;
			int fy;
			fx = fy = 0;
			int score0 = udat_.gm_.score_[0];
			int score1 = udat_.gm_.score_[1];
			// In these two game-manager states, the bar shows pkb_[1] and pkb_[2] instead of the
			// goal scores.
			if (udat_.gm_.state_ == STATE_BONUS_MATCH_ELSE || udat_.gm_.state_ == STATE_BONUS_LEAGUE)
			{
				score0 = udat_.gm_.pkb_[1];
				score1 = udat_.gm_.pkb_[2];
			}
			fx = view_.GetGameWidth() / 2 - STATE_BONUS_INCOME2;
			fy = 4;
			g.DrawImage(apdat_.resCom_.img[32], view_.GetGameWidth() / 2 - 21, 3, 99, 3, 17, 16);
			// The left score uses number set 31 when it leads and 30 otherwise. The right score
			// always uses set 30.
			if (score0 > score1)
			{
				apdat_.DrawNumImage(g, 31, score0, fx, fy, 0, 2);
			}
			else
			{
				apdat_.DrawNumImage(g, 30, score0, fx, fy, 0, 2);
			}
			fx = view_.GetGameWidth() / 2 + STATE_BONUS_INCOME2;
			fy = 4;
			g.DrawImage(apdat_.resCom_.img[32], view_.GetGameWidth() / 2 + 4, 3, 124, 3, 17, 16);
			apdat_.DrawNumImage(g, 30, score1, fx, fy, 0, 2);
		}

		public void UpdateOffscreen()
		{
		}

		/// <summary>
		/// Sets the full-redraw flag and refreshes static rendering. State 3 calls it before
		/// drawing every form.
		/// </summary>
		public void SetAllDraw()
		{
			flg_allDraw = true;
			update_staticRender();
		}

		/// <summary>
		/// The view size is recomputed from the game size each draw, before the scale check and
		/// drawing.
		/// </summary>
		public override void Draw(Graphics g)
		{
			VIEW_W = view_.GetGameWidth() - VIEW_X;
			VIEW_H = view_.GetGameHeight() - VIEW_Y;
			// Scale is held between the minimum and the maximum plus pinch padding. SetScale is
			// called only when the clamp changed the value.
			int pinch_scale = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
			if (pinch_scale != scale_)
			{
				SetScale(pinch_scale);
			}
			try
			{
				_draw(g);
			}
			catch (System.Exception e)
			{
				throw e;
			}
		}
	}
}
