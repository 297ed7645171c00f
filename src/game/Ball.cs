/*
 * Simulates and draws the match ball. Each frame Update either pins the ball to its owner or moves
 * it one step with Update_move. It then handles bounces, hits on the goal frame, goals and
 * line-outs, which change the shared game state in UserData. Kicks come in through SetPassData,
 * SetShoot, the two heading methods and SetSlidingCutData: each sets v_ and a_, then SetSavePos
 * replays Update_move into savePos_ to find the landing and receiver points. savePosFrame_ counts
 * the frames since that replay, so header lookups can index savePos_; ReceiveBall and ReleaseBall
 * move ownership, and Init must run before anything else.
 */
using UnityEngine;
using bririlin.unity.m3d4.util3d;

namespace game {
 /// <summary>
 /// The ball's state lives in public fields so Player, team and form code can read and change it
 /// directly. flag_ combines the FLG_ bits below through BitUtil. pass_mode_ and shoot_mode_ keep
 /// the last kick type until a bounce, a rebound or a catch sets them back to their NONE values.
 /// </summary>
 public class Ball {
     /// <summary>
     /// Set when the ball leaves the wide bounds in Update. Draw returns early while this bit is
     /// on, and ReceiveBall clears it.
     /// </summary>
     public const int FLG_NOTDISP = 1 << 0;
     public const int FLG_ANIME = 1 << 1;
     /// <summary>
     /// On while an owner holds the ball. ReleaseBall returns without doing anything unless this
     /// bit is set.
     /// </summary>
     public const int FLG_HAVEBALL = 1 << 2;
     /// <summary>
     /// SetReceiveWait clears this bit and FLG_RECEIVABLE_MYTEAM together. Update turns
     /// FLG_RECEIVABLE_MYTEAM back on when receive_wait reaches 2 and this bit when it reaches 0,
     /// so the kicker's team can receive before everyone else.
     /// </summary>
     public const int FLG_RECEIVABLE = 1 << 3;
     public const int FLG_RECEIVABLE_MYTEAM = 1 << 4;
     /// <summary>
     /// Marks a kick in the air. Lofted passes, shots that are not forced low, headers and sliding
     /// cuts set it. Update applies its wide out-of-bounds stop only while this bit is off.
     /// </summary>
     public const int FLG_JAMP = 1 << 5;
     /// <summary>
     /// Set by SetShoot. SetStop, ReceiveBall and the rebound from behind the goal line clear it.
     /// </summary>
     public const int FLG_SHOOT = 1 << 6;
     /// <summary>
     /// Update and SetSavePos read this bit and pass it to Update_move, where it turns off air
     /// damping, so a cross keeps its horizontal speed in flight.
     /// </summary>
     public const int FLG_CENTERING = 1 << 7;
     /// <summary>
     /// ReleaseBall clears this bit and FLG_CENTERINGPASS, and so does ReceiveBall when possession
     /// changes team.
     /// </summary>
     public const int FLG_SHORTPASS = 1 << 8;
     public const int FLG_CENTERINGPASS = 1 << 9;
     /// <summary>
     /// Set by penalty shots. GetEnviMode returns ENVIMODE_NORMAL while this bit is on, so weather
     /// never changes a penalty's roll.
     /// </summary>
     public const int FLG_PKSHOOT = 1 << 10;
     
     public const float TEMP_R11 = 1.0f;
     public const float TEMP_R12 = 2.0f;
     public const float TEMP_R21 = 3.0f;
     /// <summary>
     /// TEMP_R22 is the launch speed in SetSlidingCutData, and it is also the lowest launch angle
     /// SetPassData picks for lofted passes.
     /// </summary>
     public const float TEMP_R22 = 12.0f;
     
     //ドリブル方向切り替え時間
     public const int DRIBBLE_DIRECT_CYCLE = 16;
     //ドライブ所持者の方向
     public static readonly float[][][] DRIBBLE_DIRECT_DIS = {
         new float[][] {new float[]{1,-1},new float[]{2,-2},new float[]{3,-3},new float[]{12,-12}},
         new float[][] {new float[]{1,1},new float[]{2,2},new float[]{3,3},new float[]{12,12}},
         new float[][] {new float[]{-1,1},new float[]{-2,2},new float[]{-3,3},new float[]{-12,12}},
         new float[][] {new float[]{-1,-1},new float[]{-2,-2},new float[]{-3,-3},new float[]{-12,-12}}
     };
     //ドライブ方向切り替え時間の最小
     public const int DRIBBLE_DIRECT_ROTATETIME_MIN = 8;
     //ドライブ方向切り替え時間の最大
     public const int DRIBBLE_DIRECT_ROTATETIME_MAX = 2;
              
     //スローイン時の所持者のオフセット
     public static readonly int[][] THROWIN_OFF = {
                         new int[] {0,-15},
                         new int[] {0,-15},
                         new int[] {-1,-15},
                         new int[] {-1,-15}
     };
     
     //パスの種類
     //味方ごと
     public const int PASSMODE_ALLY = 0;
     //スペースへ                   
     public const int PASSMODE_SPACE = 1;
     //クリア
     public const int PASSMODE_CLEAR = 2;
     //センタリング
     public const int PASSMODE_CENTERING = 3;
     //センタリングエリアへ
     public const int PASSMODE_CENTERINGAREA = 4;
     //ダイレクトヘッドセンタリング
     public const int PASSMODE_CENTERING_DIRECTHEAD = 5;
     //GKセンタリング
     public const int PASSMODE_CENTERING_CENTER = 6;
     //スローイン
     public const int PASSMODE_THROWIN = 7;
     //無し
     public const int PASSMODE_NONE = 8;
     
     //クリアの最大ｙ
     public const float CLEAR_DISY = 60;
     
     //パスのｙの最小
     public const float PASS_DISY_MIN = 5;
     
     //パスのｙの最大
     public const float PASS_DISY_MAX = 30;
     
     //パス後の重力値
     public const float PASS_GRAVITY_NORMAL = -0.6f;
     
     /// <summary>
     /// Vertical acceleration for crosses. Update_move compares a_.y_ with this value and
     /// PASS_GRAVITY_LONG_PASS by exact equality to choose the stronger horizontal damping, so
     /// a_.y_ must keep exactly this value during the flight.
     /// </summary>
     public const float PASS_GRAVITY_LONG = -0.25f;
     
     /// <summary>
     /// Vertical acceleration for passes longer than 594 units that are not crosses.
     /// </summary>
     public const float PASS_GRAVITY_LONG_PASS = -0.35f;
     
     //クリア後の重力値
     public const float PASS_GRAVITY_CLEAR = -0.1f;
     
     //シュート後の重力値
     public const float PASS_GRAVITY_SHOOT = -0.1f;
     
     //パスの距離補正値
     public const float PASS_DIS_RATE = 1.12f;
     
     /// <summary>
     /// Long-ball version of PASS_DIS_RATE: SetPassData aims 27% past the target when either long
     /// gravity is in use.
     /// </summary>
     public const float PASS_DIS_RATE_LONG = 1.27f;
     
     //センタリング時
     public const float CENTERING_DECRERATE = 0.2f;
     
     public static int CENTERING_HIGH_RATE = 45;
     
     public const float CENTERING_HEIGHT = 68;
     
     /// <summary>
     /// Paired with centeringPass_data 0 when SetPassData picks the flight time of a direct-head
     /// cross; CENTERING_DIRECT_TIME is the value paired with 500.
     /// </summary>
     public const int CENTERING_TIME = 36;
     
     public static readonly float[][] C_DECRERATE = {
         new float[] { 0.25f, 0.2f },
         new float[] { 0.25f, 0.2f }
     };
     
     public static readonly float[][] C_HEIGHT = {
         new float[] { 64, 50 },
         new float[] { 80, 72 }
     };
     
     public static readonly int[][] C_TIME = {
         new int[] { 36, 34 },
         new int[] { 36, 34 }
     };

     public static readonly float[][] C_DECRERATE2 = {
         new float[] { 0.375f, 0.3f },
         new float[] { 0.375f, 0.3f }
     };
     
     public static readonly float[][] C_HEIGHT2 = {
         new float[] { 51.2f, 40 },
         new float[] { 64, 57.6f }
     };
     
     public static readonly int[][] C_TIME2 = {
         new int[] { 28, 27 },
         new int[] { 28, 27 }
     };
     
     // センタリングエリアの左端 (単位は実寸サイズ、Main.CHIP_SIZE[1] = 60(FHD))
     private const float CENTERING_AREA_LEFT = -128.57142857142857142857142857143f;
     
     // センタリングエリアの右端 (単位は実寸サイズ、Main.CHIP_SIZE[1] = 60(FHD))
     private const float CENTERING_AREA_RIGHT = 128.57142857142857142857142857143f;
     
     // センタリングエリアのゴール人代表点に対する上側 (単位は実寸サイズ、Main.CHIP_SIZE[1] = 60(FHD))
     private const float CENTERING_AREA_G2_TOP = 846;
     
     // センタリングエリアのゴール人代表点に対する下側 (単位は実寸サイズ、Main.CHIP_SIZE[1] = 60(FHD))
     private const float CENTERING_AREA_G2_BOTTOM = 720;
     
     // センタリングエリアのゴール人代表点に対する上側 (単位は実寸サイズ、Main.CHIP_SIZE[1] = 60(FHD))
     private const float CENTERING_AREA_G1_TOP = -720;
     
     // センタリングエリアのゴール人代表点に対する下側 (単位は実寸サイズ、Main.CHIP_SIZE[1] = 60(FHD))
     private const float CENTERING_AREA_G1_BOTTOM = -846;
     
     //環境ごとの減衰値
     public static readonly float[][] ENVI_DATA = {
        new float[] {0.99f, 0.93f, 0.99f, 0.93f, 0.9f, 0.9f,0.5f},
        new float[] {0.995f, 0.97f, 0.995f, 0.97f, 0.95f, 0.95f,0.5f},
        new float[] {0.95f, 0.85f, 0.95f, 0.85f, 0.5f, 0.5f, 0.5f},
        new float[] {0.94f, 0.84f, 0.94f, 0.84f, 0.2f, 0.2f, 0.3f},
     };
     
     //ダイレクトヘッドセンタリング時
     public const float CENTERING_DIRECT_DECRERATE = 0.7f;
     
     /// <summary>
     /// SetVStop and SetAStop receive this value, with half the chosen flight time, to shape the
     /// arc of a direct-head cross.
     /// </summary>
     public const float CENTERING_DIRECT_HEIGHT = 20.4f;
     
     /// <summary>
     /// Besides being the direct-head flight time, this value is the weight SetShoot adds for the
     /// goal-centre choice and the span of the random elevation in SetHeadingData.
     /// </summary>
     public const int CENTERING_DIRECT_TIME = 30;
     
     //ショートパスの最大距離
     public const int V_D1 = 150;
     
     //ショートパスの影響範囲拡大
     public const int V_H1 = 80;
     public const int V_T1 = 80;
     
     //ヘッディング始まりのｙの限界
     public const float HEADING_H_MAX = 40;
     
     //シュートの種類
     public const int SHOOTMODE_KICK = 0;
     public const int SHOOTMODE_HEAD = 1;
     public const int SHOOTMODE_FK = 2;
     public const int SHOOTMODE_FK_CURVE = 3;
     /// <summary>
     /// SetShootMode stores these values in shoot_mode_. Bounces, rebounds from the goal area and
     /// ReceiveBall reset it to SHOOTMODE_NONE.
     /// </summary>
     public const int SHOOTMODE_NONE = 4;
     
     public const float FRICTION_START_VX = 0.99f;
     public const float FRICTION_START_VZ = 0.99f;
     public const float FRICTION_END_VX = 0.93f;
     public const float FRICTION_END_VZ = 0.93f;
     public const int FRICTION_GROUND_TIME = 60;
     
     public const float FRICTION_AIR_VX = 0.995f;
     public const float FRICTION_AIR_VY = 0.995f;
     public const float FRICTION_AIR_VZ = 0.995f;

     public const float FRICTION_AIR_VX2 = 0.97f;
     public const float FRICTION_AIR_VZ2 = 0.97f;

     public const float FRICTION_AIR_VX_LONG = 0.96f;
     public const float FRICTION_AIR_VZ_LONG = 0.96f;
     
     public const int FRICTION_AIR_F2TIME = 100;
     public const int FRICTION_AIR_F2TIME_LONG = 100;
     
     /// <summary>
     /// Row of ENVI_DATA that GetEnviMode picks from the weather and the ground.
     /// </summary>
     public const int ENVIMODE_NORMAL = 0;
     public const int ENVIMODE_RAIN_TURF = 1;
     public const int ENVIMODE_RAIN_SOIL = 2;
     public const int ENVIMODE_SNOW = 3;
     
     /// <summary>
     /// Column indices into an ENVI_DATA row. The _ST/_END pairs bound the per-frame rolling
     /// damping for x and z, and the B_ entries scale x, z and y speed on a bounce. With
     /// ENVIMODE_NORMAL, a bounce keeps 90% of the x and z speed and half of the rebound speed.
     /// </summary>
     public const int ENVIIDX_G_X_ST = 0;
     public const int ENVIIDX_G_X_END = 1;
     public const int ENVIIDX_G_Z_ST = 2;
     public const int ENVIIDX_G_Z_END = 3;
     public const int ENVIIDX_B_X = 4;
     public const int ENVIIDX_B_Z = 5;
     public const int ENVIIDX_B_Y = 6;
     
     
     /// <summary>
     /// Sound ids that apdat_.PlaySe plays at the end of SetShoot. A free kick reaches neither of
     /// those branches and plays no shot sound there.
     /// </summary>
     public static int SOUND_SHOOT_KICK = 16;
     public static int SOUND_SHOOT_HEAD = 17;
     
     public static int SOUND_HEAD = 11;
     
     /// <summary>
     /// While SOUND_RANDOM equals 1, passes, headers and sliding cuts play a random entry from this
     /// table instead of SOUND_PASS or SOUND_HEAD.
     /// </summary>
     public static readonly int[] SOUND_KICK = { 9, 10, 11 };
     
     public static int[] SOUND_PASS = { 9, 9, 11, 10, 10, 9 };
     public static int SOUND_RANDOM = 1;
     
     /// <summary>
     /// Percentage weight that GetThoughPassPos gives the passer's position when blending it with
     /// the target cell; 50 gives the midpoint.
     /// </summary>
     public static int SPACEPASS_RATE = 50;
     
     //パス後の重力値
     private const float MIN_AY = -0.4f;
     
     //ヘッドヒット可能長さ
     private const float HEAD_HIT_LEN = 10;
     
     //ノーマルヘッド
     public const int HEAD_NORMAL = 0;
     
     //ダイレクトヘッド
     public const int HEAD_DIRECT = 1;
     
     //エアリアルで落下位置の最大ｙ
     public const float HEAD_HIT_DIRECT_MIN = 5;
     
     //変換ポインタ
     public main.AppData apdat_;
     
     //変換ポインタ
     private bririlin.unity.ui.Canvas canvas_;
     
     //変換ポインタ
     public UserData udat_;
     
     //フレームカウント値
     public int frame_;
     
     //正面方向
     public int direct_;
     
     //ボールのデータ
     public bririlin.unity.m3d4.util3d.Vector3D pos_;
     
     //影のデータ
     public bririlin.unity.m3d4.util3d.Vector3D shadowPos_;
     
     //落下位置
     public bririlin.unity.m3d4.util3d.Vector3D fallPos_;
     
     //レシーバ位置
     public bririlin.unity.m3d4.util3d.Vector3D receiverPos_;
     
     //アウトした位置
     public bririlin.unity.m3d4.util3d.Vector3D lineOutPos_;
     
     //速度
     public bririlin.unity.m3d4.util3d.Vector3D v_;
     
     //加速度
     public bririlin.unity.m3d4.util3d.Vector3D a_;
     
     /// <summary>
     /// Shot target worked out by SetShoot, which writes only x_ and z_ and then copies it into
     /// shoot_goalPos.
     /// </summary>
     public bririlin.unity.m3d4.util3d.Vector3D g1 = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //シュートのターゲット
     public bririlin.unity.m3d4.util3d.Vector3D shoot_goalPos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //マップ上でのマップチップナンバー
     public int[] address_;
     
     //画面位置
     public int[] screen_pos_;
     
     //画面影画面位置
     public int[] screen_shadowPos_;
     
     //カメラ対応の画面位置
     public int[] camera_pos_;
     
     //カメラ対応の画面位置
     private int[] camera_pos_shadow = new int[2];
     
     //カメラ対応の画面位置(static)
     private int[] camera_pos_staticRender = new int[2];
     
     //カメラ対応の画面位置(static)
     private int[] camera_pos_shadow_staticRender = new int[2];
     
     //カメラ対応の画面位置(ドライブ)
     private int[] camera_pos_dribble = new int[2];
     
     //シュートコースの抽選用
     private int[] rand_cos = new int[3];
         
     //ボールの速度値
     public float v_len_;
     
     //パスモード
     public int pass_mode_;
     
     //シュートモード
     public int shoot_mode_;
     
     //フラグ
     public int flag_;
     
     //ステート
     public int state_;
     
     //ステートカウンタ
     public int stateCnt_;
     
     //オーナー
     public Player owner_;
     
     //ラストオーナー
     public Player lastOwner_;
     
     //受け取りウエイト
     public int receive_wait;
     
     /// <summary>
     /// Frames of receive block that the parameterless SetReceiveWait sets. With 6, the kicker's
     /// team may receive again after four Update calls and everyone after six.
     /// </summary>
     public static int RECEIVE_WAIT_MIN = 6;
     
     //バウンド数
     public int boundNum_;
     
     //ゴールインチェック用
     public int chInGoal_;
     
     //ローテーションチェック用
     public int rotate_;
    
     /// <summary>
     /// Length of savePos_, so SetSavePos predicts at most 300 steps. If the flight has not come
     /// down by then, fallPos_ and fallTime_ keep the values from the previous prediction.
     /// </summary>
     public const int SAVENUM_MAX = 300;
     
     //savepos間隔
     public const int SAVEPOS_RATE = 4;
     
     //指定プレイヤーにターゲット合わせている場合のpid
     public const int TARGETPID_NONE = -1;
     
     //トラップ可能な高さ
     public const float TRAP_ABLE_H = 20;

     //座標保存用
     public bririlin.unity.m3d4.util3d.Vector3D[]  savePos_ = new bririlin.unity.m3d4.util3d.Vector3D[SAVENUM_MAX];
     
     //チェック用
     public int frameNum_;
     
     //チェック用
     public bririlin.unity.m3d4.util3d.Vector3D saveV_ = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //チェック用
     public bririlin.unity.m3d4.util3d.Vector3D saveA_ = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //チェック用
     public int savePosFrame_;
     
     //余った画面外処理する為のｘ軸座標
     public const float DISPOUT_LEN = 80;
     
     //縦座標のbufferデータ
     public const int SAVEPOS_SIZE = 10;
     
     //保存用
     public int fallTime_;
     
     //転がり予測位置
     public bririlin.unity.m3d4.util3d.Vector3D[] gPass_savePos;
     
     //トーンチェック用
     public bririlin.unity.m3d4.util3d.Vector3D old_pos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //ブロック用
     public bririlin.unity.m3d4.util3d.Vector3D temp_pos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //ブロック用
     public int[] temp_spos = new int[2];
     
     //ブロック用
     public bririlin.unity.m3d4.util3d.Vector3D temp_gPass_savePos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //ブロック用
     public int targetPId;
         
     //キーパー保持時のオフセット
     public static readonly int[][][] SAVING_OFF = new int[][][] {
         new int[][] { 
             new int[] { -5 , -9 },
             new int[] { 2 , -12 },
             new int[] { 7 , 0 },    
         },
         new int[][] { 
             new int[] { -8 , -8 },
             new int[] { -1 , -12 },
             new int[] { 7 , 0 },    
         }    
     };

     //ダイレクトのヒット位置用
     public bririlin.unity.m3d4.util3d.Vector3D directHeadPos_ = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //パス用
     public static bririlin.unity.m3d4.util3d.Vector3D passSpacePos_disp = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //シュートチェック用
     private static int DEBUG_KIBK_OPPOSITION_CNT = 0;
     
     /// <summary>
     /// Static scratch vectors shared by every Ball instance. SetShoot fills vec1, vec2, vec3 and
     /// vec_GK with the vectors from the ball to the two goal reference points, to the goal line
     /// straight ahead, and to the opposing keeper.
     /// </summary>
     private static bririlin.unity.m3d4.util3d.Vector3D vec1 = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D vec2 = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D vec3 = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D vec_GK = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D vec_sc_nor = new bririlin.unity.m3d4.util3d.Vector3D();
     
     /// <summary>
     /// Result array that GetHeadHitIndex reuses. Callers get the same instance on every call, so
     /// they must read it before the next call.
     /// </summary>
     private static int[] directHitIndex = new int[2];
     
     /// <summary>
     /// Scratch vectors for GetBallChasePlayerGoPos. That method returns t_iPos2 itself, so the
     /// returned vector changes on the next call.
     /// </summary>
     private static bririlin.unity.m3d4.util3d.Vector3D t_ap = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D t_ab = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D t_iPos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D t_iPos2 = new bririlin.unity.m3d4.util3d.Vector3D();
     
     /// <summary>
     /// GetThoughPassPos returns this shared instance, which is why SetPassData copies it into
     /// temp_pos and passSpacePos_disp straight away.
     /// </summary>
     private static bririlin.unity.m3d4.util3d.Vector3D thoughPassPos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     private static bririlin.unity.m3d4.util3d.Vector3D temp_thoughPassPos = new bririlin.unity.m3d4.util3d.Vector3D();
     
     //初期化
     public virtual void  Init()
     {
         // Caches the shared singletons. Update, Draw and the kick methods use udat_ and apdat_
         // without null checks, so Init must run first.
         apdat_ = main.AppData.GetInstance();
         udat_ = UserData.GetInstance();
         canvas_ = bririlin.unity.ui.Canvas.GetInstance();
   
         frame_ = 0;
         direct_ = 0;
         // Fresh vectors on every call, so a reference kept from an earlier Init no longer follows
         // the ball.
         pos_ = new bririlin.unity.m3d4.util3d.Vector3D();
         shadowPos_ = new bririlin.unity.m3d4.util3d.Vector3D();
         fallPos_ = new bririlin.unity.m3d4.util3d.Vector3D();
         receiverPos_ = new bririlin.unity.m3d4.util3d.Vector3D();
         lineOutPos_ = new bririlin.unity.m3d4.util3d.Vector3D();
         v_ = new bririlin.unity.m3d4.util3d.Vector3D();
         a_ = new bririlin.unity.m3d4.util3d.Vector3D();
         address_ = new int[2];
         screen_pos_ = new int[2];
         screen_shadowPos_ = new int[2];
         camera_pos_ = new int[2];
         flag_ = 0;
        
         state_ = 0;
         stateCnt_ = 0;
        
         owner_ = null;
         lastOwner_ = null;
        
         // Both receive bits start on, so any player can take the ball at once.
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_ANIME);
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_RECEIVABLE);
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_RECEIVABLE_MYTEAM);
         
         rotate_ = 0;
         boundNum_ = 0;
        
         //セーブポスの初期化
         savePos_ = new bririlin.unity.m3d4.util3d.Vector3D[Ball.SAVENUM_MAX];
         // Each slot gets its own vector because SetSavePos writes into the slots with Set instead
         // of replacing them.
         for (int i = 0; i < savePos_.Length; i++)
         {
             savePos_[i] = new bririlin.unity.m3d4.util3d.Vector3D();   
         }
         
         saveV_ = new bririlin.unity.m3d4.util3d.Vector3D();
         saveA_ = new bririlin.unity.m3d4.util3d.Vector3D();
         
         savePosFrame_ = 0;

         //ドライブ用
         gPass_savePos = new bririlin.unity.m3d4.util3d.Vector3D[Ball.SAVEPOS_SIZE];
         // Holds SAVEPOS_SIZE predicted rolling positions, which Update refreshes while the ball
         // is on the ground.
         for (int i = 0; i < gPass_savePos.Length; i++)
         {
             gPass_savePos[i] = new bririlin.unity.m3d4.util3d.Vector3D();   
         }
         
         // TARGETPID_NONE (-1) means no receiver has been chosen.
         targetPId = TARGETPID_NONE;
     }
     
     //更新処理
     public bool  Update()
     {
         // Nothing moves on the penalty result screen. Update returns false on every path.
         if (udat_.gm_.state_ == UserData.GAMESTATE_PKB_RESULT)
         {
             return false;
         }
          
         // The modulo keeps frame_ between 0 and Int32.MaxValue - 1: the largest stored value plus
         // one equals MaxValue, which wraps to 0 instead of overflowing.
         frame_ = (frame_ + 1) % System.Int32.MaxValue;
        
         bool ok_centering = bririlin.unity.util.BitUtil.Check(flag_, FLG_CENTERING);
         
         // old_pos is the position before this frame's move. The goal-frame tests below compare it
         // with pos_ to detect crossings.
         old_pos.Set(pos_);
        
         int enviMode = GetEnviMode();
         
         // A held ball copies its owner's position. At kickoff only the owner's x is taken, so y
         // and z are zero.
         if (owner_ != null)
         {
             //ピッチに立つ
             if (udat_.gm_.state_ == UserData.GAMESTATE_KICKOFF_0 || udat_.gm_.state_ == UserData.GAMESTATE_KICKOFF_1)
             {
                 pos_.Set(owner_.pos_.x_, 0, 0);
             }
             else
             {
                 pos_.Set(owner_.pos_);
             }
         }
         else
         {
             // A free ball moves one step. savePosFrame_ is passed before it is incremented, so
             // the live step uses the same frame index as the savePos_ entry SetSavePos computed
             // for it.
             Update_move(pos_, v_, a_, savePosFrame_, ok_centering, fallTime_);
             savePosFrame_ = (savePosFrame_ + 1) % System.Int32.MaxValue;
        
             // v_len_ is the horizontal speed only; the vertical speed is left out.
             v_len_ = (float)(Mathf.Sqrt(v_.x_ * v_.x_ + v_.z_ * v_.z_));
             // Same ground test as Update_move: no gravity, no vertical speed, or height at or
             // below zero. Only then is the rolling path predicted.
             if (a_.y_ == 0 || v_.y_ == 0 || pos_.y_ <=0)
             {
                 //バウンド時もセット
                 float cnx = v_.x_;
                 float cnz = v_.z_;
                 
                 // Rolls a copy forward from the current position: slot 0 is the present, and each
                 // later slot applies the damping factors for frame savePosFrame_ + i and adds the
                 // damped velocity. This matches Update_move's ground branch without changing v_.
                 gPass_savePos[0].Set(pos_);
                 temp_gPass_savePos.Set(pos_);
                 for (int i = 1; i < gPass_savePos.Length; i++)
                 {
                     float change_x = GameUtil.RateConvert(savePosFrame_ + i, 0, Ball.CLEAR_DISY, Ball.ENVI_DATA[enviMode][ENVIIDX_G_X_ST], Ball.ENVI_DATA[enviMode][ENVIIDX_G_X_END],true);
                     float change_z = GameUtil.RateConvert(savePosFrame_ + i, 0, Ball.CLEAR_DISY, Ball.ENVI_DATA[enviMode][ENVIIDX_G_Z_ST], Ball.ENVI_DATA[enviMode][ENVIIDX_G_Z_END],true);
                     
                     cnx *= change_x;
                     cnz *= change_z;
                     temp_gPass_savePos.x_ += cnx;
                     temp_gPass_savePos.z_ += cnz;
                     gPass_savePos[i].Set(temp_gPass_savePos);
                 }
             }
         }
        
         // Counts down the receive wait. At 2 the kicker's team may receive again; at 0 or below
         // everybody may. Once the count is below zero, this block is skipped.
         if (receive_wait >= 0)
         {
             receive_wait--;
             if (receive_wait == 2)
             {
                 flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_RECEIVABLE_MYTEAM);
             }
             else if (receive_wait <= 0)
             {
                 flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_RECEIVABLE);
             }
         }
        
         // Bounce: the ball went below the ground this frame.
         if (pos_.y_ < 0)
         {
             //バウンド数カウントアップ
             boundNum_++;
        
             // Mirrors the part below the ground back above it; for example y = -3 becomes 3.
             pos_.y_ *= - 1;
             
             // Vertical speed flips sign and is scaled by the ENVIIDX_B_Y column, so with
             // ENVIMODE_NORMAL a downward -5 becomes 2.5. Horizontal speed is scaled by the B_X
             // and B_Z columns.
             v_.y_ = - v_.y_ * Ball.ENVI_DATA[enviMode][ENVIIDX_B_Y];
             v_.x_ = v_.x_ * Ball.ENVI_DATA[enviMode][ENVIIDX_B_X];
             v_.z_ = v_.z_ * Ball.ENVI_DATA[enviMode][ENVIIDX_B_Z];
             
             // Horizontal acceleration, such as the deceleration set for crosses, ends at the
             // first bounce.
             a_.x_ = 0;
             a_.z_ = 0;
        
             SetPassMode(PASSMODE_NONE);
             SetShootMode(SHOOTMODE_NONE);
            
             // A weak rebound (upward speed under 0.6) or a fourth bounce stops the ball through
             // SetStop. Otherwise the new arc is predicted again, so fallPos_ and receiverPos_
             // follow the bounce.
             if ((System.Math.Abs(v_.y_) < 0.6f) || boundNum_ >= 4)
             {
                 SetStop();   
             }
             else
             {
                 SetSavePos(pos_, v_, a_);
             }
            
             // Far past the pitch lines (x ±450, z ±900), the ball is hidden and frozen.
             if (pos_.x_ < -530 || pos_.x_ > 530 || pos_.z_ > 980 || pos_.z_ < -980)
             {
                 flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_NOTDISP);
                 v_.Set(0,0,0);
                 a_.Set(0,0,0);
             }
             
             // Any bounce opens the ball to both teams at once.
             receive_wait = 0;
             flag_ = bririlin.unity.util.BitUtil.On(flag_, Ball.FLG_RECEIVABLE_MYTEAM);
             flag_ = bririlin.unity.util.BitUtil.On(flag_, Ball.FLG_RECEIVABLE);
         }
         
         // The same wide-bounds stop, applied to a ball that is not in a lofted flight.
         if (! bririlin.unity.util.BitUtil.Check(flag_, FLG_JAMP))
         {
             if (pos_.x_ < -530 || pos_.x_ > 530 || pos_.z_ > 980 || pos_.z_ < -980)
             {
                 flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_NOTDISP);
                 v_.Set(0,0,0);
                 a_.Set(0,0,0);
             }
         }
        
        
         bool ch_y_goal = false;
         bool ch_x_goal = false;
        
         // chInGoal_ stays 2 unless the ball is found inside a goal below height 21 this frame. It
         // is then 0 for the negative-z goal and 1 for the positive-z goal.
         chInGoal_ = 2;
        
         // Goal-frame handling runs only past the goal lines at z ±900.
         if (pos_.z_ > 900 || pos_.z_ < - 900)
         {
             bool ch_x = false;
             bool ch_y = false;
             bool ch_z = false;
                
            //ゴールバー判断  
            if (pos_.y_ < 26)
            {
                //チェック用
                if ((Map.GOAL1_GLOBAL_POS[0].x_ + 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[0].x_ + 11 - pos_.x_) <= 0)
                {
                    // The product (a - old)(a - new) is at most zero when the plane x = a lies
                    // between the last and the current x, meaning the ball crossed or touched the
                    // side netting. The ball is put back 1 unit on the side it came from. The x
                    // values of GOAL1's reference points are used for both goals.
                    if (old_pos.x_ < Map.GOAL1_GLOBAL_POS[0].x_ + 11)
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ + 11 - 1;
                    }
                    else
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ + 11 + 1;
                    }
                
                    // ch_x_goal triggers the damping of vertical motion after the goal tests.
                    ch_x_goal = true;
                }
            
                //チェック用
                if ((Map.GOAL1_GLOBAL_POS[2].x_ - 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[2].x_ - 11 - pos_.x_) <= 0)
                {
                    if (old_pos.x_ > Map.GOAL1_GLOBAL_POS[2].x_ - 11)
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ - 11 + 1;
                    }
                    else
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ - 11 - 1;
                    }
                
                    ch_x_goal = true;
                }
            }
            
            //ゴールバー判断
            if (pos_.x_ >= Map.GOAL1_GLOBAL_POS[0].x_ + 11 &&
                pos_.x_ <= Map.GOAL1_GLOBAL_POS[2].x_ - 11)
            {
                // ch_x means the ball is between the inner faces of the goal sides, 11 units
                // inside the GOAL1 x points.
                ch_x = true;
            }
                
            if (ch_x)
            {
                //ゴールバー判断
                if (pos_.y_ < 26)
                {
                    //チェック用
                    if ((Map.GOAL2_GLOBAL_POS[2].z_ - 11 - old_pos.z_) * (Map.GOAL2_GLOBAL_POS[2].z_ - 11 - pos_.z_) <= 0)
                    {
                        // Crossing the back of either goal below height 26 keeps the ball 1 unit
                        // inside the net.
                        pos_.z_ = Map.GOAL2_GLOBAL_POS[2].z_ - 11 - 1;
                        ch_x_goal = true;
                    }
                    
                    //チェック用
                    if ((Map.GOAL1_GLOBAL_POS[2].z_ + 11 - old_pos.z_) * (Map.GOAL1_GLOBAL_POS[2].z_ + 11 - pos_.z_) <= 0)
                    {
                        pos_.z_ = Map.GOAL1_GLOBAL_POS[2].z_ + 11 + 1;
                        ch_x_goal = true;
                    }
                }
            
                //ゴールバー判断
                if (pos_.z_ >= 900 && pos_.z_ <= Map.GOAL2_GLOBAL_POS[2].z_ - 11)
                {
                    // ch_z means the ball is inside the depth of a goal, from the line at ±900 to
                    // 11 units short of the back.
                    ch_z = true;
                }
            
                //ゴールロープ
                if (pos_.z_ <= -900 && pos_.z_ >= Map.GOAL1_GLOBAL_POS[2].z_ + 11)
                {
                    ch_z = true;
                }
            
                if (ch_z)
                {
                    //チェック用
                    if ((21 - old_pos.y_) * (21 - pos_.y_) <= 0)
                    {
                        // Crossbar at height 21: a ball crossing it from above is set to 22, and
                        // one crossing from below to TRAP_ABLE_H (20). This stops the ball passing
                        // through the bar between two frames.
                        if (old_pos.y_ > 21)
                        {
                            pos_.y_ = 22;
                        }
                        else
                        {
                            pos_.y_ = Ball.TRAP_ABLE_H;
                        }
                    }
                
                    // Below the bar and inside the goal counts as in.
                    if (pos_.y_ < 21)
                    {
                        if (pos_.z_ < 0)
                        {
                            chInGoal_ = 0;
                        }
                        else
                        {
                            chInGoal_ = 1;
                        }
                    }
                
                    if (pos_.y_ < 21)
                    {
                        // Goals count only outside the ball test mode. During a penalty shot the
                        // PK phase moves to the goal phase; in open play the state switches to
                        // GAMESTATE_GOAL.
                        if (form.SoccerForm.DEBUG_BALLTEST_MODE == 0)
                        {
                            if (udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
                            {
                                if (udat_.gm_.pkbPhase_ == UserData.PKBPHASE_PK1_SHOOT)
                                {
                                    udat_.gm_.ChangePKBPhase(UserData.PKBPHASE_PK1_GOAL);
                                }
                            }
                            else if (udat_.gm_.state_ == UserData.GAMESTATE_PLAY)
                            {
                                //トレジャー判断
                                if (udat_.ball_.lastOwner_ != null)
                                {
                                    // A goal gives treasure only when the last toucher has p_id_
                                    // TEAM_MYP_ID and lacks the FLG_ARUAMISSION_RCVOK bit. The
                                    // match counters go up and getTresureNumCnt_ restarts at 0.
                                    Player cp = udat_.ball_.lastOwner_;
                                    if (cp.p_id_ == UserData.TEAM_MYP_ID &&  ! bririlin.unity.util.BitUtil.Check(cp.GetPlayerData().flag_, form.PlayerForm.FLG_ARUAMISSION_RCVOK))
                                      {
                                          apdat_.AddEffectGetTresure(cp.GetPlayerData().uid_, 15);
                                          cp.GetPlayerData().matchTresureNum_++;
                                          udat_.gm_.getTresureNum_++;
                                          udat_.gm_.getTresureNumCnt_ = 0;
                                      } 
                                }
                                udat_.gm_.ChangeState(UserData.GAMESTATE_GOAL);
                            }
                        }
                    }
                }
            }
                
            //ポール判断
            if (pos_.y_ < 21)
            {
                //チェック用
                if ((Map.GOAL1_GLOBAL_POS[0].x_ - 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[0].x_ - 11 - pos_.x_) <= 0)
                {
                    // Same crossing test against the outer faces of the posts, 11 units outside
                    // the GOAL1 x points, below height 21.
                    if (old_pos.x_ < Map.GOAL1_GLOBAL_POS[0].x_ - 11)
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ - 11 - 1;
                    }
                    else
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[0].x_ - 11 + 1;
                    }
                }
                
                //チェック用
                if ((Map.GOAL1_GLOBAL_POS[2].x_ + 11 - old_pos.x_) * (Map.GOAL1_GLOBAL_POS[2].x_ + 11 - pos_.x_) <= 0)
                {
                    if (old_pos.x_ > Map.GOAL1_GLOBAL_POS[2].x_ + 11)
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ + 11 + 1;
                    }
                    else
                    {
                        pos_.x_ = Map.GOAL1_GLOBAL_POS[2].x_ + 11 - 1;
                    }
                }
            }
                
            //ポール判断
            if (pos_.x_ <= Map.GOAL1_GLOBAL_POS[0].x_ - 11 || pos_.x_ >= Map.GOAL1_GLOBAL_POS[2].x_ + 11)
            {
                // ch_y means the ball is outside the posts of the goal mouth.
                ch_y = true;
            }
            
            //外へ
            if (old_pos.z_ <= 900 || old_pos.z_ >= - 900)
            {
                // Wide of the posts below height 21, or between the posts at heights 21 to 32, the
                // ball rebounds into play instead of counting as out. && binds before ||.
                if (! ch_x && !ch_y && pos_.y_ < 21 || ch_x && pos_.y_ >= 21 && pos_.y_ < 32)
                {
                    if (udat_.gm_.state_ == UserData.GAMESTATE_PLAY || udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
                    {
                        ch_y_goal = true;
                        
                        if (pos_.z_ > 0)
                        {
                            // Reflects the ball back over the line and clamps it. z = 910 gives
                            // 890. A reflected value of 899 or more is held at 899 (or -899 at the
                            // other end), and the int cast drops any fraction.
                            pos_.z_ = 900 + (900 - pos_.z_);
                            pos_.z_ = main.AppData.ClampMax((int) pos_.z_, 899);
                        }
                        else
                        {
                            pos_.z_ = - 900 + (- 900 - pos_.z_);
                            pos_.z_ = main.AppData.ClampMin((int) pos_.z_, - 899);
                        }
                     
                        // The rebound halves the horizontal speed and reverses z; v_.z_ 8 becomes
                        // -4.
                        v_.x_ = v_.x_ * 50 / 100;
                        v_.z_ = - v_.z_ * 50  / 100;
                     
                        // ChGravity stops the rebound from floating by raising weak gravity to
                        // MIN_AY. The flight is then predicted again, and the target and modes are
                        // cleared.
                        ChGravity();
                     
                        SetSavePos(pos_, v_, a_);
                     
                        targetPId = TARGETPID_NONE;
                     
                        SetPassMode(PASSMODE_NONE);
                        SetShootMode(SHOOTMODE_NONE);
                     
                        flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_SHOOT);
                        flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_CENTERING);
                     
                        apdat_.PlaySe(7);
                     
                        if (udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
                        {
                            if (udat_.gm_.pkbPhase_ == UserData.PKBPHASE_PK1_SHOOT)
                            {
                                udat_.gm_.ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
                            }
                        }
                     
                        // Starts the standard receive wait after the rebound.
                        SetReceiveWait();
                    }
                }
            }
         }
        
         //ポールとの処理
         if (ch_x_goal)
         {
             // After the ball hits the goal frame, vertical speed and gravity lose 10%. Gravity is
             // then held at -0.1 or stronger, so the ball still falls; a ball with no gravity gets
             // -0.1.
             v_.y_ = v_.y_ * 0.9f;
             a_.y_ = a_.y_ * 0.9f;
        
             if (a_.y_ > - 0.1f)
             {
                 a_.y_ = - 0.1f;
             }
         }
         
         //場外判断
         if (udat_.gm_.state_ == UserData.GAMESTATE_PLAY || udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
         {
             // Line-outs are judged only in open play or during a penalty shot, and only outside
             // the ball test mode.
             if (form.SoccerForm.DEBUG_BALLTEST_MODE == 0)
             {
                 bool ch_lineOutLR = false;
                 
                 if (pos_.x_ < - 450)
                 {
                     // With DEBUG_WALLREFRECT set, the line acts as a wall that reflects the
                     // position and x speed. Otherwise the exit point goes into lineOutPos_ for
                     // the restart decision below.
                     if (form.SoccerForm.DEBUG_WALLREFRECT == 1)
                     {
                         pos_.x_ = - 450 + (- 450 - pos_.x_);
                         v_.x_ *= - 1;
                     }
                     else
                     {
                         lineOutPos_.Set(pos_);
                     }
                     ch_lineOutLR = true;   
                 }
                
                 if (pos_.x_ > 450)
                 {
                     if (form.SoccerForm.DEBUG_WALLREFRECT == 1)
                     {
                         pos_.x_ = 450 + (450 - pos_.x_);
                         v_.x_ *= - 1;
                     }
                     else
                     {
                         lineOutPos_.Set(pos_);
                     }
                     ch_lineOutLR = true;   
                 }
        
                 if (pos_.z_ > 900)
                 {
                     if (form.SoccerForm.DEBUG_WALLREFRECT == 1)
                     {
                         pos_.z_ = 900 + (900 - pos_.z_);
                         v_.z_ *= - 1;
                     }
                     else
                     {
                         lineOutPos_.Set(pos_);
                     }
                     ch_lineOutLR = true;   
                 }
                
                 if (pos_.z_ < - 900)
                 {
                     if (form.SoccerForm.DEBUG_WALLREFRECT == 1)
                     {
                         pos_.z_ = - 900 + (- 900 - pos_.z_);
                         v_.z_ *= - 1;
                     }
                     else
                     {
                         lineOutPos_.Set(pos_);
                     }
                     ch_lineOutLR = true;   
                 }
                 
                 // A rebound already handled above (ch_y_goal) does not also count as out.
                 if (ch_lineOutLR)
                 {
                   if (! ch_y_goal)
                   {
                     if (form.SoccerForm.DEBUG_BALLTEST_MODE == 0)
                     {
                         if (form.SoccerForm.DEBUG_WALLREFRECT == 1)
                         {
                             //チェック用途
                             ChGravity();
                    
                             SetSavePos(pos_, v_, a_);
                    
                             targetPId = TARGETPID_NONE;
                         }
                         else if (lineOutPos_.z_ < (- 900) || lineOutPos_.z_ > 900)
                         {
                             //ゴールキック、コーナーキックとなる
                             int lineOutH;
                             // The restart depends on where the ball left and who touched it last.
                             // lineOutH is +1 past z 900 and -1 past -900; passH is +1 when the
                             // last toucher (or the owner, if there is none) is TEAM_G1. A product
                             // of -1 gives a goal kick: for example TEAM_G1 out at -900 gives 1 *
                             // -1.
                             if (lineOutPos_.z_ > 900)
                             {
                                 //上
                                 lineOutH = 1;
                             }
                             else
                             {
                                 //下
                                 lineOutH = - 1;
                             }
                                    
                             int passH = - 1;
                             if (lastOwner_ != null)
                             {
                                 if (lastOwner_.team_id_ == UserData.TEAM_G1)
                                 {
                                     //パサーが下
                                     passH = 1;
                                 }
                             }
                             else
                             {
                                 if (owner_ != null)
                                 {
                                     if (owner_.team_id_ == UserData.TEAM_G1)
                                     {
                                         //パサーが下
                                         passH = 1;
                                     }
                                 }
                             }
                                    
                             // During a penalty shot, the ball going out only ends the shot phase.
                             if (udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
                             {
                                 if (udat_.gm_.pkbPhase_ == UserData.PKBPHASE_PK1_SHOOT)
                                 {
                                     udat_.gm_.ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
                                 }
                             }
                             else if (lineOutH * passH == - 1)
                             {
                                 udat_.gm_.ChangeState(UserData.GAMESTATE_GOALKICK);
                             }
                             else
                             {
                                 udat_.gm_.ChangeState(UserData.GAMESTATE_CORNERKICK);
                             }
                         }
                         else if (udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
                         {
                             if (udat_.gm_.pkbPhase_ == UserData.PKBPHASE_PK1_SHOOT)
                             {
                                 udat_.gm_.ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
                             }
                         }
                         else
                         {
                             //スローインとなる
                             udat_.gm_.ChangeState(UserData.GAMESTATE_THROWIN);
                         }
                     }
                   }
                 }
             }
         }
         
         // Refreshes the map cell and screen positions. The shadow copies only x and z, so it
         // keeps its own y.
         Camera.ConvertGlobalToAddress(pos_, address_);
         Camera.ConvertGlobalToScreen(pos_, screen_pos_);
         shadowPos_.x_ = pos_.x_;
         shadowPos_.z_ = pos_.z_;
         Camera.ConvertGlobalToScreen(shadowPos_, screen_shadowPos_);
         
         //PKのボールが止まったかチェック
         if (udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1 && udat_.gm_.pkbPhase_ == UserData.PKBPHASE_PK1_SHOOT)
         {
             // A penalty shot ends once the ball has almost stopped horizontally with |v_.y_|
             // under 3, or once it is hidden.
             if (System.Math.Abs(v_.x_) < 0.1f && System.Math.Abs(v_.y_) < 3 && System.Math.Abs(v_.z_) < 0.1f)
             {
                 udat_.gm_.ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
             }
             else if (bririlin.unity.util.BitUtil.Check(flag_, FLG_NOTDISP))
             {
                 udat_.gm_.ChangePKBPhase(UserData.PKBPHASE_PK1_WAIT);
             }
         }
        
         return false;
     }
     
     //重力値をセットする
     public void  ChGravity()
     {
         // Applies only to a ball in the air with gravity. Gravity weaker than MIN_AY (-0.4), for
         // example -0.25, becomes -0.4; a stronger value such as -0.6 is left alone.
         if (a_.y_ != 0 && pos_.y_ > 0)
         {
             if (a_.y_ < MIN_AY)
             {
             }
             else
             {
                 a_.y_ = MIN_AY;   
             }
         }
     }

     //ステートを変更
     public void ChangeState(int next_state)
     {
         // Resets both counters so state code starts from frame 0. Draw's spin animation also uses
         // frame_, so it restarts too.
         state_ = next_state;    
         stateCnt_ = 0;
         frame_ = 0;
     }
     
     //ドロー
     public void  Draw(bririlin.unity.ui.Graphics g)
     {
         // A hidden ball is not drawn.
         if (bririlin.unity.util.BitUtil.Check(flag_, FLG_NOTDISP))
         {
             return ;
         }

         // camera_pos_ and camera_pos_shadow place the sprites; the _staticRender versions decide
         // draw order.
         Camera.ConvertGlobalToCamera(pos_, camera_pos_);
         Camera.ConvertGlobalToCamera(shadowPos_, camera_pos_shadow);
         
         Camera.ConvertGlobalToCamera_staticRender(pos_, camera_pos_staticRender);
         Camera.ConvertGlobalToCamera_staticRender(shadowPos_, camera_pos_shadow_staticRender);
         
         // Draw priority follows the shadow's static-camera y, so objects lower on screen are
         // drawn in front. Later steps shift it by a few units.
         int priority = - 100 + camera_pos_shadow_staticRender[1];
         bool isFront = true;
         
         // Default two-picture spin: frames 0-5 show picture 0 and frames 6-11 show picture 1.
         int picNum = frame_ % 12 / 6;
         
         // While held in open play, the ball sways around the owner. The direction table gives the
         // offsets, the owner's speed chooses between its rows, and ballDribbleTime_ drives the
         // sway.
         if (owner_ != null && udat_.gm_.state_ == UserData.GAMESTATE_PLAY)
         {
             pos_.Set(owner_.pos_);
             direct_ = owner_.direct_;
             
             if (bririlin.unity.util.BitUtil.Check(owner_.flag2_, Player.FLG2_SEB_H_ROULETTE))
             {
                 // During this roulette move the facing cycles through the four directions:
                 // sebCnt_, counted in steps of SEB_H_ROULETTE_ONEF, is added to seb_direct modulo
                 // 4.
                 int rouletteTime = owner_.sebCnt_ % Player.SEB_H_ROULETTE_ANIME / Player.SEB_H_ROULETTE_ONEF;
                 int seb_direct = owner_.seb_direct;
                 direct_ = (seb_direct + rouletteTime) % 4;
                 
                 //ドライブ減衰させる
                 owner_.ballDribbleTime_ = 0;
             }

             // speedRate is the owner's horizontal speed passed to RateConvert with the ranges
             // 0..HEAD_HIT_LEN and 0..100. The starting value of 50 is overwritten.
             float speedRate = 50;
             float owner_v_len = System.Math.Abs((float) Mathf.Sqrt(owner_.v_.x_ * owner_.v_.x_ + owner_.v_.z_ * owner_.v_.z_));
             speedRate = GameUtil.RateConvert(owner_v_len, 0.0f, Ball.HEAD_HIT_LEN, 0, 100, true);
             
             // Rows 0/1 and rows 2/3 of DRIBBLE_DIRECT_DIS for the current direction each give one
             // offset, picked by speedRate. For direction 0, the x start uses endpoints 1 and 2
             // and the x end uses 3 and 12.
             int DRIBBLE_DIRECT_DIS_ST_x = (int)GameUtil.RateConvert(speedRate, 0, 100, DRIBBLE_DIRECT_DIS[direct_][0][0], DRIBBLE_DIRECT_DIS[direct_][1][0], true);
             int DRIBBLE_DIRECT_DIS_END_x = (int)GameUtil.RateConvert(speedRate, 0, 100, DRIBBLE_DIRECT_DIS[direct_][2][0], DRIBBLE_DIRECT_DIS[direct_][3][0], true);
            
             int DRIBBLE_DIRECT_DIS_ST_z = (int)GameUtil.RateConvert(speedRate, 0, 100, DRIBBLE_DIRECT_DIS[direct_][0][1], DRIBBLE_DIRECT_DIS[direct_][1][1], true);
             int DRIBBLE_DIRECT_DIS_END_z = (int)GameUtil.RateConvert(speedRate, 0, 100, DRIBBLE_DIRECT_DIS[direct_][2][1], DRIBBLE_DIRECT_DIS[direct_][3][1], true);
            
             // time runs from 0 to 15, and |time - 8| goes 8, 7, ..., 0, ..., 7. The offset
             // therefore moves from the start value to the end value and back once per 16-frame
             // DRIBBLE_DIRECT_CYCLE.
             int time = owner_.ballDribbleTime_ % DRIBBLE_DIRECT_CYCLE;
             int val_x =  GameUtil.RateConvert(System.Math.Abs(time - DRIBBLE_DIRECT_CYCLE/2), DRIBBLE_DIRECT_CYCLE/2, 0, DRIBBLE_DIRECT_DIS_ST_x, DRIBBLE_DIRECT_DIS_END_x, true);
             int val_z =  GameUtil.RateConvert(System.Math.Abs(time - DRIBBLE_DIRECT_CYCLE/2), DRIBBLE_DIRECT_CYCLE/2, 0, DRIBBLE_DIRECT_DIS_ST_z, DRIBBLE_DIRECT_DIS_END_z, true);
             
             int dribble_x = val_x;
             int dribble_z = val_z;
             
             camera_pos_dribble[0] = dribble_x;
             camera_pos_dribble[1] = dribble_z;
             
             // The sway is added to the ball, to its shadow and to the static position used for
             // priority.
             camera_pos_[0] += dribble_x; 
             camera_pos_[1] += dribble_z; 
             camera_pos_shadow[0] += dribble_x; 
             camera_pos_shadow[1] += dribble_z; 

             camera_pos_staticRender[0] += dribble_x; 
             camera_pos_staticRender[1] += dribble_z; 
             
             // rotate_ is recomputed only when it is unset or at the start of a sway cycle, so the
             // spin rate never changes in the middle of a cycle.
             if (rotate_ == 0 || time == 0)
             {
                 rotate_ = (int)GameUtil.RateConvert(speedRate, 0, 100, Ball.DRIBBLE_DIRECT_ROTATETIME_MIN, Ball.DRIBBLE_DIRECT_ROTATETIME_MAX, true);
             }
             
             //ドライブ質感
             picNum = frame_ % (rotate_ * 4) / rotate_;
             
             // The dribble spin picNum = frame_ % (rotate_*4) / rotate_ gives 0..3; with rotate_
             // 8, frames 0-7 show 0 and frames 24-31 show 3. Here priority follows the swaying
             // ball instead of the shadow.
             priority = - 100 + camera_pos_staticRender[1];
         }
         
         // In set pieces and penalty states the ball is drawn without spinning.
         if (udat_.gm_.state_ == UserData.GAMESTATE_KICKOFF_0 ||
             udat_.gm_.state_ == UserData.GAMESTATE_KICKOFF_1 || 
             udat_.gm_.state_ == UserData.GAMESTATE_THROWIN ||
             udat_.gm_.state_ == UserData.GAMESTATE_GOALKICK ||
             udat_.gm_.state_ == UserData.GAMESTATE_CORNERKICK ||
             udat_.gm_.state_ == UserData.GAMESTATE_PKB_BREAK ||
             udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_0 ||
             udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
         {
             picNum = 0;
         }
         
         // For a throw-in, the ball is drawn at the THROWIN_OFF offset for the owner's direction
         // and 3 units in front; its shadow is skipped below.
         if (udat_.gm_.state_ == UserData.GAMESTATE_THROWIN && owner_ != null)
         {
             camera_pos_[0] += THROWIN_OFF[owner_.direct_][0];
             camera_pos_[1] += THROWIN_OFF[owner_.direct_][1];
             priority += 3;   
         }
        
         //ヘッドキーパー時の処理
         int before_camera_sebH_off_x = 0; 
         int before_camera_sebH_off_z = 0;
         if (owner_ != null)
         {
             // A keeper holding the ball with SEB_HEAD: for team G2 the ball is drawn one unit
             // behind, for the other team three in front. SAVING_OFF gives a hand offset chosen by
             // team and facing; a facing not listed in either chain keeps index 0.
             if (owner_.seb_ == Player.SEB_HEAD)
             {
                 if (owner_.team_id_ == UserData.TEAM_G2)
                 {
                     priority += - 1;   
                 }
                 else
                 {
                     priority += 3;   
                 }
                
                 int saving_off_t = 0;
                
                 if (owner_.team_id_ == UserData.TEAM_G2)
                 {
                     if (owner_.direct_ == 3)
                     {
                         saving_off_t = 0;
                     }
                     else if (owner_.direct_ == 0)
                     {
                         saving_off_t = 1;
                     }
                     else if (owner_.direct_ == 1)
                     {
                         saving_off_t = 2;
                     }
                 }
                 else
                 {
                     if (owner_.direct_ == 3)
                     {
                         saving_off_t = 0;
                     }
                     else if (owner_.direct_ == 2)
                     {
                         saving_off_t = 1;
                     }
                     else if (owner_.direct_ == 1)
                     {
                         saving_off_t = 2;
                     }
                 }
                
                 before_camera_sebH_off_x = Ball.SAVING_OFF[owner_.team_id_][saving_off_t][0];
                 before_camera_sebH_off_z = Ball.SAVING_OFF[owner_.team_id_][saving_off_t][1];
             }
             else
             {
                 // For other owners, directions 0 and 3 draw the ball one unit behind them, and
                 // directions 1 and 2 one unit in front.
                 if (owner_.direct_ == 0 || owner_.direct_ == 3)
                 {
                     priority--;
                 }
                 else
                 {
                     priority++;
                 }
             }
         }
         
         if (udat_.gm_.state_ != UserData.GAMESTATE_THROWIN || owner_ == null)
         {
             // The shadow goes first, as picture 4 one pixel lower. Then comes the ball with
             // picNum and the keeper hand offset.
             apdat_.InsertGameObject(form.SoccerForm.GAMEOBJ_BALL, 0, priority, (isFront) ?(2):(0), 0, 4, camera_pos_shadow[0], camera_pos_shadow[1] + 1, true, 0);
         }
        
         apdat_.InsertGameObject(form.SoccerForm.GAMEOBJ_BALL, 0, priority, (isFront) ?(2):(0), 0, picNum, camera_pos_[0] + before_camera_sebH_off_x, camera_pos_[1] + before_camera_sebH_off_z, false, 0);
     }
    
     //受け取りメソッド
     public void  ReceiveBall(Player player)
     {
         // Shortcut that keeps the pitch bounds check.
         ReceiveBall(player, false);
     }
     
     //受け取りメソッド
     public void  ReceiveBall(Player player, bool coatOut_ok)
     {
         // The bounds check is skipped only when coatOut_ok is true outside GAMESTATE_PLAY.
         // Otherwise a ball or player on or past the lines cannot take possession. The ball's z
         // test uses >= 900, while the player's uses > 900.
         if (udat_.gm_.state_ == UserData.GAMESTATE_PLAY || ! coatOut_ok)
         {
             if (pos_.z_ >= 900 || pos_.z_ <= - 900 || pos_.x_ <= - 450 || pos_.x_ >= 450)
             {
                 return ;   
             }
                
             if (player.pos_.z_ > 900 || player.pos_.z_ < - 900 || player.pos_.x_ <= - 450 || player.pos_.x_ >= 450)
             {
                 return ;   
             }
         }
         
         // Taking possession: the ball reappears and its horizontal acceleration stops. Player and
         // ball both get their have-ball flags, and the player's hold and dribble timers restart
         // at 0.
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_NOTDISP);
         a_.x_ = 0;
         a_.z_ = 0;
        
         player.flag_ = bririlin.unity.util.BitUtil.On(player.flag_, Player.FLG_HAVEBALL);
         
         player.flag_ = bririlin.unity.util.BitUtil.Off(player.flag_, Player.FLG_DIREFREE);
         
         player.ballHaveTime_ = 0;
         player.ballDribbleTime_ = 0;
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_HAVEBALL);
         owner_ = player;

         // lastOwner_ is still the previous kicker, because ReleaseBall set it. If that player is
         // on the same team, the completed pass is scored for them; the catcher always scores a
         // catch.
         if (lastOwner_ != null && lastOwner_.team_id_ == owner_.team_id_)
         {
             lastOwner_.GetPlayerData().SetActScore(form.PlayerForm.PANEL_ACTSCORE_PASS);
         }

         player.GetPlayerData().SetActScore(form.PlayerForm.PANEL_ACTSCORE_CATCH_BALL);
         
         // Receiving opens the ball to both teams at once and clears all flight flags and the
         // target.
         SetOffReceiveWait();
         
         boundNum_ = 0;

         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_JAMP);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_SHOOT);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_CENTERING);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_PKSHOOT);
         
         targetPId = TARGETPID_NONE;
        
         udat_.gm_.SetBallTeam(player.team_id_);
         
         SetShootMode(SHOOTMODE_NONE);
        
         // The receiving team's Amefto_start runs when there is no previous toucher or when
         // possession changes team. A change of team also clears the short-pass and centering-pass
         // bits.
         if (lastOwner_ == null)
         {
             udat_.teams_[player.team_id_].Amefto_start(true, player);   
         }
         else
         {
             if (owner_.team_id_ != lastOwner_.team_id_)
             {
                 udat_.teams_[player.team_id_].Amefto_start(true, player);   
                 flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_SHORTPASS);
                 flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_CENTERINGPASS);
             }
         }
        
         //ドライブ(インフロント)のみ
         player.SetInitDash();
         
         //ドライブ(フリーラン)のみ
         player.EndFreeRunDash();
     }
     
     //リリースメソッド
     public void  ReleaseBall(Player player)
     {
         // Does nothing unless the ball is held. The owner is kept in lastOwner_ before owner_ is
         // cleared, which ReceiveBall and the line-out code rely on. The receive wait then blocks
         // everyone for RECEIVE_WAIT_MIN frames.
         if (! bririlin.unity.util.BitUtil.Check(flag_, FLG_HAVEBALL))
         {
             return ;
         }
         
         player.flag_ = bririlin.unity.util.BitUtil.Off(player.flag_, Player.FLG_HAVEBALL);
         player.ballHaveTime_ = 0;
        
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_HAVEBALL);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_SHORTPASS);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_CENTERINGPASS);
        
         lastOwner_ = owner_;
         owner_ = null;
        
         SetReceiveWait();
         
         boundNum_ = 0;

         // Records the kicker's id on its team and marks the ball as belonging to no team.
         udat_.teams_[player.team_id_].lastKickeer_ = player.p_id_;

         udat_.gm_.SetBallTeam(UserData.TEAM_NONE);

         player.EndDash();
     }
     
     //受け取りウエイトセット
     public void  SetReceiveWait()
     {
         SetReceiveWait(RECEIVE_WAIT_MIN);
     }
     
     //受け取りウエイトをセットします
     public void  SetReceiveWait(int wait)
     {
         // Both receive bits go off; Update's countdown turns them back on in two stages.
         receive_wait = wait;
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_RECEIVABLE);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_RECEIVABLE_MYTEAM);
     }
     
     //受け取りウエイトをOFFにする
     public void  SetOffReceiveWait()
     {
         // Ends any wait at once. The next Update lowers 0 to -1 and sets FLG_RECEIVABLE again,
         // which is already on.
         receive_wait = 0;
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_RECEIVABLE_MYTEAM);
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_RECEIVABLE);
     }
     
     //
     // パスのデータをセットする
     // player 蹴る人
     // pass_mode パスの種類
     // data1 レシーバーのプレイヤーインデックス 相対マップ位置x
     // data2 相対マップ位置z
     //
     public void  SetPassData(Player player, int pass_mode, int data1, int data2, bool jamp)
     {
         // Works in three stages: choose the aim temp_pos for the pass mode, derive v_ and a_ from
         // the distance and the kicker's pass speed, then set flags, receiver ids and the
         // predicted flight. v_ and a_ start cleared, so a zero-length pass leaves the ball still.
         v_.Set(0, 0, 0);
         a_.Set(0, 0, 0);
        
         Player rp = null;
        
         // For a pass to a team-mate or a throw-in, data1 is the receiver's index in the kicker's
         // team.
         if ((pass_mode == PASSMODE_ALLY) || (pass_mode == PASSMODE_THROWIN))
         {
             rp = udat_.teams_[player.team_id_].players_[data1];
             temp_pos.Set(rp.pos_);
         }
         else if (pass_mode == PASSMODE_SPACE)
         {
             // Through pass: data1 and data2 are map cell coordinates, and the target is blended
             // with the kicker's position. The shared result is copied at once.
             Vector3D spacePos = GetThoughPassPos(player.pos_, data1, data2, true);
             
             temp_pos.Set(spacePos);
             passSpacePos_disp.Set(spacePos);
         }
         else if (pass_mode == PASSMODE_CLEAR)
         {
             //ランダムな位置へクリアする
             temp_pos.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, - 337.5f, 337.5f, true);
             // Clear: a random x within ±337.5 and a random z in the kicker's attacking direction,
             // between att and tt. With the skill SKILLDATA_ROOT_TO_ID[31] equipped, those
             // endpoints are 100 and 390 instead of 0 and 300.
             temp_pos.y_ = 0;
             
             float att = 0;
             float tt = 300;
             if (player.GetPlayerData().IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[31]))
             {
                 att = 100;
                 tt *= 1.3f;
             }
             
             if (player.team_id_ == UserData.TEAM_G2)
             {
                temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, att, tt, true);
             }
             else
             {
                temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, - att, - tt, true);
             }
         }
         else if (pass_mode == PASSMODE_CENTERING || pass_mode == PASSMODE_CENTERING_DIRECTHEAD || pass_mode == PASSMODE_CENTERING_CENTER)
         {
             //ゴールに一番近い位置の味方
             float lenMax = 2147483647;
             // Cross receiver: the team-mate whose squared distance to the attacked goal line
             // centre (x 0, z 900 for G2, -900 otherwise) is smallest. Index 0, the kicker and
             // players flagged FLG_NOTPLAY are skipped. Except in PASSMODE_CENTERING_CENTER, a
             // player on the kicker's side of x = 0 gets 600 added. If nobody qualifies, hit stays
             // 0.
             int hit = 0;
             for (int i = 1; i < udat_.teams_[player.team_id_].players_.Length; i++)
             {
                 if (i == player.p_id_)
                 {
                     continue;
                 }

                 Player p = udat_.teams_[player.team_id_].players_[i];
                 if(bririlin.unity.util.BitUtil.Check(p.flag_, form.PlayerForm.FLG_NOTPLAY))
                 {
                     continue;
                 }

                 float pLen = 0;
                 if (p.team_id_ == UserData.TEAM_G2)
                 {
                     pLen = p.pos_.x_ * p.pos_.x_ + (p.pos_.z_ - 900) * (p.pos_.z_ - 900);
                 }
                 else
                 {
                     pLen = p.pos_.x_ * p.pos_.x_ + (p.pos_.z_ - - 900) * (p.pos_.z_ - - 900);
                 }
                 if (pass_mode != PASSMODE_CENTERING_CENTER && p.pos_.x_ * player.pos_.x_ > 0)
                 {
                     pLen += 600;
                 }
                 
                 if (pLen < lenMax)
                 {
                     lenMax = pLen;
                     hit = i;
                 }
             }
             
             // data1 is overwritten so that the receiver ids set after the flight point to the
             // chosen player.
             data1 = hit;
             
             rp = udat_.teams_[player.team_id_].players_[hit];
             
             // The aim starts at the receiver, with x clamped between CENTERING_AREA_LEFT and
             // CENTERING_AREA_RIGHT.
             if (pass_mode == PASSMODE_CENTERING || pass_mode == PASSMODE_CENTERING_CENTER)
             {
                //プレイヤの横位置制限
                temp_pos.x_ = rp.pos_.x_;

                if (temp_pos.x_ < CENTERING_AREA_LEFT)
                {
                    temp_pos.x_ = CENTERING_AREA_LEFT;
                }
                if (temp_pos.x_ > CENTERING_AREA_RIGHT)
                {
                    temp_pos.x_ = CENTERING_AREA_RIGHT;
                }

                //プレイヤの縦位置制限
                temp_pos.z_ = rp.pos_.z_;

                // A plain cross keeps z inside the band in front of the attacked goal: 720 to 846
                // for G2, and -846 to -720 otherwise.
                if (pass_mode == PASSMODE_CENTERING)
                {
                    // ゴールエリアに収める
                    if (player.team_id_ == UserData.TEAM_G2)
                    {
                        if (temp_pos.z_ < CENTERING_AREA_G2_BOTTOM)
                        {
                            temp_pos.z_ = CENTERING_AREA_G2_BOTTOM;
                        }
                        if (temp_pos.z_ > CENTERING_AREA_G2_TOP)
                        {
                            temp_pos.z_ = CENTERING_AREA_G2_TOP;
                        }
                    }
                    else
                    {
                        if (temp_pos.z_ < CENTERING_AREA_G1_BOTTOM)
                        {
                            temp_pos.z_ = CENTERING_AREA_G1_BOTTOM;
                        }
                        if (temp_pos.z_ > CENTERING_AREA_G1_TOP)
                        {
                            temp_pos.z_ = CENTERING_AREA_G1_TOP;
                        }
                    }
                }
                else
                {
                    //センタリングの時、前へ出る処理
                    float dy_out_len = DISPOUT_LEN;
                    // PASSMODE_CENTERING_CENTER aims 100 units further toward the goal. It then
                    // limits z to 640..716 for G2 (BOTTOM - 80 and TOP - 130) or -716..-640
                    // otherwise, and adds a random amount with endpoints 0 and 50 toward the goal.
                    float HAVE_CENTERLINE_DISY = 130;
                    
                    if (player.team_id_ == UserData.TEAM_G2)
                    {
                        temp_pos.z_ += 100;

                        if (temp_pos.z_ < CENTERING_AREA_G2_BOTTOM - dy_out_len)
                        {
                            temp_pos.z_ = CENTERING_AREA_G2_BOTTOM - dy_out_len;
                        }

                        if (temp_pos.z_ > CENTERING_AREA_G2_TOP - HAVE_CENTERLINE_DISY)
                        {
                            temp_pos.z_ = CENTERING_AREA_G2_TOP - HAVE_CENTERLINE_DISY;
                        }
                        
                        temp_pos.z_ += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 0, 50,true);
                    }
                    else
                    {
                        temp_pos.z_ += - 100;

                        if (temp_pos.z_ < CENTERING_AREA_G1_BOTTOM + HAVE_CENTERLINE_DISY)
                        {
                            temp_pos.z_ = CENTERING_AREA_G1_BOTTOM + HAVE_CENTERLINE_DISY;
                        }

                        if (temp_pos.z_ > CENTERING_AREA_G1_TOP + dy_out_len)
                        {
                            temp_pos.z_ = CENTERING_AREA_G1_TOP + dy_out_len;
                        }
                        
                        temp_pos.z_ += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 0, - 50,true);
                    }
                }

                // Final scatter: ±20 in x for the centre cross, which also starts the receiver's
                // free run, and ±50 in both x and z for a plain cross.
                if (pass_mode == PASSMODE_CENTERING_CENTER)
                {
                    temp_pos.x_ += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, - 20, 20, true);

                    rp.SetInitFreeRunDash();
                }
                else
                {
                    temp_pos.x_ += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, - 50, 50, true);
                    temp_pos.z_ += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, - 50, 50, true);
                }
            }
            else
            {
                //ボールと反対側のサイドへ上げる
                if (player.pos_.x_ > 0)
                {
                    // A direct-head cross goes to the far side: x is ±212.5, opposite the kicker,
                    // jittered with endpoints +20 and -20. z is 850 reduced by up to 50, or -850
                    // raised by up to 50.
                    temp_pos.x_ = - 212.5f;
                }
                else
                {
                    temp_pos.x_ = 212.5f;
                }
                temp_pos.x_ += GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, 20, - 20, true);
                
                if (player.team_id_ == UserData.TEAM_G2)
                {
                    temp_pos.z_ = 850;
                    temp_pos.z_ += GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, 0, - 50, true);
                }
                else
                {
                    temp_pos.z_ = - 850;
                    temp_pos.z_ += GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, 0, 50, true);
                }
                
                //落下点に一番近い選手
                float nearLen = 10000;
                int nearIdx = 0;
                // Finds lastOwner_'s team-mate nearest the landing point. If none is within 100,
                // the landing z moves to 100 beyond that player toward the goal. lastOwner_ must
                // be non-null here, as set by ReleaseBall.
                for (int i = 0; i < udat_.teams_[lastOwner_.team_id_].players_.Length; i++)
                {
                    Player p = udat_.teams_[lastOwner_.team_id_].players_[i];
                    float pLen = (float)(Mathf.Sqrt((temp_pos.x_ - p.pos_.x_) * (temp_pos.x_ - p.pos_.x_) + (temp_pos.z_ - p.pos_.z_) * (temp_pos.z_ - p.pos_.z_)));
                    if (pLen < nearLen)
                    {
                        nearLen = pLen;
                        nearIdx = i;
                    }
                }
                
                if (nearLen >= 100)
                {
                    Player np = udat_.teams_[lastOwner_.team_id_].players_[nearIdx];
                    if (lastOwner_.team_id_ == UserData.TEAM_G2)
                    {
                        temp_pos.z_ = np.pos_.z_ + 100;
                    }
                    else
                    {
                        temp_pos.z_ = np.pos_.z_ - 100;
                    }
                }
                
                // From a corner kick, the landing z is pulled 100 back toward the pitch.
                if (udat_.gm_.state_ == UserData.GAMESTATE_CORNERKICK)
                {
                    if (player.team_id_ == UserData.TEAM_G2)
                    {
                        temp_pos.z_ -= 100;
                    }
                    else
                    {
                        temp_pos.z_ += 100;
                    }
                }
            }
         }
         else
         {
             // Centering-area pass: a random point inside the rectangle given by the two
             // COAT_*_GPOS_CAREA corners on the attacked side.
             if (pass_mode == PASSMODE_CENTERINGAREA)
             {
                temp_pos.y_ = 0;
                if (player.team_id_ == UserData.TEAM_G2)
                {
                     temp_pos.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, Map.COAT_GOAL2_GPOS_CAREA[0].x_, Map.COAT_GOAL2_GPOS_CAREA[1].x_, true);
                     temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, Map.COAT_GOAL2_GPOS_CAREA[0].z_, Map.COAT_GOAL2_GPOS_CAREA[1].z_, true);
                }
                else
                {
                     temp_pos.x_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, Map.COAT_GOAL1_GPOS_CAREA[0].x_, Map.COAT_GOAL1_GPOS_CAREA[1].x_, true);
                     temp_pos.z_ = GameUtil.RateConvert((float)GameUtil.Random(100), 0, 99, Map.COAT_GOAL1_GPOS_CAREA[0].z_, Map.COAT_GOAL1_GPOS_CAREA[1].z_, true);
                }                    
             }
         }
        
         float len;
         float vDec = 1;
         float vDisy = 1;
         
         // len is the horizontal distance from the ball to the aim. Below 0.001 the method returns
         // with the ball stopped, skipping the flags, the receive wait and the sound.
         len = (float)(Mathf.Sqrt((temp_pos.x_ - pos_.x_) * (temp_pos.x_ - pos_.x_) + (temp_pos.z_ - pos_.z_) * (temp_pos.z_ - pos_.z_)));
         
         //移動量が0なら移動しないでリターン
         if (len < 0.001f)
         {
             return ;   
         }
         
         // Throw-in: time comes from RateConvert with endpoints 8 at 100 and PASS_DISY_MAX at 400.
         // v_.y_ solves time·v + a·time·(time+1)/2 = -20, the sum of Update_move's v += a, pos +=
         // v steps without damping, so the ball ends 20 below its start height. For time 20: -1 +
         // 0.48·21/2 = 4.04. x and z cover the distance in time frames.
         if (pass_mode == PASSMODE_THROWIN)
         {
             int time = (int) GameUtil.RateConvert(len, 100, 400, 8, PASS_DISY_MAX, true);
             
             a_.y_ = - 0.48f;
             
             v_.y_ = - 20f / time - a_.y_ * (time + 1) / 2;
             v_.x_ = (temp_pos.x_ - pos_.x_) / time;
             v_.z_ = (temp_pos.z_ - pos_.z_) / time;
         }
         else
         {
             // Speed and gravity choice: crosses use the long-pass speed with PASS_GRAVITY_LONG;
             // any other pass over 594 uses the long-pass speed with PASS_GRAVITY_LONG_PASS;
             // through passes use their own speed; everything else uses the normal pass speed.
             // AuraUpdate then adjusts the speed.
             if (pass_mode == PASSMODE_CENTERING || pass_mode == PASSMODE_CENTERINGAREA || pass_mode == PASSMODE_CENTERING_CENTER)
             {
                 vDec = data.PlayerData.GetLongPassSpeed(player);
                 vDisy = PASS_GRAVITY_LONG;
             }
             else if (len > 594)
             {
                 vDec = data.PlayerData.GetLongPassSpeed(player);
                 vDisy = PASS_GRAVITY_LONG_PASS;
             }
             else if (pass_mode == PASSMODE_SPACE)
             {
                 vDec = data.PlayerData.GetThroughPassSpeed(player);
                 vDisy = PASS_GRAVITY_NORMAL;
             }
             else
             {
                 vDec = data.PlayerData.GetPassSpeed(player);
                 vDisy = PASS_GRAVITY_NORMAL;
             }

             vDec = data.PlayerData.AuraUpdate(player, vDec, form.PlayerForm.MAKE_TYPE_PASS);
             
             int vDeg = 0;
             
             float lenMax = 0;
             
             int passMaxRad = 0;
             
             // vDeg and lenMax come from the speed, the gravity and GameUtil's angle constants;
             // the _2 set is used for the two long gravities. passMaxRad is the matching top
             // launch angle. lenMax is floored at 0.001 so that len / lenMax below is defined.
             if (vDisy != PASS_GRAVITY_LONG && vDisy != PASS_GRAVITY_LONG_PASS)
             {
                 vDeg = (int) System.Math.Abs(vDec * GameUtil.MAX_ANGLEDATA_SIN / vDisy) * 2;
                 lenMax = vDec * GameUtil.MAX_ANGLEDATA_COS * vDeg;
                 passMaxRad = GameUtil.MAX_ANGLE;
             }
             else
             {
                 vDeg = (int) System.Math.Abs(vDec * GameUtil.MAX_ANGLEDATA_SIN2 / vDisy) * 2;
                 lenMax = vDec * GameUtil.MAX_ANGLEDATA_COS2 * vDeg;
                 passMaxRad = GameUtil.MAX_ANGLE2;
             }
            
             if (lenMax < 0.001f)
             {
                 lenMax = 0.001f;
             }
             
             // A vDeg under 5 turns a requested lofted pass into a ground pass.
             if (vDeg < 5)
             {
                 //ショートパス
                 jamp = false;
             }
             
             if (jamp)
             {
                 if (pass_mode == PASSMODE_CENTERING || pass_mode == PASSMODE_CENTERINGAREA || pass_mode == PASSMODE_CENTERING_CENTER)
                 {
                     // Cross: ac_len equals len. centeringAbility uses RateConvert endpoints 0 at
                     // 200 units and 1000 at 700, and it sets time_1 (endpoints 33 and 81) and
                     // highY (22 and 50).
                     float ac_len = (float)(Mathf.Sqrt((temp_pos.x_ - pos_.x_) * (temp_pos.x_ - pos_.x_) + (temp_pos.z_ - pos_.z_) * (temp_pos.z_ - pos_.z_)));
                     
                     int centeringAbility = (int) GameUtil.RateConvert(ac_len, 200, 700, 0, 1000, true);
                     
                     float time_1 = GameUtil.RateConvert((float)centeringAbility, 0, 1000, 33, 81, true);
                     int highY = GameUtil.RateConvert(centeringAbility, 0, 1000, 22, 50, true);

                     float decRate;
                     
                     // For the centre cross, the flight is shortened by how fast the receiver rp
                     // can reach the aim. At time 0, time_1 halves and highY drops to 75%.
                     // Otherwise the ratio of rp's time to highY, held between 0.65 and 1.0,
                     // scales both; for example 15 frames against highY 30 gives 0.65 and highY
                     // 19. Then ym_w, from centeringPass_data, scales highY.
                     if (pass_mode == PASSMODE_CENTERING_CENTER)
                     {
                         //キーパーの動きを考慮する
                         int gkMoveTime = GetArriveMoveTime(temp_pos, rp);
                         
                         if (gkMoveTime == 0)
                         {
                             time_1 *= 0.5f;
                             highY = highY * 75 / 100;
                         
                             decRate = CENTERING_DECRERATE * 1.5f;
                             
                             float ym_w = GameUtil.RateConvert((float)player.centeringPass_data, 0, 500, 1.2f, 1.0f, true);
                             highY = (int) (highY * ym_w);
                         }
                         else
                         {
                             float ratio_min = 0.65f;
                             float ratio_max = 1.0f;
                             float time_ratio = (float) gkMoveTime / (float) highY;
                             if (time_ratio >= ratio_max)
                             {
                                 time_ratio = ratio_max;
                             }
                             else if (time_ratio < ratio_min)
                             {
                                 time_ratio = ratio_min;
                             }
                             
                             float scale = GameUtil.RateConvert(time_ratio, ratio_min, ratio_max, 0.4f, 0.6f, true);
                             
                             time_1 *= scale;
                             highY = (int) (highY * time_ratio);
                             
                             decRate = CENTERING_DECRERATE * 1.5f;
                             
                             float ym_w = GameUtil.RateConvert((float)player.centeringPass_data, 0, 500, 1.2f, 1.0f, true);
                             highY = (int) (highY * ym_w);
                         }
                     }
                     else
                     {
                         decRate = CENTERING_DECRERATE;   
                     }

                     // The vertical arc comes from GameUtil.SetVStop and SetAStop with time_1 and
                     // highY / 2. The horizontal motion comes from SetVdecreV and SetAdecreV with
                     // decRate, the offset to the aim and highY.
                     v_.y_ = GameUtil.SetVStop(time_1, highY / 2);
                     a_.y_ = GameUtil.SetAStop(time_1, highY / 2);
                     v_.x_ = GameUtil.SetVdecreV(decRate, temp_pos.x_ - pos_.x_, highY);
                     a_.x_ = GameUtil.SetAdecreV(decRate, temp_pos.x_ - pos_.x_, highY);
                     v_.z_ = GameUtil.SetVdecreV(decRate, temp_pos.z_ - pos_.z_, highY);
                     a_.z_ = GameUtil.SetAdecreV(decRate, temp_pos.z_ - pos_.z_, highY);
                 }
                 else if (pass_mode == PASSMODE_CENTERING_DIRECTHEAD)
                 {
                     int CENTERING_DIRECT_TIME_ = 0;
                     
                     // The flight time of a direct-head cross follows centeringPass_data between
                     // CENTERING_TIME and CENTERING_DIRECT_TIME. The skill
                     // SKILLDATA_ROOT_TO_ID[29] cuts it to 80%, so 30 becomes 24.
                     CENTERING_DIRECT_TIME_ = GameUtil.RateConvert(player.centeringPass_data, 0, 500, CENTERING_TIME, CENTERING_DIRECT_TIME, true);
                     
                     if (player.GetPlayerData().IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[29]))
                     {
                         CENTERING_DIRECT_TIME_ = (int)(CENTERING_DIRECT_TIME_ * 0.8f);
                     }
                        
                     v_.y_ = GameUtil.SetVStop(CENTERING_DIRECT_HEIGHT, CENTERING_DIRECT_TIME_ / 2);
                     a_.y_ = GameUtil.SetAStop(CENTERING_DIRECT_HEIGHT, CENTERING_DIRECT_TIME_ / 2);
                     v_.x_ = GameUtil.SetVdecreV(CENTERING_DIRECT_DECRERATE, temp_pos.x_ - pos_.x_, CENTERING_DIRECT_TIME_);
                     a_.x_ = GameUtil.SetAdecreV(CENTERING_DIRECT_DECRERATE, temp_pos.x_ - pos_.x_, CENTERING_DIRECT_TIME_);
                     v_.z_ = GameUtil.SetVdecreV(CENTERING_DIRECT_DECRERATE, temp_pos.z_ - pos_.z_, CENTERING_DIRECT_TIME_);
                     a_.z_ = GameUtil.SetAdecreV(CENTERING_DIRECT_DECRERATE, temp_pos.z_ - pos_.z_, CENTERING_DIRECT_TIME_);
                 }
                 else
                 {
                     if (vDisy == PASS_GRAVITY_LONG || vDisy == PASS_GRAVITY_LONG_PASS)
                     {
                         // Other lofted passes aim past the target: 27% further for the long
                         // gravities and 12% for normal gravity. len is not recomputed, so the
                         // horizontal speed below grows by the same factor.
                         temp_pos.x_ = pos_.x_ + (temp_pos.x_ - pos_.x_) * PASS_DIS_RATE_LONG;
                         temp_pos.z_ = pos_.z_ + (temp_pos.z_ - pos_.z_) * PASS_DIS_RATE_LONG;
                     }
                     else if (vDisy == PASS_GRAVITY_NORMAL)
                     {
                         temp_pos.x_ = pos_.x_ + (temp_pos.x_ - pos_.x_) * PASS_DIS_RATE;
                         temp_pos.z_ = pos_.z_ + (temp_pos.z_ - pos_.z_) * PASS_DIS_RATE;
                     }
                    
                     int rad;
                     // Launch angle: a pass longer than lenMax uses the top angle passMaxRad. A
                     // shorter pass uses an angle picked by len / lenMax, with endpoints TEMP_R22
                     // at 0.1 and passMaxRad at 1.
                     if (lenMax < len)
                     {
                         rad = passMaxRad;
                     }
                     else
                     {
                         float lenRate = len / lenMax;
                         rad = (int) GameUtil.RateConvert(lenRate,0.1f,1,TEMP_R22,passMaxRad,true);
                     }
                    
                     // vDec splits into cos(rad) along the aim and sin(rad) upward. a_.y_ takes
                     // the chosen gravity exactly, so Update_move can recognise the long values.
                     v_.x_ = vDec * GameUtil.Cos(rad) * (temp_pos.x_ - pos_.x_) / len;
                     v_.z_ = vDec * GameUtil.Cos(rad) * (temp_pos.z_ - pos_.z_) / len;
                     v_.y_ = vDec * GameUtil.Sin(rad);
                     
                     a_.y_ = vDisy;
                 }
             }
             else
             {
                 // Ground pass: full speed along the aim, with no lift and no acceleration.
                 v_.x_ = vDec * (temp_pos.x_ - pos_.x_) / len;
                 v_.y_ = 0;
                 v_.z_ = vDec * (temp_pos.z_ - pos_.z_) / len;
             }
         }
        
         // Every pass that reaches this line blocks receiving for RECEIVE_WAIT_MIN frames.
         SetReceiveWait();
        
         if (jamp)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_JAMP);
         }
        
         //デバッグ用
         if (bririlin.common.cfg.Config.DEBUG_CMD)
         {
             // Debug key test: multiplies the x speed by ten after it is computed and before the
             // flight is predicted.
             if (form.SoccerForm.DEBUG_3KEY_KICKTEST == 1)
             {
                 if (canvas_.CheckKeyState(AppConst.KEY_STAR))
                 {
                     v_.x_ *= 10;
                 }
             }
         }
        
         // Receiver tracking: targetPId and every slot of the team's receiverPIdBox_ get the
         // target id; for a through pass that id is the kicker's own p_id_. Centre and direct-head
         // crosses set the centering flag but clear the target. A centering-area pass leaves
         // targetPId as it was.
         if (pass_mode == PASSMODE_ALLY || pass_mode == PASSMODE_THROWIN)
         {
             int here_data_1 = data1;
            
             targetPId = here_data_1;
            
             for (int i = 0; i < udat_.teams_[player.team_id_].receiverPIdBox_.Length; i++)
             {
                udat_.teams_[player.team_id_].receiverPIdBox_[i] = here_data_1;    
             }
         }
         else if (pass_mode == PASSMODE_SPACE)
         {
             int here_data_1 = player.p_id_;
            
             targetPId = here_data_1;
            
             for (int i = 0; i < udat_.teams_[player.team_id_].receiverPIdBox_.Length; i++)
             {
                udat_.teams_[player.team_id_].receiverPIdBox_[i] = here_data_1;    
             }
         }
         else if (pass_mode == PASSMODE_CENTERING)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_CENTERING);
            
             targetPId = data1;
            
             for (int i = 0; i < udat_.teams_[player.team_id_].receiverPIdBox_.Length; i++)
             {
                 //ターゲットされるプレイヤーを記録
                 udat_.teams_[player.team_id_].receiverPIdBox_[i] = data1;   
             }
         }
         else if (pass_mode == PASSMODE_CENTERING_CENTER)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_CENTERING);
            
             targetPId = TARGETPID_NONE;
         }
         else if (pass_mode == PASSMODE_CENTERING_DIRECTHEAD)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_CENTERING);
            
             targetPId = TARGETPID_NONE;
         }
         else if (pass_mode == PASSMODE_CENTERINGAREA)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_CENTERING);
         }
         
         // The prediction runs after the flags are set because SetSavePos reads FLG_CENTERING.
         SetSavePos(pos_, v_, a_);
        
         if ( SOUND_RANDOM == 1)
         {
             apdat_.PlaySe(SOUND_KICK[GameUtil.Random(SOUND_KICK.Length)]);   
         }
         else
         {
            apdat_.PlaySe(SOUND_PASS[pass_mode]);
         }
        
         // pass_mode_ keeps this mode until a bounce or rebound resets it.
         pass_mode_ = pass_mode;
         
         // A clear ends the free runs of every player on both teams. A centre cross copies the
         // predicted landing point into receiverPos_, replacing the heading-height point that
         // SetSavePos chose.
         if (pass_mode == PASSMODE_CLEAR)
         {
             //フリーラン終了処理追加
             for (int i = 0; i < udat_.teams_.Length; i++)
             {
                 for (int j = 0; j < udat_.teams_[i].players_.Length; j++)
                 {
                     udat_.teams_[i].players_[j].EndFreeRunDash();
                 }
             }
         }
         else if (pass_mode == PASSMODE_CENTERING_CENTER)
         {
             receiverPos_.Set(fallPos_);
         }
     }
     
     //シュートをセットする
     //shoot_mode 0:キック 1:ヘッド 2:フリーキック
     public void  SetShoot(Player player, int shoot_mode)
     {
         // Picks a target on the goal line, then builds v_ and a_ for the shot type.
         // forceOpposition zeroes the vertical motion of a kick and skips FLG_JAMP and the flight
         // prediction. A penalty by a player with the skill SKILLDATA_ROOT_TO_ID[40] always sets
         // it.
         bool isPk = udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_0 || udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1;
         bool isPkBreak = udat_.gm_.state_ == UserData.GAMESTATE_PKB_BREAK;
         
         //trueにするとシュートでキーパーがキャッチ出来ないようになる。
         bool forceOpposition = false;
         if (isPk)
         {
             if (player.GetPlayerData().IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[40]))
             {
                 forceOpposition = true;
             }
         }
         
         v_.Set(0, 0, 0);
         a_.Set(0, 0, 0);
        
         Vector3D[] goalPos = null;
         
         // GOAL2 is the target for team G2 and in the second penalty state; otherwise the target
         // is GOAL1.
         if (player.team_id_ == UserData.TEAM_G2 || udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
         {
             goalPos = Map.GOAL2_GLOBAL_POS;
         }
         else
         {
             goalPos = Map.GOAL1_GLOBAL_POS;
         }
         
         // A kick within 200 of the centre of the goal line is forced low half of the time.
         if (shoot_mode == SHOOTMODE_KICK)
         {
             float dis = (float) Mathf.Sqrt((0 - pos_.x_) * (0 - pos_.x_) + (goalPos[0].z_ - pos_.z_) * (goalPos[0].z_ - pos_.z_));
             if (dis < 200 && GameUtil.Random(100) < 50)
             {
                 forceOpposition = true;   
             }
         }

         // vec1 and vec2 run from the ball to the two goal reference points, vec3 straight to the
         // goal line at the ball's x, and vec_GK to the keeper.
         GameUtil.Sub(goalPos[0], pos_, vec1);
         GameUtil.Sub(goalPos[1], pos_, vec2);
        
         vec3.x_ = pos_.x_;
         vec3.z_ = goalPos[0].z_;

         GameUtil.Sub(vec3, pos_, vec3);

         //相手チームのキーパーを取得
         Player gp = udat_.teams_[(UserData.TEAM_G1) - player.team_id_].players_[UserData.TEAM_MYGK_ID];

         GameUtil.Sub(gp.pos_, pos_, vec_GK);
        
         float vecat = (float) Mathf.Sqrt(vec1.x_ * vec1.x_ + vec1.z_ * vec1.z_);
         float vecbt = (float) Mathf.Sqrt(vec2.x_ * vec2.x_ + vec2.z_ * vec2.z_);
         float vecct = (float) Mathf.Sqrt(vec3.x_ * vec3.x_ + vec3.z_ * vec3.z_);
         float vecct_gk = (float) Mathf.Sqrt(vec_GK.x_ * vec_GK.x_ + vec_GK.z_ * vec_GK.z_);
         
         // When the goal line is farther away than the keeper, and in any penalty, one of the two
         // reference points or the centre is drawn, weighted by the cosines between vec3 and each
         // reference direction.
         if (vecct > vecct_gk || isPk||isPkBreak)
         {
             float cost = 0;
             if (vecat * vecct != 0)
             {
                 cost = (vec1.x_ * vec3.x_ + vec1.z_ * vec3.z_) / (vecat * vecct);
             }
             
             float cosp = 0;
             if (vecbt * vecct != 0)
             {
                cosp = (vec2.x_ * vec3.x_ + vec2.z_ * vec3.z_) / (vecbt * vecct);
             }
             
             // Cumulative weights: cosines 0.8 and 0.6 give 80, 140 and 140 + 30 = 170. A draw
             // above 140 picks the centre (2), a draw above 80 the second point (1), and anything
             // else the first (0). A point closer to straight ahead has a larger cosine and so a
             // larger share.
             rand_cos[0] = (int) (cost * 100);
             rand_cos[1] = rand_cos[0] + (int) (cosp * 100);
             rand_cos[2] = rand_cos[1] + CENTERING_DIRECT_TIME;
             
             int randval = 0;
             int rand_r = GameUtil.Random(rand_cos[2]);
             if (rand_r > rand_cos[1])
             {
                 randval = 2;
             }
             else if (rand_r > rand_cos[0])
             {
                 randval = 1;
             }
             else
             {
                randval =  0;
             }
             
             float stGoalX = 0;
             float endGoalX = 0;
             
             if (randval == 0)
             {
                 stGoalX = goalPos[0].x_;
             }
             else if (randval == 1)
             {
                 stGoalX = goalPos[1].x_;
             }
             else
             {
                 stGoalX = 0;
             }

             // endGoalX spreads the aim across the goal width using a random rt shifted below
             // zero. In penalties the spread depends on whether pkb_[0] / 2 reaches 8, and it
             // narrows with the skill SKILLDATA_ROOT_TO_ID[40]. Open-play kicks use the wider -25
             // shift, and the others -14.
             if (isPk)
             {
                 //キーパーの特性値をみて裏をかける
                 int rt = 0;
                 if (udat_.gm_.pkb_[0] / 2 >= 8)
                 {
                     rt = GameUtil.Random(140) - 40;
                     if (player.GetPlayerData().IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[40]))
                     {
                         rt = GameUtil.Random(120) - 20;
                     }
                 }
                 else
                 {
                     rt = GameUtil.Random(122) - 22;
                     if (player.GetPlayerData().IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[40]))
                     {
                         rt = GameUtil.Random(105) - 5;
                     }
                 }
                
                 endGoalX = GameUtil.RateConvert(rt, 0, 100, goalPos[0].x_, goalPos[1].x_, false);
             }
             else if (shoot_mode == SHOOTMODE_KICK)
             {
                 //キックの場合は広め
                 endGoalX = GameUtil.RateConvert(GameUtil.Random(125) - 25, 0, 100, goalPos[0].x_, goalPos[1].x_, false);
             }
             else
             {
                 //フリーキックの場合は狭め
                 endGoalX = GameUtil.RateConvert(GameUtil.Random(114) - 14, 0, 100, goalPos[0].x_, goalPos[1].x_, false);
             }
                
             // g1.x_ mixes the two choices 70/30, since dc1 + dc2 = 1: stGoalX -50 and endGoalX 50
             // give -20.
             float dc1 = CENTERING_DIRECT_DECRERATE;
             float dc2 = 1 - dc1;
             g1.x_ = (dc1 * stGoalX + dc2 * endGoalX)/(dc1 + dc2);
             g1.z_ = goalPos[0].z_;
         }
         else
         {
             // Otherwise the aim follows the ball's side: disx maps the ball's x across the goal
             // width to ±clen/4, and g1.x_ is a random point between the midpoints of disx and
             // each reference point.
             float clen = goalPos[1].x_ - goalPos[0].x_;
             float disx = GameUtil.RateConvert(pos_.x_, goalPos[0].x_, goalPos[1].x_, - clen / 4, + clen / 4, true);
             g1.x_ = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, (disx + goalPos[0].x_) / 2, (disx + goalPos[1].x_) / 2, true);
             g1.z_ = goalPos[0].z_;
         }
        
         bool root_seq_2 = false;
         // The skill SKILLDATA_ROOT_TO_ID[28] raises shot speed by 20% in every branch.
         root_seq_2 = player.GetPlayerData().IsEquipSkill(data.SkillData.SKILLDATA_ROOT_TO_ID[28]);
        
         //shoot_mode値でシュートの球性を変更する
         if (shoot_mode == SHOOTMODE_KICK)
         {
             // Kick: a body-pose score (random in penalties) sets both the speed from
             // GetShootSpeed and the lift from GetShootV0y. The horizontal speed points straight
             // at g1, and gravity is the light PASS_GRAVITY_SHOOT.
             int here_pose_eva = data.PlayerData.GetPlayerBodyPoseEva(player, Ball.SAVEPOS_SIZE);
             if (isPk || isPkBreak)
             {
                 here_pose_eva = GameUtil.Random(101);
             }

             float vDec2 = data.PlayerData.GetShootSpeed(player, here_pose_eva);
             vDec2 = data.PlayerData.AuraUpdate(player, vDec2, form.PlayerForm.MAKE_TYPE_SHOOT);
             if (root_seq_2)
             {
                 vDec2 *= 1.2f;   
             }
            
             if (forceOpposition)
             {
                 vDec2 *= 1.0f;
             }

             float disy = (float) Mathf.Sqrt((g1.x_ - pos_.x_) * (g1.x_ - pos_.x_) + (g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));
             v_.x_ = vDec2 * (g1.x_ - pos_.x_) / disy;
             v_.z_ = vDec2 * (g1.z_ - pos_.z_) / disy;

             //初速度で得られるY軸の値
             int here_pose_eva2 = here_pose_eva;
             float here_v0y2 = data.PlayerData.GetShootV0y(player, here_pose_eva2, player.GetPlayerData().param_shoot, isPk, isPkBreak);
             v_.y_ = here_v0y2;

             a_.y_ = PASS_GRAVITY_SHOOT;
             
             if (forceOpposition)
             {
                 v_.y_ = 0;
                 a_.y_ = 0;
             }
         }
             //フリーキック
         else if (shoot_mode == SHOOTMODE_FK || isPkBreak)
         {
             // Free kick, which also covers any penalty-break shot that is not a kick. The pose
             // score is always random here.
             int here_pose_eva = 0;
             here_pose_eva = GameUtil.Random(101);

             float vDec = data.PlayerData.GetShootSpeed(player, here_pose_eva);
             vDec = data.PlayerData.AuraUpdate(player, vDec, form.PlayerForm.MAKE_TYPE_SHOOT);
            
             if (root_seq_2)
             {
                 vDec *= 1.2f;   
             }
            
             // disy is the distance times 1.3, so the horizontal speed toward g1 is vDec / 1.3.
             // vDisy (endpoints 30 at 500 and 55 at 1000) and vDec each get ±10% at random, since
             // HEAD_HIT_LEN is 10. count is (int)(disy / vDec) * 80 / 100; disy 650 and vDec 13
             // give 50, then 40. Gravity is then made 20% stronger.
             float disy = (float) Mathf.Sqrt((g1.x_ - pos_.x_) * (g1.x_ - pos_.x_) + (g1.z_ - pos_.z_) * (g1.z_ - pos_.z_)) * 130 / 100;
            
             float vDisy = GameUtil.RateConvert(disy, 500, 1000, PASS_DISY_MAX, 55, true);
            
             vDisy += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, - vDisy / HEAD_HIT_LEN, vDisy / HEAD_HIT_LEN, true);
            
             vDec += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, - vDec / HEAD_HIT_LEN, vDec / HEAD_HIT_LEN, true);
            
             v_.x_ = vDec * (g1.x_ - pos_.x_) / disy;
             v_.z_ = vDec * (g1.z_ - pos_.z_) / disy;

             int count = (int) (disy / vDec) * 80 / 100;
            
             v_.y_ = GameUtil.SetVStop(vDisy, count);
             a_.y_ = GameUtil.SetAStop(vDisy, count);

             a_.y_ *= 1.2f;
         }
             //ヘディング
         else if (shoot_mode == SHOOTMODE_HEAD)
         {
             // Header: speed is GetShootSpeed at pose 50 times 0.8 (DISPOUT_LEN is 80). It is
             // halved for G2 facing direction 2 and for the other team facing direction 0.
             float vDec = data.PlayerData.GetShootSpeed(player, 50) * DISPOUT_LEN / 100;
            
             vDec = data.PlayerData.AuraUpdate(player, vDec, form.PlayerForm.MAKE_TYPE_SHOOT);
            
             if (root_seq_2)
             {
                 vDec *= 1.2f;   
             }
            
             if ((player.team_id_ == UserData.TEAM_G2 && player.direct_ == 2) || (player.team_id_ == UserData.TEAM_G1 && player.direct_ == 0))
             {
                 vDec *= 0.5f;   
             }
            
             float dis2 = (float) Mathf.Sqrt((g1.x_ - pos_.x_) * (g1.x_ - pos_.x_) + (g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));
             v_.x_ = vDec * (g1.x_ - pos_.x_) / dis2;
             v_.z_ = vDec * (g1.z_ - pos_.z_) / dis2;

             float here_v0y1 = data.PlayerData.GetShootV0y(player, 50, 0, isPk, isPkBreak);
            
            int rad = data.PlayerData.GetHeadShootUpRadRate(player);
             // v_.y_ comes from a random num1, shifted by a distance-based amount with endpoints
             // -20 and -70, then mapped onto a scale running from -5 times here_v0y1 at 0 to
             // here_v0y1 * rad / 100 at 99. A lower num1 sends the header downward.
             int num1 = GameUtil.Random(100);
            
             float dist_z = (float) Mathf.Sqrt((g1.z_ - pos_.z_) * (g1.z_ - pos_.z_));
             num1 += (int) GameUtil.RateConvert(dist_z, 200, CLEAR_DISY, - 20, - 70, true);

             v_.y_ = GameUtil.RateConvert((float)num1, 0, 99, -here_v0y1 * 500 / 100, here_v0y1 * rad / 100, true);
             
             a_.y_ = PASS_GRAVITY_NORMAL;
         }
        
         shoot_goalPos.Set(g1);
        
         // A forced-low shot gets only FLG_SHOOT; any other shot is also marked as airborne and
         // gets a flight prediction. Penalties get FLG_PKSHOOT, so GetEnviMode ignores the
         // weather.
         if (forceOpposition)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_SHOOT);
         }
         else
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_JAMP);
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_SHOOT);
         }
        
         if (!forceOpposition)
         {
             SetSavePos(pos_, v_, a_);
         }
        
         if (isPk)
         {
             flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_PKSHOOT);
         }
         
         SetShootMode(shoot_mode);
         
         if (shoot_mode == SHOOTMODE_KICK)
         {
             apdat_.PlaySe(SOUND_SHOOT_KICK);
         }
         else if (shoot_mode == SHOOTMODE_HEAD)
         {
             apdat_.PlaySe(SOUND_SHOOT_HEAD);
         }
     }
     
     //ヘディング
     public void  SetHeadingData(Player player)
     {
         // Within 360 of the attacked goal's centre, the header becomes a SHOOTMODE_HEAD shot,
         // with an effect drawn midway between player and ball on screen. Otherwise it is a flick:
         // v0 is a third of the sum of the squared velocity components, so (3,0,4) gives 25/3 ≈
         // 8.3, capped at 15.
         float disg = 0;
         
         if (player.team_id_ == UserData.TEAM_G2)
         {
             disg = (float) Mathf.Sqrt(player.pos_.x_ * player.pos_.x_ + (player.pos_.z_ - 900) * (player.pos_.z_ - 900));    
         }
         else
         {
             disg = (float) Mathf.Sqrt(player.pos_.x_ * player.pos_.x_ + (player.pos_.z_ - - 900) * (player.pos_.z_ - - 900));    
         }
        
         if (disg < 360)
         {
             SetShoot(player, 1);
             apdat_.AddEffectShoot((player.screen_pos_[0] + screen_pos_[0]) / 2, (player.screen_pos_[1] + screen_pos_[1]) / 2);   
         }
         else
         {
             float v0 = System.Math.Abs(v_.x_ * v_.x_ + v_.y_ * v_.y_ + v_.z_ * v_.z_) / 3;
             
             if (v0 > 15)
             {
                 v0 = 15;    
             }
             
             a_.y_ = PASS_GRAVITY_NORMAL;
             
             // degt1 is the horizontal direction and degt2 the elevation. For the other team degt1
             // becomes 360 - degt1, which mirrors the direction in z.
             int degt1 = GameUtil.Random(80) + 50;
             
             int degt2 = GameUtil.Random(CENTERING_DIRECT_TIME) + 10;
             
             float v0xz = v0 * GameUtil.Cos(degt2);
             
             if (player.team_id_ == UserData.TEAM_G2)
             {
                v_.x_ = v0xz * GameUtil.Cos(degt1);
                v_.y_ = v0 * GameUtil.Sin(degt2);
                v_.z_ = v0xz * GameUtil.Sin(degt1);
             }
             else
             {
                 degt1 = - degt1 + 360;
                 
                 v_.x_ = v0xz * GameUtil.Cos(degt1);
                 v_.y_ = v0 * GameUtil.Sin(degt2);
                 v_.z_ = v0xz * GameUtil.Sin(degt1);
             }

            SetSavePos(pos_, v_, a_);
         }
         
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_JAMP);
        
         if ( SOUND_RANDOM == 1)
         {
             apdat_.PlaySe(SOUND_KICK[GameUtil.Random(SOUND_KICK.Length)]);   
         }
         else
         {
            apdat_.PlaySe(SOUND_HEAD);
         }
     }
    
     //ダイレクトヘディング
     public void  SetDirectHeadingData(Player player)
     {
         // Same as SetHeadingData, except for the range of the flick elevation.
         float disg = 0;
         
         if (player.team_id_ == UserData.TEAM_G2)
         {
             disg = (float) Mathf.Sqrt(player.pos_.x_ * player.pos_.x_ + (player.pos_.z_ - 900) * (player.pos_.z_ - 900));    
         }
         else
         {
             disg = (float) Mathf.Sqrt(player.pos_.x_ * player.pos_.x_ + (player.pos_.z_ - - 900) * (player.pos_.z_ - - 900));    
         }
        
         if (disg < 360)
         {
             SetShoot(player, 1);
             apdat_.AddEffectShoot((player.screen_pos_[0] + screen_pos_[0]) / 2, (player.screen_pos_[1] + screen_pos_[1]) / 2);
         }
         else
         {
             float v0 = System.Math.Abs(v_.x_ * v_.x_ + v_.y_ * v_.y_ + v_.z_ * v_.z_) / 3;
          
             if (v0 > 15)
             {
                 v0 = 15;    
             }
            
             a_.y_ = PASS_GRAVITY_NORMAL;

             int degt1 = GameUtil.Random(80) + 50;
             
             // A flatter elevation range than the normal header's Random(30) + 10.
             int degt2 = GameUtil.Random(20) + 5;
             
             float v0xz = v0 * GameUtil.Cos(degt2);
             
             if (player.team_id_ == UserData.TEAM_G2)
             {
                v_.x_ = v0xz * GameUtil.Cos(degt1);
                v_.y_ = v0 * GameUtil.Sin(degt2);
                v_.z_ = v0xz * GameUtil.Sin(degt1);
             }
             else
             {
                 degt1 = - degt1 + 360;
                 
                 v_.x_ = v0xz * GameUtil.Cos(degt1);
                 v_.y_ = v0 * GameUtil.Sin(degt2);
                 v_.z_ = v0xz * GameUtil.Sin(degt1);
             }

            SetSavePos(pos_, v_, a_);
         }
         
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_JAMP);
        
         if ( SOUND_RANDOM == 1)
         {
             apdat_.PlaySe(SOUND_KICK[GameUtil.Random(SOUND_KICK.Length)]);   
         }
         else
         {
            apdat_.PlaySe(SOUND_HEAD);
         }
     }
    
     //スライディングカット
     public void SetSlidingCutData (Player player)
     {
         // If the sliding player's seb_v has almost no horizontal speed, the ball goes at a random
         // angle within a quarter turn chosen by direct_: 0 adds nothing, 1 adds 270, 2 adds 180
         // and 3 adds 90. Otherwise it follows seb_v with a random offset. In both cases the speed
         // is TEMP_R22 (12), the elevation is random and gravity is the normal pass value.
         float dis_1 = (float) Mathf.Sqrt(player.seb_v.x_ * player.seb_v.x_ + player.seb_v.z_ * player.seb_v.z_);
         if (dis_1 < 0.1f)
         {
             int ant = GameUtil.Random(90);
             if (player.direct_ == 0)
             {
                 
             }
             else if (player.direct_ == 1)
             {
                 ant += 270;
             }
             else if (player.direct_ == 2)
             {
                 ant += 180;
             }
             else if (player.direct_ == 3)
             {
                 ant += 90;
             }
             
             //とんだあと方向に向かって飛ばす
             int deg_1 = GameUtil.Random(20) + 10;
             float cl_y = TEMP_R22 * GameUtil.Sin(deg_1);
             
             float xda = TEMP_R22 * GameUtil.Cos(deg_1) * GameUtil.Cos(ant);
             float zda = TEMP_R22 * GameUtil.Cos(deg_1) * GameUtil.Sin(ant);
             
             v_.Set(xda, cl_y, zda);
             a_.Set(0, PASS_GRAVITY_NORMAL, 0);
         }
         else
         {
             vec_sc_nor.x_ = player.seb_v.x_;
             vec_sc_nor.z_ = player.seb_v.z_;
             vec_sc_nor.Normalize();
             
             //- 25, + 25
             int cn = GameUtil.Random(50) - 25;
             
             // cn is in degrees; angleTemp converts it to radians for System.Math.Cos and Sin.
             double angleTemp = System.Math.PI * cn / 180;
             
             float vec_sc_nor_x = (float) (vec_sc_nor.x_ * System.Math.Cos(angleTemp) - vec_sc_nor.z_ * System.Math.Sin(angleTemp));
             float vec_sc_nor_z = (float) (vec_sc_nor.z_ * System.Math.Cos(angleTemp) - vec_sc_nor.x_ * System.Math.Sin(angleTemp));
             
             //とんだあと方向に向かって飛ばす
             int deg_2 = GameUtil.Random(20) + 10;
             
             float cl_y = TEMP_R22 * GameUtil.Sin(deg_2);
             
             float xda = TEMP_R22 * GameUtil.Cos(deg_2) * vec_sc_nor_x;
             float zda = TEMP_R22 * GameUtil.Cos(deg_2) * vec_sc_nor_z;
             
             v_.Set(xda, cl_y, zda);
             a_.Set(0, PASS_GRAVITY_NORMAL, 0);
         }
         
         SetSavePos(pos_, v_, a_);
                     
         flag_ = bririlin.unity.util.BitUtil.On(flag_, FLG_JAMP);
         
         if ( SOUND_RANDOM == 1)
         {
             apdat_.PlaySe(SOUND_KICK[GameUtil.Random(SOUND_KICK.Length)]);   
         }
         else
         {
            apdat_.PlaySe(SOUND_HEAD);
         }
     }

     //ボールが飛んでくる方向かどうか
     public bool ChBallDirectHere (Player player)
     {
         // Returns true when v_.z_ is positive for TEAM_G1 or in the second penalty state, and
         // when it is negative for any other case. A ball with zero z speed gives false.
         if (player.team_id_ == UserData.TEAM_G1 || udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
         {
             if (v_.z_ > 0)
             {
                 return true;
             }
         }
         else
         {
             if (v_.z_ < 0)
             {
                 return true;
             }
         }
         
         return false;
     }
     
     //ボールがゴールラインまで届く時間
     public virtual int GetToGoalLineTime(Player player)
     {
         // Frames until the ball reaches the goal line z of GOAL2 (for TEAM_G1 or in the second
         // penalty state) or of GOAL1, as distance over z speed, truncated and ignoring damping.
         // 300 away at 10 per frame gives 30. A ball moving away gives a negative count, and -1
         // also stands for zero z speed.
         if (v_.z_ == 0)
         {
             //ボールが止まっている場合の処理となる
             return - 1;
         }
            
         if (player.team_id_ == UserData.TEAM_G1 || udat_.gm_.state_ == UserData.GAMESTATE_PKB_START_1)
         {
             //縦速度でゴールラインまでの距離を割る
             return  (int)((Map.GOAL2_GLOBAL_POS[0].z_ - pos_.z_) / v_.z_);
         }
         else
         {
             //縦速度でゴールラインまでの距離を割る
             return  (int)((Map.GOAL1_GLOBAL_POS[0].z_ - pos_.z_) / v_.z_);
         }
     }
    
     //軌道を計算して保存する
     public void  SetSavePos(Vector3D init_pos, Vector3D init_v, Vector3D init_a)
     {
         // Predicts the flight from the given start. First additionalNum counts the steps until
         // the height drops below 0, with vertical speed damped by 0.995, stopping at 1000 steps
         // or SAVENUM_MAX. That count is -1 with no gravity or no vertical speed. It then serves
         // as the fall time for Update_move's air damping in the replay below.
         bool ok_centering = bririlin.unity.util.BitUtil.Check(flag_, FLG_CENTERING);
            
         savePos_[0].Set(init_pos);
         saveV_.Set(init_v);
         saveA_.Set(init_a);
        
         float sum_y = init_pos.y_;
         float sum_y2 = init_v.y_;
         float sum_y3 = init_a.y_;
        
         //落下点計算
         int additionalNum = 0;
         if (init_a.y_ == 0 || saveV_.y_ == 0)
         {
             additionalNum = - 1;
         }
         else
         {
             int loop = 0;
             while (additionalNum < savePos_.Length)
             {
                 loop++;
                 if (loop >= 1000)
                 {
                     break;
                 }

                 sum_y2 *= 0.995f;
                 sum_y2 += sum_y3;
                 sum_y += sum_y2;
                 additionalNum++;

                 if (sum_y < 0)
                 {
                     break;
                 }
             }
         }

         // Each slot starts as a copy of the previous one and takes one Update_move step, so
         // savePos_[i] is the position after i + 1 steps. The first slot at or below the ground
         // becomes fallPos_ and fallTime_. saveV_ is stepped in place and ends at the landing
         // velocity.
         for (int i = 0; i < savePos_.Length; i++)
         {
             if (i > 0)
             {
                 savePos_[i].Set(savePos_[i - 1]);
             }
            
             Update_move(savePos_[i], saveV_, saveA_, i, ok_centering, additionalNum);
            
             if (savePos_[i].y_ <= 0)
             {
                 fallPos_.Set(savePos_[i]);
                 fallTime_ = i;
                 break;
             }
         }
         
         //レシーバ位置は落下位置
         receiverPos_.x_ = fallPos_.x_;
         // receiverPos_ starts as the landing point in x and z and keeps its previous y.
         receiverPos_.z_ = fallPos_.z_;
        
         // Scans back from the frame before landing to halfway through the flight. heading_sf ends
         // at the earliest frame of the last run at or below HEADING_H_MAX (40) before landing,
         // and that point becomes the receiver position. With fallTime_ 20, frames 19 down to 10
         // are checked.
         int gLoop = 0;
         int heading_sf = - 1;
         for (int i = fallTime_ - 1; i >= fallTime_ / 2; i--)
         {
             gLoop++;
             if (gLoop >= 1000)
             {
                break;
             }
             
             if (savePos_[i].y_ <= HEADING_H_MAX)
             {
                 heading_sf = i;
             }
             else if (heading_sf != - 1)
             {
                 break;
             }
         }
         
         //ヘディングできる高さの位置があればそこをレシーバ位置にする
         if (heading_sf != - 1)
         {
             receiverPos_.Set(savePos_[heading_sf]);    
         }
         
         // frameNum_ bounds the lookups in GetHeadIndexFormSavePos2 and GetHeadHitIndex.
         // savePosFrame_ restarts so that Update's counter lines up with savePos_.
         frameNum_ = fallTime_;
         
         savePosFrame_ = 0;
     }
    
     //指定ヘッド位置からヘッドヒットするIndexを調べます
     //ダイレクト　ノーマル兼用メソッド
     public int GetHeadIndexFormSavePos2(int headingStartFrame, float headDisTop, int head_mode)
     {
         // Looks headingStartFrame steps ahead of the ball's current savePos_ index. A normal
         // header accepts heights from headDisTop - 10 to headDisTop, a direct one from
         // HEAD_HIT_DIRECT_MIN (5) to headDisTop. Returns that index, or -1 when the height is
         // outside the window or the index is at or past landing.
         int frame = headingStartFrame + savePosFrame_;
         
         if (frame >= frameNum_)
         {
             return - 1;
         }
            
         float top;
         float bottom;
            
         if (head_mode == HEAD_NORMAL)
         {
             top = headDisTop - HEAD_HIT_LEN;
             bottom = headDisTop;
         }
         else
         {
             top = HEAD_HIT_DIRECT_MIN;
             bottom = headDisTop;
         }
            
         if (savePos_[frame].y_ >= top && savePos_[frame].y_ <= bottom)
         {
             return frame;
         }
         
         return - 1;
     }
    
     //指定ヘッド位置からヘッドヒットするIndexを調べます
     //ダイレクト　ノーマル兼用メソッド
     public int[] GetHeadHitIndex(float headDisTop, int head_mode)
     {
         // Returns [first, last], the indices of the first run of savePos_ heights inside the
         // header window, starting at the current frame, or null if no such run comes before
         // landing. For a normal header with headDisTop 35 the window is 25..35; heights 40, 33,
         // 28, 22 from the current index give first = current + 1 and last = current + 2.
         float top;
         float bottom;
         
         if (head_mode == HEAD_NORMAL)
         {
             top = headDisTop - HEAD_HIT_LEN;
             bottom = headDisTop;
         }
         else
         {
             top = HEAD_HIT_DIRECT_MIN;
             bottom = headDisTop;
         }
         
         directHitIndex[0] = savePosFrame_;

         int loop = 0;
         while (true)
         {
             loop++;
             if (loop >= 1000)
             {
                break;
             }

             if (directHitIndex[0] >= frameNum_)
             {
                 break;
             }

             if (savePos_[directHitIndex[0]].y_ >= top && savePos_[directHitIndex[0]].y_ <= bottom)
             {
                 break;
             }

             directHitIndex[0]++;
         }
         
         if (directHitIndex[0] >= frameNum_)
         {
             return null;
         }
         
         directHitIndex[1] = directHitIndex[0] + 1;
         loop = 0;
         while (true)
         {
             loop++;
             if (loop >= 1000)
             {
                break;
             }

             if (directHitIndex[1] >= frameNum_)
             {
                 break;
             }

             if (savePos_[directHitIndex[1]].y_ >= top && savePos_[directHitIndex[1]].y_ <= bottom)
             {
             }
             else
             {
                 break;
             }
             
             directHitIndex[1]++;
         }
         
         // The second scan stops one past the run, so this steps back one, but never below the
         // first index.
         directHitIndex[1] = main.AppData.ClampMin(directHitIndex[1] - 1, directHitIndex[0]);
         
         return directHitIndex;
     }
    
    
     //止める
     public void  SetStop()
     {
         // Stops the ball and clears the flight, shot, centering and penalty flags and the target.
         // pass_mode_ and shoot_mode_ are left as they are.
         v_.Set(0, 0, 0);
         a_.Set(0, 0, 0);
        
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_JAMP);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_SHOOT);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_CENTERING);
         flag_ = bririlin.unity.util.BitUtil.Off(flag_, FLG_PKSHOOT);
        
         targetPId = TARGETPID_NONE;
     }
    
     //パスモードを外の関数から変更できるようにする
     public void  SetPassMode(int pass_mode)
     {
         pass_mode_ = pass_mode;
     }
     
     //シュートモードを外の関数から変更できるようにする
     public void  SetShootMode(int shoot_mode)
     {
         shoot_mode_ = shoot_mode;
     }
     
     //ボールの移動処理
     public void  Update_move(Vector3D out_pos, Vector3D out_v, Vector3D out_a, int nowFrame, bool isCentering, int fallTime)
     {
         // One simulation step, shared by Update and SetSavePos. On the ground, x and z speed are
         // multiplied by factors from the ENVI_DATA start/end columns, with nowFrame over
         // 0..CLEAR_DISY (60). In the air, unless centering, x and z are damped from 0.995 toward
         // 0.96 (long gravities) or 0.97 over fallTime, and y by 0.995; crosses in flight keep
         // their speed.
         int enviMode = GetEnviMode();
         
         if (out_a.y_ == 0 || out_v.y_ == 0 || out_pos.y_ <= 0)
         {
             float ratex = GameUtil.RateConvert(nowFrame, 0, CLEAR_DISY, Ball.ENVI_DATA[enviMode][ENVIIDX_G_X_ST], Ball.ENVI_DATA[enviMode][ENVIIDX_G_X_END], true);
             float ratez = GameUtil.RateConvert(nowFrame, 0, CLEAR_DISY, Ball.ENVI_DATA[enviMode][ENVIIDX_G_Z_ST], Ball.ENVI_DATA[enviMode][ENVIIDX_G_Z_END], true);
             
             out_v.x_ = out_v.x_ * ratex;
             out_v.z_ = out_v.z_ * ratez;
         }
         else if (!isCentering)
         {
             if (out_a.y_ == Ball.PASS_GRAVITY_LONG || out_a.y_ == Ball.PASS_GRAVITY_LONG_PASS)
             {
                 float ratex = GameUtil.RateConvert(nowFrame, 0, fallTime * 100 / 100, 0.995f, 0.96f, true);
                 float ratez = GameUtil.RateConvert(nowFrame, 0, fallTime * 100 / 100, 0.995f, 0.96f, true);

                 out_v.x_ = out_v.x_ * ratex;
                 out_v.y_ = out_v.y_ * 0.995f;
                 out_v.z_ = out_v.z_ * ratez;
             }
             else
             {
                 float ratex = GameUtil.RateConvert(nowFrame, 0, fallTime * 100 / 100, 0.995f, 0.97f, true);
                 float ratez = GameUtil.RateConvert(nowFrame, 0, fallTime * 100 / 100, 0.995f, 0.97f, true);

                 out_v.x_ = out_v.x_ * ratex;
                 out_v.y_ = out_v.y_ * 0.995f;
                 out_v.z_ = out_v.z_ * ratez;
             }
         }
         // Acceleration is added before position, so the new velocity already moves the ball this
         // frame.
         out_v.Add(out_a);
         out_pos.Add(out_v);
     }
     
     //ボールから、ｐｌへの線の上に止まるように
     public Vector3D GetBallChasePlayerGoPos(Vector3D ball_pos, Vector3D ball_goPos, Vector3D p_pos)
     {
         // Projects the player onto the line from ball_pos toward ball_goPos, using scale / sq =
         // dot / |ab|². If the line has almost no length, or the projected point is within 50 of
         // the player, ball_pos itself is returned. Otherwise the result is the midpoint of
         // ball_goPos and that point: ball (0,0), target (0,200) and player (100,50) give (0,125).
         t_ap.x_ = p_pos.x_ - ball_pos.x_;
         t_ap.z_ = p_pos.z_ - ball_pos.z_;

         t_ab.x_ = ball_goPos.x_ - ball_pos.x_; 
         t_ab.z_ = ball_goPos.z_ - ball_pos.z_;
                 
         float p = t_ap.x_ * t_ab.x_ + t_ap.z_ * t_ab.z_;
         
         float sq = (float) Mathf.Sqrt(t_ab.x_ * t_ab.x_ + t_ab.z_ * t_ab.z_);
         if (sq < 0.01f)
         {
             return ball_pos;
         }
         
         float scale = p / sq;
                 
         t_iPos.x_ = ball_pos.x_ + (scale / sq) * t_ab.x_;
         t_iPos.y_ = 0;
         t_iPos.z_ = ball_pos.z_ + (scale / sq) * t_ab.z_;
         
         float lenIG = 0;
         lenIG = (float) Mathf.Sqrt((t_iPos.x_ - p_pos.x_) * (t_iPos.x_ - p_pos.x_) + (t_iPos.z_ - p_pos.z_) * (t_iPos.z_ - p_pos.z_));
         
         if (lenIG < 50)
         {
             return ball_pos;
         }
         
         t_iPos2.x_ = (ball_goPos.x_ + t_iPos.x_) / 2;
         t_iPos2.y_ = 0;
         t_iPos2.z_ = (ball_goPos.z_ + t_iPos.z_) / 2;
         
         return t_iPos2;
     }
     
     //スルーパスの目標位置を返す
     public Vector3D GetThoughPassPos(Vector3D receiverPos, int ax, int ay, bool fromPass)
     {
         //相対位置取得
         temp_thoughPassPos.Set(game.Camera.GetPosFromAddress((int)ax, (int)ay));
         
         // Shifts the cell position by half a cell: 900 / MAPCHIP_COAT_WNUM / 2 in x and 1800 /
         // MAPCHIP_COAT_HNUM / 2 in z.
         temp_thoughPassPos.x_ += 900f / Map.MAPCHIP_COAT_WNUM * 1f / 2f;
         temp_thoughPassPos.z_ += 1800f / Map.MAPCHIP_COAT_HNUM * 1f / 2f;
        
         // Blends in SPACEPASS_RATE percent of receiverPos; at 50, an x of 100 and a cell x of 200
         // give 150. y is 0, and the shared thoughPassPos instance is returned.
         float x = (SPACEPASS_RATE * receiverPos.x_ + (100 - SPACEPASS_RATE) * temp_thoughPassPos.x_) / 100;
         float z = (SPACEPASS_RATE * receiverPos.z_ + (100 - SPACEPASS_RATE) * temp_thoughPassPos.z_) / 100;
        
         thoughPassPos.x_ = x;
         thoughPassPos.y_ = 0;
         thoughPassPos.z_ = z;
         
         return thoughPassPos;
     }
     
     
     //環境のデータを返す
     public int GetEnviMode()
     {
         // Weather affects the ball only in the soccer form, during open play and outside a
         // penalty shot. Snow takes precedence over rain, and rain on a ground other than turf or
         // soil counts as normal.
         if (!UserData.isSoccerForm_)
         {
             return ENVIMODE_NORMAL;
         }
         
         if (udat_.gm_.state_ != UserData.GAMESTATE_PLAY)
         {
             return ENVIMODE_NORMAL;
         }
         
         if (bririlin.unity.util.BitUtil.Check(flag_, FLG_PKSHOOT))
         {
             return ENVIMODE_NORMAL;
         }
         
         if (udat_.gm_.weather_ == UserData.WEATHER_SNOW)
         {
             return ENVIMODE_SNOW;
         }
         
         if (udat_.gm_.weather_ == UserData.WEATHER_RAIN)
         {
             if (udat_.gm_.ground_ == UserData.GROUND_TURF)
             {
                 return ENVIMODE_RAIN_TURF;
             }
             if (udat_.gm_.ground_ == UserData.GROUND_SOIL)
             {
                 return ENVIMODE_RAIN_SOIL;
             }
         }
         
         return ENVIMODE_NORMAL;
     }
     
     //目的座標に到達できる時間を返す
     public int GetArriveMoveTime(Vector3D goalPos, Player player)
     {
         // Whole frames the player needs to cover the straight distance at speed_max, truncated:
         // 100 at 3 per frame gives 33. A speed of zero returns 0, the same result as a distance
         // shorter than one frame's move.
         float dis = (float) Mathf.Sqrt((goalPos.x_ - player.pos_.x_) * (goalPos.x_ - player.pos_.x_) + (goalPos.z_ - player.pos_.z_) * (goalPos.z_ - player.pos_.z_));
         
         if (player.speed_max == 0)
         {
             return 0;
         }
         
         int time = (int) (dis / player.speed_max);
         
         return time;
     }

 }

}
