// java.net.URLEncoder: form encoding as Java does it (letters, digits and ".-*_" kept, space as '+', the rest %XX of the bytes).
using System.Text;

namespace java.net
{
	public static class URLEncoder
	{
		public static string Encode(string s)
		{
			return Encode(s, "UTF-8");
		}

		public static string Encode(string s, string enc)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.GetEncoding(enc).GetBytes(s)) {
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_') {
					sb.Append(c);
				} else if (c == ' ') {
					sb.Append('+');
				} else {
					sb.Append('%').Append(b.ToString("X2"));
				}
			}
			return sb.ToString();
		}
	}
}
