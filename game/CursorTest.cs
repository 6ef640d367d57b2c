/*
 * Moves the ST1_UI_Cursor_A_1 object to the pointer and hides it when nothing is pressed. It reads
 * touches on Android and the left mouse button in the Windows editor; on other platforms the
 * cursor is left as it is.
 */
using UnityEngine;

public class CursorTest : MonoBehaviour {
    GameObject go;
    Transform tr;
    bool moveFlg;

    // Use this for initialization
    void Start () {
        go = GameObject.Find("ST1_UI_Cursor_A_1");
        tr = go.transform;
        moveFlg = true;
    }
    
    // Update is called once per frame
    void Update () {
        if( Application.platform == RuntimePlatform.Android ) {
            if( Input.touchCount == 1 ) {
                go.SetActiveRecursively(true);
                // Screen y is flipped to count from the top, and both axes are negated: a touch at
                // (100, 600) on a 640 pixel high screen gives (-100, -40). With two fingers the
                // second one is followed, and three or more hide the cursor.
                tr.localPosition = new Vector3(Input.GetTouch(0).position.x * -1, (Screen.height - Input.GetTouch(0).position.y) * -1, 0);
            }
            else if( Input.touchCount == 2 ) {
                go.SetActiveRecursively(true);
                tr.localPosition = new Vector3(Input.GetTouch(1).position.x * -1, (Screen.height - Input.GetTouch(1).position.y) * -1, 0);
            }
            else {
                go.SetActiveRecursively(false);
            }
        }
        else if( Application.platform == RuntimePlatform.WindowsEditor ) {
            // moveFlg starts true, so the cursor shows and follows the mouse from the first frame
            // until the first button release.
            if( Input.GetMouseButtonDown( 0 ) ) {
                moveFlg = true;
            }
            if( Input.GetMouseButtonUp( 0 ) ) {
                moveFlg = false;
            }
            if( moveFlg ) {
                go.SetActiveRecursively(true);
                Vector3 va = Input.mousePosition;
                tr.localPosition = new Vector3(va.x * -1, (Screen.height - va.y) * -1, 0);
            }
            else {
                go.SetActiveRecursively(false);
            }
        }
    }
}
