// java.lang.Long: the boxed long (read back with a cast) and parseLong.
using System.Globalization;

namespace java.lang
{
	public class JLong
	{
		private long value_;

		public JLong(long value)
		{
			value_ = value;
		}

		public static explicit operator long(JLong l)
		{
			return l.value_;
		}

		// Java's parseLong: an optional sign and decimal digits, nothing else.
		public static long ParseLong(string s)
		{
			return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
