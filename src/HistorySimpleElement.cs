/*
 * Wraps one history trigger so it can wait in HistoryMgr's list and later open a panel: type 0
 * opens the country-dead panel and type 1 the event preview panel.
 */
using UnityEngine;
using System.Collections.Generic;


public class HistorySimpleElement
{
    private HistoryModel data;
    private HistoryTriggerStruct info;
    private HistoryType type;

    public HistorySimpleElement(HistoryModel data)
    {
        // A trigger built from a model is always type 1. The country name and icon are looked up
        // by the template's country id, so that id must exist in mCountryTemplates.
        HistoryTriggerStruct info = new HistoryTriggerStruct();
        info.historyName = data.templateData.tittle;
        info.historyIcon = data.templateData.icon;
        info.title = data.templateData.tittle;
        info.desc = data.templateData.mailDesc;
        info.countryName = DBMgr.instance.mScenarioData.mCountryTemplates[data.templateData.country].name;
        info.countryIcon = DBMgr.instance.mScenarioData.mCountryTemplates[data.templateData.country].image;
        info.gameCountryId = data.templateData.country;
        info.type = 1;
        this.info = info;
    }

    public HistorySimpleElement(HistoryTriggerStruct info)
    {
        this.info = info;
    }

    public void Open()
    {
        // 同类界面还开着(正在关闭) 留在信封里 等下次打开
        if (PanelMgr.Instance.panels.ContainsKey(info.type == 0 ? PanelType.PanelCountryDead : PanelType.PanelEventPre))
        {
            return;
        }
        if (info.type == 0)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelCountryDead, info);
        }
        else if (info.type == 1)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelEventPre, info);
        }

        // With a type other than 0 or 1 no panel is shown, but the element is still dropped from
        // the list.
        HistoryMgr.instance.historyElementList.Remove(this);
    }
}
