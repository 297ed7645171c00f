/*
 * Runs the game-data transfer screen of SubForm as a small state machine on processStep_. Step 0
 * shows a send/receive menu with instructions, step 1 waits on the background job and then acts on
 * thMode_ and thResult_, and step 2 turns into a mode-2 job on its first update. Update_migration
 * and Draw_migration both branch on processStep_, so their step values must stay in step, and both
 * use select_ for the key handling and the drawn highlight. The file also has helpers for the
 * connecting animation, adding a traded player, a movie-timing check and sending a code.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.io;
using bririlin.unity.util;
using main;
using panel;
using data;
using game;
using surface;
using java.lang;
using kfw;
using net;
using system;
using UnityEngine;
using ext;
namespace form
{
	public partial class SubForm : MyFormBase, JRunnable
	{
/// <summary>
/// Returns true to keep this form running; other paths return the result of Push, Pop or
/// ChangeCurrentForm.
/// </summary>
private bool Update_migration()
{
    if (this.processStep_ == 0)
    {
        // A dialog pushed on an earlier frame is read once and then cleared, so its answer is not
        // acted on twice; a result of 0 starts job mode 0 with no argument.
        if (this.dialog_ != null)
        {
            int num = this.dialog_.result_;
            this.dialog_ = null;
            if (num == 0)
            {
                this.processStep_ = 1;
                base.ThreadStart(0, null);
                return true;
            }
        }
        if (this.canvas_.CheckKeyRepeat(131072))
        {
            // Wraps between the two entries: from 0, (0 - 1 + 2) % 2 = 1, and from 1, (1 + 1 + 2)
            // % 2 = 0; adding 2 keeps the left operand non-negative so % never yields -1.
            this.select_ = ((this.select_ - 1) + 2) % 2;
        }
        if (this.canvas_.CheckKeyRepeat(524288))
        {
            this.select_ = ((this.select_ + 1) + 2) % 2;
        }
        if (this.canvas_.CheckKeyPulse(1048576))
        {
            // Entry 0 asks for confirmation first, and the job only starts when the top of a later
            // update reads the dialog's result.
            if (this.select_ == 0)
            {
                string str = !Jp() ? "Start transfer of game data." : "ゲームデータの移行を始めます";
                this.dialog_ = MakeDialog(str, "はい\tいいえ");
                return Push(this.dialog_);
            }
            int height = 0xc;
            string message = !Jp() ? "Enter a data code." : "ﾃﾞｰﾀｺｰﾄﾞを入力して下さい";
            // A null code leaves the screen in step 0; any other code is passed to job mode 1.
            new panel.MainPanel(message, string.Empty, height).Show(this.canvas_, (string code) => {
                if (code != null)
                {
                    this.processStep_ = 1;
                    this.ThreadStart(1, code);
                }
            });
        }
        else if (this.apdat_.IsPushSoftLabel(2))
        {
            // Soft label 2 leaves the screen without starting a job.
            return Pop();
        }
        return true;
    }
    if (this.processStep_ == 1)
    {
        // threadState_ 1 keeps waiting and 3 replaces this form with an error dialog; any other
        // state falls through to the result handling below.
        if (this.threadState_ == 1)
        {
            return true;
        }
        if (this.threadState_ == 3)
        {
            Pop();
            return Push(MakeDialog(bririlin.unity.util.Language.TranslateText("通信に失敗しました", true)));
        }
        // Mode 0 returns a string kept in strs[0x10], the same slot step 2 later sends; ints[74]
        // is reset before saving.
        if (this.thMode_ == 0)
        {
            this.apdat_.sysSave_.ints[74] = 0;
            this.apdat_.sysSave_.strs[0x10] = (string) this.thResult_;
            this.apdat_.SaveSystem();
            return Pop();
        }
        if (this.thMode_ == 1)
        {
            // Mode 1 returns two byte arrays written as records 0 and 1; system data is then
            // reloaded from them and the check parameters rebuilt before the user id in strs[13]
            // is logged.
            byte[][] thResult = (byte[][]) this.thResult_;
            RecordStore.WriteRecord(0, 0, thResult[0]);
            RecordStore.WriteRecord(0, 1, thResult[1]);
            this.apdat_.LoadSystem(null);
            this.apdat_.InitCheckParameters();
            this.apdat_.InitCheckNetParameter();
            AppData.LogOut("■SubForm.cs Update_migration() 受信後 userId = " + this.apdat_.sysSave_.strs[13]);
            Dialog dialog2 = new Dialog(0, LT("完了"));
            dialog2.SetText(!Jp() ? "Data transfer complete.\nRestarting the app." : "データの移行が完了しました。\nアプリを再起動します");
            dialog2.Show();
            // Sounds 4 and 5 are stopped, the reboot is requested, and frmBoot_.migrationReboot_
            // is set before control switches to the boot form.
            this.apdat_.resSound_.sound[4].Stop();
            this.apdat_.resSound_.sound[5].Stop();
            BririlinService.GetInstance().Reboot();
            this.apdat_.PlayBgm(-1);
            this.apdat_.frmBoot_.migrationReboot_ = true;
            return this.formMan_.ChangeCurrentForm(this.apdat_.frmBoot_, false);
        }
        // Modes 2 and 3 return an int compared with ints[0x4a] (slot 74, which mode 0 clears);
        // only a changed value is saved and reported as a cancel, and an unchanged one leaves the
        // form returning true in step 1.
        if ((this.thMode_ == 2) || (this.thMode_ == 3))
        {
            int num2 = (int) this.thResult_;
            if (num2 != this.apdat_.sysSave_.ints[0x4a])
            {
                this.apdat_.sysSave_.ints[0x4a] = num2;
                this.apdat_.SaveSystem();
                Dialog dialog3 = new Dialog(0, LT("完了"));
                dialog3.SetText(!Jp() ? "Data transfer cancel." : "データの移行をキャンセルしました。");
                dialog3.Show();
                return this.formMan_.ChangeCurrentForm(this.apdat_.frmTitle_, false);
            }
        }
        return true;
    }
    // Moving straight to step 1 makes the mode-2 job start once, with the code stored by mode 0.
    if (this.processStep_ == 2)
    {
        this.processStep_ = 1;
        this.ThreadStart(2, this.apdat_.sysSave_.strs[0x10].ToString());
    }
    return true;
}


/// <summary>
/// The new form starts at step 2, so its first Update_migration launches the mode-2 job without
/// showing the menu.
/// </summary>
public static void Proc_cancelMigration()
{
    SubForm form = new SubForm(0x7e);
    form.processStep_ = 2;
    AppData.GetInstance().Push(form);
}


private void Draw_migration(bririlin.unity.ui.Graphics g)
{
    if (this.processStep_ == 0)
    {
        string str = !Jp() ? "◆ Transferring Game Data ◆" : "◆ ゲームデータの移行方法 ◆";
        int[] numArray = DrawWindow(g, 0xda, 0xf6, str, 8, 8, 8, WNDFLAG_BOX);
        // num starts 3 px above the box bottom and moves up 0x15 (21) px per row; because i runs 1
        // then 0, the receive row sits lowest and the send row 21 px above it.
        int num = numArray[WNDRET_BOX_BOTTOM] - 3;
        for (int i = 1; 0 <= i; i--)
        {
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0xc9, 0xc3, 9));
            g.DrawLine((float) (numArray[WNDRET_BOX_LEFT] + 3), (float) (num - 20), (float) (numArray[WNDRET_BOX_RIGHT] - 3), (float) (num - 20), 1f);
            // The extra highlight line is drawn only over the top (send) row.
            if (0 == i)
            {
                g.SetColor(0xb2, 0xc0, 0x84);
                g.DrawLine((float) (numArray[WNDRET_BOX_LEFT] + 1), (float) ((num - 20) - 1), (float) (numArray[WNDRET_BOX_RIGHT] - 1), (float) ((num - 20) - 1), 1f);
            }
            int num3 = numArray[WNDRET_BOX_LEFT] + 5;
            int num4 = (num - 20) + 4;
            g.SetColor(30, 30, 30);
            if (i == this.select_)
            {
                g.SetColor(SC_WINDOW_SELECT);
                g.FillRect((float) (numArray[WNDRET_BOX_LEFT] + 4), (float) ((num - 20) + 1), (float) ((numArray[WNDRET_BOX_WIDTH] - 8) - 1), (float) 0x12);
                g.SetColor(SC_WINDOW_BLACK);
            }
            if (i == 0)
            {
                this.apdat_.resCom_.DrawSeb(g, (float) num3, (float) (num4 - 2), MOVETOBUS_END, 0);
                g.DrawString(!Jp() ? "Send Game Data" : "ゲームデータを送る", (float) (num3 + TYPE_FAN_GET_FANBONUS), (float) num4);
            }
            else
            {
                this.apdat_.resCom_.DrawSeb(g, (float) num3, (float) (num4 - 2), MOVETOBUS_END, 1);
                g.DrawString(!Jp() ? "Receive Game Data" : "ゲームデータを受け取る", (float) (num3 + TYPE_FAN_GET_FANBONUS), (float) num4);
            }
            // Registers a 20 px high touch strip with value 131072 | i, so 131072 for the send row
            // and 131073 for the receive row.
            GameView.AddTouch(g, 3, numArray[WNDRET_BOX_LEFT], num - 20, numArray[WNDRET_BOX_WIDTH], 0x14, 131072 | i);
            if (this.select_ == i)
            {
                this.apdat_.resCom_.seb[0x3f].Draw(g, (float) (num3 - 5), (float) (num4 + 6), this.apdat_.resCom_.img, -1);
            }
            num -= 0x15;
        }
        string str2 = "<co=60,100,200>";
        str2 = str2 + "① 現在プレイしている端末で\n「ゲームデータを送る」を選び、\n表示されるデータコードをメモします。\n\n";
        str2 = str2 + "② 移行先の端末でアプリを起動し\n「ゲームデータを受け取る」を選び、\nパスワードを入力してダウンロードします。\n\n";
        str2 = str2 + "<co=255,64,0>";
        str2 = str2 + "データコードの有効期限は1週間です\n";
        str2 = str2 + "移行元の端末ではプレイ出来なくなります\n";
        // <0> and <1> are markers filled in further down.
        str2 = str2 + "<0>から<1>、異なる言語版アプリへのデータ移行は出来ません";
        str2 = str2 + "</co>";
        if (!Jp())
        {
            str2 = "<co=60,100,200>";
            str2 = str2 + "1. Select Send Game Data on your current device and make a note of the displayed data code.\n\n";
            str2 = str2 + "2. Start up the app on the device you want to transfer your data to, select Receive Game Data, enter your password and download the data.\n\n";
            str2 = str2 + "<co=255,64,0>";
            str2 = str2 + "Data codes are valid for 1 week. After transfer, your will no longer be able to play the game on the old device.\n";
            str2 = str2 + "Data from <0> to <1>, or can not data migration of different to the language version of the app";
            str2 = str2 + "</co>";
        }
        // The default pair is Android and iOS; with APPLI_TYPE 3 it becomes iOS and a generic
        // other-platform phrase, joined with a tab for StringUtil.Replace.
        string pattern = "Android";
        string str4 = "iOS";
        if (bririlin.common.cfg.Config.APPLI_TYPE == 3)
        {
            pattern = str4;
            str4 = !Jp() ? "other platform" : "異なるプラットフォーム";
        }
        str2 = StringUtil.Replace(str2, pattern + "\t" + str4);
        PushFontSize(g, 10);
        g.SetColor(SC_WINDOW_BLACK);
        // The height runs from box top + 5 down to num - 5, where num now marks the top of the
        // option rows, so the text stops above them.
        TextLayout.Draw(g, str2, (float) (numArray[WNDRET_BOX_LEFT] + 5), (float) (numArray[WNDRET_BOX_TOP] + 5), (float) (numArray[WNDRET_BOX_WIDTH] - 10), (float) ((num - 5) - (numArray[WNDRET_BOX_TOP] + 5)), g.GetColor(), 4, TYPE_LEAGUESELECT_NEW);
        BackFontSize(g);
    }
    else if (this.processStep_ == 1)
    {
        this.Draw_connect(g, bririlin.unity.util.Language.TranslateText("通信中", true), this.loopCounter_);
    }
}


public void Draw_connect(bririlin.unity.ui.Graphics g, string str, int updateCnt)
{
    int[] array = DrawWindow(g, 0xd4, TYPE_WORLDMAP_WINBONUS, string.Empty, 5, 6, 7, 0, MyFormBase.WNDFLAG_BOX);
    g.SetColor(SC_WINDOW_BLACK);
    // Centre of the box, pulled 10 px left and 6 px up to allow for the text width.
    int x = (array[MyFormBase.WNDRET_BOX_LEFT] + ((array[MyFormBase.WNDRET_BOX_RIGHT] - array[MyFormBase.WNDRET_BOX_LEFT]) / 2)) - 10;
    int y = (array[MyFormBase.WNDRET_BOX_TOP] + ((array[MyFormBase.WNDRET_BOX_BOTTOM] - array[MyFormBase.WNDRET_BOX_TOP]) / 2)) - 6;
    string text = str;
    // Adds a cycling 0 to 3 dots; for example, updateCnt 6 gives 6 % 4 = 2 dots.
    int num3 = updateCnt % 4;
    for (int i = 0; i < num3; i++)
    {
        text = text + ".";
    }
    g.DrawString(MyFormBase.LF(",-30"), text, (float) (x - 12), (float) y, 1);
    MyFormBase.PushFontSize(g, 8);
    g.DrawString("※このままお待ちください※", 120f, (float) (y + 22), 2);
    MyFormBase.BackFontSize(g);
    // The announcement appears only after the first two frames.
    if (updateCnt > 1)
    {
        Draw_connAnnounce(g, MOVETOBUS_END, this.loopCounter_, true);
    }
}


/// <summary>
/// Turns the fan count into an eva value and adds it, then replaces getFanNum_ with getFanNum_ / 6
/// passed through ClampMin with 10. Events 0x92 and 0x93 always run, while 0xad runs only if it has
/// not run already.
/// </summary>
public bool AddPlayer1(data.TradeData tradeData)     // 获得并存储玩家数据
{
    PlayerData playerDataFromUid = UserData.GetPlayerDataFromUid(tradeData.playerData_uid_);
    int evaVal = FanActData.GetDispParamToEva(tradeData.getFanNum_, 0);
    FanActData.AddFanParam(evaVal, 0);
    tradeData.getFanNum_ = AppData.ClampMin(tradeData.getFanNum_ / 6, 10);
    PlayerData.Employ(playerDataFromUid.uid_);
    this.apdat_.ExecuteScript(tradeData.execsScript_, true, null, null, 0, 1, playerDataFromUid.uid_);
    this.apdat_.ExecEvent(0x92, null, null);
    this.apdat_.ExecEvent(0x93, null, null);
    if (!this.apdat_.CheckAlreadyEvent(0xad))
    {
        this.apdat_.ExecEvent(0xad, null, null);
    }
    this.apdat_.Push(new SubForm(0x71));
    // A failed save is ignored, so the form is still popped after SubForm(0x71) is pushed.
    try
    {
        this.apdat_.SaveSystem();
    }
    catch (System.Exception)
    {
    }
    return Pop();
}



private bool IsCanShowMovie()
        {
            // A value stored under "JIFENTIME" replaces the saved slot only when it is above
            // int.MaxValue; long.Parse throws on non-numeric text.
            string jifen = UnityEngine.PlayerPrefs.GetString("JIFENTIME");
            long time = this.apdat_.sysSave_.ints[TYPE_TENANT_INFO];
            if (jifen != null && jifen.Length > 0 && long.Parse(jifen) > 2147483647)
            {
                time = long.Parse(jifen);
            }

            // The clock value is divided by 1000 before it is compared; for example, a stored 1000
            // and a current 1500 give 500, which must exceed JifenLeftTime.
            long thistime = ClockTime.GetTime() / 1000;


            if ((thistime - time) > ThirdPartyPlatform.JifenLeftTime)
            {
                return true;
            }

            return false;
        }



private static void act(string duihuanma)//发送兑换码
{
    if (duihuanma != null)
    {
        // Backspace characters are stripped first, so a code made only of them sends nothing.
        duihuanma = duihuanma.Replace("\b", string.Empty);
        if (duihuanma.Length > 0)
        {
            // DuihuanmaGet is set to -1 before each send.
            Assets.MonkeyScript.MonkeyGameLog.DuihuanmaGet = -1;
            net.NetSender.Instance.SendDuihuanma(duihuanma);
        }
    }
}
	}
}
