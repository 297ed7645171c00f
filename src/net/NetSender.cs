// Builds the requests to the publisher's game server and sends them over the link (GSNetManager).
// With no game server session (none is reachable here unless one is set up) a request is not sent: it
// says so in the log and the waiting state it would end is ended as refused. Requests made while an
// entered session's link is down are kept and sent again after the reconnect.
// NetSender lives in `net` (callers write net.NetSender); the alias below lets the files that name it
// without importing `net` (NetReceiver, CYReceiver, BootForm, SubForm, MonkeyData) find it too.
global using NetSender = net.NetSender;

using System.Collections.Generic;
using Assets.MonkeyScript;
using obledex.NetLib.Network;
using sg;

namespace net
{
	public class NetSender : Singleton<NetSender>
	{
		private bool Send(PacketOpcode opcode, object msg)
		{
			GSNetManager link = Singleton<Globals>.Instance.MGSNetManager;
			if (link.IsInGame()) {
				if (link.Send(opcode, msg)) {
					return true;
				}
			} else {
				UnityEngine.Debug.LogWarning("NetSender: no publisher game server session: " + opcode + " not sent");
			}
			if (link.HasSession()) {
				Singleton<PacketManager>.Instance.CacheRequest(opcode, msg);
			}
			return false;
		}

		public void RequestOssKey(int bufIndex)
		{
			C2GS_OSS_Get_Bucket_Key_Req req = new C2GS_OSS_Get_Bucket_Key_Req();
			req.bufIndex = bufIndex;
			OssManager.GetKeyIng = Send(PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ, req);
		}

		public void RequestGetScordList()
		{
			C2GS_OSS_Get_Bucket_Req req = new C2GS_OSS_Get_Bucket_Req();
			req.gameId = GameDefines.GAME_ID;
			Send(PacketOpcode.C2GS_OSS_GET_BUCKET_REQ, req);
		}

		public void RequestSaveScord(string fileName, string saveName, long gold, string gameDate, int type, int bufIndex)
		{
			C2GS_OSS_Put_Bucket_Req req = new C2GS_OSS_Put_Bucket_Req();
			req.fname = fileName;
			req.objKey = saveName;
			req.gold = gold;
			req.saveTime = gameDate;
			req.type = type;
			req.bufIndex = bufIndex;
			Send(PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ, req);
		}

		public void RequestCheckSaveResult(int operateId, int result, string md5)
		{
			C2GS_OSS_Notify_End_Req req = new C2GS_OSS_Notify_End_Req();
			req.operateId = operateId;
			req.result = result;
			req.md5 = md5;
			Send(PacketOpcode.C2GS_OSS_NOTIFY_End_REQ, req);
		}

		private static List<C2GS_Patch> ToPatches(List<MonkeyMC.PatchNode> nodes)
		{
			List<C2GS_Patch> l = new List<C2GS_Patch>();
			foreach (MonkeyMC.PatchNode n in nodes) {
				C2GS_Patch p = new C2GS_Patch();
				p.index = n.index;
				p.data = n.data ?? new byte[n.length];
				l.Add(p);
			}
			return l;
		}

		// a save as patches against the last one sent (dataType 1 system, 2 game); whole sends data itself
		public void SendGameData(int dataType, bool whole, byte[] data, int length, List<MonkeyMC.PatchNode> changed, List<MonkeyMC.PatchNode> appended, List<MonkeyMC.PatchNode> removed)
		{
			C2GS_UpdateGameData_Req req = new C2GS_UpdateGameData_Req();
			req.dataType = dataType;
			req.whole = whole;
			req.length = length;
			req.data = whole ? data : null;
			req.changed = ToPatches(changed);
			req.appended = ToPatches(appended);
			req.removed = ToPatches(removed);
			MonkeyMC.B_GameUpdateWaiting = Send(PacketOpcode.C2GS_UpdateGameData_REQ, req);
		}

		public void RequestGetPlayMedal()
		{
			Send(PacketOpcode.PAY_GETMEDAL_REQ, new C2GS_Pay_GetMedal_Req());
		}

		public void Get_Player_Pay_Info_Req()
		{
			Send(PacketOpcode.C2GS_Get_Player_Pay_Info_Req, new C2GS_Get_Player_Pay_Info_Req());
		}

		public void SendDuihuanma(string code)
		{
			C2GS_Redeem_Code_Exchange_Req req = new C2GS_Redeem_Code_Exchange_Req();
			req.code = code;
			if (!Send(PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ, req)) {
				MonkeyGameLog.DuihuanmaGet = 5;
			}
		}

		public void GetMailList(int start, int end)
		{
			C2GS_Mail_List_Req req = new C2GS_Mail_List_Req();
			req.start = start;
			req.end = end;
			Send(PacketOpcode.C2GS_Mail_List_Req, req);
		}

		public void DeleteMail(long mailId)
		{
			C2GS_Mail_Delete_Req req = new C2GS_Mail_Delete_Req();
			req.mailId = mailId;
			Send(PacketOpcode.C2GS_Mail_Delete_Req, req);
		}

		public void GetMailItem(long mailId, bool deleteAfter)
		{
			C2GS_Mail_Get_Item_Req req = new C2GS_Mail_Get_Item_Req();
			req.mailId = mailId;
			req.deleteAfter = deleteAfter;
			if (!Send(PacketOpcode.C2GS_Mail_Get_Item_Req, req)) {
				MailManager.MailsDataGet = 2;
			}
		}
	}
}
