/*
 * Numbers a battle unit's states explicitly, from idle at 0 to enter at 7.
 */
using UnityEngine; 
namespace ENUMS
{
	public enum BattleUnitState : uint
	{
		STATE_IDLE		= 0,
		STATE_MOVE		= 1,
		STATE_ATTACK	= 2,
		STATE_ASSIST	= 3,
		STATE_RANGEATTACK = 4,
		STATE_MOVEATTACK  = 5,
		STATE_RETREAT	=6,
		STATE_ENTER = 7
	}
}
