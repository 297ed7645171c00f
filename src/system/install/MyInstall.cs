/*
 * Singleton subclass of InstallManager that sets static bonus settings in its private constructor
 * and credits install bonuses as coins. ExecuteApplyBonus pushes a notice showing the bonus amount
 * and then calls Provisioning. Provisioning adds the coins under a parameter lock, then hands the
 * item to the base class.
 */
using form;
using bririlin.unity.util;
using system.install.ui;

namespace system.install
{
    public class MyInstall : InstallManager
    {
        private MyInstall()
        {
            // These statics are set when the singleton is first created through GetInstance.
            InstallManager.LAYOUT_ID = 0;
            InstallManager.BONUS_NAME = "ｺｲﾝ";
            InstallManager.BONUS_MAX = new ext.util.ExInt(9999);
        }

        internal override int[][] GetBonusItemRateTable()
        {
            // Layout 5 gets a single-row table; every other layout gets the two-row table.
            if (InstallManager.LAYOUT_ID == 5)
            {
                return new int[][] { new int[] { 20 } };
            }

            return new int[][]
            {
                new int[] { 0, 1000 },
                new int[] { 100, 1000 },
            };
        }

        public static MyInstall GetInstance()
        {
            // The instance is created lazily and kept in the base class's static slot.
            if (InstallManager.instance_ == null)
            {
                InstallManager.instance_ = new MyInstall();
            }
            return (MyInstall)InstallManager.instance_;
        }

        public override void Init()
        {
            base.Init();
        }

        // 入手出来る時に呼ばれる
        public override bool ExecuteApplyBonus(BonusItem item)
        {
            // Non-Japanese text omits the leading line break; the coin count comes from the item's
            // bonus value.
            InstallManager.fm_.Push(SubForm.MakeEvent("0&0&" + (!Language.Japanese() ? string.Empty : "<br>") + MyFormBase.LT("コイン<0>枚ゲット!!", (long)item.GetBonusValue()), string.Empty));

            Provisioning(item);

            return true;
        }

        // 入手時に呼ばれる
        public override void Provisioning(BonusItem item)
        {
            // The lock is released in finally, so an exception from AddCoin does not leave it set.
            InstallManager.apdat_.setCheckParamLock(true);

            try
            {
                InstallManager.apdat_.AddCoin(item.GetBonusValue(), 0x10);

                main.AppData.LogOut("■MyInstall.cs Provisioning() ｲﾝｽﾄｰﾙﾎﾞｰﾅｽ ch1, apdat_.oldRPCoin_.Get() = " + InstallManager.apdat_.oldRPCoin_.Get());
                main.AppData.LogOut("■MyInstall.cs Provisioning() ｲﾝｽﾄｰﾙﾎﾞｰﾅｽ ch2, apdat_.GetCoin() = " + InstallManager.apdat_.GetCoin());
                main.AppData.LogOut("■MyInstall.cs Provisioning() ｲﾝｽﾄｰﾙﾎﾞｰﾅｽ ch3, apdat_.difRPCoin_.Get() = " + InstallManager.apdat_.difRPCoin_.Get());
            }
            finally
            {
                InstallManager.apdat_.setCheckParamLock(false);
            }

            // The base step runs only after the coins are added and the lock is released.
            base.Provisioning(item);
        }
    }
}
