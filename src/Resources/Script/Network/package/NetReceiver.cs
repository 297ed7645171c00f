/****************************************************************
* 
* 脚本描述：游戏接收包处理类
*
*/
using UnityEngine ;
using Assets.Scripts.data;
using Assets.Scripts.Network.obledex.NetUtilities;
using obledex.NetLib.Network;
using sg;
using Assets.Scripts;
using ProtoBuf;

using Assets.MonkeyScript;


using System.Collections.Generic;
using system.billing.ui;

using java.lang;


/// <summary>
/// Turns server responses into client state. GetReceiverData deserializes a packet body with
/// protobuf-net into the response type chosen by its opcode. Each method tagged with PacketHandler
/// then casts pak.m_object to that same type, so the opcode-to-type pairs in the attributes and in
/// GetReceiverData must stay in step. Most handlers act only when errorCode is 10000 and write
/// results into shared singletons and static flags (Globals managers, GameDefines, CYReceiver,
/// MonkeyGameLog, MailManager) that other code reads, and several chain the next request: entering
/// the game asks for OSS keys, the key reply asks for the save list, and the save list reply asks
/// for pay info. The mail list pages itself through mailNumReceived, and the pay status notice and
/// the medal reply coordinate through IsGetPayNotiy over which of them finishes the current order.
/// </summary>
public class NetReceiver : Singleton<NetReceiver>
{
    public Packet PlayerInfoChangePacket = null;

    private NetReceiverPublisher _mPublisher;

    /// <summary>
    /// Page counter for the mail list. At 0, the next list reply clears the inbox first.
    /// ReceiveGetMailList raises it for each page it requests and sets it to 1 when paging ends,
    /// after which later list replies add to the inbox without clearing it.
    /// </summary>
    private int mailNumReceived;

    public NetReceiver()
        : base()
    {
        _mPublisher = new NetReceiverPublisher();
    }

	[PacketHandler(PacketOpcode.C2GS_HEARTBEAT_REQ, typeof(GS2C_Heartbeat_Res))]
	public void ReceiveHeartBeat( Packet pak ) {

        GS2C_Heartbeat_Res res = (GS2C_Heartbeat_Res)pak.m_object;
        // Only the 10000 reply changes anything. The server time is stored exactly as sent in
        // curSerTime, unlike ReceiveEnterGameServer, which multiplies playerRole.currTime by 1000
        // first. The same stored value is then pushed into ClockTime.
        if (res.errorCode == 10000)
        {
            Debug.Log("Receive the heart beat successful.");
            Singleton<Globals>.Instance.MOssManager.CurrServerTime = res.curSerTime;
            bririlin.unity.util.ClockTime.SetTime(Singleton<Globals>.Instance.MOssManager.CurrServerTime, 10);
            // MGSNetManager is tested through its bool conversion, so the heartbeat is forwarded
            // only when that test yields true.
            if (Singleton<Globals>.Instance.MGSNetManager)
            {
                Singleton<Globals>.Instance.MGSNetManager.ReceiveHeartBeat();
            }
        }
	}

    [PacketHandler(PacketOpcode.CHANNEL_AND_VERSION_REQ, typeof(LS2C_Channel_And_Version_Res))]
    public void ReceiveCheckChannelAndVersion ( Packet pak )
    {
        // Records a TalkingDataGA event and forwards the whole packet without reading errorCode
        // here, so any result check is left to MGSNetManager.
        TalkingDataGA.CY_Event("checkversionsucess");
        Singleton<Globals>.Instance.MGSNetManager.ReceiveCheckChannelAndVersion(pak);
    }

    [PacketHandler(PacketOpcode.VERIFY_SESSION_REQ, typeof(LS2C_Verify_Session_Res))]
    public void ReceiveTh3PlatformVerifySession(Packet pak)	
    {
        LS2C_Verify_Session_Res res = (LS2C_Verify_Session_Res)pak.m_object;
        Debug.LogWarning("第三方渠道响应请求");
        Debug.LogWarning(res.errorCode + "【】【】【】【【】【】【】【】【】【】【】");
        // Codes 10000 and 10053 both forward the packet to MGSNetManager, and only 10000 also
        // records the TalkingDataGA event. Codes 10002, 10038 and any other code end the handler
        // with nothing done.
        if (res.errorCode == 10000)
        {
            TalkingDataGA.CY_Event("reqloginsucess");
            Singleton<Globals>.Instance.MGSNetManager.ReceiveTh3PlatformVerifySession(pak);
        }
        else if (res.errorCode == 10053)
        {
            Singleton<Globals>.Instance.MGSNetManager.ReceiveTh3PlatformVerifySession(pak);
        }
        else if (res.errorCode == 10002)
        {
        }
        else if (res.errorCode == 10038)
        {
        }
    }

	[PacketHandler(PacketOpcode.LOGIN_CHALLENGE_REQ, typeof(LS2C_Login_Challenge_Res))]
	public void ReceiveLoginChallenge( Packet pak ) {
        // Like ReceiveLoginProof, records an event and hands the whole packet to MGSNetManager,
        // which handles this login step from the raw packet.
        TalkingDataGA.CY_Event("loginsessionone_sucess");
        Singleton<Globals>.Instance.MGSNetManager.ReceiveLoginChallenge(pak);
	}

    [PacketHandler(PacketOpcode.LOGIN_PROOF_REQ, typeof(LS2C_Login_Proof_Res))]
    public void ReceiveLoginProof(Packet pak)
    {
        TalkingDataGA.CY_Event("loginsessiontwo_sucess");
        Singleton<Globals>.Instance.MGSNetManager.ReceiveLoginProof(pak);

    }

    [PacketHandler(PacketOpcode.ALL_GAME_BULLETIN_BOARD, typeof(LS2C_Login_Game_Notify_Res))]
    public void ReceiveLoginAnnouncement(Packet pak)
    {
        LS2C_Login_Game_Notify_Res res = (LS2C_Login_Game_Notify_Res)pak.m_object;
        Debug.Log("NoticeInfo____" + res.errorCode);
        // Bulletins are appended to the actor's NoticeStr queue in the order received, with
        // linkModelId cast straight to NoticeInfo.ELinkType. Nothing is cleared first, so a second
        // reply adds to the notices already queued.
        if (res.errorCode == 10000)
        {
            //获取游戏公告。

            Queue<NoticeInfo> info = Singleton<Globals>.Instance.MGameDataManager.MActorData.NoticeStr;
            for (int i = 0; i < res.bulletins.Count; ++i)
            {
                NoticeInfo noticeInfo = new NoticeInfo();
                noticeInfo.title = res.bulletins[i].title;
                noticeInfo.content = res.bulletins[i].content;
                noticeInfo.strLink = res.bulletins[i].linkUrl;
                noticeInfo.eType = (NoticeInfo.ELinkType)res.bulletins[i].linkModelId;
                info.Enqueue(noticeInfo);
            }
        }

        // Runs whatever errorCode was. When no activation code is needed, it requests the login
        // server with "-1". When a code is needed, it sends AllPowerfulActiveCode only if
        // ForbidActiveCode is set, and otherwise sends no request from this handler.
        if (ThirdPartyPlatform.needActivtionCode)
        {
            if (ThirdPartyPlatform.ForbidActiveCode)
            {
                Singleton<Globals>.Instance.MGSNetManager.RequestEnterLoginServer(ThirdPartyPlatform.AllPowerfulActiveCode);
            }
        }
        else
        {
            Singleton<Globals>.Instance.MGSNetManager.RequestEnterLoginServer("-1");
        }
    }

    [PacketHandler(PacketOpcode.CONFORM_SERVER_REQ, typeof(LS2C_Confirm_Server_Res))]
    public void ReceiveLoginConfirmGameServer(Packet pak)
    {
        Singleton<Globals>.Instance.MGSNetManager.ReceiveLoginConfirmGameServer(pak);
    }

    [PacketHandler(PacketOpcode.USER_BINDING_REQ, typeof(LS2C_Account_Bind_Res))]
    public void ReceiveUserBinding(Packet pak)
    {
        LS2C_Account_Bind_Res res = (LS2C_Account_Bind_Res)pak.m_object;
        // A bind reply with any code other than 10000 wipes the stored login name and password,
        // while a 10000 reply leaves them as they are.
        if (res.errorCode == 10000)
        {
        }
        else
        {
            GameDefines.Setting_LoginName = string.Empty;
            GameDefines.Setting_LoginPass = string.Empty;
        }
    }

    [PacketHandler(PacketOpcode.USER_UNBINDING_REQ, typeof(LS2C_Account_Unbind_Res))]
    public void ReceiveUserUnbinding(Packet pak)
    {
        LS2C_Account_Unbind_Res res = (LS2C_Account_Unbind_Res)pak.m_object;
        // The reverse of ReceiveUserBinding: the stored login name and password are wiped only on
        // 10000.
        if (res.errorCode == 10000)
        {
            GameDefines.Setting_LoginName = string.Empty;
            GameDefines.Setting_LoginPass = string.Empty;
        }
    }

    [PacketHandler(PacketOpcode.C2GS_RECONNECT_REQ, typeof(GS2C_Reconnection_Res))]
    public void ReceiveReConnectGameServer(Packet pak)
    {
        GS2C_Reconnection_Res res = (GS2C_Reconnection_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // StartCrypt runs before SendCacheRequestQueue, so requests cached while disconnected
            // are sent only after MGSNetManager has started its crypt step. The medal request then
            // refreshes the pay state.
            Singleton<Globals>.Instance.MGSNetManager.StartCrypt();
            Singleton<PacketManager>.Instance.SendCacheRequestQueue();

            Debug.Log("Reconnect the game server successful.");

            NetSender.Instance.RequestGetPlayMedal();
        }
        else if (res.errorCode == 10002)
        {
            // Code 10002 only sets Is_NextFlagRestart and RealTimeErrorMsg for other code to act
            // on. Codes other than 10000 and 10002 are ignored.
            Singleton<Globals>.Instance.Is_NextFlagRestart = true;
            CYReceiver.RealTimeErrorMsg = "游戏重新连接失败"+"(10002)";
        }
    }

    [PacketHandler(PacketOpcode.Check_Player_Name_Res, typeof(GS2C_Check_Player_Name_Res))]
    public void ReceiveCheckPlayerName(Packet pak)
    {
        GS2C_Check_Player_Name_Res res = (GS2C_Check_Player_Name_Res)pak.m_object;
    }

    [PacketHandler(PacketOpcode.C2GS_CREATE_ROLE_REQ, typeof(GS2C_Create_Player_Res))]
    public void ReceiverCreatePlayer(Packet pak)
    {
        GS2C_Create_Player_Res res = (GS2C_Create_Player_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
            // A 10000 reply without playerRole returns before any actor data or TalkingDataGA
            // report is touched.
            if (res.playerRole == null)
            {
                return;
            }

            Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateFromServerData(res.playerRole);
            Debug.Log("[NetReceiver]:  Request this player necessary data 0.1");

            long iPlayerID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;

            UnityEngine.Debug.Log("$$$$$$$$$$%" + iPlayerID);

            Debug.Log("[NetReceiver]:  Request this player necessary data 0.2");

            Debug.Log("[NetReceiver]:  Request this player necessary data 0.3");

            long sendTalkingDataUserID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            int sendTalkingDataUserPortID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PortID;

            // Id and level become strings by appending string.Empty, so a player 42 at level 1 is
            // reported as "42" and "1", with the name taken from the data just updated.
            TalkingDataGA.TalkingDataCreatRole(sendTalkingDataUserID + string.Empty,
                Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name,
                Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.LevelRole + string.Empty);

        }
        else
        {
            Debug.LogError("reguest error");
        }
    }

	[PacketHandler(PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ, typeof(GS2C_Enter_Game_Res))]
	public void ReceiveEnterGameServer( Packet pak ) {

        GS2C_Enter_Game_Res res = (GS2C_Enter_Game_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
            // StartCrypt is called before the playerRole null check, so it still runs for a 10000
            // reply that carries no role.
            Singleton<Globals>.Instance.MGSNetManager.StartCrypt();
            bool isnew = res.isFirst;
            Debug.Log("[NetReceiver]: Success In ReceiveEnterGameServer");

            if (res.playerRole == null)
            {
                return;
            }

            Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateFromServerData(res.playerRole);

            // RequestOssKey(-1) starts the save chain. Its reply lands in ReceiveBucketKey, which
            // requests the save list handled by ReceiveGetScord, which in turn requests pay info.
            NetSender.Instance.RequestOssKey(-1);

            NetSender.Instance.RequestGetPlayMedal();

            // currTime is multiplied by the long literal 1000L, so the product is computed as a
            // long; a currTime of 5 is stored as 5000 and then handed to ClockTime.
            Singleton<Globals>.Instance.MOssManager.CurrServerTime = res.playerRole.currTime * 1000L;
            bririlin.unity.util.ClockTime.SetTime(Singleton<Globals>.Instance.MOssManager.CurrServerTime, 10);

            Debug.Log("[NetReceiver]:  Request this player necessary data 0.1");

            UnityEngine.Debug.Log("$$$$$$$$$$%" + res.playerRole.roleId);
            UnityEngine.Debug.LogWarning("$$$$$$$$$$%" + res.playerRole.roleId);
            // LoadLocalPayData runs last, after the actor data has been refreshed from playerRole.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.LoadLocalPayData();
        }
        else if (res.errorCode == 30030)
        {
            //提示玩家已经被封，不能登陆
            GameDefines.isBeBanedLogin = true;
        }
    }
    [PacketHandler(PacketOpcode.GS2C_MANAGER_KICK_OUT, typeof(GS2C_Manager_Kick_Out_Res))]
    public void ReceiverManagerKickout(Packet pak)
    {
        GS2C_Manager_Kick_Out_Res res = (GS2C_Manager_Kick_Out_Res)pak.m_object;
        // IsKickOutByServer is set for every kick-out packet, whatever its code. Codes 10000 and
        // 30028 also request a restart through Is_NextFlagRestart, while 30029 raises
        // RealTimeError instead, and each of the three sets its own message.
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.Is_NextFlagRestart = true;

            CYReceiver.RealTimeErrorMsg = "已被踢出服务器,请联系客服人员" + "(0)";
        }
        else if (res.errorCode == 30028)
        {
            Singleton<Globals>.Instance.Is_NextFlagRestart = true;
            CYReceiver.RealTimeErrorMsg = "已被GM踢出服务器,请联系客服人员" + "(30028)";
		}
        else if (res.errorCode == 30029)
        {
            CYReceiver.RealTimeError = true;
            CYReceiver.RealTimeErrorMsg = "已被踢出服务器,请联系客服人员" + "(30029)";
        }
        CYReceiver.IsKickOutByServer = true;
    }

    /// <summary>
    /// 获取OssKey
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ, typeof(GS2C_OSS_Get_Bucket_Key_Res))]
    public void ReceiveBucketKey(Packet pak)
    {
        GS2C_OSS_Get_Bucket_Key_Res res = (GS2C_OSS_Get_Bucket_Key_Res)pak.m_object;

        // The diagnostic block reads entries 0 and 1 directly, and the Count > 1 check keeps those
        // indexes in range. The secrets are reported only as present or null.
        if (res.userBucketKeys.Count > 1)
        {
        Debug.LogWarning("KeyID的值为【】【】【】【】【】【】【】【】");
        if (res.userBucketKeys[0].accessKeyId != null)
        {
            Debug.LogWarning(res.userBucketKeys[0].accessKeyId);
        }
        else
        {
            Debug.LogWarning("KEYID为null");
        }
        Debug.LogWarning("KeySecret的值为【】【】【】【】【】【】【】【】【】【");
        if (res.userBucketKeys[0].accessKeySecret != null)
        {
            Debug.LogWarning("KeySecret received");
        }
        else
        {
            Debug.LogWarning("KeySeret为null");
        }
        Debug.LogWarning("keyType的值为【】【】【】【】【【】【】【】【】");
        Debug.LogWarning(res.userBucketKeys[0].keyType);

        Debug.LogWarning("KeyID222的值为【】【】【】【】【】【】【】【】");
        if (res.userBucketKeys[1].accessKeyId != null)
        {
            Debug.LogWarning(res.userBucketKeys[1].accessKeyId);
        }
        else
        {
            Debug.LogWarning("KEYID为null");
        }
        Debug.LogWarning("KeySecret22222的值为【】【】【】【】【】【】【】【】【】【");
        if (res.userBucketKeys[1].accessKeySecret != null)
        {
            Debug.LogWarning("KeySecret received");
        }
        else
        {
            Debug.LogWarning("KeySeret为null");
        }
        Debug.LogWarning("keyType222222的值为【】【】【】【】【【】【】【】【】");
        Debug.LogWarning(res.userBucketKeys[1].keyType);
        }

        if (res.errorCode == 10000)
        {
            // On 10000, the key age counter is reset and the refresh count raised before any key
            // is applied.
            Singleton<Globals>.Instance.MOssManager.fromLastGetKeyTime = 0;
            Singleton<Globals>.Instance.MOssManager.resKeyFreshTime++;
            bool needConfigOss = false;
            // Each key is routed by keyType: UPSERT keys configure the upload side and GET keys
            // the download side. A key of any other type passes both tests untouched but can still
            // trigger the client init below.
            foreach (GS2C_OSS_Get_Bucket_Key_Res.UserBucketKey key in res.userBucketKeys)
            {
                if (key.keyType == (int)Constant.BUCKET_OPERATE.UPSERT)
                {
                    Singleton<Globals>.Instance.MOssManager.UpdateUpLoadOssStru(key.endpoint, key.accessKeyId, key.accessKeySecret, key.securityToken);
                }
                if (key.keyType == (int)Constant.BUCKET_OPERATE.GET)
                {
                    Singleton<Globals>.Instance.MOssManager.UpdateDownLoadOssStru(key.endpoint, key.accessKeyId, key.accessKeySecret, key.securityToken);
                }
                // needConfigOss makes the client init run at most once per reply, using the
                // endpoint of the first key in the list, and only when UseCsharpOss is off.
                if (!needConfigOss)
                {
                    needConfigOss = true;
                    if (!GameDefines.UseCsharpOss)
                    {
                        TalkingDataGA.InitOssClient(key.endpoint);
                    }
                }
            }
			// The save list is requested only after the keys have been applied, so ReceiveGetScord
			// can download with them.
			NetSender.Instance.RequestGetScordList();
        }
    }
    [PacketHandler(PacketOpcode.C2GS_OSS_GET_BUCKET_REQ, typeof(GS2C_OSS_Get_Bucket_Res))]
    public void ReceiveGetScord(Packet pak)
    {
        GS2C_OSS_Get_Bucket_Res res = (GS2C_OSS_Get_Bucket_Res)pak.m_object;
        Debug.LogWarning("收到存储列表包【】【】【】【】【】【】【】【】【】【】");
        Debug.LogWarning(res.errorCode);
        Debug.LogWarning(res.userBuckets.Count);

        if (res.errorCode == 10000)
        {
            if (res.userBuckets != null && res.userBuckets.Count > 0)
            {
                foreach (GS2C_OSS_Get_Bucket_Res.UserBucket bucket in res.userBuckets)
                {
					TalkingDataGA.CY_Event("ossgetbucket_" + bucket.fname+"_"+ bucket.gold);
					Singleton<Globals>.Instance.MOssManager.UpdateScordDic(bucket.operateId, bucket.type, bucket.objKey,
						bucket.bucket, bucket.gold, bucket.fname, bucket.saveTime, bucket.md5);
					// Type 1 buckets feed LastSaveDataTime from updateTime, and every other type
					// feeds LastSaveGameTime from saveTime parsed as a long. Each static is
					// written only while it is still 0 or below, so the first bucket of each kind
					// wins and later replies do not overwrite it.
					if (bucket.type == 1)
					{
						if (OssManager.LastSaveDataTime <= 0.0)
						{
							OssManager.LastSaveDataTime = bucket.updateTime;
						}
					}
					else if (OssManager.LastSaveGameTime <= 0.0)
					{
						OssManager.LastSaveGameTime = JLong.ParseLong(bucket.saveTime);
					}


                }
                // FirstDownloadSys gates the download so that only the first non-empty list reply,
                // while the flag is false, picks save records from GetScordList and starts their
                // download.
                if (!OssManager.FirstDownloadSys)
                {
                    OssManager.FirstDownloadSys = true;
                    Dictionary<int, OssManager.ScordStru> dictionary = Singleton<Globals>.Instance.MOssManager.GetScordList();

                    OssManager.ScordStru load_data = null;
                    OssManager.ScordStru load_friend = null;
                    if (dictionary != null && dictionary.Count != 0)
                    {
                        // If several records share a type, the last one enumerated is kept for
                        // that type.
                        foreach (OssManager.ScordStru item in dictionary.Values)
                        {
                            Debug.LogWarning("存档类型【】【】【】【【】【【】【】【】");
                            Debug.LogWarning(item._type);
                            if (item._type == (int)OssManager.ScordStru.ESType.ESINGLE)
                            {
                                load_data = item;
                            }
                            if (item._type == (int)OssManager.ScordStru.ESType.ECUSTOMERIDS)
                            {
                                load_friend = item;
                            }
                        }

                        if (load_data != null)
                        {
                            Debug.LogWarning("加载1001存档");
                            // The tag joins GAME_ID, the player id and the fixed slot 1001. With
                            // GAME_ID G and player 42, the tag is "G_42_slotNum1001".
                            string dataTag = GameDefines.GAME_ID + "_" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID + "_slotNum" + 1001;
                            int operateID = load_data.operatId;
                            // When UseCsharpOss is off and the game runs in the Windows editor or
                            // USE_Http_Download_Store is set, MonkeyData downloads by tag. Every
                            // other case downloads through MOssManager by the record's operatId.
                            if (!GameDefines.UseCsharpOss)
                            {
                                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor
                                    || GameDefines.USE_Http_Download_Store)
                                {
                                    string count = dataTag;
                                    Assets.Scripts.data.MonkeyData.DownloadPlayerNetData(count);
                                }
                                else
                                {
                                    Singleton<Globals>.Instance.MOssManager.DownLoadFromOss(operateID);
                                }
                            }
                            else
                            {
                                Singleton<Globals>.Instance.MOssManager.DownLoadFromOss(operateID);
                            }
                        }
                        else
                        {
                            // With no single-save record there is nothing to load, so both login
                            // and the system load are marked finished here.
                            GameDefines.loginFinish = true;
                            GameDefines.loadSystemFinish = 1;
                        }
                        if (load_friend != null)
                        {
                            // The friend tag follows the same pattern with "_friend" and 1, giving
                            // "G_42_friend1" for the example above, and takes the same choice of
                            // download route.
                            string friendTag = GameDefines.GAME_ID + "_" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID + "_friend" + 1;
                            int friendOperatID = load_friend.operatId;
                            if (!GameDefines.UseCsharpOss)
                            {
                                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor
                                    || GameDefines.USE_Http_Download_Store)
                                {
                                    string dataTag1 = friendTag;
                                    Assets.Scripts.data.MonkeyData.DownloadPlayerNetFriendData(dataTag1);
                                }
                                else
                                {
                                    Singleton<Globals>.Instance.MOssManager.DownLoadFromOss(friendOperatID);
                                }
                            }
                            else
                            {
                                Singleton<Globals>.Instance.MOssManager.DownLoadFromOss(friendOperatID);
                            }
                        }
                        else
                        {
                            // Without a friend record, the friend data is flagged as prepared, so
                            // code waiting on it does not wait for a download.
                            Singleton<Globals>.Instance.MOssManager.isDownLoadDataFriendPrepared = true;
                        }
                    }
                }
            }
            else
            {
                // A null or empty bucket list marks login finished without touching
                // FirstDownloadSys or loadSystemFinish.
                GameDefines.loginFinish = true;
            }
            // Pay info is requested for every 10000 reply, empty or not, which continues the chain
            // into ReceiveGS2C_Get_Player_Pay_Info_Res.
            NetSender.Instance.Get_Player_Pay_Info_Req();
        }
    }

    [PacketHandler(PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ, typeof(GS2C_OSS_Put_Bucket_Res))]
    public void ReceivePutBucket(Packet pak)
    {
        GS2C_OSS_Put_Bucket_Res res = (GS2C_OSS_Put_Bucket_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // Only 10000 replies are passed on to MonkeyData, and other codes are dropped.
            Assets.Scripts.data.MonkeyData.OnOssPutBucketRes(res);
        }
    }
    [PacketHandler(PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ, typeof(GS2C_OSS_Del_Bucket_Res))]
    public void ReceiveDelScordResult(Packet pak)
    {
        GS2C_OSS_Del_Bucket_Res res = (GS2C_OSS_Del_Bucket_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // Removes the local record by the operateId the reply carries.
            Singleton<Globals>.Instance.MOssManager.DelOneScore(res.operateId);
        }
    }
    [PacketHandler(PacketOpcode.C2GS_OSS_NOTIFY_End_REQ, typeof(GS2C_OSS_Notify_End_Res))]
    public void ReceiveSaveCheckResult(Packet pak)
    {
        GS2C_OSS_Notify_End_Res res = (GS2C_OSS_Notify_End_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
           
        }
    }
    [PacketHandler(PacketOpcode.C2GS_RECHARGE_ADD_REQ, typeof(Send_Player_Role))]
    public void Receiveplayerrole(Packet pak)
    {
        Send_Player_Role res = (Send_Player_Role)pak.m_object;

        
    }
    [PacketHandler(PacketOpcode.C2GS_RECHARGE_UPDATE_STATE_REQ, typeof(Send_Player_Wealth))]
    public void Receiveplayerwealth(Packet pak)
    {
        Send_Player_Wealth res = (Send_Player_Wealth)pak.m_object;
    }
	[PacketHandler(PacketOpcode.GS2C_MULTIPLE_LOGIN, typeof(GS2C_Multiple_Login_Res))]
	public void OnMultiplePlayerLogin(Packet pak)
	{
		GS2C_Multiple_Login_Res res = (GS2C_Multiple_Login_Res)pak.m_object;

		if (res.errorCode == 10000)
		{
			// Sets isMultiPlayerLogin only on 10000, and nothing in this class clears it.
			GameDefines.isMultiPlayerLogin = true;
		}
	}

    [PacketHandler(PacketOpcode.PAY_ADD_ORDER_REQ, typeof(GS2C_Pay_Add_Order_Res))]
    public void ReceivePayAddOrder(Packet pak)
    {
        GS2C_Pay_Add_Order_Res res = (GS2C_Pay_Add_Order_Res)pak.m_object;
        Debug.LogWarning("接收到支付添加订单包");
        Debug.LogWarning(res.errorCode + "【】【】【】【】【】【】【】【】");

        // Code 10000 hands orderId, goodsId and extra to MCYReceiver. Any other code only sets the
        // static PayFailed flag for other code to notice.
        if (res.errorCode == 10000)
        {
            Debug.Log("[GUIVipStore]: ReceivePayAddOrder orderId " + res.orderId);
            Singleton<Globals>.Instance.MCYReceiver.GetPayOrderIDSucess(res.orderId, res.goodsId, res.extra);
        }
        else
        {
            CYReceiver.PayFailed = true;
        }
    }

    [PacketHandler(PacketOpcode.C2GS_Get_Player_Pay_Info_Req, typeof(GS2C_Get_Player_Pay_Info_Res))]
	public void ReceiveGS2C_Get_Player_Pay_Info_Res(Packet pak)
	{
        GS2C_Get_Player_Pay_Info_Res res = (GS2C_Get_Player_Pay_Info_Res)pak.m_object;
		// HandleErrorCode is called for every code, before the result is checked.
		HandleErrorCode(res.errorcode);
		if (res.errorcode == (int)EErrorCode.OK) 
		{
            MonkeyPlayerData mActorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            // The total purchase count is written first, then each good's own count is written
            // together with that same total.
            mActorData.UpdatePlayerTotalBuyNum((int)res.totalBuyTimes);
            foreach (sg.GS2C_Get_Player_Pay_Info_Res.PayGood good in res.payGoods)
            {
                mActorData.UpdatePlayerShopState(good.goodRegId, good.buyTimes, (int)res.totalBuyTimes);
            }
		}
	}

    [PacketHandler(PacketOpcode.PAY_ND_SEND_STATUS_RES, typeof(GS2C_Pay_Send_Status_Notify_Res))]
    public void ReceivePaySendStatusNotify(Packet pak)
    {
        Debug.LogWarning("获得了支付成功包PAY_ND_SEND_STATUS_RES");
        GS2C_Pay_Send_Status_Notify_Res res = (GS2C_Pay_Send_Status_Notify_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
            Debug.Log("[GUIVipStore]: ReceivePaySendStatusNotify orderId " + res.orderId);
            // Only a payStatus of SUCCESS updates the purchase counts. Any other status, or any
            // code other than 10000, sets PayFailed.
            if (res.payStatus == (int)EOrderStatus.SUCCESS)
            {
                MonkeyPlayerData mActorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
                mActorData.UpdatePlayerTotalBuyNum(res.rechargeTotalTimes);
                mActorData.UpdatePlayerShopState(res.goodRegId, res.rechargeTimes, res.rechargeTotalTimes);
                string text = string.Empty;
                // A total of exactly 1 appends the firstPayReward text of whichever shop entry the
                // dictionary enumerates first.
                if (res.rechargeTotalTimes == 1)
                {//获得真正首冲奖励
                    ShopListInfo info = null;
                    foreach (var item in mActorData.MShopListManager.shopListDictionary.Values)
                    {
                        info = item;
                        break;
                    }
                    if (info != null)
                    {
                        text += "\n" + info.game_firstPayReward;
                    }
                }
                // A rechargeTimes of exactly 1 appends the firstPayDesc of the good bought, looked
                // up by goodRegId. If that entry is missing, nothing is added.
                if (res.rechargeTimes == 1)
                {//获得暴利大礼包累计购买一次
                    ShopListInfo info = null;
                    if(mActorData.MShopListManager.shopListDictionary.TryGetValue(res.goodRegId, out info)){
                        text += "\n" + info.game_firstPayDesc;
                    }
                }
            }
            else
            {
                CYReceiver.PayFailed = true;
            }
        }
        else
        {
            CYReceiver.PayFailed = true;
        }

		Debug.LogWarning("PAY_ND_SEND_STATUS_RES  get msg");
        // Finishing the order depends only on payStatus, not errorCode, so a SUCCESS or FAILED
        // status finishes it even when the code is not 10000. Setting IsGetPayNotiy tells
        // ReceiveGamePayGetMedal not to finish BillingManager.NowOrderID itself.
        if (res.payStatus == (int)EOrderStatus.SUCCESS || res.payStatus == (int)EOrderStatus.FAILED)
        {
            IsGetPayNotiy = true;
            Singleton<Globals>.Instance.MCYReceiver.FinishPayOrder(res.orderId);
            Debug.LogWarning("PAY_ND_SEND_STATUS_RES  do get msg  " + res.orderId);
        }
    }
	/// <summary>
	/// Set by ReceivePaySendStatusNotify when it finishes an order. Read and cleared by
	/// ReceiveGamePayGetMedal, which finishes the pending order on its own only while this is
	/// false.
	/// </summary>
	private bool IsGetPayNotiy = false;
    [PacketHandler(PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ, typeof(GS2C_Redeem_Code_Exchange_Res))]
	public void ReceiveDuihuanma(Packet pak)
	{
        GS2C_Redeem_Code_Exchange_Res res = (GS2C_Redeem_Code_Exchange_Res)pak.m_object;

		// Redeem results are reported through DuihuanmaGet. On 10000 it is set to 1 after the
		// goods are appended to DuihuamaData, code 30031 sets 2, and any other code sets 5.
		if (res.errorCode == 10000)
		{
			foreach (GS2C_Redeem_Code_Exchange_Res.Exchange_Goods good in res.exchangeGoods)
			{
				MonkeyGameLog.PlayerDuihuanmaGoods pGoods = new MonkeyGameLog.PlayerDuihuanmaGoods();
				pGoods.goodsID = good.goodsId;
				pGoods.goodsNum = good.goodsNum;
				MonkeyGameLog.DuihuamaData.Add(pGoods);
            }
			MonkeyGameLog.DuihuanmaGet = 1;
		}
		else if (res.errorCode == 30031)
		{
			//码已经被兑换过，不能再兑换
			MonkeyGameLog.DuihuanmaGet = 2;
		}
		else
		{
			MonkeyGameLog.DuihuanmaGet = 5;
		}
	}
   

    [PacketHandler(PacketOpcode.C2GS_Mail_List_Req, typeof(GS2C_Mail_List_Res))]
    public void ReceiveGetMailList(Packet pak)
    {
        GS2C_Mail_List_Res res = (GS2C_Mail_List_Res)pak.m_object;
        int mailNum = res.totalMailNum;
        if (res.errorCode == 10000)
        {
            // Only the first reply of a paging run, with the counter at 0, clears the inbox before
            // its mails are added.
            if (mailNumReceived == 0)
            {
                Singleton<Globals>.Instance.MMailManager.ClearBoxMail();
            }
            foreach (sg.Mail_Proto mail in res.mail)
            {
                Mail curMail = new Mail(mail.mailId);
                curMail.MailType = mail.mailType;
                curMail.Name = mail.title;
                curMail.Avatar = mail.admiralAvatar;
                curMail.Text = mail.context;
                curMail.SendTime = mail.sendtime;
                curMail.IsHaveItem = mail.isHaveItem;
                curMail.IsRead = mail.isRead;

                // Each entry in mail.items becomes one MailAwardItem, with itemNum as the amount
                // and itemId as nLogicID, kept in the order received.
                for (int i = 0; i < mail.items.Count; i++)
                {
                    Mail.MailAwardItem awardItem = new Mail.MailAwardItem();
                    awardItem.nItemAmount = mail.items[i].itemNum;
                    awardItem.nLogicID = mail.items[i].itemId;
                    curMail.MailItemList.Add(awardItem);
                }

                // Listed mails are added with false. Pushed mails in RecvMail pass true and also
                // raise NewMailCount.
                Singleton<Globals>.Instance.MMailManager.AddInBoxMail(curMail, false);
            }
            // Pages hold 30 mails. With totalMailNum 70 and the counter at 0, successive replies
            // request ranges 0–30, 30–60 and 60–90 as the counter goes to 1, 2 and 3. The next
            // reply finds 90 not below 70 and sets the counter to 1, and a total of 0 goes
            // straight to 1.
            if (mailNumReceived * 30 < mailNum)
            {
                NetSender.Instance.GetMailList(mailNumReceived * 30, (mailNumReceived + 1) * 30);
                mailNumReceived++;
            }
            else
            {
                mailNumReceived=1;
            }
        }
    }

    [PacketHandler(PacketOpcode.C2GS_Mail_Read_Req, typeof(GS2C_Mail_Read_Res))]
    public void ReceiveReadMail(Packet pak)
    {
        GS2C_Mail_Read_Res res = (GS2C_Mail_Read_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
        }
    }
    [PacketHandler(PacketOpcode.C2GS_Mail_Send_Req, typeof(GS2C_Mail_Send_Res))]
    public void ReceiveSendMail(Packet pak)
    {
        GS2C_Mail_Send_Res res = (GS2C_Mail_Send_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
        }
        else if (res.errorCode == 10004)
        {
        }
    }
    [PacketHandler(PacketOpcode.C2GS_Mail_Delete_Req, typeof(GS2C_Mail_Delete_Res))]
    public void ReceiveDeleteMail(Packet pak)
    {
        GS2C_Mail_Delete_Res res = (GS2C_Mail_Delete_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
            // Removes the mail by the id the reply carries.
            Singleton<Globals>.Instance.MMailManager.RemoveInBoxMail(res.mailId);
        }
    }
    [PacketHandler(PacketOpcode.C2GS_Mail_Get_Item_Req, typeof(GS2C_Mail_Get_Item_Res))]
    public void ReceiveGetMailItem(Packet pak)
    {
        GS2C_Mail_Get_Item_Res res = (GS2C_Mail_Get_Item_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // A 10000 reply with a mailId of 0 or below changes nothing. Otherwise the items are
            // appended to MailsData and MailsDataGet is set to 1 along with GetMailID. Any other
            // code sets MailsDataGet to 2 and leaves MailsData alone.
            if (res.mailId > 0)
            {
                foreach (RewardItem good in res.items)
                {
                    MailManager.PlayerMailGoods pGoods = new MailManager.PlayerMailGoods();
                    pGoods.goodsID = good.itemId;
                    pGoods.goodsNum = good.itemNum;
                    MailManager.MailsData.Add(pGoods);
                }
                MailManager.MailsDataGet = 1;
                MailManager.GetMailID = res.mailId;

            }
        }
        else
        {
            MailManager.MailsDataGet = 2;
        }
    }
    [PacketHandler(PacketOpcode.GS2C_Mail_Recv_Res, typeof(GS2C_Mail_Recv_Res))]
    public void RecvMail(Packet pak)
    {
        GS2C_Mail_Recv_Res res = (GS2C_Mail_Recv_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // Builds the Mail field for field the same way ReceiveGetMailList does, including its
            // award items, before adding it to the inbox.
            Mail newMail = new Mail(res.mail.mailId);
            newMail.MailType = res.mail.mailType;
            newMail.Name = res.mail.title;
            newMail.Avatar = res.mail.admiralAvatar;
            newMail.Text = res.mail.context;
            newMail.SendTime = res.mail.sendtime;
            newMail.IsHaveItem = res.mail.isHaveItem;
            newMail.IsRead = res.mail.isRead;
            for (int i = 0; i < res.mail.items.Count; i++)
            {
                Mail.MailAwardItem awardItem = new Mail.MailAwardItem();
                awardItem.nItemAmount = res.mail.items[i].itemNum;
                awardItem.nLogicID = res.mail.items[i].itemId;
                newMail.MailItemList.Add(awardItem);
            }
            if (newMail.MailType == 2)
            {
            }
            if (newMail.MailType == 3)
            {
            }
            Singleton<Globals>.Instance.MMailManager.AddInBoxMail(newMail, true);

            // Each pushed mail raises NewMailCount by one, while GetMailNum replaces the count
            // outright with the server's number.
            Singleton<Globals>.Instance.MMailManager.NewMailCount += 1;
        }
    }
    [PacketHandler(PacketOpcode.C2GS_Mail_Get_New_Num_Req, typeof(GS2C_Mail_Get_New_Num_Res))]
    public void GetMailNum(Packet pak)
    {
        GS2C_Mail_Get_New_Num_Res res = (GS2C_Mail_Get_New_Num_Res)pak.m_object;

		if(res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.MMailManager.NewMailCount = res.newMailNum;
        }
    }

    [PacketHandler(PacketOpcode.C2GS_UpdateGameData_REQ, typeof(GS2C_Redeem_Code_Exchange_Res))]
    public void ReceiveGameDataUpdate(Packet pak)
    {
        GS2C_Redeem_Code_Exchange_Res res = (GS2C_Redeem_Code_Exchange_Res)pak.m_object;

        // This opcode decodes into GS2C_Redeem_Code_Exchange_Res, matching its entry in
        // GetReceiverData. Only 10000 clears B_GameUpdateWaiting.
        if (res.errorCode == 10000)
        {
            MonkeyMC.B_GameUpdateWaiting = false;
        }
    }

    [PacketHandler(PacketOpcode.PAY_GETMEDAL_REQ, typeof(GS2C_Pay_GetMedal_Res))]
    public void ReceiveGamePayGetMedal(Packet pak)
    {

        Debug.LogWarning("获得了包PAY_GETMEDAL_RES");

        GS2C_Pay_GetMedal_Res res = (GS2C_Pay_GetMedal_Res)pak.m_object;

        if(res.errorCode == 10000)
        {

            // On 10000, the pay state and the three times are stored whatever the state value is.
            MonkeyGameLog.PlayerPayDataValue.state = res.state;
            MonkeyGameLog.PlayerPayDataValue.VipTime = res.viptime;
            MonkeyGameLog.PlayerPayDataValue.AdTime = res.adtime;
            MonkeyGameLog.PlayerPayDataValue.ServerTime = res.serTime;

            Debug.LogWarning(res.viptime.ToString() + "硬币1【】【】【】【】");
            Debug.LogWarning(res.state.ToString() + "硬币2【】【】【】【】");
            Debug.LogWarning(res.adtime.ToString() +"硬币3【】【】【】【】");
            Debug.LogWarning(res.serTime.ToString() +"硬币4【】【】【】【】");

            // State 99 replaces coinData with the reply's coins. State 1 appends them and leaves
            // AddCoinData on the last coin. Any other state keeps coinData as it was.
            if (res.state == 99)
            {
                MonkeyGameLog.PlayerPayDataValue.coinData.Clear();
                foreach (var item in res.coins)
                {
                    Debug.LogWarning(item.id);

                    MonkeyGameLog.PlayerPayGoods coin = new MonkeyGameLog.PlayerPayGoods();
                    coin.goodsID = item.id;
                    coin.goodsNum = item.num;
                    coin.payTime = item.payTime;
                    MonkeyGameLog.PlayerPayDataValue.coinData.Add(coin);
                }
            }
            else if (res.state == 1)
            {
                foreach (var item in res.coins)
                {
                    Debug.LogWarning(item.ToString() + "硬币6【】【】【】【】");
                    Debug.LogWarning(item.num.ToString() + "硬币6【】【】【】【】");
                    Debug.LogWarning(item.id + "硬币6【】【】【】【】");

                    MonkeyGameLog.PlayerPayGoods coin = new MonkeyGameLog.PlayerPayGoods();
                    coin.goodsID = item.id;
                    coin.goodsNum = item.num;
                    coin.payTime = item.payTime;
                    MonkeyGameLog.PlayerPayDataValue.coinData.Add(coin);
                    MonkeyGameLog.PlayerPayDataValue.AddCoinData = coin;

                }
            }


            // Finishes the pending BillingManager order and resets NowOrderID, CoinListNum and
            // BuyItem only when ReceivePaySendStatusNotify has not set the flag. The flag is
            // cleared afterwards either way, so one notice suppresses this step for one medal
            // reply.
            if (system.billing.ui.BillingManager.NowOrderID != string.Empty
                && !IsGetPayNotiy)
            {
                Singleton<Globals>.Instance.MCYReceiver.FinishPayOrder(system.billing.ui.BillingManager.NowOrderID);
                system.billing.ui.BillingManager.NowOrderID = string.Empty;
                system.billing.ui.BillingManager.CoinListNum = -1;
                system.billing.ui.BillingManager.BuyItem = null;
            }
            if(IsGetPayNotiy){
                IsGetPayNotiy = false;
            }
        }
    }
    private void HandleErrorCode(int code)
    {
        if (code == (int)EErrorCode.SESSION_ERROR)
        {
        }
        if (code == (int)EErrorCode.RECON_ERROR)
        {
        }
        if (code == (int)EErrorCode.PLAYER_RECHARGE_ERROR)
        {
        }
        if (code == (int)EErrorCode.PLAYER_RECHARGE_ERROR)
        {
        }
        if (code == (int)EErrorCode.PAY_INIT_ORDER_FAILED)
        {
        }
        if (code == (int)EErrorCode.PAY_CANCEL_ORDER_FAILED)
        {
        }
    }

	/// <summary>
	/// Maps each handled opcode to its protobuf-net response type and deserializes the stream into
	/// it. OPEN_GAME_REQ, NETWORK_CHECK_CONNECT and any opcode not listed return null. Each pairing
	/// must match the type in the handler's PacketHandler attribute, or the cast in that handler
	/// throws.
	/// </summary>
	public static object GetReceiverData( System.IO.Stream ms,PacketOpcode pakOpcode) {
		if (pakOpcode == PacketOpcode.LOGIN_CHALLENGE_REQ)
		{
			LS2C_Login_Challenge_Res Result = Serializer.Deserialize<LS2C_Login_Challenge_Res>( ms );
			return Result;
		}

		if (pakOpcode == PacketOpcode.LOGIN_PROOF_REQ)
		{
			LS2C_Login_Proof_Res Result = Serializer.Deserialize<LS2C_Login_Proof_Res>( ms );
			return Result;
		}

		if (pakOpcode == PacketOpcode.CONFORM_SERVER_REQ)
		{
			LS2C_Confirm_Server_Res Result = Serializer.Deserialize<LS2C_Confirm_Server_Res>( ms );
			return Result;
		}

        if (pakOpcode == PacketOpcode.USER_BINDING_REQ)
        {
            LS2C_Account_Bind_Res Result = Serializer.Deserialize<LS2C_Account_Bind_Res>(ms);
            return Result;
        }

        if (pakOpcode == PacketOpcode.USER_UNBINDING_REQ)
        {
            LS2C_Account_Unbind_Res Result = Serializer.Deserialize<LS2C_Account_Unbind_Res>(ms);
            return Result;
        }

        if (pakOpcode == PacketOpcode.CHANNEL_AND_VERSION_REQ)
        {
            LS2C_Channel_And_Version_Res Result = Serializer.Deserialize<LS2C_Channel_And_Version_Res>(ms);
            return Result;

        }
        if (pakOpcode == PacketOpcode.VERIFY_SESSION_REQ)
        {
            LS2C_Verify_Session_Res Result = Serializer.Deserialize<LS2C_Verify_Session_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.OPEN_GAME_REQ)
        {
        }
        if (pakOpcode == PacketOpcode.ALL_GAME_BULLETIN_BOARD)
        {
            //所有游戏的登陆成功前的公告。
            LS2C_Login_Game_Notify_Res Result = Serializer.Deserialize<LS2C_Login_Game_Notify_Res>(ms);
            return Result;
        }

		if (pakOpcode == PacketOpcode.C2GS_HEARTBEAT_REQ)
		{
            GS2C_Heartbeat_Res Result = Serializer.Deserialize<GS2C_Heartbeat_Res>(ms);
			return Result;
		}
        //检查网络是不是断了
        if (pakOpcode == PacketOpcode.NETWORK_CHECK_CONNECT)
        {
        }
		if (pakOpcode == PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ)
		{
            GS2C_Enter_Game_Res Result = Serializer.Deserialize<GS2C_Enter_Game_Res>(ms);
			return Result;
		}

		if (pakOpcode == PacketOpcode.C2GS_RECONNECT_REQ)
		{
            GS2C_Reconnection_Res Result = Serializer.Deserialize<GS2C_Reconnection_Res>(ms);
			return Result;
		}
        if (pakOpcode == PacketOpcode.Check_Player_Name_Res)
        {
            GS2C_Check_Player_Name_Res Result = Serializer.Deserialize<GS2C_Check_Player_Name_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_CREATE_ROLE_REQ)
        {
            GS2C_Create_Player_Res Result = Serializer.Deserialize<GS2C_Create_Player_Res>(ms);
            return Result;

        }
        if (pakOpcode == PacketOpcode.C2GS_OSS_GET_BUCKET_KEY_REQ)
        {
            GS2C_OSS_Get_Bucket_Key_Res Result = Serializer.Deserialize<GS2C_OSS_Get_Bucket_Key_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_OSS_GET_BUCKET_REQ)
        {
            GS2C_OSS_Get_Bucket_Res Result = Serializer.Deserialize<GS2C_OSS_Get_Bucket_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_OSS_PUT_BUCKET_REQ)
        {
            GS2C_OSS_Put_Bucket_Res Result = Serializer.Deserialize<GS2C_OSS_Put_Bucket_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_OSS_DEL_BUCKET_REQ)
        {
            GS2C_OSS_Del_Bucket_Res Result = Serializer.Deserialize<GS2C_OSS_Del_Bucket_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_OSS_NOTIFY_End_REQ)
        {
            GS2C_OSS_Notify_End_Res Result = Serializer.Deserialize<GS2C_OSS_Notify_End_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.GS2C_MANAGER_KICK_OUT)
        {
            GS2C_Manager_Kick_Out_Res Result = Serializer.Deserialize<GS2C_Manager_Kick_Out_Res>(ms);
            return Result; 
        }
        if (pakOpcode == PacketOpcode.C2GS_RECHARGE_ADD_REQ)
        {
            Send_Player_Role Result = Serializer.Deserialize<Send_Player_Role>(ms);
            return Result;
        }
		if (pakOpcode == PacketOpcode.GS2C_MULTIPLE_LOGIN)
		{
			GS2C_Multiple_Login_Res Result = Serializer.Deserialize<GS2C_Multiple_Login_Res>( ms );
			return Result;
		}
        if (pakOpcode == PacketOpcode.C2GS_RECHARGE_UPDATE_STATE_REQ)
        {
            Send_Player_Wealth Result = Serializer.Deserialize<Send_Player_Wealth>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.PAY_ADD_ORDER_REQ)
        { 
            GS2C_Pay_Add_Order_Res Result = Serializer.Deserialize<GS2C_Pay_Add_Order_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.PAY_ND_SEND_STATUS_RES)
        {
            GS2C_Pay_Send_Status_Notify_Res Result = Serializer.Deserialize<GS2C_Pay_Send_Status_Notify_Res>(ms);
            return Result;
        }
		if (pakOpcode == PacketOpcode.C2GS_Get_Player_Pay_Info_Req)
		{
			GS2C_Get_Player_Pay_Info_Res Result =
				Serializer.Deserialize<GS2C_Get_Player_Pay_Info_Res>(ms);
			return Result;
		}
        if (pakOpcode == PacketOpcode.C2GS_Redeem_CODE_Exchange_REQ)
        {
            GS2C_Redeem_Code_Exchange_Res Result = Serializer.Deserialize<GS2C_Redeem_Code_Exchange_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_UpdateGameData_REQ)
        {
            GS2C_Redeem_Code_Exchange_Res Result = Serializer.Deserialize<GS2C_Redeem_Code_Exchange_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_Mail_Send_Req)
        {
            GS2C_Mail_Send_Res Result = Serializer.Deserialize<GS2C_Mail_Send_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_Mail_Delete_Req)
        {
            GS2C_Mail_Delete_Res Result = Serializer.Deserialize<GS2C_Mail_Delete_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_Mail_List_Req)
        {
            GS2C_Mail_List_Res Result = Serializer.Deserialize<GS2C_Mail_List_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_Mail_Read_Req)
        {
            GS2C_Mail_Read_Res Result = Serializer.Deserialize<GS2C_Mail_Read_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_Mail_Get_New_Num_Req)
        {
            GS2C_Mail_Get_New_Num_Res Result = Serializer.Deserialize<GS2C_Mail_Get_New_Num_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.GS2C_Mail_Recv_Res)
        {
            GS2C_Mail_Recv_Res Result = Serializer.Deserialize<GS2C_Mail_Recv_Res>(ms);
            return Result;
        }
        if (pakOpcode == PacketOpcode.C2GS_Mail_Get_Item_Req)
        {
            GS2C_Mail_Get_Item_Res Result = Serializer.Deserialize<GS2C_Mail_Get_Item_Res>(ms);
            return Result;
        }
		if (pakOpcode == PacketOpcode.PAY_GETMEDAL_REQ)
		{
			GS2C_Pay_GetMedal_Res Result = Serializer.Deserialize<GS2C_Pay_GetMedal_Res>(ms);
			return Result;
		}

		return null;
	}
}
