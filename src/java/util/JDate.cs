// java.util.Date: an instant in milliseconds since 1970-01-01 UTC.
namespace java.util
{
	public class JDate
	{
		internal long time_;

		public JDate(long millis)
		{
			time_ = millis;
		}

		// A DateTime of kind Local or Unspecified is taken as local time (DateTime.Now), Utc as UTC.
		public JDate(System.DateTime dt)
		{
			time_ = new System.DateTimeOffset(dt).ToUnixTimeMilliseconds();
		}

		public void SetTime(long millis)
		{
			time_ = millis;
		}
	}
}
