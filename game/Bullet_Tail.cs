/*
 * Trail slot that copies a bullet's position, rotation and x-scale each frame; once that bullet's
 * transform is gone it lingers 20 frames, then frees itself by clearing m_Flg so a bullet's Init
 * can claim it again.
 */
using UnityEngine;

/* 弾丸の軌跡: 親の弾丸に追従する */
public class Bullet_Tail : Obj_Base
{
	Transform m_ParentTransform;
	TrailRenderer m_Tr;
	float m_Start;
	float m_End;

	public void Init(string type , Transform tf)
	{
		m_Model = (GameObject)Instantiate(Resources.Load(type),new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		m_ParentTransform = tf;
		m_Model.transform.localPosition = m_ParentTransform.localPosition;
		m_Model.transform.localRotation = m_ParentTransform.localRotation;
		m_Life = 20;
		m_Flg = true;
		m_St = 0;
		m_Tr = m_Model.GetComponent<TrailRenderer> ();
		m_Start = m_Tr.startWidth;
		m_End = m_Tr.endWidth;
	}
	
	//更新
	public override void Exec(){
		if(!m_Flg)return;	//flgがfalseなら処理を行わない
	
		//親のトランスフォームが無い場合は消滅
		if (m_ParentTransform != null)
		{
			m_Model.transform.localPosition = m_ParentTransform.localPosition;
			m_Model.transform.localRotation = m_ParentTransform.localRotation;
			// Scaling the prefab widths makes a scale-2 bullet's trail twice as wide and a
			// shrinking bullet's trail thinner.
			m_Tr.startWidth = m_Start * m_ParentTransform.localScale.x;
			m_Tr.endWidth = m_End * m_ParentTransform.localScale.x;
		}
		else
		{
			m_Life--;

			if (m_Life == 0)
			{
				Destroy (m_Model);
				m_Model = null;
				m_Flg = false;
			}
		}
	}

	/// <summary>
	/// Immediate removal, but only once the parent is gone; live trails are left alone.
	/// </summary>
	public void Delete2()
	{
		if(!m_Flg)return;	//flgがfalseなら処理を行わない
		
		//親のトランスフォームが無い場合は消滅
		if (m_ParentTransform == null)
		{
			Destroy (m_Model);
			m_Model = null;
			m_Flg = false;
		}
	}
}
