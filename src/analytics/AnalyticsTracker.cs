// Page-view analytics of the publisher build. No analytics service is here: a page view is only logged.
namespace analytics
{
	public static class AnalyticsTracker
	{
		public static void DispatchPageView()
		{
			UnityEngine.Debug.Log("AnalyticsTracker: page view not sent: no analytics service");
		}
	}
}
