// java.util.Random: NextInt() over the whole int range, negative values included (callers take Abs of a remainder).
namespace java.util
{
	public class JRandom
	{
		private System.Random random_ = new System.Random();

		public int NextInt()
		{
			return unchecked((int)(uint)random_.NextInt64(0, 1L << 32));
		}
	}
}
