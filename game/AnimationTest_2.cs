/*
 * Previews the five letters of the READY message: Start puts each letter object into its Init
 * pose, and a left click plays Start on all five at once.
 */
using UnityEngine;

public class AnimationTest_2 : MonoBehaviour {
    GameObject go1,go2,go3,go4,go5;
    int anim;
    bool animFlg;

    // Use this for initialization
    void Start () {
        go1 = GameObject.Find( "ST1_UI_GameMes_READY_R_1" );
        go2 = GameObject.Find( "ST1_UI_GameMes_READY_E_1" );
        go3 = GameObject.Find( "ST1_UI_GameMes_READY_A_1" );
        go4 = GameObject.Find( "ST1_UI_GameMes_READY_D_1" );
        go5 = GameObject.Find( "ST1_UI_GameMes_READY_Y_1" );
        go1.GetComponent<Animation>().Play("Init");
        go2.GetComponent<Animation>().Play("Init");
        go3.GetComponent<Animation>().Play("Init");
        go4.GetComponent<Animation>().Play("Init");
        go5.GetComponent<Animation>().Play("Init");
        anim = 0;
        animFlg = false;
    }
    
    // Update is called once per frame
    void Update () {
        if( Input.GetMouseButtonDown(0) ) {
            // anim is never changed from 0, so this branch matches on every click and each click
            // calls Start on all five letters again.
            if( (anim % 7) == 0 ) {
                go1.GetComponent<Animation>().Play("Start");
                go2.GetComponent<Animation>().Play("Start");
                go3.GetComponent<Animation>().Play("Start");
                go4.GetComponent<Animation>().Play("Start");
                go5.GetComponent<Animation>().Play("Start");
            }
        }
    }
}
