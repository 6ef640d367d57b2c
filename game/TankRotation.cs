using UnityEngine;

public class TankRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Rotates 6 degrees per frame, so the speed follows the frame rate; at 60 fps that is one
		// turn per second.
		this.gameObject.transform.Rotate( 0, 6.0f, 0 );
	
	}
}
