/*
 * Draws one of several trade and supervisor screens, chosen by type_. The supervisor year-end
 * panel shows the supervisor's stats and two buttons. The trade top menu has six category rows. A
 * paged, scrolling candidate list shows details for the selected entry, and a confirmation screen
 * covers a single candidate. Any other type_ except TYPE_TRADE_EF is passed to _draw3_2. The
 * method reads shared form state (type_, select_, page_, scrollValue_, value1_, frame_, arys,
 * arys_all, ary1, tradeData_) and the apdat_/udat_ resources. It also registers touch regions
 * through GameView.AddTouch and changes select_ and udArrowCnt, so each call is more than pure
 * drawing. Jp() picks between two layouts: the other one wraps text in PushFontSize/BackFontSize
 * and shifts it a pixel or two.
 */
using main;
using surface;
using game;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.util;
using java.lang;
using System;
using java.util;
using bririlin.unity;
using data;
using net;
using GameView = surface.GameView;

namespace form
{
	public partial class SubForm : MyFormBase , JRunnable
	{
		/// <summary>
		/// The screens are nested if/else branches on type_. cx/cy act as a moving anchor that each
		/// block sets before it draws, so a block's coordinates depend only on its own assignments,
		/// not on the block before it.
		/// </summary>
		private void _draw3_1(Graphics g)
		{
			// Zeroed up front so C#'s definite-assignment rule holds across every branch. Each
			// branch overwrites these before its own drawing.
			int x = 0;
			int cx, cy, x3;
			int y2 = x;
			x3 = x;
			cy = x;
			cx = x;
			Font font = g.GetFont(null);
			// Supervisor contract-extension screen: portrait and level, coaching rank and
			// formation, two research values, then name, salary and two choice buttons.
			if (type_ == TYPE_SUPERVISOR_YEAREND)
			{
				apdat_.DrawWindow(g, 0xe4, 176, 0, "監督");
				apdat_.DrawBox(g, 12, TYPE_TRAINING_P, 227, 134);
				apdat_.DrawBox(g, 12, 136, 227, 205);
				// Indexed directly by udat_.selectSupervisorId_, so that id must be a valid index
				// into svisorData_ before this screen is drawn.
				data.SupervisorData svisorData = apdat_.svisorData_[udat_.selectSupervisorId_];
				cy = TYPE_TRADE_SCOUTLVUP;
				// The two image strips start at x 0 and 120 but are clipped to the band from x 14,
				// 211 wide. ClipRect and PopClip must stay paired, or every later draw call keeps
				// this clip.
				g.ClipRect(14f, (float)cy, 211f, 39f, true);
				g.DrawImage(apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], 0f, (float)cy, 0, 18, TYPE_REVIEW, 10);
				g.DrawImage(apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], 120f, (float)cy, 0, 18, TYPE_REVIEW, 10);
				g.DrawImage(apdat_.resCom_.img[35], 0f, (float)(cy + 10), 0, 1, TYPE_REVIEW, TYPE_LEAGUEINFO);
				g.DrawImage(apdat_.resCom_.img[35], 120f, (float)(cy + 10), 0, 1, TYPE_REVIEW, TYPE_LEAGUEINFO);
				g.PopClip();
				cx = TYPE_REVIEW;
				cy = TYPE_TENANT_DESTRUCT;
				int commonDispPlayerAction = 0;
				// SetDispPlayerData fills display slot 0 of udat_, and DrawDispPlayer renders
				// whatever that slot holds. Other branches reuse the same slot with player data,
				// so the set must come right before the draw.
				udat_.SetDispPlayerData(0, svisorData.bodyImg_, svisorData.headImg_, commonDispPlayerAction, 2);
				udat_.DrawDispPlayer(g, cx, cy + 27);
				g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], (float)(cx + TYPE_SPONSOR_CONTRACT - 63), (float)(cy + 21 - 26));
				// Level 9 is drawn as a fixed image, placed 9 px further left and 4 px lower than
				// the digits. Every other level is drawn as a number with DrawNumImage.
				if (svisorData.lv_ == 9)
				{
					g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(cx + TYPE_TENANT_VAC - 63 - 9), (float)(cy + 19 - 26 + 4));
				}
				else
				{
					apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, (long)svisorData.lv_, cx + TYPE_TENANT_VAC - 63, cy + 19 - 26, 0, 2);
				}
				// Horizontal separator at y 107 across the box, between the portrait area and the
				// stat rows below.
				g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
				g.DrawLine(14f, 107f, 224f, 107f, 1f);
				cx = 13;
				cy = TYPE_REPRESENTAION_REPORT;
				// Row frame: an outer fill 96 wide, a 52-wide coloured label cell on the left and
				// a 40-wide light cell for the rank sprite.
				g.SetColor(Graphics.GetColorOfRGB(TYPE_RECOVERY_RECEIVE, 255, TYPE_TRAINING_EF3));
				g.FillRect(cx + 1, (float)(cy + 1), 96f, 18f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_DESTRUCT, 166, 35));
				g.FillRect(cx + 2, (float)(cy + 3), 52f, 14f);
				g.SetColor(Graphics.GetColorOfRGB(247, 253, 247));
				g.FillRect(cx + TYPE_TRAINING_COMBI_DIC, (float)(cy + 3), 40f, 14f);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString("指導", (float)(cx + 15), (float)(cy + 5));
				// DrawSeb draws one frame of a sprite sheet, and the frame index here is
				// rankPhysical_, so the rank value itself selects the sprite shown.
				apdat_.DrawSeb(g, cx + TYPE_TENANT_INFO, cy + 17, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], svisorData.rankPhysical_);
				g.SetColor(SC_WINDOW_BLUE);
				// The same pattern recurs throughout: the Jp() layout draws at the default font,
				// and the other layout pushes a smaller size, drops the text one pixel and
				// restores the size straight after.
				if (Jp())
				{
					g.DrawString("ﾌｫｰﾒｰｼｮﾝ", (float)(cx + TYPE_WORLDMAP_WINBONUS), (float)(cy + 5));
				}
				else
				{
					PushFontSize(g, 10);
                    g.DrawString("ﾌｫｰﾒｰｼｮﾝ", (float)(cx + TYPE_WORLDMAP_WINBONUS), (float)( cy + 5 + 1 ));
					BackFontSize(g);
				}
				g.SetColor(SC_WINDOW_BLACK);
				// formation_ indexes formationData_. Anchor argument 2 is used with box midpoints
				// across this method (for example a box at cx that is 59 wide with text at cx +
				// 30), so such strings are centred on the given x.
				data.FormationData fomr = apdat_.formationData_[svisorData.formation_];
				g.DrawString(fomr.name_, (float)(cx + 183), (float)(cy + 5), 2);
				cx = 14;
				cy = TYPE_MIGRATION;
				// A 210-wide framed strip split into two roughly 105-wide halves of different
				// grey, one per research value drawn by the loop below.
				g.SetColor(Graphics.GetColorOfRGB(201, 201, 201));
				g.DrawRect(cx, cy, 210f, 15f);
				g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7, DEF_WSIZE_W7, DEF_WSIZE_W7));
				g.FillRect(cx + 1, (float)(cy + 1), 104f, 14f);
				g.SetColor(Graphics.GetColorOfRGB(242, 242, 242));
				g.FillRect(cx + TYPE_YEAR_WORLDMVP + 1, (float)(cy + 1), 105f, 14f);
				g.DrawImage(apdat_.resCom_.img[176], (float)(cx + 27), (float)(cy + 3));
				int i = cx + TYPE_YEAR_SUPERVISOR;
				int i2 = cy;
				// Two research values side by side, TYPE_SPONSOR_TOP apart. t indexes both
				// RESEARCHP_ICON and paramResearch_, so each needs at least two entries.
				for (int t = 0; t < 2; t++)
				{
					x3 = i + TYPE_SPONSOR_TOP * t;
					y2 = i2;
					apdat_.DrawSeb(g, x3, y2, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[t]);
					apdat_.DrawNumImage(g, TYPE_YEAR_BEST_ELEVEN, (long)svisorData.paramResearch_[t], x3 + TYPE_MEMBER_EXPLAIN_P, y2 + 3, 0, 4);
				}
				g.SetColor(SC_WINDOW_BLACK);
				if (Jp())
				{
					// The two name parts are joined with a tab into a single argument while the
					// template holds <0> and <1>. The negotiation message further down uses the
					// same tab-joined form.
					g.DrawString(LT("<0> <1>監督と契約延長", svisorData.name_ + "\t" + svisorData.name2_), 120f, 157f, 2);
				}
				else
				{
					PushFontSize(g, 10);
                    g.DrawString(LT("<0> <1>監督と契約延長", svisorData.name_ + "\t" + svisorData.name2_), 120f, 158f, 2);
					BackFontSize(g);
				}
				// YEN formats the salary with the 万 unit before it is drawn centred at x 120.
				string mstr = YEN("万", svisorData.GetSallay());
				g.DrawString2(LT("", mstr), 120f, 177f, 2);
				// Buttons sit at y2 - 2 = 193. Button index 0 and 1 match select_, so select_ == 0
				// highlights the left button and select_ == 1 the right one.
				y2 = 195;
				Draw_btmMsg_touch(g, "入替え", TYPE_TENANT_LVUP, y2 - 2, select_ == 0, select_ == 0, 0);
				Draw_btmMsg_touch(g, "延長する", 164, y2 - 2, select_ == 1, select_ == 1, 1);
			}
			else
			{
				// Trade top menu. fy = 18 makes the window 18 px taller, and most content moves up
				// by fy / 2 = 9 so it stays vertically centred. For example, the box top is
				// TYPE_NEWGAME2 - 9 while its bottom grows by fy.
				if (type_ == TYPE_TRADE_TOP)
				{
					int fy = 18;
					apdat_.DrawWindow(g, 0xa4, 155 + fy, 0, "獲得リストを見る");
					apdat_.DrawBox(g, TYPE_SPONSOR_CONTRACT, TYPE_NEWGAME2 - fy / 2, FW_W, TYPE_NEWGAME2 - fy / 2 + TYPE_EVENT_GETEXP_ALL + fy);
					// Header cell for the position column. Jp() uses a fixed 59 px cell. The other
					// layout uses width xy centred on TYPE_TICKET_PRICE minus 4. In both, the
					// border is drawn one pixel narrower than the width and the fill two pixels
					// narrower, inset by one.
					if (Jp())
					{
						cx = 50;
						cy = TYPE_TENANT_LVUP - fy / 2;
						g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
						g.DrawRect(cx, cy, 59f, 16f);
						g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
						g.FillRect(cx + 1, (float)(cy + 1), 58f, 15f);
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString("ﾎﾟｼﾞｼｮﾝ", (float)(cx + 30), (float)(cy + 3), 2);
					}
					else
					{
						int xy = TYPE_TRAINING_T;
						cx = TYPE_TICKET_PRICE - xy / 2 - 4;
						cy = TYPE_TENANT_LVUP - fy / 2;
						g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
						g.DrawRect(cx, cy, xy - 1, 16f);
						g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
						g.FillRect(cx + 1, (float)(cy + 1), xy - 2, 15f);
						g.SetColor(SC_WINDOW_BLUE);
						PushFontSize(g, 10);
                        g.DrawString("ﾎﾟｼﾞｼｮﾝ", (float)(cx + xy / 2), (float)( cy + 3 + 1 ), 2);
						BackFontSize(g);
					}
					// Second header cell for the scout-level column, laid out the same way: a
					// fixed 43 px for Jp(), otherwise width x11 with the label centred at x11 / 2.
					if (Jp())
					{
						cx = TYPE_RECOVERY_RECEIVE;
						g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
						g.DrawRect(cx, cy, 43f, 16f);
						g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
						g.FillRect(cx + 1, (float)(cy + 1), 42f, 15f);
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString("ｽｶｳﾄLv", (float)(cx + 22), (float)(cy + 3), 2);
					}
					else
					{
						int x11 = TYPE_TRAINING_EF3;
						cx = TYPE_EVENT_QUESTMATCH_VICTORY;
						g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
						g.DrawRect(cx, cy, x11 - 1, 16f);
						g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
						g.FillRect(cx + 1, (float)(cy + 1), x11 - 2, 15f);
						PushFontSize(g, 10);
						g.SetColor(SC_WINDOW_BLUE);
                        g.DrawString("ｽｶｳﾄLv", (float)(cx + x11 / 2), (float)( cy + 3 + 1 ), 2);
						BackFontSize(g);
					}
					cx = TYPE_TRAINING_COMBI_DIC;
					cy = TYPE_WORLDMAP - fy / 2;
					// Six rows, 21 px apart: u == 0 is the all row, u == 5 the friend row, and u 1
					// to 4 map to position index 3 - (u - 1). That gives u = 1 → 3 and u = 4 → 0,
					// so positions are listed in reverse index order.
					for (int u = 0; u < 6; u++)
					{
						x3 = cx;
						y2 = cy + 21 * u;
						if (u == select_)
						{
							g.SetColor(SC_WINDOW_SELECT);
							g.FillRect(x3 - 4, (float)(y2 - 3), 138f, 20f);
						}
						// The touch id packs the row number into the low bits (131072 | u). The
						// hit area starts 16 px left of the 138-wide highlight and is 170 wide.
						GameView.AddTouch(g, 11, x3 - 4 - 16, y2 - 3, 170, 20, 131072 | u);
						string toritu = string.Empty;
						if (u == 0)
						{
							apdat_.DrawSeb(g, x3, y2, apdat_.resCom_.seb[138], apdat_.resCom_.img[DEF_WSIZE_W4], 0);
							toritu = "全部";
						}
						else if (u <= 4)
						{
							apdat_.DrawSeb(g, x3, y2, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], 3 - (u - 1));
							toritu = data.PlayerData.POSITION_NAME[3 - (u - 1)];
						}
						else
						{
							apdat_.DrawSeb(g, x3, y2, apdat_.resCom_.seb[138], apdat_.resCom_.img[DEF_WSIZE_W4], 1);
							toritu = "ﾌﾚﾝﾄﾞ";
						}
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString(toritu, (float)(x3 + 25), (float)(y2 + 1));
						}
						else
						{
							PushFontSize(g, 11);
							g.DrawString(toritu, (float)(x3 + 25 - 1), (float)(y2 + 1));
							BackFontSize(g);
						}
						// The all row and the friend row have no scout level, so two sprite frames
						// 9 px apart stand in place of the number.
						if (u == 0 || u == 5)
						{
							apdat_.resCom_.seb[TYPE_TEAM_INFO].DrawFrame(g, x3 + TYPE_NEWGAME2 - 8, y2 + 1 + 1, apdat_.resCom_.img, 15, -1);
							apdat_.resCom_.seb[TYPE_TEAM_INFO].DrawFrame(g, x3 + TYPE_NEWGAME2 - 8 + 9, y2 + 1 + 1, apdat_.resCom_.img, 15, -1);
						}
						else if (u <= 4)
						{
							int cx3 = 3 - (u - 1);
							// Scout level 10 is drawn as a fixed image instead of digits. The same
							// level also forces the progress bar below to full length.
							if (udat_.scoutLv_[cx3] == 10)
							{
								g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(x3 + 73), (float)(y2 + 3 + 1));
							}
							else
							{
								apdat_.DrawNumImage(g, TYPE_TEAM_INFO, (long)udat_.scoutLv_[cx3], x3 + TYPE_NEWGAME2, y2 + 1, 0, 2);
							}
							int w = x3 + TYPE_ITEMDROP;
							int f = y2 + 11 + 1;
							// Experience is scaled against the next level-up requirement into the
							// 0 to 27 range passed in. The result is the length of a line drawn
							// over a 28 px dark track, so half the requirement gives roughly half
							// the track.
							int e = game.GameUtil.RateConvert(udat_.scoutLvExp_[cx3], 0, UserData.GetScoutNextLvUpExp(udat_.scoutLv_[cx3]), 0, 27, true);
							if (udat_.scoutLv_[cx3] == 10)
							{
								e = 27;
							}
							g.SetColor(Graphics.GetColorOfRGB(2, 1, 1));
							g.FillRect(w, f, 28f, 2f);
							// Nothing is drawn for a zero length, which leaves only the dark track
							// visible.
							if (e > 0)
							{
								g.SetColor(Graphics.GetColorOfRGB(0, 227, 176));
								g.DrawLine(w, f, w + e, f, 1f);
							}
						}
						// arys_all must hold at least six lists, one per row. The entry count is
						// drawn right-aligned at the row end.
						int m = arys_all[u].Size();
						apdat_.Draw_count4(g, x3 + 133, y2 + 1, m, TYPE_TEAM_INFO, 4);
						// The scan stops at the first new entry. The mark is skipped for u == 0,
						// so the all row never shows it even when it contains new entries.
						bool isset = false;
						for (int i3 = 0; i3 < arys_all[u].Size(); i3++)
						{
							data.TradeData td = (data.TradeData)arys_all[u].ElementAt(i3);
							if (td.IsNew())
							{
								isset = true;
								break;
							}
						}
						if (isset && u != 0)
						{
							Draw_newMark(g, x3 - 20, y2 + 1, frame_);
						}
						// The cursor sprite is drawn last so it sits on top of the highlight and
						// icons of the selected row.
						if (u == select_)
						{
							apdat_.resCom_.seb[63].Draw(g, (float)(x3 - 4 - 8), (float)(y2 - 3 + 9 + 1), apdat_.resCom_.img, -1);
						}
					}
					// Vertical separators at x 119 and 155, extended by fy / 2 at each end to
					// match the taller window.
					g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
					g.DrawLine(119f, (float)(TYPE_LUCKYTARGET - fy / 2), 119f, (float)(203 + fy / 2), 1f);
					g.DrawLine(155f, (float)(TYPE_LUCKYTARGET - fy / 2), 155f, (float)(203 + fy / 2), 1f);
				}
				else
				{
					// Paged candidate list: the title and count, a detail panel for the selected
					// entry, up/down scroll touches, then up to five visible rows and a scrollbar.
					if (type_ == 63)
					{
						int cy2 = 15;
						// select_ is written back, clamped to the current page's range, so
						// ElementAt(select_) below indexes inside the page after a page change.
						select_ = main.AppData.Clamp(select_, 0, arys[page_].Size() - 1);
						data.TradeData td2 = (data.TradeData)arys[page_].ElementAt(0);
						data.PlayerData ply = game.UserData.GetPlayerDataFromUid(td2.playerData_uid_);
						int pids = ply.suitablePosition_;
						string srt = string.Empty;
						// Page 0 gets an extra 所有 label in the title. The title shows page_ + 1
						// over arys.Length, and the title-bar arrows appear only when there is
						// more than one page.
						if (page_ == 0)
						{
							srt = "所有";
						}
						apdat_.DrawWindow(g, 0xe4, DEF_WSIZE_H1 + cy2, 0, LT("選手の獲得") + " " + srt + " " + (page_ + 1) + "/" + arys.Length, 0, false);
						if (arys.Length > 1)
						{
							Draw_titleBarArrow(g, 0xe4, DEF_WSIZE_H1 + cy2);
						}
						cy = TYPE_SPONSOR_EF3 - cy2 / 2;
						if (Jp())
						{
							g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
							g.DrawRect(12f, (float)cy, 40f, 16f);
							g.DrawRect(144f, (float)cy, 69f, 16f);
							g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
							g.FillRect(13f, (float)(cy + 1), 39f, 15f);
							g.FillRect(145f, (float)(cy + 1), 68f, 15f);
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString(LT("<0>名", (long)arys[page_].Size()), 32f, (float)(cy + 3), 2);
							// value1_ decides both this header (nonzero shows 気持ち, zero shows
							// 交渉費用) and what each row shows further down, so the two must stay in
							// step.
							string str = ((value1_ != 0) ? "気持ち" : "交渉費用");
							g.DrawString(str, 179f, (float)(cy + 3), 2);
						}
						else
						{
							int xx = 134;
							int w11 = 90;
							g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
							g.DrawRect(12f, (float)cy, 40f, 16f);
							g.DrawRect(xx, (float)cy, w11 - 1, 16f);
							g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
							g.FillRect(13f, (float)(cy + 1), 39f, 15f);
							g.FillRect(xx + 1, (float)(cy + 1), w11 - 2, 15f);
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString(LT("<0>名", (long)arys[page_].Size()), 32f, (float)(cy + 3), 2);
							PushFontSize(g, 10);
							string wstr = ((value1_ != 0) ? "気持ち" : "交渉費用");
                            g.DrawString(wstr, (float)(xx + w11 / 2), (float)( cy + 3 + 1 ), 2);
							BackFontSize(g);
						}
						data.TradeData td3 = (data.TradeData)arys[page_].ElementAt(select_);
						// A selected entry with friend state 1 and flag bit 4 replaces the detail
						// panel with a download prompt. The prompt text is drawn only when
						// FriendData finds that friend id.
						if (td3.friend_friendState_ == 1 && BitUtil.Check(td3.flag_, 4))
						{
							cy = 159;
							apdat_.DrawBox(g, 16, cy, 223, cy + TYPE_ITEMDROP);
							friend.Friend f = friend.FriendData.GetInstance().GetFriend(td3.friend_friendId_);
							if (f != null)
							{
								y2 = cy + 29;
								g.SetColor(SC_WINDOW_BLACK);
								g.DrawString(LT("フレンド <0>さんの", f.name_), 120f, (float)y2, 2);
                                g.DrawString("作成データをダウンロード", 120f, (float)( y2 + 20 ), 2);
							}
						}
						else
						{
							cx = 16;
							cy = 159 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(TYPE_UnityShow, 239, 167));
							g.DrawRect(cx, (float)cy, 206f, 71f);
							g.SetColor(Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
							g.FillRect(cx + 1, (float)(cy + 1), 205f, 70f);
							data.TradeData td4 = (data.TradeData)arys[page_].ElementAt(select_);
							data.PlayerData ply2 = game.UserData.GetPlayerDataFromUid(td4.playerData_uid_);
							bool isFriends = false;
							// isFriends applies only on the last page, when the final arys_all
							// list is non-empty, the friend id is non-empty and the friend state
							// is 1. It zeroes feelPt and the stat bars and skips level, category
							// and growth rank. A placeholder sprite replaces the figure.
							if (page_ == arys.Length - 1 && arys_all[arys_all.Length - 1].Size() > 0 && java.lang.StringEx.Length(td4.friend_friendId_) > 0 && td4.friend_friendState_ == 1)
							{
								isFriends = true;
							}
							cx = 19;
							cy = 162 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(TYPE_WORLDMAP_LEAGUESELECT, DEF_WSIZE_H1, 249));
							g.FillRect(cx, (float)cy, 46f, 66f);
							g.DrawImage(apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], (float)cx, (float)(cy + 19), 26, 0, TYPE_SPONSOR2, 28);
							g.DrawImage(apdat_.resCom_.img[35], (float)cx, (float)(cy + TYPE_SPONSOR2), 0, 0, TYPE_SPONSOR2, 19);
							cx = 20;
							cy = 163 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
							g.FillRect(cx, (float)cy, 44f, 27f);
							g.SetColor(SC_WINDOW_BLUE);
							if (Jp())
							{
								g.DrawString("気持", (float)(cx + 10), (float)(cy + 1));
							}
							else
							{
								PushFontSize(g, 11);
								g.DrawString("気持", (float)(cx + 10 + 12), (float)(cy + 1), 2);
								BackFontSize(g);
							}
							int feelPt = td4.feelPt_;
							if (isFriends)
							{
								feelPt = 0;
							}
							// A feelPt equal to TYPE_WORLDMAP is drawn with a different number
							// style. Every other value uses the TYPE_TEAM_INFO style.
							if (feelPt == TYPE_WORLDMAP)
							{
								apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long)feelPt, cx + 24, cy + 15, 0, 4);
							}
							else
							{
								apdat_.DrawNumImage(g, TYPE_TEAM_INFO, (long)feelPt, cx + 24, cy + 15, 0, 4);
							}
							apdat_.DrawSeb(g, cx + 26, cy + 16, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
							cx = TYPE_FAN_GET_FANBONUS;
							cy = 223 + cy2 / 2;
							if (isFriends)
							{
								apdat_.DrawSeb(g, cx - 10, cy - 20, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 0);
							}
							else
							{
								// Entries with flag bit 4 keep the player's own originUniform_.
								// Others are drawn in the team's selectUniform_. frame_ % 20 / 5
								// cycles the pose 0 to 3, changing every 5 frames; for example,
								// frame_ 47 gives 7 / 5 = 1.
								int form2 = !BitUtil.Check(td4.flag_, 4) ? udat_.selectUniform_ : ply2.originUniform_;
								udat_.SetDispPlayerData(0, form2, ply2.GetFaceImg(), frame_ % 20 / 5, 1);
								udat_.DrawDispPlayer(g, cx, cy);
							}
							cx = TYPE_TRADE_SUCCESS;
							cy = 161 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(206, 255, 235));
							g.FillRect(cx, (float)cy, 70f, 67f);
							cx = TYPE_TRADE_SCOUTLVUP;
							cy = 163 + cy2 / 2;
							if (isFriends)
							{
							}
							else
							{
								g.SetColor(Graphics.GetColorOfRGB(255, 254, 194));
								g.FillRect(cx, (float)cy, 68f, 21f);
								Draw_categoryIcon(g, ply2.GetCategoryData().icon_, cx + 1, cy + 4);
								g.SetColor(SC_WINDOW_BLACK);
								if (Jp())
								{
									g.DrawString(ply2.GetCategoryData().name_, (float)(cx + 18), (float)(cy + 6));
								}
								else
								{
									PushFontSize(g, 9);
                                    g.DrawString(ply2.GetCategoryData().name_, (float)(cx + 18 - 1), (float)( cy + 6 + 1 ));
									BackFontSize(g);
								}
							}
							cx = TYPE_TRADE_SCOUTLVUP;
							cy = 184 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(91, 203, 255));
							g.FillRect(cx, (float)cy, 68f, 21f);
							g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], (float)(cx + 16), (float)(cy + 7));
							if (isFriends)
							{
							}
							else if (ply2.lv_ == 30)
							{
								g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(cx + 35), (float)(cy + 9));
							}
							else
							{
								apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, (long)ply2.lv_, cx + TYPE_SPONSOR, cy + 5, 0, 2);
							}
							cx = TYPE_TRADE_SCOUTLVUP;
							cy = 205 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(254, 134, 0));
							g.FillRect(cx, (float)cy, 68f, 21f);
							g.SetColor(SC_WINDOW_WHITE);
							if (Jp())
							{
								g.DrawString("成長", (float)(cx + 8), (float)(cy + 4 + 1));
								// The growth rank is read even in the friend case, but its sprite
								// is drawn only when isFriends is false. The non-Jp layout moves
								// that sprite 4 px right.
								int grank = ply2.GetGrowRankF();
								if (isFriends)
								{
								}
								else
								{
									apdat_.DrawSeb(g, cx + TYPE_SUPERVISOR_YEAREND - 12, cy + 6 + 11, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], grank);
								}
							}
							else
							{
								PushFontSize(g, 10);
								g.DrawString("成長", (float)(cx + 8), (float)(cy + 4 + 1 + 2));
								BackFontSize(g);
								int grank2 = ply2.GetGrowRankF();
								if (isFriends)
								{
								}
								else
								{
									apdat_.DrawSeb(g, cx + TYPE_SUPERVISOR_YEAREND - 12 + 4, cy + 6 + 11, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], grank2);
								}
							}
							cx = 137;
							cy = 161 + cy2 / 2;
							g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
							g.DrawRect(cx, (float)cy, 83f, 67f);
							// One row per physical parameter, 11 px apart. Rows are 12 px tall and
							// the last is 13, so the column closes on the bottom line.
							for (int mid = 0; mid < data.PlayerData.PARAM_NAME.Length; mid++)
							{
								y2 = cy + 11 * mid;
								int htw = 12;
								if (mid == data.PlayerData.PARAM_NAME.Length - 1)
								{
									htw = 13;
								}
								g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
								g.DrawRect(cx, y2, 30f, htw - 1);
								g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
								g.FillRect(cx + 1, y2 + 1, 29f, htw - 2);
								// The sprite entry at [4] is halved and subtracted from the cell
								// midpoint cx + 15, so it is treated as the sprite width when
								// centring the icon.
								int[] sprt = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(mid, 0);
								apdat_.DrawSeb(g, cx + 15 - sprt[4] / 2, y2 - 1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], mid);
								g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_GETMONEY, TYPE_SHOPPING_TOP, TYPE_INCOME));
								g.DrawRect(cx + 31, y2 + 1, 51f, 10f);
								g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_ALL, TYPE_TRAINING_COMBI_ALL, TYPE_QUESTMATCH_LIST_NEW));
								g.FillRect(cx + 31 + 1, y2 + 1 + 1, 50f, 9f);
								int param = ply2.paramPhysical_[mid];
								if (isFriends)
								{
									param = 0;
								}
								// The bar width is computed against the 50 px track drawn just
								// above and filled in the parameter's own colour.
								int wbar = data.PlayerData.GetPhyParamBarW(param, 50);
								g.SetColor(data.PlayerData.PARAM_COLOR[mid]);
								g.FillRect(cx + TYPE_MEMBER_EXPLAIN_P, y2 + 2, wbar, 9f);
								// Friend entries still get an empty bar but skip the number, via
								// continue.
								if (isFriends)
								{
									continue;
								}
								apdat_.DrawNumImage(g, TYPE_FADE_IN2, (long)param, x3 + 193, y2 + 2, 0, 4);
							}
						}
						// udArrowCnt counts down by one per call until it reaches 0.
						int arrowUpOffset = 2;
						int arrowDownOffset = -6;
						if (udArrowCnt > 0)
						{
							udArrowCnt--;
						}
						cx = TYPE_REVIEW;
						cy = TYPE_QUESTMATCH_LIST_NEW - cy2 / 2;
						// At 0, only invisible touch regions are added above and below the list,
						// both with id 786432 | 200. While the counter is positive, arrow sprites
						// (frames 0 and 1 of seb[24]) are added instead, with 17 and 19 passed in
						// and widened margins.
						if (udArrowCnt == 0)
						{
							GameView.AddTouch(g, 2, cx - 25 - 5, cy - 50 + arrowUpOffset, TYPE_QUESTMATCH_LIST_NEW, 30, 786432 | 200);
							GameView.AddTouch(g, 2, cx - 25 - 5, cy + TYPE_LUCKYTARGET_TRIAL + cy2 * 3 / 2 + arrowDownOffset, TYPE_QUESTMATCH_LIST_NEW, 30, 786432 | 200);
						}
						else
						{
							TouchOption to = new TouchOption();
							TouchOption to2 = new TouchOption();
							GameView.AddTouch(g, 28, cx, cy - 13 + arrowUpOffset, apdat_.resCom_.seb[24], 0, 17, to.Margin(40, 40, TYPE_SPONSOR, 0));
							GameView.AddTouch(g, 28, cx, cy + TYPE_TRADE_CHECK + 13 + cy2 * 3 / 2 + arrowDownOffset, apdat_.resCom_.seb[24], 1, 19, to2.Margin(40, 40, -15, 60));
						}
						apdat_.DrawBox(g, 16, TYPE_TRAINING_EF3 - cy2 / 2, 223, TYPE_TRAINING_EF3 - cy2 / 2 + TYPE_GET_INJURY + cy2);
						cx = 26;
						cy = TYPE_EDITFORMATION_PRINT - cy2 / 2;
						g.SetColor(SC_WINDOW_BLACK);
						// Shows at most five rows starting at scrollValue_ (k = 0 to 4, 20 px
						// apart). For example, scrollValue_ 3 with 10 entries shows j = 3 to 7.
						for (int j = scrollValue_; j < arys[page_].Size(); j++)
						{
							int k = j - scrollValue_;
							if (k >= 5)
							{
								break;
							}
							data.TradeData td5 = (data.TradeData)arys[page_].ElementAt(j);
							data.PlayerData ply3 = game.UserData.GetPlayerDataFromUid(td5.playerData_uid_);
							x3 = cx;
							y2 = cy + k * 20;
							g.SetColor(Graphics.GetColorOfRGB(196, 236, 169));
							g.FillRect(x3, (float)y2, 16f, 19f);
							g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_H1, DEF_WSIZE_H1, DEF_WSIZE_H1));
							g.DrawRect(x3, (float)y2, 15f, 18f);
							// The same friend test as isFriends, per row. Such rows show a
							// touch-to-download prompt whose touch id carries the absolute index
							// j, with extra margins from TouchOption.
							if (page_ == arys.Length - 1 && arys_all[arys_all.Length - 1].Size() > 0 && java.lang.StringEx.Length(td5.friend_friendId_) > 0 && td5.friend_friendState_ == 1)
							{
								friend.Friend f2 = friend.FriendData.GetInstance().GetFriend(td5.friend_friendId_);
								if (j == select_)
								{
									g.SetColor(SC_WINDOW_SELECT);
									g.FillRect(x3 + 16, (float)y2, 175f, 19f);
								}
								TouchOption to3 = TouchOption.Create(256).Margin(60, TYPE_TICKET_PRICE, 3, 3);
								GameView.AddTouch(g, TYPE_LEAGUEINFO, x3 + 16, y2, 175, 19, 131072 | j, to3);
								g.SetColor(SC_WINDOW_BLACK);
								if (Jp())
								{
									g.DrawString("タッチしてダウンロード", (float)(x3 + 18), (float)(y2 + 2 + 1));
								}
								else
								{
									PushFontSize(g, 11);
									g.DrawString("タッチしてダウンロード", (float)(x3 + 18), (float)(y2 + 2 + 1));
									BackFontSize(g);
								}
								g.ClipRect(x3 - 10, (float)(y2 + 1), 33f, 16f, true);
								apdat_.DrawSeb(g, x3 + 8 - 10, y2 + 1 + 28 - 26, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
								g.PopClip();
							}
							else
							{
								if (j == select_)
								{
									g.SetColor(SC_WINDOW_SELECT);
									g.FillRect(x3 + 16, (float)y2, 175f, 19f);
								}
								// Normal rows get a 265-wide hit area starting 60 px left of the
								// name field. The id 131072 | j uses the absolute index, not the
								// on-screen slot.
								GameView.AddTouch(g, 11, x3 + 16 - 60, y2, 265, 19, 131072 | j);
								int form3 = !BitUtil.Check(td5.flag_, 4) ? udat_.selectUniform_ : ply3.originUniform_;
								g.ClipRect(x3, (float)(y2 + 1), 13f, 16f, true);
								udat_.SetDispPlayerData(0, form3, ply3.GetFaceImg(), 0, 1);
								udat_.DrawDispPlayer(g, x3 + 8, y2 + 16 + 5 + 1);
								g.PopClip();
								// For flag-bit-4 entries not yet shown as dismissed, a remaining
								// count replaces the name. It is computed as dismissalDay_ + 12 -
								// (ints[1] * 12 + ints[2]) + 1; for example, ints 2 and 3 give 27,
								// and dismissalDay_ 20 gives 20 + 12 - 27 + 1 = 6.
								if (BitUtil.Check(td5.flag_, 4) && !td5.IsDispTradeDismissal())
								{
									g.SetColor(SC_WINDOW_BLACK);
									int adata = apdat_.save_.ints[1] * 12 + apdat_.save_.ints[2];
									int cday = ply3.dismissalDay_ + 12 - adata + 1;
									g.DrawString(LT("", (long)cday), (float)(x3 + 18), (float)(y2 + 2 + 1));
								}
								else
								{
									g.SetColor(SC_WINDOW_BLACK);
									if (Jp())
									{
										g.DrawString(ply3.GetFullName(), (float)(x3 + 18), (float)(y2 + 2 + 1));
									}
									else
									{
										PushFontSize(g, 11);
										g.DrawString(ply3.GetFullName(), (float)(x3 + 18), (float)(y2 + 2 + 1));
										BackFontSize(g);
									}
									// With value1_ zero the cost is drawn right-aligned at x 214,
									// in red when ChPayMoney reports it cannot be paid. Otherwise
									// the feeling value and its icon are drawn.
									if (value1_ == 0)
									{
										if (apdat_.ChPayMoney(td5.GetCost()))
										{
											g.SetColor(SC_WINDOW_BLACK);
										}
										else
										{
											g.SetColor(SC_WINDOW_RED);
										}
										g.DrawString(YEN("万", td5.GetCost()), 214f, (float)(y2 + 2 + 1), 4);
									}
									else
									{
										apdat_.DrawNumImage(g, TYPE_TEAM_INFO, (long)td5.feelPt_, x3 + 177, y2 + 3 + 1, 0, 4);
										apdat_.DrawSeb(g, x3 + 178, y2 + 3 + 1, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
									}
									// x3 and y2 are moved here for the position icon, which is why
									// they are reset from cx and cy + k * 20 before the new mark
									// and cursor are drawn.
									x3 = 184 - 42;
									y2++;
									int pid = ply3.suitablePosition_;
									apdat_.DrawSeb(g, x3, y2 + 1, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pid);
								}
								x3 = 26;
								y2 = cy + k * 20;
								if (td5.IsNew())
								{
									Draw_newMark(g, x3 - 20, y2 + 2, frame_);
								}
								if (j == select_)
								{
									apdat_.resCom_.seb[63].Draw(g, (float)(x3 - 8), (float)(y2 + 9), apdat_.resCom_.img, -1);
								}
							}
						}
						// The scrollbar gets the current scroll value, size - 1 as the maximum,
						// and 5 as the visible row count, matching the loop above.
						apdat_.DrawVerticalScroll2(g, 225, TYPE_TRADE_CHECK - cy2 / 2, 3, TYPE_LUCKYTARGET_TRIAL + cy2, scrollValue_, arys[page_].Size() - 1, 5);
					}
					else
					{
						// Confirmation screen for one candidate. Here page_ indexes ary1 directly,
						// one entry per page, not the arys pages.
						if (type_ == TYPE_TRADE_CHECK)
						{
							apdat_.DrawWindow(g, 0xe4, 176, 0, LT("選手の獲得") + " " + (page_ + 1) + "/" + ary1.Size());
							apdat_.DrawBox(g, 12, 136, 227, 205);
							apdat_.DrawBox(g, 12, TYPE_TRAINING_T, 227, 134);
							if (ary1.Size() > 1)
							{
								Draw_titleBarArrow(g, 0xe4, 176);
							}
							data.TradeData td6 = (data.TradeData)ary1.ElementAt(page_);
							data.PlayerData ply4 = game.UserData.GetPlayerDataFromUid(td6.playerData_uid_);
							g.DrawImage(apdat_.resEvent_.img[8], 17f, 70f);
							cx = 21;
							cy = TYPE_FADE_IN2;
							g.DrawImage(apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], (float)cx, (float)cy, 26, 0, TYPE_TRADE_CHECK, 28);
							g.DrawImage(apdat_.resCom_.img[35], (float)cx, (float)(cy + 27), 0, 0, TYPE_TRADE_CHECK, 19);
							int form4 = !BitUtil.Check(td6.flag_, 4) ? udat_.selectUniform_ : ply4.originUniform_;
							udat_.SetDispPlayerData(0, form4, ply4.GetFaceImg(), 0, 1);
							udat_.DrawDispPlayer(g, TYPE_TRAINING_P, Type_MailContent);
							cx = TYPE_TRAINING_TOP;
							cy = TYPE_REPORT;
							// Jp() draws the feeling as a speech bubble with two icons and a
							// number, using the same TYPE_WORLDMAP style switch as the list. The
							// other layout delegates to Draw_feelFukidashi.
							if (Jp())
							{
								DrawFukidashi(g, string.Empty, cx, cy, -1);
								apdat_.DrawSeb(g, cx - 28, cy - 5, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 0);
								apdat_.DrawSeb(g, cx + 19, cy - 5, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
								int feelPt2 = td6.feelPt_;
								if (feelPt2 == TYPE_WORLDMAP)
								{
									apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long)feelPt2, cx + 17, cy - 5, 0, 4);
								}
								else
								{
									apdat_.DrawNumImage(g, TYPE_TEAM_INFO, (long)feelPt2, cx + 17, cy - 5, 0, 4);
								}
							}
							else
							{
								Draw_feelFukidashi(g, cx, cy, td6.feelPt_);
							}
							cx = 30;
							cy = 130;
							g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], (float)cx, (float)cy);
							if (ply4.lv_ == 30)
							{
								g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(cx + 19), (float)(cy + 2));
							}
							else
							{
								apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, (long)ply4.lv_, cx + 29, cy - 2, 0, 2);
							}
							cx = 10;
							cy = TYPE_TRADE_EF;
							g.SetColor(Graphics.GetColorOfRGB(198, 220, 227));
							g.DrawRect(cx, (float)cy, 80f, 16f);
							g.SetColor(Graphics.GetColorOfRGB(253, 255, 255));
							g.FillRect(cx + 1, (float)(cy + 1), 79f, 15f);
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString("給料", (float)(cx + 3), (float)(cy + 3));
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(YEN("万", ply4.GetSallay()), (float)(cx + TYPE_TENANT_INITBUILD), (float)(cy + 3), 4);
							cx = 90;
							cy = TYPE_TRADE_SUCCESS;
							g.SetColor(Graphics.GetColorOfRGB(199, 199, 199));
							g.DrawRect(cx, (float)cy, 133f, 75f);
							g.SetColor(Graphics.GetColorOfRGB(199, 199, 199));
							g.FillRect(cx, (float)cy, 133f, 75f);
							// With value1_ zero: four position ranks (cpId 3 down to 0, 17 px
							// apart) plus the physical stat bars. Otherwise an environment grid is
							// drawn instead.
							if (value1_ == 0)
							{
								cx = TYPE_WORLDMAP;
								cy = TYPE_QUESTMATCH_LIST_NEW;
								for (int n = 0; n < 4; n++)
								{
									x3 = cx;
									y2 = cy + 17 * n;
									int cpId = 3 - n;
									g.DrawImage(apdat_.resCom_.img[TYPE_MATCH_FRIENDAPPLY], (float)x3, (float)y2);
									g.SetColor(SC_WINDOW_BLACK);
									if (Jp())
									{
										g.DrawString(data.PlayerData.POSITION_NAME[cpId], (float)(x3 + 4), (float)(y2 + 4));
									}
									else
									{
										PushFontSize(g, 9);
										g.DrawString(data.PlayerData.POSITION_NAME[cpId], (float)(x3 + 2), (float)(y2 + 4 + 1));
										BackFontSize(g);
									}
									int rank = data.PlayerData.GetPositionRank(cpId, ply4);
									apdat_.DrawSeb(g, x3 + 26, y2 + 15, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], rank);
								}
								cx = 133;
								cy = TYPE_QUESTMATCH_LIST_NEW;
								g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
								g.DrawRect(cx, (float)cy, 83f, 67f);
								for (int param2 = 0; param2 < data.PlayerData.PARAM_NAME.Length; param2++)
								{
									y2 = cy + 11 * param2;
									int ht = 12;
									if (param2 == data.PlayerData.PARAM_NAME.Length - 1)
									{
										ht = 13;
									}
									g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
									g.DrawRect(cx, y2, 30f, ht - 1);
									g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
									g.FillRect(cx + 1, y2 + 1, 29f, ht - 2);
									int[] sprt2 = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(param2, 0);
									apdat_.DrawSeb(g, cx + 15 - sprt2[4] / 2, y2 - 1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], param2);
									g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_GETMONEY, TYPE_SHOPPING_TOP, TYPE_INCOME));
									g.DrawRect(cx + 31, y2 + 1, 51f, 10f);
									g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_ALL, TYPE_TRAINING_COMBI_ALL, TYPE_QUESTMATCH_LIST_NEW));
									g.FillRect(cx + 31 + 1, y2 + 1 + 1, 50f, 9f);
									int wbar2 = data.PlayerData.GetPhyParamBarW(ply4.paramPhysical_[param2], 50);
									g.SetColor(data.PlayerData.PARAM_COLOR[param2]);
									g.FillRect(cx + TYPE_MEMBER_EXPLAIN_P, y2 + 2, wbar2, 9f);
									apdat_.DrawNumImage(g, TYPE_FADE_IN2, (long)ply4.paramPhysical_[param2], cx + TYPE_FADE_IN, y2 + 2, 0, 4);
								}
							}
							else
							{
								cx = TYPE_REPORT;
								cy = TYPE_TICKET_PRICE;
								g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
								g.FillRect(cx, (float)cy, 130f, 49f);
								// Six cells: param3 / 3 picks the column (63 px apart) and param3
								// % 3 the row (16 px apart), so param3 = 4 lands in column 1, row
								// 1. Cell 0 holds the label, and cells 1 to 5 look up
								// ENVIRIDX_ICON_ID[param3 - 1].
								for (int param3 = 0; param3 < 6; param3++)
								{
									x3 = cx + param3 / 3 * 63;
									y2 = cy + param3 % 3 * 16;
									g.SetColor(Graphics.GetColorOfRGB(236, 237, 238));
									int muB = TYPE_TRADE_CHECK;
									// The second column uses a different cell width, so the
									// right-hand sprite at x3 + muB - 19 stays aligned to each
									// cell's right edge.
									if (param3 / 3 == 1)
									{
										muB = TYPE_TRADE_SCOUTLVUP;
									}
									g.DrawRect(x3, (float)y2, muB - 1, 16f);
									if (param3 == 0)
									{
										g.SetColor(SC_WINDOW_BLUE);
										if (Jp())
										{
											g.DrawString("得意な環境", (float)(x3 + TYPE_LEAGUEINFO), (float)(y2 + 2), 2);
										}
										else
										{
											PushFontSize(g, 10);
											g.DrawString("得意な環境", (float)(x3 + TYPE_LEAGUEINFO), (float)(y2 + 2 + 1), 2);
											BackFontSize(g);
										}
									}
									else
									{
										int iconId = data.PlayerData.ENVIRIDX_ICON_ID[param3 - 1];
										g.SetColor(Graphics.GetColorOfRGB(219, 233, 254));
										g.FillRect(x3 + 4, y2 + 1, 15f, 15f);
										apdat_.DrawSeb(g, x3 + 4, y2 + 1, apdat_.resCom_.seb[TYPE_EVENT_QUESTMATCH_VICTORY], apdat_.resCom_.img[198], param3 - 1);
										apdat_.DrawSeb(g, x3 + muB - 19, y2 + 1, apdat_.resCom_.seb[TYPE_EVENT_GETEXP_ALL], apdat_.resCom_.img[198], ply4.GetEnvirDispIconIndex(ply4.GetEnviroment(iconId)));
									}
								}
							}
							// Same remaining-count formula as in the list rows, drawn centred in
							// place of the negotiation message, cost and buttons.
							if (BitUtil.Check(td6.flag_, 4) && !td6.IsDispTradeDismissal())
							{
								g.SetColor(SC_WINDOW_BLACK);
								int dnow = apdat_.save_.ints[1] * 12 + apdat_.save_.ints[2];
								int restDay = ply4.dismissalDay_ + 12 - dnow + 1;
								g.DrawString(LT("", (long)restDay), 120f, 176f, 2);
							}
							else
							{
								g.SetColor(SC_WINDOW_BLACK);
								if (Jp())
								{
									g.DrawString(LT("<0><1>さんの交渉に向かいます", ply4.GetName1() + "\t" + ply4.GetName2()), 120f, 157f, 2);
								}
								else
								{
									PushFontSize(g, 10);
                                    g.DrawString(LT("<0><1>さんの交渉に向かいます", ply4.GetName1() + "\t" + ply4.GetName2()), 120f, 158f, 2);
									BackFontSize(g);
								}
								cx = TYPE_TRADE_SCOUTLVUP;
								cy = 174;
								g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
								g.DrawRect(cx, (float)cy, 41f, 16f);
								g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
								g.FillRect(cx + 1, (float)(cy + 1), 40f, 15f);
								g.SetColor(SC_WINDOW_BLUE);
								g.DrawString("費用", (float)(cx + 21), (float)(cy + 3), 2);
								// When ChPayMoney is false the cost is wrapped in colour markup,
								// and that markup string is passed to DrawString2.
								string estr = YEN("万", td6.GetCost());
								if (!apdat_.ChPayMoney(td6.GetCost()))
								{
									estr = "<co=FF6419>" + estr + "</co>";
								}
								g.SetColor(SC_WINDOW_BLACK);
								g.DrawString2(estr, (float)(cx + TYPE_WORLDMAP_WINBONUS), (float)(cy + 3), 4);
								y2 = 194;
								bool isSame = false;
								bool isNewData = false;
								// This test uses tradeData_, not the entry on the current page, so
								// tradeData_ must be set on this screen. A bit-4 entry with friend
								// state 2, no pending update and a friend id equal to the stored
								// player's gives isSame.
								data.PlayerData ply5 = game.UserData.GetPlayerDataFromUid(tradeData_.playerData_uid_);
								if (BitUtil.Check(tradeData_.flag_, 4) && tradeData_.friend_friendState_ == 2 && !tradeData_.isFriendDataUpdate_ && tradeData_.friend_friendId_.Equals(ply5.friend_friendId_))
								{
									isSame = true;
								}
								// Without isSame there is one centred button: width wd around
								// TYPE_REVIEW, with the hit box widened by the DLGSEL_TRECT[0]
								// offsets and id 131072. With isSame there are two buttons
								// selected by select_ 0 and 1.
								if (!isSame)
								{
									Draw_btmMsg(g, "いざ出陣", y2);
									int wd = TYPE_TRAINING_COMBI_ALL_FROMINFO;
									x3 = TYPE_REVIEW - wd / 2;
									GameView.AddTouch(g, 3, x3 + DLGSEL_TRECT[0][0], y2 - 2 + DLGSEL_TRECT[0][1], wd + DLGSEL_TRECT[0][2], 16 + DLGSEL_TRECT[0][3], 131072);
								}
								else
								{
									Draw_btmMsg_touch(g, "いざ出陣", TYPE_TEAM_INFO, y2, select_ == 0, select_ == 0, 0);
									Draw_btmMsg_touch(g, "更新する", 161, y2, select_ == 1, select_ == 1, 1);
								}
							}
							// For flag-bit-4 trades a banner is drawn at y 220 with stars at x 20
							// and 209. The friend's name is added only when FriendData returns
							// that friend.
							if (BitUtil.Check(tradeData_.flag_, 4))
							{
								friend.Friend fr = friend.FriendData.GetInstance().GetFriend(tradeData_.friend_friendId_);
								cx = 9;
								cy = 220;
								g.DrawImage(apdat_.resCom_.img[280], (float)cx, (float)cy);
								for (int t2 = 0; t2 < 2; t2++)
								{
									x3 = 20 + 189 * t2;
									y2 = cy + 3;
									apdat_.Draw_star(g, x3, y2, 1, 1, 1);
								}
								if (fr != null)
								{
									g.SetColor(SC_WINDOW_BLACK);
									if (Jp())
									{
										g.DrawString(LT("ﾌﾚﾝﾄﾞ <0>さんの選手", fr.name_), 120f, (float)(cy + 4), 2);
									}
									else
									{
										PushFontSize(g, 11);
										g.DrawString(LT("ﾌﾚﾝﾄﾞ <0>さんの選手", fr.name_), 120f, (float)(cy + 4), 2);
										BackFontSize(g);
									}
								}
							}
						}
						else
						{
							// TYPE_TRADE_EF draws nothing in this method. Every other remaining
							// type is handed to _draw3_2.
							if (type_ != TYPE_TRADE_EF)
							{
								_draw3_2(g);
							}
						}
					}
				}
			}
		}
	}
}
