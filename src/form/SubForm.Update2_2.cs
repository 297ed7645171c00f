/*
 * Runs one frame of input and animation for a group of SubForm window types, dispatching on type_.
 * The types are player negotiation and its success screen, scout level-up, item drop, print,
 * quest-match list, the tenant build, strengthen, level-up, info and destroy windows, team info,
 * ticket price, and the two fades; any other type goes to Update3. Each branch works on the shared
 * per-window fields frame_, page_, select_, scrollValue_, value1_, value2_ and valueAry, plus data
 * that the creator of the SubForm copies in, such as tradeData_, qmData_, wmData_, tenantId_ and
 * tenantDataId_. A yes/no dialog is stored in dialog_ and pushed, and the next update reads its
 * result_ and clears it so the answer is handled once. Branches that open or close windows return
 * the result of Push or Pop; the others end in true or an explicit false.
 */
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using UnityEngine;
using form;
using data;
using game;
using bririlin.common;
using java.util;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		private bool Update2_2()
		{
			// Negotiation screen. valueAry[0] is the animation timer and valueAry[1] counts the
			// payment effect. valueAry[2] holds the outcome: 0 means none yet, 1 means paid and 2
			// means payment failed. valueAry[3] is 1 while the payment effect plays.
			if(type_ == TYPE_TRADE_EF){
				//選手交渉画面
				
				if(dialog_ != null){
					
					// The result is copied before dialog_ is cleared, so a closed dialog is
					// handled once and this block does not run on the next frame.
					int r = dialog_.result_;
					dialog_ = null;
					
					if(r == 0){//はい
						
						// If the check fails, the coin shop dialog is offered and valueAry[2]
						// becomes 2. The offer condition later in this branch needs valueAry[2] ==
						// 0, so the purchase dialog is not shown again.
						if(udat_.ChResearchPoint(2, tradeData_.costCoin_) == false){//覚醒ポイント不足
							
							apdat_.ExecEvent(201, null, null);
							PushGoCoinShopDialog();
							
							valueAry[2] =	2;//選手交渉不成立
							return false;
						}
						
						// Coins are subtracted only after the check above passes. The uniform is
						// copied only when bit 4 of the trade flag is set.
						apdat_.SubCoin(tradeData_.costCoin_, 20);
						data.PlayerData pd = UserData.GetPlayerDataFromUid( tradeData_.playerData_uid_ );
						if(BitUtil.Check( tradeData_.flag_, 4 )){
							
							pd.originUniform_ = udat_.selectUniform_;
						}
						
						data.PlayerData.Employ(pd.uid_);
						
						Push( new SubForm( 12 ) );//成立ウィンドウ
						
						apdat_.RegistUseCoin( 28, tradeData_.costCoin_ );
						
						// The feel point comes from the time elapsed inside the
						// SPALLANIME_TIME[0]..[1] window. It is stored twice, and valueAry[1] is
						// reset so the payment effect starts from its first frame.
						int n = UserData.GetFeelPtEf( valueAry[0]-SPALLANIME_TIME[0], SPALLANIME_TIME[1]-SPALLANIME_TIME[0], this );
						
						valueAry[4] = n;
						valueAry[5] = n;
						valueAry[1] = 0;
						valueAry[2] = 1;
						valueAry[3] = 1;//モードを成功に
						
					}
					// Any dialog answer, including no, ends this frame here.
					return false;
				}
				
				// While the payment effect runs, valueAry[0] is not advanced. The effect stops
				// once valueAry[1] reaches the last entry of TRADE_PAYCOINEFF_ANIME.
				if(valueAry[3] == 1){//支払い完了時エフェクト
					
					valueAry[1]++;
					
					
					if(valueAry[1] >= TRADE_PAYCOINEFF_ANIME[TRADE_PAYCOINEFF_ANIME.Length-1]){
						valueAry[3] = 0;
					}
					
					return true;
				}
				
				valueAry[0]++;//アニメ
				
				// Holding BUTTON_1 adds two to the normal step, so the timer moves 3 per frame.
				if(canvas_.CheckKeyState(Canvas.BUTTON_1)){
					valueAry[0]+=2;//早送り
				}
				
				// All forms are redrawn only while the timer is inside SPBTMBOARD_ANIME[2]..[3] or
				// [4]..[5].
				if( (valueAry[0] >= SPBTMBOARD_ANIME[2] && valueAry[0] <= SPBTMBOARD_ANIME[3]) || (valueAry[0] >= SPBTMBOARD_ANIME[4] && valueAry[0] <= SPBTMBOARD_ANIME[5]) ){
					formMan_.DrawAllForms();
				}
				
				for(int i = 0; i < UserData.NEGOTIATE_RESULT_TH.Length; i++){
					int idx = UserData.NEGOTIATE_RESULT_TH[i];
					
					// Threshold frame for result i: span*WAIT_TIME[i]/100 + start - 5, using
					// integer division. For example, start 100, end 300 and WAIT_TIME 50 give
					// 200*50/100 + 100 - 5 = 195. Sound 27 plays only on the frame right after
					// that threshold, and only for entries whose NEGOTIATE_RESULT_TH value is 2.
					int tm = (SPALLANIME_TIME[1]-SPALLANIME_TIME[0])*UserData.WAIT_TIME[i]/100 + SPALLANIME_TIME[0]-5;//-5はずれないよう補正
					
					if(idx == 2 && valueAry[0]-tm == 1){//+マーク
						apdat_.PlaySe(27);
					}
				}
				
				// In debug or PTW builds, keys 16 or 32 add one more timer step.
				if(Config.DEBUG_CMD || Config.PTW){
					if(canvas_.CheckKeyState(16) || canvas_.CheckKeyState(32)){
						valueAry[0]++;//デバッグ
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))){
					
					// A feel point of 100 or more makes the press skip ahead. The timer jumps to
					// the first threshold not yet reached; if every threshold has passed, it jumps
					// to SPALLANIME_TIME[3] unless it is already past it. The last-index case is
					// reached only when the timer is at or beyond the final threshold.
					int fp = UserData.GetFeelPtEf( valueAry[0]-SPALLANIME_TIME[0], SPALLANIME_TIME[1]-SPALLANIME_TIME[0], this );
					
					if(fp >= 100){
						for(int i = 0; i < UserData.NEGOTIATE_RESULT_TH.Length; i++){
							int tm = (SPALLANIME_TIME[1]-SPALLANIME_TIME[0])*UserData.WAIT_TIME[i]/100 + SPALLANIME_TIME[0]-5;//-5はずれないよう補正
							
							if(valueAry[0] < tm){
								valueAry[0] = tm;
								
								break;
							}else if(i == UserData.NEGOTIATE_RESULT_TH.Length-1 && valueAry[0] < SPALLANIME_TIME[3]){
								valueAry[0] = SPALLANIME_TIME[3];
							}
						}
					}else{
						// Below 100, the purchase offer appears only between SPBTMBOARD_ANIME[1]
						// (inclusive) and [4] (exclusive), only when nothing is resolved yet, and
						// not on page 1.
						if(valueAry[0] >= SPBTMBOARD_ANIME[1] && valueAry[0] < SPBTMBOARD_ANIME[4]){
							
							if(valueAry[2] == 0 && page_ != 1){
								
								bool b = false;
								
								// This uses frame_, not valueAry[0]. With a cycle length L (the
								// last SPANIME_ONE entry), am is the cycle index and ta is the
								// position inside the cycle. For example, L=60 and n=130 give am=2
								// and ta=10. The offer is suppressed in the first three cycles
								// after SPANIME_ONE[6] when the next displayed value already
								// reaches 100.
								int n = frame_ - SPALLANIME_TIME[0];
								int ta = n % SPANIME_ONE[SPANIME_ONE.Length-1];
								int am = n/SPANIME_ONE[SPANIME_ONE.Length-1];
								if(am < 3 && ta >= SPANIME_ONE[6] && UserData.NEGOTIATE_RESULT_DISPVALUE[am+1] >= 100){
									b = true;
								}
								
								if(!b){
									// LT fills the <0> placeholder with the coin cost.
									dialog_ = MakeDialog( LT("ｺｲﾝ<0>枚で<br>選手を獲得しますか", tradeData_.costCoin_), BUTTONSTR_HAI_IIE );
									
									return Push(dialog_);
								}
								
							}
						}
					}
					
					// Resolution happens only on a press at or after SPALLANIME_TIME[4]. The final
					// display value decides the outcome unless coins were paid, which forces 100.
					if(valueAry[0] >= SPALLANIME_TIME[4]){
						
						data.TradeData tr = tradeData_;
						
						tr.feelPt_ = UserData.NEGOTIATE_RESULT_DISPVALUE[3];
						
						if(valueAry[2] == 1){
							tr.feelPt_ = 100;
						}
						
						if(tr.feelPt_ >= 100){//成立時
							
							if(BitUtil.Check( tr.flag_, 4 )){
								
								data.PlayerData pd = UserData.GetPlayerDataFromUid( tr.playerData_uid_ );
								pd.originUniform_ = udat_.selectUniform_;
							}
							
							// Success pushes the success window first. Pop and the BGM change then
							// run in both outcomes.
							apdat_.ExecEvent( 145, null, null );//交渉成立
							
							SubForm sf = new SubForm(TYPE_TRADE_SUCCESS);
							sf.tradeData_ = tradeData_;
							Push( sf );//成立ウィンドウ
							
						}else{
							
							apdat_.ExecEvent( 122, null, null );//交渉不成立
							
						}
						
						Pop();
						apdat_.PlayBgm(0);
						
					}
					
					
				}
				
				
				return true;
				
			}else if(type_ == TYPE_TRADE_SUCCESS){//選手交渉成立画面
				
				// The jingle plays only on the first frame.
				if(frame_ == 1){
					apdat_.PlayJingle(18);
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					// The first press skips the animation to frame 50. A press from frame 50 on
					// applies the trade.
					if(frame_ < 50){
						frame_ = 50;
					}else if(frame_ >= 50){
						
						data.TradeData tr = tradeData_;
						data.PlayerData pd = UserData.GetPlayerDataFromUid( tr.playerData_uid_ );
						
						// The fan parameter is taken from the current getFanNum_ before it is
						// reduced. The reduction is to a sixth with 10 as the floor, so 90 becomes
						// 15 and 30 becomes 5, which is raised to 10.
						int em_n = FanActData.GetDispParamToEva( tr.getFanNum_, 0 );
						
						FanActData.AddFanParam( em_n, 0 );
						
						tr.getFanNum_ = AppData.ClampMin( tr.getFanNum_/6, 10 );
						
						data.PlayerData.Employ(pd.uid_);
						
						// The trade's script runs with the hired player's uid as an argument.
						apdat_.ExecuteScript( tr.execsScript_, true, null, null, 0, 1, pd.uid_ );
						
						apdat_.ExecEvent( 146, null, null );
						apdat_.ExecEvent( 147, null, null );//交渉成立に伴う変更点
						
						
						// Event 173 is run only the first time.
						if(!apdat_.CheckAlreadyEvent(173)){
							apdat_.ExecEvent(173,null,null);
						}
						
						// The game-form change is pushed and the game is saved before this window
						// pops.
						apdat_.Push( new SubForm( TYPE_CHANGE_GAMEFORM ) );
						main.AppData.GetInstance()._saveGame(false);
						
						return Pop();
					}
					
				}
				
			}else if(type_ == TYPE_TRADE_SCOUTLVUP){
				
				// On page 1, the effect starts two frames before SCOUTLVUP_ANIME[0]. Its y
				// position drops 14 per step as value1_ falls below 3: value1_ 3 gives 160 and
				// value1_ 0 gives 202.
				if(page_ == 1 && frame_ == SCOUTLVUP_ANIME[0]-2){
					AddEffectAnime( AppData.EFID_WIN_GETPANELITEM_EFF, 154, 160+(3-value1_)*14, AppData.EFFECT_DATA[AppData.EFID_WIN_GETPANELITEM][2], 0 );
				}
				
				UpdateEffect();
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					// Page 0 works in two presses: the first skips to frame 60 and the second
					// moves to page 1 at frame 0.
					if(page_ == 0){
						if(frame_ < 60){
							frame_ = 60;
						}else{
							frame_ = 0;
							page_ = 1;
						}
						
						
					}else{
						if(frame_ < SCOUTLVUP_ANIME[SCOUTLVUP_ANIME.Length-1]){
							frame_ = SCOUTLVUP_ANIME[SCOUTLVUP_ANIME.Length-1];
						}else{
							// The level value2_ is recorded as displayed for scout slot value1_.
							// Each trade still in state 0 is then moved to state 1 when its
							// discover slot matches value1_ and its discover level is not -1 and
							// not above the current scout level.
							udat_.scoutLvDispWin_[value1_] = value2_;
							
							
							for(int j = 0; j < apdat_.tradeData_.Length; j++){
								
								data.TradeData td = apdat_.tradeData_[j];
								
								if(td.state_ != 0 || td.scoutDiscover_[0] != value1_ || td.scoutDiscover_[1] > udat_.scoutLv_[value1_] || td.scoutDiscover_[1] == -1){
									continue;
								}
								
								td.ChangeState(1);
							}
							
							return Pop();
						}
					}
					
				}
				
				return true;
				
			}else if(type_ == TYPE_ITEMDROP){
				
				// The effect starts 8 frames before ITEMDROP_ANIME[3].
				if(frame_ == ITEMDROP_ANIME[3]-8){
					AddEffectAnime( AppData.EFID_WIN_GETPANELITEM_EFF, 120, 108, AppData.EFFECT_DATA[AppData.EFID_WIN_GETPANELITEM][2], 0 );
				}
				
				UpdateEffect();
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					// The first press skips to the end of the animation. Only a later press adds
					// the item and closes.
					if(frame_ < ITEMDROP_ANIME[ITEMDROP_ANIME.Length-1]){
						frame_ = ITEMDROP_ANIME[ITEMDROP_ANIME.Length-1];
					}else{
						
						itemData_.AddItem();
						
						return Pop();
					}
				}
				
				return true;
				
			}else if(type_ == TYPE_EDITFORMATION_PRINT){//印刷中
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					return Pop();
				}
				
				if(apdat_.IsPushSoftLabel(2)){//戻る//SL_BUTTON2
					return Pop();
				}
				
			}else if(type_ == TYPE_QUESTMATCH_LIST_NEW){
				
				// The +2 keeps the operand non-negative before %2, so page_ and select_ toggle
				// between 0 and 1. scrollValue_ simply mirrors page_.
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_LEFT)){
					page_ = (((page_ - 1) + 2))%2;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_RIGHT)){
					page_ = (((page_ + 1)))%2;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_UP)){
					select_ = (((select_ - 1) + 2))%2;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_DOWN)){
					select_ = (((select_ + 1)))%2;
				}
				
				scrollValue_ = page_;
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					if(select_ == 0){
						
						// GetMatchInfoJoin returning 0 or 1 ends with an event naming the selected
						// league or quest match and closes the list. Any other value starts the
						// join.
						int mt = udat_.GetMatchInfoJoin();
						if(mt == 0){
							
							data.LeagueData ld = apdat_.leagueData_[udat_.selectLeagueId_];
							apdat_.ExecEvent(18, ld.name_,null);
							
							return Pop();
							
							
						}else if (mt == 1){
							
							data.QuestMatchData qm = apdat_.qmData_[udat_.selectQmId_];
							apdat_.ExecEvent(19, qm.name_,null);
							
							return Pop();
						}else{
							
							data.QuestMatchData qm = qmData_;
							
							// A zero-cost match still proceeds when ChPayMoney fails; only a
							// nonzero cost raises event 14.
							if(apdat_.ChPayMoney(qm.joinCost_) == false){
								if(qm.joinCost_ != 0){
									apdat_.ExecEvent(14, null, null);//お金が足りない
									
									return false;
								}
							}
							
							data.TeamData td = apdat_.tData_[qm.matchEnemy_[0]];
							
							//ネットバトル
							if(BitUtil.Check( td.flag_, 2 )){
								
								int st = 1;
								if(apdat_.sysSave_.ints[60] < st){
									apdat_.ExecEvent(257, (main.AppData.NBSTA_RECOVER_TIME/60)+"", null);
									return false;
								}
								
								apdat_.ExpendNBStamina(st);
								
								
							}
							
							apdat_.SubMoney(qm.joinCost_, 5);
							data.QuestMatchData.RegistQuestMatch(qmData_.id_);
							
							formMan_.ChangeCurrentForm( apdat_.frmGame_, false );
							// The event text joins name and schedule with a tab.
							apdat_.ExecEvent( 132,qm.name_+"\t"+qm.schedule_,null);
							
							
							
							apdat_.camera.ChangeMode( 0 );
							apdat_.camera.SetMapMainBasePos();
							
							// Every world-map entry whose mapId_ equals leagueData_.id_ loses its
							// new and revenge flags, not only wmData_. This path does not return
							// early and ends in the final return true.
							for(int i = 0; i < apdat_.worldMapData_.Length; i++){
								data.WorldMapData wd1 = apdat_.worldMapData_[i];
								
								if(wd1.mapId_ != leagueData_.id_){
									continue;
								}
								
								wd1.new_ = false;
								wd1.isRevenge_ = false;
							}
							
							
							worldMapSaveSelect_ = wmData_.id_;
							
						}
						
						
					}else{
						
						data.QuestMatchData qm = qmData_;
						
						
						
						// matchForm_ 1 opens window 35 with the quest match; any other form shows
						// the world-map win bonus.
						if(qm.matchForm_ == 1){
							
							SubForm sf = new SubForm(35);
							sf.qmData_ = qm;
							Push( sf );
						}else{
							SubForm sf = new SubForm(TYPE_WORLDMAP_WINBONUS);
							sf.wmData_ = wmData_;
							Push( sf );
						}
						
						
						
					}
					
				}else{
					if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
						
						wmData_.new_ = false;
						wmData_.isRevenge_ = false;
						
						return Pop();
					}

					if(apdat_.IsPushSoftLabel(26)){//転送
						
						// Soft label 26 flags the entry for a friend-data update, swaps the soft
						// labels and starts connection thread mode 3.
						wmData_.isFriendDataUpdateAfterDl_ = true;
						SetSoftLabel( AppData.softLabels_[0], AppData.softLabels_[2], null, null );
						
						SetConnThread(3);
						
						return false;
					}
				}
				
			}else if(type_ == TYPE_TENANT_STRENGTH){
				
				int s = select_;
				int max = ary1.Size();
				
				
				// Selection wraps over ary1's size.
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_LEFT)){
					select_ = (((select_ - 1) + max)) % max;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_RIGHT)){
					select_ = ((select_ + 1)) % max;
				}
				
				
				// The scroll window shows 3 rows and is moved just enough to keep select_ visible.
				// For example, scroll 0 with select 3 becomes scroll 1.
				int view_max = 3;
				if(scrollValue_ > select_){
					scrollValue_ = select_;
				}
				
				if(scrollValue_+view_max <= select_){
					scrollValue_ = select_ - view_max+1;
				}
				
				
				// The explanation layout is rebuilt only when the selection changed and the tenant
				// is an area or stadium tenant.
				if(s != select_){
					
					data.TenantData tt = (data.TenantData)ary1.ElementAt(select_);
					
					if(tt.IsTAreaOrStadiumTenant()){
						textLay_ = new TextLayout();
						textLay_.SetSize(192, 33);
						textLay_.SetColor( SC_WINDOW_BLACK );
						textLay_.SetLineSpace( 5 );
						
						textLay_.SetText( tt.explain_ );
						textLay_.Flush();
					}
				}
				
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					TenantData.RemoveNew();
					data.TenantData tt = (data.TenantData)ary1.ElementAt(select_);
					
					// State 2 only shows event 126 and keeps this window open. Both ways out call
					// TenantData.RemoveNew first.
					if(tt.state_ == 2 ){
						apdat_.ExecEvent(126, tt.name_, null);
						return true;
						
					}else{
						SubForm sf = new SubForm(TYPE_TENANT_STRENGTH2);
						sf.tenantId_ = tenantId_;
						sf.tenantDataId_ = tt.id_;
						return Push(sf);
					}
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					TenantData.RemoveNew();
					return Pop();
				}
				
			}else if(type_ == TYPE_TENANT_VAC){
				
				int s = select_;
				int max = ary1.Size();
				
				
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_LEFT)){
					select_ = (((select_ - 1) + max)) % max;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_RIGHT)){
					select_ = ((select_ + 1)) % max;
				}
				
				
				// Same list logic as the strengthen list, with 5 visible rows and select_ clamped
				// into range afterwards.
				int view_max = 5;
				if(scrollValue_ > select_){
					scrollValue_ = select_;
				}
				
				if(scrollValue_+view_max <= select_){
					scrollValue_ = select_ - view_max+1;
				}
				
				
				select_ = main.AppData.Clamp( select_,0,ary1.Size()-1);
				
				if(s != select_){

					data.TenantData tt = (data.TenantData)ary1.ElementAt(select_);

					if(tt.IsTAreaOrStadiumTenant()){
						textLay_ = new TextLayout();
						textLay_.SetSize(192, 33);
						textLay_.SetColor( SC_WINDOW_BLACK );
						textLay_.SetLineSpace( 5 );

						textLay_.SetText( tt.explain_ );
						textLay_.Flush();
					}
				}


				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1))
				{
					TenantData.RemoveNew();
					data.TenantData tt = (data.TenantData)ary1.ElementAt(select_);
					
					// Only affordability is checked here. Money is subtracted in window 73 after a
					// second check.
					if(apdat_.ChPayMoney(tt.GetBuildCost())){
						SubForm sf = new SubForm(73);
						sf.tenantId_ = tenantId_;
						sf.tenantDataId_ = tt.id_;
						return Push(sf);
					}else{
						apdat_.ExecEvent(14, null, null);//お金が足りない
					}
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					TenantData.RemoveNew();
					return Pop();
				}
				
			}else if(type_ == 73){
				
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_UP)){
					select_ = (((select_ - 1) + 2))%2;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_DOWN)){
					select_ = (((select_ + 1)))%2;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					if(select_ == 0){
						
						game.Tenant td = udat_.tenants_[tenantId_];
						data.TenantData ttdat = apdat_.tenantData_[tenantDataId_];
						
						if(apdat_.ChPayMoney(ttdat.GetBuildCost())){
							
							// On success, this sequence charges money, builds, refreshes map
							// chips, switches to the game form and shows popup 32.
							apdat_.SubMoney(ttdat.GetBuildCost(), 1);
							td.BuildTenant(ttdat.id_);
							
							//map更新
							apdat_.mapMain_.UpdateTenantMapcip();

							formMan_.ChangeCurrentForm( apdat_.frmGame_, false );
							apdat_.AddPopupMessage(32,ttdat.name_);
							
						}else{
							apdat_.ExecEvent(14, null, null);//お金が足りない
							
							return Pop();
						}
						
					}else{
						return Pop();
					}
					
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					return Pop();
				}
				
			}else if(type_ == TYPE_TENANT_STRENGTH2){
				
				data.TenantData ttdat = apdat_.tenantData_[tenantDataId_];
				
				// From level 5 on, the yes/no choice cannot be moved and select_ keeps its current
				// value.
				if(ttdat.lv_ < 5){
					
					if(canvas_.CheckKeyRepeat(Canvas.BUTTON_UP)){
						select_ = (((select_ - 1) + 2))%2;
					}
					if(canvas_.CheckKeyRepeat(Canvas.BUTTON_DOWN)){
						select_ = (((select_ + 1)))%2;
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					if(select_ == 0){
						
						if( ! ttdat.IsStreangth() ){
							return Pop();
						}

						// Money is subtracted before the tenant kind is checked. Ordinary tenants
						// call StrengthTenant, while area and stadium tenants go through
						// ProcStrenSpecialTenant, with popup 35 for the stadium and 34 for others.
						if(apdat_.ChPayMoney(ttdat.GetStrengthCost())){
							
							apdat_.SubMoney(ttdat.GetStrengthCost(), 1);
							
							if(!ttdat.IsTAreaOrStadiumTenant()){
								
								ttdat.StrengthTenant();
								
								formMan_.ChangeCurrentForm( apdat_.frmGame_, false );
								
								apdat_.AddPopupMessage(33,ttdat.name_);
								
							}else if(ttdat.IsStreangth()){
								
								formMan_.ChangeCurrentForm( apdat_.frmGame_, false );
								
								TenantData.ProcStrenSpecialTenant(ttdat);
								
								if(ttdat.id_ == TenantData.TENANT_ID_STADIUM){
									apdat_.AddPopupMessage( 35, ttdat.name_ );
								}else{
									apdat_.AddPopupMessage(34,ttdat.name_);
								}
								
							}else{
								return Pop();
							}
							
						}else{
							apdat_.ExecEvent(14, null, null);//お金が足りない
							
							return Pop();
						}
						
					}else{
						return Pop();
					}
					
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					return Pop();
				}
				
			}else if(type_ == TYPE_TENANT_LVUP){
				
				UpdateEffect();
				
				// Sound 26 plays on frame 3 of page 0.
				if(frame_ == 3 && page_ == 0){
					apdat_.PlaySe(26);
				}
				
				
				//ゲージ増加
				if(page_ == 0 && frame_ >= TLUP_ANIME_TIME[4] && frame_ <= TLUP_ANIME_TIME[5]){
					
					// Each of the 4 meters gets the frames elapsed since TLUP_ANIME_TIME[4], until
					// TLUP_ANIME_TIME[5].
					for(int i = 0; i < 4; i++) {
						UpdateMeterParam(frame_-TLUP_ANIME_TIME[4], i);
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					if(page_ == 1){
						
						data.TenantData tt = apdat_.tenantData_[tenantDataId_];
						tt.LvUp();
						
						// The popup text is the tenant name and new level, joined by a tab.
						apdat_.AddPopupMessage(31,tt.name_ + "\t" + tt.lv_);
						
						return Pop();
						
					}else{
						// A press before TLUP_ANIME_TIME[5] does nothing. After it, a level-up
						// that adds param[2] or param[3] first shows page 1 with an effect;
						// otherwise the level-up is applied at once.
						if(frame_ >= TLUP_ANIME_TIME[5]){
							
							data.TenantData tt = apdat_.tenantData_[tenantDataId_];
							int[] param = tt.GetLvUpAddParam();
							
							if(param[2] > 0 || param[3] > 0){
								
								page_ = 1;
								
								AddEffectAnime( AppData.EFID_WIN_GETPANELITEM_EFF, 120, 178, 0, 0 );
								
								
							}else{
							
							
								tt.LvUp();
								apdat_.AddPopupMessage(31,tt.name_ + "\t" + tt.lv_);
								
								return Pop();
							}
						}
					}
				}
				
			}else if(type_ == TYPE_TENANT_INFO){
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					SubForm sf = new SubForm(TYPE_TENANT_STRENGTH2);
					sf.tenantId_ = tenantId_;
					sf.tenantDataId_ = tenantDataId_;
					
					// The strengthen window is pushed over this one, and this branch then ends in
					// the final return true.
					Push(sf);
					
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					return Pop();
				}else if(apdat_.IsPushSoftLabel(11)){//SL_BUTTON4

					// This window is popped first, so the destroy window is pushed through
					// formMan_ directly.
					Pop();
					
					SubForm sf = new SubForm(TYPE_TENANT_DESTRUCT);
					sf.tenantId_ = tenantId_;
					sf.tenantDataId_ = tenantDataId_;
					
					return formMan_.Push(sf);
				}

				
			}else if(type_ == TYPE_TENANT_DESTRUCT){
				
				
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_UP)){
					select_ = (((select_ - 1) + 2))%2;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_DOWN)){
					select_ = (((select_ + 1)))%2;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					
					// The window is popped for either answer. Destruction needs yes and a
					// tenantId_ other than -1.
					Pop();
					
					if(select_ == 0 && tenantId_ != -1){
						game.Tenant td = udat_.tenants_[tenantId_];
						
						td.DestructTenant();
					}

				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					return Pop();
				}
				
			}else if(type_ == TYPE_TENANT_INITBUILD){
				
				if(frame_ == 1){
					apdat_.PlayJingle(18);
				}
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))){
					
					// The first press skips to frame 60 and a later press closes.
					if(frame_ < 60){
						frame_ = 60;
					}else if(frame_ >= 60){
						return Pop();
					}
					
				}
				
				return true;
				
			}else if(type_ == TYPE_TEAM_INFO){
				
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_UP)){
					// page_ cycles through 0..3. Only page 3 browses battle records, with an 8-row
					// scroll window, and select_ is left alone when there are no records.
					page_ = (((page_ - 1) + 4))%4;
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_DOWN)){
					page_ = (((page_ + 1)))%4;
				}
				
				if(page_ == 3){
					int s = udat_.tpplay_battleRecode.Size();
					if(s > 0){
						if(canvas_.CheckKeyRepeat(Canvas.BUTTON_LEFT)){
							select_ = (((select_ - 1) + s))%s;
						}
						if(canvas_.CheckKeyRepeat(Canvas.BUTTON_RIGHT)){
							select_ = (((select_ + 1)))%s;
						}
						
						int view_max = 8;
						if(scrollValue_ > select_){
							scrollValue_ = select_;
						}
						
						if(scrollValue_+view_max <= select_){
							scrollValue_ = select_ - view_max+1;
						}
					}
				}
				
				
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1)){
					return Pop();
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					return Pop();
				}
				
			}else if(type_ == TYPE_TICKET_PRICE){
				
				if(dialog_ != null){
					
					int r = dialog_.result_;
					dialog_ = null;
					
					// Yes restores value1_, the price compared at the back button, and closes.
					if(r == 0){//はい
						
						udat_.ticketPrice_ = value1_;
						
						return Pop();
					}
				}
				
				int st = udat_.GetStandartTicketPrice(apdat_.frmSoccer_.GetEvaCumstomer(false));//標準
				int min = 1000;//最小
				// The maximum rises 2000 per team rank from 3000, is capped at 20000 and is
				// rounded down to a thousand. Rank 4 gives 11000; rank 9 gives 21000, which is
				// capped to 20000.
				int max = udat_.teamEvaRank_*2000+3000;//高い
				
				max = AppData.ClampMax( max, 20000 );
				max -= max%1000;
				
				//ボタンアニメ
				if(udat_.kt_[3] > 0){
					udat_.kt_[3]--;
				}
				if(udat_.kt_[4] > 0){
					udat_.kt_[4]--;
				}
				
				int zae = udat_.ticketPrice_;
				// LEFT raises the price by 1000 and RIGHT lowers it, within min and max.
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_LEFT)){
					udat_.ticketPrice_ = AppData.ClampMax( udat_.ticketPrice_+1000, max );
				}
				if(canvas_.CheckKeyRepeat(Canvas.BUTTON_RIGHT)){
					udat_.ticketPrice_ = AppData.ClampMin( udat_.ticketPrice_-1000, min );
				}
				
				// When the price changed, the pressed side's kt_ counter is set to 5. The counters
				// above then count it back down one per frame.
				if(zae != udat_.ticketPrice_){
					if(canvas_.CheckKeyRepeat(Canvas.BUTTON_LEFT)){
						udat_.kt_[3] = 5;
					}
					if(canvas_.CheckKeyRepeat(Canvas.BUTTON_RIGHT)){
						udat_.kt_[4] = 5;
					}
				}
				
				if(zae != udat_.ticketPrice_){
					
					// The message is chosen by how far the price is under the standard. For
					// example, standard 5000 and price 3000 give 2000, which falls in the
					// 800..2399 band.
					int a = st-udat_.ticketPrice_;
					
					if(a >= 2400){
						SetTicketWindowBtmMsg( "安すぎでないでしょうか。" );
					}else if(a >= 800){
						SetTicketWindowBtmMsg( "お買い得な値段ですね。" );
					}else if(a >= -800){
						SetTicketWindowBtmMsg( "適正価格だと思います。" );
					}else if(a >= -2400){
						SetTicketWindowBtmMsg( "少し高い気がします…。" );
					}else{
						SetTicketWindowBtmMsg( "高すぎです！" );
					}
				}
				
				// BUTTON_1 or soft label 24 keeps the new price. The back button asks for
				// confirmation only when the price differs from value1_.
				if(canvas_.CheckKeyPulse(Canvas.BUTTON_1) || apdat_.IsPushSoftLabel(24)){
					return Pop();
				}else if(apdat_.IsPushSoftLabel(2)){//SL_BUTTON2
					
					if(udat_.ticketPrice_ != value1_){
						
						dialog_ = MakeDialog( "チケットの価格を<br>変更せずに戻りますか", BUTTONSTR_HAI_IIE );
						return Push(dialog_);
					}else{
						return Pop();
					}
				}
				
			}else if(type_ == TYPE_FADE_OUT){
				
				// After SCENE_CHANGE_TIME[value1_] frames, the game form goes to state 2 and the
				// fade closes.
				if(frame_ >= SCENE_CHANGE_TIME[value1_] ){
					apdat_.frmGame_.ChangeState( 2 );
					return Pop();
				}
				
			}else if(type_ == TYPE_FADE_IN){
				
				// The fade-in resets the game form and closes on its first update.
				apdat_.frmGame_.ChangeState(0);
				apdat_.frmGame_.SetAllDraw();
				return Pop();
				
			}else{
				return Update3();
			}
			
			return true;
		}
		
	}
}
