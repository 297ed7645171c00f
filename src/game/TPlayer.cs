/*
 * Drives one player in training mode from a per-frame queue of int-array commands. Each entry's
 * first element selects a handler in Script, and any further elements are its arguments.
 * Update_trainings advances the counters, saves the previous position, runs Script and projects
 * the result to the screen; the Draw_ methods then queue sprites for that state. Instant commands
 * remove themselves so the next entry runs in the same frame, while moves, jumps and waits stay at
 * the head until their goal test passes, often queuing follow-ups first. Handlers share balls,
 * cone positions, a waiting queue and a cooldown through tGroupArea_, and award experience and
 * fatigue through Proc_traGetTPoint.
 */
namespace game {
	using java.lang;
	using java.util;
	using bririlin.unity.graph;
	using bririlin.unity.m3d4.util3d;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	
	public class TPlayer : Player {
		/// <summary>
		/// Command ids read from element 0 of each queued array. The SCR_TRA_ ids continue
		/// numbering from SCR_DOWN, so every id in this class is distinct and Script can test them
		/// in one if/else chain.
		/// </summary>
		private const int SCR_MOVE = 0;
		private const int SCR_WAIT = 1;
		private const int SCR_CHANGE_STATE = 2;
		private const int SCR_CHANGE_SEB = 3;
		private const int SCR_CHANGE_DIRECT = 4;
		private const int SCR_FLAG = 5;
		private const int SCR_FLAG_ON = 6;
		private const int SCR_FLAG_OFF = 7;
		private const int SCR_KICK = 8;
		private const int SCR_SAVING = 9;
		private const int SCR_SLIDING = 10;
		private const int SCR_HEAD = 11;
		private const int SCR_VOLLEY = 12;
		private const int SCR_THROWIN = 13;
		private const int SCR_GOAL_GLAD = 14;
		private const int SCR_GOAL_SAD = 15;
		private const int SCR_DOWN = 16;
		
		// 特練用 script.
		private const int SCR_TRA_MOVEGOALPOS = SCR_DOWN + 1;
		private const int SCR_TRA_MOVEGOALPOS_SET = SCR_TRA_MOVEGOALPOS + 1;
		private const int SCR_TRA_BALLPASS = SCR_TRA_MOVEGOALPOS_SET + 1;
		private const int SCR_TRA_BALLWAIT = SCR_TRA_BALLPASS + 1;
		private const int SCR_TRA_BALLCHASE = SCR_TRA_BALLWAIT + 1;
		private const int SCR_TRA_LIFTING = SCR_TRA_BALLCHASE + 1;
		private const int SCR_TRA_LIFTING_BALLCHASE = SCR_TRA_LIFTING + 1;
		private const int SCR_TRA_DRIBBLE = SCR_TRA_LIFTING_BALLCHASE + 1;
		private const int SCR_TRA_DRIBBLE_OLDER = SCR_TRA_DRIBBLE + 1;
		private const int SCR_TRA_DRIBBLE_OLDERREGIST = SCR_TRA_DRIBBLE_OLDER + 1;
		private const int SCR_TRA_LADDER = SCR_TRA_DRIBBLE_OLDERREGIST + 1;
		private const int SCR_TRA_LADDER_OLDER = SCR_TRA_LADDER + 1;
		private const int SCR_TRA_HURDLE = SCR_TRA_LADDER_OLDER + 1;
		private const int SCR_TRA_HURDLE_OLDER = SCR_TRA_HURDLE + 1;
		private const int SCR_TRA_SHOOT = SCR_TRA_HURDLE_OLDER + 1;
		private const int SCR_TRA_SHOOT_FK = SCR_TRA_SHOOT + 1;
		private const int SCR_TRA_SHOOT_OLDER = SCR_TRA_SHOOT_FK + 1;
		private const int SCR_TRA_SHOOT_OLDER_FK = SCR_TRA_SHOOT_OLDER + 1;
		private const int SCR_TRA_SHOOT_OLDERREGIST = SCR_TRA_SHOOT_OLDER_FK + 1;
		private const int SCR_TRA_SHOOT_GK = SCR_TRA_SHOOT_OLDERREGIST + 1;
		private const int SCR_TRA_SHOOT_SAVING = SCR_TRA_SHOOT_GK + 1;
		private const int SCR_TRA_RUNNING_REGIST = SCR_TRA_SHOOT_SAVING + 1;
		private const int SCR_TRA_RUNNING = SCR_TRA_RUNNING_REGIST + 1;
		private const int SCR_TRA_RUNNING_SLIPDOWN = SCR_TRA_RUNNING + 1;
		private const int SCR_TRA_RUNNING_DOWN = SCR_TRA_RUNNING_SLIPDOWN + 1;
		private const int SCR_TRA_STRETCH = SCR_TRA_RUNNING_DOWN + 1;
		private const int SCR_TRA_GET_TPOINT = SCR_TRA_STRETCH + 1;
		private const int SCR_TRA_DECRE_TIRED = SCR_TRA_GET_TPOINT + 1;
		private const int SCR_TRA_TENANT_IN = SCR_TRA_DECRE_TIRED + 1;
		private const int SCR_TRA_SVISOR_ACT = SCR_TRA_TENANT_IN + 1;
		
		// TID
		public const int TID_ID = 0;
		/// <summary>
		/// Indexes into trainingId_ and oldTrainingId_. Both arrays have TID_MAX (5) slots, and
		/// Serialize and Deserialize move all five of each.
		/// </summary>
		public const int TID_AREA = 1;
		public const int TID_ROOT = 2;
		public const int TID_GROUPAREA = 3;
		public const int TID_GROUP = 4;
		public const int TID_MAX = 5;
		
		/// <summary>
		/// Indexed [previous lift id][next lift id] and gives the frames the ball takes to reach
		/// its next lifting point. For example, a left kick followed by a header takes
		/// LIFTING_TIME[0][2] = 16 frames, and two headers in a row take 10.
		/// </summary>
		public static readonly int[][] LIFTING_TIME = {new []{20, 24, 16}, new []{24, 20, 16}, new []{16, 16, 10}};
		
		/// <summary>
		/// Target per lift id. The x value is added to the player's x, and the y value is the
		/// absolute height the ball must reach. The order matches LIFT_LEFTKICK, LIFT_RIGHTKICK and
		/// LIFT_HEAD.
		/// </summary>
		public static readonly Vector3D[] LIFTING_POS = {new Vector3D(-10f, 7f, 0f), new Vector3D(10f, 7f, 0f), new Vector3D(0f, 22f, 0f)};
		
		// リフティングコマンド番号
		public const int LIFT_LEFTKICK = 0;
		/// <summary>
		/// The lift ids double as column indexes into LIFTING_TIME and LIFTING_POS, so they must
		/// stay 0, 1 and 2.
		/// </summary>
		public const int LIFT_RIGHTKICK = 1;
		public const int LIFT_HEAD = 2;
		public const int LIFT_END = 3;
		/// <summary>
		/// Replaces the random lift choice on a miss, which sends the lifting handler into its
		/// final branch.
		/// </summary>
		public const int LIFT_FAIL = -1;
		
		/// <summary>
		/// Per-frame vertical acceleration given to training balls. The pattern y = v*t +
		/// a*t*(t+1)/2 used in this class equals summing a velocity that gains a on each of t
		/// frames.
		/// </summary>
		public const float LIFT_AY = -(0.45f);
		
		public const int MATT_NUM = 5;
		
		// コーナーキックの数
		public const int CORN_NUM = 4;
		
		// コーナーにいる場合の座標の幅。弾き出されない補正で使う
		public const float CORN_LEN_X = 20.0f;
		/// <summary>
		/// CORN_LEN_X is also reused as the spacing between waiting spots in a queue and as the
		/// landing offset past a hurdle.
		/// </summary>
		public const float CORN_LEN_Z = 40.0f;
		
		/// <summary>
		/// Four pairs of offsets around a cone, visited in order by the dribble handler via dpoint.
		/// Within a pair, the first point applies at speed 0 and the second at speed 1000, so
		/// faster players pass closer to the cone. The z offset is negated on odd-numbered cones.
		/// </summary>
		public static readonly Vector3D[][] CORN_AROUND_POS =
			{new[]{new Vector3D(-20, 0, 0), new Vector3D(-20, 0, 0)}, // 前
			new[]{new Vector3D(-20, 0, -40), new Vector3D(-20 * (float)JMath.Cos(bririlin.unity.util.Util.PI / 4.0), 0, -40 * (float)JMath.Sin(bririlin.unity.util.Util.PI / 4.0) / 2)},
			new[]{new Vector3D(0, 0, -40), new Vector3D(0, 0, -20)}, // 右
			new[]{new Vector3D(20, 0, -40), new Vector3D(20 * (float)JMath.Cos(bririlin.unity.util.Util.PI / 4.0), 0, -40 * (float)JMath.Sin(bririlin.unity.util.Util.PI / 4.0) / 2)}};
		
		// ラダートレーニング用
		public const int LADDER_NUM = 16;
		
		/// <summary>
		/// Weights for the four LADDER_LINE_DATA patterns: row 0 applies at the lowest speed rating
		/// and row 1 at the highest. A slow player therefore draws pattern 0 with 65 of 100 weight,
		/// and a fast one spreads the weight more evenly.
		/// </summary>
		public static readonly int[][] LADDER_LINE_RATE ={new[]{65, 15, 15, 5}, new[]{10, 30, 30, 30}};
		
		/// <summary>
		/// Lane code per cone, cycled by cone index: 0 shifts the target by +30 z, 2 by -30 z, and
		/// 1 leaves it on the cone. For example, pattern 3 over cones 0 to 5 gives 1, 2, 1, 0, 1,
		/// 2.
		/// </summary>
		public static readonly int[][] LADDER_LINE_DATA = {new[]{1}, new[]{1, 0}, new[]{1, 2}, new[]{1, 2, 1, 0}};
		
		/// <summary>
		/// Direction weights chosen the same way as LADDER_LINE_RATE; SetLaddData feeds them to
		/// GetAryRateIndex2.
		/// </summary>
		public static readonly int[][] LADDER_DIRECT_RATE = {new[]{65, 15, 15, 5}, new[]{10, 30, 30, 30}};
		
		/// <summary>
		/// Direction values cycled per cone in the ladder handler and written straight into
		/// direct_.
		/// </summary>
		public static readonly int[][] LADDER_DIRECT_DATA = {new[]{1}, new[]{0}, new[]{2}, new[]{1, 2, 1, 0}};
		
		// ハードル練習用
		public const int HURDLE_NUM = 4;
		
		/// <summary>
		/// GOAL_W also serves as the z distance from the first cone to the return path after
		/// dribble, ladder and hurdle runs.
		/// </summary>
		public const float GOAL_W = 80;
		public const float GOAL_H = 24;
		
		// 壁
		public const float FKWALL_W = 40.0f;
		public const float FKWALL_H = 10.0f;
		public const float FKWALL_HEIGHT = 15.0f;
		
		/// <summary>
		/// Slots are addressed by the TID_ constants. Init replaces both arrays, so references
		/// taken earlier stop tracking them.
		/// </summary>
		public int[] trainingId_ = new int[5];
		public int[] oldTrainingId_ = new int[5];
		
		/// <summary>
		/// TRAININT_PRIORITY_SUB serves as the 0–100 scale for the percentage rolls and rating
		/// conversions in this class.
		/// </summary>
		public const int TRAININT_PRIORITY_STAMEM = 40;
		public const int TRAININT_PRIORITY_SUB = 100;
		
		/// <summary>
		/// Written only by Init and the stream methods in this class.
		/// </summary>
		public int trainingPriority_ = 0;
		
		/// <summary>
		/// Index into tGroupArea_.tBallList_ of the ball whose result Proc_traGetTPoint scores for
		/// a player who is not the kicker.
		/// </summary>
		public int shootBallIndex_ = 0;
		
		// コーナー・ハードル練習用
		public int dcorn = 0;
		
		// ハードル練習用
		public int dpoint = 0;
		
		// コーンの間の移動用
		public int ladderLine_ = 0;
		/// <summary>
		/// ladderLine_ indexes LADDER_LINE_DATA and ladderDirect_ indexes LADDER_DIRECT_DATA. Both
		/// are read with the cone index modulo the pattern length.
		/// </summary>
		public int ladderDirect_ = 0;
		
		// はけているときの座標
		public Vector3D tirePos_ = new Vector3D();
		/// <summary>
		/// When set, Update_trainings drags tirePos_ after the player on a tether, and
		/// Draw_training adds the tire object.
		/// </summary>
		public bool isTireRunning_ = false;
		
		/// <summary>
		/// Null until the owning group assigns it. Nearly every training handler dereferences it
		/// without a check, so training commands must not run before it is set.
		/// </summary>
		public TGroupArea tGroupArea_ = null;
		/// <summary>
		/// Init runs after the base constructor, so the training defaults replace whatever the base
		/// set for the same fields.
		/// </summary>
		public TPlayer(int obj_type) : base(obj_type) {
			Init();
		}
		
		/// <summary>
		/// A single scratch vector shared by every TPlayer. It holds no state between calls to
		/// Update_trainings.
		/// </summary>
		private static Vector3D vec_tp = new Vector3D();
		/// <summary>
		/// Resets role, animation, flags and counters, and allocates fresh arrays and vectors, so
		/// any earlier reference to pos_, script_ or the id arrays no longer aliases the player's
		/// state.
		/// </summary>
		public void Init() {
			role_ = POSITION_GK;
			frame_ = 0;
			direct_ = DIRECT_FRONT;
			
			seb_ = SEB_H_WAIT;
			
			// 【特練用】
			faceImg_ = P_FACE_IMG01;
			bodyImg_ = P_BODY_IMG01;
			script_ = new Vector();
			pos_ = new Vector3D();
			shadowPos_ = new Vector3D();
			goalPos_ = new Vector3D();
			formationGo_ = new Vector3D();
			v_ = new Vector3D();
			
			formation_ = new int[2];
			formation_param_ = JTool.MakeArray<int[][]>(new int[]{5, 2});
			formation_address_ = JTool.MakeArray<int[][]>(new int[]{5, 2});
			
			address_ = new int[2];
			mostEvaAddres_ = new int[2];
			
			screen_pos_ = new int[2];
			
			notMoveCnt_ = 0;
			
			flag_ = 0;
			flag2_ = 0;
			
			state_ = PSTATE_WAIT;
			stateCnt_ = 0;
			
			actId_ = 0;
			
			coliState_ = 0;
			coliBallState_ = 0;
			
			directBox_ = new int[4];
			
			trainingId_ = new int[5];
			oldTrainingId_ = new int[5];
			
			trainingPriority_ = 0;
			
			shootBallIndex_ = 0;
			
			// コーナー・ハードル練習用
			dcorn = 0;
			
			// ハードル練習用
			dpoint = 0;
			
			ladderLine_ = 0;
			ladderDirect_ = 0;
			
			tirePos_ = new Vector3D();
			isTireRunning_ = false;
			
			tGroupArea_ = null;
		}
		
		public void Setting(int pId, int pData_uid) {
			// Singletons are cached before Init, which does not touch them.
			apdat_ = main.AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			udat_ = UserData.GetInstance();
			
			// Init must come before the id assignments below, because it would otherwise wipe
			// them.
			Init();
			
			pData_uid_ = pData_uid;
			
			p_id_ = pId;
			flag_ = BitUtil.On(flag_, FLG_ENA_RECEIVE);
			
			trainingId_[TID_ID] = pId;
			
			// Hit points start at the maximum computed for this player.
			physical_hp_ = data.PlayerData.GetPhysicalHpMax(this);
			
			data.PlayerData pd = UserData.GetPlayerDataFromUid(pData_uid);
			// If no player data matches the uid, role_ stays POSITION_GK from Init.
			if(pd != null) {
				role_ = pd.GetSuitablePosition();
			}
		}
		
		public void SetTrainingId(int rootId, int areaId, int groupAreaId, int groupId) {
			// Only the four location slots are archived and replaced; TID_ID keeps the value set
			// in Setting.
			oldTrainingId_[TID_ROOT] = trainingId_[TID_ROOT];
			oldTrainingId_[TID_AREA] = trainingId_[TID_AREA];
			oldTrainingId_[TID_GROUPAREA] = trainingId_[TID_GROUPAREA];
			oldTrainingId_[TID_GROUP] = trainingId_[TID_GROUP];
			
			trainingId_[TID_ROOT] = rootId;
			trainingId_[TID_AREA] = areaId;
			trainingId_[TID_GROUPAREA] = groupAreaId;
			trainingId_[TID_GROUP] = groupId;
		}
		
		// final シリアライズ用
		public void Serialize(java.io.OutputStream os) {
			// Writes the base fields, then the script, then the training fields. Deserialize reads
			// them back in exactly this order and width, so any change must be made to both.
			// Values cast to short keep only their low 16 bits. Each script entry is written as
			// its length followed by its ints.
			StreamUtil.WriteShort(os, (short)obj_type_);
			StreamUtil.WriteShort(os, (short)pData_uid_);
			StreamUtil.WriteShort(os, (short)p_id_);
			StreamUtil.WriteShort(os, (short)team_id_);
			StreamUtil.WriteShort(os, (short)tData_id_);
			StreamUtil.WriteShort(os, (short)role_);
			StreamUtil.WriteInt(os, frame_);
			StreamUtil.WriteShort(os, (short)direct_);
			StreamUtil.WriteShort(os, (short)seb_);
			StreamUtil.WriteInt(os, sebCnt_);
			StreamUtil.WriteShort(os, (short)faceImg_);
			StreamUtil.WriteShort(os, (short)bodyImg_);
			StreamUtil.WriteShort(os, (short)script_.Size());
			for(int i = 0; i < script_.Size(); i++) {
				int[] tmps = (int[])script_.ElementAt(i);
				StreamUtil.WriteShort(os, (short)tmps.Length);
				for(int j = 0; j < tmps.Length; j++) {
					StreamUtil.WriteInt(os, tmps[j]);
				}
			}
			StreamUtil.WriteVector3D(os, pos_);
			StreamUtil.WriteVector3D(os, shadowPos_);
			StreamUtil.WriteVector3D(os, goalPos_);
			StreamUtil.WriteVector3D(os, v_);
			StreamUtil.WriteShort(os, (short)address_[0]);
			StreamUtil.WriteShort(os, (short)address_[1]);
			StreamUtil.WriteInt(os, screen_pos_[0]);
			StreamUtil.WriteInt(os, screen_pos_[1]);
			StreamUtil.WriteInt(os, flag_);
			StreamUtil.WriteInt(os, flag2_);
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteInt(os, stateCnt_);
			StreamUtil.WriteVector3D(os, seb_startPos);
			StreamUtil.WriteVector3D(os, seb_v);
			StreamUtil.WriteFloat(os, seb_ay);
			
			// 独自プロパティ
			for(int i = 0; i < trainingId_.Length; i++) {
				StreamUtil.WriteInt(os, trainingId_[i]);
			}
			
			for(int i = 0; i < oldTrainingId_.Length; i++) {
				StreamUtil.WriteInt(os, oldTrainingId_[i]);
			}
			
			StreamUtil.WriteInt(os, trainingPriority_);
			StreamUtil.WriteShort(os, (short)shootBallIndex_);
			
			StreamUtil.WriteShort(os, (short)dcorn);
			StreamUtil.WriteShort(os, (short)dpoint);
			
			StreamUtil.WriteShort(os, (short)ladderLine_);
			StreamUtil.WriteShort(os, (short)ladderDirect_);
			
			StreamUtil.WriteVector3D(os, tirePos_);
			StreamUtil.WriteBoolean(os, isTireRunning_);
		}
		
		// final デシリアライズ用
		public void Deserialize(java.io.InputStream var_is) {
			// Rebuilds state field by field in Serialize's order, replacing script_, the arrays
			// and the training arrays with fresh objects. It then hands the player to its
			// PlayerData through SetGameData; when no data is found, it logs and returns with the
			// fields already loaded.
			playerData_ = null;
			
			obj_type_ = StreamUtil.ReadShort(var_is);
			pData_uid_ = StreamUtil.ReadShort(var_is);
			p_id_ = StreamUtil.ReadShort(var_is);
			team_id_ = StreamUtil.ReadShort(var_is);
			tData_id_ = StreamUtil.ReadShort(var_is);
			role_ = StreamUtil.ReadShort(var_is);
			frame_ = StreamUtil.ReadInt(var_is);
			direct_ = StreamUtil.ReadShort(var_is);
			seb_ = StreamUtil.ReadShort(var_is);
			sebCnt_ = StreamUtil.ReadInt(var_is);
			faceImg_ = StreamUtil.ReadShort(var_is);
			bodyImg_ = StreamUtil.ReadShort(var_is);
			script_ = new Vector();
			// The entry count is read once in the loop initializer. Each entry then reads its own
			// length before its ints.
			for(int i = StreamUtil.ReadShort(var_is), j = 0; j < i; j++) {
				int nums = StreamUtil.ReadShort(var_is);
				int[] tmps = new int[nums];
				for(int k = 0; k < nums; k++) {
					tmps[k] = StreamUtil.ReadInt(var_is);
				}
				script_.AddElement(tmps);
			}
			pos_ = StreamUtil.ReadVector3D(var_is);
			shadowPos_ = StreamUtil.ReadVector3D(var_is);
			goalPos_ = StreamUtil.ReadVector3D(var_is);
			v_ = StreamUtil.ReadVector3D(var_is);
			address_ = new int[2];
			screen_pos_ = new int[2];
			address_[0] = StreamUtil.ReadShort(var_is);
			address_[1] = StreamUtil.ReadShort(var_is);
			screen_pos_[0] = StreamUtil.ReadInt(var_is);
			screen_pos_[1] = StreamUtil.ReadInt(var_is);
			flag_ = StreamUtil.ReadInt(var_is);
			flag2_ = StreamUtil.ReadInt(var_is);
			state_ = StreamUtil.ReadShort(var_is);
			stateCnt_ = StreamUtil.ReadInt(var_is);
			seb_startPos = StreamUtil.ReadVector3D(var_is);
			seb_v = StreamUtil.ReadVector3D(var_is);
			seb_ay = StreamUtil.ReadFloat(var_is);
			
			// 独自プロパティ
			trainingId_ = new int[5];
			for(int i = 0; i < trainingId_.Length; i++) {
				trainingId_[i] = StreamUtil.ReadInt(var_is);
			}
			
			oldTrainingId_ = new int[5];
			for(int i = 0; i < oldTrainingId_.Length; i++) {
				oldTrainingId_[i] = StreamUtil.ReadInt(var_is);
			}
			
			trainingPriority_ = StreamUtil.ReadInt(var_is);
			shootBallIndex_ = StreamUtil.ReadShort(var_is);
			
			dcorn = StreamUtil.ReadShort(var_is);
			dpoint = StreamUtil.ReadShort(var_is);
			
			ladderLine_ = StreamUtil.ReadShort(var_is);
			ladderDirect_ = StreamUtil.ReadShort(var_is);
			
			tirePos_ = StreamUtil.ReadVector3D(var_is);
			isTireRunning_ = StreamUtil.ReadBoolean(var_is);
			
			// playerData_ was cleared at the top, before pData_uid_ was read, so this lookup
			// happens after the new uid is loaded.
			data.PlayerData pd = GetPlayerData();
			if(pd == null) {
				Log.Info("■TPlayer.java deserialize() playerData == null", null);
				return;
			}
			pd.SetGameData(this);
		}
		
		public void AddCommandTrainigMoveGoalPos() {
			// Each AddCommand wrapper queues a single array whose extra elements become tmp[1] and
			// tmp[2] in Script.
			AddCommand(new[]{SCR_TRA_MOVEGOALPOS});
		}
		
		public void AddCommandTrainigMoveGoalPosSet(int x, int z) {
			AddCommand(new[]{SCR_TRA_MOVEGOALPOS_SET, x, z});
		}
		
		public void AddCommandTrainingBallKick() {
			AddCommand(new[]{SCR_TRA_BALLPASS});
		}
		
		public void AddCommandTrainingBallWait() {
			AddCommand(new[]{SCR_TRA_BALLWAIT});
		}
		
		public void AddCommandTrainingBallChase() {
			AddCommand(new[]{SCR_TRA_BALLCHASE});
		}
		
		public void AddCommandTenantIn() {
			AddCommand(new[]{SCR_TRA_TENANT_IN});
		}
		
		public void AddCommandSvisorAct() {
			AddCommand(new[]{SCR_TRA_SVISOR_ACT});
		}
		
		public void AddCommandLifting(int lift_id) {
			AddCommand(new[]{SCR_TRA_LIFTING, lift_id});
		}
		
		public void AddCommandLiftingBallChase() {
			AddCommand(new[]{SCR_TRA_LIFTING_BALLCHASE});
		}
		
		public void AddCommandDribble() {
			AddCommand(new[]{SCR_TRA_DRIBBLE});
		}
		
		public void AddCommandDribbleOlder() {
			AddCommand(new[]{SCR_TRA_DRIBBLE_OLDER});
		}
		
		public void AddCommandDribbleOlderRegist() {
			AddCommand(new[]{SCR_TRA_DRIBBLE_OLDERREGIST});
		}
		
		public void AddCommandHurdle() {
			AddCommand(new[]{SCR_TRA_HURDLE});
		}
		
		public void AddCommandHurdleOlder() {
			AddCommand(new[]{SCR_TRA_HURDLE_OLDER});
		}
		
		public void AddCommandLadder() {
			AddCommand(new[]{SCR_TRA_LADDER});
		}
		
		public void AddCommandLadderOlder() {
			AddCommand(new[]{SCR_TRA_LADDER_OLDER});
		}
		
		public void AddCommandShoot() {
			AddCommand(new[]{SCR_TRA_SHOOT});
		}
		
		public void AddCommandShootFk() {
			AddCommand(new[]{SCR_TRA_SHOOT_FK});
		}
		
		public void AddCommandShootOlder() {
			AddCommand(new[]{SCR_TRA_SHOOT_OLDER});
		}
		
		public void AddCommandShootOlderFk() {
			AddCommand(new[]{SCR_TRA_SHOOT_OLDER_FK});
		}
		
		public void AddCommandShootOlderRegist() {
			AddCommand(new[]{SCR_TRA_SHOOT_OLDERREGIST});
		}
		
		public void AddCommandShootGK() {
			AddCommand(new[]{SCR_TRA_SHOOT_GK});
		}
		
		public void AddCommandTraSaving() {
			AddCommand(new[]{SCR_TRA_SHOOT_SAVING});
		}
		
		public void AddCommandRunningRegist() {
			AddCommand(new[]{SCR_TRA_RUNNING_REGIST});
		}
		
		public void AddCommandRunning(int next_point)	{
			AddCommand(new[]{SCR_TRA_RUNNING, next_point});
		}
		
		public void AddCommandRunningSlipDown()	{
			AddCommand(new[]{SCR_TRA_RUNNING_SLIPDOWN});
		}
		
		public void AddCommandRunningDown(int TIME) {
			// TIME is compared against sebCnt_, so it counts animation frames since the last seb
			// change.
			AddCommand(new[]{SCR_TRA_RUNNING_DOWN, TIME});
		}
		
		public void AddCommandStretch() {
			AddCommand(new[]{SCR_TRA_STRETCH, 0});
		}
		
		public void AddCommandGetTPoint() {
			AddCommandGetTPoint(0, 0);
		}
		
		public void AddCommandGetTPoint(int value1, int value2) {
			// value1 reaches Proc_traGetTPoint, where pass mode uses it as the streak count.
			AddCommand(new[]{SCR_TRA_GET_TPOINT, value1, value2});
		}
		
		public void AddCommandGetTPoint_first() {
			AddCommandGetTPoint_first(0, 0);
		}
		
		public void AddCommandGetTPoint_first(int value1, int value2) {
			// The _first variants queue through AddCommandFirst instead of AddCommand.
			AddCommandFirst(new[]{SCR_TRA_GET_TPOINT, value1, value2});
		}
		
		public void AddCommandDecreTired() {
			AddCommand(new[]{SCR_TRA_DECRE_TIRED});
		}
		
		public void AddCommandDecreTired_first() {
			AddCommandFirst(new[]{SCR_TRA_DECRE_TIRED});
		}
		
		// スクリプトに格納された処理を実行。終わりまで行っていればfalse
		public override bool Script() {
			// Handles the head command. Instant handlers remove it and continue, so several run in
			// one frame; ongoing handlers fall through to the break at the loop's end and run
			// again next frame. Returns false on every path except one, which returns true when
			// the dribble queue finds no ball.
			while(script_.Size() > 0) {
				// insertScriptIndex_ is 1 only while a command is being handled; the finally block
				// restores -1 on every exit, including continue and return.
				insertScriptIndex_ = 1;
				try {
					int[] tmp = (int[])GetFirstScript();
					int chk = tmp[0];
					
					// tmp[1] is the remaining frame count and tmp[2] == 1 also hides the player.
					// With a wait of 3, the counter reads 2, then 1, then 0, and the entry is
					// removed on the third call, so the following command runs in that same frame.
					if(chk == SCR_WAIT) {
						if(tmp[2] == 1) {
							flag_ = BitUtil.On(flag_, FLG_HIDE);
						}
						tmp[1]--;
						if(tmp[1] <= 0) {
							script_.RemoveElementAt(0);
							continue;
						} else {
							break;
						}
					} else if(chk == SCR_CHANGE_STATE) {
						ChangeState(tmp[1]);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_CHANGE_SEB) {
						// Changing the animation restarts both counters and re-enables receiving.
						seb_ = tmp[1];
						sebCnt_ = 0;
						frame_ = 0;
						flag_ = BitUtil.On(flag_, FLG_ENA_RECEIVE);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_CHANGE_DIRECT) {
						direct_ = tmp[1];
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_FLAG) {
						flag_ = tmp[1];
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_FLAG_ON) {
						flag_ = BitUtil.On(flag_, tmp[1]);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_FLAG_OFF) {
						flag_ = BitUtil.Off(flag_, tmp[1]);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_SAVING) {
						// Dive path. Before seb_time1, x and z follow the start point plus
						// velocity times frames; afterwards they drift at a third of that
						// velocity. Height follows the summed-gravity formula and is clamped at 0
						// in the second phase. The command ends at seb_time2.
						if(sebCnt_ < seb_time1) {
							pos_.x_ = seb_startPos.x_ + seb_v.x_ * sebCnt_;
							pos_.z_ = seb_startPos.z_ + seb_v.z_ * sebCnt_;
							pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
						} else {
							pos_.x_ += seb_v.x_ / 3;
							pos_.z_ += seb_v.z_ / 3;
							pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
							if(pos_.y_ < 0) {
								pos_.y_ = 0;
							}
						}
						if(sebCnt_ >= seb_time2) {
							flag_ = BitUtil.Off(flag_, FLG_SAVING);
							script_.RemoveElementAt(0);
							continue;
						}
					} else if(chk == SCR_SLIDING) {
						// Moves at full velocity only until the first key frame of the slide
						// animation, and ends at its last key frame.
						if(sebCnt_ < SEB_H_SLIDING_ANIME[0]) {
							pos_.x_ += seb_v.x_;
							pos_.z_ += seb_v.z_;
						}
						if(sebCnt_ >= SEB_H_SLIDING_ANIME[SEB_H_SLIDING_ANIME.Length - 1]) {
							flag_ = BitUtil.Off(flag_, FLG_SLIDING | FLG_TACKLING);
							script_.RemoveElementAt(0);
							continue;
						}
					} else if(chk == SCR_HEAD) {
						// Height is set from the same summed-gravity formula each frame and
						// floored at 0 only when the head animation ends.
						pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
						if(sebCnt_ >= SEB_H_HEAD_ANIME[SEB_H_HEAD_ANIME.Length - 1]) {
							flag_ = BitUtil.Off(flag_, FLG_HEAD);
							if(pos_.y_ < 0) {
								pos_.y_ = 0;
							}
							script_.RemoveElementAt(0);
							continue;
						}
					} else if(chk == SCR_VOLLEY) {
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_THROWIN) {
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_GOAL_GLAD) {
						// Repeating hop. tmp1 cycles with period SEB_H_GOALGLAD_ANIME[1], and each
						// cycle rises and falls over half of SEB_H_GOALGLAD_ANIME[0]. This branch
						// never removes its entry, so it repeats until the script is cleared.
						int tmp1 = sebCnt_ % SEB_H_GOALGLAD_ANIME[1];
						float v = GameUtil.SetVStop(8, SEB_H_GOALGLAD_ANIME[0] / 2);
						float a = GameUtil.SetAStop(8, SEB_H_GOALGLAD_ANIME[0] / 2);
						pos_.y_ = v * tmp1 + a * tmp1 * (tmp1 + 1) / 2;
						if(pos_.y_ < 0) {
							pos_.y_ = 0;
						}
					} else if(chk == SCR_GOAL_SAD) {
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_MOVEGOALPOS) {
						// Ends when the player's goal-collision rectangle overlaps the rectangle
						// at goalPos_; otherwise it steps toward goalPos_ each frame. Speed is 50,
						// or 60 with the attack flag when the group area is not in STATE_DEF.
						int[] tmp1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] tmp2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						if(GameUtil.ChRectHitRect(pos_.x_ + tmp1[0], pos_.z_ + tmp1[1], tmp1[2], tmp1[3], goalPos_.x_ + tmp2[0], goalPos_.z_ + tmp2[1], tmp2[2], tmp2[3], true)) {
							script_.RemoveElementAt(0);
							continue;
						}
						
						int spd = 50;
						
						bool isAtk = false;
						if(tGroupArea_ != null && tGroupArea_.state_ != TGroupArea.STATE_DEF) {
							spd = 60;
							isAtk = true;
						}
						
						Move(goalPos_, -1, spd, isAtk);
					} else if(chk == SCR_TRA_MOVEGOALPOS_SET) {
						// Same as MOVEGOALPOS, but it first copies tmp[1] and tmp[2] into goalPos_
						// x and z, so queued moves carry their own targets.
						goalPos_.x_ = tmp[1];
						goalPos_.z_ = tmp[2];
						int[] tmp1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] tmp2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						
						if(GameUtil.ChRectHitRect(pos_.x_ + tmp1[0], pos_.z_ + tmp1[1], tmp1[2], tmp1[3], goalPos_.x_ + tmp2[0], goalPos_.z_ + tmp2[1], tmp2[2], tmp2[3], true)) {
							script_.RemoveElementAt(0);
							continue;
						}
						
						int spd = 50;
						
						bool isAtk = false;
						if(tGroupArea_ != null && tGroupArea_.state_ != TGroupArea.STATE_DEF) {
							spd = 60;
							isAtk = true;
						}
						
						Move(goalPos_, -1, spd, isAtk);
					} else if(chk == SCR_TRA_BALLPASS) {
						// Passes and releases the ball at once, then queues the kick animation for
						// its full length, a return to idle, and a wait for the ball to come back.
						TBall tball = tGroupArea_.GetBall(this);
						tball.SetPassDataTraining(this, 0, false);
						tball.ReleaseBall(this);
						
						AddCommandChangeSeb(PSEB_KICK);
						AddCommandWait(SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1]);
						AddCommandChangeSeb(SEB_H_WAIT);
						
						AddCommandTrainingBallWait();
						
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_BALLWAIT) {
						// Stays at the head until the ball is flagged as waiting to be received
						// and lies within the player's foot rectangle.
						TBall tball = tGroupArea_.GetBall(this);
						
						if(BitUtil.Check(tball.flag_, TBall.FLG_WAIT_RECEIVE)) {
							int[] ticol1 = udat_.GetCollisionData(0, 0);
							int[] ticol2 = udat_.GetCollisionData(1, 2);
							if(GameUtil.ChRectHitRect(pos_.x_ + ticol1[0], pos_.z_ + ticol1[1], ticol1[2], ticol1[3], tball.pos_.x_ + ticol2[0], tball.pos_.z_ + ticol2[1], ticol2[2], ticol2[3], true)) // ◆足元にボールがいる場合。練習用の範囲判定をしています。
							{
								tball.ReceiveBall(this);
								
								// By the argument order, speed 0 maps to 150 and speed 1000 to 50,
								// plus a random offset. The result is compared with a roll out of
								// 1000, so slower players miss more often.
								int tRate = GameUtil.RateConvert(
									GetPlayerData().paramPhysical_[data.PlayerData.PP_SPEED],
									0, 1000, 150, 50, true
								);
								
								// トレーニングの能力補正係数
								tRate += GameUtil.Random(40) - 20;
								bool isMiss = GameUtil.Random(1000) < tRate;
								
								// ボール側に連続コントロールを記録。レートは一致した回数（成功）
								tball.bTra_[0]++;
								// bTra_[0] counts touches, bTra_[1] the current run of clean
								// touches, and bTra_[2] the best run so far.
								if(!isMiss) {
									tball.bTra_[1]++;
									if(tball.bTra_[1] > tball.bTra_[2]) {
										tball.bTra_[2] = tball.bTra_[1];
									}
								} else {
									tball.bTra_[1] = 0;
									// A miss only scores once at least 15 touches have been
									// recorded. The best run is then credited to this player and
									// pushed to the front of the partner's queue, after which the
									// counters restart.
									if(tball.bTra_[0] >= 15) {
										// ガウスを考慮して、十分な練習ボール球数になればポイント加算する
										tball.bTra_[0] = 0;
										AddCommandGetTPoint(tball.bTra_[2], 0);
										
										// 他の選手も成功回数
										TPlayer tp = (TPlayer)tGroupArea_.tPlayerList_.ElementAt(1 - trainingId_[TID_GROUP]);
										// The partner's index is 1 minus this player's group slot,
										// which assumes a pair with group slots 0 and 1.
										tp.AddCommandGetTPoint_first(tball.bTra_[2], 0);
										
										tball.bTra_[1] = 0;
										tball.bTra_[2] = 0;
									}
								}
								
								// On a miss, the ball is released with a doubled receive delay and
								// launched at speed 7 in a random direction, rising at a small
								// random angle under LIFT_AY. The player waits 14 frames, chases
								// the ball, walks back to the pair's spot and passes again.
								if(isMiss) { // ネガティブバージョンのボール球を設定
									tball.ReleaseBall(this);
									tball.receive_wait *= 2;
									int dir = GameUtil.Random(360);
									int vpow = GameUtil.Random(20) + 10;
									float vy = 7 * GameUtil.Sin(vpow);
									float vx = 7 * GameUtil.Cos(vpow) * GameUtil.Cos(dir);
									float vz = 7 * GameUtil.Cos(vpow) * GameUtil.Sin(dir);
									tball.v_.Set(vx, vy, vz);
									tball.a_.Set(0, LIFT_AY, 0);
									
									AddCommandWait(14);
									AddCommandTrainingBallChase();
									
									// ミス時のリアクションボール処理
									int movp = (int)GameUtil.RateConvert(10 + trainingId_[TID_GROUP] * 80, 0, 99, tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2, tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2, true);
									// Slot 0 returns to 10 and slot 1 to 90 on a 0–99 scale across
									// the court width around centerPos_.
									int movz = (int)tGroupArea_.centerPos_.z_;
									AddCommandTrainigMoveGoalPosSet(movp, movz);
									AddCommandChangeDirect(TPlayer.DIRECT_SIDE + 2 * trainingId_[TID_GROUP]);
									AddCommandWait(GameUtil.Random(10) + 4);
									AddCommandTrainingBallKick();
								} else { //ポジティブバージョンのボール球を設定
									AddCommandWait(GameUtil.Random(10) + 4);
									AddCommandTrainingBallKick();
								}
								script_.RemoveElementAt(0);
								continue;
							}
						}
					} else if(chk == SCR_TRA_BALLCHASE) {
						// Walks toward the loose ball and ends only once the ball is both at the
						// player's feet and flagged as waiting to be received.
						TBall tball = tGroupArea_.GetBall(this);
						
						int[] ticol1 = udat_.GetCollisionData(0, 0);
						int[] ticol2 = udat_.GetCollisionData(1, 2);
						if(GameUtil.ChRectHitRect(pos_.x_ + ticol1[0], pos_.z_ + ticol1[1], ticol1[2], ticol1[3], tball.pos_.x_ + ticol2[0], tball.pos_.z_ + ticol2[1], ticol2[2], ticol2[3], true)) // ◆足元にボールがいる場合。練習用の範囲判定をしています。
						{
							if(BitUtil.Check(tball.flag_, TBall.FLG_WAIT_RECEIVE)) {
								tball.ReceiveBall(this);
								script_.RemoveElementAt(0);
								continue;
							}
						} else {
							Move(tball.pos_, -1);
						}
					} else if(chk == SCR_TRA_LIFTING) {
						// tmp[1] is the previous lift id. A roll picks the next lift, or LIFT_FAIL
						// on a miss, and the touch is logged in bTra_ as in the pass drill.
						TBall tball = tGroupArea_.GetBall(this);
						
						int traRndInt = GameUtil.Random(3);
						
						int tTraRate = GameUtil.RateConvert(
							GetPlayerData().paramPhysical_[data.PlayerData.PP_SPEED],
							0, 1000, 150, 50, true
						);
						
						// トレーニングの能力補正係数
						tTraRate += GameUtil.Random(40) - 20;
						bool is_traMiss = GameUtil.Random(1000) < tTraRate;
						if(is_traMiss) {
							traRndInt = LIFT_FAIL;
						}
						
						// ボール側に連続コントロールを記録。レートは一致した回数（成功）
						tball.bTra_[0]++;
						if(!is_traMiss) {
							tball.bTra_[1]++;
							if(tball.bTra_[1] > tball.bTra_[2]) {
								tball.bTra_[2] = tball.bTra_[1];
							}
						} else {
							tball.bTra_[1] = 0;
							if(tball.bTra_[0] >= 15) {
								// ガウスを考慮して、十分な練習ボール球数になればポイント加算する
								AddCommandGetTPoint();
								tball.bTra_[0] = 0;
							}
						}
						
						int tTraFrame = 10;
						if(!is_traMiss) {
							// Solves vy*T + LIFT_AY*T*(T+1)/2 = rise for vy, so the ball reaches
							// its target height after exactly T frames. For example, going from
							// left kick to header gives T = 16; with the ball at height 7 the rise
							// is 15, so vy = 15/16 + 0.45*17/2 ≈ 4.76.
							tTraFrame = LIFTING_TIME[tmp[1]][traRndInt];
							
							float vy = (LIFTING_POS[traRndInt].y_ - tball.pos_.y_) / tTraFrame - LIFT_AY * (tTraFrame + 1) / 2;
							float vx = (pos_.x_ + LIFTING_POS[traRndInt].x_ - tball.pos_.x_) / tTraFrame;
							tball.v_.Set(vx, vy, 0);
							tball.a_.Set(0, LIFT_AY, 0);
						} else {
							int dir = GameUtil.Random(360);
							int vpow = GameUtil.Random(60) - 45;
							float vy = 7 * GameUtil.Sin(vpow);
							float vx = 7 * GameUtil.Cos(vpow) * GameUtil.Cos(dir);
							float vz = 7 * GameUtil.Cos(vpow) * GameUtil.Sin(dir);
							
							tball.v_.Set(vx, vy, vz);
							tball.a_.Set(0, LIFT_AY, 0);
						}
						
						// Both kick branches wait T - (K-1), turn, wait 5, then play the K-1 frame
						// kick, where K is the last kick key frame. The header branch waits T - 9
						// and then 14 frames with receiving off. Either way the next lift is
						// queued T + 5 frames after this one.
						if(traRndInt == LIFT_LEFTKICK) {
							AddCommandWait(tTraFrame - (SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1] - 1));
							AddCommandChangeDirect(DIRECT_BACK);
							AddCommandWait(5);
							AddCommandChangeSeb(PSEB_KICK);
							AddCommandWait(SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1] - 1);
							AddCommandChangeSeb(SEB_H_WAIT);
							AddCommandLifting(traRndInt);
						} else if(traRndInt == LIFT_RIGHTKICK) {
							AddCommandWait(tTraFrame - (SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1] - 1));
							AddCommandChangeDirect(DIRECT_SIDE);
							AddCommandWait(5);
							AddCommandChangeSeb(PSEB_KICK);
							AddCommandWait(SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1] - 1);
							AddCommandChangeSeb(SEB_H_WAIT);
							AddCommandLifting(traRndInt);
						} else if(traRndInt == LIFT_HEAD) {
							AddCommandWait(tTraFrame - 14 + 5);
							AddCommandFlagOff(FLG_ENA_RECEIVE);
							AddCommandWait(14);
							AddCommandFlagOn(FLG_ENA_RECEIVE);
							AddCommandLifting(traRndInt);
						} else {
							// FAIL
							flag_ = BitUtil.Off(flag_, FLG_TRA_LIFTING);
							// On failure, the lifting flag is dropped and the ball is released
							// with a doubled receive delay. The player chases it, returns to 30 or
							// 70 percent of the court width by group slot, and restarts from lift
							// id 0.
							tball.ReleaseBall(this);
							tball.receive_wait *= 2;
							
							AddCommandWait(14);
							AddCommandLiftingBallChase();
							
							// ミス時のリアクションボール処理
							int movp = (int)GameUtil.RateConvert(30 + trainingId_[TID_GROUP] * 40, 0, 99, tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2, tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2, true);
							int movz = (int)tGroupArea_.centerPos_.z_;
							AddCommandTrainigMoveGoalPosSet(movp, movz);
							
							AddCommandFlagOn(FLG_TRA_LIFTING);
							AddCommandChangeDirect(TPlayer.DIRECT_BACK);
							AddCommandLifting(0);
						}
						
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_LIFTING_BALLCHASE) {
						TBall tball = tGroupArea_.GetBall(this);
						
						int[] ticol1 = udat_.GetCollisionData(0, 0);
						int[] ticol2 = udat_.GetCollisionData(1, 2);
						if(GameUtil.ChRectHitRect(pos_.x_ + ticol1[0], pos_.z_ + ticol1[1], ticol1[2], ticol1[3], tball.pos_.x_ + ticol2[0], tball.pos_.z_ + ticol2[1], ticol2[2], ticol2[3], true)) // ◆足元にボールがいる場合。練習用の範囲判定をしています。
						{
							if(BitUtil.Check(tball.flag_, TBall.FLG_WAIT_RECEIVE)) {
								tball.ReceiveBall(this);
								script_.RemoveElementAt(0);
								continue;
							}
						} else {
							Move(tball.pos_, -1);
						}
					} else if(chk == SCR_TRA_DRIBBLE) {
						data.PlayerData pd = GetPlayerData();
						
						int paramAve = pd.paramPhysical_[data.PlayerData.PP_SPEED];
						
						// The target is cone dcorn plus the dpoint offset pair interpolated by
						// speed. For example, at speed 500 and dpoint 2 the z offset lies between
						// -40 and -20.
						float goalPosX = GameUtil.RateConvert(paramAve, 0, 1000, CORN_AROUND_POS[dpoint][0].x_, CORN_AROUND_POS[dpoint][1].x_, true);
						float goalPosZ = GameUtil.RateConvert(paramAve, 0, 1000, CORN_AROUND_POS[dpoint][0].z_, CORN_AROUND_POS[dpoint][1].z_, true);
						
						goalPos_.Set(tGroupArea_.traPos_[dcorn]);
						
						goalPos_.x_ += goalPosX;
						// Odd cones mirror the z offset so the path weaves around alternate sides.
						if(dcorn % 2 == 0) {
							goalPos_.z_ += goalPosZ;
						} else {
							goalPos_.z_ += -goalPosZ;
						}
						
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							dpoint++;
							// Each arrival advances dpoint through the four offsets, then moves to
							// the next cone. After CORN_NUM cones the ball is hidden, points are
							// queued, the player joins the waiting queue, and it walks the two
							// return points before waiting its turn again.
							if(dpoint == CORN_AROUND_POS.Length) {
								dpoint = 0;
								dcorn++;
								if(dcorn == CORN_NUM) {
									TBall tball = tGroupArea_.GetBall(this);
									tball.ReleaseBall(this);
									tball.flag_ = BitUtil.On(tball.flag_, TBall.FLG_HIDE);
									
									AddCommandGetTPoint();
									AddCommandDribbleOlderRegist();
									AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.traPos_[tGroupArea_.traPos_.Length - 1].x_ + CORN_LEN_X), (int)(tGroupArea_.traPos_[0].z_ + GOAL_W));
									AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.traPos_[0].x_ - CORN_LEN_X), (int)(tGroupArea_.traPos_[0].z_ + GOAL_W));
									AddCommandDribbleOlder();
									
									script_.RemoveElementAt(0);
									continue;
								}
							}
						} else {
							Move(goalPos_, -1);
						}
						
						
					} else if(chk == SCR_TRA_LADDER) {
						data.PlayerData pd = GetPlayerData();
						
						// The speed rating on the 0–100 scale sets jump height from 4 at the
						// slowest to 8 at the fastest.
						int paramAveHour = GameUtil.RateConvert(pd.paramPhysical_[data.PlayerData.PP_SPEED], 0, 1000, 0, TRAININT_PRIORITY_SUB, true);
						int jumpMax = GameUtil.RateConvert(paramAveHour, 0, TRAININT_PRIORITY_SUB, 4, 8, true);
						
						goalPos_.Set(tGroupArea_.traPos_[dcorn]);
						
						// The lane shift for this cone comes from the chosen line pattern; see
						// LADDER_LINE_DATA.
						int[] laddC = LADDER_LINE_DATA[ladderLine_];
						int ladder_cl = laddC[dcorn % laddC.Length];
						if(ladder_cl == 0) {
							goalPos_.z_ += 30;
						} else if(ladder_cl == 2) {
							goalPos_.z_ += -30;
						}
						
						int spd = 50;
						float rispd = 2.0f;
						
						int ladddirect = DIRECT_SIDE;
						
						// The jump animation is pinned at frame 5 for the whole approach and reset
						// to 0 whenever the player is on the ground.
						seb_ = SEB_H_JUMP;
						sebCnt_ = 5;
						
						// 移動方向
						float beforePos = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
						// The hop runs from the previous cone's x, or from the court's left edge
						// for cone 0, to the current cone.
						if(dcorn > 0) {
							beforePos = tGroupArea_.traPos_[dcorn - 1].x_;
						}
						
						// jumpPos is the 0–100 progress between the two cones, and 50 - |50 -
						// jumpPos| rises from 0 to 50 and back, so the easing peaks midway. For
						// example, progress 25 gives an easing input of 25. Height is floored at 1
						// while airborne.
						int jumpPos = (int)GameUtil.RateConvert(pos_.x_, beforePos, tGroupArea_.traPos_[dcorn].x_, 0, 100, true);
						
						pos_.y_ = Graph.Easing(0, jumpMax, 50, 50 - JMath.Abs(50 - jumpPos), 50);
						if(pos_.y_ < 1) {
							pos_.y_ = 1;
						}
						
						int[] laddD = LADDER_DIRECT_DATA[ladderDirect_];
						int ladddirect2 = laddD[dcorn % laddD.Length];
						
						direct_ = ladddirect2;
						ladddirect = ladddirect2;
						
						bool bGoal = false;
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							bGoal = true;
						}
						
						if(bGoal) {
							sebCnt_ = 0;
							pos_.y_ = 0;
							dcorn++;
							
							// On each cone reached, these are queued with the First variants.
							AddCommandFlagOnFirst(TPlayer.FLG_ENA_RECEIVE);
							AddCommandWaitFirst(5, true);
							AddCommandFlagOffFirst(TPlayer.FLG_ENA_RECEIVE);
							
							// After LADDER_NUM cones, the next pattern is drawn, the queue is
							// cleared and rebuilt with points, the waiting-queue entry, the return
							// walk and the wait for the next turn.
							if(dcorn >= LADDER_NUM) {
								SetLaddData();
								
								dcorn = 0;
								ClearScript();
								
								AddCommandFlagOn(TPlayer.FLG_ENA_RECEIVE);
								
								AddCommandGetTPoint();
								AddCommandDribbleOlderRegist();
								
								AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.traPos_[tGroupArea_.traPos_.Length - 1 - 2].x_ + CORN_LEN_X), (int)(tGroupArea_.traPos_[0].z_ + GOAL_W));
								AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.traPos_[0].x_ - CORN_LEN_X), (int)(tGroupArea_.traPos_[0].z_ + GOAL_W));
								
								AddCommandLadderOlder();
								
								script_.RemoveElementAt(0);
								continue;
							}
						} else {
							Move(goalPos_, -1, spd, false, rispd);
							direct_ = ladddirect;
						}
						if(pos_.y_ < 1) {
							sebCnt_ = 0;
						}
					} else if(chk == SCR_TRA_HURDLE) {
						data.PlayerData pd = GetPlayerData();
						
						int paramAve = pd.paramPhysical_[data.PlayerData.PP_SPEED];
						int paramAveHour = GameUtil.RateConvert(paramAve, 0, 1000, 0, TRAININT_PRIORITY_SUB, true);
						
						int paramAveJump = pd.paramPhysical_[data.PlayerData.PP_JUMPPOWER];
						int paramAveHourJump = GameUtil.RateConvert(paramAveJump, 0, 1000, 0, TRAININT_PRIORITY_SUB, true);
						
						// Jump rating sets hurdle height from 6 to 12.
						int jumpMax = GameUtil.RateConvert(paramAveHourJump, 0, TRAININT_PRIORITY_SUB, 6, 12, true);
						
						goalPos_.Set(tGroupArea_.traPos_[dcorn]);
						
						int spd = 50;
						float rispd = 1f;
						
						int jumpPos;
						
						// dpoint 0 walks to the run-up spot 15 units before the cone, 1 jumps to
						// CORN_LEN_X past it, and 2 walks to the next run-up spot. The two walking
						// states use the same target and move slower than the jump.
						if(dpoint == 0 || dpoint == 2) { // 前半
							goalPos_.x_ += -15f; // スタート位置
							rispd = 0.2f;
							seb_ = SEB_H_SLIDING_RAKE;
						} else if(dpoint == 1) { // 後半
							goalPos_.x_ += CORN_LEN_X;
							rispd = 0.5f;
							seb_ = SEB_H_JUMP;
							sebCnt_ = 5;
							
							jumpPos = (int)GameUtil.RateConvert(pos_.x_ - tGroupArea_.traPos_[dcorn].x_, -15f, CORN_LEN_X, 0, 100, true);
							pos_.y_ = Graph.Easing(0, jumpMax, 50, 50 - JMath.Abs(50 - jumpPos), 50);
						}
						
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							// Transitions go 0 to 1 to 2 to 1 to 2, and so on, so state 0 occurs
							// only before the first cone. Each landing (state 2) advances dcorn
							// and grounds the player.
							if(dpoint == 2) {
								dpoint = 1;
							} else {
								dpoint++;
							}
							
							if(dpoint == 1) {
								frame_ = 0;
							} else if(dpoint == 2) {
								pos_.y_ = 0;
								dcorn++;
							}
							
							// After CORN_NUM hurdles, the run ends with points, the waiting queue
							// and the return walk, as in the dribble drill.
							if(dcorn == CORN_NUM) {
								AddCommandGetTPoint();
								AddCommandDribbleOlderRegist();
								AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.traPos_[tGroupArea_.traPos_.Length - 1].x_ + CORN_LEN_X), (int)(tGroupArea_.traPos_[0].z_ + GOAL_W));
								AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.traPos_[0].x_ - CORN_LEN_X), (int)(tGroupArea_.traPos_[0].z_ + GOAL_W));
								
								AddCommandHurdleOlder();
								
								script_.RemoveElementAt(0);
								continue;
							}
						} else {
							Move(goalPos_, -1, spd, false, rispd);
							
							// The product of the before and after offsets from the cone is at most
							// zero only on the frame the player crosses the cone's x. On that
							// frame, a roll from 20 percent at the slowest to 2 percent at the
							// fastest adds a jittered effect at the player's screen spot.
							if(dpoint == 1 && (old_pos.x_ - tGroupArea_.traPos_[dcorn].x_) * (pos_.x_ - tGroupArea_.traPos_[dcorn].x_) <= 0) { // ゴールを通過した
								int errP = GameUtil.RateConvert(paramAveHour, 0, TRAININT_PRIORITY_SUB, 20, 2, true);
								if(GameUtil.Random(TRAININT_PRIORITY_SUB) < errP) {
									int sx = GameUtil.Random(5) - 2;
									int sy = GameUtil.Random(3) - 1;
									apdat_.AddEffectCharge(screen_pos_[0] + sx, screen_pos_[1] + sy);
								}
							}
						}
					} else if(chk == SCR_TRA_DRIBBLE_OLDER || chk == SCR_TRA_LADDER_OLDER || chk == SCR_TRA_HURDLE_OLDER) {
						// Shared waiting handler for the dribble, ladder and hurdle drills. Queue
						// position sets a waiting spot CORN_LEN_X before the first cone, spaced
						// CORN_LEN_X apart in z.
						int me_index = tGroupArea_.older_vec.IndexOf(this);
						
						goalPos_.Set(tGroupArea_.traPos_[0]);
						goalPos_.x_ -= TPlayer.CORN_LEN_X;
						goalPos_.z_ += me_index * TPlayer.CORN_LEN_X;
						
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							
							direct_ = DIRECT_BACK;
							
							// Only the head of the queue leaves, and only after the group cooldown
							// expires. It then starts its drill from cone 0, removes itself from
							// the queue, and sets the cooldown to 40 frames.
							if(me_index == 0 && tGroupArea_.trainingWait_ <= 0) {
								if(chk == SCR_TRA_DRIBBLE_OLDER) {
									TBall tball = tGroupArea_.GetBall(this);
									if(tball == null) {
										// When no ball is available, Script returns true and the
										// command stays queued for the next frame.
										return true;
									}
									tball.ReceiveBall(this);
									tball.flag_ = BitUtil.Off(tball.flag_, TBall.FLG_HIDE);
									AddCommandDribble();
									
								} else if(chk == SCR_TRA_LADDER_OLDER) {
									AddCommandLadder();
									
									// ラダーのパターンを一定に保ずため、上位選手の練習データを使って決める。
									if(tGroupArea_.tPlayerList_.Size() > 0) {
									
										// The first player in the group list draws the ladder
										// pattern from its own speed weights into the group's
										// ladderLine_, which every runner later copies through
										// SetLaddData.
										TPlayer tPlayer = (TPlayer)tGroupArea_.tPlayerList_.ElementAt(0);
										if(tPlayer.GetPlayerData().uid_ == GetPlayerData().uid_) {
											data.PlayerData pd = tPlayer.GetPlayerData();
											
											int tparamAveHour = GameUtil.RateConvert(pd.paramPhysical_[data.PlayerData.PP_SPEED], 0, 1000, 0, TRAININT_PRIORITY_SUB, true);
											for(int i = 0; i < 4; i++) {
												tempLadderAry[i] = GameUtil.RateConvert(tparamAveHour, 0, TRAININT_PRIORITY_SUB, LADDER_LINE_RATE[0][i], LADDER_LINE_RATE[1][i], true);
											}
											
											tGroupArea_.ladderLine_ = GameUtil.GetAryRateIndex2(tempLadderAry);
										}
									}
								} else if(chk == SCR_TRA_HURDLE_OLDER) {
									AddCommandHurdle();
								}
								
								dcorn = 0;
								dpoint = 0;
								
								tGroupArea_.older_vec.RemoveElementAt(me_index);
								tGroupArea_.trainingWait_ = 40;
								
								script_.RemoveElementAt(0);
								continue;
							}
						} else {
							Move(goalPos_, -1);
						}
					} else if(chk == SCR_TRA_DRIBBLE_OLDERREGIST) {
						tGroupArea_.older_vec.AddElement(this);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_SHOOT || chk == SCR_TRA_SHOOT_FK) {
						// ボールを取る
						TBall tball_self = tGroupArea_.GetBall(this);
						// Shoots at the third cone position, then queues the kick animation, a
						// settle wait (6 frames, or 35 for a free kick), points, and the shooter's
						// waiting queue.
						bool is_fk = chk == SCR_TRA_SHOOT_FK;
						tball_self.SetShoot(this, tGroupArea_.traPos_[2], is_fk);
						tball_self.ReleaseBall(this);
						tball_self.shootCatchInfo_ = 0;
						
						AddCommandChangeSeb(PSEB_KICK);
						AddCommandWait(SEB_H_KICK_ANIME[SEB_H_KICK_ANIME.Length - 1]);
						AddCommandChangeSeb(SEB_H_WAIT);
						if(chk == SCR_TRA_SHOOT) {
							AddCommandWait(6);
						} else if(chk == SCR_TRA_SHOOT_FK) {
							AddCommandWait(35);
						}
						
						AddCommandGetTPoint();
						AddCommandShootOlderRegist();
						
						if(chk == SCR_TRA_SHOOT) {
							AddCommandShootOlder();
						} else if(chk == SCR_TRA_SHOOT_FK) {
							AddCommandShootOlderFk();
						}
						
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_SHOOT_OLDER || chk == SCR_TRA_SHOOT_OLDER_FK) {
						// Waiting spots sit CORN_LEN_X apart along x behind the first cone. The
						// head faces along the first-to-second cone axis, and the rest face
						// sideways.
						int me_index = tGroupArea_.older_vec.IndexOf(this);
						
						goalPos_.Set(tGroupArea_.traPos_[0]);
						goalPos_.x_ -= me_index * TPlayer.CORN_LEN_X;
						
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							
							direct_ = DIRECT_SIDE;
							if(me_index == 0) {
								if(tGroupArea_.traPos_[1].z_ > tGroupArea_.traPos_[0].z_) {
									direct_ = DIRECT_FRONT;
								} else {
									direct_ = DIRECT_BACK;
								}
							}
							
							// The head takes the ball, leaves the queue, sets a 90-frame cooldown,
							// walks to the second cone, turns (back on odd areas, otherwise
							// direction 0), waits 12 frames and shoots again.
							if(me_index == 0 && tGroupArea_.trainingWait_ <= 0) {
								TBall tball = tGroupArea_.GetBall(this);
								
								tball.ReceiveBall(this);
								tball.flag_ = BitUtil.Off(tball.flag_, TBall.FLG_HIDE);
								
								tGroupArea_.older_vec.RemoveElementAt(me_index);
								tGroupArea_.trainingWait_ = 90;
								
								int go = 0;
								if(trainingId_[TID_AREA] % 2 == 1) {
									go = TPlayer.DIRECT_BACK;
								}
								AddCommandTrainigMoveGoalPosSet((int)tGroupArea_.traPos_[1].x_, (int)tGroupArea_.traPos_[1].z_);
								AddCommandChangeDirect(go);
								AddCommandWait(12);
								if(chk == SCR_TRA_SHOOT_OLDER) {
									AddCommandShoot();
								} else if(chk == SCR_TRA_SHOOT_OLDER_FK) {
									AddCommandShootFk();
								}
								
								script_.RemoveElementAt(0);
								continue;
							}
						} else {
							Move(goalPos_, -1);
						}
					} else if(chk == SCR_TRA_SHOOT_OLDERREGIST) {
						tGroupArea_.older_vec.AddElement(this);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_SHOOT_GK) {
						
						// Keeper logic. For each ball heading here whose time to the goal line is
						// positive and under half of the first saving key frame, it starts a dive.
						for(int i = 0; i < tGroupArea_.tBallList_.Size(); i++) {
							TBall tb = (TBall)tGroupArea_.tBallList_.ElementAt(i);
							
							if(tb.ChBallDirectHere(this)) {
								int toGoalTime = tb.GetToGoalLineTime(this);
								
								if(toGoalTime > 0 && toGoalTime < SEB_H_SAVING_ANIME[0] * 5 / 10) { // ５割が猶予時間
									
									flag_ = BitUtil.On(flag_, TPlayer.FLG_SAVING);
									AddCommandChangeSeb(PSEB_SAVING);
									AddCommandTraSaving();
									
									seb_startPos.Set(pos_);
									// The dive rises and falls over half of the first saving key
									// frame.
									seb_v.y_ = GameUtil.SetVStop(10, SEB_H_SAVING_ANIME[0] / 2);
									seb_ay = GameUtil.SetAStop(10, SEB_H_SAVING_ANIME[0] / 2);
									
									// Horizontal speed aims to reach the ball's g1.x in that half
									// period, but is capped at half the keeper's jump maximum. For
									// example, a gap of 30 over 8 frames gives 3.75, which a cap
									// of 3 cuts to 3.
									seb_v.x_ = (tb.g1.x_ - pos_.x_) / (SEB_H_SAVING_ANIME[0] / 2);
									seb_v.z_ = 0;
									
									float l = (float)JMath.Sqrt(seb_v.x_ * seb_v.x_ + seb_v.z_ * seb_v.z_);
									float v = data.PlayerData.GetKeeperJampMax(this) / 2;
									if(l > v) {
										seb_v.x_ = seb_v.x_ * v / l;
										seb_v.z_ = seb_v.z_ * v / l;
									}
									
									if(l < 1.5f) { // 	ほぼ真っ直ぐ飛んだ
										if(tGroupArea_.tArea_.pId_ == TArea.ID_DEF) {
											direct_ = DIRECT_BACK;
										} else {
											direct_ = DIRECT_FRONT;
										}
									} else if(seb_v.x_ < 0) {
										direct_ = DIRECT_RIGHT_BACK;
									} else {
										direct_ = DIRECT_SIDE;
									}
									
									script_.RemoveElementAt(0);
									// This break leaves only the ball loop. The head is then
									// removed, so the queued animation change and saving command
									// run next.
									break;
								}
							}
						}
						
						// With no dive, the keeper walks to 30 units in front of the third cone,
						// on the side set by area id, and faces outward once there.
						if(!BitUtil.Check(flag_, FLG_SAVING)) {
							int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
							int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
							
							goalPos_.Set(tGroupArea_.traPos_[2]);
							
							if(tGroupArea_.tArea_.pId_ == TArea.ID_DEF) {
								goalPos_.z_ += -30;
							} else {
								goalPos_.z_ += 30;
							}
							
							if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
								if(tGroupArea_.tArea_.pId_ == TArea.ID_DEF) {
									direct_ = DIRECT_BACK;
								} else {
									direct_ = DIRECT_FRONT;
								}
							} else {
								Move(goalPos_, -1);
							}
						}
					} else if(chk == SCR_TRA_SHOOT_SAVING) {
						
						// While diving and before FLG_TRA_SAVED is set, each incoming ball is
						// tested against the keeper with CollisionSaving.
						if(BitUtil.Check(flag_, FLG_SAVING) && !BitUtil.Check(flag_, FLG_TRA_SAVED)) {
							for(int i = 0; i < tGroupArea_.tBallList_.Size(); i++) {
								TBall tball = (TBall)tGroupArea_.tBallList_.ElementAt(i);
								
								if(!tball.ChBallDirectHere(this)) {
									continue;
								}
								
								CollisionSaving(tball);
							}
						}
						
						if(sebCnt_ < SEB_H_SAVING_ANIME[0]) {
							pos_.x_ = seb_startPos.x_ + seb_v.x_ * sebCnt_;
							pos_.z_ = seb_startPos.z_ + seb_v.z_ * sebCnt_;
							pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
						} else {
							// After the first key frame, x and z continue from the point reached
							// at that frame at a third of the velocity, so the path has no jump.
							pos_.x_ = seb_startPos.x_ + seb_v.x_ * SEB_H_SAVING_ANIME[0] + seb_v.x_ / 3 * (sebCnt_ - SEB_H_SAVING_ANIME[0]);
							pos_.z_ = seb_startPos.z_ + seb_v.z_ * SEB_H_SAVING_ANIME[0] + seb_v.z_ / 3 * (sebCnt_ - SEB_H_SAVING_ANIME[0]);
							pos_.y_ = seb_v.y_ * sebCnt_ + seb_ay * sebCnt_ * (sebCnt_ + 1) / 2;
							if(pos_.y_ < 0) {
								pos_.y_ = 0;
							}
						}
						
						TBall ttball = null;
						
						// Looks for the ball whose t_owner_ carries this player's id, so it can be
						// dropped when the dive ends.
						if(BitUtil.Check(flag_, FLG_TRA_SAVED)) {
							for(int i = 0; i < tGroupArea_.tBallList_.Size(); i++) {
								ttball = (TBall)tGroupArea_.tBallList_.ElementAt(i);
								if(ttball.t_owner_ != null && ttball.t_owner_.trainingId_[TID_ID] == trainingId_[TID_ID]) {
									break;
								}
							}
						}
						
						// At the end of the animation, the keeper queues points, drops any held
						// ball, clears the saving flag, returns to idle and queues keeper duty
						// again.
						if(sebCnt_ >= SEB_H_SAVING_ANIME[SEB_H_SAVING_ANIME.Length - 1]) {
							AddCommandGetTPoint();
							
							if(ttball != null) {
								ttball.ReleaseBall(this);
							}
							
							flag_ = BitUtil.Off(flag_, FLG_SAVING);
							
							AddCommandChangeSeb(SEB_H_WAIT);
							AddCommandShootGK();
							
							script_.RemoveElementAt(0);
							continue;
						}
					} else if(chk == SCR_TRA_RUNNING_REGIST) {
						// Finds which of a 3x3 grid of court regions the player is in (x: 0 left,
						// 1 inside, 2 right; z: 0 top, 1 inside, 2 bottom) and walks to the
						// nearest court edge in that region.
						seb_ = SEB_H_JUMP;
						
						int nowxnum = 0;
						int nowznum = 0;
						
						if(pos_.x_ >= tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2) {
							nowxnum = 2;
						} else if(pos_.x_ > tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2) {
							nowxnum = 1;
						} else {
							nowxnum = 0;
						}
						
						if(pos_.z_ >= tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2) {
							nowznum = 0;
						} else if(pos_.z_ > tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2) {
							nowznum = 1;
						} else {
							nowznum = 2;
						}
						
						if(nowxnum == 0) {
							goalPos_.x_ = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
						} else if(nowxnum == 1) {
							goalPos_.x_ = pos_.x_;
						} else {
							goalPos_.x_ = tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2;
						}
						
						if(nowznum == 0) {
							goalPos_.z_ = tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2;
						} else if(nowznum == 1) {
							goalPos_.z_ = pos_.z_;
						} else {
							goalPos_.z_ = tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2;
						}
						
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							// The cell number is x + 3z. Edge cells pick the direction that runs
							// around the court, and the interior cell 4 picks at random. For
							// example, right edge at mid z gives 5, so the player heads to the
							// right edge.
							int nowconnum = nowxnum + nowznum * 3;
							int nextnum = 0;
							
							if(nowconnum == 1 || nowconnum == 2) {
								nextnum = DIRECT_FRONT;
							} else if(nowconnum == 0 || nowconnum == 3) {
								nextnum = DIRECT_RIGHT_BACK;
							} else if(nowconnum == 6 || nowconnum == 7) {
								nextnum = DIRECT_BACK;
							} else if(nowconnum == 8 || nowconnum == 5) {
								nextnum = DIRECT_SIDE;
							} else {
								nextnum = GameUtil.Random(4);
							}
							
							if(nextnum == TPlayer.DIRECT_FRONT) {
								AddCommandTrainigMoveGoalPosSet((int)pos_.x_, (int)(tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2));
							} else if(nextnum == TPlayer.DIRECT_SIDE) {
								AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2), (int)pos_.z_);
							} else if(nextnum == TPlayer.DIRECT_BACK) {
								AddCommandTrainigMoveGoalPosSet((int)pos_.x_, (int)(tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2));
							} else if(nextnum == TPlayer.DIRECT_RIGHT_BACK) {
								AddCommandTrainigMoveGoalPosSet((int)(tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2), (int)pos_.z_);
							}
							
							// Half of the runners start dragging a tire from where they stand.
							bool bTire = GameUtil.Random(TRAININT_PRIORITY_SUB) < 50;
							if(bTire) // 50％・・・疲れだしてくる設定
							{
								tirePos_.Set(pos_);
								isTireRunning_ = true;
							}
							AddCommandRunning(nextnum);
							
							script_.RemoveElementAt(0);
							continue;
						} else {
							Move(goalPos_, -1);
						}
					} else if(chk == SCR_TRA_RUNNING) {
						// Each direction maps to a court corner: FRONT is left-top, SIDE is
						// right-top, BACK is right-bottom and RIGHT_BACK is left-bottom, with top
						// meaning centre z plus half the height.
						if(tmp[1] == DIRECT_FRONT) {
							goalPos_.x_ = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
							goalPos_.z_ = tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2;
						} else if(tmp[1] == DIRECT_SIDE) {
							goalPos_.x_ = tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2;
							goalPos_.z_ = tGroupArea_.centerPos_.z_ + tGroupArea_.coatH_ / 2;
						} else if(tmp[1] == DIRECT_BACK) {
							goalPos_.x_ = tGroupArea_.centerPos_.x_ + tGroupArea_.coatW_ / 2;
							goalPos_.z_ = tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2;
						} else if(tmp[1] == DIRECT_RIGHT_BACK) {
							goalPos_.x_ = tGroupArea_.centerPos_.x_ - tGroupArea_.coatW_ / 2;
							goalPos_.z_ = tGroupArea_.centerPos_.z_ - tGroupArea_.coatH_ / 2;
						}
						
						int[] col1 = udat_.GetCollisionData(0, Player.REG_GOAL);
						int[] col2 = udat_.GetCollisionData(1, Player.REG_GOAL);
						
						if(GameUtil.ChRectHitRect(pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3], goalPos_.x_ + col2[0], goalPos_.z_ + col2[1], col2[2], col2[3], true)) {
							// The next direction is the current one minus 1, wrapped to 0–3; the
							// added 4 keeps the result non-negative when the current value is 0.
							int nextnum = (tmp[1] - 1 + 4) % 4;
							
							// Four corners make one lap, and each lap queues points.
							dpoint++; // 1周したか判定
							if(dpoint >= 4) {
								dpoint = 0;
								// ★星を増やす★
								AddCommandGetTPoint();
							}
							
							AddCommandRunning(nextnum);
							
							script_.RemoveElementAt(0);
							continue;
						} else {
							// Tire runners move with a 0.6 speed factor.
							if(!isTireRunning_) {
								Move(goalPos_, -1);
							} else {
								Move(goalPos_, -1, 50, false, 0.6f);
							}
						}
						
						// Each frame of running has a 15 in 10000 chance to slip. This clears the
						// queue, replaces it with slip, fall and recovery commands, and resumes
						// toward the same corner.
						if(GameUtil.Random(10000) < 15) {
							//●15/10000
							ClearScript();
							
							seb_startPos.Set(pos_);
							
							// The slip slides 25 units over the slip animation along last frame's
							// motion, or stays in place if the player barely moved.
							GameUtil.Sub(pos_, old_pos, temp_vec);
							float powSq = (float)JMath.Sqrt(temp_vec.x_ * temp_vec.x_ + temp_vec.z_ * temp_vec.z_);
							if(powSq < 0.1f) {
								seb_v.x_ = 0;
								seb_v.z_ = 0;
							} else {
								seb_v.x_ = 25.0f / SEB_H_SLIP_ANIME[0] * temp_vec.x_ / powSq;
								seb_v.z_ = 25.0f / SEB_H_SLIP_ANIME[0] * temp_vec.z_ / powSq;
							}
							
							// Floor time is 60 percent of SEB_H_DOWN_ANIME + 1, with integer
							// division; for example, a value of 19 would give 12 frames.
							int downtime = (SEB_H_DOWN_ANIME + 1) * 6 / 10;
							AddCommandChangeSeb(PSEB_SLIP);
							AddCommandRunningSlipDown();
							
							AddCommandFlagOff(FLG_SLIP);
							AddCommandChangeSeb(PSEB_DOWN_BACK);
							AddCommandRunningDown(downtime);
							
							AddCommandFlagOff(FLG_DOWN);
							AddCommandChangeSeb(PSEB_RUNNING1);
							AddCommandRunning(tmp[1]);
							return false;
						}
					} else if(chk == SCR_TRA_RUNNING_SLIPDOWN) {
						// The slide covers two parabolic hops of height 3, each lasting half the
						// slip animation, because sebCnt_ is taken modulo that half.
						if(sebCnt_ < SEB_H_SLIP_ANIME[0]) {
							pos_.x_ += seb_v.x_;
							pos_.z_ += seb_v.z_;
							
							int tttime = sebCnt_ % (SEB_H_SLIP_ANIME[0] / 2);
							pos_.y_ = GameUtil.GetParabolaValue(3.0f, SEB_H_SLIP_ANIME[0] / 2, tttime);
						}
						if(sebCnt_ >= SEB_H_SLIP_ANIME[0]) {
							flag_ = BitUtil.Off(flag_, FLG_SLIP);
							script_.RemoveElementAt(0);
							continue;
						}
					} else if(chk == SCR_TRA_RUNNING_DOWN) {
						// Holds the player on the ground until the animation counter reaches
						// tmp[1].
						if(sebCnt_ >= tmp[1]) {
							script_.RemoveElementAt(0);
							continue;
						}
					} else if(chk == SCR_TRA_STRETCH) {
						// Never removes itself. Each frame raises strechCnt_ and, on a 25 in 10000
						// roll or after 500 frames, pushes a fatigue drop to the front of the
						// queue and resets the count.
						data.PlayerData pd = GetPlayerData();
						
						pd.strechCnt_++;
						if(GameUtil.Random(TRAININT_PRIORITY_SUB * 100) < 25 || pd.strechCnt_ >= TRAININT_PRIORITY_SUB * 5) {
							AddCommandDecreTired_first();
							pd.strechCnt_ = 0;
						}
					} else if(chk == SCR_TRA_GET_TPOINT) {
						Proc_traGetTPoint(tmp[1], tmp[2]);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_DECRE_TIRED) {
						
						// The fatigue reduction grows with the area level, for example 600 at
						// level 2.
						int amount = 300 + 150 * udat_.tAreaLv_;
						
						apdat_.AddEffectDecreTired(trainingId_[TID_ID], amount);
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_TENANT_IN) {
						// Hides the player before handing it to the user data.
						flag_ = BitUtil.On(flag_, FLG_HIDE);
						udat_.SetTenantIn(this);
						
						script_.RemoveElementAt(0);
						continue;
					} else if(chk == SCR_TRA_SVISOR_ACT) {
						
						// One roll places both x and z at the same fraction between MOVE_POINT[8]
						// and MOVE_POINT[9], so targets lie on the segment between them. The
						// command requeues itself, so this loop runs until the queue is cleared.
						int rndnum = GameUtil.Random(TRAININT_PRIORITY_SUB);
						
						float xpos = GameUtil.RateConvert(rndnum, 0, TRAININT_PRIORITY_SUB - 1, MapMain.MOVE_POINT[8].x_, MapMain.MOVE_POINT[9].x_, true);
						float zpos = GameUtil.RateConvert(rndnum, 0, TRAININT_PRIORITY_SUB - 1, MapMain.MOVE_POINT[8].z_, MapMain.MOVE_POINT[9].z_, true);
						
						AddCommandTrainigMoveGoalPosSet((int)xpos, (int)zpos);
						AddCommandWait(25 + GameUtil.Random(30));
						
						if(GameUtil.Random(TRAININT_PRIORITY_SUB) < 30) {
							AddCommandChangeDirect(GameUtil.Random(DIRECT_MAX));
							AddCommandWait(20 + GameUtil.Random(10));
						}
						AddCommandSvisorAct();
						
						script_.RemoveElementAt(0);
						continue;
					}
				} finally {
					// Restored on every exit from the try block, including continue and return.
					insertScriptIndex_ = -1;
				}
				// Ongoing commands reach this point after their single step for this frame.
				break;
			}
			return false;
		}
		
		public void Update_trainings() {
			// Both counters wrap through the modulo instead of growing without limit.
			frame_ = (frame_ + 1) % Integer.MAX_VALUE;
			
			sebCnt_ = (sebCnt_ + 1) % Integer.MAX_VALUE;
			
			// The position is saved before Script so that handlers can compare against last frame,
			// for the hurdle crossing test and the slip direction.
			old_pos.Set(pos_);
			
			Script();
			
			// The screen position is taken after Script, so effects and drawing use this frame's
			// position.
			Camera.ConvertGlobalToScreen(pos_, screen_pos_);
			
			
			if(isTireRunning_) {
				vec_tp.x_ = pos_.x_ - tirePos_.x_;
				vec_tp.y_ = 0;
				vec_tp.z_ = pos_.z_ - tirePos_.z_;
				// ビュー半径
				float v = (float)JMath.Sqrt(vec_tp.x_ * vec_tp.x_ + vec_tp.z_ * vec_tp.z_);
				float dow = 70.0f;
				// Keeps the tire within 70 units of the player: beyond that, the tire moves along
				// the line toward the player by the excess. For example, at distance 80 it moves
				// 10 units and ends 70 away.
				if(v >= dow) {
					vec_tp.Normalize();
					tirePos_.x_ = tirePos_.x_ + vec_tp.x_ * (v - dow);
					tirePos_.y_ = 0;
					tirePos_.z_ = tirePos_.z_ + vec_tp.z_ * (v - dow);
				}
			}
		}
		
		/// <summary>
		/// Camera scratch buffers shared by every TPlayer. They are overwritten on each draw call,
		/// and tempLadderAry on each ladder draw.
		/// </summary>
		private static int[] camera_pos_shadow = {0, 0};
		private static int[] camera_pos_shadow_staticRender = {0, 0};
		private static int[] camera_pos_sliding = {0, 0};
		private static int[] tempLadderAry = {0, 0, 0, 0};
		
		public void Draw_training(Graphics g) {
			// A hidden player queues nothing, including its shadow and tire.
			if(BitUtil.Check(flag_, FLG_HIDE)) {
				return;
			}
			
			Camera.ConvertGlobalToCamera(pos_, camera_pos);
			
				{
					
					int ttmp;
					
					// ドリブル時は置いてくる
					if(isTireRunning_) {
						// The tire object is sorted by the tire's static-render depth but queued
						// at the player's camera point.
						Camera.ConvertGlobalToCamera_staticRender(tirePos_, camera_pos_shadow_staticRender);
						ttmp = (UI_HEIGHT + camera_pos_shadow_staticRender[1]);
						apdat_.InsertGameObject(GameObject.OBJ_MAT, trainingId_[TID_ID], ttmp, 0, 0, 0, camera_pos[0], camera_pos[1], false, 0);
					}
					
					shadowPos_.x_ = pos_.x_;
					shadowPos_.y_ = 0;
					shadowPos_.z_ = pos_.z_;
					Camera.ConvertGlobalToCamera(shadowPos_, camera_pos_shadow);
					Camera.ConvertGlobalToCamera_staticRender(shadowPos_, camera_pos_shadow_staticRender);
					
					// The shadow's static-render y plus one gives the depth key used for both
					// shadow and player, so they sort together.
					ttmp = (UI_HEIGHT + camera_pos_shadow_staticRender[1] + 1);
					bool flipX = false;
					int yupper1 = SHADOW_ADJUST_Y1;
					if(seb_ == 13) {
						yupper1 = SHADOW_ADJUST_Y2;
					}
					
					apdat_.InsertGameObject(GameObject.OBJ_SHADOW, 0, ttmp, 2, 0, 4, camera_pos_shadow[0], camera_pos_shadow[1] + yupper1, flipX, 0);
					
					// スライディング中の影
					if(seb_ == 6) {
						// The extra shadow at seb_startPos steps through frames 0 to 2, one every
						// 3 animation frames, and is then dropped.
						int math = sebCnt_ / 3;
						if(math <= 2) {
							Camera.ConvertGlobalToCamera(seb_startPos, camera_pos_sliding);
							apdat_.InsertGameObject(GameObject.OBJ_SHADOW, 0, ttmp, 10, 7, math, camera_pos_sliding[0], camera_pos_sliding[1] + yupper1, flipX, 0);
						}
					}
					
					int draw_flg = SetDrawParam(seb_, -1);
					
					apdat_.InsertGameObject(GameObject.OBJ_PLAYER, trainingId_[TID_ID], ttmp, 0, 0, 0, camera_pos[0], camera_pos[1], flipX, draw_flg);
				}
		}
		
		/// <summary>
		/// Draws a white line from (ox, oy) to the tire's camera point, then the ball-shadow sprite
		/// at the tire.
		/// </summary>
		public void Draw_tire(Graphics g, int ox, int oy) {
			Camera.ConvertGlobalToCamera(tirePos_, camera_pos_shadow);
			
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawLine(ox, oy, camera_pos_shadow[0], camera_pos_shadow[1], 1);
			apdat_.DrawSeb(g, camera_pos_shadow[0], camera_pos_shadow[1], apdat_.resCom_.seb[SEB_DRIBBLE_BALL], apdat_.resCom_.img[IMG_BALL_GROUND_SHADOW], 0);
		}
		
		/// <summary>
		/// Like Draw_training but without the tire or slide shadow. It also queues a club object at
		/// the same depth key offset by CLUB_UPPER.
		/// </summary>
		public void Draw_svisor(Graphics g) {
			if(BitUtil.Check(flag_, FLG_HIDE)) {
				return;
			}
			
			Camera.ConvertGlobalToCamera(pos_, camera_pos);
			
			shadowPos_.x_ = pos_.x_;
			shadowPos_.z_ = pos_.z_;
			Camera.ConvertGlobalToCamera(shadowPos_, camera_pos_shadow);
			Camera.ConvertGlobalToCamera_staticRender(shadowPos_, camera_pos_shadow_staticRender);
			
			int ttmp = (UI_HEIGHT + camera_pos_shadow_staticRender[1] + 1);
			
			bool flipX = false;
			int yupper1 = SHADOW_ADJUST_Y1;
			apdat_.InsertGameObject(GameObject.OBJ_SHADOW, 0, ttmp, 2, 0, 4, camera_pos_shadow[0], camera_pos_shadow[1] + yupper1, flipX, 0);
			
			int draw_flg = SetDrawParam(faceImg_, bodyImg_, seb_, -1);
			apdat_.InsertGameObject(3, trainingId_[TID_ID], ttmp, 0, 0, 0, camera_pos[0], camera_pos[1], flipX, draw_flg);
			apdat_.InsertGameObject(GameObject.OBJ_CLUB, trainingId_[TID_ID], ttmp + GameObject.CLUB_UPPER, 0, 0, 0, camera_pos[0], camera_pos[1], flipX, draw_flg);
		}
		
		/// <summary>
		/// Acts only when the ball overlaps the keeper's rectangle during a dive. A roll of 0–2
		/// decides the outcome: 2 catches and stops the ball, 1 deflects it sideways, and 0 parries
		/// it at a steeper angle.
		/// </summary>
		public void CollisionSaving(TBall tball)	{
			int[] col1 = udat_.GetCollisionData(0, 0);
			int[] col2 = udat_.GetCollisionData(1, 2);
			
			if(GameUtil.ChRectHitRect(
				pos_.x_ + col1[0], pos_.z_ + col1[1], col1[2], col1[3],
				tball.pos_.x_ + col2[0], tball.pos_.z_ + col2[1], col2[2], col2[3], true)
				&& BitUtil.Check(flag_, FLG_SAVING)
			) {
				int type = GameUtil.Random(3);
				if(type == 2) { // 取った
					tball.v_.Set(0, 0, 0);
					tball.ReceiveBall(this);
				} else if(type == 1) { // サイド
					int computeErrDir = GameUtil.Random(180) + team_id_ * 180;
					// Side deflections leave at 5 to 10 units per frame within a half-turn chosen
					// by team, with a lift of 5 to 20. Parries leave at 2.5 to 5 within a 90-unit
					// band offset by 45, on the opposite team's half-turn, with a lift of 2 to 10.
					float powSide = GameUtil.RateConvert(GameUtil.Random(TRAININT_PRIORITY_SUB), 0, 99, 5f, 10f, true);
					
					int randNum = GameUtil.Random(TRAININT_PRIORITY_SUB);
					float ay = GameUtil.RateConvert(randNum, 0, 99, 5, 20, true);
					int a_frame = GameUtil.RateConvert(randNum, 0, 99, 5, 10, true);
					
					tball.ReceiveBall(this);
					tball.ReleaseBall(this);
					tball.v_.Set(powSide * GameUtil.Cos(computeErrDir), 0, powSide * GameUtil.Sin(computeErrDir));
					tball.v_.y_ = GameUtil.SetVStop(ay, a_frame);
					tball.a_.y_ = GameUtil.SetAStop(ay, a_frame);
				} else {
					int computeErrDir = GameUtil.Random(90) + 45 + (1 - team_id_) * 180;
					float powSide = GameUtil.RateConvert(GameUtil.Random(TRAININT_PRIORITY_SUB), 0, 99, 2.5f, 5f, true);
					
					int randNum = GameUtil.Random(TRAININT_PRIORITY_SUB);
					float ay = GameUtil.RateConvert(randNum, 0, 99, 2, 10, true);
					int a_frame = GameUtil.RateConvert(randNum, 0, 99, 5, 10, true);
					
					tball.ReceiveBall(this);
					tball.ReleaseBall(this);
					tball.v_.Set(powSide * GameUtil.Cos(computeErrDir), 0, powSide * GameUtil.Sin(computeErrDir));
					tball.v_.y_ = GameUtil.SetVStop(ay, a_frame);
					tball.a_.y_ = GameUtil.SetAStop(ay, a_frame);
				}
				
				// The outcome is recorded on the ball: a catch stores SHOOT_CATCH_NG, and either
				// deflection stores SHOOT_CATCH_OUT.
				if(type == 2) {
					tball.shootCatchInfo_ = TBall.SHOOT_CATCH_NG;
				} else {
					tball.shootCatchInfo_ = TBall.SHOOT_CATCH_OUT;
				}
			}
		}
		
		/// <summary>
		/// Returns the player to idle on the ground, clears the dive flags, re-enables receiving,
		/// drops the tire and empties the command queue.
		/// </summary>
		public void StopTraining() {
			seb_ = SEB_H_WAIT;
			
			flag_ = BitUtil.Off(flag_, FLG_TRA_SAVED | FLG_SAVING);
			flag_ = BitUtil.On(flag_, FLG_ENA_RECEIVE);
			
			isTireRunning_ = false;
			if(pos_.y_ > 0) {
				pos_.y_ = 0;
			}
			
			ClearScript();
		}
		
		public void SetLaddData() {
			data.PlayerData pd = GetPlayerData();
			int paramAveHour = GameUtil.RateConvert(pd.paramPhysical_[data.PlayerData.PP_SPEED], 0, 1000, 0, TRAININT_PRIORITY_SUB, true);
			
			// The line pattern comes from the group so every runner shares it, while the direction
			// pattern is drawn per player from its own speed.
			ladderLine_ = tGroupArea_.ladderLine_;
			
			for(int i = 0; i < 4; i++) {
				tempLadderAry[i] = GameUtil.RateConvert(paramAveHour, 0, TRAININT_PRIORITY_SUB, LADDER_DIRECT_RATE[0][i], LADDER_DIRECT_RATE[1][i], true);
			}
			
			// Maps the weighted index 0–3 to SIDE, FRONT, BACK and RIGHT_BACK; that direction
			// value is then used as the index into LADDER_DIRECT_DATA.
			int tLa = GameUtil.GetAryRateIndex2(tempLadderAry);
			if(tLa == 0) {
				ladderDirect_ = DIRECT_SIDE;
			} else if(tLa == 1) {
				ladderDirect_ = DIRECT_FRONT;
			} else if(tLa == 2) {
				ladderDirect_ = DIRECT_BACK;
			} else {
				ladderDirect_ = DIRECT_RIGHT_BACK;
			}
		}
		
		public void Proc_traGetTPoint(int value1, int value2) {
			// Picks a count by training mode, converts it to experience, tripled while
			// trainingAuraCnt_ is positive, and adds fatigue, doubled under the same condition.
			int tMode = tGroupArea_.tArea_.tMode_;
			int cnt = 0;
			
			int shootInfo = 0;
			// シュート
			if(tMode == TArea.TMODE_SHOOT || tMode == TArea.TMODE_SAVING) {
				// The kicker is the first player in the group list. Everyone else is scored on the
				// ball at shootBallIndex_, and a ball that did not go in counts as 1.
				TPlayer kicker = (TPlayer)tGroupArea_.tPlayerList_.ElementAt(0);
				if(trainingId_[TID_ID] != kicker.trainingId_[TID_ID]) { // キッカー以外
					TBall tball = (TBall)tGroupArea_.tBallList_.ElementAt(shootBallIndex_);
					if(!tball.isShootGoal_) { // ゴールに入ってなければ成功
						cnt = 1;
					}
				} else {
					// The kicker is scored on the ball before ballIndex_, wrapping around; for
					// example, index 0 with three balls selects ball 2. The kicker also passes
					// that ball's catch outcome.
					int pointball = (tGroupArea_.ballIndex_ - 1 + tGroupArea_.tBallList_.Size()) % tGroupArea_.tBallList_.Size();
					TBall tball = (TBall)tGroupArea_.tBallList_.ElementAt(pointball);
					if(!tball.isShootGoal_) { // ゴールに入ってなければ成功
						cnt = 1;
					}
					shootInfo = tball.shootCatchInfo_;
				}
			} else if(tMode == TArea.TMODE_CONTROL) {
				// Control mode scores the ball's best run and then resets the run counters.
				TBall tball = tGroupArea_.GetBall(this);
				cnt = tball.bTra_[2];
				
				int extraP = 0;
				// The bonuses accumulate: 10 adds 5, 20 adds 10 more, and so on up to 50. For
				// example, a run of 35 earns 5 + 10 + 15 = 30 extra, for 65.
				if(cnt >= 10) {
					extraP += 5;
				}
				if(cnt >= 20) {
					extraP += 10;
				}
				if(cnt >= 30) {
					extraP += 15;
				}
				if(cnt >= 40) {
					extraP += 20;
				}
				if(cnt >= 50) {
					extraP += 25;
				}
				cnt += extraP;
				
				tball.bTra_[1] = 0; //連続記録途切れ
				tball.bTra_[2] = 0;
			} else if(tMode == TArea.TMODE_PASS) {
				// Pass mode uses value1 from the command with the same bonus table.
				cnt = value1;
				
				int extraP = 0;
				if(cnt >= 10) {
					extraP += 5;
				}
				if(cnt >= 20) {
					extraP += 10;
				}
				if(cnt >= 30) {
					extraP += 15;
				}
				if(cnt >= 40) {
					extraP += 20;
				}
				if(cnt >= 50) {
					extraP += 25;
				}
				cnt += extraP;
			}
			
			data.PlayerData pd = GetPlayerData();
			int pow = udat_.GetTrainigExp(tMode, cnt, shootInfo, this);
			if(pd.trainingAuraCnt_ > 0) {
				pow *= 3;
			}
			pd.StockExp(pow);
			
			// Stocked experience is applied, and an effect shows only when UpdateStockExp reports
			// a positive amount.
			int stockExpNum = pd.UpdateStockExp();
			if(stockExpNum > 0) {
				apdat_.AddEffectExpUp(trainingId_[TID_ID], stockExpNum);
			}
			
			int newTired = udat_.GetTrainigTired(this);
			if(pd.trainingAuraCnt_ > 0) {
				newTired *= 2;
			}
			pd.AddTired(newTired);
		}
	}
}
