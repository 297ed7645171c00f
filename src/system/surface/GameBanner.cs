/*
 * Banner surface singleton that shows one image picked at random from a resource archive and
 * reacts to taps. Load reads the archive named by AppData.BANNER_NAME, takes the friend banner
 * text, gathers the eligible image files, unloads the current image and loads a random pick;
 * Unload clears the image and resets the index to -1. A tap on component value 1 opens the ad-off
 * billing form, and values other than 0 and 1 open the site. Visible hides the banner when it sits
 * at or below the screen height or when an AdMob view has loaded.
 */
namespace system.surface {
public class GameBanner : bririlin.unity.surface.SurfaceBase {
    /// <summary>
    /// Index order matters: 0 is the friend banner and 1 the ad-off banner, which Load and
    /// OnTouchEvent treat specially.
    /// </summary>
    internal static readonly string[] FILENAMES = {
        "friend_banner_00.png",
        "ad_off_banner_00.png",
        "park_banner_00.png",
        "park_banner_01.png",
        "park_banner_02.png",
        "park_banner_03.png",
        "park_banner_04.png",
    };

    internal static GameBanner instance_ = null;
 
    internal bririlin.unity.ui.IApplication app_;
    internal bririlin.unity.ui.Canvas canvas_;
 
    internal global::surface.TouchEffectManager effMan_ = null;
 
    /// <summary>
    /// Static, so every instance shares it; while it is null, Load considers only index 0.
    /// </summary>
    internal static bririlin.unity.ui.Image image_ = null;
    internal int current_;
    internal long currentBeginTime_;
    internal long showBeginTime_;
    internal java.util.JRandom random_;
 
    internal bool useAdmob_;	// サイズ的にAdMobを使うかどうか
    internal string friendBanner_;

    private GameBanner() {
        this.app_ = bririlin.unity.ui.IApplication.GetCurrentApp();
        this.canvas_ = bririlin.unity.ui.Canvas.GetInstance();
        this.effMan_ = global::surface.TouchEffectManager.GetInstance();
        this.random_ = new java.util.JRandom();
        // -1 marks that no banner is loaded yet.
        this.current_ = -1;
        this.showBeginTime_ = java.lang.JSystem.CurrentTimeMillis();
        this.useAdmob_ = true;
    }
 
    public new static GameBanner GetInstance() {
        if (instance_ == null)
        {
            instance_ = new GameBanner();
        }
        return instance_;
    }

    public override bool IsGameSurface() {
        return false;
    }

    /// <summary>
    /// Only TAP events are handled, and the touched component's value selects the action.
    /// </summary>
    protected override void OnTouchEvent(bririlin.unity.surface.TouchEvent evt) {
        bririlin.unity.surface.TouchComponent tc = evt.component;
        switch (evt.type) {
        case bririlin.unity.surface.TouchEvent.Type.TAP:
            if (tc.value == 0)
            {
                string confirm = friendBanner_ +
                    "\nhttp://invite.example/friend/?gm=" + bririlin.common.cfg.Config.PID + "&dl=store\n\n";

                bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.GetCurrentApp();
            }
            else if (tc.value == 1)
            {
                global::form.FormManager formMan = global::form.FormManager.GetInstance();
                billing.MyBilling bil = billing.MyBilling.GetInstance();
                // Opens the billing form for the ad-removal item in cancel mode.
                form.BillingForm frm = new form.BillingForm(form.BillingForm.MOVE_CANCEL);
                frm.item_ = bil.GetItem(main.AppData.BILLING_ITEM_ID);
                formMan.Push(frm);
            }
            else
            {
                bririlin.unity.ui.Canvas.OpenBrowser(GameDefines.URL_SITE);
            }
            break;
        }
    }

    public override void Draw(bririlin.unity.ui.Graphics g) {
    }
    
    public override void RotateClear() {
    }

    internal void Load() {
        bririlin.unity.util.JarInflater je = null;
        try {
            je = new bririlin.unity.util.JarInflater(bririlin.unity.io.Storage.Read(bririlin.common.io.intf.StorageDefines.EXT_RESOURCE, false, global::main.AppData.BANNER_NAME));
            friendBanner_ = java.lang.JString.New(je.GetData("friend_banner.txt"));
 
            java.util.Vector array = new java.util.Vector();
            for (int i = 0; i < FILENAMES.Length; i++) {
                // With no image loaded, only the friend banner is eligible. The current banner is
                // skipped so a reload changes the picture, and files missing from the archive
                // (size -1) are skipped too.
                if (image_ == null && i != 0) {
                    continue;
                }
                if (i == current_) {
                    continue;
                }
                if (je.GetSize(FILENAMES[i]) == -1) {
                    continue;
                }
                // The ad-off banner is left out while the boot or title form is anywhere on the
                // form stack.
                if (i == 1) {
                    bool navi = true;
                    global::main.AppData apdat = global::main.AppData.GetInstance();
                    global::form.FormManager fm = global::form.FormManager.GetInstance();
                    for (int j = 0; j < fm.GetFormsNum(); j++) {
                        bririlin.unity.form.FormBase frm = fm.GetForm(j);
                        if (frm == apdat.frmBoot_
                            || frm == apdat.frmTitle_) {
                            navi = false;
                        }
                    }
                    if (navi == false) {
                        continue;
                    }
                }
                array.AddElement(new java.lang.JInteger(i));
            }
 
            // The old image is released before the new pick loads; if no file is eligible, the
            // banner stays empty with current_ at -1.
            this.Unload();
 
            if (array.Size() > 0) {
                // Abs of the remainder keeps the index within 0..size-1 even for a negative
                // NextInt; for example -7 % 3 is -1, which gives 1.
                int r = java.lang.JMath.Abs(random_.NextInt() % array.Size());
                current_ = ((java.lang.JInteger)array.ElementAt(r)).IntValue();
                image_ = bririlin.unity.ui.Image.Load(je.GetData(FILENAMES[current_]));
                currentBeginTime_ = java.lang.JSystem.CurrentTimeMillis();
            }
        } catch (System.Exception) {
            this.Unload();
        } finally {
            if (je != null) je.Close();
            je = null;
        }
    }
 
    internal void Unload() {
        if (image_ != null) image_.Dispose();
        image_ = null;
        current_ = -1;
    }
 
    /// <summary>
    /// Returns false when the banner's Y is at or below the app height, or when an AdMob view is
    /// loaded, so the two never show together.
    /// </summary>
    internal bool Visible() {
        if (app_.GetHeight() <= GetY()) {
            return false;
        }
        bririlin.unity.ad.AdMobView admob = canvas_.GetAdMobView();
        if (admob != null && admob.IsLoad()) {
            return false;
        }

        return true;
    }
}
}
