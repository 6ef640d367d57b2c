/*
 * Drives a radial mask from the global charge value. The charge sets rotateDeg from 180 (empty)
 * down to 0 (full) over the half of CHARGE_MAX chosen by firstHalf. rotateDeg goes to the shader
 * as _MaskRotate in radians, and also sets a mask texture offset from the angle within its quarter
 * turn. The renderer stays hidden whenever rotateDeg is exactly 180.
 */
using UnityEngine;

public class TextureRotation : MonoBehaviour {


	public Vector2 offset = new Vector2( 0, 0);						// テクスチャーオフセット
	public Vector2 tiling = new Vector2( 1.0f, 1.0f);				// テクスチャースケール
	
	public float rotateDeg = 45.0f;
	
	public bool firstHalf = false;




	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		float G_Charge;
		
		
		G_Charge = GDATA.g_Data.m_Charge;

		// とりあえず今回は、180度でやってみる。
		if( firstHalf ){
			
			if( G_Charge >= (GDATA.g_Data.CHARGE_MAX/2) ){
				rotateDeg = 0;
			}else if( G_Charge == 0 ){
				rotateDeg = 180;
			}else{			
				// For example, with CHARGE_MAX 100 and a charge of 25 in the first half: 180 -
				// 25/50*180 = 90 degrees.
				rotateDeg = (180) - ((G_Charge / (GDATA.g_Data.CHARGE_MAX/2) * (180)));
			}
	
		}else{
			if( G_Charge == GDATA.g_Data.CHARGE_MAX ){
				rotateDeg = 0;
			}else if( G_Charge <= (GDATA.g_Data.CHARGE_MAX/2) ){
				rotateDeg = 180;
			}else{			
				rotateDeg = (180) - ( ( G_Charge - (GDATA.g_Data.CHARGE_MAX/2) ) / (GDATA.g_Data.CHARGE_MAX/2) * (180) );
			}
		}
				
		float angle = rotateDeg * Mathf.Deg2Rad;
		
		
		
		this.GetComponent<Renderer>().material.SetFloat("_MaskRotate",angle);
		
		
		
		
		// angle : 0 ~ 90 
		
		float angle_ = 90;
		
		// Reduces the angle into one 90-degree quarter: 135 degrees becomes 45, and 180 becomes 0.
		angle_ = Mathf.Abs( rotateDeg - ( (int)(rotateDeg/angle_) * angle_ ) ) * Mathf.Deg2Rad;
		
		
		Vector2 Rotate_Pivot = new Vector2();
		
		
		
		
		
		// Rotate_Pivot is the point (0.5, 0.5) rotated by angle_ about the origin. At 0 it stays
		// (0.5, 0.5); at 45 degrees it is about (0, 0.707).
		Rotate_Pivot.x = Mathf.Cos(angle_) * 0.5f;
		Rotate_Pivot.y = Mathf.Sin(angle_) * 0.5f;
		
		Rotate_Pivot.x -= Mathf.Sin(angle_) * 0.5f;
		Rotate_Pivot.y += Mathf.Cos(angle_) * 0.5f;
		
		Vector2 Tex_Offset = new Vector2();
		
		
		// At exactly 0 degrees the pivot's axes and signs are swapped when building the offset.
		if( rotateDeg > 0 ){
			Tex_Offset.x = offset.x + Mathf.Abs( (0.5f) - Rotate_Pivot.x) * -1.0f;
			Tex_Offset.y = offset.y + Mathf.Abs( 0.5f - Rotate_Pivot.y) * 1.0f;
		}else{
			Tex_Offset.x = offset.x + Mathf.Abs( (0.5f) - Rotate_Pivot.y) * 1.0f;
			Tex_Offset.y = offset.y + Mathf.Abs( 0.5f - Rotate_Pivot.x) * -1.0f;
		}

		this.GetComponent<Renderer>().material.SetTextureOffset ("_MaskTex", Tex_Offset);

		this.GetComponent<Renderer>().material.SetTextureScale ("_MaskTex", tiling);


		// Renderer 修正
		if( this.GetComponent<Renderer>().enabled == true ){
			
			if( rotateDeg == 180 ){
				
				this.GetComponent<Renderer>().enabled = false;
				
				
			}
			
			
			
			
		}else{

			if( rotateDeg != 180 ){
				
				this.GetComponent<Renderer>().enabled = true;
				

				
			}
		
		}



	}

}
