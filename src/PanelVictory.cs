/*
 * Runs the victory screen at the end of a scenario. On init it closes the city panel, pauses the
 * game, plays the win music, hides the home scene, and fills the medal, score, rank, difficulty,
 * time and stability views. It then dispatches completion achievement events and sends a
 * finish-game analytics record. Achievement popups are stacked through ShowAchieve and removed
 * through FinishAchieve, reachable from outside via the static instance. Button clicks lead to
 * exiting the scenario with the success code, a screenshot share, the options menu or the store
 * page.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelVictory : PanelBase
{
    private Timer timer;
    /// <summary>
    /// Assigned in Awake; a later PanelVictory overwrites it.
    /// </summary>
    public static PanelVictory instance;
    private UISprite sprIcon;
    private UILabel lblScore;
    private UILabel lblRank;
    private UISprite sprDifficult;
    private UILabel lblDiffcult;
    private UISprite sprLeftTime;
    private UISprite sprLeftStability;
    private UILabel lblLeftTime;
    private UILabel lblLeftStability;

    /// <summary>
    /// Live achievement popups; its Count picks the vertical slot for the next one.
    /// </summary>
    public List<AchievementElement> achieveElementList = new List<AchievementElement>();

    public PanelVictory()
    {

    }

    protected override void OnInitSkin()
    {
        this.SetMainSkinPath("NewUI/Common/PanelVictory");
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
        _type = PanelType.PanelVictory;
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        InitUI();
    }

    private void Awake()
    {
        instance = this;
    }

    private void InitUI()
    {
        if (PanelCity.instance != null)
        {
            PanelCity.instance.ClosePanel(true);
        }
        // Hidden here for Free_IAP, but the block near the end of InitUI hides BtnRating for every
        // version.
        if (GlobalDefine.version == GameVersion.Free_IAP)
        {
            skinTransform.Find("BtnRating").gameObject.SetActive(false);
        }
        GameMgr.instance.PauseGame();
        SoundMgr.instance.PlayBgm("bgm_win", 1f);
        SceneHome.instance.gameObject.SetActive(false);
        sprIcon = skinTransform.Find("Icon").GetComponent<UISprite>();
        lblScore = skinTransform.Find("LableScore/Num").GetComponent<UILabel>();
        lblRank = skinTransform.Find("LableScore/Rank").GetComponent<UILabel>();
        sprDifficult = skinTransform.Find("Difficult").GetComponent<UISprite>();
        lblDiffcult = skinTransform.Find("Difficult/Label").GetComponent<UILabel>();
        sprLeftTime = skinTransform.Find("Time/ForeBg").GetComponent<UISprite>();
        lblLeftTime = skinTransform.Find("Time/LableTime").GetComponent<UILabel>();
        sprLeftStability = skinTransform.Find("Compelet/ForeBg").GetComponent<UISprite>();
        lblLeftStability = skinTransform.Find("Compelet/LableTime").GetComponent<UILabel>();
        sprIcon.spriteName = DBMgr.instance.mScenarioData.mScenarioTemplate.medal;
        int score = GameMgr.instance.GetScore();
        lblScore.text = score.ToString();
        // Thresholds are checked from S down and the first match wins; with rankS 900 and rankA
        // 700, a score of 750 gets "A", and anything below rankC gets "D".
        if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankS)
        {
            lblRank.text = "S";
        }
        else if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankA)
        {
            lblRank.text = "A";
        }
        else if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankB)
        {
            lblRank.text = "B";
        }
        else if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankC)
        {
            lblRank.text = "C";
        }
        else
        {
            lblRank.text = "D";
        }
        int level = GameMgr.instance.gameData.level;
        // Levels 0, 1 and 2 have their own icon and text; any other level reuses the level-2 icon
        // with the "Opened" text.
        if (level == 0)
        {
            sprDifficult.spriteName = "icon_event_panluan";
            lblDiffcult.text = DBMgr.instance.GetStrByName("CODE_SceneLogin_simplet");
        }
        else if (level == 1)
        {
            sprDifficult.spriteName = "icon_difficulty2";
            lblDiffcult.text = DBMgr.instance.GetStrByName("CODE_SceneLogin_Normal");
        }
        else if (level == 2)
        {
            sprDifficult.spriteName = "icon_difficulty3";
            lblDiffcult.text = DBMgr.instance.GetStrByName("CODE_SceneLogin_difficult");
        }
        else
        {
            sprDifficult.spriteName = "icon_difficulty3";
            lblDiffcult.text = DBMgr.instance.GetStrByName("CODE_SceneLogin_Opened");
        }
        // The time bar shows the remaining fraction of the game time, while the label shows
        // elapsed time truncated to whole days.
        sprLeftTime.fillAmount = 1 - GameMgr.instance.gameData.gameTime / GameMgr.instance.gameData.gameFinishTime;
        lblLeftTime.text = ((int)GameMgr.instance.gameData.gameTime).ToString() + DBMgr.instance.GetStrByName("CODE_ORGANIZE_DAY");
        // Stability is drawn relative to the scenario's cultComplete value.
        sprLeftStability.fillAmount = GameMgr.instance.playerData.stability / DBMgr.instance.mScenarioData.mScenarioTemplate.cultComplete;
        lblLeftStability.text = ((int)GameMgr.instance.playerData.stability).ToString();
        AchieveCal();
        AnalysisDataFinishGame data = new AnalysisDataFinishGame();
        data.scenarioId = (int)DBMgr.instance.mScenarioData.mScenarioTemplate.typeId;
        data.level = level;
        // The rank sent here comes from GetRank, not from the label computed above.
        data.rank = GameMgr.instance.GetRank();
        data.gameTime = (int)GameMgr.instance.gameData.gameTime;
        data.leftStability = (int)GameMgr.instance.playerData.stability;
        // Only the first five buildings are recorded; later ones are ignored and unfilled fields
        // keep their defaults.
        if (GameMgr.instance.playerData.buildingList.Count > 0)
        {
            data.building1 = (int)GameMgr.instance.playerData.buildingList[0].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 1)
        {
            data.building2 = (int)GameMgr.instance.playerData.buildingList[1].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 2)
        {
            data.building3 = (int)GameMgr.instance.playerData.buildingList[2].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 3)
        {
            data.building4 = (int)GameMgr.instance.playerData.buildingList[3].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 4)
        {
            data.building5 = (int)GameMgr.instance.playerData.buildingList[4].templateData.typeId;
        }
        // Share and rating buttons are hidden for every version, so their click branches are
        // reached only if something shows them again.
        skinTransform.Find("BtnFaceBook").gameObject.SetActive(false);
        skinTransform.Find("BtnTweet").gameObject.SetActive(false);
        skinTransform.Find("BtnRating").gameObject.SetActive(false);
        AnalysisMgr.instance.CollectData(AnalysisEventType.Finish_Game, data);
    }

    /// <summary>
    /// Lets the base handle the click before this panel's own routing.
    /// </summary>
    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);

        ClickButton(click);
    }

    private void AchieveCal()
    {
        // A rank other than S, A, B or C sends no rank event; the level, stability and time events
        // are sent in every case, each with the level first.
        string rank = GameMgr.instance.GetRank();
        if (rank == "S")
        {
            GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_Rank_S, new object[0]);
        }
        else if (rank == "A")
        {
            GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_Rank_A, new object[0]);
        }
        else if (rank == "B")
        {
            GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_Rank_B, new object[0]);
        }
        else if (rank == "C")
        {
            GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_Rank_C, new object[0]);
        }
        GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_Level, new object[] { GameMgr.instance.gameData.level });
        GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_StabilityInLevel, new object[] { GameMgr.instance.gameData.level, GameMgr.instance.playerData.stability });
        GameMgr.instance.gameData.DispatchAchievementEvent(AchievementMessage.Message_Complete_TimeInLevel, new object[] { GameMgr.instance.gameData.level, GameMgr.instance.gameData.gameTime });
    }

    public void ShowAchieve(AchievementModel achieve)
    {
        // The popup prefab is chosen per language by appending the configured language to the
        // path.
        var ach = PoolMgr.instance.Load<GameObject>("NewUI/Common/PanelAchieveDone_" + DBMgr.instance.gameConfig.language, false);
        GameObject go = GameObject.Instantiate(ach);
        go.transform.SetParent(skinTransform);
        // Each popup sits 70 units below the slot index; with two live popups the next goes to y =
        // -140.
        go.transform.localPosition = new Vector3(0, -70 * achieveElementList.Count, 0);
        go.transform.localScale = Vector3.one;
        AchievementElement achieveElement = go.AddComponent<AchievementElement>();
        achieveElement.Init(achieve,3f);
        achieveElementList.Add(achieveElement);
    }

    /// <summary>
    /// Removes the popup from the list and destroys its object; remaining popups keep their
    /// positions.
    /// </summary>
    public void FinishAchieve(AchievementElement achieve)
    {
        achieveElementList.Remove(achieve);
        Destroy(achieve.gameObject);
    }

    void ClickButton(GameObject click)
    {
        Log.Debug("click " + click.name);
        if (click.name == "BtnClose")
        {
            // For this scenario id in the Free_IAP build, the new-game panel opens and this skin
            // is hidden instead of exiting the scenario.
            if (GameMgr.instance.gameData.scenarioId == 10000u && GlobalDefine.version == GameVersion.Free_IAP)
            {
                PanelMgr.Instance.ShowPanel(PanelType.PanelNewGame);
                skinTransform.gameObject.SetActive(false);
            }
            else
            {
                GameMgr.instance.ExitGame(2, GameMgr.instance.gameData.scenarioId, GameMgr.instance.gameData.level);//2表示 成功
                Close();
            }
        }
        else if (click.name == "BtnFaceBook")
        {
            // Without a network the click does nothing.
            if (!GameMgr.instance.CheckNetwork())
            {
                return;
            }
            // Hides the "Easy" child before capturing, and the share method runs by name one
            // second later through Invoke.
            ReadyToCaptureScreen();
            Application.CaptureScreenshot("victory.png");
            Invoke("ShareToFacebook", 1f);
        }
        else if (click.name == "BtnTweet")
        {
            if (!GameMgr.instance.CheckNetwork())
            {
                return;
            }
            ReadyToCaptureScreen();
            Application.CaptureScreenshot("victory.png");
            Invoke("ShareToTwitter", 1f);
        }
        else if (click.name == "BtnOptionMenu")
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelOptionMenu);
        }
        else if (click.name == "BtnRating")
        {
            if (GlobalDefine.version == GameVersion.FULL)
            {

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.privelin.evilfaithfull");
            }
            else
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.privelin.evilfaithfull");
            }
        }
    }

    /// <summary>
    /// Opens the store page, then exits with the success code and closes, as ClosePanel does.
    /// </summary>
    public void ReviewAndClose()
    {
        if (GlobalDefine.version == GameVersion.FULL)
        {

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.privelin.evilfaithfull");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.privelin.evilfaithfull");
        }
        GameMgr.instance.ExitGame(2, GameMgr.instance.gameData.scenarioId, GameMgr.instance.gameData.level);//2表示 成功
        Close();
    }

    /// <summary>
    /// Exits with success without the scenario check that the BtnClose branch applies.
    /// </summary>
    public void ClosePanel()
    {
        GameMgr.instance.ExitGame(2, GameMgr.instance.gameData.scenarioId, GameMgr.instance.gameData.level);//2表示 成功
        Close();
    }

    /// <summary>
    /// ReadyToCaptureScreen hides the "Easy" child and AfterToCaptureScreen shows it again.
    /// </summary>
    void ReadyToCaptureScreen()
    {
        skinTransform.Find("Easy").gameObject.SetActive(false);
    }

    void AfterToCaptureScreen()
    {
        skinTransform.Find("Easy").gameObject.SetActive(true);
    }
}
