/*
 * Runs the credits scene as a three-state machine: fade the cover texture out, wait while the
 * credit animation plays, then fade it back in and load the title scene. Start sets up the fade,
 * starts the Credit animation and the ending BGM, and makes sure a persistent SoundBase object
 * exists. The wait state ends on Escape, on a tap on the back button, or when the animation
 * finishes.
 */
using UnityEngine;

public class PartCredit : MonoBehaviour
{
    private enum State
    {
        ST_START,
        ST_WAIT,
        ST_END,
    };
    /// <summary>
    /// Not set in Start, so it begins at its default value, ST_START.
    /// </summary>
    private State g_State;

    private float g_FadeAlpha;
    private GameObject g_FadeTex;
    private GameObject g_GuiCamera;
    private GameObject g_AnimeObj;

    private string g_NextPart;

    // Use this for initialization
    void Start()
    {
        g_FadeAlpha = 1;
        g_FadeTex = GameObject.Find("COMN_FadeBg_1");
        g_GuiCamera = GameObject.Find("GUI_Camera");

        g_AnimeObj = GameObject.Find("SR1_UI_Credit_1");

        g_AnimeObj.GetComponent<Animation>().Play("Credit");

        GameObject soundBase = GameObject.Find("SoundBase");

        if (soundBase == null)
        {
            soundBase = (GameObject)Instantiate(Resources.Load("Prefabs/SoundBase"), new Vector3(0, 0, 0), Quaternion.identity);
            soundBase.name = "SoundBase";
        }
        // Kept across scene loads so the music can carry on; an instance left by an earlier scene
        // is reused instead of loading the prefab again.
        DontDestroyOnLoad(soundBase);
        soundBase.transform.parent = GameObject.Find("Camera").transform;
        soundBase.transform.localPosition = new Vector3(0, 0, 0);
        MANAGE_SOUND.MgrSound.PlayBgm("Ending", 88798, 0);

        GDATA.g_Data.SetCameraState();
    }

    // Update is called once per frame
    void Update()
    {
        // The sound manager is stepped every frame, whatever the state.
        MANAGE_SOUND.MgrSound.Exec();
        switch (g_State)
        {
            // 開始処理
            case State.ST_START:
                // Alpha falls by 0.025 a frame, so the cover clears in about 40 frames; the clamp
                // keeps it from going below zero.
                g_FadeAlpha -= 0.025f;
                if (g_FadeAlpha <= 0)
                {
                    g_FadeAlpha = 0;
                    g_State = State.ST_WAIT;
                }
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, g_FadeAlpha));
                break;

            // 入力待ち
            case State.ST_WAIT:
                if (Input.GetKey(KeyCode.Escape))
                {
                    g_NextPart = "002_Title";
                    g_State = State.ST_END;
                    MANAGE_SOUND.MgrSound.StopBgm( 40 );
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
                }
                else
                {
                    RaycastHit hit;
                    if (MANAGE_INPUT.ManageInput.GetInputDownHit(g_GuiCamera, out hit))
                    {
                        print( "HIT" );
                        if (hit.transform.gameObject.name == "C1_UI_BackBtnText_1")
                        {
                            g_NextPart = "002_Title";
                            g_State = State.ST_END;
                            MANAGE_SOUND.MgrSound.StopBgm( 40 );
                            MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
                            // Leaving the switch here skips the animation-end check for this
                            // frame.
                            break;
                        }
                    }
                    // Reaching the end of the credits returns to the title without the cancel
                    // sound.
                    if (!g_AnimeObj.GetComponent<Animation>().isPlaying)
                    {
                        g_NextPart = "002_Title";
                        g_State = State.ST_END;
                        MANAGE_SOUND.MgrSound.StopBgm( 40 );
                    }
                }
                break;

            // 終了処理
            case State.ST_END:
                g_FadeAlpha += 0.025f;
                if (g_FadeAlpha >= 1)
                {
                    // SoundBase is moved back to the scene root before the load, so it no longer
                    // follows the Camera it was parented to in Start.
                    GameObject.Find("SoundBase").transform.parent = null;
                    g_FadeAlpha = 1;
                    Application.LoadLevel(g_NextPart);
                }
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, g_FadeAlpha));
                break;
        }
    }
}
