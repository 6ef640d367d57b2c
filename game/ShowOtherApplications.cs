/*
 * Positions this button at x = half the screen width in 640-high GUI units minus 80, y = -272, and
 * opens ShowURL when a single new touch, raycast from GUI_Camera, hits its own collider; on a 1136
 * by 640 screen, x = 488.
 */
using UnityEngine;

public class ShowOtherApplications : MonoBehaviour {

	// Use this for initialization

	public string ShowURL;
	GameObject cam;

	void Start () {

		cam = GameObject.Find("GUI_Camera");

		float	scalerate = Screen.height / 640.0f;

		Vector3	newpos;
				
		float adwidth = Screen.width / scalerate; 
		
		newpos = new Vector3(adwidth / 2 - 80 ,-272.0f,0);

		gameObject.transform.localPosition = newpos;

		return;

	}
	
	// Update is called once per frame
	void Update () {

		if( Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began )
		{
			Ray			ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit	hit;
			if(GetComponent<Collider>().Raycast (ray, out hit, 999.0f))
			{
				print( "Press ViewButton" );
				Application.OpenURL( ShowURL );
			}
		}

		return;
	
	}
}
