/*
 * Parses delimited text and JSON strings passed into one-string handler methods, and copies the
 * results into static settings on GameDefines and ThirdPartyPlatform. These cover cloud-save
 * results, login, server list, ads, device quality and the shop goods list. Payment orders are
 * held in M_PayDataDIC, keyed by order ID, and move from status 1 (order ID received) to 2 (client
 * reported purchase success) to 3 (finished). Each change to an order rewrites the whole
 * dictionary to the PlayerPrefs key PayStoreData. Update carries out the deferred work: it starts
 * the game-options HTTP coroutine after CheckGameHttpOptionsCall raises a flag, polls pending
 * payments, compares two clocks every few seconds, and quits the app once a quit flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using game;
using main;
using UnityEngine;
using LitJson;
using ext.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.common;
using Assets.MonkeyScript;
using Assets.Scripts.data;

using data;

public class CYReceiver : MonoBehaviour
{
    public readonly string AliPay = "10";
    public readonly string vChatPay = "11";
    public readonly string GooglePay = "12";
    public readonly string ApplePay = "13";

    /// <summary>
    /// Clock snapshots used by the drift check in Update. G_StartTime and G_NowTime are
    /// DateTime.Now in milliseconds (Ticks / 10000). The two machine values are whatever number
    /// CY_RealTimeSinceStartup receives. The Start pair is the baseline, and the Now pair is the
    /// latest reading.
    /// </summary>
    public static long G_StartTime = 0;//登陆游戏的时候，本地的时间
    public static long G_MechineStartTime = 0;//登陆游戏的时候，本地的机器时间
    public static long G_NowTime = 0;
    public static long G_NowStartTime = 0;
    /// <summary>
    /// Becomes true after the first CY_RealTimeSinceStartup call has taken the baseline. After
    /// that, only Update moves the baseline forward.
    /// </summary>
    public static bool RealTimeDetla = false;
    /// <summary>
    /// Set by Update when the two clocks disagree by more than 5000 ms. Nothing in this class sets
    /// it back to false.
    /// </summary>
    public static bool RealTimeError = false;
    public static string RealTimeErrorMsg = string.Empty;
    public static bool IsKickOutByServer = false;
    /// <summary>
    /// One-shot flag set by CheckGameHttpOptionsCall and consumed by Update, which then starts the
    /// CheckGameHttpOptions coroutine from the frame loop.
    /// </summary>
    private bool isStartGetGameOptions = false;

    public static string ADchannelStr = string.Empty;

    /// <summary>
    /// Set by PayFailedOrder; this class never clears it.
    /// </summary>
    public static bool PayFailed = false;

    /// <summary>
    /// Access key ID of the last failed upload that triggered a key refresh. Later failures with
    /// the same key do not request new keys again.
    /// </summary>
    private string uploadAccesskeyId = string.Empty;

    /// <summary>
    /// Both periods are in seconds and are compared against Time.deltaTime sums in Update: about
    /// every 18 s for the pending-payment poll, and about every 3 s for the clock check.
    /// </summary>
    private static float WaitTimeToGetMoney = 18;
    private static float WaitTimeToGetTime = 3;
    /// <summary>
    /// Only on Android is the options request seeded here. On other platforms,
    /// CheckGameHttpOptionsCall runs only if something else calls it.
    /// </summary>
    private void Start()
    {
        Debug.Log("CY_receiver. . . . . . .. ");
        if (Application.platform == RuntimePlatform.Android)
        {
            // Splits into GAME_ID 100 and ChannelId "1000". With only two fields, the options URL
            // and the billing flag keep their current values.
            CheckGameHttpOptionsCall("100|1000");
        }
    }

    /// <summary>
    /// Set by DoApplicationQuit. While it is true, Update calls Application.Quit every frame.
    /// </summary>
    private bool _BSDKApplicationQuit = false;
    /// <summary>
    /// Expects backStr fields separated by '|': [0] result code ("1" success, "2" upload tool
    /// error, anything else a server error code), [1] operation ID, [2] message, [3] item index,
    /// [4] optional error detail. The outcome is always reported through
    /// NetSender.RequestCheckSaveResult. Example: "1|7|ok|3" replaces operateID 7 with
    /// MonkeyData.getOperateIDFromItem(3), reports success, and removes backup object 3.
    /// </summary>
    private void CY_SaveScordCallBack(string backStr)
    {
        string[] strarr = backStr.Split('|');
        int operateID = 0;
        // If field 1 is not an integer, the callback returns without reporting anything to the
        // server.
        if (!int.TryParse(strarr[1], out operateID))//返回网络操作号
        {
            return;
        }
        if (strarr[2] == null) { return; }
        string operateStr = strarr[2];   //返回操作信息字符串

        int _index = 0;
        // When the index parses, the operation ID is looked up from the item and replaces the one
        // in field 1. _index stays 0 if parsing fails.
        if (strarr[3] != null) //传过来的index准确点
        {
            if (int.TryParse(strarr[3], out _index))
            {
                operateID = MonkeyData.getOperateIDFromItem(_index);
                MonkeyData.OnOperateIDUpdateExit(_index);
            }
        }



        if ("1".Equals(strarr[0])) //成功
        {
            NetSender.Instance.RequestCheckSaveResult(operateID, 1, operateStr);


            // A mail check is requested only while a mail ID is pending.
            if (MailManager.GetMailID > 0)
            {
                MailManager.NeedCheckMail = true;
            }

            // The local save time is refreshed and the backup object is removed only on success.
            // On failure the object stays unless the key-refresh branch below removes it.
            main.AppData.GetInstance().refreshLocalSaveTime();
            Globals.Instance.MOssManager.RemoveBackObjByIndex(_index);
        }
        else  //失败
        {
            NetSender.Instance.RequestCheckSaveResult(operateID, 0, operateStr);
            // The upload key expiration is read first so that every failure log carries it.
            string expiration = Globals.Instance.MOssManager.GetUploadKeyExpirationByIndex(_index);
            if ("2".Equals(strarr[0])) //说明上传工具出错了
            {
                if (strarr[4] != null)
                {
                    MonkeyGameLog.SendGameError("SaveData oss client error 2_msg=" + strarr[4] + "_expiration=" + expiration);
                }
                else
                {
                    MonkeyGameLog.SendGameError("SaveData oss client error 2_expiration=" + expiration);
                }
            }
            else
            {
                if (strarr[0] != null)
                {
                    if (strarr[4] != null)
                    {
                        MonkeyGameLog.SendGameError("SaveData oss server error 2_errcode=" + strarr[0] + "_msg=" + strarr[4] + "_expiration=" + expiration);
                    }
                    else
                    {
                        MonkeyGameLog.SendGameError("SaveData oss server error 2_errcode=" + strarr[0] + "_expiration=" + expiration);
                    }

                    // Keys are refreshed at most once per distinct access key ID. Example: two
                    // failures with key A; the first records A (and requests a key if connected),
                    // and the second sees A already recorded and skips.
                    string accesskeyId = Globals.Instance.MOssManager.GetUploadAccessKeyIdByIndex(_index);
                    if (!uploadAccesskeyId.Equals(accesskeyId))
                    {
                        // Only these two server error codes lead to a key refresh.
                        if ("InvalidAccessKeyId".Equals(strarr[0]) || "SecurityTokenExpired".Equals(strarr[0]))
                        {
                            // The backup object is removed and new keys requested only while the
                            // game server connection is up. The key ID on the next line is
                            // recorded either way, so the same key will not retry the refresh
                            // later.
                            if (Globals.Instance.MGSNetManager.Connected)
                            {
                                Globals.Instance.MOssManager.RemoveBackObjByIndex(_index);
                                NetSender.Instance.RequestOssKey(-1);
                            }
                            uploadAccesskeyId = accesskeyId;
                        }
                    }

                    // When OssManager.logError is on, the server error code is also shown in a
                    // dialog.
                    if (OssManager.logError)
                    {
                        Dialog dialog = new Dialog(0, "SaveData");
                        dialog.SetText("oss， " + strarr[0]);
                        dialog.Show();
                    }
                }
            }
        }
    }


    /// <summary>
    /// Convert.ToInt64 throws a FormatException on a non-numeric realTime. The first call stores
    /// the baseline pair, and every call, including the first, updates the Now pair that Update
    /// compares.
    /// </summary>
    private void CY_RealTimeSinceStartup(string realTime)
    {
        if (!RealTimeDetla)
        {
            DateTime now = DateTime.Now;
            G_StartTime = now.Ticks / 10000;
            G_MechineStartTime = Convert.ToInt64(realTime);
            RealTimeDetla = true;
        }
        G_NowTime = DateTime.Now.Ticks / 10000;
        G_NowStartTime = Convert.ToInt64(realTime);
    }



    /// <summary>
    /// Logs a save download failure. Code "2" is told apart from every other code only in the log
    /// text; both logs include the download key expiration.
    /// </summary>
    private void CY_GetScordCallBack(string backStr)
    {
        if ("2".Equals(backStr))
        {
            MonkeyGameLog.SendGameError("CY_GetScordCallBack oss client error 2|expiration=" + Globals.Instance.MOssManager.GetDownloadKeyExpiration());
            Debug.LogError("oss save faild as 本地异常，请检查网络");
        }
        else
        {
            MonkeyGameLog.SendGameError("CY_GetScordCallBack oss client error :|expiration=" + Globals.Instance.MOssManager.GetDownloadKeyExpiration());
            Debug.LogError("oss save service Exception");
        }

    }

    /// <summary>
    /// A path containing "friend" marks the friend's downloaded data as ready; any other path marks
    /// the player's own data as ready.
    /// </summary>
    private void CY_GetScordSuccess(string scordPath)
    {
        if (scordPath.Contains("friend"))
        {
            Globals.Instance.MOssManager.isDownLoadDataFriendPrepared = true;
        }
        else
        {
            Globals.Instance.MOssManager.isDownLoadDataPrepared = true;
        }

        Debug.LogWarning("收到存档成功的回调");
    }


    void SetServerChanelVersion(string ver)
    {
        GameDefines.GameVersion = ver;
    }

    void SetGameShowVersion(string verint)
    {
        GameDefines.GameShowVersion = StrParser.ParseDecInt(verint, 100);
    }
    /// <summary>
    /// Checks WiFi, then sends a GET to URL_GetGameOptions with chid and gid query parameters and
    /// waits for the reply. On success it reads the keys name, gid, chid, success, weburl,
    /// php_s_addr and java_s_addr from the JSON. The host and server-notice steps after the if
    /// block run even when the request failed.
    /// </summary>
    IEnumerator CheckGameHttpOptions(string gameid, string channelid)
    {
        form.FormManager.GetInstance().CheckWiFi();

        // Example: gameid "100" and channelid "1000" give URL_GetGameOptions +
        // "?chid=1000&gid=100".
        WWW www_instance = new WWW(GameDefines.URL_GetGameOptions + "?chid=" + channelid + "&gid=" + gameid);
        yield return www_instance;

        if (www_instance.error == null)
        {
            string www_text = www_instance.text;

            JsonData json = JsonMapper.ToObject(www_text);
            string webName = json["name"].ToString();
            string gid = json["gid"].ToString();
            string chid = json["chid"].ToString();
            string success = json["success"].ToString();
            string weburl = json["weburl"].ToString();
            string phpUrl = json["php_s_addr"].ToString();
            string javaUrl = json["java_s_addr"].ToString();


            // Both branches store the site URL and name, and put the name into softLabels_[7].
            // Only isOpenSite depends on success being "1".
            if (success == "1")
            {
                GameDefines.isOpenSite = true;
                GameDefines.URL_SITE = weburl;
                GameDefines.webName = webName;

                AppData.softLabels_[7] = webName;

            }
            else
            {
                GameDefines.isOpenSite = false;
                GameDefines.URL_SITE = weburl;
                GameDefines.webName = webName;

                AppData.softLabels_[7] = webName;

            }

            //php服务器地址不为空的情况下替换地址并且设置剩余时去的开服请求全部完成之后才开始首次联网请求
            if (phpUrl != null && phpUrl.Length > 0)
            {
                GameDefines.PHP_Server_Name = phpUrl;
                GameDefines.PHP_Server_Url_Change = true;
            }

            if (javaUrl != null && javaUrl.Length > 0)
            {
                // The expected form is "host:port". Example: "gate:9000" gives LoginAdress "gate"
                // and Port 9000, with 8000 passed to ParseDecInt. Only the first two pieces are
                // used, and a value without a colon changes nothing.
                string[] urlList = javaUrl.Split(':');

                if (urlList.Length > 1)
                {
                    ThirdPartyPlatform.LoginAdress = urlList[0];
                    ThirdPartyPlatform.Port = StrParser.ParseDecInt(urlList[1], 8000);
                }
            }


            // gdchannel is optional, so its presence is checked through IDictionary before
            // indexing. It is stored in every case, but forwarded to TalkingDataGA.DoCallAD only
            // when useMScript is off.
            if (((IDictionary)json).Contains("gdchannel") && json["gdchannel"] != null)
            {
                string gdchannel = json["gdchannel"].ToString();
                ADchannelStr = gdchannel;
                if (!GameDefines.useMScript)
                {
                    TalkingDataGA.DoCallAD(gdchannel);
                }
            }
        }
        
        // After a failed request this uses whatever PHP_Server_Name held before.
        Lib.SetHost(Config.DEBUG ? GameDefines.PHP_Server_Name : GameDefines.PHP_Server_Name);
        string gameNotify = game.Player.GetServerNotify();
        Debug.LogWarning("链接公告的内容0000000000000000000000000");
        Debug.LogWarning(gameNotify);
        // Exactly one of two flags is set here. An empty or whitespace-only notice sets
        // waitLoadingLogin. Otherwise the notice is queued as a NoLink NoticeInfo with an empty
        // title, and NoticeContralLoginServer is set.
        if (string.IsNullOrEmpty(gameNotify) || gameNotify.Trim().Length <= 0)
        {
            Debug.LogWarning("链接公告无内容2222222222222222");
            GameDefines.waitLoadingLogin = true;
        }
        else
        {
            Queue<NoticeInfo> _noticeStr = Globals.Instance.MGameDataManager.MActorData.NoticeStr;
            NoticeInfo _info = new NoticeInfo();
            _info.title = string.Empty;
            _info.content = gameNotify;
            _info.strLink = string.Empty;
            _info.eType = NoticeInfo.ELinkType.NoLink;
            _noticeStr.Enqueue(_info);
            Debug.LogWarning("链接公告有内容3333333333333333333333");

            ThirdPartyPlatform.NoticeContralLoginServer = true;
        }

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Expects "gameid|channelid[|optionsUrl[|billing]]", and needs at least two fields. Billing is
    /// on only for the exact text "true". The request itself is not started here; Update starts it
    /// on its next frame through isStartGetGameOptions.
    /// </summary>
    void CheckGameHttpOptionsCall(string resStr)
    {
        string[] arrStr = resStr.Split('|');
        GameDefines.GAME_ID = StrParser.ParseDecInt(arrStr[0], -1);
        ThirdPartyPlatform.ChannelId = arrStr[1];

        if (arrStr.Length > 2)
        {
            GameDefines.URL_GetGameOptions = arrStr[2];
        }

        if (arrStr.Length > 3)
        {
            GameDefines.ISOpenBilling = arrStr[3].Equals("true");
        }

        //ios不会被调到
        isStartGetGameOptions = true;

    }


    private void CY_InitFinished(string str)
    {
        ThirdPartyPlatform.initSDKOK = true;
        Debug.LogWarning("CY_InitFinished");
    }

    private void CY_SetPayChannelID(string str)
    {
        ThirdPartyPlatform.PayChannelID = str;
    }

    private void CY_SetShowTapJoy(string str)
    {
        // Only the exact strings "true" and "false" change the setting; any other text leaves the
        // previous value.
        if (str.Equals("true"))
        {
            ThirdPartyPlatform.isUseTapJoyMovie = true;
        }
        else if (str.Equals("false"))
        {
            ThirdPartyPlatform.isUseTapJoyMovie = false;
        }

    }


    public void CY_UserMovieAD(string str)
    {
        // As with the TapJoy setting, only exact "true" or "false" has an effect.
        if ("true".Equals(str))
        {
            GameDefines.IS_SHOW_JIFEN = true;
        }
        else if ("false".Equals(str))
        {
            GameDefines.IS_SHOW_JIFEN = false;
        }

    }

    /// <summary>
    /// Expects "kind_result[_coin]". "MovieAD_true" sets MovieADShow to 2 and "MovieAD_false" sets
    /// it to 3. "JIFENAD_true_50" sets JifenADShow to 2 and JifenADShowCoin to 50, with 0 passed as
    /// the ParseDecInt fallback. Any other kind or result is ignored.
    /// </summary>
    public void CY_MovieAdOK(string str)
    {
        Debug.LogWarning("收到消息");
        if (str == null || str.Length < 1) { return; }

        string[] strArr = str.Split('_');
        if (strArr.Length >= 2)
        {
            if (strArr[0].Equals("MovieAD"))
            {
                if (strArr[1].Equals("true"))
                {
                    ThirdPartyPlatform.MovieADShow = 2;
                }
                else if (strArr[1].Equals("false"))
                {
                    ThirdPartyPlatform.MovieADShow = 3;
                }
            }
            else if (strArr[0].Equals("JIFENAD"))
            {
                if (strArr[1].Equals("true"))
                {
                    ThirdPartyPlatform.JifenADShow = 2;
                    Debug.LogWarning("确认成功为2");
                    if (strArr.Length > 2)
                    {
                        ThirdPartyPlatform.JifenADShowCoin = StrParser.ParseDecInt(strArr[2], 0);
                    }
                }
                else if (strArr[1].Equals("false"))
                {
                    ThirdPartyPlatform.JifenADShow = 3;
                }
            }
        }
    }
    //返回订单号和商品ID

    public void GetPayOrderIDSucess(string orderID, string goods_id,string val)
    {
        //  收到订单'UU21012001'和商品iD'1001'
        PayStruct psData = new PayStruct();
        // Creates a status-1 record tied to the current player and server. If the order ID is
        // already stored, updatePayOrderData keeps the stored roleID and serverID and copies the
        // other fields.
        psData.roleID = Globals.Instance.MGameDataManager.MActorData.PlayerID + "";
        psData.orderID = orderID;
        psData.productID = goods_id;
        psData.serverID = Globals.Instance.MGameDataManager.MActorData.PresentServerID;
        psData.status = 1;
        psData.channelId = ThirdPartyPlatform.PayChannelID;
        psData.gPurchaseToken = val;
        Debug.LogWarning("订单数量添加3333333333333333");

        updatePayOrderData(psData);


        ShopListInfo gInfo = null;
        MonkeyPlayerData mPD = Globals.Instance.MGameDataManager.MActorData;
        // Analytics receive the payment start only when goods_id is in the current shop list,
        // which CYGoodsListSuccessed fills.
        if (Globals.Instance.MGameDataManager.MActorData.MShopListManager.shopListDictionary.TryGetValue(goods_id, out gInfo))
        {

            TalkingDataGA.CY_StartPayment(gInfo.goods_id,
                gInfo.goods_name, 
                gInfo.goods_price,
                gInfo.goods_number,
                orderID,
                Globals.Instance.MGameDataManager.MActorData.PlayerID.ToString(),
                Globals.Instance.MGameDataManager.MActorData.PresentServerID,val);
           
        }
        
    }

    //客户端收到支付成功回调
    private string ClientPaySucess(string goods_id, string packageName, string purchaseToken,string appSignature,string appReceipt,int appflag)
    {
        Debug.LogWarning("订单数量更新565555555555555555");
        // Takes the first record whose product and role match, whatever its status, moves it to
        // status 2 with the store details, and persists it. Returns that order ID, or an empty
        // string when nothing matches, which the ZJ pay handlers use to decide whether to poll.
        foreach (PayStruct psData in M_PayDataDIC.Values)
        {
            if (psData.productID == goods_id && psData.roleID==Globals.Instance.MGameDataManager.MActorData.PlayerID + "")
            {
                Debug.LogWarning("ClientPaySucess  " + packageName + "   proID   "+psData.productID);
                psData.gPackageName = packageName;
                psData.gPurchaseToken = purchaseToken;
                psData.gSignature = appSignature;
                psData.appReceipt = appReceipt;
                psData.appflag = appflag;
                psData.status = 2;//客户端收到支付成功回调
                Debug.LogWarning("订单数量更新444444444444444444");
                updatePayOrderData(psData);

                return psData.orderID;
            }
        }
        return string.Empty;
    }

    public void PayFailedOrder()
    {
        Debug.LogWarning("payFailOrder");
        PayFailed = true;
    }

    //订单成功结束：包含付费成功或者付费失败
    public void FinishPayOrder(string orderID)
    {
        // A record holding only an order ID and status 3 is passed on. An unknown order ID is
        // added as a new finished record. Status-3 records are left out on the next
        // InitPayOrderDataFromLocalStorage.
        PayStruct psData  = new PayStruct();
        psData.orderID = orderID;
        psData.status = 3;
        updatePayOrderData(psData);
    }

    //把上一次漏掉的商品信息得出结果，把未支付的调出来
    public bool IfGetOrderFinish(string goodsID, out string orderID)
    {
        // Returns the first status-1 order for goodsID and moves it to status 2. The change is
        // made in memory only; PlayerPrefs is rewritten on the next updatePayOrderData call.
        orderID = string.Empty;
        PayStruct psData = null;
        Debug.LogWarning("支付字典的数量【】【】【】【】【】【】");
        Debug.LogWarning(M_PayDataDIC.Count);
        foreach (PayStruct temp in M_PayDataDIC.Values)
        {
            if (temp.productID.Equals(goodsID))
            {
                if (temp.status == 1)
                {
                    orderID = temp.orderID;
                    temp.status = 2;
                    return true;
                }
            }
        }

        return false;
    }

    public bool IfPayOrderFinish(string orderID)
    {
        PayStruct psData = null;
        // Returns true only when the first record with this order ID has status 3. An unknown
        // order ID gives false.
        foreach (PayStruct temp in M_PayDataDIC.Values)
        {
            if (temp.orderID.Equals(orderID))
            {
                if (temp.status == 3)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    //将记录的支付过程信息，更新到dictionary 和 本地存储，并按订单号保存
    //传入的是一个支付信息的结构  物件
    private void updatePayOrderData(PayStruct psData)
    {
        // For a known order ID, every field except orderID, roleID and serverID is copied into the
        // stored record. For a new ID, the passed object itself is stored. Either way, storage is
        // rewritten afterwards.
        PayStruct psDataGet = null;
        if (M_PayDataDIC.TryGetValue(psData.orderID, out psDataGet))
        {
            psDataGet.productID = psData.productID;
            psDataGet.status = psData.status;
            psDataGet.channelId = psData.channelId;
            psDataGet.gPackageName = psData.gPackageName;
            psDataGet.gPurchaseToken = psData.gPurchaseToken;
            psDataGet.gSignature = psData.gSignature;
            psDataGet.appReceipt = psData.appReceipt;
            psDataGet.appflag = psData.appflag;
            Debug.LogWarning("updatePayOrderData  " + psData.productID + "   " + psData.channelId + "   status   " + psDataGet.status);
        }
        else
        {
            Debug.LogWarning("订单数量添加1111111111111111111");
            M_PayDataDIC.Add(psData.orderID, psData);
        }
       ReFlashPayLocalStorage();
    }

    //根据支付的dictionary 中的数据写本地存储
    private void ReFlashPayLocalStorage()
    {
        
       // Writes one line per order with 11 tab-separated fields: orderID, productID, status,
       // channelId, package name, token, signature, receipt, appflag, roleID, serverID. Example:
       // two orders give "A\t1001\t1\t…\nB\t…". An empty dictionary writes an empty string, which
       // clears the stored data.
       string param = string.Empty;
        if (M_PayDataDIC.Count > 0)
        {
            
                foreach (PayStruct psData in M_PayDataDIC.Values)
                {
                    // The newline goes in front of every record after the first, so no separator
                    // trails the last line.
                    if (param.Length > 1)
                    {
                        param += "\n";
                    }
                    param += psData.orderID + "\t";
                    param += psData.productID + "\t";
                    param += psData.status + "\t";
                    param += psData.channelId + "\t";
                    param += psData.gPackageName + "\t";
                    param += psData.gPurchaseToken + "\t";
                    param += psData.gSignature + "\t";
                    param += psData.appReceipt + "\t";
                    param += psData.appflag + "\t";
                    param += psData.roleID + "\t";
                    param += psData.serverID;
                }

            
        }
      
        PlayerPrefs.SetString("PayStoreData", param);
    }

    //从本地获取订单数据字典初始化，并过滤已结束的订单
    private void InitPayOrderDataFromLocalStorage()
    {

        Debug.LogWarning("从本地存储初始化订单信息【】【】【】【】【】【】");

        // Each line must hold all 11 fields in the order ReFlashPayLocalStorage writes them.
        // Dictionary.Add throws if an order ID repeats or is already loaded. Rewriting storage at
        // the end persists the removal of status-3 records.
        string paydataList = PlayerPrefs.GetString("PayStoreData");
        if (paydataList.Length > 0)
        {
            string riseDelimiter = "\n";
            string[] treasureList = paydataList.Split(riseDelimiter.ToCharArray());
            foreach (string treasure in treasureList)
            {
                string[] treasureData = treasure.Split('\t');

                PayStruct psDataGet = new PayStruct();
                psDataGet.orderID = treasureData[0];
                psDataGet.productID = treasureData[1];
                psDataGet.status = StrParser.ParseDecInt(treasureData[2], 0);
                psDataGet.channelId = treasureData[3];
                psDataGet.gPackageName = treasureData[4];
                psDataGet.gPurchaseToken = treasureData[5];
                psDataGet.gSignature = treasureData[6];
                psDataGet.appReceipt = treasureData[7];
                psDataGet.appflag = StrParser.ParseDecInt(treasureData[8], 0);
                psDataGet.roleID = treasureData[9];
                psDataGet.serverID = treasureData[10];
                if (psDataGet.status != 3)  //将已经结束的交易信息过滤掉
                {
                    Debug.LogWarning("添加订单数量222222222222222222");
                    M_PayDataDIC.Add(psDataGet.orderID, psDataGet);
                }
            }
        }
        ReFlashPayLocalStorage();

    }

    /// <summary>
    /// In-memory payment orders keyed by order ID. This class reads and writes it on the path from
    /// GetPayOrderIDSucess through ClientPaySucess to FinishPayOrder, and mirrors it to
    /// PlayerPrefs.
    /// </summary>
    private Dictionary<string,PayStruct> M_PayDataDIC = new Dictionary<string,PayStruct>();
    /// <summary>
    /// One payment order. status is 1 once the order ID is received, 2 once the client reports
    /// success, and 3 once finished. appflag is 1 for the Android handler and 2 for the iOS
    /// handler.
    /// </summary>
    public class PayStruct
    {
        public int status;
        public int appflag;

        public string orderID = string.Empty;
        public string roleID = string.Empty;
        public string productID = string.Empty;
        public string serverID = string.Empty;
        public string channelId = string.Empty;
        public string gPackageName = string.Empty;
        public string gPurchaseToken = string.Empty;
        public string gSignature = string.Empty;
        public string appReceipt = string.Empty;
    }

    private float m_waitTimeGetMoney = 0;
    private float m_waitTimeGetTime = 0;
    /// <summary>
    /// Resets the poll timer, which keeps Update calling this about every 18 s. It then finds the
    /// first status-2 order for the current player and server, logs it, and stops searching.
    /// </summary>
    private void RetryToGetPayItem()
    {
        m_waitTimeGetMoney = 0;
        foreach (PayStruct psData in M_PayDataDIC.Values)
        {
            if (psData.status == (int)2 && psData.roleID==Globals.Instance.MGameDataManager.MActorData.PlayerID + "" && psData.serverID== Globals.Instance.MGameDataManager.MActorData.PresentServerID)
            {
                Debug.LogWarning("RetryToGetPayItem  " + psData.orderID + "   proID   " + psData.productID);
                break;
            }
        }
    }


    private void CY_SDKNoPlayerMovie(string str)
    {
        ThirdPartyPlatform.isSDKNeedPlayedMoving = false;
    }

    /// <summary>
    /// The server-list channel also replaces the general ChannelId used by the game-options
    /// request.
    /// </summary>
    private void CY_SetServerListChannelID(string strChannelID)
    {
        Debug.LogWarning("CY_SetServerListChannelID_" + strChannelID);
        ThirdPartyPlatform.ServerListChannelID = strChannelID;
        ThirdPartyPlatform.ChannelId = strChannelID;
    }

    /// <summary>
    /// Reads '|'-separated key=value pairs. A piece that does not split into exactly two parts,
    /// such as a value containing '=', is skipped, and unknown keys are ignored. status "1" stores
    /// host as ServerListURL and allows login. "-1" blocks login with desp as the message. Any
    /// other non-empty input blocks login with "no open", and an empty string allows login.
    /// isSDKSetAdressOK is set in all cases.
    /// </summary>
    private void CY_SetServerListURLStr(string resStr)
    {
        //"host=xxxxxx|port=5004.status=1|desp=xxxxxx"
        string host = string.Empty;
        string port = string.Empty;
        string desp = string.Empty;
        string resource_url = string.Empty;
        string status = string.Empty;
        string[] fullMsg = resStr.Split('|');
        foreach (string msg in fullMsg)
        {
            string[] msgs = msg.Split('=');
            if (msgs.Length != 2) continue;
            string tag = msgs[0];
            switch (tag)
            {
                case "host":
                    host = msgs[1];
                    break;
                case "port":
                    port = msgs[1];
                    break;
                case "desp":
                    desp = msgs[1];
                    break;
                case "resource_url":
                    resource_url = msgs[1];
                    break;
                case "status":
                    status = msgs[1];
                    break;
                default:
                    break;
            }
        }

        if (status == "1")
        {
            GameDefines.ServerListURL = host;
            ThirdPartyPlatform.isCYAllowLogin = true;

            TalkingDataGA.CY_Event("gatewayok");
        }
        else if (status == "-1")
        {
            ThirdPartyPlatform.isCYAllowLogin = false;
            ThirdPartyPlatform.CYLoginWarningStr = desp;
        }
        else
        {
            if (resStr.Length > 0)
            {
                ThirdPartyPlatform.isCYAllowLogin = false;
                ThirdPartyPlatform.CYLoginWarningStr = "no open";
            }
            else
            {
                ThirdPartyPlatform.isCYAllowLogin = true;
            }

        }
        ThirdPartyPlatform.isSDKSetAdressOK = true;
    }

    private void CY_IfUseSDKLogin(string use)
    {
        // Expects "useMScript_admob[_adHeight[_jifenTime]]", and needs at least two fields.
        // Example: "true_false_120_300" gives useMScript true, ADMOB off, ad height 120 and
        // JifenLeftTime 300. Fallbacks 150 and 180 are passed to ParseDecInt. useSDKLogin is only
        // ever cleared here, never set.
        string[] strChannelArr = use.Split('_');
        GameDefines.SetUseMScript(strChannelArr[0].Equals("true"));
        GameDefines.sdkHasTellUseMScript = true;
        if (!GameDefines.useMScript)
        {
            ThirdPartyPlatform.useSDKLogin = false;
        }

        GameDefines.ADMOB_ENABLE = strChannelArr[1].Equals("true");

        if (strChannelArr.Length > 2)
        {
            int adHeight = StrParser.ParseDecInt(strChannelArr[2], 150);
            GameDefines.SetAdHeight(adHeight);
        }

        if (strChannelArr.Length > 3)
        {
            ThirdPartyPlatform.JifenLeftTime = StrParser.ParseDecInt(strChannelArr[3], 180);
            Debug.LogWarning("获得SDK的时间限制【】【】【】【】【】【】【】【】");
            Debug.LogWarning("获得SDK的时间限制【】【】【】【】【】【】【】【】"+ThirdPartyPlatform.JifenLeftTime);
            Debug.LogWarning(ThirdPartyPlatform.JifenLeftTime);
        }

    }


    private void CY_Login(string str)
    {
        Debug.LogWarning("loginnnnnnnnnnnnnn");
        AndroidLogin(str);
    }

    private void CY_StartUmeng(string channel_id)
    {
    }

    /// <summary>
    /// Reads state_code plus validateInfo, channel_id, opcode, verifyId and platformname from data
    /// before checking the state. State "300" or "600" stores the session and reports a successful
    /// login; any other state clears the session and reports failure. It is static, so it is
    /// callable without this component.
    /// </summary>
    public static void AndroidLogin(string jsonstr)
    {
        TalkingDataGA.CY_Event("sdkloginsucess");
        JsonData jsonobj = JsonMapper.ToObject(jsonstr);
        string state_code = jsonobj["state_code"].ToString();
        JsonData data = jsonobj["data"];
        string validateInfo = data["validateInfo"].ToString();
        string channel_id = data["channel_id"].ToString();
        string opcode = data["opcode"].ToString();
        string verifyId = data["verifyId"].ToString();
        string platformname = data["platformname"].ToString();
        Debug.LogWarning("MiSdk: " + state_code);
        if (state_code == "300" || state_code=="600")
        {
            ThirdPartyPlatform.SessionId = validateInfo;
            ThirdPartyPlatform.ChannelId = channel_id;
            ThirdPartyPlatform.verifyId = verifyId;
            ThirdPartyPlatform.PlatformName = platformname;
            ThirdPartyPlatform.OnLogin(true, null);
        }
        else
        {
            ThirdPartyPlatform.SessionId = string.Empty;
            ThirdPartyPlatform.OnLogin(false, null);
        }
    }

    /// <summary>
    /// Takes channelid from the top level and only validateInfo from data, and always reports a
    /// successful login.
    /// </summary>
    private void IOSLogin(string jsonstr)
    {
        TalkingDataGA.CY_Event("sdkloginsucess");
        JsonData jsonobj = JsonMapper.ToObject(jsonstr);
        string channelid = jsonobj["channelid"].ToString();
        Debug.Log("MSG_CY_       " + channelid);
        JsonData data = jsonobj["data"];
        string validateInfo = data["validateInfo"].ToString();
        ThirdPartyPlatform.SessionId = validateInfo;
        ThirdPartyPlatform.ChannelId = channelid;
        ThirdPartyPlatform.OnLogin(true, null);
    }

    //统一兼容编辑器测试
    private void CY_Logout(string str)
    {
        Debug.LogWarning("没登陆进去");
        Globals.Instance.Is_NextFlagRestart = true;
    }

    private void SetSDKVerison(string version)
    {
        // A null or empty version turns SDK login off; anything else turns it on and stores the
        // version.
        if (string.IsNullOrEmpty(version))
        {
            ThirdPartyPlatform.useSDKLogin = false;
        }
        else
        {
            ThirdPartyPlatform.useSDKLogin = true;
            ThirdPartyPlatform.SDKVersion = version;
            Debug.LogError("SDK_Version  = " + version);

        }
    }

    private void ShowWeiChatShare(string share)
    {
        // Only "1" or "0" changes the setting.
        if (share == "1")
        {
            ThirdPartyPlatform.ShowWeiChatShare = true;
        }
        else if (share == "0")
        {
            ThirdPartyPlatform.ShowWeiChatShare = false;
        }
    }

    private void SetPlatformName(string name)
    {
        ThirdPartyPlatform.PlatformName = name;
    }

    private void CYErrorLog(string str)
    {
    }

    /// <summary>
    /// Lower-cases the text and splits it by '_'; fields 2 and 3 are required. Example:
    /// "phone_x_2_0.5" gives 25 fps, NORMAL quality and SDKDelay 0.5. A tier other than "1" to "3"
    /// leaves frame rate and quality unchanged, and float.Parse throws if field 3 is not a number.
    /// </summary>
    private void IOS_setGameSetting(string deviceName)
    {
        Debug.LogWarning("IOS_setGameSetting   start" + deviceName);
        
        string deviceNameString = deviceName.ToLower();
        string[] deviceNameInfo = deviceNameString.Split('_');

        if (deviceNameInfo[2] == "1")
        {
            Application.targetFrameRate = 20;
            ThirdPartyPlatform.SetGameQuality(ThirdPartyPlatform.GameQuality.LOW);
        }
        else if (deviceNameInfo[2] == "2")
        {
            Application.targetFrameRate = 25;
            ThirdPartyPlatform.SetGameQuality(ThirdPartyPlatform.GameQuality.NORMAL);
        }
        else if (deviceNameInfo[2] == "3")
        {
            Application.targetFrameRate = 30;
            ThirdPartyPlatform.SetGameQuality(ThirdPartyPlatform.GameQuality.PERFECT);
        }
        
        ThirdPartyPlatform.SDKDelay = float.Parse(deviceNameInfo[3]);
        Debug.Log(Application.targetFrameRate + "targetFrameRate");
    }

    private void AppEnterBackground()
    {
        // Drops the game server connection whenever the app goes to the background.
        Globals.Instance.MGSNetManager.Disconnect();
    }

    private void SetDeviceToken(string token)
    {
        ThirdPartyPlatform.DeviceToken = token;

    }

    private void ShowUrlLink(string str)
    {
        ThirdPartyPlatform.UseLink = true;
    }

    private void ShowPlayerCenter(string str)
    {
        ThirdPartyPlatform.ShowPlayerCenter = true;
    }

    private void ShowCustomerService(string str)
    {
        ThirdPartyPlatform.ShowCustomerService = true;
    }

    private void ShowForun(string str)
    {
        // An empty string leaves the forum off and its URL unchanged.
        if (!string.IsNullOrEmpty(str))
        {
            ThirdPartyPlatform.ShowForum = true;
            ThirdPartyPlatform.ForumUrl = str;
        }
    }

    private void SetGameServersRange(string str)
    {
        // Expects "start-end". Example: "1-20" gives start 1 and end 20. Text without '-' is
        // ignored, and int.Parse throws on non-numeric parts.
        if (str.Contains("-"))
        {
            string[] rangeInfo = str.Split('-');
            ThirdPartyPlatform.GameServerStartID = int.Parse(rangeInfo[0]);
            ThirdPartyPlatform.GameServerEndID = int.Parse(rangeInfo[1]);
        }
    }

    private void ForbidActiveCode(string str)
    {
        ThirdPartyPlatform.ForbidActiveCode = true;
    }

    private void SetChannelPayParam(string str)
    {
        ThirdPartyPlatform.ChannelPayParam = str;
    }

    private void SetChannelIDLong(string str)
    {
        ThirdPartyPlatform.ChannelID_Long = str;
    }

    //游戏退出相关
    private void DoApplicationQuit()
    {
        // Only sets the flag; the actual Application.Quit happens in Update.
        _BSDKApplicationQuit = true;
    }

    private void NeedCallSDKQuit()
    {
        GameDefines.B_NeedCallSDKQuit = true;
    }

    private void DoSDKCallQuit()
    {
        // Unlike DoApplicationQuit, this terminates immediately through Main instead of waiting
        // for Update.
        main.Main.GetInstance().Terminate();
    }

    private void BackButtonBack(string str)
    {
    }


    #region CYshouqian
    private void CYpaymentSuccessed(string resData)
    {
        Debug.LogWarning(resData);
    }

    private void CYpaymentFailed(string resData)
    {
        Debug.LogWarning(resData);
    }

    #endregion
    private void ZJ_AndroidPaySucess(string payResult) //每当玩家购买成功时，会回调该函数，执行增加商品操作
    {
        // Expects tab-separated channel, product, package name, token and signature. When a
        // matching order is found, the poll runs at once instead of waiting for the next 18 s
        // cycle.
        string[] para = payResult.Split('\t');
        string myChannelID = para[0];
        string _productID = para[1];
        string _packageName = para[2];
        string _token = para[3];
        string _signature = para[4];
        int appflag = (int)1;  //google不区分支付类型  //0:aliyun   1:google  2:ios
        string appReceipt = string.Empty;
        Debug.LogWarning("GooglepayOK channelID " + myChannelID + " _productID  " + _productID + " _packageName " + _packageName);
        string orderID = ClientPaySucess(_productID, _packageName, _token, _signature,string.Empty, appflag);
        if (orderID.Length >0)
        {
            RetryToGetPayItem();
        }
    }

    private void ZJ_IOSPaySucess(string payResult) //每当玩家购买成功时，会回调该函数，执行增加商品操作
    {
        // Expects product, channel and receipt separated by '['. The package name and token stay
        // empty, and the receipt is what is stored for this path.
        string[] para = payResult.Split('[');
        string _productID = para[0];
        string _channelID = para[1];
        string _appReceipt = para[2];
        int appflag = (int)2;  //google不区分支付类型  //0:aliyun   1:google  2:ios
        string _packageName = string.Empty;
        string _token = string.Empty;

        Debug.LogWarning("ApplepayOK channelID " + ThirdPartyPlatform.PayChannelID + " _productID  " + _productID);
        string orderID = ClientPaySucess(_productID, _packageName, _token, string.Empty, _appReceipt, appflag);
        if (orderID.Length > 0)
        {
            RetryToGetPayItem();
        }
    }


    /// <summary>
    /// Split receives "&amp;&amp;&amp;" as a char array, so it splits at every single '&amp;'.
    /// Example: "type:a\ngoods_id:1001&amp;&amp;&amp;type:b" gives "type:a\ngoods_id:1001", two
    /// empty strings and "type:b", and the empty pieces are skipped. A value containing '&amp;' is
    /// therefore cut apart.
    /// </summary>
    private string majorDelimiter = "&&&";
    private string assignDelimiter1 = "\n";
    private string assignDelimiter2 = ":";
    /// <summary>
    /// Clears the shop list, then builds one ShopListInfo per block from "key:value" lines and
    /// hands each one to UpdatePlayerGoodsDataFromBilling. A line whose value contains ':' splits
    /// into three parts and is skipped, and unknown keys are ignored.
    /// </summary>
    private void CYGoodsListSuccessed(string argvs)
    {
        MonkeyPlayerData mData = Globals.Instance.MGameDataManager.MActorData;
        mData.MShopListManager.shopListDictionary.Clear();

        string[] arr = argvs.Split(majorDelimiter.ToCharArray());

        foreach (var param in arr)
        {
            if (param == string.Empty)
            {
                continue;
            }
            ShopListInfo gInfo = new ShopListInfo();
            Debug.Log("[ParseReceiveParams]: the argvs is " + argvs);
            string[] assignSignal = param.Split(assignDelimiter1.ToCharArray());
            foreach (string newparam in assignSignal)
            {
                string[] pair = newparam.Split(assignDelimiter2.ToCharArray());
                if (pair.Length != 2)
                {
                    Debug.Log("[U3d2NdReceiver]: The parameters has some invalid data,early break.");
                    continue;
                }
                switch (pair[0])
                {
                    case "type":
                        gInfo.type = pair[1];
                        break;
                    case "goods_register_id":
                        gInfo.goods_register_id = pair[1];
                        break;
                    case "goods_price":
                        gInfo.goods_price = pair[1];
                        break;
                    case "goods_number":
                        gInfo.goods_number = pair[1];
                        break;
                    case "goods_describe":
                        gInfo.goods_describe = pair[1];
                        break;
                    case "goods_id":
                        gInfo.goods_id = pair[1];
                        break;
                    case "goods_icon":
                        gInfo.goods_icon = pair[1];
                        break;
                    case "goods_name":
                        gInfo.goods_name = pair[1];
                        break;
                    case "goods_danwei":
                        gInfo.goods_DanWei = pair[1];
                        break;
                    default:
                        break;
                }
            }
            mData.UpdatePlayerGoodsDataFromBilling(gInfo);
        }

        Debug.LogWarning(argvs);
    }


    private void Update()
    {
        // The options request is started here from the frame loop, once, for each time
        // CheckGameHttpOptionsCall raises the flag.
        if (isStartGetGameOptions)
        {
            isStartGetGameOptions = false;
            StartCoroutine(CheckGameHttpOptions(GameDefines.GAME_ID + "", ThirdPartyPlatform.ChannelId));
        }


        //googleplay发货和订单确认，定时器（轮询方式）
        m_waitTimeGetMoney += Time.deltaTime;
        // The timer is not reset here; RetryToGetPayItem resets it.
        if (m_waitTimeGetMoney > WaitTimeToGetMoney)
        {
            RetryToGetPayItem();
        }

        //定时请求服务器时间，并计算本地和服务器差距
        m_waitTimeGetTime += Time.deltaTime;
        if (m_waitTimeGetTime > WaitTimeToGetTime)
        {
            m_waitTimeGetTime = 0;
            TalkingDataGA.GetRealTimeSinceStartup();

            // Compares wall-clock elapsed time with machine elapsed time. Example: the baseline is
            // 1,000,000, the wall clock now reads 1,010,000 (10,000 ms), and the machine value
            // moved by 8,000, so the difference is 2,000 and no error is raised. A 60 s jump in
            // the wall clock gives about 60,000 and sets RealTimeError. Before any callback, all
            // values are 0.
            if (Mathf.Abs((float)(G_NowTime - G_StartTime - (G_NowStartTime - G_MechineStartTime))) > 5000)
            {
                RealTimeError = true;
                RealTimeErrorMsg = "本地时间异常";
            }
            else if (G_NowTime - G_StartTime > 5 * 60 * 1000)
            {
                //5分钟进行一次校时
                G_StartTime = G_NowTime;
                G_MechineStartTime = G_NowStartTime;
            }

        }

        if (_BSDKApplicationQuit)
        {
            Application.Quit();
        }

        // The static flag limits the "opengame" event to once per process, sent only after the SDK
        // reports init finished.
        if (!is_Event_open_game && ThirdPartyPlatform.initSDKOK)
        {
            is_Event_open_game = true;
            TalkingDataGA.CY_Event("opengame");
        }
    } 
    private static bool is_Event_open_game = false;
}
