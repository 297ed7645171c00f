// bririlin.unity.system.BririlinBase: the framework's service hub (base of the game's system.BririlinService).
// It keeps the service state (flags, ids, versions, login), saves and loads it with the subclass's data,
// and talks to the game's server (CGI under host_, given at Init) through bririlin.unity.io.Http.
// CGIs used here (query strings carry pid, userid, ver):
//   time.cgi -> server time in ms | version.cgi -> latest version
//   migration_start.cgi (post: data) -> code | migration_read.cgi?code= -> data | migration_complete.cgi?code=
//   migration_cancel.cgi?code= / migration_state.cgi?code= -> state (int)
//   langpack_check.cgi?file=&hash= -> 1 if the server wants it | langpack_set.cgi?file=&hash= (post: text) | langpack_web.cgi (browser)
using System.Collections.Generic;
using System.Text;
using bririlin.unity.io;
using bririlin.unity.util;
using java.io;

namespace bririlin.unity.system
{
	public abstract class BririlinBase
	{
		// flags (kept in the service's system data)
		public const int INSTALL = 1;                // install-bonus data is in the system data
		public const int INSTALL_GAME = 2097152;     // install-bonus data is in the game data

		protected static BririlinBase instance_;

		protected SecureString userId_;
		protected SecureString friendId_;
		protected int pkgId_;
		protected string host_;
		protected bool login_;
		protected bool start_;
		protected int appliVersion_;
		protected int latestVersion_;
		protected int networkLevel_;          // 0: play offline when the server fails, 1: only when there is no network, 2: never
		protected int accountType_ = -1;

		private bool init_;
		private int flags_;
		private bool reserveSave_;
		private bool reserveSaveEnable_;

		[System.ThreadStatic] private static int connectDepth_;
		private static readonly List<System.Action> asyncConnects_ = new List<System.Action>();

		public static BririlinBase GetInstance()
		{
			return instance_;
		}

		/// <param name="appliVersion">version of the application</param>
		/// <param name="host">the game's server</param>
		/// <param name="subHost">the server used when useSubHost</param>
		/// <param name="data">the service's system data (as Write() made it), or null</param>
		/// <param name="networkLevel">see networkLevel_</param>
		public void Init(int appliVersion, string host, string subHost, byte[] data, int networkLevel, bool useSubHost)
		{
			appliVersion_ = appliVersion;
			latestVersion_ = appliVersion;
			host_ = useSubHost && subHost != null ? subHost : host;
			networkLevel_ = networkLevel;
			OnInit();
			if (data != null && data.Length > 0)
			{
				Load(data);
			}
			init_ = true;
		}

		public bool IsInit()
		{
			return init_;
		}

		// back to the state before Init (Init may be called again)
		public void Reboot()
		{
			init_ = false;
			start_ = false;
			login_ = false;
			flags_ = 0;
			reserveSave_ = false;
		}

		public void Start()
		{
			start_ = true;
			OnStart();
		}

		protected virtual void OnInit()
		{
		}

		public virtual void OnStart()
		{
		}

		// every frame
		public virtual void Update()
		{
			if (reserveSave_ && reserveSaveEnable_)
			{
				reserveSave_ = false;
				Save();
			}
		}

		public virtual void Finish()
		{
			start_ = false;
			login_ = false;
		}

		// ---- flags

		public bool Check(int flag)
		{
			return (flags_ & flag) == flag;
		}

		public void On(int flag)
		{
			if ((flags_ & flag) != flag)
			{
				flags_ |= flag;
				reserveSave_ = true;
			}
		}

		// lets Update() save the system data when something asked for it (On, ...)
		public void SetReserveSaveEnable(bool enable)
		{
			reserveSaveEnable_ = enable;
		}

		// ---- save / load

		// the service's system data (the game keeps it in its system save)
		public byte[] Write()
		{
			ByteArrayOutputStream payload = new ByteArrayOutputStream();
			OnWrite(payload);   // may raise flags: write them after
			byte[] body = payload.ToByteArray();
			payload.Close();

			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, flags_);
			StreamUtil.WriteInt(os, accountType_);
			StreamUtil.WriteString(os, SecureString.ToString(userId_) ?? string.Empty);
			StreamUtil.WriteString(os, SecureString.ToString(friendId_) ?? string.Empty);
			os.Write(body, 0, body.Length);
			byte[] data = os.ToByteArray();
			os.Close();
			return data;
		}

		public void Load(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				flags_ = StreamUtil.ReadInt(stream);
				accountType_ = StreamUtil.ReadInt(stream);
				string uid = StreamUtil.ReadString(stream);
				string fid = StreamUtil.ReadString(stream);
				if (uid.Length > 0)
				{
					userId_ = new SecureString(uid);
				}
				if (fid.Length > 0)
				{
					friendId_ = new SecureString(fid);
				}
				OnLoad(stream);
			}
			finally
			{
				stream.Close();
			}
		}

		public void NewGame(bool take)
		{
			OnNewGame(take);
		}

		// the service's part of a game save
		public byte[] WriteGame()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			OnWriteGame(os);
			byte[] data = os.ToByteArray();
			os.Close();
			return data;
		}

		public void LoadGame(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return;
			}
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				OnLoadGame(stream);
			}
			finally
			{
				stream.Close();
			}
		}

		protected virtual void OnLoad(InputStream stream)
		{
		}

		protected virtual void OnWrite(OutputStream os)
		{
		}

		protected virtual void OnNewGame(bool take)
		{
		}

		protected virtual void OnLoadGame(InputStream stream)
		{
		}

		protected virtual void OnWriteGame(OutputStream os)
		{
		}

		// called by the game when it starts writing a game save
		public virtual void OnSaveGameBegin()
		{
		}

		// saves the system data (the game does it)
		public virtual void Save()
		{
		}

		public virtual void SaveAll()
		{
			Save();
		}

		// ---- connection

		// url of a CGI on the game's server
		public virtual string Proc_changeUrl(string url, string cgi)
		{
			return url + cgi;
		}

		/// <summary>
		/// Sends to a CGI of the game's server and returns its answer; throws IOException when it fails.
		/// </summary>
		public byte[] Connect(string cgi, byte[] send, bool split)
		{
			if (host_ == null || host_.Length == 0)
			{
				throw new System.IO.IOException("no server host");
			}
			string url = Proc_changeUrl(host_, cgi);
			byte[] result;
			connectDepth_++;
			try
			{
				result = Http.Connect(url, send, split);
			}
			finally
			{
				connectDepth_--;
			}
			if (result == null)
			{
				throw new System.IO.IOException("connection failed (" + Http.GetErrorCode() + "): " + cgi);
			}
			if (connectDepth_ == 0)
			{
				connectDepth_++;
				try
				{
					Connected(cgi, send, split);
				}
				finally
				{
					connectDepth_--;
				}
			}
			return result;
		}

		// after each successful connection (not for connections made inside this hook)
		protected virtual void Connected(string cgi, byte[] send, bool split)
		{
		}

		// query part with the application and user ids, then name=value pairs
		public string MakeQuery(string cgi, params string[] nameValues)
		{
			StringBuilder sb = new StringBuilder(cgi);
			sb.Append("?pid=").Append(pkgId_);
			sb.Append("&ver=").Append(appliVersion_);
			string uid = SecureString.ToString(userId_);
			if (uid != null && uid.Length > 0)
			{
				sb.Append("&userid=").Append(java.net.URLEncoder.Encode(uid));
			}
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
			{
				if (nameValues[i + 1] == null)
				{
					continue;
				}
				sb.Append('&').Append(nameValues[i]).Append('=').Append(java.net.URLEncoder.Encode(nameValues[i + 1]));
			}
			return sb.ToString();
		}

		private string ConnectText(string cgi, byte[] send, bool split)
		{
			return Encoding.UTF8.GetString(Connect(cgi, send, split)).Trim();
		}

		private int ConnectInt(string cgi)
		{
			string text = ConnectText(cgi, null, false);
			int value;
			if (!int.TryParse(text, out value))
			{
				throw new System.IO.IOException("bad answer from " + cgi);
			}
			return value;
		}

		// queues a connection for ExecuteAsyncConnects
		public static void ReserveAsyncConnect(System.Action connect)
		{
			lock (asyncConnects_)
			{
				asyncConnects_.Add(connect);
			}
		}

		// runs the queued connections on a thread of their own
		public static void ExecuteAsyncConnects()
		{
			System.Action[] list;
			lock (asyncConnects_)
			{
				if (asyncConnects_.Count == 0)
				{
					return;
				}
				list = asyncConnects_.ToArray();
				asyncConnects_.Clear();
			}
			new java.lang.JThread(delegate()
			{
				foreach (System.Action connect in list)
				{
					try
					{
						connect();
					}
					catch (System.Exception e)
					{
						if (bririlin.common.cfg.Config.PRINT) { Log.Info(e); }
					}
				}
			}).Start();
		}

		public bool IsLogin()
		{
			return login_;
		}

		// signs in: takes the server time
		public virtual bool ConnectLogin(bool enforce = false, bool retry = false)
		{
			ConnectTime();
			login_ = true;
			return true;
		}

		public bool CheckNetwork()
		{
			return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
		}

		// server time (ms) to the clock, taken again every 10 minutes
		public void ConnectTime()
		{
			string text = ConnectText(MakeQuery("time.cgi"), null, false);
			long time;
			if (!long.TryParse(text, out time))
			{
				throw new System.IO.IOException("bad answer from time.cgi");
			}
			ClockTime.SetTime(time, 10);
		}

		public void ConnectVersion()
		{
			latestVersion_ = ConnectInt(MakeQuery("version.cgi"));
		}

		public int GetLatestVersion()
		{
			return latestVersion_;
		}

		// ---- data migration (moving a save to another device through the server)

		// uploads the data; returns the code to enter on the other device
		public string ConnectMigrationStart(byte[] data)
		{
			string code = ConnectText(MakeQuery("migration_start.cgi"), data, true);
			if (code.Length == 0)
			{
				throw new System.IO.IOException("no migration code");
			}
			return code;
		}

		public byte[] ConnectMigrationRead(string code)
		{
			return Connect(MakeQuery("migration_read.cgi", "code", code), null, true);
		}

		public void ConnectMigrationComplete(string code)
		{
			Connect(MakeQuery("migration_complete.cgi", "code", code), null, false);
		}

		public int ConnectMigrationCancel(string code)
		{
			return ConnectInt(MakeQuery("migration_cancel.cgi", "code", code));
		}

		public int ConnectMigrationState(string code)
		{
			return ConnectInt(MakeQuery("migration_state.cgi", "code", code));
		}

		// ---- language packs (user translations sent to the server)

		// true when the server does not hold this version of the file yet
		public bool ConnectLangPackCheck(string file, int version, int hash)
		{
			return ConnectText(MakeQuery("langpack_check.cgi", "file", file, "lver", version.ToString(), "hash", hash.ToString()), null, false) == "1";
		}

		public void ConnectLangPackSet(string file, int version, int hash, string text)
		{
			Connect(MakeQuery("langpack_set.cgi", "file", file, "lver", version.ToString(), "hash", hash.ToString()), Encoding.UTF8.GetBytes(text), true);
		}

		// opens the server's page for the uploaded files
		public void ConnectLangPackWeb(string orgFile, string copyFile)
		{
			bririlin.unity.ui.Canvas.OpenBrowser(Proc_changeUrl(host_, MakeQuery("langpack_web.cgi", "org", orgFile, "cpy", copyFile)));
		}
	}
}
