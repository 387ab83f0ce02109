using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 首页场景 - 游戏的主界面场景
/// 功能包括：地图展示、国家管理、时间控制、资源显示、事件系统等
/// 
/// 主要UI组件：
/// - 资源显示：显示游戏内金币、行动点数
/// - 时间控制系统：包含暂停/正常速度/加速按钮
/// - 进度监控：剩余时间进度条、稳定进度条（危险时闪烁）
/// - 事件系统：显示待处理的游戏事件
/// - 组织按钮：打开组织界面
/// 
/// 所有文字通过DBMgr获取多语言版本
/// </summary>
public class SceneHome : SceneBase
{
    // 单例静态实例
    static SceneHome _instance;
    // 游戏计时器，每秒触发一次更新
    Timer timer;
    // 城市信息面板
    private Transform uiCityInfo;
    // 历史记录列表容器
    private Transform uiHistoryList;
    // 年月显示标签
    private UILabel lblYear;
    // 日显示标签
    private UILabel lblDay;
    // 背景旋转动画1
    private TweenRotation twRoll1;
    // 背景旋转动画2
    private TweenRotation twRoll2;
    private List<Transform> uiCityList;
    // 金币显示标签
    private UILabel lblGold;
    // 积分显示标签
    private UILabel lblPoint;
    // 暂停按钮容器
    private Transform uiBtnPause;
    // 正常速度按钮容器
    private Transform uiBtnNormal;
    // 加速按钮容器
    private Transform uiBtnSpeedUp;
    // 剩余时间进度条
    private UISprite uiTimeProgress;
    // 稳定进度条
    private UISprite uiStabilityProgress;
    // 历史记录数量显示
    private UILabel lblHistoryCount;
    // 城市迷雾
    private Transform uiFog;
    private Transform uiFogAlarm;
    // 左下角信封
    private Transform uiEvent;
    // 暂停提示文字
    private UILabel lblPauseGame;
    // 右上盾牌按钮
    private UISprite sprLogo;
    private Animator animator;
    private GameObject prefabHistoryElement;
    // 稳定进度条动画
    private Tweener twStability;
    // 时间进度条动画
    private Tweener twTime;

    public int historyCount = 0;

    private Tween cityInfoTw;

    public CountryModel curCountry;

    // 被点击的国家索引
    private int clickedCountryIndex;
    // 暂停协程对象
    private Coroutine pauseCoroutine;

    // 历史记录数量提示特效
    private GameObject historyCountEffect;

    #region 单例

    public static SceneHome instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Home/SceneHome");
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        // The instance is set before InitUI, so code reached during setup can already use
        // SceneHome.instance.
        _instance = this;

        InitData();
        InitUI();

        ContinueGuide();
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    void ContinueGuide()
    {
        if (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
        {
            PanelMgr.Instance.panels[PanelType.PanelGuide].DispatchUIClickEvent(EventMessage.Event_ContinueGuide, this.skinTransform.gameObject);
        }
    }

    void InitData()
    {
        // OnTimer refreshes both progress bars once per TIMER_INTERVAL_1S.
        timer = new Timer(OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
    }

    void InitUI()
    {
        Log.Debug("加载地图背景图片");
        // 地图当前数据版本，需要切换资源
        MapMgr.instance.map.RestyleEarthOnScenario("Earth" + GameMgr.instance.gameData.scenarioId);
        MapMgr.instance.ShowMapCountryInfo();

        // A positive counter switches to the counter music and sound at load.
        if(GameMgr.instance.playerData.counter > 0)
        {
            SoundMgr.instance.PlayBgm("bgm_counter");
            SoundMgr.instance.PlayClip(this.skinTransform.gameObject, "sound_counter", 0.5f);
        }
        else
        {
            SoundMgr.instance.PlayBgm("bgm_home");
        }

        animator = skinTransform.GetComponent<Animator>();
        uiCityInfo = skinTransform.Find("AnchorBottom/CityInfo");
        lblYear = skinTransform.Find("PanelSpeed/TimeYearMonth").GetComponent<UILabel>();
        lblDay = skinTransform.Find("PanelSpeed/TimeDay").GetComponent<UILabel>();
        lblGold = skinTransform.Find("PanelSpeed/Gold/Label").GetComponent<UILabel>();
        lblPoint = skinTransform.Find("PanelSpeed/Point/Label").GetComponent<UILabel>();
        lblHistoryCount = skinTransform.Find("PanelEven/Label").GetComponent<UILabel>();
        uiBtnPause = skinTransform.Find("PanelSpeed/BtnPause/BackgroundOn");
        uiBtnNormal = skinTransform.Find("PanelSpeed/BtnNormal/BackgroundOn");
        uiBtnSpeedUp = skinTransform.Find("PanelSpeed/BtnSpeedUp/BackgroundOn");
        twRoll1 = skinTransform.Find("PanelSpeed/Roll1").GetComponent<TweenRotation>();
        twRoll2 = skinTransform.Find("PanelSpeed/Roll2").GetComponent<TweenRotation>();
        uiTimeProgress = skinTransform.Find("PanelTime/Time").GetComponent<UISprite>();
        uiStabilityProgress = skinTransform.Find("PanelComplete/Complete").GetComponent<UISprite>();
        uiFog = skinTransform.Find("Cover");
        uiFogAlarm = skinTransform.Find("Alarm");
        uiEvent = skinTransform.Find("PanelEven");
        lblPauseGame = skinTransform.Find("Label").GetComponent<UILabel>();

        sprLogo = skinTransform.Find("PanelInfo/ScenarioLogo").GetComponent<UISprite>();
        sprLogo.spriteName = DBMgr.instance.mScenarioData.mScenarioTemplate.medal;

        ShowFog();

        // 初始更新各UI
        UpdateGold(GameMgr.instance.playerData.gold);
        UpdatePoint(GameMgr.instance.playerData.actionPoint);
        // Scene load always resumes the game at normal speed and clears the pause display.
        ContinueGame();
        UpdateProgress();

        InitAni();
    }

    void Show()
    {
        animator.SetBool("isShow", true);
    }

    void UpdateProgress()
    {
        // The fill is stability as a share of cultComplete.
        uiStabilityProgress.fillAmount = GameMgr.instance.playerData.stability / DBMgr.instance.mScenarioData.mScenarioTemplate.cultComplete;
        // The null check keeps a single looping yoyo flash running while counter is positive.
        // Without it, every timer tick would stack another tween on the same color.
        if (GameMgr.instance.playerData.counter > 0 && twStability == null)
        {
            Color color;
            ColorUtility.TryParseHtmlString("#451D1DFF", out color);
            twStability = DOTween.To(() => uiStabilityProgress.color, (x) => uiStabilityProgress.color = x, color, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        // Killing the tween and nulling it lets the flash start again later. The color is reset to
        // red because the killed tween may leave it mid-fade.
        if(GameMgr.instance.playerData.counter == 0 && twStability != null)
        {
            twStability.Kill();
            twStability = null;
            uiStabilityProgress.color = Color.red;
        }
    }
    void UpdateLeftTime()
    {
        // The fill is the share of game time still left. For example, finish 3650 and time 1825
        // give 0.5.
        uiTimeProgress.fillAmount = (GameMgr.instance.gameData.gameFinishTime - GameMgr.instance.gameData.gameTime) / GameMgr.instance.gameData.gameFinishTime;
        // Below half the time left, the bar starts one looping red flash; the null check prevents
        // stacking.
        if (uiTimeProgress.fillAmount < 0.5f && twTime == null)
        {
            Color color;
            ColorUtility.TryParseHtmlString("#FF0000FF", out color);
            twTime = DOTween.To(() => uiTimeProgress.color, (x) => uiTimeProgress.color = x, color, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        if (uiTimeProgress.fillAmount >= 0.5f && twTime != null)
        {
            twTime.Kill();
        }
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the handlers from firing on a disabled
    /// scene, or being added twice when it is re-enabled.
    /// </summary>
    void OnEnable()
    {
        MapMgr.instance.map.OnCountryClick += ClickCountry;
        GameMgr.instance.playerData.ValueUpdateEvent += OnReceiveData;
    }

    void OnDisable()
    {
        MapMgr.instance.map.OnCountryClick -= ClickCountry;
        GameMgr.instance.playerData.ValueUpdateEvent -= OnReceiveData;
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Only records which map country was clicked and raises isClickCountry; the panel is opened in
    /// ShowCountry. Any open panel other than the guide blocks the click. Under the guide, phases
    /// below 11 block every country, and phase 11 allows only map index 1.
    /// </summary>
    public void ClickCountry(int index, int regionIndex)
    {
        if (PanelMgr.Instance.panels.Count > 1)
        {
            return;
        }
        if(PanelMgr.Instance.panels.Count == 1 && !PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
        {
            return;
        }
        if (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
        {
            // 第11步中没有点击菲，后续不允许点击国家
            if(((PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide]).phase == 11 && index != 1)
            {
                return;
            }
            if(((PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide]).phase < 11)
            {
                return;
            }
            this.clickedCountryIndex = index;
            MapMgr.instance.isClickCountry = true;
            
        }
        else
        {
            if (TipsMgr.Instance.tips.Count > 0)
            {
                return;
            }
            this.clickedCountryIndex = index;
            MapMgr.instance.isClickCountry = true;
        }
    }

    /// <summary>
    /// Repeats the click gates, because panels, tips or the guide phase may change between the
    /// click and this call. Guide phase 17 also blocks here. A map index with no game country
    /// returns before any gate.
    /// </summary>
    public void ShowCountry()
    {
        if(!MapMgr.instance.mapCountryToGameCountry.ContainsKey(clickedCountryIndex))
        {
            return;
        }
        uint countryId = MapMgr.instance.mapCountryToGameCountry[clickedCountryIndex];

        if (PanelMgr.Instance.panels.Count > 1)
        {
            return;
        }
        if (PanelMgr.Instance.panels.Count == 1 && !PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
        {
            return;
        }
        if (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
        {
            // 第11步中没有点击菲，后续不允许点击国家
            if (((PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide]).phase == 11 && clickedCountryIndex != 1)
            {
                return;
            }
            if (((PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide]).phase == 17)
            {
                return;
            }
            if (((PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide]).phase < 11)
            {
                return;
            }
            // The country blinks even when it is destroyed; only the panel is withheld.
            MapMgr.instance.BlinkCountry(clickedCountryIndex);

            // 已经死亡，不能显示面板
            if (GameMgr.instance.mCountryList[countryId].isDestroyed == true)
            {
                TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_TIPS_COUNTRY_DESTROYED"));
                return;
            }

            PanelMgr.Instance.ShowPanel(PanelType.PanelCity, countryId);
            GameMgr.instance.isOpenPanelCity = true;
            curCountry = GameMgr.instance.mCountryList[countryId];

            MapMgr.instance.FlyToCountry(clickedCountryIndex);
            // Under the guide, this event lets the guide react to the panel having opened. The
            // non-guide branch does not send it.
            DispatchUIClickEvent(EventMessage.Event_ClickUI, skinTransform.gameObject);
            MapMgr.instance.isClickCountry = false;
            

        }
        else
        {
            if(TipsMgr.Instance.tips.Count > 0)
            {
                return;
            }
            MapMgr.instance.BlinkCountry(clickedCountryIndex);

            // 已经死亡，不能显示面板
            if (GameMgr.instance.mCountryList[countryId].isDestroyed == true)
            {
                TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_TIPS_COUNTRY_DESTROYED"));
                return;
            }
            
            PanelMgr.Instance.ShowPanel(PanelType.PanelCity, countryId);
            GameMgr.instance.isOpenPanelCity = true;
            curCountry = GameMgr.instance.mCountryList[countryId];

            MapMgr.instance.FlyToCountry(clickedCountryIndex);

            MapMgr.instance.isClickCountry = false;
        }
    }

    public void ClickCountryDelay(int index, float time)
    {
        StartCoroutine(ClickCountry(index, time));
    }
    /// <summary>
    /// The check runs after the wait, so a panel or tip shown during the delay cancels the open.
    /// Unlike ShowCountry, no guide phase or destroyed check applies here.
    /// </summary>
    public IEnumerator ClickCountry(int index, float time)
    {
        yield return new WaitForSeconds(time);
        if (!MapMgr.instance.mapCountryToGameCountry.ContainsKey(index))
        {
            yield break;
        }
        uint countryId = MapMgr.instance.mapCountryToGameCountry[index];
        if (PanelMgr.Instance.panels.Count == 0 && TipsMgr.Instance.tips.Count == 0)
        {
            MapMgr.instance.BlinkCountry(index);
            PanelMgr.Instance.ShowPanel(PanelType.PanelCity, countryId);
            GameMgr.instance.isOpenPanelCity = true;
            curCountry = GameMgr.instance.mCountryList[countryId];

            MapMgr.instance.FlyToCountry(index);
        }
        yield return null;
    }

    public void MoveToCapital()
    {
        StartCoroutine(Move());
    }
    /// <summary>
    /// A positive counter shows only the alarm. Otherwise the fog shows only while a city panel
    /// exists.
    /// </summary>
    public void ShowFog()
    {
        if (GameMgr.instance.playerData.counter > 0)
        {
            uiFog.gameObject.SetActive(false);
            uiFogAlarm.gameObject.SetActive(true);
        }
        else if(PanelCity.instance != null)
        {
            uiFog.gameObject.SetActive(true);
            uiFogAlarm.gameObject.SetActive(false);
        }
        else
        {
            uiFog.gameObject.SetActive(false);
            uiFogAlarm.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Unlike ShowFog, this ignores the city panel, so the fog is hidden whenever counter is zero.
    /// </summary>
    public void CloseFog()
    {
        if (GameMgr.instance.playerData.counter > 0)
        {
            uiFogAlarm.gameObject.SetActive(true);
            uiFog.gameObject.SetActive(false);
        }
        else
        {
            uiFogAlarm.gameObject.SetActive(false);
            uiFog.gameObject.SetActive(false);
        }
    }
    IEnumerator Move()
    {
        yield return new WaitForSeconds(1f);
        MapMgr.instance.FlyToCountry(1, 0.25f);
        yield return null;
    }


    void ShowScene()
    {
        animator.SetBool("isShown", true);
    }

    void ShowQuest()
    {
    }
    void ClickButton(GameObject click)
    {
        // 点击按钮时的动画效果：先缩小到0.9倍，再恢复到1倍
        Log.Debug("click " + click.name);
        // The pulse runs for every clicked object, including names handled nowhere below.
        click.transform.DOScale(0.9f, 0.1f).OnComplete(() => {
            click.transform.DOScale(1f, 0.1f);
        });
        if (click.name == "Information")
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsSceneHome);
        }
        else if (click.name == "BtnQuest")
        {
        }
        else if (click.name == "Time")
        {
                float leftTime = GameMgr.instance.gameData.gameFinishTime - GameMgr.instance.gameData.gameTime;

                // Splits days on a flat 365-day year with truncation. For example, 400 days shows
                // as 1 year 35 days.
                int sumYear = (int)GameMgr.instance.gameData.gameTime / 365;
                int sumDay = (int)GameMgr.instance.gameData.gameTime % 365;

                int year = (int)leftTime / 365;
                int day = (int)leftTime % 365;

                string msg = DBMgr.instance.GetStrByName("CODE_HOME_GAMETIME") + " " + "[00ff00]" + sumYear + "[ffffff]" + DBMgr.instance.GetStrByName("CODE_ORGANIZE_YEAR") + "[00ff00]" + sumDay + "[ffffff]" + DBMgr.instance.GetStrByName("CODE_ORGANIZE_DAY") +
                 "\n\n" + DBMgr.instance.GetStrByName("CODE_HOME_LEFTTIME") + " " + "[ff0000]" + year + "[ffffff]" + DBMgr.instance.GetStrByName("CODE_ORGANIZE_YEAR") + "[ff0000]" + day + "[ffffff]" + DBMgr.instance.GetStrByName("CODE_ORGANIZE_DAY");
                TipsMgr.Instance.ShowTips(TipsType.TipsText, msg);
        }
        else if (click.name == "Complete")
        {
                float stability = GameMgr.instance.playerData.stability;
                float counter = GameMgr.instance.playerData.counter;
                string msg = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_STA") + stability + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_COUNTER") + counter + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_GOLD_2");
                TipsMgr.Instance.ShowTips(TipsType.TipsText, msg);
        }
        else if (click.name == "Gold")
        {
            // When progress.Count is past the last index of pointKill, there is no next kill
            // reward to quote. For example, with 5 entries, 5 completed steps take this branch. An
            // empty pointKill always takes this branch, so it is never indexed.
            if(GameMgr.instance.playerData.progress.Count > DBMgr.instance.mScenarioData.mScenarioTemplate.pointKill.Count - 1)
            {
                // 达到最高等级时
                float goldPro = GameMgr.instance.playerData.goldProduce;
                string msg = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_GOLD") + goldPro + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_GOLD_2");
                TipsMgr.Instance.ShowTips(TipsType.TipsText, msg);
            }
            else
            {
                float goldPro = GameMgr.instance.playerData.goldProduce;
                // The next reward is the entry at the number of steps already done. For example,
                // progress.Count 3 reads pointKill[3].
                float killRate = DBMgr.instance.mScenarioData.mScenarioTemplate.pointKill[GameMgr.instance.playerData.progress.Count];
                string msg = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_GOLD") + goldPro + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_GOLD_2")
                             + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_DESTROY")
                            + killRate + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_DESTROY_2");
                TipsMgr.Instance.ShowTips(TipsType.TipsText, msg);
            }
            
        }
        else if (click.name == "Panel")
        {
            Log.Debug("zoom level = " + MapMgr.instance.map.GetZoomLevel() + " map x = " + MapMgr.instance.map.transform.position.x +
            " y = " + MapMgr.instance.map.transform.position.y + " z = " + MapMgr.instance.map.transform.position.z);
        }
        else if (click.name == "ScenarioLogo")
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelMenu);
        }
        else if (click.name == "Organize")
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelOrganize);
        }
        else if (click.name == "Even")
        {
            ShowHistory();
        }
        else if (click.name == "HistoryElement")
        {
        }
        else if (click.name == "Speed")
        {
            //切换游戏速度
            GameMgr.instance.SetGameSpeed(4f);
        }
        else if (click.name == "BtnPause")
        {
            PauseGame();
        }
        else if (click.name == "BtnNormal")
        {
            ContinueGame();
        }
        else if (click.name == "BtnSpeedUp")
        {
            SpeedUpGame();
        }
        else if (click.name == "YearBg")
        {
        }
    }
    public IEnumerator ShowPauseInfo()
    {
        while (true)
        {
            lblPauseGame.text = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_PAUSED");
            yield return new WaitForSeconds(.65f);
            lblPauseGame.text = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_PAUSED") + ".";
            yield return new WaitForSeconds(.65f);
            lblPauseGame.text = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_PAUSED") + "..";
            yield return new WaitForSeconds(.65f);
            lblPauseGame.text = DBMgr.instance.GetStrByName("CODE_HOME_TIPS_PAUSED") + "...";
            yield return new WaitForSeconds(.65f);
        }
    }

    /// <summary>
    /// Any earlier label coroutine is stopped before a new one starts, so two loops never write the
    /// pause label at once.
    /// </summary>
    public void PauseGame()
    {
        GameMgr.instance.PauseGame();
        uiBtnPause.gameObject.SetActive(true);
        uiBtnNormal.gameObject.SetActive(false);
        uiBtnSpeedUp.gameObject.SetActive(false);
        twRoll1.enabled = false;
        twRoll2.enabled = false;

        lblPauseGame.gameObject.SetActive(true);
        if (pauseCoroutine != null)
        {
            StopCoroutine(pauseCoroutine);
        }
        pauseCoroutine = StartCoroutine(ShowPauseInfo());
    }

    void ContinueGame()
    {
        GameMgr.instance.RestoreGame();
        GameMgr.instance.SetGameSpeed(1f);
        uiBtnPause.gameObject.SetActive(false);
        uiBtnNormal.gameObject.SetActive(true);
        uiBtnSpeedUp.gameObject.SetActive(false);
        this.twRoll1.enabled = true;
        this.twRoll2.enabled = true;
        // At normal speed the background rolls take 20 and 15 seconds. SpeedUpGame halves both (10
        // and 7.5) so the rolls spin faster.
        this.twRoll1.duration = 20;
        this.twRoll2.duration = 15;

        lblPauseGame.gameObject.SetActive(false);
        if (pauseCoroutine != null)
        {
            StopCoroutine(pauseCoroutine);
        }
    }
    void SpeedUpGame()
    {
        GameMgr.instance.RestoreGame();
        GameMgr.instance.SetGameSpeed(3f);

        uiBtnPause.gameObject.SetActive(false);
        uiBtnNormal.gameObject.SetActive(false);
        uiBtnSpeedUp.gameObject.SetActive(true);
        this.twRoll1.enabled = true;
        this.twRoll2.enabled = true;
        this.twRoll1.duration = 10;
        this.twRoll2.duration = 7.5f;

        lblPauseGame.gameObject.SetActive(false);
        if (pauseCoroutine != null)
        {
            StopCoroutine(pauseCoroutine);
        }
    }
    /// <summary>
    /// Any speed other than exactly 1 is restored as the 3x speed-up. This includes the 4x set by
    /// the "Speed" button.
    /// </summary>
    public void RestoreGame()
    {
        if (GameMgr.instance.gameData.timeSpeed == 1f)
        {
            ContinueGame();
        }
        else
        {
            SpeedUpGame();
        }
    }
    public HistoryElement CreateHistoryElement(HistoryModel data, int sortIndex)
    {
        GameObject go = GameObject.Instantiate(prefabHistoryElement);
        go.transform.SetParent(uiHistoryList);
        // Entries are stacked 110 units apart on y from the prefab's position. For example,
        // sortIndex 2 sits 220 above it.
        go.transform.localPosition = new Vector3(prefabHistoryElement.transform.localPosition.x, prefabHistoryElement.transform.localPosition.y + 110 * sortIndex, 0);
        go.transform.localScale = Vector3.one;
        go.name = "HistoryElement";
        go.SetActive(true);

        HistoryElement element = go.AddComponent<HistoryElement>();
        element.Init(go, data, sortIndex);

        return element;
    }

    public HistoryElement CreateHistoryElement(HistoryTriggerStruct info, int sortIndex)
    {
        GameObject go = GameObject.Instantiate(prefabHistoryElement);
        go.transform.SetParent(uiHistoryList);
        go.transform.localPosition = new Vector3(prefabHistoryElement.transform.localPosition.x, prefabHistoryElement.transform.localPosition.y + 110 * sortIndex, 0);
        go.transform.localScale = Vector3.one;
        go.name = "HistoryElement";
        go.SetActive(true);

        HistoryElement element = go.AddComponent<HistoryElement>();
        element.Init(go, info, sortIndex);

        return element;
    }
    public void CreateMailAni()
    {
        ShowHistoryCount();
        // Invoke looks the method up by name, so renaming ShowHistory silently stops this call.
        Invoke("ShowHistory", 1f);
    }

    /// <summary>
    /// The replacement takes the destroyed element's local position. It keeps the clone name and
    /// has no HistoryElement component added.
    /// </summary>
    public GameObject OpenHistory(GameObject closeElement)
    {
        Vector3 pos = closeElement.transform.localPosition;
        Destroy(closeElement);
        GameObject go = GameObject.Instantiate(prefabHistoryElement);
        go.transform.SetParent(uiHistoryList);
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        return go;
    }
    public void OnTimer()
    {
        UpdateProgress();
        UpdateLeftTime();
    }
    public void UpdateTimeView(float time)
    {
        // Converts elapsed game days to a calendar date on a fixed 365-day year. The +1 makes the
        // first day count as day 1. For example, startDays 0 and time 40.7 give today 41, year 0
        // and restDay 41.
        int today = GameMgr.instance.gameData.startDays + (int)time + 1;
        int year = today / 365;
        int restDay = today % 365;
        int month = 1;

        // Scans from month 12 downward and picks the first month whose GetDaysOnMonth value
        // restDay has reached. If none matches, month stays 1.
        for (int i = 12; i > 0; --i)
        {
            if (restDay >= GameMgr.instance.gameData.GetDaysOnMonth(i))
            {
                month = i;
                break;
            }
        }

        // The day is the offset past the chosen month's GetDaysOnMonth value, plus one. So a
        // restDay equal to that value shows as day 1.
        int day = restDay - GameMgr.instance.gameData.GetDaysOnMonth(month) + 1;
        lblYear.text = year.ToString() + "." + month.ToString();
        lblDay.text = day.ToString();

        // Reaching endDays ends the game as a loss, and this date refresh is where that check
        // runs.
        if (today >= GameMgr.instance.gameData.endDays)
        {
            GameMgr.instance.FailGame();
        }
    }
    public void UpdateGold(float gold)
    {
        // Gold shows truncated toward zero; 12.9 shows as 12.
        lblGold.text = ((int)gold).ToString();
    }
    public void UpdatePoint(uint point)
    {
        lblPoint.text = point.ToString();
    }
    public void OnReceiveData(object obj, ValueUpdateEvenArgs args)
    {
        if (args.key == EventMessage.Event_Gold_Change)
        {
            // newValue is unboxed, so gold events must carry a boxed float and point events a
            // boxed uint. Any other boxed type throws InvalidCastException.
            UpdateGold((float)args.newValue);
        }
        else if (args.key == EventMessage.Event_Point_Change)
        {
            UpdatePoint((uint)args.newValue);
        }
    }
    public void ShowHistory()
    {
        // With no events, only a warning is logged. The count refresh below still runs and hides
        // the envelope.
        if (HistoryMgr.instance.historyElementList.Count == 0)
        {
            Log.Warning("没有事件发生");
        }
        else
        {
            HistoryMgr.instance.historyElementList[0].Open();
        }
        ShowHistoryCount();
    }

    public void ShowHistoryCount()
    {
        if (HistoryMgr.instance.historyElementList.Count > 0)
        {
            lblHistoryCount.text = "x" + HistoryMgr.instance.historyElementList.Count.ToString();
            uiEvent.gameObject.SetActive(true);
            // The effect is created once and then only toggled. Its sound plays only at creation.
            if(historyCountEffect == null)
            {
                historyCountEffect = GameObject.Instantiate(PoolMgr.instance.Load<GameObject>("Effect/UI/effect_scenehome_event_stay"));
                historyCountEffect.transform.SetParent(skinTransform);
                historyCountEffect.transform.localPosition = Vector3.zero;
                historyCountEffect.transform.localScale = new Vector3(360, 360, 360);
                SoundMgr.instance.PlayClip(historyCountEffect, "sound_scenehome_event_stay", 0.5f, false);
            }
            historyCountEffect.SetActive(true);
        }
        else
        {
            if(historyCountEffect != null)
            {
                historyCountEffect.SetActive(false);
            }
            uiEvent.gameObject.SetActive(false);
        }
    }

    void InitAni()
    {
        // Every panel starts fully transparent and the background bars start at zero width, so
        // ShowPanelAni can fade and stretch them in.
        skinTransform.Find("PanelComplete").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelEven").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelInfo").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelOrganize").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelSpeed").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelTexture").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelTime").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("PanelBg/Sprite1").localScale = new Vector3(0, 1, 1);
        skinTransform.Find("PanelBg/Sprite").localScale = new Vector3(0, 1, 1);

        // Invoke uses the method name as a string, so ShowPanelAni must keep this name.
        Invoke("ShowPanelAni", 0.5f);
    }

    void ShowPanelAni()
    {
        // Each tween re-finds its panel on every get and set. The delays stagger the panels so
        // they appear one after another.
        DOTween.To(() => skinTransform.Find("PanelComplete").GetComponent<UIPanel>().alpha , x => skinTransform.Find("PanelComplete").GetComponent<UIPanel>().alpha = x, 1f, 0.13f).SetDelay(0.5f);
        DOTween.To(() => skinTransform.Find("PanelEven").GetComponent<UIPanel>().alpha, x => skinTransform.Find("PanelEven").GetComponent<UIPanel>().alpha = x, 1f, 0.08f).SetDelay(0.67f);
        DOTween.To(() => skinTransform.Find("PanelInfo").GetComponent<UIPanel>().alpha, x => skinTransform.Find("PanelInfo").GetComponent<UIPanel>().alpha = x, 1f, 0.13f).SetDelay(0.35f);
        DOTween.To(() => skinTransform.Find("PanelOrganize").GetComponent<UIPanel>().alpha, x => skinTransform.Find("PanelOrganize").GetComponent<UIPanel>().alpha = x, 1f, 0.12f).SetDelay(0.6f);
        DOTween.To(() => skinTransform.Find("PanelSpeed").GetComponent<UIPanel>().alpha, x => skinTransform.Find("PanelSpeed").GetComponent<UIPanel>().alpha = x, 1f, 0.12f).SetDelay(0.6f);
        DOTween.To(() => skinTransform.Find("PanelTexture").GetComponent<UIPanel>().alpha, x => skinTransform.Find("PanelTexture").GetComponent<UIPanel>().alpha = x, 1f, 0.2f).SetDelay(0.16f);
        DOTween.To(() => skinTransform.Find("PanelTime").GetComponent<UIPanel>().alpha, x => skinTransform.Find("PanelTime").GetComponent<UIPanel>().alpha = x, 1f, 0.13f).SetDelay(0.5f);
        skinTransform.Find("PanelBg/Sprite1").DOScaleX(1, 0.16f).SetDelay(0.08f);
        skinTransform.Find("PanelBg/Sprite").DOScaleX(1, 0.16f);
    }

    public IEnumerator OnDestroyCountry(CountryModel country)
    {
        // The game is paused for the whole fly-to, effect and tip sequence. It is resumed only in
        // the else branch below.
        GameMgr.instance.PauseGame();
        yield return new WaitForSeconds(0.5f);
        ShowFog();
        int index = MapMgr.instance.gameCountryToMapCountry[country.templateData.typeId];
        MapMgr.instance.FlyToCountry(index);
        yield return new WaitForSeconds(1f);

        GameObject prefab = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_scenehome_coutrydead");
        GameObject go = GameObject.Instantiate(prefab);
        go.transform.SetParent(skinTransform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(360, 360, 360);
        EffectElement element = go.AddComponent<EffectElement>();
        element.Init(2, false, true);
        SoundMgr.instance.PlayClip(go, "sound_country_dead", 1f, false);
        yield return new WaitForSeconds(2f);
        // Finds the country's block child by map index, so the map hierarchy must be named
        // "Countries/<index>/block".
        MapMgr.instance.map.transform.Find("Countries/" + index + "/block").gameObject.SetActive(true);

        yield return new WaitForSeconds(.5f);
        // The reward tip only shows while phase - 1 is within pointKill.Count. The value shown is
        // pointKill[phase - 2], so phase 3 shows pointKill[1]. The index needs phase of at least
        // 2.
        if (GameMgr.instance.gameData.phase - 1 <= DBMgr.instance.mScenarioData.mScenarioTemplate.pointKill.Count)
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsTextReward, "icon_armyrange", "[00ff00]x" + DBMgr.instance.mScenarioData.mScenarioTemplate.pointKill[GameMgr.instance.gameData.phase - 2], 100f, 1f);
            yield return new WaitForSeconds(2f);
        }

        MapMgr.instance.BackToView(index);

        // When phase exceeds the number of countries, the coroutine ends here. RestoreGame is
        // never called, so the game stays paused from the start of this method.
        if (GameMgr.instance.gameData.phase > GameMgr.instance.mCountryList.Count)
        {
            yield return null;
        }
        else
        {
            // 继续引导
            if (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide))
            {
                PanelMgr.Instance.panels[PanelType.PanelGuide].DispatchUIClickEvent(EventMessage.Event_ContinueGuide, this.skinTransform.gameObject);
            }
            else
            {
                // Only the "cn" language appends the phase number and a second string; other
                // languages show the name and one string.
                if (DBMgr.instance.gameConfig.language == "cn")
                {
                    TipsMgr.Instance.ShowTips(TipsType.TipsText, "[00ff00]" + country.templateData.name + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_NEXT") + GameMgr.instance.gameData.phase + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_NEXT_2"), 1f);
                }
                else
                {
                    TipsMgr.Instance.ShowTips(TipsType.TipsText, "[00ff00]" + country.templateData.name + DBMgr.instance.GetStrByName("CODE_HOME_TIPS_NEXT"));
                }
            }

            yield return new WaitForSeconds(1.5f);
            GameMgr.instance.RestoreGame();
            HistoryMgr.instance.OnDestroyCountry(country);
            yield return null;
        }
    }
}
