/*
 * Drives two clones of go1 with opposite alpha ramps to compare a shared material with a
 * per-object one. The ramp on go1's shared material reaches go1 and every clone still using that
 * material, while go2 gets its own material copy carrying 1 - alpha. The Change button freezes go2
 * at its last value until it is pressed again.
 */
using UnityEngine;

public class AlphaAnimationTest_2 : MonoBehaviour {
    float alpha;
    float alphaAdd;

    public GameObject go1;
    GameObject go2;

    Material go1m;
    Material go2m;

    bool animFlg;
    
    // Use this for initialization
    void Start () {
        alpha = 0.0f;
        alphaAdd = 0.05f;
        animFlg = true;
        go2 = (GameObject)Instantiate(go1, new Vector3( 10200, 0, 0 ),Quaternion.identity );
        Instantiate(go1, new Vector3( 10200, 200, 0 ),Quaternion.identity );

    }
    // Update is called once per frame
    void Update () {
        alpha += alphaAdd;
        if( alpha >= 1.0f ) {
            alphaAdd = -0.05f;
        }
        else if( alpha <= 0.0f ) {
            alphaAdd = 0.05f;
        }
        
        go1.GetComponent<Renderer>().sharedMaterial.SetFloat("_Alpha", alpha);

        if( animFlg ){
            go2.GetComponent<Renderer>().material.SetFloat("_Alpha", 1.0f - alpha );
        }
    }
    
    void OnGUI() {
        // The button is 120 by 60 pixels and sits 10 pixels in from the bottom-right corner, since
        // width - 130 + 120 = width - 10.
        if ( GUI.Button(new Rect(Screen.width - 130, Screen.height - 70, 120, 60), "Change")) {
            animFlg = !animFlg;
        }
    }
}
