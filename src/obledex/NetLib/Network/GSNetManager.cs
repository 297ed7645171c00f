// The link to the publisher's login server and game server (TCP). A frame is a 4-byte big-endian length,
// then a 2-byte big-endian opcode and the protobuf body. The login server is at
// ThirdPartyPlatform.LoginAdress:Port (a setting or the game-options answer; none by default): with no
// address, or no server answering, nothing connects and Send says so and fails. Received frames are
// handed to PacketManager on the frame loop (Update), where NetReceiver's handlers run.
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using sg;

namespace obledex.NetLib.Network
{
	public class GSNetManager : UnityEngine.MonoBehaviour
	{
		private const float HEARTBEAT_INTERVAL = 30f;

		private TcpClient client_;
		private NetworkStream stream_;
		private readonly Queue<KeyValuePair<PacketOpcode, byte[]>> received_ = new Queue<KeyValuePair<PacketOpcode, byte[]>>();
		private readonly object lock_ = new object();
		private bool inGame_;
		private float heartbeatWait_;
		private long lastHeartBeat_;

		public static implicit operator bool(GSNetManager m)
		{
			return m != null;
		}

		public bool Connected
		{
			get { return client_ != null && client_.Connected; }
		}

		public bool Connect(string host, int port)
		{
			Disconnect();
			if (string.IsNullOrEmpty(host) || port <= 0) {
				UnityEngine.Debug.LogWarning("GSNetManager: no server address set: not connected");
				return false;
			}
			try {
				TcpClient c = new TcpClient();
				if (!c.ConnectAsync(host, port).Wait(5000)) {
					c.Close();
					UnityEngine.Debug.LogWarning("GSNetManager: " + host + ":" + port + " did not answer: not connected");
					return false;
				}
				client_ = c;
				stream_ = c.GetStream();
				Thread th = new Thread(ReadLoop);
				th.IsBackground = true;
				th.Start(stream_);
				return true;
			} catch (System.Exception e) {
				UnityEngine.Debug.LogWarning("GSNetManager: cannot connect to " + host + ":" + port + ": " + e.Message);
				client_ = null;
				stream_ = null;
				return false;
			}
		}

		public void Disconnect()
		{
			if (client_ != null) {
				client_.Close();
			}
			client_ = null;
			stream_ = null;
		}

		public bool Send(PacketOpcode opcode, object msg)
		{
			if (!Connected) {
				UnityEngine.Debug.LogWarning("GSNetManager: no publisher server connected: " + opcode + " not sent");
				return false;
			}
			try {
				MemoryStream body = new MemoryStream();
				if (msg != null) {
					ProtoBuf.Serializer.NonGeneric.Serialize(body, msg);
				}
				int len = (int)body.Length + 2;
				byte[] frame = new byte[4 + len];
				frame[0] = (byte)(len >> 24);
				frame[1] = (byte)(len >> 16);
				frame[2] = (byte)(len >> 8);
				frame[3] = (byte)len;
				frame[4] = (byte)((int)opcode >> 8);
				frame[5] = (byte)opcode;
				body.ToArray().CopyTo(frame, 6);
				stream_.Write(frame, 0, frame.Length);
				return true;
			} catch (System.Exception e) {
				UnityEngine.Debug.LogWarning("GSNetManager: " + opcode + " not sent: " + e.Message);
				Disconnect();
				return false;
			}
		}

		// true while the game server session runs (entered the game, link up)
		public bool IsInGame()
		{
			return inGame_ && Connected;
		}

		// true once the game was entered, also while the link is down
		public bool HasSession()
		{
			return inGame_;
		}

		private void ReadLoop(object o)
		{
			NetworkStream s = (NetworkStream)o;
			try {
				byte[] head = new byte[4];
				while (true) {
					ReadFully(s, head);
					int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
					if (len < 2) {
						break;
					}
					byte[] data = new byte[len];
					ReadFully(s, data);
					PacketOpcode op = (PacketOpcode)(short)((data[0] << 8) | data[1]);
					byte[] body = new byte[len - 2];
					System.Array.Copy(data, 2, body, 0, body.Length);
					lock (lock_) {
						received_.Enqueue(new KeyValuePair<PacketOpcode, byte[]>(op, body));
					}
				}
			} catch (System.Exception) {
			}
		}

		private static void ReadFully(NetworkStream s, byte[] buf)
		{
			int off = 0;
			while (off < buf.Length) {
				int n = s.Read(buf, off, buf.Length - off);
				if (n <= 0) {
					throw new IOException("closed");
				}
				off += n;
			}
		}

		private void Update()
		{
			while (true) {
				KeyValuePair<PacketOpcode, byte[]> p;
				lock (lock_) {
					if (received_.Count == 0) {
						break;
					}
					p = received_.Dequeue();
				}
				try {
					Singleton<PacketManager>.Instance.Dispatch(p.Key, p.Value);
				} catch (System.Exception e) {
					UnityEngine.Debug.LogWarning("GSNetManager: handler of " + p.Key + " failed: " + e.Message);
				}
			}
			if (IsInGame()) {
				heartbeatWait_ += UnityEngine.Time.deltaTime;
				if (heartbeatWait_ >= HEARTBEAT_INTERVAL) {
					heartbeatWait_ = 0f;
					Send(PacketOpcode.C2GS_HEARTBEAT_REQ, new C2GS_Heartbeat_Req());
				}
			}
		}

		// ---- login: login server (channel and version, session, bulletins, server choice), then game server

		public bool ConnectLoginServer()
		{
			inGame_ = false;
			if (!Connect(ThirdPartyPlatform.LoginAdress, ThirdPartyPlatform.Port)) {
				return false;
			}
			return Send(PacketOpcode.CHANNEL_AND_VERSION_REQ, null);
		}

		public void ReceiveCheckChannelAndVersion(Packet pak)
		{
			LS2C_Channel_And_Version_Res res = (LS2C_Channel_And_Version_Res)pak.m_object;
			if (res.errorCode != 10000) {
				ThirdPartyPlatform.isCYAllowLogin = false;
				return;
			}
			C2LS_Verify_Session_Req req = new C2LS_Verify_Session_Req();
			req.channelId = ThirdPartyPlatform.ChannelId;
			req.sessionId = ThirdPartyPlatform.SessionId;
			req.verifyId = ThirdPartyPlatform.verifyId;
			req.platformName = ThirdPartyPlatform.PlatformName;
			Send(PacketOpcode.VERIFY_SESSION_REQ, req);
		}

		public void ReceiveTh3PlatformVerifySession(Packet pak)
		{
			Send(PacketOpcode.ALL_GAME_BULLETIN_BOARD, null);
		}

		public void ReceiveLoginChallenge(Packet pak)
		{
			if (((LS2C_Login_Challenge_Res)pak.m_object).errorCode == 10000) {
				Send(PacketOpcode.LOGIN_PROOF_REQ, null);
			}
		}

		public void ReceiveLoginProof(Packet pak)
		{
			if (((LS2C_Login_Proof_Res)pak.m_object).errorCode == 10000) {
				Send(PacketOpcode.ALL_GAME_BULLETIN_BOARD, null);
			}
		}

		public void RequestEnterLoginServer(string activeCode)
		{
			C2LS_Confirm_Server_Req req = new C2LS_Confirm_Server_Req();
			req.activeCode = activeCode;
			Send(PacketOpcode.CONFORM_SERVER_REQ, req);
		}

		public void ReceiveLoginConfirmGameServer(Packet pak)
		{
			LS2C_Confirm_Server_Res res = (LS2C_Confirm_Server_Res)pak.m_object;
			if (res.errorCode != 10000) {
				ThirdPartyPlatform.IsInputActivtionCode = false;
				return;
			}
			ThirdPartyPlatform.needActivtionCode = false;
			if (Connect(res.host, res.port)) {
				C2GS_Enter_Game_Req req = new C2GS_Enter_Game_Req();
				req.sessionId = ThirdPartyPlatform.SessionId;
				req.channelId = ThirdPartyPlatform.ChannelId;
				Send(PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ, req);
			}
		}

		// the original switched the link to encrypted frames here; this link stays plain: the session starts (heartbeats)
		public void StartCrypt()
		{
			inGame_ = true;
			heartbeatWait_ = 0f;
		}

		public void ReceiveHeartBeat()
		{
			lastHeartBeat_ = System.DateTime.Now.Ticks / 10000;
		}
	}
}
