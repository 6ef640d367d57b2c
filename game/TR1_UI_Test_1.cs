/*
 * Pages a strip of main images sideways. Start places images 2 to 4 to the left, 1.25 screen
 * widths apart. A tap or click whose ray from the GUI camera hits a page button shifts TR1_UI_3 by
 * one such step: left for the first button, right for the second.
 */
using UnityEngine;

public class TR1_UI_Test_1 : MonoBehaviour {

	GameObject go_cam;


	GameObject go_btn_1;
	GameObject go_btn_2;

	GameObject go_main;

	float move;

	// Use this for initialization
	void Start () {

		go_cam = GameObject.Find("GUI_Camera");

		go_btn_1 = GameObject.Find("TR1_PageBtn_1");
		go_btn_2 = GameObject.Find("TR1_PageBtn_2");


		GameObject.Find("TR1_MainImage_2").transform.localPosition = new Vector3( Screen.width * 1.25f * -1 , 0.0f, 0.0f );
		GameObject.Find("TR1_MainImage_3").transform.localPosition = new Vector3( Screen.width * 1.25f * -2 , 0.0f, 0.0f );
		GameObject.Find("TR1_MainImage_4").transform.localPosition = new Vector3( Screen.width * 1.25f * -3 , 0.0f, 0.0f );


		go_main = GameObject.Find("TR1_UI_3");




		move = 0;


	}
	
	// Update is called once per frame
	void Update () {


		// A touch counts in the frame it begins, as the mouse does when its button goes down.
		if( (Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0) ){

			Vector3 vec = Vector3.zero;

			if( Input.touchCount >= 1 ){
				vec = Input.GetTouch(0).position;
			}else if( Input.GetMouseButtonDown(0) ){
				vec = Input.mousePosition;
			}

			// Both buttons are tested against the same ray. If both are hit, the second button's
			// value wins.
			Ray ray = go_cam.GetComponent<Camera>().ScreenPointToRay( vec );
			
			RaycastHit hit;


			if(   go_btn_1.GetComponent<BoxCollider>().Raycast(ray, out hit, 200f) ){


				// Only the second assignment takes effect, so a press moves the full 1.25-screen
				// step in a single frame.
				move = Screen.width / -20f;

				move = Screen.width * -1.25f;

			}

			
			if(   go_btn_2.GetComponent<BoxCollider>().Raycast(ray, out hit, 200f) ){

				move = Screen.width / 20f;

				move = Screen.width * 1.25f;

			}	

		}

		if( move != 0 ){
			go_main.transform.Translate( new Vector3(move, 0.0f, 0.0f) );
		}

		// Clearing move makes each press a one-frame jump rather than continuous motion.
		move = 0;


	}
}
