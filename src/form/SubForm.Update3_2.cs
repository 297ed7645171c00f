/*
 * Handles per-frame input for several SubForm dialog types and draws the pop-up menus and the
 * bottom status panel. Update3_2 branches on type_ and uses key and soft-label input to advance
 * frame_, page_, value1_, select_ or scrollValue_. It returns Pop() when a dialog ends, false
 * after handing control to the game form, and true to keep running. AddMenu fills menus_ with
 * {menuId, state} pairs, which DrawMenu lays out and FrameMenu navigates through the shared
 * select_ and frame_, so menus must be added before either is used. DrawMenu_btmInfo reads league,
 * quest-match, rank and fan data for the status panel.
 */
using System;
using cfg;
using data;
using friend;
using game;
using java.lang;
using java.util;
using bririlin.common;
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.ui;
using main;
using surface;
using system.form;
using UnityEngine;
using Canvas = bririlin.unity.ui.Canvas;
using Debug = UnityEngine.Debug;
using Graphics = bririlin.unity.ui.Graphics;

namespace form
{

	public partial class SubForm : MyFormBase, JRunnable
	{
		/// <summary>
		/// Types not matched below, including TYPE_RESTORE, fall through to the final return true.
		/// TYPE_USER_SEND and TYPE_MIGRATION are handled by their own methods.
		/// </summary>
		private bool Update3_2()
		{
			if (type_ == 110)
			{
				UpdateEffect();
				// Checking page_ == 0 keeps the jingle from replaying when page 1 restarts frame_
				// at 0.
				if (page_ == 0 && frame_ == 1)
				{
					apdat_.PlayJingle(18);
				}
				// The first press of key 1048576 skips the rank-up animation to the last frame
				// listed in CLUBRANKUP_ANIME. The next press moves to page 1 and starts the panel
				// effect. On page 1, a press below frame 20 jumps to 20, and a later press closes
				// the form.
				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TRADE_CHECK))
				{
					if (page_ == 0)
					{
						if (frame_ < CLUBRANKUP_ANIME[CLUBRANKUP_ANIME.Length - 1])
						{
							frame_ = CLUBRANKUP_ANIME[CLUBRANKUP_ANIME.Length - 1];
						}
						else
						{
							page_ = 1;
							frame_ = 0;
							AddEffectAnime(AppData.EFID_WIN_GETPANELITEM_EFF, TYPE_REVIEW, TYPE_YEAR_STUDIO, 0, 0);
						}
					}
					else if (frame_ < 20)
					{
						frame_ = 20;
					}
					else
					{
						return Pop();
					}
				}
			}
			else if (type_ == TYPE_EVENT_QUESTMATCH_VICTORY)
			{
				if (frame_ == 1)
				{
					apdat_.PlayJingle(18);
				}
				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TRADE_CHECK))
				{
					if (frame_ < 20)
					{
						frame_ = 20;
					}
					else
					{
						return Pop();
					}
				}
			}
			else if (type_ == TYPE_EVENT_GETEXP_ALL)
			{
				// Each player in ary1 owns a slot of L ticks, where L is the last entry of
				// GEXP_ONE_TIME, and value1_ is the shared tick counter. Holding key 1048576 runs
				// four ticks per frame instead of one.
				int num = 1;
				if (canvas_.CheckKeyState(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TRADE_CHECK))
				{
					num = 4;
				}
				for (int i = 0; i < num; i++)
				{
					value1_++;
					// num2 is the index of the player whose slot holds the current tick. For
					// example, with L = 40 and value1_ = 95, num2 is 2 and num3 for that player is
					// 95 - 80 = 15.
					int num2 = value1_ / GEXP_ONE_TIME[GEXP_ONE_TIME.Length - 1];
					for (int j = 0; j < ary1.Size(); j++)
					{
						int temp_anime = j * GEXP_ONE_TIME[GEXP_ONE_TIME.Length - 1];
						int num3 = value1_ - temp_anime;
						PlayerData playerData = (PlayerData)ary1.ElementAt(j);
						// temp_anime counts down once per tick for every player, so while four
						// ticks run per frame, a level-up display ends four times as fast.
						if (playerData.temp_anime > 0)
						{
							playerData.temp_anime--;
						}
						if (j >= num2)
						{
							if (j == num2)
							{
								// The exp added this tick is RateConvert at tick num3 minus
								// RateConvert at num3 - 1, mapped from GEXP_ONE_TIME[1]..[2] onto
								// 0..temp_addExp. Summed over a slot, these steps telescope to the
								// value at the last tick minus the value at tick 0.
								int startVal_ = GameUtil.RateConvert(num3 - 1, GEXP_ONE_TIME[1], GEXP_ONE_TIME[2], 0, playerData.temp_addExp, true);
								int endVal_ = GameUtil.RateConvert(num3, GEXP_ONE_TIME[1], GEXP_ONE_TIME[2], 0, playerData.temp_addExp, true);
								int num4 = endVal_ - startVal_;
								playerData.temp_exp += num4;
								int nextLvUpExp = PlayerData.GetNextLvUpExp(playerData.temp_lv);
								// The comparison is strict, so exp equal to the threshold does not
								// level up. At most one level is gained per tick, and the level is
								// capped at 30. playerData_ keeps the last player who levelled,
								// and value3_ picks a random index into ALLEXPGET_SV_MSG.
								if (playerData.temp_exp > nextLvUpExp)
								{
									playerData.temp_exp -= nextLvUpExp;
									playerData.temp_lv = AppData.ClampMax(playerData.temp_lv + 1, 30);
									playerData.temp_lvUp = true;
									playerData_ = playerData;
									playerData.temp_anime = 60;
									value3_ = GameUtil.Random(SupervisorData.ALLEXPGET_SV_MSG.Length);
								}
							}
						}
					}
				}
				// The temp_ fields are for display only. Real exp is applied through AddExp once
				// the counter has passed every slot (num5 >= count). Soft label 20 applies all exp
				// at once and closes, but it is only checked when key 1048576 is not repeating.
				if (canvas_.CheckKeyRepeat(1048576))
				{
					int num5 = value1_ / GEXP_ONE_TIME[GEXP_ONE_TIME.Length - 1];
					if (num5 >= ary1.Size())
					{
						for (int k = 0; k < ary1.Size(); k++)
						{
							PlayerData playerData2 = (PlayerData)ary1.ElementAt(k);
							playerData2.AddExp(playerData2.temp_addExp, false);
						}
						return Pop();
					}
				}
				else if (apdat_.IsPushSoftLabel(20))
				{
					for (int l = 0; l < ary1.Size(); l++)
					{
						PlayerData playerData3 = (PlayerData)ary1.ElementAt(l);
						playerData3.AddExp(playerData3.temp_addExp, false);
					}
					return Pop();
				}
			}
			else if (type_ == TYPE_CHANGE_GAMEFORM)
			{
				// Camera mode 0 is set before control passes to frmGame_. The world-map variant
				// below also resets the camera to the map's base position.
				apdat_.camera.ChangeMode(0);
				formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
				return false;
			}
			else if (type_ == TYPE_CHANGE_GAMEFORM_FROMWORLDMAP)
			{
				apdat_.camera.ChangeMode(0);
				apdat_.camera.SetMapMainBasePos();
				formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
				return false;
			}
			else if (type_ == TYPE_LINEUP)
			{
				int num6 = apdat_.lineupList_.Length;
				if (canvas_.CheckKeyRepeat(65536))
				{
					// Adding num6 before the modulo keeps the index non-negative. With 5 entries,
					// index 0 goes back to (0 - 1 + 5) % 5 = 4. lineupList_ must not be empty, or
					// the modulo throws DivideByZeroException.
					value1_ = (value1_ - 1 + num6) % num6;
				}
				if (canvas_.CheckKeyRepeat(262144))
				{
					value1_ = (value1_ + 1 + num6) % num6;
				}
				if (canvas_.CheckKeyPulse(1048576))
				{
					Lineup lineup = apdat_.lineupList_[value1_];
					// The English or Japanese URL of the selected entry is chosen by Jp().
					Canvas.OpenBrowser((!MyFormBase.Jp()) ? lineup.url_en_ : lineup.url_ja_);
				}
				else if (apdat_.IsPushSoftLabel(2))
				{
					return Pop();
				}
				// This returns directly, so this type never reaches the method's final return.
				return true;
			}
			else if (type_ == TYPE_MARKET_NOTES)
			{
				// Wrapping below int.MaxValue keeps the ever-growing frame counter from
				// overflowing to a negative value.
				frame_ = (frame_ + 1) % 2147483647;
				// The old page is saved so the text layout is rebuilt and flushed only when the
				// page actually changed.
				int num7 = page_;
				if (canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyRepeat(262144))
				{
					page_ = (page_ + 1) % apdat_.notesList_.Length;
				}
				if (canvas_.CheckKeyRepeat(65536))
				{
					// notesList_ must not be empty, or the modulo throws DivideByZeroException.
					page_ = (page_ - 1 + apdat_.notesList_.Length) % apdat_.notesList_.Length;
				}
				if (num7 != page_)
				{
					textLay_.SetText(apdat_.notesList_[page_]);
					textLay_.Flush();
				}
				// The form stays open unless IsPushSoftLabel(2, 1048576) reports a press, in which
				// case it returns Pop().
				return !apdat_.IsPushSoftLabel(2, 1048576) || Pop();
			}
			else if (type_ == TYPE_USER_SEND)
			{
				return Update_userSend();
			}
			else if (type_ == TYPE_HTTP_CONNECT_ERR)
			{
				return !canvas_.CheckKeyPulse(1048576) && !apdat_.IsPushSoftLabel(2) || Pop();
			}
			else if (type_ != TYPE_REVIEW)
			{
				if (type_ == TYPE_ANNOUNCE_NETBATTLE)
				{
					int eNUM = ELEMENT_NUM;
					int eDISPNUM = ELEMENT_DISPNUM;
					if (!MyConfig.IsiOSAppli() && !GameDefines.ISForShenHe)
					{
						SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[2], null, null);
					}
					// num8 is the number of possible scroll start positions. For example, 12
					// elements with 5 visible give 12 - 5 + 1 = 8 positions, 0 to 7, and scrolling
					// wraps both ways. When it is 0 or less, scrolling is disabled.
					int num8 = eNUM - eDISPNUM + 1;
					if (num8 > 0)
					{
						if (canvas_.CheckKeyRepeat(131072))
						{
							scrollValue_ = (scrollValue_ - 1 + num8) % num8;
						}
						if (canvas_.CheckKeyRepeat(524288))
						{
							scrollValue_ = (scrollValue_ + 1) % num8;
						}
					}
					if (canvas_.CheckKeyPulse(1048576) || apdat_.IsPushSoftLabel(2))
					{
						int num9 = apdat_.frmGame_.matchParam_[0];
						int num10 = apdat_.frmGame_.matchParam_[1];
						// The coin dialog is pushed only when the first two matchParam_ values add
						// up to more than 0. This form then still pops after the sale flags are
						// rebuilt.
						if (num9 + num10 > 0)
						{
							Push(new SubForm(TYPE_ANNOUNCE_NETBATTLE_GETCOIN));
						}
						// Every isSale_ flag is cleared first. Then any item whose
						// discountPattern_ entry at a bonus's eff_value_ is positive is marked
						// again, so only the current bonus list decides sales.
						for (int m = 0; m < apdat_.itemData_.Length; m++)
						{
							ItemData itemData = apdat_.itemData_[m];
							itemData.isSale_ = false;
						}
						Vector bonusData = AnnounceData.GetBonusData(1);
						if (bonusData != null)
						{
							for (int n = 0; n < bonusData.Size(); n++)
							{
								AnnounceData announceData = (AnnounceData)bonusData.ElementAt(n);
								for (int num11 = 0; num11 < apdat_.itemData_.Length; num11++)
								{
									ItemData wdat_ = apdat_.itemData_[num11];
									if (wdat_.discountPattern_[announceData.eff_value_] > 0)
									{
										wdat_.isSale_ = true;
									}
								}
							}
						}
						return Pop();
					}
					// Soft label 27 opens InstallForm(0) unless ISForShenHe is set. The form stays
					// open afterwards.
					if (apdat_.IsPushSoftLabel(27) && !GameDefines.ISForShenHe)
					{
						InstallForm frm_ = new InstallForm(0);
						Push(frm_);
					}
				}
				else if (type_ == TYPE_ANNOUNCE_NETBATTLE_GETCOIN)
				{
					// frame_ is not advanced in this method. Before frame 50, key 1048576 only
					// skips ahead to 50. After that, the key or soft label 2 grants the coins and
					// closes.
					formMan_.DrawAllForms();
					if (frame_ >= 50)
					{
						bool flag = false;
						if (canvas_.CheckKeyPulse(1048576))
						{
							flag = true;
						}
						if (apdat_.IsPushSoftLabel(2))
						{
							flag = true;
						}
						if (flag)
						{
							int num12 = apdat_.frmGame_.matchParam_[0];
							int num13 = apdat_.frmGame_.matchParam_[1];
							int num14 = apdat_.frmGame_.matchParam_[2];
							int num15 = apdat_.frmGame_.matchParam_[3];
							// The coin grant is the sum of the first two matchParam_ values,
							// clamped to 1..999. For example, 0 + 0 grants 1 and 600 + 500 grants
							// 999.
							int num16 = AppData.Clamp(num12 + num13, 1, 999);
							apdat_.AddCoin(num16, 8, new int[0]);
							return Pop();
						}
					}
					else if (canvas_.CheckKeyPulse(1048576))
					{
						frame_ = 50;
					}
				}
				else if (type_ == TYPE_MATCH_FRIENDAPPLY)
				{
					// Page 0 plays the intro animation, page 1 offers a two-way choice in select_,
					// and page 2 plays the result animation before closing. The choice wraps, so
					// (0 - 1 + 2) % 2 = 1.
					if (page_ == 1)
					{
						if (canvas_.CheckKeyRepeat(65536))
						{
							select_ = (select_ - 1 + 2) % 2;
						}
						if (canvas_.CheckKeyRepeat(262144))
						{
							select_ = (select_ + 1) % 2;
						}
					}
					Debug.Log("【01】【好友申请】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】");
					if (canvas_.CheckKeyPulse(1048576))
					{
						if (page_ == 0)
						{
							// The first press skips to the last frame listed in MATCHFAP_ANIME for
							// the page, and the next press moves on.
							if (frame_ < MATCHFAP_ANIME[page_][MATCHFAP_ANIME[page_].Length - 1])
							{
								frame_ = MATCHFAP_ANIME[page_][MATCHFAP_ANIME[page_].Length - 1];
							}
							else
							{
								page_ = 1;
								frame_ = 0;
							}
							Debug.Log("【01】【好友申请】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】");
						}
						else if (page_ != 1)
						{
							if (page_ == 2)
							{
								if (frame_ < MATCHFAP_ANIME[page_][MATCHFAP_ANIME[page_].Length - 1])
								{
									frame_ = MATCHFAP_ANIME[page_][MATCHFAP_ANIME[page_].Length - 1];
								}
								else
								{
									Debug.Log("【01】【好友申请】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】");
									// FriendForm(5) is pushed for the opponent only when
									// netBattleFriend_ is set and mapId_ is 9. In either case this
									// form then pops.
									WorldMapData worldMapDataFromTeamData = WorldMapData.GetWorldMapDataFromTeamData(teamData_);
									if (worldMapDataFromTeamData.netBattleFriend_ != null && worldMapDataFromTeamData.mapId_ == 9)
									{
										FriendForm frm_ = new FriendForm(5);
										frm_.friend_ = worldMapDataFromTeamData.netBattleFriend_;
										Push(frm_);
									}
									return Pop();
								}
							}
						}
						else
						{
							// Choosing option 0 moves to page 2 only when the friend list has
							// fewer than 10 entries and the opponent is not already a friend. Any
							// other choice, or a blocked request, closes the form.
							WorldMapData worldMapDataFromTeamData2 = WorldMapData.GetWorldMapDataFromTeamData(teamData_);
							bool flag2 = FriendData.GetInstance().friendList_.Size() >= 10;
							bool flag3 = false;
							if (worldMapDataFromTeamData2.netBattleFriend_ != null && FriendData.GetInstance().GetFriend(worldMapDataFromTeamData2.netBattleFriend_.friendId_) != null)
							{
								flag3 = true;
							}
							Debug.Log("【01】【好友申请】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】【】");
							if (select_ == 0 && !flag2 && !flag3)
							{
								page_ = 2;
								frame_ = 0;
							}
							else
							{
								return Pop();
							}
						}
					}
				}
				else if (type_ == TYPE_CH_CONNANNOUNCE)
				{
					if (canvas_.CheckKeyPulse(1048576))
					{
						return Pop();
					}
					if (apdat_.IsPushSoftLabel(2))
					{
						return Pop();
					}
				}
				else if (type_ != TYPE_RESTORE)
				{
					if (type_ == TYPE_MIGRATION)
					{
						Update_migration();
					}
				}
			}
			else if (dialog_ != null)
			{
				// The result is read and dialog_ is cleared first, so each dialog result is
				// handled once. Result 0 opens the browser, and any result closes the form. While
				// dialog_ is null, the form keeps running.
				int result_ = dialog_.result_;
				dialog_ = null;
				if (result_ == 0)
				{
					Canvas.OpenBrowser("http://appli.docomomarket.ne.jp/f/REV001_PM1_001?uid=NULLGWDOCOMO&form.appliId=APPLI_ID_PLACEHOLDER&fm=itp&cmpcd=AA0001");
				}
				return Pop();
			}
			return true;
		}

		/// <summary>
		/// Each call appends one {menuId, state} pair by copying into an array one element larger.
		/// A null menus_ starts out empty. Call order sets display order, and duplicates are kept.
		/// </summary>
		private void AddMenu(int menuId, int state)
		{
			if (menus_ == null)
			{
				menus_ = new int[0][];
			}
			int[][] array = new int[menus_.Length + 1][];
			if (menus_.Length > 0)
			{
				JSystem.Arraycopy(menus_, 0, array, 0, menus_.Length);
			}
			array[array.Length - 1] = new int[]
			{
				menuId,
				state
			};
			menus_ = array;
		}

		private void DrawMenu(Graphics g, int type)
		{
			// The box height is 24 pixels per row plus 5. WIDTH is refilled from WIDTH_DATA[0] on
			// every call before the width for type is read.
			int num = 24 * menus_.Length + 5;
			for (int i = 0; i < SubForm.WIDTH.Length; i++)
			{
				SubForm.WIDTH[i] = SubForm.WIDTH_DATA[0][i];
			}
			int num2 = SubForm.WIDTH[type];
			GameView instance = GameView.GetInstance();
			int num4 = 0;
			int num5 = 0;
			// The box is shifted back when it would pass 240 from the graphics origin. For
			// example, origin X 180 with width 80 gives 260 > 240, so num4 = 240 - 80 - 180 = -20.
			if (g.GetOriginX() + num2 > 240)
			{
				num4 = 240 - num2 - g.GetOriginX();
			}
			if (g.GetOriginY() + num > 240)
			{
				num5 = 240 - num - g.GetOriginY();
			}
			// For type_ 18, the box is also moved down by half of the game height beyond 240, plus
			// 10.
			if (type_ == 18)
			{
				num5 += (instance.GetGameHeight() - 240 + 20) / 2;
			}
			for (int j = 0; j < menus_.Length; j++)
			{
				int[] array2 = menus_[j];
				// Rows with id 29 are skipped but keep their index j, so they leave a 24-pixel
				// gap.
				if (array2[0] != 29)
				{
					// num6 is 0, 333, 666 and 1000 over frames 0 to 3, and it is passed as both of
					// DrawSeb's last two arguments.
					int num6 = 1000 * frame_ / 3;
					// Each menu type uses two sprite frames: type * 2 + 1 for a normal row and one
					// less for the selected row.
					int num7 = type * 2 + 1;
					if (j == select_)
					{
						num7--;
					}
					apdat_.DrawSeb(g, num4 + 1, num5 + 1 + 24 * j, apdat_.resCom_.seb[22], apdat_.resCom_.img, num7, num6, num6);
					int num8 = num4 + 10;
					if (type == 0)
					{
						num8 += 10;
					}
					int num9 = num5 + 7 + 24 * j;
					int num10 = num8;
					int num11 = num9;
					if (type_ == 2)
					{
						int num12 = 0;
						// Ids 0 to 6 map to icon indexes with 2 and 3 swapped and 5 and 6 swapped.
						// Any other id uses icon 0.
						int num13 = array2[0];
						if (num13 == 0)
						{
							num12 = 0;
						}
						if (num13 == 1)
						{
							num12 = 1;
						}
						if (num13 == 3)
						{
							num12 = 2;
						}
						if (num13 == 2)
						{
							num12 = 3;
						}
						if (num13 == 5)
						{
							num12 = 6;
						}
						if (num13 == 4)
						{
							num12 = 4;
						}
						if (num13 == 6)
						{
							num12 = 5;
						}
						apdat_.resCom_.DrawSeb(g, (float)(num8 - 17), (float)(num9 - 2), TYPE_GET_INJURY, num12);
						num10 += TYPE_FAN_GET_FANBONUS;
						// Each touch area is tagged 131072 | j so the row index can be read from
						// the low bits. Touch kind 8 is used for icon menus and 9 for the rest.
						GameView.AddTouch(g, 8, num4, num5 + 24 * j, num2, 24, 131072 | j);
					}
					else if (type_ == 3)
					{
						int num14 = 0;
						int num15 = array2[0];
						if (num15 == 10)
						{
							num14 = 4;
						}
						if (num15 == 11)
						{
							num14 = 5;
						}
						apdat_.resCom_.DrawSeb(g, (float)(num8 - 17), (float)(num9 - 2), TYPE_GET_INJURY, num14);
						num10 += TYPE_FAN_GET_FANBONUS;
						GameView.AddTouch(g, 8, num4, num5 + 24 * j, num2, 24, 131072 | j);
					}
					else
					{
						num10 += TYPE_LEAGUESELECT_NEW;
						GameView.AddTouch(g, 9, num4, num5 + 24 * j, num2, 24, 131072 | j);
					}
					if (j == select_)
					{
						g.SetColor(SC_MAINMENU_SELECT);
					}
					else
					{
						g.SetColor(SC_MAINMENU_NOTSELECT);
					}
					// Labels appear only from frame 3, once the opening frames are done. Outside
					// Jp(), GetLimitFontSize picks a size between 12 and 10 to fit the width, and
					// PushFontSize is always paired with BackFontSize.
					if (frame_ >= 3)
					{
						if (MyFormBase.Jp())
						{
							g.DrawString(MENU_STR[array2[0]], (float)num10, (float)num11, 2);
						}
						else
						{
							int num16 = (type_ != 2 && type_ != 3) ? TYPE_TENANT_LVUP : TYPE_TENANT_LVUP;
							int num17 = udat_.GetLimitFontSize(g, MENU_STR[array2[0]], num16, 12, 10);
							MyFormBase.PushFontSize(g, num17);
							g.DrawString(MENU_STR[array2[0]], (float)num10, (float)num11, 2);
							MyFormBase.BackFontSize(g);
						}
					}
					// The new mark is shown per menu id when the matching data classes report new
					// content. Rows in menu types without a branch here get no mark.
					if (frame_ >= 3)
					{
						if (type_ == 2)
						{
							int num13 = array2[0];
							if (num13 == 0)
							{
								if (WorldMapData.IsExistNew())
								{
									Draw_newMark(g, num8 - 18, num9 - 5, frame2_);
								}
							}
							else if (num13 == 1)
							{
								if (TrainingData.IsExistNew() || ItemData.IsExistNew(1))
								{
									Draw_newMark(g, num8 - 18, num9 - 5, frame2_);
								}
							}
							else if (num13 == 2)
							{
								if (TradeData.IsExistNew() || FanActData.IsExistNew() || SponsorData.IsExistNew())
								{
									Draw_newMark(g, num8 - 18, num9 - 5, frame2_);
								}
							}
							else if (num13 == 3)
							{
								if (FormationData.IsExistNew() || PlayerData.IsExistNew())
								{
									Draw_newMark(g, num8 - 18, num9 - 5, frame2_);
								}
							}
							else if (num13 == 5)
							{
								if (udat_.ChEventFlg(Type_MailContent) || udat_.ChEventFlg(512) || udat_.ChEventFlg(2048) || IsCanShowMovie())
								{
									Draw_newMark(g, num8 - 18, num9 - 5, frame2_);
								}
							}
							else if (num13 == 4)
							{
								if (HistoryData.IsExistNew() || MailIsNew())
								{
									Draw_newMark(g, num8 - 18, num9 - 5, frame2_);
								}
							}
						}
						else if (type_ == 4)
						{
							int num18 = -12;
							int num15 = array2[0];
							if (num15 == 12)
							{
								if (TrainingData.IsExistNew())
								{
									Draw_newMark(g, num8 - 7 + num18, num9 - 5, frame2_);
								}
							}
							else if (num15 == 13)
							{
								if (ItemData.IsExistNew(1))
								{
									Draw_newMark(g, num8 - 7 + num18, num9 - 5, frame2_);
								}
							}
							else if (num15 != 14)
							{
								if (num15 == 18 && TenantData.IsExistNew())
								{
									Draw_newMark(g, num8 - 7 + num18, num9 - 5, frame2_);
								}
							}
						}
						else if (type_ == 5)
						{
							int num19 = -12;
							int num20 = array2[0];
							if (num20 == 15)
							{
								if (TradeData.IsExistNew())
								{
									Draw_newMark(g, num8 - 7 + num19, num9 - 5, frame2_);
								}
							}
							else if (num20 == 16)
							{
								if (FanActData.IsExistNew())
								{
									Draw_newMark(g, num8 - 7 + num19, num9 - 5, frame2_);
								}
							}
							else if (num20 == 17)
							{
								if (SponsorData.IsExistNew())
								{
									Draw_newMark(g, num8 - 7 + num19, num9 - 5, frame2_);
								}
							}
							else if (num20 == 18 && TenantData.IsExistNew())
							{
								Draw_newMark(g, num8 - 7 + num19, num9 - 5, frame2_);
							}
						}
						else if (type_ == 7)
						{
							int num21 = -12;
							int num22 = array2[0];
							if (num22 == 21)
							{
								if (HistoryData.IsExistNew())
								{
									Draw_newMark(g, num8 - 7 + num21, num9 - 5, frame2_);
								}
							}
							else if (num22 == 7)
							{
								if (MailIsNew())
								{
									Draw_newMark(g, num8 - 7 + num21, num9 - 5, frame2_);
								}
							}
						}
					}
					// The cursor is drawn only on the selected row and only while this form is on
					// top. It goes to the right of the box when num4 < TYPE_REVIEW, and otherwise
					// to the left with sprite 63.
					if (j == select_ && apdat_.IsTopForm(this))
					{
						int num23 = 0;
						if (type == 2)
						{
							num23 = 3;
						}
						if (num4 < TYPE_REVIEW)
						{
							apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw(g, (float)(num4 + num2 + num23 + 2), (float)(num5 + 5 + 24 * j + 8), apdat_.resCom_.img, -1);
						}
						else
						{
							apdat_.resCom_.seb[63].Draw(g, (float)(num4 - 2), (float)(num5 + 5 + 24 * j + 8), apdat_.resCom_.img, -1);
						}
					}
				}
			}
		}

		public void DrawMenu_btmInfo(Graphics g)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			TeamData teamData = apdat_.tData_[0];
			int matchInfoJoin = udat_.GetMatchInfoJoin();
			// The left panel is skipped when GetMatchInfoJoin returns 2. A return of 0 shows the
			// league name and rank, and 1 shows the quest-match name. num5 is the number of weeks
			// from matchInfoWeek_ to the event's schedule_, and it stays 0 for any other return
			// value.
			if (matchInfoJoin != 2)
			{
				num = view_.GetSideSoftWidth() + 1;
				num2 = view_.GetGameHeight() - TYPE_FAN_BONUS_FANNUM - 25;
				g.SetColor(Graphics.GetColorOfRGB(TYPE_SPONSOR2, 209, TYPE_TICKET_PRICE));
				g.DrawRect((float)num, (float)num2, 111f, 41f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_LEAGUESELECT_NEW, 154, TYPE_SUPERVISOR_DATA));
				g.DrawRect((float)(num + 1), (float)(num2 + 1), 109f, 19f);
				g.DrawRect((float)(num + 1), (float)(num2 + 1 + 20), 109f, 19f);
				g.SetColor(Graphics.GetColorOfRGB(22, TYPE_LUCKYTARGET, TYPE_MATCHEND));
				g.FillRect((float)(num + 2), (float)(num2 + 2), 108f, 18f);
				g.FillRect((float)(num + 2), (float)(num2 + 2 + 20), 108f, 18f);
				int num5 = 0;
				int num6;
				if (matchInfoJoin != 0)
				{
					if (matchInfoJoin == 1)
					{
						QuestMatchData questMatchData = apdat_.qmData_[udat_.selectQmId_];
						g.SetColor(Graphics.GetColorOfRGB(255, 236, 238));
						if (MyFormBase.Jp())
						{
							g.DrawString(questMatchData.name_, (float)(num + 5), (float)(num2 + 5));
						}
						else
						{
							MyFormBase.PushFontSize(g, 9);
							g.DrawString(questMatchData.name_, (float)(num + 5), (float)(num2 + 5 + 2));
							MyFormBase.BackFontSize(g);
						}
						num5 = questMatchData.schedule_ - udat_.matchInfoWeek_;
					}
				}
				else
				{
					LeagueData leagueData = apdat_.leagueData_[udat_.selectLeagueId_];
					g.SetColor(Graphics.GetColorOfRGB(255, 236, 238));
					if (MyFormBase.Jp())
					{
						g.DrawString(leagueData.name_, (float)(num + 5), (float)(num2 + 5));
					}
					else
					{
						MyFormBase.PushFontSize(g, 9);
						g.DrawString(leagueData.name_, (float)(num + 5), (float)(num2 + 5 + 2));
						MyFormBase.BackFontSize(g);
					}
					int[] leagueData2 = udat_.GetLeagueData(0);
					if (MyFormBase.Jp())
					{
						g.DrawString(MyFormBase.LT("<0>位", (long)leagueData2[7]), (float)(num + TYPE_YEAR_BEST_ELEVEN), (float)(num2 + 5), 4);
					}
					else
					{
						MyFormBase.PushFontSize(g, 9);
						g.DrawString(MyFormBase.LT("<0>位", (long)leagueData2[7]), (float)(num + TYPE_YEAR_BEST_ELEVEN), (float)(num2 + 5 + 2), 4);
						MyFormBase.BackFontSize(g);
					}
					num5 = leagueData.schedule_ - udat_.matchInfoWeek_;
				}
				// The month wraps over 12 and the week over 4. For example, ints[2] = 3, ints[3] =
				// 2 and num5 = 7 give month (3 + 9 / 4) % 12 + 1 = 6 and week 9 % 4 + 1 = 2.
				int num7 = (apdat_.save_.ints[2] + (apdat_.save_.ints[3] + num5) / 4) % 12 + 1;
				num6 = (apdat_.save_.ints[3] + num5) % 4 + 1;
				if (MyFormBase.Jp())
				{
					g.DrawString("次の試合", (float)(num + 5), (float)(num2 + 5 + 20));
					g.DrawString(MyFormBase.LT("<0>月<1>週", string.Concat(new object[]
					{
						num7,
						"\t",
						num6
					})), (float)(num + TYPE_YEAR_BEST_ELEVEN), (float)(num2 + 5 + 20), 4);
				}
				else
				{
					MyFormBase.PushFontSize(g, 9);
					g.DrawString("次の試合", (float)(num + 5), (float)(num2 + 5 + 20 + 1));
					g.DrawString(MyFormBase.LT("<0>月<1>週", string.Concat(new object[]
					{
						num7,
						"\t",
						num6
					})), (float)(num + TYPE_YEAR_BEST_ELEVEN), (float)(num2 + 5 + 20 + 1), 4);
					MyFormBase.BackFontSize(g);
				}
			}
			num = view_.GetGameWidth() - TYPE_MATCH_FRIENDAPPLY - view_.GetSideSoftWidth();
			num2 = view_.GetGameHeight() - TYPE_SHOPPING_TOP;
			g.DrawImage(apdat_.resCom_.img[134], (float)num, (float)num2);
			num3 = num + TYPE_MEMBER_EXPLAIN_P;
			num4 = num2 + 7;
			int rankIndex = udat_.GetRankIndex();
			apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long)(rankIndex + 1), num3 + 5, num4, 0, 2);
			g.SetColor(SC_WINDOW_BLACK);
			if (MyFormBase.Jp())
			{
				g.DrawString(udat_.GetTeamRankName(rankIndex), (float)(num3 + TYPE_TRAINING_TOP), (float)(num4 - 2), 2);
			}
			else
			{
				MyFormBase.PushFontSize(g, 11);
				g.DrawString(udat_.GetTeamRankName(rankIndex), (float)(num3 + TYPE_TRAINING_TOP), (float)(num4 - 2), 2);
				MyFormBase.BackFontSize(g);
			}
			num3 = num + TYPE_LUCKYTARGET_TRIAL;
			num4 = num2 + 21;
			int startVal_ = 0;
			int endVal_ = 0;
			// The bar band runs from the previous RANK_VALUE threshold (0 before the first) to the
			// first threshold above warPotential_. Above every threshold, the band is the
			// enclosing 100-wide step, so 1234 gives 1200 to 1300. An empty RANK_VALUE leaves both
			// ends at 0.
			for (int i = 0; i < UserData.RANK_VALUE.Length; i++)
			{
				if (teamData.warPotential_ < UserData.RANK_VALUE[i])
				{
					if (i > 0)
					{
						startVal_ = UserData.RANK_VALUE[i - 1];
					}
					endVal_ = UserData.RANK_VALUE[i];
					break;
				}
				if (i == UserData.RANK_VALUE.Length - 1)
				{
					startVal_ = teamData.warPotential_ - teamData.warPotential_ % 100;
					endVal_ = startVal_ + 100;
					break;
				}
			}
			// RateConvert maps warPotential_ within the band onto 0..50, and the result is the
			// width drawn for the inner bar.
			int num8 = GameUtil.RateConvert(teamData.warPotential_, startVal_, endVal_, 0, 50, true);
			g.DrawImage(apdat_.resCom_.img[TYPE_UnityShow], (float)(num3 - 40), (float)num4, 0, 0, TYPE_TRAINING_T, 10);
			g.DrawImage(apdat_.resCom_.img[TYPE_UnityShow], (float)(num3 - 40 + 1), (float)(num4 + 1), 1, 10, num8, 8);
			apdat_.DrawNumImageComma(g, TYPE_TEAM_INFO, teamData.warPotential_, num3 - 14, num4, 0, 0, 2);
			// Only indexes 0 and 1 draw anything. Index 0 draws the display value with commas, and
			// index 1 draws a filled box with the assist gauge number.
			for (int j = 0; j < 3; j++)
			{
				num3 = num + TYPE_ANNOUNCE_NETBATTLE;
				num4 = num2 + TYPE_MATCHNEXT + 14 * j;
				int fanEva = FanActData.GetFanEva(j);
				int fanDispParam = FanActData.GetFanDispParam(fanEva, j);
				if (j == 0)
				{
					apdat_.DrawNumImageComma(g, TYPE_TEAM_INFO, fanDispParam, num3 - 14, num4, 0, 0, 4);
				}
				else if (j == 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(211, 234, 200));
					g.FillRect((float)(num3 - 4 - TYPE_ITEMDROP), (float)(num4 - 2), 68f, 15f);
					Draw_asistGageNum(g, num3 - TYPE_TRADE_EF, num4 + 1);
				}
			}
		}

		private int[] FrameMenu()
		{
			// A back press through this overload stores -1 in result_.
			return FrameMenu(-1);
		}

		private int[] FrameMenu(int backResult)
		{
			// frame_ stops at 3, the point where DrawMenu shows the labels and full-size buttons.
			this.frame_++;
			if (this.frame_ > 3)
			{
				this.frame_ = 3;
			}
			this.formMan_.DrawAllForms();
			if (this.canvas_.CheckKeyRepeat(131072))
			{
				// Adding menus_.Length - 1 moves up without going negative. menus_ must be
				// non-empty, or the modulo throws DivideByZeroException.
				this.select_ = (this.select_ + this.menus_.Length - 1) % this.menus_.Length;
			}
			if (this.canvas_.CheckKeyRepeat(524288))
			{
				this.select_ = (this.select_ + 1) % this.menus_.Length;
			}
			// Key 1048576 selects in every menu. Types 2 to 8 also select on key 262144 and go
			// back on key 65536, but type 18 does not. The chosen {id, state} pair is returned
			// after a final draw at frame 3.
			if (this.canvas_.CheckKeyPulse(1048576) || ((this.type_ == 2 || this.type_ == 3 || this.type_ == 4 || this.type_ == 5 || this.type_ == 8 || this.type_ == 7 || this.type_ == 6) && this.canvas_.CheckKeyPulse(262144)))
			{
				this.frame_ = 3;
				this.formMan_.DrawAllForms();
				return this.menus_[this.select_];
			}
			if (this.apdat_.IsPushSoftLabel(2) || ((this.type_ == 2 || this.type_ == 3 || this.type_ == 4 || this.type_ == 5 || this.type_ == 8 || this.type_ == 7 || this.type_ == 6) && this.canvas_.CheckKeyPulse(65536)))
			{
				// Going back stores backResult in result_ and pops the form manager, then null is
				// returned as it is whenever nothing was chosen.
				this.result_ = backResult;
				this.formMan_.Pop();
			}
			return null;
		}

		public bool IsMenu()
		{
			// Returns true for types 2 to 8 and 18, the same eight types, with 18, that
			// FrameMenu's extra keys leave out.
			return this.type_ == 2 || this.type_ == 3 || this.type_ == 4 || this.type_ == 5 || this.type_ == 8 || this.type_ == 18 || this.type_ == 7 || this.type_ == 6;
		}

		private bool IsDrawWindow()
		{
			// Returns true for exactly five types: 21, 81, 100, 96 and 97.
			return this.type_ == 21 || this.type_ == 81 || this.type_ == 100 || this.type_ == 96 || this.type_ == 97;
		}
	}
}
