/*
 * Masks a fixed list of Japanese words with asterisks, and keeps the save data's time stamps and a
 * stamina value in ints[60] that refills over time. UpdateTimeData writes one of three time-stamp
 * blocks chosen by nbType; type 2 first turns the time passed since SubNBStaminaTiming into
 * recovery intervals and hands them to RecoverNbStamina. RecoverNbStamina and ExpendNBStamina
 * change the stamina, add the actual change to difNbStamina_, move SubNBStaminaTiming (mirrored in
 * PlayerPrefs as "SubNBTime") and then save. SubNBStaminaTiming counts seconds since midnight, so
 * the code adds a day when the clock has wrapped.
 */
using System;

using java.lang;
using java.util;
using bririlin.common;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using main;

namespace main
{
	public partial class AppData : SaveRecorder
	{
		public string ConvBlockWord(string str)
		{
			// Filtering runs only when Config.LANGUAGE is 0; any other value returns the input
			// unchanged.
			if (Config.LANGUAGE != 0)
			{
				return str;
			}
			// Matching is by substring, so hiragana, full-width katakana, half-width katakana and
			// full- or half-width Latin spellings each need their own entry. An entry listed twice
			// finds nothing on its second pass because the first pass has already masked it.
			string[] blockWords = new string[]{
"愛液",
"愛撫",
"赤マン",
"アクメ",
"ｱｸﾒ",
"あげまん",
"アゲマン",
"ｱｹﾞﾏﾝ",
"朝起ち",
"穴兄弟",
"あなる",
"アナル",
"ｱﾅﾙ",
"あにりんぐす",
"アニリングス",
"ｱﾆﾘﾝｸﾞｽ",
"あぶのーまる",
"アブノーマル",
"ｱﾌﾞﾉｰﾏﾙ",
"蟻の戸渡り",
"ありのとわたり",
"アリノトワタリ",
"ｱﾘﾉﾄﾜﾀﾘ",
"泡姫",
"あわひめ",
"アワヒメ",
"ｱﾜﾋﾒ",
"いちもつ",
"イチモツ",
"ｲﾁﾓﾂ",
"いめくら",
"イメクラ",
"ｲﾒｸﾗ",
"いまらちお",
"イマラチオ",
"ｲﾏﾗﾁｵ",
"陰核",
"陰茎",
"淫行",
"陰唇",
"陰嚢",
"陰部",
"インポ",
"ｲﾝﾎﾟ",
"陰毛",
"陰毛",
"ヴぁぎな",
"ヴァギナ",
"ｳﾞｧｷﾞﾅ",
"裏筋",
"裏ビデオ",
"ウラビデオ",
"裏ﾋﾞﾃﾞｵ",
"ｳﾗﾋﾞﾃﾞｵ",
"売春",
"買春",
"上つき",
"駅弁",
"えくすたしー",
"エクスタシー",
"ｴｸｽﾀｼｰ",
"えすえむ",
"エスエム",
"ｴｽｴﾑ",
"えっち",
"エッチ",
"ｴｯﾁ",
"まぞひすと",
"マゾヒスト",
"ﾏｿﾞﾋｽﾄ",
"えれくちおん",
"エレクチオン",
"ｴﾚｸﾁｵﾝ",
"えれくと",
"エレクト",
"ｴﾚｸﾄ",
"えろす",
"エロス",
"ｴﾛｽ",
"えろてぃか",
"エロティカ",
"ｴﾛﾃｨｶ",
"えろてぃしずむ",
"エロティシズム",
"ｴﾛﾃｨｼｽﾞﾑ",
"援助交際",
"えんじょこうさい",
"エンジョコウサイ",
"ｴﾝｼﾞｮｺｳｻｲ",
"援交",
"黄金水",
"小便",
"大便",
"尿",
"おーがずむ",
"オーガズム",
"ｵｰｶﾞｽﾞﾑ",
"オーラル",
"ｵｰﾗﾙ",
"おそそ",
"おっぱい",
"オッパイ",
"ｵｯﾊﾟｲ",
"乳房",
"おなにー",
"オナニー",
"ｵﾅﾆｰ",
"おなぺっと",
"オナペット",
"ｵﾅﾍﾟｯﾄ",
"おめこ",
"オメコ",
"ｵﾒｺ",
"下り物",
"おるがすむす",
"オルガスムス",
"ｵﾙｶﾞｽﾑｽ",
"海綿体",
"かいめんたい",
"カイメンタイ",
"ｶｲﾒﾝﾀｲ",
"かうぱー",
"カウパー",
"ｶｳﾊﾟｰ",
"我慢汁",
"がまんじる",
"ガマンジル",
"ｶﾞﾏﾝｼﾞﾙ",
"数の子天井",
"顔射",
"がんしゃ",
"ガンシャ",
"ｶﾞﾝｼｬ",
"菊門",
"騎乗位",
"きじょうい",
"キジョウイ",
"ｷｼﾞｮｳｲ",
"亀甲縛り",
"きっこうしばり",
"キッコウシバリ",
"ｷｯｺｳｼﾊﾞﾘ",
"亀頭",
"巨乳",
"きょにゅう",
"キョニュウ",
"ｷｮﾆｭｳ",
"乳房",
"近親相姦",
"きんしんそうかん",
"キンシンソウカン",
"ｷﾝｼﾝｿｳｶﾝ",
"金玉",
"きんたま",
"キンタマ",
"ｷﾝﾀﾏ",
"愚息",
"くりとりす",
"クリトリス",
"ｸﾘﾄﾘｽ",
"くんに",
"クンニ",
"ｸﾝﾆ",
"けちゃまん",
"ケチャマン",
"ｹﾁｬﾏﾝ",
"月経",
"元気汁",
"コイトゥス",
"ｺｲﾄｩｽ",
"睾丸",
"強姦",
"後戯",
"口内",
"後背位",
"交尾",
"こーまん",
"コーマン",
"ｺｰﾏﾝ",
"こすぷれ",
"コスプレ",
"ｺｽﾌﾟﾚ",
"こんどーむ",
"コンドーム",
"ｺﾝﾄﾞｰﾑ",
"ざーめん",
"ザーメン",
"ｻﾞｰﾒﾝ",
"竿姉妹",
"さおしまい",
"サオシマイ",
"ｻｵｼﾏｲ",
"先走り",
"さげまん",
"サゲマン",
"ｻｹﾞﾏﾝ",
"さでぃすと",
"サディスト",
"ｻﾃﾞｨｽﾄ",
"サド",
"ｻﾄﾞ",
"3P",
"3Ｐ",
"３Ｐ",
"３P",
"Ｇスポット",
"Gスポット",
"Ｇｽﾎﾟｯﾄ",
"Gｽﾎﾟｯﾄ",
"自慰",
"潮吹き",
"四十八手",
"４８手",
"48手",
"下つき",
"69",
"６９",
"しっくすないん",
"シックスナイン",
"ｼｯｸｽﾅｲﾝ",
"射精",
"手淫",
"獣姦",
"春画",
"処女",
"初潮",
"死ね",
"すかとろ",
"スカトロ",
"ｽｶﾄﾛ",
"糞",
"尿",
"すぱんきんぐ",
"スパンキング",
"ｽﾊﾟﾝｷﾝｸﾞ",
"すぺるま",
"スペルマ",
"ｽﾍﾟﾙﾏ",
"素股",
"すわっぴんぐ",
"スワッピング",
"ｽﾜｯﾋﾟﾝｸﾞ",
"精液",
"性感帯",
"性交",
"正常位",
"性欲",
"生理",
"精力",
"絶倫",
"舌技",
"ＳＥＸ",
"SEX",
"ｓｅｘ",
"sex",
"せっくす",
"セックス",
"ｾｯｸｽ",
"セフレ",
"ｾﾌﾚ",
"接吻",
"前戯",
"せんずり",
"センズリ",
"ｾﾝｽﾞﾘ",
"前立腺",
"ぜんりつせん",
"ゼンリツセン",
"ｾﾞﾝﾘﾂｾﾝ",
"早漏",
"ぜんりつせん",
"ゼンリツセン",
"粗ちん",
"粗チン",
"粗ﾁﾝ",
"外出し",
"体位",
"だっちわいふ",
"ダッチワイフ",
"ﾀﾞｯﾁﾜｲﾌ",
"玉袋",
"たまぶくろ",
"タマブクロ",
"ﾀﾏﾌﾞｸﾛ",
"たわし洗い",
"タワシ洗い",
"ﾀﾜｼ洗い",
"男根",
"男色",
"ホモ",
"ﾎﾓ",
"タンポン",
"ﾀﾝﾎﾟﾝ",
"ちぇりーぼーい",
"チェリーボーイ",
"ﾁｪﾘｰﾎﾞｰｲ",
"痴漢",
"乳首",
"ちくび",
"チクビ",
"ﾁｸﾋﾞ",
"恥垢",
"恥骨",
"痴女",
"膣",
"恥部",
"遅漏",
"ちんかす",
"チンカス",
"ﾁﾝｶｽ",
"ちんこ",
"チンコ",
"ﾁﾝｺ",
"ちんちん",
"チンチン",
"ﾁﾝﾁﾝ",
"ちんぽ",
"チンポ",
"ﾁﾝﾎﾟ",
"番う",
"月の物",
"月のもの",
"つわり",
"悌毛",
"手こき",
"手コキ",
"手ｺｷ",
"手まん",
"手マン",
"手ﾏﾝ",
"童貞",
"床上手",
"とこじょうず",
"トコジョウズ",
"ﾄｺｼﾞｮｳｽﾞ",
"土手だか",
"中出し",
"生尺",
"肉布団",
"肉棒",
"乳頭",
"乳輪",
"女体盛",
"濡れ場",
"のんけ",
"ノンケ",
"ﾉﾝｹ",
"破瓜",
"ばーじん",
"バージン",
"ﾊﾞｰｼﾞﾝ",
"ぱいずり",
"パイズリ",
"ﾊﾟｲｽﾞﾘ",
"ばいせくしゃる",
"バイセクシャル",
"ﾊﾞｲｾｸｼｬﾙ",
"ぱいぱん",
"パイパン",
"ﾊﾟｲﾊﾟﾝ",
"ばいぶ",
"バイブ",
"ﾊﾞｲﾌﾞ",
"ばたー犬",
"バター犬",
"ﾊﾞﾀｰ犬",
"初体験",
"はみ毛",
"ハミ毛",
"ﾊﾐ毛",
"はめ撮",
"ハメ撮",
"ﾊﾒ撮",
"ぱんちら",
"パンチラ",
"ﾊﾟﾝﾁﾗ",
"ひーめん",
"ヒーメン",
"ﾋｰﾒﾝ",
"避妊",
"姫納め",
"秘め納め",
"姫始め",
"秘め始め",
"貧乳",
"ひんにゅう",
"ヒンニュウ",
"ﾋﾝﾆｭｳ",
"ふぁっく",
"ファック",
"ﾌｧｯｸ",
"ふぇらちお",
"フェラチオ",
"ﾌｪﾗﾁｵ",
"ふぐり",
"フグリ",
"ﾌｸﾞﾘ",
"ふたなり",
"フタナリ",
"ﾌﾀﾅﾘ",
"ぷっしー",
"プッシー",
"ﾌﾟｯｼｰ",
"筆下ろし",
"不倫",
"べーぜ",
"ベーゼ",
"ﾍﾞｰｾﾞ",
"ぺっさりー",
"ペッサリー",
"ﾍﾟｯｻﾘｰ",
"ぺってぃんぐ",
"ペッティング",
"ﾍﾟｯﾃｨﾝｸﾞ",
"ぺにす",
"ペニス",
"ﾍﾟﾆｽ",
"包茎",
"ほうけい",
"ホウケイ",
"ﾎｳｹｲ",
"宝味",
"ホーデン",
"ﾎｰﾃﾞﾝ",
"ぽこちん",
"ポコチン",
"ﾎﾟｺﾁﾝ",
"勃起",
"本気汁",
"マイルーラ",
"ﾏｲﾙｰﾗ",
"ますたーべーしょん",
"マスターベーション",
"ﾏｽﾀｰﾍﾞｰｼｮﾝ",
"まぞひすと",
"マゾヒスト",
"ﾏｿﾞﾋｽﾄ",
"まんかす",
"マンカス",
"ﾏﾝｶｽ",
"まんこ",
"マンコ",
"ﾏﾝｺ",
"三こすり半",
"三所攻め",
"みみず千匹",
"ミミズ千匹",
"ﾐﾐｽﾞ千匹",
"夢精",
"もっこり",
"モッコリ",
"ﾓｯｺﾘ",
"もりまん",
"モリマン",
"ﾓﾘﾏﾝ",
"やりこん",
"ヤリコン",
"ﾔﾘｺﾝ",
"やりちん",
"ヤリチン",
"ﾔﾘﾁﾝ",
"やりまん",
"ヤリマン",
"ﾔﾘﾏﾝ",
"ゆるまん",
"ユルマン",
"ﾕﾙﾏﾝ",
"よがる",
"夜這い",
"夜のお勤め",
"らぶじゅーす",
"ラブジュース",
"ﾗﾌﾞｼﾞｭｰｽ",
"らぶほ",
"ラブホ",
"ﾗﾌﾞﾎ",
"乱交",
"陵辱",
"両刀使い",
"両性愛者",
"れいぷ",
"レイプ",
"ﾚｲﾌﾟ",
"れずびあん",
"レズビアン",
"ﾚｽﾞﾋﾞｱﾝ",
"ろーしょん",
"ローション",
"ﾛｰｼｮﾝ",
"ろりーた",
"ロリータ",
"ﾛﾘｰﾀ",
"ろりこん",
"ロリコン",
"ﾛﾘｺﾝ",
"猥褻",
"猥談",
"わかめ酒",
"ワカメ酒",
"ﾜｶﾒ酒",
"割れ目",
"ＡＶ男優",
"ａｖ男優",
"AV男優",
"av男優",
			};
			// Words are handled in list order, so once a word is masked, a later entry that
			// overlaps it no longer matches those characters.
			for (int n = 0; n < blockWords.Length; n++)
			{
				int q = 0;
				while (true)
				{
					q = str.IndexOf(blockWords[n], q);
					bool flag2 = q == -1;
					if (flag2)
					{
						break;
					}
					// The mask has one asterisk per unit counted by StringEx.Length for the word,
					// e.g. a three-character word becomes "***".
					string newStr = string.Empty;
					for (int m = 0; m < java.lang.StringEx.Length(blockWords[n]); m++)
					{
						newStr += "*";
					}
					str = StringUtil.Replace(str, blockWords[n], newStr);
					// Searching resumes past the occurrence just found; the loop ends once IndexOf
					// returns -1.
					q += java.lang.StringEx.Length(blockWords[n]);
				}
			}
			return str;
		}

		/// <summary>
		/// Takes the current date and time fields from JCalendar and epoch seconds from ClockTime's
		/// milliseconds, e.g. 1234567 ms gives 1234 s, then stamps them through the overload.
		/// </summary>
		public void UpdateTimeData(int nbType)
		{
			JCalendar cal = JCalendar.GetInstance();
			int year = cal.Get(1);
			int month = cal.Get(2);
			int day = cal.Get(5);
			int hour = cal.Get(11);
			int minute = cal.Get(12);
			int second = cal.Get(13);
			long longSecond = ClockTime.GetTime() / 1000L;
			UpdateTimeData(nbType, year, month, day, hour, minute, second, longSecond);
		}

		public void UpdateTimeData(int nbType, int year, int month, int day, int hour, int minute, int second, long longSecond)
		{
			// With no save loaded, nothing is updated.
			if (sysSave_ == null)
			{
				return;
			}
			int beforeDay = 0;
			if (nbType == 2)
			{
				// The pending recovery time is read from PlayerPrefs only once per instance,
				// guarded by isGetSubNb.
				if (!isGetSubNb)
				{
					SubNBStaminaTiming = UnityEngine.PlayerPrefs.GetInt("SubNBTime", 0);
					isGetSubNb = true;
				}
				bool flag2 = sysSave_.ints[60] != GetNBStaminaMax();
				if (flag2)
				{
					// Seconds since midnight, e.g. 01:02:03 gives 3 + 120 + 3600 = 3723.
					int _subNBTime = second + minute * 60 + hour * 60 * 60;
					if (SubNBStaminaTiming == 0)
					{
						// With no timing stored, the first recovery is set one interval after now.
						SubNBStaminaTiming = _subNBTime + AppData.NBSTA_RECOVER_TIME;
						UnityEngine.PlayerPrefs.SetInt("SubNBTime", SubNBStaminaTiming);
					}
					// A current time more than five intervals before the previous target is taken
					// to mean midnight has passed, so 86400 is added. E.g. a target of 86000 and a
					// time of 100 become 86000 and 86500.
					bool flag3 = _subNBTime < SubNBStaminaTiming - AppData.NBSTA_RECOVER_TIME * 5;
					if (flag3)
					{
						_subNBTime += 60 * 60 * 24;
					}
					// lngs[6] holds the time RecoverNbStamina last ran, so the same timestamp does
					// not recover twice.
					bool flag4 = SubNBStaminaTiming < _subNBTime && longSecond != sysSave_.lngs[6];
					if (flag4)
					{
						// Whole intervals past the target, at least 1 because passing the target
						// counts. E.g. a target of 1000, a time of 1250 and an interval of 100
						// give 2.
						int subNBStamina = (_subNBTime - SubNBStaminaTiming) / AppData.NBSTA_RECOVER_TIME;
						subNBStamina = Clamp(subNBStamina, 1, this.GetNBStaminaMax());
						this.RecoverNbStamina(subNBStamina, longSecond);
					}
				}
			}
			bool flag5 = nbType == 0;
			if (flag5)
			{
				// Each type saves the previous day of its own block first, so a day change can be
				// spotted after the write.
				beforeDay = this.sysSave_.ints[40];
				this.sysSave_.ints[38] = year;
				this.sysSave_.ints[39] = month;
				this.sysSave_.ints[40] = day;
				this.sysSave_.ints[41] = hour;
				this.sysSave_.ints[42] = minute;
				this.sysSave_.ints[43] = second;
				this.sysSave_.lngs[7] = longSecond;
			}
			else
			{
				bool flag6 = nbType == 1;
				if (flag6)
				{
					beforeDay = this.sysSave_.ints[46];
					this.sysSave_.ints[44] = year;
					this.sysSave_.ints[45] = month;
					this.sysSave_.ints[46] = day;
					this.sysSave_.ints[47] = hour;
					this.sysSave_.ints[48] = minute;
					this.sysSave_.ints[49] = second;
					// Type 1 also sets ints[53] to 1 and stores no epoch seconds.
					this.sysSave_.ints[53] = 1;
				}
				else
				{
					bool flag7 = nbType == 2;
					if (flag7)
					{
						beforeDay = this.sysSave_.ints[56];
						this.sysSave_.ints[54] = year;
						this.sysSave_.ints[55] = month;
						this.sysSave_.ints[56] = day;
						this.sysSave_.ints[57] = hour;
						this.sysSave_.ints[58] = minute;
						this.sysSave_.ints[59] = second;
						this.sysSave_.lngs[8] = longSecond;
					}
				}
			}
			bool flag8 = nbType == 0;
			if (flag8)
			{
				// Only when the type 0 day changes and GameDefines.bIsAlreadyBuyYueKa is set is
				// IsGetMedal raised.
				bool flag9 = this.sysSave_.ints[40] != beforeDay;
				if (flag9)
				{
					bool bIsAlreadyBuyYueKa = GameDefines.bIsAlreadyBuyYueKa;
					if (bIsAlreadyBuyYueKa)
					{
						GameDefines.IsGetMedal = true;
					}
				}
			}
			else
			{
				bool flag10 = nbType != 1;
				if (flag10)
				{
					// A type 2 day change clears ints[61], the running total that RecoverNbStamina
					// checks against NBSTA_RECOVERMAX_1DAY, and raises the update flags.
					bool flag11 = nbType == 2 && beforeDay != this.sysSave_.ints[56];
					if (flag11)
					{
						this.sysSave_.ints[61] = 0;
						AppData.udat_.isUpdateNBBData = true;
						this.sysSave_.ints[68] = 1;
					}
				}
			}
		}

		/// <summary>
		/// A week_year of -1 leaves the stored week alone and skips the week-change handling. The
		/// day fields are always written.
		/// </summary>
		public void UpdateTimeData2(int day_week, int dayNum_month, int week_year)
		{
			int w = this.sysSave_.ints[52];
			this.sysSave_.ints[50] = day_week;
			this.sysSave_.ints[51] = dayNum_month;
			bool flag = week_year != -1;
			if (flag)
			{
				this.sysSave_.ints[52] = week_year;
			}
			bool flag2 = week_year != -1 && w != this.sysSave_.ints[52];
			if (flag2)
			{
				bool flag3 = this.sysSave_.ints[66] == 1;
				if (flag3)
				{
					this.sysSave_.ints[66] = 0;
					this.sysSave_.ints[72] = 1;
					// The count rises by one but stops at 6, so 6 stays 6.
					this.sysSave_.ints[63] = Clamp(this.sysSave_.ints[63] + 1, 0, 6);
					this.sysSave_.ints[64]++;
				}
				// Cleared on every week change, whether or not ints[66] was set; a failed save is
				// only logged.
				this.sysSave_.ints[65] = 0;
				try
				{
					SaveSystem();
				}
				catch (System.Exception e)
				{
					Log.Info(e);
				}
			}
		}

		public void RecoverNBStaminaSleep(bool isUseServerData, long nowLongSecond)
		{
			// The start comes from the type 0 stamp when isUseServerData is set, otherwise from
			// the type 2 stamp; -1 means no stamp, so no recovery is granted.
			long sleepTime_start = (!isUseServerData) ? this.sysSave_.lngs[8] : this.sysSave_.lngs[7];
			bool flag = sleepTime_start == -1L;
			if (!flag)
			{
				long sleepTime = nowLongSecond - sleepTime_start;
				bool flag2 = sleepTime < 0L;
				if (flag2)
				{
					sleepTime = 0L;
				}
				int bf_nbSta = this.sysSave_.ints[60];
				// Intervals slept, minus what ints[62] says was already recovered during play.
				// E.g. 3600 s with a 300 s interval gives 12; minus 4 gives 8, then clamped to
				// 0..max.
				int totalRecoverValue = (int)(sleepTime / (long)AppData.NBSTA_RECOVER_TIME - (long)this.sysSave_.ints[62]);
				totalRecoverValue = Clamp(totalRecoverValue, 0, this.GetNBStaminaMax());
				this.RecoverNbStamina(totalRecoverValue, nowLongSecond);
				// The gain actually applied after the daily and maximum caps, which can be less
				// than totalRecoverValue.
				int totalRecoveryValue_filter = this.sysSave_.ints[60] - bf_nbSta;
				if (Config.PRINT)
				{
					Log.Info("■AppData.java recoverNBStaminaSleep() スリープ時間の回復 ■■■■■■■■■■■■■■■■■■", (System.Exception)null);
					Log.Info(string.Concat(new object[]
					{
					    "■AppData.java recoverNBStaminaSleep() スリープ時間の回復 ",
					    sleepTime / 60L,
					    "分, recover = ",
					    totalRecoverValue,
					    ", ゲーム中の回復量 = ",
					    this.sysSave_.ints[62]
					}), (System.Exception)null);
				}
				UserData udat_inst = UserData.GetInstance();
				// Reports the minutes slept, the applied gain and the amount recovered during
				// play.
				udat_inst.NB_PARAM[0] = (int)(sleepTime / 60L);
				udat_inst.NB_PARAM[1] = totalRecoveryValue_filter;
				udat_inst.NB_PARAM[2] = this.sysSave_.ints[62];
			}
			// Reset even without a start stamp, so the next calculation starts from zero.
			this.sysSave_.ints[62] = 0;
		}

		public long GetRestSecondToRecoverNBStamina()
		{
			// Uses the time of day from the last type 2 stamp; when no timing is pending the
			// result is 0.
			long now_nb_timing = (long)(this.sysSave_.ints[59] + this.sysSave_.ints[58] * 60 + this.sysSave_.ints[57] * 60 * 60);
			long restSecond;
			if (SubNBStaminaTiming != 0)
			{
				restSecond = (long)SubNBStaminaTiming - now_nb_timing;
			}
			else
			{
				restSecond = 0L;
			}
			return restSecond;
		}

		public void RecoverNbStamina(int recoverValue, long recoverTime)
		{
			try
			{
				this.sysSave_.lngs[6] = recoverTime;
				// ints[61] is today's recovered total; once it reaches the limit nothing changes,
				// though the time is still recorded and a save still runs.
				bool flag = this.sysSave_.ints[61] >= AppData.NBSTA_RECOVERMAX_1DAY;
				if (!flag)
				{
					bool flag2 = this.sysSave_.ints[61] + recoverValue > AppData.NBSTA_RECOVERMAX_1DAY;
					if (flag2)
					{
						// The gain is cut to what is left of the daily limit, e.g. limit 10, total
						// 8, request 5 gives 2.
						recoverValue = AppData.NBSTA_RECOVERMAX_1DAY - this.sysSave_.ints[61];
					}
					long bf_nbSta = (long)this.sysSave_.ints[60];
					Debug.LogWarning(new object[]
					{
					    "增加体力" + recoverValue + "点"
					});
					this.sysSave_.ints[60] = Clamp(this.sysSave_.ints[60] + recoverValue, 0, this.GetNBStaminaMax());
					// Both totals grow by the capped request even when the clamp to the maximum
					// absorbed part of it.
					this.sysSave_.ints[61] += recoverValue;
					this.sysSave_.ints[62] += recoverValue;
					// difNbStamina_ accumulates only the real change in stamina.
					this.difNbStamina_ = new SecureInt((int)((long)this.difNbStamina_.Get() + ((long)this.sysSave_.ints[60] - bf_nbSta)));
					bool flag3 = this.sysSave_.ints[60] != GetNBStaminaMax();
					if (flag3)
					{
						// While not full, the next target moves forward one interval per point
						// recovered; at full it is cleared to 0.
						SubNBStaminaTiming += AppData.NBSTA_RECOVER_TIME * recoverValue;
						UnityEngine.PlayerPrefs.SetInt("SubNBTime", SubNBStaminaTiming);
					}
					else
					{
						SubNBStaminaTiming = 0;
						UnityEngine.PlayerPrefs.SetInt("SubNBTime", SubNBStaminaTiming);
					}
				}
			}
			finally
			{
				try
				{
					// Saves whether or not recovery happened; save errors are ignored.
					this.SaveSystem();
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Clamps the value and resets the baseline and the running delta; it neither saves nor
		/// touches the recovery timing.
		/// </summary>
		public void SetNbStamina(int value)
		{
			this.sysSave_.ints[60] = Clamp(value, 0, this.GetNBStaminaMax());
			this.oldNbStamina_ = new SecureInt(this.sysSave_.ints[60]);
			this.difNbStamina_ = new SecureInt(0);
		}

		public void ExpendNBStamina(int expendValue)
		{
			try
			{
				long bf_nbSta = (long)this.sysSave_.ints[60];
				bool flag = bf_nbSta == (long)this.GetNBStaminaMax();
				if (flag)
				{
					// Spending from full starts the recovery clock one interval after the last
					// type 2 stamp's time of day.
					SubNBStaminaTiming = this.sysSave_.ints[59] + this.sysSave_.ints[58] * 60 + this.sysSave_.ints[57] * 60 * 60 + AppData.NBSTA_RECOVER_TIME;
					UnityEngine.PlayerPrefs.SetInt("SubNBTime", SubNBStaminaTiming);
				}
				// Stamina never drops below 0, so the recorded delta can be smaller than
				// expendValue.
				this.sysSave_.ints[60] = ClampMin(this.sysSave_.ints[60] - expendValue, 0);
				this.difNbStamina_ = new SecureInt((int)((long)this.difNbStamina_.Get() + ((long)this.sysSave_.ints[60] - bf_nbSta)));
			}
			finally
			{
				try
				{
					this.SaveSystem();
				}
				catch (System.Exception)
				{
				}
			}
		}

		public void setCheckParamLock(bool isLock)
		{
			this.checkParameLock_ = isLock;
		}

		public void InitCheckParameters()
		{
			// Restarts the frame counter at 0.
			this.checkFrame_ = 0;
		}
	}
}
