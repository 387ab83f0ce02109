/*
 * Drives the city screen for one country: a Unity UI panel (NGUI-style widgets, DOTween tweens)
 * that shows the country's stability and attention, a row of skill buttons, four message boards
 * and a rolling result log. OnInitDone runs InitData, which reads the country id from the open
 * arguments, and then InitUI, which finds the widgets, clones the skill, ally and spy rows from
 * hidden templates, and subscribes to the country's ValueUpdateEvent. The four boards share one
 * slot: the open board sits at x -647 and the others at -973, and ChangeCountry reads those
 * positions to tell which board is open. A 0.1 s timer refreshes cooldown state and the selected
 * skill, a one-second timer toggles the damage effects, and coroutines animate the cooldown text
 * and the result log. ClosePanel undoes the subscriptions, timers, fog and map changes made on
 * opening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Vectrosity;
using System;
using UnityEngine.Analytics;

public class PanelCity : PanelBase
{
    private DateTime t1, t2;
    #region Global Variables
    /// <summary>
    /// Set in InitData and read through the static instance property, so other code can reach the
    /// open panel; it is not cleared on close.
    /// </summary>
    private static PanelCity _instance;
    private Animator animator;
    private UILabel lblStability;                           //稳健度label
    private UILabel lblAttention;                           //关注度label 
    private UISprite sliderStability;                       //国家稳健度
    private UISprite sliderAttention;                       //国家关注度
    private UISprite sprCountryIcon;                        //国家图标
    private UILabel lblName;                                //国家名字
    private UISprite sprAttentionSlider;                    //关注度进度条
    private UISprite sprStabilitySlider;                    //稳健度进度条
    private GameObject prefabSkill;                         //技能item预制体
    private Transform uiSkillList;                          //技能列表的父节点
    private Transform uiSkillInfo;                          //技能信息
    private UILabel lblSkillName;                           //技能信息_技能名
    private UILabel lblSkillResult;                         //技能信息_技能能产生的效果
    private UILabel lblSkillAttention;                      //技能信息_技能产生的关注度
    private UILabel lblSkillDuration;                       //技能信息_技能持续时间
    private UILabel lblSkiilCost;                           //技能信息_技能花费
    private UILabel lblSkillDesc;                           //技能信息_技能描述
    private UISprite sprSkillIcon;                          //技能信息_技能图标
    private Transform uiBtnAction;                          //使用技能按钮
    private Transform uiBtnUnlock;                          //解锁技能按钮
    private UILabel lblUnlockCost;                          //解锁技能所需点数
    private UILabel lblCd;                                  //技能CD
    private Transform uiCountryInfo;                        //国家信息             
    private UILabel lblCountryName;                         //国家信息_国家名
    private UILabel lblCountryAttention;                    //国家信息_国家关注度
    private UILabel lblCountryStability;                    //国家信息_国家稳健度
    private UILabel lblCountryDesc;                         //国家信息_国家描述
    private UISprite sprCountryImage;                       //国家信息_国家形象（头像）
    private Transform uiCountryAlly;                        //国家信息_国家盟友
    private GameObject prefabAlly;                          //国家信息_国家盟友预制体
    private Transform uiSpyInfo;                            //情报信息
    private Transform uiSpyList;                            //情报信息信息列表
    private GameObject prefabSpyInfo;                       //情报信息预制体
    private UILabel lblSpyDesc;                             //情报描述
    private Transform uiKingInfo;                           //国王信息
    private UISprite sprKingIcon;                           //国王头像
    private UILabel lblKingDesc;                            //国王介绍
    private Transform uiResultLog;                          //效果日志父节点
    private GameObject prefabLog;                           //效果日志预制体
    /// <summary>
    /// Holds at most two entries: CreateLog drops the oldest once the count is above one before it
    /// adds the new log.
    /// </summary>
    private List<ResultLogElement> logList;                 //日志列表队列
    public CountryModel countryData;                       //国家数据
    private List<SkillModel> skillList;                     //技能列表
    /// <summary>
    /// Null when no skill is selected; OnTimer compares it with each button to know which skill
    /// info to refresh.
    /// </summary>
    private GameObject selectedSkillElement;                //点击的技能按钮
    private GameObject unlockSkillElement;                  //解锁中的技能按钮
    private List<CitySkillElement> skillElementList;        //技能按钮列表
    private Timer timer;
    private Timer damageAniTimer;                //计时器
    /// <summary>
    /// While true, BtnClose and BtnAction clicks are ignored; it is not set anywhere in this class.
    /// </summary>
    public bool isUsingSkill = false;                        //正在使用技能
    public List<uint> skillSpecialShow;                      //技能会特别显示，保存技能id
    /// <summary>
    /// True from ShowUnlockAni until ShowSkillMoveAni runs two seconds later; BtnUnlock clicks are
    /// dropped while it is set.
    /// </summary>
    private bool isUnlockAni;                               //解锁技能中
    /// <summary>
    /// Holds the single running ShowCding coroutine, or null, so repeated ShowSkillInfo calls never
    /// start a second one.
    /// </summary>
    private Coroutine cdCoroutine;
    /// <summary>
    /// The spy rows built by the last ShowSpyInfo call, which it destroys before it builds new
    /// ones.
    /// </summary>
    private List<GameObject> goSpyInfoList;
    /// <summary>
    /// The running CreateLog coroutine, which ShowResultLog stops before it starts another, so only
    /// one log loop runs.
    /// </summary>
    private Coroutine logCreating;
    #endregion

    #region Global Function
    public static PanelCity instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Sets the skin path, a custom show style and the panel type on the base fields, then calls
    /// the base initialisation.
    /// </summary>
    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/City/PanelCity");
        _showStyle = PanelMgr.PanelShowStyle.Custom;
        _type = PanelType.PanelCity;
        base.OnInitSkin();
    }

    /// <summary>
    /// InitData must run first because every InitUI step reads countryData or skillList.
    /// </summary>
    protected override void OnInitDone()
    {
        base.OnInitDone();
        InitData();
        InitUI();
    }

    private void InitData()
    {
        _instance = this;
        // _args[0] must be the country id boxed as a uint; with no arguments the method logs an
        // error and returns before any data field is set.
        if (_args.Length <= 0)
        {
            Log.Error("打开panelCity没有参数");
            return;
        }
        // Unboxing with (uint) only succeeds if the argument was boxed as a uint; an int boxed
        // there would throw InvalidCastException.
        countryData = GameMgr.instance.mCountryList[(uint)_args[0]];
        skillList = GameMgr.instance.playerData.GetAvailableSkills(); //调取对应的技能列表
        //排序
        skillList.Sort(new SkillComparer());
        skillElementList = new List<CitySkillElement>();

        // OnTimer redraws cooldowns and the selected skill's info on this 0.1 s interval, much
        // faster than the one-second damage timer below.
        timer = new Timer(OnTimer, 0.1f);
        damageAniTimer = new Timer(OnDamageAniTimer, GlobalDefine.TIMER_INTERVAL_1S);                //每一秒更新一下时间显示
        animator = skinTransform.GetComponent<Animator>();
        skillSpecialShow = new List<uint>();
        // Map country info stays hidden while the panel is open; ClosePanel shows it again.
        MapMgr.instance.HideAllMapCountryInfo();
    }

    /// <summary>
    /// Order matters: the Init*Info calls must find their boards before InitAni moves them off
    /// screen, and InitAni queues the first board to open after 0.3 s. ShowResultLog is invoked by
    /// name one second later so the log begins after the opening animation.
    /// </summary>
    private void InitUI()
    {
        SoundMgr.instance.PlayClip(this.skinTransform.gameObject, "sound_panelcity_in", 1F, false);
        InitFog();
        //初始化组件
        InitOverview();
        InitSkillList();
        InitCountryInfo();
        InitSkillInfo();
        InitSpyInfo();
        InitKingInfo();
        InitResultLog();
        InitAni();
        Invoke("ShowResultLog", 1f);

        //添加监听数据变化事件
        countryData.ValueUpdateEvent += new EventHandler<ValueUpdateEvenArgs>(OnReceiveData);

    }

    /// <summary>
    /// The handler is removed with a new delegate instance; this works because C# delegates compare
    /// equal when target and method match. Only the open board is redrawn; the skill board branch
    /// keeps its content, and neither the overview nor the skill buttons are refreshed here.
    /// </summary>
    public void ChangeCountry(CountryModel country)
    {
        countryData.ValueUpdateEvent -= new EventHandler<ValueUpdateEvenArgs>(OnReceiveData);
        countryData = country;
        countryData.ValueUpdateEvent += new EventHandler<ValueUpdateEvenArgs>(OnReceiveData);

        // An open board rests at -647 and a hidden one at -973, so anything right of -800 is the
        // board on screen or sliding in; boards are checked in this order and the first match
        // wins.
        if (this.uiSkillInfo.localPosition.x > -800)
        {

        }
        else if (this.uiCountryInfo.localPosition.x > -800)
        {
            ShowCountryInfo();
        }
        else if (this.uiKingInfo.localPosition.x > -800)
        {
            ShowKingInfo();
        }
        else if (this.uiSpyInfo.localPosition.x > -800)
        {
            ShowSpyInfo();
        }
    }

    /// <summary>
    /// Paired with CloseFog in ClosePanel.
    /// </summary>
    private void InitFog()
    {
        SceneHome.instance.ShowFog();
    }

    /// <summary>
    /// The "Complete" nodes hold the stability values and the "Attention" nodes the attention
    /// values; ClickButton uses the same names to open the king and spy boards.
    /// </summary>
    private void InitOverview()
    {
        //初始化组件
        lblStability = skinTransform.Find("PanelTwoKing/Complete/Label/Num").GetComponent<UILabel>();
        lblAttention = skinTransform.Find("PanelTwoKing/Attention/Label/Num").GetComponent<UILabel>();
        lblName = skinTransform.Find("PanelTwoKing/Label").GetComponent<UILabel>();
        sprAttentionSlider = skinTransform.Find("PanelTwoKing/Attention/Background").GetComponent<UISprite>();
        sprStabilitySlider = skinTransform.Find("PanelTwoKing/Complete/Background").GetComponent<UISprite>();
        sprCountryIcon = skinTransform.Find("PanelTwoKing/Country/Background").GetComponent<UISprite>();
        //显示数据;
        ShowOverview();
    }

    private void InitSkillInfo()
    {
        //初始化组件
        uiSkillInfo = skinTransform.Find("PanelMessageBoard/SkillMessageBoard");
        lblSkillName = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/SkillName").GetComponent<UILabel>();
        lblSkillResult = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/SkillResult/Num").GetComponent<UILabel>();
        lblSkillAttention = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/SkillAttention/Num").GetComponent<UILabel>();
        // The duration label lives under the node named SkillCd; the cooldown label itself is
        // lblCd under BtnAction.
        lblSkillDuration = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/SkillCd/Num").GetComponent<UILabel>();
        lblSkiilCost = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/BtnAction/SkillCost/Num").GetComponent<UILabel>();
        sprSkillIcon = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/SkillIcon").GetComponent<UISprite>();

        uiBtnAction = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/BtnAction");
        uiBtnUnlock = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/BtnUnlock");
        lblSkillDesc = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/Describe").GetComponent<UILabel>();
        lblUnlockCost = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/BtnUnlock/SkillCost/Num").GetComponent<UILabel>();

        lblCd = skinTransform.Find("PanelMessageBoard/SkillMessageBoard/BtnAction/LabelCd").GetComponent<UILabel>();
        uiSkillInfo.gameObject.SetActive(true);
    }

    /// <summary>
    /// The ally rows are built only here, from the country at open time, so ChangeCountry and
    /// ShowCountryInfo leave them as they are.
    /// </summary>
    private void InitCountryInfo()
    {
        //初始化组件
        uiCountryInfo = skinTransform.Find("PanelMessageBoard/CityMessageBoard");
        lblCountryName = skinTransform.Find("PanelMessageBoard/CityMessageBoard/CityName").GetComponent<UILabel>();
        lblCountryAttention = skinTransform.Find("PanelMessageBoard/CityMessageBoard/ScrollViewPanel/Attention/Label").GetComponent<UILabel>();
        lblCountryStability = skinTransform.Find("PanelMessageBoard/CityMessageBoard/ScrollViewPanel/Complete/Label").GetComponent<UILabel>();
        lblCountryDesc = skinTransform.Find("PanelMessageBoard/CityMessageBoard/Describe").GetComponent<UILabel>();
        uiCountryAlly = skinTransform.Find("PanelMessageBoard/CityMessageBoard/ScrollViewPanel/Connect");
        sprCountryImage = skinTransform.Find("PanelMessageBoard/CityMessageBoard/CityIcon").GetComponent<UISprite>();
        prefabAlly = skinTransform.Find("PanelMessageBoard/CityMessageBoard/ScrollViewPanel/Connect/Country1").gameObject;
        // The template row is hidden so only its clones show.
        prefabAlly.SetActive(false);
        uiCountryInfo.gameObject.SetActive(true);

        int aCount = 0;
        // Allies come from the template's list for the current difficulty level; destroyed allies
        // are skipped.
        foreach (uint allyId in countryData.templateData.allyList[GameMgr.instance.gameData.level])
        {
            if (GameMgr.instance.mCountryList[allyId].isDestroyed == false)
            {
                GameObject goAlly = Instantiate(prefabAlly);
                goAlly.transform.SetParent(uiCountryAlly);
                // aCount grows only for allies that are shown, so rows stay packed 35 units apart:
                // the third shown ally (aCount 2) sits 70 below the template.
                goAlly.transform.localPosition = new Vector3(prefabAlly.transform.localPosition.x, prefabAlly.transform.localPosition.y - 35 * (aCount), 0);
                goAlly.transform.localScale = Vector3.one;
                goAlly.SetActive(true);
                goAlly.transform.GetComponent<UISprite>().spriteName = DBMgr.instance.mScenarioData.mCountryTemplates[allyId].image;
                goAlly.transform.Find("Label").GetComponent<UILabel>().text = DBMgr.instance.mScenarioData.mCountryTemplates[allyId].name;
                aCount++;
            }
        }
    }

    private void InitKingInfo()
    {
        //初始化组件
        uiKingInfo = skinTransform.Find("PanelMessageBoard/KingMessageBoard");
        lblKingDesc = skinTransform.Find("PanelMessageBoard/KingMessageBoard/ScrollViewPanel/Element1/KingInfor").GetComponent<UILabel>();
        uiKingInfo.gameObject.SetActive(true);
    }

    private void InitSpyInfo()
    {
        //初始化组件
        uiSpyInfo = skinTransform.Find("PanelMessageBoard/SpyMessageBoard");
        prefabSpyInfo = skinTransform.Find("PanelMessageBoard/SpyMessageBoard/ScrollViewPanel/Element1").gameObject;
        uiSpyList = skinTransform.Find("PanelMessageBoard/SpyMessageBoard/ScrollViewPanel");
        lblSpyDesc = skinTransform.Find("PanelMessageBoard/SpyMessageBoard/Describe").GetComponent<UILabel>();
        uiSpyInfo.gameObject.SetActive(true);
        // Hidden after its position is read; ShowSpyInfo clones it for each row.
        prefabSpyInfo.SetActive(false);
    }

    /// <summary>
    /// Builds one button per sorted skill, 130 units apart from the template's x; the fourth skill
    /// (i = 3) sits at template x + 390. The name "SkillElement" is what routes clicks to the
    /// matching case in ClickButton.
    /// </summary>
    private void InitSkillList()
    {
        //初始化组件
        prefabSkill = skinTransform.Find("PanelSkill/Sprite/SVPanelAction/Element1").gameObject;
        uiSkillList = skinTransform.Find("PanelSkill/Sprite/SVPanelAction");

        // The buff effect is loaded once here and cloned for each skill that qualifies.
        GameObject goSkillBuff = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_buff");
        //初始化技能按钮列表
        for (int i = 0; i < skillList.Count; i++)
        {
            GameObject goSkill = Instantiate<GameObject>(prefabSkill);
            goSkill.transform.SetParent(uiSkillList);
            goSkill.transform.localPosition = new Vector3(prefabSkill.transform.localPosition.x + i * 130, prefabSkill.transform.localPosition.y, 0);
            goSkill.transform.localScale = Vector3.one;
            goSkill.transform.Find("Choosen").gameObject.SetActive(false);
            goSkill.name = "SkillElement";
            goSkill.SetActive(true);
            //添加监听
            UIEventListener.Get(goSkill).onClick = ClickButton;
            goSkill.AddComponent(typeof(CitySkillElement));
            CitySkillElement skillElement = goSkill.GetComponent<CitySkillElement>();
            skillElement.Init(skillList[i], goSkill);
            skillElement.country = countryData;
            // Each button listens to the country directly; ChangeCountry moves only the panel's
            // own handler, so these stay on the first country.
            countryData.ValueUpdateEvent += new EventHandler<ValueUpdateEvenArgs>(skillElement.OnReceiveData);
            skillElementList.Add(skillElement);

            //显示buff
            if (countryData.CheckPlusResult(skillList[i]))
            {
                GameObject goBuff = Instantiate(goSkillBuff);
                goBuff.transform.SetParent(goSkill.transform);
                goBuff.transform.localPosition = Vector3.zero;
                goBuff.transform.localScale = new Vector3(360, 360, 1f);
                goBuff.name = "Buff";
            }
        }
        // Hidden only after the loop, so the clones are made from an active template.
        prefabSkill.SetActive(false);
    }

    /// <summary>
    /// Only adds effects: a button whose skill newly passes CheckPlusResult and has no "Buff" child
    /// gets one, and none are removed when a skill stops qualifying.
    /// </summary>
    public void RefreshSkillList()
    {
        foreach (CitySkillElement item in skillElementList)
        {
            if (countryData.CheckPlusResult(item.skillData) && item.transform.FindChild("Buff") == null)
            {
                GameObject goSkillBuff = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_buff");
                GameObject goBuff = Instantiate(goSkillBuff);
                goBuff.transform.SetParent(item.transform);
                goBuff.transform.localPosition = Vector3.zero;
                goBuff.transform.localScale = new Vector3(360, 360, 1f);
                goBuff.name = "Buff";
            }
        }
    }

    public void HidePanel()
    {

    }

    public void ShowPanel()
    {

    }

    /// <summary>
    /// Named buttons in the skin arrive here; skill buttons reach ClickButton through the listener
    /// set in InitSkillList.
    /// </summary>
    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    private void ClickButton(GameObject click)
    {
        Log.Debug("click " + click.name);
        // Every click gets a press bounce: scale to 0.9 in 0.1 s, then back to 1 in 0.1 s.
        click.transform.DOScale(0.9f, 0.1f).OnComplete(() =>
        {
            click.transform.DOScale(1f, 0.1f);
        });
        switch (click.name)
        {
            case "BtnClose":
                if (isUsingSkill == false)
                {
                    ClosePanel();
                }
                break;
            case "SkillElement":
                DispatchUIClickEvent(EventMessage.Event_ClickUI, click);
                SoundMgr.instance.PlayClip(click, "sound_btn_normal", 1, false);
                // SelectSkillElement marks the button and returns its skill, which the info board
                // then shows.
                ShowSkillInfo(SelectSkillElement(click));
                break;
            case "BtnAction":
                SoundMgr.instance.PlayClip(click, "sound_btn_normal", 1, false);
                if (!isUsingSkill)
                {
                    DispatchUIClickEvent(EventMessage.Event_ClickUI, click);
                    // Reads the selected button, so a skill must have been picked first; the
                    // action button only appears through ShowSkillInfo.
                    SkillModel skillData = selectedSkillElement.GetComponent<CitySkillElement>().skillData;
                    skillData.ActionToCountry(countryData);
                }
                break;
            case "BtnUnlock":
                SoundMgr.instance.PlayClip(click, "sound_btn_normal", 1, false);
                if(isUnlockAni == true)
                {
                    return;
                }
                // UnLockSkill reports whether the unlock went through; on false a text tip with
                // the lack-of-points string and 0.7 is shown instead.
                if (selectedSkillElement.GetComponent<CitySkillElement>().skillData.UnLockSkill())
                {
                    DispatchUIClickEvent(EventMessage.Event_ClickUI, click);
                    ShowUnlockAni(selectedSkillElement);
                }
                else
                {
                    TipsMgr.Instance.ShowTips(TipsType.TipsText,new object[] { DBMgr.instance.GetStrByName("CODE_CITY_LACK_POINT"),0.7f});
                }
                break;
            // These three cases clear the skill selection before swapping boards; Attention opens
            // the spy board and Complete opens the king board.
            case "Country":
                SoundMgr.instance.PlayClip(click, "sound_btn_normal", 1, false);
                UnSelectSkillElement(selectedSkillElement);
                ShowCountryInfo();
                break;
            case "Attention":
                SoundMgr.instance.PlayClip(click, "sound_btn_normal", 1, false);
                UnSelectSkillElement(selectedSkillElement);
                ShowSpyInfo();
                break;
            case "Complete":
                SoundMgr.instance.PlayClip(click, "sound_btn_normal", 1, false);
                UnSelectSkillElement(selectedSkillElement);
                ShowKingInfo();
                break;
            case "Information_City":
                TipsMgr.Instance.ShowTips(TipsType.TipsCity);
                break;
            case "Information_King":
                TipsMgr.Instance.ShowTips(TipsType.TipsKing);
                break;
            case "Information_Spy":
                TipsMgr.Instance.ShowTips(TipsType.TipsSpy);
                break;
            case "Information_Skill":
                TipsMgr.Instance.ShowTips(TipsType.TipsSkill);
                break;
            case "Information_TwoKing":
                TipsMgr.Instance.ShowTips(TipsType.TipsTwoKing);
                break;
        }
    }

    /// <summary>
    /// 显示当前国家的总览
    /// </summary>
    public void ShowOverview()
    {
        lblAttention.text = ((int)countryData.attention).ToString();
        // A stability strictly between 0 and 1 shows as "1", so 0.4 reads 1, while 0 reads 0 and
        // 5.7 truncates to 5.
        if(countryData.stability > 0 && countryData.stability <1)
        {
            lblStability.text = "1";
        }
        else
        {
            lblStability.text = ((int)countryData.stability).ToString();
        }

        lblName.text = countryData.templateData.name;
        sprCountryIcon.spriteName = countryData.templateData.image;
        //关注度信息初始化
        float stability = countryData.stability / countryData.GetMaxStability();
        // The attention gauge is inverted: attention 30 of a max 100 fills to 0.7, so the bar
        // empties as attention rises. Both gauges tween from their current fill over one second.
        float attention = 1f - countryData.attention / countryData.GetMaxAttention();
        DOTween.To(() => sprStabilitySlider.fillAmount, x => sprStabilitySlider.fillAmount = x, stability, 1f);
        DOTween.To(() => sprAttentionSlider.fillAmount, x => sprAttentionSlider.fillAmount = x, attention, 1f);
    }

    /// <summary>
    /// 显示当前选中的技能信息
    /// </summary>
    /// <param name="skill"></param>
    public void ShowSkillInfo(SkillModel skill)
    {
        //显示技能信息
        lblSkillName.text = skill.templateData.skillName;
        // Groups 1, 2 and 3 each get their own name colour; any other group keeps whatever colour
        // the label last had.
        if (skill.group == 1)
        {
            Color nameColor;
            ColorUtility.TryParseHtmlString("#008AFFFF", out nameColor);
            lblSkillName.color = nameColor;
        }
        else if (skill.group == 2)
        {
            Color nameColor;
            ColorUtility.TryParseHtmlString("#FBFF00FF", out nameColor);
            lblSkillName.color = nameColor;
        }
        else if (skill.group == 3)
        {
            Color nameColor;
            ColorUtility.TryParseHtmlString("#FF4747FF", out nameColor);
            lblSkillName.color = nameColor;
        }
        // The shown effect is the country's final damage for this skill, truncated to an int.
        int result = (int)countryData.GetFinalDamage(skill);
        lblSkillResult.text = result.ToString();
        lblSkillAttention.text = skill.templateData.skillAttention.ToString();
        lblSkillDuration.text = skill.templateData.duration.ToString();
        lblSkiilCost.text = skill.templateData.skillCost.ToString();
        // Gold equal to the cost counts as affordable; only gold below the cost gives the red
        // colour.
        if (GameMgr.instance.playerData.gold < skill.templateData.skillCost)
        {
            lblSkiilCost.color = new Color(255, 0, 0, 1);//Red
        }
        else
        {
            lblSkiilCost.color = new Color(0, 255, 0, 1);//Green
        }
        sprSkillIcon.spriteName = skill.templateData.skillIcon;
        lblSkillDesc.text = skill.templateData.skillDescBoard;

        //判断技能是否解锁
        if (skill.isEnabled)
        {
            uiBtnUnlock.gameObject.SetActive(false);
            uiBtnAction.gameObject.SetActive(true);
            //判断技能是否cd
            if (skill.isCd)
            {
                lblCd.gameObject.SetActive(true);
                // The null check keeps one dot animation running across repeated calls; when the
                // cooldown ends the coroutine is stopped and the field cleared so a later cooldown
                // can start a new one.
                if (cdCoroutine == null)
                {
                    cdCoroutine = this.StartCoroutine(ShowCding());
                }

                // During cooldown the action label and cost are hidden so the cooldown text takes
                // their place.
                uiBtnAction.Find("Label").gameObject.SetActive(false);
                uiBtnAction.Find("SkillCost").gameObject.SetActive(false);
            }
            else
            {
                lblCd.gameObject.SetActive(false);
                if (cdCoroutine != null)
                {
                    this.StopCoroutine(cdCoroutine);
                    cdCoroutine = null;
                }
                uiBtnAction.Find("Label").gameObject.SetActive(true);
                uiBtnAction.Find("SkillCost").gameObject.SetActive(true);
            }
        }
        else
        {
            uiBtnUnlock.gameObject.SetActive(true);
            uiBtnAction.gameObject.SetActive(false);
            lblUnlockCost.text = skill.enableCost.ToString();
            // As with gold above, action points equal to the unlock cost count as enough.
            if (GameMgr.instance.playerData.actionPoint < skill.enableCost)
            {
                lblUnlockCost.color = new Color(255, 0, 0, 1);//Red
            }
            else
            {
                lblUnlockCost.color = new Color(0, 255, 0, 1);//Green
            }
        }

        uiSkillInfo.gameObject.SetActive(true);

        ShowSkillInfoAni();
    }

    /// <summary>
    /// Cycles the cooldown text through one, two and three dots, 0.65 s each (1.95 s per cycle),
    /// forever; it ends only through StopCoroutine in ShowSkillInfo or StopAllCoroutines in
    /// ClosePanel.
    /// </summary>
    public IEnumerator ShowCding()
    {
        while (true)
        {
            lblCd.text = DBMgr.instance.GetStrByName("CODE_CITY_CD") + ".";
            yield return new WaitForSeconds(0.65f);
            lblCd.text = DBMgr.instance.GetStrByName("CODE_CITY_CD") + "..";
            yield return new WaitForSeconds(0.65f);
            lblCd.text = DBMgr.instance.GetStrByName("CODE_CITY_CD") + "...";
            yield return new WaitForSeconds(0.65f);
        }
    }

    //显示国家信息
    public void ShowCountryInfo()
    {
        uiCountryInfo.gameObject.SetActive(true);
        //显示信息
        lblCountryName.text = countryData.templateData.name;
        float stability = countryData.stability;
        // Same rule as the overview: a stability of 0.3 with a max of 50 reads "1/50".
        if (stability > 0 && stability < 1)
        {
            lblCountryStability.text = "1/" +
            ((int)countryData.GetMaxStability()).ToString();
        }
        else
        {
            lblCountryStability.text = ((int)stability).ToString() + "/" +
            ((int)countryData.GetMaxStability()).ToString();
        }
        
        lblCountryAttention.text = ((int)countryData.attention).ToString() + "/" +
        ((int)countryData.GetMaxAttention()).ToString();
        //根据难度等级加载不同的描述信息
        string str = countryData.templateData.description[GameMgr.instance.gameData.level];
        lblCountryDesc.text = DBMgr.instance.GetStrByName(str);
        sprCountryImage.spriteName = countryData.templateData.image;

        ShowCountryInfoAni();
    }

    /// <summary>
    /// Rebuilds the spy rows from scratch on each call. Because it ends with ShowSpyInfoAni, a
    /// resistance change or new buff reported through OnReceiveData also brings the spy board to
    /// the front.
    /// </summary>
    public void ShowSpyInfo()
    {
        uiSpyInfo.gameObject.SetActive(true);
        //先清除孩子节点
        if (goSpyInfoList != null)
        {
            foreach (GameObject element in goSpyInfoList)
            {
                Destroy(element);
            }
            goSpyInfoList.Clear();
        }
        goSpyInfoList = new List<GameObject>();
        //根据难度等级加载不同的描述信息
        string str = countryData.templateData.spyDescription[GameMgr.instance.gameData.level];
        lblSpyDesc.text = DBMgr.instance.GetStrByName(str);
        //通过当前国家的BUFF列表获得情报信息
        int buffNum = 0;
        foreach (BuffModel buff in countryData.buffs)
        {
            // Buffs whose spy text is empty or "0", or that are being destroyed, get no row.
            if (buff.spyDesc != string.Empty && buff.spyDesc != "0" && buff.isDestroying == false)
            {
                GameObject goSpyInfo = Instantiate<GameObject>(prefabSpyInfo);
                goSpyInfo.transform.SetParent(uiSpyList);
                // Rows are 100 units apart, counted over shown buffs only, so skipped buffs leave
                // no gap.
                goSpyInfo.transform.localPosition = new Vector3(prefabSpyInfo.transform.localPosition.x, prefabSpyInfo.transform.localPosition.y - buffNum * 100, 0);
                goSpyInfo.transform.localScale = Vector3.one;
                goSpyInfo.name = "Element";
                goSpyInfo.SetActive(true);
                goSpyInfo.GetComponent<UISprite>().spriteName = buff.spyIcon;
                goSpyInfo.transform.Find("SpyInfor").GetComponent<UILabel>().text = buff.spyDesc;
                goSpyInfoList.Add(goSpyInfo);
                buffNum = buffNum + 1;
            }
        }

        ShowSpyInfoAni();
    }

    public void ShowKingInfo()
    {
        //根据难度等级加载不同的描述信息
        string str = countryData.templateData.kingDesc[GameMgr.instance.gameData.level];
        lblKingDesc.text = DBMgr.instance.GetStrByName(str);
        uiKingInfo.gameObject.SetActive(true);

        ShowKingInfoAni();
    }

    /// <summary>
    /// Loads the named effect from Effect/UI, places it at the panel centre at scale 360 and gives
    /// it an EffectElement with the given time; a soundName of "0" plays no sound, any other plays
    /// "skill/" plus the name.
    /// </summary>
    public void CreateUIEffect(string effectName, float time, string soundName)
    {
        GameObject goEffect = PoolMgr.instance.Load<GameObject>("Effect/UI/" + effectName);
        GameObject goEffectElement = Instantiate<GameObject>(goEffect);
        goEffectElement.transform.SetParent(skinTransform);
        goEffectElement.transform.localScale = new Vector3(360, 360, 1);
        goEffectElement.transform.localPosition = Vector3.zero;
        goEffectElement.name = "UIEffect";
        //设置销毁
        EffectElement ef = goEffectElement.AddComponent<EffectElement>();
        ef.Init(time, false, true);
        if (soundName != "0")
        {
            SoundMgr.instance.PlayClip(goEffectElement, "skill/" + soundName, 1, false);
        }
    }

    /// <summary>
    /// Rebuilds the buttons in sorted order, but unlike InitSkillList it neither sets each
    /// element's country, subscribes it to country events, nor adds buff effects.
    /// </summary>
    public void ShowSkillList()
    {
        foreach (CitySkillElement element in skillElementList)
        {
            Destroy(element.elementGo);
        }
        skillElementList.Clear();
        //排序
        skillList.Sort(new SkillComparer());
        //初始化技能按钮列表
        for (int i = 0; i < skillList.Count; i++)
        {
            GameObject goSkill = Instantiate<GameObject>(prefabSkill);
            goSkill.transform.SetParent(uiSkillList);
            goSkill.transform.localPosition = new Vector3(prefabSkill.transform.localPosition.x + i * 130, prefabSkill.transform.localPosition.y, 0);
            goSkill.transform.localScale = Vector3.one;
            goSkill.transform.Find("Choosen").gameObject.SetActive(false);
            goSkill.name = "SkillElement";
            goSkill.SetActive(true);
            //添加监听
            UIEventListener.Get(goSkill).onClick = ClickButton;
            goSkill.AddComponent(typeof(CitySkillElement));
            CitySkillElement skillElement = goSkill.GetComponent<CitySkillElement>();
            skillElement.Init(skillList[i], goSkill);
            skillElementList.Add(skillElement);
        }
        prefabSkill.SetActive(false);
    }

    /// <summary>
    /// Each tick lets every button refresh its own cooldown display, and re-shows the info of the
    /// one that is selected.
    /// </summary>
    public void OnTimer()
    {
        foreach (CitySkillElement element in skillElementList)
        {
            //刷新技能显示是否cd
            element.ShowCd();
            if (selectedSkillElement != null && selectedSkillElement == element.gameObject)
            {
                ShowSkillInfo(element.skillData);
            }
        }
    }

    public void OnDamageAniTimer()
    {
        //显示关注度和稳健度超过一半时的扣血信息
        ShowStabilitDamageAni();
        ShowAttentionDamageAni();
    }

    /// <summary>
    /// Stability and attention changes redraw the overview; resistance changes and new buffs
    /// rebuild the spy board; other keys are ignored.
    /// </summary>
    public void OnReceiveData(object obj, ValueUpdateEvenArgs args)
    {
        if (args.key == EventMessage.Event_Stability_Change || args.key == EventMessage.Event_Attention_Change)
        {
            ShowOverview();
        }
        else if (args.key == EventMessage.Event_Resistance_Change)
        {
            ShowSpyInfo();
        }
        else if (args.key == EventMessage.Event_Add_Buff)
        {
            ShowSpyInfo();
        }
    }

    /// <summary>
    /// The previous selection is cleared first (which nulls the field) before the new button is
    /// stored and its "Choosen" marker shown.
    /// </summary>
    public SkillModel SelectSkillElement(GameObject elementGo)
    {
        SkillModel skill = elementGo.GetComponent<CitySkillElement>().skillData;
        if (selectedSkillElement != null)
        {
            UnSelectSkillElement(selectedSkillElement);
        }
        selectedSkillElement = elementGo;
        elementGo.transform.Find("Choosen").gameObject.SetActive(true);
        return skill;
    }
    /// <summary>
    /// The field is cleared even when null is passed, which is how the board buttons drop a
    /// selection that may not exist.
    /// </summary>
    public void UnSelectSkillElement(GameObject elementGo)
    {
        selectedSkillElement = null;
        if (elementGo != null)
        {
            elementGo.transform.Find("Choosen").gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Sets the start pose that ShowPanelAni tweens from: skill bar lowered to y -163, all four
    /// boards at x -973, overview transparent, Texture flattened to zero height and the two gauge
    /// pairs tilted by 30 degrees in opposite directions. All four boards take their y and z from
    /// the country board.
    /// </summary>
    private void InitAni()
    {
        Vector3 pos = skinTransform.Find("PanelSkill").localPosition;
        skinTransform.Find("PanelSkill").localPosition = new Vector3(pos.x, -163, pos.z);
        uiCountryInfo.localPosition = new Vector3(-973, uiCountryInfo.localPosition.y, uiCountryInfo.localPosition.z);
        uiSkillInfo.localPosition = new Vector3(-973, uiCountryInfo.localPosition.y, uiCountryInfo.localPosition.z);
        uiKingInfo.localPosition = new Vector3(-973, uiCountryInfo.localPosition.y, uiCountryInfo.localPosition.z);
        uiSpyInfo.localPosition = new Vector3(-973, uiCountryInfo.localPosition.y, uiCountryInfo.localPosition.z);
        skinTransform.Find("PanelTwoKing").GetComponent<UIPanel>().alpha = 0;
        skinTransform.Find("Texture").localScale = new Vector3(1, 0, 1);
        skinTransform.Find("PanelTwoKing/Attention/Background1").localRotation = Quaternion.Euler(0, 0, 30);
        skinTransform.Find("PanelTwoKing/Attention/Background").localRotation = Quaternion.Euler(0, 0, 30);
        skinTransform.Find("PanelTwoKing/Complete/Background1").localRotation = Quaternion.Euler(0, 0, -30);
        skinTransform.Find("PanelTwoKing/Complete/Background").localRotation = Quaternion.Euler(0, 0, -30);
        ShowPanelAni();
    }

    /// <summary>
    /// Timings: the skill bar moves to the local origin in 0.3 s, the overview fades in over 0.3 s
    /// after 0.15 s, Texture regains height in 0.15 s, and the gauges turn upright over 0.3 s after
    /// 0.3 s.
    /// </summary>
    private void ShowPanelAni()
    {
        skinTransform.Find("PanelSkill").DOLocalMove(Vector3.zero, 0.3f);
        UIPanel panel = skinTransform.Find("PanelTwoKing").GetComponent<UIPanel>();
        DOTween.To(() => panel.alpha, x => panel.alpha = x, 1f, 0.3f).SetDelay(0.15f);
        skinTransform.Find("Texture").DOScaleY(1, 0.15f);
        skinTransform.Find("PanelTwoKing/Attention/Background1").DORotate(Vector3.zero, 0.3f).SetDelay(0.3f);
        skinTransform.Find("PanelTwoKing/Attention/Background").DORotate(Vector3.zero, 0.3f).SetDelay(0.3f);
        skinTransform.Find("PanelTwoKing/Complete/Background1").DORotate(Vector3.zero, 0.3f).SetDelay(0.3f);
        skinTransform.Find("PanelTwoKing/Complete/Background").DORotate(Vector3.zero, 0.3f).SetDelay(0.3f);
        // The first board opens 0.3 s later: the spy board when the map marker shows an event
        // (which is then hidden) or spy state, otherwise the country board.
        if(countryData.mapCountryInfoElement.isShowEvent)
        {
            Invoke("ShowSpyInfo",0.3f);
            countryData.mapCountryInfoElement.HideEvent();
        }
        else if(countryData.mapCountryInfoElement.isShowSpy)
        {
            Invoke("ShowSpyInfo",0.3f);
        }
        else
        {
            Invoke("ShowCountryInfo", 0.3f);
        }

    }

    private void HidePanelAni()
    {

    }

    /// <summary>
    /// Each of these four methods slides its own board to -647 and the other three to -973 in 0.25
    /// s, which keeps the one-open-board layout ChangeCountry relies on.
    /// </summary>
    private void ShowCountryInfoAni()
    {
        uiCountryInfo.DOLocalMoveX(-647, 0.25f);
        uiSkillInfo.DOLocalMoveX(-973, 0.25f);
        uiKingInfo.DOLocalMoveX(-973, 0.25f);
        uiSpyInfo.DOLocalMoveX(-973, 0.25f);
    }

    private void ShowSkillInfoAni()
    {
        uiCountryInfo.DOLocalMoveX(-973, 0.25f);
        uiSkillInfo.DOLocalMoveX(-647, 0.25f);
        uiKingInfo.DOLocalMoveX(-973, 0.25f);
        uiSpyInfo.DOLocalMoveX(-973, 0.25f);
    }

    private void ShowSpyInfoAni()
    {
        uiCountryInfo.DOLocalMoveX(-973, 0.25f);
        uiSkillInfo.DOLocalMoveX(-973, 0.25f);
        uiKingInfo.DOLocalMoveX(-973, 0.25f);
        uiSpyInfo.DOLocalMoveX(-647, 0.25f);
    }

    private void ShowKingInfoAni()
    {
        uiCountryInfo.DOLocalMoveX(-973, 0.25f);
        uiSkillInfo.DOLocalMoveX(-973, 0.25f);
        uiKingInfo.DOLocalMoveX(-647, 0.25f);
        uiSpyInfo.DOLocalMoveX(-973, 0.25f);
    }

    private void InitResultLog()
    {
        uiResultLog = skinTransform.Find("ResultLog");
        prefabLog = skinTransform.Find("ResultLog/Log").gameObject;
        logList = new List<ResultLogElement>();
        // The template log is hidden; CreateLog clones it for each entry.
        prefabLog.SetActive(false);
    }

    /// <summary>
    /// Only buffs with a positive first argument are logged. Any running log loop is stopped first.
    /// With nothing to log, the remaining entries are moved up and the list is emptied; otherwise
    /// CreateLog starts with the current count as its reference.
    /// </summary>
    public void ShowResultLog()
    {
        //判断是否是我方buff，是否要显示
        List<BuffModel> myBuffList = new List<BuffModel>();
        foreach (BuffModel buff in countryData.buffs)
        {
            if (buff.args[0] > 0)
            {
                myBuffList.Add(buff);
            }
        }
        if (logCreating != null)
        {
            StopCoroutine(logCreating);
        }
        if (myBuffList.Count > 0)
        {
            logCreating = this.StartCoroutine(CreateLog(myBuffList, myBuffList.Count));
        }
        else
        {
            for (int i = 0; i < logList.Count; i++)
            {
                if (logList[i] != null)
                {
                    logList[i].MoveUp();
                }
            }
            logList.Clear();
        }
    }

    public void ShowStabilitDamageAni()
    {
        //判断是否超过一半并且是减血buff
        if ((countryData.stabilityDamageValue > 0 || countryData.stabilityDamagePercent > 0))
        {
            Transform trans = skinTransform.Find("StabilityDamage");
            // The lookup by name keeps a single effect alive across the one-second timer ticks
            // instead of spawning one per tick.
            if (!trans)
            {
                //对应染血效果
                GameObject goLeftKing = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_leftking");
                GameObject goLeftKingElement = Instantiate<GameObject>(goLeftKing);
                goLeftKingElement.transform.SetParent(skinTransform);
                goLeftKingElement.transform.localPosition = Vector3.one;
                goLeftKingElement.transform.localScale = new Vector3(360, 360, 360);
                goLeftKingElement.name = "StabilityDamage";

                SoundMgr.instance.PlayClip(goLeftKingElement, "sound_panelcity_complete", 0.6f, true);
            }
        }
        else
        {
            if (skinTransform.Find("StabilityDamage") != null)
            {
                Destroy(skinTransform.Find("StabilityDamage").gameObject);
            }
        }
    }

    public void ShowAttentionDamageAni()
    {
        // Reads the tweened gauge rather than the data: the fill is 1 - attention/max, so
        // attention 60 of 100 gives 0.4 and shows the effect. Since the gauge tweens for one
        // second, the effect can switch up to a second after the value changes.
        if (sprAttentionSlider.fillAmount <= 0.5)
        {
            Transform trans = skinTransform.Find("AttentionDamage");
            if (!trans)
            {
                //对应染血效果
                GameObject goRightKing = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_rightking");
                GameObject goRightKingElement = Instantiate<GameObject>(goRightKing);
                goRightKingElement.transform.SetParent(skinTransform);
                goRightKingElement.transform.localPosition = Vector3.one;
                goRightKingElement.transform.localScale = new Vector3(360, 360, 360);
                goRightKingElement.name = "AttentionDamage";
                SoundMgr.instance.PlayClip(goRightKingElement, "sound_panelcity_attention", 0.4f, true);

            }
        }
        else
        {
            if (skinTransform.Find("AttentionDamage") != null)
            {
                Destroy(skinTransform.Find("AttentionDamage").gameObject);
            }

        }
    }

    /// <summary>
    /// Runs while the list still has startCount entries. Each pass spawns one log per buff, waiting
    /// 1/count seconds between them so a pass lasts about one second, then waits 0.1 s. Entries
    /// equal to null are removed instead; the count then stops matching, and once the pass ends the
    /// loop hands back to ShowResultLog to collect the buffs again.
    /// </summary>
    private IEnumerator CreateLog(List<BuffModel> buffList, int startCount)
    {
        while (buffList.Count == startCount)
        {
            Log.Debug(" startCount =    " + startCount);
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i] != null)
                {
                    GameObject log = Instantiate<GameObject>(prefabLog);
                    log.transform.SetParent(uiResultLog);
                    log.transform.localScale = Vector3.one;
                    // Every new log starts 30 units below the template; the MoveUp calls below
                    // shift the older logs out of its way.
                    log.transform.localPosition = new Vector3(prefabLog.transform.localPosition.x, prefabLog.transform.localPosition.y - 30, 0);
                    log.SetActive(true);
                    ResultLogElement element = log.AddComponent<ResultLogElement>();
                    // The shown amount is the buff's first argument scaled by game speed and
                    // truncated: 2.5 at speed 2 shows 5.
                    string content = DBMgr.instance.GetStrByName("CODE_CITY_KILL") + ((int)(buffList[i].args[0] * GameMgr.instance.gameData.timeSpeed)).ToString();
                    // The value passed to Init is 80% of the spacing between logs, e.g. 0.2 for
                    // four buffs.
                    element.Init(content, (1f / buffList.Count) * 0.8f);
                    for (int j = 0; j < logList.Count; j++)
                    {
                        logList[j].MoveUp();
                    }

                    if (logList.Count > 1)
                    {
                        logList.RemoveAt(0);
                    }
                    logList.Add(element);
                }
                else
                {
                    buffList.RemoveAt(i);
                }
                Log.Debug(" i =" + i);
                yield return new WaitForSeconds(1f / buffList.Count);
            }
            yield return new WaitForSeconds(0.1f);
        }
        ShowResultLog();
    }

    /// <summary>
    /// The unlock effect lives two seconds and ShowSkillMoveAni is invoked after the same two
    /// seconds; isUnlockAni blocks further unlock clicks until then.
    /// </summary>
    private void ShowUnlockAni(GameObject elementGo)
    {
        isUnlockAni = true;
        unlockSkillElement = elementGo;
        GameObject goEffect = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");
        GameObject goEffectElement = Instantiate<GameObject>(goEffect);
        goEffectElement.transform.SetParent(elementGo.transform);
        goEffectElement.transform.localPosition = new Vector3(435, 287, 0);
        goEffectElement.transform.localScale = new Vector3(360, 360, 360);
        //设置销毁
        EffectElement ef = goEffectElement.AddComponent<EffectElement>();
        ef.Init(2.0f, false, true);

        SoundMgr.instance.PlayClip(skinTransform.gameObject, "sound_panelcity_skill_unlock", 1, false);
        Invoke("ShowSkillMoveAni", 2);
    }

    /// <summary>
    /// The unlock can change the sort order, so the list is sorted again and each button slides
    /// over one second to -560 plus 130 per index (index 2 goes to -300). This uses a fixed -560
    /// for the first slot, not the template's x used by InitSkillList.
    /// </summary>
    private void ShowSkillMoveAni()
    {
        skillList.Sort(new SkillComparer());
        for (int i = 0; i < skillElementList.Count; i++)
        {
            SkillModel skillData = skillElementList[i].skillData;
            int listIndex = skillList.IndexOf(skillData);
            float pos = -560 + listIndex * 130;
            skillElementList[i].elementGo.transform.DOLocalMoveX(pos, 1f);
        }
        // Re-running Init with the same skill makes the unlocked button redraw its enabled state.
        unlockSkillElement.GetComponent<CitySkillElement>().Init(unlockSkillElement.GetComponent<CitySkillElement>().skillData, unlockSkillElement);
        if (selectedSkillElement != null)
        {
            ShowSkillInfo(selectedSkillElement.GetComponent<CitySkillElement>().skillData);
        }
        isUnlockAni = false;
    }
    /// <summary>
    /// Undoes what opening set up: coroutines, both timers, the data subscription, the map info
    /// hiding and the fog. With isBack true the map view returns to the map object mapped from this
    /// country's template type id.
    /// </summary>
    public void ClosePanel(bool isBack = true)
    {
        GameMgr.instance.isOpenPanelCity = false;
        SoundMgr.instance.ChangeBgmVol(1);
        StopAllCoroutines();
        timer.Destroy();
        damageAniTimer.Destroy();
        timer = null;
        countryData.ValueUpdateEvent -= new EventHandler<ValueUpdateEvenArgs>(OnReceiveData);
        if (isBack)
        {
            MapMgr.instance.BackToView(MapMgr.instance.gameCountryToMapCountry[countryData.templateData.typeId]);
        }
        MapMgr.instance.ShowAllMapCountryInfo();
        SceneHome.instance.CloseFog();
        HidePanel();
        Close();
    }
}
