// bririlin.unity.ad: the framework's AdMob wrappers. There is no ad network here: an ad never loads,
// so nothing is ever shown.
namespace bririlin.unity.ad
{
	public class Interstitial
	{
		public enum State
		{
			NONE,
			LOADING,
			LOADED,
			FAILED,
			SHOWN,
			DISPOSED,
		}
	}

	public class InterstitialAd : Interstitial
	{
		private string adUnitId_;
		private State state_ = State.NONE;

		public void SetAdUnitId(string id)
		{
			adUnitId_ = id;
		}

		// no ad network: the request fails at once (it never stays LOADING)
		public void Load()
		{
			state_ = State.FAILED;
		}

		public State GetState()
		{
			return state_;
		}

		public void Show()
		{
			if (state_ != State.LOADED)
			{
				return;
			}
			state_ = State.SHOWN;
		}

		public void Dispose()
		{
			state_ = State.DISPOSED;
		}
	}

	public class AdMobView
	{
		// the banner never loads
		public bool IsLoad()
		{
			return false;
		}
	}
}
