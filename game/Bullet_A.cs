/*
 * Moves a player shot across the XZ plane one step per Exec call, bouncing it off walls while life
 * remains, damaging enemies and cancelling enemy shots that fall inside collision radii. Init must
 * run first: it creates the model, sets stats from the tank type and charge level, and claims a
 * free trail from the shared GDATA tail pool. Flight has a straight phase (m_St 0) that spends
 * m_Range, then a shrinking phase (m_St 1) with no hit checks. When life reaches zero the shot
 * spawns an impact effect, plays a sound and resets the three aiming markers' tint.
 */
using UnityEngine;

public class Bullet_A : Obj_Base {

	/// <summary>
	/// Picks collision behaviour in Exec: BT_CHARGE passes through enemies it kills and destroys
	/// enemy shots without stopping, BT_BOUND ignores enemy shots, and other types stop on their
	/// first enemy hit.
	/// </summary>
	public GDATA.g_Data.BULLET_TYPE m_Type;
	public int m_Atk;
	/// <summary>
	/// Distance budget for the straight phase; Exec subtracts m_Speed each frame, so 800 at speed
	/// 10 lasts 80 frames.
	/// </summary>
	public float m_Range;
	public float m_Scale;
	public int m_BreakPower;

	// Use this for initialization
	void Start () {
		
	}

	public void Init(Vector3 pos, float rot, float speed)
	{
		m_Model = (GameObject)Instantiate(Resources.Load("ST1_bullet_4"),pos,Quaternion.Euler(0.0f,0.0f,0.0f));
		m_Pos = pos;
		m_Mv = new Vector3(0.0f,0.0f,0.0f);
		m_Count = 120;
		m_Rot = (int)rot;
		m_Speed = speed;
		m_Scale = 1.0f;
		// Heading is in degrees from +Z toward +X: rot 90 gives m_Mv = (speed, 0, 0), rot 0 gives
		// (0, 0, speed). m_Rot is truncated to int first, so 45.7 becomes 45.
		m_Mv.x = Mathf.Sin(m_Rot*(Mathf.PI/180.0f))*speed;
		m_Mv.z = Mathf.Cos(m_Rot*(Mathf.PI/180.0f))*speed;

		//帯電攻撃(ジャンプonボタン)
		if ( GDATA.g_Data.m_TankType == GDATA.g_Data.TankType.JUMP_TANK ) {
			
			// Two lives give exactly one bounce: the first wall hit drops life to 1 and reflects,
			// the second ends the shot.
			m_Life = 2;
			m_Type = GDATA.g_Data.BULLET_TYPE.BT_BOUND;
			m_Atk = 1;
			m_Size = 10;
			m_BreakPower = 1;
			m_Range = 1600;

		} else {

			//通常
			m_Life = 1;
			m_Type = GDATA.g_Data.BULLET_TYPE.BT_NORMAL;
			m_Atk = 2;
			m_Size = 10;
			m_BreakPower = -1;
			m_Range = 800;
		}
		
		//帯電最大濃度の時
		if ( GDATA.g_Data.m_Charge == GDATA.g_Data.CHARGE_MAX )
		{
			m_Model.transform.localScale = new Vector3(2.0f,2.0f,2.0f);
			m_Type = GDATA.g_Data.BULLET_TYPE.BT_CHARGE;
			m_Atk = 5;
			m_Scale = 2.0f;
			m_Size = 25;
			m_BreakPower = 3;
		}
		
		m_Flg = true;
		
		//posとrotをmodelに反映
		m_Model.transform.localPosition = new Vector3(m_Pos.x,m_Pos.y,m_Pos.z);
		m_Model.transform.localRotation = Quaternion.Euler(0.0f,m_Rot,0.0f);
			m_St = 0;
		//tailを用意する
		for (int i = 0; i < GDATA.g_Data.TAIL_MAX; i++)
		{
			if (!GDATA.g_Data.m_Tail[i].m_Flg)
			{
				GDATA.g_Data.m_Tail[i].Init ("Prefabs/ST1_Bullet_TrailEff_4_1", m_Model.transform);
				break;
			}
		}
		
		
	}
		
	//更新
	public override void Exec(){
		if(!m_Flg)return;	//flgがfalseなら処理を行わない
		if (m_St == 0)
		{
			m_Range -= m_Speed;

			if (m_Range <= 0.0f)
				m_St = 1;
		}
		else
		{
			// Shrinks 25% per frame: scale 1.0 falls below 0.05 after 11 frames, a charged 2.0
			// after 13. This ending spawns no impact effect.
			m_Scale *= 0.75f;

			if (m_Scale > 0.05f)
			{
				m_Model.transform.localScale = new Vector3(m_Scale , m_Scale , 1);
			}
			else
			{
				GDATA.g_Data.m_AimingObj[0].GetComponent<Renderer>().material.SetColor("_TintColor", new Color( 1.0f , 1.0f , 1.0f , 1.0f ));
				GDATA.g_Data.m_AimingObj[1].GetComponent<Renderer>().material.SetColor("_TintColor", new Color( 1.0f , 1.0f , 1.0f , 1.0f ));
				GDATA.g_Data.m_AimingObj[2].GetComponent<Renderer>().material.SetColor("_TintColor", new Color( 1.0f , 1.0f , 1.0f , 1.0f ));
				Destroy ();
				return;
			}
		}
		
		// The X step is applied only when the wall check passes; otherwise the shot stays put on
		// that axis and loses a life. X and Z are tested separately, so a corner hit can cost two
		// lives in one frame.
		if (Method.ClassMethod.CheckWallX(m_Pos, m_Mv.x,10,true))	//反射用壁判定
		{
			m_Pos.x += m_Mv.x;
		}
		else
		{
			m_Life--;
			
			// Reflects only when life remains; on the final hit velocity is left alone because the
			// shot ends this frame.
			if (m_Life > 0)
			{
				m_Mv.x *= -1;
				m_Rot = Method.ClassMethod.ReflectX((int)m_Rot);
			}
		}
		
		if (Method.ClassMethod.CheckWallZ(m_Pos, m_Mv.z,10,true))	//反射用壁判定
		{
			m_Pos.z += m_Mv.z;
		}
		else
		{
			m_Life--;
			
			if (m_Life > 0)
			{
				m_Mv.z *= -1;
				m_Rot = Method.ClassMethod.ReflectZ((int)m_Rot);
			}
		}
		
		//弾丸が直線で進んでいる時のみ
		if (m_St == 0)
		{
			//エネミーとの当たり判定
			for (int i = 0; i < GDATA.g_Data.ENEMY_MAX; i++)
			{
				if (!GDATA.g_Data.m_Enemys[i].m_Flg) continue;
				
				// Hit radius is enemy size plus twice the bullet size: an enemy of size 20 and a
				// shot of size 10 collide under 40. The loop does not break, so every overlapping
				// enemy takes damage this frame.
				if (Method.ClassMethod.GetRange(m_Pos , GDATA.g_Data.m_Enemys[i].m_Pos) < GDATA.g_Data.m_Enemys[i].m_Size + m_Size * 2)
				{
					switch(m_Type)
					{
					default:
						m_Life = 0;     //弾丸自体の生存値を下げる
						GDATA.g_Data.m_Enemys[i].Damage((short)m_Atk);
						GDATA.g_Data.m_Enemys[i].DrawLifeGauge();	//LifeGauge描画（1）
						break;
					case GDATA.g_Data.BULLET_TYPE.BT_CHARGE:
						GDATA.g_Data.m_Enemys[i].Damage((short)m_Atk);
						GDATA.g_Data.m_Enemys[i].DrawLifeGauge();	//LifeGauge描画（2.ジャンプ時にしたかったが、撃破すれば同じ）
						
						// Damage is applied first, so this reads the enemy's life after the hit: a
						// charged shot passes through enemies it kills and stops on one that
						// survives.
						if (GDATA.g_Data.m_Enemys[i].m_Life > 0)	//ライフが有るか
							m_Life = 0;		//弾丸の生存値を下へ
						break;
					}
				}
			}

			//敵弾との相殺
			if (m_Type != GDATA.g_Data.BULLET_TYPE.BT_BOUND)
			{
				for (int i = 0; i < GDATA.g_Data.BULLET_MAX2; i++)
				{
					if (!GDATA.g_Data.m_Bullet2[i].m_Flg) continue;
					
					// Lobbed bomb shots are never cancelled.
					if (GDATA.g_Data.m_Bullet2[i].m_Type == GDATA.g_Data.BULLET_TYPE.BT_BOMB ||
					    GDATA.g_Data.m_Bullet2[i].m_Type == GDATA.g_Data.BULLET_TYPE.BT_BOMB2) continue;
					
					// Radius here is the plain sum of both sizes, not doubled as for enemies.
					if (Method.ClassMethod.GetRange(m_Pos , GDATA.g_Data.m_Bullet2[i].m_Pos) < GDATA.g_Data.m_Bullet2[i].m_Size + m_Size)
					{
						switch(m_Type)
						{
						case GDATA.g_Data.BULLET_TYPE.BT_NORMAL:
							m_Life = 0;
							// Boss shots survive contact with a normal shot, though the normal
							// shot is still spent.
							if (GDATA.g_Data.m_Bullet2[i].m_BossFlg == false)
							{
								GDATA.g_Data.m_Bullet2[i].Destroy ();
							}
							
							break;
						// Destroys the enemy shot, boss ones included, shows the impact at that
						// shot's position, and keeps flying.
						case GDATA.g_Data.BULLET_TYPE.BT_CHARGE:
							Vector3 EFF_POS = GDATA.g_Data.m_Bullet2[i].m_Pos;
							EFF_POS.y += 39.5f;
							GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_E_1_prefab"),EFF_POS, Quaternion.identity);
							Instantiate(Resources.Load("Prefabs/ST1_Eff_E_1_Pointlight"), EFF_POS, Quaternion.identity);	//ポイントライトも生成
							
							GDATA.g_Data.m_Bullet2[i].Destroy();
							break;
						}
					}
				}
			}
		}
		//まず移動させる
		m_Model.transform.localPosition = new Vector3(m_Pos.x,m_Pos.y,m_Pos.z);
		//rotateを代入
		m_Model.transform.localRotation = Quaternion.Euler(0.0f,m_Rot,0.0f);
		
		//弾が消えていれば
		if (m_Life <= 0)
		{
			//着弾エフェクト追加
			Vector3 EFF_POS = m_Pos;
			EFF_POS.y += 39.5f;

			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_E_1_prefab"),EFF_POS, Quaternion.identity);
			Instantiate(Resources.Load("Prefabs/ST1_Eff_E_1_Pointlight"), EFF_POS, Quaternion.identity);	//ポイントライトも生成
			// Effect size follows the model scale, but at least 1, so a charged shot enlarges it.
			obj.GetComponent<ParticleSystem>().startSize *= Method.ClassMethod.Min(m_Model.transform.localScale.x,1.0f);
			Destroy ();
			
			//SE再生
			MANAGE_SOUND.MgrSound.PlaySe("SE_explosion_small");

			//弾を自機ターゲット色に戻す
			GDATA.g_Data.m_AimingObj[0].GetComponent<Renderer>().material.SetColor("_TintColor", new Color( 1.0f , 1.0f , 1.0f , 1.0f ));
			GDATA.g_Data.m_AimingObj[1].GetComponent<Renderer>().material.SetColor("_TintColor", new Color( 1.0f , 1.0f , 1.0f , 1.0f ));
			GDATA.g_Data.m_AimingObj[2].GetComponent<Renderer>().material.SetColor("_TintColor", new Color( 1.0f , 1.0f , 1.0f , 1.0f ));
		}
	}
}
