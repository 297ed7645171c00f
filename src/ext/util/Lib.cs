// ext.util.Lib: small helpers of the game's ext library (server host, log, memory).
namespace ext.util
{
	public static class Lib
	{
		private static string host_;
		private static readonly System.Random random_ = new System.Random();

		// the game's server host (set at boot from the settings; never a fixed address)
		public static void SetHost(string host)
		{
			host_ = host;
		}

		public static string GetHost()
		{
			return host_;
		}

		public static void Log(string msg)
		{
			bririlin.unity.util.Log.Info(msg);
		}

		public static void Gc()
		{
			System.GC.Collect();
		}

		// images no longer referenced are freed by the collector here (no separate image cache)
		public static void AllUnuseImage()
		{
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
		}

		internal static int NextKey()
		{
			lock (random_)
			{
				return random_.Next(int.MinValue, int.MaxValue);
			}
		}
	}
}
