/*
 * Loads the game's read-only tables from Resources into typed template dictionaries, and keeps the
 * player's JSON files under Application.persistentDataPath matched to the in-memory models. InitDB
 * must run once before the other members are used. It fills the string, skill, building,
 * achievement and scenario tables, reads or creates the config and user files, builds achievement
 * progress keyed by scenario, and reads the save overview list. Table rows arrive as all-string
 * profiles and are converted field by field with the Parse and To helpers; saving runs the other
 * way, turning model values back into text for LitJson. SaveData snapshots the running game from
 * GameMgr and HistoryMgr into a single save slot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 数据管理器 读取数据表和本地存档
/// </summary>
public class DBMgr
{
    /// <summary>
    /// Set by the constructor, so instance returns the most recently constructed DBMgr; it is null
    /// until one is created.
    /// </summary>
    private static DBMgr _instance;

    public ScenarioModel mScenarioData;
    /// <summary>
    /// Replaced by InitDB and ResetLocalData; LoadAchievementData rebuilds its achievementList
    /// after each replacement.
    /// </summary>
    public UserModel userData;
    /// <summary>
    /// Its language selects the column GetStrByName reads, so it must be assigned before any
    /// localized text is requested.
    /// </summary>
    public GameConfigModel gameConfig;
    /// <summary>
    /// Saved-game overviews keyed by scenario id; SaveData and DeleteSaveData keep it matched to
    /// the save list file.
    /// </summary>
    public SaveFileListTemplate saveFileList;

    /// <summary>
    /// Keyed by scenario typeId; each model also holds that scenario's country, feature and
    /// per-difficulty history tables.
    /// </summary>
    public Dictionary<uint, ScenarioModel> scenarioModels = new Dictionary<uint, ScenarioModel>();
    /// <summary>
    /// Keyed by typeId and filled with Add, so a repeated id in a table throws while loading.
    /// </summary>
    public Dictionary<uint, SkillTemplate> skillTemplates = new Dictionary<uint, SkillTemplate>();
    public Dictionary<uint, BuildingTemplate> buildingTemplates = new Dictionary<uint, BuildingTemplate>();
    public Dictionary<uint, AchievementTemplate> achievementTemplates = new Dictionary<uint, AchievementTemplate>();

    // 多语言文字 name -> language -> text
    private Dictionary<string, Dictionary<string, string>> gameStrings = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Bare file names; GetPath places each one directly in Application.persistentDataPath.
    /// </summary>
    private const string CONFIG_FILE = "GameConfig.json";
    private const string USER_FILE = "User.json";
    private const string ACHIEVEMENT_FILE = "Achievement.json";
    private const string SAVE_FILE = "Save.json";
    private const string SAVE_LIST_FILE = "SaveFileList.json";

    public static DBMgr instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Registers this object as the shared instance; nothing is loaded until InitDB is called.
    /// </summary>
    public DBMgr()
    {
        _instance = this;
    }

    public void InitDB()
    {
        // Tables load first because LoadAchievementData below keys progress by scenarioModels and
        // builds defaults from achievementTemplates, so both must already be filled.
        LoadGameStrings();
        LoadSkills();
        LoadBuildings();
        LoadAchievements();
        LoadScenarios();

        // Without a config file a default is made from GlobalDefine.version and written at once,
        // so the next start takes the read branch.
        if (File.Exists(GetPath(CONFIG_FILE)))
        {
            gameConfig = new GameConfigModel(JsonMapper.ToObject<SaveGameConfigProfile>(ReadFile(CONFIG_FILE)));
        }
        else
        {
            gameConfig = new GameConfigModel(GlobalDefine.version.ToString());
            SaveGameConfigData(gameConfig);
        }

        // As with the config, a first run creates a new user and writes it immediately.
        if (File.Exists(GetPath(USER_FILE)))
        {
            Log.Debug("读取本地用户数据");
            userData = new UserModel(JsonMapper.ToObject<SaveUserProfile>(ReadFile(USER_FILE)));
        }
        else
        {
            Log.Debug("创建新用户");
            userData = new UserModel();
            SaveUserData(userData);
        }
        // Runs after userData is assigned because it writes into userData.achievementList.
        LoadAchievementData();

        // Starts empty every time, so a missing list file simply means no saved game and the
        // continue button stays hidden.
        saveFileList = new SaveFileListTemplate();
        saveFileList.saveFileList = new Dictionary<uint, SaveOverviewProfile>();
        if (File.Exists(GetPath(SAVE_LIST_FILE)))
        {
            // JSON object keys come back as strings, so each key is parsed to the scenario uint,
            // e.g. key "2" becomes 2; a non-numeric key throws.
            foreach (var pair in JsonMapper.ToObject<SaveFileListProfile>(ReadFile(SAVE_LIST_FILE)).saveFileList)
            {
                saveFileList.saveFileList.Add(uint.Parse(pair.Key), pair.Value);
            }
        }
    }

    /// <summary>
    /// Looks up the name, then the current language, and falls back to the key itself when the name
    /// is null, unknown or lacks that language, so a missing "CODE_SceneLogin_Next" entry displays
    /// that key text.
    /// </summary>
    public string GetStrByName(string name)
    {
        if (name != null && gameStrings.ContainsKey(name) && gameStrings[name].ContainsKey(gameConfig.language))
        {
            return gameStrings[name][gameConfig.language];
        }
        return name;
    }

    /*********************************************数据表*************************************************/
    private List<T> LoadTable<T>(string path)
    {
        // Reads the TextAsset at Resources/Data/<path> and deserializes a JSON array into rows,
        // e.g. "Skill" loads Data/Skill. Resources.Load returns null for a missing asset, and the
        // next line then throws.
        TextAsset text = Resources.Load<TextAsset>("Data/" + path);
        List<T> rows = JsonMapper.ToObject<List<T>>(text.text);
        Log.Debug("读取数据表 " + path + " : " + rows.Count);
        return rows;
    }

    private void LoadGameStrings()
    {
        // Uses the indexer, so a repeated stringName replaces the earlier row instead of throwing.
        foreach (GameStringProfile p in LoadTable<GameStringProfile>("GameString"))
        {
            gameStrings[p.stringName] = p.localString;
        }
    }

    private void LoadSkills()
    {
        // Every numeric column must hold plain digits: uint.Parse throws on empty, negative or
        // decimal text, which stops InitDB.
        foreach (SkillProfile p in LoadTable<SkillProfile>("Skill"))
        {
            SkillTemplate t = new SkillTemplate();
            t.typeId = uint.Parse(p.skillId);
            t.skillName = p.skillName;
            t.skillIcon = p.skillIcon;
            t.skillDescBoard = p.skillDescBoard;
            t.skillCost = uint.Parse(p.skillCost);
            t.skillResult = uint.Parse(p.skillResult);
            t.skillAttention = uint.Parse(p.skillAttention);
            t.skillCd = uint.Parse(p.skillCd);
            t.duration = uint.Parse(p.duration);
            t.effect = p.effect;
            t.uiEffect = p.uiEffect;
            t.sound = p.sound;
            skillTemplates.Add(t.typeId, t);
        }
    }

    private void LoadBuildings()
    {
        foreach (BuildingProfile p in LoadTable<BuildingProfile>("Building"))
        {
            BuildingTemplate t = new BuildingTemplate();
            t.typeId = uint.Parse(p.typeId);
            // byte.Parse limits groupId to 0–255; a larger value throws OverflowException.
            t.groupId = byte.Parse(p.groupId);
            // List columns are comma-separated ids, e.g. "1,3" becomes [1, 3]; an empty cell gives
            // an empty list.
            t.scenarioId = ToList(p.scenarioId, uint.Parse);
            t.order = uint.Parse(p.order);
            t.name = p.name;
            t.icon = p.icon;
            t.iconBg = p.iconBg;
            t.price = uint.Parse(p.price);
            t.skillUnlock = ToList(p.skillUnlock, uint.Parse);
            t.skillList = ToList(p.skillList, uint.Parse);
            buildingTemplates.Add(t.typeId, t);
        }
    }

    private void LoadAchievements()
    {
        foreach (AchievementProfile p in LoadTable<AchievementProfile>("Achievement"))
        {
            AchievementTemplate t = new AchievementTemplate();
            t.typeId = uint.Parse(p.typeId);
            t.scenarioId = uint.Parse(p.scenarioId);
            t.name = p.name;
            t.icon = p.icon;
            t.desc = p.desc;
            t.num = uint.Parse(p.num);
            t.achieveType = uint.Parse(p.achieveType);
            // target can hold decimals, so it goes through ToFloat rather than uint.Parse.
            t.target = ToList(p.target, ToFloat);
            achievementTemplates.Add(t.typeId, t);
        }
    }

    private void LoadScenarios()
    {
        foreach (ScenarioProfile p in LoadTable<ScenarioProfile>("Scenario"))
        {
            // One ScenarioModel per row, combining the scenario template with the tables stored
            // under that row's path folder.
            ScenarioModel model = new ScenarioModel();
            ScenarioTemplate t = new ScenarioTemplate();
            t.typeId = uint.Parse(p.typeId);
            t.order = uint.Parse(p.order);
            t.name = p.name;
            t.path = p.path;
            t.minimapImage = p.minimapImage;
            t.worldmapFile = p.worldmapFile;
            t.description = p.description;
            t.givenBuildings = ToList(p.givenBuildings, uint.Parse);
            t.selectableNum = byte.Parse(p.selectableNum);
            t.selectableBuildings = ToList(p.selectableBuildings, uint.Parse);
            t.cultComplete = uint.Parse(p.cultComplete);
            t.rankC = uint.Parse(p.rankC);
            t.rankB = uint.Parse(p.rankB);
            t.rankA = uint.Parse(p.rankA);
            t.rankS = uint.Parse(p.rankS);
            t.pointDefault = uint.Parse(p.pointDefault);
            t.pointKill = ToList(p.pointKill, uint.Parse);
            // Per-difficulty values become three-item lists indexed 0 easy, 1 normal, 2 hard,
            // matching the History1..3 loop below.
            t.goldProduce = new List<float> { ToFloat(p.goldEasy), ToFloat(p.goldNormal), ToFloat(p.goldHard) };
            t.initGold = new List<float> { ToFloat(p.startGoldeasy), ToFloat(p.startGoldnormal), ToFloat(p.startGoldhard) };
            // Dates are kept as [year, month, day] arrays from ToDate.
            t.startDate = ToDate(p.startDate);
            t.endDate = ToDate(p.endDate);
            t.cameraHeight = ToFloat(p.cameraHeight);
            t.cameraZoomLevel = ToFloat(p.cameraZoomLevel);
            t.cameraCenterPos = new Vector2(ToFloat(p.cameraCenterPosX), ToFloat(p.cameraCenterPosY));
            t.cameraMinPos = new Vector2(ToFloat(p.cameraMinPosX), ToFloat(p.cameraMinPosY));
            t.cameraMaxPos = new Vector2(ToFloat(p.cameraMaxPosX), ToFloat(p.cameraMaxPosY));
            t.medal = p.medal;
            t.btnimage = p.btnimage;
            model.mScenarioTemplate = t;

            // The path is relative to Resources/Data, so a path value P reads Data/P/Country,
            // Data/P/Feature and Data/P/History1..3.
            foreach (CountryProfile c in LoadTable<CountryProfile>(t.path + "/Country"))
            {
                CountryTemplate country = ToCountryTemplate(c);
                model.mCountryTemplates.Add(country.typeId, country);
            }
            foreach (FeatureProfile f in LoadTable<FeatureProfile>(t.path + "/Feature"))
            {
                FeatureTemplate feature = new FeatureTemplate();
                feature.typeId = uint.Parse(f.typeId);
                feature.name = f.name;
                feature.type = (ENUMS.FeatureType)int.Parse(f.type);
                feature.param = uint.Parse(f.param);
                feature.value = int.Parse(f.value);
                feature.percent = int.Parse(f.percent);
                model.mFeatureTemplates.Add(feature.typeId, feature);
            }
            // 简单 普通 困难
            for (int level = 1; level <= 3; level++)
            {
                // History file suffixes 1..3 land at list indexes 0..2 because they are appended
                // in order, so mHistoryTemplates[level] uses the same 0-based difficulty as the
                // other three-item lists.
                Dictionary<uint, HistoryTemplate> histories = new Dictionary<uint, HistoryTemplate>();
                foreach (HistoryProfile h in LoadTable<HistoryProfile>(t.path + "/History" + level))
                {
                    HistoryTemplate history = ToHistoryTemplate(h);
                    histories.Add(history.typeId, history);
                }
                model.mHistoryTemplates.Add(histories);
            }
            // Registered only after all of its sub-tables have loaded, so a failing scenario table
            // throws before a partial model is added.
            scenarioModels.Add(t.typeId, model);
        }
    }

    /// <summary>
    /// Converts one Country row: the columns suffixed 1, 2 and 3 become three-item lists indexed by
    /// difficulty 0–2, and the feature and ally columns become one id list per difficulty.
    /// </summary>
    private CountryTemplate ToCountryTemplate(CountryProfile c)
    {
        CountryTemplate t = new CountryTemplate();
        t.minimapCountry = c.minimapCountry;
        t.typeId = uint.Parse(c.typeId);
        t.order = uint.Parse(c.order);
        t.name = c.name;
        t.image = c.image;
        t.color = ToColor(c.color);
        t.bgmSuffix = c.bgmSuffix;
        t.cityIcon = c.cityIcon;
        t.kingIcon = c.kingIcon;
        // mapId ties this country to a child of the world map; MapMgr.InitMap builds its two-way
        // lookup from this value.
        t.mapCountryId = int.Parse(c.mapId);
        t.description = new List<string> { c.desc1, c.desc2, c.desc3 };
        t.spyDescription = new List<string> { c.descSpy1, c.descSpy2, c.descSpy3 };
        t.features = new List<List<uint>> { ToList(c.features1, uint.Parse), ToList(c.features2, uint.Parse), ToList(c.features3, uint.Parse) };
        t.allyList = new List<List<uint>> { ToList(c.allyList1, uint.Parse), ToList(c.allyList2, uint.Parse), ToList(c.allyList3, uint.Parse) };
        t.allyConnect = new List<float> { ToFloat(c.allyConnect1), ToFloat(c.allyConnect2), ToFloat(c.allyConnect3) };
        t.allyAttention = new List<float> { ToFloat(c.allyAttention1), ToFloat(c.allyAttention2), ToFloat(c.allyAttention3) };
        t.destroyHistory = new List<uint> { uint.Parse(c.eventDestroyID1), uint.Parse(c.eventDestroyID2), uint.Parse(c.eventDestroyID3) };
        t.attentionFade = new List<float> { ToFloat(c.attentionFade1), ToFloat(c.attentionFade2), ToFloat(c.attentionFade3) };
        t.completeRecovery = new List<float> { ToFloat(c.completeRecovery1), ToFloat(c.completeRecovery2), ToFloat(c.completeRecovery3) };
        t.maxAttention = new List<float> { ToFloat(c.attention1), ToFloat(c.attention2), ToFloat(c.attention3) };
        t.maxComplete = new List<float> { ToFloat(c.complete1), ToFloat(c.complete2), ToFloat(c.complete3) };
        t.counter = new List<float> { ToFloat(c.counter1), ToFloat(c.counter2), ToFloat(c.counter3) };
        t.kingDesc = new List<string> { c.kingDesc1, c.kingDesc2, c.kingDesc3 };
        return t;
    }

    /// <summary>
    /// Converts one History row; featureId is a comma list, cd and rollCd allow decimals, and hint
    /// is true only for the exact text "1".
    /// </summary>
    private HistoryTemplate ToHistoryTemplate(HistoryProfile h)
    {
        HistoryTemplate t = new HistoryTemplate();
        t.typeId = uint.Parse(h.id);
        t.eventId = uint.Parse(h.eventId);
        t.type = (ENUMS.HistoryType)int.Parse(h.type);
        t.phase = uint.Parse(h.phase);
        t.country = uint.Parse(h.country);
        t.weight = int.Parse(h.weight);
        t.featureIdList = ToList(h.featureId, uint.Parse);
        t.triggerEra = uint.Parse(h.triggerEra);
        t.duration = uint.Parse(h.duration);
        t.cd = ToFloat(h.cd);
        t.rollCd = ToFloat(h.rollCd);
        t.icon = h.icon;
        t.tittle = h.tittle;
        t.mailDesc = h.mailDesc;
        t.spyDesc = h.spyDesc;
        t.effect = h.effect;
        t.sound = h.sound;
        t.hint = h.hint == "1";
        return t;
    }

    // "1,2,3"
    public static List<T> ToList<T>(string value, Func<string, T> parse)
    {
        // Null or empty input returns an empty list without calling parse; otherwise each comma
        // piece is parsed, so "1,,2" passes an empty string to parse, which uint.Parse rejects.
        List<T> list = new List<T>();
        if (!string.IsNullOrEmpty(value))
        {
            foreach (string s in value.Split(','))
            {
                list.Add(parse(s));
            }
        }
        return list;
    }

    // "1.5" 表中小数点总是"."
    public static float ToFloat(string value)
    {
        // InvariantCulture keeps "." as the separator on devices whose locale uses ","; e.g. "1.5"
        // gives 1.5 everywhere.
        return float.Parse(value, CultureInfo.InvariantCulture);
    }

    // "1618,5,23" 年 月 日
    public static ushort[] ToDate(string value)
    {
        // Needs at least three comma parts: extra parts are ignored and fewer throw
        // IndexOutOfRangeException. Each part must fit a ushort (0–65535).
        string[] parts = value.Split(',');
        return new ushort[] { ushort.Parse(parts[0]), ushort.Parse(parts[1]), ushort.Parse(parts[2]) };
    }

    // "#RRGGBBAA"
    public static Color ToColor(string value)
    {
        Color color;
        ColorUtility.TryParseHtmlString(value, out color);
        return color;
    }

    /*********************************************本地存档*************************************************/
    private string GetPath(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }

    private string ReadFile(string file)
    {
        return File.ReadAllText(GetPath(file));
    }

    private void WriteFile(string file, object data)
    {
        // Creates the folder first, which has no effect when it exists, so the first write on a
        // fresh install has somewhere to go; the whole file is replaced each time.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(file), JsonMapper.ToJson(data));
    }

    public void SaveGameConfigData(GameConfigModel config)
    {
        // Only version and language are persisted.
        SaveGameConfigProfile profile = new SaveGameConfigProfile();
        profile.version = config.version;
        profile.language = config.language;
        WriteFile(CONFIG_FILE, profile);
    }

    public void SaveUserData(UserModel user)
    {
        SaveUserProfile profile = new SaveUserProfile();
        // User values are stored as text, and dictionary keys become strings because JSON object
        // keys must be strings.
        profile.cash = user.cash.ToString();
        profile.scenarioScores = new Dictionary<string, string>();
        foreach (var pair in user.scenarioScores)
        {
            profile.scenarioScores.Add(pair.Key.ToString(), pair.Value.ToString());
        }
        profile.scenarioComplete = new Dictionary<string, string>();
        foreach (var pair in user.scenarioComplete)
        {
            profile.scenarioComplete.Add(pair.Key.ToString(), pair.Value.ToString());
        }
        // ConvertAll returns new lists, so the profile holds copies of the id lists.
        profile.unlockScenarios = user.unlockScenarios.ConvertAll(id => id.ToString());
        profile.unlockBuildings = user.unlockBuildings.ConvertAll(id => id.ToString());
        profile.isNewUser = user.isNewUser.ToString();
        profile.isFacebookShared = user.isFacebookShared.ToString();
        profile.isTwitterShared = user.isTwitterShared.ToString();
        profile.leftAds = user.leftAds.ToString();
        profile.adsDate = user.adsDate.ToString();
        WriteFile(USER_FILE, profile);
    }

    // 没有存档时每个成就新建一个
    private void LoadAchievementData()
    {
        // Every scenario gets an empty inner dictionary first so achievements can be added by
        // scenarioId; an achievement whose scenarioId is not a loaded scenario makes the indexer
        // throw.
        userData.achievementList = new Dictionary<uint, Dictionary<uint, AchievementModel>>();
        foreach (uint scenarioId in scenarioModels.Keys)
        {
            userData.achievementList.Add(scenarioId, new Dictionary<uint, AchievementModel>());
        }
        // With a saved file, only the entries in that file are built; templates absent from it get
        // no model.
        if (File.Exists(GetPath(ACHIEVEMENT_FILE)))
        {
            foreach (SaveAchievementProfile profile in JsonMapper.ToObject<List<SaveAchievementProfile>>(ReadFile(ACHIEVEMENT_FILE)))
            {
                AchievementModel model = new AchievementModel(profile);
                userData.achievementList[model.templateData.scenarioId].Add(model.typeId, model);
            }
        }
        else
        {
            // First run, or after ResetLocalData: one fresh model per achievement template.
            foreach (AchievementTemplate template in achievementTemplates.Values)
            {
                userData.achievementList[template.scenarioId].Add(template.typeId, new AchievementModel(template));
            }
        }
    }

    public void SaveAchievementData(Dictionary<uint, Dictionary<uint, AchievementModel>> achievements)
    {
        // Flattens the scenario-keyed dictionaries into one list; the scenario is not written, and
        // loading finds it again through model.templateData.scenarioId.
        List<SaveAchievementProfile> list = new List<SaveAchievementProfile>();
        foreach (Dictionary<uint, AchievementModel> scenario in achievements.Values)
        {
            foreach (AchievementModel model in scenario.Values)
            {
                SaveAchievementProfile profile = new SaveAchievementProfile();
                profile.typeId = model.typeId.ToString();
                profile.isComplete = model.isComplete.ToString();
                profile.progress = model.progress.ConvertAll(v => v.ToString());
                list.Add(profile);
            }
        }
        WriteFile(ACHIEVEMENT_FILE, list);
    }

    /// <summary>
    /// 保存当前游戏
    /// </summary>
    public void SaveData()
    {
        // Reads live state from GameMgr.instance and HistoryMgr.instance, so both must exist when
        // saving.
        GameMgr game = GameMgr.instance;
        SaveProfile save = new SaveProfile();

        save.gameData.gameTime = game.gameData.gameTime.ToString();
        save.gameData.gameFinishTime = game.gameData.gameFinishTime.ToString();
        save.gameData.gamePhase = game.gameData.phase.ToString();
        save.gameData.timeSpeed = game.gameData.timeSpeed.ToString();
        save.gameData.isPaused = game.gameData.isPaused.ToString();
        save.gameData.uidIndex = game.gameData.uidIndex.ToString();
        save.gameData.level = game.gameData.level.ToString();
        save.gameData.scenarioId = game.gameData.scenarioId.ToString();
        save.gameData.leftAds = game.gameData.leftAds.ToString();

        save.playerData.gold = game.playerData.gold.ToString();
        save.playerData.actionPoint = game.playerData.actionPoint.ToString();
        save.playerData.stability = game.playerData.stability.ToString();
        save.playerData.counter = game.playerData.counter.ToString();
        save.playerData.goldProduce = game.playerData.goldProduce.ToString();
        // Progress stores only the typeId of each value, keyed by the key's text.
        save.playerData.progress = new Dictionary<string, string>();
        foreach (var pair in game.playerData.progress)
        {
            save.playerData.progress.Add(pair.Key.ToString(), pair.Value.typeId.ToString());
        }
        save.playerData.buildingList = new List<SaveBuildingProfile>();
        foreach (BuildingModel building in game.playerData.buildingList)
        {
            SaveBuildingProfile b = new SaveBuildingProfile();
            b.typeId = building.typeId.ToString();
            b.skillList = new List<SaveSkillProfile>();
            foreach (SkillModel skill in building.skillList)
            {
                SaveSkillProfile s = new SaveSkillProfile();
                s.typeId = skill.templateData.typeId.ToString();
                s.isEnabled = skill.isEnabled.ToString();
                s.cdFinishTime = skill.cdFinishTime.ToString();
                s.isCd = skill.isCd.ToString();
                b.skillList.Add(s);
            }
            save.playerData.buildingList.Add(b);
        }

        // Countries are written in the dictionary's enumeration order.
        save.countryData = new List<SaveCountryProfile>();
        foreach (CountryModel country in game.mCountryList.Values)
        {
            save.countryData.Add(ToCountryProfile(country));
        }

        save.historyData.curActionHistoryPools = new List<SaveHistoryPoolProfile>();
        foreach (HistoryPoolModel pool in HistoryMgr.instance.curActionHistoryPools)
        {
            SaveHistoryPoolProfile p = new SaveHistoryPoolProfile();
            p.rollCd = pool.rollCd.ToString();
            // The pool type is saved as the enum's integer text rather than its name.
            p.type = ((int)pool.type).ToString();
            p.groupId = pool.groupId.ToString();
            p.historyData = new List<SaveHistoryDataProfile>();
            foreach (HistoryModel history in pool.historyData)
            {
                SaveHistoryDataProfile h = new SaveHistoryDataProfile();
                h.isCd = history.isCd.ToString();
                h.cdFinishTime = history.cdFinishTime.ToString();
                h.typeId = history.templateData.typeId.ToString();
                p.historyData.Add(h);
            }
            save.historyData.curActionHistoryPools.Add(p);
        }
        // The full save is written before the overview list, so the list file changes only after
        // the game file write has returned.
        WriteFile(SAVE_FILE, save);

        SaveOverviewProfile overview = new SaveOverviewProfile();
        overview.scenarioId = game.gameData.scenarioId.ToString();
        overview.level = game.gameData.level.ToString();
        // leftTime is the remaining span truncated to int, e.g. finish 730.6 and time 100.2 give
        // 630, which SceneLogin shows as 1 year 265 days.
        overview.leftTime = ((int)(game.gameData.gameFinishTime - game.gameData.gameTime)).ToString();
        overview.maxTime = ((int)game.gameData.gameFinishTime).ToString();
        // Clearing first keeps a single save slot: a save for any scenario replaces the previous
        // entry in memory and in the list file.
        saveFileList.saveFileList.Clear();
        saveFileList.saveFileList.Add(game.gameData.scenarioId, overview);
        SaveFileListProfile listProfile = new SaveFileListProfile();
        listProfile.saveFileList = new Dictionary<string, SaveOverviewProfile>();
        listProfile.saveFileList.Add(overview.scenarioId, overview);
        WriteFile(SAVE_LIST_FILE, listProfile);
        Log.Debug("保存游戏 " + GetPath(SAVE_FILE));
    }

    /// <summary>
    /// Copies one country's runtime state into string form; when buffs is null an empty buff list
    /// is saved.
    /// </summary>
    private SaveCountryProfile ToCountryProfile(CountryModel country)
    {
        SaveCountryProfile c = new SaveCountryProfile();
        c.typeId = country.typeId.ToString();
        c.isDestroyed = country.isDestroyed.ToString();
        c.isCounter = country.isCounter.ToString();
        c.features = country.features.ConvertAll(id => id.ToString());
        c.buffs = new List<SaveBuffProfile>();
        if (country.buffs != null)
        {
            foreach (BuffModel buff in country.buffs)
            {
                SaveBuffProfile b = new SaveBuffProfile();
                b.countryId = country.typeId.ToString();
                b.buffType = buff.buffType.ToString();
                // Only the first two args are saved, so each buff's args must have at least two
                // entries.
                b.args = new string[] { buff.args[0].ToString(), buff.args[1].ToString() };
                b.finishTime = buff.finishTime.ToString();
                b.spyDesc = buff.spyDesc;
                b.spyIcon = buff.spyIcon;
                b.featureList = buff.featureList.ConvertAll(id => id.ToString());
                c.buffs.Add(b);
            }
        }
        c.stability = country.stability.ToString();
        c.attention = country.attention.ToString();
        c.resistanceValue = new Dictionary<string, string>();
        foreach (var pair in country.resistanceValue)
        {
            c.resistanceValue.Add(pair.Key.ToString(), pair.Value.ToString());
        }
        c.resistancePercent = new Dictionary<string, string>();
        foreach (var pair in country.resistancePercent)
        {
            c.resistancePercent.Add(pair.Key.ToString(), pair.Value.ToString());
        }
        c.maxStabilityValue = country.maxStabilityValue.ToString();
        c.maxStabilityPercent = country.maxStabilityPercent.ToString();
        c.stabilityDamageValue = country.stabilityDamageValue.ToString();
        c.stabilityDamagePercent = country.stabilityDamagePercent.ToString();
        c.attentionRecoveryValue = country.attentionRecoveryValue.ToString();
        c.attentionRecoveryPercent = country.attentionRecoveryPercent.ToString();
        c.maxAttentionPlusValue = country.maxAttentionPlusValue.ToString();
        c.maxAttentionPlusPercent = country.maxAttentionPlusPercent.ToString();
        c.minAttentionPlusValue = country.minAttentionPlusValue.ToString();
        c.minAttentionPlusPercent = country.minAttentionPlusPercent.ToString();
        c.counterPlusValue = country.counterPlusValue.ToString();
        c.counterPlusPercent = country.counterPlusPercent.ToString();
        // Wrapping in List<float> allows ConvertAll on whatever float collection the model holds.
        c.skillSeriesPlusValue = new List<float>(country.skillSeriesPlusValue).ConvertAll(v => v.ToString());
        c.skillSeriesPlusPercent = new List<float>(country.skillSeriesPlusPercent).ConvertAll(v => v.ToString());
        return c;
    }

    public SaveProfile LoadData()
    {
        // File.ReadAllText throws when no save file exists; SceneLogin offers continue only while
        // saveFileList is non-empty.
        return JsonMapper.ToObject<SaveProfile>(ReadFile(SAVE_FILE));
    }

    public void DeleteSaveData()
    {
        // File.Delete does nothing for a missing file, so calling this with no save does not
        // throw.
        File.Delete(GetPath(SAVE_FILE));
        File.Delete(GetPath(SAVE_LIST_FILE));
        saveFileList.saveFileList.Clear();
    }

    /// <summary>
    /// 删除本地所有数据 重新开始
    /// </summary>
    public void ResetLocalData()
    {
        // Order matters: the achievement file is deleted before LoadAchievementData, so that call
        // takes the template branch and rebuilds fresh progress for the new userData.
        DeleteSaveData();
        File.Delete(GetPath(ACHIEVEMENT_FILE));
        gameConfig = new GameConfigModel(GlobalDefine.version.ToString());
        SaveGameConfigData(gameConfig);
        userData = new UserModel();
        SaveUserData(userData);
        LoadAchievementData();
    }
}
