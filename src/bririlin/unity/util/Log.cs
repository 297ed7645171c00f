// The framework's log: Info prints only while Config.PRINT is on, Error always; both go to standard error
// (standard output shows the screen).
using Config = bririlin.common.cfg.Config;

namespace bririlin.unity.util
{
	public static class Log
	{
		public static void Info(object message)
		{
			if(Config.PRINT) {
				System.Console.Error.WriteLine("[info] " + message);
			}
		}

		public static void Info(object message, System.Exception e)
		{
			if(Config.PRINT) {
				System.Console.Error.WriteLine("[info] " + message + (e != null ? " " + e : ""));
			}
		}

		public static void Error(string message)
		{
			System.Console.Error.WriteLine("[error] " + message);
		}
	}
}
