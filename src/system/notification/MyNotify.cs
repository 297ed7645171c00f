/*
 * Notification manager singleton that turns push on only when a GameObject named TapjoyUnity
 * exists and its Tapjoy component has a non-blank Android push key. OnNotify does nothing.
 * OnReceiveValue walks the received values from last to first and removes each one, so removing an
 * entry never shifts an index still to be visited, and the list ends empty.
 */
namespace system.notification
{
    public class MyNotify : bririlin.unity.system.notification.ui.NotifyManager
    {
        private MyNotify()
        {
            UnityEngine.GameObject tapjoyObj = UnityEngine.GameObject.Find("TapjoyUnity");
            if (tapjoyObj != null)
            {
                TapjoyUnity.Internal.TapjoyComponent tapjoyComp = tapjoyObj.GetComponent<TapjoyUnity.Internal.TapjoyComponent>();
                if (tapjoyComp != null && tapjoyComp.settings.AndroidSettings.PushKey.Trim().Length > 0)
                {
                    SetPushEnable(true);
                }
            }
        }

        public static MyNotify GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new MyNotify();
            }
            return (MyNotify)instance_;
        }

        public override void OnNotify()
        {
        }

        public override void OnReceiveValue()
        {
            for (int i = GetValuesNum() - 1; i >= 0; i--)
            {
                string key = GetValue(i);

                //処理が終わったので削除
                RemoveValues(new int[] { i });
            }
        }
    }
}
