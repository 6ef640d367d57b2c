/*
 * Tests the scene helper scripts and the development test components one at a time. Each test
 * builds only the objects a script looks up by name, adds the script, and drives Host frames with
 * clicks, touches, held or pressed keys and OnGUI presses. It then reads back transforms, renderer
 * state, material floats from the material's private property table, playing clips and log lines.
 * Screen points use EngineTest's 960 x 540 screen unless a test sets its own, and with GuiCamera a
 * screen point (x, y) hits world (x - 480, y - 270). Expected times match 60 frames a second: in
 * the sound test, 60 frames carry about one second of samples.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GDATA;
using UnityEngine;
using Xunit;

// The in-scene helpers and the development test scenes, each put on the objects it looks up and
// driven through frames: clicks and taps, keys, GUI buttons and the game's state.
public class HelperScriptTests : EngineTest
{
    // Mouse button 0 goes down at a screen point (y from the bottom) for one frame.
    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        // Button 0 is marked as pressed, and Host.Frame below lets the scripts see it.
        Input.MouseDown.Add(0);
        Host.Frame();
    }

    // Presses an OnGUI control at a GUI point (y from the top).
    static void Press(float x, float y) { Click(x, Screen.height - y); }

    static void Touches(params Vector2[] points)
    {
        // Replaces the whole touch list, so earlier touches are gone; each point gets its index as
        // finger id and the Began phase.
        Input.touches = points.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Began }).ToArray();
        Host.Frame();
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        // Passes when the points are closer than the tolerance, 0.05 by default; the message shows
        // both vectors.
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", was " + actual);
    }

    // A float that a script set on the renderer's material.
    static float Float(GameObject g, string property)
    {
        // Reads the material's private property table through reflection; the indexer throws
        // KeyNotFoundException when no script ever set the property, and the cast fails if the
        // value isn't a float.
        var values = (Dictionary<string, object>)typeof(Material).GetField("m_Properties", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g.GetComponent<Renderer>().sharedMaterial);
        return (float)values[property];
    }

    static Animation Anim(string name, float length, params string[] clips)
    {
        var anim = Put(name, typeof(Animation)).GetComponent<Animation>();
        // Every clip gets the same length and is added under its own name.
        foreach (string c in clips) anim.AddClip(new AnimationClip { name = c, length = length }, c);
        return anim;
    }

    static ParticleSystem Particles(string name, Transform parent = null)
    {
        var ps = Put(name, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ps.transform.parent = parent;
        // Non-looping and started at once, so the system dies on its own.
        ps.loop = false;
        ps.Play();
        return ps;
    }

    static GameObject Mesh(string name, Vector3 position, Vector3 vertex)
    {
        GameObject g = Put(name, typeof(MeshRenderer), typeof(MeshFilter));
        g.transform.position = position;
        // The single vertex serves as a marker, so merged meshes later show which source each
        // vertex came from.
        g.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { vertex } };
        return g;
    }

    // Auto-destruct helpers: an effect goes when what it plays has ended.

    [Fact]
    public void LightEffectGoesOnceItsClipHasStopped()
    {
        Animation light = Anim("Light", 0.5f, "Flash");
        light.Play();
        light.gameObject.AddComponent<Eff_Light_AutoDestruct>();
        // The 0.5 s clip ends near frame 30, between this check and the next.
        Host.Frames(20);
        Assert.True(light.gameObject);
        Host.Frames(20);
        Assert.False(light.gameObject);
    }

    [Fact]
    public void ParticleEffectGoesOnceItsSystemHasDied()
    {
        GameObject effect = Particles("Smoke").gameObject;
        effect.AddComponent<Eff_Particle_AutoDestruct>();
        // The system is expected to still exist at frame 40 and to have died by frame 80.
        Host.Frames(40);
        Assert.True(effect);
        Host.Frames(40);
        Assert.False(effect);
    }

    // Two particle children and a light, or (two children) one particle child and a light.
    [Theory]
    [InlineData(2)]
    [InlineData(1)]
    public void EffectGoesOnceItsParticlesAndLightHaveEnded(int particles)
    {
        GameObject effect = Put("Effect");
        for (int i = 0; i < particles; i++) Particles("Particles" + i, effect.transform);
        Anim("Light", 0.5f, "Flash").transform.parent = effect.transform;
        effect.AddComponent<EffectsAutoDestruct>();
        // Whether there are one or two particle children, the effect outlives frame 50 and is gone
        // by frame 70.
        Host.Frames(50);
        Assert.True(effect);
        Host.Frames(20);
        Assert.False(effect);
    }

    // Facing helpers.

    [Theory]
    [InlineData(typeof(AimConstrain_1), "Main Camera")]
    [InlineData(typeof(LifeGauge), "Camera")]
    public void FacingHelperTurnsToItsCameraThenByItsOffset(Type helper, string camera)
    {
        // The gauge sits at the origin and the camera at z -10, so facing the camera points
        // forward along (0, 0, -1).
        Put(camera, typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        Component c = Put("Gauge").AddComponent(helper);
        Host.Serialize(c, "ConstrainOffset", new Vector3(0, 90, 0));
        Host.Frame();
        // A 90 degree yaw turns (0, 0, -1) into (-1, 0, 0), so this checks that the offset is
        // applied after the facing.
        Near(new Vector3(-1, 0, 0), c.transform.forward);
    }

    [Fact]
    public void TankRotationTurnsAQuarterInFifteenFrames()
    {
        Transform tank = Put("Tank", typeof(TankRotation)).transform;
        // A quarter turn, 90 degrees, from (0, 0, 1) to (1, 0, 0) over 15 frames.
        Host.Frames(15);
        Near(new Vector3(1, 0, 0), tank.forward);
    }

    // Radar helpers and layout.

    [Fact]
    public void RadarMarkScaleCopiesTheMarksScale()
    {
        Put("ST1_UI_LaderMark_1").transform.localScale = new Vector3(2, 3, 4);
        Transform mark = Put("Mark", typeof(LaderMarkScale)).transform;
        Host.Frame();
        Near(new Vector3(2, 3, 4), mark.localScale);
    }

    [Fact]
    public void RadarTankFollowsTheTankBelowTheMap()
    {
        Transform tank = Put("ST1_tankE_A_1").transform, copy = Put("ST1_tankE_A_2").transform;
        tank.position = new Vector3(300, 20, -400);
        tank.rotation = Quaternion.Euler(0, 30, 0);
        Put("Radar", typeof(LaderTank));
        Host.Frame();
        // The copy takes the tank's x and z but a height of -1500, so the tank's own height of 20
        // doesn't carry over; its facing matches the tank's.
        Near(new Vector3(300, -1500, -400), copy.localPosition);
        Near(tank.forward, copy.forward);
    }

    [Fact]
    public void RadarLayoutFitsTheRadarCameraToTheMap()
    {
        Screen.width = 960;
        Screen.height = 640;
        Transform gui = Put("GUI_1").transform, mark = Put("ST1_UI_LaderMark_1").transform;
        Camera radar = Put("LaderCamera", typeof(Camera)).GetComponent<Camera>();
        Put("Layout", typeof(LaderTest));
        Host.Frame();
        // Expected on a 960 x 640 screen: the mark scaled by 4, and the radar camera sized, placed
        // and given a viewport of x 0, y 0.575 and width 0.25.
        Near(new Vector3(4, 4, 4), mark.localScale);
        Assert.Equal(1166, radar.orthographicSize);
        Near(new Vector3(1800, -9000, -1100), radar.transform.localPosition);
        Near(new Vector3(0, 0.575f, 0.25f), new Vector3(radar.rect.x, radar.rect.y, radar.rect.width), 0.001f);
        // GUI_1 is moved to half the screen, (480, 320).
        Near(new Vector3(480, 320, 0), gui.localPosition);
    }

    // UI placement helpers, on a 1280 x 720 screen.

    [Theory]
    [InlineData(typeof(C1_UI_1_Move), 88.89f, 0f)]
    [InlineData(typeof(ST1_GUI_Test_1), 568.89f, 320f)]
    public void UiPlacementFitsThe640HighLayout(Type helper, float x, float y)
    {
        // Each expected value is a multiple of 640/720: 88.89 is about 100 x 640/720, 568.89 about
        // 640 x 640/720, and 320 is 360 x 640/720.
        Screen.width = 1280;
        Screen.height = 720;
        Transform ui = Put("UI", helper).transform;
        Host.Frame();
        Near(new Vector3(x, y, 0), ui.localPosition);
    }

    // Input tests.

    [Fact]
    public void CursorFollowsTheTouchAndHidesWithoutOne()
    {
        GameObject cursor = Put("ST1_UI_Cursor_A_1");
        Put("Cursor", typeof(CursorTest));
        Touches(new Vector2(100, 500));
        Near(new Vector3(-100, -40, 0), cursor.transform.localPosition);
        Host.Frame();
        Assert.False(cursor.activeSelf);
    }

    [Fact]
    public void ColliderTestLogsEachTouchAndTheHitsOnAColliderOnly()
    {
        GuiCamera();
        Button("Box", 0, 0);
        Put("Test", typeof(ColliderTest));
        // Screen (10, 10) hits world (-470, -260), outside the 80 x 80 box at the origin; screen
        // (480, 270) hits world (0, 0), inside it. Both touches are logged, but there is only one
        // hit.
        Touches(new Vector2(10, 10));
        Touches(new Vector2(480, 270));
        Assert.Equal(2, Log.Count(l => l.StartsWith("Touch ")));
        Assert.Single(Log, l => l.StartsWith("hit "));
    }

    [Fact]
    public void RayTestPutsTheCubeWhereTheClickMeetsTheMapAndTheCameraOverTheTank()
    {
        Transform cube = Put("Cube").transform;
        Put("Map", typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
        Put("ST1_tankP_A_1");
        GameObject cam = Put("RayCamera", typeof(Camera), typeof(BoxCollider));
        cam.transform.position = new Vector3(0, 866, -500);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.GetComponent<BoxCollider>().size = new Vector3(100, 100, 100);
        cam.AddComponent<RayTest>().dispFlg = true;
        // The view starts 240 of the 1138 virtual pixels in: its middle is at x 202.5 + 480.
        Click(682.5f, 270);
        // 540/640 = 0.84375 and 960 / 0.84375 is about 1137.8, so the expected rect x is 240 /
        // 1137.8, about 0.211; 240 x 0.84375 = 202.5 screen pixels puts the view's left edge where
        // the click's offset starts.
        Assert.Equal(240 / (960 / (540 / 640f)), cam.GetComponent<Camera>().rect.x, 4);
        Near(new Vector3(0, 25, -500), cube.localPosition);
        // The tank's 60-degree ray meets the camera's box at height 816.
        Near(new Vector3(-200, 800, -816 / 1.7320508f), cam.transform.position);
    }

    [Fact]
    public void TutorialUiTestLaysOutThePagesAndMovesThemOnThePageButtons()
    {
        GuiCamera();
        for (int i = 2; i <= 4; i++) Put("TR1_MainImage_" + i);
        Transform pages = Put("TR1_UI_3").transform;
        Button("TR1_PageBtn_1", -300, 0);
        Button("TR1_PageBtn_2", 300, 0);
        Put("Test", typeof(TR1_UI_Test_1));
        // The first frame lays out the pages, leaving image 4 at x -3600.
        Host.Frame();
        Assert.Equal(-3600, GameObject.Find("TR1_MainImage_4").transform.localPosition.x);
        // Screen (780, 270) hits world (300, 0), the second page button, which moves the pages to
        // x 1200.
        Touches(new Vector2(780, 270));
        Assert.Equal(1200, pages.position.x);
        // A touch held on into the next frame moves nothing more.
        Input.touches = new[] { new Touch { position = new Vector2(780, 270), phase = TouchPhase.Stationary } };
        // The same point, held in the Stationary phase, must not count as a new press.
        Host.Frame();
        Assert.Equal(1200, pages.position.x);
        Touches(new Vector2(180, 270));
        Assert.Equal(0, pages.position.x);
    }

    [Fact]
    public void SceneChangeLoadsTheThirdSceneOnTwoFingers()
    {
        string asked = null;
        // Records the scene name asked for instead of loading a scene.
        Host.SceneBuilder = name => asked = name;
        Put("Change", typeof(SceneChange));
        Touches(new Vector2(100, 100));
        Assert.Null(asked);
        Touches(new Vector2(100, 100), new Vector2(800, 100));
        Assert.Equal("003_MissionSelect", asked);
    }

    [Fact]
    public void GameManagerFreesAssetsOnATapAtTheTopRight()
    {
        Put("Manager", typeof(GameManager));
        // On the 960 x 540 screen, a touch at (950, 10) logs nothing; a touch at (950, 530) logs
        // one line.
        Touches(new Vector2(950, 10));
        Assert.Empty(Log);
        Touches(new Vector2(950, 530));
        Assert.Single(Log, l => l.StartsWith("Tap to RightBottom "));
    }

    [Fact]
    public void TestGameManagerHalvesTheTimeScale()
    {
        Put("Manager", typeof(TestGameManager));
        Host.Frame();
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void TransformControllerStepsDiagonallyOnItsThirtiethFrame()
    {
        // Twenty-nine frames with no key held pass first, so the keys are held on the thirtieth
        // frame.
        Transform t = Put("Tank", typeof(TransformController)).transform;
        Host.Frames(29);
        Input.KeysHeld.Add(KeyCode.UpArrow);
        Input.KeysHeld.Add(KeyCode.RightArrow);
        Host.Frame();
        // A step of 10 along the diagonal puts 10 x 0.707, about 7.07, on each axis, with the
        // forward direction turned the same way.
        Near(new Vector3(7.07f, 0, 7.07f), t.position);
        Near(new Vector3(0.707f, 0, 0.707f), t.forward);
    }

    // Animation and alpha tests.

    [Fact]
    public void AnimationTestStepsThroughItsSevenMessagesOnClicks()
    {
        // Clips of 100 s can't end during the test, so every IsPlaying result below comes from the
        // script's own calls.
        var anims = "STAGE_1 Num_0_1 Num_0_2 STAGECLEAR_1 Line_1 Clear_1 READY_1 PAUSE_1 GAMEOVER_1".Split(' ')
            .ToDictionary(n => n, n => Anim("ST1_UI_GameMes_" + n, 100, "Init", "Start", "End", "Clear"));
        Put("Test", typeof(AnimationTest));
        Host.Frame();
        Assert.True(anims["READY_1"].IsPlaying("Init"));
        string[] steps = { "READY_1 Start", "PAUSE_1 Start", "PAUSE_1 End", "STAGECLEAR_1 Clear", "STAGECLEAR_1 Init",
                           "GAMEOVER_1 Start", "GAMEOVER_1 Init", "STAGE_1 Start" };
        foreach (string[] step in steps.Select(s => s.Split(' ')))
        {
            // Each click advances the script by one step, checked in the order of the table.
            Click(0, 0);
            Assert.True(anims[step[0]].IsPlaying(step[1]), string.Join(" ", step));
        }
    }

    [Fact]
    public void AnimationTest2PlaysTheReadyLettersOnAClick()
    {
        // One object for each of the letters R, D, A, E and Y, each with an Init clip and a Start
        // clip.
        Animation[] letters = "RDAEY".Select(c => Anim("ST1_UI_GameMes_READY_" + c + "_1", 100, "Init", "Start")).ToArray();
        Put("Test", typeof(AnimationTest_2));
        Host.Frame();
        Assert.All(letters, a => Assert.True(a.IsPlaying("Init")));
        Click(0, 0);
        Assert.All(letters, a => Assert.True(a.IsPlaying("Start")));
    }

    [Fact]
    public void AlphaAnimationRisesToOneThenFalls()
    {
        GameObject g = Put("Fade", typeof(MeshRenderer), typeof(AlphaAnimationTest));
        // The expected values rise by 0.05 a frame: 0.5 at frame 10 and 1 at frame 20, then fall
        // back to 0.5 by frame 30.
        Host.Frames(10);
        Assert.Equal(0.5f, Float(g, "_Alpha"), 3);
        Host.Frames(10);
        Assert.Equal(1f, Float(g, "_Alpha"), 3);
        Host.Frames(10);
        Assert.Equal(0.5f, Float(g, "_Alpha"), 3);
    }

    [Fact]
    public void AlphaAnimationTest2FadesItsCloneTheOtherWayUntilChange()
    {
        GameObject go1 = Put("Fade", typeof(MeshRenderer));
        Put("Test").AddComponent<AlphaAnimationTest_2>().go1 = go1;
        Host.Frames(4);
        GameObject[] clones = Host.Objects.Where(g => g.name == "Fade(Clone)").OrderBy(g => g.transform.position.y).ToArray();
        Assert.Equal(0.2f, Float(go1, "_Alpha"), 3);
        Assert.Equal(0.8f, Float(clones[0], "_Alpha"), 3);
        Assert.Equal(0.2f, Float(clones[1], "_Alpha"), 3);
        // Press runs a frame of its own, so five frames pass before the next check: go1 goes 0.2 +
        // 5 x 0.05 = 0.45.
        Press(Screen.width - 70, Screen.height - 40);
        Host.Frames(4);
        Assert.Equal(0.45f, Float(go1, "_Alpha"), 3);
        Assert.Equal(0.75f, Float(clones[0], "_Alpha"), 3);
    }

    // Material tests, with the shipped placeholder materials.

    static Material MatA { get { return (Material)Resources.Load("Materials/ST1_MainTexture_1"); } }
    /// <summary>
    /// Assert.Same in the material tests needs each load of a path to return the same object.
    /// </summary>
    static Material MatB { get { return (Material)Resources.Load("Materials/ST1_TankE_Z_1_color"); } }

    [Fact]
    public void MaterialTestChangeSwapsTheTanksMaterial()
    {
        GameObject tank = Put("Tank", typeof(MeshRenderer));
        var test = Put("Test").AddComponent<MaterialTest>();
        test.tank = tank; test.matA = MatA; test.matB = MatB;
        Host.Frame();
        // The first press swaps in matB, and the second puts matA back.
        Press(Screen.width - 100, Screen.height - 50);
        Assert.Same(MatB, tank.GetComponent<Renderer>().sharedMaterial);
        Press(Screen.width - 100, Screen.height - 50);
        Assert.Same(MatA, tank.GetComponent<Renderer>().sharedMaterial);
    }

    [Fact]
    public void MaterialTest2ChangesTheBodyOfTheChosenTankClone()
    {
        GameObject tank = Put("ST1_tankE_A_Root_1");
        GameObject body = Put("Body", typeof(MeshRenderer));
        body.tag = "TankBody";
        body.transform.parent = tank.transform;
        Put("Test").AddComponent<MaterialTest_2>().skin = new GUISkin();
        Host.Frame();
        // These three presses leave the clone ordered first by x with matB and the second with
        // matA.
        Press(Screen.width - 100, Screen.height - 50);
        Press(Screen.width - 230, Screen.height - 50);
        Press(Screen.width - 100, Screen.height - 50);
        Material[] bodies = Host.Objects.Where(g => g.name == "ST1_tankE_A_Root_1(Clone)").OrderBy(g => g.transform.position.x)
            .Select(g => g.transform.Find("Body").GetComponent<Renderer>().sharedMaterial).ToArray();
        // Eight clones exist, and those after the first two carry neither material.
        Assert.Equal(8, bodies.Length);
        Assert.Same(MatB, bodies[0]);
        Assert.Same(MatA, bodies[1]);
        Assert.DoesNotContain(bodies.Skip(2), m => m == MatA || m == MatB);
    }

    [Fact]
    public void EffectsTestMakesTheEffectChosenOnTheSliderAndDeletesH()
    {
        Put("Test", typeof(EffectsTest));
        Host.Frame();
        // The slider runs 0..7 over x 330..630; 6 is effect H.
        Press(330 + 300 * 6.5f / 7, 30);
        // 330 + 300 x 6.5/7 is about 608.6, which sets the slider to about 6.5, the middle of step
        // 6; the next press then makes that effect.
        Press(Screen.width - 100, Screen.height - 40);
        GameObject effect = GameObject.Find("ST1_Eff_H_1_prefab(Clone)"), light = GameObject.Find("ST1_Eff_H_1_Pointlight(Clone)");
        // The effect is expected at this fixed point, with its point light made beside it.
        Near(new Vector3(2000, 39.5f, -910), effect.transform.position);
        Assert.True(light);
        Press(Screen.width - 560, Screen.height - 40);
        // Assert.False on a destroyed object relies on the engine's conversion of a destroyed
        // object to false.
        Assert.False(effect);
        Assert.False(light);
    }

    [Fact]
    public void EffectsTestInFrameModePlaysTheLightOnNextFrameAndStopsItOnItsPauseFrame()
    {
        Put("Test", typeof(EffectsTest));
        Host.Frame();
        Press(Screen.width - 100, Screen.height - 40);  // effect A and its light
        Press(Screen.width - 330, Screen.height - 40);  // frame mode
        Animation light = GameObject.Find("ST1_Eff_A_1_Pointlight(Clone)").GetComponent<Animation>();
        // In frame mode, each press of next frame plays the light, and it is expected to stop
        // again within 3 frames.
        Press(Screen.width - 200, Screen.height - 40);  // next frame
        Assert.True(light.isPlaying);
        Host.Frames(3);
        Assert.False(light.isPlaying);
    }

    // Map and mesh tests.

    [Fact]
    public void MakeTestMapMergesTheShippedMapIntoTheMapMesh()
    {
        var maker = Put("Maker").AddComponent<MakeTestMap>();
        maker.skin = new GUISkin();
        maker.Block_A_1 = Mesh("Block", Vector3.zero, new Vector3(0, 1, 0));
        maker.Floar_A_1 = Mesh("Floor", Vector3.zero, Vector3.zero);
        GameObject map = Put("Map", typeof(MeshFilter));
        Host.Frame();
        Vector3[] cells = map.GetComponent<MeshFilter>().sharedMesh.vertices;
        // Map 01 walls a 3 x 2 floor with blocks: 14 blocks, 6 floor tiles.
        Assert.Equal(20, cells.Length);
        // The map gives 5 x 4 = 20 cells, and 14 of them are blocks around the 3 x 2 floor; the
        // block marker has y 1 and the floor marker y 0, with cells 100 apart.
        Assert.Equal(14, cells.Count(v => v.y == 1));
        Assert.Contains(new Vector3(400, 1, -300), cells);
        Assert.Contains(new Vector3(300, 0, -200), cells);
        // The pieces are merged without leaving any clones in the scene.
        Assert.DoesNotContain(Host.Objects, g => g.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void MeshChangeTestShowsTheNextDigitEachFrame()
    {
        Put("Test", typeof(MeshChangeTest));
        // After three frames, both digit clones are expected to show digit 3 at alpha 0.15.
        Host.Frames(3);
        Mesh three = ((GameObject)Resources.Load("C1_Model/C1_UI_StageInfo_Num_3")).GetComponent<MeshFilter>().sharedMesh;
        GameObject[] digits = Host.Objects.Where(g => g.name == "C1_UI_StageInfo_Num_0(Clone)").ToArray();
        Assert.Equal(2, digits.Length);
        Assert.All(digits, d => Assert.Same(three, d.GetComponent<MeshFilter>().sharedMesh));
        Assert.All(digits, d => Assert.Equal(0.15f, Float(d, "_Alpha"), 3));
    }

    [Fact]
    public void DrawCallTestMergesTheHudOnASecondFingerAtTheRightEdge()
    {
        string[] names = "Bg_1 ChargeBg_1 LifeBg_1 LadarBg_1 LadarText_1 Pause_1 ChargeTank_1 ChargeText_1 LifeHeart_1".Split(' ');
        // Nine parts, spaced 10 apart in x, each with a vertex at zero, so each merged vertex
        // equals its part's position.
        GameObject[] parts = names.Select((n, i) => Mesh("ST1_UI_" + n, new Vector3(10 * i, 0, 0), Vector3.zero)).ToArray();
        GameObject ui1 = Put("UI1", typeof(MeshFilter)), ui2 = Put("UI2", typeof(MeshFilter));
        Put("Test", typeof(DrawCallTest_1));
        // The second finger at the right edge starts the merge: the first six parts go into UI1
        // and the last three into UI2, and every part is then switched off.
        Touches(new Vector2(100, 100), new Vector2(900, 270));
        Assert.Equal(parts.Take(6).Select(p => p.transform.position), ui1.GetComponent<MeshFilter>().sharedMesh.vertices);
        Assert.Equal(parts.Skip(6).Select(p => p.transform.position), ui2.GetComponent<MeshFilter>().sharedMesh.vertices);
        Assert.All(parts, p => Assert.False(p.activeSelf));
    }

    // The information overlay and screenshots.

    [Fact]
    public void InformationOverlayStepsTheQualityOnCAndHidesTheBackgroundOnACornerTap()
    {
        int quality = QualitySettings.GetQualityLevel();
        GameObject bg = Put("Map_BG_3", typeof(MeshRenderer));
        Put("Info", typeof(ShowInformation));
        Host.Frame();
        Input.KeysDown.Add(KeyCode.C);
        Host.Frame();
        // The quality level steps by one and wraps at 4, so level 3 goes to 0.
        Assert.Equal((quality + 1) % 4, QualitySettings.GetQualityLevel());
        Touches(new Vector2(950, 530));
        Assert.False(bg.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void ScreenShotCapturesIntoItsFolderOnC()
    {
        // The path uses forward slashes and has no trailing slash, so the logged path starts with
        // exactly folder + "/SS__".
        string folder = Path.GetTempPath().Replace('\\', '/').TrimEnd('/');
        var shot = Put("Shot").AddComponent<ScreenShot_1>();
        shot.CaptureType = 1;
        shot.SaveDataFolder = folder;
        Host.Frame();
        Assert.DoesNotContain(Log, l => l.StartsWith("CaptureScreenshot"));
        Input.KeysDown.Add(KeyCode.C);
        Host.Frame();
        // Nothing is captured before C is pressed; one press logs exactly one capture ending in
        // .png.
        Assert.Single(Log, l => l.StartsWith("CaptureScreenshot " + folder + "/SS__") && l.EndsWith(".png"));
    }

    [Theory]
    [InlineData(44100)]
    [InlineData(48000)]
    public void SoundTestHandsTheTuneToTheSecondCopyPastItsIntroAsTheFirstEnds(int frequency)
    {
        AudioSource a = Put("Select_0", typeof(AudioSource)).GetComponent<AudioSource>(), b = Put("Select_1", typeof(AudioSource)).GetComponent<AudioSource>();
        a.clip = new AudioClip { samples = frequency * 10, frequency = frequency };
        b.clip = new AudioClip { samples = frequency * 10, frequency = frequency };
        Put("Test", typeof(SoundTest));
        // Past 2 s beyond the 2.2 s intro, the second copy waits at the intro's end for the first to end at 10 s.
        Host.Frames(60 * 5);
        // The expected sample position 97160 is the same whichever the frequency.
        Assert.True(a.isPlaying);
        Assert.InRange(b.timeSamples, 97159, 97160);
        Host.Frames(60 * 6);
        Assert.False(a.isPlaying);
        // The first copy ends at 10 s, frame 600; by frame 660 the second copy has played about
        // one second, frequency samples, past 97160, within 1100 samples.
        Assert.InRange(b.timeSamples, 97160 + frequency - 1100, 97160 + frequency + 1100);
    }

    // The charge gauge turns its mask 90 degrees halfway through its half, and hides when empty.
    [Theory]
    [InlineData(false, 45)]
    [InlineData(true, 15)]
    public void ChargeGaugeTurnsWithTheChargeAndHidesWhenEmpty(bool firstHalf, short charge)
    {
        GameObject gauge = Put("Gauge", typeof(MeshRenderer));
        gauge.AddComponent<TextureRotation>().firstHalf = firstHalf;
        g_Data.m_Charge = charge;
        Host.Frame();
        // Both cases expect the same quarter turn, pi/2 radians, for their charge.
        Assert.Equal(Mathf.PI / 2, Float(gauge, "_MaskRotate"), 4);
        Assert.True(gauge.GetComponent<Renderer>().enabled);
        g_Data.m_Charge = 0;
        Host.Frame();
        Assert.False(gauge.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void TrailStaysWhilePausedAndShrinksBackAfter()
    {
        var trail = Put("Trail", typeof(TrailRenderer)).GetComponent<TrailRenderer>();
        trail.time = 2;
        trail.gameObject.AddComponent<TrailController>();
        g_Data.isPause = true;
        Host.Frames(3);
        // While paused, the trail's time is held at 3600.
        Assert.Equal(3600, trail.time);
        g_Data.isPause = false;
        Host.Frame();
        // After pausing ends, the time drops to 12, reaches 3 four frames later and 2, its
        // starting value, on the frame after.
        Assert.Equal(12, trail.time);
        Host.Frames(4);
        Assert.Equal(3, trail.time);
        Host.Frame();
        Assert.Equal(2, trail.time);
    }
}
