using UnityEngine;

public class ST1_GUI_Test_1 : MonoBehaviour {


	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
		
		// ここから

		float vScale = Screen.height/640.0f;
		
		// Virtual width for a 640-unit-high layout; the object is centred at half of it and at y
		// 320.
		float vWidth = (Screen.width)*(1.0f/vScale);
		
		float fWidth = vWidth / 2.0f;
		
		this.transform.localPosition = new Vector3( fWidth, 320.0f, 0.0f );

		
	}
}
