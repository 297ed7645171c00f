/*
 * Manages one sub-area of a training area: its players and balls, its court rectangle, its marker
 * and goal positions, and a small state machine. SetCoatData splits the parent TArea's court to
 * get this area's centre and size. SetPosData then builds corner, marker and goal points from
 * those, so it must run after SetCoatData. ChangeState queues per-mode scripted commands on each
 * player; Update moves gather to main and counts trainingWait_ down; Draw_obj queues marker
 * sprites only while in main. Saving and loading store players and balls as ids, which
 * DeserializeFinal turns back into objects through UserData's tables in a second pass.
 */
namespace game {
	using System;
	using java.io;
	using java.util;
	using bririlin.unity.m3d4.util3d;
	using bririlin.unity.ui;
	using bririlin.unity.util;

	/// <summary>
	/// グループエリアクラス
	/// </summary>
	public class TGroupArea {
		//-------------------------------
		//
		// 定数
		//
		//-------------------------------

		public const int STATE_STANDBY = 0;
		/// <summary>
		/// In gather, Update waits until every player's script is empty in the SAKAMOTO and 70_30
		/// modes and moves to main at once in all other modes. Main is the only state in which
		/// Draw_obj draws and trainingWait_ counts down.
		/// </summary>
		public const int STATE_GATHER = 1;
		public const int STATE_MAIN = 2;

		/// <summary>
		/// Update has no case for these two states, so an area in STOP or CHANGE stays there until
		/// ChangeState is called again.
		/// </summary>
		public const int STATE_TRAINING_STOP = 3;
		public const int STATE_TRAINING_CHANGE = 4;
		/// <summary>
		/// Default state, equal to standby.
		/// </summary>
		public const int STATE_DEF = STATE_STANDBY;

		//-------------------------------
		//
		// インスタンス変数
		//
		//-------------------------------

		public main.AppData apdat_;
		/// <summary>
		/// Both singletons are fetched in the constructor before Init runs, and Init does not reset
		/// them.
		/// </summary>
		public UserData udat_;

		/// <summary>
		/// Parent area whose tMode_ picks the behaviour of almost every method here and whose pId_
		/// mirrors the shoot layout; its court size is split by SetCoatData.
		/// </summary>
		public TArea tArea_;
		/// <summary>
		/// TPlayer elements. List order matters: the index i picks each player's gather spot, their
		/// facing, their starting wait, which ball they get and, in shoot modes, who is keeper.
		/// </summary>
		public Vector tPlayerList_;
		/// <summary>
		/// TBall elements, saved by tId_ and restored from UserData.tBalls_.
		/// </summary>
		public Vector tBallList_;
		public int state_;
		/// <summary>
		/// Reset to 0 by ChangeState and raised by one on each Update.
		/// </summary>
		public int stateCnt_;
		/// <summary>
		/// Holds TPlayer entries that are saved and restored by their trainingId_[0], like
		/// tPlayerList_, but DeserializeFinal does not set their tGroupArea_.
		/// </summary>
		public Vector older_vec;
		/// <summary>
		/// Next ball to hand out in the shoot random modes; GetBall advances it round robin.
		/// </summary>
		public int ballIndex_;
		public int ladderLine_;
		/// <summary>
		/// Counted down by one per Update while in main, stopping at 0.
		/// </summary>
		public int trainingWait_;

		public int id_;
		/// <summary>
		/// centerPos_, coatW_ and coatH_ are this area's share of the parent court and are written
		/// by SetCoatData.
		/// </summary>
		public Vector3D centerPos_;
		public float coatW_;
		public float coatH_;

		/// <summary>
		/// Marker points for the current mode. Null after Init, and left null by SetPosData in the
		/// SAKAMOTO, 70_30 and RUNNIN_SHOOT modes. Draw_obj reads it in the other modes, so
		/// SetPosData must run before drawing starts.
		/// </summary>
		public Vector3D[] traPos_;

		/// <summary>
		/// Court corners in the order (-x,+z), (+x,+z), (+x,-z), (-x,-z), filled by every branch of
		/// SetPosData.
		/// </summary>
		public Vector3D[] filed_gpos = new Vector3D[4];
		public int[][] filed_cpos = JTool.MakeArray<int[][]>(new int[] { 4, 2 });
		public int[] cx = new int[4];
		public int[] cy = new int[4];
		/// <summary>
		/// Goal frame corners, filled only in the shoot random modes, in the same winding as
		/// filed_gpos.
		/// </summary>
		public Vector3D[] goal_gpos = new Vector3D[4];
		public int[][] goal_cpos = JTool.MakeArray<int[][]>(new int[] { 4, 2 });

		//-------------------------------
		//
		// コンストラクタ
		//
		//-------------------------------

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TGroupArea(int id, TArea tArea) {
			// Singletons are read first; Init then clears every other field.
			this.apdat_ = main.AppData.GetInstance();
			udat_ = UserData.GetInstance();

			// Init sets tArea_ to null and id_ to 0, so the real id and area must be assigned
			// after it, as they are here.
			Init();
			id_ = id;
			tArea_ = tArea;
			state_ = STATE_STANDBY;
		}

		//-------------------------------
		//
		// パブリックメソッド
		//
		//-------------------------------

		private static int[] camera_pos = new int[] { 0, 0 };
		/// <summary>
		/// Static scratch buffers shared by all instances. Each ConvertGlobalToCamera call in
		/// Draw_obj fills one just before it is read.
		/// </summary>
		private static int[] camera_pos_staticRender = new int[] { 0, 0 };
		
		/// <summary>
		/// 各データの初期化
		/// </summary>
		public void Init() {
			// Resets lists, counters and geometry to empty or zero. The fixed arrays filed_gpos
			// and goal_gpos are not touched.
			tArea_ = null;
			tPlayerList_ = new Vector();
			tBallList_ = new Vector();
			state_ = STATE_STANDBY;
			stateCnt_ = 0;
			older_vec = new Vector();
			ballIndex_ = 0;
			ladderLine_ = 0;
			trainingWait_ = 0;

			id_ = 0;
			centerPos_ = new Vector3D();
			coatW_ = 0.0f;
			coatH_ = 0.0f;

			// Stays null until SetPosData allocates it for a mode that uses markers.
			traPos_ = null;
		}
		/// <summary>
		/// Writes a short player count followed by each player's trainingId_[0], then a short ball
		/// count and each ball's tId_, then state_ (short), stateCnt_ (int), the older_vec count
		/// and ids, ballIndex_ and ladderLine_ (short) and trainingWait_ (int). Deserialize must
		/// read fields in exactly this order. Ids and counts are cast to short.
		/// </summary>
		public void Serialize(OutputStream os) {
			StreamUtil.WriteShort(os, (short) tPlayerList_.Size());
			for(int i = 0; i < tPlayerList_.Size(); i++) {
				TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
				StreamUtil.WriteShort(os, (short) tPlayer.trainingId_[0]);
			}

			StreamUtil.WriteShort(os, (short) tBallList_.Size());
			for(int i = 0; i < tBallList_.Size(); i++) {
				TBall tBall = (TBall) tBallList_.ElementAt(i);
				StreamUtil.WriteShort(os, (short) tBall.tId_);
			}

			StreamUtil.WriteShort(os, (short) state_);
			StreamUtil.WriteInt(os, stateCnt_);

			StreamUtil.WriteShort(os, (short) older_vec.Size());
			for(int i = 0; i < older_vec.Size(); i++) {
				TPlayer tPlayer = (TPlayer) older_vec.ElementAt(i);
				StreamUtil.WriteShort(os, (short) tPlayer.trainingId_[0]);
			}
			StreamUtil.WriteShort(os, (short) ballIndex_);
			StreamUtil.WriteShort(os, (short) ladderLine_);
			StreamUtil.WriteInt(os, trainingWait_);
		}

		/// <summary>
		/// Hold the ids read by Deserialize until DeserializeFinal can look them up in UserData.
		/// </summary>
		private int[] deserialize_olderVecId_;
		private int[] deserialize_tPlayerListId_;
		private int[] deserialize_tBallListId_;
		/// <summary>
		/// Reads the layout written by Serialize but fills only the id buffers, not the lists.
		/// DeserializeFinal has to be called afterwards to rebuild tPlayerList_, tBallList_ and
		/// older_vec.
		/// </summary>
		public void Deserialize(InputStream var_is, TArea tArea) {
			tArea_ = tArea;
			int size;
			size = StreamUtil.ReadShort(var_is);
			deserialize_tPlayerListId_ = new int[size];
			for(int i = 0; i < deserialize_tPlayerListId_.Length; i++) {
				deserialize_tPlayerListId_[i] = StreamUtil.ReadShort(var_is);
			}

			size = StreamUtil.ReadShort(var_is);
			deserialize_tBallListId_ = new int[size];
			for(int i = 0; i < deserialize_tBallListId_.Length; i++) {
				deserialize_tBallListId_[i] = StreamUtil.ReadShort(var_is);
			}

			state_ = StreamUtil.ReadShort(var_is);
			stateCnt_ = StreamUtil.ReadInt(var_is);

			size = StreamUtil.ReadShort(var_is);
			deserialize_olderVecId_ = new int[size];
			for(int i = 0; i < deserialize_olderVecId_.Length; i++) {
				deserialize_olderVecId_[i] = StreamUtil.ReadShort(var_is);
			}

			ballIndex_ = StreamUtil.ReadShort(var_is);
			ladderLine_ = StreamUtil.ReadShort(var_is);
			trainingWait_ = StreamUtil.ReadInt(var_is);
		}
		/// <summary>
		/// Rebuilds the three lists by using the saved ids as indexes into udat.tPlayers_ and
		/// udat.tBalls_, so those tables must already be filled. It fails if Deserialize has not
		/// run, because the id buffers are still null. Players and balls in the main lists get
		/// tGroupArea_ pointed back at this area.
		/// </summary>
		public void DeserializeFinal() {
			UserData udat = UserData.GetInstance();
			older_vec = new Vector();
			tPlayerList_ = new Vector();
			tBallList_ = new Vector();
			for(int i = 0; i < deserialize_olderVecId_.Length; i++) {
				TPlayer tPlayer = (TPlayer) udat.tPlayers_[deserialize_olderVecId_[i]];
				older_vec.AddElement(tPlayer);
			}

			for(int i = 0; i < deserialize_tPlayerListId_.Length; i++) {
				TPlayer tPlayer = (TPlayer) udat.tPlayers_[deserialize_tPlayerListId_[i]];
				tPlayerList_.AddElement(tPlayer);
				tPlayer.tGroupArea_ = this;
			}

			for(int i = 0; i < deserialize_tBallListId_.Length; i++) {
				TBall tBall = (TBall) udat.tBalls_[deserialize_tBallListId_[i]];
				tBallList_.AddElement(tBall);
				tBall.tGroupArea_ = this;
			}
		}

		public void Update() {
			// The modulo wraps the counter to 0 when it reaches int.MaxValue: from MaxValue-1, the
			// next value is MaxValue % MaxValue = 0.
			stateCnt_ = (stateCnt_ + 1) % int.MaxValue;
			if(state_ == STATE_GATHER) {
				//
				// 全員揃ったらスタート
				//
				if(tArea_.tMode_ == UserData.TAREA_MODE_SAKAMOTO || tArea_.tMode_ == UserData.TAREA_MODE_70_30) {
					// An empty script counts as arrived, so an area with no players goes straight
					// to main.
					bool allArrive = true;
					for(int i = 0; i < tPlayerList_.Size(); i++) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						if(tPlayer.script_.Size() > 0) {
							allArrive = false;
							break;
						}
					}
					if(allArrive) {
						ChangeState(STATE_MAIN);
					}
				}
				//
				// それ以外は、即スタート
				//
				else {
					ChangeState(STATE_MAIN);
				}
			} else if(state_ == STATE_MAIN) {
				// Counting stops at zero and never goes negative.
				if(trainingWait_ > 0) {
					trainingWait_ -= 1;
				}
			}
		}
		public void Draw_obj(Graphics g) {
			// Draws nothing before main or when the area has no players.
			if(state_ != STATE_MAIN || tPlayerList_.Size() == 0) {
				return;
			}

			if(tArea_.tMode_ == UserData.TAREA_MODE_DRIBBLE) {
				// Every dribble marker gets a sprite. Its depth value is the static-render y minus
				// 100.
				for(int i = 0; i < traPos_.Length; i += 1) {
					Camera.ConvertGlobalToCamera(traPos_[i], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[i], camera_pos_staticRender);
					int z_rate = -100 + camera_pos_staticRender[1];
					apdat_.InsertGameObject(10, 0, z_rate, 39, 38, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_LADDER) {
				// Only indices 16 and 17 are drawn. These are the two points that SetPosData
				// overwrites after spreading all 18.
				for(int i = 16; i < traPos_.Length; i += 1) {
					Camera.ConvertGlobalToCamera(traPos_[i], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[i], camera_pos_staticRender);
					// The extra -10 gives ladder sprites a depth 10 lower than the dribble and
					// hurdle markers at the same y.
					int z_rate = -100 + camera_pos_staticRender[1] - 10;
					apdat_.InsertGameObject(10, 0, z_rate, 249, 146, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_HURDLE) {
				for(int i = 0; i < traPos_.Length; i += 1) {
					Camera.ConvertGlobalToCamera(traPos_[i], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[i], camera_pos_staticRender);
					int z_rate = -100 + camera_pos_staticRender[1];
					apdat_.InsertGameObject(10, 0, z_rate, 248, 145, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM || tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
				int x22, y22;
				x22 = y22 = 0;
				int z_rate = 0;
				//-------------------------------
				if(tArea_.pId_ == 3) {
					Camera.ConvertGlobalToCamera(traPos_[2], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[2], camera_pos_staticRender);

					for(int i = 0; i < MapMain.GOAL1_PARTS_POS.Length; i++) {
						double x_tmp = camera_pos[0] + MapMain.GOAL1_PARTS_POS[i][0] + x22;
						double y_tmp = camera_pos[1] + MapMain.GOAL1_PARTS_POS[i][1] + y22;
						z_rate = -100 + camera_pos_staticRender[1] + MapMain.GOAL1_PARTS_POS[i][1] + y22 + MapMain.GOAL1_PARTS_GRA[i][2];
						apdat_.InsertGameObject(10, 0, z_rate, MapMain.GOAL1_PARTS_GRA[i][0], MapMain.GOAL1_PARTS_GRA[i][1], 0,
								(int) x_tmp, (int) y_tmp, false, 0);
					}
				} else {
					x22 = 0;
					y22 = 0;
					Camera.ConvertGlobalToCamera(traPos_[2], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[2], camera_pos_staticRender);
					for(int i = 0; i < MapMain.GOAL2_PARTS_POS.Length; i++) {
						double x_tmp = camera_pos[0] + MapMain.GOAL2_PARTS_POS[i][0] + x22;
						double y_tmp = camera_pos[1] + MapMain.GOAL2_PARTS_POS[i][1] + y22;
						z_rate = -100 + camera_pos_staticRender[1] + MapMain.GOAL2_PARTS_POS[i][1] + y22 + MapMain.GOAL2_PARTS_GRA[i][2];
						apdat_.InsertGameObject(10, 0, z_rate, MapMain.GOAL2_PARTS_GRA[i][0], MapMain.GOAL2_PARTS_GRA[i][1], 0,
								(int) x_tmp, (int) y_tmp, false, 0);
					}
				}
				//-------------------------------
				if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
					// The FK mode also draws traPos_[3], which exists only because SetPosData
					// allocates four markers for FK.
					Camera.ConvertGlobalToCamera(traPos_[3], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[3], camera_pos_staticRender);
					float x_tmp = (int) camera_pos[0];
					float y_tmp = (int) camera_pos[1];
					z_rate = -100 + camera_pos_staticRender[1];
					apdat_.InsertGameObject(10, 0, z_rate, 247, 144, 0, (int) x_tmp, (int) y_tmp, false, 0);
				}
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
				for(int i = 0; i < traPos_.Length; i += 1) {
					Camera.ConvertGlobalToCamera(traPos_[i], camera_pos);
					Camera.ConvertGlobalToCamera_staticRender(traPos_[i], camera_pos_staticRender);
					int z_rate = -100 + camera_pos_staticRender[1] - 10;
					// Shuffle sprites are shifted 2 px left and 3 px up from the converted point.
					apdat_.InsertGameObject(10, 0, z_rate, 245, 142, 0, camera_pos[0] - 2, camera_pos[1] - 3, false, 0);
				}
			}
		}

		/// <summary>
		/// stateCnt_ is reset before the per-state work, so Update counts from 0 in the new state.
		/// Each gather branch clears the player's script before queuing, which Update's all-arrived
		/// check in gather relies on.
		/// </summary>
		public void ChangeState(int next_state) {
			state_ = next_state;
			stateCnt_ = 0;
			if(state_ == STATE_GATHER) {
				//
				// トレーニング集合時間
				//
				if(tArea_.tMode_ == UserData.TAREA_MODE_SAKAMOTO) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();

						// The rate runs 0..100 across the court width, so player 0 heads to rate
						// 10 and player 1 to rate 90. ChangeDirect gets 1 for player 0 and 3 for
						// player 1.
						tPlayer.goalPos_.x_ = GameUtil.RateConvert(10 + 80 * i, 0, 100, centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
						tPlayer.goalPos_.z_ = centerPos_.z_;
						tPlayer.AddCommandWait(GameUtil.Random(14));
						tPlayer.AddCommandTrainigMoveGoalPos();
						tPlayer.AddCommandChangeDirect(1 + i * 2);
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_70_30 || tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();

						if(tArea_.tMode_ == UserData.TAREA_MODE_70_30) {
							// In 70_30, player 0 goes to rate 30 and player 1 to rate 70, and both
							// face direction 2.
							tPlayer.goalPos_.x_ = GameUtil.RateConvert(30 + 40 * i, 0, 100, centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
							tPlayer.goalPos_.z_ = centerPos_.z_;
						} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
							// In shuffle, player i goes to rate 25*i: 0, 25, 50, 75, 100. These
							// match the five shuffle markers that SetPosData places at i/4 of the
							// width.
							tPlayer.goalPos_.x_ = GameUtil.RateConvert(0 + 25 * i, 0, 100, centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
							tPlayer.goalPos_.z_ = centerPos_.z_;
						}
						tPlayer.AddCommandWait(GameUtil.Random(14));
						tPlayer.AddCommandTrainigMoveGoalPos();
						tPlayer.AddCommandChangeDirect(2);

						if(tArea_.tMode_ == UserData.TAREA_MODE_70_30) {
							tPlayer.AddCommandFlagOn(524288);
						} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
							tPlayer.AddCommandChangeSeb(14);
							tPlayer.AddCommandStretch();
						}
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_DRIBBLE) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();

						// Dribble, ladder and hurdle each queue a registration command followed by
						// their own order command. Ladder also calls SetLaddData.
						tPlayer.AddCommandDribbleOlderRegist();
						tPlayer.AddCommandDribbleOlder();
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_LADDER) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();

						tPlayer.AddCommandDribbleOlderRegist();
						tPlayer.AddCommandLadderOlder();
						tPlayer.SetLaddData();
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_HURDLE) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();

						tPlayer.AddCommandDribbleOlderRegist();
						tPlayer.AddCommandHurdleOlder();
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_RUNNIN_SHOOT) {
					// Players in RUNNIN_SHOOT start one after another, waiting 15, 30, 45 and so
					// on.
					int time = 15;
					for(int i = 0; i < tPlayerList_.Size(); i++) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();
						tPlayer.AddCommandWait(time);
						time += 15;
						tPlayer.AddCommandRunningRegist();
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM || tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						tPlayer.ClearScript();

						// The first player in the list becomes the keeper, and every other player
						// is queued as a shooter.
						if(i == 0) {
							tPlayer.AddCommandShootGK();
						} else {
							tPlayer.AddCommandShootOlderRegist();
							if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM) {
								tPlayer.AddCommandShootOlder();
							} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
								tPlayer.AddCommandShootOlderFk();
							}
						}
					}
				}
			} else if(state_ == STATE_MAIN) {
				// Flag bit 1 is cleared on every player when main starts, in every mode.
				for(int i = 0; i < tPlayerList_.Size(); i += 1) {
					TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
					tPlayer.flag_ = BitUtil.Off(tPlayer.flag_, 1);
				}

				if(tArea_.tMode_ == UserData.TAREA_MODE_SAKAMOTO) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						if(i == 0) {
							// SAKAMOTO needs at least one ball. Player 0 receives ball 0, waits 10
							// and then kicks, while the rest wait for the ball.
							TBall tBall = (TBall) tBallList_.ElementAt(0);
							tBall.ReceiveBall(tPlayer);
							tPlayer.AddCommandWait(10);
							tPlayer.AddCommandTrainingBallKick();
						} else {
							tPlayer.AddCommandTrainingBallWait();
						}
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_70_30) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						// Ball i goes to player i, so 70_30 needs at least as many balls as
						// players.
						TBall tBall = (TBall) tBallList_.ElementAt(i);
						tBall.ReceiveBall(tPlayer);
						tPlayer.AddCommandLifting(0);
					}
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_DRIBBLE
						|| tArea_.tMode_ == UserData.TAREA_MODE_RUNNIN_SHOOT
						|| tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM
						|| tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
				} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
					for(int i = 0; i < tPlayerList_.Size(); i += 1) {
						TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
						// Each player's pos_.x_ snaps to the same 25*i rate used for the gather
						// goals.
						tPlayer.pos_.x_ = GameUtil.RateConvert(0 + 25 * i, 0, 100, centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
						tPlayer.goalPos_.z_ = centerPos_.z_;
					}
				}
			} else if(state_ == STATE_TRAINING_STOP) {
				// Every player is stopped and then given a 10-tick wait.
				for(int i = 0; i < tPlayerList_.Size(); i += 1) {
					TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
					tPlayer.StopTraining();
					tPlayer.AddCommandWait(10);
				}
			} else if(state_ == STATE_TRAINING_CHANGE) {
				// Players who newly join a group get waits of 0, 6, 12 and so on, so they enter
				// one after another.
				int current_time = 0;
				for(int i = 0; i < tPlayerList_.Size(); i += 1) {
					TPlayer tPlayer = (TPlayer) tPlayerList_.ElementAt(i);
					// There are four cases. No group before and none now: TenantIn. No group
					// before but one now: start at MOVE_POINT[7], walk via 3, then 5 or 6
					// depending on trainingId_[2], then to the gather position. A group before but
					// none now: walk back via 5 or 6, then 3 and 7, then TenantIn. A group both
					// before and now: walk straight to the new gather position.
					if(tPlayer.oldTrainingId_[1] == 0) {
						if(tPlayer.trainingId_[1] == 0) {
							tPlayer.AddCommandTenantIn();
						} else {
							tPlayer.pos_.Set(MapMain.MOVE_POINT[7]);
							tPlayer.AddCommandWait(current_time);
							tPlayer.AddCommandFlagOff(1);
							tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[3].x_, (int) MapMain.MOVE_POINT[3].z_);
							if(tPlayer.trainingId_[2] == 0) {
								tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[5].x_, (int) MapMain.MOVE_POINT[5].z_);
							} else {
								tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[6].x_, (int) MapMain.MOVE_POINT[6].z_);
							}

							Vector3D vpos = tArea_.GetStartTrainingGatherPos(this, tPlayer);
							tPlayer.AddCommandTrainigMoveGoalPosSet((int) vpos.x_, (int) vpos.z_);
							current_time += 6;
						}
					} else if(tPlayer.trainingId_[1] == 0) {
						if(tPlayer.trainingId_[2] == 0) {
							tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[5].x_, (int) MapMain.MOVE_POINT[5].z_);
						} else {
							tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[6].x_, (int) MapMain.MOVE_POINT[6].z_);
						}
						tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[3].x_, (int) MapMain.MOVE_POINT[3].z_);
						tPlayer.AddCommandTrainigMoveGoalPosSet((int) MapMain.MOVE_POINT[7].x_, (int) MapMain.MOVE_POINT[7].z_);
						tPlayer.AddCommandTenantIn();
					} else {
						Vector3D vpos = tArea_.GetStartTrainingGatherPos(this, tPlayer);
						tPlayer.AddCommandTrainigMoveGoalPosSet((int) vpos.x_, (int) vpos.z_);
					}
				}
			}
		}
		 
		/// <summary>
		/// GROUPAREA_DIV_TATE splits the width; otherwise the height is split. Example: parent
		/// width 600 at x 0 with num 3 gives coatW_ 200; id 0 gets x 0+300-100 = 200, id 1 gets 0
		/// and id 2 gets -200, so id 0 sits on the +x edge.
		/// </summary>
		public void SetCoatData() {
			int num = UserData.GROUPAREA_NUM[tArea_.tMode_];
			if(UserData.GROUPAREA_DIV_TATE[tArea_.tMode_]) {
				coatW_ = tArea_.coatW_ / num;
				coatH_ = tArea_.coatH_;
				centerPos_.x_ = tArea_.centerPos_.x_ + tArea_.coatW_ / 2 - coatW_ / 2 - coatW_ * id_;
				centerPos_.z_ = tArea_.centerPos_.z_;
			} else {
				coatW_ = tArea_.coatW_;
				coatH_ = tArea_.coatH_ / num;
				centerPos_.x_ = tArea_.centerPos_.x_;
				centerPos_.z_ = tArea_.centerPos_.z_ + tArea_.coatH_ / 2 - coatH_ / 2 - coatH_ * id_;
			}
		}
		/// <summary>
		/// Relies on centerPos_, coatW_ and coatH_ from SetCoatData. Every branch fills filed_gpos,
		/// and some also build traPos_ or goal_gpos.
		/// </summary>
		public void SetPosData() {
			if(tArea_.tMode_ == UserData.TAREA_MODE_SAKAMOTO) {
				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);

			} else if(tArea_.tMode_ == UserData.TAREA_MODE_70_30 || tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
				if(tArea_.tMode_ == UserData.TAREA_MODE_SHUFFLE_DRIBBLE) {
					this.traPos_ = new Vector3D[5];

					for(int i = 0; i < this.traPos_.Length; i += 1) {
						this.traPos_[i] = new Vector3D();
						// Five markers at rates i over 0..4 span the whole width, so marker i is
						// at i/4 of it.
						this.traPos_[i].x_ = GameUtil.RateConvert(i, 0, traPos_.Length - 1, centerPos_.x_ - coatW_ / 2, centerPos_.x_ + coatW_ / 2, true);
						this.traPos_[i].z_ = centerPos_.z_;
					}
				}

				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_DRIBBLE) {
				// Four dribble markers are spread evenly between -30% and +30% of the width around
				// the centre.
				this.traPos_ = new Vector3D[4];
				for(int i = 0; i < traPos_.Length; i++) {
					this.traPos_[i] = new Vector3D();
					this.traPos_[i].x_ = GameUtil.RateConvert(i, 0, traPos_.Length - 1, centerPos_.x_ - coatW_ * 30f / 100, centerPos_.x_
							+ coatW_ * 30f / 100, true);
					this.traPos_[i].z_ = centerPos_.z_;
				}

				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_LADDER) {
				// Eighteen points are spread from -30% to +40% of the width. Points 16 and 17 are
				// then replaced by points at -20% of the width and 80 units further along x, and
				// these two are the only ones Draw_obj uses.
				traPos_ = new Vector3D[18];
				for(int i = 0; i < traPos_.Length; i++) {
					this.traPos_[i] = new Vector3D();
					this.traPos_[i].x_ = GameUtil.RateConvert(i, 0, traPos_.Length - 1, centerPos_.x_ - coatW_ * 30f / 100, centerPos_.x_
							+ coatW_ * 40f / 100, true);
					this.traPos_[i].z_ = centerPos_.z_;
				}
				for(int i = 16; i < 18; i++) {
					this.traPos_[i] = new Vector3D();
					this.traPos_[i].x_ = centerPos_.x_ - coatW_ * 20f / 100 + 80f * (i - 16);
					this.traPos_[i].z_ = centerPos_.z_;
				}

				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_HURDLE) {
				// Four hurdle markers are spread from -30% to +40% of the width.
				traPos_ = new Vector3D[4];
				for(int i = 0; i < traPos_.Length; i++) {
					this.traPos_[i] = new Vector3D();
					this.traPos_[i].x_ = GameUtil.RateConvert(i, 0, traPos_.Length - 1, centerPos_.x_ - coatW_ * 30f / 100, centerPos_.x_
							+ coatW_ * 40f / 100, true);
					this.traPos_[i].z_ = centerPos_.z_;
				}

				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM || tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
				// Normal shoot uses three markers and FK uses four. The x rate is fixed at 50 for
				// normal shoot and taken from GameUtil.Random(95)+2 for FK, so FK layouts change
				// on each call.
				int DIRRAND = 3;
				if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
					DIRRAND = 4;
				}
				this.traPos_ = new Vector3D[DIRRAND];
				int DIRRAND_RANDOM = 50;
				if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
					DIRRAND_RANDOM = GameUtil.Random(95) + 2;
				}

				for(int i = 0; i < this.traPos_.Length; i += 1) {
					this.traPos_[i] = new Vector3D();
					if(i < 3) {
						//---------------------------------
						// 最初の３つの位置
						//---------------------------------
						this.traPos_[i].x_ = centerPos_.x_;

						// Depth rates run 0..100 from +coatH/2 to -coatH/2, so markers 0, 1 and 2
						// sit at 92, 75 and 15. pId_ 3 mirrors these to 8, 25 and 85. Markers 0
						// and 1 take their x from the rate over 0..99 within ±20% of the width,
						// and marker 2 stays at centre x.
						int hara = 92;
						if(i == 1) {
							hara = 75;
						} else if(i == 2) {
							hara = 15;
						}
						if(i <= 1) {
							this.traPos_[i].x_ = GameUtil.RateConvert(DIRRAND_RANDOM, 0, 99, centerPos_.x_ - coatW_ * 20f / 100, centerPos_.x_
									+ coatW_ * 20f / 100, true);
						}

						if(this.tArea_.pId_ == 3) {
							hara = 100 - hara;
						}
						this.traPos_[i].z_ = GameUtil.RateConvert(hara, 0, 100, centerPos_.z_ + coatH_ / 2, centerPos_.z_ - coatH_ / 2, true);
					} else if(i == 3) {
						//---------------------------------
						// ＦＫだったら、４つ目の位置
						//---------------------------------
						this.traPos_[i].x_ = GameUtil.RateConvert(DIRRAND_RANDOM + (GameUtil.Random(60) - 30), 0, 99, centerPos_.x_ - coatW_
								* 20f / 100, centerPos_.x_ + coatW_ * 20f / 100, true);

						// The fourth FK marker jitters x by GameUtil.Random(60)-30 around the
						// shared rate and sits at depth rate 50. Mirroring 50 still gives 50.
						int hara = 50;
						if(this.tArea_.pId_ == 3) {
							hara = 100 - hara;
						}
						this.traPos_[i].z_ = GameUtil.RateConvert(hara, 0, 100, centerPos_.z_ + coatH_ / 2, centerPos_.z_ - coatH_ / 2, true);
					}
				}
				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);

				//-------------------------------
				// ゴール枠の位置
				//-------------------------------
				Vector3D traPos2 = this.traPos_[2];
				// The goal frame is 80 wide and 24 deep, starting at traPos_[2]. For pId_ 3 its
				// depth extends in the opposite z direction.
				float x2 = 80;
				float y2 = 24;
				if(this.tArea_.pId_ == 3) {
					y2 = -y2;
				}
				this.goal_gpos[0] = new Vector3D(traPos2.x_ - x2 / 2, 0, traPos2.z_);
				this.goal_gpos[1] = new Vector3D(traPos2.x_ + x2 / 2, 0, traPos2.z_);
				this.goal_gpos[2] = new Vector3D(traPos2.x_ + x2 / 2, 0, traPos2.z_ + y2);
				this.goal_gpos[3] = new Vector3D(traPos2.x_ - x2 / 2, 0, traPos2.z_ + y2);
			} else if(tArea_.tMode_ == UserData.TAREA_MODE_RUNNIN_SHOOT) {
				Vector3D centerPos = this.centerPos_;
				float coatW = this.coatW_;
				float coatH = this.coatH_;

				this.filed_gpos[0] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[1] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ + coatH / 2);
				this.filed_gpos[2] = new Vector3D(centerPos.x_ + coatW / 2, 0, centerPos.z_ - coatH / 2);
				this.filed_gpos[3] = new Vector3D(centerPos.x_ - coatW / 2, 0, centerPos.z_ - coatH / 2);
			}
		}

		/// <summary>
		/// ボールを取得します
		/// </summary>
		public TBall GetBall(TPlayer player) {
			//--------------------------
			// サカモトモード
			//--------------------------
			if(tArea_.tMode_ == UserData.TAREA_MODE_SAKAMOTO) {
				// SAKAMOTO uses one shared ball, always ball 0.
				return (TBall) tBallList_.ElementAt(0);
			}
			//--------------------------
			// ７０３０モード
			//--------------------------
			else if(tArea_.tMode_ == UserData.TAREA_MODE_70_30) {
				// 70_30 picks the ball by the player's trainingId_[4], not by list position.
				return (TBall) tBallList_.ElementAt(player.trainingId_[4]);
			}
			//--------------------------
			// ドリブルモード
			//--------------------------
			else if(tArea_.tMode_ == UserData.TAREA_MODE_DRIBBLE) {
				//------------------
				// まだ取得していないボールを返す
				//------------------
				if(!BitUtil.Check(player.flag_, 4)) {
					// If flag bit 4 is not set on the player, they get the first ball without bit
					// 4. Otherwise they get the ball whose owner has the same trainingId_[0];
					// owners are compared by id, not by reference.
					for(int i = 0; i < tBallList_.Size(); i++) {
						TBall tBall = (TBall) (tBallList_.ElementAt(i));
						if(!BitUtil.Check(tBall.flag_, 4)) {
							return tBall;
						}
					}
				}
				//------------------
				// すでに取得した自分のボールを返す
				//------------------
				else {
					for(int i = 0; i < tBallList_.Size(); i++) {
						TBall tBall = (TBall) (tBallList_.ElementAt(i));
						if(tBall.t_owner_ != null && tBall.t_owner_.trainingId_[0] == player.trainingId_[0]) {
							return tBall;
						}
					}
				}
			}
			//--------------------------
			// ランニングシュートモード
			//--------------------------
			else if(tArea_.tMode_ == UserData.TAREA_MODE_RUNNIN_SHOOT) {
			}
			//--------------------------
			// シュートランダムモード
			//--------------------------
			else if(tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM || tArea_.tMode_ == UserData.TAREA_MODE_SHOOT_RANDOM_FK) {
				//------------------
				// 次のボールを返す
				//------------------
				if(!BitUtil.Check(player.flag_, 4)) {
					// Hands out balls round robin and records the index on the player. With 3
					// balls the index goes 0→1→2→0. The list must not be empty.
					TBall tBall = (TBall) tBallList_.ElementAt(ballIndex_);
					player.shootBallIndex_ = ballIndex_;
					ballIndex_ = (ballIndex_ + 1 + tBallList_.Size()) % tBallList_.Size();
					return tBall;
				}
				//------------------
				// すでに取得した自分のボールを返す
				//------------------
				else {
					for(int i = 0; i < tBallList_.Size(); i++) {
						TBall tBall = (TBall) (tBallList_.ElementAt(i));
						if(tBall.t_owner_ != null && tBall.t_owner_.trainingId_[0] == player.trainingId_[0]) {
							return tBall;
						}
					}
				}
			}

			// Reached in RUNNIN_SHOOT and any other unhandled mode, or when no ball matches the
			// player.
			return null;
		}
	}
}
