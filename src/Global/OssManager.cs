// Cloud-save (Aliyun OSS) bookkeeping: the upload and download keys the game server hands out, the list
// of the player's stored saves, and the uploads in flight. No OSS service is reachable here: an upload
// or download is refused and says so (the saves stay local).
using System.Collections.Generic;

public class OssManager
{
	public class ScordStru
	{
		public enum ESType
		{
			ESINGLE = 1,
			EGAME = 2,
			ECUSTOMERIDS = 3,
		}

		public int operatId;
		public int _type;
		public string objKey;
		public string bucket;
		public long gold;
		public string scordFileName;
		public string saveTime;
		public string md5;
	}

	public class OssStru
	{
		public string endpoint;
		public string accessKeyId;
		public string accessKeySecret;
		public string securityToken;
	}

	// uploads in flight and the bucket they go to
	public static bool OssSaveBucketIng;
	public static string OssSaveBucketName = string.Empty;
	public static bool OssGetBucketName;
	public static bool GetKeyIng;
	public static bool FirstDownloadSys;
	public static long LastSaveDataTime;
	public static long LastSaveGameTime;
	public static bool logError;

	public long CurrServerTime;
	public bool isDownLoadDataPrepared;
	public bool isDownLoadDataFriendPrepared;
	public float fromLastGetKeyTime;
	public int resKeyFreshTime;

	private OssStru upload_;
	private OssStru download_;
	private readonly Dictionary<int, ScordStru> scords_ = new Dictionary<int, ScordStru>();

	private static OssStru MakeStru(string endpoint, string id, string secret, string token)
	{
		OssStru s = new OssStru();
		s.endpoint = endpoint;
		s.accessKeyId = id;
		s.accessKeySecret = secret;
		s.securityToken = token;
		return s;
	}

	public void UpdateUpLoadOssStru(string endpoint, string id, string secret, string token)
	{
		upload_ = MakeStru(endpoint, id, secret, token);
		GetKeyIng = false;
	}

	public void UpdateDownLoadOssStru(string endpoint, string id, string secret, string token)
	{
		download_ = MakeStru(endpoint, id, secret, token);
	}

	public void UpdateScordDic(int operateId, int type, string objKey, string bucket, long gold, string fname, string saveTime, string md5)
	{
		ScordStru s = new ScordStru();
		s.operatId = operateId;
		s._type = type;
		s.objKey = objKey;
		s.bucket = bucket;
		s.gold = gold;
		s.scordFileName = fname;
		s.saveTime = saveTime;
		s.md5 = md5;
		scords_[operateId] = s;
	}

	public Dictionary<int, ScordStru> GetScordList()
	{
		return scords_;
	}

	public void DelOneScore(int operateId)
	{
		scords_.Remove(operateId);
	}

	// where a save of this type is stored (the key of the stored save of that type), "" if none yet
	public string getOssPathByType(int type)
	{
		foreach (ScordStru s in scords_.Values) {
			if (s._type == type && !string.IsNullOrEmpty(s.objKey)) {
				return s.objKey;
			}
		}
		return string.Empty;
	}

	public bool UpLoadToOss(int index, int retry, string bucketName, string objKey, byte[] data)
	{
		if (upload_ == null) {
			UnityEngine.Debug.LogWarning("OssManager: no upload key from the game server: " + objKey + " not uploaded");
			return false;
		}
		UnityEngine.Debug.LogWarning("OssManager: no OSS service reachable (" + upload_.endpoint + "): " + objKey + " not uploaded");
		return false;
	}

	public void DownLoadFromOss(int operateId)
	{
		ScordStru s;
		if (!scords_.TryGetValue(operateId, out s)) {
			UnityEngine.Debug.LogWarning("OssManager: no stored save " + operateId);
			return;
		}
		UnityEngine.Debug.LogWarning("OssManager: no OSS service reachable" + (download_ == null ? string.Empty : " (" + download_.endpoint + ")") + ": " + s.objKey + " not downloaded");
	}

	// an upload (by MonkeyData index) is over: nothing is kept for it here, as none is started
	public void RemoveBackObjByIndex(int index)
	{
	}

	public string GetUploadAccessKeyIdByIndex(int index)
	{
		return upload_ != null && upload_.accessKeyId != null ? upload_.accessKeyId : string.Empty;
	}

	public string GetUploadKeyExpirationByIndex(int index)
	{
		return GetUploadAccessKeyIdByIndex(index).Length > 0 ? "key " + resKeyFreshTime : "no key";
	}

	public string GetDownloadKeyExpiration()
	{
		return download_ != null ? "key " + resKeyFreshTime : "no key";
	}
}
