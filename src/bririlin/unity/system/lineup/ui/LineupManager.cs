// bririlin.unity.system.lineup.ui.LineupManager: the cross-promotion ("lineup") list: base of system.lineup.MyLineup.
// The list comes from the game's server (lineup.cgi, one app a line: id TAB url TAB image TAB explain TAB max-shows;
// image is a CGI path on the same server or an http(s) URL), is kept with the service's system data together with
// each app's icon and show count, and is shown by LineupForm.
using System.Collections.Generic;
using System.Text;
using bririlin.unity.util;
using java.io;

namespace bririlin.unity.system.lineup.ui
{
	public abstract class LineupManager
	{
		public const int AD_TYPE_ADMOB = 0;
		public const int AD_TYPE_LINEUP = 1;

		protected static LineupManager instance_;

		private List<LineupData> lineups_ = new List<LineupData>();

		public void Init()
		{
			lock (this)
			{
				lineups_ = new List<LineupData>();
			}
		}

		public void Load(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return;
			}
			List<LineupData> list = new List<LineupData>();
			ByteArrayInputStream stream = new ByteArrayInputStream(data);
			try
			{
				int n = StreamUtil.ReadInt(stream);
				for (int i = 0; i < n; i++)
				{
					list.Add(LineupData.Read(stream));
				}
			}
			finally
			{
				stream.Close();
			}
			lock (this)
			{
				lineups_ = list;
			}
		}

		public byte[] Write()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			lock (this)
			{
				StreamUtil.WriteInt(os, lineups_.Count);
				foreach (LineupData data in lineups_)
				{
					data.Write(os);
				}
			}
			byte[] result = os.ToByteArray();
			os.Close();
			return result;
		}

		/// <summary>
		/// Takes the current list from the server (apps and icons); when that fails the kept list stays.
		/// </summary>
		public void Start(int type)
		{
			BririlinBase service = BririlinBase.GetInstance();
			if (service == null || !service.IsInit())
			{
				return;
			}
			try
			{
				string text = Encoding.UTF8.GetString(service.Connect(service.MakeQuery("lineup.cgi", "type", type.ToString()), null, false));
				List<LineupData> list = new List<LineupData>();
				foreach (string line in text.Split('\n'))
				{
					string[] cols = line.TrimEnd('\r').Split('\t');
					if (cols.Length < 4 || cols[0].Length == 0)
					{
						continue;
					}
					LineupData data = new LineupData(cols[0], cols[1], cols[2], cols[3], cols.Length > 4 ? ParseInt(cols[4]) : 0);
					LineupData old = Find(data.id_);
					if (old != null)
					{
						data.shown_ = old.shown_;
						if (old.imagePath_ == data.imagePath_)
						{
							data.imageData_ = old.imageData_;
						}
					}
					if (data.imageData_ == null && data.imagePath_.Length > 0)
					{
						try
						{
							data.imageData_ = data.imagePath_.StartsWith("http")
								? bririlin.unity.io.Http.Connect(data.imagePath_, null, true)
								: service.Connect(data.imagePath_, null, true);
						}
						catch (System.Exception e)
						{
							if (bririlin.common.cfg.Config.PRINT) { Log.Info(e); }
						}
					}
					list.Add(data);
				}
				lock (this)
				{
					lineups_ = list;
				}
			}
			catch (System.Exception e)
			{
				if (bririlin.common.cfg.Config.PRINT) { Log.Info(e); }
			}
		}

		private static int ParseInt(string s)
		{
			int v;
			return int.TryParse(s.Trim(), out v) ? v : 0;
		}

		private LineupData Find(string id)
		{
			lock (this)
			{
				foreach (LineupData data in lineups_)
				{
					if (data.id_ == id)
					{
						return data;
					}
				}
			}
			return null;
		}

		public bool CheckShowableLineup()
		{
			lock (this)
			{
				foreach (LineupData data in lineups_)
				{
					if (data.IsShowable())
					{
						return true;
					}
				}
			}
			return false;
		}

		// the apps to show now; each counts as shown once more
		public LineupData[] GetShowableLineups()
		{
			List<LineupData> list = new List<LineupData>();
			lock (this)
			{
				foreach (LineupData data in lineups_)
				{
					if (data.IsShowable())
					{
						data.shown_++;
						list.Add(data);
					}
				}
			}
			return list.ToArray();
		}

		// frees the decoded icons (the data stays)
		public void UnloadImage()
		{
			lock (this)
			{
				foreach (LineupData data in lineups_)
				{
					data.UnloadImage();
				}
			}
		}
	}

	public class LineupData
	{
		internal string id_;
		internal string url_;
		internal string imagePath_;
		internal string explain_;
		internal int max_;          // times it may be shown (0: no limit)
		internal int shown_;
		internal byte[] imageData_;
		private bririlin.unity.ui.Image image_;

		internal LineupData(string id, string url, string imagePath, string explain, int max)
		{
			id_ = id;
			url_ = url;
			imagePath_ = imagePath;
			explain_ = explain;
			max_ = max;
		}

		internal bool IsShowable()
		{
			return imageData_ != null && url_.Length > 0 && (max_ <= 0 || shown_ < max_);
		}

		public bririlin.unity.ui.Image GetImage()
		{
			if (image_ == null && imageData_ != null)
			{
				image_ = bririlin.unity.ui.Image.Load(imageData_);
			}
			return image_;
		}

		public string GetExplain()
		{
			return explain_;
		}

		public string GetURL()
		{
			return url_;
		}

		internal void UnloadImage()
		{
			if (image_ != null)
			{
				image_.Dispose();
				image_ = null;
			}
		}

		internal void Write(OutputStream os)
		{
			StreamUtil.WriteString(os, id_);
			StreamUtil.WriteString(os, url_);
			StreamUtil.WriteString(os, imagePath_);
			StreamUtil.WriteString(os, explain_);
			StreamUtil.WriteInt(os, max_);
			StreamUtil.WriteInt(os, shown_);
			StreamUtil.Write(os, imageData_ == null ? new byte[0] : imageData_, true);
		}

		internal static LineupData Read(InputStream stream)
		{
			LineupData data = new LineupData(StreamUtil.ReadString(stream), StreamUtil.ReadString(stream),
				StreamUtil.ReadString(stream), StreamUtil.ReadString(stream), StreamUtil.ReadInt(stream));
			data.shown_ = StreamUtil.ReadInt(stream);
			byte[] image = StreamUtil.Read(stream, true);
			data.imageData_ = image != null && image.Length > 0 ? image : null;
			return data;
		}
	}
}
