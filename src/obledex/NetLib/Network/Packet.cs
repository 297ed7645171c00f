// A packet of the publisher's login/game servers: its opcode and the decoded protobuf message.
namespace obledex.NetLib.Network
{
	public class Packet
	{
		public PacketOpcode m_opcode;
		public object m_object;

		public Packet(PacketOpcode opcode, object obj)
		{
			m_opcode = opcode;
			m_object = obj;
		}
	}

	// marks a NetReceiver method as the handler of the answers to one opcode, and the message type they carry
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class PacketHandlerAttribute : System.Attribute
	{
		public PacketOpcode Opcode;
		public System.Type MessageType;

		public PacketHandlerAttribute(PacketOpcode opcode, System.Type messageType)
		{
			Opcode = opcode;
			MessageType = messageType;
		}
	}

	// opcodes: an answer carries the opcode of its request; server pushes have their own
	public enum PacketOpcode : short
	{
		NETWORK_CHECK_CONNECT = 1,
		OPEN_GAME_REQ,
		CHANNEL_AND_VERSION_REQ,
		VERIFY_SESSION_REQ,
		LOGIN_CHALLENGE_REQ,
		LOGIN_PROOF_REQ,
		ALL_GAME_BULLETIN_BOARD,
		CONFORM_SERVER_REQ,
		USER_BINDING_REQ,
		USER_UNBINDING_REQ,
		C2GS_HEARTBEAT_REQ = 101,
		C2GS_LOGIN_GAME_SERVER_REQ,
		C2GS_RECONNECT_REQ,
		Check_Player_Name_Res,
		C2GS_CREATE_ROLE_REQ,
		GS2C_MANAGER_KICK_OUT,
		GS2C_MULTIPLE_LOGIN,
		C2GS_OSS_GET_BUCKET_KEY_REQ,
		C2GS_OSS_GET_BUCKET_REQ,
		C2GS_OSS_PUT_BUCKET_REQ,
		C2GS_OSS_DEL_BUCKET_REQ,
		C2GS_OSS_NOTIFY_End_REQ,
		C2GS_RECHARGE_ADD_REQ,
		C2GS_RECHARGE_UPDATE_STATE_REQ,
		PAY_ADD_ORDER_REQ,
		PAY_ND_SEND_STATUS_RES,
		PAY_GETMEDAL_REQ,
		C2GS_Get_Player_Pay_Info_Req,
		C2GS_Redeem_CODE_Exchange_REQ,
		C2GS_UpdateGameData_REQ,
		C2GS_Mail_List_Req,
		C2GS_Mail_Read_Req,
		C2GS_Mail_Send_Req,
		C2GS_Mail_Delete_Req,
		C2GS_Mail_Get_Item_Req,
		C2GS_Mail_Get_New_Num_Req,
		GS2C_Mail_Recv_Res,
	}
}
