// friend.Friend: one entry of the friend list / apply list (FriendData), and a world-map net-battle opponent
// (WorldMapData.netBattleFriend_, saved with the map). Ctor as DebugForm.cs:2081 calls it.
using bririlin.unity.util;
using java.io;

namespace friend
{
public class Friend
{
	public string friendId_;	// the friend's id on the friend server
	public string name_;		// team/user name
	public int state_;			// 0: friend, 1: applying to me, 2: I applied (guess)
	public int nbRank_;			// net-battle rank
	public long time_;			// last update (ms)

	public Friend()
	{
		friendId_ = "";
		name_ = "";
	}

	public Friend(string friendId, string name, int state, int nbRank, long time)
	{
		friendId_ = friendId == null ? "" : friendId;
		name_ = name == null ? "" : name;
		state_ = state;
		nbRank_ = nbRank;
		time_ = time;
	}

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteString(os, friendId_);
		StreamUtil.WriteString(os, name_);
		StreamUtil.WriteShort(os, (short)state_);
		StreamUtil.WriteShort(os, (short)nbRank_);
		StreamUtil.WriteLong(os, time_);
	}

	public void Deserialize(InputStream var_is)
	{
		friendId_ = StreamUtil.ReadString(var_is);
		name_ = StreamUtil.ReadString(var_is);
		state_ = StreamUtil.ReadShort(var_is);
		nbRank_ = StreamUtil.ReadShort(var_is);
		time_ = StreamUtil.ReadLong(var_is);
	}
}
}
