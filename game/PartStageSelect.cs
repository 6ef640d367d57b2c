/*
 * Runs a stage select screen: the player pages through the unlocked stages of the current mission
 * and picks one of two tanks, while a 3D preview of the chosen stage is built from a text
 * resource. Start restores the kept stage and tank, counts unlocked stages from the clear records,
 * draws five stage cards and builds the first preview. Update fades in, handles touches in the
 * wait state, then fades out and loads the next scene. SlideStage and SlideTank advance per-frame
 * SLIDE_ST state machines. g_Stage_Pos, at 288 units per page, sets GDATA.g_Data.m_Stage, and
 * g_StageChangeTime delays MakeMap until paging has settled. MakeMap clones hidden template pieces
 * per map cell, merges them into the "Map" mesh, and places the camera through MoveCamera.
 */
using UnityEngine;
using Method;

/// <summary>
/// One instance drives the screen. In the wait state Update calls SlideTank and then SlideStage
/// every frame, and both of them read and write the shared GDATA.g_Data.
/// </summary>
public class PartStageSelect : MonoBehaviour {

    //=============================
    // モデル
    //=============================
    //---ブロック
    public GameObject Block_A_1; //ブロック：A_1
    /// <summary>
    /// MakeMap looks these templates up by name only while Block_A_1 is null, so either Block_A_1
    /// is left unassigned or every template is assigned in the scene.
    /// </summary>
    public GameObject Block_A_2; //ブロック：A_2

    //---厚みブロック
    public GameObject Floar_A_1; //厚み：A_1
    public GameObject Floar_B_1; //厚み：B_1
    public GameObject Floar_C_1; //厚み：C_1

    //---穴
    public GameObject Hole_A_1; //穴：A_1
    public GameObject Hole_A_2; //穴：A_2

    //---壁
    public GameObject Wall_A_1; //壁：A_1
    public GameObject Wall_A_2; //壁：A_2

    //---背景平面
    public GameObject BG_1; //背景：1

    //---オブジェクト色々
    private GameObject[] g_Object = new GameObject[100];
    /// <summary>
    /// Number of used slots in g_Object. Each player, goal or tank placed by MakeMap takes one
    /// slot, so a map must place fewer than 100 of them.
    /// </summary>
    private int g_ObjNum;

    //---ＵＩ
    public GUISkin skin;
    /// <summary>
    /// Holds one digit model per value 0 to 9. Start instantiates each one from Resources and hides
    /// its renderer.
    /// </summary>
    private GameObject[] NumObj = new GameObject[10];

    /// <summary>
    /// Shared by the stage pager and the tank pager. WAIT is idle, RIGHT steps the position down,
    /// LEFT steps it up, SLIDE follows a finger, and SLIDE2 coasts with decaying speed after
    /// release.
    /// </summary>
    private enum SLIDE_ST : int
    {
        SST_WAIT = 0,
        SST_RIGHT,
        SST_LEFT,
        SST_SLIDE,
        SST_SLIDE2,
    };

    //=============================
    // 変数
    //=============================
    private enum State : int
    {
        /// <summary>
        /// g_State is not assigned in Start, so it begins at its default ST_START (0) and the
        /// screen opens with the fade-in.
        /// </summary>
        ST_START = 0,
        ST_WAIT,
        ST_END,
    };

    /// <summary>
    /// Opacity of the fade overlay, where 1 is fully covered. It changes by 0.025 per frame, so
    /// each fade takes 40 frames.
    /// </summary>
    private float g_FadeAlpha;

    private GameObject g_FadeTex;
    /// <summary>
    /// GUI camera that touch rays are cast from. Its hits pick buttons, cards and tank icons.
    /// </summary>
    private GameObject cam;
    private GameObject MapMaker; //マップ作成時に使うＮｕｌｌオブジェクト

    /// <summary>
    /// Scene name loaded when the fade-out reaches full opacity.
    /// </summary>
    private string g_NextPart;
    private State g_State;

    private SLIDE_ST g_Stage_SSt;                     //ステージ画面状態
    /// <summary>
    /// Scroll position of the stage pager. Stage n is at rest at (n - 1) * 288, and the position is
    /// held between 0 and 288 * (g_StageMax - 1).
    /// </summary>
    private short g_Stage_Pos;                        //ステージ画面位置
    private short g_Stage_Beforex;                    //スワイプした座標
    /// <summary>
    /// Slot 0 is the current speed in units per frame. During a drag, slots 1 to 9 hold older
    /// per-frame deltas, which are averaged on release.
    /// </summary>
    private short[] g_Stage_Mv = new short[10];       //移動率
    private GameObject[] stg = new GameObject[5];     //ステージ情報:5

    /// <summary>
    /// State of the tank pager. g_Tank_Pos 0 selects the power tank, and 288 selects the jump tank.
    /// </summary>
    private SLIDE_ST g_Tank_SSt;
    private GameObject[] tnk = new GameObject[2];
    private short g_Tank_Pos;
    /// <summary>
    /// The last drag delta of the tank pager, used as its coasting speed after release.
    /// </summary>
    private short g_Tank_Mv;
    private short g_Tank_Beforex;

    /// <summary>
    /// Stage number shown in each of the five card slots. A value outside 1..g_StageMax marks a
    /// blank card.
    /// </summary>
    private short[] g_Infostg = new short[5];         //ステージの情報
    /// <summary>
    /// Start replaces this starting value with the count it computes from the clear records.
    /// </summary>
    private int g_StageMax = 50;                      //クリアしているステージの一番大きいの
    /// <summary>
    /// Frames left before the preview is rebuilt. It counts down only while the stage pager is
    /// idle, and -1 means no rebuild is pending.
    /// </summary>
    private int g_StageChangeTime;

    /// <summary>
    /// Index 0 is the power tank's description text and index 1 the jump tank's. SlideTank shows
    /// exactly one of them once the tank pager rests at an end.
    /// </summary>
    private GameObject[] g_Text = new GameObject[2];
    /// <summary>
    /// A signed tap counter armed by touches on the side cards: negative for the left card,
    /// positive for the right card, zero for the centre card.
    /// </summary>
    private int g_InfoTouchCount;


    //初期化
    public void MakeMap(int num) {
        //----------------------
        //ブロック類のオブジェクトを取得
        //----------------------
        if (Block_A_1 == null) {
            // The map piece templates are looked up once, on the first call, and hidden so that
            // only their clones appear.
            Block_A_1 = GameObject.Find("Map_Block_A_1");
            Block_A_2 = GameObject.Find("Map_Block_A_2");

            Floar_A_1 = GameObject.Find("Map_Floar_A_1");
            Floar_B_1 = GameObject.Find("Map_Floar_B_1");
            Floar_C_1 = GameObject.Find("Map_Floar_C_1");

            Hole_A_1 = GameObject.Find("Map_Hole_A_1");
            Hole_A_2 = GameObject.Find("Map_Hole_A_2");

            Wall_A_1 = GameObject.Find("Map_Wall_A_1");
            Wall_A_2 = GameObject.Find("Map_Wall_A_2");

            // BG_1 is looked up with the templates but is not hidden. It stays visible and is
            // moved under the map after every build.
            BG_1 = GameObject.Find("Map_BG_1");

            //非表示化
            Block_A_1.GetComponent<Renderer>().enabled = false;
            Block_A_2.GetComponent<Renderer>().enabled = false;

            Floar_A_1.GetComponent<Renderer>().enabled = false;
            Floar_B_1.GetComponent<Renderer>().enabled = false;
            Floar_C_1.GetComponent<Renderer>().enabled = false;

            Hole_A_1.GetComponent<Renderer>().enabled = false;
            Hole_A_2.GetComponent<Renderer>().enabled = false;

            Wall_A_1.GetComponent<Renderer>().enabled = false;
            Wall_A_2.GetComponent<Renderer>().enabled = false;
        }
        //----------------------
        //設置した物を破棄
        //----------------------
        string mapPath = "MapData_Text/";
        // The tanks, players and goals from the previous preview are removed. Only the first
        // g_ObjNum slots are in use.
        for (int i = 0; i < g_ObjNum; i++) {
            if (g_Object[i] != null) {
                DestroyObject(g_Object[i]);
            }
        }
        // Resetting the count here lets the new build reuse the slots from index 0.
        g_ObjNum = 0;

        //----------------------
        //マップの読み込み
        //----------------------
        if (GDATA.g_Data.m_MissionNum <= 9) {
            // The resource path pads both numbers to two digits: mission 3, stage 7 gives
            // "MapData_Text/03_07". Values of 10 and above are appended as they are.
            mapPath += "0";
        }
        mapPath += GDATA.g_Data.m_MissionNum;
        mapPath += "_";
        if (num <= 9) {
            mapPath += "0";
        }
        mapPath += num;

        // Resources.Load returns null when no such asset exists. In that case the whole build is
        // skipped, so the old objects are gone while the Map mesh, Field, m_MapX and m_MapZ keep
        // their previous contents.
        UnityEngine.Object MapText = Resources.Load (mapPath);
        if (MapText != null) {
            //----------------------
            //5階建て分のデータを取得
            //----------------------
            TextAsset MAPTEXT = MapText as TextAsset;
            // The map text is a flat comma-separated list of cell codes, one token per value.
            string[] MAPNUM = MAPTEXT.text.Split( "," [0] );
            //----------------------
            //マップの展開
            //----------------------
            int i;
            // Pieces are built into this scratch array and later merged into one mesh. A single
            // cell can add up to four pieces, plus up to two wall pieces.
            GameObject[] CloneObj=new GameObject[10000];
            
            // Count of pieces stored in CloneObj so far. It also sets the length of the combine
            // array.
            int cnum=0;
            // Cells are 100 world units apart. Column l goes to x = l * 100 and row j to z = -j *
            // 100, so column 5, row 2 lands at (500, 0, -200).
            int GRIDSIZE = 100;
            // The grid is 38 columns wide and 24 rows deep, which sets the stride used to reach
            // the cell in the next row (k + 38).
            int MAPSX = 38;
            int MAPSZ = 24;
            // Only one floor is read, so i is always 0 and every i == 0 check below holds.
            int FLOAR = 1; //何階建てか？
            int j, l, k;

            int max_x = 0;
            int max_z = 0;

            // Reset before the scan. Afterwards they hold the largest column and row index holding
            // a nonzero code. A last nonzero cell at row 20, column 30 gives 30 and 20, which are
            // indexes, not counts.
            GDATA.g_Data.m_MapX = 0;
            GDATA.g_Data.m_MapZ = 0;

            for (i=0;i<FLOAR;i++) {
                for (j=0;j<MAPSZ;j++) {
                    for (l=0;l<MAPSX;l++) {
                        // Cell index into the comma list: four leading values come before the
                        // grid, then floors of 38x24, rows of 38. Floor 0, row 2, column 5 gives 4
                        // + 0 + 76 + 5 = 85.
                        k = 4 + MAPSX*MAPSZ*i + MAPSX*j + l;
                        if (MAPNUM[k] != "0") {
                            if (GDATA.g_Data.m_MapX < l) {
                                GDATA.g_Data.m_MapX = l;
                            }

                            if (GDATA.g_Data.m_MapZ < j) {
                                GDATA.g_Data.m_MapZ = j;
                            }
                        }
                        // Field is written only for code 0, code 21, code 22 and the default case.
                        // Every other case leaves that Field cell with whatever an earlier build
                        // stored there.
                        switch (MAPNUM[k]) {
                            //-----------------
                            //0 ブランク
                            //-----------------
                            case "0":
                                // Only floor 0 writes the Field grid. Codes that are not handled
                                // separately count as blank there.
                                if (i==0) {
                                    GDATA.g_Data.Field[j, l] = '0';
                                }
                                break;
                            
                            //-----------------
                            //21 ブロック
                            //-----------------
                            case "21":
                                // A block cell adds a Block_A_1 base. It then adds a Block_A_2
                                // side piece for each of three neighbours that is not itself a
                                // block: the next row (no turn), the next column (270) and the
                                // previous column (90). The previous row is not checked.
                                if (i==0) {
                                    GDATA.g_Data.Field[j, l] = '1';
                                }
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Block_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;

                                //上のブロック
                                switch (MAPNUM[k+MAPSX]) {
                                    // Two adjacent blocks share no face, so nothing is added
                                    // between them.
                                    case "21": break;
                                    default:
                                        CloneObj[cnum] = (GameObject) Instantiate(Block_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                        CloneObj[cnum].transform.Rotate(new Vector3(0,0,0));
                                        cnum++;
                                        break;
                                }

                                //右のブロック
                                switch (MAPNUM[k+1]) {
                                    case "21": break;
                                    default:
                                        CloneObj[cnum] = (GameObject) Instantiate(Block_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                        CloneObj[cnum].transform.Rotate(new Vector3(0,270,0));
                                        cnum++;
                                        break;
                                }

                                //左のブロック
                                switch (MAPNUM[k-1]) {
                                    case "21": break;
                                    default:
                                        CloneObj[cnum] = (GameObject) Instantiate(Block_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                        CloneObj[cnum].transform.Rotate(new Vector3(0,90,0));
                                        cnum++;
                                        break;
                                }

                                
                                break;
                            //-----------------
                            //22 プレイヤー
                            //-----------------
                            case "22":
                                // Player cell: Field gets '2', a Floar_B_1 base is merged into the
                                // map, and a separate player model is kept in g_Object. Kept
                                // there, the model is not merged into the mesh and the next
                                // rebuild destroys it.
                                if (i==0) {
                                    GDATA.g_Data.Field[j, l] = '2';
                                }
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_B_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;

                                //プレイヤー
                                g_Object[g_ObjNum] = Instantiate(Resources.Load("ST1_block_B_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity) as GameObject;
                                g_ObjNum++;
                                break;
                            //-----------------
                            //23 ゴール
                            //-----------------
                            case "23":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_C_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                               
                                //ゴール
                                g_Object[g_ObjNum] = Instantiate(Resources.Load("ST1_block_C_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity) as GameObject;
                                g_ObjNum++;
                                break;
                            //-----------------
                            //24 厚みブロック
                            //-----------------
                            case "24":
                                // A thick block adds only a Floar_A_1 piece to the merged mesh.
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;

                                break;

                            //-----------------
                            //25 穴
                            //-----------------
                            case "25":
                                //下の穴
                                switch (MAPNUM[k-MAPSX]) {
                                    // Hole edges are omitted next to walls or other holes.
                                    case "27":case "25": break;
                                    default:
                                        // A hole cell adds no base piece, so the cell stays open.
                                        // Only edge pieces are placed: toward the previous row
                                        // (180), the next column (270) and the previous column
                                        // (90).
                                        CloneObj[cnum] = (GameObject) Instantiate(Hole_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                        CloneObj[cnum].transform.Rotate(new Vector3(0,180,0));
                                        cnum++;
                                        break;
                                }

                                //右の穴
                                switch (MAPNUM[k+1]) {
                                    case "27":case "25": break;
                                    default:
                                        CloneObj[cnum] = (GameObject) Instantiate(Hole_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                        CloneObj[cnum].transform.Rotate(new Vector3(0,270,0));
                                        cnum++;
                                        break;
                                }

                                //左の穴
                                switch (MAPNUM[k-1]) {
                                    case "27":case "25": break;
                                    default:
                                        CloneObj[cnum] = (GameObject) Instantiate(Hole_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                        CloneObj[cnum].transform.Rotate(new Vector3(0,90,0));
                                        cnum++;
                                        break;
                                }
                                break;
                            //-----------------
                            //27 壁
                            //-----------------
                            case "27":
                                // A wall cell adds nothing itself. Its wall pieces come from the
                                // wall pass on the neighbouring non-blank cells.
                                break;
                            //-----------------
                            //31 トランスの上で浮遊しているブロック
                            //-----------------
                            case "31":
                                // Code 31 adds the same Floar_A_1 piece as code 24.
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;

                                break;
                            //-----------------
                            //61〜138 いわゆる「TANK」
                            //-----------------
                            case "61":case "67":case "73":
                            // Tank codes come in blocks of 20 starting at 61, 81, 101 and 121. The
                            // offset within a block modulo 6 picks the model: 0 A, 1 C, 2 D, 3 E,
                            // 4 B, 5 F. For example, 88 is offset 7, and 7 mod 6 is 1, giving C.
                            // Offsets 18 and 19, such as 79 and 80, fall to the default case.
                            case "81":case "87":case "93":
                            case "101":case "107":case "113":
                            case "121":case "127":case "133":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_A_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                // Every tank cell also gets a Floar_A_1 base in the merged mesh
                                // beneath its model.
                                g_ObjNum++;
                                
                                break;
                            case "62":case "68":case "74":
                            case "82":case "88":case "94":
                            case "102":case "108":case "114":
                            case "122":case "128":case "134":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_C_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_ObjNum++;
                                break;
                            case "63":case "69":case "75":
                            case "83":case "89":case "95":
                            case "103":case "109":case "115":
                            case "123":case "129":case "135":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_D_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_ObjNum++;
                                break;
                            case "64":case "70":case "76":
                            case "84":case "90":case "96":
                            case "104":case "110":case "116":
                            case "124":case "130":case "136":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_E_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_ObjNum++;
                                break;
                            case "65":case "71":case "77":
                            case "85":case "91":case "97":
                            case "105":case "111":case "117":
                            case "125":case "131":case "137":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_B_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_ObjNum++;
                                break;
                            case "66":case "72":case "78":
                            case "86":case "92":case "98":
                            case "106":case "112":case "118":
                            case "126":case "132":case "138":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_F_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_ObjNum++;
                                break;
                            //-----------------
                            //161〜238 スモールタンク
                            //-----------------
                            case "161":case "167":case "173":
                            // These codes use the same blocks of 20 shifted by 100 (161, 181, 201,
                            // 221), with the same offset-to-model mapping.
                            case "181":case "187":case "193":
                            case "201":case "207":case "213":
                            case "221":case "227":case "233":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_A_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                // Small tank codes reuse the regular tank model at a scale of 2.
                                g_Object[g_ObjNum].transform.localScale = new Vector3(2,2,2);
                                g_ObjNum++;
                                break;
                            case "162":case "168":case "174":
                            case "182":case "188":case "194":
                            case "202":case "208":case "214":
                            case "222":case "228":case "234":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_C_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_Object[g_ObjNum].transform.localScale = new Vector3(2,2,2);
                                g_ObjNum++;
                                break;
                            case "163":case "169":case "175":
                            case "183":case "189":case "195":
                            case "203":case "209":case "215":
                            case "223":case "229":case "235":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_D_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_Object[g_ObjNum].transform.localScale = new Vector3(2,2,2);
                                g_ObjNum++;
                                break;
                            case "164":case "170":case "176":
                            case "184":case "190":case "196":
                            case "204":case "210":case "216":
                            case "224":case "230":case "236":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_E_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_Object[g_ObjNum].transform.localScale = new Vector3(2,2,2);
                                g_ObjNum++;
                                break;
                            case "165":case "171":case "177":
                            case "185":case "191":case "197":
                            case "205":case "211":case "217":
                            case "225":case "231":case "237":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_B_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_Object[g_ObjNum].transform.localScale = new Vector3(2,2,2);
                                g_ObjNum++;
                                break;
                            case "166":case "172":case "178":
                            case "186":case "192":case "198":
                            case "206":case "212":case "218":
                            case "226":case "232":case "238":
                                //土台
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                
                                //タンク
                                g_Object[g_ObjNum] = (GameObject) Instantiate(Resources.Load("ST1_tankE_F_1"), new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                g_Object[g_ObjNum].transform.localScale = new Vector3(2,2,2);
                                g_ObjNum++;
                                break;
                            //-----------------
                            //default
                            //-----------------
                            default:
                                // Any unlisted code, for example 79, 99 or 140, becomes a plain
                                // Floar_A_1 floor and a '0' in Field.
                                if (i==0) {
                                    GDATA.g_Data.Field[j, l] = '0';
                                }
                                CloneObj[cnum] = (GameObject) Instantiate(Floar_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                cnum++;
                                break;
                        }

                        //-------------------------
                        //壁を描く
                        //-------------------------
                        if (MAPNUM[k] != "0" && MAPNUM[k] != "27") {
                            // Walls are drawn from the walkable side. A wall in the previous row
                            // takes priority, then a wall in the next row, and only otherwise are
                            // walls in the two neighbouring columns considered. Wall_A_1 marks a
                            // corner where a row wall meets a column wall, and Wall_A_2 is a
                            // straight piece.
                            if (MAPNUM[k-MAPSX] == "27") {
                                //左に壁があればコーナー
                                if (MAPNUM[k-1] == "27") {
                                    // The previous row and the previous column are both walls, so
                                    // the corner piece is turned 180 to face both.
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,180,0));
                                    cnum++;
                                    // max_x and max_z count wall-adjacent edges found during the
                                    // scan. They drive the camera fit and the background position,
                                    // not the map bounds.
                                    max_z++;
                                }else if (MAPNUM[k+1] == "27") {
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,270,0));
                                    cnum++;
                                }else{
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,180,0));
                                    cnum++;
                                }
                                
                                
                                // max_x counts every cell that has a wall in its previous row,
                                // whichever piece was chosen for it.
                                max_x++;
                            }else if (MAPNUM[k+MAPSX] == "27") {
                                // Used only when the previous row is not a wall. A corner with the
                                // previous column is turned 90, a corner with the next column
                                // keeps its facing, and a straight piece faces the next row.
                                if (MAPNUM[k-1] == "27") {
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,90,0));
                                    cnum++;
                                    max_z++;
                                }else if (MAPNUM[k+1] == "27") {
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_1, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,0,0));
                                    cnum++;
                                }else{
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,0,0));
                                    cnum++;
                                }
                                
                                
                            }else{
                                //左に壁があれば横位置回転
                                if (MAPNUM[k-1] == "27") {
                                    // With no row wall, each column side is checked separately, so
                                    // a cell between two column walls gets two pieces.
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,90,0));
                                    cnum++;
                                    max_z++;
                                }
                                // Uses a separate if, not else-if, so both column sides can be
                                // drawn.
                                if (MAPNUM[k+1] == "27") {
                                    CloneObj[cnum] = (GameObject) Instantiate(Wall_A_2, new Vector3(0.0f+l*GRIDSIZE,0,j*GRIDSIZE*-1), Quaternion.identity);
                                    CloneObj[cnum].transform.Rotate(new Vector3(0,270,0));
                                    cnum++;
                                }
                            }
                        }
                    }
                }
            }
            
            // Every piece's mesh and world matrix is collected into one combined mesh. The clones
            // are destroyed after they have been read.
            CombineInstance[] combine = new CombineInstance[cnum];
            for (i=0;i<cnum;i++) {
                combine[i].mesh      = CloneObj[i].GetComponent<MeshFilter>().sharedMesh;
                combine[i].transform = CloneObj[i].GetComponent<Transform>().localToWorldMatrix;
                
                // Destroy takes effect at the end of the frame, and the mesh reference and matrix
                // are already stored in combine for CombineMeshes below.
                Destroy(CloneObj[i]);
            }
            //Mapに統合
            GameObject maps = GameObject.Find("Map");
            // The old preview mesh is cleared before the new pieces are combined into it.
            maps.GetComponent<MeshFilter>().mesh.Clear();
            // The pieces are combined with their world matrices, so they only appear where they
            // were placed when the Map object sits at the world origin with no rotation or scale.
            maps.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
            
            // The Map object is switched on again after each successful build.
            maps.active = true;
            //-------------------------------------------
            //序盤に前方・横方向共に見えなくなるバグ修正
            //-------------------------------------------
            GameObject.Find("Camera").transform.localPosition = MoveCamera(GameObject.Find("Camera"),max_x,max_z);
            // The background is placed under the map's centre, using 50 units per wall count.
            BG_1.transform.localPosition = new Vector3(max_x*50+50,100,max_z*-50-50);
        }
    }
    
    /// <summary>
    /// Each call creates a new point light tagged MapPointLight at pos. MakeMap does not remove
    /// these lights when it rebuilds.
    /// </summary>
    private void MakeMapLight(Vector3 pos,float range,float intensity){
        GameObject lig;
        lig = new GameObject("PointLight");
        lig.tag = "MapPointLight";
        lig.AddComponent<Light>();
        lig.GetComponent<Light>().type = LightType.Point;
        lig.GetComponent<Light>().range = range;
        lig.GetComponent<Light>().intensity = intensity;
        lig.transform.localPosition = pos;
    }

    //--------------------------------------
    // マップサイズ調整
    //--------------------------------------
    private Vector3 MoveCamera(GameObject cam,int mapsx,int mapsz) {
        // Returns a camera position and moves nothing; MakeMap assigns the result. Its two counts
        // are the max_x and max_z wall counts, not the grid size.
        Vector3 ret = new Vector3(0.0f,0.0f,0.0f);

        // The pitch is read in degrees from localEulerAngles. The tangent math below assumes a
        // downward pitch larger than half the field of view.
        float camangle = cam.transform.localEulerAngles.x;
        float camfov = cam.GetComponent<Camera>().fieldOfView;
        // The camera is sized from its pitch and field of view. b is the angle of the lower edge
        // of the view and c the angle of the upper edge.
        float a = 90 + (camfov - camangle); //補角
        //左下の角度b
        float b = camangle - camfov / 2;
        //仮に(左上)のｙをCY1に置いて。真上から見た時をＩ０とする。
        float CY1 = 100 / Mathf.Tan((b * Mathf.PI) / 180);

        //右下の角度c
        float c = camangle + camfov / 2;
        //仮に(右下)のｙをCY2に置いて。
        float CY2 = 100 / Mathf.Tan((c * Mathf.PI) / 180);

        //CY2はCY1の何パーセントか。（x/x+SCREEN_W=100/CY1)
        float CK = (CY1 - CY2) / CY1;

        // Adds six rows of padding to the depth being fitted. Worked case: with pitch 60 and field
        // of view 40, b = 40 and c = 80, CY1 ≈ 119.2, CY2 ≈ 17.6 and CK ≈ 0.852. With mapsz = 10,
        // MAPY1 = 1600 and CY1mode ≈ 1877.6.
        int blank = 6;
        //本当は８にすると上下くっつくが調整でアレしてる
        float MAPY1 = (mapsz+blank) * 100;
        //CY1で見えるY。MAPY1はしたのMAP限界値
        float CY1mode = MAPY1*(1/CK);

        // Continuing the example, ret.y ≈ 1877.6 * tan 40 ≈ 1575.5, and ret.z becomes about -938.8
        // two lines below.
        ret.y = CY1mode * Mathf.Tan((b * Mathf.PI) / 180); 
        // This undoes the tangent above, so SCM1Z equals CY1mode and ret.z reduces to half of
        // CY1mode.
        float SCM1Z = ret.y / Mathf.Tan((b * Mathf.PI) / 180);
        
        ret.z = CY1mode / 2 + (SCM1Z-CY1mode);
        ret.z *= -1;
        // Centres the camera across the columns, which is half of (mapsx + 1) * 100. A count of 15
        // gives x = 800.
        ret.x = mapsx * 50 + 50;

        //縦横比に応じた移動量の補正
        float ratio = (float)Screen.width/(float)Screen.height;
        // Float division. mapsx 20 and mapsz 10 give 2.0; against a 16:9 screen (about 1.78) that
        // exceeds the screen ratio, so height and distance are scaled by about 1.125.
        float mapratio = (float)mapsx/(float)mapsz;

        // If the map is wider relative to its depth than the screen, height and distance are both
        // scaled up by the ratio, so the full width fits.
        if (mapratio > ratio) {
            float scale = mapratio/ratio;
            ret.y = ret.y * scale;
            ret.z = ret.z * scale;
        }

        // Moves the camera back by the map's half-depth plus part of the padding, so it centres on
        // the map.
        ret.z = (mapsz*50+50)*-1 + ret.z+blank*25+25;
        return ret;
    }

    // Use this for initialization
    void Start () {
        // A stage kept from an earlier visit to this mission is restored. A keep of 0 leaves the
        // current stage as it is.
        if(GDATA.g_Data.m_StageKeep[GDATA.g_Data.m_MissionNum] != 0){
            // Must run before the clamp of m_Stage further down, so a restored stage is also
            // limited to the unlocked range.
            GDATA.g_Data.m_Stage=GDATA.g_Data.m_StageKeep[GDATA.g_Data.m_MissionNum];
        }
        // The tank type is restored from the keep array on every entry, even when no stage was
        // kept.
        GDATA.g_Data.m_TankType = GDATA.g_Data.m_TankKeep[GDATA.g_Data.m_MissionNum];

        //----------------------
        //フェードイン
        //----------------------
        g_FadeAlpha = 1.0f;
        // The overlay starts fully opaque and visible. Update's ST_START state fades it out.
        g_FadeTex = GameObject.Find("COMN_FadeBg_1");
        g_FadeTex.GetComponent<Renderer>().enabled = true;

        cam = GameObject.Find("GUI_Camera");

        stg[0] = GameObject.Find("C1_StageInfo_0");
        stg[1] = GameObject.Find("C1_StageInfo_1");
        stg[2] = GameObject.Find("C1_StageInfo_2");
        stg[3] = GameObject.Find("C1_StageInfo_3");
        stg[4] = GameObject.Find("C1_StageInfo_4");

        // tnk[0] is the B icon at g_Tank_Pos, and tnk[1] is the A icon one page to its left.
        // Tapping A while the power tank is selected slides to the jump tank.
        tnk[0] = GameObject.Find("C1_UI_TankIcon_B_1");
        tnk[1] = GameObject.Find("C1_UI_TankIcon_A_1");

        g_StageMax = 1;
        // Stage 1 is always open. Each stage with a nonzero clear record from 1 to 49 opens one
        // more.
        for (int i=1;i<50;i++){
            if(GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,i] != 0){
                g_StageMax++;
            }
        }

        // Mission 1 passes the count through ClassMethod.Max with 50, and mission 2 with 20. Other
        // missions keep the counted value.
        switch(GDATA.g_Data.m_MissionNum){
            case 1:
                g_StageMax = ClassMethod.Max(g_StageMax,50);break;
            case 2:
                g_StageMax = ClassMethod.Max(g_StageMax,20);break;
        }

        // The current stage is passed through ClassMethod.Max with the unlocked count before the
        // cards and the scroll position are derived from it.
        GDATA.g_Data.m_Stage=ClassMethod.Max(GDATA.g_Data.m_Stage,g_StageMax);

        //----------------------
        //数字の準備をしとく
        //----------------------
        for(int i = 0;i < 10;i++){
            // Digit models 0 to 9 are instantiated from Resources and hidden at once.
            NumObj[i] = (GameObject)Instantiate(Resources.Load("C1_Model/C1_UI_StageInfo_Num_"+i));
            NumObj[i].GetComponent<Renderer>().enabled = false;
        }

        //----------------------
        //ステージの情報の投影
        //----------------------
        DrawStageInfo(0,(short)(GDATA.g_Data.m_Stage-2));
        // The five cards show the stages from two before to two after the current one, with the
        // current stage in slot 2.
        DrawStageInfo(1,(short)(GDATA.g_Data.m_Stage-1));
        DrawStageInfo(2,(short)GDATA.g_Data.m_Stage);
        DrawStageInfo(3,(short)(GDATA.g_Data.m_Stage+1));
        DrawStageInfo(4,(short)(GDATA.g_Data.m_Stage+2));

        // Must follow the DrawStageInfo calls, because DrawStageInfoAlpha reads g_Infostg to
        // decide whether a slot is blank.
        DrawStageInfoAlpha(0,0.0f);
        DrawStageInfoAlpha(1,0.5f);
        DrawStageInfoAlpha(2,1.0f);
        DrawStageInfoAlpha(3,0.5f);
        DrawStageInfoAlpha(4,0.0f);

        g_Text[0] = GameObject.Find("C1_UI_InfoText_1");
        g_Text[1] = GameObject.Find("C1_UI_InfoText_2");
        // Only the selected tank's description text stays visible at start.
        if(GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.POWER_TANK){
            g_Tank_Pos = 0;
            g_Text[1].GetComponent<Renderer>().enabled = false;
        }else{
            // The jump tank starts at the 288 end and the power tank at 0, matching the positions
            // where the slide sets the tank type.
            g_Tank_Pos = 288;
            g_Text[0].GetComponent<Renderer>().enabled = false;
        }

        // No drag speed is left from a previous visit.
        g_Tank_Mv = 0;

        // The two tank icons are one page (288) apart and move together.
        tnk[0].transform.localPosition = new Vector3(g_Tank_Pos,0,4);
        // Both icons are placed immediately, so the screen opens with the kept tank already
        // centred.
        tnk[1].transform.localPosition = new Vector3(-288+g_Tank_Pos,0,4);

        //ページのアニメーションしているか
        g_Stage_SSt = SLIDE_ST.SST_WAIT;
        // Both pagers start idle, so the Set button is accepted from the first frame.
        g_Tank_SSt  = SLIDE_ST.SST_WAIT;

        //スタートの場所
        g_Stage_Pos = (short)((GDATA.g_Data.m_Stage-1)*288);

        //----------------------
        //マップ作成準備
        //----------------------
        MapMaker = GameObject.Find("MapMaker");

        //----------------------
        //マップ作成
        //----------------------
        MakeMap(GDATA.g_Data.m_Stage);

        // The preview was just built by MakeMap above, so no delayed rebuild is scheduled.
        g_StageChangeTime = -1;

        // safearea_move
        float safearea_move_x = (float)((640f / Screen.height - 1.0) * Screen.width / 2.0);
        // The question button moves left by both offsets. On a 1136 x 640 screen the first is 0
        // and the second is (1136 - 960) / 2 = 88, so x = -320 - 0 - 88 = -408.
        float safearea_move_z = (Screen.width - 960) / 2.0f;
        GameObject.Find("C1_UI_QuestionBtn_1").transform.localPosition = new Vector3(-320 - safearea_move_x - safearea_move_z, -272, 4);



        // A SoundBase left over from an earlier scene is reused, and one is created from Resources
        // only when none exists.
        GameObject Sound = GameObject.Find("SoundBase");
        if(Sound == null){
            Sound = (GameObject) Instantiate(Resources.Load("Prefabs/SoundBase"),new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
            Sound.name = "SoundBase";
        }
        // Called while the sound object is still a root object, before it is parented to the
        // camera below.
        DontDestroyOnLoad(Sound);
        Sound.transform.parent = GameObject.Find("Camera").transform;
        // The sound object follows the scene camera at zero offset.
        Sound.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
        
        MANAGE_SOUND.MgrSound.PlayBgm("Select",97160,0);

        GDATA.g_Data.SetCameraState();

        //----------------------
        //多言語対応処理
        //----------------------
        GameObject go;
        MeshRenderer mr;

        // Each of these materials gets the texture named "Texture/C1_UI_Texture_1" with m_Language
        // appended. Because sharedMaterial is changed, every renderer using the same material
        // shows the new texture.
        go = GameObject.Find("C1_UI_TopTitle_1");
        mr = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
        mr.sharedMaterial.SetTexture("_MainTex",(Texture)Resources.Load("Texture/C1_UI_Texture_1"+GDATA.g_Data.m_Language));

        go = GameObject.Find("C1_UI_StageInfoText_0");
        mr = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
        mr.sharedMaterial.SetTexture("_MainTex",(Texture)Resources.Load("Texture/C1_UI_Texture_1"+GDATA.g_Data.m_Language));
        go = GameObject.Find("C1_UI_StageInfoText_1");
        mr = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
        mr.sharedMaterial.SetTexture("_MainTex",(Texture)Resources.Load("Texture/C1_UI_Texture_1"+GDATA.g_Data.m_Language));
        go = GameObject.Find("C1_UI_StageInfoText_2");
        mr = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
        mr.sharedMaterial.SetTexture("_MainTex",(Texture)Resources.Load("Texture/C1_UI_Texture_1"+GDATA.g_Data.m_Language));
        go = GameObject.Find("C1_UI_StageInfoText_3");
        mr = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
        mr.sharedMaterial.SetTexture("_MainTex",(Texture)Resources.Load("Texture/C1_UI_Texture_1"+GDATA.g_Data.m_Language));
        go = GameObject.Find("C1_UI_StageInfoText_4");
        mr = (MeshRenderer)go.GetComponent(typeof(MeshRenderer));
        mr.sharedMaterial.SetTexture("_MainTex",(Texture)Resources.Load("Texture/C1_UI_Texture_1"+GDATA.g_Data.m_Language));
    }

    /// <summary>
    /// Sets opacity only on the ones-digit object "_1" of a card slot. Since sharedMaterial is
    /// changed, every renderer sharing that material takes the value. It must follow DrawStageInfo,
    /// which fills g_Infostg.
    /// </summary>
    private void DrawStageInfoAlpha(short info_Id,float alph){
        GameObject go = GameObject.Find("C1_UI_StageInfo_Num_"+info_Id+"_1");

        //ステージの情報がなかった場合
        if(go == null) {
            // A slot without a number object is skipped silently.
            return;
        }

        // _Alpha takes the given value for every slot. _TintColor alpha is forced to 0 for blank
        // slots.
        go.GetComponent<Renderer>().sharedMaterial.SetFloat("_Alpha",alph);
        // Slots whose stage number is outside 1..g_StageMax are drawn fully transparent, which
        // blanks the cards before stage 1 and past the last unlocked stage.
        if(1 <= g_Infostg[info_Id] && g_Infostg[info_Id] <= g_StageMax){
            go.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", new Color(1.0f,1.0f,1.0f,alph));
        }else{
            go.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", new Color(1.0f,1.0f,1.0f,0.0f));
        }
    }

    /// <summary>
    /// Always records the stage number for the slot. Meshes change only for numbers in range, so a
    /// blank slot keeps its old meshes and is hidden only by DrawStageInfoAlpha.
    /// </summary>
    private void DrawStageInfo(short info_Id,short stg_num){
        GameObject go;
        g_Infostg[info_Id] = stg_num;
        if(1 <= g_Infostg[info_Id] && g_Infostg[info_Id] <= g_StageMax){
            go = GameObject.Find("C1_UI_StageInfo_Num_"+info_Id+"_2");
            // The number is drawn as two digit meshes, tens and ones. Stage 37 uses meshes 3 and
            // 7.
            ClassMethod.MeshCopy(go,"C1_Model/C1_UI_StageInfo_Num_"+stg_num/10);
            go = GameObject.Find("C1_UI_StageInfo_Num_"+info_Id+"_1");
            // Single-digit stages show a leading zero mesh: stage 5 uses meshes 0 and 5.
            ClassMethod.MeshCopy(go,"C1_Model/C1_UI_StageInfo_Num_"+stg_num%10);

            go = GameObject.Find("C1_UI_StageInfo_Tank_B_"+info_Id);
            // A clear record holds the B tank in the tens digit and the A tank in the ones digit.
            // For example, 10 means cleared by B only, and 11 means cleared by both.
            if(GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,g_Infostg[info_Id]]/10 == 0){
                // Mesh variant _2 marks a tank that has not cleared the stage, and _1 one that
                // has.
                ClassMethod.MeshCopy(go,"C1_Model/C1_UI_StageInfo_Tank_B_2");
            }else{
                ClassMethod.MeshCopy(go,"C1_Model/C1_UI_StageInfo_Tank_B_1");
            }
            go = GameObject.Find("C1_UI_StageInfo_Tank_A_"+info_Id);
            if(GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,g_Infostg[info_Id]]%10 == 0){
                ClassMethod.MeshCopy(go,"C1_Model/C1_UI_StageInfo_Tank_A_2");
            }else{
                ClassMethod.MeshCopy(go,"C1_Model/C1_UI_StageInfo_Tank_A_1");
            }
        }
    }

    // Update is called once per frame
    void Update () {

        // Runs every frame, before the state switch and in every state.
        MANAGE_SOUND.MgrSound.Exec();
        //--------------------
        // 状態分岐
        //--------------------
        switch (g_State) {
            //--------------------
            //画面スタート
            //--------------------
            case State.ST_START:
                //フェードインの処理
                g_FadeAlpha -= 0.025f;
                // Opacity falls from 1 to 0 in 40 frames. The overlay is then hidden and input is
                // accepted from the next frame.
                if ( g_FadeAlpha <= 0.0f){
                    g_FadeAlpha = 0.0f;
                    g_State = State.ST_WAIT;
                    g_FadeTex.GetComponent<Renderer>().enabled = false;
                }
                // Uses material, so the overlay's own material instance is changed rather than a
                // shared one.
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1.0f,1.0f,1.0f,g_FadeAlpha));
                break;
            //--------------------
            //通常
            //--------------------
            case State.ST_WAIT:
                // Holding Escape returns to the mission select. The state change to ST_END makes
                // this fire once.
                if(Input.GetKey(KeyCode.Escape)) {
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
                    g_NextPart = "003_MissionSelect";
                    g_State = State.ST_END;
                    return;
                }

                //--------------------
                // タッチ、スワイプ
                //--------------------
                if (Input.touchCount > 0) {
                    // Only the first touch is read, and only its Began phase starts actions here.
                    // Drag and release are handled each frame in SlideTank and SlideStage by
                    // polling Input.touchCount.
                    switch (Input.touches[0].phase)
                    {
                        case TouchPhase.Began:
                            // Buttons, cards and icons are identified by the name of the hit
                            // object, so each needs a collider reachable from the GUI camera.
                            Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
                            RaycastHit hit;
                            if (Physics.Raycast(ray, out hit)) {
                                //----------------
                                //タッチしたオブジェクトで分岐
                                //----------------
                                if(hit.transform.gameObject.name == "C1_UI_BackBtnText_1") {
                                    g_NextPart = "003_MissionSelect";
                                    g_State = State.ST_END;
                                    MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
                                }else if(hit.transform.gameObject.name == "C1_UI_SetBtn_1") {
                                    // Start is accepted only when both the stage pager and the
                                    // tank pager are at rest, so the selection cannot change
                                    // mid-slide.
                                    if(g_Tank_SSt == SLIDE_ST.SST_WAIT && g_Stage_SSt == SLIDE_ST.SST_WAIT) {
                                        // The interstitial is requested before the fade-out to the
                                        // game starts.
                                        AdsMngr.ShowInterstitial();
                                        
                                        g_NextPart = "005_Game";
                                        g_State = State.ST_END;
                                        MANAGE_SOUND.MgrSound.StopBgm(10);
                                        MANAGE_SOUND.MgrSound.PlaySe("SE_set");
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_QuestionBtn_1") {
                                    g_NextPart = "006_Tutorial";
                                    g_State = State.ST_END;
                                    MANAGE_SOUND.MgrSound.PlaySe("SE_set");
                                }else if(hit.transform.gameObject.name == "C1_StageInfo_2") {
                                    // A new drag is accepted while the pager is idle or coasting,
                                    // but not during an arrow or snap slide (RIGHT or LEFT).
                                    if(g_Stage_SSt == SLIDE_ST.SST_WAIT || g_Stage_SSt == SLIDE_ST.SST_SLIDE2) {
                                        g_Stage_SSt = SLIDE_ST.SST_SLIDE;
                                        g_Stage_Beforex = (short)Input.touches[0].position.x;
                                        // Schedules a rebuild of the 3D preview 30 frames after
                                        // the pager comes to rest; arrows use 10. A value of -1
                                        // means no rebuild is pending.
                                        g_StageChangeTime = 30;
                                        // A drag on the centre card is never a side-card tap.
                                        g_InfoTouchCount = 0;
                                    }
                                }else if(hit.transform.gameObject.name == "C1_StageInfo_1") {
                                    if(g_Stage_SSt == SLIDE_ST.SST_WAIT || g_Stage_SSt == SLIDE_ST.SST_SLIDE2) {
                                        g_Stage_SSt = SLIDE_ST.SST_SLIDE;
                                        g_Stage_Beforex = (short)Input.touches[0].position.x;
                                        g_StageChangeTime = 30;
                                        // A tap on the left card arms a count of -15, and a tap on
                                        // the right card +15. Each dragged frame moves it one step
                                        // toward zero, so a drag of 15 frames or more no longer
                                        // counts as a tap.
                                        g_InfoTouchCount = -15;
                                    }
                                }else if(hit.transform.gameObject.name == "C1_StageInfo_3") {
                                    if(g_Stage_SSt == SLIDE_ST.SST_WAIT || g_Stage_SSt == SLIDE_ST.SST_SLIDE2) {
                                        g_Stage_SSt = SLIDE_ST.SST_SLIDE;
                                        g_Stage_Beforex = (short)Input.touches[0].position.x;
                                        g_StageChangeTime = 30;
                                        g_InfoTouchCount = 15;
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_Arrow_TL_1") {
                                    // The left arrow is ignored on stage 1, and the right arrow on
                                    // the last unlocked stage.
                                    if(GDATA.g_Data.m_Stage > 1) { 
                                        if(g_Stage_SSt == SLIDE_ST.SST_WAIT || g_Stage_SSt == SLIDE_ST.SST_SLIDE2) {
                                            g_Stage_SSt = SLIDE_ST.SST_RIGHT;
                                            g_Stage_Mv[0] = 18;
                                            // Arrow paging waits only 10 idle frames before
                                            // rebuilding, against 30 after a drag.
                                            g_StageChangeTime = 10;
                                        }
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_Arrow_TR_1") {
                                    if(GDATA.g_Data.m_Stage < g_StageMax) { 
                                        if(g_Stage_SSt == SLIDE_ST.SST_WAIT || g_Stage_SSt == SLIDE_ST.SST_SLIDE2) {
                                            g_Stage_SSt = SLIDE_ST.SST_LEFT;
                                            g_Stage_Mv[0] = 18;
                                            g_StageChangeTime = 10;
                                        }
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_TankIcon_A_1") {
                                    // Tapping the A icon while the power tank is selected slides
                                    // to the jump tank. Otherwise the tap starts a drag from the
                                    // touch's x position.
                                    if(GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.POWER_TANK) { 
                                        g_Tank_SSt = SLIDE_ST.SST_LEFT;
                                    } else {
                                        g_Tank_SSt = SLIDE_ST.SST_SLIDE;
                                        g_Tank_Beforex = (short)Input.touches[0].position.x;
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_TankIcon_B_1") {
                                    // Tapping the B icon while the jump tank is selected slides to
                                    // the power tank. Otherwise the tap starts a drag.
                                    if(GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.JUMP_TANK) { 
                                        g_Tank_SSt = SLIDE_ST.SST_RIGHT;
                                    } else {
                                        g_Tank_SSt = SLIDE_ST.SST_SLIDE;
                                        g_Tank_Beforex = (short)Input.touches[0].position.x;
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_Arrow_TR_2") {
                                    // The tank arrows are accepted only while the tank pager is
                                    // idle: TR_2 slides toward the jump tank and TL_2 toward the
                                    // power tank.
                                    if(g_Tank_SSt == SLIDE_ST.SST_WAIT) { 
                                        g_Tank_SSt = SLIDE_ST.SST_LEFT;
                                    }
                                }else if(hit.transform.gameObject.name == "C1_UI_Arrow_TL_2") {
                                    if(g_Tank_SSt == SLIDE_ST.SST_WAIT) { 
                                        g_Tank_SSt = SLIDE_ST.SST_RIGHT;
                                    }
                                }
                                
                            }
                            break;
                        // Release and drag phases need no handling here. The pagers detect release
                        // when Input.touchCount drops to 0.
                        case TouchPhase.Ended:
                            break;

                        case TouchPhase.Moved:
                        case TouchPhase.Stationary:
                            break;
                    }
                }

                // The tank pager runs before the stage pager, and both run every frame of the wait
                // state, whether or not a touch began.
                SlideTank();
                SlideStage();
                
                break;
            //--------------------
            //終了
            //--------------------
            case State.ST_END:

                // Opacity rises from 0 to 1 in 40 frames before the next scene is loaded.
                g_FadeTex.GetComponent<Renderer>().enabled = true;
                g_FadeAlpha += 0.025f;
                if ( g_FadeAlpha >= 1.0f) {
                    // SoundBase is detached from the camera before the scene changes, so the sound
                    // object is a root object again and DontDestroyOnLoad keeps it.
                    GameObject.Find("SoundBase").transform.parent = null;
                    g_FadeAlpha = 1.0f;
                    // The level change takes effect after this frame, so the keep values below are
                    // still written.
                    Application.LoadLevel(g_NextPart);

                    if(g_NextPart == "005_Game") { 
                        // The kept stage is cleared on entering the game and kept on every other
                        // exit, so the screen reopens on the same stage only after backing out.
                        GDATA.g_Data.m_StageKeep[GDATA.g_Data.m_MissionNum] = 0;
                    }else{
                        GDATA.g_Data.m_StageKeep[GDATA.g_Data.m_MissionNum] = GDATA.g_Data.m_Stage;
                    }

                    // The tank choice is kept on every exit, including entering the game.
                    GDATA.g_Data.m_TankKeep[GDATA.g_Data.m_MissionNum] = GDATA.g_Data.m_TankType;
                }
                // Runs on every frame of the fade, including the last one, so the overlay is fully
                // opaque when the level switches.
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1.0f,1.0f,1.0f,g_FadeAlpha));
                break;
        }
    }

    
    private void SlideStage(){
        switch(g_Stage_SSt){
            case SLIDE_ST.SST_WAIT:
                // The countdown runs only while the pager is idle, so the map is rebuilt once the
                // page has settled, not on every page passed.
                if(g_StageChangeTime > 0){
                    g_StageChangeTime--;
                    if(g_StageChangeTime == 0){
                        // Removes one leftover floor clone by name before the preview is rebuilt.
                        GameObject CloneFloar = GameObject.Find("Map_Floar_A_1(Clone)");
                        if(CloneFloar != null){
                            DestroyObject(CloneFloar);
                        }

                        // Rebuilds for m_Stage as it stands once the countdown hits zero. Paging
                        // again before then restarts the countdown at 10 or 30.
                        MakeMap(GDATA.g_Data.m_Stage);
                    }
                }
                break;
            case SLIDE_ST.SST_RIGHT:
                // Arrow slides move 18 units per frame, so one page of 288 takes 16 frames. The
                // position cannot go below page 1.
                g_Stage_Pos -= g_Stage_Mv[0];
                if(g_Stage_Pos < 0){
                    g_Stage_Pos = 0;
                }
                // A slide from a page boundary, or from a position snapped to a multiple of 18,
                // lands exactly on a multiple of 288, because 288 = 16 * 18.
                if(g_Stage_Pos % 288 == 0){
                    g_Stage_Mv[0] = 0;
                    g_Stage_SSt = SLIDE_ST.SST_WAIT;
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");

                    RaycastHit hit;
                    // If the arrow is still pressed as the page settles, the next slide is chained
                    // straight on, so holding an arrow keeps paging.
                    if(MANAGE_INPUT.ManageInput.GetInputDownHit(cam,out hit)) {
                        if(hit.transform.gameObject.name == "C1_UI_Arrow_TL_1") {
                            if(GDATA.g_Data.m_Stage > 1) { 
                                if(g_Stage_SSt == SLIDE_ST.SST_WAIT) {
                                    g_Stage_SSt = SLIDE_ST.SST_RIGHT;
                                    g_Stage_Mv[0] = 18;
                                    g_StageChangeTime = 10;
                                }
                            }
                        }else if(hit.transform.gameObject.name == "C1_UI_Arrow_TR_1") {
                            if(GDATA.g_Data.m_Stage < g_StageMax) { 
                                if(g_Stage_SSt == SLIDE_ST.SST_WAIT) {
                                    g_Stage_SSt = SLIDE_ST.SST_LEFT;
                                    g_Stage_Mv[0] = 18;
                                    g_StageChangeTime = 10;
                                }
                            }
                        }
                    }
                }
                break;
            case SLIDE_ST.SST_LEFT:
                g_Stage_Pos += g_Stage_Mv[0];
                // The position is held at the last unlocked page, which is 288 * (g_StageMax - 1).
                if(g_Stage_Pos > 288*(g_StageMax-1)){
                    g_Stage_Pos = (short)(288*(g_StageMax-1));
                }
                // A slide ends on a multiple of 288, possibly the clamped last page, and then
                // plays the cursor sound.
                if(g_Stage_Pos % 288 == 0){
                    g_Stage_Mv[0] = 0;
                    g_Stage_SSt = SLIDE_ST.SST_WAIT;
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");

                    RaycastHit hit;
                    if(MANAGE_INPUT.ManageInput.GetInputDownHit(cam,out hit)) {
                        if(hit.transform.gameObject.name == "C1_UI_Arrow_TL_1") {
                            if(GDATA.g_Data.m_Stage > 1) { 
                                if(g_Stage_SSt == SLIDE_ST.SST_WAIT) {
                                    g_Stage_SSt = SLIDE_ST.SST_RIGHT;
                                    g_Stage_Mv[0] = 18;
                                    g_StageChangeTime = 10;
                                }
                            }
                        }else if(hit.transform.gameObject.name == "C1_UI_Arrow_TR_1") {
                            if(GDATA.g_Data.m_Stage < g_StageMax) { 
                                if(g_Stage_SSt == SLIDE_ST.SST_WAIT) {
                                    g_Stage_SSt = SLIDE_ST.SST_LEFT;
                                    g_Stage_Mv[0] = 18;
                                    g_StageChangeTime = 10;
                                }
                            }
                        }
                    }
                }
                break;
            case SLIDE_ST.SST_SLIDE:
                if(Input.touchCount > 0) {
                    // Keeps the last ten per-frame drag deltas, newest in slot 0. On release their
                    // average becomes the fling speed.
                    for(int i = 9;i >= 1;i--){
                        g_Stage_Mv[i] = g_Stage_Mv[i-1];
                    }
                    // A finger moving right gives a positive delta and lowers the position, which
                    // moves toward lower stages.
                    g_Stage_Mv[0] = (short)((short)Input.touches[0].position.x - g_Stage_Beforex);
                    g_Stage_Beforex = (short)Input.touches[0].position.x;
                    g_Stage_Pos -= g_Stage_Mv[0];

                    // Each dragged frame moves the tap counter one step toward zero. A count of
                    // -15 reaches 0 after 15 frames.
                    if(g_InfoTouchCount < 0) {
                        g_InfoTouchCount += 1;
                    }else if(g_InfoTouchCount > 0){
                        g_InfoTouchCount -= 1;
                    }
                }else{
                    int mv = 0;
                    mv = 0;
                    for(int i = 0;i < 10;i++){
                        mv += g_Stage_Mv[i];                        
                    }
                    // Average of the ten deltas, truncated toward zero by integer division. Deltas
                    // summing to 95 give a speed of 9.
                    mv /= 10;

                    g_Stage_Mv[0] = (short)mv;
                    // A release that is slow (speed within -10..10) while g_InfoTouchCount is
                    // still nonzero counts as a tap on a side card, and steps one page toward that
                    // card. Anything else is handled as a fling.
                    if(g_InfoTouchCount == 0 || g_Stage_Mv[0] < -10 || 10 < g_Stage_Mv[0]){
                        // The fling speed is capped at 100 units per frame either way.
                        g_Stage_Mv[0] = (short)ClassMethod.Within(-100,(int)g_Stage_Mv[0],100);
                        g_Stage_SSt = SLIDE_ST.SST_SLIDE2;

                        // The first step of coasting, slowed by 1, is applied in the release frame
                        // itself.
                        if(g_Stage_Mv[0] != 0){
                            if(g_Stage_Mv[0] > 0){
                                g_Stage_Mv[0] -= 1;
                            }else{
                                g_Stage_Mv[0] += 1;
                            }
                            g_Stage_Pos -= g_Stage_Mv[0];
                        }else{
                            // A release with no speed snaps to the nearer page. At 450 the
                            // remainder 162 is over 144, so it slides up from 450 to 576. At 400
                            // the remainder 112 rounds to 396 and slides down to 288.
                            if(g_Stage_Pos % 288 == 0){
                              g_Stage_Mv[0] = 0;
                              g_Stage_SSt = SLIDE_ST.SST_WAIT;
                            }else if(g_Stage_Pos % 288 > 144){
                              g_Stage_SSt = SLIDE_ST.SST_LEFT;
                              g_Stage_Mv[0] = 18;
                              // The position is rounded down to a multiple of 18 so that stepping
                              // by 18 lands exactly on a multiple of 288, where the slide ends.
                              g_Stage_Pos = (short)((g_Stage_Pos / 18) * 18);
                            }else{
                              g_Stage_SSt = SLIDE_ST.SST_RIGHT;
                              g_Stage_Mv[0] = 18;
                              g_Stage_Pos = (short)((g_Stage_Pos / 18) * 18);
                            }
                        }
                    }else{
                        // A tap on the right card (positive count) steps to the next stage, and a
                        // tap on the left card steps to the previous one, using the 18-unit slide.
                        if(g_InfoTouchCount > 0){
                            g_Stage_SSt = SLIDE_ST.SST_LEFT;
                            g_Stage_Mv[0] = 18;
                            g_Stage_Pos = (short)((g_Stage_Pos / 18) * 18);
                        }else{
                            g_Stage_SSt = SLIDE_ST.SST_RIGHT;
                            g_Stage_Mv[0] = 18;
                            g_Stage_Pos = (short)((g_Stage_Pos / 18) * 18);
                        }
                    }
                }
                // The dragged position is kept between page 1 and the last unlocked page.
                g_Stage_Pos = (short)ClassMethod.Within(0,(int)g_Stage_Pos,288*(g_StageMax-1));
                break;

            case SLIDE_ST.SST_SLIDE2:
                // Speed drops by 1 per frame while the position moves. A speed of 20 travels 19 +
                // 18 + … + 0 = 190 units before the snap is decided.
                if(g_Stage_Mv[0] != 0){
                  if(g_Stage_Mv[0] > 0){
                    g_Stage_Mv[0] -= 1;
                  }else{
                    g_Stage_Mv[0] += 1;
                  }

                    g_Stage_Pos -= g_Stage_Mv[0];
                }else{
                  // Same snap rule as a speed-free release: stop on a boundary, otherwise slide to
                  // the nearer page.
                  if(g_Stage_Pos % 288 == 0){
                    g_Stage_Mv[0] = 0;
                    g_Stage_SSt = SLIDE_ST.SST_WAIT;
                  }else if(g_Stage_Pos % 288 > 144){
                    g_Stage_SSt = SLIDE_ST.SST_LEFT;
                    g_Stage_Mv[0] = 18;
                    g_Stage_Pos = (short)((g_Stage_Pos / 18) * 18);
                  }else{
                    g_Stage_SSt = SLIDE_ST.SST_RIGHT;
                    g_Stage_Mv[0] = 18;
                    g_Stage_Pos = (short)((g_Stage_Pos / 18) * 18);
                  }
                }

                // A fling that overshoots either end stops there and loses its speed.
                if(g_Stage_Pos < 0){
                    g_Stage_Pos = 0;
                    g_Stage_Mv[0] = 0;
                }
                if(g_Stage_Pos > 288*(g_StageMax-1)){
                    g_Stage_Pos = (short)(288*(g_StageMax-1));
                    g_Stage_Mv[0] = 0;
                }
                break;
        }

        // The current stage is derived from the scroll position, one page per 288 units. Position
        // 600 gives 600/288 + 1 = stage 3. The five cards are redrawn only when that page changes.
        if(g_Stage_Pos/288+1 != GDATA.g_Data.m_Stage) {
            // Integer division keeps the stage constant across a whole page, so the cards change
            // exactly as the position crosses a multiple of 288.
            GDATA.g_Data.m_Stage = g_Stage_Pos/288+1;
            DrawStageInfo(0,(short)(GDATA.g_Data.m_Stage-2));
            DrawStageInfo(1,(short)(GDATA.g_Data.m_Stage-1));
            DrawStageInfo(2,(short)GDATA.g_Data.m_Stage);
            DrawStageInfo(3,(short)(GDATA.g_Data.m_Stage+1));
            DrawStageInfo(4,(short)(GDATA.g_Data.m_Stage+2));
        }

        // The five cards sit one page apart and shift by the part-page offset, so the middle card
        // is centred on a page boundary.
        stg[0].transform.localPosition = new Vector3(288*2+g_Stage_Pos%288,128,0);
        stg[1].transform.localPosition = new Vector3(288*1+g_Stage_Pos%288,128,0);
        stg[2].transform.localPosition = new Vector3(0+g_Stage_Pos%288,128,0);
        stg[3].transform.localPosition = new Vector3(-288*1+g_Stage_Pos%288,128,0);
        stg[4].transform.localPosition = new Vector3(-288*2+g_Stage_Pos%288,128,0);

        {float alph;
            for(int i = 0;i < 5;i++){
                // For example, a card 50 units off centre gets 0.75, and one at 432 gets 0.25.
                alph = ClassMethod.Absolute(stg[i].transform.localPosition.x);

                // Card opacity by distance from the centre. It falls from 1 to 0.5 over the first
                // 100 units, holds at 0.5 up to one page (288), then fades to 0 at two pages
                // (576).
                if(alph < 100){
                    alph = 1.0f-(alph/100)*0.5f;
                }else if(alph < 288){
                    alph = 0.5f;
                }else{
                    alph = 0.5f - ((alph - 288) / 288) * 0.5f;
                }

                // Applies each computed opacity to the card's digit material. Blank slots stay at
                // 0 whatever value is passed.
                DrawStageInfoAlpha((short)i,alph);
            }
        }
    }

    private void SlideTank(){
        switch(g_Tank_SSt){
            case SLIDE_ST.SST_WAIT:
                break;
            case SLIDE_ST.SST_RIGHT:
                // The tank pager moves 30 units per frame. Position 0 selects the power tank and
                // 288 selects the jump tank. The tank type is set only when a slide reaches an
                // end.
                g_Tank_Pos -= 30;
                // The slide ends on the frame the position passes below 0. From 288 that takes 10
                // frames (288, 258, … 18, then 0), and only then is the power tank selected.
                if(g_Tank_Pos < 0){
                    g_Tank_Pos = 0;
                    g_Tank_Mv = 0;
                    g_Tank_SSt = SLIDE_ST.SST_WAIT;
                    GDATA.g_Data.m_TankType = GDATA.g_Data.TankType.POWER_TANK;
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
                }

                tnk[0].transform.localPosition = new Vector3(g_Tank_Pos,0,4);
                tnk[1].transform.localPosition = new Vector3(-288+g_Tank_Pos,0,4);
                break;
            case SLIDE_ST.SST_LEFT:
                // Mirrors the step above. The jump tank is selected once the position passes 288.
                g_Tank_Pos += 30;
                if(g_Tank_Pos > 288){
                    g_Tank_Pos = 288;
                    g_Tank_Mv = 0;
                    g_Tank_SSt = SLIDE_ST.SST_WAIT;
                    GDATA.g_Data.m_TankType = GDATA.g_Data.TankType.JUMP_TANK;
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
                }

                tnk[0].transform.localPosition = new Vector3(g_Tank_Pos,0,4);
                tnk[1].transform.localPosition = new Vector3(-288+g_Tank_Pos,0,4);
                break;
            case SLIDE_ST.SST_SLIDE:
                if(Input.touchCount > 0) {
                    // Unlike the stage pager, only the latest delta is kept, and it becomes the
                    // coasting speed on release.
                    g_Tank_Mv = (short)((short)Input.touches[0].position.x - g_Tank_Beforex);
                    g_Tank_Beforex = (short)Input.touches[0].position.x;
                    g_Tank_Pos -= g_Tank_Mv;
                    // The dragged position is passed through ClassMethod.Max with 288 and
                    // ClassMethod.Min with 0.
                    g_Tank_Pos = (short)ClassMethod.Max(g_Tank_Pos,288);
                    g_Tank_Pos = (short)ClassMethod.Min(g_Tank_Pos,0);
                }else{
                    // A release with speed switches to coasting and applies the first slowed step
                    // in the same frame.
                    if(g_Tank_Mv != 0){
                        g_Tank_SSt = SLIDE_ST.SST_SLIDE2;

                        if(g_Tank_Mv > 0){
                            g_Tank_Mv -= 1;
                        }else{
                            g_Tank_Mv += 1;
                        }
                        g_Tank_Pos -= g_Tank_Mv;
                        g_Tank_Pos = (short)ClassMethod.Max(g_Tank_Pos,288);
                        g_Tank_Pos = (short)ClassMethod.Min(g_Tank_Pos,0);

                        // Reaching an end stops the momentum, so the next frame goes straight to
                        // the snap decision.
                        if(g_Tank_Pos % 288 == 0){
                            g_Tank_Mv = 0;
                        }
                    }else{

                        // A release with no speed snaps at once: a position of 200 slides to the
                        // jump tank and 100 to the power tank, both through the fixed 30-unit
                        // slides.
                        if(g_Tank_Pos > 144){
                            g_Tank_SSt = SLIDE_ST.SST_LEFT;
                            g_Stage_Mv[0] = 1;
                        }else{
                            g_Tank_SSt = SLIDE_ST.SST_RIGHT;
                            g_Stage_Mv[0] = 1;
                        }
                    }
                }

                tnk[0].transform.localPosition = new Vector3(g_Tank_Pos,0,4);
                tnk[1].transform.localPosition = new Vector3(-288+g_Tank_Pos,0,4);
                break;
            case SLIDE_ST.SST_SLIDE2:
                // Touching again while coasting resumes the drag, measuring from the last stored x
                // position.
                if(Input.touchCount > 0) {
                    g_Tank_Mv = (short)((short)Input.touches[0].position.x - g_Tank_Beforex);
                    g_Tank_Beforex = (short)Input.touches[0].position.x;
                    g_Tank_Pos -= g_Tank_Mv;
                    g_Tank_Pos = (short)ClassMethod.Max(g_Tank_Pos,288);
                    g_Tank_Pos = (short)ClassMethod.Min(g_Tank_Pos,0);
                }else{
                    if(g_Tank_Mv != 0){
                        if(g_Tank_Mv > 0){
                            g_Tank_Mv -= 1;
                        }else{
                            g_Tank_Mv += 1;
                        }
                        // The coasting position is bounded at 0 and 288 the same way as during a
                        // drag.
                        g_Tank_Pos -= g_Tank_Mv;
                        g_Tank_Pos = (short)ClassMethod.Max(g_Tank_Pos,288);
                        g_Tank_Pos = (short)ClassMethod.Min(g_Tank_Pos,0);
                    }else{

                        // When the drag momentum is used up, the tank pager snaps to the nearer
                        // end, on either side of the halfway point at 144.
                        if(g_Tank_Pos > 144){
                            g_Tank_SSt = SLIDE_ST.SST_LEFT;
                            g_Stage_Mv[0] = 1;
                        }else{
                            g_Tank_SSt = SLIDE_ST.SST_RIGHT;
                            g_Stage_Mv[0] = 1;
                        }
                    }
                }

                tnk[0].transform.localPosition = new Vector3(g_Tank_Pos,0,4);
                tnk[1].transform.localPosition = new Vector3(-288+g_Tank_Pos,0,4);
                break;
        }
        // The description text changes only when the tank pager rests at an end, so it keeps the
        // old tank's text during a slide.
        if(g_Tank_Pos % 288 == 0){
            // At 0 the power tank's text is shown. At 288 the jump tank's text is shown.
            if(g_Tank_Pos == 0){
                g_Text[0].GetComponent<Renderer>().enabled = true;
                g_Text[1].GetComponent<Renderer>().enabled = false;
            }
            if(g_Tank_Pos == 288){
                g_Text[0].GetComponent<Renderer>().enabled = false;
                g_Text[1].GetComponent<Renderer>().enabled = true;
            }
        }
    }
}
