/*
 * Tests for the mission select and stage select screens. Each test sets global data, builds each
 * screen's scene objects by name, attaches the screen script, lets it run a number of frames, and
 * then taps GUI-space positions. The tests check what the screen shows (mesh names, enabled
 * renderers, spawned tank clones) and what it leaves behind in the shared global data and the
 * loaded scene. Every test starts from the state the constructor resets.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Data = GDATA.g_Data;

// Mission select (003_MissionSelect) and stage select (004_StageSelect), driven by taps through
// each screen's own script on the objects its scene would hold.
public class SelectTests : EngineTest
{
    /// <summary>
    /// Resets the shared global data before each test and requests an interstitial, so that the
    /// later check on the "Interstitial shown" log line has an ad to show.
    /// </summary>
    public SelectTests()
    {
        Data.InitGroubalData();
        Data.m_MissionNum = 1;
        Data.m_Stage = 1;
        Data.m_Language = null;
        MANAGE_SOUND.MgrSound.StopBgm(0);
        AdsMngr.RequestInterstitial();
    }

    /// <summary>
    /// Maps a GUI point, from a camera 320 units in half height, to screen pixels around the centre
    /// (480, 270) at 540/640 pixels per unit. For example, the set button at (300, 0) becomes
    /// (733.125, 270).
    /// </summary>
    static void Tap(float x, float y, int frames = 1)
    {
        Input.Tap(480 + x * 540f / 640, 270 + y * 540f / 640);
        Host.Frames(frames);
    }

    /// <summary>
    /// Taps where the object stands when called, reading its x and y as GUI coordinates.
    /// </summary>
    static void Tap(string name, int frames = 1)
    {
        Vector3 p = GameObject.Find(name).transform.position;
        Tap(p.x, p.y, frames);
    }

    /// <summary>
    /// Gives null when the filter has no mesh, so a part the screen never filled compares as null.
    /// </summary>
    static string Shown(string name) { return GameObject.Find(name).GetComponent<MeshFilter>().sharedMesh?.name; }

    static bool Lit(string name) { return GameObject.Find(name).GetComponent<Renderer>().enabled; }

    /// <summary>
    /// Builds a one-vertex mesh at height y, so the combined map mesh's vertex heights tell which
    /// kinds of piece were placed.
    /// </summary>
    static Mesh Model(float y) { return new Mesh { vertices = new[] { new Vector3(0, y, 0) } }; }

    // What both screens look up: fade, cameras and the two copies of the select music.
    static void Common()
    {
        Put("COMN_FadeBg_1", typeof(MeshRenderer));
        GuiCamera(halfHeight: 320);
        Put("Camera", typeof(Camera)).transform.localEulerAngles = new Vector3(60, 0, 0);
        foreach (string music in new[] { "Select_0", "Select_1" })
            Put(music, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip();
    }

    static void MissionSelect()
    {
        Common();
        for (int i = 1; i <= 5; i++)
        {
            Put("B2_UI_MissionBtnBg_" + i, typeof(MeshRenderer));
            Put("B2_UI_MissionBtnText_" + i, typeof(MeshRenderer), typeof(MeshFilter));
        }
        Put("B2_UI_TopBg_1", typeof(MeshRenderer));
        Put("B2_UI_InfoText_1", typeof(MeshFilter));
        // The info parts hang under Mission_1, so the screen reaches them through that parent.
        Transform info = Put("Mission_1").transform;
        Put("Mission_2");
        foreach (string part in new[] { "Rank_1", "Num_A_1_1", "Num_A_1_2", "Num_B_1_1", "Num_B_1_2", "Num_A_2_1", "Num_A_2_2", "Num_B_2_1", "Num_B_2_2" })
            Put("B2_UI_MissionInfo_" + part, typeof(MeshFilter)).transform.parent = info;
        // The up and down arrows sit 150 units above and below the centre. Set is to the right,
        // and Back is top left.
        Button("B2_UI_Arrow_U_1", 0, 150);
        Button("B2_UI_Arrow_D_1", 0, -150);
        Button("B2_UI_SetBtn_1", 300, 0);
        Button("B2_UI_BackBtnText_1", -300, 200);
        Put("MissionSelect").AddComponent<PartMissionSelect>();
        // The 41 frames let the screen's start-up run before any assertion or tap.
        Host.Frames(41);
    }

    static void StageSelect()
    {
        Common();
        for (int i = 0; i < 5; i++)
        {
            // All five cards start at the same point, and the screen moves them into their places.
            Button("C1_StageInfo_" + i, 0, 128);
            Put("C1_UI_StageInfoText_" + i, typeof(MeshRenderer));
            Put("C1_UI_StageInfo_Num_" + i + "_1", typeof(MeshRenderer), typeof(MeshFilter));
            Put("C1_UI_StageInfo_Num_" + i + "_2", typeof(MeshRenderer), typeof(MeshFilter));
            Put("C1_UI_StageInfo_Tank_A_" + i, typeof(MeshFilter));
            Put("C1_UI_StageInfo_Tank_B_" + i, typeof(MeshFilter));
        }
        Button("C1_UI_TankIcon_A_1", 0, 0);
        Button("C1_UI_TankIcon_B_1", 0, 0);
        Put("C1_UI_InfoText_1", typeof(MeshRenderer));
        Put("C1_UI_InfoText_2", typeof(MeshRenderer));
        Put("C1_UI_TopTitle_1", typeof(MeshRenderer));
        Button("C1_UI_QuestionBtn_1", 0, 0);
        Button("C1_UI_BackBtnText_1", -300, -200);
        Button("C1_UI_SetBtn_1", 300, -200);
        Button("C1_UI_Arrow_TL_1", -100, -200);
        Button("C1_UI_Arrow_TR_1", 100, -200);
        // Map pieces: floors on the ground, corner walls one unit up, straight walls two.
        foreach (string piece in new[] { "Block_A_1", "Block_A_2", "Floar_A_1", "Floar_B_1", "Floar_C_1", "Hole_A_1", "Hole_A_2", "Wall_A_1", "Wall_A_2" })
            Put("Map_" + piece, typeof(MeshRenderer), typeof(MeshFilter)).GetComponent<MeshFilter>().sharedMesh =
                Model(piece == "Wall_A_1" ? 1 : piece == "Wall_A_2" ? 2 : 0);
        Put("Map_BG_1");
        // The screen puts its combined map preview on Map's filter, which the stage tests read
        // back.
        Put("Map", typeof(MeshRenderer), typeof(MeshFilter));
        Put("StageSelect").AddComponent<PartStageSelect>();
        Host.Frames(41);
    }

    /// <summary>
    /// Returns the positions of the enemy tank clones of one colour, A by default.
    /// </summary>
    static Vector3[] Tanks(string colour = "A") { return Host.Objects.Where(g => g.name == "ST1_tankE_" + colour + "_1(Clone)").Select(g => g.transform.position).ToArray(); }

    [Fact]
    public void MissionSelectArrowsShowEachMissionsProgressAndChoosingOneOpensStageSelect()
    {
        // In a clear value, the tens digit marks the power tank and the ones digit the jump tank.
        // Stages 1–7 hold 11 (both) and stages 8–12 hold 10 (power only), giving 12 and 7.
        for (int stage = 1; stage <= 12; stage++) Data.ClearData[1, stage] = stage <= 7 ? 11 : 10;
        for (int stage = 1; stage <= 5; stage++) Data.ClearData[2, stage] = 1;
        // The digits read ones first: Num_B_2_1 shows 2 and Num_B_2_2 shows 1 for the power count
        // 12, and Num_A_1_2 shows 5, the tens of the 50-stage total.
        MissionSelect();

        // Mission 1: 12 of 50 stages cleared with the power tank, 7 with the jump tank.
        Assert.Equal(new[] { "Num_2_2", "Num_2_1", "Num_2_7", "Num_2_0", "Num_1_5", "Rank_0" },
            new[] { "Num_B_2_1", "Num_B_2_2", "Num_A_2_1", "Num_A_2_2", "Num_A_1_2", "Rank_1" }
                .Select(part => Shown("B2_UI_MissionInfo_" + part).Substring("B2_UI_MissionInfo_".Length)));
        // The middle of the five buttons carries the current mission's text.
        Assert.Equal("B2_UI_MissionBtnText_1", Shown("B2_UI_MissionBtnText_3"));
        Assert.Equal("B2_UI_InfoText_1", Shown("B2_UI_InfoText_1"));
        Assert.False(Lit("B2_UI_Arrow_U_1"));

        // Up from the first mission leaves it at 1.
        Tap("B2_UI_Arrow_U_1", 20);
        Assert.Equal(1, Data.m_MissionNum);
        Tap("B2_UI_Arrow_D_1", 15);

        // Mission 2: 5 of 20 stages cleared with the jump tank; it is the last, so its down arrow
        // goes out.
        Assert.Equal(2, Data.m_MissionNum);
        Assert.Equal("B2_UI_MissionInfo_Num_2_0", Shown("B2_UI_MissionInfo_Num_B_2_1"));
        Assert.Equal("B2_UI_MissionInfo_Num_2_5", Shown("B2_UI_MissionInfo_Num_A_2_1"));
        Assert.Equal("B2_UI_MissionInfo_Rank_4", Shown("B2_UI_MissionInfo_Rank_1"));
        Assert.Equal("B2_UI_MissionBtnText_3", Shown("B2_UI_MissionBtnText_3"));
        Assert.Equal("B2_UI_InfoText_3", Shown("B2_UI_InfoText_1"));
        Assert.DoesNotContain("origin = null!", Log);
        // Mission 2's total is 20, so its tens digit is 2.
        Assert.Equal("B2_UI_MissionInfo_Num_1_2", Shown("B2_UI_MissionInfo_Num_A_1_2"));
        Assert.True(Lit("B2_UI_Arrow_U_1"));
        Assert.False(Lit("B2_UI_Arrow_D_1"));

        // Set opens stage select and keeps the chosen mission.
        Tap("B2_UI_SetBtn_1", 45);
        Assert.Equal("004_StageSelect", Host.LoadedScene);
        Assert.Equal(2, Data.m_MissionNum);
    }

    [Fact]
    public void LastMissionFullyClearedShowsTopRankStopsItsDownArrowAndBackGoesToTitle()
    {
        Data.m_MissionNum = 2;
        // Every stage of mission 2 holds 11, which the screen shows as Rank_1.
        for (int stage = 1; stage <= 20; stage++) Data.ClearData[2, stage] = 11;
        MissionSelect();
        Assert.Equal("B2_UI_MissionInfo_Rank_1", Shown("B2_UI_MissionInfo_Rank_1"));

        // Down from the last mission leaves it at 2.
        Tap("B2_UI_Arrow_D_1", 20);
        Assert.Equal(2, Data.m_MissionNum);

        Tap("B2_UI_BackBtnText_1", 45);
        Assert.Equal("002_Title", Host.LoadedScene);
    }

    [Fact]
    public void StageSelectPagesOpenStagesPreviewsTheMapChoosesTheJumpTankAndStartsTheGame()
    {
        // A clear by the jump tank alone still counts as cleared and opens stage 2.
        Data.ClearData[1, 1] = 1;
        StageSelect();

        // The preview of 01_01: a 12x8 floor, 4 corner and 32 straight walls, the enemy at row 4
        // column 10.
        float[] heights = GameObject.Find("Map").GetComponent<MeshFilter>().sharedMesh.vertices.Select(v => (float)Math.Round(v.y)).ToArray();
        // The counts of vertices at heights 0, 1 and 2 are floor, corner wall and straight wall
        // pieces: 12×8 = 96 floors.
        Assert.Equal(new[] { 96, 4, 32 }, new float[] { 0, 1, 2 }.Select(h => heights.Count(y => y == h)));
        Assert.Equal(new[] { new Vector3(1000, 0, -400) }, Tanks());
        Assert.Equal(new[] { 13, 9 }, new[] { Data.m_MapX, Data.m_MapZ });
        // Card 2 is the centre card and shows the current stage.
        Assert.Equal("C1_UI_StageInfo_Num_1", Shown("C1_UI_StageInfo_Num_2_1"));

        // Stage 1 is cleared, so stage 2 is open; stage 3 is not. Stage 2 has no map: no tanks.
        Tap("C1_UI_Arrow_TR_1", 30);
        Assert.Equal(2, Data.m_Stage);
        Assert.Equal("C1_UI_StageInfo_Num_2", Shown("C1_UI_StageInfo_Num_2_1"));
        Assert.Empty(Tanks());
        // Stage 2 is not cleared, so the right arrow stops there.
        Tap("C1_UI_Arrow_TR_1", 30);
        Assert.Equal(2, Data.m_Stage);
        Tap("C1_UI_Arrow_TL_1", 30);
        Assert.Equal(1, Data.m_Stage);
        Assert.Equal(new[] { new Vector3(1000, 0, -400) }, Tanks());

        // Tank icon A selects the jump tank, and its info text replaces the other.
        Tap("C1_UI_TankIcon_A_1", 12);
        Assert.Equal(Data.TankType.JUMP_TANK, Data.m_TankType);
        Assert.True(Lit("C1_UI_InfoText_2"));
        Assert.False(Lit("C1_UI_InfoText_1"));

        // Set shows the interstitial requested in the constructor, opens the game, and leaves
        // mission 1's stage entry at 0 with its tank at jump.
        Tap("C1_UI_SetBtn_1", 45);
        Assert.Contains("Interstitial shown: YOUR_AD_UNIT_ID", Log);
        Assert.Equal("005_Game", Host.LoadedScene);
        Assert.Equal(0, Data.m_StageKeep[1]);
        Assert.Equal(Data.TankType.JUMP_TANK, Data.m_TankKeep[1]);
    }

    [Fact]
    public void StageSelectTapOnASideCardStepsOnePageAndATapOnTheCentreCardStays()
    {
        // Stages 1 and 2 are cleared, so stages 1 to 3 are open and a step right from stage 1 is
        // allowed.
        Data.ClearData[1, 1] = Data.ClearData[1, 2] = 1;
        StageSelect();
        Host.Frame();   // the cards take their places
        // Card 3, right of centre, steps forward one stage.
        Tap("C1_StageInfo_3", 30);
        Assert.Equal(2, Data.m_Stage);
        // Card 2 is now the centre card, and tapping it leaves the stage as is.
        Tap("C1_StageInfo_2", 30);
        Assert.Equal(2, Data.m_Stage);
    }

    [Fact]
    public void StageSelectKeepsEachMissionsStageAndTankAcrossVisitsAndOpensTheTutorial()
    {
        // The preset stage 7 is not kept. The screen starts mission 2 at stage 1, with the jump
        // tank taken from its tank entry.
        Data.m_MissionNum = 2;
        Data.m_Stage = 7;
        Data.m_TankKeep[2] = Data.TankType.JUMP_TANK;
        Data.ClearData[2, 1] = 11;
        // Stage 2 of mission 2: the map of stage 1 with its enemy of colour C (code 62), loaded
        // once here, as the screen will load it, and removed.
        string map = System.IO.Path.Combine(Resources.Folder, "MapData_Text", "02_0");
        // The copy swaps every ",61," entry for ",62,". The colour-C tank later seen at stage 2,
        // after the file is deleted, depends on this one load being kept.
        System.IO.File.WriteAllText(map + "2.txt", System.IO.File.ReadAllText(map + "1.txt").Replace(",61,", ",62,"));
        Resources.Load("MapData_Text/02_02");
        System.IO.File.Delete(map + "2.txt");
        StageSelect();

        Assert.Equal(1, Data.m_Stage);
        Assert.Equal(Data.TankType.JUMP_TANK, Data.m_TankType);
        Assert.False(Lit("C1_UI_InfoText_1"));
        // Mission 2 stage 1 places its colour-A enemy at z −200 rather than stage 1 of mission 1's
        // −400.
        Assert.Equal(new[] { new Vector3(1000, 0, -200) }, Tanks());

        // At stage 2 only the colour-C enemy appears, at the same spot.
        Tap("C1_UI_Arrow_TR_1", 30);
        Assert.Empty(Tanks());
        Assert.Equal(new[] { new Vector3(1000, 0, -200) }, Tanks("C"));
        // Each card marks the tanks that cleared its stage: stage 1 both, stage 2 neither.
        Assert.Equal(new[] { "B_1", "A_1", "B_2", "A_2" }, new[] { "B_1", "A_1", "B_2", "A_2" }
            .Select(card => Shown("C1_UI_StageInfo_Tank_" + card).Substring("C1_UI_StageInfo_Tank_".Length)));
        Assert.DoesNotContain("origin = null!", Log);
        // Back returns to mission select. Mission 2's stage entry keeps the stage left on (2), and
        // mission 1's reads 1.
        Tap("C1_UI_BackBtnText_1", 45);
        Assert.Equal("003_MissionSelect", Host.LoadedScene);
        Assert.Equal(new[] { 1, 2 }, new[] { Data.m_StageKeep[1], Data.m_StageKeep[2] });
        Assert.Equal(Data.TankType.JUMP_TANK, Data.m_TankKeep[2]);

        // m_Stage is reset to 1, yet the screen restores 2 from mission 2's stage entry.
        Data.m_Stage = 1;
        StageSelect();
        Assert.Equal(2, Data.m_Stage);
        Assert.Equal("C1_UI_StageInfo_Num_2", Shown("C1_UI_StageInfo_Num_2_1"));

        // The question button opens the tutorial, and no interstitial is shown on that path.
        Tap("C1_UI_QuestionBtn_1", 45);
        Assert.Equal("006_Tutorial", Host.LoadedScene);
        Assert.DoesNotContain(Log, l => l.StartsWith("Interstitial shown"));
    }
}
