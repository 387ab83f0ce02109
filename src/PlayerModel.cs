/*
 * Keeps the player's buildings, gold, action points, stability and the counter that drains it,
 * plus the order in which countries were destroyed. A one-second timer adds goldProduce to gold
 * and subtracts counter from stability on each tick, and it shows the lose panel when stability
 * reaches zero. CounterCountry raises counter, while DestroyCountry lowers it, records the country
 * and grants action points. The gold and actionPoint setters raise ValueUpdateEvent with the old
 * and new values.
 */
using System.Collections.Generic;

public class PlayerModel : ModelBase
{
    private List<BuildingModel> _buildingList;      //建筑列表
    private float   _gold;                          //当前拥有金币
    private uint    _actionPoint;                   //当前拥有操作点
    private float   _stability;                     //当前稳定度
    private float   _counter;                       //当前稳定惩罚
    private float   _goldProduce;                   //金币产出
    private Dictionary<float, CountryModel> _progress;   //进度  记录国家被击败的顺序和时间

    private Timer   _timer;                         //计时器

    public PlayerModel(List<uint> availableBuildings)
    {
        _buildingList = new List<BuildingModel>();
        foreach (uint buildingId in availableBuildings)
        {
            _buildingList.Add(new BuildingModel(DBMgr.instance.buildingTemplates[buildingId]));
        }

        // Initial gold and gold production are both indexed by gameData.level, so each array needs
        // an entry for that level.
        _gold = DBMgr.instance.mScenarioData.mScenarioTemplate.initGold[GameMgr.instance.gameData.level];
        _goldProduce = DBMgr.instance.mScenarioData.mScenarioTemplate.goldProduce[GameMgr.instance.gameData.level];
        _actionPoint = DBMgr.instance.mScenarioData.mScenarioTemplate.pointDefault;
        _stability = DBMgr.instance.mScenarioData.mScenarioTemplate.cultComplete;
        _counter = 0;
        _progress = new Dictionary<float, CountryModel>();

        _timer = new Timer(OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
    }

    /// <summary>
    /// Only starts the timer; every other field keeps its default until it is assigned through the
    /// setters.
    /// </summary>
    public PlayerModel()
    {
        _timer = new Timer(OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
    }

    /*********************************************Getter&Setter*************************************************/
    public List<BuildingModel> buildingList
    {
        set
        {
            _buildingList = value;
        }
        get
        {
            return _buildingList;
        }
    }

    public float gold
    {
        set
        {
            // The event fires before the field changes, so a handler that reads gold still sees
            // the old value; the args carry both values.
            DispatchValueUpdateEvent(EventMessage.Event_Gold_Change, _gold, value);
            _gold = value;
        }
        get
        {
            return _gold;
        }
    }

    public uint actionPoint
    {
        set
        {
            DispatchValueUpdateEvent(EventMessage.Event_Point_Change, _actionPoint, value);
            _actionPoint = value;
        }
        get
        {
            return _actionPoint;
        }
    }

    public float stability
    {
        set
        {
            _stability = value;
        }
        get
        {
            return _stability;
        }
    }

    public float counter
    {
        set
        {
            // Clamped at zero: setting -3 stores 0, so OnTimer can never raise stability through a
            // negative counter.
            _counter = UnityEngine.Mathf.Max(value, 0);
        }
        get
        {
            return _counter;
        }
    }

    public float goldProduce
    {
        set
        {
            _goldProduce = value;
        }

        get
        {
            return _goldProduce;
        }
    }

    public Dictionary<float, CountryModel> progress
    {
        set
        {
            _progress = value;
        }
        get
        {
            return _progress;
        }
    }
    /*********************************************Getter&Setter*************************************************/

    public List<SkillModel> GetAvailableSkills()
    {
        // Builds a new flat list on each call, ordered by building and then by each building's
        // skills.
        List<SkillModel> returnList = new List<SkillModel>();
        foreach (BuildingModel building in buildingList)
        {
            foreach (SkillModel skill in building.skillList)
            {
                returnList.Add(skill);
            }
        }
        return returnList;
    }

    public void OnTimer()
    {
        // Scaled by the timer interval: goldProduce 2 with a one-second interval adds 2 gold per
        // tick, and each addition raises Event_Gold_Change.
        gold += goldProduce * _timer.interval;

        stability -= counter * _timer.interval;
        if (stability <= 0)                 //游戏失败
        {
            stability = 0;
            PanelMgr.Instance.ShowPanel(PanelType.PanelLose);
        }
    }

    public void DestroyCountry(CountryModel country)
    {
        // progress is keyed by gameTime, so Dictionary.Add throws if two countries are recorded at
        // the same game time.
        progress.Add(GameMgr.instance.gameData.gameTime, country);
        if (country.isCounter)
        {
            counter -= country.templateData.counter[GameMgr.instance.gameData.level];
            MapMgr.instance.HideCountryAlarm(country);
            // The setter clamps at zero, so subtracting more than remains also lands here and
            // restores the fog and home music.
            if (counter == 0)
            {
                SceneHome.instance.ShowFog();
                SoundMgr.instance.PlayBgm("bgm_home");
                SoundMgr.instance.StopClip(SceneHome.instance.gameObject);
                SoundMgr.instance.StopClip(SceneHome.instance.skinTransform.gameObject);
            }
        }
        
        // Destroying the last country in mCountryList grants no action points.
        if (progress.Count == GameMgr.instance.mCountryList.Count)
            return;

        // pointKill is indexed by kill order: the first destroyed country gives pointKill[0], the
        // second gives pointKill[1].
        actionPoint += DBMgr.instance.mScenarioData.mScenarioTemplate.pointKill[progress.Count - 1];
    }

    public void CounterCountry(CountryModel country)
    {
        // Adds the same per-level amount that DestroyCountry subtracts when the country's
        // isCounter is set.
        counter += country.templateData.counter[GameMgr.instance.gameData.level];
    }
}
