/*
 * Draws the facility dialogs of a sub-form, choosing one layout from the current `type_`. The
 * layouts are a scrolling list of facilities to strengthen, a scrolling list of facilities to
 * build, a build or invest confirmation, an animated level-up result, a facility information sheet
 * and a demolish confirmation; any other type is handed to `_draw4_1`. The list screens read the
 * shared `ary1`, `scrollValue_` and `select_`, while the single-facility screens read
 * `apdat_.tenantData_[tenantDataId_]`. Each list row registers a touch area tagged with its index,
 * and the level-up screen is timed by `frame_` against `TLUP_ANIME_TIME`. Every `PushFontSize` is
 * paired with a `BackFontSize`, and every `ClipRect` with a `PopClip`, so later drawing keeps the
 * font and clip it started with.
 */
namespace form {
	using bririlin.unity;
	using bririlin.unity.ui;
	using bririlin.unity.surface;
	using System;
	using game;
	using surface;
	using Graphics = bririlin.unity.ui.Graphics;

    public partial class SubForm : MyFormBase, java.lang.JRunnable {

    /// <summary>
    /// Each branch draws a complete window for one dialog type. The level-up branch returns
    /// straight after registering its touch, and the final else passes every remaining type to
    /// `_draw4_1`.
    /// </summary>
    private void _draw4(Graphics g)	{ //施設
		// The position variables start at zero and are reassigned for each panel. The
		// `localOdrawX`/`localX`/`localY` group holds a panel's origin, and `drawX`/`drawY` hold
		// the position of the current item inside it.
		int OdrawX = 0, OdrawY = 0;			
		int drawX = OdrawX;
		int drawY = OdrawY;
		int localOdrawX = OdrawX;
		int localX = OdrawX;
		int localY = OdrawY;

		bririlin.unity.ui.Font backupFont = g.GetFont(null);
		// Strengthen list: three rows of facilities from `ary1`, a scrollbar, a cursor on the
		// selected row and a footer naming the selected facility.
		if (type_ == TYPE_TENANT_STRENGTH) {
			apdat_.DrawWindow(g, 220 + 8, 176, 0, "施設の強化");
			apdat_.DrawBox(g, 15, TYPE_TRAINING_TOP, 224, 171);
			g.SetColor(SC_WINDOW_BLACK);
			
			localX = 18;
			localY = TYPE_TRADE_SUCCESS;
			
			// The loop starts at the first visible item. `scrollIndex` is the on-screen slot from
			// 0 to 2, and the loop stops at slot 3 or at the end of `ary1`, whichever comes first.
			for (int i=scrollValue_ ; i < ary1.Size() ; i++)	{
				int scrollIndex = i-scrollValue_;
				if (scrollIndex>=3)
					break;
				
				drawX = localX;
				// Rows are stacked `TYPE_MATCHEND` pixels apart; for example, slot 2 is drawn at
				// `localY + 2*TYPE_MATCHEND`.
				drawY = localY + scrollIndex*TYPE_MATCHEND;

				//自施設or2Store	
				data.TenantData tData = (data.TenantData)ary1.ElementAt(i);				
				// Ordinary facilities get the shared map-chip window. Training-area and stadium
				// facilities get a hand-drawn framed picture instead.
				if (!tData.IsTAreaOrStadiumTenant()) {
					Draw_maphcipWindow(g, drawX, drawY, TYPE_LUCKYTARGET, TYPE_MATCHNEXT, 17, 2, tData);
				} else {//特殊施設
					int width = TYPE_LUCKYTARGET;
					int height = TYPE_MATCHNEXT;
					
					//施設画像
					g.SetColor(Graphics.GetColorOfRGB(0xb5, 0xdb, 0xa6));
					// The outline is drawn one pixel short in each direction, and the fill is
					// inset by one pixel. Together they cover exactly `width` × `height`.
					g.DrawRect(drawX,drawY, width - 1,height - 1);
					g.SetColor(Graphics.GetColorOfRGB(0xdb, 0xf9, 0xcf));
					g.FillRect(drawX + 1, drawY + 1, width - 2, height - 2);

					// Clips to the inside of the frame so the picture cannot spill over the
					// border. This clip is released by the `PopClip` below.
					g.ClipRect(drawX+1, drawY+1, width-2, height-2, true);
					
					if (tData.id_==data.TenantData.TENANT_ID_STADIUM) {//スタジアム
						int x = drawX + TYPE_SPONSOR_CONTRACT;
						int y = drawY + TYPE_MATCHNEXT;
						int seb_index = 0;
						
						//チームのスタジアム数でアイコンを変更
						data.TeamData tData_ = apdat_.tData_[0];
						// The stadium icon variant depends on `stadium_` of team 0. A value of 1
						// gives offset 0, and every other value gives offset 2.
						if (tData_.stadium_==1) {
							seb_index = 0;
						} else if (tData_.stadium_==0) {
							seb_index = 2;
						} else {
							seb_index = 2;
						}
						
						// The same offset is added to both the sprite-entry index and the image
						// index, so the two stay paired.
						apdat_.DrawSeb( g, x, y, apdat_.resCom_.seb[TYPE_WORLDMAP_LEAGUESELECT+seb_index], apdat_.resCom_.img[DEF_WSIZE_H4+seb_index], 0);
					} else if (tData.id_==data.TenantData.TENANT_ID_TRAININGAREA || tData.id_==data.TenantData.TENANT_ID_TRAININGAREA_SPRED) {//トレーニング施設
						// The trailing arguments pick a source rectangle, starting 28 pixels down,
						// out of event image 11.
						g.DrawImage( apdat_.resEvent_.img[11], drawX, drawY, 0, 28, TYPE_LUCKYTARGET, TYPE_LEAGUESELECT_NEW);
					}
					
					g.PopClip();
				}
				
				//new
				if (tData.IsNew())
					Draw_newMark(g, drawX, drawY, frame_);
				
				//lv
				if (g.IsRenderModeEnable()) {
					// Only when render mode is enabled, a translucent black strip is drawn behind
					// the level label. The colour is then reset to opaque black for the drawing
					// that follows.
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, TYPE_TRADE_CHECK));
					g.FillRect(drawX+1,drawY+1+21, 94, 13);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0, 255));
				}
				// The level label image is drawn first, and the level number is drawn 24 pixels to
				// its right.
				g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], drawX+1, drawY+1+24);
				apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData.lv_, drawX+1+24, drawY+1+24 -2, 0, 2);
				
				// At maximum level an image replaces the cost. Below it, the strengthen cost is
				// drawn in colour `TYPE_TEAM_INFO`, or in colour 91 when `ChPayMoney` reports the
				// player cannot pay it.
				if (tData.IsMaxLv()) {
					g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], drawX+TYPE_GET_INJURY-40, drawY+24+2);
				} else {
					int col = TYPE_TEAM_INFO;
					if (!apdat_.ChPayMoney(tData.GetStrengthCost()))
						col = 91;
					
					apdat_.Draw_money(g, drawX+TYPE_GET_INJURY, drawY+24, tData.GetStrengthCost(), col, 4);
				}
				
					// When `state_` is 2, the info panel beside the picture gets a grey border and
					// fill. Every other state gets the light colours.
					if (tData.state_ == 2) {//recover
						g.SetColor(Graphics.GetColorOfRGB(0x82,0x83,0x83));
					} else {
						g.SetColor(Graphics.GetColorOfRGB(TYPE_LUCKYTARGET_TRIAL,0x99,0xec));
					}
					g.DrawRect(drawX+TYPE_LUCKYTARGET, drawY, 106, 35);
					if (tData.state_ == 2) {//recover
						g.SetColor(Graphics.GetColorOfRGB(0xba,0xba,0xba));
					} else {
						g.SetColor(Graphics.GetColorOfRGB(0xf8,0xfc,0xfe));
					}
					g.FillRect(drawX+TYPE_LUCKYTARGET+1, drawY+1, 105, 34);

				// Only the selected row gets the highlight fill, and it is drawn before the text
				// so the text stays on top.
				if (i==select_)	{
					g.SetColor( SC_WINDOW_SELECT );
					g.FillRect( drawX+TYPE_LUCKYTARGET_PRIZELIST, drawY+3, 101, 30 );
				}

				// Registers touch area 11 over the whole row. The tag ORs the item index with
				// 131072 (bit 17), so the index can be read back from the low bits as long as it
				// stays below 131072.
				surface.GameView.AddTouch(g, 11, drawX+TYPE_LUCKYTARGET_PRIZELIST-30-TYPE_TICKET_PRICE, drawY+3, 241, 30, 131072|i);
				
				//recover
				if (tData.state_ == 2) {
					if (Jp()) {
						//name
						g.SetColor( SC_WINDOW_BLACK );
						g.DrawString(tData.name_, drawX+149, drawY+5, Graphics.HCENTER);
						
						//強化中
						g.SetColor( SC_WINDOW_BLACK );
						g.DrawString("強化中", 134, drawY+21);
						
						// `RateConvert` maps `stateCnt_` from the range 0..200 onto
						// 0..`TYPE_WORLDMAP` for the progress number drawn next.
						int rate = GameUtil.RateConvert(tData.stateCnt_, 0,200, 0,TYPE_WORLDMAP, true);
						apdat_.DrawNumImage(g,TYPE_MATCHNEXT,rate,drawX+175,drawY+21+1, 0, 4);
						apdat_.DrawSeb(g, drawX+175+1, drawY+21+1, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
					} else {
						g.SetColor( SC_WINDOW_BLACK );
						// The non-Japanese layout shrinks the name to size 11. It then restores
						// the previous size so the following text is not affected.
						PushFontSize(g,11);
						g.DrawString(tData.name_, drawX+149, drawY+5, Graphics.HCENTER);
						BackFontSize(g);

						g.SetColor( SC_WINDOW_BLACK );
						// `cx` and `cy` are only horizontal shifts here: `cx` moves the label, and
						// `cy` moves the number and its icon 10 pixels right.
						int cx=UPARROW_ADDH, cy=10;
						PushFontSize(g,10);
						g.DrawString("強化中", 134+cx, drawY+21+1);
						BackFontSize(g);
						
						int rate = GameUtil.RateConvert(tData.stateCnt_, 0,200, 0,TYPE_WORLDMAP, true);
						apdat_.DrawNumImage(g,TYPE_MATCHNEXT,rate,drawX+175+cy,drawY+21+1, 0, 4);
						apdat_.DrawSeb(g, drawX+175+1+cy, drawY+21+1, apdat_.resCom_.seb[90], apdat_.resCom_.img[131], 1);
					}
				} else {
					g.SetColor( SC_WINDOW_BLACK );
					if (Jp()) {
						g.DrawString(tData.name_, drawX+149, drawY+12, Graphics.HCENTER);
					} else {
						PushFontSize(g, 11);
						g.DrawString(tData.name_, drawX+149, drawY+12, Graphics.HCENTER);
						BackFontSize(g);
					}
				}
			}
			
			// The scrollbar shows a window of 3 rows over item indices 0 to `ary1.Size() - 1`,
			// positioned by `scrollValue_`.
			apdat_.DrawVerticalScroll2(g, 220+5+1, TYPE_TRADE_CHECK, 3, 110,
					scrollValue_, ary1.Size() - 1, 3);

			// A second pass over the same visible rows draws the selection cursor after the rows
			// and the scrollbar, so the cursor sits on top of both.
			for (int i=scrollValue_ ; i < ary1.Size() ; i++)	{
				int scrollIndex = i-scrollValue_;
				if (scrollIndex>=3)
					break;
				
				drawX = localX;
				drawY = localY + scrollIndex*TYPE_MATCHEND;
				
				if (i==select_) {
					apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw(g, drawX+200+5, drawY+18+2, apdat_.resCom_.img, -1);
				}
			}
			
			// The footer describes the selected item. `select_` must already be a valid index into
			// `ary1`, because this branch does not clamp it.
			data.TenantData tData1 = (data.TenantData)ary1.ElementAt(select_);
			localOdrawX = 12;
			localX = localOdrawX + 0;
			localY = 178;

			//施設
			g.SetColor(Graphics.GetColorOfRGB(0xbf, 0xcb, 0xef));
			g.DrawRect(localX+0, localY, 214, 36);
			g.SetColor(Graphics.GetColorOfRGB(0xf3, 0xf5, 0xff));
			g.FillRect(localX+1, localY+1, 213, 35);
						
			drawY = localY+0;
			int Y_MARGIN = 5;

			g.SetColor( Graphics.GetColorOfRGB( 0x9f, 0xa0, 0xa2 ) );
			if (Jp()) {
				// `LT` puts the facility name into the `<0>` placeholder of the message.
				g.DrawString(LT("タッチで<0>を強化します", tData1.name_), 120, drawY+Y_MARGIN, Graphics.HCENTER);
				g.DrawString("収入や獲得ptが上昇します", 120, drawY+16+Y_MARGIN, Graphics.HCENTER);
			} else {
				PushFontSize(g, 11);
				g.DrawString(LT("タッチで<0>を強化します", tData1.name_), 120, drawY+Y_MARGIN, Graphics.HCENTER);
				g.DrawString("収入や獲得ptが上昇します", 120, drawY+16+Y_MARGIN, Graphics.HCENTER);
				BackFontSize(g);
			}


		} else if (type_ == TYPE_TENANT_VAC) { //施設の建設
			// `YY` makes the window 15 pixels taller. Contents are shifted by `YY/2` (7 in integer
			// division) to keep them centred in the larger frame.
			int YY = 15;//adjust_param
			apdat_.DrawWindow(g, 220 + 8, DEF_WSIZE_H1 + YY, 0, "施設の建設", 0, false);
			apdat_.DrawBox(g, 15, TYPE_FAN_FANACT - YY / 2, 224, TYPE_FAN_FANACT - YY / 2 + TYPE_WORLDMAP + YY);

			// Clamps `select_` into 0..`Size()-1` before it is used to index `ary1` below.
			select_ = main.AppData.Clamp(select_, 0, ary1.Size() - 1);
			localOdrawX = TYPE_LEAGUESELECT_NEW;
			localX = localOdrawX + 0;
			localY = TYPE_FAN_FANACT- YY/2;//adjust
			g.SetColor(SC_WINDOW_BLACK);

			
			// Shows up to five rows starting at `scrollValue_`. Rows are 21 pixels apart and begin
			// 17 pixels below the box top.
			for (int i=scrollValue_ ; i < ary1.Size() ; i++)	{
				int scrollIndex = i-scrollValue_;
				if (scrollIndex>=5)
					break;
				drawX = localX;
				drawY = localY + 17+ scrollIndex*21;
				data.TenantData tData = (data.TenantData)ary1.ElementAt(i);
				
				//施設アイコン
				this.Draw_tenantBuildIcon(g, tData.icon_, drawX, drawY+1);
				//背景
				if (i==select_)	{
					g.SetColor( SC_WINDOW_SELECT );
					g.FillRect( drawX+16+1, drawY+0, 161, 19 );
				}
				
				// The touch rectangle starts at `drawX - 39`, so it also covers the icon and the
				// new mark to the left of the highlight. It is 233 pixels wide and reuses the
				// 131072|index tag scheme.
				surface.GameView.AddTouch(g, 11, (drawX+16+1-16 -40), drawY+0, 240-7, 19, 131072| i);

				//new
				if (tData.IsNew())
					Draw_newMark(g, drawX -7, drawY + 2+1, frame_);

				g.SetColor(SC_WINDOW_BLACK);
				if (Jp()) {
					g.DrawString(tData.name_, drawX +18, drawY+2+1);
				} else {
					// `GetLimitFontSize` picks a size between 11 and 9 so the name fits its width.
					// Adding `(12-font_size_)/2` centres smaller text on the 12-pixel line; for
					// example, size 9 moves it down 1 pixel and size 11 moves it 0.
					int font_size_ = udat_.GetLimitFontSize(g, tData.name_, TYPE_TICKET_PRICE, 11, 9);
					PushFontSize(g, font_size_);
					g.DrawString(tData.name_, drawX +18, drawY+2+1 + (12-font_size_)/2);
					BackFontSize(g);
				}
				
				if (Jp()) {
					// Affordable build costs use colour `TYPE_TEAM_INFO` with the matching
					// currency sprite. Unaffordable ones switch to colour 91 and a different
					// image.
					if (apdat_.ChPayMoney(tData.GetBuildCost())) {//建設
						apdat_.DrawNumImageComma(g, TYPE_TEAM_INFO, tData.GetBuildCost(), drawX+145-12-1, drawY+3+1, 0, 0, 4);
						apdat_.DrawSeb(g, drawX+145-12, drawY+3+1, apdat_.resCom_.seb[TYPE_TEAM_INFO], apdat_.resCom_.img[TYPE_YEAR_BEST_ELEVEN], 17);
					} else {
						apdat_.DrawNumImageComma(g, 91, tData.GetBuildCost(), drawX+145-12-1, drawY+3+1, 0, 0, 4);
						apdat_.DrawSeb(g, drawX+145-12, drawY+3+1, apdat_.resCom_.seb[91], apdat_.resCom_.img[TYPE_EVENT_REPRESENTAION_PLAYER], 17);
					}
				} else {
					int x = 10;
					if (apdat_.ChPayMoney(tData.GetBuildCost())) {//建設
						apdat_.Draw_money(g, drawX+145-12+x+9, drawY+3+1, tData.GetBuildCost(), TYPE_MATCHNEXT, 4);
					} else {
						apdat_.Draw_money(g, drawX+145-12+x+9, drawY+3+1, tData.GetBuildCost(), 91, 4);
					}
				}
				// Counts how many placed tenants are of this facility type. Entries whose `state_`
				// is 0 are skipped, so they do not add to the count shown after 個.
				int num = 0;
				for (int j=0 ; j < udat_.tenants_.Length ; j++) {
					game.Tenant tnt = udat_.tenants_[j];
					if (tnt.state_ == 0)
						continue;

					if (tnt.tenantDataId_ == tData.id_) {
						num++;
					}
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LT("個", num), drawX+177, drawY+2+1, Graphics.RIGHT);
				
				if (i==select_) {
					apdat_.resCom_.seb[63].Draw(g, drawX-9, drawY+9+1, apdat_.resCom_.img, -1);
				}

			}
			
			// Scrollbar for the build list, showing 5 rows, with its top and length shifted by
			// `YY` to match the taller box.
			apdat_.DrawVerticalScroll2(g, 220+5+1, 50- YY/2, 3, TYPE_WORLDMAP_LEAGUESELECT+YY, 
					scrollValue_, ary1.Size() - 1, 5);
			
			// The detail panel below the list describes the selected facility. The clamp above
			// keeps this index in range.
			data.TenantData tData1 = (data.TenantData)ary1.ElementAt(select_);
			localOdrawX = 14;
			localX = localOdrawX + 0;
			localY =  151+YY/2;

			g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7,0xff,0xff));
			g.DrawRect(localX+0, localY, 212-1, 61);
			g.SetColor(Graphics.GetColorOfRGB(TYPE_FADE_IN2,0xe2,0xf0));
			g.DrawRect(localX+1, localY+1, 212-3, 61-2);
			g.SetColor(Graphics.GetColorOfRGB(TYPE_UnityShow,0xef,0xa7));
			g.FillRect(localX+2, localY+2, 212-4, 61-3);


			localOdrawX = 17;
			localX = localOdrawX + 0;
			localY = 154+YY/2;
			
			int tw = TYPE_YEAR_STUDIO, th = TYPE_TRAINING_COMBI_DIC_FROMINFO;	
			
			g.SetColor(Graphics.GetColorOfRGB(0x00,TYPE_INFO_ITEMALL,0xb6));
			g.DrawRect(localX+0, localY+0, tw-1, th-1);
			g.SetColor(Graphics.GetColorOfRGB(0xdb,0xf9,0xcf));
			g.FillRect(localX+1, localY+1, tw-2, th-2);

			// Clips the map-chip preview to the inside of its frame, until the `PopClip` after the
			// chip loop.
			g.ClipRect(localX+2, localY+1, tw-3, th-4, true);


						
			// Centres a 60-pixel-wide chip group in the `tw`-wide box. It also moves the group
			// down so its bottom sits 11 pixels above the box's lower edge, measured from the
			// group's 60-pixel height.
			localOdrawX = localOdrawX + tw/2 -60/2;
			localX = localOdrawX + 0;
			localY = localY+th-60+11;
					
			// Lays out four map chips as an isometric diamond: i=0 at (0,0), i=1 at (-30,+15), i=2
			// at (+30,+15) and i=3 at (0,+30).
			for (int i=0 ; i < 4 ; i++) {
				drawX = localX + i/2 * 30 - i%2 * 30;
				drawY = localY + i/2 * 15 + i%2 * 15;
					
				data.MapchipMain mapchip = null;
				// `img_` holds four map-chip indices, one for each diamond position. Each index
				// selects a `MapchipMain` entry, which names the sprite entry and image to draw.
				mapchip = apdat_.mapchipMain_[tData1.img_[i]];
				apdat_.DrawSeb(g, drawX, drawY, apdat_.resMapChipMain_.seb[mapchip.seb_], apdat_.resMapChipMain_.img[mapchip.img_], 0);
				
			}
			g.PopClip();
			
			localOdrawX = 17;
			localX = localOdrawX + 0;
			localY = 154+YY/2;
			
			g.SetColor( Graphics.GetColorOfRGB( 0x9e, 0xe2, 0xfd ) );
			g.FillRect(localX+2, localY+40, 100, 14);
			g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], localX+35, localY+TYPE_FAN_BONUS_FANNUM);
			apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData1.lv_, localX+35+24, localY+TYPE_FAN_BONUS_FANNUM-2, 0, 2);
			
			
			
			localOdrawX = 121;
			localX = localOdrawX + 0;
			localY = 154+YY/2;

			g.SetColor(Graphics.GetColorOfRGB(0x00,TYPE_INFO_ITEMALL,0xb6));
			g.FillRect(localX+0, localY, 101+1, 55+1);
			
			drawX = TYPE_MIGRATION;
			drawY = localY + 5;
			// In the non-Japanese layout, `cy` holds the font size. `(12-cy)/2` recentres the
			// smaller text, so size 9 gives a 1-pixel shift plus 1, and size 10 gives 1.
			int cy;
			if (Jp()) {
				g.SetColor( Graphics.GetColorOfRGB( 0x9e, 0xc4, 0xff ) );
				g.DrawString( "収入", drawX, drawY);
				g.SetColor( Graphics.GetColorOfRGB( 0xfe, 0xfe, 0xfe ) );
				
				g.DrawString( YEN("万", tData1.paramUsePrice_), drawX+TYPE_SUPERVISOR_YEAREND, drawY, Graphics.RIGHT);
				
				g.SetColor( Graphics.GetColorOfRGB( 0x9e, 0xc4, 0xff ) );
				g.DrawString( "/利用", drawX+TYPE_TRADE_TOP, drawY);
				
			} else {
				cy = 9;
				PushFontSize(g, cy);
				g.SetColor( Graphics.GetColorOfRGB( 0x9e, 0xc4, 0xff ) );
				g.DrawString( "収入", drawX, drawY+(12-cy)/2+1);
				BackFontSize(g);
									
				cy = 10;
				PushFontSize(g, cy);
				g.SetColor( Graphics.GetColorOfRGB( 0xfe, 0xfe, 0xfe ) );
				g.DrawString( YEN("万", tData1.paramUsePrice_), drawX+TYPE_SUPERVISOR_YEAREND+9, drawY+(12-cy)/2, Graphics.RIGHT);
				BackFontSize(g);

				cy = 9;
				PushFontSize(g, cy);
				g.SetColor( Graphics.GetColorOfRGB( 0x9e, 0xc4, 0xff ) );
				g.DrawString( "/利用", drawX+TYPE_TRADE_TOP+9, drawY+(12-cy)/2+1);
				BackFontSize(g);
			}

			localOdrawX = TYPE_RESTORE;
			localX = localOdrawX + 0;
			localY = 175+YY/2;

			g.SetColor(Graphics.GetColorOfRGB(0xff,0xe5,0x95));
			g.DrawRect(localX+0, localY, 98-5, 35-5);
			g.SetColor(Graphics.GetColorOfRGB(0xfd,0xfc,0xca));
			g.FillRect(localX+1, localY+1, 97-5, 34-5);

			g.DrawImage(apdat_.resCom_.img[170], localX+20, localY+2);
			

			localOdrawX = 137;
			localX = localOdrawX + 0;
			localY =  189+YY/2;
			
			// Draws the two research values side by side, `TYPE_FAN_FANACT_EF3` pixels apart. Each
			// gets its icon frame from `RESEARCHP_ICON[i]`.
			for (int i=0 ; i < 2; i++) {
				drawX = localX + TYPE_FAN_FANACT_EF3*i;
				drawY = localY;

				apdat_.DrawSeb(g, drawX, drawY, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], game.UserData.RESEARCHP_ICON[i]);
				apdat_.DrawNumImage(g, TYPE_TEAM_INFO, tData1.paramResearch_[i], drawX+26, drawY+3, 0, 2);
			}
			// This fetches the same selected element as `tData1` once more, for the explanation
			// text.
			data.TenantData tData2 = (data.TenantData)ary1.ElementAt(select_);


			g.SetColor(SC_WINDOW_BLUE);
			if (Jp()) {
				// The non-Japanese explanation is raised 6 pixels.
				g.DrawString2(tData2.explain_, 120, 223+YY/2, Graphics.HCENTER);
			} else {
				g.DrawString2(tData2.explain_, 120, 223+YY/2-6, Graphics.HCENTER);
			}
			
		} else if (type_ == 73 || type_ == TYPE_TENANT_STRENGTH2) {//施設の投資&LvUP
			apdat_.DrawWindow(g, 220 + 8, 170+6, 0, "確認");
			apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT, 230, DEF_WSIZE_W5);

			data.TenantData tData1 = apdat_.tenantData_[tenantDataId_];
			
			localOdrawX = 18;
			localX = localOdrawX + 0;
			localY = TYPE_TRADE_SUCCESS;
			g.DrawImage( apdat_.resCom_.img[TYPE_MIGRATION], localX , localY );
			apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData1.lv_, localX+24, localY-2, 0, 2);
			
			localOdrawX = TYPE_TRAINING_T;
			localX = localOdrawX + 0;
			localY = TYPE_TRADE_EF;
			g.SetColor( SC_WINDOW_BLACK );
			if (Jp()) {
				g.DrawString(tData1.name_, localX, localY);
			} else {
				int font_size_ = udat_.GetLimitFontSize(g, tData1.name_, TYPE_FADE_OUT2, 11, 9);
				PushFontSize(g, font_size_);
				g.DrawString(tData1.name_, localX, localY + (12-font_size_)/2);
				BackFontSize(g);
			}

			// Upkeep cost is shown only for ordinary facilities, not for training-area or stadium
			// ones.
			if (!tData1.IsTAreaOrStadiumTenant()) {
				g.SetColor( SC_WINDOW_BLUE );
				if (Jp()) {
					g.DrawString( "維持費", 149, localY);
				} else {
					PushFontSize(g, 10);
					g.DrawString( "維持費", 145+0, localY+1);
					BackFontSize(g);
				}
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( YEN("万", tData1.paramKeepCost_), 225, localY, Graphics.RIGHT);
			}
			localOdrawX = 30;
			localX = localOdrawX + 0;
			localY = TYPE_NEWGAME2;
			g.DrawImage(apdat_.resEvent_.img[11], localX+0 , localY+0);
			
			localOdrawX = TYPE_SUPERVISOR_DATA;
			localX = localOdrawX + 0;
			localY = TYPE_TRAINING_INIT;

			g.SetColor(Graphics.GetColorOfRGB(0xb5,0xdb,0xa6));
			g.DrawRect(localX, localY, 121, 75);
			g.SetColor(Graphics.GetColorOfRGB(0xdb,0xf9,0xcf));
			g.FillRect(localX+1, localY+1, 121-1, 75-1);
			// This clip covers the picture frame and stays active through both branches below. It
			// is popped once after them.
			g.ClipRect(localX, localY, 121+1, 75+1, true);

			localX += 31;
			localY += 16;

			//体験画像
			if (!tData1.IsTAreaOrStadiumTenant()) {
				for (int i=0 ; i < 4 ; i++) {
					drawX = localX + i/2 * 30 - i%2 * 30;
					drawY = localY + i/2 * 15 + i%2 * 15;							
										
					data.MapchipMain mapchip = null;
					// If there is no facility data, the chips fall back to four consecutive map
					// chips starting at `mapchip_vacant.id_`.
					if (tData1 != null) {
						mapchip = apdat_.mapchipMain_[tData1.img_[i]];
					} else {
						mapchip = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
					}
					apdat_.DrawSeb(g, drawX, drawY, apdat_.resMapChipMain_.seb[mapchip.seb_], apdat_.resMapChipMain_.img[mapchip.img_], 0);
				}
			} else {
				if (tData1.id_==data.TenantData.TENANT_ID_STADIUM) {//スタジアム
					drawX = TYPE_REVIEW;
					drawY = 140;
					int seb_index = 0;
					
					//チームのスタジアム数でアイコンを変更
					data.TeamData tData_ = apdat_.tData_[0];
					if (tData_.stadium_ == 1) {
						seb_index = 0;
					} else if (tData_.stadium_ == 0) {
						seb_index = 2;
					} else {
						seb_index = 2;
					}
					
					apdat_.DrawSeb( g, drawX, drawY, apdat_.resCom_.seb[TYPE_WORLDMAP_LEAGUESELECT+seb_index], apdat_.resCom_.img[DEF_WSIZE_H4+seb_index], 0);
				} else if (tData1.id_==data.TenantData.TENANT_ID_TRAININGAREA || tData1.id_==data.TenantData.TENANT_ID_TRAININGAREA_SPRED) {//トレーニング施設
					drawX = TYPE_SUPERVISOR_DATA;
					drawY = TYPE_FADE_IN2;
					
					// Draws a source rectangle of event image 11 as the training-area picture,
					// then outlines it with a coloured frame.
					g.DrawImage( apdat_.resEvent_.img[11], drawX, drawY, 0, 16, TYPE_ANNOUNCE_NETBATTLE_GETCOIN, TYPE_TRADE_CHECK);					
					g.SetColor(Graphics.GetColorOfRGB(0x90, MOVETOBUS_END, 0xa3));
					g.DrawRect(drawX, drawY, 121, 63);
				}
			}
			
			g.PopClip();
			// For a build, this counts existing tenants with the same data id. Unlike the build
			// list, it does not skip entries whose `state_` is 0.
			if (type_==73) {
				int co = 0;
				game.Tenant tTenant;
				for (int i=0 ; i < udat_.tenants_.Length ; i++) {
					tTenant = udat_.tenants_[i];
					if (tTenant.tenantDataId_ == tData1.id_) {
						co++;
					}
				}
  
				if (co == 0) {
					g.SetColor( SC_WINDOW_BLUE );
					g.DrawString( "敷地内にまだありません", 120, 165, Graphics.HCENTER );
				} else {
					g.SetColor( SC_WINDOW_GRAY );
					g.DrawString( LT("個建設されている", co), 120, 165, Graphics.HCENTER );
				}
					
				g.SetColor( SC_WINDOW_BLACK );
				String tRet8 = YEN("万", tData1.GetBuildCost());
				// An unaffordable cost is wrapped in a `<co=...>` colour tag before being inserted
				// into the question drawn by `DrawString2`.
				if (!apdat_.ChPayMoney(tData1.GetBuildCost()))
					tRet8 = "<co=FF6419>"+tRet8+"</co>";
				
				g.DrawString2( LT("<0>を建設しますか", tRet8), 120, 182, Graphics.HCENTER );
			} else if (type_ == TYPE_TENANT_STRENGTH2) {
				if (!tData1.IsMaxLv()) {
					// Below maximum level, shows the current level, three small arrow sprites 9
					// pixels apart, and then `lv_ + 1`.
					localX = TYPE_TENANT_STRENGTH;
					localY = ANIME_RIGHT_X;
					g.DrawImage( apdat_.resCom_.img[TYPE_MIGRATION], localX, localY);
					apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData1.lv_, localX+24, localY-2, 0, 2);
					
					localX = 110;
					localY = 172;
					apdat_.DrawSeb(g, localX, localY, apdat_.resCom_.seb[24], apdat_.resCom_.img[27], 1);
					apdat_.DrawSeb(g, localX+9, localY, apdat_.resCom_.seb[24], apdat_.resCom_.img[27], 1);
					apdat_.DrawSeb(g, localX+18, localY, apdat_.resCom_.seb[24], apdat_.resCom_.img[27], 1);
					
					localX = 138;
					localY = ANIME_RIGHT_X;
					g.DrawImage( apdat_.resCom_.img[TYPE_MIGRATION], localX, localY);
					apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData1.lv_+1, localX+24, localY-2, 0, 2);
					
					g.SetColor( SC_WINDOW_BLACK );
					String tRet1_1 = YEN("万", tData1.GetStrengthCost());
					if (!apdat_.ChPayMoney(tData1.GetStrengthCost()))
						tRet1_1 = "<co=FF6419>"+tRet1_1+"</co>";
					
					g.DrawString2( LT("<0>に投資しますか", tRet1_1), 120, 183, Graphics.HCENTER );
				} else {
					localX = TYPE_YEAR_BEST_ELEVEN;
					localY = MOVETOBUS_END;
					g.DrawImage( apdat_.resCom_.img[TYPE_MIGRATION], localX, localY);
					apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData1.lv_, localX+24, localY-2, 0, 2);
					g.SetColor( SC_WINDOW_BLUE );
					g.DrawString("最大LVです", 120, 182, Graphics.HCENTER);
				}
			}
				
			// Buttons sit at y 201. With `select_` 0 the first button (build or invest) is
			// highlighted, and with 1 the cancel button is. At maximum level only an acknowledge
			// button is drawn.
			int  tRet3 = 201;
			if (!tData1.IsMaxLv()) {
				Draw_btmMsg_touch(g, type_==73 ? "建設する" : "投資する", 94+13+1, tRet3, (select_==0)?true:false, (select_==0)?true:false, 0);
				Draw_btmMsg_touch(g, "やめておく", 176, tRet3, (select_==1)?true:false, (select_==1)?true:false, 1);
			} else  {
				Draw_btmMsg(g, "了解", tRet3);
			}
		} else if (type_ == TYPE_TENANT_LVUP) {//施設のLVUP
			apdat_.DrawWindow(g, 220 + 8, 176, 0, "施設のLVUP");
			apdat_.DrawBox(g, 12, 136, 227, 205);
			
			data.TenantData tData1 = apdat_.tenantData_[tenantDataId_];
			
			localOdrawX = 60;
			localX = localOdrawX + 0;
			localY = TYPE_QUESTMATCH_LIST_NEW;
			Draw_maphcipWindow(g, localX, localY, TYPE_ANNOUNCE_NETBATTLE_GETCOIN, TYPE_TENANT_INFO, 31, 16, tData1);
			
			localOdrawX = 20;
			localX = localOdrawX + 0;
			localY = TYPE_TRADE_TOP;
			
			g.SetColor(Graphics.GetColorOfRGB(0x3c,0x93,0xc9));
			g.DrawRect(localX+0, localY, 202, 18);
			
			g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO,0xbb,0xff));
			g.DrawRect(localX+0, localY+0, 202, 17);
			
			g.SetColor(Graphics.GetColorOfRGB(0xf7,0xfd,0xf7));
			g.FillRect(localX+1, localY+1, 201, 16);
			
			localY = TYPE_TRADE_EF;
			// The clip height grows from 0 to 12 while `frame_` moves from `TLUP_ANIME_TIME[0]` to
			// `[1]`. This reveals the message line from the top down.
			int rate = GameUtil.RateConvert(frame_, TLUP_ANIME_TIME[0], TLUP_ANIME_TIME[1], 0, 12, true);
			g.ClipRect(0,localY, 240, rate, true);
			
			g.SetColor(SC_WINDOW_BLACK);
			// Name and new level are joined by a tab so `LT` can fill the `<0>` and `<1>`
			// placeholders; the level shown is `lv_ + 1`.
			g.DrawString( LT("<0>のレベルが<1>になった!", tData1.name_+"\t"+(tData1.lv_+1)), 120, localY, Graphics.HCENTER);
			
			g.PopClip();
			// Before `TLUP_ANIME_TIME[2]`, both characters use pose 0 with offset 0. From then on
			// they use pose 2, and the offset counts frames since that threshold.
			int ofs = 0;
			int now = 0;
			if (frame_ >= TLUP_ANIME_TIME[2]) {
				now = 2;
				ofs = frame_ - TLUP_ANIME_TIME[2];
			}
			
			
			Draw_chara(g, 172, now, 0, ofs, TYPE_LEAGUESELECT_NEW, 145);
			Draw_chara(g, 171, now, 1, ofs, 203, 145);

			int[] param0;
			int[] param1;
			int bb,cc;
			int value0, value1;
			if (page_ == 0) {
								
				//収入
				localOdrawX = 20;
				localX = localOdrawX + 0;
				localY = 160;
				
				g.SetColor(Graphics.GetColorOfRGB(0xff,0xe5,0x95));
				g.DrawRect(localX+0, localY, 109, 42);
				g.SetColor(Graphics.GetColorOfRGB(0xfd,0xfc,0xca));
				g.FillRect(localX+1, localY+1, 108, 41);
				
				localOdrawX = 26;
				localX = localOdrawX + 0;
				localY = 171;
				g.SetColor( SC_WINDOW_BLUE );
				if (Jp()) {
					g.DrawString( "収入", localX, localY);
					g.DrawString( "維持", localX, localY+17);
				} else {
					PushFontSize(g, 9);//adjust
					g.DrawString( "収入", localX, localY+1);
					g.DrawString( "維持", localX, localY+17+1);
					BackFontSize(g);
				}

				// `GetMeterParam` results are read at index 1 for the displayed value and at index
				// 6 for the increase. Meters 0 and 1 feed the income and upkeep rows.
				param0 = this.GetMeterParam(0);
				param1 = this.GetMeterParam(1);
				
				bb = param0[1];
				cc = param1[1];
					
				g.SetColor( SC_WINDOW_BLACK );
				if (Jp()) {
					g.DrawString( YEN("万", bb), localX+TYPE_TRADE_TOP, localY, Graphics.RIGHT);
					g.DrawString( YEN("万", cc), localX+TYPE_TRADE_TOP, localY+17, Graphics.RIGHT);
				} else {
					g.DrawString( YEN("万", bb), localX+TYPE_TRADE_TOP+8, localY, Graphics.RIGHT);
					g.DrawString( YEN("万", cc), localX+TYPE_TRADE_TOP+8, localY+17, Graphics.RIGHT);
				}

				localOdrawX = TYPE_RECOVERY_RECEIVE;
				localX = localOdrawX + 0;
				localY = 171;
				
				for (int i=0 ; i < 2; i++) {
					drawX = localX;
					drawY = localY + 17*i;

					int pd = i*6;
					// Each row's increase starts 6 frames after the previous one. For example, at
					// `TLUP_ANIME_TIME[2] + 3`, row 0 has `now1` = 3 and row 1 is still skipped at
					// -3.
					int now1 = frame_ - TLUP_ANIME_TIME[2] - pd;
					if (now1<0)
						continue;
					
					// Capping `now1` at 12 freezes the jump at its final frame. `SetWinCharaJamp`
					// then sets the `WIN_CHA[1]` offset used to lift the increase number.
					now1 = main.AppData.ClampMax(now1, 12);
					
					SetWinCharaJamp(now1, 0, -6, 12);

					int up0;
					if (i==0) {
						up0 = param0[6];
					} else {
						up0 = param1[6];
					}
					
					if (Jp()) {
						Draw_upParam(g, TYPE_MATCHNEXT, drawX, drawY+WIN_CHA[1], up0);
					} else {
						Draw_upParam(g, TYPE_MATCHNEXT, drawX+8, drawY+WIN_CHA[1]+1, up0);
					}					
				}
			}
			if (page_ == 0) {			
				//維持費
				localOdrawX = 131;
				localX = localOdrawX + 0;
				localY = 160;
				
				g.SetColor(Graphics.GetColorOfRGB(0xff,0xe5,0x95));
				g.DrawRect(localX+0, localY, 87, 42);
				g.SetColor(Graphics.GetColorOfRGB(0xfd,0xfc,0xca));
				g.FillRect(localX+1, localY+1, 86, 41);
				g.DrawImage( apdat_.resCom_.img[170], localX+16, localY+0-4);
				
				localOdrawX = 142;
				localX = localOdrawX + 0;
				localY = 169;

				int pd = 0;
				int now1 = 0;

				for (int i=0 ; i < 2 ; i ++) {
					
					drawX = localX;
					drawY = localY + 17*i;
					// Meters 2 and 3 supply the two research values. The base number is always
					// drawn, and only the increase waits for its delay.
					param0 = this.GetMeterParam(i+2);
					value0 = param0[1];
					
					apdat_.DrawSeb(g, drawX, drawY, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], game.UserData.RESEARCHP_ICON[i]);
					apdat_.DrawNumImage(g, TYPE_TEAM_INFO, value0, drawX+TYPE_LEAGUEINFO, drawY+3, 0, 2);
					drawX += TYPE_ITEMDROP;
					drawY += 3;
				
					
					// Research increases start 12 frames after `TLUP_ANIME_TIME[2]`, plus 6 frames
					// for the second row, so they follow the income and upkeep rows.
					pd = 12+i*6;
					now1 = frame_ - TLUP_ANIME_TIME[2] - pd;
					if (now1<0)
						continue;
					
					now1 = main.AppData.ClampMax(now1, 12);
					
					SetWinCharaJamp(now1, 0, -6, 12);
					
					value1 = param0[6];
					Draw_upParam(g, TYPE_MATCHNEXT, drawX, drawY+WIN_CHA[1], value1);
				}
			}
			if (page_ == 1) {//効果
				data.TenantData  tData2 = apdat_.tenantData_[tenantDataId_];
				// The second page lists which effects grew, based on `addv[3]` and `addv[2]`. One
				// line is placed at y 174; two lines start at 164 and are 18 pixels apart.
				int[] addv = tData2.GetLvUpAddParam();

				int num = 0;
				if (addv[3] > 0)
					num++;
				if (addv[2] > 0)
					num++;

				if (num == 2) {
					localY = 164;
				} else {
					localY = 174;
				}

				g.SetColor( SC_WINDOW_BLACK );
				if (addv[3] > 0) {
					if (Jp()) {
						g.DrawString( "つかれがとれやすくなった！", 120, localY, Graphics.HCENTER);
					} else {
						PushFontSize(g, 10);
						g.DrawString( "つかれがとれやすくなった！", 120, localY+1, Graphics.HCENTER);
						BackFontSize(g);
					}
					localY += 18;
				}
				if (addv[2] > 0) {
					if (Jp()) {
						g.DrawString( "経験値を入手しやすくなった！", 120, localY, Graphics.HCENTER);
					} else {
						PushFontSize(g, 10);
						g.DrawString( "経験値を入手しやすくなった！", 120, localY+1, Graphics.HCENTER);
						BackFontSize(g);
					}
					localY += 18;
				}
			}
			
			// Once the last animation threshold has passed, the continue cursor appears. It is
			// animated by the frames elapsed since that threshold.
			if (frame_ >= TLUP_ANIME_TIME[TLUP_ANIME_TIME.Length - 1]) {
				Draw_btmCursor(g, FW_RIGHT_X, 201+6+1, frame_ - TLUP_ANIME_TIME[TLUP_ANIME_TIME.Length - 1]);
			}
			DrawEffect(g);
			// Registers touch id 2 for the whole screen and returns, so nothing after the if-chain
			// runs for this type.
			surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			return ;
		} else if (type_ == TYPE_TENANT_INFO) { //施設情報
			DrawWindow2(g, 220+8, 176, "施設情報", 5, 20, 20, 0, WNDFLAG_BOX, 12);
			
			data.TenantData tData = null;
			if (tenantDataId_ != -1)
				tData = apdat_.tenantData_[tenantDataId_];
			
			game.Tenant tenant_ = udat_.tenants_[tenantId_];
			
			int cx; 
			int cy; 
			drawX = 17;
			drawY = TYPE_TRADE_CHECK;
			
			g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], drawX , drawY+2);
			apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData.lv_, drawX+19, drawY, 0, 1);
			

			drawX = TYPE_TRAINING_TOP;
			
			g.SetColor( SC_WINDOW_BLACK );
			if (Jp()) {
				if (tData != null) {
					g.DrawString(tData.name_, drawX, drawY);
				} else {
					g.DrawString("空き地", drawX, drawY);
				}
			} else {
				PushFontSize(g, 11);
				if (tData != null) {
					g.DrawString(tData.name_, drawX, drawY);
				} else {
					g.DrawString("空き地", drawX, drawY);
				}
				BackFontSize(g);
			}

			drawX = 154;
			drawY = TYPE_TRADE_EF;
				
			//ポイント
			int rate = GameUtil.RateConvert(tData.paramEfToFan_, 0, 10, 0, TYPE_QUESTMATCH_LIST_NEW, true);

			g.DrawImage(apdat_.resCom_.img[132], drawX, drawY, 0, 0, TYPE_TENANT_VAC, 10);
			g.DrawImage(apdat_.resCom_.img[132], drawX+1, drawY+1, 1, 10, rate, 8);

			
			localOdrawX = 15;
			localX = localOdrawX + 0;
			localY = TYPE_NEWGAME2;
			int ww = TYPE_EVENT_GETMONEY, hh = TYPE_TENANT_INFO;
			
			g.SetColor(Graphics.GetColorOfRGB(0xb5,0xdb,0xa6));
			g.DrawRect(localX+0, localY+0 ,ww-1 ,hh-1);
			g.SetColor(Graphics.GetColorOfRGB(0xdb,0xf9,0xcf));
			g.FillRect(localX+1, localY+1, ww-2, hh-2);

			// Clips the chip preview to the inside of its frame, until the `PopClip` after the
			// loop.
			g.ClipRect(localX+1, localY-0, ww-2, hh, true);
			
			localOdrawX = TYPE_MATCHEND;
			localX = localOdrawX + 0;
			localY = TYPE_LUCKYTARGET_PRIZELIST;
					
			for (int i=0 ; i < 4 ; i ++) {
				drawX = localX + i/2 * 30 - i%2 * 30;
				drawY = localY + i/2 * 15 + i%2 * 15;
					
				data.MapchipMain mapchip = null;
				
				if (tData != null) {
					mapchip = apdat_.mapchipMain_[tData.img_[i]];
				} else {
					mapchip = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
				}
				
				apdat_.DrawSeb(g, drawX, drawY, apdat_.resMapChipMain_.seb[mapchip.seb_], apdat_.resMapChipMain_.img[mapchip.img_], 0);
			}

			g.PopClip();
			localOdrawX = 15;
			localX = localOdrawX + 0;
			localY = 144;
			g.SetColor(Graphics.GetColorOfRGB(0xb5,0xdb,0xa6));
			g.DrawRect(localX+0, localY, 108-1, 16-2);
			g.SetColor(Graphics.GetColorOfRGB(0xb7,0xeb,0x6e));
			g.DrawRect(localX+1, localY+1, 106-1, 14-2);
			g.SetColor(Graphics.GetColorOfRGB(0xc6,0xff,TYPE_ANNOUNCE_NETBATTLE));
			g.FillRect(localX+2, localY+2, 104, 13-2);
			
			// Sorts `paramRecoverTried_` into buckets: 0 or less gives 0 and draws no minus mark.
			// Below `TYPE_WORLDMAP` gives 1, below 300 gives 2, and anything higher gives 3.
			int data11 = 0;
			if (tData!=null) {
				if (tData.paramRecoverTried_ > 0) {
					if (tData.paramRecoverTried_<TYPE_WORLDMAP) {
						data11 = 1;
					} else if (tData.paramRecoverTried_<300) {
						data11 = 2;
					} else {
						data11 = 3;
					}
				}
			}
			g.DrawImage(apdat_.resCom2_.img[1], localX+3, localY+3);
			if (data11 > 0) {
				apdat_.Draw_minus(g, localX+27, localY+3, data11, TYPE_TEAM_INFO, 1, 1);
			}
			
			// Sorts `paramAddExp_` into buckets: below 10 gives 1, below 40 gives 2, otherwise 3.
			// This means a plus mark is always drawn when facility data exists.
			int data12 = 0;
			if (tData!=null) {
				if (tData.paramAddExp_<10) {
					data12 = 1;
				} else if (tData.paramAddExp_<40) {
					data12 = 2;
				} else {
					data12 = 3;
				}
			}
			apdat_.DrawSeb(g, localX+TYPE_SUPERVISOR_YEAREND, localY+3, apdat_.resCom_.seb[TYPE_TENANT_DESTRUCT], apdat_.resCom_.img[TYPE_USER_SEND], 0);
			if (data12 > 0) {
				apdat_.Draw_plus(g, localX+TYPE_TEAM_INFO, localY+2, data12, TYPE_MATCHNEXT, 1, 1);
			}
			
			localOdrawX = TYPE_RESTORE;
			localX = localOdrawX + 0;
			localY = TYPE_NEWGAME2;
			g.SetColor(Graphics.GetColorOfRGB(TYPE_CH_CONNANNOUNCE,0xd7,0xe3));
			g.DrawRect(localX+0, localY, 99, 75);
			g.SetColor(Graphics.GetColorOfRGB(0xf5,0xfe,0xff));
			g.FillRect(localX+1, localY+1, 98, 74);
			
			cx = TYPE_UnityShow;
			cy = TYPE_FADE_IN2;
			if (Jp()) {
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "収入", cx, cy);
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( YEN("万", tData.paramUsePrice_), cx+TYPE_SUPERVISOR_YEAREND, cy, Graphics.RIGHT);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/利用", cx+TYPE_TRADE_TOP, cy);
			} else {
				int sc=0;
				sc = 8;
				PushFontSize(g, sc);
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "収入", cx, cy+(12-sc)/2);
				BackFontSize(g);
				
				sc=9;
				PushFontSize(g, sc);
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( YEN("万", tData.paramUsePrice_), cx+TYPE_SUPERVISOR_YEAREND+2, cy+(12-sc)/2, Graphics.RIGHT);
				BackFontSize(g);
				
				sc=8;
				PushFontSize(g, sc);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/利用", cx+TYPE_TRADE_TOP+2, cy+(12-sc)/2);
				BackFontSize(g);
			}
				
				
			cx = TYPE_UnityShow;
			cy = TYPE_REPRESENTAION_REPORT;
			if (Jp()) {
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "維持", cx, cy);
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( YEN("万", tData.paramKeepCost_), cx+TYPE_SUPERVISOR_YEAREND, cy, Graphics.RIGHT);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/月", cx+TYPE_TRADE_TOP, cy);
			} else {
				int cc = 0;
				cc = 8;
				PushFontSize(g, cc);
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "維持", cx, cy+(12-cc)/2);
				BackFontSize(g);
				
				cc = 9;
				PushFontSize(g, cc);
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( YEN("万", tData.paramKeepCost_), cx+TYPE_SUPERVISOR_YEAREND+2, cy+(12-cc)/2, Graphics.RIGHT);
				BackFontSize(g);
				
				cc = 8;
				PushFontSize(g, cc);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/月", cx+TYPE_TRADE_TOP+2, cy+(12-cc)/2);
				BackFontSize(g);
			}
			
			localOdrawX = Type_MailContent;
			localX = localOdrawX + 0;
			localY = TYPE_CH_CONNANNOUNCE;
			g.SetColor(Graphics.GetColorOfRGB(0xff,0xe5,0x95));
			g.DrawRect(localX+0, localY, 98-5, 35-5);
			g.SetColor(Graphics.GetColorOfRGB(0xfd,0xfc,0xca));
			g.FillRect(localX+1, localY+1, 97-5, 34-5);
			g.DrawImage( apdat_.resCom_.img[170], localX+20, localY + 2);
			
			localOdrawX = 140;
			localX =localOdrawX + 0;
			localY = 138;
			
			for (int i=0 ; i < 2 ; i ++) {
				drawX = localX + TYPE_FAN_FANACT_EF3*i;
				drawY = localY;

				apdat_.DrawSeb(g, drawX, drawY, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], game.UserData.RESEARCHP_ICON[i]);
				apdat_.DrawNumImage(g, TYPE_TEAM_INFO, tData.paramResearch_[i], drawX+26, drawY+3, 0, 2);
			}
			
			//月収と利益
			int fs = 0;
			int fu = 0;
			for (int i=0 ; i < tenant_.record_.Length ; i++) {
				fs = fs + tenant_.record_[i][2];
				fu = fu + (tenant_.record_[i][0] - tenant_.record_[i][1]);
			}
			
			localOdrawX = 15+8;
			localX = localOdrawX + 0;
			localY = 163;
			
			if (Jp()) {
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "利用", localX, localY);
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( LT("<0>人", main.AppData.CommaSeparate(fs)), localX+TYPE_TENANT_VAC, localY, Graphics.RIGHT);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/年", localX+TYPE_TENANT_VAC, localY, Graphics.LEFT);
			} else {
				int cs = 10;
				PushFontSize(g, cs);
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "利用", localX, localY+(12-cs)/2);
				g.SetColor( SC_WINDOW_BLACK );
				g.DrawString( LT("<0>人", main.AppData.CommaSeparate(fs)), localX+TYPE_TENANT_VAC, localY+(12-cs)/2, Graphics.RIGHT);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/年", localX+TYPE_TENANT_VAC, localY+(12-cs)/2, Graphics.LEFT);
				BackFontSize(g);
			}
			
			localOdrawX = Type_Mail;
			localX = localOdrawX + 0;
			localY = 163;
			
			if (Jp()) {
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "利益", localX, localY);
				// Profit is drawn black when zero or positive and red when negative.
				if (fu>=0) {
				g.SetColor( SC_WINDOW_BLACK );
				} else {
				g.SetColor( SC_WINDOW_RED );
				}
				g.DrawString( YEN("万", fu), localX+TYPE_TENANT_INITBUILD-6, localY, Graphics.RIGHT);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/年", localX+TYPE_TENANT_INITBUILD-6, localY, Graphics.LEFT);
			} else {
				int cs = 10;
				PushFontSize(g, cs);
				g.SetColor( SC_WINDOW_BLUE );
				g.DrawString( "利益", localX, localY+(12-cs)/2);
				if (fu>=0) {
				g.SetColor( SC_WINDOW_BLACK );
				} else {
				g.SetColor( SC_WINDOW_RED );
				}
				g.DrawString( YEN("万", fu), localX+TYPE_TENANT_INITBUILD-8, localY+(12-cs)/2, Graphics.RIGHT);
				g.SetColor( SC_WINDOW_GRAY );
				g.DrawString( "/年", localX+TYPE_TENANT_INITBUILD-8, localY+(12-cs)/2, Graphics.LEFT);
				BackFontSize(g);
			}
			localOdrawX = 15;
			localX = localOdrawX + 0;
			localY = 179;
			g.SetColor(Graphics.GetColorOfRGB(0xbf,0xcb,0xef));
			g.DrawRect(localX+0, localY, 209, 16);
			g.SetColor(Graphics.GetColorOfRGB(0xf3,0xf5,0xff));
			g.FillRect(localX+1, localY+1, 208, 15);
					
			g.SetColor( SC_WINDOW_BLACK );
			if (Jp()) {
				if (tData != null) {
					g.DrawString2(tData.explain_, 120, localY+9, Graphics.HCENTER);
				} else {
					g.DrawString("空き地です", 120, localY+8, Graphics.HCENTER);
				}
			} else {
				if (tData != null) {
					g.DrawString2(tData.explain_, 120, localY+9, Graphics.HCENTER|Graphics.VCENTER);
				} else {
					g.DrawString("空き地です", 120, localY+8, Graphics.HCENTER|Graphics.VCENTER);
				}
			}
			
			localY = 203;
				
			g.SetColor( SC_WINDOW_BLUE );
			// The displayed level-up cost is 0 when there is no facility data.
			int tRet3 = 0;
			if (tData!=null) {
				tRet3 = tData.GetStrengthCost();
			}
			if (Jp()) {
				g.DrawString( "タッチでﾚﾍﾞﾙｱｯﾌﾟ", 28, localY);
					
				localOdrawX = 136;
				localX = localOdrawX + 0;

				g.DrawString( "費用", localX, localY);
				g.DrawString( YEN("万", tRet3), localX+TYPE_TENANT_INFO, localY, Graphics.RIGHT);
			} else {
				PushFontSize(g, 11);
				g.DrawString( "タッチでﾚﾍﾞﾙｱｯﾌﾟ", 28, localY);

				localOdrawX = 136;
				localX = localOdrawX + 0;
				
				g.DrawString( "費用", localX-1, localY);
				g.DrawString( YEN("万", tRet3), localX+TYPE_TENANT_INFO+5, localY, Graphics.RIGHT);
				BackFontSize(g);
			}
			// Registers touch id 2 for the whole information screen.
			surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
		} else if (type_ == TYPE_TENANT_DESTRUCT) {
			DrawWindow2(g, 220 + 8, 176, "施設情報", 5, 20, 20, 0, WNDFLAG_BOX, 12);
						
			data.TenantData tData = null;
			if (tenantDataId_ != -1)
				tData = apdat_.tenantData_[tenantDataId_];
			
			drawX = 17;
			drawY = TYPE_TRADE_CHECK;
			
			g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], drawX , drawY+2);
			apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, tData.lv_, drawX+19, drawY, 0, 1);
			
			drawX = TYPE_TRAINING_T;
			drawY = TYPE_TRADE_EF;
			
			g.SetColor( SC_WINDOW_BLACK );
			if (Jp()) {
				if (tData != null) {
					g.DrawString(tData.name_, drawX, drawY);
				} else {
					g.DrawString("空き地", drawX, drawY);
				}
			} else {
				// `name` is used only to measure the font size. The drawing below picks the text
				// again from the null check.
				string name = tData==null ? LT("空き地") : tData.name_;
				int font_size_ = udat_.GetLimitFontSize(g, name, TYPE_FADE_OUT2, 11, 9);

				PushFontSize(g, font_size_);
				if (tData != null) {
					g.DrawString(tData.name_, drawX, drawY + (12-font_size_)/2);
				} else {
					g.DrawString("空き地", drawX, drawY + (12-font_size_)/2);
				}
				BackFontSize(g);
			}
			
			drawY = TYPE_TRADE_EF;

			if (Jp()) {
				g.DrawString( "維持費", 149, drawY);
			} else {
				PushFontSize(g, 10);
				g.DrawString( "維持費", 145+0, drawY+1);
				BackFontSize(g);
			}
			g.SetColor( SC_WINDOW_BLACK );
			g.DrawString( YEN("万", tData.paramKeepCost_), 225, drawY, Graphics.RIGHT);
			
			localOdrawX = TYPE_SUPERVISOR_DATA;
			localX = localOdrawX + 0;
			localY = TYPE_NEWGAME2;
			
			g.SetColor(Graphics.GetColorOfRGB(0xb5,0xdb,0xa6));
			g.DrawRect(localX+0, localY, 121, 75);
			g.SetColor(Graphics.GetColorOfRGB(0xdb,0xf9,0xcf));
			g.FillRect(localX+1, localY+1, 120, 74);
			
			// Clips the chip preview to its frame. It is released after the loop, before the
			// question text is drawn.
			g.ClipRect(localX+0, localY, 121+1, 75+1, true);
				
			localOdrawX = 90;
			localX = localOdrawX + 0;
			localY = TYPE_LUCKYTARGET_PRIZELIST;
			
			for (int i=0 ; i < 4 ; i ++) {
				drawX = localX + i/2 * 30 - i%2 * 30;
				drawY = localY + i/2 * 15 + i%2 * 15;
					
				data.MapchipMain mapchip = null;
				
				if (tData != null) {
					mapchip = apdat_.mapchipMain_[tData.img_[i]];
				} else {
					mapchip = apdat_.mapchipMain_[game.MapMain.mapchip_vacant.id_ + i];
				}
				
				apdat_.DrawSeb(g, drawX, drawY, apdat_.resMapChipMain_.seb[mapchip.seb_], apdat_.resMapChipMain_.img[mapchip.img_], 0);
			}
		
			g.PopClip();
			
			g.SetColor( SC_WINDOW_BLACK );
			g.DrawString( LT("<0>を撤去しますか", tData.name_), 120, 172, Graphics.HCENTER);
		
			int ret3 = 202;
			// Button highlight follows `select_`: 0 marks remove (撤去する) and 1 marks cancel
			// (やめておく).
			Draw_btmMsg_touch(g, "撤去する", 94+13+1, ret3, (select_==0)?true:false, (select_==0)?true:false, 0);
			Draw_btmMsg_touch(g, "やめておく", 170, ret3, (select_==1)?true:false, (select_==1)?true:false, 1);
		
		} else {
			// Every dialog type not handled above is drawn by `_draw4_1`.
			_draw4_1(g);
		}
	}
    }
}
