/*
 * Holds the game's history events. It groups event templates by phase, builds trigger pools from
 * them, and turns triggered events into mail entries for the home scene. InitHistoryData must run
 * first, because every Generate*Pools method reads the dictionaries it fills. Action pools come
 * from the current phase key, destroy pools from phase + 100, and the on-time pool from phase 0.
 * OnDestroyCountry fires the destroy pools, posts the destroy mail and the ally mail, and then
 * rebuilds both pool lists for the current game phase.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ENUMS;
using UnityEngine;
using Random = UnityEngine.Random;


public class HistoryMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the instance property returns null until this component has woken. If
    /// several instances exist, the last one to wake replaces the others.
    /// </summary>
    static HistoryMgr _instance;

    //历史阶段对应的事件列表
    public Dictionary<uint, List<HistoryModel>> mPhaseHistoryModels;
    
    /// <summary>
    /// Destroy-type templates keyed by their phase field, which allows one template per phase.
    /// OnDestroyCountry looks up phase + 99 for the destroy mail and key 0 for the ally mail.
    /// </summary>
    public Dictionary<uint, HistoryModel> mCountryDestroyModelList;

    //当前的action池
    [NonSerialized] public List<HistoryPoolModel> curActionHistoryPools;

    //当前的destroy池
    [NonSerialized] public List<HistoryPoolModel> curDestroyHistoryPools;

    //当前的定时池
    [NonSerialized] public HistoryPoolModel curOnTimeHistoryPool;

    private int randomIndex = 0;

    /// <summary>
    /// Mail entries for the UI. Each Generate*History method appends one here when isShowMail
    /// passes its check, and nothing shown removes them.
    /// </summary>
    public List<HistorySimpleElement> historyElementList;

    public static HistoryMgr instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
        historyElementList = new List<HistorySimpleElement>();
    }

    /// <summary>
    /// Builds everything from template data for a new game. Action pools start at phase 1 and
    /// destroy pools at 101, following the phase + 100 rule for destroy keys.
    /// </summary>
    public void InitHistoryData(List<HistoryModel> data)
    {
        mPhaseHistoryModels = new Dictionary<uint, List<HistoryModel>>();
        //初始化当前的action池
        curActionHistoryPools = new List<HistoryPoolModel>();
        //初始化当前的destroy池
        curDestroyHistoryPools = new List<HistoryPoolModel>();
        mCountryDestroyModelList = new Dictionary<uint, HistoryModel>();

        foreach (var model in data)
        {
            //在这里把阶段相同的事件放到同一个list里面
            if (model.templateData.type == ENUMS.HistoryType.HistoryType_Destroy)
            {
                // Dictionary.Add throws ArgumentException if two destroy templates share a phase.
                mCountryDestroyModelList.Add(model.templateData.phase, model);
            }
            else
            {
                if (!mPhaseHistoryModels.ContainsKey(model.templateData.phase))
                {
                    List<HistoryModel> list = new List<HistoryModel>();
                    mPhaseHistoryModels.Add(model.templateData.phase, list);
                    list.Add(model);
                }
                else
                {
                    mPhaseHistoryModels[model.templateData.phase].Add(model);
                }
            }
        }

        // This must follow the grouping loop, which fills the dictionaries these calls read. The
        // pool lists were just recreated, so the Destroy loops inside have nothing to tear down.
        GenerateActionPools(1);
        GenerateDestroyPools(101);
        GenerateOnTimeHistoryPool();
    }

    /// <summary>
    /// Restore path. Action pools come from the saved profile instead of the templates, while
    /// destroy pools are regenerated from the current phase, so phase 3 gives key 103.
    /// </summary>
    public void InitHistoryData(List<HistoryModel> data, SaveHistoryProfile profile)
    {
        mPhaseHistoryModels = new Dictionary<uint, List<HistoryModel>>();
        //初始化当前的action池
        curActionHistoryPools = new List<HistoryPoolModel>();
        //初始化当前的destroy池
        curDestroyHistoryPools = new List<HistoryPoolModel>();
        mCountryDestroyModelList = new Dictionary<uint, HistoryModel>();

        foreach (var model in data)
        {
            //在这里把阶段相同的事件放到同一个list里面
            if (model.templateData.type == ENUMS.HistoryType.HistoryType_Destroy)
            {
                mCountryDestroyModelList.Add(model.templateData.phase, model);
            }
            else
            {
                if (!mPhaseHistoryModels.ContainsKey(model.templateData.phase))
                {
                    List<HistoryModel> list = new List<HistoryModel>();
                    mPhaseHistoryModels.Add(model.templateData.phase, list);
                    list.Add(model);
                }
                else
                {
                    mPhaseHistoryModels[model.templateData.phase].Add(model);
                }
            }
        }

        // The profile overload only appends, so it relies on the list having been reset a few
        // lines above.
        GenerateActionPools(profile);
        GenerateDestroyPools((uint) (GameMgr.instance.gameData.phase + 100));
        GenerateOnTimeHistoryPool();
    }

    /// <summary>
    /// OnTrigger runs only when the template names a country (non-zero) and that country is not
    /// destroyed. Country-0 events never trigger but can still post mail.
    /// </summary>
    public void GenerateHistory(HistoryModel data, bool isShowMail)
    {
        Log.Debug("触发事件 phase= " + data.templateData.phase + " type=" + data.templateData.type + " eventId=" +
                  data.templateData.eventId + " country= " + data.templateData.country);

        if (data.templateData.country != 0)
        {
            if (!GameMgr.instance.mCountryList[data.templateData.country].isDestroyed)
            {
                data.OnTrigger();
            }
        }

        if (isShowMail)
        {
            historyElementList.Add(new HistorySimpleElement(data));
            // 显示手机提醒
            SceneHome.instance.CreateMailAni();
        }
    }

    public void GenerateDestroyHistoryAlly(CountryModel country, HistoryModel data, bool isShowMail)
    {
        Log.Debug("触发事件 phase= " + data.templateData.phase + " type=" + data.templateData.type + " eventId=" +
                  data.templateData.eventId + " country= " + data.templateData.country);
        HistoryTriggerStruct info = new HistoryTriggerStruct();
        info.countryName = country.templateData.name;
        info.countryIcon = country.templateData.image;
        info.historyIcon = data.templateData.icon;
        info.gameCountryId = country.templateData.typeId;
        // Turning "%s" into "%%" and splitting on '%' breaks "A%sB" into ["A", "", "B"], so
        // indices 0 and 2 wrap the country name. The text needs exactly one "%s" and no other '%';
        // otherwise index 2 is missing and the code throws or gets the wrong part.
        var tempTitle = data.templateData.tittle.Replace("%s", "%%").Split('%');
        var tempDesc = data.templateData.mailDesc.Replace("%s", "%%").Split('%');
        
        var title = tempTitle[0] + country.templateData.name + tempTitle[2];
        info.historyName = title;
        info.title = title;
        info.desc = tempDesc[0] + country.templateData.name + tempDesc[2];
        // Type 0 marks this ally mail, and GenerateDestroyHistory sets type 1.
        info.type = 0;

        info.countryIconList = new List<string>();
        info.countryNameList = new List<string>();

        // The ally list is picked by the current game level. Only allies that are not destroyed
        // get a name and icon.
        foreach (var id in country.templateData.allyList[GameMgr.instance.gameData.level])
        {
            if (!GameMgr.instance.mCountryList[id].isDestroyed)
            {
                info.countryNameList.Add(GameMgr.instance.mCountryList[id].templateData.name);
                info.countryIconList.Add(GameMgr.instance.mCountryList[id].templateData.image);
            }
        }

        // No mail is posted when every ally is already destroyed, even if isShowMail is true.
        if (isShowMail && info.countryIconList.Count > 0)
        {
            historyElementList.Add(new HistorySimpleElement(info));
            // 显示手机提醒
            SceneHome.instance.CreateMailAni();
        }
    }

    /// <summary>
    /// Unlike the ally version, this uses the template's title and description as they are, with no
    /// country-name substitution.
    /// </summary>
    public void GenerateDestroyHistory(CountryModel country, HistoryModel data, bool isShowMail)
    {
        Log.Debug("触发事件 phase= " + data.templateData.phase + " type=" + data.templateData.type + " eventId=" +
                  data.templateData.typeId + " country= " + data.templateData.country);

        HistoryTriggerStruct info = new HistoryTriggerStruct();
        info.countryName = country.templateData.name;
        info.countryIcon = country.templateData.image;
        info.historyIcon = data.templateData.icon;
        info.gameCountryId = country.templateData.typeId;
        info.historyName = data.templateData.tittle;
        info.title = data.templateData.tittle;
        info.desc = data.templateData.mailDesc;
        
        info.type = 1;

        if (isShowMail)
        {
            historyElementList.Add(new HistorySimpleElement(info));
            // 显示手机提醒
            SceneHome.instance.CreateMailAni();
        }
    }

    public void RemoveElement(HistoryElement element)
    {
    }

    /// <summary>
    /// Only HistoryWinBattle reaches the map, and every other type is ignored.
    /// </summary>
    public void OnHistoryHappen(HistoryType type, HistoryModel data)
    {
        switch (type)
        {
            case HistoryType.HistoryWinBattle:
                MapMgr.instance.CreateHistoryMapElement(type, data);
                break;
        }
    }

    /// <summary>
    /// Tears down and clears the existing action pools, then creates one pool per eventId within
    /// the phase. For example, models with eventIds 5, 5 and 7 give two pools holding two models
    /// and one model. The true flag separates these from the destroy pools, which pass false.
    /// </summary>
    public void GenerateActionPools(uint gamePhase)
    {
        //先删除之前所有的action池
        if (curActionHistoryPools != null)
        {
            for (int i = 0; i < curActionHistoryPools.Count; i++)
            {
                curActionHistoryPools[i].Destroy();
            }

            curActionHistoryPools.Clear();
        }

        // With no templates for this phase, the list is left empty rather than null.
        if (!mPhaseHistoryModels.ContainsKey(gamePhase))
            return;

        Dictionary<uint, List<HistoryModel>> eventModelList = new Dictionary<uint, List<HistoryModel>>();
        foreach (var model in mPhaseHistoryModels[gamePhase])
        {
            if (eventModelList.ContainsKey(model.templateData.eventId))
            {
                eventModelList[model.templateData.eventId].Add(model);
            }
            else
            {
                List<HistoryModel> list = new List<HistoryModel>();
                list.Add(model);
                eventModelList.Add(model.templateData.eventId, list);
            }
        }

        foreach (var pair in eventModelList)
        {
            curActionHistoryPools.Add(new HistoryPoolModel(pair.Key, pair.Value, true));
        }
    }

    /// <summary>
    /// Adds saved pools without clearing first, so callers must pass an already-empty list.
    /// </summary>
    public void GenerateActionPools(SaveHistoryProfile profile)
    {
        //读取action池
        foreach (var poolProfile in profile.curActionHistoryPools)
        {
            curActionHistoryPools.Add(new HistoryPoolModel(poolProfile));
        }
    }

    /// <summary>
    /// Same grouping as GenerateActionPools, but the callers pass phase + 100 keys and the pools
    /// are built with false.
    /// </summary>
    public void GenerateDestroyPools(uint gamePhase)
    {
        //先删除之前所有的destroy池
        if (curDestroyHistoryPools != null)
        {
            for (int i = 0; i < curDestroyHistoryPools.Count; i++)
            {
                curDestroyHistoryPools[i].Destroy();
            }

            curDestroyHistoryPools.Clear();
        }

        if (!mPhaseHistoryModels.ContainsKey(gamePhase))
            return;

        Dictionary<uint, List<HistoryModel>> eventModelList = new Dictionary<uint, List<HistoryModel>>();
        foreach (var model in mPhaseHistoryModels[gamePhase])
        {
            if (eventModelList.ContainsKey(model.templateData.eventId))
            {
                eventModelList[model.templateData.eventId].Add(model);
            }
            else
            {
                List<HistoryModel> list = new List<HistoryModel>();
                list.Add(model);
                eventModelList.Add(model.templateData.eventId, list);
            }
        }

        foreach (var pair in eventModelList)
        {
            curDestroyHistoryPools.Add(new HistoryPoolModel(pair.Key, pair.Value, false));
        }
    }

    /// <summary>
    /// Phase 0 in mPhaseHistoryModels holds the on-time templates. If that key is absent,
    /// curOnTimeHistoryPool keeps its previous value, which is null after a fresh init.
    /// </summary>
    public void GenerateOnTimeHistoryPool()
    {
        if (!mPhaseHistoryModels.ContainsKey(0))
            return;

        List<HistoryModel> list = new List<HistoryModel>();
        foreach (var model in mPhaseHistoryModels[0])
        {
            if (model.templateData.type == ENUMS.HistoryType.HistoryType_OnTime)
            {
                // A zero triggerEra is only logged; the model is still added to the pool.
                if (model.templateData.triggerEra == 0)
                {
                    Log.Error("定时事件 时间=0" + model.templateData.eventId);
                }

                list.Add(model);
            }
        }

        curOnTimeHistoryPool = new HistoryPoolModel(0, list, true);
    }

    /// <summary>
    /// Order matters. Pools fire before they are rebuilt, and the rebuild at the end discards the
    /// fired pools and creates new ones from the templates for the current phase.
    /// </summary>
    public void OnDestroyCountry(CountryModel country)
    {
        //触发当前的destroy事件
        foreach (var pool in curDestroyHistoryPools)
        {
            pool.TriggerHistory(false);
        }

        // The key is phase + 99, so phase 2 looks up destroy template 101.
        if (mCountryDestroyModelList.ContainsKey((uint)(GameMgr.instance.gameData.phase + 100 - 1)))
        {
            GenerateDestroyHistory(country, mCountryDestroyModelList[(uint) (GameMgr.instance.gameData.phase + 100 - 1)],
                true);
        }

        if (country.templateData.allyList[GameMgr.instance.gameData.level].Count > 0)
        {
            // The ally mail always uses the destroy template stored under key 0. The indexer
            // throws KeyNotFoundException if none exists and the country has allies at this level.
            GenerateDestroyHistoryAlly(country, mCountryDestroyModelList[0], true);
        }

        GenerateActionPools((uint) GameMgr.instance.gameData.phase);
        GenerateDestroyPools((uint) (GameMgr.instance.gameData.phase + 100));
    }

    /// <summary>
    /// Passes the call straight to the pool, with no other effect.
    /// </summary>
    public void FirstTrigger(HistoryPoolModel pool)
    {
        pool.FirstTrigger();
    }
}
