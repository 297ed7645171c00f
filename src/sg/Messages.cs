// The publisher's protocol messages (protobuf-net contracts): the answers of the login server (LS2C_*)
// and game server (GS2C_*) with the fields NetReceiver reads, and the requests NetSender builds (C2GS_*).
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
	[ProtoContract]
	public class RewardItem
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int itemNum;
	}

	[ProtoContract]
	public class Mail_Proto
	{
		[ProtoMember(1)] public long mailId;
		[ProtoMember(2)] public int mailType;
		[ProtoMember(3)] public string title;
		[ProtoMember(4)] public string admiralAvatar;
		[ProtoMember(5)] public string context;
		[ProtoMember(6)] public string sendtime;
		[ProtoMember(7)] public bool isHaveItem;
		[ProtoMember(8)] public bool isRead;
		[ProtoMember(9)] public List<RewardItem> items = new List<RewardItem>();
	}

	// the player's role as the game server sends it
	[ProtoContract]
	public class Send_Player_Role
	{
		[ProtoMember(1)] public long roleId;
		[ProtoMember(2)] public string roleName;
		[ProtoMember(3)] public int roleLevel;
		[ProtoMember(4)] public int portId;
		[ProtoMember(5)] public string serverId;
		[ProtoMember(6)] public long currTime;
	}

	[ProtoContract]
	public class Send_Player_Wealth
	{
	}

	// ---- login server answers

	[ProtoContract]
	public class LS2C_Channel_And_Version_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class LS2C_Verify_Session_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class LS2C_Login_Challenge_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class LS2C_Login_Proof_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class LS2C_Login_Game_Notify_Res
	{
		[ProtoContract]
		public class Bulletin
		{
			[ProtoMember(1)] public string title;
			[ProtoMember(2)] public string content;
			[ProtoMember(3)] public string linkUrl;
			[ProtoMember(4)] public int linkModelId;
		}

		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public List<Bulletin> bulletins = new List<Bulletin>();
	}

	// the game server the login server hands the player to
	[ProtoContract]
	public class LS2C_Confirm_Server_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public string host;
		[ProtoMember(3)] public int port;
	}

	[ProtoContract]
	public class LS2C_Account_Bind_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class LS2C_Account_Unbind_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	// ---- game server answers

	[ProtoContract]
	public class GS2C_Heartbeat_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public long curSerTime;
	}

	[ProtoContract]
	public class GS2C_Reconnection_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_Check_Player_Name_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_Create_Player_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public Send_Player_Role playerRole;
	}

	[ProtoContract]
	public class GS2C_Enter_Game_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public bool isFirst;
		[ProtoMember(3)] public Send_Player_Role playerRole;
	}

	[ProtoContract]
	public class GS2C_Manager_Kick_Out_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_Multiple_Login_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_OSS_Get_Bucket_Key_Res
	{
		[ProtoContract]
		public class UserBucketKey
		{
			[ProtoMember(1)] public string accessKeyId;
			[ProtoMember(2)] public string accessKeySecret;
			[ProtoMember(3)] public int keyType;
			[ProtoMember(4)] public string endpoint;
			[ProtoMember(5)] public string securityToken;
		}

		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public List<UserBucketKey> userBucketKeys = new List<UserBucketKey>();
	}

	[ProtoContract]
	public class GS2C_OSS_Get_Bucket_Res
	{
		[ProtoContract]
		public class UserBucket
		{
			[ProtoMember(1)] public int operateId;
			[ProtoMember(2)] public int type;
			[ProtoMember(3)] public string objKey;
			[ProtoMember(4)] public string bucket;
			[ProtoMember(5)] public long gold;
			[ProtoMember(6)] public string fname;
			[ProtoMember(7)] public string saveTime;
			[ProtoMember(8)] public string md5;
			[ProtoMember(9)] public long updateTime;
		}

		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public List<UserBucket> userBuckets = new List<UserBucket>();
	}

	[ProtoContract]
	public class GS2C_OSS_Put_Bucket_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public int bufIndex;
		[ProtoMember(3)] public string bucket;
		[ProtoMember(4)] public int operateId;
		[ProtoMember(5)] public string objKey;
	}

	[ProtoContract]
	public class GS2C_OSS_Del_Bucket_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public int operateId;
	}

	[ProtoContract]
	public class GS2C_OSS_Notify_End_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_Pay_Add_Order_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public string orderId;
		[ProtoMember(3)] public string goodsId;
		[ProtoMember(4)] public string extra;
	}

	[ProtoContract]
	public class GS2C_Get_Player_Pay_Info_Res
	{
		[ProtoContract]
		public class PayGood
		{
			[ProtoMember(1)] public string goodRegId;
			[ProtoMember(2)] public int buyTimes;
		}

		[ProtoMember(1)] public int errorcode;
		[ProtoMember(2)] public long totalBuyTimes;
		[ProtoMember(3)] public List<PayGood> payGoods = new List<PayGood>();
	}

	[ProtoContract]
	public class GS2C_Pay_Send_Status_Notify_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public string orderId;
		[ProtoMember(3)] public int payStatus;
		[ProtoMember(4)] public string goodRegId;
		[ProtoMember(5)] public int rechargeTimes;
		[ProtoMember(6)] public int rechargeTotalTimes;
	}

	[ProtoContract]
	public class GS2C_Redeem_Code_Exchange_Res
	{
		[ProtoContract]
		public class Exchange_Goods
		{
			[ProtoMember(1)] public int goodsId;
			[ProtoMember(2)] public int goodsNum;
		}

		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public List<Exchange_Goods> exchangeGoods = new List<Exchange_Goods>();
	}

	[ProtoContract]
	public class GS2C_Pay_GetMedal_Res
	{
		[ProtoContract]
		public class Coin
		{
			[ProtoMember(1)] public int id;
			[ProtoMember(2)] public int num;
			[ProtoMember(3)] public long payTime;
		}

		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public int state;
		[ProtoMember(3)] public long viptime;
		[ProtoMember(4)] public long adtime;
		[ProtoMember(5)] public long serTime;
		[ProtoMember(6)] public List<Coin> coins = new List<Coin>();
	}

	[ProtoContract]
	public class GS2C_Mail_List_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public int totalMailNum;
		[ProtoMember(3)] public List<Mail_Proto> mail = new List<Mail_Proto>();
	}

	[ProtoContract]
	public class GS2C_Mail_Read_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_Mail_Send_Res
	{
		[ProtoMember(1)] public int errorCode;
	}

	[ProtoContract]
	public class GS2C_Mail_Delete_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public long mailId;
	}

	[ProtoContract]
	public class GS2C_Mail_Get_Item_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public long mailId;
		[ProtoMember(3)] public List<RewardItem> items = new List<RewardItem>();
	}

	[ProtoContract]
	public class GS2C_Mail_Recv_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public Mail_Proto mail;
	}

	[ProtoContract]
	public class GS2C_Mail_Get_New_Num_Res
	{
		[ProtoMember(1)] public int errorCode;
		[ProtoMember(2)] public int newMailNum;
	}

	// ---- requests (NetSender)

	[ProtoContract]
	public class C2GS_Heartbeat_Req
	{
	}

	[ProtoContract]
	public class C2LS_Verify_Session_Req
	{
		[ProtoMember(1)] public string channelId;
		[ProtoMember(2)] public string sessionId;
		[ProtoMember(3)] public string verifyId;
		[ProtoMember(4)] public string platformName;
	}

	[ProtoContract]
	public class C2LS_Confirm_Server_Req
	{
		[ProtoMember(1)] public string activeCode;
	}

	[ProtoContract]
	public class C2GS_Enter_Game_Req
	{
		[ProtoMember(1)] public string sessionId;
		[ProtoMember(2)] public string channelId;
	}

	[ProtoContract]
	public class C2GS_OSS_Get_Bucket_Key_Req
	{
		[ProtoMember(1)] public int bufIndex;
	}

	[ProtoContract]
	public class C2GS_OSS_Get_Bucket_Req
	{
		[ProtoMember(1)] public int gameId;
	}

	[ProtoContract]
	public class C2GS_OSS_Put_Bucket_Req
	{
		[ProtoMember(1)] public string fname;
		[ProtoMember(2)] public string objKey;
		[ProtoMember(3)] public long gold;
		[ProtoMember(4)] public string saveTime;
		[ProtoMember(5)] public int type;
		[ProtoMember(6)] public int bufIndex;
	}

	[ProtoContract]
	public class C2GS_OSS_Notify_End_Req
	{
		[ProtoMember(1)] public int operateId;
		[ProtoMember(2)] public int result;
		[ProtoMember(3)] public string md5;
	}

	[ProtoContract]
	public class C2GS_Patch
	{
		[ProtoMember(1)] public int index;
		[ProtoMember(2)] public byte[] data;
	}

	// a save sent as patches against the last one the server has (MonkeyMC.DoPatchFile)
	[ProtoContract]
	public class C2GS_UpdateGameData_Req
	{
		[ProtoMember(1)] public int dataType;
		[ProtoMember(2)] public bool whole;
		[ProtoMember(3)] public int length;
		[ProtoMember(4)] public byte[] data;
		[ProtoMember(5)] public List<C2GS_Patch> changed = new List<C2GS_Patch>();
		[ProtoMember(6)] public List<C2GS_Patch> appended = new List<C2GS_Patch>();
		[ProtoMember(7)] public List<C2GS_Patch> removed = new List<C2GS_Patch>();
	}

	[ProtoContract]
	public class C2GS_Pay_GetMedal_Req
	{
	}

	[ProtoContract]
	public class C2GS_Get_Player_Pay_Info_Req
	{
	}

	[ProtoContract]
	public class C2GS_Redeem_Code_Exchange_Req
	{
		[ProtoMember(1)] public string code;
	}

	[ProtoContract]
	public class C2GS_Mail_List_Req
	{
		[ProtoMember(1)] public int start;
		[ProtoMember(2)] public int end;
	}

	[ProtoContract]
	public class C2GS_Mail_Delete_Req
	{
		[ProtoMember(1)] public long mailId;
	}

	[ProtoContract]
	public class C2GS_Mail_Get_Item_Req
	{
		[ProtoMember(1)] public long mailId;
		[ProtoMember(2)] public bool deleteAfter;
	}
}
