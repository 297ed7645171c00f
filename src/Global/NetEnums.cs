// Error codes, order states and OSS bucket operations of the publisher's game server.
public enum EErrorCode
{
	OK = 10000,
	SESSION_ERROR = 10002,
	RECON_ERROR = 10053,
	PLAYER_RECHARGE_ERROR = 30010,
	PAY_INIT_ORDER_FAILED = 30011,
	PAY_CANCEL_ORDER_FAILED = 30012,
}

public enum EOrderStatus
{
	INIT = 0,
	SUCCESS = 1,
	FAILED = 2,
}

public static class Constant
{
	// keyType of an OSS key: upload or download
	public enum BUCKET_OPERATE
	{
		UPSERT = 1,
		GET = 2,
	}
}

// a receiver of what NetReceiver publishes
public interface ISubscriber
{
}
