/*
 * Merges scattered UI background and icon meshes into two combined meshes when a second finger
 * taps the middle of the right screen edge, so nine pieces are drawn by two renderers. Start finds
 * the six background pieces, the three icon pieces and the holder objects UI1 and UI2 by name, and
 * the merge runs at most once.
 */
using UnityEngine;

public class DrawCallTest_1 : MonoBehaviour {
    GameObject UI1;
    GameObject UI2;

    GameObject[] go1 = new GameObject[6];
    GameObject[] go2 = new GameObject[3];

    bool CombineFlg = true;//一回だけにする
    
    // Use this for initialization
    void Start () {
        go1[0] = GameObject.Find( "ST1_UI_Bg_1" );
        go1[1] = GameObject.Find( "ST1_UI_ChargeBg_1" );
        go1[2] = GameObject.Find( "ST1_UI_LifeBg_1" );
        go1[3] = GameObject.Find( "ST1_UI_LadarBg_1" );
        go1[4] = GameObject.Find( "ST1_UI_LadarText_1" );
        go1[5] = GameObject.Find( "ST1_UI_Pause_1" );

        go2[0] = GameObject.Find( "ST1_UI_ChargeTank_1" );
        go2[1] = GameObject.Find( "ST1_UI_ChargeText_1" );
        go2[2] = GameObject.Find( "ST1_UI_LifeHeart_1" );

        UI1 = GameObject.Find( "UI1" );
        UI2 = GameObject.Find( "UI2" );
    }
    
    // Update is called once per frame
    void Update () {
        int r = 80;
        if( Input.touchCount >= 2 ) {
            if( Input.touches[1].phase == TouchPhase.Began && CombineFlg ) {
                Vector2 va = Input.touches[1].position;

                // The tap zone is the rightmost 80 pixels, 80 pixels tall around the vertical
                // centre; on a 960 by 640 screen that is x from 880 and y from 280 to 360.
                if( va.x >= ( Screen.width - r ) && va.y >= ( Screen.height / 2 - r / 2 ) && va.y <= ( Screen.height / 2 + r / 2 ) ) {
                    print( "Tap2 to RightBottom" );

                    print( "Combine" );
                    CombineFlg = false;
                    CombineInstance[] cm = new CombineInstance[6];
                    for( int i = 0; i <= 5; i++ ) {
                        cm[i].mesh = go1[i].GetComponent<MeshFilter>().sharedMesh;
                        // Each piece's local-to-world matrix is baked into the combined vertices,
                        // so the result sits in world space and UI1's own transform is applied on
                        // top of it.
                        cm[i].transform = go1[i].GetComponent<Transform>().localToWorldMatrix;
                        go1[i].active = false;
                    }
                    Mesh ms_A = new Mesh();
                    // With default arguments the pieces merge into one submesh, which is drawn
                    // with UI1's material only.
                    ms_A.CombineMeshes( cm );
                    UI1.GetComponent<MeshFilter>().mesh.Clear();
                    UI1.GetComponent<MeshFilter>().mesh = ms_A;
                    UI1.active = true;

                    CombineInstance[] cm2 = new CombineInstance[3];
                    for( int i = 0; i <= 2; i++ ) {
                        cm2[i].mesh = go2[i].GetComponent<MeshFilter>().sharedMesh;
                        cm2[i].transform = go2[i].GetComponent<Transform>().localToWorldMatrix;
                        go2[i].active = false;
                    }
                    Mesh ms_B = new Mesh();
                    ms_B.CombineMeshes( cm2 );
                    UI2.GetComponent<MeshFilter>().mesh.Clear();
                    UI2.GetComponent<MeshFilter>().mesh = ms_B;
                    UI2.active = true;

                }
            }

            else if( Input.touches[1].phase == TouchPhase.Began && !CombineFlg ) {
            }
        }
    }
}
