// An int kept masked in memory (the cheat checks compare these against the live values).
namespace bririlin.unity.util
{
	public class SecureInt
	{
		private readonly int mask_;
		private readonly int value_;

		public SecureInt(int value)
		{
			mask_ = System.Random.Shared.Next() | 1;
			value_ = value ^ mask_;
		}

		public int Get()
		{
			return value_ ^ mask_;
		}
	}
}
