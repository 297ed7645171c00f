/*
 * Draws one frame of the sub form for the regional activity screens and the sponsor top menu,
 * picking the panel from `type_` and falling through to `_draw2_2` for every other type. The
 * activity panels form a sequence: a grid of activities with per-cell costs and touch areas, a
 * detail page with a paged title and a run button, an animated result with pages 0 to 2, a reward
 * hand-over, and a fan-count milestone. Each panel reads shared form state (`select_`, `page_`,
 * `frame_`, `value1_`, `value2_`, `ary1`, `fanActData_`, `historyData_`) and the `udat_`/`apdat_`
 * objects, and draws nothing else. The animated panels pace themselves by comparing `frame_` with
 * the threshold arrays `FANACT_ANIME`, `FANACT_GFAN_ANIME`, `FANBONUS_ANIME` and `FANNUM_ANIME`,
 * whose last entries decide when the bottom cursor appears. Touch regions are registered through
 * `GameView.AddTouch` during drawing, so this pass also sets the input hit areas.
 */
using System.Linq;
using bririlin.unity;
using bririlin.unity.graph;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using main;
using surface;
using game;
using data;
using GameView = surface.GameView;

namespace form
{
    /// <summary>
    /// サブフォーム
    /// </summary>
    public partial class SubForm : MyFormBase, JRunnable
    {
        /// <summary>
        /// Renders the panel for the current `type_` onto `g`. Shapes drawn later cover earlier
        /// ones, so each block first draws its window and boxes, then the content, then any
        /// highlight and cursor sprites.
        /// </summary>
        private void _draw2_1(Graphics g)
        {
            // The four coordinates all start at 0 and are reassigned before each use; `tmpDraw_*`
            // holds per-item positions derived from the `draw_*` base of a block.
            int draw_x = 0,draw_y,tmpDraw_x,tmpDraw_y;
            draw_y = tmpDraw_x = tmpDraw_y = draw_x;
            // The current font is read once, only to measure digit strings so cost and coin
            // numbers can be laid out around their width.
            Font font = g.GetFont();
            if (type_ == TYPE_FAN_FANACT)
            {
                //地域促進活動
                apdat_.DrawWindow(g, 228, DEF_WSIZE_H4, 0, LT("地域の活動"));

                // The box below the window frames the name strip and the icon grid drawn next.
                apdat_.DrawBox(g, 15, TYPE_SPONSOR_EF3, 224, 166);

                // The header describes the selected activity, so `select_` must be a valid index
                // into `ary1`, whose entries are all cast to `FanActData` here and in the loop
                // below.
                FanActData fanActData = (FanActData)ary1.ElementAt(select_);

                // The returned id is compared with the grid index `i` further down, so it is used
                // as a position in `ary1`; that cell gets the "実施中" (in progress) badge.
                int FanActId = udat_.GetJoinFanActId();

                draw_x = 11; draw_y = 176 + 13;

                // The target information is drawn below the name strip, in list mode (`false`)
                // with no extra offset; the detail page calls the same method with `true` and a
                // half-height shift.
                Draw_fanActTargetInfo(g, draw_x, draw_y, fanActData, false, 0);

                // A bordered name strip, 186 by 17 with a 1 px inner fill, is placed just above
                // the grid box.
                draw_x = 26; draw_y = 176 - 3;

                g.SetColor(Graphics.GetColorOfRGB(191, 203, 239));
                g.DrawRect(draw_x, draw_y, 185f, 16f);

                g.SetColor(Graphics.GetColorOfRGB(243, 245, 255));
                g.FillRect(draw_x + 1, draw_y + 1, 184f, 15f);

                // A locked activity (`state_ == 0`) shows neither name nor cost here; its "？？？？"
                // placeholder is drawn after the grid.
                if (fanActData.state_ != 0)
                {
                    g.SetColor(SC_WINDOW_BLACK);
                    // When the activity has a cost (`type_ != 0`), the name moves left to x 92 so
                    // it stays clear of the cost box drawn from x 157. Otherwise it sits at 119.
                    if (fanActData.type_ != 0)
                    {
                        g.DrawString(fanActData.name_, 92f, draw_y + 3, 2);
                    }
                    else
                    {
                        g.DrawString(fanActData.name_, 119f, draw_y + 3, 2);
                    }

                    if (fanActData.type_ != 0)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(153, 166, 230));
                        g.DrawRect(157f, 174f, 53f, 14f);

                        // The cost frame is 53 px wide from x 157, so its centre is about x 184.
                        // The icon and number are centred there from their combined width.
                        int cost = FanActData.GetCost(fanActData);

                        // `valueWidth` is 16 px for the icon plus the text width of the digits
                        // scaled by 8/6 in integer arithmetic. For example, a text width of 18
                        // gives 16 + 144/6 = 40.
                        int valueWidth = 16 + font.StringWidth("" + cost) * 8 / 6;

                        int colorType = TYPE_MATCHNEXT;

                        // If `udat_`'s research-point check for this cost type and amount fails,
                        // the number is drawn with the alternative style 91 instead of
                        // `TYPE_MATCHNEXT`.
                        if (!udat_.ChResearchPoint(fanActData.costType_, cost))
                        {
                            colorType = 91;
                        }

                        // Centres the group on x 184. With `valueWidth` 40, the icon starts at 164
                        // and the number is placed at 164 + 40 = 204, at the right end of the
                        // group.
                        draw_x = 184 - valueWidth / 2;
                        draw_y = 175;

                        // The icon frame is taken from `RESEARCHP_ICON` indexed by the activity's
                        // `costType_`, so the icon matches the currency checked above.
                        apdat_.DrawSeb(g, draw_x, draw_y - 2, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[fanActData.costType_]);

                        apdat_.DrawNumImage(g, colorType, cost, draw_x + valueWidth, draw_y + 2, 0, 4);
                    }
                }

                // The grid is four cells wide. Cell `i` sits in column `i % 4` and row `i / 4`,
                // with steps of `TYPE_SPONSOR_MAIN_TOP` and `TYPE_TRAINING_COMBI_ALL`; for
                // example, `i` = 5 is column 1, row 1.
                draw_x = 26; draw_y = TYPE_SUPERVISOR_YEAREND;

                for (int i = 0; i < ary1.Size(); i++)
                {
                    tmpDraw_x = draw_x + i % 4 * TYPE_SPONSOR_MAIN_TOP;
                    tmpDraw_y = draw_y + i / 4 * TYPE_TRAINING_COMBI_ALL;

                    FanActData fanActData_1 = (FanActData)ary1.ElementAt(i);

                    // The animated colour frame is drawn before the cell contents so the icon
                    // stays on top of it, and it pulses with `frame_`.
                    if (select_ == i)
                    {
                        udat_.Draw_colorRect(g, tmpDraw_x - 3, tmpDraw_y - 3, frame_, TYPE_SPONSOR, 60);
                    }

                    // Every cell, locked or not, gets a touch rectangle 10 px beyond the highlight
                    // corner. The id ORs the cell index into a fixed flag, so for any small `i`
                    // the index sits in the low bits.
                    GameView.AddTouch(g, 29, tmpDraw_x - 3 - 10, tmpDraw_y - 3 - 10, TYPE_TRADE_EF, TYPE_TICKET_PRICE, 131072 | i);

                    if (fanActData_1.state_ != 0)
                    {
                        Draw_fanActBack(g, fanActData_1.icon_, tmpDraw_x, tmpDraw_y);

                        // A rank sprite is added only for cells with a cost type; `rank_` picks
                        // its frame.
                        if (fanActData_1.type_ != 0)//コイン
                        {
                            apdat_.DrawSeb(g, tmpDraw_x + 8, tmpDraw_y + TYPE_TRAINING_T, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], fanActData_1.rank_);
                        }

                        // The new mark receives `frame_`, so it animates with the form's frame
                        // counter.
                        if (fanActData_1.IsNew())
                        {
                            Draw_newMark(g, tmpDraw_x + 8, tmpDraw_y + 7, frame_);
                        }

                    }
                    else
                    {
                        g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_QUESTMATCH_VICTORY, 143, 153));
                        g.DrawRect(tmpDraw_x, tmpDraw_y, 39f, 54f);

                        Draw_gradationBack(g, tmpDraw_x + 1, tmpDraw_x + 40 - 2
                            , tmpDraw_y + 1, tmpDraw_y + TYPE_TRAINING_COMBI_DIC - 2, TYPE_USER_SEND, 212, 248, 157, 221, 250);

                        apdat_.DrawSeb(g, tmpDraw_x + 20 - 10, tmpDraw_y + 27 - 10
                            , apdat_.resCom_.seb[132]
                            , apdat_.resCom_.img[222], 0);
                    }


                    // The in-progress badge is a 53 by 17 filled label drawn over the top of the
                    // cell, 7 px to its left.
                    if (i == FanActId)
                    {
                        int markX = tmpDraw_x - 7;
                        int markY = tmpDraw_y + 3;

                        g.SetColor(Graphics.GetColorOfRGB(0, TYPE_TRAINING_P, 201));
                        g.DrawRect(markX, markY, 53f, 17f);

                        g.SetColor(Graphics.GetColorOfRGB(31, TYPE_INFO_ITEMALL, 247));
                        g.FillRect(markX + 1, markY + 1, 52f, 16f);

                        g.SetColor(SC_WINDOW_WHITE);

                        // Outside Japanese mode the label text is drawn at font size 9 and 1 px
                        // lower. `BackFontSize` must follow `PushFontSize` so later text keeps its
                        // size.
                        if (Jp())
                        {
                            g.DrawString("実施中", markX + 27, markY + 3, 2);
                        }
                        else
                        {
                            PushFontSize(g, 9);
                            g.DrawString("実施中", markX + 27, markY + 4, 2);
                            BackFontSize(g);
                        }
                    }

                    // The selection sprite goes after the badge so it stays visible when the
                    // selected cell is also the active one.
                    if (i == select_)
                    {
                        apdat_.resCom_.seb[63]
                        .Draw(g, tmpDraw_x - 8, tmpDraw_y + 0 + 29
                            , apdat_.resCom_.img, -1
                        );
                    }
                }


                draw_x = 26; draw_y = 173;

                // For a locked selection, the placeholder fills the name strip. A speech balloon
                // appears only once `value1_` reaches 30.
                if (fanActData.state_ == 0)
                {
                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString("？？？？", 119f, draw_y + 3, 2);

                    if (value1_ >= 30)
                    {
                        // From `value2_` 10 on, the balloon gains an exclamation mark and bobs
                        // vertically. The parabola result is negated so the offset moves it upward
                        // from y 183.
                        if (value2_ >= 10)
                        {
                            int val = -(int)GameUtil.GetParabolaValue(4f, 6, value1_ - TYPE_WORLDMAP);

                            DrawFukidashi(g, "ちょっと待って!", 63, 183 + val);
                        }
                        else
                        {
                            DrawFukidashi(g, "ちょっと待って", 63, 183);
                        }
                    }
                }
            }
            else if (type_ == 40)//地域促進活動書き込み
            {
                // The title shows the page as one-based against the entry count; for example,
                // `page_` 0 with three entries reads "1/3".
                string title = LT("地域の活動") + " " + (page_ + 1) + "/" + ary1.Size();

                // `draw_height2` makes the window 14 px taller. Most y positions below subtract
                // half of it (7) so the content moves up while the bottom button moves down by 7.
                int draw_height2 = 14;

                apdat_.DrawWindow(g, 228, 176 + draw_height2, 0, title);

                apdat_.DrawBox(g, 12, TYPE_TRAINING_T - draw_height2 / 2, 227, TYPE_TRAINING_T - draw_height2 / 2 + TYPE_FADE_IN);

                apdat_.DrawBox(g, 12, 136 - draw_height2 / 2, 227, 136 - draw_height2 / 2 + TYPE_EDITFORMATION_PRINT + draw_height2);

                // This page shows `fanActData_` rather than an `ary1` element, so that field must
                // be set before this type is drawn.
                FanActData fanActData = fanActData_;

                // The title-bar arrows appear only while the second option is selected and there
                // is more than one entry to page through.
                if (select_ == 1 && ary1.Size() > 1)
                {
                    Draw_titleBarArrow(g, 228, 176 + draw_height2);
                }

                draw_x = 16; draw_y = TYPE_TENANT_VAC - draw_height2 / 2;

                g.DrawImage(apdat_.resEvent_.img[8], draw_x, draw_y);

                // The cost box mirrors the list view: icon and number centred in a 53 px frame,
                // here around `draw_x` + 27, using the same width formula and the same
                // research-point check for the number style.
                if (fanActData.type_ != 0)
                {
                    draw_x = 24; draw_y = TYPE_TRADE_EF - draw_height2 / 2;

                    g.SetColor(Graphics.GetColorOfRGB(153, 166, 230));
                    g.DrawRect(draw_x, draw_y, 53f, 14f);

                    g.SetColor(Graphics.GetColorOfRGB(243, 245, 255));
                    g.FillRect(draw_x + 1, draw_y + 1, 52f, 13f);

                    int cost = FanActData.GetCost(fanActData);

                    int valueWidth = 16 + font.StringWidth("" + cost) * 8 / 6;

                    int colorType = TYPE_MATCHNEXT;

                    if (!udat_.ChResearchPoint(fanActData.costType_, cost))
                    {
                        colorType = 91;
                    }

                    tmpDraw_x = draw_x + 27 - valueWidth / 2;
                    tmpDraw_y = draw_y + 1;

                    apdat_.DrawSeb(g, tmpDraw_x, tmpDraw_y - 2, apdat_.resCom_.seb[TYPE_NEWGAME2], apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[fanActData.costType_]);

                    apdat_.DrawNumImage(g, colorType, cost, tmpDraw_x + valueWidth, tmpDraw_y + 2, 0, 4);
                }

                tmpDraw_x = 31; tmpDraw_y = TYPE_FADE_IN - draw_height2 / 2;

                Draw_fanActBack(g, fanActData.icon_, tmpDraw_x, tmpDraw_y);

                // The rank sprite and new mark repeat the grid cell's decorations on the large
                // icon, with slightly different offsets.
                if (fanActData.type_ != 0)//コイン
                {
                    apdat_.DrawSeb(g
                        , tmpDraw_x + 8, tmpDraw_y + TYPE_TRAINING_P
                        , apdat_.resCom_.seb[TYPE_ITEMDROP]
                        , apdat_.resCom_.img[TYPE_TENANT_LVUP], fanActData.rank_);
                }

                if (fanActData.IsNew())
                {
                    Draw_newMark(g, tmpDraw_x + 9, tmpDraw_y + 5, frame_);
                }

                // The description panel is a 134 by 75 outline whose top 18 px are filled as a
                // header band for the activity name.
                draw_x = TYPE_FADE_OUT2; draw_y = TYPE_TRADE_SCOUTLVUP - draw_height2 / 2;

                g.SetColor(Graphics.GetColorOfRGB(177, 190, 167));
                g.DrawRect(draw_x, draw_y, 134f, 75f);

                g.SetColor(Graphics.GetColorOfRGB(190, 255, 133));
                g.FillRect(draw_x + 1, draw_y + 1, 133f, 18f);

                g.SetColor(Graphics.GetColorOfRGB(90, TYPE_TRAINING_TOP, 31));
                g.DrawString(fanActData.name_, draw_x + TYPE_TRADE_SCOUTLVUP, draw_y + 4, 2);

                g.SetColor(SC_WINDOW_BLACK);

                // The body text comes from `textLay_` and is laid out inside a 124 by 47 area
                // below the header band.
                TextLayout.Draw(g, textLay_.GetText(), 96f, draw_y + (float)24, 124f, 47f, SC_WINDOW_BLACK, 5, 0);

                // The target information is drawn in detail mode and shifted by half of
                // `draw_height2`.
                Draw_fanActTargetInfo(g, 9, 154 - draw_height2 / 2, fanActData, true, draw_height2 / 2);

                // The bottom message is highlighted when the second option (`select_ == 1`) is
                // active.
                Draw_btmMsg(g, "いざ実行", 194 + draw_height2 / 2, select_ == 1, select_ == 1);


                // Only one extra touch region exists at a time. With `select_ == 0`, id 131073
                // covers a strip 40 px wider than `width`, starting 15 px left of its centred
                // position. With `select_ == 1`, id 131072 covers an area next to the target
                // information.
                if (select_ == 0)
                {
                    int width = TYPE_TRAINING_COMBI_ALL_FROMINFO;

                    GameView.AddTouch(g, 29, TYPE_REVIEW - width / 2 - 15, 194 + draw_height2 / 2, width + 40, TYPE_SPONSOR2, 131073);
                }
                else if (select_ == 1)
                {
                    draw_x = 9; draw_y = 154 - draw_height2 / 2;

                    int width = TYPE_SPONSOR2;
                    int height = TYPE_QUESTMATCH_LIST_NEW;

                    GameView.AddTouch(g, 29, draw_x + width + 2 - 5, draw_y - 20, height - 2 + 20, TYPE_TRAINING_COMBI_DIC_FROMINFO, 131072);
                }
            }
            else if (type_ == TYPE_FAN_FANACT_EF3)
            {
                //地域促進活動
                apdat_.DrawWindow(g, 228, 176, 0, LT("地域の活動"));

                apdat_.DrawBox(g, 12, 136, 227, 205);

                FanActData fanActData = fanActData_;

                // Counts entries in `udat_.dungeonObjList_` whose element 1 is 1 and element 8 is
                // 0. The result picks the balloon text and the multiplier shown on page 1.
                int followParams = 0;

                int[] dungeonObj;

                for (int i = 0; i < udat_.dungeonObjList_.Size(); i++)
                {
                    dungeonObj = (int[])udat_.dungeonObjList_.ElementAt(i);

                    if (dungeonObj[1] == 1 && dungeonObj[8] == 0)
                    {
                        followParams += 1;
                    }
                }

                draw_x = 30; draw_y = TYPE_TRADE_CHECK;

                g.DrawImage(apdat_.resEvent_.img[10], draw_x, draw_y);

                draw_x = TYPE_TRAINING_INIT; draw_y = TYPE_QUESTMATCH_LIST_NEW;

                g.DrawImage(apdat_.resEvent_.img[8], draw_x, draw_y);

                draw_x = TYPE_WORLDMAP; draw_y = TYPE_TENANT_INITBUILD;

                Draw_fanActBack(g, fanActData.icon_, draw_x, draw_y);

                // Exactly six entries of `ary1` are read as `PlayerData`, so the list must hold at
                // least six here. Entries 0 to 2 form the first row, stepping 17 px from
                // `TYPE_FAN_FANACT_EF3`, and entries 3 to 5 the second, starting from
                // `MOVETOBUS_END`.
                for (int i = 0; i < 6; i++)
                {
                    PlayerData playerData = (PlayerData)ary1.ElementAt(i);

                    tmpDraw_x = TYPE_FAN_FANACT_EF3 + 17 * i;

                    if (i / 3 == 1)
                    {
                        tmpDraw_x = MOVETOBUS_END + 17 * (i - 3);
                    }

                    tmpDraw_y = 142;

                    // The player display is configured on `udat_` right before each
                    // `DrawDispPlayer` call. The last argument, 1 + `i`/3, is 1 for the first
                    // three players and 2 for the rest.
                    udat_.SetDispPlayerData(0, udat_.selectUniform_, playerData.GetFaceImg(), 0, 1 + i / 3);

                    udat_.DrawDispPlayer(g, tmpDraw_x, tmpDraw_y);
                }

                // On page 1, once `frame_` passes `FANACT_ANIME[1]`, a balloon appears. It reads
                // "大成功!" when at least three entries were counted, otherwise "完了".
                if (page_ == 1)
                {
                    if (frame_ >= FANACT_ANIME[1])
                    {
                        string tmpStr = "完了";

                        if (followParams >= 3)
                        {
                            tmpStr = "大成功!";
                        }

                        DrawFukidashi(g, tmpStr, TYPE_REVIEW, TYPE_TENANT_VAC);
                    }
                }
                else if (page_ == 2)
                {
                    // On page 2 a fan counter panel is drawn: a 110 by 50 frame with an 18 px
                    // header holding an icon and the count, and a gauge strip below.
                    draw_x = TYPE_TRADE_CHECK; draw_y = TYPE_TICKET_PRICE;

                    g.SetColor(Graphics.GetColorOfRGB(TYPE_CHANGE_GAMEFORM, TYPE_CHANGE_GAMEFORM, TYPE_CHANGE_GAMEFORM));
                    g.DrawRect(draw_x, draw_y, 110f, 50f);

                    g.SetColor(Graphics.GetColorOfRGB(183, 201, DEF_WSIZE_H1));
                    g.DrawRect(draw_x + 1, draw_y + 1, 108f, 16f);

                    g.SetColor(Graphics.GetColorOfRGB(TYPE_GET_INJURY, TYPE_EVENT_GETMONEY, TYPE_EVENT_QUESTMATCH_VICTORY));
                    g.FillRect(draw_x + 2, draw_y + 2, 107f, 15f);

                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
                    g.DrawImage(apdat_.resCom_.img[252], draw_x + 5, draw_y + 6);

                    // The number drawn is not a colour despite its variable name. `RateConvert`
                    // moves it from the current fan value to that value plus `meterParam[1][6]`
                    // between `FANACT_GFAN_ANIME[2]` and `[3]`; the same increment is shown in the
                    // page 2 message.
                    int fanAppeal = FanActData.GetFanEva(0);

                    int fanAppealWeight = FanActData.GetFanDispParam(fanAppeal, 0);

                    int fanAppealColor = GameUtil.RateConvert(frame_, FANACT_GFAN_ANIME[2], FANACT_GFAN_ANIME[3]
                       , fanAppealWeight, fanAppealWeight + meterParam[1][6]
                       , true);

                    apdat_.Draw_count4(g, draw_x + TYPE_YEAR_SUPERVISOR, draw_y + 5, fanAppealColor, TYPE_MATCHNEXT, 4);

                    //ゲージ

                    g.ClipRect(draw_x + 1, draw_y + 18, 109f, 32f, true);

                    for (int i = 0; i < 3; i++)
                    {
                        tmpDraw_x = draw_x - 10 + i * 60;

                        tmpDraw_y = draw_y + 18;

                        g.DrawImage(apdat_.resCom_.img[242], tmpDraw_x, tmpDraw_y);
                    }

                    g.PopClip();

                    g.SetColor(Graphics.GetColorOfRGB(179, 182, 181));
                    g.DrawLine(draw_x + 1, draw_y + 18, draw_x + TYPE_EVENT_REPRESENTAION_PLAYER, draw_y + 18);

                    // `graphIndex` switches between 0 and 1 every 8 frames once
                    // `FANACT_GFAN_ANIME[2]` is reached; an offset of 10 gives 10 % 16 / 8 = 1.
                    // Each of the six sprites uses frame `i`*2 + `graphIndex`, a two-frame loop
                    // per figure.
                    int graphIndex = 0;

                    if (frame_ >= FANACT_GFAN_ANIME[2])
                    {
                        graphIndex = (frame_ - FANACT_GFAN_ANIME[2]) % 16 / 8;
                    }

                    for (int i = 0; i < 6; i++)
                    {
                        // The six figures are spread evenly by rescaling `i` from 0..5 onto x
                        // `TYPE_TENANT_LVUP`..161.
                        tmpDraw_x = GameUtil.RateConvert(i, 0, 5, TYPE_TENANT_LVUP, 161);

                        tmpDraw_y = Type_MailContent;

                        apdat_.DrawSeb(g, tmpDraw_x, tmpDraw_y, apdat_.resCom_.seb[ANSTR_DISPWIN_H], apdat_.resCom_.img[243], i * 2 + graphIndex);
                    }

                    // The "+N" popup is drawn for 60 frames from `FANACT_GFAN_ANIME[0]`. It rises
                    // on a negated parabola, and once the elapsed frames reach the distance to
                    // `FANACT_GFAN_ANIME[1]` it is held at -8.
                    if (frame_ >= FANACT_GFAN_ANIME[0] && frame_ < FANACT_GFAN_ANIME[0] + 60)
                    {
                        int tmpFrame = frame_ - FANACT_GFAN_ANIME[0];
                        int tmpFrame2 = FANACT_GFAN_ANIME[1] - FANACT_GFAN_ANIME[0];

                        int val = -(int)GameUtil.GetParabolaValue(8f, tmpFrame2 * 2, tmpFrame);

                        if (tmpFrame >= tmpFrame2)
                        {
                            val = -8;
                        }

                        tmpDraw_x = draw_x + TYPE_YEAR_SUPERVISOR - 9;
                        tmpDraw_y = draw_y + 5 - 5;

                        apdat_.Draw_plusValue(g, tmpDraw_x, tmpDraw_y + val, meterParam[1][6], TYPE_MATCHNEXT, 4);
                    }
                }


                if (page_ == 0)
                {
                    g.SetColor(SC_WINDOW_BLACK);
                    // Page 0 names the activity, then reveals "活動完了！" (activity complete) from the
                    // top by growing the clip height from 0 to 12 as `frame_` goes from 10 to 30.
                    g.DrawString(LT("<0> の", fanActData.name_), 120f, 163f, 2);

                    draw_x = 0; draw_y = 186;

                    int remainWidth = GameUtil.RateConvert(frame_, 10, 30, 0, 12);

                    g.ClipRect(draw_x, draw_y, 240f, remainWidth, true);

                    g.SetColor(Graphics.GetColorOfRGB(0, TYPE_NEWGAME_CREATE, 255));

                    g.DrawString("活動完了！", 120f, draw_y, 2);

                    g.PopClip();
                }
                else if (page_ == 1)
                {
                    // Page 1 shows the target picture, the category name from `FAN_CATEGORY_NAME`
                    // indexed by `targetIndex_`, and a three-cell table of widths
                    // `TYPE_SPONSOR_EF3`, `TYPE_WORLDMAP_LEAGUESELECT` and
                    // `TYPE_FAN_BONUS_FANNUM`.
                    draw_x = 35; draw_y = 155;

                    Draw_fanActTargetClip(g, draw_x + TYPE_TRAINING_COMBI_ALL_FROMINFO, draw_y + 21, fanActData.actImg_);

                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString(FanActData.FAN_CATEGORY_NAME[fanActData.targetIndex_], draw_x + TYPE_TRADE_SCOUTLVUP, draw_y + 3);


                    draw_x = 25; draw_y = 173;

                    int width = FW_W;
                    int width2 = TYPE_SPONSOR_EF3;
                    int width3 = TYPE_WORLDMAP_LEAGUESELECT;
                    int width4 = TYPE_FAN_BONUS_FANNUM;

                    // The table is built from layered outlines: a dark border, light inner lines,
                    // and paired dark and light dividers 1 px apart at each cell edge, with the
                    // middle cell filled pale.
                    g.SetColor(Graphics.GetColorOfRGB(255, 208, 180));
                    g.FillRect(draw_x, draw_y, width, 25f);

                    g.SetColor(Graphics.GetColorOfRGB(201, 143, TYPE_ANNOUNCE_NETBATTLE));
                    g.DrawRect(draw_x + 1, draw_y + 1, width - 3, 22f);

                    g.DrawRect(draw_x + 1, draw_y + 2, width2 - 1, 21f);
                    g.DrawRect(draw_x + (width2 + 1), draw_y + 2, width3 - 1, 21f);
                    g.DrawRect(draw_x + (width2 + width3 + 1), draw_y + 2, width4 - 2, 21f);

                    g.SetColor(Graphics.GetColorOfRGB(255, 244, 243));
                    g.DrawRect(draw_x + 1, draw_y + 1, width - 4, 21f);

                    g.SetColor(Graphics.GetColorOfRGB(255, 244, 243));
                    g.DrawLine(draw_x + width2, draw_y + 2, draw_x + width2, draw_y + 2 + 21 - 1);
                    g.DrawLine(draw_x + (width2 + width3), draw_y + 2, draw_x + (width2 + width3), draw_y + 2 + 21 - 1);

                    g.SetColor(Graphics.GetColorOfRGB(201, 143, TYPE_ANNOUNCE_NETBATTLE));
                    g.DrawLine(draw_x + (width2 + 1), draw_y + 3, draw_x + (width2 + 1), draw_y + 2 + 21 - 1);
                    g.DrawLine(draw_x + (width2 + width3 + 1), draw_y + 3, draw_x + (width2 + width3 + 1), draw_y + 2 + 21 - 1);

                    g.SetColor(Graphics.GetColorOfRGB(255, 208, 180));
                    g.DrawRect(draw_x + width2 + 2, draw_y + 3, width3 - 2 - 1, 18f);

                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 223));
                    g.FillRect(draw_x + width2 + 2 + 1, draw_y + 3 + 1, width3 - 2 - 2, 17f);



                    draw_y = 175;

                    g.SetColor(SC_WINDOW_BLUE);

                    // The "興味" (interest) label is left-anchored at x 38 in Japanese mode.
                    // Otherwise it is drawn at font size 10 and anchored at x 50 with mode 2.
                    if (Jp())
                    {
                        g.DrawString("興味", 38f, 181f);
                    }
                    else
                    {
                        PushFontSize(g, 10);

                        g.DrawString("興味", 50f, 182f, 2);

                        BackFontSize(g);
                    }

                    // The meter values come from `GetMeterParam(0)`. Element 1 is the bar level,
                    // element 3 picks the rank sprite, and element 9 the value passed to
                    // `Draw_upParam`.
                    int[] meterParams = GetMeterParam(0);

                    draw_x = TYPE_TEAM_INFO; draw_y = 181;

                    g.SetColor(Graphics.GetColorOfRGB(160, 160, 160));
                    g.DrawRect(draw_x, draw_y, 70f, 9f);

                    // When element 3 equals 6, the bar level is forced to the top of its input
                    // range `TYPE_WORLDMAP`, so the green fill gets the top of the output range.
                    // Otherwise element 1 is rescaled.
                    int lv = meterParams[3] == 6 ? TYPE_WORLDMAP : meterParams[1];

                    int colorWidth = GameUtil.RateConvert(lv, 0, TYPE_WORLDMAP, 0, TYPE_EDITFORMATION_PRINT);

                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    g.FillRect(draw_x + 1, draw_y + 1, 69f, 8f);

                    g.SetColor(Graphics.GetColorOfRGB(0, 254, 0));
                    g.FillRect(draw_x + 1, draw_y + 1, colorWidth, 8f);


                    apdat_.DrawSeb(g, draw_x + TYPE_TEAM_INFO, draw_y + 11, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], meterParams[3]);


                    draw_y = 181;

                    int tmpStrNumSum = 0;
                    int tmpMaxNum = 0;
                    // `actDelta` is the length of the jump animation between the first two
                    // `FANACT_ANIME` thresholds.
                    int actDelta = FANACT_ANIME[1] - FANACT_ANIME[0];

                    // The loop runs once. Progress is `frame_` minus `FANACT_ANIME[0]`, clamped to
                    // `actDelta`; a negative value skips the drawing, so nothing appears before
                    // the animation starts.
                    for (int i = 0; i < 1; i++)
                    {
                        draw_x = 8 * 26;
                        draw_y = draw_y + 16 * i;

                        tmpStrNumSum = 0;

                        tmpMaxNum = frame_ - FANACT_ANIME[0] - tmpStrNumSum;

                        if (tmpMaxNum < 0)
                        {
                            continue;
                        }

                        tmpMaxNum = AppData.ClampMax(tmpMaxNum, actDelta);

                        // The jump state is set from the clamped progress before `Draw_upParam`,
                        // whose y position adds `WIN_CHA[1]`.
                        SetWinCharaJamp(tmpMaxNum, 0, -6, actDelta);

                        int graph = meterParams[9];

                        Draw_upParam(g, TYPE_MATCHNEXT, draw_x, draw_y + WIN_CHA[1], graph);

                        // After the jump finishes and at least one entry was counted, a multiplier
                        // image and the count are drawn centred on x 196. The image moves 7 px
                        // further left outside Japanese mode.
                        if (tmpMaxNum >= actDelta && followParams > 0)
                        {
                            int valueX = 196;
                            int valueY = 164;

                            int numWidth = TYPE_FAN_FANACT + font.StringWidth("" + followParams) * 8 / 6;

                            if (Jp())
                            {
                                g.DrawImage(apdat_.resCom_.img[257], valueX - numWidth / 2, valueY);
                            }
                            else
                            {
                                g.DrawImage(apdat_.resCom_.img[257], valueX - numWidth / 2 - 7, valueY);
                            }

                            apdat_.Draw_multiValue(g, valueX + numWidth / 2, valueY + 2, followParams, TYPE_MATCHNEXT, 4);
                        }

                    }
                }
                else if (page_ == 2)
                {
                    g.SetColor(SC_WINDOW_BLACK);

                    // `DrawString2` handles the inline colour tag, so only the fan increment
                    // `meterParam[1][6]` shows in blue.
                    g.DrawString2(LT("ファンが<co=0064FF><0></co>人増えた!", meterParam[1][6]), 120f, 175f, 2);
                }

                // The bottom cursor waits until the page's animation ends: 35 frames on page 0, or
                // the last entry of `FANACT_ANIME` or `FANACT_GFAN_ANIME`. It gets the frames
                // elapsed since then so it can animate from zero.
                int lastFrame = 35;

                if (page_ == 1)
                {
                    lastFrame = FANACT_ANIME[FANACT_ANIME.Length - 1];
                }
                else if (page_ == 2)
                {
                    lastFrame = FANACT_GFAN_ANIME[FANACT_GFAN_ANIME.Length - 1];
                }

                if (frame_ >= lastFrame)
                {
                    Draw_btmCursor(g, FW_RIGHT_X, 207, frame_ - lastFrame);
                }

                // Registers a touch through the overload that takes only an id and a
                // `TouchOption`, after all drawing for this panel.
                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_FAN_GET_FANBONUS)
            {
                //地域促進活動
                apdat_.DrawWindow(g, 228, 176, 0, LT("地域の活動"));

                apdat_.DrawBox(g, 12, 136, 227, 205);

                // `value1_` is used as the fan category index, both for the name table and for the
                // sprite frame `type`*2 + n, and `value2_` indexes `apdat_.itemData_` for the
                // reward item.
                int type = value1_;

                ItemData itemData = apdat_.itemData_[value2_];

                draw_x = 30; draw_y = TYPE_TRADE_CHECK;

                g.DrawImage(apdat_.resEvent_.img[10], draw_x, draw_y);

                draw_x = TYPE_TRAINING_INIT; draw_y = TYPE_QUESTMATCH_LIST_NEW;

                g.DrawImage(apdat_.resEvent_.img[8], draw_x, draw_y);


                // The same six-player layout as the result screen is redrawn, again reading the
                // first six `ary1` entries as `PlayerData`.
                for (int i = 0; i < 6; i++)
                {
                    PlayerData playerData = (PlayerData)ary1.ElementAt(i);

                    tmpDraw_x = TYPE_FAN_FANACT_EF3 + 17 * i;

                    if (i / 3 == 1)
                    {
                        tmpDraw_x = MOVETOBUS_END + 17 * (i - 3);
                    }

                    tmpDraw_y = 142;

                    udat_.SetDispPlayerData(0, udat_.selectUniform_, playerData.GetFaceImg(), 0, 1 + i / 3);

                    udat_.DrawDispPlayer(g, tmpDraw_x, tmpDraw_y);
                }

                tmpDraw_x = TYPE_EVENT_GETEXP_ALL; tmpDraw_y = TYPE_CH_CONNANNOUNCE;

                // The box sprite shows frame 0 until `FANBONUS_ANIME[0]`, then frame 1.
                int tmpFrame = 0;

                if (frame_ >= FANBONUS_ANIME[0])
                {
                    tmpFrame = 1;
                }

                apdat_.DrawSeb(g, tmpDraw_x, tmpDraw_y, apdat_.resCom2_.seb[8], apdat_.resCom2_.img[TYPE_TRAINING_P], tmpFrame);

                // Between `FANBONUS_ANIME[0]` and `[2]`, the reward icon rises by an eased offset
                // toward 22 px above its base, then stops being drawn.
                if (frame_ >= FANBONUS_ANIME[0] && frame_ < FANBONUS_ANIME[2])
                {
                    tmpDraw_x = TYPE_YEAR_WORLDMVP; tmpDraw_y = TYPE_WORLDMAP_LEAGUESELECT;

                    int val = -Graph.Easing(0, 22, 6, frame_ - FANBONUS_ANIME[0], TYPE_WORLDMAP);

                    Draw_icon(g, tmpDraw_x, tmpDraw_y + val, 3, itemData.id_);
                }

                tmpDraw_x = 130; tmpDraw_y = TYPE_CH_CONNANNOUNCE;

                // The fan sprite uses frame 1 from `FANBONUS_ANIME[0]` until `[1]`, frame 0 until
                // `[3]`, then alternates every 8 frames. The rule for `[3]` comes last and
                // overrides the others.
                tmpFrame = 0;

                if (frame_ >= FANBONUS_ANIME[0] && frame_ < FANBONUS_ANIME[1])
                {
                    tmpFrame = 1;
                }

                if (frame_ >= FANBONUS_ANIME[3])
                {
                    tmpFrame = (frame_ - FANBONUS_ANIME[3]) % 16 / 8;
                }

                apdat_.DrawSeb(g, tmpDraw_x, tmpDraw_y, apdat_.resCom_.seb[ANSTR_DISPWIN_H], apdat_.resCom_.img[243], type * 2 + tmpFrame);


                if (frame_ >= FANBONUS_ANIME[3])
                {
                    string tmpStr = "どうぞ";

                    DrawFukidashi(g, tmpStr, Type_MailContent, TYPE_INCOME);
                }

                // Japanese mode uses two centred lines: the category source, then the item line
                // and "いただきました。" revealed together by a clip whose height grows from 0 to
                // `TYPE_MATCHEND` between `FANBONUS_ANIME[2]` and `[3]`.
                if (Jp())
                {
                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString(LT("<0>たちから", FanActData.FAN_CATEGORY_NAME2[type]), 120f, 158f, 2);

                    draw_x = 0; draw_y = 173;

                    int remainWidth = GameUtil.RateConvert(frame_, FANBONUS_ANIME[2], FANBONUS_ANIME[3], 0, TYPE_MATCHEND);

                    g.ClipRect(draw_x, draw_y, 240f, remainWidth, true);

                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString2(LT("「<co=0064FF><0></co>」を", itemData.name_), 120f, 176f, 2);

                    g.DrawString("いただきました。", 120f, 194f, 2);

                    g.PopClip();
                }
                else
                {
                    // Other modes build the source line by concatenating a fixed string with the
                    // localised category name, and reveal only the item line with the same growing
                    // clip, placed lower.
                    string tmpStr1, tmpStr2;

                    tmpStr1 = "在活动中  " + LT(FanActData.FAN_CATEGORY_NAME2[type]) + " 贡献给球队:";
                    tmpStr2 = LT("「<co=0064FF><0></co>」を", itemData.name_);

                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString(tmpStr1, 120f, 166f, 2);

                    draw_x = 0; draw_y = 185 - 7;

                    int remainWidth = GameUtil.RateConvert(frame_, FANBONUS_ANIME[2], FANBONUS_ANIME[3], 0, TYPE_MATCHEND);

                    g.ClipRect(draw_x, draw_y, 240f, remainWidth, true);

                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString2(tmpStr2, 120f, 186f, 2);

                    g.PopClip();
                }

                // The bottom cursor appears after the final `FANBONUS_ANIME` threshold. Effects
                // are drawn after the text so they appear on top.
                int lastFrame = FANBONUS_ANIME[FANBONUS_ANIME.Length - 1];

                if (frame_ >= lastFrame)
                {
                    Draw_btmCursor(g, FW_RIGHT_X, 207, frame_ - lastFrame);
                }

                DrawEffect(g);

                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_FAN_BONUS_FANNUM)
            {
                //地域促進活動
                apdat_.DrawWindow(g, 222, 170, 0, "イベント");

                apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);

                HistoryData historyData = historyData_;

                draw_x = 30; draw_y = TYPE_TRADE_SCOUTLVUP;

                g.DrawImage(apdat_.resEvent_.img[10], draw_x, draw_y);

                draw_x = TYPE_SUPERVISOR_DATA; draw_y = TYPE_QUESTMATCH_LIST_NEW;

                g.SetColor(Graphics.GetColorOfRGB(248, FW_RIGHT_X, FW_RIGHT_X));
                g.DrawRect(draw_x, draw_y, 121f, 19f);

                g.SetColor(Graphics.GetColorOfRGB(250, 255, DEF_WSIZE_H4));
                g.FillRect(draw_x + 1, draw_y + 1, 120f, 18f);

                draw_y = TYPE_TENANT_VAC;

                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("ﾌｧﾝ", draw_x + 11, draw_y + 2);

                // The fan total eases from 0 to `termModeValue_` over the span between
                // `FANNUM_ANIME[0]` and `[1]`, and is shown comma-separated.
                long weight = historyData.termModeValue_;

                long tmpNum = Graph.Easing(0L, weight, FANNUM_ANIME[1] - FANNUM_ANIME[0], frame_ - FANNUM_ANIME[0], 50);

                g.SetColor(SC_WINDOW_BLACK);

                g.DrawString(LT("<0>人", AppData.CommaSeparate(tmpNum)), draw_x + TYPE_ANNOUNCE_NETBATTLE_GETCOIN - 10, draw_y + 2, 4);



                // After the last `FANNUM_ANIME` threshold, the coin reward row appears. Its width
                // is 17 px for the icon, the digit width scaled by 8/6, 6 px spacing and a 29 px
                // trailing image, and the row is centred on `TYPE_REVIEW`.
                if (frame_ >= FANNUM_ANIME[FANNUM_ANIME.Length - 1])
                {
                    int tmpStr = 17 + font.StringWidth("" + historyData.addCoinNum_) * 8 / 6 + 6 + 29;

                    draw_x = TYPE_REVIEW - tmpStr / 2 - 1;
                    draw_y = TYPE_LUCKYTARGET;

                    int tmpDraw_x2 = draw_x;
                    int tmpDraw_y2 = draw_y;

                    if (Jp())
                    {
                        apdat_.DrawSeb(g, tmpDraw_x2, tmpDraw_y2, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7], 0);

                        tmpDraw_x2 = draw_x + 17;
                        apdat_.DrawNumImage(g, TYPE_MATCHNEXT, historyData.addCoinNum_, tmpDraw_x2, tmpDraw_y2 + 1, 0, 1);

                        tmpDraw_x2 = draw_x + tmpStr - 29;
                        g.DrawImage(apdat_.resCom2_.img[10], tmpDraw_x2 - 1, tmpDraw_y2);


                        // For 12 frames after the row appears, a sparkle sprite plays frames 0 to
                        // 3, three frames each; `ani` 7 gives 7 / 3 = 2.
                        int ani = frame_ - FANNUM_ANIME[FANNUM_ANIME.Length - 1];

                        if (ani >= 0 && ani < 12)
                        {
                            int seIndex = ani % 12 / 3;

                            apdat_.DrawSeb(g, TYPE_REVIEW, tmpDraw_y2 + 5, apdat_.resCom2_.seb[5], apdat_.resCom2_.img[8], seIndex);
                        }
                    }
                    else
                    {
                        int tmpWidth = 22;


                        apdat_.DrawSeb(g, tmpDraw_x2 + tmpWidth, tmpDraw_y2, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7], 0);

                        tmpDraw_x2 = draw_x + 17 + tmpWidth;
                        apdat_.DrawNumImage(g, TYPE_MATCHNEXT, historyData.addCoinNum_, tmpDraw_x2, tmpDraw_y2 + 1, 0, 1);

                        int ani = frame_ - FANNUM_ANIME[FANNUM_ANIME.Length - 1];

                        if (ani >= 0 && ani < 12)
                        {
                            int seIndex = ani % 12 / 3;

                            apdat_.DrawSeb(g, TYPE_REVIEW, tmpDraw_y2 + 5, apdat_.resCom2_.seb[5], apdat_.resCom2_.img[8], seIndex);
                        }
                    }
                }

                int tmpFrame = 0;

                draw_x = TYPE_TENANT_INITBUILD; draw_y = 135;

                // Two mini characters alternate in 60-frame cycles. Character 0 moves in the
                // second half (at `frame_` % 60 = 45 it uses frame 15) and character 1 in the
                // first half. Both stay on frame 0 until `FANNUM_ANIME[5]`.
                for (int i = 0; i < 2; i++)
                {
                    tmpDraw_x = draw_x - i * 21;
                    tmpDraw_y = draw_y;

                    tmpFrame = frame_ % 60;

                    if (i == 0)
                    {
                        if (tmpFrame < 30)
                        {
                            tmpFrame = 0;
                        }
                        else
                        {
                            tmpFrame -= 30;
                        }
                    }
                    else
                    {
                        if (tmpFrame >= 30)
                        {
                            tmpFrame = 0;
                        }
                    }

                    if (frame_ < FANNUM_ANIME[5])
                    {
                        tmpFrame = 0;
                    }

                    Draw_miniChara(g, tmpDraw_x, tmpDraw_y, tmpFrame, 1, 0, i);
                }

                // The six fan sprites, spread evenly from x `TYPE_EVENT_QUESTMATCH_VICTORY` to
                // `FW_W`, stand still until `FANNUM_ANIME[5]` and then swap frames every 8 frames.
                tmpFrame = 0;

                if (frame_ >= FANNUM_ANIME[5])
                {
                    tmpFrame = (frame_ - FANNUM_ANIME[5]) % 16 / 8;
                }

                for (int i = 0; i < 6; i++)
                {
                    tmpDraw_x = GameUtil.RateConvert(i, 0, 5, TYPE_EVENT_QUESTMATCH_VICTORY, FW_W);
                    tmpDraw_y = 135;

                    apdat_.DrawSeb(g, tmpDraw_x, tmpDraw_y, apdat_.resCom_.seb[ANSTR_DISPWIN_H], apdat_.resCom_.img[243], i * 2 + tmpFrame);
                }


                g.SetColor(SC_WINDOW_BLACK);

                g.DrawString("ファンの人数が…", 120f, 163f, 2);

                draw_x = 0; draw_y = 186;

                // The milestone message is revealed top-down between `FANNUM_ANIME[4]` and `[5]`.
                // The clip grows to 12 px in Japanese mode and to 16 px otherwise.
                int remainWidth = GameUtil.RateConvert(frame_, FANNUM_ANIME[4], FANNUM_ANIME[5], 0, Jp() ? 12 : 16);

                g.ClipRect(draw_x, draw_y, 240f, remainWidth, true);

                g.SetColor(SC_WINDOW_BLACK);

                g.DrawString2(LT("<co=0064FF><0></co>人を突破しました!!", AppData.CommaSeparate(historyData.termModeValue_)), 120f, draw_y, 2);

                g.PopClip();

                DrawEffect(g);

                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_SPONSOR_TOP)
            {
                apdat_.DrawWindow(g, 186, 140, 0, LT("スポンサー"));

                apdat_.DrawBox(g, TYPE_MATCHEND, TYPE_TENANT_STRENGTH2, 203, 171);



                // Counts sponsors in `ary1` whose `state_` is 2; the second row shows this count
                // against the total number of entries.
                int size = 0;

                SponsorData sponsorData;

                for (int i = 0; i < ary1.Size(); i++)
                {
                    sponsorData = (SponsorData)ary1.ElementAt(i);

                    if (sponsorData.state_ == 2)
                    {
                        size += 1;
                    }
                }

                draw_x = TYPE_TRAINING_COMBI_DIC; draw_y = 91;

                // Two menu rows are drawn `TYPE_SPONSOR_TOP` px apart. The selected row gets a
                // filled background and white text, and each row registers a touch area whose id
                // carries its index.
                for (int i = 0; i < 2; i++)
                {
                    tmpDraw_x = draw_x;
                    tmpDraw_y = draw_y + TYPE_SPONSOR_TOP * i;

                    g.SetColor(Graphics.GetColorOfRGB(206, 213, 217));
                    g.DrawRect(tmpDraw_x, tmpDraw_y, 130f, 22f);

                    g.SetColor(Graphics.GetColorOfRGB(220, 227, 232));
                    g.DrawRect(tmpDraw_x + 1, tmpDraw_y + 1, 128f, 20f);

                    if (i == select_)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(tmpDraw_x + 2, tmpDraw_y + 2, 127f, 19f);
                    }

                    GameView.AddTouch(g, 10, tmpDraw_x + 2 - 30, tmpDraw_y + 2, 187, 19, 131072 | i);


                    apdat_.resCom2_.seb[2 + i].DrawFrame(g, tmpDraw_x + 14, tmpDraw_y + 20, apdat_.resCom2_.img);

                    string str = string.Empty;

                    if (i == 0)
                    {
                        str = "メインスポンサー";
                    }
                    else
                    {
                        str = "新スポンサー獲得";
                    }

                    if (i == select_)
                    {
                        g.SetColor(SC_WINDOW_WHITE);
                    }
                    else
                    {
                        g.SetColor(SC_WINDOW_BLACK);
                    }

                    g.DrawString(str, tmpDraw_x + 29, tmpDraw_y + 5);



                    if (i == 0)
                    {
                        int baseX = tmpDraw_x + 25; int baseY = tmpDraw_y + 24;

                        // One slot is drawn per element of `sponsorMain_`, spaced
                        // `TYPE_LEAGUESELECT_NEW` apart. A value of -1 marks an empty slot drawn
                        // with "空" (empty); any other value indexes `apdat_.sponsorData_`.
                        for (int j = 0; j < udat_.sponsorMain_.Length; j++)
                        {
                            int x1 = baseX + TYPE_LEAGUESELECT_NEW * j;
                            int y1 = baseY;

                            g.SetColor(Graphics.GetColorOfRGB(TYPE_YEAR_SUPERVISOR, TYPE_FADE_OUT2, TYPE_FADE_IN));
                            g.DrawRect(x1, y1, 18f, 18f);

                            if (udat_.sponsorMain_[j] == -1)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(TYPE_MATCH_VICTORY, TYPE_LEAGUESELECT_NEW, TYPE_MEMBER_EXPLAIN_P));
                            }
                            else
                            {
                                g.SetColor(Graphics.GetColorOfRGB(255, 255, 254));
                            }

                            g.FillRect(x1 + 1, y1 + 1, 17f, 17f);



                            if (udat_.sponsorMain_[j] == -1)
                            {
                                g.SetColor(Graphics.GetColorOfRGB(251, 253, 194));
                                g.DrawString("空", x1 + 10, y1 + 4, 2);
                            }
                            else
                            {
                                SponsorData sponsorData_1 = apdat_.sponsorData_[udat_.sponsorMain_[j]];

                                // The sponsor character is drawn larger than the slot, so it is
                                // clipped to the 17 px interior. `PopClip` restores the previous
                                // clip before the level is drawn.
                                g.ClipRect(x1 + 1, y1 + 1, 17f, 17f, true);

                                SponsorData.Draw_sponsorChara(g, sponsorData_1.charaIndex_, x1 + 10, y1 + 29);

                                g.PopClip();

                                // Level 10 shows a fixed image instead of digits; every other
                                // level is drawn as a number at the slot's lower right.
                                if (sponsorData_1.lv_ == 10)
                                {
                                    g.DrawImage(apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], x1 + 14, y1 + 12);
                                }
                                else
                                {
                                    apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, sponsorData_1.lv_, x1 + 25, y1 + 7, 0, 2);
                                }
                            }
                        }
                    }
                    else
                    {
                        g.SetColor(SC_WINDOW_BLACK);

                        // The two values are joined with a tab to fill the `<0>` and `<1>`
                        // placeholders of the "件" count string.
                        g.DrawString(LT("<0>/<1>件", size + "\t" + ary1.Size()), tmpDraw_x + TYPE_CH_CONNANNOUNCE, tmpDraw_y + 27, 4);
                    }

                    if (i == select_)
                    {
                        apdat_.resCom_.seb[63]
                            .Draw(g, tmpDraw_x - 6, tmpDraw_y + 0 - 8 + 20
                                , apdat_.resCom_.img, -1
                            );
                    }
                }

                string str2 = string.Empty;

                g.SetColor(SC_WINDOW_BLACK);

                // The hint line at the bottom follows the selection: changing main sponsors for
                // row 0, acquiring new ones for row 1.
                if (select_ == 0)
                {
                    str2 = "ﾒｲﾝｽﾎﾟﾝｻｰを変更できます";
                }
                else
                {
                    str2 = "新ｽﾎﾟﾝｻｰを獲得します";
                }

                g.DrawString(str2, 120f, 186f, 2);
            }
            else
            {
                // Any `type_` not matched above is passed on to the next drawing method in the
                // chain.
                _draw2_2(g);
            }
        }
    }
}
