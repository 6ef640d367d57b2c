/*
 * Drives an enemy shot by BULLET_TYPE: bombs arc toward where the player stood at launch and blast
 * on landing, BT_LEAD shots steer toward the player and fade after a timer, and other types fly
 * straight and reflect off walls. Init creates the model (plus a ground shadow for bombs) and sets
 * speed, attack and size; boss shots are doubled in scale and flagged so Bullet_A's normal shots
 * cannot cancel them. Exec, called once per frame, moves the shot, damages the player unless
 * jumping, and at zero life spawns type-specific effects and sound before removal.
 */
using UnityEngine;

public class Bullet_B : Obj_Base {

	public GDATA.g_Data.BULLET_TYPE m_Type;
	public int m_Atk;
	public bool m_BossFlg;
	/// <summary>
	/// Frame countdown read only for BT_LEAD shots.
	/// </summary>
	public int m_DeleteTime;
	
	GameObject m_Shadow;

	// Use this for initialization
	void Start () {
		
	}

	public void Init(Vector3 pos, float rot, float speed, GDATA.g_Data.BULLET_TYPE type , bool IsBoss)
	{
		if (type == GDATA.g_Data.BULLET_TYPE.BT_BOMB)
		{
			m_Model = (GameObject)Instantiate(Resources.Load("ST1_bullet_2"),pos,Quaternion.Euler(0.0f,0.0f,0.0f));
			m_Shadow = (GameObject)Instantiate(Resources.Load("ST1_TankShadow_1"),pos,Quaternion.Euler(0.0f,0.0f,0.0f));
			// Parenting makes the shadow follow and scale with the bomb; Exec offsets it back down
			// to ground level in local units.
			m_Shadow.transform.parent = m_Model.transform;
		}
		else if (type == GDATA.g_Data.BULLET_TYPE.BT_LEAD)
			m_Model = (GameObject)Instantiate(Resources.Load("ST1_bullet_3"),pos,Quaternion.Euler(0.0f,0.0f,0.0f));
		else
			m_Model = (GameObject)Instantiate(Resources.Load("ST1_bullet_1"),pos,Quaternion.Euler(0.0f,0.0f,0.0f));

		if (IsBoss)
			m_Model.transform.localScale = new Vector3(2.0f,2.0f,2.0f);

		m_St = 0;
		m_Pos = pos;
		m_Mv = new Vector3(0.0f,0.0f,0.0f);
		m_Rot = (int)rot;
		m_Speed = speed;
		m_Mv.x = Mathf.Sin(m_Rot*(Mathf.PI/180.0f))*speed;
		m_Mv.z = Mathf.Cos(m_Rot*(Mathf.PI/180.0f))*speed;
		m_Type = type;
		m_Life = 1;
		m_Flg = true;
		m_Size = 10;
		m_Atk = 1;
		m_BossFlg = false;
		m_DeleteTime = 270;

		//posとrotをmodelに反映
		m_Model.transform.localPosition = new Vector3(m_Pos.x,m_Pos.y,m_Pos.z);
		m_Model.transform.localRotation = Quaternion.Euler(0.0f,m_Rot,0.0f);

		if (m_Type == GDATA.g_Data.BULLET_TYPE.BT_BOUND)
		{
			m_Life = 2;
		}
		else if (m_Type == GDATA.g_Data.BULLET_TYPE.BT_BOMB)
		{
			// Flight time in frames: dividing the horizontal offset by 180 makes the bomb cover
			// the distance to the player's launch-time position in that many steps.
			int nagasa = 180;
			m_Mv.x = (GDATA.g_Data.m_Player.m_Pos.x - m_Pos.x)/nagasa;
			m_Mv.z = (GDATA.g_Data.m_Player.m_Pos.z - m_Pos.z)/nagasa;
			m_Mv.y = 0;

			// Adds 0.1 ninety times for an upward speed of about 9. Exec adds m_Mv.y then
			// subtracts 0.1 each frame, so from height 0 the height after n frames is 9n -
			// 0.05n(n-1), peaking near 409 at n = 90 and back to 0 at n = 181, matching the
			// horizontal trip.
			for (int x = 0; x < nagasa/2; x++)
			{
				m_Mv.y += 0.1f;
			}
			m_Atk = 3;
		}

		if (IsBoss == true)
		{
			// Overrides the default attack of 1; for bombs it is already 3.
			m_Atk = 3;
			m_Size = 25;
			m_BossFlg = true;
		}

		// Bombs use the shadow instead of a trail; other types claim the first free slot of the
		// shared trail pool, if any.
		if (m_Type != GDATA.g_Data.BULLET_TYPE.BT_BOMB)
		{
			for (int i = 0; i < GDATA.g_Data.TAIL_MAX; i++)
			{
				if (!GDATA.g_Data.m_Tail[i].m_Flg)
				{
					if (type == GDATA.g_Data.BULLET_TYPE.BT_LEAD)
						GDATA.g_Data.m_Tail[i].Init ("Prefabs/ST1_Bullet_TrailEff_3", m_Model.transform);
					else
						GDATA.g_Data.m_Tail[i].Init ("Prefabs/ST1_Bullet_TrailEff_1", m_Model.transform);

					break;
				}
			}
		}
	}

	//更新
	public override void Exec(){
		if(!m_Flg)return;	//flgがfalseなら処理を行わない
	
		if (m_Type == GDATA.g_Data.BULLET_TYPE.BT_LEAD)
		{
			// Counts 270 down to -1, so shrinking begins on the 272nd frame, starting from the
			// model's current scale (2.0 for boss shots). Movement and player hits still run while
			// it shrinks.
			if (m_DeleteTime >= 0)
			{
				m_DeleteTime--;
			}
			else
			{
				float scl = m_Model.transform.localScale.x;
				scl *= 0.75f;
				
				if (scl > 0.05f)
				{
					m_Model.transform.localScale = new Vector3(scl , scl , 1);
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
			
			
		}

		switch(m_Type)
		{
		case GDATA.g_Data.BULLET_TYPE.BT_BOMB:

			m_Pos.x += m_Mv.x;
			m_Pos.y += m_Mv.y;
			m_Pos.z += m_Mv.z;

			m_Mv.y -= 0.1f;

			// Damage is checked only on the landing frame, never while airborne.
			if (m_Pos.y <= 0)
			{
				m_Pos.y = 0;
				m_Life = 0;

				if (!GDATA.g_Data.m_Player.m_JumpFlg)	//ダメージは着弾タイミング
				{
					float rng = Method.ClassMethod.GetRange(m_Pos , GDATA.g_Data.m_Player.m_Pos);

					// Blast falloff: full attack within 50 units, 1 point from 50 up to 150,
					// nothing beyond.
					if (rng < 50)		//近距離時は攻撃力分のダメージ
					{
						if (GDATA.g_Data.m_Player.m_Life > 0)
						{
							GDATA.g_Data.m_Player.Damage((short)m_Atk);
							Method.ClassMethod.DrawLife(GDATA.g_Data.m_Player.m_Life);
						}
					}
					else if (rng < 150)	//遠距離時は1ダメージ
					{
						if (GDATA.g_Data.m_Player.m_Life > 0)
						{
							GDATA.g_Data.m_Player.Damage(1);
							Method.ClassMethod.DrawLife(GDATA.g_Data.m_Player.m_Life);
						}
					}
				}
			}

			// Shadow shrinks with height: 0.5 on the ground, 0.25 at height 200, 0 at 400.
			float size = 0.5f - ( m_Pos.y / 400 ) * 0.5f;
			float mapType = 0;

			size = Method.ClassMethod.Min(size, 0.2f);
			
			//足元壁の高さを調べる
			switch (Method.ClassMethod.GetMapPoint(m_Pos))
			{
			case '0':
				mapType = 1.0f;
				break;
			case '1':
				mapType = 101.0f;
				break;
			case '2':
				mapType = 101.0f;
				break;
			case '3':
				mapType = 1000.0f;
				break;
			default:
				break;
			}

			// Dividing by the model's scale cancels the parent scaling, so the shadow sits at
			// ground level under a boss bomb too (scale 2, height 100 gives local -50). mapType
			// then lifts it by the cell code from GetMapPoint: 1 for '0', 101 for '1' or '2', 1000
			// for '3', 0 otherwise.
			m_Shadow.transform.localPosition = new Vector3(0.0f, m_Pos.y * -1 / m_Model.transform.localScale.x + mapType, 0.0f);
			m_Shadow.transform.localScale = new Vector3(size,1.0f,size);

			break;

		case GDATA.g_Data.BULLET_TYPE.BT_LEAD:
			//自機に向かって追尾
			int mt_rot = Method.ClassMethod.GetRotXZ (m_Pos , GDATA.g_Data.m_Player.m_Pos);
			// Normalises the relative angle into 0..359: target 10 with heading 350 gives 20, so
			// turn +1; target 350 with heading 10 gives 340, so turn -1. The shot turns one degree
			// per frame the shorter way.
			mt_rot -= (int)m_Rot;
			mt_rot = mt_rot + 360;
			mt_rot = mt_rot % 360;

			if (mt_rot<180)
				m_Rot = Method.ClassMethod.Rotate(m_Rot+1);
			else
				m_Rot = Method.ClassMethod.Rotate(m_Rot-1);

			//スピードを再計算
			m_Mv.x = Mathf.Sin (m_Rot * (Mathf.PI / 180.0f)) * m_Speed;
			m_Mv.z = Mathf.Cos (m_Rot * (Mathf.PI / 180.0f)) * m_Speed;

			//反射判定無しで、壁の場合は消滅(移動判定)
			if (Method.ClassMethod.CheckWallX(m_Pos, m_Mv.x,10.0f, true))
			{				
				m_Pos.x += m_Mv.x;
			}
			else
			{
				m_Life = 0;
			}
			if (Method.ClassMethod.CheckWallZ(m_Pos, m_Mv.z, 10.0f, true))
			{
				m_Pos.z += m_Mv.z;
			}
			else
			{
				m_Life = 0;
			}
			if (!GDATA.g_Data.m_Player.m_JumpFlg)
			{
				// Contact radius 40 is fixed regardless of m_Size, and a jumping player cannot be
				// hit.
				if (Method.ClassMethod.GetRange(m_Pos , GDATA.g_Data.m_Player.m_Pos) < 40)
				{
					m_Life = 0;
					if (GDATA.g_Data.m_Player.m_Life > 0)
					{
						GDATA.g_Data.m_Player.Damage((short)m_Atk);
						Method.ClassMethod.DrawLife(GDATA.g_Data.m_Player.m_Life);
					}
				}
			}
			break;
			
		default:
			//反射ついでに移動
			//X移動
			if (Method.ClassMethod.CheckWallX(m_Pos, m_Mv.x,10.0f, true))
			{				
				m_Pos.x += m_Mv.x;
			}
			else
			{
				// With 1 life the first wall ends the shot; BT_BOUND with 2 lives gets one bounce.
				m_Life--;
				m_Mv.x *= -1;
				m_Rot = Method.ClassMethod.ReflectX((int)m_Rot);
			}
			
			//Z移動
			if (Method.ClassMethod.CheckWallZ(m_Pos, m_Mv.z,10.0f, true))
			{
				m_Pos.z += m_Mv.z;
			}
			else
			{
				m_Life--;
				m_Mv.z *= -1;
				m_Rot = Method.ClassMethod.ReflectZ((int)m_Rot);
			}
			if (!GDATA.g_Data.m_Player.m_JumpFlg)
			{
				if (Method.ClassMethod.GetRange(m_Pos , GDATA.g_Data.m_Player.m_Pos) < 40)
				{
					m_Life = 0;
					if (GDATA.g_Data.m_Player.m_Life > 0)
					{
						GDATA.g_Data.m_Player.Damage((short)m_Atk);
						Method.ClassMethod.DrawLife(GDATA.g_Data.m_Player.m_Life);
					}
				}
			}
			break;
		}
		//まず移動させる
		m_Model.transform.localPosition = new Vector3(m_Pos.x,m_Pos.y,m_Pos.z);

		//rotateを代入
		m_Model.transform.localRotation = Quaternion.Euler(0.0f,m_Rot,0.0f);

		//弾が消えていれば
		if (m_Life <= 0)
		{
			//着弾時エフェクト追加
			if (m_Type != GDATA.g_Data.BULLET_TYPE.BT_BOMB)
			{
				MANAGE_SOUND.MgrSound.PlaySe("SE_enemy_destroy_small6");
				Vector3 EFF_POS = m_Pos;
				// Particle size is scaled by the model scale, so boss shots get double-size
				// bursts.
				EFF_POS.y += 42.5f;
				GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_E_1_prefab"),EFF_POS, Quaternion.identity);
				Instantiate(Resources.Load("Prefabs/ST1_Eff_E_1_Pointlight"), EFF_POS, Quaternion.identity);	//ポイントライトも生成
				obj.GetComponent<ParticleSystem>().startSize *= m_Model.transform.localScale.x;
			}
			else
			{
				MANAGE_SOUND.MgrSound.PlaySe("SE_mine_burst");
				Vector3 EFF_POS = m_Pos;
				// Fixed height, since landing already clamped y to 0.
				EFF_POS.y = 25;
				GameObject obj1 = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_B_1_prefab"),EFF_POS, Quaternion.identity);
				GameObject obj2 = (GameObject)Instantiate(Resources.Load("Prefabs/ST1_Eff_B_2_prefab"),EFF_POS, Quaternion.identity);
				Instantiate(Resources.Load("Prefabs/ST1_Eff_B_1_Pointlight"), EFF_POS, Quaternion.identity);	//ポイントライトも生成

				obj1.GetComponent<ParticleSystem>().startSize *= m_Model.transform.localScale.x;
				obj2.GetComponent<ParticleSystem>().startSize *= m_Model.transform.localScale.x;
			}

			Destroy ();
			
			// Cleared after destroying so later runs skip it.
			if (m_Shadow != null)
			{
				Destroy(m_Shadow);
				m_Shadow = null;
			}
		}
	}

}
