/*
 * Splits attacks into two kinds, near at 0 and range at 1.
 */
using UnityEngine; 
namespace ENUMS
{
	public enum AttackType{
		TYPE_NEAR = 0,
		TYPE_RANGE
	}
}
