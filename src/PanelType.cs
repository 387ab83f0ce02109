/// <summary>
/// 界面编号如果需要增加界面在此添加enum即可
/// 所有的界面都用这个编号来标记
/// 如果增加界面编号，一定有相应的代码发行编号
/// 否则会出问题滴
/// 两个地方需要改动，这个enum，panelManager代码里有个DList<PanelType>
/// </summary>
public enum PanelType
{
    PanelLoading = 0,
    PanelCity = 1,
    PanelSetting = 2,
    PanelQuest = 3,
    PanelOrganize = 4,
    PanelEventPre = 5,
    PanelCountryDead = 6,
    PanelShotBlue = 7,
    PanelShotYellow = 8,
    PanelShotRed = 9,
    PanelMenu = 10,
    PanelVictory = 11,
	PanelLose = 12,
    PanelGuide = 13,
    PanelBuyScenario = 14,
    PanelBuy = 15,
    PanelOptionMenu = 16,
    /// <summary>
    /// A new panel goes after this one as 18. The explicit values keep every existing number fixed,
    /// so integers that are already stored or compared keep their meaning.
    /// </summary>
    PanelNewGame = 17
}
