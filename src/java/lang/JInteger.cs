// java.lang.Integer: the boxed int the code keeps in Vectors, and parseInt.
using System.Globalization;

namespace java.lang
{
	public class JInteger
	{
		private int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		// Java's parseInt: an optional sign and decimal digits, nothing else (no spaces).
		public static int ParseInt(string s)
		{
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return value_.ToString(CultureInfo.InvariantCulture);
		}
	}

	// java.lang.Integer's constants.
	public static class Integer
	{
		public const int MAX_VALUE = int.MaxValue;
	}
}
