/*
 * Runs short-lived touch animations, each tied to one surface. TouchEffectManager keeps a list of
 * active effects and a separate buffer of every effect ever made, and AddEffect reuses any
 * buffered effect that is not active before creating a new one. Each frame the manager draws every
 * active effect, then calls Frame on each, removing any that report their 400 ms lifetime is over.
 * The removal methods drop effects by surface, effect id, component id or component key, for
 * example when a surface's resources are rebuilt.
 */
using java.lang;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
namespace surface
{

	//タッチエフェクトクラス
	public class TouchEffect
	{
		/// <summary>
		/// 構築します
		/// </summary>
		public TouchEffect()
		{
		}

		//初期化
		public void Init(SurfaceBase surface,int id,float x,float y,TouchComponent component){
			// arg is null here, so this overload suits kinds whose Draw does not read arg_; button
			// and human effects cast arg_.
			Init(surface,id,x,y,component,null);
		}
		//初期化
		public void Init(SurfaceBase surface,int id,float x,float y,TouchComponent component,object arg)
		{
			this.surface_=surface;
			this.id_=id;
			this.x_=x;
			this.y_=y;
			// time_ drives the lifetime and fade, while lastFrameTime_ drives the motion step;
			// both start at the same instant.
			time_=lastFrameTime_=JSystem.CurrentTimeMillis();
			arg_=arg;
			// key_ stays 0 when no component is given, so removal by component key 0 or its id can
			// match such effects.
			key_=0;
			if(component!=null)
			{
				key_=component.GetKey();
			}
			//移動方向
			vx_=vy_=0;
			//加速度
			ax_=ay_=0;
		}

		//フレーム
		public bool Frame()
		{
			//表示終了までのフレーム数
			int fend=8;

            //表示終了ならtrueを返す
            int time=(int)((JSystem.CurrentTimeMillis()-time_)/50);
			if(time>=fend)
			{
				return true;
			}

			//現在の速度を控えておく
			double ovx=vx_;
			double ovy=vy_;
            
			//実時間差分に見合うだけ移動する
			double dtime=(JSystem.CurrentTimeMillis()-lastFrameTime_)/(double)(1000);
			x_+=(float)((vx_*dtime));
			y_+=(float)((vy_*dtime));

			//速度を加速度によって変化させる
			vx_+=(float)((ax_*dtime));
			vy_+=(float)((ay_*dtime));
            
			//ベクトル方向が逆転したら0にする
			if((ovx>=0&&vx_<0)||(vx_>=0&&ovx<0))
			{
				vx_=0;
			}

			if((ovy>=0&&vy_<0)||(vy_>=0&&ovy<0))
			{
				vy_=0;
			}
			lastFrameTime_=JSystem.CurrentTimeMillis();
            
			return false;
		}

		//表示
		public void Draw(Graphics g)
		{


            // Turns the surface's percent scale into a factor; 150 becomes 1.5.
            float disp_w = surface_.GetScaleRatio() / (float)(100);
			int time=(int)((JSystem.CurrentTimeMillis()-time_)/50);

           

            //ボタン
            if (id_==ID_BUTTON)
			{
                //表示
				object[] objects=(object[])arg_;
				Image img=(Image)objects[0];

				//表示元矩形
				float[] r1=(float[])(objects[1]);

				//アルファ値
				int alpha=160-18*time;
				if(alpha<=0){return;}
                //表示サイズを更に広げる
                float fw = 2.5f * time * disp_w ;
                float fh = 2.5f * time * disp_w;

              
                //表示先矩形
				float tdx,tdy;
				tdx=surface_.GetX()+(x_*disp_w)-(fw/2);
				tdy=surface_.GetY()+(y_*disp_w)-(fh/2);
				//表示元矩形
				float sdx=r1[0]*disp_w;    //ボタンの幅を小さく表示する場合ここを修正
				float sdy=r1[1]*disp_w;

				//描画を行う
				g.SetRenderMode(1,alpha,255-alpha);

                g.DrawScaledImage(img,tdx,tdy,sdx+ fw, sdy+fh,(int)((float)(r1[2]+0.5f)),(int)((float)(r1[3]+0.5f)),(int)((float)(r1[4]+0.5f)),(int)((float)(r1[5]+0.5f)));

                //戻す
                g.SetRenderMode(0,255,0);
                
            }
			else if(id_==ID_BUILDTAB)
			{
			}
			else if(id_==ID_HUMAN)
			{
				//表示
				AppData app=AppData.GetInstance();
				game.UserData usdat=game.UserData.GetInstance();
				// For human effects arg_ is a Player; null draws nothing.
				game.Player human=(game.Player)arg_;
				if(human==null){return;}

                camera_pos[0] = human.effect_pos[0];
				camera_pos[1] = human.effect_pos[1];
			

				//アルファ値
				int alpha=128-15*time;
				if(alpha<=0){return;}

				//人物矩形
				int human_y=-10;

				// The matrix and filter state are saved here and restored in finally, even if
				// drawing throws.
				Matrix obmatrix=g.GetMatrix(null);
				bool plbuf=g.IsLinearFilter();
				try
				{
					//拡大率
					float zoom=2+time*0.3f;

					//人物を拡大表示
					float scale=app.frmGame_.scale_/(float)(100);
					Matrix matrix=new Matrix();

					//表示スケーリング
					matrix.PostScale(disp_w,disp_w,0,0);
					//原点と表示座標を整合させる
					matrix.PostTranslate(surface_.GetX(),surface_.GetY());
					//表示矩形の拡大
					matrix.PostScale(zoom,zoom,surface_.GetX()+(int)((float)(camera_pos[0]*disp_w)),surface_.GetY()+(int)((float)((camera_pos[1]+human_y)*disp_w)));

					//背景マップスケール
					matrix.PostScale(scale,scale,surface_.GetX(),surface_.GetY());

					//背景スケーリングの補正
					matrix.PostTranslate(0,(float)(23*(1f-scale)*disp_w));

					g.SetMatrix(matrix);

					//描画を行う
					g.SetRenderMode(1,alpha,255-alpha);
					g.LinearFilter(true);
					usdat.SetDispPlayerData(human.seb_,usdat.selectUniform_,human.GetPlayerData().GetFaceImg(),human.stateCnt_,human.direct_);
                    
					usdat.DrawDispPlayer(g,camera_pos[0],camera_pos[1]);
					//戻す
					g.SetRenderMode(0,255,0);
				}
				finally
				{
					//線形補間をもとに戻す
					g.LinearFilter(plbuf);
					//マトリクスを復帰
					g.SetMatrix(obmatrix);
				}
			}
			else if(id_==ID_MAPCHIP)
			{
			}
		}

		//関連するサーフェイス
		public SurfaceBase surface_;

		//座標
		public float x_;
		public float y_;

		//ベクトル
		public float vx_;
		public float vy_;

		//加速度
		public float ax_;
		public float ay_;

		//開始時間
		public long time_;

		//エフェクトのキー
		public long key_;

		//エフェクト種類
		public int id_;

		//引数
		public object arg_;

		//最後のフレーム時刻
		internal long lastFrameTime_;

        //人物表示用変数
        private int[] camera_pos = new int[2];

		//エフェクトID
		//ボタン
		public const int ID_BUTTON = 0;
		//ビルドタブ
		public const int ID_BUILDTAB = 1;
		//人物
		public const int ID_HUMAN = 2;
		//マップチップ
		public const int ID_MAPCHIP = 3;
		//最下部バー
		public const int ID_BTMBAR = 4;

	}

	//エフェクトマネージャ
	public class TouchEffectManager
	{
		/// <summary>
		/// 構築します
		/// </summary>
		private TouchEffectManager()
		{
		}

		//インスタンスを取得
		public static TouchEffectManager GetInstance()
		{
			//まだ作られてないなら作る
			if(instance_!=null){return instance_;}

			// Created on first request and kept for the life of the program.
			return instance_=new TouchEffectManager();
		}

		//エフェクトを追加
		public void Add(TouchEffect effect)
		{
			effects.Add(effect);
		}

		//フレーム
		public void Frame()
		{
			// Walks backwards so that removing entry i does not shift entries still to be visited.
			for(int i=effects.Size()-1;i>=0;i--)
			{
				//フレームを処理して表示終了になるならそのエフェクトを削除
				bool frame=effects.ElementAt(i).Frame();
				if(frame)
				{
					effects.RemoveElementAt(i);
				}
			}
		}

		//描画
		public void Draw(Graphics g)
		{
			for(int i=0;i<effects.Size();i++)
			{
				TouchEffect effect=effects.ElementAt(i);
				try
				{
					effect.Draw(g);
				}
				catch(System.Exception e)
				{
					// An exception in one effect is logged only when PRINT is set, and the
					// remaining effects are still drawn.
					if(bririlin.common.cfg.Config.PRINT){Log.Info(e);}
				}
			}
		}

		//クリア
		public void Clear()
		{
			for(int i=effects.Size()-1;i>=0;i--)
			{
				RemoveEffect(i);
			}
			// effectsBuffer_ is left intact, so cleared effects can be reused by AddEffect.
			effects.RemoveAllElementsKeep();
		}

		//エフェクトを削除
		public void RemoveEffect(TouchEffect effect)
		{
			effects.RemoveElement(effect);
		}
		//エフェクトを削除
		public void RemoveEffect(int index){
			effects.RemoveElementAt(index);
		}

		//サーフェイスのリソースが破棄された際の処理
		public void RemoveSurface(SurfaceBase surface)
		{
			for(int i=effects.Size()-1;i>=0;i--)
			{
				if(effects.ElementAt(i).surface_==surface)
				{
					RemoveEffect(i);
				}
			}
		}

		//id指定で消す
		public void RemoveId(int id){
			for(int i=effects.Size()-1;i>=0;i--)
			{
				if(effects.ElementAt(i).id_==id)
				{
					RemoveEffect(i);
				}
			}
		}

		//コンポーネントID指定で消す
		public void RemoveComponentId(SurfaceBase surface,int componentId){
			for(int i=effects.Size()-1;i>=0;i--)
			{
				TouchEffect effect=effects.ElementAt(i);
				// Compares the component id that TouchComponent.GetId derives from the stored key.
				if(effect.surface_==surface && TouchComponent.GetId(effect.key_)==componentId)
				{
					RemoveEffect(i);
				}
			}
		}

		//コンポーネントキー指定で消す
		public void RemoveComponentKey(SurfaceBase surface,long componentKey){
			for(int i=effects.Size()-1;i>=0;i--)
			{
				TouchEffect effect=effects.ElementAt(i);
				if(effect.surface_==surface && effect.key_==componentKey)
				{
					RemoveEffect(i);
				}
			}
		}

		//エフェクトを作成
		public TouchEffect AddEffect(SurfaceBase surface,int id,float x,float y,TouchComponent component)
		{
			return AddEffect(surface,id,x,y,component,null);
		}
		//エフェクトを作成
		public TouchEffect AddEffect(SurfaceBase surface,int id,float x,float y,TouchComponent component,object arg)
		{
			//バッファから未使用のエフェクトを探す
			TouchEffect effect=null;
			// A buffered effect counts as free when it is not in the active list; the buffer only
			// grows, so search cost rises with buffer size times active count.
			for(int i=0;i<effectsBuffer_.Size();i++)
			{
				TouchEffect e=effectsBuffer_.ElementAt(i);
				//以下のリストに含まれていない場合は現在未使用のエフェクトである
				if(effects.Contains(e))
				{
					continue;
				}
				effect=e;
				break;
			}
			
			//存在しない場合は作成する
			if(effect==null){effectsBuffer_.Add(effect=new TouchEffect());}
			
			//新規に追加
			effect.Init(surface,id,x,y,component,arg);
			Add(effect);
			return effect;
		}

		//インスタンス
		internal static TouchEffectManager instance_;

		//エフェクト群
		public FastVector<TouchEffect> effects=new FastVector<TouchEffect>();
		//エフェクトのバッファ
		private FastVector<TouchEffect> effectsBuffer_=new FastVector<TouchEffect>();
	}
}
