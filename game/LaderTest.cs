/*
 * Each OnGUI pass lays out a radar view in a height-scaled rectangle at the left. It scales the
 * radar mark, then sizes and places the orthographic LaderCamera over the map grid. It also moves
 * GUI_1 and fits the camera's viewport to the rectangle.
 */
using UnityEngine;


public class LaderTest : MonoBehaviour {

	public  GUISkin skin;
	
	private GUIStyle style;
	private GameObject st1ui;
	private GameObject gom;
	
	public bool LCamPosFlg = false;
	public int map_sx = 35;
	public int map_sy = 21;
	public bool LCamRectFlg = true;
	public bool UITrans = false;

	void Start (){
		st1ui = GameObject.Find("GUI_1");
		gom = GameObject.Find("ST1_UI_LaderMark_1");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnGUI () {
		
		Color c = GUI.color;
		GUI.color = new Color (1, 1, 1, 0.5f);
		string DebugMessage = "--Debug--\n";
		// Layout is designed for 640 pixels of height; at 1280 the rate is 2 and the rectangle
		// becomes (0, 224, 480, 320), each value rounded by adding 0.5 before truncating.
		float aspectChengRate = (float)Screen.height / 640;
		DebugMessage += "aspect = " + aspectChengRate + "\n";
		int UI_Y = 112;
		int UI_W = 240;
		int UI_H = 160;
		int UI_X = 0;
		int Debug_StartPoint_Y = (int)(UI_Y * aspectChengRate + 0.5f);
		int Debug_W = (int)(UI_W * aspectChengRate + 0.5f);
		int Debug_H = (int)(UI_H * aspectChengRate + 0.5f);
		Rect rc = new Rect(UI_X, Debug_StartPoint_Y , Debug_W, Debug_H );
		DebugMessage += "rc = (" + UI_X + ", " +  Debug_StartPoint_Y +", " + Debug_W + ", " + Debug_H + ")\n";
		
		// Shrinks the mark as the rectangle grows: 4 at rate 1, 2 at rate 2.
		float gomscale = 4 * ((float)UI_W / (float)Debug_W) ;
		gom.transform.localScale = new Vector3(gomscale,gomscale,gomscale);

		float mapaspect =  (float)map_sx / (float)map_sy;
		float dispaspect =  (float)Screen.width / (float)Screen.height; 
		DebugMessage += "maspect = " + mapaspect + "  daspect = " + dispaspect + "\n";
		float lcam_sy = 100f;
		float lcam_sx = 100f;
		GameObject lcam = GameObject.Find("LaderCamera");
		float lr = (float)UI_X / (float)Screen.width; 
		// Camera rects count from the bottom and GUI rects from the top, so ut is the rectangle's
		// bottom edge as a fraction of height.
		float ut = 1 -((float)Debug_StartPoint_Y + (float)Debug_H) / (float)Screen.height;
		float rw = (float)Debug_W / (float)Screen.width;
		float rh = rw;
		// For the default 35 by 21 map on 1920x1080, mapaspect 1.667 is below dispaspect 1.778, so
		// the inner else gives lcam_sx = 3500 / 1.667 / 2 = 1050.
		if(map_sx >= map_sy){
			if(mapaspect >= dispaspect){
				lcam_sx = map_sx * 100 / dispaspect /2;
				lcam_sy = lcam_sx * dispaspect;
				float rcOriY = Screen.height - (Debug_StartPoint_Y + (Debug_H / 2.0f));
				float rch2 = Screen.height * ((float)Debug_W / (float)Screen.width);
				ut = (rcOriY - rch2/2) / Screen.height;
				DebugMessage += "rcOriY = " +rcOriY + "  rch2 = "  + rch2 + "\n";
			}else{
				lcam_sx = map_sx * 100 / mapaspect /2;
				lcam_sy = lcam_sx * dispaspect;
				float rcOriX = UI_X + Debug_W / 2.0f;
				float rcw2 = Debug_W / ((float)map_sx * 50 / lcam_sy * (float)Screen.width)  ;
				float rcw3 =Screen.width * rcw2;
				lr = (rcOriX - rcw3/2.0f)  / Screen.width * 2;
				rw= Debug_W / (Screen.width * ((float)map_sx * 50 / lcam_sy));
				rh = rw;
				float rch= Screen.height * rcw2;
				float rcOriY =Screen.height - (Debug_StartPoint_Y + (Debug_H / 2.0f));
				ut = (rcOriY - rch/2) / Screen.height;
				DebugMessage += "rcOriX = " +rcOriX + "  rcw2 = "  + rcw3 + "\n";
			}
		}else{
			lcam_sx = map_sx * 100 / mapaspect /2;
			lcam_sy = lcam_sx * dispaspect;
			rh = (float)Debug_H / (float)Screen.height;
			rw = rh;
			float rcOriX = UI_X + Debug_W / 2.0f;
			lr = (rcOriX/Screen.width- rw/2)* 2;
		}
		lcam.GetComponent<Camera>().orthographicSize = (int)lcam_sx;
		// Centers the camera over the 100-unit tiles; depth goes into Z and the -9000 height into
		// Y, so 35 by 21 gives (1800, -9000, -1100).
		float camposx = map_sx * 50 + 50;
		float camposy = map_sy * -50 - 50;
		float camposz = -9000;
		if(LCamPosFlg){
			camposz *= -1;
		}
		lcam.transform.localPosition = new Vector3(camposx, camposz , camposy);
		// GUI_1's x is half the screen width in 640-high units, 568.9 on 1920x1080; with UITrans
		// it becomes -568.9 + 240 and the viewport moves to the right edge.
		if(UITrans){
			lr = 1-((float)Debug_W / (float)Screen.width);
			float gt = (Screen.width * (1 / aspectChengRate));
			float ov = (gt / 2);
			st1ui.transform.localPosition = new Vector3(ov*-1 + 240 , 320 , 0);
		}else{
			float gt = (Screen.width * (1 / aspectChengRate));
			float ov = (gt / 2);
			st1ui.transform.localPosition = new Vector3(ov , 320 , 0);
		}
		
		if(LCamRectFlg){
			lcam.GetComponent<Camera>().rect = 
				new Rect(lr, ut, rw, rh );
		}else{
			lcam.GetComponent<Camera>().rect = 
				new Rect(0, 0, 1, 1 );
		}
		DebugMessage += "LCamSize = (" + lcam_sy + ", " + lcam_sx + ")\n";
		DebugMessage += "campos = (" + camposx + ", " + camposy + ")\n";
		GUI.color = new Color (1, 1, 1, 1);
		GUI.color = c;
	}	
}
