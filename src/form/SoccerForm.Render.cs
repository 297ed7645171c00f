/*
 * SoccerForm runs background network jobs and draws the soccer screen in two passes. SetConnThread
 * starts a worker that either posts a net-battle match result or uploads data and saves the game.
 * While the worker runs, the right soft label is swapped, and it is restored in finally.
 * StaticRender draws the map into the offscreen buffer with the camera at the origin.
 * DynamicRender draws the per-frame content, chosen by state_. update_staticRender makes the next
 * two dynamic frames redraw the statics.
 */
namespace form {
using System;

using bririlin.common.cfg;

using java.lang;

using bririlin.unity.ui;

using bririlin.unity.graphics;

using bririlin.unity.util;

using main;


public partial class SoccerForm : MyFormBase {

	/// <summary>
	/// type 0 posts the match result and type 1 uploads data and saves; any other value starts no
	/// thread. Either worker sets connThread_ back to null when it ends, even after an exception.
	/// </summary>
	public void SetConnThread(int type) {

		loopCounter_ = 0;

		SubForm.InitConnAnStrAry();

		if(type == 0) {
			connThread_ = new java.lang.JThread(delegate() {
					try {
						// The right label shows entry 0 of the shared label table while the
						// request runs; the finally block puts back this state's pair.
						SetSoftLabel(main.AppData.softLabels_[softLabels_[state_][0]] , main.AppData.softLabels_[0] ) ;
						if(Config.PRINT) { Log.Info("■SoccerForm.java setCOnnThread() ch1"); }
					
						//先頭チーム（自チーム）
						friend.FriendData fData = friend.FriendData.GetInstance();					
						if(Config.PRINT) { Log.Info("■SoccerForm.java setCOnnThread() ch2"); }
						data.WorldMapData worldMapData = apdat_.tData_[udat_.gm_.teamId_[1]].GetJoinWorldMapData();
						if(Config.PRINT) { Log.Info("■SoccerForm.java udat_.gm_.teamId_[1] = " + udat_.gm_.teamId_[1] + ", setConnThread() " + (worldMapData != null ? "worldMapData!=null" : "worldMapData==null")); }

					
						//試合結果取得
						int matchResult = udat_.GetMatchResult( temp_matchInfoJoin , temp_selectQmId);
						// A result of 0 counts as a win, and any other value counts as a loss.
						bool win = (matchResult == 0 ? true : false);
						if(Config.PRINT) { Log.Info("■SoccerForm.java run() matchResult = " + matchResult + ", win = " + win ); }

						if(Config.PRINT) { Log.Info("■SoccerForm.java setConnThread() ch1"); }
						if(worldMapData == null) { Log.Info("■SoccerForm.java setConnThread() ch11 worldMapData == null"); }
						if(Config.PRINT) { Log.Info("■SoccerForm.java setConnThread() ch12 worldMapData.netBattleFriendId_.length() = " + worldMapData.netBattleFriendId_.Length); }

						// The result is only posted when the operation parameters are legal and
						// the joined world map names an opponent friend id.
						if(	!apdat_.IsIllegalOperationParameter() 
							&& worldMapData != null 
							&& worldMapData.netBattleFriendId_.Length > 0) {

							if(Config.PRINT) { Log.Info("■SoccerForm.java setConnThread() ch2 win = " + 
														win + 
														", enemyFriendId = " + worldMapData.netBattleFriendId_ + 
														", my_friendId = " + fData.friSave_.strs[0]); }
		
							// A win sends 1 as the second argument and 0 as the fifth; a loss
							// swaps them.
							fData.CgiRegistMatch(	worldMapData.netBattleFriendId_,
													(win ? 1 : 0),
													false,
													fData.friSave_.strs[0], (win ? 0 : 1), true);
						}
						else {
							if(Config.PRINT) { Log.Info("■SoccerForm.java setConnThread() ch13 アップ条件を満たしていません"); }						
						}


						if(Config.PRINT) { Log.Info("■SoccerForm.java setConnThread() ch3"); }
					
					}
					catch (Exception e) {
						if(Config.PRINT)Log.Info(e);
					}
					finally {connThread_ = null;
						SetSoftLabel( main.AppData.softLabels_[softLabels_[state_][0]] ,
							main.AppData.softLabels_[softLabels_[state_][1]] ) ;}
				}
			);
			connThread_.Start();
		}
		else if(type == 1) {
			connThread_ = new java.lang.JThread(delegate() {
					try {
						SetSoftLabel( main.AppData.softLabels_[softLabels_[state_][0]] , main.AppData.softLabels_[0] ) ;

						//通信関係ハンドル取得
						friend.FriendData fData = friend.FriendData.GetInstance();					

						if(!apdat_.IsIllegalOperationParameter()) {
							// Create data and team data are each uploaded only when udat_ reports
							// them as needing an upload.
							if(udat_.IsUpCreateData()) { fData.CgiRegistCreateData(); }
							if(udat_.IsUpTeamData()) { fData.CgiRegistTeamData(); }

							// The save place is set before SaveGame, so the save uses place 1.
							udat_.isNetBattleMatch_ = true;
							//アプリデータのセーブ処理（線表の更新、FriendDataを保存、ゲームデータを保存）
							apdat_.SetSavePlace(1);
							apdat_.SaveGame();

						}
					}
					catch (Exception e) {
						if(Config.PRINT)Log.Info(e);
					}
					finally {connThread_ = null;
						SetSoftLabel( main.AppData.softLabels_[softLabels_[state_][0]] ,
							main.AppData.softLabels_[softLabels_[state_][1]] ) ;
					}
				}
			);
			connThread_.Start();
		}
	}




	bool DynamicRender(Graphics g, Offscreen offscreen) {
		// When the offscreen buffer already holds content and the form is inactive, nothing is
		// drawn and false is returned; an empty buffer is always filled.
		if(!offscreen.IsEmpty && !Active()) { return false; }

		g.SetClipEnable(false);

		bool map = state_ == 0;
		bool ending = state_ == 8;
		bool score = state_ == 9 || state_ == 10;

		surface.GameView gv = surface.GameView.GetInstance();

		//背景
		g.SetColor( Graphics.GetColorOfRGB(132, 211, 255) );
		g.FillRect(VIEW_X, VIEW_Y, GAME_VIEW_W, GAME_VIEW_H);

		int game_background_x = 0;
		int game_background_y = 0;
		
		// The camera x is negated and the camera y is used as is for the static layer's offset.
		game_background_x = (int)-game.Camera.pos.x_;
		game_background_y = (int)game.Camera.pos.y_;

		offscreen.SetStaticsTransform(game_background_x, game_background_y, 0, 1.0f, 1.0f);
		if(g.GetDepthBits() <= STATE_BONUS_NP_LV2) { Offscreen.SetLowDepthScaling(1024.0f); }

		//裏画面に静的画像を描画（ただし、マップを動かしたときはやりなおす
		if(isUpdateStaticRender) {
			// update_staticRender sets this count to 2, so the statics are re-rendered on two
			// consecutive dynamic frames before the flag clears.
			updateStaticRenderNum--;
			if(updateStaticRenderNum <= 0) {
				isUpdateStaticRender = false;
			}
			offscreen.RenderStatics();
		}

		// Teams and the ball are only z-sorted and drawn in state 0; weather is also drawn in
		// states 9 and 10.
		if(map) {
			apdat_.ClearZSortObjects();

			for(int i = 0; i < udat_.teams_.Length; i++) {
				udat_.teams_[i].Draw(g, false);
			}
			udat_.ball_.Draw(g);

			apdat_.zsort(0);
			apdat_.DrawZSortObjects(g, 0);
		}

		if(map) {
			apdat_.DrawEffect(g);
		}

		if(map || score) {
			Draw_weather(g);
		}

		return true;
	}


	bool StaticRender(Graphics g, Offscreen offscreen) {
		if(!offscreen.IsEmpty && !Active()) { return false; }
		// The camera position is saved and zeroed so the map is drawn unscrolled, then restored
		// afterwards so the dynamic pass keeps its scroll.
		game.Camera.staticRender_cameraPos_.Set(game.Camera.pos);			//静的バッファをレンダリングしているのでスクロールは0にしておく
		game.Camera.pos.Set(0, 0, 0);


		GAME_VIEW_W = GetGameWidth();
		GAME_VIEW_H = GetGameHeight();
		game.Camera.SetDrawCenter(VIEW_X, VIEW_Y, GAME_VIEW_W, GAME_VIEW_H);
		apdat_.ClearZSortObjects();
		apdat_.map_.Draw(g, true);
		apdat_.zsort(0);
		apdat_.DrawZSortObjects(g, 0);
		game.Camera.pos.Set(game.Camera.staticRender_cameraPos_);
		return true;
	}

	void GetLayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filterMode)
	{
		// Each dimension is the game size scaled by 100/60 plus one; for example, a width of 240
		// gives 24000/60 + 1 = 401.
		width = (view_.GetGameWidth() * 100) / 60 + 1;
		height = (view_.GetGameHeight() * 100) / 60 + 1;
		format = Image.Format.RGB24;
		filterMode = Image.Filter.Point;
	}


	public void update_staticRender() {
		isUpdateStaticRender = true;
		updateStaticRenderNum = 2;
	}

	/// <summary>
	/// This only delegates to the base implementation.
	/// </summary>
	public override int GetHashCode() {
		return base.GetHashCode();
	}
}
}
