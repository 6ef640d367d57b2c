/*
 * Destroys its GameObject once the attached ParticleSystem is no longer alive, checking on one
 * frame in twenty.
 */
using UnityEngine;

public class Eff_Particle_AutoDestruct : MonoBehaviour{
	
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
			if(!this.GetComponent <ParticleSystem>().IsAlive()){						
				Destroy(this.gameObject);
			}
		}
	}
}
