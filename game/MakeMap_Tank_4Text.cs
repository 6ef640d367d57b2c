/*
 * Builds a tank stage from a comma-separated text asset. MakeMap picks the file from the global
 * mission number and a map number, then reads a fixed 38 by 24 grid of cell codes. For each code
 * it writes a terrain character into the shared GDATA.g_Data.Field grid and spawns floor, block,
 * hole and wall pieces, gimmicks, the player or enemies. The floor and wall pieces are merged into
 * one mesh on the scene object named "Map" and then destroyed, while gimmicks and enemies are made
 * through Method.ClassMethod and stay outside that mesh. The map extent goes back into
 * GDATA.g_Data, and counted wall cells set the background position. MakeMapLight adds a point
 * light at a given place.
 */
using UnityEngine;

//テキストマップ

public class MakeMap_Tank_4Text : MonoBehaviour {

	//オブジェクト関係---------------------------------------------------
	//等地(A型)
	public GameObject Block_A_1;
	/// <summary>
	/// Edge piece for a "21" cell, placed on each side (below, right, left) whose neighbour is not
	/// also "21"; the rotation picks the side.
	/// </summary>
	public GameObject Block_A_2;
	/// <summary>
	/// Plain floor laid under mines, the player, enemies and any code not handled by its own case.
	/// </summary>
	public GameObject Floar_A_1;
	/// <summary>
	/// Floor laid under "22" cells.
	/// </summary>
	public GameObject Floar_B_1;
	/// <summary>
	/// Floor laid under "23" cells.
	/// </summary>
	public GameObject Floar_C_1;
	public GameObject Hole_A_1;
	/// <summary>
	/// Rim piece for a "25" cell, placed on each side (above, right, left) whose neighbour is
	/// neither "25" nor "27".
	/// </summary>
	public GameObject Hole_A_2;
	/// <summary>
	/// Wall piece used where a cell has "27" above or below and also "27" to the left or right.
	/// </summary>
	public GameObject Wall_A_1;
	/// <summary>
	/// Wall piece used where a cell meets "27" on only one side.
	/// </summary>
	public GameObject Wall_A_2;
	/// <summary>
	/// Background object moved after each build from the counted wall cells.
	/// </summary>
	public GameObject BG_1;
	public GUISkin skin;

	//-------------------------------------------------------------------

	int MapNum = 1;				// マップ番号
	/// <summary>
	/// Rebuilt by every MakeMap call with the map number and file path.
	/// </summary>
	string DebugMessage;

	//-------------------------------------------------------------------

	/// <summary>
	///  初期化
	/// </summary>
	void Start ()
	{
		// MakeMap overwrites this with its argument before using it.
		MapNum = 1;							// マップ番号
		 DebugMessage = "--Debug--\n";
	 }

	/// <summary>
	///  マップ作成指示
	/// </summary>
	/// <param name="num">作成マップ番号</param>
	public void MakeMap(int num)
	{
		// Path relative to a Resources folder, given without a file extension as Resources.Load
		// expects.
		string str = "MapData_Text/";

		// Kept for the file name and the debug text.
		MapNum = num;

		//マップファイル名（ファイルパス）作成
		str += ((GDATA.g_Data.m_MissionNum / 10).ToString());		//マップグループ番号作成
		// Mission number as tens then ones digit: mission 23 with map 5 gives
		// "MapData_Text/23_05", mission 7 gives "07", and mission 123 gives "12" then "3", so
		// "123".
		str += ((GDATA.g_Data.m_MissionNum % 10).ToString());

		str += "_";
		// Map numbers 1 to 9 are zero-padded to two digits; 10 and above are appended as they are.
		if( MapNum <= 9)	str += "0";
		str += MapNum;
		print("MapFileName = " + str );

		// Null when no asset exists at the path; the whole build below is then skipped, leaving
		// the scene, Field and the Map mesh as they were.
		Object objFile = Resources.Load (str);	// 指定ファイル読み込み

		// Set before the load check, so it records the attempted path even when the file is
		// missing.
		DebugMessage = "--Debug--\nMapNum = "+MapNum+"\nMapFileName = "+str+"\n";

		//マップファイル読み込みチェック
		if (objFile != null) {

			//マップファイルをテキスト形式から配列変換
			TextAsset t = objFile as TextAsset;
			// Each cell is one comma-separated token; the first four tokens are skipped as a
			// header, so cell (row i, column j) of layer L is at index 4 + 912*L + 38*i + j.
			string[] strLine = t.text.Split(","[0]);

			//変数宣言
			int i,j,layer;
			// Holds only the floor and wall pieces for merging; nObj is both the count filled and
			// the next free slot, and only slots 0 to nObj-1 are combined later.
			GameObject []obj = new GameObject[10000];
			int nObj = 0;				// オブジェクトインデックス
			// World units per cell: cell (i, j) sits at x = j*100, z = -i*100, so row 3 column 5
			// is at (500, 0, -300) and rows run toward negative Z.
			int blocksize = 100;		// ブロックサイズ

			// Grid width in columns; with 24 rows a layer holds 912 tokens.
			int map_sx = 38;			// マップの横サイズ設定
			int map_sy = 24;			// マップの縦サイズ設定
			// Only layer 0 is built, so every layer == 0 check below holds.
			int layerMax = 1;			// レイヤー数設定

			// Counts cells with a "27" directly above them; used only for the background X
			// position.
			int wallSizeX = 0;			// 外壁Ｘ数
			// Counts cells with a "27" to their left in the branches that increment it; used only
			// for the background Z position.
			int wallSizeZ = 0;			// 外壁Ｚ数

			print("map_sx = " + map_sx);
			print("map_sy = " + map_sy);
			print("layer = " + layerMax);

			//マップXサイズ、Zサイズ算出処理
			GDATA.g_Data.m_MapX = 0;
			// m_MapX and m_MapZ become the largest column and row index holding any non-"0" code,
			// taken separately: if the right-most such cell is in column 37 and the lowest in row
			// 23, they become 37 and 23. An all-"0" grid leaves both 0.
			GDATA.g_Data.m_MapZ = 0;
			for (i = 0; i < map_sy; i++) {
				for (j = 0; j < map_sx; j++) {

					int address;

					// This pass has no layer offset, so only layer 0 sets the extent.
					address = 4 + ( map_sx * i ) + j;
					//地面チェック
					if (strLine [address] != "0") {	

						//最大Xサイズ算出
						if (GDATA.g_Data.m_MapX < j ) {
							GDATA.g_Data.m_MapX = j;
						}

						//最大Zサイズ算出
						if (GDATA.g_Data.m_MapZ < i ) {
							GDATA.g_Data.m_MapZ = i;
						}
					}
				}
			}

			//マップ各レイヤー処理
			for (layer = 0; layer < layerMax; layer++) {

				for (i = 0; i < map_sy; i++) {
					for (j = 0; j < map_sx; j++) {

						int address;

						// Same layout as the header comment: layer offset, then row, then column.
						address = 4 + ( map_sx * map_sy * layer ) + ( map_sx * i ) + j;

						//オブジェクト配列番号に対応したオブジェクト生成
						switch (strLine [address]) {
						// Empty cell: no floor, no Field write, and the wall pass below skips it
						// too.
						case "0":
							{
								//処理無し
							}
							break;
						// Solid block: Field '1' and one Block_A_1 body with no floor under it,
						// then edge pieces toward non-"21" neighbours. There is no check for the
						// cell above.
						case "21":
							{
								//地面作成(レイヤー０)
								if( layer == 0 )
								{														
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '1' ;
								}

								//壁設定
								obj [nObj] = (GameObject)Instantiate (Block_A_1, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
								nObj++;

								//周り設定（壁のつながり用）
								switch (strLine [address + map_sx]) {
								// Neighbour one row later (address + 38): an unrotated edge piece
								// is added unless it is also "21".
								case "21":
									break;
								default:
									{
										obj [nObj] = (GameObject)Instantiate (Block_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
										obj [nObj].transform.Rotate (new Vector3 (0.0f, 0.0f, 0.0f));
										nObj++;
									}
									break;
								}

								switch (strLine [address + 1]) {
								// Right neighbour: edge piece turned 270 degrees unless it is
								// "21".
								case "21":
									break;
								default:
									{
										obj [nObj] = (GameObject)Instantiate (Block_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
										obj [nObj].transform.Rotate (new Vector3 (0.0f, 270.0f, 0.0f));
										nObj++;
									}
									break;
								}

								switch (strLine [address - 1]) {
								// Left neighbour: edge piece turned 90 degrees unless it is "21".
								case "21":
									break;
								default:
									{
										obj [nObj] = (GameObject)Instantiate (Block_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
										obj [nObj].transform.Rotate (new Vector3 (0.0f, 90.0f, 0.0f));
										nObj++;
									}
									break;
								}
							}
							break;
						// Field '2' with a Floar_B_1 floor, plus a GT_BLOCK_B gimmick at the cell;
						// the gimmick is not put in obj, so it is not merged into the map mesh.
						case "22":	//ブロック
							{
								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '2' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_B_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;					
								}

								Method.ClassMethod.MakeGimmick(new Vector3 (	j * blocksize, 0.0f, i * blocksize * -1)
												,OBJ_GIMMICK.Obj_Gimmick.Type.GT_BLOCK_B ,0 ,0 );

							}
							break;
						// Same shape as "22" but Field '4', Floar_C_1 floor and a GT_BLOCK_C
						// gimmick.
						case "23":	//鋼鉄
							{
								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '4' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_C_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								Method.ClassMethod.MakeGimmick(new Vector3 (	j * blocksize, 0.0f, i * blocksize * -1)
												,OBJ_GIMMICK.Obj_Gimmick.Type.GT_BLOCK_C ,0 ,0 );

							}
							break;
						// Mine cell counts as walkable '0' in Field, with plain floor and a
						// GT_MINE gimmick on top.
						case "24":	//地雷
							{
								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
									}

								Method.ClassMethod.MakeGimmick(new Vector3 (	j * blocksize, 0.0f, i * blocksize * -1)
									,OBJ_GIMMICK.Obj_Gimmick.Type.GT_MINE ,0 ,0 );
							}
							break;
						// Hole: Field '3' and no floor, leaving a gap. A rim piece goes on the
						// above, right and left sides unless that neighbour is "25" or "27". There
						// is no check below.
						case "25":	//穴
							{

								//地面設定(レイヤー０)
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '3' ;
								}

								switch (strLine [address - map_sx]) {
								// Above neighbour (address - 38): rim turned 180 degrees.
								case "27":
								case "25":
									break;
								default:
									{
										obj [nObj] = (GameObject)Instantiate (Hole_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
										obj [nObj].transform.Rotate (new Vector3 (0.0f, 180.0f, 0.0f));
										nObj++;
									}
									break;
								}

								switch (strLine [address + 1]) {
								// Right neighbour: rim turned 270 degrees.
								case "27":
								case "25":
									break;
								default:
									{
										obj [nObj] = (GameObject)Instantiate (Hole_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
										obj [nObj].transform.Rotate (new Vector3 (0.0f, 270.0f, 0.0f));
										nObj++;
									}
									break;
								}

								switch (strLine [address - 1]) {
								// Left neighbour: rim turned 90 degrees.
								case "27":
								case "25":
									break;
								default:
									{
										obj [nObj] = (GameObject)Instantiate (Hole_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
										obj [nObj].transform.Rotate (new Vector3 (0.0f, 90.0f, 0.0f));
										nObj++;
									}
									break;
								}
							
							}
							break;
						// Marks Field '1' and spawns nothing itself; the walls facing it are
						// raised by the neighbouring cells in the wall pass below, and "25" cells
						// leave no rim toward it.
						case "27":
							{
								//地面設定（壁情報は、穴処理から取得）
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '1' ;
								}
							}
							break;
						// Player start: walkable floor, then m_Player.Init at the cell position;
						// each "31" cell in the grid makes its own Init call in row-major order.
						case "31":	//プレーヤー
							{
								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//プレーヤー位置設定
								GDATA.g_Data.m_Player.Init(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1));
							}
							break;

						//noamlタイプはエネミー配置
						case "61":
						case "67":
						case "73":
						case "81":
						case "87":
						case "93":
						case "101":
						case "107":
						case "113":
						case "121":
						case "127":
						case "133": {
								int entry;
								// entry = code minus the group base 61. The codes in a group step
								// by 0, 6 and 12 inside each block of 20, so entry/20 picks the
								// movement tier 0 to 3 and entry%20/6+1 picks colour 1 to 3. For
								// code 87: entry 26, 26/20 = 1 gives ET_NORMAL_AVOID, 26%20 = 6,
								// 6/6+1 = 2 gives colour 2.
								entry = int.Parse(strLine [address]) - 61;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								// The listed codes only give tiers 0 to 3, so every case here
								// assigns a type; the preset value equals tier 0.
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_NORMAL
									,entry % 20 / 6 + 1	//色
								);
							}
							break;
						case "62":
						case "68":
						case "74":
						case "82":
						case "88":
						case "94":
						case "102":
						case "108":
						case "114":
						case "122":
						case "128":
						case "134":
							{
								int entry;
								// Same scheme with base 62. The six groups differ only in base and
								// bullet type: 61 NORMAL, 62 LEAD, 63 BOUND, 64 3WAY, 65
								// CONTINUES, 66 BOMB.
								entry = int.Parse(strLine [address]) - 62;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_LEAD
									,entry % 20 / 6 + 1	//色
								);
							}
							break;
						case "63":
						case "69":
						case "75":
						case "83":
						case "89":
						case "95":
						case "103":
						case "109":
						case "115":
						case "123":
						case "129":
						case "135":
							{
								int entry;
								// Base 63: code 95 gives entry 32, tier 1 (ET_NORMAL_AVOID), 32%20
								// = 12, so colour 3, with bouncing bullet type BT_BOUND.
								entry = int.Parse(strLine [address]) - 63;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_BOUND
									,entry % 20 / 6 + 1	//色
								);
							}
							break;
						case "64":
						case "70":
						case "76":
						case "84":
						case "90":
						case "96":
						case "104":
						case "110":
						case "116":
						case "124":
						case "130":
						case "136":
							{
								int entry;
								// Base 64, bullet type BT_3WAY; code 64 itself is entry 0, tier 0,
								// colour 1.
								entry = int.Parse(strLine [address]) - 64;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_3WAY
									,entry % 20 / 6 + 1	//色
								);
							}
							break;
						case "65":
						case "71":
						case "77":
						case "85":
						case "91":
						case "97":
						case "105":
						case "111":
						case "117":
						case "125":
						case "131":
						case "137":
							{
								int entry;
								// Base 65, bullet type BT_CONTINUES; code 125 gives entry 60, tier
								// 3 (ET_ESCAPE_AVOID), colour 1.
								entry = int.Parse(strLine [address]) - 65;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_CONTINUES
									,entry % 20 / 6 + 1	//色
								);
							}
							break;
						case "66":
						case "72":
						case "78":
						case "86":
						case "92":
						case "98":
						case "106":
						case "112":
						case "118":
						case "126":
						case "132":
						case "138":
							{
								int entry;
								// Base 66, bullet type BT_BOMB; code 138 gives entry 72, 72/20 = 3
								// gives ET_ESCAPE_AVOID, 72%20 = 12 gives colour 3.
								entry = int.Parse(strLine [address]) - 66;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_BOMB
									,entry % 20 / 6 + 1	//色
								);
							}
							break;

						//レベル１０タイプは、エネミー配置
						case "161":
						case "167":
						case "173":
						case "181":
						case "187":
						case "193":
						case "201":
						case "207":
						case "213":
						case "221":
						case "227":
						case "233": {
								int entry;
								// The 161 to 166 groups repeat the 61 to 66 scheme with 100 added
								// to each code and 10 added to the colour, giving 11 to 13. For
								// code 227: entry 66, tier 3 gives ET_ESCAPE_AVOID, 66%20 = 6
								// gives 1+1+10 = 12.
								entry = int.Parse(strLine [address]) - 161;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_NORMAL
									,entry % 20 / 6 + 1 + 10	//色
								);
							}
							break;
						case "162":
						case "168":
						case "174":
						case "182":
						case "188":
						case "194":
						case "202":
						case "208":
						case "214":
						case "222":
						case "228":
						case "234":
							{
								int entry;
								entry = int.Parse(strLine [address]) - 162;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_LEAD
									,entry % 20 / 6 + 1 + 10	//色
								);
							}
							break;
						case "163":
						case "169":
						case "175":
						case "183":
						case "189":
						case "195":
						case "203":
						case "209":
						case "215":
						case "223":
						case "229":
						case "235":
							{
								int entry;
								entry = int.Parse(strLine [address]) - 163;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_BOUND
									,entry % 20 / 6 + 1 + 10	//色
								);
							}
							break;
						case "164":
						case "170":
						case "176":
						case "184":
						case "190":
						case "196":
						case "204":
						case "210":
						case "216":
						case "224":
						case "230":
						case "236":
							{
								int entry;
								entry = int.Parse(strLine [address]) - 164;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_3WAY
									,entry % 20 / 6 + 1 + 10	//色
								);
							}
							break;
						case "165":
						case "171":
						case "177":
						case "185":
						case "191":
						case "197":
						case "205":
						case "211":
						case "217":
						case "225":
						case "231":
						case "237":
							{
								int entry;
								entry = int.Parse(strLine [address]) - 165;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_CONTINUES
									,entry % 20 / 6 + 1 + 10	//色
								);
							}
							break;
						case "166":
						case "172":
						case "178":
						case "186":
						case "192":
						case "198":
						case "206":
						case "212":
						case "218":
						case "226":
						case "232":
						case "238":
							{
								int entry;
								entry = int.Parse(strLine [address]) - 166;

								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}

								//敵情報作成
								TANK_ENEMY.EnemyType type1;
								type1 = TANK_ENEMY.EnemyType.ET_NORMAL;	// こいつが顔
								switch (entry / 20) {
								case 0:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL;			//顔
									break;
								case 1:
									type1 = TANK_ENEMY.EnemyType.ET_NORMAL_AVOID;	//回避
									break;
								case 2:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE;			//逃げ	
									break;
								case 3:
									type1 = TANK_ENEMY.EnemyType.ET_ESCAPE_AVOID;	//逃げ＋避け
									break;
								}

								//敵生成
								Method.ClassMethod.MakeEnemy(new Vector3 (j * blocksize, 0.0f, i * blocksize * -1)
									,type1
									,GDATA.g_Data.BULLET_TYPE.BT_BOMB
									,entry % 20 / 6 + 1 + 10	//色
								);
							}
							break;
						// Any other token, including codes not listed above, becomes walkable
						// Field '0' with plain floor.
						default:
							{
								//地面設定
								if( layer == 0 )
								{
									//フィールドデータ作成
									GDATA.g_Data.Field[i,j] = '0' ;

									//地面
									obj[nObj] = (GameObject)Instantiate (Floar_A_1, new Vector3 (j * blocksize, 0, i * blocksize * -1), Quaternion.identity);
									nObj++;
								}
							}
							break;
						}

						//レイヤー最下層は壁作成
						if (layer == 0) {
							//壁設定
							if (strLine [address] != "0") {
								if (strLine [address] != "27") {
									// "27" above takes priority over "27" below. A "27" on the
									// left then gives a Wall_A_1 at 180 degrees; otherwise a "27"
									// on the right gives a Wall_A_1 at 270 degrees; otherwise a
									// plain Wall_A_2 at 180 degrees.
									if (strLine [address - map_sx] == "27") {
										if (strLine [address - 1] == "27") {
											obj [nObj] = (GameObject)Instantiate (Wall_A_1, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
											obj [nObj].transform.Rotate (new Vector3 (0.0f, 180.0f, 0.0f));
											nObj++;
											// Only the branches with a "27" on the left increment
											// wallSizeZ; the right-side branches do not.
											wallSizeZ++;
										} else {
											if (strLine [address + 1] == "27") {
												obj [nObj] = (GameObject)Instantiate (Wall_A_1, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
												obj [nObj].transform.Rotate (new Vector3 (0.0f, 270.0f, 0.0f));
												nObj++;
											} else {
												obj [nObj] = (GameObject)Instantiate (Wall_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
												obj [nObj].transform.Rotate (new Vector3 (0.0f, 180.0f, 0.0f));
												nObj++;
											}
										}
										//外壁Ｘ算出
										wallSizeX++;
									} else if (strLine [address + map_sx] == "27") {
										if (strLine [address - 1] == "27") {
											obj [nObj] = (GameObject)Instantiate (Wall_A_1, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
											obj [nObj].transform.Rotate (new Vector3 (0.0f, 90.0f, 0.0f));
											nObj++;
											wallSizeZ++;
										} else {
											if (strLine [address + 1] == "27") {
												obj [nObj] = (GameObject)Instantiate (Wall_A_1, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
												obj [nObj].transform.Rotate (new Vector3 (0.0f, 0.0f, 0.0f));
												nObj++;
											} else {
												obj [nObj] = (GameObject)Instantiate (Wall_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
												obj [nObj].transform.Rotate (new Vector3 (0.0f, 0.0f, 0.0f));
												nObj++;
											}
										}
									} else {
										// No "27" above or below: left and right are checked
										// independently, so a cell between two "27" cells gets two
										// Wall_A_2 pieces.
										if (strLine [address - 1] == "27") {
											obj [nObj] = (GameObject)Instantiate (Wall_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
											obj [nObj].transform.Rotate (new Vector3 (0.0f, 90.0f, 0.0f));
											nObj++;
											wallSizeZ++;
										}
										if (strLine [address + 1] == "27") {
											obj [nObj] = (GameObject)Instantiate (Wall_A_2, new Vector3 (j * blocksize, 0.0f, i * blocksize * -1), Quaternion.identity);
											obj [nObj].transform.Rotate (new Vector3 (0.0f, 270.0f, 0.0f));
											nObj++;
										}
									}
								}
							}
						}

					}//マップＸループ処理
				}//マップＺループ処理
			}//レイヤーループ処理

			//マップオブジェクトを統合
			CombineInstance[] combineObj = new CombineInstance[nObj];
			// Each piece gives its shared mesh and world matrix to the merge, then the instance is
			// destroyed. Every piece in obj must carry a MeshFilter.
			for (int l = 0; l < nObj; l++) {
				combineObj [l].mesh = obj [l].GetComponent<MeshFilter> ().sharedMesh;
				combineObj [l].transform = obj [l].GetComponent<Transform> ().localToWorldMatrix;
				Destroy (obj [l]);
			}
			// GameObject.Find returns only active objects, so a "Map" object must be active in the
			// scene when this runs.
			GameObject map = GameObject.Find ("Map");
			Mesh mesh = new Mesh ();
			// Vertices are baked into world space by each piece's matrix, so the pieces appear at
			// their cell positions only while the Map object's own transform leaves them unmoved.
			mesh.CombineMeshes (combineObj);

			// The old mesh is cleared and destroyed before the new one is assigned, so nothing
			// from an earlier map stays visible or in memory.
			map.GetComponent<MeshFilter> ().mesh.Clear();
			Destroy (map.GetComponent<MeshFilter> ().mesh);
			map.GetComponent<MeshFilter> ().mesh = mesh;

			// After the Map is shown, the background moves 50 units per counted wall cell plus 50:
			// wallSizeX 36 and wallSizeZ 22 give (1850, 0, -1150).
			map.active = true;

			//背景移動
			BG_1.transform.localPosition = new Vector3(wallSizeX * 50.0f + 50.0f,
				0.0f, wallSizeZ * -50.0f - 50.0f);

		}//マップファイル読み込みチェック

	}//MakeMap処理

	/// <summary>
	///  ポイント作成
	/// </summary>
	/// <param name="pos">ポイントライト位置</param>
	/// <param name="range">範囲</param>
	/// <param name="intensity">明るさ</param>
	private void MakeMapLight(Vector3 pos, float range, float intensity)
	{
		// The new object has no parent, so the localPosition set below is also its world position;
		// each call adds a separate light.
		GameObject lightObj = new GameObject ("PointLight");

		lightObj.AddComponent<Light> ();

		lightObj.GetComponent<Light> ().type = LightType.Point;
		// Range and intensity are passed straight from the arguments with no clamping.
		lightObj.GetComponent<Light> ().range = range;
		lightObj.GetComponent<Light> ().intensity = intensity;
		lightObj.transform.localPosition = pos;

	}//MakeMapLight処理
}
