/*
 * Draws one frame of the sub-window whose kind is held in type_: a training list with an effect
 * grid for the selected training, an animated special-training result screen, one page of the
 * training-combination dictionary, a scrolling grid of all combinations, or a supervisor detail
 * panel. Any other type is passed on to _draw3_1. Every branch reads form state that other code
 * keeps up to date (type_, select_, scrollValue_, page_, ary1, frame_, training_cnt) and only
 * renders from it. Most branches also register their touch regions through GameView.AddTouch while
 * drawing, and list rows use the touch id 131072 | index so each row's id carries its list index.
 */
using data;
using game;
using main;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable

	{

		private void _draw3(bririlin.unity.ui.Graphics g)
		{
			// i, num2, i2 and i3 are scratch x/y coordinates that are reassigned many times in
			// every branch, so each value only holds until the next assignment in the same block.
			int i = 0;
			int num2 = i;
			int i2 = i;
			int i3 = i;
			// The font is taken once, before any PushFontSize call, and is used later only for
			// StringWidth measurements in the combination banner.
			bririlin.unity.ui.Font currentFont = g.GetFont(null);
			if (this.type_ == SubForm.TYPE_TRAINING_T)
			{
				// The window is drawn num pixels taller than the base 176, and most y positions
				// below subtract num / 2 to keep the content centred; with 15 that is a 7 pixel
				// upward shift because the division is integer.
				int num = 15;
				// Clamping select_ to the last list index keeps the ElementAt(select_) lookup for
				// the lower panel in range when the list is shorter than the stored selection.
				this.select_ = AppData.Clamp(this.select_, 0, this.ary1.Size() + -1);
				this.apdat_.DrawWindow(g, 228, 176 + num, 0, "練習リスト");
				num2 = TYPE_SUPERVISOR_YEAREND - num / 2;
				// Builds three header cells. Each pass of j picks that cell's x, width and label,
				// and the same box drawing code then runs for all three.
				for (int j = 0; j < 3; j++)
				{
					int num3 = 0;
					string text = string.Empty;
					if (j == 0)
					{
						i2 = TYPE_MATCHEND;
						num3 = TYPE_FADE_OUT;
						text = "名前";
					}
					else if (j == 1)
					{
						i2 = 134;
						num3 = 26;
						text = "Lv";
					}
					else if (j == 2)
					{
						i2 = 173;
						num3 = TYPE_SPONSOR2;
						text = "消費";
					}
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(DEF_WSIZE_W5, 229, 187));
					// The outline is num3 - 1 wide and the fill starts 1 pixel inside at width
					// num3 - 2, so the fill stays inside the border.
					g.DrawRect((float)i2, (float)num2, (float)(num3 - 1), 16f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 250, 190));
					g.FillRect((float)(i2 + 1), (float)(num2 + 1), (float)(num3 - 2), 15f);
					g.SetColor(this.SC_WINDOW_BLUE);
					// The label is placed at the cell's horizontal midpoint with anchor flag 2,
					// the same flag used for the other midpoint-placed strings in this method.
					g.DrawString(text, (float)(i2 + num3 / 2), (float)(num2 + 3), 2);
				}
				num2 = TYPE_ITEMDROP - num / 2;
				this.apdat_.DrawBox(g, 12, num2, 227, num2 + 90 + num);
				g.SetColor(SC_WINDOW_BLACK);
				// num4 is the base x for every element of a list row; icon, name, cost and cursor
				// are all offset from it.
				int num4 = 23;
				// Iterates from the scroll position and stops after five visible rows. num5 is the
				// on-screen slot: with scrollValue_ = 3, items 3 to 7 fill slots 0 to 4 and item 8
				// breaks out.
				for (int k = this.scrollValue_; k < this.ary1.Size(); k++)
				{
					int num5 = k - this.scrollValue_;
					if (num5 >= 5)
					{
						break;
					}
					// Each row is 20 pixels below the previous one, starting 15 below the list box
					// top.
					i3 = num2 + 15 + num5 * 20;
					data.TrainingData trainingDatum = (data.TrainingData)this.ary1.ElementAt(k);
					if (k == this.select_)
					{
						// The highlight is filled before the row contents so the icon and text are
						// drawn over it.
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(247, 203, TYPE_RESTORE));
						g.FillRect((float)(num4 + 13), (float)i3, 181f, 19f);
					}
					// The touch id ORs 131072 with the list index k, so every row gets a distinct
					// id that carries its index.
					surface.GameView.AddTouch(g, 11, num4 + 13 - 16, i3, 197, 19, 131072 | k, bririlin.unity.surface.TouchOption.Create(16).Margin(30, 0, 0, 0));
					Draw_icon(g, num4 - 3, i3 + 1, 5, trainingDatum.icon_);
					g.SetColor(SC_WINDOW_BLACK);
					// Outside the Jp() case the name is drawn at font size 10 and nudged right and
					// down. Each PushFontSize is paired with BackFontSize so later text keeps the
					// previous size.
					if (!MyFormBase.Jp())
					{
						MyFormBase.PushFontSize(g, 10);
						g.DrawString(trainingDatum.name_, (float)(num4 + 14 + 2), (float)(i3 + 2 + 1 + 1));
						MyFormBase.BackFontSize(g);
					}
					else
					{
						g.DrawString(trainingDatum.name_, (float)(num4 + 14), (float)(i3 + 2 + 1));
					}
					// Element 0 of this training's category entry is the number drawn in the Lv
					// column, and element 1 feeds the progress bar below.
					long num6 = (long)this.udat_.trainingCategory_[trainingDatum.elementIndex_][0];
					this.apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, num6, 149, i3 + 1 + 1, 0, 2);
					// The bar length is computed in two steps: progress is rescaled from
					// 0..lvUpNum_ into 0..TYPE_WORLDMAP, and that value is rescaled into 0..27
					// pixels.
					int i4 = GameUtil.RateConvert(this.udat_.trainingCategory_[trainingDatum.elementIndex_][1], 0, trainingDatum.lvUpNum_, 0, TYPE_WORLDMAP, true);
					int num7 = GameUtil.RateConvert(i4, 0, TYPE_WORLDMAP, 0, 27, true);
					// An lvUpNum_ of -1 forces the full 27 pixel bar whatever the stored progress
					// is.
					if (trainingDatum.lvUpNum_ == -1)
					{
						num7 = 27;
					}
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(2, 1, 1));
					// A 28 pixel dark track is drawn first, and the coloured line of up to 27
					// pixels is drawn over it from x 135.
					g.FillRect(135f, (float)(i3 + 13 + 1), 28f, 2f);
					// Skipping zero length stops a line with equal start and end points from being
					// drawn for an empty bar.
					if (num7 > 0)
					{
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 227, 176));
						g.DrawLine(135f, (float)(i3 + 13 + 1), (float)(135 + num7), (float)(i3 + 13 + 1), 1f);
					}
					// The cost icon comes from RESEARCHP_ICON indexed by the training's costType_,
					// so the icon changes with the cost kind.
					this.apdat_.DrawSeb(g, num4 + 151, i3 + 1 + 1, this.apdat_.resCom_.seb[TYPE_NEWGAME2], this.apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[trainingDatum.costType_]);
					// The cost number uses one of two styles (TYPE_MATCHNEXT or 91), chosen by
					// what ChResearchPoint returns for this cost type and amount.
					if (this.udat_.ChResearchPoint(trainingDatum.costType_, trainingDatum.GetCost()))
					{
						this.apdat_.DrawNumImage(g, TYPE_MATCHNEXT, (long)trainingDatum.GetCost(), num4 + 189, i3 + 4 + 1, 0, 4);
					}
					else
					{
						this.apdat_.DrawNumImage(g, 91, (long)trainingDatum.GetCost(), num4 + 189, i3 + 4 + 1, 0, 4);
					}
					if (trainingDatum.IsNew())
					{
						Draw_newMark(g, num4 - 5, i3 + 2 + 1, this.frame_);
					}
					// The cursor sprite is drawn after all row content so it sits on top of the
					// highlight and text.
					if (k == this.select_)
					{
						this.apdat_.resCom_.seb[63].Draw(g, (float)(num4 - 6), (float)(i3 + 9 + 1), this.apdat_.resCom_.img, -1);
					}
				}
				// The scroll bar takes the current scroll offset, a maximum of Size() - 1 and a
				// page of 5 rows, matching the five-row loop above.
				this.apdat_.DrawVerticalScroll2(g, 229, TYPE_TICKET_PRICE - num / 2, 3, TYPE_FADE_IN2 + num, this.scrollValue_, this.ary1.Size() - 1, 5);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(222, 234, 225));
				g.DrawLine(127f, (float)(TYPE_FADE_OUT - num / 2), 127f, (float)(MOVETOBUS_END + num), 1f);
				g.DrawLine(170f, (float)(TYPE_FADE_OUT - num / 2), 170f, (float)(MOVETOBUS_END + num), 1f);
				// The lower panel always describes the clamped selection, not the topmost visible
				// row.
				data.TrainingData selectData = (data.TrainingData)this.ary1.ElementAt(this.select_);
				i = 13;
				num2 = 170 + num / 2;
				int num8 = DEF_WSIZE_W7;
				int num9 = TYPE_SPONSOR_CONTRACT;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(Type_Mail, 131, TYPE_TENANT_DESTRUCT));
				// Three outlines, each inset 1 pixel and shrunk 2 pixels from the previous one,
				// are followed by a fill inset 3 pixels. This produces a layered frame around the
				// num8 x num9 effect panel.
				g.DrawRect((float)i, (float)num2, (float)(num8 - 1), (float)(num9 - 1));
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 182, 31));
				g.DrawRect((float)(i + 1), (float)(num2 + 1), (float)(num8 - 3), (float)(num9 - 3));
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(254, 142, TYPE_TRADE_EF));
				g.DrawRect((float)(i + 2), (float)(num2 + 2), (float)(num8 - 5), (float)(num9 - 5));
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(250, 255, 240));
				g.FillRect((float)(i + 3), (float)(num2 + 3), (float)(num8 - 6), (float)(num9 - 6));
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(199, 219, 160));
				// One horizontal divider and three vertical ones split the panel into the cells
				// filled by the effect loop below.
				g.DrawLine(16f, (float)(num2 + 23), 219f, (float)(num2 + 23), 1f);
				g.DrawLine(47f, (float)(num2 + 3), 47f, (float)(num2 + TYPE_SPONSOR_TOP), 1f);
				g.DrawLine(115f, (float)(num2 + 3), 115f, (float)(num2 + TYPE_SPONSOR_TOP), 1f);
				g.DrawLine(183f, (float)(num2 + 3), 183f, (float)(num2 + TYPE_SPONSOR_TOP), 1f);
				i = 30;
				num2 = 177 + num / 2;
				// Lays out at most six effect entries, three per row: l % 3 is the column and l /
				// 3 is the row. For l = 4 the cell is column 1, row 1, at x = 30 +
				// TYPE_EDITFORMATION_PRINT and y = num2 + 21.
				for (int l = 0; l < selectData.eff_.Length; l++)
				{
					if (l >= 6)
					{
						break;
					}
					i2 = i + l % 3 * TYPE_EDITFORMATION_PRINT;
					i3 = num2 + l / 3 * 21;
					// Half of sprite[4] is subtracted from i2, which centres the parameter icon on
					// the column position.
					int[] sprite = this.apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(l, 0);
					this.apdat_.DrawSeb(g, i2 - sprite[4] / 2, i3, this.apdat_.resCom_.seb[TYPE_TENANT_INFO], this.apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], l);
					// Each column's gauge is shifted one more pixel left than the previous
					// column's.
					int i5 = i2 - l % 3;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(138, 226, 238));
					g.FillRect((float)(i5 + 19), (float)(i3 - 2), 33f, 3f);
					g.FillRect((float)(i5 + 19), (float)(i3 + 11), 33f, 3f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_FADE_IN, 212, 230));
					g.FillRect((float)(i5 + 19), (float)(i3 + 1), 33f, 10f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(DEF_WSIZE_W5, DEF_WSIZE_W7, DEF_WSIZE_W5));
					g.DrawRect((float)(i5 + 18), (float)(i3 - 3), 35f, 18f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(230, 249, 224));
					g.DrawRect((float)(i5 + 18), (float)(i3 - 3), 34f, 17f);
					// The displayed strength is the integer mean of the two eff_ values; 3 and 6
					// give 4. A mean of zero or less leaves the gauge empty.
					int i6 = (selectData.eff_[l][0] + selectData.eff_[l][1]) / 2;
					if (i6 > 0)
					{
						int i7 = data.TrainingData.GetTrainingAddParamNum(i6);
						// GetTrainingAddParamNum turns the mean into a 1-based level, and level -
						// 1 selects the sprite frame.
						this.apdat_.DrawSeb(g, i5 + 17, i3 - 2, this.apdat_.resCom_.seb[TYPE_UnityShow], this.apdat_.resCom_.img[218], i7 - 1);
					}
				}
			}
			else if (this.type_ == SubForm.TYPE_TRAINING_EF3)
			{
				this.apdat_.DrawWindow(g, 228, 176, 0, "特別な練習");
				// The special-training screen shows the training stored at index TRA_SELECT_TRA,
				// not the list selection.
				data.TrainingData trainingDatum1 = this.apdat_.trainingData_[data.TrainingData.TRA_SELECT_TRA];
				i = 30;
				num2 = TYPE_TRADE_TOP;
				g.DrawImage(this.apdat_.resEvent_.img[11], (float)i, (float)num2);
				int num10 = 0;
				// Walks the fixed player slots of the training. A slot value of -1 means the slot
				// is empty, and nothing is drawn there except the shared bar later.
				for (int m = 0; m < data.TrainingData.TRA_PLAYER.Length; m++)
				{
					i3 = TYPE_TRADE_SUCCESS + SubForm.TYPE_TRAINING_EF3 * m;
					int i8 = 131;
					if (data.TrainingData.TRA_PLAYER[m] != -1)
					{
						data.PlayerData playerDataFromUid = UserData.GetPlayerDataFromUid(data.TrainingData.TRA_PLAYER[m]);
						int num11 = 0;
						int num12 = 0;
						int num13 = 0;
						// Once training_cnt reaches TRA_ANIME_TIME2[2] the characters are drawn in
						// the neutral pose (0, 0, no offset). Before that, SetWinCharaTraining
						// must run first, because it fills the shared WIN_CHA array that is read
						// right after it.
						if (this.training_cnt >= SubForm.TRA_ANIME_TIME2[2])
						{
							num11 = 0;
							num12 = 0;
						}
						else
						{
							this.SetWinCharaTraining(this.training_cnt, trainingDatum1.tMode_);
							num11 = SubForm.WIN_CHA[0];
							num12 = SubForm.WIN_CHA[2];
							num13 = SubForm.WIN_CHA[1];
						}
						this.apdat_.DrawSeb(g, i3, i8 - 4 + 1, this.apdat_.resCom_.seb[0], this.apdat_.resCom_.img[2], 4);
						this.udat_.SetDispPlayerData(num11, this.udat_.selectUniform_, playerDataFromUid.GetFaceImg(), num12, 1);
						this.udat_.DrawDispPlayer(g, i3, i8 - 4 + num13);
						// Between TRA_ANIME_TIME2[0] and [1], parameters are revealed one at a
						// time, 20 ticks each. num15 is the parameter being revealed and num16 the
						// tick within it; 47 ticks in gives parameter 2, tick 7.
						if (this.training_cnt >= SubForm.TRA_ANIME_TIME2[0] && this.training_cnt < SubForm.TRA_ANIME_TIME2[1])
						{
							int num14 = this.training_cnt - SubForm.TRA_ANIME_TIME2[0];
							int num15 = num14 / 20;
							int num16 = num14 % 20;
							int num17 = i3 - 13;
							int num18 = TYPE_INFO_ITEMALL;
							int[] numArray = null;
							// Only indices 0 to 5 have parameter icon sprites. For later indices
							// numArray stays null and a different sprite is drawn in the label
							// box.
							if (num15 < 6)
							{
								numArray = this.apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(num15, 0);
							}
							// The label box appears only after TRA_AT2[0] ticks of each 20 tick
							// step.
							if (num16 >= SubForm.TRA_AT2[0])
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
								g.DrawRect((float)num17, (float)num18, 30f, 12f);
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 223));
								g.FillRect((float)(num17 + 1), (float)(num18 + 1), 29f, 11f);
								if (numArray != null)
								{
									this.apdat_.DrawSeb(g, num17 + 15 - numArray[4] / 2, num18 - 1, this.apdat_.resCom_.seb[TYPE_TENANT_INFO], this.apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], num15);
								}
								else
								{
									this.apdat_.DrawSeb(g, num17 + 15 - 8, num18 + 3, this.apdat_.resCom_.seb[TYPE_TENANT_DESTRUCT], this.apdat_.resCom_.img[TYPE_USER_SEND], 0);
								}
							}
							num10 = data.TrainingData.TRA_UPPARAM_DISP[m][num15];
							// num19 goes from 12 down to 0 as the tick moves from TRA_AT[0] to
							// TRA_AT[1]. Together with the 12 pixel clip rect, this makes the
							// number slide up into view from below.
							int num19 = GameUtil.RateConvert(num16, SubForm.TRA_AT[0], SubForm.TRA_AT[1], 12, 0, true);
							g.ClipRect(num17, num18 + 15, 51f, 12f, true);
							// Values of 10 or more are drawn with a different number style than
							// single digits.
							if (num10 >= 10)
							{
								Draw_upParam(g, TYPE_MATCHNEXT, num17 + 6, num18 + 15 + num19, num10, 1);
							}
							else
							{
								Draw_upParam(g, TYPE_TEAM_INFO, num17 + 6, num18 + 15 + num19, num10, 1);
							}
							// PopClip must match the ClipRect above, or the clip would also
							// restrict everything drawn after this.
							g.PopClip();
						}
					}
				}
				i = TYPE_SHOPPING_TOP;
				num2 = 133;
				// The progress bar fills from 0 to 50 pixels over the same tick window as the
				// parameter reveal and sits inside a 52 pixel dark background.
				int num20 = GameUtil.RateConvert(this.training_cnt, SubForm.TRA_ANIME_TIME2[0], SubForm.TRA_ANIME_TIME2[1], 0, 50, true);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(26, 26, 31));
				g.FillRect((float)i, (float)num2, 52f, 7f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawRect((float)i, (float)num2, 51f, 6f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 153, TYPE_SUPERVISOR_DATA));
				g.FillRect((float)(i + 1), (float)(num2 + 1), (float)num20, 5f);
				// The image appears once the reveal window has ended. Outside the Jp() case it is
				// centred on TYPE_REVIEW using its own width, and in the Jp() case it is placed at
				// a fixed x.
				if (this.training_cnt >= SubForm.TRA_ANIME_TIME2[1])
				{
					if (!MyFormBase.Jp())
					{
						g.DrawImage(this.apdat_.resCom_.img[DEF_WSIZE_W5], (float)(TYPE_REVIEW - this.apdat_.resCom_.img[DEF_WSIZE_W5].GetWidth() / 2), 131f);
					}
					else
					{
						g.DrawImage(this.apdat_.resCom_.img[DEF_WSIZE_W5], 107f, 131f);
					}
				}
				// The combination banner is drawn only when trainingCombiData_ is set.
				if (this.trainingCombiData_ != null)
				{
					i = TYPE_MATCHNEXT;
					num2 = TYPE_SUPERVISOR_YEAREND;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(170, FW_W, DEF_WSIZE_W7));
					g.DrawRect((float)i, (float)num2, 168f, 19f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(DEF_WSIZE_W7, 227, 241));
					g.DrawRect((float)(i + 1), (float)(num2 + 1), 166f, 17f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(248, 248, 248));
					g.FillRect((float)(i + 2), (float)(num2 + 2), 165f, 16f);
					// Each category icon of the combination is placed 16 pixels to the right of
					// the previous one.
					for (int n = 0; n < this.trainingCombiData_.category_.Length; n++)
					{
						data.CategoryData categoryData = this.apdat_.categoryData_[this.trainingCombiData_.category_[n]];
						Draw_categoryIcon(g, categoryData.icon_, i + 12 + 16 * n, num2 + 3);
					}
					// str names the parameter in bonus_[0] and str1 shows the percentage in
					// bonus_[1]. Both are measured below so the pair can be centred as one line.
					string str = MyFormBase.LT("<0>効果", data.PlayerData.PARAM_NAME[this.trainingCombiData_.bonus_[0]]);
					string str1 = MyFormBase.LT("<0>%UP", (long)this.trainingCombiData_.bonus_[1]);
					if (!MyFormBase.Jp())
					{
						// Outside the Jp() case each string is measured at its own font size. The
						// total width is w1 + 3 + w2, str starts at 148 - total / 2, and str1 is
						// drawn with anchor 4 ending at 148 + total / 2. For widths 40 and 20 the
						// total is 63, so str starts at 117 and str1 ends at 179.
						int num21 = 9;
						int num22 = 10;
						MyFormBase.PushFontSize(g, num21);
						int num23 = currentFont.StringWidth(str);
						MyFormBase.BackFontSize(g);
						MyFormBase.PushFontSize(g, num22);
						int num24 = currentFont.StringWidth(str1);
						MyFormBase.BackFontSize(g);
						int num25 = num23 + 3 + num24;
						i = 148;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(22, TYPE_FADE_IN, 138));
						MyFormBase.PushFontSize(g, num21);
						// (12 - size) / 2 moves the smaller text down inside a 12 pixel line; both
						// 9 and 10 give an offset of 1 because the division is integer.
						g.DrawString(str, (float)(i - num25 / 2), (float)(num2 + 5 + (12 - num21) / 2));
						MyFormBase.BackFontSize(g);
						int num26 = 0;
						// frame_ is reduced modulo the last entry of TRAINING_COMBI_ANIME, and the
						// thresholds in order pick a phase from 0 to 4. Phases 1 and 3 switch the
						// percentage to the alternate colour, which makes it blink.
						int num27 = this.frame_ % SubForm.TRAINING_COMBI_ANIME[SubForm.TRAINING_COMBI_ANIME.Length - 1];
						if (num27 < SubForm.TRAINING_COMBI_ANIME[0])
						{
							num26 = 0;
						}
						else if (num27 < SubForm.TRAINING_COMBI_ANIME[1])
						{
							num26 = 1;
						}
						else if (num27 < SubForm.TRAINING_COMBI_ANIME[2])
						{
							num26 = 2;
						}
						else if (num27 < SubForm.TRAINING_COMBI_ANIME[3])
						{
							num26 = 3;
						}
						else if (num27 < SubForm.TRAINING_COMBI_ANIME[4])
						{
							num26 = 4;
						}
						if (num26 == 1 || num26 == 3)
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 207, TYPE_REPORT));
						}
						else
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
						}
						MyFormBase.PushFontSize(g, num22);
						g.DrawString(str1, (float)(i + num25 / 2), (float)(num2 + 5 + (12 - num22) / 2), 4);
						MyFormBase.BackFontSize(g);
					}
					else
					{
						// In the Jp() case both strings are measured with the current font and
						// separated by a fixed 6 pixel gap, again centred on x 148.
						int textWidth = currentFont.StringWidth(str) + 6 + currentFont.StringWidth(str1);
						i = 148;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(22, TYPE_FADE_IN, 138));
						g.DrawString(str, (float)(i - textWidth / 2), (float)(num2 + 5));
						int num28 = 0;
						int num29 = this.frame_ % SubForm.TRAINING_COMBI_ANIME[SubForm.TRAINING_COMBI_ANIME.Length - 1];
						if (num29 < SubForm.TRAINING_COMBI_ANIME[0])
						{
							num28 = 0;
						}
						else if (num29 < SubForm.TRAINING_COMBI_ANIME[1])
						{
							num28 = 1;
						}
						else if (num29 < SubForm.TRAINING_COMBI_ANIME[2])
						{
							num28 = 2;
						}
						else if (num29 < SubForm.TRAINING_COMBI_ANIME[3])
						{
							num28 = 3;
						}
						else if (num29 < SubForm.TRAINING_COMBI_ANIME[4])
						{
							num28 = 4;
						}
						if (num28 == 1 || num28 == 3)
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 207, TYPE_REPORT));
						}
						else
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0));
						}
						g.DrawString(str1, (float)(i + textWidth / 2), (float)(num2 + 5), 4);
					}
				}
				// The parameter table has one 12 pixel row per PARAM_NAME entry, with the icon
				// column at the left and one column per player slot.
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
				g.DrawRect(12f, 143f, 216f, 74f);
				i = 13;
				num2 = 144;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
				g.DrawRect((float)i, (float)num2, 30f, 56f);
				for (int o = 0; o < data.PlayerData.PARAM_NAME.Length; o++)
				{
					i3 = num2 + 12 * o;
					int i9 = 12;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
					g.DrawRect((float)i, (float)i3, 30f, (float)(i9 - 1));
					g.DrawLine((float)i, (float)(i3 + i9), (float)(i + 186 - 1), (float)(i3 + i9), 1f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 223));
					g.FillRect((float)(i + 1), (float)(i3 + 1), 29f, (float)(i9 - 2));
					int[] sprite1 = this.apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(o, 0);
					this.apdat_.DrawSeb(g, i + 15 - sprite1[4] / 2, i3 - 1, this.apdat_.resCom_.seb[TYPE_TENANT_INFO], this.apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], o);
					// Player columns are spaced TYPE_TRAINING_T apart, starting 31 pixels right of
					// the icon column.
					for (int p = 0; p < data.TrainingData.TRA_PLAYER.Length; p++)
					{
						i2 = i + 31 + SubForm.TYPE_TRAINING_T * p;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
						g.DrawRect((float)i2, (float)i3, 51f, (float)(i9 - 1));
						if (data.TrainingData.TRA_PLAYER[p] != -1)
						{
							data.PlayerData playerDataFromUid1 = UserData.GetPlayerDataFromUid(data.TrainingData.TRA_PLAYER[p]);
							int paramValue = 0;
							// The shown value moves from the player's current paramPhysical_ to
							// the target in TRA_UPPARAM between TRA_ANIME_TIME2[3] and [4]. As
							// soon as it differs from the starting value, num30 switches the
							// number style.
							paramValue = GameUtil.RateConvert(this.training_cnt, SubForm.TRA_ANIME_TIME2[3], SubForm.TRA_ANIME_TIME2[4], playerDataFromUid1.paramPhysical_[o], data.TrainingData.TRA_UPPARAM[p][o], true);
							int num30 = TYPE_FADE_IN2;
							if (playerDataFromUid1.paramPhysical_[o] != paramValue)
							{
								num30 = TYPE_YEAR_WORLDMVP;
							}
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_TRAINING_COMBI_ALL, TYPE_TRAINING_COMBI_ALL, TYPE_QUESTMATCH_LIST_NEW));
							g.FillRect((float)(i2 + 1), (float)(i3 + 1), 50f, (float)(i9 - 2));
							// GetPhyParamBarW scales the animated value to a bar of at most 50
							// pixels, which fits the 50 pixel background cell.
							int physicalParamBarW = data.PlayerData.GetPhyParamBarW(paramValue, 50);
							// The bar colour depends only on the parameter row index o, so each
							// parameter keeps the same colour in every player column.
							if (o == 0)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, FW_W, TYPE_YEAR_BEST_ELEVEN));
							}
							else if (o == 1)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(252, TYPE_TRAINING_EF3, 0));
							}
							else if (o == 2)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_NEWGAME_CREATE, DEF_WSIZE_W5, 255));
							}
							else if (o == 3)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_YEAR_STUDIO, 255, TYPE_ANNOUNCE_NETBATTLE));
							}
							else if (o == 4)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(248, 248, 248));
							}
							else if (o == 5)
							{
								g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 251, 0));
							}
							g.FillRect((float)(i2 + 1), (float)(i3 + 1), (float)physicalParamBarW, (float)(i9 - 2));
							this.apdat_.DrawNumImage(g, num30, (long)paramValue, i2 + 17, i3 + 2, 0, 2);
							// The increase is shown after the whole reveal has finished, or during
							// it once the reveal has reached this row. That means a later step has
							// started, or this row's step has passed TRA_AT[1]. For o = 2 with 45
							// ticks elapsed, the step is 2 and the tick is 5, so it shows only if
							// 5 >= TRA_AT[1].
							if (this.training_cnt >= SubForm.TRA_ANIME_TIME2[1] || this.training_cnt >= SubForm.TRA_ANIME_TIME2[0])
							{
								bool flag = false;
								if (this.training_cnt >= SubForm.TRA_ANIME_TIME2[1])
								{
									flag = true;
								}
								else
								{
									int num31 = this.training_cnt - SubForm.TRA_ANIME_TIME2[0];
									int num32 = num31 / 20;
									int num33 = num31 % 20;
									if (num32 > o || num32 == o && num33 >= SubForm.TRA_AT[1])
									{
										flag = true;
									}
								}
								if (flag)
								{
									int upValue = data.TrainingData.TRA_UPPARAM_DISP[p][o];
									// Increases of zero or less draw neither the number nor its
									// sprite.
									if (upValue > 0)
									{
										this.apdat_.DrawNumImage(g, TYPE_YEAR_SUPERVISOR, (long)upValue, i2 + 50, i3 + 3, 0, 4);
										this.apdat_.DrawSeb(g, i2 + 31, i3 + 3, this.apdat_.resCom_.seb[TYPE_YEAR_SUPERVISOR], this.apdat_.resCom_.img[TYPE_EVENT_QUESTMATCH_VICTORY], 10);
									}
								}
							}
						}
					}
					// After the player columns, each row ends with an empty bordered cell 187
					// pixels right of the row start.
					int i10 = i + 187;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 236, 244));
					g.DrawRect((float)i10, (float)i3, 27f, (float)(i9 - 1));
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 223));
					g.FillRect((float)(i10 + 1), (float)(i3 + 1), 26f, (float)(i9 - 2));
				}
				// Until training_cnt reaches the last TRA_ANIME_TIME2 entry, touch 5 is registered
				// with 65556. After that, touch 2 is registered with an option instead.
				if (this.training_cnt >= SubForm.TRA_ANIME_TIME2[SubForm.TRA_ANIME_TIME2.Length - 1])
				{
					surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
				}
				else
				{
					surface.GameView.AddTouch(5, 65556);
				}
			}
			else if (this.type_ == SubForm.TYPE_TRAINING_COMBI_DIC || this.type_ == SubForm.TYPE_TRAINING_COMBI_DIC_FROMINFO)
			{
				// The title shows the page as page_ + 1 over the number of entries in ary1, which
				// in this branch holds TrainingCombiData.
				this.apdat_.DrawWindow(g, 228, 176, 0, string.Concat(new object[] { MyFormBase.LT("特訓相性辞典"), " ", this.page_ + 1, "/", this.ary1.Size() }));
				this.apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT, 227, 190);
				this.Draw_titleBarArrow(g, 228, 176);
				data.TrainingCombiData block = (data.TrainingCombiData)this.ary1.ElementAt(this.page_);
				i = TYPE_TENANT_VAC;
				i2 = TYPE_TRADE_CHECK;
				for (int q = 0; q < block.category_.Length; q++)
				{
					data.CategoryData categoryDatum = this.apdat_.categoryData_[block.category_[q]];
					Draw_categoryIcon(g, categoryDatum.icon_, i + 17 * q, i2);
				}
				int num34 = TYPE_TENANT_INITBUILD;
				i3 = i2;
				// The bonus parameter icon is centred on num34 + 60 by subtracting half of
				// sprite[4].
				int[] sprite2 = this.apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(block.bonus_[0], 0);
				this.apdat_.DrawSeb(g, num34 + 60 - sprite2[4] / 2, i3, this.apdat_.resCom_.seb[TYPE_TENANT_INFO], this.apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], block.bonus_[0]);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(MyFormBase.LT("<0>%", (long)block.bonus_[1]), (float)(num34 + TYPE_TENANT_INFO), (float)(i3 + 2));
				i = TYPE_TRAINING_TOP;
				i2 = TYPE_GET_INJURY;
				for (int r = 0; r < block.category_.Length; r++)
				{
					int num35 = i;
					i3 = i2 + 21 * r;
					data.CategoryData categoryDatum1 = this.apdat_.categoryData_[block.category_[r]];
					Draw_categoryIcon(g, categoryDatum1.icon_, num35, i3);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(categoryDatum1.name_, (float)(num35 + 15), (float)(i3 + 2));
					// Counts the team members whose category id equals this row's category. A
					// count of zero shows a fixed string in gray, and otherwise the localized
					// count is shown in blue.
					int tC = 0;
					for (int s = 0; s < this.udat_.memberPDataist_.Size(); s++)
					{
						data.PlayerData playerDatum = (data.PlayerData)this.udat_.memberPDataist_.ElementAt(s);
						if (playerDatum.GetCategoryData().id_ == categoryDatum1.id_)
						{
							tC = tC + 1;
						}
					}
					string lT = string.Empty;
					if (tC != 0)
					{
						lT = MyFormBase.LT("", (long)tC);
						g.SetColor(this.SC_WINDOW_BLUE);
					}
					else
					{
						lT = "いません";
						g.SetColor(SC_WINDOW_GRAY);
					}
					g.DrawString(lT, (float)(num35 + TYPE_CHANGE_GAMEFORM_FROMWORLDMAP), (float)(i3 + 2), 2);
				}
				i = 19;
				num2 = 156;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_FADE_IN2, 226, 240));
				g.DrawRect((float)i, (float)num2, 199f, 36f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_UnityShow, 239, 167));
				g.DrawRect((float)(i + 1), (float)(num2 + 1), 197f, 34f);
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, TYPE_INFO_ITEMALL, 182));
				g.FillRect((float)(i + 2), (float)(num2 + 2), 196f, 33f);
				// The combination's effect message is drawn on the dark strip at x 120 with anchor
				// flag 2.
				string effMsg = block.GetEffMsg();
				g.SetColor(SC_WINDOW_WHITE);
				g.DrawString(effMsg, 120f, (float)(num2 + 13), 2);
				num2 = 203;
				if (!MyFormBase.Jp())
				{
					MyFormBase.PushFontSize(g, 10);
					this.Draw_btmMsg(g, "特訓効果とLvが上昇しやすい", num2 + 1, false, false);
					MyFormBase.BackFontSize(g);
				}
				else
				{
					this.Draw_btmMsg(g, "特訓効果とLvが上昇しやすい", num2, false, false);
				}
				// Both corner sprites are drawn unconditionally, and touch 2 is registered for the
				// page.
				this.apdat_.resCom2_.seb[2].DrawFrame(g, 23f, 218f, this.apdat_.resCom2_.img, 0, -1);
				this.apdat_.resCom2_.seb[3].DrawFrame(g, 216f, 218f, this.apdat_.resCom2_.img, 1, -1);
				surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
			}
			else if (this.type_ == SubForm.TYPE_TRAINING_COMBI_ALL || this.type_ == SubForm.TYPE_TRAINING_COMBI_ALL_FROMINFO)
			{
				int num36 = 18;
				int i11 = 0;
				int num37 = 0;
				// ary1 holds JInteger indices into trainingCombiData_, and -1 marks an empty slot.
				// i11 counts only the real entries, and that count is added to the title.
				while (num37 < this.ary1.Size())
				{
					if (((java.lang.JInteger)this.ary1.ElementAt(num37)).IntValue() != -1)
					{
						i11++;
					}
					num37++;
				}
				string str2 = "        ";
				string str3 = MyFormBase.LT("特訓相性辞典");
				string str4 = MyFormBase.LT("", (long)i11);
				this.apdat_.DrawWindow(g, 228, 176 + num36, 0, string.Concat(str2, str3, str4));
				this.apdat_.DrawBox(g, 12, TYPE_EDITFORMATION_PRINT - num36 / 2, 227, TYPE_EDITFORMATION_PRINT - num36 / 2 + TYPE_ANNOUNCE_NETBATTLE + num36);
				num2 = TYPE_TRADE_EF - num36 / 2;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("選手の組合せで発見できます", 120f, (float)num2, 2);
				num2 = TYPE_NEWGAME2 - num36 / 2;
				g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(214, 225, 242));
				for (int t = 0; t < 7; t++)
				{
					g.DrawLine(14f, (float)(num2 + 22 * t), 225f, (float)(num2 + 22 * t), 1f);
				}
				g.DrawLine(118f, (float)(num2 - 1), 118f, (float)(num2 - 1 + 135 - 1), 1f);
				i = 17;
				num2 = TYPE_INCOME - num36 / 2;
				// Shows 12 cells: 6 rows of 2 columns. The list index is scrollValue_ * 2 + u, so
				// one scroll step moves a whole row. With scrollValue_ = 3 and u = 5 the index is
				// 11, in column 1, row 2.
				for (int u = 0; u < 12; u++)
				{
					int num38 = this.scrollValue_ * 2 + u;
					if (num38 >= this.ary1.Size())
					{
						break;
					}
					int i12 = i + u % 2 * TYPE_REPRESENTAION_REPORT;
					i3 = num2 + u / 2 * 22;
					int rowWidth = TYPE_WORLDMAP_WINBONUS;
					// The selection highlight is drawn before the -1 check, so a selected empty
					// slot still shows its highlight.
					if (num38 == this.select_)
					{
						g.SetColor(this.SC_WINDOW_SELECT);
						g.FillRect((float)(i12 - 2), (float)(i3 - 1), (float)rowWidth, 19f);
					}
					int combiIndex = ((java.lang.JInteger)this.ary1.ElementAt(num38)).IntValue();
					// Empty slots get neither a touch region nor any content.
					if (combiIndex == -1)
					{
						continue;
					}
					data.TrainingCombiData item = this.apdat_.trainingCombiData_[combiIndex];
					// Entries whose state_ is 1 get a touch rectangle widened 30 pixels on each
					// side. Other entries keep the row width and get margins through TouchOption
					// instead.
					if (item.state_ != 1)
					{
						surface.GameView.AddTouch(g, TYPE_LEAGUEINFO, i12 - 2, i3 - 1, rowWidth, 19, 131072 | num38, bririlin.unity.surface.TouchOption.Create(16).Margin(30, 30, 0, 0));
					}
					else
					{
						surface.GameView.AddTouch(g, TYPE_LEAGUEINFO, i12 - 2 - 30, i3 - 1, rowWidth + 60, 19, 131072 | num38);
					}
					// Entries with state_ 1 show their category icons. Any other state shows three
					// black boxes with a question mark instead of the real categories.
					if (item.state_ == 1)
					{
						for (int v = 0; v < item.category_.Length; v++)
						{
							data.CategoryData categoryDatum2 = this.apdat_.categoryData_[item.category_[v]];
							Draw_categoryIcon(g, categoryDatum2.icon_, i12 + 16 * v, i3 + 1);
						}
					}
					else
					{
						for (int w = 0; w < 3; w++)
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 0, 0));
							g.FillRect((float)(i12 + 16 * w), (float)i3, 14f, 15f);
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 0));
							if (MyFormBase.Jp())
							{
								g.DrawString("？", (float)(i12 + 16 * w), (float)(i3 + 1 + 1));
							}
							else
							{
								g.DrawString("？", (float)(i12 + 16 * w + 1 + 6), (float)(i3 + 1 + 1), 2);
							}
						}
					}
					if (item.IsNew())
					{
						Draw_newMark(g, i12 - 10, i3 + 1, this.frame_);
					}
					int[] numArray1 = this.apdat_.resCom_.seb[TYPE_TENANT_INFO].GetSprite(item.bonus_[0], 0);
					this.apdat_.DrawSeb(g, i12 + 60 - numArray1[4] / 2, i3 + 1, this.apdat_.resCom_.seb[TYPE_TENANT_INFO], this.apdat_.resCom_.img[TYPE_ANNOUNCE_NETBATTLE_GETCOIN], item.bonus_[0]);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(MyFormBase.LT("<0>%", (long)item.bonus_[1]), (float)(i12 + TYPE_TENANT_INFO), (float)(i3 + 2 + 1));
					if (num38 == this.select_)
					{
						this.apdat_.resCom_.seb[63].Draw(g, (float)(i12 - 2 - 4), (float)(i3 + 8 + 1), this.apdat_.resCom_.img, -1);
					}
				}
				// The scroll bar counts rows, so its maximum is Size() / 2 and the page is 6 rows,
				// matching the six-row grid.
				this.apdat_.DrawVerticalScroll4(g, 229, TYPE_TICKET_PRICE - num36 / 2, 3, TYPE_ANNOUNCE_NETBATTLE + num36, this.scrollValue_, this.ary1.Size() / 2, 6);
				num2 = 201 + num36 / 2;
				// The bottom line depends on the selected slot. An empty slot draws nothing,
				// state_ 1 shows the effect message, and any other state shows the needCoin_
				// amount. That amount uses the style picked by ChResearchPoint(2, needCoin_).
				int selectIndex = ((java.lang.JInteger)this.ary1.ElementAt(this.select_)).IntValue();
				if (selectIndex != -1)
				{
					data.TrainingCombiData kind = this.apdat_.trainingCombiData_[selectIndex];
					if (kind.state_ == 1)
					{
						string str5 = kind.GetEffMsg();
						if (!MyFormBase.Jp())
						{
							MyFormBase.PushFontSize(g, 11);
							this.Draw_btmMsg(g, str5, num2, false, false);
							MyFormBase.BackFontSize(g);
						}
						else
						{
							this.Draw_btmMsg(g, str5, num2, false, false);
						}
					}
					else
					{
						this.apdat_.DrawSeb(g, TYPE_LEAGUESELECT_NEW, num2 + 3, this.apdat_.resCom2_.seb[4], this.apdat_.resCom2_.img[7], 0);
						int num39 = this.udat_.ChResearchPoint(2, kind.needCoin_) ? TYPE_MATCHNEXT : 91;
						this.apdat_.DrawNumImage(g, num39, (long)kind.needCoin_, TYPE_SUPERVISOR_YEAREND, num2 + 4, 0, 2);
						g.SetColor(SC_WINDOW_BLACK);
						if (!MyFormBase.Jp())
						{
							MyFormBase.PushFontSize(g, 11);
							g.DrawString("でｵｰﾌﾟﾝ", 74f, (float)(num2 + 3));
							MyFormBase.BackFontSize(g);
							MyFormBase.PushFontSize(g, 9);
							g.DrawString("※ｾｰﾌﾞされます", 130f, (float)(num2 + 3 + 1));
							MyFormBase.BackFontSize(g);
						}
						else
						{
							g.DrawString("でｵｰﾌﾟﾝ", 74f, (float)(num2 + 3));
							g.DrawString("※ｾｰﾌﾞされます", 128f, (float)(num2 + 3));
						}
					}
				}
				// DrawEffect runs last in this branch so its output is drawn over the grid.
				DrawEffect(g);
			}
			else if (this.type_ == TYPE_SUPERVISOR_DATA || this.type_ == 60)
			{
				// TYPE_SUPERVISOR_DATA shows the supervisor chosen through
				// udat_.selectSupervisorId_. Type 60 pages through ary1 by select_ and adds a page
				// counter and title arrows.
				if (this.type_ == TYPE_SUPERVISOR_DATA)
				{
					this.apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, MyFormBase.LT("監督"));
				}
				else if (this.type_ == 60)
				{
					this.apdat_.DrawWindow(g, 228, DEF_WSIZE_H1, 0, string.Concat(new object[] { MyFormBase.LT("監督"), " ", this.select_ + 1, "/", this.ary1.Size() }));
					this.Draw_titleBarArrow(g, 228, DEF_WSIZE_H1);
				}
				data.SupervisorData supervisor = null;
				if (this.type_ == TYPE_SUPERVISOR_DATA)
				{
					supervisor = this.apdat_.svisorData_[this.udat_.selectSupervisorId_];
				}
				else if (this.type_ == 60)
				{
					supervisor = (data.SupervisorData)this.ary1.ElementAt(this.select_);
				}
				i = 194;
				num2 = TYPE_TRADE_SUCCESS;
				// The supervisor's body and head images are loaded into the shared display-player
				// slot right before DrawDispPlayer, because that call draws whatever was set last.
				this.udat_.SetDispPlayerData(0, supervisor.bodyImg_, supervisor.headImg_, 0, 2);
				this.udat_.DrawDispPlayer(g, i, num2);
				num2 = TYPE_TRAINING_TOP;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(string.Concat(supervisor.name_, " ", supervisor.name2_), 122f, (float)num2, 2);
				i = TYPE_MEMBER_EXPLAIN_P;
				num2 = TYPE_TRAINING_P;
				g.DrawImage(this.apdat_.resCom_.img[TYPE_MIGRATION], (float)i, (float)num2);
				// A level of 9 is shown as an image instead of a number.
				if (supervisor.lv_ != 9)
				{
					this.apdat_.DrawNumImage(g, TYPE_TICKET_PRICE, (long)supervisor.lv_, i + 24, num2 - 2, 0, 2);
				}
				else
				{
					g.DrawImage(this.apdat_.resCom_.img[TYPE_HTTP_CONNECT_ERR], (float)(i + 17), (float)(num2 + 2));
				}
				this.apdat_.DrawBox(g, 18, TYPE_TRAINING_COMBI_DIC_FROMINFO, 223, 203);
				// The detail block below is drawn only while page_ is 0. The salary row and the
				// type 60 touch after it are drawn for every page.
				if (this.page_ == 0)
				{
					i = 22;
					num2 = TYPE_TENANT_LVUP;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(201, 201, 201));
					g.DrawRect((float)i, (float)num2, 196f, 15f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(DEF_WSIZE_W7, DEF_WSIZE_W7, DEF_WSIZE_W7));
					g.FillRect((float)(i + 1), (float)(num2 + 1), 98f, 14f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(242, 242, 242));
					g.FillRect((float)(i + TYPE_LUCKYTARGET_PRIZELIST), (float)(num2 + 1), 97f, 14f);
					g.DrawImage(this.apdat_.resCom_.img[176], (float)(i + 21), (float)(num2 + 3));
					i = 130;
					num2 = TYPE_TENANT_LVUP;
					// Draws two research values side by side, TYPE_SPONSOR_TOP apart, each with
					// the icon for its index from RESEARCHP_ICON.
					for (int x = 0; x < 2; x++)
					{
						int num40 = i + TYPE_SPONSOR_TOP * x;
						int num41 = num2;
						this.apdat_.DrawSeb(g, num40, num41, this.apdat_.resCom_.seb[TYPE_NEWGAME2], this.apdat_.resCom_.img[TYPE_SHOPPING_TOP], UserData.RESEARCHP_ICON[x]);
						this.apdat_.DrawNumImage(g, TYPE_YEAR_BEST_ELEVEN, (long)supervisor.paramResearch_[x], num40 + TYPE_MEMBER_EXPLAIN_P, num41 + 3, 0, 4);
					}
					i = 22;
					num2 = TYPE_REPORT;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(143, 201, TYPE_REVIEW));
					g.DrawRect((float)i, (float)num2, 97f, 87f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_RECOVERY_RECEIVE, 255, TYPE_TRAINING_EF3));
					g.FillRect((float)(i + 1), (float)(num2 + 1), 96f, 18f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_TENANT_DESTRUCT, 166, 35));
					g.FillRect((float)(i + 2), (float)(num2 + 3), 52f, 14f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(247, 253, 247));
					g.FillRect((float)(i + TYPE_TRAINING_COMBI_DIC), (float)(num2 + 3), 40f, 14f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawString("指導", (float)(i + 15), (float)(num2 + 5));
					this.apdat_.DrawSeb(g, i + TYPE_TENANT_INFO, num2 + 17, this.apdat_.resCom_.seb[TYPE_ITEMDROP], this.apdat_.resCom_.img[TYPE_TENANT_LVUP], supervisor.rankPhysical_);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(DEF_WSIZE_H1, 224, 255));
					g.DrawLine((float)(i + 1), (float)(num2 + 19), (float)(i + TYPE_LUCKYTARGET), (float)(num2 + 19), 1f);
					i = 22;
					num2 = TYPE_EVENT_QUESTMATCH_VICTORY;
					// The four role rows run in reverse: row y shows ROLE_NAME[3 - y] and the
					// grade of paramPhysical_[3 - y], so index 3 is at the top.
					for (int y = 0; y < 4; y++)
					{
						int num42 = i;
						i3 = num2 + 16 * y;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_RECOVERY_RECEIVE, 255, TYPE_TRAINING_EF3));
						g.FillRect((float)(num42 + 1), (float)(i3 + 1), 96f, 18f);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(TYPE_TENANT_DESTRUCT, 166, 35));
						g.FillRect((float)(num42 + 2), (float)(i3 + 3), 52f, 14f);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(247, 253, 247));
						g.FillRect((float)(num42 + TYPE_TRAINING_COMBI_DIC), (float)(i3 + 3), 40f, 14f);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
						g.DrawString(game.Team.ROLE_NAME[3 - y], (float)(num42 + 27), (float)(i3 + 5), 2);
						// GetParamEva turns the raw parameter into the sprite frame used for the
						// grade mark.
						int paramEva = data.PlayerData.GetParamEva(supervisor.paramPhysical_[3 - y]);
						this.apdat_.DrawSeb(g, num42 + TYPE_TENANT_INFO, i3 + 17, this.apdat_.resCom_.seb[TYPE_ITEMDROP], this.apdat_.resCom_.img[TYPE_TENANT_LVUP], paramEva);
					}
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(DEF_WSIZE_H1, 224, 255));
					g.DrawLine((float)(i + 1), (float)(num2 + TYPE_TRADE_CHECK + 3), (float)(i + TYPE_LUCKYTARGET), (float)(num2 + TYPE_TRADE_CHECK + 3), 1f);
					i = TYPE_ANNOUNCE_NETBATTLE;
					num2 = TYPE_REPORT;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, TYPE_EVENT_QUESTMATCH_VICTORY, Type_Mail));
					g.DrawRect((float)i, (float)num2, 97f, 87f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, 147, 150));
					g.FillRect((float)(i + 1), (float)(num2 + 1), 96f, 86f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(0, TYPE_EVENT_QUESTMATCH_VICTORY, Type_Mail));
					g.DrawLine((float)i, (float)(num2 + 19), (float)(i + TYPE_LUCKYTARGET_TRIAL), (float)(num2 + 19), 1f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawString("ﾌｫｰﾒｰｼｮﾝ", (float)(i + 23), (float)(num2 + 6));
					data.FormationData formationDatum = this.apdat_.formationData_[supervisor.formation_];
					i = TYPE_CH_CONNANNOUNCE;
					num2 = TYPE_MARKET_NOTES;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(10, TYPE_TRADE_CHECK, TYPE_TRADE_EF));
					g.FillRect((float)i, (float)num2, 92f, 60f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
					g.DrawString(formationDatum.name_, (float)(i + 29 + 17), (float)(num2 + 4), 2);
					int num43 = i + 10;
					int num44 = num2 + 19;
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(179, 255, TYPE_TENANT_DESTRUCT));
					g.FillRect((float)num43, (float)num44, 75f, 34f);
					g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(142, 215, TYPE_SPONSOR));
					g.DrawRect((float)num43, (float)num44, 74f, 33f);
					int num45 = 0;
					int num46 = 0;
					// Each formation position is mapped from the 0..8 grid to pixels. Element [1]
					// sets x, on a range running from the right edge toward the left, and element
					// [0] sets y. Position 0 is then pinned to num43 + 3 and drawn in its own
					// colour.
					for (int z = 0; z < formationDatum.formation_.Length; z++)
					{
						num45 = GameUtil.RateConvert(formationDatum.formation_[z][1], 0, 8, num43 + TYPE_TENANT_LVUP - 10, num43 + 10, true);
						num46 = GameUtil.RateConvert(formationDatum.formation_[z][0], 0, 8, num44 + 1 + 1, num44 + TYPE_LEAGUESELECT_NEW - 1 - 2, true);
						if (z == 0)
						{
							num45 = num43 + 3;
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(18, 211, TYPE_INCOME));
						}
						else
						{
							g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(6, 166, 254));
						}
						g.FillRect((float)(num45 - 1), (float)(num46 - 1), 3f, 3f);
					}
					// Formations with state_ 1 get an extra image placed over the formation box.
					if (formationDatum.state_ == 1)
					{
						g.DrawImage(this.apdat_.resCom_.img[179], 151f, 164f);
					}
					// Under TYPE_SUPERVISOR_DATA, select_ picks the training-policy entry rather
					// than a supervisor, and the counter shows it out of 4.
					if (this.type_ == TYPE_SUPERVISOR_DATA)
					{
						i = 22;
						num2 = 182;
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(184, 194, 191));
						g.FillRect((float)i, (float)num2, 197f, 26f);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(232, 255, TYPE_YEAR_SUPERVISOR));
						g.FillRect((float)(i + 2), (float)(num2 + 2), 46f, 22f);
						g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(247, 253, 247));
						g.FillRect((float)(i + TYPE_TRAINING_TOP), (float)(num2 + 2), 144f, 22f);
						g.SetColor(this.SC_WINDOW_BLUE);
						if (!MyFormBase.Jp())
						{
							MyFormBase.PushFontSize(g, 10);
							g.DrawString("方針", (float)(i + 13 + 12), (float)(num2 + 7 + 1), 2);
							MyFormBase.BackFontSize(g);
						}
						else
						{
							g.DrawString("方針", (float)(i + 13), (float)(num2 + 7));
						}
						i = 145;
						num2 = 187;
						int num47 = TYPE_CH_CONNANNOUNCE;
						g.SetColor(this.SC_WINDOW_SELECT);
						g.FillRect((float)(i - TYPE_TRADE_TOP + 3), (float)num2, 121f, 16f);
						// Both arrow regions use touch 18 with seb[24], but with different frames
						// and values (16 on the left, 18 on the right). The middle region uses
						// touch 29 with the id 131072 | select_.
						surface.GameView.AddTouch(g, 18, i - num47 / 2 - 5 - 1, num2 + 8, this.apdat_.resCom_.seb[24], 3, 16, bririlin.unity.surface.TouchOption.Create().Margin(60, 5, 20, 20));
						surface.GameView.AddTouch(g, 18, i + num47 / 2 + 5, num2 + 8, this.apdat_.resCom_.seb[24], 0, 18, bririlin.unity.surface.TouchOption.Create().Margin(5, 50, 20, 20));
						bririlin.unity.surface.TouchOption option = bririlin.unity.surface.TouchOption.Create().Margin(15, 15, 10, 10);
						surface.GameView.AddTouch(g, 29, i - num47 / 2 + 20, num2 - 10, num47 - 40, TYPE_MATCHNEXT, 131072 | this.select_, option);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(data.SupervisorData.TRAINING_POLICY_STR[this.select_], (float)(i - 13), (float)(num2 + 2), 2);
						g.DrawString(string.Concat((object)(this.select_ + 1), (object)"/4"), (float)(i + TYPE_SPONSOR2), (float)(num2 + 2), 2);
					}
					else if (this.type_ == 60)
					{
						i = 24;
						num2 = 187;
						// Type 60 shows a cropped portrait: the clip rect limits the drawn player
						// to a 20 x 19 area beside the explanation text, and PopClip removes it
						// again.
						this.apdat_.DrawBox(g, i, num2 - 11, i + 193, num2 - 11 + 22);
						g.ClipRect(25f, 188f, 20f, 19f, true);
						this.udat_.SetDispPlayerData(0, supervisor.bodyImg_, supervisor.headImg_, 0, 1);
						this.udat_.DrawDispPlayer(g, TYPE_MATCHNEXT, 211);
						g.PopClip();
						g.SetColor(SC_WINDOW_BLACK);
						if (!MyFormBase.Jp())
						{
							MyFormBase.PushFontSize(g, 11);
							g.DrawString2(supervisor.explain_, (float)(i + 25), (float)(num2 + 6));
							MyFormBase.BackFontSize(g);
						}
						else
						{
							g.DrawString2(supervisor.explain_, (float)(i + 25), (float)(num2 + 6));
						}
					}
				}
				num2 = 215;
				if (this.type_ == TYPE_SUPERVISOR_DATA)
				{
					if (!MyFormBase.Jp())
					{
						MyFormBase.PushFontSize(g, 10);
						g.SetColor(this.SC_WINDOW_BLUE);
						g.DrawString("月給", 28f, 219f);
						g.DrawString("就任", 127f, 219f);
						g.SetColor(SC_WINDOW_BLACK);
						// The salary text comes from GetSallay formatted by YEN, and workMonth_ is
						// comma separated before localization. Both are drawn with anchor 4 at
						// fixed right-hand positions.
						g.DrawString(MyFormBase.YEN("万", (long)supervisor.GetSallay()), 105f, 219f, 4);
						g.DrawString(MyFormBase.LT("<0>ヵ月", AppData.CommaSeparate(supervisor.workMonth_)), 219f, 219f, 4);
						MyFormBase.BackFontSize(g);
					}
					else
					{
						g.SetColor(this.SC_WINDOW_BLUE);
						g.DrawString("月給", 28f, 218f);
						g.DrawString("就任", 133f, 218f);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.YEN("万", (long)supervisor.GetSallay()), 105f, 218f, 4);
						g.DrawString(MyFormBase.LT("<0>ヵ月", AppData.CommaSeparate(supervisor.workMonth_)), 212f, 218f, 4);
					}
				}
				else if (this.type_ == 60)
				{
					if (!MyFormBase.Jp())
					{
						MyFormBase.PushFontSize(g, 10);
						g.SetColor(this.SC_WINDOW_BLUE);
						g.DrawString("月給", 28f, 219f);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.YEN("万", (long)supervisor.GetSallay()), 105f, 219f, 4);
						g.SetColor(this.SC_WINDOW_BLUE);
						g.DrawString("タッチで選択", 139f, 219f);
						MyFormBase.BackFontSize(g);
					}
					else
					{
						g.SetColor(this.SC_WINDOW_BLUE);
						g.DrawString("月給", 28f, 218f);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(MyFormBase.YEN("万", (long)supervisor.GetSallay()), 105f, 218f, 4);
						g.SetColor(this.SC_WINDOW_BLUE);
						g.DrawString("タッチで選択", 139f, 218f);
					}
				}
				// Only type 60 registers touch 2 here. TYPE_SUPERVISOR_DATA relies on the policy
				// touches registered above.
				if (this.type_ == 60)
				{
					surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
				}
			}
			else
			{
				// Every other type_ value is drawn by _draw3_1.
				this._draw3_1(g);
			}
		}

	}
}
