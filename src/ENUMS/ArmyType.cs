/*
 * Lists army unit kinds numbered 1 to 5, so 0 is not a defined kind.
 */
using UnityEngine; 
namespace ENUMS
{
	public enum ArmyType
	{
		TYPE_SHILED = 1,
		TYPE_INFANTRY,
		TYPE_ARCHER,
		TYPE_CALVERY,
		TYPE_CALVERYARCHER

	}
}
