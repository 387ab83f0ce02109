/*
 * Message ids, with build complete as 0 and training complete as 1.
 */
using UnityEngine; 

namespace EventMsg
{
	public enum MSG_TYPE{
		MSG_TYPE_BUILDCOMPLETE	= 0,
		MSG_TYPE_TRAININGCOMPLETE
	}
}
