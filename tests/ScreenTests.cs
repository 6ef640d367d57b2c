/*
 * Drives the title, options, credits and tutorial screens through frames, taps and held keys, and
 * checks which scene each asks the scene builder for, as recorded in m_Asked. Each test builds
 * only the named objects its screen looks up, with buttons placed in world units so that Tap can
 * hit them through the centred GUI camera. The music tests run MgrSound.Exec once a frame and
 * follow the two copies of a tune through looping and fade-out.
 */
using System;
using System.Linq;
using MANAGE_SOUND;
using UnityEngine;
using Xunit;

// The title, options, credits and tutorial screens, the music, and the other-apps button, each
// driven through frames with taps and keys in a scene that the test builds.
public class ScreenTests : EngineTest
{
    /// <summary>
    /// The last scene name given to Host.SceneBuilder; it stays null until a screen asks for a
    /// change.
    /// </summary>
    string m_Asked;

    public ScreenTests()
    {
        Host.SceneBuilder = name => m_Asked = name;
        Screen.width = 960;
        Screen.height = 640;
    }

    // The scene's cameras and fade: the GUI camera is orthographic, one world unit a pixel.
    static void GuiScene()
    {
        GuiCamera();
        Put("Camera", typeof(Camera));
        Put("COMN_FadeBg_1", typeof(MeshRenderer));
    }

    /// <summary>
    /// Turns a world position into a screen point by adding half the screen size, so a button at
    /// (200, -200) is tapped at (680, 120), and then runs one frame.
    /// </summary>
    static void Tap(string name)
    {
        Vector3 p = GameObject.Find(name).transform.position;
        Input.Tap(Screen.width / 2f + p.x, Screen.height / 2f + p.y);
        Host.Frame();
    }

    static void Title()
    {
        GuiScene();
        for (int i = 1; i <= 3; i++)
        {
            // Buttons 1 to 3 sit at x = -200, 0 and 200; button 3 opens credits, button 2 options
            // and button 1 the mission select.
            Button("B1_UI_MenuBtnBg_" + i, 200 * i - 400, -200);
            Put("B1_UI_MenuBtnText_" + i, typeof(MeshRenderer));
        }
        Put("B1_UI_GameLogo_1", typeof(MeshRenderer));
        Put("Title").AddComponent<PartTitle>();
    }

    [Fact]
    public void TitleOnAFirstStartSavesTheLanguageReadsClearsOnceAndOpensCredits()
    {
        Application.systemLanguage = SystemLanguage.English;
        // A value saved under key 01_50 is read into ClearData[1, 50], and with it the credits
        // button is shown.
        PlayerPrefs.SetInt("01_50", 10);
        Title();
        // Forty-one frames, as elsewhere here, let the screen's fade finish before it is checked
        // or tapped.
        Host.Frames(41);

        // With no saved language, the system language is stored and gives the _en suffix.
        Assert.Equal("English", PlayerPrefs.GetString("LanguageSetting"));
        Assert.Equal("_en", GDATA.g_Data.m_Language);
        Assert.Equal(10, GDATA.g_Data.ClearData[1, 50]);
        Assert.True(GameObject.Find("B1_UI_MenuBtnBg_3").GetComponent<Renderer>().enabled);
        Assert.Contains("Interstitial loaded: YOUR_AD_UNIT_ID", Log);
        Assert.True(GameObject.Find("Opening_0").GetComponent<AudioSource>().isPlaying);

        Tap("B1_UI_MenuBtnBg_3");
        // The tap starts a fade, and the credits scene is asked for only after it has run.
        Host.Frames(41);
        Assert.Equal("008_Credit", m_Asked);
        Assert.NotNull(GameObject.Find("SoundBase"));

        // Back at the title in the same run, the saved clears are not read again.
        PlayerPrefs.SetInt("01_50", 0);
        Title();
        Host.Frames(2);
        Assert.Equal(10, GDATA.g_Data.ClearData[1, 50]);
    }

    [Fact]
    public void TitleWithoutProgressHidesCreditsAndStartsTheMissionSelect()
    {
        PlayerPrefs.SetString("LanguageSetting", "Japanese");
        Title();
        Host.Frames(41);

        Assert.Equal("", GDATA.g_Data.m_Language);
        Assert.False(GameObject.Find("B1_UI_MenuBtnBg_3").GetComponent<Renderer>().enabled);
        // The hidden credits button asks for no scene when tapped.
        Tap("B1_UI_MenuBtnBg_3");
        Assert.Null(m_Asked);
        Tap("B1_UI_MenuBtnBg_2");
        Host.Frames(41);
        Assert.Equal("007_Option", m_Asked);

        Title();
        Host.Frames(41);
        Tap("B1_UI_MenuBtnBg_1");
        Host.Frames(41);
        Assert.Equal("003_MissionSelect", m_Asked);
    }

    [Fact]
    public void EscapeOnTheTitleQuits()
    {
        Title();
        Host.Frames(41);
        Input.KeysHeld.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void OptionsSwitchTheLanguageAndSaveItOnTheWayBack()
    {
        GDATA.g_Data.m_Language = "";
        GuiScene();
        // The options screen is given a SoundBase instance made from the prefab, under the name
        // the screens look up.
        UnityEngine.Object.Instantiate(Resources.Load("Prefabs/SoundBase")).name = "SoundBase";
        Put("OP1_UI_1");
        Put("OP1_UI_Arrow_U_1", typeof(MeshRenderer));
        Put("OP1_UI_Arrow_D_1", typeof(MeshRenderer));
        Put("OP1_UI_ParamBtnText_1_2", typeof(MeshFilter));
        Put("OP1_UI_TopTitle_1", typeof(MeshRenderer));
        Button("OP1_UI_ParamBtnBg_1_2", 100, 0);
        Button("OP1_UI_BackBtnText_1", -300, -250);
        Put("Option").AddComponent<PartOption>();
        Host.Frames(41);
        Assert.Equal("OP1_UI_ParamBtnText_1_2_1", Language());

        // Each tap switches the suffix between empty and _en and swaps the model; after three taps
        // from empty it is _en, yet nothing is saved until Back, which then stores English.
        Tap("OP1_UI_ParamBtnBg_1_2");
        Assert.Equal("_en", GDATA.g_Data.m_Language);
        Assert.Equal("OP1_UI_ParamBtnText_1_2_2", Language());
        Tap("OP1_UI_ParamBtnBg_1_2");
        Assert.Equal("", GDATA.g_Data.m_Language);
        Assert.Equal("OP1_UI_ParamBtnText_1_2_1", Language());
        Assert.DoesNotContain("origin = null!", Log);
        Tap("OP1_UI_ParamBtnBg_1_2");
        Assert.Equal("", PlayerPrefs.GetString("LanguageSetting"));

        // Back saves the chosen language, then fades to the title over 41 frames.
        Tap("OP1_UI_BackBtnText_1");
        Assert.Equal("English", PlayerPrefs.GetString("LanguageSetting"));
        Host.Frames(41);
        Assert.Equal("002_Title", m_Asked);
    }

    // The language text's model.
    static string Language() { return GameObject.Find("OP1_UI_ParamBtnText_1_2").GetComponent<MeshFilter>().sharedMesh.name; }

    /// <summary>
    /// Builds the credits screen with a roll clip rollSeconds long, so that the test controls when
    /// the roll ends.
    /// </summary>
    void Credits(float rollSeconds)
    {
        GuiScene();
        Button("C1_UI_BackBtnText_1", -300, -250);
        var roll = Put("SR1_UI_Credit_1", typeof(Animation)).GetComponent<Animation>();
        roll.AddClip(new AnimationClip { name = "Credit", length = rollSeconds }, "Credit");
        Put("Credit").AddComponent<PartCredit>();
        Host.Frames(41);
    }

    [Fact]
    public void CreditsReturnToTheTitleWhenTheRollEnds()
    {
        Credits(1);
        Assert.True(GameObject.Find("Ending_0").GetComponent<AudioSource>().isPlaying);
        // At 60 frames a second, a one-second roll ends after 60 frames, and the fade needs 41
        // more before the title is asked for.
        Host.Frames(60 + 41);
        Assert.Equal("002_Title", m_Asked);
        Assert.DoesNotContain("SE Not Found !", Log);
    }

    [Fact]
    public void CreditsReturnToTheTitleOnEscapeOrTheBackButton()
    {
        // A 100-second roll cannot end within the frames that follow, so only Escape or Back can
        // explain the return.
        Credits(100);
        Input.KeysHeld.Add(KeyCode.Escape);
        Host.Frame();
        Host.Frames(41);
        Assert.Equal("002_Title", m_Asked);

        m_Asked = null;
        Credits(100);
        Tap("C1_UI_BackBtnText_1");
        Host.Frames(41);
        Assert.Equal("002_Title", m_Asked);
    }

    [Fact]
    public void TutorialPagesMoveOneAtATimeAndBackReturnsToStageSelect()
    {
        GuiScene();
        for (int i = 1; i <= 4; i++) Put("TR1_MainImage_" + i);
        Button("TR1_PageBtn_1", -300, 0);
        Button("TR1_PageBtn_2", 300, 0);
        Button("TR1_UI_BackBtnText_1", -300, -250);
        Put("TR1_UI_TopTitle_1", typeof(MeshRenderer));
        Put("Tutorial").AddComponent<PartTutorial>();
        Host.Frames(41);
        // Only the current page's image is found, so the string names the page shown, such as "3".
        Func<string> page = () => string.Join("", Enumerable.Range(1, 4).Select(i => GameObject.Find("TR1_MainImage_" + i) ? i.ToString() : ""));

        Assert.Equal("1", page());
        // Previous on page 1 leaves page 1 shown, so paging stops at the first page.
        Tap("TR1_PageBtn_1");
        Assert.Equal("1", page());
        Tap("TR1_PageBtn_2");
        Tap("TR1_PageBtn_2");
        Assert.Equal("3", page());
        Tap("TR1_PageBtn_1");
        Assert.Equal("2", page());
        // From page 2, three taps on next give pages 3, 4 and 4, so paging also stops at the last
        // page.
        Tap("TR1_PageBtn_2");
        Tap("TR1_PageBtn_2");
        Tap("TR1_PageBtn_2");
        Assert.Equal("4", page());

        Tap("TR1_UI_BackBtnText_1");
        Host.Frames(41);
        Assert.Equal("004_StageSelect", m_Asked);
    }

    // Drives the music as the screens do: MgrSound.Exec once a frame.
    class Music : MonoBehaviour { void Update() { MgrSound.Exec(); } }

    // The two copies of a five-second tune at the given sample rate.
    static AudioSource[] Tune(int frequency)
    {
        Put("Sound").AddComponent<Music>();
        return new[] { "Tune_0", "Tune_1" }.Select(copy =>
        {
            var source = Put(copy, typeof(AudioSource)).GetComponent<AudioSource>();
            // Five seconds of samples at the given rate, such as 220500 at 44100.
            source.clip = new AudioClip { samples = frequency * 5, frequency = frequency };
            return source;
        }).ToArray();
    }

    [Theory]
    [InlineData(44100)]
    [InlineData(48000)]
    public void MusicLoopsOnItsTwoCopiesWithoutAGapAndFadesOut(int frequency)
    {
        AudioSource[] copies = Tune(frequency);
        AudioSource a = copies[0], b = copies[1];
        MgrSound.PlayBgm("Tune", frequency, 0);
        Assert.True(a.isPlaying);
        Assert.False(b.isPlaying);

        // Three seconds in (two past the one-second intro), the second copy is set to start past
        // the intro when the first ends, at five seconds.
        Host.Frames(60 * 3 + 1);
        // 181 + 114 = 295 frames, five short of the end at 300 frames: the second copy already
        // sits at one second of samples, the end of the intro.
        Host.Frames(60 * 2 - 6);
        Assert.Equal(frequency, b.timeSamples);
        // At frame 307 the second copy has played past the intro, by no more than a fifth of a
        // second.
        Host.Frames(12);
        Assert.InRange(b.timeSamples, frequency + 1, frequency + frequency / 5);

        // A fade over 10 frames: halfway through, the volume is near 0.5, and at the end both
        // copies have stopped.
        MgrSound.StopBgm(10);
        Host.Frames(5);
        Assert.InRange(a.volume, 0.4f, 0.6f);
        Host.Frames(5);
        Assert.False(a.isPlaying || b.isPlaying);
    }

    [Fact]
    public void InitStartsTheTuneAtFullVolumeAfterAFadeOutAndFadesItOut()
    {
        AudioSource a = Tune(44100)[0];
        MgrSound.PlayBgm("Tune", 44100, 0);
        MgrSound.StopBgm(10);
        Host.Frames(10);
        Assert.False(a.isPlaying);

        // Init after a finished fade-out restarts the tune and sets its volume back to 1.
        MgrSound.Init("Tune", 44100, 0);
        Assert.True(a.isPlaying);
        Assert.Equal(1, a.volume);
        MgrSound.StopBgm(10);
        Host.Frames(5);
        Assert.True(a.isPlaying);
        Assert.InRange(a.volume, 0.4f, 0.6f);
    }

    [Fact]
    public void SoundEffectsPlayByNameAndAMissingOneIsOnlyLogged()
    {
        var se = Put("SE_set", typeof(AudioSource)).GetComponent<AudioSource>();
        se.clip = new AudioClip();
        MgrSound.PlaySe("SE_set");
        Assert.True(se.isPlaying);
        MgrSound.PlaySe("SE_none");
        // The missing effect adds exactly one log line and throws nothing.
        Assert.Equal(new[] { "SE Not Found !" }, Log);
    }

    [Fact]
    public void TheOtherAppsButtonOpensItsUrlWhenTapped()
    {
        GuiScene();
        GameObject button = Button("Apps", 0, 0);
        var apps = button.AddComponent<ShowOtherApplications>();
        apps.ShowURL = "market://search?q=pub:tanks";
        Host.Frame();

        // This tap and the one in Tap("Apps") both land on the button at the screen centre; only
        // the second opens the URL.
        Input.Tap(Screen.width / 2f, Screen.height / 2f);
        Host.Frame();
        Assert.Null(Host.OpenedURL);
        Tap("Apps");
        Assert.Equal("market://search?q=pub:tanks", Host.OpenedURL);
    }
}
