/*============================================================================*/
/*

　･ラインナップ

*/
/*============================================================================*/
namespace system.lineup
{
    /// <summary>
    /// Lineup manager singleton that, after startup, shows an interstitial ad or the lineup screen,
    /// with the kind picked at random.
    /// </summary>
    public class MyLineup : bririlin.unity.system.lineup.ui.LineupManager
    {
        private bririlin.unity.ad.InterstitialAd interstitial_;
        /// <summary>
        /// -1 means no ad type has been chosen; Load_advertise resets it and Load_interStitial sets
        /// it.
        /// </summary>
        private int adType_ = -1;

        internal MyLineup()
        {
        }
        /// <summary>
        /// Creates the shared instance_ on first call; the result is a cast of instance_, so
        /// whatever is stored there has to be a MyLineup.
        /// </summary>
        public static MyLineup GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new MyLineup();
            }

            return (MyLineup)instance_;
        }

        /// <summary>
        /// For AD_TYPE_ADMOB with a loaded ad, polls every 10 ms until loading ends and shows the
        /// ad unless GameDefines.ISForShenHe is set; otherwise calls the base Start(1). The ad is
        /// disposed and cleared whatever happens, and errors while showing are swallowed.
        /// </summary>
        private void Start()
        {
            if (interstitial_ != null && adType_ == AD_TYPE_ADMOB)
            {
                try
                {
                    while (interstitial_.GetState() == bririlin.unity.ad.Interstitial.State.LOADING) java.lang.JThread.Sleep(10);
                    if(!GameDefines.ISForShenHe)
                    {
                        interstitial_.Show();
                    }
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    if (interstitial_ != null) interstitial_.Dispose();
                    interstitial_ = null;
                }
            }
            else
            {
                Start(1);
            }
        }

        private int Load_interStitial()
        {
            interstitial_ = null;
            // If Random(100) yields 0 to 99, then 0 to 65 give AD_TYPE_ADMOB, about two chances in
            // three; the debug flag forces the lineup.
            adType_ = (main.AppData.Random(100) < 66) ? AD_TYPE_ADMOB : AD_TYPE_LINEUP;
            if (cfg.MyConfig.DEBUG_NOT_INSTITIAL) adType_ = AD_TYPE_LINEUP;

            if (adType_ == AD_TYPE_ADMOB)
            {
                interstitial_ = new bririlin.unity.ad.InterstitialAd();
                interstitial_.SetAdUnitId(bririlin.unity.util.Language.Japanese() ? "YOUR_ADMOB_INTERSTITIAL_ID_JA" : "YOUR_ADMOB_INTERSTITIAL_ID_EN");
                interstitial_.Load();
            }
            
            return adType_;
        }

        /// <summary>
        /// Returns at once when ISForShenHe is set. Nothing is shown when BririlinService is
        /// initialised and the ad-removal billing item is provisioned, or on first boot; otherwise
        /// Load_interStitial picks the kind.
        /// </summary>
        public void Load_advertise(bool firstBoot)
        {
            if(GameDefines.ISForShenHe)
            {
                return;
            }

            main.AppData apdat = main.AppData.GetInstance();

            adType_ = -1;
            bririlin.unity.util.Log.Info("■MyLineup.cs Load_advertise() [ ks init : " + (BririlinService.GetInstance().IsInit()) + " ]");
            bririlin.unity.util.Log.Info("■MyLineup.cs Load_advertise() [ ad off : " + (system.billing.MyBilling.GetInstance().GetItem(main.AppData.BILLING_ITEM_ID).CheckProvision()) + " ]");

            if (BririlinService.GetInstance().IsInit() && system.billing.MyBilling.GetInstance().GetItem(main.AppData.BILLING_ITEM_ID).CheckProvision())
            {
                bririlin.unity.util.Log.Info("■MyLineup.cs Load_advertise() [ 広告解除購入済み ]");
            }
            else if(firstBoot == false)
            {
                adType_ = Load_interStitial();
            }

            // Polling here blocks the calling thread while the ad loads.
            if (adType_ == AD_TYPE_ADMOB)
            {
                if (interstitial_ != null)
                {
                    try
                    {
                        while (interstitial_.GetState() == bririlin.unity.ad.Interstitial.State.LOADING) java.lang.JThread.Sleep(10);
                        interstitial_.Show();
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        if (interstitial_ != null) interstitial_.Dispose();
                        interstitial_ = null;
                    }
                }
            }
            else if (adType_ == AD_TYPE_LINEUP)
            {
                // For the lineup, Start runs first. If a lineup can be shown, a LineupForm is
                // pushed and this thread waits until the form is no longer usable, then waits a
                // further 500 ms.
                MyLineup mylineup = MyLineup.GetInstance();
                mylineup.Start();
                if (mylineup.CheckShowableLineup() == true)
                {
                    system.form.LineupForm f = new system.form.LineupForm(system.form.LineupForm.TITLE_CLOSE);
                    apdat.Push(f);
                    while (f.CheckUsable() == true)
                    {
                        try
                        {
                            java.lang.JThread.Sleep(10); //スレッドのスイッチング時間を与える
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    try
                    {
                        java.lang.JThread.Sleep(500); //ラインナップのイメージを初期化する時間を与える
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
    }
}
