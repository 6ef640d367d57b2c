/*
 * Steps a set of stage message UI objects through their animations, one step per left mouse click,
 * to preview them. Start finds the objects by name and puts the intro messages into their Init
 * pose. Each click then plays the clips picked by a click counter taken modulo 7, so the seven
 * steps repeat in order.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour {
    GameObject go1,go2,go3,go4,go5,go6,go7,go8,go9;
    int anim;
    bool animFlg;

    // Use this for initialization
    void Start () {
        go1 = GameObject.Find( "ST1_UI_GameMes_STAGE_1" );
        go2 = GameObject.Find( "ST1_UI_GameMes_Num_0_1" );
        go3 = GameObject.Find( "ST1_UI_GameMes_Num_0_2" );
        go4 = GameObject.Find( "ST1_UI_GameMes_STAGECLEAR_1" );
        go5 = GameObject.Find( "ST1_UI_GameMes_Line_1" );
        go6 = GameObject.Find( "ST1_UI_GameMes_Clear_1" );
        go7 = GameObject.Find( "ST1_UI_GameMes_READY_1" );
        go8 = GameObject.Find( "ST1_UI_GameMes_PAUSE_1" );
        go9 = GameObject.Find( "ST1_UI_GameMes_GAMEOVER_1" );

        // Only the intro messages are reset here; the clear, pause and game over objects keep
        // whatever pose they load with until their own step plays.
        go1.GetComponent<Animation>().Play("Init");
        go2.GetComponent<Animation>().Play("Init");
        go3.GetComponent<Animation>().Play("Init");
        go7.GetComponent<Animation>().Play("Init");
        anim = 0;
        animFlg = false;
    }
    
    // Update is called once per frame
    void Update () {
        if( Input.GetMouseButtonDown(0) ) {
            // Step order: 0 intro, 1 pause shown, 2 pause hidden, 3 stage clear, 4 clear messages
            // back to Init, 5 game over, 6 game over back to Init.
            if( (anim % 7) == 0 ) {
                go1.GetComponent<Animation>().Play("Start");
                go2.GetComponent<Animation>().Play("Start");
                go3.GetComponent<Animation>().Play("Start");
                go7.GetComponent<Animation>().Play("Start");
            }
            else if( (anim % 7) == 1 ) {
                go8.GetComponent<Animation>().Play("Start");
            }
            else if( (anim % 7) == 2 ) {
                go8.GetComponent<Animation>().Play("End");
            }
            else if( (anim % 7) == 3 ) {
                go1.GetComponent<Animation>().Play("Clear");
                go2.GetComponent<Animation>().Play("Clear");
                go3.GetComponent<Animation>().Play("Clear");
                go4.GetComponent<Animation>().Play("Clear");
                go5.GetComponent<Animation>().Play("Clear");
                go6.GetComponent<Animation>().Play("Clear");
            }
            else if( (anim % 7) == 4 ) {
                go1.GetComponent<Animation>().Play("Init");
                go2.GetComponent<Animation>().Play("Init");
                go3.GetComponent<Animation>().Play("Init");
                go4.GetComponent<Animation>().Play("Init");
                go5.GetComponent<Animation>().Play("Init");
                go6.GetComponent<Animation>().Play("Init");
            }
            else if( (anim % 7) == 5 ) {
                go9.GetComponent<Animation>().Play("Start");
            }
            else if( (anim % 7) == 6 ) {
                go9.GetComponent<Animation>().Play("Init");
            }
            // Advanced once per click; the eighth click gives anim 7, and 7 % 7 = 0 replays the
            // intro step.
            anim++;
        }
    }
}
