// system.tapjoy.ui.Tapjoy: base of the game's Tapjoy manager (offerwall and its virtual-currency balance).
// The Tapjoy SDK is not available here: the balance stays 0 and the offerwall fails to open.
namespace system.tapjoy.ui
{
	public class Tapjoy
	{
		public enum OfferState
		{
			None,
			Loading,
			Show,
			Hide,
			Failed,
		}

		protected static Tapjoy instance_;

		private readonly string sdkKey_;
		private readonly string placement_;
		private readonly bool autoConnect_;
		private int balance_;
		private OfferState offerState_ = OfferState.None;

		public Tapjoy(string sdkKey, string placement, bool autoConnect)
		{
			sdkKey_ = sdkKey;
			placement_ = placement;
			autoConnect_ = autoConnect;
		}

		// currency earned on the offerwall and not yet turned into game items
		public int GetBalance()
		{
			return balance_;
		}

		public void SubBalance(int value)
		{
			if (value <= 0)
			{
				return;
			}
			balance_ = System.Math.Max(0, balance_ - value);
		}

		// no SDK connection: the offerwall cannot be shown
		public void ShowOffers()
		{
			offerState_ = OfferState.Failed;
		}

		public OfferState GetOfferState()
		{
			return offerState_;
		}
	}
}
