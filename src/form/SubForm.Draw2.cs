/*
 * Draws one of several sub-form screens, chosen by type_. TYPE_LEAGUESELECT_NEW draws league
 * selection; its two pages are switched by page_. Type 35 lists the entered teams from leagueData_
 * or qmData_. TYPE_MATCHEND shows the match result, and TYPE_MATCH_VICTORY plays the victory
 * celebration. TYPE_MATCHNEXT draws nothing, and any other type is handed to _draw2_1. Every
 * animation is driven by frame_, compared against the tables ANIME_MATCH_RESULT,
 * VICTORY_ANIME_TIME and FW_ANIME. Jp() and En() branches shift offsets and shrink fonts through
 * paired PushFontSize and BackFontSize calls. The result and victory screens end by registering a
 * touch area with GameView.AddTouch.
 */
namespace form
{
	using bririlin.unity.ui;
	public partial class SubForm : MyFormBase, global::java.lang.JRunnable
	{
		/// <summary>
		/// Chooses a screen from type_ and draws it with g, reading shared state from apdat_,
		/// udat_, leagueData_, qmData_, frame_, page_, select_ and value1_ to value3_. Only the
		/// fw_zsort table is written here.
		/// </summary>
		private void _draw2(global::bririlin.unity.ui.Graphics g)
		{
			int init = 0;
			int tx = 0;
			int ty = 0;
			int tx2 = init;
			int ty2 = init;
			int tx2s = init;
			{
				global::bririlin.unity.ui.Font font = g.GetFont(null);
			}
			// League selection screen. Page 0 animates the user's players facing the opponents.
			// Page 1 lists the league's figures. The page scroll bar, textLay_ and the two buttons
			// at the end are drawn on both pages.
			if (type_ == TYPE_LEAGUESELECT_NEW)
			{
				// ■公式リーグトーナメント
				// リーグ戦選択
				apdat_.DrawWindow(g, 228, 176, 0, "リーグ戦");
				apdat_.DrawBox(g, 12, TYPE_TRAINING_TOP, 227, 205);
				data.LeagueData ld = leagueData_;
				if (page_ == 0)
				{
					g.DrawImage(apdat_.resEvent_.img[11], 30f, 64f);
					tx = TYPE_SPONSOR_EF3;
					ty = TYPE_EDITFORMATION_PRINT;
					g.SetColor(Graphics.GetColorOfRGB(191, 221, 221));
					g.DrawRect(tx, ty, 145f, 17f);
					g.SetColor(Graphics.GetColorOfRGB(254, 255, 255));
					g.FillRect(tx + 1, ty + 1, 144f, 16f);
					// 2014/01/29 リーグ名背景LOCALIZE対応
					Draw_icon(g, tx + 1, ty, 11, ld.trophy_);
					g.SetColor(SC_WINDOW_BLACK);
					// Japanese text uses the current font. Other languages drop to size 10 and sit
					// 1px lower; BackFontSize restores the font right after.
					if (Jp())
					{
						g.DrawString(ld.name2_, 120f, (float)(ty + 3), 2);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString(ld.name2_, 120f, (float)(ty + 3 + 1), 2);
						BackFontSize(g);
					}
					// This clip limits the marching players to the preview panel and is removed by
					// the first PopClip after the opponent loop.
					g.ClipRect(31f, 65f, 178f, 78f, true);
					// rate_1 is derived from frame_ with range 0 to 30 and bounds -80 and 0. It is
					// added to the allies' x and subtracted from the opponents' x, so both sides
					// move by the same amount in opposite directions.
					int rate_1 = game.GameUtil.RateConvert(frame_, 0, 30, -80, 0, true);
					int type_1 = 0;
					// Cycles 0,1,2,3, changing every 5 frames; for example frame_ 37 gives 17 / 5
					// = 3.
					int anime_cnt = (frame_ % 20) / 5;
					ty = TYPE_UnityShow;
					for (int k = 0; k < ary1.Size(); k++)
					{
						{
							data.PlayerData pd = (data.PlayerData)ary1.ElementAt(k);
							// Each further player stands 15px further left, starting from
							// TYPE_WORLDMAP plus the slide offset.
							tx = TYPE_WORLDMAP + (-15) * k + rate_1;
							ty2 = ty;
							udat_.SetDispPlayerData(type_1, udat_.selectUniform_, pd.GetFaceImg(), anime_cnt, 1);
							udat_.DrawDispPlayer(g, tx, ty2);
						}
					}
					// チームの選手(味方)
					if (ld.trophy_ != 0 && ld.trophy_ != 1)
					{
						ld.Draw_standTrophy(g, TYPE_REVIEW, TYPE_USER_SEND);
					}
					g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_COMBI_ALL_FROMINFO], 112f, 132f);
					int offset_x = 18;
					int line_num = 0;
					// Length - 1 is used as the opponent count. Up to 5 opponents fit in one line,
					// up to 7 in two and up to 11 in three. Above 11, the defaults of offset 18
					// and a single line are kept.
					if (ld.matchEnemy_.Length - 1 <= 5)
					{
						offset_x = 15;
						line_num = 0;
					}
					else if (ld.matchEnemy_.Length - 1 <= 7)
					{
						offset_x = 15;
						line_num = 1;
					}
					else if (ld.matchEnemy_.Length - 1 <= 11)
					{
						offset_x = 18;
						line_num = 2;
					}
					// Rows run in outer order, so later rows are painted over earlier ones. Each
					// column is drawn in exactly one row, because the modulo tests below skip it
					// in the other rows.
					for (int row = 0; row <= line_num; row++)
					{
						{
							// Visits columns 0 to Length - 2, the same count the layout choice
							// above was based on.
							for (int col = 0; col <= (ld.matchEnemy_.Length - 1) - 1; col++)
							{
								{
									data.TeamData td = apdat_.tData_[ld.matchEnemy_[col]];
									if (line_num == 0)
									{
										tx = 140 + (offset_x) * col + -rate_1;
										ty2 = ty;
									}
									else if (line_num == 1)
									{
										// With two lines, row 0 takes the odd columns and row 1
										// the even ones. Columns step by offset_x / 2, which is 7
										// for 15, and odd columns are raised 10px, giving a
										// zigzag.
										if (row == 0 && (col % 2) != 1)
										{
											continue;
										}
										if (row == 1 && (col % 2) != 0)
										{
											continue;
										}
										tx = 140 + (offset_x / 2) * col + -rate_1;
										ty2 = ty;
										if ((col % 2) == 1)
										{
											ty2 -= 10;
										}
									}
									else if (line_num == 2)
									{
										// With three lines, col % 3 picks the row: remainder 1
										// goes to row 0, remainder 0 to row 1 and remainder 2 to
										// row 2.
										if (row == 0 && (col % 3) != 1)
										{
											continue;
										}
										if (row == 1 && (col % 3) != 0)
										{
											continue;
										}
										if (row == 2 && (col % 3) != 2)
										{
											continue;
										}
										// Row 1 sits on whole offset_x steps, while rows 0 and 2
										// are shifted by half a step. For example, col 4 is in row
										// 0 at 140 + 18 + 9 - rate_1, and 6px higher.
										if (row == 1)
										{
											tx = 140 + (offset_x * (col / 3)) + -rate_1;
										}
										else if (row == 0 || row == 2)
										{
											tx = 140 + (offset_x * (col / 3)) + (offset_x / 2) + -rate_1;
										}
										ty2 = ty;
										if (row == 0)
										{
											ty2 -= 6;
										}
										else if (row == 2)
										{
											ty2 += 6;
										}
									}
									// Opponents are drawn with the team's body image and
									// memberFaceId_[1] as the face, in mode 2; the allies use mode
									// 1.
									udat_.SetDispPlayerData(type_1, td.bodyImg_, td.memberFaceId_[1], anime_cnt, 2);
									udat_.DrawDispPlayer(g, tx, ty2);
									if (frame_ >= 40)
									{
										// Column 0 appears in only one row under every layout, so
										// the speech bubble is drawn once, starting from frame 40.
										if (col == 0)
										{
											DrawFukidashi(g, "かかってこい!", tx - 1, ty2 - TYPE_MEMBER_EXPLAIN_P);
										}
									}
								}
							}
						}
					}
					// 対戦チームの選手
					g.PopClip();
					// A second clip, 1px larger on each side, frames the small president and
					// secretary figures; the next PopClip removes it.
					g.ClipRect(30f, 64f, 180f, 80f, true);
					Draw_miniPresidentAndHisho(g, TYPE_TRAINING_TOP, 194, 143, 0, 1, 2, 0);
					g.PopClip();
				}
				else if (page_ == 1)
				{
					tx = 30;
					ty = TYPE_ITEMDROP;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(ld.name2_, tx, ty);
					tx = 153;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("前回", tx, ty);
					g.SetColor(SC_WINDOW_BLACK);
					// A previous rank of -1 is shown as dashes instead of a number.
					if (ld.userPriOlder_ == -1)
					{
						g.DrawString("--位", 211f, (float)ty, 4);
					}
					else
					{
						g.DrawString(LT("<0>位", (long)ld.userPriOlder_), 211f, (float)ty, 4);
					}
					tx = TYPE_TRAINING_COMBI_ALL;
					ty = TYPE_FADE_IN2;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("優勝賞金", tx, ty);
					// Japanese draws the prize as number images followed by a glyph from the seb
					// sheet. Other languages use Draw_money at a different x.
					if (Jp())
					{
						apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, ld.victoryPrize_, 172, ty + 1, 0, 0, 4);
						apdat_.DrawSeb(g, 173, ty + 1, apdat_.resCom_.seb[TYPE_MATCHNEXT], apdat_.resCom_.img[TYPE_YEAR_STUDIO], 13);
					}
					else
					{
						apdat_.Draw_money(g, 181, ty + 1, (long)ld.victoryPrize_, TYPE_MATCHNEXT, 4);
					}
					int base_x = 24;
					int base_y = TYPE_EVENT_QUESTMATCH_VICTORY;
					string[] txt = new string[]
					{
						"難度",
						"費用",
						"対戦",
						"日程"
					};
					// Draws a 2x2 grid of labelled boxes: k / 2 picks the column and k % 2 the
					// row. For example, k = 3 lands one column over and 19px down.
					for (int k = 0; k < 4; k++)
					{
						{
							tx = base_x + (k / 2) * TYPE_LUCKYTARGET_TRIAL;
							ty = base_y + (k % 2) * 19;
							g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
							g.DrawRect(tx, ty, 96f, 19f);
							g.SetColor(Graphics.GetColorOfRGB(151, 151, 151));
							if (Jp())
							{
								g.DrawString(txt[k], tx + 8, ty + 5);
							}
							else
							{
								PushFontSize(g, 8);
								g.DrawString(txt[k], tx + 8 - 4, ty + 5 + 2);
								BackFontSize(g);
							}
							// Box values by k: 0 is the rank glyph, 1 the entry cost through YEN,
							// 2 the match count (Length - 1) and 3 the schedule in weeks.
							if (k == 0)
							{
								if (Jp())
								{
									apdat_.DrawSeb(g, tx + TYPE_TRADE_TOP, ty + 17, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], ld.rank_);
								}
								else
								{
									apdat_.DrawSeb(g, tx + TYPE_TRADE_TOP + 10 + 6, ty + 17, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], ld.rank_);
								}
							}
							else if (k == 1)
							{
								g.SetColor(SC_WINDOW_BLACK);
								g.DrawString(YEN("万", (long)ld.joinCost_), tx + TYPE_GET_INJURY, ty + 5, 4);
							}
							else if (k == 2)
							{
								g.SetColor(SC_WINDOW_BLACK);
								if (Jp())
								{
									g.DrawString("全", tx + 30, ty + 4);
									g.DrawString("試合", tx + TYPE_TRADE_SUCCESS, ty + 4);
									apdat_.DrawNumImage(g, TYPE_MATCHNEXT, ld.matchEnemy_.Length - 1, tx + TYPE_TRADE_CHECK, ty + 5, 0, 4);
								}
								else
								{
									g.DrawString("全", tx + 30, ty + 4);
									PushFontSize(g, 8);
									g.DrawString("試合", tx + TYPE_TRADE_SUCCESS - 8, ty + 4 + 2);
									BackFontSize(g);
									apdat_.DrawNumImage(g, TYPE_MATCHNEXT, ld.matchEnemy_.Length - 1, tx + TYPE_TRADE_CHECK - 8, ty + 5, 0, 4);
								}
							}
							else if (k == 3)
							{
								if (Jp())
								{
									g.SetColor(SC_WINDOW_BLACK);
									g.DrawString("週後", tx + TYPE_TENANT_LVUP, ty + 5);
									apdat_.DrawNumImage(g, TYPE_MATCHNEXT, ld.schedule_, tx + 40, ty + 6, 0, 4);
								}
								else
								{
									g.SetColor(SC_WINDOW_BLACK);
									PushFontSize(g, 8);
									g.DrawString("週後", tx + TYPE_TICKET_PRICE, ty + 5 + 2);
									BackFontSize(g);
									apdat_.DrawNumImage(g, TYPE_MATCHNEXT, ld.schedule_, tx + 40, ty + 6, 0, 4);
								}
							}
						}
					}
				}
				// ■ページ送り
				apdat_.DrawVerticalScroll2(g, 229, TYPE_TRADE_EF, 3, 147, page_, 1, 1, 1441792);
				// ■リーグ情報
				textLay_.Draw(g, 24, 155, 0);
				ty = 195;
				// select_ picks which of the two buttons is highlighted; the last argument tells
				// the buttons apart as 0 and 1.
				Draw_btmMsg_touch(g, "参戦する", TYPE_TENANT_LVUP, ty - 2, select_ == 0, select_ == 0, 0);
				Draw_btmMsg_touch(g, "出場ﾁｰﾑ確認", MOVETOBUS_END, ty - 2, select_ == 1, select_ == 1, 1);
			}
			else if (type_ == 35)
			{
				// リーグ戦確認
				apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "リーグ戦");
				// Team list screen. It reads leagueData_ when that is set, otherwise qmData_, and
				// draws up to 16 entries.
				apdat_.DrawBox(g, 15, TYPE_TRAINING_COMBI_DIC, 225, 201);
				tx = 20;
				ty = 63;
				data.LeagueData ld = leagueData_;
				data.QuestMatchData qmd = qmData_;
				ty = TYPE_TRAINING_TOP;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("参戦チーム一覧", 120f, (float)ty, 2);
				tx = 19;
				ty = TYPE_TENANT_STRENGTH2;
				int enemy_cnt = 0;
				// Sixteen slots in two columns of 16px rows; for example, slot 5 is column 1, row
				// 2, so it sits at ty + 32. Both boxes are drawn before any skip, so empty slots
				// still show their frames.
				for (int slot = 0; slot < 16; slot++)
				{
					{
						tx2 = tx + (slot % 2) * TYPE_WORLDMAP_LEAGUESELECT;
						ty2 = ty + (slot / 2) * 16;
						g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
						g.DrawRect(tx2, ty2, 74f, 16f);
						g.DrawRect(tx2 + TYPE_TENANT_LVUP, ty2, 26f, 16f);
						global::data.TeamData td = null;
						if (ld != null)
						{
							if (slot >= ld.matchEnemy_.Length)
							{
								continue;
							}
							// The league path uses its own counter, enemy_cnt. An entry whose id
							// is 0 is skipped by one extra increment, so the slots list the
							// remaining teams in order. The inner length check prevents reading
							// past the array after that skip.
							if (enemy_cnt < ld.matchEnemy_.Length)
							{
								// チーム0を飛ばすケース
								if (ld.matchEnemy_[enemy_cnt] == 0)
								{
									enemy_cnt++;
								}
								if (enemy_cnt < ld.matchEnemy_.Length)
								{
									td = apdat_.tData_[ld.matchEnemy_[enemy_cnt]];
								}
								enemy_cnt++;
							}
						}
						else if (qmd != null)
						{
							// The quest-match path indexes matchEnemy_ directly by slot, with no
							// skipping.
							if (slot >= qmd.matchEnemy_.Length)
							{
								continue;
							}
							td = apdat_.tData_[qmd.matchEnemy_[slot]];
						}
						if (td == null)
						{
							continue;
						}
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(td.name2_, tx2 + 8, ty2 + 3);
						// Shows the rank as GetRankIndex(warPotential_) + 1, right of the name.
						apdat_.DrawNumImage(g, TYPE_MATCHNEXT, udat_.GetRankIndex(td.warPotential_) + 1, tx2 + TYPE_FADE_IN2, ty2 + 4, 0, 2);
					}
				}
				g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_COMBI_ALL], 100f, 65f);
				g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_COMBI_ALL], 201f, 65f);
				ty = 214;
				Draw_btmMsg(g, "確認", ty);
				surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			}
			else if (type_ == TYPE_MATCHNEXT)
			{
			}
			else if (type_ == TYPE_MATCHEND)
			{
				// Match result screen. It shows the PK or forced-loss note, the team names, the
				// score and the prize, then animated players, league ranks or team rating, the
				// audience counts and a result message.
				Draw_backBlackAlpha(g);
				data.LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
				g.SetColor(Graphics.GetColorOfRGB(162, DEF_WSIZE_H1, 153, Type_MailContent));
				g.FillRect(5f, 34f, 231f, 199f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_YEAR_SUPERVISOR, TYPE_UnityShow, TYPE_TENANT_INITBUILD, Type_MailContent));
				g.DrawRect(7f, 36f, 226f, 194f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_GETMONEY, 158, TYPE_REPRESENTAION_REPORT, Type_MailContent));
				g.FillRect(8f, 37f, 225f, 193f);
				g.SetColor(Graphics.GetColorOfRGB(178, 236, 179, Type_MailContent));
				g.FillRect(10f, 94f, 220f, 80f);
				// Three message windows are drawn on each side. The right-hand set flips the
				// alternating flag with 1 - k % 2, which mirrors the left.
				for (int k = 0; k < 3; k++)
				{
					udat_.gm_.Draw_timeMessageWindow(g, 40 + 17 * k, 222, k % 2, TYPE_REVIEW);
				}
				for (int k = 0; k < 3; k++)
				{
					udat_.gm_.Draw_timeMessageWindow(g, 176 + 17 * k, 222, 1 - k % 2, TYPE_REVIEW);
				}
				global::data.TeamData td1 = apdat_.tData_[udat_.gm_.teamId_[0]];
				global::data.TeamData td2 = apdat_.tData_[udat_.gm_.teamId_[1]];
				int wintype = 0;
				int matchResult = udat_.GetMatchResult();
				// Maps GetMatchResult to wintype. Result 0 gives 0 (win), result 2 gives 1 (loss),
				// and anything else gives 2 (draw). wintype sets the prize animation, the player
				// poses and the closing message.
				if (matchResult == 0)
				{
					wintype = 0;
				}
				else if (matchResult == 2)
				{
					wintype = 1;
				}
				else
				{
					wintype = 2;
				}
				ty = TYPE_FAN_BONUS_FANNUM;
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				string cs_MatchResult = "結果";
				if (udat_.IsPkBattleMatchResult())
				{
					// Both PK scores are joined with a tab into the single argument passed to LT.
					cs_MatchResult = LT("結果 (PK <0>-<1>)", string.Concat(udat_.gm_.pkb_[1], "\t", udat_.gm_.pkb_[2]));
				}
				else if (udat_.IsNetBattleForceLose())
				{
					cs_MatchResult = "結果(強制敗北)";
				}
				g.DrawString(cs_MatchResult, 120f, (float)ty, 2);
				ty += 17;
				g.DrawString(td1.name_, 60f, (float)ty, 2);
				g.DrawString(td2.name_, 180f, (float)ty, 2);
				ty += 17;
				apdat_.DrawNumImage(g, 30, udat_.gm_.score_[0], 60, ty, 0, 2);
				apdat_.DrawNumImage(g, 30, udat_.gm_.score_[1], 180, ty, 0, 2);
				apdat_.DrawSeb(g, TYPE_MARKET_NOTES, ty, apdat_.resCom_.seb[TYPE_MATCHNEXT], apdat_.resCom_.img[TYPE_YEAR_STUDIO], 15);
				ty2 = TYPE_LUCKYTARGET_GETCHARA;
				int matchPrice = apdat_.frmSoccer_.GetMatchPrice();
				if (wintype == 0)
				{
					SetWinCharaJamp(frame_ - ANIME_MATCH_RESULT[0]);
				}
				if (Jp())
				{
					apdat_.DrawSeb(g, TYPE_ITEMDROP, ty2 - 1, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 7);
					apdat_.DrawSeb(g, 144, ty2 - 1, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 8);
				}
				else
				{
					apdat_.DrawSeb(g, TYPE_ITEMDROP, ty2 - 1, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 7);
				}
				// On a win, once frame_ reaches ANIME_MATCH_RESULT[0], the frame count is capped
				// at 17 by ClampMax before SetWinCharaJamp is called. The prize is then drawn at
				// an offset of WIN_CHA[1].
				if (wintype == 0)
				{
					if (frame_ >= ANIME_MATCH_RESULT[0])
					{
						int count = global::main.AppData.ClampMax(frame_ - ANIME_MATCH_RESULT[0], 17);
						SetWinCharaJamp(count);
						apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, matchPrice, 142, ty2 + WIN_CHA[1], 0, 0, 4);
					}
				}
				else
				{
					// On a loss or draw, the prize slides upward inside a 12px-high clip between
					// ANIME_MATCH_RESULT[0] and [1]. Anything outside that strip is hidden until
					// PopClip.
					g.ClipRect(0f, 98f, 240f, 12f, true);
					int rate_1 = game.GameUtil.RateConvert(frame_, ANIME_MATCH_RESULT[0], ANIME_MATCH_RESULT[1], -12, 0, true);
					apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, matchPrice, 142, ty2 + rate_1, 0, 0, 4);
					g.PopClip();
				}
				// Alternates between 0 and 1 every 5 frames.
				int anime_cnt = (frame_ % 10) / 5;
				int anime_x = 0;
				int anime_y = 0;
				int anime_x2 = 0;
				// Entries 0 to 2 are the user's team and 3 to 5 the opponent's, as k / 3 shows.
				for (int k = 0; k < 6; k++)
				{
					{
						int team_num = k / 3;
						anime_y = 0;
						anime_x2 = 0;
						// Before ANIME_MATCH_RESULT[1], everyone stands still. After it, the team
						// whose index equals wintype gets the jump pose from WIN_CHA. The team
						// equal to 1 - wintype gets pose 13 with its shadow raised 1px. On a draw
						// (wintype 2), neither test matches.
						if (frame_ < ANIME_MATCH_RESULT[1])
						{
							anime_cnt = 0;
							anime_x = 0;
						}
						else if (wintype == team_num)
						{
							SetWinCharaJamp(frame_ - ANIME_MATCH_RESULT[1]);
							anime_x = WIN_CHA[0];
							anime_y = WIN_CHA[1];
							anime_cnt = 0;
						}
						else if (wintype == 1 - team_num)
						{
							anime_cnt = 0;
							anime_x = 13;
							anime_x2 = -1;
						}
						else
						{
							anime_cnt = 0;
							anime_x = 0;
						}
						if (team_num == 0)
						{
							// 味方チーム
							data.PlayerData pd = (data.PlayerData)udat_.matchDispList.ElementAt(k);
							// Allies step 18px to the left per index. Opponents below step 18px to
							// the right from x 162; for example, k = 4 is drawn at 180.
							tx = TYPE_SPONSOR_TOP + (TYPE_MATCHNEXT - k * 18);
							apdat_.DrawSeb(g, tx - 1, 163 + anime_x2, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 4);
							udat_.SetDispPlayerData(anime_x, td1.bodyImg_, pd.GetFaceImg(), anime_cnt, 1);
							udat_.DrawDispPlayer(g, tx, 162 + anime_y);
						}
						else
						{
							// 敵チーム
							apdat_.DrawSeb(g, 162 + (k - 3) * 18, 163 + anime_x2, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 4);
							// Opponent faces come from matchDispListEnemy by the entry's id_ when
							// that list has an entry for this position. Otherwise memberFaceId_[k]
							// is used, with k running from 3 to 5.
							if (udat_.matchDispListEnemy.Size() > 0 && (k - 3) < udat_.matchDispListEnemy.Size())
							{
								friend.ServerPlayerData pd = (friend.ServerPlayerData)udat_.matchDispListEnemy.ElementAt(k - 3);
								udat_.SetDispPlayerData(anime_x, td2.bodyImg_, td2.memberFaceId_[pd.id_], anime_cnt, 2);
							}
							else
							{
								udat_.SetDispPlayerData(anime_x, td2.bodyImg_, td2.memberFaceId_[k], anime_cnt, 2);
							}
							udat_.DrawDispPlayer(g, 162 + (k - 3) * 18, 162 + anime_y);
						}
					}
				}
				ty = 179;
				int judgetype = udat_.GetMatchInfoJoin();
				// judgetype 0 (the league case) shows the league rank, element 7 of each
				// GetLeagueData result, for team 0 and for the next opponent. That opponent is
				// found through the index GetNextBattleLeagueIndex returns for league_setu_.
				if (judgetype == 0)
				{
					int[] st1 = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
					int[] st2 = udat_.GetLeagueData(0);
					int[] st3 = udat_.GetLeagueData(ld.matchEnemy_[st1[0]]);
					// If either rank record is null, the method returns here. The audience counts,
					// the result message and the touch registration are then not drawn for this
					// frame.
					if (st2 == null || st3 == null)
					{
						return;
					}
					ty2 = 174;
					tx2 = 4;
					if (Jp())
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString("ﾘｰｸﾞ", tx2 + 14, ty2 + 5);
						apdat_.DrawNumImage(g, 30, st2[7], tx2 + TYPE_TRAINING_INIT, ty2 + 5, 0, 4);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
						g.DrawString("位", tx2 + 90, ty2 + 5);
						tx2s = TYPE_ANNOUNCE_NETBATTLE_GETCOIN;
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString("ﾘｰｸﾞ", tx2s + 14, ty2 + 5);
						apdat_.DrawNumImage(g, 30, st3[7], tx2s + TYPE_TRAINING_INIT, ty2 + 5, 0, 4);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
						g.DrawString("位", tx2s + 90, ty2 + 5);
					}
					else
					{
						PushFontSize(g, 10);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString("ﾘｰｸﾞ", tx2 + 14 - 7 + 5, ty2 + 5 + 1);
						BackFontSize(g);
						apdat_.DrawNumImage(g, 30, st2[7], tx2 + TYPE_TRAINING_INIT - 8, ty2 + 5, 0, 4);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
						PushFontSize(g, 9);
						g.DrawString("位", tx2 + 90 - 8, ty2 + 5 + 2);
						BackFontSize(g);
						tx2s = TYPE_ANNOUNCE_NETBATTLE_GETCOIN;
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
						PushFontSize(g, 10);
						g.DrawString("ﾘｰｸﾞ", tx2s + 14 - 7 + 5, ty2 + 5 + 1);
						BackFontSize(g);
						apdat_.DrawNumImage(g, 30, st3[7], tx2s + TYPE_TRAINING_INIT - 8, ty2 + 5, 0, 4);
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
						PushFontSize(g, 9);
						g.DrawString("位", tx2s + 90 - 8, ty2 + 5 + 2);
						BackFontSize(g);
					}
				}
				else
				{
					int valuereal = value1_;
					// Outside the league, the team rating counts from value1_ to value2_ between
					// ANIME_MATCH_RESULT[4] and [5].
					valuereal = game.GameUtil.RateConvert(frame_, ANIME_MATCH_RESULT[4], ANIME_MATCH_RESULT[5], value1_, value2_, true);
					ty2 = 174;
					tx2 = 4;
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					if (Jp())
					{
						g.DrawString("ﾁｰﾑ評価", tx2 + 14, ty2 + 5);
						apdat_.DrawNumImage(g, 30, valuereal, tx2 + TYPE_TRAINING_INIT + 8, ty2 + 5, 0, 4);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString("ﾁｰﾑ評価", tx2 + 14, ty2 + 5 + 1);
						BackFontSize(g);
						apdat_.DrawNumImage(g, 30, valuereal, tx2 + TYPE_TRAINING_INIT + 8, ty2 + 5, 0, 4);
					}
					// A nonzero change value3_ pops out after ANIME_MATCH_RESULT[2]. Its x follows
					// a parabola over the time range whose height grows 8px per GetFig of the
					// absolute value, and elapsed time is capped at half the range. Positive
					// values are drawn as plus in TYPE_TEAM_INFO colour; zero or negative ones as
					// minus in colour 91.
					if (frame_ >= ANIME_MATCH_RESULT[2] && value3_ != 0)
					{
						int timerange = ANIME_MATCH_RESULT[3] - ANIME_MATCH_RESULT[2];
						int time = global::main.AppData.ClampMax(frame_ - ANIME_MATCH_RESULT[2], timerange / 2);
						int time_x = (int)game.GameUtil.GetParabolaValue((float)(2 + global::main.AppData.GetFig(global::java.lang.JMath.Abs(value3_)) * 8), timerange, time, true);
						int time_col = value3_ <= 0 ? 91 : TYPE_TEAM_INFO;
						if (value3_ > 0)
						{
							apdat_.Draw_plusValue(g, tx2 + TYPE_TRAINING_INIT + 8 + 12 + time_x, ty2 + 5 + 1, value3_, time_col, 4);
						}
						else
						{
							apdat_.Draw_minusValue(g, tx2 + TYPE_TRAINING_INIT + 8 + 12 + time_x, ty2 + 5 + 1, -value3_, time_col, 4);
						}
					}
					// The opponent's rating is drawn as its static warPotential_, with no
					// animation.
					tx2 = TYPE_UnityShow;
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					if (Jp())
					{
						g.DrawString("ﾁｰﾑ評価", tx2 + 7, ty2 + 5);
						apdat_.DrawNumImage(g, 30, td2.warPotential_, tx2 + TYPE_TENANT_INITBUILD, ty2 + 5, 0, 4);
					}
					else
					{
						PushFontSize(g, 10);
						g.DrawString("ﾁｰﾑ評価", tx2 + 7, ty2 + 5 + 1);
						BackFontSize(g);
						apdat_.DrawNumImage(g, 30, td2.warPotential_, tx2 + TYPE_TENANT_INITBUILD + 8, ty2 + 5, 0, 4);
					}
				}
				// Audience counts for both sides. For En(), the number is shifted 6px right; the
				// other non-Japanese languages keep the Japanese x.
				ty = 196;
				tx = TYPE_YEAR_SUPERVISOR;
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				if (Jp())
				{
					g.DrawString("観客", tx - 90, ty);
					apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, udat_.gm_.customerNum[0], tx - 12 - 2, ty + 1, 0, 0, 4);
				}
				else
				{
					PushFontSize(g, 10);
					g.DrawString("観客", tx - 90 + 2, ty + 1);
					BackFontSize(g);
					if (En())
					{
						apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, udat_.gm_.customerNum[0], tx - 12 - 2 + 6, ty + 1, 0, 0, 4);
					}
					else
					{
						apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, udat_.gm_.customerNum[0], tx - 12 - 2, ty + 1, 0, 0, 4);
					}
				}
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
				g.DrawString("人", tx - 6, ty);
				tx = 224;
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				if (Jp())
				{
					g.DrawString("観客", tx - 90, ty);
					apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, udat_.gm_.customerNum[1], tx - 12 - 2, ty + 1, 0, 0, 4);
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
					g.DrawString("人", tx - 12, ty);
				}
				else
				{
					PushFontSize(g, 10);
					g.DrawString("観客", tx - 90 + 2, ty + 1);
					if (En())
					{
						apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, udat_.gm_.customerNum[1], tx - 12 - 2 + 6, ty + 1, 0, 0, 4);
					}
					else
					{
						apdat_.DrawNumImageComma(g, TYPE_MATCHNEXT, udat_.gm_.customerNum[1], tx - 12 - 2, ty + 1, 0, 0, 4);
					}
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
					g.DrawString("人", tx - 6, ty);
					BackFontSize(g);
				}
				ty2 = 206;
				g.DrawImage(apdat_.resCom_.img[172], 21f, (float)ty2, 0, 0, 16, 21);
				// The closing message waits for ANIME_MATCH_RESULT[1], the same moment the player
				// poses change.
				if (frame_ >= ANIME_MATCH_RESULT[1])
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					if (wintype == 0)
					{
						g.DrawString2("我々の勝利です!!", 120f, (float)(ty2 + 7), 2);
					}
					else if (wintype == 1)
					{
						g.DrawString2("惜しくも負けてしまいました", 120f, (float)(ty2 + 7), 2);
					}
					else
					{
						g.DrawString2("引き分けでした", 120f, (float)(ty2 + 7), 2);
					}
				}
				surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			}
			else if (type_ == TYPE_MATCH_VICTORY)
			{
				// Victory celebration drawn across the whole game area. The origin is reset, and
				// width and height are taken from GameView.
				g.SetOrigin(0, 0);
				surface.GameView gv = surface.GameView.GetInstance();
				int w = gv.GetGameWidth();
				int h = gv.GetGameHeight();
				// time is derived from frame_ over 0 to VICTORY_ANIME_TIME[0], with bounds
				// VICTORY_ANIME_TIME[0] * 3 and 0. It is added to nearly every y below, so the
				// whole scene slides together.
				int time = game.GameUtil.RateConvert(frame_, 0, VICTORY_ANIME_TIME[0], VICTORY_ANIME_TIME[0] * 3, 0, true);
				// value1_ selects the colour set and the ground image. Types 0, 1 and 2 each set
				// img2 and its y; any other value leaves both at 0.
				int type_1 = value1_;
				g.SetColor(Graphics.GetColorOfRGB(VICTORY_BACK_COLOR_RECT[type_1][0], VICTORY_BACK_COLOR_RECT[type_1][1], VICTORY_BACK_COLOR_RECT[type_1][2]));
				g.FillRect(0f, 0f, w, h);
				int[][] gdata = VICTORY_BACK_COLOR[type_1];
				int img2 = 0;
				int img2_y = 0;
				if (type_1 == 0)
				{
					img2 = 235;
					img2_y = h - TYPE_TENANT_INITBUILD - 30;
				}
				else if (type_1 == 1)
				{
					img2 = 236;
					img2_y = h - TYPE_SHOPPING_ITEMSELECT - 30;
				}
				else if (type_1 == 2)
				{
					img2 = 237;
					img2_y = h - 143 - 30;
				}
				int img2h = 0;
				int img2w = 0;
				int x2 = 0;
				int y2 = 0;
				Draw_gradationBack(g, 0, 0 + w, 0 + time, h - TYPE_WORLDMAP + time, gdata[0][0], gdata[1][0], gdata[2][0], gdata[0][1], gdata[1][1], gdata[2][1]);
				{
					// Tiles the ground image across the width in strips no wider than 60px. x2
					// grows by each strip width until it reaches w.
					for (x2 = 0; ; )
					{
						img2w = global::main.AppData.Clamp(w - x2, 1, 60);
						bririlin.unity.ui.Image img = apdat_.resCom_.img[img2];
						g.DrawImage(img, x2, img2_y + time, 0, 0, img2w, img.GetHeight());
						x2 += img2w;
						if (!(x2 < w))
						{
							break;
						}
					}
				}
				{
					// Fills the space below the ground image to the bottom of the screen. Its
					// bottom 5-pixel band is repeated downward in each column, up to 5px at a
					// time.
					for (x2 = 0; ; )
					{
						img2w = global::main.AppData.Clamp(w - x2, 1, 60);
						bririlin.unity.ui.Image img = apdat_.resCom_.img[img2];
						int img_y2 = img2_y + time + img.GetHeight();
						{
							for (y2 = img_y2; ; )
							{
								img2h = global::main.AppData.Clamp(h - y2, 1, 5);
								g.DrawImage(img, x2, y2, 0, img.GetHeight() - 5, img2w, img2h);
								y2 += img2h;
								if (!(y2 < h))
								{
									break;
								}
							}
						}
						x2 += img2w;
						if (!(x2 < w))
						{
							break;
						}
					}
				}
				g.DrawImage(apdat_.resCom_.img[268], w / 2 - TYPE_REVIEW - 40, h - TYPE_SPONSOR_TOP + time);
				g.DrawImage(apdat_.resCom_.img[268], w / 2 + TYPE_REVIEW - 40, h - TYPE_SPONSOR_TOP + time);
				g.DrawImage(apdat_.resCom_.img[267], w / 2 - TYPE_LUCKYTARGET, h - 31 + time);
				int px = w / 2 - TYPE_REVIEW;
				int py = h - 240;
				int y3 = 0;
				int animetype = 0;
				int cx = 0;
				// Players are drawn in the order listed in zsort_mhobj, so later entries overlap
				// earlier ones. Each idx selects a position from w_vic_pos and a record from
				// w_vic_data: element 0 is the player uid and element 1 the jump phase offset.
				for (int k = 0; k < zsort_mhobj.Length; k++)
				{
					{
						int idx = zsort_mhobj[k][0];
						tx = (int)w_vic_pos[idx].x_ + px;
						ty = (int)w_vic_pos[idx].z_ + time + py;
						y3 = ty;
						animetype = 0;
						cx = 19;
						if (frame_ >= VICTORY_ANIME_TIME[2])
						{
							int cnt_1 = frame_ - VICTORY_ANIME_TIME[2];
							// Each player repeats a 24-frame cycle shifted by its offset; the
							// first 5 frames of the cycle are spent on the ground. For example,
							// cnt_1 40 with offset 3 gives 37 % 24 = 13, minus 5 = 8, so the
							// player is 8 frames into a jump. Negative remainders also stay
							// grounded.
							int wc = (cnt_1 - w_vic_data[idx][1]) % 24;
							wc -= 5;
							if (wc >= 0)
							{
								float v = game.GameUtil.SetVStop(-6f, 7);
								float a = game.GameUtil.SetAStop(-6f, 7);
								// Height follows constant velocity v plus accumulated acceleration
								// a. y3 is clamped so it never drops below the ground line ty, and
								// animetype 1 is used while the player is airborne.
								y3 = (int)(ty + v * wc + a * wc * (wc + 1) / 2f);
								if (y3 > ty)
								{
									y3 = ty;
								}
								if (y3 < ty)
								{
									animetype = 1;
								}
								else
								{
									animetype = 0;
								}
							}
						}
						apdat_.DrawSeb(g, tx, ty, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 4);
						data.PlayerData pd = game.UserData.GetPlayerDataFromUid(w_vic_data[idx][0]);
						udat_.SetDispPlayerData(cx, udat_.selectUniform_, pd.GetFaceImg(), animetype, 1);
						udat_.DrawDispPlayer(g, tx, y3);
					}
				}
				// The trophy comes from the selected league when judgetype is 0, or from the
				// selected quest match when it is 1; for any other value it stays 0.
				int trophy = 0;
				int judgetype = udat_.GetMatchInfoJoin();
				if (judgetype == 0)
				{
					// リーグ戦
					data.LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
					trophy = ld.victoryTrophy_;
				}
				else if (judgetype == 1)
				{
					// ドラフト杯
					data.QuestMatchData qmd = apdat_.qmData_[udat_.selectQmId_];
					trophy = qmd.victoryTrophy_;
				}
				ty = h - 31 + time;
				apdat_.DrawSeb(g, w / 2, ty, apdat_.resCom_.seb[TYPE_LUCKYTARGET], apdat_.resCom_.img[TYPE_LUCKYTARGET_TRIAL], trophy);
				if (frame_ >= VICTORY_ANIME_TIME[2])
				{
					tx = 0;
					ty = 0;
					// Flag frames alternate between 0 and 1 every 10 frames. Type 2 keeps
					// TYPE_FADE_OUT2 as the image; the other types use image 241.
					int frame2 = (frame_ % 20) / 10;
					int flaggirl_img = TYPE_FADE_OUT2;
					if (type_1 != 2)
					{
						flaggirl_img = 241;
					}
					int sx2 = 0;
					int sxw = w;
					{
						// Moves across the width in steps of sxlen, drawing three flag rows 40px
						// apart at each step.
						for (sx2 = 0; ; )
						{
							int sxlen = global::main.AppData.Clamp(sxw - sx2, 1, TYPE_TICKET_PRICE);
							{
								for (int i = 0; i < 3; i++)
								{
									tx2 = sx2;
									ty2 = ty + time + 40 * i;
									apdat_.DrawSeb(g, tx2, ty2, apdat_.resCom_.seb[73], apdat_.resCom_.img[flaggirl_img], frame2);
								}
							}
							sx2 += sxlen;
							if (!(sx2 < sxw))
							{
								break;
							}
						}
					}
				}
				if (frame_ >= VICTORY_ANIME_TIME[2])
				{
					// Builds pairs of firework index and remaining count from fw_cnt. The exchange
					// sort then orders them by count, largest first.
					for (int k = 0; k < fw_zsort.Length; k++)
					{
						fw_zsort[k][0] = k;
						fw_zsort[k][1] = fw_cnt[k];
					}
					int ii = 0;
					int jj = 0;
					int mm = 0;
					for (ii = 0; ii < fw_zsort.Length - 1; ii++)
					{
						for (jj = fw_zsort.Length - 1; jj > ii; jj--)
						{
							if (fw_zsort[ii][1] < fw_zsort[jj][1])
							{
								mm = fw_zsort[jj][1];
								fw_zsort[jj][1] = fw_zsort[ii][1];
								fw_zsort[ii][1] = mm;
								mm = fw_zsort[jj][0];
								fw_zsort[jj][0] = fw_zsort[ii][0];
								fw_zsort[ii][0] = mm;
							}
						}
					}
					int px2 = w / 2 - TYPE_REVIEW;
					// Fireworks are drawn in render mode 1; mode 0 is restored after the loop.
					g.SetRenderMode(1, 255, 255);
					for (int k = 0; k < fw_zsort.Length; k++)
					{
						// Fireworks whose count is 0 are skipped. For the rest, the elapsed time
						// FW_ANIME[3] - fw_cnt is compared against the FW_ANIME thresholds to
						// choose one of four frames.
						if (fw_zsort[k][1] == 0)
						{
							continue;
						}
						int idx = fw_zsort[k][0];
						int time2 = FW_ANIME[3] - fw_cnt[idx];
						int t = 0;
						if (time2 < FW_ANIME[0])
						{
							t = 0;
						}
						else if (time2 < FW_ANIME[1])
						{
							t = 1;
						}
						else if (time2 < FW_ANIME[2])
						{
							t = 2;
						}
						else
						{
							t = 3;
						}
						apdat_.DrawSeb(g, fw_pos[idx][0] + px2, fw_pos[idx][1] + time, apdat_.resCom_.seb[TYPE_TENANT_VAC], apdat_.resCom_.img[TYPE_FADE_IN], t);
					}
					g.SetRenderMode(0, 255, 0);
				}
				// After VICTORY_ANIME_TIME[1], a banner is drawn with the name of team 0 and a
				// title image. For non-Japanese text the image is centred using its own width.
				// Below them comes the league or quest-match name, chosen by judgetype2.
				if (frame_ >= VICTORY_ANIME_TIME[1])
				{
					g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_INIT], w / 2 - TYPE_EVENT_REPRESENTAION_PLAYER, TYPE_TENANT_STRENGTH + time);
					data.TeamData td = apdat_.tData_[0];
					g.SetColor(SC_WINDOW_WHITE);
					g.DrawString(td.name_, w / 2, TYPE_TENANT_INITBUILD + time, 2);
					if (Jp())
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_INFO_ITEMALL], w / 2 - TYPE_SPONSOR_CONTRACT, 17 + time);
					}
					else
					{
						g.DrawImage(apdat_.resCom_.img[TYPE_INFO_ITEMALL], w / 2 - apdat_.resCom_.img[TYPE_INFO_ITEMALL].GetWidth() / 2, 17 + time - 13 + 3);
					}
					ty = h - 25;
					g.SetColor(SC_WINDOW_BLACK);
					int judgetype2 = udat_.GetMatchInfoJoin();
					if (judgetype2 == 0)
					{
						data.LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
						g.DrawString(ld.name_, w / 2, ty, 2);
					}
					else if (judgetype2 == 1)
					{
						data.QuestMatchData qmd = apdat_.qmData_[udat_.selectQmId_];
						g.DrawString(qmd.name_, w / 2, ty, 2);
					}
				}
				surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			}
			else
			{
				// Every other type_ is drawn by _draw2_1.
				_draw2_1(g);
			}
		}
	}
}
