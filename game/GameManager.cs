using UnityEngine;

/// <summary>
/// A tap that begins within 80 pixels of the right and top edges frees unused assets.
/// </summary>
public class GameManager : MonoBehaviour{

	// Use this for initialization
	void Start(){
		
	}
	
	// Update is called once per frame
	void Update () {
		int TapRange = 80;
				
		if(Input.touchCount >= 1){
			if (Input.touches [0].phase == TouchPhase.Began) {
				Vector2 vec = Input.touches [0].position;
				// Touch coordinates start at the bottom-left, so this corner is top-right despite
				// the log text.
				if(vec.x >= Screen.width - TapRange && vec.y >= Screen.height - TapRange){
					print ("Tap to RightBottom " + Time.realtimeSinceStartup);
					Resources.UnloadUnusedAssets();
				}
			}
	    }
		
	}
}
