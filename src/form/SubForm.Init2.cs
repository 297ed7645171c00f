/*
 * Init2 sets up a SubForm for its screen type_. Depending on the type it builds the ary1 list (fan
 * actions, sponsors, tenants, training entries or players), sets page_, select_ and scrollValue_
 * to point at the current item, lays out explanation text in textLay_, and seeds meter animations
 * through SetMeterParam. Some branches return Pop() when their list comes out empty. Types not
 * handled here are passed to Init2_1. It reads shared tables in apdat_ and udat_ and changes some
 * shared values, including static TrainingData selections, fa_id, actImg_ and sponsor state.
 */
using System;
using game;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using UnityEngine;
using java.lang;
using AppData = main.AppData;
using Object = System.Object;
using Exception = System.Exception;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Returns true once setup is done. Otherwise it returns the result of Pop(),
		/// formMan_.Push() or Init2_1().
		/// </summary>
		public bool Init2()
		{
			if (type_ == TYPE_FAN_FANACT)
			{
				ary1 = new java.util.Vector();

				for (int i = 0; i < apdat_.fanActData_.Length; i++)
				{
					data.FanActData d = apdat_.fanActData_[i];

					ary1.AddElement(d);

					// When udat_.hfp_[0] is 0, every fan action gets a random image from its
					// FAOBJIMGDATA row. Otherwise the existing actImg_ is kept.
					if (udat_.hfp_[0] == 0)
					{
						d.actImg_ = UserData.FAOBJIMGDATA[d.actImgIndex_][GameUtil.Random(UserData.FAOBJIMGDATA[d.actImgIndex_].Length)];
					}
				}

				// Every fan action is added whatever its state, so this pop only happens when
				// fanActData_ itself is empty.
				if (ary1.Size() == 0)
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_FAN_FANACT + 1)
			{
				ary1 = new java.util.Vector();

				for (int i = 0; i < apdat_.fanActData_.Length; i++)
				{
					data.FanActData d = apdat_.fanActData_[i];

					// Only entries with non-zero state are listed. page_ is then the position of
					// fanActData_ in this filtered list, or -1 if it was filtered out.
					if (d.state_ == 0)
					{
						continue;
					}

					ary1.AddElement(d);
				}

				data.FanActData d2 = fanActData_;

				page_ = ary1.IndexOf(fanActData_);

				textLay_ = new bririlin.unity.ui.TextLayout();
				textLay_.SetSize(124, 47);
				textLay_.SetColor(SC_WINDOW_BLACK);
				textLay_.SetLineSpace(5);
				textLay_.SetText(d2.explain_);
				textLay_.Flush();
			}
			else if (type_ == TYPE_FAN_FANACT_EF3)
			{
				data.FanActData d = fanActData_;

				// The static fa_id order is overwritten, so meter slot 0 shows evaluation 3 (rank)
				// and slots 1 to 3 show evaluations 0 to 2.
				data.FanActData.fa_id[0] = 3;
				data.FanActData.fa_id[1] = 0;
				data.FanActData.fa_id[2] = 1;
				data.FanActData.fa_id[3] = 2;

				// Each dungeon object whose element 8 is 0 adds 10% to every gain below. For
				// example, 3 such objects give ×130/100.
				int dungeonclearnum = 0;
				for (int i = 0; i < udat_.dungeonObjList_.Size(); i++)
				{
					int[] objdat = (int[])udat_.dungeonObjList_.ElementAt(i);

					if (objdat[8] == 0)
					{
						dungeonclearnum++;
					}
				}

				// This is a percentage, left at 100 (no change) unless the sponsor skill at root
				// index 13 is equipped.
				int talentEffValue = 100;

				if (udat_.IsEquipSponsorSkill(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[13]))
				{
					talentEffValue = udat_.GetSponsorSkillEffValue(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[13]);
				}

				for (int i = 0; i < data.FanActData.fa_id.Length; i++)
				{
					int evaid = data.FanActData.fa_id[i];

					if (evaid == 3)
					{
						// Rank gain is difficult_, or 0 at rank 6, scaled by talent and dungeon
						// bonus and capped at 100. Example: difficult_ 50, talent 120, 2 clears
						// gives 50*120/100=60, then 60*120/100=72.
						int dattan = d.difficult_;

						if (d.rank_ == 6)
						{
							dattan = 0;
						}

						dattan = dattan * talentEffValue / 100;
						dattan = dattan * (100 + dungeonclearnum * 10) / 100; // ダンジョンクリア数
						dattan = AppData.ClampMax(dattan, 100);

						SetMeterParamRank(i, FANACT_ANIME[3] - FANACT_ANIME[2], d.rankPoint_, 100, d.rank_, 6, dattan);
						SetMeterParamDispAdd(i, evaid, d.rankPoint_);
					}
					else
					{
						int ev = data.FanActData.GetFanEva(data.FanActData.fa_id[i]);

						// The base gain comes from d.rank_ against the 0..6 rank range and this
						// evaluation's eff_ pair.
						int dattan = GameUtil.RateConvert(d.rank_, 0, 6, d.eff_[evaid][0], d.eff_[evaid][1], true);

						dattan = dattan * (100 + dungeonclearnum * 10) / 100; // ダンジョンクリア数

						// The percentage multiplier is chosen by the target-arrow count of the
						// action's current image.
						dattan = dattan * data.FanActData.ADDTARGETFAN_MULTI[d.targetUpArrowNum_[d.actImg_]] / 100;

						int targetEva = data.FanActData.GetFanEva(0);
						int maxValue = data.FanActData.GetFanDispParam(targetEva, 0);

						// tt is the fan count in the action's image category as a percentage of
						// the display maximum for evaluation 0. It stays 0 when that maximum is 0,
						// which avoids dividing by zero.
						int tt = 0;
						if (maxValue > 0)
						{
							tt = udat_.fanCategoryNum_[d.actImg_] * 100 / maxValue;
						}

						int task = GameUtil.RateConvert(tt, 15, 50, 100, 10, true);

						dattan = dattan * task / 100; // 割合の計算

						task = GameUtil.RateConvert(udat_.fanCategoryNum_[d.actImg_], 1000, 5000, 100, 15, true);

						dattan = dattan * task / 100; // 固定値の添加

						// Rounds down to a multiple of 10, e.g. 1237 becomes 1230.
						dattan -= dattan % 10;

						// The meter for this evaluation is capped at 10000.
						SetMeterParam(i, FA2_ANIME_TIME[6] - FA2_ANIME_TIME[5], ev, 10000, dattan);

						SetMeterParamDispAdd(i, evaid, data.FanActData.GetFanDispParam(ev, evaid));
					}
				}

				// Takes the first 11 members, so memberPDataist_ must hold at least 11 entries,
				// then shuffles them by swapping each position with a random one.
				ary1 = new java.util.Vector();

				// シャッフルして並び替える
				for (int i = 0; i < 11; i++)
				{
					ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
				}

				for (int i = 0; i < ary1.Size(); i++)
				{
					data.PlayerData pd = (data.PlayerData)ary1.ElementAt(i);

					int ri = GameUtil.Random(ary1.Size());

					if (ri == i)
					{
						continue;
					}

					ary1.SetElementAt(ary1.ElementAt(ri), i);
					ary1.SetElementAt(pd, ri);
				}
			}
			else if (type_ == TYPE_FAN_GET_FANBONUS)
			{
				// Same 11-member shuffle as the effect screen above.
				ary1 = new java.util.Vector();

				// シャッフルして並び替える
				for (int i = 0; i < 11; i++)
				{
					ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
				}

				for (int i = 0; i < ary1.Size(); i++)
				{
					data.PlayerData pd = (data.PlayerData)ary1.ElementAt(i);

					int ri = GameUtil.Random(ary1.Size());

					if (ri == i)
					{
						continue;
					}

					ary1.SetElementAt(ary1.ElementAt(ri), i);
					ary1.SetElementAt(pd, ri);
				}
			}
			else if (type_ == TYPE_FAN_BONUS_FANNUM)
			{
			}
			else if (type_ == TYPE_SPONSOR_TOP)
			{
				// State-1 sponsors are listed first, then state-2 ones. State-0 entries are
				// skipped, and the form pops if nothing is listed.
				ary1 = new java.util.Vector();

				for (int i = 0; i < apdat_.sponsorData_.Length; i++)
				{
					data.SponsorData d = apdat_.sponsorData_[i];

					if (d.state_ == 0)
					{
						continue;
					}

					if (d.state_ == 1)
					{
						ary1.AddElement(apdat_.sponsorData_[i]);
					}
				}

				for (int i = 0; i < apdat_.sponsorData_.Length; i++)
				{
					data.SponsorData d = apdat_.sponsorData_[i];

					if (d.state_ == 0)
					{
						continue;
					}

					if (d.state_ == 2)
					{
						ary1.AddElement(apdat_.sponsorData_[i]);
					}
				}

				if (ary1.Size() == 0)
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_SPONSOR || type_ == 50)
			{
				// Starts with the sponsors in the sponsorMain_ slots, skipping -1 for an empty
				// slot. TYPE_SPONSOR then appends state-1 sponsors, and both types append state-2
				// sponsors.
				ary1 = new java.util.Vector();

				// 編成画面
				for (int i = 0; i < udat_.sponsorMain_.Length; i++)
				{
					if (udat_.sponsorMain_[i] == -1)
					{
						continue;
					}

					data.SponsorData d = apdat_.sponsorData_[udat_.sponsorMain_[i]];

					ary1.AddElement(d);
				}

				if (type_ == TYPE_SPONSOR)
				{
					// 交渉画面
					for (int i = 0; i < apdat_.sponsorData_.Length; i++)
					{
						data.SponsorData d = apdat_.sponsorData_[i];

						if (d.state_ == 0)
						{
							continue;
						}

						if (d.state_ == 1)
						{
							ary1.AddElement(apdat_.sponsorData_[i]);
						}
					}
				}

				for (int i = 0; i < apdat_.sponsorData_.Length; i++)
				{
					data.SponsorData d = apdat_.sponsorData_[i];

					if (d.state_ == 0)
					{
						continue;
					}

					if (d.state_ == 2)
					{
						// A state-2 sponsor already placed from a main slot is not added a second
						// time.
						if (ary1.IndexOf(d) != -1) continue;

						ary1.AddElement(d);
					}
				}
			}
			else if (type_ == TYPE_SPONSOR2)
			{
				data.SponsorData d = sponsorData_;

				textLay_ = new bririlin.unity.ui.TextLayout();
				textLay_.SetSize(124, 47);
				textLay_.SetColor(SC_WINDOW_WHITE);
				textLay_.SetLineSpace(5);
				textLay_.SetText(d.explain_);
				textLay_.Flush();

				ary1 = new java.util.Vector();

				// 交渉画面
				for (int i = 0; i < apdat_.sponsorData_.Length; i++)
				{
					data.SponsorData d2 = apdat_.sponsorData_[i];

					if (d2.state_ == 0)
					{
						continue;
					}

					if (d2.state_ == 1)
					{
						ary1.AddElement(d2);
					}
				}

				// page_ is sponsorData_'s position among state-1 sponsors, or -1 if it is not one
				// of them.
				page_ = ary1.IndexOf(d);
			}
			else if (type_ == TYPE_SPONSOR_EF3)
			{
				data.SponsorData sd = sponsorData_;

				// The negotiation result is recorded before the BGM and get effect start.
				udat_.SetNegotiateResult(sd.feelPt_, sd.negoDifficult_, type_);

				apdat_.PlayBgm(1);

				CreateSponsorGetEffect();

				valueAry = new int[6];

				// For costType_ 2, SubForm(12) is pushed whether or not feelPt_ reaches 100. The
				// state changes to 2 only when it does.
				if (sd.costType_ == 2)
				{
					sd.feelPt_ = UserData.NEGOTIATE_RESULT_DISPVALUE[3]; // 星獲得確定の為に水増し

					if (sd.feelPt_ >= 100)
					{
						sd.ChangeState(2);
					}
					
					Push(new SubForm(12));
				}
			}
			else if (type_ == TYPE_SPONSOR_CONTRACT)
			{
			}
			else if (type_ == TYPE_SPONSOR_MAIN_TOP)
			{
				ary1 = new java.util.Vector();

				for (int i = 0; i < apdat_.sponsorData_.Length; i++)
				{
					data.SponsorData d = apdat_.sponsorData_[i];

					if (d.state_ == 0)
					{
						continue;
					}

					if (d.state_ == 1)
					{
						ary1.AddElement(apdat_.sponsorData_[i]);
					}
				}

				for (int i = 0; i < apdat_.sponsorData_.Length; i++)
				{
					data.SponsorData d = apdat_.sponsorData_[i];

					if (d.state_ == 0)
					{
						continue;
					}

					if (d.state_ == 2)
					{
						ary1.AddElement(apdat_.sponsorData_[i]);
					}
				}

				// Copies the current main slots into temp_sponsorMain_. The loop runs to temp's
				// length, so sponsorMain_ must be at least that long.
				for (int i = 0; i < udat_.temp_sponsorMain_.Length; i++)
				{
					udat_.temp_sponsorMain_[i] = udat_.sponsorMain_[i];
				}
			}
			else if (type_ == TYPE_TENANT_STRENGTH || type_ == TYPE_TENANT_VAC)
			{
				ary1 = new java.util.Vector();

				for (int i = 0; i < apdat_.tenantData_.Length; i++)
				{
					data.TenantData t = apdat_.tenantData_[i];

					// TYPE_TENANT_VAC lists only tenants with flag bit 4 set, excluding the
					// stadium and both training areas. Both types list only tenants with non-zero
					// state.
					if (type_ == TYPE_TENANT_VAC && BitUtil.Check(t.flag_, 4) == false)
					{
						continue;
					}

					if (type_ == TYPE_TENANT_VAC)
					{
						if (t.id_ == data.TenantData.TENANT_ID_STADIUM)
						{
							continue;
						}
						else if (t.id_ == data.TenantData.TENANT_ID_TRAININGAREA)
						{
							continue;
						}
						else if (t.id_ == data.TenantData.TENANT_ID_TRAININGAREA_SPRED)
						{
							continue;
						}
					}

					if (t.state_ != 0)
					{
						ary1.AddElement(t);
					}
				}

				if (ary1.Size() == 0)
				{
					return Pop();
				}

				// The explanation layout is built only when the first listed tenant is a training
				// area or stadium tenant.
				data.TenantData t2 = (data.TenantData)ary1.ElementAt(0);

				if (t2.IsTAreaOrStadiumTenant())
				{
					textLay_ = new bririlin.unity.ui.TextLayout();
					textLay_.SetSize(192, 33);
					textLay_.SetColor(SC_WINDOW_BLACK);
					textLay_.SetLineSpace(5);
					textLay_.SetText(t2.explain_);
					textLay_.Flush();
				}
			}
			else if (type_ == TYPE_TENANT_STRENGTH + 2)
			{
			}
			else if (type_ == TYPE_TENANT_STRENGTH2)
			{
			}
			else if (type_ == TYPE_TENANT_LVUP)
			{
				data.TenantData t = apdat_.tenantData_[tenantDataId_];

				// param[0] feeds the price meter, param[1] the keep-cost meter, and param[4+i]
				// research meter 2+i.
				int[] param = t.GetLvUpAddParam();

				SetMeterParam(0, TLUP_ANIME_TIME[5] - TLUP_ANIME_TIME[4], t.paramUsePrice_, int.MaxValue, param[0]);
				SetMeterParam(1, TLUP_ANIME_TIME[5] - TLUP_ANIME_TIME[4], t.paramKeepCost_, int.MaxValue, param[1]);

				for (int i = 0; i < t.paramResearch_.Length; i++)
				{
					SetMeterParam(2 + i, TLUP_ANIME_TIME2[3] - TLUP_ANIME_TIME2[2], t.paramResearch_[i], int.MaxValue, param[4 + i]);
				}
			}
			else if (type_ == TYPE_TRAINING_TOP)
			{
				// First pass: clears any TRA_PLAYER slot whose uid no longer belongs to a current
				// member.
				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
				{
					if (data.TrainingData.TRA_PLAYER[i] == -1)
					{
						continue;
					}

					bool isAlready = false;

					for (int j = 0; j < udat_.memberPDataist_.Size(); j++)
					{
						data.PlayerData pd = (data.PlayerData)udat_.memberPDataist_.ElementAt(j);

						if (data.TrainingData.TRA_PLAYER[i] == pd.uid_)
						{
							isAlready = true;
							break;
						}
					}

					if (isAlready == false)
					{
						data.TrainingData.TRA_PLAYER[i] = -1;
					}
				}

				// Second pass: each empty slot takes the first member not already assigned. A slot
				// stays -1 once every member is used.
				bool isAlready2 = false;

				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
				{
					if (data.TrainingData.TRA_PLAYER[i] != -1)
					{
						continue;
					}

					for (int u = 0; u < udat_.memberPDataist_.Size(); u++)
					{
						data.PlayerData pd = (data.PlayerData)udat_.memberPDataist_.ElementAt(u);

						isAlready2 = false;

						for (int j = 0; j < data.TrainingData.TRA_PLAYER.Length; j++)
						{
							if (pd.uid_ == data.TrainingData.TRA_PLAYER[j])
							{
								isAlready2 = true;
								break;
							}
						}

						if (isAlready2 == false)
						{
							data.TrainingData.TRA_PLAYER[i] = pd.uid_;

							break;
						}
					}
				}

				// Remaps TRA_SELECT_TRA to the entry with the same elementIndex_ whose elementLv_
				// equals the user's current level for that category. If no entry matches, or an
				// exception is thrown, the selection is left unchanged.
				if (data.TrainingData.TRA_SELECT_TRA >= 0 && data.TrainingData.TRA_SELECT_TRA < apdat_.trainingData_.Length)
				{
					try
					{
						data.TrainingData original = apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];

						for (int i = 0; i < apdat_.trainingData_.Length; i++)
						{
							data.TrainingData t = apdat_.trainingData_[i];

							if (t.elementLv_ == udat_.trainingCategory_[original.elementIndex_][0] && 
								t.elementIndex_ == original.elementIndex_)
							{
								data.TrainingData.TRA_SELECT_TRA = i;
								break;
							}
						}
					}
					catch (Exception e)
					{
					}
				}

				// With this debug flag set, a connection-error dialog is pushed and its result is
				// returned.
				if (cfg.MyConfig.DEBUG_CH_ERROR_DIALOG)
				{
					dialog_ = new SubForm(TYPE_HTTP_CONNECT_ERR);

					return formMan_.Push(dialog_);
				}
			}
			else if (type_ == TYPE_TRAINING_T)
			{
				// Adds at most one entry per category: the first state-1 training at the user's
				// current level for it. Categories without a match add nothing, so list positions
				// need not equal category indices.
				ary1 = new java.util.Vector();

				for (int i = 0; i < udat_.trainingCategory_.Length; i++)
				{
					int lv = udat_.trainingCategory_[i][0];

					for (int j = 0; j < apdat_.trainingData_.Length; j++)
					{
						data.TrainingData trainingData = apdat_.trainingData_[j];

						if (trainingData.state_ != 1)
						{
							continue;
						}
						if (trainingData.elementLv_ == lv && 
							trainingData.elementIndex_ == i)
						{
							ary1.AddElement(trainingData);
							break;
						}
					}
				}

				// Advances select_ r steps from its current value, wrapping, while keeping it
				// inside a 5-row window. Example: select_ 0, scroll 0, r 7 ends with select_ 7,
				// scrollValue_ 3.
				if (data.TrainingData.TRA_SELECT_TRA != -1)
				{
					int r = ary1.IndexOf(apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA]);

					if (r == -1)
					{
						select_ = 0;
						scrollValue_ = 0;
					}
					else
					{
						for (int i = 0; i < r; i++)
						{
							select_++;
							select_ %= ary1.Size();

							int xxx = 5;

							if (scrollValue_ > select_)
							{
								scrollValue_ = select_;
							}

							if (scrollValue_ + xxx <= select_)
							{
								scrollValue_ = select_ - xxx + 1;
							}
						}
					}
				}
			}
			else if (type_ == TYPE_TRAINING_P)
			{
				// Lists all members except those assigned to other training slots. The player in
				// slot value2_ stays selectable.
				ary1 = new java.util.Vector();

				for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
				{
					ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
				}

				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++)
				{
					if (data.TrainingData.TRA_PLAYER[i] == -1)
					{
						continue;
					}

					if (value2_ == i)
					{
						continue;
					}

					data.PlayerData pd = game.UserData.GetPlayerDataFromUid(data.TrainingData.TRA_PLAYER[i]);

					ary1.RemoveElement(pd);
				}

				// When slot value1_ has a player, the cursor starts on that player, falling back
				// to 0 if that player is not in the list.
				if (data.TrainingData.TRA_PLAYER[value1_] != -1)
				{
					data.PlayerData pd = game.UserData.GetPlayerDataFromUid(data.TrainingData.TRA_PLAYER[value1_]);

					select_ = ary1.IndexOf(pd);
					if (select_ == -1)
					{
						select_ = 0;
					}

					// 8-row window. For example, select_ 10 with scroll 0 moves scrollValue_ to 3.
					int xxx = 8;

                    if (scrollValue_ > select_)
                    {
                        scrollValue_ = select_;
                    }

                    if (scrollValue_ + xxx <= select_)
                    {
                        scrollValue_ = select_ - xxx + 1;
                    }
                }
			}
			else
			{
				// Every other type_ is set up by Init2_1.
				return Init2_1();
			}

			return true;
		}
	}
}
