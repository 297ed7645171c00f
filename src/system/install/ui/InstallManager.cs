/*
 * Keeps the install-bonus state of the game: it sends that state to an IbHelper bonus flow,
 * applies the bonus item that comes back, and saves and restores the state. Init has to run before
 * the flow, because it fetches the app, form manager and app data and creates the state holders
 * that WriteSendData and Provisioning read. LaunchBonusFlow packs the WriteSendData bytes into a
 * key and runs the helper flow, whose callback fills ibResult_ and ibBonus_. The bonus then goes
 * through ExecuteApplyBonus to Provisioning, which updates times, state and the install list and
 * asks BririlinService to save. Write packs the state into two binary slots of a SecureProperty,
 * and Load reads them back in the same field order.
 */
namespace system.install.ui
{
    public abstract class InstallManager
    {
        /// <summary>
        /// Request code handed to the helper's bonus flow together with the packed key.
        /// </summary>
        public const int REQUEST_CODE = 11000;

        /// <summary>
        /// Layout ids compared against LAYOUT_ID; only LAYOUT_BRIRILIN_POINT_TASTE changes the rate
        /// table that GetBonusItemRateTable returns.
        /// </summary>
        public const int LAYOUT_PIRATE_TASTE    = 0;
        public const int LAYOUT_SOCIAL_TASTE_FOR_CARD_CHANGE = 1;
        public const int LAYOUT_SOCIAL_TASTE_FOR_SOCIAL = 2;
        public const int LAYOUT_CARD_CHANGE_TASTE = 3;
        public const int LAYOUT_SOCIAL_TASTE_DAY_OF_WEEK = 4;
        public const int LAYOUT_BRIRILIN_POINT_TASTE = 5;

        /// <summary>
        /// Values held in state_; Provisioning moves between STATE_NONE and STATE_RECEIVE depending
        /// on the state the bonus item reports.
        /// </summary>
        public const int STATE_NONE             = -1;
        public const int STATE_RECEIVE          = 0;
        public const int STATE_PROVISION        = 1;

        /// <summary>
        /// Slot indexes and end counts for the SecureProperty arrays; each *_END equals the number
        /// of slots of its kind, so each default array below has exactly that many entries.
        /// </summary>
        public const int INSTALLSAVEP_END       = 0;

        public const int INSTALLSAVEI_FALG      = 0;
        public const int INSTALLSAVEI_END       = 1;

        public const int INSTALLSAVEL_END       = 0;

        public const int INSTALLSAVES_END       = 0;

        /// <summary>
        /// Slot 0 holds the bonus state written by PackInstallBinalyData, and slot 1 holds the
        /// game-app state list from PackGameAppliStateList.
        /// </summary>
        public const int INSTALLSAVEB_INSTALL_BONUS = 0;
        public const int INSTALLSAVEB_GAME_APPLI_STATE_LIST  = 1;
        public const int INSTALLSAVEB_END       = 2;

        public static readonly bririlin.unity.util.SecureProperty[] defInstallSaveP_  = new bririlin.unity.util.SecureProperty[]
        {
        };

        public static readonly int[] defInstallSaveI_ =
        {
            0,                  /* FALG */
        };

        public static readonly long[] defInstallSaveL_ =
        {
        };

        public static readonly string[] defInstallSaveS_  =
        {
        };

        /// <summary>
        /// Both binary slots start null; the Unpack methods treat a null or empty slot as nothing
        /// saved and keep the current field values.
        /// </summary>
        public static readonly byte[][] defInstallSaveB_ = new byte[INSTALLSAVEB_END][];

        /// <summary>
        /// Flag bytes WriteSendData uses to say whether a rate table follows; YES is 0 and NO is 1.
        /// </summary>
        private const sbyte YES = 0;
        private const sbyte NO = 1;

        /// <summary>
        /// GetInstance returns this field as it stands, so it is null until something assigns it.
        /// </summary>
        internal static InstallManager instance_;
        internal bririlin.unity.util.SecureProperty installSave_;

        internal static bririlin.unity.ui.IApplication app_;
        internal static global::form.FormManager fm_;
        internal static main.AppData apdat_;

        /// <summary>
        /// Receive state that is sent in WriteSendData and saved in slot 0: a flag byte that starts
        /// at AppData.NO, and the latest bonus receive time, which Provisioning only moves forward.
        /// </summary>
        internal ext.util.ExByte hasReceivedToday_;
        internal ext.util.ExLong lastReceivedTimeMillis_;

        internal static int LAYOUT_ID = 0;
        public static string BONUS_NAME = "ﾎﾞｰﾅｽ";
        /// <summary>
        /// Cap on a bonus value: ExecuteApplyBonus clamps anything larger to it, so 250 becomes
        /// 100. WriteSendData also sends it.
        /// </summary>
        internal static ext.util.ExInt BONUS_MAX = new ext.util.ExInt(100);

        private IbHelper helper_;
        /// <summary>
        /// Filled by the callback passed to IbHelper.LaunchBonusFlow, and cleared before each flow
        /// so a result from an earlier run is not read as a new one.
        /// </summary>
        private IbResult ibResult_;
        private BonusItem ibBonus_;
        private ext.util.ExInt state_;

        /// <summary>
        /// installList_ keeps one entry per install-data gid with its last receive time;
        /// gameAppliStateList_ is replaced by the list carried on the last applied bonus.
        /// </summary>
        private java.util.Vector<InstallDataInfo> installList_;
        private java.util.Vector<GameAppliState> gameAppliStateList_;

        /// <summary>
        /// Sets up a SecureProperty from the default arrays; the runtime state fields stay null
        /// until Init.
        /// </summary>
        internal InstallManager()
        {
            installSave_ = new bririlin.unity.util.SecureProperty(
                    defInstallSaveP_,
                    defInstallSaveI_,
                    defInstallSaveL_,
                    defInstallSaveS_,
                    defInstallSaveB_
                    );
        }

        /// <summary>
        /// Returns the rate table sent with the request: a single row {100} for the point layout,
        /// otherwise two rows {0,100} and {100,300}. WriteSendData writes a null result as the NO
        /// flag with no table after it.
        /// </summary>
        internal virtual int[][] GetBonusItemRateTable()
        {
            if (LAYOUT_ID == LAYOUT_BRIRILIN_POINT_TASTE)
            {
                return new int[][] { new int[] { 100 }};
            }
            return new int[][] { new int[] { 0, 100 }, new int[] { 100, 300 }};
        }
        /// <summary>
        /// Fetches the shared app objects and resets the runtime state: not received today, receive
        /// time from the ExLong default, no pending result or bonus, STATE_NONE and empty lists.
        /// </summary>
        public virtual void Init()
        {
            app_ = bririlin.unity.ui.IApplication.GetCurrentApp();
            fm_ = (global::form.FormManager)app_.GetFormManager();
            
            apdat_ = main.AppData.GetInstance();

            hasReceivedToday_ = new ext.util.ExByte(main.AppData.NO);
            lastReceivedTimeMillis_ = new ext.util.ExLong();
            ibResult_ = null;
            ibBonus_ = null;
            state_ = new ext.util.ExInt(STATE_NONE);

            installList_ = new java.util.Vector<InstallDataInfo>();
            gameAppliStateList_= new java.util.Vector<GameAppliState>();
        }

        public static InstallManager GetInstance()
        {
            return instance_;
        }

        /// <summary>
        /// Builds the request payload in a fixed order: PID, package name, the optional rate table,
        /// bonus name, received flag, last receive time, layout id, a download flag, state, bonus
        /// cap, then the install list and the game-app state list. The default table is written as
        /// YES, 2 rows, then 2,0,100 and 2,100,300.
        /// </summary>
        private byte[] WriteSendData()
        {
            main.AppData.LogOut("■InstallManager.java writeSendData() Config.PID = " + bririlin.common.cfg.Config.PID);
            main.AppData.LogOut("■InstallManager.java writeSendData() app_.getPackageName() = " + app_.GetPackageName());
            main.AppData.LogOut("■InstallManager.java writeSendData() BONUS_NAME = " + BONUS_NAME);
            main.AppData.LogOut("■InstallManager.java writeSendData() hasReceivedToday_.get() = " + hasReceivedToday_.Get());
            main.AppData.LogOut("■InstallManager.java writeSendData() lastReceivedTimeMillis_.get() = " + lastReceivedTimeMillis_.Get());
            main.AppData.LogOut("■InstallManager.java writeSendData() LAYOUT_ID = " + LAYOUT_ID);
            main.AppData.LogOut("■InstallManager.java writeSendData() state_.get() = " + state_.Get());
            java.io.ByteArrayOutputStream baos = new java.io.ByteArrayOutputStream();
            bririlin.unity.util.StreamUtil.WriteInt(baos, bririlin.common.cfg.Config.PID);
            bririlin.unity.util.StreamUtil.WriteString(baos, app_.GetPackageName());
            int[][] bonusItemRateTable = GetBonusItemRateTable();
            if (bonusItemRateTable != null)
            {
                bririlin.unity.util.StreamUtil.WriteByte(baos, YES);
                bririlin.unity.util.StreamUtil.WriteInt(baos, bonusItemRateTable.Length);
                for (int n = 0; n < bonusItemRateTable.Length; n++)
                {
                    int[] arr = bonusItemRateTable[n];
                    bririlin.unity.util.StreamUtil.WriteInt(baos, arr.Length);
                    for (int m = 0; m < arr.Length; m++)
                    {
                        bririlin.unity.util.StreamUtil.WriteInt(baos, arr[m]);
                    }
                }
            }
            else
            {
                bririlin.unity.util.StreamUtil.WriteByte(baos, NO);
            }
            bririlin.unity.util.StreamUtil.WriteString(baos, BONUS_NAME);
            bririlin.unity.util.StreamUtil.WriteByte(baos, hasReceivedToday_.Get());
            bririlin.unity.util.StreamUtil.WriteLong(baos, lastReceivedTimeMillis_.Get());
            bririlin.unity.util.StreamUtil.WriteInt(baos, LAYOUT_ID);
            bririlin.unity.util.StreamUtil.WriteByte(baos, main.AppData.NO); /* ダウンロードしていない前提 */
            bririlin.unity.util.StreamUtil.WriteInt(baos, state_.Get());
            bririlin.unity.util.StreamUtil.WriteInt(baos, BONUS_MAX.Get()); 

            // PackGameAppliStateList closes the stream it is given, so it stays the last writer
            // before ToByteArray.
            PackInstallDataInfo(baos);
            PackGameAppliStateList(baos);

            byte[] gameData = baos.ToByteArray();
            LogDebug("[writeSendData] GameDataRecord.Data size is " + gameData.Length + "bytes.");
            return gameData;
        }

        /// <summary>
        /// Runs one bonus flow and returns false when no result was set, true otherwise. ibResult_
        /// is read right after the helper call, so a result counts only if the callback has run by
        /// the time that call returns.
        /// </summary>
        public bool LaunchBonusFlow()
        {
            bririlin.unity.system.BririlinBase @base = bririlin.unity.system.BririlinBase.GetInstance();
            IbHelper ibHelper = GetIbHelper();
            try
            {
                // When BririlinClub.FinishActivity returns true, an InstallForm in close mode is
                // pushed, drawn, shown for about one second, flagged closed and popped before the
                // flow starts.
                if (bririlin.unity.system.BririlinClub.FinishActivity() == true)
                {
                    fm_.Push(new system.form.InstallForm(system.form.InstallForm.MOVE_CLOSE));
                    fm_.DrawAllForms(true);
                    java.lang.JThread.Sleep(1000);
                    system.form.InstallForm.close_ = true;
                    fm_.Pop();
                }
                ibResult_ = null;
                ibBonus_ = null;
                // The WriteSendData payload is wrapped by IntentUtil.PackSendData into the key the
                // helper receives.
                bririlin.unity.util.SecureString key = bririlin.unity.util.IntentUtil.PackSendData(WriteSendData());
                ibHelper.LaunchBonusFlow(key, REQUEST_CODE,
                        delegate(IbResult result, BonusItem bonus)
                        {
                            ibResult_ = result;
                            ibBonus_ = bonus;
                        }, null);

                if (ibResult_ == null)
                {
                    return false;
                }
                // A failed result becomes an IOException holding the response code and message,
                // and a cancel response pushes an InstallForm in cancel mode. The exception is
                // rethrown only when no bonus item came back, so a bonus delivered alongside a
                // failed result is still applied.
                try
                {
                    if (!ibResult_.IsSuccess())
                    {
                        throw new System.IO.IOException(ibResult_.GetResponse() + "," + ibResult_.GetMessage());
                    }
                }
                catch (System.IO.IOException e)
                {
                    if (ibResult_ != null)
                    {
                        int responseCode = ibResult_.GetResponse();
                        if (responseCode == IbConstant.RETURN_CODE_CANCELLED)
                        {
                            fm_.Push(new system.form.InstallForm(system.form.InstallForm.MOVE_CANCEL));
                        }
                        else if (responseCode == IbConstant.RETURN_CODE_BONUS_ALREADY_RECEIVED)
                        {
                        }
                        else if (responseCode == IbConstant.RETURN_CODE_ACCESS_DENIAL)
                        {
                        }
                    }
                    if (ibBonus_ == null)
                    {
                        throw e;
                    }
                }
                // Clamps and applies the returned bonus; Provisioning then saves through
                // BririlinService.
                ExecuteApplyBonus(ibBonus_);
            }
            finally
            {
                // Runs on every exit, including the false return and a rethrown exception, so the
                // base is saved and reserve saving is switched back on each time.
                @base.Save();
                @base.SetReserveSaveEnable(true);
            }
            return true;
        }

        /// <summary>
        /// Clamps the bonus value to BONUS_MAX before provisioning, so a value of 100 or less
        /// passes through unchanged. Returns true every time.
        /// </summary>
        public virtual bool ExecuteApplyBonus(BonusItem item)
        {
            if (item.GetBonusValue() > BONUS_MAX.Get())
            {
                item.ClampBonusValue(BONUS_MAX.Get());
            }
            Provisioning(item);
            return true;
        }

        /// <summary>
        /// Linear search of installList_ by gid; returns the first match or null.
        /// </summary>
        private InstallDataInfo SearchInstallDataInfo(int gid)
        {
            for (int i = 0; i < installList_.Size(); i++)
            {
                InstallDataInfo idi = installList_.ElementAt(i);
                if (idi.gid_.Get() == gid)
                {
                    return idi;
                }
            }
            return null;
        }
        /// <summary>
        /// Updates the stored state only when item equals the pending ibBonus_, then clears
        /// ibBonus_ so the same bonus is not applied a second time. The save loop after that block
        /// runs in every case.
        /// </summary>
        public virtual void Provisioning(BonusItem item)
        {
            if (ibBonus_ != null && item != null && item.Equals(ibBonus_))
            {
                // Keeps the newest receive time: a bonus time that is not later leaves
                // lastReceivedTimeMillis_ unchanged.
                if (ibBonus_.GetReceivedTimeMillis() > lastReceivedTimeMillis_.Get())
                {
                    lastReceivedTimeMillis_.Set(ibBonus_.GetReceivedTimeMillis());
                }

                // state_ goes from NONE to RECEIVE when the bonus reports received, and from
                // RECEIVE back to NONE when it reports new; any other pair leaves state_ as it is.
                if (state_.Get() == STATE_NONE && ibBonus_.GetState() == BonusItem.STATE_RECEIVED)
                {
                    state_.Set(STATE_RECEIVE);
                }
                else if (state_.Get() == STATE_RECEIVE && ibBonus_.GetState() == BonusItem.STATE_NEW)
                {
                    state_.Set(STATE_NONE);
                }

                // An existing entry for the bonus gid gets its time overwritten; otherwise a new
                // entry is appended, so this path adds a gid only when it is not found.
                InstallDataInfo idi;
                idi = SearchInstallDataInfo(ibBonus_.GetInstallDataGid());
                if (idi == null)
                {
                    idi = new InstallDataInfo(ibBonus_.GetInstallDataGid(), ibBonus_.GetReceivedTimeMillis());
                    installList_.Add(idi);
                }
                else
                {
                    idi.gottenTime_.Set(ibBonus_.GetReceivedTimeMillis());
                }
                // The game-app state list is replaced wholesale by the one on the bonus rather
                // than merged.
                gameAppliStateList_ = ibBonus_.gameAppliStateList_;

                ibBonus_ = null;
            }
            // Tries SaveAll up to three times; after each failure it requests garbage collection
            // and waits 500 ms. If all three tries fail, the error is dropped and the method
            // returns normally.
            BririlinService serv = BririlinService.GetInstance();
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    serv.SaveAll();
                    break;
                }
                catch (System.Exception)
                {
                    java.lang.JSystem.Gc();
                    try
                    {
                        java.lang.JThread.Sleep(500);
                    }
                    catch (System.Threading.ThreadAbortException ie)
                    {
                        if (bririlin.common.cfg.Config.PRINT)
                        {
                            bririlin.unity.util.Log.Info(ie);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates the helper on first use and reuses it after that, with debug logging following
        /// Config.PRINT; ibResult_ is cleared only when a new helper is made.
        /// </summary>
        private IbHelper GetIbHelper()
        {
            if (helper_ != null)
            {
                return helper_;
            }
            ibResult_ = null;
            helper_ = new IbHelper();
            helper_.EnableDebugLogging(bririlin.common.cfg.Config.PRINT);
            return helper_;
        }
        /// <summary>
        /// Starts from a fresh SecureProperty built from the default arrays, loads data into it,
        /// then unpacks slot 0 and slot 1 into the runtime fields. An empty slot leaves the current
        /// values of its fields untouched.
        /// </summary>
        public void Load(byte[] data)
        {
            installSave_ = new bririlin.unity.util.SecureProperty(
                    defInstallSaveP_,
                    defInstallSaveI_,
                    defInstallSaveL_,
                    defInstallSaveS_,
                    defInstallSaveB_
                    );
            installSave_.Load(data);

            UnpackInstallBonusBinalyData();
            UnpackGameAppliStateList();
        }
        /// <summary>
        /// Switches the INSTALL service flag on if it is off, refreshes both binary slots from the
        /// current fields, and returns the serialized SecureProperty in the layout Load unpacks.
        /// </summary>
        public byte[] Write()
        {
            BririlinService serv = BririlinService.GetInstance();
            if (serv.Check(BririlinService.INSTALL) == false) serv.On(BririlinService.INSTALL);

            PackInstallBinalyData();
            installSave_.bins[INSTALLSAVEB_GAME_APPLI_STATE_LIST] = PackGameAppliStateList();

            return installSave_.ToByteArray();
        }
        public void NewGame(bool take)
        {
        }
        public void LoadGame(byte[] data)
        {
        }
        /// <summary>
        /// Switches the INSTALL_GAME flag on if needed and returns an empty array, since nothing is
        /// written to the stream.
        /// </summary>
        public byte[] WriteGame()
        {
            java.io.ByteArrayOutputStream baos = null;
            try
            {
                baos = new java.io.ByteArrayOutputStream();
                BririlinService serv = BririlinService.GetInstance();
                if (serv.Check(BririlinService.INSTALL_GAME) == false) serv.On(BririlinService.INSTALL_GAME);
                return baos.ToByteArray();
            }
            finally
            {
                if (baos != null) { baos.Close(); baos = null; }
            }
        }


        /// <summary>
        /// Writes the entry count as a short, then a gid int and a time long for each entry, in
        /// list order.
        /// </summary>
        private void PackInstallDataInfo(java.io.OutputStream os)
        {
            bririlin.unity.util.StreamUtil.WriteShort(os,  (short)installList_.Size());
            for (int i = 0; i < installList_.Size(); i++)
            {
                InstallDataInfo idi = installList_.ElementAt(i);
                bririlin.unity.util.StreamUtil.WriteInt(os, idi.gid_.Get());
                bririlin.unity.util.StreamUtil.WriteLong(os,  idi.gottenTime_.Get());
            }
        }

        /// <summary>
        /// Replaces installList_ with entries read in the same order PackInstallDataInfo writes
        /// them.
        /// </summary>
        private void UnpackInstallDataInfo(java.io.InputStream @is)
        {
            installList_ = new java.util.Vector<InstallDataInfo>();
            int size = bririlin.unity.util.StreamUtil.ReadShort(@is);
            for (int i = 0; i < size; i++)
            {
                InstallDataInfo idi = new InstallDataInfo();
                idi.gid_ = new ext.util.ExInt(bririlin.unity.util.StreamUtil.ReadInt(@is));
                idi.gottenTime_ = new ext.util.ExLong(bririlin.unity.util.StreamUtil.ReadLong(@is));
                installList_.Add(idi);
            }

        }

        /// <summary>
        /// Slot 0 layout: received flag byte, last receive time, state, then the install list.
        /// </summary>
        private void PackInstallBinalyData()
        {
            java.io.ByteArrayOutputStream baos = null;
            try
            {
                baos = new java.io.ByteArrayOutputStream();

                bririlin.unity.util.StreamUtil.WriteByte(baos, hasReceivedToday_.Get());
                bririlin.unity.util.StreamUtil.WriteLong(baos, lastReceivedTimeMillis_.Get());
                bririlin.unity.util.StreamUtil.WriteInt(baos, state_.Get());
                PackInstallDataInfo(baos);

                installSave_.bins[INSTALLSAVEB_INSTALL_BONUS] = baos.ToByteArray();
                baos.Close();
            }
            finally
            {
                if (baos != null) { baos.Close(); baos = null; }
            }
        }

        /// <summary>
        /// Reads slot 0 back in that order; a null or empty slot returns early and keeps the values
        /// set by Init.
        /// </summary>
        private void UnpackInstallBonusBinalyData()
        {
            java.io.ByteArrayInputStream bais = null;
            if (installSave_.bins[INSTALLSAVEB_INSTALL_BONUS] == null
                    || installSave_.bins[INSTALLSAVEB_INSTALL_BONUS].Length == 0)
            {
                return;
            }
            try
            {
                bais = new java.io.ByteArrayInputStream(installSave_.bins[INSTALLSAVEB_INSTALL_BONUS]);
                if (bais.Available() > 0)
                {
                    hasReceivedToday_ = new ext.util.ExByte(bririlin.unity.util.StreamUtil.ReadByte(bais));
                    lastReceivedTimeMillis_ = new ext.util.ExLong(bririlin.unity.util.StreamUtil.ReadLong(bais));
                    state_ = new ext.util.ExInt(bririlin.unity.util.StreamUtil.ReadInt(bais));
                    UnpackInstallDataInfo(bais);
                }
                bais.Close();
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// Writes the count, then each entry's gid and flag, to the given stream, and closes the
        /// stream afterwards.
        /// </summary>
        private void PackGameAppliStateList(java.io.ByteArrayOutputStream baos)
        {
            try
            {
                bririlin.unity.util.StreamUtil.WriteInt(baos, gameAppliStateList_.Size());
                foreach (GameAppliState gameAppliState in gameAppliStateList_)
                {
                    gameAppliState.Serialize(baos);
                }
            }
            finally
            {
                if (baos != null)
                {
                    baos.Close();
                    baos = null;
                }
            }
        }
        /// <summary>
        /// Returns the same count-then-entries bytes as a new array, which Write stores in slot 1.
        /// </summary>
        private byte[] PackGameAppliStateList()
        {
            java.io.ByteArrayOutputStream baos = null;
            try
            {
                baos = new java.io.ByteArrayOutputStream();
                bririlin.unity.util.StreamUtil.WriteInt(baos, gameAppliStateList_.Size());
                foreach (GameAppliState gameAppliState in gameAppliStateList_)
                {
                    gameAppliState.Serialize(baos);
                }
                byte[] data = baos.ToByteArray();
                return data;
            }
            finally
            {
                if (baos != null)
                {
                    baos.Close();
                    baos = null;
                }
            }
        }

        /// <summary>
        /// Reads slot 1 back as an int count followed by a gid int and a flag int per entry,
        /// matching GameAppliState.Serialize. A null or empty slot keeps the current list.
        /// </summary>
        private void UnpackGameAppliStateList()
        {
            java.io.ByteArrayInputStream bais = null;
            byte[] data = installSave_.bins[INSTALLSAVEB_GAME_APPLI_STATE_LIST];
            if (data == null || data.Length == 0) return;
            try
            {
                bais = new java.io.ByteArrayInputStream(data);
                if (bais.Available() > 0)
                {
                    gameAppliStateList_ = new java.util.Vector<GameAppliState>();
                    int n = bririlin.unity.util.StreamUtil.ReadInt(bais);
                    for (int i = 0; i < n; i++)
                    {
                        GameAppliState gameAppliState = new GameAppliState();
                        gameAppliState.gid_ = new ext.util.ExInt(bririlin.unity.util.StreamUtil.ReadInt(bais));
                        gameAppliState.flag_ = new ext.util.ExInt(bririlin.unity.util.StreamUtil.ReadInt(bais));
                        gameAppliStateList_.Add(gameAppliState);
                    }
                }
                bais.Close();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Both log helpers print only when Config.PRINT is set.
        /// </summary>
        internal void LogDebug(string msg)
        {
            if (bririlin.common.cfg.Config.PRINT)
            {
                bririlin.unity.util.Log.Info("InstallManager: " + msg);
            }
        }
        internal void LogError(string msg)
        {
            if (bririlin.common.cfg.Config.PRINT)
            {
                bririlin.unity.util.Log.Error("InstallManager error: " + msg);
            }
        }
        /// <summary>
        /// One install-data entry: its gid and the last time a bonus for it was received. The
        /// no-argument form starts at gid 0 and time 0 and is filled in by UnpackInstallDataInfo.
        /// </summary>
        internal class InstallDataInfo
        {
            internal ext.util.ExInt gid_;
            internal ext.util.ExLong gottenTime_;

            internal InstallDataInfo()
                : this(0, 0L)
            {
            }

            internal InstallDataInfo(int gid, long timeMillis)
            {
                this.gid_ = new ext.util.ExInt(gid);
                this.gottenTime_ = new ext.util.ExLong(timeMillis);
            }
        }
        
        /// <summary>
        /// State of one game app: a gid that starts at IbConstant.GAME_APPLI_ID_NONE and a bit-flag
        /// word. Serialize writes the gid and then the flag as ints, and Deserialize reads them in
        /// the same order.
        /// </summary>
        public class GameAppliState
        {
            /// <summary>
            /// Bit 0 of flag_.
            /// </summary>
            public const int FLAG_INSTALL_KCP_RECEIVED = (1 << 0);

            public ext.util.ExInt gid_;
            public ext.util.ExInt flag_;

            public GameAppliState()
            {
                gid_ = new ext.util.ExInt(IbConstant.GAME_APPLI_ID_NONE);
                flag_ = new ext.util.ExInt(0);
            }

            public void Serialize(java.io.OutputStream os)
            {
                bririlin.unity.util.StreamUtil.WriteInt(os, gid_.Get());
                bririlin.unity.util.StreamUtil.WriteInt(os, flag_.Get());
            }
            public void Deserialize(java.io.InputStream @is)
            {
                gid_ = new ext.util.ExInt(bririlin.unity.util.StreamUtil.ReadInt(@is));
                flag_ = new ext.util.ExInt(bririlin.unity.util.StreamUtil.ReadInt(@is));
            }
        }

    }
}
