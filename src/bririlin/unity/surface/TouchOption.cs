// Options of a touch area: margins widening its rectangle, values applied before its own
// (ExtendValues), flag bits and arguments kept for the surface (Drag: how far a drag moves it).
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int flag;
		public int[] args;
		public int[] extendValues;
		internal int left_, right_, top_, bottom_;

		public static TouchOption Create(int flag = 0)
		{
			TouchOption opt = new TouchOption();
			opt.flag = flag;
			return opt;
		}

		public static TouchOption Drag(int dx, int dy)
		{
			TouchOption opt = new TouchOption();
			opt.args = new int[] { dx, dy };
			return opt;
		}

		public TouchOption Flag(int flag)
		{
			this.flag |= flag;
			return this;
		}

		// widens the area by these many pixels on each side
		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			left_ = left;
			right_ = right;
			top_ = top;
			bottom_ = bottom;
			return this;
		}

		public TouchOption ExtendValues(int value)
		{
			int n = extendValues == null ? 0 : extendValues.Length;
			int[] values = new int[n + 1];
			if (n > 0) {
				System.Array.Copy(extendValues, values, n);
			}
			values[n] = value;
			extendValues = values;
			return this;
		}
	}
}
