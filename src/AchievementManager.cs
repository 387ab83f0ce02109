/*
 * Defines achievement kinds and the messages that report progress toward them. Each completion
 * message has the same integer as its AchievementType: Rank_C is 1 in both and StabilityInLevel is
 * 7. Skill use is 0 and has no matching type.
 */
using LitJson;


// 类型
public enum AchievementType : uint
{
    Complete_Rank_C = 1,

    Complete_Rank_B = 2,

    Complete_Rank_A = 3,

    Complete_Rank_S = 4,

    Complete_Level = 5,

    Complete_TimeInLevel = 6,

    Complete_StabilityInLevel = 7,
}


// 消息
public enum AchievementMessage
{
    // 玩家使用技能
    Message_Use_Skill = 0,

    // 完成关卡C级成就
    Message_Complete_Rank_C,

    // 完成关卡B级成就
    Message_Complete_Rank_B,

    // 完成关卡A级成就
    Message_Complete_Rank_A,

    // 完成关卡S级成就
    Message_Complete_Rank_S,

    // 完成关卡成就
    Message_Complete_Level,

    // 玩家在关卡中完成游戏
    Message_Complete_TimeInLevel,

    // 玩家在关卡中完成游戏
    Message_Complete_StabilityInLevel,
}
