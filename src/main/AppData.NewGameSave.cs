/*
 * Starts a new game in a chosen slot and writes the whole game state to storage. NewGame rejects
 * the name if it has a banned word. Otherwise it records the slot in the system save and builds a
 * fresh save_. It runs NewData to reset every data table, the map, the camera and the supervisor
 * actor. It then adjusts the created player's slot, category and base stats, applies easy mode to
 * team strength, and saves. _saveGame serializes each table into a numbered binary entry of save_,
 * writes save_ to record 1 + slot, and copies summary fields into the system save. OnSaveGame
 * wraps _saveGame with one retry after out-of-memory cleanup.
 */
using friend;
using Assets.MonkeyScript;
using Assets.Scripts.data;
using java.lang;

using java.io;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using ext.util;
using main;







using string_t = System.String;
using time_t = System.Int32;
using uint32 = System.UInt32;
using int32 = System.Int32;
using int_t = System.Int32;
using bool_t = System.Boolean;
using int64 = System.Int64;
namespace main
{
    using data;



    /**
	 *
	 */
    public partial class AppData : SaveRecorder
    {
        /// <summary>
        /// Returns false before any state is touched if the name contains a banned word, and true
        /// otherwise. A true result does not mean the save succeeded, because save failures near
        /// the end are only logged.
        /// </summary>
        public bool NewGame(int_t slot, string_t name)
        {
            StreamingData streamingData = StreamingData.GetInstance();
            if (streamingData.CheckIfHaveBanWord(name))
            {
                return false;
            }
            // The slot is kept both in the field and in system-save int 8, and the system save is
            // written at once. That happens before save_ is rebuilt, so the chosen slot is stored
            // even if later steps fail.
            currentSaveSlot_ = slot;
            sysSave_.ints[8] = slot;	/* SYSSAVE_INT_CURRENT_SAVE_SLOT */
            SaveSystem();

            // Replaces any previous save_ with a property built from the default arrays. Every
            // later write in this method and in _saveGame goes into this new object.
            save_ = new bririlin.unity.util.Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			
            save_.strs[AppData.SAVES_NAME] = name;
            // The value comes from game.GameUtil.RateConvert given 6 * 24 (144) and WEEK_SECOND.
            save_.ints[4] = game.GameUtil.RateConvert(0, 0, 6 * 24, 0, WEEK_SECOND, true);
            // Event counters are zero-filled, one per eventData_ entry, and the delayed-event list
            // starts empty. _saveGame writes the counters into pros[SAVES_NAME] and the delayed
            // events into bins[21].
            eventNum_ = new int_t[eventData_.Length];
            delayEvents_ = new java.util.Vector();

            // Cleared before any setup. It is set again below only when the free coin count
            // differs from research point 2.
            new_game_billing_notice_ = false;
            //--- init
            NewData();
            system.BririlinService service = system.BririlinService.GetInstance();
            // The service is told whether this new game carries continue data.
            service.NewGame(frmTitle_.isContinueData_);

            // udat_.NewGame runs first. Continue data is applied over it only when the title form
            // flagged it.
            udat_.NewGame();
            if (frmTitle_.isContinueData_)
            {
                // A failure while applying continue data is only logged, so the new game still
                // goes ahead with the fresh data.
                try
                {
                    udat_.ReflectContinueGameData();
                }
                catch (System.Exception e)
                {
                    bririlin.unity.util.Log.Info(e);
                }
            }

            //--- 2010.10.26 - 活動記録フラグ
            if (GetFreeCoin() != udat_.GetResearchPoint(2))
            {
                // Set when the free coin count and research point 2 disagree after the new-game
                // data is in place.
                new_game_billing_notice_ = true;
            }

            //--- 街マップのキップ画像作成
            mapMain_.UpdateTenantMapcip();

            //--- 主人公のポジション
            PlayerData data = udat_.GetCreatePlayerData();
            // Falls back to the captain when no created player exists. Everything below edits this
            // same object.
            if (data == null)
            {
                data = udat_.GetCaptainData();
            }

            data.suitablePosition_ = frmTitle_.createPlayerSuitablePosition_;
            // Maps the position to one bit: 0 gives 0x0100, 1 gives 0x0200, 2 gives 0x0400 and 3
            // gives 0x0800. For example, a chosen position of 2 gives 0x0400. Any other value
            // leaves the flag at 0.
            int_t suitableFlag = 0;
            if (data.suitablePosition_ == 3)
            {
                suitableFlag = 0x0800;
            }
            else if (data.suitablePosition_ == 2)
            {
                suitableFlag = 0x0400;
            }
            else if (data.suitablePosition_ == 1)
            {
                suitableFlag = 0x0200;
            }
            else if (data.suitablePosition_ == 0)
            {
                suitableFlag = 0x0100;
            }
            // Swaps the created player with the first member whose flag_ has the position bit, so
            // the created player takes that member's place in the list. If that first match is the
            // created player itself, both writes put it back where it was.
            int_t indexOf = udat_.memberPDataist_.IndexOf(data);
            for (int_t i = 0; i < udat_.memberPDataist_.Size(); i++)
            {
                PlayerData member = (PlayerData)udat_.memberPDataist_.ElementAt(i);
                if (bririlin.unity.util.BitUtil.Check(member.flag_, suitableFlag))
                {
                    udat_.memberPDataist_.SetElementAt(member, indexOf);
                    udat_.memberPDataist_.SetElementAt(data, i);
                    break;
                }
            }

            // A keeper gets the first category whose flag_ has bit 8. Bit 2 is then set on the
            // player's flag_ to mark it as a starter.
            if (data.suitablePosition_ == 0)
            { // -- キーパー
                CategoryData category = null;
                for (int_t i = 0; i < categoryData_.Length; i++)
                {
                    if (bririlin.unity.util.BitUtil.Check(categoryData_[i].flag_, 8))
                    {
                        category = categoryData_[i];
                        break;
                    }
                }
                data.category_ = category.id_;
                data.flag_ = bririlin.unity.util.BitUtil.On(data.flag_, 2);	// -- 先発登録
            }

            //--- ステータス計算をする
            if (sysSave_.ints[13] == 0 || !frmTitle_.isContinueData_)
            { // -- 一人しかデータがない or ニューゲーム
                // Each of the six base stats is the row of ROLE_INITPARAM for the chosen position
                // plus the matching bonus from the creation screen. For example, a row value of 40
                // plus a bonus of 5 gives 45.
                int[] param = new int[6];
                for (int_t i = 0; i < param.Length; i++)
                {
                    param[i] = game.Team.ROLE_INITPARAM[frmTitle_.createPlayerSuitablePosition_][i] + frmTitle_.createPlayerUpParam[i];
                }
                for (int_t i = 0; i < param.Length; i++)
                {
                    data.param_base_[i] = param[i];
                }

                // This repeats the keeper category search from above. Any other position gets
                // category 1.
                if (frmTitle_.createPlayerSuitablePosition_ == 0)
                { // -- キーパー
                    for (int_t i = 0; i < categoryData_.Length; i++)
                    {
                        CategoryData category = categoryData_[i];
                        if (bririlin.unity.util.BitUtil.Check(category.flag_, 8))
                        {
                            data.category_ = category.id_;
                            break;
                        }
                    }
                }
                else
                {
                    data.category_ = 1;
                }
                // Called only after the base stats are written, so it sees the new values.
                data.SetLv(data.initLv_, false);
            }
            else
            {
                // A continued game with saved data copies oc_skillDiscover_ into the captain's
                // discovery flags, one element at a time. The loop runs over the captain's array
                // length, and the base stats are left alone.
                PlayerData captainData = udat_.GetCreatePlayerData();
                if (captainData == null)
                {
                    captainData = udat_.GetCaptainData();
                }
                for (int i = 0; i < captainData.skillDiscover_.Length; i++)
                {
                    captainData.skillDiscover_[i] = udat_.oc_skillDiscover_[i];
                }
            }

            // The role follows the chosen position after both branches, whichever one ran.
            data.role_ = data.suitablePosition_;

            // Stores the game mode in save int 12. In mode 1, every team except index 0 gets
            // double its strength plus 150. For example, 100 becomes 350.
            save_.ints[12] = frmTitle_.setGameMode_;
            if (save_.ints[12] == 1)
            { // -- 簡単プレイ
                for (int i = 0; i < tData_.Length; i++)
                {
                    TeamData team = tData_[i];
                    if (i == 0)
                        continue;
                    int warPotential = team.warPotential_ * 2 + 150;
                    team.SetWarP(warPotential);
                }
            }

            // The login medal bonus adds 20 coins with argument 6, marks the gain for display and
            // saves at once. It then clears the flag so the bonus is granted only once per
            // setting.
            if (GameDefines.IsGetMedal)
            {
                Debug.LogWarning("连日登陆达成，赠送20奖牌");
                
                GetInstance().AddCoin(20,6);
                GameDefines.IsShowGet = true;
                GetInstance()._saveGame(false);
                
                GameDefines.IsGetMedal = false;
            }

            if (GameDefines.bIsAlreadyBuyYueKa)
            {
                // When the flag is set, the configured player is added through
                // BillingManager.AddPlayer2.
                system.billing.ui.BillingManager.GetInstance().AddPlayer2(GameDefines.yueKa_SoccerPlayer);
            }


            try
            {
                // The final save's failure is only logged, and the method still returns true.
                _saveGame(false);
            }
            catch (System.Exception e)
            {
                bririlin.unity.util.Log.Info(e);
            }
            if (Config.PRINT)
            {
                bririlin.unity.util.Log.Info("## チートのチェック: " + IsIllegalOperationParameter());
            }
            // Runs after the save, so the check parameters start from the state just written.
            InitCheckParameters();
            return true;
        }

        /** ニューゲーム ( データ準備 )
         *
         */
        public void NewData()
        {
            //-- マスター生成
            udat_.Init_common();

            //--- 街 ID によって初期化内容を変える
            int_t i;
            // Each tenant is reset and given its root entry by index. An INIT_TENANTID of -1 means
            // nothing is prebuilt; any other id is built and put into state 1.
            for (i = 0; i < udat_.tenants_.Length; i++)
            {
                udat_.tenants_[i].Init();
                udat_.tenants_[i].Setting(i, TenantData.TENANT_ROOT[i]);
                if (TenantData.INIT_TENANTID[i] != -1)
                {
                    udat_.tenants_[i].BuildTenant(TenantData.INIT_TENANTID[i]);
                    udat_.tenants_[i].ChangeState(1);
                }
            }

            try
            {
                // A map creation failure is logged and setup continues with the remaining steps.
                game.MapMain.CreateMap();
            }
            catch (System.Exception e)
            {
                bririlin.unity.util.Log.Info(e);
            }

            //--- 仮
            for (i = 0; i < pData_.Length; i++)
            {
                // Resets each data table in turn. The skill reset must come before the discovery
                // loop below, which reads state_.
                pData_[i].NewGame();
            }

            for (i = 0; i < formationData_.Length; i++)
            {
                formationData_[i].NewGame();
            }

            for (i = 0; i < tradeData_.Length; i++)
            {
                tradeData_[i].NewGame();
            }
            for (i = 0; i < sponsorData_.Length; i++)
            {
                sponsorData_[i].NewGame();
            }
            for (i = 0; i < svisorData_.Length; i++)
            {
                svisorData_[i].NewGame();
            }
            for (i = 0; i < tData_.Length; i++)
            {
                tData_[i].NewGame();
            }
            for (i = 0; i < qmData_.Length; i++)
            {
                qmData_[i].NewGame();
            }
            for (i = 0; i < trainingData_.Length; i++)
            {
                trainingData_[i].NewGame();
            }
            for (i = 0; i < trainingCombiData_.Length; i++)
            {
                trainingCombiData_[i].NewGame();
            }
            for (i = 0; i < fanActData_.Length; i++)
            {
                fanActData_[i].NewGame();
            }
            for (i = 0; i < historyData_.Length; i++)
            {
                historyData_[i].NewGame();
            }
            for (i = 0; i < tenantData_.Length; i++)
            {
                tenantData_[i].NewGame();
            }
            for (i = 0; i < leagueData_.Length; i++)
            {
                leagueData_[i].NewGame();
            }
            for (i = 0; i < itemData_.Length; i++)
            {
                itemData_[i].NewGame();
            }
            for (i = 0; i < categoryData_.Length; i++)
            {
                categoryData_[i].NewGame();
            }
            for (i = 0; i < skillData_.Length; i++)
            {
                skillData_[i].NewGame();
            }
            for (i = 0; i < worldMapData_.Length; i++)
            {
                worldMapData_[i].NewGame();
            }

            // Each skill whose state_ is nonzero after the reset is marked as discovered for every
            // player. skillDiscover_ is indexed by the skill's id_, not by its array position.
            for (i = 0; i < skillData_.Length; i++)
            {
                SkillData data = skillData_[i];
                if (data.state_ == 0)
                {
                    continue;
                }
                for (int j = 0; j < pData_.Length; j++)
                {
                    pData_[j].skillDiscover_[data.id_] = true;
                }
            }

            // Camera, game manager, formation roles and the game form state are set up before the
            // bus and the map tile image.
            camera.Init();

            game.GameManager.GetInstance().Init();

            FormationData.UpdateStamemRole();

            frmGame_.ChangeState(0);

            //--- 
            udat_.Init_bus();
            // Called again here, after Init_bus, so the map image reflects state after the bus
            // setup.
            mapMain_.UpdateTenantMapcip();

            // Converts MOVE_POINT[3] into base_spos, then copies it into both the saved camera
            // position and the saved cursor position. Both therefore start on the same point
            // before SetMapMainBasePos runs.
            game.Camera.ConvertGlobalToScreen(game.MapMain.MOVE_POINT[3], udat_.base_spos);
            game.Camera.save_pos.x_ = udat_.base_spos[0];
            game.Camera.save_pos.y_ = udat_.base_spos[1];
            game.Camera.save_cursorPos.x_ = udat_.base_spos[0];
            game.Camera.save_cursorPos.y_ = udat_.base_spos[1];
 
            camera.SetMapMainBasePos();

            // Builds the supervisor actor from the selected supervisor's head and body images. It
            // is placed at MOVE_POINT[8], faces right, takes role 3 and is attached to pData_[0].
            SupervisorData svdata = svisorData_[udat_.selectSupervisorId_];
            udat_.tp_svisor_ = new game.TPlayer(2);
            udat_.tp_svisor_.Setting(0, 0);
            udat_.tp_svisor_.faceImg_ = svdata.headImg_;
            udat_.tp_svisor_.bodyImg_ = svdata.bodyImg_;
            udat_.tp_svisor_.tData_id_ = 0;    // 上層階
            udat_.tp_svisor_.pos_.Set(game.MapMain.MOVE_POINT[8]);
            udat_.tp_svisor_.direct_ = 2;	// -- right
            udat_.tp_svisor_.role_ = 3;
            udat_.tp_svisor_.AddCommandSvisorAct();
            udat_.tp_svisor_.pData_uid_ = 0;
            pData_[0].SetGameData(udat_.tp_svisor_);

            // Runs last, after the supervisor actor exists.
            game.UserData.GetInstance().ProcCommonMethod();
        }

        public void OnSaveGame()
        {
            // Takes the default path with auto set to false.
            OnSaveGame(false);
        }

        /** セーブ  */
        public override void OnSaveGame(bool_t auto)
        {
            // On out-of-memory it sends an error log, frees unused images and runs GC, then tries
            // exactly once more. Any exception from that second attempt, and any non-memory
            // exception, reaches the caller.
            try
            {
                UnityEngine.Debug.Log("【存储游戏】01");
                _saveGame(false);
            }
            catch (System.OutOfMemoryException e)
            {
                MonkeyGameLog.SendGameError("OnSaveSystem OutOfMemoryException error  " + ( e == null? string.Empty : e.Message));
                if (Config.DEBUG)
                {
                    Lib.Log("------ oom save ------");
                }
                Lib.AllUnuseImage();
                Lib.Gc();
                UnityEngine.Debug.Log("【存储游戏】02");
                _saveGame(false);
            }
        }

        public void SetSavePlace()
        {
            // Place 0 when not in soccer form, 1 when in it.
            SetSavePlace(!game.UserData.isSoccerForm_ ? 0 : 1);
        }

        public void SetSavePlace(int_t savePlace)
        {
            savePlace_ = savePlace;
        }

        /// <summary>
        /// saveLine_ moves forward as each stage finishes, so its value after a failure shows the
        /// last stage reached. Several stages share the value 18.
        /// </summary>
        public void _saveGame(bool_t auto)
        {
            int_t savePlace = savePlace_;

            // Stored on udat_ before udat_.Serialize runs further down, so it is part of bins[19].
            udat_.savePlace_ = savePlace;

            try
            {
                // A failure while setting the check parameters is logged, and the save continues.
                udat_.SetCheckParam();
            }
            catch (System.Exception e)
            {
                bririlin.unity.util.Log.Info(e);
            }

            saveLine_ = 0;
            RecordStore rs = null;
            ByteArrayOutputStream os = null;
            if (Config.PRINT && save_ == null)
            {
                bririlin.unity.util.Log.Info("■AppData.java saveGame() save_ == null");
            }
            try
            {

                //--- fdat
                save_.pros[AppData.SAVES_NAME].ints = eventNum_;
                saveLine_ = 1;

                // Delayed events are written as an int count followed by each event's own
                // serialized bytes, into bins[21].
                os = new ByteArrayOutputStream();
                bririlin.unity.util.StreamUtil.WriteInt(os, delayEvents_.Size());
                for (int_t i = 0; i < delayEvents_.Size(); i++)
                {
                    saveLine_ = 2;
                    game.DelayEvent e = (game.DelayEvent)delayEvents_.ElementAt(i);
                    saveLine_ = 3;
                    e.Serialize(os);
                }
                save_.bins[21] = os.ToByteArray();
                os.Close();

                //--- PlayerData
                saveLine_ = 4;
                os = new ByteArrayOutputStream();
                // The player count is written as a short and then each player follows, into
                // bins[0]. A count above 32767 does not fit in the prefix unchanged.
                int_t 可変長要素数 = game.UserData.allPDataist_.Size();

                bririlin.unity.util.StreamUtil.WriteShort(os, (short)可変長要素数);
                for (int_t i = 0; i < game.UserData.allPDataist_.Size(); i++)
                {
                    PlayerData e = (PlayerData)game.UserData.allPDataist_.ElementAt(i);
                    e.Serialize(os);
                }

                save_.bins[0] = os.ToByteArray();
                os.Close();

                // From here through bins[17], each table is written as its records back to back
                // with no count prefix. Reading them back depends on knowing each table's length.
                saveLine_ = 5;
                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < qmData_.Length; i++)
                {
                    qmData_[i].Serialize(os);
                }
                save_.bins[1] = os.ToByteArray();
                os.Close();

                saveLine_ = 6;
                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < sponsorData_.Length; i++)
                {
                    sponsorData_[i].Serialize(os);
                }
                save_.bins[2] = os.ToByteArray();
                os.Close();

                saveLine_ = 7;
                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < formationData_.Length; i++)
                {
                    formationData_[i].Serialize(os);
                }
                save_.bins[3] = os.ToByteArray();
                os.Close();

                saveLine_ = 8;
                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < stadiumData_.Length; i++)
                {
                    stadiumData_[i].Serialize(os);
                }
                save_.bins[4] = os.ToByteArray();
                os.Close();
                saveLine_ = 9;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < svisorData_.Length; i++)
                {
                    svisorData_[i].Serialize(os);
                }
                save_.bins[5] = os.ToByteArray();
                os.Close();

                //--- team_data_t
                saveLine_ = 10;
                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < tData_.Length; i++)
                {
                    tData_[i].Serialize(os);
                }
                save_.bins[6] = os.ToByteArray();
                os.Close();

                //--- tenant_data_t
                saveLine_ = 11;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < tenantData_.Length; i++)
                {
                    tenantData_[i].Serialize(os);
                }
                save_.bins[7] = os.ToByteArray();
                os.Close();

                //--- fanact_data_t
                saveLine_ = 12;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < fanActData_.Length; i++)
                {
                    fanActData_[i].Serialize(os);
                }
                save_.bins[8] = os.ToByteArray();
                os.Close();

                //--- history_data_t
                saveLine_ = 13;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < historyData_.Length; i++)
                {
                    historyData_[i].Serialize(os);
                }

                save_.bins[9] = os.ToByteArray();
                os.Close();

                //--- trade_data_t
                saveLine_ = 14;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < tradeData_.Length; i++)
                {
                    tradeData_[i].Serialize(os);
                }

                save_.bins[10] = os.ToByteArray();
                os.Close();

                //--- 
                saveLine_ = 15;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < trainingData_.Length; i++)
                {
                    trainingData_[i].Serialize(os);
                }
                save_.bins[11] = os.ToByteArray();
                os.Close();

                //--- 
                saveLine_ = 16;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < trainingCombiData_.Length; i++)
                {
                    trainingCombiData_[i].Serialize(os);
                }
                save_.bins[12] = os.ToByteArray();
                os.Close();

                //--- 
                saveLine_ = 17;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < leagueData_.Length; i++)
                {
                    leagueData_[i].Serialize(os);
                }
                save_.bins[13] = os.ToByteArray();
                os.Close();

                //--- 
                saveLine_ = 18;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < itemData_.Length; i++)
                {
                    itemData_[i].Serialize(os);
                }
                save_.bins[14] = os.ToByteArray();
                os.Close();

                saveLine_ = 18;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < categoryData_.Length; i++)
                {
                    categoryData_[i].Serialize(os);
                }
                save_.bins[15] = os.ToByteArray();
                os.Close();

                saveLine_ = 18;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < skillData_.Length; i++)
                {
                    skillData_[i].Serialize(os);
                }
                save_.bins[16] = os.ToByteArray();
                os.Close();

                saveLine_ = 18;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < worldMapData_.Length; i++)
                {
                    worldMapData_[i].Serialize(os);
                }
                save_.bins[17] = os.ToByteArray();
                os.Close();

                saveLine_ = 18;

                os = new ByteArrayOutputStream();
                // The camera goes into bins[18], udat_ into bins[19], and the tenant save entries
                // into bins[20].
                camera.Serialize(os);
                save_.bins[18] = os.ToByteArray();
                os.Close();

                saveLine_ = 19;
                os = new ByteArrayOutputStream();
                udat_.Serialize(os);

                save_.bins[19] = os.ToByteArray();
                os.Close();

                //--- tenant_save_t
                saveLine_ = 20;

                os = new ByteArrayOutputStream();
                for (int_t i = 0; i < udat_.tenants_.Length; i++)
                {
                    udat_.tenants_[i].Serialize(os);
                }
                save_.bins[20] = os.ToByteArray();
                os.Close();
                saveLine_ = 21;

                // Tenant data is written only if some tenant has an id above 0. The layout is one
                // short id per tenant, then one short level per tenantData_ entry, into bins[24].
                // If no tenant qualifies, bins[24] keeps whatever save_ already held.
                bool_t tenantUse = false;
                for (int_t i = 0; i < udat_.tenants_.Length; i++)
                {
                    if (udat_.tenants_[i].tenantDataId_ > 0)
                    {
                        tenantUse = true;
                        break;
                    }
                }
                if (tenantUse)
                {
                    os = new ByteArrayOutputStream();
                    for (int_t i = 0; i < udat_.tenants_.Length; i++)
                    {
                        bririlin.unity.util.StreamUtil.WriteShort(os, (short)udat_.tenants_[i].tenantDataId_);
                    }
                    for (int_t i = 0; i < tenantData_.Length; i++)
                    {
                        bririlin.unity.util.StreamUtil.WriteShort(os, (short)tenantData_[i].lv_);
                    }
                    save_.bins[24] = os.ToByteArray();
                    os.Close();
                    saveLine_ = 22;
                }
                if (Config.PRINT)
                {
                    bririlin.unity.util.Log.Info("■AppData.java saveGame() save_.toByteArray().length = " + save_.ToByteArray().Length);
                }
 
                system.BririlinService service = system.BririlinService.GetInstance();
                // Bytes from the service are stored in bins[23] before save_ is turned into bytes
                // for the record store.
                save_.bins[23] = service.WriteGame();

                //--- GameData をシステムに保存する
                rs = RecordStore.OpenRecordStore(0);
                // Slot 0 goes to record 1, slot 1 to record 2, and so on.
                rs.WriteRecord(1 + currentSaveSlot_, save_.ToByteArray());
                saveLine_ = 31;

                //--- SystemData に保存
                sysSave_.ints[6 + currentSaveSlot_] = save_.ints[1] * 100 * 100 + save_.ints[2] * 100 + save_.ints[3];
                sysSave_.strs[4 + currentSaveSlot_] = JString.ValueOf(save_.lngs[0]);
                sysSave_.strs[2 + currentSaveSlot_] = save_.strs[AppData.SAVES_NAME];

                if (Config.PRINT)
                {
                    bririlin.unity.util.Log.Info("■AppData.java saveGame() sysSave_.strs[AppData.SYSSAVES_SAVE1_NAME] = " + sysSave_.strs[AppData.SYSSAVES_SAVE1_NAME] + ", save_.strs[SAVES_NAME] = " + save_.strs[AppData.SAVES_NAME]);
                }
                byte[] mybyterray = save_.ToByteArray();
                saveLine_ = 32;
                // When script use is on and login has finished, system long 14 moves from 2 to 3.
                // Any other value is left as it is, and SaveSystem then writes the result.
                if (GameDefines.useMScript
                    && GameDefines.loginFinish
                    && sysSave_.lngs[14] == 2)
                {
                    sysSave_.lngs[14] = 3;
                }
                SaveSystem();
                if (Config.PRINT)
                {
                    int_t size = save_.ToByteArray().Length;
                    bririlin.unity.util.Log.Info("save:" + size + "byte (" + size / 1024 + "." + (size % 1024) * 100 / 1024 + "kb)");
                }
                if (GameDefines.useMScript)
                {
                    Debug.Log("******************11存档制作OK");
                    string id = (save_.ints[1] * 100 * 100 + save_.ints[2] * 100 + save_.ints[3]).ToString();
                    Assets.Scripts.data.MonkeyData.SaveData(mybyterray, 0, save_.lngs[0], id, save_.strs[AppData.SAVES_NAME], 2);
                }
                Lib.Log("save count max=" + saveLine_);
            }
            finally
            {
                // Closes the stream, clears the record store listener and closes the store whether
                // or not the save succeeded.
                if (os != null)
                {
                    os.Close();
                }
                os = null;
                RecordStore.SetListener (null);
                if (rs != null)
                {
                    rs.CloseRecordStore();
                }
                rs = null;
            }
            try
            {
                // Friend data is saved only after the game save completes. Its exceptions
                // propagate because the finally block is empty.
                FriendData.GetInstance().SaveFriendData();
            }
            finally
            {
            }
            // The save time is recorded only when the game save and the friend save both finish
            // without throwing.
            _saveGameTime = GameDefines.GameTime;
            rs = null;
        }
    }
}
