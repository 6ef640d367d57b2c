/*
 * Debug screen for previewing effect prefabs loaded from Resources. OnGUI spawns the variant
 * picked on a slider near pos, optionally with a point light and at double particle size, and
 * records the spawned names. Update looks the objects up by those names each frame, so its
 * references clear once the objects are gone. In frame mode Update pauses the effects so that Next
 * Frame can step them forward. A new set is spawned only when the previous one no longer exists.
 */
using UnityEngine;

public class EffectsTest : MonoBehaviour {

	/// <summary>
	/// Base spawn point that each variant offsets; the default puts A's first particle at (2000, 5,
	/// -1000).
	/// </summary>
	public Vector3 pos = new Vector3(2000, 0, -1000);
	/// <summary>
	/// Slider index 0 to 7; 7 is the empty entry that spawns nothing.
	/// </summary>
	int EffNum = 0;
	public int StartEff = 0;

	Rect rc;          // 입력 슬라이더 영역  
	/// <summary>
	/// Refreshed by GameObject.Find in every Update, so these become null once the effect with that
	/// name is destroyed, which reopens spawning.
	/// </summary>
	GameObject eff1go ;
	GameObject eff2go ;
	GameObject eff3go ;
	ParticleSystem eff1 ;
	ParticleSystem eff2 ;
	string eff1Name = "";
	string eff2Name = "";
	string eff3Name = "";
	/// <summary>
	/// Last H particle and light, kept for the delete button.
	/// </summary>
	GameObject effH1 = null;
	GameObject effH2 = null;

	/// <summary>
	/// Frame mode: while true, Update pauses the effects and Next Frame resumes them.
	/// </summary>
	bool EffCtl = false;
	/// <summary>
	/// Cycles 0, 1, 2 while frame mode is on; pausing only happens on 0.
	/// </summary>
	int EffCtlNum = 0;

	/// <summary>
	/// 0 spawns nothing, 1 spawns particles only, 2 spawns particles and a point light; cycled by
	/// the Eff &amp; Light button.
	/// </summary>
	int EffFlg = 2;
	GameObject Light_A_1 = null;	
	/// <summary>
	/// When true, each spawned particle system's startSize is doubled.
	/// </summary>
	bool EffScaleFlg = false;

	// Use this for initialization
	void Start () {
	
		EffNum = StartEff;
		rc = new Rect(Screen.width /2 -150 , 20 ,300 ,60 );   // 슬라이더 위치, 크기     
		eff1Name = "eff1";
		eff2Name = "eff2";
		// eff3Name starts as eff2Name; it takes the light's name once a light is made.
		eff3Name = "eff2";
		EffCtl = false;
		EffCtlNum = 0;
		EffFlg = 2;
		EffScaleFlg = false;

	}
	void Update () {
				
		eff1go  = GameObject.Find(eff1Name);
		eff2go  = GameObject.Find(eff2Name);
		eff3go  = GameObject.Find(eff3Name);


		// Pausing only when the counter reads 0 lets a Play from Next Frame run until the counter
		// comes round again, at most three frames later.
		if((eff1go  != null) && (EffCtl) && (eff1.isPlaying)  && EffCtlNum ==0)
		{
			eff1.Pause();			
		}
		if((eff2go  != null) && (EffCtl) && (eff2.isPlaying)  && EffCtlNum ==0)
		{
			eff2.Pause();			
		}
		// The light is stopped rather than paused, through its Animation's default clip.
		if((eff3go  != null) && (EffCtl) && (eff3go.GetComponent<Animation>().IsPlaying(eff3go.GetComponent<Animation>().clip.name))
		  && EffCtlNum ==0)
		{
			eff3go.GetComponent<Animation>().Stop(eff3go.GetComponent<Animation>().clip.name);			
		}
		if(EffCtl){
			EffCtlNum++;
			EffCtlNum %= 3;
		}
	}
	void OnGUI(){
		GUI.Label(new Rect(rc.x-50, rc.y , 50, 60 ), "Effect");
		// The float slider value is truncated, so 6.9 selects 6.
		EffNum = (int)GUI.HorizontalSlider(rc, (float)EffNum, 0.0f , 7 );  // 슬라이더 설정                    

		// Display labels indexed by EffNum; there is no D entry, so index 3 shows E.
		string[] strdata = {"A","B","C","E","F","G","H","null" } ;	
		GUI.Label(new Rect(rc.x + 300 + 20, rc.y, 100, 60 ), strdata[EffNum]);
		if (GUI.Button (new Rect (Screen.width -130 , Screen.height -70, 120, 60), "Make Effects" )) {
			if( EffNum%8 == 0)//A
			{
				// A and B spawn two particle objects and wait until both are gone; the other
				// variants check only eff1go.
				if((eff1go == null)&&(eff2go == null))
				{			
					// EffFlg 1 or 2 spawns the particles; only 2 also spawns the point light
					// below.
					if(EffFlg >= 1){
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_A_1_prefab"), new Vector3(pos.x ,pos.y +5,pos.z ), Quaternion.identity); 
						eff2go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_A_2_prefab"), new Vector3(pos.x ,pos.y +25,pos.z ), Quaternion.identity); 
						// Doubles the clone's startSize, leaving the loaded prefab as it is.
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
							eff2go.GetComponent <ParticleSystem>().startSize = 
								eff2go.GetComponent <ParticleSystem>().startSize*2;
						}
					}
					if(EffFlg == 2){
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_A_1_Pointlight"), new Vector3(pos.x ,pos.y +25,pos.z ), Quaternion.identity); 
					}
				}
			}
			else if( EffNum%8 == 1)//B
			{
				if((eff1go == null)&&(eff2go == null))
				{	
					if(EffFlg >= 1){
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_B_1_prefab"), new Vector3(pos.x ,pos.y +5,pos.z ), Quaternion.identity); 
						eff2go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_B_2_prefab"), new Vector3(pos.x ,pos.y +25,pos.z ), Quaternion.identity); 
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
							eff2go.GetComponent <ParticleSystem>().startSize = 
								eff2go.GetComponent <ParticleSystem>().startSize*2;
						}
					}
					if(EffFlg == 2){
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_B_1_Pointlight"), new Vector3(pos.x ,pos.y +25,pos.z ), Quaternion.identity); 
					}
				}
			}
			else if( EffNum%8 == 2)//C
			{
				if(eff1go == null)
				{	
					if(EffFlg >= 1){					
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_C_1_prefab"), new Vector3(pos.x ,pos.y + 39.5f,pos.z + 55), Quaternion.identity);	
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
						}
					}
					if(EffFlg == 2){
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_C_1_Pointlight"), new Vector3(pos.x ,pos.y + 39.5f,pos.z + 55), Quaternion.identity); 
					}
				}
			}
			else if( EffNum%8 == 3)//E
			{
				if(eff1go == null)
				{	
					if(EffFlg >= 1){					
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_E_1_prefab"), new Vector3(pos.x + 50,pos.y+ 39.5f,pos.z ), Quaternion.identity); 	
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
						}
					}
					if(EffFlg == 2){
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_E_1_Pointlight"), new Vector3(pos.x + 50,pos.y+ 39.5f,pos.z ), Quaternion.identity); 
					}
				}
			}
						else if( EffNum%8 == 4)//F
			{
				if(eff1go == null)
				{	
					if(EffFlg >= 1){
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_F_1_prefab"), new Vector3(pos.x + 200,pos.y + 35,pos.z ), Quaternion.identity); 	
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
						}
					}
					if(EffFlg == 2){
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_F_1_Pointlight"), new Vector3(pos.x + 200,pos.y + 35,pos.z ), Quaternion.identity); 
					}
				}
			}
			else if( EffNum%8 == 5)//G
			{
				if(eff1go == null)
				{	
					if(EffFlg >= 1){	
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_G_1_prefab"), new Vector3(pos.x + 200,pos.y + 35,pos.z ), Quaternion.identity); 	
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
						}
					}
					if(EffFlg == 2){
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_G_1_Pointlight"), new Vector3(pos.x + 200,pos.y + 35,pos.z ), Quaternion.identity);
					}
				}
			}
			else if( EffNum%8 == 6)//H
			{
				if(eff1go == null)
				{	
					if(EffFlg >= 1){					
						eff1go = 			
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_H_1_prefab"), new Vector3(pos.x ,pos.y + 39.5f,pos.z +50 +40), Quaternion.identity); 
						if(EffScaleFlg){
							eff1go.GetComponent <ParticleSystem>().startSize = 
								eff1go.GetComponent <ParticleSystem>().startSize*2;
						}
						effH1 = eff1go;
					}
					if(EffFlg == 2){
						// The H light sits at z + 60, 30 units nearer than its particle at z + 90.
						eff3go = 
							(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_H_1_Pointlight"), new Vector3(pos.x ,pos.y + 39.5f,pos.z +50+ 10), Quaternion.identity);
					effH2 = eff3go;
					}
				}
			}
			else if( EffNum%8 == 7)
			{
			}
		

			// Names are stored only for objects that exist, so with EffFlg 0 the previous names
			// stay in use.
			if(eff1go != null)	
			{
				eff1 = eff1go.GetComponent<ParticleSystem>() ;
				eff1Name = eff1go.gameObject.name;
			}
			if(eff2go  != null)	
			{
				eff2 = eff2go.GetComponent<ParticleSystem>() ;
				eff2Name = eff2go.gameObject.name;
			}
			if(eff3go != null)
			{
				eff3Name = eff3go.gameObject.name;
			}
		}
		// Acts only in frame mode and uses EffNum % 7, so slider index 7 behaves like A here. Only
		// A, B and C resume anything, and only A replays the light.
		if (GUI.Button (new Rect (Screen.width  -260 , Screen.height -70, 120, 60), "Next Frame" )) {
			if(EffCtl){
				if( EffNum%7 == 0)//A
				{
					if(eff1go != null){
						eff1.Play();			
					}
					if(eff2go != null){
						eff2.Play();			
					}
					if(eff3go != null){
						eff3go.GetComponent<Animation>().Play(eff3go.GetComponent<Animation>().clip.name);			
					}
				}
				else if( EffNum%7 == 1)//B
				{
					if(eff1go != null){
						eff1.Play();			
					}
					if(eff2go != null){
						eff2.Play();			
					}
				}
				else if( EffNum%7 == 2)//C
				{
					if(eff1go != null){
						eff1.Play();			
					}
				}
				else if( EffNum%7 == 3)//E
				{										
				}
				else if( EffNum%7 == 4)//F
				{								
				}
				else if( EffNum%7 == 5)//G
				{								
				}
				else if( EffNum%7 == 6)//H
				{
				}		
			}
		}

		// The counter is bumped without wrapping; Update's modulo brings it back into 0 to 2.
		if (GUI.Button (new Rect (Screen.width  -390 , Screen.height -70, 120, 60), "Mode" )) {
			// （クリック）ボタンイベント 
			EffCtl = !(EffCtl);
			EffCtlNum++;
		}
		// Cycles 2, 0, 1, 2; the label below shows the current setting.
		if (GUI.Button (new Rect (Screen.width  -390 , Screen.height -140, 120, 60), "Eff & Light" )) {
			EffFlg = 
				EffFlg + 1;
			EffFlg %= 3;
		}
		if (GUI.Button (new Rect (Screen.width  -260 , Screen.height -140, 120, 60), "Effect Scale" )) {
			EffScaleFlg = !(EffScaleFlg);
		}
		if(EffFlg == 0){
			GUI.Label(new Rect(Screen.width -520, Screen.height -140, 60, 60 ),"None");
		}
		else if(EffFlg == 1){
			GUI.Label(new Rect(Screen.width -520, Screen.height -140, 60, 60 ),"Effect");
		}
		else{
			GUI.Label(new Rect(Screen.width -520, Screen.height -140, 60, 60 ),"Effect & Light");
		}
		if(EffCtl){			
			GUI.Label(new Rect(Screen.width -460, Screen.height -70, 60, 60 ),"Frame");
		}
		else{
			GUI.Label(new Rect(Screen.width -460, Screen.height -70, 60, 60 ),"Normal");
		}

		// The button is drawn first, so it shows even when nothing can be deleted; a click acts
		// only while both H objects still exist.
		if (GUI.Button (new Rect (Screen.width  -590 , Screen.height -70, 120, 60), "Eff H Deletea" )
			&&(effH1 != null)&&(effH2 != null)) {
			Destroy(effH1);
			Destroy(effH2);
		}
		// Spawns a C particle and light on every click, ignoring EffFlg and the existing-effect
		// check. Their names are not recorded, so Update neither finds nor pauses them.
		if (GUI.Button (new Rect (Screen.width  -730 , Screen.height -70, 120, 60), "Eff C"  )) {
			GameObject instance1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_C_1_prefab"), new Vector3(pos.x ,pos.y + 39.5f,pos.z + 55), Quaternion.identity);	
			if(EffScaleFlg){
				instance1.GetComponent <ParticleSystem>().startSize = 
					instance1.GetComponent <ParticleSystem>().startSize*2;
			}
			GameObject instance2 =(GameObject)Instantiate (Resources.Load ("Prefabs/ST1_Eff_C_1_Pointlight"), new Vector3(pos.x ,pos.y + 39.5f,pos.z + 55), Quaternion.identity); 
		}
	}
}
