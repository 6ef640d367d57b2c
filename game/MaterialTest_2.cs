/*
 * At start, loads two materials from Resources and makes eight copies of a scene tank in a row.
 * One GUI button cycles which copy is selected. Another toggles the selected copy's
 * TankBody-tagged child between the two materials. A label shows the selected index.
 */
using UnityEngine;

public class MaterialTest_2 : MonoBehaviour {


	public GUISkin skin;


	GameObject tank;


	Material matA;
	Material matB;

	bool matFlg;

	int tankNum;


	GameObject[] tanks = new GameObject[8];

	
	// Use this for initialization
	void Start () {

		matFlg = true;
		
		matA = (Material)Resources.Load("Materials/ST1_MainTexture_1");
		matB = (Material)Resources.Load("Materials/ST1_TankE_Z_1_color");
		
		tank = GameObject.Find("ST1_tankE_A_Root_1");

		Vector3 pos = new Vector3( -700, 0, -200 );

		// The copies sit at x = -700, -500, …, 700 with z = -200. The count of 8 matches the array
		// size and the modulus used by the Tank Change button.
		for( int i = 0; i < 8; i++ ){
		
			tanks[i] = GameObject.Instantiate( tank, pos, Quaternion.identity ) as GameObject;
			
			pos.x += 200;
		
		}
		
		tankNum = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnGUI(){
		
		int w = Screen.width;
		int h = Screen.height;
		
		int Bw = 120;
		int Bh = 80;
		
		// Right,Bottom
		if( GUI.Button( new Rect(w - 10 - Bw, h - 10 - Bh, Bw, Bh), "Material Change", skin.GetStyle("Button") ) ){
			
			print("Material Change " + Time.realtimeSinceStartup );
			
			matFlg = !matFlg;
			
			Material[] mats;
			
			mats = new Material[1];
			
			if( matFlg ){
				mats[0] = matA;
			}else{
				mats[0] = matB;
			}
			
			GameObject[] child = FindChild_withTag( tanks[tankNum], "TankBody" );
			
			// FindChild_withTag returns a one-slot array holding null when no child matches, so
			// this check skips the change. When several children match, only the first is changed.
			if( child[0] != null ){
				child[0].GetComponent<Renderer>().materials = mats;
			}



		}

		// Right,Bottom
		if( GUI.Button( new Rect(w - 20 - Bw*2, h - 10 - Bh, Bw, Bh), "Tank Change", skin.GetStyle("Button") ) ){
			
			print("Tank Change " + Time.realtimeSinceStartup );
			
			tankNum++;
			
			tankNum %= 8;
			
		}


		string msg = string.Empty;

		msg = "";
		msg += "--Debug--\n";

		msg += "Tank = " + tankNum + "\n";
		
		GUI.Label( new Rect(10, 10, w-20, h-20 ) ,msg, skin.GetStyle("Label") );
		
		


	}

	/// <summary>
	/// Looks only at direct children, not deeper descendants. Matches go into a scratch array sized
	/// to childCount and are then copied into an array of exactly the match count.
	/// </summary>
	GameObject[] FindChild_withTag( GameObject Parent , string tag  ){
		
		
		
		Transform t = Parent.transform;
		
		int co = t.childCount;

		GameObject[] gos = new GameObject[co];
		
		Transform tmp;
		
		int num = 0;
		
		for( int i=0; i < co; i++ ){
			
			tmp = t.GetChild( i );
			
			if( tmp.tag == tag ){
				
				gos[num] = tmp.gameObject;
				num++;
				
			}
			
			
		}
		
		if( num != 0 ){
			
			GameObject[] don = new GameObject[num];
			
			for( int i=0; i < num; i++ ){
				
				don[i] = gos[i];
				
			}
			
			return don;
		}else{
			return new GameObject[ 1 ];
		}
		
	}
	
}
