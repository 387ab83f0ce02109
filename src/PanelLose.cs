/*
 * Builds the defeat screen: it closes the city panel, plays the lose music, pauses the game and
 * hides the home scene. It then fills in the medal, a rank, the difficulty, the remaining time and
 * the stability from GameMgr and the scenario template. It also sends a Fail_Game record to
 * AnalysisMgr with the scenario, level, rank, time left, stability and up to five building type
 * ids. BtnClose calls GameMgr.ExitGame(1) and then closes the panel.
 */
using UnityEngine;

public class PanelLose : PanelBase
{
    Timer timer;
    UISprite sprIcon;
    UILabel lblScore;
    UILabel lblRank;
    UISprite sprDifficult;
    UILabel lblDiffcult;
    UISprite sprLeftTime;
    UISprite sprLeftStability;
    UILabel lblLeftTime;
    UILabel lblLeftStability;

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Common/PanelLose");
        _showStyle = PanelMgr.PanelShowStyle.Custom;
        _type = PanelType.PanelLose;
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();
        InitUI();
    }

    void InitUI()
    {
        if(PanelCity.instance != null)
        {
            PanelCity.instance.ClosePanel(true);
        }

        SoundMgr.instance.PlayBgm("bgm_lose", 1);
        GameMgr.instance.PauseGame();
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

        int score = 0;

        lblScore.text = score.ToString();

        // Rank letters are checked from S down to C, so the first threshold the score meets wins,
        // and D is the fallback.
        if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankS)
        {
            lblRank.text = "S";
        } else if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankA)
        {
            lblRank.text = "A";
        }else if (score >= DBMgr.instance.mScenarioData.mScenarioTemplate.rankB)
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

        // Levels 0, 1 and 2 each get their own icon and text; any other value reuses level 2's
        // icon with a different string.
        int level = GameMgr.instance.gameData.level;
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

        // The time bar shows the fraction of time left, so a gameTime of 30 out of 120 gives 0.75.
        sprLeftTime.fillAmount = 1 - GameMgr.instance.gameData.gameTime / GameMgr.instance.gameData.gameFinishTime;
        lblLeftTime.text = ((int)GameMgr.instance.gameData.gameTime).ToString() + DBMgr.instance.GetStrByName("CODE_ORGANIZE_DAY");

        // The stability bar is stability divided by the template's cultComplete.
        sprLeftStability.fillAmount = GameMgr.instance.playerData.stability / DBMgr.instance.mScenarioData.mScenarioTemplate.cultComplete;
        lblLeftStability.text = ((int)GameMgr.instance.playerData.stability).ToString();

        // A bar at exactly 0 picks which label explains the loss: Label2 when time is used up and
        // Label3 when stability is zero. If both are zero, Label3 wins because it is checked last.
        if (sprLeftTime.fillAmount == 0)
        {
            skinTransform.Find("Label2").gameObject.SetActive(true);
            skinTransform.Find("Label3").gameObject.SetActive(false);

        }

        if (sprLeftStability.fillAmount == 0)
        {
            skinTransform.Find("Label2").gameObject.SetActive(false);
            skinTransform.Find("Label3").gameObject.SetActive(true);
        }

        AnalysisDataFailGame analysisData = new AnalysisDataFailGame();
        analysisData.scenarioId = (int)DBMgr.instance.mScenarioData.mScenarioTemplate.typeId;
        analysisData.level = level;
        analysisData.rank = GameMgr.instance.GetRank();
        // The time left is recorded as finish time minus elapsed time, truncated to an int.
        analysisData.leftTime = (int)(GameMgr.instance.gameData.gameFinishTime - GameMgr.instance.gameData.gameTime);
        analysisData.leftStability = (int)GameMgr.instance.playerData.stability;
        // Buildings are recorded by list position, and fields for slots beyond the list's count
        // stay unset.
        if (GameMgr.instance.playerData.buildingList.Count > 0)
        {
            analysisData.building1 = (int)GameMgr.instance.playerData.buildingList[0].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 1)
        {
            analysisData.building2 = (int)GameMgr.instance.playerData.buildingList[1].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 2)
        {
            analysisData.building3 = (int)GameMgr.instance.playerData.buildingList[2].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 3)
        {
            analysisData.building4 = (int)GameMgr.instance.playerData.buildingList[3].templateData.typeId;
        }
        if (GameMgr.instance.playerData.buildingList.Count > 4)
        {
            analysisData.building5 = (int)GameMgr.instance.playerData.buildingList[4].templateData.typeId;
        }

        AnalysisMgr.instance.CollectData(AnalysisEventType.Fail_Game, analysisData);
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    void ClickButton(GameObject click)
    {
        Log.Debug(string.Format("click {0}", click.name));
        if (click.name == "BtnClose")
        {
            GameMgr.instance.ExitGame(1);            
            this.Close();
        }
    }
}
