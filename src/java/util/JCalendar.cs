// java.util.Calendar (Gregorian): an instant seen in a time zone, read and set by Java's field numbers.
// MONTH counts from 0 (January = 0); Set is lenient like Java's (month 12 is January of the next year).
namespace java.util
{
	public class JCalendar
	{
		public const int YEAR = 1;
		public const int MONTH = 2;
		public const int DAY_OF_MONTH = 5;
		public const int HOUR_OF_DAY = 11;
		public const int MINUTE = 12;
		public const int SECOND = 13;

		private long time_;
		private System.TimeZoneInfo zone_;

		private JCalendar()
		{
			time_ = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			zone_ = System.TimeZoneInfo.Local;
		}

		// The current time in the default zone.
		public static JCalendar GetInstance()
		{
			return new JCalendar();
		}

		public void SetTimeZone(JTimeZone zone)
		{
			zone_ = zone.info_;
		}

		public void SetTime(JDate date)
		{
			time_ = date.time_;
		}

		public long GetTimeInMillis()
		{
			return time_;
		}

		public void SetTimeInMillis(long millis)
		{
			time_ = millis;
		}

		public int Get(int field)
		{
			System.DateTime t = Local();
			switch (field) {
			case YEAR: return t.Year;
			case MONTH: return t.Month - 1;
			case DAY_OF_MONTH: return t.Day;
			case HOUR_OF_DAY: return t.Hour;
			case MINUTE: return t.Minute;
			case SECOND: return t.Second;
			}
			throw new System.ArgumentException("calendar field " + field);
		}

		// Sets the date and time in this calendar's zone; the milliseconds are kept, as in Java.
		public void Set(int year, int month, int date, int hourOfDay, int minute, int second)
		{
			System.DateTime t = new System.DateTime(year, 1, 1).AddMonths(month).AddDays(date - 1)
				.AddHours(hourOfDay).AddMinutes(minute).AddSeconds(second).AddMilliseconds(Local().Millisecond);
			System.TimeSpan offset = zone_.GetUtcOffset(t);
			time_ = new System.DateTimeOffset(t.Ticks - offset.Ticks, System.TimeSpan.Zero).ToUnixTimeMilliseconds();
		}

		private System.DateTime Local()
		{
			return System.TimeZoneInfo.ConvertTime(System.DateTimeOffset.FromUnixTimeMilliseconds(time_), zone_).DateTime;
		}
	}
}
