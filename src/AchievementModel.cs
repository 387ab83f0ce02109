/*
 * Holds one achievement's state, built either fresh from a template or restored from a saved
 * string profile whose typeId picks the template in DBMgr. RegistEvent subscribes OnReceiveData to
 * the game data's AchievementEvent, but only while the achievement is incomplete and only for the
 * seven handled types. OnReceiveData matches the event key against the achievement type.
 * Level-based types also compare event arguments with the template targets. A match runs
 * CompleteAchievement, which marks the achievement done, shows it on the victory panel if one
 * exists, adds the template's num to cash and saves the user's achievement list.
 */
using System;
using System.Collections.Generic;


public class AchievementModel : ModelBase {
	public uint typeId;
	public AchievementType achieveType;
	public List<float> progress;
	public bool isComplete;

	public AchievementTemplate templateData;

	public AchievementModel(AchievementTemplate template){
		typeId = template.typeId;
		achieveType = (AchievementType)template.achieveType;
		progress = new List<float> ();
		isComplete = false;
		templateData = template;
	}

	/// <summary>
	/// Each parse throws on a malformed string, and typeId must be a key in achievementTemplates or
	/// the indexer throws.
	/// </summary>
	public AchievementModel(SaveAchievementProfile profile){
		typeId = uint.Parse (profile.typeId);
		achieveType = (AchievementType)DBMgr.instance.achievementTemplates[typeId].achieveType;
		isComplete = bool.Parse (profile.isComplete);
		progress = new List<float> ();
		foreach (string progValue in profile.progress) {
			progress.Add (float.Parse(progValue));
		}
		templateData = DBMgr.instance.achievementTemplates [typeId];
	}

	/// <summary>
	/// Each call adds another subscription, so calling it twice delivers each event twice.
	/// </summary>
	public void RegistEvent(){
		if (isComplete) {
			return;
		}
		switch (achieveType) {
		case AchievementType.Complete_Rank_C:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		case AchievementType.Complete_Rank_B:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		case AchievementType.Complete_Rank_A:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		case AchievementType.Complete_Rank_S:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		case AchievementType.Complete_Level:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		case AchievementType.Complete_StabilityInLevel:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		case AchievementType.Complete_TimeInLevel:
			GameMgr.instance.gameData.AchievementEvent += OnReceiveData;
			break;
		default:
			break;
		}
	}

	public void OnReceiveData (object obj, AchievementEventArgs args)
	{
		switch (achieveType) {
		case AchievementType.Complete_Rank_C:
			if(args.key == AchievementMessage.Message_Complete_Rank_C){
				CompleteAchievement();
			}
			break;
		case AchievementType.Complete_Rank_B:
			if(args.key == AchievementMessage.Message_Complete_Rank_B){
				CompleteAchievement();
			}
			break;
		case AchievementType.Complete_Rank_A:
			if(args.key == AchievementMessage.Message_Complete_Rank_A){
				CompleteAchievement();
			}
			break;
		case AchievementType.Complete_Rank_S:
			if(args.key == AchievementMessage.Message_Complete_Rank_S){
				CompleteAchievement();
			}
			break;
		case AchievementType.Complete_Level:
			// args[0] is unboxed, so it must be a boxed int or the cast throws; target[0] is
			// truncated, so a target of 3.0 matches level 3.
			if(args.key == AchievementMessage.Message_Complete_Level && (int)args.args[0] == (int)(templateData.target[0])){
				CompleteAchievement();
			}
			break;
		case AchievementType.Complete_StabilityInLevel:
			// With target {3, 80}, finishing level 3 with stability 80 or more completes it.
			if(args.key == AchievementMessage.Message_Complete_StabilityInLevel && (int)args.args[0] == (int)(templateData.target[0])&& (float)args.args[1] >= templateData.target[1]){
				CompleteAchievement();
			}
			break;
		case AchievementType.Complete_TimeInLevel:
			// Here the time must not exceed the target, so with target {3, 120}, finishing level 3
			// in 120 or less completes it.
			if(args.key == AchievementMessage.Message_Complete_TimeInLevel && (int)args.args[0] == (int)(templateData.target[0])&& (float)args.args[1] <= templateData.target[1]){
				CompleteAchievement();
			}
			break;
		default:
			break;
		}
	}

	private void CompleteAchievement(){
		isComplete = true;
		if (PanelVictory.instance != null) {
			PanelVictory.instance.ShowAchieve (this);
		}
		// The template reward num is truncated toward zero before being added as cash.
		DBMgr.instance.userData.cash += (int)(templateData.num);
		DBMgr.instance.SaveAchievementData (DBMgr.instance.userData.achievementList);
	}
}
