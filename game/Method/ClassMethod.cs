/*
 * Static helpers for a tank game whose map is the shared GDATA.g_Data.Field char grid of 100-unit
 * cells: clamping, angle math, wall and cell tests, distances, hit tests, pooled spawning and UI
 * updates that find scene objects by name. World x picks a column and negative-going z picks a
 * row, so Field is indexed [row, column].
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace Method
{
	public class ClassMethod : MonoBehaviour
	{
 

		/// <summary>
		/// Caps val from above: Max(7, 5) is 5 and Max(3, 5) is 3.
		/// </summary>
		public static
		int
		Max( int val , int max )
		{
			
			if( val >= max)return max;
			else			return val;
		}
		
		public static
		float
		Max( float val , float max )
		{
			
			if( val >= max)return max;
			else			return val;
		}
		
		
		
		public static
		int
		Min( int val , int min )
		{
			
			if( val <= min)return min;
			else			return val;
		}
		
		public static
		float
		Min( float val , float min )
		{
			
			if( val <= min)return min;
			else			return val;
		}

		public static
		int
		Within( int min , int val , int max )
		{
			if( val <= min)return min;
			if( val >= max)return max;
			return val;
		}
		
		public static
		float
		Within( float min , float val , float max )
		{
			if( val <= min)return min;
			if( val >= max)return max;
			return val;
		}
		
		/// <summary>
		/// Wraps by one turn only, so -30 becomes 330 and 400 becomes 40; inputs below -360 or from
		/// 720 up stay outside [0, 360).
		/// </summary>
		public static
		float
		Rotate( float calc )
		{
			if(calc<0)calc += 360;
			if(calc >= 360)calc -=360;
			return calc;
		}

		public static
		int
		Absolute( int val )
		{
			if( val < 0 )
				return -1 * val; 
			else
				return val; 
		}
		public static
		float
		Absolute( float val )
		{
			if( val < 0.0f )
				return -1 * val; 
			else
				return val; 
		}


		/// <summary>
		/// Returns false if moving by mv along x would put a box of half-width size into a blocking
		/// cell. The column comes from the leading edge plus mv, and every row the box spans is
		/// checked. Cells centre on multiples of 100: x = 149 gives column 1 and x = 150 gives
		/// column 2.
		/// </summary>
		public static
		bool
		CheckWallX( Vector3 pos , float mv , float size , bool IsBullet ) 
		{
			int x;
			if( mv < 0 )x = (int)( ( pos.x - size + mv + 50 ) / 100 );
			else	   x = (int)( ( pos.x + size + mv + 50 ) / 100 );
			// Rows grow as z goes negative: z = -200 gives -250/100, truncated to -2 and negated
			// to row 2; the +size edge gives the smaller row, so the loop runs from z1 up to z2.
			int z1 = (int)( ( pos.z + size  - 50 ) / 100 )*(-1);
			int z2 = (int)( ( pos.z - size  - 50 ) / 100 )*(-1);
			
			if( Input.GetKeyDown( KeyCode.X ) )print( "x="+x + "  z="+z1+"_"+z2 );
			for( int m = z1 ; m <= z2 ; m++ )
			{
				// '1' blocks everything; '2', '3' and '4' block only when IsBullet is false; '0'
				// and any other char let the move through.
				switch( GDATA.g_Data.Field[ m , x ] )
				{
					case '0':
						break;
					case '1':
						return false;
					case '2':
					case '4':
						if( IsBullet )
						{}else{
						return false;
						}
						break;
					case '3':
						if( IsBullet )
						{}else{
						return false;
						}
						break;
					default:

						break;
				}
			}
			return true;
                       
		}
		
		
		
		/// <summary>
		/// Same test as CheckWallX with the axes swapped: the row comes from the leading z edge
		/// plus mv, and every column the box spans is checked.
		/// </summary>
		public static
		bool
		CheckWallZ( Vector3 pos , float mv , float size ,bool IsBullet) 
		{
			int x1 = (int)( ( pos.x - size + 50 ) / 100 );
			int x2 = (int)( ( pos.x + size + 50 ) / 100 );
			int z;
			if( mv < 0 )z = (int)( ( pos.z - size + mv - 50 ) / 100 )*(-1);
			else	   z = (int)( ( pos.z + size + mv - 50 ) / 100 )*(-1);

			for( int m = x1 ; m <= x2 ; m++ )
			{
				switch( GDATA.g_Data.Field[ z , m ] )
				{
					case '0':
						break;
					case '1':
						return false;
					case '2':
					case '4':
						if( IsBullet )
						{}else{
						return false;
						}
						break;
					case '3':
						if( IsBullet )
						{}else{
						return false;
						}
						break;
					default:


						break;
				}
			}
			return true;
			
		}
		
		
		/// <summary>
		/// Tests only the cell containing pos, with the same block rules as CheckWallX.
		/// </summary>
		public static
		bool
		CheckWall( Vector3 pos , bool IsBullet ) 
		{
			int x = (int)( ( pos.x + 50 ) / 100 );
			int z = (int)( ( pos.z  - 50 ) / 100 )*(-1);
			
			switch( GDATA.g_Data.Field[ z , x ] )
			{
					case '0':
						break;
					case '1':
						return false;
					case '2':
					case '4':
						if( IsBullet )
						{}else{
						return false;
						}
						break;
					case '3':
						if( IsBullet )
						{}else{
						return false;
						}
						break;
					default:


						break;
			}
			return true;
                       
		}


		public static
		char
		CheckWall( Vector3 pos ) 
		{
			int x = (int)( ( pos.x + 50 ) / 100 );
			int z = (int)( ( pos.z  - 50 ) / 100 )*(-1);
			if( Input.GetKeyDown( KeyCode.A ) )
			{
				print( pos.ToString() );
			}

			return GDATA.g_Data.Field[ z , x ] ;
		}

		public static
		char
		GetMapPoint( Vector3 pos )
		{
			int x = (int)( ( pos.x + 50 ) / 100 );
			int z = (int)( ( pos.z  - 50 ) / 100 )*(-1);
			return GDATA.g_Data.Field[ z , x ];
		}
		
		/// <summary>
		/// Distance in the XZ plane; height is ignored, which also holds for GetTankHit.
		/// </summary>
		public static
		float
		GetRange( Vector3 p1 , Vector3 p2 )
		{
			float lx = p1.x - p2.x;
			float lz = p1.z - p2.z;
			return Mathf.Sqrt( lx*lx+lz*lz );
		}

		public static
		float
		GetRangeXY( Vector3 p1 , Vector3 p2 )
		{
			float lx = p1.x - p2.x;
			float lz = p1.y - p2.y;
			return Mathf.Sqrt( lx*lx+lz*lz );
		}
		
		public static
		float
		GetRangeForVec2( Vector2 p1 , Vector2 p2 )
		{
			float lx = p1.x - p2.x;
			float lz = p1.y - p2.y;
			return Mathf.Sqrt( lx*lx+lz*lz );
		}


		/// <summary>
		/// Toggles the named object's Renderer and, if it has one, its Collider, so a hidden object
		/// also stops colliding; a name that isn't found only logs a message.
		/// </summary>
		public static
		void
		SetVisible( string obj_name  , bool flg )
		{
		 	GameObject obj = GameObject.Find( obj_name );
			if (obj != null) 
			{
				//レンダリングを行う
		        obj.GetComponent<Renderer>().enabled = flg;

				//コライダーを有効にする
		        if (obj.GetComponent<Collider> () != null) { 
					obj.GetComponent<Collider> ().enabled = flg; 
				} 
		    } 
		    else 
			{     
		        print("GameObject Not Found : " + obj_name );
		    } 
		}


		/// <summary>
		/// Whole-degree angle from 0 to 359 between p1 and p2 in the XY plane. Both deltas share
		/// one scale factor, which Atan2 ignores; the angle runs from +y toward +x and is then
		/// shifted by 180 and wrapped. If p2 is straight above p1 the result is 180, and if p2 is
		/// to its right the result is 270.
		/// </summary>
		public static
		int
		GetRot( Vector3 p1 , Vector3 p2 ) 
		{

			int 	val = 0;

			float	lx;
			float	lz;

			lx = p2.x - p1.x;
			lz = p2.y - p1.y;

			lx = Mathf.Atan2( ( lx * Mathf.PI / 180 ) , ( lz * Mathf.PI  / 180 ) );

			val = (int)( lx * 180 / Mathf.PI );
                   	val -= 180;
                   	val += 360;
                   	val %= 360;


			return val;
		}
		
		/// <summary>
		/// Heading from 0 to 359 in XZ, built from the deltas p1 minus p2 and shifted by 180: p2
		/// along +z from p1 gives 0, and along +x gives 90.
		/// </summary>
		public static
		int
		GetRotXZ( Vector3 p1 , Vector3 p2 ) 
		{

			int 	val = 0;

			float	lx;
			float	lz;

			lx = p1.x - p2.x;
			lz = p1.z - p2.z;

			lx = Mathf.Atan2( ( lx * Mathf.PI / 180 ) , ( lz * Mathf.PI  / 180 ) );

			val = (int)( lx * 180 / Mathf.PI );
                   	val -= 180;
                   	val += 360;
                   	val %= 360;


			return val;
		}
		
		
		//リソースから メッシュを複製させる
		public static
		void
		MeshCopy ( GameObject target, string origin_name )
		{

			GameObject			origin;
			MeshFilter			targetMesh;
			MeshFilter			originMesh;

			origin = (GameObject)Resources.Load( origin_name );

			if( target == null )
			{
				print("target = null!");
				return ;
			}
			if( origin == null)
			{
				print("origin = null!");
				return ;
			}

			targetMesh = (MeshFilter)target.GetComponent(typeof(MeshFilter));
			originMesh = (MeshFilter)origin.GetComponent(typeof(MeshFilter));
			// Both the target and the loaded prefab need a MeshFilter; the target receives the
			// prefab's shared mesh.
			targetMesh.mesh = originMesh.sharedMesh;

		}
		
		
		
		
		/// <summary>
		/// Circle test in XZ: a hit needs the distance to be strictly below size1 + size2, so
		/// exactly touching is no hit.
		/// </summary>
		public static
		bool
		GetTankHit( Vector3 p1 , short size1 , Vector3 p2 , short size2 )
		{
			float val = GetRange( p1 , p2 );
			if(val < size1 + size2 )
			{
				return true;
			}
			return false;
		}
		
		public static
		void
		DrawLife( int life )
		{
			// Piece m is shown when life >= m: life 3 shows pieces 1 to 3 and hides 4 and 5, while
			// life 0 or less hides all of them.
			for( int m = 1 ; m <= 5 ; m++ )
			{
				if( life < m )
					GameObject.Find ( "ST1_UI_LifeGauge_1_"+m ).GetComponent<Renderer>().enabled = false;
				else
					GameObject.Find ( "ST1_UI_LifeGauge_1_"+m ).GetComponent<Renderer>().enabled = true;
			}
			
		}
		
		/// <summary>
		/// Mirrors across the z axis, so 90 becomes 270; no wrap is applied, so 0 returns 360.
		/// </summary>
		public static
		int
		ReflectX( int rot )
		{
			rot = 360 - rot;
			return rot;
		}

		/// <summary>
		/// Mirrors across the x axis, giving 180 minus rot wrapped into [0, 360): 30 goes to 120,
		/// flips to 240, drops to 150, and the final wrap keeps 150.
		/// </summary>
		public static
		int
		ReflectZ( int rot )
		{
			rot += 90; 
			rot %= 360; 
			rot = 360 - rot; 
			rot -= 90;
			rot += 360;
			rot %= 360;
			return rot;
		}
	
	
	//レーダー探索
		public static
		bool
		CheckSearch( Vector3 pos1 , Vector3 pos2 )
		{
			// Grid line of sight: each pass steps x and z one cell toward the target, diagonally
			// until one axis matches. The start cell is never read, and reaching the target
			// returns true before its cell is read, so only the cells between can block; any
			// non-'0' cell there returns false.
			int x1 = (int)( ( pos1.x + 50 ) / 100 );
			int z1 = (int)( ( pos1.z - 50 ) / -100 );
			int x2 = (int)( ( pos2.x + 50 ) / 100 );
			int z2 = (int)( ( pos2.z - 50 ) / -100 );
			
			while(true)
			{
				if( x1 < x2 )
				{
					x1++;
				}
				else if( x1 > x2 )
				{
					x1--;
				}
				
				if( z1 < z2 )
				{
					 z1++;
				}
				else if( z1 > z2 )
				{
					 z1--;
				}
				
				//終了判定
				if( x1 == x2 && z1 == z2 )
				{
					return true;
				}
				
				if( GDATA.g_Data.Field[ z1 , x1 ] != '0' )
				{
					return false;
				}
				
			}





		}
	
	
	
	
	
		/// <summary>
		/// Uses the first pool slot whose m_Flg is false; with no free slot, nothing spawns.
		/// </summary>
		public static
		void
		MakeEnemy( Vector3 pos , TANK_ENEMY.EnemyType etype , GDATA.g_Data.BULLET_TYPE btype , int lv ) 
		{

			for( int n = 0 ; n < GDATA.g_Data.ENEMY_MAX ; n++ )
			{
				if( GDATA.g_Data.m_Enemys[ n ].m_Flg == false )
				{
					GDATA.g_Data.m_Enemys[ n ].Init( pos , etype , btype , lv );
					break;
				}
			}


		}
	
	
		//敵の数を描画
		public static
		void
		DrawEnemyNum()
		{
			// Counts active enemies. Digit objects _0, _1 and _2 hold the ones, tens and hundreds;
			// the tens digit is hidden below 10 and the hundreds digit below 100.
			int num = 0;
			for( int n = 0 ; n < GDATA.g_Data.ENEMY_MAX ; n++ )
			{
				if( GDATA.g_Data.m_Enemys[n].m_Flg == true )
				{
					num++;
				}
				
			}
			
			if( num < 10 )
			{
				GameObject.Find( "ST1_UI_LadarNum_1" ).GetComponent<Renderer>().enabled = false;
			}else{
				GameObject.Find( "ST1_UI_LadarNum_1" ).GetComponent<Renderer>().enabled = true;
			}
			if( num < 100 )
			{
				GameObject.Find( "ST1_UI_LadarNum_2" ).GetComponent<Renderer>().enabled = false;
			}else{
				GameObject.Find( "ST1_UI_LadarNum_2" ).GetComponent<Renderer>().enabled = true;
			}

			for( int m = 0 ; m < 3 ; m++ )
			{

				// Each pass destroys the digit's mesh and gives it the mesh of template LadarNum_d
				// for digit d. For 47, ones get 7 and tens get 4, then num reaches 0 and the loop
				// stops; counts over 999 show only the last three digits.
				MeshFilter	mesh   = (MeshFilter)GameObject.Find ( "ST1_UI_LadarNum_"+m ).GetComponent(typeof(MeshFilter));
				mesh.mesh.Clear();
				Destroy( mesh.mesh );

				MeshFilter	origin = (MeshFilter)GameObject.Find ( "LadarNum_" + (num%10) ).GetComponent(typeof(MeshFilter));
				mesh.mesh = origin.mesh;

				num /= 10;
				if(num == 0) break;
			}

		}
	
	
	
	
	
	
	
	
		/// <summary>
		/// Fills the first free pool slot. Block B, block C and mine load their prefab at pos, with
		/// the mine turned 180 degrees about y; a bomb gets no model but is still initialised, and
		/// other types return without using the slot.
		/// </summary>
		public static
		void
		MakeGimmick( Vector3 pos , OBJ_GIMMICK.Obj_Gimmick.Type type ,  int data1 , int data2 ) 
		{
			
			for( int n = 0 ; n < GDATA.g_Data.GIMMICK_MAX ; n++ )
			{
				if( GDATA.g_Data.m_Gimmick[ n ].m_Flg == false )
				{
					switch( type )
					{
						case OBJ_GIMMICK.Obj_Gimmick.Type.GT_BLOCK_B:
							GDATA.g_Data.m_Gimmick[n].m_Model = (GameObject)Instantiate(Resources.Load("ST1_block_B_1"), pos, Quaternion.Euler(0,0,0));
							break;
						case OBJ_GIMMICK.Obj_Gimmick.Type.GT_BLOCK_C:
							GDATA.g_Data.m_Gimmick[n].m_Model = (GameObject)Instantiate(Resources.Load("ST1_block_C_1"), pos, Quaternion.Euler(0,0,0));
							break;
						case OBJ_GIMMICK.Obj_Gimmick.Type.GT_MINE:
							GDATA.g_Data.m_Gimmick[n].m_Model = (GameObject)Instantiate(Resources.Load("ST1_mine_1"), pos, Quaternion.Euler(0,180,0));
							break;
						case OBJ_GIMMICK.Obj_Gimmick.Type.GT_BOMB:
							break;
						default:
							return;
					}
					GDATA.g_Data.m_Gimmick[n].Init( pos , type , data1 , data2 ) ;
					break;
				}
			}
			
			
		}




	}

}
