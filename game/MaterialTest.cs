/*
 * Toggles the tank's MeshRenderer between the two assigned materials on each press of a
 * lower-right button. matFlg starts true and is flipped before use, so the first press applies
 * matB.
 */
using UnityEngine;

public class MaterialTest : MonoBehaviour {

	public GameObject tank;
	public Material matA;
	public Material matB;

	bool matFlg;
	
	// Use this for initialization
	void Start () {

		matFlg = true;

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
		if( GUI.Button( new Rect(w - 10 - Bw, h - 10 - Bh, Bw, Bh), "Change") ){
			
			print("Change " + Time.realtimeSinceStartup );
			
			matFlg = !matFlg;

			Material[] mats;
			
			mats = new Material[1];
			
			if( matFlg ){
				mats[0] = matA;
			}else{
				mats[0] = matB;
			}

			// Assigning a one-element array replaces every material slot on the renderer, so a
			// multi-material mesh is left with one.
			tank.GetComponent<MeshRenderer>().materials = mats;

		}

	}

}
