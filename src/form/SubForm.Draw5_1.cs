/*
 * Draws one animated frame of several SubForm screens: a year-end top-eight player ranking, a year
 * summary with supervisor and scout panels, a visitor greeting, a money-gift event and a
 * player-selection event. A branch is chosen by type_, and any other type is passed to _draw5_2.
 * Each branch uses frame_ as its animation clock, and some use page_ to switch between a before
 * view and an after view. Data comes from fields shared with the rest of the form (ary1, ary2,
 * valueArys, value1_, value2_, playerData_) and from udat_ and apdat_. Every ClipRect is paired
 * with a later PopClip in stack order, and the ranking, summary and event branches end by
 * registering touch input through GameView.AddTouch.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.surface;
using data;
using game;
using main;
using GameView = surface.GameView;

namespace form
{
    public partial class SubForm : MyFormBase,java.lang.JRunnable
    {
        /// <summary>
        /// Renders the current frame for the active type_. Figures are drawn through udat_, which
        /// needs SetDispPlayerData to be called right before each DrawDispPlayer, because the
        /// figure is drawn from the values just stored.
        /// </summary>
        private void _draw5_1(bririlin.unity.ui.Graphics g)
        {
            int ox1 = 0;
            int x,y,i;
            int j = ox1;
            i = ox1;
            y = ox1;
            x = ox1;
            bririlin.unity.ui.Font f1 = g.GetFont();

            // Ranking screen: eight player rows enter one after another, and each row runs through
            // the phases marked by BE_ONE_TIME.
            if(type_ == TYPE_YEAR_BEST_ELEVEN)
            {
            	// The origin is saved and set to 0,0 so the tiled background covers the whole game
            	// view whatever offset the form has, then restored so later drawing keeps the
            	// form's offset.
            	int ox = g.GetOriginX();
            	int oy = g.GetOriginY();
            	g.SetOrigin(0 , 0);
            	int px = 20;
            	int py = 20;
            	// One extra tile per axis covers the remainder: a 250-wide view gives 250/20+1 =
            	// 13 columns, reaching 260 px.
            	int kx = view_.GetGameWidth() / px + 1;
            	int ky = view_.GetGameHeight() / py + 1;
            	for(int yi = 0 ; yi < ky ; yi ++)
            	{
            		y = py * yi;
            		for(int xi = 0 ; xi < kx ; xi ++)
            		{
            			x = px * xi;
            			// The source offset wraps with x modulo TYPE_REVIEW and y modulo 40, so
            			// neighbouring 20x20 cells copy different parts of the same image and the
            			// pattern repeats.
            			g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2] , x , y , x % TYPE_REVIEW , y % 40 , px , py);
            		}
            	}
            	g.SetOrigin(ox , oy);


                //ベストイレブン選出
            	y = 15;
                g.SetColor(SC_WINDOW_WHITE);
            	g.DrawString("今年活躍した上位陣" , 120 , y , 2);

    			x = 11;
    			y = TYPE_LEAGUESELECT_NEW;
    			// Clips to 240x240, so a row still waiting at slide offset 235 (x = 11+235 = 246)
    			// is fully outside. This clip is popped after the row loop.
    			g.ClipRect(0 , 0 , 240 , 240 , true);

    			for(int ej = 0 ; ej < 8 ; ej ++)
            	{
            		i = x;
            		// Rows are 25 px apart starting at TYPE_LEAGUESELECT_NEW, so row 7 sits 175 px
            		// below row 0.
            		j = y + 25 * ej;
            		// Reads the first eight entries of ary1, which must hold at least eight
            		// PlayerData items.
            		PlayerData vj = (PlayerData)ary1.ElementAt (ej) ;
            		int jp = vj.GetActScoreAverage();
            		int oi = 0;
            		int gp = 0;
            		int ng = 2;
            		// bl is this row's own frame count. Row ej starts BE_WAIT*ej frames after
            		// BE_ALL_TIME[0], so the rows cascade in, and a negative bl means the row has
            		// not started.
            		int bl = frame_ - BE_ALL_TIME [0] - this.BE_WAIT * ej;
            		// On page 1, bl is set to 10000, so a row whose BE_ONE_TIME thresholds are
            		// below that drops to the final else and draws at rest with its score.
            		if(page_ == 1)
            		{
            			//既に選出されている人物
            			bl = 10000;
            		}

					//得点を描画する
            		int op = jp;
            		// tg is a vertical offset for the score, and ue decides whether the score and
            		// its unit are drawn at all.
            		int tg = 0;
            		bool ue = false;

            		// bo is the row's horizontal slide. It is 235 before the row starts, 0 once it
            		// has settled, and in between it is computed from bl.
            		int bo = 0;
            		if(bl < 0)
            		{
            			//フレーム前
            			bo = 235;
            		}
            		else if(bl >= 0 && bl < this.BE_ONE_TIME[this.BE_ONE_TIME.Length - 1])
            		{
            			// Between BE_ONE_TIME[0] and [1], RateConvert maps bl onto 235 down to 0,
            			// so the row slides in from the right edge.
            			bo = game.GameUtil.RateConvert(bl , this.BE_ONE_TIME[0] , this.BE_ONE_TIME[1] , 235 , 0 , true);
            			ue = true;

            			if(bl < this.BE_ONE_TIME[1])
            			{
            				// While sliding, gp cycles 0,1,2,3, changing every 5 frames (bl 7
            				// gives 7%20/5 = 1), and oi 11 selects another figure pose. The score
            				// stays hidden.
            				gp = (bl % 20) / 5;
            				oi = 11;
            				ue = false;
            				op = 0;
            			}
            			else if(bl < this.BE_ONE_TIME[2])
            			{
            				ue = false;
            				op = 0;
            			}
            			else if(bl < this.BE_ONE_TIME[3])
            			{
            				// During the count-up, ng steps through 0..3 once per frame, shifted
            				// by (ng+3)%4: elapsed 0 gives 3, elapsed 1 gives 0. op eases from 0
            				// to jp over the same span.
            				ng = ((bl - this.BE_ONE_TIME[2]) % 4) / 1;
            				ng = (ng + 3) % 4;

            				//得点をカウントアップを追加して描画する
            				op = bririlin.unity.graph.Graph.Easing(0 , jp , BE_ONE_TIME[3] - BE_ONE_TIME[2] , bl - BE_ONE_TIME[2] , 20);
            			}
            			else if(bl < this.BE_ONE_TIME[4])
            			{
            				// After the count, pose values oi 1 and gp 1 are set, and tg lifts the
            				// score along GetParabolaValue. The value is negated because a smaller
            				// y is higher on screen.
            				oi = 1;
            				gp = 1;
            				tg = -(int)GameUtil.GetParabolaValue(6 , 8 , bl - BE_ONE_TIME[3]);
            			}
            			else if(bl < this.BE_ONE_TIME[5])
            			{

            			}
            		}
            		else
            		{
            			// Once past the last threshold in the array, the row stays in place with
            			// its score visible.
            			bo = 0;
            			ue = true;
            		}


            		// Plate, badge, name, figure and score all add bo, so the whole row slides as
            		// one unit.
            		g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_INIT] , i + bo , j);
            		// vj.role_ picks the frame of the role badge sprite.
            		apdat_.DrawSeb(g , i + TYPE_FAN_FANACT_EF3 + bo , j + 6 , apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT] , apdat_.resCom_.img[TYPE_TRAINING_TOP] , vj.role_);

            		g.SetColor(SC_WINDOW_WHITE);
            		if(MyFormBase.Jp()){
            			g.DrawString(vj.GetFullName() , i + TYPE_EDITFORMATION_PRINT + bo , j + 7);
            		}else{
            			// Outside Japanese mode the name is drawn one pixel further left.
            			g.DrawString(vj.GetFullName() , i + TYPE_EDITFORMATION_PRINT + bo - 1 , j + 7);
            		}

            		// oi, gp and ng from the phase logic above choose the figure's pose and
            		// animation frame for this row.
            		this.udat_.SetDispPlayerData(oi, this.udat_.selectUniform_, vj.GetFaceImg(), gp, ng);
            		this.udat_.DrawDispPlayer(g, i + TYPE_UnityShow + bo, j + 22);

            		if(ue)
            		{
            			// The number is drawn at x+162 and the unit text at x+164, both raised by
            			// tg during the bounce phase.
            			apdat_.DrawNumImage(g , TYPE_TICKET_PRICE , op , i + 162 + bo , j + 7 + tg , 0 , 4);
            			g.SetColor(SC_WINDOW_WHITE);
            			g.DrawString("点" , i + 164 + bo , j + 7 + tg);
            		}

            		//選出されている場合はエンブレムを描画する
            		if(vj.IsBestEleven() && page_ == 1)
            		{
            			// On page 1, emblems appear 8 frames apart in ary2 order: the entry at
            			// index 2 shows its emblem from frame 16.
            			int q = ary2.IndexOf(vj);
            			int ff = q * 8;
            			if(frame_ >= ff){
            				g.DrawImage(apdat_.resEvent_.img[26] , i - 10 + bo , j + 5);
            			}
            		}
            	}

            	// Pops the 240x240 clip pushed before the row loop.
            	g.PopClip();
            	DrawEffect(g);

                GameView.AddTouch(5, 65556);
            }
            else if(type_ == TYPE_YEAR_SUPERVISOR)
            {
            	// Year-summary screen: the same tiled background, four result rows whose text
            	// drops in, then side-by-side supervisor and scout panels.
            	int cx = g.GetOriginX();
            	int cy = g.GetOriginY();
            	g.SetOrigin(0 , 0);
            	int px = 20;
            	int py = 20;
            	int kx = view_.GetGameWidth() / px + 1;
            	int ky = view_.GetGameHeight() / py + 1;
            	for(int yi = 0 ; yi < ky ; yi ++)
            	{
            		y = py* yi;
            		for(int xi = 0 ; xi < kx ; xi ++)
            		{
            			x = px * xi;
            			g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2] , x , y , x % TYPE_REVIEW , y % 40 , px , py);
            		}
            	}
            	g.SetOrigin(cx , cy);


            	g.SetColor(SC_WINDOW_WHITE);
            	g.DrawString("年間成績" , 120 , 22 , 2);


                //一年間のお仕事、４つ
            	x = 9;
                // bh and oh are the x positions of the two figures or sprites drawn at the left
                // and right ends of the first three rows.
                y = TYPE_FAN_GET_FANBONUS;
                int bh = TYPE_MATCHEND;
                int oh = 201;
                int sg = 0;
                int gh = 0;
                int nh = 0;
            	int ih = 20;

            	for(int ls = 0 ; ls < 4 ; ls ++)
            	{
            		i = x;
            		j = y + 26 * ls;
            		// The fourth row is raised 4 px and drawn on a plain image instead of a
            		// message window.
            		if(ls == 3)
            		{
            			j -= 4;
            		}


            		if(ls == 3)
            		{
                	    g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_INIT] , i + 2 , j);
            		}
            		else
            		{
            			// ls % 2 is passed to the window drawer, so rows 0 and 2 pass 0 and row 1
            			// passes 1.
            			this.udat_.gm_.Draw_timeMessageWindow(g , j , 218 , ls % 2 , TYPE_REVIEW , 0 , false);
            		}

            		// ih is the frame length of each row's character animation window. Row 3 keeps
            		// the previous value but never reads it.
            		if(ls == 0)
            		{
            			ih = 30;
            		}
            		else if(ls == 1)
            		{
            			ih = TYPE_MEMBER_EXPLAIN_P;
            		}
            		else if(ls == 2)
            		{
            			ih = 20;
            		}

            		if(ls == 0)
            		{
            			sg = 0;
            			gh = 0;
            			// sg counts frames since YE_SVISOR_ANIME[1], and gh is 1 only within ih
            			// frames of it. Outside that window both are 0, so the figures stand
            			// still.
            			if(frame_ >= YE_SVISOR_ANIME[1] && frame_ < YE_SVISOR_ANIME [1] + ih){
            				sg = frame_ - YE_SVISOR_ANIME [1];
            				gh = 1;
            			}
                        this.Draw_miniPresidentAndHisho(g, bh, oh, j + 17, sg, 1, 2, gh);
            		}
            		else if(ls == 1)
            		{
            			nh = 0;
            			if(frame_ >= YE_SVISOR_ANIME [3] && frame_ < YE_SVISOR_ANIME [3] + ih){
            				// Inside the window nh toggles 0 and 1 every 8 frames (elapsed 9 gives
            				// 9%16/8 = 1), choosing frame 4 or 5 on the left sprite and 6 or 7 on
            				// the right.
            				nh = (frame_ - YE_SVISOR_ANIME [3]) % 16 / 8;
            			}

            			apdat_.resCom_.seb[140].DrawFrame(g , bh , j + 18 , apdat_.resCom_.img , nh + 4 , -1);
            			apdat_.resCom_.seb[ANSTR_DISPWIN_H].DrawFrame(g , oh , j + 18 , apdat_.resCom_.img , nh + 6 , -1);
            		}
            		else if(ls == 2)
            		{
            			//優勝者と準優勝者を描画
            			PlayerData tob = apdat_.pData_[30];
            			// pData_[30] is drawn at the left position bh and pData_[31] at the right
            			// position oh, with the last argument 1 and 2 respectively.
            			PlayerData tom = apdat_.pData_[31];

            			gh = 0;
            			nh = 0;
            			int rg = 0;
            			if(frame_ >= YE_SVISOR_ANIME [5] && frame_ < YE_SVISOR_ANIME [5] + ih){
            				// WIN_CHA is read right after SetWinCharaJamp is given the elapsed
            				// frames. gh takes element 0 as the pose, and rg takes element 1 as a
            				// y offset added to both figures.
            				SetWinCharaJamp(frame_ - YE_SVISOR_ANIME [5] , 6 , UPARROW_ADDH , 14);
            				gh = WIN_CHA [0];
            				if(gh == 4)
            				{
            					//優勝者はカメラ目線
            					nh = 0;
            				}
            				rg = WIN_CHA [1];
            			}


            			// Bases are drawn before the figures so the figures appear over them. One
            			// more frame-0 sprite is drawn afterwards at bh+11.
            			apdat_.DrawSeb(g , bh , j + 17 , apdat_.resCom_.seb[0] , apdat_.resCom_.img[2] , 4);
            			apdat_.DrawSeb(g , oh , j + 17 , apdat_.resCom_.seb[0] , apdat_.resCom_.img[2] , 4);

            			this.udat_.SetDispPlayerData(gh, this.udat_.selectUniform_, tob.GetFaceImg(), nh, 1);
            			this.udat_.DrawDispPlayer(g, bh, j + 16 + rg);
            			this.udat_.SetDispPlayerData(gh, this.udat_.selectUniform_, tom.GetFaceImg(), nh, 2);
            			this.udat_.DrawDispPlayer(g, oh, j + 16 + rg);

            			apdat_.DrawSeb(g , bh + 11 , j + 18 , apdat_.resCom_.seb[0] , apdat_.resCom_.img[2] , 0);
            		}
            		else if(ls == 3)
            		{

            		}

            		// tc slides each row's text from -14 to 0 as its YE_SVISOR_ANIME pair passes.
            		// With the 14-high clip starting at j+2, text at j+4-14 = j-10 is hidden and
            		// scrolls into view.
            		int tc = 0;

            		if(ls != 3){

            			if(ls == 0)
            			{
            				tc = game.GameUtil.RateConvert(frame_ , YE_SVISOR_ANIME[0] , YE_SVISOR_ANIME[1] , -14 , 0 , true);
            			}
            			else if(ls == 1)
            			{
            				tc = game.GameUtil.RateConvert(frame_ , YE_SVISOR_ANIME[2] , YE_SVISOR_ANIME[3] , -14 , 0 , true);
            			}
            			else if(ls == 2)
            			{
            				tc = game.GameUtil.RateConvert(frame_ , YE_SVISOR_ANIME[4] , YE_SVISOR_ANIME[5] , -14 , 0 , true);
            			}

            			// Rows 0 to 2 push this clip, and the matching pop at the end of the loop
            			// body is skipped for row 3 in the same way.
            			g.ClipRect(0 , j + 4 - 2 , 240 , 14 , true);
            		}
            		g.SetColor(SC_WINDOW_WHITE);
            		if(ls == 0)
            		{
            			// Games played is the sum of svEva_[0], [2] and [1]. The four values are
            			// joined with tabs, one per <n> placeholder, in the order total, [0], [2],
            			// [1].
            			int ql = this.udat_.svEva_ [0];
            			int lot = this.udat_.svEva_ [2];
            			int qg = this.udat_.svEva_ [1];
            			int jd = ql + lot + qg;

            			var dhm = LT("<0>戦  <1>勝 <2>敗 <3>分" ,  jd + "\t" + ql + "\t" + lot + "\t" + qg);
            			if(MyFormBase.Jp()){
            				g.DrawString(dhm , 120 , j + 4 + tc , 2);
            			}else{
            				// Outside Japanese mode the line uses font size 10 and sits one pixel
            				// lower. Each PushFontSize is followed by BackFontSize.
            				PushFontSize(g , 10);
            				g.DrawString(dhm , 120 , j + 4 + tc +1 , 2);
            				BackFontSize(g);
            			}
            		}
            		else if(ls == 1)
    				{
    					// The fan figure is svEva_[3] times ten with comma grouping, so 1234 shows
    					// as 12,340.
    					string dg = LT("ﾌｧﾝ <0>人増加" , main.AppData.CommaSeparate(this.udat_.svEva_ [3] * 10));
    					if(MyFormBase.Jp()){
    						g.DrawString(dg , 120 , j + 3 + tc , 2);
    					}else{
    						PushFontSize(g , 11);
    						g.DrawString(dg , 120 , j + 3 + tc , 2);
    						BackFontSize(g);
    					}
    				}
    				else if(ls == 2)
    				{
    					string hc = LT("選手人気  <0>アップ" , this.udat_.svEva_ [4]);

    					if(MyFormBase.Jp()){
    						g.DrawString(hc , 120 , j + 3 + tc , 2);
    					}else{
    						PushFontSize(g , 11);
    						g.DrawString(hc , 120 , j + 3 + tc , 2);
    						BackFontSize(g);
    					}
    				}
    				else if(ls == 3)
    				{
    					int ja = 0;
    					int hj = 0;
    					if(frame_ >= YE_SVISOR_ANIME[6] && frame_ < YE_SVISOR_ANIME[7])
    					{
    						// ja is 0 before YE_SVISOR_ANIME[6], eases up to value1_ by [7], and
    						// then holds value1_.
    						ja = bririlin.unity.graph.Graph.Easing(0 , this.value1_ , YE_SVISOR_ANIME[7] - YE_SVISOR_ANIME[6] , frame_ - YE_SVISOR_ANIME[6] , 40);
    					}
    					else if(frame_ >= YE_SVISOR_ANIME[7])
    					{
    						ja = this.value1_;
    					}

    					if(frame_ >= YE_SVISOR_ANIME[7] && frame_ < YE_SVISOR_ANIME[8])
    					{
    						// Between [7] and [8] the total and its unit bounce together through
    						// hj.
    						hj = - (int)GameUtil.GetParabolaValue(6 , 8 , frame_ - YE_SVISOR_ANIME[7]);
    					}


    					if(MyFormBase.Jp()){
    						g.DrawString("年間総評" , 72 , j + 6);
    						g.DrawString( "点!" , 168 , j + 6 + hj , 4);
    						g.DrawString(ja + "" , 150 , j + 6 + hj , 4);
    					}else{
    						g.DrawString("年間総評" , 72 , j + 6);
    						g.DrawString( "点!" , 168 , j + 6 + hj , 4);
    						g.DrawString(ja + "" , 142 , j + 6 + hj , 4);
    					}
    				}

            		if(ls != 3)
            		{
            			g.PopClip();

            		}
            	}

                //監督、スカウトを表示
            	x = 5;
            	y = 145;
                int nat = 200;

                int pt = 0;
                // pt lifts the supervisor's plus-value once YE_SVISOR_ANIME[9] is reached. The
                // scout rows recompute it with their own delay.
                if(frame_ >= YE_SVISOR_ANIME[9])
                {
                    //レベルアップ遅延
               		pt = - (int)game.GameUtil.GetParabolaValue(6 , YE_SVISOR_ANIME[10] - YE_SVISOR_ANIME[9] , frame_ - YE_SVISOR_ANIME[9]);
                }

            	// o 0 draws the supervisor panel and o 1 the scout panel, offset by
            	// TYPE_USER_SEND.
            	for(int o = 0 ; o < 2 ; o ++)
            	{
            		i = x + TYPE_USER_SEND * o;
            		j = y;

            		// The frame and fills are drawn in render mode 1 with parameters 200 and 55,
            		// and mode 0 with 255 is set back before text and sprites.
            		g.SetRenderMode(1 , nat , 255 - nat);
            		g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0x9e , DEF_WSIZE_W5 , 0xf0));
            		g.DrawRect(i , j , 113 , 88);

            		g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0x03, TYPE_TRADE_SCOUTLVUP, 0xa4));
                    g.FillRect(i + 1, j + 1, 112, 21);

                    //背景
                    g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0x00, TYPE_REPRESENTAION_REPORT, 0xbf));
            		g.FillRect(i + 1 , j + 22 , 112 , 66);


            		g.SetRenderMode(0 , 255 , 0);

            		g.SetColor(SC_WINDOW_WHITE);
            		string ffg = (o == 0) ? "監督" : "ｽｶｳﾄ";
            		g.DrawString(ffg , i + TYPE_TRAINING_COMBI_DIC_FROMINFO, j + 7 , 2);

            		if(o == 0)
            		{


                		// The supervisor comes from svisorData_ indexed by selectSupervisorId_,
                		// and its body and head images feed the figure.
                		SupervisorData ve = apdat_.svisorData_[this.udat_.selectSupervisorId_];
                		this.udat_.SetDispPlayerData(0, ve.bodyImg_, ve.headImg_, 0, 1);
                		this.udat_.DrawDispPlayer(g, i + 21, j + 50);

                		g.SetColor(SC_WINDOW_WHITE);
                		if(MyFormBase.Jp()){
                			g.DrawString(LT("<0> <1>",  ve.name_ + "\t" + ve.name2_) , i + 31 , j + TYPE_MATCHNEXT , 1);
                		}else{
                			PushFontSize(g, 11);
                			g.DrawString(LT("<0> <1>",  ve.name_ + "\t" + ve.name2_) , i + 31 , j + TYPE_MATCHNEXT , 1);
                			BackFontSize(g);
                		}

                		int tak = i + 20;
                		int oht = j + TYPE_TRADE_TOP;
                		g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION] , tak - 4 , oht);

                		// valueArys[0][0] is the level shown. prg maps valueArys[0][2] from 12..0
                		// to -12..0, so the digit scrolls vertically inside a 10x12 clip.
                		int prg = GameUtil.RateConvert(this.valueArys[0][2] , 12 , 0 ,-12 , 0 , true);
                		// Level 9 draws an image in a wider 28 px clip instead of a digit.
                		if(this.valueArys[0][0] == 9)
                		{
                    		g.ClipRect(tak + 24 - 10 -2 , oht - 2 , 28 , 12 , true);
                    		g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR] , tak + 12 , oht - 2 + prg + 4);
                    		g.PopClip();
                		}
                		else
                		{
                    		g.ClipRect(tak + 24 - 10 , oht - 2 , 10 , 12 , true);
                    		apdat_.DrawNumImage(g , TYPE_TICKET_PRICE , "" , this.valueArys[0][0] , "" , tak + 24 , oht - 2 + prg , 0 , 4);
                    		g.PopClip();
                		}


                		int ymg = this.valueArys[0][1];
                		int cgr = data.SupervisorData.GetNextLvUpExp(this.valueArys[0][0]);

                		// At level 9 the meter gets TYPE_WORLDMAP as both current and target
                		// value.
                		if(this.valueArys[0][0] == 9)
                		{
                			ymg = TYPE_WORLDMAP;
                			cgr = ymg;
                		}

                		Draw_expMeter(g , i + TYPE_TRAINING_P , j + 63 , ymg , cgr);

                		if(frame_ >= YE_SVISOR_ANIME[9])
                		{
                			apdat_.Draw_plusValue(g , i + TYPE_TENANT_STRENGTH , j + TYPE_TRAINING_COMBI_DIC_FROMINFO + pt, this.valueArys[0][4] , TYPE_MATCHNEXT , 2);
                		}

            		}
            		else
            		{



                		int hjm = i + 4;
                		int udh = j + 28;

                		for(int lkv = 0 ; lkv < 4 ; lkv ++)
                		{

                    		// Each scout row waits 4 more frames: row 0 starts at [9]+4 and row 3
                    		// at [9]+16. pt carries over from the previous calculation until pj
                    		// reaches 0, but the plus-value is drawn only from then on.
                    		int pj = frame_ - YE_SVISOR_ANIME[9] - 4 * (lkv + 1);
                    		if(pj >= 0)
                    		{
                    			pt = - (int)game.GameUtil.GetParabolaValue(6 , YE_SVISOR_ANIME[10] - YE_SVISOR_ANIME[9] , pj);
                    		}

                    		// jas = 3 - lkv lists scouts in reverse order, so the top row uses
                    		// badge frame 3 and scoutLv_[3].
                    		int jas = 3 - lkv;
                    		int swa = hjm + 0;
                    		int sam = udh + 14 * lkv;
                    		apdat_.DrawSeb(g , swa , sam , apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT] , apdat_.resCom_.img[TYPE_TRAINING_TOP] , jas);


                    		int auf = swa + 25;
                    		int kjl = sam + 2;
                    		g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION] , auf , kjl);


                    		// valueArys[1+lkv] holds the values for this row, and a level of 10
                    		// shows an image instead of the scrolling digit.
                    		if(this.valueArys[1 + lkv][0] == 10)
                    		{
                        		g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR] , auf + 29 - 10 , kjl + 2);
                    		}
                    		else
                    		{
                        		int prg = GameUtil.RateConvert(this.valueArys[1 + lkv][2] , 12 , 0 ,-12 , 0 , true);
                        		g.ClipRect(auf + 29 - 10 , kjl - 2 , 10 , 12 , true);
                        		apdat_.DrawNumImage(g , TYPE_TICKET_PRICE , "" , this.valueArys[1 + lkv][0] , "" , auf + 29 , kjl - 2 + prg , 0 , 4);
                        		g.PopClip();
                    		}


                    		// The meter's last argument is true only when scoutLv_[jas] equals 10.
                    		Draw_expMeter(g , swa + TYPE_EDITFORMATION_PRINT , sam + 3 , this.valueArys[1 + lkv][1] , game.UserData.GetScoutNextLvUpExp(this.valueArys[1 + lkv][0]) , this.udat_.scoutLv_ [jas] == 10);
                    		if(pj >= 0)
                    		{
                    			apdat_.Draw_plusValue(g , swa + TYPE_INFO_ITEMALL , sam - 3 + pt, this.valueArys[1 + lkv][4] , TYPE_MATCHNEXT , 2);
                    		}
                		}
            		}
            	}

            	DrawEffect(g);

                GameView.AddTouch(5, 65556);
            }
			else if(type_ == TYPE_REPRESENTAION_REPORT)
			{
				// Visitor screen: a fixed window, picture and banner, a greeting bubble from frame
				// 10, and the bottom cursor from frame 20.
				apdat_.DrawWindow(g , 190 , TYPE_YEAR_SUPERVISOR , 0 , "来客");


				x = 30;
				y =  TYPE_LUCKYTARGET_PRIZELIST;
				g.DrawImage(apdat_.resEvent_.img[7] , x , y);

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(110 , TYPE_NEWGAME2 , TYPE_FAN_FANACT_EF3));
				g.DrawRect(x , y , 179 , 79);

				//写真枠

				x = TYPE_MEMBER_EXPLAIN_P;
				y = TYPE_WORLDMAP_LEAGUESELECT;

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(209 , 242 , TYPE_SPONSOR_MAIN_TOP));
				g.DrawRect(x , y , 175 , 17);

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(233 , 255 , TYPE_MIGRATION));
            	g.DrawRect(x + 1 , y + 1 , 173 , 15);

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(251 , 255 , 233));
            	g.FillRect(x + 2 , y + 2 , 172 , 14);

				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("お客さんがやってきました" , 120 , y + 3 , 2);

				this.Draw_miniPresidentAndHisho(g , 91 , 73 , 174 , 0 , 1 , 1 , 0);

				i = 159;
				j = 175;


				apdat_.resCom_.seb[TYPE_MIGRATION].DrawFrame(g , i , j , apdat_.resCom_.img , 1 , 0);
				if(frame_ >= 10)
				{
					DrawFukidashi(g , "こんにちは" , i , j - 40);
				}

				if(frame_ >= 20)
				{
					// Passing frame_ - 20 gives the cursor its own clock starting at 0.
					Draw_btmCursor(g , 206 , 179 , frame_ - 20);
				}
                GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if(type_ == TYPE_EVENT_GETMONEY)
			{
				// Money-gift event: characters, a dropping icon with a sparkle, and the message
				// revealed by a growing clip.
				apdat_.DrawWindow(g , 222 , 170 , 0 , "イベント");

				apdat_.DrawBox(g , 15 , ANSTR_DISPWIN_H , 224 , 202);



				y = TYPE_TRADE_SCOUTLVUP;

				g.DrawImage(apdat_.resEvent_.img[7] , 30 , y);

				y = 143;

				int qd = 0;
				int mc = 0;

				qd = 1;
				mc = frame_;
				// mc = frame_ keeps the president figure animating with mode 1.
				this.Draw_miniPresidentAndHisho(g , TYPE_FADE_OUT2 , TYPE_TENANT_VAC , y - 1 , mc , 1 , 1 , qd);

				g.DrawImage(apdat_.resCom_.img[240] , 112 , 127);

				apdat_.resCom_.seb[Type_Mail].DrawFrame(g , 156 , y , apdat_.resCom_.img , 1 , 0);
				apdat_.resCom_.seb[Type_MailContent].DrawFrame(g , 173 , y , apdat_.resCom_.img , 1 , 0);
				DrawFukidashi(g , "どうぞ" , 156 , y - 40);

                int icoV = TYPE_RECOVERY_RECEIVE;
                int icoH = TYPE_USER_SEND;
                int icoSwing = 8;

                if(frame_ >= 60)
                {
                    // The icon follows a parabola for icoSwing (8) frames and is then pinned at
                    // -20. The 12-frame sparkle that follows uses fg = elapsed%12/3, stepping 0..3
                    // every 3 frames.
                    int wing = - (int)game.GameUtil.GetParabolaValue(20 , icoSwing * 2 , frame_ - 60);
                    if((frame_ - 60) >= icoSwing)
                    {
                        wing = -20;
                    }
                    Draw_icon(g , icoV - 9 , icoH - 9 + 20 + wing , 6 , 6);

                    if(frame_ >= 60 + icoSwing && frame_ < 60 + icoSwing + 12)
                    {
                        int fg = ((frame_ - (60 + icoSwing)) % 12 / 3);
                        apdat_.DrawSeb(g , icoV , icoH , apdat_.resCom2_.seb[5] , apdat_.resCom2_.img[8] , fg);
                    }
                }

                int messV = 159;
                // The clip height grows from 0 at frame 5 to TYPE_SPONSOR_CONTRACT at frame 60,
                // revealing the three text lines from the top down. It is popped after the third
                // line.
                int messVel = (int)game.GameUtil.RateConvert(frame_ , 5 , 60 , 0 , TYPE_SPONSOR_CONTRACT , true);
                g.ClipRect(0 , messV , 240 , messVel , true);
				y = messV + 1;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("ｻｯｶｰ組合から見舞金" , 120 , y , 2);
				y += 16;
				g.SetColor(SC_WINDOW_BLACK);
				if(MyFormBase.Jp()){
					// The co tag colours only the amount.
					g.DrawString2("<co=0064FF>" + main.AppData.CommaSeparate(this.value2_) + "</co>万を" , 120 , y , 2);
				}else{
					g.DrawString2(LT("<co=0064FF><0></co>を") + YEN( "万" , value2_), 120 , y , 2);
				}

                y = FW_W;
				g.SetColor(SC_WINDOW_BLACK);
				if(MyFormBase.Jp()){
					g.DrawString("いただきました!!" , 120 , y , 2);
				}else{
					string dm = LT("いただきました!!");
					// Outside Japanese mode the YEN amount string is passed to StringUtil.Replace
					// with the translated line.
					dm = bririlin.unity.util.StringUtil.Replace(dm , YEN("万" , value2_));
					g.DrawString2(dm , 120 , y , 2);
				}

                g.PopClip();
				if(frame_ >= 60)
				{
					// The cursor appears at frame 60 and gets its own clock starting at 0.
					Draw_btmCursor(g , 213 , DEF_WSIZE_H1 , frame_ - 60);
				}

				GameView.AddTouch(2 , TouchOption.Create(2));
			}
			else if(type_ == TYPE_EVENT_REPRESENTAION_PLAYER)
			{
				// Selection event for playerData_. On page 0 the crowd and teammates slide in with
				// an announcement, and on page 1 they animate while the fan gain is shown.
				apdat_.DrawWindow(g , 228 , 176 , 0 , "イベント");

				apdat_.DrawBox(g , 12 , 142 , 227 , 205);

                PlayerData tp = this.playerData_;

				x = 30;
				y = TYPE_TRADE_CHECK;

				g.DrawImage(apdat_.resEvent_.img[10] , x , y);

				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_NEWGAME_CREATE , TYPE_TRADE_CHECK , TYPE_TRAINING_COMBI_DIC));
				g.DrawRect(x , y , 179 , 79);

				//背景

				g.ClipRect(31 , 65 , 31 + 147 , 79 - 1 , true);

                int dom = 0;
                int bjs = 0;

                if(page_ == 0)
                {
                    // On page 0, dom slides the crowd from -36 to 0 between
                    // EREP_PLAYER_P0_ANIME[0] and [1]. On page 1, bjs toggles every 8 frames
                    // instead.
                    dom = GameUtil.RateConvert(frame_ , EREP_PLAYER_P0_ANIME[0] , EREP_PLAYER_P0_ANIME[1] , -36 , 0 , true);
                }
                else
                {
                    bjs = frame_ % 16 / 8;
                }


                //背景の人
                y = 132;
                int qaz = 12;
                for(int l = 0 ; l < 6 ; l ++)
                {
                    x = 0;
                    j = y;

                    if(l < 3)
                    {
                        // The left three start at TYPE_SPONSOR_MAIN_TOP-12, spaced 12 px and moved
                        // by +dom. The right three start at 177 and move by -dom, so at dom -36
                        // each group is 36 px further out.
                        x = TYPE_SPONSOR_MAIN_TOP - qaz + qaz * l + dom;
                    }
                    else
                    {
                        x = 189 - qaz + qaz * (l - 3) - dom;
                    }


                    int jp = 0;

                    // jp gives each person a fixed frame pair, and jp*2+bjs alternates within it.
                    if(l == 0)
                    {
                        jp = 4;
                    }
                    else if(l == 1)
                    {
                        jp = 3;
                    }
                    else if(l == 2)
                    {
                        jp = 0;
                    }
                    else if(l == 3)
                    {
                        jp = 1;
                    }
                    else if(l == 4)
                    {
                        jp = 2;
                    }
                    else if(l == 5)
                    {
                        jp = 5;
                    }


                    // The left three use sprite ANSTR_DISPWIN_H+1 and the right three use
                    // ANSTR_DISPWIN_H.
                    apdat_.resCom_.seb[ANSTR_DISPWIN_H + (l >= 3 ? 0 : 1)].DrawFrame(g , x , j , apdat_.resCom_.img , jp * 2 + bjs , 0);
                }


                y = ANSTR_DISPWIN_H;

                int tn = 0;
                int dtx = 0;
                if(page_ == 1)
                {
                    tn = 1;
                    dtx = frame_;
                }

                this.Draw_miniPresidentAndHisho(g , 191 , 50 , y - 1 , dtx , 2 , 1 , tn);

				g.DrawImage(apdat_.resEvent_.img[20] , 69 , 70);


				x = TYPE_TENANT_INFO;
				y = TYPE_TENANT_INITBUILD;
				g.DrawImage(apdat_.resEvent_.img[11] , x , y , TYPE_SPONSOR_EF3 , 12 , TYPE_TRAINING_INIT , TYPE_TRAINING_COMBI_DIC);

				// This inner clip for the four teammates is popped right after their loop.
				g.ClipRect(76 , 78 , 85 , 55 , true);

				// bgm slides the teammates in from -24 to 0 between EREP_PLAYER_P0_ANIME[2] and
				// [3]. Page 1 forces it to 0.
				int bgm = (int)game.GameUtil.RateConvert(frame_ , EREP_PLAYER_P0_ANIME[2] , EREP_PLAYER_P0_ANIME[3] , -24 , 0 , true);
				if(page_ == 1)
				{
					bgm = 0;
				}

				tn = 0;
				// bjs steps 0..3 every 4 frames while the teammates move and is 0 once they have
				// arrived. On page 1, tn alternates between 0 and 5 every 8 frames with bjs at 0.
				bjs = frame_ % 16 / 4;
				if(bgm == 0)
					bjs = 0;

				if(page_ == 1)
				{
					if(frame_ % 16 / 8 == 0)
					{
						tn = 0;
						bjs = 0;
					}
					else
					{
						tn = 5;
						bjs = 0;
					}
				}


				y = TYPE_HTTP_CONNECT_ERR;
				qaz = 11;
				for(int ln = 0 ; ln < 4 ; ln ++)
				{
					// Uses the first four entries of ary1. The left two get variant 1 and the
					// right two variant 2.
					PlayerData ete = (PlayerData)ary1.ElementAt (ln) ;
					x = 0;
					j = y;
					if(ln < 2)
					{
						x = TYPE_NEWGAME2 + qaz * ln + bgm;
					}
					else
					{
						x = 154 - qaz*(ln - 2) - bgm;
					}
	                apdat_.DrawSeb(g, x, j, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 4);
					this.udat_.SetDispPlayerData(tn, this.udat_.selectUniform_, ete.GetFaceImg(), bjs, 1 + ((ln < 2) ? 0: 1));
	                this.udat_.DrawDispPlayer(g, x, j);
				}


				g.PopClip();




				x = TYPE_REVIEW;
				y = Type_Mail;

				int bop = 0;
				bop = frame_;
				// bsf is the jump height from GetJampH. Any non-zero height switches the figure to
				// pose 1.
				int bsf = this.GetJampH(bop , 8);


                int sam = 19;
                int cgt = 0;
                if(bsf != 0)
                {
                    cgt = 1;
                }

				// On page 0 the selected player stands still.
				if(page_ == 0)
				{
                    //選択前
                    sam = 19;
                    cgt = 0;
					bsf = 0;
				}

				apdat_.DrawSeb(g , x , y , apdat_.resCom_.seb[0] , apdat_.resCom_.img[2] , 4);
				this.udat_.SetDispPlayerData(sam, this.udat_.selectUniform_, tp.GetFaceImg(), cgt, 1);
	            this.udat_.DrawDispPlayer(g, x, y + bsf);

				// On page 1 the bubble shows only while the player is in the air and before the
				// last EREP_PLAYER_ANIME frame.
				if(page_ == 1 && bsf != 0 && frame_ < this.EREP_PLAYER_ANIME[this.EREP_PLAYER_ANIME.Length - 1]){
					DrawFukidashi(g , "やったー" , x , y - TYPE_MEMBER_EXPLAIN_P + bsf);
				}

				// Pops the picture-area clip pushed before the crowd.
				g.PopClip();




				if(page_ == 1 && frame_ >= this.EREP_PLAYER_ANIME[this.EREP_PLAYER_ANIME.Length - 1])
				{
					// After the animation, ikm loops with a period equal to the last FUKIDASHI
					// entry. Window [0]..[1] shows a bubble to the right and [2]..[3] shows one to
					// the left.
					int ikm = (frame_ - this.EREP_PLAYER_ANIME[this.EREP_PLAYER_ANIME.Length - 1]) % this.EREP_PLAYER_FUKIDASHI_ANIME[this.EREP_PLAYER_FUKIDASHI_ANIME.Length - 1];
					if(ikm >= this.EREP_PLAYER_FUKIDASHI_ANIME[0] && ikm < this.EREP_PLAYER_FUKIDASHI_ANIME[1]){
						DrawFukidashi(g , "おめでとう!" , x + 29 , y - TYPE_SPONSOR);
					}else if(ikm >= this.EREP_PLAYER_FUKIDASHI_ANIME[0] && ikm >= this.EREP_PLAYER_FUKIDASHI_ANIME[2] && ikm < this.EREP_PLAYER_FUKIDASHI_ANIME[3]){
						DrawFukidashi(g , "おめでとう!" , x - TYPE_LEAGUEINFO , y - TYPE_SPONSOR);
					}
				}



				g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_INIT] , 11 , 145);

				x = TYPE_TRAINING_T;
				y = 152;

				g.SetColor(SC_WINDOW_WHITE);
				if(MyFormBase.Jp()){
					g.DrawString("代表選出" , x , y);
					g.DrawString(tp.GetFullName() , 107 , y);
				}else{
					int jkm = 10;
					PushFontSize(g, jkm);
					// With font size 10, lines drop by (12-10)/2 = 1 px.
					g.DrawString("代表選出" , x + 2 , y + (12 - jkm)/2);
					g.DrawString(tp.GetFullName() , 136 , y + (12 - jkm)/2);
					BackFontSize(g);
				}
				if(page_ == 0)
				{
                    //選択前
                    y = 177;
                    g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(LT("<0>選手が" , tp.GetFullName()) , 120 , y , 2);
					if(MyFormBase.Jp()){
						g.DrawString("代表に選出されました!!" , 120 , y + 16 , 2);
					}else{
						PushFontSize(g , 11);
						g.DrawString("代表に選出されました!!" , 120 , y + 16 , 2);
						BackFontSize(g);
					}
				}
				else
				{
                    //選択後
                    x = 50;
                    y = DEF_WSIZE_H4;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("ファン" , x , y);


                    int bso = data.FanActData.GetFanEva(0);
                    int wat = data.FanActData.GetFanDispParam(bso , 0);
                    int dga = this.value1_;
                    // The fan count animates from wat to wat + value1_ between
                    // EREP_PLAYER_ANIME[2] and [3].
                    int qqq = game.GameUtil.RateConvert(frame_ , this.EREP_PLAYER_ANIME[2] , this.EREP_PLAYER_ANIME[3] ,  wat, wat + dga , true);

                    x = ANSTR_DISPWIN_H;
                    y = DEF_WSIZE_H4;
                    apdat_.Draw_count4(g , x , y + 1 , qqq, TYPE_TEAM_INFO , 4);


                    if(frame_ >= this.EREP_PLAYER_ANIME[0])
					{
						x = 149;
						y = DEF_WSIZE_H4;
						// The plus-value bounces along a parabola from EREP_PLAYER_ANIME[0] over
						// the span up to [1].
						int asf = - (int)game.GameUtil.GetParabolaValue(6 , this.EREP_PLAYER_ANIME[1] - this.EREP_PLAYER_ANIME[0] , frame_ - this.EREP_PLAYER_ANIME[0] , true);
						apdat_.Draw_plusValue(g , x , y + 1 + asf , dga , TYPE_MATCHNEXT , 1);
					}

				}


                // masfi is the last frame of this page's timeline, and the cursor clock starts
                // there.
                int masfi = 0;
                if(page_ == 0)
                {
                    masfi = EREP_PLAYER_P0_ANIME[EREP_PLAYER_P0_ANIME.Length - 1];
                }
                else
                {
                    masfi = this.EREP_PLAYER_ANIME[this.EREP_PLAYER_ANIME.Length - 1];
                }

				if(frame_ >= masfi)
				{
					Draw_btmCursor(g , FW_RIGHT_X , 208 , frame_ - masfi);
				}

				GameView.AddTouch(2 , TouchOption.Create(2));
			}
			else
			{
				// Any other type_ is drawn by _draw5_2.
				_draw5_2(g);
			}
        }

    }
}
