/*
 * Init prepares a SubForm for the screen its type_ selects, before it is shown. It resets shared
 * counters and sets the soft-key labels from a per-type table. Then each type does one of three
 * kinds of setup: it builds its menu with AddMenu calls, fills the working Vectors ary1 and ary2
 * from the user's members or from app data, or precomputes values for item use and a victory
 * scene. When a type finds nothing to show, it returns Pop() instead of true, sometimes after
 * pushing a dialog or another SubForm or running an event. Any type not matched here is handed to
 * Init2.
 */
using System;
using java.lang;
using java.util;
using data;
using game;
using main;
using form;
using UnityEngine;
using bririlin;
using bririlin.unity;
using bririlin.unity.m3d4;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
namespace form
{
	
	public partial class SubForm:MyFormBase, JRunnable
		{
			/// <summary>
			/// Returns true when the form is ready. It returns Pop()'s result when a branch bails
			/// out, and Init2's result for types not listed here.
			/// </summary>
			public override bool  Init()
			{
				err_method = "init()";
				base.Init();
				// The user-data instance is fetched before any branch, because most branches read
				// its event flags or its member list.
				udat_ = game.UserData.GetInstance();
                canvas_.DecideKeyState();
				
				jingle_ = - 1;
				frame_ = 0;
				// softLabels_ is indexed by type_, so type_ must be a valid row. Each row gives
				// two indices into AppData.softLabels_, and label2_2 is reused by type 11 below.
				int label2_1 = SubForm.softLabels_[type_][0];
				int label2_2 = SubForm.softLabels_[type_][1];
				SetSoftLabel(AppData.softLabels_[label2_1], AppData.softLabels_[label2_2], null, null);
				
				// Only types 2 and 3 clear menus_ before adding entries. The other menu types call
				// AddMenu without clearing it first.
				if (type_ == 2)
				{
					menus_ = null;
                    bool flag = false;
                    flag = true;    //always visible member menu
					AddMenu(0, 1);
					AddMenu(1, 1);
                    if (flag == true)
                    {
                        AddMenu(2, 1);
                    }
					AddMenu(3, 1);
                    // Menu 5 is added if any one of flags 64, 256 or 1024 is set. In call order it
                    // lands between menus 3 and 4.
                    if (udat_.ChEventFlg(64) || udat_.ChEventFlg(256) || udat_.ChEventFlg(1024))
					{
						AddMenu(5, 1);
					}
					AddMenu(4, 1);
					AddMenu(6, 1);
				}
				else if (type_ == 3)
				{
					menus_ = null;
					AddMenu(10, 1);
					AddMenu(11, 1);
				}
				else if (type_ == 4)
				{
					AddMenu(12, 1);
					AddMenu(13, 1);
					AddMenu(14, 1);
				}
				else if (type_ == 5)
				{
					// In type 5, each menu is gated on its own event flag, except menu 18, which
					// is always added. TYPE_MEMBER_EXPLAIN_P is used here as the flag id.
					if (udat_.ChEventFlg(16) == true)
					{
						AddMenu(15, 1);
					}
					if (udat_.ChEventFlg(2) == true)
					{
						AddMenu(16, 1);
					}
					if (udat_.ChEventFlg(SubForm.TYPE_MEMBER_EXPLAIN_P) == true)
					{
						AddMenu(17, 1);
					}
					AddMenu(18, 1);
				}
				else if (type_ == 7)
				{
					AddMenu(19, 1);
					AddMenu(20, 1);
					AddMenu(21, 1);
					AddMenu(22, 1);
					AddMenu(7, 1);
					AddMenu(8, 1);
				}
				else if (type_ == 8)
				{
					AddMenu(23, 1);
					AddMenu(24, 1);
					AddMenu(10, 1);
					AddMenu(11, 1);
                    // Menu 31 is added only when system-save slot 15 holds exactly 1.
                    if (apdat_.sysSave_.ints[15] == 1)
					{
                        AddMenu(31, 1);
					}
					AddMenu(26, 1);
				}
				else if (type_ == 11)
				{
					
					// Lays out the manual page at page_. Jp() selects a 146-wide box with line
					// space 6; otherwise the box is 186 wide with line space 8 and font size 10.
					// Flush runs after all settings.
					textLay_ = new TextLayout(false, true);
					if (Jp())
					{
						textLay_.SetSize(146f, 124f);
						textLay_.SetLineSpace(6);
					}
					else
					{
						textLay_.SetSize(186f, 124f);
						textLay_.SetLineSpace(8);
						textLay_.SetFontSize(10);
					}
					textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
                    textLay_.SetText(apdat_.manualTexts_[this.page_]);
					textLay_.Flush();
					
					anime_cnt = 0;
					anime_mode = 0;
                    // In soccer-form mode, the left label is replaced by entry 0 while the right
                    // label is kept.
                    if (UserData.isSoccerForm_ == true)
                    {
                        SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[label2_2], null, null);
                    }
				}
				else if (type_ == 12)
				{
					InitDialog("ゲームセーブ中", System.String.Empty);
				}
				else if (type_ == 13)
				{
				}
				else if (type_ == 15)
				{
					// The high score is read before SetClearPoint runs, so the stored value is the
					// one from just before that call.
					apdat_.PlayBgm(5);
					this.clearPoint_highScore = apdat_.GetHighScore();
					udat_.SetClearPoint();
				}
				else if (type_ == 9 || type_ == 10)
				{
				}
				else if (type_ == 18)
				{
					AddMenu(27, 1);
					AddMenu(28, 1);
					AddMenu(29, 1);
				}
				else if (type_ == 19 || type_ == 20)
				{
				}
				else if (type_ == 21)
				{
					// The formation list is emptied first so a repeated Init does not duplicate
					// entries. It is then refilled, in array order, with formations whose state_
					// is 1.
					if (udat_.editTest_formation.Size() > 0)
						udat_.editTest_formation.RemoveAllElements();
					for (int i = 0; i < apdat_.formationData_.Length; i++)
					{
						FormationData fd = apdat_.formationData_[i];
						if (fd.state_ == 1)
						{
							udat_.editTest_formation.AddElement(apdat_.formationData_[i]);
						}
					}
					FormationData cur = apdat_.formationData_[udat_.selectFormationId_];
					// Example: states [1,0,1] with selected id 2 give the list [f0,f2], so cur_i
					// is 1. If the selected formation is absent, et_cur[1] keeps its old value.
					int cur_i = udat_.editTest_formation.IndexOf(cur);
					if (cur_i != - 1)
						udat_.et_cur[1] = cur_i;
					udat_.SetEditForPos(false);
				}
				else if (type_ == 22 || type_ == 23)
				{
					
					ary1 = new Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						PlayerData p = (PlayerData) udat_.memberPDataist_.ElementAt(i);
						ary1.AddElement(p);
					}
					if (type_ == 23)
					{
						if (playerData_ == null)
							return Pop();
						int uid = playerData_.uid_;
						// Only the first 11 members are checked, so at least 11 must exist. Of
						// those, all are removed except the one whose uid_ matches. Example: with
						// 14 members and member 3 selected, ary1 ends as member 3 plus members 11
						// to 13.
						for (int i = 0; i < 11; i++)
						{
							PlayerData p = (PlayerData) udat_.memberPDataist_.ElementAt(i);
							if (p.uid_ == uid)
								continue;
							ary1.RemoveElement(p);
						}
						
						if (ary1.Size() == 0)
						{
							apdat_.ExecEvent(11, null, null);
							return Pop();
						}
					}
				}
				else if (type_ == 24)
				{
					ary1 = new Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
					}
					// page_ becomes -1 if playerData_ is not in the list. The popularity call runs
					// on every Init for each member with 50 or more matches.
					page_ = ary1.IndexOf(playerData_);
					for (int i = 0; i < ary1.Size(); i++)
					{
						PlayerData p = (PlayerData) ary1.ElementAt(i);
                        if (p.matchNum_ >= 50)
							p.SetPopularGet(5);
					}
				}
				else if (type_ == 25)
				{
				}
				else if (type_ == 26 || type_ == 27)
				{
					ary2 = new Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						ary2.AddElement((PlayerData) udat_.memberPDataist_.ElementAt(i));
					}
					page_ = ary2.IndexOf(playerData_);
				}
				else if (type_ == 28)
				{
					
					ary1 = new Vector();
					PlayerData pd = playerData_;
					for (int i = 0; i < pd.skillDiscover_.Length; i++)
					{
						// Collects the indices of discovered skills whose rank_ is below 10. If
						// there are none, a dialog is pushed and the form pops.
						if (pd.skillDiscover_[i] == true && apdat_.skillData_[i].rank_ < 10)
						{
							ary1.AddElement(new JInteger(i));
						}
					}
					if (ary1.Size() == 0)
					{
						Push(MakeDialog("スキルを習得していません"));
						return Pop();
					}
				}
				else if (type_ == 29 || type_ == SubForm.TYPE_INFO_ITEMALL)
				{
					
					ary1 = new Vector();
					for (int i = 0; i < apdat_.itemData_.Length; i++)
					{
						ItemData id = apdat_.itemData_[i];
						// Keeps the items the user holds, skipping those whose type_ equals that
						// constant. If none remain, event 217 runs and the form pops.
						if (id.haveNum_ > 0 && id.type_ != SubForm.TYPE_LUCKYTARGET_PRIZELIST)
							ary1.AddElement(id);
					}
					if (ary1.Size() == 0)
					{
						apdat_.ExecEvent(217, null, null);
						return Pop();
					}
					
					ary2 = new Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						ary2.AddElement((PlayerData) udat_.memberPDataist_.ElementAt(i));
					}
					select_ = ItemTopSelect_Value;
					page_ = 0;
					if (type_ == 29)
					{
						page_ = ary2.IndexOf(playerData_);
					}
					// For the all-items view, the first member becomes playerData_, since page_
					// stays 0. This needs at least one member.
					if (type_ == SubForm.TYPE_INFO_ITEMALL)
					{
						playerData_ = (PlayerData) ary2.ElementAt(page_);
					}
				}
				else if (type_ == 30)
				{
					PlayerData pd = playerData_;
					ItemData id = itemData_;
					id.randUp_ = 0;
					// A roll below 30 sets randUp_ to 1, a roll from 30 to 49 sets it to -1, and
					// any other roll leaves it 0.
					int rand = game.GameUtil.Random(SubForm.TYPE_WORLDMAP);
					if (rand < 30)
						id.randUp_ = 1;
					else if (rand < 50)
						id.randUp_ = - 1;
					if (id.type_ == 1)
					{
						value1_ = pd.GetTired();
						// Integer division truncates the reduction before it is subtracted, and
						// the result is clamped at 0.
						int d_tired = (id.valueElse_ * pd.GetTiredMax()) / SubForm.TYPE_WORLDMAP;
						value2_ = main.AppData.ClampMin(value1_ - d_tired, 0);
					}
					else if (id.type_ == 4)
					{
						// Snapshots level and experience into the temp fields so the gain of
						// temp_addExp can be stepped from a known start.
						pd.temp_lv = pd.lv_;
						pd.temp_exp = pd.exp_;
						pd.temp_anime = 0;
						pd.temp_lvUp = false;
						pd.temp_addExp = id.valueElse_;
					}
					else if (id.type_ == 8 || id.type_ == 9)
					{
						value1_ = pd.auraPoint_;
						// The aura rises by a share of 10000 scaled by valueElse_ and is capped at
						// 10000.
						value2_ = main.AppData.ClampMax(pd.auraPoint_ + ((10000 * id.valueElse_) / SubForm.TYPE_WORLDMAP), 10000);
					}
				}
				else if (type_ == 31)
				{
					ItemData id = itemData_;
					PlayerData pd = playerData_;
					pd.UpdatePhysicalParam();
					ary1 = new Vector();
					for (int i = 0; i < apdat_.categoryData_.Length; i++)
					{
						CategoryData cd = apdat_.categoryData_[i];
						// Bit i of changeCategoryFlag_ selects category i.
						if (bririlin.unity.util.BitUtil.Check(id.changeCategoryFlag_, 1 << i))
						{
							ary1.AddElement(new JInteger(cd.id_));
						}
					}
					// Pads ary1 with -1 to at least 9 entries and then to a multiple of 3.
					// Example: 4 matches become 9 entries; 10 matches become 12.
					while (ary1.Size() < 9)
					{
						ary1.AddElement(new JInteger(- 1));
					}
					while (ary1.Size() % 3 != 0)
					{
						ary1.AddElement(new JInteger(- 1));
					}
				}
				else if (type_ == SubForm.TYPE_MEMBER_EXPLAIN_P)
				{
					
				}
				else if (type_ == SubForm.TYPE_LEAGUEINFO)
				{
					// A join state of 1 runs event 19 with the quest match name and pops, and a
					// state of 2 just pops. Otherwise, the league path pops if league_setu_ is the
					// last index of matchEnemy_; if not, it fills the ranking into ary1 and ary2.
					int start = udat_.GetMatchInfoJoin();
					if (start == 1)
					{
						QuestMatchData qm = (QuestMatchData) apdat_.qmData_[udat_.selectQmId_];
						apdat_.ExecEvent(19, qm.name_, null);
						return Pop();
					}
					else if (start == 2)
					{
						return Pop();
					}
					LeagueData ld = (LeagueData) apdat_.leagueData_[udat_.selectLeagueId_];
					int s_setu = udat_.league_setu_;
					if (s_setu == ld.matchEnemy_.Length - 1)
					{
						return Pop();
					}
					ary1 = new Vector();
					ary2 = new Vector();
					TeamData.SetScoreRanking(ld, ary1, ary2);
				}
				else if (type_ == SubForm.TYPE_LEAGUESELECT_NEW)
				{
					int start = udat_.GetMatchInfoJoin();
					if (start == 0)
					{
						// With join state 0, the form is replaced by a league-info SubForm.
						Push(new SubForm(SubForm.TYPE_LEAGUEINFO, 0));
						return Pop();
					}
					textLay_ = new TextLayout();
					leagueData_.SetLeagueInfoExplain(textLay_);

					Vector m = new Vector();
					for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
					{
						m.AddElement(udat_.memberPDataist_.ElementAt(i));
					}
					// Shuffles the copied member list by swapping each position with a random one.
					for (int i = 0; i < m.Size(); i++)
					{
						PlayerData p = (PlayerData) m.ElementAt(i);
						int r = game.GameUtil.Random(m.Size());
						if (r == i)
							continue;
						m.SetElementAt(m.ElementAt(r), i);
						m.SetElementAt(p, r);
					}
					
					ary1 = new Vector();
					// Picks three members. The captain goes first if present; the rest come from
					// the front of the shuffled list, so two or three members must be left after
					// the captain is handled.
					for (int i = 0; i < 3; i++)
					{
						if (i == 0)
						{
							PlayerData p = (PlayerData) udat_.GetCaptainData();
							if (p != null && m.IndexOf(p) != - 1)
							{
								ary1.AddElement(p);
								m.RemoveElement(p);
								continue;
							}
						}
						ary1.AddElement(m.ElementAt(0));
						m.RemoveElementAt(0);
					}
				}
				else if (type_ == 35)
				{
				}
				else if (type_ == SubForm.TYPE_MATCHNEXT)
				{
					int start = udat_.GetMatchInfoJoin();
					if (start == 0)
					{
						LeagueData ld = (LeagueData) apdat_.leagueData_[udat_.selectLeagueId_];
						int s_setu = udat_.league_setu_;
						if (s_setu == ld.matchEnemy_.Length - 1)
						{
							return Pop();
						}
					}
					// Join state 0 or 1 starts the battle setup. Every path in this branch ends in
					// Pop().
					if (start == 0 || start == 1)
					{
						apdat_.frmGame_.state_ = 1;
						apdat_.frmGame_.SetBattleData();
						return Pop();
					}
					return Pop();
				}
				else if (type_ == SubForm.TYPE_MATCHEND)
				{
				}
				else if (type_ == SubForm.TYPE_MATCH_VICTORY)
				{
					int mmax = udat_.memberPDataist_.Size();
					zsort_mhobj = new int[mmax][];
					for (int i = 0; i < zsort_mhobj.Length; i++)
					{
						zsort_mhobj[i] = new int[2];
					}
					w_vic_pos = new Vector3D[mmax];
					w_vic_data = new int[mmax][];
					for (int i = 0; i < w_vic_pos.Length; i++)
					{
						// Members sit in a three-by-three grid that repeats every 9 members.
						// Example: i=4 gives column 1 and row 1, so xmin is TYPE_TRAINING_P+40 and
						// ymax is DEF_WSIZE_W7-13.
						int xmin = (i % 9) % 3 * TYPE_TRAINING_P + 40;
						int ymax = DEF_WSIZE_W7 - ((i % 9) / 3) * 13;
						w_vic_pos[i] = new Vector3D();
						if (i == 7)
						{
							int r1 = game.GameUtil.Random(TYPE_WORLDMAP);
							int r2 = game.GameUtil.Random(TYPE_WORLDMAP);
							// For member 7 only, rolls with r1 from 25 to 75 and r2 at most 50 are
							// remapped. r1 values below 50 are squeezed into 0–25, and the rest
							// are moved to a higher band.
							if (r1 >= 25 && r1 <= 75 && r2 <= 50)
							{
								if (r1 < 50)
								{
									r1 = game.GameUtil.RateConvert(r1, 25, 50, 0, 25, true);
								}
								else
								{
									r1 = game.GameUtil.RateConvert(r1, 50, TYPE_TENANT_LVUP, TYPE_TENANT_LVUP, TYPE_LUCKYTARGET_PRIZELIST, true);
								}
							}
							w_vic_pos[i].x_ = game.GameUtil.RateConvert(r1, 0, TYPE_LUCKYTARGET_PRIZELIST, xmin, xmin + TYPE_TRAINING_P, true);
							w_vic_pos[i].z_ = game.GameUtil.RateConvert(r2, 0, TYPE_LUCKYTARGET_PRIZELIST, ymax, ymax - 13, true);
						}
						else
						{
							w_vic_pos[i].x_ = game.GameUtil.RateConvert(game.GameUtil.Random(TYPE_WORLDMAP), 0, TYPE_LUCKYTARGET_PRIZELIST, xmin, xmin + TYPE_TRAINING_P, true);
							w_vic_pos[i].z_ = game.GameUtil.RateConvert(game.GameUtil.Random(TYPE_WORLDMAP), 0, TYPE_LUCKYTARGET_PRIZELIST, ymax, ymax - 13, true);
						}
						PlayerData p = (PlayerData) udat_.memberPDataist_.ElementAt(i);
						w_vic_data[i] = new int[2];
						w_vic_data[i][0] = p.uid_;
						// Each member keeps its uid and a random value from 5 to 24.
						w_vic_data[i][1] = game.GameUtil.Random(20) + 5;
					}
					for (int i = 0; i < w_vic_pos.Length; i++)
					{
						zsort_mhobj[i][0] = i;
						zsort_mhobj[i][1] = (int) w_vic_pos[i].z_;
					}
					// Exchange sort that orders the (index, z) pairs by ascending z.
					for (int i = 0; i < zsort_mhobj.Length - 1; i++)
					{
						for (int j = zsort_mhobj.Length - 1; j > i; j--)
						{
							if (zsort_mhobj[i][1] > zsort_mhobj[j][1])
							{
								int tmp = zsort_mhobj[j][1];
								zsort_mhobj[j][1] = zsort_mhobj[i][1];
								zsort_mhobj[i][1] = tmp;
								tmp = zsort_mhobj[j][0];
								zsort_mhobj[j][0] = zsort_mhobj[i][0];
								zsort_mhobj[i][0] = tmp;
							}
						}
					}
					
					// Five slots, with go-rate 0 at both ends and 200 in the middle three.
					fw_goRate = new int[]{0, 200, 200, 200, 0};
					fw_cnt = new int[5];
					fw_pos = new int[5][];
					fw_zsort = new int[5][];
					for (int i = 0; i < 5; i++)
					{
						fw_pos[i] = new int[2];
						fw_zsort[i] = new int[2];
					}
					fw_commonWait = 5;
				}
				else
					return Init2();
				// Types with empty branches reach this point with no setup beyond the common
				// resets.
				return true;
			}
		}
}
