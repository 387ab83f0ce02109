/*
 * Shows an event popup built from the HistoryTriggerStruct in args[0] and scales it in from 0.8 to
 * full size. It shares the pause counter SceneHome.instance.historyCount with the other history
 * popups: opening increments it and pauses on the first popup, and hiding decrements it and
 * restores the game at zero. On open it sends Event_ContinueGuide to PanelGuide, if that panel is
 * registered, with this skin as the sender. Confirm dispatches Event_ClickUI, refreshes the city
 * skill list and shows the next history entry. BtnGo flies the map to the event's country and may
 * click it after a delay.
 */
using UnityEngine;
using DG.Tweening;


public class PanelEventPre : PanelBase
{
    UILabel lblDesc;
    UILabel lblTitle;
    Animator animator;
    bool paused;

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Common/PanelEventPre");
        _showStyle = PanelMgr.PanelShowStyle.Custom;
        _type = PanelType.PanelEventPre;
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();
        InitData();
        InitUI();
        ContinueGuide();
    }

    void ContinueGuide()
    {
        // PanelGuide handles this message at phase 13, where it checks that the sender's name
        // contains "PanelEventPre".
        if (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
        {
            PanelMgr.Instance.panels[PanelType.PanelGuide].DispatchUIClickEvent(EventMessage.Event_ContinueGuide,skinTransform.gameObject);
        }
        
    }

    void InitData()
    {
        Log.Debug("打开panelEventPre");
        if (SceneHome.instance.historyCount <= 0)
        {
            SceneHome.instance.PauseGame();
        }
        SceneHome.instance.historyCount++;
    }

    void InitUI()
    {
        // The skin stays inactive until ShowPanelAni re-enables it after its scale is set to 0.8,
        // so it is never shown at full size before the tween.
        skinTransform.gameObject.SetActive(false);
        lblDesc = skinTransform.Find("SVText/Label").GetComponent<UILabel>();
        lblTitle = skinTransform.Find("Tittle").GetComponent<UILabel>();
        lblDesc.text = ((HistoryTriggerStruct)args[0]).desc;
        lblTitle.text = ((HistoryTriggerStruct)args[0]).title;

        Transform btnGo = skinTransform.Find("BtnGo");
        Transform btnConfirm = skinTransform.Find("BtnConfirm");

        // BtnGo is hidden and BtnConfirm moves to the midpoint of the two buttons with z set to 1,
        // so x values of -100 and 100 put it at x 0.
        btnGo.gameObject.SetActive(false);
        btnConfirm.transform.localPosition = new Vector3((btnGo.localPosition.x+btnConfirm.localPosition.x)/2,(btnGo.localPosition.y + btnConfirm.localPosition.y)/2,1);

        if (HistoryMgr.instance.historyElementList.Count > 1)
        {

        }

        InitAni();
    }

    public void AddNext()
    {
        skinTransform.Find("BtnConfirm/Label").GetComponent<UILabel>().text = DBMgr.instance.GetStrByName("CODE_EVENT_NEXT");
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    void HidePanel()
    {
        SceneHome.instance.historyCount--;
        if (SceneHome.instance.historyCount == 0)
        {
            SceneHome.instance.RestoreGame();
        }
        HidePanelAni();
        // Close is deferred by 0.2 s so the shrink tween started above can begin playing before
        // the panel closes.
        Invoke("Close", 0.2f);
    }

    void ClickButton(GameObject click)
    {
        Log.Debug(string.Format("click {0}", click.name));
        if (click.name == "BtnConfirm")
        {
            // The click is dispatched before hiding, so listeners such as PanelGuide at phase 14
            // receive the confirm.
            DispatchUIClickEvent(EventMessage.Event_ClickUI,click);
            if(PanelCity.instance != null)
            {
                PanelCity.instance.RefreshSkillList();
            }

            HidePanel();
            
            SceneHome.instance.ShowHistory();
        }
        else if (click.name == "BtnGo")
        {
            uint gameCountryId = ((HistoryTriggerStruct)args[0]).gameCountryId;
            // The map flight and the city panel switch happen only when the game country maps to a
            // map country.
            if (MapMgr.instance.gameCountryToMapCountry.ContainsKey(gameCountryId))
            {
                MapMgr.instance.FlyToCountry(MapMgr.instance.gameCountryToMapCountry[gameCountryId]);

                if (PanelCity.instance != null)
                {
                    PanelCity.instance.ChangeCountry(GameMgr.instance.mCountryList[gameCountryId]);
                }
            }
            // Only a country that is not destroyed gets a simulated click on its map country,
            // delayed by 0.5 s.
            if (!GameMgr.instance.mCountryList[gameCountryId].isDestroyed)
            {
                SceneHome.instance.ClickCountryDelay(MapMgr.instance.gameCountryToMapCountry[gameCountryId], 0.5f);
            }


            HidePanel();
           
            
        }
    }
    
    void InitAni()
    {
        // Starting at 0.8 lets ShowPanelAni tween the scale up to 1 over 0.2 s.
        skinTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        ShowPanelAni();


    }

    void ShowPanelAni()
    {
        skinTransform.gameObject.SetActive(true);
        skinTransform.DOScale(1f, 0.2f);
    }

    void HidePanelAni()
    {
        // The skin is deactivated only after the 0.3 s shrink finishes.
        skinTransform.DOScale(0.8f, 0.3f).OnComplete(()=> {
            skinTransform.gameObject.SetActive(false);
        });
    }
}
