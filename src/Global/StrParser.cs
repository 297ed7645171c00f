// Decimal parsing with a fallback for text from the SDK and the servers.
public static class StrParser
{
	public static int ParseDecInt(string s, int def)
	{
		int v;
		if (s != null && int.TryParse(s.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v)) {
			return v;
		}
		return def;
	}
}
