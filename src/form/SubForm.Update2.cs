/*
 * Runs one update step for a family of sub-form screens, choosing the behaviour from type_: match
 * screens, the victory fireworks, fan-action selection, confirmation and result effects, fan-bonus
 * rewards, and the sponsor menus, negotiation and main-sponsor editing; any other type is handed
 * to Update2_1. The branches share the form's cursor and timer fields (select_, page_, frame_,
 * value1_, value2_, valueAry) and its data list ary1. A screen opens a child by building a SubForm
 * with a type code, setting its data field and pushing it. The result comes back on a later update
 * through dialog_, dialog2_ or subForm_, whose result_ is read once and then cleared.
 */
namespace form
{
    using bririlin.unity.ui;
    using System;
    using System.Runtime.CompilerServices;
    using main;
    public partial class SubForm : MyFormBase, java.lang.JRunnable
    {
        /// <summary>
        /// Branches that neither return early nor delegate fall through to the final return true;
        /// some handled presses return false instead, such as a locked fan action, an empty sponsor
        /// count, a duplicate sponsor pick or a locked slot.
        /// </summary>
        private bool Update2()
        {
            // Type 35 is matched by its literal code; both the key with code 1048576 and soft
            // label 2 simply pop the form.
            if (type_ == 35)
            {
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // 戻る
                    return Pop();
                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    return Pop();
                }
            }
            else if (type_ == TYPE_MATCHNEXT)
            {
                // Only the key path stores the battle data in the game form before popping;
                // leaving through soft label 2 skips SetBattleData.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // 戻る
                    apdat_.frmGame_.SetBattleData();
                    return Pop();
                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    return Pop();
                }
            }
            else if (type_ == Type_Mail)
            {
                // The mail screen reacts only to soft label 2; key 1048576 is ignored here.
                if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    return Pop();
                }
            }
            else if (type_ == TYPE_MATCHEND)
            {
                // All forms are redrawn on every update of the match-end screen, before input is
                // checked.
                formMan_.DrawAllForms();
                // The first press jumps frame_ to the last ANIME_MATCH_RESULT entry, and only a
                // press once that frame is reached closes the screen. If the last entry were 90, a
                // press at frame 20 sets frame_ to 90 and the next press pops.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // 最後までゆくと
                    if (frame_ >= ANIME_MATCH_RESULT[ANIME_MATCH_RESULT.Length - 1])
                    {
                        return Pop();
                    }
                    else
                    {
                        // 最後に飛ばす
                        frame_ = ANIME_MATCH_RESULT[ANIME_MATCH_RESULT.Length - 1];
                    }
                }
            }
            else if (type_ == TYPE_MATCH_VICTORY)
            {
                // The jingle starts only on the update where frame_ equals 1, so it plays once per
                // visit if frame_ passes through 1 once.
                if (frame_ == 1)
                {
                    apdat_.PlayJingle(21);
                }
                // Fireworks launch only after VICTORY_ANIME_TIME[2]. From then on each fw_cnt slot
                // counts down to zero, and zero marks the slot as free for a new launch.
                if (frame_ >= VICTORY_ANIME_TIME[2])
                {
                    for (int i = 0; i < fw_cnt.Length; i++)
                    {
                        if (fw_cnt[i] > 0)
                            fw_cnt[i]--;
                    }

                    // fw_commonWait is the shared delay between launches; a new launch is
                    // attempted on the update where it reaches zero.
                    if (fw_commonWait > 0)
                        fw_commonWait--;
                    if (fw_commonWait <= 0)
                    {
                        // A slot number is drawn with weights fw_goRate. The random value is
                        // reduced by each weight in turn until it falls below one. With rates
                        // {100, 0, 200} and a draw of 150: 150 is not below 100, leaving 50; 50 is
                        // not below 0; 50 is below 200, so seleRate becomes 2.
                        int totalRate = 0;

                        for (int i = 0; i < fw_goRate.Length; i++)
                            totalRate += fw_goRate[i];
                        int seleRate = game.GameUtil.Random(totalRate);
                        for (int i = 0; i < fw_goRate.Length; i++)
                        {
                            if (seleRate < fw_goRate[i])
                            {
                                seleRate = i;
                                break;
                            }
                            else
                                seleRate -= fw_goRate[i];
                        }
                        // index counts the free slots met while scanning fw_cnt twice around. When
                        // the count equals the drawn number, the firework is started in fw_cnt and
                        // fw_pos at position index, using FW_ANIME[3] as its lifetime.
                        int index = 0;
                        for (int i = 0; i < fw_cnt.Length * 2; i++)
                        {
                            if (fw_cnt[i % fw_cnt.Length] > 0)
                                continue;
                            if (index == seleRate)
                            {
                                fw_cnt[index] = FW_ANIME[3];
                                // The x bounds come from the slot position i % fw_cnt.Length over
                                // 0..fw_cnt.Length-1. They are converted between 24..FW_RIGHT_X -
                                // FW_W / fw_cnt.Length and 24 + FW_W / fw_cnt.Length..FW_RIGHT_X,
                                // so later positions get bounds further right.
                                int rx1 = game.GameUtil.RateConvert(i % fw_cnt.Length, 0, fw_cnt.Length - 1, 24, FW_RIGHT_X - FW_W / fw_cnt.Length);
                                int rx2 = game.GameUtil.RateConvert(i % fw_cnt.Length, 0, fw_cnt.Length - 1, 24 + FW_W / fw_cnt.Length, FW_RIGHT_X);
                                // The spot is a value from Random(100), converted with a source
                                // range of 0..99 into rx1..rx2 horizontally and into 28..91
                                // vertically.
                                fw_pos[index][0] = game.GameUtil.RateConvert(game.GameUtil.Random(100), 0, 99, rx1, rx2);
                                fw_pos[index][1] = game.GameUtil.RateConvert(game.GameUtil.Random(100), 0, 99, 28, 91);
                                break;
                            }
                            index++;
                        }
                        // The next launch waits Random(30) + 5 updates, so there is always a gap
                        // of at least 5 updates.
                        fw_commonWait = game.GameUtil.Random(30) + 5;
                        // After a break, index is the slot just launched. Its weight drops to 0
                        // and every other weight grows by 100, which makes slots that have waited
                        // longer more likely. Rates {100, 0, 200} after launching slot 2 become
                        // {200, 100, 0}.
                        for (int i = 0; i < fw_goRate.Length; i++)
                        {
                            if (i == index)
                                fw_goRate[i] = 0;
                            else
                                fw_goRate[i] += 100;
                        }
                    }
                }
                // A press closes the victory screen only after VICTORY_ANIME_TIME[3]; earlier
                // presses neither skip nor close.
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (frame_ >= VICTORY_ANIME_TIME[3])
                    {
                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_FAN_FANACT)
            {
                // value1_ counts updates since the highlighted fan action last changed. It is
                // reset to 0 when the cursor moves and set to 100 when an unavailable entry is
                // pressed.
                value1_++;

                int oldSelect = select_;
                // The eight fan actions form two rows of four. Up and down move by 4 and wrap, so
                // select_ 1 goes up to (1 - 4 + 8) % 8 = 5.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    // 上
                    select_ = (select_ - 4 + 8) % 8;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    // 下
                    select_ = (select_ + 4) % 8;
                }
                // Right wraps within the row: select_ 3 goes to 0 and select_ 7 goes to 4. Left
                // does the reverse, so 4 goes to 7.
                if (canvas_.CheckKeyRepeat(262144))
                {
                    // 右
                    if (select_ % 4 == (4 - 1))
                        select_ = select_ / 4 * 4;
                    else
                        select_++;
                }
                if (canvas_.CheckKeyRepeat(65536))
                {
                    // 左
                    if (select_ % 4 == 0)
                        select_ = select_ / 4 * 4 + 3;
                    else
                        select_--;
                }
                // value2_ is cleared together with value1_, so the count of presses on an
                // unavailable entry applies only to the current highlight.
                if (oldSelect != select_)
                {
                    value1_ = 0;
                    value2_ = 0;
                }

                if (canvas_.CheckKeyPulse(1048576))
                {
                    // The entry is taken from ary1 at the cursor index, so ary1 must hold at least
                    // select_ + 1 entries.
                    data.FanActData fanAct = (data.FanActData)ary1.ElementAt(select_);
                    // An entry whose state_ is 0 cannot be chosen. The press only updates value1_
                    // and value2_ and returns false, and no dialog opens.
                    if (fanAct.state_ == 0)
                    {
                        value1_ = 100;
                        value2_++;
                        return false;
                    }
                    else
                    {
                        // The name passed to the mail event is that of the fan action stored in
                        // udat_.selectFanAct_, not the highlighted one.
                        if (fanAct.type_ != 0 && udat_.hfp_[0] != 0)
                        {
                            apdat_.ExecEvent(Type_Mail, apdat_.fanActData_[udat_.selectFanAct_].name_, null);
                            return true;
                        }

                        // New markers are cleared before opening type 40 with the chosen fan
                        // action, and also when leaving through soft label 2.
                        data.FanActData.RemoveNew();

                        // 確認ダイアログ
                        SubForm sub = new SubForm(40);
                        sub.fanActData_ = fanAct;

                        return Push(sub);
                    }
                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    data.FanActData.RemoveNew();
                    return Pop();
                }
            }
            else if (type_ == 40)
            {
                // Type 40 has two rows. Row 0 chooses the target index of the fan action and row 1
                // pages through the fan actions in ary1.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    // 上
                    select_ = (select_ - 1 + 2) % 2;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    // 下
                    select_ = (select_ + 1) % 2;
                }
                if (select_ == 0)
                {
                    // targetIndex_ cycles through six values with wrap-around, so left from 0
                    // gives (0 - 1 + 6) % 6 = 5.
                    int targetNum = 6;
                    if (canvas_.CheckKeyRepeat(65536))
                    {
                        // 左
                        fanActData_.targetIndex_ = (fanActData_.targetIndex_ - 1 + targetNum) % targetNum;
                    }
                    if (canvas_.CheckKeyRepeat(262144))
                    {
                        // 右
                        fanActData_.targetIndex_ = (fanActData_.targetIndex_ + 1) % targetNum;
                    }
                }
                else if (select_ == 1)
                {
                    int num = ary1.Size();
                    int oldPage = page_;
                    if (canvas_.CheckKeyRepeat(65536))
                    {
                        // 左
                        page_ = (page_ - 1 + num) % num;
                    }
                    if (canvas_.CheckKeyRepeat(262144))
                    {
                        // 右
                        page_ = (page_ + 1) % num;
                    }
                    // On a page change the form switches fanActData_ to the new entry and builds a
                    // new TextLayout for its explain_ text, 124 by 47 with line space 5. The
                    // description shown then matches the action that will be bought.
                    if (oldPage != page_)
                    {
                        data.FanActData fanAct = (data.FanActData)ary1.ElementAt(page_);
                        fanActData_ = fanAct;

                        textLay_ = new TextLayout();
                        textLay_.SetSize(124, 47);
                        textLay_.SetColor(SC_WINDOW_BLACK);
                        textLay_.SetLineSpace(5);
                        textLay_.SetText(fanAct.explain_);
                        textLay_.Flush();
                    }
                }

                // For a fan action of type_ 0, marked as a ticket, the cursor is forced back to
                // row 1 on every update, so its target row can never be chosen.
                if (fanActData_.type_ == 0)
                {
                    select_ = 1;// ティケット
                }

                if (canvas_.CheckKeyPulse(1048576))
                {
                    // A press on row 0 only moves the cursor to row 1; the purchase needs a second
                    // press on row 1.
                    if (select_ == 0)
                    {
                        select_ = 1;
                        return false;
                    }
                    else
                    {
                        data.FanActData fanAct = fanActData_;

                        if (fanAct.type_ != 0 && udat_.hfp_[0] != 0)
                        {
                            // ファンアクションはメールやボタンが
                            // 有効の時には今は使用不可

                            apdat_.ExecEvent(Type_Mail, apdat_.fanActData_[udat_.selectFanAct_].name_, null);
                            return true;
                        }

                        // ChResearchPoint is asked whether cost can be paid in the currency
                        // costType_ before anything is deducted. The deduction itself happens only
                        // on the non-ticket path below.
                        int cost = data.FanActData.GetCost(fanAct);

                        if (udat_.ChResearchPoint(fanAct.costType_, cost))
                        {
                            // Ticket-type actions open the TYPE_TICKET_PRICE form with the action
                            // and deduct nothing here. Pop still runs after that push.
                            if (fanAct.type_ == 0)
                            {
                                // ティケット
                                SubForm sub = new SubForm(TYPE_TICKET_PRICE);
                                sub.fanActData_ = fanAct;
                                Push(sub);
                            }
                            else
                            {
                                if (fanAct.costType_ == 2)
                                {
                                    // 課金ポイントの場合はサーバーで確認
                                    apdat_.SubCoin(cost, 24);
                                }
                                else
                                {
                                    // ローカル管理ポイントの場合はオフラインで反映
                                    udat_.SubResearchPoint(fanAct.costType_, cost);
                                }
                                // After paying, control switches to the game form and a popup with
                                // the action's name is queued. Fan action types 1 to 6 each start
                                // one event, 178 to 183 in order; any other type starts none.
                                formMan_.ChangeCurrentForm(apdat_.frmGame_);

                                apdat_.AddPopupMessage(36, fanAct.name_);

                                if (fanAct.type_ == 1)
                                {
                                    apdat_.ExecEvent(178);
                                }
                                else if (fanAct.type_ == 2)
                                {
                                    apdat_.ExecEvent(179);
                                }
                                else if (fanAct.type_ == 3)
                                {
                                    apdat_.ExecEvent(180);
                                }
                                else if (fanAct.type_ == 4)
                                {
                                    apdat_.ExecEvent(181);
                                }
                                else if (fanAct.type_ == 5)
                                {
                                    apdat_.ExecEvent(182);
                                }
                                else if (fanAct.type_ == 6)
                                {
                                    apdat_.ExecEvent(183);
                                }

                                // actImg_ is set from the target index chosen in row 0, and the
                                // action's id becomes the user's selected fan action before the
                                // bottom bar is rebuilt.
                                fanAct.actImg_ = fanAct.targetIndex_;

                                udat_.selectFanAct_ = fanAct.id_;

                                udat_.Init_fanActBtmBar();
                            }
                        }
                        else
                        {
                            apdat_.ExecEvent(13);
                            // ポイントが足りない
                        }

                        // This Pop runs on every row-1 press except the mail-event return: after
                        // the ticket push, after a purchase and after the shortfall event. Its
                        // result is not returned, so the method ends with true.
                        Pop();
                    }
                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    return Pop();
                }
            }
            else if (type_ == TYPE_FAN_FANACT_EF3)
            {
                // The effect runs in three pages. Page 0 is an intro, page 1 animates the meters,
                // and page 2 is the gain animation that applies the results. While page 1 is
                // between FANACT_ANIME[2] and FANACT_ANIME[3] inclusive, the meters advance one
                // step per update.
                if (page_ == 1)
                {
                    if (frame_ >= FANACT_ANIME[2] && frame_ <= FANACT_ANIME[3])
                    {
                        UpdateMeterParam(frame_ - FANACT_ANIME[2]);
                    }
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // On page 0 a press before frame 35 skips to frame 35, and a later press
                    // starts page 1 at frame 0.
                    if (page_ == 0)
                    {
                        if (frame_ < 35)
                        {
                            frame_ = 35;
                        }
                        else
                        {
                            page_ = 1;
                            frame_ = 0;
                        }
                    }
                    else if (page_ == 1)
                    {
                        // Each press on page 1 jumps to the next FANACT_ANIME boundary. Inside the
                        // meter phase it does not jump directly; it steps frame_ one at a time and
                        // feeds every remaining step to UpdateMeterParam, so the meters end in the
                        // same state as an unskipped run.
                        if (frame_ < FANACT_ANIME[1])
                        {
                            frame_ = FANACT_ANIME[1];
                        }
                        else if (frame_ < FANACT_ANIME[2])
                        {
                            frame_ = FANACT_ANIME[2];
                        }
                        else if (frame_ < FANACT_ANIME[3])
                        {
                            // With FANACT_ANIME[2] = 10, FANACT_ANIME[3] = 13 and frame_ = 11, the
                            // loop calls UpdateMeterParam with 2 and 3 and stops when frame_
                            // reaches 14.
                            while (true)
                            {
                                frame_++;
                                if (frame_ > FANACT_ANIME[3])
                                    break;
                                UpdateMeterParam(frame_ - FANACT_ANIME[2]);
                            }
                        }
                        else if (frame_ < FANACT_ANIME[4])
                        {
                            frame_ = FANACT_ANIME[4];
                        }
                        else
                        {
                            page_ = 2;
                            frame_ = 0;
                        }
                    }
                    else if (page_ == 2)
                    {
                        // Page 2 presses skip through the FANACT_GFAN_ANIME boundaries. Only the
                        // press after the last boundary applies the gains and closes the form.
                        if (frame_ < FANACT_GFAN_ANIME[1])
                        {
                            frame_ = FANACT_GFAN_ANIME[1];
                        }
                        else if (frame_ < FANACT_GFAN_ANIME[2])
                        {
                            frame_ = FANACT_GFAN_ANIME[2];
                        }
                        else if (frame_ < FANACT_GFAN_ANIME[3])
                        {
                            frame_ = FANACT_GFAN_ANIME[3];
                        }
                        else if (frame_ < FANACT_GFAN_ANIME[4])
                        {
                            frame_ = FANACT_GFAN_ANIME[4];
                        }
                        else
                        {
                            data.FanActData f = fanActData_;
                            int oldRank = f.rank_;

                            // Four meters are applied. For each, GetMeterParam(i)[6] is the amount
                            // and FanActData.fa_id[i] selects where it goes: id 3 feeds the
                            // rank-up parameter of this fan action, and id 0 adds a tenth of the
                            // amount while also adding the full amount to the fan category of the
                            // chosen target.
                            for (int i = 0; i < 4; i++)
                            {
                                int[] tbl = GetMeterParam(i);
                                int type = data.FanActData.fa_id[i];
                                if (type == 3)
                                {
                                    data.FanActData.AddRankUpParam(tbl[6], f);
                                }
                                else if (type == 0)
                                {
                                    // Integer division drops the remainder, so an amount of 57
                                    // adds 5 through AddFanParam while fanCategoryNum_ still gains
                                    // 57.
                                    data.FanActData.AddFanParam(tbl[6] / 10, type);
                                    udat_.fanCategoryNum_[f.targetIndex_] += tbl[6];
                                }
                                else
                                {
                                    data.FanActData.AddFanParam(tbl[6], type);
                                }
                            }

                            // When the rank changed during AddRankUpParam, the script for the new
                            // rank runs. execsScript_ is indexed by rank_ - 1, so rank 1 uses
                            // entry 0.
                            if (f.rank_ != oldRank)
                            {
                                apdat_.ExecuteScript(f.execsScript_[f.rank_ - 1], true, null, null, 0, 0, -1);
                            }

                            // A report form with reportId_ 4 is pushed through apdat_ when hfp_[6]
                            // is positive, before this form pops.
                            if (udat_.hfp_[6] > 0)
                            {
                                SubForm sub = new SubForm(TYPE_REPORT);
                                sub.reportId_ = 4; // ファンアクションから
                                apdat_.Push(sub);
                            }
                            Pop();
                        }
                    }
                }
            }
            else if (type_ == TYPE_FAN_GET_FANBONUS)
            {
                // Effects are updated every frame. One extra effect starts on the single frame
                // FANBONUS_ANIME[0] + 6, passing TYPE_EVENT_GETEXP_ALL and TYPE_INFO_ITEMALL as
                // its other arguments.
                UpdateEffect();

                if (frame_ == FANBONUS_ANIME[0] + 6)
                {
                    AddEffectAnime(AppData.EFID_WIN_KIRAN_EFF,
                                   TYPE_EVENT_GETEXP_ALL, TYPE_INFO_ITEMALL);
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Presses jump to FANBONUS_ANIME[1], then [3], then the last entry, so
                    // boundary [2] is never a stop.
                    if (frame_ < FANBONUS_ANIME[1])
                    {
                        frame_ = FANBONUS_ANIME[1];
                    }
                    else if (frame_ < FANBONUS_ANIME[3])
                    {
                        frame_ = FANBONUS_ANIME[3];
                    }
                    else if (frame_ < FANBONUS_ANIME[FANBONUS_ANIME.Length - 1])
                    {
                        frame_ = FANBONUS_ANIME[FANBONUS_ANIME.Length - 1];
                    }
                    else
                    {
                        // The item at index value2_ is granted only on the closing press, after
                        // the animation has ended.
                        data.ItemData itemData = apdat_.itemData_[value2_];
                        itemData.AddItem();

                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_FAN_BONUS_FANNUM)
            {
                UpdateEffect();

                if (canvas_.CheckKeyPulse(1048576))
                {
                    // Presses jump to FANNUM_ANIME[0], then [4], then the last entry. The coins in
                    // historyData_.addCoinNum_ are added only on the press that closes the form.
                    if (frame_ < FANNUM_ANIME[0])
                    {
                        frame_ = FANNUM_ANIME[0];
                    }
                    else if (frame_ < FANNUM_ANIME[4])
                    {
                        frame_ = FANNUM_ANIME[4];
                    }
                    else if (frame_ < FANNUM_ANIME[FANNUM_ANIME.Length - 1])
                    {
                        frame_ = FANNUM_ANIME[FANNUM_ANIME.Length - 1];
                    }
                    else
                    {
                        apdat_.AddCoin(historyData_.addCoinNum_, 10);
                        return Pop();
                    }
                }
            }
            else if (type_ == TYPE_SPONSOR_TOP)
            {
                // Two rows: row 0 opens the main-sponsor editor and row 1 opens the sponsor list.
                if (canvas_.CheckKeyRepeat(131072))
                {
                    // 上
                    select_ = (select_ - 1 + 2) % 2;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    // 下
                    select_ = (select_ + 1) % 2;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    if (select_ == 0)
                    {
                        // The main-sponsor editor opens only if at least one sponsor in ary1 has
                        // state_ 2, the state a successful contract sets. With none, event 196
                        // runs and the press returns false.
                        int num = 0;

                        for (int i = 0; i < ary1.Size(); i++)
                        {
                            data.SponsorData sponsorData = (data.SponsorData)ary1.ElementAt(i);
                            if (sponsorData.state_ == 2)
                            {
                                num++;
                            }
                        }

                        if (num == 0)
                        {
                            apdat_.ExecEvent(196);
                            return false;
                        }

                        // Event 243 is guarded by CheckAlreadyEvent, so it runs on the first visit
                        // only.
                        if (!apdat_.CheckAlreadyEvent(243))
                        {
                            apdat_.ExecEvent(243);
                        }

                        Push(new SubForm(TYPE_SPONSOR_MAIN_TOP));
                    }
                    else
                    {
                        Push(new SubForm(TYPE_SPONSOR));
                    }

                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    return Pop();
                }
            }
            else if (type_ == TYPE_SPONSOR || type_ == 50)
            {
                // This list serves two types. TYPE_SPONSOR browses sponsors, and type 50 picks a
                // sponsor for the main-sponsor slot whose index arrives in value1_.
                int num = ary1.Size();
                if (canvas_.CheckKeyRepeat(131072))
                {
                    // 上
                    select_ = (select_ - 1 + num) % num;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    // 下
                    select_ = (select_ + 1) % num;
                }
                // The visible window holds five rows starting at scrollValue_, and it moves just
                // enough to keep select_ inside. With select_ 7 and scrollValue_ 0, 0 + 5 <= 7
                // gives scrollValue_ 3, which shows rows 3 to 7.
                const int LIST_MAX = 5;
                if (scrollValue_ > select_)
                    scrollValue_ = select_;
                if (scrollValue_ + LIST_MAX <= select_)
                    scrollValue_ = select_ - LIST_MAX + 1;
                select_ = AppData.Clamp(select_, 0, num - 1);

                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.SponsorData.RemoveNew();

                    data.SponsorData sponsorData = (data.SponsorData)ary1.ElementAt(select_);

                    // The inner test uses the literal 45. A sponsor already in state 2 only shows
                    // event 144 with its name, income and satisfaction separated by tabs; any
                    // other sponsor opens TYPE_SPONSOR2 with that sponsor.
                    if (type_ == 45)
                    {
                        if (sponsorData.state_ == 2)
                        {
                            // アポ中
                            apdat_.ExecEvent(144, sponsorData.name_ + "\t" +
                                             sponsorData.GetIncome() + "\t" +
                                             sponsorData.satisfactPoint_);


                        }
                        else
                        {

                            SubForm sub = new SubForm(TYPE_SPONSOR2);
                            sub.sponsorData_ = sponsorData;

                            return Push(sub);
                        }

                    }
                    else if (type_ == 50)
                    {

                        bool already = false;

                        // A sponsor already in any temporary main slot is refused and the press
                        // returns false, so one sponsor cannot fill two slots.
                        for (int i = 0; i < udat_.temp_sponsorMain_.Length; i++)
                        {
                            if (udat_.temp_sponsorMain_[i] == sponsorData.id_)
                            {
                                // すでに選択済みなのでそのままにしておく
                                already = true;
                                break;
                            }

                        }
                        if (already)
                        {
                            return false;
                        }


                        // The pick is written to the slot index that TYPE_SPONSOR_MAIN_TOP passed
                        // in value1_. It goes to the temporary array only, and committing happens
                        // in the editor.
                        udat_.temp_sponsorMain_[value1_] = sponsorData.id_;


                        if (!apdat_.CheckAlreadyEvent(244))
                        {
                            apdat_.ExecEvent(244);
                        }

                        return Pop();
                    }

                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    // 戻る
                    data.SponsorData.RemoveNew();
                    return Pop();
                }
            }
            else if (type_ == TYPE_SPONSOR2)
            {
                // The yes/no dialog about making the sponsor a main sponsor is handled first. A
                // yes fills the first slot holding -1, the empty marker, with the sponsor on the
                // current page. Either answer then pushes TYPE_CHANGE_GAMEFORM and pops.
                if (dialog_ != null)
                {
                    int subres = dialog_.result_;
                    dialog_ = null;

                    if (subres == 0)
                    {
                        for (int i = 0; i < udat_.sponsorMain_.Length; i++)
                        {
                            if (udat_.sponsorMain_[i] == -1)
                            {
                                data.SponsorData sponsorData = (data.SponsorData)ary1.ElementAt(page_);
                                udat_.sponsorMain_[i] = sponsorData.id_;
                                break;
                            }
                        }
                    }

                    Push(new SubForm(TYPE_CHANGE_GAMEFORM));
                    return Pop();
                }


                // subForm_ is the negotiation effect pushed below. Its result_ is set to 0 only
                // when the sponsor agrees, and index starts at 1 so any other outcome pops this
                // form.
                if (subForm_ != null)
                {
                    // 確認ウィンドウが終わった

                    int index = 1;

                    if (subForm_ != null)
                    {
                        index = subForm_.result_;
                    }

                    subForm_ = null;


                    bool hasEmpty = false;

                    for (int i = 0; i < udat_.sponsorMain_.Length; i++)
                    {
                        if (udat_.sponsorMain_[i] == -1)
                        {
                            hasEmpty = true;
                            break;
                        }
                    }


                    // After a successful contract, the form asks about the main-sponsor slot only
                    // if one is empty. Otherwise it pushes TYPE_CHANGE_GAMEFORM and carries on
                    // with this update.
                    if (index == 0)
                    {
                        if (hasEmpty)
                        {
                            dialog_ = MakeDialog("ﾒｲﾝｽﾎﾟﾝｻｰに設定しますか", BUTTONSTR_HAI_IIE);
                            return Push(dialog_);
                        }
                        else
                        {
                            Push(new SubForm(TYPE_CHANGE_GAMEFORM));
                        }
                    }
                    else
                    {
                        return Pop();
                    }
                }


                // Left and right page through ary1 with wrap-around, and the explain_ text is
                // rebuilt in white for the new sponsor, like the fan-action confirm screen.
                int num = ary1.Size();
                int oldPage = page_;

                if (canvas_.CheckKeyRepeat(65536))
                {
                    // 左
                    page_ = (page_ - 1 + num) % num;
                }
                if (canvas_.CheckKeyRepeat(262144))
                {
                    // 右
                    page_ = (page_ + 1) % num;
                }
                if (oldPage != page_)
                {
                    data.SponsorData sponsorData = (data.SponsorData)ary1.ElementAt(page_);

                    textLay_ = new TextLayout();
                    textLay_.SetSize(124, 47);
                    textLay_.SetColor(SC_WINDOW_WHITE);
                    textLay_.SetLineSpace(5);
                    textLay_.SetText(sponsorData.explain_);
                    textLay_.Flush();
                }


                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.SponsorData sponsorData = (data.SponsorData)ary1.ElementAt(page_);


                    if (select_ == 0)
                    {
                        // Negotiation starts only when the cost can be paid. The cost is deducted
                        // before the effect opens, through SubCoin with code 23 for cost type 2
                        // and SubResearchPoint for other types. The deduction does not depend on
                        // the outcome.
                        if (udat_.ChResearchPoint(sponsorData.costType_, sponsorData.GetCost()))
                        {

                            if (sponsorData.costType_ == 2)
                            {
                                // 課金ポイントの場合はサーバーで確認
                                apdat_.SubCoin(sponsorData.GetCost(), 23);
                            }
                            else
                            {
                                // ローカル管理ポイントの場合はオフラインで反映
                                udat_.SubResearchPoint(sponsorData.costType_, sponsorData.GetCost());
                            }

                            // The effect form is kept in subForm_ so that its result is read at
                            // the top of a later update.
                            subForm_ = new SubForm(TYPE_SPONSOR_EF3);
                            subForm_.sponsorData_ = sponsorData;
                            Push(subForm_);
                        }
                        else
                        {
                            // On a shortfall in cost type 2, event 201 runs and the coin-shop
                            // dialog is pushed. Other cost types run event 13. This form pops in
                            // both cases.
                            if (sponsorData.costType_ == 2)
                            {
                                // ティケットが足りない
                                apdat_.ExecEvent(201);

                                PushGoCoinShopDialog();
                            }
                            else
                            {
                                apdat_.ExecEvent(13);
                            }
                            // ポイントが足りない

                            Pop();
                        }


                    }
                    else
                    {
                        return Pop();
                    }


                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_SPONSOR_EF3)
            {
                // valueAry[0] is the negotiation timer. It moves 1 per update, 3 while key 1048576
                // is held, and one more when a debug configuration flag is set and either listed
                // key is held.
                valueAry[0]++;

                if (canvas_.CheckKeyState(1048576))
                {
                    valueAry[0] += 2;
                }
                if (bririlin.common.cfg.Config.DEBUG_CMD || bririlin.common.cfg.Config.PTW)
                {
                    if (canvas_.CheckKeyState(16) || canvas_.CheckKeyState(TYPE_MEMBER_EXPLAIN_P))
                    {
                        valueAry[0]++;
                    }
                }

                // Any exception from the comment-parameter call or the timing arithmetic is
                // swallowed, so the effect keeps running.
                try
                {
                    int[] param = game.UserData.GetFeelPtEfCommentParam(valueAry[0] - SPALLANIME_TIME[0],
                         SPALLANIME_TIME[1] - SPALLANIME_TIME[0]);


                    if (valueAry[0] >= SPALLANIME_TIME[0] &&
                        valueAry[0] < SPALLANIME_TIME[1])
                    {
                        // Inside the SPALLANIME_TIME[0]..[1] window, the elapsed time repeats with
                        // the period of the last SPANIME_ONE entry, and all forms are redrawn when
                        // it is 30 past SPANIME_ONE[0]. With a period of 100 and SPANIME_ONE[0] =
                        // 0, elapsed 130 gives 30 and triggers the redraw.
                        int tpmTim = (valueAry[0] - SPALLANIME_TIME[0]) %
                          SPANIME_ONE[SPANIME_ONE.Length - 1];
                        int id = tpmTim - SPANIME_ONE[0];

                        if (id == 30)
                        {
                            formMan_.DrawAllForms();
                        }
                    }
                }
                catch (Exception)
                {
                    // ignore
                }


                if (canvas_.CheckKeyPulse(1048576) ||
                    (bririlin.common.cfg.Config.DEBUG_CMD &&
                     canvas_.CheckKeyState(TYPE_TRADE_CHECK)))
                {
                    // A press asks GetFeelPtEf for the outcome at the current time. A value of 100
                    // or more fast-forwards the timer.
                    int res = game.UserData.GetFeelPtEf(
                              valueAry[0] - SPALLANIME_TIME[0],
                              SPALLANIME_TIME[1] - SPALLANIME_TIME[0], this);
                    if (res >= 100)
                    {
                        // まだ動的交渉途中に成功したらとめる

                        for (int i = 0; i < game.UserData.NEGOTIATE_RESULT_TH.Length; i++)
                        {
                            int tim = (SPALLANIME_TIME[1] - SPALLANIME_TIME[0]) * game.UserData.WAIT_TIME[i] / 100 + SPALLANIME_TIME[0] - 5;
                            if (valueAry[0] < tim)
                            {
                                valueAry[0] = tim;
                                break;
                            }
                            if ((i == game.UserData.NEGOTIATE_RESULT_TH.Length - 1) &&
                                valueAry[0] < SPALLANIME_TIME[3])
                            {
                                valueAry[0] = SPALLANIME_TIME[3];
                            }

                        }
                    }
                    // The outcome is settled only on a press once the timer has reached the last
                    // SPALLANIME_TIME entry; the form does not close by itself.
                    if (valueAry[0] >= SPALLANIME_TIME[SPALLANIME_TIME.Length - 1])
                    {
                        data.SponsorData sponsorData = sponsorData_;
                        // The final feeling is NEGOTIATE_RESULT_DISPVALUE[3]. At 100 or more the
                        // contract form is pushed, the sponsor's script runs with the team name
                        // and the first income formatted with YEN, the sponsor moves to state 2, a
                        // popup is queued and result_ becomes 0 for TYPE_SPONSOR2.
                        sponsorData.feelPt_ = game.UserData.NEGOTIATE_RESULT_DISPVALUE[3];

                        if (sponsorData.feelPt_ >= 100)
                        {
                            data.TeamData teamData = apdat_.tData_[0];

                            SubForm sub = new SubForm(TYPE_SPONSOR_CONTRACT);
                            sub.sponsorData_ = sponsorData;
                            apdat_.Push(sub);

                            apdat_.ExecuteScript(sponsorData.execsScript_, true, teamData.name_ + "\t" + YEN("万",
                                                                                                              sponsorData.income_[0]), null, 0, 0, -1);


                            sponsorData.ChangeState(2);
                            apdat_.AddPopupMessage(28, sponsorData.name_);

                            result_ = 0;
                        }
                        else
                        {
                            // On a refusal, event 92 returns the form it opened, and that form
                            // receives the sponsor's id in humanCharaIndex_.
                            SubForm sub = (SubForm)apdat_.ExecEvent(92);
                            sub.humanCharaIndex_ = sponsorData.id_;
                        }

                        Pop();

                        apdat_.PlayBgm(0);
                    }

                }


            }
            else if (type_ == TYPE_SPONSOR_CONTRACT)
            {
                if (frame_ == 1)
                {
                    apdat_.PlayJingle(18);
                }

                if (canvas_.CheckKeyPulse(1048576) ||
                    (bririlin.common.cfg.Config.DEBUG_CMD &&
                     canvas_.CheckKeyState(TYPE_TRADE_CHECK)))
                {
                    // A press before frame 60 skips to frame 60, and any press from frame 60 on
                    // closes the contract screen.
                    if (frame_ < 60)
                    {
                        frame_ = 60;
                    }
                    else if (frame_ >= 60)
                    {
                        return Pop();
                    }
                }

            }
            else if (type_ == TYPE_SPONSOR_MAIN_TOP)
            {
                // dialog2_ asks whether to leave without updating. Yes pops the form, and no keeps
                // the editor open with the temporary choices intact.
                if (dialog2_ != null)
                {
                    int subres = dialog2_.result_;
                    dialog2_ = null;

                    if (subres == 0)
                    {
                        // 更新しないで戻る
                        return Pop();
                    }

                }


                if (dialog_ != null)
                {

                    int subres = dialog_.result_;
                    dialog_ = null;

                    // Confirming the update locks each changed, non-empty slot for 12 of the
                    // counter's units, but only when the slot had no lock running (0 or -1). A
                    // running lock is left as it is.
                    if (subres == 0)
                    {
                        // 次見たとき変更できないマーカーをだす
                        for (int i = 0; i < udat_.sponsorMainChangeWeek_.Length; i++)
                        {
                            if (udat_.temp_sponsorMain_[i] == -1)
                            {
                                continue;
                            }

                            if (udat_.sponsorMain_[i] != udat_.temp_sponsorMain_[i])
                            {
                                if (udat_.sponsorMainChangeWeek_[i] == 0 ||
                                    udat_.sponsorMainChangeWeek_[i] == -1
                                   )
                                {
                                    udat_.sponsorMainChangeWeek_[i] = 12;
                                }
                            }
                        }


                        // 決定
                        for (int i = 0; i < udat_.temp_sponsorMain_.Length; i++)
                        {
                            udat_.sponsorMain_[i] = udat_.temp_sponsorMain_[i];
                        }


                        apdat_.ExecEvent(245);

                        return Pop();
                    }
                    else
                    {
                        // Declining the update does not leave directly; it asks the
                        // leave-without-updating question through dialog2_.
                        dialog2_ = MakeDialog("更新しないで戻りますか", BUTTONSTR_HAI_IIE);
                        Push(dialog2_);
                    }

                }

                if (canvas_.CheckKeyRepeat(131072))
                {
                    // 上
                    select_ = (select_ - 1 + 3) % 3;
                }
                if (canvas_.CheckKeyRepeat(524288))
                {
                    // 下
                    select_ = (select_ + 1) % 3;
                }
                if (canvas_.CheckKeyPulse(1048576))
                {
                    data.SponsorData sponsorData = null;

                    // A slot still counting down sponsorMainChangeWeek_ cannot be changed. Event
                    // 207 reports the sponsor's name and the remaining count, and the press
                    // returns false.
                    if (udat_.sponsorMain_[select_] != -1)
                        sponsorData = apdat_.sponsorData_[udat_.sponsorMain_[select_]];
                    if (sponsorData != null)
                    {
                        if (udat_.sponsorMainChangeWeek_[select_] > 0)
                        {
                            apdat_.ExecEvent(207, sponsorData.name_ + "\t" + udat_.sponsorMainChangeWeek_[select_]);

                            return false;
                        }
                    }

                    // The sponsor picker is opened as type 50 with the slot index in value1_,
                    // which the picker uses as the target slot.
                    SubForm sub = new SubForm(50);
                    sub.value1_ = select_;


                    Push(sub);

                }
                else if (apdat_.IsPushSoftLabel(2))
                {
                    bool doIt = false;

                    {
                        bool[] sameArray = new bool[3] { false, false, false };

                        // Each temporary slot is checked for appearing anywhere in sponsorMain_,
                        // so reordering the same sponsors does not count as a change. Only a
                        // sponsor id not present in the committed slots makes the editor ask
                        // whether to update.
                        for (int i = 0; i < sameArray.Length; i++)
                        {
                            int tmpId = udat_.temp_sponsorMain_[i];

                            for (int j = 0; j < udat_.sponsorMain_.Length; j++)
                            {
                                if (tmpId == udat_.sponsorMain_[j])
                                {
                                    sameArray[i] = true;
                                    break;
                                }
                            }
                        }


                        if (!sameArray[0] || !sameArray[1] || !sameArray[2])
                        {
                            doIt = true;
                        }
                    }

                    if (doIt)
                    {
                        // 更新するか
                        dialog_ = MakeDialog("メインスポンサーを<br>更新します", BUTTONSTR_HAI_IIE);
                        return Push(dialog_);
                    }


                    for (int i = 0; i < udat_.temp_sponsorMain_.Length; i++)
                    {
                        if (udat_.sponsorMain_[i] != udat_.temp_sponsorMain_[i])
                        {
                            doIt = true;
                            break;
                        }
                    }

                    return Pop();
                }
            }

            else
            {
                // Types not handled here are passed to Update2_1, and its result is returned as
                // is.
                return Update2_1();
            }


            return true;
        }
    }
}
