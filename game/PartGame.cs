/*
 * Runs one play session of a stage as a per-frame state machine. Start builds the object pools in
 * GDATA.g_Data, lays out the interface and puts every on-screen message piece in its "Init" pose.
 * Update then steps g_State from the fade-in, through the READY banner, play, pause, clear or game
 * over, to a fade-out that loads the scene named in g_NextPart. During play, Update runs the
 * player and every enemy, bullet, tail and gimmick slot through Exec, and after each state
 * SetGameCamera follows the player. The control pad sits left or right as m_IF_Flg says, and from
 * the pause screen SetMoveIF followed by MoveIF each frame slides it across in 12 frames.
 */
using UnityEngine;
using TANK_ENEMY;
using OBJ_GIMMICK;

public class PartGame : MonoBehaviour
{
	public GUISkin skin;
	
	/// <summary>
	/// Phases of the session. Update handles exactly one per frame, and each case moves on by
	/// assigning g_State, which starts at ST_START as the field's default value.
	/// </summary>
	enum State
	{
		ST_START,
		ST_READY_WAIT,
		ST_READY,
		ST_PLAY,
		ST_PAUSE,
		ST_PAUSE_IF_MOVE,
		ST_CLEAR1,
		ST_CLEAR2,
		ST_GAMEOVER,
		ST_END,
	};
	
	//マップサイズ
	private int map_sx = 19;
	/// <summary>
	/// InitInterface replaces both with GDATA.g_Data.m_MapX and m_MapZ, so the 19 by 11 values only
	/// hold before that call.
	/// </summary>
	private int map_sy = 11;
	
	/// <summary>
	/// Message pieces looked up by name in Start. go1 to go3 are the stage title and its two
	/// digits, go4_* the STAGECLEAR letters, go5 and go6 the line and clear message, go7_* READY,
	/// go8_* PAUSE and go9_* GAMEOVER. Each is driven through its Animation clips "Init", "Start",
	/// "End" or "Clear".
	/// </summary>
	GameObject	go1;
	GameObject	go2;
	GameObject	go3;
	GameObject	go4_1;
	GameObject	go4_2;
	GameObject	go4_3;
	GameObject	go4_4;
	GameObject	go4_5;
	GameObject	go4_6;
	GameObject	go4_7;
	GameObject	go4_8;
	GameObject	go4_9;
	GameObject	go4_10;
	GameObject	go5;
	GameObject	go6;
	GameObject	go7_1;
	GameObject	go7_2;
	GameObject	go7_3;
	GameObject	go7_4;
	GameObject	go7_5;
	GameObject	go8_1;
	GameObject	go8_2;
	GameObject	go8_3;
	GameObject	go8_4;
	GameObject	go8_5;
	GameObject	go9_1;
	GameObject	go9_2;
	GameObject	go9_3;
	GameObject	go9_4;
	GameObject	go9_5;
	GameObject	go9_6;
	GameObject	go9_7;
	GameObject	go9_8;
	GameObject	g_IF_Left;
	GameObject	g_IF_Right;
	/// <summary>
	/// Opacity of the full-screen fade quad, where 1 is opaque. ST_START lowers it and ST_END
	/// raises it by 0.025 per frame, so each fade takes 40 frames.
	/// </summary>
	float		g_FadeAlpha;
	GameObject	g_FadeTex;
	GameObject  g_Camera;
	GameObject  g_DebugText;
	/// <summary>
	/// Scene name that ST_END loads once the fade-out reaches full opacity.
	/// </summary>
	string		g_NextPart;
	/// <summary>
	/// Frame counter for the clear and game-over delays. After the clear delay it is reused as a
	/// flag, where 1 means the mission's last stage was cleared for the first time.
	/// </summary>
	int			g_Count1;
	bool		buttonsShown;
	State		g_State;
	/// <summary>
	/// Tap counters for the P and E of the PAUSE banner. DebugTime counts down 20 frames after each
	/// tap and zeroes both counters when it runs out.
	/// </summary>
	int			DebugNum1;
	int			DebugNum2;
	int			DebugTime;
	GameObject	guiCam;
	
	/// <summary>
	/// Horizontal offset of the main camera from the player: -140 with the pad on the left and 140
	/// on the right. MoveIF steps it between the two during a swap.
	/// </summary>
	private float m_MainCamera_X = -140;
	/*---------------------------------------------------------------*/
	//ボタンのセット
	/*----------------------------------------------------------------*/
	private void SetButton(int id, int type) {
		// Shows or hides menu slot id, which must be 1 to 3; any other id does nothing. Type 0
		// hides the slot's background and label. Any other type copies the label mesh
		// ST1_UI_MenuBtnText_<type> onto the slot and shows both, so the type picks the label; for
		// example, SetButton(3, 4) puts label 4 on slot 3.
		if (id < 1 || id > 3) return;
		if (type == 0) {
			Method.ClassMethod.SetVisible("GUI_2/ST1_UI_MenuBtnBg_" + id, false);
			Method.ClassMethod.SetVisible("GUI_2/ST1_UI_MenuBtnText_" + id, false);
		} else {
			GameObject obj = GameObject.Find("GUI_2/ST1_UI_MenuBtnText_" + id);
			Method.ClassMethod.MeshCopy (obj, "ST1_UI_MenuBtnText_" + type);
			Method.ClassMethod.SetVisible("GUI_2/ST1_UI_MenuBtnBg_" + id, true);
			Method.ClassMethod.SetVisible("GUI_2/ST1_UI_MenuBtnText_" + id, true);
		}
	}
		
	/*----------------------------------------------------------------*/
	//カメラ位置
	/*----------------------------------------------------------------*/
	private void SetGameCamera() {
		// Puts the main camera at height 1200 above the player, with x shifted by m_MainCamera_X
		// and z 550 units below the player's z, then bounds x and z to the map. Update calls it at
		// the end of every frame, whatever the state.
		Vector3 camerapos = new Vector3(
			GDATA.g_Data.m_Player.m_Pos.x + m_MainCamera_X,
			1200.0f,
			GDATA.g_Data.m_Player.m_Pos.z - 550.0f
			);
		
		// The x bounds depend on the pad side. With 'l' they are 250 and m_MapX*100 - 500;
		// otherwise they are 500 and m_MapX*100 - 250. For a 19-wide map that gives 1400 or 1650.
		if (GDATA.g_Data.m_IF_Flg == 'l') {
			camerapos.x = Method.ClassMethod.Min (camerapos.x, 250.0f);
			camerapos.x = Method.ClassMethod.Max (camerapos.x, GDATA.g_Data.m_MapX*100 - 500);
		} else {
			camerapos.x = Method.ClassMethod.Min (camerapos.x, 500.0f);
			camerapos.x = Method.ClassMethod.Max (camerapos.x, GDATA.g_Data.m_MapX*100 - 250);
		}
		
		// z is bounded by -900 and m_MapZ*-100 - 250, which is -1350 for an 11-deep map.
		camerapos.z = Method.ClassMethod.Max (camerapos.z, -900.0f);
        camerapos.z = Method.ClassMethod.Min (camerapos.z, GDATA.g_Data.m_MapZ*-100 - 250);
		
		g_Camera.transform.localPosition = camerapos;
		
		int i;
		// Life gauges are refreshed after the camera moves, so they match the new view. Null enemy
		// slots are skipped.
		for (i=0;i<GDATA.g_Data.ENEMY_MAX;i++){
			if (GDATA.g_Data.m_Enemys[i] != null) {
				GDATA.g_Data.m_Enemys[i].ExecLifeGauge();
			}	
		}
	}
	
	/*-------------------------------------------------------------------*/
	//インターフェース側＋カメラ設定
	//IFの左右で カメラ位置を変更する
	/*-------------------------------------------------------------------*/
	private void IF_Change(char position){
		GameObject.Find ("LaderCamera").GetComponent<LaderCamera> ().Init ();	// fits the radar camera to the map size and the pad side
		// InitInterface sets m_MainCamera_X and the pad position for m_IF_Flg. SetGameCamera runs
		// after it so the camera uses the new offset at once.
		InitInterface ();
		SetGameCamera ();
	}
	
	/// <summary>
	/// Builds the session once per scene load. MakeMap runs before InitInterface, which reads
	/// m_MapX and m_MapZ, and the interface is placed before the camera is first positioned.
	/// </summary>
	void Start () {
		buttonsShown = false;

		GDATA.g_Data.m_PlayerSpeed = 1;
		g_FadeAlpha = 1.0f;
		// The fade quad starts visible and fully opaque, and ST_START fades it out.
		g_FadeTex = GameObject.Find ("COMN_FadeBg_1");
		g_FadeTex.GetComponent<Renderer> ().enabled = true;
		g_Camera		= GameObject.Find ("Camera");
		guiCam			= GameObject.Find ("GuiCamera");
		
        // Aiming cursor parts are shared through GDATA. Start hides the first three below and, for
        // the power tank, swaps slot 0's mesh.
        GDATA.g_Data.m_AimingObj[0] = null;
		GDATA.g_Data.m_AimingObj[1] = null;
		GDATA.g_Data.m_AimingObj[2] = null;
		GDATA.g_Data.m_AimingObj[0] = GameObject.Find ("ST1_UI_Cursor_A_1");
		GDATA.g_Data.m_AimingObj[1] = GameObject.Find ("ST1_UI_Cursor_A_X");
		GDATA.g_Data.m_AimingObj[2] = GameObject.Find ("ST1_UI_Cursor_A_Y");
		GDATA.g_Data.m_AimingObj[3] = GameObject.Find ("ST1_UI_Cursor_B_Max_1");
		
		int i;
		//敵
	    for (i=0;i<GDATA.g_Data.ENEMY_MAX;i++){
			// Every slot of the enemy, bullet and tail pools gets a fresh object with m_Flg false
			// on each load. Later loops then call Exec on any index without a null check.
			GDATA.g_Data.m_Enemys[i] = new Tank_Enemy ();
			GDATA.g_Data.m_Enemys[i].m_Flg = false;
	    }
		//弾Ａ
		for (i=0;i<GDATA.g_Data.BULLET_MAX;i++){
			GDATA.g_Data.m_Bullets[i] = new Bullet_A ();
			GDATA.g_Data.m_Bullets[i].m_Flg = false;
		}
		//弾Ｂ
		for (i=0;i<GDATA.g_Data.BULLET_MAX2;i++){
			GDATA.g_Data.m_Bullet2[i] = new Bullet_B ();
			GDATA.g_Data.m_Bullet2[i].m_Flg = false;
		}

		//弾Tail
		for (i = 0; i < GDATA.g_Data.TAIL_MAX; i++) {
			GDATA.g_Data.m_Tail[i] = new Bullet_Tail();
			GDATA.g_Data.m_Tail[i].m_Flg = false;
		}
		
		//ギミック
		for (i=0;i<GDATA.g_Data.GIMMICK_MAX;i++){
			// Unlike the other pools, existing gimmick objects are kept and only switched off.
			if (GDATA.g_Data.m_Gimmick[i] == null) GDATA.g_Data.m_Gimmick[i] = new Obj_Gimmick ();	//空だった場合、作る
			GDATA.g_Data.m_Gimmick[i].m_Flg = false;
		}
      	
		//インターフェースの状態を設定
		SetButton (1, 1);
		SetButton (2, 2);
		SetButton (3, 3);
		// The three slots received labels 1, 2 and 3 just above. They are hidden here until pause,
		// clear or game over shows them.
		SetButton (1, 0);
		SetButton (2, 0);
		SetButton (3, 0);
		Method.ClassMethod.SetVisible("ST1_UI_CtlPad_3", false);
		Method.ClassMethod.SetVisible("ST1_UI_Cursor_A_1" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_Cursor_A_X" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_Cursor_A_Y" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_MenuBtnBg_1" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_MenuBtnBg_2" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_MenuBtnBg_3" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_MenuBtnText_1" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_MenuBtnText_2" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_MenuBtnText_3" ,false);
		Method.ClassMethod.SetVisible("ST1_UI_LifeNum_0" ,false);
		// Radar digits LadarNum_0 to LadarNum_9 start hidden.
		for (i=0;i<10;i++) {
			Method.ClassMethod.SetVisible("LadarNum_" + i ,false);
		}
		
		MANAGE_INPUT.ManageInput.Init();
		
		// Builds the map for the current stage before the interface layout, which reads the map
		// size in InitInterface.
		GameObject.Find("MapMaker").GetComponent<MakeMap_Tank_4Text>().MakeMap(GDATA.g_Data.m_Stage);
		
		//素材の読み込み後に変更
		InitInterface ();
		
		GameObject obj = GameObject.Find("GUI_2/ST1_UI_GameMes_Num_0_1");
		// Shows the stage number as two digits: the ones digit goes to _0_1 and the tens digit to
		// _0_2. Stage 12, for example, copies ST1_UI_GameMes_Num_2 and ST1_UI_GameMes_Num_1.
		Method.ClassMethod.MeshCopy (obj, "ST1_UI_GameMes_Num_" + GDATA.g_Data.m_Stage%10);
		obj = GameObject.Find("GUI_2/ST1_UI_GameMes_Num_0_2");
		Method.ClassMethod.MeshCopy (obj, "ST1_UI_GameMes_Num_" + GDATA.g_Data.m_Stage/10);
		
		// Runs InitInterface again, fits the radar camera and places the main camera for the
		// stored pad side.
		IF_Change (GDATA.g_Data.m_IF_Flg);

		// m_Any_Flg is the request for ST_PLAY to check whether any enemy is left, and it starts
		// cleared.
		GDATA.g_Data.m_Any_Flg = false;
		
		go1 = GameObject.Find ("ST1_UI_GameMes_STAGE_1");
		go2 = GameObject.Find ("ST1_UI_GameMes_Num_0_1");
		go3 = GameObject.Find ("ST1_UI_GameMes_Num_0_2");
		go4_1	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_S_1");
		go4_2	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_T_1");
		go4_3	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_A_1");
		go4_4	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_G_1");
		go4_5	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_E_1");
		go4_6	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_C_1");
		go4_7	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_L_1");
		go4_8	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_E_2");
		go4_9	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_A_2");
		go4_10	= GameObject.Find ("ST1_UI_GameMes_STAGECLEAR_R_1");
		go5			= GameObject.Find ("ST1_UI_GameMes_Line_1");
		go6			= GameObject.Find ("ST1_UI_GameMes_Clear_1");
		go7_1	= GameObject.Find ("ST1_UI_GameMes_READY_R_1");
		go7_2	= GameObject.Find ("ST1_UI_GameMes_READY_E_1");
		go7_3	= GameObject.Find ("ST1_UI_GameMes_READY_A_1");
		go7_4	= GameObject.Find ("ST1_UI_GameMes_READY_D_1");
		go7_5	= GameObject.Find ("ST1_UI_GameMes_READY_Y_1");
		go8_1	= GameObject.Find ("ST1_UI_GameMes_PAUSE_P_1");
		go8_2	= GameObject.Find ("ST1_UI_GameMes_PAUSE_A_1");
		go8_3	= GameObject.Find ("ST1_UI_GameMes_PAUSE_U_1");
		go8_4	= GameObject.Find ("ST1_UI_GameMes_PAUSE_S_1");
		go8_5	= GameObject.Find ("ST1_UI_GameMes_PAUSE_E_1");
		go9_1	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_G_1");
		go9_2	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_A_1");
		go9_3	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_M_1");
		go9_4	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_E_1");
		go9_5	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_O_1");
		go9_6	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_V_1");
		go9_7	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_E_2");
		go9_8	= GameObject.Find ("ST1_UI_GameMes_GAMEOVER_R_1");
		
		// Every message piece takes its "Init" pose before the first frame. The result pieces are
		// also hidden below until a clear or game over.
		go1.GetComponent<Animation> ().Play ("Init");
		go2.GetComponent<Animation> ().Play ("Init");
		go3.GetComponent<Animation> ().Play ("Init");
		go4_1.GetComponent<Animation> ().Play ("Init");
		go4_2.GetComponent<Animation> ().Play ("Init");
		go4_3.GetComponent<Animation> ().Play ("Init");
		go4_4.GetComponent<Animation> ().Play ("Init");
		go4_5.GetComponent<Animation> ().Play ("Init");
		go4_6.GetComponent<Animation> ().Play ("Init");
		go4_7.GetComponent<Animation> ().Play ("Init");
		go4_8.GetComponent<Animation> ().Play ("Init");
		go4_9.GetComponent<Animation> ().Play ("Init");
		go4_10.GetComponent<Animation> ().Play ("Init");
		go5.GetComponent<Animation> ().Play ("Init");
		go6.GetComponent<Animation> ().Play ("Init");
		go7_1.GetComponent<Animation> ().Play ("Init");
		go7_2.GetComponent<Animation> ().Play ("Init");
		go7_3.GetComponent<Animation> ().Play ("Init");
		go7_4.GetComponent<Animation> ().Play ("Init");
		go7_5.GetComponent<Animation> ().Play ("Init");
		go8_1.GetComponent<Animation> ().Play ("Init");
		go8_2.GetComponent<Animation> ().Play ("Init");
		go8_3.GetComponent<Animation> ().Play ("Init");
		go8_4.GetComponent<Animation> ().Play ("Init");
		go8_5.GetComponent<Animation> ().Play ("Init");
		go9_1.GetComponent<Animation> ().Play ("Init");
		go9_2.GetComponent<Animation> ().Play ("Init");
		go9_3.GetComponent<Animation> ().Play ("Init");
		go9_4.GetComponent<Animation> ().Play ("Init");
		go9_5.GetComponent<Animation> ().Play ("Init");
		go9_6.GetComponent<Animation> ().Play ("Init");
		go9_7.GetComponent<Animation> ().Play ("Init");
		go9_8.GetComponent<Animation> ().Play ("Init");
				
		go5.GetComponent<Renderer> ().enabled = false;
		go6.GetComponent<Renderer> ().enabled = false;
		go6.GetComponent<Renderer> ().enabled = false;
		go9_1.GetComponent<Renderer> ().enabled = false;
		go9_2.GetComponent<Renderer> ().enabled = false;
		go9_3.GetComponent<Renderer> ().enabled = false;
		go9_4.GetComponent<Renderer> ().enabled = false;
		go9_5.GetComponent<Renderer> ().enabled = false;
		go9_6.GetComponent<Renderer> ().enabled = false;
		go9_7.GetComponent<Renderer> ().enabled = false;
		go9_8.GetComponent<Renderer> ().enabled = false;
		
		//ライフ描画
		Method.ClassMethod.DrawLife(GDATA.g_Data.m_Player.m_Life);

		//カメラ
		GDATA.g_Data.m_Camera = GameObject.Find ("Camera");
		
		//プレイヤー位置
		SetGameCamera ();
		
		GDATA.g_Data.m_Charge = 0;	//チャージ値
		GDATA.g_Data.m_AimingFlg = false;	//照準のON/OFF
		GDATA.g_Data.m_PauseFlg = false;	//ポーズ画面のON/OFF
		
		//敵の数
		Method.ClassMethod.DrawEnemyNum();
		
		//ポーズ画面のカーソル
		GameObject.Find("ST1_UI_UITransChange_1").GetComponent<Renderer>().enabled = false;
		GameObject.Find("ST1_UI_UITransChange_2").GetComponent<Renderer>().enabled = false;
		
		// The jump tank has no charge gauge, so its gauge, tank and text parts are hidden and the
		// gauge background takes the ChargeBg_2 mesh.
		if (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.JUMP_TANK) {
			GameObject.Find("ST1_UI_ChargeGauge_1_L").GetComponent<Renderer>().enabled = false;
			GameObject.Find("ST1_UI_ChargeGauge_1_R").GetComponent<Renderer>().enabled = false;
			GameObject.Find("ST1_UI_ChargeTank_1").GetComponent<Renderer>().enabled = false;
			GameObject.Find("ST1_UI_ChargeText_1").GetComponent<Renderer>().enabled = false;
			Method.ClassMethod.MeshCopy (GameObject.Find("ST1_UI_ChargeBg_1"), "ST1_UI_ChargeBg_2");
		}
		
		//ステージ1 標準タンク
		if (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.POWER_TANK) {
			// The power tank aims with the B cursor mesh, copied into the A cursor object.
			Method.ClassMethod.MeshCopy (GameObject.Find("ST1_UI_Cursor_A_1"), "ST1_UI_Cursor_B_1");
		}
		
		//サウンド
		GameObject obj2 = GameObject.Find("SoundBase");
		// A SoundBase that survived an earlier scene is reused. Otherwise one is created from its
		// prefab and named so that later Find calls locate it.
		if (obj2 == null) {
			obj2 = (GameObject)GameObject.Instantiate(
		     		Resources.Load("Prefabs/SoundBase"), new Vector3(0,0,0), Quaternion.identity);
			obj2.name = "SoundBase";
		}
		// DontDestroyOnLoad is applied while the object is still at the root. It is then parented
		// to the camera so it follows it.
		DontDestroyOnLoad(obj2);	//シーンが変わっても消えない
		obj2.transform.parent = GameObject.Find("Camera").transform;
		obj2.transform.localPosition = new Vector3 (0, 0, 0);

		//カートリッジ エフェクト等 先読み
		obj2 = (GameObject)GameObject.Instantiate(
		     		Resources.Load("ST1_bullet_4"), new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		// Each bullet prefab is created and destroyed at once, so its resources are loaded before
		// play begins.
		Object.Destroy(obj2);
		
		obj2 = (GameObject)GameObject.Instantiate(
		     		Resources.Load("ST1_bullet_1"), new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		Object.Destroy(obj2);
		
		obj2 = (GameObject)GameObject.Instantiate(
		     		Resources.Load("ST1_bullet_2"), new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		Object.Destroy(obj2);
		
		obj2 = (GameObject)GameObject.Instantiate(
		     		Resources.Load("ST1_bullet_3"), new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		Object.Destroy(obj2);
		
		
		Instantiate (Resources.Load("Prefabs/ST1_Eff_C_1_prefab"), new Vector3 (0,-100,0), Quaternion.identity);
		Instantiate (Resources.Load("Prefabs/ST1_Eff_C_1_Pointlight"), new Vector3 (0,-100,0), Quaternion.identity);
		
		//カメラの状態を設定
		GDATA.g_Data.SetCameraState();
		
		//Scale9 の描画
		GameObject obj3 = GameObject.Find ("ST1_UI_MenuBtnBg_1");
		// Setting the texture on sharedMaterial changes every renderer that uses that material,
		// not only this button. The texture name ends in m_Language to pick the language variant.
		MeshRenderer meshRenderer3 = (MeshRenderer)obj3.GetComponent(typeof(MeshRenderer));
		meshRenderer3.sharedMaterial.SetTexture ("_MainTex", Resources.Load ("Texture/ST1_UI_Texture_1" + GDATA.g_Data.m_Language) as Texture);
		
		fStartClick = false;

	}

	bool fStartClick;
	/// <summary>
	/// Runs the input and sound managers first, so the state handling sees this frame's input. Then
	/// it handles the current state and finally repositions the camera.
	/// </summary>
	void Update () {
		MANAGE_INPUT.ManageInput.Exec();
		MANAGE_SOUND.MgrSound.Exec();
		
		// isPause is cleared each frame and set again only by ST_PAUSE, ST_CLEAR1, ST_CLEAR2,
		// ST_GAMEOVER and ST_END. During play and the pad swap it stays false.
		GDATA.g_Data.isPause = false;
		
		int i;
		RaycastHit hit1;
		int iTouchMax;
		switch (g_State)
		{
	//開始
		case State.ST_START:
			
			// The exact comparison holds only on the first frame, before the first subtraction, so
			// StartCheck runs once.
			if (g_FadeAlpha == 1.0f) {
				MANAGE_INPUT.ManageInput.StartCheck();
			}
			g_FadeAlpha -= 0.025f;
			
			// After 40 frames alpha reaches 0. The quad is then hidden and the title and READY
			// pieces play "Start".
			if (g_FadeAlpha <= 0) {
				g_FadeAlpha = 0;
				g_FadeTex.GetComponent<Renderer>().enabled = false;
				go1.GetComponent<Animation> ().Play ("Start");
				go2.GetComponent<Animation> ().Play ("Start");
				go3.GetComponent<Animation> ().Play ("Start");
				go7_1.GetComponent<Animation> ().Play ("Start");
				go7_2.GetComponent<Animation> ().Play ("Start");
				go7_3.GetComponent<Animation> ().Play ("Start");
				go7_4.GetComponent<Animation> ().Play ("Start");
				go7_5.GetComponent<Animation> ().Play ("Start");

				g_State =  State.ST_READY_WAIT;
			} else {
				g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,g_FadeAlpha));
			}
			break;
		case State.ST_READY_WAIT:
			
			// Waits for the READY "Start" animation, checked on go7_1, to end. Then it plays "End"
			// on the title and READY pieces and starts the mission's music.
			if (go7_1.GetComponent<Animation>().isPlaying == false) {
				fStartClick = true;
	
				if (fStartClick) {
					go1.GetComponent<Animation> ().Play ("End");
					go2.GetComponent<Animation> ().Play ("End");
					go3.GetComponent<Animation> ().Play ("End");
					go7_1.GetComponent<Animation> ().Play ("End");
					go7_2.GetComponent<Animation> ().Play ("End");
					go7_3.GetComponent<Animation> ().Play ("End");
					go7_4.GetComponent<Animation> ().Play ("End");
					go7_5.GetComponent<Animation> ().Play ("End");

					g_State = State.ST_READY;

					// Mission 2 uses Stage_B; mission 1 and any other number use Stage_A.
					switch (GDATA.g_Data.m_MissionNum) {
					case 1:
						MANAGE_SOUND.MgrSound.PlayBgm ("Stage_A", 118768, 0);
						break;
					case 2:
						MANAGE_SOUND.MgrSound.PlayBgm ("Stage_B", 37825, 0);
						break;
					default:
						MANAGE_SOUND.MgrSound.PlayBgm ("Stage_A", 118768, 0);
						break;
					}
				}
			}
			break;
		case State.ST_READY:
			// Play begins only after go7_1's "End" animation finishes.
			if (go7_1.GetComponent<Animation>().isPlaying == false) {
				g_State = State.ST_PLAY;
				GDATA.g_Data.m_AimingFlg = true;
				
				// AttackOrder goes to every enemy slot, including those with m_Flg false.
				if (GDATA.g_Data.m_MissionNum == 2) {	//ステージ2の在庫bならば
					int i1;
					for (i1=0;i1<GDATA.g_Data.ENEMY_MAX;i1++){
						GDATA.g_Data.m_Enemys[i1].AttackOrder();	//攻撃命令
					}
				}
			}
			break;
		case State.ST_PAUSE:
			//デバック入力のタイムアウト
			if (DebugTime > 0) {
				// Counts down once per pause frame. At zero both tap counters reset, so taps only
				// add up within 20 frames of the previous one.
				DebugTime--;
				if (DebugTime == 0) {
					DebugNum1 = 0;
					DebugNum2 = 0;
				}
			}

			GDATA.g_Data.isPause = true;
			
			// A raised m_PauseFlg while paused resumes play with the same steps as the slot 3
			// resume button.
			if (GDATA.g_Data.m_PauseFlg) {
				GDATA.g_Data.m_PauseFlg = false;

				SetButton (1, 0);
				SetButton (2, 0);
				SetButton (3, 0);
				
				GameObject.Find("ST1_UI_UITransChange_1").GetComponent<Renderer>().enabled = false;
				GameObject.Find("ST1_UI_UITransChange_2").GetComponent<Renderer>().enabled = false;

				go8_1.GetComponent<Animation> ().Play ("End");
				go8_2.GetComponent<Animation> ().Play ("End");
				go8_3.GetComponent<Animation> ().Play ("End");
				go8_4.GetComponent<Animation> ().Play ("End");
				go8_5.GetComponent<Animation> ().Play ("End");
				g_State = State.ST_PLAY;
				MANAGE_SOUND.MgrSound.RestartBgm();
				GDATA.g_Data.m_AimingFlg = true;
				// Restarts the charge sound that was paused on entering pause. SE_charge_02 plays
				// at CHARGE_MAX, SE_charge_01 for any other nonzero charge, and nothing at zero.
				if (GDATA.g_Data.m_Charge == GDATA.g_Data.CHARGE_MAX) {
					MANAGE_SOUND.MgrSound.PlaySe("SE_charge_02");
				} else if (GDATA.g_Data.m_Charge != 0) {
					MANAGE_SOUND.MgrSound.PlaySe("SE_charge_01");
				}
			} else {
				
				//照準モードを変更
				RaycastHit hit2;
				// Tapping either pad-side arrow starts the 12-frame swap. The state returns to
				// ST_PAUSE when MoveIF reports the swap is done.
				if (MANAGE_INPUT.ManageInput.GetInputDownHit(guiCam,out hit2)) {
					if( hit2.transform.gameObject.name == "ST1_UI_UITransChange_1" || hit2.transform.gameObject.name == "ST1_UI_UITransChange_2" ){
						SetMoveIF();
						g_State = State.ST_PAUSE_IF_MOVE;
					}
				}

			
				// Scans every current touch, or just index 0 when Input.touchCount is 0.
				iTouchMax = 1;
				if( Input.touchCount > 0) {
					iTouchMax = Input.touchCount;
				}
				for (i=0;i<iTouchMax;i++){
					if (MANAGE_INPUT.ManageInput.GetInputDownHit( guiCam,out hit1, i)) {		
						// Slot 1 goes to stage select and slot 2 restarts this game; both stop the
						// music and fade out through ST_END. Slot 3 resumes play.
						if( hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_1" ){
							g_NextPart = "004_StageSelect";	//ステージセレクトへ
							g_State = State.ST_END;
							MANAGE_SOUND.MgrSound.PlaySe("SE_set");
							MANAGE_SOUND.MgrSound.StopBgm(10);
						}
						else if (hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_2") {
							g_NextPart = "005_Game";	//ゲームのやり直し
							g_State = State.ST_END;
							MANAGE_SOUND.MgrSound.PlaySe("SE_set");
							MANAGE_SOUND.MgrSound.StopBgm(10);
						}
						else if (hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_3") {
							//ゲームに戻る
							SetButton (1, 0);
							SetButton (2, 0);
							SetButton (3, 0);
							go8_1.GetComponent<Animation> ().Play ("End");
							go8_2.GetComponent<Animation> ().Play ("End");
							go8_3.GetComponent<Animation> ().Play ("End");
							go8_4.GetComponent<Animation> ().Play ("End");
							go8_5.GetComponent<Animation> ().Play ("End");
							g_State = State.ST_PLAY;
							
							MANAGE_SOUND.MgrSound.PlaySe("SE_set");
							GameObject.Find("ST1_UI_UITransChange_1").GetComponent<Renderer>().enabled = false;
							GameObject.Find("ST1_UI_UITransChange_2").GetComponent<Renderer>().enabled = false;

							MANAGE_SOUND.MgrSound.RestartBgm();
							GDATA.g_Data.m_AimingFlg = true;
							if (GDATA.g_Data.m_Charge == GDATA.g_Data.CHARGE_MAX) {
								MANAGE_SOUND.MgrSound.PlaySe("SE_charge_02");
							} else if (GDATA.g_Data.m_Charge != 0) {
								MANAGE_SOUND.MgrSound.PlaySe("SE_charge_01");
							}
						}
						//デバックモード
						else if (hit1.transform.gameObject.name == "ST1_UI_GameMes_PAUSE_P_1") {
							// Taps on P count up DebugNum2 and zero DebugNum1, and taps on E do
							// the reverse. Each tap restarts the 20-frame window.
							DebugNum1 = 0;
							DebugNum2 +=  1;
							DebugTime = 20;
						} else if (hit1.transform.gameObject.name == "ST1_UI_GameMes_PAUSE_E_1") {
							DebugNum1 += 1;
							DebugNum2 = 0;
							DebugTime = 20;
						}
					}
				}
			}
			break;
		case State.ST_PAUSE_IF_MOVE:
			// MoveIF moves the pad one step per frame and returns true on the 12th call.
			if (MoveIF () == true) {
				g_State = State.ST_PAUSE;
			}
			break;
		case State.ST_PLAY:
			
			//ボスを倒したかチェック
			if (GDATA.g_Data.m_Any_Flg == true ){
				// m_Any_Flg asks for a check. If any enemy slot still has m_Flg true, the request
				// is dropped; otherwise the stage is cleared.
				for (i=0;i<GDATA.g_Data.ENEMY_MAX;i++){
					if (GDATA.g_Data.m_Enemys[i].m_Flg == true){
						GDATA.g_Data.m_Any_Flg = false;
						break;
					}
				}
				
				//一体もいなければ
				if (GDATA.g_Data.m_Any_Flg == true ){
					// Clearing stops the charge sounds and the music, hides aiming, and re-enables
					// the result renderers that Start turned off.
					MANAGE_SOUND.MgrSound.StopSe("SE_charge_01");
					MANAGE_SOUND.MgrSound.StopSe("SE_charge_02");
					GDATA.g_Data.m_AimingFlg = false;	//照準のON/OFF
					MANAGE_INPUT.ManageInput.SetAimingVisible (false, true);
					g_State = State.ST_CLEAR1;
					g_Count1 = 0;
					
					MANAGE_SOUND.MgrSound.StopBgm(10);
					
					//ステージクリアの表示
					go5.GetComponent<Renderer> ().enabled = true;
					go6.GetComponent<Renderer> ().enabled = true;
					go6.GetComponent<Renderer> ().enabled = true;
					go9_1.GetComponent<Renderer> ().enabled = true;
					go9_2.GetComponent<Renderer> ().enabled = true;
					go9_3.GetComponent<Renderer> ().enabled = true;
					go9_4.GetComponent<Renderer> ().enabled = true;
					go9_5.GetComponent<Renderer> ().enabled = true;
					go9_6.GetComponent<Renderer> ().enabled = true;
					go9_7.GetComponent<Renderer> ().enabled = true;
					go9_8.GetComponent<Renderer> ().enabled = true;
					
					//弾消し   大
					int i1;
					// Delete2 is called on every tail slot.
					for (i1=0;i1<GDATA.g_Data.TAIL_MAX;i1++){
						GDATA.g_Data.m_Tail[i1].Delete2();
					}
					// This break leaves the switch, so on the clear frame the death check, the
					// pause check and all Exec calls are skipped. SetGameCamera still runs.
					break;
				}
			}
			
			//敵にやられたかチェック
			if (GDATA.g_Data.m_Player.m_Life == 0){
				// Death needs life to equal 0 exactly. The explosion effects are placed at the
				// player position after its y is set to 25.
				GDATA.g_Data.m_Player.m_Pos.y = 25;
				
				Instantiate (Resources.Load("Prefabs/ST1_Eff_A_1_prefab"), GDATA.g_Data.m_Player.m_Pos, Quaternion.identity);
				Instantiate (Resources.Load("Prefabs/ST1_Eff_A_2_prefab"), GDATA.g_Data.m_Player.m_Pos, Quaternion.identity);
				Instantiate (Resources.Load("Prefabs/ST1_Eff_A_1_Pointlight"), GDATA.g_Data.m_Player.m_Pos, Quaternion.identity);

				GDATA.g_Data.m_AimingFlg = false;	//照準のON/OFF
				MANAGE_INPUT.ManageInput.SetAimingVisible (false, true);
				g_Count1 = 0;
				g_State = State.ST_GAMEOVER;

				MANAGE_SOUND.MgrSound.StopBgm(10);
				MANAGE_SOUND.MgrSound.StopSe("SE_charge_01");
				MANAGE_SOUND.MgrSound.StopSe("SE_charge_02");
				MANAGE_SOUND.MgrSound.PlaySe("SE_crush2");	//やられたSE
				
				//ゲームオーバーの表示
				go5.GetComponent<Renderer> ().enabled = true;
				go6.GetComponent<Renderer> ().enabled = true;
				go6.GetComponent<Renderer> ().enabled = true;
				go9_1.GetComponent<Renderer> ().enabled = true;
				go9_2.GetComponent<Renderer> ().enabled = true;
				go9_3.GetComponent<Renderer> ().enabled = true;
				go9_4.GetComponent<Renderer> ().enabled = true;
				go9_5.GetComponent<Renderer> ().enabled = true;
				go9_6.GetComponent<Renderer> ().enabled = true;
				go9_7.GetComponent<Renderer> ().enabled = true;
				go9_8.GetComponent<Renderer> ().enabled = true;
				
				// The player model is switched off, and its Exec stops being called once the state
				// leaves ST_PLAY.
				GDATA.g_Data.m_Player.m_Model.SetActive (false);
				
				//弾消し   大
				int i1;
				for (i1=0;i1<GDATA.g_Data.TAIL_MAX;i1++){
					GDATA.g_Data.m_Tail[i1].Delete2();
				}
			}
			//ポーズ画面を開く
			else if (GDATA.g_Data.m_PauseFlg) {
				// Death is checked first, so the pause menu opens only for a living player.
				// Opening it shows slots 1 to 3 with labels 1, 2 and 3, pauses the music and
				// charge sounds, hides aiming and shows the pad-side arrows.
				GDATA.g_Data.m_PauseFlg = false;

				SetButton (1, 1);
				SetButton (2, 2);
				SetButton (3, 3);

				go8_1.GetComponent<Animation> ().Play ("Start");
				go8_2.GetComponent<Animation> ().Play ("Start");
				go8_3.GetComponent<Animation> ().Play ("Start");
				go8_4.GetComponent<Animation> ().Play ("Start");
				go8_5.GetComponent<Animation> ().Play ("Start");
				g_State = State.ST_PAUSE;
				
				MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
				MANAGE_SOUND.MgrSound.PauseBgm();
				GDATA.g_Data.m_AimingFlg = false;	//照準のON/OFF
				MANAGE_INPUT.ManageInput.SetAimingVisible (false, true);
				//ポーズ画面のカーソル
				GameObject.Find("ST1_UI_UITransChange_1").GetComponent<Renderer>().enabled = true;
				GameObject.Find("ST1_UI_UITransChange_2").GetComponent<Renderer>().enabled = true;
				
				MANAGE_SOUND.MgrSound.PauseSe("SE_charge_01");
				MANAGE_SOUND.MgrSound.PauseSe("SE_charge_02");
				
					
			}
			else {
				// Objects update only when neither death nor pause applies, in a fixed order:
				// player, enemies, A bullets, B bullets, tails, then gimmicks. Every slot of each
				// pool is called, whatever its m_Flg.
				GDATA.g_Data.m_Player.Exec();
				
				for (i=0;i<GDATA.g_Data.ENEMY_MAX;i++){
					GDATA.g_Data.m_Enemys[i].Exec();
				}
                for (i=0;i<GDATA.g_Data.BULLET_MAX;i++){
					GDATA.g_Data.m_Bullets[i].Exec();
				}
			    for (i=0;i<GDATA.g_Data.BULLET_MAX2;i++){
					GDATA.g_Data.m_Bullet2[i].Exec();
				}
				for (i = 0;i < GDATA.g_Data.TAIL_MAX;i++){
					GDATA.g_Data.m_Tail[i].Exec();
				}
				for (i = 0;i < GDATA.g_Data.GIMMICK_MAX;i++){
					GDATA.g_Data.m_Gimmick[i].Exec();
				}
			}
			break;
		case State.ST_CLEAR1:
			GDATA.g_Data.isPause = true;
			// Waits 50 frames after the last enemy falls. It then plays the "Clear" animations and
			// the jingle and sets up the result buttons.
			g_Count1 ++;
			if (g_Count1 >= 50) {
				g_Count1 = 0;

				go1.GetComponent<Animation> ().Play ("Clear");
				go2.GetComponent<Animation> ().Play ("Clear");
				go3.GetComponent<Animation> ().Play ("Clear");
				go4_1.GetComponent<Animation> ().Play ("Clear");
				go4_2.GetComponent<Animation> ().Play ("Clear");
				go4_3.GetComponent<Animation> ().Play ("Clear");
				go4_4.GetComponent<Animation> ().Play ("Clear");
				go4_5.GetComponent<Animation> ().Play ("Clear");
				go4_6.GetComponent<Animation> ().Play ("Clear");
				go4_7.GetComponent<Animation> ().Play ("Clear");
				go4_8.GetComponent<Animation> ().Play ("Clear");
				go4_9.GetComponent<Animation> ().Play ("Clear");
				go4_10.GetComponent<Animation> ().Play ("Clear");
				go5.GetComponent<Animation> ().Play ("Clear");
				go6.GetComponent<Animation> ().Play ("Clear");
				
				GameObject.Find("Jingle").GetComponent<AudioSource>().Play();
				
				//クリアフラグの処理
				//現在のステージがミッションの最終ステージの場合
				if (GDATA.g_Data.m_Stage == GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,0]) {
					//今のクリアフラグが０だった場合(初クリアの場合)
					if (GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage] == 0) {
						// ClearData[mission, 0] holds the mission's last stage. ClearData[mission,
						// stage] still holds the value from before this clear, so 0 means the
						// stage has not been cleared with either tank. Setting g_Count1 to 1 marks
						// a first clear of the last stage, which sends slot 2 to the credits in
						// ST_CLEAR2.
						g_Count1 = 1;
						SetButton (2, 5);
						Method.ClassMethod.MeshCopy(GameObject.Find("ST1_UI_GameMes_Clear_1"), "ST1_UI_GameMes_Clear_2");
					} else {
						SetButton (2, 1);	//「やり直す」 を隠す
						GameObject.Find("ST1_UI_GameMes_Line_1").GetComponent<Renderer>().enabled = false;
						GameObject.Find("ST1_UI_GameMes_Clear_1").GetComponent<Renderer>().enabled = false;
					}
				}
				//「次を開始」ではない場合
				else {
					//今のクリアフラグが０だった場合(初クリアの場合)
					if (GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage] == 0) {
						// On stages before the last, a first clear shows the Clear_3 message; a
						// repeat clear hides the line and the message.
						Method.ClassMethod.MeshCopy (GameObject.Find("ST1_UI_GameMes_Clear_1"), "ST1_UI_GameMes_Clear_3");
					} else {
						GameObject.Find("ST1_UI_GameMes_Line_1").GetComponent<Renderer>().enabled = false;
						GameObject.Find("ST1_UI_GameMes_Clear_1").GetComponent<Renderer>().enabled = false;
					}
					SetButton (1, 1);	//「ステージセレクトへ」 を出す
					SetButton (3, 4);
				}
				
				// The two tanks add different values, 10 for the power tank and 1 for the other,
				// so a stage cleared with both holds 11. If this clear completes the stage (stored
				// 1 with the power tank, or stored 10 with the jump tank), the full-clear message
				// shows only when every other stage of the mission already holds 11.
				if( (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.POWER_TANK && GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage] == 1) ||
					(GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.JUMP_TANK && GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage] == 10) ) {
					//完全クリアかどうかチェック
					bool flg2 = true;
					// Checks stages 1 to the last, skipping the current one, whose stored value is
					// not yet 11.
					for (i=1;i<=GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,0];i++) {
						if (i == GDATA.g_Data.m_Stage) continue;
						if (GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,i] != 11) {
							flg2 = false;
							break;
						}
					}
					//完全クリアであるならば
					if (flg2 == true) {
						GameObject.Find("ST1_UI_GameMes_Line_1").GetComponent<Renderer>().enabled = true;
						GameObject.Find("ST1_UI_GameMes_Clear_1").GetComponent<Renderer>().enabled = true;
						Method.ClassMethod.MeshCopy (GameObject.Find("ST1_UI_GameMes_Clear_1"), "ST1_UI_GameMes_Clear_1");
					}
				}
				
				
				g_State = State.ST_CLEAR2;
				
				//クリアフラグをセーブ
				if (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.POWER_TANK) {
					// The clear is merged with bitwise OR: 0|10 = 10 and 1|10 = 11. Repeating a
					// clear with the same tank leaves the value unchanged.
					GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage] = GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage]|10;
				} else {
					GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage] = GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage]|1;
				}
				
				int stage = GDATA.g_Data.m_Stage;
				// The save key is the mission and the stage as two-digit numbers joined by an
				// underscore; mission 1 stage 7 gives "01_07".
				string keyName = ""+GDATA.g_Data.m_MissionNum/10 + ""+GDATA.g_Data.m_MissionNum%10 + "_" + stage/10 + ""+stage%10;
				MANAGE_SAVE.ManageSave.Save(keyName, GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,GDATA.g_Data.m_Stage]);
			}
			
			break;
		case State.ST_CLEAR2:
			GDATA.g_Data.isPause = true;
			//ゲームに戻る
			iTouchMax = 1;
			// The result buttons use the same touch scan as the pause menu.
			if( Input.touchCount > 0) {
				iTouchMax = Input.touchCount;
			}
			for (i=0;i<iTouchMax;i++){
				if (MANAGE_INPUT.ManageInput.GetInputDownHit( guiCam,out hit1, i)) {		
					if( hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_1" ){
						g_NextPart = "004_StageSelect";	//ステージセレクトへ
						g_State = State.ST_END;
						MANAGE_SOUND.MgrSound.PlaySe("SE_set");
					}
					else if (hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_2") {
						// g_Count1 is 1 only after a first clear of the mission's last stage.
						if (g_Count1 == 1) {
							g_NextPart = "008_Credit";	//クレジットへ
						} else {
							g_NextPart = "004_StageSelect";	//ステージセレクトへ
						}
						g_State = State.ST_END;
						MANAGE_SOUND.MgrSound.PlaySe("SE_set");
					}
					else if (hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_3") {
						// Slot 3 moves to the next stage while the current one is below the last,
						// then reloads the game scene. On stage numbers divisible by 5 an
						// interstitial is shown first, as when moving from stage 4 to 5.
						if (GDATA.g_Data.m_Stage < GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum,0]) {	//クリアしている最後のステージ以下であれば
							GDATA.g_Data.m_Stage +=  1;	//次のステージへ
						}
						//広告フィーチャー
						if (GDATA.g_Data.m_Stage%5 == 0) {
							AdsMngr.ShowInterstitial ();
						}
						g_NextPart = "005_Game";	//ゲームのやり直し
						g_State = State.ST_END;
						MANAGE_SOUND.MgrSound.PlaySe("SE_set");
					}
				}
			}
			break;
		case State.ST_GAMEOVER:
			GDATA.g_Data.isPause = true;
			// Frames 1 to 60 only count, and on frame 60 the GAMEOVER letters play "Start".
			if ( g_Count1 < 60) {
				g_Count1 ++;

				if (g_Count1 == 60) {
					go9_1.GetComponent<Animation> ().Play ("Start");
					go9_2.GetComponent<Animation> ().Play ("Start");
					go9_3.GetComponent<Animation> ().Play ("Start");
					go9_4.GetComponent<Animation> ().Play ("Start");
					go9_5.GetComponent<Animation> ().Play ("Start");
					go9_6.GetComponent<Animation> ().Play ("Start");
					go9_7.GetComponent<Animation> ().Play ("Start");
					go9_8.GetComponent<Animation> ().Play ("Start");
				}
			} else {
				// Counting continues each frame so the 100-frame threshold below can be reached.
				g_Count1 ++;

				// The buttons wait for the "Start" animation begun above to end.
				// buttonsShown only makes sure the buttons are shown once.
				if (g_Count1 >= 100 && !go9_1.GetComponent<Animation> ().IsPlaying("Start")  && !buttonsShown ) {
					SetButton (1, 1);
					SetButton (3, 2);
					buttonsShown = true;
				}
				
				//ゲームに戻る
				iTouchMax = 1;
				if( Input.touchCount > 0) {
					iTouchMax = Input.touchCount;
				}
				for (i=0;i<iTouchMax;i++){
					if (MANAGE_INPUT.ManageInput.GetInputDownHit( guiCam,out hit1, i)) {		
						if( hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_1" ){
							g_NextPart = "004_StageSelect";	//ステージセレクトへ
							g_State = State.ST_END;
							MANAGE_SOUND.MgrSound.PlaySe("SE_set");
						}
						else if (hit1.transform.gameObject.name == "ST1_UI_MenuBtnBg_3") {
							g_NextPart = "005_Game";	//ゲームのやり直し
							g_State = State.ST_END;
							MANAGE_SOUND.MgrSound.PlaySe("SE_set");
							// Retrying from game over always requests an interstitial. Slot 2 has
							// no action in this state.
							AdsMngr.ShowInterstitial ();
						}
					}
				}
			}
			break;
		case State.ST_END:	//シーン切り替え
			GDATA.g_Data.isPause = true;
			// The quad is shown and made more opaque by 0.025 each frame, so the next scene loads
			// after 40 frames.
			g_FadeTex.GetComponent<Renderer>().enabled = true;
			g_FadeAlpha += 0.025f;
			if (g_FadeAlpha >= 1.0f) {
				// SoundBase is detached from this scene's camera before the load, so it is not
				// removed with that camera and carries over to the next scene.
				GameObject.Find("SoundBase").transform.parent = null;
				
				g_FadeAlpha = 1.0f;
				Application.LoadLevel(g_NextPart);
			}
			g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,g_FadeAlpha));
			break;
		}
		// Runs for every state, including pause and results, so the camera and enemy life gauges
		// keep following the player.
		SetGameCamera();
	}
	
	/// <summary>
	/// Acts only during play. It raises m_PauseFlg, which the ST_PLAY case reads to open the pause
	/// menu.
	/// </summary>
	void OnApplicationFocus() {
		if (g_State == State.ST_PLAY) {
			GDATA.g_Data.m_PauseFlg = true;
		}
	}
	
	/*------------------------------------------------------------*/
	//左右で問わず、２つのインターフェースを移動
	//新しいデバイス対応のために実装
	/*-------------------------------------------------------------*/
	
	GameObject gui_1;
	/// <summary>
	/// GUI_1 holds the control pad and GUI_2 holds the menu slots. GuiCamera_2 is enabled only
	/// while the pad slides between sides.
	/// </summary>
	GameObject gui_2;
	GameObject gui_camera2;
	
	//任意のポジションへ移動
	int m_MoveCount = 0;
	/// <summary>
	/// m_MoveCount counts MoveIF steps up to 12. m_Move is the per-step x shift of GUI_1, +20 or
	/// -20, so a swap moves it 240 units.
	/// </summary>
	float m_Move;
	
	/// <summary>
	/// Pad positions for the two sides, in units where the screen is 640 tall. InitInterface sets
	/// them.
	/// </summary>
	Vector3 m_IF_POS_R;
	Vector3 m_IF_POS_L;
	
	//インターフェース系の情報初期化
	private void InitInterface () {
		//オブジェクトの取得
		gui_1 = GameObject.Find ("GUI_1");
		// Recomputes the pad layout from the current screen size and m_iPadHosei. Start reaches it
		// twice: directly and through IF_Change.
		gui_2 = GameObject.Find ("GUI_2");
		gui_camera2 = GameObject.Find ("GuiCamera_2");
		
		//マネージャーインプットとのうぃｄの整合性
		gui_camera2.transform.localPosition = new Vector3 (10000 - 640/(Screen.height*GDATA.g_Data.m_iPadHosei)*Screen.width, 0, -100f);
		gui_camera2.GetComponent<Camera>().enabled = false;
		
		//マップサイズ
		map_sx = GDATA.g_Data.m_MapX;
		map_sy = GDATA.g_Data.m_MapZ;
		
		//画面サイズ
		float ix = Screen.height / 640.0f;
		int iX	= 112;
		int iY	= 240;
		int iSX	= 160;
		int iIFWidth	= (int)(iX*ix+0.5f);
		int iIFHight	= (int)(iY*ix+0.5f);
		int iIFSWidth	= (int)(iSX*ix+0.5f);
		
		//止めなートラッキング
		float iScreenRatio = (float)Screen.width/(float)Screen.height;
		float move_x;
		
		//レティーナ比	320 x	410	 から 
		move_x = 1-(float)iIFHight/(float)Screen.width;	//ピクセル → UNIT(320 x 480)
		// Takes the screen width in units, halves it and divides by m_iPadHosei. For 1136 by 640
		// with m_iPadHosei 1 this gives 568, so the left position is x 568 and the right one x
		// -568 + 240 = -328, both at y 320.
		move_x = Screen.width*(1/ix);
		move_x = move_x/(2*GDATA.g_Data.m_iPadHosei);
		m_IF_POS_R = new Vector3(move_x*-1+240, 320, 0);
		
		float move_x2;
		move_x2 = Screen.width*(1/ix);
		move_x2 = move_x2/(2*GDATA.g_Data.m_iPadHosei);
		m_IF_POS_L = new Vector3(move_x2, 320, 0);
		
		// Side 'r' uses the right position, camera offset 140 and GUI_2 at x 120. Any other value
		// is treated as the left side.
		if (GDATA.g_Data.m_IF_Flg == 'r') {
			m_MainCamera_X =  140.0f;
			gui_1.transform.localPosition = m_IF_POS_R;
			GameObject.Find ("GUI_2").transform.localPosition = new Vector3 (120,0,0);
		} else {
			m_MainCamera_X =  -140.0f;
			gui_1.transform.localPosition = m_IF_POS_L;
			GameObject.Find ("GUI_2").transform.localPosition = new Vector3 (-120,0,0);
		}
		
		//ローカル座標で設定(0が中心)
		float move_x_1;
		// The cursor origin sits at half the screen width in units, without m_iPadHosei; that is x
		// 568 for 1136 by 640.
		move_x_1 = Screen.width*(1/ix);
		move_x_1 = move_x_1/(2);
		GameObject.Find ("CursorOrigin_1").transform.localPosition = new Vector3 (move_x_1, 320,0);
		
	}
	
	//インターフェース移動メソッド
	public bool MoveIF () {
		
		//移動
		Vector3 pos = gui_1.transform.localPosition;
		// One step of the pad swap, called once per frame from ST_PAUSE_IF_MOVE after SetMoveIF.
		// GUI_1 moves by m_Move, and GUI_2 moves 20 units toward +x when leaving the left side and
		// toward -x otherwise.
		pos.x += (m_Move);
		gui_1.transform.localPosition = pos;
		//--GUIの移動------
		pos = gui_2.transform.localPosition;
		if (GDATA.g_Data.m_IF_Flg == 'l') {
			pos.x += 20;
		} else {
			pos.x -= 20;
		}
		gui_2.transform.localPosition = pos;
		//----------------
		
		
		m_MoveCount++;
		
		// The camera offset moves 23.333 per step, so 12 steps cover about 280, the distance from
		// -140 to 140.
		if (GDATA.g_Data.m_IF_Flg == 'l') {
			m_MainCamera_X += 23.333f;
		} else {
			m_MainCamera_X -= 23.333f;
		}
		
		// On the 12th step every position snaps to the exact values for the new side and m_IF_Flg
		// flips. GuiCamera_2 is then turned off and the counter resets for the next swap.
		if (m_MoveCount == 12) {
			if (GDATA.g_Data.m_IF_Flg == 'l') {
				gui_1.transform.localPosition = m_IF_POS_R;
				gui_2.transform.localPosition = new Vector3(GDATA.g_Data.m_IF_Width/2f, 0, 0);
				GDATA.g_Data.m_IF_Flg = 'r';
				m_MainCamera_X =  140.0f;
				gui_2.transform.localPosition = new Vector3 (120,0,0);
			} else {
				gui_1.transform.localPosition = m_IF_POS_L;
				gui_2.transform.localPosition = new Vector3(GDATA.g_Data.m_IF_Width/-2f, 0, 0);
				GDATA.g_Data.m_IF_Flg = 'l';
				m_MainCamera_X =  -140.0f;
				gui_2.transform.localPosition = new Vector3 (-120,0,0);
			}
			
			//カメラ非表示
			gui_camera2.GetComponent<Camera>().enabled = false;
			m_MoveCount = 0;
			return true;
		}
		return false;
	}
	
	//インターフェース移動起動
	public void SetMoveIF () {
		
		// Starts a swap by enabling GuiCamera_2, resetting the step count and setting the
		// direction. From the left, GUI_1 starts at the left position and moves +20 per step; from
		// the right, it starts 240 units past the left position and moves -20. Either way it
		// covers 240 units in 12 steps before MoveIF snaps it into place.
		gui_camera2.GetComponent<Camera>().enabled = true;
		m_MoveCount = 0;
		
		//移動
		
		if (GDATA.g_Data.m_IF_Flg == 'l') {
			m_Move = 20f;
			gui_1.transform.localPosition = m_IF_POS_L;
		} else {
			m_Move = -20f;
			Vector3 iPos = m_IF_POS_L;
			iPos.x += 240f;
			gui_1.transform.localPosition = iPos;
		}
	}
}
