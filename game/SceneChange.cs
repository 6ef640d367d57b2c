using UnityEngine;

public class SceneChange : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Any frame with two or more touches loads scene index 2, and it fires again on every
		// frame the touches stay held.
		if( Input.touchCount >= 2 ){
			
			Application.LoadLevel(2);
			
		}
	
	}
}
