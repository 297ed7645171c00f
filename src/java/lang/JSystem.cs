// java.lang.System: clock in milliseconds, arraycopy, gc.
namespace java.lang
{
	public static class JSystem
	{
		public static long CurrentTimeMillis()
		{
			return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		// Java's arraycopy: copies as if through a temporary, so overlapping ranges in one array are safe.
		public static void Arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			System.Array.Copy((System.Array)src, srcPos, (System.Array)dest, destPos, length);
		}

		public static void Gc()
		{
			System.GC.Collect();
		}
	}
}
