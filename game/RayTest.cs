/*
 * Camera script with three jobs. With dispFlg set, it narrows its viewport. A left click that hits
 * the Map's box collider moves the cube there. Every frame it casts a ray up from the tank against
 * its own collider and places itself 800 units high at that x and z.
 */
using UnityEngine;



public class RayTest : MonoBehaviour {

	public bool dispFlg;

	public bool tankFlg = true;

	GameObject go_cube;
	GameObject go_map;
	
	GameObject go_tank;
	
	
	float tan60 = 1.7320508f;

	// Use this for initialization
	void Start () {

		go_cube = GameObject.Find("Cube");
		
		go_map = GameObject.Find( "Map" );
		
		go_tank = GameObject.Find( "ST1_tankP_A_1" );


	}
	
	// Update is called once per frame
	void Update () {
		
		// ここから

		if( dispFlg ){
		
			float vScale = Screen.height/640.0f;
		
			float vWidth = (Screen.width)*(1.0f/vScale) - 240;
		
			// fWidth is 240 as a fraction of the screen width scaled to a 640-unit height. At
			// 1136x640 that is 240/1136 ≈ 0.211, which becomes the viewport's left edge.
			float fWidth = 240 / ((Screen.width)*(1.0f/vScale)) ;
		
			Rect r = new Rect(fWidth, 0, 1, 1);
		
			this.GetComponent<Camera>().rect= r;

		}else{
			
			this.GetComponent<Camera>().rect= new Rect(0, 0, 1, 1);

		}
		
		// ここまで
		

		Ray ray;
		RaycastHit hit;
		

		if(Input.GetMouseButtonDown(0)){
			
			ray = this.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			
			
			if(   go_map.GetComponent<BoxCollider>().Raycast(ray, out hit, 4000f) ){
				go_cube.transform.localPosition = new Vector3( hit.point.x, 25.0f , hit.point.z );
			}			

		}
		

		float X_offset;
		
		if( tankFlg ){
			X_offset = -200;
		}else{
			X_offset = 0;
		}

		// The direction (0, tan60, -1) rises 60 degrees above the horizontal while heading toward
		// negative z.
		ray = new Ray( go_tank.transform.position ,
		              new Vector3(0.0f, tan60, -1f) );

		Debug.DrawRay(ray.origin, ray.direction, Color.green );



		if( this.GetComponent<Collider>().Raycast(ray, out hit, 4000f) ){
			this.transform.localPosition = new Vector3( hit.point.x + X_offset, 800.0f , hit.point.z );
		}
			
	}
}
