/*
 * Each frame turns this object to face ParentObject, falling back to the object named Main Camera
 * if none was assigned, then adds ConstrainOffset as an extra rotation in degrees about the
 * object's own axes; if no target is found, it keeps its last rotation.
 */
using UnityEngine;

public class AimConstrain_1 : MonoBehaviour {
    public GameObject ParentObject; // ターゲットとなるゲームオブジェクト
    public Vector3 ConstrainOffset = new Vector3(0, 0, 0);

    // Use this for initialization
    void Start() {
        if (ParentObject == null) {
            ParentObject = GameObject.Find("Main Camera");
        }
    }

    // Update is called once per frame
    void Update() {
        if (ParentObject != null) {
            Transform tr = ParentObject.transform;
            gameObject.transform.LookAt(tr);
            gameObject.transform.Rotate(ConstrainOffset.x, ConstrainOffset.y, ConstrainOffset.z);
        }
    }
}
