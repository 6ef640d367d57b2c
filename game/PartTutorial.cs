/*
 * Runs the tutorial scene: four page images browsed with previous and next buttons, between a
 * fade-in and a fade-out that returns to the stage select scene. Only the image at g_ImagePage is
 * active at a time, and a page button is greyed with a half tint when no page lies in its
 * direction. Start also reuses or creates the persistent SoundBase, starts the Select BGM and
 * picks the title texture by the language suffix.
 */
using UnityEngine;

public class PartTutorial : MonoBehaviour
{
    private enum State
    {
        ST_START,
        ST_WAIT,
        ST_END,
    };
    private State g_State;

    /// <summary>
    /// Index into g_Image, kept from 0 to 3 by the page button checks.
    /// </summary>
    private int g_ImagePage;
    private GameObject[] g_Image = new GameObject[4];

    private float g_FadeAlpha;
    private GameObject g_FadeTex;

    private string g_NextPart;

    private GameObject g_GuiCamera;

    /// <summary>
    /// Shows the page at g_ImagePage and hides the other three; all four objects must have been
    /// found in Start, because a null entry would throw here.
    /// </summary>
    private void TurnPage()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == g_ImagePage)
            {
                g_Image[i].SetActive(true);
            }
            else
            {
                g_Image[i].SetActive(false);
            }
        }
    }

    private void GuiMove()
    {
        float add = ((640 / (float)Screen.height) - 1) * Screen.width / 2f;
        float ss = (Screen.width - 960) / 2f;
        this.transform.localPosition = new Vector3(add + ss, 0, 0);
    }

    // Use this for initialization
    private void Start()
    {
        g_FadeAlpha = 1;
        g_FadeTex = GameObject.Find("COMN_FadeBg_1");

        g_GuiCamera = GameObject.Find("GUI_Camera");

        g_Image[0] = GameObject.Find("TR1_MainImage_1");
        g_Image[1] = GameObject.Find("TR1_MainImage_2");
        g_Image[2] = GameObject.Find("TR1_MainImage_3");
        g_Image[3] = GameObject.Find("TR1_MainImage_4");

        g_ImagePage = 0;
        TurnPage();
        // Page 0 has no previous page, so the previous button starts greyed at half tint.
        GameObject.Find("TR1_PageBtn_1").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1.0f));

        GameObject soundBase = GameObject.Find("SoundBase");
        if (soundBase == null)
        {
            soundBase = (GameObject)Instantiate(Resources.Load("Prefabs/SoundBase"), new Vector3(0, 0, 0), Quaternion.identity);
            soundBase.name = "SoundBase";
        }
        // Kept across scene loads, and parented to the Camera so it sits at the camera position
        // while this scene runs.
        DontDestroyOnLoad(soundBase);
        soundBase.transform.parent = GameObject.Find("Camera").transform;
        soundBase.transform.localPosition = new Vector3(0, 0, 0);
        MANAGE_SOUND.MgrSound.PlayBgm( "Select", 97160, 0 );

        GDATA.g_Data.SetCameraState();

        GameObject topTitle = GameObject.Find("TR1_UI_TopTitle_1");
        MeshRenderer modelRendererL = (MeshRenderer)topTitle.GetComponent(typeof(MeshRenderer));
        modelRendererL.sharedMaterial.SetTexture("_MainTex", (Texture)Resources.Load("Texture/TR1_UI_Texture_1" + GDATA.g_Data.m_Language));
    }

    // Update is called once per frame
    private void Update()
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
                }
                g_FadeTex.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, g_FadeAlpha));
                break;

            // 入力待ち
            case State.ST_WAIT:
                // Escape is checked as held, and the break skips the tap checks below for this
                // frame; the BGM is not stopped on this exit.
                if (Input.GetKey(KeyCode.Escape))
                {
                    MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
                    g_NextPart = "004_StageSelect";
                    g_State = State.ST_END;
                    break;
                }
            
                RaycastHit hit;
                if (MANAGE_INPUT.ManageInput.GetInputDownHit(g_GuiCamera, out hit))
                {
                    // TR1_PageBtn_1 steps back one page and TR1_PageBtn_2 steps forward one page.
                    if (hit.transform.gameObject.name == "TR1_PageBtn_1")
                    {
                        // The guard skips the sound and tint change when already on the first
                        // page; the Min clamp is only a second bound.
                        if (g_ImagePage > 0)
                        {
                            g_ImagePage = Method.ClassMethod.Min(g_ImagePage - 1, 0);
                            TurnPage();
                            MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
                            // Landing on the first page greys the previous button again, and the
                            // next button is set back to full tint on every backward step.
                            if (g_ImagePage == 0)
                            {
                                GameObject.Find("TR1_PageBtn_1").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1.0f));
                            }
                            GameObject.Find("TR1_PageBtn_2").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 1.0f));
                        }
                    }
                    else if (hit.transform.gameObject.name == "TR1_PageBtn_2")
                    {
                        // Mirrors the previous button: no sound or tint change on the last page,
                        // and the previous button is set back to full tint after each forward
                        // step.
                        if (g_ImagePage < 3)
                        {
                            g_ImagePage = Method.ClassMethod.Max(g_ImagePage + 1, 3);
                            TurnPage();
                            MANAGE_SOUND.MgrSound.PlaySe("SE_cursor");
                            // Reaching page 3, the last one, greys the next button.
                            if (g_ImagePage == 3)
                            {
                                GameObject.Find("TR1_PageBtn_2").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1.0f));
                            }
                            GameObject.Find("TR1_PageBtn_1").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 1.0f));
                        }
                    }
                    else if (hit.transform.gameObject.name == "TR1_UI_BackBtnText_1")
                    {
                        // The back button leaves for stage select with the cancel sound and, as
                        // with Escape, keeps the BGM playing.
                        g_NextPart = "004_StageSelect";
                        g_State = State.ST_END;
                        MANAGE_SOUND.MgrSound.PlaySe("SE_cancel");
                    }

                    else if (Input.GetKey(KeyCode.Escape))
                    {
                        g_NextPart = "004_StageSelect";
                            g_State = State.ST_END;
                            MANAGE_SOUND.MgrSound.StopBgm( 10 );
                            MANAGE_SOUND.MgrSound.PlaySe("SE_set");
                        }
                    }
                break;

            // 終了処理
            case State.ST_END:
                // The fade-out mirrors the fade-in: about 40 frames from 0 to 1, then SoundBase is
                // detached to the root and the stage select scene is loaded.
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
