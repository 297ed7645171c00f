// java.lang.Math: the functions the game calls, with Java's overloads and double results.
namespace java.lang
{
	public static class JMath
	{
		public static int Abs(int a) { return a < 0 ? -a : a; }	// Java: Abs(int.MinValue) stays int.MinValue
		public static long Abs(long a) { return a < 0 ? -a : a; }
		public static float Abs(float a) { return System.Math.Abs(a); }
		public static double Abs(double a) { return System.Math.Abs(a); }
		public static double Sqrt(double a) { return System.Math.Sqrt(a); }
		public static double Sin(double a) { return System.Math.Sin(a); }
		public static double Cos(double a) { return System.Math.Cos(a); }
		public static double Ceil(double a) { return System.Math.Ceiling(a); }
		public static double ToRadians(double deg) { return deg / 180.0 * System.Math.PI; }
	}
}
