/*
 * Parses one packed install-bonus record into wrapped fields. IntentUtil unpacks the string to
 * bytes, which are read in a fixed order: five int and long fields, then a count followed by that
 * many per-app gid and flag pairs. Fields must be read in exactly this order, because the stream
 * carries no field markers. A count of 0 leaves gameAppliStateList_ empty.
 */
using ext.util;
using bririlin.unity.util;

namespace system.install.ui
{
    public class BonusItem
    {
        public const int STATE_NEW = 0;
        public const int STATE_RECEIVED = 1;

        private ExInt gid_;
        private ExInt bonusValue_;
        private ExLong receivedTimeMillis_;
        private ExInt state_;
        private ExInt installDataGid_;

        public java.util.Vector<InstallManager.GameAppliState> gameAppliStateList_;

        public BonusItem(string installBonusInfo)
        {
            byte[] str = IntentUtil.UnpackReceivedData(installBonusInfo);
            java.io.ByteArrayInputStream bis = new java.io.ByteArrayInputStream(str);

            gid_ = new ExInt(StreamUtil.ReadInt(bis));
            bonusValue_ = new ExInt(StreamUtil.ReadInt(bis));
            receivedTimeMillis_ = new ExLong(StreamUtil.ReadLong(bis));
            state_ = new ExInt(StreamUtil.ReadInt(bis));
            installDataGid_ = new ExInt(StreamUtil.ReadInt(bis));

            gameAppliStateList_ = new java.util.Vector<InstallManager.GameAppliState>();

            int n = StreamUtil.ReadInt(bis);
            for (int i = 0; i < n; i++)
            {
                InstallManager.GameAppliState gas = new InstallManager.GameAppliState();
                gas.gid_ = new ExInt(StreamUtil.ReadInt(bis));
                gas.flag_ = new ExInt(StreamUtil.ReadInt(bis));
                gameAppliStateList_.Add(gas);
            }

            bis.Close();
        }

        public int GetGid()
        {
            return gid_.Get();
        }

        public int GetBonusValue()
        {
            return bonusValue_.Get();
        }

        /// <summary>
        /// Caps the value at max and leaves smaller values unchanged; with max 9999, 12000 becomes
        /// 9999.
        /// </summary>
        internal void ClampBonusValue(int max)
        {
            if (bonusValue_.Get() > max)
            {
                bonusValue_.Set(max);
            }
        }

        public long GetReceivedTimeMillis()
        {
            return receivedTimeMillis_.Get();
        }

        public int GetState()
        {
            return state_.Get();
        }

        public int GetInstallDataGid()
        {
            return installDataGid_.Get();
        }
    }
}
