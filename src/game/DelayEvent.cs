// game.DelayEvent: a script line postponed by script command 5 (AppData.ExecuteScript, AppData.EffectSound.cs:687):
// which script (GetDelayId: event id, or 1000+sponsor index), the line to resume at, the delay, the hour,
// the time it was set (save_.ints[8]) and the script's arguments. Saved in save_.bins[21] (AppData._saveGame).
using bririlin.unity.util;
using java.io;

namespace game
{
public class DelayEvent
{
	public int id_;			// script id (GetDelayId)
	public int line_;		// line to resume from
	public int delay_;		// how long to wait (script argument 1)
	public int hour_;		// hour of the day to fire at (-1: any)
	public int startTime_;	// save_.ints[8] when set
	public string args_;
	public int[] argi_;

	public DelayEvent()
	{
		args_ = "";
		argi_ = new int[0];
		hour_ = -1;
	}

	public DelayEvent(int id, int line, int delay, int hour, int startTime, string args, int[] argi)
	{
		id_ = id;
		line_ = line;
		delay_ = delay;
		hour_ = hour;
		startTime_ = startTime;
		args_ = args == null ? "" : args;
		argi_ = argi == null ? new int[0] : argi;
	}

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, id_);
		StreamUtil.WriteInt(os, line_);
		StreamUtil.WriteInt(os, delay_);
		StreamUtil.WriteInt(os, hour_);
		StreamUtil.WriteInt(os, startTime_);
		StreamUtil.WriteString(os, args_);
		StreamUtil.WriteShort(os, (short)argi_.Length);
		for (int i = 0; i < argi_.Length; i++)
		{
			StreamUtil.WriteInt(os, argi_[i]);
		}
	}

	public void Deserialize(InputStream var_is)
	{
		id_ = StreamUtil.ReadInt(var_is);
		line_ = StreamUtil.ReadInt(var_is);
		delay_ = StreamUtil.ReadInt(var_is);
		hour_ = StreamUtil.ReadInt(var_is);
		startTime_ = StreamUtil.ReadInt(var_is);
		args_ = StreamUtil.ReadString(var_is);
		argi_ = new int[StreamUtil.ReadShort(var_is)];
		for (int i = 0; i < argi_.Length; i++)
		{
			argi_[i] = StreamUtil.ReadInt(var_is);
		}
	}
}
}
