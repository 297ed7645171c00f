/*
 * Draws one frame of several event and cup-match windows, choosing the content by type_ and
 * handing any other type to _draw4. Each branch builds its picture from apdat_ images and sprites
 * and from udat_ player display state. It animates from frame_: clip bands whose height follows
 * frame_ reveal text, thresholds in SCOUTLVUP_ANIME and ITEMDROP_ANIME switch poses and positions,
 * and a bottom cursor appears once the animation end is reached. page_, value1_, value2_ and
 * select_ choose sub-pages, highlighted items and shown numbers. Every ClipRect and PushFontSize
 * is matched by a PopClip or BackFontSize in the same branch, so each later element is drawn with
 * the earlier clip and font size.
 */
using System.IO;


using game;
using data;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace form {
    public partial class SubForm : MyFormBase, java.lang.JRunnable {
        /// <summary>
        /// g and gg are the same Graphics; x, y, _x, _y and _x2 are scratch coordinates that each
        /// branch overwrites, so read them only after the assignment that precedes each use.
        /// </summary>
        private void _draw3_2(Graphics g) {
            Graphics gg = g;
            int x, y;
            int i;
            int _x = 0, _y = x = y = 0;
            int _x2 = 0;

            // The font is read once, before any PushFontSize, so widths measured with it use the
            // size in effect when the method starts.
            Font font = gg.GetFont();

            // Trade success: announces the player found by tradeData_'s uid and the number of fans
            // gained.
            if (type_ == TYPE_TRADE_SUCCESS) {
                apdat_.DrawWindow(g, 228, 176, 0, "イベント");
                apdat_.DrawBox(g, 12, 136, 227, 205);

                TradeData trDat = tradeData_;
                data.PlayerData pldat = game.UserData.GetPlayerDataFromUid(trDat.playerData_uid_);

                // The player figure is drawn between two draws from event image 9, so the second,
                // partial draw lies on top of the figure.
                gg.DrawImage(apdat_.resEvent_.img[9], 30, 64);
                udat_.SetDispPlayerData(19, udat_.selectUniform_, pldat.GetFaceImg(), 0, 1);
                udat_.DrawDispPlayer(g, 120, 123);

                gg.DrawImage(apdat_.resEvent_.img[9], 111, 120, 81, 56, 20, 7);

                {
                    // The clip band starts at y 157 and its height follows frame_ over 0 to 50,
                    // revealing the lines from the top down; for example a height of 20 covers y
                    // 157 to 176, showing the line at 166 while the line at 187 stays hidden until
                    // the band grows past it.
                    int w = GameUtil.RateConvert(this.frame_, 0, 50, 0, 50);
                    gg.ClipRect(0, 0 + 50 + 107, 240, w);
                    gg.SetColor(Graphics.GetColorOfRGB(0, 114, 255));
                    // The two name parts are joined with a tab and passed as one argument to the
                    // <0><1> template.
                    gg.DrawString(
                        LT("<0><1>さんの獲得を発表!!", pldat.GetName1() + "\t" + pldat.GetName2()),
                        120,
                        0 + 144 + 22,
                        Graphics.HCENTER
                    );
                    gg.SetColor(SC_WINDOW_BLACK);
                    gg.DrawString(
                        LT("ファンが<0>人増加しました!", trDat.getFanNum_),
                        120,
                        0 + 144 + 43,
                        Graphics.HCENTER
                    );
                    gg.PopClip();
                }

                // The cursor shows only after the 50-frame reveal, and its own animation counter
                // starts at 0 on that frame.
                if (this.frame_ >= 50) {
                    Draw_btmCursor(g, 214, 206, this.frame_ - 50);
                }

                // Touch entry 2 is registered on each drawn frame after the window is drawn; the
                // scout and item branches do the same.
                surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
            } else if (type_ == TYPE_TRADE_SCOUTLVUP) {
                // Scout level up: page 0 announces the raised level, with value1_ as the position
                // index and value2_ as the new level; page 1 lists all four positions and animates
                // the one that rose.
                apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                apdat_.DrawBox(g, 12 + 3, ANSTR_DISPWIN_H, 227 - 3, 202);

                gg.DrawImage(apdat_.resEvent_.img[10], 30, 67);

                gg.SetColor(Graphics.GetColorOfRGB(85, 65, 54));
                gg.DrawRect(30, 67, 179, 79);

                y = 134;
                apdat_.resCom2_.seb[2].DrawFrame(g, 65, y, apdat_.resCom2_.img);
                apdat_.resCom2_.seb[3].DrawFrame(g, 93, y, apdat_.resCom2_.img);

                // The level-up bubble appears from frame 60 on page 0 and at once on page 1.
                if ((this.page_ == 0 && this.frame_ >= 60) || this.page_ == 1)  // ﾚﾍﾞﾙｱｯﾌﾟ!!
                {
                    string tex = "ﾚﾍﾞﾙｱｯﾌﾟ!!";
                    int fw = gg.GetFont().StringWidth(tex);
                    DrawFukidashi(g, tex, 65, y - 37, fw, SC_WINDOW_BLUE);
                }

                x = 129 + 43;
                apdat_.resCom_.seb[122].DrawFrame(g, x, y, apdat_.resCom_.img, 1);

                // Same 50-frame reveal band as the trade branch, here covering the heading, the
                // new level and the closing line.
                if (this.page_ == 0) {
                    int ww;
                    ww = GameUtil.RateConvert(this.frame_, 0, 50, 0, 50);
                    g.ClipRect(0, 0 + 50 + 107, 240, ww);
                    _y = 158;

                    string tex = "ｽｶｳﾄLvがｱｯﾌﾟ!!";
                    // The 23 extra pixels make room for the position sprite: the sprite starts at
                    // the left edge and the text is right-aligned to the right edge, so the pair
                    // is centred on x 120. For example text 77 pixels wide gives fw 100, the
                    // sprite at x 70 and the text ending at x 170.
                    int fw = 23 + font.StringWidth(tex);
                    apdat_.DrawSeb(g,
                        120 - fw / 2,
                        _y,
                        apdat_.resCom_.seb[48],
                        apdat_.resCom_.img[51],
                        this.value1_
                    );
                    gg.SetColor(SC_WINDOW_BLACK);
                    gg.DrawString(
                        tex,
                        120 + fw / 2,
                        _y,
                        Graphics.VCENTER | Graphics.RIGHT
                    );

                    _x2 = 102;
                    _y = 152;
                    gg.DrawImage(apdat_.resCom_.img[126], _x2 + 1, _y + 25);
                    // Level 10 is shown as the MAX image instead of digits; outside Japanese it is
                    // shifted 3 pixels right.
                    if (this.value2_ == 10) {
                        // MAX
                        if (Jp()) {
                            gg.DrawImage(apdat_.resCom_.img[119], _x2 + 8 + 9, _y + 23 + 4);
                        } else {
                            gg.DrawImage(apdat_.resCom_.img[119], _x2 + 8 + 9 + 3, _y + 23 + 4);
                        }
                    } else {
                        apdat_.DrawNumImage(g,
                            80,
                            this.value2_,
                            _x2 + 25,
                            _y + 23,
                            0,
                            2
                        );
                    }
                    _y = 144 + 50;
                    gg.SetColor(SC_WINDOW_BLACK);
                    gg.DrawString(
                        "獲得できる選手が増えました!!",
                        120, _y,
                        Graphics.HCENTER
                    );

                    g.PopClip();
                } else {
                    // Page 1 draws rows for positions 3 down to 0, 14 pixels apart from y 155
                    // (155, 169, 183, 197), each showing the level stored in
                    // udat_.scoutLvDispWin_.
                    x = 15 + 48 + 10;
                    y = 149 + 5 + 1;
                    for (i = 0; i < 3 + 1; i++) {
                        _x = x;
                        _y = y + 14 * i;

                        _x2 = 0;
                        int lv = udat_.scoutLvDispWin_[3 - i];
                        // Only the row whose position equals value1_ animates: for 8 frames from
                        // SCOUTLVUP_ANIME[0], GetParabolaValue(4, 8, pos2), negated, offsets the
                        // number, and the shown value switches from the stored level to value2_ at
                        // the midpoint, frame SCOUTLVUP_ANIME[0] + 4.
                        if ((3 - i) == this.value1_) {
                            int max = SCOUTLVUP_ANIME[0];
                            int num = 8;

                            int waist = 4;
                            int pos2 = this.frame_ - max;
                            if (pos2 >= 0 && pos2 < num) {
                                _x2 = -(int)GameUtil.GetParabolaValue(waist, num, pos2);
                            }
                            if (this.frame_ < max + num / 2) {
                                lv = udat_.scoutLvDispWin_[3 - i];
                            } else {
                                lv = this.value2_;
                            }
                        }

                        string tex = string.Empty;

                        {
                            apdat_.DrawSeb(g,
                                _x,
                                _y,
                                apdat_.resCom_.seb[48],
                                apdat_.resCom_.img[51],
                                3 - i
                            );
                            tex = data.PlayerData.POSITION_NAME[3 - i];
                            gg.SetColor(SC_WINDOW_BLACK);
                            gg.DrawString(tex, _x + 25, _y);
                            gg.DrawImage(apdat_.resCom_.img[126], _x + 51, _y + 2);
                            // As on page 0, level 10 shows the MAX image; the bounce offset _x2 is
                            // added to the number's y, not its x.
                            if (lv == 10) {
                                // MAX
                                gg.DrawImage(apdat_.resCom_.img[119], _x + 70, _y + _x2 + 4);
                            } else {
                                apdat_.DrawNumImage(g, 31, lv, _x + 80, _y + _x2, 0, 2);
                            }
                        }
                    }
                }

                // The cursor waits for frame 60 on page 0, or for the last SCOUTLVUP_ANIME entry
                // on page 1.
                int anime = 0;
                if (page_ == 0) {
                    anime = 60;
                } else {
                    anime = SCOUTLVUP_ANIME[SCOUTLVUP_ANIME.Length - 1];
                }

                if (this.frame_ >= anime) {
                    Draw_btmCursor(g, 214, 206, this.frame_ - anime);
                }

                // Effects are drawn after the window content so they appear on top of it.
                DrawEffect(g);

                surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));

            } else if (type_ == TYPE_ITEMDROP) {
                // Item drop: the figure of playerData_ is posed, slides out and vanishes while the
                // sprite and name label of itemData_ appear, with stages set by the ITEMDROP_ANIME
                // thresholds.
                apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                apdat_.DrawBox(g, 12 + 3, ANSTR_DISPWIN_H, 227 - 3, 202);

                PlayerData pldat	= this.playerData_;
                ItemData itDat		= this.itemData_;

                gg.DrawImage(apdat_.resEvent_.img[11], 30, 67);

                gg.SetColor(Graphics.GetColorOfRGB(142, 166, 163));
                gg.DrawRect(30, 67, 179, 79);

                x = 84;
                y = 73;
                gg.DrawImage(apdat_.resEvent_.img[8], x, y);
                x = 108 + 30;
                y = 128;
                int num = 0, anime = 0, add = 0;
                bool _drawFlag = true;
                _x = x;
                _y = y;
                // Before ITEMDROP_ANIME[0] and then before ITEMDROP_ANIME[1], SetDispPlayerData
                // gets 5 with animation 0 then 1; until ITEMDROP_ANIME[2] it gets 0.
                if (frame_ < ITEMDROP_ANIME[0]) {
                    num = 5;
                    anime = 0;
                    add = 2;
                } else if (frame_ < ITEMDROP_ANIME[1]) {
                    num = 5;
                    anime = 1;
                    add = 2;
                } else if (frame_ < ITEMDROP_ANIME[2]) {
                    num = 0;
                    anime = 0;
                    add = 2;
                } else if (frame_ < ITEMDROP_ANIME[2] + 30) {
                    // In the 30 frames after ITEMDROP_ANIME[2] the animation index cycles 0 to 3,
                    // changing every 4 frames through (frame_ % 16) / 4, while the figure's x is
                    // converted from the elapsed frames into the range 138 to 168.
                    num = 11;
                    anime = (frame_ % 16) / 4;
                    add = 1;

                    _x = GameUtil.RateConvert(
                        frame_ - ITEMDROP_ANIME[2],
                        0,
                        30,
                        x,
                        x + 30
                    );
                } else {
                    // From ITEMDROP_ANIME[2] + 30 on, the figure is not drawn.
                    _drawFlag = false;
                }

                if (_drawFlag) {
                    // The clip keeps the sliding figure inside the 64×64 area over the event
                    // image.
                    gg.ClipRect(87, 76, 64, 64);

                    udat_.SetDispPlayerData(num, udat_.selectUniform_, pldat.GetFaceImg(), anime, add);
                    udat_.DrawDispPlayer(g, _x, _y);

                    gg.PopClip();
                }

                // Before ITEMDROP_ANIME[0] the item sprite sits at (138, 113), then at (120, 128);
                // from ITEMDROP_ANIME[3] it uses sprite frame 1.
                x = 120;
                y = 128;
                if (frame_ < ITEMDROP_ANIME[0]) {
                    x = 138;
                    y = 113;
                }
                int sebFrame = 0;
                if (frame_ >= ITEMDROP_ANIME[3]) {
                    sebFrame = 1;
                }
                apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[8], apdat_.resCom2_.img[53], sebFrame);

                if (frame_ >= ITEMDROP_ANIME[3]) {
                    // The label width is 24 pixels for the icon and gap before the name plus 8
                    // after it, and the label is centred on x 120.
                    int _w = 24 + font.StringWidth(itDat.name_) + 8;
                    _x = 120 - _w / 2;

                    _y = 79;
                    {
                        // For bounce 0 to 10 after ITEMDROP_ANIME[3] the label is moved down by 17
                        // minus a parabola value over a 20-frame span, which brings it to rest at
                        // y 79; later the offset stays 0.
                        int _oy = 0, bounce = this.frame_ - ITEMDROP_ANIME[3];
                        int lag = 10, waist = 17;
                        if (bounce >= 0 && bounce <= lag) {
                            _oy = waist - (int)GameUtil.GetParabolaValue(waist, lag * 2, bounce);
                        }

                        _y += _oy;
                    }
                    gg.SetColor(Graphics.GetColorOfRGB(235, 250, 255));
                    gg.DrawRect(_x, _y, _w - 1, 19 - 0);
                    gg.SetColor(Graphics.GetColorOfRGB(206, 205, DEF_WSIZE_H1));
                    gg.FillRect(_x + 1, _y + 1, _w - 2, 19 - 1);

                    Draw_icon(g,
                        _x + 2 + 1,
                        _y + 2,
                        3,
                        itDat.id_
                    );
                    gg.SetColor(SC_WINDOW_BLACK);
                    gg.DrawString(
                        itDat.name_,
                        _x + 3 + 16 + 5,
                        _y + 5
                    );
                }

                // Japanese text first shows the player's name line, then from ITEMDROP_ANIME[3] +
                // 10 reveals the item name in blue and the closing line through a band growing
                // from y 157.
                if (Jp()) {
                    if (frame_ < ITEMDROP_ANIME[3] + 10) {
                        _y = 144 + 32;
                        gg.SetColor(SC_WINDOW_BLACK);
                        gg.DrawString(
                            LT("<0><1>さんが", pldat.GetName1() + "\t" + pldat.GetName2()),
                            120,
                            _y,
                            Graphics.HCENTER
                        );
                    } else {
                        // The band height is counted from ITEMDROP_ANIME[3] + 10, the frame the
                        // name line stops being drawn.
                        int max = 0 + ITEMDROP_ANIME[3] + 10;
                        int w = GameUtil.RateConvert(this.frame_ - max, 0, 50, 0, 50);
                        gg.ClipRect(0, 0 + 50 + 107, 240, w);

                        _y = 144 + 22;
                        gg.SetColor(SC_WINDOW_BLUE);
                        gg.DrawString(
                            LT("「<0>」", itDat.name_),
                            120,
                            _y,
                            Graphics.HCENTER
                        );
                        _y = 144 + 43;
                        gg.SetColor(SC_WINDOW_BLACK);
                        gg.DrawString(
                            "を残していきました。",
                            120,
                            _y,
                            Graphics.HCENTER
                        );

                        gg.PopClip();
                    }
                } else {
                    // tex2 fills the item name into the bracket template, while tex2_2 translates
                    // the name on its own and adds the brackets around it.
                    string tex1 = LT("<0><1>さんが", pldat.GetName1() + "\t" + pldat.GetName2());
                    string tex2 = LT("「<0>」", itDat.name_);
                    string tex2_2 = "「" + LT(itDat.name_) + "」";

                    // Other languages first show the name line and the bracketed item line
                    // together, then replace both with the single blue item line.
                    if (frame_ < ITEMDROP_ANIME[3] + 10) {
                        _y = 144 + 22;
                        gg.SetColor(SC_WINDOW_BLACK);
                        gg.DrawString(
                            tex1,
                            120,
                            _y,
                            Graphics.HCENTER
                        );
                        _y = 144 + 43;
                        gg.SetColor(SC_WINDOW_BLACK);
                        gg.DrawString(
                            tex2,
                            120,
                            _y,
                            Graphics.HCENTER
                        );
                    } else {
                        // Same timing as the Japanese reveal, but the band starts at y 168 so it
                        // uncovers the one line drawn at y 176.
                        int max = 0 + ITEMDROP_ANIME[3] + 10;
                        int w = GameUtil.RateConvert(this.frame_ - max, 0, 50, 0, 50);
                        gg.ClipRect(0, 0 + 50 + 118, 240, w);

                        _y = 144 + 32;
                        gg.SetColor(SC_WINDOW_BLUE);
                        gg.DrawString(
                            tex2_2,
                            120,
                            _y,
                            Graphics.HCENTER
                        );

                        gg.PopClip();
                    }
                }

                // The cursor waits for the last ITEMDROP_ANIME entry.
                int anime2 = ITEMDROP_ANIME[ITEMDROP_ANIME.Length - 1];
                if (this.frame_ >= anime2) {
                    Draw_btmCursor(g, 214, 206, this.frame_ - anime2);
                }

                DrawEffect(g);

                surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
            } else if (type_ == TYPE_EDITFORMATION_PRINT) {
                // Draws a black box 60 pixels wide and FW_W tall centred on (120, 120), then lists
                // the first two values of each entry of the formation chosen by udat_.et_cur[1],
                // 17 pixels apart from 5 below the box top.
                int boxH = FW_W;
                y = 120 - boxH / 2;
                int boxW = 60;
                x = 120 - boxW / 2;
                gg.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                gg.FillRect(x, y, boxW, boxH);

                gg.SetColor(Graphics.GetColorOfRGB(255, 255, 255));

                int[][] _int = null;
                _int = apdat_.formationData_[udat_.et_cur[1]].formation_;
                for (i = 0; i < _int.Length; i++) {
                    _y = y + 5 + 17 * i;
                    gg.DrawString(
                        _int[i][0] + ", " + _int[i][1],
                        120,
                        _y,
                        Graphics.HCENTER
                    );
                }
            } else if (type_ == TYPE_QUESTMATCH_LIST_NEW) {	// 一覧
                // Cup match window: teamDat is the team of the first opponent in matchEnemy_, and
                // dat is the world map area data for wmData_ used by the page 0 mini map.
                apdat_.DrawWindow(g, 228, 176, 0, "カップ戦");
                apdat_.DrawBox(g, 12, 51, 227, 205);

                QuestMatchData qmDat		= this.qmData_;
                WorldMapData worldmapData	= wmData_;
                TeamData teamDat			= this.apdat_.tData_[qmDat.matchEnemy_[0]];
                int[] dat					= apdat_.map_.GetWorldMapAreaData_fromWmData(worldmapData);

                // Page 0 shows the mini map, cup name, trophy, standing character and president
                // figures; page 1 shows the prize and match details.
                if (page_ == 0) {
                    Draw_gradationBack(g, 31, 145 + 63, 66, 143, 67, 153, 254, 104, 193, 250);

                    {
                        _x = 100;
                        _y = 118;
                        // When dat is null the mini map is skipped, but the character is still
                        // drawn at (100, 118).
                        if (dat != null) {
                            g.ClipRect(0 + 31, 0 + 66, 178, 78);
                            // Tiles are isometric, 40 by 19 pixels, stepped by half a tile. The
                            // offsets put the tile at (dat[5] - dat[1], dat[6] - dat[2]) exactly
                            // on (100, 118). For differences 3 and 1: gosa = 60 + 20 = 80 so offx
                            // = 20, offy = 118 - (28 - 9) = 99, and that tile lands at 20 + 60 +
                            // 20 = 100 and 99 + 28 - 9 = 118.
                            int gosa = (dat[5] - dat[1]) * 40 / 2 + (dat[6] - dat[2]) * 40 / 2;
                            int offx = _x - gosa;
                            int offy = _y - ((dat[5] - dat[1]) * 19 / 2 - (dat[6] - dat[2]) * 19 / 2);

                            // Rows go from the largest y down to 0 because a larger y puts a tile
                            // higher on screen, so nearer rows drawn later overlap the ones
                            // behind; x covers map columns dat[1] to dat[3] and y rows dat[2] to
                            // dat[4].
                            for (y = dat[4] - dat[2]; y >= 0; y--)
                                for (x = 0; x <= dat[3] - dat[1]; x++) {
                                    _x2 = offx + x * 40 / 2 + y * 40 / 2;
                                    int _y2 = offy + x * 19 / 2 - y * 19 / 2;

                                    // A -1 entry in MAPCHIP_IMG_DRAW has no tile and is skipped;
                                    // other values index apdat_.mapchipWMap_ for the sprite and
                                    // image numbers.
                                    int imgNum = game.Map.MAPCHIP_IMG_DRAW[y+dat[2]][x+dat[1]];
                                    if( imgNum == -1 )	continue;

                                    data.MapchipWMap mapDat = apdat_.mapchipWMap_[imgNum];
                                    apdat_.DrawSeb( g, _x2, _y2, apdat_.resMapChipWMap_.seb[mapDat.seb_], apdat_.resMapChipWMap_.img[mapDat.img_], 0 );
                                }

                            g.PopClip();

                        }
                    }

                    x = 15 + 14 + 1;
                    y = 65;
                    gg.SetColor(Graphics.GetColorOfRGB(142, 166, 164));
                    gg.DrawRect(x, y, 179, 79);

                    x = 47;
                    y = 69;
                    gg.SetColor(Graphics.GetColorOfRGB(191, 221, 221));
                    gg.DrawRect(x, y, 208 - 63, 17);
                    gg.SetColor(Graphics.GetColorOfRGB(254, 255, 255));
                    gg.FillRect(x + 1, y + 1, 208 - 63 - 1, 17 - 1);

                    // The trophy icon is left out when bit 2 of the team's flag_ is set; page 1
                    // and the bottom text treat that same bit as the net match case.
                    if (!BitUtil.Check(teamDat.flag_, 2)) {
                        Draw_icon(g,
                            x + 1,
                            y,
                            11,
                            qmDat.trophy_
                        );
                    }

                    gg.SetColor(SC_WINDOW_BLACK);
                    if( Jp() ) {
                        gg.DrawString(
                            qmDat.name_,
                            120,
                            y + 4,
                            Graphics.HCENTER
                        );
                    } else {
                        // Outside Japanese the name is drawn at the size GetLimitFontSize returns
                        // for a 110-pixel limit with sizes 12 and 10, and the earlier size is
                        // restored right after.
                        int fs = udat_.GetLimitFontSize(g, qmDat.name_, 110, 12, 10);

                        MyFormBase.PushFontSize( g, fs);
                        gg.DrawString(
                            qmDat.name_,
                            120,
                            y + 4,
                            Graphics.HCENTER
                        );
                        MyFormBase.BackFontSize(g);
                    }

                    // _x and _y still hold 100 and 118 here, the screen point of the centred map
                    // tile.
                    worldmapData.Draw_standChara(
                        g,
                        _x,
                        _y,
                        this.frame_,
                        true
                    );

                    // The president and secretary figures are clipped to about the 180×80 map
                    // frame so they stay inside it.
                    g.ClipRect(30, 64, 180, 80);

                    Draw_miniPresidentAndHisho(g, 51, 194, 143, 0, 1, 2, 0);

                    g.PopClip();

                } else if (page_ == 1) {
                    _y = 68;
                    gg.SetColor(SC_WINDOW_BLUE);
                    gg.DrawString(
                        qmDat.name_,
                        120,
                        _y,
                        Graphics.HCENTER
                    );

                    x = 57;
                    y = 79;
                    gg.SetColor(SC_WINDOW_BLUE);
                    gg.DrawString(
                        "優勝賞金",
                        x,
                        y + 10,
                        0
                    );
                    // Japanese shows the prize digits with commas and a unit sprite; other
                    // languages draw it through Draw_money.
                    if (Jp()) {
                        apdat_.DrawNumImageComma(g, 36, qmDat.victoryPrize_, 172, y + 11, 0, 0, 4);
                        apdat_.DrawSeb(g, 130 + 43, y + 11, apdat_.resCom_.seb[36], apdat_.resCom_.img[103], 13);
                    } else {
                        apdat_.Draw_money(g, 180, y + 11, (long)qmDat.victoryPrize_, 36, 4);
                    }

                    x = 23;
                    y = 111;
                    string[] tans;
                    // For net matches the first label reads rank instead of difficulty, and its
                    // value comes from teamDat.nbRank_ instead of qmDat.rank_.
                    if (teamDat != null && BitUtil.Check(teamDat.flag_, 2)) {
                        tans = new string[] { "ﾗﾝｸ", "費用", "対戦", "日程" };
                    } else {
                        tans = new string[] { "難度", "費用", "対戦", "日程" };
                    }


                    // Four cells in a 2×2 grid filled down each column: n / 2 picks the column, 97
                    // pixels apart, and n % 2 the row, 19 apart, so n 0 to 3 sit at (23, 111),
                    // (23, 130), (120, 111) and (120, 130).
                    for (int n = 0; n < 4; n++) {
                        _x = x + n / 2 * (96 + 1);
                        _y = y + n % 2 * (19 + 0);

                        gg.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
                        gg.DrawRect(_x, _y, 96, 19);

                        gg.SetColor(Graphics.GetColorOfRGB(151, 151, 151));

                        if (Jp()) {
                            gg.DrawString(
                                tans[n],
                                _x + 8,
                                _y + 5,
                                0
                            );
                        } else {
                            // Outside Japanese the labels use font size 8, moved 4 pixels left and
                            // 2 down.
                            MyFormBase.PushFontSize(g, 8);
                            gg.DrawString(
                                tans[n],
                                _x + 8 - 4,
                                _y + 5 + 2,
                                0
                            );
                            MyFormBase.BackFontSize(g);
                        }

                        if (n == 0) {
                            int rank = ((teamDat == null || !BitUtil.Check(teamDat.flag_, 2)) ? qmDat.rank_ : teamDat.nbRank_);
                            if (Jp()) {
                                apdat_.DrawSeb(g, _x + 32 + 40 - 10, _y + 17, apdat_.resCom_.seb[68], apdat_.resCom_.img[75], rank);
                            } else {
                                apdat_.DrawSeb(g, _x + 32 + 40 - 10 + 10 + 6, _y + 17, apdat_.resCom_.seb[68], apdat_.resCom_.img[75], rank);

                            }
                        } else if (n == 1) {
                            gg.SetColor(SC_WINDOW_BLACK);
                            gg.DrawString(
                                YEN("万", qmDat.joinCost_),
                                _x+93,
                                _y+7-2,
                                Graphics.RIGHT|Graphics.VCENTER
                            );
                        } else if (n == 2) {
                            gg.SetColor(SC_WINDOW_BLACK);

                            if (Jp()) {
                                gg.DrawString(
                                    "全",
                                    _x + 30,
                                    _y + 4,
                                    0
                                );
                                gg.DrawString(
                                    "試合",
                                    _x + 70,
                                    _y + 4,
                                    0
                                );
                                // The match count shown is the length of matchEnemy_.
                                apdat_.DrawNumImage(
                                    g,
                                    36,
                                    qmDat.matchEnemy_.Length,
                                    _x + 21 + 42 + 0, _y + 5,
                                    0,
                                    4
                                );
                            } else {
                                gg.DrawString(
                                    "全",
                                    _x + 30,
                                    _y + 4,
                                    0
                                );
                                MyFormBase.PushFontSize(g, 8);
                                gg.DrawString(
                                    "試合",
                                    _x + 70,
                                    _y + 4 + 2,
                                    0
                                );
                                MyFormBase.BackFontSize(g);

                                apdat_.DrawNumImage(
                                    g,
                                    36,
                                    qmDat.matchEnemy_.Length,
                                    _x + 21 + 42 + 0, _y + 5,
                                    0,
                                    4
                                );
                            }

                        } else if (n == 3) {
                            if (Jp()) {
                                gg.SetColor(SC_WINDOW_BLACK);
                                gg.DrawString(
                                    "週後",
                                    _x + 75,
                                    _y + 5,
                                    0
                                );
                                // schedule_ is drawn as the number before the weeks-later word.
                                apdat_.DrawNumImage(
                                    g,
                                    36,
                                    qmDat.schedule_,
                                    _x + 55,
                                    _y + 6,
                                    0,
                                    4
                                );
                            } else {
                                gg.SetColor(SC_WINDOW_BLACK);
                                MyFormBase.PushFontSize(g, 8);
                                gg.DrawString(
                                    "週後",
                                    _x + 75,
                                    _y + 5 + 2,
                                    0
                                );
                                MyFormBase.BackFontSize(g);

                                apdat_.DrawNumImage(
                                    g,
                                    36,
                                    qmDat.schedule_,
                                    _x + 55,
                                    _y + 6,
                                    0,
                                    4
                                );

                            }
                        }
                    }
                }

                // The vertical scroll bar is drawn on both pages at x 229 and is passed page_ as
                // its position.
                apdat_.DrawVerticalScroll2(
                    g,
                    229,
                    65,
                    3,
                    147,
                    page_,
                    1,
                    1,
                    0x160000
                );
                // Net matches show two fixed lines: opponents are all users, or friends when bit 4
                // of flag_ is set, then the net stamina cost with its figure marked by a colour
                // tag for DrawString2; other cups draw the prepared textLay_ layout.
                if (teamDat != null && BitUtil.Check(teamDat.flag_, 2)) {
                    string _tex = !BitUtil.Check(teamDat.flag_, 4) ? "全国のユーザーと対戦" : "フレンドと対戦";
                    string _tex2 = "NET対戦ｽﾀﾐﾅを<co=FF6419>1</co>消費";
                    gg.SetColor(SC_WINDOW_BLACK);
                    gg.DrawString2(
                        _tex,
                        120,
                        155,
                        Graphics.HCENTER
                    );
                    gg.DrawString2(
                        _tex2,
                        120,
                        155 + 17,
                        Graphics.HCENTER
                    );
                } else {
                    if (Jp()) {
                        textLay_.Draw(gg, 24, 155, 0);
                    } else {
                        textLay_.Draw(gg, 24, 155, 0);
                    }
                }

                // Both buttons sit at y 193, and select_ being 0 or 1 marks which one is drawn
                // highlighted.
                y = 108 + 87;

                Draw_btmMsg_touch(
                    g,
                    "参戦する",
                    75,
                    y - 2,
                    select_ == 0,
                    select_ == 0,
                    0
                );

                // The second button offers the entered-teams check when matchForm_ is 1, otherwise
                // the condition bonus.
                string _tex2_ = qmData_.matchForm_ != 1 ? "条件ﾎﾞｰﾅｽ" : "出場ﾁｰﾑ確認";
                Draw_btmMsg_touch(
                    g,
                    _tex2_,
                    165,
                    y - 2,
                    select_ == 1,
                    select_ == 1,
                    1
                );
            } else {
                // Any other type_ is drawn by _draw4.
                _draw4(g);
            }
        }
    }
}
