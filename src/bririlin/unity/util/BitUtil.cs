// Flag helpers on int bit masks.
namespace bririlin.unity.util
{
	public static class BitUtil
	{
		// True when any bit of mask is set in value.
		public static bool Check(int value, int mask)
		{
			return (value & mask) != 0;
		}

		public static int On(int value, int mask)
		{
			return value | mask;
		}

		public static int Off(int value, int mask)
		{
			return value & ~mask;
		}
	}
}
