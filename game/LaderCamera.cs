/*
 * Fits the radar camera's viewport and orthographic size to a screen box scaled from a
 * 640-pixel-high layout and to the map's proportions, then places GUI_1, GUI_2 and the cursor on
 * the left or right side depending on GDATA's control layout flag. Init must run after GDATA holds
 * the map size, and finds its objects by name.
 */
using UnityEngine;

//カメラオブジェクト制御。視界指定
public class LaderCamera : MonoBehaviour {

	GUISkin skin;
	GUIStyle style;

	GameObject st1ui;

	/// <summary>
	/// Defaults are replaced by GDATA's map size in Init.
	/// </summary>
	int map_sx = 19;
	int map_sy = 11;

	bool LCamRectFlg = true;		//カメラ画角オフフラグ

	// Use this for initialization
	public void Init () {
		
		st1ui = GameObject.Find ("GUI_1");
		
		//変更されたマップサイズを取得
		map_sx = GDATA.g_Data.m_MapX;
		map_sy = GDATA.g_Data.m_MapZ;

		// GUIの色を保存
		Color oldColor = GUI.color;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);	//半透明サンプル

		//画面高さ640pxを基準にしたスケール
		float scl = (float)Screen.height / 640.0f;
		//必要領域だけ切り抜きます。
		const int l_sx = 0;				//幅
		const int l_sy = 112;			//高さ
		const int k_sx = 240;			//幅
		const int k_sy = 160;			//高さ
	
		int sx = (int)(l_sx*scl+0.5f);
		int sy = (int)(l_sy*scl+0.5f);
		int fx = (int)(k_sx*scl+0.5f);
		int fy = (int)(k_sy*scl+0.5f);
		Rect rect = new Rect(sx, sy, fx, fy);

		//カメラ台の大きさを変更して画像を拡大
		float s = 4.0f * (k_sx/(float)fx);
		GameObject BaseMaker =GameObject.Find ("BaseMaker");	//カメラ台マーカー
		BaseMaker.transform.localScale = new Vector3(s, s, s);

		//マップ縦横比を再計算
		float r3 = (float)map_sx/(float)map_sy;
		float WinSiz=(float)Screen.width/(float)Screen.height;

		//カメラ半径
		float CamRng=100;
		float CamRngY = 100;

		GameObject CObj = GameObject.Find("LaderCamera");	//レーダマップカメラ
	
		float tx = (float)sx/Screen.width;	//カメラポート X位置
		// Camera.rect is normalised with its origin at bottom-left while the box is measured from
		// the top, hence the flip: at 960×640, ty = 1 - 272/640 = 0.575.
		float ty = 1-((float)sy+(float)fy)/Screen.height;
		
		float tx2 = (float)fx/Screen.width;
		// At 960×640 both are 0.25, i.e. 240 by 160 pixels.
		float ty2 = tx2;

		if (map_sx >= map_sy ) {

			//マップが横長のとき
			if ( r3 >= WinSiz ) {
			
				//にはみが出ない倍率
				CamRng = map_sx*100.0f/WinSiz/2;
				CamRngY = CamRng * WinSiz;

			
				float cy = Screen.height-(sy+fy/2.0f);
				float yy = Screen.height*((float)fx/Screen.width);

				ty = (cy-(yy/2))/Screen.height;

			} else {		//マップが縦長
			
				CamRng = map_sx*100.0f/r3/2;
				CamRngY = CamRng * WinSiz;

				float cx = sx+fx/2.0f;
				float rate = fx/(map_sx*50.0f/CamRngY*Screen.width);
				float xx = Screen.width*rate;
				tx = (cx-(xx/2))/Screen.width*2;
				tx2 = fx/(Screen.width*(map_sx*50.0f/CamRngY));
				ty2 = tx2;
				float yy = Screen.height*rate;
				float cy = Screen.height-(sy+fy/2.0f);
				ty = (cy-(yy/2))/Screen.height;
			}
			
		} else {			//マップが縦長のとき
		
			CamRng = map_sx*100.0f/r3/2;
			CamRngY = CamRng * WinSiz;
			
			ty2 = (float)fy/(float)Screen.height;
			tx2 = ty2;

			float cx = sx+fx/2.0f;
			tx = (cx/Screen.width-tx2/2)*2;
			
		}
		
		CObj.GetComponent<Camera>().orthographicSize = (int)CamRng;


		float MapX = (float)map_sx*50;
		float MapZ = -((float)map_sy)*50;
		float MapH = -5000;
		// Centres the camera over half the map width on x and half the depth toward -z, far below
		// on y.
		CObj.transform.localPosition = new Vector3(MapX, MapH, MapZ);
		

		if ( GDATA.g_Data.m_IF_Flg == 'r' ) {	//ルート操作ボタンスイッチ（上下左右／ボタン）

			// In the 'r' layout the viewport sits flush against the right edge.
			tx = 1.0f - (float)fx/Screen.width;	//カメラポート X位置
		
		}
		
		//GUI_1表示処理

		//UGIの拡大を戻す
		float win_w = Screen.width * (1.0f/scl);	//320pxのスケールへ
		float win_w_half = win_w/2;

		if ( GDATA.g_Data.m_IF_Flg == 'r' ) {	//ルート操作ボタンスイッチ（上下左右／ボタン）

			st1ui.transform.localPosition = new Vector3(win_w_half*-1+240, 320, 0.0f);	//サブカメラの半分移動

			//微調整
			GameObject SubUi2 =GameObject.Find ("GUI_2");
			SubUi2.transform.localPosition = new Vector3(120*((float)Screen.width/960.0f), 0, 0);
			
			
		} else {

			st1ui.transform.localPosition = new Vector3(win_w_half, 320, 0.0f);	//サブカメラの半分移動

			//微調整
			GameObject SubUi2=GameObject.Find ("GUI_2");
			SubUi2.transform.localPosition = new Vector3(-120*((float)Screen.width/960.0f), 0, 0);
		}

		//カメラポックス
		float win_half = Screen.width * (1.0f/scl);	//320pxのスケールへ
		float ofset = win_half/2;
			GameObject oldCursor=GameObject.Find ("CursorOrigin_1");
			oldCursor.transform.localPosition = new Vector3(ofset, 320, 0.0f);	//サブカメラの半分移動

		// 必要画面の位置と大きさからRect座標を設定
		if ( LCamRectFlg ) {
			//画角を指定
			CObj.GetComponent<Camera>().rect = new Rect(tx, ty, tx2, ty2);
		} else {
			//通常はフルカバー
			CObj.GetComponent<Camera>().rect = new Rect(0,0, 1,1);
		}	

		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		// GUIの色を戻して終了です。
		GUI.color = oldColor;
    }
}
