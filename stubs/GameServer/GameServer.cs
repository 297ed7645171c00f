// Stand-in for the game company's CGI server (api.game-server.example), which the game reaches over HTTP:
// the boot's version check, user id issue, access counter and self-site (main.AppData Cgi*, BootForm), the score
// registration (SubForm), and the service hub's CGIs under host_ (bririlin.unity.system.BririlinBase and its users:
// time, version, migration, language packs, lineup, payment record, purchase registration).
// It runs on loopback on a free port, answers each request from the request and its own state (kept in memory),
// and 404 for any other path. Start() also points the game at it: GAME_SERVER=host:port (bririlin.unity.io.Http
// connects there whatever host a URL names) and GAME_SERVER_HOST=its base URL (GameDefines.PHP_Server_Name, read
// when GameDefines is first used: start the server before that).
// The publisher's TCP login/game servers (NetReceiver/NetSender) are not here.
// Settings: GAME_SERVER_STATE, a folder: the migrations are kept in its file "migrations" too, so that a later
// run (another device) started with the same folder finds them (unset: in memory only). GAME_SERVER_DOWN, route
// names split by commas (e.g. "migration_start.cgi", "*" for all): those requests get no reply (the connection
// is dropped), as when the server cannot be reached.
//
// Routes (path; the query is the game's; answers are UTF-8 text unless said):
//   /version.php, /version_android_en.php   "OK\n<latest version>\n"
//   .../cgi/make_userid.php                  a new user id (a long), unique for every call
//   .../cgi/counter.php  (type=)             "<count of this type>\n<now, seconds>\nY|M|D|h|m|s\ndow|dom|week\n"
//                                            in the request's timezone= (M from 0 as java Calendar; dow 1 = Sunday)
//   .../cgi/SelfSite.php                     "" (no self-site items; the game reads id~flag~url items split by @)
//   .../cgi/regist_item_buynum.php (values=id|num,...), regist_coin_usenum.php (values=n,...),
//   .../cgi/regist_score.php (m=, s=, r=)    kept per user; the number of values taken
//   .../cgi/time.cgi                         now, milliseconds since 1970
//   .../cgi/version.cgi                      <latest version>
//   .../cgi/migration_start.cgi (post: data) a fresh code; the data is kept under it (state 0)
//   .../cgi/migration_read.cgi?code=         the data while its state is 0, else 404
//   .../cgi/migration_complete.cgi?code=     state 0 -> 1 (received), else 404
//   .../cgi/migration_cancel.cgi?code=       state 0 -> -1 (cancelled); the state after (-1 for an unknown code)
//   .../cgi/migration_state.cgi?code=        the state (-1 for an unknown code)
//   .../cgi/langpack_check.cgi?file=&lver=&hash=   "1" when this file, version and hash are not held, else "0"
//   .../cgi/langpack_set.cgi?file=&lver=&hash= (post: text)   keeps it; "1"
//   .../cgi/langpack_web.cgi?org=&cpy=      the held texts of the two files (404 when neither is held)
//   .../cgi/lineup.cgi                       "" (no apps to promote)
//   .../cgi/payment_record.cgi, regist_purchase.cgi (post: lines)   kept per user; the number of lines taken
//   .../cgi/friend/*.php (&fid= the asker's friend id, &target= another's): the friend server (friend.FriendData):
//     "OK\n" + lines, or "NG|<code>\n" (2 bad name, 3 friends full, 4 not found, 5 already); a club line is
//     "id|name|state|nbRank|time" (state: 0 friend, 1 applying to the asker, 2 the asker applied, -1 none).
//     regist_friend (name=, minute=) "OK\nid\nname" (a new numeric id when fid= is not known); friend_get: the
//     asker's links; friend_apply / _approve / _refuse: links change (apply: both friends when the target had applied
//     to the asker); friend_random, friend_randomTeamData: up to 5 clubs not the asker nor its friends (the latter:
//     with a team uploaded); regist_teamData / regist_createData (post: binary) kept; friend_getTeamData /
//     _getCreateData: the target's binary (404 none); regist_match (fid1 r1 u1 fid2 r2 u2; r 0 won, 1 not; u 1: that
//     club's record counts it) wins/losses; friend_getMatchData "wins|losses" of the target; regist_nbDlError "OK".
//     Kept in GAME_SERVER_STATE's file "friends" too.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace stubs
{
	public class GameServer
	{
		// the game's own version (main.AppData.APPLI_VERSION = GameDefines.GameShowVersion, Main.cs:237): no forced update
		public const int APPLI_VERSION = 100;

		private readonly TcpListener listener_;
		private readonly Thread thread_;
		private readonly int latestVersion_;
		private int port_;

		// state
		private long nextUserId_;
		private readonly Dictionary<string, int> counts_ = new Dictionary<string, int>();
		private readonly Dictionary<string, string> userValues_ = new Dictionary<string, string>();
		private readonly Dictionary<string, List<string>> userLines_ = new Dictionary<string, List<string>>();
		private readonly Dictionary<string, Migration> migrations_ = new Dictionary<string, Migration>();
		private readonly Dictionary<string, string[]> langPacks_ = new Dictionary<string, string[]>();	// file -> { lver|hash, text }
		private readonly string stateFile_;		// GAME_SERVER_STATE/migrations, or null
		private readonly string[] down_;		// GAME_SERVER_DOWN: the routes not answered

		private class Migration
		{
			public byte[] data_;
			public int state_;
		}

		private GameServer(int latestVersion)
		{
			latestVersion_ = latestVersion;
			// ids of this server start above those of any earlier one
			nextUserId_ = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			listener_ = new TcpListener(IPAddress.Loopback, 0);
			thread_ = new Thread(Accept) { IsBackground = true, Name = "GameServer" };
			string state = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
			if (!string.IsNullOrEmpty(state)) {
				stateFile_ = Path.Combine(state, "migrations");
				if (File.Exists(stateFile_)) {
					foreach (string line in File.ReadAllLines(stateFile_)) {
						string[] f = line.Split(' ');
						if (f.Length == 3) {
							migrations_[f[0]] = new Migration { state_ = int.Parse(f[1]), data_ = f[2].Length == 0 ? null : Convert.FromBase64String(f[2]) };
						}
					}
				}
			}
			down_ = (Environment.GetEnvironmentVariable("GAME_SERVER_DOWN") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		}

		// the migrations to the state file: a line each, "code state base64(data)"
		private void SaveMigrations()
		{
			if (stateFile_ == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, Migration> m in migrations_) {
				sb.Append(m.Key).Append(' ').Append(m.Value.state_).Append(' ').Append(m.Value.data_ == null ? "" : Convert.ToBase64String(m.Value.data_)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(stateFile_));
			File.WriteAllText(stateFile_, sb.ToString());
		}

		public static GameServer Start()
		{
			GameServer server = new GameServer(APPLI_VERSION);
			server.listener_.Start();
			server.port_ = ((IPEndPoint)server.listener_.LocalEndpoint).Port;
			server.thread_.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER", server.GetAddress());
			Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "http://" + server.GetAddress() + "/");
			return server;
		}

		// host:port, the value of the setting GAME_SERVER
		public string GetAddress()
		{
			return IPAddress.Loopback + ":" + port_;
		}

		// ---- HTTP (one request a connection)

		private void Accept()
		{
			while (true) {
				TcpClient client;
				try {
					client = listener_.AcceptTcpClient();
				} catch (SocketException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
				ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
			}
		}

		private void Serve(TcpClient client)
		{
			using (client) {
				try {
					client.ReceiveTimeout = 20000;
					NetworkStream stream = client.GetStream();
					string[] request = ReadLine(stream).Split(' ');
					int length = 0;
					bool chunked = false;
					string line;
					while ((line = ReadLine(stream)).Length > 0) {
						int colon = line.IndexOf(':');
						if (colon < 0) {
							continue;
						}
						string name = line.Substring(0, colon).Trim().ToLowerInvariant();
						string value = line.Substring(colon + 1).Trim();
						if (name == "content-length") {
							length = int.Parse(value);
						} else if (name == "transfer-encoding" && value.ToLowerInvariant().Contains("chunked")) {
							chunked = true;
						}
					}
					byte[] body = new byte[length];
					for (int read = 0; read < length; ) {
						int n = stream.Read(body, read, length - read);
						if (n <= 0) {
							throw new IOException("request body cut short");
						}
						read += n;
					}
					int status;
					string type = "text/plain; charset=utf-8";
					byte[] answer;
					if (request.Length < 3 || chunked) {
						status = 400;
						answer = new byte[0];
					} else {
						string target = request[1];
						if (target.StartsWith("http")) {
							target = new Uri(target).PathAndQuery;
						}
						int q = target.IndexOf('?');
						string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
						NameValueCollection query = System.Web.HttpUtility.ParseQueryString(q < 0 ? "" : target.Substring(q + 1));
						answer = Answer(path, query, body, out status, ref type);
					}
					StringBuilder head = new StringBuilder();
					head.Append("HTTP/1.1 ").Append(status).Append(status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request").Append("\r\n");
					head.Append("Content-Type: ").Append(type).Append("\r\n");
					head.Append("Content-Length: ").Append(answer.Length).Append("\r\n");
					head.Append("Connection: close\r\n\r\n");
					byte[] h = Encoding.ASCII.GetBytes(head.ToString());
					stream.Write(h, 0, h.Length);
					stream.Write(answer, 0, answer.Length);
					stream.Flush();
				} catch (Exception) {
					// the client went away or sent something that is not HTTP: drop the connection
				}
			}
		}

		private static string ReadLine(Stream stream)
		{
			StringBuilder sb = new StringBuilder();
			int c;
			while ((c = stream.ReadByte()) >= 0 && c != '\n') {
				if (c != '\r') {
					sb.Append((char)c);
				}
			}
			if (c < 0 && sb.Length == 0) {
				throw new IOException("connection closed");
			}
			return sb.ToString();
		}

		// ---- the routes

		private byte[] Answer(string path, NameValueCollection query, byte[] body, out int status, ref string type)
		{
			status = 200;
			string route;
			if (path == "/version.php" || path == "/version_android_en.php") {
				route = path.Substring(1);
			} else {
				int cgi = path.LastIndexOf("/cgi/");
				route = cgi < 0 ? "" : path.Substring(cgi + 5);
			}
			if (Array.IndexOf(down_, route) >= 0 || Array.IndexOf(down_, "*") >= 0) {
				throw new IOException("GAME_SERVER_DOWN: " + route);	// Serve drops the connection: no reply
			}
			string user = query["userid"] ?? "";
			string text;
			if (route.StartsWith("friend/")) {
				lock (this) {
					byte[] reply = Friend(route.Substring(7), query, body, ref type);
					if (reply == null) {
						status = 404;
						return new byte[0];
					}
					Count(route);
					return reply;
				}
			}
			lock (this) {
				switch (route) {
				case "version.php":
				case "version_android_en.php":
					text = "OK\n" + latestVersion_ + "\n";
					break;
				case "make_userid.php":
					text = (nextUserId_++).ToString();
					break;
				case "counter.php":
					text = Count(route + ":" + (query["type"] ?? "")) + "\n" + Clock(query["timezone"]);
					break;
				case "SelfSite.php":
				case "lineup.cgi":
					text = "";
					break;
				case "regist_item_buynum.php":
				case "regist_coin_usenum.php":
					text = Keep(route, user, query["values"] ?? "", ',');
					break;
				case "regist_score.php":
					text = Keep(route + ":" + query["m"], user, (query["s"] ?? "") + "|" + (query["r"] ?? ""), '\n');
					break;
				case "payment_record.cgi":
				case "regist_purchase.cgi":
					text = KeepLines(route, user, body);
					break;
				case "time.cgi":
					text = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
					break;
				case "version.cgi":
					text = latestVersion_.ToString();
					break;
				case "migration_start.cgi":
					if (body.Length == 0) {
						status = 400;
						return new byte[0];
					}
					string code = NewCode();
					migrations_[code] = new Migration { data_ = body, state_ = 0 };
					SaveMigrations();
					text = code;
					break;
				case "migration_read.cgi":
				case "migration_complete.cgi":
					Migration m = Find(query["code"]);
					if (m == null || m.state_ != 0) {
						status = 404;
						return new byte[0];
					}
					if (route == "migration_read.cgi") {
						Count(route);
						type = "application/octet-stream";
						return m.data_;
					}
					m.state_ = 1;
					m.data_ = null;
					SaveMigrations();
					text = "1";
					break;
				case "migration_cancel.cgi":
				case "migration_state.cgi":
					Migration c = Find(query["code"]);
					if (c != null && c.state_ == 0 && route == "migration_cancel.cgi") {
						c.state_ = -1;
						c.data_ = null;
						SaveMigrations();
					}
					text = (c == null ? -1 : c.state_).ToString();
					break;
				case "langpack_check.cgi":
					string[] held;
					langPacks_.TryGetValue(query["file"] ?? "", out held);
					text = held != null && held[0] == query["lver"] + "|" + query["hash"] ? "0" : "1";
					break;
				case "langpack_set.cgi":
					langPacks_[query["file"] ?? ""] = new string[] { query["lver"] + "|" + query["hash"], Encoding.UTF8.GetString(body) };
					text = "1";
					break;
				case "langpack_web.cgi":
					StringBuilder sb = new StringBuilder();
					foreach (string file in new string[] { query["org"], query["cpy"] }) {
						string[] pack;
						if (file != null && langPacks_.TryGetValue(file, out pack)) {
							sb.Append(file).Append('\n').Append(pack[1]).Append('\n');
						}
					}
					if (sb.Length == 0) {
						status = 404;
						return new byte[0];
					}
					text = sb.ToString();
					break;
				default:
					status = 404;
					return new byte[0];
				}
				Count(route);
			}
			return Encoding.UTF8.GetBytes(text);
		}

		// ---- the friend server (friend/*.php): clubs by friend id, their links, uploaded team/created-player data

		private class FriendUser
		{
			public string id_, user_, name_;
			public int minute_, wins_, losses_;
			public long time_;
			public Dictionary<string, int> links_ = new Dictionary<string, int>();	// other id -> 0 friend, 1 applying to me, 2 I applied
			public byte[] team_, create_;
		}

		private readonly Dictionary<string, FriendUser> friends_ = new Dictionary<string, FriendUser>();
		private bool friendsLoaded_;
		private const int FRIEND_MAX = 10;	// friend.FriendData.FRIEND_MAX

		// the reply: "OK\n" and lines, "NG|<code>\n" (friend.FriendData.ERROR_ID_*: 2 name, 3 full, 4 not found,
		// 5 already), binary for the team/created data; null: 404
		private byte[] Friend(string route, NameValueCollection query, byte[] body, ref string type)
		{
			LoadFriends();
			FriendUser me = FindFriend(query["fid"]);
			FriendUser target = FindFriend(query["target"]);
			StringBuilder sb = new StringBuilder("OK\n");
			switch (route) {
			case "regist_friend.php":
				string name = (query["name"] ?? "").Trim();
				if (name.Length == 0 || name.Contains('|')) {
					return Ng(2);
				}
				if (me == null) {
					me = new FriendUser { id_ = NewFriendId(), user_ = query["userid"] ?? "" };
					friends_[me.id_] = me;
				}
				me.name_ = name;
				int.TryParse(query["minute"], out me.minute_);
				me.time_ = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				sb.Append(me.id_).Append('\n').Append(me.name_).Append('\n');
				break;
			case "friend_get.php":
				if (me == null) {
					return Ng(4);
				}
				foreach (KeyValuePair<string, int> l in me.links_) {
					sb.Append(FriendLine(friends_[l.Key], l.Value));
				}
				break;
			case "friend_apply.php":
				if (me == null || target == null || target == me) {
					return Ng(4);
				}
				int s0;
				if (me.links_.TryGetValue(target.id_, out s0) && s0 != 1) {
					return Ng(5);
				}
				if (Friends(me) >= FRIEND_MAX || Friends(target) >= FRIEND_MAX) {
					return Ng(3);
				}
				bool both = s0 == 1 && me.links_.ContainsKey(target.id_);	// it had applied to me: friends now
				me.links_[target.id_] = both ? 0 : 2;
				target.links_[me.id_] = both ? 0 : 1;
				break;
			case "friend_approve.php":
			case "friend_refuse.php":
				int s1;
				if (me == null || target == null || !me.links_.TryGetValue(target.id_, out s1) || s1 == 0) {
					return Ng(4);
				}
				if (route == "friend_refuse.php") {
					me.links_.Remove(target.id_);
					target.links_.Remove(me.id_);
				} else if (s1 != 1) {
					return Ng(4);	// my own application: only the other side approves
				} else if (Friends(me) >= FRIEND_MAX || Friends(target) >= FRIEND_MAX) {
					return Ng(3);
				} else {
					me.links_[target.id_] = 0;
					target.links_[me.id_] = 0;
				}
				break;
			case "friend_random.php":
			case "friend_randomTeamData.php":
				// up to 5 registered clubs, not the asker nor its friends (randomTeamData: those with a team uploaded)
				List<FriendUser> pick = new List<FriendUser>();
				foreach (FriendUser u in friends_.Values) {
					int s2;
					if (u != me && !(me != null && me.links_.TryGetValue(u.id_, out s2) && s2 == 0)
							&& (route == "friend_random.php" || u.team_ != null)) {
						pick.Add(u);
					}
				}
				for (int i = 0; i < pick.Count && i < 5; i++) {
					int j = i + System.Security.Cryptography.RandomNumberGenerator.GetInt32(pick.Count - i);
					FriendUser t = pick[j];
					pick[j] = pick[i];
					sb.Append(FriendLine(t, -1));
				}
				break;
			case "regist_teamData.php":
			case "regist_createData.php":
				if (me == null || body.Length == 0) {
					return Ng(4);
				}
				if (route == "regist_teamData.php") {
					me.team_ = body;
				} else {
					me.create_ = body;
				}
				sb.Append(body.Length).Append('\n');
				break;
			case "friend_getTeamData.php":
			case "friend_getCreateData.php":
				byte[] held = target == null ? null : route == "friend_getTeamData.php" ? target.team_ : target.create_;
				if (held != null) {
					type = "application/octet-stream";
				}
				return held;
			case "regist_match.php":
				foreach (string k in new string[] { "1", "2" }) {
					FriendUser u = FindFriend(query["fid" + k]);
					if (u != null && query["u" + k] == "1") {
						if (query["r" + k] == "0") {
							u.wins_++;
						} else {
							u.losses_++;
						}
					}
				}
				break;
			case "friend_getMatchData.php":
				if (target == null) {
					return Ng(4);
				}
				sb.Append(target.wins_).Append('|').Append(target.losses_).Append('\n');
				break;
			case "regist_nbDlError.php":
				break;
			default:
				return null;
			}
			SaveFriends();
			return Encoding.UTF8.GetBytes(sb.ToString());
		}

		private static byte[] Ng(int code)
		{
			return Encoding.UTF8.GetBytes("NG|" + code + "\n");
		}

		// "id|name|state|nbRank|time" (friend.Friend; nbRank: wins / 3, at most 6)
		private static string FriendLine(FriendUser u, int state)
		{
			return u.id_ + "|" + u.name_ + "|" + state + "|" + Math.Min(6, u.wins_ / 3) + "|" + u.time_ + "\n";
		}

		private FriendUser FindFriend(string id)
		{
			FriendUser u;
			return id != null && friends_.TryGetValue(id, out u) ? u : null;
		}

		private static int Friends(FriendUser u)
		{
			int n = 0;
			foreach (int s in u.links_.Values) {
				if (s == 0) {
					n++;
				}
			}
			return n;
		}

		// numeric ids (the game checks them as longs), from 1000001
		private string NewFriendId()
		{
			long id = 1000000;
			foreach (string k in friends_.Keys) {
				id = Math.Max(id, long.Parse(k));
			}
			return (id + 1).ToString();
		}

		// GAME_SERVER_STATE/friends: a line a club, "id user base64(name) minute wins losses time links base64(team) base64(create)"
		// with links "id:state,..." ("-" for none, empty data as "-")
		private string FriendsFile()
		{
			return stateFile_ == null ? null : Path.Combine(Path.GetDirectoryName(stateFile_), "friends");
		}

		private void LoadFriends()
		{
			string file = FriendsFile();
			if (friendsLoaded_ || file == null || !File.Exists(file)) {
				friendsLoaded_ = true;
				return;
			}
			friendsLoaded_ = true;
			foreach (string line in File.ReadAllLines(file)) {
				string[] f = line.Split(' ');
				if (f.Length != 10) {
					continue;
				}
				FriendUser u = new FriendUser { id_ = f[0], user_ = f[1] == "-" ? "" : f[1], name_ = Encoding.UTF8.GetString(Convert.FromBase64String(f[2])),
					minute_ = int.Parse(f[3]), wins_ = int.Parse(f[4]), losses_ = int.Parse(f[5]), time_ = long.Parse(f[6]),
					team_ = f[8] == "-" ? null : Convert.FromBase64String(f[8]), create_ = f[9] == "-" ? null : Convert.FromBase64String(f[9]) };
				if (f[7] != "-") {
					foreach (string l in f[7].Split(',')) {
						string[] kv = l.Split(':');
						u.links_[kv[0]] = int.Parse(kv[1]);
					}
				}
				friends_[u.id_] = u;
			}
		}

		private void SaveFriends()
		{
			string file = FriendsFile();
			if (file == null) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (FriendUser u in friends_.Values) {
				List<string> links = new List<string>();
				foreach (KeyValuePair<string, int> l in u.links_) {
					links.Add(l.Key + ":" + l.Value);
				}
				sb.Append(u.id_).Append(' ').Append(u.user_.Length == 0 ? "-" : u.user_).Append(' ').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(u.name_ ?? "")))
					.Append(' ').Append(u.minute_).Append(' ').Append(u.wins_).Append(' ').Append(u.losses_).Append(' ').Append(u.time_)
					.Append(' ').Append(links.Count == 0 ? "-" : string.Join(",", links))
					.Append(' ').Append(u.team_ == null ? "-" : Convert.ToBase64String(u.team_))
					.Append(' ').Append(u.create_ == null ? "-" : Convert.ToBase64String(u.create_)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, sb.ToString());
		}

		private int Count(string name)
		{
			int n;
			counts_.TryGetValue(name, out n);
			counts_[name] = ++n;
			return n;
		}

		// keeps the user's latest values for a route; the number of values taken
		private string Keep(string key, string user, string values, char separator)
		{
			userValues_[key + "/" + user] = values;
			return (values.Length == 0 ? 0 : values.Split(separator).Length).ToString();
		}

		// adds the posted lines to the user's list for a route; the number of lines taken
		private string KeepLines(string route, string user, byte[] body)
		{
			List<string> lines;
			if (!userLines_.TryGetValue(route + "/" + user, out lines)) {
				lines = new List<string>();
				userLines_[route + "/" + user] = lines;
			}
			int n = 0;
			foreach (string line in Encoding.UTF8.GetString(body).Split('\n')) {
				if (line.Trim().Length > 0) {
					lines.Add(line.TrimEnd('\r'));
					n++;
				}
			}
			return n.ToString();
		}

		// now: seconds since 1970, then Y|M|D|h|m|s and dow|dom|week in the zone named (else this machine's)
		private static string Clock(string zone)
		{
			DateTimeOffset now = DateTimeOffset.UtcNow;
			TimeZoneInfo tz = TimeZoneInfo.Local;
			TimeZoneInfo named;
			if (zone != null && TimeZoneInfo.TryFindSystemTimeZoneById(zone, out named)) {
				tz = named;
			}
			DateTime t = TimeZoneInfo.ConvertTime(now, tz).DateTime;
			int dow = (int)t.DayOfWeek;	// 0 = Sunday
			return now.ToUnixTimeSeconds() + "\n"
				+ t.Year + "|" + (t.Month - 1) + "|" + t.Day + "|" + t.Hour + "|" + t.Minute + "|" + t.Second + "\n"
				+ (dow + 1) + "|" + t.Day + "|" + WeekOfYear(t.Date) + "\n";
		}

		// java Calendar's WEEK_OF_YEAR (weeks from Sunday; week 1 holds January 1st, so the last days of December
		// may be in week 1 of the next year): it changes only on Sundays
		private static int WeekOfYear(DateTime day)
		{
			DateTime sunday = day.AddDays(-(int)day.DayOfWeek);
			DateTime jan1 = new DateTime(sunday.AddDays(6).Year, 1, 1);
			DateTime first = jan1.AddDays(-(int)jan1.DayOfWeek);
			return (sunday - first).Days / 7 + 1;
		}

		private string NewCode()
		{
			string code;
			do {
				code = "";
				for (int i = 0; i < 10; i++) {
					code += System.Security.Cryptography.RandomNumberGenerator.GetInt32(10);
				}
			} while (migrations_.ContainsKey(code));
			return code;
		}

		private Migration Find(string code)
		{
			Migration m;
			return code != null && migrations_.TryGetValue(code, out m) ? m : null;
		}
	}
}
