/// <summary>
/// Tracks one historical event from a template, together with its cooldown. OnTrigger applies the
/// template's result to the country named in the template and marks the event as cooling down. With
/// a positive cd it also sets the finish time from the current game time and starts a timer at
/// GlobalDefine.TIMER_INTERVAL_5S. Each tick compares the game time with that finish time, and once
/// it is reached the cooldown is cleared and the timer is destroyed.
/// </summary>
public class HistoryModel : ModelBase
{
    private HistoryTemplate _templateData;      //历史模版数据

    private bool    _isCd;                          //是否正在cd中
    private float   _cdFinishTime;                  //cd结束时间
    private Timer   timer;                          //计时器

    public HistoryModel(HistoryTemplate template)
    {
        _templateData   = template;
        _isCd           = false;
        _cdFinishTime   = 0;
    }

    public HistoryModel(SaveHistoryDataProfile data)
    {
        // Looks up the template first by the current game level, then by the saved type id.
        _templateData = DBMgr.instance.mScenarioData.mHistoryTemplates[GameMgr.instance.gameData.level][uint.Parse(data.typeId)];
        _isCd   = bool.Parse(data.isCd);
        if (_isCd)
        {
            // A saved cooldown starts polling again. The finish time it is compared against is
            // read from the profile on the next line.
            AddTimer();
        }
        _cdFinishTime = float.Parse(data.cdFinishTime);
    }

    public bool isCd
    {
        get
        {
            return _isCd;
        }
    }

    public float cdFinishTime
    {
        get
        {
            return _cdFinishTime;
        }
    }

    public HistoryTemplate templateData
    {
        get
        {
            return _templateData;
        }
    }

    public void OnTrigger()
    {
        GameMgr.instance.mCountryList[templateData.country].AddResult(templateData);
        _isCd = true;

        // When cd is zero or below, no timer starts, so the shown code leaves isCd true after the
        // trigger.
        if (templateData.cd > 0)
        {
            // Example: game time 120 plus cd 30 gives 150. The first tick at or after 150 ends the
            // cooldown.
            _cdFinishTime = GameMgr.instance.gameData.gameTime + templateData.cd;
            AddTimer();
            if(templateData.country == 30010)
            { 
                Log.Debug("Trigger !!!!! cd finish time = " + cdFinishTime + " game time = " + GameMgr.instance.gameData.gameTime);
            }
        }
    }

    private void AddTimer()
    {
        timer = new Timer(OnTimer, GlobalDefine.TIMER_INTERVAL_5S);
    }

    private void StopTimer()
    {
        if (timer != null)
        {
            timer.Destroy();
            timer = null;
        }
    }

    private void OnTimer()
    {
        if(GameMgr.instance.gameData.gameTime >= _cdFinishTime)
        {
            _isCd = false;
            _cdFinishTime = 0;
            StopTimer();
        }
    }
    
    private void Destroy()
    {
        StopTimer();
    }
}
