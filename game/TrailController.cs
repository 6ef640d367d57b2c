/*
 * Stretches the trail's lifetime while the game is paused and shrinks it back afterwards, stepping
 * through Push_D_Flg states. On pause it restores the start time, waits a frame, then sets 3600 s.
 * On resume it sets 12 s and holds for three frames. Then it jumps to 4 and drops one second per
 * frame until it reaches the start time.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {

	TrailRenderer tr;


	float InitTime;

	int Push_D_Flg;

	int subTime;

	// Use this for initialization
	void Start () {
	
		tr = this.gameObject.GetComponent<TrailRenderer>();


		InitTime = tr.time;

		subTime = 0;

		Push_D_Flg = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if( GDATA.g_Data.isPause ){

			switch( Push_D_Flg ){

			case 0:
				tr.time = InitTime;
				Push_D_Flg = 1;
				break;

			case 1:
				Push_D_Flg = 2;
				break;
			case 2:
				tr.time = 3600;
				Push_D_Flg = 3;
				break;

			default:
				break;

			}


		}else{

			switch( Push_D_Flg ){


			case 3:
				tr.time = 12;

				subTime = 3;

				Push_D_Flg = 4;
				break;

			case 4:
				subTime--;

				if( subTime <= 0 ){
					Push_D_Flg = 5;
				}

				break;

			case 5:
				if( tr.time == 12 ){
					tr.time = 4;


				}

				tr.time--;	

				if( tr.time <= InitTime ){

					tr.time = InitTime;
					Push_D_Flg = 0;

				}



				break;


			default:
				break;
				
			}
			





		}
	
	}
}
