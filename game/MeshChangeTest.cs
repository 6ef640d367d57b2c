/*
 * Steps two digit objects through the meshes of ten numbered digit prefabs, one digit per frame
 * while Refresh is on. The same _Alpha value pulses on both between about 0 and 1. The first
 * object uses meshes cached at start, while the second reloads its prefab from Resources every
 * step.
 */
using UnityEngine;

public class MeshChangeTest : MonoBehaviour {

	Mesh[] num = new Mesh[10];

	GameObject go_num1;
	GameObject go_num2;

	int DrawNum;

	public bool Refresh = true;
	
	int step;
	

	float AddAlpha;
	float Alpha;
		
	// Use this for initialization
	void Start () {
		// Mesh読み込み
		{
			string path;

			GameObject go;

			for (int i = 0; i < 10; i++) {
				path = "C1_Model/C1_UI_StageInfo_Num_" + i;
				go = (GameObject)Resources.Load (path);
				
				num[i] = go.GetComponent<MeshFilter> ().mesh;
			}
		}

		go_num1 = (GameObject)Instantiate( Resources.Load("C1_Model/C1_UI_StageInfo_Num_0"),new Vector3(0,0,0),Quaternion.identity );
		go_num2 = (GameObject)Instantiate( Resources.Load("C1_Model/C1_UI_StageInfo_Num_0"),new Vector3(100,0,0),Quaternion.identity );
		
		DrawNum = 0 ;
		
		step = 0;


		AddAlpha = 0.05f;
		Alpha = 0.0f;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if( Refresh ){
			
			
			step++;
			
			// Any value modulo 1 is 0, so step stays 0 and the digit advances every frame.
			step %= 1;
			
			if( step == 0 ){
				
				DrawNum++;
				
				DrawNum %= 10;

				go_num1.GetComponent<MeshFilter>().mesh = num[DrawNum];

				GameObject go = (GameObject)Resources.Load( "C1_Model/C1_UI_StageInfo_Num_" + DrawNum );

				Mesh mesh = go.GetComponent<MeshFilter>().mesh;

				go_num2.GetComponent<MeshFilter>().mesh = mesh;


				Alpha += AddAlpha;

				// AddAlpha changes sign once Alpha reaches either bound, so Alpha bounces between
				// roughly 0 and 1 in steps of 0.05.
				if( Alpha <= 0.0f || Alpha >= 1.0f ){

					AddAlpha = AddAlpha * -1;
				}
		
				go_num1.GetComponent<Renderer>().material.SetFloat("_Alpha", Alpha );
				go_num2.GetComponent<Renderer>().material.SetFloat("_Alpha", Alpha );


				
			}
			
		}

	}
}
