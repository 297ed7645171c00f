/*
 * Manages save data for the game. It unpacks bundled text tables from a record store into the
 * resource folder, and it serializes record store 0 into a save image. SaveData either diffs that
 * image against the last known baseline (LastSystemData or LastGameData, which LoadBaseGameData
 * seeds) and sends patches through NetSender, or queues a full copy in OssUpdateListDic through
 * SaveDataToOss. Each call to OnOssUpdateSend starts at most one queued upload, gated by the
 * shared OssManager flags. OnOssPutBucketRes and OnOperateIDUpdateExit handle server replies and
 * clear the in-progress flag. All members are static except LoadBaseGameData, which is an instance
 * coroutine on the singleton.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections;
using main;
using bririlin.unity.io;
using bririlin.unity.util;
using sg;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Assets.MonkeyScript;


namespace Assets.Scripts.data
{
    class MonkeyData
    {
        /// <summary>
        /// Singleton backing field. GetInstance creates it on the first call and returns the same
        /// object afterwards.
        /// </summary>
        static MonkeyData instance = null;

        /// <summary>
        /// Base upload address. SaveBinByteToLocalServer and OnOssPutBucketRes append file, index
        /// and date query parameters to it and post raw bytes.
        /// </summary>
        public static string SendGaojiZhangHaoUrl = "http://203.0.113.10/developer/saveGaojiZhangHao/api/upload.php?";

        public static string UserId = "1000";
        /// <summary>
        /// Filled by DownloadPlayerNetData with the whole file contents. It keeps its previous
        /// value when the file does not exist.
        /// </summary>
        public static byte[] TestDownloadNetPlayerData = null;
        /// <summary>
        /// Friend-data counterpart of TestDownloadNetPlayerData, filled by
        /// DownloadPlayerNetFriendData.
        /// </summary>
        public static byte[] TestDownloadNetPlayerFriendData = null;
        /// <summary>
        /// Pending full-save uploads, keyed by the GI_OssUpdateIndex value assigned in
        /// SaveDataToOss. Entries leave when an upload fails, when the put-bucket reply is handled
        /// in the editor path, or when OnOperateIDUpdateExit runs.
        /// </summary>
        public static System.Collections.Generic.Dictionary<int, OssUpdateDataBucketItem> OssUpdateListDic = new System.Collections.Generic.Dictionary<int, OssUpdateDataBucketItem>();

        /// <summary>
        /// Monotonic key counter for OssUpdateListDic. It is pre-incremented, so the first queued
        /// item gets key 1 and key 0 never names an item.
        /// </summary>
        public static int GI_OssUpdateIndex = 0;
        static ISubscriber _serverAllowSaveToOss = null;

        #region 存档接口
        public static MonkeyData GetInstance()
        {
            if (instance == null)
            {
                instance = new MonkeyData();
            }
            return instance;
        }

        public MonkeyData()
        {
        }

        /// <summary>
        /// Private string overload that stores text in PlayerPrefs. It is separate from the public
        /// byte-array SaveData that talks to the server.
        /// </summary>
        private static void SaveData(string saveLocalPayStorge)
        {
            PlayerPrefs.SetString("MonkeyStoreData", saveLocalPayStorge);
        }

        /// <summary>
        /// Returns whatever SaveData(string) stored under the same PlayerPrefs key.
        /// </summary>
        private static String ReadData()
        {
            return PlayerPrefs.GetString("MonkeyStoreData");
        }

        /// <summary>
        /// Unpacks every file listed in the archive's "scr.inf" entry and writes each to
        /// PathKit.RESROOT under its own name. The archive is the raw bytes of record 8 in record
        /// store 1, opened as a jar.
        /// </summary>
        public static void SaveSkiXLS() //写到内存里面去
        {
            int i = 0;

            // The record store is closed right after the read, so the archive works from an
            // in-memory byte copy.
            bririlin.unity.io.RecordStore rs = bririlin.unity.io.RecordStore.OpenRecordStore(1);
            byte[] bs = rs.ReadRecord(8);
            rs.CloseRecordStore();
            i++;

            JarInflater j = null;


            j = new JarInflater(bs);
            java.io.InputStream inStream = null;
            try
            {
                // Each string in the loaded list is an entry name inside the same archive. An
                // exception from any entry stops the loop, and the archive is then left unclosed.
                String[] args2 = StringUtil.LoadStringArray(j, "scr.inf", true);

                foreach (String _name in args2)
                {
                    SaveSingleTxt(inStream, j, _name);
                }

            }
            finally
            {
            }

            if (j != null)
            {
                j.Close();
            }

            j = null;
        }


        /// <summary>
        /// Same unpacking as SaveSkiXLS, but the entry names are a fixed list written out below
        /// instead of being read from "scr.inf".
        /// </summary>
        public static void SavefukuyaXLS() //写到内存里面去
        {
            int i = 0;

            bririlin.unity.io.RecordStore rs = bririlin.unity.io.RecordStore.OpenRecordStore(1);
            byte[] bs = rs.ReadRecord(8);
            rs.CloseRecordStore();
            i++;

            JarInflater j = null;

            j = new JarInflater(bs);
        

            java.io.InputStream inStream = null;

            // The entries are extracted one at a time. An entry that fails to open throws out of
            // this method and skips every later name.
            SaveSingleTxt(inStream, j, "manual.txt");
            SaveSingleTxt(inStream, j, "talk.txt");
            SaveSingleTxt(inStream, j, "news.txt");
            SaveSingleTxt(inStream, j, "strtbl.txt");
            SaveSingleTxt(inStream, j, "events.txt");
            SaveSingleTxt(inStream, j, "request.txt");
            SaveSingleTxt(inStream, j, "ranking.txt");
            SaveSingleTxt(inStream, j, "stage.txt");
            SaveSingleTxt(inStream, j, "maker.txt");
            SaveSingleTxt(inStream, j, "job.txt");
            SaveSingleTxt(inStream, j, "coordinate.txt");
            SaveSingleTxt(inStream, j, "trophy.txt");
            SaveSingleTxt(inStream, j, "shop_event.txt");
            SaveSingleTxt(inStream, j, "floor.txt");
            SaveSingleTxt(inStream, j, "item.txt");
            SaveSingleTxt(inStream, j, "talent.txt");
            SaveSingleTxt(inStream, j, "character.txt");
            SaveSingleTxt(inStream, j, "clothes.txt");
            SaveSingleTxt(inStream, j, "combination.txt");
            SaveSingleTxt(inStream, j, "chips.txt");
            SaveSingleTxt(inStream, j, "evtmsgs.txt");

            if (j != null)
            {
                j.Close();
            }

            j = null;
        }

        /// <summary>
        /// Copies one archive entry to disk. The stream parameter is only a local variable: it is
        /// reassigned here, so the caller's variable stays null.
        /// </summary>
        static void SaveSingleTxt(java.io.InputStream inStream, JarInflater j, string _name)
        {
            try
            {
                inStream = j.GetInputStream(_name);

                byte[] Data = StreamUtil.Read(inStream); 


                // The entry's full byte content is written under the same name it had in the
                // archive.
                SaveDataLocalByName(Data, _name);

            }
            finally
            {
                // Closing in finally releases the entry stream even if reading or writing threw.
                if (inStream != null)
                {
                    inStream.Close();
                }
                inStream = null;
            }
        }

        /// <summary>
        /// Writes bytes to PathKit.RESROOT plus the given name. FileMode.Create replaces any
        /// existing file, so the result holds exactly these bytes.
        /// </summary>
        public static void SaveDataLocalByName(byte[] bytes,string _name)
        {
            string saveFileName = PathKit.RESROOT + _name;
            FileStream fileStream = new FileStream(saveFileName, FileMode.Create, FileAccess.Write);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            binaryWriter.Flush();
            // The stream is new and empty, so the flush and seek leave the write starting at
            // offset 0.
            binaryWriter.BaseStream.Seek(0, SeekOrigin.Begin);
            binaryWriter.Write(bytes);
            binaryWriter.Close();
        }

        /// <summary>
        /// Builds the save image from record store 0. It writes a 7-byte header
        /// ('s','a','v','e','0', the APPLI_TYPE byte, then -1 as a signed byte, i.e. 0xFF),
        /// followed by every record in index order through StreamUtil.Write.
        /// </summary>
        public static byte[] GetPlayerNetData()
        {
            // j is fixed at -1, so both j == -1 branches below always run.
            int j = -1;

            main.AppData appData = main.AppData.GetInstance();
            String extend = "dev=" + appData.platform_ +
                            "\nver" + main.AppData.APPLI_VERSION + "\n";

            if (j == -1)
            {
                extend +=  "system";
            }
            
            ByteListOutputStream os = new ByteListOutputStream();
            os.WriteByte((sbyte)'s');
            os.WriteByte((sbyte)'a');
            os.WriteByte((sbyte)'v');
            os.WriteByte((sbyte)'e');
            os.WriteByte((sbyte)'0');
            os.WriteByte((sbyte)bririlin.common.cfg.Config.APPLI_TYPE);

            if (j == -1)
            {
                // Writes the j value -1 as the seventh header byte.
                os.WriteByte((sbyte)j);
                RecordStore rs = null;

                try
                {
                    rs = RecordStore.OpenRecordStore(0);
                    int num = rs.GetNumRecords();

                    for (int i = 0; i < num; ++i)
                    {
                        // Records are appended in index order. StreamUtil.Write gets true for
                        // every record, so all of them are encoded the same way.
                        StreamUtil.Write(os, rs.ReadRecord(i), true);
                    }
                }
                finally
                {
                    // The finally closes the store even if a read throws. The exception still
                    // propagates, so no partial image is returned.
                    if (rs != null)
                    {
                        rs.CloseRecordStore();
                    }
                    rs = null;
                }

            }

            return os.ToByteArray();
        }


      
        /// <summary>
        /// Reads a save file of this name from a fixed network share into
        /// TestDownloadNetPlayerData. It then sets the manager's ready flag whether or not the file
        /// existed.
        /// </summary>
        public static void DownloadPlayerNetData(String fileName)
        {
            UnityEngine.Debug.Log("调用方法:***************************DownloadPlayerNetData**************************");
            String filePath = @"\\203.0.113.10\update\" + fileName;

            if(File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                TestDownloadNetPlayerData = new byte[fs.Length];
                // The buffer is sized from fs.Length and filled with one Read call, cast to int,
                // so files over int.MaxValue bytes cannot fit.
                fs.Read(TestDownloadNetPlayerData, 0, (int)fs.Length);
                fs.Close();
                //设置准备好咯
            }

            // The flag is raised even when no file was found. Readers then see the previous
            // TestDownloadNetPlayerData, possibly null.
            Globals.Instance.MOssManager.isDownLoadDataPrepared = true;
        }


        /// <summary>
        /// Friend-data version of DownloadPlayerNetData. It fills TestDownloadNetPlayerFriendData
        /// and sets isDownLoadDataFriendPrepared instead.
        /// </summary>
        public static void DownloadPlayerNetFriendData(String fileName)
        {
            UnityEngine.Debug.Log("调用方法:***************************DownloadPlayerNetData**************************");
            String filePath = @"\\203.0.113.10\update\" + fileName;

            if (File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                TestDownloadNetPlayerFriendData = new byte[fs.Length];
                fs.Read(TestDownloadNetPlayerFriendData, 0, (int)fs.Length);
                fs.Close();
                //设置准备好咯
            }

            Globals.Instance.MOssManager.isDownLoadDataFriendPrepared = true;
        }

        /// <summary>
        /// Saves system data as slot 99 with gold 0, file name "sys" and type 1. SaveData treats
        /// slot 99 as the system save and diffs it against LastSystemData.
        /// </summary>
        public static void SavePlayerSysData(byte[] data,string gameDate)
        {

            if (GameDefines.loginFinish)
            {
                SaveData(data, 99, 0, gameDate, "sys", 1);
            }

        }

        /// <summary>
        /// Saves the current record-store image through SaveData with the default type 2. It does
        /// nothing until login has finished, so GetPlayerNetData is not even built before then.
        /// </summary>
        public static void SavePlayerNetData(int slotNum, long gold, string gameDate,string fileName)
        {
            if (!GameDefines.loginFinish)
            {
                return;
            }
            byte[] data = GetPlayerNetData();
            SaveData(data, slotNum, gold, gameDate, fileName);
        }

       /// <summary>
       /// Coroutine that seeds the diff baselines used by SaveData. It loads system data from the
       /// streaming asset "100_slotNum1" and game data from "100_slotNum2", only when the baseline
       /// is still null. Each loaded file is decompressed.
       /// </summary>
       public IEnumerator LoadBaseGameData()
       {
           if (MonkeyMC.LastSystemData == null)
           {
               String path = PathKit.GetStreamingPathByExt("100_slotNum1", String.Empty);
               // The editor reads the streaming file directly. Android must go through WWW and
               // yield until the request finishes. On any other platform the baseline stays null.
               if (Application.platform == RuntimePlatform.WindowsEditor)
               {
                   //处理一次，再解压缩一次
                   if (File.Exists(path))
                   {
                       FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                       MonkeyMC.LastSystemData = new byte[fs.Length];
                       fs.Read(MonkeyMC.LastSystemData, 0, (int)fs.Length);
                       fs.Close();
                   }
                   // Decompression runs even when the file was missing and LastSystemData is still
                   // null.
                   MonkeyMC.LastSystemData = CompressioManager.Instance.DecompressionMemoryData(MonkeyMC.LastSystemData);
               }
               else if (Application.platform == RuntimePlatform.Android)
               {
                   WWW www = null;
                   www = new WWW(path);
                   yield return www;

                   MonkeyMC.LastSystemData = www.bytes;
                   MonkeyMC.LastSystemData = CompressioManager.Instance.DecompressionMemoryData(MonkeyMC.LastSystemData);
               }
           }

           // Same loading as above for the game-data baseline. It runs after the system baseline,
           // in the same coroutine.
           if (MonkeyMC.LastGameData == null)
           {
               String path = PathKit.GetStreamingPathByExt("100_slotNum2", String.Empty);
               if (Application.platform == RuntimePlatform.WindowsEditor)
               {
                   //处理一次，再解压缩一次
                   if (File.Exists(path))
                   {
                       FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                       MonkeyMC.LastGameData = new byte[fs.Length];
                       fs.Read(MonkeyMC.LastGameData, 0, (int)fs.Length);
                       fs.Close();
                   }
                   MonkeyMC.LastGameData = CompressioManager.Instance.DecompressionMemoryData(MonkeyMC.LastGameData);
               }
               else if (Application.platform == RuntimePlatform.Android)
               {
                   WWW www = null;
                   www = new WWW(path);
                   yield return www;

                   MonkeyMC.LastGameData = www.bytes;
                   MonkeyMC.LastGameData = CompressioManager.Instance.DecompressionMemoryData(MonkeyMC.LastGameData);
               }
           }
        }

        /// <summary>
        /// Sends a save image to the server. It does nothing before login or when
        /// MonkeyForBanhao.USEBANHAO is set. With split updates enabled, slots 99 and 0 try to send
        /// only a patch against the last saved bytes. Any other slot, split updates being off, or a
        /// failed diff falls back to queueing the full bytes via SaveDataToOss.
        /// </summary>
        public static void SaveData(byte[] bytes, int slotNum, long gold, string gameDate, string fileName,int type = 2)
        {
            UnityEngine.Debug.Log("******************************【SaveData】传入的slotNum******************************" + slotNum);
            if (!GameDefines.loginFinish || MonkeyForBanhao.USEBANHAO)
            {
                return;
            }

            string saveName = string.Empty;
            // The save object name is GAME_ID_PlayerID_slotNum(slot+1). For example, slot 0 gives
            // ..._slotNum1 and slot 99 gives ..._slotNum100, while slot 2 is named ..._friend
            // instead.
            if (slotNum != 2) //选中的不是好友数据保存
            {
                saveName = GameDefines.GAME_ID + "_" + Globals.Instance.MGameDataManager.MActorData.PlayerID + "_slotNum" + (slotNum + 1);
            }
            else //是好友数据保存、、
            {
                saveName = GameDefines.GAME_ID + "_" + Globals.Instance.MGameDataManager.MActorData.PlayerID + "_friend";
            }

            UnityEngine.Debug.Log("*********PlayerID***************"+Globals.Instance.MGameDataManager.MActorData.PlayerID);

            // Backspace characters are stripped from the display file name before it goes into any
            // request.
            fileName = fileName.Replace("\b", string.Empty);

            // The three lists are filled by DoPatchFile or DoCheckFile and passed together to
            // SendGameData. They are named pL, pL1 and pL2 here and match a bin node's
            // PatchNodeList, ExtNodeList and RemoveNodeList.
            List<MonkeyMC.PatchNode> pL = new List<MonkeyMC.PatchNode>();
            List<MonkeyMC.PatchNode> pL1 = new List<MonkeyMC.PatchNode>();
            List<MonkeyMC.PatchNode> pL2 = new List<MonkeyMC.PatchNode>();
            // Stays true unless a patch path succeeds. true means the full bytes are queued for
            // upload at the end.
            bool useOldSave = true;
            if (GameDefines.UseSplitUpdateData)
            {
                if (slotNum == 99)// 系统，需要查看最后的版本是不是该次的版本
                {
                    // Diffs the new system bytes against the last sent ones. If the diff succeeds
                    // but all three lists are empty, nothing is sent, yet the full-save fallback
                    // is still skipped.
                    if (MonkeyMC.DoPatchFile(MonkeyMC.LastSystemData, bytes, pL, pL1, pL2))
                    {
                        if (pL.Count > 0 || pL1.Count > 0 || pL2.Count > 0)
                        {
                            NetSender.Instance.RequestSaveScord(fileName, saveName, gold, gameDate, type, 0);
                            // The first argument 1 marks system data, and 2 is used for game data
                            // below. LastSystemData is replaced only after a patch was actually
                            // sent.
                            NetSender.Instance.SendGameData(1, false, bytes, bytes.Length, pL, pL1, pL2);
                            //记录最后一次保存的数据
                            MonkeyMC.LastSystemData = bytes;
                        }
                        useOldSave = false;
                    }
                }
                else if (slotNum == 0)// 存档，需要查看最后的版本是不是该次的版本
                {
                    // A whole-file diff is forced if any bin node reports it is not OK.
                    bool isOKToUpdate = true;

                    for (int i = 0; i < MonkeyMC.GameUpdateDataBinNode.Length; i++)
                    {
                        MonkeyMC.BinPatchNode bin = MonkeyMC.GameUpdateDataBinNode[i];
                        if (!bin.isOK)
                        {
                            isOKToUpdate = false;
                        }
                    }

                    // A full diff is needed when there is no previous end index, when the stored
                    // baseline length differs from that index, when the new image's end index
                    // differs from its length, or when a bin is not OK. Otherwise only the leading
                    // region is diffed, and the bins' own patch lists supply the rest.
                    if (MonkeyMC.I_GameLastEndIndex == 0
                        || MonkeyMC.I_GameLastEndIndex != MonkeyMC.LastGameData.Length
                        || MonkeyMC.I_GameEndIndex != bytes.Length || !isOKToUpdate)
                    {
                        MonkeyMC.I_GameLastStartIndex = MonkeyMC.I_GameStartIndex;
                        MonkeyMC.I_GameLastEndIndex = MonkeyMC.I_GameEndIndex;

                        // Keeps a copy of the first I_GameStartIndex bytes as the baseline for the
                        // next prefix-only diff. bytes must be at least that long.
                        MonkeyMC.B_GamePatchLastData = new byte[MonkeyMC.I_GameStartIndex];
                        for (int i = 0; i < MonkeyMC.I_GameStartIndex; i++)
                        {
                            MonkeyMC.B_GamePatchLastData[i] = bytes[i];
                        }

                        // Full diff of the whole game image against LastGameData. The baseline is
                        // replaced only when a non-empty patch was sent.
                        if (MonkeyMC.DoPatchFile(MonkeyMC.LastGameData, bytes, pL, pL1, pL2))
                        {
                            if (pL.Count > 0 || pL1.Count > 0 || pL2.Count > 0)
                            {
                                NetSender.Instance.RequestSaveScord(fileName, saveName, gold, gameDate, type, 0);
                                NetSender.Instance.SendGameData(2, false, bytes, bytes.Length, pL, pL1, pL2);
                                //记录最后一次保存的数据
                                MonkeyMC.LastGameData = bytes;
                            }
                            useOldSave = false;
                        }
                    }
                    else
                    {
                        // Fast path: copy the current leading region so it can be diffed against
                        // the stored prefix.
                        byte[] d1 = new byte[MonkeyMC.I_GameStartIndex];
                        for (int i = 0; i < MonkeyMC.I_GameStartIndex; i++)
                        {
                            d1[i] = bytes[i];
                        }

                        if (MonkeyMC.DoPatchFile(MonkeyMC.B_GamePatchLastData, d1, pL, pL1, pL2))
                        {
                            // Adds each OK bin's prepared nodes to the prefix diff. Each node's
                            // index is shifted in place by bin.LastIndex so it addresses the whole
                            // image. For example, a node at 10 in a bin with LastIndex 5000
                            // becomes 5010.
                            for (int i = 0; i < MonkeyMC.GameUpdateDataBinNode.Length; i++)
                            {
                                MonkeyMC.BinPatchNode bin = MonkeyMC.GameUpdateDataBinNode[i];
                                if (bin.isOK)
                                {
                                    foreach (MonkeyMC.PatchNode patchNode in bin.PatchNodeList)
                                    {
                                        patchNode.index += bin.LastIndex;
                                        pL.Add(patchNode);
                                    }
                                    foreach (MonkeyMC.PatchNode patchNode in bin.ExtNodeList)
                                    {
                                        patchNode.index += bin.LastIndex;
                                        pL1.Add(patchNode);
                                    }
                                    foreach (MonkeyMC.PatchNode patchNode in bin.RemoveNodeList)
                                    {
                                        patchNode.index += bin.LastIndex;
                                        pL2.Add(patchNode);
                                    }
                                }
                            }

                            // Checks that the combined lists really turn LastGameData into bytes.
                            // If they do not, useOldSave is set so the full image is queued.
                            if (MonkeyMC.DoCheckFile(MonkeyMC.LastGameData, bytes, pL, pL1, pL2))
                            {
                                if (pL.Count > 0 || pL1.Count > 0 || pL2.Count > 0)
                                {
                                    NetSender.Instance.RequestSaveScord(fileName, saveName, gold, gameDate, type, 0);
                                    NetSender.Instance.SendGameData(2, false, bytes, bytes.Length, pL, pL1, pL2);
                                    //记录最后一次保存的数据
                                    MonkeyMC.LastGameData = bytes;
                                }
                                useOldSave = false;
                            }
                            else
                            {// 这次的数据无效，就按照老数据来，发送整体数据
                                useOldSave = true;
                            }
                        }

                        // The indices and stored prefix advance whether or not the prefix diff
                        // succeeded, so the next call compares against this save.
                        MonkeyMC.I_GameLastStartIndex = MonkeyMC.I_GameStartIndex;
                        MonkeyMC.I_GameLastEndIndex = MonkeyMC.I_GameEndIndex;
                        MonkeyMC.B_GamePatchLastData = d1;
                    }
                }
            }

            // Both branches queue the full image through SaveDataToOss. Failures are reported
            // through MonkeyGameLog, and the call still returns normally.
            if (useOldSave)
            {
                if (GameDefines.UseSplitUpdateData)
                {
                    try
                    {
                        SaveDataToOss(bytes, saveName, gold, gameDate, fileName, type);
                    }
                    catch (Exception ex)
                    {
                        MonkeyGameLog.SendGameError("SaveData sendMsg error " + (ex == null ? string.Empty : ex.Message));
                    }
              
                }
                else
                {
                    try
                    {
                        Debug.LogWarning("保存存档【】【】【】【】【】【】【】【】【】【】【】【】");
                        Debug.LogWarning(saveName);
                        SaveDataToOss(bytes, saveName, gold, gameDate, fileName, type);
                    }
                    catch (Exception ex)
                    {
                        MonkeyGameLog.SendGameError("SaveData sendMsg error " + (ex == null ? string.Empty : ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Writes content to PathKit.RESROOT plus the given name, replacing any existing file, in
        /// the same way as SaveDataLocalByName.
        /// </summary>
        static void SaveDataToLocal(byte[] content, String saveFileName)
        {
                String saveFile = PathKit.RESROOT + saveFileName;
                FileStream fileStream = new FileStream(saveFile, FileMode.Create, FileAccess.Write);
                BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                binaryWriter.Flush();
                binaryWriter.BaseStream.Seek(0, SeekOrigin.Begin);
                binaryWriter.Write(content);
                binaryWriter.Close();
        }

        /// <summary>
        /// Builds the same 7-byte-header record-store image as GetPlayerNetData and splits it into
        /// chunks of at most 20 MiB. It posts the first chunk to SendGaojiZhangHaoUrl under a name
        /// made from the resource folder and the current time.
        /// </summary>
        static void SaveBinByteToLocalServer()
        {
            int j = -1;

            main.AppData appData = main.AppData.GetInstance();
            String extend = "dev=" + appData.platform_ +
                            "\nver" + main.AppData.APPLI_VERSION + "\n";

            if (j == -1)
            {
                extend +=  "system";
            }
            
            ByteListOutputStream os = new ByteListOutputStream();
            os.WriteByte((sbyte)'s');
            os.WriteByte((sbyte)'a');
            os.WriteByte((sbyte)'v');
            os.WriteByte((sbyte)'e');
            os.WriteByte((sbyte)'0');
            os.WriteByte((sbyte)bririlin.common.cfg.Config.APPLI_TYPE);

            if (j == -1)
            {
                os.WriteByte((sbyte)j);
                RecordStore rs = null;

                try
                {
                    rs = RecordStore.OpenRecordStore(0);
                    int num = rs.GetNumRecords();

                    for (int i = 0; i < num; ++i)
                    {
                        StreamUtil.Write(os, rs.ReadRecord(i), true);
                    }
                }
                finally
                {
                    if (rs != null)
                    {
                        rs.CloseRecordStore();
                    }
                    rs = null;
                }
            }

            //拆分出来
            int Const_maxLen = 1048576*20; //每个最大是20M

            java.util.Vector ls = new java.util.Vector();
            int startIndex = 0;
            int _index = 0;

            // Chunking example: a 45,000,000-byte image with a 20,971,520-byte limit gives chunk 0
            // and chunk 1 of 20,971,520 bytes each and chunk 2 of 3,056,960 bytes. The header
            // guarantees at least one chunk.
            while (startIndex < os.Size())
            {
               
                int _num = os.Size() - startIndex;
                if (_num > Const_maxLen)
                {
                    _num = Const_maxLen;
                }

                System.String fileName = _index.ToString();
                ls.Add(new object[] { os.ToByteArray(startIndex, _num), "save", fileName });
                startIndex += Const_maxLen;
                _index++;
            }

            int curNumber = ls.Size();

            string curServerTime = getDate();

            // Splitting a RESROOT that ends in '/' leaves an empty last element, so args.Length -
            // 2 is the final folder name. Android takes one folder higher.
            string[] args = PathKit.RESROOT.Split('/');

            string s = string.Empty;

            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) //电脑端
            {
                s = args[args.Length - 2] + "_" + curServerTime; 
            }
            else if (Application.platform == RuntimePlatform.Android) //安卓端
            {
                //获取涂的地址
                s = args[args.Length - 3] + "_" + curServerTime; 
            }
            else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                //获取涂的地址
                s = args[args.Length - 2] + "_" + curServerTime; 
            }
            else
            {
                s = args[args.Length - 2] + "_" + curServerTime;
            }

            // Dots, such as those in the date from getDate, become underscores in the file
            // parameter.
            s = s.Replace('.', '_');

            // Only element 0 is taken and posted, then removed. Errors from Http.Connect are
            // swallowed.
            object[] content = (object[])ls.ElementAt(0);
           

            
            try
            {
                UnityEngine.Debug.Log("调用方法:*********SaveBinByteToLocalServer********");
                Http.Connect(MonkeyData.SendGaojiZhangHaoUrl + "file=" + s + "&index=" + content[2] + "&date=(" + curServerTime + ")", (byte[])content[0], true);
            }
            catch (System.Exception)
            { }

            content[0] = null;
            ls.RemoveElementAt(0);
        }

        /// <summary>
        /// Returns the current local time as year.month.day_hour, with month, day and hour
        /// zero-padded to two digits. Month comes from a zero-based calendar field, hence the +1,
        /// so a raw value of 2 becomes "03". Minute and second are computed but are not part of the
        /// result.
        /// </summary>
        public static string getDate()
        {
            string ret = string.Empty;
            java.util.JCalendar cg = java.util.JCalendar.GetInstance();
            cg.SetTime(new java.util.JDate(java.lang.JSystem.CurrentTimeMillis()));

            String year = string.Empty + cg.Get(java.util.JCalendar.YEAR);

            string month = string.Empty + (cg.Get(java.util.JCalendar.MONTH) + 1);
            if (java.lang.StringEx.Length(month) == 1)
            {
                month = "0" + month;
            }

            string day = string.Empty + cg.Get(java.util.JCalendar.DAY_OF_MONTH);
            if (java.lang.StringEx.Length(day) == 1)
            {
                day = "0" + day;
            }

            string hour = string.Empty + cg.Get(java.util.JCalendar.HOUR_OF_DAY);
            if (java.lang.StringEx.Length(hour) == 1)
            {
                hour = "0" + hour;
            }

            string minute = string.Empty + cg.Get(java.util.JCalendar.MINUTE);
            if (java.lang.StringEx.Length(minute) == 1)
            {
                minute = "0" + minute;
            }

            string second = string.Empty + cg.Get(java.util.JCalendar.SECOND);
            if (java.lang.StringEx.Length(second) == 1)
            {
                second = "0" + second;
            }

            ret = string.Empty + year + "." + month + "." + day + "_" + hour;

            return ret;
        }

        /*****测试使用得时候电脑端过来保存文件到服务器端***/
        public static void SaveDataToAndroidExternDir(byte[] content)
        {
         // The content argument is not used. The image is rebuilt from the record store by
         // SaveBinByteToLocalServer.
         SaveBinByteToLocalServer();
        }


        /// <summary>
        /// Stores content under the resource folder's last directory name, with dots turned into
        /// underscores. On Windows it writes to a fixed network share. On Android it passes the
        /// name plus ".save" to the native SaveToSd plugin. On OSX or iOS it only computes a path.
        /// </summary>
        private static void SaveDataToAndroidExternDir_2(byte[] content)
        {
            string[] args = PathKit.RESROOT.Split('/');

            string fileName = args[args.Length - 2];

            fileName = fileName.Replace('.', '_');

            //将2进制读取，保存到android 程序得目录下面
            String fullDir = string.Empty;

            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) //电脑端
            {
                UnityEngine.Debug.Log("调用方法:*********SaveDataToAndroidExternDir_2********");
                fullDir = @"\\203.0.113.10\update\" + fileName;
                FileStream fileStream = new FileStream(fullDir, FileMode.Create, FileAccess.Write);
                BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                binaryWriter.Flush();
                binaryWriter.BaseStream.Seek(0, SeekOrigin.Begin);
                binaryWriter.Write(content);
                binaryWriter.Close();
            }
            else if (Application.platform == RuntimePlatform.Android) //安卓端
            {
                fullDir = Application.persistentDataPath;
                // Cuts persistentDataPath at "/Android" to reach the external storage root.
                // IndexOf returns -1 if that text is missing, and Substring then throws.
                fullDir = fullDir.Substring(0, fullDir.IndexOf("/Android"));
                fullDir += "/welmelia/";

                String fileNameP = fullDir + fileName;

                String getPath = string.Empty;

                fileName += ".save";

                bririlin.unity.native.BririlinPlugin.SaveToSd(fileName,content,out getPath);
            }
            else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                fullDir = @"\\203.0.113.10\update\" + fileName;
            }
        }

        /// <summary>
        /// Queues a full save for upload. The item gets the next GI_OssUpdateIndex as both its key
        /// and its index, and isSend false, so OnOssUpdateSend will pick it up.
        /// </summary>
        static void SaveDataToOss(byte[] content, String scordWholeName, long gold, string gameDate, string fileName ,int type)
        {
            GI_OssUpdateIndex++;

            OssUpdateDataBucketItem item = new OssUpdateDataBucketItem();
            item.index = GI_OssUpdateIndex;
            item._type = type;
            item._data = content;
            item.fileName = fileName;
            item.scordWholeName = scordWholeName;
            item.gold = gold;
            item.gameDate = gameDate;
            item.isSend = false;
            UnityEngine.Debug.Log("------父-------:++++++");
            OssUpdateListDic.Add(GI_OssUpdateIndex, item);
        }

        /// <summary>
        /// Returns the operateId recorded for the queued item by OnOssPutBucketRes, or 0 when no
        /// item has this key.
        /// </summary>
        public static int getOperateIDFromItem(int index)
        {
            OssUpdateDataBucketItem out_item = null;
            if (OssUpdateListDic.TryGetValue(index, out out_item))
            {
                return out_item.operateId;
            }

            return 0;
        }

        /// <summary>
        /// Ends an upload: clears the shared in-progress flag so OnOssUpdateSend can start the next
        /// item, and drops the item. Removing a missing key does nothing.
        /// </summary>
        public static void OnOperateIDUpdateExit(int index)
        {
            OssManager.OssSaveBucketIng = false;
            OssUpdateListDic.Remove(index);
        }

        /// <summary>
        /// Starts at most one upload per call. It runs only while connected and while neither an
        /// OSS save nor a key fetch is in progress.
        /// </summary>
        public static void OnOssUpdateSend()
        {
            if (Globals.Instance.MGSNetManager.Connected && (!OssManager.OssSaveBucketIng && !OssManager.GetKeyIng))
            {
                foreach (OssUpdateDataBucketItem item in OssUpdateListDic.Values)
                {
                    // Until the bucket name is known, only one RequestSaveScord is sent, for the
                    // first item seen. OssGetBucketName then blocks repeats, and no upload starts
                    // until OnOssPutBucketRes stores a bucket name.
                    if (OssManager.OssSaveBucketName.Length <= 0)
                    {
                       if (!OssManager.OssGetBucketName)                       
                       {
                            Debug.LogWarning("第一次保存【】【】【】【】【】【】");

                            NetSender.Instance.RequestSaveScord(item.fileName, item.scordWholeName,item.gold,item.gameDate,item._type, item.index);
                        }
                        OssManager.OssGetBucketName = true;
                        //发送命令去拿到桶的名字，然后在这边去
                    }
                    else if (item.isSend == false)
                    {
                        //发送命令去拿到桶的名字，然后在这边去，去做上传操作
                        NetSender.Instance.RequestSaveScord(item.fileName, item.scordWholeName, item.gold, item.gameDate,item._type, item.index);
                        //准备OSS
                        item.isSend = true;

                        // The item is marked sent before compressing. If compression throws, the
                        // item is removed, and the immediate break stops the loop from enumerating
                        // the changed dictionary.
                        byte[] compress_data = null;
                        try //压缩异常了
                        {
                            compress_data = CompressioManager.Instance.CompressionMemoryData(item._data);
                        }
                        catch (Exception ex)
                        {
                            MonkeyGameLog.SendGameError("SaveData CompressionMemoryData error " + (ex == null ? string.Empty : ex.Message));
                            OssUpdateListDic.Remove(item.index);
                            break;
                        }

                        try
                        {
                            string prefix = Globals.Instance.MOssManager.getOssPathByType(item._type);

                            // An empty type path falls back to ChannelId/PlayerID/GAME_ID/
                            // followed by the item's save name.
                            if (prefix == string.Empty)
                            {
                                prefix = ThirdPartyPlatform.ChannelId + "/" +
                                        Globals.Instance.MGameDataManager.MActorData.PlayerID + "/" + GameDefines.GAME_ID + "/";

                                prefix = prefix + item.scordWholeName;
                            }

                            // A successful start marks an OSS save in progress until
                            // OnOperateIDUpdateExit or the editor reply path clears it. A refused
                            // start drops the item without a retry.
                            if (Globals.Instance.MOssManager.UpLoadToOss(item.index, 0, OssManager.OssSaveBucketName, prefix, compress_data))
                            {
                                OssManager.OssSaveBucketIng = true;
                            }else
                            {
                                OssUpdateListDic.Remove(item.index);
                            }
                        }
                        catch (Exception ex)
                        {
                            OssManager.OssSaveBucketIng = false;
                            OssUpdateListDic.Remove(item.index);
                            MonkeyGameLog.SendGameError("SaveData UpLoadToOss error " + (ex == null ? string.Empty : ex.Message));
                        }

                        // Only the first unsent item is handled per call.
                        break; 
                    }
                }
            }
        }

        /// <summary>
        /// Handles the server's put-bucket reply for the queued item named by res.bufIndex. It
        /// records the first bucket name seen and the operateId. In the editor, when UseCsharpOss
        /// is off, it completes the save itself instead of using OSS.
        /// </summary>
        public static void OnOssPutBucketRes(sg.GS2C_OSS_Put_Bucket_Res res)
        {
            OssUpdateDataBucketItem out_item = null;
            if (!OssUpdateListDic.TryGetValue(res.bufIndex, out out_item))
            {
                return;
            }

            // Only the first reply sets the bucket name. Later replies keep it, which lets
            // OnOssUpdateSend move past its bucket-name wait.
            if (OssManager.OssSaveBucketName.Length <= 0)
            {
                OssManager.OssSaveBucketName = res.bucket;
            }

            out_item.operateId = res.operateId;
            if (Application.platform == RuntimePlatform.WindowsEditor && !GameDefines.UseCsharpOss)
            {
                //推送到服务器端去

                byte[] compress_data = CompressioManager.Instance.CompressionMemoryData(out_item._data);

                string saveName = res.objKey;
                string[] args = saveName.Split('/');
                // The file parameter is the fourth '/'-separated segment of the object key. A key
                // with fewer segments throws here.
                string s = args[3];


                String curServerTime = getDate();

                int operateID = res.operateId;

                try
                {
                    UnityEngine.Debug.Log("调用方法:*********OnOssPutBucketRes********");
                    Http.Connect(MonkeyData.SendGaojiZhangHaoUrl + "file=" + s + "&index=" + 1 + "&date=(" + curServerTime + ")", compress_data, true);
                }
                catch (System.Exception)
                { }

                // After posting, the item is dropped and the save is reported as checked with this
                // operateId. The shared in-progress flag is then cleared.
                OssUpdateListDic.Remove(res.bufIndex);   
                //发送成功
                NetSender.Instance.RequestCheckSaveResult(operateID, 1, "1234567890abcdefg0WindowsTest");

                // A pending mail id asks the mail manager to recheck mail after the save.
                if (MailManager.GetMailID > 0)
                {
                    MailManager.NeedCheckMail = true;
                }

                OssManager.OssSaveBucketIng = false;
            }
        }

        #endregion

        #region 【数据相关】

        /// <summary>
        /// Reads a whole file from PathKit.RESROOT. It returns null when the file is missing or
        /// when any I/O exception occurs, and logs the message.
        /// </summary>
        public static byte[] LoadDataFromLocal(String fileName)
        {
            try
            {
                string loadFile = PathKit.RESROOT + fileName;
                Debug.LogWarning(loadFile);

                Debug.LogWarning("【】【】【】【】【】【】【】【】【】【】【】【】【】【】【【】【】");
                if (!File.Exists(loadFile))
                {
                    return null;
                }
                FileStream fileStream = new FileStream(loadFile, FileMode.OpenOrCreate, FileAccess.Read);

                byte[] content = new byte[fileStream.Length];
                fileStream.Read(content, 0, (int)fileStream.Length);
                Debug.LogWarning("【】【】【】【】【】【】【】【】【】【】【】【】【】【】【【】【】");
                fileStream.Close();
                return content;
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Compares data's MD5 with the server save list. It returns -1 when the list is null or
        /// empty, or when no entry has this file name. It returns 0 when the first entry with this
        /// name has a matching MD5, and that entry's operatId when the MD5 differs.
        /// </summary>
        public static int CheckMD5(string fileName, byte[] data)
        {
            string md5 = DataHelper.GetMD5HashFromByteArry(data);
            System.Collections.Generic.Dictionary<int, OssManager.ScordStru> dic = Globals.Instance.MOssManager.GetScordList();
            if (dic == null || dic.Count() < 1)
                return -1;
            foreach (var item in dic.Values)
            {
                if (item.scordFileName.Equals(fileName))
                {
                    if (item.md5.Equals(md5))
                    {
                        return 0;
                    }
                    else
                    {
                        return item.operatId;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Deletes a file under PathKit.RESROOT if it exists. Exceptions are logged, never thrown.
        /// </summary>
        public static void DelScordFromLocal(String fileName)
        {
            try
            {
                string delFile = PathKit.RESROOT + fileName;
                if (!File.Exists(delFile))
                {
                    return;
                }
                File.Delete(delFile);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }



        #endregion


        /// <summary>
        /// One queued full save. index is its OssUpdateListDic key and upload buffer index, _type
        /// selects the OSS path and request type, isSend is set once an upload has started, and
        /// operateId comes from the put-bucket reply.
        /// </summary>
        public class OssUpdateDataBucketItem
        {
            public System.Int32 index;
            public int _type;
            public System.Byte[] _data;
            public string scordWholeName;
            public long gold;
            public string gameDate;
            public string fileName;
            public System.Boolean isSend;
            public int operateId;
        }
    }
}
