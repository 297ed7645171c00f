/*
 * Runs one frame of input handling for several SubForm screens, chosen by type_, and returns a
 * flag to the caller. Each branch reads key repeats and pulses from canvas_, moves the select_,
 * page_ and scrollValue_ cursors, and then opens a child SubForm with Push or closes the current
 * one with Pop. The type 25 menu leads to the item list (29), the skill slots (26) and a dismissal
 * dialog. The skill slots open the skill picker (28), which writes into the slot index passed in
 * value1_; the item list opens the category picker (31) or the item use animation (30), and the
 * animation applies the item only on its final confirm. Types that no branch handles go to
 * Update2.
 */
using System;
using game;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase , java.lang.JRunnable
	{

	/// <summary>
	/// Returns false on paths that stop after showing an event or message. It returns the result of
	/// Push or Pop when a form is opened or closed, and true otherwise.
	/// </summary>
	private  bool Update1_1()
	{
		if ((type_ == 25))
		{
			// Redraws all forms on every frame of the type 25 menu, so anything layered under it
			// stays on screen.
			formMan_.DrawAllForms();
			// dialog_ is set only by the dismissal confirmation built further down in this branch.
			// While it is non-null, each frame checks its result_ before any cursor input is read.
			if ((dialog_ != null))
			{
				// result_ 0 dismisses the player. Any other result only clears dialog_.
				if ((dialog_.result_ == 0))
				{
					// The player is kept in pd because the code after Dismissal still needs the
					// uid, the item data and the name for the follow-up forms and the popup.
					PlayerData pd = playerData_;
					PlayerData.Dismissal(pd.uid_);
					dialog_ = null;
					SubForm sf = apdat_.ExecEvent(SubForm.TYPE_RECOVERY_RECEIVE + GameUtil.Random(3), null, null);
					sf.humanCharaType_ = 1;
					sf.humanCharaIndex_ = pd.uid_;
					SubForm sf2 = new SubForm(SubForm.TYPE_ITEMDROP);
					sf2.playerData_ = pd;
					sf2.itemData_ = udat_.GetPlayerDismissalItem(pd);
					Push(sf2);
					// After the dismissal the training data is refreshed, the camera's sub player
					// is cleared and a game form change is pushed.
					udat_.SetTrainingData3();
					udat_.ChangeTraining(true);
					apdat_.AddPopupMessage(SubForm.TYPE_FAN_GET_FANBONUS, pd.GetFullName());
					apdat_.camera.subPlayer_ = null;
					Push(new SubForm(SubForm.TYPE_CHANGE_GAMEFORM));
					return false;
				}
				else
				{
					dialog_ = null;
					return true;
				}
			}
			// The menu has 2 entries when UserData.isSoccerForm_ is set and 3 otherwise, so entry
			// 2 (dismissal) cannot be reached in that mode.
			int num = UserData.isSoccerForm_ ? 2 : 3;
			if ((canvas_.CheckKeyRepeat(131072)))
			{
				// Adding num before the modulo keeps the index non-negative. For example, select_
				// 0 with num 3 gives (0-1+3)%3 = 2, so the cursor wraps to the last entry.
				select_ = (((select_ - 1) + num)%num);
			}
			if ((canvas_.CheckKeyRepeat(524288)))
			{
				select_ = ((select_ + 1)%num);
			}
			if ((canvas_.CheckKeyPulse(1048576)))
			{
				if ((select_ == 0))
				{
					SubForm sf3 = new SubForm(29);
					sf3.playerData_ = playerData_;
					return Push(sf3);
				}
				else
				{
					if ((select_ == 1))
					{
						SubForm sf4 = new SubForm(26);
						sf4.playerData_ = playerData_;
						return Push(sf4);
					}
					else
					{
						if ((select_ == 2))
						{
							// A player whose uid_ equals the constant TYPE_SPONSOR_MAIN_TOP is
							// refused with a pushed message and is not dismissed.
							if ((playerData_.uid_ == SubForm.TYPE_SPONSOR_MAIN_TOP))
							{
								Push("黄金会员赠送球员不可被解雇");
							}
							else
							{
								// Dismissal is blocked while the member list holds 11 or fewer
								// players. In that case an announce event runs instead.
								if ((udat_.memberPDataist_.Size() <= 11))
								{
									apdat_.ExecEvent(SubForm.TYPE_ANNOUNCE_NETBATTLE, null, null);
									return false;
								}
								PlayerData fp = udat_.GetJoinFanActPlayerData();
								// Dismissal is also blocked when hfp_[0] is non-zero and this
								// player is the one returned by GetJoinFanActPlayerData.
								if ((udat_.hfp_[0] != 0) && (playerData_.uid_ == fp.uid_))
								{
									apdat_.ExecEvent(216, fp.GetFullName(), null);
									return false;
								}
								SubForm sf5 = apdat_.ExecEvent(203 + GameUtil.Random(3), null, null);
								sf5.humanCharaType_ = 1;
								sf5.humanCharaIndex_ = playerData_.uid_;
								Push(sf5);
								// The confirmation dialog is stored in dialog_ so that the result
								// check at the top of this branch picks it up on later frames.
								dialog_ = MakeDialog(MyFormBase.LT("<0>選手を解雇しますか",playerData_.GetFullName()),BUTTONSTR_HAI_IIE,1);
								return Push(dialog_);
							}
						}
					}
				}
			}
			else
			{
				// When no confirm pulse arrives this frame, soft label 2 closes the menu and soft
				// label 10 opens the explanation form.
				if (apdat_.IsPushSoftLabel(2))
				{
					return Pop();
				}
				else
				{
					if (apdat_.IsPushSoftLabel(10))
					{
						return Push(new SubForm(SubForm.TYPE_MEMBER_EXPLAIN_P));
					}
				}
			}
		}
		else
		{
			if (((type_ == 26) || (type_ == 27)))
			{
				// Types 26 and 27 show the current player's skill slots. In skillEquip_, -2 marks
				// a slot that is not shown, -1 an empty slot, -3 a slot that can be bought, and a
				// value of 0 or more a skill id.
				UpdateEffect();
				PlayerData pd = playerData_;
				int num = 0;
				int ii;
				// num counts only the slots that are not -2, so the cursor cycles over the shown
				// slots. If num is 0, the modulo below throws.
				for (ii = 0; (ii < pd.skillEquip_.Length); ii++)
				{
					if ((pd.skillEquip_[ii] != -2))
					{
						num++;
					}
				}
				if ((canvas_.CheckKeyRepeat(131072)))
				{
					select_ = (((select_ - 1) + num)%num);
				}
				if ((canvas_.CheckKeyRepeat(524288)))
				{
					select_ = ((select_ + 1)%num);
				}
				// ary2 holds the players to page through. Paging sideways replaces playerData_
				// with the player at the new page index.
				int num2 = ary2.Size();
				int num3 = page_;
				if ((canvas_.CheckKeyRepeat(65536)))
				{
					page_ = (((page_ - 1) + num2)%num2);
				}
				if ((canvas_.CheckKeyRepeat(262144)))
				{
					page_ = (((page_ + 1) + num2)%num2);
				}
				// After a page change the cursor is clamped to the new player's shown slot count.
				// For example, select_ 4 on a player with 3 shown slots becomes 2.
				if ((num3 != page_))
				{
					playerData_ = (PlayerData)ary2.ElementAt(page_);
					int num4 = 0;
					int jj;
					for (jj = 0; (jj < playerData_.skillEquip_.Length); jj++)
					{
						if ((playerData_.skillEquip_[jj] != -2))
						{
							num4++;
						}
					}
					select_ = AppData.ClampMax(select_, (num4 - 1));
				}
				if ((canvas_.CheckKeyPulse(1048576)))
				{
					// pd was read before any page change this frame, so the slot value comes from
					// that player's array.
					int num5 = pd.skillEquip_[select_];
					// A filled or empty slot opens the skill picker. It passes the slot index in
					// value1_, and the picker stores its choice there.
					if (((num5 >= 0) || (num5 == -1)))
					{
						SubForm sf6 = new SubForm(28);
						sf6.value1_ = select_;
						sf6.playerData_ = playerData_;
						return Push(sf6);
					}
					else
					{
						// A -3 slot is bought with the SKILLSLOT_COST entry for that index. The
						// purchase is refused in soccer mode, and also when ChResearchPoint(2,
						// cost) fails; in that case the coin shop dialog is offered outside soccer
						// mode.
						if ((num5 == -3))
						{
							if (UserData.isSoccerForm_)
							{
								apdat_.ExecEvent(253, null, null);
								return false;
							}
							if (!(udat_.ChResearchPoint(2, SkillData.SKILLSLOT_COST[select_])))
							{
								apdat_.ExecEvent(201, null, null);
								if (!(UserData.isSoccerForm_))
								{
									PushGoCoinShopDialog();
								}
								return false;
							}
							apdat_.SubCoin(SkillData.SKILLSLOT_COST[select_], 25, new int[0]);
							formMan_.DrawAllForms();
							apdat_.RegistUseCoin(26, SkillData.SKILLSLOT_COST[select_]);
							// A bought slot becomes empty (-1), and the slot after it, if there is
							// one, becomes the next purchasable slot (-3).
							pd.skillEquip_[select_] = -1;
							if (((select_ + 1) < pd.skillEquip_.Length))
							{
								pd.skillEquip_[select_ + 1] = -3;
							}
							int wx = SubForm.TYPE_ANNOUNCE_NETBATTLE;
							// The effect's y position steps by 19 per slot, offset from
							// TYPE_TRAINING_INIT, so the animation lines up with the bought row.
							int wy = SubForm.TYPE_TRAINING_INIT + ((19*select_) + 9);
							AddEffectAnime(AppData.EFID_WIN_GETPANELITEM_EFF,wx,wy,0,0);
							apdat_.PlaySe(23);
							if (!(UserData.isSoccerForm_))
							{
								return Push(new SubForm(12));
							}
						}
					}
				}
				else
				{
					if (apdat_.IsPushSoftLabel(2))
					{
						// Physical parameters are recomputed before the slots screen closes, so
						// any equip changes made here are reflected.
						pd.UpdatePhysicalParam();
						return Pop();
					}
					else
					{
						if (apdat_.IsPushSoftLabel(9))
						{
							// Soft label 9 clears an equipped skill back to -1. It does nothing on
							// empty, locked or hidden slots.
							int skid = pd.skillEquip_[select_];
							if ((skid >= 0))
							{
								pd.skillEquip_[select_] = -1;
							}
						}
					}
				}
			}
			else
			{
				if ((type_ == 28))
				{
					PlayerData pd = playerData_;
					// ary1 holds skill ids boxed as java.lang.JInteger. The cursor wraps over them
					// and is then clamped, in case the list is shorter than select_.
					int num6 = ary1.Size();
					if ((canvas_.CheckKeyRepeat(131072)))
					{
						select_ = (((select_ - 1) + num6)%num6);
					}
					if ((canvas_.CheckKeyRepeat(524288)))
					{
						select_ = ((select_ + 1)%num6);
					}
					select_ = AppData.Clamp(select_,0,(num6 - 1));
					// The list shows 5 rows and scrollValue_ keeps select_ inside them. For
					// example, select_ 7 with scrollValue_ 2 gives 2+5 <= 7, so scrollValue_
					// becomes 3 and rows 3 to 7 are visible.
					int windowSize = 5;
					if ((scrollValue_ > select_))
					{
						scrollValue_ = select_;
					}
					if (((scrollValue_ + windowSize) <= select_))
					{
						scrollValue_ = ((select_ - windowSize) + 1);
					}
					if ((canvas_.CheckKeyPulse(1048576)))
					{
						int skid = ((java.lang.JInteger)ary1.ElementAt(select_)).IntValue();
						SkillData sd = apdat_.skillData_[skid];
						bool isAlreadyEquip = false;
						int iii;
						// A skill already in any of the player's slots cannot be equipped again,
						// and confirming it does nothing.
						for (iii = 0; (iii < pd.skillEquip_.Length); iii++)
						{
							if ((pd.skillEquip_[iii] == skid))
							{
								isAlreadyEquip = true;
								break;
							}
						}
						if ((isAlreadyEquip))
						{
							return false;
						}
						// A skill whose effRoot_ equals TYPE_FAN_FANACT is refused when
						// GetCaptainSkillEquipData returns a player. That player's name is shown
						// in event 218.
						if ((sd.effRoot_ == SubForm.TYPE_FAN_FANACT))
						{
							PlayerData cp = udat_.GetCaptainSkillEquipData();
							if ((cp != null))
							{
								apdat_.ExecEvent(218, cp.GetFullName(), null);
								return false;
							}
						}
						// The chosen skill goes into the slot index that the slots screen passed
						// in value1_.
						pd.skillEquip_[value1_] = skid;
						return Pop();
					}
					else
					{
						if (apdat_.IsPushSoftLabel(2))
						{
							return Pop();
						}
					}
				}
				else
				{
					// ItemTopSelect_Value is a cursor value outside the ary1 list. While it is
					// selected, the back-moving key does nothing, and both the forward key and
					// confirm move the cursor to row 0 with the scroll reset.
					if (((type_ == 29) || (type_ == SubForm.TYPE_INFO_ITEMALL)))
					{
						PlayerData pd = playerData_;
						int num7 = ary1.Size();
						if ((canvas_.CheckKeyRepeat(131072)))
						{
							if ((select_ == ItemTopSelect_Value))
							{
							}
							else
							{
								select_ = (((select_ - 1) + num7)%num7);
							}
						}
						if ((canvas_.CheckKeyRepeat(524288)))
						{
							if ((select_ == ItemTopSelect_Value))
							{
								select_ = 0;
								scrollValue_ = 0;
							}
							else
							{
								select_ = ((select_ + 1)%num7);
							}
						}
						// The 5-row scroll window and the clamp apply only when a list row is
						// selected, so the value ItemTopSelect_Value is kept.
						if ((select_ != ItemTopSelect_Value))
						{
							int windowSize = 5;
							if ((scrollValue_ > select_))
							{
								scrollValue_ = select_;
							}
							if (((scrollValue_ + windowSize) <= select_))
							{
								scrollValue_ = ((select_ - windowSize) + 1);
							}
							select_ = AppData.Clamp(select_,0,(ary1.Size() - 1));
						}
						int num8 = ary2.Size();
						int num9 = page_;
						if ((canvas_.CheckKeyRepeat(65536)))
						{
							page_ = (((page_ - 1) + num8)%num8);
						}
						if ((canvas_.CheckKeyRepeat(262144)))
						{
							page_ = (((page_ + 1) + num8)%num8);
						}
						// Paging in this list swaps only playerData_. The item list in ary1 is
						// left as it is.
						if ((num9 != page_))
						{
							playerData_ = (PlayerData)ary2.ElementAt(page_);
						}
						if ((canvas_.CheckKeyPulse(1048576)))
						{
							if ((select_ == ItemTopSelect_Value))
							{
								select_ = 0;
								scrollValue_ = 0;
							}
							else
							{
								ItemData item = (ItemData)ary1.ElementAt(select_);
								// Items with a haveNum_ of 0 are ignored on confirm.
								if ((item.haveNum_ > 0))
								{
									// A type 3 item opens the category picker. It is refused when
									// the current category's flag_ has bit 2 or bit 4 set, or when
									// the player is below level 20.
									if ((item.type_ == 3))
									{
										CategoryData currentCategoryData = playerData_.GetCategoryData();
										if ((bririlin.unity.util.BitUtil.Check(currentCategoryData.flag_,2)))
										{
											apdat_.ExecEvent(236, null, null);
											return false;
										}
										else
										{
											if ((bririlin.unity.util.BitUtil.Check(currentCategoryData.flag_,4)))
											{
												apdat_.ExecEvent(237, null, null);
												return false;
											}
											else
											{
												if ((pd.lv_ < 20))
												{
													apdat_.ExecEvent(197, null, null);
													return false;
												}
												else
												{
													SubForm sf7 = new SubForm(31);
													sf7.itemData_ = item;
													sf7.playerData_ = playerData_;
													Push(sf7);
												}
											}
										}
									}
									else
									{
										if ((item.type_ == 10))
										{
											// A type 10 item refills the NET battle stamina to
											// GetNBStaminaMax and uses one item. It is refused
											// with a dialog when sysSave_.ints[60] is already at
											// or above that maximum.
											if ((apdat_.sysSave_.ints[60] >= apdat_.GetNBStaminaMax()))
											{
												return Push(MakeDialog("NET対戦ｽﾀﾐﾅは最大です"));
											}
											else
											{
												apdat_.ExecEvent(266, null, null);
												apdat_.SetNbStamina(apdat_.GetNBStaminaMax());
												item.SubItem();
											}
										}
										else
										{
											// A type 2 item whose learnSkill_ the player has
											// already discovered is refused, and event 235 gets
											// the name and skill name joined by a tab.
											if ((((item.type_ == 2) && (playerData_.skillDiscover_[item.learnSkill_]))))
											{
												apdat_.ExecEvent(235, playerData_.GetFullName()+"\t"+apdat_.skillData_[item.learnSkill_].name_, null);
												return false;
											}
											else
											{
												// Every other item is taken from stock at this point
												// and the use animation is pushed. The item's actual
												// effect is applied later, when that animation form
												// closes.
												item.SubItem();
												SubForm sf8 = new SubForm(30);
												sf8.itemData_ = item;
												sf8.playerData_ = playerData_;
												Push(sf8);
												if ((((item.type_ == 2) && (!(apdat_.CheckAlreadyEvent(248))))))
												{
													apdat_.ExecEvent(248, null, null);
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (apdat_.IsPushSoftLabel(2))
							{
								// ItemData.RemoveNew runs before the list closes. Soft label 21
								// opens the skill slots screen as type 27 for the same player.
								ItemData.RemoveNew();
								return Pop();
							}
							else
							{
								if (apdat_.IsPushSoftLabel(21))
								{
									SubForm sf9 = new SubForm(27);
									sf9.playerData_ = playerData_;
									Push(sf9);
								}
							}
						}
					}
					else
					{
						if ((type_ == 30))
						{
							// Type 30 plays the item use animation. ANIME_ITEM_USE is read as a
							// rising list of frame milestones, and value3_ counts the frames after
							// milestone 4.
							UpdateEffect();
							if ((frame_ >= ANIME_ITEM_USE[4]))
							{
								value3_++;
							}
							ItemData item = itemData_;
							PlayerData pd = playerData_;
							if ((item.type_ == 1))
							{
								// For type 1 items, value1_ moves toward value2_ between milestone
								// 3 + 10 and milestone 3 + 40. Each step is the remaining gap
								// divided by the frames left, with a minimum of 1; for example, a
								// gap of 60 with 20 frames left steps by 3. At +40 the value snaps
								// to value2_.
								if ((((frame_ >= (ANIME_ITEM_USE[3] + 10)) && (frame_ < (ANIME_ITEM_USE[3] + 40))) && (value1_ != value2_)))
								{
									int speed = ((ANIME_ITEM_USE[3] + 40) - frame_);
									int sub = main.AppData.ClampMin(((value1_ - value2_)/speed),1);
									value1_ -= sub;
								}
								if ((((frame_ >= (ANIME_ITEM_USE[3] + 40)) && (value1_ != value2_))))
								{
									value1_ = value2_;
								}
							}
							else
							{
								if ((item.type_ == 4))
								{
									// Type 4 items move temp_addExp into temp_exp in the same way,
									// with each step clamped between 1 and what is left. Whatever
									// remains at +40 is added in one go.
									if ((((frame_ >= (ANIME_ITEM_USE[3] + 10)) && (frame_ < (ANIME_ITEM_USE[3] + 40))) && (pd.temp_addExp > 0)))
									{
										int speed = ((ANIME_ITEM_USE[3] + 40) - frame_);
										int addExp = main.AppData.Clamp(((pd.temp_addExp)/speed),1,pd.temp_addExp);
										pd.temp_exp += addExp;
										pd.temp_addExp -= addExp;
									}
									if ((((frame_ >= (ANIME_ITEM_USE[3] + 40)) && (pd.temp_addExp > 0))))
									{
										pd.temp_exp += pd.temp_addExp;
										pd.temp_addExp = 0;
									}
									// At most one level-up is shown per frame. The level is capped
									// at 30, and temp_anime records the frame so the level-up
									// effect can be timed from it.
									int lvupExp = PlayerData.GetNextLvUpExp(pd.temp_lv);
									if ((pd.temp_exp > lvupExp))
									{
										pd.temp_exp -= lvupExp;
										pd.temp_lv = main.AppData.ClampMax(pd.temp_lv + 1,30);
										pd.temp_lvUp = true;
										pd.temp_anime = frame_;
									}
								}
							}
							if ((frame_ == ANIME_ITEM_USE[2]))
							{
								int gx = SubForm.TYPE_ANNOUNCE_NETBATTLE;
								int gy = SubForm.TYPE_TRAINING_INIT + 51;
								AddEffectAnime(AppData.EFID_WIN_KIRAN_EFF,gx,gy,0,0);
							}
							// Each confirm skips ahead to the next milestone: 1, then 2 - 1 so
							// that the effect at milestone 2 still fires, then 3, then the last
							// one. Only a confirm at or after the last milestone applies the item
							// and closes.
							if ((canvas_.CheckKeyPulse(1048576)))
							{
								if ((frame_ < ANIME_ITEM_USE[1]))
								{
									frame_ = ANIME_ITEM_USE[1];
								}
								else
								{
									if ((frame_ < (ANIME_ITEM_USE[2] - 1)))
									{
										frame_ = (ANIME_ITEM_USE[2] - 1);
									}
									else
									{
										if ((frame_ < ANIME_ITEM_USE[3]))
										{
											frame_ = ANIME_ITEM_USE[3];
										}
										else
										{
											if ((frame_ < ANIME_ITEM_USE[(ANIME_ITEM_USE.Length - 1)]))
											{
												frame_ = ANIME_ITEM_USE[(ANIME_ITEM_USE.Length - 1)];
											}
											else
											{
												if ((item.type_ == 1))
												{
													// The fatigue reduction scales valueElse_ by
													// GetTiredMax and divides by the constant
													// TYPE_WORLDMAP.
													int value = ((item.valueElse_*playerData_.GetTiredMax())/SubForm.TYPE_WORLDMAP);
													playerData_.AddTired(-value);
												}
												else
												{
													if ((item.type_ == 4))
													{
														pd.AddExp(item.valueElse_,false);
													}
													else
													{
														if ((item.type_ == 5))
														{
															// 人気
															pd.AddPopular(item.valueElse_);
														}
														else
														{
															if ((item.type_ == 0))
															{
																// The loop stops at the first index whose
																// tenantItemUp_ entry is positive. If none is
																// positive, index 0 is used.
																int maxParamId = 0;
																int maxParamNum = 0;
																int ia;
																for (ia = 0; (ia < item.tenantItemUp_.Length); ia++)
																{
																	if ((item.tenantItemUp_[ia] > maxParamNum))
																	{
																		maxParamId = ia;
																		break;
																	}
																}
																// randUp_ is added on top of the base increase for
																// that parameter.
																int limit = (item.tenantItemUp_[maxParamId] + item.randUp_);
																pd.AddPhysicalParamFromItem(limit,maxParamId);
															}
															else
															{
																if ((item.type_ == 6))
																{
																	int ib;
																	for (ib = 0; (ib < item.tenantItemUp_.Length); ib++)
																	{
																		pd.AddPhysicalParamFromItem(item.tenantItemUp_[ib],ib);
																	}
																}
																else
																{
																	if ((item.type_ == 2))
																	{
																		// Learning a skill marks it as discovered and puts
																		// it in the first empty (-1) slot, if there is one.
																		// It then raises the first parameter that has a
																		// positive tenantItemUp_ entry, without randUp_.
																		pd.skillDiscover_[item.learnSkill_] = true;
																		int ic;
																		for (ic = 0; (ic < pd.skillEquip_.Length); ic++)
																		{
																			if ((pd.skillEquip_[ic] == -1))
																			{
																				pd.skillEquip_[ic] = item.learnSkill_;
																				break;
																			}
																		}
																		int maxParamId = 0;
																		int maxParamNum = 0;
																		int id;
																		for (id = 0; (id < item.tenantItemUp_.Length); id++)
																		{
																			if ((item.tenantItemUp_[id] > maxParamNum))
																			{
																				maxParamId = id;
																				break;
																			}
																		}
																		int value = item.tenantItemUp_[maxParamId];
																		pd.AddPhysicalParamFromItem(value,maxParamId);
																	}
																	else
																	{
																		if ((item.type_ == 7))
																		{
																			pd.trainingAuraCnt_ = PlayerData.TRAININGAURA_CNTMAX;
																		}
																		else
																		{
																			if (((item.type_ == 8) || (item.type_ == 9)))
																			{
																				// auraPoint_ grows by 10000 * valueElse_ /
																				// TYPE_WORLDMAP and is capped at 10000.
																				pd.auraPoint_ = main.AppData.ClampMax(((pd.auraPoint_ + ((10000*item.valueElse_)/SubForm.TYPE_WORLDMAP))),10000);
																			}
																		}
																	}
																}
															}
														}
													}
												}
												return Pop();
											}
										}
									}
								}
							}
						}
						else
						{
							// Type 31 is a grid with 3 columns. Row steps move by 3 and wrap: from
							// the top row the cursor jumps to the last entry, and past the end it
							// goes to 0.
							if ((type_ == 31))
							{
								if ((canvas_.CheckKeyRepeat(131072)))
								{
									if (((select_/3) == 0))
									{
										select_ = (ary1.Size() - 1);
									}
									else
									{
										select_ -= 3;
									}
								}
								if ((canvas_.CheckKeyRepeat(524288)))
								{
									if ((select_ + 3) >= ary1.Size())
									{
										select_ = 0;
									}
									else
									{
										select_ += 3;
									}
								}
								if ((canvas_.CheckKeyRepeat(262144)))
								{
									// Moving forward within a row wraps to the row's first column.
									// For example, select_ 5 (column 2) goes to 3.
									if ((((select_ + 1) >= ary1.Size()) || ((select_%3) == 2)))
									{
										select_ = ((select_/3)*3);
									}
									else
									{
										select_ += 1;
									}
								}
								if ((canvas_.CheckKeyRepeat(65536)))
								{
									// Moving backward from column 0 goes to column 2 of the same
									// row. For example, select_ 3 goes to 5.
									if (((select_%3) == 0))
									{
										select_ = (((select_/3)*3) + 2);
									}
									else
									{
										select_ -= 1;
									}
								}
								// Scrolling counts rows (select_/3), with 3 rows visible at a
								// time.
								int windowSize = 3;
								if ((scrollValue_ > (select_/3)))
								{
									scrollValue_ = (select_/3);
								}
								if (((scrollValue_ + windowSize) <= (select_/3)))
								{
									scrollValue_ = (((select_/3) - windowSize) + 1);
								}
								// In debug builds, holding the TYPE_TRADE_CHECK key state also
								// confirms.
								if ((((canvas_.CheckKeyPulse(1048576)) || ((global::bririlin.common.cfg.Config.DEBUG_CMD && (canvas_.CheckKeyState(SubForm.TYPE_TRADE_CHECK)))))))
								{
									CategoryData ncd = null;
									int ccid = ((java.lang.JInteger)ary1.ElementAt(select_)).IntValue();
									// An entry of -1 in ary1 maps to no category, so confirming it
									// does nothing.
									if ((ccid != -1))
									{
										ncd = apdat_.categoryData_[ccid];
									}
									if ((ncd != null))
									{
										itemData_.SubItem();
										// The level from before ChangeCategory is handed to the
										// animation form in value1_.
										int tempLv = playerData_.lv_;
										playerData_.ChangeCategory(ncd);
										SubForm sf10 = new SubForm(30);
										sf10.itemData_ = itemData_;
										sf10.playerData_ = playerData_;
										sf10.value1_ = tempLv;
										Push(sf10);
										if ((!(apdat_.CheckAlreadyEvent(246))))
										{
											apdat_.ExecEvent(246, null, null);
										}
										Pop();
									}
								}
								else
								{
									if (apdat_.IsPushSoftLabel(2))
									{
										Pop();
									}
								}
							}
							else
							{
								if ((type_ == 25))
								{
									formMan_.DrawAllForms();
									if ((canvas_.CheckKeyRepeat(131072)))
									{
										select_ = (((select_ - 1) + 3)%3);
									}
									if ((canvas_.CheckKeyRepeat(524288)))
									{
										select_ = ((select_ + 1)%3);
									}
									if ((canvas_.CheckKeyPulse(1048576)))
									{
										return Pop();
									}
									else
									{
										if (apdat_.IsPushSoftLabel(2))
										{
											return Pop();
										}
									}
								}
								else
								{
									if ((type_ == SubForm.TYPE_MEMBER_EXPLAIN_P))
									{
										if ((canvas_.CheckKeyRepeat(65536)))
										{
											select_ = (((select_ - 1) + 2)%2);
										}
										if ((canvas_.CheckKeyRepeat(262144)))
										{
											select_ = ((select_ + 1)%2);
										}
										if ((canvas_.CheckKeyPulse(1048576)))
										{
											return Pop();
										}
										else
										{
											if (apdat_.IsPushSoftLabel(2))
											{
												return Pop();
											}
										}
									}
									else
									{
										if ((type_ == SubForm.TYPE_LEAGUEINFO))
										{
											// The league info screen has 3 pages. Pages 0 and 1
											// scroll over league_dispOlder_ and page 2 scrolls
											// over ary1, each with 6 visible rows.
											int windowSize = 6;
											int limit;
											int oldPage = page_;
											if ((canvas_.CheckKeyRepeat(65536)))
											{
												page_ = (((page_ - 1) + 3)%3);
											}
											if ((canvas_.CheckKeyRepeat(262144)))
											{
												page_ = (((page_ + 1) + 3)%3);
											}
											if ((oldPage != page_))
											{
												// scrollValue_ resets only when moving between the
												// page 0 and 1 group and page 2, because those pages
												// scroll different lists.
												if ((((oldPage == 0) || (oldPage == 1))))
												{
													if ((page_ == 2))
													{
														scrollValue_ = 0;
													}
												}
												if ((((page_ == 0) || (page_ == 1))))
												{
													if ((oldPage == 2))
													{
														scrollValue_ = 0;
													}
												}
											}
											if ((((page_ == 0) || (page_ == 1))))
											{
												int size = udat_.league_dispOlder_.Length;
												// limit is the number of scroll positions. For
												// example, 10 entries give 10 - 6 + 1 = 5, so
												// scrollValue_ wraps through 0 to 4; with fewer than
												// 6 entries the list does not scroll.
												limit = (size - windowSize + 1);
												if ((limit > 0))
												{
													if ((canvas_.CheckKeyRepeat(131072)))
													{
														scrollValue_ = (((scrollValue_ - 1) + limit)%limit);
													}
													if ((canvas_.CheckKeyRepeat(524288)))
													{
														scrollValue_ = ((scrollValue_ + 1)%limit);
													}
												}
											}
											else
											{
												if ((page_ == 2))
												{
													int size = ary1.Size();
													limit = (size - windowSize + 1);
													if ((limit > 0))
													{
														if ((canvas_.CheckKeyRepeat(131072)))
														{
															scrollValue_ = (((scrollValue_ - 1) + limit)%limit);
														}
														if ((canvas_.CheckKeyRepeat(524288)))
														{
															scrollValue_ = ((scrollValue_ + 1)%limit);
														}
													}
												}
											}
											if ((apdat_.IsPushSoftLabel(2)))
											{
												return Pop();
											}
											else
											{
												if ((canvas_.CheckKeyPulse(1048576)))
												{
													return Pop();
												}
												else
												{
													if (apdat_.IsPushSoftLabel(2))
													{
														return Pop();
													}
												}
											}
										}
										else
										{
											if ((type_ == SubForm.TYPE_LEAGUESELECT_NEW))
											{
												// page_ and select_ each toggle between 0 and 1, and
												// scrollValue_ mirrors page_.
												if ((canvas_.CheckKeyRepeat(131072)))
												{
													page_ = (((page_ - 1) + 2)%2);
												}
												if ((canvas_.CheckKeyRepeat(524288)))
												{
													page_ = ((page_ + 1)%2);
												}
												if ((canvas_.CheckKeyRepeat(65536)))
												{
													select_ = (((select_ - 1) + 2)%2);
												}
												if ((canvas_.CheckKeyRepeat(262144)))
												{
													select_ = ((select_ + 1)%2);
												}
												scrollValue_ = page_;
												if ((canvas_.CheckKeyPulse(1048576)))
												{
													if ((select_ == 0))
													{
														// With select_ 0, a GetMatchInfoJoin result of 0 or
														// 1 shows event 18 or 19 with the league or quest
														// match name and closes. Any other result tries to
														// join leagueData_.
														int matchType = udat_.GetMatchInfoJoin();
														if ((matchType == 0))
														{
															LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
															apdat_.ExecEvent(18, ld.name_, null);
															return Pop();
														}
														else
														{
															if ((matchType == 1))
															{
																QuestMatchData qmd = apdat_.qmData_[udat_.selectQmId_];
																apdat_.ExecEvent(19, qmd.name_, null);
																return Pop();
															}
															else
															{
																LeagueData ld = leagueData_;
																// The join cost is checked with ChPayMoney before it
																// is subtracted. If it cannot be paid, event 14 runs
																// and nothing changes.
																if ((!(apdat_.ChPayMoney(ld.joinCost_))))
																{
																	apdat_.ExecEvent(14, null, null);
																	return false;
																}
																apdat_.SubMoney(ld.joinCost_,5);
																LeagueData.RegistLeague(leagueData_.id_);
																formMan_.ChangeCurrentForm(apdat_.frmGame_,false);
																apdat_.ExecEvent(SubForm.Type_MailContent, ld.name_+"\t"+ld.schedule_, null);
																if ((((ld.id_ == 0) && (!(apdat_.CheckAlreadyEvent(174))))))
																{
																	apdat_.ExecEvent(174, null, null);
																}
																udat_.isActOplFan_ = true;
																apdat_.camera.ChangeMode(0);
																apdat_.camera.SetMapMainBasePos();
																int i;
																// Every world map entry whose mapId_ matches the
																// joined league has its new_ and isRevenge_ flags
																// cleared.
																for (i = 0; (i < apdat_.worldMapData_.Length); i++)
																{
																	WorldMapData wmd = apdat_.worldMapData_[i];
																	if ((wmd.mapId_ == leagueData_.id_))
																	{
																		wmd.new_ = false;
																		wmd.isRevenge_ = false;
																	}
																}
																worldMapSaveSelect_ = wmData_.id_;
															}
														}
													}
													else
													{
														LeagueData ld = leagueData_;
														SubForm sf11 = new SubForm(35);
														sf11.leagueData_ = ld;
														Push(sf11);
													}
												}
												else
												{
													// Going back clears the same two flags, but only on
													// wmData_.
													if ((apdat_.IsPushSoftLabel(2)))
													{
														wmData_.new_ = false;
														wmData_.isRevenge_ = false;
														return Pop();
													}
												}
											}
											else
											{
												return Update2();
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return true;
	}

	}

}
