using UnityEngine;

public class TestGameManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Halves game time for the whole game; it persists until something else changes it.
		Time.timeScale = 1.0f / 2.0f;

	}
	
	// Update is called once per frame
	void Update () {

	
	
	}

}
