/*
 * Represents a building and its skills. The template constructor creates one SkillModel per
 * template skill, passing the matching unlock cost and group id. The profile constructor restores
 * the saved skills and recounts how many are enabled. UnLockSkill checks the player's action
 * points against the cost for the next unlock and, if they are enough, unlocks the chosen skill.
 */
using System.Collections.Generic;

public class BuildingModel : ModelBase {

	private uint _typeId;
	private List<SkillModel> _skillList;
	private int _enabledSkillCount;
	private BuildingTemplate _templateData;

	public BuildingModel(BuildingTemplate template){
		_typeId = template.typeId;

		_skillList = new List<SkillModel> ();
		_enabledSkillCount = 0;
		for(int i=0;i<template.skillList.Count;i++){
			SkillModel model = new SkillModel (this,DBMgr.instance.skillTemplates[template.skillList[i]],template.skillUnlock[i],template.groupId);
			_skillList.Add (model);
		}
		_templateData = template;
	}

	public BuildingModel(SaveBuildingProfile profile){
		_typeId = uint.Parse (profile.typeId);
		_templateData = DBMgr.instance.buildingTemplates [uint.Parse (profile.typeId)];
		_skillList = new List<SkillModel> ();
		for (int i=0;i<profile.skillList.Count;i++){
			// Saved skill i is paired with template skillUnlock[i], so the saved list must not be
			// longer than the template's.
			SkillModel model = new SkillModel (this,profile.skillList[i],templateData.skillUnlock[i],templateData.groupId);
			_skillList.Add (model);
			if (model.isEnabled) {
				_enabledSkillCount ++;
			}
		}
	}

	public uint typeId {
		get	{
			return _typeId;
		}
	}

	public List<SkillModel> skillList {
		get {
			return _skillList;
		}
	}

	public int enabledSkillCount
	{
		get {
			return _enabledSkillCount;
		}
	}

	public BuildingTemplate templateData	{
		get {
			return _templateData;
		}
	}

	/// <summary>
	/// Returns false with nothing changed if the skill is already enabled or action points are too
	/// few.
	/// </summary>
	public bool UnLockSkill(int skillIndex){
		if (skillList[skillIndex].isEnabled) {
			Log.Warning ("该技能已经激活");
			return false;
		}
		// The cost depends on how many skills are already enabled, not on which skill is chosen:
		// with skillUnlock {1,2,4} and two enabled, any next unlock needs 4.
		if (GameMgr.instance.playerData.actionPoint < templateData.skillUnlock[_enabledSkillCount]) {
			Log.Warning ("点数不足 需要："+templateData.skillUnlock[_enabledSkillCount]+" 拥有："+GameMgr.instance.playerData.actionPoint);
			return false;
		}
		skillList [skillIndex].UnLockSkill ();
		_enabledSkillCount ++;
		return true;
	}

}
