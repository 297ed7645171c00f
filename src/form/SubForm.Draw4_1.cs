/*
 * Draws four kinds of sub-window for SubForm, chosen by type_, and hands every other type on to
 * _draw4_2. The tenant-build event animates a 2x2 map-chip preview with a text reveal driven by
 * frame_. The team-info window has four pages chosen by page_: a summary, monthly or yearly income
 * and expense, and a scrolling list of match results. The ticket-price window shows the current
 * price and registers up and down touch buttons bounded by a rank-based maximum. The fade type
 * covers the screen with one of three tile patterns that grow over frame_.
 */
using System;

using game;

using main;

using form;

using surface;

using data;

using bririlin.unity.ui;

using bririlin.unity;

using bririlin.unity.surface;

using java.lang;

using java.util;
using GameView = surface.GameView;

namespace form
{
	public partial class SubForm : MyFormBase , JRunnable
	{
		/// <summary>
		/// Renders one frame of the current sub-window; it reads shared state (type_, page_,
		/// frame_, scrollValue_, select_, value1_, udat_, apdat_) and registers touch areas through
		/// GameView as it draws, so it is expected to run once per frame.
		/// </summary>
		private void _draw4_1(Graphics g)
		{
			int baseX = 0;
			int baseY = 0;
			int drawX = 0;
			int drawY = 0;
			// The font is only used by the ticket-price branch, to measure the width of the price
			// digits.
			Font font = g.GetFont(null);
			if (type_==TYPE_TENANT_INITBUILD)
			{
				apdat_.DrawWindow(g,230,176,0,"イベント");
				apdat_.DrawBox(g,12,136,227,205);
				TenantData tenant = tenantData_;
				baseY = TYPE_TRADE_CHECK;
				g.DrawImage(apdat_.resEvent_.img[11],30,baseY);
				baseX = TYPE_SUPERVISOR_DATA;
				baseY = TYPE_TRADE_SUCCESS;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(181,219,166));
				g.DrawRect(baseX,baseY,121,75);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(219,249,207));
				g.FillRect(baseX + 1,baseY + 1,120,74);
				// The clip keeps the chip preview inside the framed box; it is popped after the
				// chip loop.
				g.ClipRect(baseX,baseY,122,76,true);
				baseX += 31;
				baseY += 16;
				for(int chipIndex=0;chipIndex < 4;chipIndex++)
				{
					// Places the four chips as an isometric diamond: index 0 at (0,0), 1 at
					// (-30,+15), 2 at (+30,+15) and 3 at (0,+30), using i/2 and i%2 as the two
					// grid axes.
					drawX = baseX + chipIndex / 2 * 30 - chipIndex % 2 * 30;
					drawY = baseY + chipIndex / 2 * 15 + chipIndex % 2 * 15;
					MapchipMain chip = null;
					if (tenant!=null)
					{
						// With a tenant the chip ids come from its img_ array; without one, four
						// consecutive ids starting at the vacant-lot chip are used.
						chip = apdat_.mapchipMain_[tenant.img_[chipIndex]];
					}
					else
					{
						chip = apdat_.mapchipMain_[MapMain.mapchip_vacant.id_ + chipIndex];
					}
					apdat_.DrawSeb(g,drawX,drawY,apdat_.resMapChipMain_.seb[chip.seb_],apdat_.resMapChipMain_.img[chip.img_],0);
				}
				g.PopClip();
				int charaFrame = 0;
				// The characters' animation counter stays at 0 until frame_ reaches
				// TYPE_TRAINING_EF3 and counts up from there.
				if (frame_ >= TYPE_TRAINING_EF3)
				{
					charaFrame = frame_ - TYPE_TRAINING_EF3;
				}
				Draw_miniPresidentAndHisho(g,TYPE_SPONSOR2,194,141,charaFrame,1,2,1);
				baseY = 159;
				// RateConvert is given the frame_ window 5 to 60 and the output range 0 to
				// TYPE_SPONSOR_CONTRACT; its result is used as the height of the clip below, so
				// the two text lines are shown only inside that band.
				int revealHeight = GameUtil.RateConvert(frame_,5,60,0,TYPE_SPONSOR_CONTRACT,true);
				g.ClipRect(0,baseY,240,revealHeight,true);
				drawY = MOVETOBUS_END;
				g.SetColor(SC_WINDOW_BLUE);
				// Japanese and other languages use different string keys for the first line, both
				// filled with save_.strs[0].
				if (Jp())
				{
					g.DrawString(LT("<0>に",apdat_.save_.strs[0]),120,drawY,2);
				}
				else
				{
					g.DrawString(LT("<0>に2",apdat_.save_.strs[0]),120,drawY,2);
				}
				drawY = DEF_WSIZE_H4;
				g.DrawString(LT("初の<0>が誕生",tenant.name_),120,drawY,2);
				g.PopClip();
				// The bottom cursor appears only after frame 60, and its own animation counter
				// starts at 0 at that point.
				if (frame_ >= 60)
				{
					Draw_btmCursor(g,213,DEF_WSIZE_H1,frame_ - 60);
				}
				g.PopClip();
				// Each branch registers this touch entry after drawing.
				GameView.AddTouch(2,TouchOption.Create(2));
			}
			else
				if (type_==TYPE_TEAM_INFO)
				{
					TeamData team = apdat_.tData_[0];
					string title = string.Empty;
					// The window has four pages (0 to 3), shown as page_+1 out of 4 in the title.
					if (page_==0)
					{
						// The values are joined with tab characters, one value for each numbered
						// placeholder in the LT text; the year shown is ints[1]+1, so the stored
						// year counts from zero.
						title = LT("<0>年目 <1> <2>/4",string.Concat(new object[]{apdat_.save_.ints[1] + 1,"\t",team.name_,"\t",page_ + 1}));
					}
					else
						if (page_==1 || page_==2)
						{
							title = string.Concat(new object[]{LT("収支情報")," ",page_ + 1,"/4"});
						}
						else
						{
							title = string.Concat(new object[]{LT("試合結果")," ",page_ + 1,"/4"});
						}
					apdat_.DrawWindow(g,DEF_WSIZE_W4,DEF_WSIZE_H4,0,title);
					apdat_.DrawBox(g,13,TYPE_TRADE_CHECK,228,194);
					Draw_titleBarArrow(g,DEF_WSIZE_W4,DEF_WSIZE_H4);
					if (page_==0)
					{
						drawX = 9;
						drawY = 60;
						g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_COMBI_ALL],drawX,drawY);
						// The rank index counts from zero and is drawn as rankIndex+1.
						int rankIndex = udat_.GetRankIndex();
						if (Jp())
						{
							apdat_.DrawNumImage(g,TYPE_MATCHNEXT,(rankIndex + 1),drawX + 16,drawY,0,1);
						}
						else
						{
							apdat_.DrawNumImage(g,TYPE_MATCHNEXT,(rankIndex + 1),drawX + 16 + 3,drawY,0,1);
						}
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString(udat_.GetTeamRankName(rankIndex),(drawX + TYPE_MEMBER_EXPLAIN_P),drawY,1);
						}
						else
						{
							// Outside Japanese, labels are drawn in a smaller font; each
							// PushFontSize is paired with a BackFontSize before the next text, and
							// most of these branches also move the text down by one pixel.
							PushFontSize(g,11);
							g.DrawString(udat_.GetTeamRankName(rankIndex),(drawX + TYPE_MEMBER_EXPLAIN_P + 6),drawY,1);
							BackFontSize(g);
						}
						// save_.ints[11] is split with /60 and %60, so 135 gives 2 and 15; the
						// larger unit is left out when it is zero.
						int playHours = apdat_.save_.ints[11] / 60;
						int playMinutes = apdat_.save_.ints[11] % 60;
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString("ﾌﾟﾚｲ",127,drawY);
							string playTime = string.Empty;
							if (playHours > 0)
							{
								playTime += LT("",playHours);
							}
							playTime += LT("",playMinutes);
							g.DrawString(playTime,229,drawY,4);
						}
						else
						{
							PushFontSize(g,11);
							g.DrawString("ﾌﾟﾚｲ",127,drawY);
							string playTimeText = string.Empty;
							if (playHours > 0)
							{
								playTimeText += LT("",playHours);
							}
							playTimeText += LT("",playMinutes);
							g.DrawString(playTimeText,229,drawY,4);
							BackFontSize(g);
						}
						SupervisorData supervisor = apdat_.svisorData_[udat_.selectSupervisorId_];
						drawX = 11;
						drawY = TYPE_TEAM_INFO;
						g.SetColor(SC_WINDOW_BLUE);
						if (Jp())
						{
							g.DrawString(LT("監督"),(drawX + 7),(drawY + 5));
							g.DrawString(LT("選手"),(drawX + 7),(drawY + 5 + 20));
						}
						else
						{
							PushFontSize(g,10);
							g.DrawString(LT("監督"),(drawX + 7),(drawY + 5 + 1));
							g.DrawString(LT("選手"),(drawX + 7),(drawY + 5 + 20 + 1));
							BackFontSize(g);
						}
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString(supervisor.name_ + supervisor.name2_,(drawX + TYPE_WORLDMAP_WINBONUS),(drawY + 5),4);
						}
						else
						{
							PushFontSize(g,10);
							g.DrawString(LT(supervisor.name_) + " " + LT(supervisor.name2_),(drawX + TYPE_WORLDMAP_WINBONUS),(drawY + 5 + 1),4);
							BackFontSize(g);
						}
						// The member count is the size of memberPDataist_.
						apdat_.DrawNumImage(g,TYPE_MATCHNEXT,udat_.memberPDataist_.Size(),(drawX + TYPE_WORLDMAP - 12 - 2),(drawY + 5 + 20),0,4);
						g.DrawString("人",(drawX + TYPE_WORLDMAP_WINBONUS),(drawY + 5 + 20),4);
						if (Jp())
						{
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString("ﾘｰｸﾞ優勝",(drawX + TYPE_LINEUP),(drawY + 5));
							g.DrawString("ﾄｰﾅﾒﾝﾄ優勝",(drawX + TYPE_LINEUP),(drawY + 5 + 20));
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(LT("<0>回",udat_.victoryNum_[0]),(drawX + 214),(drawY + 5),4);
							g.DrawString(LT("<0>回",udat_.victoryNum_[1]),(drawX + 214),(drawY + 5 + 20),4);
						}
						else
						{
							g.SetColor(SC_WINDOW_BLUE);
							PushFontSize(g,10);
							g.DrawString("ﾘｰｸﾞ優勝",(drawX + TYPE_LINEUP),(drawY + 5 + 1));
							BackFontSize(g);
							PushFontSize(g,9);
							g.DrawString("ﾄｰﾅﾒﾝﾄ優勝",(drawX + TYPE_LINEUP),(drawY + 5 + 20 + 1));
							BackFontSize(g);
							PushFontSize(g,10);
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(LT("<0>回",udat_.victoryNum_[0]),(drawX + 214),(drawY + 5 + 1),4);
							g.DrawString(LT("<0>回",udat_.victoryNum_[1]),(drawX + 214),(drawY + 5 + 20 + 1),4);
							BackFontSize(g);
						}
						baseX = 15;
						baseY = TYPE_ANNOUNCE_NETBATTLE;
						// A panel is filled first; the graph frame, its background and the gauge
						// strip are drawn on top of it.
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(198,211,TYPE_EVENT_REPRESENTAION_PLAYER));
						g.FillRect(baseX,baseY,211,60);
						int graphX = baseX;
						int graphY = baseY;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(198,211,TYPE_EVENT_REPRESENTAION_PLAYER));
						g.DrawRect(graphX,graphY,89,59);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(246,249,187));
						g.FillRect(graphX + 1,graphY + 1,88,49);
						drawX = graphX + TYPE_FAN_BONUS_FANNUM;
						drawY = graphY + 27;
						// The graph is drawn from playerParam1 and playerParam2, and then an icon
						// is placed at each offset in UserData.GRAPH_POS.
						udat_.DrawGraph_menuElement(g,drawX,drawY,udat_.playerParam1,udat_.playerParam2,TYPE_WORLDMAP,1);
						for(int posIndex=0;posIndex < UserData.GRAPH_POS.Length;posIndex++)
						{
							// Each icon uses the next sprite frame, and the last position wraps to
							// frame 0; with five positions the frames would be 1,2,3,4,0.
							apdat_.DrawSeb(g,drawX + UserData.GRAPH_POS[posIndex][0],drawY + UserData.GRAPH_POS[posIndex][1],apdat_.resCom_.seb[TYPE_TENANT_INFO],apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN],(posIndex + 1) % UserData.GRAPH_POS.Length);
						}
						// The gauge strip is clipped to the inside of the graph panel; the clip is
						// popped once the gauge and its marker are drawn.
						g.ClipRect(baseX + 1,baseY + 1,88,58,true);
						drawX = graphX + 1;
						drawY = graphY + 50;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(ANIME_Y,224,206));
						g.FillRect(drawX - 1,drawY,90,10);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_SPONSOR_MAIN_TOP,TYPE_TENANT_LVUP,TYPE_EDITFORMATION_PRINT));
						g.FillRect(drawX + 30,drawY + 1,58,8);
						// The gauge fill width comes from the last element of playerParam2,
						// converted from the range 0 to 1000.
						int gageWidth = GameUtil.RateConvert(udat_.playerParam2[udat_.playerParam2.Length - 1],0,1000,0,TYPE_TRAINING_COMBI_DIC_FROMINFO,true);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(239,250,0));
						g.FillRect(drawX + 31,drawY + 2,gageWidth,6);
						int lastParam = udat_.playerParam2.Length - 1;
						// The marker uses the sprite frame equal to the last index of
						// playerParam2; sprite[4] halved is subtracted so the sprite sits centred
						// on x+21.
						int[] sprite = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(lastParam,0);
						apdat_.DrawSeb(g,drawX + 21 - sprite[4] / 2,drawY - 2,apdat_.resCom_.seb[TYPE_TENANT_INFO],apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN],lastParam);
						g.PopClip();
						baseX = 110;
						baseY = Type_MailContent;
						// Rows 0, 1 and 2 map to element -1, 0 and 1 (element = row-1); element -1
						// is the team rating taken from tData_[0].warPotential_, and the others
						// are fan values from FanActData.
						for(int row=0;row < 3;row++)
						{
							int element = 0;
							if (row==0)
							{
								element = -1;
							}
							else
								if (row==1)
								{
									element = 0;
								}
								else
								{
									element = 1;
								}
							drawX = baseX;
							drawY = baseY + 17 * row;
							g.SetColor(SC_WINDOW_BLUE);
							if (Jp())
							{
								if (element==- 1)
								{
									g.DrawString("ﾁｰﾑ評価",drawX,drawY);
								}
								else
								{
									g.DrawString(FanActData.element_name[element],drawX,drawY);
								}
							}
							else
							{
								PushFontSize(g,10);
								if (element==- 1)
								{
									g.DrawString("ﾁｰﾑ評価",drawX,drawY + 1);
								}
								else
								{
									g.DrawString(FanActData.element_name[element],drawX,drawY + 1);
								}
								BackFontSize(g);
							}
							int value = 0;
							if (element==- 1)
							{
								value = apdat_.tData_[0].warPotential_;
							}
							else
							{
								int fanEva = FanActData.GetFanEva(element);
								value = FanActData.GetFanDispParam(fanEva,element);
							}
							// Each row draws its number differently: the team rating uses number
							// style 30, element 0 adds a unit character in Japanese, and element 1
							// uses Draw_asistGageNum.
							if (element==- 1)
							{
								if (Jp())
								{
									apdat_.DrawNumImageComma(g,30,value,drawX + TYPE_WORLDMAP_WINBONUS,drawY,0,0,4);
								}
								else
								{
									apdat_.DrawNumImageComma(g,30,value,drawX + TYPE_WORLDMAP_WINBONUS + 12,drawY,0,0,4);
								}
							}
							else
								if (element==0)
								{
									if (Jp())
									{
										apdat_.DrawNumImageComma(g,TYPE_MATCHNEXT,value,drawX + TYPE_WORLDMAP_WINBONUS,drawY + 1,0,0,4);
										g.SetColor(SC_WINDOW_BLACK);
										g.DrawString("人",(drawX + TYPE_WORLDMAP_WINBONUS + 2),drawY,1);
									}
									else
									{
										apdat_.DrawNumImageComma(g,TYPE_MATCHNEXT,value,drawX + TYPE_WORLDMAP_WINBONUS + 12,drawY + 1,0,0,4);
									}
								}
								else
									if (element==1)
									{
										Draw_asistGageNum(g,drawX + 60,drawY);
									}
						}
						baseX = 20;
						baseY = 186;
						g.SetColor(SC_WINDOW_BLUE);
						if (Jp())
						{
							g.DrawString(LT("ｽﾎﾟﾝｻｰ"),baseX,baseY);
						}
						else
						{
							PushFontSize(g,10);
							g.DrawString(LT("ｽﾎﾟﾝｻｰ"),baseX,baseY + 1);
							BackFontSize(g);
						}
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LT("",sponsor_num_),(baseX + TYPE_TRADE_SUCCESS),baseY);
						baseX = 110;
						g.SetColor(SC_WINDOW_BLUE);
						if (Jp())
						{
							g.DrawString("試合ﾎﾞｰﾅｽ",baseX,baseY);
						}
						else
						{
							PushFontSize(g,10);
							g.DrawString("試合ﾎﾞｰﾅｽ",baseX,baseY + 1);
							BackFontSize(g);
						}
						// Only the Japanese layout draws the number and a separate sprite; other
						// languages pass the income to Draw_money.
						if (Jp())
						{
							apdat_.DrawNumImageComma(g,TYPE_MATCHNEXT,sponsor_income_,baseX + TYPE_YEAR_WORLDMVP,baseY + 1,0,0,4);
							apdat_.DrawSeb(g,baseX + TYPE_YEAR_BEST_ELEVEN,baseY + 1,apdat_.resCom_.seb[TYPE_MATCHNEXT],apdat_.resCom_.img[TYPE_YEAR_STUDIO],17);
						}
						else
						{
							apdat_.Draw_money(g,baseX + TYPE_CHANGE_GAMEFORM_FROMWORLDMAP,baseY + 1,sponsor_income_,TYPE_MATCHNEXT,4);
						}
						baseY = 208;
						// The total is the sum of all three counters. The later slots of the
						// result text take matchResult_[0], then [2], then [1], so the stored
						// order differs from the displayed order.
						int totalMatches = udat_.matchResult_[0] + udat_.matchResult_[1] + udat_.matchResult_[2];
						g.SetColor(SC_WINDOW_BLACK);
						string resultText = LT("<0>戦  <1>勝  <2>敗  <3>分",string.Concat(new object[]{totalMatches,"\t",udat_.matchResult_[0],"\t",udat_.matchResult_[2],"\t",udat_.matchResult_[1]}));
						if (Jp())
						{
							g.DrawString(resultText,120,baseY,2);
						}
						else
						{
							PushFontSize(g,10);
							g.DrawString(resultText,120,baseY + 1,2);
							BackFontSize(g);
						}
					}
					else
						if (page_==1 || page_==2)
						{
							baseY = TYPE_SUPERVISOR_YEAREND;
							g.SetColor(SC_WINDOW_BLACK);
							if (Jp())
							{
								// Page 1 shows the current month and page 2 the whole year; both
								// pages share the same layout.
								if (page_==1)
								{
									g.DrawString("月間",28,baseY);
								}
								else
								{
									g.DrawString("年間",28,baseY);
								}
								g.SetColor(SC_WINDOW_GRAY);
								g.DrawString("収入",121,baseY);
								g.DrawString("支出",194,baseY);
							}
							else
							{
								PushFontSize(g,11);
								if (page_==1)
								{
									g.DrawString("月間",28,baseY);
								}
								else
								{
									g.DrawString("年間",28,baseY);
								}
								g.SetColor(SC_WINDOW_GRAY);
								g.DrawString("収入",106,baseY);
								g.DrawString("支出",174,baseY);
								BackFontSize(g);
							}
							int fontSize = 12;
							// This font push covers the whole record table and is undone once the
							// profit line has been drawn.
							if (En())
							{
								fontSize = 11;
								PushFontSize(g,fontSize);
							}
							baseX = 23;
							baseY = TYPE_TEAM_INFO;
							int profit = 0;
							int income = 0;
							int expense = 0;
							for(int recordIndex=0;recordIndex < UserData.RECORD_NAME.Length;recordIndex++)
							{
								drawY = baseY + 18 * recordIndex;
								g.SetColor(SC_WINDOW_BLACK);
								g.DrawString(UserData.RECORD_NAME[recordIndex],baseX,drawY);
								// Each row except the last gets a separator line below it.
								if (recordIndex!=UserData.RECORD_NAME.Length - 1)
								{
									g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(199,223,148));
									g.DrawLine(baseX,drawY + 12 + 2,baseX + DEF_WSIZE_W7 - 12,drawY + 12 + 2,1);
								}
								g.SetColor(SC_WINDOW_BLUE);
								if (page_==1)
								{
									// For page 1 the month index comes from save_.ints[2];
									// records_[month][row] holds income at [0] and expense at [1].
									income = udat_.records_[apdat_.save_.ints[2]][recordIndex][0];
								}
								else
								{
									income = 0;
									// For page 2 the twelve months are summed for each row.
									for(int month=0;month < 12;month++)
									{
										income += udat_.records_[month][recordIndex][0];
									}
								}
								g.DrawString(YEN("万",income),(baseX + TYPE_ANNOUNCE_NETBATTLE),drawY,4);
								g.SetColor(SC_WINDOW_RED);
								if (page_==1)
								{
									expense = udat_.records_[apdat_.save_.ints[2]][recordIndex][1];
								}
								else
								{
									expense = 0;
									for(int month=0;month < 12;month++)
									{
										expense += udat_.records_[month][recordIndex][1];
									}
								}
								g.DrawString(YEN("万",expense),(baseX + 194),drawY,4);
								// Profit sums income minus expense over all rows; incomes 50 and
								// 30 with expenses 20 and 40 give 20, which is drawn in blue,
								// while a negative total is drawn in red.
								profit += income - expense;
							}
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(ANIME_Y,184,247));
							g.DrawLine(23,184,221,184,1);
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString("利益",baseX,188);
							if (profit >= 0)
							{
								g.SetColor(SC_WINDOW_BLUE);
							}
							else
							{
								g.SetColor(SC_WINDOW_RED);
							}
							g.DrawString(YEN("万",profit),(baseX + 194),188,4);
							if (En())
							{
								BackFontSize(g);
							}
							baseY = 206;
							// The two characters are clipped to a 17-pixel strip, so only part of
							// each sprite shows above the footer text.
							g.ClipRect(0,baseY,240,17,true);
							Draw_chara(g,172,0,0,frame_,30,baseY + 28);
							Draw_chara(g,171,0,1,frame_,209,baseY + 28);
							g.PopClip();
							baseY = 209;
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString("観客数",55,baseY);
							int customers = 0;
							if (page_==1)
							{
								// For page 1 the month uses the same index as the records; for
								// page 2 it sums every entry of customer_month_, however long that
								// array is.
								customers = udat_.customer_month_[apdat_.save_.ints[2]];
							}
							else
							{
								customers = 0;
								for(int month=0;month < udat_.customer_month_.Length;month++)
								{
									customers += udat_.customer_month_[month];
								}
							}
							apdat_.DrawNumImageComma(g,TYPE_TEAM_INFO,customers,179,baseY + 1,0,0,4);
							apdat_.DrawSeb(g,181,baseY + 2,apdat_.resCom_.seb[TYPE_TEAM_INFO],apdat_.resCom_.img[TYPE_YEAR_BEST_ELEVEN],18);
						}
						else
							if (page_==3)
							{
								baseY = TYPE_SUPERVISOR_YEAREND;
								g.SetColor(SC_WINDOW_BLACK);
								if (Jp())
								{
									g.DrawString("試合",25,baseY);
									g.DrawString("ﾁｰﾑ",84,baseY);
									g.DrawString("ｽｺｱ",148,baseY);
									g.DrawString("勝敗",191,baseY);
								}
								else
								{
									PushFontSize(g,10);
									g.DrawString("試合",25,baseY + 1);
									g.DrawString("ﾁｰﾑ",82,baseY + 1);
									g.DrawString("ｽｺｱ",148,baseY + 1);
									BackFontSize(g);
									PushFontSize(g,9);
									g.DrawString("勝敗",191,baseY + 1);
									BackFontSize(g);
								}
								baseY = TYPE_TENANT_INITBUILD;
								// Up to 8 records are listed, starting at scrollValue_; line is
								// the visible row, while recordIdx stays the absolute index that
								// select_ is compared with.
								for(int recordIdx=scrollValue_;recordIdx < udat_.tpplay_battleRecode.Size();recordIdx++)
								{
									int line = recordIdx - scrollValue_;
									if (line >= 8)
									{
										break;
									}
									int[] record = (int[])udat_.tpplay_battleRecode.ElementAt(recordIdx);
									int matchNo = record[0];
									// record[1] packs teamIndex*10000 + ownScore*TYPE_WORLDMAP +
									// enemyScore; record[2] packs a penalty flag in the 10000
									// place and the two penalty scores the same way.
									int teamIndex = record[1] / 10000;
									int ownScore = record[1] / TYPE_WORLDMAP % TYPE_WORLDMAP;
									int enemyScore = record[1] % TYPE_WORLDMAP;
									bool penaltyShootout = record[2] / 10000==1;
									int ownPk = record[2] / TYPE_WORLDMAP % TYPE_WORLDMAP;
									int enemyPk = record[2] % TYPE_WORLDMAP;
									bool won = ownScore > enemyScore;
									bool drawn = ownScore==enemyScore;
									bool lost = !won && !drawn;
									// A level score counts as a draw unless the penalty flag is
									// set. In that case a higher own penalty score makes it a win,
									// and anything else, equal scores included, makes it a loss.
									if (drawn)
									{
										if (penaltyShootout)
										{
											drawn = false;
											if (ownPk > enemyPk)
											{
												won = true;
											}
											else
											{
												lost = true;
											}
										}
									}
									if (won)
									{
										g.SetColor(SC_WINDOW_BLACK);
									}
									else
										if (drawn)
										{
											g.SetColor(SC_WINDOW_GRAY);
										}
										else
											if (lost)
											{
												g.SetColor(SC_WINDOW_RED);
											}
									drawY = baseY + line * 16;
									int lineFontSize = 12;
									if (En())
									{
										lineFontSize = 11;
										PushFontSize(g,lineFontSize);
									}
									g.DrawString(matchNo + string.Empty,38,drawY,4);
									TeamData opponent = apdat_.tData_[teamIndex];
									// With GameDefines.ISForShenHe set, the name is changed inside
									// the TeamData object in apdat_.tData_, so later readers of
									// that entry see the changed name as well.
									if(GameDefines.ISForShenHe){
										opponent.name_ = opponent.name_.Replace("FC","强力");
										opponent.name_ = System.Text.RegularExpressions.Regex.Replace(opponent.name_ ,"[a-zA-Z]","球");
									}
									g.DrawString(opponent.name_,59,drawY);
									g.DrawString(ownScore + "-" + enemyScore,157,drawY,2);
									string resultMark = string.Empty;
									if (won)
									{
										resultMark = "○";
									}
									else
										if (drawn)
										{
											resultMark = "△";
										}
										else
										{
											resultMark = "×";
										}
									g.DrawString(resultMark,197,drawY);
									if (En())
									{
										BackFontSize(g);
									}
									// The selected record gets a cursor sprite; if it went to
									// penalties, a speech bubble also shows the penalty score.
									if (select_==recordIdx)
									{
										apdat_.resCom_.seb[63].Draw(g,17,drawY + 6,apdat_.resCom_.img,- 1);
										if (penaltyShootout)
										{
											DrawFukidashi(g,LT("PK<0>-<1>",ownPk + "\t" + enemyPk),154,drawY - 13);
										}
									}
								}
								// The scroll bar is given scrollValue_, a maximum of Size()-1 and
								// a visible count of 8, the same as the row limit above.
								apdat_.DrawVerticalScroll2(g,DEF_WSIZE_W4,TYPE_TENANT_INFO,3,Type_MailContent,scrollValue_,udat_.tpplay_battleRecode.Size() - 1,8);
								baseY = 206;
								g.ClipRect(0,baseY,240,17,true);
								Draw_chara(g,172,0,0,frame_,30,baseY + 28);
								Draw_chara(g,171,0,1,frame_,209,baseY + 28);
								g.PopClip();
								baseY = 209;
								g.SetColor(SC_WINDOW_BLUE);
								g.DrawString(LT("最近の戦績"),120,baseY,2);
							}
					GameView.AddTouch(2,TouchOption.Create(2));
				}
				else
					if (type_==TYPE_TICKET_PRICE)
					{
						DrawWindow2(g,DEF_WSIZE_W5,90,LT("ﾁｹｯﾄ代の変更"),5,5,5,0,WNDFLAG_BOX,12);
						baseX = TYPE_MATCHEND;
						baseY = ANIME_Y;
						apdat_.DrawBox(g,baseX,baseY - 11,baseX + 167,baseY - 11 + 22);
						g.DrawImage(apdat_.resCom_.img[172],baseX,baseY,0,0,16,21);
						g.SetColor(SC_WINDOW_BLACK);
						if (Jp())
						{
							g.DrawString2(ticketPriceMessage,baseX + 23,baseY + 6);
						}
						else
						{
							PushFontSize(g,10);
							g.DrawString2(ticketPriceMessage,baseX + 23 - 1,baseY + 6 + 1);
							BackFontSize(g);
						}
						baseY = TYPE_ANNOUNCE_NETBATTLE_GETCOIN;
						// The price box width is 20 plus twice the text width of the price
						// (*12/6); with a text width of 24 it is 68, and baseX centres that width
						// around TYPE_REVIEW, shifted 9 left.
						int priceWidth = 20 + font.StringWidth(string.Empty + udat_.ticketPrice_) * 12 / 6;
						baseX = TYPE_REVIEW - priceWidth / 2 - 9;
						if (Jp())
						{
							Draw_icon(g,baseX,baseY - 2,6,6);
							apdat_.DrawNumImageComma(g,31,udat_.ticketPrice_,baseX + priceWidth,baseY,4,0,4);
							apdat_.DrawSeb(g,baseX + priceWidth - 35,baseY + 3,apdat_.resCom_.seb[TYPE_MATCHNEXT],apdat_.resCom_.img[TYPE_YEAR_STUDIO],10);
						}
						else
						{
							udat_.Draw_ticketPrice(g,TYPE_INCOME,baseY,0);
						}
						// The price can be raised up to teamEvaRank_*2000+3000, capped at 20000;
						// rank 4 allows 11000, while rank 10 (23000) is held at 20000.
						int minPrice = 1000;
						int maxPrice = udat_.teamEvaRank_ * 2000 + 3000;
						maxPrice = AppData.ClampMax(maxPrice,20000);
						maxPrice -= maxPrice % 1000;
						int extraLeft = 35;
						int extraRight = 35;
						int extraFar = 20;
						int extraNear = 5;
						// Button 0 is the upper one (raise) and button 1 sits 29 pixels lower
						// (lower).
						for(int button=0;button < 2;button++)
						{
							drawX = TYPE_RECOVERY_RECEIVE;
							drawY = TYPE_CHANGE_GAMEFORM_FROMWORLDMAP;
							if (button!=0)
							{
								drawY += 29;
							}
							TouchOption option = TouchOption.Create();
							if (button==0)
							{
								// Below the maximum the raise arrow is registered with a wide
								// margin; at or above it the other AddTouch form is registered
								// with code 65553 in place of the arrow sprite.
								if (udat_.ticketPrice_ < maxPrice)
								{
									GameView.AddTouch(g,28,drawX,drawY - 2,apdat_.resCom_.seb[24],0,17,option.Margin(30 + extraLeft,30 + extraRight,60 + extraFar,5 + extraNear));
								}
								else
								{
									GameView.AddTouch(g,30,drawX - TYPE_QUESTMATCH_LIST_NEW,drawY - TYPE_TRADE_EF,140,TYPE_TICKET_PRICE,65553);
								}
							}
							else
								if (udat_.ticketPrice_ > minPrice)
								{
									// The lower button swaps the large and small vertical margins
									// of the upper one. At or below 1000 it is replaced in the
									// same way, using code 65555.
									GameView.AddTouch(g,28,drawX,drawY - 15 - 1,apdat_.resCom_.seb[24],1,19,option.Margin(30 + extraLeft,30 + extraRight,5 + extraNear,60 + extraFar));
								}
								else
								{
									GameView.AddTouch(g,30,drawX - TYPE_QUESTMATCH_LIST_NEW,drawY - 15,140,TYPE_TICKET_PRICE,65555);
								}
						}
						GameView.AddTouch(2,TouchOption.Create(2));
					}
					else
						if (type_==TYPE_FADE_OUT)
						{
							int tileW,tileH;
							tileW = tileH = 0;
							GameView view = GameView.GetInstance();
							int screenW = view.GetGameWidth();
							int screenH = view.GetGameHeight();
							// The origin is reset so the tiles use full-screen coordinates.
							g.SetOrigin(0,0);
							// value1_ picks one of three patterns: 0 is a grid whose rows grow
							// downward in turn, 1 is 40-pixel strips whose columns widen in turn,
							// and 2 is 20x20 cells that grow along a diagonal.
							if (value1_==0)
							{
								tileW = screenW / SCENE_IMG_DIV_X[0];
								for(int rowIdx=0;rowIdx < SCENE_IMG_DIV_Y[0];rowIdx++)
								{
									baseY = 0 + screenH * rowIdx / SCENE_IMG_DIV_Y[0];
									// Every row starts SCENE_CHANGE_WAIT[0] frames after the one
									// above it and grows to a full tile height over
									// SCENE_CHANGE_ONETIME[0] frames.
									tileH = GameUtil.RateConvert(frame_ - rowIdx * SCENE_CHANGE_WAIT[0],0,SCENE_CHANGE_ONETIME[0],0,screenH / SCENE_IMG_DIV_Y[0],true);
									for(int colIdx=0;colIdx < SCENE_IMG_DIV_X[0];colIdx++)
									{
										baseX = 0 + screenW * colIdx / SCENE_IMG_DIV_X[0];
										// The source x is baseX % TYPE_REVIEW, so the image
										// repeats across the screen every TYPE_REVIEW pixels.
										g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2],baseX,baseY,baseX % TYPE_REVIEW,0,tileW,tileH);
									}
								}
							}
							if (value1_==1)
							{
								tileH = 40;
								// One extra row is added so a screen height that isn't a multiple
								// of 40 is still covered; stripH then trims the last row to the
								// screen edge.
								int rowCount = screenH / tileH + 1;
								for(int rowIdx=0;rowIdx < rowCount;rowIdx++)
								{
									baseY = tileH * rowIdx;
									int stripH = AppData.ClampMax(tileH,screenH - baseY);
									for(int colIdx=0;colIdx < SCENE_IMG_DIV_X[1];colIdx++)
									{
										baseX = 0 + screenW * colIdx / SCENE_IMG_DIV_X[1];
										// The target width has +1 so that integer division of the
										// screen width leaves no gap between columns.
										tileW = GameUtil.RateConvert(frame_ - colIdx * SCENE_CHANGE_WAIT[1],0,SCENE_CHANGE_ONETIME[1],0,screenW / SCENE_IMG_DIV_X[1] + 1,true);
										int firstW = tileW;
										int restW = 0;
										// When the source span would pass the image edge, the draw
										// is split in two. With P = TYPE_REVIEW, an offset of P-10
										// and a width of 30, the first draw is 10 pixels from the
										// offset and the second is 20 pixels from 0; reaching the
										// edge exactly gives restW 0, so the second draw is
										// skipped.
										if (baseX % TYPE_REVIEW + firstW >= TYPE_REVIEW)
										{
											firstW = TYPE_REVIEW - baseX % TYPE_REVIEW;
											restW = tileW - firstW;
										}
										g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2],baseX,baseY,baseX % TYPE_REVIEW,0,firstW,stripH);
										if (restW > 0)
										{
											g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2],baseX + firstW,baseY,0,0,restW,stripH);
										}
									}
								}
							}
							if (value1_==2)
							{
								tileW = 20;
								tileH = 20;
								int cols = view.GetGameWidth() / tileW + 1;
								int rows = view.GetGameHeight() / tileH + 1;
								for(int rowIdx=0;rowIdx < rows;rowIdx++)
								{
									baseY = tileH * rowIdx;
									for(int colIdx=0;colIdx < cols;colIdx++)
									{
										baseX = tileW * colIdx;
										// The delay is (row+col)*SCENE_CHANGE_WAIT[2], so cells on
										// the same diagonal grow together, starting from the
										// top-left corner; width and height grow at the same rate.
										int cellW = GameUtil.RateConvert(frame_ - (rowIdx * SCENE_CHANGE_WAIT[2] + colIdx * SCENE_CHANGE_WAIT[2]),0,SCENE_CHANGE_ONETIME[2],0,tileW,true);
										int cellH = GameUtil.RateConvert(frame_ - (rowIdx * SCENE_CHANGE_WAIT[2] + colIdx * SCENE_CHANGE_WAIT[2]),0,SCENE_CHANGE_ONETIME[2],0,tileH,true);
										g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2],baseX,baseY,baseX % TYPE_REVIEW,baseY % 40,cellW,cellH);
									}
								}
							}
						}
						else
						{
							// Any other type_ is drawn by _draw4_2.
							_draw4_2(g);
						}
		}
	}
}
