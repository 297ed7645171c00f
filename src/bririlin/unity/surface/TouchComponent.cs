// A touch area registered while drawing: its id (what kind of area), its value (what a tap
// does: a key 1<<code for values below 0x20000, else a touch value for the form), its
// rectangle in surface coordinates (margins included) and the form that drew it.
namespace bririlin.unity.surface
{
	public class TouchComponent
	{
		public int id;
		public int value;
		public TouchOption option;
		internal int x_, y_, w_, h_;
		internal object owner_;

		// the component's key: id in the high word, value in the low word
		public long GetKey()
		{
			return ((long) id << 32) | (uint) value;
		}

		public static int GetId(long key)
		{
			return (int) (key >> 32);
		}

		internal bool Contains(int x, int y)
		{
			return x >= x_ && y >= y_ && x < x_ + w_ && y < y_ + h_;
		}
	}
}
