/*
 * Logs the time of each screen press and whether a ray from the press point through a camera hits
 * any collider, to test touch and click picking. Start prefers the GUI_Camera object and falls
 * back to Main Camera.
 */
using UnityEngine;

public class ColliderTest : MonoBehaviour {
    GameObject cam;

    // Use this for initialization
    void Start () {
        cam = GameObject.Find( "GUI_Camera" );

        //それでもNullだったら
        if( cam == null ) {
            cam = GameObject.Find( "Main Camera" );
        }
    }
    
    // Update is called once per frame
    void Update () {
        //画面上に何か触っているか
        if( Input.touchCount >= 1 || Input.GetMouseButtonDown(0) ) {
            print( "Touch " + Time.realtimeSinceStartup );
            Vector3 touch = Vector3.zero;

            //新しいタッチが見つかった
            if( Input.touchCount >= 1 ) {
                // The touch count test holds on every frame a finger stays down, not only on the
                // frame it lands, so a held touch logs and casts every frame; a mouse press logs
                // only on its first frame.
                touch = Input.GetTouch(0).position;
            }
            //タッチではなくマウスで押した
            else if( Input.GetMouseButtonDown(0) ) {
                touch = Input.mousePosition;
            }

            //画面の座標を元にレイを作る
            Ray ray = cam.GetComponent<Camera>().ScreenPointToRay( touch );

            //レイがオブジェクトとぶつかっていたか
            RaycastHit hit;
            if( Physics.Raycast( ray, out hit ) ) {
                print( "hit " + Time.realtimeSinceStartup );
            }
        }
    }

    void OnMouseDown()
    {
    }
}
