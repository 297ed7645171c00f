// friend.FriendData: the friend / net-battle bookkeeping (singleton): my friend id and name (friSave_.strs[0]/[1]),
// minutes played (friSave_.ints[FRISAVEI_MINUTE_MY]), the friend and apply lists, the friend icons (resFriend_),
// the last server error, and the calls to the friend server (CGI).
// The friend server is not part of this program: every Cgi* call records ERROR_ID_CONNECT and registers nothing,
// the lists stay as saved. The save lives in record store 0, record FRIEND_RECORD (decision: records 0-3 are
// the system save and the three game slots).
using bririlin.unity.io;
using bririlin.unity.util;
using java.io;
using java.util;

namespace friend
{
public class FriendData
{
	// friSave_ layout
	public const int FRISAVES_FRIENDID = 0;	// strs[0]: my friend id ("" = none yet)
	public const int FRISAVES_NAME = 1;		// strs[1]: my registered name
	public const int FRISAVEI_MINUTE_MY = 0;	// ints[0]: minutes played
	public const int FRISAVEI_END = 4;
	public const int FRISAVES_END = 2;

	public const int FRIEND_RECORD = 4;
	public const int FRIEND_MAX = 10;		// SubForm: friendList_.Size() >= 10 is "full"

	// server error codes (0 = none) and their names
	public const int ERROR_ID_NONE = 0;
	public const int ERROR_ID_CONNECT = 1;
	public const int ERROR_ID_NAME_NG = 2;
	public const int ERROR_ID_FRIEND_MAX = 3;
	public const int ERROR_ID_NOT_FOUND = 4;
	public const int ERROR_ID_ALREADY = 5;
	public static readonly int[] ERROR_ID_ARY = new int[] { ERROR_ID_CONNECT, ERROR_ID_NAME_NG, ERROR_ID_FRIEND_MAX, ERROR_ID_NOT_FOUND, ERROR_ID_ALREADY };
	public static readonly string[] ERROR_ID_NAME = new string[] { "通信エラー", "名前不可", "フレンド上限", "該当なし", "登録済み" };
	private static readonly string[] ERROR_MSG = new string[] {
		"サーバーに接続できませんでした<br>時間をおいてから挑戦して下さい",
		"<0>は使用できません",
		"フレンドの登録数が上限に達しています",
		"<0>は見つかりませんでした",
		"<0>は既に登録されています",
	};

	private static FriendData instance_;
	private static int errorCode_;

	public Property friSave_;
	public Vector friendList_;		// Friend
	public Vector applyList_;		// Friend
	public Vector randomList_;		// Friend (UpdateRandomFriend)
	public bririlin.unity.ui.ResourceManager resFriend_;
	private form.FriendForm currentForm_;

	public static FriendData GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new FriendData();
		}
		return instance_;
	}

	public FriendData()
	{
		friSave_ = NewSave();
		friendList_ = new Vector();
		applyList_ = new Vector();
		randomList_ = new Vector();
	}

	// my friend id as stored ("" before the server has given one); BririlinService sends it at login
	public string GetFriendID(bool format)
	{
		return friSave_.strs[FRISAVES_FRIENDID];
	}

	private static Property NewSave()
	{
		string[] strs = new string[FRISAVES_END];
		for (int i = 0; i < strs.Length; i++) strs[i] = "";
		return new Property(null, new int[FRISAVEI_END], new long[0], strs, new byte[2][]);
	}

	// ----------------------------------------
	// errors
	// ----------------------------------------
	public static void SetErrorCode(int code)
	{
		errorCode_ = code;
	}

	/** { title, message } for the last error; name goes into "<0>". */
	public static string[] GetErrorMsg(string name)
	{
		int idx = 0;
		for (int i = 0; i < ERROR_ID_ARY.Length; i++)
		{
			if (ERROR_ID_ARY[i] == errorCode_) idx = i;
		}
		string msg = ERROR_MSG[idx].Replace("<0>", name == null ? "" : name);
		return new string[] { ERROR_ID_NAME[idx], msg };
	}

	// ----------------------------------------
	// lists
	// ----------------------------------------
	public bool AlreadyGetFriendId()
	{
		return friSave_.strs[FRISAVES_FRIENDID] != null && friSave_.strs[FRISAVES_FRIENDID].Length > 0;
	}

	public Friend GetFriend(string friendId)
	{
		if (friendId == null) return null;
		for (int i = 0; i < friendList_.Size(); i++)
		{
			Friend f = (Friend)friendList_.ElementAt(i);
			if (friendId.Equals(f.friendId_)) return f;
		}
		return null;
	}

	/** Asks the server for the friend and apply lists; without the server the saved lists stay. */
	public bool RefreshFriendList()
	{
		return Cgi();
	}

	/** Asks the server for random opponents for the world map; without the server there are none. */
	public bool UpdateRandomFriend()
	{
		randomList_.RemoveAllElements();
		return Cgi();
	}

	public bool CgiRegistFriendData(string name, int minutes)
	{
		return Cgi();
	}

	public bool CgiRegistMatch(string enemyFriendId, int enemyResult, bool isEnemyUpdate, string myFriendId, int myResult, bool isMyUpdate)
	{
		return Cgi();
	}

	public bool CgiRegistCreateData()
	{
		return Cgi();
	}

	public bool CgiRegistTeamData()
	{
		return Cgi();
	}

	public bool CgiApplyFriend_test(int num)
	{
		return Cgi();
	}

	private bool Cgi()
	{
		SetErrorCode(ERROR_ID_CONNECT);
		return false;
	}

	public form.FriendForm GetCurrentForm()
	{
		if (currentForm_ == null)
		{
			currentForm_ = new form.FriendForm(0);
		}
		return currentForm_;
	}

	// ----------------------------------------
	// save
	// ----------------------------------------
	public byte[] ToByteArray()
	{
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		Write(os, friendList_);
		Write(os, applyList_);
		friSave_.bins[0] = os.ToByteArray();
		os.Close();
		return friSave_.ToByteArray();
	}

	private static void Write(OutputStream os, Vector list)
	{
		StreamUtil.WriteShort(os, (short)list.Size());
		for (int i = 0; i < list.Size(); i++)
		{
			((Friend)list.ElementAt(i)).Serialize(os);
		}
	}

	private static void Read(InputStream var_is, Vector list)
	{
		list.RemoveAllElements();
		int n = StreamUtil.ReadShort(var_is);
		for (int i = 0; i < n; i++)
		{
			Friend f = new Friend();
			f.Deserialize(var_is);
			list.AddElement(f);
		}
	}

	public void SaveFriendData()
	{
		RecordStore.WriteRecord(0, FRIEND_RECORD, ToByteArray());
	}

	/** Loads a friend save (SaveFriendData's bytes); false if there is none or it is broken. */
	public bool LoadFriendData(byte[] data)
	{
		if (data == null || data.Length == 0) return false;
		try
		{
			Property p = NewSave();
			p.Load(data);
			Vector fl = new Vector();
			Vector al = new Vector();
			if (p.bins[0] != null && p.bins[0].Length > 0)
			{
				ByteArrayInputStream bi = new ByteArrayInputStream(p.bins[0]);
				Read(bi, fl);
				Read(bi, al);
				bi.Close();
			}
			friSave_ = p;
			friendList_ = fl;
			applyList_ = al;
			return true;
		}
		catch (System.Exception e)
		{
			Log.Info(e);
			return false;
		}
	}
}
}
