using UnityEngine;

public class C1_UI_1_Move : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        //スクリーンサイズが640で正しく表示されるように位置調整.
        float add = ((640 / (Screen.height * GDATA.g_Data.m_iPadHosei)) - 1) * (Screen.width / 2f);
        // Same correction as the tutorial, with the height scaled by m_iPadHosei first; recomputed
        // each frame so a change of screen size is picked up.
        float ss = (Screen.width - 960)/2f;
        this.transform.localPosition = new Vector3( add + ss, 0, 0 );
	}
	
}
