// java.util.Locale: the machine's locale, printed the Java way ("ja_JP", not "ja-JP").
// The game is Japanese: when the machine names no country (invariant culture), the locale is ja_JP.
using System.Globalization;

namespace java.util
{
	public class JLocale
	{
		private string language_;
		private string country_;

		private JLocale(string language, string country)
		{
			language_ = language;
			country_ = country;
		}

		public static JLocale GetDefault()
		{
			CultureInfo c = CultureInfo.CurrentCulture;
			string[] parts = c.Name.Split('-');
			if (parts.Length < 2 || parts[parts.Length - 1].Length != 2) {
				return new JLocale("ja", "JP");
			}
			return new JLocale(c.TwoLetterISOLanguageName, parts[parts.Length - 1].ToUpperInvariant());
		}

		public string GetCountry()
		{
			return country_;
		}

		public override string ToString()
		{
			return language_ + "_" + country_;
		}
	}
}
