/*
 * Draws a SubForm's world map screen. The map and its z-sorted objects come first, then a title
 * plate and a bottom info panel whose text depends on the map cell under the camera, then effects
 * and touch areas. Draw_worldMap also calls Draw_nbStaminaRecoverTime for leagues 8 and 9, and the
 * static Draw_connAnnounce draws a bordered text box from shared static string and row tables.
 * SetShopBuyElement rebuilds the shop list from item data and may set save flags as it goes.
 * ThreadStart always calls ThreadInterrupt before it replaces th_, and GetErrorLog appends to a
 * saved string and saves on every call.
 */
using System;
using java.lang;
using bririlin.unity.form;
using main;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// Draws the counter from sysSave_.ints[60]. Below GetNBStaminaMax it adds a countdown
		/// built from minute and second, each zero-padded to two digits, so minute 5 and second 7
		/// give "05:07". At or above the maximum it draws image 119 and a fixed text instead.
		/// </summary>
		public void Draw_nbStaminaRecoverTime(bririlin.unity.ui.Graphics g, int dx, int dy, int minute, int second)
		{
			// When GameDefines.ISForShenHe is set, nothing at all is drawn.
			if (GameDefines.ISForShenHe)
			{
				return;
			}
			// Shifts the text start 4 px left in all three text layouts below.
			int num = -4;
			g.DrawImage(apdat_.resCom_.img[280], (float)(dx - 10), (float)dy);
			g.DrawImage(apdat_.resCom_.img[281], (float)dx, (float)(dy + 5));
			apdat_.DrawNumImage(g, 105, (long)apdat_.sysSave_.ints[60], dx + 62, dy + 6, 0, 1);
			if (apdat_.sysSave_.ints[60] >= apdat_.GetNBStaminaMax())
			{
				g.DrawImage(apdat_.resCom_.img[119], (float)(dx + 62 + 4 - 10), (float)(dy + 6 - 7));
			}
			// This repeats the check above with the opposite sense, so a full counter gets image
			// 119 plus the else text, and a counter below the maximum gets the countdown.
			if (apdat_.sysSave_.ints[60] < apdat_.GetNBStaminaMax())
			{
				if (Jp())
				{
					global::System.String str = "次の回復まで ";
					global::System.String str2 = ((minute >= 10) ? string.Empty : "0") + minute + ":";
					global::System.String str3 = ((second >= 10) ? string.Empty : "0") + second;
					global::System.String str4 = " で";
					global::System.String str5 = "+1";
					g.SetColor(SC_WINDOW_BLACK);
					// str6 is a running x cursor. Each piece is drawn, then the cursor moves right
					// by that piece's width.
					int str6 = dx + 83 + num;
					PushFontSize(g, 10);
					g.DrawString(str, (float)str6, (float)(dy + 4 + 2), 1);
					// The width is measured before BackFontSize, so it matches the size-10 font
					// the piece was drawn in, not the restored one.
					str6 += g.GetFont(null).StringWidth(str);
					BackFontSize(g);
					g.DrawString(str2 + str3, (float)str6, (float)(dy + 4), 1);
					str6 += g.GetFont(null).StringWidth(str2 + str3);
					PushFontSize(g, 10);
					g.DrawString(str4, (float)str6, (float)(dy + 4 + 2), 1);
					str6 += g.GetFont(null).StringWidth(str4);
					BackFontSize(g);
					g.DrawString(str5, (float)str6, (float)(dy + 4), 1);
				}
				else
				{
					global::System.String str7 = ((minute >= 10) ? string.Empty : "0") + minute + ":" + ((second >= 10) ? string.Empty : "0") + second;
					global::System.String str8 = LT(" で");
					global::System.String str9 = "+1";
					g.SetColor(SC_WINDOW_BLACK);
					// In this layout "+1" comes first, then the middle text at size 11, then the
					// time, with 6 px gaps on both sides of the middle text.
					int width = dx + 83 + num - 2;
					g.DrawString(str9, (float)width, (float)(dy + 4), 1);
					width += g.GetFont(null).StringWidth(str9) + 6;
					PushFontSize(g, 11);
					g.DrawString(str8, (float)width, (float)(dy + 4 + 1), 1);
					width += g.GetFont(null).StringWidth(str8);
					BackFontSize(g);
					width += 6;
					g.DrawString(str7, (float)width, (float)(dy + 4), 1);
				}
			}
			else
			{
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("最大です", (float)(dx + 83 + 59 + num), (float)(dy + 4), 2);
			}
		}

		/// <summary>
		/// Static, so it uses only static state. When isUpdate is set, the string tables are
		/// rebuilt once every 400 frames (frames 399, 799, ...) before drawing.
		/// </summary>
		public static void Draw_connAnnounce(bririlin.unity.ui.Graphics g, int oy, int frame, bool isUpdate)
		{
			if (isUpdate && (frame % 400) == 399)
			{
				InitConnAnStrAry();
			}
			// anConnStrHeight is static and is recomputed on every call as the sum of each row's
			// second entry. For example, rows of height 14, 12 and 12 give 38.
			anConnStrHeight = 0;
			for (int i = 0; i < anConnStrDataAry.Size(); i++)
			{
				int[] array = (int[])anConnStrDataAry.ElementAt(i);
				anConnStrHeight += array[1];
			}
			// The box is 188 px wide and centred on x = 120, so x = 120 - 94 = 26.
			int dx = 188;
			int num = anConnStrHeight;
			int x = 120 - dx / 2;
			if (En())
			{
				// When En() returns true, the height comes from the text layout instead: 10 px
				// above it plus 3 and 7 px below it.
				num = 10 + anConnStrTextLay.GetHeight() + 3 + 7;
			}
			// num2 is the inner panel height. It is 14 less than the outer height, so the inner
			// gradient starting at oy + 7 ends 7 px above the bottom.
			int num2 = num - 14;
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(78, 129, 176));
			// Three nested outlines, each inset 1 px and 2 px smaller, sit around an outer
			// gradient inset 3 px.
			g.DrawRect(x, oy, dx - 1, num - 1);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawRect(x + 1, oy + 1, dx - 3, num - 3);
			g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(204, 226, 255));
			g.DrawRect(x + 2, oy + 2, dx - 5, num - 5);
			Draw_gradationBack(g, x + 3, x + dx - 4, oy + 3, oy + num - 4, 129, 215, 255, 96, 166, 255);
			Draw_gradationBack(g, x + 7, x + dx - 7, oy + 7, oy + 7 + num2, 209, 237, 255, 200, 224, 255);
			if (Jp())
			{
				// num3 walks anConnStrAry apart from the row index j. Only rows of kind 0 use up a
				// string; rows of other kinds just move y down by their height.
				int num3 = 0;
				int num4 = oy;
				for (int j = 0; j < anConnStrDataAry.Size(); j++)
				{
					int[] array2 = (int[])anConnStrDataAry.ElementAt(j);
					int num5 = array2[0];
					int num6 = array2[1];
					switch (num5)
					{
					case 0:
						// If there are fewer strings than kind-0 rows, the extra rows stay blank
						// but still take their height.
						if (num3 < anConnStrAry.Size())
						{
							// A third entry in the row, when present, is that row's text colour.
							if (array2.Length >= 3)
							{
								g.SetColor(array2[2]);
							}
							else
							{
								g.SetColor(SC_WINDOW_BLACK);
							}
							global::System.String text = (global::System.String)anConnStrAry.ElementAt(num3);
							num3++;
							g.DrawString2(text, 120f, (float)num4, 2);
						}
						break;
					}
					num4 += num6;
				}
			}
			else
			{
				// This branch draws the prepared layout instead of the row table.
				int dy = oy + 7 + 3;
				anConnStrTextLay.Draw(g, 35f, (float)dy);
			}
		}

		public void SetMailList()
		{
			// Replaces mMailList with a new empty Vector, so any earlier entries are dropped.
			mMailList = new java.util.Vector(5);
		}

		/// <summary>
		/// Rebuilds ary1 in itemData_ order. An item is listed only if it passes the filters and
		/// ends with restNum_ above zero.
		/// </summary>
		public void SetShopBuyElement()
		{
			ary1 = new java.util.Vector();
			for (int i = 0; i < apdat_.itemData_.Length; i++)
			{
				data.ItemData itemData = apdat_.itemData_[i];
				// Runs before the filters, so every item's price is refreshed, including items
				// that are skipped.
				itemData.SetPrice();
				// Once ints[9] is 1, items of spItemType_ 1 are left out on this and every later
				// call.
				if (itemData.spItemType_ == 1 && apdat_.sysSave_.ints[9] == 1)
				{
					continue;
				}
				if (itemData.spItemType_ == 3)
				{
					continue;
				}
				// Items with arriveGoodsType_ 2 need ints[13] to be nonzero.
				if (itemData.arriveGoodsType_ == 2 && apdat_.sysSave_.ints[13] == 0)
				{
					continue;
				}
				if (itemData.arriveGoodsType_ == 3)
				{
					// Rank gate: teamEvaRank_ + 1 must reach rankShop_. For example, rank 2 admits
					// rankShop_ up to 3, and -1 never qualifies. Items that pass are restocked to
					// arriveNumMax_ on every call.
					if (itemData.rankShop_ == -1 || udat_.teamEvaRank_ + 1 < itemData.rankShop_)
					{
						continue;
					}
					itemData.restNum_ = itemData.arriveNumMax_;
				}
				else if (itemData.sellType_ == 1)
				{
					if (itemData.arriveGoodsType_ == 1)
					{
						itemData.restNum_ = 1;
					}
					// A purchase count above zero zeroes the stock even after the line above set
					// it to 1, so the item drops out at the end. For spItemType_ 1 it also sets
					// ints[9], which makes later calls skip that type up front.
					if (itemData.buyNum_ > 0)
					{
						itemData.restNum_ = 0;
						if (itemData.spItemType_ == 1 && apdat_.sysSave_.ints[9] == 0)
						{
							apdat_.sysSave_.ints[9] = 1;
						}
						else if (itemData.spItemType_ == 3 && apdat_.sysSave_.ints[21] == 0)
						{
							apdat_.sysSave_.ints[21] = 1;
						}
					}
				}
				else if (itemData.sellType_ == 2)
				{
					itemData.restNum_ = 1;
				}
				// Items matching none of the branches above keep whatever restNum_ they already
				// had.
				if (itemData.restNum_ > 0)
				{
					ary1.AddElement(itemData);
				}
			}
		}

		public void Draw_worldMap(bririlin.unity.ui.Graphics g, bool isDrawBack)
		{
			// In background mode, the method looks for the first form with id 4 and type_ 100. If
			// that form is the topmost one, nothing is drawn. If it is found lower in the stack,
			// its map is drawn in normal mode. If none exists, nothing is drawn.
			if (isDrawBack)
			{
				SubForm subForm = null;
				for (int i = 0; i < formMan_.GetFormsNum(); i++)
				{
					bririlin.unity.form.FormBase form = formMan_.GetForm(i);
					if (form.GetId() != 4)
					{
						continue;
					}
					if (((SubForm)(object)form).type_ == 100)
					{
						subForm = (SubForm)(object)form;
						if (i == formMan_.GetFormsNum() - 1)
						{
							return;
						}
						break;
					}
				}
				if (subForm != null)
				{
					subForm.Draw_worldMap(g, false);
				}
				return;
			}
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			bririlin.unity.ui.Font font = g.GetFont(null);
			bool flag = false;
			// flag is set when the topmost form is a type 100 SubForm, and it gates the touch
			// areas added at the end.
			bririlin.unity.form.FormBase form2 = formMan_.GetForm(formMan_.GetFormsNum() - 1);
			if (form2 != null && form2.GetId() == 4)
			{
				SubForm subForm2 = (SubForm)(object)form2;
				if (subForm2.type_ == 100)
				{
					flag = true;
				}
			}
			// The origin is saved and reset so drawing uses screen coordinates, and the area above
			// y = 23 is clipped. Both are undone near the end: the clip before the touch areas,
			// the origin last.
			int originX_ = g.GetOriginX();
			int originY_ = g.GetOriginY();
			g.SetOrigin(0, 0);
			g.ClipRect(0f, 23f, GameForm.VIEW_W, (float)GameForm.VIEW_H, true);
			// The z-sort list must be cleared before the map's Draw fills it. The sorted objects
			// then draw over the map, and the cursor draws over both.
			apdat_.ClearZSortObjects();
			apdat_.map_.Draw_worldMap(g, frame_, this);
			apdat_.DrawZSortObjects(g, false);
			apdat_.camera.DrawCursor(g);
			// Looks up the data of the map cell under the camera address. It is null when the cell
			// holds nothing.
			data.WorldMapData worldMapData = apdat_.map_.GetWorldMapData(leagueData_.id_, game.Camera.camera_address[0], game.Camera.camera_address[1]);
			// When wmParam_[0] is 1, the title plate and info panel are hidden, but the map,
			// effects and touch areas are still drawn.
			if (wmParam_[0] != 1)
			{
				// flag2 marks map ids 8 and 9. An opponent is looked up only for map 8 with a
				// nonzero netBattleState_, taking the first friend whose friendId_ equals
				// netBattleFriendId_.
				bool flag2 = worldMapData != null && (worldMapData.mapId_ == 8 || worldMapData.mapId_ == 9);
				friend.Friend opponent = null;
				if (flag2 && worldMapData.mapId_ == 8 && worldMapData.netBattleState_ != 0)
				{
					friend.FriendData instance = friend.FriendData.GetInstance();
					for (int i2 = 0; i2 < instance.friendList_.Size(); i2++)
					{
						friend.Friend friend2 = (friend.Friend)instance.friendList_.ElementAt(i2);
						if (friend2.friendId_.Equals(worldMapData.netBattleFriendId_))
						{
							opponent = friend2;
							break;
						}
					}
				}
				// The plate is 141 px wide and starts 71 px left of the centre; on a 240 px wide
				// view it starts at x = 49.
				num = view_.GetGameWidth() / 2 - 71;
				num2 = 42;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(10, 101, 20));
				g.DrawRect(num, num2, 141f, 22f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(86, 175, 236));
				g.DrawLine(num + 1, num2 + 1, num + 140, num2 + 1, 1f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(13, 126, 178));
				g.FillRect(num + 1, num2 + 2, 140f, 18f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(13, 180, 220));
				g.DrawLine(num + 1, num2 + 20, num + 140, num2 + 20, 1f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 87, 110));
				g.DrawLine(num + 1, num2 + 21, num + 140, num2 + 21, 1f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(7, 87, 110));
				g.DrawLine(num + 3, num2 + 2, num + 138, num2 + 2, 1f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(35, 35, 35));
				g.DrawLine(num + 3, num2 + 3, num + 138, num2 + 3, 1f);
				Draw_gradationBack(g, num + 3, num + 138, num2 + 4, num2 + 4 + 15 - 1, 59, 60, 60, 109, 109, 109);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(254, 254, 254));
				g.DrawLine(num + 3, num2 + 19, num + 138, num2 + 19, 1f);
				g.SetColor(SC_WINDOW_WHITE);
				global::System.String str = string.Empty;
				// Title priority: an empty or state-0 cell shows the league name, then the found
				// opponent, then quest data (map 9 at state 0 falls back to the league name), then
				// league data. Otherwise the title stays empty.
				if (worldMapData == null || (worldMapData != null && worldMapData.state_ == 0))
				{
					str = leagueData_.name2_;
				}
				else if (opponent != null)
				{
					str = LT("<0>さん", opponent.name_);
				}
				else if (worldMapData.IsQuestData())
				{
					str = ((worldMapData.mapId_ != 9 || worldMapData.netBattleState_ != 0) ? worldMapData.GetQuestData().name_ : leagueData_.name2_);
				}
				else if (worldMapData.IsLeagueData())
				{
					str = worldMapData.GetLeagueData().name2_;
				}
				g.DrawString(str, (float)(view_.GetGameWidth() / 2), (float)(num2 + 5), 2);
				if (leagueData_.id_ == 8 || leagueData_.id_ == 9)
				{
					long restSecondToRecoverNBStamina = apdat_.GetRestSecondToRecoverNBStamina();
					// Splits the rest seconds into hours, minutes of the hour and seconds; for
					// example, 3725 gives minute 1, second 2, second2 5. The call passes second
					// and second2 as its minute and second arguments.
					int minute = (int)(restSecondToRecoverNBStamina / 3600);
					int second = (int)(restSecondToRecoverNBStamina % 3600 / 60);
					int second2 = (int)(restSecondToRecoverNBStamina % 3600 % 60);
					num = view_.GetGameWidth() / 2 - 111;
					num2 = num2 + 5 + 16;
					Draw_nbStaminaRecoverTime(g, num + 10, num2, second, second2);
				}
				// The bottom panel is 240 px wide and starts 70 px above the bottom, with three
				// outlines and a gradient inset 3 px.
				num = view_.GetGameWidth() / 2 - 120;
				num2 = view_.GetGameHeight() - 70;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(59, 91, 161));
				g.DrawLine(num, num2, num + 239, num2, 1f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(83, 128, 223));
				g.DrawRect(num, num2 + 1, 239f, 68f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(80, 219, 255));
				g.DrawRect(num + 1, num2 + 2, 237f, 66f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(65, 156, 255));
				g.DrawRect(num + 2, num2 + 3, 235f, 64f);
				num = view_.GetGameWidth() / 2 - 117;
				num2 = view_.GetGameHeight() - 66;
				Draw_gradationBack(g, num, num + 233, num2, num2 + 62, 100, 142, 181, 29, 82, 130);
				// Panel text priority: empty or state-0 cell, then download in progress (page2_
				// 1), then not ready, then state 1, then quest details, then league details.
				if (worldMapData == null || (worldMapData != null && worldMapData.state_ == 0))
				{
					bool flag3 = false;
					// The win statistics appear only on league 9 while ints[66] is not 1. Every
					// other empty-cell case shows the selection prompt.
					if (apdat_.sysSave_.ints[66] != 1 && leagueData_.id_ != 8)
					{
						flag3 = true;
					}
					if (flag3 && leagueData_.id_ == 9)
					{
						int num5 = 87;
						g.SetColor(SC_WINDOW_WHITE);
						g.DrawString(LT("ＮＥＴ対戦リーグ"), (float)(view_.GetGameWidth() / 2 - num5), (float)(num2 + 25 - 8), 1);
						g.DrawString(LT("<0>勝", main.AppData.CommaSeparate(apdat_.sysSave_.ints[69])), (float)(view_.GetGameWidth() / 2 + num5), (float)(num2 + 25 - 8), 4);
						int num6 = 12;
						if (MyFormBase.En())
						{
							num6 = 9;
							MyFormBase.PushFontSize(g, num6);
						}
						// Wins still needed for the next rank are the table entry for rank
						// ints[63] minus ints[65], floored at 0. For example, needing 10 with 12
						// won gives 0.
						int num7 = main.AppData.ClampMin(game.UserData.NB_NEXTRANK_WINNUM[apdat_.sysSave_.ints[63]] - apdat_.sysSave_.ints[65], 0);
						// (12 - num6) / 2 lowers the smaller font to stay centred: a size of 9
						// gives 3 / 2 = 1 px.
						g.DrawString2(LT("", num7), (float)(view_.GetGameWidth() / 2), (float)(num2 + 25 + 8 + 1 + (12 - num6) / 2), 2);
						if (MyFormBase.En())
						{
							MyFormBase.BackFontSize(g);
						}
					}
					else
					{
						g.SetColor(SC_WINDOW_WHITE);
						g.DrawString("対戦相手を選択してください", (float)(view_.GetGameWidth() / 2), (float)(num2 + 25), 2);
					}
				}
				else if (page2_ == 1)
				{
					g.SetColor(SC_WINDOW_WHITE);
					g.DrawString("ダウンロード中です", (float)(view_.GetGameWidth() / 2), (float)(num2 + 25), 2);
				}
				else if ((worldMapData.netBattleState_ != 2 && worldMapData.isFriendDataUpdate_) || worldMapData.netBattleState_ == 0)
				{
					g.SetColor(SC_WINDOW_WHITE);
					g.DrawString("準備中です", (float)(view_.GetGameWidth() / 2), (float)(num2 + 25), 2);
				}
				else if (worldMapData.netBattleState_ == 1)
				{
					g.SetColor(SC_WINDOW_WHITE);
					g.DrawString("タッチでチーム情報をダウンロード", (float)(view_.GetGameWidth() / 2), (float)(num2 + 25), 2);
				}
				else if (worldMapData.IsQuestData())
				{
					data.QuestMatchData questData = worldMapData.GetQuestData();
					// A single enemy shows team details; several enemies show the tournament text.
					if (questData.matchEnemy_.Length == 1)
					{
						data.TeamData teamData = null;
						// A team_ of -1 leaves teamData null, so the name stays empty and every
						// figure is drawn as 0.
						if (worldMapData.team_ != -1)
						{
							teamData = apdat_.tData_[worldMapData.team_];
						}
						int num8 = 0;
						int num9 = 0;
						int num10 = 0;
						int num11 = 0;
						int num12 = 0;
						if (teamData != null)
						{
							num8 = teamData.warPotential_;
							// Fans are scaled by 100 here. The net-battle branch divides by 100
							// again, while the other branches print num9 as it is, so fan_ 12
							// shows as 1,200 there.
							num9 = teamData.fan_ * 100;
							num10 = teamData.battleResult_[0];
							num11 = teamData.battleResult_[1];
							num12 = teamData.battleResult_[2];
						}
						if (flag2)
						{
							g.SetColor(SC_WINDOW_WHITE);
							if (opponent != null)
							{
								g.DrawString(opponent.name_, (float)(num + 18), (float)(num2 + 5), 1);
							}
							else
							{
								g.DrawString(worldMapData.netBattleFriendName_, (float)(num + 18), (float)(num2 + 5), 1);
							}
							int nbRank_ = (teamData == null) ? 0 : teamData.nbRank_;
							int nbRank2_ = (teamData == null) ? 0 : teamData.nbRank2_;
							g.SetColor(SC_WINDOW_WHITE);
							if (Jp())
							{
								g.DrawString("対戦ﾗﾝｸ", (float)(num + 124), (float)(num2 + 5), 1);
								udat_.DrawNbRank(g, num + 124 + 56 + 10, num2 + 5 + 12, nbRank_, nbRank2_);
								global::System.String str2 = "ﾁｰﾑ評価";
								g.SetColor(SC_WINDOW_WHITE);
								g.DrawString(str2, (float)(num + 18), (float)(num2 + 25));
								if (worldMapData.IsRevenge())
								{
									g.SetColor(SC_WINDOW_RED);
								}
								// The value sits after the label, offset by the label's width plus
								// 12 px (9 px in the smaller font), and turns red when IsRevenge
								// is true.
								g.DrawString(string.Empty + num8, (float)(num + 18 + (font.StringWidth(str2) + 12)), (float)(num2 + 25));
								g.SetColor(SC_WINDOW_WHITE);
								g.DrawString(LT("ﾌｧﾝ数    <0>人", main.AppData.CommaSeparate(num9 / 100)), (float)(num + 124), (float)(num2 + 25), 1);
							}
							else
							{
								PushFontSize(g, 11);
								g.DrawString("対戦ﾗﾝｸ", (float)(num + 124), (float)(num2 + 5), 1);
								udat_.DrawNbRank(g, num + 124 + 56 + 10 + 16, num2 + 5 + 12, nbRank_, nbRank2_);
								global::System.String str3 = "ﾁｰﾑ評価";
								g.SetColor(SC_WINDOW_WHITE);
								g.DrawString(str3, (float)(num + 18), (float)(num2 + 25));
								if (worldMapData.IsRevenge())
								{
									g.SetColor(SC_WINDOW_RED);
								}
								g.DrawString(string.Empty + num8, (float)(num + 18 + (font.StringWidth(str3) + 9)), (float)(num2 + 25));
								g.SetColor(SC_WINDOW_WHITE);
								g.DrawString(LT("ﾌｧﾝ数    <0>人", main.AppData.CommaSeparate(num9 / 100)), (float)(num + 124), (float)(num2 + 25), 1);
								BackFontSize(g);
							}
						}
						else if (Jp())
						{
							g.SetColor(SC_WINDOW_WHITE);
							global::System.String str4 = string.Empty;
							if (teamData != null)
							{
								str4 = teamData.name_;
							}
							g.DrawString(str4, (float)(num + 18), (float)(num2 + 5));
							g.SetColor(SC_WINDOW_WHITE);
							g.DrawString("ﾁｰﾑ評価", (float)(num + 18), (float)(num2 + 25));
							if (worldMapData.IsRevenge())
							{
								g.SetColor(SC_WINDOW_RED);
							}
							g.DrawString(string.Empty + num8, (float)(num + 18 + 54), (float)(num2 + 25));
							g.SetColor(SC_WINDOW_WHITE);
							// The tab-joined arguments are in the order battleResult_[0], [2],
							// [1].
							g.DrawString(LT("<0>勝 <1>敗 <2>分", num10 + "\t" + num12 + "\t" + num11), (float)(num + 227), (float)(num2 + 5), 4);
							g.DrawString(LT("ﾌｧﾝ数    <0>人", main.AppData.CommaSeparate(num9)), (float)(num + 124), (float)(num2 + 25), 1);
						}
						else
						{
							g.SetColor(SC_WINDOW_WHITE);
							global::System.String str5 = string.Empty;
							if (teamData != null)
							{
								str5 = teamData.name_;
							}
							PushFontSize(g, 11);
							g.DrawString(str5, (float)(num + 18), (float)(num2 + 5));
							BackFontSize(g);
							PushFontSize(g, 11);
							global::System.String str6 = "ﾁｰﾑ評価";
							g.SetColor(SC_WINDOW_WHITE);
							g.DrawString(str6, (float)(num + 18), (float)(num2 + 25));
							if (worldMapData.IsRevenge())
							{
								g.SetColor(SC_WINDOW_RED);
							}
							g.DrawString(string.Empty + num8, (float)(num + 18 + (font.StringWidth(str6) + 9)), (float)(num2 + 25));
							BackFontSize(g);
							g.SetColor(SC_WINDOW_WHITE);
							PushFontSize(g, 10);
							g.DrawString(LT("<0>勝 <1>敗 <2>分", num10 + "\t" + num12 + "\t" + num11), (float)(num + 227), (float)(num2 + 5 + 1), 4);
							BackFontSize(g);
							PushFontSize(g, 11);
							g.DrawString(LT("ﾌｧﾝ数    <0>人", main.AppData.CommaSeparate(num9)), (float)(num + 124), (float)(num2 + 25), 1);
							BackFontSize(g);
						}
						if (flag2)
						{
							int num13 = (teamData == null) ? 0 : teamData.winTotal_;
							int num14 = (teamData == null) ? 0 : teamData.loseTotal_;
							int num15 = 0;
							// The win rate is an integer percentage guarded against zero games: 7
							// wins and 3 losses give 70, and 2 wins and 1 loss give 66.
							if (num13 + num14 > 0)
							{
								num15 = num13 * 100 / (num13 + num14);
							}
							global::System.String text = LT("通算   <0>勝  <1>敗 （勝率<2>%）", main.AppData.CommaSeparate(num13) + "\t" + main.AppData.CommaSeparate(num14) + "\t" + num15);
							g.SetColor(SC_WINDOW_WHITE);
							int num16 = 12;
							if (MyFormBase.En())
							{
								num16 = 10;
								MyFormBase.PushFontSize(g, num16);
							}
							g.DrawString(text, (float)(view_.GetGameWidth() / 2), (float)(num2 + 45 + (12 - num16) / 2), 2);
							if (MyFormBase.En())
							{
								MyFormBase.BackFontSize(g);
							}
						}
						else
						{
							num = view_.GetGameWidth() / 2 - 96;
							num2 = view_.GetGameHeight() - 23;
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(34, 192, 206));
							g.DrawRect(num, num2, 190f, 18f);
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(54, 242, 248));
							g.DrawRect(num + 1, num2 + 1, 188f, 16f);
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(25, 150, 167));
							g.FillRect(num + 2, num2 + 2, 187f, 15f);
							int num17 = 0;
							// Counts the collected win bonuses; two true flags out of three are
							// shown as "2/3".
							for (int j = 0; j < worldMapData.winBonus_isGet_.Length; j++)
							{
								if (worldMapData.winBonus_isGet_[j])
								{
									num17++;
								}
							}
							g.SetColor(SC_WINDOW_WHITE);
							g.DrawString(LT("条件勝利  <0>/<1>達成", num17 + "\t" + worldMapData.winBonus_isGet_.Length), (float)(view_.GetGameWidth() / 2 - 53), (float)(view_.GetGameHeight() - 19));
							apdat_.DrawSeb(g, num + 19, num2 + 16, apdat_.resCom2_.seb[9], apdat_.resCom2_.img[55], 0);
						}
					}
					else
					{
						g.SetColor(SC_WINDOW_WHITE);
						g.DrawString(questData.name_, (float)(view_.GetGameWidth() / 2), (float)(num2 + 5), 2);
						g.DrawString("トーナメントに参加できます", (float)(view_.GetGameWidth() / 2), (float)(num2 + 33), 2);
					}
				}
				else if (worldMapData.IsLeagueData())
				{
					g.SetColor(SC_WINDOW_WHITE);
					data.LeagueData leagueData = worldMapData.GetLeagueData();
					g.DrawString(leagueData.name2_, (float)(view_.GetGameWidth() / 2), (float)(num2 + 5), 2);
					g.DrawString("リーグ戦に参加できます", (float)(view_.GetGameWidth() / 2), (float)(num2 + 33), 2);
				}
			}
			// Effects draw inside the map clip, before it is popped.
			DrawEffect(g);
			g.PopClip();
			if (flag)
			{
				// The first registration of touch id 17 covers a 2000 px square from -1000 with
				// Flag(40). Later frames register the game screen's size instead.
				if (view_.CheckFirstTouch(17))
				{
					bririlin.unity.surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, bririlin.unity.surface.TouchOption.Drag(1, 1).Flag(40));
				}
				else
				{
					bririlin.unity.surface.GameView.AddTouch(g, 17, 0, 0, bririlin.unity.surface.GameView.GetInstance().GetGameWidth(), bririlin.unity.surface.GameView.GetInstance().GetGameHeight(), 0, bririlin.unity.surface.TouchOption.Drag(1, 1));
				}
			}
			g.SetOrigin(originX_, originY_);
		}

		public static void CreateTapjoy()
		{
			// Opens the offerwall through the static TapjoyForm method.
			system.form.TapjoyForm.ShowOfferwall();
		}

		public static SubForm CreateGetTapJoyBonus(int ticketNum)
		{
			int num = ticketNum;
			global::System.String mes = LT("【報酬】<co=0066cc>ﾌﾟﾚﾐｱﾁｹｯﾄ</co>を<0>枚\nもらいました", string.Empty + num);
			return null;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Builds " type(type_.type2_),userid=…" with "null" for a missing id. It appends that text
		/// to strs[10] and saves on every call, even when the empty string is returned because
		/// DEBUG_BILLING_ERROR_LOG is off.
		/// </summary>
		public string GetErrorLog()
		{
			global::System.String str = " ";
			global::System.String str2 = str;
			str = str2 + "type(" + type_ + "." + type2_ + "),";
			str = str + "userid=" + ((apdat_.sysSave_.strs[13] == null) ? "null" : apdat_.sysSave_.strs[13]) + string.Empty;
			apdat_.sysSave_.strs[10] += str;
			apdat_.SaveSystem();
			if (!cfg.MyConfig.DEBUG_BILLING_ERROR_LOG)
			{
				return string.Empty;
			}
			return str;
		}

		/// <summary>
		/// The previous thread is interrupted and waited for first. Mode, state and arguments are
		/// set before the new JThread is created, so its run code sees them. The form itself is the
		/// runnable.
		/// </summary>
		public void ThreadStart(int thMode, object arg)
		{
			SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
			ThreadInterrupt();
			thException_ = null;
			thMode_ = thMode;
			threadState_ = 1;
			thArguments_ = arg;
			th_ = new java.lang.JThread(this);
			th_.Start();
		}

		/// <summary>
		/// Exceptions from Interrupt and Sleep are swallowed. The method waits while th_ is
		/// non-null, at most ten 100 ms sleeps (about one second), then returns even if th_ is
		/// still set, since it never clears th_ itself.
		/// </summary>
		public void ThreadInterrupt()
		{
			try
			{
				if (th_ != (JThread)null)
				{
					th_.Interrupt();
				}
			}
			catch (global::System.Exception)
			{
			}
			int num = 0;
			while (th_ != (JThread)null)
			{
				try
				{
					JThread.Sleep(100L);
				}
				catch (global::System.Exception)
				{
				}
				num++;
				if (num >= 10)
				{
					break;
				}
			}
		}

		private void Init_migration()
		{
			// Logs the user id kept in strs[13], the same field GetErrorLog reports.
			main.AppData.LogOut("■SubForm.cs Init_migration() userId = " + apdat_.sysSave_.strs[13]);
		}
	}
}
