// What a surface gets for a touch: the kind (Type), where (surface coordinates), the move
// and pinch amounts, and the touch area hit. Input here brings taps only.
namespace bririlin.unity.surface
{
	public class TouchEvent
	{
		public static class Type
		{
			public const int TAP = 5;
		}

		public int type;
		public int x, y;
		public int dx, dy;
		public int pinch;
		public TouchComponent component;
	}
}
