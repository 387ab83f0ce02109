/*
 * Holds one game's state (game model, player model, countries keyed by type id) and its timers,
 * and runs starting, loading, saving, exiting and the fall of countries. CreateNewGame and
 * ContinueGame both clear the previous game first. They then set the scenario data and fill the
 * models from templates or from the save profile. Next they register achievements, and only then
 * build the world map and switch to the home scene. Update ticks every timer added by AddTimer,
 * and ExitGame records results before clearing everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏控制器 管理一局游戏的数据和计时器
/// </summary>
public class GameMgr : MonoBehaviour
{
    private static GameMgr _instance;

    public GameModel gameData;
    public PlayerModel playerData;
    /// <summary>
    /// Keyed by country typeId; Add throws if two templates or saved countries share an id.
    /// </summary>
    public Dictionary<uint, CountryModel> mCountryList;
    public bool isOpenPanelCity;

    private List<Timer> timerList = new List<Timer>();
    // 存档退出时保留存档
    private bool isSaved;

    public static GameMgr instance
    {
        // Set only in Awake, with no lazy creation, so this is null until the GameMgr component
        // has woken.
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        // 计时器会在回调中移除自己 所以遍历拷贝
        foreach (Timer timer in new List<Timer>(timerList))
        {
            timer.Update();
        }
    }

    public void AddTimer(Timer timer)
    {
        timerList.Add(timer);
    }

    public void RemoveTimer(Timer timer)
    {
        timerList.Remove(timer);
    }

    public void PauseGame()
    {
        gameData.PauseGame();
    }

    public void RestoreGame()
    {
        gameData.RestoreGame();
    }

    public void SetGameSpeed(float speed)
    {
        gameData.SetTimeSpeed(speed);
    }

    public IEnumerator CreateNewGame(uint scenarioId, int level, List<uint> buildingIds)
    {
        // ClearGame resets isSaved, and the save file is deleted, so starting a new game discards
        // any saved one.
        ClearGame();
        DBMgr.instance.DeleteSaveData();
        PanelMgr.Instance.ShowPanel(PanelType.PanelLoading);

        // mScenarioData must be set before the models, CreateHistoryModels and the country loop
        // read it; an unknown scenarioId throws KeyNotFoundException.
        DBMgr.instance.mScenarioData = DBMgr.instance.scenarioModels[scenarioId];
        gameData = new GameModel(scenarioId, level);
        playerData = new PlayerModel(buildingIds);
        mCountryList = new Dictionary<uint, CountryModel>();
        foreach (CountryTemplate template in DBMgr.instance.mScenarioData.mCountryTemplates.Values)
        {
            mCountryList.Add(template.typeId, new CountryModel(template, level));
        }
        HistoryMgr.instance.InitHistoryData(CreateHistoryModels(level));
        RegistAchievements(scenarioId);

        AnalysisDataStartGame data = new AnalysisDataStartGame();
        data.scenarioId = (int)scenarioId;
        data.level = level;
        // Analytics has five fixed building slots: ids after the fifth are dropped and empty slots
        // stay 0, e.g. ids [3, 7] send 3, 7, 0, 0, 0.
        int[] buildings = new int[5];
        for (int i = 0; i < buildingIds.Count && i < 5; i++)
        {
            buildings[i] = (int)buildingIds[i];
        }
        data.building1 = buildings[0];
        data.building2 = buildings[1];
        data.building3 = buildings[2];
        data.building4 = buildings[3];
        data.building5 = buildings[4];
        AnalysisMgr.instance.CollectData(AnalysisEventType.Start_Game, data);

        ManagerMgr.instance.CreateWorldMap(scenarioId);
        SceneMgr.instance.SwitchScene(SceneType.SceneHome);
        // All the work happens in the first step; the coroutine only finishes one frame later.
        yield return null;
    }

    /// <summary>
    /// 读取存档继续游戏
    /// </summary>
    public IEnumerator ContinueGame()
    {
        SaveProfile profile = DBMgr.instance.LoadData();
        ClearGame();
        PanelMgr.Instance.ShowPanel(PanelType.PanelLoading);

        // Save values are stored as strings and parsed back here; malformed text throws
        // FormatException.
        uint scenarioId = uint.Parse(profile.gameData.scenarioId);
        DBMgr.instance.mScenarioData = DBMgr.instance.scenarioModels[scenarioId];
        gameData = new GameModel(profile.gameData);
        playerData = new PlayerModel();
        playerData.gold = float.Parse(profile.playerData.gold);
        playerData.actionPoint = uint.Parse(profile.playerData.actionPoint);
        playerData.stability = float.Parse(profile.playerData.stability);
        playerData.counter = float.Parse(profile.playerData.counter);
        playerData.goldProduce = float.Parse(profile.playerData.goldProduce);
        playerData.buildingList = new List<BuildingModel>();
        foreach (SaveBuildingProfile building in profile.playerData.buildingList)
        {
            playerData.buildingList.Add(new BuildingModel(building));
        }
        mCountryList = new Dictionary<uint, CountryModel>();
        foreach (SaveCountryProfile country in profile.countryData)
        {
            mCountryList.Add(uint.Parse(country.typeId), new CountryModel(country));
        }
        // Progress keys are times parsed from string keys, and their countries are looked up in
        // mCountryList, so countries must be loaded first; an id with no country throws.
        playerData.progress = new Dictionary<float, CountryModel>();
        foreach (KeyValuePair<string, string> pair in profile.playerData.progress)
        {
            playerData.progress.Add(float.Parse(pair.Key), mCountryList[uint.Parse(pair.Value)]);
        }
        HistoryMgr.instance.InitHistoryData(CreateHistoryModels(gameData.level), profile.historyData);
        RegistAchievements(scenarioId);

        ManagerMgr.instance.CreateWorldMap(scenarioId);
        SceneMgr.instance.SwitchScene(SceneType.SceneHome);
        yield return null;
    }

    private List<HistoryModel> CreateHistoryModels(int level)
    {
        List<HistoryModel> list = new List<HistoryModel>();
        // History templates are grouped by level, so the level picks which set of events the game
        // gets.
        foreach (HistoryTemplate template in DBMgr.instance.mScenarioData.mHistoryTemplates[level].Values)
        {
            list.Add(new HistoryModel(template));
        }
        return list;
    }

    private void RegistAchievements(uint scenarioId)
    {
        // Each achievement of the scenario registers its event whenever a game starts or loads; a
        // scenario missing from achievementList throws.
        foreach (AchievementModel achievement in DBMgr.instance.userData.achievementList[scenarioId].Values)
        {
            achievement.RegistEvent();
        }
    }

    public void SaveGame()
    {
        DBMgr.instance.SaveData();
        // isSaved keeps the save file at ExitGame; ClearGame resets it, so a save only counts for
        // the current game.
        isSaved = true;
    }

    /// <summary>
    /// 退出游戏 type 0:主菜单 1:失败 2:成功
    /// </summary>
    public void ExitGame(int type = 0, uint scenarioId = 0, int level = 0)
    {
        // Only a win (type 2) updates records, keeping the best score and highest level per
        // scenario, e.g. stored 40 and score 35 keeps 40.
        if (type == 2)
        {
            UserModel user = DBMgr.instance.userData;
            int score = GetScore();
            if (!user.scenarioScores.ContainsKey(scenarioId) || user.scenarioScores[scenarioId] < score)
            {
                user.scenarioScores[scenarioId] = score;
            }
            if (!user.scenarioComplete.ContainsKey(scenarioId) || user.scenarioComplete[scenarioId] < level)
            {
                user.scenarioComplete[scenarioId] = level;
            }
            user.SaveUserData();
        }
        // Leaving a game without saving deletes the save file, so no save is left behind.
        if (!isSaved)
        {
            DBMgr.instance.DeleteSaveData();
        }
        ClearGame();
        SceneMgr.instance.SwitchScene(SceneType.SceneLogin);
    }

    // 清除当前游戏的计时器 地图和事件
    private void ClearGame()
    {
        isSaved = false;
        isOpenPanelCity = false;
        timerList.Clear();
        // Also stops a pending OnDestroyCountry, so no victory panel appears after the game is
        // cleared.
        StopAllCoroutines();
        if (MapMgr.instance != null)
        {
            ManagerMgr.instance.DeleteWorldMap();
        }
        HistoryMgr.instance.historyElementList.Clear();
    }

    public bool CheckNetwork()
    {
        // With no network a text tip is shown and false returned; the caller decides what to skip.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_TIPS_NETWORK"));
            return false;
        }
        return true;
    }

    /// <summary>
    /// 分数为剩余的稳定度
    /// </summary>
    public int GetScore()
    {
        // The cast truncates: stability 72.9 scores 72.
        return (int)playerData.stability;
    }

    public string GetRank()
    {
        int score = GetScore();
        ScenarioTemplate scenario = DBMgr.instance.mScenarioData.mScenarioTemplate;
        // Thresholds are tested from S down, so the highest reached wins, e.g. rankS 90, rankA 70
        // and score 75 give A; below rankC gives D.
        if (score >= scenario.rankS)
        {
            return "S";
        }
        else if (score >= scenario.rankA)
        {
            return "A";
        }
        else if (score >= scenario.rankB)
        {
            return "B";
        }
        else if (score >= scenario.rankC)
        {
            return "C";
        }
        return "D";
    }

    public void FailGame()
    {
        PanelMgr.Instance.ShowPanel(PanelType.PanelLose);
    }

    public void DestroyCountry(CountryModel country)
    {
        // The player data is updated first, so the isLast check in OnDestroyCountry reads progress
        // after this country's fall.
        playerData.DestroyCountry(country);
        gameData.OnDestroyCountry();
        StartCoroutine(OnDestroyCountry(country));
    }

    IEnumerator OnDestroyCountry(CountryModel country)
    {
        // 所有国家都被推翻 游戏胜利 (在动画前记下 后倒的国家会在动画中倒下)
        bool isLast = playerData.progress.Count == mCountryList.Count;
        // The victory panel waits until the home scene's fall animation has finished.
        yield return SceneHome.instance.StartCoroutine(SceneHome.instance.OnDestroyCountry(country));
        if (isLast)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelVictory);
        }
    }

    public void CounterCountry(CountryModel country)
    {
        playerData.CounterCountry(country);
        MapMgr.instance.ShowCountryAlarm(country);
        SceneHome.instance.ShowFog();
        SoundMgr.instance.PlayBgm("bgm_counter");
        SoundMgr.instance.PlayClip(SceneHome.instance.skinTransform.gameObject, "sound_counter", 0.5f);
    }
}
