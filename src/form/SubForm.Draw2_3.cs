/*
 * Draws one of three sub-form screens, chosen by type_: a sponsor-contract event, a main-sponsor
 * slot list, or a special-training setup. Any other type_ is handed to _draw3. Each branch draws
 * its window and boxes, then its rows, icons and text. It registers touch areas through
 * GameView.AddTouch, using codes of 0x20000 plus an item index. select_ picks the highlighted
 * item, frame_ drives timed effects, and Jp()/En() shift positions and font sizes between
 * languages.
 */
using System;

using bririlin.unity.ui;
using bririlin.unity.surface;

using game;
using surface;
using data;
using GameView = surface.GameView;

namespace form
{
	public partial class SubForm
	{
		/// <summary>
		/// Runs once per drawn frame with the current Graphics. The else-if chain means exactly one
		/// screen is drawn per call, and every type_ not matched here falls through to _draw3.
		/// </summary>
		private void _draw2_3(Graphics g)
		{
			int dr = 0;
			// a, b, c and d all start at 0. Each branch reuses them as scratch x/y coordinates, so
			// each value only holds until the next assignment.
			int a,b,c,d=dr,dx,dy;
			c = d;
			b = c;
			a = b;
			// The current font is fetched once so the speech balloon can be sized from the
			// measured width of its text.
			bririlin.unity.ui.Font ft = g.GetFont(null);
			if (type_ == TYPE_SPONSOR_CONTRACT) {
				apdat_.DrawWindow(g, 222, 170, 0, "イベント");
				apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);
				SponsorData sd = sponsorData_;
				b = TYPE_TRADE_SCOUTLVUP;
				g.DrawImage(apdat_.resEvent_.img[10], 30, b);
				a = TYPE_INCOME;
				b = TYPE_TENANT_VAC;
				g.DrawImage(apdat_.resEvent_.img[8], a, b);
				c = TYPE_REVIEW;
				d = 135;
				SponsorData.Draw_sponsorChara(g, sd.charaIndex_, c, d);
				// The balloon appears only while frame_ is at least 60 and below TYPE_WORLDMAP. It
				// is drawn 40 pixels above the sponsor character placed at (c, d).
				if (frame_ >= 60 && frame_ < TYPE_WORLDMAP) {
					String str = "よろしく";
					DrawFukidashi(g, str, c, d - 40, ft.StringWidth(str));
				}
				b = 157;
				
				// The clip height follows frame_ between 5 and 60 and is converted into 0 to
				// TYPE_TRAINING_P. Everything drawn before the PopClip is therefore revealed
				// downward from y = 157 as the frames advance.
				int wid = GameUtil.RateConvert(frame_, 5, 60, 0, TYPE_TRAINING_P, true);
				g.ClipRect(0, b, 240, wid, true);

				d = b + 1;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString2(LT("<co=0064FF><0></co>と契約成立!!", sd.name_), 240 / 2, d, 2);
				
				d = 176;
				// The contract label cell is 5 pixels wider outside Japanese, to fit the smaller,
				// offset English label.
				int pw = TYPE_FAN_GET_FANBONUS + (!Jp() ? 5 : 0);
				int mw = 60;
				g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
				g.DrawRect(25, 174, pw - 1, 16);
				g.DrawRect(115, 174, mw - 1, 16);
				g.SetColor(Graphics.GetColorOfRGB(255, 250, 190));
				g.FillRect(26, 175, pw - 2, 15);
				g.FillRect(116, 175, mw - 2, 15);
				g.SetColor(SC_WINDOW_BLACK);
				if (Jp()) {
					g.DrawString("契約", 35, 177);
				}
				else {
					PushFontSize(g, 9);
					g.DrawString("契約", 28, 178);
					BackFontSize(g);
				}
				// Counts every sponsor whose state_ is 2 and adds up GetIncome for only those
				// sponsors. For example, two such sponsors earning 30 and 50 give num 2 and
				// totalincome 80, shown with the 万 unit.
				int num = 0;
				int totalincome = 0;
				for (int js = 0; js < apdat_.sponsorData_.Length; js++) {
					SponsorData sd2 = apdat_.sponsorData_[js];
					if (sd2.state_ == 2) {
						num++;
						totalincome += sd2.GetIncome();
					}
				}
				if (Jp()) {
					g.DrawString(LT("", (long) num), 94, 177, 4);
				}
				else {
					g.DrawString(LT("", (long) num), 95, 177, 4);
				}
				if (Jp()) {
					g.DrawString("試合ﾎﾞｰﾅｽ", 119, 177);
				}
				else {
					PushFontSize(g, 9);
					g.DrawString("試合ﾎﾞｰﾅｽ", 118, 178);
					BackFontSize(g);
				}
				g.DrawString(YEN("万", (long) totalincome), 213, 177, 4);
				
				d = 195;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString2(LT("<co=0064FF>特典</co> <0>", apdat_.sponsorSkillData_[sd.skill_].name_), 240 / 2, d, 2);
				
				// Closes the clip opened at the reveal. The cursor and characters that follow are
				// drawn without it.
				g.PopClip();
				if (frame_ >= 60) {
					Draw_btmCursor(g, 213, DEF_WSIZE_H1, frame_ - 60);
				}
				// Before frame 60 both characters get 0 and 0. From frame 60 on they get 2 and the
				// number of frames past 60, so their animation restarts from zero when the intro
				// ends.
				int ec = 0;
				int ed = 0;
				if (frame_ >= 60) {
					ec = 2;
					ed = frame_ - 60;
				}
				Draw_chara(g, 172, ec, 0, ed, TYPE_TRAINING_COMBI_ALL_FROMINFO, 135);
				Draw_chara(g, 171, ec, 1, ed, 186, 135);
				GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == TYPE_SPONSOR_MAIN_TOP) 
			{
				int num2 = 0;
				for (int en = 0; en < ary1.Size(); en++) {
					SponsorData ed2 = ((SponsorData) ary1.ElementAt(en));
					if (ed2.state_ == 2) { num2++; }
				}

				apdat_.DrawWindow(g, 228, DEF_WSIZE_H4, 0, "メインスポンサーの選択");
				apdat_.DrawBox(g, 15, TYPE_TRADE_CHECK, 224, 171);

				b = TYPE_TRAINING_COMBI_ALL;

				// Builds two header cells. Pass 0 is the name column, TYPE_FADE_OUT wide (16 more
				// in English). Its left edge is TYPE_TENANT_VAC - k/2, so it stays centred on
				// TYPE_TENANT_VAC whatever the width. Pass 1 is a fixed 26-pixel Lv column at x =
				// 175.
				for (int j = 0; j < 2; j++) {
					int k = 0;
					string name2 = string.Empty;
					if (j == 0) {
						name2 = "ｽﾎﾟﾝｻｰ名";
						k = TYPE_FADE_OUT;
						if (En()) { k += 16; }
						c = TYPE_TENANT_VAC - k / 2;
					}
					else if (j == 1) {
						c = 175;
						k = 26;
						name2 = "Lv";
					}

					g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
					g.DrawRect(c, b, k - 1, 16);
					g.SetColor(Graphics.GetColorOfRGB(255,250,190));
					g.FillRect(c+1, b+1, k - 2, 15);
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(name2, (c + (k / 2)), (b + 3), 2);
				}

				a = 18;
				b = TYPE_TICKET_PRICE;

				// Draws one row per main-sponsor slot, each TYPE_LEAGUESELECT_NEW pixels below the
				// previous one. A slot value of -1 means no sponsor, so sd stays null and the row
				// shows 空き.
				for (int k = 0; k < udat_.temp_sponsorMain_.Length; k++) {
					c = a;
					d = b + TYPE_LEAGUESELECT_NEW * k;
					g.SetColor(Graphics.GetColorOfRGB(TYPE_INCOME, TYPE_USER_SEND, 137));
					g.DrawRect(c, d, 201, 26);
					g.SetColor(Graphics.GetColorOfRGB(173, 214, 232));
					g.DrawRect(c + 1, d + 1, 199, 24);
					g.SetColor(Graphics.GetColorOfRGB(240, 250, 253));
					g.FillRect(c + 2, d + 2, 198, 23);
					dx = c + 6;
					dy =  d + 6;
					if (k == select_) {
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(22, dy, 195, 16);
					}
					// The touch code carries the row index in its low bits. Row 2, for example,
					// registers 0x20002.
					GameView.AddTouch(g, 10, -8, dy, 255, 16, 0x20000 | k);
					SponsorData sd = null;
					if (udat_.temp_sponsorMain_[k] != -1) {
						sd = apdat_.sponsorData_[udat_.temp_sponsorMain_[k]];
					}
					if (sd != null) {
						// The 16x15 clip crops the full sponsor character to a small icon at the
						// start of the row.
						g.ClipRect(dx - 2, dy, 16, 15, true);
						SponsorData.Draw_sponsorChara(g, sd.charaIndex_, dx + 6, dy + 26);
						g.PopClip();
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(sd.name_, dx + 15, dy + 2);
					}
					else {
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("空き", dx + 40, dy + 2);
					}

					// The marker image is drawn only when the slot is filled and its
					// sponsorMainChangeWeek_ counter is above zero.
					if (sd != null && udat_.sponsorMainChangeWeek_[k] > 0) {
						g.DrawImage(apdat_.resCom_.img[209], c + 133, d + 7);
					}

					int num3 = 189;
					int lv = -1;
					if (sd != null) {
						lv = sd.lv_;
					}
					// An empty slot keeps lv at -1 and gets two placeholder sebs instead of a
					// number. Level 10 gets a dedicated image instead of digits.
					if (lv >= 0) {
						if (lv == 10) {
							g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (num3 + 14) - 25, (dy + 12) - 6);
						}
						else {
							apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, (long) lv, num3, dy + 1, 0, 2);
						}
					}
					else {
						apdat_.DrawSeb(g, (num3 - 9), dy + 1, apdat_.resCom_.seb[TYPE_MATCHNEXT], apdat_.resCom_.img[TYPE_YEAR_STUDIO], 15);
						apdat_.DrawSeb(g, ((num3 - 9) + 9), dy + 1, apdat_.resCom_.seb[TYPE_MATCHNEXT], apdat_.resCom_.img[TYPE_YEAR_STUDIO], 15);
					}

					int exp = 0;
					int nextexp = TYPE_WORLDMAP;
					if (sd != null) {
					   exp = sd.exp_;
					   nextexp = SponsorData.GetNextLvUpExp(sd.lv_, sd.lvUpDifficult_);
					}
					// The 28-pixel experience bar is filled from exp against the next level-up
					// requirement. An empty slot converts 0 against TYPE_WORLDMAP, the bottom of
					// the range. Level 10 is forced to the full 28 pixels whatever exp holds.
					int rate = GameUtil.RateConvert(exp, 0, nextexp, 0, 28, true);
					if (sd != null && sd.lv_ == 10) {
						rate = 28;
					}
					
					g.SetColor(Graphics.GetColorOfRGB(2, 1, 1));
					g.FillRect(num3 - 14, dy + 14, 28, 2);
					g.SetColor(Graphics.GetColorOfRGB(0, 227, 176));
					g.FillRect(num3 - 14, dy + 14, rate, 1);
					if (k == select_) {
						apdat_.resCom_.seb[63].Draw(g, dx - 8, dy + 9, apdat_.resCom_.img, -1);
					}
				}

				a = 10;
				b = 184;

				g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7, 255, 255));
				g.DrawRect(a, b, 219, 38);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_FADE_IN2, 226, 240));
				g.DrawRect(a + 1, b + 1, 217, 36);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_UnityShow, 239, 167));
				g.DrawRect(a + 2, b + 2, 54, 34);
				g.DrawRect(a + TYPE_TRAINING_COMBI_ALL, b + 2, 160, 34);
				g.SetColor(Graphics.GetColorOfRGB(195, 245, 249));
				g.FillRect(a + 3, b + 3, 53, 33);
				g.SetColor(Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
				g.FillRect(a + TYPE_TRAINING_COMBI_ALL_FROMINFO, b + 3, 159, 33);
				g.SetColor(Graphics.GetColorOfRGB(0, TYPE_WORLDMAP, 255));
				g.DrawStringBold("特典", a + 19, b + 13, Graphics.GetColorOfRGB(255, 254, 233));

				// The benefit text follows the highlighted slot, so select_ must be a valid index
				// into temp_sponsorMain_. An empty selected slot leaves the panel blank apart from
				// its 特典 label.
				if (udat_.temp_sponsorMain_[select_] != -1) {
					SponsorData sd2 = apdat_.sponsorData_[udat_.temp_sponsorMain_[select_]];
					SponsorSkillData ssd = apdat_.sponsorSkillData_[sd2.skill_];

					g.SetColor(SC_WINDOW_WHITE);
					if (Jp()) {
						TextLayout.Draw(g, ssd.explain_, 74, 191, 140, 33, SC_WINDOW_WHITE, 3, 0);	
					}
					else {
						g.SetColor(SC_WINDOW_WHITE);
						// The English layout passes 17 instead of 0 as the last TextLayout
						// argument, with the same box of 140x33.
						TextLayout.Draw(g, ssd.explain_, 74, 191, 140, 33, SC_WINDOW_WHITE, 3, 17);
					}
				}

				Draw_miniPresidentAndHisho(g, 20, 218, 222, 0, 1, 2, 0);
			}
			else if (type_ == TYPE_TRAINING_TOP) 
			{
				apdat_.DrawWindow(g, 228, 176, 0, "特別な練習");
				apdat_.DrawBox(g, 12, 136, 227, 205);
				
				a = 30;
				b = TYPE_TRADE_TOP;
				g.DrawImage(apdat_.resEvent_.img[11], a, b);
				
				d = 131;
				bool red = false;
				// Draws one portrait slot per TRA_PLAYER entry, spaced TYPE_TRAINING_EF3 apart. An
				// entry of -1 draws the empty frame variant (1) and skips all player drawing.
				for (int cx = 0; cx < TrainingData.TRA_PLAYER.Length; cx++) {
					c = TYPE_TRADE_SUCCESS + (TYPE_TRAINING_EF3 * cx);
					if (TrainingData.TRA_PLAYER[cx] == -1) {
						apdat_.DrawSeb(g, c, d, apdat_.resCom_.seb[TYPE_REPORT], apdat_.resCom_.img[167], 1);
					} else {
						PlayerData pd = UserData.GetPlayerDataFromUid(TrainingData.TRA_PLAYER[cx]);
						apdat_.DrawSeb(g, c, d, apdat_.resCom_.seb[TYPE_REPORT], apdat_.resCom_.img[167], 0);
						// Cycles the face animation through 0 to 3, changing every 5 frames over a
						// 20-frame period. For example, frame 27 gives (27 % 20) / 5 = 1.
						int num5 = (frame_ % 20) / 5;
						udat_.SetDispPlayerData(0, udat_.selectUniform_, pd.GetFaceImg(), num5, 1);
						udat_.DrawDispPlayer(g, c, d - 4);
						red = false;
						// Players at positions below 11 in memberPDataist_ get their
						// suitable-position icon. Every other player gets variant 4.
						if (udat_.memberPDataist_.IndexOf(pd) < 11) {
							red = true;
						}
						if (red) {
							apdat_.DrawSeb(g, c - 10, d - 1, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pd.GetSuitablePosition());
						} else {
							apdat_.DrawSeb(g, c - 10, d - 1, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], 4);
						}
						
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
						g.FillRect((c - 9), d - 63, 18, 18);
						Draw_categoryIcon(g, pd.GetCategoryData().icon_, c - 7, d - TYPE_SUPERVISOR_YEAREND);
						if (pd.isInjury_) {
							if (Jp()) {
								g.DrawImage(apdat_.resCom2_.img[2], c - 8, (d - 4) - 25);
							} else {
								g.DrawImage(apdat_.resCom2_.img[2], (c - 8) - 4, ((d - 4) - 25) - 2);
							}
						}
					}
					if (select_ == cx) {
						udat_.Draw_colorRect(g, (c - 16), d - TYPE_MEMBER_EXPLAIN_P, frame_, 31, 31);
					}
					// Each portrait registers 0x20000 plus its slot index, matching the select_
					// value that highlights it.
					GameView.AddTouch(g, 3, (c - 16) - 30, (d - TYPE_MEMBER_EXPLAIN_P) - 15, 0x5c, TYPE_TRADE_TOP, 0x20000 | cx);
				}
				
				g.SetColor(Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
				g.DrawRect(12, 143, 216, 74);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
				g.FillRect(13, 144, 215, 73);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_LUCKYTARGET, 141, 255));
				g.FillRect(14, 145, 213, 25);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_ANNOUNCE_NETBATTLE, 179, 201));
				g.DrawRect(39, 146, 162, 22);
				g.SetColor(Graphics.GetColorOfRGB(243, 254, 255));
				g.DrawRect(39, 146, 161, 21);
				a = 40;
				d = 147;
				// Draws a name cell for each slot, reusing the portrait spacing from x = 40. The
				// separator lines are skipped after the last slot so no divider closes the row.
				for (int  cy = 0; cy < TrainingData.TRA_PLAYER.Length; cy++) {
					c = a + (TYPE_TRAINING_EF3 * cy);
					g.SetColor(Graphics.GetColorOfRGB(TYPE_ANNOUNCE_NETBATTLE, 179, 201));
					g.DrawLine(c, d, (c + TYPE_TRAINING_T) - 1, d, 1);
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
					g.FillRect(c + 1, d + 2, 50, 17);
					if (select_ == cy) {
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect((c + 26) - 20, d + 2, 40, 17);
					}
					GameView.AddTouch(g, 3, ((c + 26) - 20) - 25, (d + 2) - 3, 90, 23, 0x20000 | cy);
					g.SetColor(SC_WINDOW_BLACK);
					if (TrainingData.TRA_PLAYER[cy] == -1) {
						g.DrawString("---", c + 26, d + 4, 2);
					} 
					else {
						PlayerData pd2 = UserData.GetPlayerDataFromUid(TrainingData.TRA_PLAYER[cy]);
						if (Jp()) {
							g.DrawString(pd2.GetFullName(), c + 26, d + 4, 2);
						}
						else {
							PushFontSize(g, 10);
							g.DrawString(pd2.GetFullName(), c + 26, d + 4 + 1, 2);
							BackFontSize(g);
						}
					}
					if (cy != (TrainingData.TRA_PLAYER.Length - 1)) {
						g.SetColor(Graphics.GetColorOfRGB(243, 254, 255));
						g.DrawLine(c + TYPE_TRAINING_T, d, c + TYPE_TRAINING_T, (d + 21) - 1, 1);
						g.SetColor(Graphics.GetColorOfRGB(TYPE_ANNOUNCE_NETBATTLE, 179, 201));
						g.DrawLine(c + TYPE_TRAINING_P, d, c + TYPE_TRAINING_P, d + 21, 1);
					}
				}
				// The selection arrows are drawn in a second pass after all cells. Cells drawn
				// later in the first loop therefore cannot paint over the arrows.
				for (int  dh = 0; dh < TrainingData.TRA_PLAYER.Length; dh++) {
					c = a + (TYPE_TRAINING_EF3 * dh);
					if (select_ == dh) {
						apdat_.DrawSeb(g, ((c + 26) - 20) - 6, d + 10, apdat_.resCom_.seb[24], apdat_.resCom_.img[27], 0);
						apdat_.DrawSeb(g, (c + 26) + 20 + 6, d + 10, apdat_.resCom_.seb[24], apdat_.resCom_.img[27], 1);
					}
				}
				
				a = 14;
				b = 171;
				g.SetColor(Graphics.GetColorOfRGB(255, 208, 180));
				g.FillRect(a, b, 213, 25);
				g.SetColor(Graphics.GetColorOfRGB(201, 143, TYPE_ANNOUNCE_NETBATTLE));
				g.DrawRect(a + 1, b + 1, 210, 22);
				g.DrawRect(15, 173, 46, 21);
				g.DrawRect(62, 173, 120, 21);
				g.DrawRect(183, 173, 42, 21);
				g.SetColor(Graphics.GetColorOfRGB(255, 244, 243));
				g.DrawRect(a + 1, b + 1, 209, 21);
				g.SetColor(Graphics.GetColorOfRGB(255, 244, 243));
				g.DrawLine(61, 173, 61, 193, 1);
				g.DrawLine(182, 173, 182, 193, 1);
				g.SetColor(Graphics.GetColorOfRGB(201, 143, TYPE_ANNOUNCE_NETBATTLE));
				g.DrawLine(62, 174, 62, 193, 1);
				g.DrawLine(183, 174, 183, 193, 1);
				g.SetColor(Graphics.GetColorOfRGB(255, 208, 180));
				g.DrawRect(63, 174, 118, 18);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
				g.FillRect(64, 175, 117, 17);
				b = 175;
				// Rows beyond the player slots use select_ values 3 (training choice) and 4
				// (execute). Their touch codes, 0x20003 and 0x20004, continue the
				// 0x20000-plus-index numbering.
				if (select_ == 3) {
					g.SetColor(SC_WINDOW_SELECT);
					g.FillRect(69, b, 107, 17);
				}
				GameView.AddTouch(g, 10, 40, b, 160, 16, 0x20003);
				// The training row shows the name, cost icon and cost of the entry at
				// TrainingData.TRA_SELECT_TRA.
				TrainingData td = apdat_.trainingData_[TrainingData.TRA_SELECT_TRA];
				g.SetColor(SC_WINDOW_BLUE);
				if (Jp()) {
					g.DrawString("ﾄﾚｰﾆﾝｸﾞ", 19, 177);
				}
				else {
					PushFontSize(g, 10);
					g.DrawString("ﾄﾚｰﾆﾝｸﾞ", 19, 178);
					BackFontSize(g);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(td.name_, 122, 177, 2);
				c = 180;
				d = 175;
				apdat_.DrawSeb(g, c + 4, d, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[td.costType_]);
				// The cost digits use image set TYPE_MATCHNEXT when ChResearchPoint returns true
				// for this cost type and cost, and set 91 otherwise.
				if (udat_.ChResearchPoint(td.costType_, td.GetCost())) {
					apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long) td.GetCost(), c + TYPE_FAN_FANACT_EF3, d + 3, 0, 4);
				} else {
					apdat_.DrawNumImage(g, 91, (long) td.GetCost(), c + TYPE_FAN_FANACT_EF3, d + 3, 0, 4);
				}
				if (select_ == 3) {
					apdat_.resCom_.seb[63].Draw(g, 69, b + 9, apdat_.resCom_.img, -1);
				}
				b = 198;
				if (select_ == 4) {
					g.SetColor(SC_WINDOW_SELECT);
					g.FillRect(90, b, 60, 16);
				}
				GameView.AddTouch(g, 10, 40, b, 160, 16, 0x20004);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("実行する", 120, b + 2, 2);
				apdat_.DrawSeb(g, TYPE_NEWGAME2, b + 14, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
				apdat_.DrawSeb(g, 157, b + 14, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
				if (select_ == 4) {
					apdat_.resCom_.seb[63].Draw(g, 86, b + 9, apdat_.resCom_.img, -1);
				}
			}
			else {
				// Any type_ not handled by the three branches above is drawn by _draw3.
				_draw3(g);
			}
		}
	}
}
