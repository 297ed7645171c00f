/*
 * Runs one frame of input handling for a SubForm by branching on type_. It covers the training,
 * combination, supervisor and trade screens, and hands every other type to Update2_2. A parent
 * form opens a child with Push and keeps it in subForm_ or dialog_. On a later frame the parent
 * reads the child's result_ and fields, then clears the reference. Choices that must outlive a
 * form are kept in the static TrainingData.TRA_PLAYER and TRA_SELECT_TRA, and the training screens
 * read them. Each branch returns Push or Pop when it opens or closes a form, false on some early
 * exits, and otherwise falls through to true.
 */
using friend;
using game;
using System;
using data;
using bririlin.unity.util;
using main;
namespace form
{
    //練習/チーム編成/主任/取引
    public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		private bool Update2_1()
		{
			// On the training top screen, select_ 0 to 2 are the player slots, which index
			// TRA_PLAYER. Value 3 opens the training list, and 4 runs the training. page_
			// remembers the last slot column.
			if(type_ == TYPE_TRAINING_TOP) {
				// subForm_ is only set when the training list is opened. That list sets result_ 0
				// when a training was picked, so the cursor then jumps to the run row.
				if(subForm_ != null) {
					int result = subForm_.result_;
					subForm_ = null;
					if(result == 0) {
						select_ = 4; //コンボ
					}
				}

				// Up and down cycle between the slot row, row 3 and row 4, and return to the
				// remembered column. For example, from slot 1, pressing up gives 4, then 3, then 1
				// again, because page_ is 1.
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_UP)) {
					if(select_ <= 2) {
						select_ = 4;
					} else if(select_ == 3) {
						select_ = page_;
					} else if(select_ == 4) {
						select_ = 3;
					}
				} else if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_DOWN)) {
					if(select_ <= 2) {
						select_ = 3;
					} else if(select_ == 3) {
						select_ = 4;
					} else if(select_ == 4) {
						select_ = page_;
					}
				} else if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_LEFT)) {
					// Left and right wrap only within slots 0 to 2, so rows 3 and 4 ignore them.
					if(select_ == 0) {
						select_ = 2;
					} else if(select_ == 1 || select_ == 2) {
						select_--;
					}
				} else if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_RIGHT)) {
					if(select_ == 2) {
						select_ = 0;
					} else if(select_ == 0 || select_ == 1) {
						select_++;
					}
				}
				
				if(select_ < 3) {
					page_ = select_;
				}
				if(canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)) {
					if(select_ <= 2) {
						// The slot index goes to the player picker in value2_, and the picker
						// writes the chosen uid into TRA_PLAYER at that index.
						SubForm sub = new SubForm(TYPE_TRAINING_P);
						sub.value2_ = select_;
						return Push(sub);
					} else if(select_ == 3) {
						if(!apdat_.CheckAlreadyEvent(AppDefine.EID_TALK_SV_TRA_2)) {
							apdat_.ExecEvent(AppDefine.EID_TALK_SV_TRA_2);
						}
						subForm_ = new SubForm(TYPE_TRAINING_T);
						return Push(subForm_);
					} else {
						// The training runs only if at least one slot holds a uid other than -1.
						bool hasPlayer = false;
						for(int i=0; i<TrainingData.TRA_PLAYER.Length; i++) {
							if(TrainingData.TRA_PLAYER[i] == -1) continue;
							hasPlayer = true;
							break;
						}
						
						if(hasPlayer) {
							// The training is looked up by the id stored when it was chosen, so
							// id_ must equal the entry's position in trainingData_. Affordability
							// is checked again here because the cost is only deducted now: cost
							// type 2 is paid with coins, and other types with research points.
							TrainingData td = apdat_.trainingData_[TrainingData.TRA_SELECT_TRA];
							if(udat_.ChResearchPoint(td.costType_, td.GetCost())) {
								if(td.costType_ == 2) {
									apdat_.SubCoin(td.GetCost(), 22);
								} else {
									udat_.SubResearchPoint(td.costType_, td.GetCost());
								}
								
								// tary has three entries and is indexed by slot, so TRA_PLAYER
								// must not be longer than that. Empty slots stay null in tary.
								PlayerData[] tary = new PlayerData[3];
								trainingCombiData_ = null;
								for(int i=0; i<TrainingData.TRA_PLAYER.Length; i++) {
									if(TrainingData.TRA_PLAYER[i] == -1) continue;
									PlayerData pd = UserData.GetPlayerDataFromUid(TrainingData.TRA_PLAYER[i]);
									tary[i] = pd;
								}
								// If a newly found combination is returned, it is unlocked and a
								// report form is pushed. The push does not end the frame, so the
								// training still runs.
								trainingCombiData_ = TrainingCombiData.ChTrainingCombi(tary);
								if(trainingCombiData_ != null && trainingCombiData_.state_ == AppDefine.CATEGORY_STATE_NEW) {
									trainingCombiData_.ChangeState(AppDefine.CATEGORY_STATE_UNLOCK);
									SubForm sub = new SubForm(TYPE_REPORT);
									sub.reportId_ = AppDefine.REPORT_ID_TRAINING_COMBI;
									sub.trainingCombiData_ = trainingCombiData_;
									Push(sub);
								}
								
								// trainingCategory_[element][1] counts runs toward lvUpNum_, and
								// [0] holds the level. A lvUpNum_ of -1 disables levelling. For
								// example, with lvUpNum_ 3 and a count of 2, this run makes the
								// count 3. The level then rises by one, the count resets to 0, and
								// the first training of the same element at the new level is
								// unlocked and kept in lvUpTrainingData.
								isTrainingLvUp = false;
								lvUpTrainingData = null;
								udat_.trainingCategory_[td.elementIndex_][1]++;
								
								if(td.lvUpNum_ != -1 && udat_.trainingCategory_[td.elementIndex_][1] >= td.lvUpNum_) {
									isTrainingLvUp = true;
									udat_.trainingCategory_[td.elementIndex_][0]++;
									udat_.trainingCategory_[td.elementIndex_][1] = 0;
									for(int i=0; i<apdat_.trainingData_.Length; i++) {
										TrainingData d = apdat_.trainingData_[i];
										if(d.elementLv_ == udat_.trainingCategory_[td.elementIndex_][0] && d.elementIndex_ == td.elementIndex_) {
											d.ChangeState(AppDefine.CATEGORY_STATE_UNLOCK);
											lvUpTrainingData = d;
											break;
										}
									}
								}
								
								if(td.costType_ == 2) {
									Push(new SubForm(AppDefine.SUBFORM_COINLIST_REPLACE_FLASH));
								}
								// Stat gains are not applied here; the effect form applies them
								// when its animation ends.
								SubForm efSub = new SubForm(TYPE_TRAINING_EF3);
								return Push(efSub);
							} else {
								// If the cost can't be paid, only a shortage event runs; for
								// coins, a shop dialog is also offered.
								if(td.costType_ == 2) {
									apdat_.ExecEvent(AppDefine.EID_LACK_COIN);
									PushGoCoinShopDialog();
								} else {
									apdat_.ExecEvent(AppDefine.EID_LACK_RESEARCHPOINT);
								}
							}
						} else {
							apdat_.ExecEvent(AppDefine.EID_TRAINING_NOT_SELECT_PLAYER);
						}
					}
				} else if(apdat_.IsPushSoftLabel(2)) {
					return Pop();
				} else if(apdat_.IsPushSoftLabel(9)) {
					// This soft label empties the slot under the cursor, but only while the cursor
					// is on the slot row.
					if(select_ <= 2) {
						TrainingData.TRA_PLAYER[select_] = -1;
					}
				} else if(apdat_.IsPushSoftLabel(18)) {
					return Push(new SubForm(TYPE_TRAINING_COMBI_DIC));
				}
			}
			
			else if(type_ == TYPE_TRAINING_T) {
				// The training list wraps with up and down and keeps a five-row window. The list
				// must not be empty, because a size of 0 makes the modulo throw. For example, with
				// scrollValue_ 0 and select_ moving to 5, scrollValue_ becomes 1 so rows 1 to 5
				// show.
				int size = ary1.Size();
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_UP)) {
					select_ = (select_ - 1 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_DOWN)) {
					select_ = (select_ + 1) % size;
				}
				
				const int MAX_NUM = 5;
				if(scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if(scrollValue_ + MAX_NUM <= select_) {
					scrollValue_ = select_ - MAX_NUM + 1;
				}

				select_ = AppData.Clamp(select_, 0, ary1.Size() - 1);

				if(canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)) {
					// New marks are cleared whether the player picks a training or backs out.
					TrainingData.RemoveNew();
					TrainingData td = (TrainingData)ary1.ElementAt(select_);
					// An unaffordable training can't be picked. The top screen deducts the cost
					// later, when the training is run.
					if(udat_.ChResearchPoint(td.costType_, td.GetCost())) {
						// result_ 0 tells the top screen to move its cursor to the run row.
						TrainingData.TRA_SELECT_TRA = td.id_;
						result_ = 0;
						return Pop();
					} else {
						if(td.costType_ == 2) {
							apdat_.ExecEvent(AppDefine.EID_LACK_COIN);
							PushGoCoinShopDialog();
						} else {
							apdat_.ExecEvent(AppDefine.EID_LACK_RESEARCHPOINT);
						}
					}
				} else if(apdat_.IsPushSoftLabel(2)) {
					TrainingData.RemoveNew();
					return Pop();
				}
			}
			else if(type_ == TYPE_TRAINING_P) {
				// The player picker uses the same wrap-and-window logic as the training list, with
				// eight visible rows.
				int size = ary1.Size();
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_UP)) {
					select_ = (select_ - 1 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_DOWN)) {
					select_ = (select_ + 1) % size;
				}
				
				const int MAX_NUM = 8;
				if(scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if(scrollValue_ + MAX_NUM <= select_) {
					scrollValue_ = select_ - MAX_NUM + 1;
				}
				
				if(canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)) {
					PlayerData pd = (PlayerData)ary1.ElementAt(select_);
					TrainingData.TRA_PLAYER[value2_] = pd.uid_;
					return Pop();
				} else if(apdat_.IsPushSoftLabel(8)) {
					// value1_ flips between 0 and 1 on each press.
					value1_ = 1 - value1_;
				} else if(apdat_.IsPushSoftLabel(2)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_TRAINING_EF3) {
				// training_cnt advances one step per frame, or three while select is held. Because
				// of the larger steps, the equality checks below can be jumped over.
				training_cnt++;
				if(canvas_.CheckKeyState(main.AppDefine.KEY2_SELECT)) {
					training_cnt += 2;
				}
				// Inside the window from TRA_ANIME_TIME2[0] to [1], sound 27 plays every 20 steps.
				// For example, with a start of 100 and TRA_AT[0] of 5, it plays at 105, 125 and so
				// on, if those exact counts are hit.
				if( (training_cnt >= TRA_ANIME_TIME2[0]) && (training_cnt < TRA_ANIME_TIME2[1]) ) {
					int mod = training_cnt - TRA_ANIME_TIME2[0];
					int c = mod % 20;
					if( TRA_AT[0] == c ) {
						apdat_.PlaySe(27);
					}
				}
				if(training_cnt == TRA_ANIME_TIME2[3] + 1) {
					apdat_.PlaySe(23);
				}
				// The result is applied only after the last timing is reached and select is
				// pressed again.
				if((canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)) && (training_cnt >= TRA_ANIME_TIME2[TRA_ANIME_TIME2.Length-1])) {
					TrainingData td = apdat_.trainingData_[TrainingData.TRA_SELECT_TRA];
					for(int i=0; i<TrainingData.TRA_PLAYER.Length; i++) {
						if(TrainingData.TRA_PLAYER[i] == -1) continue;
						PlayerData pd = UserData.GetPlayerDataFromUid(TrainingData.TRA_PLAYER[i]);
						// Each filled slot gets its own TRA_ADD row. That row's research-point
						// element is also added as experience.
						pd.AddPhysicalParam(TrainingData.TRA_ADD[i]);
						pd.AddExp(TrainingData.TRA_ADD[i][AppDefine.I_RESEARCH_POINT], false);
						// The talk event fires at most once overall. It fires for the first
						// player, in slot order, who has any physical parameter at 1000 or above,
						// and it names that parameter.
						if(!apdat_.CheckAlreadyEvent(AppDefine.EID_TALK_SV_TRA_9)) {
							for(int j=0; j<pd.paramPhysical_.Length; j++) {
								if(pd.paramPhysical_[j] >= 1000) {
									apdat_.ExecEvent(AppDefine.EID_TALK_SV_TRA_9, pd.GetFullName() + "\t" + PlayerData.PARAM_NAME[j], null);
									break;
								}
							}
						}
						pd.AddTired(td.addTried_);
					}
					// After a level-up, TRA_SELECT_TRA moves to the newly unlocked training, so
					// the top screen offers it next, and a report is pushed.
					if(isTrainingLvUp && lvUpTrainingData != null) {
						TrainingData.TRA_SELECT_TRA = lvUpTrainingData.id_;
						SubForm sub = new SubForm(TYPE_REPORT);
						sub.reportId_ = AppDefine.REPORT_ID_TRAINING_LVUP;
						sub.trainingData_ = lvUpTrainingData;
						Push(sub);
					}
					return Pop();
				}
			}
			else if(type_ == TYPE_TRAINING_COMBI_DIC || type_ == TYPE_TRAINING_COMBI_DIC_FROMINFO) {
				// When the full combination list returns result_ 0 with a combination, Init
				// rebuilds ary1 and page_ jumps to that entry. A failure in Init is only logged.
				if(subForm_ != null) {
					if(subForm_.result_ == 0 && subForm_.trainingCombiData_ != null) {
						try {
							Init();
						} catch(System.Exception e) {
							Log.Info(e);
						}
						for(int i=0; i<ary1.Size(); i++) {
							TrainingCombiData tcd = (TrainingCombiData)ary1.ElementAt(i);
							if(subForm_.trainingCombiData_.id_ == tcd.id_) {
								page_ = i;
								break;
							}
						}
					}
					subForm_ = null;
				}
				// The dictionary pages wrap with left and right, one combination per page.
				int size = ary1.Size();
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_LEFT)) {
					page_ = (page_ - 1 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_RIGHT)) {
					page_ = (page_ + 1) % size;
				}
				if(canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)) {
					return Pop();
				} else if(apdat_.IsPushSoftLabel(17)) {
					subForm_ = new SubForm(TYPE_TRAINING_COMBI_ALL);
					return Push(subForm_);
				} else if(apdat_.IsPushSoftLabel(2)) {
					return Pop();
				}
			}
			else if(type_ == TYPE_TRAINING_COMBI_ALL || type_ == TYPE_TRAINING_COMBI_ALL_FROMINFO) {
				// dialog_ is the unlock confirmation, and result 0 means accepted. The coins are
				// spent and recorded, the entry is unlocked, and the system data is saved; a
				// failed save is only logged.
				if(dialog_ != null) {
					int result = dialog_.result_;
					TrainingCombiData tcd = dialog_.trainingCombiData_;
					dialog_ = null;
					if(result == 0) {
						apdat_.SubCoin(tcd.needCoin_, AppDefine.USECOIN_UNLOCKREPORT);
						formMan_.DrawAllForms();
						apdat_.RegistUseCoin(30, tcd.needCoin_);
						Push(new SubForm(AppDefine.SUBFORM_COINLIST_REPLACE_FLASH));
						tcd.ChangeState(AppDefine.CATEGORY_STATE_UNLOCK);
						
						// The effect is placed over the cell's visible position in the two-column
						// grid. For example, with select_ 5 and scrollValue_ 1, sel is 3, which is
						// column 1 and row 1. That gives x = 17 + 107 + 49 = 173 and y = 86 + 19 +
						// 6 = 111.
						int sel = select_ - scrollValue_ * 2;
						int x = 17 + sel % 2 * 107 + 49;
						int y = 86 + sel / 2 * 19 + 6;
						AddEffectAnime(AppData.EFID_WIN_GETPANELITEM_EFF, x, y, 0, 0);
						apdat_.PlaySe(23);
						
						try {
							apdat_.SaveSystem();
						} catch(System.Exception e) {
							Log.Info(e);
						}
						
						// After an unlock, the form acts as if the unlocked combination had been
						// selected.
						if(type_ == TYPE_TRAINING_COMBI_ALL) {
							result_ = 0;
							trainingCombiData_ = tcd;
							TrainingCombiData.RemoveNew();
							return Pop();
						} else if(type_ == TYPE_TRAINING_COMBI_ALL_FROMINFO) {
							SubForm sub = new SubForm(TYPE_TRAINING_COMBI_DIC_FROMINFO);
							sub.trainingCombiData_ = tcd;
							return Push(sub);
						}
						return false;
					}
				}
				UpdateEffect();
				int size = ary1.Size();
				// The grid has two columns. Up and down move one row, which is two indices, with
				// wrap. Left and right flip between the even and odd index of the same row.
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_UP)) {
					select_ = (select_ - 2 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_DOWN)) {
					select_ = (select_ + 2) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_LEFT) || canvas_.CheckKeyRepeat(main.AppDefine.KEY2_RIGHT)) {
					if(select_ % 2 == 0) {
						select_++;
					} else {
						select_--;
					}
				}
				
				// scrollValue_ counts rows here, not items, and six rows are visible.
				const int MAX_NUM = 6;
				if(scrollValue_ > select_ / 2) {
					scrollValue_ = select_ / 2;
				}
				if(scrollValue_ + MAX_NUM <= select_ / 2) {
					scrollValue_ = select_ / 2 - MAX_NUM + 1;
				}
				
				if(canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)) {
					trainingCombiData_ = null;
					// ary1 holds indices into trainingCombiData_. A value of -1 marks an empty
					// cell, and selecting it does nothing.
					int idx = ((java.lang.JInteger)(ary1.ElementAt(select_))).IntValue();
					if(idx == -1) {
						return false;
					}
					TrainingCombiData tcd = apdat_.trainingCombiData_[idx];
					if(tcd.state_ == AppDefine.CATEGORY_STATE_UNLOCK) {
						if(type_ == TYPE_TRAINING_COMBI_ALL) {
							result_ = 0;
							trainingCombiData_ = tcd;
							TrainingCombiData.RemoveNew();
							return Pop();
						} else if(type_ == TYPE_TRAINING_COMBI_ALL_FROMINFO) {
							SubForm sub = new SubForm(TYPE_TRAINING_COMBI_DIC_FROMINFO);
							sub.trainingCombiData_ = tcd;
							return Push(sub);
						}
					} else {
						// A locked combination costs needCoin_ coins, checked as cost type 2. The
						// confirmation dialog carries the combination so the handler above can
						// unlock it.
						if(!udat_.ChResearchPoint(2, tcd.needCoin_)) {
							apdat_.ExecEvent(AppDefine.EID_LACK_COIN);
							PushGoCoinShopDialog();
							return false;
						}
						dialog_ = MakeDialog(LT("条件をオープンしますか？<br>  コイン<0>枚", tcd.needCoin_), BUTTONSTR_HAI_IIE);
						dialog_.trainingCombiData_ = tcd;
						Push(dialog_);
					}
				} else if(apdat_.IsPushSoftLabel(2)) {
					TrainingCombiData.RemoveNew();
					return Pop();
				}
			}
			else if(type_ == TYPE_SUPERVISOR_DATA) {
				// The only dialog on this screen asks whether to leave without changing the
				// policy. Result 0 leaves, and any other result keeps the screen open.
				if(dialog_ != null) {
					if(dialog_.result_ == 0) {
						dialog_ = null;
						return Pop();
					} else {
						dialog_ = null;
						return true;
					}
				}
				int num = SupervisorData.TRAINING_POLICY_STR.Length;
				int osel = select_;
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_LEFT)) {
					select_ = (select_ - 1 + num) % num;
				}
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_RIGHT)) {
					select_ = (select_ + 1) % num;
				}
				
				// When the cursor differs from the saved policy, the soft labels switch to offer
				// confirmation.
				if(osel != select_) {
					if(select_ != udat_.selectTrainingPolicy_) {
						SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[24]);
					} else {
						SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[2]);
					}
				}
				
				// Confirming saves the policy and runs that policy's one-time talk event, if one
				// exists. The returned form is given the supervisor id, and then the training
				// change is applied.
				if(canvas_.CheckKeyPulse(AppDefine.KEY2_SELECT) || apdat_.IsPushSoftLabel(24)) {
					udat_.selectTrainingPolicy_ = select_;
					SubForm sub = null;
					if(udat_.selectTrainingPolicy_ == 0) {
						if(!apdat_.CheckAlreadyEvent(AppDefine.EID_TALK_SV_TP_0)) {
							sub = apdat_.ExecEvent(AppDefine.EID_TALK_SV_TP_0);
						}
					} else if(udat_.selectTrainingPolicy_ == 1) {
						if(!apdat_.CheckAlreadyEvent(AppDefine.EID_TALK_SV_TP_1)) {
							sub = apdat_.ExecEvent(AppDefine.EID_TALK_SV_TP_1);
						}
					} else if(udat_.selectTrainingPolicy_ == 2) {
						if(!apdat_.CheckAlreadyEvent(AppDefine.EID_TALK_SV_TP_2)) {
							sub = apdat_.ExecEvent(AppDefine.EID_TALK_SV_TP_2);
						}
					} else if(udat_.selectTrainingPolicy_ == 80) {
						if(!apdat_.CheckAlreadyEvent(AppDefine.EID_TALK_SV_TP_3)) {
							sub = apdat_.ExecEvent(AppDefine.EID_TALK_SV_TP_3);
						}
					}
					if(sub != null) {
						sub.humanCharaIndex_ = udat_.selectSupervisorId_;
					}
					udat_.ChangeTraining();
					apdat_.AddPopupMessage(TYPE_MATCH_VICTORY, (string)null);
					return Pop();
				} else if(apdat_.IsPushSoftLabel(2)) {
					// Backing out with an unsaved change asks for confirmation first; otherwise
					// the screen just closes.
					if(select_ != udat_.selectTrainingPolicy_) {
						dialog_ = MakeDialog("方針を変更せずに戻りますか", BUTTONSTR_HAI_IIE, 0);
						return Push(dialog_);
					} else {
						return Pop();
					}
				}
			}
			else if(type_ == TYPE_SUPERVISOR_DATA + 1) {
				// Moving the cursor previews the highlighted supervisor by copying its parameters
				// into the user data. Choosing the current supervisor renews with true as the
				// first flag and runs the from-world-map form. Choosing another supervisor uses
				// false and runs the plain form. result_ is 1 on a choice and 0 on back.
				int osel = select_;
				int size = ary1.Size();
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_LEFT)) {
					select_ = (select_ - 1 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_RIGHT)) {
					select_ = (select_ + 1) % size;
				}
				if(osel != select_) {
					SupervisorData sd = (SupervisorData)ary1.ElementAt(select_);
					udat_.SetPlayerParam(sd.paramPhysical_, sd.paramPhysical_);
				}
				if(canvas_.CheckKeyPulse(AppDefine.KEY2_SELECT)) {
					int tid = udat_.selectSupervisorId_;
					SupervisorData sd = (SupervisorData)ary1.ElementAt(select_);
					if(tid != sd.id_) {
						SupervisorData.ContractSupervisor(sd.id_, false, true);
						SubForm sub = apdat_.ExecEvent(TYPE_CHANGE_GAMEFORM);
						sub.humanCharaType_ = 3;
						sub.humanCharaIndex_ = sd.id_;
					} else {
						SupervisorData.ContractSupervisor(sd.id_, true, true);
						SubForm sub = apdat_.ExecEvent(TYPE_CHANGE_GAMEFORM_FROMWORLDMAP);
						sub.humanCharaType_ = 3;
						sub.humanCharaIndex_ = sd.id_;
					}
					result_ = 1;
					return Pop();
				} else if(apdat_.IsPushSoftLabel(2)) {
					result_ = 0;
					return Pop();
				}
			}
			else if(type_ == TYPE_SUPERVISOR_YEAREND) {
				// The child here is the supervisor picker. If it returned 1, a supervisor was
				// chosen and the year-end screen closes; otherwise the screen stays.
				if(subForm_ != null) {
					if(subForm_.result_ == 1) {
						subForm_ = null;
						return Pop();
					} else {
						subForm_ = null;
					}
				}
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_LEFT)) {
					select_ = (select_ - 1 + 2) % 2;
				}
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_RIGHT)) {
					select_ = (select_ + 1) % 2;
				}
				// Option 0 pushes the experience form and then the supervisor picker, and keeps
				// the picker in subForm_. Option 1 renews the current supervisor and closes.
				if(canvas_.CheckKeyPulse(AppDefine.KEY2_SELECT)) {
					SupervisorData tsd = apdat_.svisorData_[udat_.selectSupervisorId_];
					if(select_ == 0) {
						apdat_.ExecEvent(TYPE_EVENT_GETEXP_ALL);
						SubForm expSub = new SubForm(TYPE_EVENT_GETEXP_ALL);
						expSub.value2_ = SupervisorData.ALLEXPGET_EXP;
						Push(expSub);
						subForm_ = new SubForm(TYPE_SUPERVISOR_DATA + 1);
						return Push(subForm_);
					} else {
						SupervisorData.ContractSupervisor(tsd.id_, true, true);
						SubForm sub = apdat_.ExecEvent(TYPE_CHANGE_GAMEFORM_FROMWORLDMAP);
						sub.humanCharaType_ = 3;
						sub.humanCharaIndex_ = tsd.id_;
						return Pop();
					}
				}
			}
			else if(type_ == TYPE_TRADE_TOP) {
				// The six trade categories wrap. An empty category can't be opened, and its index
				// goes to the list form in value2_.
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_UP)) {
					select_ = (select_ - 1 + 6) % 6;
				}
				if(canvas_.CheckKeyRepeat(AppDefine.KEY2_DOWN)) {
					select_ = (select_ + 1) % 6;
				}
				if(canvas_.CheckKeyPulse(AppDefine.KEY2_SELECT)) {
					if(arys_all[select_].Size() > 0) {
						SubForm sub = new SubForm(TYPE_TRADE_TOP + 1);
						sub.value2_ = select_;
						return Push(sub);
					}
				} else if(apdat_.IsPushSoftLabel(2)) {
					TradeData.RemoveNew();
					return Pop();
				}
			}
			else if(type_ == TYPE_TRADE_TOP + 1) {
				// If the child kept in subForm_ reports result_ 1, this list closes as well; any
				// other result only clears the reference.
				if(subForm_ != null) {
					if(subForm_.result_ == 1) {
						subForm_ = null;
						return Pop();
					} else {
						subForm_ = null;
					}
				}
				// size is read before the page changes. Changing the page resets select_ and
				// scrollValue_ to 0, so the clamp below keeps 0.
				int size = arys[page_].Size();
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_UP)) {
					select_ = (select_ - 1 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_DOWN)) {
					select_ = (select_ + 1) % size;
				}
				
				const int MAX_NUM = 5;
				if(scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if(scrollValue_ + MAX_NUM <= select_) {
					scrollValue_ = select_ - MAX_NUM + 1;
				}
				
				int pageOSel = arys.Length;
				int osel = page_;
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_LEFT)) {
					page_ = (page_ - 1 + pageOSel) % pageOSel;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_RIGHT)) {
					page_ = (page_ + 1) % pageOSel;
				}
				
				if(osel != page_) {
					select_ = 0;
					scrollValue_ = 0;
				}
				
				select_ = AppData.Clamp(select_, 0, size - 1);
				
				if(canvas_.CheckKeyPulse(main.AppDefine.KEY2_SELECT)                ) {
					TradeData td = (TradeData)arys[page_].ElementAt(select_);
					// A trade for which IsDispTradeDismissal is false ignores select.
					if(!td.IsDispTradeDismissal()) {
						return false;
					}
					// This case is the last page, when the final arys_all list is non-empty, for a
					// trade with a friend id and friend state 1. If that player is in the member
					// list under a different friend id, a message dialog is shown. Otherwise
					// connection thread 2 is started.
					if(page_ == arys.Length - 1 &&
					   arys_all[arys_all.Length-1].Size() > 0 &&
					   java.lang.StringEx.Length(td.friend_friendId_) > 0 && td.friend_friendState_ == 1) {
						PlayerData pd = UserData.GetPlayerDataFromUid(td.playerData_uid_);
						if(!(td.friend_friendId_.Equals(pd.friend_friendId_)) &&
						   udat_.memberPDataist_.IndexOf(pd) != -1) {
							Push(MakeDialog(LT("<0> <1>選手の<br>解雇が必要です", pd.GetName1() + "\t" + pd.GetName2())));
							return false;
						} else {
							SetConnThread(2);
							return false;
						}
					} else {
						
						// Other trades run the category's event and open the check form. Its
						// value2_ is chosen by page: one constant for the first page, another for
						// the friend page, and otherwise the player's suitablePosition_.
						PlayerData pd = UserData.GetPlayerDataFromUid(td.playerData_uid_);
						apdat_.ExecEvent(AppDefine.EID_TRADE_SHOWKATUNIN_0 + pd.GetCategoryData().id_);
						SubForm sub = new SubForm(TYPE_TRADE_CHECK);
						sub.tradeData_ = td;
						if(page_ == 0) {
							sub.value2_ = TYPE_LUCKYTARGET_PRIZELIST;
						} else if(arys_all[arys_all.Length-1].Size() > 0 && page_ == arys.Length - 1) {
							sub.value2_ = TYPE_WORLDMAP;
						} else {
							sub.value2_ = pd.suitablePosition_;
						}
						return Push(sub);
					}
				} else if(apdat_.IsPushSoftLabel(2)) {
					return Pop();
				} else if(apdat_.IsPushSoftLabel(10)) {
					TradeData td = (TradeData)arys[page_].ElementAt(select_);
					PlayerData pd = UserData.GetPlayerDataFromUid(td.playerData_uid_);
					apdat_.ExecEvent(AppDefine.EID_TRADE_SHOWKATUNIN_0 + pd.GetCategoryData().id_);
				} else if(apdat_.IsPushSoftLabel(2)) {
					return Pop();
				} else if(apdat_.IsPushSoftLabel(8)) {
					value1_ = 1 - value1_;
				}
			}
			else if(type_ == TYPE_TRADE_CHECK) {
				// page2_ is set to 1 by a select press on an earlier frame. On this frame the
				// friend data is fetched and applied, a dialog reports success or failure, and
				// page2_ returns to 0.
				if(page2_ == 1) {
					try {
						TradeData td = tradeData_;
						FriendData fd = FriendData.GetInstance();
						friend.Friend fr = fd.GetFriend(td.friend_friendId_);
						udat_.Update_friendTradeData(fr, td);
						Push(MakeDialog("更新完了しました"));
					} catch(System.Exception e) {
						if(bririlin.common.cfg.Config.PRINT) {
							Log.Info(e);
						}
						Push(MakeDialog("ﾀﾞｳﾝﾛｰﾄﾞに失敗しました<br>時間をおいてから挑戦して下さい"));
					}
					page2_ = 0;
				}
				// The pages cycle through ary1, and changing page swaps tradeData_ to the trade on
				// that page.
				int size = ary1.Size();
				int osel = page_;
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_LEFT)) {
					page_ = (page_ - 1 + size) % size;
				}
				if(canvas_.CheckKeyRepeat(main.AppDefine.KEY2_RIGHT)) {
					page_ = (page_ + 1) % size;
				}
				if(osel != page_) {
					tradeData_ = (TradeData)ary1.ElementAt(page_);
				}
				// A two-way choice in select_ is offered only when all four conditions hold: the
				// flag is set, the friend state is 2, the data is not yet updated, and the friend
				// id matches the player's.
				bool isOK = false;
				PlayerData pd = UserData.GetPlayerDataFromUid(tradeData_.playerData_uid_);
				if(BitUtil.Check(tradeData_.flag_, TradeData.ID_FLAG_0x4) &&
				   tradeData_.friend_friendState_ == 2 &&
				   !tradeData_.isFriendDataUpdate_ &&
				   tradeData_.friend_friendId_.Equals(pd.friend_friendId_)) {
					isOK = true;
					if(canvas_.CheckKeyRepeat(AppDefine.KEY2_LEFT)) {
						select_ = (select_ - 1 + 2) % 2;
					}
					if(canvas_.CheckKeyRepeat(AppDefine.KEY2_RIGHT)) {
						select_ = (select_ + 1) % 2;
					}
				}
				
				// Buying happens when the choice is not offered or select_ is 0. If money
				// suffices, it is subtracted, the effect form is pushed and result_ is set to 1;
				// otherwise a cash shortage event runs. Either way this form pops, and the method
				// then falls through to return true.
				if(canvas_.CheckKeyPulse(AppDefine.KEY2_SELECT)) {
					if(BitUtil.Check(tradeData_.flag_, TradeData.ID_FLAG_0x4) &&
					   !tradeData_.IsDispTradeDismissal()) {
						return false;
					} else if(!isOK || select_ == 0) {
						TradeData td = tradeData_;
						if(apdat_.ChPayMoney(td.GetCost())) {
							apdat_.SubMoney(td.GetCost(), AppDefine.USECOIN_TRADE_PLAYER);
							SubForm sub = new SubForm(TYPE_TRADE_EF);
							sub.tradeData_ = tradeData_;
							Push(sub);
							result_ = 1;
							TradeData.RemoveNew();
						} else {
							apdat_.ExecEvent(AppDefine.EID_LACK_CASH);
						}
						Pop();
					} else  {
						// Choosing option 1 on an offered update defers the friend data update to
						// the next frame through page2_.
						page2_ = 1;
						return false;
					}
				} else if(apdat_.IsPushSoftLabel(2)) {
					return Pop();
				} else if(apdat_.IsPushSoftLabel(8)) {
					value1_ = 1 - value1_;
				}
			}
			else {
				// Every type not handled above is passed on to Update2_2.
				return Update2_2();
			}

			return true;
		}
	}
}
