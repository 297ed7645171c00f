/*
 * Runs one training area as a small state machine. SetTrainingArea sizes the area from a court
 * block chosen by rootId_ and pId_ and builds its groups. ChangeState moves the area and every
 * group to a new state, and Update advances players, balls and groups each frame. In the gather
 * and change states, Update waits until every player's collision box lies inside its group's
 * rectangle and then switches to the main state. Setting must come before SetTrainingArea because
 * its Init empties the group array, and the groups must exist before Deserialize reads into them.
 */
using System;
using java.lang;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.util;
using java.io;

namespace game{
public class TArea{

	// ゲームの状態
	public const int STATE_STANDBY	= 0;
	public const int STATE_GATHER		= 1;
	public const int STATE_MAIN		= 2;
	/// <summary>
	/// Update has no branch for this state, so players, balls and groups are not advanced while
	/// stopped; ChangeState still passes 3 to every group.
	/// </summary>
	public const int STATE_TRAINING_STOP = 3;
	public const int STATE_TRAINING_CHANGE = 4;

	// トレーニングモード（UserData.TAREA_MODE_*）
	public const int TMODE_CONTROL = 0;
	/// <summary>
	/// tMode_ also takes values that have no constant here, such as 4 and 5, which SetTrainingArea
	/// and SetPlayerGatherPos treat specially.
	/// </summary>
	public const int TMODE_PASS = 1;
	public const int TMODE_SHOOT = 8;
	public const int TMODE_SAVING = 9;

	// ゴールが奥（z+）にあるエリア
	public const int ID_DEF = 2;

	// アプリペットクラス
	public main.AppData apdat_;
	public UserData udat_;
	// 状態
	public int state_;
	/// <summary>
	/// Frame count since the last ChangeState; Update increments it and ChangeState resets it to 0.
	/// </summary>
	public int stateCnt_;

	// 各グループ
	public TGroupArea[] tGroupAreas_;
	/// <summary>
	/// rootId_ and pId_ come from Setting; they pick the court block in SetTrainingArea and the
	/// route players take in ChangeState.
	/// </summary>
	public int rootId_;
	public int pId_;
	public int tMode_;
	/// <summary>
	/// Centre and size of the area on the x/z plane, set by SetTrainingArea; mode 5 leaves them as
	/// they were.
	/// </summary>
	public Vector3D centerPos_;
	public float coatW_;
	public float coatH_;

	/// <summary>
	/// Init runs here so every field is non-null before Setting is called.
	/// </summary>
	public TArea(){
		// 各クラスのインスタンス
		apdat_ = main.AppData.GetInstance();
		udat_ = UserData.GetInstance();

		// 初期化
		Init();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(){
		// 状態
		state_ = STATE_STANDBY;
		stateCnt_ = 0;

		// 各グループ
		tGroupAreas_ = new TGroupArea[0];
		rootId_ = 0;
		pId_ = 0;
		tMode_ = 0;
		centerPos_ = new Vector3D();
		coatW_ = 0;
		coatH_ = 0;
	}

	/// <summary>
	/// 設定
	/// </summary>
	public void Setting(int rootId,int pId){
		// 初期化
		Init();

		// 親設定
		rootId_ = rootId;
		pId_ = pId;

		// 状態
		state_ = STATE_STANDBY;
	}

	/// <summary>
	/// Shared by every call of GetStartTrainingGatherPos and overwritten each time, so a caller
	/// must read the result before the next call.
	/// </summary>
	static Vector3D st_gatherPos = new Vector3D();
	/// <summary>
	/// スタート時集合場所取得
	/// </summary>
	public Vector3D GetStartTrainingGatherPos(TGroupArea tGroupArea,TPlayer tPlayer){
		//-------------------------------
		// インスタンスのセット
		//-------------------------------
		st_gatherPos.x_ = GameUtil.RateConvert(GameUtil.Random(100),0,99,-tGroupArea.coatW_/5,tGroupArea.coatW_/5,true) + tGroupArea.centerPos_.x_;
		st_gatherPos.y_ = 0f;
		st_gatherPos.z_ = GameUtil.RateConvert(GameUtil.Random(100),0,99,-tGroupArea.coatH_/5,tGroupArea.coatH_/5,true) + tGroupArea.centerPos_.z_;

		// 一時的に集めておく場所
		return st_gatherPos;
	}

	/// <summary>
	/// シリアライズ
	/// </summary>
	public void Serialize(OutputStream os)
	{
		// データの取得
		StreamUtil.WriteShort(os,(short)state_);
		// Layout is state as short, counter as int, group count as short, then each group's own
		// data; Deserialize reads in the same order.
		StreamUtil.WriteInt(os,stateCnt_);

		// グループ数
		StreamUtil.WriteShort(os,(short)tGroupAreas_.Length);

		for(int n=0;n<tGroupAreas_.Length;n++){
			tGroupAreas_[n].Serialize( os );
		}
	}

	/// <summary>
	/// デシリアライズ
	/// </summary>
	public void Deserialize(InputStream var_is)
	{
		state_ = StreamUtil.ReadShort( var_is );
		stateCnt_ = StreamUtil.ReadInt( var_is );

		// The count is read to move past it in the stream; the loop below uses the length of the
		// existing array, so tGroupAreas_ must already hold the same number of groups.
		int playerListCnt = StreamUtil.ReadShort( var_is );

		for(int n=0;n<tGroupAreas_.Length;n++){
			tGroupAreas_[n].Deserialize( var_is, this );
		}
	}

	/// <summary>
	/// デシリアライズ
	/// </summary>
	public void Deserialize2(){
		// Runs DeserializeFinal on each group; call it after Deserialize has read all groups.
		for(int n=0;n<tGroupAreas_.Length;n++){
			tGroupAreas_[n].DeserializeFinal();
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void Update(){
		// The modulo wraps the counter to 0 when it reaches int.MaxValue instead of overflowing to
		// a negative value.
		stateCnt_ = (stateCnt_ + 1) % int.MaxValue;
		if(state_ == STATE_GATHER){
			//--------------------------------
			// コマンド処理
			//--------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
					TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
					tPlayer.Update_trainings();
				}
			}

			// Stays true only if every player's box hits its group's rectangle, and the first miss
			// breaks both loops; with no groups or no players the area counts as gathered and
			// moves to STATE_MAIN at once.
			bool isgathered = true;
			for(int n=0;n<tGroupAreas_.Length;n++){
				for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
					TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
					// Collision box from UserData: [0] and [1] offset the player position, [2] and
					// [3] give its size; the area rectangle starts at centre x minus half the
					// width and centre z plus half the height.
					int[] cDat = udat_.GetCollisionData(0,0);
					if(GameUtil.ChRectHitRect(tPlayer.pos_.x_+cDat[0],tPlayer.pos_.z_+cDat[1],cDat[2],cDat[3],tGroupAreas_[n].centerPos_.x_-tGroupAreas_[n].coatW_/2,tGroupAreas_[n].centerPos_.z_+tGroupAreas_[n].coatH_/2,tGroupAreas_[n].coatW_,tGroupAreas_[n].coatH_,true)){
					}else{
						isgathered = false;
						break;
					}
				}
				if(isgathered==false){
					break;
				}
			}
			if(isgathered){
				ChangeState(STATE_MAIN);
			}
		}else if(state_ == STATE_MAIN){
			//--------------------------------
			// コマンド処理
			//--------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
					TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
					tPlayer.Update_trainings();
				}
				for(int n2=0;n2<tGroupAreas_[n].tBallList_.Size();n2++){
					TBall tBall = (TBall)tGroupAreas_[n].tBallList_.ElementAt(n2);
					tBall.Update_training();
				}
			}

			//--------------------------------
			// グループ更新
			//--------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				// Groups are updated after all their players and balls have moved this frame.
				tGroupAreas_[n].Update();
			}
		}else if(state_ == STATE_TRAINING_CHANGE){
			//--------------------------------
			// コマンド処理
			//--------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
					TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
					tPlayer.Update_trainings();
				}
				for(int n2=0;n2<tGroupAreas_[n].tBallList_.Size();n2++){
					TBall tBall = (TBall)tGroupAreas_[n].tBallList_.ElementAt(n2);
					tBall.Update_training();
				}
			}

			// Same containment test as the gather state, run here while balls also keep moving.
			bool isgathered = true;
			for(int n=0;n<tGroupAreas_.Length;n++){
				for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
					TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
					int[] cDat = udat_.GetCollisionData(0,0);
					if(GameUtil.ChRectHitRect(tPlayer.pos_.x_+cDat[0],tPlayer.pos_.z_+cDat[1],cDat[2],cDat[3],tGroupAreas_[n].centerPos_.x_-tGroupAreas_[n].coatW_/2,tGroupAreas_[n].centerPos_.z_+tGroupAreas_[n].coatH_/2,tGroupAreas_[n].coatW_,tGroupAreas_[n].coatH_,true)){
					}else{
						isgathered = false;
						break;
					}
				}
				if(isgathered==false){
					break;
				}
			}
			if(isgathered){
				ChangeState(STATE_MAIN);
			}
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	public void Draw(Graphics g){
		// Within each group, players are drawn first, then balls, then the group's objects.
		for(int n=0;n<tGroupAreas_.Length;n++){
			for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
				TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
				tPlayer.Draw_training(g);
			}
			for(int n2=0;n2<tGroupAreas_[n].tBallList_.Size();n2++){
				TBall tBall = (TBall)tGroupAreas_[n].tBallList_.ElementAt(n2);
				tBall.Draw_training(g);
			}

			tGroupAreas_[n].Draw_obj(g);
		}
	}

	/// <summary>
	/// Sets the state, resets the frame counter and passes a numeric state to each group: 0 for
	/// gather, 1 for main, 3 for stop and 4 for change; standby changes nothing else.
	/// </summary>
	public void ChangeState(int next_state){
		state_ = next_state;
		stateCnt_=0;
		if(state_ == STATE_STANDBY){
		}else if(state_ == STATE_GATHER){
			//----------------------------------
			// グループ
			//----------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n].ChangeState(0);
			}

			//----------------------------------
			// プレイヤー
			//----------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
					TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
					// Alternates 0 and 1 over group and player index, choosing the start point
					// MOVE_POINT[1+side] and the first waypoint MOVE_POINT[3+side].
					int wkSideCnt = (n+n2)%2;

					tPlayer.pos_.Set(MapMain.MOVE_POINT[1+wkSideCnt]);
					tPlayer.flag_ = BitUtil.Off(tPlayer.flag_,1);
					tPlayer.isTireRunning_ = false;

					//----------------------------------------------
					// 登場インターバル
					//----------------------------------------------
					{
						// Queued commands run in order: the wait, the first waypoint, then either
						// MOVE_POINT[7] and AddCommandTenantIn when pId_ is 0, or MOVE_POINT[5] or
						// [6] by rootId_ followed by a random point near the group centre.
						tPlayer.AddCommandWait(udat_.trainig_appearWait);
						tPlayer.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[3+wkSideCnt].x_,(int)MapMain.MOVE_POINT[3+wkSideCnt].z_);
						if(pId_==0){
							tPlayer.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[7].x_,(int)MapMain.MOVE_POINT[7].z_);
							tPlayer.AddCommandTenantIn();
						}else{
							if(rootId_==0){
								tPlayer.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[5].x_,(int)MapMain.MOVE_POINT[5].z_);
							}else{
								tPlayer.AddCommandTrainigMoveGoalPosSet((int)MapMain.MOVE_POINT[6].x_,(int)MapMain.MOVE_POINT[6].z_);
							}
							Vector3D wkVect = GetStartTrainingGatherPos(tGroupAreas_[n],tPlayer);
							tPlayer.AddCommandTrainigMoveGoalPosSet((int)wkVect.x_,(int)wkVect.z_);
						}
					}

					// The shared wait grows by 7 after each side-1 player, so players appear in
					// pairs; from a wait w, players of sides 0, 1, 0 wait w, w and w+7, and the
					// value is not reset here.
					if(wkSideCnt==1){
						udat_.trainig_appearWait+=7;
					}
				}
			}
		}else if(state_ == STATE_MAIN){
			//----------------------------------
			// グループ
			//----------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n].ChangeState(1);
			}
		}else if(state_ == STATE_TRAINING_STOP){
			//----------------------------------
			// グループ
			//----------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n].ChangeState(3);
			}
		}else if(state_ == STATE_TRAINING_CHANGE){
			//----------------------------------
			// グループ
			//----------------------------------
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n].ChangeState(4);
			}
		}
	}

	/// <summary>
	/// Calm状態の時のプレイヤー目的地をセットします
	/// </summary>
	public void SetPlayerGatherPos(){
		int wk_gcnt = 0;
		for(int n=0;n<tGroupAreas_.Length;n++){
			for(int n2=0;n2<tGroupAreas_[n].tPlayerList_.Size();n2++){
				TPlayer tPlayer = (TPlayer)tGroupAreas_[n].tPlayerList_.ElementAt(n2);
				{
					int rndX = GameUtil.Random(100);
					int rndZ = GameUtil.Random(100);
					// tMode_ is compared with the value 4 of STATE_TRAINING_CHANGE; in that mode
					// each player's goal is its current position.
					if(tMode_==TArea.STATE_TRAINING_CHANGE){
						tPlayer.goalPos_.x_ = tPlayer.pos_.x_;
						tPlayer.goalPos_.z_ = tPlayer.pos_.z_;
					}else{
						// Otherwise x is random within 10% of coatW_ and z within 5% of coatH_
						// around the group centre; for coatW_ 1000 the x range is centre plus or
						// minus 100.
						tPlayer.goalPos_.x_ = GameUtil.RateConvert(rndX,0,99,tGroupAreas_[n].centerPos_.x_-tGroupAreas_[n].coatW_*10/100,tGroupAreas_[n].centerPos_.x_+tGroupAreas_[n].coatW_*10/100,true);
						tPlayer.goalPos_.z_ = GameUtil.RateConvert(rndZ,0,99,tGroupAreas_[n].centerPos_.z_+tGroupAreas_[n].coatH_*5/100,tGroupAreas_[n].centerPos_.z_-tGroupAreas_[n].coatH_*5/100,true);
					}
					// Each player waits the current shared wait, which then grows by 4; starting
					// from 10, three players wait 10, 14 and 18.
					wk_gcnt = udat_.trainig_appearWait;
					udat_.trainig_appearWait+=4;

					tPlayer.AddCommandWait(wk_gcnt);
					tPlayer.AddCommandTrainigMoveGoalPos();
				}
			}
		}
	}

	/// <summary>
	/// トレーニングエリアの設定
	/// </summary>
	public void SetTrainingArea(int tMode){
		tMode_ = tMode;

		// Two court blocks per rootId_, plus one when pId_ is 3; rootId_ 1 with pId_ 3 gives block
		// 3.
		int wk_blId = rootId_*2;
		if(pId_==3){
			wk_blId++;
		}

		// 2x3操作グループだけ違う場所設定です
		if(tMode_==TArea.STATE_TRAINING_CHANGE){
			// 速度変換グループなどは縦全面に
			centerPos_.x_ = (MapMain.TRAIN_COAT_BLOCK[wk_blId][0].x_ + MapMain.TRAIN_COAT_BLOCK[wk_blId][1].x_)/2;
			centerPos_.y_ = 0;
			centerPos_.z_ = (MapMain.TRAIN_COAT_BLOCK[wk_blId][0].z_ + MapMain.TRAIN_COAT_BLOCK[wk_blId+1][1].z_)/2;
			// In mode 4 the z extent runs from this block's first corner to the next block's
			// second corner, and width and height each get 100 more.
			coatW_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[wk_blId][0].x_ - MapMain.TRAIN_COAT_BLOCK[wk_blId][1].x_)+100;
			coatH_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[wk_blId][0].z_ - MapMain.TRAIN_COAT_BLOCK[wk_blId+1][1].z_)+100;
		}else if(tMode_!=5){
			// Other modes except 5 use only this block's two corners; mode 5 keeps the previous
			// centre and size.
			centerPos_.x_ = (MapMain.TRAIN_COAT_BLOCK[wk_blId][0].x_ + MapMain.TRAIN_COAT_BLOCK[wk_blId][1].x_)/2;
			centerPos_.y_ = 0;
			centerPos_.z_ = (MapMain.TRAIN_COAT_BLOCK[wk_blId][0].z_ + MapMain.TRAIN_COAT_BLOCK[wk_blId][1].z_)/2;
			coatW_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[wk_blId][0].x_ - MapMain.TRAIN_COAT_BLOCK[wk_blId][1].x_);
			coatH_ = JMath.Abs(MapMain.TRAIN_COAT_BLOCK[wk_blId][0].z_ - MapMain.TRAIN_COAT_BLOCK[wk_blId][1].z_);
		}

		// トレーニングの操作グループ等の数を設定します
		if(tMode_==0||tMode_==1||tMode_==2||tMode_==3||
		   tMode_==6||tMode_==7||tMode_==8||tMode_==9){
			// Group count comes from UserData.GROUPAREA_NUM by mode; each group receives this area
			// and sets its court and position data after the centre and size above are fixed.
			int tgCnt = UserData.GROUPAREA_NUM[tMode_];
			tGroupAreas_ = new TGroupArea[tgCnt];
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n] = new TGroupArea(n,this);
				tGroupAreas_[n].SetCoatData();
				tGroupAreas_[n].SetPosData();
			}
 		}else if(tMode_==TArea.STATE_TRAINING_CHANGE){
			// Mode 4 builds its groups the same way as the listed modes.
			int tgCnt = UserData.GROUPAREA_NUM[tMode_];
			tGroupAreas_ = new TGroupArea[tgCnt];
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n] = new TGroupArea(n,this);
				tGroupAreas_[n].SetCoatData();
				tGroupAreas_[n].SetPosData();
			}
		}else if(tMode_==5){
			// Mode 5 only constructs the groups, without SetCoatData or SetPosData; modes not
			// listed keep the existing groups.
			int tgCnt = UserData.GROUPAREA_NUM[tMode_];
			tGroupAreas_ = new TGroupArea[tgCnt];
			for(int n=0;n<tGroupAreas_.Length;n++){
				tGroupAreas_[n] = new TGroupArea(n,this);
			}
		}
	}
}
}
