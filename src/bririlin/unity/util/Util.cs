// Numeric constants.
namespace bririlin.unity.util
{
	public static class Util
	{
		public const double PI = System.Math.PI;
	}
}
