// java.lang.Thread over System.Threading.Thread (background, so a running one never keeps the program alive).
using System.Threading;

namespace java.lang
{
	public class JThread
	{
		private Thread thread_;

		public JThread(JRunnable runnable) : this(new ThreadStart(runnable.Run))
		{
		}

		public JThread(ThreadStart start)
		{
			thread_ = new Thread(start);
			thread_.IsBackground = true;
		}

		public void Start()
		{
			thread_.Start();
		}

		public void Interrupt()
		{
			thread_.Interrupt();
		}

		public static void Sleep(long millis)
		{
			Thread.Sleep((int)System.Math.Min(millis, int.MaxValue));
		}

		public static void Yield()
		{
			Thread.Yield();
		}
	}
}
