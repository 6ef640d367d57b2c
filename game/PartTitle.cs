/*
 * Runs the title menu scene. Start fades in from an opaque overlay, picks a language suffix from
 * the saved or system language, loads clear data from save once per run, lays out two or three
 * menu buttons depending on existing progress, attaches SoundBase to the camera and swaps the logo
 * texture. Update is a three-state machine sharing g_FadeAlpha: fade in, wait for a button tap or
 * Escape, then fade out and load the chosen scene.
 */
using UnityEngine;
using MANAGE_INPUT;
using MANAGE_SAVE;
using MANAGE_SOUND;

public class PartTitle : MonoBehaviour
{
    private float g_FadeAlpha;
    private GameObject g_FadeTex;
    private GameObject g_Camera;
    private string g_NextPart;
    /// <summary>
    /// Static, so it survives reloads of this scene within one run; clear data is read from save
    /// only on the first Start.
    /// </summary>
    private static bool InitFlg = false;

    private enum State
    {
        ST_START,
        ST_WAIT,
        ST_END
    };
    /// <summary>
    /// Moves only forward, from ST_START to ST_WAIT to ST_END, and ST_END ends by loading another
    /// scene.
    /// </summary>
    private State g_State;

    // Use this for initialization
    void Start()
    {
        // Fade.csÅÐï·­µÄ¢é?óªÊÆæÂ.
        g_FadeAlpha = 1.0f;
        g_FadeTex = GameObject.Find("COMN_FadeBg_1");
        g_FadeTex.GetComponent<Renderer>().enabled = true;
        g_Camera = GameObject.Find("GUI_Camera");

        g_State = State.ST_START;

        // ÊæÂ?üÉÚÝ
        Application.targetFrameRate = 60;

        // An empty result is treated as no saved setting; the system language name is then saved,
        // so later runs take the else branch.
        string lang = ManageSave.Load_S("LanguageSetting");  // ¾????Aü[Ä??
        if (lang == string.Empty)
        {
            print("Not found language Setting");
            lang = Application.systemLanguage.ToString();
            ManageSave.Save("LanguageSetting", lang);  // ¾????Aü[Ä?ûðIXg
        }
        else {
            print("language Setting is(" + lang + ")");
        }
        // Only "Japanese" gives the empty suffix; every other value, including unknown ones, gives
        // "_en", which is appended to resource paths such as the logo texture below.
        if (lang == "Japanese")
        {
            GDATA.g_Data.m_Language = "";  // ¾?¢ÌêÍbv¨ç?DtH??
        }
        else
        {
            GDATA.g_Data.m_Language = "_en";
        }

        // [óÉêÂãJnîí?üÉ·éÝè 
        if (!InitFlg)
        {
            InitFlg = true;
            GDATA.g_Data.InitGroubalData();  // ZbeB?O?[oðú»D
            // É?tñ­®????Hü[Äºsá¤éEEE
            for (int i = 1; i < GDATA.g_Data.MISSION_MAX; i++)
            {
                for (int j = 1; j < GDATA.g_Data.STAGE_MAX; j++)
                {
                    // Builds a two-digit, zero-padded key per mission and stage, e.g. i=3, j=12
                    // gives "03_12". Index 0 on both axes is never loaded here.
                    string key = "" + i / 10 + i % 10 + "_" + j / 10 + j % 10;
                    GDATA.g_Data.ClearData[i, j] = ManageSave.Load_I(key);
                }
            }
        }

        // Zü[uf[^iéªèQÆµðVktðú?¤« 
        bool isExistSave = false;
        // Column 0 of each mission row is used as a stage index; progress counts as existing if
        // the stage it names is nonzero for any mission.
        for (int i = 1; i < GDATA.g_Data.MISSION_MAX; i++)
        {
            if (GDATA.g_Data.ClearData[i, GDATA.g_Data.ClearData[i, 0]] != 0)
            {
                isExistSave = true;
            }
        }

        // With progress, all three buttons keep their scene positions. Otherwise button 3 is
        // hidden and buttons 1 and 2 are moved onto one row at x=96 and x=-96, with text at depth
        // 4 and its background at depth 2.
        if (isExistSave)
        {
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnBg_1", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnBg_2", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnBg_3", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnText_1", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnText_2", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnText_3", true);
        }
        else
        {
            GameObject.Find("B1_UI_MenuBtnBg_1").transform.localPosition = new Vector3(96, -152, 2);
            GameObject.Find("B1_UI_MenuBtnText_1").transform.localPosition = new Vector3(96, -152, 4);
            GameObject.Find("B1_UI_MenuBtnBg_2").transform.localPosition = new Vector3(-96, -152, 2);
            GameObject.Find("B1_UI_MenuBtnText_2").transform.localPosition = new Vector3(-96, -152, 4);

            Method.ClassMethod.SetVisible("B1_UI_MenuBtnBg_1", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnBg_2", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnBg_3", false);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnText_1", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnText_2", true);
            Method.ClassMethod.SetVisible("B1_UI_MenuBtnText_3", false);
        }

        // SEüÔêÂÃpü[ÄðJ??®¯éB 
        GameObject sounder = GameObject.Find("SoundBase");
        // Created only if the logo scene did not already leave one behind.
        if (sounder == null)
        {
            sounder = (GameObject)Instantiate(Resources.Load("Prefabs/SoundBase"), new Vector3(0, 0, 0), Quaternion.identity);
            sounder.name = "SoundBase";
        }
        DontDestroyOnLoad(sounder);
        // Attached to Camera at its origin; ST_END detaches it again before leaving the scene.
        sounder.transform.parent = GameObject.Find("Camera").transform;
        sounder.transform.localPosition = new Vector3(0, 0, 0);

        // ?êJnÌJÆ^[Z?û æ¾ 
        GDATA.g_Data.SetCameraState();

        // ²°ApÉÆR[ul
        GameObject logoImage = GameObject.Find("B1_UI_GameLogo_1");
        // Changing sharedMaterial alters the material asset for every renderer using it. The path
        // takes the language suffix, e.g. "Texture/B1_UI_Texture_1_en".
        MeshRenderer renderer = (MeshRenderer)logoImage.GetComponent(typeof(MeshRenderer));
        renderer.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/B1_UI_Texture_1" + GDATA.g_Data.m_Language));

        //AdMobÌh?¤JnED 
        AdsMngr.RequestInterstitial();

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, whatever the state.
        MgrSound.Exec();

        switch (g_State)
        {
            case State.ST_START:
                // Drops 0.025 per frame from 1, so the fade-in takes about 40 frames. The tint is
                // set after the check, so 0 is written before the overlay stays hidden.
                g_FadeAlpha -= 0.025f;
                if (g_FadeAlpha <= 0)
                {
                    g_FadeAlpha = 0;
                    // ®æðs? 
                    g_State = State.ST_WAIT;
                    MgrSound.PlayBgm("Opening", 82838, 0);
                    g_FadeTex.GetComponent<Renderer>().enabled = false;
                }
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 1f, 1f, g_FadeAlpha));
                break;
            case State.ST_WAIT:
                // Checked before taps, so Escape quits even when a button is hit in the same
                // frame.
                if (Input.GetKey(KeyCode.Escape))
                { // AndroidÌßÉ 
                    Application.Quit();
                    return;
                }

                RaycastHit hitInfo;
                // Only a hit on an object named as one of the three button backgrounds causes a
                // transition; any other hit leaves the state at ST_WAIT. Each choice stores the
                // target scene, stops the BGM and plays the SE.
                if (ManageInput.GetInputDownHit(g_Camera, out hitInfo))//mrtEs×ð©×ý·éED
                {
                    if (hitInfo.transform.gameObject.name == "B1_UI_MenuBtnBg_1")
                    {
                        // Jn¨NbvL?ÉvC[Ú® 
                        g_NextPart = "003_MissionSelect";
                        g_State = State.ST_END;
                        MgrSound.StopBgm(15);  // ³ªÄâ
                        MgrSound.PlaySe("SE_set");
                    }
                    else if (hitInfo.transform.gameObject.name == "B1_UI_MenuBtnBg_2")
                    {
                        // ªÉD
                        g_NextPart = "007_Option";
                        g_State = State.ST_END;
                        MgrSound.StopBgm(15);  // ³ªÄâ
                        MgrSound.PlaySe("SE_set");
                    }
                    else if (hitInfo.transform.gameObject.name == "B1_UI_MenuBtnBg_3")
                    {
                        // Ghbgt[¨^CgÖÚ® 
                        g_NextPart = "008_Credit";
                        g_State = State.ST_END;
                        MgrSound.StopBgm(15);  // ³ªÄâ
                        MgrSound.PlaySe("SE_set");
                    }
                }
                break;
            case State.ST_END:
                // Re-enabled because ST_START turned it off; alpha climbs 0.025 per frame back to
                // 1 over about 40 frames.
                g_FadeTex.GetComponent<Renderer>().enabled = true;
                g_FadeAlpha += 0.025f;
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1.0f, 1f, 1f, g_FadeAlpha));
                if (g_FadeAlpha >= 1.0f)
                {
                    // SoundBase is detached from Camera first so that, as a root object marked
                    // DontDestroyOnLoad, it survives the scene change instead of being destroyed
                    // with Camera.
                    GameObject sounder = GameObject.Find("SoundBase");
                    sounder.transform.parent = null;

                    g_FadeAlpha = 1;
                    // ÄJn½Êðâ¤?ûÉÚÝ 
                    Application.LoadLevel(g_NextPart);
                }
                break;
        }
    }
}
