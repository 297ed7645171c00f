/*
 * Draws one frame of a post-match bonus panel for the entry at bonus_f_index in
 * data.HistoryData.bonus_f_data1, which is an untyped object array unpacked field by field. The
 * counter bonus_f_cnt is compared against the BONUS_F_CYCLE thresholds to move a row of characters
 * through phases: walking in, standing, performing the action chosen by playParams[4], standing
 * again and walking out. The same counter times the prize and trophy effects, the count-up of two
 * stat bars measured from BONUS_F_CYCLE[0] with the BONUS_F_CYCLE_MAIN offsets, and the switch of
 * the bottom text line. Drawing order matters: background, header and message box come first, then
 * the clipped character row, then the trophy and the stat rows on top.
 */
namespace form
{
    using friend;
    using game;
    using bririlin.unity.ui;
    using bririlin.unity.util;

    public partial class SoccerForm : MyFormBase
    {
        /// <summary>
        /// Draw_bonusFan never changes bonus_f_cnt or bonus_f_index, so the caller must advance
        /// both to animate the panel and to move to the next entry.
        /// </summary>
        private void Draw_bonusFan(Graphics g)
        {
            // An index at or past the list size draws nothing at all for this frame.
            if (this.bonus_f_index < data.HistoryData.bonus_f_data1.Size())
            {
                // Each entry is an object[] read up to slot 11 in a fixed order. Boxed ints are
                // java.lang.JInteger and are unwrapped with IntValue, so a slot holding a
                // different type fails at its cast.
                object[] entry = data.HistoryData.bonus_f_data1.ElementAt(this.bonus_f_index) as object[];
                int kind = ((java.lang.JInteger) entry[0]).IntValue();
                string msg = (string) entry[1];
                int msgWidth = ((java.lang.JInteger) entry[2]).IntValue();
                // playParams[3] is the character count for the row and playParams[4] selects the
                // main action; no other slot of playParams is read here.
                int[] playParams = (int[]) entry[3];
                int actorType = ((java.lang.JInteger) entry[4]).IntValue();
                int[] playerUids = (int[]) entry[5];
                int imageFlag = ((java.lang.JInteger) entry[6]).IntValue();
                // history, worldMap and powerTeam may each be null. Which of them is set decides
                // the message layout, the prize graphics and the bottom text further down.
                data.HistoryData history = (data.HistoryData) entry[7];
                data.WorldMapData worldMap = (data.WorldMapData) entry[8];
                int prizeIndex = ((java.lang.JInteger) entry[9]).IntValue();
                int prizeValue = ((java.lang.JInteger) entry[10]).IntValue();
                data.TeamData powerTeam = (data.TeamData) entry[11];
                int baseX;
                int baseY;
                int posX = 0;
                int posY = 0;
                int motion = 0;
                int anime = 0;
                // Background layers: a translucent outer panel, a one-pixel frame, a darker fill,
                // and a lighter band starting at y 94 behind the message box and the character
                // row.
                g.SetColor(Graphics.GetColorOfRGB(162, 204, 153, 128));
                g.FillRect(5f, 34f, 231f, 199f);
                g.SetColor(Graphics.GetColorOfRGB(106, 129, 78, 128));
                g.DrawRect(7f, 36f, 226f, 194f);
                g.SetColor(Graphics.GetColorOfRGB(108, 158, 107, 128));
                g.FillRect(8f, 37f, 225f, 193f);
                g.SetColor(Graphics.GetColorOfRGB(178, 236, 179, 128));
                g.FillRect(10f, 94f, 220f, 80f);
                // The two groups of three windows sit at x 40, 57, 74 and at x 176, 193, 210. The
                // fourth argument alternates 0, 1, 0 on the left and 1, 0, 1 on the right, so the
                // two groups mirror each other.
                for (int i = 0; i < 3; i++)
                {
                    this.udat_.gm_.Draw_timeMessageWindow(g, 40 + (17 * i), 222, i % 2, 120);
                }
                for (int i = 0; i < 3; i++)
                {
                    this.udat_.gm_.Draw_timeMessageWindow(g, 176 + (17 * i), 222, 1 - (i % 2), 120);
                }
                // teamId_[0] and teamId_[1] index tData_. Slot 0 is drawn on the left at x 60 and
                // slot 1 on the right at x 180, matching score_[0] and score_[1] below.
                data.TeamData homeTeam = this.apdat_.tData_[this.udat_.gm_.teamId_[0]];
                data.TeamData awayTeam = this.apdat_.tData_[this.udat_.gm_.teamId_[1]];
                // y steps down 17 pixels per header line: the title at 43, the names at 60 and the
                // scores at 77.
                int y = 43;
                g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                g.DrawString("試合ボーナス", 120f, (float) y, 2);
                y += 17;
                g.DrawString(homeTeam.name_, 60f, (float) y, 2);
                g.DrawString(awayTeam.name_, 180f, (float) y, 2);
                y += 17;
                this.apdat_.DrawNumImage(g, 30, (long) this.udat_.gm_.score_[0], 60, y, 0, 2);
                this.apdat_.DrawNumImage(g, 30, (long) this.udat_.gm_.score_[1], 180, y, 0, 2);
                this.apdat_.DrawSeb(g, 116, y, this.apdat_.resCom_.seb[36], this.apdat_.resCom_.img[103], 15);
                // The message box is centred on x 120 using the width from the entry. For msgWidth
                // 100 the outer frame starts at x 70 and is 99 wide; the inner frame and the fill
                // are each inset one more pixel and shrink to match.
                baseX = 120;
                baseY = 97;
                g.SetColor(Graphics.GetColorOfRGB(223, 223, 220));
                g.DrawRect((float) (baseX - (msgWidth / 2)), (float) baseY, (float) (msgWidth - 1), 19f);
                g.SetColor(Graphics.GetColorOfRGB(153, 152, 145));
                g.DrawRect((float) ((baseX - (msgWidth / 2)) + 1), (float) (baseY + 1), (float) ((msgWidth - 1) - 2), 17f);
                g.SetColor(Graphics.GetColorOfRGB(224, 255, 255));
                g.FillRect((float) ((baseX - (msgWidth / 2)) + 2), (float) (baseY + 2), (float) ((msgWidth - 1) - 3), 16f);
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                // Message text is centred when history or powerTeam is set. A world-map entry gets
                // the left-aligned layout only when both of those are null, and with all three
                // null no message text is drawn.
                if ((history != null) || (powerTeam != null))
                {
                    g.DrawString(msg, 120f, (float) (baseY + 4), 2);
                }
                else if (worldMap != null)
                {
                    // boxWidth is the measured text width plus 6 and then 15. The text starts at
                    // 120 minus half of it, and the icon sits 8 pixels in from the right end and
                    // 15 pixels lower. The icon uses index 0 before BONUS_F_CYCLE[1] and index 1
                    // from then on.
                    int boxWidth = (g.GetFont(null).StringWidth(msg) + 6) + 15;
                    int index = (this.bonus_f_cnt < BONUS_F_CYCLE[1]) ? 0 : 1;
                    this.apdat_.DrawSeb(g, (120 + (boxWidth / 2)) - 8, (baseY + 2) + 15, this.apdat_.resCom2_.seb[9], this.apdat_.resCom2_.img[55], index);
                    g.DrawString(msg, (float) (120 - (boxWidth / 2)), (float) (baseY + 4), 1);
                }
                // imageFlag 1 takes precedence: a fixed image is shown and the kind 1 and kind 3
                // prize drawing is skipped.
                if (imageFlag == 1)
                {
                    g.DrawImage(this.apdat_.resCom_.img[177], 88f, 119f);
                }
                else if ((kind == 1) && (worldMap != null))
                {
                    // The prize appears only once the main phase begins at BONUS_F_CYCLE[1].
                    // During the first 12 frames of that phase a burst is overlaid; (elapsed % 12)
                    // / 3 gives frames 0, 1, 2 and 3, three frames each.
                    if (this.bonus_f_cnt >= BONUS_F_CYCLE[1])
                    {
                        int prizeX = 120;
                        int prizeY = 122;
                        worldMap.Draw_prize(g, prizeX, prizeY, prizeIndex, prizeValue);
                        int elapsed = this.bonus_f_cnt - BONUS_F_CYCLE[1];
                        if ((elapsed >= 0) && (elapsed < 12))
                        {
                            int effectFrame = (elapsed % 12) / 3;
                            this.apdat_.DrawSeb(g, prizeX, prizeY + 6, this.apdat_.resCom2_.seb[5], this.apdat_.resCom2_.img[8], effectFrame);
                        }
                    }
                }
                else if ((kind == 3) && ((worldMap != null) && (this.bonus_f_cnt >= BONUS_F_CYCLE[1])))
                {
                    // kind 3 shares the timing and burst of kind 1 but draws through
                    // Draw_battleBonus instead of Draw_prize.
                    int prizeX = 120;
                    int prizeY = 122;
                    worldMap.Draw_battleBonus(g, prizeX, prizeY, prizeIndex, prizeValue);
                    int elapsed = this.bonus_f_cnt - BONUS_F_CYCLE[1];
                    if ((elapsed >= 0) && (elapsed < 12))
                    {
                        int effectFrame = (elapsed % 12) / 3;
                        this.apdat_.DrawSeb(g, prizeX, prizeY + 6, this.apdat_.resCom2_.seb[5], this.apdat_.resCom2_.img[8], effectFrame);
                    }
                }
                // Characters and their shadows are clipped to the rectangle at (14, 84), 211 by
                // 94, so the walk-in and walk-out start and end outside the visible area. The clip
                // is popped right after the character loop, before the trophy and stat rows are
                // drawn.
                g.ClipRect(14f, 84f, 211f, 94f, true);
                int playerCount = playParams[3];
                // Each character is 14 pixels wide, the gap between characters comes from
                // RateConvert on the count, and rowWidth is the total span. With one character
                // rowWidth is 14 and that character sits exactly at posX. With two characters and
                // a gap of 4, rowWidth is 32 and the characters land at posX - 9 and posX + 9.
                int spacing = GameUtil.RateConvert(playerCount, 3, 7, 5, 1, true);
                int rowWidth = (playerCount * 14) + ((playerCount - 1) * spacing);
                int shadowOffset = 0;
                baseY = 163;
                // Walk-in phase: posX is driven by RateConvert from 7 - rowWidth/2, where the last
                // character's x is 0, toward the centre at 120. Motion is 11, and anime cycles 0
                // to 3, changing every four frames.
                if (this.bonus_f_cnt < BONUS_F_CYCLE[0])
                {
                    posX = GameUtil.RateConvert(this.bonus_f_cnt, 0, BONUS_F_CYCLE[0], 7 - (rowWidth / 2), 120, true);
                    posY = baseY;
                    motion = 11;
                    anime = (this.bonus_f_cnt % 16) / 4;
                }
                else if (this.bonus_f_cnt < BONUS_F_CYCLE[1])
                {
                    // First standing phase, between BONUS_F_CYCLE[0] and BONUS_F_CYCLE[1]: the row
                    // is centred in the idle pose.
                    posX = 120;
                    posY = baseY;
                    motion = 0;
                    anime = 0;
                }
                else if (this.bonus_f_cnt < BONUS_F_CYCLE[2])
                {
                    posX = 120;
                    // The main action phase, between BONUS_F_CYCLE[1] and BONUS_F_CYCLE[2], picks
                    // the group animation from playParams[4]. Values 0 to 6 each have a branch.
                    int mainType = playParams[4];
                    if (mainType == 0)
                    {
                        // This is a repeating hop. The 20-frame cycle is shifted by 3, so jumpTime
                        // runs from -3 to 16. The offset is the running sum v*t + a*t*(t+1)/2,
                        // with v and a from SetVStop and SetAStop. Any result greater than baseY,
                        // which is below the ground line on screen, is clamped back to baseY.
                        int jumpTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % 20;
                        jumpTime -= 3;
                        float initVel = GameUtil.SetVStop(-10f, 7);
                        float accel = GameUtil.SetAStop(-10f, 7);
                        posY = (int) ((baseY + (initVel * jumpTime)) + (((accel * jumpTime) * (jumpTime + 1)) / 2f));
                        if (posY > baseY)
                        {
                            posY = baseY;
                        }
                        // Motion is 4 while airborne and 0 on the ground; modes 3 and 4 use the
                        // same test.
                        if (posY < baseY)
                        {
                            motion = 4;
                        }
                        else
                        {
                            motion = 0;
                        }
                        anime = 0;
                    }
                    else if (mainType == 1)
                    {
                        // Mode 1 holds motion 13 and raises the shadow one pixel through
                        // shadowOffset.
                        posY = baseY;
                        motion = 13;
                        anime = 0;
                        shadowOffset = -1;
                    }
                    else if (mainType == 2)
                    {
                        posY = baseY;
                        motion = 1;
                        // The last entry of SEB_H_KICK_ANIME is the cycle length, and its first
                        // three entries are rising thresholds for anime 0, 1 and 2. A time at or
                        // past the third threshold matches no branch and keeps anime at its
                        // initial 0.
                        int kickTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % Player.SEB_H_KICK_ANIME[Player.SEB_H_KICK_ANIME.Length - 1];
                        if (kickTime < Player.SEB_H_KICK_ANIME[0])
                        {
                            anime = 0;
                        }
                        else if (kickTime < Player.SEB_H_KICK_ANIME[1])
                        {
                            anime = 1;
                        }
                        else if (kickTime < Player.SEB_H_KICK_ANIME[2])
                        {
                            anime = 2;
                        }
                    }
                    else if (mainType == 3)
                    {
                        // Mode 3 uses the same hop as mode 0. It differs in the per-character
                        // loop, where the two halves face each other and the middle pair keep a
                        // fixed pose, and in the trophy drawn after the clip.
                        int jumpTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % 20;
                        jumpTime -= 3;
                        float initVel = GameUtil.SetVStop(-10f, 7);
                        float accel = GameUtil.SetAStop(-10f, 7);
                        posY = (int) ((baseY + (initVel * jumpTime)) + (((accel * jumpTime) * (jumpTime + 1)) / 2f));
                        if (posY > baseY)
                        {
                            posY = baseY;
                        }
                        if (posY < baseY)
                        {
                            motion = 4;
                        }
                        else
                        {
                            motion = 0;
                        }
                        anime = 0;
                    }
                    else if (mainType == 4)
                    {
                        // BP_HJGROTATE_TIME follows the same layout: its last entry is the cycle
                        // length, and the arc spans entry 0 to entry 1. The height from
                        // GetParabolaValue is negated because screen y grows downward, and any
                        // position below baseY is clamped back to the ground.
                        int rotateTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % data.HistoryData.BP_HJGROTATE_TIME[data.HistoryData.BP_HJGROTATE_TIME.Length - 1];
                        int height = (int) GameUtil.GetParabolaValue(10f, data.HistoryData.BP_HJGROTATE_TIME[1] - data.HistoryData.BP_HJGROTATE_TIME[0], rotateTime - data.HistoryData.BP_HJGROTATE_TIME[0]);
                        posY = baseY + (-1 * height);
                        if (posY > baseY)
                        {
                            posY = baseY;
                        }
                        if (posY < baseY)
                        {
                            motion = 4;
                        }
                        else
                        {
                            motion = 0;
                        }
                        anime = 0;
                    }
                    else if (mainType == 5)
                    {
                        posY = baseY;
                        motion = 1;
                        // BP_KICKSAVE_TIME has the same layout as the kick table: the last entry
                        // is the cycle length, and entries 0 to 2 are thresholds for anime 0 to 2.
                        int saveTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % data.HistoryData.BP_KICKSAVE_TIME[data.HistoryData.BP_KICKSAVE_TIME.Length - 1];
                        if (saveTime < data.HistoryData.BP_KICKSAVE_TIME[0])
                        {
                            anime = 0;
                        }
                        else if (saveTime < data.HistoryData.BP_KICKSAVE_TIME[1])
                        {
                            anime = 1;
                        }
                        else if (saveTime < data.HistoryData.BP_KICKSAVE_TIME[2])
                        {
                            anime = 2;
                        }
                    }
                    else if (mainType == 6)
                    {
                        posY = baseY;
                        // Mode 6 alternates motion 5 and motion 0 every 4 frames, an 8-frame
                        // cycle. In the loop below, the right half of the row is also turned to
                        // direction 2.
                        int blinkSpan = 4;
                        int blinkTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % (blinkSpan * 2);
                        anime = 0;
                        if (blinkTime < blinkSpan)
                        {
                            motion = 5;
                        }
                        else
                        {
                            motion = 0;
                        }
                    }
                }
                else if (this.bonus_f_cnt < BONUS_F_CYCLE[3])
                {
                    // Second standing phase, between BONUS_F_CYCLE[2] and BONUS_F_CYCLE[3].
                    posX = 120;
                    posY = baseY;
                    motion = 0;
                    anime = 0;
                }
                else if (this.bonus_f_cnt < BONUS_F_CYCLE[4])
                {
                    // The walk-out mirrors the walk-in. posX heads from 120 toward 232 +
                    // rowWidth/2, where the first character's x works out to 239, beyond the clip
                    // edge.
                    posX = GameUtil.RateConvert(this.bonus_f_cnt, BONUS_F_CYCLE[3], BONUS_F_CYCLE[4], 120, 232 + (rowWidth / 2), true);
                    posY = baseY;
                    motion = 11;
                    anime = (this.bonus_f_cnt % 16) / 4;
                }
                // Each iteration starts from the shared phase result, so an override applied to
                // one character does not carry into the next.
                int playerImgId = 0;
                int uniformImgId = 0;
                int playerMotion = motion;
                int playerDir = 0;
                int playerAnime = anime;
                int playerY = 0;
                for (int idx = 0; idx < playerCount; idx++)
                {
                    playerMotion = motion;
                    playerDir = 1;
                    playerAnime = anime;
                    playerY = posY;
                    // actorType selects whose faces and uniforms are drawn. Types 0 and 1 look up
                    // user players by uid from playerUids, which must hold at least playerCount
                    // entries. Type 2 draws the selected supervisor in every slot. Type 3 uses the
                    // away team's member faces by slot. Type 4 splits the row between
                    // matchDispList and matchDispListEnemy.
                    if ((actorType == 0) || (actorType == 1))
                    {
                        data.PlayerData player = UserData.GetPlayerDataFromUid(playerUids[idx]);
                        playerImgId = player.GetFaceImg();
                        uniformImgId = this.udat_.selectUniform_;
                    }
                    else if (actorType == 2)
                    {
                        // The supervisor uses its own motion numbers: walking motion 11 becomes 0
                        // and airborne motion 4 becomes 20. Other motions pass through unchanged.
                        data.SupervisorData supervisor = this.apdat_.svisorData_[this.udat_.selectSupervisorId_];
                        playerImgId = supervisor.headImg_;
                        uniformImgId = supervisor.bodyImg_;
                        if (motion == 11)
                        {
                            playerMotion = 0;
                        }
                        else if (motion == 4)
                        {
                            playerMotion = 20;
                        }
                    }
                    else if (actorType == 3)
                    {
                        playerImgId = awayTeam.memberFaceId_[idx];
                        uniformImgId = awayTeam.bodyImg_;
                    }
                    else if (actorType == 4)
                    {
                        // With an odd count the second half gets the extra character. For 5
                        // characters, indices 0 and 1 come from matchDispList, and indices 2 to 4
                        // come from matchDispListEnemy at positions 0 to 2.
                        if (idx < (playerCount / 2))
                        {
                            data.PlayerData ownPlayer = (data.PlayerData) this.udat_.matchDispList.ElementAt(idx);
                            playerImgId = ownPlayer.faceImg_;
                            uniformImgId = homeTeam.bodyImg_;
                        }
                        else
                        {
                            ServerPlayerData enemyPlayer = (ServerPlayerData) this.udat_.matchDispListEnemy.ElementAt(idx - (playerCount / 2));
                            playerImgId = enemyPlayer.faceImg_;
                            uniformImgId = awayTeam.bodyImg_;
                        }
                    }
                    // Each x is the left edge of the row plus half a character width, stepped by
                    // 14 plus the gap per index.
                    int playerX = (((posX - (rowWidth / 2)) + 7) + (idx * 14)) + (spacing * idx);
                    // From halfway through the main phase an effect is drawn before, and so under,
                    // the character. For actorType 3 it is always drawn, with (frame_ % 12) / 3
                    // cycling frames 0 to 3. For actorType 1 it is drawn only when history exists
                    // and BitUtil.Check reports flag 32 on history.flag_, switching between frames
                    // 0 and 1 every four frames.
                    if ((actorType == 3) && (this.bonus_f_cnt >= ((BONUS_F_CYCLE[2] + BONUS_F_CYCLE[1]) / 2)))
                    {
                        int effectFrame = (this.frame_ % 12) / 3;
                        this.apdat_.DrawSeb(g, playerX, posY, this.apdat_.resCom_.seb[71], this.apdat_.resCom_.img[76], effectFrame);
                    }
                    else if ((actorType == 1) && (history != null) && BitUtil.Check(history.flag_, 32) && (this.bonus_f_cnt >= ((BONUS_F_CYCLE[2] + BONUS_F_CYCLE[1]) / 2)))
                    {
                        int effectFrame = (this.frame_ % 8) / 4;
                        this.apdat_.DrawSeb(g, playerX, posY, this.apdat_.resCom_.seb[148], this.apdat_.resCom_.img[261], effectFrame);
                    }
                    if ((this.bonus_f_cnt >= BONUS_F_CYCLE[1]) && (this.bonus_f_cnt < BONUS_F_CYCLE[2]))
                    {
                        // In mode 3, indices from playerCount/2 on face direction 2. The two
                        // characters either side of the centre, playerCount/2 - 1 and
                        // playerCount/2, stay on the ground with motion 5 instead of hopping; for
                        // 4 characters these are indices 1 and 2.
                        int mainType = playParams[4];
                        if (mainType == 3)
                        {
                            if (idx >= (playerCount / 2))
                            {
                                playerDir = 2;
                            }
                            if ((idx == ((playerCount / 2) - 1)) || (idx == (playerCount / 2)))
                            {
                                playerMotion = 5;
                                playerAnime = 0;
                                playerY = baseY;
                            }
                        }
                        else if (mainType == 4)
                        {
                            // During the arc, the direction steps through RateConvert outputs 1 to
                            // 5 taken modulo 4, and then 0 and 2 are swapped. The sequence 1, 2,
                            // 3, 0, 1 therefore becomes 1, 0, 3, 2, 1.
                            int rotateTime = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) % data.HistoryData.BP_HJGROTATE_TIME[data.HistoryData.BP_HJGROTATE_TIME.Length - 1];
                            if ((rotateTime >= data.HistoryData.BP_HJGROTATE_TIME[0]) && (rotateTime < data.HistoryData.BP_HJGROTATE_TIME[1]))
                            {
                                playerDir = GameUtil.RateConvert(rotateTime, data.HistoryData.BP_HJGROTATE_TIME[0], data.HistoryData.BP_HJGROTATE_TIME[1], 1, 5, true);
                                playerDir %= 4;
                                if (playerDir == 0)
                                {
                                    playerDir = 2;
                                }
                                else if (playerDir == 2)
                                {
                                    playerDir = 0;
                                }
                            }
                        }
                        if ((mainType == 6) && (idx >= (playerCount / 2)))
                        {
                            playerDir = 2;
                        }
                    }
                    // The shadow uses baseY rather than playerY, so it stays on the ground while
                    // the character is in the air.
                    this.apdat_.DrawSeb(g, playerX - 1, (baseY + 1) + shadowOffset, this.apdat_.resCom_.seb[0], this.apdat_.resCom_.img[2], 4);
                    // The pose goes to udat_ through SetDispPlayerData, and DrawDispPlayer then
                    // receives only the position, so these two calls must stay paired and in this
                    // order.
                    this.udat_.SetDispPlayerData(playerMotion, uniformImgId, playerImgId, playerAnime, playerDir);
                    this.udat_.DrawDispPlayer(g, playerX, playerY);
                    if ((this.bonus_f_cnt >= BONUS_F_CYCLE[1]) && (this.bonus_f_cnt < BONUS_F_CYCLE[2]))
                    {
                        int mainType = playParams[4];
                        if (mainType == 5)
                        {
                            // Unlike the pose loop above, saveTime here is not taken modulo the
                            // cycle. This overlay therefore shows only in the first cycle, for the
                            // 6 frames starting at BP_KICKSAVE_TIME[0].
                            int saveTime = this.bonus_f_cnt - BONUS_F_CYCLE[1];
                            if ((saveTime >= data.HistoryData.BP_KICKSAVE_TIME[0]) && (saveTime < (data.HistoryData.BP_KICKSAVE_TIME[0] + 6)))
                            {
                                this.apdat_.DrawSeb(g, playerX + 7, playerY - 7, this.apdat_.resCom_.seb[6], this.apdat_.resCom_.img[9], 0);
                            }
                        }
                    }
                }
                g.PopClip();
                // The mode 3 trophy is drawn after the clip is popped, so the character area does
                // not cut it off.
                if ((this.bonus_f_cnt >= BONUS_F_CYCLE[1]) && (this.bonus_f_cnt < BONUS_F_CYCLE[2]))
                {
                    int mainType = playParams[4];
                    if (mainType == 3)
                    {
                        // The trophy index defaults to 2. It comes from the selected league when
                        // GetMatchInfoJoin returns 0, and from the selected quest match when it
                        // returns 1.
                        int trophy = 2;
                        int join = this.udat_.GetMatchInfoJoin();
                        if (join == 0)
                        {
                            data.LeagueData league = this.apdat_.leagueData_[this.udat_.selectLeagueId_];
                            trophy = league.victoryTrophy_;
                        }
                        else if (join == 1)
                        {
                            data.QuestMatchData questMatch = this.apdat_.qmData_[this.udat_.selectQmId_];
                            trophy = questMatch.victoryTrophy_;
                        }
                        int trophyY = 152;
                        this.apdat_.DrawSeb(g, 120, trophyY, this.apdat_.resCom_.seb[96], this.apdat_.resCom_.img[97], trophy);
                        // A flash plays over the trophy during the first 6 frames of the main
                        // phase, showing frame 0 and then frame 1 for three frames each.
                        if (this.bonus_f_cnt < (BONUS_F_CYCLE[1] + 6))
                        {
                            int effectFrame = (this.bonus_f_cnt - BONUS_F_CYCLE[1]) / 3;
                            this.apdat_.DrawSeb(g, 120, trophyY - 15, this.apdat_.resCom_.seb[143], this.apdat_.resCom_.img[246], effectFrame);
                        }
                    }
                }
                // Stat rows start at y 178 and are spaced by STATE_BONUS_SPONSOR. Rows 0 and 1 are
                // bars with counting numbers, and row 2 is the text line, so the third label is
                // never drawn.
                baseY = 174;
                string[] labels = new string[] { "ファン", "応援熱", "知名度" };
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                baseX = 18;
                for (int row = 0; row < labels.Length; row++)
                {
                    y = (baseY + 4) + (row * STATE_BONUS_SPONSOR);
                    if (row <= 1)
                    {
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
                        // When Jp() is true the label is drawn at the default size from baseX +
                        // 18. Otherwise it is drawn at font size 11 from baseX + 27 with alignment
                        // argument 2, and PushFontSize and BackFontSize must stay paired.
                        if (Jp())
                        {
                            g.DrawString(labels[row], (float) (baseX + 18), (float) (y + 2));
                        }
                        else
                        {
                            PushFontSize(g, 11);
                            g.DrawString(labels[row], (float) (((baseX + 18) + 18) - 9), (float) (y + 2), 2);
                            BackFontSize(g);
                        }
                        g.SetColor(Graphics.GetColorOfRGB(37, 193, 173));
                        g.FillRect((float) (baseX + 64), (float) y, 87f, 14f);
                        int fromValue = 0;
                        int toValue = 0;
                        int numX = 141;
                        if (row == 0)
                        {
                            // Both ends of the count pass through GetFanDispParam and are clamped
                            // at 0. The shown value holds fromValue until BONUS_F_CYCLE[0] +
                            // BONUS_F_CYCLE_MAIN[1], is counted by RateConvert until
                            // BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[2], and then stays at toValue.
                            fromValue = data.FanActData.GetFanDispParam(this.temp_fan, 0);
                            toValue = data.FanActData.GetFanDispParam(this.temp_fan + this.temp_addFan, 0);
                            fromValue = main.AppData.ClampMin(fromValue, 0);
                            toValue = main.AppData.ClampMin(toValue, 0);
                            int shownFan = 0;
                            if (this.bonus_f_cnt < (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1]))
                            {
                                shownFan = fromValue;
                            }
                            else if ((this.bonus_f_cnt >= (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1])) && (this.bonus_f_cnt < (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[2])))
                            {
                                shownFan = GameUtil.RateConvert(this.bonus_f_cnt - BONUS_F_CYCLE[0], BONUS_F_CYCLE_MAIN[1], BONUS_F_CYCLE_MAIN[2], fromValue, toValue, true);
                            }
                            else
                            {
                                shownFan = toValue;
                            }
                            // The Jp() layout draws an extra symbol after the number. The other
                            // layout omits the symbol and draws the number 10 pixels further
                            // right.
                            if (Jp())
                            {
                                this.apdat_.DrawNumImageComma(g, 79, shownFan, (numX + 14) - 2, y + 2, 0, 0, 4);
                                this.apdat_.DrawSeb(g, numX + 15, y + 3, this.apdat_.resCom_.seb[79], this.apdat_.resCom_.img[105], 18);
                            }
                            else
                            {
                                this.apdat_.DrawNumImageComma(g, 79, shownFan, ((numX + 14) - 2) + 10, y + 2, 0, 0, 4);
                            }
                        }
                        else if (row == 1)
                        {
                            // This row animates two values on the fan row's timing: the
                            // GetFanDispParam value shown as a number, and the raw gauge value.
                            // The gauge target is capped at 1000 by ClampMax, while its start
                            // value is not capped.
                            fromValue = data.FanActData.GetFanDispParam(this.temp_assist, 1);
                            toValue = data.FanActData.GetFanDispParam(this.temp_assist + this.temp_addAssist, 1);
                            int gaugeFrom = this.temp_assist;
                            int gaugeTo = main.AppData.ClampMax(this.temp_assist + this.temp_addAssist, 1000);
                            int shownAssist = 0;
                            int shownGauge = 0;
                            if (this.bonus_f_cnt < (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1]))
                            {
                                shownAssist = fromValue;
                                shownGauge = gaugeFrom;
                            }
                            else if ((this.bonus_f_cnt >= (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[1])) && (this.bonus_f_cnt < (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[2])))
                            {
                                shownAssist = GameUtil.RateConvert(this.bonus_f_cnt - BONUS_F_CYCLE[0], BONUS_F_CYCLE_MAIN[1], BONUS_F_CYCLE_MAIN[2], fromValue, toValue, true);
                                shownGauge = GameUtil.RateConvert(this.bonus_f_cnt - BONUS_F_CYCLE[0], BONUS_F_CYCLE_MAIN[1], BONUS_F_CYCLE_MAIN[2], gaugeFrom, gaugeTo, true);
                            }
                            else
                            {
                                shownAssist = toValue;
                                shownGauge = gaugeTo;
                            }
                            // Values of 100 and above are drawn 3 pixels further right than
                            // smaller values.
                            if (shownAssist >= 100)
                            {
                                this.apdat_.DrawNumImage(g, 79, (long) shownAssist, numX + 25, y + 2, 0, 4);
                            }
                            else
                            {
                                this.apdat_.DrawNumImage(g, 79, (long) shownAssist, numX + 22, y + 2, 0, 4);
                            }
                            // The gauge is always drawn at (87, 197), regardless of y.
                            SubForm.Draw_asistGageNum(g, 87, 197, shownGauge);
                        }
                        // From BONUS_F_CYCLE[0] on, a non-zero change pops up, with a delay of 10
                        // for row 0 and 5 for row 1. Row 0's pop starts BONUS_F_CYCLE_MAIN[0] - 22
                        // frames after BONUS_F_CYCLE[0], and row 1's pop starts at
                        // BONUS_F_CYCLE_MAIN[0] - 17. If BONUS_F_CYCLE_MAIN[0] were 40, these
                        // would be relative frames 18 and 23.
                        if (this.bonus_f_cnt >= BONUS_F_CYCLE[0])
                        {
                            int dispParam = toValue - fromValue;
                            if (dispParam != 0)
                            {
                                if (this.bonus_f_cnt < (BONUS_F_CYCLE[0] + BONUS_F_CYCLE_MAIN[0]))
                                {
                                    int delay = 10 - (5 * row);
                                    int popTime = (this.bonus_f_cnt - BONUS_F_CYCLE[0]) - ((BONUS_F_CYCLE_MAIN[0] - delay) - 12);
                                    if (popTime >= 0)
                                    {
                                        float popVel = GameUtil.SetVStop(-6f, 6);
                                        float popAcc = GameUtil.SetAStop(-6f, 6);
                                        // The pop uses the same running-sum arc as the hop and is
                                        // clamped so it never drops below y + 2. Past
                                        // BONUS_F_CYCLE_MAIN[0] the value is drawn fixed at y + 2.
                                        int popY = (int) (((y + 2) + (popVel * popTime)) + (((popAcc * popTime) * (popTime + 1)) / 2f));
                                        if (popY >= (y + 2))
                                        {
                                            popY = y + 2;
                                        }
                                        SubForm.Draw_upParam(g, 36, baseX + 201, popY, dispParam);
                                    }
                                }
                                else
                                {
                                    SubForm.Draw_upParam(g, 36, baseX + 201, y + 2, dispParam);
                                }
                            }
                        }
                        // Rows 0 and 1 end here, so only row 2 reaches the text below.
                        continue;
                    }
                    g.SetColor(SubForm.SC_WINDOW_WHITE);
                    string info = string.Empty;
                    // Text priority runs: a history entry first, then a kind 1 or kind 3 world-map
                    // entry, then a power-up for powerTeam unless actorType is 4. If none applies,
                    // the empty string is drawn.
                    if (history != null)
                    {
                        if (history.popularUpInfo_ == 1)
                        {
                            info = "選手の人気がｱｯﾌﾟしました";
                        }
                        else if (history.popularUpInfo_ == 2)
                        {
                            // The popularity shown is GetPopular() plus 3 for playerUids[0]. The
                            // two name parts and that number are passed to LT joined by a tab.
                            data.PlayerData popularPlayer = UserData.GetPlayerDataFromUid(playerUids[0]);
                            int popular = popularPlayer.GetPopular() + 3;
                            info = LT("<0>選手の人気が<1>になりました", popularPlayer.GetName1() + popularPlayer.GetName2() + "\t" + popular);
                        }
                    }
                    else if ((kind == 1) && (worldMap != null))
                    {
                        info = "特別勝利ボーナスをゲット!!";
                        // Before BONUS_F_CYCLE[1] the generic text is shown. From then on,
                        // winBonus_prizeType_ picks the item text for types 4 and 5 and the
                        // sponsor text for type 6; any other type keeps the generic text.
                        if (this.bonus_f_cnt >= BONUS_F_CYCLE[1])
                        {
                            int prizeType = worldMap.winBonus_prizeType_[prizeIndex];
                            if ((prizeType == 4) || (prizeType == 5))
                            {
                                info = LT("ｱｲﾃﾑ「<0>」をゲット!!", worldMap.GetPrizeName(prizeIndex, prizeValue));
                            }
                            else if (prizeType == 6)
                            {
                                info = LT("ｽﾎﾟﾝｻｰ「<0>」をゲット!!", worldMap.GetPrizeName(prizeIndex, prizeValue));
                            }
                        }
                    }
                    else if ((kind == 3) && (worldMap != null))
                    {
                        info = "対戦ボーナスをゲット!!";
                        // The text switches to the name from GetNbBonusName at the same frame the
                        // battle bonus graphic appears.
                        if (this.bonus_f_cnt >= BONUS_F_CYCLE[1])
                        {
                            info = worldMap.GetNbBonusName();
                        }
                    }
                    else if ((powerTeam != null) && (actorType != 4))
                    {
                        info = LT("<0>がﾊﾟﾜｰｱｯﾌﾟ!!", powerTeam.name_);
                    }
                    // The non-Jp() layout drops the text 6 pixels lower and passes 34 instead of 2
                    // as the last argument.
                    if (Jp())
                    {
                        g.DrawString2(info, 120f, (float) (y + 2), 2);
                    }
                    else
                    {
                        g.DrawString2(info, 120f, (float) ((y + 2) + 6), 34);
                    }
                }
            }
        }
    }
}
