/*
 * Draws one frame of a sub-window whose content is chosen by type_: event popups (club rank-up,
 * quest-match victory, experience for every player), a recommendation pager, purchase notes, an
 * inquiry form with its sending screen, a server-query screen, a connection error, a scrolling
 * announcement board, a coin report after a network match, a friend application after a match, a
 * connection notice and migration. Each branch reads state set elsewhere on the form (frame_,
 * page_, value1_ to value3_, processStep_, th_, textLay_, ary1, scrollValue_) and derives sprite
 * positions and timings from frame_. It is meant to be called once per frame while those counters
 * advance. Several branches also register touch areas through GameView.AddTouch, so input matches
 * what is on screen. Every ClipRect is closed by a PopClip and every SetClip by a ClearClip, so
 * later drawing is not clipped.
 */
namespace form
{
    using cfg;
    using data;
    using friend;
    using game;
    using bririlin.unity.surface;
    using bririlin.unity.ui;
    using bririlin.unity.util;
    using main;
    using System;

    public partial class SubForm : MyFormBase, java.lang.JRunnable
    {
        /// <summary>
        /// Picks one drawing branch by type_. For TYPE_REVIEW and for any type not listed, nothing
        /// is drawn.
        /// </summary>
        private void _draw5_2(Graphics g)
        {
            // The four coordinate variables all start at 0 and are reused as scratch values by
            // every branch. Their values never carry over from one branch to another.
            int y = 0;
            int baseY = y;
            int x = y;
            int baseX = y;
            // Fetched once here; only the experience branch uses it, to measure text widths when
            // centring the total line.
            Font font = g.GetFont(null);
            // Club rank-up event. page_ 0 shows the old rank with the sprites still; page_ 1 shows
            // the new rank with movement.
            if (this.type_ == 110)
            {
                this.apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                this.apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);
                // Two event images are drawn one above the other at x 30 as the backdrop of the
                // picture area.
                baseY = TYPE_TRADE_SCOUTLVUP;
                g.DrawImage(this.apdat_.resEvent_.img[0], 30f, baseY);
                baseY = TYPE_GET_INJURY;
                g.DrawImage(this.apdat_.resEvent_.img[2], 30f, baseY);
                int sebY = 0;
                int sebFrame = 0;
                // The two values from GameUtil, built from -6 and 15, are used below as the start
                // velocity and the per-frame acceleration of each hop.
                float vStop = GameUtil.SetVStop(-6f, 15);
                float aStop = GameUtil.SetAStop(-6f, 15);
                // Keeps the hopping sprites inside the picture. The matching PopClip follows the
                // loop.
                g.ClipRect(30f, 67f, 180f, 58f, true);
                // The hop timeline repeats every TYPE_TICKET_PRICE frames. On page 0 it is pinned
                // to frame 0, and no sprite ever reaches its start time, so all four stand still.
                int loopFrame = this.frame_ % TYPE_TICKET_PRICE;
                if (this.page_ == 0)
                {
                    loopFrame = 0;
                }
                for (int j = 0; j < 4; j++)
                {
                    x = TYPE_TRAINING_COMBI_DIC_FROMINFO + (TYPE_FAN_GET_FANBONUS * j);
                    sebY = TYPE_UnityShow;
                    // Each of the four sprites starts 6 frames after the one before, after a first
                    // delay of 16. Sprite 0 hops during loop frames 16 to 45 and sprite 3 during
                    // frames 34 to 63. Outside its 30-frame window a sprite shows frame 0 at its
                    // rest height.
                    int t = loopFrame - (16 + (6 * j));
                    if ((t >= 0) && (t < 30))
                    {
                        sebFrame = 1;
                        // Offset after t frames is v*t + a*t*(t+1)/2, the summed per-frame motion.
                        // With a negative velocity the sprite rises first, then falls back.
                        // ClampMax caps sebY at the rest line, so the sprite never sinks below
                        // where it stands.
                        sebY += (int) ((vStop * t) + (((aStop * t) * (t + 1)) / 2f));
                        sebY = AppData.ClampMax(sebY, TYPE_UnityShow);
                    }
                    else
                    {
                        sebFrame = 0;
                    }
                    this.apdat_.DrawSeb(g, x, sebY, this.apdat_.resEvent_.seb[2], this.apdat_.resEvent_.img[5], sebFrame);
                }
                g.PopClip();
                baseY = ANIME_Y;
                int type = 0;
                int hishoFrame = 0;
                // On page 1 the mini president and hisho figures play animation type 1 driven by
                // frame_. On page 0 they stay on frame 0 of type 0.
                if (this.page_ == 1)
                {
                    type = 1;
                    hishoFrame = this.frame_;
                }
                this.Draw_miniPresidentAndHisho(g, TYPE_SUPERVISOR_DATA, 180, baseY - 1, hishoFrame, 1, 2, type);
                g.ClipRect(30f, 67f, 180f, 80f, true);
                // The rank index comes from the war potential of tData_[0]. On page 0 it is
                // lowered by one, floored at 0, to show the rank before the rise. A rank index of
                // 3 shows as 2 on page 0 and 3 on page 1; index 0 stays 0 on both pages.
                int rank = this.udat_.GetRankIndex(this.apdat_.tData_[0].warPotential_);
                if (this.page_ == 0)
                {
                    rank = AppData.ClampMin(rank - 1, 0);
                }
                baseX = TYPE_TRAINING_INIT;
                baseY = TYPE_TENANT_STRENGTH;
                g.DrawImage(this.apdat_.resEvent_.img[8], baseX, baseY);
                int jump = 0;
                if (this.page_ == 1)
                {
                    // The parabola value is negated so that a positive height lifts the rank badge
                    // upward on screen. The badge only jumps on page 1.
                    jump = -((int) GameUtil.GetParabolaValue(6f, 8, this.frame_));
                }
                g.DrawImage(this.apdat_.resCom_.img[TYPE_TRAINING_COMBI_ALL], baseX + 22, (baseY + 17) + jump);
                // The number drawn is rank + 1, so rank index 0 appears as 1. It shares the
                // badge's jump offset.
                this.apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long) (rank + 1), baseX + TYPE_FAN_GET_FANBONUS, (baseY + 17) + jump, 0, 1);
                g.SetColor(SC_WINDOW_BLACK);
                // When Jp() is false, the rank name is drawn at font size 10 and one pixel lower.
                // BackFontSize restores the previous size so later text is unaffected.
                if (Jp())
                {
                    g.DrawString(this.udat_.GetTeamRankName(rank), baseX + 35, (baseY + TYPE_LEAGUESELECT_NEW) + 3, 2);
                }
                else
                {
                    PushFontSize(g, 10);
                    g.DrawString(this.udat_.GetTeamRankName(rank), baseX + 35, ((baseY + TYPE_LEAGUESELECT_NEW) + 3) + 1, 2);
                    BackFontSize(g);
                }
                // Ends the second clip, which is taller than the first (80 instead of 58) so the
                // rank badge and name fit.
                g.PopClip();
                baseY = 159;
                // Page 0 shows one centred line at y 176. Page 1 shows two lines at y 166 and 186.
                if (this.page_ == 0)
                {
                    y = 176;
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("クラブの功績が認められ…", 120f, y, 2);
                }
                else
                {
                    g.SetColor(SC_WINDOW_BLACK);
                    y = 166;
                    g.DrawString("クラブ評価が", 120f, y, 2);
                    y = 186;
                    g.DrawString("ランクアップ!!", 120f, y, 2);
                }
                // The bottom cursor waits until the intro is over: on page 0 until the last entry
                // of CLUBRANKUP_ANIME, on page 1 until frame 20. It gets the frames elapsed since
                // then, so its own animation starts at 0.
                int cursorStart = 0;
                if (this.page_ == 0)
                {
                    cursorStart = CLUBRANKUP_ANIME[CLUBRANKUP_ANIME.Length - 1];
                }
                else
                {
                    cursorStart = 20;
                }
                if (this.frame_ >= cursorStart)
                {
                    this.Draw_btmCursor(g, 213, DEF_WSIZE_H1, this.frame_ - cursorStart);
                }
                DrawEffect(g);
                // Registers touch kind 2 so a tap can move past this popup.
                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (this.type_ == TYPE_EVENT_QUESTMATCH_VICTORY)
            {
                this.apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                this.apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);
                // Local alias used only for the trophy frame, victoryTrophy_. The name lines read
                // qmData_ directly.
                QuestMatchData questMatch = this.qmData_;
                baseY = TYPE_TRADE_SCOUTLVUP;
                g.DrawImage(this.apdat_.resEvent_.img[0], 30f, baseY);
                baseY = TYPE_GET_INJURY;
                g.DrawImage(this.apdat_.resEvent_.img[2], 30f, baseY);
                int sebY = 0;
                int sebFrame = 0;
                float vStop = GameUtil.SetVStop(-6f, 15);
                float aStop = GameUtil.SetAStop(-6f, 15);
                g.ClipRect(30f, 67f, 180f, 58f, true);
                // Unlike the rank-up event, there is no page check here, so the backdrop sprites
                // hop on every page.
                int loopFrame = this.frame_ % TYPE_TICKET_PRICE;
                for (int k = 0; k < 4; k++)
                {
                    x = TYPE_TRAINING_COMBI_DIC_FROMINFO + (TYPE_FAN_GET_FANBONUS * k);
                    sebY = TYPE_UnityShow;
                    int t = loopFrame - (16 + (6 * k));
                    if ((t >= 0) && (t < 30))
                    {
                        sebFrame = 1;
                        sebY += (int) ((vStop * t) + (((aStop * t) * (t + 1)) / 2f));
                        sebY = AppData.ClampMax(sebY, TYPE_UnityShow);
                    }
                    else
                    {
                        sebFrame = 0;
                    }
                    this.apdat_.DrawSeb(g, x, sebY, this.apdat_.resEvent_.seb[2], this.apdat_.resEvent_.img[5], sebFrame);
                }
                g.PopClip();
                // playerAnime: players jump during the first 16 frames, then rest until the last
                // entry. trophyAnime: a high jump for 16 frames, a smaller bounce until frame 24,
                // then rest until the same last entry.
                int[] playerAnime = new int[] { 16, TYPE_MEMBER_EXPLAIN_P };
                int[] trophyAnime = new int[] { 16, 24, TYPE_MEMBER_EXPLAIN_P };
                // The shared cycle length is the last entry of playerAnime, which is also the last
                // entry of trophyAnime.
                int animeFrame = this.frame_ % playerAnime[playerAnime.Length - 1];
                // At most 14 members are drawn. A smaller roster draws all of its members.
                int memberCount = AppData.ClampMax(14, this.udat_.memberPDataist_.Size());
                for (int m = 0; m < memberCount; m++)
                {
                    PlayerData member = (PlayerData) this.udat_.memberPDataist_.ElementAt(m);
                    // RateConvert spreads the members evenly from x 40 to x 200. With 14 members,
                    // index 0 sits at 40 and index 13 at 200.
                    x = GameUtil.RateConvert(m, 0, memberCount - 1, 40, 200, true);
                    y = 143;
                    int type = 0;
                    int jump = 0;
                    // All members jump together (anime type 1, height 8) during the first
                    // playerAnime[0] frames of each cycle, then stand still in type 0.
                    if (animeFrame < playerAnime[0])
                    {
                        type = 1;
                        jump = -((int) GameUtil.GetParabolaValue(8f, playerAnime[0], animeFrame));
                    }
                    else
                    {
                        type = 0;
                        jump = 0;
                    }
                    // A shadow sprite (frame 4) is drawn one pixel below each player's feet before
                    // the player, so the player covers it.
                    this.apdat_.DrawSeb(g, x, y + 1, this.apdat_.resCom_.seb[0], this.apdat_.resCom_.img[2], 4);
                    this.udat_.SetDispPlayerData(19, this.udat_.selectUniform_, member.GetFaceImg(), type, 1);
                    this.udat_.DrawDispPlayer(g, x, y + jump);
                }
                x = TYPE_REVIEW;
                y = TYPE_RESTORE;
                int trophyJump = 0;
                // Three phases from the same cycle. First a 35-pixel jump over trophyAnime[0]
                // frames. Then an 8-pixel bounce timed from the end of that jump, with an extra
                // true argument. Then rest.
                if (animeFrame < trophyAnime[0])
                {
                    trophyJump = -((int) GameUtil.GetParabolaValue(35f, trophyAnime[0], animeFrame));
                }
                else if (animeFrame < trophyAnime[1])
                {
                    trophyJump = -((int) GameUtil.GetParabolaValue(8f, trophyAnime[1] - trophyAnime[0], animeFrame - trophyAnime[0], true));
                }
                else
                {
                    trophyJump = 0;
                }
                // The frame of the trophy sprite is the victoryTrophy_ value of the quest match.
                this.apdat_.DrawSeb(g, x, y + trophyJump, this.apdat_.resCom_.seb[TYPE_LUCKYTARGET], this.apdat_.resCom_.img[TYPE_LUCKYTARGET_TRIAL], questMatch.victoryTrophy_);
                baseY = 159;
                // When Jp() is true, the two lines are drawn as they are. Otherwise the second
                // line also goes through StringUtil.Replace with the quest-match name before
                // drawing.
                if (Jp())
                {
                    g.SetColor(SC_WINDOW_BLACK);
                    y = 166;
                    g.DrawString(LT("<0>で", this.qmData_.name_), 120f, y, 2);
                    y = 186;
                    g.DrawString("優勝しました!!", 120f, y, 2);
                }
                else
                {
                    string text = LT("<0>で", this.qmData_.name_);
                    string s = LT("優勝しました!!");
                    s = StringUtil.Replace(s, this.qmData_.name_);
                    g.SetColor(SC_WINDOW_BLACK);
                    y = 166;
                    g.DrawString(text, 120f, y, 2);
                    y = 186;
                    g.DrawString(s, 120f, y, 2);
                }
                // Cursor timing reuses the rank-up constants: the last CLUBRANKUP_ANIME entry on
                // page 0 and 20 frames otherwise.
                int cursorStart = 0;
                if (this.page_ == 0)
                {
                    cursorStart = CLUBRANKUP_ANIME[CLUBRANKUP_ANIME.Length - 1];
                }
                else
                {
                    cursorStart = 20;
                }
                if (this.frame_ >= cursorStart)
                {
                    this.Draw_btmCursor(g, 213, DEF_WSIZE_H1, this.frame_ - cursorStart);
                }
                DrawEffect(g);
                GameView.AddTouch(2, TouchOption.Create(2));
            }
            else if (this.type_ == TYPE_EVENT_GETEXP_ALL)
            {
                this.apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                this.apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);
                baseX = 30;
                baseY = TYPE_TRADE_SCOUTLVUP;
                g.DrawImage(this.apdat_.resEvent_.img[11], baseX, baseY);
                baseX = 179;
                baseY = TYPE_RESTORE;
                // The supervisor record is looked up by selectSupervisorId_ and supplies the body
                // and head images.
                SupervisorData supervisor = this.apdat_.svisorData_[this.udat_.selectSupervisorId_];
                bool showComment = false;
                int svAnime = 0;
                int svFrame = 0;
                // playerData_.temp_anime counts the level-up display. svElapsed = 60 - temp_anime.
                // With temp_anime 45, svElapsed is 15: anime 21, frame (15 % 10) / 5 = 1, and the
                // speech bubble shows because 15 < 30. With no playerData_, or temp_anime 0, the
                // supervisor stands still in anime 0.
                if ((this.playerData_ != null) && (this.playerData_.temp_anime > 0))
                {
                    int svElapsed = 60 - this.playerData_.temp_anime;
                    svAnime = 21;
                    svFrame = (svElapsed % 10) / 5;
                    if (svElapsed < 30)
                    {
                        showComment = true;
                    }
                }
                this.udat_.SetDispPlayerData(svAnime, supervisor.bodyImg_, supervisor.headImg_, svFrame, 2);
                this.udat_.DrawDispPlayer(g, baseX, baseY);
                if (showComment)
                {
                    // The bubble text is chosen from ALLEXPGET_SV_MSG by value3_ and drawn
                    // TYPE_MEMBER_EXPLAIN_P above the supervisor.
                    DrawFukidashi(g, SupervisorData.ALLEXPGET_SV_MSG[this.value3_], baseX, baseY - TYPE_MEMBER_EXPLAIN_P);
                }
                // value1_ is the elapsed-time counter, and each player takes one slot as long as
                // the last GEXP_ONE_TIME entry. arrived is the number of players whose slot has
                // ended. If that entry were 40 and value1_ 95, players 0 and 1 would have arrived
                // and player 2 would be walking in.
                int arrived = this.value1_ / GEXP_ONE_TIME[GEXP_ONE_TIME.Length - 1];
                int spacing = 16;
                g.ClipRect(31f, 68f, 178f, 78f, true);
                for (int n = 0; n < this.ary1.Size(); n++)
                {
                    PlayerData player = (PlayerData) this.ary1.ElementAt(n);
                    // Player n's slot starts at n slots. elapsed is the time since that start and
                    // is negative for players still waiting.
                    int startTime = n * GEXP_ONE_TIME[GEXP_ONE_TIME.Length - 1];
                    int elapsed = this.value1_ - startTime;
                    // Every player shares one walk cycle: frames 0 to 3, each held 4 frames,
                    // repeating every 16.
                    int walkFrame = (this.value1_ % 16) / 4;
                    y = 134;
                    // Players who have arrived keep walking right past GETP_POS[1]. The speed is
                    // the approach speed in whole pixels per frame (integer division) and covers
                    // 50 frames starting at GEXP_ONE_TIME[2] of their slot.
                    if (n < arrived)
                    {
                        int speed = (GETP_POS[1] - GETP_POS[0]) / (GEXP_ONE_TIME[1] - GEXP_ONE_TIME[0]);
                        x = GameUtil.RateConvert(elapsed, GEXP_ONE_TIME[2], GEXP_ONE_TIME[2] + 50, GETP_POS[1], GETP_POS[1] + (50 * speed), true);
                    }
                    else if (n == arrived)
                    {
                        // The current player walks from GETP_POS[0] to GETP_POS[1] between
                        // GEXP_ONE_TIME[0] and GEXP_ONE_TIME[1] of its slot.
                        x = GameUtil.RateConvert(elapsed, GEXP_ONE_TIME[0], GEXP_ONE_TIME[1], GETP_POS[0], GETP_POS[1], true);
                    }
                    else
                    {
                        // Waiting players stand in a queue 16 pixels apart and step forward one
                        // place during each slot's approach. The second in line (queue 2) moves
                        // from GETP_POS[0] - 32 to GETP_POS[0] - 16.
                        int queue = n - arrived;
                        int cycle = this.value1_ % GEXP_ONE_TIME[GEXP_ONE_TIME.Length - 1];
                        x = GameUtil.RateConvert(cycle, GEXP_ONE_TIME[0], GEXP_ONE_TIME[1], GETP_POS[0] - (queue * spacing), GETP_POS[0] - ((queue - 1) * spacing), true);
                    }
                    this.apdat_.DrawSeb(g, x, y + 1, this.apdat_.resCom_.seb[0], this.apdat_.resCom_.img[2], 4);
                    this.udat_.SetDispPlayerData(11, this.udat_.selectUniform_, player.GetFaceImg(), walkFrame, 1);
                    this.udat_.DrawDispPlayer(g, x, y);
                    // The meter appears only for players that have arrived or are arriving, and
                    // only after they reach GETP_POS[1]. Queued players never show it.
                    if ((n <= arrived) && (elapsed >= GEXP_ONE_TIME[1]))
                    {
                        this.Draw_expMeter(g, player, x, y - 3);
                    }
                }
                g.PopClip();
                // Total line: a label, the amount in value2_, and an icon, centred on the window.
                baseY = 161;
                if (Jp())
                {
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("全選手", 56f, baseY);
                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString("ゲット", 152f, baseY);
                    // When Jp() is true, the block width is the amount's text width scaled by 8/6,
                    // plus 26. A text width of 12 gives 16 + 26 = 42. The icon starts 21 pixels
                    // left of centre, and the number is placed with its reference point 21 pixels
                    // right of centre, using option 4.
                    int width = 26 + ((font.StringWidth(string.Empty + this.value2_) * 8) / 6);
                    this.apdat_.DrawSeb(g, TYPE_ANNOUNCE_NETBATTLE - (width / 2), baseY + 3, this.apdat_.resCom_.seb[TYPE_TENANT_DESTRUCT], this.apdat_.resCom_.img[TYPE_USER_SEND], 0);
                    this.apdat_.DrawNumImage(g, TYPE_YEAR_BEST_ELEVEN, (long) this.value2_, TYPE_ANNOUNCE_NETBATTLE + (width / 2), baseY + 1, 0, 4);
                }
                else
                {
                    // Otherwise the whole run is centred on TYPE_REVIEW: label, 6-pixel gap,
                    // number (scaled width), 3-pixel gap, and a 17-pixel icon pushed against the
                    // right edge of the run.
                    string label = "全選手";
                    int value = this.value2_;
                    int numWidth = (font.StringWidth(string.Empty + value) * 8) / 6;
                    int iconWidth = 17;
                    int totalWidth = (font.StringWidth(label) + 6) + numWidth + 3 + iconWidth;
                    int left = TYPE_REVIEW - (totalWidth / 2);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(label, left, baseY, 1);
                    left += font.StringWidth(label) + 6;
                    this.apdat_.DrawNumImage(g, TYPE_YEAR_BEST_ELEVEN, (long) this.value2_, left, baseY + 1, 0, 1);
                    this.apdat_.DrawSeb(g, (TYPE_REVIEW + (totalWidth / 2)) - iconWidth, baseY + 3, this.apdat_.resCom_.seb[TYPE_TENANT_DESTRUCT], this.apdat_.resCom_.img[TYPE_USER_SEND], 0);
                }
                // While the level-up display runs, the levelled player's face and a level line are
                // drawn below. Both are shifted 8 pixels left when Jp() is false.
                if ((this.playerData_ != null) && (this.playerData_.temp_anime > 0))
                {
                    int shift = !Jp() ? -8 : 0;
                    baseY = 187;
                    x = TYPE_TRAINING_T + shift;
                    this.udat_.SetDispPlayerData(0, this.udat_.selectUniform_, this.playerData_.GetFaceImg(), 0, 1);
                    this.udat_.DrawDispPlayer(g, x, baseY + 15);
                    x = TYPE_TRADE_SUCCESS + shift;
                    g.SetColor(SC_WINDOW_BLACK);
                    // Name and new level are passed to LT as one string joined by a tab. The
                    // colour tag in the pattern sets the colour of the level number.
                    g.DrawString2(LT("<0>さん Lv<co=0064FF><1></co>になった！", this.playerData_.GetFullName() + "\t" + this.playerData_.temp_lv), x, baseY, 1);
                }
                // Registers touch kind 5 with the option value 65556.
                GameView.AddTouch(5, 65556);
            }
            else if (this.type_ == TYPE_LINEUP)
            {
                this.apdat_.DrawWindow(g, 212, 110, WINDOW_OFFSET_Y, "オススメ情報 " + (this.value1_ + 1) + "/" + this.apdat_.lineupList_.Length);
                this.apdat_.DrawBox(g, 27, 90, 213, 147);
                this.Draw_titleBarArrow(g, 212, 110);
                Lineup lineup = this.apdat_.lineupList_[this.value1_];
                g.SetColor(SC_WINDOW_BLACK);
                // The explanation is wrapped into a 186 by 36 box using TextLayout.
                TextLayout.Draw(g, lineup.explain_, 27f, 114f, 186f, 36f, SC_WINDOW_BLACK, 8, 2);
                g.SetColor(SC_WINDOW_BLACK);
                this.Draw_btmMsg(g, "サイトへ接続", 164);
            }
            else if (this.type_ == TYPE_MARKET_NOTES)
            {
                // Purchase notes. page_ is shown as 1-based over the number of notes.
                this.apdat_.DrawWindow(g, 180, 180, 0, "購入の注意点 " + (this.page_ + 1) + "/" + this.apdat_.notesList_.Length);
                this.Draw_titleBarArrow(g, 180, 180);
                this.apdat_.DrawBox(g, TYPE_MATCHEND, TYPE_TRAINING_COMBI_DIC, 203, 202);
                // textLay_ is drawn without a null check, so it has to be built before this type
                // is shown.
                this.textLay_.Draw(g, 48f, 78f);
            }
            else if (this.type_ == TYPE_USER_SEND)
            {
                if (this.processStep_ == 0)
                {
                    this.apdat_.DrawWindow(g, 223, 174, WINDOW_OFFSET_Y, "お問合せ", -12);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("お名前", 18f, 55f);
                    this.apdat_.DrawBox(g, 18, TYPE_TRAINING_COMBI_ALL_FROMINFO, 223, TYPE_TEAM_INFO);
                    // value1_ is the focused field: 0 name, 1 message, 2 send button. The focused
                    // field gets a highlight fill and a cursor sprite.
                    if (this.value1_ == 0)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(21f, 72f, 199f, 15f);
                        this.apdat_.resCom_.DrawSeb(g, 16f, 80f, 63);
                    }
                    // An empty or null name is shown as a red prompt in the name box. A set name
                    // is drawn in black, clipped to the box so a long name cannot spill outside.
                    g.SetColor(((this.sendName_ != null) && (java.lang.StringEx.Length(this.sendName_) != 0)) ? SC_WINDOW_BLACK : Graphics.GetColorOfRGB(255, 0, 0));
                    if ((this.sendName_ == null) || (java.lang.StringEx.Length(this.sendName_) == 0))
                    {
                        g.DrawString("名前を入力してください", 26f, 74f);
                    }
                    else
                    {
                        g.SetClip(20f, 71f, 218f, 17f);
                        g.DrawString(this.sendName_, 26f, 74f);
                        g.ClearClip();
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("お問合せ内容", 18f, 94f);
                    this.apdat_.DrawBox(g, 18, TYPE_LUCKYTARGET_GETCHARA, 223, 173);
                    if (this.value1_ == 1)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(21f, 112f, 199f, 69f);
                        this.apdat_.resCom_.DrawSeb(g, 19f, 121f, 63);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    // The message body is drawn only once textLay_ exists.
                    if (this.textLay_ != null)
                    {
                        this.textLay_.Draw(g, 24f, 113f);
                    }
                    g.SetColor(SC_WINDOW_BLACK);
                    // The send button is highlighted only when value1_ is 2.
                    this.Draw_btmMsg(g, "送信", DEF_WSIZE_W5, this.value1_ == 2, this.value1_ == 2);
                }
                else if ((this.processStep_ == 1) && (this.th_ != null))
                {
                    string sendingText = "データを送信しています";
                    // Builds four trailing characters: one dot for every 4 frames of frame_,
                    // padded with spaces, so the text keeps the same length. At frame_ 9 there are
                    // 2 dots and 2 spaces; from frame 16 on, all four are dots.
                    for (int dot = 0; dot < 4; dot++)
                    {
                        if (dot < (this.frame_ / 4))
                        {
                            sendingText = sendingText + ".";
                        }
                        else
                        {
                            sendingText = sendingText + " ";
                        }
                    }
                    TextLayout.Draw(g, sendingText, 30f, 115f, 180f, 32f, Graphics.GetColorOfRGB(6, 6, 6), 6, TYPE_LEAGUESELECT_NEW);
                }
            }
            else if (this.type_ == TYPE_RECOVERY_RECEIVE)
            {
                if ((this.processStep_ == 1) && (this.th_ != null))
                {
                    // Resets the drawing origin to 0,0 before the window is drawn, so the window
                    // is placed in unshifted coordinates.
                    g.SetOrigin(0, 0);
                    this.apdat_.DrawWindow(g, DEF_WSIZE_W7, 110, 0, "メッセージ");
                    this.apdat_.DrawBox(g, 26, 90, 213, 148);
                    string queryText = "サーバーに問合せています";
                    // Same dot animation as the sending screen, driven by frame_ / 4.
                    for (int dot = 0; dot < 4; dot++)
                    {
                        if (dot < (this.frame_ / 4))
                        {
                            queryText = queryText + ".";
                        }
                        else
                        {
                            queryText = queryText + " ";
                        }
                    }
                    TextLayout.Draw(g, queryText, 30f, 115f, 180f, 32f, Graphics.GetColorOfRGB(6, 6, 6), 6, TYPE_LEAGUESELECT_NEW);
                }
            }
            else if (this.type_ == TYPE_HTTP_CONNECT_ERR)
            {
                this.apdat_.DrawWindow(g, 190, 180, WINDOW_OFFSET_Y, "メッセージ");
                this.apdat_.DrawBox(g, TYPE_LEAGUESELECT_NEW, TYPE_TRAINING_EF3, 206, 181);
                this.textLay_.Draw(g, 40f, 78f);
                this.Draw_btmMsg(g, "了解", 198);
            }
            else
            {
                // This type has no drawing here.
                if (this.type_ == TYPE_REVIEW)
                {
                    return;
                }
                // Announcement board. The whole board is drawn offsetY (20) pixels higher than its
                // base coordinates, and its contents scroll 16 pixels per step of scrollValue_.
                if (this.type_ == TYPE_ANNOUNCE_NETBATTLE)
                {
                    int offsetY = 20;
                    int scroll = this.scrollValue_ * -16;
                    int top = 0 + scroll;
                    baseX = 28;
                    baseY = TYPE_SPONSOR_TOP;
                    int width = 184;
                    int height = 172;
                    // Three nested one-pixel outlines, each inset by one more pixel, form the
                    // frame. A gradient fills the inside.
                    g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INITBUILD, TYPE_UnityShow, 176));
                    g.DrawRect(baseX, baseY - offsetY, width - 1, height - 1);
                    g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                    g.DrawRect(baseX + 1, (baseY + 1) - offsetY, width - 3, height - 3);
                    g.SetColor(Graphics.GetColorOfRGB(DEF_WSIZE_H1, 226, 255));
                    g.DrawRect(baseX + 2, (baseY + 2) - offsetY, width - 5, height - 5);
                    Draw_gradationBack(g, baseX + 3, ((baseX + width) - 6) + 2, (baseY + 3) - offsetY, (((baseY + height) - 6) + 2) - offsetY, TYPE_UnityShow, 215, 255, TYPE_LUCKYTARGET, 166, 255);
                    baseY = TYPE_TRAINING_TOP;
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString("本日のおしらせ", 120f, baseY - offsetY, 2);
                    int hishoY = TYPE_TENANT_STRENGTH;
                    this.Draw_miniPresidentAndHisho(g, TYPE_TRAINING_TOP, 187, hishoY - offsetY, 0, 1, 2, 0);
                    // A second, lighter gradient band forms the scrolling text area under the
                    // heading, ANSTR_DISPWIN_H pixels tall.
                    Draw_gradationBack(g, baseX + 7, ((baseX + width) - 14) + 7, (baseY + 16) - offsetY, ((baseY + 16) + ANSTR_DISPWIN_H) - offsetY, 209, 237, 255, 200, 224, 255);
                    if (GameDefines.ISForShenHe)
                    {
                        int margin = 8;
                        // Text is clipped to the band, inset by 4 pixels (half of margin) at the
                        // top and 8 pixels shorter overall.
                        int clipY = (baseY + 16) + (margin / 2);
                        int clipH = ANSTR_DISPWIN_H - margin;
                        g.ClipRect(0f, clipY - offsetY, 240f, clipH, true);
                        baseY = top;
                        y = baseY;
                        int strIndex = 0;
                        for (int index = 0; index < this.anStrDataAry.Size(); index++)
                        {
                            // Each anStrDataAry entry is an int array: [0] kind, [1] the height it
                            // takes up, optionally [2] a colour and [3] a font size. The font size
                            // applies only when En() is true.
                            int[] lineData = (int[]) this.anStrDataAry.ElementAt(index);
                            int kind = lineData[0];
                            int lineHeight = lineData[1];
                            if ((kind == 0) && (strIndex < this.anStrAry.Size()))
                            {
                                if (lineData.Length >= 3)
                                {
                                    g.SetColor(lineData[2]);
                                }
                                else
                                {
                                    g.SetColor(SC_WINDOW_BLACK);
                                }
                                int fontSize = 12;
                                if (En() && (lineData.Length >= 4))
                                {
                                    PushFontSize(g, lineData[3]);
                                    fontSize = lineData[3];
                                }
                                string str = (string) this.anStrAry.ElementAt(strIndex);
                                strIndex++;
                                // A smaller font is pushed down by half the difference from 12 so
                                // its line stays centred. Size 8 moves the line down by 2 pixels.
                                g.DrawString2(str, 120f, (y + ((12 - fontSize) / 2)) - offsetY, 2);
                                if (En() && (lineData.Length >= 4))
                                {
                                    BackFontSize(g);
                                }
                            }
                            // y advances by each entry's height whatever its kind, even once the
                            // string list has run out, so the layout keeps its spacing.
                            y += lineHeight;
                        }
                        g.DrawString2("欢迎进入冠军足球2", 120f, (y + 20) - offsetY, 2);
                        g.PopClip();
                    }
                    else
                    {
                        int margin = 8;
                        int clipY = (baseY + 16) + (margin / 2);
                        int clipH = ANSTR_DISPWIN_H - margin;
                        g.ClipRect(0f, clipY - offsetY, 240f, clipH, true);
                        // The full layout starts TYPE_TENANT_INFO below the scroll position and
                        // draws every entry kind. Kinds 0 and 1 each consume items in order from
                        // their own list.
                        baseY = top + TYPE_TENANT_INFO;
                        y = baseY;
                        int strIndex = 0;
                        int layoutIndex = 0;
                        for (int index = 0; index < this.anStrDataAry.Size(); index++)
                        {
                            int[] lineData = (int[]) this.anStrDataAry.ElementAt(index);
                            int kind = lineData[0];
                            int lineHeight = lineData[1];
                            // Kind 0 draws the next plain string from anStrAry, centred at x 120.
                            if (kind == 0)
                            {
                                if (strIndex < this.anStrAry.Size())
                                {
                                    if (lineData.Length >= 3)
                                    {
                                        g.SetColor(lineData[2]);
                                    }
                                    else
                                    {
                                        g.SetColor(SC_WINDOW_BLACK);
                                    }
                                    int fontSize = 12;
                                    if (En() && (lineData.Length >= 4))
                                    {
                                        PushFontSize(g, lineData[3]);
                                        fontSize = lineData[3];
                                    }
                                    string str = (string) this.anStrAry.ElementAt(strIndex);
                                    strIndex++;
                                    g.DrawString2(str, 120f, (y + ((12 - fontSize) / 2)) - offsetY, 2);
                                    if (En() && (lineData.Length >= 4))
                                    {
                                        BackFontSize(g);
                                    }
                                }
                            }
                            else if (kind == 1)
                            {
                                if (layoutIndex < this.anStrAryEn.Size())
                                {
                                    if (lineData.Length >= 3)
                                    {
                                        g.SetColor(lineData[2]);
                                    }
                                    else
                                    {
                                        g.SetColor(SC_WINDOW_BLACK);
                                    }
                                    TextLayout layout = (TextLayout) this.anStrAryEn.ElementAt(layoutIndex);
                                    layout.Draw(g, (baseX + 7) + 3, y - offsetY);
                                    layoutIndex++;
                                }
                            }
                            else if (kind == 3)
                            {
                                this.Draw_dottedLine(g, TYPE_TRADE_TOP, 174, y - offsetY, Graphics.GetColorOfRGB(TYPE_TRADE_CHECK, TYPE_USER_SEND, 252), 3, 2);
                            }
                            else if (kind == 4)
                            {
                                FriendData friendData = FriendData.GetInstance();
                                friendData.resFriend_.seb[2].DrawFrame(g, 133f, (((((y + 30) - 18) - 4) + 1) + 7) - offsetY, friendData.resFriend_.img, 0, -1);
                            }
                            else if (kind == 5)
                            {
                                int iconX = TYPE_SUPERVISOR_YEAREND;
                                int iconY = y;
                                g.ClipRect(iconX, (iconY - 1) - offsetY, 200f, 19f, true);
                                this.apdat_.resCom_.seb[TYPE_REVIEW].DrawFrame(g, iconX + 8, (iconY + 26) - offsetY, this.apdat_.resCom_.img, 0, -1);
                                g.PopClip();
                                g.SetColor(SC_WINDOW_BLACK);
                                g.DrawString(SHOP_NAME[0], iconX + 28, (iconY + 3) - offsetY);
                            }
                            else if (kind == 6)
                            {
                                int iconX = TYPE_SUPERVISOR_YEAREND;
                                int iconY = y;
                                g.DrawImage(this.apdat_.resCom_.img[259], iconX, iconY - offsetY);
                                g.SetColor(SC_WINDOW_BLACK);
                                g.DrawString(SHOP_NAME[2], iconX + 29, (iconY + 3) - offsetY);
                            }
                            y += lineHeight;
                        }
                        g.PopClip();
                    }
                    // The scroll bar reflects scrollValue_ out of ELEMENT_NUM - 1 positions, with
                    // ELEMENT_DISPNUM entries visible.
                    this.apdat_.DrawVerticalScroll2(g, 201, TYPE_TRADE_SCOUTLVUP - offsetY, 5, 141, this.scrollValue_, ELEMENT_NUM - 1, ELEMENT_DISPNUM);
                    // The arrow sprite blinks: it is visible for 15 frames of every 25.
                    if ((this.frame_ % 25) < 15)
                    {
                        this.apdat_.DrawSeb(g, 201, 209 - offsetY, this.apdat_.resCom_.seb[TYPE_TRADE_SUCCESS], this.apdat_.resCom_.img[TYPE_TENANT_VAC], 0);
                    }
                    GameView.AddTouch(2, TouchOption.Create(2));
                    // An extra touch area with margins is added on every platform except iOS.
                    if (!MyConfig.IsiOSAppli())
                    {
                        GameView.AddTouch(g, 4, TYPE_FAN_GET_FANBONUS, 196, 156, TYPE_TRAINING_EF3, 21, TouchOption.Create().Margin(10, 10, 10, 5));
                    }
                    // Selects button entry 1 before reading it. A link image is shown only when
                    // that entry's URL_IsShowButton equals "1".
                    GameDefines.ButtonsIndex = 1;
                    if (GameDefines.Buttons[GameDefines.ButtonsIndex].URL_IsShowButton == "1")
                    {
                        // subFrame_site grows by 0.15 each frame and wraps to 0 once it reaches
                        // 3.8. Its integer part picks images 302 to 305, a loop of about 27
                        // frames. The touch area takes the current image's size.
                        Image siteImage = this.apdat_.resCom_.img[302 + (int) this.subFrame_site];
                        g.DrawImage(siteImage, 42f, 196f);
                        GameView.AddTouch(g, 4, TYPE_FAN_GET_FANBONUS, 196, siteImage.GetWidth(), siteImage.GetHeight(), 2293760);
                        this.subFrame_site = !(this.subFrame_site >= 3.8f) ? this.subFrame_site + 0.15f : 0f;
                    }
                }
                else if (this.type_ == TYPE_ANNOUNCE_NETBATTLE_GETCOIN)
                {
                    string title = "報告";
                    int flags = WNDFLAG_BOX;
                    // DrawWindow returns the window rectangle. The WNDRET_ indices read its box
                    // and outer edges, and all positions below are relative to them.
                    int[] rect = this.DrawWindow(g, 214, TYPE_RECOVERY_RECEIVE, title, 6, 4, 7, 0, flags);
                    g.DrawImage(this.apdat_.resCom_.img[273], rect[WNDRET_BOX_LEFT] + 4, rect[WNDRET_BOX_TOP] + 6);
                    int lineX = rect[WNDRET_BOX_LEFT] + TYPE_SPONSOR2;
                    int lineY = rect[WNDRET_BOX_TOP] + TYPE_TENANT_VAC;
                    // SetWinCharaJamp fills WIN_CHA with anime, jump and frame for frame2_. Only
                    // anime 4 and 0 keep their jump; any other anime falls back to a still pose.
                    // Every kept pose uses frame 0.
                    SetWinCharaJamp(this.frame2_, 11, -12, 12);
                    int charaAnime = WIN_CHA[0];
                    int charaJump = WIN_CHA[1];
                    int charaFrame = WIN_CHA[2];
                    if (charaAnime == 4)
                    {
                        charaFrame = 0;
                    }
                    else if (charaAnime == 0)
                    {
                        charaFrame = 0;
                    }
                    else
                    {
                        charaAnime = 0;
                        charaFrame = 0;
                        charaJump = 0;
                    }
                    int spacingX = 14;
                    int spacingY = 10;
                    // The two rows in gladLine hold the cheering players. The YOROKOBI_LINE entry
                    // for their total count says, in element 2, whether the top row is shifted
                    // half a spacing left.
                    int total = this.gladLine[0].Size() + this.gladLine[1].Size();
                    int shiftRow = YOROKOBI_LINE[total][2];
                    for (int row = 0; row < this.gladLine.Length; row++)
                    {
                        for (int col = 0; col < this.gladLine[row].Size(); col++)
                        {
                            int rowWidth = (this.gladLine[row].Size() - 1) * spacingX;
                            // Columns are laid out right to left, centred on lineX, 14 pixels
                            // apart. With 3 players the row spans 28 pixels: column 0 at lineX +
                            // 14 and column 2 at lineX - 14. Row 0 sits 10 pixels above row 1.
                            x = GameUtil.RateConvert(col, 0, this.gladLine[row].Size() - 1, lineX + (rowWidth / 2), lineX - (rowWidth / 2), true);
                            y = lineY + ((row - 1) * spacingY);
                            if ((shiftRow == 1) && (row == 0))
                            {
                                x += -spacingX / 2;
                            }
                            PlayerData player = (PlayerData) this.gladLine[row].ElementAt(col);
                            if (this.udat_ == null)
                            {
                                this.udat_ = UserData.GetInstance();
                            }
                            // A null slot borrows the first team member. If the team is empty the
                            // slot is skipped.
                            if ((player == null) && (this.udat_.memberPDataist_.Size() > 0))
                            {
                                player = (PlayerData) this.udat_.memberPDataist_.ElementAt(0);
                            }
                            if (player == null)
                            {
                                continue;
                            }
                            int faceImg = 24;
                            // Face lookup and drawing sit in a try block, so an exception for one
                            // player is ignored and the other players are still drawn.
                            try
                            {
                                faceImg = player.GetFaceImg();
                                this.apdat_.DrawSeb(g, x - 1, y + 1, this.apdat_.resCom_.seb[0], this.apdat_.resCom_.img[2], 4);
                                this.udat_.SetDispPlayerData(charaAnime, this.udat_.selectUniform_, faceImg, charaFrame, 1);
                                this.udat_.DrawDispPlayer(g, x, y + charaJump);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    lineX = rect[WNDRET_BOX_LEFT] + 14;
                    lineY = rect[WNDRET_BOX_TOP] + 15;
                    int matchParam0 = this.apdat_.frmGame_.matchParam_[0];
                    int matchParam1 = this.apdat_.frmGame_.matchParam_[1];
                    // Coins are the sum of the first two matchParam_ values, clamped to between 1
                    // and ItemTopSelect_Value. A sum of 0 still shows 1.
                    int coinNum = AppData.Clamp(matchParam0 + matchParam1, 1, ItemTopSelect_Value);
                    // When Jp() is true, an extra image follows the number. Otherwise the icon and
                    // number move 13 pixels right and the extra image is not drawn.
                    if (Jp())
                    {
                        this.apdat_.DrawSeb(g, lineX + 3, lineY + 2, this.apdat_.resCom2_.seb[4], this.apdat_.resCom2_.img[7], 0);
                        this.apdat_.DrawNumImage(g, 31, (long) coinNum, (lineX + 21) + 6, (lineY + 3) - 2, 0, 2);
                        g.DrawImage(this.apdat_.resCom2_.img[10], lineX + TYPE_MATCH_VICTORY, (lineY + 3) - 2);
                    }
                    else
                    {
                        int shift = 13;
                        this.apdat_.DrawSeb(g, (lineX + 3) + shift, lineY + 2, this.apdat_.resCom2_.seb[4], this.apdat_.resCom2_.img[7], 0);
                        this.apdat_.DrawNumImage(g, 31, (long) coinNum, ((lineX + 21) + 6) + shift, (lineY + 3) - 2, 0, 2);
                    }
                    // The coin sparkle plays from frame 30 until TYPE_SPONSOR2, advancing one
                    // frame every 4. Sound 23 plays only on frame 30, so it sounds once.
                    if ((this.frame_ >= 30) && (this.frame_ < TYPE_SPONSOR2))
                    {
                        int coinFrame = (this.frame_ - 30) / 4;
                        this.apdat_.DrawSeb(g, lineX + TYPE_LEAGUEINFO, ((lineY + 8) + 5) - 6, this.apdat_.resCom2_.seb[5], this.apdat_.resCom2_.img[8], coinFrame);
                        if (this.frame_ == 30)
                        {
                            this.apdat_.PlaySe(23);
                        }
                    }
                    // When Jp() is false, the bonus label moves 6 pixels left and is drawn at font
                    // size 8, one pixel lower.
                    if (Jp())
                    {
                        g.DrawImage(this.apdat_.resCom_.img[272], rect[WNDRET_BOX_LEFT] + TYPE_SHOPPING_TOP, rect[WNDRET_BOX_TOP] + 13);
                        g.SetColor(SC_WINDOW_BLUE);
                        g.DrawString(LF("10,,+1"), "NET対戦ﾎﾞｰﾅｽ", rect[WNDRET_BOX_LEFT] + TYPE_REVIEW, rect[WNDRET_BOX_TOP] + 19, 1);
                    }
                    else
                    {
                        int shift = -6;
                        g.DrawImage(this.apdat_.resCom_.img[272], (rect[WNDRET_BOX_LEFT] + TYPE_SHOPPING_TOP) + shift, rect[WNDRET_BOX_TOP] + 13);
                        g.SetColor(SC_WINDOW_BLUE);
                        PushFontSize(g, 8);
                        g.DrawString("NET対戦ﾎﾞｰﾅｽ", ((rect[WNDRET_BOX_LEFT] + TYPE_REVIEW) + shift) - 2, (rect[WNDRET_BOX_TOP] + 19) + 1, 1);
                        BackFontSize(g);
                    }
                    lineY = rect[WNDRET_BOX_TOP] + TYPE_FAN_FANACT_EF3;
                    // The message is revealed by a clip whose height equals frame_, one pixel per
                    // frame, capped at the space left below lineY on the screen.
                    int clipH = this.frame_;
                    if (clipH > (MyConfig.SCREEN_HEIGHT - lineY))
                    {
                        clipH = MyConfig.SCREEN_HEIGHT - lineY;
                    }
                    g.SetClip(0f, lineY, 240f, clipH);
                    string message = LT("<co=0070FF>コイン<0>枚</co><br>入手できました。");
                    // The pattern's placeholder is replaced with the coin count as text before
                    // layout.
                    message = StringUtil.Replace(message, java.lang.JString.ValueOf(coinNum));
                    TextLayout.Draw(g, message, rect[WNDRET_BOX_LEFT] + TYPE_FADE_OUT2, lineY, 120f, 30f, SC_WINDOW_BLACK, 4, 2);
                    g.ClearClip();
                    // The confirm cursor appears from frame 50, with its own animation counted
                    // from there.
                    if (this.frame_ >= 50)
                    {
                        this.Draw_btmCursor(g, (rect[WNDRET_RIGHT] - 17) - 4, (rect[WNDRET_BOTTOM] - 14) - 4, this.frame_ - 50);
                    }
                    GameView.AddTouch(2);
                }
                else if (this.type_ == TYPE_MATCH_FRIENDAPPLY)
                {
                    this.apdat_.DrawWindow(g, 222, 170, 0, "フレンド申請");
                    this.apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);
                    WorldMapData mapData = WorldMapData.GetWorldMapDataFromTeamData(this.teamData_);
                    // The list counts as full at 10 friends. alreadyFriend is set only when the
                    // opponent's friend id is found in the list.
                    bool friendFull = FriendData.GetInstance().friendList_.Size() >= 10;
                    bool alreadyFriend = false;
                    if ((mapData.netBattleFriend_ != null) && (FriendData.GetInstance().GetFriend(mapData.netBattleFriend_.friendId_) != null))
                    {
                        alreadyFriend = true;
                    }
                    g.DrawImage(this.apdat_.resEvent_.img[11], 30f, 67f);
                    g.ClipRect(31f, 65f, 178f, 78f, true);
                    int slideX = 0;
                    int moveX = 10;
                    baseY = TYPE_UnityShow;
                    int myAnime = 0;
                    int myFrame = 0;
                    // value1_ picks which side animates: 0 the own players, 1 the rivals. That
                    // side alternates between anime 0 and 5 every 5 frames, except on page 2.
                    if ((this.page_ != 2) && (this.value1_ == 0))
                    {
                        if (((this.frame_ % 10) / 5) == 0)
                        {
                            myAnime = 0;
                            myFrame = 0;
                        }
                        else
                        {
                            myAnime = 5;
                            myFrame = 0;
                        }
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        PlayerData player = (PlayerData) this.udat_.matchDispList.ElementAt(k);
                        // Own players are drawn leftward, 15 pixels apart from TYPE_WORLDMAP;
                        // rivals rightward from 140. slideX is 0, so neither side is offset.
                        x = (TYPE_WORLDMAP + (-15 * k)) + slideX;
                        y = baseY;
                        // On page 2 the two lead players walk moveX (10) pixels toward each other
                        // between MATCHFAP_ANIME[2][0] and [1], using frames (frame_ % 20) / 5.
                        // They stand until [2], then switch to anime 5, frame 1.
                        if ((k == 0) && (this.page_ == 2))
                        {
                            x += GameUtil.RateConvert(this.frame_, MATCHFAP_ANIME[this.page_][0], MATCHFAP_ANIME[this.page_][1], 0, moveX, true);
                            int anime = 0;
                            int frame = (this.frame_ % 20) / 5;
                            if (this.frame_ < MATCHFAP_ANIME[this.page_][0])
                            {
                                frame = 0;
                            }
                            else if (this.frame_ >= MATCHFAP_ANIME[this.page_][1])
                            {
                                if (this.frame_ < MATCHFAP_ANIME[this.page_][2])
                                {
                                    frame = 0;
                                }
                                else
                                {
                                    anime = 5;
                                    frame = 1;
                                }
                            }
                            this.udat_.SetDispPlayerData(anime, this.udat_.selectUniform_, player.GetFaceImg(), frame, 1);
                            this.udat_.DrawDispPlayer(g, x, y);
                        }
                        else
                        {
                            this.udat_.SetDispPlayerData(myAnime, this.udat_.selectUniform_, player.GetFaceImg(), myFrame, 1);
                            this.udat_.DrawDispPlayer(g, x, y);
                        }
                    }
                    int rivalAnime = 0;
                    int rivalFrame = 0;
                    if ((this.page_ != 2) && (this.value1_ == 1))
                    {
                        if (((this.frame_ % 10) / 5) == 0)
                        {
                            rivalAnime = 0;
                            rivalFrame = 0;
                        }
                        else
                        {
                            rivalAnime = 5;
                            rivalFrame = 0;
                        }
                    }
                    int rivalSpacing = 15;
                    TeamData team = this.teamData_;
                    for (int k = 0; k < 3; k++)
                    {
                        x = (140 + (rivalSpacing * k)) + -slideX;
                        y = baseY;
                        ServerPlayerData rival = (ServerPlayerData) this.ary1.ElementAt(k);
                        if ((k == 0) && (this.page_ == 2))
                        {
                            x += GameUtil.RateConvert(this.frame_, MATCHFAP_ANIME[this.page_][0], MATCHFAP_ANIME[this.page_][1], 0, -moveX, true);
                            int anime = 0;
                            int frame = (this.frame_ % 20) / 5;
                            if (this.frame_ < MATCHFAP_ANIME[this.page_][0])
                            {
                                frame = 0;
                            }
                            else if (this.frame_ >= MATCHFAP_ANIME[this.page_][1])
                            {
                                if (this.frame_ < MATCHFAP_ANIME[this.page_][2])
                                {
                                    frame = 0;
                                }
                                else
                                {
                                    anime = 5;
                                    frame = 1;
                                }
                            }
                            this.udat_.SetDispPlayerData(anime, team.bodyImg_, rival.faceImg_, frame, 2);
                            this.udat_.DrawDispPlayer(g, x, y);
                            // Once the lead players have met, the rival's greeting bubble bobs on
                            // a small parabola timed from MATCHFAP_ANIME[2][2].
                            if (this.frame_ >= MATCHFAP_ANIME[this.page_][2])
                            {
                                int jump = -((int) GameUtil.GetParabolaValue(4f, 6, this.frame_ - MATCHFAP_ANIME[this.page_][2]));
                                DrawFukidashi(g, "よろしく!", TYPE_REVIEW, (y - TYPE_MEMBER_EXPLAIN_P) + jump);
                            }
                        }
                        else
                        {
                            this.udat_.SetDispPlayerData(rivalAnime, team.bodyImg_, rival.faceImg_, rivalFrame, 2);
                            this.udat_.DrawDispPlayer(g, x, y);
                            // The lead rival's comment shows on page 0 after 15 frames and at once
                            // on page 1. The text is chosen by the opposite of value1_ and by
                            // value2_.
                            bool showComment = false;
                            if (k == 0)
                            {
                                if (this.page_ == 0)
                                {
                                    if (this.frame_ >= 15)
                                    {
                                        showComment = true;
                                    }
                                }
                                else if (this.page_ == 1)
                                {
                                    showComment = true;
                                }
                            }
                            if (showComment)
                            {
                                DrawFukidashi(g, MATCHFAP_RET_COMMENT[1 - this.value1_][this.value2_], x - 1, y - TYPE_MEMBER_EXPLAIN_P);
                            }
                        }
                    }
                    g.PopClip();
                    g.ClipRect(30f, 64f, 180f, 80f, true);
                    this.Draw_miniPresidentAndHisho(g, TYPE_TRAINING_TOP, 194, 143, 0, 1, 2, 0);
                    g.PopClip();
                    y = 166;
                    g.SetColor(SC_WINDOW_BLUE);
                    if (this.page_ == 0)
                    {
                        string result = string.Empty;
                        // The result line's first part depends on bit 4 of the team flag; its
                        // second part depends on value1_.
                        result += !BitUtil.Check(this.teamData_.flag_, 4) ? "NET対戦に" : "フレンド対戦に";
                        result += (this.value1_ != 0) ? "敗北" : "勝利";
                        result += "しました";
                        g.DrawString(result, 120f, y + 11, 2);
                    }
                    else if (this.page_ == 1)
                    {
                        // The full-list case is checked before the already-friend case. Both show
                        // a single confirm button instead of the yes and no pair.
                        if (friendFull)
                        {
                            y = 167;
                            g.DrawString("これ以上は申請できません", 120f, y, 2);
                            y = 194;
                            this.Draw_btmMsg_touch(g, "了解", TYPE_REVIEW, y - 2, true, true, 0);
                        }
                        else if (alreadyFriend)
                        {
                            y = 167;
                            g.DrawString("すでにフレンドです", 120f, y, 2);
                            y = 194;
                            this.Draw_btmMsg_touch(g, "了解", TYPE_REVIEW, y - 2, true, true, 0);
                        }
                        else
                        {
                            y = 159;
                            if (Jp())
                            {
                                g.DrawString(LT("<0>さんに", mapData.netBattleFriend_.name_), 120f, y, 2);
                                g.DrawString("フレンド申請しますか", 120f, y + 16, 2);
                            }
                            else
                            {
                                string question = LT("フレンド申請しますか");
                                question = StringUtil.Replace(question, mapData.netBattleFriend_.name_);
                                g.DrawString(LT("<0>さんに", mapData.netBattleFriend_.name_), 120f, y, 2);
                                g.DrawString(question, 120f, y + 16, 2);
                            }
                            y = 194;
                            // select_ 0 or 1 highlights the matching button; page 2 highlights
                            // neither.
                            bool selectYes = (this.page_ != 2) && (this.select_ == 0);
                            bool selectNo = (this.page_ != 2) && (this.select_ == 1);
                            this.Draw_btmMsg_touch(g, "申請する", TYPE_TENANT_LVUP, y - 2, selectYes, selectYes, 0);
                            this.Draw_btmMsg_touch(g, "申請しない", MOVETOBUS_END, y - 2, selectNo, selectNo, 1);
                        }
                    }
                    else if (this.page_ == 2)
                    {
                        g.DrawString("フレンド申請を行います", 120f, y + 11, 2);
                    }
                    // Only pages 0 and 2 show the bottom cursor, after the last MATCHFAP_ANIME
                    // entry for that page. Page 1 relies on its buttons.
                    if ((this.page_ == 0) || (this.page_ == 2))
                    {
                        int cursorStart = MATCHFAP_ANIME[this.page_][MATCHFAP_ANIME[this.page_].Length - 1];
                        if (this.frame_ >= cursorStart)
                        {
                            this.Draw_btmCursor(g, 214, 206, this.frame_ - cursorStart);
                        }
                    }
                    GameView.AddTouch(2, TouchOption.Create(2));
                }
                else if (this.type_ == TYPE_CH_CONNANNOUNCE)
                {
                    // Centres a 240 by 240 drawing area in the game view. A game width of 320
                    // gives an x origin of 40.
                    g.SetOrigin((this.view_.GetGameWidth() - 240) / 2, (this.view_.GetGameHeight() - 240) / 2);
                    this.Draw_connect(g, LT("通信中"), this.loopCounter_);
                }
                else if (this.type_ == TYPE_MIGRATION)
                {
                    // Migration drawing is handled entirely by Draw_migration.
                    this.Draw_migration(g);
                }
            }
        }
    }
}
