/*
 * Runs a mission select screen: a full-screen fade lifts, the player scrolls a five-slot vertical
 * list of missions with arrow buttons or by dragging the center slot, and a panel shows how many
 * stages of the centered mission are cleared and which rank mesh applies.
 * GDATA.g_Data.m_MissionNum is the shared state. Every scroll step ends in SlideEnd, which shifts
 * that number and relabels all slots, so the buttons themselves only move within one step of their
 * rest positions. Update drives a state machine from fade-in, through waiting, arrow slides, drag
 * and coast, to a fade-out that loads the scene named in g_NextPart. Hidden gestures in the
 * waiting state reset or fill the saved clear data of the current mission and reload this scene.
 */
using UnityEngine;

public class PartMissionSelect : MonoBehaviour{
	private float				g_FadeAlpha;		//表示する黒背景のアルファ値
	/// <summary>
	/// Full-screen object whose tint alpha follows g_FadeAlpha; it is shown for the fade-in and
	/// fade-out and hidden while the menu is usable.
	/// </summary>
	private GameObject			g_FadeTex;

	/// <summary>
	/// Camera that GetTouchColiderName uses to turn screen points into rays.
	/// </summary>
	private GameObject			g_Camera;

	/// <summary>
	/// Mesh sources for the slot labels, indexed by mission number; index 0 is never read because
	/// SetMenuText copies only for numbers 1 to 3.
	/// </summary>
	private string[]			g_MenuTextName = {"Dummy","B2_Model/B2_UI_MissionBtnText_1","B2_Model/B2_UI_MissionBtnText_3","B2_Model/B2_UI_MissionBtnText_2"};
	/// <summary>
	/// Mesh sources for the info text, indexed by m_MissionNum in SlideEnd, so the mission number
	/// must stay between 0 and 3 there.
	/// </summary>
	private string[]			g_MenuInfoName = {"Dummy","B2_Model/B2_UI_InfoText_1","B2_Model/B2_UI_InfoText_3","B2_Model/B2_UI_InfoText_2"};
	
	/// <summary>
	/// Scene name loaded once the ST_END fade reaches full black.
	/// </summary>
	private string				g_NextPart;

	/// <summary>
	/// Filled by SlideEnd: stages of the current mission whose clear value has tens digit 1 go in
	/// this field, and those whose ones digit is 1 go in the next.
	/// </summary>
	private int					g_ClearCount_P;
	private int					g_ClearCount_J;
	
	/// <summary>
	/// SlideEnd swaps these panels: the first is shown when the mission has a nonzero stage count,
	/// the second when its stage count is 0.
	/// </summary>
	private GameObject			g_InfoWindow1;
	private GameObject			g_InfoWindow2;
	
	/// <summary>
	/// Offset of the list from its rest position, in the same units as the slot positions; it stays
	/// between -112 and 112 because every path that reaches a full step of 112 wraps it and calls
	/// SlideEnd.
	/// </summary>
	private int					g_SlideY;
	/// <summary>
	/// Per-frame step: ±8 for arrow slides, or the drag delta while dragging, which SlideTouch2
	/// then halves each frame; Slide adds it to g_SlideY while SlideTouch and SlideTouch2 subtract
	/// it.
	/// </summary>
	private int					g_SlideSpeed;
	/// <summary>
	/// Screen y of the dragging touch in this frame and the previous one; their difference is the
	/// drag speed.
	/// </summary>
	private float				g_TPosNow;
	private float				g_TPosOld;
	
	/// <summary>
	/// Current screen phase; Update dispatches on it each frame.
	/// </summary>
	private State				g_State;
	
	/// <summary>
	/// Highest mission that can be centered; Start sets it to 2 before any other code reads it.
	/// </summary>
	private int					g_MissionMax = 3;

	/// <summary>
	/// One list slot: its background and label objects and the mission number it currently shows,
	/// which can lie outside 1..g_MissionMax for empty slots beyond either end.
	/// </summary>
	private struct Menu
	{
		public	GameObject Bg;
		public	GameObject Text;
		public	int Num;
	}
	/// <summary>
	/// Five slots, top to bottom; slot 2 is the centered one showing m_MissionNum, and the others
	/// show the two missions before and the two after.
	/// </summary>
	private Menu[]				g_Menu = new Menu[5];

	/// <summary>
	/// ST_START fades in, ST_WAIT takes input, ST_SLIDE runs arrow steps, ST_SLIDE_TOUCH follows a
	/// drag, ST_SLIDE_TOUCH2 coasts and settles after release, and ST_END fades out and loads
	/// g_NextPart.
	/// </summary>
	private enum State
	{
		ST_START,
		ST_WAIT,
		ST_SLIDE,
		ST_SLIDE_DOWN,
		ST_SLIDE_TOUCH,
		ST_SLIDE_TOUCH2,
		ST_END,
	}
	
	/// <summary>
	/// debug_num1 and debug_num2 count consecutive hidden gestures of each kind, debug_numTime is
	/// the frame window before both reset, and debug_TouchFlg sums the gesture parts seen in the
	/// current frame.
	/// </summary>
	private int debug_num1;
	private int debug_num2;
	private int debug_numTime;
	private int debug_TouchFlg;
	
	/// <summary>
	/// 開始処理
	/// </summary>
	void Start()
	{
		//黒背景が手前から少しずつ消えていくアニメの準備
		g_FadeAlpha = 1.0f;
		// GameObject.Find returns null when no object has this name, so the next line needs it in
		// the scene; the same holds for each lookup below.
		g_FadeTex = GameObject.Find("COMN_FadeBg_1");
		g_FadeTex.GetComponent<Renderer>().enabled = true;

		g_Camera = GameObject.Find("GUI_Camera");

		g_State = State.ST_START;
		
		g_MissionMax = 2;
		
		// Reuses a SoundBase left by an earlier scene and instantiates the prefab only when none
		// exists, so a second one is not created.
		GameObject soundBase = GameObject.Find("SoundBase");
		if( soundBase == null ){
			soundBase = (GameObject)Instantiate( Resources.Load("Prefabs/SoundBase"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity );
			soundBase.name = "SoundBase";
		}
		DontDestroyOnLoad(soundBase);
		// Parenting it under this scene's Camera keeps it at the camera's position; ST_END
		// detaches it again before the next scene loads.
		soundBase.transform.parent		 	= GameObject.Find("Camera").transform;
		soundBase.transform.localPosition	= new Vector3(0.0f, 0.0f, 0.0f);

		MANAGE_SOUND.MgrSound.PlayBgm("Select",97160,0);

		// Slot i shows mission m_MissionNum + i - 2, so with mission 1 the slots show -1, 0, 1, 2
		// and 3 from top to bottom.
		for(int i=0;i<5;i++)
		{
			g_Menu[i].Bg	= GameObject.Find("B2_UI_MissionBtnBg_"+(i+1));
			g_Menu[i].Text	= GameObject.Find("B2_UI_MissionBtnText_"+(i+1));
			g_Menu[i].Num	= GDATA.g_Data.m_MissionNum+i-2;
		}
		
		g_InfoWindow1 = GameObject.Find ("Mission_1");
		g_InfoWindow2 = GameObject.Find ("Mission_2");
		
		// A zero step only relabels the slots and fills the info panel for the current mission,
		// without moving anything.
		SlideEnd(0,false);
		
		// The slots are still at their scene positions, so these calls set each slot's first alpha
		// from its placement and mission number.
		SetMenuAlpha(0);
		SetMenuAlpha(1);
		SetMenuAlpha(2);
		SetMenuAlpha(3);
		SetMenuAlpha(4);
		
		g_SlideY = 0;
		
		GDATA.g_Data.SetCameraState();
		
		// 各UIの言語テクスチャーを読み込む
		GameObject _gameObj;
		MeshRenderer _meshRenderer;

		// Each object gets the same texture, chosen by the language suffix; writing to
		// sharedMaterial changes the material itself, so every renderer sharing it shows the new
		// texture.
		_gameObj = GameObject.Find("B2_UI_TopBg_1");		// しじがみ
		_meshRenderer = (MeshRenderer)_gameObj.GetComponent( typeof(MeshRenderer) );
		_meshRenderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B2_UI_Texture_1" + GDATA.g_Data.m_Language ) );
		
		_gameObj = GameObject.Find("B2_UI_MissionBtnText_1");	// ミッション１
		_meshRenderer = (MeshRenderer)_gameObj.GetComponent( typeof(MeshRenderer) );
		_meshRenderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B2_UI_Texture_1" + GDATA.g_Data.m_Language ) );

		_gameObj = GameObject.Find("B2_UI_MissionBtnText_2");	// ミッション２
		_meshRenderer = (MeshRenderer)_gameObj.GetComponent( typeof(MeshRenderer) );
		_meshRenderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B2_UI_Texture_1" + GDATA.g_Data.m_Language ) );

		_gameObj = GameObject.Find("B2_UI_MissionBtnText_3");	// ミッション３
		_meshRenderer = (MeshRenderer)_gameObj.GetComponent( typeof(MeshRenderer) );
		_meshRenderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B2_UI_Texture_1" + GDATA.g_Data.m_Language ) );

		_gameObj = GameObject.Find("B2_UI_MissionBtnText_4");	// ミッション４
		_meshRenderer = (MeshRenderer)_gameObj.GetComponent( typeof(MeshRenderer) );
		_meshRenderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B2_UI_Texture_1" + GDATA.g_Data.m_Language ) );

		_gameObj = GameObject.Find("B2_UI_MissionBtnText_5");	// ミッション５
		_meshRenderer = (MeshRenderer)_gameObj.GetComponent( typeof(MeshRenderer) );
		_meshRenderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B2_UI_Texture_1" + GDATA.g_Data.m_Language ) );

	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		//サウンドは常時更新
		MANAGE_SOUND.MgrSound.Exec();


		//画面の状態によって処理内容を切り替える
		switch (g_State)
		{
			//開始直後
			case State.ST_START:
			{
				//背景をだんだんと消していく
				g_FadeAlpha -= 0.025f;
				// At 0.025 per frame the fade takes 40 frames; at the end the renderer is hidden
				// so it no longer covers the menu.
				if (g_FadeAlpha <= 0.0f)
				{
					//アニメの終了
					g_FadeAlpha = 0.0f;
					g_State = State.ST_WAIT;
					g_FadeTex.GetComponent<Renderer>().enabled= false;
				}
				//背景のアルファ値を更新
				g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1.0f, 1.0f, 1.0f, g_FadeAlpha));
			}
			break;

			//通常待機中の入力を受け取る
			case State.ST_WAIT:
			{
				// debug_numTime counts down from 10 after each counted gesture, and reaching 0
				// clears both counters; from then on it rests at -1, so this countdown stops until
				// the next gesture.
				if( debug_numTime>=0 ){
					debug_numTime--;
					if( debug_numTime == 0 ){
						debug_numTime = 0;
						debug_num1 = 0;
						debug_num2 = 0;
					}
				}
				// Five gestures of the first kind zero every stage entry from 1 to STAGE_MAX - 1
				// of the current mission, both in memory and under its save key, and then reload
				// this scene.
				if( debug_num1 == 5 )
				{
					for(int loop=1;loop<GDATA.g_Data.STAGE_MAX;loop++)
					{
						GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum, loop] = 0;
						// The key is the mission and the stage as two digits each; mission 1,
						// stage 7 gives "01_07".
						string key1 = string.Empty + (GDATA.g_Data.m_MissionNum/10) + string.Empty + (GDATA.g_Data.m_MissionNum%10) + "_" + (loop/10) + string.Empty + (loop%10);
						MANAGE_SAVE.ManageSave.Save(key1, 0);
					}
					g_NextPart = "003_MissionSelect";
					g_State = State.ST_END;
					MANAGE_SOUND.MgrSound.StopBgm(15);
				}
				else if( debug_num2 == 5 )
				{
					// This runs after five gestures of the second kind. It sets each stage up to
					// the stored stage count to 11, meaning both the tens digit and the ones digit
					// are marked cleared. The scene then reloads itself so the new values are
					// drawn.
					for(int loop=1;loop<=GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum, 0];loop++)
					{
						GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum, loop] = 11;
						string key1 = string.Empty + (GDATA.g_Data.m_MissionNum/10) + string.Empty + (GDATA.g_Data.m_MissionNum%10) + "_" + (loop/10) + string.Empty + (loop%10);
						MANAGE_SAVE.ManageSave.Save(key1, GDATA.g_Data.ClearData[GDATA.g_Data.m_MissionNum, loop]);
					}
					g_NextPart = "003_MissionSelect";
					g_State = State.ST_END;
					MANAGE_SOUND.MgrSound.StopBgm(15);
				}
				else if (Input.GetKey(KeyCode.Escape)){
					g_NextPart = "002_Title";
					g_State = State.ST_END;
					MANAGE_SOUND.MgrSound.StopBgm(15);
					MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
				}
				else{

					// Cleared each frame, so a gesture counts only when its parts land in the same
					// frame: 10 for holding on the top title, plus 1 or 2 for tapping a tank info
					// object.
					debug_TouchFlg = 0;
					//スマートフォンで実行中の時
					if( Input.touchCount>0 )
					{
						//すべてのタッチを調べる
						for(int i=0;i<Input.touchCount;i++)
						{
							//タッチした座標をゲーム内の座標に変換して該当するオブジェクト名を取得
							string objName		= GetTouchColiderName(i);

							//タッチした状態によって処理を切り替える
							switch (Input.touches[i].phase)
							{
								case TouchPhase.Moved:
								case TouchPhase.Stationary:
									if( objName == "B2_UI_TopTitle_1" ){
										debug_TouchFlg+=10;
									}
									break;

								// Taps act only on the frame a touch begins, while the top-title
								// check above adds 10 on every frame a touch stays down.
								case TouchPhase.Began:
									//セットボタン
									if (objName == "B2_UI_SetBtn_1")
									{
										// The set button moves on to stage select only for
										// missions 1 and 2.
										if(	GDATA.g_Data.m_MissionNum==1 ||
											GDATA.g_Data.m_MissionNum==2){
											g_NextPart = "004_StageSelect";
											g_State = State.ST_END;
											MANAGE_SOUND.MgrSound.PlaySe("SE_set");
										}
									}
									//戻るボタン
									else if (objName == "B2_UI_BackBtnText_1")
									{
										g_NextPart = "002_Title";
										g_State = State.ST_END;
										MANAGE_SOUND.MgrSound.StopBgm(15);
										MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
									}
									//下の矢印
									else if (objName == "B2_UI_Arrow_D_1")
									{
										// An arrow starts a 14-frame step (112 / 8) only when a
										// mission exists in that direction; showing both arrows
										// here lets SlideEnd hide the one at the new end.
										if (GDATA.g_Data.m_MissionNum<g_MissionMax)
										{
											MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
											g_State = State.ST_SLIDE;
											g_SlideSpeed = 8;
											
											GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
											GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
										}
									}
									//上の矢印
									else if (objName == "B2_UI_Arrow_U_1")
									{
										if (GDATA.g_Data.m_MissionNum>1)
										{
											MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
											g_State = State.ST_SLIDE;
											g_SlideSpeed = -8;
											
											GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
											GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
										}
									}
									//中央のボタン上でタッチ
									else if ((objName == "B2_UI_MissionBtnBg_3") && (i == 0))
									{
										// Only the first touch can start a drag, because
										// SlideTouch reads touches[0]; both arrows stay hidden
										// while dragging.
										MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
										g_State = State.ST_SLIDE_TOUCH;
										g_TPosNow = Input.touches[0].position.y;
										g_TPosOld = g_TPosNow;
										
										GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= false;
										GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= false;
									}
									else if( objName == "B2_UI_MissionInfo_Tank_A_1" ){
										debug_TouchFlg+=1;
									}else if( objName == "B2_UI_MissionInfo_Tank_B_1" ){
										debug_TouchFlg+=2;
									}
									
									break;
							}
						}
					}
					//PC上で実行中の時
					else
					{
						//タッチした座標をゲーム内の座標に変換して該当するオブジェクト名を取得
						string objName		= GetTouchColiderName(0);

						// A click acts only on the frame the button goes down; while the button is
						// held, the top-title branch below adds 10 instead.
						if (Input.GetMouseButtonDown(0))
						{

							if (objName == "B2_UI_SetBtn_1")
							{
								if(	GDATA.g_Data.m_MissionNum==1 ||
									GDATA.g_Data.m_MissionNum==2){
									g_NextPart = "004_StageSelect";
									g_State = State.ST_END;
									MANAGE_SOUND.MgrSound.PlaySe("SE_set");
								}
							}
							else if (objName == "B2_UI_BackBtnText_1")
							{
								g_NextPart = "002_Title";
								g_State = State.ST_END;
								MANAGE_SOUND.MgrSound.StopBgm(15);
								MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
							}
							//下の矢印
							else if (objName == "B2_UI_Arrow_D_1")
							{
								if (GDATA.g_Data.m_MissionNum<g_MissionMax)
								{
									MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
									g_State = State.ST_SLIDE;
									g_SlideSpeed = 8;
									
									GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
									GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
								}
							}
							//上の矢印
							else if (objName == "B2_UI_Arrow_U_1")
							{
								if (GDATA.g_Data.m_MissionNum>1)
								{
									MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
									g_State = State.ST_SLIDE;
									g_SlideSpeed = -8;
									
									GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
									GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
								}
							}
							//中央のボタン上でタッチ
							else if (objName == "B2_UI_MissionBtnBg_3")
							{
								
								MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
								g_State = State.ST_SLIDE_TOUCH;
								g_TPosNow = Input.mousePosition.y;
								g_TPosOld = g_TPosNow;
								
								GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= false;
								GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= false;
							}
							else if( objName == "B2_UI_MissionInfo_Tank_A_1" ){
								debug_TouchFlg+=1;
							}else if( objName == "B2_UI_MissionInfo_Tank_B_1" ){
								debug_TouchFlg+=2;
							}
						}else if( Input.GetMouseButton(0) && objName == "B2_UI_TopTitle_1" ){
							// Only one of the +10 and +1/+2 branches can run in a frame on this
							// mouse path, so the mouse alone never reaches the sums 11 or 12.
							debug_TouchFlg+=10;
						}
					}
					// A sum of 11 (title held plus tank A) counts toward the reset and 12 (title
					// held plus tank B) toward filling; each breaks the other's streak and reopens
					// the 10-frame window, and any other sum counts for nothing.
					switch( debug_TouchFlg ){
					case 11:
						debug_num1++;
						debug_num2 = 0;
						debug_numTime = 10;
						break;
					case 12:
						debug_num1 = 0;
						debug_num2++;
						debug_numTime = 10;
						break;
					}
				}
			}
			break;

			case State.ST_SLIDE:
			{
				Slide();
			}
			break;

			case State.ST_SLIDE_TOUCH:
			{
				SlideTouch();
			}
			break;

			case State.ST_SLIDE_TOUCH2:
			{
				SlideTouch2();
			}
			break;

			//遷移中
			case State.ST_END:
			{
				// The fade-out mirrors the fade-in and takes 40 frames at 0.025 to reach full
				// black.
				g_FadeTex.GetComponent<Renderer>().enabled= true;
				g_FadeAlpha += 0.025f;
				g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(1.0f, 1.0f, 1.0f, g_FadeAlpha));

				if (g_FadeAlpha >= 1.0f)
				{
					// Detaching returns SoundBase to the root of the hierarchy, so the
					// DontDestroyOnLoad from Start lets it carry over instead of leaving it under
					// this scene's camera.
					GameObject.Find("SoundBase").transform.parent = null;
					g_FadeAlpha = 1.0f;
					//各シーンの終了処理完了後に別シーン開始
					Application.LoadLevel(g_NextPart);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Returns the name of the nearest object hit by a ray from the GUI camera through touch id, or
	/// through the mouse when there are no touches; it returns an empty string when nothing is
	/// pressed or nothing is hit, and callers compare the result with fixed object names.
	/// </summary>
	private string GetTouchColiderName( int id ){
		
		//引数で指定したIDのタッチが存在しない時は
		//タッチした場所にオブジェクトが無いものとして扱う
		// Without a touch, a pressed mouse button stands for it, as on a PC.
		if (Input.touchCount == 0 && !Input.GetMouseButton(0))
		{
			return string.Empty;
		}

		//引数で指定したIDのタッチをゲーム内の座標に変換するRayを発射
		Ray ray = g_Camera.GetComponent<Camera>().ScreenPointToRay(Input.touchCount == 0 ? Input.mousePosition : (Vector3)Input.GetTouch(id).position);
		RaycastHit hit;
		//Rayを発射して当たったオブジェクトがあったらオブジェクト名を返す
		if (Physics.Raycast(ray, out hit))
		{
			return hit.transform.gameObject.name;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Moves m_MissionNum by num (-1, 0 or 1), relabels all five slots around it and rebuilds the
	/// info panel; callers wrap g_SlideY first so the relabeled slots match their drawn positions.
	/// </summary>
	private void SlideEnd(int num,bool is_continue){
		
		GDATA.g_Data.m_MissionNum += num;
		SetMenuText(0,(GDATA.g_Data.m_MissionNum-2) );
		SetMenuText(1,(GDATA.g_Data.m_MissionNum-1) );
		SetMenuText(2,(GDATA.g_Data.m_MissionNum+0) );
		SetMenuText(3,(GDATA.g_Data.m_MissionNum+1) );
		SetMenuText(4,(GDATA.g_Data.m_MissionNum+2) );
		
		// This index comes straight from m_MissionNum, so it relies on the 0..3 range of
		// g_MenuInfoName.
		Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_InfoText_1"),g_MenuInfoName[GDATA.g_Data.m_MissionNum]);
		
		//クリアステージが０かどうか
		if( GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0]==0 ){
			//ミッションパネルを閉める
			g_InfoWindow1.SetActiveRecursively(false);
			g_InfoWindow2.SetActiveRecursively(true);
		}else{
			//ミッションパネルを開く
			g_InfoWindow1.SetActiveRecursively(true);
			g_InfoWindow2.SetActiveRecursively(false);
			//蜂の最高値をゼロにする
			g_ClearCount_P = 0;
			//人の最高値をゼロにする
			g_ClearCount_J = 0;
			//ミッションの数まで
			for(int loop=1;loop<=GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0];loop++){
				//蜂のみクリアなら
				if( GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, loop] / 10 == 1 ){
					// ClearData[m, 0] holds the stage count, and each stage value packs two flags
					// as decimal digits: 11 counts in both totals, 10 only in g_ClearCount_P and 1
					// only in g_ClearCount_J.
					g_ClearCount_P++;
				}
				//人のみクリアなら
				if( GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, loop] % 10 == 1 ){
					g_ClearCount_J++;
				}
			}
			// When both totals equal the stage count, Rank_1 is shown; otherwise the larger total
			// picks a mesh by per-mission thresholds (50/40/30 for mission 1, 20/12/5 for mission
			// 2). For example, mission 2 with 15 stages and totals of 13 and 8 uses 13, which is
			// at least 12, so Rank_3. Other mission numbers leave the rank mesh as it was.
			switch(GDATA.g_Data.m_MissionNum){
				case 1:
					if(g_ClearCount_P==g_ClearCount_J && g_ClearCount_P==GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0]){
						Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_1");
					}else{
						int rank_num = g_ClearCount_P;
						if( rank_num<g_ClearCount_J ){
							rank_num = g_ClearCount_J;
						}
						if( rank_num>=50 ){
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_2");
						}else if( rank_num>=40 ){
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_3");
						}else if( rank_num>=30 ){
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_4");
						}else{
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_0");
						}
					}
				break;
				case 2:
					if(g_ClearCount_P==g_ClearCount_J && g_ClearCount_P==GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0]){
						Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_1");
					}else{
						int rank_num = g_ClearCount_P;
						if( rank_num<g_ClearCount_J ){
							rank_num = g_ClearCount_J;
						}
						if( rank_num>=20 ){
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_2");
						}else if( rank_num>=12 ){
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_3");
						}else if( rank_num>=5 ){
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_4");
						}else{
							Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Rank_1"),"B2_Model/B2_UI_MissionInfo_Rank_0");
						}
					}
				break;
			}
			// Each count is shown as two digit meshes, ones then tens; a count of 27 selects the
			// _7 and _2 meshes.
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_B_2_1"),"B2_Model/B2_UI_MissionInfo_Num_2_"+((g_ClearCount_P)%10));
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_B_2_2"),"B2_Model/B2_UI_MissionInfo_Num_2_"+((g_ClearCount_P)/10));
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_A_2_1"),"B2_Model/B2_UI_MissionInfo_Num_2_"+((g_ClearCount_J)%10));
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_A_2_2"),"B2_Model/B2_UI_MissionInfo_Num_2_"+((g_ClearCount_J)/10));
			
			// The stage count is shown twice, in the A row and in the B row, using the Num_1 mesh
			// set.
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_A_1_1"),"B2_Model/B2_UI_MissionInfo_Num_1_"+((GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0])%10));
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_A_1_2"),"B2_Model/B2_UI_MissionInfo_Num_1_"+((GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0])/10));
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_B_1_1"),"B2_Model/B2_UI_MissionInfo_Num_1_"+((GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0])%10));
			Method.ClassMethod.MeshCopy(GameObject.Find("B2_UI_MissionInfo_Num_B_1_2"),"B2_Model/B2_UI_MissionInfo_Num_1_"+((GDATA.g_Data.ClearData [GDATA.g_Data.m_MissionNum, 0])/10));
			
		}
		
		// Hides the arrow at either end of the list; nothing here shows an arrow again, so the
		// code that starts or finishes a slide re-enables both.
		if (GDATA.g_Data.m_MissionNum==g_MissionMax)
		{
			GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= false;
		}
		if (GDATA.g_Data.m_MissionNum==1)
		{
			GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= false;
		}

		//スライド後継続
		if (is_continue)
		{
			// Only arrow slides pass true. If the pointer is still on an arrow, the next step
			// starts at once, so holding an arrow keeps scrolling to the end; releasing it makes
			// GetTouchColiderName return empty, which stops the scroll.
			g_State = State.ST_WAIT;

			string objName		= GetTouchColiderName(0);
			//下の矢印
			if (objName == "B2_UI_Arrow_D_1")
			{
				if (GDATA.g_Data.m_MissionNum<g_MissionMax)
				{
					MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
					g_State = State.ST_SLIDE;
					g_SlideSpeed = 8;
					
					GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
					GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
				}
			}
			//上の矢印
			else if (objName == "B2_UI_Arrow_U_1")
			{
				if (GDATA.g_Data.m_MissionNum>1)
				{
					MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
					g_State = State.ST_SLIDE;
					g_SlideSpeed = -8;
					
					GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
					GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
				}
			}
		}
	}

	/// <summary>
	/// Moves the list 8 units per frame for an arrow step. After 14 frames the offset reaches 112
	/// and snaps back to 0, and SlideEnd relabels the slots, so each button returns to its rest
	/// place showing the next mission.
	/// </summary>
	private void Slide()
	{
		//位置を更新
		g_SlideY += g_SlideSpeed;
		//1段分移動したら位置を戻す
		if ((g_SlideY == 112 ) || (g_SlideY == -112 ))
		{
			
			g_SlideY = 0;
		}
		
		//移動位置に基づいて手前→奥で配置する座標をずらす
		float x = (((float)g_SlideY/112.0f)*-32.0f);

		//各メニューボタンの位置を更新
		g_Menu[0].Bg.transform.localPosition = new Vector3(-256+x, 256+g_SlideY, -5f);
		// Rest positions step 112 down and 32 right per slot, and x shifts by -32 for each 112 of
		// offset, so a full step puts each slot exactly on its upper neighbor's rest place: slot 1
		// at offset 112 would sit at (-256, 256). Halfway, at 56, x is -16.
		g_Menu[1].Bg.transform.localPosition = new Vector3(-224+x, 144+g_SlideY, -5f);
		g_Menu[2].Bg.transform.localPosition = new Vector3(-192+x,  32+g_SlideY, -5f);
		g_Menu[3].Bg.transform.localPosition = new Vector3(-160+x, -80+g_SlideY, -5f);
		g_Menu[4].Bg.transform.localPosition = new Vector3(-128+x,-192+g_SlideY, -5f);

		//移動が終了したら
		if (g_SlideY == 0){
			// The offset is 0 here only right after a wrap, so the sign of the speed tells which
			// way the step went.
			if(g_SlideSpeed>0){
				SlideEnd(1,true);
			}else{
				SlideEnd(-1,true);
			}
		}
		SetMenuAlpha(0);
		SetMenuAlpha(1);
		SetMenuAlpha(2);
		SetMenuAlpha(3);
		SetMenuAlpha(4);
	}
	
	/// <summary>
	/// Slots with a real mission (1..g_MissionMax) fade with distance from the center line at y 32,
	/// over 224 units; if Absolute gives the magnitude, the center slot is 1, its neighbors 0.5 and
	/// the outer slots 0. Slots with no mission get alpha 0.
	/// </summary>
	private void SetMenuAlpha(int id){
		//アルファ値を位置に基づいて計算する
		float a;
		if( (1<=g_Menu[id].Num)&&(g_Menu[id].Num<=g_MissionMax) ){
			a = 1.0f - (Method.ClassMethod.Absolute(32 - g_Menu[id].Bg.transform.localPosition.y)/(224f));
		}else{
			a=0.0f;
		}
		//アルファ値を更新
		g_Menu[id].Bg.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", new Color(1.0f,1.0f,1.0f, a));
	}
	
	/// <summary>
	/// Records the slot's mission number even when it is out of range, because SetMenuAlpha uses it
	/// to hide empty slots; the label mesh is replaced only for 1 to 3, the entries g_MenuTextName
	/// provides.
	/// </summary>
	private void SetMenuText(int id,int num){
		g_Menu[id].Num = num;
		if((1<=num)&&(num<=3)){
			Method.ClassMethod.MeshCopy(g_Menu[id].Text,g_MenuTextName[num]);
		}
	}
	
	/// <summary>
	/// Follows a drag on the center slot each frame. On release it hands over to ST_SLIDE_TOUCH2,
	/// or goes straight back to ST_WAIT if the list is already at rest.
	/// </summary>
	private void SlideTouch()
	{
		//タッチが離されていたら
		if (Input.touchCount == 0)
		{
			//スライド中に止まっていたら
			if (g_SlideY == 0)
			{

				GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
				GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
				
				if (GDATA.g_Data.m_MissionNum==g_MissionMax)
				{
					GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= false;
				}
				if (GDATA.g_Data.m_MissionNum==1)
				{
					GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= false;
				}
				
				g_State = State.ST_WAIT;
			}
			else
			{
				// If the last frame's speed was zero and the list is more than half a step (56)
				// off, it commits to that neighbor now: an offset of 70 becomes -42 with
				// m_MissionNum + 1, and SlideTouch2 then eases the rest back to 0.
				g_State = State.ST_SLIDE_TOUCH2;
				if (g_SlideSpeed == 0) {
					if (g_SlideY>56) {
						g_SlideY = (-112+g_SlideY);
						SlideEnd(1,false);
					} else if (g_SlideY<-56) {
						g_SlideY = (112+g_SlideY);
						SlideEnd(-1,false);
					}
				}
			}
		}else{
			g_TPosOld = g_TPosNow;
			g_TPosNow = Input.touches[0].position.y;
			// Speed is the previous screen y minus the current one, passed through Within with
			// bounds -100 and 100, and is then subtracted, so moving the finger up by 20 raises
			// the offset by 20 and lifts the list toward the next mission.
			g_SlideSpeed = (int)(g_TPosOld-g_TPosNow);
			
			g_SlideSpeed = Method.ClassMethod.Within(-100,g_SlideSpeed,100);
			g_SlideY-=g_SlideSpeed;
			
			if (GDATA.g_Data.m_MissionNum==1)
			{
				g_SlideY = Method.ClassMethod.Min(g_SlideY,0);
			}
			if (GDATA.g_Data.m_MissionNum==g_MissionMax)
			{
				g_SlideY = Method.ClassMethod.Max(g_SlideY,0);
			}
			
			// A full step during the drag wraps the offset and relabels at once; an offset of 120
			// becomes 8 with the next mission centered.
			if (g_SlideY >= 112){
				g_SlideY -= 112;
				SlideEnd(1,false);
			}
			if (g_SlideY <= -112){
				g_SlideY += 112;
				SlideEnd(-1,false);
			}
			
			float x = (((float)g_SlideY/112.0f)*-32.0f);
			g_Menu[0].Bg.transform.localPosition = new Vector3(-256+x, 256+g_SlideY, -5f);
			g_Menu[1].Bg.transform.localPosition = new Vector3(-224+x, 144+g_SlideY, -5f);
			g_Menu[2].Bg.transform.localPosition = new Vector3(-192+x,  32+g_SlideY, -5f);
			g_Menu[3].Bg.transform.localPosition = new Vector3(-160+x, -80+g_SlideY, -5f);
			g_Menu[4].Bg.transform.localPosition = new Vector3(-128+x,-192+g_SlideY, -5f);
			
			SetMenuAlpha(0);
			SetMenuAlpha(1);
			SetMenuAlpha(2);
			SetMenuAlpha(3);
			SetMenuAlpha(4);

		}
	}

	/// <summary>
	/// Coasts after release. While speed is nonzero it is halved each frame and applied, so a speed
	/// of 40 moves the list 20, 10, 5, 2, 1 and then stops. Once speed is 0, the offset itself is
	/// halved toward 0, for example -42, -21, -10, -5, -2, -1, 0.
	/// </summary>
	private void SlideTouch2(){
		
		if( g_SlideSpeed!=0 ){
			g_SlideSpeed /=  2;
			g_SlideY -= g_SlideSpeed;
			
			// A negative offset at the first mission, or a positive one at the last, would scroll
			// past the end, so coasting stops at rest there.
			if (GDATA.g_Data.m_MissionNum==1 && g_SlideY<0)
			{
				g_SlideY = 0;
				g_SlideSpeed = 0;
			}
			if (GDATA.g_Data.m_MissionNum==g_MissionMax && g_SlideY>0)
			{
				g_SlideY = 0;
				g_SlideSpeed = 0;
			}
			
			if (g_SlideY >= 112){
				g_SlideY -= 112;
				SlideEnd(1,false);
			}
			if (g_SlideY <= -112){
				g_SlideY += 112;
				SlideEnd(-1,false);
			}
			// The half-step commit runs only on the frame speed reaches 0, using the same rule as
			// SlideTouch.
			if (g_SlideSpeed == 0) {
				if (g_SlideY>56) {
					g_SlideY = (-112+g_SlideY);
					SlideEnd(1,false);
				} else if (g_SlideY<-56) {
					g_SlideY = (112+g_SlideY);
					SlideEnd(-1,false);
				}
			}
		}else{
			g_SlideY /=  2;
		}
		
		float x = (((float)g_SlideY/112.0f)*-32.0f);
		g_Menu[0].Bg.transform.localPosition = new Vector3(-256+x, 256+g_SlideY, -5f);
		g_Menu[1].Bg.transform.localPosition = new Vector3(-224+x, 144+g_SlideY, -5f);
		g_Menu[2].Bg.transform.localPosition = new Vector3(-192+x,  32+g_SlideY, -5f);
		g_Menu[3].Bg.transform.localPosition = new Vector3(-160+x, -80+g_SlideY, -5f);
		g_Menu[4].Bg.transform.localPosition = new Vector3(-128+x,-192+g_SlideY, -5f);
		
		SetMenuAlpha(0);
		SetMenuAlpha(1);
		SetMenuAlpha(2);
		SetMenuAlpha(3);
		SetMenuAlpha(4);
		
		// Returns to waiting only when the list is fully at rest; both arrows are shown, then the
		// one at an end is hidden, as SlideEnd does.
		if( g_SlideY==0 && g_SlideSpeed==0  ){
			g_State = State.ST_WAIT;
			GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= true;
			GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= true;
			
			if (GDATA.g_Data.m_MissionNum==g_MissionMax)
			{
				GameObject.Find("B2_UI_Arrow_D_1").GetComponent<Renderer>().enabled= false;
			}
			if (GDATA.g_Data.m_MissionNum==1)
			{
				GameObject.Find("B2_UI_Arrow_U_1").GetComponent<Renderer>().enabled= false;
			}
		}
	}
	
}
