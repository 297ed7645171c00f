/*
 * Runs the game's integer-array scripts and keeps a per-frame list of objects to draw.
 * ExecuteScript reads the first element of a command to pick an action and replaces argument
 * references in the rest. It then changes save data, records, popups or the form stack, and may
 * return the form it created. CheckTermScript evaluates condition arrays, either one at a time or
 * as a list in which all must pass. GetDelayId and GetDelayScript turn a script array into a
 * numeric id and back, searching events before sponsors. ClearZSortObjects, InsertGameObject and
 * DrawZSortObjects share gameObjects_ and gameObjectSize_: each frame clears the count, inserts
 * rows, then draws them in insertion order, filtered by type bits.
 */
using System;


using java.lang;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using data;
using form;
using net;
using system.form;
using friend;
using bririlin.unity.graphics;
namespace main
{
		public partial class AppData:SaveRecorder
		{
				//============================================================
				///
				/// @breif スクリプトの実行
				///
				/// @param scr   実行するスクリプト
				///
				//============================================================
				public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi, int[][] script)
				{
				
						// A null or empty script does nothing and returns null, before any
						// argument substitution or switch is reached.
						if (scr == null || scr.Length == 0)
						{
								return null;
						}

						// form stays null unless the chosen command stores a form in it, and it is
						// what the method returns.
						SubForm form = null;

						// The command type comes from element 0, which the substitution loop below
						// never touches, so a type can't come from an argument reference.
						int type = scr[0];

						TeamData tdat = null;
						TenantData tenantData = null;
						// 整数引数
						int[] script2 = new int[scr.Length];
						// Substitution works on a fresh copy, so the caller's array keeps its
						// reference markers and can be run again with other arguments.
						JSystem.Arraycopy(scr, 0, script2, 0, script2.Length);
						for (int i = 1; i < script2.Length; i++)
						{
								// Values at or below -2147483549 are argument references rather
								// than literals. argNo is their distance from int.MinValue, so
								// references cover argi[0] to argi[99]. For example, -2147483648
								// reads argi[0] and -2147483646 reads argi[2].
								if (script2[i] <= -2147483549)
								{
										int argNo = script2[i] - int.MinValue;
										// The debug dialogs only report a null argi or an
										// out-of-range number. They don't skip the read at the end
										// of the loop, which still indexes argi.
										if (Config.DEBUG)
										{
												if (argi == null)
												{
														Dialog dialog = new Dialog(0, "ｴﾗｰ");

														dialog.SetText("スクリプトの実行に失敗しました。整数引数への参照が null です。");
														dialog.Show();
												}
												else if (argi.Length <= argNo)
												{
														Dialog dialog = new Dialog(0, "ｴﾗｰ");

														dialog.SetText("スクリプトの実行に失敗しました。整数引数への参照番号が範囲外です。" + argNo + "/" + argi.Length);
														dialog.Show();
												}
										}
										script2[i] = argi[argNo];
								}
						}
				
						// From here every case reads the substituted copy, so scr[1] and the
						// elements after it hold real values.
						scr = script2;
				
						// Types 2, 4, 18 and 26 to 32 have empty cases here and are handled by the
						// if chain after the switch. A type with no case at all, such as 5 or 42,
						// changes nothing and returns null.
						switch (type)
						{
								// お金処理
								case 0:
								{
										// A negative amount is subtracted as its absolute value
										// with reason code 5 and shows no popup. Zero and positive
										// amounts are added and announce popup 0 with the amount
										// formatted by MyFormBase.YEN. Example: -30 calls
										// SubMoney(30, 5).
										if (scr[1] < 0)
										{
												SubMoney(-scr[1], 5);
										}
										else
										{
												AddMoney(scr[1], 5);
												AddPopupMessage(
																0,
																MyFormBase.YEN("万", scr[1]));
										}
								}
										break;

								// イベント起動
								case 1:
								{
										// The form from ExecEvent is only returned to the caller;
										// this case doesn't push it.
										form = ExecEvent(scr[1], args, argi);
								}
										break;

								// 会話システム
								case 2:
								{
								}
										break;


								// 開幕ｷｯｸｵﾌ通信
								case 3:
								{
										// The notice dialog is pushed before the news form, so the
										// two go onto the form stack in that order.
										Push(SubForm.MakeDialog("開幕ｷｯｸｵﾌ通信<br>が発行されました"));
										form = SubForm.MakeNews(scr[1], args);
										Push(form);
								}
										break;

								// イベントメッセージ
								case 4:
								{
								}
										break;


								// ウェイト
								case 6:
								{
										// scr[1] is handed to MakeWait, and the wait form is both
										// pushed and returned.
										form = SubForm.MakeWait(scr[1]);
										Push(form);
								}
										break;
						
								// フラグ重ね処理付きイベント実行
								case 7:
								{
										// scr[1] is a bit mask OR-ed into save_.ints[7]. For
										// example, ints[7] = 5 (binary 101) and scr[1] = 3 (011)
										// leave 7 (111). Bits already set stay set.
										save_.ints[7] |= scr[1];
								}
										break;

								// フラグOFF処理付きイベント実行
								case 8:
								{
										// Passes the same kind of mask to BitUtil.Off on
										// save_.ints[7], the counterpart of the OR in case 7.
										save_.ints[7] = BitUtil.Off(save_.ints[7], scr[1]);
								}
										break;


								// ｵﾌｧｰを入手
								case 9:
								{
										// In cases 9 to 17 and 19, -1 in scr[1] means no target
										// and the case is skipped. Any other value must be a valid
										// uid or index into the matching array.
										if (scr[1] != -1)
										{
												PlayerData pdat = UserData.GetPlayerDataFromUid(scr[1]);
												// The popup is shown only when the uid resolves to a
												// player; an unknown uid passes silently.
												if (pdat != null)
												{
														AddPopupMessage(
																5,
																pdat.GetFullName() + "");
												}
										}
								}
										break;

								// ｽｶｳﾄを取得
								case 10:
								{
										if (scr[1] != -1)
										{
												// Sets the entry to state 1, then queues popup 27
												// only if ChExistPopup finds none already queued, so
												// several scripts in a row yield one notice.
												SupervisorData sdata = svisorData_[scr[1]];
												sdata.ChangeState(1);
												if (ChExistPopup(
																27) == false)
												{
														AddPopupMessage(
																27, null);
												}
										}
								}
										break;


								// ﾌｫﾒｰｼｮﾝを取得
								case 11:
								{
										if (scr[1] != -1)
										{
												// Only the state changes here; no popup or event
												// flag follows.
												FormationData fdata = formationData_[scr[1]];
												fdata.ChangeState(1);
										}
								}
										break;


								// ﾃﾅﾝﾄを取得(施設)
								case 12:
								{
										if (scr[1] != -1)
										{
												// tenantData is a method-level local shared by cases
												// 12, 20, 21 and 22, and each of them assigns it
												// before use. This case announces popup 25 with the
												// tenant name.
												tenantData = tenantData_[scr[1]];
												tenantData.ChangeState(1);
												AddPopupMessage(25, tenantData.name_);
												// The check keeps event flag 4 from being set again
												// when it is already on.
												if (udat_.ChEventFlg(4) == false)
												{
														udat_.OnEventFlg(4);
												}
										}
								}
										break;


								//  応援活動を取得
								case 13:
								{
										if (scr[1] != -1)
										{
												// Follows the same pattern as case 12, with popup 26
												// and event flag 2.
												FanActData fanactData = fanActData_[scr[1]];
												fanactData.ChangeState(1);
												AddPopupMessage(26,
																fanactData.name_);
												if (udat_.ChEventFlg(2) == false)
												{
														udat_.OnEventFlg(2);
												}
										}
								}
										break;

								// クエストを取得
								case 14:
								{
										if (scr[1] != -1)
										{
												// A quest unlock shows popup 24 with the name but
												// sets no event flag.
												TrainingData training = trainingData_[scr[1]];
												training.ChangeState(1);
												AddPopupMessage(24, training.name_ + "");
										}
								}
										break;

								//  ｽﾎﾟﾝｻｰを取得
								case 15:
								{
										if (scr[1] != -1)
										{
												SponsorData sponsor = sponsorData_[scr[1]];
												// State is raised to 1 only from 0, so a sponsor
												// already in a later state isn't moved back. Popup
												// 23 and flag 32 still run either way.
												if (sponsor.state_ == 0)
												{
														sponsor.ChangeState(1);
												}
												if (ChExistPopup(
																23) == false)
												{
														AddPopupMessage(23,
																null);
												}

												if (udat_.ChEventFlg(32) == false)
												{
														udat_.OnEventFlg(32);
												}

										}
								}
										break;

								// ﾊﾟｽﾜｰﾄﾞを取得
								case 16:
								{
										if (scr[1] != -1)
										{
												QuestMatchData qmdat = qmData_[scr[1]];
												// Uses the same guard as case 15: state 1 only from
												// 0, popup 7 at most once while queued, and event
												// flag 8.
												if (qmdat.state_ == 0)
												{
														qmdat.ChangeState(1);
												}
												if (ChExistPopup(
																7) == false)
												{
														AddPopupMessage(7,
																null);
												}

												if (udat_.ChEventFlg(8) == false)
												{
														udat_.OnEventFlg(8);
												}

										}
								}
										break;

								// 資金提供会社を取得
								case 17:
								{
										if (scr[1] != -1)
										{
												TradeData tdata = tradeData_[scr[1]];
												// An entry already in state 2 is left alone
												// entirely, with no state change, popup 4 or flag
												// 16. Any other state, including 1, is set to 1.
												if (tdata.state_ != 2)
												{
														tdata.ChangeState(1);
														if (ChExistPopup(
																		4) == false)
														{
																AddPopupMessage(
																		4,
																		null);
														}

														if (udat_.ChEventFlg(16) == false)
														{
																udat_.OnEventFlg(16);
														}
												}
										}
								}
										break;

								// 資金提供会社を取得ｲﾍﾞﾝﾄ
								case 18:
								{
								}
										break;

								// ﾘｰｸﾞ取得
								case 19:
								{
										if (scr[1] != -1)
										{
												// A league unlock sets state 1, shows popup 6 with
												// the league name and sets event flag 1.
												LeagueData ldata = leagueData_[scr[1]];
												ldata.ChangeState(1);
												AddPopupMessage(
														6, ldata.name_);
												if (udat_.ChEventFlg(1) == false)
												{
														udat_.OnEventFlg(1);
												}
										}
								}
										break;


								// ｽﾀｼﾞｱﾑを取得
								case 20:
								{
										// Cases 20 to 22 ignore scr[1] and unlock a fixed tenant
										// id, each with popup 39 and event flag 4.
										tenantData = tenantData_[TenantData.TENANT_ID_STADIUM];

										tenantData.ChangeState(1);
										AddPopupMessage(39, tenantData.name_);

										if (udat_.ChEventFlg(4) == false)
										{
												udat_.OnEventFlg(4);
										}
								}
										break;


								// 訓練場(ｽﾌﾟﾚｯﾄﾞ)を取得
								case 21:
								{

										tenantData =
												tenantData_[TenantData.TENANT_ID_TRAININGAREA_SPRED];

										tenantData.ChangeState(1);
										AddPopupMessage(39, tenantData.name_);

										if (udat_.ChEventFlg(4) == false)
										{
												udat_.OnEventFlg(4);
										}
								}
										break;

								// 訓練場(ﾉｰﾏﾙ)を取得
								case 22:
								{
										tenantData = tenantData_[TenantData.TENANT_ID_TRAININGAREA];
										tenantData.ChangeState(1);
										AddPopupMessage(39, tenantData.name_);

										if (udat_.ChEventFlg(4) == false)
										{
												udat_.OnEventFlg(4);
										}
								}
										break;


								// 研究ポイントを加算
								case 23:
								{
										// ｽﾎﾟｰﾂ部門
										udat_.AddResearchPoint(0, scr[1]);
								}
										break;

								// 研究ポイントを加算2
								case 24:
								{
										// Cases 23 and 24 add scr[1] to research categories 0 and
										// 1; neither shows a popup.
										udat_.AddResearchPoint(1, scr[1]);
								}
										break;

								// 勝利ﾎﾞｰﾅｽを指定額絶対値指定
								case 25:
								{
										// Adds scr[1] coins with reason code 15 and no popup.
										AddCoin(scr[1], 15);
								}
										break;


								// Cases 26 to 32 do their work after the switch, in the loops over
								// team members.
								case 26:
								{
								}
										break;

								case 27:
								{
								}
										break;

								case 28:
								{
								}
										break;

								case 29:
								{
								}
										break;

								case 30:
								{
								}
										break;

								case 31:
								{
								}
										break;

								case 32:
								{
								}
										break;
								// ｱｲﾄﾞﾙｶﾃｺﾞﾘを指定ﾀｲﾌﾟの値を指定額絶対値指定
								case 33:
								{
										// The raw scr[1] is converted by GetDispParamToEva for
										// category 0, and the converted value is added. The popup,
										// 15 for gains and 16 for losses, is chosen by the sign of
										// the converted value but shows the raw scr[1].
										int dispParam = FanActData.GetDispParamToEva(scr[1],
												0);
										FanActData.AddFanParam(dispParam, 0);
										if (dispParam >= 0)
										{
												AddPopupMessage(15,
														scr[1] + "");
										}
										else
										{
												AddPopupMessage(16,
														scr[1] + "");
										}
								}
										break;

								//  ﾌｧｯｼｮﾝｶﾃｺﾞﾘを指定ﾀｲﾌﾟの値を指定額絶対値指定
								case 34:
								{
										// This is the category 1 version of case 33, with popups
										// 17 and 18.
										int dispParam = FanActData.GetDispParamToEva(scr[1],
												1);
										FanActData.AddFanParam(dispParam,
												1);
										if (dispParam >= 0)
										{
												AddPopupMessage(17,
														scr[1] + "");
										}
										else
										{
												AddPopupMessage(18,
														scr[1] + "");
										}
								}
										break;
								//  ｽﾎﾟｰﾂｶﾃｺﾞﾘを指定ﾀｲﾌﾟの値を指定額絶対値指定
								case 35:
								{
										// This is the category 2 version of case 33, with popups
										// 19 and 20.
										int dispParam = FanActData.GetDispParamToEva(scr[1],
												2);
										FanActData.AddFanParam(dispParam,
												2);
										if (dispParam >= 0)
										{
												AddPopupMessage(19,
														scr[1] + "");
										}
										else
										{
												AddPopupMessage(20,
														scr[1] + "");
										}
								}
										break;
				
								// ﾌｧﾝ獲得
								case 36:
								{
								}
										break;

								// 名刺画面の表示
								case 37:
								{
										// Cases 37, 38, 41, 43, 44, 46, 50 and 57 just push a
										// SubForm with a fixed screen number. All of them except
										// 57 also return it.
										form = new SubForm(61);
										Push(form);
								}
										break;

								// 選手獲得画面の表示
								case 38:
								{
										form = new SubForm(82);
										Push(form);
								}
										break;
				
								// 指定IDの選手獲得画面を表示
								case 39:
								{
										form = new SubForm(81);
										// value1_ carries the player id into the acquisition
										// screen.
										form.value1_ = scr[1];
										Push(form);
								}
										break;

								// 獲得作戦に評価値を指定
								case 40:
								{
										// The evaluation change always goes to team 0. Popup 21 or
										// 22 is picked by the sign of scr[1], with zero counting
										// as a gain.
										tdat = tData_[0];
										tdat.AddTeamEva(scr[1]);

										if (scr[1] >= 0)
										{
												AddPopupMessage(21,
														scr[1] + "");
										}
										else
										{
												AddPopupMessage(22,
														scr[1] + "");
										}
								}
										break;

								// 今月の予定の表示
								case 41:
								{
										form = new SubForm(85);
										Push(form);
								}
										break;

								// 次のﾏｯﾁの表示
								case 43:
								{
										form = new SubForm(105);
										Push(form);
								}
										break;

								case 44:
								{
										form = new SubForm(106);
										Push(form);
								}
										break;
				
								// ｱｲﾃﾑ屋
								case 45:
								{
									// Cases 45, 47 and 49 each turn on a pair of event flags and
									// queue popup 45, whose translated template gets the shop name
									// substituted. They share UserData.POPUP_WAIT[45] and 60 and
									// differ only in the last argument: 1, 2 or 0.
									udat_.OnEventFlg(64);
											
									udat_.OnEventFlg(128);
											
									// 待ち時間を表示
									string str = Language.TranslateText(UserData.POPUP_MEM[45], true);
									str = StringUtil.Replace(str,"ｱｲﾃﾑ屋");
									AddPopupMessage(45, str,
										UserData.POPUP_WAIT[45], 60,1);
															
								}
								break;
							
								// アイテム購入画面の表示
								case 46:
								{
									form = new SubForm(95);
									Push(form);
								}
								break;
							
								// ｺｲﾝ購入画面の表示
								case 47:
								{
									udat_.OnEventFlg(256);
											
									udat_.OnEventFlg(512);
											
									// 待ち時間を表示
									string str = Language.TranslateText(UserData.POPUP_MEM[45], true);
									str = StringUtil.Replace(str,"ｺｲﾝｼｮｯﾌﾟ");
									AddPopupMessage(45, str,
										UserData.POPUP_WAIT[45], 60,2);
								}
									break;

								case 48 :
									// The billing form is pushed but not stored in form, so this
									// type returns null.
									Push(new BillingForm(2));
									break;
							
								// ﾗｯｷｰﾀｰｹﾞｯﾄ店
								case 49:
								{
									udat_.OnEventFlg(1024);
											
									udat_.OnEventFlg(2048);
											
									// 待ち時間を表示
									string str = Language.TranslateText(UserData.POPUP_MEM[45], true);
									str = StringUtil.Replace(str,"ﾗｯｷｰﾀｰｹﾞｯﾄ店");
									AddPopupMessage(45, str,
										UserData.POPUP_WAIT[45], 60,0);
								}
								break;
								
								// ﾌﾚﾝﾄﾞ招待ﾊｰﾄ画面の表示
								case 50:
								{
									form = new SubForm(97);
							      Push(form);
								}
								break;

								// お金処理
								case 51:
								{
										if (scr[1] < 0)
										{
												// Works like case 0 but with reason code 2 and popup
												// 1; case 52 uses code 5 and popup 2.
												SubMoney(-scr[1], 2);
										}
										else
										{
												AddMoney(scr[1], 2);
												AddPopupMessage(1, MyFormBase.YEN("万", scr[1]));
										}
								}
								break;

								// お金処理
								case 52:
								{
										if (scr[1] < 0)
										{
												SubMoney(-scr[1], 5);
										}
										else
										{
												AddMoney(scr[1], 5);
												AddPopupMessage(2, MyFormBase.YEN("万", scr[1]));
										}
								}
								break;

								// ﾗﾝｸ指定のｱｲﾃﾑ画面を表示
								case 53:
								{
										form = new SubForm(42);
										// scr[2] is a rank that GetItemFromRank resolves to an
										// item, whose id goes into value2_. scr[1] goes into
										// value1_ unchanged.
										ItemData item = udat_.GetItemFromRank(scr[2]);
										form.value1_ = scr[1];
										form.value2_ = item.id_;
										Push(form);
								}
								break;

								// 指定IDのｱｲﾃﾑ画面を表示
								case 54:
								{
										form = new SubForm(42);
										form.value1_ = scr[1];
										// Works like case 53, except that scr[2] is already the
										// item id.
										form.value2_ = scr[2];
										Push(form);
								}
								break;

								// 指定IDのｱｲﾃﾑを入手
								case 55:
								{
										ItemData item = itemData_[scr[1]];
										// The popup text is built from template 40 with the item
										// name before AddItem is called.
										string str = StringUtil.Replace(Language.TranslateText(UserData.POPUP_MEM[40], true), item.name_);
										AddPopupMessage(40, str, 1, 60, UserData.POPUP_CHARAID[40]);
										item.AddItem();
								}
								break;

								// ﾗﾝｸ指定のｱｲﾃﾑを入手
								case 56:
								{
										// Works like case 55, with the item chosen by the rank in
										// scr[1].
										ItemData item = udat_.GetItemFromRank(scr[1]);
										string str = StringUtil.Replace(Language.TranslateText(UserData.POPUP_MEM[40], true), item.name_);
										AddPopupMessage(40, str, 1, 60, UserData.POPUP_CHARAID[40]);
										item.AddItem();
								}
								break;

								case 57:
								{
										Push(new SubForm(99));
								}
								break;

								// ﾌﾚﾝﾄﾞ登録
								case 58:
								{
										// Without a friend id, the friend form is pushed and event
										// 268 runs only when ISForShenHe is off and useMScript is
										// on; otherwise nothing happens. The form ExecEvent
										// returns is discarded. With an id, connection mode 2
										// starts instead.
										if (FriendData.GetInstance().AlreadyGetFriendId() == false)
										{
												if (!GameDefines.ISForShenHe && GameDefines.useMScript)
												{
														FriendForm friendForm = new FriendForm(0);
														friendForm.friend_ = null;
														friendForm.value1_ = 1;
														Push(friendForm);
														ExecEvent(268, null, null);
												}
										}
										else
										{
												frmGame_.SetConnThread(2);
										}
								}
								break;

								case 61:
								{
										// Case 61 starts connection mode 2 unconditionally; case
										// 59 starts mode 3 and sets event flag 4096.
										frmGame_.SetConnThread(2);
								}
								break;

								case 59:
								{
										frmGame_.SetConnThread(3);
										udat_.OnEventFlg(4096);
								}
								break;
								
								case 60:
								{
										// The bonus grows by 2 for each step of sysSave_.ints[63]
										// above 1 and is passed to Clamp with 10 and 20. For
										// example, ints[63] = 4 gives 10 + 3*2 = 16 coins, added
										// with reason code 14 and shown in popup 48.
										int bonnusCoin = Clamp(10  + (sysSave_.ints[63]-1)*2,
										10, 20);
										AddCoin(bonnusCoin, 14);
										AddPopupMessage(48, "" + bonnusCoin);
								}
								break;
						}
				
						if (type == 2)
						{
								// For talk scripts, elements from index 2 on are indices into
								// EventData.stringTable_. Each string has args substituted, and
								// the results are joined with tabs and replace args. Example: {2,
								// 5, 10, 11} sends table[10] and table[11], tab-separated, to talk
								// 5. With only two elements the original args pass through.
								if (scr.Length > 2)
								{
										string buf = "";
										for (int j = 2; j < scr.Length; j++)
										{
												if (j != 2)
												{
														buf += "\t";
												}

												string text = EventData.stringTable_[scr[j]];
												buf += StringUtil.Replace(text, args);
										}
										args = buf;
								}

								form = SubForm.MakeTalkForm(scr[1], args);
								Push(form);
						}
						else if (type == 4)
						{
								if (scr.Length > 2)
								{
										string buf = "";
										for (int j = 2; j < scr.Length; j++)
										{
												if (j != 2)
												{
  														buf += "\t";
												}

												string text = EventData.stringTable_[scr[j]];
												buf += StringUtil.Replace(text, args);
										}
										args = buf;
								}

								// Uses the same joining as type 2, but scr[1] picks an entry of
								// eventMsgs_ for MakeEvent.
								form = SubForm.MakeEvent(eventMsgs_[scr[1]], args);
								Push(form);
						}
						else if (type == 18)
						{
								// Type 18 sets state 1 on every trade whose tradeGroup_ equals
								// scr[1], without case 17's state check, and queues popup 3 once.
								for (int i = 0; i < tradeData_.Length; i++)
								{
										TradeData tdata = tradeData_[i];
										if (tdata.tradeGroup_ == scr[1])
										{
												tdata.ChangeState(1);
												if (ChExistPopup(3) == false)
												{
														AddPopupMessage(3, null);
												}
										}
								}
						}

						// 経験値を+
						else if (type == 26)
						{
								// Types 26 to 32 apply scr[1] to every player in memberPDataist_
								// and then show one popup. Types 27 to 31 pass parameter kinds 1
								// to 5 to AddPhysicalParam, 26 adds experience and 32 adds aura
								// points. An empty member list still shows the popup.
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddExp(scr[1], true);
								}

								AddPopupMessage(8, scr[1] + "");
						}

						// 体力を+
						else if (type == 27)
						{
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddPhysicalParam(scr[1], 1);
								}

								AddPopupMessage(9, scr[1] + "");
						}

						// 耐久充電を+
						else if (type == 28)
						{
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddPhysicalParam(scr[1],
												2);
								}

								AddPopupMessage(10, scr[1] + "");
						}

						// 加速を+
						else if (type == 29)
						{
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddPhysicalParam(scr[1],
												3);
								}

								AddPopupMessage(11, scr[1] + "");
						}

						// 移動スピードを+
						else if (type == 30)
						{
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddPhysicalParam(scr[1],
												4);
								}

								AddPopupMessage(12, scr[1] + "");
						}

						else if (type == 31)
						{
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddPhysicalParam(scr[1],
												5);
								}

								AddPopupMessage(13, scr[1] + "");
						}

						// ｵｰﾗ値を+
						else if (type == 32)
						{
								for (int i = 0; i < udat_.memberPDataist_.Size(); i++)
								{
										PlayerData pdat = (PlayerData)udat_.memberPDataist_.ElementAt(i);
										pdat.AddAuraPoint(scr[1], false);
								}

								AddPopupMessage(14, scr[1] + "");
						}

						// Forms pushed above are already on the stack; returning one only lets the
						// caller keep a handle to it.
						return form;
				}
				
				//============================================================
				///
				/// @breif スクリプトの判定
				///
				/// @param terms   条件
				///
				//============================================================
				public bool CheckTermScript(int[][] terms)
				{
						// 成立するかどうか
						bool ret = true;

						// Every condition must pass, and the loop stops at the first false one. An
						// empty array passes, since ret starts true.
						for (int i = 0; i < terms.Length; i++)
						{
								ret = CheckTermScript(terms[i]);
								if (!ret)
								{
										break;
								}
						}
		
						return ret;
				}

				//============================================================
				///
				/// @breif スクリプトの判定
				///
				/// @param terms   条件
				///
				//============================================================
				public bool CheckTermScript(int[] terms)
				{
						// 判定するデータ
						long num = 0;

						// Layout: arg[0] is an invert flag (1 inverts), arg[1] is the condition
						// type, and arg[2] onward are the operands.
						int[] arg = terms;
						int type = arg[1];
						// ofs marks where the optional range operands start for types that fill
						// num.
						int ofs = 2;

						// 成立するかどうか
						bool ret = true;

						switch (type)
						{
								case 0:
										// Type 0 always fails, or passes when inverted by arg[0].
										ret = false;
										break;

								case 1:
										// Types 1, 3, 4 and 5 only load num, and the range test
										// after the switch decides. The stored month, week and day
										// get 1 added, so a stored month of 4 compares as 5.
										num = save_.lngs[0];
										break;

								case 2:
										// ofs advances past the event id, so any further operands
										// are range-tested against num, which stays 0 for this
										// type.
										ret = CheckAlreadyEvent(arg[ofs++]);
										break;

								// 現在の月
								case 3:
										num = save_.ints[1] + 1;
										break;

								// 現在の週
								case 4:
										num = save_.ints[2] + 1;
										break;

								// 現在の日
								case 5:
										num = save_.ints[3] + 1;
										break;

								// 現在のチーム評価でプレー時間をチェック(プレーの初手に発現)
								case 6:
										// Uses integer division: game_sec 13 gives 13/6 = 2, which
										// passes only when arg[2] is 2. Cases 6 to 13, 15 to 26,
										// 28 and 29 return directly and never read the invert flag
										// arg[0].
										if (frmSoccer_.game_sec/(6) == arg[2])
										{
											return true;
										}
										return false;

								// リーグ順位(’１位’の時は'２'をいれる。'５位'の時は'４位以内’という条件を作るイメージ'１位以内'という条件は存在しない)
								case 7:
										// Passes when the rank index plus 1 is at least arg[2].
										// For example, index 3 with arg[2] = 2 passes, since 4 >=
										// 2.
										int rank = udat_.GetRankIndex();
										if (rank + 1 >= arg[2])
										{	
											return true;
										}
										return false;


								// リーグ戦の勝敗トレーニング（すべてここに当てはまる）
								case 8:
										// Sums matchResult_ entries 0 to 2, which cases 9 to 11
										// read one at a time.
										int total = udat_.matchResult_[0]
												+ udat_.matchResult_[1]
												+ udat_.matchResult_[2];
										if (total >= arg[2])
										{	
											return true;
										}
										return false;

								// リーグ戦の戦績「勝ち」
								case 9:
										int win = udat_.matchResult_[0];
										if (win >= arg[2])
										{	
											return true;
										}
										return false;

								// リーグ戦の戦績「敗け」
								case 10:
										int lose = udat_.matchResult_[1];
										if (lose >= arg[2])
										{	
											return true;
										}
										return false;

								// リーグ戦の戦績「引分け」
								case 11:
										int draw = udat_.matchResult_[2];
										if (draw >= arg[2])
										{	
											return true;
										}
										return false;

								// 応援ﾐｭｰｼﾞｯｸを使ったときの応援活動評価地
								case 12:
										// The category 0 evaluation is converted by
										// GetFanDispParam before it is compared with arg[2].
										int music_eva = FanActData.GetFanDispParam(
													FanActData.GetFanEva(0),
													0);
										if (music_eva >= arg[2])
										{	
											return true;
										}
										return false;

								// 全選手評価(arg[2]評価ｶﾃｺﾞﾘタイプ arg[3]：条件数値)
								case 13:
										// arg[2] selects the fanCategoryNum_ entry and arg[3] is
										// the minimum.
										if (udat_.fanCategoryNum_[arg[2]] >= arg[3])
										{	
											return true;
										}
										return false;

								case 14:
										// Type 14 breaks out here and is handled after the switch.
										break;

								// アイドルイベントでアイドルキューブを獲得したか
								case 15:
										if (CheckAlreadyEvent(arg[2]))
										{	
											return true;
										}
										return false;

								// スポーツ研究ポイントの累計値をチェック
								case 16:
										// Cases 16 to 18 compare GetResearchPoint for categories 0
										// to 2, while cases 19 to 21 read researchPointTotal_
										// directly.
										if (udat_.GetResearchPoint(0) 
										>= arg[2])
										{	
											return true;
										}
										return false;

								// ゲーム研究ポイントの累計値をチェック
								case 17:
										if (udat_.GetResearchPoint(1) 
										>= arg[2])
										{	
											return true;
										}
										return false;
								// 世界由来の研究所ポイントの累計値をチェック
								case 18:
										if (udat_.GetResearchPoint(2) 
										>= arg[2])
										{	
											return true;
										}
										return false;
								// スポーツ研究ポイントの累計値をチェック
								case 19:
										if (udat_.researchPointTotal_[0] >= arg[2])
										{	
											return true;
										}
										return false;

								// ゲーム研究ポイントの累計値をチェック
								case 20:
										if (udat_.researchPointTotal_[1] >= arg[2])
										{	
											return true;
										}
										return false;

								// 世界の研究所ポイントの累計値をチェック
								case 21:
										if (udat_.researchPointTotal_[2] >= arg[2])
										{	
											return true;
										}
										return false;

								// リーグ総戦績の条件
								case 22:
										// arg[2] picks the league, and the threshold is fixed at
										// 100 rather than taken from the operands.
										if (leagueData_[arg[2]].temp_mapAchiveValue_ >= 100)
										{	
											return true;
										}
										return false;

								// ﾁｪｯｸしたい年度が選択されているか
								case 23:
										if (sysSave_.ints[46] == arg[2])
										{	
											return true;
										}
										return false;

								// ﾁｪｯｸしたい章が選択されているか
								case 24:
										if (sysSave_.ints[50] == arg[2])
										{	
											return true;
										}
										return false;

								// ﾁｪｯｸしたい勢力が選択されているか
								case 25:
										// Only the last decimal digit of sysSave_.ints[46] is
										// compared, so 23 matches arg[2] = 3. Case 23 compares the
										// whole value.
										if (sysSave_.ints[46] % 10 == arg[2])
										{	
											return true;
										}
										return false;
								// ｼﾅﾘｵ全部ｸﾘｱ
								case 26:
										// Passes when sysSave_.ints[46] equals sysSave_.ints[51];
										// no operand is read.
										if (sysSave_.ints[46] == sysSave_.ints[51])
										{	
											return true;
										}
										return false;

								case 27:
										// Type 27 is handled after the switch.
										break;

								// 応援楽譜でｽﾎﾟｰﾂ表示にして得られる値をﾁｪｯｸ
								case 28:
										// Cases 28 and 29 compare sysSave_.ints[45] and ints[44]
										// with arg[2] for equality.
										if (sysSave_.ints[45]  == arg[2])
										{	
											return true;
										}
										return false;
								// 応援楽譜でｱｲﾄﾞﾙ表示にして得られる値をﾁｪｯｸ
								case 29:
										if (sysSave_.ints[44]  == arg[2])
										{	
											return true;
										}
										return false;
						}

						// ｶﾃｺﾞﾘの値をﾁｪｯｸするﾀｲﾌﾟ
						if (type == 14)
						{
								// Every fanCategoryNum_ entry must reach arg[2]: one short entry
								// fails, and an empty array passes.
								for (int i = 0; i < udat_.fanCategoryNum_.Length; i++)
								{
										if (udat_.fanCategoryNum_[i] < arg[2])
										{	
											return false;
										}
								}
								return true;
						}
						// ﾁｪｯｸしたい章のいずれかが選択されているか
						else if (type == 27)
						{
								// Passes if sysSave_.ints[50] equals any operand from arg[2] on;
								// with no operands it fails.
								for(int n = 2; n < arg.Length;n++)
								{
									if (sysSave_.ints[50]  == arg[n])
									{	
										return true;
									}
								}
								return false;
						}

						// This range test covers the types that loaded num and any unknown type.
						// arg[ofs] is the minimum and arg[ofs + 1], if present, the maximum.
						// Example: the month type with num 5 and operands 3, 6 passes, while a
						// single operand of 6 fails. With no operands, ret is kept.
						if (ret && ofs < arg.Length)
						{
								ret = arg[ofs] <= num
										&& (arg.Length <= ofs + 1 || num <= arg[ofs + 1]);
						}
						

						// Inversion is reached only by types 0 to 5 and by types with no case,
						// since every other type returns earlier.
						if (arg[0] == 1)
						{
								ret = !ret;
						}

						if (!ret)
						{
							return false;
						}
						
						return true;
				}

				//============================================================
				///
				/// @breif スクリプトの再生割込み
				///
				/// @param script   
				///
				//============================================================
				public int GetDelayId(int[][] script)
				{
						// Scripts are matched by reference, not content, so only the exact array
						// held by an event or sponsor is found. Events are searched first and
						// return their index; sponsors return 1000 plus theirs, so sponsor 3 gives
						// 1003.
						for (int i = 0; i < eventData_.Length; i++)
						{
								if (eventData_[i] != null && script == eventData_[i].execsScript_)
								{
										return i;
								}
						}
		
						for (int j = 0; j < sponsorData_.Length; j++)
						{
								if (sponsorData_[j] == null)
								{
										continue;
								}
								if (script == sponsorData_[j].execsScript_)
								{
										return 1000 + j;
								}
						}

						if (Config.PRINT)
								Log.Info("getDelayId:" + -1);

						// -1 means the script belongs to no event or sponsor.
						return -1;
				}

				//============================================================
				///
				/// @breif スクリプトの再生割込み
				///
				/// @param delayId   id
				///
				//============================================================
				public int[][] GetDelayScript(int delayId)
				{
						// Reverses GetDelayId: 1003 gives id 3 and sponsorData_[3], and 2000 or
						// above gives null. The encoding round-trips only while each table stays
						// under 1000 entries.
						int id = delayId % 1000;
						if (delayId < 1000)
						{
								return eventData_[id].execsScript_;
						}

						if (delayId < 2000)
						{
								return sponsorData_[id].execsScript_;
						}

						return null;
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の初期化
				///
				//============================================================		
				public void ClearZSortObjects()
				{
						// Only list 0 is reset. The rows keep their arrays and are overwritten by
						// the next inserts.
						for (int i = 0; i < 1; i++)
						{
								gameObjectSize_[i] = 0;
						}
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の登録
				///
				/// @param type   種類
				/// @param id     id
				/// @param depth  depth
				/// @param seb    seb
				/// @param frame  frame
				/// @param x      x
				/// @param y      y
				/// 
				//============================================================
				public void InsertGameObject(int type, int id, int depth, int seb, int frame, int x,
						int y)
				{
						// Overloads without img pass -1, those without dark pass false, and all of
						// them pass layer -1.
						InsertGameObject(type, id, depth, -1, seb, frame, x, y, false, -1);
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の登録
				///
				/// @param type   種類
				/// @param id     id
				/// @param depth  depth
				/// @param img    img
				/// @param seb    seb
				/// @param frame  frame
				/// @param x      x
				/// @param y      y
				/// 
				//============================================================
				public void InsertGameObject(int type, int id, int depth, int img, int seb, int frame,
						int x, int y)
				{
						InsertGameObject(type, id, depth, img, seb, frame, x, y, false, -1);
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の登録
				///
				/// @param type   種類
				/// @param id     id
				/// @param depth  depth
				/// @param seb    seb
				/// @param frame  frame
				/// @param x      x
				/// @param y      y
				/// @param dark    黒く描画
				/// 
				//============================================================
				public void InsertGameObject(int type, int id, int depth, int seb, int frame, int x,
						int y, bool dark)
				{
						InsertGameObject(type, id, depth, -1, seb, frame, x, y, dark, -1);
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の登録
				///
				/// @param type   種類
				/// @param id     id
				/// @param depth  depth
				/// @param img    img
				/// @param seb    seb
				/// @param frame  frame
				/// @param x      x
				/// @param y      y
				/// @param dark    黒く描画
				/// 
				//============================================================
				public void InsertGameObject(int type, int id, int depth, int img, int seb, int frame,
						int x, int y, bool dark)
				{
						InsertGameObject(type, id, depth, img, seb, frame, x, y, dark, -1);
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の登録
				///
				/// @param type   種類
				/// @param id     id
				/// @param depth  depth
				/// @param img    img
				/// @param seb    seb
				/// @param frame  frame
				/// @param x      x
				/// @param y      y
				/// @param dark    黒く描画
				/// @param layer    レイヤ描画の指定
				/// 
				//============================================================
				public void InsertGameObject(int type, int id, int depth, int img, int seb, int frame,
						int x, int y, bool dark, int layer)
				{
						// Every insert goes to list 0.
						int zlist = 0;

						int[][] list = gameObjects_[zlist];
						int idx = gameObjectSize_[zlist];

						// When the list is full it grows by 100 rows. Old rows are kept and new
						// rows get a 10-element array, so the grown list is reused across later
						// frames.
						if (list.Length <= idx)
						{

								int[][] newList = new int[list.Length + 100][];

								for (int i = 0; i < list.Length; i++)
								{
										newList[i] = list[i];
								}

								for (int i = list.Length; i < newList.Length; i++)
								{
										newList[i] = new int[10];
								}
								gameObjects_[zlist] = list = newList;
						}

						// Row layout read by DrawZSortObjects: 0 type, 1 id, 2 depth, 3 img, 4
						// seb, 5 frame, 6 x, 7 y, 8 dark as 0 or 1, 9 layer.
						int[] wk = list[idx];
						wk[0] = type;
						wk[1] = id;
						wk[2] = depth;
						wk[3] = img;
						wk[4] = seb;
						wk[5] = frame;
						wk[6] = x;
						wk[7] = y;
						wk[8] = (!dark) ? 0 : 1;
						wk[9] = layer;

						gameObjectSize_[zlist]++;
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の描画
				///
				/// @param g    グラフィックオブジェクト
				/// 
				//============================================================		
				public void DrawZSortObjects(Graphics g, int zlist)
				{
						// Draws the given list with GOBJTYPEBITS_ALL as the filter.
						DrawZSortObjects(g, zlist, GOBJTYPEBITS_ALL);
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の描画
				///
				/// @param g    グラフィックオブジェクト
				/// 
				//============================================================		
				public void DrawZSortObjects(Graphics g, bool offscreen)
				{
						// Always draws list 0 with GOBJTYPEBITS_ALL as the filter.
						DrawZSortObjects(g, 0, GOBJTYPEBITS_ALL);
				}

				//============================================================
				///
				/// @breif ゲームオブジェクト表示の描画
				///
				/// @param g    グラフィックオブジェクト
				/// @param typeBits    指定した種類だけを描画
				/// 
				//============================================================		
				public void DrawZSortObjects(Graphics g, int zlist, int typeBits)
				{

						Player person = null;
						int x, y;
						x = y = 0;
						
						MeshManager meshMan = g.GetMeshManager();

						int size = gameObjectSize_[zlist];
						int[][] list = gameObjects_[zlist];
						// Rows are drawn in insertion order. Their depth is handed to the mesh
						// manager before each row rather than sorted here.
						for (int i = 0; i < size; i++)
						{
								int[] wk = list[i];

								int type = wk[0];
								// Bit number type of typeBits decides whether a row draws. For
								// example, typeBits = 5 (binary 101) draws types 0 and 2 and skips
								// the rest.
								if (!BitUtil.Check(typeBits, 1 << (type)))
								{
										continue;
								}

								meshMan.SetDepth(wk[2]);

								switch (type)
								{
										case 0:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}

												// The id packs two values as first*100 + second, so
												// 1207 gives GetPlayer(12, 7).
												person = udat_.GetPlayer(wk[1] / 100, wk[1] % 100);
												person.Draw(g, wk[6], wk[7], wk[9], true);
												break;

										// 選手
										case 1:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}

												TPlayer tperson = udat_.GetTPlayer(wk[1]);
												tperson.Draw(g, wk[6], wk[7], wk[9], false);

												TBall ball = tperson.tGroupArea_.GetBall(tperson);
												// A number image from resource 106 is drawn up and
												// to the right of the player when the ball's
												// bTra_[1] is 5 or more. This happens in tMode_ 1,
												// or in tMode_ 0 when trainingId_[4] is 1.
												if (ball != null && ball.bTra_[1] >= 5)
												{
														if (tperson.tGroupArea_.tArea_.tMode_ == 1)
														{	// ｸｲｯｸﾄﾚｰﾆﾝｸﾞの時
															DrawNumImage(g, 106, ball.bTra_[1], wk[6] + 6,wk[7] - 6,0,1);
														}
														else if (tperson.tGroupArea_.tArea_.tMode_ == 0 && tperson.trainingId_[4] == 1)
														{	// ｾｯﾄ練習ﾀｲﾌﾟの時
															DrawNumImage(g, 106, ball.bTra_[1], wk[6] + 6,wk[7] - 6,0,1);
														}

												}
												break;

										// 選手影
										case 2:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												TPlayer tperson_ = udat_.GetTPlayer(wk[1]);
												// The shadow is drawn 5 pixels above the stored y.
												tperson_.Draw_tire(g, wk[6], wk[7] - 5);
												break;
										
										// 補助員
										case 3:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												udat_.tp_svisor_.Draw(g, wk[6], wk[7],wk[9],false);
												break;

										// 施設使用数(ゾンビ状態)
										case 4:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												frmGame_.Draw_tenantCoatUseNum(g, wk[6], wk[7]);
												break;
							
										// seb
										case 10:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												// Types 5 to 12, 14 and 16 read an image index from
												// wk[3], so such rows must come from an overload
												// that takes img; the other overloads store -1.
												DrawSeb(g, wk[6], wk[7], resCom_.seb[wk[4]],
														resCom_.img[wk[3]], wk[5]);
												break;

										// seb2
										case 11:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												DrawSeb(g, wk[6], wk[7], resCom2_.seb[wk[4]],
														resCom2_.img[wk[3]], wk[5]);
												break;

										// フィールド出力
										// 衝突時の判定画面
										// ﾊﾟｽの位置
										case 12:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												DrawSeb(g, wk[6], wk[7], resCom_.seb[wk[4]],
														resCom_.img[wk[3]], wk[5]);

												// ﾃﾞﾊﾞｯｸﾞ用描画表示
												if (SoccerForm.SHOW_DEBUGDRAW == 1)
												{
														// Debug outline: the points are joined in a closed
														// loop through (p + 1) % 4, so the shape is treated
														// as four corners. Point y is subtracted, so a
														// positive y goes up on screen.
														int[][] points = UserData.COLLISION_SPOS[2];
														g.SetColor(Graphics.GetColorOfRGB(0xff, 0, 0));
														for (int p = 0; p < points.Length; p++)
														{
																g.DrawLine(wk[6] + points[p][0],
																		wk[7] - points[p][1],
																		wk[6]
																				+ points[(p + 1) % 4][0],
																		wk[7]
																				- points[(p + 1) % 4][1],
																		1);
														}
										
												}

												if (SoccerForm.SHOW_DEBUGDRAW2 == 1 || SoccerForm.SHOW_DEBUGDRAW2 == 2)
												{	// 目標位置描画
														if (udat_.ball_.pass_mode_ == 1)
														{
																game.Camera.ConvertGlobalToCamera(game.Ball.passSpacePos_disp, 
																	camera_pos);
																// Draws a green square 5 pixels wide, centred on the
																// converted pass target; 5 / 2 is 2 in integer
																// division.
																int siz = 5;
																g.SetColor(Graphics
																		.GetColorOfRGB(0, 0xff, 0));
																g.FillRect(camera_pos[0]
																		- siz / 2,
																		camera_pos[1]
																				- siz / 2, siz, siz);
														}
												}

												break;

										// ﾏｯﾌﾟﾁｯﾌﾟ
										case 5:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												DrawSeb(g, wk[6], wk[7], resMapChip_.seb[wk[4]],
														resMapChip_.img[wk[3]], wk[5]);
												break;

										// ﾏｯﾌﾟﾁｯﾌﾟ(見本)
										case 6:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												DrawSeb(g, wk[6], wk[7], resMapChipMain_.seb[wk[4]],
														resMapChipMain_.img[wk[3]], wk[5]);
												break;

										// ﾏｯﾌﾟﾁｯﾌﾟ表示(背景部分をﾏｯﾌﾟ)
										case 7:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												// Types 7 and 9 draw a whole image at x, y with no
												// seb or frame.
												g.DrawImage(resMapChipMain_.img[wk[3]], wk[6], wk[7]);
												break;

										// ﾏｯﾌﾟﾁｯﾌﾟ(ﾜｰﾙﾄﾞﾏｯﾌﾟ用)
										case 8:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												DrawSeb(g, wk[6], wk[7], resMapChipWMap_.seb[wk[4]],
														resMapChipWMap_.img[wk[3]], wk[5]);
												break;

										// ﾏｯﾌﾟｵﾌﾞｼﾞｪｸﾄ表示
										case 9:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												g.DrawImage(resMapObject_.img[wk[3]], wk[6], wk[7]);
												break;

										case 13:
												if (!BitUtil.Check(typeBits, 1 << (type)))
												{
														continue;
												}
												
												// Tenant use indicator: wk[1] indexes
												// udat_.tenants_, and the first TPlayer using the
												// tenant, if any, supplies the face.
												Tenant tenant = udat_.tenants_[wk[1]];

												TPlayer tp = null;
												PlayerData pdat = null;
												if (tenant.useTPlayers_.Size() > 0)
												{
													tp = (TPlayer)tenant.useTPlayers_.ElementAt(0);
													pdat = tp.GetPlayerData();	
												}

												// Drawing is anchored 25 pixels left and 18 up from
												// the stored point, and the parts below are offset
												// from there.
												x = wk[6] - 25;
												y = wk[7] - 18;

												// 使用中
												g.DrawImage(resCom_.img[136], x + 17, y + 8,17,8,34,10);

												// BG残量ｹﾞｰｼﾞ
												int add = GameUtil.RateConvert(tenant.useTenantCnt_,
														0, Tenant.USETENANT_TIME[0], 0, 30, true);
												
												// The gauge width is add, which RateConvert maps
												// from useTenantCnt_ over 0 to USETENANT_TIME[0]
												// onto 0 to 30.
												g.DrawImage(resCom_.img[136], x + 19, y + 10,19,18,add,4);

												// The frame and face appear only when a TPlayer uses
												// the tenant; pdat is set exactly when tp is.
												if (tp != null)
												{
								
														g.DrawImage(resCom_.img[136], x, y,0,0,18,18);

														// 顔ﾃﾞｰﾀ作成
														udat_.SetDispPlayerData(0,
																udat_.selectUniform_,
																pdat.GetFaceImg(), 0, 1);

														// 1人だったら
														udat_.DrawDispPlayer_headOnly(g, x + 10, y + 16 + 6);
												}

												break;

										// 2D立ち絵
										case 14:
												// wk[1] and wk[3] are passed to Draw_icon as the
												// icon id and image.
												SubForm.Draw_icon(g, wk[6], wk[7], wk[1], wk[3]);
												break;

										// layer描画
										case 15:
												// wk[1] indexes worldMapData_ and wk[5] is the
												// frame.
												worldMapData_[wk[1]]
														.Draw_standChara(g, wk[6], wk[7], wk[5]);
												break;

										// blend描画
										case 16:
												// The id field carries the blend weight, so wk[1] =
												// 64 blends with 64 and 191. The render mode is
												// reset to (0, 255, 0) afterwards so that later rows
												// draw normally.
												g.SetRenderMode(1, wk[1], 255 - wk[1]);
												DrawSeb(g, wk[6], wk[7], resCom2_.seb[wk[4]],resCom2_.img[wk[3]], wk[5]);
												g.SetRenderMode(0, 255, 0);
												break;

								}

						}
				}
		}
}
