/*
 * Opens UI panels by type. The instance is made lazily on a _Controller GameObject, which is found
 * or made on first use. ShowPanel builds a new GameObject named after the type and adds the panel
 * class mapped to that type. It then records the panel in panels and passes the arguments to its
 * Init. A type already in panels is refused with a warning, so each type is open at most once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理器 打开的界面都保存在panels里 关闭时移除
/// </summary>
public class PanelMgr : MonoBehaviour
{
    public enum PanelShowStyle
    {
        Nomal,
        Custom,
        CenterScaleBigNomal
    }

    private static PanelMgr _instance;

    public static PanelMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject g = GameObject.Find("_Controller");
                if (g == null)
                {
                    g = new GameObject("_Controller");
                }
                _instance = g.AddComponent<PanelMgr>();
            }
            return _instance;
        }
    }

    public Dictionary<PanelType, PanelBase> panels = new Dictionary<PanelType, PanelBase>();

    // 每个PanelType对应的界面
    private Dictionary<PanelType, Type> panelList = new Dictionary<PanelType, Type>
    {
        { PanelType.PanelLoading, typeof(PanelLoading) },
        { PanelType.PanelCity, typeof(PanelCity) },
        { PanelType.PanelSetting, typeof(PanelSetting) },
        { PanelType.PanelQuest, typeof(PanelQuest) },
        { PanelType.PanelOrganize, typeof(PanelOrganize) },
        { PanelType.PanelEventPre, typeof(PanelEventPre) },
        { PanelType.PanelCountryDead, typeof(PanelCountryDead) },
        { PanelType.PanelShotBlue, typeof(PanelShotBlue) },
        { PanelType.PanelShotYellow, typeof(PanelShotYellow) },
        { PanelType.PanelShotRed, typeof(PanelShotRed) },
        { PanelType.PanelMenu, typeof(PanelMenu) },
        { PanelType.PanelVictory, typeof(PanelVictory) },
        { PanelType.PanelLose, typeof(PanelLose) },
        { PanelType.PanelGuide, typeof(PanelGuide) },
        { PanelType.PanelBuyScenario, typeof(PanelBuyScenario) },
        { PanelType.PanelOptionMenu, typeof(PanelOptionMenu) },
        { PanelType.PanelNewGame, typeof(PanelNewGame) }
    };

    public void ShowPanel(PanelType type, params object[] args)
    {
        if (panels.ContainsKey(type))
        {
            Log.Warning("界面已经打开 " + type);
            return;
        }
        GameObject go = new GameObject(type.ToString());
        // A PanelType with no entry in panelList throws KeyNotFoundException here.
        PanelBase panel = go.AddComponent(panelList[type]) as PanelBase;
        // The panel is recorded before Init, so if its Init asks to open the same type again, the
        // request is refused.
        panels.Add(type, panel);
        panel.Init(args);
    }
}
