/*
 * Numbers battle phases 0 to 3 as uint, with STATE_READY last at 3.
 */
using UnityEngine; 
namespace ENUMS
{
	public enum BattleState : uint
	{
		STATE_START = 0,
		STATE_PROCESS,
		STATE_COMPLETE,
		STATE_READY
	}
}
