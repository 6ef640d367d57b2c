using UnityEngine;

/// <summary>
/// 体力ゲージの表示（本体で扱う）
/// </summary>
public class LifeGauge : MonoBehaviour {

	/// <summary>
	/// 向く対象のオブジェクト（既定はカメラ）
	/// </summary>
	public GameObject ParentObject;

	/// <summary>
	/// 角度の補正
	/// </summary>
	public Vector3 ConstrainOffset = new Vector3( 0.0f, 0.0f, 0.0f );


	/// <summary>
	/// 初期化時処理
	/// </summary>
	void Start () {
		if( ParentObject == null ) {
			// With no target set, it looks for a scene object named "Camera"; if none is found,
			// Update does nothing.
			ParentObject = GameObject.Find( "Camera" );

		}
	}

	/// <summary>
	/// 更新時処理
	/// </summary>
	void Update () {
		if ( ParentObject != null ) {
			//向く対象のTransform
			Transform lookAtObject = ParentObject.transform;

			//ライフがカメラの方を向く処理
			gameObject.transform.LookAt( lookAtObject );

			//補正をかけて角度を調整
			gameObject.transform.Rotate
			(
				 ConstrainOffset.x,
				 ConstrainOffset.y,
				 ConstrainOffset.z
			);
		}
	}
}
