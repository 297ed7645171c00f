// java.util.TimeZone: the machine's time zone (its ID as the system names it, e.g. "Asia/Tokyo").
namespace java.util
{
	public class JTimeZone
	{
		internal System.TimeZoneInfo info_;

		private JTimeZone(System.TimeZoneInfo info)
		{
			info_ = info;
		}

		public static JTimeZone GetDefault()
		{
			return new JTimeZone(System.TimeZoneInfo.Local);
		}

		public string GetID()
		{
			return info_.Id;
		}
	}
}
