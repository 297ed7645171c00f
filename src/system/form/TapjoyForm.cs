/*
 * Handles two flows chosen by type_. TYPE_GET_TAP_JOY shows an animated dialog that turns the
 * tapjoy_ balance into coins. TYPE_OFFERWALL opens the offers screen and waits on its state. The
 * static entry points AcquireBalance and ShowOfferwall push a new form only when the FormManager
 * holds no TapjoyForm of the same type. In the balance flow, Update_GetTapJoy advances frame_, and
 * Draw_GetTapJoy uses it to time the coin slide-in, the message reveal and the confirm blink. A
 * confirm at frame 50 or later credits the coins, subtracts them from the balance and saves.
 */
using System;
using form;
using bririlin.unity.graph;
using bririlin.unity.io;
using bririlin.unity.native;
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;

namespace system.form
{
    public class TapjoyForm : MyFormBase
    {
        public const int FORMID_TAPJOY = 907;
        public const int TYPE_GET_TAP_JOY = 0;
        public const int TYPE_OFFERWALL = 1;
        /// <summary>
        /// Frame at which the delivery message starts to unroll; also the length of the
        /// confirm-blink cycle and the upward offset of the coin line.
        /// </summary>
        private const int MAKET_ITEM_GET_END_FRAME = 25;
        /// <summary>
        /// First frame at which confirming credits the coins; a confirm before it only jumps the
        /// animation to this frame.
        /// </summary>
        private const int MAKET_ITEM_GET_END_FRAME2 = 50;

        /// <summary>
        /// Either TYPE_GET_TAP_JOY or TYPE_OFFERWALL; every method branches on it.
        /// </summary>
        public int type_;

        private system.tapjoy.MyTapjoy tapjoy_;

        private int balance_;
        /// <summary>
        /// Balance-dialog animation counter, starting at 0 so the opening sound plays on the first
        /// update.
        /// </summary>
        private int frame_;

        /// <summary>
        /// Static and loaded only by the balance flow, which is also the only flow that disposes
        /// it.
        /// </summary>
        internal static ResourceManager resBilling_;

        /// <summary>
        /// Players shown in the balance dialog; the first three elements are drawn.
        /// </summary>
        public java.util.Vector matchDispList = new java.util.Vector();

        public TapjoyForm(int type) : base(FORMID_TAPJOY)
        {
            type_ = type;
        }

        /// <summary>
        /// Has one row per type value, 0 and 1.
        /// </summary>
        private static readonly int[][] configData_ = new int[][]
        {
            new int[] { 0, 0 },
            new int[] { 0, 0 },
        };

        internal static int RESBILLING_OWNER_L = 0;
        internal static int RESBILLING_OWNER_R = 1;
        internal static int RESBILLING_TICKET = 2;
        internal static int RESBILLING_TALK_ASSIST00R = 3;
        internal static int RESBILLING_TALK_ASSIST01R = 4;
        internal static int RESBILLING_FOUNDATION = 5;
        internal static int RESBILLING_JUMP_ASSIST00 = 6;
        internal static int RESBILLING_JUMP_ASSIST01 = 7;
        internal static int RESBILLING_GET = 8;
        internal static int RESBILLING_EFFECT00 = 9;

        public override string ToString()
        {
            return "TapjoyForm";
        }

        public override bool Init()
        {
            base.Init();

            tapjoy_ = system.tapjoy.MyTapjoy.GetInstance();

            if (type_ == TYPE_GET_TAP_JOY)
            {
                // The balance is read once here and fixed for the dialog; the same amount is later
                // credited and subtracted.
                balance_ = tapjoy_.GetBalance();

                // With nothing to credit, the form removes itself before loading any resources.
                if (balance_ <= 0)
                {
                    return Pop();
                }

                ResourceManager resManager = new ResourceManager(null, null, null, null, null, null, null);
                resBilling_ = resManager.SetRecordNameBits(0);

                // A failed load is only logged, so the dialog still opens.
                try
                {
                    resBilling_.Load(Storage.Read(3, false, "billing.dat"), 3);
                }
                catch (Exception ex)
                {
                    Debug.LogWarning(ex);
                }

                Init_GetTapJoy();
            }
            else if (type_ == TYPE_OFFERWALL)
            {
                tapjoy_.ShowOffers();
            }

            return true;
        }

        public override void Draw(Graphics g)
        {
            // Drawing this form also clears SubForm.shopping_top on every frame.
            SubForm.shopping_top = false;

            base.Draw(g);

            // Moves the origin so a 240 by 240 area is centred, shifted 13 pixels down; the
            // finally block restores it so later drawing is not offset.
            g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2 + 13);

            try
            {
                if (type_ == TYPE_GET_TAP_JOY)
                {
                    Debug.Log("通信完成+【】【】【】【】【】【】【】【】【】【】");
                    Draw_GetTapJoy(g);
                }
                else if (type_ == TYPE_OFFERWALL)
                {
                    Debug.LogWarning("正在通信...........");
                    int[] win = DrawWindow(g, 212, 102, string.Empty, 5, 6, 7, WNDFLAG_BOX);

                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
                    // Text start is the box centre shifted 19 left and 6 up.
                    int fw = win[WNDRET_BOX_LEFT] + (win[WNDRET_BOX_RIGHT] - win[WNDRET_BOX_LEFT]) / 2 - 19;
                    int fh = win[WNDRET_BOX_TOP] + (win[WNDRET_BOX_BOTTOM] - win[WNDRET_BOX_TOP]) / 2 - 6;

                    string num = LT("通信中");
                    // Adds 0 to 3 dots, changing every 10 ticks; at loopCounter_ 57, 57 / 10 % 4 =
                    // 1 dot.
                    int loopNum = loopCounter_ / 10 % 4;

                    string dot = num;

                    for (int i = 0; i < loopNum; i++)
                    {
                        dot += ".";
                    }

                    g.DrawString(LF(",-20"), dot, (float)fw, (float)fh, 1);
                }
            }
            finally
            {
                g.SetOrigin(0, 0);
            }
        }

        public override bool Update()
        {
            base.Update();

            if (type_ == TYPE_GET_TAP_JOY)
            {
                if (Update_GetTapJoy())
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_OFFERWALL)
            {
                system.tapjoy.ui.Tapjoy.OfferState state = tapjoy_.GetOfferState();

                // On failure this form pops and a dialog is pushed in its place; the pushed result
                // is what Update returns.
                if (state == system.tapjoy.ui.Tapjoy.OfferState.Failed)
                {
                    Pop();

                    // 通信失敗を以降
                    return Push(SubForm.MakeDialog(LT("通信に失敗しました")));
                }
                else if (state == system.tapjoy.ui.Tapjoy.OfferState.Hide)
                {
                    // Once the offers screen is hidden, this form is removed.
                    return Pop();
                }
            }

            return true;
        }

        public override bool Finish()
        {
            base.Finish();

            // Only the balance flow loaded the static resource, so the offer-wall flow leaves it
            // alone.
            if (type_ == TYPE_GET_TAP_JOY && resBilling_ != null)
            {
                resBilling_.Dispose();
                resBilling_ = null;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when it pushed a new balance dialog. It returns false when
        /// GameDefines.ISForShenHe is set, when the balance is 0 or less, or when a balance dialog
        /// is already in the form manager.
        /// </summary>
        public static bool AcquireBalance()
        {
            if (GameDefines.ISForShenHe)
            {
                return false;
            }

            system.tapjoy.MyTapjoy tapjoy = system.tapjoy.MyTapjoy.GetInstance();

            if (tapjoy.GetBalance() <= 0)
            {
                return false;
            }

            // すでに要求中
            FormManager fm = FormManager.GetInstance();

            for (int i = 0; i < fm.GetFormsNum(); i++)
            {
                bririlin.unity.form.FormBase f = fm.GetForm(i);
                if (f is TapjoyForm && ((TapjoyForm)f).type_ == TYPE_GET_TAP_JOY)
                {
                    return false;
                }
            }

            fm.Push(new TapjoyForm(TYPE_GET_TAP_JOY));

            return true;
        }

        /// <summary>
        /// Pushes either a restriction dialog or an offer-wall form. It does nothing when
        /// GameDefines.ISForShenHe is set or when an offer-wall form is already in the form
        /// manager.
        /// </summary>
        public static void ShowOfferwall()
        {
            if (GameDefines.ISForShenHe)
            {
                return;
            }

            system.tapjoy.MyTapjoy tapjoy = system.tapjoy.MyTapjoy.GetInstance();

            // すでに要求中
            FormManager fm = FormManager.GetInstance();

            for (int i = 0; i < fm.GetFormsNum(); i++)
            {
                bririlin.unity.form.FormBase f = fm.GetForm(i);
                if (f is TapjoyForm && ((TapjoyForm)f).type_ == TYPE_OFFERWALL)
                {
                    return;
                }
            }

            // While the plugin reports the restriction, a dialog is shown instead of the offer
            // wall.
            if (BririlinPlugin.IsTapjoyRestriction())
            {
                fm.Push(SubForm.MakeDialog(BririlinText.LT("Tapjoyの機能をご利用する際には\n追跡型広告制限を解除し、アプリを再起動してください。\n設定アプリ > プライバシー > 広告 > 追跡型広告制限")));
            }
            else
            {
                fm.Push(new TapjoyForm(TYPE_OFFERWALL));
            }
        }

        // 他のFormが表示されていない時に自身を表示させるかのフラグ
        public override bool CheckMainWindow()
        {
            return false;
        }

        // 確認ダイアログ初期化
        public void Init_GetTapJoy()
        {
            UpdateMatchDispList_friend();
        }

        // 確認ダイアログ更新
        public bool Update_GetTapJoy()
        {
            // Plays the opening sound once, before frame_ is first advanced.
            if (frame_ == 0)
            {
                apdat_.PlaySe(28);
            }

            frame_ = (frame_ + 1) % int.MaxValue;

            // The first confirm skips to frame 50 and the second credits the coins, so the reward
            // cannot be taken before the dialog finishes animating.
            if (apdat_.IsPushSoftLabel(2, 0x100000))
            {
                if (frame_ < MAKET_ITEM_GET_END_FRAME2)
                {
                    frame_ = MAKET_ITEM_GET_END_FRAME2;
                }
                else
                {
                    // Coins are added, the same amount is removed from the balance, and the game
                    // is saved, in that order, before the dialog closes.
                    apdat_.AddCoin(balance_, 27);
                    tapjoy_.SubBalance(balance_);
                    apdat_._saveGame(true);

                    return true;
                }
            }

            return false;
        }

        // 確認ダイアログ描画
        public void Draw_GetTapJoy(Graphics g)
        {
            game.UserData home = game.UserData.GetInstance();

            // 描画開始
            string title = BririlinText.LT("報告");
            int wndFlag = WNDFLAG_BOX;

            // Returns the window and box edges indexed by the WNDRET_ constants, which every later
            // position is based on.
            int[] win = DrawWindow(g, 214, 118, title, 6, 4, 7, wndFlag);

            try
            {
                // 財団
                resBilling_.DrawSeb(g, (float)(win[WNDRET_BOX_LEFT] + 4), (float)(win[WNDRET_BOX_TOP] + 6), BillingForm.RESBILLING_SEB_FOUNDATION, 0);
            }
            catch
            {
            }

            // ウインドウ左向きにして、男と女を表示
            int basex = win[WNDRET_BOX_LEFT] + 46;
            int basey = win[WNDRET_BOX_TOP] + 72;

            // Fills SubForm.WIN_CHA with an action, a y offset and a state for the current frame.
            // Only actions 4 and 0 are kept, both with state 0; any other action resets all three
            // to 0.
            SubForm.SetWinCharaJamp(frame_, 17, -12, 12);
            int winActCha = SubForm.WIN_CHA[0];
            int yofs = SubForm.WIN_CHA[1];
            int state = SubForm.WIN_CHA[2];
            if (winActCha == 4)
            {
                if (state != 0)
                {
                    state = 0;
                }
            }
            else if (winActCha == 0)
            {
                if (state != 0)
                {
                    state = 0;
                }
            }
            else
            {
                winActCha = 0;
                state = 0;
                yofs = 0;
            }

            int x = 0;
            int y = 0;
            int px = 0;
            int py = 0;

            x = basex + 20;
            y = basey;
            // Draws three players right to left, 20 pixels apart; with basex 100 they sit at x
            // 120, 100 and 80.
            for (int n = 0; n < 3; n++)
            {
                px = x + n * -20;
                py = y;
                data.PlayerData meb = (data.PlayerData)matchDispList.ElementAt(n);

                if (home == null)
                {
                    home = game.UserData.GetInstance();
                }
                // When a slot holds null, the first team member is drawn instead, if there is one;
                // otherwise the slot is skipped.
                if (meb == null && home.memberPDataist_.Size() > 0)
                {
                    meb = (data.PlayerData)home.memberPDataist_.ElementAt(0);
                }

                if (meb == null)
                {
                    continue;
                }

                // 顔表示
                int face = 24;
                // Drawing errors for a single player are swallowed so the other players and the
                // rest of the dialog still draw.
                try
                {
                    face = meb.GetFaceImg();
                    apdat_.DrawSeb(g, px - 1, py + 1, apdat_.resCom_.seb[0], apdat_.resCom_.img[2], 4);
                    home.SetDispPlayerData(winActCha, home.selectUniform_, face, state, 1);
                    home.DrawDispPlayer(g, px, py + yofs);
                }
                catch (Exception)
                {
                }
            }

            // The Japanese layout draws an extra label beside the icon; the other layout moves the
            // icon 13 pixels right instead.
            if (MyFormBase.Jp())
            {
                x = win[WNDRET_BOX_LEFT] + 14 + 10;
                y = win[WNDRET_BOX_TOP] + 15;
                apdat_.DrawSeb(g, x + 3, y + 3, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7], 0);
                resBilling_.DrawSeb(g, (float)(x + 20), (float)(y + 3), BillingForm.RESBILLING_SEB_GET);
                if (frame_ >= 4 && frame_ < 20)
                {
                    // Frames 4 to 19 give effect patterns 0 to 3, changing every 4 frames; the
                    // sound plays once, at frame 4.
                    int id_pat = (frame_ - 4) / 4;
                    resBilling_.DrawSeb(g, (float)(x + 8), (float)(y + 10), BillingForm.RESBILLING_SEB_EFFECT00, id_pat);
                    if (frame_ == 4)
                    {
                        apdat_.PlaySe(23);
                    }
                }
            }
            else
            {
                x = win[WNDRET_BOX_LEFT] + 14 + 10 + 13;
                y = win[WNDRET_BOX_TOP] + 15;
                apdat_.DrawSeb(g, x + 3, y + 3, apdat_.resCom2_.seb[4], apdat_.resCom2_.img[7], 0);
                if (frame_ >= 4 && frame_ < 20)
                {
                    int id_pat = (frame_ - 4) / 4;
                    resBilling_.DrawSeb(g, (float)(x + 8), (float)(y + 10), BillingForm.RESBILLING_SEB_EFFECT00, id_pat);
                    if (frame_ == 4)
                    {
                        apdat_.PlaySe(23);
                    }
                }
            }

            // 文字
            int anm_balance = 0;
            y = win[WNDRET_BOX_TOP] + 41 - MAKET_ITEM_GET_END_FRAME;
            g.SetColor(0, 128, 255);

            // ｺｲﾝが左から出てくる
            if (frame_ < 10)
            {
                // For the first 10 frames the coin text eases in from 80 pixels left; after that
                // the offset stays 0.
                anm_balance = Graph.Easing(-80, 0, 10, frame_, -80);
            }
            // The clip limits the sliding text to a 100-wide strip, so it appears to come out from
            // the strip's left edge.
            g.SetClip(117.0f, y, 100.0f, 16.0f);

            string balus = MyFormBase.Jp()
                ? MyFormBase.LT("ｺｲﾝ") + " " + MyFormBase.LT("", (long)balance_)
                : MyFormBase.LT("", (long)balance_);

            int fs = MyFormBase.Jp() ? 12 : 11;

            MyFormBase.PushFontSize(g, fs);
            g.DrawString(balus, (float)(167 + anm_balance), (float)y, 2);
            MyFormBase.BackFontSize(g);

            g.ClearClip();

            if (frame_ >= MAKET_ITEM_GET_END_FRAME)
            {
                y = win[WNDRET_BOX_TOP] + 41;
                // The clip height grows one pixel per frame from frame 25, capped at the space
                // left on screen; at frame 35 the message shows 10 pixels.
                int anmy = frame_ - MAKET_ITEM_GET_END_FRAME;
                int h = Math.Min(anmy, view_.GetGameHeight() - y);
                g.SetClip(0.0f, y, view_.GetGameWidth(), h);

                string text = BririlinText.LT("道具顺利地送达了");

                if (MyFormBase.Jp())
                {
                    TextLayout.Draw(g, text, (float)(win[WNDRET_BOX_LEFT] + 102 - 8), (float)y, 120.0f, 32.0f, Graphics.GetColorOfRGB(55, 55, 55), 8, 33);
                }
                else
                {
                    g.SetColor(55, 55, 55);
                    MyFormBase.PushFontSize(g, 10);
                    g.DrawString(text, (float)(win[WNDRET_BOX_LEFT] + 102 - 8), (float)(y + 10));
                    MyFormBase.BackFontSize(g);
                }

                g.ClearClip();
            }

            // From frame 50 the confirm marker blinks: visible for 15 frames of every 25-frame
            // cycle.
            if (frame_ >= MAKET_ITEM_GET_END_FRAME2 && (frame_ - MAKET_ITEM_GET_END_FRAME2) % MAKET_ITEM_GET_END_FRAME < 15)
            {
                apdat_.DrawSeb(g, win[WNDRET_RIGHT] - 17, win[WNDRET_BOTTOM] - 14, apdat_.resCom_.seb[66], apdat_.resCom_.img[72], 0);
            }

            GameView.AddTouch(2);
        }

        /// <summary>
        /// Rebuilds the player list from scratch. With no team members it takes up to 11 player
        /// entries whose flag lacks bit 0x10; otherwise it takes the first 11 members. It then
        /// shuffles the list and moves the captain to the front.
        /// </summary>
        public void UpdateMatchDispList_friend()
        {
            game.UserData home = game.UserData.GetInstance();

            if (matchDispList.Size() > 0)
            {
                matchDispList.RemoveAllElements();
            }

            if (home.memberPDataist_.Size() == 0)
            {
                for (int n = 0; n < apdat_.pData_.Length; n++)
                {
                    data.PlayerData prof = apdat_.pData_[n];

                    if (BitUtil.Check(prof.flag_, 0x10))
                    {
                        continue;
                    }

                    matchDispList.AddElement(prof);

                    if (matchDispList.Size() >= 11)
                    {
                        break;
                    }
                }
            }
            else
            {
                for (int n = 0; n < 11; n++)
                {
                    matchDispList.AddElement(home.memberPDataist_.ElementAt(n));
                }
            }

            for (int n = 0; n < matchDispList.Size(); n++)
            {
                data.PlayerData tmp = (data.PlayerData)matchDispList.ElementAt(n);
                // Swaps each position with a random one, skipping self-swaps; this is a single
                // random-swap pass.
                int swap = game.GameUtil.Random(matchDispList.Size());

                if (swap == n)
                {
                    continue;
                }

                matchDispList.SetElementAt(matchDispList.ElementAt(swap), n);
                matchDispList.SetElementAt(tmp, swap);
            }

            data.PlayerData cap = home.GetCaptainData();
            // Removing and reinserting puts the captain first, and so in the first drawn slot,
            // even if the captain was not picked.
            matchDispList.RemoveElement(cap);
            matchDispList.InsertElementAt(cap, 0);
        }
    }
}
