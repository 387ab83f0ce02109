/*
 * Saved achievement state, with isComplete as a string flag and progress as a string list.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveAchievementProfile
{
	public string typeId;
	public string isComplete;
	public List<string> progress;
}
