// Stand-in for UnityEngine.Debug: the engine's console log. Each message goes to standard error
// with a prefix that says its level, as Unity's player log would show it.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("[Unity] ", message);
		}

		public static void LogWarning(object message)
		{
			Write("[Unity warning] ", message);
		}

		public static void LogError(object message)
		{
			Write("[Unity error] ", message);
		}

		// Unity prints a null message as "Null"
		private static void Write(string prefix, object message)
		{
			System.Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}
}
