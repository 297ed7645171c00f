/*
 * Draws one sub-form screen, chosen by type_, onto the given Graphics. It can draw a scrollable
 * sponsor list with a detail panel for the selected row, a single-sponsor page, or a timed
 * negotiation animation shared by sponsor and player-trade deals; any other type_ is passed on to
 * _draw2_3. The list reads ary1, select_ and scrollValue_, the single page reads page_, and the
 * animation is driven by the valueAry timers measured against the SPALLANIME_TIME, SPANIME_ONE,
 * TRADE_PAYCOINEFF_ANIME and SPBTMBOARD_ANIME tables. Besides drawing, it clamps select_ and
 * registers touch regions through GameView.AddTouch. Every PushFontSize is paired with a
 * BackFontSize and every ClipRect with a PopClip within the same branch.
 */
using bririlin.unity.surface;
using bririlin.unity.system;
using bririlin.unity.util;
using bririlin.unity.ui;
using main;
using game;
using data;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Dispatches on type_; each branch draws a complete screen and types not matched here fall
		/// through to _draw2_3 at the end.
		/// </summary>
		private void _draw2_2(Graphics g)
		{
			// Scratch coordinates shared by all branches; y2 serves as a row y, a cell width or a
			// bubble offset depending on the section, so each section sets it before reading it.
			int x2 = 0;
			int x = 0;
			int y = 0;
			int y2 = 0;
			// Captured once at entry, before any PushFontSize, and later used to measure the
			// in-progress label width.
			Font font = g.GetFont();
			// List screen shared by TYPE_SPONSOR and type 50; the two differ only in the title and
			// the contents of the bottom detail panel.
			if (type_ == TYPE_SPONSOR || type_ == 50)
			{
				int margin = 15;
				// Keeps the cursor on an existing row; the detail panel further down reads
				// ary1.ElementAt(select_), so the list is expected to hold at least one entry
				// here.
				select_ = AppData.Clamp(select_, 0, ary1.Size() - 1);
				int contractCount = 0;
				// Counts the entries whose state_ is 2, the same value that later marks a row as
				// contracted, so the count feeds the TYPE_SPONSOR title.
				for (int i = 0; i < ary1.Size(); i++)
				{
					SponsorData sponsorData = (SponsorData)ary1.ElementAt(i);
					if (sponsorData.state_ == 2)
					{
						contractCount = contractCount + 1;
					}
				}
				string title = "";
				if (type_ == TYPE_SPONSOR)
				{
					title = LT("契約済みのスポンサー", (long)contractCount);
				}
				else
				{
					title = LT("メインスポンサーの選択");
				}
				// margin enlarges the window, while margin / 2 (7 with integer division) shifts
				// the box, headers and rows up so that they stay centred in it.
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H4 + margin, 0, title);
				apdat_.DrawBox(g, 15, TYPE_TRADE_CHECK - margin / 2, 224, TYPE_TRADE_CHECK - margin / 2 + TYPE_REPRESENTAION_REPORT + margin);
				y = TYPE_TRAINING_COMBI_ALL - margin / 2;
				// Draws three header cells from an x position, a width held in y2 and a label: an
				// outline y2 - 1 wide, a fill inset by one pixel and y2 - 2 wide, and the label
				// placed at the cell midpoint x + y2 / 2 with alignment 2.
				for (int i = 0; i < 3; i++)
				{
					y2 = 0;
					string label = "";
					if (i == 0)
					{
						x = 27;
						y2 = TYPE_FADE_OUT;
						label = "交渉の相手";
					}
					else if (i == 1)
					{
						x = ANSTR_DISPWIN_H;
						y2 = 26;
						label = "Lv";
					}
					else if (i == 2)
					{
						x = 177;
						y2 = TYPE_MATCH_VICTORY;
						label = "消費";
					}
					g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
					g.DrawRect((float)x, (float)y, (float)(y2 - 1), 16f);
					g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
					g.FillRect((float)(x + 1), (float)(y + 1), (float)(y2 - 2), 15f);
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(label, (float)(x + y2 / 2), (float)(y + 3), 2);
				}
				x2 = 24;
				y = TYPE_NEWGAME_CREATE - margin / 2;
				// Shows at most five rows starting at scrollValue_, with a 22-pixel row pitch; for
				// example, with scrollValue_ 3 the indices 3 to 7 are drawn and index 5 lands at y
				// + 44.
				for (int index = scrollValue_; index < ary1.Size(); index++)
				{
					int line = index - scrollValue_;
					if (line >= 5)
					{
						break;
					}
					SponsorData sponsor = (SponsorData)ary1.ElementAt(index);
					bool isMain = false;
					// A row counts as a main sponsor when its id_ appears anywhere in
					// udat_.sponsorMain_; the scan stops at the first match.
					for (int k = 0; k < udat_.sponsorMain_.Length; k++)
					{
						if (udat_.sponsorMain_[k] == sponsor.id_)
						{
							isMain = true;
							break;
						}
					}
					x = x2;
					y2 = y + line * 22;
					// Only the selected row gets a highlight bar, and the bar is two pixels wider
					// outside Japanese.
					if (index == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						if (Jp())
						{
							g.FillRect(22f, (float)y2, 197f, 19f);
						}
						else
						{
							g.FillRect(22f, (float)y2, 199f, 19f);
						}
					}
					// The row index is ORed into the low bits of the touch id, so the handler can
					// recover which row was hit; this works while indices stay below 131072.
					GameView.AddTouch(g, 11, -8, y2, 257, 19, 131072 | index);
					// The portrait is drawn with its base well below the row, at y2 + 27, so
					// clipping to a 16x15 cell shows only the top of the character.
					g.ClipRect(x - 2, y2 + 1, 16f, 15f, true);
					SponsorData.Draw_sponsorChara(g, sponsor.charaIndex_, x + 6, y2 + 26 + 1);
					g.PopClip();
					// Contracted sponsors that are not main sponsors get their own name colour,
					// but only on the TYPE_SPONSOR screen.
					if (sponsor.state_ == 2 && type_ == TYPE_SPONSOR && !isMain)
					{
						g.SetColor(Graphics.GetColorOfRGB(183, MOVETOBUS_END, 156));
					}
					else
					{
						g.SetColor(SC_WINDOW_BLACK);
					}
					if (Jp())
					{
						g.DrawString(sponsor.name_, (float)(x + 15), (float)(y2 + 2 + 1));
					}
					else
					{
						PushFontSize(g, 11);
						g.DrawString(sponsor.name_, (float)(x + 15), (float)(y2 + 2 + 1));
						BackFontSize(g);
					}
					int lv = sponsor.lv_;
					// Level 10 is treated as the cap: it shows an image instead of digits, and the
					// experience bar below is forced to full width.
					if (lv == 10)
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], 142f, (float)(y2 + 1 + 5 + 1));
					}
					else
					{
						apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, (long)lv, 153, y2 + 1 + 1, 0, 2);
					}
					// Scales exp_ from the range 0 to the next level's requirement onto a width of
					// 0 to 28 pixels, so an entry halfway to its next level gets about 14 pixels.
					int expWidth = GameUtil.RateConvert(sponsor.exp_, 0, SponsorData.GetNextLvUpExp(sponsor.lv_, sponsor.lvUpDifficult_), 0, 28, true);
					if (sponsor.lv_ == 10)
					{
						expWidth = 28;
					}
					g.SetColor(Graphics.GetColorOfRGB(2, 1, 1));
					// A 28x2 dark track is drawn first, then the 1-pixel-high progress fill over
					// its top row.
					g.FillRect(139f, (float)(y2 + 14 + 1), 28f, 2f);
					g.SetColor(Graphics.GetColorOfRGB(0, 227, 176));
					g.FillRect(139f, (float)(y2 + 14 + 1), (float)expWidth, 1f);
					// The right-hand column shows a contract icon for contracted rows (a different
					// image for main sponsors), and the research-point cost for the rest.
					if (sponsor.state_ == 2)
					{
						if (isMain)
						{
							g.DrawImage(apdat_.resCom_.img[255], 173f, (float)(y2 + 1 + 1));
						}
						else
						{
							g.DrawImage(apdat_.resCom_.img[178], 173f, (float)(y2 + 1));
							g.SetColor(Graphics.GetColorOfRGB(183, MOVETOBUS_END, 156));
							if (Jp())
							{
								g.DrawString("契約", 193f, (float)(y2 + 2 + 1));
							}
							else
							{
								int size = 7;
								PushFontSize(g, size);
								// Centres the 7-point label in a 12-pixel line: (12 - 7) / 2 = 2
								// pixels down with integer division.
								g.DrawString("契約", 189f, (float)(y2 + 2 + 1 + (12 - size) / 2));
								BackFontSize(g);
							}
						}
					}
					else
					{
						int numImg = TYPE_TEAM_INFO;
						if (sponsor.costType_ == 0)
						{
							numImg = TYPE_TEAM_INFO;
						}
						else if (sponsor.costType_ == 2)
						{
							numImg = TYPE_MATCHNEXT;
						}
						apdat_.DrawSeb(g, x + 150, y2 + 1, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[sponsor.costType_]);
						// When udat_.ChResearchPoint rejects the cost for this point type, the
						// digits switch to image set 91, giving unaffordable sponsors a distinct
						// look.
						if (!udat_.ChResearchPoint(sponsor.costType_, sponsor.GetCost()))
						{
							numImg = 91;
						}
						apdat_.DrawNumImage(g, numImg, sponsor.GetCost(), x + 189, y2 + 3 + 1, 0, 4);
					}
					// The cursor sprite is drawn after the row content, 6 pixels to its left, so
					// it sits on top.
					if (index == select_)
					{
						apdat_.resCom_.seb[63].Draw(g, (float)(x - 6), (float)(y2 + 9 + 1), apdat_.resCom_.img);
					}
				}
				g.SetColor(Graphics.GetColorOfRGB(214, 225, 242));
				// Column separators at x 133 and 170 between the name, level and cost columns;
				// they span the whole list height whatever the row count.
				g.DrawLine(133f, (float)(TYPE_TENANT_DESTRUCT - margin / 2), 133f, (float)(179 + margin), 1f);
				g.DrawLine(170f, (float)(TYPE_TENANT_DESTRUCT - margin / 2), 170f, (float)(179 + margin), 1f);
				// The scroll bar receives the first visible index, the last index (Size - 1) and
				// the five-row page size used by the row loop above.
				apdat_.DrawVerticalScroll2(g, 226, TYPE_TENANT_INFO - margin / 2, 3, TYPE_YEAR_SUPERVISOR + margin, scrollValue_, ary1.Size() - 1, 5);
				// Bottom detail panel: nested outlines frame a narrow label cell and a wider text
				// cell, and both describe the entry at select_.
				x = 10;
				y = 184 + margin / 2;
				g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7, 255, 255));
				g.DrawRect((float)x, (float)y, 219f, 38f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_FADE_IN2, 226, 240));
				g.DrawRect((float)(x + 1), (float)(y + 1), 217f, 36f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_UnityShow, 239, 167));
				g.DrawRect((float)(x + 2), (float)(y + 2), 54f, 34f);
				g.DrawRect((float)(x + TYPE_TRAINING_COMBI_ALL), (float)(y + 2), 160f, 34f);
				g.SetColor(Graphics.GetColorOfRGB(195, 245, 249));
				g.FillRect((float)(x + 3), (float)(y + 3), 53f, 33f);
				g.SetColor(Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
				g.FillRect((float)(x + TYPE_TRAINING_COMBI_ALL_FROMINFO), (float)(y + 3), 159f, 33f);
				g.SetColor(Graphics.GetColorOfRGB(0, TYPE_WORLDMAP, 255));
				g.DrawStringBold("特典", (float)(x + 19), (float)(y + 13), Graphics.GetColorOfRGB(255, 254, 233));
				SponsorData selected = (SponsorData)ary1.ElementAt(select_);
				y = 190 + margin / 2;
				// TYPE_SPONSOR shows the per-match privilege element, the income bonus and an
				// arrow count, while type 50 shows the sponsor's skill description instead.
				if (type_ == TYPE_SPONSOR)
				{
					x = TYPE_LUCKYTARGET_PRIZELIST;
					g.SetColor(Graphics.GetColorOfRGB(TYPE_RESTORE, 212, 240));
					if (Jp())
					{
						g.DrawString("毎試合", (float)x, (float)y, 2);
						g.DrawString(FanActData.element_name[selected.privilegeType_], (float)x, (float)(y + 16), 2);
						g.SetColor(SC_WINDOW_WHITE);
						int income = selected.GetIncome();
						g.DrawString(LT("<0>ﾎﾞｰﾅｽ", YEN("万", (long)income)), (float)(x + TYPE_WORLDMAP_LEAGUESELECT), (float)y, 4);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString("毎試合", (float)x, (float)y, 2);
						g.DrawString(FanActData.element_name[selected.privilegeType_], (float)x, (float)(y + 16 + 1), 2);
						BackFontSize(g);
						PushFontSize(g, 11);
						g.SetColor(SC_WINDOW_WHITE);
						int income = selected.GetIncome();
						g.DrawString(LT("<0>ﾎﾞｰﾅｽ", YEN("万", (long)income)), (float)(x + TYPE_WORLDMAP_LEAGUESELECT + 5), (float)y, 4);
						BackFontSize(g);
					}
					// GetPrivilegeArrowNum is one-based and sprite frames are zero-based, so a
					// count of 1 draws frame 0.
					int arrowNum = selected.GetPrivilegeArrowNum() - 1;
					apdat_.DrawSeb(g, x + TYPE_TRAINING_P, y + 13, apdat_.resCom_.seb[TYPE_UnityShow], apdat_.resCom_.img[218], arrowNum);
				}
				else if (type_ == 50)
				{
					// skill_ is used directly as an index into apdat_.sponsorSkillData_.
					SponsorSkillData sponsorSkillData = apdat_.sponsorSkillData_[selected.skill_];
					if (Jp())
					{
						// The description is laid out inside a 140x33 box starting at x 74, which
						// is the wide text cell of the panel.
						TextLayout.Draw(g, sponsorSkillData.explain_, 74f, (float)(y + 1), 140f, 33f, SC_WINDOW_WHITE, 3, 0);
					}
					else
					{
						PushFontSize(g, 11);
						TextLayout.Draw(g, sponsorSkillData.explain_, 74f, (float)(y + 1), 140f, 33f, SC_WINDOW_WHITE, 3, 0);
						BackFontSize(g);
					}
				}
				// The mini characters are drawn last so that they overlap the panel.
				Draw_miniPresidentAndHisho(g, 20, 218, y + TYPE_MEMBER_EXPLAIN_P, 0, 1, 2, 0);
			}
			else if (type_ == TYPE_SPONSOR2)
			{
				apdat_.DrawWindow(g, 228, 176, 0, LT("スポンサー") + " " + (page_ + 1) + "/" + ary1.Size());
				apdat_.DrawBox(g, 12, TYPE_TRAINING_T, 227, 134);
				apdat_.DrawBox(g, 12, 136, 227, 205);
				Draw_titleBarArrow(g, 228, 176);
				// There is no clamp here, so page_ must already lie between 0 and ary1.Size() - 1.
				SponsorData sponsor = (SponsorData)ary1.ElementAt(page_);
				x = 17;
				y = TYPE_QUESTMATCH_LIST_NEW;
				g.DrawImage(apdat_.resEvent_.img[8], (float)x, (float)y);
				SponsorData.Draw_sponsorChara(g, sponsor.charaIndex_, x + TYPE_MATCHNEXT, y + 63);
				x = TYPE_TRAINING_TOP;
				y = TYPE_REPORT;
				// Japanese draws an empty bubble with two fixed sprites and the feelPt_ digits;
				// other languages draw everything through Draw_feelFukidashi.
				if (Jp())
				{
					DrawFukidashi(g, "", x, y);
					apdat_.DrawSeb(g, x - 28, y - 5, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 0);
					apdat_.DrawSeb(g, x + 19, y - 5, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
					int feelPt = sponsor.feelPt_;
					apdat_.DrawNumImage(g, TYPE_TEAM_INFO, feelPt, x + 17, y - 5, 0, 4);
				}
				else
				{
					Draw_feelFukidashi(g, x, y, sponsor.feelPt_);
				}
				x = 90;
				y = TYPE_TRADE_SUCCESS;
				g.SetColor(Graphics.GetColorOfRGB(TYPE_ITEMDROP, 230, 255));
				g.DrawRect((float)x, (float)y, 133f, 75f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_MATCHEND, 170, 253));
				g.FillRect((float)(x + 1), (float)(y + 1), 132f, 74f);
				g.SetColor(Graphics.GetColorOfRGB(255, 232, TYPE_TRAINING_EF3));
				g.DrawString(sponsor.name_, 155f, 71f, 2);
				g.SetColor(SC_WINDOW_WHITE);
				// textLay_ is laid out elsewhere; this code only sets its colour and draws it at a
				// fixed spot inside the name panel.
				textLay_.SetColor(SC_WINDOW_WHITE);
				textLay_.Draw(g, 95f, 88f, 0);
				g.SetColor(SC_WINDOW_BLACK);
				if (Jp())
				{
					g.DrawString(LT("<0>と交渉に向かいます", sponsor.name_), 120f, 154f, 2);
				}
				else
				{
					PushFontSize(g, 10);
					g.DrawString(LT("<0>と交渉に向かいます", sponsor.name_), 120f, 155f, 2);
					BackFontSize(g);
				}
				int costWidth = TYPE_FAN_GET_FANBONUS;
				// The difficulty cell is 6 pixels wider outside Japanese, and its label and value
				// are shifted by the same 6 pixels below.
				int difficultWidth = TYPE_FAN_GET_FANBONUS + (Jp() ? 0 : 6);
				g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
				g.DrawRect(37f, 173f, (float)(costWidth - 1), 16f);
				g.DrawRect(132f, 173f, (float)(difficultWidth - 1), 16f);
				g.SetColor(Graphics.GetColorOfRGB(255, 250, 199));
				g.FillRect(38f, 174f, (float)(costWidth - 2), 15f);
				g.FillRect(133f, 174f, (float)(difficultWidth - 2), 15f);
				x = TYPE_SPONSOR_EF3;
				y = 176;
				g.SetColor(SC_WINDOW_BLUE);
				if (Jp())
				{
					g.DrawString("費用", (float)x, (float)y);
				}
				else
				{
					g.DrawString("費用", (float)(x - 2), (float)y);
				}
				x = TYPE_TEAM_INFO;
				y = 174;
				apdat_.DrawSeb(g, x, y, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[sponsor.costType_]);
				int numImg = TYPE_TEAM_INFO;
				// The same affordability check as in the list rows: an unaffordable cost is drawn
				// with digit set 91.
				if (!udat_.ChResearchPoint(sponsor.costType_, sponsor.GetCost()))
				{
					numImg = 91;
				}
				apdat_.DrawNumImage(g, numImg, sponsor.GetCost(), x + 30, y + 3, 0, 2);
				g.SetColor(SC_WINDOW_BLACK);
				string difficultStr = sponsor.GetDifficultStr();
				x = 142;
				y = 176;
				g.SetColor(SC_WINDOW_BLUE);
				if (Jp())
				{
					g.DrawString("難度", (float)x, (float)y);
				}
				else
				{
					PushFontSize(g, 9);
					g.DrawString("難度", (float)(x - 6), (float)(y + 2));
					BackFontSize(g);
				}
				g.SetColor(SC_WINDOW_BLACK);
				if (Jp())
				{
					g.DrawString(difficultStr, (float)(x + TYPE_MATCHNEXT), (float)y);
				}
				else
				{
					PushFontSize(g, 11);
					g.DrawString(difficultStr, (float)(x + TYPE_MATCHNEXT + 6), (float)y);
					BackFontSize(g);
				}
				y = 196;
				// The two characters stand at y 222 but are clipped to the strip from y 194 to
				// 214, so only their upper halves show, and frame_ animates them.
				Draw_btmMsg(g, "いざ出陣", y - 2);
				g.ClipRect(0f, 194f, 240f, 20f, true);
				Draw_chara(g, 172, 0, 0, frame_, 26, 222);
				Draw_chara(g, 171, 0, 1, frame_, 212, 222);
				g.PopClip();
			}
			else if (type_ == TYPE_SPONSOR_EF3 || type_ == TYPE_TRADE_EF)
			{
				string title = ((type_ != TYPE_SPONSOR_EF3) ? "選手獲得交渉" : "スポンサー交渉");
				apdat_.DrawWindow(g, 228, 176, 0, title);
				apdat_.DrawBox(g, 12, 136, 227, 205);
				SponsorData sponsor = sponsorData_;
				TradeData tradeData = tradeData_;
				// player is looked up only when a trade is present; the trade branches below read
				// tradeData and player without checks, so TYPE_TRADE_EF needs tradeData_ set and a
				// uid that resolves.
				PlayerData player = null;
				if (tradeData != null)
				{
					player = UserData.GetPlayerDataFromUid(tradeData.playerData_uid_);
				}
				x = 30;
				y = TYPE_TRADE_CHECK;
				if (type_ == TYPE_SPONSOR_EF3)
				{
					g.DrawImage(apdat_.resEvent_.img[10], (float)x, (float)y);
				}
				else if (type_ == TYPE_TRADE_EF)
				{
					g.DrawImage(apdat_.resEvent_.img[7], (float)x, (float)y);
				}
				// Japanese uses a fixed 55-pixel label box, while other languages measure the text
				// and add 20; for example, a 40-pixel label gives a 60-wide box starting 30 pixels
				// left of TYPE_REVIEW.
				if (Jp())
				{
					x = TYPE_REPORT;
					y = TYPE_TRADE_SUCCESS;
					// The trade variant sits one pixel higher, as it does in several later
					// sections.
					if (type_ == TYPE_TRADE_EF)
					{
						y--;
					}
					g.SetColor(Graphics.GetColorOfRGB(255, 150, 160));
					g.DrawRect((float)x, (float)y, 55f, 15f);
					g.SetColor(Graphics.GetColorOfRGB(244, TYPE_SPONSOR_EF3, TYPE_SHOPPING_ITEMSELECT));
					g.FillRect((float)(x + 1), (float)(y + 1), 54f, 14f);
					g.SetColor(Graphics.GetColorOfRGB(255, 245, 199));
					g.DrawString("交渉中", (float)(x + 28), (float)(y + 2), 2);
				}
				else
				{
					PushFontSize(g, 11);
					string label = "交渉中";
					int labelWidth = font.StringWidth(label) + 20;
					x = TYPE_REVIEW - labelWidth / 2;
					y = TYPE_TRADE_SUCCESS;
					if (type_ == TYPE_TRADE_EF)
					{
						y--;
					}
					g.SetColor(Graphics.GetColorOfRGB(255, 150, 160));
					g.DrawRect((float)x, (float)y, (float)(labelWidth - 1), 15f);
					g.SetColor(Graphics.GetColorOfRGB(244, TYPE_SPONSOR_EF3, TYPE_SHOPPING_ITEMSELECT));
					g.FillRect((float)(x + 1), (float)(y + 1), (float)(labelWidth - 2), 14f);
					g.SetColor(Graphics.GetColorOfRGB(255, 245, 199));
					g.DrawString("交渉中", (float)(x + labelWidth / 2), (float)(y + 2), 2);
					BackFontSize(g);
				}
				if (type_ == TYPE_SPONSOR_EF3)
				{
					x = 16;
					y = TYPE_QUESTMATCH_LIST_NEW;
					g.DrawImage(apdat_.resEvent_.img[8], (float)x, (float)y);
					Draw_chara(g, 172, 0, 0, valueAry[0], x + 26, y + 63);
					Draw_chara(g, 171, 0, 0, valueAry[0], x + TYPE_SPONSOR_TOP, y + 63);
				}
				else if (type_ == TYPE_TRADE_EF)
				{
					x = TYPE_FAN_FANACT_EF3;
					y = TYPE_TRADE_SCOUTLVUP;
					apdat_.resCom2_.seb[2].DrawFrame(g, 85f, 128f, apdat_.resCom2_.img, 0);
					apdat_.resCom2_.seb[3].DrawFrame(g, 68f, 132f, apdat_.resCom2_.img, 0);
				}
				// Comment parameters are derived from the time elapsed since SPALLANIME_TIME[0]
				// and the total window length, and they are used only inside that window.
				int[] feelPtEfCommentParam = UserData.GetFeelPtEfCommentParam(valueAry[0] - SPALLANIME_TIME[0], SPALLANIME_TIME[1] - SPALLANIME_TIME[0]);
				if (valueAry[0] >= SPALLANIME_TIME[0] && valueAry[0] < SPALLANIME_TIME[1])
				{
					// The window repeats in cycles whose length is the last SPANIME_ONE entry; the
					// comment shows for 30 frames starting at SPANIME_ONE[0] within each cycle.
					// For example, with a 100-frame cycle, 230 frames in gives periodTime 30.
					int periodTime = (valueAry[0] - SPALLANIME_TIME[0]) % SPANIME_ONE[SPANIME_ONE.Length - 1];
					int commentTime = periodTime - SPANIME_ONE[0];
					if (commentTime >= 0 && commentTime < 30)
					{
						string comment = UserData.EF_FEELPT_COMMENT_[feelPtEfCommentParam[1]][feelPtEfCommentParam[2]];
						int limitWidth = ((type_ != TYPE_SPONSOR_EF3) ? TYPE_LUCKYTARGET : TYPE_INFO_ITEMALL);
						int fontSize = 12;
						// In English the font is shrunk from 12 to 11 if the comment would exceed
						// limitWidth; the push and pop are both guarded by En() so they stay
						// paired.
						if (En())
						{
							fontSize = udat_.GetLimitFontSize(g, comment, limitWidth, 12, 11);
							PushFontSize(g, fontSize);
						}
						int commentWidth = g.GetFont().StringWidth(comment);
						DrawFukidashi(g, comment, x + TYPE_LEAGUEINFO, y + 24, commentWidth, SC_WINDOW_BLUE);
						if (En())
						{
							BackFontSize(g);
						}
					}
				}
				// The displayed feeling value normally follows the animation. When valueAry[3] is
				// 1, it instead runs from valueAry[5] up to TYPE_WORLDMAP across
				// TRADE_PAYCOINEFF_ANIME[4..5]. Otherwise, when valueAry[2] is 1, it is pinned at
				// TYPE_WORLDMAP.
				int feelPt = UserData.GetFeelPtEf(valueAry[0] - SPALLANIME_TIME[0], SPALLANIME_TIME[1] - SPALLANIME_TIME[0], this);
				if (valueAry[3] == 1)
				{
					feelPt = GameUtil.RateConvert(valueAry[1], TRADE_PAYCOINEFF_ANIME[4], TRADE_PAYCOINEFF_ANIME[5], valueAry[5], TYPE_WORLDMAP, true);
				}
				else if (valueAry[2] == 1)
				{
					feelPt = TYPE_WORLDMAP;
				}
				if (type_ == TYPE_SPONSOR_EF3)
				{
					x = 155;
					y = TYPE_QUESTMATCH_LIST_NEW;
					g.DrawImage(apdat_.resEvent_.img[8], (float)x, (float)y);
					SponsorData.Draw_sponsorChara(g, sponsor.charaIndex_, x + 35, y + 63);
				}
				else if (type_ == TYPE_TRADE_EF)
				{
					x = ANIME_RIGHT_X;
					y = 132;
					// The trade player is shown in their origin uniform when BitUtil.Check reports
					// flag 4 on the trade, and in the user's selected uniform otherwise.
					int uniform = ((!BitUtil.Check(tradeData.flag_, 4)) ? udat_.selectUniform_ : player.originUniform_);
					udat_.SetDispPlayerData(0, uniform, player.GetFaceImg(), 0, 2);
					udat_.DrawDispPlayer(g, x, y);
				}
				x = 189;
				y = TYPE_SHOPPING_TOP;
				// The trade layout shifts the bubble 21 pixels left and 3 up, the same -21 offset
				// that the effect sprites and gain numbers use below.
				if (type_ == TYPE_TRADE_EF)
				{
					x -= 21;
					y -= 3;
				}
				if (Jp())
				{
					DrawFukidashi(g, "", x, y);
					apdat_.DrawSeb(g, x - 30, y - 5, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 0);
					apdat_.DrawSeb(g, x + 21, y - 5, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
					apdat_.DrawNumImage(g, TYPE_TEAM_INFO, feelPt, x + 19, y - 5, 0, 4);
				}
				else
				{
					Draw_feelFukidashi(g, x, y, feelPt);
				}
				string name = "";
				if (type_ == TYPE_SPONSOR_EF3)
				{
					x = 145;
					y = 134;
					name = sponsor.name_;
				}
				else if (type_ == TYPE_TRADE_EF)
				{
					x = 144;
					y = 133;
					name = player.GetName1() + player.GetName2();
				}
				// The name plate is narrower or wider depending on the type, and the name is drawn
				// at its midpoint.
				int nameWidth = TYPE_FADE_OUT2;
				if (type_ == TYPE_TRADE_EF)
				{
					nameWidth = TYPE_TRAINING_EF3;
				}
				g.SetColor(Graphics.GetColorOfRGB(254, 252, 156));
				g.DrawRect((float)x, (float)y, (float)(nameWidth - 1), 15f);
				g.SetColor(Graphics.GetColorOfRGB(243, DEF_WSIZE_W4, 173));
				g.FillRect((float)(x + 1), (float)(y + 1), (float)(nameWidth - 2), 14f);
				g.SetColor(SC_WINDOW_BLACK);
				if (Jp())
				{
					g.DrawString(name, (float)(x + nameWidth / 2), (float)(y + 2), 2);
				}
				else
				{
					PushFontSize(g, 11);
					g.DrawString(name, (float)(x + nameWidth / 2), (float)(y + 2), 2);
					BackFontSize(g);
				}
				// Coin-payment effects: a bouncing pay amount between TRADE_PAYCOINEFF_ANIME[2]
				// and [3]. The bounce (t % 8) / 4 * -2 gives 0 for four frames, then -2 for four
				// frames; for example, t = 5 gives -2.
				if (valueAry[3] == 1)
				{
					if (valueAry[1] >= TRADE_PAYCOINEFF_ANIME[2] && valueAry[1] < TRADE_PAYCOINEFF_ANIME[3])
					{
						x = (valueAry[1] - TRADE_PAYCOINEFF_ANIME[2]) % 8 / (8 / 2) * -2;
						int payValue = TYPE_WORLDMAP;
						// Estimates the width of the image digits from the font width, scaled by
						// 8/6 plus 10 pixels, so the icon sits left of them. For example, 18
						// pixels becomes 24 + 10 = 34.
						int numWidth = g.GetFont().StringWidth("" + payValue) * 8 / 6 + 8 + 2;
						y = TYPE_TENANT_STRENGTH;
						x2 = 187;
						apdat_.DrawNumImage(g, TYPE_MATCHNEXT, payValue, x2, y + x, 0, 4);
						apdat_.DrawSeb(g, x2 - numWidth, y + x, apdat_.resCom_.seb[TYPE_MATCHNEXT], apdat_.resCom_.img[TYPE_YEAR_STUDIO], 14);
					}
					if (valueAry[1] >= TRADE_PAYCOINEFF_ANIME[0] && valueAry[1] < TRADE_PAYCOINEFF_ANIME[1])
					{
						x2 = 162;
						y = TYPE_RECOVERY_RECEIVE;
						// Cycles through four sprite frames, three timer ticks each: (t % 12) / 3
						// yields 0 to 3.
						int anime = (valueAry[1] - TRADE_PAYCOINEFF_ANIME[0]) % 12 / 3;
						apdat_.DrawSeb(g, x2 + 5, y + 5, apdat_.resCom2_.seb[5], apdat_.resCom2_.img[8], anime);
					}
				}
				else if (valueAry[0] >= SPALLANIME_TIME[0] && valueAry[0] < SPALLANIME_TIME[1])
				{
					int elapsed = valueAry[0] - SPALLANIME_TIME[0];
					int phaseTime = elapsed % SPANIME_ONE[SPANIME_ONE.Length - 1];
					// phase is the cycle number: it selects the effect list in arys and the
					// sponsor item, and flying icons appear only for phases 0 to 2.
					int phase = elapsed / SPANIME_ONE[SPANIME_ONE.Length - 1];
					// Effects play for 25 frames after SPANIME_ONE[2]. Each entry holds a start
					// delay in ef[0], a variant in ef[1] and an index into SPEF_POS in ef[2].
					if (phaseTime >= SPANIME_ONE[2] && phaseTime < SPANIME_ONE[2] + 25)
					{
						java.util.Vector efList = arys[phase];
						for (int e = 0; e < efList.Size(); e++)
						{
							int[] ef = (int[])efList.ElementAt(e);
							int oneTime = phaseTime - SPANIME_ONE[2] - ef[0];
							if (oneTime >= 0 && oneTime < SPEF_ONE_EFTIME[SPEF_ONE_EFTIME.Length - 1])
							{
								// The frame is 1 between SPEF_ONE_EFTIME[0] and [1] and 0
								// otherwise. ClampMax keeps it at most 1 before variant 1 is
								// remapped, so frame 2 appears only for entries with ef[1] equal
								// to 1.
								int frame = 0;
								if (oneTime < SPEF_ONE_EFTIME[0])
								{
									frame = 0;
								}
								else if (oneTime < SPEF_ONE_EFTIME[1])
								{
									frame = 1;
								}
								else
								{
									frame = 0;
								}
								frame = AppData.ClampMax(frame, 1);
								if (frame == 1 && ef[1] == 1)
								{
									frame = 2;
								}
								int offsetX = 0;
								int offsetY = 0;
								if (type_ == TYPE_TRADE_EF)
								{
									offsetX = -21;
									offsetY = 4;
								}
								apdat_.DrawSeb(g, SPEF_POS[ef[2]][0] + offsetX, SPEF_POS[ef[2]][1] + offsetY, apdat_.resCom_.seb[136], apdat_.resCom_.img[229], frame);
							}
						}
					}
					// addFeelPtEf[0] of 1 shows a plain gain number and 2 shows a bouncing one
					// with alternative digit and icon images; addFeelPtEf[1] is the amount.
					// Nothing shows when the result is forced by valueAry[2].
					int[] addFeelPtEf = UserData.GetAddFeelPtEf(valueAry[0] - SPALLANIME_TIME[0], SPALLANIME_TIME[1] - SPALLANIME_TIME[0]);
					if (addFeelPtEf[0] >= 1 && valueAry[2] == 0)
					{
						int bounce = 0;
						int numImg = TYPE_TEAM_INFO;
						int iconImg = TYPE_YEAR_BEST_ELEVEN;
						if (addFeelPtEf[0] == 2)
						{
							bounce = valueAry[0] % 8 / (8 / 2) * -2;
							numImg = TYPE_MATCHNEXT;
							iconImg = TYPE_YEAR_STUDIO;
						}
						// The icon is placed left of the number using the same width estimate as
						// the coin payment: font width * 8 / 6 + 10.
						int numWidth = g.GetFont().StringWidth("" + addFeelPtEf[1]) * 8 / 6 + 8 + 2;
						x = 208;
						y = TYPE_QUESTMATCH_LIST_NEW;
						if (type_ == TYPE_TRADE_EF)
						{
							x -= 21;
							y--;
						}
						apdat_.DrawNumImage(g, numImg, addFeelPtEf[1], x, y + bounce, 0, 4);
						apdat_.DrawSeb(g, x - numWidth, y + bounce, apdat_.resCom_.seb[numImg], apdat_.resCom_.img[iconImg], 14);
					}
					// The item icon flies from the left character to the right during
					// SPANIME_ONE[1] to [2] of the cycle. x is interpolated across the flight, and
					// the parabola is negated so that the icon rises, peaking at height pixels
					// midway.
					int flyTime = phaseTime - SPANIME_ONE[1];
					int flyDuration = SPANIME_ONE[2] - SPANIME_ONE[1];
					if (phase < 3 && flyTime >= 0 && flyTime < flyDuration)
					{
						int height = 0;
						if (type_ == TYPE_SPONSOR_EF3)
						{
							x = GameUtil.RateConvert(flyTime, 0, flyDuration, TYPE_TRADE_CHECK, 187, true);
							height = 23;
						}
						else if (type_ == TYPE_TRADE_EF)
						{
							x = GameUtil.RateConvert(flyTime, 0, flyDuration, TYPE_NEWGAME2, 169, true);
							height = 18;
						}
						int jump = -(int)GameUtil.GetParabolaValue(height, flyDuration, flyTime);
						int sponsorItemIndex = udat_.GetSponsorItemIndex(phase);
						Draw_icon(g, x - 9, TYPE_CHANGE_GAMEFORM + jump, 6, sponsorItemIndex);
					}
				}
				// Caption line at y 153: nothing before the window, the current item's name during
				// the window once SPANIME_ONE[1] has passed in the cycle, and the result text
				// afterwards.
				y = 153;
				if (valueAry[0] < SPALLANIME_TIME[0])
				{
				}
				else if (valueAry[0] >= SPALLANIME_TIME[0] && valueAry[0] < SPALLANIME_TIME[1])
				{
					int elapsed = valueAry[0] - SPALLANIME_TIME[0];
					int phaseTime = elapsed % SPANIME_ONE[SPANIME_ONE.Length - 1];
					// elapsed is reused here as the cycle index, matching phase above.
					elapsed = elapsed / SPANIME_ONE[SPANIME_ONE.Length - 1];
					if (phaseTime >= SPANIME_ONE[1])
					{
						g.SetColor(SC_WINDOW_BLACK);
						int sponsorItemIndex = udat_.GetSponsorItemIndex(elapsed);
						if (Jp())
						{
							g.DrawString(UserData.SPONSOR_ITEM_STR[sponsorItemIndex], 120f, 155f, 2);
						}
						else
						{
							PushFontSize(g, 12);
							g.DrawString(UserData.SPONSOR_ITEM_STR[sponsorItemIndex], 120f, 155f, 2);
							BackFontSize(g);
						}
					}
				}
				else
				{
					// The result text is revealed by a clip that grows from 0 to 16 pixels (12 in
					// Japanese) between SPALLANIME_TIME[2] and [3].
					int clipHeight = GameUtil.RateConvert(valueAry[0], SPALLANIME_TIME[2], SPALLANIME_TIME[3], 0, ((!Jp()) ? 16 : 12), true);
					g.ClipRect(0f, (float)y, 240f, (float)clipHeight, true);
					// The result comes from NEGOTIATE_RESULT_DISPVALUE[3], or TYPE_WORLDMAP when
					// forced; values at or above TYPE_WORLDMAP are drawn in blue.
					int result = UserData.NEGOTIATE_RESULT_DISPVALUE[3];
					if (valueAry[2] == 1)
					{
						result = TYPE_WORLDMAP;
					}
					string feelPtEfRetStr = UserData.GetFeelPtEfRetStr(result);
					if (result < TYPE_WORLDMAP)
					{
						g.SetColor(SC_WINDOW_BLACK);
					}
					else
					{
						g.SetColor(SC_WINDOW_BLUE);
					}
					if (Jp())
					{
						g.DrawString(feelPtEfRetStr, 120f, (float)y, 2);
					}
					else
					{
						PushFontSize(g, 12);
						g.DrawString(feelPtEfRetStr, 120f, (float)y, 2);
						BackFontSize(g);
					}
					g.PopClip();
				}
				x = TYPE_FAN_FANACT_EF3;
				y = 169;
				// The progress gauge fills 0 to 156 pixels across the window inside a 158-wide
				// frame, so halfway through the window it is 78 pixels wide.
				int gauge = GameUtil.RateConvert(valueAry[0], SPALLANIME_TIME[0], SPALLANIME_TIME[1], 0, 156, true);
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.FillRect((float)x, (float)(y + 1), 158f, 10f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_LINEUP, 175, DEF_WSIZE_W5));
				g.DrawRect((float)x, (float)(y + 1), 157f, 9f);
				g.SetColor(Graphics.GetColorOfRGB(0, 254, 0));
				g.FillRect((float)(x + 1), (float)(y + 2), (float)gauge, 8f);
				g.SetColor(Graphics.GetColorOfRGB(215, 219, 221));
				g.DrawRect((float)x, (float)(y + 13), 157f, 27f);
				g.SetColor(Graphics.GetColorOfRGB(237, 239, 240));
				g.FillRect((float)(x + 1), (float)(y + 14), 156f, 26f);
				g.SetColor(Graphics.GetColorOfRGB(247, 253, 247));
				// Zero-length lines at the four corners of the grey box repaint single corner
				// pixels in a lighter colour.
				g.DrawLine((float)x, (float)(y + 13), (float)x, (float)(y + 13), 1f);
				g.DrawLine((float)(x + 157), (float)(y + 13), (float)(x + 157), (float)(y + 13), 1f);
				g.DrawLine((float)x, (float)(y + 13 + 27), (float)x, (float)(y + 13 + 27), 1f);
				g.DrawLine((float)(x + 157), (float)(y + 13 + 27), (float)(x + 157), (float)(y + 13 + 27), 1f);
				y = 206;
				g.ClipRect(0f, (float)(y - 20), 240f, 20f, true);
				// Each result mark is 50 pixels to the right of the previous one and slides down
				// from -20 to 0 over 10 frames, starting at SPANIME_ONE[4] of its own cycle. For
				// example, five frames in it sits at -10. The clip hides it until it enters the
				// strip.
				for (int markIndex = 0; markIndex < UserData.NEGOTIATE_RESULT_TH.Length; markIndex++)
				{
					x2 = TYPE_QUESTMATCH_LIST_NEW + 50 * markIndex;
					int slide = 0;
					int mark = UserData.NEGOTIATE_RESULT_TH[markIndex];
					int start = SPALLANIME_TIME[0] + SPANIME_ONE[SPANIME_ONE.Length - 1] * markIndex + SPANIME_ONE[4];
					slide = GameUtil.RateConvert(valueAry[0] - start, 0, 10, -20, 0, true);
					apdat_.DrawSeb(g, x2, y + slide, apdat_.resCom_.seb[TYPE_LUCKYTARGET_GETCHARA], apdat_.resCom_.img[175], mark);
				}
				g.PopClip();
				// Trade only: unless the result is forced, a purchase board with the coin cost
				// slides up into the clipped strip over SPBTMBOARD_ANIME[0..1] and back down over
				// [4..5].
				if (type_ == TYPE_TRADE_EF)
				{
					if (valueAry[2] == 0)
					{
						int boardY = 207;
						g.ClipRect(0f, (float)boardY, 240f, 33f, true);
						x = TYPE_FADE_IN;
						y = boardY;
						if (valueAry[0] < SPBTMBOARD_ANIME[1])
						{
							y = GameUtil.RateConvert(valueAry[0], SPBTMBOARD_ANIME[0], SPBTMBOARD_ANIME[1], boardY - 31, boardY, true);
						}
						if (valueAry[0] >= SPBTMBOARD_ANIME[4])
						{
							y = GameUtil.RateConvert(valueAry[0], SPBTMBOARD_ANIME[4], SPBTMBOARD_ANIME[5], boardY, boardY - 31, true);
						}
						g.SetColor(Graphics.GetColorOfRGB(255, 195, TYPE_LUCKYTARGET_PRIZELIST));
						g.DrawLine((float)(x + 1), (float)y, (float)(x + TYPE_TENANT_STRENGTH2), (float)y, 1f);
						g.DrawLine((float)(x + 1), (float)(y + 30), (float)(x + TYPE_TENANT_STRENGTH2), (float)(y + 30), 1f);
						g.DrawLine((float)x, (float)(y + 1), (float)x, (float)(y + 29), 1f);
						g.DrawLine((float)(x + TYPE_TENANT_LVUP), (float)(y + 1), (float)(x + TYPE_TENANT_LVUP), (float)(y + 29), 1f);
						g.SetColor(Graphics.GetColorOfRGB(255, 247, 214));
						g.DrawRect((float)(x + 1), (float)(y + 1), 73f, 28f);
						g.SetColor(Graphics.GetColorOfRGB(255, 233, 199));
						g.DrawRect((float)(x + 2), (float)(y + 2), 71f, 26f);
						g.SetColor(Graphics.GetColorOfRGB(249, 225, 0));
						g.FillRect((float)(x + 3), (float)(y + 3), 70f, 25f);
						apdat_.DrawSeb(g, x + 18, y + 3, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7], 0);
						apdat_.DrawNumImage(g, TYPE_MATCHNEXT, tradeData.costCoin_, x + TYPE_SPONSOR_EF3, y + 3, 0, 2);
						g.SetColor(SC_WINDOW_WHITE);
						g.DrawStringBold("すぐ獲得", (float)(x + TYPE_MATCH_VICTORY), (float)(y + 16), Graphics.GetColorOfRGB(TYPE_HTTP_CONNECT_ERR, TYPE_TRAINING_P, 19), 2);
						if (valueAry[0] >= SPBTMBOARD_ANIME[2])
						{
							int swing = 0;
							if (valueAry[0] < SPBTMBOARD_ANIME[3])
							{
								// Swings the two arrows outward by 0 for three ticks, then 2 for
								// three ticks: (t % 6) * 2 / 6 * 2, so t = 3 gives 2 and t = 2
								// gives 0. The swing stops after SPBTMBOARD_ANIME[3].
								swing = (valueAry[0] - SPBTMBOARD_ANIME[2]) % 6 * 2 / 6 * 2;
							}
							apdat_.resCom_.seb[63].DrawFrame(g, x + TYPE_MATCH_VICTORY - TYPE_MATCH_VICTORY - swing, y + 16, apdat_.resCom_.img, 0);
							apdat_.resCom_.seb[TYPE_TRADE_CHECK].DrawFrame(g, x + TYPE_MATCH_VICTORY + TYPE_MATCH_VICTORY + swing, y + 16, apdat_.resCom_.img, 0);
						}
						g.PopClip();
					}
					// touchState stays -1 for no button, becomes 0 once the displayed feeling
					// reaches TYPE_WORLDMAP, and becomes 1 while the board is up and no top-value
					// effect is pending; only 1 adds the button touch region.
					int touchState = -1;
					int feelPtEf = UserData.GetFeelPtEf(valueAry[0] - SPALLANIME_TIME[0], SPALLANIME_TIME[1] - SPALLANIME_TIME[0], this);
					if (feelPtEf >= TYPE_WORLDMAP)
					{
						for (int waitIndex = 0; waitIndex < UserData.NEGOTIATE_RESULT_TH.Length; waitIndex++)
						{
							// Each WAIT_TIME entry is read as a fraction of TYPE_WORLDMAP of the
							// window length and is moved 5 frames earlier; the loop stops at the
							// first threshold not yet reached.
							int waitTime = (SPALLANIME_TIME[1] - SPALLANIME_TIME[0]) * UserData.WAIT_TIME[waitIndex] / TYPE_WORLDMAP + SPALLANIME_TIME[0] - 5;
							if (valueAry[0] < waitTime)
							{
								break;
							}
							if (waitIndex == UserData.NEGOTIATE_RESULT_TH.Length - 1 && valueAry[0] < SPALLANIME_TIME[3])
							{
								touchState = 0;
							}
						}
						touchState = 0;
					}
					else if (valueAry[0] >= SPBTMBOARD_ANIME[1] && valueAry[0] < SPBTMBOARD_ANIME[4] && valueAry[2] == 0)
					{
						bool hasEffect = false;
						// A pending effect is one in cycles 0 to 2, past SPANIME_ONE[6], whose
						// next result value reaches TYPE_WORLDMAP; while one is pending, the
						// purchase button is not offered.
						int elapsed = frame_ - SPALLANIME_TIME[0];
						int phaseTime = elapsed % SPANIME_ONE[SPANIME_ONE.Length - 1];
						int phase = elapsed / SPANIME_ONE[SPANIME_ONE.Length - 1];
						if (phase < 3 && phaseTime >= SPANIME_ONE[6] && UserData.NEGOTIATE_RESULT_DISPVALUE[phase + 1] >= TYPE_WORLDMAP)
						{
							hasEffect = true;
						}
						if (!hasEffect)
						{
							touchState = 1;
						}
					}
					// Until SPALLANIME_TIME[4], a touch of kind 5 carrying extended values is
					// registered; from then on, a touch of kind 2 replaces it.
					if (valueAry[0] >= SPALLANIME_TIME[4])
					{
						GameView.AddTouch(2, TouchOption.Create(2));
					}
					else
					{
						TouchOption touchOption = TouchOption.Create();
						touchOption.ExtendValues(1441793);
						touchOption.Flag(2);
						GameView.AddTouch(5, 65556, touchOption);
					}
					if (touchState == 1)
					{
						int buttonWidth = TYPE_TRAINING_COMBI_ALL_FROMINFO;
						x2 = TYPE_REVIEW - buttonWidth / 2;
						y = 220;
						TouchOption touchOption2 = TouchOption.Create();
						touchOption2.ExtendValues(1441794);
						// The button hit area extends the DLGSEL_TRECT[0] padding by 20 pixels on
						// each side and 10 above and below, adding 40 to the width and 20 to the
						// height.
						GameView.AddTouch(g, 3, x2 + DLGSEL_TRECT[0][0] - 20, y - 2 + DLGSEL_TRECT[0][1] - 10, buttonWidth + DLGSEL_TRECT[0][2] + 40, 16 + DLGSEL_TRECT[0][3] + 20, 131072, touchOption2);
					}
				}
				else if (type_ == TYPE_SPONSOR_EF3)
				{
					// The sponsor variant switches its touch handling at the last SPALLANIME_TIME
					// entry instead of index 4.
					if (valueAry[0] >= SPALLANIME_TIME[SPALLANIME_TIME.Length - 1])
					{
						GameView.AddTouch(2, TouchOption.Create(2));
					}
					else
					{
						GameView.AddTouch(5, 65556);
					}
				}
			}
			else
			{
				// Every type_ not drawn above is handled by the next drawing method in the chain.
				_draw2_3(g);
			}
		}
	}
}
