/*
 * Tapjoy manager singleton that passes the SDK key, the offer-wall name and true to the base
 * constructor. GetInstance creates it on first call and casts the shared instance_.
 */
namespace system.tapjoy
{
    public class MyTapjoy : system.tapjoy.ui.Tapjoy
    {  
        /** App Identifier of Tapjoy*/
        private const string SDK_KEY = "YOUR_TAPJOY_SDK_KEY";
        
        private const string OFFEREALL_NAME = "GetFreeTicket";

        public MyTapjoy() : base(SDK_KEY, OFFEREALL_NAME, true)
        {
        }
        
        public static MyTapjoy GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new MyTapjoy();
            }

            return (MyTapjoy)instance_;
        }
    }

}
