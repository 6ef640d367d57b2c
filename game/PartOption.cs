/*
 * Runs the options scene, whose only setting is the display language, as a fade-in, input and
 * fade-out state machine. The language lives in GDATA.g_Data.m_Language as a resource suffix,
 * either empty or _en. g_Laguage holds the matching name, which is saved under LanguageSetting
 * when the back button is pressed. The scene expects a SoundBase object from an earlier scene,
 * since none is created here.
 */
using UnityEngine;

public class PartOption : MonoBehaviour
{
    private enum State
    {
        ST_START,
        ST_WAIT,
        ST_END,
    };
    private State g_State;

    private float g_FadeAlpha;
    private GameObject g_FadeTex;
    private GameObject g_GuiCamera;
    
    private string g_NextPart;
    private string g_Laguage;

    // Use this for initialization
    void Start()
    {
        g_FadeAlpha = 1;
        g_FadeTex = GameObject.Find("COMN_FadeBg_1");
        g_GuiCamera = GameObject.Find("GUI_Camera");
        // Shifts the UI root sideways for screen heights other than 640: at 480 pixels, wari = 640
        // / 480 - 1 = 0.333 and suuti = 160.
        float wari = (640 / (float)Screen.height) - 1;
        float suuti = 480 * wari;

        GameObject.Find("OP1_UI_1").transform.localPosition = new Vector3( suuti, 0, 0 );
        Method.ClassMethod.SetVisible("OP1_UI_Arrow_U_1", false);
        Method.ClassMethod.SetVisible("OP1_UI_Arrow_D_1", false);

        // Any value other than empty or _en leaves g_Laguage null and the button text mesh
        // unchanged.
        if (GDATA.g_Data.m_Language == string.Empty)
        {
            g_Laguage = "Japanese";
            Method.ClassMethod.MeshCopy(GameObject.Find("OP1_UI_ParamBtnText_1_2"), "OP1_Model/OP1_UI_ParamBtnText_1_2_1");
        }
        else if (GDATA.g_Data.m_Language == "_en")
        {
            g_Laguage = "English";
            Method.ClassMethod.MeshCopy(GameObject.Find("OP1_UI_ParamBtnText_1_2"), "OP1_Model/OP1_UI_ParamBtnText_1_2_2");
        }

        GDATA.g_Data.SetCameraState();

        GameObject topTitle = GameObject.Find("OP1_UI_TopTitle_1");
        MeshRenderer modelRendererL = (MeshRenderer)topTitle.GetComponent(typeof(MeshRenderer));
        // Picks the title texture by the language suffix; it is set on the shared material and is
        // not reloaded when the language is toggled later in this scene.
        modelRendererL.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/OP1_UI_Texture_1" + GDATA.g_Data.m_Language));
    }

    // Update is called once per frame
    void Update()
    {
        MANAGE_SOUND.MgrSound.Exec();
        switch (g_State)
        {
            // 開始処理
            case State.ST_START:
                g_FadeAlpha -= 0.025f;
                if (g_FadeAlpha <= 0)
                {
                    g_FadeAlpha = 0;
                    g_State = State.ST_WAIT;

                    // Unlike the credit and tutorial scenes, the BGM starts only once the fade-in
                    // has finished.
                    MANAGE_SOUND.MgrSound.PlayBgm("Select", 97160, 0);
                }
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, g_FadeAlpha));
                break;

            // 入力待ち
            case State.ST_WAIT:
                RaycastHit hit;
                if (MANAGE_INPUT.ManageInput.GetInputDownHit(g_GuiCamera, out hit))
                {
                    if (hit.transform.gameObject.name == "OP1_UI_BackBtnText_1")
                    {
                        g_NextPart = "002_Title";
                        g_State = State.ST_END;
                        MANAGE_SOUND.MgrSound.PlaySe("SE_set");
                        // The saved value is the language name from g_Laguage, not the suffix, and
                        // it is written only on this exit.
                        MANAGE_SAVE.ManageSave.Save("LanguageSetting", g_Laguage);
                        MANAGE_SOUND.MgrSound.StopBgm( 15 );
                    }
                    else if (hit.transform.gameObject.name == "OP1_UI_ParamBtnBg_1_2")
                    {
                        MANAGE_SOUND.MgrSound.PlaySe("SE_set");
                        // Toggles between the two languages, updating the global suffix at once so
                        // later scenes use it, and swaps the button's text mesh to match.
                        if (GDATA.g_Data.m_Language == string.Empty)
                        {
                            GDATA.g_Data.m_Language = "_en";
                            g_Laguage = "English";
                            Method.ClassMethod.MeshCopy(GameObject.Find("OP1_UI_ParamBtnText_1_2"), "OP1_Model/OP1_UI_ParamBtnText_1_2_2");
                        }
                        else if (GDATA.g_Data.m_Language == "_en")
                        {
                            GDATA.g_Data.m_Language = string.Empty;
                            g_Laguage = "Japanese";
                            Method.ClassMethod.MeshCopy(GameObject.Find("OP1_UI_ParamBtnText_1_2"), "OP1_Model/OP1_UI_ParamBtnText_1_2_1");
                        }
                    }
                }
                break;

            // 終了処理
            case State.ST_END:
                // Fades the cover back in over about 40 frames before the scene load.
                g_FadeAlpha += 0.025f;
                if (g_FadeAlpha >= 1)
                {
                    GameObject.Find("SoundBase").transform.parent = null;
                    g_FadeAlpha = 1;
                    Application.LoadLevel(g_NextPart);
                }
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, g_FadeAlpha));
                break;
        }
    }
}
