/*
 * Turns touches into player input and stores the results in g_Data. Three slots in m_Tc follow
 * fingers: slot 0 the move pad inside the interface strip, slot 1 an aiming touch outside it and
 * slot 2 a jump touch outside it. Init must run first, since it sets the strip width, the pad
 * centres and the camera used for raycasts from m_iPadHosei. StartCheck can then claim a finger
 * already on the pad, and each Exec call clears m_MoveRot and m_PlayerJump before refilling them.
 */
using UnityEngine;

namespace MANAGE_INPUT{
	//	Touchの情報を入れる構造体
	public	class ManageInput : MonoBehaviour{
		/// <summary>
		/// One finger slot: id is the fingerId or -1 when free, pos the last position read, mv its
		/// movement since the previous read.
		/// </summary>
		public struct	TouchData{
			public	int	id;			//Kouzo
			public	Vector2	pos;
			public	float	mv;
		};
		
		public	static	TouchData[]	m_Tc=new TouchData[3];


		public	static	bool	m_Pintch;
		private	static	float	m_OldDist;

		private	static	Vector3	m_MoveCenterL;
		private	static	Vector3	m_MoveCenterR;
		public	static	GameObject	m_PadHead;

		const float BASE_WIDTH = 960f;
		const float BASE_HEIGHT = 540f;

		static GameObject	cam;
		static public void	Init(){
			// At 1080 pixels high with m_iPadHosei 1, the strip is 240 * 1.6875 = 405 wide, the
			// radar 260 high and the pad centres 210 up; with 0.75 the strip is about 304 and the
			// centres 280 up.
			GDATA.g_Data.m_IF_Width = 240f * (Screen.height / 640f) * GDATA.g_Data.m_iPadHosei;
			GDATA.g_Data.m_RadarHeight = 130f * (Screen.height / BASE_HEIGHT);
			print(GDATA.g_Data.m_IF_Width.ToString());
			m_MoveCenterL=new Vector3(GDATA.g_Data.m_IF_Width/2,105f * (Screen.height / BASE_HEIGHT) / GDATA.g_Data.m_iPadHosei,0);
			m_MoveCenterR=new Vector3(Screen.width-GDATA.g_Data.m_IF_Width/2,105 * (Screen.height / BASE_HEIGHT) / GDATA.g_Data.m_iPadHosei,0);
			cam=GameObject.Find("GuiCamera");
			for(int i=0;i<3;i++){
				m_Tc[i].id=-1;
			}
			GDATA.g_Data.m_PauseFlg = false;

			m_PadHead = GameObject.Find("ST1_UI_CtlPad_2");
		}


		/// <summary>
		/// Ignores touch phase, so a finger already resting on the pad takes slot 0 and shows the
		/// pad marker; the loop stops at the first pad touch.
		/// </summary>
		static public void StartCheck () {

			int cnt=Method.ClassMethod.Max(Input.touchCount,3);
			GDATA.g_Data.m_MoveRot=-1;
			GDATA.g_Data.m_PlayerJump=false;
			for (int i = 0; i < cnt; i++) {
				int	id=Input.GetTouch(i).fingerId;

				Ray	ray=cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(i).position);
				RaycastHit	hit;

				if(GDATA.g_Data.m_IF_Flg=='l' && Input.GetTouch(i).position.x<GDATA.g_Data.m_IF_Width ||
				   GDATA.g_Data.m_IF_Flg=='r' && Input.GetTouch(i).position.x>Screen.width-GDATA.g_Data.m_IF_Width)
				{
					if(Physics.Raycast(ray,out hit)){
						Vector2	pos=Input.GetTouch(i).position;

						if(hit.transform.gameObject.name=="ST1_UI_CtlPad_1"
						   ||hit.transform.gameObject.name=="ST1_UI_CtlPad_2"){
							if(m_Tc[0].id==-1){
								m_Tc[0].id=id;
								m_Tc[0].pos=pos;
							}
							GameObject.Find("ST1_UI_CtlPad_3").GetComponent<Renderer>().enabled=true;

							break;
						}
					}
				}
			}
		}


		//----------------------------------------------
		//		入力制御
		//---------------------------------------------
		static public void	Exec(){

			int	cnt=Method.ClassMethod.Max(Input.touchCount,3);


			GDATA.g_Data.m_MoveRot=-1;
			GDATA.g_Data.m_PlayerJump=false;

			for(int i=0;i<cnt;i++){
				// A break inside a case leaves only the switch, so the remaining touches are still
				// read.
				switch(Input.GetTouch(i).phase){
				case TouchPhase.Began:

					int	id=Input.GetTouch(i).fingerId;

					Ray	ray=cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(i).position);
					RaycastHit	hit;

					// On the interface side ('l' left edge, 'r' right edge), a new touch acts only
					// if the GUI ray hits the pad or pause button; elsewhere it fills slot 1, then
					// slot 2, and a third finger is ignored.
					if(GDATA.g_Data.m_IF_Flg=='l' && Input.GetTouch(i).position.x<GDATA.g_Data.m_IF_Width ||
					   GDATA.g_Data.m_IF_Flg=='r' && Input.GetTouch(i).position.x>Screen.width-GDATA.g_Data.m_IF_Width)
					{
						if(Physics.Raycast(ray,out hit)){
							Vector2	pos=Input.GetTouch(i).position;

							if(hit.transform.gameObject.name=="ST1_UI_CtlPad_1"
							   ||hit.transform.gameObject.name=="ST1_UI_CtlPad_2"){
								if(m_Tc[0].id==-1){
									m_Tc[0].id=id;
									m_Tc[0].pos=pos;
								}
								GameObject.Find("ST1_UI_CtlPad_3").GetComponent<Renderer>().enabled=true;
								break;
							}else if(hit.transform.gameObject.name=="ST1_UI_Pause_1"){
								GDATA.g_Data.m_PauseFlg=true;
								break;
							}
						}
					}else{
						if(m_Tc[1].id==-1){
							m_Tc[1].id=id;
							m_Tc[1].pos=Input.GetTouch(i).position;
						}else if(m_Tc[2].id==-1){
							m_Tc[2].id=id;
							m_Tc[2].pos=Input.GetTouch(i).position;
						}
					}

					break;
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					// Lifting the aiming finger sets m_CannonFlg to 2 and hides all four aiming
					// objects; lifting the pad finger hides the pad marker.
					if(Input.GetTouch(i).fingerId==m_Tc[0].id){
						m_Tc[0].id=-1;
						GameObject.Find("ST1_UI_CtlPad_3").GetComponent<Renderer>().enabled=false;
					}else if(Input.GetTouch(i).fingerId==m_Tc[1].id){
						m_Tc[1].id=-1;
						GDATA.g_Data.m_Player.m_CannonFlg=2;
						SetAimingVisible(false,true);
					}else if(Input.GetTouch(i).fingerId==m_Tc[2].id){
						m_Tc[2].id=-1; 
					}
					break;
				default:
					// For moved or stationary touches, a jump of 200 pixels or more since the last
					// read frees the slot without the Ended steps.
					int	id2=Input.GetTouch(i).fingerId;
					for(int j=0;j<3;j++){
						if(id2==m_Tc[j].id){
							Vector2	pos=Input.GetTouch(i).position;
							m_Tc[j].mv=Vector2.Distance(pos,m_Tc[j].pos);
							m_Tc[j].pos=pos;
							if(m_Tc[j].mv>=200){
								m_Tc[j].id=-1;
							}
							break;
						}
					}
					break;
				}
			}

			if(m_Tc[0].id==-1){
				m_PadHead.transform.localPosition=new Vector3(-120f,-512f,2);
			}
			
			if(m_Tc[0].id==-1){
				m_PadHead.transform.localPosition=new Vector3(-120f,-512f,2);
			}



			if(m_Tc[0].id!=-1){
				int	cnt2;
				for(cnt2=0;cnt2<cnt;cnt2++){
					if(Input.GetTouch(cnt2).fingerId==m_Tc[0].id){
						break;
					}
				}
				if(cnt2!=cnt){
					if(GDATA.g_Data.m_IF_Flg == 'l'){
						GDATA.g_Data.m_MoveRot=Method.ClassMethod.GetRot(Input.GetTouch(cnt2).position,m_MoveCenterL);
					}else{
						GDATA.g_Data.m_MoveRot=Method.ClassMethod.GetRot(Input.GetTouch(cnt2).position,m_MoveCenterR);
					}
					GameObject.Find("ST1_UI_CtlPad_3").transform.localRotation=Quaternion.Euler(0,0,GDATA.g_Data.m_MoveRot);

					float	dist;

					if(GDATA.g_Data.m_IF_Flg == 'l'){
						dist=Method.ClassMethod.GetRangeForVec2(Input.GetTouch(cnt2).position,
						                                        m_MoveCenterL);
					}else	{
						dist=Method.ClassMethod.GetRangeForVec2(Input.GetTouch(cnt2).position,
						                                        m_MoveCenterR);
					}
					dist=Method.ClassMethod.Max(dist,80);
					// Under 10 pixels the touch counts as centred: offset 0 and m_MoveRot -1, so
					// no direction is reported.
					if(dist<10){
						dist=0;
						GDATA.g_Data.m_MoveRot=-1;
					}
					//	移動バーの移動
					m_PadHead.transform.localPosition=new Vector3(-120f+Mathf.Sin(GDATA.g_Data.m_MoveRot*Mathf.PI/180)*-dist,
					                                              -512f+Mathf.Cos(GDATA.g_Data.m_MoveRot*Mathf.PI/180)*dist,2);
				}
			}

			if(m_Tc[1].id!=-1){
				int	cnt2=0;
				for(cnt2=0;cnt2<cnt;cnt2++){
					if(Input.GetTouch(cnt2).fingerId==m_Tc[1].id){
						break;
					}
				}
				if(cnt2!=cnt){
					//照準パーの照準によるオンオフ
					if(GDATA.g_Data.m_AimingFlg && !GDATA.g_Data.m_AimingObj[0].GetComponent<Renderer>().enabled){
						SetAimingVisible(true,false);
					}
                    GDATA.g_Data.m_Player.m_CannonFlg=1;
                    
                    //--------------------------------
                    //	カメラのレイからキャノンのﾋﾟｯﾀ値探る
                    //-------------------------------
                    Vector3	v3=GameObject.Find("Camera").transform.position;
                    Vector3	v2=Input.GetTouch(cnt2).position;
                    v2.z=v3.z;
                    v2=GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(v2);
                    // v2 becomes camera position minus the world point under the touch; stepping
                    // v3.y / v2.y of it from the camera reaches y = 0, so m_CannonPos is where
                    // that line meets the y = 0 plane. v2.y must not be 0.
                    v2.x=v3.x-v2.x;
                    v2.y=v3.y-v2.y;
                    v2.z=v3.z-v2.z;
                    GDATA.g_Data.m_CannonPos.x=v3.x-v2.x/v2.y*v3.y;
                    GDATA.g_Data.m_CannonPos.y=0;
                    GDATA.g_Data.m_CannonPos.z=v3.z-v2.z/v2.y*v3.y;
					Vector3	pos=Input.GetTouch(cnt2).position;
					print(pos.ToString());
					// Maps the touch into marker units, 640 per screen height. At 1920 by 1080
					// with m_iPadHosei 1, py runs from 0 at the top to -640 at the bottom; with
					// 0.75 it runs from about 106.7 to -746.7.
					float	width=-640f/(Screen.height*GDATA.g_Data.m_iPadHosei)*Screen.width;
					float	width2=-640f/Screen.height*Screen.width; //	画面端までのドット
					float	px=width*(pos.x/Screen.width);
					px-=(width-width2)/2;
					float	py=Screen.height-pos.y;
					py/=Screen.height;
					py=-640*py;
					py/=GDATA.g_Data.m_iPadHosei;
					py-=(640-640/GDATA.g_Data.m_iPadHosei)/2;
					print((640-640/GDATA.g_Data.m_iPadHosei).ToString());
					GDATA.g_Data.m_AimingObj[0].transform.localPosition=new Vector3(px,py,-50);
				}else{
					m_Tc[1].id=-1;
				}
			}

			if(m_Tc[2].id!=-1){
				//	ジャンプ
				int	cnt2=0;
				for(cnt2=0;cnt2<cnt;cnt2++){
					if(Input.GetTouch(cnt2).fingerId==m_Tc[2].id){
						break;
					}
				}
				if(cnt2!=cnt){
					// Only the Began frame reports a jump, so holding the finger gives one jump.
					if(Input.GetTouch(cnt2).phase==TouchPhase.Began){
						GDATA.g_Data.m_PlayerJump=true;
					}
				}else{
					m_Tc[2].id=-1;
				}
			}
		}
		
		/// <summary>
		/// flg sets aiming objects 0 to 2; object 3 follows only when flg2 is true. The m_AimingObj
		/// entries must be assigned first.
		/// </summary>
		static public void	SetAimingVisible(bool	flg,bool flg2){
			GDATA.g_Data.m_AimingObj[0].GetComponent<Renderer>().enabled=flg;
			GDATA.g_Data.m_AimingObj[1].GetComponent<Renderer>().enabled=flg;
			GDATA.g_Data.m_AimingObj[2].GetComponent<Renderer>().enabled=flg;
			if(flg2){
				GDATA.g_Data.m_AimingObj[3].GetComponent<Renderer>().enabled=flg;
			}
		}

		
		static public bool GetInputDownHit(GameObject cam, out RaycastHit hit)
		{
			return GetInputDownHit(cam, out hit, 0); 
		}
		
		
		/// <summary>
		/// index selects both the touch and the mouse button; a touch counts only in Began, the
		/// mouse only on its press frame.
		/// </summary>
		static public bool GetInputDownHit(GameObject cam, out RaycastHit hit, int index)
		{
			hit = new RaycastHit();
			//ボタンが押されたか
			if(Input.touchCount >= 1 || Input.GetMouseButtonDown(index))
			{
				Vector3	v		= Vector3.zero;
				
				//マルチタッチ対応
				if(Input.touchCount >= 1)
				{
					if(Input.touches[index].phase != TouchPhase.Began) 
						return false;
					v	= Input.GetTouch(index).position;
				}
				//一点タッチ
				else if(Input.GetMouseButtonDown(index))
					v	= Input.mousePosition;
				else 
					return false;
				
				//ヒットチェック
				Ray	ray=cam.GetComponent<Camera>().ScreenPointToRay(v);
				return Physics.Raycast(ray, out hit);
				
			}
			return false;
		}
		
		public static bool GetInputPosition(out Vector2 position)
		{
			return GetInputPosition(out position, 0);
		}
		
		/// <summary>
		/// Any touch phase yields its position, while the mouse counts only on the frame its button
		/// goes down.
		/// </summary>
		public static bool GetInputPosition(out Vector2 position, int index)
		{
			// The position reaches the caller; it is -30000 on both axes when there is no input.
			position.x = position.y = -30000.0f;
			if(Input.touchCount >= 1 || Input.GetMouseButtonDown(index))
			{
				Vector3	v = Vector3.zero;
				if(Input.touchCount >= 1)
					v =Input.GetTouch(index).position;
				else if(Input.GetMouseButtonDown(index))
					v = Input.mousePosition;
				else 
					return false;
				position.x = v.x;
				position.y = v.y;
				
				return true;
			}
			
			return false;
		}
		
	}//ClassEnd
}//namespaceEnd
