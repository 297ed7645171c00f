// The language of the texts. Language 0 is Japanese (the texts as written in the code); any other language
// translates them through the text table (text.txt) and then the soft-key table (softkey.txt): rows of
// tab-separated columns, column 0 the Japanese text ("\n" written as <br>), column n the text in language n
// (language 1 when the row has no column n). A language pack replaces the text table: a UTF-8 file of the
// same rows, plus header lines "#title<TAB>..." and "#author<TAB>...". Shipped packs are the files in
// <resource folder>/lang/; a downloaded pack is kept in the save folder as _custom_lang_pack.csv.
using System.Collections.Generic;
using Config = bririlin.common.cfg.Config;
using Storage = bririlin.unity.io.Storage;

namespace bririlin.unity.util
{
	public static class Language
	{
		public class LanguagePackInfo
		{
			public string Title;
			public string Author;
		}

		private const string CUSTOM_PACK = "_custom_lang_pack.csv";
		private static Dictionary<string, string[]> text_ = new Dictionary<string, string[]>();
		private static Dictionary<string, string[]> softLabel_ = new Dictionary<string, string[]>();
		private static string[][] baseTextTable_;
		private static string packFile_;
		private static string customLocation_;

		// Config.LANGUAGE, or when it is -1 the device's: 0 for Japanese, else 1.
		public static int Get()
		{
			if(Config.LANGUAGE >= 0) {
				return Config.LANGUAGE;
			}
			return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? 0 : 1;
		}

		public static bool Japanese()
		{
			return Get() == 0;
		}

		public static bool English()
		{
			return Get() == 1;
		}

		public static void SetTextTable(string[][] table)
		{
			baseTextTable_ = table;
			text_ = MakeMap(table);
		}

		public static void SetSoftLabelTable(string[][] table)
		{
			softLabel_ = MakeMap(table);
		}

		private static Dictionary<string, string[]> MakeMap(string[][] table)
		{
			Dictionary<string, string[]> map = new Dictionary<string, string[]>();
			if(table != null) {
				foreach(string[] row in table) {
					if(row != null && row.Length > 1 && row[0].Length > 0 && !row[0].StartsWith("#")) {
						map[row[0]] = row;
					}
				}
			}
			return map;
		}

		// text in the current language; text itself when Japanese or when no table has it.
		// br: look the text up with its line breaks written as <br> (as the tables hold them).
		public static string TranslateText(string text, bool br)
		{
			if(text == null || Japanese()) {
				return text;
			}
			string key = br ? text.Replace("\n", "<br>") : text;
			string[] row;
			if(!text_.TryGetValue(key, out row) && !softLabel_.TryGetValue(key, out row)) {
				return text;
			}
			int col = Get() < row.Length ? Get() : 1;
			return row[col].Length > 0 ? row[col] : text;
		}

		// Translated text with its <0>, <1>... filled from the tab-separated args.
		public static string LT(string text, string args)
		{
			return StringUtil.Replace(TranslateText(text, true), args);
		}

		// Language packs

		// {title, file} of each shipped pack.
		public static string[][] GetSystemLanguagePackFiles()
		{
			List<string[]> list = new List<string[]>();
			string dir = Storage.GetResourceDir();
			if(dir != null && System.IO.Directory.Exists(System.IO.Path.Combine(dir, "lang"))) {
				string[] files = System.IO.Directory.GetFiles(System.IO.Path.Combine(dir, "lang"), "*.csv");
				System.Array.Sort(files, System.StringComparer.Ordinal);
				foreach(string f in files) {
					LanguagePackInfo info = GetLanguagePackInfo(System.IO.File.ReadAllBytes(f));
					string name = System.IO.Path.GetFileName(f);
					list.Add(new string[] { info.Title ?? name, name });
				}
			}
			return list.ToArray();
		}

		// Where the downloaded pack came from; null when there is none.
		public static string GetCustomLanguagePackLocation()
		{
			return customLocation_;
		}

		// The pack in use; null when none.
		public static string GetLanguagePackFile()
		{
			return packFile_;
		}

		// A choice of language exists: some pack is shipped or downloaded.
		public static bool IsLanguageSwitch()
		{
			return customLocation_ != null || GetSystemLanguagePackFiles().Length > 0;
		}

		// A pack template can be made: the text table is loaded.
		public static bool IsLanguageCreate()
		{
			return baseTextTable_ != null;
		}

		public static LanguagePackInfo GetLanguagePackInfo(byte[] data)
		{
			LanguagePackInfo info = new LanguagePackInfo();
			foreach(string[] row in ParsePack(data)) {
				if(row[0] == "#title") {
					info.Title = row[1];
				} else if(row[0] == "#author") {
					info.Author = row[1];
				}
			}
			return info;
		}

		// Uses the pack named file: data when given (a download, which save keeps in the save folder), else
		// the shipped pack of that name or the kept download. True when the texts changed.
		public static bool SetLanguagePack(string file, byte[] data, bool save)
		{
			if(data != null) {
				customLocation_ = file;
				if(save) {
					Storage.Write(1, CUSTOM_PACK, data);
				}
			} else if(file != null && file == customLocation_) {
				data = Storage.Read(1, false, CUSTOM_PACK);
			} else if(file != null) {
				data = Storage.Read(3, false, "lang/" + file);
			}
			if(data == null) {
				return false;
			}
			List<string[]> rows = new List<string[]>();
			if(baseTextTable_ != null) {
				rows.AddRange(baseTextTable_);
			}
			rows.AddRange(ParsePack(data));
			text_ = MakeMap(rows.ToArray());
			packFile_ = file;
			return true;
		}

		// A template for translators: org holds every text of the text table (key and its current translation),
		// copy the pack in use (null when none or not wanted).
		public static void MakeLangPackTemplate(bool japanese, int version, out string file, out string org, out string copy, bool withCopy)
		{
			file = "langpack_v" + version + (japanese ? "_ja" : "_en") + ".csv";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("#title\t\n#author\t\n");
			if(baseTextTable_ != null) {
				foreach(string[] row in baseTextTable_) {
					if(row.Length > 0 && row[0].Length > 0) {
						sb.Append(row[0]).Append('\t').Append(japanese || row.Length < 2 ? row[0] : row[1]).Append('\n');
					}
				}
			}
			org = sb.ToString();
			copy = null;
			if(withCopy && packFile_ != null) {
				byte[] data = packFile_ == customLocation_ ? Storage.Read(1, false, CUSTOM_PACK) : Storage.Read(3, false, "lang/" + packFile_);
				if(data != null) {
					copy = System.Text.Encoding.UTF8.GetString(data);
				}
			}
		}

		private static List<string[]> ParsePack(byte[] data)
		{
			List<string[]> rows = new List<string[]>();
			string text = System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
			foreach(string line in text.Split('\n')) {
				string[] row = StringUtil.Split(line.TrimEnd('\r'), "\t", false, false, false);
				if(row.Length > 1) {
					rows.Add(row);
				}
			}
			return rows;
		}
	}
}
