/*
 * Debug overlay and touch controls for a device build. OnGUI prints the quality level, screen size
 * and aspect, elapsed time, a roughly once-per-second rate and a shader name. Update maps the
 * Escape and C keys and screen-region taps to several toggles: quality level, background and Map
 * visibility, target frame rate, GUI camera, resolution and the overlay itself. Start has to run
 * before the overlay draws, since it fills qName and sets DrawTextFlg.
 */
using UnityEngine;

public class ShowInformation : MonoBehaviour {

	// FPS ------------------------------
	float time1, time2, time3;
	
	/// <summary>
	/// Count since the last rate update; reset to 0 whenever fps is recomputed.
	/// </summary>
	int fCount;
	
	float fps;
	// FPS ------------------------------
	

	string[] qName;
	int quality;
	int qualityNum;


	GameObject guiCam;
	
	string MapBg;

	public GUISkin skin;
	


	bool GuiShaderFlg;


	string ShaderName;

	/// <summary>
	/// Cycles 0, 1, 2 to pick full, 75% or 50% of DispResW x DispResH, the screen size captured in
	/// Start.
	/// </summary>
	int DispResFlg;
	int DispResW;
	int DispResH;
	int DispCamFlg;


	bool FadeTexFlg;

	GameObject FadeTex;



	bool DrawTextFlg;
	
	int DrawTextColor;


	int FPSFlg;


	void OnGUI(){
		
		
		if( DrawTextFlg ){
			
			if( skin == null ){
				
				skin = GUI.skin;
				
			}
			
			
			string msg = string.Empty;
			
			
			msg = "";
			
			msg += "--Debug--\n";
			
			msg += "レンダリング品質 = " + qName[QualitySettings.GetQualityLevel()] + "\n";
			
			
			
			msg += "Display = (" + Screen.width + ", " + Screen.height + ") " + " " + (float)Screen.width/(float)Screen.height + "\n";
			
			
			
			// Time and the count advance only inside OnGUI. Unity can call OnGUI more than once
			// per frame, so fCount counts OnGUI calls rather than strictly frames.
			time1 += Time.deltaTime;
			
			fCount++;
			
			time3 = time1 - time2;
			
			// time2 marks the last rate update. For example, 61 calls over 1.02 s gives fps ≈
			// 59.8.
			if( time3 >= 1 ){
				
				// Frames counted over the elapsed time give frames per second.
				fps = fCount / (time3);
				
				time2 = time1;
				
				fCount = 0;
				
			}
			
			
			msg += "Time = " + time1 + " " + " " + Time.deltaTime + "\n";
			
			msg += "FPS = " + fps + " App = " + Application.targetFrameRate + "\n";
			
			msg += "Shader = " + ShaderName + "\n";
			
			// The previous GUI.color is saved and restored so later GUI drawing keeps its own
			// tint. DrawTextColor 0 draws black, and 1 to 3 draw white.
			Color color = GUI.color;

			if( DrawTextColor == 0 ){
				GUI.color = new Color( 0,0,0,1 );
			}else{
				GUI.color = new Color( 1,1,1,1 );
			}

			GUI.Label( new Rect(20,20, Screen.width-40, Screen.height-40) ,msg, skin.GetStyle("Label") );
			
			GUI.color = color;

		}
		
	}


	// Use this for initialization
	void Start () {
	
		qName = QualitySettings.names;
		
		qualityNum = qName.Length;
		
		quality = QualitySettings.GetQualityLevel();
		
		
		// Tries a second object name when the first is absent. guiCam can still end up null, which
		// the left-edge tap checks before use.
		guiCam = GameObject.Find("GUI_Camera");
		
		if( guiCam == null ){
			guiCam = GameObject.Find("GuiCamera");
		}
		
		
		MapBg = "Map_BG_3";



		GuiShaderFlg = true;



		ShaderName = "Custom/TextureDirect";




		DispResFlg = 0;

		DispResW = Screen.width;
		DispResH = Screen.height;

		DispCamFlg = 0;




		FadeTexFlg = true;


		FadeTex = GameObject.Find("FadeTexture");

		DrawTextFlg = true;

		DrawTextColor = 0;

		FPSFlg = 0;



	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown( KeyCode.C )) {
			
			quality++;
			
			// The modulus is qualityNum - 2, so the last two quality levels are skipped. With six
			// levels the index cycles 0, 1, 2, 3. This needs at least three quality levels.
			quality %= (qualityNum - 1-1);
			
			QualitySettings.SetQualityLevel( quality , true );
	
		}
		
		
		
		if( Input.touchCount >= 4 ){
			
			if( Input.touches[3].phase == TouchPhase.Began )
			{
				quality++;
				
				quality %= (qualityNum - 1-1);
				
				QualitySettings.SetQualityLevel( quality , true );
				
			}
		}
		
		
		int sideW = 80;
		
		
		
		// Touch positions have their origin at the bottom-left. So y >= Screen.height - sideW is
		// the top edge and y <= sideW is the bottom edge, each an 80-pixel band.
		if( Input.touchCount >= 1 ){
			
			
			if( Input.touches[0].phase == TouchPhase.Began ){
				
				Vector2 vec = Input.touches[0].position;
				
				if( vec.x >=  Screen.width - sideW && vec.y >= Screen.height - sideW ){
					
					print( "Tap to RightBottom " + Time.realtimeSinceStartup );
					
					GameObject go_bg = GameObject.Find(MapBg);
					
					if( go_bg != null ){
						go_bg.GetComponent<Renderer>().enabled = !( go_bg.GetComponent<Renderer>().enabled );
					}
					
				}
				
				
				if( vec.x >= Screen.width - sideW  &&  vec.y <= sideW ){
					
					print(  "Tap to RightTop " + Time.realtimeSinceStartup );
					
					
					
					GameObject go_st1 = GameObject.Find("Map");
					
					if( go_st1 != null ){
						go_st1.GetComponent<Renderer>().enabled = !(go_st1.GetComponent<Renderer>().enabled );
					}
					
					
				}
				
				
				// With integer division sideW/2 is 40, so this band spans 80 pixels centred on
				// half the height. Each tap here flips targetFrameRate between 30 and 60.
				if( vec.x >= Screen.width - sideW  &&  vec.y >= Screen.height/2 - sideW/2 && vec.y <= Screen.height/2 + sideW/2 ){
					
					print( "Tap to RightMiddle " + Time.realtimeSinceStartup );
					
					
					FPSFlg++;

					FPSFlg %= 2;


					if( FPSFlg == 0 ){

						Application.targetFrameRate = 60;
						
						
					}else if( FPSFlg == 1 ){
						
						Application.targetFrameRate = 30;
						
						
						
					}
					

				}

				if( vec.x <= sideW && vec.y >= Screen.height - sideW ){
					
					print( "Tap to LeftTop " + Time.realtimeSinceStartup );
					
					if( guiCam != null ){
						guiCam.GetComponent<Camera>().enabled = !( guiCam.GetComponent<Camera>().enabled );
					}


				}

				if( vec.x >= Screen.width / 2 - sideW/2 && vec.x <= Screen.width / 2 + sideW/2 && vec.y >= Screen.height - sideW ){
					
					print( "Tap to TopMiddle " + Time.realtimeSinceStartup );
					

					
				}
				
				if( vec.x >= Screen.width / 2 - sideW/2 && vec.x <= Screen.width / 2 + sideW/2 && vec.y <= sideW ){
					
					print( "Tap to BottomMiddle " + Time.realtimeSinceStartup );
					
				}
				
				
			}
			
			
		}
		
		// Second-finger taps are tested against touches[1] with the same region checks, so they
		// work only while another finger is down.
		if( Input.touchCount >= 2 ){
			
			if( Input.touches[1].phase == TouchPhase.Began ){
				
				
				Vector2 vec = Input.touches[1].position;
				
				if( vec.x >=  Screen.width - sideW && vec.y >= Screen.height - sideW ){
					
					print( "Tap2 to RightTop " + Time.realtimeSinceStartup );
					
					
					DispResFlg++;
					DispResFlg %= 3;
					

					if( DispResFlg == 0 ){
						
						Screen.SetResolution( DispResW, DispResH, true );
						
					}else if( DispResFlg == 1 ){
						
						Screen.SetResolution( (int)(DispResW*0.75f), (int)(DispResH*0.75f), true );
						
					}else if( DispResFlg == 2 ){

						Screen.SetResolution( (int)(DispResW*0.5f), (int)(DispResH*0.5f), true );
						
					}
					
					
				}
				
				
				
				
				
				
				if( vec.x >= Screen.width - sideW  &&  vec.y <= sideW ){
					
					print(  "Tap2 to RightBottom" );
					
					
					
					
					
					
					// The flag and the colour step together, so the overlay reappears alternately
					// white and black. After two taps DrawTextColor is 2 (white); after four it is
					// back to 0 (black).
					DrawTextFlg = !DrawTextFlg;

					
					DrawTextColor++;
					
					DrawTextColor %= 4;
					
				}
				
				
				
				
				
			}
			
			
			
		}
		
		
		
		
		// Only exactly four touches log here, whereas the quality step above fires for four or
		// more.
		if( Input.touchCount == 4 ){
			
			if( Input.touches[3].phase == TouchPhase.Began )
			{
				print(  "Tap 4Finger " + Time.realtimeSinceStartup );
				
			}
		}
	
	
	
	}





	

}
