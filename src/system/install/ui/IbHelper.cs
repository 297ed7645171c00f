/*
 * Connects the install-bonus flow to the native plugin. LaunchBonusFlow calls the plugin
 * synchronously, turns its string array into an IbResult and an optional BonusItem, and passes
 * both to the caller's delegate. Non-negative RESPONSE_RESULT_ codes describe the flow's outcome
 * and negative IBHELPER_ codes come from the helper side; only IBHELPER_BAD_RESPONSE is set here.
 * Output from LogDebug and LogError appears only after EnableDebugLogging(true).
 */
using System;
using bririlin.unity.native;
using bririlin.unity.util;

namespace system.install.ui
{
    public class IbHelper
    {
        public const int RESPONSE_RESULT_OK = 0;
        public const int RESPONSE_RESULT_USER_CANCELED = 1;
        public const int RESPONSE_RESULT_ERROR = 2;
        public const int RESPONSE_RESULT_BONUS_ALREADY_RECEIVED = 3;
        public const int IBHELPER_BAD_RESPONSE = -1;
        public const int IBHELPER_ACTIVITY_NOT_FOUND_EXCEPTION = -2;
        public const int IBHELPER_USER_CANCELLED = -3;
        public const int IBHELPER_UNKNOWN_INSTALL_BONUS_RESPONSE = -4;
        public const int IBHELPER_UNKNOWN_ERROR = -5;

        private bool debugLog_;
        private int requestCode_;
        private OnIbBonusFinished bonusListener_;
        private string debugTag_ = "IbHelper";

        public IbHelper()
        {
        }

        public static readonly SecureString INTENT_ACTION_INSTALL_BONUS = new SecureString("net.welmelia.android.INSTALL_BONUS");
        public static readonly SecureString INTENT_EXTRA_RESPONSE_CODE = new SecureString("net.welmelia.android.Response");
        public static readonly SecureString INTENT_EXTRA_INSTALL_BONUS_DATA_VERSION = new SecureString("net.welmelia.android.InstallBonusDataVersion");
        public static readonly SecureString INTENT_EXTRA_INSTALL_BONUS_DATA = new SecureString("net.welmelia.android.InstallBonusData");

        public void EnableDebugLogging(bool enable)
        {
            debugLog_ = enable;
        }

        public void LaunchBonusFlow(SecureString data, int requestCode, OnIbBonusFinished listener, string extraData)
        {
            // The plugin returns a response code in element 0, a message in element 1 and, when
            // present, a packed bonus record in element 2.
            string[] str = BririlinPlugin.LaunchBonusFlow((string)data, requestCode);
            // int.Parse sits outside the try, so only a failure while reading the bonus record
            // becomes IBHELPER_BAD_RESPONSE.
            IbResult result = new IbResult(int.Parse(str[0]), str[1]);

            BonusItem bonus = null;
            if (str[2] != null)
            {
                try
                {
                    bonus = new BonusItem(str[2]);
                }
                catch (Exception ex)
                {
                    Log.Info("Failed to read install bonus data.", null);
                    Log.Info(string.Empty + ex, null);
                    // On a parse failure the plugin's result is replaced and bonus stays null.
                    result = new IbResult(IBHELPER_BAD_RESPONSE, "Failed to read install bonus data.");
                }
            }

            // The listener runs on the same call, after parsing; with a null listener the result
            // is dropped.
            if (listener != null)
            {
                listener.Invoke(result, bonus);
            }
        }

        internal void LogDebug(string msg)
        {
            if (debugLog_)
            {
                Log.Info(msg, null);
            }
        }

        internal void LogError(string msg)
        {
            if (debugLog_)
            {
                Log.Info("Install bonus error: " + msg, null);
            }
        }

        // definition
        public delegate void OnIbBonusFinished(IbResult result, BonusItem bonus);
    }
}
