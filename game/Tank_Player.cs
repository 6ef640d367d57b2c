/*
 * Drives the player tank: Init builds one of two models, and Exec runs once per frame after it.
 * Init picks the model by GDATA's tank type, finds the cannon, damage-blink and shadow children by
 * name, and sets life, speed and bullet limit. Exec swaps body parts while m_DamageCount runs
 * down, turns GDATA's m_MoveRot into a move vector, and runs the m_CannonFlg state: 1 aims and,
 * for POWER_TANK, charges, and 2 fires once. It then jumps, moves with enemy push-off and wall
 * sliding, and places the body, cannon, shadow and marker. Shot takes a free bullet slot in GDATA,
 * then ShotCancel clears the charge state shared through GDATA's m_Charge.
 */
using UnityEngine;
using Method;
using MANAGE_SOUND;

/// <summary>
/// This is the player tank. Init builds one of two model variants from GDATA's tank type, and Exec
/// runs once per frame to handle blinking, aiming, charging, jumping, collision-aware movement, the
/// shadow and the marker. The charge path exists only for POWER_TANK and the jump path only for
/// JUMP_TANK.
/// </summary>
public class Tank_Player : Obj_Base {
    //砲身 (プレイヤタンクの構成パーツ1)
    private GameObject m_Cannon1;
    //ダメージ時点滅 (プレイヤタンクの構成パーツ1)
    private GameObject m_Cannon2;
    //自機の影 (プレイヤタンクの構成パーツ2)
    private GameObject m_Shadow;
    //プレイヤ砲身の回転角
    public int m_CannonRot;
    //プレイヤ砲身の位置
    private Vector3 m_CannonPos;
    //砲初段カウント
    public int m_CannonCount;
    //発射フラグ
    public int m_CannonFlg;
    //画面上自機弾最大数
    public int m_BltMax;
    //自機弾チャージエフェクト
    public GameObject m_ChargeEffect;
    /// <summary>
    /// Point light made together with m_ChargeEffect and parented to the same cannon; ShotCancel
    /// destroys both and sets both fields to null.
    /// </summary>
    public GameObject m_ChargeLight;
    //自機弾チャージリング
    public GameObject m_ChargeRing;
    //自機弾カーソル
    public GameObject m_ChargeCursor;
    //方向表示矢印
    public GameObject m_Marker;
    //チャージ完了時の点滅カウンタ
    private int m_ChargeCont;
    private int debug;
    /// <summary>
    /// Unity's Start does nothing here, so all setup is in Init; Init must run before Exec, because
    /// Exec uses the model and the objects it finds.
    /// </summary>
    void Start() { }
    //初期化処理
    public override void Init(Vector3 pos) {
        //自機位置
        m_Pos = pos;
        //自機移動ベクトル
        m_Mv = new Vector3(0, 0, 0);
        //自機向き
        m_Rot = 0;
        //自機サイズ
        m_Size = 40;
        //自機 (移動キャラのGAME OBJECT)
        if (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.JUMP_TANK) {
            //自機 (移動キャラのGAME OBJECT)
            m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankP_A"), pos, Quaternion.Euler(0, 0, 0));
            //自機GAME OBJECTの子供の
            for (int i = 0; i < m_Model.transform.childCount; i++) {
                //子供のGAME OBJECT1が砲身（プレイヤタンクの構成パーツ1）のGAME OBJECT
                if (m_Model.transform.GetChild(i).name == "ST1_tankP_A_2") {
                    //子供のGAME OBJECT1が砲身（プレイヤタンクの構成パーツ1）のGAME OBJECTを取得
                    m_Cannon1 = m_Model.transform.GetChild(i).gameObject;
                }
                    //子供のGAME OBJECT2がダメージ時点滅（プレイヤタンクの構成パーツ2）のGAME OBJECT
                else if (m_Model.transform.GetChild(i).name == "ST1_tankP_Z_2") {
                    //子供のGAME OBJECT2がダメージ時点滅（プレイヤタンクの構成パーツ2）のGAME OBJECTを取得
                    m_Cannon2 = m_Model.transform.GetChild(i).gameObject;
                }
                    //子供のGAME OBJECT3が自機の影（プレイヤタンクの構成パーツ3）のGAME OBJECT
                else if (m_Model.transform.GetChild(i).name == "ST1_TankShadow_1") {
                    //子供のGAME OBJECT3が自機の影（プレイヤタンクの構成パーツ3）のGAME OBJECTを取得
                    m_Shadow = m_Model.transform.GetChild(i).gameObject;
                }
            }
            //自機ヒットポイント
            m_Life = 3;
            //自機速度
            m_Speed = 7;
            //画面上自機弾最大数
            m_BltMax = 10;
        }
        else {
            //自機 (移動キャラのGAME OBJECT)
            m_Model = (GameObject)Instantiate(Resources.Load("ST1_Tanks/ST1_tankP_B"), pos, Quaternion.Euler(0, 0, 0));
            //自機GAME OBJECTの子供の
            for (int i = 0; i < m_Model.transform.childCount; i++) {
                //子供のGAME OBJECT1が砲身（プレイヤタンクの構成パーツ1）のGAME OBJECT
                if (m_Model.transform.GetChild(i).name == "ST1_tankP_B_2") {
                    //子供のGAME OBJECT1が砲身（プレイヤタンクの構成パーツ1）のGAME OBJECTを取得
                    m_Cannon1 = m_Model.transform.GetChild(i).gameObject;
                }
                    //子供のGAME OBJECT2がダメージ時点滅（プレイヤタンクの構成パーツ2）のGAME OBJECT
                else if (m_Model.transform.GetChild(i).name == "ST1_tankP_Z_2") {
                    //子供のGAME OBJECT2がダメージ時点滅（プレイヤタンクの構成パーツ2）のGAME OBJECTを取得
                    m_Cannon2 = m_Model.transform.GetChild(i).gameObject;
                }
                    //子供のGAME OBJECT3が自機の影（プレイヤタンクの構成パーツ3）のGAME OBJECT
                else if (m_Model.transform.GetChild(i).name == "ST1_TankShadow_1") {
                    //子供のGAME OBJECT3が自機の影（プレイヤタンクの構成パーツ3）のGAME OBJECTを取得
                    m_Shadow = m_Model.transform.GetChild(i).gameObject;
                }
            }
            //自機ヒットポイント
            m_Life = 5;
            //自機速度
            m_Speed = 5.5f;
            //画面上自機弾最大数
            m_BltMax = 2;
        }
        //砲初段カウント
        m_CannonCount = -1;
        //ジャンプフラグ
        m_JumpFlg = false;
        // GameObject.Find returns null when no active object has this name, so the scene needs an
        // active "BaseMaker". It is placed once here so it is right before the first Exec, which
        // moves it again every frame.
        m_Marker = GameObject.Find("BaseMaker");
        SetMarkerPosition(m_Marker);

        // Starting at 0 means that at full charge the first increments give 1 to 4, so the ring
        // stays hidden until the counter reaches 5.
        m_ChargeCont = 0;
        // Ring and cursor are looked up by name and hidden at once; they are shown only by the
        // full-charge blink in Exec. Find returning null here would make the GetComponent call
        // throw.
        m_ChargeRing = GameObject.Find("ST1_UI_ChargeGauge_Max_1");
        m_ChargeRing.GetComponent<Renderer>().enabled = false;
        m_ChargeCursor = GameObject.Find("ST1_UI_Cursor_B_Max_1");
        m_ChargeCursor.GetComponent<Renderer>().enabled = false;
        // Clears GDATA's m_MutekiMode flag on every Init.
        GDATA.g_Data.m_MutekiMode = false;

        debug = 0;
        //発射フラグ
        m_CannonFlg = 0;

        //敗北表示カウンタを初期化
        m_DamageCount = 0;
    }
    //ジャンプ
    public void Jump() {
        //ジャンプフラグをTRUE
        m_JumpFlg = true;

        //移動ベクトルを上向きに加速
        m_Mv.y = 10;

        //自機ジャンプ効果音
        MgrSound.PlaySe("SE_jump");
    }
    //更新処理
    public void Update() { }
    //実行処理
    public override void Exec() {
        // Whatever sets m_DamageCount to GDATA's DAMAGE_COUNT starts the swap. On that first frame
        // the A/B body parts are hidden and the Z parts shown. The counter then falls by one per
        // frame, and at 0 the parts swap back. Contains matches both model variants with one name
        // list. For example, with DAMAGE_COUNT 30, the Z parts show for 30 frames.
        if (m_DamageCount > 0) {
            //ダメージカウンタが初期値の場合
            if (m_DamageCount == GDATA.g_Data.DAMAGE_COUNT) {
                //自機GAME OBJECTの子供数分回す
                for (int i = m_Model.transform.childCount, n = 0; n < i; n++) {
                    //子GAME OBJECTのレンダラを無効化 (プレイヤタンクの構成パーツ1)
                    if (m_Model.transform.GetChild(n).name.Contains("ST1_tankP_A_1") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_A_2") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_B_1") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_B_2")) {
                        //自機GAME OBJECTの子GAME OBJECTのレンダラを無効化
                        m_Model.transform.GetChild(n).GetComponent<Renderer>().enabled = false;
                    }
                    //子GAME OBJECTのレンダマラを有効化 (プレイヤタンクの構成パーツ2)
                    if (m_Model.transform.GetChild(n).name.Contains("ST1_tankP_Z_1") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_Z_2")) {
                        //自機GAME OBJECTの子GAME OBJECTのレンダラを有効化
                        m_Model.transform.GetChild(n).GetComponent<Renderer>().enabled = true;
                    }
                }
            }
            //ダメージカウンタを減算
            m_DamageCount--;
            //ダメージカウンタが無くなり次第
            if (m_DamageCount == 0) {
                //自機GAME OBJECTの子供数分回す
                for (int i = m_Model.transform.childCount, n = 0; n < i; n++) {
                    //子GAME OBJECTのレンダラを有効化 (プレイヤタンクの構成パーツ1)
                    if (m_Model.transform.GetChild(n).name.Contains("ST1_tankP_A_1") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_A_2") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_B_1") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_B_2")) {
                        //自機GAME OBJECTの子GAME OBJECTのレンダラを有効化
                        m_Model.transform.GetChild(n).GetComponent<Renderer>().enabled = true;
                    }
                    //子GAME OBJECTのレンダラを無効化 (プレイヤタンクの構成パーツ2)
                    if (m_Model.transform.GetChild(n).name.Contains("ST1_tankP_Z_1") ||
                       m_Model.transform.GetChild(n).name.Contains("ST1_tankP_Z_2")) {
                        //自機GAME OBJECTの子GAME OBJECTのレンダラを無効化
                        m_Model.transform.GetChild(n).GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }
        //移動操作がある場合
        if (GDATA.g_Data.m_MoveRot != -1) {
            //自機の向きを設定
            m_Rot = GDATA.g_Data.m_MoveRot;
            //自機移動ベクトルX
            m_Mv.x = Mathf.Sin(m_Rot * Mathf.PI / 180.0f) * m_Speed;
            //自機移動ベクトルZ
            m_Mv.z = Mathf.Cos(m_Rot * Mathf.PI / 180.0f) * m_Speed;
        }
        //砲発射フラグ
        switch (m_CannonFlg) {
            // Idle: nothing is aimed or charged, and the cannon turns back to face forward once
            // m_CannonCount drops below 0.
            case 0:
                break;
            // Runs every frame while the flag is 1. Setting the count to 30 keeps the cannon
            // turned toward GDATA's m_CannonPos. The decrement later in Exec makes it 29 in the
            // same frame, so the cannon keeps its aim for about 30 frames after the flag leaves 1.
            case 1:
                //砲初段カウント
                m_CannonCount = 30;
                //自機から敵への方向ベクトル角度
                m_CannonRot = ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_CannonPos);

                //チャージショットの時
                //ビームの状態に応じて、エフェクトと照明が光ったり消えたりする
                if (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.POWER_TANK) {
                    //チャージが10になった時（発射ボタンが押された時）にチャージをスタート
                    if (GDATA.g_Data.m_Charge == 10) {
                        //チャージ音(１段階目と最大段階(２段階目)要素が同居しているのが気持ち悪かったので分離させました)
                        MgrSound.PlaySe("SE_charge_01");

                        //チャージエフェクトを生成
                        m_ChargeEffect = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_H_1_prefab"), m_Pos, Quaternion.identity);
                        // The ==10 test runs before the increment, so the effect is made only once
                        // per charge. Starting from 0 after ShotCancel, m_Charge goes 1, 2 … 10,
                        // and on the 11th frame with the flag at 1 it reads 10, the effect is
                        // made, and the value goes on to 11.
                        m_ChargeLight = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_H_1_Pointlight"), m_Pos, Quaternion.identity);
                        // Setting transform.parent keeps the world pose, so the effect and light
                        // are moved and turned in the cannon's local space afterwards and then
                        // follow the cannon's turning.
                        m_ChargeEffect.transform.parent = m_Cannon1.transform;
                        m_ChargeLight.transform.parent = m_Cannon1.transform;
                        // Local offsets along the barrel: the effect sits 90 units forward and the
                        // light 60, both 13.5 up.
                        m_ChargeEffect.transform.localPosition = new Vector3(0, 13.5f, 90);
                        m_ChargeLight.transform.localPosition = new Vector3(0, 13.5f, 60);
                        // Add local rotation
                        m_ChargeEffect.transform.localRotation = Quaternion.identity;
                        // Both were made with a world identity rotation, which parenting would
                        // keep. Resetting the local rotation lines them up with the cannon
                        // instead.
                        m_ChargeLight.transform.localRotation = Quaternion.identity;
                    }
                    //チャージが100％以下の時
                    if (GDATA.g_Data.m_Charge < GDATA.g_Data.CHARGE_MAX) {
                        //チャージ率に10%加算
                        GDATA.g_Data.m_Charge++;
                        //チャージが最大になった時
                        if (GDATA.g_Data.m_Charge == GDATA.g_Data.CHARGE_MAX) {
                            //チャージ音(１段階目と最大段階(２段階目)要素が同居しているのが気持ち悪かったので分離させました)
                            MgrSound.StopSe("SE_charge_01");
                            // Runs only on the frame m_Charge reaches CHARGE_MAX: the first-stage
                            // sound stops and the second starts. From the next frame the else
                            // branch runs.
                            MgrSound.PlaySe("SE_charge_02");
                        }
                    }
                    //チャージが100％になった時
                    else
                    {
                        //呼ばれるごとにインクリメント
                        m_ChargeCont++;
                        //呼ばれるごとにリセット
                        m_ChargeCont %= 10;

                        // The counter cycles 1…9, 0. Case 5 shows the ring and cursor and case 0
                        // hides them, so they are visible for counts 5–9 and hidden for 0–4,
                        // giving a 10-frame blink.
                        switch (m_ChargeCont) {
                            //10フレームごとにチャージリングとカーソルのレンダラを無効化し
                            //穴あきを表示させる
                            case 0:
                                m_ChargeRing.GetComponent<Renderer>().enabled = false;
                                m_ChargeCursor.GetComponent<Renderer>().enabled = false;
                                break;
                            //10フレームごとにチャージリングとカーソルのレンダラを有効化し
                            //穴あきを非表示にさせる
                            case 5:
                                m_ChargeRing.GetComponent<Renderer>().enabled = true;
                                m_ChargeCursor.GetComponent<Renderer>().enabled = true;
                                break;
                        }
                    }
                }
                // Tank types other than POWER_TANK only aim in this state and never touch
                // m_Charge.
                break;
            // Fires once, then returns the flag to 0 so the next frame is idle. m_CannonCount is
            // left as it was, so the cannon keeps pointing where it aimed until the count runs
            // out.
            case 2:
                //発射
                Shot();
                //発射フラグ
                m_CannonFlg = 0;
                break;
        }
        //ジャンプタンクの場合
        if (GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.JUMP_TANK) {
            //ジャンプフラグが立っていない場合
            if (!m_JumpFlg) {
                //左クリックしてるか
                if (GDATA.g_Data.m_PlayerJump) {
                    //ジャンプ処理
                    Jump();
                }
            }
            //ジャンプフラグが立っている場合
            else {
                //0と自機Y+移動ベクトルYを比較して高い方を自機Yに代入（地面より下に行かないようにする処理）
                m_Pos.y = ClassMethod.Min(m_Pos.y + m_Mv.y, 0);

                //自機の移動ベクトルYの重力を0.5ずつ追加
                m_Mv.y = ClassMethod.Min(m_Mv.y - 0.5f, -10);

                //自機Yが0になったら
                if (m_Pos.y == 0) {
                    //ジャンプフラグをFALSEにして地面から下に行かないようにする
                    m_JumpFlg = false;
                }
            }
        }
        //移動判定
        if (GDATA.g_Data.m_MoveRot != -1) {
            // Stays true only if no live enemy overlaps the next position. Each overlap moves the
            // tank sideways by 2 units, so two overlapping enemies push it twice. Any overlap also
            // skips the normal move below for this frame.
            bool wallHitFlg = true;
            //自機移動中の座標
            Vector3 playerNextPos = new Vector3(0, 0, 0);
            //自機位置 + 自機移動ベクトルX でplayerNextPos.xに代入
            playerNextPos.x = m_Pos.x + m_Mv.x;
            //自機位置 + 自機移動ベクトルZ でplayerNextPos.zに代入
            playerNextPos.z = m_Pos.z + m_Mv.z;

            //敵との当たり判定
            for (int n = 0; n < GDATA.g_Data.ENEMY_MAX; n++) {
                //配列内の敵の座標が消えていたら
                if (!GDATA.g_Data.m_Enemys[n].m_Flg) {
                    //次へ
                    continue;
                }
                //（自機位置とデータの敵の位置のベクトル長） < （自機サイズ+敵の判定半径）
                if (ClassMethod.GetRange(playerNextPos, GDATA.g_Data.m_Enemys[n].m_Pos) < m_Size + GDATA.g_Data.m_Enemys[n].m_CollideSize) {
                    ////自機から内の敵への方向ベクトル角度　を　ベクトルの角度に代入
                    int vectorRot = ClassMethod.GetRotXZ(m_Pos, GDATA.g_Data.m_Enemys[n].m_Pos);
                    ////方向ベクトル角度 - 移動中の角度
                    vectorRot -= (int)m_Rot;
                    //方向ベクトル角度 - 移動中の角度 + 360
                    vectorRot += 360;
                    //((方向ベクトル角度 - 移動中の角度 + 360) 360で割る)
                    vectorRot %= 360;
                    //方向ベクトル角度 - 移動中の角度 + 360）　＜　180　だったら
                    if (vectorRot < 180) {
                        //自機移動角度　+　270　を　３６０で割る　角度？
                        vectorRot = ((int)m_Rot + 270) % 360;
                    }
                    //（方向ベクトル角度 - 移動中の角度 + 360）＞　１８０だったら
                    else {
                        //自機移動角度　+　90　を　３６０で割る　角度？
                        vectorRot = ((int)m_Rot + 90) % 360;
                    }
                    //自機移動ベクトルX               = sin(移動中の角度)　×　2
                    float playerNextMvX = Mathf.Sin(vectorRot * Mathf.PI / 180.0f) * 2;
                    //自機移動ベクトルZ             = cos(移動中の角度)　×　2
                    float playerNextMvZ = Mathf.Cos(vectorRot * Mathf.PI / 180.0f) * 2;
                    //自機位置 + 自機移動ベクトルX ，自機サイズ　がある座標に壁があったら
                    if (ClassMethod.CheckWallX(m_Pos, playerNextMvX, m_Size, false)) {
                        //自機位置 + 自機移動ベクトルXを補正した場所を自機位置に代入
                        m_Pos.x += playerNextMvX;
                    }
                    //自機位置 + 自機移動ベクトルZ ，自機サイズ　がある座標に壁があったら
                    if (ClassMethod.CheckWallZ(m_Pos, playerNextMvZ, m_Size, false)) {
                        //自機位置 + 自機移動ベクトルZを補正した場所を自機位置に代入
                        m_Pos.z += playerNextMvZ;
                    }
                    //敵に当たったら
                    wallHitFlg = false;

                    //ボスのみ触れると自機のHPを減らす
                    if (GDATA.g_Data.m_Enemys[n].m_BossFlg) {
                        //ボスと接触したら5ダメ
                        Damage(5);
                        //HP表示
                        ClassMethod.DrawLife(GDATA.g_Data.m_Player.m_Life);
                    }
                }
            }

            //敵に当たらなかったら
            if (wallHitFlg) {
                // Sideways nudge used when the X move is blocked but the tank is moving fast
                // enough along X. The threshold is m_Speed/1.5: about 3.67 for speed 5.5 and 4.67
                // for speed 7. Heading 90 at speed 5.5 gives |x| = 5.5, which passes. The nudge is
                // +3.5 if the +Z corner ahead is road ('0'), −3.5 if only the −Z corner is, and 0
                // if neither is.
                float alpha = 3.5f;
                //自機位置 + 自機移動ベクトルX，自機サイズ　がある座標に壁があったら（左右）
                if (ClassMethod.CheckWallX(m_Pos, m_Mv.x, m_Size, false)) {
                    // Only X moves here; Z is checked on its own below, so a move blocked on one
                    // axis still slides along the free axis.
                    m_Pos.x += m_Mv.x;
                }
                    //自機移動ベクトルXが自機速度/1.5 より大きかったら
                else if (ClassMethod.Absolute(m_Mv.x) > m_Speed / 1.5f) {
                    //自機位置
                    Vector3 newPos = m_Pos;
                    //自機移動ベクトルXが 0 より小さかったら
                    if (m_Mv.x < 0) {
                        //現在の自機位置の x 値から自機サイズを減算した値を新しいx値に代入
                        newPos.x -= m_Size;
                    }
                    else {
                        //現在の自機位置の x 値に自機サイズを加算した値を新しいx値に代入
                        newPos.x += m_Size;
                    }
                    //自機の現在のx値に自機移動ベクトルを加算値したものを新しい半径に代入
                    newPos.x += m_Mv.x;
                    //自機の現在のZ値に自機サイズを加算値したものを新しい半径に代入
                    newPos.z = m_Pos.z + m_Size;
                    //新しい値がある場所が道だったら
                    if (ClassMethod.CheckWall(newPos) == '0') {
                    }
                    else {
                        //現在のZ値から自機サイズを減算したものを新しい半径に代入
                        newPos.z = m_Pos.z - m_Size;
                        // The +Z corner was blocked, so the −Z corner is tried; if it is road, the
                        // nudge turns to move toward negative Z.
                        if (ClassMethod.CheckWall(newPos) == '0') {
                            //角度をマイナスにして折り返し
                            alpha *= -1;
                        }
                        else {
                            // Both corners are blocked, so no nudge is applied and CheckWallZ is
                            // called with 0.
                            alpha = 0;
                        }
                    }
                    //自機位置 + 折り返し角度，自機サイズ　がある座標に壁があったら
                    if (ClassMethod.CheckWallZ(m_Pos, alpha, m_Size, false)) {
                        //自機位置　+＝　折り返し角度
                        m_Pos.z += alpha;
                    }
                }

                //自機位置 + 自機移動ベクトルZ ，自機サイズ　がある座標に壁があったら（上下）
                if (ClassMethod.CheckWallZ(m_Pos, m_Mv.z, m_Size, false)) {
                    // The Z move is tested after X, so it uses the X position already updated this
                    // frame.
                    m_Pos.z += m_Mv.z;
                }
                    //自機移動ベクトルZが自機速度/1.5 より大きかったら
                else if (ClassMethod.Absolute(m_Mv.z) > m_Speed / 1.5f) {
                    //自機位置
                    Vector3 newPos = m_Pos;

                    //自機移動ベクトルZが 0 より小さかったら
                    if (m_Mv.z < 0) {
                        //現在の自機位置の z 値から自機サイズを減算した値を新しいz値に代入
                        newPos.z -= m_Size;
                    }
                    else {
                        //現在の自機位置の z 値に自機サイズを加算した値を新しいz値に代入
                        newPos.z += m_Size;
                    }

                    //自機の現在のz値に自機移動ベクトルを加算値したものを新しい半径に代入
                    newPos.z += m_Mv.z;
                    //自機の現在のX値に自機サイズを加算値したものを新しい半径に代入
                    newPos.x = m_Pos.x + m_Size;
                    //角度を３.５で初期化
                    alpha = 3.5f;

                    //新しい値がある場所が道だったら
                    if (ClassMethod.CheckWall(newPos) == '0') {
                    }
                    else {
                        //現在のX値から自機サイズを減算したものを新しい半径に代入
                        newPos.x = m_Pos.x - m_Size;
                        // Same as the X case with the axes swapped: x+m_Size is tried first, then
                        // x−m_Size, and the result sets the sign of the nudge along X, or 0 when
                        // both are blocked.
                        if (ClassMethod.CheckWall(newPos) == '0') {
                            //角度をマイナスにして折り返し
                            alpha *= -1;
                        }
                        else {
                            //新しい値がある場所が道じゃなかったら角度初期化
                            alpha = 0;
                        }
                    }
                    //自機位置 + 折り返し角度，自機サイズ　がある座標に壁があったら
                    if (ClassMethod.CheckWallX(m_Pos, alpha, m_Size, false)) {
                        //自機位置　+　＝　折り返し角度
                        m_Pos.x += alpha;
                    }
                }
            }
        }
        //ボディ処理
        m_Model.transform.localPosition = new Vector3(m_Pos.x, m_Pos.y, m_Pos.z);
        //ボディ処理　（0，自機移動の角度，0）
        m_Model.transform.localRotation = Quaternion.Euler(0, m_Rot, 0);
        // A count of −1, as set by Init, means not aiming. While the count is 0 or more the cannon
        // stays aimed and the count falls by one per frame.
        if (m_CannonCount >= 0) {
            //砲初段カウント減算
            m_CannonCount--;
            // The body is already turned by m_Rot, so the local yaw m_CannonRot − m_Rot gives a
            // world yaw of m_CannonRot. For example, body 90 and target 120 give a local 30.
            m_Cannon1.transform.localRotation = Quaternion.Euler(0, m_CannonRot - m_Rot, 0);
            // The damage-blink part gets the same angle, so the body-part swap does not show a
            // differently turned barrel.
            m_Cannon2.transform.localRotation = Quaternion.Euler(0, m_CannonRot - m_Rot, 0);
        }
        else {
            // With the count below 0, both barrel parts point straight ahead relative to the body.
            m_Cannon1.transform.localRotation = Quaternion.Euler(0, 0, 0);
            m_Cannon2.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        //影位置
        //（0.5 - 自機位置Y,-8）
        m_Shadow.transform.localPosition = new Vector3(0, 0.5f - m_Pos.y, -8f);
        // The model is lifted by m_Pos.y, so a local y of 0.5 − m_Pos.y keeps the shadow on the
        // ground. The scale grows with height: 1 at y 0 and 1.4 at y 100.
        m_Shadow.transform.localScale = new Vector3(1 + m_Pos.y / 250, 1, 1 + m_Pos.y / 250);

        // Updated after the body has moved, so the marker follows this frame's position.
        SetMarkerPosition(m_Marker);
    }
    //自機球発射処理
    public void Shot() {
        // Only the first m_BltMax slots of m_Bullets are searched: 2 for the B model and 10 for
        // the jump tank. The first free slot is used. If none is free, nothing fires, but
        // ShotCancel still runs.
        for (int n = 0; n < m_BltMax; n++) {
            //球管理配列nBit目のフラグが下がっていたら
            if (!GDATA.g_Data.m_Bullets[n].m_Flg) {
                //発射元の位置計算
                Vector3 shotPoint;
                // The shot base point is 9.36 units behind the body center along m_Rot, because of
                // the negative factor, at a fixed height of 39.5.
                shotPoint.x = (float)(m_Pos.x + Mathf.Sin(m_Rot * Mathf.PI / 180.0f) * -9.36);
                shotPoint.y = 39.5f;
                shotPoint.z = (float)(m_Pos.z + Mathf.Cos(m_Rot * Mathf.PI / 180.0f) * -9.36);
                //砲身から発射した時のエフェクト位置
                //砲身位置を取得
                Vector3 putPos;
                //プレイヤ砲身回転角をsinに与えて、計算を行う（方向）
                float cannonRotLength_x = Mathf.Sin(m_CannonRot * Mathf.PI / 180.0f);
                //プレイヤ砲身回転角をcosに与えて、計算を行う（方向）
                float cannonRotLength_z = Mathf.Cos(m_CannonRot * Mathf.PI / 180.0f);
                //自機位置と砲身の角度から砲身の位置を算出
                putPos.x = shotPoint.x + cannonRotLength_x * 70.36f;
                // Muzzle point, 70.36 units from the base along the cannon angle, where the flash
                // is made.
                putPos.y = 39.5f;
                putPos.z = shotPoint.z + cannonRotLength_z * 70.36f;
                //砲身先端位置にエフェクトを生成
                Instantiate(Resources.Load("Prefabs/ST1_Eff_C_1_prefab"), putPos, Quaternion.identity);
                // The flash and its light are made unparented at the muzzle, so they stay where
                // they are while the tank moves.
                Instantiate(Resources.Load("Prefabs/ST1_Eff_C_1_Pointlight"), putPos, Quaternion.identity);
                //砲身先端位置 + プレイヤ砲身回転角
                putPos.x = shotPoint.x + cannonRotLength_x * 40f;
                // The bullet starts 40 units along the cannon angle, nearer the base than the
                // muzzle flash.
                putPos.y = 39.5f;
                putPos.z = shotPoint.z + cannonRotLength_z * 40f;

                //現在の球管理配列nBit目のポインタにデータをセット
                GDATA.g_Data.m_Bullets[n].Init(putPos, m_CannonRot, 8);

                //砲身から発射した時の効果音
                if (GDATA.g_Data.m_Charge == GDATA.g_Data.CHARGE_MAX) {
                    // The sound depends on whether m_Charge is exactly CHARGE_MAX when firing. It
                    // is read here, before ShotCancel sets it to 0.
                    MgrSound.PlaySe("SE_attack_big2");
                }
                else {
                    MgrSound.PlaySe("SE_attack_small");
                }

                //全弾発射時、弾道予測線を点滅させない
                if (n == m_BltMax - 1) {
                    // Runs when the slot just used is the last allowed one (n == m_BltMax − 1).
                    // The three aiming objects are tinted grey through "_TintColor", so
                    // m_AimingObj needs at least three entries. Renderer.material gives each
                    // renderer its own material instance.
                    GDATA.g_Data.m_AimingObj[0].GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 1f)); // オブジェクトを灰色にする
                    GDATA.g_Data.m_AimingObj[1].GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 1f)); // オブジェクトを灰色にする
                    GDATA.g_Data.m_AimingObj[2].GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 1f)); // オブジェクトを灰色にする
                }
                // Stops after one slot, so each call to Shot fires at most one bullet.
                break;
            }
        }
        // Runs whether or not a bullet fired, so every firing attempt ends with the charge state
        // reset.
        ShotCancel();
    }

    //チャージショットキャンセル処理
    public void ShotCancel() {
        //チャージエフェクトを削除
        Destroy(m_ChargeEffect);
        // Destroy takes effect at the end of the frame; the field is set to null at once so no
        // later code uses the old instance.
        m_ChargeEffect = null;
        Destroy(m_ChargeLight);
        m_ChargeLight = null;

        //チャージ率を0に初期化
        GDATA.g_Data.m_Charge = 0;

        // Resetting the counter means the next full charge starts its blink from the hidden phase.
        m_ChargeCont = 0;

        //チャージリングとカーソルのレンダラを無効化し穴あきを表示させる
        m_ChargeRing.GetComponent<Renderer>().enabled = false;
        // Hides the ring and cursor whatever blink phase they were left in.
        m_ChargeCursor.GetComponent<Renderer>().enabled = false;

        //チャージショット効果音
        MgrSound.StopSe("SE_charge_01");
        // Both charge sounds are stopped, because a shot or cancel can come during either stage.
        MgrSound.StopSe("SE_charge_02");
    }
}
