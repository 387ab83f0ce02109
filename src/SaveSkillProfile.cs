/*
 * Saved skill state, with its enabled flag, cd flag and cd finish time as strings.
 */
using LitJson;

public struct SaveSkillProfile
{
	public string typeId;
	public string isEnabled;
	public string cdFinishTime;
	public string isCd;
}
