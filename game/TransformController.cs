/*
 * Moves and turns the attached object in discrete steps, reading the arrow keys and the first
 * touch once every repeat frames. Key and touch directions are OR-ed together. Each step faces the
 * object along +Z, translates it by Speed per pressed axis, then, if RotateMode is set, turns it
 * toward the travel direction.
 */
using UnityEngine;

public class TransformController : MonoBehaviour {

	public bool RotateMode = true;
	public float Speed = 10f; //移動速度
	private Vector3 move; //移動量
	public int repeat = 30; //何フレームごとに操作を行うか
	private int repeatBuf;
	
	// Use this for initialization
	void Start () {
		move = Vector3.zero;
		repeatBuf = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// 30フレームごとに操作する
		repeatBuf++;
		// With repeat 30 a step runs every 30th frame; repeat 1 runs every frame, and repeat 0
		// throws on this integer modulo.
		repeatBuf %= repeat;
		
		if (repeatBuf == 0) {
			// コントローラーの状態を取得
			bool up = false, down = false, l = false, r = false;
			if (Input.anyKey) {
				up = Input.GetKey (KeyCode.UpArrow);
				down = Input.GetKey (KeyCode.DownArrow);
				l = Input.GetKey (KeyCode.LeftArrow);
				r = Input.GetKey (KeyCode.RightArrow);
			}
			if (Input.touchCount >= 1) {
				print ("touch + " + Time.realtimeSinceStartup);
				
				Vector2 p1 = Input.touches[0].position;
				
				float halfW = (float)Screen.width / 2;
				float halfH = (float)Screen.height / 2;
				
				// A 100-pixel band around the screen centre on each axis presses nothing.
				if (p1.x < halfW - 50)
					l = true;
				if (p1.x > halfW + 50)
					r = true;
				if (p1.y < halfH - 50)
					down = true;
				if (p1.y > halfH + 50)
					up = true;
			}
			
			if (up || down || l || r) {
				// This rotation is the identity, so the local-space Translate below moves along
				// world axes.
				gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, 1));
				
				float sideF = 1;
				// 1/√2 keeps diagonal length at Speed: Speed 10 gives 7.07 on x and z.
				if ((up && l) || (up && r) || (down && l) || (down && r))
					sideF = 0.70710677f; //斜めに移動すると速度が上がってしまうので抑える
				
				if (up)
					move.z += Speed * sideF * 1;
				if (down)
					move.z += Speed * sideF * -1;
				if (l)
					move.x += Speed * sideF * -1;
				if (r)
					move.x += Speed * sideF * 1;
				
				gameObject.transform.Translate (move); //移動
				// Reset so the next step does not add to this movement.
				move = Vector3.zero;
				
				// 回転
				if (RotateMode) {
					// Up is checked before down, so pressing both faces forward while the moves
					// cancel.
					if (up) {
						if (l)
							gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (-1, 0, 1));
						else if (r)
							gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (1, 0, 1));
						else
							gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, 1));
					} else if (down) {
						if (l)
							gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (-1, 0, -1));
						else if (r)
							gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (1, 0, -1));
						else
							gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, -1));
					} else if (l) {
						gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (-1, 0, 0));
					} else if (r) {
						gameObject.transform.rotation = Quaternion.LookRotation (new Vector3 (1, 0, 0));
					}
				}
			}
		}
	}
}
