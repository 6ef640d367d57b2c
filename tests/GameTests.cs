using System;
using System.Linq;
using GDATA;
using TANK_ENEMY;
using UnityEngine;
using Xunit;

// The game scene (005_Game): PartGame builds the stage from its map, then the player's tank, the
// enemies and the shells play through the game's own classes.
public class GameTests : EngineTest
{
    Camera m_Main;
    string m_Asked;

    // Puts the shared game state where a fresh start of the game scene finds it.
    static void ResetGame(int mission, int stage)
    {
        g_Data.InitGroubalData();
        g_Data.m_MissionNum = mission;
        g_Data.m_Stage = stage;
        g_Data.m_TankType = g_Data.TankType.POWER_TANK;
        g_Data.m_IF_Flg = 'l';
        g_Data.m_MutekiMode = false;
        g_Data.m_AimingFlg = false;
        Array.Clear(g_Data.Field, 0, g_Data.Field.Length);
        MANAGE_SOUND.MgrSound.StopBgm(0);
        UnityEngine.Random.seed = 1;
    }

    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = Put(name, components);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 localPos, Vector3 size)
    {
        GameObject go = Make(name, parent, typeof(MeshRenderer), typeof(MeshFilter), typeof(BoxCollider));
        go.transform.localPosition = localPos;
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    // The objects that PartGame and its helpers look up. The GUI camera is orthographic, one unit a
    // pixel, so a screen point (x, y) hits world (x - 480, y - 270).
    void BuildGameScene()
    {
        Make("COMN_FadeBg_1", null, typeof(MeshRenderer));
        GameObject cam = Make("Camera", null, typeof(Camera));
        m_Main = cam.GetComponent<Camera>();
        cam.transform.rotation = Quaternion.Euler(65, 0, 0);
        GuiCamera("GuiCamera");
        Make("GuiCamera_2", null, typeof(Camera));
        GameObject lader = Make("LaderCamera", null, typeof(Camera), typeof(LaderCamera));
        lader.GetComponent<Camera>().orthographic = true;

        GameObject gui1 = Make("GUI_1");
        GameObject gui2 = Make("GUI_2");
        Make("CursorOrigin_1");
        foreach (string n in new[] { "ST1_UI_Cursor_A_1", "ST1_UI_Cursor_A_X", "ST1_UI_Cursor_A_Y", "ST1_UI_Cursor_B_Max_1",
                                     "ST1_UI_CtlPad_3", "ST1_UI_ChargeGauge_Max_1", "ST1_UI_UITransChange_1", "ST1_UI_UITransChange_2",
                                     "ST1_UI_ChargeGauge_1_L", "ST1_UI_ChargeGauge_1_R", "ST1_UI_ChargeTank_1", "ST1_UI_ChargeText_1", "ST1_UI_ChargeBg_1" })
            Make(n, gui1.transform, typeof(MeshRenderer), typeof(MeshFilter));
        // The pad sits where ManageInput puts its centre: half the pad width in and 105 pixels up.
        Box("ST1_UI_CtlPad_1", null, new Vector3(-380, -165, 0), new Vector3(200, 200, 1));
        Make("ST1_UI_CtlPad_2", gui1.transform);
        Box("ST1_UI_Pause_1", null, new Vector3(-360, 210, 0), new Vector3(100, 60, 1));
        // GUI_2 is placed at x -120, so the menu buttons land at the screen's middle column.
        for (int i = 1; i <= 3; i++)
        {
            Box("ST1_UI_MenuBtnBg_" + i, gui2.transform, new Vector3(120, 100 - 100 * i, 0), new Vector3(200, 80, 1));
            Make("ST1_UI_MenuBtnText_" + i, gui2.transform, typeof(MeshRenderer), typeof(MeshFilter));
        }
        string[] mes = { "STAGE_1", "Num_0_1", "Num_0_2", "Line_1", "Clear_1" };
        mes = mes.Concat("STAGECLEAR_S_1 STAGECLEAR_T_1 STAGECLEAR_A_1 STAGECLEAR_G_1 STAGECLEAR_E_1 STAGECLEAR_C_1 STAGECLEAR_L_1 STAGECLEAR_E_2 STAGECLEAR_A_2 STAGECLEAR_R_1".Split(' '))
                 .Concat("READY_R_1 READY_E_1 READY_A_1 READY_D_1 READY_Y_1 PAUSE_P_1 PAUSE_A_1 PAUSE_U_1 PAUSE_S_1 PAUSE_E_1".Split(' '))
                 .Concat("GAMEOVER_G_1 GAMEOVER_A_1 GAMEOVER_M_1 GAMEOVER_E_1 GAMEOVER_O_1 GAMEOVER_V_1 GAMEOVER_E_2 GAMEOVER_R_1".Split(' ')).ToArray();
        foreach (string n in mes)
        {
            GameObject go = Make("ST1_UI_GameMes_" + n, gui2.transform, typeof(MeshRenderer), typeof(MeshFilter), typeof(Animation));
            // READY shows for a second before play starts.
            if (n.StartsWith("READY")) go.GetComponent<Animation>().AddClip(new AnimationClip { name = "Start", length = 1 }, "Start");
        }
        for (int i = 1; i <= 5; i++) Make("ST1_UI_LifeGauge_1_" + i, gui1.transform, typeof(MeshRenderer));
        for (int i = 0; i < 3; i++) Make("ST1_UI_LadarNum_" + i, gui1.transform, typeof(MeshRenderer), typeof(MeshFilter));
        for (int i = 0; i < 10; i++)
        {
            GameObject digit = Make("LadarNum_" + i, gui1.transform, typeof(MeshRenderer), typeof(MeshFilter));
            digit.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[i + 1] };   // told apart by size
        }
        Make("ST1_UI_LadarBg_1", gui1.transform);
        Make("BaseMaker", gui1.transform);
        Make("Jingle", null, typeof(AudioSource));
        foreach (string n in new[] { "Stage_A_0", "Stage_A_1" })
            Make(n, null, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip();

        // The map maker's pieces: each a mesh that the map merges into "Map".
        Make("Map", null, typeof(MeshFilter));
        var maker = Make("MapMaker", null, typeof(MakeMap_Tank_4Text)).GetComponent<MakeMap_Tank_4Text>();
        GameObject Piece(string n)
        {
            GameObject p = Make(n, null, typeof(MeshFilter));
            p.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(50, 0, 0), new Vector3(0, 0, 50) }, triangles = new[] { 0, 1, 2 } };
            return p;
        }
        maker.Block_A_1 = Piece("Block_A_1"); maker.Block_A_2 = Piece("Block_A_2");
        maker.Floar_A_1 = Piece("Floar_A_1"); maker.Floar_B_1 = Piece("Floar_B_1"); maker.Floar_C_1 = Piece("Floar_C_1");
        maker.Hole_A_1 = Piece("Hole_A_1"); maker.Hole_A_2 = Piece("Hole_A_2");
        maker.Wall_A_1 = Piece("Wall_A_1"); maker.Wall_A_2 = Piece("Wall_A_2");
        maker.BG_1 = Make("BG_1");

        Make("Game", null, typeof(PartGame));
        Host.SceneBuilder = name => m_Asked = name;
    }

    // The screen point that the main camera shows a ground point at (perspective, full rect).
    Vector2 ToScreen(Vector3 world)
    {
        Transform t = m_Main.transform;
        Vector3 d = world - t.position;
        float z = Vector3.Dot(d, t.forward), h = Mathf.Tan(m_Main.fieldOfView * Mathf.Deg2Rad / 2);
        float aspect = (float)Screen.width / Screen.height;
        float nx = Vector3.Dot(d, t.right) / (z * h * aspect), ny = Vector3.Dot(d, t.up) / (z * h);
        return new Vector2((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height);
    }

    static void Touch(int finger, Vector2 pos, TouchPhase phase)
    {
        Input.touches = Input.touches.Concat(new[] { new Touch { fingerId = finger, position = pos, phase = phase } }).ToArray();
    }

    static bool Visible(string path) { return GameObject.Find(path).GetComponent<Renderer>().enabled; }

    static string Shown(string path) { return GameObject.Find(path).GetComponent<MeshFilter>().sharedMesh?.name; }

    // Runs frames until play starts (the aiming is switched on), through the fade and READY.
    static int PlayStarts()
    {
        int frames = 0;
        while (!g_Data.m_AimingFlg && frames < 200) { Host.Frame(); frames++; }
        return frames;
    }

    int Enemies() { return g_Data.m_Enemys.Count(e => e.m_Flg); }

    [Fact]
    public void Stage0101PlayerDrivesToTheWallShootsTheEnemyAndTheClearIsSaved()
    {
        ResetGame(1, 1);
        BuildGameScene();

        int frames = PlayStarts();
        Assert.InRange(frames, 100, 120);   // 40 frames of fade, then READY for a second
        // 01_01: walls round rows 0..9 and columns 0..13, the player at row 4 column 3, one enemy at
        // row 4 column 10.
        Assert.Equal(13, g_Data.m_MapX);
        Assert.Equal(9, g_Data.m_MapZ);
        Assert.Equal('1', g_Data.Field[0, 5]);
        Assert.Equal('0', g_Data.Field[4, 3]);
        Assert.Equal(new Vector3(300, 0, -400), g_Data.m_Player.m_Pos);
        Assert.Equal(1, Enemies());
        // "STAGE 01": the ones digit, then the tens digit.
        Assert.Equal("ST1_UI_GameMes_Num_1", Shown("GUI_2/ST1_UI_GameMes_Num_0_1"));
        Assert.Equal("ST1_UI_GameMes_Num_0", Shown("GUI_2/ST1_UI_GameMes_Num_0_2"));
        Assert.Equal(2, GameObject.Find("ST1_UI_LadarNum_0").GetComponent<MeshFilter>().sharedMesh.vertices.Length);   // "1"
        Assert.NotEmpty(GameObject.Find("Map").GetComponent<MeshFilter>().mesh.vertices);
        // The radar camera looks at the middle of the map.
        Assert.Equal(new Vector3(650, -5000, -450), GameObject.Find("LaderCamera").transform.localPosition);
        Assert.Equal(5, g_Data.m_Player.m_Life);
        Assert.True(Visible("ST1_UI_LifeGauge_1_5"));

        // Pad pushed up (toward row 0): the tank drives until the wall row stops it.
        var up = new Vector2(g_Data.m_IF_Width / 2, 165);
        for (int i = 0; i < 80; i++) { Touch(0, up, i == 0 ? TouchPhase.Began : TouchPhase.Moved); Host.Frame(); }
        Touch(0, up, TouchPhase.Ended); Host.Frame();
        Assert.Equal(0f, g_Data.m_Player.m_Rot);
        Assert.InRange(g_Data.m_Player.m_Pos.z, -100f, -90f);
        Assert.Equal(300f, g_Data.m_Player.m_Pos.x);

        // Aim at the enemy with a finger on the field, let go to fire; again until it is gone.
        for (int shot = 0; shot < 20 && Enemies() > 0; shot++)
        {
            Vector2 aim = ToScreen(g_Data.m_Enemys.First(e => e.m_Flg).m_Pos);
            Touch(1, aim, TouchPhase.Began); Host.Frame();
            Touch(1, aim, TouchPhase.Ended); Host.Frame();
            for (int i = 0; i < 120 && Enemies() > 0 && g_Data.m_Bullets.Any(b => b.m_Flg); i++) Host.Frame();
        }
        Assert.Equal(0, Enemies());
        Assert.Single(GameObject.Find("ST1_UI_LadarNum_0").GetComponent<MeshFilter>().sharedMesh.vertices);   // "0"
        Assert.True(g_Data.m_Player.m_Life > 0);

        Host.Frames(55);
        Assert.Equal(10, PlayerPrefs.GetInt("01_01"));
        Assert.Equal(10, g_Data.ClearData[1, 1]);
        Assert.True(Visible("GUI_2/ST1_UI_MenuBtnBg_1"));   // to stage select
        Assert.False(Visible("GUI_2/ST1_UI_MenuBtnBg_2"));
        Assert.True(Visible("GUI_2/ST1_UI_MenuBtnBg_3"));   // next stage
        Assert.Equal(new[] { "ST1_UI_MenuBtnText_1", "ST1_UI_MenuBtnText_4" }, new[] { Shown("GUI_2/ST1_UI_MenuBtnText_1"), Shown("GUI_2/ST1_UI_MenuBtnText_3") });
        Assert.Equal("ST1_UI_GameMes_Clear_3", Shown("GUI_2/ST1_UI_GameMes_Clear_1"));   // a first clear
        Assert.DoesNotContain("origin = null!", Log);

        Input.Tap(480, 70);
        Host.Frames(45);
        Assert.Equal("005_Game", m_Asked);
        Assert.Equal(2, g_Data.m_Stage);
    }

    [Fact]
    public void PauseFreezesPlayAndResumesThenEnemyShellsEndTheJumpTanksGame()
    {
        ResetGame(1, 1);
        g_Data.m_TankType = g_Data.TankType.JUMP_TANK;
        BuildGameScene();
        PlayStarts();
        Assert.Equal(3, g_Data.m_Player.m_Life);
        Assert.False(Visible("ST1_UI_ChargeTank_1"));   // the jump tank has no charge
        AudioSource music = GameObject.Find("Stage_A_0").GetComponent<AudioSource>(), music2 = GameObject.Find("Stage_A_1").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        // The pause button is on the pad side; the menu offers select, retry and resume.
        Touch(0, new Vector2(120, 480), TouchPhase.Began);
        Host.Frame();
        Assert.True(Visible("GUI_2/ST1_UI_MenuBtnBg_1") && Visible("GUI_2/ST1_UI_MenuBtnBg_2") && Visible("GUI_2/ST1_UI_MenuBtnBg_3"));
        Assert.False(music.isPlaying);
        Tank_Enemy enemy = g_Data.m_Enemys.First(e => e.m_Flg);
        Vector3 at = enemy.m_Pos;
        int timer = enemy.m_AttackTimer;
        Host.Frames(60);
        Assert.Equal(at, enemy.m_Pos);
        Assert.Equal(timer, enemy.m_AttackTimer);

        Input.Tap(480, 70);
        Host.Frame();
        Assert.False(Visible("GUI_2/ST1_UI_MenuBtnBg_3"));
        Assert.True(music.isPlaying || music2.isPlaying);
        Assert.True(g_Data.m_AimingFlg);

        // The phone leaves the game during play: the pause menu opens, as with the button.
        Host.Focus(false);
        Host.Frame();
        Assert.True(Visible("GUI_2/ST1_UI_MenuBtnBg_3"));
        Input.Tap(480, 70);
        Host.Frame();
        Assert.False(Visible("GUI_2/ST1_UI_MenuBtnBg_3"));

        // The player stands still; the enemy's shells take its life.
        int frames = 0;
        for (; frames < 5000 && g_Data.m_Player.m_Life > 0; frames++) Host.Frame();
        Assert.Equal(0, g_Data.m_Player.m_Life);
        Assert.False(Visible("ST1_UI_LifeGauge_1_1"));
        Host.Frame();
        Assert.False(g_Data.m_Player.m_Model.activeSelf);
        Assert.Equal(1, Enemies());

        Host.Frames(100);
        Assert.True(Visible("GUI_2/ST1_UI_MenuBtnBg_1"));   // to stage select
        Assert.True(Visible("GUI_2/ST1_UI_MenuBtnBg_3"));   // retry
        Input.Tap(480, 70);
        Host.Frames(45);
        Assert.Equal("005_Game", m_Asked);
        Assert.Equal(1, g_Data.m_Stage);
        Assert.Equal(0, PlayerPrefs.GetInt("01_01"));
    }

    // A walled 14 by 10 field with a hole across column 6, and the game's object pools as PartGame
    // fills them; the player's tank stands at row 4, column 3.
    static void Arena(g_Data.TankType tank)
    {
        ResetGame(1, 1);
        g_Data.m_TankType = tank;
        for (int r = 0; r < 10; r++)
            for (int c = 0; c < 14; c++)
                g_Data.Field[r, c] = r == 0 || r == 9 || c == 0 || c == 13 ? '1' : c == 6 ? '3' : '0';
        g_Data.m_MapX = 13; g_Data.m_MapZ = 9;
        for (int i = 0; i < g_Data.ENEMY_MAX; i++) g_Data.m_Enemys[i] = new Tank_Enemy();
        for (int i = 0; i < g_Data.BULLET_MAX; i++) g_Data.m_Bullets[i] = new Bullet_A();
        for (int i = 0; i < g_Data.BULLET_MAX2; i++) g_Data.m_Bullet2[i] = new Bullet_B();
        for (int i = 0; i < g_Data.TAIL_MAX; i++) g_Data.m_Tail[i] = new Bullet_Tail();
        for (int i = 0; i < 4; i++) g_Data.m_AimingObj[i] = Make("Aim" + i, null, typeof(MeshRenderer));
        foreach (string n in new[] { "ST1_UI_ChargeGauge_Max_1", "ST1_UI_Cursor_B_Max_1" }) Make(n, null, typeof(MeshRenderer));
        for (int i = 1; i <= 5; i++) Make("ST1_UI_LifeGauge_1_" + i, null, typeof(MeshRenderer));
        Make("BaseMaker"); Make("ST1_UI_LadarBg_1");
        g_Data.m_Player.Init(new Vector3(300, 0, -400));
    }

    static void Fly(Obj_Base shell)
    {
        for (int i = 0; i < 400 && shell.m_Flg; i++) shell.Exec();
    }

    [Fact]
    public void AHoleStopsTheTankButNotItsShellsAndTheOuterWallEndsOrBouncesThem()
    {
        Arena(g_Data.TankType.POWER_TANK);
        Tank_Player tank = g_Data.m_Player;
        for (int i = 0; i < 100; i++) { g_Data.m_MoveRot = 90; tank.Exec(); }
        Assert.InRange(tank.m_Pos.x, 504.5f, 510f);     // its front edge stays out of column 6

        Bullet_A shell = g_Data.m_Bullets[0];
        shell.Init(new Vector3(500, 39.5f, -400), 90, 8);
        Fly(shell);
        Assert.False(shell.m_Flg);                      // crossed the hole, ended at the wall
        Assert.InRange(shell.m_Pos.x, 1220f, 1250f);

        // The jump tank's shell bounces off the wall once and flies back over the hole.
        g_Data.m_TankType = g_Data.TankType.JUMP_TANK;
        shell.Init(new Vector3(500, 39.5f, -400), 90, 8);
        for (int i = 0; i < 150; i++) shell.Exec();
        Assert.True(shell.m_Flg);
        Assert.Equal(270f, shell.m_Rot);
        Assert.InRange(shell.m_Pos.x, 500f, 1100f);
    }

    [Fact]
    public void EnemyShellsTakeLifeUnlessTheTankJumpsOrIsInvincibleAndTheGaugeShowsIt()
    {
        Arena(g_Data.TankType.POWER_TANK);
        Tank_Player tank = g_Data.m_Player;
        Bullet_B shell = g_Data.m_Bullet2[0];
        Assert.Equal(5, tank.m_Life);

        shell.Init(new Vector3(500, 39.5f, -400), 270, 5, g_Data.BULLET_TYPE.BT_NORMAL, false);
        Fly(shell);
        Assert.Equal(4, tank.m_Life);
        Assert.Equal(g_Data.DAMAGE_COUNT, tank.m_DamageCount);
        Assert.True(Visible("ST1_UI_LifeGauge_1_4"));
        Assert.False(Visible("ST1_UI_LifeGauge_1_5"));

        // A shell flies under a jumping tank.
        tank.m_JumpFlg = true;
        shell.Init(new Vector3(500, 39.5f, -400), 270, 5, g_Data.BULLET_TYPE.BT_NORMAL, false);
        Fly(shell);
        Assert.Equal(4, tank.m_Life);
        tank.m_JumpFlg = false;

        // Invincibility guards the player's tank only; a boss's gauge shows its life.
        Tank_Enemy boss = g_Data.m_Enemys[0];
        boss.Init(new Vector3(1000, 0, -400), EnemyType.ET_NORMAL, g_Data.BULLET_TYPE.BT_NORMAL, 11);
        g_Data.m_MutekiMode = true;
        tank.Damage(3);
        boss.Damage(3);
        boss.DrawLifeGauge();
        Assert.Equal(4, tank.m_Life);
        Assert.Equal(7, boss.m_Life);
        Transform bar = boss.m_Model.transform.Find("ST1_TankLife_Root_1(Clone)/ST1_TankLife_1");
        Assert.Equal(0.7f, bar.localScale.x, 3);
        Assert.True(bar.gameObject.activeInHierarchy);
        boss.Damage(20);
        Assert.Equal(0, boss.m_Life);                   // never below 0

        g_Data.m_MutekiMode = false;
        shell.Init(new Vector3(500, 39.5f, -400), 270, 5, g_Data.BULLET_TYPE.BT_BOMB, false);
        Fly(shell);
        Assert.Equal(1, tank.m_Life);                   // a bomb takes 3
        Assert.True(Visible("ST1_UI_LifeGauge_1_1"));
        Assert.False(Visible("ST1_UI_LifeGauge_1_2"));
    }
}
