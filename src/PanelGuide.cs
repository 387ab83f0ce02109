/*
 * Runs the new-user tutorial as a chain of phases, each shown by a child object under the skin
 * named with its phase number. StartGuide starts MoveToNextStep, which hides the current phase's
 * object, waits, shows the next one and subscribes OnReceiveData to the UIClickEvent of the scene
 * or panel that phase waits on. OnReceiveData matches the clicked object's name against the
 * current phase, unsubscribes from that source and starts the next step. Many phases pause GameMgr
 * on entry and restore it when their click arrives. Cancelling, or stepping past the last phase,
 * sets isNewUser to false and closes the panel.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelGuide : PanelBase
{
    public delegate void OnCancelEvent();
    /// <summary>
    /// Invoked only when BtnCancel is pressed, just before the panel closes.
    /// </summary>
    public OnCancelEvent OnCancel;

    Transform uiCover;
    List<Transform> uiGuideList;
    /// <summary>
    /// Holds the current tutorial step: 0 is the intro object shown by InitUI, and maxPhase is the
    /// last step.
    /// </summary>
    public int phase;
    int maxStepsInPhase;
    int curStepInPhase;
    /// <summary>
    /// The guide objects are named "0" through "19"; stepping again from phase 19 ends the guide.
    /// </summary>
    int maxPhase = 19;

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/PanelGuide");
        _showStyle = PanelMgr.PanelShowStyle.Nomal;
        _type = PanelType.PanelGuide;
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();
        InitUI();
    }

    void InitUI()
    {
        uiCover = skinTransform.Find("FullScreenBox");

        uiGuideList = new List<Transform>();

        // The loop includes maxPhase, so it collects the children "0" to "19", and only phase 0
        // starts visible.
        for(int i = 0; i <= maxPhase; i++)
        {
            Transform guide = skinTransform.Find(i.ToString());
            if (guide == null) Log.Error("找不到guide对象 phase = " + i);
            if (i == 0)
            {
                guide.gameObject.SetActive(true);
            }
            else
            {
                guide.gameObject.SetActive(false);
            }

            uiGuideList.Add(guide);
        }

        // The full-screen cover blocks input while a step transition is waiting.
        HideCover();

        phase = 0;
    }

    void ShowCover()
    {
        uiCover.gameObject.SetActive(true);
    }

    void HideCover()
    {
        uiCover.gameObject.SetActive(false);
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    void ClickButton(GameObject click)
    {
        Log.Debug(string.Format("click {0}", click.name));
        if (click.name == "BtnCancel")
        {
            // Cancelling counts as finishing the tutorial, so isNewUser is cleared before OnCancel
            // runs.
            DBMgr.instance.userData.isNewUser = false;
            if (OnCancel != null)
            {
                OnCancel();
            }
            Close();
        }
        else if (click.name == "BtnConfirm")
        {
            StartGuide();
        }
        else if (click.name == "BtnClose")
        {
            // Tip close buttons are routed through this panel's own UIClickEvent, where the phases
            // that subscribed to this panel pick them up.
            DispatchUIClickEvent(EventMessage.Event_ClickUI,click);
        }
    }

    public void StartGuide()
    {
        // The first step has no delay, so phase 0 is hidden and phase 1 is shown at once.
        StartCoroutine(MoveToNextStep(0));
    }

    /// <summary>
    /// Advances one phase. With the cover shown it hides the current guide object and waits
    /// delayTime seconds, then hides the cover, increments phase, shows that phase's object and
    /// subscribes OnReceiveData to the source for that phase. For example, phase 3 with delay 4
    /// hides "3", waits 4 s, shows "4" and listens on this panel.
    /// </summary>
    public IEnumerator MoveToNextStep(float delayTime)
    {
        Log.Debug(string.Format("move to {0}", phase));
        // At phase 19 a further step ends the guide instead of advancing it.
        if (phase >= maxPhase)
        {
            DBMgr.instance.userData.isNewUser = false;
            Close();
            yield return null;
            StopAllCoroutines();
            yield break;
        }
        ShowCover();
        uiGuideList[phase].gameObject.SetActive(false);
        yield return new WaitForSeconds(delayTime);
        HideCover();
        phase++;
        // This check keeps phase values past the end of the list from indexing it.
        if (phase < uiGuideList.Count)
        {
            uiGuideList[phase].gameObject.SetActive(true);
        }
        Log.Debug("regist phase = " + phase);
        // The sources are: the current scene for phases 1, 3, 5, 6 and 7; this panel for 2, 4, 8,
        // 10, 12, 13, 16 and 19; the login scene for 9; the home scene for 11; the event popup for
        // 14; and the city panel for 15, 17 and 18. From phase 10 on, every entry also pauses
        // GameMgr.
        switch (phase)
        {
            case 1:
                SceneMgr.instance.mCurrentScene.UIClickEvent += OnReceiveData;
                break;
            case 2:
                UIClickEvent += OnReceiveData;
                break;
            case 3:
                SceneMgr.instance.mCurrentScene.UIClickEvent += OnReceiveData;
                break;
            case 4:
                UIClickEvent += OnReceiveData;
                break;
            case 5:
                SceneMgr.instance.mCurrentScene.UIClickEvent += OnReceiveData;
                break;
            case 6:
                SceneMgr.instance.mCurrentScene.UIClickEvent += OnReceiveData;
                break;
            case 7:
                SceneMgr.instance.mCurrentScene.UIClickEvent += OnReceiveData;
                break;
            case 8:
                UIClickEvent += OnReceiveData;
                break;
            case 9:
                SceneLogin.instance.UIClickEvent += OnReceiveData;
                break;
            case 10:
                GameMgr.instance.PauseGame();
                UIClickEvent += OnReceiveData;
                break;
            case 11:
                GameMgr.instance.PauseGame();
                SceneHome.instance.UIClickEvent += OnReceiveData;
                break;
            case 12:
                GameMgr.instance.PauseGame();
                UIClickEvent += OnReceiveData;
                break;
            case 13:
                GameMgr.instance.PauseGame();
                UIClickEvent += OnReceiveData;
                break;

            case 14:
                GameMgr.instance.PauseGame();
                // This indexer needs PanelEventPre to be registered in PanelMgr when phase 14
                // begins.
                PanelMgr.Instance.panels[PanelType.PanelEventPre].UIClickEvent += OnReceiveData;
                break;
            case 15:
                GameMgr.instance.PauseGame();
                // PanelCity.instance is used here without a null check.
                PanelCity.instance.UIClickEvent += OnReceiveData;
                break;
            case 16:
                GameMgr.instance.PauseGame();
                UIClickEvent += OnReceiveData;
                break;
            case 17:
                GameMgr.instance.PauseGame();
                PanelCity.instance.UIClickEvent += OnReceiveData;
                break;
            case 18:
                GameMgr.instance.PauseGame();
                PanelCity.instance.UIClickEvent += OnReceiveData;
                break;
            case 19:
                GameMgr.instance.PauseGame();
                UIClickEvent += OnReceiveData;
                break;  
            

            default:
                break;

        }
    }

    /// <summary>
    /// Hides the current phase's tip without advancing, for phases that wait for a second event
    /// before moving on.
    /// </summary>
    void HideSelf()
    {
        uiGuideList[phase].gameObject.SetActive(false);
       
    }

    /// <summary>
    /// Handles click events (Event_ClickUI) and continue messages (Event_ContinueGuide) from
    /// whichever source the current phase subscribed to, matching on the sender's object name. A
    /// match unsubscribes from that source before the next step starts, so later clicks from it no
    /// longer reach this handler for that phase.
    /// </summary>
    public void OnReceiveData(object obj, UIClickEventArgs args)
    {
        Log.Debug(string.Format("name = {0} phase = {1}", args.go.name, phase));
        if (args.key == EventMessage.Event_ClickUI)
        {
            switch (phase)
            {
                case 1:
                    if (args.go.name == "BtnScenario1")
                    {
                        SceneMgr.instance.mCurrentScene.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(2));
                    }
                    break;
                case 2:
                    if (args.go.name == "BtnClose")
                    {
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 3:
                    if (args.go.name == "BtnNext")
                    {
                        SceneMgr.instance.mCurrentScene.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(4));
                    }
                    break;
                case 4:
                    if (args.go.name == "BtnClose")
                    {
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));

                    }
                    break;
                case 5:
                    // Phase 5 compares the clicked name with the localized name of building
                    // template 60000.
                    if (args.go.name == DBMgr.instance.GetStrByName(DBMgr.instance.buildingTemplates[60000].name))
                    {
                        SceneMgr.instance.mCurrentScene.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 6:
                    if (args.go.name == "BtnChoose")
                    {
                        SceneMgr.instance.mCurrentScene.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 7:
                    if (args.go.name == "SelectUIBtnNext")
                    {
                        SceneMgr.instance.mCurrentScene.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(1f));
                    }
                    break;
                case 8:
                    if (args.go.name == "BtnClose")
                    {
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(1f));
                    }
                    break;
                case 9:
                    if (args.go.name == "DifficultyUIBtnNext")
                    {
                        SceneLogin.instance.UIClickEvent -= OnReceiveData;
                        // Phase 9 waits for two events: this click moves listening to this panel,
                        // and the continue message from a sender whose name contains "SceneHome",
                        // handled below, then advances.
                        UIClickEvent += OnReceiveData;
                        HideSelf();
                    }
                    break;
                case 10:
                    if (args.go.name == "BtnClose")
                    {
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 11:
                    if (args.go.name.Contains("SceneHome"))
                    {
                        SceneHome.instance.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(1));
                    }
                    break;
                case 12:
                    if (args.go.name == "BtnClose")
                    {
                        UIClickEvent -= OnReceiveData;
                        HideSelf();
                        ShowCover();
                        // The cover stays up for 1 s while the next step starts with no delay.
                        Invoke("HideCover", 1);
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 13:
                    if (args.go.name == "BtnClose")
                    {
                        GameMgr.instance.RestoreGame();
                        UIClickEvent -= OnReceiveData;
                        // Unsubscribing and then subscribing keeps this panel listening, now for
                        // PanelEventPre's continue message handled below.
                        UIClickEvent += OnReceiveData;
                        HideSelf();
                        ShowCover();
                        Invoke("HideCover", 1);
                    }
                    break;
                case 14:
                    if (args.go.name == "BtnConfirm")
                    {
                        // This releases the GameMgr pause taken on entering phase 14.
                        GameMgr.instance.RestoreGame();
                        PanelMgr.Instance.panels[PanelType.PanelEventPre].UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(1));
                    }
                    break;
                case 15:
                    if (args.go.name == "SkillElement")
                    {
                        GameMgr.instance.RestoreGame();
                        PanelCity.instance.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;

                case 16:
                    if (args.go.name == "BtnClose")
                    {
                        GameMgr.instance.RestoreGame();
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 17:
                    if (args.go.name == "BtnUnlock")
                    {         
                        GameMgr.instance.RestoreGame();
                        PanelCity.instance.UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(2));
                    }
                    break;

                case 18:
                    if (args.go.name == "BtnAction")
                    {
                        GameMgr.instance.RestoreGame();
                        PanelCity.instance.UIClickEvent -= OnReceiveData;
                        // Phase 18 then waits for a continue message from a sender whose name
                        // contains "SceneHome".
                        UIClickEvent += OnReceiveData;
                        HideSelf();
                    }
                    break;
                case 19:
                    if (args.go.name == "BtnClose")
                    {
                        GameMgr.instance.RestoreGame();
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                default:
                    break;
            }
        }
        else if(args.key == EventMessage.Event_ContinueGuide){
            switch (phase)
            {
                case 9:
                    if (args.go.name.Contains("SceneHome"))
                    {
                  
                        GameMgr.instance.RestoreGame();
                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 13:
                    if (args.go.name.Contains("PanelEventPre"))
                    {

                        UIClickEvent -= OnReceiveData;
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                case 18:
                    if (args.go.name.Contains("SceneHome"))
                    {

                        UIClickEvent -= OnReceiveData; 
                        StartCoroutine(MoveToNextStep(0));
                    }
                    break;
                default:
                    break;
            }
        }
       
    }
}
