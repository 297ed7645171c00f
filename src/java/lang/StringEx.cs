// java.lang.String's instance methods the port calls as statics: length(), charAt(), substring(begin, end), getBytes().
using System.Text;

namespace java.lang
{
	public static class StringEx
	{
		public static int Length(string s)
		{
			return s.Length;
		}

		public static char CharAt(string s, int index)
		{
			return s[index];
		}

		// Java's substring(begin, end): end is an index, not a length.
		public static string SubstringJ(string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}

		public static byte[] GetBytes(string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}
	}
}
