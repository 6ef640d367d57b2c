/*
 * Destroys a parent effect once every child effect has ended. Start caches the children by
 * position: one or two particle systems, plus an Animation on the last child. Update then checks
 * all three each frame and logs the result.
 */
using UnityEngine;

public class EffectsAutoDestruct : MonoBehaviour{
	
	int ChildCount;
	ParticleSystem eff1 = null;
	ParticleSystem eff2 = null;
	string anim = null;
	GameObject[] go;
	void Start () {
		ChildCount = this.transform.childCount;
		go = new GameObject[ChildCount];
		for(int i = 0; i < ChildCount; i++){
			go[i] = this.transform.GetChild(i).gameObject;
		}
		// Only two or three children are handled; with any other count eff1 and anim stay null, so
		// destFlg1 and destFlg3 never become true.
		if(ChildCount == 3){
			eff1 = go[0].GetComponent<ParticleSystem>();
			eff2 = go[1].GetComponent<ParticleSystem>();		
			anim = go[2].GetComponent<Animation>().clip.name;
		}
		else if(ChildCount == 2){	
			eff1 = go[0].GetComponent<ParticleSystem>();
			eff2 = null;		
			anim = go[1].GetComponent<Animation>().clip.name;
		}
		print(eff1);
		print(eff2);
		print(anim);
	}

	// Update is called once per frame
	void Update () {
		bool destFlg1 = false;
		bool destFlg2 = false;
		bool destFlg3 = false;

		print("this = " + this);
	
		if(eff1 != null && !eff1.IsAlive()){
			destFlg1 = true;
		}
		if(eff2 == null || !eff2.IsAlive()){			
			destFlg2 = true;
		}
		if(anim != null && !go[ChildCount -1].GetComponent <Animation>().IsPlaying(anim)){
			destFlg3 = true;
		}
		print("destFlg1 = " + destFlg1);
		print("destFlg2 = " + destFlg2);
		print("destFlg3 = " + destFlg3);


		// All three flags must be set; with two children eff2 is null and counts as ended.
		if(destFlg1 && destFlg2 && destFlg3){			
			print("Destroy");
			Destroy(this.gameObject);
		}
	}
}
