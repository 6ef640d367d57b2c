/*
 * Runs the field gimmicks: breakable blocks, hidden mines and delayed blast zones. Init stores the
 * kind and sets m_Life, which serves as hit points for blocks and as a frame timer for mines and
 * bombs. Exec then dispatches each frame to a per-kind routine. These routines read and change
 * bullets, enemies, the player and the Field grid through GDATA.g_Data. Destroy clears m_Flg, so
 * later Exec calls return at once.
 */
using UnityEngine;

namespace OBJ_GIMMICK {
	public class Obj_Gimmick : Obj_Base {

		/// <summary>
		/// GT_END has no case in Init or Exec, so a gimmick of that kind keeps whatever life it had
		/// and does nothing each frame.
		/// </summary>
		public enum Type {

			GT_BLOCK_B				= 0,									//!< ブロック（弱）
			GT_BLOCK_C				,										//!< ブロック（強）
			GT_MINE					,										//!< 地雷
			GT_BOMB					,										//!< 地雷（爆発判定）
			GT_END					,

		}

		Type		m_Type;													// 種別
		float		m_Range;												// 爆発半径
		int			m_Dmg;													// ダメージ

		//================================================
		// 開始時処理
		//================================================
		void Start() {


		}

		//================================================
		// 初期化
		//================================================
		public void Init( Vector3 pos, Type type, int data1, int data2 ) {

			m_Type		= type;												// 種別を保存
			m_Flg		= true;													// 存在判定をON
			m_Pos		= pos;													// 初期位置
			m_Mv		= new Vector3( 0, 0, 0 );									// 初速度
			if ( m_Model != null ) {
				m_Model.transform.localPosition	= m_Pos;						// 初期位置
			}

			// data1 and data2 are used only by GT_BOMB, as damage and blast radius. A mine starts
			// at life 100, which ExecMine reads as its armed-but-waiting state, and its renderer
			// is hidden until triggered.
			switch ( m_Type ) {
			case Type.GT_BLOCK_B:											// ブロック破壊に必要なHP
				m_Life			= 3;
				break;
			case Type.GT_BLOCK_C:											// ブロック破壊に必要なHP
				m_Life			= 5;
				break;
			case Type.GT_MINE:												// 爆発までの時間
				m_Life			= 100;
				m_Model.GetComponent<Renderer>().enabled = false;
				break;
			case Type.GT_BOMB:												// 爆発までの時間
				m_Life			= 20;
				m_Dmg			= data1;									// ダメージ
				m_Range			= data2;									// 爆発半径
				break;
			}
		}

		//================================================
		// 処理
		//================================================
		public override void Exec() {

			if ( !m_Flg )									return;

			switch( m_Type ) {												// 種別ごとの処理
			case Type.GT_BLOCK_B:											// ブロック
			case Type.GT_BLOCK_C:											// ブロック
				ExecBlock();
				break;

			case Type.GT_MINE:												// 地雷
				ExecMine();
				break;

			case Type.GT_BOMB:												// 地雷
				ExecBomb();
				break;
			}

		}

		//================================================
		// 弾との衝突判定
		//================================================
		public void ExecBlock() {

			// Player bullets are tested against a 96-unit square around the block, widened by each
			// bullet's m_Size. For a block at x 100 and a bullet at x 150 with size 5, 52 < 155
			// and 145 < 148, so the bullet hits.
			for ( int i = 0; i < GDATA.g_Data.BULLET_MAX; i++ ) {													// 自弾
				if ( GDATA.g_Data.m_Bullets[i].m_Flg ) {																// 存在判定
					if ( m_Pos.x - 48 < GDATA.g_Data.m_Bullets[i].m_Pos.x + GDATA.g_Data.m_Bullets[i].m_Size && GDATA.g_Data.m_Bullets[i].m_Pos.x - GDATA.g_Data.m_Bullets[i].m_Size < m_Pos.x + 48 &&
				   		 m_Pos.z - 48 < GDATA.g_Data.m_Bullets[i].m_Pos.z + GDATA.g_Data.m_Bullets[i].m_Size && GDATA.g_Data.m_Bullets[i].m_Pos.z - GDATA.g_Data.m_Bullets[i].m_Size < m_Pos.z + 48 ) {
						Vector3 p	= GDATA.g_Data.m_Bullets[i].m_Pos;
						p.y += 39.5f;
						GameObject obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_E_1_prefab" ), p, Quaternion.identity );
						GameObject obj2	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_E_1_Pointlight" ), p, Quaternion.identity );
						// A strong block loses life only to charge bullets, while a weak block
						// loses the bullet's m_Atk to any player bullet.
						if ( m_Type == Type.GT_BLOCK_C && GDATA.g_Data.m_Bullets[i].m_Type != GDATA.g_Data.BULLET_TYPE.BT_CHARGE );			// 強ブロックはチャージ弾以外無効
						else m_Life -= (short)GDATA.g_Data.m_Bullets[i].m_Atk;
						// A bullet that leaves the block alive is always removed. When the block's
						// life reaches zero, a charge bullet survives and keeps flying, while any
						// other bullet is removed.
						if ( m_Life > 0 )	GDATA.g_Data.m_Bullets[i].Destroy();																// 弾を消す
						else if ( GDATA.g_Data.m_Bullets[i].m_Type != GDATA.g_Data.BULLET_TYPE.BT_CHARGE )	GDATA.g_Data.m_Bullets[i].Destroy();			// 弾を消す
					}
				}
			}

			for ( int i = 0; i < GDATA.g_Data.BULLET_MAX2; i++ ) {													// 敵弾
				if ( GDATA.g_Data.m_Bullet2[i].m_Flg ) {																// 存在判定
					// Enemy bomb bullets pass through blocks. Other enemy bullets are tested by
					// centre point only, with no size margin. Every such hit removes the bullet,
					// but only a weak block loses one life.
					if ( GDATA.g_Data.m_Bullet2[i].m_Type == GDATA.g_Data.BULLET_TYPE.BT_BOMB ) continue;
					if ( m_Pos.x - 48 < GDATA.g_Data.m_Bullet2[i].m_Pos.x && GDATA.g_Data.m_Bullet2[i].m_Pos.x < m_Pos.x + 48 &&
						 m_Pos.z - 48 < GDATA.g_Data.m_Bullet2[i].m_Pos.z && GDATA.g_Data.m_Bullet2[i].m_Pos.z < m_Pos.z + 48 ) {
					Vector3 p	= GDATA.g_Data.m_Bullet2[i].m_Pos;
					p.y += 39.5f;
					GameObject obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_E_1_prefab" ), p, Quaternion.identity );
					GameObject obj2	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_E_1_Pointlight" ), p, Quaternion.identity );
						if ( m_Type == Type.GT_BLOCK_B ) 						m_Life--;			// ブロックの体力を減らす
						GDATA.g_Data.m_Bullet2[i].Destroy();													// 弾を消す
					}
				}
			}
			if ( m_Life <= 0 ) {
				Destroy();																					// 状態を消す
				// The tile under the block is cleared in the Field grid, with row -z/100 and
				// column x/100. A block at (250, 0, -350) clears Field[3, 2].
				GDATA.g_Data.Field[ -(int)m_Pos.z / 100, (int)m_Pos.x / 100 ] = '0';
				MANAGE_SOUND.MgrSound.PlaySe( "SE_enemy_destroy_small6" );
				Vector3 p	= m_Pos;
				p.y += 25f;
				if ( m_Type == Type.GT_BLOCK_B ) {
					GameObject obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_F_1_prefab" ), p, Quaternion.identity );
					GameObject obj2	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_F_1_Pointlight" ), p, Quaternion.identity );
				} else {
					GameObject obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_G_1_prefab" ), p, Quaternion.identity );
					GameObject obj2	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_G_1_Pointlight" ), p, Quaternion.identity );		// 破壊エフェクト
				}

			}

		}

		//================================================
		// 処理
		//================================================
		public void ExecMine() {

			// A life of 100 means waiting. Once the player comes within 150 units, life is set to
			// 60, which starts a 60-call countdown and shows the mine.
			if ( m_Life == 100 ) {											// 待機処理（爆弾モード）
				if ( Method.ClassMethod.GetRange( m_Pos, GDATA.g_Data.m_Player.m_Pos ) < 150 ) {
					m_Life = 60;
					m_Model.GetComponent<Renderer>().enabled = true;
					MANAGE_SOUND.MgrSound.PlaySe( "SE_mine_on" );
				}

			} else {														// 爆発処理

				m_Life--;
				if ( m_Life == 0 ) {
					Destroy();
					MANAGE_SOUND.MgrSound.PlaySe( "SE_mine_burst" );
					// Range is checked again at the blast, so the player escapes the damage by
					// being 150 or more units away when the countdown ends.
					if ( Method.ClassMethod.GetRange( m_Pos, GDATA.g_Data.m_Player.m_Pos ) < 150 ) {
						GDATA.g_Data.m_Player.Damage( 1 );
						Method.ClassMethod.DrawLife( GDATA.g_Data.m_Player.m_Life );
					}
					Vector3 p	= m_Pos;
					Vector3 p2	= m_Pos;
					p.y = 25;
					p2.y += 30f;
					GameObject obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_B_1_prefab" ), p, Quaternion.identity );
					obj	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_B_2_prefab" ), p, Quaternion.identity );
					GameObject obj2	= (GameObject)Instantiate( Resources.Load( "Prefabs/ST1_Eff_B_1_Pointlight" ), p2, Quaternion.identity );
				}

			}

		}

		//================================================
		// 処理
		//================================================
		public void ExecBomb() {

			// Life counts down once per call. From 20, the blast comes on the 21st call and
			// damages every active enemy within m_Range by m_Dmg.
			if ( m_Life > 0 )       {											// 待機処理
				m_Life--;
				return;
			}

			for ( int i = 0; i < GDATA.g_Data.ENEMY_MAX; i++ ) {							// 範囲内の敵にダメージ
				if ( !GDATA.g_Data.m_Enemys[i].m_Flg )								continue;
				if ( Method.ClassMethod.GetRange( m_Pos, GDATA.g_Data.m_Enemys[i].m_Pos ) > m_Range )		continue;
				GDATA.g_Data.m_Enemys[i].Damage( (short)m_Dmg );
			}
			// Only the flag is cleared here, so the blast is applied once and later Exec calls
			// return early.
			m_Flg = false;

		}
	}
}
