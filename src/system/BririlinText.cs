/*
 * Turns display text into the current language. LT first asks Language.TranslateText and uses its
 * result whenever it differs from the input. In Japanese the text is returned unchanged; otherwise
 * it is looked up in a built-in two-column Japanese-to-English table. The two-argument overloads
 * translate first and then substitute the argument through StringUtil.Replace.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using system;
namespace system
{

	//文章変換
	public class BririlinText
	{
		/// <summary>
		/// Set after the table's newlines have been rewritten, so the rewrite happens once, on the
		/// first non-Japanese lookup that reaches the table.
		/// </summary>
		private static bool convertTranslateTable_;
		
		public BririlinText()
		{
		}

		//変換テーブル
		private static string[][] TRANSLATE_TABLE=new string[][]{
			//コインショップ
			new string[]{"コインショップ","Coin Shop"},
			new string[]{"ここは、世界的に見て超レアな<br>｢コイン｣を売るお店ですよ。","Here we sell coins--premium items not easily found anywhere else var_in the world."},
			new string[]{"コインが最大の<0>枚を超えてしまいます。","You can't exceed <0> coins."},

			//フレンド申請メール
			new string[]{"フレンド申請 サッカークラブ物語2","Friend Request (Pocket League Story2)"},

			new string[]{"サッカークラブ物語2for Androidで\nフレンド申請したよ!\n承認してね。",
				"I'd like to be friends in Pocket League Story2 for Android. Please approve my request!"},

			new string[]{"サッカークラブ物語2for Androidをインストールして\nフレンドで\nID：「<0>」\nを探してね。\n\nDLはこっちだよ\n",
				"Try Pocket League Story2 for Android and search for the ID \"<0>\" to find me.<br><br>You can download the app here:<br>"},

			new string[]{"サッカークラブ物語2で\nフレンド申請したよ!\n承認してね。",
				"I'd like to be friends in Pocket League Story2. Please approve my request!"},

			new string[]{"サッカークラブ物語2をインストールして\nフレンドで\nID：「<0>」\nを探してね。\n\nDLはこっちだよ\n",
				"Try Pocket League Story2 and search for the ID \"<0>\" to find me.<br><br>You can download the app here:<br>"},

			new string[]{"<co=0070FF>コイン<0>枚</co><br>入手できました。","You got<br><co=0070FF><0> coins</co>."},
			
			//課金関連
			new string[]{"しばらくお待ちください","Please wait..."}

		};

		/// <summary>
		/// 文章変換
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string LT(string text)
		{

            string text_trans = Language.TranslateText( text, true);
            if( text_trans != text ) {
                return text_trans;
            }

            if( Language.Japanese()) {
                return text;
            }

            
            if(!convertTranslateTable_){
                for( int i = 0; i < TRANSLATE_TABLE.Length; i++) {
                    for( int j = 0; j < TRANSLATE_TABLE[i].Length; j++) {
                        // The static table is rewritten in place, turning each "\n" into "<br>" so
                        // it matches the normalized input.
                        TRANSLATE_TABLE[i][j] = StringUtil.Replace( TRANSLATE_TABLE[i][j], "\n", "<br>");
                    }
                }
                convertTranslateTable_=true;
            }
            
            // The input is normalized the same way, so a caller's "\n" text still matches its
            // converted row.
            string brText = StringUtil.Replace( text, "\n", "<br>");
            
			// Column 1 is the English text; rows with fewer columns are skipped.
			int index=1;
			for(int i=0;i<TRANSLATE_TABLE.Length;i++)
			{
                if (index < TRANSLATE_TABLE[i].Length && TRANSLATE_TABLE[i][0].Equals(brText))
                {
                    return TRANSLATE_TABLE[i][index];
				}
			}
			// Without a match the original text comes back, with its "\n" kept rather than "<br>".
			return text;
		}

        /// <summary>
        /// 文章置き換え変換
        /// </summary>
        /// <param name="text"></param>
        /// <param name="arg"></param>
        /// <returns></returns>
        public static string LT( string text, string arg) {
            return StringUtil.Replace( LT(text), arg);
        }

        /// <summary>
        /// 文章置き換え変換
        /// </summary>
        /// <param name="text"></param>
        /// <param name="arg"></param>
        /// <returns></returns>
        public static string LT( string text, int arg) {
            // The int is turned into a string before the same substitution.
            return StringUtil.Replace( LT(text), java.lang.JString.ValueOf( arg));
        }
	}
}
