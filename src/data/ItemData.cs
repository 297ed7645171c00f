// data.ItemData: one item of item.txt: what it does when used on a player (type_), how the shop sells it, and
// how many the club holds (haveNum_). Saved by Serialize (save_.bins[14]).
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.lang;
using main;
using game;

namespace data
{
public class ItemData : BaseData
{
	public const int FLAG_INIT = 1;		// held from a new game (one)

	// type_: what using it does (form/SubForm.cs:292-309, SubForm.Update1_1.cs:407)
	public const int TYPE_PARAM = 0;		// raises physical parameters (tenantItemUp_ + randUp_)
	public const int TYPE_TIRED = 1;		// recovers valueElse_% of tiredness
	public const int TYPE_SKILL = 2;		// teaches skill learnSkill_
	public const int TYPE_CATEGORY = 3;		// changes category (changeCategoryFlag_)
	public const int TYPE_EXP = 4;			// gives valueElse_ experience
	public const int TYPE_AURA = 8;			// raises the aura gauge by valueElse_%
	public const int TYPE_AURA2 = 9;

	public const int ITEMLTRANK_MAX = 10;	// lucky-target ranks 1..10 (WorldMapData: rank 8 + random -2..+2)
	public const int SALE_RATE = 70;		// sale price, % of the list price (guess)

	public static AppData apdat_;
	public static UserData udat_;

	// table
	public string name_;
	public int type_;
	public int valueElse_;
	public int[] tenantItemUp_;		// parameter raise per PlayerData.TID_*
	public int learnSkill_;
	public int changeCategoryFlag_;	// bit i: may change to category i
	public int basePrice_;			// list price (万)
	public int sellType_;			// 0: not sold, 1: sold once, 2: always
	public int arriveGoodsType_;	// 0: normal, 1: one at a time, 2: after sysSave_.ints[13], 3: by team rank
	public int arriveNumMax_;
	public int rankShop_;			// team rank needed (-1: never)
	public int spItemType_;			// special item kind (1, 3: billing bonuses)
	public int rank_generalItem_;	// >=1: general item, order
	public int ltRank_;				// lucky-target rank (1..ITEMLTRANK_MAX, 0: none)
	public int dispOlder_;			// shop order
	public int[] discountPattern_;	// % off in each sale pattern (AnnounceData.eff_value_)
	public string explain_;

	// state
	public int haveNum_;
	public int restNum_;			// left in the shop
	public int buyNum_;				// bought so far
	public bool isSale_;
	public int price_;				// current price (SetPrice)
	public int randUp_;				// -1/0/+1 luck of the current use

	public ItemData()
	{
		apdat_ = AppData.GetInstance();
		udat_ = UserData.GetInstance();
		name_ = "";
		explain_ = "";
		tenantItemUp_ = new int[PlayerData.TID_END];
	}

	public ItemData(string src) : this()
	{
		Load(src);
	}

	/** item.txt, tab separated:
	 *  id, name, type, valueElse, tenantItemUp (6, "&"), learnSkill, changeCategoryFlag, price, sellType,
	 *  arriveGoodsType, arriveNumMax, rankShop, spItemType, rank_generalItem, ltRank, dispOlder,
	 *  discountPattern (% off in each announced sale pattern, "&"), explain, flag */
	public void Load(string src)
	{
		int i = 0;
		string[] col = StringUtil.Split(src, "\t");
		id_ = JInteger.ParseInt(col[i++]);
		name_ = col[i++];
		type_ = JInteger.ParseInt(col[i++]);
		valueElse_ = JInteger.ParseInt(col[i++]);
		int[] up = StringUtil.SplitIntegers(col[i++], "&");
		for (int j = 0; j < tenantItemUp_.Length && j < up.Length; j++) tenantItemUp_[j] = up[j];
		learnSkill_ = JInteger.ParseInt(col[i++]);
		changeCategoryFlag_ = JInteger.ParseInt(col[i++]);
		basePrice_ = JInteger.ParseInt(col[i++]);
		sellType_ = JInteger.ParseInt(col[i++]);
		arriveGoodsType_ = JInteger.ParseInt(col[i++]);
		arriveNumMax_ = JInteger.ParseInt(col[i++]);
		rankShop_ = JInteger.ParseInt(col[i++]);
		spItemType_ = JInteger.ParseInt(col[i++]);
		rank_generalItem_ = JInteger.ParseInt(col[i++]);
		ltRank_ = JInteger.ParseInt(col[i++]);
		dispOlder_ = JInteger.ParseInt(col[i++]);
		discountPattern_ = StringUtil.SplitIntegers(col[i++], "&");
		explain_ = col[i++];
		flag_ = JInteger.ParseInt(col[i++]);
		price_ = basePrice_;
	}

	public void NewGame()
	{
		state_ = 0;
		new_ = false;
		haveNum_ = Check(FLAG_INIT) ? 1 : 0;
		restNum_ = arriveNumMax_;
		buyNum_ = 0;
		isSale_ = false;
		SetPrice();
	}

	// ----------------------------------------
	// holding
	// ----------------------------------------
	public void AddItem()
	{
		AddItem(1);
	}

	public void AddItem(int num)
	{
		haveNum_ = AppData.Clamp(haveNum_ + num, 0, 99);
		new_ = true;
	}

	public void SubItem()
	{
		haveNum_ = AppData.ClampMin(haveNum_ - 1, 0);
		if (haveNum_ == 0) new_ = false;
	}

	public bool IsNew()
	{
		return new_ && haveNum_ > 0;
	}

	/** Is there a newly got item? kind 1: among held items (the item menu mark). */
	public static bool IsExistNew(int kind)
	{
		AppData ap = AppData.GetInstance();
		for (int i = 0; i < ap.itemData_.Length; i++)
		{
			if (ap.itemData_[i].IsNew()) return true;
		}
		return false;
	}

	public static void RemoveNew()
	{
		AppData ap = AppData.GetInstance();
		for (int i = 0; i < ap.itemData_.Length; i++)
		{
			ap.itemData_[i].new_ = false;
		}
	}

	// ----------------------------------------
	// shop
	// ----------------------------------------
	public void SetPrice()
	{
		price_ = isSale_ ? basePrice_ * SALE_RATE / 100 : basePrice_;
	}

	/** Prices of the whole shop (sale flags come from the day's announcements). */
	public static void UpdateItemSale()
	{
		AppData ap = AppData.GetInstance();
		for (int i = 0; i < ap.itemData_.Length; i++)
		{
			ap.itemData_[i].SetPrice();
		}
	}

	/** A random item of lucky-target rank `rank` (the nearest lower rank if none). */
	public static ItemData GetItemDataFromLtRank(int rank)
	{
		AppData ap = AppData.GetInstance();
		for (int r = rank; r >= 1; r--)
		{
			java.util.Vector v = new java.util.Vector();
			for (int i = 0; i < ap.itemData_.Length; i++)
			{
				if (ap.itemData_[i].ltRank_ == r) v.AddElement(ap.itemData_[i]);
			}
			if (v.Size() > 0) return (ItemData)v.ElementAt(GameUtil.Random(v.Size()));
		}
		return ap.itemData_[0];
	}

	/** The line under the use animation: what the item did to pd. */
	public void Draw_useMsg(Graphics g, int y, PlayerData pd)
	{
		string who = pd.GetFullName();
		string msg;
		if (type_ == TYPE_TIRED) msg = who + "の疲労が回復した！";
		else if (type_ == TYPE_SKILL) msg = who + "は" + apdat_.skillData_[learnSkill_].name_ + "を覚えた！";
		else if (type_ == TYPE_EXP) msg = who + "は経験値を" + valueElse_ + "得た！";
		else if (type_ == TYPE_AURA || type_ == TYPE_AURA2) msg = who + "のオーラが上がった！";
		else if (type_ == TYPE_CATEGORY) msg = who + "のカテゴリが変わった！";
		else if (randUp_ > 0) msg = who + "の能力が大きく上がった！";
		else if (randUp_ < 0) msg = who + "の能力が少し上がった";
		else msg = who + "の能力が上がった！";
		g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
		g.DrawString(msg, 120, y, 2);
	}

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteShort(os, (short)state_);
		StreamUtil.WriteBoolean(os, new_);
		StreamUtil.WriteShort(os, (short)haveNum_);
		StreamUtil.WriteShort(os, (short)restNum_);
		StreamUtil.WriteShort(os, (short)buyNum_);
		StreamUtil.WriteBoolean(os, isSale_);
	}

	public void Deserialize(InputStream var_is)
	{
		state_ = StreamUtil.ReadShort(var_is);
		new_ = StreamUtil.ReadBoolean(var_is);
		haveNum_ = StreamUtil.ReadShort(var_is);
		restNum_ = StreamUtil.ReadShort(var_is);
		buyNum_ = StreamUtil.ReadShort(var_is);
		isSale_ = StreamUtil.ReadBoolean(var_is);
		SetPrice();
	}
}
}
