/*
 * Adapts the shared BillingManager to this game by supplying the product table, granting or
 * revoking purchases against the save data, form stack and ad flags, and reporting whether play is
 * in progress. A single instance is made through GetInstance, whose private constructor caches the
 * current app, form manager, AppData and UserData in static fields that the later methods read.
 * Init has to run before purchases are handled: it passes the platform-specific table and the coin
 * product type to the base class. Finished transactions reach ExecuteApplyTask, which shows a
 * notice form, provisions or cancels, and both Provisioning and Cancel end by delegating to the
 * base class. The remaining helpers scan pending tasks, import consumed-coin records once from
 * serialized data, and build URL-encoded query strings for the market purchase footer.
 */
using System;
using java.lang;
using bririlin.unity.ui;
using system.billing.ui;
using bririlin.unity.util;
using java.io;
using bririlin.unity.form;
using system.form;
using java.util;
using form;
using game;
using java.net;
using main;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Assets.MonkeyScript;
using cfg;

namespace system.billing
{
	// ==============================================================================
	/// <summary>
	/// 決済システム管理クラス
	/// </summary>
	// ==============================================================================
	public class MyBilling : system.billing.ui.BillingManager
	{
		// プロダクト種別
		public const int ITEM_AD_OFF = 0; // 広告無し
		public const int ITEM_SUBSCRIPTION = 1; // サブスクリプション (継続購入)
		// 消費型商品
		public const int COIN_MAX = 9999;
		/// <summary>
		/// Provisioning and Cancel compare each task's decoded provision type with this string, so
		/// the coin branch runs only on an exact, case-sensitive match; Init also passes it to the
		/// base class as the consumable type.
		/// </summary>
		public const string COIN_PRODUCT = "coin";
		
		public const int SHOP_OWNER = 4;
		public const long MONTH_PAY_TIME = 256608000L;
		/// <summary>
		/// Provisioning compares the provision type with this string, but the matching branch does
		/// nothing of its own, so subscriptions are handled by base.Provisioning alone.
		/// </summary>
		public const string SUBSCRIPTION_PRODUCT = "subscription";

		/// <summary>
		/// These statics are filled by the private constructor, so every member that reads them
		/// needs GetInstance to have run first; the static MakeQuery overloads do not touch them.
		/// </summary>
		internal static bririlin.unity.ui.IApplication app_;
		internal static global::form.FormManager fm_;
		internal static main.AppData apdat_;
		internal static game.UserData udat_;
		
		/// <summary>
		/// Read only in Provisioning, where a null value just skips setting addOffTalk_.
		/// </summary>
		BillingForm bForm_;

		/// <summary>
		/// Private, so an instance can only come from GetInstance, which keeps it in the base
		/// class's instance_ slot.
		/// </summary>
		private MyBilling()
		{
			app_ = bririlin.unity.ui.IApplication.GetCurrentApp();
			fm_ = (global::form.FormManager)app_.GetFormManager();
			apdat_ = main.AppData.GetInstance();
			udat_ = game.UserData.GetInstance();
		}

		// 決済バージョンが変わった開始日 2015/11/10
		// バージョン巻き戻し用
		public static int BILLING_VER3_YEAR = 2015;
		/// <summary>
		/// IsPriVerUpItem passes these three public statics straight to JCalendar.Set, so changing
		/// them moves the cut-off used to classify purchase times.
		/// </summary>
		public static int BILLING_VER3_MONTH = Language.Japanese() ? 11 : 11;
		public static int BILLING_VER3_DATE = Language.Japanese() ? 10 : 10;

		/// <summary>
		/// Each row holds seven strings: a numeric code, a four-digit flag string read by the base
		/// class, the store product id, the shown name (a '|'-separated triple for coins), the
		/// price label, a number string (20 only on the subscription row) and extra text. Language
		/// changes only the names, prices and text, while the Android check chooses between a long
		/// per-case coin list and a short one.
		/// </summary>
		string[][] GetBillingTable()
		{
			// Read once, so every row of one table uses the same language.
			bool ja = Language.Japanese();
			// Used as the price label of every non-Japanese row in the non-Android table, in place
			// of a fixed price.
			string buyText = "购买";
            

			string[][] table = null;
			
			// Android builds carry fixed price labels in both languages, except the Japanese
			// subscription and base0 rows, which show a '価格を見る' label.
			if (cfg.MyConfig.IsAndroidAppli())
			{
				// Coin codes pair a size group with the id suffix: for example 30 to 39 map to
				// coin_35_case0_00 to _09. Suffixes _10 to _14 exist only for the 100, 200, 500
				// and 800 sizes (codes 60 to 64, 90 to 94, 110 to 114 and 130 to 134). The last
				// six rows are the base0 products, with codes 210 to 350.
				table = new string[][]{
					new string[]{ "00", "0000", "ad_off_case0", (!ja ? (GameDefines.isHuaWei ? "解锁横屏模式" : "移除广告+横屏模式") : "広告OFF+横回転"), (!ja ? "12 RMB" : "\\280"), "0", "" },
					new string[]{ "1", "0100", "subscription_on_case0_00", "黄金会员", (!ja ? "38 RMB" : "価格を見る"), "20", Language.LT("月額", "") + "： " + Language.LT("連日起動でﾒﾀﾞﾙ+<0>枚付加<br>さらにﾊﾟﾜｰｱｯﾌﾟ経験値がUP", "20") },
					new string[]{ "10", "0100", "coin_10_case0_00", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "30", "0100", "coin_35_case0_00", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "50", "0100", "coin_100_case0_00", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "80", "0100", "coin_200_case0_00", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "100", "0100", "coin_500_case0_00", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "120", "0100", "coin_800_case0_00", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "11", "0100", "coin_10_case0_01", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "31", "0100", "coin_35_case0_01", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "51", "0100", "coin_100_case0_01", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "81", "0100", "coin_200_case0_01", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "101", "0100", "coin_500_case0_01", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "121", "0100", "coin_800_case0_01", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "12", "0100", "coin_10_case0_02", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "32", "0100", "coin_35_case0_02", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "52", "0100", "coin_100_case0_02", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "82", "0100", "coin_200_case0_02", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "102", "0100", "coin_500_case0_02", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "122", "0100", "coin_800_case0_02", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "13", "0100", "coin_10_case0_03", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "33", "0100", "coin_35_case0_03", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "53", "0100", "coin_100_case0_03", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "83", "0100", "coin_200_case0_03", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "103", "0100", "coin_500_case0_03", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "123", "0100", "coin_800_case0_03", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "14", "0100", "coin_10_case0_04", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "34", "0100", "coin_35_case0_04", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "54", "0100", "coin_100_case0_04", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "84", "0100", "coin_200_case0_04", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "104", "0100", "coin_500_case0_04", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "124", "0100", "coin_800_case0_04", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "15", "0100", "coin_10_case0_05", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "35", "0100", "coin_35_case0_05", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "55", "0100", "coin_100_case0_05", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "85", "0100", "coin_200_case0_05", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "105", "0100", "coin_500_case0_05", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "125", "0100", "coin_800_case0_05", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "16", "0100", "coin_10_case0_06", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "36", "0100", "coin_35_case0_06", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "56", "0100", "coin_100_case0_06", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "86", "0100", "coin_200_case0_06", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "106", "0100", "coin_500_case0_06", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "126", "0100", "coin_800_case0_06", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "17", "0100", "coin_10_case0_07", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "37", "0100", "coin_35_case0_07", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "57", "0100", "coin_100_case0_07", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "87", "0100", "coin_200_case0_07", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "107", "0100", "coin_500_case0_07", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "127", "0100", "coin_800_case0_07", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "18", "0100", "coin_10_case0_08", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "38", "0100", "coin_35_case0_08", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "58", "0100", "coin_100_case0_08", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "88", "0100", "coin_200_case0_08", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "108", "0100", "coin_500_case0_08", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "128", "0100", "coin_800_case0_08", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "19", "0100", "coin_10_case0_09", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\105"), "0", "" },
					new string[]{ "39", "0100", "coin_35_case0_09", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 18" : "\\315"), "0", "" },
					new string[]{ "59", "0100", "coin_100_case0_09", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 50" : "\\780"), "0", "" },
					new string[]{ "89", "0100", "coin_200_case0_09", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "109", "0100", "coin_500_case0_09", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "129", "0100", "coin_800_case0_09", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "60", "0100", "coin_100_case0_10", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\780"), "0", "" },
					new string[]{ "90", "0100", "coin_200_case0_10", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "110", "0100", "coin_500_case0_10", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "130", "0100", "coin_800_case0_10", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "61", "0100", "coin_100_case0_11", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\780"), "0", "" },
					new string[]{ "91", "0100", "coin_200_case0_11", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "111", "0100", "coin_500_case0_11", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "131", "0100", "coin_800_case0_11", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "62", "0100", "coin_100_case0_12", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\780"), "0", "" },
					new string[]{ "92", "0100", "coin_200_case0_12", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "112", "0100", "coin_500_case0_12", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "132", "0100", "coin_800_case0_12", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "63", "0100", "coin_100_case0_13", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\780"), "0", "" },
					new string[]{ "93", "0100", "coin_200_case0_13", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "113", "0100", "coin_500_case0_13", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "133", "0100", "coin_800_case0_13", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "64", "0100", "coin_100_case0_14", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 6" : "\\780"), "0", "" },
					new string[]{ "94", "0100", "coin_200_case0_14", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 98" : "\\1,380"), "0", "" },
					new string[]{ "114", "0100", "coin_500_case0_14", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 233" : "\\3,200"), "0", "" },
					new string[]{ "134", "0100", "coin_800_case0_14", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "RMB 348" : "\\4,800"), "0", "" },
					new string[]{ "210", "1100", "coin_10_base0", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "6 RMB" : "価格を見る"), "0", "" },
					new string[]{ "230", "1100", "coin_35_base0", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "18 RMB" : "価格を見る"), "0", "" },
					new string[]{ "250", "1100", "coin_100_base0", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "50 RMB" : "価格を見る"), "0", "" },
					new string[]{ "280", "1100", "coin_200_base0", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "98 RMB" : "価格を見る"), "0", "" },
					new string[]{ "320", "1100", "coin_800_base0", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "348 RMB" : "価格を見る"), "0", "" },
					new string[]{ "350", "1100", "coin_1500_base0", (!ja ? "奖牌||奖牌" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? "648 RMB" : "価格を見る"), "0", "" }

				};
			}
			else
			{
				// Seven rows: the ad-off item and six coin products with codes 210 to 320. Their
				// ids use a plain _case0 suffix, and this list includes a 500-coin row with code
				// 300.
				table = new string[][]{
					new string[]{ "00", "0000", "ad_off_case0_00", (!ja ? "Remove ads" : "広告OFF+横回転"), (!ja ? buyText : "\\280"), "0", "" },
					new string[]{ "210", "1100", "coin_10_case0", (!ja ? "Coins||Coins" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? buyText : "価格を見る"), "0", "" },
					new string[]{ "230", "1100", "coin_35_case0", (!ja ? "Coins||Coins" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? buyText : "価格を見る"), "0", "" },
					new string[]{ "250", "1100", "coin_100_case0", (!ja ? "Coins||Coins" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? buyText : "価格を見る"), "0", "" },
					new string[]{ "280", "1100", "coin_200_case0", (!ja ? "Coins||Coins" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? buyText : "価格を見る"), "0", "" },
					new string[]{ "300", "1100", "coin_500_case0", (!ja ? "Coins||Coins" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? buyText : "価格を見る"), "0", "" },
					new string[]{ "320", "1100", "coin_800_case0", (!ja ? "Coins||Coins" : "ｺｲﾝ|枚|枚ｾｯﾄ"), (!ja ? buyText : "価格を見る"), "0", "" }
				};
			}

			// Not null here, because both branches assign a table.
			return table;
		}

		/// <summary>
		/// The 'new' modifier hides the base GetInstance, so this subclass is created only when
		/// callers go through MyBilling. If another type already sat in instance_, the cast would
		/// throw InvalidCastException.
		/// </summary>
		public static new MyBilling GetInstance()
		{
			if (system.billing.ui.BillingManager.instance_== null)
			{
				system.billing.ui.BillingManager.instance_ = new MyBilling();
			}
			return (MyBilling)system.billing.ui.BillingManager.instance_;
		}

		/// <summary>
		/// Hides rather than overrides the base Init, so a call through a BillingManager-typed
		/// reference reaches the base method instead. It registers the table with COIN_PRODUCT and
		/// then clears testProduct_ on every item returned by GetItemList(true).
		/// </summary>
		public new void Init()
		{
			base.Init(GetBillingTable(), COIN_PRODUCT);

			java.util.Vector itemList = GetItemList(true);
			for (int i = 0; i < itemList.Size(); i++)
			{
				BillingItem item = (BillingItem)itemList.ElementAt(i);
				item.testProduct_ = false;
			}
		}

		/// <summary>
		/// A gift with talk text pushes a talk form and provisions at once, whatever notice_ says.
		/// Otherwise type 0 grants the purchase (through a BillingForm when notice_ is set, else
		/// directly) and type 1 revokes it. Any other type does nothing, yet every path returns
		/// true.
		/// </summary>
		public override bool ExecuteApplyTask(ApplyTask task)
		{
			Debug.LogWarning("变量为获得道具11111111111111111");
			if (task.IsGift() && task.talkText_ != null)
			{
				// Provisioning runs right after the push, without waiting for the talk form to
				// close.
				fm_.Push( SubForm.MakeTalkForm(SecureString.ToString(task.talkText_), string.Empty) );
				Log.Info("■MyBilling.cs ExecuteApplyTask() ch1 補償データ");
				Debug.LogWarning("变量为获得道具2222222222222222");
				Provisioning(task);
				return true;
			}
			if (task.type_== 0)
			{
				Log.Info("■MyBilling.cs ExecuteApplyTask() ch2 支給 task.notice_ = "+task.notice_);
				Debug.LogWarning("变量为获得道具  11111111111111111");
				if (task.notice_)
				{
					Debug.LogWarning("变量为获得道具[][][[][");
					// This path makes no Provisioning call; the task is handed to the BillingForm
					// instead.
					fm_.Push( new BillingForm(4,task));
				}
				else
				{
					Provisioning(task);
				}
			}
			else if (task.type_== 1)
			{
				Cancel(task);
			}
			return true;
		}

		/// <summary>
		/// Applies the game-side effect chosen by the task's decoded provision type, then calls
		/// base.Provisioning. For 'ad' it sets the top form's touch value 720896 to -1, zeroes
		/// system save slot 75, reports the recharge, clears both ad flags and saves. The coin and
		/// subscription types add nothing here.
		/// </summary>
		public override void Provisioning(ApplyTask task)
		{
			string itype=SecureString.ToString(task.provisionType_);
			int ivalue=task.provisionValueI_.Get();
			if(itype.Equals("ad")){
				// Expects at least one form on the stack, because the result is used without a
				// null check.
				FormBase form=fm_.GetTopForm();
				form.SetTouchValue(720896,-1);
				apdat_.sysSave_.ints[75]=0;
				Debug.LogWarning("开通服务加金币【】【】【】【】【】");
				// A reporting failure is swallowed, so it cannot stop the ad flags from being
				// cleared and the system data from being saved.
				try
				{
					MonkeyGameLog.SendPlayerRechargeData(task.item_.price_, ThirdPartyPlatform.ChannelId, "1", "ad", (string)task.productId_);
				}
				catch (System.Exception)
				{
				}
				GameDefines.ADMOB_ENABLE = false;
				GameDefines.ADMOBGOOLE_ENABLE = false;
				// A failed save is ignored, and the in-memory changes above stay in effect.
				try
				{
					apdat_.SaveSystem();
				}
				catch (System.Exception)
				{
				}
				// addOffTalk_ is set only when a notice was requested and a BillingForm is held.
				if (task.notice_ && this.bForm_ != null)
				{
					this.bForm_.addOffTalk_ = true;
				}
				
			}
			else if(itype.Equals(MyBilling.COIN_PRODUCT)){
				Debug.LogWarning("开通服务加金币【】【】【】【】【】");

			}
			else if(itype.Equals(MyBilling.SUBSCRIPTION_PRODUCT)){
			}

			base.Provisioning(task);
		}

		/// <summary>
		/// Reverses an 'ad' grant by giving the top form's touch value 720896 a real orientation in
		/// place of the -1 set by Provisioning, then saves and calls base.Cancel. Coin
		/// cancellations add nothing here.
		/// </summary>
		public override void Cancel(ApplyTask task)
		{
			string itype=SecureString.ToString(task.provisionType_);
			int ivalue=task.provisionValueI_.Get();
			if(itype.Equals("ad")){
				int orientation=app_.GetOrientation();
				// When the app is wider than it is tall, the orientation index moves forward by
				// one and wraps within 0 to 3. For example, orientation 3 in landscape becomes
				// (3+1)%4 = 0.
				if(app_.GetWidth() > app_.GetHeight()){
					orientation=(orientation+1) % 4;
				}
				FormBase form=fm_.GetTopForm();
				form.SetTouchValue(720896,orientation);
				try
				{
					apdat_.SaveSystem();
				}
				catch (System.Exception)
				{
				}
			}
			else if(itype.Equals(MyBilling.COIN_PRODUCT)){
             
			}

			base.Cancel(task);
		}

		/// <summary>
		/// Only CheckPlayingGame takes this lock; other members that use the form manager do not.
		/// </summary>
		object CheckPlayingGameLock_= new object();

		// ゲームプレイ中かどうか
		public override bool CheckPlayingGame()
		{
			// 下記の処理はMainスレッドと課金スレッドから呼び出されるため排他制御
			lock(CheckPlayingGameLock_)
			{
				// An empty form stack returns false before the base check is consulted.
				if(fm_.GetFormsNum() <= 0)
				{
					return false; // フォームが無い
				}
				else if(base.CheckPlayingGame())
				{
					return true;
				}
				// Only the form at index 0 is examined: if it is alive and its id is neither 0 nor
				// 1, play counts as in progress. Ids 0 and 1, or a dead or null form, give false.
				FormBase topform = fm_.GetForm(0);


				if(topform != null && topform.IsAlive())
				{
					int formid=topform.GetId();
					if(formid != 0 && formid != 1)
					{
						
						return true;
					}
				}
				return false;
			}
		}

		// Googleプレイ向け有効期限が存在するかどうか
		public bool IsExistValidityPeriod(){
			// Returns true only when both the Android check and the Japanese language check hold.
			return cfg.MyConfig.IsAndroidAppli() && Language.Japanese();
		}

		/**
		 * 決済バージョンの変更があったかどうか
		 */
		public bool IsPriVerUpItem(long purchase_millsecond)
		{
			// Builds the cut-off at 0:00:00 in the app's time zone from the BILLING_VER3 fields
			// and returns true only when the purchase time is strictly earlier. A purchase at the
			// cut-off or later returns false.
			JCalendar cal = JCalendar.GetInstance();
			cal.SetTimeZone(apdat_.GetTimeZone());
			cal.Set(BILLING_VER3_YEAR, BILLING_VER3_MONTH, BILLING_VER3_DATE, 0, 0, 0);
			JCalendar calPmsg = JCalendar.GetInstance();
			calPmsg.SetTimeZone(apdat_.GetTimeZone());
			calPmsg.SetTimeInMillis(purchase_millsecond);
			long diff= calPmsg.GetTimeInMillis() - cal.GetTimeInMillis();
			if (diff < 0)
			{
				return true;
			}
			return false;
		}

		// v3 引き継ぎプライベートデータ サブスク->コイン数の設定
		public void SerializeV3HikitsugiCoinSetInfo(ByteArrayOutputStream baos)
		{
		}

		public void DeserializeV3HikitsugiCoinSetInfo(byte[] data)
		{
		}
		// 未実行の決済トランザクションがあるかどうか
		public bool CheckNotExecuteApplyTask()
		{
			// Returns true at the first task from GetApplyTaskList(true) that is unlocked and a
			// game apply, skipping locked and non-game tasks. An empty list gives false.
			java.util.Vector taskList = GetApplyTaskList(true);
			for (int i = 0; i < taskList.Size(); i++)
			{
				ApplyTask task = (ApplyTask) taskList.ElementAt(i);
				if (task.lock_)
				{
					continue;
				}
				if (!task.IsGameApply())
				{
					continue;
				}
				if (!task.lock_)
				{
					return true;
				}
			}
			return false;
		}

		// 未実行の決済トランザクションの通知設定
		public void SetNotExecuteApplyTaskNotice(bool notice)
		{
			// Uses the same filter as CheckNotExecuteApplyTask and sets notice_ on each matching
			// task. ExecuteApplyTask later reads that flag to choose between a BillingForm and
			// direct provisioning.
			java.util.Vector taskList = GetApplyTaskList(true);
			for (int i = 0; i < taskList.Size(); i++)
			{
				ApplyTask task = (ApplyTask) taskList.ElementAt(i);
				if (task.lock_)
				{
					continue;
				}
				if (!task.IsGameApply())
				{
					continue;
				}
				if (!task.lock_)
				{
					task.notice_ = notice;
				}
			}
		}

		// プライベートデータ (消費済み商品)
		public void LoadConsumeInfo(byte[] data)
		{
			// Save slot 19 is set only after a full read, so a failed import is retried on the
			// next call, while a successful one makes later calls return here.
			if (apdat_.save_.ints[19] != 0)
			{
				return;// セーブデータ登録済み
			}
			ByteArrayInputStream bis = null;
			bool complate = false;
			try
			{
				bis = new ByteArrayInputStream(data);
				// Empty data skips the loop but still counts as complete, so the flag gets set.
				if (0 < bis.Available())
				{
					// The layout is a short count, then for each entry a short exists flag. A
					// non-zero flag is followed by the item id string and a serialized
					// ConsumeInfo; a zero flag carries nothing more.
					int num = StreamUtil.ReadShort(bis);
					for (int i = 0; i < num; i++)
					{
						int exist = StreamUtil.ReadShort(bis);
						if (exist == 0)
						{
							continue;
						}
						string item_id = StreamUtil.ReadString(bis);
						BillingItem item = GetItem(item_id);
						ConsumeInfo info = new ConsumeInfo();
						info.Deserialize(bis);
						// An unknown item id still grants coins, but without a parent and with a
						// null item passed to AddCoin.
						if (item != null)
						{
							info.parent_= item;
						}
						// Coins are added entry by entry. If reading throws partway, earlier
						// grants stay, the flag remains unset and a later call starts again from
						// the first entry.
						apdat_.AddCoin(info.GetConsumeLife (false), item, 28);
					}
				}
				bis.Close();
				bis = null;
				complate = true;
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Closes the stream only when the try block did not reach its own Close.
				if (bis != null)
				{
					bis.Close();
				}
				bis = null;
			}
			if (complate)
			{
				apdat_.save_.ints[19]= 1;
			}
		}

		/** サーバで非消費型を判断する必要がある課金商品か */
		public override bool CheckPaymentProduct_NonConsumable(int productType, string productID, string paymentProduct)
		{
			// True only for non-ad products whose id contains paymentProduct and does not contain
			// 'case'. For example, coin_10_base0 with paymentProduct 'coin' gives true, while
			// coin_10_case0_00 gives false.
			if (productType != MyBilling.ITEM_AD_OFF && productID.Contains(paymentProduct) && !productID.Contains("case"))
			{
				return true;
			}
			return false;
		}

		public override string GetMarketPurchaseFooterParam()
		{
			string param = string.Empty;
			// Falls back to an empty user id when sysSave_ is null, and MakeQuery then drops that
			// field completely.
			string userid = main.AppData.GetInstance().sysSave_ == null?string.Empty:main.AppData.GetInstance().sysSave_.strs[13];
			java.util.Vector log = GetPurchaseLog();
			int num = 0;
			// Counts only records with send_ set; unsent records are skipped.
			for (int i = 0; i < log.Size(); i++)
			{
				PurchaseRecord record = (PurchaseRecord)log.ElementAt(i);
				if (!record.send_)
				{
					continue;
				}
				num++;
			}
			// Each part brings its own leading '&'. For example, pid A1, an empty user id and 3
			// sent records give &pid=A1&num=3, and a count of 0 still appears as &num=0.
			param += MakeQuery("pid=", MyConfig.PID);
			param += MakeQuery("userid=", userid);
			param += MakeQuery("num=", num);
			return param;
		}

		/// <summary>
		/// Zero formats as "0", which is not empty, so it is never dropped.
		/// </summary>
		public static string MakeQuery(string query, int param)
		{
			return MakeQuery(query, param.ToString());
		}

		/// <summary>
		/// Null or empty values return an empty string, which removes that parameter from the
		/// query. Otherwise the value is cleaned and encoded, and the key is made to start with
		/// '&amp;' and end with '='. For example, MakeQuery("pid", "ab") gives "&amp;pid=ab", and
		/// "pid=" is not given a second '='.
		/// </summary>
		public static string MakeQuery(string query, string param)
		{
			if (param == null || StringEx.Length (param) == 0)
			{
				return string.Empty;
			}
			// "\b" here is the backspace character, which is removed before encoding.
			param = StringUtil.Replace(param, "\b", string.Empty);
			try
			{
				// If UTF-8 encoding raises ArgumentException, the one-argument Encode is used
				// instead.
				param = URLEncoder.Encode(param, "UTF-8");
			}
			catch (System.ArgumentException)
			{
				param = URLEncoder.Encode(param);
			}
			if (!query.StartsWith("&"))
			{
				query = "&"+query;
			}
			if (!query.EndsWith("="))
			{
				query += "=";
			}
			return query+param;
		}
	}
}
