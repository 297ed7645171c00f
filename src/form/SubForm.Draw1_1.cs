/*
 * Draws one frame of several player-information subscreens, picking the layout from type_: a
 * two-page player detail sheet (24), a darkened three-entry command menu (25), the equipped skill
 * slots (26/27), a scrolling list of learnable skills (28), and a scrolling item list (29 and
 * TYPE_INFO_ITEMALL); any other type_ is passed on to _draw1_2. Each branch reads the shared form
 * state (playerData_, select_, page_, scrollValue_, ary1, ary2, frame_, udArrowCnt) and draws
 * through apdat_ and udat_ helpers. Each branch also registers touch areas on GameView while it
 * draws, so the hit areas are rebuilt every frame. Some branches also write state back: types 28
 * and 29 clamp select_, and udArrowCnt counts down once per drawn frame.
 */
namespace form
{
	using System;
	using data;
	using game;
	using bririlin.unity.surface;
	using bririlin.unity.ui;
	using main;
	using surface;
	using GameView = surface.GameView;

	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Draws the current frame for type_ 24 to 29 and TYPE_INFO_ITEMALL; x, y, w, h and i are
		/// scratch coordinates reused freely between steps, so each step sets the ones it needs
		/// before drawing.
		/// </summary>
		private void _draw1_1(Graphics g)
		{
			int x = 0;
			int y = 0;
			int w = 0;
			int h = 0;
			int i = 0;
			// Taken once before the type branches, so it is the font in effect on entry; type 28
			// uses it to measure the hint text width for centring.
			Font defFont = g.GetFont(null);
			// Player detail sheet; select_ is the page here (0 = stats, 1 = awards/environment)
			// and page_ / ary1.Size() gives the "n/m" shown in the title.
			if (type_ == 24)
			{
				apdat_.DrawWindow(g, 228, 176, 0, LT("選手情報") + " " + (page_ + 1) + "/" + ary1.Size());
				apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT, 227, 190);
				x = 20;
				y = 63;
				PlayerData pdata = playerData_;
				Draw_titleBarArrow(g, 228, 176);
				// i holds the text row of the name line, not a loop index, until it is reused by
				// the skill loop further down.
				i = y + 2;
				string fullname = pdata.GetFullName();
				apdat_.DrawSeb(g, 14, i, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pdata.GetSuitablePosition());
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(fullname, 41, i, 1);
				// Header extras differ by page: page 0 shows the tiredness meter box, page 1 shows
				// the count of earned awards.
				if (select_ == 0)
				{
					x = 142;
					y = 63;
					g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_GETEXP_ALL, 177, TYPE_TRAINING_INIT));
					g.DrawRect(x, y, 79, 14);
					g.SetColor(Graphics.GetColorOfRGB(TYPE_MARKET_NOTES, 158, TYPE_LUCKYTARGET));
					g.DrawRect(x + 1, y + 1, 77, 12);
					g.SetColor(Graphics.GetColorOfRGB(158, 232, TYPE_MARKET_NOTES));
					g.FillRect(x + 2, y + 2, 76, 11);
					g.DrawImage(apdat_.resCom2_.img[1], (float)(x + 4), (float)(y + 3));
					// Tiredness is scaled into 0..TYPE_WORLDMAP before drawing; the multiply
					// happens before the integer divide so small values are not truncated to zero
					// first.
					Draw_tiredMeter(g, x + TYPE_MATCH_VICTORY, y + 4, pdata.GetTired() * TYPE_WORLDMAP / pdata.GetTiredMax());
				}
				else if (select_ == 1)
				{
					int pg = 0;
					// pg counts the true entries in popularGet_, e.g. flags {true,false,true} give
					// 2.
					for (int n = 0; n < pdata.popularGet_.Length; n++)
					{
						if (pdata.popularGet_[n])
						{
							pg++;
						}
					}
					g.SetColor(SC_WINDOW_BLUE);
					// Jp() picks the layout: the Japanese branch uses the default font, the other
					// branch wraps each string in PushFontSize/BackFontSize and nudges positions
					// to fit the smaller text.
					if (Jp())
					{
						g.DrawString("個人賞", 147, i, 1);
						g.DrawString(LT(string.Empty, pg), 219, i, 4);
					}
					else
					{
						PushFontSize(g, 9);
						g.DrawString("個人賞", 135, i + 1 + 1, 1);
						BackFontSize(g);
						PushFontSize(g, 10);
						g.DrawString(LT(string.Empty, pg), 219, i + 1, 4);
						BackFontSize(g);
					}
				}
				if (select_ == 0)
				{
					g.DrawImage(apdat_.resEvent_.img[11], (float)16, (float)85, 
						0, 16, 
						TYPE_ANNOUNCE_NETBATTLE_GETCOIN, TYPE_TRADE_CHECK);
					g.SetColor(Graphics.GetColorOfRGB(144, MOVETOBUS_END, 163));
					g.DrawRect(16, 85, 121, 63);
					x = 16;
					y = TYPE_NEWGAME2;
					// IndexOf returns -1 when the player is not in memberPDataist_, and -1 also
					// passes the < 11 test, so only players at index 11 or later lose the icon.
					int auno = udat_.memberPDataist_.IndexOf(pdata);
					if (auno < 11)
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_CH_CONNANNOUNCE], (float)x, (float)y);
					}
					x = TYPE_TENANT_DESTRUCT;
					y = TYPE_RESTORE;
					// Cycles 0..3, each value held for 4 frames; e.g. frame_ 13 gives 13 % 16 =
					// 13, 13 / 4 = 3.
					int anim_no = (frame_ % 16 / 4);
					udat_.SetDispPlayerData(0, udat_.selectUniform_, pdata.GetFaceImg(), anim_no, 1);
					udat_.DrawDispPlayer(g, x, y);
					w = TYPE_INCOME;
					h = TYPE_CH_CONNANNOUNCE;
					g.SetColor(Graphics.GetColorOfRGB(29, TYPE_EVENT_GETMONEY, 1));
					g.DrawRect(w, h - 16, 3, 18);
					// pm is the filled height in pixels (0..17) of the aura gauge, derived from
					// auraPoint_ over the range 0..10000.
					int pm = GameUtil.RateConvert(pdata.auraPoint_, 0, 10000, 0, 17, true);
					// Draws only the bottom pm rows of the gauge image, taken from source row 17 -
					// pm, so the fill grows upward from a fixed bottom; e.g. pm 5 uses source rows
					// 12..16.
					g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_EF3], (float)(w + 1), (float)(h - (pm - 1) + 1), 
						0, 17 - pm, 
						2, pm);
					g.SetColor(Graphics.GetColorOfRGB(60, TYPE_FAN_GET_FANBONUS, 16));
					// Paints the unfilled 17 - pm rows above the image in a dark colour, so the
					// two parts together cover the gauge column.
					g.FillRect(w + 1, h - 16, 2, 17 - pm);
					x = 25;
					y = TYPE_UnityShow;
					g.SetColor(Graphics.GetColorOfRGB(152, 201, 152));
					g.DrawRect(x, y, 103, 17);
					g.SetColor(Graphics.GetColorOfRGB(247, 253, 247));
					g.FillRect(x + 1, y + 1, 102, 16);
					Draw_categoryIcon(g, pdata.GetCategoryData().icon_, x + 3, y + 2);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(pdata.GetCategoryData().name_, x + TYPE_TRAINING_T + 6, y + 2 + 2, 2);
					w = 145;
					h = 152;
					g.SetColor(SC_WINDOW_BLUE);
					if (Jp())
					{
						g.DrawString("ｽｷﾙ", w, h);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString("ｽｷﾙ", w, h + 1);
						BackFontSize(g);
					}
					x = 213;
					y = 153;
					// One icon per equipment slot, right-aligned so the last ends at x; with 3
					// slots the icons sit at 193, 203 and 213.
					for (i = 0; i < pdata.skillEquip_.Length; i++)
					{
						w = x - (pdata.skillEquip_.Length - 1) * 10 + 10 * i;
						h = y;
						// Slot code: a value >= 0 (equipped skill) draws frame 0, -1 (empty slot)
						// draws frame 1, and any other negative value is skipped and leaves a gap.
						int tp = -1;
						if (pdata.skillEquip_[i] >= 0)
						{
							tp = 0;
						}
						else if (pdata.skillEquip_[i] == -1)
						{
							tp = 1;
						}
						if (tp == -1)
						{
							continue;
						}
						apdat_.DrawSeb(g, w, h, apdat_.resCom_.seb[110], apdat_.resCom_.img[197], tp);
					}
					w = 145;
					h = ANIME_RIGHT_X;
					g.SetColor(SC_WINDOW_BLUE);
					if (Jp())
					{
						g.DrawString("給料", w, h);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString("給料", w, h + 1);
						BackFontSize(g);
					}
					g.SetColor(SC_WINDOW_BLACK);
					// Salary is drawn with the YEN helper and anchor 4, so the number lines up on
					// the right at w + TYPE_TENANT_DESTRUCT.
					g.DrawString(YEN("万", pdata.GetSallay()), w + TYPE_TENANT_DESTRUCT, h, 4);
					w = 145;
					h = 184;
					g.SetColor(SC_WINDOW_BLUE);
					if (Jp())
					{
						g.DrawString("人気", w, h);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString("人気", w, h + 1);
						BackFontSize(g);
					}
					g.SetColor(SC_WINDOW_BLACK);
					apdat_.DrawNumImage(g, TYPE_YEAR_BEST_ELEVEN, pdata.GetPopular(), w + TYPE_TENANT_DESTRUCT, h, 
						0, 4);
					w = 16;
					h = 155;
					g.SetColor(Graphics.GetColorOfRGB(221, 251, 219));
					g.FillRect(w, h, 124, 23);
					g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], (float)(w + 15), (float)(h + 5));
					// Level 30 is treated as the cap: an image replaces the level number, the exp
					// bar is forced full and the remaining-exp number is hidden.
					if (pdata.lv_ == 30)
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(w + TYPE_LEAGUESELECT_NEW), (float)(h + 7));
					}
					else
					{
						apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, pdata.lv_, w + TYPE_FAN_BONUS_FANNUM, h + 2, 
							0, 2);
					}
					g.DrawImage(apdat_.resCom_.img[TYPE_RECOVERY_RECEIVE], (float)(w + 6), (float)(h + 17), 
						1, 0, 
						TYPE_TRAINING_T, 5);
					int bexp = 0;
					int texp = PlayerData.GetNextLvUpExp(pdata.lv_);
					// exp is the bar width in pixels (0..50), from exp_ over the span
					// 0..GetNextLvUpExp(lv_).
					int exp = GameUtil.RateConvert(pdata.exp_, bexp, texp, 0, 50, true);
					if (pdata.lv_ == 30)
					{
						exp = 50;
					}
					g.DrawImage(apdat_.resCom_.img[TYPE_RECOVERY_RECEIVE], (float)(w + 6 + 1), (float)(h + 17 + 1), 
						2, 5, 
						exp, 3);
					g.DrawImage(apdat_.resCom_.img[TYPE_LINEUP], (float)(w + TYPE_INFO_ITEMALL), (float)(h + 2));
					apdat_.DrawSeb(g, w + TYPE_EDITFORMATION_PRINT, h + 2, apdat_.resCom_.seb[TYPE_TENANT_DESTRUCT], apdat_.resCom_.img[TYPE_USER_SEND], 0);
					if (pdata.lv_ != 30)
					{
						// Shows how much experience is still needed for the next level.
						apdat_.DrawNumImage(g, TYPE_TEAM_INFO, texp - pdata.exp_, w + 110, h + 11, 
							0, 4);
					}
					w = 15;
					h = 180;
					// Four position cells 31 pixels apart, each with its name and a rank sprite
					// taken from GetPositionRank.
					for (i = 0; i < 4; i++)
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_MATCH_FRIENDAPPLY], (float)(w + 31 * i), (float)h);
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString(PlayerData.POSITION_NAME[i], w + 31 * i + 1, h + 4);
						}
						else
						{
							PushFontSize(g, 9);
							g.DrawString(PlayerData.POSITION_NAME[i], w + 31 * i + 1, h + 4 + 1);
							BackFontSize(g);
						}
						int rank = PlayerData.GetPositionRank(i, pdata);
						apdat_.DrawSeb(g, w + 31 * i + 25, h + 15, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], rank);
					}
					x = 140;
					y = TYPE_FADE_IN;
					g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
					g.DrawRect(x, y, 83, 56);
					// One row per physical parameter, 11 pixels apart; the last row's box is one
					// pixel taller than the others.
					for (int param_idx = 0; param_idx < PlayerData.PARAM_NAME.Length; param_idx++)
					{
						h = y + 11 * param_idx;
						int barh = 12;
						if (param_idx == PlayerData.PARAM_NAME.Length - 1)
						{
							barh = 13;
						}
						g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
						g.DrawRect(x, h, 30, barh - 1);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
						g.FillRect(x + 1, h + 1, 29, barh - 2);
						if (Jp())
						{
							// The label sprite is offset by half of element 4 of its sprite data
							// around x + 15, the middle of the 30-pixel label box; the three
							// language branches run the same code.
							int[] sprite = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(param_idx, 0);
							apdat_.DrawSeb(g, x + 15 - sprite[4] / 2, h - 1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], param_idx);
						}
						else if (En())
						{
							int[] sprite = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(param_idx, 0);
							apdat_.DrawSeb(g, x + 15 - sprite[4] / 2, h - 1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], param_idx);
						}
						else
						{
							int[] ldgp = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(param_idx, 0);
							apdat_.DrawSeb(g, x + 15 - ldgp[4] / 2, h - 1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], param_idx);
						}
						g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_GETMONEY, TYPE_SHOPPING_TOP, TYPE_INCOME));
						g.DrawRect(x + 31, h + 1, 51, 10);
						g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_ALL, TYPE_TRAINING_COMBI_ALL, TYPE_QUESTMATCH_LIST_NEW));
						g.FillRect(x + 31 + 1, h + 1 + 1, 50, 9);
						// w_bar is the parameter's bar length inside the 50-pixel track, from
						// GetPhyParamBarW.
						int w_bar = PlayerData.GetPhyParamBarW(pdata.paramPhysical_[param_idx], 50);
						// Each parameter index has its own bar colour; an index above 5 keeps the
						// track colour set above.
						if (param_idx == 0)
						{
							g.SetColor(Graphics.GetColorOfRGB(255, FW_W, TYPE_YEAR_BEST_ELEVEN));
						}
						else if (param_idx == 1)
						{
							g.SetColor(Graphics.GetColorOfRGB(252, TYPE_TRAINING_EF3, 0));
						}
						else if (param_idx == 2)
						{
							g.SetColor(Graphics.GetColorOfRGB(TYPE_NEWGAME_CREATE, DEF_WSIZE_W5, 255));
						}
						else if (param_idx == 3)
						{
							g.SetColor(Graphics.GetColorOfRGB(TYPE_YEAR_STUDIO, 255, TYPE_ANNOUNCE_NETBATTLE));
						}
						else if (param_idx == 4)
						{
							g.SetColor(Graphics.GetColorOfRGB(248, 248, 248));
						}
						else if (param_idx == 5)
						{
							g.SetColor(Graphics.GetColorOfRGB(255, 251, 0));
						}
						g.FillRect(x + TYPE_MEMBER_EXPLAIN_P, h + 2, w_bar, 9);
					}
				}
				else if (select_ == 1)
				{
					// Page 1: preferred-environment column on the left, awards column on the
					// right.
					g.SetColor(Graphics.GetColorOfRGB(150, 179, DEF_WSIZE_W5));
					g.DrawRect(17, 83, 87, 21);
					g.DrawRect(17, 104, 87, 93);
					g.DrawRect(107, 83, 116, 114);
					g.SetColor(Graphics.GetColorOfRGB(186, FW_RIGHT_X, 228));
					g.DrawRect(18, 84, 85, 19);
					g.DrawRect(18, 105, 85, 91);
					g.DrawRect(108, 84, 114, 112);
					g.SetColor(SC_WINDOW_BLUE);
					if (Jp())
					{
						g.DrawString("得意な環境", 31, 90);
					}
					else
					{
						PushFontSize(g, 11);
						g.DrawString("得意な環境", 30, 88);
						BackFontSize(g);
					}
					x = 21;
					y = TYPE_REPRESENTAION_REPORT;
					for (i = 0; i < PlayerData.ENVIRIDX_ICON_ID.Length; i++)
					{
						// Each row shows the environment's own icon (frame i) beside the player's
						// rating icon, which is looked up through ENVIRIDX_ICON_ID and
						// GetEnvirDispIconIndex.
						int evid = PlayerData.ENVIRIDX_ICON_ID[i];
						w = x;
						h = y + 18 * i;
						g.SetColor(Graphics.GetColorOfRGB(219, 233, 254));
						g.FillRect(w, h, 15, 15);
						apdat_.DrawSeb(g, w, h, apdat_.resCom_.seb[TYPE_EVENT_QUESTMATCH_VICTORY], apdat_.resCom_.img[198], i);
						apdat_.DrawSeb(g, w + TYPE_MATCHNEXT, h, apdat_.resCom_.seb[TYPE_EVENT_QUESTMATCH_VICTORY], apdat_.resCom_.img[198], pdata.GetEnvirDispIconIndex(pdata.GetEnviroment(evid)));
						// No separator is drawn under the row with index 4.
						if (i != 4)
						{
							g.SetColor(Graphics.GetColorOfRGB(177, 222, 255));
							g.DrawLine(w - 3, h + 16, w - 7 + TYPE_NEWGAME2, h + 16, 1);
						}
					}
					g.SetColor(Graphics.GetColorOfRGB(177, 222, 255));
					if (Jp())
					{
						g.DrawLine(189, 85, 189, 196, 1);
					}
					else
					{
						// In the non-Japanese layout the divider starts dy pixels lower, keeping
						// the same bottom end, to leave room for the heading.
						int dy = 17;
						g.DrawLine(189, TYPE_TRAINING_INIT + dy, 189, TYPE_TRAINING_INIT + dy + TYPE_EVENT_QUESTMATCH_VICTORY - dy, 1);
					}
					g.SetColor(SC_WINDOW_BLUE);
					if (Jp())
					{
						g.DrawString("人気", 195, 87);
					}
					else
					{
						PushFontSize(g, 11);
						g.DrawString("人気", 140, 87);
						BackFontSize(g);
					}
					x = TYPE_EVENT_GETEXP_ALL;
					y = TYPE_WORLDMAP_LEAGUESELECT;
					// Earned awards are drawn blue and followed by their bonus value; unearned
					// ones are grey with no value.
					for (i = 0; i < PlayerData.POPULARGET_NAME.Length; i++)
					{
						w = x;
						h = y + 16 * i;
						if (pdata.popularGet_[i])
						{
							g.SetColor(SC_WINDOW_BLUE);
						}
						else
						{
							g.SetColor(SC_WINDOW_GRAY);
						}
						if (Jp())
						{
							g.DrawString(PlayerData.POPULARGET_NAME[i], w, h);
						}
						else
						{
							// Picks a font size between 8 and 10 so the name fits its width; (12 -
							// ptsize) / 2 centres it vertically, e.g. size 8 moves it down 2
							// pixels and size 10 moves it down 1.
							int ptsize = udat_.GetLimitFontSize(g, PlayerData.POPULARGET_NAME[i], TYPE_TICKET_PRICE, 10, 8);
							PushFontSize(g, ptsize);
							g.DrawString(PlayerData.POPULARGET_NAME[i], w - 2, h + (12 - ptsize) / 2);
							BackFontSize(g);
						}
						if (pdata.popularGet_[i])
						{
							apdat_.Draw_plusValue(g, w + TYPE_REPRESENTAION_REPORT, h + 1, PlayerData.POPULARGET_VALUE[i], TYPE_MATCHNEXT, 
								4);
						}
					}
				}
				// The scrollbar has two positions here, and select_ (page 0 or 1) is its current
				// position.
				apdat_.DrawVerticalScroll2(g, 229, TYPE_TICKET_PRICE, 3, TYPE_MATCH_FRIENDAPPLY, 
					select_, 1, 
					1);
				y = DEF_WSIZE_H1;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("出場  <0>試合", pdata.matchNum_), 35, y, 1);
				if (select_ == 0)
				{
					g.SetColor(SC_WINDOW_BLUE);
					if (Jp())
					{
						g.DrawString("タッチで指示", 143, y);
					}
					else
					{
						g.DrawString("タッチで指示", 139, y);
					}
				}
				else if (select_ == 1)
				{
					// Average match score, truncated by integer division (scores summing to 17
					// over 3 matches show 5); an empty list shows 0 and skips the divide.
					int avgScore = 0;
					if (pdata.actScoreList_.Size() > 0)
					{
						int totalScore = 0;
						for (int n = 0; n < pdata.actScoreList_.Size(); n++)
						{
							totalScore += ((java.lang.JInteger)pdata.actScoreList_.ElementAt(n)).IntValue();
						}
						avgScore = totalScore / pdata.actScoreList_.Size();
					}
					if (Jp())
					{
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("平均", 144, y);
						apdat_.DrawNumImage(g, 30, avgScore, 211, y, 
							0, 4);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("点", 213, y);
					}
					else
					{
						int dx = -7;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("平均", 144 + dx, y);
						apdat_.DrawNumImage(g, 30, avgScore, 211 + dx, y, 
							0, 4);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("点", 213 + dx, y);
					}
				}
				// Registers touch area 2 every frame this sheet is shown.
				GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 25)
			{
				// Resets the origin to 0,0 so the translucent black overlay covers the whole game
				// view, then restores it so the window below draws at the usual offset.
				int ox = g.GetOriginX();
				int oy = g.GetOriginY();
				g.SetOrigin(0, 0);
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, Type_MailContent));
				g.FillRect(0.0F, 0.0F, view_.GetGameWidth(), view_.GetGameHeight());
				g.SetOrigin(ox, oy);
				// nexth enlarges the window; subtracting nexth / 2 (6) from the top keeps it
				// centred.
				int nexth = 12;
				PlayerData pdata = playerData_;
				apdat_.DrawWindow(g, 140, TYPE_WORLDMAP + nexth, 0, LT("<0>さんに指示", pdata.GetFullName()));
				apdat_.DrawBox(g, 60, TYPE_SHOPPING_ITEMSELECT - nexth / 2, 179, 
					TYPE_SHOPPING_ITEMSELECT - nexth / 2 + TYPE_TENANT_STRENGTH + nexth);
				string[] iname = new string[] { "ｱｲﾃﾑを使う", "ｽｷﾙを見る", "解雇する" };
				w = TYPE_WORLDMAP;
				y = TYPE_MARKET_NOTES - nexth / 2;
				for (i = 0; i < iname.Length; i++)
				{
					// When UserData.isSoccerForm_ is set, the menu stops after the first two
					// entries, so the third entry is neither drawn nor touchable.
					if (i == 2 && UserData.isSoccerForm_)
					{
						break;
					}
					h = y + 24 * i;
					if (select_ == i)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(TYPE_REVIEW - w / 2, h - 2, w, 20);
					}
					// The touch code is 131072 ORed with the row index, so the index sits in the
					// low bits; the touch box is wider than the highlight bar.
					GameView.AddTouch(g, 11, TYPE_REVIEW - w / 2 - 16 - 30, h - 2, w + TYPE_MEMBER_EXPLAIN_P + TYPE_QUESTMATCH_LIST_NEW, 20, 
						131072 | i);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(iname[i], 120, h + 2, 2);
					if (select_ == i)
					{
						// Cursor sprite beside the selected entry only.
						apdat_.resCom_.seb[63].Draw(g, (float)(TYPE_REVIEW - w / 2 - 4), (float)(h + 7 + 2), apdat_.resCom_.img, 
							-1);
					}
				}
			}
			else if (type_ == 26 || type_ == 27)
			{
				// lgh enlarges the window; about half of it (7) is taken off the top coordinates
				// so the window grows around its centre.
				int lgh = 15;
				string titleName = LT("選手情報") + " " + (page_ + 1) + "/" + ary2.Size();
				apdat_.DrawWindow(g, 228, 176 + lgh, 0, titleName);
				apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT - lgh / 2, 227, 
					TYPE_EDITFORMATION_PRINT - lgh / 2 + TYPE_ANNOUNCE_NETBATTLE_GETCOIN + lgh);
				Draw_titleBarArrow(g, 228, 176 + lgh);
				y = 63 - lgh / 2;
				PlayerData pdata = playerData_;
				SkillData sdata = null;
				// select_ is the selected slot here, and its code decides what the bottom
				// explanation box shows.
				int skillno = pdata.skillEquip_[select_];
				// Only players at index below 11 in memberPDataist_ (or absent from it) get their
				// position icon; others get sprite frame 4.
				bool aunoFlag = udat_.memberPDataist_.IndexOf(playerData_) < 11;
				if (skillno >= 0)
				{
					sdata = apdat_.skillData_[skillno];
				}
				i = y + 2;
				string fullname = pdata.GetFullName();
				if (aunoFlag)
				{
					apdat_.DrawSeb(g, 14, i, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pdata.GetSuitablePosition());
				}
				else
				{
					apdat_.DrawSeb(g, 14, i, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], 4);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(fullname, 41, i, 1);
				int skillnum = 0;
				// Counts the skills whose skillDiscover_ flag is set.
				for (int n = 0; n < pdata.skillDiscover_.Length; n++)
				{
					if (pdata.skillDiscover_[n])
					{
						skillnum++;
					}
				}
				g.SetColor(SC_WINDOW_BLUE);
				if (Jp())
				{
					g.DrawString("習得ｽｷﾙ", 148, i, 1);
					g.DrawString(LT(string.Empty, skillnum), 220, i, 4);
				}
				else
				{
					PushFontSize(g, 10);
					g.DrawString("習得ｽｷﾙ", 135, i + 2, 1);
					BackFontSize(g);
					g.DrawString(LT(string.Empty, skillnum), 220, i, 4);
				}
				x = 35;
				y = TYPE_TRAINING_INIT - lgh / 2;
				// One 22-pixel row per slot. Codes >= 0, -1 and -3 make the row touchable; other
				// codes are drawn in grey with no touch area.
				for (i = 0; i < pdata.skillEquip_.Length; i++)
				{
					int skillno2 = pdata.skillEquip_[i];
					int w2 = x;
					int h2 = y + 22 * i;
					if (skillno2 >= 0 || skillno2 == -1)
					{
						g.SetColor(Graphics.GetColorOfRGB(243, 243, 243));
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(148, 148, 148));
					}
					// The last row's frame is one pixel shorter so it does not overlap the frame
					// below.
					int skillframe_h = 22;
					if (i == pdata.skillEquip_.Length - 1)
					{
						skillframe_h--;
					}
					g.DrawRect(w2, h2, 170, skillframe_h);
					if (i == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
					}
					else if (skillno2 >= 0 || skillno2 == -1)
					{
						g.SetColor(Graphics.GetColorOfRGB(254, 254, 254));
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(155, 155, 155));
					}
					g.FillRect(w2 + 1, h2 + 1, 169, 19);
					if (skillno2 >= 0 || skillno2 == -1 || skillno2 == -3)
					{
						GameView.AddTouch(g, 11, w2 + 1, h2 + 1, 169, 19, 
							131072 | i, TouchOption.Create(16).Margin(TYPE_SPONSOR_CONTRACT, TYPE_MEMBER_EXPLAIN_P, 0, 0));
					}
					// The selected row and usable rows get one light stripe at the bottom; locked
					// rows get a darker stripe one pixel higher, plus a second one except on the
					// last row.
					if (i == select_ || skillno2 >= 0 || skillno2 == -1)
					{
						g.SetColor(Graphics.GetColorOfRGB(223, 223, 223));
						g.FillRect(w2 + 1, h2 + 17 + 3, 169, 2);
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(134, 134, 134));
						g.FillRect(w2 + 1, h2 + 16 + 3, 169, 2);
						if (i != pdata.skillEquip_.Length - 1)
						{
							g.SetColor(Graphics.GetColorOfRGB(145, 145, 145));
							g.FillRect(w2 + 1, h2 + 18 + 3, 169, 2);
						}
					}
					if (skillno2 >= 0)
					{
						SkillData tmpSData = apdat_.skillData_[skillno2];
						apdat_.DrawSeb(g, w2 + 12, h2 + 4 + 1, apdat_.resCom_.seb[110], apdat_.resCom_.img[197], 
							0);
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString(tmpSData.name_, 66, h2 + 3 + 1, 1);
						}
						else
						{
							PushFontSize(g, 11);
							g.DrawString(tmpSData.name_, 66, h2 + 3 + 1, 1);
							BackFontSize(g);
						}
						apdat_.Draw_star(g, 176, h2 + 3 + 1, tmpSData.rank_, tmpSData.rank_, 
							2);
					}
					else if (skillno2 == -1)
					{
						apdat_.DrawSeb(g, w2 + 12, h2 + 4 + 1, apdat_.resCom_.seb[110], apdat_.resCom_.img[197], 
							1);
						g.SetColor(SC_WINDOW_BLUE);
						if (Jp())
						{
							g.DrawString("空きｽﾛｯﾄ", 96, h2 + 3 + 1, 2);
						}
						else
						{
							PushFontSize(g, 11);
							g.DrawString("空きｽﾛｯﾄ", 96, h2 + 3 + 1, 2);
							BackFontSize(g);
						}
					}
					else if (skillno2 == -3)
					{
						g.DrawImage(apdat_.resCom_.img[209], (float)(w2 + 11), (float)(h2 + 1 + 1));
						g.SetColor(Graphics.GetColorOfRGB(255, 251, 249));
						if (Jp())
						{
							g.DrawString("ｽﾛｯﾄ追加", 96, h2 + 3 + 1, 2);
						}
						else
						{
							PushFontSize(g, 11);
							g.DrawString("ｽﾛｯﾄ追加", 96, h2 + 3 + 1, 2);
							BackFontSize(g);
						}
						// For a purchasable slot (-3), the coin cost comes from SKILLSLOT_COST at
						// the same slot index and is drawn right-aligned at x 201.
						w2 = 201;
						apdat_.Draw_medalValue(g, w2, h2 + 3 + 1, SkillData.SKILLSLOT_COST[i], 31, 
							4);
					}
				}
				x = TYPE_LEAGUESELECT_NEW;
				y = TYPE_NEWGAME_CREATE - lgh / 2;
				g.SetColor(Graphics.GetColorOfRGB(211, 211, 211));
				g.DrawRect(x, y, 172, TYPE_LUCKYTARGET_TRIAL + lgh - 1);
				// Cursor sprite drawn 22 pixels lower for each slot index.
				apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw(g, (float)(x + 176), (float)(y + 10 + 22 * select_), apdat_.resCom_.img, 
					-1);
				y = 182 + lgh / 2;
				g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
				g.DrawRect(17, y, 204, 16);
				// The box shows the equipped skill's explanation; for a -3 slot it shows the coin
				// prompt instead, and for other codes it stays empty.
				if (sdata != null)
				{
					if (Jp())
					{
						TextLayout.Draw(g, sdata.explain_, 20, y + 3 - 10, 200, 
							33, SC_WINDOW_BLACK, 4, TYPE_LEAGUESELECT_NEW);
					}
					else
					{
						PushFontSize(g, 9);
						TextLayout.Draw(g, sdata.explain_, 20, y + 3 - 10, 200, 
							33, SC_WINDOW_BLACK, 4, TYPE_LEAGUESELECT_NEW);
						BackFontSize(g);
					}
				}
				else if (skillno == -3)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("ｺｲﾝを消費して空きｽﾛｯﾄを追加", 120, y + 3, 2);
				}
				y = 202 + lgh / 2;
				Draw_btmMsg(g, "タッチでｽｷﾙを変更", y, false, 
					false);
				DrawEffect(g);
			}
			else if (type_ == 28)
			{
				int ig = 15;
				// Clamped every frame so select_ stays a valid index into ary1; if ary1 were empty
				// the upper bound would be -1.
				select_ = AppData.Clamp(select_, 0, ary1.Size() - 1);
				apdat_.DrawWindow(g, 228, 176 + ig, 0, LT("選手情報"));
				apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT - ig / 2, 227, 
					TYPE_EDITFORMATION_PRINT - ig / 2 + TYPE_ANNOUNCE_NETBATTLE + ig);
				y = 63 - ig / 2;
				PlayerData pdata = playerData_;
				bool aunoFlag = udat_.memberPDataist_.IndexOf(playerData_) < 11;
				i = y + 2;
				string fullname = pdata.GetFullName();
				if (aunoFlag)
				{
					apdat_.DrawSeb(g, 14, i, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pdata.GetSuitablePosition());
				}
				else
				{
					apdat_.DrawSeb(g, 14, i, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], 4);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(fullname, 41, i, 1);
				int skillnum = 0;
				for (int n = 0; n < pdata.skillDiscover_.Length; n++)
				{
					if (pdata.skillDiscover_[n])
					{
						skillnum++;
					}
				}
				g.SetColor(SC_WINDOW_BLUE);
				if (Jp())
				{
					g.DrawString("習得ｽｷﾙ", 148, i, 1);
					g.DrawString(LT(string.Empty, skillnum), 220, i, 4);
				}
				else
				{
					PushFontSize(g, 10);
					g.DrawString("習得ｽｷﾙ", 135, i + 2, 1);
					BackFontSize(g);
					g.DrawString(LT(string.Empty, skillnum), 220, i, 4);
				}
				y = 182 + ig / 2;
				g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
				g.DrawRect(17, y, 204, 16);
				// ary1 holds boxed skill numbers that index apdat_.skillData_.
				int skillno = ((java.lang.JInteger)ary1.ElementAt(select_)).IntValue();
				SkillData sdata = apdat_.skillData_[skillno];
				if (sdata != null)
				{
					if (Jp())
					{
						TextLayout.Draw(g, sdata.explain_, 20, y + 3 - 10, 200, 
							33, SC_WINDOW_BLACK, 4, TYPE_LEAGUESELECT_NEW);
					}
					else
					{
						PushFontSize(g, 9);
						TextLayout.Draw(g, sdata.explain_, 20, y + 3 - 10, 200, 
							33, SC_WINDOW_BLACK, 4, TYPE_LEAGUESELECT_NEW);
						BackFontSize(g);
					}
				}
				apdat_.DrawVerticalScroll2(g, 229, TYPE_TICKET_PRICE - ig / 2, 3, TYPE_YEAR_WORLDMVP + ig, 
					scrollValue_, ary1.Size() - 1, 
					5);
				y = 201 + ig / 2;
				string tname = "タッチでｽｷﾙを設定します";
				int tname_w = defFont.StringWidth(tname);
				g.SetColor(SC_WINDOW_BLACK);
				if (Jp())
				{
					g.DrawString(tname, 51, y + 3);
				}
				else
				{
					// Non-Japanese text is centred on TYPE_REVIEW using the width measured with
					// defFont.
					g.DrawString(tname, TYPE_REVIEW - tname_w / 2, y + 3);
				}
				w = 200;
				h = y - 1;
				g.DrawImage(apdat_.resCom_.img[172], (float)w, (float)h, 
					0, 28, 
					16, 18);
				// udArrowCnt counts down once per drawn frame. At zero, plain rectangles with code
				// 786632 are registered above and below the list; while it is positive,
				// sprite-shaped touches from seb[24] (frames 0 and 1) are registered instead.
				if (udArrowCnt > 0)
				{
					udArrowCnt--;
				}
				x = TYPE_REVIEW;
				y = TYPE_NEWGAME_CREATE;
				int ox = -7;
				if (udArrowCnt == 0)
				{
					GameView.AddTouch(g, 2, x - 25 - 5, y - 50, TYPE_QUESTMATCH_LIST_NEW, 
						30, 786632);
					GameView.AddTouch(g, 2, x - 25 - 5, y + TYPE_LUCKYTARGET_TRIAL + ig * 3 / 2 + ox, TYPE_QUESTMATCH_LIST_NEW, 
						30, 786632);
				}
				else
				{
					TouchOption optionL = new TouchOption();
					TouchOption optionR = new TouchOption();
					GameView.AddTouch(g, 28, x, y - 13, apdat_.resCom_.seb[24], 
						0, 17, optionL.Margin(40, 40, TYPE_SPONSOR, 0));
					GameView.AddTouch(g, 28, x, y + TYPE_TRADE_CHECK + 13 + ig * 3 / 2 + ox, apdat_.resCom_.seb[24], 
						1, 19, optionR.Margin(40, 40, -15, 60));
				}
				x = TYPE_LEAGUESELECT_NEW;
				y = TYPE_NEWGAME_CREATE - ig / 2;
				g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
				g.DrawRect(x, y, 172, TYPE_LUCKYTARGET + ig - 1);
				g.SetColor(Graphics.GetColorOfRGB(206, 248, 255));
				g.FillRect(x + 1, y, 171, TYPE_LUCKYTARGET + ig);
				g.ClipRect(x, y, 172 + 1, TYPE_LUCKYTARGET + ig, 
					true);
				// Six dotted row separators 22 pixels apart: each step draws a 2-pixel dash and
				// moves 3 pixels right until w reaches 206, and the clip keeps dashes inside the
				// box.
				for (int n = 0; n < 6; n++)
				{
					g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
					h = y + 22 * n;
					for (int m = 0; ; m++)
					{
						w = x + 1 + 3 * m;
						g.DrawLine(w, h, w + 1, h, 1);
						if (w >= 206)
						{
							break;
						}
					}
				}
				g.PopClip();
				x = 35;
				y = TYPE_TRAINING_INIT - ig / 2;
				// Shows at most 5 rows starting at scrollValue_, with p as the visible row; e.g.
				// scrollValue_ 3 over 10 skills shows entries 3..7.
				for (int n = scrollValue_; n < ary1.Size(); n++)
				{
					int p = n - scrollValue_;
					if (p >= 5)
					{
						break;
					}
					int skillno2 = ((java.lang.JInteger)ary1.ElementAt(n)).IntValue();
					SkillData tmpSData = apdat_.skillData_[skillno2];
					w = x;
					h = y + 22 * p;
					if (n == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(w + 1, h + 1, 169, 19);
					}
					// Row touch code is 131072 ORed with the list index n, not the visible row p,
					// so a touch maps straight back to ary1.
					GameView.AddTouch(g, TYPE_LEAGUEINFO, w + 1, h + 1 + 1, 169, 
						19, 131072 | n, TouchOption.Create(16).Margin(TYPE_TRAINING_COMBI_DIC_FROMINFO, 0, 0, 0));
					bool equipflag = false;
					// A skill counts as equipped when its id_ appears in any slot; equipped skills
					// get the slot icon.
					for (int m = 0; m < pdata.skillEquip_.Length; m++)
					{
						if (pdata.skillEquip_[m] == tmpSData.id_)
						{
							equipflag = true;
							break;
						}
					}
					if (equipflag)
					{
						apdat_.DrawSeb(g, w + 12, h + 4 + 1, apdat_.resCom_.seb[110], apdat_.resCom_.img[197], 
							0);
					}
					g.SetColor(SC_WINDOW_BLACK);
					// A skill whose effRoot_ equals TYPE_FAN_FANACT is greyed when it is not
					// equipped on this player and udat_ reports captain skill equip data.
					if (tmpSData.effRoot_ == TYPE_FAN_FANACT && !equipflag && udat_.GetCaptainSkillEquipData() != null)
					{
						g.SetColor(SC_WINDOW_GRAY);
					}
					if (Jp())
					{
						g.DrawString(tmpSData.name_, 66, h + 3 + 1, 1);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString(tmpSData.name_, 66, h + 3 + 1 + 1, 1);
						BackFontSize(g);
					}
					apdat_.Draw_star(g, 176, h + 3 + 1, tmpSData.rank_, tmpSData.rank_, 
						2);
					if (n == select_)
					{
						apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw(g, (float)(w + 176), (float)(h + 10 + 1), apdat_.resCom_.img, 
							-1);
					}
				}
			}
			else if (type_ == 29 || type_ == TYPE_INFO_ITEMALL)
			{
				int ih = 15;
				// ItemTopSelect_Value means the player header is selected instead of an item; only
				// then is select_ left unclamped and no item is read.
				if (select_ != ItemTopSelect_Value)
				{
					select_ = AppData.Clamp(select_, 0, ary1.Size() - 1);
				}
				string titleName = LT("アイテム一覧") + " " + (page_ + 1) + "/" + ary2.Size();
				apdat_.DrawWindow(g, 228, 176 + ih, 0, titleName);
				apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT - ih / 2, 227, 
					TYPE_EDITFORMATION_PRINT - ih / 2 + 137 + ih);
				Draw_titleBarArrow(g, 228, 176 + ih);
				y = 63 - ih / 2;
				PlayerData pdata = playerData_;
				ItemData idata = null;
				if (select_ != ItemTopSelect_Value)
				{
					idata = (ItemData)ary1.ElementAt(select_);
				}
				bool aunoFlag = udat_.memberPDataist_.IndexOf(playerData_) < 11;
				w = TYPE_SUPERVISOR_DATA;
				h = y + 17;
				// While trainingAuraCnt_ is positive, a two-frame effect plays behind the player
				// (frame_ % 8 / 4 is 0 or 1).
				if (pdata.trainingAuraCnt_ > 0)
				{
					int anim_no = (frame_ % 8 / 4);
					apdat_.DrawSeb(g, w, h, apdat_.resCom_.seb[148], apdat_.resCom_.img[261], anim_no);
				}
				// The player animation frame runs 0..3, each held for 5 frames.
				udat_.SetDispPlayerData(0, udat_.selectUniform_, pdata.GetFaceImg(), frame_ % 20 / 5, 1);
				udat_.DrawDispPlayer(g, w, h);
				if (idata != null)
				{
					// Item types 8 and 9 also show the aura gauge, drawn as on the detail sheet:
					// the image fill grows from the bottom and a dark fill covers the rest.
					if (idata.type_ == 8 || idata.type_ == 9)
					{
						int w2 = w + 9;
						int h2 = h - 3;
						g.SetColor(Graphics.GetColorOfRGB(29, TYPE_EVENT_GETMONEY, 1));
						g.DrawRect(w2, h2 - 16, 3, 18);
						int am = GameUtil.RateConvert(pdata.auraPoint_, 0, 10000, 0, 17, true);
						g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_EF3], (float)(w2 + 1), (float)(h2 - (am - 1) + 1), 
							0, 17 - am, 
							2, am);
						g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_DIC, TYPE_FAN_FANACT, 19));
						g.FillRect(w2 + 1, h2 - 16 + 1, 2, 17 - am);
					}
				}
				w = TYPE_TEAM_INFO;
				h = y + 2;
				string pname = pdata.GetFullName();
				if (aunoFlag)
				{
					apdat_.DrawSeb(g, w, h, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pdata.GetSuitablePosition());
				}
				else
				{
					apdat_.DrawSeb(g, w, h, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], 4);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(pname, w + 27, h, 1);
				if (aunoFlag)
				{
					g.DrawImage(apdat_.resCom_.img[TYPE_CH_CONNANNOUNCE], 15, y + 3);
				}
				// With the header selected, the cursor points at the player's name row.
				if (select_ == ItemTopSelect_Value)
				{
					apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw(g, 198, (float)(h + 6), 
						apdat_.resCom_.img, -1);
				}
				g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
				g.DrawRect(17, 182 + ih / 2, 204, 32);
				// The bottom box shows the selected item's explanation, or the player's level and
				// category when the header is selected.
				if (select_ != ItemTopSelect_Value)
				{
					ItemData tmpIData = (ItemData)ary1.ElementAt(select_);
					y = 183 + ih / 2;
					if (Jp())
					{
						TextLayout.Draw(g, tmpIData.explain_, 17, y, 205, 
							33, SC_WINDOW_BLACK, 4, 0);
					}
					else
					{
						PushFontSize(g, 10);
						TextLayout.Draw(g, tmpIData.explain_, 27, y, 185, 
							33, SC_WINDOW_BLACK, 4, TYPE_LEAGUESELECT_NEW);
						BackFontSize(g);
					}
				}
				else
				{
					w = TYPE_TRAINING_COMBI_DIC_FROMINFO;
					h = 196 + ih / 2;
					g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], (float)w, (float)h);
					if (pdata.lv_ == 30)
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(w + 17), (float)(h + 2));
					}
					else
					{
						apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, pdata.lv_, w + 28, h - 2, 
							0, 2);
					}
					w = TYPE_REVIEW;
					h = FW_W + ih / 2;
					Draw_categoryIcon(g, pdata.GetCategoryData().icon_, w, h);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(pdata.GetCategoryData().name_, w + 20, h + 2, 1);
				}
				if (udArrowCnt > 0)
				{
					udArrowCnt--;
				}
				x = TYPE_REVIEW;
				y = TYPE_NEWGAME_CREATE;
				int ox = -7;
				if (udArrowCnt == 0)
				{
					GameView.AddTouch(g, 2, x - 25 - 5, y - 50, TYPE_QUESTMATCH_LIST_NEW, 
						30, 786632);
					GameView.AddTouch(g, 2, x - 25 - 5, y + TYPE_LUCKYTARGET_TRIAL + ih * 3 / 2 + ox, TYPE_QUESTMATCH_LIST_NEW, 
						30, 786632);
				}
				else
				{
					TouchOption optionL = new TouchOption();
					TouchOption optionR = new TouchOption();
					GameView.AddTouch(g, 28, x, y - 13, apdat_.resCom_.seb[24], 
						0, 17, optionL.Margin(40, 40, TYPE_SPONSOR, 0));
					GameView.AddTouch(g, 28, x, y + TYPE_TRADE_CHECK + 13 + ih * 3 / 2 + ox, apdat_.resCom_.seb[24], 
						1, 19, optionR.Margin(40, 40, -15, 60));
				}
				x = TYPE_LEAGUESELECT_NEW;
				y = TYPE_NEWGAME_CREATE - ih / 2;
				g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
				g.DrawRect(x, y, 172, TYPE_LUCKYTARGET + ih - 1);
				g.SetColor(Graphics.GetColorOfRGB(206, 248, 255));
				g.FillRect(x + 1, y, 171, TYPE_LUCKYTARGET + ih);
				g.ClipRect(x, y, 172 + 1, TYPE_LUCKYTARGET + ih, 
					true);
				for (int n = 0; n < 6; n++)
				{
					g.SetColor(Graphics.GetColorOfRGB(203, 209, 208));
					h = y + 22 * n;
					for (int m = 0; ; m++)
					{
						w = x + 1 + 3 * m;
						g.DrawLine(w, h, w + 1, h, 1);
						if (w >= 206)
						{
							break;
						}
					}
				}
				g.PopClip();
				x = 35;
				y = TYPE_TRAINING_INIT - ih / 2;
				for (int n = scrollValue_; n < ary1.Size(); n++)
				{
					int p = n - scrollValue_;
					if (p >= 5)
					{
						break;
					}
					ItemData tmpIData = (ItemData)ary1.ElementAt(n);
					w = x;
					h = y + 22 * p;
					if (n == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(w + 1, h + 1, 169, 19);
					}
					// Touch code is 131072 ORed with the list index, as in the skill list.
					int cover = 131072 | n;
					GameView.AddTouch(g, 11, w + 1, h + 1, 169, 
						19, cover, TouchOption.Create(16).Margin(30, 30, 0, 0));
					// learnSkill_ of -1 means the item teaches no skill; otherwise a mark is drawn
					// when the player has already discovered that skill.
					if (tmpIData.learnSkill_ != -1)
					{
						SkillData sdata = apdat_.skillData_[tmpIData.learnSkill_];
						if (pdata.skillDiscover_[sdata.id_])
						{
							g.DrawImage(apdat_.resCom_.img[179], (float)(w - 26), (float)(h + 1 + 1));
						}
					}
					if (tmpIData.IsNew())
					{
						Draw_newMark(g, w + 16 - 21, h + 1 + 3 + 1, frame_);
					}
					Draw_icon(g, w + 16, h + 1 + 1, 3, tmpIData.id_);
					g.SetColor(SC_WINDOW_BLACK);
					if (Jp())
					{
						g.DrawString(tmpIData.name_, w + 16 + 19, h + 4 + 1, 1);
						apdat_.Draw_multiValue(g, w + 154, h + 5 + 1, tmpIData.haveNum_, TYPE_YEAR_BEST_ELEVEN, 
							4);
					}
					else
					{
						// The item name is shrunk to between 8 and 10 points to fit, and the count
						// moves 10 pixels right in this layout.
						int ptsize = udat_.GetLimitFontSize(g, tmpIData.name_, TYPE_WORLDMAP, 10, 8);
						PushFontSize(g, ptsize);
						g.DrawString(tmpIData.name_, w + 16 + 19, h + 4 + 1 + (12 - ptsize) / 2, 1);
						apdat_.Draw_multiValue(g, w + 154 + 10, h + 5 + 1, tmpIData.haveNum_, TYPE_YEAR_BEST_ELEVEN, 
							4);
						BackFontSize(g);
					}
					if (n == select_)
					{
						apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw(g, (float)(w + 176), (float)(h + 10 + 1), apdat_.resCom_.img, 
							-1);
					}
				}
				apdat_.DrawVerticalScroll2(g, 229, TYPE_TICKET_PRICE - ih / 2, 3, TYPE_YEAR_WORLDMVP + ih, 
					scrollValue_, ary1.Size() - 1, 
					5);
			}
			else
			{
				// Any other type_ is drawn by _draw1_2.
				this._draw1_2(g);
			}
		}
	}
}
