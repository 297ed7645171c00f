/*
 * Draws the soccer form each frame and picks the player whose status panel is shown. _draw handles
 * an active connection first: it draws only a centered waiting window with cycling dots and
 * returns. Otherwise it branches on state_ to draw the match view through Draw_main, then
 * overlays, bonus screens and the penalty-kick band, and registers touch regions with GameView as
 * it goes. Draw_main draws the top bar, the scaled offscreen field and clock, plus the status
 * panel, treasure counter and game-manager drawing when state_ is 0. SetStatusPlayer writes
 * statusPlayer_, which both draw methods read, and uses statusPlayerChangeWait_ to hold a choice
 * across calls.
 */
using bririlin.common.cfg;
using game;
using data;
using surface;
using GameView = surface.GameView;
using bririlin.unity.ui;
using bririlin.unity.surface;
using java.lang;
using bririlin.unity.form;
using bririlin.unity.util;

namespace form
{
	/**
	 * サッカーフォームです。
	 */
	public partial class SoccerForm : MyFormBase {
		
		/// <summary>
		/// Several sections below move the origin to a centered 240-by-240 area and put it back
		/// afterwards, so drawing that follows keeps the caller's origin.
		/// </summary>
		public void _draw(Graphics g) {
			GameView view_ = GameView.GetInstance();
			
			// While connThread_ is set, only the waiting window is drawn. The early return skips
			// all state drawing and touch registration.
			if (connThread_ != null) {
				int oldOriginX = g.GetOriginX();
				int oldOriginY = g.GetOriginY();
				
				// Centers a 240-by-240 area. For example, a game width of 400 gives an origin x of
				// (400-240)/2 = 80.
				g.SetOrigin((view_.GetGameWidth() - 240)/2, (view_.GetGameHeight() - 240)/2);

				int[] posi = DrawWindow(g, 212, 102, string.Empty, 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
				g.SetColor(SubForm.SC_WINDOW_BLACK);
				
				// Text anchor is the box center shifted 10 left and 6 up. For example, box left 20
				// and right 200 gives 20 + 90 - 10 = 100.
				int x = posi[MyFormBase.WNDRET_BOX_LEFT] + (posi[MyFormBase.WNDRET_BOX_RIGHT] - posi[MyFormBase.WNDRET_BOX_LEFT])/2 - 10;
				int y = posi[MyFormBase.WNDRET_BOX_TOP] + (posi[MyFormBase.WNDRET_BOX_BOTTOM] - posi[MyFormBase.WNDRET_BOX_TOP])/2 - 6;
				
				string str = LT("通信中");
				// The dot count cycles 0 to 3 with loopCounter_. For example, loopCounter_ 6 gives
				// two dots.
				int max = loopCounter_%4;
				for (int i = 0; i < max; i++) {
					str += ".";
				}
				g.DrawString(LF(",-30"), str, x - 12, y, 1);
				
				PushFontSize(g, 8);
				g.DrawString("※このままお待ちください※", 120, y + 22, 2);
				BackFontSize(g);
				
				if (loopCounter_ > 1) {
					SubForm.Draw_connAnnounce(g, 165, loopCounter_, true);
				}
				
				// Restores the origin before the early return so later drawing by the caller is
				// not offset.
				g.SetOrigin(oldOriginX, oldOriginY);
				
				return;
			}
			
			
			// States 3 to 10 skip Draw_main here. States 8, 9 and 10 call it inside their own
			// branches below, before their overlays.
			if (state_ != 9 && state_ != 10
			    && state_ != 8
			    && state_ != 3 && state_ != 4 && state_ != 5 && state_ != 6 && state_ != 7) {
				
				Draw_main(g);
			}
			
			// Saved here and restored after the state-8 edit drawing and after the bonus overlays.
			int oldOriginX2 = g.GetOriginX();
			int oldOriginY2 = g.GetOriginY();

			// These states get the centered origin and a darkened backdrop. State 1 is in this
			// list but not in the restore check further down.
			if (state_ == STATE_BONUS_FAN || state_ == STATE_BONUS_INCOME2 || state_ == STATE_BONUS_MATCH_ELSE
			    || state_ == STATE_BONUS_LEAGUE
			    || state_ == 12 || state_ == STATE_BONUS_NP_LV2 || state_ == STATE_BONUS_SPONSOR
			    || state_ == 1) {
				int x = (view_.GetGameWidth() - 240)/2;
				int y = (view_.GetGameHeight() - 240)/2;
				g.SetOrigin(x, y);
				SubForm.Draw_backBlackAlpha(g);
			}

			// STATE_BONUS_SPONSOR is used here as a touch id. Until the first touch, the region
			// spans 2000 by 2000 around the origin with the pinch padding flag; after that it
			// covers only the view rectangle.
			if (state_ == 0 || udat_.gm_.state_ == STATE_BONUS_LEAGUE) {
				// 初回用のタッチ領域
				if (view_.CheckFirstTouch(STATE_BONUS_SPONSOR)) {
					GameView.AddTouch(g, STATE_BONUS_SPONSOR, -1000, -1000, 2000, 2000, 0,
						TouchOption.Drag(1, 1).Flag(PINCH_SACLE_PADDING));
				} else {
					GameView.AddTouch(g, STATE_BONUS_SPONSOR, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, 0,
						TouchOption.Drag(1, 1));
				}
			}
			
			if (state_ == 0) {
				// 残りフレーム
				if (statusAmeftoCnt_ > 0) {
					int p = STATUS_AMEFTO_ANIME[1] - statusAmeftoCnt_;
					int addedX = GameUtil.RateConvert(p, STATUS_AMEFTO_ANIME[0], STATUS_AMEFTO_ANIME[1], 0, 110, true);
					
					g.DrawImage(apdat_.resCom_.img[91], view_.GetGameWidth() - 103 + addedX, 22);

					int x = view_.GetGameWidth() - 103 + addedX;
					int y = 22;
					// switch用のTB
					for (int i = 0; i < 2; i++) {
						int tbX = 0;
						if (i == 0) {
							tbX = x + 2;
						} else {
							tbX = x + 92;
						}

						int tbY = y + 5;
						g.SetColor(Graphics.GetColorOfRGB(53, 194, 209));
						g.FillRect(tbX, tbY, 8, 12);
					}

					GameView.AddTouch(g, 1, view_.GetGameWidth() - 99 + addedX + 2, 33,
						apdat_.resCom_.seb[24], 3, 16,
						// サンプルがソフト的に小さいのでpadding使用
						TouchOption.Create().Margin(40, 40, 40, 40));

					GameView.AddTouch(g, 1, view_.GetGameWidth() - 9 + addedX + 1, 33, apdat_.resCom_.seb[24],
						0, 18,
						// サンプルがソフト的に小さいのでpadding使用
						TouchOption.Create().Margin(40, 40, 40, 40));
					
					g.SetColor(Graphics.GetColorOfRGB(245, 255, 139));
					g.DrawString(STATUS_AMEFTO_NAME[udat_.gm_.statusAmeftoMode_], 
						view_.GetGameWidth() - 52 + addedX, 27, 2);
				} else {
					//お知らせ
					GameView.AddTouch(g, 2, view_.GetGameWidth() - 120, 0, 120, 60, 65554,
						TouchOption.Create(4));
				}
				
				// リーグ戦だったら対戦相手を
				if (udat_.gm_.state_ == STATE_BONUS_LEAGUE) {
					int centerX = view_.GetGameWidth()/2;
					int centerPkStartIndex = 0;// 5番目からなど
					if (udat_.gm_.pkb_[0]/2 >= 5) {
						centerPkStartIndex = (udat_.gm_.pkb_[0]/2 - 5 + 1) * 2;
					}
	
					int fontWidth = 240;
					int posiX = centerX - fontWidth/2;
					int posiY = view_.GetGameHeight() - 52;
					
					//黒い部分
					for (int i = 0; i < 2; i++) {
						int drawX = posiX;
						int drawY = posiY + 25 * i;
						
						int left = view_.GetSideSoftWidth();
						
						// Repeats a 1-by-25 slice of img[200] from the side soft width until left
						// reaches x. The loop body runs at least once, even when left already is
						// at or past x.
						for (int x = drawX + 1; true; ) {
							int drawXX = main.AppData.Clamp(x - left, 1, 1);
							g.DrawImage(apdat_.resCom_.img[200], left, drawY + 1, 0, 0, 1, 25);
							left += drawXX;
							
							if (left >= x) {
								break;
							}
						}
						
						int right = drawX + 238;
						int rightMax = view_.GetGameWidth() - view_.GetSideSoftWidth();
						// Fills from the right end of the band to rightMax using slices of up to
						// 14 px taken from column 224 of img[200].
						for (int x = right; true; ) {
							int maxSize = main.AppData.Clamp(rightMax - x, 1, 14);
							g.DrawImage(apdat_.resCom_.img[200], x, drawY + 1, 224, 0, maxSize, 25);
							x += maxSize;
							
							if (x >= rightMax) {
								break;
							}
						}
						
						g.DrawImage(apdat_.resCom_.img[200], drawX + 1, drawY + 1);
						
						// 選ばれていたら背景更に追加
						if (i == (udat_.gm_.pkb_[0]%2)) {
							apdat_.DrawSeb(g, drawX + 7, drawY + 18, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
						}
						
						// まずチーム名を描画
						if (i == (udat_.gm_.pkb_[0]%2)) {
							g.SetColor(Graphics.GetColorOfRGB(242, 190, 86));
						} else {
							g.SetColor(Graphics.GetColorOfRGB(214, 241, 255));
						}
						
						TeamData t_data = apdat_.tData_[udat_.gm_.teamId_[i]];
						g.DrawString(t_data.name_, drawX + 15, drawY + 7);
						
						// 各人物マークを描画
						for (int p = 0; p < 5; p++) {
							// pkbRetList_ interleaves the two teams: entry start + i + 2p is team
							// i's p-th shown kick. The loop stops when the list runs out, so kicks
							// not yet taken draw nothing.
							int k = centerPkStartIndex + i + 2 * p;
							if (k >= udat_.gm_.pkbRetList_.Size()) {
								break;
							}

							int ret = ((JInteger) udat_.gm_.pkbRetList_.ElementAt(k)).IntValue();
							int first27x = drawX + 97;
							
							int q = first27x + 26 * p;
							int r = drawY + 3;
							
							apdat_.DrawSeb(g, q, r, 
								apdat_.resCom_.seb[113], apdat_.resCom_.img[201], ret);
						}
					}
					
					// マーク移動
					int PKB_ALPHA = 12;
					if (udat_.gm_.stateCnt_ < PKB_ALPHA * 3 + 5 && udat_.gm_.pkb_[0]%2 == 0) {
						int Border24 = main.AppData.ClampMax(udat_.gm_.pkbRetList_.Size()/2, 4);
						int motionXWidth = 24;
						
						int posiX2 = posiX + 97 + 26 * Border24 - 1;
						int posiY2 = view_.GetGameHeight() - 52 + 3 - 1;
						
						g.SetColor(Graphics.GetColorOfRGB(55, 242, 64));
						g.DrawRect(posiX2-1-1, posiY2-1-1, motionXWidth+2, 51);

						g.SetColor(Graphics.GetColorOfRGB(153, 236, 84));
						g.DrawRect(posiX2-1, posiY2-1, motionXWidth, 49);

						// The arrow bounces for 36 frames as three 12-frame arcs. From frame 36 to
						// 40 only the two frame rectangles remain.
						if (udat_.gm_.stateCnt_ < PKB_ALPHA * 3) {
							int stateCntA = udat_.gm_.stateCnt_%PKB_ALPHA;
							int strY = -(int)GameUtil.GetParabolaValue(4, PKB_ALPHA, stateCntA);

							apdat_.DrawSeb(g, posiX2 + 12, posiY2 - 5 + strY, apdat_.resCom_.seb[24],
								apdat_.resCom_.img[27], 3);
						}
					}
					
					// 下に黒いの引く
					int bb_left = view_.GetSideSoftWidth();
					int bb_right = view_.GetGameWidth() - view_.GetSideSoftWidth();
					g.SetColor(Graphics.GetColorOfRGB(65, 78, 62));
					g.DrawRect(bb_left, view_.GetGameHeight() - 52, bb_right - bb_left - 1, 50 + 1);
				}
				
				// タッチで中断の表示
				if (isTime_) {
					int x = GameUtil.RateConvert(isTimeCnt_, 0, 4, -68, 0, true);
					int y = 33;
					g.DrawImage(apdat_.resCom2_.img[5], x, y);
				}
				
				// The tinted banner stays until isTimeCnt_ reaches 80. The non-Jp path draws the
				// same string at font size 11, shifted 2 px right.
				if (isTime_ && isTimeCnt_ < 80) {
					int strWidth = 215;
					int strHeight = 20;
					int strNameX = (view_.GetGameWidth()-strWidth)/2 - 1;
					int strNameY = view_.GetGameHeight() - 42;
					int tintA = 96;
					g.SetColor(Graphics.GetColorOfRGB(83, 209, 255, tintA));
					g.DrawRect(strNameX, strNameY, strWidth-1, strHeight-1);
					
					g.SetColor(Graphics.GetColorOfRGB(117, 207, 255, tintA));
					g.DrawRect(strNameX+1, strNameY+1, strWidth-3, strHeight-3);
					
					g.SetColor(Graphics.GetColorOfRGB(48, 113, 255, tintA));
					g.FillRect(strNameX+2, strNameY+2, strWidth-4, strHeight-4);
					
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, 255));
					g.DrawImage(apdat_.resCom_.img[172], strNameX + 2, strNameY + 1,
								0, 0, 16, 18);

					g.SetColor(Graphics.GetColorOfRGB(249, 252, 255, 200));
					if (Jp()) {
						g.DrawString("プレーが止まったら指示を出します", strNameX + 20, strNameY + 4);
					} else {
						PushFontSize(g, 11);
						g.DrawString("プレーが止まったら指示を出します", strNameX + 20 + 2, strNameY + 4);
						BackFontSize(g);
					}
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, 255));

				}
				
				if (statusPlayer_ != null) {
					int view_x = view_.GetSideSoftWidth();

					PlayerData playerData = statusPlayer_.GetPlayerData();

					bool shineFlag = false;
					// 10000 is also the top of the aura gauge range in Draw_main, so shine means a
					// full gauge.
					if (playerData.auraPoint_ == 10000) {
						shineFlag = true;
					}
					
					if (shineFlag && udat_.gm_.state_ == 0) {
						// (frame_%10)/5 alternates 0 and 1 every 5 frames, raising the image by
						// one pixel and toggling the extra sprite at the same time.
						g.DrawImage(apdat_.resCom_.img[55], 2 + view_x, VIEW_Y + VIEW_H - 29 - (statusPlayer_.frame_%10)/5);

						apdat_.DrawSeb(g, 85 + 2 + view_x, VIEW_Y + VIEW_H - 25 + 2, apdat_.resCom_.seb[50], 
								apdat_.resCom_.img[53], 0);

						if ((statusPlayer_.frame_%10)/5 == 1) {
							apdat_.DrawSeb(g, 92 + 2 + view_x, VIEW_Y + VIEW_H - 17, apdat_.resCom_.seb[50], 
								apdat_.resCom_.img[53], 1);
						}
						
						GameView.AddTouch(g, 2, view_x, view_.GetGameHeight() - 40, 
										182, 40,
										131072);
					}
				}

				// When the game manager is in state 10, a touch region with id 5 is added.
				if (udat_.gm_.state_ == 10) {
					GameView.AddTouch(5, 65556);
				}
			}
			else if (state_ == 8) {
				// State 8 draws the field, half marker and clock, then udat_.Draw_edit in the
				// centered 240 area, and restores the origin.
				Draw_main(g);
				g.DrawImage(apdat_.resCom_.img[32], 0, 20, 0, 20, 81, 13);

				if (!udat_.gm_.halfTime) {
					apdat_.DrawSeb(g, 3 + 1, 20, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 0);
				} else {
					apdat_.DrawSeb(g, 3 + 1, 20, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 1);
				}
				
				// gameTime_ is in seconds, drawn as minutes, a colon sprite (frame 10), then tens
				// and units of seconds. For example, 754 draws 12, 5 and 4.
				int gameTime = (int)udat_.gm_.gameTime_;
				// 41が表示開始位置
				int x2 = 41;
				int y2 = 21;
				apdat_.DrawNumImage(g, 29, gameTime / 60, x2, y2, 0, 4);
				apdat_.DrawSeb(g, x2, y2, apdat_.resCom_.seb[29], apdat_.resCom_.img[101], 10);
				apdat_.DrawNumImage(g, 29, (long)gameTime % 60 / 10, x2 + 13, y2, 0, 4);
				apdat_.DrawNumImage(g, 29, (long)gameTime % 60 % 10, x2 + 21, y2, 0, 4);

				int x = (view_.GetGameWidth() - 240)/2;
				int y = (view_.GetGameHeight() - 240)/2;
				g.SetOrigin(x, y);
				udat_.Draw_edit(g, true, false);
				g.SetOrigin(oldOriginX2, oldOriginY2);
			}
			else if (state_ == 9 || state_ == 10) {
				Draw_main(g);
				
				Draw_weatherIcon(g);
				
				g.DrawImage(apdat_.resCom_.img[32], 0, 20, 0, 20, 81, 13);

				if (!udat_.gm_.halfTime) {
					apdat_.DrawSeb(g, 3 + 1, 20, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 0);
				} else {
					apdat_.DrawSeb(g, 3 + 1, 20, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 1);
				}
				
				int gameTime = (int)udat_.gm_.gameTime_;
				// 41が表示開始位置
				int x2 = 41;
				int y2 = 21;
				apdat_.DrawNumImage(g, 29, gameTime / 60, x2, y2, 0, 4);
				apdat_.DrawSeb(g, x2, y2, apdat_.resCom_.seb[29], apdat_.resCom_.img[101], 10);
				apdat_.DrawNumImage(g, 29, (long)gameTime % 60 / 10, x2 + 13, y2, 0, 4);
				apdat_.DrawNumImage(g, 29, (long)gameTime % 60 % 10, x2 + 21, y2, 0, 4);
				
				Draw_stadiumCamera(g);
				
				if (state_ == 10) {
					// スタジアムの暗転描画
					int count = stateCnt_;
					// The black fade alpha rises from 0 to 255 as stateCnt_ goes from 0 to 17. It
					// covers everything from VIEW_Y-3 down.
					int c = GameUtil.RateConvert(stateCnt_, 0, 17, 0, 255, true);
					if (c >= 0 && count >= 0) {
						int offset = VIEW_Y - 3;
						g.SetColor (Graphics.GetColorOfRGB (0, 0, 0, c));
						g.FillRect (0, offset, view_.GetGameWidth(), view_.GetGameHeight() - offset);
					}
				}
				
				// 終了の許可操作
				GameView.AddTouch (2, TouchOption.Create(2));
			} else if (state_ == STATE_BONUS_FAN) {
				Draw_bonusFan(g);

				GameView.AddTouch (2, TouchOption.Create(2));
			} else if (state_ == 12 || state_ == STATE_BONUS_INCOME2) {
				// States 12 and STATE_BONUS_INCOME2 share the income screen plus the confetti
				// effect.
				Draw_bonusIncome(g);
				
				// 紙吹雪 無効の場合コメントアウト
				SubForm.DrawEffect(g);
				GameView.AddTouch (2);
			} else if (state_ == STATE_BONUS_MATCH_ELSE) {
				Draw_matchElse(g);
				// 終了の許可操作
				GameView.AddTouch (2, TouchOption.Create(2));
			} else if (state_ == STATE_BONUS_LEAGUE) {
			} else if (state_ == STATE_BONUS_NP_LV2) {
				Draw_newPlayerLv2(g);
				// 終了の許可操作
				GameView.AddTouch (2, TouchOption.Create(2));
			} else if (state_ == STATE_BONUS_SPONSOR) {
				Draw_sponsor(g);
				// 終了の許可操作
				GameView.AddTouch (2, TouchOption.Create(2));
			}
			// Undoes the centered origin set above for the bonus states. State 1 is not part of
			// this check.
			if (state_ == STATE_BONUS_FAN || state_ == STATE_BONUS_INCOME2 || state_ == STATE_BONUS_MATCH_ELSE
			    || state_ == STATE_BONUS_LEAGUE
			    || state_ == 12 || state_ == STATE_BONUS_NP_LV2 || state_ == STATE_BONUS_SPONSOR) {
				// 開始時に戻す
				g.SetOrigin(oldOriginX2, oldOriginY2);
			}

			// In state 4, with top form id 2, the image is drawn at the bottom right only when
			// BitUtil.Check on team teamId_[1]'s flag_ with 8 is false.
			if (state_ == 4) {
				FormBase form2 = formMan_.GetTopForm();
				if (form2 != null && form2.GetId() == 2) {
					TeamData t = apdat_.tData_[udat_.gm_.teamId_[1]];
					
					bool flag = BitUtil.Check(t.flag_, 8);
					if (!flag) {
						g.DrawImage(apdat_.resCom_.img[270], view_.GetGameWidth() - view_.GetSideSoftWidth() - 61 - 3, view_.GetGameHeight() - 13 - 3);
					}
				}
			}
		}
		
		/// <summary>
		/// Draws the top bar and scales the offscreen image from game size into the view rectangle.
		/// When state_ is not 0 it returns there, so callers in states 8 to 10 add their own clock,
		/// and draw_time is not updated.
		/// </summary>
		public void Draw_main(Graphics g) {
			long oldTime = JSystem.CurrentTimeMillis();
			Draw_topBar (g);
			g.DrawScaledImage(offscreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
			
			if (state_ != 0) {
				return;
			}

			Draw_weatherIcon (g);
						
			// The mini map is skipped when save slot 9 holds the low draw quality setting.
			if (apdat_.save_.ints[9] != main.AppData.DRAWQUALITY_LOW) {
				apdat_.map_.Draw_miniMap (g);
			}
			
			//ここから追加描画
			if (statusPlayer_ != null) {
				int view_x = view_.GetSideSoftWidth();
				
				int rectY = view_.GetGameHeight();
				
				PlayerData playerData = null;
				
				// In league mode the panel sits 52 px higher, above the penalty-kick band. It
				// shows the current kicker's data instead of statusPlayer_'s data.
				if (udat_.gm_.state_ == STATE_BONUS_LEAGUE) {
					rectY = view_.GetGameHeight() - 52;
					Player p = udat_.gm_.GetPkbKickPlayer();
					playerData = p.GetPlayerData();
					
				} else {
					playerData = statusPlayer_.GetPlayerData();
				}
				
				if (Jp()) {
					g.DrawImage(apdat_.resCom_.img[56], 0 + view_x, rectY - 20);
				} else {
					// The non-Jp plate is built from two pieces of img[56]: the left 80 px and a
					// 37 px slice starting at x = 102 - 37 = 65, for a 117 px plate.
					int PREG_404 = 15;
					g.DrawImage(apdat_.resCom_.img[56], 
						0 + view_x, 
						rectY - 20,
						0, 0, 80, 20);
					
					g.DrawImage(apdat_.resCom_.img[56], 
						0 + view_x + 80, 
						rectY - 20,
						102 - (22 + PREG_404), 0, 22 + PREG_404, 20);
				}

				// Limits the face drawing to a 20-by-19 box. PopClip after DrawDispPlayer removes
				// it.
				g.ClipRect(0 + view_x, rectY - 20, 20, 19, true);
				int useId = udat_.selectUniform_;
				int lastPosition = playerData.GetSuitablePosition();
				
				int teamId = 0;
				
				// リーグのときは記憶してあるユニに
				if (udat_.gm_.state_ == STATE_BONUS_LEAGUE) {
					TeamData t = apdat_.tData_[udat_.gm_.teamId_[udat_.gm_.pkb_[0]%2]];
					useId = t.bodyImg_;
					teamId = t.id_;
				}
				
				udat_. SetDispPlayerData (0, useId, playerData.GetFaceImg(), 0, 1,
				                        lastPosition, teamId);
			    udat_. DrawDispPlayer (g, 10 + view_x, rectY + 3);
			    
			    g.PopClip ();

				// A vertical 2 px gauge up to 17 px tall, grown upward by cropping the source from
				// row 17 - p3. An auraPoint_ of 10000 shows the full 17 px; 0 shows nothing.
				int p3 = GameUtil.RateConvert(playerData.auraPoint_, 0, 10000, 0, 17, true);
				g.DrawImage(apdat_.resCom_.img[54],  
					18 + view_x, 
				    rectY - 18 + 17 - p3,
					0, 17 - p3,
					2, p3);
				
				apdat_.DrawSeb(g, 23 + view_x, rectY - 15, 
					apdat_.resCom_.seb[48],
					apdat_.resCom_.img[51], statusPlayer_.role_);

				g.SetColor(Graphics.GetColorOfRGB(246, 255, 225));
				// In league mode, when the player's flag_ passes the check with
				// STATE_BONUS_NP_LV2, the name shown is the team name followed by p_id_ + 1.
				if (udat_.gm_.state_ == STATE_BONUS_LEAGUE
				    && BitUtil.Check(playerData.flag_, STATE_BONUS_NP_LV2)) {
					TeamData t = apdat_.tData_[udat_.gm_.teamId_[udat_.gm_.pkb_[0]%2]];
					g.DrawString(t.name_ 
					             + (statusPlayer_.p_id_ + 1), 47 + view_x, rectY - 15);
				} else {
					g.DrawString(playerData.GetName1() + playerData.GetName2(), 47 + view_x, rectY - 15);
				}
				
				if (playerData.isInjury_) {
					if (Jp()) {
						g.DrawImage(apdat_.resCom2_.img[2], 1 + view_x, rectY - 20);
					} else {
						// pk-sund用に調整
						g.DrawImage(apdat_.resCom2_.img[2], 1 + view_x - 4, rectY - 20 - 2);
					}
				}
				// One card sprite is drawn per count in card_[0], spaced 2 px apart.
				for (int i = 0; i < playerData.card_[0]; i++) {
					apdat_.DrawSeb(g, 0 + i * 2 + view_x, rectY - 10, 
					               apdat_.resCom2_.seb[0], apdat_.resCom2_.img[3], 0);
				}		

				// バー背景
				g.SetColor(Graphics.GetColorOfRGB(2, 58, 94));
				g.DrawLine(46 + view_x, rectY - 3, 46 + view_x + 36 - 1, rectY - 3, 1);
				
				g.SetColor(Graphics.GetColorOfRGB(0, 60, 125));
				g.DrawLine(46 + view_x, rectY - 3 + 1, 46 + view_x + 36 - 1, rectY - 3 + 1, 1);
				
				// The stamina fill is scaled to a 36 px bar over the two-line background. For
				// example, stamina at half of max gives about 18 px.
				int s = GameUtil.RateConvert(playerData.GetMatchStamina(), 0, playerData.GetMatchStaminaMax(), 0, 36, true);
				g.SetColor(Graphics.GetColorOfRGB(174, 86, 84));
				g.DrawLine(46 + view_x, rectY - 3, 46 + view_x + s - 1, rectY - 3, 1);
				
				g.SetColor(Graphics.GetColorOfRGB(255, 125, 125));
				g.DrawLine(46 + view_x, rectY - 3 + 1, 46 + view_x + s - 1, rectY - 3 + 1, 1);
			}
			// ここまで追加描画

			int time2x = 41;
			int time2y = 21;
						
			g.DrawImage(apdat_.resCom_.img[32], 0, time2y - 1, 0, 20, 81, 13);

			if (!udat_.gm_.halfTime) {
				apdat_.DrawSeb(g, 3 + 1, time2y - 1, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 0);
			} else {
				apdat_.DrawSeb(g, 3 + 1, time2y - 1, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 1);
			}	

			int gameTime = (int)udat_.gm_.gameTime_;
			apdat_.DrawNumImage(g, 29, gameTime / 60, time2x, time2y, 0, 4);
			apdat_.DrawSeb(g, time2x, time2y, apdat_.resCom_.seb[29], apdat_.resCom_.img[101], 10);
			apdat_.DrawNumImage(g, 29, (long)gameTime % 60 / 10, time2x + 13, time2y, 0, 4);
			apdat_.DrawNumImage(g, 29, (long)gameTime % 60 % 10, time2x + 21, time2y, 0, 4);
			// During the first 50 frames of state 0, the marker at x = 77 shows frame 0 in the
			// first half and frame 1 in the second.
			if (stateCnt_ < 50 && state_ == 0) {
				if (!udat_.gm_.halfTime) {
					apdat_.DrawSeb(g, 77, 21, apdat_.resCom_.seb[107], apdat_.resCom_.img[189], 0);
				} else {
					apdat_.DrawSeb(g, 77, 21, apdat_.resCom_.seb[107], apdat_.resCom_.img[189], 1);
				}
			}
			
			// お宝の表示
			if (udat_.gm_.getTresureNum_ > 0 && udat_.gm_.getTresureNumCnt_ <= 45) {
				int gfig = main.AppData.GetFig(udat_.gm_.getTresureNum_);
				
				int moneyW = 27 + gfig * 8;
				
				// 右寄せ
				int xx = view_.GetGameWidth() - (moneyW + 4); // 3 + 1(間隔)
				int yy = 23;
				
				apdat_.DrawSeb(g, xx + 7, yy + 15, apdat_.resCom2_.seb[8], apdat_.resCom2_.img[53], 0);
				
				int strExtY = 0;
				// Up to frame 15 the number hops on an arc computed from getTresureNumCnt_ - 5.
				// After frame 15 it rests at yy + 4.
				if (udat_.gm_.getTresureNumCnt_ <= 15){
					strExtY = -(int)GameUtil.GetParabolaValue(3, 10, udat_.gm_.getTresureNumCnt_ - 5);
				}
				
				int[] spr = apdat_.resCom_.seb[79].GetSprite(0, 0);

				// w spans the icon frame plus one sprite width per digit. The icon starts at rrrr
				// and the number is drawn at rrrr + w.
				int w = 10 + spr[4] * gfig;
				int rrrr = xx + moneyW - w;

				apdat_.resCom_.seb[79].DrawFrame(g, 
					rrrr, 
				                                 yy + 4 + 1, 
					apdat_.resCom_.img, 16, -1);
				
				apdat_.DrawNumImage(g, 79, udat_.gm_.getTresureNum_, 
				                    rrrr + w, 
				                    yy + 4 + strExtY, 
				                    0, 4);							
			}
			
			// ここにユーザー追加描画
			FormBase form2 = formMan_.GetTopForm();
			// The game manager draws its own layer only in state 0 when the top form has id 2.
			if (form2.GetId() == 2 && state_ == 0) {
				udat_.gm_.Draw(g);
			}
			
			// In game-manager state 10, the clock is drawn again over the game manager's layer.
			if (udat_.gm_.state_ == 10) {
				int time2x2 = 41;
				int time2y2 = 21;

				g.DrawImage(apdat_.resCom_.img[32], 0, time2y2 - 1, 0, 20, 81, 13);

				if (!udat_.gm_.halfTime) {
					apdat_.DrawSeb(g, 3 + 1, time2y2 - 1, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 0);
				} else {
					apdat_.DrawSeb(g, 3 + 1, time2y2 - 1, apdat_.resCom_.seb[49], apdat_.resCom_.img[52], 1);
				}		

				gameTime = (int)udat_.gm_.gameTime_;
				apdat_.DrawNumImage(g, 29, gameTime / 60, time2x2, time2y2, 0, 4);
				apdat_.DrawSeb(g, time2x2, time2y2, apdat_.resCom_.seb[29], apdat_.resCom_.img[101], 10);
				apdat_.DrawNumImage(g, 29, (long)gameTime % 60 / 10, time2x2 + 13, time2y2, 0, 4);
				apdat_.DrawNumImage(g, 29, (long)gameTime % 60 % 10, 21+time2x2, time2y2, 0, 4);
			}
		    draw_time = JSystem.CurrentTimeMillis() - oldTime;
		    
		    // 応答速度のデバッグ
		    if (Config.DEBUG_CMD && UserData.DEBUG_DISPFPS == 1) {
				apdat_.DrawNumImage (g, 23, string.Empty, FormManager.GetInstance ().GetFps(),
									string.Empty, 5, 25, 0);
		    }
		}
		
		/// <summary>
		/// MATCH_ELSE and LEAGUE are resolved first and ignore the wait counter. MATCH_ELSE always
		/// clears the player; LEAGUE takes the current kicker unless its flag_ passes the check
		/// with STATE_BONUS_NP_LV2.
		/// </summary>
		public void SetStatusPlayer() {
			if (udat_.gm_.state_ == STATE_BONUS_MATCH_ELSE || udat_.gm_.state_ == STATE_BONUS_LEAGUE) {
				this.statusPlayer_ = null;
				
				if (udat_.gm_.state_ == STATE_BONUS_MATCH_ELSE) {
					return;
				}
				
				this.statusPlayer_ = udat_.gm_.GetPkbKickPlayer();
				if (BitUtil.Check(this.statusPlayer_.GetPlayerData().flag_, STATE_BONUS_NP_LV2)) {
					this.statusPlayer_ = null;
				}
				
				return;
			}
			
			// After a non-null choice, the next 5 calls only count down and keep the current
			// player.
			if (statusPlayerChangeWait_ > 0) {
				statusPlayerChangeWait_--;
				return;
			}
			
			this.statusPlayer_ = null;
			// Game-manager state 8 shows team 0's last kicker in the first half with gameState_ 1,
			// or team 1's in the second half with gameState_ 0. It returns before the wait counter
			// is set.
			if (this.udat_.gm_.state_ == 8) {
				if (!this.udat_.gm_.halfTime && this.udat_.gm_.gameState_ == 1) {
					this.statusPlayer_ = this.udat_.teams_[0].players_[this.udat_.teams_[0].lastKickeer_];
				} else if (this.udat_.gm_.halfTime && this.udat_.gm_.gameState_ == 0) {
					this.statusPlayer_ = this.udat_.teams_[1].players_[this.udat_.teams_[1].lastKickeer_];
				}
				return;
			}
			// Takes the first team whose player 0 data fails the check with 16, then the first
			// player of that team whose flag_ passes the check with 4194304. Only players_[0]'s
			// data decides whether a team is skipped.
			if (this.udat_.gm_.state_ == 7) {
				for (int i = 0; i < this.udat_.teams_.Length; i++) {
					if (this.statusPlayer_ == null) {
						PlayerData playerData = this.udat_.teams_[i].players_[0].GetPlayerData();
						if (!BitUtil.Check(playerData.flag_, 16)) {
							for (int j = 0; j < this.udat_.teams_[i].players_.Length; j++) {
								Player player = this.udat_.teams_[i].players_[j];
								if (BitUtil.Check(player.flag_, 4194304)) {
									this.statusPlayer_ = player;
									break;
								}
							}
						}
					}
				}
				return;
			}
			// Shows the current kicker unless its data flag_ passes the check with 16. No wait is
			// started.
			if (this.udat_.gm_.state_ == 12) {
				Player pkbKickPlayer = this.udat_.gm_.GetPkbKickPlayer();
				if (!BitUtil.Check(pkbKickPlayer.GetPlayerData().flag_, 16)) {
					this.statusPlayer_ = pkbKickPlayer;
				}
				return;
			}
			// The first half reads team 0: gameState_ 0 takes the passer, 1 takes the player with
			// actId_ 2, and otherwise the first receiver. The second half reads team 1 with the
			// first two cases swapped.
			if (!this.udat_.gm_.halfTime) {
				if (this.udat_.gm_.gameState_ == 0) {
					this.statusPlayer_ = this.udat_.teams_[0].GetPasser();
				} else if (this.udat_.gm_.gameState_ == 1) {
					for (int k = 0; k < this.udat_.teams_[0].players_.Length; k++) {
						if (this.udat_.teams_[0].players_[k].actId_ == 2) {
							this.statusPlayer_ = this.udat_.teams_[0].players_[k];
							break;
						}
					}
				} else if (this.udat_.teams_[0].players_receive_.Size() > 0) {
					this.statusPlayer_ = (Player)this.udat_.teams_[0].players_receive_.FirstElement();
				}
			} else if (this.udat_.gm_.gameState_ == 0) {
				int l = 0;
				while (l < this.udat_.teams_[1].players_.Length) {
					if (this.udat_.teams_[1].players_[l].actId_ == 2) {
						this.statusPlayer_ = this.udat_.teams_[1].players_[l];
						break;
					}
					l++;
				}
			} else if (this.udat_.gm_.gameState_ == 1) {
				this.statusPlayer_ = this.udat_.teams_[1].GetPasser();
			} else if (this.udat_.teams_[1].players_receive_.Size() > 0) {
				this.statusPlayer_ = (Player)this.udat_.teams_[1].players_receive_.FirstElement();
			}
			// The wait starts before the filter below, so a player cleared by that filter still
			// holds a null panel for 5 calls.
			if (this.statusPlayer_ != null) {
				this.statusPlayerChangeWait_ = 5;
			}
			if (this.statusPlayer_ != null) {
				PlayerData playerData2 = this.statusPlayer_.GetPlayerData();
				// Clears the player when the data flag_ passes the check with 16 or the player
				// flag_ passes the check with 2097152.
				if (BitUtil.Check(playerData2.flag_, 16) || BitUtil.Check(this.statusPlayer_.flag_, 2097152)) {
					this.statusPlayer_ = null;
				}
			}
		}
	}
}
