/*
 * Holds one group of history events that share a type and polling interval, and on each timer tick
 * picks which of them to fire through HistoryMgr.instance.GenerateHistory. A pool is built either
 * from fresh events, which can hand the pool to HistoryMgr for a first trigger, or from a saved
 * profile, which starts the rollCd timer at once. TriggerHistory branches on type: Normal fires
 * one weighted-random event, while Group, OnTime and Destroy fire every eligible one. An event is
 * eligible only if its country is a key in GameMgr.instance.mCountryList, that country is not
 * destroyed and the event's isCd is false.
 */
using System.Collections.Generic;

public class HistoryPoolModel : ModelBase
{
    public List<HistoryModel> historyData;                          //事件数据
    public float rollCd;                                            //轮询cd
    public ENUMS.HistoryType type;
    public uint groupId;

    private Timer timer;                                            //计时器

    public HistoryPoolModel(uint group, List<HistoryModel> events, bool isAuto)
    {
        if (events == null || events.Count == 0)
        {
            Log.Error("事件池为空！！ eventId=" + group);
        }
       
        historyData = events;
        groupId = group;
        // rollCd and type come from the first event only, so every event in the pool runs on that
        // event's interval and type.
        rollCd = events[0].templateData.rollCd;
        type = events[0].templateData.type;
        if(isAuto)
        {
            HistoryMgr.instance.FirstTrigger(this);
        }
    }

    public HistoryPoolModel(SaveHistoryPoolProfile data)
    {
        // uint.Parse throws if the saved groupId is not a plain unsigned number.
        groupId = uint.Parse(data.groupId);
        historyData = new List<HistoryModel>();
        foreach (SaveHistoryDataProfile profile in data.historyData)
        {
            historyData.Add(new HistoryModel(profile));
        }
        
        rollCd = historyData[0].templateData.rollCd;
        type = historyData[0].templateData.type;
        // A restored pool skips the one-second first trigger and goes straight to the rollCd
        // interval.
        timer = new Timer(OnTimer, rollCd);
    }

    public void FirstTrigger()
    {
        // The first firing comes one second after this call; OnTimerFirst then replaces this timer
        // with one on rollCd.
        timer = new Timer(OnTimerFirst, GlobalDefine.TIMER_INTERVAL_1S);
    }

    public void OnTimerFirst()
    {
        TriggerHistory(true);
        // The one-second timer is destroyed before it is replaced, so it is not left running
        // beside the rollCd timer.
        timer.Destroy();
        timer = new Timer(OnTimer, rollCd);
    }

    public void OnTimer()
    {
        TriggerHistory(true);
    }

    public void TriggerHistory(bool isShowMail)
    {
        if (type == ENUMS.HistoryType.HistoryType_Normal)
        {
            TriggerNormalHistory(isShowMail);
        }
        else if (type == ENUMS.HistoryType.HistoryType_Group)
        {
            TriggerGroupHistory(isShowMail);
        }
        else if (type == ENUMS.HistoryType.HistoryType_OnTime)
        {
            TriggerOnTimeHistory(isShowMail);
        }
        else if (type == ENUMS.HistoryType.HistoryType_Destroy)
        {
            TriggerDestroyHistory(isShowMail);
        }
        else
        {
            Log.Error("不存在的事件类型 !! type=    " + type);
        }
    }
    
    public void Destroy()
    {
        // For a pool built from events, timer stays null until FirstTrigger runs, hence the check.
        if(timer != null)
            timer.Destroy();
    }
    
    private void TriggerNormalHistory(bool isShowMail)
    {
        int all_weight_plus = 0;
        int temp_weight_plus = 0;

        List<int> selectableIndexList = new List<int>();
        List<int> weightPlus = new List<int>();

        //从事件池中取出 符合 条件的所有事件
        for (int i = 0; i < historyData.Count; i++)
        {
            // Events whose country is absent are skipped before the indexer, which would otherwise
            // throw KeyNotFoundException.
            if (!GameMgr.instance.mCountryList.ContainsKey(historyData[i].templateData.country))
                continue;
            if (!GameMgr.instance.mCountryList[historyData[i].templateData.country].isDestroyed && !historyData[i].isCd)
            {
                selectableIndexList.Add(i);
                all_weight_plus += historyData[i].templateData.weight;
                // weightPlus holds running totals: weights 3, 5 and 2 give 3, 8 and 10.
                weightPlus.Add(all_weight_plus);
            }
        }

        //通过权重随机出符合条件的事件
        int randomValue = UnityEngine.Random.Range(0, all_weight_plus);
        // The first running total above the roll wins: with totals 3, 8 and 10 the roll is 0 to 9,
        // and a roll of 5 passes 3 and stops at 8, choosing the second event. A zero-weight event
        // adds nothing to the total, so it is never chosen.
        for (int i = 0; i < selectableIndexList.Count; i++)
        {
            if(randomValue < weightPlus[i])
            {
                if (!historyData[selectableIndexList[i]].isCd)
                {
                    bool isShow = true;
                    // A mailDesc of "0" suppresses the mail for this event even when isShowMail is
                    // true.
                    if (historyData[selectableIndexList[i]].templateData.mailDesc == "0")
                    {
                        isShow = false;
                    }

                    HistoryMgr.instance.GenerateHistory(historyData[selectableIndexList[i]], isShow && isShowMail);   //随机到符合条件的事件之后直接出结算面板
                }
                return;
            }
        }

        // Reached only when there were no candidates, because with candidates the roll is always
        // below the last total.
        Log.Warning("没有任何事件被触发！！ group = " + groupId);
    }

    public void TriggerGroupHistory(bool isShowMail)
    {
        for (int i = 0; i < historyData.Count; i++)           //有符合条件的立刻出结算面板
        {
            if (!GameMgr.instance.mCountryList.ContainsKey(historyData[i].templateData.country))
                continue;
            if (!historyData[i].isCd)
            {
                if (!GameMgr.instance.mCountryList[historyData[i].templateData.country].isDestroyed)
                {
                    bool isShow = true;
                    if (historyData[i].templateData.mailDesc == "0")
                    {
                        isShow = false;
                    }

                    HistoryMgr.instance.GenerateHistory(historyData[i], isShowMail && isShow);
                    // Clearing the flag after the first generated event means that only the first
                    // event per tick can carry mail, even when that event's own mailDesc is "0".
                    isShowMail = false;
                }
            }
        }
    }

    private void TriggerOnTimeHistory(bool isShowMail)
    {
        for (int i = 0; i < historyData.Count; i++)           //有符合条件的立刻出结算面板
        {
            if (!GameMgr.instance.mCountryList.ContainsKey(historyData[i].templateData.country))
                continue;
            if (!historyData[i].isCd)
            {
                if (!GameMgr.instance.mCountryList[historyData[i].templateData.country].isDestroyed)
                {
                    // OnTime events also wait until gameData.gameTime reaches their triggerEra,
                    // and each one that passes keeps the caller's isShowMail.
                    if (GameMgr.instance.gameData.gameTime >= historyData[i].templateData.triggerEra)
                    {
                        bool isShow = true;
                        if (historyData[i].templateData.mailDesc == "0")
                        {
                            isShow = false;
                        }

                        HistoryMgr.instance.GenerateHistory(historyData[i], isShowMail && isShow);
                    }
                }
            }
        }
    }

    public void TriggerDestroyHistory(bool isShowMail)
    {
        for (int i = 0; i < historyData.Count; i++)           //有符合条件的立刻出结算面板
        {
            if (!GameMgr.instance.mCountryList.ContainsKey(historyData[i].templateData.country))
                continue;
            if (!historyData[i].isCd)
            {
                if (!GameMgr.instance.mCountryList[historyData[i].templateData.country].isDestroyed)
                {
                    bool isShow = true;
                    if (historyData[i].templateData.mailDesc == "0")
                    {
                        isShow = false;
                    }

                    // Unlike the group case, every eligible event here keeps the caller's
                    // isShowMail.
                    HistoryMgr.instance.GenerateHistory(historyData[i], isShowMail && isShow);
                }
            }
        }
    }
}
