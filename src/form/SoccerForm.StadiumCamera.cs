/*
 * Draws the stadium-camera overlay, in this order: the sponsor stickers, a half-transparent framed
 * panel, the home team's crowd gauge, both teams' players, and the two animated crowd counts.
 * stadiumMoveCnt_ is compared with the STADIUM_BTMINFO_TIME thresholds to pick each animation
 * phase. stateCnt_ drives the players' looping motion. All figures come from udat_.gm_ and all
 * images from apdat_. Alpha blending is switched on only while the panel is filled and is reset to
 * normal before the remaining drawing.
 */
using game;
using data;
using surface;
using bririlin.unity.ui;
using bririlin.unity.graph;
using friend;


namespace form
{
	public partial class SoccerForm: MyFormBase
	{
		private void Draw_stadiumCamera(Graphics g)
		{
			GameView _gview = GameView.GetInstance();
			int _basePos = 0;
			int _x, _y, _dx;
			int _nameY = _basePos;


			// スポンサーステッカー
			_x = _gview.GetGameWidth() / 2 - 87;
			_y = _gview.GetGameHeight() - 78;

			// The sticker header is drawn only when at least one main sponsor slot is filled, that
			// is, not -1.
			bool _existsSponsor = false;
			for ( int i = 0; i < udat_.sponsorMain_.Length; i++ )
			{
				if ( udat_.sponsorMain_[i] != -1 )
				{
					_existsSponsor = true;
					break;
				}
			}
			
			if ( _existsSponsor )
			{
				_x = 1;
				_y = 59;
				g.DrawImage(apdat_.resCom_.img[256], _x, _y);
				
				_x = 6;
				_y = 59 + 14;
				
				for ( int i = 0; i < udat_.sponsorMain_.Length; i++ )
				{
					// Each slot keeps a fixed 24-pixel column by its index, so an empty slot
					// leaves a gap instead of shifting later stickers left.
					int _x2 = _x + 24 * i;
					int _y2 = _y;
					if ( udat_.sponsorMain_[i] == -1 )
						continue;
					
					SponsorData _spd = apdat_.sponsorData_[ udat_.sponsorMain_[i] ];
					
					// Clipping to a 17x17 box one pixel inside the slot crops the sponsor
					// character to a head-sized window; PopClip must follow before the next slot.
					g.ClipRect( _x2 + 1, _y2 + 1, 17, 17, true );
					SponsorData.Draw_sponsorChara( g, _spd.charaIndex_, _x2 + 10, _y2 + 15 * 2 - 1, true );
					g.PopClip();
				}
			}


			_x = _gview.GetGameWidth() / 2 - 88;
			_y = _gview.GetGameHeight() - 79;


			int _a = 127;
			// Alpha 127 with 255-127 for the background gives roughly an even mix of panel and
			// scene until the mode is reset below.
			g.SetRenderMode( Graphics.RENDER_ALPHA_BLEND, _a, 255 - _a );
			
			g.SetColor( Graphics.GetColorOfRGB( 21, 92, 3 ) );
			// Three outlines, each inset one pixel, form a dark, bright and mid-green border
			// around the panel.
			g.DrawRect( _x, _y, 175, 73 );
			
			g.SetColor( Graphics.GetColorOfRGB( 123, 255, 74 ) ); 
			g.DrawRect( _x + 1, _y + 1, 175 - 2, 73 - 2 );
			
			g.SetColor( Graphics.GetColorOfRGB( 0, 187, 34 ) );
			g.DrawRect( _x + 2, _y + 2, 175 - 2 - 2, 73 - 2 - 2 );  
		
			SubForm.Draw_gradationBack(g, _x + 3, _x + 172, _y + 3, _y + 54, 42, 135, 51, 163, 196, 140 ); 
			
			g.SetColor( Graphics.GetColorOfRGB( 36, 181, 255 ) );
            g.FillRect(_x + 3, _y + 3 + 52, 175 - 5, 17);



			g.SetRenderMode( Graphics.RENDER_NORMAL, 255, 0 );
			
			
			// チーム情報
			TeamData _td0 = apdat_.tData_[ udat_.gm_.teamId_[0] ];
			TeamData _td1 = apdat_.tData_[ udat_.gm_.teamId_[1] ];
			
			
			// スタジアム名


			_nameY = 39;
			apdat_.frmGame_.Draw_stadiumName(g, _nameY, _gview.GetGameWidth() / 2);


			// 観客ゲージ
			g.DrawImage( apdat_.resCom_.img[159], _x + 6 - 1, _y + 4 - 1, 0, 0, 166, 12 );
			
			if ( stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[2] )
			{
				// Before the gauge phase the bar is shown at a fixed 82 pixels, half of the
				// 164-pixel full width, so it reads as an even split.
				g.DrawImage( apdat_.resCom_.img[159], _x + 6, _y + 4, 1, 12, 82, 10 );
			}
			else
			{
				int _gx0 = 82;
                int _gx1 = 0;
				int _gx = 0;
				
				// The target width is the home crowd's share of both crowds mapped onto 0..164.
				_gx1 = GameUtil.RateConvert( udat_.gm_.customerNum[0]
					, 0
					, udat_.gm_.customerNum[0] + udat_.gm_.customerNum[1]
					, 0
					, 164
					, true );
				
				// Between thresholds 2 and 3 the drawn width moves from the even-split 82 toward
				// the home target, then stays there.
				_gx = GameUtil.RateConvert( stadiumMoveCnt_
					, STADIUM_BTMINFO_TIME[2]
					, STADIUM_BTMINFO_TIME[3]
					, _gx0
					, _gx1
					, true );
				
				g.DrawImage( apdat_.resCom_.img[159], _x + 6, _y + 4, 1, 12, _gx, 10 );
			}
			
			g.SetColor( Graphics.GetColorOfRGB( 251, 251, 97 ) );
            if ( MyFormBase.Jp() )
			    g.DrawString("観客数", _gview.GetGameWidth() / 2, _y + 17, (int)Graphics.HCENTER | (int)Graphics.VTOP );
            else
            {
                // Outside Japanese mode the label is drawn at font size 10, and the previous size
                // is restored straight after.
                MyFormBase.PushFontSize(g, 10);
                g.DrawString("観客数", _gview.GetGameWidth() / 2, _y + 17, (int)Graphics.HCENTER | (int)Graphics.VTOP );
                MyFormBase.BackFontSize(g);
            }
            g.DrawImage(apdat_.resCom_.img[161], _gview.GetGameWidth() / 2 + 50, _y + 15);
			
			
			// 選手の表示
			int _dispMotion = 0;
			int _teamIdx = 0;
			
			// 手前チーム
			if ( stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[1] )
			{
				_dispMotion = 0;
				_teamIdx = 0;
			}
			else
			{
				// The home players celebrate when their crowd is at least as large as the away
				// crowd, so on a tie both teams celebrate.
				if ( udat_.gm_.customerNum[0] >= udat_.gm_.customerNum[1] )
				{
					// stateCnt_ % 10 / 5 is 0 for remainders 0–4 and 1 for 5–9, so the motion
					// switches between 0 and 5 every five counts.
					if ( stateCnt_ % 10 / 5 == 0 )
					{
						_dispMotion = 0;
						_teamIdx = 0;
					}
					else
					{
						_dispMotion = 5;
						_teamIdx = 0;
					}
				}
				else
				{
					// 負け
					_dispMotion = STATE_BONUS_INCOME2;
					_teamIdx = 0;
				}
			}

			{
                for (int i = 0; i < 2; i++)
                {
                    PlayerData _pd = (PlayerData)udat_.matchDispList.ElementAt(i);
                    udat_.SetDispPlayerData(_dispMotion, _td0.bodyImg_, _pd.GetFaceImg(), _teamIdx, Team.TEAM_HOME);
                    // The offset 20 - i*20 puts player 0 at center-34 and player 1 at center-54.
                    udat_.DrawDispPlayer(g, _gview.GetGameWidth() / 2 - 54 + (20 - i * 20), _y + 52);
                }
			}

			// 奥チーム
			if ( stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[1] )
			{
				_dispMotion = 0;
				_teamIdx = 0;
			}
			else
			{
				if ( udat_.gm_.customerNum[0] <= udat_.gm_.customerNum[1] )
				{
					if ( stateCnt_ % 10 / 5 == 0 )
					{
						_dispMotion = 0;
						_teamIdx = 0;
					}
					else
					{
						_dispMotion = 5;
						_teamIdx = 0;
					}
				}
				else
				{
					// 負け
					_dispMotion = STATE_BONUS_INCOME2;
					_teamIdx = 0;
				}
			}
			{
                for (int i = 0; i < 2; i++)
                {
                    // With server players listed, each face comes from memberFaceId_ at that
                    // player's id_; otherwise the first two entries are used in order.
                    if (udat_.matchDispListEnemy.Size() > 0)
                    {
                        ServerPlayerData _pd = (ServerPlayerData)udat_.matchDispListEnemy.ElementAt(i);
                        //相手の顔表示ここだよ
                        udat_.SetDispPlayerData(_dispMotion, _td1.bodyImg_, _td1.memberFaceId_[_pd.id_], _teamIdx, Team.TEAM_ENEMY);
                        udat_.DrawDispPlayer(g, _gview.GetGameWidth() / 2 + 23 + i * 20, _y + 52);
                    }
                    else
                    {
                        udat_.SetDispPlayerData(_dispMotion, _td1.bodyImg_, _td1.memberFaceId_[i], _teamIdx, Team.TEAM_ENEMY);
                        udat_.DrawDispPlayer(g, _gview.GetGameWidth() / 2 + 23 + i * 20, _y + 52);
                    }
                }
			}

			SubForm.Draw_asistGageNum(g, _gview.GetGameWidth() / 2 - 80 , _y + STATE_BONUS_SPONSOR);
				
            // Image 160 is added on the home side only after threshold 1 and only when home's
            // crowd is at least the away crowd, ties included.
            if (stadiumMoveCnt_ >= STADIUM_BTMINFO_TIME[1] && udat_.gm_.customerNum[0] >= udat_.gm_.customerNum[1])
            {
                g.DrawImage(apdat_.resCom_.img[160], _gview.GetGameWidth() / 2 - 66, _y + 20);
            }

			// 観客ゲージ数値
			_y = _gview.GetGameHeight() - 79 + 5 + 53;
			
			// Before threshold 0 only the number slots are drawn, with no digits.
			if ( stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[0] )
			{
				_dx = _gview.GetGameWidth() / 2 - 45;
				apdat_.DrawSeb( g, _dx, _y, apdat_.resCom_.seb[ 79 ], apdat_.resCom_.img[ 105 ], 15 );
				
				_dx = _gview.GetGameWidth() / 2 + 41;
				apdat_.DrawSeb( g, _dx, _y, apdat_.resCom_.seb[ 79 ], apdat_.resCom_.img[ 105 ], 15 );
			}
			else if ( stadiumMoveCnt_ < STADIUM_BTMINFO_TIME[1] )
			{
				int _i = 0;
				
				// Each count eases linearly from 0 to its final value over the frames between
				// thresholds 0 and 1.
				_i = Graph.Easing( 0, udat_.gm_.customerNum[0], STADIUM_BTMINFO_TIME[1] - STADIUM_BTMINFO_TIME[0], stadiumMoveCnt_ - STADIUM_BTMINFO_TIME[0], Graph.LINEAR );
				_dx = _gview.GetGameWidth() / 2 - 8;
				apdat_.DrawNumImageComma( g, 79, _i, _dx - 12, _y, 0, 0, 4);
				
				_i = Graph.Easing( 0, udat_.gm_.customerNum[1], STADIUM_BTMINFO_TIME[1] - STADIUM_BTMINFO_TIME[0], stadiumMoveCnt_ - STADIUM_BTMINFO_TIME[0], Graph.LINEAR );
				_dx = _gview.GetGameWidth() / 2 + 74;
				apdat_.DrawNumImageComma( g, 79, _i, _dx - 12, _y, 0, 0, 4);
			}
			else
			{
				int _dy = 0;
				
				// After threshold 1 only the strictly larger count hops along a parabola; on a tie
				// neither moves.
				if ( udat_.gm_.customerNum[0] > udat_.gm_.customerNum[1] )
					_dy = -(int) GameUtil.GetParabolaValue( 4, 6, stadiumMoveCnt_ - STADIUM_BTMINFO_TIME[1] );
				_dx = _gview.GetGameWidth() / 2 - 8;
				apdat_.DrawNumImageComma( g, 79, udat_.gm_.customerNum[0], _dx - 12, _y + _dy,0,0,4);
				
				_dy = 0;
				if ( udat_.gm_.customerNum[0] < udat_.gm_.customerNum[1] )
					_dy = -(int) GameUtil.GetParabolaValue( 4, 6, stadiumMoveCnt_ - STADIUM_BTMINFO_TIME[1] );
				_dx = _gview.GetGameWidth() / 2 + 74;
				apdat_.DrawNumImageComma( g, 79, udat_.gm_.customerNum[1], _dx - 12, _y + _dy,0,0,4);
			}
			
			// From threshold 0 onward both count positions also get a black-colored plate drawn 11
			// pixels left of their number x.
			if ( stadiumMoveCnt_ >= STADIUM_BTMINFO_TIME[0] )
			{
				// 観客数値の背景
				_dx = _gview.GetGameWidth() / 2 - 8;
				g.SetColor( SubForm.SC_WINDOW_BLACK );
				apdat_.DrawSeb( g, _dx - 11, _y, apdat_.resCom_.seb[ 79 ], apdat_.resCom_.img[ 105 ], 18 );
				
				_dx = _gview.GetGameWidth() / 2 + 74;
				g.SetColor( SubForm.SC_WINDOW_BLACK );
				apdat_.DrawSeb( g, _dx - 11, _y, apdat_.resCom_.seb[ 79 ], apdat_.resCom_.img[ 105 ], 18 );
			}
		}
	}
}
