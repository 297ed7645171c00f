/*
 * Prepares the screen state for a SubForm by branching on type_ and filling the fields the other
 * SubForm methods read. Depending on the branch, it fills the list fields ary1, arys and arys_all,
 * the cursor fields page_ and page2_, the value fields, the text layout, or static tables such as
 * data.TrainingData.TRA_ADD and game.Map.MAPCHIP_IMG_DRAW. Some branches also change game data
 * directly, such as trade and history states or player dismissal days. Types that no branch here
 * handles are passed to Init3, whose result is returned. Two branches return Pop() when their list
 * ends up empty; every other handled path returns true.
 */
using form;
using game;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using System;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		public bool Init2_1() {
			if (type_ == TYPE_TRAINING_EF3) {
				// ary has room for three players, and a slot whose TRA_PLAYER uid is -1 is left
				// null before the array goes to ChTrainingCombi.
				data.PlayerData[] ary = new data.PlayerData[3];
				trainingCombiData_ = null;
				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++) {
					if (data.TrainingData.TRA_PLAYER[i] == -1) continue;
					data.PlayerData pd = game.UserData.GetPlayerDataFromUid(data.TrainingData.TRA_PLAYER[i]);
					ary[i] = pd;
				}
				trainingCombiData_ = data.TrainingCombiData.ChTrainingCombi(ary);
				// The training chosen by TRA_SELECT_TRA supplies eff_, with one pair of values per
				// parameter.
				data.TrainingData td = apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];
				int combiParam = 0;
				int rateExp = 0;
				if(trainingCombiData_ != null) {
					combiParam = trainingCombiData_.bonus_[0];
					rateExp = trainingCombiData_.bonus_[1];
				}
				// educationRate is a percentage, so 100 leaves gains unchanged unless the sponsor
				// skill at SKILLDATA_ROOT_TO_ID[10] is equipped.
				int educationRate = 100;
				// スポンサースキルによるボーナス
				if(udat_.IsEquipSponsorSkill( data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[10] )) {
					educationRate = udat_.GetSponsorSkillEffValue(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[10]);
				}
				for (int i = 0; i < data.TrainingData.TRA_PLAYER.Length; i++) {
					if (data.TrainingData.TRA_PLAYER[i] == -1) continue;
					data.PlayerData pd = game.UserData.GetPlayerDataFromUid(data.TrainingData.TRA_PLAYER[i]);
					for (int j = 0; j < td.eff_.Length; j++) {
						int max = 0;
						if (j < pd.GetCategoryData().paramPhysicalMax_.Length) {
							max = pd.GetCategoryData().paramPhysicalMax_[j];
						}
						else {
							// eff_ can have more entries than the category has maximums; for
							// those, the integer average of all maximums is used, so 300, 400 and
							// 500 give 400.
							int tmp_max = 0;
							for (int k = 0; k < pd.GetCategoryData().paramPhysicalMax_.Length; k++) {
								tmp_max += pd.GetCategoryData().paramPhysicalMax_[k];
							}
							max = tmp_max / pd.GetCategoryData().paramPhysicalMax_.Length;
						}
						// The base gain for player i and parameter j comes from RateConvert, given
						// the maximum, the bounds 200 and 500 and the training's two eff_ values.
						data.TrainingData.TRA_ADD[i][j] = game.GameUtil.RateConvert(max, 200, 500, td.eff_[j][0], td.eff_[j][1]);
						// Applies the sponsor percentage, for example a gain of 120 at a rate of
						// 150 gives 120 * 150 / 100 = 180.
						data.TrainingData.TRA_ADD[i][j] = data.TrainingData.TRA_ADD[i][j] * educationRate / 100;
						if (j < pd.paramPhysical_.Length) {
							int physical_max = pd.GetCategoryData().paramPhysicalMax_[j];
							// The bounds are 1.5 and 2.0 times the parameter's maximum in integer
							// maths, so a maximum of 100 gives 150 and 200, with rates of 1.0 and
							// 0.05 passed to RateConvert.
							float rate = game.GameUtil.RateConvert(pd.paramPhysical_[j], physical_max * 15 / 10, physical_max * 20 / 10, 1.0f, 0.05f);
							data.TrainingData.TRA_ADD[i][j] = (int)((data.TrainingData.TRA_ADD[i][j]) * rate);	// 身体能力値用各能力値の影響(パラメータごとにだんだん効きが悪くなる)
						}
						// Halving comes last, so it applies after the sponsor and physical
						// adjustments.
						if (pd.isInjury_) {	// Injured State Pseudo Process
							data.TrainingData.TRA_ADD[i][j] /= 2;
						}
					}
					if(trainingCombiData_ != null) {
						// Scales the combination parameter by (100 + rateExp) percent, kept in
						// tenths so that a remainder of 3 or more rounds up: a gain of 7 with
						// rateExp 20 gives 84, then 94, and ends as 9.
						int ex = data.TrainingData.TRA_ADD[i][combiParam] * (100 + rateExp) / 10;
						if(ex % 10 >= 3) ex += 10;
						data.TrainingData.TRA_ADD[i][combiParam] = ex / 10;
						// Slot 6 of the gain row is multiplied by ten whenever any combination
						// applies.
						data.TrainingData.TRA_ADD[i][6] *= 10;
					}
					// UpdatePhysicalParam runs before SetTrainingAddParam and before the
					// difference below is read from paramPhysical_.
					pd.UpdatePhysicalParam();
					pd.SetTrainingAddParam(data.TrainingData.TRA_ADD[i], data.TrainingData.TRA_UPPARAM[i]);
					for (int j = 0; j < pd.paramPhysical_.Length; j++) {
						// The value shown for each parameter is the planned value in TRA_UPPARAM
						// minus the current value.
						data.TrainingData.TRA_UPPARAM_DISP[i][j] = data.TrainingData.TRA_UPPARAM[i][j] - pd.paramPhysical_[j];
					}
					// Slot 6 has no physical value to subtract, so the raw gain is shown.
					data.TrainingData.TRA_UPPARAM_DISP[i][6] = data.TrainingData.TRA_ADD[i][6];
				}
			}
			else if (type_ == TYPE_TRAINING_COMBI_DIC || type_ == TYPE_TRAINING_COMBI_DIC_FROMINFO || type_ == TYPE_TRAINING_COMBI_ALL || type_ == TYPE_TRAINING_COMBI_ALL_FROMINFO) {
				// Dictionary modes list TrainingCombiData objects whose state_ is 1, while the ALL
				// modes list the id of every combination, boxed as JInteger.
				ary1 = new java.util.Vector();
				if(type_ == TYPE_TRAINING_COMBI_DIC || type_ == TYPE_TRAINING_COMBI_DIC_FROMINFO) {
					for(int i=0;i<apdat_.trainingCombiData_.Length;++i) {
						data.TrainingCombiData tcData = apdat_.trainingCombiData_[i];
						if(tcData.state_ != 1 ) continue;
						ary1.AddElement(tcData);
					}
					if(type_ == TYPE_TRAINING_COMBI_DIC_FROMINFO) {
						if(trainingCombiData_ != null) {
							// Opening from info puts page_ on the combination already held in
							// trainingCombiData_.
							page_ = ary1.IndexOf(trainingCombiData_);
						}
					}
				}
				else {
					for(int i=0;i<apdat_.trainingCombiData_.Length;++i) {
						data.TrainingCombiData tcData = apdat_.trainingCombiData_[i];
						ary1.AddElement(new java.lang.JInteger(tcData.id_));
					}
					// An odd count is padded with -1 so that the list length is even, for example
					// 7 ids become 8.
					if (ary1.Size() % 2 == 1) {
						ary1.AddElement(new java.lang.JInteger(-1));
					}
				}
			}
			else if (type_ == TYPE_SUPERVISOR_DATA) {
				data.SupervisorData svData = apdat_.svisorData_[udat_.selectSupervisorId_];
				// The supervisor's physical parameters are passed as both arguments.
				udat_.SetPlayerParam(svData.paramPhysical_, svData.paramPhysical_);
				select_ = udat_.selectTrainingPolicy_;
			}
			else if (type_ == 60) {	// 表示インデックスを取得しておく
				// Only supervisors whose state_ is 1 are listed, and the first one supplies the
				// parameters shown.
				ary1 = new java.util.Vector();
				for (int i = 0; i < apdat_.svisorData_.Length; i++) {
					if (apdat_.svisorData_[i].state_ == 1) {
						ary1.AddElement(apdat_.svisorData_[i]);
					}
				}
				data.SupervisorData svData = (data.SupervisorData)ary1.FirstElement();
				udat_.SetPlayerParam(svData.paramPhysical_, svData.paramPhysical_);
			}
			else if (type_ == TYPE_SUPERVISOR_YEAREND) {

			}
			else if (type_ == TYPE_TRADE_TOP || type_ == 63 || type_ == TYPE_TRADE_CHECK) {
				// ary1 collects the trades in state 1 that can be shown; trades with flag bit 4
				// but an empty friend id are skipped.
				ary1 = new java.util.Vector();

				for (int i = 0; i < apdat_.tradeData_.Length; i++) {
					data.TradeData td = apdat_.tradeData_[i];

					if (BitUtil.Check(td.flag_, 4) && java.lang.StringEx.Length(td.friend_friendId_) <= 0)
						continue;

					if (td.state_ == 1) {
						data.PlayerData pd = game.UserData.GetPlayerDataFromUid(td.playerData_uid_);
						int index = udat_.memberPDataist_.IndexOf(pd);
						if (index != -1) {	// 移籍リストにPdataが存在する場合

							// Form-listに該当選手が存在し！かつふれんどIDが異なる場合。同IDの場合は該当移籍選手を成約済みにする

							if (!td.friend_friendId_.Equals(pd.friend_friendId_)) {
								if (td.id_ == GameDefines.yueKa_SoccerPlayer.id_)
									continue;
								ary1.AddElement(td);
							}
							else {
								td.ChangeState(2);
							}
						}
						else {	// 移籍リストにPdataが存在しない場合) 通常扱いの場合必ず退団：フラグが立っている場合は表示
							if (BitUtil.Check(td.flag_, 4)) {
								if (Config.PRINT) {
									Log.Info("■SubForm.java init() ch1 p_data.dismissalDay_ = " + pd.dismissalDay_, null);
								}
								if (td.IsDispTradeDismissal()) {
									pd.dismissalDay_ = -1;
								}
								if (Config.PRINT) {
									Log.Info("■SubForm.java init() ch2 p_data.dismissalDay_ = " + pd.dismissalDay_ + ", tradeData.isDispTradeDismissal() = " + td.IsDispTradeDismissal(), null);
								}
							}
							else {
								if (!td.IsDispTradeDismissal())
									continue;
								pd.dismissalDay_ = -1;
							}
							if (td.id_ == GameDefines.yueKa_SoccerPlayer.id_)
								continue;
							ary1.AddElement(td);
						}
					}
				}

				// With nothing to show, the TYPE_CH_CONNANNOUNCE event runs and the form is
				// popped.
				if (ary1.Size() == 0) {
					// Form移籍者が一人もいない場合は契約状況をお知らせする処理を行います
					apdat_.ExecEvent(TYPE_CH_CONNANNOUNCE, null, null);

					return Pop();
				}
				// Counts non-friend trades by position at index 3 - suitablePosition_, so the
				// positions must lie in 0..3, with position 3 at index 0.
				int[] tmp_ary = new int[4];
				bool isFriend = false;
				for (int i = 0; i < ary1.Size(); i++) {
					data.TradeData td = (data.TradeData)ary1.ElementAt(i);
					if (BitUtil.Check(td.flag_, 4)) {
						isFriend = true;
					}
					else {
						data.PlayerData pd = game.UserData.GetPlayerDataFromUid(td.playerData_uid_);
						int index = 3 - pd.suitablePosition_;
						tmp_ary[index]++;
					}
				}
				int tmp1 = 0;
				for (int i = 0; i < tmp_ary.Length; i++) {
					if (tmp_ary[i] > 0) tmp1++;
				}
				// Number of pages: one page for every non-friend trade, one for each position that
				// has trades, and one for friend trades if any exist; positions 1 and 3 plus a
				// friend trade give 4.
				int tmp2 = 1 + tmp1 + (isFriend ? 1 : 0);
				arys = new java.util.Vector[tmp2];
				for (int i = 0; i < arys.Length; i++) {
					arys[i] = new java.util.Vector();
				}
				java.util.Vector[] tmp_ary2 = new java.util.Vector[4];
				for (int i = 0; i < tmp_ary2.Length; i++) {
					tmp_ary2[i] = new java.util.Vector();
				}
				for (int i = 0; i < ary1.Size(); i++) {
					data.TradeData td = (data.TradeData)ary1.ElementAt(i);
					if (BitUtil.Check(td.flag_, 4))
						continue;

					data.PlayerData pd = game.UserData.GetPlayerDataFromUid(td.playerData_uid_);
					int index = 3 - pd.suitablePosition_;
					tmp_ary2[index].AddElement(td);
				}
				// arys[0] receives every non-friend trade in list order; tmp_index is raised after
				// the loop, not inside it.
				int tmp_index = 0;
				for (int i = 0; i < ary1.Size(); i++) {
					data.TradeData td = (data.TradeData)ary1.ElementAt(i);
					if (BitUtil.Check(td.flag_, 4))
						continue;
					arys[tmp_index].AddElement(td);
				}
				tmp_index++;
				for (int i = 0; i < tmp_ary2.Length; i++) {
					if (tmp_ary2[i].Size() == 0)
						continue;
					for (int j = 0; j < tmp_ary2[i].Size(); j++) {
						arys[tmp_index].AddElement(tmp_ary2[i].ElementAt(j));
					}
					tmp_index++;
				}
				// After the position pages, tmp_index points to the last page, which exists only
				// when isFriend is true.
				for (int i = 0; i < ary1.Size(); i++) {
					data.TradeData td = (data.TradeData)ary1.ElementAt(i);
					if (BitUtil.Check(td.flag_, 4)) {
						arys[tmp_index].AddElement(td);
					}
				}
				// arys_all keeps fixed slots even when they are empty: 0 holds all non-friend
				// trades, 1 to 4 hold positions 3 down to 0, and 5 holds friend trades.
				arys_all = new java.util.Vector[6];
				for (int i = 0; i < arys_all.Length; i++) {
					arys_all[i] = new java.util.Vector();
					if(i >= 1 && i <= 4) {
						for (int k = 0; k < tmp_ary2[i - 1].Size(); k++) {
							arys_all[i].AddElement(tmp_ary2[i - 1].ElementAt(k));
						}
					}
					else if(i == 0){
						for (int k = 0; k < arys[0].Size(); k++) {
							arys_all[i].AddElement(arys[0].ElementAt(k));
						}
					}
					else {
						if(isFriend) {
							for (int k = 0; k < arys[ arys.Length-1].Size(); k++) {
								arys_all[i].AddElement(arys[arys.Length-1].ElementAt(k));
							}
						}
					}
				}
				// value2_ gives a fixed slot of arys_all; page_ becomes the number of non-empty
				// slots before it, which is that slot's index in the compacted arys. If slots 0
				// and 2 are filled and slot 1 is empty, value2_ = 3 gives page_ = 2.
				if (type_ == 63) {
					page_ = 0;
					int m_iEndP = value2_;	// 現在のページ順序を取得する
					for(int k = 0; k < m_iEndP;++k ) {
						if(arys_all[k].Size() > 0) {
							++page_;
						}
					}
				}
				if (type_ == TYPE_TRADE_TOP || type_ == 63) {
					page2_ = 0;
				}
				if (type_ == TYPE_TRADE_CHECK) {		// 選んだPdataのカーソル位置を取得しておく
					
					// ary1 is rebuilt as the cursor list for the check screen, and only players
					// outside memberPDataist_ are kept.
					ary1 = new java.util.Vector();
					for (int i = 0; i < apdat_.tradeData_.Length; i++) {
						data.TradeData td = apdat_.tradeData_[i];

						if (td.state_ == 1) {
							data.PlayerData pd = game.UserData.GetPlayerDataFromUid(td.playerData_uid_);
							tmp_index = udat_.memberPDataist_.IndexOf(pd);
							if (tmp_index != -1) {	// form-listに所属している選手は対象外
								continue;
							}

							// value2_ is compared with TYPE_WORLDMAP and
							// TYPE_LUCKYTARGET_PRIZELIST, or else with the player's
							// suitablePosition_, to decide which trades belong.
							if (value2_ == TYPE_WORLDMAP && BitUtil.Check(td.flag_, 4)) {
								if (td.friend_friendState_ == 2 && td.IsDispTradeDismissal())
									ary1.AddElement(td);
							}
							else {
								if (value2_ == TYPE_LUCKYTARGET_PRIZELIST || pd.suitablePosition_ == value2_) {
									bool isOK = false;
									// A trade is kept only if its id is on one of the built pages;
									// the outer loop stops once a match is found.
									for (int j = 0; j < arys.Length && isOK == false; j++) {
										for (int k = 0; k < arys[j].Size(); k++) {
											data.TradeData td1 = (data.TradeData)arys[j].ElementAt(k);
											if (td.id_ == td1.id_) {
												isOK = true;
												break;
											}
										}
									}
									if (isOK)
										ary1.AddElement(td);
								}
							}


						}
					}
					// page_ is the position of tradeData_ in this rebuilt list.
					page_ = ary1.IndexOf(tradeData_);
				}
			}
			else if (type_ == TYPE_TRADE_EF) {
				data.TradeData td = tradeData_;
				// The negotiation result is built from the selected trade's feelPt_ and difficult_
				// before the music and effect start.
				udat_.SetNegotiateResult(td.feelPt_, td.difficult_, type_);
				apdat_.PlayBgm(1);
				CreateSponsorGetEffect();
				valueAry = new int[6];

			}
			else if (type_ == TYPE_TRADE_SUCCESS) {

			}
			else if (type_ == TYPE_TRADE_SCOUTLVUP) {

			}
			else if (type_ == TYPE_ITEMDROP) {

			}
			else if (type_ == TYPE_EDITFORMATION_PRINT) {
				int[][] ary = null;
				// Logs every coordinate pair of the formation selected by et_cur[1].
				ary = apdat_.formationData_[udat_.et_cur[1]].formation_;
				Log.Info("■SubForm.java ﾌｫｰﾒｰｼｮﾝﾃﾞｰﾀの出力 ▽▽▽▽▽▽▽▽▽▽▽▽▽▽▽▽▽▽▽", null);
				for (int i = 0; i < ary.Length; i++) {
					Log.Info(ary[i][0] + ", " + ary[i][1], null);
				}
			}
			else if (type_ == TYPE_QUESTMATCH_LIST_NEW) {
				data.QuestMatchData qmData = qmData_;
				textLay_ = new TextLayout();
				if(Jp())
				{
					// The anchor is 2 in Japanese, and otherwise the value of
					// TYPE_LEAGUESELECT_NEW.
					textLay_.SetAnchor(2);
				}
				else
				{
					textLay_.SetAnchor( SubForm.TYPE_LEAGUESELECT_NEW );
				}
				textLay_.SetSize(194, 32);
				textLay_.SetColor(SubForm.SC_WINDOW_BLACK);
				textLay_.SetLineSpace(5);
				textLay_.SetText(qmData.explain_);
				textLay_.Flush();

				for (int i = 0; i < game.Map.MAPCHIP_IMG.Length; i++) {
					for (int j = 0; j < game.Map.MAPCHIP_IMG[i].Length; j++) {
						// Each map chip is first copied from MAPCHIP_IMG; cells marked -1, cells
						// without world map data and discovered areas keep the copied chip.
						game.Map.MAPCHIP_IMG_DRAW[i][j] = game.Map.MAPCHIP_IMG[i][j];

						if (game.Map.MAPCHIP_IMG_DRAW[i][j] == -1) continue;

						// j is passed as the column and i as the row of the cell.
						data.WorldMapData wmData = apdat_.map_.GetWorldMapData(leagueData_.id_, j, i);
						if (wmData == null)
							continue;
						int[] ary = apdat_.map_.GetWorldMapAreaData(leagueData_.id_, j, i);

						if (wmData.IsDiscover())
							continue;
						// An undiscovered area shows the question chip at the cell given by
						// entries 5 and 6 of its area data, and a question ground chip on its
						// other cells.
						if (ary[5] == j && ary[6] == i) {
							game.Map.MAPCHIP_IMG_DRAW[i][j] = data.MapchipWMap.mapchipWMapData_question.id_;
						}
						else {
							game.Map.MAPCHIP_IMG_DRAW[i][j] = data.MapchipWMap.mapchipWMapData_questionGround.id_;
						}
					}
				}

				if (wmData_.mapId_ == 8 && !wmData_.isFriendDataUpdateAfterDl_) {	// Information acquisition is still not possible
					SetSoftLabel(main.AppData.softLabels_[26], main.AppData.softLabels_[2], null, null);
				}
			}
			else if (type_ == TYPE_TENANT_INFO) {
				data.TenantData td = apdat_.tenantData_[tenantDataId_];
				// Tenants without flag bit 4 get soft labels 0 and 2.
				if (!BitUtil.Check(td.flag_, 4)) {
					SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
				}
			}
			else if (type_ == TYPE_TENANT_DESTRUCT) {

			}
			else if (type_ == TYPE_TENANT_INITBUILD) {

			}
			else if (type_ == TYPE_TEAM_INFO) {
				data.TeamData td = apdat_.tData_[0];
				int cnt = 0;
				for (int i = 0; i < td.warP_paramPhysical_.Length; i++) {
					cnt = 0;
					// Parameter 5 is copied from member 0, and every other parameter is the
					// integer average of members 1 to 10, so a total of 655 gives 65; the member
					// list must hold at least 11 players.
					if (i == 5) {
						data.PlayerData pd = (data.PlayerData)udat_.memberPDataist_.ElementAt(0);
						td.warP_paramPhysical_[i] = pd.paramPhysical_[i];
					}
					else {
						for (int j = 1; j < 11; j++) {
							data.PlayerData pd = (data.PlayerData)udat_.memberPDataist_.ElementAt(j);
							cnt += pd.paramPhysical_[i];
						}
						td.warP_paramPhysical_[i] = (cnt / 10);
					}
				}
				udat_.SetPlayerParam(td.warP_paramPhysical_, td.warP_paramPhysical_);

				// write info
				sponsor_income_ = apdat_.frmSoccer_.GetSponsorPrice();
				sponsor_num_ = apdat_.frmSoccer_.GetSponsorNum();

			}
			else if (type_ == TYPE_TICKET_PRICE) {
				SetTicketWindowBtmMsg("上下ｷｰで設定します。");
				value1_ = udat_.ticketPrice_;
				// Entries 3 and 4 of kt_ are reset when the price screen opens, with value1_
				// starting from the stored ticket price.
				udat_.kt_[3] = 0;
				udat_.kt_[4] = 0;
			}
			else if (type_ == TYPE_FADE_OUT) {
			}
			else if (type_ == TYPE_NEWGAME2) {
				data.PlayerData p1 = udat_.GetCaptainData();
				// The captain's position is copied to the title form for player creation.
				apdat_.frmTitle_.createPlayerSuitablePosition_ = p1.suitablePosition_;
				value2_ = 1;
			}
			else if (type_ == TYPE_NEWGAME_CREATE) {
				data.PlayerData p1 = playerData_;
				value1_ = p1.suitablePosition_;
				apdat_.frmTitle_.createPlayerSuitablePosition_ = p1.suitablePosition_;

			}
			else if (type_ == TYPE_INCOME) {

			}
			else if (type_ == 90) {
				java.util.Vector v = new java.util.Vector();
				for (int i = 0; i < udat_.memberPDataist_.Size();++i) {
					data.PlayerData pd = (data.PlayerData)udat_.memberPDataist_.ElementAt(i);
					v.AddElement(pd);
				}
				// Exchange sort in descending order of GetPopular, so element 0 is the most
				// popular member.
				for (int i = 0; i < v.Size() - 1; i++) {
					for (int j = v.Size() - 1; j > i; j--) {
						data.PlayerData pd1 = (data.PlayerData)v.ElementAt(i);
						data.PlayerData pd2 = (data.PlayerData)v.ElementAt(j);
						if (pd2.GetPopular() > pd1.GetPopular()) {
							v.SetElementAt(pd2, i);
							v.SetElementAt(pd1, j);
						}
					}
				}
				if (v.Size() > 0) {
					data.PlayerData pd = (data.PlayerData)v.ElementAt(0);
					for(int i = 0; i < apdat_.historyData_.Length; i++) {
						data.HistoryData hd = apdat_.historyData_[i];
						// History entries with termMode_ 18 that are not in state 2 are completed
						// when the top popularity reaches termModeValue_, and the day is stamped
						// from save ints 1 to 3.
						if (hd.termMode_ == 18 && hd.state_ != 2) {
							if (pd.GetPopular() >= hd.termModeValue_) {
								hd.ChangeState(2);
								hd.achiveDay_[0] = apdat_.save_.ints[1];
								hd.achiveDay_[1] = apdat_.save_.ints[2];
								hd.achiveDay_[2] = apdat_.save_.ints[3];
							}
						}
					}
				}
				if (v.Size() > 0) {
					v.RemoveAllElements();
				}
				ary1 = new java.util.Vector();
				// Lists history entries with flag bit 4, leaving out those still in state 0 that
				// also have flag bit 64.
				for (int i = 0; i < apdat_.historyData_.Length; i++) {
					data.HistoryData hd = apdat_.historyData_[i];
					if (!BitUtil.Check(hd.flag_, 4))
						continue;
					if (hd.state_ == 0 && BitUtil.Check(hd.flag_, 64))
						continue;
					ary1.AddElement(apdat_.historyData_[i]);
				}
			}
			else if (type_ == 91) {
				value1_ = apdat_.sysSave_.ints[11];
			}
			else if (type_ == TYPE_REPORT) {

			}
			else if (type_ == TYPE_GET_INJURY) {

			}
			// Shop Work Begin ======================================================================
			else if (type_ == TYPE_SHOPPING_TOP) {

				// On the iOS app, the shop top sets soft labels 0 and 2.
				if(cfg.MyConfig.IsiOSAppli()) {
					SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[2], null, null);
				}

				data.ItemData.UpdateItemSale();

				SetShopBuyElement();
			}
			else if (type_ == TYPE_SHOPPING_ITEMSELECT) {

				// Item sales are updated before SetShopBuyElement runs.
				data.ItemData.UpdateItemSale();

				SetShopBuyElement();

				// ary1 is not rebuilt in this branch, so the empty check and the sort act on
				// whatever it holds after SetShopBuyElement.
				if (ary1.Size() == 0) {
					return Pop();
				}

				// Sort a list by order to display
				for (int i = 0; i < ary1.Size() - 1; i++) {
					for (int j = ary1.Size() - 1; j > i; j--) {
						data.ItemData id1 = (data.ItemData)ary1.ElementAt(i);
						data.ItemData id2 = (data.ItemData)ary1.ElementAt(j);
						if (id2.dispOlder_ < id1.dispOlder_) {
							ary1.SetElementAt(id2, i);
							ary1.SetElementAt(id1, j);
						}
					}
				}
			}
			// Shop Work End ========================================================================
			else {
				return Init3();
			}
			return true;
		}
	}
}
