/*
 * Shows the logo scene for a fixed number of frames while making sure a persistent SoundBase
 * object exists, then loads the 002_Title scene once a per-frame counter value reaches 1.
 */
using UnityEngine;

public class PartLogo : MonoBehaviour
{
    private float g_FadeAlpha;
    private GameObject g_FadeTex;

    private int state;
    private int count;

    // Use this for initialization
    void Start()
    {
        g_FadeAlpha = 0;
        g_FadeTex = GameObject.Find("COMN_FadeBg_1");

        state = 0;
        count = 0;

        // SEüÔêÂÃpü[ÄðJ??®¯éB 
        GameObject sounder = GameObject.Find("SoundBase");
        if (sounder == null)
        {
            // The prefab is instantiated only when no object named SoundBase is already present,
            // so repeated visits do not create duplicates.
            sounder = (GameObject)Instantiate(Resources.Load("Prefabs/SoundBase"), new Vector3(0, 0, 0), Quaternion.identity);
            sounder.name = "SoundBase";
        }
        // Kept across scene loads so the title scene's Find call can pick it up.
        DontDestroyOnLoad(sounder);
    }

    // Update is called once per frame
    void Update()
    {
        // Rises 0.025 per frame from 0, so the title scene loads after about 40 frames.
        g_FadeAlpha += 0.025f;
        if (g_FadeAlpha >= 1.0f)
        {
            g_FadeAlpha = 1;
            // HOME½ÊÉÚ® 
            Application.LoadLevel("002_Title");
        }
    }
}
