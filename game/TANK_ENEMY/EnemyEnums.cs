/*
 * Enumerates enemy tank kinds and left, right or straight directions.
 */
using UnityEngine;

namespace TANK_ENEMY
{
	public enum EnemyType
	{
		ET_NORMAL,
		ET_ESCAPE,
		ET_NORMAL_AVOID,
		ET_ESCAPE_AVOID,
		ET_END
	}
	
	public enum	DIR_TYPE
	{
		DIR_LEFT,
		DIR_RIGHT,
		DIR_STRAIGHT,
	}

}
