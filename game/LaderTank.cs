/*
 * Each frame, moves ST1_tankE_A_2 to ST1_tankE_A_1's world X and Z at local height -1500 and
 * copies its rotation.
 */
using UnityEngine;

public class LaderTank : MonoBehaviour{

	private GameObject gom = null;
	private GameObject goc = null;
	
	void Start(){
		
		gom = GameObject.Find("ST1_tankE_A_1");
		goc = GameObject.Find("ST1_tankE_A_2");
	}
	void Update(){
		Vector3 v3 = gom.transform.position;
		Quaternion q = gom.transform.rotation;
		goc.transform.localPosition = new Vector3(v3.x, -1500f ,v3.z);
		goc.transform.rotation = q;
	}
}
