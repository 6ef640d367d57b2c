/*
 * Holds the shared state of a moving game object: model, position, motion, life, collision sizes
 * and a use flag. Subclasses override Init and Exec, while Damage, SetColor, Destroy and
 * SetMarkerPosition act on these fields and on the global GDATA.g_Data.
 */
using UnityEngine;

public class Obj_Base : MonoBehaviour {

	//================================================================
	// 変数
	//================================================================
	public		GameObject		m_Model;						//!< 読み込みデータの変数宣言
	public		bool			m_Flg;							//!< 使用判定（敵：使用中か判定、弾：使用していない時は発射しても飛んで行かない）
	public		Vector3			m_Pos;							//!< 座標（プログラム上）
	public		Vector3			m_Mv;							//!< 移動量
	public		float			m_Rot;							//!< 回転（Z軸）
	public		float			m_Speed;						//!< 速度
	public		bool			m_JumpFlg;
	public		int				m_Count;						//!< カウンタ
	public		short			m_St;							//!< ステータス
	public		short			m_Life;							//!< 体力
	public		short			m_Size;							//!< 判定
	public		short			m_CollideSize;					//!< 判定
	public		int				m_DamageCount;

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void Init( Vector3 pos ) {
	}

	/// <summary>
	/// 処理
	/// </summary>
	public virtual void Exec() {}

	/// <summary>
	/// ダメージ処理
	/// </summary>
	public void Damage( short dmg ) {
		// While invincible mode is on, the player is spared: it is recognised by sharing the
		// player's model, and the damage count is left untouched. Life is clamped at zero, so life
		// 2 hit by 3 ends at 0.
		if ( GDATA.g_Data.m_MutekiMode == true && ( this.m_Model == GDATA.g_Data.m_Player.m_Model ) )	return;
		m_DamageCount	= GDATA.g_Data.DAMAGE_COUNT;							// ダメージカウント
		m_Life -= dmg;																// ダメージ分体力を減らす
		if ( m_Life < 0 )	m_Life = 0;
	}

	/// <summary>
	/// 色の設定
	/// </summary>
	public void SetColor( Color col ) {
		m_Model.GetComponent<Renderer>().material.color = col;
	}

	/// <summary>
	/// オブジェクトの破棄
	/// </summary>
	public void Destroy() {
		Destroy( m_Model );															// オブジェクト削除
		m_Model	= null;
		m_Flg	= false;																// 使用判定OFF
	}

	/// <summary>
	/// マーカー座標の設定
	/// </summary>
	public void SetMarkerPosition( GameObject marker ) {
		float dgx	= GDATA.g_Data.m_MapX * -100 + 200;
		float dgy	= GDATA.g_Data.m_MapZ * 100 - 200;
		Vector3	vec3;
		// Each axis is scaled by a map-size divisor and offset. With m_MapX 10, dgx is -800, so
		// m_Pos.x 400 gives -0.5 * 215 + 107.5 + 12 = 12.
		vec3.x		= m_Pos.x / dgx * 215 + 107.5f + 12f;
		vec3.y		= m_Pos.z / dgy * 130 +  65f   + 12f;
		vec3.z		= 5;
		marker.transform.localPosition	= vec3;
	}

}
