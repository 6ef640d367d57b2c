using UnityEngine;

public class MgrCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void LookAt( Transform ttt)
	{

		// Keeps world +y as up, so the camera does not roll.
		transform.LookAt( ttt , new Vector3( 0 , 1 , 0 ) );

	}
}
