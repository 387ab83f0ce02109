/*
 * Holds the player's persistent account data: cash, share flags, daily ad count, scenario scores,
 * completion levels, and unlocked scenarios and buildings. A new user gets its unlocks from the
 * build version. FULL and HD unlock everything, while other versions start with free buildings
 * plus scenario 10000 and that scenario's given buildings. Loading from a profile assigns the
 * fields directly, so restoring does not trigger a save. Every scalar setter saves through DBMgr
 * straight after assigning.
 */
using System;
using System.Collections.Generic;

public class UserModel : ModelBase
{
    private bool _isNewUser;
    private bool _isFacebookShared;
    private bool _isTwitterShared;
    private int _leftAds;
    private int _adsDate;
    private int _cash;                                                          //当前拥有金币
    private Dictionary<uint, int> _scenarioScores;                              //剧本记录
    private Dictionary<uint, int> _scenarioComplete;                            //剧本难度记录
    private List<uint> _unlockScenarios;                                        //已解锁剧本列表
    private List<uint> _unlockBuildings;                                        //已解锁建筑列表
    public Dictionary<uint, Dictionary<uint, AchievementModel>> achievementList;

    public UserModel()
    {
        _cash = 0;
        _scenarioScores = new Dictionary<uint, int>();
        _scenarioComplete = new Dictionary<uint, int>();
        _unlockScenarios = new List<uint>();
        _unlockBuildings = new List<uint>();
        _isNewUser = true;
        // Every building template is unlocked here, whatever its price.
        if (GlobalDefine.version == GameVersion.FULL || GlobalDefine.version == GameVersion.HD)
        {
            foreach (BuildingTemplate template in DBMgr.instance.buildingTemplates.Values)
            {
                _unlockBuildings.Add(template.typeId);
            }
        }
        else
        {
            foreach (BuildingTemplate template in DBMgr.instance.buildingTemplates.Values)
            {
                // A price of 0 marks a building as unlocked from the start.
                if (template.price == 0)
                {
                    _unlockBuildings.Add(template.typeId);
                }
            }
        }

        if(GlobalDefine.version == GameVersion.FULL || GlobalDefine.version == GameVersion.HD)
        {
            foreach (uint scenarioId in DBMgr.instance.scenarioModels.Keys)
            {
                _unlockScenarios.Add(scenarioId);
            }
        }
        else
        {
            // Scenario 10000 is the only scenario unlocked at first. Its given buildings are added
            // next.
            _unlockScenarios.Add(10000);
            foreach(uint building in DBMgr.instance.scenarioModels[10000].mScenarioTemplate.givenBuildings)
            {
                // This skips buildings that were already unlocked as free, so the list holds no
                // duplicates.
                if(!_unlockBuildings.Contains(building))
                {
                    _unlockBuildings.Add(building);
                }
            }
        }
    }

    public UserModel(SaveUserProfile profile)
    {
        _cash = int.Parse(profile.cash);
        _scenarioScores = new Dictionary<uint, int>();
        _scenarioComplete = new Dictionary<uint, int>();
        _unlockScenarios = new List<uint>();
        _unlockBuildings = new List<uint>();
        _isNewUser = bool.Parse(profile.isNewUser);

        // Older profiles may lack the share fields, in which case a null value defaults to false.
        if (profile.isFacebookShared == null)
        {
            _isFacebookShared = false;
        }
        else
        {
            _isFacebookShared = bool.Parse(profile.isFacebookShared);
        }
        
        Log.Debug("isFacebook = " + _isFacebookShared);

        if (profile.isTwitterShared == null)
        {
            _isTwitterShared = false;
        }
        else
        {
            _isTwitterShared = bool.Parse(profile.isTwitterShared);
        }
        Log.Debug("isTwitterShared = " + isTwitterShared);

        if (profile.adsDate == null)
        {
            // Without a stored date, the count starts at 3 for today's day of the month.
            _adsDate = DateTime.Now.Day;
            _leftAds = 3;
        }
        else
        {
            int date = int.Parse(profile.adsDate);
            // Only the day of the month is compared. Example: saved day 14 and today the 15th give
            // 3 ads; saved day 15 keeps the stored leftAds.
            if (DateTime.Now.Day != date)
            {
                _leftAds = 3;
            }
            else
            {
                _leftAds = int.Parse(profile.leftAds);
            }

            // The stored day is moved to today in both branches, so the next load compares against
            // this session's day.
            _adsDate = DateTime.Now.Day;
        }

        Log.Debug("leftAds = " + leftAds);
        Log.Debug("adsDate = " + adsDate);

        // Keys and values are stored as strings and parsed here. A duplicate key would make Add
        // throw.
        foreach (KeyValuePair<string, string> pair in profile.scenarioScores)
        {
            _scenarioScores.Add(uint.Parse(pair.Key), int.Parse(pair.Value));
        }
        foreach (string id in profile.unlockScenarios)
        {
            _unlockScenarios.Add(uint.Parse(id));
        }
        foreach (string id in profile.unlockBuildings)
        {
            _unlockBuildings.Add(uint.Parse(id));
        }
        foreach(KeyValuePair<string, string> pair in profile.scenarioComplete)
        {
            _scenarioComplete.Add(uint.Parse(pair.Key), int.Parse(pair.Value));
        }
    }

    /*********************************************Getter&Setter*************************************************/
    public bool isNewUser
    {
        // Setting any of these scalar properties writes the whole model through SaveUserData.
        set
        {
            _isNewUser = value;
            SaveUserData();
        }
        get
        {
            return _isNewUser;
        }
    }

    public bool isFacebookShared
    {
        set
        {
            _isFacebookShared = value;
            SaveUserData();
        }
        get
        {
            return _isFacebookShared;
        }
    }

    public bool isTwitterShared
    {
        set
        {
            _isTwitterShared = value;
            SaveUserData();
        }
        get
        {
            return _isTwitterShared;
        }
    }

    public int leftAds
    {
        set
        {
            _leftAds = value;
            SaveUserData();
        }
        get
        {
            return _leftAds;
        }
    }

    public int adsDate
    {
        set
        {
            _adsDate = value;
            SaveUserData();
        }
        get
        {
            return _adsDate;
        }
    }

    public int cash
    {
        set
        {
            _cash = value;
            SaveUserData();
        }
        get
        {
            return _cash;
        }
    }

    /// <summary>
    /// The collection getters return the live containers, so changing their contents does not save
    /// by itself; SaveUserData has to be called.
    /// </summary>
    public Dictionary<uint, int> scenarioScores
    {
        get
        {
            return _scenarioScores;
        }
    }

    public Dictionary<uint, int> scenarioComplete
    {
        get
        {
            return _scenarioComplete;
        }
    }

    public List<uint> unlockScenarios
    {
        get
        {
            return _unlockScenarios;
        }
    }

    public List<uint> unlockBuildings
    {
        get
        {
            return _unlockBuildings;
        }
    }
    /*********************************************Getter&Setter*************************************************/

    public void SaveUserData()
    {
        DBMgr.instance.SaveUserData(this);
    }
}
