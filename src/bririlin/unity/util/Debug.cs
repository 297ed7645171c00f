// The framework's Unity-like debug log (files that import both this namespace and UnityEngine must pick one
// with a using-alias). Prints to standard error while Config.PRINT is on.
using Config = bririlin.common.cfg.Config;

namespace bririlin.unity.util
{
	public static class Debug
	{
		public static void Log(object message)
		{
			if(Config.PRINT) {
				System.Console.Error.WriteLine("[debug] " + Text(message));
			}
		}

		public static void LogWarning(object message)
		{
			if(Config.PRINT) {
				System.Console.Error.WriteLine("[warning] " + Text(message));
			}
		}

		private static string Text(object message)
		{
			if(message is object[] list) {
				return string.Join(" ", list);
			}
			return "" + message;
		}
	}
}
