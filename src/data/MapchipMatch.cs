/*
 * Turns one tab-separated map chip record into an object whose id and flags live in BaseData. Both
 * constructors point the shared static AppData and UserData fields at their singletons, and the
 * string constructor then hands the record to Load.
 */
namespace data {

public class MapchipMatch : BaseData {
	
	//--------------------------------
	// 定数
	//--------------------------------
	public const int FLAG_GROUND       = (1 << 0)   ;
	public const int FLAG_GROUND_CHANGE = (1 << 1)   ;
	public const int FLAG_GROUND_SOIL  = (1 << 2)   ;
	public const int FLAG_GROUND_SOIL2  = (1 << 3)   ;
	public const int FLAG_GROUND_SNOW  = (1 << 4)   ;
	public const int FLAG_GROUND_SNOW2  = (1 << 5)   ;
	public const int FLAG_GROUND_SAND  = (1 << 6)   ;
	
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
	
	// コンストラクタ
	public MapchipMatch () : base() {
		apdat_ = main.AppData.GetInstance();
		udat_ = game.UserData.GetInstance();
	}
	
	public MapchipMatch (string src) : base() {
		apdat_ = main.AppData.GetInstance();
		udat_ = game.UserData.GetInstance();
		Load(src);
	}
	
	// 復元
	public void Load (string src) {
		// idx_ steps forward after each read, so columns must arrive as id, name, img, seb, flag;
		// fewer than five columns fails on array access.
		int idx_ = 0;
		string[] ary_ = bririlin.unity.util.StringUtil.Split(src,"\t");

		id_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
		name_ = ary_[idx_++];
		img_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
		seb_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
		flag_ = global::java.lang.JInteger.ParseInt(ary_[idx_++]);
	} // end of Load()
} // end of class MapchipMatch

}// end of namespace data
