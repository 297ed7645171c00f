/*
 * A training ball built on Ball: each frame it integrates its own motion, follows its owning
 * TPlayer, is held inside the goal frame, and records whether a shot reached the goal. ReceiveBall
 * and ReleaseBall switch ownership and flag bit 4. SetPassDataTraining and SetShoot set v_ and a_,
 * which Update_training then integrates, and Update_training then refreshes the screen coordinates
 * that Draw_training turns into sprites. Serialize and Deserialize use one fixed field order.
 * Deserialize keeps only owner indices, so Deserialize2 must run afterwards to turn them into
 * players.
 */
using System;
using System.Linq;
using java.lang;
using java.io;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;

namespace game
{
	/**
	 * トレーニング用
	 */
	public class TBall :Ball
	{
		/// <summary>
		/// Init allocates bTra_, and Deserialize needs that array to exist before it fills it.
		/// </summary>
		public TBall()
		{
			Init();
		}
		
		/** 通常：0 */
		public const int CATCHINFO_NONE = 0;
		/** キャッチ：1 */
		public const int CATCHINFO_CATCH = 1;
		/** 体に当てて逸らしたボール */
		public const int CATCHINFO_SHED = 2;
		/** シュートをキャッチされた：CATCHINFO_CATCH */
		public const int SHOOT_CATCH_NG = 1;
		/** シュートを逸らされた：CATCHINFO_SHED */
		public const int SHOOT_CATCH_OUT = 2;

		/** 非表示：1 */
		public const int FLG_HIDE = 1;
		/** 受け取り可能（レシーブ待機明け）：8 */
		public const int FLG_WAIT_RECEIVE = 8;
		
		/** シュート試行回数：0 */
		public const int BTRA_TRYNUM = 0;
		/** シュートを続けた回数：1 */
		public const int BTRA_CONTI_NOW = 1;
		/** シュートを続けた最大回数：2 */
		public const int BTRA_CONTI_RECORD = 2;
		/** 終了条件 */
		public const int BTRA_END = 3;

		/** バーの高さ */
		public const float BAR_H = 15f;

		/// <summary>
		/// Set by Setting and stored as a short when recorded.
		/// </summary>
		public int tId_				=0;
		/// <summary>
		/// While non-null, Update_training and Draw_training take the ball's position from this
		/// player.
		/// </summary>
		public TPlayer t_owner_		=null;
		/// <summary>
		/// Filled by ReleaseBall with the owner it replaces.
		/// </summary>
		public TPlayer t_lastOwner_	=null;
		/// <summary>
		/// Recomputed on every free-flight frame in the modes that check goal collisions.
		/// </summary>
		public bool isShootGoal_	=false;
		public int shootCatchInfo_	=CATCHINFO_NONE;
		/// <summary>
		/// Three counters indexed by BTRA_TRYNUM, BTRA_CONTI_NOW and BTRA_CONTI_RECORD.
		/// </summary>
		public int[] bTra_			=null;
		public TGroupArea tGroupArea_;

		// 記録用
		private int deserialize_t_owner_ =0;
		/// <summary>
		/// Owner indices read by Deserialize, where -1 means no player, and resolved later by
		/// Deserialize2.
		/// </summary>
		private int deserialize_t_lastOwner_ =0;

		/// <summary>
		/// Shot target chosen by SetShoot, which GetToGoalLineTime also reads.
		/// </summary>
		public Vector3D g1				=new Vector3D();
		public Vector3D shoot_goalPos	=new Vector3D();
		
		/// <summary>
		/// A new bTra_ array is made on each call, so all three counters restart at zero.
		/// </summary>
		public override void Init()
		{
			base.Init();
			tId_				=0;
			t_owner_			=null;
			t_lastOwner_		=null;
			isShootGoal_		=false;
			shootCatchInfo_		=CATCHINFO_NONE;
			bTra_				=new int[3];
		}
		
		public void Setting( int tId )
		{
			Init();
			tId_		=tId;
		}
		
		/** 記録 */
		public void Serialize( OutputStream os )
		{
			// The write order here must match the read order in Deserialize field for field.
			StreamUtil.WriteInt( os, frame_);
			StreamUtil.WriteShort( os, (short)direct_ );
			StreamUtil.WriteVector3D( os, pos_ );
			StreamUtil.WriteVector3D( os, shadowPos_ );
			StreamUtil.WriteVector3D( os, v_ );
			StreamUtil.WriteVector3D( os, a_ );
			StreamUtil.WriteInt( os, screen_pos_[0] );
			StreamUtil.WriteInt( os, screen_pos_[1] );
			StreamUtil.WriteInt( os, screen_shadowPos_[0] );
			StreamUtil.WriteInt( os, screen_shadowPos_[1] );
			StreamUtil.WriteInt( os, camera_pos_[0] );
			StreamUtil.WriteInt( os, camera_pos_[1] );
			StreamUtil.WriteFloat( os, v_len_ );
			StreamUtil.WriteInt( os, flag_ );
			StreamUtil.WriteShort( os, (short)state_ );
			StreamUtil.WriteInt( os, stateCnt_ );
			StreamUtil.WriteShort( os, (short)tId_ );
			// Owners are stored as trainingId_[0], with -1 for none.
			if( t_owner_ == null )
				StreamUtil.WriteShort( os, (short)(-1) );
			else
				StreamUtil.WriteShort( os, (short)t_owner_.trainingId_[0] );
			if( t_lastOwner_ == null )
				StreamUtil.WriteShort( os, (short)(-1) );
			else
				StreamUtil.WriteShort( os, (short)t_lastOwner_.trainingId_[0] );
			StreamUtil.WriteBoolean( os, isShootGoal_ );
			StreamUtil.WriteShort( os, (short)shootCatchInfo_ );
			// Writes one short per bTra_ entry, which is three after Init, and Deserialize reads
			// the same count back.
			for( int i=0;i<bTra_.Length;i++ )
				StreamUtil.WriteShort( os, (short)bTra_[i] );
		}

		/** 再生 */
		public void Deserialize( InputStream _is )
		{
			frame_					=StreamUtil.ReadInt( _is );
			direct_					=StreamUtil.ReadShort( _is );
			pos_					=StreamUtil.ReadVector3D( _is );
			shadowPos_				=StreamUtil.ReadVector3D( _is );
			v_						=StreamUtil.ReadVector3D( _is );
			a_						=StreamUtil.ReadVector3D( _is );
			screen_pos_[0]			=StreamUtil.ReadInt( _is );
			screen_pos_[1]			=StreamUtil.ReadInt( _is );
			screen_shadowPos_[0]	=StreamUtil.ReadInt( _is );
			screen_shadowPos_[1]	=StreamUtil.ReadInt( _is );
			camera_pos_[0]			=StreamUtil.ReadInt( _is );
			camera_pos_[1]			=StreamUtil.ReadInt( _is );
			v_len_					=StreamUtil.ReadFloat( _is );
			flag_					=StreamUtil.ReadInt( _is );
			state_					=StreamUtil.ReadShort( _is );
			stateCnt_				=StreamUtil.ReadInt( _is );
			tId_					=StreamUtil.ReadShort( _is );
			// These values are kept as raw indices because players may not exist yet when the
			// stream is read.
			deserialize_t_owner_	=StreamUtil.ReadShort( _is );
			deserialize_t_lastOwner_=StreamUtil.ReadShort( _is );
			isShootGoal_			=StreamUtil.ReadBoolean( _is );
			shootCatchInfo_			=StreamUtil.ReadShort( _is );
			for( int i=0;i<bTra_.Length;i++ )
				bTra_[i]			=StreamUtil.ReadShort( _is );
		}

		/** 再生：オブジェクト初期化 */
		public void Deserialize2()
		{
			// Looks the index up in UserData.tPlayers_, so that list must be in the order given by
			// trainingId_[0] at save time.
			if( deserialize_t_owner_ != -1 )
				t_owner_			=UserData.GetInstance().tPlayers_[ deserialize_t_owner_ ];
			else
				t_owner_			=null;
			if( deserialize_t_lastOwner_ != -1 )
				t_lastOwner_		=UserData.GetInstance().tPlayers_[ deserialize_t_lastOwner_ ];
			else
				t_lastOwner_		=null;
		}

		public void Update_training()
		{
			// Wraps to 0 when the counter would reach Int32.MaxValue, so it never overflows into
			// negatives.
			frame_=(frame_+1)%Int32.MaxValue;
			savePosFrame_=(savePosFrame_+1)%Int32.MaxValue;
			
			bool isSBall	=BitUtil.Check( flag_, 128 );

			// 前の座標を保存
			old_pos.Set( pos_ );

			// プレイヤーの保持
			if( t_owner_ != null )
			{
				// プレイヤーが投げ or シュートモーション中はボールの座標をさらう
				if( BitUtil.Check( t_owner_.flag_, 524288 ) )
				{
					v_.Add( a_ );
					pos_.Add( v_ );
				}
				else
				{
					pos_.Set( t_owner_.pos_ );
				}
			}
			else
			{
				float vxyRate;
				float vzRate;
				// 転がり中
				if( a_.y_==0 || v_.y_==0 || pos_.y_<=0 )
				{
					// だんだん減速
					vxyRate =GameUtil.RateConvert( (float)savePosFrame_, 0, 60, 0.99f, 0.93f, true );
					vzRate	=GameUtil.RateConvert( (float)savePosFrame_, 0, 60, 0.99f, 0.93f, true );
					v_.x_	=v_.x_*vxyRate;
					v_.z_	=v_.z_*vzRate;
				}
				// パス
				else if( !isSBall )
				{
					// Long passes damp toward 0.96 and other passes toward 0.97, both over
					// fallTime_ frames. Balls with bit 128 get no damping unless they are rolling.
					if( a_.y_==PASS_GRAVITY_LONG )
					{
						vxyRate	=GameUtil.RateConvert( (float)savePosFrame_, 0, (float)(fallTime_*100/100), 0.995f, 0.96f, true );
						vzRate	=GameUtil.RateConvert( (float)savePosFrame_, 0, (float)(fallTime_*100/100), 0.995f, 0.96f, true );
					}
					else
					{
						vxyRate	=GameUtil.RateConvert( (float)savePosFrame_, 0, (float)(fallTime_*100/100), 0.995f, 0.97f, true );
						vzRate	=GameUtil.RateConvert( (float)savePosFrame_, 0, (float)(fallTime_*100/100), 0.995f, 0.97f, true );
					}
					v_.x_	=v_.x_*vxyRate;
					v_.y_	=v_.y_*0.995f;
					v_.z_	=v_.z_*vzRate;
				}

				// Integration follows damping in every unowned case. v_len_ counts only horizontal
				// speed.
				v_.Add( a_ );
				pos_.Add( v_ );
				v_len_=( float )JMath.Sqrt( v_.x_*v_.x_ + v_.z_*v_.z_ );
				//
				// ゴールとの当たり判定
				if( tGroupArea_.tArea_.tMode_==3 || tGroupArea_.tArea_.tMode_==6 )
				{	// トレーニングモード 3:シュートトレーニング、6:通常トレーニング
					bool isTrue=false;
					int[] ball_rect=udat_.GetCollisionData( 0, 2 );
					Vector3D[] goal=tGroupArea_.goal_gpos;
					// With pId_ 2 the 80x24 goal box is anchored at goal[3], otherwise at goal[0].
					// The pre-move position is used, and the ball must also have been under the
					// bar.
					if( tGroupArea_.tArea_.pId_==2 )
					{
						if( GameUtil.ChRectHitRect( (old_pos.x_+ball_rect[0]), (old_pos.z_+ball_rect[1]), ball_rect[2], ball_rect[3]
													,goal[3].x_, goal[3].z_, 80, 24, true ) )
						{
							if( old_pos.y_<BAR_H )
								isTrue=true;
						}
					}
					else
					{
						if( GameUtil.ChRectHitRect( (old_pos.x_+ball_rect[0]), (old_pos.z_+ball_rect[1]), ball_rect[2], ball_rect[3]
													,goal[0].x_, goal[0].z_, 80, 24, true ) )
						{
							if( old_pos.y_<BAR_H )
								isTrue=true;
						}
					}
					if( isTrue )
					{
						// If the ball was between the posts, its new x is clamped into goal[0].x_
						// to goal[1].x_, so it cannot pass out through a side.
						if( old_pos.x_>=goal[0].x_ && old_pos.x_<=goal[1].x_ )
						{
							// ゴールの左右
							if( pos_.x_<goal[0].x_ || pos_.x_>goal[1].x_ )
							{
								if( pos_.x_<goal[0].x_ )
									pos_.x_=goal[0].x_;
								if( pos_.x_>goal[1].x_ )
									pos_.x_=goal[1].x_;
							}
						}
					}
					
					// Stops the ball crossing goal[3].z_: moving in +z when pId_ is 2, in -z
					// otherwise.
					if( isTrue && tGroupArea_.tArea_.pId_==2 )
					{
						if( old_pos.z_<=goal[3].z_ && pos_.z_>goal[3].z_ )
							pos_.z_=goal[3].z_;
					}
					else if( isTrue && old_pos.z_>=goal[3].z_ && pos_.z_<goal[3].z_ )
						pos_.z_=goal[3].z_;
					if( isTrue && pos_.y_>BAR_H )
						pos_.y_=BAR_H;
					// Mode 6 adds a 40x10 block near traPos_[3]. A ball under the bar is pushed 5
					// units to the side chosen by the group id, and v_.z_ is halved and reversed
					// (4 becomes -2).
					if( tGroupArea_.tArea_.tMode_==6 &&
						GameUtil.ChRectHitRect( (pos_.x_+ball_rect[0]), (pos_.z_+ball_rect[1]), ball_rect[2], ball_rect[3],
						tGroupArea_.traPos_[3].x_-20, tGroupArea_.traPos_[3].z_+5, 40, 10, true  ) )
					{
						if( pos_.y_<BAR_H )
						{
							float gz=tGroupArea_.traPos_[3].z_;
							if( tGroupArea_.id_==0 )
								pos_.z_=gz-5;
							else
								pos_.z_=gz+5;
							v_.z_/=2;
							v_.z_*=-1;
						}
					}
				}

				//
				// ゴールとの判定用当たり判定
				isShootGoal_=false;
				if( tGroupArea_.tArea_.tMode_==3 || tGroupArea_.tArea_.tMode_==6 )
				{	// トレーニングモード 3:シュートトレーニング、6:通常トレーニング
					int[] ball_rect=udat_.GetCollisionData( 0, 2 );
					Vector3D[] goal=tGroupArea_.goal_gpos;
					if( tGroupArea_.tArea_.pId_==2 )
					{
						// Goal detection uses the new x and z but the old height.
						if(
						GameUtil.ChRectHitRect(	(pos_.x_+ball_rect[0]), (pos_.z_+ball_rect[1]), ball_rect[2], ball_rect[3]
												,goal[3].x_, goal[3].z_, 80, 24, true  )
						)
						{
							if( old_pos.y_<BAR_H )
								isShootGoal_=true;
						}
					}
					else
					{
						if(
						GameUtil.ChRectHitRect(	(pos_.x_+ball_rect[0]), (pos_.z_+ball_rect[1]), ball_rect[2], ball_rect[3]
												,goal[0].x_, goal[0].z_, 80, 24, true  )
						)
						{
							if( old_pos.y_<BAR_H )
								isShootGoal_=true;
						}
					}
				}
			}

			// レシーブ待機時間
			if( receive_wait>=0 )
			{
				// Countdown from SetReceiveWait, which sets bit 8 once it is at or below zero.
				// From 1 it sets the bit at 0, sets it again at -1, then stops.
				receive_wait--;
				if( receive_wait<=0 )
					flag_=BitUtil.On( flag_, 8 );
			}

			// 画面下に当たったら反射する
			if( pos_.y_<0 )
			{
				// Bounce: height is mirrored and vertical speed is reversed and halved. Falling at
				// -1 gives 0.5 and the ball keeps bouncing. Falling at -0.5 gives 0.25, which is
				// under 0.3, so SetStop is called.
				boundNum_++;
				pos_.y_*=-1;
				v_.y_=-v_.y_/2;
				v_.x_=v_.x_*0.9f;
				v_.z_=v_.z_*0.9f;
				if( v_.y_<0.3f )
					SetStop( );
				else
					SetSavePos( pos_, v_, a_ );
				
				targetPId=-1;
			}

			//
			Camera.ConvertGlobalToAddress( pos_, address_ );
			//
			Camera.ConvertGlobalToScreen( pos_, screen_pos_ );
			//
			shadowPos_.x_=pos_.x_;
			// The shadow takes the ball's x and z but keeps its own y.
			shadowPos_.z_=pos_.z_;
			Camera.ConvertGlobalToScreen( shadowPos_, screen_shadowPos_ );
		}

		/// <summary>
		/// Static buffers shared by every TBall and overwritten on each Draw_training call.
		/// </summary>
		static int[] camera_pos_shadow						=new int[2];
		static int[] camera_pos_shadow_staticRender			=new int[2];
		static int[] camera_pos_dribble						=new int[2];
		/// <summary>
		/// Draws nothing while bit 1 (FLG_HIDE) is set.
		/// </summary>
		public void Draw_training( Graphics g )
		{
			// フラグOFF
			if( BitUtil.Check( flag_, 1 ) )
			{
				return;
			}
			
			//
			Camera.ConvertGlobalToCamera( pos_				, camera_pos_ );
			Camera.ConvertGlobalToCamera( shadowPos_		, camera_pos_shadow );
			Camera.ConvertGlobalToCamera_staticRender(		  shadowPos_		, camera_pos_shadow_staticRender );
			int drawOrder=-100+camera_pos_shadow_staticRender[1];
			//
			bool bShadow=true;
			// Switches between frames 0 and 1 every 6 frames; the plain dribble branch replaces
			// it.
			int animid=( frame_%12 )/6;
			//
			if( t_owner_ != null )
			{
				//
				if( BitUtil.Check( t_owner_.flag_, 524288 ) )
				{
					// ボールを投げているか
					drawOrder+=3;
				}
				else if( t_owner_.seb_==18 )
				{
					// セービング時
					pos_.Set( t_owner_.pos_ );
					direct_ =t_owner_.direct_;
					drawOrder+=3;
				}
				else
				{
					//
					pos_.Set( t_owner_.pos_ );
					direct_=t_owner_.direct_;

					// データテーブルからドリブル時に位置ズラす値のレートを計算する
					float rate=50;
					// The owner's horizontal speed over 0..10 maps to a rate of 0..100, which
					// blends the dribble offset table for the current direction.
					float sp=( float )JMath.Sqrt( t_owner_.v_.x_*t_owner_.v_.x_ + t_owner_.v_.z_*t_owner_.v_.z_ );
					rate=GameUtil.RateConvert( sp, 0, 10, 0, 100, true );
					// ドリブル用ズレ値データテーブルからレートに合わせたドリブル時座標ズレ値を計算する
					int _x1=( int )GameUtil.RateConvert( rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[ direct_ ][0][0], Ball.DRIBBLE_DIRECT_DIS[ direct_ ][1][0], true );
					int _x2=( int )GameUtil.RateConvert( rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[ direct_ ][2][0], Ball.DRIBBLE_DIRECT_DIS[ direct_ ][3][0], true );
					int _y1=( int )GameUtil.RateConvert( rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[ direct_ ][0][1], Ball.DRIBBLE_DIRECT_DIS[ direct_ ][1][1], true );
					int _y2=( int )GameUtil.RateConvert( rate, 0, 100, Ball.DRIBBLE_DIRECT_DIS[ direct_ ][2][1], Ball.DRIBBLE_DIRECT_DIS[ direct_ ][3][1], true );
					int aniCnt=frame_%16;
					// aniCnt runs 0..15, so |aniCnt-8| goes 8→0→7. The offset is _x1 at aniCnt 0
					// and _x2 at aniCnt 8, then it swings back.
					int _x=GameUtil.RateConvert( JMath.Abs( aniCnt-8 ), 8,0, _x1, _x2, true );
					int _y=GameUtil.RateConvert( JMath.Abs( aniCnt-8 ), 8,0, _y1, _y2, true );
					// ドリブルの往復させる４辺はそのままだと実際の移動平方根距離よりも広い距離を動くので
					// 行きと帰りを３／４
					int ox=( _x*3 )/4;
					int oy=( _y*3 )/4;
					camera_pos_dribble[0]=ox;
					camera_pos_dribble[1]=oy;
					camera_pos_[0]+=ox;
					camera_pos_[1]+=oy;
					camera_pos_shadow[0]+=ox;
					camera_pos_shadow[1]+=oy;
					camera_pos_shadow_staticRender[0]+=ox;
					camera_pos_shadow_staticRender[1]+=oy;
					
					// ドリブル時の頭越しボールコマ速度はボールの速度とレートを合わせる
					if( rotate_==0 || aniCnt==0 )
						rotate_=( int )GameUtil.RateConvert( rate, 0, 100, 8, 2, true );
					// Steps through images 0..3, holding each for rotate_ frames.
					animid=( frame_ % ( rotate_*4 ) )/ rotate_;
					//
					drawOrder=-100+camera_pos_shadow_staticRender[1]+1;
				}
			}

			// セービング時の描画位置調整
			int cx=0;
			int cy=0;
			if( t_owner_ != null )
			{
				if( t_owner_!=null && t_owner_.seb_==18 )
				{
					if( t_owner_.team_id_==0 )
						drawOrder+=-1;
					else
						drawOrder++;
					
					// Directions other than the ones listed keep dir 0.
					int dir=0;
					if( t_owner_.team_id_==0 )
					{
						if( t_owner_.direct_==Const.PLAYER_DIRECT_D )
							dir=0;
						else if( t_owner_.direct_ == Const.PLAYER_DIRECT_L )
							dir=1;
						else if( t_owner_.direct_ == Const.PLAYER_DIRECT_R )
							dir=2;
					}
					else
					{
						if( t_owner_.direct_==Const.PLAYER_DIRECT_D )
							dir=0;
						else if( t_owner_.direct_ == Const.PLAYER_DIRECT_U )
							dir=1;
						else if( t_owner_.direct_ == Const.PLAYER_DIRECT_R )
							dir=2;
					}
					// The SAVING_OFF offset is indexed by team and by the mapped direction.
					cx=SAVING_OFF[ t_owner_.team_id_ ][ dir ][ 0 ];
					cy=SAVING_OFF[ t_owner_.team_id_ ][ dir ][ 1 ];
				}
				else
				{
					if( t_owner_.direct_==Const.PLAYER_DIRECT_D
					||	t_owner_.direct_==Const.PLAYER_DIRECT_L
					)
						drawOrder-=1;
					else
						drawOrder++;
				}
			}
			
			//
			if( t_owner_==null )
				apdat_.InsertGameObject( 10, 0, drawOrder, 2, 0, 4, camera_pos_shadow[0], camera_pos_shadow[1]+1, bShadow, 0 );
			apdat_.InsertGameObject( 12, 0, drawOrder, 2, 0, animid, camera_pos_[0]+cx, camera_pos_[1]+cy, false, 0 );
		}
		
		/** ボール取得 */
		public void ReceiveBall( TPlayer player )
		{
			// Only horizontal acceleration is cleared; a_.y_ stays as it was.
			a_.x_=0;
			a_.z_=0;
			
			player.flag_			=BitUtil.On( player.flag_, 4 );
			player.ballHaveTime_	=0;
			player.ballDribbleTime_	=0;
			
			flag_					=BitUtil.On( flag_, 4 );
			t_owner_				=player;
			pos_.Set( t_owner_.pos_ );
			
			SetOffReceiveWait( );
			boundNum_=0;
			// Clears bits 32, 64 and 128, including the 96 that SetShoot sets.
			flag_=BitUtil.Off( flag_, 224 );
			targetPId=-1;
		}

		/** ボールを離す */
		public void ReleaseBall( TPlayer player )
		{
			// ボールを持っていなければ何もしない
			if( !BitUtil.Check( flag_, 4 ) )
			{
				// Without bit 4 the player's flags are left as they are.
				return;
			}
			
			player.flag_			=BitUtil.Off( player.flag_, 4 );
			player.ballHaveTime_	=0;

			flag_			=BitUtil.Off( flag_, 4 );
			t_lastOwner_	=t_owner_;
			t_owner_		=null;
			// Starts the receive_wait countdown that Update_training uses to set bit 8.
			SetReceiveWait();
			boundNum_=0;
		}

		/** パス */
		public void SetPassDataTraining( TPlayer player, int pass_mode, bool jamp )
		{
			v_.Set( 0, 0, 0 );
			a_.Set( 0, 0, 0 );

			TPlayer other		=null;
			// Partner is the other entry of tPlayerList_, at index 1 minus trainingId_[4].
			other	=(TPlayer)(player.tGroupArea_.tPlayerList_.ElementAt( 1-player.trainingId_[4] ));

			// for player
			temp_pos.x_	=other.pos_.x_;
			temp_pos.z_	=other.pos_.z_;
			
			// player
			float dis	=( float )JMath.Sqrt( ( temp_pos.x_-pos_.x_ )*( temp_pos.x_-pos_.x_ )+( temp_pos.z_-pos_.z_ )*( temp_pos.z_-pos_.z_ ) );
			float pass_speed	=PlayerData.GetPassSpeed( player );

			// pass_speed spread along the unit direction: speed 6 with dx 30 and dz 40 (dis 50)
			// gives v_=(3.6, 0, 4.8).
			v_.x_ = ( pass_speed * ( temp_pos.x_- pos_.x_ ) ) / dis;
			v_.y_ = 0;
			v_.z_ = ( pass_speed * ( temp_pos.z_- pos_.z_ ) ) / dis;

			SetSavePos( pos_, v_, a_ );
			SetReceiveWait();
		}

		/** シュート */
		public void SetShoot( Player player, Vector3D goal_center, bool isFk )
		{
			//ドリブルでの軌道ズレが残るので再度リセットする
			v_.Set( 0, 0, 0 );
			a_.Set( 0, 0, 0 );

			int _dir =GameUtil.Random( 100 );
			// Target x is random within ±40 of the goal centre: 0 gives centre-40 and 99 gives
			// centre+40.
			g1.x_=GameUtil.RateConvert( (float)_dir, 0, 99, goal_center.x_-40, goal_center.x_+40, true );
			g1.z_=goal_center.z_;

			// There is a 30% chance of a normal shot even when isFk is true.
			if( GameUtil.Random(100) < 30 ){
				isFk	= false;
			}
			if( !isFk )
			{
				//----------------------
				// 通常シュート
				//----------------------
				// シュートフォーム
				int powL=PlayerData.GetPlayerBodyPoseEva( player,10 );
				
				//---------------------------
				// 軌道計算
				//---------------------------
				// プレイヤーシュートパワー(前後方向)
				float runSp		=PlayerData.GetShootSpeed( player, powL );
				float dis		=( float )JMath.Sqrt( (g1.x_-pos_.x_)*(g1.x_-pos_.x_) + (g1.z_-pos_.z_)*(g1.z_-pos_.z_) );

				v_.x_ =( runSp * (g1.x_-pos_.x_) ) / dis;
				v_.z_ =( runSp * (g1.z_-pos_.z_) ) / dis;

				int dir			=powL;
				float high		=PlayerData.GetShootV0y( player, dir, player.GetPlayerData().param_shoot,false,false );
				
				//-----------
				// 代入
				//-----------
				v_.y_			=high;
				// A normal shot always uses gravity -0.1 and takes its upward speed from
				// GetShootV0y.
				a_.y_			=-0.1f;
			}
			else
			{
				//---------------
				// フリーキック
				//---------------
				int powL	=0;
				powL	=GameUtil.Random( 101 );

				float runSp		=PlayerData.GetShootSpeed( player, powL );
				runSp		=PlayerData.AuraUpdate( player, runSp, 0 );
								
				// The distance is inflated by 30%, so horizontal speed is runSp/1.3: a runSp of 13
				// moves 10 per frame.
				float dis		=( float )JMath.Sqrt( ( g1.x_-pos_.x_ )*( g1.x_-pos_.x_ ) + ( g1.z_-pos_.z_)*( g1.z_-pos_.z_ ) )*130/100;
				
				// 目標高さ
				float origin_y	=GameUtil.RateConvert( dis, 500,1000, 25, 50, true );
				origin_y		+=GameUtil.RateConvert( (float)GameUtil.Random(100), 0, 99, -origin_y/10, origin_y/10, true );

				// 目標飛距離
				runSp			+=GameUtil.RateConvert( (float)GameUtil.Random(100), 0, 99, -runSp/10, runSp/10, true );
				v_.x_ =( runSp * (g1.x_-pos_.x_) ) / dis;
				v_.z_ =( runSp * (g1.z_-pos_.z_) ) / dis;

				// Flight frames are dis/runSp, truncated, times 0.8: dis 650 and runSp 13 give 50,
				// which becomes 40.
				int dir			=( int )( dis/runSp )*80/100; // 8割は低いので２割分早くしておく
				
				//-----------
				// 代入
				//-----------
				v_.y_			=GameUtil.SetVStop( origin_y, dir );
				a_.y_			=GameUtil.SetAStop( origin_y, dir );
				a_.y_			*=1.2f;
			}
			
			//
			shoot_goalPos.Set( g1 );
			// Sets bits 32 and 64. ChBallDirectHere tests 64, and ReceiveBall clears both.
			flag_=BitUtil.On( flag_, 96 );
			SetSavePos( pos_, v_, a_ );
		}
		
		/** ボールが指定プレイヤーの方向へ向かっているか */
		public bool ChBallDirectHere( TPlayer tPlayer )
		{
			// True only while bit 64 is set and the ball is behind the player on z and moving
			// toward them: +z when pId_ is 2, -z otherwise.
			if( BitUtil.Check( flag_, 64 ) )
			{
				if( tPlayer.tGroupArea_.tArea_.pId_==2 )
				{
					if( pos_.z_<tPlayer.pos_.z_ && v_.z_>0 )
						return true;
				}
				else
				{
					if( pos_.z_>tPlayer.pos_.z_ && v_.z_<0 )
						return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Frames until z reaches g1.z_, or -1 with no z motion. From z 40 at speed 3 toward 100 it
		/// gives 20, and the result is negative when the ball moves away.
		/// </summary>
		public override int GetToGoalLineTime( Player player )
		{
			if( v_.z_==0.0f ) 
				return -1;
			
			return (int)((g1.z_-pos_.z_)/v_.z_);
		}
	}
}
