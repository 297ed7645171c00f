// game.GameUtil: the game's small math helpers (rate conversion, random, rect hit, parabola, degree Sin/Cos tables,
// stop/decay motion, weighted index pick, vector sub, segment crossing). Written from the callers.
using bririlin.unity.m3d4.util3d;

namespace game
{
public class GameUtil
{
	// Pass angle limits in degrees (Ball.cs: the highest pass angle for normal and for long passes).
	// Guess: 45 gives the longest flight; long passes fly flatter.
	public const int MAX_ANGLE = 45;
	public const int MAX_ANGLE2 = 30;

	private static readonly float[] SIN_TABLE = MakeTable(true);
	private static readonly float[] COS_TABLE = MakeTable(false);

	public static readonly float MAX_ANGLEDATA_SIN = Sin(MAX_ANGLE);
	public static readonly float MAX_ANGLEDATA_COS = Cos(MAX_ANGLE);
	public static readonly float MAX_ANGLEDATA_SIN2 = Sin(MAX_ANGLE2);
	public static readonly float MAX_ANGLEDATA_COS2 = Cos(MAX_ANGLE2);

	// the setting GAME_RANDOM_SEED (a number) makes a scripted run repeatable; unset, every run differs
	private static readonly System.Random rand_ = int.TryParse(System.Environment.GetEnvironmentVariable("GAME_RANDOM_SEED"), out int seed)
		? new System.Random(seed) : new System.Random();

	private static float[] MakeTable(bool sin)
	{
		float[] t = new float[360];
		for (int i = 0; i < 360; i++)
		{
			double r = System.Math.PI * i / 180.0;
			t[i] = (float)(sin ? System.Math.Sin(r) : System.Math.Cos(r));
		}
		return t;
	}

	/** Sine of an angle in whole degrees (any sign). */
	public static float Sin(int deg)
	{
		return SIN_TABLE[((deg % 360) + 360) % 360];
	}

	/** Cosine of an angle in whole degrees (any sign). */
	public static float Cos(int deg)
	{
		return COS_TABLE[((deg % 360) + 360) % 360];
	}

	/** 0 .. n-1 (0 when n <= 0). */
	public static int Random(int n)
	{
		if (n <= 0) return 0;
		lock (rand_)
		{
			return rand_.Next(n);
		}
	}

	// ----------------------------------------
	// value in [min,max] mapped to [rmin,rmax]; limit clamps to the output range
	// ----------------------------------------
	public static int RateConvert(int value, int min, int max, int rmin, int rmax)
	{
		return RateConvert(value, min, max, rmin, rmax, true);
	}

	public static int RateConvert(int value, int min, int max, int rmin, int rmax, bool limit)
	{
		return (int)RateConvert((long)value, (long)min, (long)max, (long)rmin, (long)rmax, limit);
	}

	public static long RateConvert(long value, long min, long max, long rmin, long rmax, bool limit)
	{
		if (max == min) return value < min ? rmin : rmax;
		if (limit)
		{
			if (min < max) value = System.Math.Clamp(value, min, max);
			else value = System.Math.Clamp(value, max, min);
		}
		return rmin + (value - min) * (rmax - rmin) / (max - min);
	}

	public static float RateConvert(float value, float min, float max, float rmin, float rmax)
	{
		return RateConvert(value, min, max, rmin, rmax, true);
	}

	public static float RateConvert(float value, float min, float max, float rmin, float rmax, bool limit)
	{
		if (max == min) return value < min ? rmin : rmax;
		if (limit)
		{
			if (min < max) value = System.Math.Clamp(value, min, max);
			else value = System.Math.Clamp(value, max, min);
		}
		return rmin + (value - min) * (rmax - rmin) / (max - min);
	}

	/** Do rect (x1,y1,w1,h1) and rect (x2,y2,w2,h2) overlap? bottom: y is the lower edge (rect spans y-h..y),
	 *  as the callers use it (SubForm/Camera: cursor_sx-4, cursor_sy+4, 8, 8 is the box centred on the cursor). */
	public static bool ChRectHitRect(float x1, float y1, float w1, float h1, float x2, float y2, float w2, float h2, bool bottom)
	{
		float l1 = x1, t1 = y1, l2 = x2, t2 = y2;
		if (bottom)
		{
			t1 = y1 - h1;
			t2 = y2 - h2;
		}
		return l1 < l2 + w2 && l2 < l1 + w1 && t1 < t2 + h2 && t2 < t1 + h1;
	}

	/** Height at time t of a jump that peaks at height h in the middle of time span `time` (0 at t=0 and t=time). */
	public static float GetParabolaValue(float h, int time, int t)
	{
		if (time <= 0) return 0;
		return h * 4f * t * (time - t) / ((float)time * time);
	}

	/** As above; limit: 0 outside 0..time. */
	public static float GetParabolaValue(float h, int time, int t, bool limit)
	{
		if (limit && (t <= 0 || t >= time)) return 0;
		return GetParabolaValue(h, time, t);
	}

	/** Start speed so that under constant deceleration the value moves `dis` and stops after `frame` frames. */
	public static float SetVStop(float dis, float frame)
	{
		if (frame <= 0) return dis;
		return 2f * dis / frame;
	}

	/** The deceleration paired with SetVStop (add each frame to the speed). */
	public static float SetAStop(float dis, float frame)
	{
		if (frame <= 0) return 0;
		return -2f * dis / (frame * frame);
	}

	/** Start speed for a speed that is multiplied by decRate each frame and covers `dis` in `frame` frames. */
	public static float SetVdecreV(float decRate, float dis, float frame)
	{
		if (frame <= 0) return dis;
		if (decRate >= 1f || decRate <= 0f) return dis / frame;
		float sum = (1f - (float)System.Math.Pow(decRate, frame)) / (1f - decRate);
		return dis / sum;
	}

	/** The per-frame speed change of SetVdecreV's motion for its first frame (v*(decRate-1)). */
	public static float SetAdecreV(float decRate, float dis, float frame)
	{
		return SetVdecreV(decRate, dis, frame) * (decRate - 1f);
	}

	/** Index picked at random, each weighted by its entry. */
	public static int GetAryRateIndex2(int[] rates)
	{
		int total = 0;
		for (int i = 0; i < rates.Length; i++) total += System.Math.Max(0, rates[i]);
		if (total <= 0) return 0;
		int r = Random(total);
		for (int i = 0; i < rates.Length; i++)
		{
			int w = System.Math.Max(0, rates[i]);
			if (r < w) return i;
			r -= w;
		}
		return rates.Length - 1;
	}

	/** ret = a - b */
	public static void Sub(Vector3D a, Vector3D b, Vector3D ret)
	{
		ret.x_ = a.x_ - b.x_;
		ret.y_ = a.y_ - b.y_;
		ret.z_ = a.z_ - b.z_;
	}

	private static float Cross(Vector3D o, Vector3D a, Vector3D b)
	{
		return (a.x_ - o.x_) * (b.z_ - o.z_) - (a.z_ - o.z_) * (b.x_ - o.x_);
	}

	/** Do segments a1-a2 and b1-b2 cross (x/z plane)? */
	public static bool ChCrossLine(Vector3D a1, Vector3D a2, Vector3D b1, Vector3D b2)
	{
		float d1 = Cross(b1, b2, a1);
		float d2 = Cross(b1, b2, a2);
		float d3 = Cross(a1, a2, b1);
		float d4 = Cross(a1, a2, b2);
		return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
	}

	/** Foot of the perpendicular from p to line l1-l2 (x/z plane); inSegment keeps it between l1 and l2. */
	public static Vector3D GetCrossPoint(Vector3D l1, Vector3D l2, Vector3D p, bool inSegment)
	{
		float dx = l2.x_ - l1.x_;
		float dz = l2.z_ - l1.z_;
		float len2 = dx * dx + dz * dz;
		float t = len2 == 0 ? 0 : ((p.x_ - l1.x_) * dx + (p.z_ - l1.z_) * dz) / len2;
		if (inSegment) t = System.Math.Clamp(t, 0f, 1f);
		return new Vector3D(l1.x_ + dx * t, 0, l1.z_ + dz * t);
	}
}
}
