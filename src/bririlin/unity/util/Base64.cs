// Base64 text of bytes.
namespace bririlin.unity.util
{
	public static class Base64
	{
		public static string Encode(byte[] data)
		{
			return System.Convert.ToBase64String(data);
		}

		// null when src is null or not Base64.
		public static byte[] Decode(string src)
		{
			if(src == null) {
				return null;
			}
			try {
				return System.Convert.FromBase64String(src);
			} catch(System.FormatException) {
				return null;
			}
		}
	}
}
