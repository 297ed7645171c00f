// Tweening helper: the value between start and end at time t of duration.
namespace bririlin.unity.graph
{
	public static class Graph
	{
		public const int LINEAR = 0;

		// rate -100..100: 0 linear, >0 eases out (fast then slow), <0 eases in (slow then fast).
		public static int Easing(int start, int end, int duration, int t, int rate)
		{
			return (int)Easing((long)start, (long)end, duration, t, rate);
		}

		public static long Easing(long start, long end, int duration, int t, int rate)
		{
			if(duration <= 0 || t >= duration) {
				return end;
			}
			if(t <= 0) {
				return start;
			}
			double p = (double)t / duration;
			p += (rate / 100.0) * p * (1.0 - p);
			return start + (long)System.Math.Round((end - start) * p);
		}
	}
}
