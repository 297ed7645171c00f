/*
 * Loads a packed tile map from the record store, turns its tile grid into isometric screen
 * positions and court geometry, and each frame queues the field, court markings, goals and scenery
 * through AppData.InsertGameObject; a second path loads and draws a world map with area records,
 * flags and drifting clouds. CreateMap runs Init, LoadMap, SetCoatLine and SetDefaultCoatEva in
 * that order, and each stage reads static arrays filled by the stage before it. Most tile and
 * court state is static, so each new Map built by CreateMap or CreateWorldMap replaces what the
 * previous one set up. Draw_coat, Draw_copyArea and Draw_coatLine hand tile positions to each
 * other through the camera_pos field, so their call order matters.
 */
using System;

using form;
using data;
using main;
using surface;

using bririlin.unity.m3d4.util3d;
using bririlin.unity.io;
using bririlin.unity.util;
using bririlin.unity.ui;
using bririlin.unity;

using java.io;
using java.util;

namespace game {
	/// <summary>
	/// The instance is what CreateMap and CreateWorldMap store in AppData.map_; instance fields
	/// hold map objects, area records, clouds and the scratch buffers the draw methods share.
	/// </summary>
	public class Map {
		public AppData apdat_;

		private UserData udat_;
		
		/// <summary>
		/// Screen size of one tile step; the isometric formulas move half of each per address step,
		/// so one row index adds (30, 15) on screen and one column index adds (30, -15).
		/// </summary>
		public const int	STEP_W = 60;
		public const int	STEP_H = 30;
		
		public const int	BAR_H = 21;
		
		/// <summary>
		/// Slot indices of each int[4] cloud record in cloudList: x, y, horizontal speed and alpha;
		/// CLOUD_END is the record length.
		/// </summary>
		public const int	CLOUD_PX = 0;
		public const int	CLOUD_PY = 1;
		public const int	CLOUD_VX = 2;
		public const int	CLOUD_ALPHA = 3;
		public const int	CLOUD_END = 4;
		
		/// <summary>
		/// Slot indices of each int[7] area record in worldMapAreaList as LoadWorldMap fills it:
		/// the record's own index, two corner addresses, and the address in slots 5 and 6 that
		/// Draw_worldMap uses for the area's marker; WMAIDX_END is the record length.
		/// </summary>
		public const int	WMAIDX_OBJIDX = 0;
		public const int	WMAIDX_AX = 1;
		public const int	WMAIDX_AY = 2;
		public const int	WMAIDX_AX2 = 3;
		public const int	WMAIDX_AY2 = 4;
		public const int	WMAIDX_CENTER_X = 5;
		public const int	WMAIDX_CENTER_Y = 6;
		public const int	WMAIDX_END = 7;
		
		public int stadiumId_;

		public MapObject[] mapObjects_;
		
		public LeagueData leagueData_;
		
		/// <summary>
		/// Tile grid width and height read from the map data; LoadMap and LoadWorldMap set them
		/// before any MAPCHIP_* array is allocated with them.
		/// </summary>
		public static int					MAPCHIP_FIELD_WNUM;
		
		public static int					MAPCHIP_FIELD_HNUM;
		
		/// <summary>
		/// Ground ids; MAP_GROUND holds one of them and indexes mapchipGrounds, and Draw_coat and
		/// Draw_copyArea test it against the GROUND and SNOW ids.
		/// </summary>
		public const int					MAP_GROUND_GRASS1			=	0;
		
		public const int					MAP_GROUND_GROUND			=	1;
		
		public const int					MAP_GROUND_GRASS2			=	2;
		
		public const int					MAP_GROUND_SAND				=	3;
		
		public const int					MAP_GROUND_SNOW				=	4;
		
		public const int 					MAP_GROUND_MAX					=	5;
		
		/// <summary>
		/// Display names indexed by the MAP_GROUND_* ids, one entry per id below MAP_GROUND_MAX.
		/// </summary>
		public static readonly string[]	MAP_GROUND_NAME					=	{"芝１", "土","芝２", "砂", "雪"};

		/// <summary>
		/// Screen position of each tile as [row][column][x or y], rebuilt by SetCoatLine for a
		/// stadium and by LoadWorldMap for the world map.
		/// </summary>
		public static int[][][]				MAPCHIP_SPOS;

		/// <summary>
		/// Tile chip ids as [row][column]; -1 marks a tile with no chip of its own.
		/// </summary>
		public static int[][]				MAPCHIP_IMG;

		/// <summary>
		/// Chip ids that Draw_worldMap reads; LoadWorldMap only allocates it at the field size.
		/// </summary>
		public static int[][]				MAPCHIP_IMG_DRAW;

		/// <summary>
		/// Court size in tiles: 11 columns across and 16 rows long.
		/// </summary>
		public static int					MAPCHIP_COAT_WNUM				=	(13 - 2);

		public static int					MAPCHIP_COAT_HNUM				=	16;

		/*家コート内の左下のチップアドレス*/
		public static int[]				COAT_BASEPOINT;
		
		/// <summary>
		/// Per-tile marker, set to 1 on roughly one tile in five at random by SetCoatLine; on
		/// GROUND and SNOW fields marked ground tiles draw the chip after the stadium ground chip.
		/// </summary>
		public static int[][]				MAPCHIP_SPINFO;
		
		/*家ゴール３Dポスサイズ*/
		public static readonly Vector3D[]	COAT_GOAL1_GLOBALPOS			=	{
													new Vector3D((float)(-35 * 7), (float)0, (float)(-900)),
													new Vector3D((float)(35 * 7), (float)0, (float)(-615))
												};

		/*家ゴールINライン３Dポスサイズ*/
		public static readonly Vector3D[]	COAT_GOAL1_IN_GLOBALPOS			=	{
													new Vector3D(-102.5f, (float)0, (float)(-900)),
													new Vector3D(122.5f, (float)0, (float)(-787.5f))
												};

		
		/// <summary>
		/// Far goal box, mirrored through the centre of the field from COAT_GOAL1_GLOBALPOS.
		/// </summary>
		public static readonly Vector3D[]	COAT_GOAL2_GLOBALPOS			=	{
													new Vector3D((float)(35 * 7), (float)0, (float)(900)),
													new Vector3D((float)(-35 * 7), (float)0, (float)(615))
												};

		public static readonly Vector3D[]	COAT_GOAL2_IN_GLOBALPOS			=	{
													new Vector3D(122.5f, (float)0, (float)(900)),
													new Vector3D(-122.5f, (float)0, (float)(787.5f))
												};
		
		
		/// <summary>
		/// Area corners halfway between the goal box and the inner goal line; it reads arrays
		/// declared above, which works because static initializers run in declaration order.
		/// Worked: corner 0 is x (-245 + -102.5) / 2 = -173.75, z (-900 + -900) / 2 + 56.25 =
		/// -843.75; corner 1 is x 183.75, z (-615 + -787.5) / 2 = -701.25.
		/// </summary>
		public static readonly Vector3D[] COAT_GOAL1_GPOS_CAREA = {
			(new Vector3D ((COAT_GOAL1_GLOBALPOS [0].x_ + COAT_GOAL1_IN_GLOBALPOS [0].x_) / 2,0f,
			               (COAT_GOAL1_GLOBALPOS [0].z_ + COAT_GOAL1_IN_GLOBALPOS [0].z_) / 2+56.25f)),
			(new Vector3D ((COAT_GOAL1_GLOBALPOS [1].x_ + COAT_GOAL1_IN_GLOBALPOS [1].x_) / 2,0f,
			               (COAT_GOAL1_GLOBALPOS [1].z_ + COAT_GOAL1_IN_GLOBALPOS [1].z_) / 2))
		};
		
		/// <summary>
		/// Mirror of the area above for the far goal: corner 0 is x 183.75, z 900 - 56.25 = 843.75,
		/// and corner 1 is x -183.75, z (615 + 787.5) / 2 = 701.25.
		/// </summary>
		public static readonly Vector3D[] COAT_GOAL2_GPOS_CAREA = {
			(new Vector3D ((COAT_GOAL2_GLOBALPOS [0].x_ + COAT_GOAL2_IN_GLOBALPOS [0].x_) / 2,0f,
			               (COAT_GOAL2_GLOBALPOS [0].z_ + COAT_GOAL2_IN_GLOBALPOS [0].z_) / 2-56.25f)),
			(new Vector3D ((COAT_GOAL2_GLOBALPOS [1].x_ + COAT_GOAL2_IN_GLOBALPOS [1].x_) / 2,0f,
			               (COAT_GOAL2_GLOBALPOS [1].z_ + COAT_GOAL2_IN_GLOBALPOS [1].z_) / 2))
		};



		/// <summary>
		/// Tile addresses of the goal box corners, filled by SetCoatLine from the global positions
		/// above; SetDefaultCoatEva uses entry [0] of an address as a column and entry [1] as a
		/// row.
		/// </summary>
		public static int[][]				COAT_GOAL1_ADDRESS				=	JTool.MakeArray<int[][]>(new int[] {2, 2});
		
		public static int[][]				COAT_GOAL2_ADDRESS				=	JTool.MakeArray<int[][]>(new int[] {2, 2});
		
		public static int[][]				COAT_GOAL1_IN_ADDRESS			=	JTool.MakeArray<int[][]>(new int[] {2, 2});

		public static int[][]				COAT_GOAL2_IN_ADDRESS			=	JTool.MakeArray<int[][]>(new int[] {2, 2});

		/// <summary>
		/// Screen positions of court landmarks, allocated by Init and filled by SetCoatLine
		/// relative to the screen centre.
		/// </summary>
		public static int[][]				COAT_CONNER;
		
		public static int[][]				COAT_CENTER;
		
		public static int[][]				COAT_GOAL1;
		
		public static int[][]				COAT_GOAL2;
		
		public static int[][]				COAT_GOAL1_IN;
		
		public static int[][]				COAT_GOAL2_IN;

		public static int[][]				GOAL1;
		
		public static int[][]				GOAL2;

		private const int					CCIRCLE_DEPTH					=	0;
		
		private const int					LDEPTH							=	1;
		
		/// <summary>
		/// Four global corners of each goal's net box, set by SetCoatLine from goalBackNetNum_.
		/// </summary>
		public static readonly Vector3D[]	GOAL1_GLOBAL_POS				=	new Vector3D[4];
		
		public static readonly Vector3D[]	GOAL2_GLOBAL_POS				=	new Vector3D[4];
		
		/// <summary>
		/// Goal width in tiles read by SetCoatLine; changing it after SetCoatLine has run leaves
		/// GOAL1_GLOBAL_POS and GOAL2_GLOBAL_POS unchanged.
		/// </summary>
		public int goalBackNetNum_ = 3;

		/// <summary>
		/// Screen positions of the four court corners, filled by Init.
		/// </summary>
		public static int[][] MAP_CONNER;
		
		/// <summary>
		/// Active ground id; CreateMap sets it to the stadium id, so the stadium id is used
		/// directly as the index into mapchipGrounds.
		/// </summary>
		public static int MAP_GROUND;
		
		/// <summary>
		/// Ground chip per ground id, indexed by MAP_GROUND in Draw_coat and Draw_copyArea.
		/// </summary>
		public static data.MapchipMatch[] mapchipGrounds;
		
		/// <summary>
		/// Set by Init: entries 0 to 3 are ground-plane offsets from tile (1, 1) to its four
		/// neighbours, entry 4 is tile (1, 1) itself.
		/// </summary>
		public static Vector3D[] DIRECT_VEC;
		
		/// <summary>
		/// Scratch output of ConvertScreenToCamera shared by the draw methods; Draw_coatLine reads
		/// it as the current tile's camera position, so its callers fill it just before calling.
		/// </summary>
		private int[] camera_pos = new int[2];
		
		public int[][] GOAL1_CAMERA_POS = JTool.MakeArray<int[][]>(new int[] {4, 2});
		
		public int[][] GOAL2_CAMERA_POS = JTool.MakeArray<int[][]>(new int[] {4, 2});

		/// <summary>
		/// Camera offsets of the eight sprites that make up each goal, relative to the goal centre;
		/// paired by index with the GOAL*_PARTS_GRA rows.
		/// </summary>
		public static int[][]				GOAL1_PARTS_POS	=	{
																   new int[] {-25, -12}, new int[] {-1, 0}, new int[] {23, 12},
																   new int[] {-16, -45}, new int[] {8, -33}, new int[] {32, -21},
																   new int[] {-33, -23}, new int[] {38, 12}
															    };

		public static int[][]				GOAL2_PARTS_POS	=	{
		                                                           new int[] {-24, -12}, new int[] {0, 0}, new int[] {24, 12},
		                                                           new int[] {-32, -35}, new int[] {-8, -23}, new int[] {16, -11},
		                                                           new int[] {-40, -17}, new int[] {34, 20}
		                                                        };

		/// <summary>
		/// Per-part sprite data; Draw_goal passes entries 0 and 1 as the image arguments and adds
		/// entry 2 to the part's py.
		/// </summary>
		public static int[][]				GOAL1_PARTS_GRA	=	{
															   new int[] {3, 1, -5, 37, 46, 1, -1}, new int[] {3, 1, -5, 37, 46, 1, -1}, new int[] {3, 1, -5, 37, 46, 1, -1},
															   new int[] {5, 3, 29, 31, 18, 1, -1}, new int[] {5, 3, 29, 31, 18, 1, -1}, new int[] {5, 3, 29, 31, 18, 1, -1},
															   new int[] {4, 2, -8, 20, 41, -1, 1}, new int[] {4, 2, -4, 20, 41, 1, -1}
															};

		public static int[][]				GOAL2_PARTS_GRA	=	{
		                                                           new int[] {6, 4, -7, 36, 42, -1, 1}, new int[] {6, 4, -7, 36, 42, -1, 1}, new int[] {6, 4, -7, 36, 42, -1, 1},
		                                                           new int[] {5, 3, 23, 31, 18, 1, -1}, new int[] {5, 3, 23, 31, 18, 1, -1}, new int[] {5, 3, 26, 31, 18, 1, -1},
		                                                           new int[] {7, 5, -9, 20, 37, -1, 1}, new int[] {7, 5, -4, 20, 37, 1, -1}
		                                                        };

		/// <summary>
		/// Static scratch buffers for Draw_testAreaLine, shared by every instance.
		/// </summary>
		private static int[][] areaCPos = JTool.MakeArray<int[][]>(new int[] {4, 2});
		private static int[] areaAry = new int[4];
		
		/// <summary>
		/// Camera limits for the world map, set by LoadWorldMap from the outer tile positions.
		/// </summary>
		public int[][] WM_CAMERA_RECT = JTool.MakeArray<int[][]>(new int[] {2, 2});

		/// <summary>
		/// Frame counter advanced by Draw; Draw_lineAndGoal alternates colours on it.
		/// </summary>
		public int temp_frame;
		
		/// <summary>
		/// Area records of the world map, each an int[7] laid out by the WMAIDX_* slots;
		/// LoadWorldMap empties and refills it.
		/// </summary>
		public java.util.Vector worldMapAreaList = new java.util.Vector();

		/// <summary>
		/// Only caches the two singletons; the map holds no tiles until Init and a load method run.
		/// </summary>
		public Map() {
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
		}

		/// <summary>
		/// Allocates the court landmark arrays that SetCoatLine later fills, then computes the
		/// court corners on screen and the direction vectors; it must run before SetCoatLine, which
		/// writes into these arrays without allocating them.
		/// </summary>
		public void Init() {
			COAT_CONNER = JTool.MakeArray<int[][]>(new int[] {4, 2});
			COAT_CENTER = JTool.MakeArray<int[][]>(new int[] {3, 2});
			COAT_GOAL1 = JTool.MakeArray<int[][]>(new int[] {4, 2});
			COAT_GOAL2 = JTool.MakeArray<int[][]>(new int[] {4, 2});
			COAT_GOAL1_IN = JTool.MakeArray<int[][]>(new int[] {4, 2});
			COAT_GOAL2_IN = JTool.MakeArray<int[][]>(new int[] {4, 2});
			GOAL1 = JTool.MakeArray<int[][]>(new int[] {1, 2});
			GOAL2 = JTool.MakeArray<int[][]>(new int[] {1, 2});
			MAP_CONNER = JTool.MakeArray<int[][]>(new int[] {4, 2});


			// Court corners in global units: x spans -450..450 and z spans -900..900, the same
			// ranges Draw_coat and Draw_miniMap map onto the field.
			Vector3D[] cpos = new Vector3D[] {
				new Vector3D((float)(-450), (float)0, (float)(-900)), //コート左下
				new Vector3D((float)(-450), (float)0, (float)900), //コート左上
				new Vector3D((float)450, (float)0, (float)(-900)), //コート右下
				new Vector3D((float)450, (float)0, (float)900), //コート右上
			};

			for (int i = 0; i < MAP_CONNER.Length; i++) {
				Camera.ConvertGlobalToScreen(cpos[i], MAP_CONNER[i]);
			}

			DIRECT_VEC = new Vector3D[5];

			// Tile addresses one step away from (1, 1) in each direction, with (1, 1) itself last
			// as the reference point.
			int[][] mapchipAry = new int[][] {
				new int[]{ 1, 2 }, //左上向きベクトル
				new int[]{ 2, 1 }, //左下向きベクトル
				new int[]{ 1, 0 }, //右下向きベクトル
				new int[]{ 0, 1 }, //右上向きベクトル
				new int[]{ 1, 1 }  //中心
			};

			for (int i = 0; i < DIRECT_VEC.Length; i++) {
				DIRECT_VEC[i] = new Vector3D();
				Camera.ConvertAddressToGlobal(mapchipAry[i][0], mapchipAry[i][1], DIRECT_VEC[i]);
			}

			// Subtracting the reference turns entries 0 to 3 into offsets in the ground plane with
			// y zeroed; entry 4 keeps the absolute position of tile (1, 1).
			for (int i = 0; i < 4; i++) {
				DIRECT_VEC[i].x_ -= DIRECT_VEC[4].x_;
				DIRECT_VEC[i].y_ = 0;
				DIRECT_VEC[i].z_ -= DIRECT_VEC[4].z_;
			}
		}

		/**
		 * ベースポイントからの3Dコートラインポスの計算
		 */
		public void SetCoatLine() {
			// Tile addresses of the goal boxes; SetDefaultCoatEva bounds its goal rows and goal
			// columns with these.
			Camera.ConvertGlobalToAddress(COAT_GOAL1_GLOBALPOS[0], COAT_GOAL1_ADDRESS[0]);
			Camera.ConvertGlobalToAddress(COAT_GOAL1_GLOBALPOS[1], COAT_GOAL1_ADDRESS[1]);
			Camera.ConvertGlobalToAddress(COAT_GOAL2_GLOBALPOS[0], COAT_GOAL2_ADDRESS[0]);
			Camera.ConvertGlobalToAddress(COAT_GOAL2_GLOBALPOS[1], COAT_GOAL2_ADDRESS[1]);
			Camera.ConvertGlobalToAddress(COAT_GOAL1_IN_GLOBALPOS[0], COAT_GOAL1_IN_ADDRESS[0]);
			Camera.ConvertGlobalToAddress(COAT_GOAL1_IN_GLOBALPOS[1], COAT_GOAL1_IN_ADDRESS[1]);
			Camera.ConvertGlobalToAddress(COAT_GOAL2_IN_GLOBALPOS[0], COAT_GOAL2_IN_ADDRESS[0]);
			Camera.ConvertGlobalToAddress(COAT_GOAL2_IN_GLOBALPOS[1], COAT_GOAL2_IN_ADDRESS[1]);

			// Screen centre, subtracted from every position below so that positions are relative
			// to it.
			int[] center_spos = new int[2];
			center_spos[0] = Camera.MAP_SCREEN_W1;
			center_spos[1] = Camera.MAP_SCREEN_H1;
			
			// Shift that puts COAT_BASEPOINT at the centre, with a half-tile correction. Worked:
			// base point (1, 3) gives scroll_x = -1.5 and scroll_y = -2.5, so mapchip_off =
			// ((int)(-75 - 45), (int)(-37.5 + 22.5)) = (-120, -15).
			float scroll_x = -COAT_BASEPOINT[0] - (1) / 2F;
			float scroll_y = -COAT_BASEPOINT[1] + (1) / 2F;
			
			int[] mapchip_off = new int[2];
			mapchip_off[0] = (int)((scroll_y * STEP_W) / 2.0F + (scroll_x * STEP_W) / 2.0F);
			mapchip_off[1] = (int)((scroll_y * STEP_H) / 2.0F - (scroll_x * STEP_H) / 2.0F);
			
			// Worked: row 2, column 1 lands at (2*30 + 1*30, 2*15 - 1*15) = (90, 15) before the
			// centre and base-point shift; rows step down-right and columns up-right, giving the
			// diamond layout.
			MAPCHIP_SPOS = JTool.MakeArray<int[][][]>(new int[] {MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM, 2});
			
			for (int i = (MAPCHIP_SPOS.Length - 1); i >= 0; i--) {
				for (int j = 0; j < MAPCHIP_SPOS[i].Length; j++) {
					MAPCHIP_SPOS[i][j][0] =  i * STEP_W / 2 + j * STEP_W / 2 - center_spos[0] + mapchip_off[0];
					MAPCHIP_SPOS[i][j][1] =  i * STEP_H / 2 - j * STEP_H / 2 - center_spos[1] + mapchip_off[1];
				}
			}
			
			// Allocated zero-filled, then each tile has a 20 in 100 chance of becoming 1; the
			// pattern changes on every call.
			MAPCHIP_SPINFO = JTool.MakeArray<int[][]>(new int[] {MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM});
			for (int i = (MAPCHIP_SPINFO.Length - 1); i >= 0; i--) {
				for (int j = 0; j < MAPCHIP_SPINFO[i].Length; j++) {
					if(GameUtil.Random(100)<20) {
						MAPCHIP_SPINFO[i][j] = 1;
					}
				}
			}

			//MapObjectの３Ｄポスの計算
			for (int i = 0; i < mapObjects_.Length; i++) {
				// The added offset equals MAPCHIP_SPOS[height - 1][0], so loaded object positions
				// are taken relative to that tile; the shift adds to the loaded value, so
				// SetCoatLine must run exactly once per LoadMap or objects move again.
				mapObjects_[i].spos_[0] += (MAPCHIP_SPOS.Length - 1) * STEP_W / 2 - center_spos[0] + mapchip_off[0];
				mapObjects_[i].spos_[1] += (MAPCHIP_SPOS.Length - 1) * STEP_H / 2 - center_spos[1] + mapchip_off[1];
			}
				
			//四隅
			COAT_CONNER[0][0] = 0 - center_spos[0];
			COAT_CONNER[0][1] = 0 - center_spos[1];
			
			// Corners of the court diamond from the origin tile: with WNUM 11 and HNUM 16, corner
			// 1 is (330, -165), corner 2 (480, 240) and corner 3 (810, 75) before subtracting the
			// centre.
			COAT_CONNER[1][0] = 0 + MAPCHIP_COAT_WNUM * STEP_W / 2 - center_spos[0];
			COAT_CONNER[1][1] = 0 - MAPCHIP_COAT_WNUM * STEP_H / 2 - center_spos[1];
			
			COAT_CONNER[2][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 - center_spos[0];
			COAT_CONNER[2][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - center_spos[1];
			
			COAT_CONNER[3][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 - center_spos[0];
			COAT_CONNER[3][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 - center_spos[1];
			
			//中間
			COAT_CENTER[0][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 / 2 - center_spos[0];
			COAT_CENTER[0][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 / 2 - center_spos[1];
			
			COAT_CENTER[1][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 - center_spos[0];
			COAT_CENTER[1][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 - center_spos[1];
			
			// Middle of the court at half the length and half the width: (240 + 165, 120 - 82) =
			// (405, 38) before centring, the odd width truncating 82.5 to 82.
			COAT_CENTER[2][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 2 - center_spos[0];
			COAT_CENTER[2][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 2 - center_spos[1];
			
			//左ゴール
			COAT_GOAL1[0][0] = 0 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL1[0][1] = 0 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center_spos[1];
			
			// Goal box corners at one and three quarters of the width and two rows deep (HNUM / 8
			// = 2); corner 0 is (82, -41) and corner 3 is (60 + 247, 30 - 123) = (307, -93) before
			// centring, each quarter truncated by integer division.
			COAT_GOAL1[1][0] = 0 + MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL1[1][1] = 0 - MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center_spos[1];
			
			COAT_GOAL1[2][0] = MAPCHIP_COAT_HNUM / 8 * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL1[2][1] = MAPCHIP_COAT_HNUM / 8 * STEP_H / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center_spos[1];
			
			COAT_GOAL1[3][0] = MAPCHIP_COAT_HNUM / 8 * STEP_W / 2 + MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL1[3][1] = MAPCHIP_COAT_HNUM / 8 * STEP_H / 2 - MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center_spos[1];
			
			//右ゴール
			COAT_GOAL2[0][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center_spos[0];
			// Same box at the far end, between row 16 and row HNUM - HNUM / 8 = 14.
			COAT_GOAL2[0][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center_spos[1];
			
			COAT_GOAL2[1][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 + MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL2[1][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center_spos[1];
			
			COAT_GOAL2[2][0] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 8) * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL2[2][1] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 8) * STEP_H / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 4 - center_spos[1];
			
			COAT_GOAL2[3][0] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 8) * STEP_W / 2 + MAPCHIP_COAT_WNUM * 3 * STEP_W / 2 / 4 - center_spos[0];
			COAT_GOAL2[3][1] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 8) * STEP_H / 2 - MAPCHIP_COAT_WNUM * 3 * STEP_H / 2 / 4 - center_spos[1];
			
			//左Ｉゴール
			COAT_GOAL1_IN[0][0] = 0 + MAPCHIP_COAT_WNUM * STEP_H * 3 / 8 - center_spos[0];
			// Inner goal at 3/8 and 5/8 of the width and one row deep (HNUM / 16 = 1); STEP_H and
			// the literal 15 here equal STEP_W / 2 and STEP_H / 2, so corner 0 is (11*30*3/8,
			// -(11*15*3/8)) = (123, -61) before centring.
			COAT_GOAL1_IN[0][1] = 0 - MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center_spos[1];
			
			COAT_GOAL1_IN[1][0] = 0 + MAPCHIP_COAT_WNUM * STEP_H * 5 / 8 - center_spos[0];
			COAT_GOAL1_IN[1][1] = 0 - MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center_spos[1];
			
			COAT_GOAL1_IN[2][0] = MAPCHIP_COAT_HNUM / 16 * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_H * 3 / 8 - center_spos[0];
			COAT_GOAL1_IN[2][1] = MAPCHIP_COAT_HNUM / 16 * STEP_H / 2 - MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center_spos[1];
			
			COAT_GOAL1_IN[3][0] = MAPCHIP_COAT_HNUM / 16 * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_H * 5 / 8 - center_spos[0];
			COAT_GOAL1_IN[3][1] = MAPCHIP_COAT_HNUM / 16 * STEP_H / 2 - MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center_spos[1];
			
			//右Ｉゴール
			COAT_GOAL2_IN[0][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_H * 3 / 8 - center_spos[0];
			COAT_GOAL2_IN[0][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center_spos[1];
			
			COAT_GOAL2_IN[1][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_H * 5 / 8 - center_spos[0];
			COAT_GOAL2_IN[1][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center_spos[1];
			
			COAT_GOAL2_IN[2][0] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 16) * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_H * 3 / 8 - center_spos[0];
			COAT_GOAL2_IN[2][1] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 16) * STEP_H / 2 - MAPCHIP_COAT_WNUM * 15 * 3 / 8 - center_spos[1];
			
			COAT_GOAL2_IN[3][0] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 16) * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_H * 5 / 8 - center_spos[0];
			COAT_GOAL2_IN[3][1] = (MAPCHIP_COAT_HNUM - MAPCHIP_COAT_HNUM / 16) * STEP_H / 2 - MAPCHIP_COAT_WNUM * 15 * 5 / 8 - center_spos[1];
				
			// Goal centres at half the width on each end line: (165, -82) and (480 + 165, 240 -
			// 82) = (645, 158) before centring; Draw_goal anchors the goal sprites here.
			GOAL1[0][0] = 0 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 2 - center_spos[0];
			GOAL1[0][1] = 0 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 2 - center_spos[1];

			GOAL2[0][0] = MAPCHIP_COAT_HNUM * STEP_W / 2 + MAPCHIP_COAT_WNUM * STEP_W / 2 / 2 - center_spos[0];
			GOAL2[0][1] = MAPCHIP_COAT_HNUM * STEP_H / 2 - MAPCHIP_COAT_WNUM * STEP_H / 2 / 2 - center_spos[1];
			
			// Net box in global units: half-width is 900 / 11 * 3 / 2, about 122.7, pulled in by
			// 20 to about 102.7; goal 1 runs from z -900 back to -950 and goal 2 from 900 to 940.
			GOAL1_GLOBAL_POS[0] = new Vector3D((float)(-900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 + 20), (float)0, (float)(-900));
			GOAL1_GLOBAL_POS[1] = new Vector3D((float)(900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 - 20), (float)0, (float)(-900));
			GOAL1_GLOBAL_POS[2] = new Vector3D((float)(900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 - 20), (float)0, (float)(-950));
			GOAL1_GLOBAL_POS[3] = new Vector3D((float)(-900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 + 20), (float)0, (float)(-950));


			GOAL2_GLOBAL_POS[0] = new Vector3D((float)(900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 - 20), (float)0, (float)(900));
			GOAL2_GLOBAL_POS[1] = new Vector3D((float)(-900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 + 20), (float)0, (float)(900));
			GOAL2_GLOBAL_POS[2] = new Vector3D((float)(-900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 + 20), (float)0, (float)(940));
			GOAL2_GLOBAL_POS[3] = new Vector3D((float)(900/(float)MAPCHIP_COAT_WNUM*(float)goalBackNetNum_ / 2 - 20), (float)0, (float)(940));
		}

		/// <summary>
		/// Fills Team's two tables, one cell per court tile as [row][column], with values that fall
		/// off with distance from the goal; it needs COAT_GOAL*_ADDRESS from SetCoatLine, and both
		/// tables are replaced on every call.
		/// </summary>
		public void SetDefaultCoatEva() {
			Team.DEAFULT_FORMATION_EVA = JTool.MakeArray<int[][]>(new int[] {MAPCHIP_COAT_HNUM, MAPCHIP_COAT_WNUM});
			Team.DEAFULT_FORMATION_EVA_PENALTYAREA = JTool.MakeArray<int[][]>(new int[] {MAPCHIP_COAT_HNUM, MAPCHIP_COAT_WNUM});
			
			//評価原点は自ゴールのマチ角なので、
			//原点(DEAFULT_FORMATION_EVA[COAT_GOAL2_ADDRESS[1][1]][0])を100にして縦方向は1個8掛けにする
			float alpha;
			float alpha2;

			// Worked: a row two rows short of COAT_GOAL2_ADDRESS[1][1] gets 100 * 0.8 * 0.8 = 64
			// and 1000 * 0.1 * 0.1 = 10; that row index and every higher one get 100 and 1000.
			for (int j = 0; j < MAPCHIP_COAT_HNUM; j++) {
				alpha = 100;
				alpha2 = 1000;
				int tmp_data = COAT_GOAL2_ADDRESS[1][1] - j;
				if(tmp_data>0) {
					for(int k = 0;k < tmp_data;k++) {
						alpha *= 0.8f;
						alpha2 *= 0.1f;
					}
				}

				for (int i = 0; i < MAPCHIP_COAT_WNUM; i++) {
					Team.DEAFULT_FORMATION_EVA[j][i] = (int)alpha;
					Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i] = (int)alpha2;
				}
			}

			//ゴールの部分(j = 小さいほうのゴールアドレス[1];j<=大きいほうのゴールアドレス[0];j++)
			//X方向のアドレス(k = 小さいほうのゴールアドレス[1];j<=大きいほうのゴールアドレス[0];j++)
			//最小が0になるように後から調整する
			for (int j = COAT_GOAL2_ADDRESS[1][1]; j <= COAT_GOAL2_ADDRESS[0][1]; j++) {
				alpha = 100;
				alpha2 = 1000;
				
				for (int i = COAT_GOAL1_ADDRESS[0][0] - 1; i >= 0; i--) {
					alpha *= 0.8f;
					alpha2 *= 0.1f;
					Team.DEAFULT_FORMATION_EVA[j][i] = (int)alpha;
					Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i] = (int)alpha2;
				}
				
				alpha = 100;
				alpha2 = 1000;
				for (int i = COAT_GOAL1_ADDRESS[1][0] + 1; i < MAPCHIP_COAT_WNUM; i++) {
					alpha *= 0.8f;
					alpha2 *= 0.1f;
					Team.DEAFULT_FORMATION_EVA[j][i] = (int)alpha;
					Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i] = (int)alpha2;
				}
			}
			//ゴール部分の補間メタルアドレス計算
			for (int j = COAT_GOAL2_ADDRESS[1][1] - 1; j >= 0 ; j--) {
				// Column i + 1 always exists here because i starts one left of the goal's first
				// column and only moves left.
				for (int i = COAT_GOAL1_ADDRESS[0][0] - 1; i >= 0; i--) {
					alpha = Team.DEAFULT_FORMATION_EVA[j][i];
					if (alpha > Team.DEAFULT_FORMATION_EVA[j][i + 1]) {
						alpha = Team.DEAFULT_FORMATION_EVA[j][i + 1];
					}
					if (alpha > Team.DEAFULT_FORMATION_EVA[j + 1][i]) {
						alpha = Team.DEAFULT_FORMATION_EVA[j + 1][i];
					}
					Team.DEAFULT_FORMATION_EVA[j][i] = (int)alpha;

					alpha2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i];
					if (alpha2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i + 1]) {
						alpha2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i + 1];
					}
					if (alpha2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j + 1][i]) {
						alpha2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j + 1][i];
					}
					Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i] = (int)alpha2;
				}
				
				for (int i = COAT_GOAL1_ADDRESS[1][0] + 1; i < MAPCHIP_COAT_WNUM; i++) {
					alpha = Team.DEAFULT_FORMATION_EVA[j][i];
					if (alpha > Team.DEAFULT_FORMATION_EVA[j][i - 1]) {
						alpha = Team.DEAFULT_FORMATION_EVA[j][i - 1];
					}
					if (alpha > Team.DEAFULT_FORMATION_EVA[j + 1][i]) {
						alpha = Team.DEAFULT_FORMATION_EVA[j + 1][i];
					}
					Team.DEAFULT_FORMATION_EVA[j][i] = (int)alpha;
					
					alpha2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i];
					if (alpha2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i - 1]) {
						alpha2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i - 1];
					}
					if (alpha2 > Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j + 1][i]) {
						alpha2 = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j + 1][i];
					}
					Team.DEAFULT_FORMATION_EVA_PENALTYAREA[j][i] = (int)alpha2;
				}
			}

			//ゴール前ゴール幅で終わり（ゴール前から）はアドレスを調整する
			for (int i = 4; i <= 6; i++) {
				Team.DEAFULT_FORMATION_EVA[Team.DEAFULT_FORMATION_EVA.Length - 1][i] = Team.DEAFULT_FORMATION_EVA[Team.DEAFULT_FORMATION_EVA.Length - 1][i] * 0 / 100;
				Team.DEAFULT_FORMATION_EVA_PENALTYAREA[Team.DEAFULT_FORMATION_EVA_PENALTYAREA.Length - 1][i] = Team.DEAFULT_FORMATION_EVA_PENALTYAREA[Team.DEAFULT_FORMATION_EVA_PENALTYAREA.Length - 1][i] * 0 / 100;
			}
		}

		/// <summary>
		/// Builds AppData.map_ for a stadium from the archive in the record store; the order Init,
		/// LoadMap, SetCoatLine, SetDefaultCoatEva is required because each step reads arrays the
		/// previous one fills. The finally block closes the inflater and the store whether or not a
		/// step throws.
		/// </summary>
		public static void CreateMap(int stadiumId, string fileName) {
			AppData apdat = AppData.GetInstance();
			RecordStore recordStore_r = null;
			JarInflater inflator = null;
			try {
				recordStore_r = RecordStore.OpenRecordStore((int)RecordStore.RECORDSTORE.FILE);
				inflator = new JarInflater(recordStore_r.ReadRecord((int)RecordStore.RECORDSTORE.BACKCOM));

				apdat.map_ = new Map();
				apdat.map_.Init();
				apdat.map_.LoadMap(stadiumId, inflator.GetData(fileName + ".gmap"));

				apdat.map_.SetCoatLine();
				apdat.map_.SetDefaultCoatEva();
				apdat.map_.stadiumId_ = stadiumId;
				
				// Draw_coat and Draw_copyArea index mapchipGrounds with this, so each stadium id
				// needs a matching ground entry.
				MAP_GROUND = stadiumId;
			} catch (Exception e) {
				throw e;
			} finally {
				if (inflator != null) {
					inflator.Close();
				}
				inflator = null;
				if (recordStore_r != null) {
					recordStore_r.CloseRecordStore();
				}
				recordStore_r = null;
			}
		}

		/// <summary>
		/// Parses the stadium map: two shorts for width and height, the tile ids, the court base
		/// point, then an object count and three shorts per object. Rows are read from the last
		/// index down, so with height 2 and width 3 the first three values fill row 1. Exceptions
		/// are logged and not rethrown, so CreateMap continues with whatever was read.
		/// </summary>
		public void LoadMap(int stadiumId, byte[] source) {
			ByteArrayInputStream src = null;
			try {
				src = new ByteArrayInputStream(source);
				MAPCHIP_FIELD_WNUM = StreamUtil.ReadShort(src);
				MAPCHIP_FIELD_HNUM = StreamUtil.ReadShort(src);
				MAPCHIP_IMG = JTool.MakeArray<int[][]>(new int[] {MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM});
				for (int i = MAPCHIP_FIELD_HNUM - 1; i >= 0 ; i--) {
					for (int j = 0; j < MAPCHIP_FIELD_WNUM; j++) {
						MAPCHIP_IMG[i][j] = StreamUtil.ReadShort(src);
					}
				}

				COAT_BASEPOINT = new int[2];
				COAT_BASEPOINT[0] = StreamUtil.ReadShort(src);
				COAT_BASEPOINT[1] = StreamUtil.ReadShort(src);
				
				StadiumData stdDat_ = apdat_.stadiumData_[stadiumId];
				// Adds the stadium's mapchip_oy_ to the base point's row before SetCoatLine places
				// the court with it.
				COAT_BASEPOINT[1] += stdDat_.mapchip_oy_;
				
				int objLen = StreamUtil.ReadShort(src);
				mapObjects_ = new MapObject[objLen];
				for (int i = 0; i < mapObjects_.Length; i++) {
					mapObjects_[i] = new MapObject();
					mapObjects_[i].img_ = StreamUtil.ReadShort(src);
					mapObjects_[i].spos_[0] = StreamUtil.ReadShort(src);
					// The object's y is stored negated.
					mapObjects_[i].spos_[1] = -StreamUtil.ReadShort(src);
				}
				src.Close();
			} catch (Exception e) {
				Log.Info(e);
			} finally {
				try {
					if (src != null) {
						src.Close();
					}
					src = null;
				} catch (Exception e) {
					Log.Info(e);
				}
			}
		}
		
		/// <summary>
		/// Scratch for Draw_coat's camera square: global corners, screen corners and tile
		/// addresses.
		/// </summary>
		private Vector3D[] cameraRect_gpos = new Vector3D[4]; 
		private int[][] cameraRect_spos = JTool.MakeArray<int[][]>(new int[] {4, 2});
		
		private int[][] cameraRectAddress = JTool.MakeArray<int[][]>(new int[] {4, 2});
		
		/// <summary>
		/// Queues the field, goals, overlay and map objects for the frame, in that order, and
		/// advances temp_frame.
		/// </summary>
		public void Draw(Graphics g, bool offscreen) {
			Draw_coat(g, offscreen);
			Draw_goal(g);
			Draw_lineAndGoal(g);
			Draw_mapobject(g);
			this.temp_frame++;
		}

		private int[] center_spos = new int[2];

		private int[] mapchip_off = new int[2];

		private int[] screen_pos = new int[2];
		
		/// <summary>
		/// Queues every field tile, using the stadium's img_out_ chip for empty tiles and the
		/// stadium ground chip for chips flagged as ground, plus court markings for each tile
		/// inside the array; it also updates Camera.camera_spos and Camera.camera_gpos from the
		/// camera.
		/// </summary>
		public void Draw_coat(Graphics g, bool offscreen) {
			//マップの背景を描画
			data.MapchipMatch dt = mapchipGrounds[MAP_GROUND];
			
			Camera.camera_spos[0] = (int)Camera.pos.x_;
			Camera.camera_spos[1] = (int)Camera.pos.y_;
			Camera.ConvertScreenToGlobal(Camera.camera_spos, Camera.camera_gpos);

			// A square 180 px each way around the camera, converted to global coordinates and then
			// to clamped tile addresses by mapping -450..450 and -900..900 onto the field size.
			this.cameraRect_spos[0][0] = Camera.camera_spos[0] - 180;
			this.cameraRect_spos[0][1] = Camera.camera_spos[1] + 180;
			
			this.cameraRect_spos[1][0] = Camera.camera_spos[0] + 180;
			this.cameraRect_spos[1][1] = Camera.camera_spos[1] + 180;
			
			this.cameraRect_spos[2][0] = Camera.camera_spos[0] + 180;
			this.cameraRect_spos[2][1] = Camera.camera_spos[1] - 180;
			
			this.cameraRect_spos[3][0] = Camera.camera_spos[0] - 180;
			this.cameraRect_spos[3][1] = Camera.camera_spos[1] - 180;
			
			for(int i = 0; i < this.cameraRect_gpos.Length; i++) {
				if(this.cameraRect_gpos[i] == null) {
					this.cameraRect_gpos[i] = new Vector3D();
				}
				Camera.ConvertScreenToGlobal(this.cameraRect_spos[i], this.cameraRect_gpos[i]);
				this.cameraRectAddress[i][0] = (int)GameUtil.RateConvert(this.cameraRect_gpos[i].x_, -450, 450, 0, MAPCHIP_FIELD_WNUM - 1, true);
				this.cameraRectAddress[i][1] = (int)GameUtil.RateConvert(this.cameraRect_gpos[i].z_, -900, 900, 0, MAPCHIP_FIELD_HNUM - 1, true);
			}
			
			int addressx1 = this.cameraRectAddress[0][0] - 1;
			int addressx2 = this.cameraRectAddress[2][0] + 1 + 2;
			
			
			int addressy1 = this.cameraRectAddress[1][1] + 1;
			int addressy2 = this.cameraRectAddress[3][1] - 2 + 1;

			//基準スクロール座標
			this.center_spos[0] = Camera.MAP_SCREEN_W1;
			this.center_spos[1] = Camera.MAP_SCREEN_H1;
			
			float scroll_x = -COAT_BASEPOINT[0] - (1) / 2F;
			float scroll_y = -COAT_BASEPOINT[1] + (1) / 2F;

			this.mapchip_off[0] = (int)((scroll_y * STEP_W) / 2.0F + (scroll_x * STEP_W) / 2.0F);
			this.mapchip_off[1] = (int)((scroll_y * STEP_H) / 2.0F - (scroll_x * STEP_H) / 2.0F);

			int temp;

			if (addressy1 < addressy2) {
				temp = addressy1;
				addressy1 = addressy2;
				addressy2 = temp;
			}
			
			if (addressx2 < addressx1) {
				temp = addressx2;
				addressx2 = addressx1;
				addressx1 = temp;
			}

			// The loops run over all columns and over rows from MAPCHIP_SPOS.Length down to 0; the
			// first row index is one past the array, so it goes through the out-of-range branch
			// and gets img_out_ chips.
			addressx1 = 0;
			addressx2 = MAPCHIP_SPOS[0].Length;
			addressy1 = MAPCHIP_SPOS.Length;
			addressy2 = 0;

			// On GROUND and SNOW fields, tiles marked in MAPCHIP_SPINFO use the chip after the
			// ground chip.
			bool grassMode_v2 = (MAP_GROUND == MAP_GROUND_GROUND || MAP_GROUND == MAP_GROUND_SNOW);
			int py = 0;

			for (int i = addressy1; i >= addressy2; i--) {
				for (int j = addressx1; j < addressx2; j++) {
					data.MapchipMatch cpDt = null;
					//--自作マッチングに対応してないので適当に描画

					if (i < 0 || i >= MAPCHIP_SPOS.Length || j < 0 || j >= MAPCHIP_SPOS[0].Length) {
						// Positions past the array follow the same isometric formula as
						// SetCoatLine, so the border row lines up with the field.
						this.screen_pos[0] = i * STEP_W / 2 + j * STEP_W / 2 - center_spos[0] + mapchip_off[0];
						this.screen_pos[1] = i * STEP_H / 2 - j * STEP_H / 2 - center_spos[1] + mapchip_off[1];
						Camera.ConvertScreenToCamera(this.screen_pos, camera_pos);
						py = -200 + camera_pos[1];
						cpDt = this.apdat_.mapchipMatch_[this.apdat_.stadiumData_[this.stadiumId_].img_out_];
						Image img = this.apdat_.resMapChip_.img[cpDt.img_];
						this.apdat_.InsertGameObject(5, 0, py,cpDt.img_, cpDt.seb_, 0, camera_pos[0], camera_pos[1], false, 0);
						continue;
					}
					
					Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][j], camera_pos);

					// Empty tiles use the stadium's img_out_ chip.
					if (MAPCHIP_IMG[i][j] == -1) {
						cpDt = this.apdat_.mapchipMatch_[this.apdat_.stadiumData_[this.stadiumId_].img_out_];
					} else {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][j], camera_pos);

						cpDt = this.apdat_.mapchipMatch_[MAPCHIP_IMG[i][j]];
						// Chips whose flag_ passes the check with 2 take the stadium ground chip
						// instead, or the chip after it on marked GROUND and SNOW tiles.
						if (BitUtil.Check(cpDt.flag_, 2)) {
							if (grassMode_v2 && MAPCHIP_SPINFO[i][j] == 1) {
								cpDt = this.apdat_.mapchipMatch_[dt.id_ + 1];
							} else {
								cpDt = dt;
							}
						}
					}

					Image img_1 = this.apdat_.resMapChip_.img[cpDt.img_];

					// Relies on camera_pos holding this tile's camera position and restores it
					// before returning, so py below still uses this tile.
					this.Draw_coatLine(g, j, i, camera_pos[0], camera_pos[1]);

					// Chips whose flag_ passes the check with 1 get a py 100 lower than other
					// chips.
					py = BitUtil.Check(cpDt.flag_, 1) ? -200 + camera_pos[1] : -100 + camera_pos[1];

					this.apdat_.InsertGameObject(5, 0, py, cpDt.img_, cpDt.seb_, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			}
		}
		
		/// <summary>
		/// Drawn only when SoccerForm.SHOW_DEBUGDRAW2 is 2 and some team has or last had the ball:
		/// the frect_pos rectangle of team 0 and the holding team's line between its
		/// amefto_goalPos_ points, labelled with chargeNum_ + 1.
		/// </summary>
		public void Draw_lineAndGoal(Graphics g) {
			// Team id from the ball's owner, else its last owner; it stays -1 with no ball or no
			// owner, which skips the whole overlay.
			int ball_holdteamId = -1;
			if (this.udat_.ball_ != null) {
				if (this.udat_.ball_.owner_ != null) {
					ball_holdteamId =  this.udat_.ball_.owner_.team_id_;
				} else if (this.udat_.ball_.lastOwner_ != null) {
					ball_holdteamId =  this.udat_.ball_.lastOwner_.team_id_;
				}
			}
			
			if (SoccerForm.SHOW_DEBUGDRAW2 == 2 && ball_holdteamId != -1) {
				int x_offset = -1;
				//コートフォーメーション矩形描画
				for(int j = 0;j < this.udat_.teams_.Length;j++) {
					if(j == 0) {
						g.SetColor(Graphics.GetColorOfRGB (255, 206, 16));
					}else{
						g.SetColor(Graphics.GetColorOfRGB (255, 168, 255));
					}
					
					Team t = this.udat_.teams_[j]; 
					
					// Team 1 is skipped after its colour is set, so only team 0's rectangle is
					// drawn.
					if(j == 1) {
						continue;
					}
					for(int i = 0;i<t.frect_pos.Length;i++) {
						Camera.ConvertGlobalToCamera(t.frect_pos[i], t.frect_cpos[i]);
					}
					x_offset = -1;
					// Each edge is drawn three times, shifted -1, 0 and +1 px in x, for a 3 px
					// line; (i + 1) % 4 closes the loop back to corner 0, so the rectangle needs
					// four corners.
					for(int i = 0;i<t.frect_cpos.Length;i++) {						
						g.DrawLine(t.frect_cpos[i][0] + x_offset, t.frect_cpos[i][1], t.frect_cpos[(i + 1) % 4][0] + x_offset, t.frect_cpos[(i + 1) % 4][1], 1);
						g.DrawLine(t.frect_cpos[i][0] + x_offset + 1, t.frect_cpos[i][1], t.frect_cpos[(i + 1) % 4][0] + x_offset + 1, t.frect_cpos[(i + 1) % 4][1], 1);
						g.DrawLine(t.frect_cpos[i][0] + x_offset + 2, t.frect_cpos[i][1], t.frect_cpos[(i + 1) % 4][0] + x_offset + 2, t.frect_cpos[(i + 1) % 4][1], 1);
					}
				} 

				//アメフトゴールライン描画
				Camera.ConvertGlobalToCamera(this.udat_.teams_[ball_holdteamId].amefto_goalPos_[0], this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0]);
				Camera.ConvertGlobalToCamera(this.udat_.teams_[ball_holdteamId].amefto_goalPos_[1], this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1]);

				// Colour alternates every two frames: temp_frame 0 and 1 use the bright colour, 2
				// and 3 the pale one.
				if(this.temp_frame % 4 < 2) {
					if(ball_holdteamId == 0) {
						g.SetColor(Graphics.GetColorOfRGB (255, 255, 0));
					}else{
						g.SetColor(Graphics.GetColorOfRGB (0, 0, 255));
					}
				}else{
					if(ball_holdteamId == 0) {
						g.SetColor(Graphics.GetColorOfRGB (200, 255, 100));
					}else{
						g.SetColor(Graphics.GetColorOfRGB (100, 100, 255));
					}
				}

				x_offset = -1;
				g.DrawLine(this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][0] + x_offset, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][1], this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][0] + x_offset, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][1], 1);
				g.DrawLine(this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][0] + x_offset + 1, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][1], this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][0] + x_offset + 1, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][1], 1);
				g.DrawLine(this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][0] + x_offset + 2, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][1], this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][0] + x_offset + 2, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][1], 1);

				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				// Label at both ends and at the midpoint, shifted 9 px left and 18 px up;
				// chargeNum_ 0 shows as 1st.
				g.DrawString("" + (this.udat_.teams_[ball_holdteamId].chargeNum_ + 1) +"st", this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][0] - 9, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][1] - 18);
				g.DrawString("" + (this.udat_.teams_[ball_holdteamId].chargeNum_ + 1) +"st", (this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][0] + this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][0]) / 2 - 9, (this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[0][1] + this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][1]) / 2 - 18);
				g.DrawString("" + (this.udat_.teams_[ball_holdteamId].chargeNum_ + 1) +"st", this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][0] - 9, this.udat_.teams_[ball_holdteamId].amefto_cameraPos_[1][1] - 18);

			}
		}
		
		/// <summary>
		/// Queues only field tiles whose image is shorter than STEP_H and that overlap the screen
		/// strips in draw_rect, with their court markings; empty tiles are skipped. draw_rect[0] is
		/// the top strip height, [1] the right strip width, [2] the bottom strip height and [3] the
		/// left strip width.
		/// </summary>
		public void Draw_copyArea(Graphics g, int[] draw_rect) {
			bool draw_flag =  false;
			int sw;
			int sh;

			data.MapchipMatch mapDt = mapchipGrounds[MAP_GROUND];
			
			bool grassMode = (MAP_GROUND == MAP_GROUND_GROUND || MAP_GROUND == MAP_GROUND_SNOW);
			
			int count = 0;
			int count2 = 0;
			
			for (int i = MAPCHIP_FIELD_HNUM - 1; i >= 0; i--) {
				for (int j = 0; j < MAPCHIP_FIELD_WNUM; j++) {
					count++;
					if (MAPCHIP_IMG[i][j] == -1) {
						continue;
					}
					
                    data.MapchipMatch dt = apdat_.mapchipMatch_[MAPCHIP_IMG[i][j]];
                    
                    if (BitUtil.Check(dt.flag_, 2)) {
                        if (grassMode && MAPCHIP_SPINFO[i][j] == 1) {
                            dt = apdat_.mapchipMatch_[mapDt.id_ + 1];
                        } else {
                            dt = mapDt;
                        }
                    }
                    
                    Image img = apdat_.resMapChip_.img[dt.img_];
					
					sh = img.GetHeight();
					
					if(sh >= STEP_H) {
						continue;
					}
					
					sw = img.GetWidth();

					Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][j], camera_pos);
					
					draw_flag = false;
					
					// The chip box starts 29 - sh px below camera_pos[1]; a strip is tested only
					// when its entry is non-zero, the right-strip test also checks the left strip,
					// and the first hit skips the later tests.
					if(draw_rect[0]!=0 && 
					   GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 29 - sh, sw, sh, 
					                       SoccerForm.VIEW_X, SoccerForm.VIEW_Y,
					                       SoccerForm.VIEW_W, draw_rect[0], false)) {
						draw_flag = true;
					}
					if(draw_rect[1]!=0 && !draw_flag) {
						if(GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 29 - sh, sw, sh, 
						                       SoccerForm.VIEW_W - draw_rect[1],  SoccerForm.VIEW_Y,
						                       draw_rect[1], SoccerForm.VIEW_H, false)) {
							draw_flag = true;
						}
						if(GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 29 - sh, sw, sh, 
						                       SoccerForm.VIEW_X, SoccerForm.VIEW_Y,
						                       draw_rect[3], SoccerForm.VIEW_H, false)) {
							draw_flag = true;
						}
					}
					if(draw_rect[2]!=0 && !draw_flag) {
						if(GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 29 - sh, sw, sh, 
						                       SoccerForm.VIEW_X,  SoccerForm.VIEW_Y + SoccerForm.VIEW_H - draw_rect[2],
						                       SoccerForm.VIEW_W, draw_rect[2], false)) {
							draw_flag = true;
						}
					}
					if(draw_rect[3]!=0 && !draw_flag) {
						if(GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 29 - sh, sw, sh, 
						                       SoccerForm.VIEW_X , SoccerForm.VIEW_Y,
						                       draw_rect[3], SoccerForm.VIEW_H, false)) {
							draw_flag = true;
						}
					}
					if(draw_flag) {
						count2++;
						// Unlike Draw_coat, the tile's camera y is passed directly as py.
						this.apdat_.InsertGameObject(5, 0, camera_pos[1],dt.img_, dt.seb_, 0, camera_pos[0], camera_pos[1], false, 0);
						this.Draw_coatLine(g, j, i, camera_pos[0], camera_pos[1]);
					}
				}
			}
		}
		private static int[] old_camera_pos = new int[2];

		/// <summary>
		/// Queues the court-marking sprites that belong on one tile, chosen by its address relative
		/// to COAT_BASEPOINT; one tile can get several pieces. Positions come from the camera_pos
		/// field, which the caller must have set for this tile, and some branches point camera_pos
		/// at the tile one column left before restoring it.
		/// </summary>
		public void Draw_coatLine(Graphics g, int address_x, int address_y, int dx, int dy) {
			int mapchip_coat_addressx = address_x - COAT_BASEPOINT[0];
			int mapchip_coat_addressy = address_y - COAT_BASEPOINT[1];

			// Only columns 0 to MAPCHIP_COAT_WNUM and rows -1 to MAPCHIP_COAT_HNUM carry markings,
			// one past the court on some sides for the outer lines.
			if (mapchip_coat_addressx < 0) {
				return;
			}
			
			if (mapchip_coat_addressx > MAPCHIP_COAT_WNUM) {
				return;
			}
			
			if (mapchip_coat_addressy < -1) {
				return;
			}
			
			if (mapchip_coat_addressy > MAPCHIP_COAT_HNUM) {
				return;
			}

			// Saved so the branches that move camera_pos to another tile, and the final restore,
			// hand the original position back to the caller.
			old_camera_pos[0] = camera_pos[0];
			old_camera_pos[1] = camera_pos[1];

			int py = 0;

			py = -99 + camera_pos[1] + 1;
			// Side lines on columns 0 and WNUM for rows 0 to HNUM - 1, end lines on rows -1 and
			// HNUM - 1 across the width; the chain is if/else, so a tile matching two cases gets
			// only the first piece.
			if (mapchip_coat_addressx == 0 && mapchip_coat_addressy >= 0 && mapchip_coat_addressy <= MAPCHIP_COAT_HNUM - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0], camera_pos[1], false, 0);
			} else if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM && mapchip_coat_addressy >= 0 && mapchip_coat_addressy <= MAPCHIP_COAT_HNUM - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0], camera_pos[1], false, 0);
			} else if (mapchip_coat_addressy == -1 && mapchip_coat_addressx >= 0 && mapchip_coat_addressx <= MAPCHIP_COAT_WNUM - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0], camera_pos[1], false, 0);
			} else if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1  && mapchip_coat_addressx >=0 && mapchip_coat_addressx <= MAPCHIP_COAT_WNUM) {
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0], camera_pos[1], false, 0);
			}
			
			py = -99 + camera_pos[1] + 1;
			
			// Corner pieces on the four corner tiles, some shifted by 1 or 2 px.
			if (mapchip_coat_addressx == 0 && mapchip_coat_addressy == 0){
				this.apdat_.InsertGameObject(10, 0, py, 14, 11, 0, camera_pos[0] - 2, camera_pos[1] + 1, false, 0);
			}else if (mapchip_coat_addressx == 0 && mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 11, 8, 0, camera_pos[0], camera_pos[1], false, 0);
			}else if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM - 1 && mapchip_coat_addressy == 0) {
				this.apdat_.InsertGameObject(10, 0, py, 13, 10, 0, camera_pos[0], camera_pos[1] + 2, false, 0);
			}else if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM - 1 && mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1 ) {
				this.apdat_.InsertGameObject(10, 0, py, 12, 9, 0, camera_pos[0] + 2, camera_pos[1] + 1, false, 0);
			}
			
			py = -99 + camera_pos[1] + 1;
			
			// Halfway line on row HNUM / 2 - 1 = 7, and the centre circle split over the four
			// tiles around column WNUM / 2 = 5: columns 4 and 5, rows 7 and 8.
			if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM / 2 - 1 && mapchip_coat_addressx >= 0 && mapchip_coat_addressx <= MAPCHIP_COAT_WNUM - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0], camera_pos[1], false, 0);
			}
			if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM / 2 && mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 15, 12, 0, camera_pos[0], camera_pos[1], false, 0);
			} else if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM / 2 && mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
				this.apdat_.InsertGameObject(10, 0, py, 16, 13, 0, camera_pos[0], camera_pos[1], false, 0);
			} else if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM / 2 - 1 && mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
				this.apdat_.InsertGameObject(10, 0, py, 17, 14, 0, camera_pos[0], camera_pos[1], false, 0);
			} else if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM / 2 - 1 && mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 - 1) {
				this.apdat_.InsertGameObject(10, 0, py, 18, 15, 0, camera_pos[0], camera_pos[1], false, 0);
			}

			py = -99 + camera_pos[1] + 1;

			// Box near row 0: corners at columns WNUM / 4 = 2 and WNUM * 3 / 4 = 8 on row 2, its
			// sides on rows 0 to 2 and its front on row 2 between them.
			if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 4 && mapchip_coat_addressy == 2) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0] - 1, camera_pos[1] + 15, false, 0);
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0] + 1, camera_pos[1] + 15, false, 0);
			} else if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM * 3 / 4 && mapchip_coat_addressy == 2) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0] - 1 , camera_pos[1] + 15, false, 0);
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0] - 1 + 1 - STEP_H, camera_pos[1] + 15 - 15, false, 0);
			} else if ((mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 4 || mapchip_coat_addressx == MAPCHIP_COAT_WNUM * 3 / 4) && (mapchip_coat_addressy >= 0 && mapchip_coat_addressy <= 2)) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0] + 15, camera_pos[1] + 7, false, 0);
			} else if (mapchip_coat_addressx >= MAPCHIP_COAT_WNUM / 4 && mapchip_coat_addressx <= MAPCHIP_COAT_WNUM * 3 / 4 && mapchip_coat_addressy == 2) {
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0] - 15, camera_pos[1] + 7, false, 0);
			}
			// Smaller box at that end: ends at columns 4 and 7 and the front across columns 4 to 6
			// on row 0.
			if (mapchip_coat_addressx == 4 || mapchip_coat_addressx == 7) {
				if (mapchip_coat_addressy == 0) {
					this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			}
			
			if (mapchip_coat_addressx >= 4 && mapchip_coat_addressx <= 6) {
				if (mapchip_coat_addressy == 0) {
					this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			}

			py = -99 + camera_pos[1] + 1;

			// Mirror of the larger box at the far end: corners on row HNUM - 3 = 13 and sides on
			// rows 14 and 15.
			if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 4 && mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1 - 2) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0] - 1 + STEP_H, camera_pos[1] + 15 - 15, false, 0);
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0] + 1, camera_pos[1] + 15, false, 0);
			} else if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM * 3 / 4 && mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1 - 2) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0] - 1 + STEP_H - 2, camera_pos[1] + 15 - 15 + 1, false, 0);
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0] - 1 + 1 - STEP_H, camera_pos[1] + 15 - 15, false, 0);
			} else if ((mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 4 || mapchip_coat_addressx == MAPCHIP_COAT_WNUM * 3 / 4) && (mapchip_coat_addressy >= MAPCHIP_COAT_HNUM - 2 && mapchip_coat_addressy <= MAPCHIP_COAT_HNUM - 1)) {
				this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0] + 15 - 4, camera_pos[1] + 7 + 2, false, 0);
			} else if (mapchip_coat_addressx >= MAPCHIP_COAT_WNUM / 4 && mapchip_coat_addressx <= MAPCHIP_COAT_WNUM * 3 / 4 && mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1 - 2) {
				this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0] - 15 - 1 + 2, camera_pos[1] + 7 + 1, false, 0);
			}
			// Far smaller box: ends on row HNUM - 1 and front on row HNUM - 2.
			if (mapchip_coat_addressx == 4 || mapchip_coat_addressx == 7) {
				if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 1) {
					this.apdat_.InsertGameObject(10, 0, py, 20, 17, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			}
			
			if (mapchip_coat_addressx >= 4 && mapchip_coat_addressx <= 6) {
				if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 2) {
					this.apdat_.InsertGameObject(10, 0, py, 19, 16, 0, camera_pos[0], camera_pos[1], false, 0);
				}
			}
			
			// Arc pieces at columns 4 to 6 on row 2; column 5 in this block and column 6 in the
			// next place the piece from the tile one column left, using MAPCHIP_SPOS with the
			// absolute address, then restore camera_pos.
			if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 - 1 || mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
				if (mapchip_coat_addressy == 2) {
					if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
					}
					py = -99 + camera_pos[1] + 1;
					this.apdat_.InsertGameObject(10, 0, py, BAR_H, 18, 0, camera_pos[0] + 27, camera_pos[1], false, 0);
					camera_pos[0] = old_camera_pos[0];
					camera_pos[1] = old_camera_pos[1];
				}
			}
			if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 || mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 + 1) {
				if (mapchip_coat_addressy == 2) {
					if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[address_y][address_x], camera_pos);
					}
					if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 + 1) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
					}
					py = -99 + camera_pos[1] + 1;
					this.apdat_.InsertGameObject(10, 0, py, 22, 19, 0, camera_pos[0] + 27, camera_pos[1], false, 0);
					camera_pos[0] = old_camera_pos[0];
					camera_pos[1] = old_camera_pos[1];
				}
			}

			// Same arc pieces for row HNUM - 3 = 13.
			if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 - 1 || mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
				if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 3) {
					if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
					}
					py = -99 + camera_pos[1] + 1;
					
					this.apdat_.InsertGameObject(10, 0, py, 23, 20, 0, camera_pos[0] + 1 + 2, camera_pos[1] + 7 + 1, false, 0);
					camera_pos[0] = old_camera_pos[0];
					camera_pos[1] = old_camera_pos[1];
				}
			}
			if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 || mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 + 1) {
				if (mapchip_coat_addressy == MAPCHIP_COAT_HNUM - 3) {
					if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[address_y][address_x], camera_pos);
					}
					if (mapchip_coat_addressx == MAPCHIP_COAT_WNUM / 2 + 1) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[address_y][address_x - 1], camera_pos);
					}
					py = -99 + camera_pos[1] + 1;
					
					this.apdat_.InsertGameObject(10, 0, py, 24, BAR_H, 0, camera_pos[0] + 15  + 4  + 2 - 3, camera_pos[1] + 7 + 1 - 7, false, 0);
					camera_pos[0] = old_camera_pos[0];
					camera_pos[1] = old_camera_pos[1];
				}
			}
			// Final restore so the caller sees the position it passed in, whatever branch ran.
			camera_pos[0] = old_camera_pos[0];
			camera_pos[1] = old_camera_pos[1];
		}
		
		
		/// <summary>
		/// Draws an 80 by 40 px overview in the lower right, inset 6 px and clear of the side
		/// soft-key width, with a 4 by 4 dot per shown player and one for the ball. Global z maps
		/// across the width (900 at the right edge) and x down the height (-450 at the top), so z
		/// 0, x 0 lands at sx + 40, sy + 20.
		/// </summary>
		public void Draw_miniMap(Graphics g) {
			GameView gvInst = GameView.GetInstance();
			int sidew = gvInst.GetSideSoftWidth();
			int mapw = 80;
			int maph = 40;

			int sx = gvInst.GetGameWidth() - 6 - mapw - sidew;
			int sy = gvInst.GetGameHeight() - 6 - maph;
			
			g.DrawImage(this.apdat_.resCom_.img[92], sx, sy);
			
			int mapx;
			int mapy;
			
			// Teams are drawn from last to first, each taking the 4 px sprite cell at x = team
			// index * 5; players whose flag_ passes the check with 2097152 are left out.
			for (int i = this.udat_.teams_.Length - 1; i >= 0; i--) {
				for (int j = 0; j < this.udat_.teams_[i].players_.Length; j++) {
					Player p = this.udat_.teams_[i].players_[j];
					
					if (BitUtil.Check(p.flag_, 2097152)) {
						continue;
					}
					
					mapx = (int)GameUtil.RateConvert(p.pos_.z_, 900, -900, sx + mapw, sx, false);
					mapy = (int)GameUtil.RateConvert(p.pos_.x_, -450, 450, sy, sy + maph, false);
					
					g.DrawImage(this.apdat_.resCom_.img[93], mapx - 2, mapy - 2, 0 + i * 5, 0, 4, 4);
				}
			}
			
			int distx;
            int disty;
            
            // When SHOW_DEBUGDRAW2 is 2, each team's fPos_ box: fPos_[0] and [1] give the centre,
            // fPos_[2] and [3] the sizes across and along the field, negative sizes clamped to 0.
            if (SoccerForm.SHOW_DEBUGDRAW2 == 2) {
                for (int i = 0; i < this.udat_.teams_.Length; i++) {
                    if (i == 0) {
                        g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
                    } else {
                        g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
                    }
                    
                    mapx = (int)GameUtil.RateConvert(this.udat_.teams_[i].fPos_[1], 900, -900, sx + mapw, sx, false);
                    mapy = (int)GameUtil.RateConvert(this.udat_.teams_[i].fPos_[0], -450, 450, sy, sy + maph, false);
                    
                    distx = (int)GameUtil.RateConvert(this.udat_.teams_[i].fPos_[2], 0, 900, 0, maph, false);
                    disty = (int)GameUtil.RateConvert(this.udat_.teams_[i].fPos_[3], 0, 1800, 0, mapw, false);
                    
                    if (distx < 0) {
                        distx = 0;
                    }
                    
                    if (disty < 0) {
                        disty = 0;
                    }
                    
                    g.DrawRect(mapx - (disty / 2), mapy - (distx / 2), disty, distx);
                }
            }
            
            Ball ball = this.udat_.ball_;
            mapx = (int)GameUtil.RateConvert(ball.pos_.z_, 900, -900, sx + mapw, sx, false);
            mapy = (int)GameUtil.RateConvert(ball.pos_.x_, -450, 450, sy, sy + maph, false);
            
            // The ball uses the sprite cell at x 10.
            g.DrawImage(this.apdat_.resCom_.img[93], mapx - 2, mapy - 2, 10, 0, 4, 4);
        }

        /// <summary>
        /// Queues the eight sprites of each goal around the goal centre set by SetCoatLine; GOAL1
        /// and GOAL2 each hold one point, so after each conversion loop camera_pos is that goal's
        /// centre.
        /// </summary>
        public void Draw_goal(Graphics g) {
            int offx = -13;
            int offy = 17;

            for (int i = 0; i < GOAL1.Length; i++) {
                Camera.ConvertScreenToCamera(GOAL1[i], this.camera_pos);
            }

            for (int i = 0; i < GOAL1_PARTS_POS.Length; i++) {
                int sx = this.camera_pos[0] + GOAL1_PARTS_POS[i][0] + offx;
                int sy = this.camera_pos[1] + GOAL1_PARTS_POS[i][1] + offy;
                // py adds the part's bias from GRA entry 2, e.g. part 3 of goal 1 sits at y -45 +
                // 17 and adds 29.
                int py = -100 + this.camera_pos[1] + GOAL1_PARTS_POS[i][1] + offy + GOAL1_PARTS_GRA[i][2];

                this.apdat_.InsertGameObject(10, 0, py, GOAL1_PARTS_GRA[i][0], GOAL1_PARTS_GRA[i][1], 0, sx, sy, false, 0);
            }

            offx = 12;
            offy = 1;

            for (int i = 0; i < GOAL2.Length; i++) {
                Camera.ConvertScreenToCamera(GOAL2[i], this.camera_pos);
            }

			for (int i = 0; i < GOAL2_PARTS_POS.Length; i++) {
                int sx = this.camera_pos[0] + GOAL2_PARTS_POS[i][0] + offx;
                int sy = this.camera_pos[1] + GOAL2_PARTS_POS[i][1] + offy;
                int py = -100 + this.camera_pos[1] + GOAL2_PARTS_POS[i][1] + offy + GOAL2_PARTS_GRA[i][2];

                this.apdat_.InsertGameObject(10, 0, py, GOAL2_PARTS_GRA[i][0], GOAL2_PARTS_GRA[i][1], 0, sx, sy, false, 0);
            }
        }

        /// <summary>
        /// Queues each map object from the resMapObject_ sheet; py adds the image height, so the
        /// object's bottom edge sets its order.
        /// </summary>
        public void Draw_mapobject(Graphics g) {
            for (int i = 0; i < this.mapObjects_.Length; i++) {
                Camera.ConvertScreenToCamera(this.mapObjects_[i].spos_, this.camera_pos);
                bririlin.unity.ui.Image img = this.apdat_.resMapObject_.img[this.mapObjects_[i].img_];
                int py = -100 + this.camera_pos[1] + img.GetHeight();

                this.apdat_.InsertGameObject(9, 0, py, this.mapObjects_[i].img_, 0, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
            }
        }

        /// <summary>
        /// Same load skeleton as CreateMap, but reads the world map format and does not run
        /// SetCoatLine or SetDefaultCoatEva, so court geometry is not recomputed.
        /// </summary>
        public static void CreateWorldMap(string fileName) {
            AppData apdat = AppData.GetInstance();
            RecordStore recordStore_r = null;
            JarInflater inflator = null;
            try {
                recordStore_r = RecordStore.OpenRecordStore((int)RecordStore.RECORDSTORE.FILE);
                inflator = new JarInflater(recordStore_r.ReadRecord((int)RecordStore.RECORDSTORE.BACKCOM));

                apdat.map_ = new Map();
                apdat.map_.Init();
                apdat.map_.LoadWorldMap(inflator.GetData(fileName + ".gmap"));
            } catch (Exception e) {
                throw e;
            } finally {
                if (inflator != null) {
                    inflator.Close();
                }
                inflator = null;
                if (recordStore_r != null) {
                    recordStore_r.CloseRecordStore();
                }
                recordStore_r = null;
            }
        }
        
        /// <summary>
        /// Parses the world map: size, tile ids (last row first, as in LoadMap), a count of area
        /// records of six shorts each, and the map objects; then lays tiles out at 40 by 20 px,
        /// sets camera limits and seeds the clouds. The layout part sits after the finally block,
        /// so it runs even when parsing threw and was logged.
        /// </summary>
        public void LoadWorldMap(byte[] source) {
            ByteArrayInputStream src = null;
            try {
                src = new ByteArrayInputStream(source);
                MAPCHIP_FIELD_WNUM = StreamUtil.ReadShort(src);
                MAPCHIP_FIELD_HNUM = StreamUtil.ReadShort(src);
                MAPCHIP_IMG = JTool.MakeArray<int[][]>(new int[] {MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM});
                
                MAPCHIP_IMG_DRAW = JTool.MakeArray<int[][]>(new int[] {MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM});

                int mapLen;
                
                for (int i = MAPCHIP_FIELD_HNUM - 1; i >= 0 ; i--) {
                    for (int j = 0; j < MAPCHIP_FIELD_WNUM; j++) {
                    	MAPCHIP_IMG[i][j] = StreamUtil.ReadShort(src);
                    }
                }
				
				// Empties the list so a reload does not keep the previous map's areas.
				if(this.worldMapAreaList.Size() > 0) {
					this.worldMapAreaList.RemoveAllElements();
				}
				
				mapLen = StreamUtil.ReadShort(src);
				for(int i = 0; i < mapLen; i++) {
					int[] temp = new int[7];
					temp[0] = i;
					temp[1] = StreamUtil.ReadShort(src);
					temp[2] = StreamUtil.ReadShort(src);
					temp[3] = StreamUtil.ReadShort(src);
					temp[4] = StreamUtil.ReadShort(src);
					temp[5] = StreamUtil.ReadShort(src);
					temp[6] = StreamUtil.ReadShort(src);
					
					// Orders the corners so slot 1 <= slot 3 in x and slot 2 >= slot 4 in y before
					// the flip.
					if(temp[1] > temp[3]) {
						int temp2 = temp[3];
						temp[3] = temp[1];
						temp[1] = temp2;
					}
					
					if(temp[2] < temp[4]) {
						int temp3 = temp[4];
						temp[4] = temp[2];
						temp[2] = temp3;
					}
					
					// Flips y to match rows stored bottom-up; since y was ordered high to low,
					// slot 2 ends up <= slot 4. Worked: height 10, y corners 2 and 7 become 7 and
					// 2, then 2 and 7.
					temp[2] = MAPCHIP_FIELD_HNUM - 1 - temp[2];
					temp[4] = MAPCHIP_FIELD_HNUM - 1 - temp[4];
					temp[6] = MAPCHIP_FIELD_HNUM - 1 - temp[6];
					
					// Records keep file order, and slot 0 is what GetWorldMapData matches against
					// objectIndex_.
					this.worldMapAreaList.AddElement(temp);
				}

                //マップオブジェクト
                int objLen = StreamUtil.ReadShort(src);
                mapObjects_ = new MapObject[objLen];
                
                for (int i = 0; i < mapObjects_.Length; i++) {
                    
                    mapObjects_[i] = new MapObject();
                    mapObjects_[i].img_ = StreamUtil.ReadShort(src);
                    mapObjects_[i].spos_[0] = StreamUtil.ReadShort(src);
                    mapObjects_[i].spos_[1] = -StreamUtil.ReadShort(src);
                    
                }
                src.Close();
            } catch (Exception e) {
                Log.Info(e);
            } finally {
                try {
                    if (src != null) {
                        src.Close();
                    }
                    src = null;
                } catch (Exception e) {
                    Log.Info(e);
                }
            }
            
            MAPCHIP_SPOS = JTool.MakeArray<int[][][]>(new int[] {MAPCHIP_FIELD_HNUM, MAPCHIP_FIELD_WNUM, 2});

            int map_width = 40;
            int map_height = 20;
            
            // No centre or base-point shift here: tile (0, 0) sits at (0, 0), and row 2, column 1
            // at (2*20 + 1*20, 2*10 - 1*10) = (60, 10).
            for (int i = (MAPCHIP_SPOS.Length - 1); i >= 0; i--) {
                for (int j = 0; j < MAPCHIP_SPOS[i].Length; j++) {
                    MAPCHIP_SPOS[i][j][0] =  i * map_width / 2 + j * map_width / 2;
                    MAPCHIP_SPOS[i][j][1] =  i * map_height / 2 - j * map_height / 2;
                }
            }
            int width_ = MAPCHIP_SPOS[0].Length;
			int height_ = MAPCHIP_SPOS.Length;
			// Camera limits from the outer tiles, e.g. with 10 rows and 8 columns: [0][0] = -60,
			// [0][1] = 9*20 - 60 + 100 = 220, [1][0] = (180 + 140) + 80 = 400, [1][1] = -70 - 120
			// = -190.
			this.WM_CAMERA_RECT[0][0] = MAPCHIP_SPOS[0][0][0] - STEP_W;
			this.WM_CAMERA_RECT[0][1] = MAPCHIP_SPOS[height_ - 1][0][0] - STEP_W + 100;
			this.WM_CAMERA_RECT[1][0] = MAPCHIP_SPOS[height_ - 1][width_ - 1][0] + 80;
			this.WM_CAMERA_RECT[1][1] = MAPCHIP_SPOS[0][width_ - 1][1] - 120;
			
			int cx1 = MAPCHIP_SPOS[0][0][0];
			int cx2 = MAPCHIP_SPOS[MAPCHIP_SPOS.Length-1][MAPCHIP_SPOS[0].Length-1][0];
			
			int cy1 = MAPCHIP_SPOS[MAPCHIP_SPOS.Length-1][0][1];
			int cy2 = MAPCHIP_SPOS[0][MAPCHIP_SPOS[0].Length-1][1];
			// Slots 0 and 2 are the y range for placing clouds, slot 1 the right x edge and slot 3
			// the left x edge.
			cloudLinePos = new int[4];
			cloudLinePos[0] = cy1;
			cloudLinePos[1] = cx2;
			cloudLinePos[2] = cy2;
			cloudLinePos[3] = cx1;
			
			int cloudCount = 5;

			// Cloud count grows with the column count, mapping 7..35 columns onto 2..6, then adds
			// -1, 0 or +1 at random; the 5 above is always overwritten.
			cloudCount = GameUtil.RateConvert(MAPCHIP_SPOS[0].Length, 7, 35, 2, 6, true) + (GameUtil.Random(3) - 1);
			this.cloudList = new java.util.Vector();
			for(int i = 0;i < cloudCount;i++) {
				int rx = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, cx1, cx2, true);
				int ry = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, cy1, cy2, true);
				// Speed 1 or 2 px per update, with a 5 in 100 chance of 3; each record starts at
				// alpha 255.
				int vx = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 1, 2, true);
				if (GameUtil.Random(100) < 5) {
					 vx = 3;
				}
				cloudList.AddElement(new int[]{rx, ry, vx, 255});
			}
        }
        
        public int[] cloudLinePos;
		public java.util.Vector cloudList;
	
	   /// <summary>
	   /// Draws a gradient sky, then queues visible world tiles from MAPCHIP_IMG_DRAW, flags on
	   /// flag tiles, a highlight over the area under the camera, a marker per area with world map
	   /// data, and the clouds; yof moves all of these 9 px up.
	   /// </summary>
	   public void Draw_worldMap(Graphics g, int frame, SubForm subForm) {
			GameView gvInst = GameView.GetInstance();
			SubForm.Draw_gradationBack(g, 0, 0 + gvInst.GetGameWidth() - 1, 0, gvInst.GetGameHeight(), 41, 138, 250, 118, 217, 209);
			
			bool drawFlag = false;
			int yof = -5 - 4;

            for (int i = MAPCHIP_FIELD_HNUM - 1; i >= 0 ; i--) {
                for (int j = 0; j < MAPCHIP_FIELD_WNUM; j++) {
                	drawFlag = false;
                	data.MapchipWMap cpDt = null;
                	
                    if (MAPCHIP_IMG_DRAW[i][j] == -1) {
                        continue;
                    }

                    Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][j], camera_pos);

                    cpDt = apdat_.mapchipWMap_[MAPCHIP_IMG_DRAW[i][j]];
					
					// Flag tiles draw the grass chip beneath and set drawFlag so a flag sprite is
					// queued on top.
					if(cpDt.id_ == data.MapchipWMap.mapchipWMapData_flag.id_) {
						cpDt = data.MapchipWMap.mapchipWMapData_grass;
						drawFlag = true;
					}
					
                    Image img = apdat_.resMapChipWMap_.img[cpDt.img_];
                    
                    // Skips tiles whose 40 px wide image box misses the view extended 23 px
                    // downward.
                    if(!GameUtil.ChRectHitRect(camera_pos[0], camera_pos[1] + 19 - img.GetHeight() + yof, 40, img.GetHeight(), 0, 0, GameForm.VIEW_W, 23 + GameForm.VIEW_H, false)) {
					    continue;
				    }
					
					this.apdat_.InsertGameObject(8, 0, camera_pos[1] + yof,cpDt.img_, cpDt.seb_, 0, camera_pos[0], camera_pos[1] + yof, false, 0);
					
					if(drawFlag) {
						// (i * 9 + j) % 9 equals j % 9, so the default flag varies by column only;
						// an area with a national flag uses comNo 9 and that flag, otherwise an
						// area with a team uses comNo 8 and the team's uniform.
						int chipNo = (i * 9 + j) % 9;
			        	int comNo = 8;
			        	
			        	WorldMapData wmData = this.GetWorldMapData(this.leagueData_.id_, j, i);
			        	
						if(wmData != null) {
							if(wmData.nationalFlag_ != -1) {
								comNo = 9;
								chipNo = wmData.nationalFlag_;
							} else if(wmData.team_ != -1) {
								comNo = 8;
								chipNo = this.apdat_.tData_[wmData.team_].uniform_;
							}
						}

		                // Frames 8 to 15 of every 16 add 9, switching to the second set of flag
		                // images.
		                if (frame % 16 / 8 == 1) {
		                    chipNo += 9;
		                }
		                
		                this.apdat_.InsertGameObject(14, comNo, camera_pos[1] + 1 + yof, chipNo, 0, 0, camera_pos[0] + 17, camera_pos[1] - 13 + yof, false, 0);
					}
                }
			}
			// When wmParam_[0] is 0, every drawable tile of the area under Camera.camera_address
			// gets a highlight; rows t[2]..t[4] and columns t[1]..t[3] run in order because
			// LoadWorldMap normalized them.
			if(subForm.wmParam_[0] == 0) {
				int[] t = this.apdat_.map_.GetWorldMapAreaData(this.leagueData_.id_, Camera.camera_address[0], Camera.camera_address[1]);
				
				if(t != null) {
					for(int i = t[2]; i <= t[4]; i++) {
						for(int j = t[1]; j <= t[3];j++) {
							if (MAPCHIP_IMG_DRAW[i][j] == -1) {
		                        continue;
		                    }
		                    Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][j], camera_pos);
		                    
		                    this.apdat_.InsertGameObject(10, 0, camera_pos[1] + yof + 1 + 20, 264, 149, 0, camera_pos[0], camera_pos[1] + yof - 5, false, 0);
						}
					}
				}
			}
			// Each area with world map data gets a marker at its slot 5 and 6 address, passing its
			// id and the frame.
			for (int i = 0; i < this.worldMapAreaList.Size(); i++) {
					int[] temp = (int[])this.worldMapAreaList.ElementAt(i);
					WorldMapData tgtWmdat = this.GetWorldMapData(this.leagueData_.id_, temp[5], temp[6]);
					
					if (tgtWmdat == null) {
					    continue;
					}
					
					Camera.ConvertScreenToCamera(MAPCHIP_SPOS[temp[6]][temp[5]], camera_pos);
					this.apdat_.InsertGameObject(15, tgtWmdat.id_, camera_pos[1] + yof + 1 + BAR_H, 264, 149, frame, camera_pos[0], camera_pos[1] + yof, false, 0);
				}
			this.Draw_cloud(g);
		}
		
		/// <summary>
		/// Returns at once when GameForm.SHOW_WM_DEBUGDRAW is 0; otherwise draws a red circle on
		/// the tile under the camera if its chip passes the flag check with 16 or 4, then yellow
		/// lines through every column and every row of tiles.
		/// </summary>
		public void Draw_testAddressLine(Graphics g) {
			if(GameForm.SHOW_WM_DEBUGDRAW == 0) {
				return;
			}

			if ((Camera.camera_address[0] >= 0) && (Camera.camera_address[0] < MAPCHIP_FIELD_WNUM) && 
					(Camera.camera_address[1] >= 0) && (Camera.camera_address[1] < MAPCHIP_FIELD_HNUM) ) {
				int  mapChip = MAPCHIP_IMG[Camera.camera_address[1]][Camera.camera_address[0]];
				if(mapChip != -1) {
					data.MapchipWMap cpDt = apdat_.mapchipWMap_[mapChip];
					if(BitUtil.Check(cpDt.flag_, 16) || BitUtil.Check(cpDt.flag_, 4)) {
						Camera.ConvertScreenToCamera(MAPCHIP_SPOS[Camera.camera_address[1]][Camera.camera_address[0]],this.cpos1);
						int circle_w = 16;
						g.SetColor(Graphics.GetColorOfRGB(255,0,0));
						g.DrawArc(cpos1[0]-(circle_w/2)+20, cpos1[1]-(circle_w/2) , circle_w, circle_w, 0, 359, 1);
					}
				}
			}
				
			int addSpos = 0;
			
			for (int j = 0; j < MAPCHIP_FIELD_WNUM; j++) {
				Camera.ConvertScreenToCamera(MAPCHIP_SPOS[0][j],this.cpos1);
				
				Camera.ConvertScreenToCamera(MAPCHIP_SPOS[MAPCHIP_FIELD_HNUM - 1][j],this.cpos2);
				
				g.SetColor(Graphics.GetColorOfRGB(255,255,0));
				g.DrawLine(this.cpos1[0], this.cpos1[1] + addSpos, this.cpos2[0] , this.cpos2[1] +addSpos, 1);		
			}
			
			for (int i = 0; i < MAPCHIP_FIELD_HNUM; i++) {
				Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][0],this.cpos1);
				Camera.ConvertScreenToCamera(MAPCHIP_SPOS[i][MAPCHIP_FIELD_WNUM - 1],this.cpos2);
				g.SetColor(Graphics.GetColorOfRGB(255,255,0));
				g.DrawLine(this.cpos1[0], this.cpos1[1] + addSpos, this.cpos2[0] , this.cpos2[1] + addSpos, 1);		
			}
		}

		private int[] cpos1 = new int[2];
		private int[] cpos2 = new int[2];
        /// <summary>
        /// Returns at once when SHOW_WM_DEBUGDRAW is 0; otherwise outlines each area record in
        /// orange through four points built from slots 0 to 3 of the record, with the copied slots
        /// 2 and 3 raised by one, using the static buffers.
        /// </summary>
        public void Draw_testAreaLine(Graphics g) {
			if(GameForm.SHOW_WM_DEBUGDRAW == 0) {
				return;
			}
			int[] temp = null;
			
			for (int i = 0; i < this.worldMapAreaList.Size(); i++) {
				temp = (int[])this.worldMapAreaList.ElementAt(i);
				
				for(int j = 0;j < areaAry.Length;j++) {
					areaAry[j] = temp[0+j];
				}
				areaAry[2]++;
				areaAry[3]++;
				
				Camera.ConvertAddressToCamera(areaAry[0], areaAry[1], areaCPos[0]);
				Camera.ConvertAddressToCamera(areaAry[2], areaAry[1], areaCPos[1]);
				Camera.ConvertAddressToCamera(areaAry[2], areaAry[3], areaCPos[2]);
				Camera.ConvertAddressToCamera(areaAry[0], areaAry[3], areaCPos[3]);
				
				g.SetColor(Graphics.GetColorOfRGB(255,128,0));
				
				for(int j = 0;j<4;j++) {
					g.DrawLine(areaCPos[j][0], areaCPos[j][1], areaCPos[(j+1)%4][0], areaCPos[(j+1)%4][1], 1);
				}
			}
		}
        
        /// <summary>
        /// Moves each cloud right by its speed and sets its alpha: alpha falls from 255 to 0 over
        /// the last 40 steps before the right edge plus 20, and otherwise rises over the first 20
        /// steps counted from x 0. A cloud reaching the right edge plus 20 restarts 20 px left of
        /// the left edge at a random y in the band.
        /// </summary>
        public void Update_cloud() {
        	for(int i = 0;i < this.cloudList.Size();i++) {
        		int[] tgt = (int[])this.cloudList.ElementAt(i);
        		// hosei is the number of steps left before the wrap point, e.g. speed 2 and 10 px
        		// short gives 5, near the transparent end; a speed of 0 or less skips the alpha
        		// update.
        		if(tgt[2] > 0) {
        			int hosei = (this.cloudLinePos[1]+20-tgt[0])/tgt[2];
        			tgt[3] = GameUtil.RateConvert(hosei, 40, 1, 255, 0, true);
        			if(tgt[3] == 255) {
        				int hosei2 = tgt[0]/tgt[2];
        				tgt[3] = GameUtil.RateConvert(hosei2, 1, 20, 0, 255, true);
        			}
        		}
        		tgt[0] += tgt[2];
        		if(tgt[0] >= this.cloudLinePos[1]+20) {
        			tgt[0] = this.cloudLinePos[3]-20;
        			tgt[1] = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, this.cloudLinePos[0], this.cloudLinePos[2], true);
        		}
        	}
        }

        
        /// <summary>
        /// Queues each cloud at its map position, passing its alpha as the second argument and a py
        /// 10 below its y.
        /// </summary>
        public void Draw_cloud(Graphics g) {
			for(int i = 0;i < this.cloudList.Size();i++) {
        		int[] tgt = (int[])this.cloudList.ElementAt(i);
        		Camera.ConvertScreenToCamera(tgt[0], tgt[1], this.camera_pos);
				this.apdat_.InsertGameObject(16, tgt[3], this.camera_pos[1] + 10, 50, 6, 0, this.camera_pos[0], this.camera_pos[1], false, 0);
        	}
        }

        /// <summary>
        /// Returns the WorldMapData of the first area record containing (xi, yi), inclusive on both
        /// ends, whose slot 0 index matches an entry's objectIndex_ for mapId; an area with no
        /// match is passed over and later areas are tried, and null means none matched.
        /// </summary>
        public data.WorldMapData GetWorldMapData(int mapId, int xi, int yi) {
			for(int i = 0;i < this.worldMapAreaList.Size();i++) {
				int[] temp = (int[])this.worldMapAreaList.ElementAt(i);
				int tgtObjIndex = temp[0];
				int startX = temp[1];
				int endX = temp[3];
				
				if(startX > endX) {
					int temp2 = endX;
					endX = startX;
					startX = temp2;
				}
				
				if((xi < startX) || (xi > endX)) {
					continue;
				}
				
				int startY = temp[2];
				int endY = temp[4];
				
				if(startY > endY) {
					int temp2 = endY;
					endY = startY;
					startY = temp2;
				}
				
				if((yi < startY) || (yi > endY) ) {
					continue;
				}
				
				for(int j = 0;j < this.apdat_.worldMapData_.Length;j++) {
					data.WorldMapData wmData = this.apdat_.worldMapData_[j];
					if(wmData.mapId_ == mapId && wmData.objectIndex_ == tgtObjIndex) {
						return wmData;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns the first area record containing (xi, yi), inclusive on both ends, or null; the
		/// returned array is the one held in worldMapAreaList.
		/// </summary>
		public int[] GetWorldMapAreaData(int mapId, int xi, int yi) {
			for(int i = 0;i < this.worldMapAreaList.Size();i++) {
				int[] temp = (int[])this.worldMapAreaList.ElementAt(i);
				int startX = temp[1];
				int endX = temp[3];
				
				if(startX > endX) {
					int temp2 = endX;
					endX = startX;
					startX = temp2;
				}
				
				if((xi < startX) || (xi > endX)) {
					continue;
				}
				
				int startY = temp[2];
				int endY = temp[4];
				
				if(startY > endY) {
					int temp2 = endY;
					endY = startY;
					startY = temp2;
				}
				
				if((yi < startY) || (yi > endY) ) {
					continue;
				}
				
				return temp;
			}
			
			return null;
		}
		
		/// <summary>
		/// Finds the area whose own slot 5 and 6 address resolves through GetWorldMapData to the
		/// same id as wmData; where areas overlap, that address can resolve to an earlier area
		/// instead.
		/// </summary>
		public int[] GetWorldMapAreaData_fromWmData(data.WorldMapData wmData) {
			for(int i = 0;i < this.worldMapAreaList.Size();i++) {
				int[] temp = (int[])this.worldMapAreaList.ElementAt(i);
				data.WorldMapData tmpwmData = this.GetWorldMapData(wmData.mapId_, temp[5], temp[6]);
				
				if(tmpwmData != null && tmpwmData.id_ == wmData.id_) {
					return temp;
				}
			}
			return null;
		}
	}
}
