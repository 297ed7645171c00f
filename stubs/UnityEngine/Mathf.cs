// Stand-in for UnityEngine.Mathf: the engine's float maths, as far as the game uses it.
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float)System.Math.Sqrt(f);
		}

		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}
	}
}
