/*
 * Draws one frame of a sub-form screen chosen by type_: the item-use animation (30), the
 * category-change grid (31), a two-page explanation screen (TYPE_MEMBER_EXPLAIN_P) or the
 * three-page league table (TYPE_LEAGUEINFO); any other type_ is passed on to _draw2. Every branch
 * reads state held on the form rather than parameters: frame_ drives animation, select_,
 * scrollValue_ and page_ choose what is shown, value1_ to value3_ carry per-screen numbers, and
 * ary1 and ary2 hold the list data, whose element type depends on the screen. Each ClipRect is
 * matched by PopClip and each PushFontSize by BackFontSize within the same branch. Drawing is
 * therefore stack-neutral for the next screen.
 */
namespace form {
    using game;
    using bririlin.unity.surface;
    using bririlin.unity.ui;
    using surface;
    using GameView = surface.GameView;

    public partial class SubForm : MyFormBase, java.lang.JRunnable {
        /// <summary>
        /// Renders the current frame into g. It is called again for each new frame, so every
        /// animated element is recomputed from frame_ rather than stored between calls.
        /// </summary>
        private void _draw1_2(Graphics g) {
            int y = 0;
            int x, x2, x3;
            int y2 = 0;
            x3 = 0;
            x2 = 0;
            x = 0;
            // The font is read once here and used only to measure names, so that an icon plus name
            // group can be centred on a fixed x.
            Font font = g.GetFont(null);
            // In the item-use screen, most elements appear or move only after frame_ passes one of
            // the ANIME_ITEM_USE thresholds. Which extra effect is drawn depends on the item's
            // type_ (1, 3, 4, 7, 8 or 9).
            if (type_ == 30) {
                apdat_.DrawWindow(g, 228, 176, 0, "アイテムを使う");
                apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT, 227, 206);
                y2 = 63;
                data.PlayerData pdata = playerData_;
                data.ItemData idata = itemData_;
                y2 += 2;
                string sname = pdata.GetFullName();
                // The group is 27 pixels of position sprite plus the name's width. Subtracting
                // half of it from TYPE_REVIEW centres the group there, and the name is drawn 27
                // pixels to the right of x3. With a name 60 wide, size is 87 and x3 is TYPE_REVIEW
                // minus 43.
                int size = 27 + font.StringWidth(sname);
                x3 = TYPE_REVIEW - size / 2;
                apdat_.DrawSeb(g, x3, y2, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], pdata.GetSuitablePosition());
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(sname, x3 + 27, y2, 1);
                x = 30;
                x2 = TYPE_NEWGAME2;
                g.DrawImage(apdat_.resEvent_.img[11], x, x2);
                x = TYPE_TRAINING_INIT;
                x2 = TYPE_FADE_OUT2;
                Draw_miniRectWindow(g, x, x2, TYPE_QUESTMATCH_LIST_NEW, TYPE_QUESTMATCH_LIST_NEW, 0);
                x3 = TYPE_REVIEW;
                y2 = 144;
                // jampheight stays 0 until frame_ reaches ANIME_ITEM_USE[4]. After that it takes
                // value3_, which also drives the president and secretary figures lower down.
                int jampheight = 0;
                if (frame_ >= ANIME_ITEM_USE[4]) {
                    jampheight = value3_;
                }
                // For type 3 items the jump is cancelled, so the player figure and the side
                // figures stay still during the countdown shown below.
                if (idata.type_ == 3) {
                    jampheight = 0;
                }
                // yy is the vertical offset returned by GetJampH for the current jump value. Any
                // nonzero offset switches the face to its second eye image, so the expression
                // changes only while the figure is off the ground.
                int yy = GetJampH(jampheight, 8);
                int face = 19;
                int faceeye = 0;
                if (yy != 0) {
                    faceeye = 1;
                }
                // For type 7, the extra sprite starts at ANIME_ITEM_USE[2]. Until
                // ANIME_ITEM_USE[4], wait counts frames since that threshold; after that it
                // follows jampheight, so the pose keeps changing in step with the jump.
                if (idata.type_ == 7) {
                    if (frame_ >= ANIME_ITEM_USE[2]) {
                        int wait = frame_ - ANIME_ITEM_USE[2];
                        if (frame_ >= ANIME_ITEM_USE[4]) {
                            wait = jampheight;
                        }
                        // (wait % 8) / 4 alternates between pose 0 for four counts and pose 1 for
                        // four counts. For example, wait 5 gives 5 / 4 = 1, and wait 9 gives 1 / 4
                        // = 0.
                        int poseid = (wait % 8) / 4;
                        apdat_.DrawSeb(g, x3, y2 + yy, apdat_.resCom_.seb[148], apdat_.resCom_.img[261], poseid);
                    }
                } else if (idata.type_ == 8 || idata.type_ == 9) {
                    int sx = x3 + 9;
                    int sy = y2 - 3;
                    g.SetColor(Graphics.GetColorOfRGB(29, TYPE_EVENT_GETMONEY, 1));
                    g.DrawRect(sx, sy - 16, 3, 18);
                    // t comes from RateConvert with the frames elapsed since ANIME_ITEM_USE[3],
                    // the bounds 5 and 25, and the values value1_ and value2_. fh then converts t
                    // from a 0 to 10000 scale into 0 to 17 pixels of filled height.
                    int t = GameUtil.RateConvert(frame_ - ANIME_ITEM_USE[3], 5, 25, value1_, value2_, true);
                    int fh = GameUtil.RateConvert(t, 0, 10000, 0, 17, true);
                    // The source rectangle starts 17 - fh rows down the image and is fh rows high,
                    // so the bottom part of the image shows. The FillRect below covers the other
                    // 17 - fh rows, and the two always add up to 17.
                    g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_EF3], sx + 1, (sy - (fh - 1)) + 1, 0, 17 - fh, 2, fh);
                    g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_DIC, TYPE_FAN_FANACT, 19));
                    g.FillRect(sx + 1, (sy - 16) + 1, 2, 17 - fh);
                } else if (idata.type_ == 3) {
                    // For type 3, the number starts at value1_. From ANIME_ITEM_USE[6] it drops by
                    // one per frame and is passed through ClampMin with 1. For example, value1_ 10
                    // seen three frames after the threshold shows 7.
                    int dispnum = value1_;
                    if (frame_ >= ANIME_ITEM_USE[6]) {
                        dispnum = main.AppData.ClampMin(dispnum - (frame_ - ANIME_ITEM_USE[6]), 1);
                    }
                    int px = TYPE_WORLDMAP_LEAGUESELECT;
                    int py = 145;
                    g.DrawImage(apdat_.resCom_.img[TYPE_MIGRATION], px, py);
                    // A value of exactly 30 is shown with its own image in place of digits drawn
                    // by DrawNumImage.
                    if (dispnum == 30) {
                        g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], px + 17, py + 2);
                    } else {
                        apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long) dispnum, px + 29, py, 0, 2);
                    }
                }
                // The ground sprite uses y2 without yy, so it stays in place while the player
                // drawn next is lifted by the jump offset.
                apdat_.DrawSeb(g, x3, y2, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 4);
                udat_.SetDispPlayerData(face, udat_.selectUniform_, pdata.GetFaceImg(), faceeye, 1);
                udat_.DrawDispPlayer(g, x3, y2 + yy);
                // Between ANIME_ITEM_USE[0] and [1], the item icon is drawn at a y that
                // RateConvert moves from TYPE_TENANT_VAC towards Type_Mail, clipped to a 64 by 64
                // box. While frame_ is inside this window, the code below that reads y2 sees this
                // animated value.
                if (frame_ >= ANIME_ITEM_USE[0] && frame_ < ANIME_ITEM_USE[1]) {
                    y2 = Type_Mail;
                    y2 = GameUtil.RateConvert(frame_, ANIME_ITEM_USE[0], ANIME_ITEM_USE[1], TYPE_TENANT_VAC, Type_Mail, true);
                    g.ClipRect(88, 91, 64, 64, true);
                    Draw_icon(g, TYPE_EVENT_GETEXP_ALL, y2, 3, idata.id_);
                    g.PopClip();
                }
                // The speech bubble appears at the same threshold at which the type 3 countdown
                // starts.
                if (idata.type_ == 3 && frame_ >= ANIME_ITEM_USE[6]) {
                    DrawFukidashi(g, "がんばるぞ!", x3 - 1, y2 - TYPE_MATCHEND);
                }
                // For type 1, a small bar 21 pixels wide is centred on x3, 40 pixels above the
                // feet, from ANIME_ITEM_USE[3] onward. It has an outer outline, an inner outline
                // and a 17 by 2 background track.
                if (idata.type_ == 1) {
                    if (frame_ >= ANIME_ITEM_USE[3]) {
                        int sz = 21;
                        int sx = x3 - sz / 2;
                        int sy = y2 - 40;
                        g.SetColor(Graphics.GetColorOfRGB(213, 218, 218));
                        g.DrawRect(sx, sy, sz - 1, 5);
                        g.SetColor(Graphics.GetColorOfRGB(63, TYPE_TRADE_SUCCESS, TYPE_TRADE_SUCCESS));
                        g.DrawRect(sx + 1, sy + 1, sz - 3, 3);
                        g.SetColor(Graphics.GetColorOfRGB(TYPE_TICKET_PRICE, TYPE_NEWGAME_CREATE, TYPE_NEWGAME_CREATE));
                        g.FillRect(sx + 2, sy + 2, sz - 4, 2);
                        // The yellow fill passes value1_, scaled against the range 0 to
                        // GetTiredMax(), through RateConvert to get 0 to sz - 4 (17) pixels. The
                        // two lines drawn at +7 and +13 then mark divisions over the fill.
                        int sw = GameUtil.RateConvert(value1_, 0, pdata.GetTiredMax(), 0, sz - 4, true);
                        g.SetColor(Graphics.GetColorOfRGB(244, 237, 0));
                        g.FillRect(sx + 2, sy + 2, sw, 2);
                        g.SetColor(Graphics.GetColorOfRGB(63, TYPE_TRADE_SUCCESS, TYPE_TRADE_SUCCESS));
                        g.DrawLine(sx + 7, sy + 2, sx + 7, sy + 3, 1);
                        g.DrawLine(sx + 13, sy + 2, sx + 13, sy + 3, 1);
                    }
                } else if (idata.type_ == 4 && frame_ >= ANIME_ITEM_USE[3]) {
                    this.Draw_expMeter(g, pdata, x3, y2 - 12);
                }
                // jampheight is passed here as well, so these figures move in step with the
                // player's jump.
                Draw_miniPresidentAndHisho(g, TYPE_TRADE_SCOUTLVUP, 176, 161, jampheight, 1, 2, 1);
                // The last ANIME_ITEM_USE entry is where the animation ends. From there the bottom
                // cursor is shown, animated by the frames counted since that point.
                if (frame_ >= ANIME_ITEM_USE[ANIME_ITEM_USE.Length - 1]) {
                    Draw_btmCursor(g, FW_RIGHT_X, 208, frame_ - ANIME_ITEM_USE[ANIME_ITEM_USE.Length - 1]);
                }
                // The use message is revealed from the top by a clip whose height grows from 0 to
                // 35 over the 35 frames after ANIME_ITEM_USE[3], then stays at full height.
                if (frame_ >= ANIME_ITEM_USE[3]) {
                    y2 = 172;
                    int fh = GameUtil.RateConvert(frame_ - ANIME_ITEM_USE[3], 0, 35, 0, 35, true);
                    g.ClipRect(0, y2, 240, fh, true);
                    idata.Draw_useMsg(g, 176, pdata);
                    g.PopClip();
                }
                DrawEffect(g);
                GameView.AddTouch(2, TouchOption.Create(2));
            } else if (type_ == 31) {
                apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, "カテゴリを変える");
                apdat_.DrawBox(g, 12, TYPE_MATCHEND, 227, 221);
                x = 14;
                y2 = TYPE_TRAINING_TOP;
                for (int i = scrollValue_ * 3; i < ary1.Size(); ++i) {
                    int j = i - scrollValue_ * 3;
                    if (j >= 9) {
                        break;
                    }
                    // ary1 holds JInteger category indices on this screen. -1 marks an empty slot,
                    // which still gets its frame and touch area but skips the icon, name and stars
                    // because of the continue below.
                    int res = ((java.lang.JInteger) ary1.ElementAt(i)).IntValue();
                    data.CategoryData test = null;
                    if (res != -1) {
                        test = apdat_.categoryData_[res];
                    }
                    // Column j % 3 and row j / 3 give the slot's position. For example, with
                    // scrollValue_ 2 and i = 10, j is 4, which is column 1, row 1.
                    x3 = x + j % 3 * TYPE_QUESTMATCH_LIST_NEW;
                    y = y2 + j / 3 * TYPE_MATCHNEXT;
                    bool able = true;
                    g.SetColor(Graphics.GetColorOfRGB(209, 209, 209));
                    g.DrawRect(x3, y, 70, 35);
                    if (able) {
                        g.SetColor(Graphics.GetColorOfRGB(250, 252, 253));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(151, 151, 151));
                    }
                    g.DrawRect(x3 + 1, y + 1, 68, 33);
                    g.DrawLine(x3 + 1, y + 16, x3 + TYPE_ITEMDROP, y + 16, 1);
                    if (able) {
                        g.SetColor(Graphics.GetColorOfRGB(225, 228, 229));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(136, 136, 136));
                    }
                    g.FillRect(x3 + 2, y + 2, 67, 14);
                    if (able) {
                        g.SetColor(Graphics.GetColorOfRGB(196, 249, 242));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(133, 133, 133));
                    }
                    g.FillRect(x3 + 2, y + 17, 67, 17);
                    // The touch value ORs 131072 with the item's absolute index i, so a tap
                    // reports which list entry was hit whatever the scroll position. For example,
                    // i = 5 gives 131077.
                    GameView.AddTouch(g, TYPE_LEAGUEINFO, x3 + 1, y + 1, TYPE_ITEMDROP, TYPE_LEAGUEINFO, 131072 | i, TouchOption.Create(16).Margin(5, 5, 5, 5));
                    if (test == null) {
                        continue;
                    }
                    Draw_categoryIcon(g, test.icon_, x3 + 2, y + 2);
                    g.SetColor(SC_WINDOW_BLACK);
                    // In non-Japanese text, the name gets the largest font size between 10 and 8
                    // that GetLimitFontSize allows, and is moved down by half the gap to 12. For
                    // example, size 8 moves it down 2 more pixels.
                    if (MyFormBase.Jp()) {
                        g.DrawString(test.name_, x3 + TYPE_FAN_GET_FANBONUS, y + 3, 2);
                    } else {
                        int fh = udat_.GetLimitFontSize(g, test.name_, TYPE_TRAINING_COMBI_DIC, 10, 8);
                        MyFormBase.PushFontSize(g, fh);
                        g.DrawString(test.name_, x3 + TYPE_FAN_GET_FANBONUS, (y + 3) + 1 + ((12 - fh) / 2), 2);
                        MyFormBase.BackFontSize(g);
                    }
                    if (able) {
                        apdat_.Draw_star(g, x3 + 35, y + 20, test.rank_, test.rank_, 2);
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(255, 133, 73));
                        g.DrawString("ｱｲﾃﾑ不足", x3 + 35, y + 20, 2);
                    }
                }
                // The scroll range is ary1.Size() / 3 - 1 rows with three visible. This assumes
                // ary1 is padded to whole rows of three, as the -1 slots suggest.
                apdat_.DrawVerticalScroll2(g, 229, TYPE_SPONSOR_CONTRACT, 3, TYPE_EVENT_QUESTMATCH_VICTORY, scrollValue_, ary1.Size() / 3 - 1, 3);
                // The selection frame uses the same slot formula as the cells, relative to the
                // scroll position, moved 1 pixel up and left, and 2 pixels larger. It relies on
                // select_ being inside the visible rows.
                int sel = select_ - scrollValue_ * 3;
                x3 = x + sel % 3 * TYPE_QUESTMATCH_LIST_NEW - 1;
                y = y2 + sel / 3 * TYPE_MATCHNEXT - 1;
                g.SetColor(Graphics.GetColorOfRGB(20, 238, TYPE_TENANT_LVUP));
                g.DrawRect(x3, y, 72, 38);
                g.DrawRect(x3 + 1, y + 1, 70, 36);
                g.DrawRect(x3 + 3, y + 3, 66, 32);
                g.SetColor(Graphics.GetColorOfRGB(205, 253, 167));
                g.DrawRect(x3 + 2, y + 2, 68, 34);
                apdat_.resCom_.seb[63].Draw(g, x3 - 2, y + 19, apdat_.resCom_.img, -1);
                data.PlayerData p = playerData_;
                x = 14;
                y = 159;
                g.SetColor(Graphics.GetColorOfRGB(91, 203, 255));
                g.DrawRect(x, y, 210, 69);
                g.DrawLine(x + TYPE_RESTORE, y, x + TYPE_RESTORE, y + TYPE_EDITFORMATION_PRINT, 1);
                x = 15;
                y = 160;
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                g.FillRect(x, y, 124, 19);
                g.SetColor(Graphics.GetColorOfRGB(131, MOVETOBUS_END, 154));
                g.DrawLine(x, y + 19, x + TYPE_MATCH_FRIENDAPPLY, y + 19, 1);
                // Same centring rule as the item screen: a 27-pixel role sprite plus the name,
                // centred on x + TYPE_TRADE_TOP. The name here is drawn right-aligned (anchor 4)
                // at the right edge of the group.
                int fw = 27 + font.StringWidth(p.GetFullName());
                apdat_.DrawSeb(g, x + TYPE_TRADE_TOP - (fw / 2), y + 4, apdat_.resCom_.seb[TYPE_SPONSOR_CONTRACT], apdat_.resCom_.img[TYPE_TRAINING_TOP], p.role_);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(p.GetFullName(), x + TYPE_TRADE_TOP + (fw / 2), y + 4, 4);
                x = 15;
                y = 180;
                g.DrawImage(apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], x, y, 0, 21, TYPE_REVIEW, 7);
                g.DrawImage(apdat_.resCom_.img[TYPE_LEAGUESELECT_NEW], x + TYPE_REVIEW, y, 0, 21, 4, 7);
                g.DrawImage(apdat_.resCom_.img[35], x, y + 7, 0, 0, TYPE_REVIEW, 22);
                g.DrawImage(apdat_.resCom_.img[35], x + TYPE_REVIEW, y + 7, 0, 0, 4, 22);
                x = TYPE_TENANT_INITBUILD;
                y = 202;
                // The face image index (frame_ % 20) / 5 cycles 0, 1, 2, 3, changing every 5
                // frames.
                udat_.SetDispPlayerData(0, udat_.selectUniform_, p.GetFaceImg(), (frame_ % 20) / 5, 1);
                udat_.DrawDispPlayer(g, x, y);
                x = 15;
                y = 209;
                g.SetColor(Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
                g.FillRect(x, y, 124, 19);
                data.CategoryData cate = p.GetCategoryData();
                // The current category uses a 20-pixel icon allowance in place of 27, with the
                // same centring and right-aligned name.
                fw = 20 + font.StringWidth(cate.name_);
                Draw_categoryIcon(g, cate.icon_, x + TYPE_TRADE_TOP - (fw / 2), y + 2);
                g.SetColor(SC_WINDOW_WHITE);
                g.DrawString(cate.name_, x + TYPE_TRADE_TOP + (fw / 2), y + 4, 4);
                x = 140;
                y = 160;
                g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
                g.DrawRect(x, y, 83, 67);
                // The category under the cursor is read directly from ary1 at select_, so select_
                // must be a valid index into ary1. An empty slot (-1) leaves the comparison panel
                // blank.
                int cateId = ((java.lang.JInteger) ary1.ElementAt(select_)).IntValue();
                data.CategoryData cate2 = null;
                if (cateId != -1) {
                    cate2 = apdat_.categoryData_[cateId];
                }
                if (cate2 != null) {
                    // max holds one value per physical parameter, read from
                    // GetCategoryChangeMaxParam for the chosen category. The loop below draws one
                    // 11-pixel row for each PARAM_NAME entry, and the last row is 13 high so that
                    // its border closes the panel.
                    int[] max = p.GetCategoryChangeMaxParam(cate2);
                    for (int i = 0; i < data.PlayerData.PARAM_NAME.Length; ++i) {
                        y2 = y + 11 * i;
                        int h = 12;
                        if (i == data.PlayerData.PARAM_NAME.Length - 1) {
                            h = 13;
                        }
                        g.SetColor(Graphics.GetColorOfRGB(214, 236, 244));
                        g.DrawRect(x, y2, 30, h - 1);
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
                        g.FillRect(x + 1, y2 + 1, 29, h - 2);
                        int[] roundrect = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(i, 0);
                        apdat_.DrawSeb(g, x + 15 - (roundrect[4] / 2), y2 - 1, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], i);
                        g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_GETMONEY, TYPE_SHOPPING_TOP, TYPE_INCOME));
                        g.DrawRect(x + 31, y2 + 1, 51, 10);
                        g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_ALL, TYPE_TRAINING_COMBI_ALL, TYPE_QUESTMATCH_LIST_NEW));
                        g.FillRect(x + 31 + 1, y2 + 1 + 1, 50, 9);
                        // The bar length comes from GetPhyParamBarW for a 50-pixel track. It is
                        // drawn in that parameter's own colour from PARAM_COLOR.
                        int w = data.PlayerData.GetPhyParamBarW(max[i], 50);
                        g.SetColor(data.PlayerData.PARAM_COLOR[i]);
                        g.FillRect(x + TYPE_MEMBER_EXPLAIN_P, y2 + 2, w, 9);
                        // The plus figure is the amount by which the category's maximum exceeds
                        // the player's current value. ClampMin with 0 is applied, so a lower
                        // maximum shows 0 and not a negative number.
                        int overValue = main.AppData.ClampMin(max[i] - p.paramPhysical_[i], 0);
                        apdat_.Draw_plusValue(g, x + TYPE_FADE_IN, y2 + 2, overValue, TYPE_TEAM_INFO, 4);
                    }
                }
            } else if (type_ == TYPE_MEMBER_EXPLAIN_P) {
                // The explanation screen has two pages chosen by select_, and the title shows
                // select_ + 1 out of 2.
                apdat_.DrawWindow(g, 228, 176, 0, MyFormBase.LT("説明") + " " + (select_ + 1) + "/2");
                apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT, 227, 190);
                Draw_titleBarArrow(g, 228, 176);
                x = 20;
                y2 = 63;
                y = TYPE_TRADE_CHECK;
                g.SetColor(SC_WINDOW_BLACK);
                if (select_ == 0) {
                    g.DrawString("選手のパラメータについて", 120, y, 2);
                } else if (select_ == 1) {
                    g.DrawString("ポジション評価について", 120, y, 2);
                }
                if (select_ == 0) {
                    x2 = 16;
                    y2 = TYPE_NEWGAME_CREATE;
                    // Each PARAM_EXPLAIN1 row is 24 pixels tall. A separator is drawn under every
                    // row except the last.
                    for (int i = 0; i < PARAM_EXPLAIN1.Length; ++i) {
                        int y3 = y2 + 24 * i;
                        apdat_.DrawSeb(g, x2, y3, apdat_.resCom_.seb[TYPE_TENANT_LVUP], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE], i);
                        int[] roundrect = apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(i, 0);
                        apdat_.DrawSeb(g, x2 + TYPE_MEMBER_EXPLAIN_P - (roundrect[4] / 2), y3, apdat_.resCom_.seb[TYPE_TENANT_INFO], apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], i);
                        g.SetColor(SC_WINDOW_BLACK);
                        if (MyFormBase.Jp()) {
                            g.DrawString(PARAM_EXPLAIN1[i], 62, y3 + 2);
                        } else {
                            MyFormBase.PushFontSize(g, 11);
                            g.DrawString(PARAM_EXPLAIN1[i], 62, y3 + 2);
                            MyFormBase.BackFontSize(g);
                        }
                        if (i != PARAM_EXPLAIN1.Length - 1) {
                            g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
                            g.DrawLine(x2 - 3, y3 + 20, 213, y3 + 20, 1);
                        }
                    }
                } else {
                    x = TYPE_TRAINING_COMBI_ALL;
                    y2 = TYPE_FADE_OUT2;
                    // menu gives the sprite frame drawn under each of the four position headers,
                    // in the same order as POSITION_NAME[0..3].
                    int[] menu = new int[] {9, 4, 1, 0};
                    for (int i = 0; i < 4; ++i) {
                        g.DrawImage(apdat_.resCom_.img[TYPE_MATCH_FRIENDAPPLY], x + 31 * i, y2);
                        g.SetColor(SC_WINDOW_BLACK);
                        if (MyFormBase.Jp()) {
                            g.DrawString(data.PlayerData.POSITION_NAME[i], x + 31 * i + 4, y2 + 4);
                        } else {
                            MyFormBase.PushFontSize(g, 9);
                            g.DrawString(data.PlayerData.POSITION_NAME[i], x + 31 * i + 4, (y2 + 4) + 1);
                            MyFormBase.BackFontSize(g);
                        }
                        int face = menu[i];
                        apdat_.DrawSeb(g, x + 31 * i + 23, y2 + 15, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], face);
                    }
                    x = 19;
                    y2 = TYPE_CHANGE_GAMEFORM_FROMWORLDMAP;
                    // The second page prints exactly five lines, so PARAM_EXPLAIN2 needs at least
                    // five entries. Non-Japanese text is only shifted 3 pixels right.
                    for (int i = 0; i < 5; ++i) {
                        int y3 = y2 + 16 * i;
                        g.SetColor(SC_WINDOW_BLACK);
                        if (MyFormBase.Jp()) {
                            g.DrawString2(PARAM_EXPLAIN2[i], x, y3);
                        } else {
                            g.DrawString2(PARAM_EXPLAIN2[i], x + 3, y3);
                        }
                    }
                }
                // A single close button is shown on both pages.
                y = 202;
                g.SetColor(SC_WINDOW_SELECT);
                g.FillRect(96, y, 48, 16);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("閉じる", 120, y + 2, 2);
                apdat_.resCom_.seb[63].Draw(g, 92, y + 9, apdat_.resCom_.img, -1);
                GameView.AddTouch(2, TouchOption.Create(2));
            } else if (type_ == TYPE_LEAGUEINFO) {
                // el is the match shown: the current league step plus the offset value1_. Labels
                // print el + 1, and when that equals the number of entries in matchEnemy_, a fixed
                // closing label is printed in place of the count.
                data.LeagueData ldata = apdat_.leagueData_[udat_.selectLeagueId_];
                int el = udat_.league_setu_ + value1_;
                // page_ 0 and 1 show the standings table with two sets of columns, and page_ 2
                // shows the scorer ranking. All three share the window, title counter and row
                // layout.
                if (page_ == 0 || page_ == 1) {
                    apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, ldata.name2_ + " " + (page_ + 1) + "/3");
                } else {
                    apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, MyFormBase.LT("得点ﾗﾝｷﾝｸﾞ") + " " + (page_ + 1) + "/3");
                }
                apdat_.DrawBox(g, 15, TYPE_TRAINING_COMBI_DIC, 225, 201);
                Draw_titleBarArrow(g, 228, DEF_WSIZE_H1);
                x = 20;
                y2 = 63;
                y = 51;
                if (page_ == 0) {
                    g.SetColor(Graphics.GetColorOfRGB(152, 152, 152));
                    if (MyFormBase.Jp()) {
                        if (el + 1 == ldata.matchEnemy_.Length) {
                            g.DrawString("終節", 29, 52);
                        } else {
                            g.DrawString(MyFormBase.LT("<0>試合目", (long) (el + 1)), 29, 52);
                        }
                    } else {
                        MyFormBase.PushFontSize(g, 11);
                        if (el + 1 == ldata.matchEnemy_.Length) {
                            g.DrawString("終節", 29, 52);
                        } else {
                            g.DrawString(MyFormBase.LT("<0>試合目", (long) (el + 1)), 29, 52);
                        }
                        MyFormBase.BackFontSize(g);
                    }
                    apdat_.DrawSeb(g, 142, y, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 6);
                    apdat_.DrawSeb(g, 182, y, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 0);
                    apdat_.DrawSeb(g, 194, y, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 2);
                    apdat_.DrawSeb(g, 206, y, apdat_.resCom_.seb[TYPE_MATCHEND], apdat_.resCom_.img[TYPE_MATCH_VICTORY], 1);
                } else if (page_ == 1) {
                    g.SetColor(Graphics.GetColorOfRGB(152, 152, 152));
                    if (MyFormBase.Jp()) {
                        if (el + 1 == ldata.matchEnemy_.Length) {
                            g.DrawString("終節", 29, 52);
                        } else {
                            g.DrawString(MyFormBase.LT("<0>試合目", (long) (el + 1)), 29, 52);
                        }
                    } else {
                        MyFormBase.PushFontSize(g, 11);
                        if (el + 1 == ldata.matchEnemy_.Length) {
                            g.DrawString("終節", 29, 52);
                        } else {
                            g.DrawString(MyFormBase.LT("<0>試合目", (long) (el + 1)), 29, 52);
                        }
                        MyFormBase.BackFontSize(g);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    if (MyFormBase.Jp()) {
                        g.DrawString("得点", 139, y, 1);
                        g.DrawString("失点", 170, y, 1);
                        g.DrawString("差", 205, y, 1);
                    } else {
                        int fw = 7;
                        MyFormBase.PushFontSize(g, fw);
                        g.DrawString("得点", 129, y + (12 - fw) / 2 + 2, 1);
                        g.DrawString("失点", 170, y + (12 - fw) / 2 + 2, 1);
                        g.DrawString("差", 205, y + (12 - fw) / 2 + 2, 1);
                        MyFormBase.BackFontSize(g);
                    }
                } else if (page_ == 2) {
                    g.SetColor(SC_WINDOW_BLACK);
                    if (MyFormBase.Jp()) {
                        g.DrawString("得点者", 68, y);
                        g.DrawString("ﾁｰﾑ名", 127, y);
                        g.DrawString("得点", 190, y);
                    } else {
                        int fw = 9;
                        MyFormBase.PushFontSize(g, fw);
                        g.DrawString("得点者", 70, y + (12 - fw) / 2 + 1);
                        g.DrawString("ﾁｰﾑ名", 117, y + (12 - fw) / 2 + 1);
                        g.DrawString("得点", 180, y + (12 - fw) / 2 + 1);
                        MyFormBase.BackFontSize(g);
                    }
                }
                int subx = 0;
                // The rows are clipped to the table area, so a partly scrolled list cannot draw
                // over the footer. The matching PopClip comes after both page loops.
                g.ClipRect(20, 68, 201, 141, true);
                if (page_ == 0 || page_ == 1) {
                    // Up to seven rows (index 0 to 6), 23 pixels apart, are drawn from
                    // scrollValue_. Each row's league_dispOlder_ entry is a key for GetLeagueData,
                    // whose result has the team index at [8] and the figures printed below at [0]
                    // to [6].
                    for (int i = scrollValue_; i < udat_.league_dispOlder_.Length; ++i) {
                        int index = i - scrollValue_;
                        if (index > 6) {
                            break;
                        }
                        int[] leaguedata = udat_.GetLeagueData(udat_.league_dispOlder_[i][0]);
                        data.TeamData team = apdat_.tData_[leaguedata[8]];
                        x = 20;
                        y = TYPE_EDITFORMATION_PRINT + index * 23;
                        g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                        g.DrawRect(x, y, 200, 23);
                        // The row for the team with id_ 0 gets a filled highlight and its own text
                        // colour.
                        if (team.id_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7, 255, 158));
                            g.FillRect(x + 2, y + 3, 197, 18);
                        }
                        g.SetColor(Graphics.GetColorOfRGB(ANSTR_DISPWIN_H, ANSTR_DISPWIN_H, ANSTR_DISPWIN_H));
                        subx = 23 - 4;
                        // Before any match has been played (el 0), every row shows the same sprite
                        // in place of a rank. Otherwise the rank is the absolute index i + 1, so
                        // scrolling keeps ranks correct, and the top row uses a different number
                        // image set.
                        if (el == 0) {
                            apdat_.DrawSeb(g, x + subx - 8, y + 7, apdat_.resCom_.seb[TYPE_TEAM_INFO], apdat_.resCom_.img[TYPE_YEAR_BEST_ELEVEN], 15);
                        } else if (i == 0) {
                            apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long) (i + 1), x + subx, y + 7, 0, 4);
                        } else {
                            apdat_.DrawNumImage(g, TYPE_TEAM_INFO, (long) (i + 1), x + subx, y + 7, 0, 4);
                        }
                        if (MyFormBase.Jp()) {
                            g.DrawString("位", x + subx + 2, y + 6);
                        } else {
                            int fh = 6;
                            MyFormBase.PushFontSize(g, fh);
                            g.DrawString("位", x + subx + 2, (y + 6 + (12 - fh) + 1) - 2);
                            MyFormBase.BackFontSize(g);
                        }
                        subx += 20;
                        if (team.id_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_TRADE_SCOUTLVUP, TYPE_TENANT_VAC, 255));
                        } else {
                            g.SetColor(SC_WINDOW_BLACK);
                        }
                        if (MyFormBase.Jp()) {
                            g.DrawString(team.name2_, x + subx, y + 6);
                        } else {
                            MyFormBase.PushFontSize(g, 11);
                            g.DrawString(team.name2_, x + subx + 1, y + 6);
                            MyFormBase.BackFontSize(g);
                        }
                        subx += TYPE_TICKET_PRICE;
                        g.SetColor(SC_WINDOW_BLACK);
                        if (page_ == 0) {
                            apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long) leaguedata[0], x + 133, y + 7, 0, 2);
                            if (team.id_ == 0) {
                                g.SetColor(Graphics.GetColorOfRGB(TYPE_TRADE_SCOUTLVUP, TYPE_TENANT_VAC, 255));
                            } else {
                                g.SetColor(SC_WINDOW_BLACK);
                            }
                            // Page 0 prints leaguedata[0] as a number, then [1], [2] and [3]
                            // joined by dashes and right-aligned. Page 1 prints [4], [5] and [6]
                            // in three right-aligned columns.
                            g.DrawString(leaguedata[1] + "-" + leaguedata[2] + "-" + leaguedata[3], x + 196, y + 6, 4);
                        } else {
                            g.DrawString(string.Empty + leaguedata[4], x + 135, y + 6, 4);
                            g.DrawString(string.Empty + leaguedata[5], x + MOVETOBUS_END, y + 6, 4);
                            g.DrawString(string.Empty + leaguedata[6], x + 195, y + 6, 4);
                        }
                    }
                } else if (page_ == 2) {
                    // On this page, ary1 holds name strings and ary2 holds int arrays in the same
                    // order, with the score at [0] and the team index at [1]. This is a different
                    // content from the JInteger list of the category screen.
                    for (int i = scrollValue_; i < ary1.Size(); ++i) {
                        int index = i - scrollValue_;
                        if (index > 6) {
                            break;
                        }
                        string pname = (string) ary1.ElementAt(i);
                        int[] pdata = (int[]) ary2.ElementAt(i);
                        data.TeamData team = apdat_.tData_[pdata[1]];
                        x = 20;
                        y = TYPE_EDITFORMATION_PRINT + index * 23;
                        g.SetColor(Graphics.GetColorOfRGB(199, 223, 148));
                        g.DrawRect(x, y, 200, 23);
                        if (team.id_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7, 255, 158));
                            g.FillRect(x + 2, y + 3, 197, 18);
                        }
                        g.SetColor(SC_WINDOW_BLACK);
                        subx = 23 + 1;
                        if (i == 0) {
                            apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long) (i + 1), TYPE_FAN_FANACT, y + 7, 0, 4);
                        } else {
                            apdat_.DrawNumImage(g, TYPE_TEAM_INFO, (long) (i + 1), TYPE_FAN_FANACT, y + 7, 0, 4);
                        }
                        g.SetColor(Graphics.GetColorOfRGB(ANSTR_DISPWIN_H, ANSTR_DISPWIN_H, ANSTR_DISPWIN_H));
                        if (MyFormBase.Jp()) {
                            g.DrawString("位", x + 20 + 1, y + 6);
                        } else {
                            int fh = 6;
                            MyFormBase.PushFontSize(g, fh);
                            g.DrawString("位", x + 20 + 1, (y + 6 + (12 - fh) + 1) - 2);
                            MyFormBase.BackFontSize(g);
                        }
                        if (team.id_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_REPORT, TYPE_TRAINING_TOP, 31));
                        } else {
                            g.SetColor(Graphics.GetColorOfRGB(ANIME_Y, ANIME_Y, ANIME_Y));
                        }
                        if (MyFormBase.Jp()) {
                            g.DrawString(pname, x + TYPE_TRAINING_TOP, y + 6);
                        } else {
                            MyFormBase.PushFontSize(g, 11);
                            g.DrawString(pname, x + TYPE_TRAINING_TOP, y + 6);
                            MyFormBase.BackFontSize(g);
                        }
                        subx += TYPE_TICKET_PRICE;
                        if (team.id_ == 0) {
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_REPORT, TYPE_TRAINING_TOP, 31));
                        } else {
                            g.SetColor(Graphics.GetColorOfRGB(ANIME_Y, ANIME_Y, ANIME_Y));
                        }
                        if (MyFormBase.Jp()) {
                            g.DrawString(team.name2_, x + TYPE_EVENT_GETMONEY, y + 6);
                        } else {
                            MyFormBase.PushFontSize(g, 10);
                            g.DrawString(team.name2_, x + TYPE_EVENT_GETMONEY, y + 6 + 1);
                            MyFormBase.BackFontSize(g);
                        }
                        g.SetColor(SC_WINDOW_BLUE);
                        g.DrawString(MyFormBase.LT("<0>点", (long) pdata[0]), x + 195, y + 6, 4);
                    }
                }
                g.PopClip();
                y = 215;
                // When value1_ is 0, the footer shows the next opponent. A null result from
                // GetNextBattleLeagueIndex means there is none left, and then a centred closing
                // label is shown. Otherwise nexti[0] indexes matchEnemy_.
                if (value1_ == 0) {
                    int[] nexti = udat_.GetNextBattleLeagueIndex(udat_.league_setu_);
                    if (nexti != null) {
                        apdat_.DrawSeb(g, 24, 226, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
                        g.SetColor(Graphics.GetColorOfRGB(TYPE_ITEMDROP, TYPE_TRAINING_COMBI_ALL_FROMINFO, 234));
                        g.DrawString("次の対戦チーム", 34, y);
                        g.SetColor(SC_WINDOW_BLACK);
                        data.TeamData team = apdat_.tData_[ldata.matchEnemy_[nexti[0]]];
                        g.DrawString(team.name2_, 176, y, 2);
                    } else {
                        apdat_.DrawSeb(g, TYPE_GET_INJURY, 226, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
                        apdat_.DrawSeb(g, 147, 226, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 0);
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString("終節", 120, y, 2);
                    }
                } else {
                    // When value1_ is not 0, a single forward button is shown, highlighted while
                    // select_ is 0.
                    if (select_ == 0) {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(100, y - 2, 40, 16);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("次へ", 120, y, 2);
                    apdat_.resCom_.seb[63].Draw(g, 96, y + 7, apdat_.resCom_.img, -1);
                }
                // x is 20 and y2 is 63 on every path of this branch, so the scrollbar sits at 227,
                // 66. Its range is the standings count or the scorer count, depending on the page,
                // with 6 visible.
                if (page_ == 0 || page_ == 1) {
                    apdat_.DrawVerticalScroll2(g, x + 207, y2 + 3, 3, ANIME_Y, scrollValue_, udat_.league_dispOlder_.Length - 1, 6);
                } else {
                    apdat_.DrawVerticalScroll2(g, x + 207, y2 + 3, 3, ANIME_Y, scrollValue_, ary1.Size() - 1, 6);
                }
                GameView.AddTouch(2, TouchOption.Create(2));
            } else {
                // Any other type_ is drawn by _draw2, so each screen type must be handled in
                // exactly one of the two methods.
                _draw2(g);
            }
        }
    }
}
