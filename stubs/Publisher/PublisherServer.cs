// Stand-in for the Chinese publisher's login server and game server (TCP, protobuf messages), which the game
// reaches through obledex.NetLib.Network.GSNetManager (login steps) and net.NetSender (requests), answered to
// NetReceiver's [PacketHandler]s. One listener on loopback (a free port) serves both: the login server's
// "confirm server" answer names this same address as the game server.
// Start() points the game at it: GAME_PUBLISHER_LOGIN=host:port (read by ThirdPartyPlatform when first used:
// start the server before that).
// Wire: a frame is a 4-byte big-endian length (of what follows), a 2-byte big-endian opcode and the protobuf
// body; an answer carries the opcode of its request (codes as obledex.NetLib.Network.PacketOpcode). The bodies
// are written and read here by hand (protobuf varint and length-delimited fields, field numbers as sg/Messages.cs).
// Answers (errorCode 10000 = OK), from the request and the server's own state (in memory):
//   3 channel and version    OK
//   4 verify session         OK: the session id (empty without an SDK) names the player
//   7 bulletin board         OK, the server's bulletins (none)
//   8 confirm server         OK, host and port of the game server (this listener); activation codes are not asked
//   101 heartbeat            OK, now in milliseconds
//   102 login game server    OK, isFirst, the player's role (made on the first login, with a welcome mail that has
//                            an attachment); then each mail not yet pushed is pushed as 127 (new mail)
//   105 create role          OK, the player's role
//   108 OSS bucket key, 109 bucket list, 110 put, 111 delete, 112 notify   10002 (no cloud save here; the key
//                            answer carries two empty keys, as its handler reads two before the code)
//   115 pay order, 117 medal 10002 (nothing is ever paid); 118 pay info  OK, no purchases
//   119 redeem code          a code of the server's list: its goods, once per player; used again 30031; others 10002
//   120 game data update     the save kept per player and data type (whole, or patched over the kept one); OK,
//                            or 10002 for patches with nothing kept
//   121 mail list (start, end)  OK, the mailbox count and the mails in [start, end)
//   122 read mail            OK (marked read); 124 delete mail  OK and the id, 10002 for an unknown mail
//   125 take mail items      OK, the id and the items (the mail keeps no items after; deleted if asked), else 10002
//   126 new mail count       OK, the unread mails
//   any other opcode         no answer
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace stubs
{
	public class PublisherServer
	{
		public const int OK = 10000;
		public const int FAILED = 10002;
		public const int CODE_USED = 30031;
		// the redeem codes the server knows: code -> goods (id, count): 100 medals, 101 coins
		public static readonly Dictionary<string, int[]> REDEEM_CODES = new Dictionary<string, int[]> {
			{ "SOCCER2026", new int[] { 101, 5000 } },
		};
		// the welcome mail's attachment (id, count)
		public static readonly int[] WELCOME_ITEMS = { 101, 1000 };

		private readonly TcpListener listener_;
		private readonly Thread thread_;
		private int port_;
		private long nextRoleId_ = 1000001;
		private long nextMailId_ = 1;
		private readonly object lock_ = new object();
		private readonly Dictionary<string, Player> players_ = new Dictionary<string, Player>();

		private class MailBox
		{
			public long id_;
			public string title_;
			public string text_;
			public string time_;
			public bool read_;
			public bool pushed_;
			public List<int[]> items_ = new List<int[]>();
		}

		private class Player
		{
			public long roleId_;
			public string name_;
			public List<MailBox> mails_ = new List<MailBox>();
			public HashSet<string> usedCodes_ = new HashSet<string>();
			public Dictionary<int, byte[]> saves_ = new Dictionary<int, byte[]>();
		}

		private PublisherServer()
		{
			listener_ = new TcpListener(IPAddress.Loopback, 0);
			thread_ = new Thread(Accept) { IsBackground = true, Name = "PublisherServer" };
		}

		public static PublisherServer Start()
		{
			PublisherServer server = new PublisherServer();
			server.listener_.Start();
			server.port_ = ((IPEndPoint)server.listener_.LocalEndpoint).Port;
			server.thread_.Start();
			Environment.SetEnvironmentVariable("GAME_PUBLISHER_LOGIN", server.GetAddress());
			return server;
		}

		public string GetAddress()
		{
			return IPAddress.Loopback + ":" + port_;
		}

		private void Accept()
		{
			while (true) {
				TcpClient c = listener_.AcceptTcpClient();
				new Thread(Serve) { IsBackground = true }.Start(c);
			}
		}

		// one connection: the login steps or a game server session (the player it logged in as)
		private void Serve(object o)
		{
			using (TcpClient c = (TcpClient)o) {
				NetworkStream s = c.GetStream();
				string session = null;
				try {
					byte[] head = new byte[4];
					while (true) {
						ReadFully(s, head);
						int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
						if (len < 2) {
							return;
						}
						byte[] data = new byte[len];
						ReadFully(s, data);
						int op = (short)((data[0] << 8) | data[1]);
						Dictionary<int, List<object>> req = Decode(data, 2, len);
						lock (lock_) {
							Answer(s, op, req, ref session);
						}
					}
				} catch (Exception) {
				}
			}
		}

		private void Answer(NetworkStream s, int op, Dictionary<int, List<object>> req, ref string session)
		{
			Player p = session != null ? players_[session] : null;
			switch (op) {
			case 3:		// channel and version
			case 7:		// bulletin board: no bulletins
				Send(s, op, new Msg().Int(1, OK));
				break;
			case 4:		// verify session
				Send(s, op, new Msg().Int(1, OK));
				break;
			case 8:		// confirm server: this listener is the game server
				Send(s, op, new Msg().Int(1, OK).Str(2, IPAddress.Loopback.ToString()).Int(3, port_));
				break;
			case 101:
				Send(s, op, new Msg().Int(1, OK).Int(2, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
				break;
			case 102:	// login game server: the session's player, made on the first login
			case 105: {
				session = Text(req, 1) + "/" + Text(req, 2);
				bool first = !players_.ContainsKey(session);
				if (first) {
					players_[session] = p = new Player { roleId_ = nextRoleId_++ };
					p.name_ = "player" + p.roleId_;
					MailBox m = new MailBox { id_ = nextMailId_++, title_ = "欢迎", text_ = "欢迎来到俱乐部！请收下礼物。", time_ = DateTime.Now.ToString("yyyy-MM-dd HH:mm") };
					m.items_.Add(WELCOME_ITEMS);
					p.mails_.Add(m);
				}
				p = players_[session];
				Msg role = new Msg().Int(1, p.roleId_).Str(2, p.name_).Int(3, 1).Int(4, 0).Str(5, "1").Int(6, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
				Send(s, op, op == 102 ? new Msg().Int(1, OK).Int(2, first ? 1 : 0).Sub(3, role) : new Msg().Int(1, OK).Sub(2, role));
				if (op == 102) {
					foreach (MailBox m in p.mails_) {
						if (!m.pushed_) {
							m.pushed_ = true;
							Send(s, 127, new Msg().Int(1, OK).Sub(2, MailMsg(m)));
						}
					}
				}
				break;
			}
			case 108:	// no cloud save: two empty keys, refused
				Send(s, op, new Msg().Int(1, FAILED).Sub(2, new Msg()).Sub(2, new Msg()));
				break;
			case 109: case 110: case 111: case 112: case 115: case 117:
				Send(s, op, new Msg().Int(1, FAILED));
				break;
			case 118:	// no purchases
				Send(s, op, new Msg().Int(1, p != null ? OK : FAILED).Int(2, 0));
				break;
			case 119: {	// redeem code
				string code = Text(req, 1);
				int[] goods;
				if (p == null || code == null || !REDEEM_CODES.TryGetValue(code, out goods)) {
					Send(s, op, new Msg().Int(1, FAILED));
				} else if (!p.usedCodes_.Add(code)) {
					Send(s, op, new Msg().Int(1, CODE_USED));
				} else {
					Send(s, op, new Msg().Int(1, OK).Sub(2, new Msg().Int(1, goods[0]).Int(2, goods[1])));
				}
				break;
			}
			case 120:	// the save (dataType 1 system, 2 game), whole or patched over the kept one
				Send(s, op, new Msg().Int(1, p != null && KeepSave(p, req) ? OK : FAILED));
				break;
			case 121: {	// mail list [start, end)
				if (p == null) {
					Send(s, op, new Msg().Int(1, FAILED));
					break;
				}
				Msg r = new Msg().Int(1, OK).Int(2, p.mails_.Count);
				int end = Math.Min((int)Number(req, 2), p.mails_.Count);
				for (int i = Math.Max(0, (int)Number(req, 1)); i < end; i++) {
					r.Sub(3, MailMsg(p.mails_[i]));
				}
				Send(s, op, r);
				break;
			}
			case 122:
			case 124:
			case 125: {
				MailBox m = p == null ? null : p.mails_.Find(x => x.id_ == Number(req, 1));
				if (m == null || op == 125 && m.items_.Count == 0) {
					Send(s, op, new Msg().Int(1, FAILED));
					break;
				}
				m.read_ = true;
				Msg r = new Msg().Int(1, OK);
				if (op != 122) {
					r.Int(2, m.id_);
				}
				if (op == 125) {
					foreach (int[] it in m.items_) {
						r.Sub(3, new Msg().Int(1, it[0]).Int(2, it[1]));
					}
					m.items_.Clear();
				}
				if (op == 124 || op == 125 && Number(req, 2) != 0) {
					p.mails_.Remove(m);
				}
				Send(s, op, r);
				break;
			}
			case 126:
				Send(s, op, p == null ? new Msg().Int(1, FAILED) : new Msg().Int(1, OK).Int(2, p.mails_.FindAll(x => !x.read_).Count));
				break;
			}
		}

		private static bool KeepSave(Player p, Dictionary<int, List<object>> req)
		{
			int type = (int)Number(req, 1);
			byte[] data = req.ContainsKey(4) ? (byte[])req[4][0] : null;
			if (Number(req, 2) != 0) {
				p.saves_[type] = data ?? new byte[0];
				return true;
			}
			byte[] old;
			if (!p.saves_.TryGetValue(type, out old)) {
				return false;
			}
			byte[] now = new byte[Number(req, 3)];
			Array.Copy(old, now, Math.Min(old.Length, now.Length));
			foreach (int f in new int[] { 5, 6 }) {
				if (req.ContainsKey(f)) {
					foreach (object patch in req[f]) {
						Dictionary<int, List<object>> pm = Decode((byte[])patch, 0, ((byte[])patch).Length);
						byte[] d = pm.ContainsKey(2) ? (byte[])pm[2][0] : new byte[0];
						Array.Copy(d, 0, now, Number(pm, 1), Math.Min(d.Length, now.Length - (int)Number(pm, 1)));
					}
				}
			}
			p.saves_[type] = now;
			return true;
		}

		private static Msg MailMsg(MailBox m)
		{
			Msg r = new Msg().Int(1, m.id_).Int(2, 1).Str(3, m.title_).Str(4, "").Str(5, m.text_).Str(6, m.time_)
				.Int(7, m.items_.Count > 0 ? 1 : 0).Int(8, m.read_ ? 1 : 0);
			foreach (int[] it in m.items_) {
				r.Sub(9, new Msg().Int(1, it[0]).Int(2, it[1]));
			}
			return r;
		}

		private static void Send(NetworkStream s, int op, Msg body)
		{
			byte[] b = body.ToArray();
			int len = b.Length + 2;
			byte[] frame = new byte[4 + len];
			frame[0] = (byte)(len >> 24);
			frame[1] = (byte)(len >> 16);
			frame[2] = (byte)(len >> 8);
			frame[3] = (byte)len;
			frame[4] = (byte)(op >> 8);
			frame[5] = (byte)op;
			b.CopyTo(frame, 6);
			s.Write(frame, 0, frame.Length);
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

		// ---- protobuf, by hand: varint fields (wire type 0) as long, length-delimited ones (2) as byte[]

		private class Msg
		{
			private readonly MemoryStream ms_ = new MemoryStream();

			private void Varint(ulong v)
			{
				while (v >= 0x80) {
					ms_.WriteByte((byte)(v | 0x80));
					v >>= 7;
				}
				ms_.WriteByte((byte)v);
			}

			public Msg Int(int field, long v)
			{
				Varint((ulong)(field << 3));
				Varint((ulong)v);
				return this;
			}

			public Msg Bytes(int field, byte[] b)
			{
				Varint((ulong)(field << 3 | 2));
				Varint((ulong)b.Length);
				ms_.Write(b, 0, b.Length);
				return this;
			}

			public Msg Str(int field, string v)
			{
				return Bytes(field, Encoding.UTF8.GetBytes(v));
			}

			public Msg Sub(int field, Msg m)
			{
				return Bytes(field, m.ToArray());
			}

			public byte[] ToArray()
			{
				return ms_.ToArray();
			}
		}

		private static Dictionary<int, List<object>> Decode(byte[] b, int pos, int end)
		{
			Dictionary<int, List<object>> r = new Dictionary<int, List<object>>();
			while (pos < end) {
				ulong key = ReadVarint(b, ref pos);
				int field = (int)(key >> 3);
				object v;
				switch ((int)key & 7) {
				case 0:
					v = (long)ReadVarint(b, ref pos);
					break;
				case 2:
					int n = (int)ReadVarint(b, ref pos);
					byte[] d = new byte[n];
					Array.Copy(b, pos, d, 0, n);
					pos += n;
					v = d;
					break;
				case 1:
					v = BitConverter.ToInt64(b, pos);
					pos += 8;
					break;
				case 5:
					v = (long)BitConverter.ToInt32(b, pos);
					pos += 4;
					break;
				default:
					return r;
				}
				if (!r.ContainsKey(field)) {
					r[field] = new List<object>();
				}
				r[field].Add(v);
			}
			return r;
		}

		private static ulong ReadVarint(byte[] b, ref int pos)
		{
			ulong v = 0;
			for (int shift = 0; ; shift += 7) {
				byte x = b[pos++];
				v |= (ulong)(x & 0x7f) << shift;
				if (x < 0x80) {
					return v;
				}
			}
		}

		private static long Number(Dictionary<int, List<object>> m, int field)
		{
			return m.ContainsKey(field) && m[field][0] is long ? (long)m[field][0] : 0;
		}

		private static string Text(Dictionary<int, List<object>> m, int field)
		{
			return m.ContainsKey(field) && m[field][0] is byte[] ? Encoding.UTF8.GetString((byte[])m[field][0]) : null;
		}
	}
}
