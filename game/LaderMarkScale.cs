/*
 * Copies the scale of the scene object ST1_UI_LaderMark_1 onto this object every frame.
 */
using UnityEngine;

public class LaderMarkScale : MonoBehaviour{

	private GameObject gom = null;
	
	void Start(){
		
		gom = GameObject.Find("ST1_UI_LaderMark_1");
	}
	void Update(){
		this.gameObject.transform.localScale = gom.transform.localScale;
	}
}
