/*
 * Defines the analytics event kinds and a payload struct for each one: start, fail, finish, share
 * and payment. A separate payload covers video ads. The start, fail and finish payloads all carry
 * scenarioId, level and five building slots, so a change to one often belongs in the others.
 */
using LitJson;
using UnityEngine;


public enum AnalysisEventType
{
	Start_Game,//开始游戏

	Fail_Game,//失败游戏

	Finish_Game,//结束游戏

	Share,//分享

	Payment,//支付
}

// 开始游戏
public struct AnalysisDataStartGame
{
	public int scenarioId;
	public int level;
	public int score;
	/// <summary>
	/// Five separate int fields rather than an array, so a field-based serializer writes each as
	/// its own named value.
	/// </summary>
	public int building1;
	public int building2;
	public int building3;
	public int building4;
	public int building5;
}

// 输掉游戏
public struct AnalysisDataFailGame
{
	public int scenarioId;
	public int level;
	public string rank;
	public int leftTime;
	public int leftStability;
	public int building1;
	public int building2;
	public int building3;
	public int building4;
	public int building5;
}

// 结束游戏
public struct AnalysisDataFinishGame
{
	public int scenarioId;
	public int level;
	public string rank;
	public int gameTime;
	public int leftStability;
	public int building1;
	public int building2;
	public int building3;
	public int building4;
	public int building5;
}

// 分享
public struct AnalysisDataShare
{
	public string platform;
	public string panel;
}

// 支付
public struct AnalysisDataPayment
{
	public string productId;
	/// <summary>
	/// decimal keeps the price as an exact base-10 amount, unlike float or double.
	/// </summary>
	public decimal price;
	public string currency;
	public string receipt;
	public string signature;
}

// 播放视频广告
public struct AnalysisDataPlayAds
{
	public string platform;
	public string type;
}
