// The game clock: local time corrected by the last server time given to SetTime.
namespace bririlin.unity.util
{
	public static class ClockTime
	{
		private static long offset_;

		// Milliseconds since 1970-01-01 UTC.
		public static long GetTime()
		{
			return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + offset_;
		}

		// serverTime: milliseconds since 1970; interval: minutes until the caller fetches the time again
		// (the caller keeps that schedule, nothing here depends on it).
		public static void SetTime(long serverTime, int interval)
		{
			offset_ = serverTime - System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}
