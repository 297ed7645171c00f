/*
 * Holds one world map chip read from a tab-separated record in the same five-column layout as the
 * match chips. Every constructor overwrites the static AppData and UserData fields with their
 * singletons, so they are set once any instance exists, and the string constructor then calls
 * Load.
 */
namespace data {

public class MapchipWMap : BaseData {
	
	//--------------------------------
	// 定数
	//--------------------------------
	public const int FLAG_GROUND         = 1      ;
	public const int FLAG_GRASS          = 2      ;
	public const int FLAG_QUESTION       = 4      ;
	public const int FLAG_QUESTION_GROUND = 8      ;
	public const int FLAG_FLAG           = 16     ;
	
	//--------------------------------
	// クラス変数
	//--------------------------------
	public static main.AppData     apdat_;
	public static game.UserData    udat_;
	
	//--------------------------------
	// メンバ変数
	//--------------------------------
	public string name_;
	public int img_ = 0;
	public int seb_ = 0;

	/// <summary>
	/// These references are static, so each is one slot shared by the whole class rather than held
	/// per chip.
	/// </summary>
	static public MapchipWMap mapchipWMapData_grass;
	static public MapchipWMap mapchipWMapData_question;
	static public MapchipWMap mapchipWMapData_questionGround;
	static public MapchipWMap mapchipWMapData_flag;
	
	// コンストラクタ
	public MapchipWMap () : base() {
		apdat_ = main.AppData.GetInstance();
		udat_ = game.UserData.GetInstance();
	}
	
	public MapchipWMap (string src) : base() {
		apdat_ = main.AppData.GetInstance();
		udat_ = game.UserData.GetInstance();
		Load(src);
	}
	
	// 復元
	public void Load (string src) {
		// Columns are consumed strictly in order through idx_, and a record with fewer than five
		// fields fails on array access.
		int idx_ = 0;
		string[] ary_ = bririlin.unity.util.StringUtil.Split(src,"\t");

		id_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
		name_ = ary_[idx_++];
		img_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
		seb_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
		flag_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
	} // end of Load()
} // end of class MapchipWMap

}// end of namespace data
