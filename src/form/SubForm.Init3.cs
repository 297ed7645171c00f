/*
 * Prepares and draws one sub-screen of the game's form system, and runs its network work on a
 * background thread. Init3 sets up the screen chosen by type_. It fills the shared lists ary1,
 * ary2, arys and arys2, the value fields, text layouts and camera state that drawing and input
 * code read later; types with no branch fall through to true. Draw shifts the origin so a 240 by
 * 240 layout sits centred on larger screens, calls _draw, and always restores the origin. Run is
 * the thread body for data migration: it reads thMode_ and thArguments_, stores the answer in
 * thResult_, and reports through threadState_, 2 for success and 3 for failure.
 */
namespace form
{
	using Assets.MonkeyScript;
	using data;
	using friend;
	using game;
	using java.io;
	using java.lang;
	using java.util;
	using bririlin.common.cfg;
	using bririlin.unity.form;
	using bririlin.unity.io;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using main;
	using system.form;
	using Encoding = System.Text.Encoding;
	using Exception = System.Exception;
	using Image = bririlin.unity.ui.Image;
	using IOException = java.io.IOException;
	using JThread = java.lang.JThread;
	using GameView = surface.GameView;

	public partial class SubForm : MyFormBase, JRunnable
	{
		/// <summary>
		/// Returns true in every branch except the friend-apply screen, which can bail out through
		/// Pop() and return its result instead. Each branch rebuilds its fields from scratch, so
		/// calling it again for the same type_ discards the earlier lists.
		/// </summary>
		public bool Init3()
		{
			if (type_ == TYPE_LUCKYTARGET || type_ == TYPE_LUCKYTARGET_TRIAL)
			{
				// Both lucky-target screens, the trial one included, reset their state through
				// udat_ and start music before returning at once.
				udat_.Init_kt(type_);
				apdat_.PlayBgm(3);
				return true;
			}
			else if (type_ == TYPE_LUCKYTARGET_GETCHARA)
			{
				return true;
			}
			else if (type_ == TYPE_LUCKYTARGET_PRIZELIST)
			{
				// Builds three lists for the prize screen: index 0 holds items, 1 formations and 2
				// trades, each keeping only entries whose rank is at least 1.
				arys = new Vector[3];
				for (int i = 0;i < arys.Length;i++)
				{
					arys[i] = new Vector();
					if (i == 0)
					{
						for (int j = 0;j < apdat_.itemData_.Length;j++)
						{
							if (apdat_.itemData_[j].rank_generalItem_ >= 1)
							{
								arys[i].AddElement(apdat_.itemData_[j]);
							}
						}
						// Exchange sort into ascending rank: pass j compares slot j with every
						// later slot, from the end, and swaps when the later one ranks lower.
						// After pass j, slot j holds the smallest remaining rank. Example: ranks
						// 3,1,2 become 1,3,2 after the first pass and 1,2,3 after the second.
						// Equal ranks are never swapped.
						for (int j = 0;j < arys[i].Size() - 1;j++)
						{
							for (int k = arys[i].Size() - 1;k > j;k--)
							{
								ItemData w_item1 = (ItemData)arys[i].ElementAt(j);
								ItemData w_item2 = (ItemData)arys[i].ElementAt(k);
								if (w_item2.rank_generalItem_ < w_item1.rank_generalItem_)
								{
									arys[i].SetElementAt(w_item2, j);
									arys[i].SetElementAt(w_item1, k);
								}
							}
						}
					}
					else if (i == 1)
					{
						for (int j = 0;j < apdat_.formationData_.Length;j++)
						{
							if (apdat_.formationData_[j].rankKickTarget_ >= 1)
							{
								arys[i].AddElement(apdat_.formationData_[j]);
							}
						}
						// Same ascending exchange sort, keyed on the formations' rankKickTarget_.
						for (int j = 0;j < arys[i].Size() - 1;j++)
						{
							for (int k = arys[i].Size() - 1;k > j;k--)
							{
								FormationData w_form1 = (FormationData)arys[i].ElementAt(j);
								FormationData w_form2 = (FormationData)arys[i].ElementAt(k);
								if (w_form2.rankKickTarget_ < w_form1.rankKickTarget_)
								{
									arys[i].SetElementAt(w_form2, j);
									arys[i].SetElementAt(w_form1, k);
								}
							}
						}
					}
					else if (i == 2)
					{
						for (int j = 0;j < apdat_.tradeData_.Length;j++)
						{
							if (apdat_.tradeData_[j].rankKickTarget_ >= 1)
							{
								arys[i].AddElement(apdat_.tradeData_[j]);
							}
						}
						// Same ascending exchange sort, keyed on the trades' rankKickTarget_.
						for (int j = 0;j < arys[i].Size() - 1;j++)
						{
							for (int k = arys[i].Size() - 1;k > j;k--)
							{
								TradeData w_trade1 = (TradeData)arys[i].ElementAt(j);
								TradeData w_trade2 = (TradeData)arys[i].ElementAt(k);
								if (w_trade2.rankKickTarget_ < w_trade1.rankKickTarget_)
								{
									arys[i].SetElementAt(w_trade2, j);
									arys[i].SetElementAt(w_trade1, k);
								}
							}
						}
					}
				}
			}
			else if (type_ == TYPE_WORLDMAP)
			{
				// Any previously loaded chip resource is disposed before the reference is replaced
				// by a fresh load of record 5 of store 1.
				if (apdat_.resMapChipWMap_ != null)
				{
					apdat_.resMapChipWMap_.Dispose();
				}
				apdat_.resMapChipWMap_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resMapChipWMap_.Load(RecordStore.ReadRecord(1, 5), 3);
				// The map name is the league id appended to "worldmap0", so league 3 gives
				// "worldmap03". A failed load is only logged, and setup continues with whatever
				// Map already holds.
				string fname = "worldmap0" + leagueData_.id_;
				try
				{
					Map.CreateWorldMap(fname);
				}
				catch (Exception e)
				{
					Log.Info(e);
				}
				apdat_.camera.ChangeMode(3);
				apdat_.map_.leagueData_ = leagueData_;
				Vector questionLst = new Vector();
				// Copies every chip id into the draw grid, then masks areas. Chips of -1 and cells
				// without world-map data are skipped. An area that is discovered with
				// isDiscoverEff_ set keeps its real chips, and its anchor cell (the one matching
				// entries 5 and 6 of the area data) is recorded as {x, y, id}. Every other area,
				// including a discovered one without isDiscoverEff_, shows the question chip at
				// its anchor and question ground on its other cells.
				for (int i = 0;i < Map.MAPCHIP_IMG.Length;i++)
				{
					for (int j = 0;j < Map.MAPCHIP_IMG[i].Length;j++)
					{
						Map.MAPCHIP_IMG_DRAW[i][j] = Map.MAPCHIP_IMG[i][j];
						if (Map.MAPCHIP_IMG_DRAW[i][j] == -1)
						{
							continue;
						}
						WorldMapData w_data = apdat_.map_.GetWorldMapData(leagueData_.id_,j,i);
						if (w_data == null)
						{
							continue;
						}
						int[] w_leagueAry = apdat_.map_.GetWorldMapAreaData(leagueData_.id_,j,i);
						if (w_data.IsDiscover() && w_data.isDiscoverEff_)
						{
							if (w_leagueAry[5] == j && w_leagueAry[6] == i)
							{
								questionLst.AddElement(new int[]{j, i, w_data.id_});
							}
						}
						else
						{
							if (w_leagueAry[5] == j && w_leagueAry[6] == i)
							{
								Map.MAPCHIP_IMG_DRAW[i][j] = MapchipWMap.mapchipWMapData_question.id_;
							}
							else
							{
								Map.MAPCHIP_IMG_DRAW[i][j] = MapchipWMap.mapchipWMapData_questionGround.id_;
							}
						}
					}
				}
				int camPosX = 0;
				int camPosY = 0;
				if (questionLst.Size() > 0)
				{
					// Sorts the recorded anchors by id, highest first, with the same exchange
					// sort, so the last element has the lowest id.
					for (int i = 0;i < questionLst.Size() - 1;i++)
					{
						for (int j = questionLst.Size() - 1;j > i;j--)
						{
							int[] w_ary1 = (int[])questionLst.ElementAt(i);
							int[] w_ary2 = (int[])questionLst.ElementAt(j);
							if (w_ary2[2] > w_ary1[2])
							{
								questionLst.SetElementAt(w_ary2, i);
								questionLst.SetElementAt(w_ary1, j);
							}
						}
					}
					bool b = false;
					// The camera goes to the anchor of the saved selection if that area was
					// recorded. Otherwise it falls back to the last, lowest-id anchor.
					if (worldMapSaveSelect_ != -1)
					{
						WorldMapData w_data = (WorldMapData)apdat_.worldMapData_[worldMapSaveSelect_];
						for (int i = 0;i < questionLst.Size();i++)
						{
							int[] w_pos = (int[])questionLst.ElementAt(i);
							if (w_data.id_ == w_pos[2])
							{
								//まわり安全圏、ブロック３間にいる可能性が高いので数値変更
								camPosX = Map.MAPCHIP_SPOS[w_pos[1]][w_pos[0]][0] + 20;
								camPosY = Map.MAPCHIP_SPOS[w_pos[1]][w_pos[0]][1];
								b = true;
								break;
							}
						}
					}
					if (!b)
					{
						int[] w_pos = (int[])questionLst.ElementAt(questionLst.Size() - 1);
						//まわり安全圏、ブロック３間にいる可能性が高いので数値変更
						camPosX = Map.MAPCHIP_SPOS[w_pos[1]][w_pos[0]][0] + 20;
						camPosY = Map.MAPCHIP_SPOS[w_pos[1]][w_pos[0]][1];
					}
				}
				else
				{
					// With nothing recorded, the camera goes to the midpoint of opposite corners.
					// x averages the first and last cells; y averages the last-row-first-column
					// and first-row-last-column cells.
					camPosX = (Map.MAPCHIP_SPOS[0][0][0] + Map.MAPCHIP_SPOS[Map.MAPCHIP_SPOS.Length - 1][Map.MAPCHIP_SPOS[0].Length - 1][0]) / 2;
					camPosY = (Map.MAPCHIP_SPOS[Map.MAPCHIP_SPOS.Length - 1][0][1] + Map.MAPCHIP_SPOS[0][Map.MAPCHIP_SPOS[0].Length - 1][1]) / 2;
				}
				game.Camera.pos.x_ = camPosX;
				game.Camera.pos.y_ = camPosY;
				// The cursor starts on the camera position so both agree on entry.
				game.Camera.cursor_pos.Set(game.Camera.pos);
				// The saved selection is cleared only after the camera has used it, so this entry
				// still focuses on it and later entries start without it.
				if (udat_.GetMatchInfoJoin() == 2)
				{
					worldMapSaveSelect_ = -1;
				}
				Update_generalMatch();
				if (udat_.GetMatchInfoJoin() != 2)
				{
					int _ary = softLabels_[type_][1];
					SetSoftLabel(main.AppData.softLabels_[19],main.AppData.softLabels_[_ary],null,null);
				}
				//-----------------------------------------------------------
				script_ = new Vector();
				// Queues two script steps, kinds 0 and 1, for each area of this league that is
				// discovered but lacks isDiscoverEff_. These are the same discovered areas that
				// were masked as question chips above.
				for (int j = 0;j < apdat_.worldMapData_.Length;j++)
				{
					WorldMapData w_data = (WorldMapData)apdat_.worldMapData_[j];
					if (w_data.mapId_ != leagueData_.id_)
					{
						continue;
					}
					if (w_data.IsDiscover() && !w_data.isDiscoverEff_)
					{
						script_.AddElement(new int[]{0, w_data.mapId_, w_data.objectIndex_});
						script_.AddElement(new int[]{1, w_data.mapId_, w_data.objectIndex_});
					}
				}
				wmParam_ = new int[3];
				udat_.SetNBBonusAll();
				// For league 9, a flag in sysSave_ is cleared before event 267 fires with a rank
				// string, so the event runs once each time the flag is set.
				if (leagueData_.id_ == 9 && apdat_.sysSave_.ints[TYPE_TENANT_VAC] == 1)
				{
					apdat_.sysSave_.ints[TYPE_TENANT_VAC] = 0;
					apdat_.ExecEvent(267, udat_.GetNbRankStr(apdat_.sysSave_.ints[63], apdat_.sysSave_.ints[TYPE_TRADE_CHECK]));
				}
				// The form's current scale is kept in saveScale_ before SetScale replaces it.
				saveScale_ = apdat_.frmGame_.scale_;
				apdat_.frmGame_.SetScale(TYPE_WORLDMAP);
			}
			else if (type_ == TYPE_WORLDMAP_LEAGUESELECT)
			{
				// Leagues with ids 8 and 9 are listed only when event flag 4096 is set.
				bool isFinedNetBattle = udat_.ChEventFlg(4096);
				if (Config.PRINT)
				{
					Log.Info("■SubForm.java init() isFinedNetBattle = " + isFinedNetBattle);
				}
				if (apdat_.resMapChipWMap_ != null)
				{
					apdat_.resMapChipWMap_.Dispose();
				}
				apdat_.resMapChipWMap_ = new ResourceManager(null, null, null, null, null, null, null);
				apdat_.resMapChipWMap_.Load(RecordStore.ReadRecord(1, 5), 3);
				ary1 = new Vector();
				for (int i = 0;i < apdat_.leagueData_.Length;i++)
				{
					LeagueData w_data = (LeagueData)apdat_.leagueData_[i];
					if (!isFinedNetBattle && (w_data.id_ == 8 || w_data.id_ == 9))
					{
						continue;
					}
					ary1.AddElement(w_data);
				}
				// arys gets one list per visible league, indexed by mapId_. Discovered areas whose
				// mapId_ is not below that count are skipped by the bound check.
				arys = new Vector[ary1.Size()];
				for (int i = 0;i < arys.Length;i++)
				{
					arys[i] = new Vector();
				}
				for (int i = 0;i < apdat_.worldMapData_.Length;i++)
				{
					WorldMapData w_data = (WorldMapData)apdat_.worldMapData_[i];
					if (w_data.IsDiscover() && w_data.mapId_ < arys.Length)
					{
						arys[w_data.mapId_].AddElement(w_data);
					}
				}
				if (udat_.GetMatchInfoJoin() != 2)
				{
					int _ary = softLabels_[type_][1];
					SetSoftLabel(main.AppData.softLabels_[19],main.AppData.softLabels_[_ary],null,null);
				}
				// A saved selection preselects its league through select_.
				if (worldMapSaveSelect_ != -1)
				{
					WorldMapData w_data = (WorldMapData)apdat_.worldMapData_[worldMapSaveSelect_];
					select_ = w_data.mapId_;
				}
				//-----------------------------------------------------------
				// 星屑宇宙ステーションマップ用
				//-----------------------------------------------------------
				arys2 = new Vector[ary1.Size()];
				// arys2 collects, per map id, the discovered areas of maps 8 and 9 whose
				// netBattleState_ is nonzero, with the same bound check.
				for (int i = 0;i < arys2.Length;i++)
				{
					arys2[i] = new Vector();
				}
				for (int i = 0;i < apdat_.worldMapData_.Length;i++)
				{
					WorldMapData w_data = (WorldMapData)apdat_.worldMapData_[i];
					if (w_data.mapId_ != 8 && w_data.mapId_ != 9)
					{
						continue;
					}
					if (!w_data.IsDiscover())
					{
						continue;
					}
					if (w_data.netBattleState_ != 0 && w_data.mapId_ < arys2.Length)
					{
						arys2[w_data.mapId_].AddElement(w_data);
					}
				}
			}
			else if (type_ == TYPE_WORLDMAP_WINBONUS)
			{
			}
			else if (type_ == TYPE_YEAR_STUDIO)
			{
			}
			else if (type_ == TYPE_YEAR_WORLDMVP)
			{
				// The candidates start with team 0 from tData_; two more are then drawn from one
				// league's opponents.
				ary1 = new Vector();
				ary1.AddElement(apdat_.tData_[0]);
				Vector[] ary = new Vector[apdat_.leagueData_.Length];
				for (int i = 0;i < ary.Length;i++)
				{
					ary[i] = new Vector();
				}
				for (int i = 0;i < apdat_.worldMapData_.Length;i++)
				{
					WorldMapData wd = (WorldMapData)apdat_.worldMapData_[i];
					if (wd.IsDiscover())
					{
						ary[wd.mapId_].AddElement(wd);
					}
				}
				// Finds the highest league index that has any discovered area, caps it at 7, and
				// uses that league's opponent list.
				int w_leagueCnt = 0;
				for (int i = 0;i < ary.Length;i++)
				{
					if (ary[i].Size() > 0)
					{
						w_leagueCnt = i;
					}
				}
				w_leagueCnt = AppData.ClampMax(w_leagueCnt, 7);
				LeagueData w_data = apdat_.leagueData_[w_leagueCnt];
				Vector w_vec = new Vector();
				int priority = 0;
				// Walks matchEnemy_ from its second-to-last entry back to the start, giving
				// weights of 30, 20 and 10 in that order, then 5 to each further team.
				for (int i = w_data.matchEnemy_.Length - 2;i >= 0;i--)
				{
					int pri = 0;
					if (priority == 0)
					{
						//1位チーム
						pri = 30;
					}
					else if (priority == 1)
					{
						//2位チーム
						pri = 20;
					}
					else if (priority == 2)
					{
						//3位チーム
						pri = 10;
					}
					else
					{
						//その他
						pri = 5;
					}
					w_vec.AddElement(new int[]{w_data.matchEnemy_[i], pri});
					priority++;
				}
				// Two weighted draws without replacement: the weights are summed, and a random
				// value is reduced by each weight until it falls below one. Example: with weights
				// 30,20,10,5, a draw of 35 becomes 35-30=5, which is below 20, so the second team
				// is taken. That team is removed, and the next draw sums to 45.
				int w_sumPri = 0;
				for (int i = 0;i < 2;i++)
				{
					w_sumPri = 0;
					for (int j = 0;j < w_vec.Size();j++)
					{
						int[] w_ary = (int[])w_vec.ElementAt(j);
						w_sumPri += w_ary[1];
					}
					int w_rnd = game.GameUtil.Random(w_sumPri);
					int w_index = 0;
					for (int j = 0;j < w_vec.Size();j++)
					{
						int[] w_ary = (int[])w_vec.ElementAt(j);
						if (w_rnd < w_ary[1])
						{
							w_index = j;
							break;
						}
						w_rnd -= w_ary[1];
					}
					int[] w_ary2 = (int[])w_vec.ElementAt(w_index);
					ary1.AddElement(apdat_.tData_[w_ary2[0]]);
					w_vec.RemoveElementAt(w_index);
				}
				// Shuffles by swapping each slot with a randomly chosen slot; drawing its own
				// index leaves the slot in place.
				for (int i = 0;i < ary1.Size();i++)
				{
					TeamData w_team = (TeamData)ary1.ElementAt(i);
					int index = game.GameUtil.Random(ary1.Size());
					if (index == i)
					{
						continue;
					}
					ary1.SetElementAt(ary1.ElementAt(index), i);
					ary1.SetElementAt(w_team, index);
				}
				//前チーム年度MVPを保有している場合
				bool flg = ((value2_ == 1 ? true : false));
				// value1_ becomes the index of the featured team. When value2_ is 1, it is the
				// slot of team id 0. Otherwise id 0 is skipped, and w_rnd2 other teams are passed
				// over before one is taken.
				int w_rnd2 = game.GameUtil.Random(2);
				for (int i = 0;i < ary1.Size();i++)
				{
					TeamData w_team = (TeamData)ary1.ElementAt(i);
					if (flg)
					{
						if (w_team.id_ == 0)
						{
							//プレイヤーチームが選択中の開催地リーグ
							value1_ = i;
							break;
						}
					}
					else
					{
						if (w_team.id_ == 0)
						{
							continue;
						}
						if (w_rnd2 > 0)
						{
							--w_rnd2;
							continue;
						}
						//その他
						value1_ = i;
						break;
					}
				}
				// Sets the spotlight start values; the fourth element keeps its default 0.
				spotLightPos_ = new float[4];
				spotLightPos_[0] = 120.0f;
				spotLightPos_[1] = 120.0f;
				spotLightPos_[2] = 0.0f;
			}
			else if (type_ == TYPE_YEAR_BEST_ELEVEN)
			{
				// Copies the member list and sorts the copy by GetActScoreAverage, highest first,
				// so the roster order is untouched.
				ary1 = new Vector();
				for (int i = 0;i < udat_.memberPDataist_.Size();i++)
				{
					ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
				}
				for (int i = 0;i < ary1.Size() - 1;i++)
				{
					for (int j = ary1.Size() - 1;j > i;j--)
					{
						PlayerData w_ary1 = (PlayerData)ary1.ElementAt(i);
						PlayerData w_ary2 = (PlayerData)ary1.ElementAt(j);
						if (w_ary2.GetActScoreAverage() > w_ary1.GetActScoreAverage())
						{
							ary1.SetElementAt(w_ary2, i);
							ary1.SetElementAt(w_ary1, j);
						}
					}
				}
				//ary1内の先頭から選手8名にポジション評価を行う
				ary2 = new Vector();
				// ary2 keeps those of the first eight sorted players for which IsBestEleven holds.
				for (int i = 0;i < 8;i++)
				{
					PlayerData w_player = (PlayerData)ary1.ElementAt(i);
					if (w_player.IsBestEleven())
					{
						ary2.AddElement(w_player);
					}
				}
			}
			else if (type_ == TYPE_YEAR_SUPERVISOR)
			{
				//評価用変数
				int w_sysPoint = 0;
				int w_fanPoint = 0;
				int w_popPoint = 0;
				//アプデ以降のチーム別成績値を取得
				int w_win = udat_.svEva_[0];
				// svEva_ holds wins at 0, draws at 1 and losses at 2.
				int w_lose = udat_.svEva_[2];
				int w_draw = udat_.svEva_[1];
				//各ウェイトにより評価
				w_sysPoint = GameUtil.RateConvert(w_win * 3 + w_draw, 0, 42, 0, 1000, true);
				// Match points are wins times 3 plus draws, passed with a 0..42 input range; fans
				// (svEva_[3] times 10) use 0..3000 and popularity uses 0..300, all with a 0..1000
				// output range.
				w_fanPoint = GameUtil.RateConvert(udat_.svEva_[3] * 10, 0, 3000, 0, 1000, true);
				w_popPoint = GameUtil.RateConvert(udat_.svEva_[4], 0, 300, 0, 1000, true);
				// Blends the three scores with weights 0.5, 0.3 and 0.2. Example: 600, 500 and 250
				// give 300+150+50 = 500.
				int w_point = (int)((0.50f * w_sysPoint + 0.30f * w_fanPoint + 0.20f * w_popPoint) / 1.00f);
				// The blend is then passed from 0..1000 to a 5..250 range, giving the final score
				// stored in value1_.
				int w_totalPoint = GameUtil.RateConvert(w_point, 0, 1000, 5, 250, true);
				value1_ = w_totalPoint;
				// valueArys has five rows of five values. Row 0 holds the supervisor's level,
				// experience and total score; rows 1 to 4 hold one scout each.
				valueArys = JTool.MakeArray<int[][]>(new int[] { 5, 5 });
				SupervisorData w_svData = apdat_.svisorData_[udat_.selectSupervisorId_];
				// Packs the record into one number: wins times 10000, plus draws times 100, plus
				// losses. Example: 5 wins, 2 draws and 3 losses give 50203; the fields stay
				// separate only while draws and losses are below 100.
				udat_.AddTestPlayerParam(8, w_win * 10000 + w_draw * 100 + w_lose);
				udat_.AddTestPlayerParam(9, udat_.svEva_[3] * 10);
				udat_.AddTestPlayerParam(10, udat_.svEva_[4]);
				udat_.AddTestPlayerParam(11, w_totalPoint);
				if (Config.DEBUG_CMD)
				{
					Log.Info("■SubForm.java init() 試合評価 = " + w_sysPoint + ", (" + w_win + "勝 " + w_lose + "敗 " + w_draw + "分)");
					Log.Info("■SubForm.java init() ﾌｧﾝ評価 = " + w_fanPoint + ", (" + udat_.svEva_[3] * 10 + "人)");
					Log.Info("■SubForm.java init() 人気評価 = " + w_popPoint + ", (" + udat_.svEva_[4] + ")");
					Log.Info("■SubForm.java init() ｽｺｱ = " + w_totalPoint);
				}
				for (int i = 0;i < valueArys.Length;i++)
				{
					if (i == 0)
					{
						valueArys[i][0] = w_svData.lv_;
						valueArys[i][1] = w_svData.exp_;
						valueArys[i][2] = 0;
						valueArys[i][3] = 0;
						valueArys[i][4] = w_totalPoint;
					}
					else
					{
						// Row i uses parameter index 3-(i-1), so rows 1 to 4 map to indices 3, 2,
						// 1 and 0.
						int scoutPlayerParamEva = 3 - (i - 1);
						int point = w_totalPoint;
						// The GetParamEva rating scales the score by (45 + 13 × rating) percent
						// with integer division: 45% for 0, up to 123% for 6 or any value outside
						// 0..5. Then 5 is added. Example: score 100 with rating 2 gives 100*71/100
						// = 71, plus 5 = 76.
						if (PlayerData.GetParamEva(w_svData.paramPhysical_[scoutPlayerParamEva]) == 0)
						{
							//反射
							point = (point * (45 + 13 * 0)) / 100;
						}
						else if (PlayerData.GetParamEva(w_svData.paramPhysical_[scoutPlayerParamEva]) == 1)
						{
							//瞬発
							point = (point * (45 + 13 * 1)) / 100;
						}
						else if (PlayerData.GetParamEva(w_svData.paramPhysical_[scoutPlayerParamEva]) == 2)
						{
							//持久
							point = (point * (45 + 13 * 2)) / 100;
						}
						else if (PlayerData.GetParamEva(w_svData.paramPhysical_[scoutPlayerParamEva]) == 3)
						{
							//技巧
							point = (point * (45 + 13 * 3)) / 100;
						}
						else if (PlayerData.GetParamEva(w_svData.paramPhysical_[scoutPlayerParamEva]) == 4)
						{
							//追従
							point = (point * (45 + 13 * 4)) / 100;
						}
						else if (PlayerData.GetParamEva(w_svData.paramPhysical_[scoutPlayerParamEva]) == 5)
						{
							//戦術
							point = (point * (45 + 13 * 5)) / 100;
						}
						else
						{
							//判定
							point = (point * (45 + 13 * 6)) / 100;
						}
						point = point + 5;
						valueArys[i][0] = udat_.scoutLv_[scoutPlayerParamEva];
						valueArys[i][1] = udat_.scoutLvExp_[scoutPlayerParamEva];
						valueArys[i][2] = 0;
						valueArys[i][3] = 0;
						valueArys[i][4] = point;
					}
				}
			}
			else if (type_ == TYPE_REPRESENTAION_REPORT)
			{
			}
			else if (type_ == TYPE_EVENT_GETMONEY)
			{
			}
			else if (type_ == TYPE_EVENT_REPRESENTAION_PLAYER)
			{
				// value1_ starts at 1000, and ary1 holds the first eleven members without
				// playerData_, in shuffled order.
				value1_ = 1000;
				ary1 = new Vector();
				for (int i = 0;i < 11;i++)
				{
					ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
				}
				ary1.RemoveElement(playerData_);
				//入れ替え
				for (int i = 0;i < ary1.Size();i++)
				{
					PlayerData w_data = (PlayerData)ary1.ElementAt(i);
					int index = game.GameUtil.Random(ary1.Size());
					if (index == i)
					{
						continue;
					}
					ary1.SetElementAt(ary1.ElementAt(index), i);
					ary1.SetElementAt(w_data, index);
				}
			}
			else if (type_ == 110)
			{
			}
			else if (type_ == 111)
			{
			}
			else if (type_ == TYPE_EVENT_GETEXP_ALL)
			{
				// Each member copies its level and experience into the temp fields, clears the
				// animation and level-up state, and gets value2_ as the experience to add.
				ary1 = new Vector();
				for (int i = 0;i < udat_.memberPDataist_.Size();i++)
				{
					PlayerData w_data = (PlayerData)udat_.memberPDataist_.ElementAt(i);
					w_data.temp_lv = w_data.lv_;
					w_data.temp_exp = w_data.exp_;
					w_data.temp_anime = 0;
					w_data.temp_lvUp = false;
					w_data.temp_addExp = value2_;
					ary1.AddElement(w_data);
				}
			}
			else if (type_ == TYPE_LINEUP)
			{
			}
			else if (type_ == TYPE_MARKET_NOTES)
			{
				// The notes box is 146 by 124 with line space 6, filled with the note for page_;
				// Flush runs after SetText.
				textLay_ = new TextLayout();
				textLay_.SetSize(146, 124);
				textLay_.SetLineSpace(6);
				textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				textLay_.SetText(apdat_.notesList_[page_]);
				textLay_.Flush();
			}
			else if (type_ == TYPE_USER_SEND)
			{
				sendName_ = string.Empty;
				sendAsk_ = string.Empty;
			}
			else if (type_ == TYPE_RECOVERY_RECEIVE)
			{
			}
			else if (type_ == TYPE_HTTP_CONNECT_ERR)
			{
				// The message has GetErrorLog output appended and uses a wider 166 column than the
				// notes box.
				string str = LT("通信を許可し電波を確認して再起動してください。<br>通信OFFの場合は一部の機能がご利用頂けない場合がございます。");
				str += GetErrorLog();
				int cw = 166;
				textLay_ = new TextLayout();
				textLay_.SetSize(cw, 124);
				textLay_.SetLineSpace(6);
				textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
				textLay_.SetText(str);
				textLay_.Flush();
			}
			else if (type_ == TYPE_REVIEW)
			{
			}
			else if (type_ == TYPE_ANNOUNCE_NETBATTLE)
			{
				// After InitAnStrAry, builds a shuffled copy of the member list.
				InitAnStrAry();
				ary1 = new Vector();
				for (int i = 0;i < udat_.memberPDataist_.Size();i++)
				{
					ary1.AddElement(udat_.memberPDataist_.ElementAt(i));
				}
				for (int i = 0;i < ary1.Size();i++)
				{
					PlayerData w_data = (PlayerData)ary1.ElementAt(i);
					int index = game.GameUtil.Random(ary1.Size());
					if (index == i)
					{
						continue;
					}
					ary1.SetElementAt(ary1.ElementAt(index), i);
					ary1.SetElementAt(w_data, index);
				}
			}
			else if (type_ == TYPE_ANNOUNCE_NETBATTLE_GETCOIN)
			{
				udat_.UpdateMatchDispList_friend();
				SetGladLine(apdat_.frmGame_.matchParam_[0]);
			}
			else if (type_ == TYPE_MATCH_FRIENDAPPLY)
			{
				// Pop() is returned early when the team has no server players, or when it has no
				// world-map data with netBattleFriend_. The second check runs only after ary1 and
				// value2_ are built.
				page_ = 1;
				udat_.UpdateMatchDispList_friend();
				ary1 = new Vector();
				TeamData w_data = teamData_;
				if (w_data.serverPlayerData_ == null)
				{
					return Pop();
				}
				for (int i = 0;i < w_data.serverPlayerData_.Length;i++)
				{
					ary1.AddElement(w_data.serverPlayerData_[i]);
				}
				//入れ替え
				for (int i = 0;i < ary1.Size();i++)
				{
					ServerPlayerData w_data2 = (ServerPlayerData)ary1.ElementAt(i);
					int index = game.GameUtil.Random(ary1.Size());
					if (index == i)
					{
						continue;
					}
					ary1.SetElementAt(ary1.ElementAt(index), i);
					ary1.SetElementAt(w_data2, index);
				}
				// After the shuffle, the captain is moved to slot 0, so only the remaining slots
				// are in random order.
				ServerPlayerData w_data3 = w_data.GetServerPlayerCaptainData();
				ary1.RemoveElement(w_data3);
				ary1.InsertElementAt(w_data3, 0);
				// value1_ is read as 1 - value1_ to pick a comment row, so it must be 0 or 1 here;
				// value2_ becomes a random index into that row.
				value2_ = game.GameUtil.Random(MATCHFAP_RET_COMMENT[1 - value1_].Length);
				WorldMapData w_data4 = WorldMapData.GetWorldMapDataFromTeamData(teamData_);
				if (w_data4 == null || w_data4.netBattleFriend_ == null)
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_CH_CONNANNOUNCE)
			{
			}
			else if (type_ == TYPE_RESTORE)
			{
			}
			else if (type_ == TYPE_MIGRATION)
			{
				Init_migration();
			}
			return true;
		}

		/// <summary>
		/// While either remote data value is still -1, only the connection indicator is drawn.
		/// </summary>
		public override void Draw(Graphics g)
		{
			if (Assets.MonkeyScript.MonkeyGameLog.DuihuanmaGet == -1)
			{
				ConnectForm.DrawConnect(g);
			}
			else if (MailManager.MailsDataGet == -1)
			{
				ConnectForm.DrawConnect(g);
			}
			else
			{
				int newX = x_;
				int newY = y_;
				// On views larger than 240, the form is centred: a 320-wide view adds (320-240)/2
				// = 40 to x. There is no offset when form 0 of formMan_ has id 9 or 2 while
				// IsMenu() holds, or when type_ is 18.
				if (view_.GetGameWidth() > 240 || view_.GetGameHeight() > 240)
				{
					bririlin.unity.form.FormBase subFrm = formMan_.GetForm(0);
					int subFrmId = subFrm.GetId();
					bool noOffset = (subFrmId == 9 && IsMenu()) || (subFrmId == 2 && IsMenu()) || type_ == 18;
					if (!noOffset)
					{
						newX += (view_.GetGameWidth() - 240) / 2;
						newY += (view_.GetGameHeight() - 240) / 2;
					}
				}
				g.SetOrigin(newX, newY);
				try
				{
					_draw(g);
				}
				catch (Exception e)
				{
					if (Config.DEBUG_CMD)
					{
						Log.Info("■SubForm.java draw()でエラー発生 type_ = " + type_ + ", toString() = " + ToString());
					}
					// Errors are logged in debug builds and rethrown unchanged.
					throw;
				}
				finally
				{
					// The origin is reset so later drawing is not shifted. For 500 ms after
					// touchInvalidTime_ is set, every draw also clears the touch components.
					g.SetOrigin(0, 0);
					if (touchInvalidTime_ != 0L && java.lang.JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500L)
					{
						GameView.GetInstance().ClearTouchComponent();
					}
				}
			}
		}

		/// <summary>
		/// Only TYPE_MIGRATION does any work; for other types, the method just clears th_.
		/// </summary>
		public void Run()
		{
			try
			{
				// Logs in through the service first when not already logged in, whichever mode
				// runs.
				if (type_ == TYPE_MIGRATION)
				{
					system.BririlinService service = system.BririlinService.GetInstance();
					if (!service.IsLogin())
					{
						service.ConnectLogin(true, false);
					}
					string packageName = IApplication.GetCurrentApp().GetPackageName();
					if (thMode_ == 0)
					{
						// Mode 0 writes records 0 and 1 of store 0 and the UTF-8 package name as
						// three blocks, in that order. It uploads them and keeps the service's
						// reply in thResult_.
						ByteArrayOutputStream output = new ByteArrayOutputStream();
						StreamUtil.Write(output, RecordStore.ReadRecord(0, 0), true);
						StreamUtil.Write(output, RecordStore.ReadRecord(0, 1), true);
						StreamUtil.Write(output, Encoding.UTF8.GetBytes(packageName), true);
						byte[] data = output.ToByteArray();
						output.Close();
						this.thResult_ = service.ConnectMigrationStart(data);
					}
					else if (this.thMode_ == 1)
					{
						// Mode 1 downloads the data for the code in thArguments_ and reads blocks
						// until the stream is empty. Block 2 must equal this app's package name,
						// as written by mode 0. A mismatch throws before ConnectMigrationComplete
						// is reached, so the code is not marked complete.
						string migrationCode = (string)this.thArguments_;
						byte[] migrationData = service.ConnectMigrationRead(migrationCode);
						Vector<byte[]> buf = new Vector<byte[]>();
						ByteArrayInputStream bais = new ByteArrayInputStream(migrationData);
						while (bais.Available() > 0)
						{
							buf.Add(StreamUtil.Read(bais, true));
						}
						bais.Close();
						string migrationBeforePackageName = Encoding.UTF8.GetString(buf.ElementAt(2));
						if (!packageName.Equals(migrationBeforePackageName))
						{
							Log.Info("データ移行失敗 : " + packageName + " != " + migrationBeforePackageName);
							throw new Exception();
						}
						service.ConnectMigrationComplete(migrationCode);
						// The blocks are returned as an array in their upload order.
						byte[][] dataAry = new byte[buf.Size()][];
						for (int i = 0;i < dataAry.Length;i++)
						{
							dataAry[i] = buf.ElementAt(i);
						}
						this.thResult_ = dataAry;
					}
					else if (this.thMode_ == 2)
					{
						// Modes 2 and 3 cancel or query the code and keep the service's reply.
						string migrationCode = (string)this.thArguments_;
						this.thResult_ = service.ConnectMigrationCancel(migrationCode);
					}
					else if (this.thMode_ == 3)
					{
						string migrationCode = (string)this.thArguments_;
						this.thResult_ = service.ConnectMigrationState(migrationCode);
					}
					// State 2 marks success. Any exception in any mode goes to the catch block,
					// which stores the HTTP error text and sets state 3.
					threadState_ = 2;
				}
			}
			catch (Exception e)
			{
				if (Config.DEBUG)
				{
					Log.Info(e);
				}
				networkErr_ = Http.PopErrorText();
				threadState_ = 3;
			}
			finally
			{
				// th_ is cleared in every case, success or failure.
				th_ = null;
			}
		}
	}
}
