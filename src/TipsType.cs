/*
 * Tip panel ids count up implicitly from TipsMapEvent at 0. Inserting a member anywhere but the
 * end shifts every later value by one.
 */
using UnityEngine; 
/// <summary>
/// 提示的界面编号，枚举如果增加添加，请保持和表里的同步起来TipOrder.csv
/// 否则导出的代码请不要提交到svn中去
/// 会影响美术的工作
/// </summary>
public enum TipsType
{
	TipsMapEvent=0,
	TipsText,
	TipsTextWithBtn,
	TipsCity,
	TipsSkill,
	TipsKing,
	TipsSpy,
	TipsSceneHome,
	TipsCreateGame,
	TipsMain,
	TipsSelect,
	TipsDifficulty,
	TipsTwoKing,
	TipsTextReward
}
