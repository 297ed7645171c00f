/*
 * Draws several screens of one sub-form, chosen by `type_`: new-team registration,
 * original-character creation, income and expense totals, a full-screen fade, a paged club-history
 * grid and a play-time bonus panel. Any other `type_` is passed to `_draw4_3`. Each branch reads
 * state set elsewhere (`page_`, `select_`, `frame_`, `value1_`, `value2_`) and draws from
 * resources in `apdat_` and player data in `udat_`. It also registers touch regions with
 * `GameView.AddTouch`, whose numeric ids tell the input code which row or button was hit. `frame_`
 * drives every animation, so all motion comes from the frame counter and none is stored here.
 */
using UnityEngine;
using game;
using form;
using surface;
using data;
using main;

using longlong = System.Int64;

using File      = java.io.File;
using InputStream = java.io.InputStream;
using OutputStream = java.io.OutputStream;
using IOException  = java.io.IOException;
using JSystem = java.lang.JSystem;
using JString = java.lang.JString;
using JRunnable = java.lang.JRunnable;
using JThread = java.lang.JThread;
using DataOutputStream = java.io.DataOutputStream;
using DataInputStream = java.io.DataInputStream;
using FileOutputStream = java.io.FileOutputStream;
using StringWriter = System.IO.StringWriter;
using StringReader = System.IO.StringReader;
using LoadImage = java.loader.image.LoadImage;
using Translate = java.loader.translate.Translate;
using bririlin.unity.surface;
using bririlin.unity.util;
using bririlin.unity.ui;
using Graphics = bririlin.unity.ui.Graphics;
using GameView = surface.GameView;
 
namespace form
{
	public partial class SubForm : MyFormBase ,JRunnable
	{
		/// <summary>
		/// Draws one frame of the current screen. The fade branch and the type 91 branch return
		/// early. Every `ClipRect(..., true)` is matched by a `PopClip` and every `PushFontSize` by
		/// a `BackFontSize`, so later drawing keeps the clip and font it expects; keep those pairs
		/// when editing.
		/// </summary>
		private void _draw4_2(Graphics g)
			{
				int x = 0;
				int y, w, h;
				int bak_x=x;
				int bak_w=x;
				int bak_h=x;
				int bak_y=x;	
				Font font = g.GetFont();
				
				// New-team registration screen: a strip of five animated players, four editable
				// rows, then either a mode choice or a single submit button.
				if(type_ == TYPE_NEWGAME2)
				{
					int offset = 15;
					apdat_.DrawWindow( g, 228, 176+offset, 0 , LT( "新チーム情報登録" ) );
					apdat_.DrawBox( g, 12, TYPE_TRAINING_T - offset/2, 227 , TYPE_TRAINING_T - offset/2 + 134 + 12 );

					const int SIZE_X = 23;
					const int SIZE_Y = 27;
					TeamData  tDat   = apdat_.tData_[ 0 ];
					PlayerData cData  = udat_.GetCaptainData();
					// `y` is the top of the player strip; `h` becomes the baseline the five player
					// figures stand on, `SIZE_Y + SIZE_X` below the strip.
					y = TYPE_TRAINING_COMBI_ALL - offset/2;
					g.ClipRect( 16, y+9, 207, 49, true );
					apdat_.DrawSeb(g, 0      ,  y, apdat_.resCom_.seb[TYPE_MEMBER_EXPLAIN_P], apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], 0 );
					apdat_.DrawSeb(g, TYPE_REVIEW     ,  y, apdat_.resCom_.seb[TYPE_MEMBER_EXPLAIN_P], apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], 0 );
					apdat_.DrawSeb(g, 0      , y+SIZE_Y, apdat_.resCom_.seb[TYPE_LEAGUEINFO], apdat_.resCom_.img[35], 0 );
					apdat_.DrawSeb(g, TYPE_REVIEW     , y+SIZE_Y, apdat_.resCom_.seb[TYPE_LEAGUEINFO], apdat_.resCom_.img[35], 0 );
					g.PopClip();
					h = y + SIZE_Y + SIZE_X;
					
					int flow = 0;
					PlayerData cDat = udat_.GetCaptainData();
					int move = 0;
					// `move` slides the whole group horizontally. On page 0 `RateConvert` is given
					// frames 0..TYPE_TENANT_LVUP and offsets -150..0, so the group enters from the
					// left. On page 1 it is given frames NEWGAME_ANIME[0]..[1] and offsets from 0
					// to three times that span, so the group leaves to the right.
					if( page_ == 0 ) {
						move = GameUtil.RateConvert( frame_, 0,  TYPE_TENANT_LVUP, -150, 0,true );
					}else {
						move = GameUtil.RateConvert( frame_, NEWGAME_ANIME[0], NEWGAME_ANIME[1], 0, (NEWGAME_ANIME[1]-NEWGAME_ANIME[0])*3,true );
					}
					g.ClipRect( 17, y+10, 205, 47, true );
					for( int i = 0; i < 5; i++ ) {
						x = TYPE_FADE_IN + 19*i;
						x += move;
						int no = 0;
						// Default pose frame cycles 0,1,2,3 and changes every 5 frames (`frame_`
						// 0-4 gives 0, 5-9 gives 1, and so on).
						int time = frame_%20/5;
						// On page 1, before NEWGAME_ANIME[0] only the middle player moves: pose 5
						// for 8 frames, then pose 0 for 8. After that point every player uses pose
						// 11 with a 4-frame cycle.
						if( page_ == 1 ) {
							if( frame_ < NEWGAME_ANIME[0] ) {
								time = 0;
								if( i == 2 ) {
									time = frame_%16/8;
									if( time == 0 ) {
										no = 5;
									}else {
										time = 0;
									}
								}
							}else {
								no = 11;
								time = (frame_-NEWGAME_ANIME[0])%16/4;
							}
						}
						
						// Slot 2 always shows the captain. The other slots take player records 22
						// upward and skip the captain's record. For example, with captain id 23:
						// slot 0 gets 22, slot 1 hits 23 and moves to 24 (flow becomes 1), slot 3
						// gets 26 and slot 4 gets 27.
						int idx = i+22+flow;
						if( i == 2 ) {
							idx = cDat.id_;
						}else {
							if( idx == cDat.id_ ) {
								flow ++;
								idx = i+22+flow;
							}
						}
						
						PlayerData pDat = apdat_.pData_[ idx ];
						apdat_.DrawSeb(g, x-1, h+1, apdat_.resCom_.seb[ 0 ], apdat_.resCom_.img[ 2 ],4 );
						// Only the first slot passes the three extra display arguments; the other
						// four use the shorter overload.
						if( i == 0 ) {
							udat_.SetDispPlayerData( no, udat_.selectUniform_, pDat.GetFaceImg(), time, 1, 0, -1 );
						}else {
							udat_.SetDispPlayerData( no, udat_.selectUniform_, pDat.GetFaceImg(), time, 1 );
						}
						udat_.DrawDispPlayer( g, x, h );
						
						// The captain's speech bubble appears from frame 90 on page 0, and only
						// before NEWGAME_ANIME[0] on page 1.
						if( i == 2 ) {
							if( page_ == 0 ) {
								if( frame_ >= 90 ) {
									DrawFukidashi( g, "よろしく", x-2, h-31 );
								}
							}else {
								if( frame_ < NEWGAME_ANIME[0] ) { DrawFukidashi( g, "いくぞー!", x-2, h-31 ); }
							}
						}
					}
					
					g.PopClip();
					
					x = 16;
					g.SetColor( Graphics.GetColorOfRGB( 207, 207, 207 ) ); 
					g.DrawRect( x, y+9, 206, 48 );
					x = 16;
					y = TYPE_LINEUP - offset/2;
					string[] name_ = new string[]{ "チームの名前","短縮名(4文字)","ﾕﾆﾌｫｰﾑｶﾗｰ","ｷｬﾌﾟﾃﾝ作成" };
					// Four setting rows, 23 pixels apart. Each row has a label box at `bak_x` and
					// a value area whose text anchor `w` is 152 pixels to the right.
					for( int i = 0; i < 4; i++ ) {
						bak_x = x;
						h = y + 23*i;
						w = bak_x + 152;
						
						g.SetColor( Graphics.GetColorOfRGB( 157, 221, 247 ) ); 
						g.DrawRect( bak_x, h, 99, 19 );
						g.SetColor( Graphics.GetColorOfRGB( 193, 242, 247 ) ); 
						g.FillRect( bak_x+1, h+1, 98, 18 );
						g.SetColor( SC_WINDOW_BLUE ); 
						g.DrawString( LT( name_[ i ] ), bak_x+6, h+4+1 );
						
						g.SetColor( Graphics.GetColorOfRGB( 233, 233, 233 ) ); 
						g.DrawRect( bak_x+TYPE_WORLDMAP, h, 106, 19 );
						
						g.SetColor( SC_WINDOW_SELECT );
						// The row equal to `select_` gets a highlight bar behind its value.
						if( select_ == i ) {
							if( Jp() ) {
								g.FillRect(w-TYPE_MATCH_VICTORY,h+2,76,19);
							}else {
								g.FillRect(w-TYPE_MATCH_VICTORY,h+2,76,19);
							}
						}
						
						// Value rows accept touches only on page 0; a touch reports id 0x20000
						// plus the row index. Rows other than 2 get flag 0x100 and wider margins.
						if( page_== 0 ) {
							TouchOption opt = TouchOption.Create();
							if( i != 2 ) {
								opt.Flag( 0x100 ).Margin( 10, 10, 3, 3 );
							}
							GameView.AddTouch( g, TYPE_LEAGUEINFO, w-TYPE_MATCH_VICTORY, h+2, TYPE_TENANT_INFO,19, 0x20000+i, opt );
						}
						
						g.SetColor( SC_WINDOW_BLACK ); 
						if( i == 0 ) {
							if( Jp() ) {
								g.DrawString( LT( tDat.name_ ), w , h+4+1, 2 );
							}else {
								int fsize = udat_.GetLimitFontSize(g,LT( tDat.name_ ),TYPE_TENANT_STRENGTH2,12,6);
								MyFormBase.PushFontSize(g,fsize);
								g.DrawString( LT( tDat.name_ ), w , h+4+1+(12-fsize)/2, 2 );
								MyFormBase.BackFontSize(g);
							}
							
						}else if( i == 1 ) {
							if( Jp() ) {
								g.DrawString( LT( tDat.name2_ ), w , h+4+1, 2 );
							}else {
								int fsize = udat_.GetLimitFontSize(g,LT( tDat.name2_ ),TYPE_TENANT_STRENGTH2,12,6);
								MyFormBase.PushFontSize(g,fsize);
								g.DrawString( LT( tDat.name2_ ), w , h+4+1+(12-fsize)/2, 2 );
								MyFormBase.BackFontSize(g);
							}
						}else if( i == 2 ) {
							// Centres the uniform icon and name on `w`. `n` is the icon's 15
							// pixels plus the text width. With a text width of 45, `n` is 60, the
							// icon starts at w-30 and the text at w-15, so the pair ends at w+30.
							int n = 15 + g.GetFont().StringWidth( UNIFORM_NAME[ udat_.selectUniform_ ] );
							apdat_.DrawSeb( g, w-n/2, h+5, apdat_.resCom_.seb[28], apdat_.resCom_.img[TYPE_LEAGUEINFO], udat_.selectUniform_ );
							g.DrawString( UNIFORM_NAME[ udat_.selectUniform_ ], w-n/2+15, h+4+1 );
						}else if( i == 3 ) {
							if( Jp() ) {
								g.DrawString( cData.GetFullName(), w , h+4+1, 2 );
							}else {
								int fsize = udat_.GetLimitFontSize(g,cData.GetFullName(),TYPE_TENANT_STRENGTH2,12,6);
								MyFormBase.PushFontSize(g,fsize);
								g.DrawString( cData.GetFullName(), w , h+4+1+(12-fsize)/2, 2 );
								MyFormBase.BackFontSize(g);
							}
						}
					}
					
					// On page 0, row 2 gets left and right arrow touches, both reporting 0x20002,
					// so either arrow changes the uniform. The cursor sprite is drawn at the
					// selected row.
					if( page_ == 0) {
						for( int i = 0; i < 4; i++ ) {
							bak_x = x;
							h = y + 23*i;
							w = bak_x + 152;
							if( i == 2 ) {
								GameView.AddTouch( g, 18, w-40-5,h+9+1, apdat_.resCom_.seb[24], 3, 16, TouchOption.Create().Margin( 30, 5, 20 ,20 ).ExtendValues( 0x20002 ) );
								GameView.AddTouch( g, 18, w+40+7,h+9+1, apdat_.resCom_.seb[24], 0, 18, TouchOption.Create().Margin( 5, 20, 20 ,20 ).ExtendValues( 0x20002 ) );
							}
						}
					
					
						for( int i = 0; i < 4; i++ ) {
							bak_x = x;
							h = y + 23*i;
							w = bak_x + 152;
							if( select_ == i ) {
								apdat_.resCom_.seb[63].Draw( g, w-TYPE_MATCH_VICTORY-4, h+11+1, apdat_.resCom_.img, -1 );
							}
						}
					}
					
					y = 200 + offset/2 - 1;
					// When save value 13 is 1, two side-by-side mode buttons replace the single
					// submit button. Selection index 4 means the bottom area, and `value2_` (0 or
					// 1) says which button is highlighted.
					if( apdat_.sysSave_.ints[13] == 1 ) {
						bool bSel = (select_ == 4);
						bool bEdit = (page_ == 0);
						TouchOption opt1 = TouchOption.Create( 2 );
						TouchOption opt2 = TouchOption.Create( 2 );
						
						// Bit 16 is set on the option of whichever button is currently selected,
						// and `ev1`/`ev2` mirror the same state as 1 or 0.
						if( bSel && value2_ == 0 ) {
							opt1.flag = BitUtil.On(opt1.flag,16);
						}
						if( bSel && value2_ == 1 ) {
							opt2.flag = BitUtil.On(opt2.flag,16);
						}
						
						// The two buttons report 0x180000 and 0x180001 through their extend
						// values, so the input side can tell them apart.
						opt1.extendValues = new int[1];
						opt1.extendValues[0] = 0x180000;
						opt2.extendValues = new int[1];
						opt2.extendValues[0] = 0x180001;
						int ev1 = bSel && value2_ == 0 ? 1:0;
						int ev2 = bSel && value2_ == 1 ? 1:0;
						this.Draw_btmMsg_touch( g, LT("ﾊｰﾄﾞﾓｰﾄﾞ"),   TYPE_FADE_IN, y, (bSel && value2_ == 0), ev1, SC_WINDOW_BLACK, 4, opt1, 60 );
						this.Draw_btmMsg_touch( g, LT("通常ﾓｰﾄﾞ"), 158, y,   (bSel && value2_ == 1), ev2, SC_WINDOW_BLACK, 4, opt2, TYPE_TENANT_LVUP );
					}else {
						if( select_ == 4 ) {
							g.SetColor( SC_WINDOW_SELECT );
							g.FillRect( 78, y, 84, 16 );
						}
						// The single submit button reports id 0x20004, the value that follows the
						// four row ids 0x20000 to 0x20003.
						GameView.AddTouch( g, 11, TYPE_ITEMDROP, y, TYPE_CHANGE_GAMEFORM_FROMWORLDMAP, 16, 0x20004 );
						g.SetColor( SC_WINDOW_BLUE ); 
						g.DrawString( LT( "加盟申請する" ), 120, y +2, 2 );
						// The cursor is static on page 0 and drawn with a fixed frame on page 1.
						if( select_ == 4 ) {
							if( page_ == 0 ) {
								apdat_.resCom_.seb[63].Draw( g, 74, y+9, apdat_.resCom_.img, -1 );
							}else {
								apdat_.resCom_.seb[63].DrawFrame( g, 74, y+9, apdat_.resCom_.img,0, -1 );
							}
						}
					}
					
					// The two corner characters are clipped to a 20-pixel band above `y - 2` + 20,
					// so only their upper parts show behind the bottom controls.
					g.ClipRect( 0, y - 2, 240, 20, true );
					Draw_chara( g, 172,  0, 0, frame_, 26,y+26);
					Draw_chara( g, 171,  0, 1, frame_,212,y+26);
					g.PopClip();
					
					// Page 1 registers a single touch id 0x10014 with no region.
					if( page_ == 1) {
						GameView.AddTouch( 5, 0x10014 );
					}
				}else if( type_ == TYPE_NEWGAME_CREATE ) {

					// Character-creation screen. `bContinue` is true when save value 13 is
					// positive and the title form has continue data. In that case the stored
					// physical parameters are shown instead of the editable starting values.
					bool bContinue = ( apdat_.sysSave_.ints[13] > 0 && apdat_.frmTitle_.isContinueData_ == true );
					int offset = 20;
					apdat_.DrawWindow( g, 228, DEF_WSIZE_H1+offset, 0 , LT("ｵﾘｼﾞﾅﾙｷｬﾗ作成"), 0, false );
					apdat_.DrawBox( g, 15, TYPE_MATCH_VICTORY - offset/2, 225, TYPE_MATCH_VICTORY-offset/2+163+offset );

					const int SIZE_X = 15;
					PlayerData pDat = playerData_;
					x = SIZE_X + 5;
					y = TYPE_TRAINING_P - offset/2;
					g.SetColor( Graphics.GetColorOfRGB( 142, 166, 163 ) ); g.DrawRect(x,y,85,71);
					g.DrawImage( apdat_.resEvent_.img[11], x+1, y+1, 0,9,TYPE_NEWGAME_CREATE,TYPE_QUESTMATCH_LIST_NEW );
					g.SetColor( Graphics.GetColorOfRGB( 142, 166, 163 ) ); g.DrawRect(x+2,y+2,81,17);
					g.SetColor( Graphics.GetColorOfRGB( 227, 239, 238 ) ); g.FillRect(x+3,y+3,80,16);
					
					// `pt` is the total of points already spent on parameter raises.
					int pt = 0;
					for( int i = 0;i<apdat_.frmTitle_.createPlayerUpParam.Length;i++ ) {
						pt += apdat_.frmTitle_.createPlayerUpParam[ i ];
					}
					g.SetColor( SC_WINDOW_BLACK );
					if( Jp() ) {
						g.DrawString( LT("残"), x+9, y+5 );
					}else {
						MyFormBase.PushFontSize(g,11);
						g.DrawString( LT("残"), x+9-1, y+5 );
						MyFormBase.BackFontSize(g);
					}
					// Remaining points are 30 minus the points spent, for example 30 - 12 = 18.
					// The number is shown as 0 when continuing. Number style 91 is used once
					// nothing remains, and TYPE_MATCHNEXT otherwise.
					int val = bContinue ? 0 : 30-pt;
					int metal = val <= 0 ? 91:TYPE_MATCHNEXT;
					apdat_.DrawNumImage( g, metal, val, x+TYPE_SPONSOR_MAIN_TOP, y+5+1, 0, 4 );
					if( Jp() ) {
						g.DrawString( LT("ﾎﾟｲﾝﾄ"), x+TYPE_TRAINING_TOP, y+5 );
					}else {
						MyFormBase.PushFontSize(g,10);
						g.DrawString(LT("ﾎﾟｲﾝﾄ"), x+TYPE_TRAINING_TOP, y+5+1 );
						MyFormBase.BackFontSize(g);
					}
					
					x += TYPE_FAN_BONUS_FANNUM;
					y += TYPE_TRAINING_T + 4;
					udat_.SetDispPlayerData( 0, udat_.selectUniform_, pDat.GetFaceImg(), frame_%20/5, 1 );
					udat_.DrawDispPlayer( g, x, y );

					x = TYPE_EVENT_QUESTMATCH_VICTORY;
					y = TYPE_TRAINING_T - offset/2;
					g.SetColor( Graphics.GetColorOfRGB( 223, 232, DEF_WSIZE_W4) ); g.DrawRect( x, y, 110, 73 );
					// Four attribute rows, 18 pixels apart: face, two name parts and type.
					// Selection indices 0-3 map to these rows.
					for( int i = 0; i < 4; i++ ) {
						x = TYPE_EVENT_QUESTMATCH_VICTORY;
						y = TYPE_TRAINING_T - offset/2 + 18*i;
						
						// Rows 0-2 use a box height of 17 and row 3 uses 18. The light line at
						// y+16 separates each of the first three rows from the next.
						int boxH = 15;
						if( i == 3 ) {
							boxH = 16;
						}
						
						boxH += 2;
						g.SetColor( Graphics.GetColorOfRGB( 221, 253, 255) );
						g.FillRect( x+1, y+1, 33, boxH );
						if( i < 3 ) {
							g.SetColor( Graphics.GetColorOfRGB( 253, 254, 254) );
							g.DrawLine( x+1,y+16,x+1+TYPE_MEMBER_EXPLAIN_P,y+16,1 );
						}
						g.SetColor( Graphics.GetColorOfRGB( 223, 232, DEF_WSIZE_W4) ); g.DrawRect( x+TYPE_LEAGUESELECT_NEW, y, 76, boxH+1 );
						
						if( i == select_ ) {
							g.SetColor( SC_WINDOW_SELECT );
							g.FillRect(x+TYPE_MATCH_VICTORY,y+1,69,boxH-1);
						}
						
						// Each row reports 0x20000 plus its index. Only the two name rows (1 and
						// 2) carry flag 0x100.
						TouchOption opt = TouchOption.Create();
						if( i == 1 || i == 2 ) {
							opt.Flag( 0x100 ).Margin( 15,TYPE_TRAINING_COMBI_DIC,0,0);
						}else {
							opt.Margin( 15,TYPE_TRAINING_COMBI_DIC,0,0 );
						}
						GameView.AddTouch( g, 11, x+TYPE_MATCH_VICTORY,y+1,TYPE_EDITFORMATION_PRINT,boxH-1, 0x20000+i, opt );

						string temp = string.Empty;
						if( i == 0 ) {
							temp = LT( "顔" );
						}else if( i == 1 ) {
							temp = LT( "性" );
						}else if( i == 2 ) {
							temp = LT( "名" );
						}else if( i == 3 ) {
							temp = LT( "ﾀｲﾌﾟ" );
						}

						g.SetColor( SC_WINDOW_BLUE );
						if( Jp() ) {
							g.DrawString( temp, x+8 ,y+3+1);
						}else {
							// Outside Japanese mode the labels use a smaller font: 9 for row 1 and
							// 10 for the others. They are shifted left and centred with
							// `(12-size)/2`.
							int dx = i == 1 ?-6:-5;
							int size = i == 1 ?9:10;
							MyFormBase.PushFontSize(g,size);
							g.DrawString( temp, x+8+dx ,y+3+1+(12-size)/2);
							MyFormBase.BackFontSize(g);
						}

						if( i == 0 ) {
							apdat_.DrawSeb( g, x+TYPE_TRADE_CHECK, y+16, apdat_.resHumanHead_.seb[ 0 ], apdat_.resHumanHead_.img[ pDat.faceImg_+300 ] ,1);
							int no = 0;
							// Finds the position of the current face image in `FACE_IMG`; if the
							// face is not in the table, `no` stays 0.
							for( int j = 0; j < FACE_IMG.Length; j++ ) {
								if( pDat.faceImg_ == FACE_IMG[ j ] ) {
									no = j;
									break;
								}
							}
							// Formats the face position as two digits, for example 7 gives "07"
							// and 23 gives "23".
							string id_ = no/10 + string.Empty + no%10 ;
							g.SetColor( SC_WINDOW_BLACK ); g.DrawString( id_, x+TYPE_TENANT_DESTRUCT, y+3+1 );
						}else if( i == 1 ) {
							g.SetColor( SC_WINDOW_BLACK ); g.DrawString( pDat.GetName1(), x+TYPE_TENANT_VAC, y+3+1 ,2);
						}else if( i == 2 ) {
							g.SetColor( SC_WINDOW_BLACK ); g.DrawString( pDat.GetName2(), x+TYPE_TENANT_VAC, y+3+1 ,2);
						}else if( i == 3 ) {
							apdat_.DrawSeb( g, x+TYPE_TENANT_VAC-10, y+3+1, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[ TYPE_TRAINING_TOP ] ,value1_);
						}
					}

					// Face and type rows get left and right arrow touches, but only while they are
					// selected.
					for( int i = 0; i < 4; i++ ) {
						x = TYPE_EVENT_QUESTMATCH_VICTORY;
						y = TYPE_TRAINING_T - offset/2 + 18*i;
						
						if( i == select_ ) {
							if( i == 0 || i == 3 ) {
								GameView.AddTouch( g, 18, x+TYPE_MATCHEND,y+8+1, apdat_.resCom_.seb[24], 3, 16, TouchOption.Create().Margin( 30, 5, 20 ,20 ) );
								GameView.AddTouch( g, 18, x+TYPE_EVENT_REPRESENTAION_PLAYER-4,y+8+1, apdat_.resCom_.seb[24], 0, 18, TouchOption.Create().Margin( 5, 20, 20 ,20 ) );
							}
						}
					}

					x = SIZE_X + 6;
					y = TYPE_HTTP_CONNECT_ERR - offset/2 + 8;
					g.SetColor( Graphics.GetColorOfRGB( 228, 255, 207) ); g.FillRect( x, y, 200, 102 );

					int add = 138;
					int imgMax = 190;
					// One row per entry of `PlayerData.PARAM_NAME`, 17 pixels apart. Selection
					// index 4 + i maps to parameter row i.
					for( int i = 0; i < PlayerData.PARAM_NAME.Length; i++ ) {
						x = SIZE_X + 6;
						y = TYPE_HTTP_CONNECT_ERR - offset/2 + 8 + 17*i;
						int[] sp = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite( i , 0 );
						if( Jp() ) {
							apdat_.DrawSeb(g, x, y+1, apdat_.resCom_.seb[TYPE_TENANT_LVUP], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE] ,i );
							apdat_.DrawSeb(g, x+TYPE_MEMBER_EXPLAIN_P-sp[4]/2, y+1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN] ,i );
						}else {
							apdat_.DrawSeb(g, x-1, y+1, apdat_.resCom_.seb[TYPE_TENANT_LVUP], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE] ,i );
							apdat_.DrawSeb(g, x+TYPE_MEMBER_EXPLAIN_P-sp[4]/2-1, y+1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN] ,i );
						}

						// A new parameter is the role's base value for type `value1_` plus the
						// points spent on it. When continuing, the stored physical value is used
						// as-is.
						int paramVal = Team.ROLE_INITPARAM[value1_][i] + apdat_.frmTitle_.createPlayerUpParam[i];
						if( bContinue ) {
							paramVal = pDat.paramPhysical_[i];
						}

						g.DrawImage( apdat_.resCom_.img[ TYPE_REVIEW ], x+TYPE_FAN_BONUS_FANNUM,y+1, 0, 0, TYPE_FADE_IN, 15 );
						// Bar length is computed from 0..TYPE_TICKET_PRICE. Continued data uses an
						// input range of 0..1000, so larger stored values still fit the same bar.
						int imgVal = GameUtil.RateConvert(paramVal ,0,TYPE_TICKET_PRICE,0,TYPE_TICKET_PRICE,true );
						if( bContinue ) {
							imgVal = GameUtil.RateConvert(paramVal ,0,1000,0,TYPE_TICKET_PRICE,true );
						}
						
						// The first parameter takes its bar from a different source row; parameter
						// i above 0 uses row 16 + 10*(i-1).
						if( i == 0 ) {
							g.DrawImage( apdat_.resCom_.img[ TYPE_REVIEW ], x+TYPE_FAN_BONUS_FANNUM+1, y+3+1, 1, TYPE_TRADE_SUCCESS, imgVal, 9 );
						}else {
							g.DrawImage( apdat_.resCom_.img[ TYPE_REVIEW ], x+TYPE_FAN_BONUS_FANNUM+1, y+3+1, 1, 16+10*(i-1), imgVal, 9 );
						}

						// Spent points are shown as a plus marker and switch the number to the
						// TYPE_MATCHNEXT style, but only for new characters.
						if( apdat_.frmTitle_.createPlayerUpParam[ i ] > 0 && !bContinue) {
							apdat_.Draw_plusValue(g,x+TYPE_RESTORE+5-8-30,y+3+1,apdat_.frmTitle_.createPlayerUpParam[ i ],TYPE_TEAM_INFO, 4);
						}
						// Rows that are not selected show static arrows. The selected row gets a
						// highlight, and its touchable arrows are added in the following loop.
						if( i != select_-4 ) {
							apdat_.DrawSeb( g, x+add, y+8+1, apdat_.resCom_.seb[24], apdat_.resCom_.img[27] ,0);
							apdat_.DrawSeb( g, x+imgMax, y+8+1, apdat_.resCom_.seb[24], apdat_.resCom_.img[27] ,1);
						}

						if( i == select_-4 ) {
							g.SetColor( SC_WINDOW_SELECT );
							g.FillRect(x+ANIME_Y, y+1,36, 16 );
						}
						// Each parameter row reports 0x20004 plus its index. These ids follow the
						// four attribute ids 0x20000 to 0x20003.
						GameView.AddTouch( g, 11, x+ANIME_Y-10,y+1,TYPE_YEAR_WORLDMVP,16, 0x20004+i );
						
						//数値
						int fontSize = TYPE_TEAM_INFO;
						if( apdat_.frmTitle_.createPlayerUpParam[ i ] > 0 && !bContinue) {
							fontSize = TYPE_MATCHNEXT;
						}
						// New values are drawn with argument 4 and continued values 7 pixels
						// further left with argument 2.
						if( ! bContinue ) {
							apdat_.DrawNumImage( g, fontSize, paramVal, x+145+26,y+3+1, 0, 4 );
						}else {
							apdat_.DrawNumImage( g, fontSize, paramVal, x+145+26-7,y+3+1, 0, 2 );
						}
					}

					for( int i = 0; i < PlayerData.PARAM_NAME.Length; i++ ) {
						x = SIZE_X + 6;
						y = TYPE_HTTP_CONNECT_ERR - offset/2 + 8 + 17*i;
						if( i == select_ -4) {
							TouchOption opt1 = TouchOption.Create().Margin( 50, 5, 10 ,10 );
							TouchOption opt2 = TouchOption.Create().Margin( 5, 40, 10 ,10 );
							opt1.ExtendValues( 0x20004+i);
							opt2.ExtendValues( 0x20004+i);
							GameView.AddTouch( g, 18, x+add-1,y+8+1,apdat_.resCom_.seb[24], 3, 16, opt1 );
							GameView.AddTouch( g, 18, x+imgMax-1,y+8+1,apdat_.resCom_.seb[24], 0, 18, opt2 );
						}
					}

					// Cursor placement: `select_` 0-3 points at an attribute row, 4-9 at a
					// parameter row, and 10 at the create button, which gets no cursor here. For
					// example, `select_` 6 gives parameter row 2, at the parameter block top + 9 +
					// 34.
					if( select_ < 10 ) {
						if( select_ < 4 ) {
							x = 224;
							y = TYPE_TRAINING_T-offset/2;
							h = y + 9+1 + 18*select_;
						}else {
							x = 224;
							y = TYPE_HTTP_CONNECT_ERR - offset/2 + 8;
							h = y + 8+1 + 17*(select_-4);
						}
						apdat_.resCom_.seb[TYPE_TRADE_CHECK].Draw( g, x, h, apdat_.resCom_.img, -1 );
					}

					y = 214 + offset / 2;
					// The create button counts as selected when `select_` is 10.
					this.Draw_btmMsg_touchOne( g, LT("作成"), y, select_==10, select_!=10?0:2, SC_WINDOW_BLACK ,10);

					g.ClipRect( 0, y - 2, 240, 20, true );
					Draw_chara( g, 172,  0, 0, frame_, TYPE_MEMBER_EXPLAIN_P,y+26);
					Draw_chara( g, 171,  0, 1, frame_,209,y+26);
					g.PopClip();

				}else if( type_ == TYPE_INCOME ) {

					// Income and expense screen. Page 0 shows the current month and page 1 the
					// year, with the page number in the title.
					apdat_.DrawWindow( g, 228, 176 , 0, LT("収支情報")+" "+(page_+1)+"/2" );
					apdat_.DrawBox( g, 12, TYPE_EDITFORMATION_PRINT, 227, 190 );
					
					// The paging arrows shift by 0 or 4 pixels every 8 frames, in opposite
					// directions.
					apdat_.resCom_.seb[24].DrawFrame( g, TYPE_SPONSOR_MAIN_TOP-frame_%16/8*4, 51, apdat_.resCom_.img, 0, -1 );
					apdat_.resCom_.seb[24].DrawFrame( g, DEF_WSIZE_W5+frame_%16/8*4, 51, apdat_.resCom_.img, 1, -1 );
					
					y = TYPE_TRADE_EF;
					g.SetColor( SC_WINDOW_BLACK );
					if( page_ == 0 ) {
						g.DrawString( LT("月間"), 28, y);
					}else {
						g.DrawString( LT("年間"), 28, y );
					}
					
					g.SetColor( SC_WINDOW_GRAY );
					g.DrawString( LT("収入"), 121,y);
					g.DrawString( LT("支出"), 194,y);
					x=22;
					y=90;
					int totalIn = 0;
					int in_ = 0;
					int out_ = 0;
					// One row per entry of `UserData.RECORD_NAME`, 18 pixels apart. Each record
					// holds income in index 0 and expense in index 1.
					for( int i = 0; i < UserData.RECORD_NAME.Length; i++ ) {
						h = y+18*i;
						g.SetColor( SC_WINDOW_BLACK ); 
						g.DrawString(UserData.RECORD_NAME[i],x,h);
						// Every row except index 4 gets a separator line.
						if( i != 4 ) {
							g.SetColor( Graphics.GetColorOfRGB( 199, 223, 148 ) ); 
							g.DrawLine(x,h+12+2,x+DEF_WSIZE_W7-12,h+12+2,1);
						}
						
						g.SetColor( SC_WINDOW_BLUE );
						if(page_==0) {
							// The monthly view reads the month at save value 2. The yearly view
							// sums all 12 monthly records for the row.
							in_ = udat_.records_[ apdat_.save_.ints[2] ][ i ][0];
						}else {
							in_=0;
							for( int j = 0; j <12; j++ ) {
								in_ += udat_.records_[ j ][ i ][0];
							}
						}
						g.DrawString( MyFormBase.YEN( LT("万"), in_ ), x+TYPE_ANNOUNCE_NETBATTLE, h ,4);
						g.SetColor( SC_WINDOW_RED );
						
						if(page_==0) {
							out_ = udat_.records_[ apdat_.save_.ints[2] ][ i ][1];
						}else {
							out_=0;
							for( int j = 0; j <12; j++ ) {
								out_ += udat_.records_[ j ][ i ][1];
							}
						}
						g.DrawString( MyFormBase.YEN( LT("万"), out_), x+194, h ,4);
						
						// `totalIn` collects income minus expense over all rows. It is drawn in
						// blue when zero or above and in red when negative.
						totalIn += (in_-out_);
					}
					
					g.SetColor( Graphics.GetColorOfRGB(ANIME_Y, 184, 247) ); 
					g.DrawLine(22,180,220,180,1);
					g.SetColor( SC_WINDOW_BLACK );
					g.DrawString( LT("利益"),x,184);
					if( totalIn >= 0 ) {
						g.SetColor( SC_WINDOW_BLUE );
					}else {
						g.SetColor( SC_WINDOW_RED );
					}
					g.DrawString( MyFormBase.YEN( LT("万"), totalIn), x+194, 184 , 4);
					
					y = 201;
					g.ClipRect( 0, y, 240, 17, true );
					Draw_chara( g, 172,  0, 0, frame_,30,y+28);
					Draw_chara( g, 171,  0, 1, frame_,209,y+28);
					g.PopClip();

					//観客情報
					y = DEF_WSIZE_H1;
					g.SetColor( SC_WINDOW_BLUE );
					g.DrawString( LT("観客数"),x+33,204);
					int customer = 0;
					// The spectator count is either the current month's value or the sum over
					// every month in `customer_month_`.
					if( page_ == 0 ) {
						customer = udat_.customer_month_[ apdat_.save_.ints[2] ];
					}else {
						customer = 0;
						for( int i = 0; i < udat_.customer_month_.Length; i++ ) {
							customer += udat_.customer_month_[i];
						}
					}
					apdat_.DrawNumImageComma( g,TYPE_TEAM_INFO,customer,179,y+1,0,0,4);
					apdat_.DrawSeb( g,181,y+2,apdat_.resCom_.seb[ TYPE_TEAM_INFO ],apdat_.resCom_.img[ TYPE_YEAR_BEST_ELEVEN ],18);
				}else if( type_ == TYPE_FADE_OUT2 ||type_ == TYPE_FADE_IN2 ) {
					// Full-screen fade. Fading out passes an alpha range of 0 to 255 over
					// FADE_TIME_V frames, and fading in passes 255 to 0.
					int a = 0;
					if( type_ == TYPE_FADE_OUT2 ) {
						a = GameUtil.RateConvert( frame_, 0 , FADE_TIME_V, 0, 255 ,true );
					}else if( type_ == TYPE_FADE_IN2 ) {
						a = GameUtil.RateConvert( frame_, 0 , FADE_TIME_V, 255 , 0 ,true );
					}
					
					// The origin is moved to (0,0) so the black rectangle covers the whole game
					// area; the previous origin is restored afterwards. At alpha 0 nothing is
					// drawn.
					if( a > 0 ) {
						int originX = g.GetOriginX();
						int originY = g.GetOriginY();
						g.SetOrigin( 0, 0 );
						GameView view_ = GameView.GetInstance();
						g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0, a ) );
						g.FillRect( 0, 0, view_.GetGameWidth(), view_.GetGameHeight()  );
						g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
						g.SetOrigin( originX, originY );
					}
					// A fade frame draws nothing else.
					return;
					
				}else if( type_ == 90 ) {
					
					// Club-history grid. `intervene` counts entries whose state is 2, the state
					// this screen treats as achieved.
					int intervene = 0;
					for( int i = 0; i < ary1.Size(); i++ ) {
						HistoryData hDat = (HistoryData)ary1.ElementAt( i );
						if( hDat.state_ == 2 ) {
							intervene ++;
						}
					}
					
					// Pages hold 18 entries. With 40 entries, (39)/18+1 gives 3 pages. With an
					// empty list, integer division of -1 by 18 gives 0, so there is still 1 page.
					int totalPage = ( ary1.Size() -1 ) / 18 + 1;
					string title = LT( "クラブの歴史   達成 <0>個  <1>/<2>" ,intervene +"\t"+(page_+1)+"\t"+totalPage);
					apdat_.DrawWindow( g, 228, 176 , 0, title );
					apdat_.DrawBox( g, 12, TYPE_TRAINING_TOP, 227, 173 );

					TouchOption opt1 = TouchOption.Create();
					TouchOption opt2 = TouchOption.Create();
					opt1.args = new int[]{16};
					opt2.args = new int[]{18};
					// The arrows wrap around: with 3 pages on page 0, the left arrow targets page
					// 2 and the right arrow page 1. Each id is 0x10000*22 plus the target page.
					GameView.AddTouch( g, 1, 22- frame_%16/8*3, TYPE_TRAINING_TOP, apdat_.resCom_.seb[TYPE_TRADE_SCOUTLVUP], 3, (0x10000*22)+(page_-1+totalPage)%totalPage, opt1 );
					GameView.AddTouch( g, 1, 218+ frame_%16/8*3, TYPE_TRAINING_TOP, apdat_.resCom_.seb[TYPE_TRADE_SCOUTLVUP], 0, (0x10000*22)+(page_+1+totalPage)%totalPage, opt2 );
					
					
					x = 24;
					y = TYPE_TRADE_SUCCESS;
					// Each page is a grid of 6 columns and 3 rows. Drawing stops at the last
					// entry, and each cell reports 0x20000 plus the entry's overall index.
					for( int i = 0; i < 18; i++ ) {
						int no = page_*18 + i;
						if( no >= ary1.Size() ) { break; }
						HistoryData hDat = (HistoryData)ary1.ElementAt( no );
						
						w = x+i%6*TYPE_MEMBER_EXPLAIN_P;
						h = y+i/6*TYPE_MATCH_VICTORY;
						int memo = 0;
						// Unachieved entries use icon frame 1 and a placeholder badge. Achieved
						// entries show their trophy badge and, when flagged new, a new mark.
						if( hDat.state_ != 2 ) {
							memo = 1;
						}
						apdat_.DrawSeb( g, w, h, apdat_.resCom_.seb[TYPE_USER_SEND], apdat_.resCom_.img[206],memo );
						GameView.AddTouch( g, 30, w-10, h-10, 50, TYPE_TRAINING_COMBI_ALL, 0x20000+no );
						if( hDat.state_ != 2 ) {
							apdat_.DrawSeb( g, w+16, h+30, apdat_.resCom_.seb[TYPE_RECOVERY_RECEIVE], apdat_.resCom_.img[207],0);
						}else {
							apdat_.DrawSeb( g, w+16, h+30, apdat_.resCom_.seb[TYPE_LUCKYTARGET], apdat_.resCom_.img[TYPE_LUCKYTARGET_TRIAL],hDat.trophy_);
							if( hDat.IsNew() ) {
								Draw_newMark( g, w+3, h-2, frame_ );
							}
						}

						// The selected cell gets four nested outlines, each inset by one pixel,
						// plus the cursor sprite.
						if( no == select_ ) {
							int cw = 28;
							int ch = 35;
							g.SetColor( Graphics.GetColorOfRGB( TYPE_FAN_GET_FANBONUS, 241, 22 ) ); 			g.DrawRect(w+ 1,h+ 1,cw-1,ch-1);
							g.SetColor( Graphics.GetColorOfRGB( TYPE_FADE_IN, 255, TYPE_TRADE_SCOUTLVUP ) ); 			g.DrawRect(w+ 2,h+ 2,cw-3,ch-3);
							g.SetColor( Graphics.GetColorOfRGB( DEF_WSIZE_W7, 255, 202 ) ); 			g.DrawRect(w+ 3,h+ 3,cw-5,ch-5);
							g.SetColor( Graphics.GetColorOfRGB( TYPE_FAN_GET_FANBONUS, 241, 22 ) ); 			g.DrawRect(w+ 4,h+ 4,cw-7,ch-7);
							apdat_.resCom_.seb[63].Draw( g, w-4+5, h+9+11, apdat_.resCom_.img, -1 );
						}
					}
					
					HistoryData selData = (HistoryData)ary1.ElementAt( select_ );

					y = 187;
					string str = string.Empty;
					// Entries in state 0 hide their description behind a placeholder, while states
					// 1 and 2 show the text.
					if( selData.state_ == 0 ) {
						str = "？？？？";
					}else {
						str = selData.explain_;
					}
					g.SetColor( SC_WINDOW_BLACK ); 
					if( Jp() ) {
						g.DrawString( str, 120, y, 2 );
					}else {
						MyFormBase.PushFontSize(g,11);
						g.DrawString( str, 120, y, 2 );
						MyFormBase.BackFontSize(g);
					}
					
					x = 26;
					y = 200 + 3;
					// Achievement dates are stored zero-based, so each part is shown plus 1. For
					// example, {0,3,1} is shown as 1, 4, 2.
					if( Jp() ) {
						if( selData.state_ == 2 ) {
							g.SetColor( SC_WINDOW_BLUE ); 
							g.DrawString( LT("達成"), x, y );
							string temp = LT("<0>年<1>月<2>週",(((HistoryData)ary1.ElementAt( select_ )).achiveDay_[0]+1)+"\t"
								+(((HistoryData)ary1.ElementAt( select_ )).achiveDay_[1]+1)+"\t"
								+(((HistoryData)ary1.ElementAt( select_ )).achiveDay_[2]+1));
							g.DrawString( temp, x+TYPE_LUCKYTARGET_GETCHARA, y, 4 );
						}else {
							g.SetColor( SC_WINDOW_GRAY );
							g.DrawString( LT("未達成"), x, y );
							g.DrawString( LT("--年--月-週"), x+TYPE_LUCKYTARGET_GETCHARA, y, 4 );
						}
					}else {
						int size = 10;

						MyFormBase.PushFontSize(g,size);
						if( selData.state_ == 2 ) {
							g.SetColor( SC_WINDOW_BLUE ); 
							g.DrawString( LT("達成"), x, y+(12-size)/2);
							string temp = LT("<0>年<1>月<2>週",(((HistoryData)ary1.ElementAt( select_ )).achiveDay_[0]+1)+"\t"
								+(((HistoryData)ary1.ElementAt( select_ )).achiveDay_[1]+1)+"\t"
								+(((HistoryData)ary1.ElementAt( select_ )).achiveDay_[2]+1));
							g.DrawString( temp, x+TYPE_LUCKYTARGET_GETCHARA, y+(12-size)/2, 4 );
						}else {
							g.SetColor( SC_WINDOW_GRAY ); 
							g.DrawString( LT("未達成"), x, y+(12-size)/2);
							g.DrawString( LT("--年--月-週"), x+TYPE_LUCKYTARGET_GETCHARA, y+(12-size)/2, 4 );
						}
						MyFormBase.BackFontSize(g);
					}
					
					// The clear-point value is shown only for achieved entries; the label is
					// always drawn.
					x = 154;
					g.SetColor( SC_WINDOW_BLACK );
					if( Jp() ) {
						g.DrawString( LT( "ｸﾘｱpt" ), x, y );
						if( selData.state_ == 2 ) {
							g.DrawString( AppData.CommaSeparate(((HistoryData)ary1.ElementAt( select_ )).clearPt_), x+TYPE_TENANT_VAC, y, 4 );
						}
					}else {
						MyFormBase.PushFontSize(g,10);
						g.DrawString( LT( "ｸﾘｱpt" ), x-12, y+1 );
						if( selData.state_ == 2 ) {
							g.DrawString( AppData.CommaSeparate(((HistoryData)ary1.ElementAt( select_ )).clearPt_), x+TYPE_TENANT_VAC, y+1, 4 );
						}
						MyFormBase.BackFontSize(g);
					}
					
				}else if( type_ == 91 ) {
					// Play-time bonus panel. In render mode the other forms are drawn first, then
					// a black overlay is laid over them. On page 0 the overlay's alpha runs from 0
					// to TYPE_TRADE_CHECK over frames 0 to 25; on later pages it stays at
					// TYPE_TRADE_CHECK.
					if( g.IsRenderModeEnable() ) {
						formMan_.DrawAllForms();
						int originX = g.GetOriginX();
						int originY = g.GetOriginY();
						g.SetOrigin( 0, 0 );
						int a = TYPE_TRADE_CHECK;
						if( page_ == 0 ) {
							a = GameUtil.RateConvert( frame_, 0, 25 , 0, TYPE_TRADE_CHECK, true );
						}
						g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0, a ) );
						g.FillRect( 0 ,0, view_.GetGameWidth(), view_.GetGameHeight()  );
						g.SetOrigin( originX, originY );
						g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0,255 ) );
					}
					
					// Page 0 only shows the overlay.
					if( page_ == 0 ) {
						return;
					}

					g.SetColor(  Graphics.GetColorOfRGB( 63, ANIME_RIGHT_X, 217 ) ); g.FillRect( 0,48+49,240,48 );
					g.SetColor(  Graphics.GetColorOfRGB( TYPE_MATCH_VICTORY, ANSTR_DISPWIN_H, 154) ); g.FillRect( 0,48+55,240,36 );
					g.DrawImage(apdat_.resCom_.img[TYPE_MATCHEND], 60, 81, 0,18,TYPE_REVIEW,18 );
					g.SetColor(Graphics.GetColorOfRGB( 225, 226, 225) ); g.DrawString(LT("ﾌﾟﾚｲ時間ﾎﾞｰﾅｽ"), 120, 84,2);

					g.SetColor(Graphics.GetColorOfRGB(15, 158, TYPE_TRADE_CHECK)); g.DrawRect(18,103,203,53);
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TRADE_TOP, 217, TYPE_MARKET_NOTES)); g.DrawRect(18+1,103+1,203-2,53-2);

					y = TYPE_YEAR_BEST_ELEVEN;
					int dy = 50;
					int val = 0;
					for( int i = 0; i < dy; i++ ) {
						val = y+i;
						int R = GameUtil.RateConvert(i,0,dy-1,DEF_WSIZE_W4,134,true);
						int G = 255;
						int B = GameUtil.RateConvert(i,0,dy-1,247,DEF_WSIZE_H1,true);
						g.SetColor(Graphics.GetColorOfRGB(R, G, B)); g.DrawLine(20,val,219,val,1);
					}

					g.ClipRect( 20, 105, 200, 50, true);
					int animeTime = 0;
					// On page 1 the bonus contents slide in from 20 pixels above until
					// STATUSBONUS_ANIME_P1[1], then bounce along a parabola until [2]. `animeTime`
					// is 0 outside that window and on other pages.
					if( page_ == 1 ) {
						if( frame_ < STATUSBONUS_ANIME_P1[1] ) {
							animeTime = GameUtil.RateConvert( frame_,STATUSBONUS_ANIME_P1[0],STATUSBONUS_ANIME_P1[1],-20,0,true );
						}else if( frame_ < STATUSBONUS_ANIME_P1[2] ) {
							int max = STATUSBONUS_ANIME_P1[2] - STATUSBONUS_ANIME_P1[1];
							animeTime = -(int)GameUtil.GetParabolaValue( max-2, max, frame_-STATUSBONUS_ANIME_P1[1] );
						}
					}

					if( Jp() ) {
						x = 90;
						y = TYPE_CHANGE_GAMEFORM_FROMWORLDMAP;
						apdat_.DrawSeb( g, x, y+animeTime, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7],0 );
						
						x = TYPE_CHANGE_GAMEFORM;
						y = TYPE_CHANGE_GAMEFORM;
						int arg = value1_;
						apdat_.DrawNumImage( g, 31, arg, x, y+animeTime, 0,2 );
						
						x = TYPE_CH_CONNANNOUNCE;
						y = TYPE_CHANGE_GAMEFORM_FROMWORLDMAP;
						int dir = 0;
						// On page 3 the image at `x` bounces, driven by frames counted from 5.
						if( page_ == 3 ) {
							dir = -(int)GameUtil.GetParabolaValue( 6, 8, frame_-5 );
						}
						g.DrawImage( apdat_.resCom2_.img[10], x , y+dir+animeTime );
						
						// Once the bonus value reaches 50, from page 4 onward, an extra note
						// appears beside the number.
						if( arg >= 50 &&page_>=4 ){
							x=148;
							y=TYPE_LINEUP;
							g.SetColor(Graphics.GetColorOfRGB(ANIME_RIGHT_X, ANIME_RIGHT_X, ANIME_RIGHT_X)); g.DrawString(LT("（最大です）"), x,y );
						}
					}else {
						int width = 13;
						
						x = 90+width;
						y = TYPE_CHANGE_GAMEFORM_FROMWORLDMAP;
						apdat_.DrawSeb( g, x, y+animeTime, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7],0 );
						
						x = TYPE_CHANGE_GAMEFORM+width;
						y = TYPE_CHANGE_GAMEFORM;
						int arg = value1_;
						apdat_.DrawNumImage( g, 31, arg, x, y+animeTime, 0,2 );
						
						if( arg >= 50 &&page_>=4 ){
							x=147;
							y=TYPE_LINEUP;
							g.SetColor(Graphics.GetColorOfRGB(ANIME_RIGHT_X, ANIME_RIGHT_X, ANIME_RIGHT_X)); g.DrawString(LT("（最大です）"), x,y );
						}
					}

					
					// Page 4 adds two choice buttons, 35 pixels either side of
					// TYPE_MATCH_FRIENDAPPLY, selected by `select_` 0 or 1.
					if( page_ == 4 ) {
						y = 38+100;
						int gap = 35;
						if( Jp() ) {
							this.Draw_btmMsg_touch( g, LT("受け取る"),  TYPE_MATCH_FRIENDAPPLY-gap, y, (select_==0), select_==0, 0 );
							this.Draw_btmMsg_touch( g, LT("また次回"), TYPE_MATCH_FRIENDAPPLY+gap, y, ( select_==1), select_==1, 1 );
						}else {
							this.Draw_btmMsg_touch( g, LT("受け取る"),  TYPE_MATCH_FRIENDAPPLY-gap, y-2, (select_==0), select_==0, 0 );
							this.Draw_btmMsg_touch( g, LT("また次回"), TYPE_MATCH_FRIENDAPPLY+gap, y-2, ( select_==1), select_==1, 1 );
						}
					}
					
					// A 30-frame cycle (7*2 + 16). On page 4, frames 7 to 22 of each cycle make
					// both characters jump and switch to their jump pattern. For example, `frame_`
					// 40 gives time 10, which falls inside the jump.
					int showTime = 7;
					int period = 16;
					int interval = showTime*2 + period;
					int time = frame_%interval;
					
					int addJump = 0;
					int jump = 0;
					if( page_==4 && time>=showTime &&time<showTime+period ) {
						addJump = 1;
						jump = -(int)GameUtil.GetParabolaValue(5,period,time-showTime);
					}
					
					x = TYPE_MEMBER_EXPLAIN_P;
					y = 154;
					// Two characters 176 pixels apart. The base frame is drawn at rest and the
					// pose pattern on top, offset by the jump height. The pattern is 0 or 1 by
					// side, plus 2 while jumping.
					for( int i = 0; i < 2; i++ ) {
						bak_x = x + 176*i;
						h = y + jump;
						apdat_.resCom2_.seb[3-i].DrawFrame( g, bak_x , y , apdat_.resCom2_.img, 4,-1 );
						
						int pattern = 0;
						if( i == 1 ) {
							pattern ++;
						}
						if(addJump == 1) {
							pattern += 2;
						}
						apdat_.resCom2_.seb[3-i].DrawFrame( g, bak_x , h, apdat_.resCom2_.img, pattern,-1 );
					}

					g.PopClip();
					
					DrawEffect( g );
					return;
				}else {
					// All other screen types are drawn by `_draw4_3`.
					_draw4_3(g);
				}
			}
	}
}
