/*
 * Handles one frame of input and animation for SubForm screen types 96 through 109, and passes
 * every other type to Update3_2. Each branch reads keys from canvas_ and advances or skips the
 * form's frame_, page_, select_ and scrollValue_ fields. It then either closes the form with Pop
 * or opens a child form with Push. Type 100 is a world map view with a queued camera script and a
 * withdrawal dialog. Type 101 lists leagues and opens a type 100 form for the chosen one,
 * sometimes only after a connection thread finishes. The remaining types are result screens timed
 * by animation tables such as YE_SVISOR_ANIME.
 */
using System;
using java;
using java.lang;
using java.util;
using game;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Branches that fall through end at the final return true. Others return the result of
		/// Pop, Push or Update3_2, or return false on some type 100 and 101 paths.
		/// </summary>
		private bool Update3_1()
		{
			// Types 96 and 97 run effects and let udat_.Update_kt decide when the sequence ends;
			// when it returns true, PlayBgm(0) is called and the form closes.
			if (this.type_ == 96 || this.type_ == 97)
			{
				UpdateEffect();
				if (udat_.Update_kt(this.type_))
				{
					apdat_.PlayBgm(0);
					this.Pop();
				}
				return true;
			}
			else if (this.type_ == 98)
			{
				// Type 98 plays jingle 18 once, on frame 1. A press of key 1048576 before frame 60
				// jumps frame_ to 60, and a press at frame 60 or later closes the form. Unlike the
				// similar type 108, this branch does not accept the debug key 64.
				if (this.frame_ == 1)
				{
					apdat_.PlayJingle(18);
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					if (this.frame_ < 60)
					{
						this.frame_ = 60;
						return true;
					}
					return this.Pop();
				}
			}
			else
			{
				if (this.type_ == 99)
				{
					// Type 99 shows the lists in arys as pages. Keys 65536 and 262144 step page_
					// back and forward with wraparound; with 3 pages, stepping back from page 0
					// gives (0-1+3)%3 = 2.
					int oldPage = this.page_;
					if (canvas_.CheckKeyRepeat(65536))
					{
						this.page_ = (this.page_ - 1 + this.arys.Length) % this.arys.Length;
					}
					if (canvas_.CheckKeyRepeat(262144))
					{
						this.page_ = (this.page_ + 1) % this.arys.Length;
					}
					// A page change resets the cursor and scroll, so neither can point past the
					// end of a shorter list.
					if (oldPage != this.page_)
					{
						this.select_ = 0;
						this.scrollValue_ = 0;
					}
					// An empty page still counts as one row, so the modulo below never divides by
					// zero and the cursor stays at 0.
					int count = System.Math.Max(this.arys[this.page_].Size(), 1);
					if (canvas_.CheckKeyRepeat(131072))
					{
						this.select_ = (this.select_ - 1 + count) % count;
					}
					if (canvas_.CheckKeyRepeat(524288))
					{
						this.select_ = (this.select_ + 1) % count;
					}
					// The scroll keeps the cursor inside a six-row window. With select_ 8 and
					// scrollValue_ 0, the test 0+6 <= 8 holds, so scrollValue_ becomes 3 and rows
					// 3 to 8 are visible. Moving the cursor up to 2 then pulls scrollValue_ down
					// to 2.
					int visibleRows = 6;
					if (this.scrollValue_ > this.select_)
					{
						this.scrollValue_ = this.select_;
					}
					if (this.scrollValue_ + visibleRows <= this.select_)
					{
						this.scrollValue_ = this.select_ - visibleRows + 1;
					}
					// When Config.DEBUG_CMD is set, holding key 64 counts like a press of key
					// 1048576; the same test recurs below. In this branch that key and soft label
					// 2 both only close the list.
					if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
					{
						this.Pop();
					}
					else if (apdat_.IsPushSoftLabel(2))
					{
						this.Pop();
					}
				}
				else
				{
					if (this.type_ == 100)
					{
						// For leagues with id 8 or 9, event 259 runs on the first update where
						// CheckAlreadyEvent reports it has not run yet.
						if (this.leagueData_.id_ == 8 || this.leagueData_.id_ == 9)
						{
							if (!apdat_.CheckAlreadyEvent(259))
							{
								apdat_.ExecEvent(259, null, null);
							}
						}
						UpdateEffect();
						// While script_ holds commands, the map only plays them and skips all
						// other input. Each command is an int array: a kind (0 goes to
						// Update_wmCameraMove, 1 to Update_wmDiscoverWm), then a map id and object
						// index used to look up its WorldMapData entry.
						if (this.script_.Size() > 0)
						{
							// Holding key 1048576 runs four script steps per update instead of
							// one, and wmParam_[1] counts the steps.
							int steps = 1;
							if (canvas_.CheckKeyState(1048576))
							{
								steps = 4;
							}
							for (int i = 0; i < steps; i++)
							{
								this.wmParam_[1]++;
								// A command is removed once its update returns true, and the next
								// command starts in the same step. A command still in progress, or
								// of any other kind, ends the step with break and is retried
								// later. If no entry matches, worldMapData stays null when passed
								// on.
								while (this.script_.Size() > 0)
								{
									int[] command = (int[])this.script_.ElementAt(0);
									int commandType = command[0];
									data.WorldMapData worldMapData = null;
									for (int j = 0; j < apdat_.worldMapData_.Length; j++)
									{
										data.WorldMapData candidate = apdat_.worldMapData_[j];
										if (candidate.mapId_ == command[1] && candidate.objectIndex_ == command[2])
										{
											worldMapData = candidate;
											break;
										}
									}
									if (commandType == 0)
									{
										if (this.Update_wmCameraMove(worldMapData))
										{
											this.script_.RemoveElementAt(0);
											continue;
										}
									}
									else if (commandType == 1 && this.Update_wmDiscoverWm(worldMapData))
									{
										this.script_.RemoveElementAt(0);
										continue;
									}
									break;
								}
							}
							// Once the queue is empty, KeyUp is called for the key that sped up
							// the script. The branch returns before any of the menu input below is
							// read.
							if (this.script_.Size() == 0)
							{
								canvas_.KeyUp(1048576);
							}
							return true;
						}
						// wmParam_[0] is forced to mode 0; if it held another mode, the step
						// counter wmParam_[1] restarts at 0.
						this.wmParam_[1]++;
						int oldMode = this.wmParam_[0];
						this.wmParam_[0] = 0;
						if (oldMode != this.wmParam_[0])
						{
							this.wmParam_[1] = 0;
						}
						// dialog_ is the withdrawal dialog pushed by soft label 19 below, and its
						// result is read on a later update of this form. A result_ of 0, the first
						// of its two tab-separated choices, withdraws; any other result just
						// discards the dialog.
						if (this.dialog_ != null)
						{
							if (this.dialog_.result_ == 0)
							{
								this.dialog_ = null;
								// When GetMatchInfoJoin returns 0, the score is reset and
								// SetGetTrophy(1) is called on the selected league before the join
								// state is set to 2. Event 232 and a -10 fan parameter change
								// follow in either case. The camera then returns to the main base
								// position and a type 114 form opens.
								int joinState = udat_.GetMatchInfoJoin();
								if (joinState == 0)
								{
									udat_.League_resetScore();
									data.LeagueData joinedLeague = apdat_.leagueData_[udat_.selectLeagueId_];
									joinedLeague.SetGetTrophy(1);
								}
								udat_.SetMatchInfoJoin(2);
								apdat_.camera.ChangeMode(0);
								apdat_.camera.SetMapMainBasePos();
								apdat_.ExecEvent(232, null, null);
								data.FanActData.AddFanParam(-10, 0);
								this.Push(new SubForm(114));
								return false;
							}
							this.dialog_ = null;
						}
						// Page 0 keeps the camera moving: Camera.old_pos takes the current
						// position before Update_pos runs, and the clouds are updated.
						if (this.page_ == 0)
						{
							Camera.old_pos.Set(Camera.pos);
							apdat_.camera.Update_pos();
							apdat_.map_.Update_cloud();
						}
						if (this.page_ == 1)
						{
							// Page 1 offers a two-item choice only on quest maps, where select_
							// toggles between 0 and 1 in either direction; for example (1+1+2)%2 =
							// 0. On other maps select_ is pinned to 0.
							data.WorldMapData currentMap = apdat_.map_.GetWorldMapData(this.leagueData_.id_, Camera.camera_address[0], Camera.camera_address[1]);
							if (currentMap.IsQuestData())
							{
								if (canvas_.CheckKeyRepeat(131072))
								{
									this.select_ = (this.select_ - 1 + 2) % 2;
								}
								if (canvas_.CheckKeyRepeat(524288))
								{
									this.select_ = (this.select_ + 1 + 2) % 2;
								}
							}
							else
							{
								this.select_ = 0;
							}
						}
						// With no press of key 1048576 or the debug key, soft label 2 moves from
						// page 1 back to page 0 and closes the map only from page 0. Soft label 19
						// opens the withdrawal dialog.
						bool closeMap = false;
						if (!canvas_.CheckKeyPulse(1048576) && (!bririlin.common.cfg.Config.DEBUG_CMD || !canvas_.CheckKeyState(64)))
						{
							if (apdat_.IsPushSoftLabel(2))
							{
								if (this.page_ == 1)
								{
									this.page_ = 0;
								}
								else
								{
									closeMap = true;
								}
							}
							else if (apdat_.IsPushSoftLabel(19))
							{
								this.dialog_ = MakeDialog("参加中の大会を棄権します", "はい\tいいえ", 1);
								return this.Push(this.dialog_);
							}
						}
						else
						{
							// A press acts on the map cell at Camera.camera_address. It is ignored
							// for a missing cell, state_ 0 or netBattleState_ 0. With
							// netBattleState_ 1, connection thread 3 starts unless the cell's
							// friend data is still updating. Any other value opens a type 70 quest
							// form or a type 34 league form, each given the league at the cell's
							// mapId_.
							data.WorldMapData selectedMap = apdat_.map_.GetWorldMapData(this.leagueData_.id_, Camera.camera_address[0], Camera.camera_address[1]);
							if (selectedMap == null || selectedMap.state_ == 0)
							{
								return false;
							}
							if (selectedMap.netBattleState_ == 0)
							{
								return false;
							}
							if (selectedMap.netBattleState_ == 1)
							{
								if (selectedMap.isFriendDataUpdate_)
								{
									return false;
								}
								this.wmData_ = selectedMap;
								this.SetConnThread(3);
								return false;
							}
							else
							{
								data.LeagueData leagueData = apdat_.leagueData_[selectedMap.mapId_];
								if (selectedMap.IsQuestData())
								{
									data.QuestMatchData questMatchData = apdat_.qmData_[selectedMap.questData_];
									SubForm questForm = new SubForm(70);
									questForm.leagueData_ = leagueData;
									questForm.qmData_ = questMatchData;
									questForm.wmData_ = selectedMap;
									this.Push(questForm);
								}
								else if (selectedMap.IsLeagueData())
								{
									SubForm leagueForm = new SubForm(34);
									leagueForm.leagueData_ = leagueData;
									leagueForm.wmData_ = selectedMap;
									this.Push(leagueForm);
								}
							}
						}
						// Closing resets the camera and clears the new_ and isRevenge_ flags on
						// every world map entry of this league before popping.
						if (closeMap)
						{
							apdat_.camera.ChangeMode(0);
							apdat_.camera.SetMapMainBasePos();
							for (int k = 0; k < apdat_.worldMapData_.Length; k++)
							{
								data.WorldMapData mapData = apdat_.worldMapData_[k];
								if (mapData.mapId_ == this.leagueData_.id_)
								{
									mapData.new_ = false;
									mapData.isRevenge_ = false;
								}
							}
							return this.Pop();
						}
					}
					else if (this.type_ == 101)
					{
						// Type 101 lays out the leagues in ary1 as a grid: five columns when
						// udat_.ChEventFlg(4096) is true (wideLayout), four columns otherwise.
						bool wideLayout = udat_.ChEventFlg(4096);
						// subForm_ is set when a map form is pushed from the waiting path below;
						// the next update of this form calls Init again and clears it.
						if (this.subForm_ != null)
						{
							this.Init();
							this.subForm_ = null;
						}
						// page2_ 1 means connection thread 0, started for league id 9 below, is
						// pending, and the list waits while connThread_ is non-null.
						if (this.page2_ == 1)
						{
							if (SubForm.connThread_ != null)
							{
								return false;
							}
							int leagueIndex = this.select_;
							// With ten or more leagues, select_ is mapped to an ary1 index: 0 to 3
							// stay the same, 4 becomes 8, 5 to 8 become 4 to 7, and 9 stays 9. For
							// example, select_ 6 reads ary1 element 5.
							if (this.ary1.Size() >= 10)
							{
								if (this.select_ == 0)
								{
									leagueIndex = 0;
								}
								else if (this.select_ == 1)
								{
									leagueIndex = 1;
								}
								else if (this.select_ == 2)
								{
									leagueIndex = 2;
								}
								else if (this.select_ == 3)
								{
									leagueIndex = 3;
								}
								else if (this.select_ == 4)
								{
									leagueIndex = 8;
								}
								else if (this.select_ == 5)
								{
									leagueIndex = 4;
								}
								else if (this.select_ == 6)
								{
									leagueIndex = 5;
								}
								else if (this.select_ == 7)
								{
									leagueIndex = 6;
								}
								else if (this.select_ == 8)
								{
									leagueIndex = 7;
								}
								else if (this.select_ == 9)
								{
									leagueIndex = 9;
								}
							}
							data.LeagueData selectedLeague = (data.LeagueData)this.ary1.ElementAt(leagueIndex);
							// League id 9 opens only if some world map entry with mapId_ 9 has a
							// nonzero netBattleState_. Otherwise an error dialog is shown and
							// page2_ returns to 0, which ends the wait.
							if (selectedLeague.id_ == 9)
							{
								bool battleReady = false;
								for (int l = 0; l < apdat_.worldMapData_.Length; l++)
								{
									data.WorldMapData mapData = apdat_.worldMapData_[l];
									if (mapData.mapId_ == 9)
									{
										if (mapData.netBattleState_ != 0)
										{
											battleReady = true;
											break;
										}
									}
								}
								if (!battleReady)
								{
									this.Push(MakeDialog("通信できませんでした。<br>時間をおいて挑戦して下さい。"));
									this.page2_ = 0;
									return false;
								}
							}
							this.subForm_ = new SubForm(100);
							this.subForm_.leagueData_ = selectedLeague;
							this.Push(this.subForm_);
							this.page2_ = 0;
						}
						// Withdrawal works as in the map view, except that the list pops itself
						// instead of resetting the camera and opening a type 114 form.
						if (this.dialog_ != null)
						{
							if (this.dialog_.result_ == 0)
							{
								this.dialog_ = null;
								int matchInfoJoin = udat_.GetMatchInfoJoin();
								if (matchInfoJoin == 0)
								{
									udat_.League_resetScore();
									data.LeagueData joinedLeague = apdat_.leagueData_[udat_.selectLeagueId_];
									joinedLeague.SetGetTrophy(1);
								}
								udat_.SetMatchInfoJoin(2);
								apdat_.ExecEvent(232, null, null);
								data.FanActData.AddFanParam(-10, 0);
								return this.Pop();
							}
							this.dialog_ = null;
						}
						// In wideLayout, the up and down keys move by a full row of five with
						// wraparound over count, and left and right wrap within the row. page_
						// decides which four of the five columns are usable: page 0 excludes
						// column 4 and page 1 excludes column 0. Reaching column 4 sets page_ 1,
						// and reaching column 0 sets page_ 0.
						if (wideLayout)
						{
							int oldSelect = this.select_;
							int oldPage = this.page_;
							int count = this.ary1.Size();
							if (canvas_.CheckKeyRepeat(131072))
							{
								this.select_ = (this.select_ - 5 + count) % count;
							}
							if (canvas_.CheckKeyRepeat(524288))
							{
								this.select_ = (this.select_ + 5) % count;
							}
							if (canvas_.CheckKeyRepeat(262144))
							{
								if (this.select_ % 5 == 4)
								{
									this.select_ = this.select_ / 5 * 5;
								}
								else
								{
									this.select_++;
								}
								if (this.select_ % 5 == 0)
								{
									this.page_ = 0;
								}
								if (this.select_ % 5 == 4)
								{
									this.page_ = 1;
								}
							}
							if (canvas_.CheckKeyRepeat(65536))
							{
								if (this.select_ % 5 == 0)
								{
									this.select_ = this.select_ / 5 * 5 + 4;
								}
								else
								{
									this.select_--;
								}
								if (this.select_ % 5 == 0)
								{
									this.page_ = 0;
								}
								if (this.select_ % 5 == 4)
								{
									this.page_ = 1;
								}
							}
							// Any change of cursor or page redraws all forms through formMan_.
							if (oldSelect != this.select_ || oldPage != this.page_)
							{
								formMan_.DrawAllForms();
							}
							// A cursor left on the excluded column is moved one step back inside
							// the usable columns; on page 0, select_ 9 becomes 8.
							if (this.page_ == 0)
							{
								if (this.select_ % 5 == 4)
								{
									this.select_--;
								}
							}
							else if (this.page_ == 1 && this.select_ % 5 == 0)
							{
								this.select_++;
							}
						}
						else
						{
							// The narrow layout is a four-column grid with the same wrap rules;
							// for example, moving right from select_ 7 (column 3) returns to 4.
							int count = this.ary1.Size();
							if (canvas_.CheckKeyRepeat(131072))
							{
								this.select_ = (this.select_ - 4 + count) % count;
							}
							if (canvas_.CheckKeyRepeat(524288))
							{
								this.select_ = (this.select_ + 4) % count;
							}
							if (canvas_.CheckKeyRepeat(262144))
							{
								if (this.select_ % 4 == 3)
								{
									this.select_ = this.select_ / 4 * 4;
								}
								else
								{
									this.select_++;
								}
							}
							if (canvas_.CheckKeyRepeat(65536))
							{
								if (this.select_ % 4 == 0)
								{
									this.select_ = this.select_ / 4 * 4 + 3;
								}
								else
								{
									this.select_--;
								}
							}
						}
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							// wideLayout uses the same select_-to-index mapping as the page2_ path
							// above, but here the test is the layout flag rather than the list
							// size.
							int leagueIndex = this.select_;
							if (wideLayout)
							{
								if (this.select_ == 0)
								{
									leagueIndex = 0;
								}
								else if (this.select_ == 1)
								{
									leagueIndex = 1;
								}
								else if (this.select_ == 2)
								{
									leagueIndex = 2;
								}
								else if (this.select_ == 3)
								{
									leagueIndex = 3;
								}
								else if (this.select_ == 4)
								{
									leagueIndex = 8;
								}
								else if (this.select_ == 5)
								{
									leagueIndex = 4;
								}
								else if (this.select_ == 6)
								{
									leagueIndex = 5;
								}
								else if (this.select_ == 7)
								{
									leagueIndex = 6;
								}
								else if (this.select_ == 8)
								{
									leagueIndex = 7;
								}
								else if (this.select_ == 9)
								{
									leagueIndex = 9;
								}
							}
							data.LeagueData league = (data.LeagueData)this.ary1.ElementAt(leagueIndex);
							// Nothing opens for a league whose arys entry is empty. For ids 8 and
							// 9, the friend form is pushed instead when FriendData has no friend
							// id yet and GameDefines.ISForShenHe is false.
							if (this.arys[leagueIndex].Size() > 0)
							{
								if (league.id_ == 8 || league.id_ == 9)
								{
									if (!friend.FriendData.GetInstance().AlreadyGetFriendId() && !GameDefines.ISForShenHe)
									{
										FriendForm currentForm = friend.FriendData.GetInstance().GetCurrentForm();
										return this.Push(currentForm);
									}
								}
								// League id 9 starts connection thread 0 and sets page2_, so its
								// map form opens from the waiting path above once the thread is
								// gone. Other leagues open a type 100 map form at once.
								if (league.id_ == 9)
								{
									this.page2_ = 1;
									this.SetConnThread(0);
								}
								else
								{
									SubForm mapForm = new SubForm(100);
									mapForm.leagueData_ = league;
									this.Push(mapForm);
								}
							}
						}
						else if (apdat_.IsPushSoftLabel(2))
						{
							this.Pop();
						}
						else if (apdat_.IsPushSoftLabel(19))
						{
							this.dialog_ = MakeDialog("参加中の大会を棄権します", "はい\tいいえ", 1);
							return this.Push(this.dialog_);
						}
					}
					else if (this.type_ == 102)
					{
						// Type 102 scrolls the win bonus list of wmData_ with five rows visible.
						// scrollMax counts the possible start positions, so 7 entries give 3
						// positions (0 to 2), which wrap. With four or fewer entries scrollMax is
						// not positive and scrolling is skipped.
						data.WorldMapData mapData = this.wmData_;
						int scrollMax = mapData.winBonus_type_.Length - 5 + 1;
						if (scrollMax > 0)
						{
							if (canvas_.CheckKeyRepeat(131072))
							{
								this.scrollValue_ = (this.scrollValue_ - 1 + scrollMax) % scrollMax;
							}
							if (canvas_.CheckKeyRepeat(524288))
							{
								this.scrollValue_ = (this.scrollValue_ + 1) % scrollMax;
							}
						}
						if (canvas_.CheckKeyPulse(1048576))
						{
							return this.Pop();
						}
						if (apdat_.IsPushSoftLabel(2))
						{
							return this.Pop();
						}
					}
					else if (this.type_ == 103)
					{
						// Type 103, like type 107 below with 20, takes two presses: a press before
						// frame 10 jumps to frame 10, and a later press closes the form.
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							if (this.frame_ < 10)
							{
								this.frame_ = 10;
							}
							else
							{
								this.Pop();
							}
						}
					}
					else if (this.type_ == 104)
					{
						// Type 104 sets spotLightPos_ from the YE_WMMVP_ANIME key frames. Index 2
						// holds a mode of 0, 1 or 2, and indexes 0 and 1 hold a position.
						if (this.frame_ < SubForm.YE_WMMVP_ANIME[0])
						{
							this.spotLightPos_[2] = 0f;
						}
						else if (this.frame_ == SubForm.YE_WMMVP_ANIME[0])
						{
							this.spotLightPos_[2] = 1f;
						}
						else if (this.frame_ < SubForm.YE_WMMVP_ANIME[1])
						{
							// Between LIGHT_TIME[0] and LIGHT_TIME[1] after the first key frame,
							// the elapsed time is converted onto 0 to 360 degrees. Its sine is
							// converted onto x from 156 (sine -1) to 84 (sine 1), so x starts at
							// 120 and swings out and back.
							int elapsed = this.frame_ - SubForm.YE_WMMVP_ANIME[0];
							if (elapsed < SubForm.LIGHT_TIME[0])
							{
								this.spotLightPos_[2] = 1f;
							}
							else if (elapsed < SubForm.LIGHT_TIME[1])
							{
								this.spotLightPos_[2] = 2f;
								int degree = GameUtil.RateConvert(elapsed - SubForm.LIGHT_TIME[0], 0, SubForm.LIGHT_TIME[1] - SubForm.LIGHT_TIME[0], 0, 360, true);
								float swing = (float)JMath.Sin(JMath.ToRadians(degree));
								this.spotLightPos_[0] = GameUtil.RateConvert(swing, -1f, 1f, 156f, 84f, true);
								this.spotLightPos_[1] = 119f;
							}
							else
							{
								this.spotLightPos_[2] = 1f;
							}
						}
						else if (this.frame_ == SubForm.YE_WMMVP_ANIME[1])
						{
							this.spotLightPos_[2] = 2f;
							// At the second key frame, x is placed on column value1_ at 94 + 26 *
							// value1_; for example, value1_ 2 gives 146.
							this.spotLightPos_[0] = 94 + 26 * this.value1_;
							this.spotLightPos_[1] = 119f;
						}
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							// A press closes only after the last key frame. If the team at
							// ary1[value1_] has id_ 0, SetPopularGet(0) is called on playerData_
							// first.
							if (this.frame_ >= SubForm.YE_WMMVP_ANIME[SubForm.YE_WMMVP_ANIME.Length - 1])
							{
								data.TeamData winnerTeam = (data.TeamData)this.ary1.ElementAt(this.value1_);
								if (winnerTeam.id_ == 0)
								{
									this.playerData_.SetPopularGet(0);
								}
								return this.Pop();
							}
						}
					}
					else if (this.type_ == 105)
					{
						UpdateEffect();
						// On page 0 of type 105, holding key 1048576 adds one extra frame per
						// update. The extra step stops five frames before the last BE_ALL_TIME
						// entry, so the exact-frame test below is not skipped over.
						if (this.page_ == 0 && this.frame_ < SubForm.BE_ALL_TIME[SubForm.BE_ALL_TIME.Length - 1] - 5 && canvas_.CheckKeyState(1048576))
						{
							this.frame_++;
						}
						// Reaching the last entry switches to page 1, restarts frame_, and queues
						// one effect for each player in ary2. Each effect is placed by that
						// player's row in ary1 and delayed 8 frames per entry; the second entry at
						// ary1 index 3 sits at y 46+75 = 121 with delay 8.
						if (this.page_ == 0 && this.frame_ == SubForm.BE_ALL_TIME[SubForm.BE_ALL_TIME.Length - 1])
						{
							this.page_ = 1;
							this.frame_ = 0;
							for (int m = 0; m < this.ary2.Size(); m++)
							{
								data.PlayerData playerData = (data.PlayerData)this.ary2.ElementAt(m);
								int imageIndex = this.ary1.IndexOf(playerData);
								int posX = 31;
								int posY = 46 + 25 * imageIndex;
								int limitTime = m * 8;
								AddEffectAnime(main.AppData.EFID_WIN_KIRAN_EFF, posX, posY, limitTime, 0);
							}
						}
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							// A press during page 0 is used up without any effect.
							if (this.page_ == 0)
							{
								return true;
							}
							if (this.page_ == 1)
							{
								// On page 1, a press closes only after every queued effect has had
								// time to play: (entries-1)*8 + 22 frames, which is 38 for three
								// entries. Closing calls SetPopularGet(3) on each best-eleven
								// player in ary1 and runs event 241 once.
								int waitFrames = (this.ary2.Size() - 1) * 8 + 12 + 10;
								if (this.frame_ >= waitFrames)
								{
									for (int n = 0; n < this.ary1.Size(); n++)
									{
										data.PlayerData player = (data.PlayerData)this.ary1.ElementAt(n);
										if (player.IsBestEleven())
										{
											player.SetPopularGet(3);
											if (!apdat_.CheckAlreadyEvent(241))
											{
												apdat_.ExecEvent(241, null, null);
											}
										}
									}
									this.Pop();
								}
							}
						}
					}
					else if (this.type_ == 106)
					{
						UpdateEffect();
						// In type 106, row 0 of valueArys is the supervisor and the later rows are
						// scouts. In each row, [0] is the level, [1] the exp, [2] a countdown
						// lowered toward 0 on each update, [3] a level-up flag and [4] the exp to
						// add.
						for (int row = 0; row < this.valueArys.Length; row++)
						{
							if (this.valueArys[row][2] > 0)
							{
								this.valueArys[row][2]--;
							}
						}
						// Between key frames 11 and 12, each row gains the difference between the
						// cumulative amounts converted for this frame and for the previous one, so
						// the gains add up to a cumulative total rather than a pile of per-frame
						// roundings. Exp beyond the next-level threshold carries over. The level
						// rises, capped at 9 for the supervisor and 10 for scouts, and the
						// countdown is set to 12.
						if (this.frame_ >= SubForm.YE_SVISOR_ANIME[11] && this.frame_ < SubForm.YE_SVISOR_ANIME[12])
						{
							for (int entry = 0; entry < this.valueArys.Length; entry++)
							{
								int prevExp = GameUtil.RateConvert(this.frame_ - 1, SubForm.YE_SVISOR_ANIME[11], SubForm.YE_SVISOR_ANIME[12], 0, this.valueArys[entry][4], true);
								int curExp = GameUtil.RateConvert(this.frame_, SubForm.YE_SVISOR_ANIME[11], SubForm.YE_SVISOR_ANIME[12], 0, this.valueArys[entry][4], true);
								int gain = curExp - prevExp;
								this.valueArys[entry][1] += gain;
								int nextExp = 0;
								int maxLv = 0;
								if (entry == 0)
								{
									nextExp = data.SupervisorData.GetNextLvUpExp(this.valueArys[entry][0]);
									maxLv = 9;
								}
								else
								{
									nextExp = UserData.GetScoutNextLvUpExp(this.valueArys[entry][0]);
									maxLv = 10;
								}
								if (this.valueArys[entry][1] > nextExp)
								{
									this.valueArys[entry][1] = this.valueArys[entry][1] - nextExp;
									this.valueArys[entry][0] = main.AppData.ClampMax(this.valueArys[entry][0] + 1, maxLv);
									this.valueArys[entry][3] = 1;
									this.valueArys[entry][2] = 12;
								}
							}
						}
						// At key frame 12, the real exp is applied through AddExp and AddScoutExp,
						// and the stored values overwrite the animated ones, which also covers any
						// part of the count-up that was skipped. Row 1 maps to scout index 3, row
						// 2 to 2, and so on (3 - (slot - 1)).
						if (this.frame_ == SubForm.YE_SVISOR_ANIME[12])
						{
							for (int slot = 0; slot < this.valueArys.Length; slot++)
							{
								if (slot == 0)
								{
									data.SupervisorData supervisorData = apdat_.svisorData_[udat_.selectSupervisorId_];
									supervisorData.AddExp(this.valueArys[slot][4], false);
									this.valueArys[slot][1] = supervisorData.exp_;
									if (this.valueArys[slot][0] != supervisorData.lv_)
									{
										this.valueArys[slot][3] = 1;
									}
									this.valueArys[slot][0] = supervisorData.lv_;
								}
								else
								{
									int scoutIndex = 3 - (slot - 1);
									udat_.AddScoutExp(scoutIndex, this.valueArys[slot][4], false);
									this.valueArys[slot][1] = udat_.scoutLvExp_[scoutIndex];
									if (this.valueArys[slot][0] != udat_.scoutLv_[scoutIndex])
									{
										this.valueArys[slot][3] = 1;
									}
									this.valueArys[slot][0] = udat_.scoutLv_[scoutIndex];
								}
							}
						}
						// Effect EFID_WIN_GETPANELITEM_EFF is queued once, at key frame 7, at
						// (146, 126).
						if (this.frame_ == SubForm.YE_SVISOR_ANIME[7])
						{
							int posX2 = 146;
							int posY2 = 126;
							AddEffectAnime(main.AppData.EFID_WIN_GETPANELITEM_EFF, posX2, posY2, 0, 0);
						}
						// Each press jumps frame_ to one frame before the next of key frames 0, 2,
						// 4, 6, 7, 9, 11, 12 and 13, not onto it, which leaves the exact-frame
						// tests above able to match afterwards. After the last key frame, a press
						// closes the form.
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							if (this.frame_ < SubForm.YE_SVISOR_ANIME[0] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[0] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[2] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[2] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[4] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[4] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[6] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[6] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[7] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[7] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[9] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[9] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[11] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[11] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[12] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[12] - 1;
							}
							else if (this.frame_ < SubForm.YE_SVISOR_ANIME[13] - 1)
							{
								this.frame_ = SubForm.YE_SVISOR_ANIME[13] - 1;
							}
							else
							{
								this.Pop();
							}
						}
					}
					else if (this.type_ == 107)
					{
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							if (this.frame_ < 20)
							{
								this.frame_ = 20;
							}
							else
							{
								this.Pop();
							}
						}
					}
					else if (this.type_ == 108)
					{
						// Type 108 works like type 98 but also accepts the debug key.
						if (this.frame_ == 1)
						{
							apdat_.PlayJingle(18);
						}
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							if (this.frame_ < 60)
							{
								this.frame_ = 60;
							}
							else if (this.frame_ >= 60)
							{
								return this.Pop();
							}
						}
					}
					else if (this.type_ == 109)
					{
						// Type 109 has two pages. The first press on each page finishes its
						// animation (EREP_PLAYER_P0_ANIME, then EREP_PLAYER_ANIME), and the second
						// press moves to page 1 or closes the form.
						if (this.page_ == 0 && this.frame_ == 1)
						{
							apdat_.PlayJingle(18);
						}
						if (canvas_.CheckKeyPulse(1048576) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(64)))
						{
							if (this.page_ == 0)
							{
								if (this.frame_ < SubForm.EREP_PLAYER_P0_ANIME[SubForm.EREP_PLAYER_P0_ANIME.Length - 1])
								{
									this.frame_ = SubForm.EREP_PLAYER_P0_ANIME[SubForm.EREP_PLAYER_P0_ANIME.Length - 1];
								}
								else
								{
									this.page_ = 1;
									this.frame_ = 0;
								}
							}
							else if (this.frame_ < EREP_PLAYER_ANIME[EREP_PLAYER_ANIME.Length - 1])
							{
								this.frame_ = EREP_PLAYER_ANIME[EREP_PLAYER_ANIME.Length - 1];
							}
							else if (this.frame_ >= EREP_PLAYER_ANIME[EREP_PLAYER_ANIME.Length - 1])
							{
								// Closing adds a tenth of value1_ to the fan parameter using
								// integer division, so 35 adds 3, and calls SetPopularGet(1) on
								// playerData_.
								data.FanActData.AddFanParam(this.value1_ / 10, 0);
								this.playerData_.SetPopularGet(1);
								return this.Pop();
							}
						}
					}
					else
					{
						// Types outside 96 to 109 go to Update3_2, and its result is returned
						// unchanged.
						if (!this.Update3_2())
						{
							return false;
						}
						return true;
					}
				}
			}
			return true;
		}
	}
}
