/*
 * Saved building together with its own list of saved skill states.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveBuildingProfile
{
	public string typeId;
	public List<SaveSkillProfile> skillList;
}
