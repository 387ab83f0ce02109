/*
 * Saved user data: cash, per-scenario scores and completion results, unlocked scenarios and
 * buildings, new-user and share-gift flags, and the ad count with its date. Every value is a
 * string or a collection of strings.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveUserProfile
{
	public string cash;
	public Dictionary<string,string> scenarioScores;
	// 玩家已解锁关卡
	public List<string> unlockScenarios;
	// 玩家已解锁建筑
	public List<string> unlockBuildings;
	// 玩家各关卡通关成绩
	public Dictionary<string,string> scenarioComplete;

	// 是否开启购买新手包
	public string isNewUser;
	// 是否下载FB分享的礼包
	public string isFacebookShared;
	// 是否下载Twitter分享的礼包
	public string isTwitterShared;
	// 今天可看广告次数
	public string leftAds;
	// 广告日期
    public string adsDate;
}
