// bririlin.unity.system.BririlinClub: the publisher's "club" (its site and its native activity).
namespace bririlin.unity.system
{
	public static class BririlinClub
	{
		// the club site (a reserved example name: there is no such site here)
		public const string SITE_URL = "http://club.bririlin.example/";

		// closes the club's native activity if it is open; there is none here
		public static bool FinishActivity()
		{
			return false;
		}
	}
}
