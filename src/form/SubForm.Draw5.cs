/*
 * Draws one frame of the sub form for a group of world-map related screens, chosen by type_: the
 * world map itself, the league select screen, the special win-bonus list, a news-flash event, and
 * the world MVP ceremony; any other type is passed on to _draw5_1. The league select branch reads
 * the league lists (arys, arys2, ary1), user flags and the select_ and page_ cursor to draw a
 * header window, a row of opponent captains, an eight-cell league grid and a bottom information
 * box. Drawing also registers touch areas through GameView.AddTouch, so each frame rebuilds the
 * input hit areas along with the picture. Every ClipRect is paired with a PopClip and every
 * PushFontSize with a BackFontSize, and animated parts are driven by frame_.
 */
using data;
using game;
using main;
using surface;
using bririlin.unity.ui;
using bririlin.unity.surface;

namespace form
{
    using Graphics = bririlin.unity.ui.Graphics;

    using player_data = data.PlayerData;

    using team_data = data.TeamData;

    using world_map_sheet = data.WorldMapData;
    using GameView = surface.GameView;

    public partial class SubForm : MyFormBase, java.lang.JRunnable
    {
        /// <summary>描画5</summary>
        private void _draw5(Graphics g)
        {
            // Locals are declared up front and reused across branches; x, y, capx and capy act as
            // scratch coordinates that each branch overwrites before use.
            int i;
            int x;
            int y;
            int px;
            int py;
            int capx;
            int capy;
            bririlin.unity.ui.Font font;
            // Zeroing the shared coordinates means a branch that reads capy before setting it
            // starts from 0 rather than an unassigned value, which C# would reject at compile
            // time.
            x = y = capx = capy = 0;
            // The font is fetched once here and is only consulted later by the width-measuring
            // loop of the win-bonus branch.
            font = g.GetFont(null);
            // Dispatch on the current screen type; exactly one branch draws per call, and unknown
            // types fall through to _draw5_1 at the end.
            if (type_ == TYPE_WORLDMAP)
            {
                // The plain world map screen is drawn entirely by Draw_worldMap, called here with
                // false as its second argument.
                this.Draw_worldMap(g, false);
            }
            else if (type_ == TYPE_WORLDMAP_LEAGUESELECT)
            {
                // renchanFlg comes from event flag 4096; when set, the league screen gains page
                // arrows and the cursor index is remapped so that leagues 8 and 9 become
                // reachable.
                bool renchanFlg;
                int nbNowRank;
                renchanFlg = udat_.ChEventFlg(4096);
                nbNowRank = 0;
                // Counts how many league lists in arys are non-empty; for example, if three lists
                // hold entries the title placeholder <0> receives 3.
                for (i = 0; i < arys.Length; i++)
                {
                    if (arys[i].Size() > 0)
                    {
                        nbNowRank++;
                    }
                }
                apdat_.DrawWindow(g, 228, 176, 0, LT("世界ﾏｯﾌﾟ(<0>部)", nbNowRank));
                apdat_.DrawBox(g, 12, TYPE_TRADE_SCOUTLVUP, 227, ANIME_RIGHT_X);
                // joinLeagueId is compared against each grid cell's league index later, to mark
                // the league the user is currently registered in.
                int joinLeagueId;
                joinLeagueId = udat_.GetJoinMatchLeagueId();
                // Page arrows exist only when renchanFlg is set; without it the grid has a single
                // page and no arrow touch areas are registered.
                if (renchanFlg)
                {
                    int wx;
                    int wy;
                    int wwy;
                    TouchOption cs;
                    bool newFlg;
                    int t;
                    int j;
                    world_map_sheet wmd;
                    TouchOption cs1;
                    // wx and wy repeat the window size passed to DrawWindow above, so the arrows
                    // are positioned relative to the window edges; frame1 is a shared vertical
                    // offset for the arrow and its new mark.
                    wx = 228;
                    wy = 176;
                    wwy = 6;
                    int frame1 = TYPE_TENANT_DESTRUCT;
                    // Page 0 shows a right arrow whose touch value is 131072 combined with select_
                    // + 1, so tapping it moves the cursor one index forward, which lands on the
                    // second page.
                    if (page_ == 0)
                    {
                        cs = TouchOption.Create().ExtendValues(131072 | (select_ + 1));
                        cs.Margin(35, 50, TYPE_WORLDMAP, TYPE_WORLDMAP);
                        // The arrow bobs horizontally: frame_ % 16 / 8 is 0 for frames 0 to 7 and
                        // 1 for frames 8 to 15, so the x offset alternates between 0 and 3 pixels
                        // every eight frames.
                        GameView.AddTouch(g, 27, TYPE_REVIEW + wx / 2 - 16 + frame_ % 16 / 8 * 3 + wwy, TYPE_REVIEW - wy / 2 + 19 + frame1, apdat_.resCom_.seb[24], 0, 1441793, cs);
                        newFlg = false;
                        // Scans league list 8 (t = 0) and then list 9 (t = 1) for any entry
                        // flagged new; the inner break only leaves the inner loop, so the check
                        // after it is needed to stop the outer loop too.
                        for (t = 0; t < 2; t++)
                        {
                            for (j = (t != 0 ? 9 : 8), i = 0; i < arys[j].Size(); i++)
                            {
                                wmd = (world_map_sheet)arys[j].ElementAt(i);
                                if (wmd.IsNew())
                                {
                                    newFlg = true;
                                    break;
                                }
                            }
                            if (newFlg)
                            {
                                break;
                            }
                        }
                        if (newFlg)
                        {
                            // The new mark is placed 8 pixels left of and 18 pixels above the
                            // arrow position, using the same wx, wy, wwy and frame1 terms so it
                            // follows the arrow layout.
                            Draw_newMark(g, TYPE_REVIEW + wx / 2 - 16 - 8 + wwy, TYPE_REVIEW - wy / 2 + 19 - 18 + frame1, frame_);
                        }
                    }
                    else if (page_ == 1)
                    {
                        // Page 1 shows a left arrow whose touch value carries select_ - 1,
                        // stepping the cursor back onto the first page; it bobs in the opposite
                        // direction to the right arrow.
                        cs1 = TouchOption.Create().ExtendValues(131072 | (select_ - 1));
                        cs1.Margin(60, 35, TYPE_WORLDMAP, TYPE_WORLDMAP);
                        GameView.AddTouch(g, 27, TYPE_REVIEW - wx / 2 + 16 - frame_ % 16 / 8 * 3 - wwy - 3, TYPE_REVIEW - wy / 2 + 19 + frame1, apdat_.resCom_.seb[TYPE_TRADE_SCOUTLVUP], 3, 1441792, cs1);
                    }
                }
                // lvId is the league data index for the cursor. Without renchanFlg it equals
                // select_. With it, cursor 4 maps to league 8, cursors 5 to 8 map to leagues 4 to
                // 7, and 0 to 3 and 9 map to themselves; for example select_ = 6 gives lvId = 5.
                // The clamp keeps any other cursor value inside 0 to 9.
                int lvId = select_;
                if (renchanFlg)
                {
                    if (select_ == 0)
                    {
                        lvId = 0;
                    }
                    else if (select_ == 1)
                    {
                        lvId = 1;
                    }
                    else if (select_ == 2)
                    {
                        lvId = 2;
                    }
                    else if (select_ == 3)
                    {
                        lvId = 3;
                    }
                    else if (select_ == 4)
                    {
                        lvId = 8;
                    }
                    else if (select_ == 5)
                    {
                        lvId = 4;
                    }
                    else if (select_ == 6)
                    {
                        lvId = 5;
                    }
                    else if (select_ == 7)
                    {
                        lvId = 6;
                    }
                    else if (select_ == 8)
                    {
                        lvId = 7;
                    }
                    else if (select_ == 9)
                    {
                        lvId = 9;
                    }
                    lvId = AppData.Clamp(lvId, 0, 9 + 0);
                }
                y = 63;
                // リーグ情報エリア
                data.LeagueData sData;
                // sData is the league shown in the header's opponent row; it is cast from ary1,
                // which in this branch holds LeagueData entries indexed by lvId.
                sData = (data.LeagueData)ary1.ElementAt(lvId);
                {
                    // プレジデントアイコン
                    g.ClipRect(6, 49, 228, 28, true);
                    capy = TYPE_FADE_IN;
                    Draw_miniPresidentAndHisho(g, TYPE_TRADE_EF, TYPE_SPONSOR_EF3, capy, 0, 1, 1, 0);
                    int nextNum;
                    int z5;
                    bool oneLine;
                    int leftCapNum;
                    int k;
                    team_data tmsd;
                    world_map_sheet membWmd;
                    int l;
                    team_data enemyTeamData;
                    world_map_sheet mTeamD;
                    int leftCapNum1;
                    int l5;
                    java.util.Vector parentTeamdWmd;
                    world_map_sheet wmdp;
                    team_data ptd;
                    world_map_sheet wmdp1;
                    team_data ptd1;
                    world_map_sheet wmdp2;
                    team_data ptd2;
                    friend.ServerPlayerData sppData;
                    world_map_sheet wmdp3;
                    // The player's own captain is drawn first, using the currently selected
                    // uniform and the captain's face image, at the same capy baseline as the
                    // opponents.
                    capx = TYPE_NEWGAME2;
                    player_data captainData;
                    captainData = udat_.GetCaptainData();
                    udat_.SetDispPlayerData(0, udat_.selectUniform_, captainData.GetFaceImg(), 0, 1);
                    udat_.DrawDispPlayer(g, capx, capy);

                    g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_COMBI_ALL_FROMINFO], 112, 66);
                    // 勝ち上がり敵データ描画
                    if (sData.id_ != 8 && sData.id_ != 9)
                    {
                        // nextNum is the pixel step between figures and z5 the number of slots. Up
                        // to 5 opponents use an 18 pixel step and 5 slots, up to 7 use 13 and 7,
                        // up to 11 use 8 and 11 with two staggered rows. More than 11 keeps the 18
                        // and 5 defaults.
                        nextNum = 18;
                        z5 = 5;
                        oneLine = false;
                        if (sData.matchEnemy_.Length - 1 <= 5)
                        {
                            nextNum = 18;
                            z5 = 5;
                        }
                        else if (sData.matchEnemy_.Length - 1 <= 7)
                        {
                            nextNum = 18 - 5;
                            z5 = 7;
                        }
                        else if (sData.matchEnemy_.Length - 1 <= 11)
                        {
                            nextNum = 18 - 10;
                            z5 = 11;
                            oneLine = true;
                        }
                        // leftCapNum skips earlier opponents so that at most z5 of the last ones
                        // are shown. For Length 10 there are 9 opponents: step 8, z5 11,
                        // leftCapNum = max(8 - 11 + 1, 0) = 0, so indices 0 to 8 are drawn. For
                        // Length 14 the 13 opponents use step 18, leftCapNum = 12 - 5 + 1 = 8, and
                        // indices 8 to 12 fill the five slots.
                        if (oneLine)
                        {
                            leftCapNum = AppData.ClampMin((sData.matchEnemy_.Length - 2) - z5 + 1, 0);
                            // The staggered layout draws odd positions first, raised 5 pixels,
                            // then even positions at the base line, so the even-position figures
                            // are painted over the raised ones where they overlap; swapping the
                            // two loops would change which figures appear in front.
                            for (k = leftCapNum; k <= sData.matchEnemy_.Length - 2; k++)
                            {
                                if ((k - leftCapNum) % 2 != 1)
                                {
                                    continue;
                                }
                                capx = 141 + nextNum * (k - leftCapNum);
                                // tData_ is indexed by the team id stored in matchEnemy_; its
                                // world map entry decides whether the team has been discovered.
                                tmsd = apdat_.tData_[sData.matchEnemy_[k]];
                                membWmd = world_map_sheet.GetWorldMapDataFromTeamData(tmsd);
                                // Discovered teams show the member face at index 1 of
                                // memberFaceId_ with the team body image; undiscovered ones, or
                                // teams with no world map entry, show frame 1 of the placeholder
                                // sprite seb[132] instead.
                                if (membWmd != null && membWmd.IsDiscover())
                                {
                                    udat_.SetDispPlayerData(0, tmsd.bodyImg_, tmsd.memberFaceId_[1], 0, 2);
                                    udat_.DrawDispPlayer(g, capx, capy - 5);
                                }
                                else
                                {
                                    apdat_.DrawSeb(g, capx - 10, capy - 5 - 19, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                }
                            }
                            for (l = leftCapNum; l <= sData.matchEnemy_.Length - 2; l++)
                            {
                                if ((l - leftCapNum) % 2 == 1)
                                {
                                    continue;
                                }
                                capx = 141 + nextNum * (l - leftCapNum);
                                enemyTeamData = apdat_.tData_[sData.matchEnemy_[l]];
                                mTeamD = world_map_sheet.GetWorldMapDataFromTeamData(enemyTeamData);
                                if (mTeamD != null && mTeamD.IsDiscover())
                                {
                                    udat_.SetDispPlayerData(0, enemyTeamData.bodyImg_, enemyTeamData.memberFaceId_[1], 0, 2);
                                    udat_.DrawDispPlayer(g, capx, capy);
                                }
                                else
                                {
                                    apdat_.DrawSeb(g, capx - 10, capy - 11 - 8, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                }
                            }
                        }
                        else
                        {
                            // Without staggering, each opponent from leftCapNum1 on gets its own
                            // slot at the base line, one step apart.
                            leftCapNum1 = AppData.ClampMin((sData.matchEnemy_.Length - 2) - z5 + 1, 0);
                            for (l5 = leftCapNum1; l5 <= sData.matchEnemy_.Length - 2; l5++)
                            {
                                capx = 141 + nextNum * (l5 - leftCapNum1);
                                enemyTeamData = apdat_.tData_[sData.matchEnemy_[l5]];
                                mTeamD = world_map_sheet.GetWorldMapDataFromTeamData(enemyTeamData);
                                if (mTeamD != null && mTeamD.IsDiscover())
                                {
                                    udat_.SetDispPlayerData(0, enemyTeamData.bodyImg_, enemyTeamData.memberFaceId_[1], 0, 2);
                                    udat_.DrawDispPlayer(g, capx, capy);
                                }
                                else
                                {
                                    apdat_.DrawSeb(g, capx - 10, capy - 11 - 8, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Leagues 8 and 9 read a vector of world map entries from arys2; here
                        // every element counts, so the loops run up to Size() - 1 inclusive, and
                        // the same step and slot rules are applied to Size().
                        parentTeamdWmd = (java.util.Vector)arys2[sData.id_];
                        int nextNum1 = 18;
                        int z = 5;
                        bool oneLine1 = false;
                        if (parentTeamdWmd.Size() <= 5)
                        {
                            nextNum1 = 18;
                            z = 5;
                        }
                        else if (parentTeamdWmd.Size() <= 7)
                        {
                            nextNum1 = 18 - 5;
                            z = 7;
                        }
                        else if (parentTeamdWmd.Size() <= 11)
                        {
                            nextNum1 = 18 - 10;
                            z = 11;
                            oneLine1 = true;
                        }
                        if (oneLine1)
                        {
                            leftCapNum = AppData.ClampMin((parentTeamdWmd.Size() - 1) - z + 1, 0);
                            for (k = leftCapNum; k <= parentTeamdWmd.Size() - 1; k++)
                            {
                                if ((k - leftCapNum) % 2 != 1)
                                {
                                    continue;
                                }
                                capx = 141 + nextNum1 * (k - leftCapNum);
                                wmdp = (world_map_sheet)parentTeamdWmd.ElementAt(k);
                                ptd = apdat_.tData_[wmdp.team_];
                                // netBattleState_ 1 shows the placeholder; state 2 shows the
                                // team's server captain face with the team uniform, or the
                                // placeholder when no captain data comes back; any other state
                                // draws nothing and leaves the slot empty.
                                if (wmdp.netBattleState_ == 1)
                                {
                                    apdat_.DrawSeb(g, capx - 10, capy - 5 - 19, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                }
                                else if (wmdp.netBattleState_ == 2)
                                {
                                    sppData = ptd.GetServerPlayerCaptainData();
                                    if (sppData == null)
                                    {
                                        apdat_.DrawSeb(g, capx - 10, capy - 5 - 19, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                    }
                                    else
                                    {
                                        udat_.SetDispPlayerData(0, ptd.uniform_, sppData.faceImg_, 0, 2);
                                        udat_.DrawDispPlayer(g, capx, capy - 5);
                                    }
                                }
                            }
                            for (l = leftCapNum; l <= parentTeamdWmd.Size() - 1; l++)
                            {
                                if ((l - leftCapNum) % 2 == 1)
                                {
                                    continue;
                                }
                                capx = 141 + nextNum1 * (l - leftCapNum);
                                wmdp1 = (world_map_sheet)parentTeamdWmd.ElementAt(l);
                                ptd1 = apdat_.tData_[wmdp1.team_];
                                if (wmdp1.netBattleState_ == 1)
                                {
                                    apdat_.DrawSeb(g, capx - 10, capy - 11 - 8, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                }
                                else if (wmdp1.netBattleState_ == 2)
                                {
                                    sppData = ptd1.GetServerPlayerCaptainData();
                                    if (sppData == null)
                                    {
                                        apdat_.DrawSeb(g, capx - 10, capy - 11 - 8, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                    }
                                    else
                                    {
                                        udat_.SetDispPlayerData(0, ptd1.uniform_, sppData.faceImg_, 0, 2);
                                        udat_.DrawDispPlayer(g, capx, capy);
                                    }
                                }
                            }
                        }
                        else
                        {
                            leftCapNum1 = AppData.ClampMin((sData.matchEnemy_.Length - 2) - z + 1, 0);
                            for (l = leftCapNum1; l <= parentTeamdWmd.Size() - 1; l++)
                            {
                                // Same single-row layout as the ordinary-league branch, with each
                                // entry's netBattleState_ deciding between the placeholder, the
                                // server captain, or nothing.
                                capx = 141 + nextNum1 * (l - leftCapNum1);
                                wmdp2 = (world_map_sheet)parentTeamdWmd.ElementAt(l);
                                ptd2 = apdat_.tData_[wmdp2.team_];
                                if (wmdp2.netBattleState_ == 1)
                                {
                                    apdat_.DrawSeb(g, capx - 10, capy - 11 - 8, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                }
                                else if (wmdp2.netBattleState_ == 2)
                                {
                                    sppData = ptd2.GetServerPlayerCaptainData();
                                    if (sppData == null)
                                    {
                                        apdat_.DrawSeb(g, capx - 10, capy - 11 - 8, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 1);
                                    }
                                    else
                                    {
                                        udat_.SetDispPlayerData(0, ptd2.uniform_, sppData.faceImg_, 0, 2);
                                        udat_.DrawDispPlayer(g, capx, capy);
                                    }
                                }
                            }
                        }
                    }
                    // Closes the header clip opened before the president icon; the grid below
                    // draws unclipped apart from its own per-cell clip.
                    g.PopClip();
                    // Grid origin: the first cell starts at x 24; rows and columns are then offset
                    // by TYPE_SPONSOR_MAIN_TOP per step.
                    x = 25 - 1;
                    y = TYPE_FADE_IN;
                    // リーグ一覧
                    int idx;
                    int rch;
                    int s;
                    int numX;
                    int nff;
                    int leagueRank;
                    int dx;
                    int dd;
                    // Eight cells in four columns and two rows. For each slot idx, s is the league
                    // data index drawn in the cell and rch is the cursor index the cell
                    // represents, used for highlighting and as its touch value.
                    for (idx = 0; idx < 8; idx++)
                    {
                        // Without renchanFlg, slot, league and cursor index are all equal, so the
                        // grid shows leagues 0 to 7.
                        rch = idx;
                        s = idx;
                        if (renchanFlg)
                        {
                            // Page 0 shows leagues 0 to 7 in order but skips cursor 4 (league 8):
                            // slots 0 to 3 map to cursors 0 to 3 and slots 4 to 7 to cursors 5 to
                            // 8, matching the lvId mapping above, for example slot 4 gives cursor
                            // 5 and league 4.
                            if (page_ == 0)
                            {
                                if (idx >= 4)
                                {
                                    rch = idx + 1;
                                }
                                else
                                {
                                    rch = idx;
                                }
                            }
                            else if (page_ == 1)
                            {
                                // Page 1 drops leagues 0 and 4 and shows 1, 2, 3, 8, 5, 6, 7, 9.
                                // Slots 0 to 3 map to cursors 1 to 4 and slots 4 to 7 to cursors 6
                                // to 9, so slot 3 shows league 8 under cursor 4, agreeing with the
                                // lvId mapping.
                                if (idx == 0)
                                {
                                    s = 1;
                                }
                                else if (idx == 1)
                                {
                                    s = 2;
                                }
                                else if (idx == 2)
                                {
                                    s = 3;
                                }
                                else if (idx == 3)
                                {
                                    s = 8;
                                }
                                else if (idx == 4)
                                {
                                    s = 5;
                                }
                                else if (idx == 5)
                                {
                                    s = 6;
                                }
                                else if (idx == 6)
                                {
                                    s = 7;
                                }
                                else if (idx == 7)
                                {
                                    s = 9;
                                }

                                if (idx >= 4)
                                {
                                    rch = idx + 2;
                                }
                                else
                                {
                                    rch = idx + 1;
                                }
                            }
                        }
                        // When GameDefines.ISForShenHe is set, leagues 8 and 9 are skipped
                        // entirely, so their cells get neither drawing nor a touch area.
                        if (GameDefines.ISForShenHe && (s == 9 || s == 8))
                        {
                            continue;
                        }
                        // Column is idx % 4 and row idx / 4; for example slot 6 lands in column 2
                        // of the second row.
                        capx = x + idx % 4 * TYPE_SPONSOR_MAIN_TOP;
                        capy = y + idx / 4 * TYPE_SPONSOR_MAIN_TOP;
                        sData = (data.LeagueData)ary1.ElementAt(s);
                        int leagueMask;
                        // leagueMask 2 marks a league whose list is empty and is drawn as
                        // undiscovered; 1 marks one with entries and unlocks the progress bar,
                        // counts and badges below.
                        leagueMask = 2;
                        if (arys[s].Size() > 0)
                        {
                            leagueMask = 1;
                        }
                        // Each cell is three nested rectangles (outer frame, inner frame, fill) in
                        // a colour set chosen by league: one for league 8, one for league 9 and
                        // one shared by all others.
                        if (s == 8)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(255, 244, 183));
                        }
                        else if (s == 9)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(255, 189, 195));
                        }
                        else
                        {
                            g.SetColor(Graphics.GetColorOfRGB(174, 238, 255));
                        }
                        g.DrawRect(capx, capy, 43, 43);
                        if (s == 8)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(255, 252, 236));
                        }
                        else if (s == 9)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(255, 236, 238));
                        }
                        else
                        {
                            g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W4, 250, 255));
                        }
                        g.DrawRect(capx + 1, capy + 1, 41, 41);
                        if (s == 8)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(255, 222, TYPE_YEAR_STUDIO));
                        }
                        else if (s == 9)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(255, TYPE_CHANGE_GAMEFORM_FROMWORLDMAP, TYPE_MIGRATION));
                        }
                        else
                        {
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_TRAINING_INIT, 219, 255));
                        }
                        g.FillRect(capx + 2, capy + 2, 40, 40);

                        // リーグ記章
                        dx = capx - 4;
                        dd = capy - 4;
                        // The cell whose cursor index equals select_ gets four nested highlight
                        // rectangles starting 4 pixels outside the cell.
                        if (rch == select_)
                        {
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_FAN_GET_FANBONUS, 241, 22));
                            g.DrawRect(dx, dd, 51, 51);
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_NEWGAME2, 255, TYPE_TRADE_SCOUTLVUP));
                            g.DrawRect(dx + 1, dd + 1, 49, 49);
                            g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_W7, 255, 202));
                            g.DrawRect(dx + 2, dd + 2, 47, 47);
                            g.SetColor(Graphics.GetColorOfRGB(TYPE_FAN_GET_FANBONUS, 241, 22));
                            g.DrawRect(dx + 3, dd + 3, 45, 45);
                        }
                        // これ入れないと記章のタッチ性が優先されてリーグ切り替えできない
                        GameView.AddTouch(g, 29, dx, dd, TYPE_TRAINING_T, TYPE_TRAINING_T, 131072 | rch, TouchOption.Create().Margin(5, 5, 5, 5));
                        data.MapchipWMap wmtad;
                        // Undiscovered leagues show the question-mark map chip and discovered ones
                        // the grass chip, both taken from the world map chip resources.
                        if (leagueMask == 2)
                        {
                            wmtad = data.MapchipWMap.mapchipWMapData_question;
                        }
                        else
                        {
                            wmtad = data.MapchipWMap.mapchipWMapData_grass;
                        }
                        // Clipping to the 40 by 40 cell interior keeps the map chip sprite from
                        // spilling over the cell frame.
                        g.ClipRect(capx + 2, capy + 2, 40, 40, true);
                        apdat_.DrawSeb(g, capx + 2, capy + 20, apdat_.resMapChipWMap_.seb[wmtad.seb_], apdat_.resMapChipWMap_.img[wmtad.img_], 0);
                        g.PopClip();
                        if (leagueMask != 2)
                        {
                            // Ordinary leagues draw a progress bar: GetLeagueArchiveValue is
                            // mapped by RateConvert from the range 0 to TYPE_WORLDMAP onto 0 to 30
                            // pixels, so a value halfway through that range fills about 15 pixels.
                            // The rank emblem frame comes from GetRankId.
                            if (s < 8)
                            {
                                nff = world_map_sheet.GetLeagueArchiveValue(s);
                                leagueRank = world_map_sheet.GetRankId(s);
                                g.SetColor(Graphics.GetColorOfRGB(22, TYPE_INFO_ITEMALL, TYPE_YEAR_BEST_ELEVEN));
                                g.FillRect(capx + 6, capy + 3, 32, 2);
                                g.FillRect(capx + 7, capy + 2, 30, 4);
                                numX = GameUtil.RateConvert(nff, 0, TYPE_WORLDMAP, 0, 30, true);
                                g.SetColor(Graphics.GetColorOfRGB(5, 218, TYPE_FADE_IN2));
                                g.FillRect(capx + 7, capy + 3, numX, 2);

                                apdat_.DrawSeb(g, capx + 23, capy + 21, apdat_.resCom_.seb[TYPE_ITEMDROP], apdat_.resCom_.img[TYPE_TENANT_LVUP], leagueRank);
                                if (leagueMask == 0)
                                {
                                    apdat_.resCom2_.seb[2].DrawFrame(g, capx + 17, capy + TYPE_LEAGUEINFO, apdat_.resCom2_.img, 0, -1);
                                    apdat_.resCom2_.seb[7].DrawFrame(g, capx + 28, capy + TYPE_LEAGUESELECT_NEW, apdat_.resCom2_.img, 0, -1);
                                }
                            }
                            else
                            {
                                // Leagues 8 and 9 show a picture instead of a bar: image 282 for
                                // league 8 and 283 for league 9, nudged 1 pixel left or 3 pixels
                                // right in the non-Japanese layout.
                                if (Jp())
                                {
                                    int rx;
                                    rx = s == 8 ? 282 : 283;

                                    // ﾁｬﾚﾝｼﾞ,公式戦
                                    g.DrawImage(apdat_.resCom_.img[rx], capx + 8, capy + 2 + 3);
                                }
                                else
                                {
                                    if (s == 8)
                                    {
                                        int rx;
                                        rx = 282;
                                        g.DrawImage(apdat_.resCom_.img[rx], capx + 8 - 1, capy + 2 + 3);
                                    }
                                    else
                                    {
                                        // ｷｬﾝﾍﾟｰﾝﾐｯｼｮﾝリーグ絵のみ位置ちがう
                                        int rx;
                                        rx = 283;
                                        g.DrawImage(apdat_.resCom_.img[rx], capx + 8 + 3, capy + 2 + 3);
                                    }
                                }
                            }
                            // 残り付き人数
                            numX = sData.matchEnemy_.Length - 1;
                            if (sData.id_ == 8 || sData.id_ == 9)
                            {
                                numX = arys2[sData.id_].Size();
                            }
                            if (numX > 0)
                            {
                                apdat_.DrawNumImage(g, TYPE_TEAM_INFO, numX, capx + 18, capy + 35, 0, 4);
                                g.DrawImage(apdat_.resCom2_.img[11], capx + 19, capy + 35);
                            }
                            // ニュー
                            bool isNewObj;
                            isNewObj = false;
                            // nff is reused here as a loop index; its earlier archive value is no
                            // longer needed. The scan stops at the first entry flagged new.
                            for (nff = 0; nff < arys[s].Size(); nff++)
                            {
                                wmdp3 = (world_map_sheet)arys[s].ElementAt(nff);
                                if (wmdp3.IsNew())
                                {
                                    isNewObj = true;
                                    break;
                                }
                            }
                            if (isNewObj)
                            {
                                Draw_newMark(g, capx + 11, capy + 22, frame_);
                            }
                            // 参加中,エントリー中
                            if (s == joinLeagueId)
                            {
                                dx = capx - 5;
                                dd = capy + 13;
                                g.SetColor(Graphics.GetColorOfRGB(0, TYPE_TRAINING_P, 201));
                                g.DrawRect(dx, dd, 53, 17);
                                g.SetColor(Graphics.GetColorOfRGB(31, TYPE_INFO_ITEMALL, 247));
                                g.FillRect(dx + 1, dd + 1, 52, 16);
                                g.SetColor(SC_WINDOW_WHITE);
                                if (Jp())
                                {
                                    g.DrawString(LT("登録中"), dx + 27, dd + 3, 0x02 | 0x00);
                                }
                                else
                                {
                                    PushFontSize(g, 8);
                                    g.DrawString(LT("登録中"), dx + 27, dd + 3 + 2, 0x02 | 0x00);
                                    BackFontSize(g);
                                }
                            }
                        }
                    }
                }
                // Repeats the page 0 new-entry scan of leagues 8 and 9 and draws the mark again
                // after the grid, so the mark ends up on top of anything the grid painted in that
                // area.
                if (renchanFlg)
                {
                    int wwfx;
                    int wwfy;
                    int wwy1;
                    int frame2;
                    bool newFlg1;
                    int t1;
                    int j1;
                    world_map_sheet wmd1;
                    wwfx = 228;
                    wwfy = 176;
                    wwy1 = 6;
                    frame2 = TYPE_TENANT_DESTRUCT;
                    if (page_ == 0)
                    {
                        newFlg1 = false;
                        for (t1 = 0; t1 < 2; t1++)
                        {
                            for (j1 = (t1 != 0 ? 9 : 8), i = 0; i < arys[j1].Size(); i++)
                            {
                                wmd1 = (world_map_sheet)arys[j1].ElementAt(i);
                                if (wmd1.IsNew())
                                {
                                    newFlg1 = true;
                                    break;
                                }
                            }
                            if (newFlg1)
                            {
                                break;
                            }
                        }
                        if (newFlg1)
                        {
                            Draw_newMark(g, TYPE_REVIEW + wwfx / 2 - 16 - 8 + wwy1, TYPE_REVIEW - wwfy / 2 + 19 - 18 + frame2, frame_);
                        }
                    }
                }
                data.LeagueData sData1;
                // sData was overwritten by the grid loop with the last drawn cell's league, so the
                // cursor league is read again from ary1 for the bottom box.
                sData1 = (data.LeagueData)ary1.ElementAt(lvId);
                {
                    // 下部ログ
                    px = 12;
                    py = 153 + 27;
                    g.SetColor(Graphics.GetColorOfRGB(TYPE_MEMBER_EXPLAIN_P, TYPE_SHOPPING_TOP, 171));
                    g.FillRect(px, py, 215, 37);
                    g.SetColor(Graphics.GetColorOfRGB(195, 239, 255));
                    g.DrawRect(px + 1, py + 1, 212, 34);

                    // Leagues 8 and 9 show the league name and the current rank drawn by
                    // DrawNbRank; league 9 adds a third line below.
                    if (lvId == 8 || lvId == 9)
                    {
                        if (Jp())
                        {
                            // ﾗﾝｸﾞ
                            g.SetColor(SC_WINDOW_WHITE);
                            g.DrawString(sData1.name_, px + 34 + 1, py + 6);
                            g.SetColor(SC_WINDOW_WHITE);
                            g.DrawString("現在のﾗﾝｸ", px + TYPE_REVIEW + 3 + 18 - 12, py + 6);
                            udat_.DrawNbRank(g, px + TYPE_REVIEW + TYPE_TENANT_DESTRUCT, py + 21 - 3);
                            if (lvId == 9)
                            {
                                // When sysSave_.ints[TYPE_TRADE_SUCCESS] is 1 the rank-up message
                                // is shown with a clipped mini president; otherwise the wins still
                                // needed are shown.
                                if (apdat_.sysSave_.ints[TYPE_TRADE_SUCCESS] == 1)
                                {
                                    g.DrawString2("次の月曜日にﾗﾝｸｱｯﾌﾟ!", 240 / 2, py + 20, 0x02);
                                    capy = py + TYPE_FAN_FANACT;
                                    g.ClipRect(0, capy - 19, 240, 16, true);
                                    Draw_miniPresidentAndHisho(g, DEF_WSIZE_H1, TYPE_LEAGUESELECT_NEW, capy, 0, 2, 1, 0);
                                    g.PopClip();
                                }
                                else
                                {
                                    // 残り
                                    int restWin;
                                    // Remaining wins are the NB_NEXTRANK_WINNUM entry selected by
                                    // sysSave_.ints[63] minus sysSave_.ints[TYPE_TRADE_EF],
                                    // floored at 0; for example a target of 5 with 3 wins shows 2,
                                    // and 7 wins shows 0.
                                    restWin = AppData.ClampMin(game.UserData.NB_NEXTRANK_WINNUM[apdat_.sysSave_.ints[63]] - apdat_.sysSave_.ints[TYPE_TRADE_EF], 0);
                                    g.DrawString2(LT("<0>", restWin), 240 / 2, py + 20, 0x02);
                                }
                            }
                        }
                        else
                        {
                            // The non-Japanese layout uses smaller fonts with each PushFontSize
                            // paired with a BackFontSize; the league 9 lines are shifted down by
                            // (12 - 8) / 2 = 2 pixels to sit centred at size 8.
                            int rFontSize2;
                            PushFontSize(g, 11);
                            g.SetColor(SC_WINDOW_WHITE);
                            g.DrawString(sData1.name_, px + 34 + 1 - 22, py + 6);
                            BackFontSize(g);

                            PushFontSize(g, 10);
                            g.SetColor(SC_WINDOW_WHITE);
                            g.DrawString("現在のﾗﾝｸ", px + TYPE_REVIEW + 3 + 18 - 12 - 12, py + 6 + 1);
                            BackFontSize(g);
                            udat_.DrawNbRank(g, px + TYPE_REVIEW + TYPE_TENANT_DESTRUCT, py + 21 - 3);
                            if (lvId == 9)
                            {
                                rFontSize2 = 8;
                                PushFontSize(g, rFontSize2);
                                if (apdat_.sysSave_.ints[TYPE_TRADE_SUCCESS] == 1)
                                {
                                    g.DrawString2("次の月曜日にﾗﾝｸｱｯﾌﾟ!", 240 / 2, py + 20 + (12 - rFontSize2) / 2, 0x02);
                                    capy = py + TYPE_FAN_FANACT;
                                    g.ClipRect(0, capy - 19, 240, 16, true);
                                    Draw_miniPresidentAndHisho(g, DEF_WSIZE_H1, TYPE_LEAGUESELECT_NEW, capy, 0, 2, 1, 0);
                                    g.PopClip();
                                }
                                else
                                {
                                    // 残り
                                    int restWin;
                                    restWin = AppData.ClampMin(game.UserData.NB_NEXTRANK_WINNUM[apdat_.sysSave_.ints[63]] - apdat_.sysSave_.ints[TYPE_TRADE_EF], 0);
                                    g.DrawString2(LT("<0>", restWin), 240 / 2, py + 20 + (12 - rFontSize2) / 2, 0x02);
                                }
                                BackFontSize(g);
                            }
                        }
                    }
                    else if (arys[lvId].Size() > 0)
                    {
                        int lvClearNum;
                        // Discovered ordinary leagues show a difficulty string taken from the rank
                        // table and the achievement value from GetLeagueArchiveValue.
                        lvClearNum = world_map_sheet.GetLeagueArchiveValue(lvId);
                        string[] rankStrArray;
                        rankStrArray = null;
                        if (GameDefines.ISForShenHe)
                        {
                            // These writes go into the shared static RANK_STR_EN array on every
                            // draw when ISForShenHe is set, so every later reader of that array
                            // sees the replaced strings.
                            world_map_sheet.RANK_STR_EN[0] = "丁";
                            world_map_sheet.RANK_STR_EN[1] = "丁";
                            world_map_sheet.RANK_STR_EN[2] = "丁";
                            world_map_sheet.RANK_STR_EN[3] = "丁";
                            world_map_sheet.RANK_STR_EN[4] = "丙";
                            world_map_sheet.RANK_STR_EN[5] = "乙";
                            world_map_sheet.RANK_STR_EN[6] = "甲";
                            world_map_sheet.RANK_STR_EN[7] = "甲+";
                        }

                        if (Jp()) { rankStrArray = world_map_sheet.RANK_STR; }
                        else { rankStrArray = world_map_sheet.RANK_STR_EN; }
                        // The rank id is capped at the last table index, so with an 8-entry table
                        // a rank id of 10 uses index 7.
                        int rankId = AppData.ClampMax(world_map_sheet.GetRankId(lvId), rankStrArray.Length - 1);
                        string rankStr = rankStrArray[rankId];
                        g.SetColor(SC_WINDOW_WHITE);
                        if (Jp())
                        {
                            // ﾗﾝｸﾞ
                            g.DrawString(sData1.name_, px + 34 + 1, py + 6);
                            g.DrawString("難易度", px + TYPE_RESTORE, py + 6);
                            g.DrawString("達成", px + TYPE_RESTORE, py + 20);
                            g.DrawString(rankStr, px + 173, py + 6);
                            g.DrawString(LT("<0>", lvClearNum), px + 173, py + 20);
                        }
                        else
                        {
                            PushFontSize(g, 11);
                            g.DrawString(sData1.name_, px + 34 + 1 - 22, py + 6);
                            g.DrawString("難易度", px + TYPE_RESTORE + 4, py + 6);
                            g.DrawString("達成", px + TYPE_RESTORE + 4, py + 20);
                            g.DrawString(rankStr, px + 173 + 15, py + 6);
                            g.DrawString(LT("<0>", lvClearNum), px + 173 + 15, py + 20);
                            BackFontSize(g);
                        }
                    }
                    else
                    {
                        // A league with no entries is shown as undiscovered with the question-mark
                        // chip; leagues 2, 5 and 7 also draw frame 3 of the placeholder sprite,
                        // one pixel lower in the non-Japanese layout.
                        px = TYPE_LEAGUESELECT_NEW;
                        py = FW_W;
                        data.MapchipWMap wmtad1 = data.MapchipWMap.mapchipWMapData_question;
                        apdat_.DrawSeb(g, px + 20, py + 4, apdat_.resMapChipWMap_.seb[wmtad1.seb_], apdat_.resMapChipWMap_.img[wmtad1.img_], 0);
                        g.SetColor(SC_WINDOW_WHITE);
                        g.DrawString("未発見", px + TYPE_YEAR_STUDIO, py);
                        if (lvId == 2 || lvId == 5 || lvId == 7)
                        {
                            if (Jp())
                            {
                                apdat_.DrawSeb(g, px + 8, py - 12, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 3);

                            }
                            else
                            {
                                apdat_.DrawSeb(g, px + 8, py - 12 + 1, apdat_.resCom_.seb[132], apdat_.resCom_.img[222], 3);
                            }
                        }
                    }
                    if (renchanFlg)
                    {
                        // The stamina recovery time is shown only in renchan mode when
                        // sysSave_.ints[TYPE_TRADE_SCOUTLVUP] is 1.
                        if (apdat_.sysSave_.ints[TYPE_TRADE_SCOUTLVUP] == 1)
                        {
                            long nsecs;
                            int nmin;
                            int nsec;
                            nsecs = apdat_.GetRestSecondToRecoverNBStamina();
                            // Seconds are split into minutes and seconds within the hour, dropping
                            // whole hours: 3725 seconds gives 3725 % 3600 = 125, so 2 minutes and
                            // 5 seconds.
                            nmin = (int)(nsecs % 3600 / 60);
                            nsec = (int)(nsecs % 3600 % 60);
                            px = 19;
                            py = 220;
                            this.Draw_nbStaminaRecoverTime(g, px, py, nmin, nsec);
                        }
                    }
                }
            }
            else if (type_ == TYPE_WORLDMAP_WINBONUS)
            {
                data.WorldMapData wWmd;
                // The win-bonus screen reads its conditions from wmData_, whose three parallel
                // arrays (type, value, achieved) are indexed together.
                wWmd = (data.WorldMapData)wmData_;
                // 対戦条件エリア
                apdat_.DrawWindow(g, 228, 176, 0, "特別勝利ボーナス");
                apdat_.DrawBox(g, 12, TYPE_TRADE_SCOUTLVUP, 227, ANIME_RIGHT_X);
                y = TYPE_TRADE_CHECK;
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("条件", 240 / 2, y, 0x02);
                g.ClipRect(0, 61, 240, 16, true);
                Draw_miniPresidentAndHisho(g, 214, 24, TYPE_TICKET_PRICE, 0, 2, 1, 0);
                g.PopClip();
                // ボ一ナス条件
                px = 24;
                py = TYPE_NEWGAME_CREATE;
                // Shows at most five rows starting at scrollValue_; no is the on-screen row and
                // each row is 19 pixels tall, so the row at scrollValue_ + 2 is drawn 38 pixels
                // below the first.
                for (i = scrollValue_; i < wWmd.winBonus_type_.Length; i++)
                {
                    int no;
                    no = i - scrollValue_;
                    if (no >= 5)
                    {
                        break;
                    }
                    int winBonus_type;
                    winBonus_type = wWmd.winBonus_type_[i];
                    int winBonus_typeValue;
                    winBonus_typeValue = wWmd.winBonus_typeValue_[i];
                    bool winBonus_isGet;
                    winBonus_isGet = wWmd.winBonus_isGet_[i];
                    capx = px;
                    capy = py + no * 19;
                    if (Jp())
                    {
                        int getEff;
                        // Achieved conditions use sprite frame 1 and black text; others use frame
                        // 0 and gray text, with a matching status word on the right.
                        getEff = !winBonus_isGet ? 0 : 1;
                        apdat_.DrawSeb(g, capx + 9, capy + 12, apdat_.resCom2_.seb[9], apdat_.resCom2_.img[TYPE_TRAINING_COMBI_DIC], getEff);
                        int fontSizeJp;
                        fontSizeJp = 12;
                        if (winBonus_isGet) { g.SetColor(SC_WINDOW_BLACK); }
                        else { g.SetColor(SC_WINDOW_GRAY); }
                        // With the Japanese font size fixed at 12, the (12 - fontSizeJp) / 2
                        // offset is 0; it is kept so the row uses the same formula as the other
                        // layout.
                        g.DrawString(world_map_sheet.GetWBonusTermMsg(winBonus_type, winBonus_typeValue), capx + 20, capy + 2 + (12 - fontSizeJp) / 2);
                        if (winBonus_isGet)
                        {
                            g.SetColor(SC_WINDOW_BLACK);
                            g.DrawString("達成", capx + 174, capy + 2 + (12 - fontSizeJp) / 2, 2);
                        }
                        else
                        {
                            g.SetColor(SC_WINDOW_GRAY);
                            g.DrawString("未達成", capx + 174, capy + 2 + (12 - fontSizeJp) / 2, 2);
                        }
                    }
                    else
                    {
                        int getEff;
                        getEff = !winBonus_isGet ? 0 : 1;
                        apdat_.DrawSeb(g, capx + 9 - 5, capy + 12, apdat_.resCom2_.seb[9], apdat_.resCom2_.img[TYPE_TRAINING_COMBI_DIC], getEff);
                        int fontSize;
                        fontSize = 12;
                        // For English the condition text starts at size 10 and steps down while it
                        // measures 140 pixels or wider, stopping at 8; each step pops the previous
                        // size before pushing the next, so exactly one pushed size is left for the
                        // pop after the row. For example widths of 150 then 145 lead from 10 to 9
                        // to 8.
                        if (En()) { fontSize = 10; PushFontSize(g, fontSize); while (fontSize > 8) { int wd; wd = font.StringWidth(world_map_sheet.GetWBonusTermMsg(winBonus_type, winBonus_typeValue)); if (wd < 140) { break; } fontSize--; BackFontSize(g); PushFontSize(g, fontSize); } }
                        if (winBonus_isGet)
                        {
                            g.SetColor(SC_WINDOW_BLACK);
                        }
                        else
                        {
                            g.SetColor(SC_WINDOW_GRAY);
                        }
                        // The text y offset (12 - fontSize) / 2 keeps smaller text vertically
                        // centred in the row; at size 8 it moves the text down 2 pixels.
                        g.DrawString(world_map_sheet.GetWBonusTermMsg(winBonus_type, winBonus_typeValue), capx + 20 - 5, capy + 2 + (12 - fontSize) / 2);
                        if (winBonus_isGet)
                        {
                            g.SetColor(SC_WINDOW_BLACK);
                            g.DrawString("達成", capx + 174, capy + 2 + (12 - fontSize) / 2, 2);
                        }
                        else
                        {
                            g.SetColor(SC_WINDOW_GRAY);
                            g.DrawString("未達成", capx + 174, capy + 2 + (12 - fontSize) / 2, 2);
                        }
                        if (En()) { BackFontSize(g); }
                    }
                }
                // The scroll bar is given the last condition index and five visible rows, matching
                // the row loop above.
                apdat_.DrawVerticalScroll2(g, 229, TYPE_TENANT_INITBUILD, 3, TYPE_WORLDMAP_WINBONUS, scrollValue_, wWmd.winBonus_type_.Length - 1, 5);
                px = 12;
                py = 180;
                g.SetColor(Graphics.GetColorOfRGB(TYPE_MEMBER_EXPLAIN_P, TYPE_SHOPPING_TOP, 171));
                g.DrawRect(px, py, 214, 36);
                g.SetColor(Graphics.GetColorOfRGB(195, 239, 255));
                g.DrawRect(px + 1, py + 1, 212, 34);
                g.SetColor(Graphics.GetColorOfRGB(TYPE_MEMBER_EXPLAIN_P, TYPE_SHOPPING_TOP, 171));
                g.FillRect(px + 2, py + 2, 211, 33);
                g.SetColor(SC_WINDOW_WHITE);
                g.DrawString("試合で特定の条件で勝つと", 240 / 2, py + 5, 0x02);
                g.DrawString("ボーナスゲット", 240 / 2, py + 21, 0x02);
                // Registers a touch entry with value 2 and no coordinates; the news and MVP
                // screens end with the same call.
                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_YEAR_STUDIO)
            {
                apdat_.DrawWindow(g, 190, TYPE_YEAR_SUPERVISOR, 0, "速報ニュース");
                x = 30;
                y = TYPE_LUCKYTARGET_PRIZELIST;
                // The news image is drawn with a blended render mode, which is then reset to mode
                // 0 with 255 so later drawing is unaffected.
                g.SetRenderMode(0, Type_MailContent, 0);
                g.DrawImage(apdat_.resEvent_.img[7], x, y);
                g.SetRenderMode(0, 255, 0);
                g.SetColor(Graphics.GetColorOfRGB(110, TYPE_NEWGAME2, TYPE_FAN_FANACT_EF3));
                g.DrawRect(x, y, 179, 79);
                x = TYPE_QUESTMATCH_LIST_NEW;
                y = TYPE_YEAR_STUDIO;
                g.DrawImage(apdat_.resEvent_.img[20], x, y);
                apdat_.DrawSeb(g, TYPE_REVIEW, TYPE_ANNOUNCE_NETBATTLE_GETCOIN, apdat_.resEvent_.seb[4], apdat_.resEvent_.img[21], 0);
                apdat_.DrawSeb(g, TYPE_REVIEW, 166, apdat_.resEvent_.seb[4], apdat_.resEvent_.img[21], 1);
                // The banner appears from frame 10 and the bottom cursor from frame 20; the
                // cursor's own animation counter starts at 0 on that frame.
                if (frame_ >= 10)
                {
                    x = TYPE_MEMBER_EXPLAIN_P;
                    y = TYPE_MATCH_FRIENDAPPLY;
                    g.SetColor(Graphics.GetColorOfRGB(209, 242, TYPE_SPONSOR_MAIN_TOP));
                    g.DrawRect(x, y, 175, 17);
                    g.SetColor(Graphics.GetColorOfRGB(233, 255, TYPE_MIGRATION));
                    g.DrawRect(x + 1, y + 1, 173, 15);
                    g.SetColor(Graphics.GetColorOfRGB(251, 255, 233));
                    g.FillRect(x + 2, y + 2, 172, 14);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("臨時速報が入ってきました", 240 / 2, y + 3, 0x02);
                }
                Draw_miniPresidentAndHisho(g, 197, TYPE_FAN_BONUS_FANNUM, 175, 0, 2, 1, 0);
                if (frame_ >= 20)
                {
                    Draw_btmCursor(g, 206, 179, frame_ - 20);
                }
                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (type_ == TYPE_YEAR_WORLDMVP)
            {
                int originX;
                int originY;
                int tileW;
                int tileH;
                int cols;
                int rows;
                int row;
                int col;
                // The tiled background is drawn with the origin moved to 0, 0 so it covers the
                // whole game view, then the saved origin is restored; cols and rows add one to
                // cover a partial tile, for example a width of 240 gives 13 columns.
                originX = g.GetOriginX();
                originY = g.GetOriginY();
                g.SetOrigin(0, 0);
                tileW = 20;
                tileH = 20;
                cols = view_.GetGameWidth() / tileW + 1;
                rows = view_.GetGameHeight() / tileH + 1;
                for (row = 0; row < rows; row++)
                {
                    y = tileH * row;
                    for (col = 0; col < cols; col++)
                    {
                        x = tileW * col;
                        // Each tile takes its source sub-rectangle from x % TYPE_REVIEW and y %
                        // 40, so neighbouring tiles read different parts of the source image and
                        // the pattern repeats seamlessly.
                        g.DrawImage(apdat_.resCom_.img[TYPE_FADE_IN2], x, y, x % TYPE_REVIEW, y % 40, tileW, tileH);
                    }
                }
                g.SetOrigin(originX, originY);
                x = 10;
                y = 27;
                g.DrawImage(apdat_.resCom_.img[TYPE_TRAINING_INIT], x, y);
                g.SetColor(Graphics.GetColorOfRGB(255, 251, 233));
                if (Jp())
                {
                    g.DrawString("ﾜｰﾙﾄﾞMVP賞 発表式典", 240 / 2, y + 6, 0x02);
                }
                else
                {
                    PushFontSize(g, 10);
                    g.DrawString("ﾜｰﾙﾄﾞMVP賞 発表式典", 240 / 2, y + 6 + 1, 0x02);
                    BackFontSize(g);
                }
                x = 0;
                y = TYPE_TRADE_SUCCESS;
                apdat_.resEvent_.seb[5].DrawFrame(g, x, y, apdat_.resEvent_.img, 0, -1);
                apdat_.resEvent_.seb[5].DrawFrame(g, x + TYPE_REVIEW, y, apdat_.resEvent_.img, 1, -1);
                g.SetColor(SC_WINDOW_BLACK);
                // The edition number shown is save_.ints[1] + 1.
                g.DrawString(LT("第<0>回", apdat_.save_.ints[1] + 1), 240 / 2, y + 6, 0x02);
                // スポットライト
                y = TYPE_UnityShow;
                apdat_.resCom_.seb[TYPE_MATCH_FRIENDAPPLY].DrawFrame(g, 32, y, apdat_.resCom_.img, 0, 0);
                apdat_.resCom_.seb[TYPE_CH_CONNANNOUNCE].DrawFrame(g, 45, y, apdat_.resCom_.img, 0, 0);
                apdat_.resCom_.seb[TYPE_RESTORE].DrawFrame(g, 197, y + 2, apdat_.resCom_.img, 1, 0);
                int lightMode;
                // spotLightPos_ element 2 selects the light mode: 0 draws no overlay, 1 draws the
                // overlay image, and 2 also draws a light image at the position in elements 0 and
                // 1, offset 24 pixels up and left.
                lightMode = (int)spotLightPos_[2];
                if (g.IsRenderModeEnable() && lightMode != 0)
                {
                    int alp;
                    int alp2;
                    int timer;
                    int timer2;
                    alp = 255;
                    alp2 = 255 - alp;
                    // The overlay fades in over LIGHT_TIME[0] - 15 frames after YE_WMMVP_ANIME[0],
                    // and out over the same length after YE_WMMVP_ANIME[4]; outside both windows
                    // alp stays 255. With a 30 frame window and timer 15, alp is about 127 and
                    // alp2 the remainder up to 255.
                    timer = frame_ - YE_WMMVP_ANIME[0];
                    timer2 = frame_ - YE_WMMVP_ANIME[4];
                    if (timer >= 0 && timer < LIGHT_TIME[0] - 15)
                    {
                        alp = GameUtil.RateConvert(timer, 0, LIGHT_TIME[0] - 15, 0, 255, true);
                        alp2 = 255 - alp;
                    }
                    else if (timer2 >= 0)
                    {
                        alp = GameUtil.RateConvert(timer2, 0, LIGHT_TIME[0] - 15, 255, 0, true);
                        alp2 = 255 - alp;
                    }
                    // Nothing is drawn once the fade reaches 0; the render mode is reset after the
                    // clipped overlay so the winner and text below draw normally.
                    if (alp > 0)
                    {
                        int wpx;
                        int wpy;
                        g.SetRenderMode(1, alp, alp2);
                        x = 0;
                        y = TYPE_TRADE_SUCCESS;
                        wpx = 240;
                        wpy = TYPE_TICKET_PRICE;
                        g.ClipRect(x, y, wpx, wpy, true);
                        if (lightMode == 2)
                        {
                            g.DrawImage(apdat_.resEvent_.img[27], x, y);
                            g.SetRenderMode(1, 255, 255);
                            g.DrawImage(apdat_.resCom_.img[265], (int)spotLightPos_[0] - 24, (int)spotLightPos_[1] - 24);
                            g.SetRenderMode(0, 255, 0);
                        }
                        else if (lightMode == 1)
                        {
                            g.DrawImage(apdat_.resEvent_.img[27], x, y);
                        }
                        g.PopClip();
                        g.SetRenderMode(0, 255, 0);
                    }
                }
                Draw_wmWinner(g);
                // テキストウインドウメイン
                x = 12;
                y = 152;
                g.SetColor(Graphics.GetColorOfRGB(195, 239, 255));
                g.DrawRect(x, y, 215, 67);
                g.DrawRect(x + 2, y + 2, 211, 63);
                g.SetColor(Graphics.GetColorOfRGB(TYPE_MEMBER_EXPLAIN_P, TYPE_SHOPPING_TOP, 171));
                g.DrawRect(x + 1, y + 1, 213, 65);
                g.FillRect(x + 3, y + 3, 210, 62);
                g.SetColor(SC_WINDOW_WHITE);
                // The text changes by phase: an announcement before YE_WMMVP_ANIME[0], a lead-in
                // line until YE_WMMVP_ANIME[1], then the winner's name.
                if (frame_ < YE_WMMVP_ANIME[0])
                {
                    g.DrawString("今年のﾜｰﾙﾄﾞMVP賞を発表します", 240 / 2, y + 27, 0x02);
                }
                else if (frame_ < YE_WMMVP_ANIME[1])
                {
                    g.DrawString("見事今年の栄冠に輝いたのは…", 240 / 2, y + 27, 0x02);
                }
                else
                {
                    team_data td;
                    string teamName;
                    string operationName;
                    // In this branch ary1 holds team data indexed by value1_, unlike the league
                    // select branch where the same list holds LeagueData.
                    td = (team_data)ary1.ElementAt(value1_);
                    teamName = td.name_;
                    operationName = string.Empty;
                    // Team id 0 uses the player's own full name; any other team shows the first
                    // entry of goalGetter_, which may then be converted when USEBANHAO is set.
                    if (td.id_ == 0)
                    {
                        operationName = playerData_.GetFullName();
                    }
                    else
                    {
                        operationName = td.goalGetter_[0];
                    }
                    if (Assets.Scripts.data.MonkeyForBanhao.USEBANHAO)
                    {
                        operationName = Assets.Scripts.data.MonkeyGaojiChange.GetChangeToStr(operationName);
                    }
                    // Team and player names are joined with a tab into a single argument for the
                    // <0> placeholder.
                    g.DrawString(LT("<0> <1>選手です!!", teamName + "\t" + operationName), 240 / 2, y + 27 - 10, 0x02);
                    g.DrawString("おめでとう!", 240 / 2, y + 27 + 10, 0x02);
                }
                apdat_.resCom_.seb[TYPE_RESTORE].DrawFrame(g, 210, 231 - 15, apdat_.resCom_.img, 1, 0);

                // O波エフェクト
                if (frame_ >= YE_WMMVP_ANIME[4] + (LIGHT_TIME[0] - 15 + 10))
                {
                    int wave;
                    int waveImg;
                    y = 0;
                    wave = (frame_ - YE_WMMVP_ANIME[4] + (LIGHT_TIME[0] - 15 + 10)) % 20 / 10;
                    waveImg = 241;
                    x = 0;
                    for (row = 0; row < 1; row++)
                    {
                        for (col = 0; col < 3; col++)
                        {
                            capx = x + TYPE_TICKET_PRICE * col;
                            capy = y + TYPE_TRADE_SUCCESS + 40 * row;
                            apdat_.DrawSeb(g, capx, capy, apdat_.resCom_.seb[73], apdat_.resCom_.img[waveImg], wave);
                        }
                    }
                }

                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else
            {
                // Every screen type not handled above is drawn by _draw5_1.
                _draw5_1(g);
            }
        }
    }
}
