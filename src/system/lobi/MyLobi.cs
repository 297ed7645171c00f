/*
 * Supplies this game's settings to the LobiManager base: a single score, the app data's high score
 * under ranking number 0, and IsGlobal returning false. GetInstance creates the shared instance on
 * first call.
 */
namespace system.lobi
{
    public class MyLobi : bririlin.unity.system.lobi.LobiManager
    {
        static bool GLOBAL = false;

        public static int CHAT_NUMBER_GENERAL = 0;

        public static int RANKING_NUMBER_PLAY_POINT = 0;

        main.AppData apdat_;

        private MyLobi()
        {
            apdat_ = main.AppData.GetInstance();
        }
        protected override long[][] GetScoreList()
        {
            return new long[][] { new long[] { RANKING_NUMBER_PLAY_POINT, apdat_.GetHighScore() } };
        }

        public static MyLobi GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new MyLobi();
            }
            return (MyLobi)instance_;
        }

        protected override bool IsGlobal()
        {
            return GLOBAL;
        }
    }
}
