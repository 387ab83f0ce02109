/*
 * Shows a popup with the title, the description and one row per country (icon and name) from the
 * HistoryTriggerStruct in args[0], and pauses the home scene while it is open. Opening increments
 * SceneHome.instance.historyCount and pauses only when the count was zero or below. Confirming
 * decrements the count and restores the game only when it reaches zero, so stacked history popups
 * share one pause. After closing, confirm asks SceneHome to show the next history entry.
 */
using UnityEngine;
using DG.Tweening;

public class PanelCountryDead : PanelBase
{
    GameObject prefabAllyInfo;
    UILabel lblTitle;
    UILabel lblDesc;
    Transform uiCountryList;
    bool paused;

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Common/PanelCountryDead");
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
        _type = PanelType.PanelCountryDead;
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();
        InitData();
        InitUI();
    }

    void InitData()
    {
        // Only the first open history popup takes the pause; later ones just add to the shared
        // count.
        if (SceneHome.instance.historyCount <= 0)
        {
            SceneHome.instance.PauseGame();
        }
        SceneHome.instance.historyCount++;
    }

    void InitUI()
    {

        lblDesc = skinTransform.Find("SVText/Label").GetComponent<UILabel>();
        lblTitle = skinTransform.Find("Tittle").GetComponent<UILabel>();
        uiCountryList = skinTransform.Find("SVText/PanelCountryList");
        // Element1 is a template that is hidden and then cloned once per icon.
        prefabAllyInfo = skinTransform.Find("SVText/PanelCountryList/Element1").gameObject;
        lblDesc.text = ((HistoryTriggerStruct)args[0]).desc;
        lblTitle.text = ((HistoryTriggerStruct)args[0]).title;
        prefabAllyInfo.SetActive(false);
        // countryNameList is read with the same index, so it needs at least as many entries as
        // countryIconList.
        for (int i = 0; i < ((HistoryTriggerStruct)args[0]).countryIconList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(prefabAllyInfo);
            go.transform.SetParent(uiCountryList);

            // Each clone sits 60 below the template and a further 50 lower per row, so i = 0 gives
            // y - 60 and i = 2 gives y - 160.
            go.transform.localPosition = new Vector3(prefabAllyInfo.transform.localPosition.x, prefabAllyInfo.transform.localPosition.y - 50 * i - 60, 0);
            go.transform.localScale = Vector3.one;
            go.name = "AllyElement";
            go.SetActive(true);

            go.transform.GetComponent<UISprite>().spriteName = ((HistoryTriggerStruct)args[0]).countryIconList[i];
            go.transform.Find("Label").GetComponent<UILabel>().text = ((HistoryTriggerStruct)args[0]).countryNameList[i];

        }

        if (HistoryMgr.instance.historyElementList.Count > 1)
        {
       
        }

    }

    public void AddNext()
    {
        // Relabels the confirm button with the localized "next" string.
        skinTransform.Find("BtnConfirm/Label").GetComponent<UILabel>().text = DBMgr.instance.GetStrByName("CODE_EVENT_NEXT");
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    void ClickButton(GameObject click)
    {
        Log.Debug(string.Format("click {0}", click.name));
        if (click.name == "BtnConfirm")
        {
            // This mirrors the increment in InitData, and the game is restored only when the last
            // open popup is confirmed.
            SceneHome.instance.historyCount--;
            if (SceneHome.instance.historyCount == 0)
            {
                SceneHome.instance.RestoreGame();
            }
            Close();
            SceneHome.instance.ShowHistory();
        }
    }
}
