/*
 * Models one building skill, covering its unlock state, gold cost and cooldown. Skills are built
 * either fresh from a template or from a save profile. In both cases a 0.5-second timer repeatedly
 * calls CheckCd, which clears the cooldown once game time passes cdFinishTime. UnLockSkill spends
 * action points once. ActionToCountry checks gold and cooldown, then opens a shot panel chosen by
 * group. CompareTo and SkillComparer both order skills enabled-first, then by group, then by
 * typeId.
 */
using System;
using System.Collections.Generic;

public class SkillModel : ModelBase, IComparable
{
    private uint            _group;         //技能种类
    private uint            _enableCost;    //解锁消耗
    private bool            _isEnabled;     //是否已经解锁
    private float           _cdFinishTime;  //下次cd结束的时间
    private bool            _isCd;          //是否正处于技能cd中

    private SkillTemplate   _templateData;  //技能表模版信息

    public BuildingModel    building;       //技能所属建筑

    private Timer           timer;

    public SkillModel(BuildingModel building, SkillTemplate template, uint unlockPoint, uint groupId)
    {
        _templateData = template;
        _enableCost = unlockPoint;
        _cdFinishTime = 0;
        _isEnabled = false;
        _isCd = false;
        _group = groupId;
        this.building = building;
        // The timer is kept for the whole life of the skill, even while no cooldown is running.
        // CheckCd does nothing until game time reaches the finish time.
        timer = new Timer(OnTimer, 0.5f);
    }

    public SkillModel(BuildingModel building, SaveSkillProfile profile, uint unlockPoint, uint groupId)
    {
        // The template comes from the global skill table by saved type id. Unlike the history
        // model, it does not depend on the level.
        _templateData   = DBMgr.instance.skillTemplates[uint.Parse(profile.typeId)];
        _enableCost     = unlockPoint;
        _cdFinishTime   = float.Parse(profile.cdFinishTime);
        _isEnabled      = bool.Parse(profile.isEnabled);
        _isCd           = bool.Parse(profile.isCd);
        _group          = groupId;
        this.building = building;
        timer = new Timer(OnTimer, 0.5f);
    }

    /*********************************************Getter&Setter*************************************************/
    public uint group
    {
        get
        {
            return _group;
        }
    }

    public uint enableCost
    {
        get
        {
            return _enableCost;
        }
    }

    public bool isEnabled
    {
        get
        {
            return _isEnabled;
        }
    }

    public float cdFinishTime
    {
        set
        {
            _cdFinishTime = value;
        }
        get
        {
            return _cdFinishTime;
        }
    }

    public bool isCd
    {
        set
        {
            _isCd = value;
        }
        get
        {
            return _isCd;
        }
    }

    public SkillTemplate templateData
    {
        get
        {
            return _templateData;
        }
    }
    /*********************************************Getter&Setter*************************************************/

    /// <summary>
    /// 检查cd状态。 游戏时间超过技能cd时间时取消cd状态
    /// </summary>
    public void CheckCd()
    {
        // A finish time of 0 means no cooldown, so this check always passes once game time is
        // non-negative.
        if (GameMgr.instance.gameData.gameTime >= _cdFinishTime)
        {
            _isCd = false;
            _cdFinishTime = 0;
        }
    }

    /// <summary>
    /// 使用技能时 调用该函数
    /// </summary>
    /// <param name="tarCountry">目标国家对象</param>
    public bool ActionToCountry(CountryModel tarCountry)
    {
        // Gold is only checked here, and neither gold nor cooldown is changed by this method.
        if (GameMgr.instance.playerData.gold < templateData.skillCost)     //判断 是否有足够的技能
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_CITY_TIPS_LACK_GOLD"), 0.7f);
            Log.Warning("金币不够 需要：" + templateData.skillCost + " 拥有：" + GameMgr.instance.playerData.gold);
            return false;
        }

        // This reads the stored finish time directly rather than isCd, so a cooldown that has run
        // out counts as ready even before the next timer tick clears it.
        if (GameMgr.instance.gameData.gameTime < cdFinishTime)             //是否在cd中
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_CITY_TIPS_SKILLCD"), 0.7f);
            Log.Warning("cd中 完成时间：" + cdFinishTime + " 当前时间：" + GameMgr.instance.gameData.gameTime);
            return false;
        }

        bool extraEffect;
        // CheckPlusResult always runs first. The extra effect is shown only the first time a given
        // typeId qualifies, because its id is then added to skillSpecialShow and later uses get
        // false.
        if (tarCountry.CheckPlusResult(this) && !PanelCity.instance.skillSpecialShow.Contains(templateData.typeId))
        {
            extraEffect = true;
            PanelCity.instance.skillSpecialShow.Add(templateData.typeId);
        }
        else
        {
            extraEffect = false;
        }

        PanelCity.instance.isUsingSkill = true;
        // Groups 1, 2 and 3 pick the blue, yellow and red shot panels. Any other group opens no
        // panel, yet isUsingSkill is still set and true is returned.
        if (group == 1)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelShotBlue, extraEffect, this, tarCountry);
        }
        else if (group == 2)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelShotYellow, extraEffect, this, tarCountry);
        }
        else if (group == 3)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelShotRed, extraEffect, this, tarCountry);
        }

        return true;
    }

   

    public void OnTimer()
    {
        CheckCd();
    }

    public bool UnLockSkill()
    {
        if(isEnabled)
        {
            Log.Warning("该技能已经激活");
            return false;
        }

        // enableCost is compared as a uint with actionPoint, so the subtraction below only happens
        // when there are enough points.
        if(GameMgr.instance.playerData.actionPoint < enableCost)
        {
            Log.Warning("点数不足 需要：" + enableCost + " 拥有：" + GameMgr.instance.playerData.actionPoint);
            return false;
        }
        _isEnabled = true;
        GameMgr.instance.playerData.actionPoint -= enableCost;
        return true;
    }

    public int CompareTo(object obj)
    {
        SkillModel skill = obj as SkillModel;
        if(templateData.typeId == 70000)
        {
            if(skill.templateData.typeId == 70001)
            {
                Log.Debug("sdfasdf ");
            }
        }

        // Enabled skills sort before disabled ones. Within each state, the order is by group and
        // then by typeId.
        if (this.isEnabled && !skill.isEnabled)
        {
            return -1;
        }
        else if (!this.isEnabled && skill.isEnabled)
        {
            return 1;
        }
        else if (this.isEnabled && skill.isEnabled)
        {
            if (group < skill.group)
            {
                return -1;
            }
            else if (group > skill.group)
            {
                return 1;
            }
            else
            {
                // Equal typeIds give -1 rather than 0, so two skills are never reported as equal.
                if (templateData.typeId <= skill.templateData.typeId)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
        else
        {
            if (group < skill.group)
            {
                return -1;
            }
            else if (group > skill.group)
            {
                return 1;
            }
            else
            {
                if (templateData.typeId <= skill.templateData.typeId)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

    }
}

/// <summary>
/// Gives the same enabled, group, typeId ordering as CompareTo, but returns 0 when both group and
/// typeId match.
/// </summary>
public class SkillComparer : IComparer<SkillModel>
{
    public int Compare(SkillModel obj1, SkillModel obj2)
    {
        if (obj1.isEnabled && !obj2.isEnabled)
        {
            return -1;
        }
        else if (!obj1.isEnabled && obj2.isEnabled)
        {
            return 1;
        }
        else if(obj1.group != obj2.group)
        {
            // The uint subtraction wraps and the cast brings it back to a signed difference.
            // Example: groups 1 and 3 give 4294967294, which the unchecked cast turns into -2.
            return (int)(obj1.group - obj2.group);
        }
        else
        {
            return (int)(obj1.templateData.typeId - obj2.templateData.typeId);
        }
    }
}
