// A long kept masked in memory.
namespace bririlin.unity.util
{
	public class SecureLong
	{
		private readonly long mask_;
		private readonly long value_;

		public SecureLong(long value)
		{
			mask_ = System.Random.Shared.NextInt64() | 1;
			value_ = value ^ mask_;
		}

		public long Get()
		{
			return value_ ^ mask_;
		}
	}
}
