/*
 * Drives one tank enemy. Init spawns its model and radar marker and sets life, size and timing
 * from the bullet type, a level and a boss digit. Exec then advances the tank one step per call,
 * called a frame below. Exec plays the hit flash, runs the state machine chosen by m_Type, and
 * lets the avoid types dodge player bullets through SearchBullet. It then copies m_Pos and m_Rot
 * onto the model and tears everything down at zero life. m_St selects attack (0), blocked nudge
 * (1) or roaming (2), and m_AttackTimer serves as both the cooldown and the attack frame count.
 * Init must run before Exec, Shot or DrawLifeGauge, which use m_Model.
 */
using UnityEngine;

namespace TANK_ENEMY{
    /// <summary>
    /// 戦車型エネミー
    /// </summary>
    public class Tank_Enemy : Obj_Base {
        //--------------------
        // Variables
        //--------------------
        //外部からもらう情報
        public EnemyType m_Type;                    //エネミーの挙動タイプ

        //弾の種類
        public GDATA.g_Data.BULLET_TYPE m_BulletType;

        /// <summary>
        /// Roaming sub-state used only while m_St is 2: 0 picks a random heading, 1 turns by m_Dir,
        /// 2 drives straight, 3 stands still until m_ActionTimer reaches zero. Init does not set
        /// it, so with its default of 0 the first roaming frame randomizes the heading.
        /// </summary>
        public int m_St2;
        /// <summary>
        /// Frames left in the current roaming sub-state. It is refilled to m_AttackMaxTime / 4 +
        /// Random.Range(0, m_AttackMaxTime), which is 30 to 149 for an m_AttackMaxTime of 120.
        /// </summary>
        public int m_ActionTimer;						// 行動切り替えタイマー
        /// <summary>
        /// Saved when an attack starts and the tank snaps to face the player. It is written back to
        /// m_Rot when the attack state ends, so roaming resumes on the old heading.
        /// </summary>
        public float m_BeforeRot;						// 射撃停止前の向き

        public bool m_Wall;
        public short m_Action;
        /// <summary>
        /// Both are reset whenever a move is blocked by a wall, the player or another enemy: wrad
        /// to 0 and angleno to a random 0 to 3.
        /// </summary>
        public float wrad;
        public int angleno;

        //判定
        private bool m_AvoidFlg;                        //弾
        /// <summary>
        /// Cleared at the start of each movement update and set true only by the attack state.
        /// SearchBullet runs after the movement update in Exec, so it never turns the tank
        /// mid-attack.
        /// </summary>
        private bool m_AvoidStop;                       //エネミー


        /// <summary>
        /// Frames until SearchBullet next tries a dodge. Init seeds it with 30 to 110, and each
        /// attempt, taken or refused, reloads it with 30 to 140, because the integer Random.Range
        /// excludes its upper bound.
        /// </summary>
        private int m_AvoidWait;
        /// <summary>
        /// Set to 30 by a dodge and decremented at the top of each Exec. While it is above zero,
        /// ExecEnemy_Normal's roaming turn and ExecEnemy_Escape's turn on seeing the player are
        /// skipped, so the dodge heading holds.
        /// </summary>
        private int m_AvoidCount;
        /// <summary>
        /// Which way the roaming turn goes. Code that tests only for DIR_LEFT turns right for
        /// DIR_STRAIGHT as well, while ExecEnemy_Normal's sub-state 1 switch does not turn at all
        /// for DIR_STRAIGHT.
        /// </summary>
        public DIR_TYPE m_Dir;                          //エネミー移動方向タイプ
        /// <summary>
        /// A short counter with two roles. While roaming it counts down, and an attack is attempted
        /// once it is at or below 0. In the attack state it counts up from 0, and Shot fires on
        /// particular values of it. AttackOrder zeroes it.
        /// </summary>
        public short m_AttackTimer;						// 攻撃出現タイマー
        /// <summary>
        /// Ones digit of the lv passed to Init. The stat, bullet speed and dodge chance tables only
        /// have entries for 1 to 3.
        /// </summary>
        public int m_Level;
        /// <summary>
        /// Radar blip parented under the radar background object. It is moved through
        /// SetMarkerPosition on every Exec and destroyed on death.
        /// </summary>
        public GameObject m_Marker = null;
        /// <summary>
        /// Starting life. The gauge uses it to show m_Life as a fraction, and the death gimmick
        /// receives it.
        /// </summary>
        public short m_LifeMax;
        /// <summary>
        /// Created only for bosses. For regular tanks it stays null, which makes DrawLifeGauge and
        /// ExecLifeGauge return at once.
        /// </summary>
        private GameObject m_LifeGauge = null;					//体力ゲージ枠
        /// <summary>
        /// The bar inside the gauge, whose x scale is set to m_Life / m_LifeMax.
        /// </summary>
        private Transform m_LifeGaugeChild = null;		//体力ゲージ
        /// <summary>
        /// Frames the gauge stays visible after DrawLifeGauge. ExecLifeGauge counts it down and
        /// hides the gauge at 0.
        /// </summary>
        private int m_LifegaugeCount;
        /// <summary>
        /// True when lv / 10 is non-zero in Init, for example lv 12. It switches to boss life,
        /// scale, stats, bullet speeds, sounds and the larger death gimmick.
        /// </summary>
        public bool m_BossFlg;

        /// <summary>
        /// Player distance below which an attack is tried: 800 for regular tanks and 1200 for
        /// bosses, for levels 1 to 3.
        /// </summary>
        public float m_SearchRange;
        public int m_ActionMaxTime;
        /// <summary>
        /// Upper bound for the random attack cooldown, which runs from m_AttackMaxTime / 4 to just
        /// below m_AttackMaxTime. It also scales the m_ActionTimer refills, so lower values make a
        /// tank attack and change course more often.
        /// </summary>
        public int m_AttackMaxTime;



        //--------------------
        // クリエイト
        //--------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Tank_Enemy()
        {

        }


        private void Start()
        {


        }

        //--------------------
        // イニシャライズ
        //--------------------
        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public void Init(Vector3 pos, EnemyType etype, GDATA.g_Data.BULLET_TYPE btype, int lv)
        {

            // lv packs two values: the tens digit flags a boss and the ones digit is the level.
            // For example, lv 12 gives a boss at level 2, and lv 3 gives a regular tank at level
            // 3.
            if (lv / 10 == 0)
            {
                m_BossFlg = false;
            }
            else
            {
                m_BossFlg = true;
            }
            // From here on, lv and m_Level hold only the ones digit, so every later table sees 0
            // to 9, of which only 1 to 3 have entries.
            lv = lv % 10;
            m_Level = lv;

            // The bullet type chooses both the model prefab and the base life, from 1 for
            // BT_NORMAL up to 5 for BT_BOMB. Bosses overwrite this life further down.
            switch (btype)
            {
                case GDATA.g_Data.BULLET_TYPE.BT_NORMAL:
                    m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankE_A"), pos, Quaternion.Euler(0, 0, 0));
                    m_Life = m_LifeMax = (short)1;
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_3WAY:
                    m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankE_E"), pos, Quaternion.Euler(0, 0, 0));
                    m_Life = m_LifeMax = (short)4;
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_CONTINUES:
                    m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankE_B"), pos, Quaternion.Euler(0, 0, 0));
                    m_Life = m_LifeMax = (short)3;
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_BOUND:
                    m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankE_D"), pos, Quaternion.Euler(0, 0, 0));
                    m_Life = m_LifeMax = (short)2;
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_BOMB:
                    m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankE_F"), pos, Quaternion.Euler(0, 0, 0));
                    m_Life = m_LifeMax = (short)5;
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_LEAD:
                    m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankE_C"), pos, Quaternion.Euler(0, 0, 0));
                    m_Life = m_LifeMax = (short)2;
                    break;
            }

            // Common starting state. Heading 0 faces +z, since movement uses sin for x and cos for
            // z. Speed is 4 before the level tables run, m_St 2 makes the first Exec roam, and
            // size and collide size are both 40.
            m_Pos = pos;
            m_Mv = new Vector3(0, 0, 0);
            m_Rot = 0.0f;
            m_Speed = 4.0f;
            m_Flg = true;
            m_St = 2;
            m_Size = 40;
            m_CollideSize = 40;
            m_Type = etype;
            m_BulletType = btype;

            // The radar blip copies the scale of the object named BaseMaker and is parented to
            // ST1_UI_LadarBg_1, so GameObject.Find must locate both objects when Init runs.
            m_Marker = (GameObject)Instantiate(Resources.Load("ST1_UI_LaderMark_2"), new Vector3(0, 0, 5), Quaternion.Euler(90, 0, 0));
            m_Marker.transform.localScale = GameObject.Find("BaseMaker").transform.localScale;
            m_Marker.transform.parent = GameObject.Find("ST1_UI_LadarBg_1").transform;
            SetMarkerPosition(m_Marker);

            // The first dodge attempt comes after 30 to 110 frames. The integer Random.Range
            // excludes 12, so the factor is 3 to 11.
            m_AvoidWait = Random.Range(3, 12) * 10;
            m_AvoidCount = 0;

            //ボス・モデルセット 等々
            if (m_BossFlg)
            {
                // Bosses ignore the per-bullet life and get 10, double model scale, m_Size 48 and
                // collide size 80. The marker gets a fixed 0.6 scale in place of the BaseMaker
                // scale.
                m_Life = m_LifeMax = (short)10;
                m_Model.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
                m_Size = 48;
                m_CollideSize = 40 + 40;
                m_Marker.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }


            // Stat tables keyed by type, then level. For regular tanks all four types share the
            // same numbers: level 1 is speed 4 with m_AttackMaxTime 120, level 2 is speed 5 with
            // 90, and level 3 is speed 6 with 60, all with search range 800. A level with no case
            // leaves these fields unchanged, with m_Speed at the 4 set above.
            if (!m_BossFlg)
            {
                switch (m_Type)
                {
                    case EnemyType.ET_NORMAL:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 800.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 50;
                                break;
                            case 2:
                                m_SearchRange = 800.0f;
                                m_Speed = 5.0f;
                                m_AttackMaxTime = 90;
                                m_ActionMaxTime = 30;
                                break;
                            case 3:
                                m_SearchRange = 800.0f;
                                m_Speed = 6.0f;
                                m_AttackMaxTime = 60;
                                m_ActionMaxTime = 10;
                                break;
                        }
                        break;
                    case EnemyType.ET_ESCAPE:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 800.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 50;
                                break;
                            case 2:
                                m_SearchRange = 800.0f;
                                m_Speed = 5.0f;
                                m_AttackMaxTime = 90;
                                m_ActionMaxTime = 30;
                                break;
                            case 3:
                                m_SearchRange = 800.0f;
                                m_Speed = 6.0f;
                                m_AttackMaxTime = 60;
                                m_ActionMaxTime = 10;
                                break;
                        }
                        break;
                    case EnemyType.ET_NORMAL_AVOID:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 800.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 50;
                                break;
                            case 2:
                                m_SearchRange = 800.0f;
                                m_Speed = 5.0f;
                                m_AttackMaxTime = 90;
                                m_ActionMaxTime = 30;
                                break;
                            case 3:
                                m_SearchRange = 800.0f;
                                m_Speed = 6.0f;
                                m_AttackMaxTime = 60;
                                m_ActionMaxTime = 10;
                                break;
                        }
                        break;
                    case EnemyType.ET_ESCAPE_AVOID:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 800.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 50;
                                break;
                            case 2:
                                m_SearchRange = 800.0f;
                                m_Speed = 5.0f;
                                m_AttackMaxTime = 90;
                                m_ActionMaxTime = 30;
                                break;
                            case 3:
                                m_SearchRange = 800.0f;
                                m_Speed = 6.0f;
                                m_AttackMaxTime = 60;
                                m_ActionMaxTime = 10;
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Boss tables are slower and wait longer. Search range is 1200, speed is 2, 3 and
                // 4, and m_AttackMaxTime is 180, 150 and 120 for levels 1 to 3. The exception is
                // ET_ESCAPE_AVOID, which keeps 180 at every level.
                switch (m_Type)
                {
                    case EnemyType.ET_NORMAL:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 1200.0f;
                                m_Speed = 2.0f;
                                m_AttackMaxTime = 180;
                                m_ActionMaxTime = 60;
                                break;
                            case 2:
                                m_SearchRange = 1200.0f;
                                m_Speed = 3.0f;
                                m_AttackMaxTime = 150;
                                m_ActionMaxTime = 40;
                                break;
                            case 3:
                                m_SearchRange = 1200.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 20;
                                break;
                        }
                        break;
                    case EnemyType.ET_ESCAPE:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 1200.0f;
                                m_Speed = 2.0f;
                                m_AttackMaxTime = 180;
                                m_ActionMaxTime = 60;
                                break;
                            case 2:
                                m_SearchRange = 1200.0f;
                                m_Speed = 3.0f;
                                m_AttackMaxTime = 150;
                                m_ActionMaxTime = 40;
                                break;
                            case 3:
                                m_SearchRange = 1200.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 20;
                                break;
                        }
                        break;
                    case EnemyType.ET_NORMAL_AVOID:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 1200.0f;
                                m_Speed = 2.0f;
                                m_AttackMaxTime = 180;
                                m_ActionMaxTime = 60;
                                break;
                            case 2:
                                m_SearchRange = 1200.0f;
                                m_Speed = 3.0f;
                                m_AttackMaxTime = 150;
                                m_ActionMaxTime = 40;
                                break;
                            case 3:
                                m_SearchRange = 1200.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 120;
                                m_ActionMaxTime = 20;
                                break;
                        }
                        break;
                    case EnemyType.ET_ESCAPE_AVOID:
                        switch (m_Level)
                        {
                            case 1:
                                m_SearchRange = 1200.0f;
                                m_Speed = 2.0f;
                                m_AttackMaxTime = 180;
                                m_ActionMaxTime = 60;
                                break;
                            case 2:
                                m_SearchRange = 1200.0f;
                                m_Speed = 3.0f;
                                m_AttackMaxTime = 180;
                                m_ActionMaxTime = 40;
                                break;
                            case 3:
                                m_SearchRange = 1200.0f;
                                m_Speed = 4.0f;
                                m_AttackMaxTime = 180;
                                m_ActionMaxTime = 40;
                                break;
                        }
                        break;
                }
            }

            //ライフゲージ作製
            if (m_BossFlg)
            {
                // Only bosses get a floating life gauge. It is parented to the model at a local
                // offset of 75 above it, so it moves and turns with the tank, and its bar is
                // looked up by child name.
                m_LifeGauge = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_TankLife_Root_1"), pos, Quaternion.identity);
                m_LifeGauge.transform.parent = m_Model.transform;
                m_LifeGauge.transform.localPosition = new Vector3(0, 75, 0);
                m_LifeGauge.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                m_LifeGaugeChild = m_LifeGauge.transform.FindChild("ST1_TankLife_1");
                // Only the root is hidden, so DrawLifeGauge's SetActive(true) shows the bar too.
                m_LifeGauge.SetActive(false);
                // With no display time left, ExecLifeGauge leaves the hidden gauge alone until
                // DrawLifeGauge is called.
                m_LifegaugeCount = 0;
            }
            // Cleared so a newly spawned tank plays no hit flash.
            m_DamageCount = 0;
            // The first attack check comes after m_AttackMaxTime / 4 to m_AttackMaxTime - 1
            // roaming frames. For m_AttackMaxTime 120, that is 30 to 119.
            m_AttackTimer = (short)Random.Range(m_AttackMaxTime / 4, m_AttackMaxTime);

        }

        //--------------------
        // ライフゲージセットメソッド
        //--------------------
        /// <summary>
        /// ライフゲージのセット
        /// </summary>
        public void DrawLifeGauge()
        {
            //ゲージがない場合はセットしない
            if (m_LifeGauge == null)
            {
                return;
            }

            // Each call shows the gauge and restarts its display time, so it stays up for another
            // 180 ExecLifeGauge calls after the latest call.
            m_LifeGauge.SetActive(true);
            m_LifegaugeCount = 180;

            // Negative life is clamped to 0 before dividing by m_LifeMax, so the bar width never
            // goes below 0. A boss with 4 of 10 life shows a bar at 0.4 of full width.
            float hRatio = Mathf.Max((float)m_Life, 0);
            hRatio /= m_LifeMax;

            m_LifeGaugeChild.transform.localScale = new Vector3(hRatio, 1, 1);
        }


        //--------------------
        // ライフゲージ実行メソッド
        //--------------------
        /// <summary>
        /// ライフゲージの管理
        /// </summary>
        public void ExecLifeGauge()
        {
            // Does nothing for dead tanks, for regular tanks without a gauge, or while the gauge
            // is hidden. The countdown therefore only runs while the gauge is visible.
            if (!m_Flg) return;
            if (m_LifeGauge == null) return;
            if (!m_LifeGauge.activeSelf) return;

            //ライフゲージをビルボードに置き換え
            m_LifeGauge.transform.LookAt(GDATA.g_Data.m_Camera.transform);
            // LookAt is used only to learn the pitch toward the camera. The rotation is then
            // rebuilt from that pitch plus a yaw computed from 180 - m_Rot, where m_Rot is the
            // same yaw Exec gives the parent model.
            float hX = m_LifeGauge.transform.eulerAngles.x;
            float hY = Method.ClassMethod.Rotate(180 - m_Rot);

            m_LifeGauge.transform.localRotation = new Quaternion(0, 0, 0, 0);
            m_LifeGauge.transform.Rotate(hX, hY, 0);

            // Counts down the 180 frames set by DrawLifeGauge. When they run out, the gauge is
            // hidden until the next DrawLifeGauge call.
            m_LifegaugeCount--;
            if (m_LifegaugeCount <= 0)
            {
                m_LifeGauge.SetActive(false);
            }
        }

        //--------------------
        // 弾発射メソッド
        //--------------------
        /// <summary>
        /// 弾の発射
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="rot"></param>
        /// <param name="effect_flg"></param>
        public int EnemyShot(Vector3 pos, float rot, bool effect_flg, GDATA.g_Data.BULLET_TYPE type)
        {
            // Takes the first inactive slot of the shared enemy bullet pool and returns its index.
            // If all BULLET_MAX2 slots are active, it returns -1 and creates no bullet, effect or
            // sound. The callers here do not act on the result.
            for (int i = 0; i < GDATA.g_Data.BULLET_MAX2; i++)
            {
                if (!GDATA.g_Data.m_Bullet2[i].m_Flg)
                {


                    // The muzzle flash and light appear only when requested. The particle start
                    // size is multiplied by the model's x scale, so a boss at scale 2 gets a flash
                    // twice as large.
                    if (effect_flg)
                    {
                        GameObject hObj = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_C_1_prefab"), pos, Quaternion.identity);


                        Instantiate(Resources.Load("Prefabs/ST1_Eff_C_1_Pointlight"), pos, Quaternion.identity);

                        hObj.GetComponent<ParticleSystem>().startSize = hObj.GetComponent<ParticleSystem>().startSize * m_Model.transform.localScale.x;

                    }


                    // Bullet speed is a base of 5 plus a bonus by bullet type and level. A regular
                    // BT_NORMAL tank fires at 5, 7.5 and 10 for levels 1 to 3, and a BT_LEAD tank
                    // at 4, 5 and 6. Any level or type without a case keeps 5.
                    float spd = 5;

                    if (!m_BossFlg)
                    {
                        //通常クリーチャー
                        switch (type)
                        {

                            case GDATA.g_Data.BULLET_TYPE.BT_NORMAL:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd = spd;
                                        break;
                                    case 2:
                                        spd += 2.5f;
                                        break;
                                    case 3:
                                        spd += 5.0f;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_LEAD:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += -1.0f;
                                        break;
                                    case 2:
                                        spd = spd;
                                        break;
                                    case 3:
                                        spd += 1.0f;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_BOUND:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 1;
                                        break;
                                    case 2:
                                        spd += 2.5f;
                                        break;
                                    case 3:
                                        spd += 4.0f;
                                        break;
                                }
                                break;

                            case GDATA.g_Data.BULLET_TYPE.BT_3WAY:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 1;
                                        break;
                                    case 2:
                                        spd += 2f;
                                        break;
                                    case 3:
                                        spd += 3f;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_CONTINUES:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 2;
                                        break;
                                    case 2:
                                        spd += 3.5f;
                                        break;
                                    case 3:
                                        spd += 5.0f;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_BOMB:
                            case GDATA.g_Data.BULLET_TYPE.BT_BOMB2:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 4;
                                        break;
                                    case 2:
                                        spd += 6;
                                        break;
                                    case 3:
                                        spd += 8.0f;
                                        break;
                                }
                                break;

                        }
                    }
                    else
                    {
                        // Boss speeds differ from regular ones only for BT_BOUND, BT_3WAY,
                        // BT_CONTINUES and the two bomb types. For example, a boss BT_3WAY fires
                        // at 6 at every level, and a boss BT_BOMB fires at 9, 10 and 11.
                        switch (type)
                        {

                            case GDATA.g_Data.BULLET_TYPE.BT_NORMAL:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd = spd;
                                        break;
                                    case 2:
                                        spd += 2.5f;
                                        break;
                                    case 3:
                                        spd += 5.0f;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_LEAD:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += -1.0f;
                                        break;
                                    case 2:
                                        spd = spd;
                                        break;
                                    case 3:
                                        spd += 1.0f;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_BOUND:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 1;
                                        break;
                                    case 2:
                                        spd += 2;
                                        break;
                                    case 3:
                                        spd += 3;
                                        break;
                                }
                                break;

                            case GDATA.g_Data.BULLET_TYPE.BT_3WAY:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 1;
                                        break;
                                    case 2:
                                        spd += 1;
                                        break;
                                    case 3:
                                        spd += 1;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_CONTINUES:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 2;
                                        break;
                                    case 2:
                                        spd += 3;
                                        break;
                                    case 3:
                                        spd += 4;
                                        break;
                                }
                                break;
                            case GDATA.g_Data.BULLET_TYPE.BT_BOMB:
                            case GDATA.g_Data.BULLET_TYPE.BT_BOMB2:
                                switch (m_Level)
                                {
                                    case 1:
                                        spd += 4;
                                        break;
                                    case 2:
                                        spd += 5;
                                        break;
                                    case 3:
                                        spd += 6;
                                        break;
                                }
                                break;

                        }
                    }


                    GDATA.g_Data.m_Bullet2[i].Init(pos, rot, spd, type, m_BossFlg);

                    // The sound follows the boss flag: the big attack sound for bosses and the
                    // small one for regular tanks.
                    if (m_BossFlg)
                    {
                        MANAGE_SOUND.MgrSound.PlaySe("SE_enemy_attack_big");
                    }
                    else
                    {
                        MANAGE_SOUND.MgrSound.PlaySe("SE_enemy_attack_small");
                    }
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// エネミー弾発射メソッド
        /// </summary>
        public void Shot()
        {
            Vector3 pos;

            // The muzzle point sits 55 units ahead along m_Rot and 39.5 units up, both scaled by
            // the model's x scale. With m_Rot 90, a regular tank fires from m_Pos.x + 55, m_Pos.z
            // + 0 at height 39.5, and a boss doubles all three offsets.
            pos.x = m_Pos.x + Mathf.Sin(m_Rot * Mathf.PI / 180) * 55 * m_Model.transform.localScale.x;
            pos.y = 39.5f * m_Model.transform.localScale.x;
            pos.z = m_Pos.z + Mathf.Cos(m_Rot * Mathf.PI / 180) * 55 * m_Model.transform.localScale.x;
            // Shot runs on every frame of the attack state, after m_AttackTimer is incremented, so
            // the timer tests below choose the firing frames. Frame 1 is the first attack frame.
            switch (m_BulletType)
            {
                case GDATA.g_Data.BULLET_TYPE.BT_NORMAL:
                    if (m_AttackTimer == 1)
                    {
                        EnemyShot(pos, m_Rot, true, m_BulletType);
                    }
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_3WAY:
                    if (m_AttackTimer == 1)
                    {
                        // Three bullets go out at -15, 0 and +15 degrees. The side angles are
                        // truncated to whole degrees and wrapped, so m_Rot 10.7 gives 355, 10.7
                        // and 25. Only the middle shot shows the muzzle effect.
                        EnemyShot(pos, (int)(m_Rot + 360 - 15) % 360, false, m_BulletType);
                        EnemyShot(pos, m_Rot, true, m_BulletType);
                        EnemyShot(pos, (int)(m_Rot + 15) % 360, false, m_BulletType);
                    }
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_CONTINUES:
                    // Fires on attack frames 1, 11 and 21, and each shot is re-aimed at the
                    // player's current position, with the muzzle offset and height not scaled by
                    // model size. Each shot adds 10 to m_Count, the attack length, so a 30 to 59
                    // frame attack grows to 60 to 89 frames. m_BeforeRot later undoes the re-aim.
                    if (m_AttackTimer == 1 || m_AttackTimer == 11 || m_AttackTimer == 21)
                    {
                        m_Rot = Method.ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_Player.m_Pos);
                        pos.x = m_Pos.x + Mathf.Sin(m_Rot * Mathf.PI / 180) * 55;
                        pos.y = 39.5f;
                        pos.z = m_Pos.z + Mathf.Cos(m_Rot * Mathf.PI / 180) * 55;
                        int hNo = EnemyShot(pos, m_Rot, true, m_BulletType);
                        m_Count += 10;
                    }
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_BOUND:
                    if (m_AttackTimer == 1)
                    {
                        int hNo = EnemyShot(pos, m_Rot, true, m_BulletType);
                    }
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_LEAD:
                    if (m_AttackTimer == 1)
                    {
                        int hNo = EnemyShot(pos, m_Rot, true, m_BulletType);
                    }
                    break;
                case GDATA.g_Data.BULLET_TYPE.BT_BOMB:
                    if (m_AttackTimer == 1)
                    {
                        EnemyShot(pos, m_Rot, true, m_BulletType);
                    }
                    break;
            }


        }



        //--------------------
        // サーチバレットメソッド
        //--------------------
        /// <summary>
        /// 近くにある弾を検出する関数
        /// </summary>
        public void SearchBullet()
        {
            // No dodging while in the attack state, and the m_AvoidWait countdown also pauses.
            // m_AvoidStop is set by the movement update that runs just before this in Exec.
            if (m_AvoidStop)
            {
                return;
            }

            // One dodge attempt every m_AvoidWait frames.
            m_AvoidWait--;
            if (m_AvoidWait > 0)
            {
                return;
            }


            bool hFlg = false;

            // Chance to dodge by level is 50, 70 or 90 percent, since Random.Range(0, 100) yields
            // 0 to 99. Any other level never dodges but still reloads the wait.
            switch (m_Level)
            {
                case 1:
                    if (Random.Range(0, 100) < 50)
                    {
                        hFlg = true;
                    }
                    break;
                case 2:
                    if (Random.Range(0, 100) < 70)
                    {
                        hFlg = true;
                    }
                    break;
                case 3:
                    if (Random.Range(0, 100) < 90)
                    {
                        hFlg = true;
                    }
                    break;
            }

            if (!hFlg)
            {
                // A refused attempt waits another 30 to 140 frames.
                m_AvoidWait = Random.Range(3, 15) * 10;
                return;
            }

            // The scan below looks for the nearest active player bullet within 250 units that is
            // ahead of or behind the tank rather than off to its side.
            int hNo = -1;           //弾ナンバ－
            float hKyori = 999;

            float hKyori2;
            int hRot2 = 0;
            int hRot = 0;

            //プレイヤー弾を検索
            for (int i = 0; i < GDATA.g_Data.BULLET_MAX; i++)
            {
                //空いてたら処理しない
                if (!GDATA.g_Data.m_Bullets[i].m_Flg) continue;


                //弾との距離
                hKyori2 = Method.ClassMethod.GetRange(m_Pos, GDATA.g_Data.m_Bullets[i].m_Pos);

                //弾の方角
                hRot2 = Method.ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_Bullets[i].m_Pos);
                //回避経路が判定範囲外
                if (hKyori2 > 250) continue;

                //より近い弾がある
                if (hKyori2 > hKyori) continue;

                //プレイヤー弾との差
                hRot = (hRot2 - (int)m_Rot + 360) % 360;

                //弾が逃げる方向にある
                if ((45 < hRot && hRot < 135) || (225 < hRot && hRot < 315))
                {
                    // hRot is the bullet's bearing relative to the heading. Bearings strictly
                    // between 45 and 135, or between 225 and 315, are skipped. A bullet at
                    // relative bearing 90 is therefore ignored, while one at 30, 45 or 200 stays a
                    // candidate.
                    continue;
                }

                // Ties keep the later bullet, because only strictly farther bullets are skipped.
                hKyori = hKyori2;
                hNo = i;
            }

            //ヒットなし
            if (hNo == -1) return;

            // Recomputed because, after the loop, hRot2 holds the bearing of the last scanned
            // active bullet, not necessarily the chosen one.
            hRot2 = Method.ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_Bullets[hNo].m_Pos);

            //src→dstまでの角度を取得
            hRot = (int)(m_Rot - hRot2 + 360) % 360;


            // The new heading is the bullet's bearing turned 75 to 104 degrees left or right at
            // random, so the tank drives roughly across the bullet's line. For a bullet at bearing
            // 0, the value passed to Method.ClassMethod.Rotate lies between -104 and -75 or
            // between 75 and 104.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                m_Rot = Method.ClassMethod.Rotate(hRot2 - Random.Range(75, 105));
            }
            else
            {
                m_Rot = Method.ClassMethod.Rotate(hRot2 + Random.Range(75, 105));
            }
            // After a dodge, the next attempt waits 30 to 140 frames, and m_AvoidCount holds the
            // new heading against the roaming turns for 30 frames.
            m_AvoidWait = Random.Range(3, 15) * 10;

            m_AvoidCount = 30;

        }

        //--------------------
        // 実行メソッド
        //--------------------
        /// <summary>
        /// 実行処理
        /// </summary>
        public override void Exec()
        {
            // Dead tanks are skipped entirely, so the destroyed m_Model and m_Marker are never
            // touched again.
            if (!m_Flg) return;

            // Counts down the dodge hold set by SearchBullet.
            if (m_AvoidCount > 0)
            {
                m_AvoidCount--;
            }

            //ダメージカウント
            if (m_DamageCount > 0)
            {
                int hCount = m_DamageCount;

                // Hit flash. Only on the frame m_DamageCount equals GDATA.g_Data.DAMAGE_COUNT,
                // children whose names contain the A to E body names have their renderers turned
                // off, and the child containing ST1_tankE_Z_1 is shown instead.
                if (hCount == GDATA.g_Data.DAMAGE_COUNT)
                {
                    int hNum = m_Model.transform.childCount;
                    for (int i = 0; i < hNum; i++)
                    {
                        if (m_Model.transform.GetChild(i).name.Contains("ST1_tankE_A_1")
                            || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_B_1")
                            || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_C_1")
                            || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_D_1")
                            || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_E_1")
                            )
                        {
                            m_Model.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
                        }
                        if (m_Model.transform.GetChild(i).name.Contains("ST1_tankE_Z_1"))
                        {
                            m_Model.transform.GetChild(i).GetComponent<Renderer>().enabled = true;
                        }
                    }
                }

                m_DamageCount--;

                // On the last flash frame the swap is undone: the body renderers return and the
                // Z_1 child is hidden.
                if (m_DamageCount == 0)
                {
                    int hNum = m_Model.transform.childCount;

                    for (int i = 0; i < hNum; i++)
                    {
                        if (m_Model.transform.GetChild(i).name.Contains("ST1_tankE_A_1")
                             || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_B_1")
                             || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_C_1")
                             || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_D_1")
                             || m_Model.transform.GetChild(i).name.Contains("ST1_tankE_E_1")
                            )
                        {
                            m_Model.transform.GetChild(i).GetComponent<Renderer>().enabled = true;
                        }
                        if (m_Model.transform.GetChild(i).name.Contains("ST1_tankE_Z_1"))
                        {
                            m_Model.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
                        }
                    }
                }

            }

            // The AVOID variants run their base movement first, so m_AvoidStop is already set for
            // this frame when SearchBullet checks it.
            switch (m_Type)
            {
                //基本タイプ
                case EnemyType.ET_NORMAL:
                    ExecEnemy_Normal();
                    break;
                //逃げるタイプ
                case EnemyType.ET_ESCAPE:
                    ExecEnemy_Escape();
                    break;
                //基本+回避
                case EnemyType.ET_NORMAL_AVOID:
                    ExecEnemy_Normal();
                    SearchBullet();
                    break;
                //逃げる+回避
                case EnemyType.ET_ESCAPE_AVOID:
                    ExecEnemy_Escape();
                    SearchBullet();
                    break;
            }

            //モデルの位置と回転
            m_Model.transform.localPosition = new Vector3(m_Pos.x, m_Pos.y, m_Pos.z);
            // The model and radar marker follow the state computed above on every frame, including
            // the frame the tank dies, before the death branch destroys them.
            m_Model.transform.localRotation = Quaternion.Euler(0, m_Rot, 0);
            SetMarkerPosition(m_Marker);

            // Death is handled only on a frame where m_Life is exactly 0.
            if (m_Life == 0)
            {
                GDATA.g_Data.m_Any_Flg = true;
                // The stored position drops to height 25, so the explosion effects and the dropped
                // gimmick spawn at that height.
                m_Pos.y = 25;

                GameObject hRock_0 = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_A_1_prefab"), m_Pos, Quaternion.identity);
                GameObject hRock_1 = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_A_2_prefab"), m_Pos, Quaternion.identity);
                Instantiate(Resources.Load("Prefabs/ST1_Eff_A_1_Pointlight"), m_Pos, Quaternion.identity);

                // Explosion particle sizes use the model's x scale, so this must run before the
                // model is destroyed below. A boss explosion is twice as large.
                hRock_0.GetComponent<ParticleSystem>().startSize = hRock_0.GetComponent<ParticleSystem>().startSize * m_Model.transform.localScale.x;
                hRock_1.GetComponent<ParticleSystem>().startSize = hRock_1.GetComponent<ParticleSystem>().startSize * m_Model.transform.localScale.x;

                if (m_BossFlg)
                {
                    MANAGE_SOUND.MgrSound.PlaySe("SE_enemy_destroy_big_02");
                }
                else
                {
                    MANAGE_SOUND.MgrSound.PlaySe("SE_enemy_destroy_small6");
                }

                // Clearing m_Flg stops later Exec and ExecLifeGauge calls. The collision loops in
                // the movement methods also skip enemies with m_Flg false, so the destroyed
                // objects are not used again.
                Destroy(m_Model);
                m_Model = null;
                m_Flg = false;

                Destroy(m_Marker);
                m_Marker = null;

                if (m_BossFlg)
                {
                    // Leaves a GT_BOMB gimmick at the death spot, passing the starting life and
                    // 250 for bosses or 150 for regular tanks.
                    Method.ClassMethod.MakeGimmick(m_Pos, OBJ_GIMMICK.Obj_Gimmick.Type.GT_BOMB, m_LifeMax , 250);
                }
                else
                {
                    Method.ClassMethod.MakeGimmick(m_Pos, OBJ_GIMMICK.Obj_Gimmick.Type.GT_BOMB, m_LifeMax, 150);
                }

                Method.ClassMethod.DrawEnemyNum();
            }
        }

        //--------------------
        // アタックオーダーメソッド
        //--------------------
        /// <summary>
        /// 攻撃命令
        /// </summary>
        public void AttackOrder()
        {
            // Dead tanks ignore the order.
            if (!m_Flg) return;

            // During roaming, zeroing the timer makes the next roaming frame run the range and
            // wall checks at once, even mid-cooldown. During an attack it restarts the attack
            // frame count instead, so Shot's frame 1 tests fire again.
            m_AttackTimer = 0;
        }

        //--------------------
        // 実行メソッド
        //--------------------

        /// <summary> 
        /// ノーマル挙動系エネミー実行処理
        /// </summary>
        private void ExecEnemy_Normal(){
            // The movement step is rebuilt every frame, so a state that does not set it leaves the
            // tank in place.
            m_Mv.x = 0;
            m_Mv.z = 0;

            // Cleared here and set again only by the attack state, for SearchBullet to read
            // afterwards.
            m_AvoidStop = false;

            switch (m_St){
                //アクションを起こす
                case 0:
                    // The attack frame count is incremented before Shot, so the first attack frame
                    // is 1.
                    m_AttackTimer++;
                    m_Mv.x = 0;
                    m_Mv.z = 0;
                    Shot();

                    // The attack ends once the frame count reaches m_Count. A fresh cooldown is
                    // drawn, the pre-attack heading returns and roaming resumes.
                    if (m_AttackTimer >= m_Count)
                    {
                        m_AttackTimer = (short)Random.Range(m_AttackMaxTime / 4, m_AttackMaxTime);
                        m_Rot = m_BeforeRot;

                        m_St = 2;
                    }

                    m_AvoidStop = true;
                    break;

                //アクション前後の微調整
                case 1:
                    // Nudge state, entered after a blocked move. It still tries a step along the
                    // current heading this frame, turns 3 degrees, and returns to roaming. A tank
                    // pressed against an obstacle is sent back here each frame, so it turns 3
                    // degrees per blocked frame until a path opens.
                    m_Mv.x = Mathf.Sin(m_Rot * Mathf.PI / 180) * m_Speed;
                    m_Mv.z = Mathf.Cos(m_Rot * Mathf.PI / 180) * m_Speed;

                    // DIR_LEFT turns one way, and every other direction, straight included, turns
                    // the other way.
                    if (m_Dir == DIR_TYPE.DIR_LEFT)
                    {
                        m_Rot -= 3;
                    }
                    else
                    {
                        m_Rot += 3;
                    }
                    // Wrapped by hand into 0 to 360. For example, a heading of 1 turning left
                    // becomes -2 and then 358.
                    if (m_Rot < 0)
                    {
                        m_Rot += 360;
                    }
                    if (m_Rot >= 360)
                    {
                        m_Rot -= 360;
                    }

                    m_St = 2;
                    break;

                //移動
                case 2:
                    // The step uses the heading from before the sub-state below runs, so a heading
                    // change made there moves the tank only from the next frame.
                    m_Mv.x = Mathf.Sin(m_Rot * Mathf.PI / 180) * m_Speed;
                    m_Mv.z = Mathf.Cos(m_Rot * Mathf.PI / 180) * m_Speed;

                    switch (m_St2)
                    {
                        //ランダムで初めの移動方向と時間を決定させる
                        case 0:
                            // Sub-state 0 runs once, picking a random heading and a run time of
                            // m_AttackMaxTime / 4 plus 0 to m_AttackMaxTime - 1, which is 30 to
                            // 149 for 120.
                            m_Rot = Random.Range(0.0f, 360.0f);
                            //移動開始
                            m_ActionTimer = m_AttackMaxTime / 4 + Random.Range(0, m_AttackMaxTime);
                            m_St2++;
                            break;
                        //旋回しながら進む。一定時間で方向を変える
                        case 1:
                            // Turns 1 degree per frame for DIR_LEFT or DIR_RIGHT and not at all
                            // for DIR_STRAIGHT, unless a dodge is holding the heading.
                            if (m_AvoidCount == 0)
                            {
                                switch (m_Dir)
                                {
                                    case DIR_TYPE.DIR_LEFT:
                                        m_Rot = Method.ClassMethod.Rotate(m_Rot - 1);
                                        break;
                                    case DIR_TYPE.DIR_RIGHT:
                                        m_Rot = Method.ClassMethod.Rotate(m_Rot + 1);
                                        break;
                                }
                            }


                            m_ActionTimer--;
                            // When the run time is used up, a new one is drawn. A coin flip then
                            // either picks one of three turn directions and keeps turning, or
                            // switches to straight driving.
                            if (m_ActionTimer <= 0)
                            {
                                m_ActionTimer = m_AttackMaxTime / 4 + Random.Range(0, m_AttackMaxTime);

                                switch (Random.Range(0, 2))
                                {
                                    //カウントダウン終了。方向を切り替える
                                    case 0:
                                        switch (Random.Range(0, 3))
                                        {
                                            case 0:
                                                m_Dir = DIR_TYPE.DIR_LEFT;
                                                break;
                                            case 1:
                                                m_Dir = DIR_TYPE.DIR_RIGHT;
                                                break;
                                            case 2:
                                                m_Dir = DIR_TYPE.DIR_STRAIGHT;
                                                break;
                                        }
                                        m_St2 = 1;
                                        break;
                                    //まっすぐ進む
                                    case 1:
                                        m_St2 = 2;
                                        break;
                                }
                            }
                            break;
                        //直進
                        case 2:
                            m_ActionTimer--;

                            // The straight run expires on the frame the timer reaches exactly 0.
                            if (m_ActionTimer == 0)
                            {
                                m_ActionTimer = m_AttackMaxTime / 4 + Random.Range(0, m_AttackMaxTime);

                                switch (Random.Range(0, 2))
                                {
                                    //カウントダウン終了。方向を切り替える
                                    case 0:

                                        // Both sides are probed before choosing a turn, at points
                                        // 90 and 270 degrees off the heading and m_Size + 30 away:
                                        // 70 units for a regular tank and 78 for a boss. Bit 1
                                        // records CheckWall returning false at the +90 point, and
                                        // bit 2 at the +270 point.
                                        int hFlg = 0;

                                        Vector3 pos = m_Pos;
                                        pos.x += Mathf.Sin((m_Rot + 90) % 360 * Mathf.PI / 180) * (m_Size + 30);
                                        pos.z += Mathf.Cos((m_Rot + 90) % 360 * Mathf.PI / 180) * (m_Size + 30);
                                        if (!Method.ClassMethod.CheckWall(pos, false))
                                        {
                                            hFlg += 1;
                                        }

                                        pos = m_Pos;
                                        pos.x += Mathf.Sin((m_Rot + 270) % 360 * Mathf.PI / 180) * (m_Size + 30);
                                        pos.z += Mathf.Cos((m_Rot + 270) % 360 * Mathf.PI / 180) * (m_Size + 30);
                                        if (!Method.ClassMethod.CheckWall(pos, false))
                                        {
                                            hFlg += 2;
                                        }

                                        m_St2 = 1;

                                        // If neither bit is set, left or right is picked at
                                        // random. With only bit 1 set the turn is DIR_LEFT, with
                                        // only bit 2 set it is DIR_RIGHT, and with both it is
                                        // DIR_STRAIGHT. Sub-state 1 then applies the turn.
                                        switch (hFlg)
                                        {
                                            //両方詰まっている
                                            case 0:
                                                switch (Random.Range(0, 2))
                                                {
                                                    case 0:
                                                        m_Dir = DIR_TYPE.DIR_LEFT;
                                                        break;
                                                    case 1:
                                                        m_Dir = DIR_TYPE.DIR_RIGHT;
                                                        break;
                                                }
                                                break;
                                            //左前後方のみ空いている
                                            case 1:
                                                m_Dir = DIR_TYPE.DIR_LEFT;
                                                break;
                                            //右前後方のみ空いている
                                            case 2:
                                                m_Dir = DIR_TYPE.DIR_RIGHT;
                                                break;
                                            //まっすぐにしか行けない
                                            case 3:
                                                m_Dir = DIR_TYPE.DIR_STRAIGHT;
                                                break;
                                        }
                                        break;
                                    //向いている方向に進み続ける
                                    case 1:
                                        m_St2 = 2;
                                        break;
                                }
                            }
                            break;
                        //停止
                        case 3:
                            // Standing sub-state. There is no movement until the timer reaches 0,
                            // after which sub-state 0 draws a new random heading.
                            m_Mv.x = 0;
                            m_Mv.z = 0;

                            m_ActionTimer--;
                            if (m_ActionTimer == 0)
                            {
                                m_St2 = 0;
                            }
                            break;
                    }


                    //攻撃
                    if (m_AttackTimer <= 0)
                    {
                        //プレイヤーとの距離が指定の範囲内
                        float hRange = Method.ClassMethod.GetRange(m_Pos, GDATA.g_Data.m_Player.m_Pos);

                        // Within range, the path to the player is sampled every 30 units for
                        // (int)(range / 30) steps, stopping at the first CheckWall result of '1'
                        // or '4'. At range 100 that is three samples, at 30, 60 and 90. BT_BOMB
                        // tanks skip the sampling entirely.
                        if (hRange < m_SearchRange)
                        {
                            bool hFlg = true;
                            Vector3 pos = m_Pos;

                            float hRot = Method.ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_Player.m_Pos);


                            //プレイヤーとの距離に壁があるかチェック（魚雷はチェックしない）
                            Vector3 mv = new Vector3(0, 0, 0);
                            mv.x = Mathf.Sin(hRot * Mathf.PI / 180) * 30;
                            mv.z = Mathf.Cos(hRot * Mathf.PI / 180) * 30;
                            if (m_BulletType != GDATA.g_Data.BULLET_TYPE.BT_BOMB)
                            {
                                for (int i = 0; i < (int)(hRange / 30) && hFlg; i++)
                                {
                                    pos.x += mv.x;
                                    pos.z += mv.z;
                                    switch (Method.ClassMethod.CheckWall(pos))
                                    {
                                        case '1':
                                        case '4':
                                            hFlg = false;
                                            break;
                                    }
                                }
                            }

                            if (hFlg)
                            {
                                // With the path clear, the heading is saved for the end of the
                                // attack, the tank faces the player, and the attack lasts m_Count
                                // frames, 30 to 59. Returning skips this frame's movement step.
                                m_BeforeRot = m_Rot;
                                m_Rot = hRot;


                                //攻撃演出開始
                                m_St = 0;
                                m_AttackTimer = 0;
                                m_Count = Random.Range(30, 60);
                                return;
                            }
                        }

                    }
                    else
                    {
                        // The cooldown drops by one per roaming frame. Once at or below 0 it is no
                        // longer decremented, so a failed range or path check is retried every
                        // roaming frame.
                        m_AttackTimer--;
                    }
                    break;
            }

            bool hFlg2 = true;

            //普通に進む候補地
            Vector3 pos2 = new Vector3(0, 0, 0);
            // The candidate position is one step ahead. It is blocked if it falls within m_Size
            // plus the other body's m_Size of the player or of any other active enemy. This check
            // also runs with a zero step, so touching the player or another tank during the attack
            // state sets m_St to 1 as well.
            pos2.x = m_Pos.x + m_Mv.x;
            pos2.z = m_Pos.z + m_Mv.z;

            //プレイヤーにぶつかる
            if (Method.ClassMethod.GetRange(pos2, GDATA.g_Data.m_Player.m_Pos) < m_Size + GDATA.g_Data.m_Player.m_Size)
            {
                hFlg2 = false;
            }


            for (int i = 0; i < GDATA.g_Data.ENEMY_MAX; i++)
            {
                if (!GDATA.g_Data.m_Enemys[i].m_Flg) continue;
                // Skips its own entry by reference, so a tank never blocks itself.
                if (GDATA.g_Data.m_Enemys[i] == this) continue;

                if (Method.ClassMethod.GetRange(pos2, GDATA.g_Data.m_Enemys[i].m_Pos) < m_Size + GDATA.g_Data.m_Enemys[i].m_Size)
                {
                    //エネミー同士
                    hFlg2 = false;
                    break;
                }
            }

            if (hFlg2)
            {

                // X and Z are tested against walls separately, with a probe radius of m_Size - 10.
                // A tank blocked on one axis can still slide along the other, while either block
                // sends it to nudge state 1.
                if (m_Mv.x != 0)
                {
                    if (Method.ClassMethod.CheckWallX(m_Pos, m_Mv.x, m_Size - 10, false))
                    {
                        m_Pos.x += m_Mv.x;
                    }
                    else
                    {
                        m_St = 1;
                        angleno = UnityEngine.Random.Range(0, 4);
                        wrad = 0;
                    }
                }

                if (m_Mv.z != 0)
                {
                    if (Method.ClassMethod.CheckWallZ(m_Pos, m_Mv.z, m_Size - 10, false))
                    {

                        m_Pos.z += m_Mv.z;
                    }
                    else
                    {
                        m_St = 1;
                        angleno = UnityEngine.Random.Range(0, 4);
                        wrad = 0;
                    }
                }
            }
            else
            {
                // Blocked by the player or another enemy, so there is no movement this frame and
                // the nudge state turns the tank next frame.
                m_St = 1;
                angleno = UnityEngine.Random.Range(0, 4);
                wrad = 0;
            }

        }
        //--------------------
        // 実行メソッド
        //--------------------

        /// <summary> 
        /// プレイヤーから逃げる系エネミー実行処理
        /// </summary>
        private void ExecEnemy_Escape()
        {
            // Same three-state machine as ExecEnemy_Normal, with four differences. The nudge turns
            // 1 degree instead of 3. While the player is seen within 800 units, the tank also
            // turns toward m_Dir. Sub-state 1 turns regardless of m_AvoidCount. Direction changes
            // choose only left or right, with no wall probing.
            m_Mv.x = 0;
            m_Mv.z = 0;

            m_AvoidStop = false;

            switch (m_St){
                //アクションを起こす
                case 0:
                    m_AttackTimer++;
                    m_Mv.x = 0;
                    m_Mv.z = 0;
                    Shot();

                    if (m_AttackTimer >= m_Count)
                    {
                        m_AttackTimer = (short)Random.Range(m_AttackMaxTime / 4, m_AttackMaxTime);
                        m_Rot = m_BeforeRot;

                        m_St = 2;
                    }

                    m_AvoidStop = true;
                    break;

                //アクション前後の微調整
                case 1:
                    m_Mv.x = Mathf.Sin(m_Rot * Mathf.PI / 180) * m_Speed;
                    m_Mv.z = Mathf.Cos(m_Rot * Mathf.PI / 180) * m_Speed;

                    // Any m_Dir other than DIR_LEFT turns right by 1 degree.
                    if (m_Dir == DIR_TYPE.DIR_LEFT)
                    {
                        m_Rot = Method.ClassMethod.Rotate(m_Rot - 1);
                    }
                    else
                    {
                        m_Rot = Method.ClassMethod.Rotate(m_Rot + 1);
                    }

                    m_St = 2;
                    break;

                case 2:
                    // The 800 range is fixed here rather than taken from m_SearchRange. When the
                    // player is within it and Method.ClassMethod.CheckSearch passes, the tank
                    // turns 1 degree toward its m_Dir side. It does so on each frame its
                    // whole-degree heading differs from Method.ClassMethod.GetRot toward the
                    // player, unless a dodge hold is active.
                    if (Method.ClassMethod.GetRange(m_Pos, GDATA.g_Data.m_Player.m_Pos) < 800)
                    {
                        //見える
                        if (Method.ClassMethod.CheckSearch(m_Pos, GDATA.g_Data.m_Player.m_Pos))
                        {
                            int hRot_0 = 0;
                            int hRot_1 = 0;

                            hRot_0 = Method.ClassMethod.GetRot(m_Pos, GDATA.g_Data.m_Player.m_Pos);
                            hRot_1 = (int)m_Rot;

                            if (hRot_1 != hRot_0)
                            {
                                if (m_AvoidCount == 0)
                                {
                                    if (m_Dir == DIR_TYPE.DIR_LEFT)
                                    {
                                        m_Rot = Method.ClassMethod.Rotate(m_Rot - 1);
                                    }
                                    else
                                    {
                                        m_Rot = Method.ClassMethod.Rotate(m_Rot + 1);
                                    }
                                }
                            }
                            
                        }
                    }


                    // The step uses the heading after the player turn above but before the
                    // sub-state turn below, so the sub-state turn shows only on the next frame.
                    m_Mv.x = Mathf.Sin(m_Rot * Mathf.PI / 180) * m_Speed;
                    m_Mv.z = Mathf.Cos(m_Rot * Mathf.PI / 180) * m_Speed;

                    switch (m_St2)
                    {
                        //ランダムで初めの移動方向と時間を決定させる
                        case 0:
                            m_Rot = Random.Range(0.0f, 360.0f);
                            //移動開始
                            m_ActionTimer = m_AttackMaxTime / 4 + Random.Range(0, m_AttackMaxTime);
                            m_St2++;
                            break;
                        //旋回しながら進む。一定時間で方向を変える
                        case 1:
                            // Turns every frame with no m_AvoidCount check, treating DIR_STRAIGHT
                            // as right. Combined with the player turn above, a seen player can
                            // make the tank turn 2 degrees per frame.
                            if (m_Dir == DIR_TYPE.DIR_LEFT)
                            {
                                m_Rot = Method.ClassMethod.Rotate(m_Rot - 1);
                            }
                            else
                            {
                                m_Rot = Method.ClassMethod.Rotate(m_Rot + 1);
                            }

                            m_ActionTimer--;
                            if (m_ActionTimer <= 0)
                            {
                                m_ActionTimer = m_AttackMaxTime / 4 + Random.Range(0, m_AttackMaxTime);

                                // A new run time is drawn, then a coin flip chooses between a new
                                // random left or right turn and straight driving.
                                switch (Random.Range(0, 2))
                                {
                                    //カウントダウン終了。方向を切り替える
                                    case 0:
                                        if (Random.Range(0, 2) == 0)
                                        {
                                            m_Dir = DIR_TYPE.DIR_LEFT;
                                        }
                                        else
                                        {
                                            m_Dir = DIR_TYPE.DIR_RIGHT;
                                        }

                                        m_St2 = 1;
                                        break;
                                    //まっすぐ進む
                                    case 1:
                                        m_St2 = 2;
                                        break;
                                }
                            }
                            break;
                        //直進
                        case 2:
                            m_ActionTimer--;

                            // The straight run expires only when the timer reaches exactly 0. It
                            // then either starts a random left or right turn or continues straight
                            // for a new run time.
                            if (m_ActionTimer == 0)
                            {
                                m_ActionTimer = m_AttackMaxTime / 4 + Random.Range(0, m_AttackMaxTime);

                                switch (Random.Range(0, 2))
                                {
                                    //カウントダウン終了。方向を切り替える
                                    case 0:
                                        if (Random.Range(0, 2) == 0)
                                        {
                                            m_Dir = DIR_TYPE.DIR_LEFT;
                                        }
                                        else
                                        {
                                            m_Dir = DIR_TYPE.DIR_RIGHT;
                                        }
                                        m_St2 = 1;
                                        break;
                                    //向いている方向に進み続ける
                                    case 1:
                                        m_St2 = 2;
                                        break;
                                }
                            }
                            break;
                        //停止
                        case 3:
                            // Stands still until the timer reaches 0, then draws a new random
                            // heading through sub-state 0.
                            m_Mv.x = 0;
                            m_Mv.z = 0;

                            m_ActionTimer--;
                            if (m_ActionTimer == 0)
                            {
                                m_St2 = 0;
                            }
                            break;
                    }


                    //攻撃
                    if (m_AttackTimer <= 0)
                    {
                        //プレイヤーとの距離が指定の範囲内
                        float hRange = Method.ClassMethod.GetRange(m_Pos, GDATA.g_Data.m_Player.m_Pos);

                        // The attack check mirrors ExecEnemy_Normal: range below m_SearchRange,
                        // 30-unit path sampling unless BT_BOMB, then face the player and enter
                        // state 0 for 30 to 59 frames.
                        if (hRange < m_SearchRange)
                        {
                            bool hFlg = true;
                            Vector3 pos = m_Pos;

                            float hRot = Method.ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_Player.m_Pos);


                            //プレイヤーとの距離に壁があるかチェック（魚雷はチェックしない）
                            Vector3 mv = new Vector3(0, 0, 0);
                            mv.x = Mathf.Sin(hRot * Mathf.PI / 180) * 30;
                            mv.z = Mathf.Cos(hRot * Mathf.PI / 180) * 30;
                            if (m_BulletType != GDATA.g_Data.BULLET_TYPE.BT_BOMB)
                            {
                                for (int i = 0; i < (int)(hRange / 30) && hFlg; i++)
                                {
                                    pos.x += mv.x;
                                    pos.z += mv.z;
                                    switch (Method.ClassMethod.CheckWall(pos))
                                    {
                                        case '1':
                                        case '4':
                                            hFlg = false;
                                            break;
                                    }
                                }
                            }

                            if (hFlg)
                            {
                                m_BeforeRot = m_Rot;
                                m_Rot = hRot;


                                //攻撃演出開始
                                m_St = 0;
                                m_AttackTimer = 0;
                                m_Count = Random.Range(30,60);
                                // Returning skips this frame's movement step, so the tank stops on
                                // the frame it starts attacking.
                                return;
                            }
                        }

                    }
                    else
                    {
                        // The cooldown drops only while positive, so a failed check repeats every
                        // roaming frame.
                        m_AttackTimer--;
                    }
                    break;
            }


            // Movement resolution matches ExecEnemy_Normal. Overlapping the player or another
            // enemy blocks the whole step, walls are tested per axis, and any block sends the tank
            // to state 1.
            bool hFlg2 = true;

            //普通に進む候補地
            Vector3 pos2 = new Vector3(0, 0, 0);
            pos2.x = m_Pos.x + m_Mv.x;
            pos2.z = m_Pos.z + m_Mv.z;

            //プレイヤーにぶつかる
            if (Method.ClassMethod.GetRange(pos2, GDATA.g_Data.m_Player.m_Pos) < m_Size + GDATA.g_Data.m_Player.m_Size)
            {
                hFlg2 = false;
            }

            for (int i = 0; i < GDATA.g_Data.ENEMY_MAX; i++)
            {
                if (!GDATA.g_Data.m_Enemys[i].m_Flg) continue;
                if (GDATA.g_Data.m_Enemys[i] == this) continue;

                if (Method.ClassMethod.GetRange(pos2, GDATA.g_Data.m_Enemys[i].m_Pos) < m_Size + GDATA.g_Data.m_Enemys[i].m_Size)
                {
                    hFlg2 = false;
                    break;
                }
            }

            if (hFlg2)
            {

                if (m_Mv.x != 0)
                {
                    if (Method.ClassMethod.CheckWallX(m_Pos, m_Mv.x, m_Size - 10, false))
                    {
                        m_Pos.x += m_Mv.x;
                    }
                    else
                    {
                        m_St = 1;
                        angleno = UnityEngine.Random.Range(0, 4);
                        wrad = 0;
                    }
                }

                if (m_Mv.z != 0)
                {
                    if (Method.ClassMethod.CheckWallZ(m_Pos, m_Mv.z, m_Size - 10, false))
                    {

                        m_Pos.z += m_Mv.z;
                    }
                    else
                    {
                        m_St = 1;
                        angleno = UnityEngine.Random.Range(0, 4);
                        wrad = 0;
                    }
                }
            }
            else
            {
                // Blocked by a body, so there is no step, and state 1 turns the tank 1 degree next
                // frame.
                m_St = 1;
                angleno = UnityEngine.Random.Range(0, 4);
                wrad = 0;
            }

        }

    }
}
