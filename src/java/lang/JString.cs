// java.lang.String's statics: new String(bytes) and String.valueOf with Java's formatting.
// Text bytes are UTF-8 (the game's data texts and server answers are read as UTF-8; see StringEx.GetBytes).
using System.Globalization;
using System.Text;

namespace java.lang
{
	public static class JString
	{
		public static string New(byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}

		public static string New(string s)
		{
			return new string(s.ToCharArray());
		}

		// Java prints booleans "true"/"false", null "null" and whole floating values with ".0".
		public static string ValueOf(object o)
		{
			if (o == null) return "null";
			if (o is bool b) return b ? "true" : "false";
			if (o is double d) return Real(d, d.ToString("R", CultureInfo.InvariantCulture));
			if (o is float f) return Real(f, f.ToString("R", CultureInfo.InvariantCulture));
			return System.Convert.ToString(o, CultureInfo.InvariantCulture);
		}

		private static string Real(double d, string shortest)
		{
			if (double.IsNaN(d)) return "NaN";
			if (double.IsInfinity(d)) return d > 0 ? "Infinity" : "-Infinity";
			if (d == System.Math.Floor(d) && System.Math.Abs(d) < 1e7) return d.ToString("0.0", CultureInfo.InvariantCulture);
			return shortest;
		}
	}
}
