/*
 * Keeps one shared layout manager for the game view, the game pad and the ad banner, and registers
 * it with the Canvas so those three surfaces are drawn and placed together. Setup must run first:
 * it creates the instance once, fixes the orientation in wide_, loads view and pad data from
 * storage, and fills surfaceList_. AdjustSurfaceLayout then derives scale factors from the app,
 * picks a pad mode (0 full pad, 1 plain pad, 2 fullscreen view), and sizes and places all three
 * surfaces. Draw and DrawComponents add touch effects and touch-range drawing on top of the base
 * drawing.
 */
using java.lang;
using bririlin.unity.io;
using bririlin.unity.surface;
using bririlin.unity.system;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;
namespace surface
{

	//SurfaceManager
	public class SurfaceManager:SurfaceManagerBase
	{
		/// <summary>
		/// 構築します
		/// </summary>
		private SurfaceManager()
		{
		}

		/// <summary>
		/// 設定を行います
		/// </summary>
		public static void Setup()
		{
			// Only the first call does any work, so the three surfaces are added to surfaceList_
			// exactly once.
			if(instance_!=null){return;}
			instance_=new SurfaceManager();
			IApplication currentApp=IApplication.GetCurrentApp();
			// wide_ fixes the orientation seen at startup; for a side app the test is reversed.
			// Example: an 800x480 app that is not side gives wide_ true.
			if(!currentApp.IsSide())
			{
				instance_.wide_=currentApp.GetWidth()>currentApp.GetHeight();
			}
			else
			{
				instance_.wide_=currentApp.GetWidth()<currentApp.GetHeight();
			}

			Canvas canvas=Canvas.GetInstance();
			canvas.SetSurfaceManager(instance_);

			//ゲームビュー,ゲームパッドの生成
			JarInflater inf=null;
			// Any exception while reading or loading is swallowed, and the finally block still
			// closes the inflater, so the GetInstance calls below run even if loading failed.
			try
			{
				inf=new JarInflater(Storage.Read(3,false,"system.dat"));
				GameView.Load(inf);
				GamePad.Load(inf);
			}
			catch(System.Exception e){}
			finally
			{
				if(inf!=null){inf.Close();}
				inf=null;
			}
			// The static fields are assigned here, so view_, gpad_ and gban_ are only valid after
			// Setup.
			instance_.surfaceList_.Add(view_=GameView.GetInstance());
			instance_.surfaceList_.Add(gpad_=GamePad.GetInstance());
			instance_.surfaceList_.Add(gban_=system.surface.GameBanner.GetInstance());
		}

		/// <summary>
		/// サーフェイスのレイアウトを調整します
		/// </summary>
		public override void AdjustSurfaceLayout()
		{
			AppData app=AppData.GetInstance();
			Canvas canvas=Canvas.GetInstance();
			TouchEffectManager teff=TouchEffectManager.GetInstance();
			form.FormManager fm=form.FormManager.GetInstance();
			//フォームの数=0なら処理を行わない
			if(fm.GetFormsNum()==0){return;}
			//フォームを取得
			bririlin.unity.form.FormBase currentForm=fm.GetForm(0);

			// True while the pad height is still 0, which holds before the first layout and also
			// after a layout that chose mode 2.
			bool first=gpad_.GetHeight()==0;


            //AdMobのViewの更新
			UpdateAdMobView();

			//ステータスバーの高さを設定
			if(!canvas.IsGetStatusBarHeight())
			{
				canvas.GetStatusBarHeight();
			}

			//ステータスバーの位置を設定
			if(!canvas.IsGetStatusBarPosition())
			{
				canvas.GetStatusBarPosition();
			}
        
			//アプリケーションの幅，高さの取得
			IApplication app2=IApplication.GetCurrentApp();

			//アプリケーションの幅，高さを取得(システム解像度フル)
			int app_width=app2.GetWidth();
			int app_height=app2.GetHeight();
        
			//キャンバスの幅，高さを取得
			int cw=canvas.GetWidth2();
			int ch=canvas.GetHeight2();

			//縦横とフォーマットが一致しない場合は入れ替える．
			int tmp;
			// Swaps both size pairs when the current dimensions disagree with the orientation
			// fixed in Setup. Example: wide_ false, not side, app 800x480 gives 800>480, so layout
			// continues with 480x800.
			if((!wide_&&((app2.IsSide()?app_width<app_height:app_width>app_height)))||
				(wide_&&((app2.IsSide()?app_width>app_height:app_width<app_height))))
			{
				tmp=app_width;app_width=app_height;app_height=tmp;
				tmp=cw;cw=ch;ch=tmp;
			}

			//広告のビューサイズを表示部分から抜く
			if(bririlin.common.cfg.Config.AD_SIZE == 4 || app_height > app_width){
				if(GameDefines.ADMOB_ENABLE){
					app_height-=GameDefines.GetAdHeight();
					ch-=GameDefines.GetAdHeight();
				}
			}

			//実機に応じたスケールを作成
			//スケール比率　機種判定
            float ratio=app2.GetScaleRatio(true);

			// The pad scale works out to ratio*0.75. Example: ratio 200 gives rat_size 480, and
			// 480*100/320 = 150.
			float rat_size=(float)((ratio*240f/100f));
			float scnw=320;			//320x480を基準に

			view_.SetScaleRatio(app2.GetScaleRatio(false));
			gpad_.SetScaleRatio((float)(rat_size*100/scnw));

			//画面サイズ決定前のサーフェイスの幅，高さを取得
			int vw=view_.GetWidth();
			int vh=view_.GetHeight();
			int gw=gpad_.GetWidth();
			int gh=gpad_.GetHeight();

			//それぞれの表示サイズを決定
			float vratio=view_.GetScaleRatio();
			float gratio=gpad_.GetScaleRatio();

			// The +0.01 keeps a float result that lands just below a whole number from truncating
			// one pixel short. Example: vratio 150 gives 360.
			int view_size=(int)((float)((240*vratio/100f+0.01f)));
			view_.SetSize(view_size,view_size);
			// This pad size is temporary; it is replaced by the full canvas size further down.
			gpad_.SetSize(view_.GetWidth(),ch);

			//ゲームパッド高さ
			int px1=(int)((float)((GamePad.SIZE_FULL*gratio/100f+0.01f)));
			int px2=(int)((float)((GamePad.SIZE_PLAIN*gratio/100f+0.01f)));
			int px3=(int)((float)((GamePad.SIZE_PLAIN_MIN*gratio/100f+0.01f)));    //最小サイズ
			// emp is the height left under the square view. Less than the minimum plain height
			// forces mode 2, less than the full pad height forces mode 1, and otherwise the saved
			// setting ints[36] is used, falling back to 1 when there is no save.
			int emp=app_height-view_.GetHeight();
			int mode=gpad_.GetMode();
			if(emp<px3)
			{
				mode=2;    //全画面
			}
			else if(emp<px1)
			{
				mode=1;    //プレーン
			}
			else
			{
				if(app.sysSave_==null||app.sysSave_.ints==null)
				{
					mode=1;
				}
				else
				{
					mode=app.sysSave_.ints[36];
				}
			}

			//モードが前回と変わったかどうか
			if(mode!=gpad_.GetMode())
			{
				gpad_.SetMode(mode);
			}

			//ゲームパッドの高さを決定
			int gh2=0;
			switch(mode)
			{
				case 0:
					gh2=px1; break;
				case 1: 
					// In plain mode the status bar height also comes out of the free space; the
					// pad is capped at px2 and otherwise shrinks to what is left.
					emp-=canvas.GetStatusBarHeight();
					gh2=emp>=px2?px2:emp; break;
				case 2:
					gh2=0;  break;
			}
			gpad_.SetHeight(gh2);

			//フルスクリーンにするかどうか
			bool isfullscreen=false;
			if(mode==2)
			{
				isfullscreen=true;
			}

			// Fullscreen is switched only when the state really changes; on the first layout a 100
			// ms pause follows the switch, before the canvas size is read again below.
			if(isfullscreen!=canvas.IsFullscreen())
			{
				canvas.Fullscreen(isfullscreen);
				if(first)
				{
					try
					{
						JThread.Sleep(100);
					}
					catch(System.Exception e){}
				}
			}

			// The canvas size is read again because a fullscreen switch can change it, so the ad
			// height is subtracted a second time below.
			cw=canvas.GetWidth2();
			ch=canvas.GetHeight2();

			//広告のビューサイズを表示部分から抜く
			if(bririlin.common.cfg.Config.AD_SIZE == 4 || app_height > app_width){
				if(GameDefines.ADMOB_ENABLE){
					ch=ch-GameDefines.GetAdHeight();
				}
			}

			//全画面ならゲーム画面を拡大
			if(mode==2)
			{

				view_.SetSize(cw,ch);
				view_.SetLocation(0,0);

			}
			else
			{
            
				// In layout mode, the viewport height rview[1], scaled by vratio, caps the view
				// height.
				int layoutHeight=0;
				if(layoutMode_)
				{
					int[] rview=app2.GetViewport();
					layoutHeight=(int)((float)((rview[1]*vratio/100f+0.01f)));
				}

				//表示部分の位置を調整	指定のゲーム画面が大きすぎるか
				view_.SetHeight(ch-gh2);
				if(layoutHeight>0 && view_.GetHeight()>layoutHeight)
				{
					view_.SetHeight(layoutHeight);
				}
 				// Centers the view horizontally and sets its bottom directly on the pad strip of
 				// height gh2. Example: cw 480 and view width 360 give x 60.
 				view_.SetLocation((int)((float)((cw-view_.GetWidth())/2)),ch-(view_.GetHeight()+gh2));
			}

			//ゲームパッド位置調整
			gpad_.SetSize(cw,ch);
			gpad_.SetLocation((int)((float)((cw-gpad_.GetWidth())/2)),0);

			//表示区分がスクリーンの上端に収まらない場合
			if(view_.GetY()<0)
			{
				view_.SetLocation(view_.GetX(),0);
			}

			//ゲームパッドのリソースがクリアされたかどうか
			if(gw!=gpad_.GetWidth()||gh!=gpad_.GetHeight())
			{
				teff.RemoveSurface(gpad_);
				AppData.GetInstance().frmGame_.SetAllDraw();
			}
			//ゲーム画面リソースがクリアされたかどうか
			if(vw!=view_.GetWidth()||vh!=view_.GetHeight())
			{
				teff.RemoveSurface(view_);
				AppData.GetInstance().frmGame_.SetAllDraw();
			}
			// The banner sits just under the ad-reduced height ch and spans the full app width.
			gban_.SetLocation(0,ch);
			gban_.SetSize(app_width,GameDefines.GetAdHeight());

		}

		/// <summary>
		/// 描画を行います
		/// </summary>
		/// <param name="g"></param>
		public override void Draw(Graphics g)
		{
			Canvas canvas=Canvas.GetInstance();

			TouchEffectManager teff=TouchEffectManager.GetInstance();


			//派生元の関数を呼び出し
			base.Draw(g);

			// Effects are drawn before Frame runs, so each effect is drawn once more in the frame
			// that ends it.
			teff.Draw(g);

			//タッチエフェクトのフレームを処理
			teff.Frame();

		}

		//コンポーネント描画
		public override void DrawComponents(Graphics g)
		{
			// Components are drawn only while the touch range is visible and the pad or the view
			// is being touched; otherwise nothing is drawn.
			if(gpad_.visibleTouchRange_)
			{
				if(gpad_.IsTouch()||view_.IsTouch())
				{
					base.DrawComponents(g);
				}
			}
		}

		/// <summary>
		/// AdMobのViewの更新
		/// </summary>
		public void UpdateAdMobView()
		{
			Canvas canvas=Canvas.GetInstance();
			system.BririlinService ks=system.BririlinService.GetInstance();
			system.billing.MyBilling bill=system.billing.MyBilling.GetInstance();
			
			//AdMobを利用しない場合
			if(!GameDefines.ADMOBGOOLE_ENABLE)
			{
				// With the ad feature off, ADMOB_ENABLE and SIZE_PLAIN are left unchanged.
				return;
			}
			//課金実施ならば非表示に
			if(ks.IsInit())
			{
				// Once the service is initialized, ads show only outside the editor, only while
				// item 0 is not provisioned, and only when no capture is running; the debug flag
				// below can still turn them off.
				GameDefines.ADMOB_ENABLE = 
					!bririlin.common.cfg.Config.UNITY_EDITOR && !bill.GetItem(0).CheckProvision()
						&& !IApplication.GetCurrentApp().GetFormManager().IsCapturing();
			}
			//デバッグ用に常に非表示にする
			if(cfg.MyConfig.DEBUG_ADMOB_NOTUSE){
				GameDefines.ADMOB_ENABLE = false;
			}
			Debug.LogWarning("准备显示广告");
			//表示を更新する
			canvas.UpdateAdMobView();
			//AdMobを利用する場合は下側の隙間を詰める
			GamePad.SIZE_PLAIN = 65;
		}

		/// <summary>
		/// レイアウトモードを設定する.
		/// レイアウトモード時にはリソースの破棄が発生しないように制御してください
		/// </summary>
		/// <param name="enable"></param>
		public void SetLayoutMode(bool enable)
		{
			// AdjustSurfaceLayout reads this to cap the view at the viewport height.
			layoutMode_ = enable;
		}
		/// <summary>
		/// レイアウトモードか
		/// </summary>
		/// <returns></returns>
		public bool IsLayoutMode()
		{
			return layoutMode_;
		}

		/// <summary>
		/// インスタンス
		/// </summary>
		internal static SurfaceManager instance_;
		/// <summary>
		/// ゲームビュー
		/// </summary>
		public static GameView view_;
		/// <summary>
		/// ゲームパッド
		/// </summary>
		public static GamePad gpad_;
		/// <summary>
		/// The ad banner surface, placed below the play area by AdjustSurfaceLayout.
		/// </summary>
		public static system.surface.GameBanner gban_;
		/// <summary>
		/// 縦横を決定するフラグ
		/// </summary>
		internal bool wide_;

		/// <summary>
		/// レイアウト専用サーフェイスのフラグ
		/// </summary>
		internal bool layoutMode_;
	}
}
