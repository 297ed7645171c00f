/*
 * Computes and draws the stadium and post-match side of the soccer form: the sponsor results
 * panel, crowd size, prize, goods, sponsor and salary totals, player match scores, experience and
 * popularity gains, weather overlays, and zoom and touch-camera handling. The match-result methods
 * share state through udat_ and apdat_, the form's PBONUS_NP_LV_ADDEXP field, and the
 * matchJoinList and playerPopularList vectors. SetMatchScore fills PBONUS_NP_LV_ADDEXP before
 * SetMatchExp reads it. GetGoodsPrice reads customerNum[0], so SetCustomerNum has to run before
 * it. Zoom is a percentage in scale_, changed here only through SetScale, and is used to turn view
 * pixels into game units for both the size getters and drag deltas.
 */
namespace form
{

    using System;
    using data;
    using game;
    using surface;
    using GameView = surface.GameView;
    using bririlin.unity;
    using java.lang;
    using java.util;
    using main;
    using bririlin.unity.m3d4;
    using bririlin.unity.surface;
    using bririlin.unity.m3d4.util3d;
    using bririlin.unity.ui;
    using bririlin.unity.util;

    public partial class SoccerForm : MyFormBase
    {

        /// <summary>
        /// Draws the sponsor panel as three rows 51 px tall, one per entry of udat_.sponsorMain_.
        /// An entry of -1 marks an empty row, which gets its frame but no content. Each filled row
        /// shows the character icon, the name, the level with a rolling-digit animation, an
        /// experience gauge, the gained experience, and an income-up line after a level-up.
        /// </summary>
        private void Draw_sponsor(bririlin.unity.ui.Graphics g)
        {
            g.SetColor(Graphics.GetColorOfRGB(162, 204, 153, 128));
            g.FillRect(5, 34, 231, 199);
            g.SetColor(Graphics.GetColorOfRGB(106, 129, 78, 128));
            g.DrawRect(7, 36, 226, 194);
            g.SetColor(Graphics.GetColorOfRGB(108, 158, 107, 128));
            g.FillRect(8, 37, 225, 193);
            g.SetColor(Graphics.GetColorOfRGB(178, 236, 179, 128));
            g.FillRect(10, 94, 220, 80);
            int top = 0;
            int x = 0;
            int y = 0;
            top = PINCH_SACLE_PADDING;
            udat_.gm_.Draw_timeMessageWindow(g, PINCH_SACLE_PADDING, 0xde, 0, 120);
            g.SetColor(SubForm.SC_WINDOW_WHITE);
            g.DrawString("スポンサー", 120f, (float)(top + 3), 2);
            // Rows start at y 57 (0x39). The extra window at 57 + 153 closes the bottom of the
            // three 51 px rows, since 3 × 51 = 153.
            top = 0x39;
            y = top + 0x99;
            udat_.gm_.Draw_timeMessageWindow(g, y, 0xde, 1, 120);
            for (int i = 0; i < 3; i++)
            {
                // Each row stacks three message-window strips at offsets 0, 17 and 34 and gets a
                // light outline 221 by 51.
                y = top + (0x33 * i);
                udat_.gm_.Draw_timeMessageWindow(g, y, 0xde, 1, 120);
                udat_.gm_.Draw_timeMessageWindow(g, y + 17, 0xde, 0, 120);
                udat_.gm_.Draw_timeMessageWindow(g, y + 0x22, 0xde, 0, 120);
                g.SetColor(Graphics.GetColorOfRGB(214, 227, 215));
                g.DrawRect(9, y, 0xdd, 0x33);
            }
            // Sponsor contents are clipped to the inner panel so icons and rolling digits stay
            // inside the frame; the matching PopClip follows the loop.
            g.ClipRect(11, 0x3a, 0xda, 0xa9, true);
            for (int j = 0; j < 3; j++)
            {
                x = 0x12;
                y = top + (0x33 * j);
                if (udat_.sponsorMain_[j] != -1)
                {
                    data.SponsorData sponsor = this.apdat_.sponsorData_[udat_.sponsorMain_[j]];
                    int px = x;
                    int py = y + 1;
                    g.SetColor(Graphics.GetColorOfRGB(0xe9, 240, 0xdb));
                    g.DrawRect(px, py, 15, 15);
                    g.SetColor(Graphics.GetColorOfRGB(0xc0, 0xd4, 0x99));
                    g.FillRect(px + 1, py + 1, 14, 14);
                    // Clip to the 16x15 icon box; the character is anchored 27 px below the box
                    // top, so only the part inside the box shows.
                    g.ClipRect(px, py + 1, 0x10, 15, true);
                    data.SponsorData.Draw_sponsorChara(g, sponsor.charaIndex_, px + 7, py + 0x1b, true);
                    g.PopClip();
                    g.SetColor(SubForm.SC_WINDOW_WHITE);
                    g.DrawString(sponsor.name_, (float)(px + 0x13), (float)(py + 2));
                    px = x + 0x5e;
                    py = y + 0x12;
                    // The level-up badge blinks: (frame_ % 20) / 10 is 0 for frames 0-9 of every
                    // 20, so it shows half the time, and only while the level is below 10.
                    if (sponsor.temp_lvUp && ((sponsor.temp_lv < 10) && (((this.frame_ % 20) / 10) == 0)))
                    {
                        this.apdat_.resCom_.DrawSeb(g, (float)(px - 30), (float)(py + 15), 0x5e, 0);
                    }
                    g.SetColor(SubForm.SC_WINDOW_WHITE);
                    if (MyFormBase.Jp())
                    {
                        g.DrawString("Lv", (float)px, (float)py);
                    }
                    else
                    {
                        MyFormBase.PushFontSize(g, 10);
                        g.DrawString("Lv", (float)px, (float)(py + 1));
                        MyFormBase.BackFontSize(g);
                    }
                    // Level 10 shows a fixed image instead of digits, and the gauge below is
                    // forced full for it.
                    if (sponsor.temp_lv == 10)
                    {
                        g.DrawImage(this.apdat_.resCom_.img[0x77], (float)(px + 16), (float)(py + 3));
                    }
                    else if (sponsor.temp_anime > 0)
                    {
                        // temp_anime counts down toward 0, and its 12..0 range is converted to a
                        // vertical offset of -12..0, so the new number slides into place; for
                        // example, temp_anime 6 gives an offset of about -6.
                        int animOffset = GameUtil.RateConvert(sponsor.temp_anime, 12, 0, -12, 0, true);
                        // When the ones digit is 0, both digit columns are clipped and rolled
                        // together. Otherwise the tens digit is drawn still and only the 10 px
                        // ones column, from px+29 to px+39, rolls.
                        if ((sponsor.temp_lv % 10) == 0)
                        {
                            g.ClipRect(px + 0x13, py, 20, 12, true);
                            this.apdat_.DrawNumImage(g, 80, string.Empty, (long)sponsor.temp_lv, string.Empty, px + 0x27, py + animOffset, 0, 4);
                            g.PopClip();
                        }
                        else
                        {
                            if ((sponsor.temp_lv / 10) > 0)
                            {
                                this.apdat_.DrawNumImage(g, 80, string.Empty, (long)(sponsor.temp_lv / 10), string.Empty, px + 0x1d, py, 0, 4);
                            }
                            g.ClipRect(px + 0x1d, py, 10, 12, true);
                            this.apdat_.DrawNumImage(g, 80, string.Empty, (long)sponsor.temp_lv, string.Empty, px + 0x27, py + animOffset, 0, 4);
                            g.PopClip();
                        }
                    }
                    else
                    {
                        this.apdat_.DrawNumImage(g, 80, string.Empty, (long)sponsor.temp_lv, string.Empty, px + 0x27, py, 0, 4);
                    }
                    int minExp = 0;
                    int nextLvUpExp = data.SponsorData.GetNextLvUpExp(sponsor.temp_lv, sponsor.lvUpDifficult_);
                    // The gauge is at most 42 px wide, and temp_exp from 0 up to the next level
                    // threshold fills it in proportion; half the threshold gives about 21 px.
                    int gaugeWidth = GameUtil.RateConvert(sponsor.temp_exp, minExp, nextLvUpExp, 0, 0x2a, true);
                    if (sponsor.temp_lv == 10)
                    {
                        gaugeWidth = 0x2a;
                    }
                    g.SetColor(Graphics.GetColorOfRGB(2, 1, 2));
                    g.FillRect(px - 1, py + 13, 0x2a, 2);
                    g.SetColor(Graphics.GetColorOfRGB(0x5c, 0xff, 7));
                    g.FillRect(px - 1, py + 13, gaugeWidth, 2);
                    this.apdat_.DrawSeb(g, px + 0x37, py + 4, this.apdat_.resCom_.seb[0x4d], this.apdat_.resCom_.img[0x75], 0);
                    int addExp = sponsor.temp_addExp;
                    this.apdat_.DrawNumImage(g, 79, (long)addExp, px + 106, py + 3, 0, 4);
                    px = 0x58;
                    py = y + 0x26;
                    // The income-up text shows only on a level-up that actually raised income.
                    if (sponsor.temp_lvUp && (sponsor.temp_upIncome > 0))
                    {
                        g.SetColor(Graphics.GetColorOfRGB(0xff, 0xf8, 0x84));
                        g.DrawString(MyFormBase.LT("支給額  <0>UP!!", MyFormBase.YEN("万", (long)sponsor.temp_upIncome)), (float)px, (float)py);
                    }
                }
            }
            g.PopClip();
            // Once stateCnt_ passes the last SPONSOR_ANIME step, the prompt icon blinks on a
            // 25-count cycle, visible for counts 0-14 past that point and hidden for 15-24.
            if ((this.stateCnt_ >= SPONSOR_ANIME[SPONSOR_ANIME.Length - 1]) && ((((this.stateCnt_ - SPONSOR_ANIME[SPONSOR_ANIME.Length - 1]) % 0x19) / 15) == 0))
            {
                x = 0xe3;
                y = 0xe4;
                this.apdat_.DrawSeb(g, x, y, this.apdat_.resCom_.seb[0x18], this.apdat_.resCom_.img[0x1b], 3);
            }
        }

        /// <summary>
        /// Fills customerNum[0] for the home side and customerNum[1] for the away side. The home
        /// count starts from the fan display value and is scaled by a weighted evaluation and the
        /// ticket sales rate. Both counts then get random jitter, a stadium cap, rounding down to
        /// tens and a floor of 10.
        /// </summary>
        public void SetCustomerNum()
        {
            int fanEva = data.FanActData.GetFanEva(0);
            long customer = data.FanActData.GetFanDispParam(fanEva, 0);
            // The evaluation includes opponent potential and the home stand boost; here it only
            // chooses the ticket sales rate.
            int evaCumstomer = GetEvaCumstomer(true);
            float salseRate = this.udat_.GetTicketSalseRate(evaCumstomer);
            data.TeamData enemy = this.apdat_.tData_[this.udat_.gm_.teamId_[1]];
            int sumPopular = 0;
            // Reads the first 11 entries of memberPDataist_, so the list must hold at least 11
            // players.
            for (int i = 0; i < 11; i++)
            {
                PlayerData player = (PlayerData)udat_.memberPDataist_.ElementAt(i);
                sumPopular += player.GetPopular();
            }
            float rateFan = 0.5f;
            float ratePotential = 0.2f;
            float ratePopular = 0.2f;
            int fanEvaToCommonValue = data.FanActData.GetFanEvaToCommonValue(1);
            int warPotential_ = enemy.warPotential_;
            // Average popularity is multiplied by 10 and capped at 1000 to share the 0..1000 range
            // of the other terms; a sum of 660 gives 600.
            int avgPopular = AppData.ClampMax((sumPopular / 11) * 10, 1000);
            // This is a weighted mean with weights 0.5, 0.2 and 0.2, divided by their total of 0.9
            // so eva stays on the same scale. For example, 800, 500 and 600 give (400 + 100 + 120)
            // / 0.9, which truncates to 688.
            int eva = (int)(((rateFan * fanEvaToCommonValue) + (ratePotential * warPotential_) + (ratePopular * avgPopular)) / (rateFan + ratePotential + ratePopular));
            // eva from 0 to 1000 becomes a 20..130 percent multiplier on the base count; 688 gives
            // roughly 95.
            int rate = GameUtil.RateConvert(eva, 0, 1000, 20, 130, true);
            customer = (customer * rate) / 100L;
            long sales = customer * udat_.ticketPrice_;
            // ticketPrice_ multiplies and then divides out, so this is the count times salseRate,
            // truncated; ticketPrice_ must be non-zero.
            customer = (long)((sales * salseRate) / udat_.ticketPrice_);
            // Sponsor skill entry 0x25 applies its effect value as a percentage of the home count.
            if (udat_.IsEquipSponsorSkill(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[0x25]))
            {
                int sponsorSkillEffValue = udat_.GetSponsorSkillEffValue(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[0x25]);
                customer = (customer * sponsorSkillEffValue) / 100L;
            }
            udat_.gm_.customerNum[0] = (int)customer;
            data.TeamData away = this.apdat_.tData_[this.udat_.gm_.teamId_[1]];
            // Net-battle opponents use their fan_ value directly as a head count. Other opponents
            // map fan_ from 0..1000 onto 0..CUSTOMER_MAX.
            if (away.IsNetBattleData())
            {
                this.udat_.gm_.customerNum[1] = away.fan_;
            }
            else
            {
                this.udat_.gm_.customerNum[1] = GameUtil.RateConvert(away.fan_, 0, 1000, 0, CUSTOMER_MAX, true);
            }
            // Jitter removes 10% and then adds Random(20) percent. For example, 10000 with a
            // random value of 15 gives 10000 - 1000 + 1500 = 10500.
            this.udat_.gm_.customerNum[0] = (this.udat_.gm_.customerNum[0] - ((this.udat_.gm_.customerNum[0] * 10) / 100)) + ((this.udat_.gm_.customerNum[0] * GameUtil.Random(20)) / 100);
            this.udat_.gm_.customerNum[1] = (this.udat_.gm_.customerNum[1] - ((this.udat_.gm_.customerNum[1] * 10) / 100)) + ((this.udat_.gm_.customerNum[1] * GameUtil.Random(20)) / 100);
            int val = 0;
            // Stadium 0 caps at 40000 and stadium 1 at 20000; other ids are effectively uncapped.
            if (this.stadiumId_ == 0)
            {
                val = 40000;
            }
            else if (this.stadiumId_ == 1)
            {
                val = 20000;
            }
            else
            {
                val = 0x7fffffff;
            }
            this.udat_.gm_.customerNum[0] = AppData.ClampMax(this.udat_.gm_.customerNum[0], val);
            this.udat_.gm_.customerNum[1] = AppData.ClampMax(this.udat_.gm_.customerNum[1], val);
            // Round down to a multiple of 10 (12345 becomes 12340), then raise anything below 10
            // to 10.
            this.udat_.gm_.customerNum[0] -= this.udat_.gm_.customerNum[0] % 10;
            this.udat_.gm_.customerNum[1] -= this.udat_.gm_.customerNum[1] % 10;
            this.udat_.gm_.customerNum[0] = AppData.ClampMin(this.udat_.gm_.customerNum[0], 10);
            this.udat_.gm_.customerNum[1] = AppData.ClampMin(this.udat_.gm_.customerNum[1], 10);
        }

        /// <summary>
        /// <para>マッチ:TRUE/ゲームタイム:FALSE</para>
        /// </summary>
        /// <returns></returns>
        public int GetEvaCumstomer(bool isMatch)
        {
            // udat_ and apdat_ are fetched lazily, so this works even before the form has set
            // them.
            if (this.udat_ == null)
            {
                this.udat_ = UserData.GetInstance();
            }
            if (this.apdat_ == null)
            {
                this.apdat_ = AppData.GetInstance();
            }
            data.TeamData teamData1 = this.apdat_.tData_[this.udat_.gm_.teamId_[1]];
            //チーム人気の平均

            int sumPopularity = 0;

            for (int i = 0; i < 11; i++)
            {
                PlayerData pData = (PlayerData)udat_.memberPDataist_.ElementAt(i);
                sumPopularity += pData.GetPopular();
            }

            int fan_Eva = data.FanActData.GetFanEvaToCommonValue(0);
            int fan_Eva2 = data.FanActData.GetFanEvaToCommonValue(1);//スタンド魅力
            int var_enemyPot = 0;//相手の戦力値
            int var_sumPopular = AppData.ClampMax((sumPopularity / 11) * 10, 1000);//プレイヤー人気 平均


            // Opponent war potential counts only for a match; the game-time case leaves it at 0.
            if (isMatch)
            {
                var_enemyPot = teamData1.warPotential_;
            }
            float calc_kouho = 0;
            // Stand appeal fan_Eva2 (0..1000) sets a multiplier on the base fan score: 0.75..1 for
            // a home match and 0.5..1 otherwise. For example, appeal 500 gives about 0.875 at home
            // and 0.75 elsewhere.
            if (isMatch && udat_.gm_.homeAway_ == 0)
            {
                calc_kouho = GameUtil.RateConvert((float)fan_Eva2, 0f, 1000f, 0.75f, 1f, true);
            }
            else
            {
                calc_kouho = GameUtil.RateConvert((float)fan_Eva2, 0f, 1000f, 0.50f, 1f, true);
            }
            fan_Eva = (int)((fan_Eva) * calc_kouho);

            //基礎点 + 相手の戦力値 + チーム人気
            int eva = (int)(((0.50f * fan_Eva) + (w_enemyWP * var_enemyPot) + (w_sumPopular * var_sumPopular)) / 0.65000004f);
            return eva;
        }

        /// <summary>
        /// Prize money comes from the league when GetMatchInfoJoin is 0 and from the quest match
        /// when it is 1; any other value gives 0. The match prize is added only for result code 0.
        /// The victory prize is added whenever the competition's victory check passes, whatever
        /// this match's result.
        /// </summary>
        public int GetMatchPrice()
        {
            int matchInfoJoin = this.udat_.GetMatchInfoJoin();
            int price = 0;
            int matchResult = this.udat_.GetMatchResult();
            if (matchInfoJoin == 0)
            {
                data.LeagueData league = this.apdat_.leagueData_[this.udat_.selectLeagueId_];
                if (matchResult == 0)
                {
                    price += league.matchPrize_;
                }
                if (data.LeagueData.IsVictoryLeague())
                {
                    price += league.victoryPrize_;
                }
                return price;
            }
            if (matchInfoJoin == 1)
            {
                data.QuestMatchData questMatch = this.apdat_.qmData_[this.udat_.selectQmId_];
                if (matchResult == 0)
                {
                    price += questMatch.matchPrize_;
                }
                if (data.QuestMatchData.IsVictoryQuestMatch())
                {
                    price += questMatch.victoryPrize_;
                }
                return price;
            }

            return 0;
        }

        /// <summary>
        /// Goods income exists only if some tenant slot holds the goods tenant; otherwise the
        /// method returns 0.
        /// </summary>
        public int GetGoodsPrice()
        {
            bool hasGoods = false;
            for (int i = 0; i < this.udat_.tenants_.Length; i++)
            {
                Tenant tenant = this.udat_.tenants_[i];
                if (tenant.tenantDataId_ == data.TenantData.TENANT_ID_GOODS)
                {
                    hasGoods = true;
                    break;
                }
            }
            if (!hasGoods)
            {
                return 0;
            }
            data.TenantData tenantData = this.apdat_.tenantData_[data.TenantData.TENANT_ID_GOODS];
            float goodsIncomeRate = tenantData.GetGoodsIncomeRate();
            // Home crowd times the tenant's income rate, divided by 10000; for example, 20000
            // customers at a rate of 150 give 300. This relies on customerNum[0] from
            // SetCustomerNum.
            int val = (int)(this.udat_.gm_.customerNum[0] * goodsIncomeRate / 10000f);
            if (this.udat_.IsEquipSponsorSkill(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[0x24]))
            {
                int effValue = this.udat_.GetSponsorSkillEffValue(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[0x24]);
                val = (val * effValue) / 100;
            }
            return val;
        }

        /// <summary>
        /// Sums the income of every sponsor whose state_ is 2. GetSponsorNum counts the same
        /// sponsors, though only this method fetches apdat_ lazily.
        /// </summary>
        public int GetSponsorPrice()
        {
            if (this.apdat_ == null)
            {
                this.apdat_ = AppData.GetInstance();
            }
            int num = 0;
            for (int i = 0; i < this.apdat_.sponsorData_.Length; i++)
            {
                data.SponsorData sponsor = this.apdat_.sponsorData_[i];
                if (sponsor.state_ == 2)
                {
                    num += sponsor.GetIncome();
                }
            }
            return num;
        }

        public int GetSponsorNum()
        {
            int num = 0;
            for (int i = 0; i < this.apdat_.sponsorData_.Length; i++)
            {
                data.SponsorData sponsor = this.apdat_.sponsorData_[i];
                if (sponsor.state_ == 2)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Totals the salaries of every member flagged isJoinMatch_, across the whole list and not
        /// just the first 11.
        /// </summary>
        public int GetPlayersSalary()
        {
            int num = 0;
            for (int i = 0; i < this.udat_.memberPDataist_.Size(); i++)
            {
                data.PlayerData player = (data.PlayerData)this.udat_.memberPDataist_.ElementAt(i);
                if (player.isJoinMatch_)
                {
                    num += player.GetSallay();
                }
            }
            return num;
        }

        /// <summary>
        /// Sets PBONUS_NP_LV_ADDEXP, the base experience used by SetMatchExp, from the away team's
        /// war potential and the result. It then gives each member a match score spread from
        /// actScoreSum_.
        /// </summary>
        public void SetMatchScore()
        {
            data.TeamData home = this.apdat_.tData_[this.udat_.gm_.teamId_[0]];
            data.TeamData away = this.apdat_.tData_[this.udat_.gm_.teamId_[1]];
            // Below 1500 potential, 50..700 maps to 150..2200 without clamping, so values outside
            // that range extend the line. From 1500 up, 1500..10000 maps to 5000..10000. The clamp
            // then keeps 150..10000 and the value is halved; for example, potential 375 gives
            // about 1175, then 587.
            if (away.warPotential_ < 1500)
            {
                this.PBONUS_NP_LV_ADDEXP = GameUtil.RateConvert(away.warPotential_, 50, 700, 150, 2200, false);
            }
            else
            {
                this.PBONUS_NP_LV_ADDEXP = (int)GameUtil.RateConvert((float)away.warPotential_, 1500f, 10000f, 5000f, 10000f, true);
            }
            this.PBONUS_NP_LV_ADDEXP = AppData.Clamp(this.PBONUS_NP_LV_ADDEXP, 150, 10000);
            this.PBONUS_NP_LV_ADDEXP /= 2;
            int matchResult = this.udat_.GetMatchResult();
            // Result code 1 keeps 75% and code 2 keeps 50%, so 587 becomes 440 or 293.
            if (matchResult == 1)
            {
                this.PBONUS_NP_LV_ADDEXP = (this.PBONUS_NP_LV_ADDEXP * 15) / 20;
            }
            else if (matchResult == 2)
            {
                this.PBONUS_NP_LV_ADDEXP = (this.PBONUS_NP_LV_ADDEXP * 5) / 10;
            }

			data.AnnounceData now_forAD;
			java.util.Vector bonusdata_forAD;

			// When bit 8 of the away flag is set, only the first type-2 announcement bonus
			// applies, as a percentage, because the loop breaks after one entry.
			if (BitUtil.Check(away.flag_, 8))
			{
				bonusdata_forAD = data.AnnounceData.GetBonusData(2);
				if (bonusdata_forAD != null)
				{
					for (int jj = 0; jj < bonusdata_forAD.Size(); jj++)
					{
						now_forAD = (data.AnnounceData) bonusdata_forAD.ElementAt(jj);
						this.PBONUS_NP_LV_ADDEXP = this.PBONUS_NP_LV_ADDEXP * now_forAD.eff_value_ / 100;
						break;
					}
				}
			}

            // A forced net-battle loss gives no base experience.
            if (this.udat_.IsNetBattleForceLose())
            {
                this.PBONUS_NP_LV_ADDEXP = 0;
            }
            // The lowest and highest actScoreSum_ over all members bound the spread into
            // scoreMin..scoreMax below.
            int minScore = 0x7fffffff;
            int maxScore = 0;
            int sumScore = 0;
            for (int i = 0; i < this.udat_.memberPDataist_.Size(); i++)
            {
                data.PlayerData player = (data.PlayerData)this.udat_.memberPDataist_.ElementAt(i);
                if (minScore > player.actScoreSum_)
                {
                    minScore = player.actScoreSum_;
                }
                if (maxScore < player.actScoreSum_)
                {
                    maxScore = player.actScoreSum_;
                }
                sumScore += player.actScoreSum_;
            }
            int result = this.udat_.GetMatchResult();
            // resultRate is 100, 80 or 60 for result codes 0, 1 and 2. potentialRate runs from 80
            // when home is 100 points stronger to 120 when it is 100 points weaker. x averages the
            // two and adds Random(10) - 5. For example, result 0 against an equal team gives x
            // near 100, so scoreMax is about 100 and scoreMin about 30.
            int resultRate = 100 - (result * 20);
            int difPotential = home.warPotential_ - away.warPotential_;
            int potentialRate = GameUtil.RateConvert(difPotential, 100, -100, 80, 120, true);
            int x = ((resultRate / 2) + (potentialRate / 2)) + (GameUtil.Random(10) - 5);
            int scoreMax = GameUtil.RateConvert(x, 0, 100, 0, 100, true);
            int scoreMin = GameUtil.RateConvert(x, 0, 100, 0, 30, true);
            for (int j = 0; j < this.udat_.memberPDataist_.Size(); j++)
            {
                data.PlayerData player = (data.PlayerData)this.udat_.memberPDataist_.ElementAt(j);
                // The lowest actScoreSum_ gets scoreMin, the highest gets scoreMax, and the rest
                // fall in between.
                int score = GameUtil.RateConvert(player.actScoreSum_, minScore, maxScore, scoreMin, scoreMax, true);
                player.SetMatchScore(score);
            }
        }

        /// <summary>
        /// Requires SetMatchScore to have set PBONUS_NP_LV_ADDEXP first. Each participant's
        /// actScore_ from 20..100 becomes a 70..150 percent rate. For example, a base of 587 and a
        /// score of 60 give a rate of 110 and 645 exp. Skill 0x18 then raises that by half, to 967.
        /// A sponsor skill applies its percentage, and an injured player with any gain gets just 1.
        /// </summary>
        public void SetMatchExp()
        {
            for (int i = 0; i < matchJoinList.Size(); i++)
            {
                data.PlayerData player = (data.PlayerData)matchJoinList.ElementAt(i);
                int expRate = GameUtil.RateConvert(player.actScore_, 20, 100, 70, 150, true);
                player.temp_addExp = (this.PBONUS_NP_LV_ADDEXP * expRate) / 100;
                if (player.IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[0x18]))
                {
                    player.temp_addExp = (player.temp_addExp * 3) / 2;
                }
                if (this.udat_.IsEquipSponsorSkill(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[0x20]))
                {
                    int sponsorSkillEffValue = this.udat_.GetSponsorSkillEffValue(data.SponsorSkillData.SKILLDATA_ROOT_TO_ID[0x20]);
                    player.temp_addExp = (player.temp_addExp * sponsorSkillEffValue) / 100;
                }
                if (player.isInjury_ && (player.temp_addExp > 0))
                {
                    player.temp_addExp = 1;
                }
            }
        }
        /// <summary>
        /// Adds popularity to the top three match participants by actScore_, but only when the
        /// team's potential is no more than 50 above the opponent's.
        /// </summary>
        public void UpMatchPopular()
        {
            if (udat_.IsNetBattleForceLose()) return;
            if (playerPopularList.Size() > 0)
            {
                // The list is cleared first; if the potential check below returns early, the list
                // stays empty.
                playerPopularList.RemoveAllElements();
            }
            data.TeamData tData_team = apdat_.tData_[udat_.gm_.teamId_[0]];
            data.TeamData tData_enemy = apdat_.tData_[udat_.gm_.teamId_[1]];
            if (tData_team.warPotential_ > tData_enemy.warPotential_ + 50)
            {
                return;
            }
            for (int i = 0; i < matchJoinList.Size(); i++)
            {
                playerPopularList.AddElement(matchJoinList.ElementAt(i));
            }
            // Exchange sort into descending actScore_: each pass scans from the end and swaps in
            // any later entry that beats slot i, so slot i ends up holding the highest remaining
            // score.
            for (int i = 0; i < playerPopularList.Size() - 1; i++)
            {
                for (int j = playerPopularList.Size() - 1; j > i; j--)
                {
                    PlayerData prevData = (PlayerData)playerPopularList.ElementAt(i);
                    PlayerData backData = (PlayerData)playerPopularList.ElementAt(j);
                    if (backData.actScore_ > prevData.actScore_)
                    {
                        playerPopularList.SetElementAt(backData, i);
                        playerPopularList.SetElementAt(prevData, j);
                    }
                }
            }
            int popular = 0;
            // The gain depends on how much stronger the opponent is: 3 if at least 50 above, 2 if
            // 0..49 above, and 1 if up to 50 below. Larger gaps in the team's favour already
            // returned above.
            int dif_potential = tData_enemy.warPotential_ - tData_team.warPotential_;
            if (dif_potential >= 50)
            {
                popular = 3;
            }
            else if (dif_potential >= 0)
            {
                popular = 2;
            }
            else if (dif_potential >= -50)
            {
                popular = 1;
            }
            if (popular == 0) return;
            // With fewer than three participants, fewer players gain.
            for (int i = 0; i < playerPopularList.Size() && i < 3; i++)
            {
                PlayerData playerData = (PlayerData)playerPopularList.ElementAt(i);
                playerData.AddPopular(popular);
            }
        }


        /// <summary>
        /// Starts the match through gm_, passing true only when neither debug team id is set. It
        /// uses the time-edit entry point when isFromTime_Edit_ is set, then picks the BGM and
        /// turns off the top bar.
        /// </summary>
        public void SetStartSoccerForm()
        {
            if ((DEBUG_START_P1_TEAMID == -1) && (DEBUG_START_P2_TEAMID == -1))
            {
                if (this.apdat_.frmSoccer_.isFromTime_Edit_)
                {
                    this.udat_.gm_.StartSoccerForm_fromTimeEdit(true);
                }
                else
                {
                    this.udat_.gm_.StartSoccerForm(true);
                }
            }
            else
            {
                if (this.apdat_.frmSoccer_.isFromTime_Edit_)
                {
                    this.udat_.gm_.StartSoccerForm_fromTimeEdit(false);
                }
                else
                {
                    this.udat_.gm_.StartSoccerForm(false);
                }
            }
            int matchInfoJoin = this.udat_.GetMatchInfoJoin();
            // BGM 3 is the default. BGM 2 plays for a league victory match, or for a quest match
            // with flag bit 2 whose victory check passes.
            int type = 3;
            if (matchInfoJoin == 0)
            {
                if (data.LeagueData.IsVictoryMatch())
                {
                    type = 2;
                }
            }
            else if (matchInfoJoin == 1)
            {
                data.QuestMatchData questMatch = this.apdat_.qmData_[this.udat_.selectQmId_];
                if ((BitUtil.Check(questMatch.flag_, 2) && data.QuestMatchData.IsVictoryQuestMatch()))
                {
                    type = 2;
                }
            }
            this.apdat_.PlayBgm(type);
            this.SetAllDraw();
            this.drawTopBar = false;
        }

        /// <summary>
        /// Overlays rain-type tiles when weather_ is 1, ground tiles when MAP_GROUND is 4, and
        /// otherwise a strip along the top. All three are drawn only when draw quality is not low
        /// and render mode is on.
        /// </summary>
        public void Draw_weather(Graphics g)
        {
            bool isClear = false;
            bool isWeather = false;
            bool isGround = false;
            if (this.udat_.gm_.weather_ == 1)
            {
                isWeather = true;
            }
            else if (Map.MAP_GROUND == 4)
            {
                isGround = true;
            }
            isClear = !isWeather && !isGround;
            if (isWeather || isGround)
            {
                if ((this.apdat_.save_.ints[9] != AppData.DRAWQUALITY_LOW) && g.IsRenderModeEnable())
                {
                    // The camera position of the world origin anchors the tiles, so they scroll
                    // with the camera.
                    weather_baseGPos.Set(0f, 0f, 0f);
                    Camera.ConvertGlobalToCamera(weather_baseGPos, weather_baseCPos);
                    // C# % keeps the sign of the dividend, so negative offsets land in -59..0 and
                    // positive ones are shifted down by 60; 130 becomes -50 and -130 becomes -10.
                    // Starting at or left of 0 keeps the left edge covered. Y uses 240 in the same
                    // way.
                    if (weather_baseCPos[0] < 0)
                    {
                        weather_baseCPos[0] = weather_baseCPos[0] % 0x3c;
                    }
                    else
                    {
                        weather_baseCPos[0] = weather_baseCPos[0] % 0x3c;
                        weather_baseCPos[0] -= 60;
                    }
                    if (weather_baseCPos[1] < 0)
                    {
                        weather_baseCPos[1] = weather_baseCPos[1] % 240;
                    }
                    else
                    {
                        weather_baseCPos[1] = weather_baseCPos[1] % 240;
                        weather_baseCPos[1] -= 240;
                    }
                    int sebIndex = 0;
                    int imgIndex = 0;
                    if (isWeather)
                    {
                        sebIndex = 0x73;
                        imgIndex = 0xcd;
                    }
                    else if (isGround)
                    {
                        sebIndex = 0x74;
                        imgIndex = 0xe3;
                    }
                    // The animation frame toggles between 0 and 1 every 10 frames.
                    int frameNum = (this.frame_ % 20) / 10;
                    int gameWidth = GAME_VIEW_W;
                    // Tiles are 60 wide and 240 tall and are laid out to 100 px past the game view
                    // height.
                    int gameHeight = GAME_VIEW_H + 100;
                    g.ClipRect(0f, (float)VIEW_Y, (float)gameWidth, (float)gameHeight, true);
                    int baseX = weather_baseCPos[0];
                    int endX = gameWidth;
                    int y = weather_baseCPos[1];
                    int endY = gameHeight;
                    while (y < endY)
                    {
                        for (int i = baseX; i < endX; i += 60)
                        {
                            this.apdat_.DrawSeb(g, i, y, this.apdat_.resCom_.seb[sebIndex], this.apdat_.resCom_.img[imgIndex], frameNum);
                        }
                        y += 240;
                    }
                    g.PopClip();
                }
            }
            else if (isClear && ((this.apdat_.save_.ints[9] != AppData.DRAWQUALITY_LOW) && g.IsRenderModeEnable()))
            {
                int left = 0;
                int top = 0x17;
                int w = GAME_VIEW_W;
                int h = GAME_VIEW_H - top;
                g.ClipRect((float)left, (float)top, (float)w, (float)h, true);
                // Clear weather repeats image 0x104 every 80 px across the width. The count is one
                // more than w / 80, and the break drops the extra tile when w is an exact
                // multiple; w of 240 gives 4 passes, and the fourth stops at x 240.
                for (int i = 0, count = (w / 80) + 1; i < count; i++)
                {
                    int x = left + (80 * i);
                    int y = top;
                    if (x >= w)
                    {
                        break;
                    }
                    g.DrawImage(this.apdat_.resCom_.img[0x104], (float)x, (float)y);
                }
                g.PopClip();
            }
        }

        /// <summary>
        /// Uses the same weather/ground test as Draw_weather to pick frame 2 or 3 of the icon
        /// sprite, drawn 16 px from the right edge at y 23. Clear weather draws no icon.
        /// </summary>
        public void Draw_weatherIcon(Graphics g)
        {
            bool isWeather = false;
            bool isGround = false;
            if (this.udat_.gm_.weather_ == 1)
            {
                isWeather = true;
            }
            else if (Map.MAP_GROUND == 4)
            {
                isGround = true;
            }
            if (isWeather || isGround)
            {
                int frameNum = 0;
                if (isWeather)
                {
                    frameNum = 2;
                }
                else if (isGround)
                {
                    frameNum = 3;
                }
                this.apdat_.DrawSeb(g, GameView.GetInstance().GetGameWidth() - 16, 0x17, this.apdat_.resCom_.seb[0x70], this.apdat_.resCom_.img[0xc6], frameNum);
            }
        }

        /// <summary>
        /// Returns the shared getScaleRange_tmp array, which is overwritten on each call, so
        /// callers should read it right away rather than keep it.
        /// </summary>
        private int[] GetScaleRange()
        {
            this.getScaleRange_tmp[0] = GetScaleMin();
            this.getScaleRange_tmp[1] = GetScaleMax();
            return this.getScaleRange_tmp;
        }

        /// <summary>
        /// Minimum zoom is 75% on views wider than 240 px and 60% otherwise; the maximum is 200%.
        /// </summary>
        private int GetScaleMin()
        {
            if (this.view_.GetGameWidth() > 240)
            {
                return 75;
            }
            return 60;
        }

        private int GetScaleMax()
        {
            return 200;
        }

        /// <summary>
        /// Clamps to the zoom range, and rebuilds the offscreen buffer and static render only when
        /// the value actually changes.
        /// </summary>
        private void SetScale(int scale)
        {
            int[] range = GetScaleRange();
            scale = AppData.Clamp(scale, range[0], range[1]);
            if (scale == this.scale_)
            {
                return;
            }
            this.scale_ = scale;
            ResetOffscreen();
            update_staticRender();
        }

        /// <summary>
        /// Visible game width in game units is the view width minus VIEW_X, scaled by 100 / scale_;
        /// with VIEW_X 0, 480 px at scale 200 gives 240.
        /// </summary>
        public int GetGameWidth()
        {
            return ((this.view_.GetGameWidth() - VIEW_X) * 100) / this.scale_;
        }

        public int GetGameHeight()
        {
            return ((this.view_.GetGameHeight() - VIEW_Y) * 100) / this.scale_;
        }

        /// <summary>
        /// Only the upper 16 bits of type select the value, and index is unused for the two handled
        /// categories. Category 0x20000 is the selection and 0x40000 the scroll position, which is
        /// read from udat_ while state_ is 8.
        /// </summary>
        public override int GetTouchValue(int type, int index)
        {
            type = (int)(type & 0xFFFF0000L);
            switch (type)
            {
                case 0x20000:
                    return this.select_;
                case 0x40000:
                    if (this.state_ == 8)
                    {
                        return this.udat_.scrollValue_;
                    }
                    return this.scrollValue_;
                default:
                    return base.GetTouchValue(type, index);
            }
        }

        /// <summary>
        /// Mirrors GetTouchValue, except that the scroll value always goes to the form's own
        /// scrollValue_, even in state 8.
        /// </summary>
        public override void SetTouchValue(int type, int value)
        {
            type = (int)(type & 0xFFFF0000L);
            switch (type)
            {
                case 0x20000:
                    this.select_ = value;
                    break;
                case 0x40000:
                    this.scrollValue_ = value;
                    break;
                default:
                    base.SetTouchValue(type, value);
                    break;
            }
        }

        /// <summary>
        /// Component 17 drives the camera and returns false after handling; every other component
        /// returns true with no handling here.
        /// </summary>
        public override bool OnTouchEvent(TouchEvent e)
        {
            if (e.component.id == 17)
            {
                OnTouchCamera(e.type, e.component.value, e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drag deltas are divided by the zoom percentage so camera motion is in game units; a 20
        /// px drag at scale 200 becomes 10.
        /// </summary>
        public void OnTouchCamera(int type, int v, TouchEvent e)
        {
            int[] point = null;
            float dx = e.dx * 100 / this.scale_;
            float dy = e.dy * 100 / this.scale_;
            switch (type)
            {
                // The down event clears the drag history and speed, records the touch point, and
                // locks dragging until the finger moves.
                case 0:
                    this.touchCameraPoint_.RemoveAllElements();
                    this.touchCameraSpeed_.Set(0f, 0f, 0f);
                    this.touchDragCamera_ = true;
                    this.touchBuildDrag_ = false;
                    this.buildDownX_ = e.x;
                    this.buildDownY_ = e.y;
                    this.isBuildTrack_ = false;
                    this.buildLock_ = true;
                    this.touchBuildDragFrame_ = 0;
                    break;
                case 8:
                    // While locked, moves under 4 px on both axes from the down point are ignored;
                    // the first larger move unlocks dragging for the rest of the gesture.
                    if (this.buildLock_ && (JMath.Abs(this.buildDownX_ - e.x) < 4) && (JMath.Abs(this.buildDownY_ - e.y) < 4))
                    {
                        break;
                    }
                    this.buildLock_ = false;
                    point = null;
                    // The history holds up to 5 deltas, newest at index 0. Once it is full, the
                    // oldest array is reused instead of allocating a new one.
                    if (this.touchCameraPoint_.Size() < 5)
                    {
                        point = new int[] { (int)dx, (int)dy };
                    }
                    else
                    {
                        point = (int[])this.touchCameraPoint_.LastElement();
                        point[0] = (int)dx;
                        point[1] = (int)dy;
                        this.touchCameraPoint_.RemoveElementAt(this.touchCameraPoint_.Size() - 1);
                    }
                    this.touchCameraPoint_.InsertElementAt(point, 0);
                    break;
                case 5:
                    // A tap with no drag history acts as key 0x100000 in game states 8, 14 and 15.
                    if (this.touchCameraPoint_.Size() == 0)
                    {
                        if ((this.udat_.gm_.state_ == 8) || (this.udat_.gm_.state_ == 15) || (this.udat_.gm_.state_ == 14))
                        {
                            this.canvas_.KeyClick(0x100000);
                        }
                    }
                    break;
                case 1:
                    // If the camera was being dragged, speed on X and Z is set from this event's
                    // delta minus the newest stored one, and the fractional carry is reset.
                    if ((this.touchCameraPoint_.Size() > 0) && this.touchDragCamera_)
                    {
                        int[] first = (int[])this.touchCameraPoint_.FirstElement();
                        this.touchCameraSpeed_.Set((float)((int)dx - first[0]), 0f, (float)((int)dy - first[1]));
                        this.touchCameraDecimal_.Set(0f, 0f, 0f);
                    }
                    break;
                // pinchScaleValue_ accumulates e.pinch within min..max + PINCH_SACLE_PADDING.
                // Above 100, the padding is subtracted with a floor of 100, so values from 100 up
                // to 100 + padding all give 100%. Dragging is switched off, so the release after a
                // pinch sets no camera speed.
                case 12:
                    {
                        this.touchBuildDrag_ = false;
                        this.pinchScaleValue_ = AppData.Clamp(this.pinchScaleValue_ + e.pinch, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
                        int scale = this.pinchScaleValue_;
                        if (scale > 100)
                        {
                            scale = AppData.ClampMin(scale - PINCH_SACLE_PADDING, 100);
                        }
                        SetScale(scale);
                        this.touchDragCamera_ = false;
                    }
                    break;
            }
        }
    }
}
