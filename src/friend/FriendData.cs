// friend.FriendData: the friend / net-battle bookkeeping (singleton): my friend id and name (friSave_.strs[0]/[1]),
// minutes played (friSave_.ints[FRISAVEI_MINUTE_MY]), the friend and apply lists, the friend icons (resFriend_),
// the last server error, and the calls to the friend server (CGI).
// The friend server is the game company's CGI server (cfg.MyConfig.URL_FRIEND_*, bririlin.unity.io.Http); every
// reply is UTF-8 text: a first line "OK", or "NG|<ERROR_ID_*>" for a refusal, then the answer's lines; a friend
// line is "id|name|state|nbRank|time"; team and created-player data are posted and read as binary.
// No reply records ERROR_ID_CONNECT. The save lives in record store 0, record FRIEND_RECORD (decision: records 0-3 are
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
	public bool news_;				// RefreshFriendList brought a new friend or application to me (the club screen shows them)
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
		return friendId == null ? null : Find(friendList_, friendId);
	}

	/** Asks the server for the friend list (state 0) and the applications (1: to me, 2: mine); news_ when a friend or
	 *  an application to me is new since the last lists. */
	public bool RefreshFriendList()
	{
		string[] r = Cgi(cfg.MyConfig.URL_FRIEND_GET_LIST + MyQuery(), null);
		if (r == null) return false;
		Vector oldFriends = friendList_;
		Vector oldApplies = applyList_;
		friendList_ = new Vector();
		applyList_ = new Vector();
		for (int i = 1; i < r.Length; i++)
		{
			Friend f = ParseFriend(r[i]);
			if (f == null) continue;
			(f.state_ == 0 ? friendList_ : applyList_).AddElement(f);
			if (f.state_ != 2 && Find(f.state_ == 0 ? oldFriends : oldApplies, f.friendId_) == null) news_ = true;
		}
		SaveFriendData();
		return true;
	}

	private static Friend Find(Vector list, string friendId)
	{
		for (int i = 0; i < list.Size(); i++)
		{
			Friend f = (Friend)list.ElementAt(i);
			if (friendId.Equals(f.friendId_)) return f;
		}
		return null;
	}

	/** Random registered clubs with a team uploaded (not me nor my friends) for the world map's net-battle spots. */
	public bool UpdateRandomFriend()
	{
		randomList_.RemoveAllElements();
		string[] r = Cgi(cfg.MyConfig.URL_FRIEND_RANDOMTEAMDATA + MyQuery(), null);
		if (r == null) return false;
		for (int i = 1; i < r.Length; i++)
		{
			Friend f = ParseFriend(r[i]);
			if (f != null) randomList_.AddElement(f);
		}
		return true;
	}

	/** Registers the club (name, minutes played; -1 marks a bad save); the first time the server gives the friend id. */
	public bool CgiRegistFriendData(string name, int minutes)
	{
		string[] r = Cgi(cfg.MyConfig.URL_FRIEND_REGIST + MyQuery() + main.AppData.MakeQuery("&name=", name) + "&minute=" + minutes, null);
		if (r == null || r.Length < 3) return false;
		friSave_.strs[FRISAVES_FRIENDID] = r[1];
		friSave_.strs[FRISAVES_NAME] = r[2];
		main.AppData.GetInstance().SetCheckFriendId(r[1]);
		SaveFriendData();
		return true;
	}

	public bool CgiApplyFriend(string friendId)
	{
		return Cgi(cfg.MyConfig.URL_FRIEND_APPLY + MyQuery() + main.AppData.MakeQuery("&target=", friendId), null) != null && RefreshFriendList();
	}

	public bool CgiApproveFriend(string friendId)
	{
		return Cgi(cfg.MyConfig.URL_FRIEND_APPROVE + MyQuery() + main.AppData.MakeQuery("&target=", friendId), null) != null && RefreshFriendList();
	}

	public bool CgiRefuseFriend(string friendId)
	{
		return Cgi(cfg.MyConfig.URL_FRIEND_REFUSE + MyQuery() + main.AppData.MakeQuery("&target=", friendId), null) != null && RefreshFriendList();
	}

	// the debug screen's test clubs: friend id 100000 + num
	public bool CgiApplyFriend_test(int num)
	{
		return CgiApplyFriend((100000 + num).ToString());
	}

	/** A net-battle result: each side's id, result (1 win) and whether its record is updated. */
	public bool CgiRegistMatch(string enemyFriendId, int enemyResult, bool isEnemyUpdate, string myFriendId, int myResult, bool isMyUpdate)
	{
		return Cgi(cfg.MyConfig.URL_FRIEND_REGIST_MATCH + MyQuery()
			+ main.AppData.MakeQuery("&fid1=", enemyFriendId) + "&r1=" + enemyResult + "&u1=" + (isEnemyUpdate ? 1 : 0)
			+ main.AppData.MakeQuery("&fid2=", myFriendId) + "&r2=" + myResult + "&u2=" + (isMyUpdate ? 1 : 0), null) != null;
	}

	/** Uploads the created player (captain data: with names). */
	public bool CgiRegistCreateData()
	{
		data.PlayerData pd = game.UserData.GetInstance().GetCreatePlayerData();
		if (pd == null) return false;
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		ToServerPlayerData(pd, 0).Serialize(os, true);
		return Cgi(cfg.MyConfig.URL_FRIEND_REGIST_CREATEDATA + MyQuery(), os.ToByteArray()) != null;
	}

	/** Uploads the squad (the starting eleven first) as net-battle data: count, then each player (no names: the created
	 *  player, uploaded on its own, is the captain data), then the formation in use. */
	public bool CgiRegistTeamData()
	{
		Vector m = game.UserData.GetInstance().memberPDataist_;
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		StreamUtil.WriteShort(os, (short)m.Size());
		for (int i = 0; i < m.Size(); i++)
		{
			ToServerPlayerData((data.PlayerData)m.ElementAt(i), i).Serialize(os, false);
		}
		StreamUtil.WriteShort(os, (short)game.UserData.GetInstance().selectFormationId_);
		return Cgi(cfg.MyConfig.URL_FRIEND_REGIST_TEAMDATA + MyQuery(), os.ToByteArray()) != null;
	}

	/** A club's uploaded squad and formation into team (its serverPlayerData_: then IsNetBattleData); false if none. */
	public bool CgiGetTeamData(string friendId, data.TeamData team)
	{
		byte[] b = CgiBytes(cfg.MyConfig.URL_FRIEND_GET_TEAMDATA + MyQuery() + main.AppData.MakeQuery("&target=", friendId));
		if (b == null || b.Length < 2) return false;
		ByteArrayInputStream bi = new ByteArrayInputStream(b);
		int n = StreamUtil.ReadShort(bi);
		friend.ServerPlayerData[] sp = new friend.ServerPlayerData[n];
		for (int i = 0; i < n; i++)
		{
			sp[i] = new friend.ServerPlayerData(i);
			sp[i].Deserialize(bi, false);
		}
		team.formation_ = StreamUtil.ReadShort(bi);
		team.formationAry_ = main.AppData.GetInstance().formationData_[team.formation_].formation_;
		team.serverPlayerData_ = sp;
		return true;
	}

	/** A club's created player (captain data: with names), or null. */
	public friend.ServerPlayerData CgiGetCreateData(string friendId)
	{
		byte[] b = CgiBytes(cfg.MyConfig.URL_FRIEND_GET_CREATEDATA + MyQuery() + main.AppData.MakeQuery("&target=", friendId));
		if (b == null || b.Length == 0) return null;
		friend.ServerPlayerData sp = new friend.ServerPlayerData(0);
		sp.Deserialize(new ByteArrayInputStream(b), true);
		return sp;
	}

	/** A club's net-battle record ("wins|losses") into team's totals. */
	public bool CgiGetMatchData(string friendId, data.TeamData team)
	{
		string line = CgiMatchDataLine(friendId);
		if (line == null) return false;
		string[] f = line.Split('|');
		team.winTotal_ = int.Parse(f[0]);
		team.loseTotal_ = int.Parse(f[1]);
		return true;
	}

	/** My own net-battle record, "wins|losses", as the boot reads it (BootForm.matchData_, the day's NET対戦ﾎﾞｰﾅｽ). */
	public byte[] CgiGetMyMatchData()
	{
		string line = CgiMatchDataLine(friSave_.strs[FRISAVES_FRIENDID]);
		return line == null ? null : System.Text.Encoding.UTF8.GetBytes(line);
	}

	// a club's record line, "wins|losses", or null
	private string CgiMatchDataLine(string friendId)
	{
		string[] r = Cgi(cfg.MyConfig.URL_FRIEND_GET_MATCHDATA + MyQuery() + main.AppData.MakeQuery("&target=", friendId), null);
		return r == null || r.Length < 2 ? null : r[1];
	}

	/** Tells the server that a club's data could not be downloaded. */
	public bool CgiRegistNbDlError(string friendId)
	{
		return Cgi(cfg.MyConfig.URL_FRIEND_REGIST_NBDLERROR + MyQuery() + main.AppData.MakeQuery("&target=", friendId), null) != null;
	}

	private static friend.ServerPlayerData ToServerPlayerData(data.PlayerData pd, int id)
	{
		friend.ServerPlayerData sp = new friend.ServerPlayerData(id);
		sp.faceImg_ = pd.faceImg_;
		sp.role_ = pd.role_;
		System.Array.Copy(pd.param_base_, sp.param_base_, System.Math.Min(pd.param_base_.Length, sp.param_base_.Length));
		sp.lv_ = pd.lv_;
		if (pd.skillEquip_ != null) System.Array.Copy(pd.skillEquip_, sp.skillEquip_, System.Math.Min(pd.skillEquip_.Length, sp.skillEquip_.Length));
		if (pd.initEnvironment_ != null) System.Array.Copy(pd.initEnvironment_, sp.initEnvironment_, System.Math.Min(pd.initEnvironment_.Length, sp.initEnvironment_.Length));
		sp.name1_ = pd.GetName1();
		sp.name2_ = pd.GetName2();
		return sp;
	}

	// "&userid=<net user id>&fid=<my friend id>"
	private string MyQuery()
	{
		return main.AppData.MakeQuery("&userid=", main.AppData.GetInstance().GetNetUserId()) + main.AppData.MakeQuery("&fid=", friSave_.strs[FRISAVES_FRIENDID]);
	}

	private static Friend ParseFriend(string line)
	{
		string[] f = line.Split('|');
		if (f.Length < 5) return null;
		return new Friend(f[0], f[1], int.Parse(f[2]), int.Parse(f[3]), long.Parse(f[4]));
	}

	// the reply's lines (the first "OK"), or null with the error code set
	private static string[] Cgi(string url, byte[] post)
	{
		byte[] b;
		try
		{
			b = Http.Connect(url, post, false);
		}
		catch (System.Exception e)
		{
			Log.Info(e);
			SetErrorCode(ERROR_ID_CONNECT);
			return null;
		}
		string[] lines = System.Text.Encoding.UTF8.GetString(b).Replace("\r", "").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		if (lines.Length == 0 || lines[0] != "OK")
		{
			int code = ERROR_ID_CONNECT;
			if (lines.Length > 0 && lines[0].StartsWith("NG|")) int.TryParse(lines[0].Substring(3), out code);
			SetErrorCode(code);
			return null;
		}
		SetErrorCode(ERROR_ID_NONE);
		return lines;
	}

	private static byte[] CgiBytes(string url)
	{
		try
		{
			byte[] b = Http.Connect(url, null, false);
			SetErrorCode(ERROR_ID_NONE);
			return b;
		}
		catch (System.Exception e)
		{
			Log.Info(e);
			SetErrorCode(Http.GetErrorCode() == 404 ? ERROR_ID_NOT_FOUND : ERROR_ID_CONNECT);
			return null;
		}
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
