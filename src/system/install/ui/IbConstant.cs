// system.install.ui.IbConstant: response codes of the install-bonus flow (the same codes IbHelper/IbResult carry).
namespace system.install.ui
{
	public static class IbConstant
	{
		public const int RETURN_CODE_CANCELLED = IbHelper.RESPONSE_RESULT_USER_CANCELED;                 // 1
		public const int RETURN_CODE_BONUS_ALREADY_RECEIVED = IbHelper.RESPONSE_RESULT_BONUS_ALREADY_RECEIVED; // 3
		public const int RETURN_CODE_ACCESS_DENIAL = 4;     // next code after IbHelper's (guess: not fixed by any caller)
		public const int GAME_APPLI_ID_NONE = -1;           // no companion game application
	}
}
