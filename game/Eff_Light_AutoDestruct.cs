/*
 * Destroys its GameObject once the attached Animation is no longer playing its default clip,
 * checking on one frame in twenty.
 */
using UnityEngine;

public class Eff_Light_AutoDestruct : MonoBehaviour{
	
	int check = 0;
	void Awake(){
		check = 0;
	}
	// Update is called once per frame
	void Update () {
		check++;
		check %= 20;
	}
	void LateUpdate(){
		if (check == 0) {
			if(!this.GetComponent <Animation>().IsPlaying(this.GetComponent <Animation>().clip.name)){			
				Destroy(this.gameObject);
			}
		}
	}
}
