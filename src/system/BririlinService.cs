/*
 * Runs as one shared service that ties the billing, lineup, install, coin and notify subsystems to
 * the base connection and save framework. OnInit initializes the subsystems, OnStart logs in and
 * fetches billing state with retries, and Update watches form changes to start automatic
 * provisioning on a background thread. The Load/Write pair and the LoadGame/WriteGame pair stream
 * subsystem data in a fixed order that both sides of each pair must match. ConnectLogin builds the
 * player and friend ids, syncs the clock with the server, and falls back to local time when it
 * may.
 */
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.system;
using bririlin.unity.util;
using main;
using system;
using system.billing;
using system.billing.ui;
using system.coin;
using system.form;
using system.install;
using system.lineup;
using system.notification;
namespace system
{

	//自動サービス
	public class BririlinService:BririlinBase
	{
		//エラーフラグ
		public const int FLAG_BILLING_LIST_ERR=65536;       //アイテムリストアップエラー
		public const int FLAG_BILLING_IN=131072;    //アイテム購入
		public const int FLAG_BILLING_OUT=262144;   //アイテム消費
		public const int FLAG_BILLING_NOTES=524288;  //留意事項
		public const int FLAG_BILLING_CONFIRM=1048576;  //確認
		public const int FLAG_INSTALL_BONUS_GAME_SAVE_DATA=2097152;  //インストールボーナスを受け取ったかどうか
		public const int FLAG_INSTALL_BONUS_SYSTEM_SAVE_DATA=1;  //インストールボーナスを受け取ったかどうか



		/// <summary>
		/// 構築します
		/// </summary>
		private BririlinService()
		{
			// Subsystem singletons are cached in static fields; GetInstance runs this constructor
			// only once.
			apdat_=AppData.GetInstance();
			billing_=MyBilling.GetInstance();
			lineup_=MyLineup.GetInstance();
			install_=MyInstall.GetInstance();
			coin_=MyCoin.GetInstance();
			notify_=MyNotify.GetInstance();
		}

		/// <summary>
		/// インスタンスを取得します
		/// </summary>
		/// <returns></returns>
		public static BririlinService GetInstance()
		{
			if(instance_==null)
			{
				instance_=new BririlinService();
			}
			return (BririlinService)instance_;
		}

		/// <summary>
		/// プレイヤー情報を更新します
		/// </summary>
		/// <param name="userID"></param>
		public void UpdatePlayerInfo(string userID){
			userId_=(SecureString)userID;
		}

		//初期化
		protected override void OnInit()
		{
			//初期化
			billing_.Init();
			lineup_.Init();
			install_.Init();
			coin_.Init();
		}

		//開始
		public override void OnStart()
		{
			global::form.FormManager fm=global::form.FormManager.GetInstance();

			//接続開始
			for(int i=0;i<3;i++){
				try{
					ConnectLogin(false,false);
					break;
				}catch(System.Exception e){
					if(i>=2){
						throw e;
					}
				}
				try
				{
					JThread.Sleep(500);
				}
				catch(System.Exception e2){}
			}
			//課金アイテム状態取得
			for(int i=0;i<3;i++){
				try{
					billing_.UpdateBillingItems(false);
					billing_.UpdateApplyTask(false);
				}catch(System.Exception e){
					JThread.Sleep(1000);
					continue;
				}
				break;
			}
		}

		//接続
		protected override void Connected(string cgi,byte[] send,bool split)
		{
			base.Connected(cgi, send, split);

			//ログイン中のみ
			if(login_)
			{
				try
				{
					//マーケットへの課金購入の登録
					BillingManager billMan=BillingManager.GetInstance();
					billMan.ConnectRegistMarketPurchase();
				}
				catch(System.Exception e){}
			}
		}

		//更新
		public override void Update()
		{
			base.Update();
			
			//起動以降
			if(!start_){return;}

			//フォーム情報の取得
			global::form.FormManager fm=global::form.FormManager.GetInstance();
			if(fm.GetFormsNum()<=0){return;}
			FormBase form=fm.GetForm(0);

			//自動プロビジョンが有効時にフォームが変更された場合
			if(autoProvision_ && provideThread_==null)
			{
				//フォームが前回から変更されている
				if(form.GetId()!=lastFormId_ && form.GetId()!=0)
				{
					//消費を行っていないアイテムを調べる
					if(billing_.CheckNextConsume())
					{
						//スレッドを生成
						provideThread_=new JThread(delegate(){
							try
							{
								//プロビジョンを行うアイテムが存在する
								BillingManager billMan=BillingManager.GetInstance();
								billMan.RegistApplyTask(true);
								billMan.UpdateApplyTask(true);
								//プロビジョンに失敗した場合
								if(billMan.CheckNextConsume())
								{
									autoProvision_=false;
								}
							}
							catch(System.Exception e)
							{
								if(bririlin.common.cfg.Config.PRINT){Log.Info(e);}
								//プロビジョンに失敗した場合
								autoProvision_=false;
							}
							finally
							{
								//フォームを消去
								ConnectForm.close_=true;
								provideThread_=null;
							}
						});
						provideThread_.Start();

						//少し待つ
						try{
							// If the thread finishes within 20 ms no connecting form is shown;
							// otherwise ConnectForm is pushed and later closed through close_.
							JThread.Sleep(20);
						}catch(System.Exception e){}
						//ここでスレッド終了でなければフォームを表示
						if(provideThread_!=null)
						{
							//接続中のフォームを表示
							fm.Push(new ConnectForm());
						}
					}
					else
					{
						//アイテムの消費を反映
						billing_.UpdateApplyTask(true);
					}
				}
			}
			//現在のフォームのIDを保管
			lastFormId_=form.GetId();
		}

		//終了
		public override void Finish()
		{
			//終了処理
			if(billing_!=null)
			{
				billing_.Finish();
			}

			base.Finish();
		}

		//データをロード
		protected override void OnLoad(java.io.InputStream stream)
		{
			// System data order is billing, lineup, then install only when the bonus bit is set,
			// then coin only when bytes remain.
			billing_.Load(StreamUtil.Read(stream,true));
			lineup_.Load(StreamUtil.Read(stream,true));
			//インストールボーナスを受け取ったかどうか情報(intは2進数)
			if(Check(FLAG_INSTALL_BONUS_SYSTEM_SAVE_DATA))
			{
				install_.Load(StreamUtil.Read(stream,true));
			}

			if(stream.Available() > 0){
				coin_.Load(StreamUtil.Read(stream,true));
			}
		}

		//データを書き込む
		protected override void OnWrite(java.io.OutputStream os)
		{
			StreamUtil.Write(os,billing_.Write(),true);
			StreamUtil.Write(os,lineup_.Write(),true);
			StreamUtil.Write(os,install_.Write(),true);
			StreamUtil.Write(os,coin_.Write(),true);
		}

		//新規ゲーム
		protected override void OnNewGame(bool take)
		{
			// Expiration is recomputed after coin, billing and install have all been reset.
			coin_.NewGame(take);
			billing_.NewGame(take);
			install_.NewGame(take);
			coin_.UpdateExpiration();
		}

		//ロードゲーム
		protected override void OnLoadGame(java.io.InputStream stream)
		{
			AppData.LogOut("■BririlinService.cs OnLoadGame() ch1");
			byte[] data_billing    = null;
			byte[] data_install    = null;
			byte[] data_coin       = null;

			// Billing data is required; install and coin blocks are read only if bytes remain, and
			// install is applied only when the game-save bonus bit is set. This order must match
			// OnWriteGame.
			data_billing    = StreamUtil.Read(stream,true);
			billing_.LoadGame(data_billing);
			if (stream.Available() > 0){
				data_install    = StreamUtil.Read(stream, true);
			}
			if (stream.Available() > 0) {
				data_coin = StreamUtil.Read (stream, true);
			}

			//インストールボーナスを受け取ったかどうか情報(intは2進数)
			if(Check(FLAG_INSTALL_BONUS_GAME_SAVE_DATA) && (data_install != null)){
				install_.LoadGame(data_install);
			}

			AppData.LogOut("■BririlinService.cs OnLoadGame() ch2 data_coin"+(data_coin != null ? "!=null" : "==null"));
			if(data_coin != null){    
				coin_.LoadGame(data_coin);
			}
			AppData.LogOut("■BririlinService.cs OnLoadGame() ch3");
			AppData.LogOut("■BririlinService.cs OnLoadGame() ch99");
		}

		//ゲームデータを書き込む
		protected override void OnWriteGame(java.io.OutputStream os)
		{
			byte[] data_billing   = billing_.WriteGame();
			byte[] data_install   = install_.WriteGame();
			byte[] data_coin      = coin_.WriteGame();

			StreamUtil.Write(os,data_billing,true);
			StreamUtil.Write(os,data_install,true);
			StreamUtil.Write(os,data_coin ,true);
		}

		//システムデータをセーブする
		public override void Save()
		{
			apdat_.SaveSystem();
		}

		//全てのデータをセーブ
		public override void SaveAll()
		{
			// Game data is saved only when a game save exists, after its place is set; system data
			// is always saved.
			if(apdat_.save_!=null)
			{
				apdat_.SetSavePlace();
				apdat_.SaveGame();
			}
			apdat_.SaveSystem();
		}

		//ゲームのセーブ処理開始時に呼ばれる
		public override void OnSaveGameBegin()
		{
			MyCoin mymc=MyCoin.GetInstance();
			//帳簿を送信する
			mymc.SendPaymentRecord(true);
		}

		//アプリケーションのバージョンをチェック
		public bool CheckAppliVersion()
		{
			// Refreshes the server version first; true means the installed version is older than
			// the latest.
			ConnectVersion();
			return appliVersion_<GetLatestVersion();
		}

		//パスワードを発行して接続
		public override bool ConnectLogin(bool enforce=false,bool retry=false){
			// The player id comes from sysSave_.strs[13] and is empty when there is no system
			// save; the friend id is empty when FriendData has no instance.
			string PLAYER_ID = (main.AppData.GetInstance().sysSave_==null ? string.Empty :
				main.AppData.GetInstance().sysSave_.strs[13]);
			string FRIEND_ID = friend.FriendData.GetInstance()==null ? string.Empty : friend.FriendData.GetInstance().GetFriendID(false);
			latestVersion_=int.Parse("100");
			// Captured before connecting so the fallback time reflects when login began.
			long timeUtil=long.Parse(JSystem.CurrentTimeMillis() + "");
            
			//ユーザーIDの取得
			userId_=new SecureString(PLAYER_ID);
			friendId_=new SecureString(FRIEND_ID);
			pkgId_=int.Parse(bririlin.common.cfg.Config.PID + "");    //アプリID

			try
			{
				//通信の開始
				ConnectTime(); 
			}
			catch(System.Exception e)
			{
				// In the editor, a failed time sync always falls back to local time and returns
				// false.
				if(cfg.MyConfig.IsUnityEditor())
				{
					ClockTime.SetTime(timeUtil, 10);    //10分ごとに時刻取得
					return false;
				}

				//強制指定の場合
				if(enforce)
				{
					throw e;
				}
				//通信環境に接続できないか，直接プラグインなら即座に処理
				if(networkLevel_>=2 || (networkLevel_==1 && !CheckNetwork()))
				{
					throw e;
				}

				//それ以外は時刻取得無しでゲーム開始
				ClockTime.SetTime(timeUtil, 10);    //10分ごとに時刻取得
				return false;
			}

			//アプリケーションタイプの設定
			if(accountType_==-1)
			{
				// -1 marks an unset account type; it becomes 0 in debug builds and 1 otherwise.
				accountType_=bririlin.common.cfg.Config.DEBUG?0:1;
			}

			//セーブ(便宜上ここに設定しておく)
			Save();
			// login_ enables purchase registration in Connected.
			login_=true;
			return true;
		
		}

		//接続先URLの変更
		public override string Proc_changeUrl(string url,string cgi)
		{
            // The incoming url is ignored; the result is host_, then a platform segment chosen by
            // APPLI_TYPE (2 and 3 both give "android"), then a path. Example: APPLI_TYPE 1 in
            // debug gives host_ + "softbank" + "/gm" + PID + "/cgi/" + cgi.
            url = host_.ToString();
            //android対応
            if (bririlin.common.cfg.Config.APPLI_TYPE == 2)
            {
                url += "android"; 
            }

            //googleplay対応
            if (bririlin.common.cfg.Config.APPLI_TYPE == 3)
            {
                url += "android";
            }

            //docomoの場合
            if (bririlin.common.cfg.Config.APPLI_TYPE == 0)
            {   
				url += "docomo";
			}

			//softbankの場合
            if(bririlin.common.cfg.Config.APPLI_TYPE==1)
            {
				url += "softbank";
			}
			if(!bririlin.common.cfg.Config.DEBUG)
			{
                url += "/appli/soccer2/cgi/" + cgi;
            }
			else
			{
                url += "/gm" + bririlin.common.cfg.Config.PID + "/cgi/" + cgi;
            }

            return url;
		}

		/// <summary>
		/// アクセスカウンター用通信
		/// </summary>
		public virtual void ConnectAccessCounter()
		{
			//使っていません
		}

		//インスタンス
		private static AppData apdat_;
		private static MyBilling billing_;
		private static MyLineup lineup_;
		private static MyInstall install_;
		private static MyCoin coin_;
		private static MyNotify notify_;

		//プロビジョン実行スレッド
		JThread provideThread_;

		//プロビジョンを自動実行するかどうか
		bool autoProvision_=true;

		//最後のフォームのID
		int lastFormId_=-1;
	}
}
