/*
 * Numbers one unit member's states; STATE_FORMATION follows implicitly as 4.
 */
using UnityEngine; 
namespace ENUMS
{
	public enum UnitMemberState : uint
	{
		STATE_ENTER		=	0,
		STATE_IDLE		= 1,
		STATE_RUSH		= 2,
		STATE_ATTACK	= 3,
		STATE_FORMATION
	}
}
