/*
 * Holds the game's shared state as static fields: array lengths, the 40 by 40 character map, the
 * player, enemy, bullet, tail and gimmick arrays, input results, stage progress and screen
 * scaling. Other classes read and write these fields directly; the input code, for one, writes
 * m_MoveRot, m_PlayerJump and m_CannonPos and reads m_IF_Flg and m_iPadHosei. InitGroubalData
 * resets progress, SetCameraState fits the GUI cameras to the screen shape, and LoadText fills
 * Field from a text file.
 */
using UnityEngine;
using System.IO;
namespace GDATA{
public class g_Data : MonoBehaviour
    {
        public	static  float TANK_SIZE = 40;

        public static char[,] Field = new char[40, 40];

        public	static	int	ENEMY_MAX	 =30;
		public  static int BULLET_MAX	 =15;
		public  static int BULLET_MAX2	 =50;

        public  static int TAIL_MAX = 65;
        public  static int GIMMICK_MAX = 70;

        public  static int CHARGE_MAX = 60;

        public  static int DAMAGE_COUNT = 8;

        public enum BULLET_TYPE
        {
            BT_NORMAL,
            BT_3WAY,
            BT_CONTINUES,
            BT_BOUND,
            BT_LEAD,
            BT_BOMB,
            BT_BOMB2,
            BT_CHARGE
        }
        public enum TankType
        {
            POWER_TANK,
            JUMP_TANK
        }

        public static char m_IF_Flg='l';

        public static bool m_Any_Flg = false;

        public static short m_Charge = 0;

        public static int m_MoveRot = 0 ;
         public  static Vector3 m_CannonPos=new Vector3();
         public  static bool m_PlayerJump = false;
         public  static int m_PlayerSpeed = 0;

         public static Tank_Player m_Player = new Tank_Player();

         public	static	TANK_ENEMY.Tank_Enemy[]			m_Enemys	= new TANK_ENEMY.Tank_Enemy[ENEMY_MAX];


         public	static	Bullet_A[]	m_Bullets	= new Bullet_A[BULLET_MAX];
         public	static Bullet_B[]	m_Bullet2	= new Bullet_B[BULLET_MAX2];

         public static Bullet_Tail[] m_Tail = new Bullet_Tail[TAIL_MAX];

         public static OBJ_GIMMICK.Obj_Gimmick[] m_Gimmick = new OBJ_GIMMICK.Obj_Gimmick[GIMMICK_MAX];

         public	static	bool	m_MutekiMode	= false;

		public	static bool m_PauseFlg = false;

         public  static int m_MapX = 0;
         public  static int m_MapZ = 0;

        public static GameObject m_Camera;

        public static float m_iPadHosei = 1f;

        public static float m_IF_Width;

        public static float m_RadarHeight ;

        public static GameObject[] m_AimingObj = new GameObject[4];

        public static bool isPause = false;
		
		public static bool m_AimingFlg;	//	On;Off

        public static int STAGE_MAX = 51,MISSION_MAX=4;

        /// <summary>
        /// Indexed [mission, stage], 4 by 51; static initializers run in textual order, so both
        /// sizes are already set here.
        /// </summary>
        public static int[,] ClearData = new int[MISSION_MAX,STAGE_MAX];

        public	static	int m_Stage = 1;
        public	static	int m_MissionNum = 1;
        public	static	TankType m_TankType=TankType.POWER_TANK;
        public	static	int[] m_StageKeep=new int[MISSION_MAX];
        public	static	TankType[] m_TankKeep=new TankType[MISSION_MAX];
        public	static	string m_Language=null;
        /// <summary>
        /// Every ClearData entry becomes 0 before stage column 0 of missions 1 to 3 is set, and
        /// each mission's kept stage and tank return to 1 and POWER_TANK.
        /// </summary>
        public static void InitGroubalData(){
            for(int i=0;i<MISSION_MAX;i++){
                for(int i2=0;i2<STAGE_MAX;i2++){
                    ClearData[i,i2]=0;
                }
            }
            ClearData[1,0]=50;
            ClearData[2,0]=20;
            ClearData[3,0]=0;

            for(int i=0;i<MISSION_MAX;i++){
                m_StageKeep[i]=1;
                m_TankKeep[i]=TankType.POWER_TANK;
            }
        }

        public static void SetCameraState()
        {
            // Height over width: a 1024 by 768 landscape screen gives 0.75 and is letterboxed to
            // the middle 75% of the height with m_iPadHosei 0.75; 1920 by 1080 gives 0.5625 and
            // keeps the full view with 1.
            float screen_ratio = (float)Screen.height / Screen.width;

            GameObject gui_camera;
            string[] name = { "Camera", "GUI_Camera", "GuiCamera", "GuiCamera_2" };

            // Each camera found gets the same rect; if none exists, m_iPadHosei keeps its old
            // value. ManageInput.Init reads m_iPadHosei, so it sees this result only when run
            // afterwards.
            for (int i = 0; i < 4; ++i)
            {
                gui_camera = GameObject.Find(name[i]);
                if (gui_camera != null)
                {
                    if (screen_ratio >= 0.75f)
                    {
                        gui_camera.GetComponent<Camera>().rect = new Rect(0, 0.125f, 1, 0.75f);
                        m_iPadHosei = 0.75f;
                    }
                    else
                    {
                        gui_camera.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
                        m_iPadHosei = 1f;
                    }
                }
            }
	}

		public static void LoadText(string name){
			// Only '\n' starts a new row at column 0; any other character, '\r' included, fills
			// the next cell, so the file must fit 40 lines of 40 characters. Cells the file does
			// not reach keep their earlier contents.
			FileInfo fi = new FileInfo(Application.dataPath + "/" + name);
			int x=0,y=0;
			char c;
			StreamReader sr=new StreamReader(fi.OpenRead());
			try{
			while(sr.Peek()!=-1){
				c=(char)sr.Read();		
				if(c=='\n'){
					x=0;
					y++;
				}else{
					Field[y,x]=c;
					x++;
				}
			}
			}finally{
			sr.Close();
			}
		}

	}
}
