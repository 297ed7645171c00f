/*
 * Handles the in-game mailbox and several lucky-target screens for this partial form class.
 * DrawMail reads the inbox list from the global mail manager and, depending on view_id, either
 * draws a scrollable list of four rows or hands the opened mail (mail_clicked) to DrawMailBox.
 * Input is checked inside the draw calls, so selecting, opening, deleting and claiming all happen
 * while a frame is drawn. The open-mail view sends delete or claim requests through NetSender and
 * then returns to the list. AboutAffix builds the attachment text that both views show, and
 * _draw4_4 picks a lucky-target screen from type_ and passes any other type on to _draw5.
 */
using data;
using game;
using bririlin.unity.surface;
using bririlin.unity.ui;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DateTime = System.DateTime;
using TimeSpan = System.TimeSpan;

namespace form
{
    /// <summary>
    /// Sub form.
    /// </summary>
    public partial class SubForm : MyFormBase, java.lang.JRunnable
    {
        /// <summary>
        /// Reports whether the inbox holds at least one unread mail, stopping at the first one
        /// found. An empty inbox returns false.
        /// </summary>
        public bool MailIsNew()
        {
            List<Mail> list = Globals.Instance.MMailManager.InBoxMailList;
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsRead)
                {
                    return true;
                }
            }
            return false;
        }

        // 受信箱
        void DrawMail(bririlin.unity.ui.Graphics g)
        {
            List<Mail> list = Globals.Instance.MMailManager.InBoxMailList;

            // The list view and the open-mail view share select_. Opening a mail moves select_
            // onto mail_LeftBtn so the open-mail buttons start with a valid selection.
            if (view_id == view_MailList)
            {
                apdat_.DrawWindow(g, 200, 200, 0, "邮箱");

                // The scroll bar is told that four rows are visible, which matches the row limit
                // in the loop below.
                apdat_.DrawVerticalScroll2(g, 200, 60, 3, 157, scrollValue_, (int)(list.Count - 1),4);
                int x = 30;
                int y = 51;
                int space = 40;
                // Drawing starts at scrollValue_ and stops after four rows. For example, with
                // scrollValue_ = 2 and ten mails, indices 2 to 5 are drawn at row slots 0 to 3,
                // each 40 pixels below the last, starting at y 59.
                for (int i = scrollValue_; i < list.Count && list.Count > 0; ++i)
                {
                    int index = i - scrollValue_;
                    if (index >= 4 + 0 + 0)
                    {
                        break;
                    }
                    Mail m = list[i];

                    g.SetColor(SC_WINDOW_GRAY);
                    g.FillRect(x, y + 8 + (space * index), 160, 37);
                    // The selection fill is drawn over the gray row background, so only the row
                    // whose list index equals select_ shows as highlighted.
                    if (select_ == i)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(x, y + 8 + (space * index), 160, 37);
                    }

                    if (!m.IsRead)
                    {
                        // The last argument alternates between 0 and 1 every six frames, so the
                        // unread marker animates for as long as the mail stays unread.
                        apdat_.DrawSeb(g, x, (y + 6) + (8 + 0) + (space * index), apdat_.resCom_.seb[99], apdat_.resCom_.img[181], (frame_ % 12) / 6);
                    }
                    g.SetColor(SC_WINDOW_BLACK);

                    g.DrawString(m.Name, x + 25, y + 14 + (space * index));

                    // The attachment line is shown only when the mail carries items. The text
                    // comes from AboutAffix.
                    if (m.MailItemList.Count > 0) // 附件あり有無
                    {
                        string item = AboutAffix(g, m);
                        g.SetColor(SC_WINDOW_RED);
                        g.DrawString(LF("9,-1,+2"),"附件：" + item, x + 100, y + 30 + (space * index));
                    }
                    // ORs the list index into a fixed constant, so each visible row registers a
                    // touch region with its own id.
                    int buttonid = 131072 | i;
                    surface.GameView.AddTouch(g, 11, x, y + 8 + (space * index), 164, 38, buttonid);
                    // The open check runs inside the draw loop, so only a row that is currently
                    // visible and matches select_ can be opened. Opening marks the mail read
                    // locally before the open view is drawn.
                    if (canvas_.CheckKeyPulse(1048576) && select_ == i && Active())
                    {
                        view_id = 1;
                        mail_clicked = list[select_];
                        mail_clicked.IsRead = true;
                        select_ = mail_LeftBtn;
                    }
                }
            }

            else if (view_id == view_OpenMail)
            {
                // mail_clicked is set when a row is opened. This branch relies on it holding the
                // mail chosen in the list view.
                DrawMailBox(g, mail_clicked, 40, 65, 180, 150);
            }
        }

        // セットオープンメール
        void DrawMailBox(bririlin.unity.ui.Graphics g, Mail c, int x, int y, int w, int h)
        {
            // Slot 0 holds the left action and slot 1 the return action. Slot 0 is relabelled
            // below depending on whether the mail has items.
            string[] cmdStr = { "删除", "返回" };

            apdat_.DrawWindow(g, 202, 160, 0, "阅览邮件");
            apdat_.DrawBox(g, 27, 65, 214, 175);
            bririlin.unity.ui.TextLayout.Draw(g, c.Text, 31,  78, 180, 100, SC_WINDOW_BLACK, 5, 1);

            if (c.IsHaveItem)
            {
                string item = AboutAffix(g, c);
                g.SetColor(SC_WINDOW_RED);
                g.DrawString(LF("9,-1,+2"),"附件：" + item, 55, 170);
            }

            // A mail with items gets the claim label instead of delete. This label choice also
            // decides which request the left button sends.
            if (c.IsHaveItem) cmdStr[0] = "获取";
            else cmdStr[0] = "删除";

            for (int i = 0; i < cmdStr.Length; ++i)
            {
                // The buttons use the same id scheme as the list rows, so select_ values 0 and 1
                // refer to the left and right button while this view is open.
                int buttonid = 131072 | i;
                int x_ofs = 45;
                int y_ofs = 190;
                int dw = 95;
                g.SetColor(SC_WINDOW_GRAY);
                g.FillRect(x_ofs + dw * i, y_ofs, 55, 17);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(cmdStr[i], x_ofs + dw * i + 10, y_ofs + 2);

                surface.GameView.AddTouch(g, 11, 65 + dw * i, 182, 45, 20, buttonid);
                // An action fires only for the button whose index equals select_. It then branches
                // on mail_LeftBtn and mail_RightBtn rather than on i.
                if (canvas_.CheckKeyPulse(1048576) && select_ == i && Active())
                {
                    if (select_ == mail_LeftBtn)
                    {
                        // The branch is chosen by comparing the current label, which depends on
                        // IsHaveItem. Delete sends the server request and removes the mail from
                        // the local inbox list before the list view is drawn again.
                        if (cmdStr[i] == "删除")
                        {
                            view_id = view_MailList;
                            NetSender.Instance.DeleteMail(c.MailID);
                            Debug.Log("删除");
                            Globals.Instance.MMailManager.RemoveInBoxMail(mail_clicked);
                        }
                        else
                        {
                            // Claiming sends the item request, sets MailManager.MailsDataGet to -1
                            // and returns to the list. This method does not remove the mail from
                            // the local inbox.
                            NetSender.Instance.GetMailItem(c.MailID, true);
                            MailManager.MailsDataGet = -1;
                            view_id = view_MailList;
                        }
                    }
                    else if (select_ == mail_RightBtn)
                    {
                        // The return button only switches back to the list view and sends nothing.
                        view_id = view_MailList;
                    }
                }
            }
        }

        // 转换附件内容
        public string AboutAffix(bririlin.unity.ui.Graphics g, Mail m)
        {
            string str_affix=string.Empty;
            string addstr = string.Empty;
            // Builds one label:amount entry per attached item, each followed by spaces. For
            // example, items (100, 5) and (101, 300) give "奖牌:5      金币:300      ".
            for(int i=0;i<m.MailItemList.Count;i++)
            {
                // Only logic IDs 100 and 101 set a label. str_affix is not reset inside the loop,
                // so any other ID reuses the previous item's label, or an empty label if it is the
                // first item.
                if(m.MailItemList[i].nLogicID==100)
                {
                    str_affix = "奖牌";
                }
                else if (m.MailItemList[i].nLogicID == 101)
                {
                    str_affix = "金币";
                }
                addstr += str_affix+":"+m.MailItemList[i].nItemAmount +"      ";
            }
            return addstr;
        }

        //============================描画
        private void _draw4_4(bririlin.unity.ui.Graphics g)
        {
            const int ofsLeft = 120;

            //============================EF
            int srcX = 0; int srcY = 0; int posX = 0;
            int posY = 0;

            //============================
            if (type_ == TYPE_LUCKYTARGET || type_ == TYPE_LUCKYTARGET_TRIAL)
            {
                udat_.Draw_kt(g, frame_, type_, false);
                g.ClipRect(11, 88, 220, 113, true);
                DrawEffect(g);
                g.PopClip();
            }
            else if (type_ == TYPE_LUCKYTARGET_GETCHARA)
            {
                apdat_.DrawWindow(g, 222, 170, 0, "イベント");
                apdat_.DrawBox(g, 15, ANSTR_DISPWIN_H, 224, 202);
                PlayerData cs = playerData_;

                {
                    g.DrawImage(apdat_.resEvent_.img[11], 30, 67);
                    g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(142, 166, 163));
                    g.DrawRect(30, 67, 179, 79);
                }

                //画像
                srcX = 84;
                srcY = 73;
                g.DrawImage(apdat_.resEvent_.img[8], srcX, srcY); //顔フレーム

                srcX = 120;
                srcY = 119;
                udat_.SetDispPlayerData(0, udat_.selectUniform_, cs.GetFaceImg(), 0, 2);
                udat_.DrawDispPlayer(g, srcX, srcY);

                Draw_categoryIcon(g, cs.GetCategoryData().icon_, 103, 91); //カテゴリ

                //レベル
                posX = 94;
                posY = 112;
                g.DrawImage(apdat_.resCom_.img[126], posX + 10, posY + 3);
                apdat_.DrawNumImage(g, 36, cs.lv_, posX + 36, posY + 3, 0, 2);

                int aniFrame;
                int stFrame;
                // The mini animation waits 60 frames. After that it runs from animation frame 0
                // with state 1, so at frame_ 75 aniFrame is 15.
                if (frame_ >= 60)
                {
                    aniFrame = frame_ - 60;
                    stFrame = 1;
                }
                else
                {
                    aniFrame = 0;
                    stFrame = 0;
                }

                Draw_miniPresidentAndHisho(g, TYPE_TRAINING_TOP, 191, 145, aniFrame, 1, 2, stFrame);
                
                //クリップをアニメーションが終わるFrame数で行う(クリップ処理が無い場合はアニメーションが終了していても
                //クリップ処理がされていないので余計に描画される)
                int posH;
                // The clip height is derived from frame_, so how much of the three text lines at y
                // 158, 176 and 194 shows depends on the current frame.
                posH = game.GameUtil.RateConvert(frame_, 0, 50, 0, 50, true);
                g.ClipRect(0, 157, 240, posH, true);

                posY = 158;
                CategoryData csCt = cs.GetCategoryData();
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(LT("<0> Lv<1>", csCt.name_ + "\t" + cs.lv_), 120, posY, 2);
                posY = 176;
                g.DrawString2(LT("<co=0064FF><0><1></co>が", cs.GetName1() + "\t" + cs.GetName2()), 120, posY, 2);
                posY = 194;
                g.DrawString("ﾄﾚｰﾄﾞﾘｽﾄに追加されました!!", 120, posY, 2);
                g.PopClip();

                //確認
                int waitFrame = 60;
                // The confirm cursor appears once frame_ reaches 60. Its own animation frame
                // counts up from zero from that point.
                if (frame_ >= waitFrame)
                {
                    Draw_btmCursor(g, 214, 206, frame_ - waitFrame);
                }
                DrawEffect(g);
                // A full-screen touch option is registered, so the screen can be confirmed by
                // touch as well as by key.
                surface.GameView.AddTouch(2, TouchOption.Create(2));
            }else if (type_ == TYPE_LUCKYTARGET_PRIZELIST)
            {
                //========================================
                //リスト描画
                apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, LT("品物リスト") + " " + (page_ + 1) + "/" + arys.Length);
                apdat_.DrawBox(g, 15, 55, 225, 201);
                Draw_titleBarArrow(g, 228, DEF_WSIZE_H1);
                int listX = 20;
                int listY = 51 + 12;
                int colorPosX;
                int colorPosY;

                {
                    //見出し
                    colorPosX = 36;
                    colorPosY = listY - 12;
                    g.SetColor(SC_WINDOW_BLACK);
                    string tabStr = "";
                    if (page_ == 0)
                    {
                        tabStr = "アイテム";
                    }
                    else if (page_ == 1)
                    {
                        tabStr = "ﾌｫｰﾒｰｼｮﾝ";
                    }
                    else if (page_ == 2)
                    {
                        tabStr = "トレード";
                    }
                    g.DrawString(tabStr, colorPosX, colorPosY);

                    //選択矢印
                    posX = 138;
                    posY = listY - 12 - 3;
                    g.DrawImage(apdat_.resCom_.img[224], posX, posY, 0, 0, 37, 16);//右向き下向き排除する
                    g.DrawImage(apdat_.resCom_.img[224], posX + 36, posY, 57, 0, 2, 16);

                    //見出し3
                    colorPosX = 191; //3列目
                    colorPosY = listY - 12;
                    g.DrawString("発見",colorPosX,colorPosY);
                }

                {
                    //リストの出力
                    for (int i = scrollValue_; i < arys[page_].Size(); i++)
                    {
                        int loopIdx = i - scrollValue_;
                        if (loopIdx >= 6)
                        {
                            break;
                        }
                        // Each row starts as a hidden entry with the ？？？？ name, no stage and no
                        // icon. The page cases below fill in whatever may be shown.
                        ItemData cs = null;
                        FormationData csFo = null;
                        TradeData csTr = null;
                        int iconType = -1;
                        int iconNo = 0;
                        string itemName = "？？？？";
                        int itemStage = -1;
                        bool captureFlag = false;
                        PlayerData cos;
                        switch (page_)
                        {
                            case 0:
                                // Items always show their icon, name and stage. captureFlag is set
                                // whenever state_ is non-zero.
                                cs = (ItemData)arys[page_].ElementAt(i);
                                iconType = 3;
                                iconNo = cs.id_;
                                itemName = cs.name_;
                                itemStage = cs.rank_generalItem_;
                                if (cs.state_ != 0)
                                {
                                    captureFlag = true;
                                }
                                break;
                            case 1:
                                csFo = (FormationData)arys[page_].ElementAt(i);
                                // Formations with rank 10 stay hidden until their state_ is
                                // non-zero. Any other rank shows its name and stage even before it
                                // is found.
                                if(csFo.rankKickTarget_ != 10 || (csFo.rankKickTarget_ == 10 && csFo.state_ != 0))
                                {
                                    itemName = csFo.name_;
                                    itemStage = csFo.rankKickTarget_;
                                }
                                if (csFo.state_ != 0)
                                {
                                    captureFlag = true;
                                }
                                break;
                            case 2:
                                csTr = (TradeData)arys[page_].ElementAt(i);
                                // Trades follow the same rank-10 rule as formations. The visible
                                // name and icon come from the player looked up by playerData_uid_.
                                cos = UserData.GetPlayerDataFromUid(csTr.playerData_uid_);
                                if (csTr.rankKickTarget_ != 10 || (csTr.rankKickTarget_ == 10 && csTr.state_ != 0))
                                {
                                    itemName = cos.GetName1()+""+cos.GetName2();
                                    itemStage = csTr.rankKickTarget_;
                                    iconType = 13;
                                    iconNo = cos.uid_;
                                }
                                if (csTr.state_ != 0)
                                {
                                    captureFlag = true;
                                }
                                break;
                        }

                        colorPosX = listX;
                        colorPosY = listY + 6 + (loopIdx * 23);

                        // Rows that stay hidden, and every formation row, have iconType -1 and are
                        // drawn without an icon.
                        if (iconType != -1)
                        {
                            Draw_icon(g, colorPosX - 3 + 3, colorPosY+4, iconType, iconNo);
                        }

                        if (i == select_)
                        {
                            g.SetColor(SC_WINDOW_SELECT);
                            g.FillRect(colorPosX + 17, colorPosY + 4, 185, 16);

                            apdat_.resCom_.seb[63].Draw(g, (colorPosX - 7 + 3), colorPosY + 13, apdat_.resCom_.img, -1);
                        }

                        g.SetColor(SC_WINDOW_BLACK);

                        int fsize = 12;
                        // For English on the item page, the font size comes from GetLimitFontSize
                        // with a width of 110 and sizes 11 and 9. The y offset (12 - fsize) / 2
                        // keeps shorter text centred, giving +1 for size 10. Each PushFontSize
                        // must be matched by BackFontSize.
                        if (En() && page_ == 0) {
                            fsize = udat_.GetLimitFontSize(g, itemName, (110), 11, 9);
                            PushFontSize(g, fsize);
                        }
                        g.DrawString(itemName, colorPosX + 16 + 3, colorPosY + 6+(12-fsize)/2);
                        if (En() && page_ == 0) {
                            BackFontSize(g);
                        }

                        // The stage number is drawn only when a case set it, so hidden entries
                        // show no number.
                        if (itemStage >= 0)
                        {
                            apdat_.DrawNumImageComma(g, 36, itemStage, colorPosX + DEF_WSIZE_H4 - (TYPE_FAN_FANACT_EF3+8)+2, colorPosY + 7, 0, 0, 2);
                        }
                        // The found column shows a blue circle for entries with a non-zero state_
                        // and a red cross otherwise.
                        if (captureFlag)
                        {
                            g.SetColor(SC_WINDOW_BLUE);
                            g.DrawString("○", 197, colorPosY + 6);
                        }
                        else
                        {
                            g.SetColor(SC_WINDOW_RED);
                            g.DrawString("×", 197, colorPosY+6);
                        }
                    }
                }

                {
                    //テロップ以降再描画
                    int loopNum = 3;
                    posY = 216;
                    g.SetColor(SC_WINDOW_BLUE);
                    // Only the Japanese layout keeps the default font size. Other languages draw
                    // the same caption at size 9, shifted by one pixel, and restore the size
                    // afterwards.
                    if (Jp())
                    {
                        g.DrawString("ｽﾃｰｼﾞUPしてﾚｱｱｲﾃﾑを当てよう!", ofsLeft + loopNum, posY, 2);
                    }
                    else
                    {
                        PushFontSize(g, 9);
                        g.DrawString("ｽﾃｰｼﾞUPしてﾚｱｱｲﾃﾑを当てよう!", ofsLeft + loopNum - 1, posY + 1, 2);
                        BackFontSize(g);
                    }

                    //キャラ
                    posY = 209 + 6;
                    // The two characters are clipped to a 17-pixel strip starting at y 215, so
                    // only part of each sprite shows above the caption area.
                    g.ClipRect(0, posY, 240, 17, true);

                    {
                        Draw_chara(g, 172, 0, 0, frame_, 19 + loopNum, posY + 28);//いのり
                        Draw_chara(g, 171, 0, 1, frame_, 214 + loopNum, posY + 28);//トリコ
                        g.PopClip();
                    }
                    {
                        //スクロールバー
                        apdat_.DrawVerticalScroll2(g, listX+7 + 200, listY + 3, 3, ANIME_Y, scrollValue_, arys[page_].Size() - 1,6);
                    }

                    //タッチパネル
                    surface.GameView.AddTouch(2, TouchOption.Create(2));
                }
            }else
            {
                // Any type_ not handled above is drawn by _draw5.
                _draw5(g);
            }
        }
    }
}
