/*
 * Drives the login screen through three pages whose state lives in fields: the chosen scenario and
 * its lock state, the building objects the player picked, and a difficulty level from 0 to 2.
 * Every button click, including the clones wired in InitUI, arrives at OnClick and is dispatched
 * by the clicked GameObject's name in ClickButton. Data comes from DBMgr: InitData sorts the
 * scenarios by order, and InitUI builds one button per scenario before showing the first page.
 * StartNewGame merges the given and chosen buildings and starts GameMgr.CreateNewGame; once a
 * start or continue begins, isStarting makes ClickButton ignore every later click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 登录场景 - choose a scenario, its buildings and the difficulty, then start (or continue) a game
/// Three pages, one active at a time: PageScenario, PageBuilding, PageDifficulty
/// </summary>
public class SceneLogin : SceneBase
{
    // 单例静态实例
    static SceneLogin _instance;

    #region 剧本 (scenario page)
    // scenarios sorted by order
    public List<ScenarioModel> scenarioModels = new List<ScenarioModel>();
    // chosen scenario
    public uint scenarioId;
    /// <summary>
    /// Copied from the chosen template's name and medal by ChooseScenario.
    /// </summary>
    public string scenarioName, scenarioIcon;
    // medal of the scenario before the chosen one (buy panel)
    public string IconDemand;
    /// <summary>
    /// Keys into the localized strings; ChooseScenario shows nextText for unlocked scenarios and
    /// unlockText for locked ones.
    /// </summary>
    public string nextText = "CODE_SceneLogin_Next";
    public string unlockText = "CODE_SceneLogin_Unlock";
    // label of BtnNext
    public UILabel lblNext;
    // 0 = chosen scenario unlocked, 1 = locked
    public int lockState;
    // buy panel opened from: 0 = BtnBuy, 1 = BtnNext of a locked scenario
    public int buyOpenedFrom;
    // true = buy panel opened by BtnBuy
    public bool isOpenedByBtnBuy;
    // scenarios bought in the buy panel
    public List<uint> buylist = new List<uint>();
    #endregion

    #region 建筑 (building page)
    // slots of the chosen buildings (each named after the building it holds)
    public List<GameObject> selectSlots = new List<GameObject>();
    // chosen building objects
    public List<GameObject> selectedBuildings = new List<GameObject>();
    // one object per selectable building
    public List<GameObject> allBuildings = new List<GameObject>();
    // 1 = the touched building can be chosen
    public int selectState;
    // label of BtnChoose
    public UILabel selectLabel;
    /// <summary>
    /// Key shown on BtnChoose while the touched building can still be chosen.
    /// </summary>
    public string selectText = "CODE_SceneLogin_Select";
    #endregion

    // pages
    private GameObject pageScenario;
    private GameObject pageBuilding;
    private GameObject pageDifficulty;
    // screen-wide cover blocking touches
    private GameObject keepOut;
    // scenario buttons
    private GameObject prefabScenario;
    /// <summary>
    /// Index i is the button for scenarioModels[i]; ClickButton relies on this to map a clicked
    /// button to its scenario.
    /// </summary>
    private List<GameObject> scenarioBtnList = new List<GameObject>();
    private UISprite sprScenarioIcon;
    private UILabel lblScenarioName;
    private UILabel lblScenarioDesc;
    // continue button
    private GameObject btnContinue;
    // building rows
    private GameObject prefabBuilding;
    /// <summary>
    /// Keyed by the building's display name, which is also its row and filled-slot GameObject name;
    /// because it uses the indexer, two buildings with the same name keep only the later id.
    /// </summary>
    private Dictionary<string, uint> buildingNameToId = new Dictionary<string, uint>();
    // the touched building
    private GameObject curBuilding;
    private Transform uiSkill;
    /// <summary>
    /// Every PanelSelect SlotN in the skin; selectSlots takes the first selectableNum of them.
    /// </summary>
    private List<Transform> slotList = new List<Transform>();
    private UILabel lblSelectCount;
    /// <summary>
    /// Copied from the scenario; it is both the cap on choices and the count required before the
    /// difficulty page opens.
    /// </summary>
    private int selectableNum;
    // difficulty
    private int level;
    /// <summary>
    /// Index equals the difficulty passed to ChooseLevel: 0 easy, 1 normal, 2 hard.
    /// </summary>
    private List<GameObject> levelBtnList = new List<GameObject>();
    private UILabel lblDifficultyScenario;
    // a new or saved game is starting
    private bool isStarting;

    #region 单例

    public static SceneLogin instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Login/SceneLogin");
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        _instance = this;

        // InitData must run before InitUI, which creates one button per sorted scenario.
        InitData();
        InitUI();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // a dragged SlotDragItem destroys itself: give its slot a new one
        if (pageBuilding.activeSelf)
        {
            AddSlotDragItems();
        }
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    void InitData()
    {
        // Clearing first keeps a repeated call from duplicating scenarios.
        scenarioModels.Clear();
        scenarioModels.AddRange(DBMgr.instance.scenarioModels.Values);
        // Ascending order, so scenarioModels[0] is the scenario chosen when the page opens.
        scenarioModels.Sort((a, b) => a.mScenarioTemplate.order.CompareTo(b.mScenarioTemplate.order));
    }

    void InitUI()
    {
        SoundMgr.instance.PlayBgm("bgm_login");

        pageScenario = skinTransform.Find("PageScenario").gameObject;
        pageBuilding = skinTransform.Find("PageBuilding").gameObject;
        pageDifficulty = skinTransform.Find("PageDifficulty").gameObject;
        keepOut = skinTransform.Find("KeepOut").gameObject;
        // The cover starts hidden; IsKeepOut shows or hides it later.
        keepOut.SetActive(false);

        // scenario page
        prefabScenario = skinTransform.Find("PageScenario/ScenarioList/Element1").gameObject;
        // The template stays hidden and is only cloned.
        prefabScenario.SetActive(false);
        sprScenarioIcon = skinTransform.Find("PageScenario/Info/Icon").GetComponent<UISprite>();
        lblScenarioName = skinTransform.Find("PageScenario/Info/Name").GetComponent<UILabel>();
        lblScenarioDesc = skinTransform.Find("PageScenario/Info/Description").GetComponent<UILabel>();
        lblNext = skinTransform.Find("PageScenario/BtnNext/Label").GetComponent<UILabel>();
        btnContinue = skinTransform.Find("PageScenario/BtnContinue").gameObject;

        for (int i = 0; i < scenarioModels.Count; i++)
        {
            GameObject go = Instantiate<GameObject>(prefabScenario);
            go.transform.SetParent(prefabScenario.transform.parent);
            // Buttons step 130 units to the right, e.g. the third (i = 2) sits 260 to the right of
            // the template.
            go.transform.localPosition = new Vector3(prefabScenario.transform.localPosition.x + i * 130, prefabScenario.transform.localPosition.y, 0);
            go.transform.localScale = Vector3.one;
            go.name = "BtnScenario" + (i + 1);
            go.transform.Find("Choosen").gameObject.SetActive(false);
            go.SetActive(true);
            // clones have no listener
            UIEventListener.Get(go).onClick = OnClick;
            scenarioBtnList.Add(go);
        }

        // building page
        prefabBuilding = skinTransform.Find("PageBuilding/BuildingList/Element1").gameObject;
        prefabBuilding.SetActive(false);
        uiSkill = skinTransform.Find("PageBuilding/Skill");
        selectLabel = skinTransform.Find("PageBuilding/BtnChoose/Label").GetComponent<UILabel>();
        lblSelectCount = skinTransform.Find("PageBuilding/PanelSelect/Count").GetComponent<UILabel>();
        // Collects Slot1, Slot2 and so on until the first missing index, so a gap in the numbering
        // ends the list early.
        for (int i = 1; skinTransform.Find("PageBuilding/PanelSelect/Slot" + i) != null; i++)
        {
            slotList.Add(skinTransform.Find("PageBuilding/PanelSelect/Slot" + i));
        }

        // difficulty page
        levelBtnList.Add(skinTransform.Find("PageDifficulty/BtnEasy").gameObject);
        levelBtnList.Add(skinTransform.Find("PageDifficulty/BtnNormal").gameObject);
        levelBtnList.Add(skinTransform.Find("PageDifficulty/BtnHard").gameObject);
        // Labels are localized once here; the order Easy, Normal, Hard fixes the index-to-level
        // mapping.
        levelBtnList[0].transform.Find("Label").GetComponent<UILabel>().text = DBMgr.instance.GetStrByName("CODE_SceneLogin_simplet");
        levelBtnList[1].transform.Find("Label").GetComponent<UILabel>().text = DBMgr.instance.GetStrByName("CODE_SceneLogin_Normal");
        levelBtnList[2].transform.Find("Label").GetComponent<UILabel>().text = DBMgr.instance.GetStrByName("CODE_SceneLogin_difficult");
        lblDifficultyScenario = skinTransform.Find("PageDifficulty/Scenario/Name").GetComponent<UILabel>();

        ShowScenarioPage();
    }

    #region 剧本页

    void ShowScenarioPage()
    {
        pageScenario.SetActive(true);
        pageBuilding.SetActive(false);
        pageDifficulty.SetActive(false);

        ShowScenarioBtns();
        ShowContinue();
        // Returning to this page always reselects the first scenario and drops an earlier choice;
        // with no scenarios nothing is chosen.
        if (scenarioModels.Count > 0)
        {
            ChooseScenario(scenarioModels[0].mScenarioTemplate.typeId);
        }
    }

    /// <summary>
    /// redraw the scenario buttons (after buying)
    /// </summary>
    public void ShowScenarioBtns()
    {
        // Bounded by both lists in case their counts differ.
        for (int i = 0; i < scenarioBtnList.Count && i < scenarioModels.Count; i++)
        {
            ScenarioTemplate template = scenarioModels[i].mScenarioTemplate;
            UISprite sprite = scenarioBtnList[i].transform.Find("Background").GetComponent<UISprite>();
            // Unlocked scenarios show the medal sprite; locked ones show the medal name with
            // "_unlock" appended.
            if (DBMgr.instance.userData.unlockScenarios.Contains(template.typeId))
            {
                sprite.spriteName = template.medal;
            }
            else
            {
                sprite.spriteName = template.medal + "_unlock";
            }
        }
        // the buy panel may have changed the chosen scenario
        if (scenarioId != 0)
        {
            ChooseScenario(scenarioId);
        }
    }

    void ChooseScenario(uint id)
    {
        // Walks every scenario to set each highlight and fills the info panel only for the
        // matching id; an unknown id clears every highlight and changes nothing else.
        for (int i = 0; i < scenarioModels.Count; i++)
        {
            ScenarioTemplate template = scenarioModels[i].mScenarioTemplate;
            bool isChosen = template.typeId == id;
            if (i < scenarioBtnList.Count)
            {
                scenarioBtnList[i].transform.Find("Choosen").gameObject.SetActive(isChosen);
            }
            if (!isChosen)
            {
                continue;
            }

            scenarioId = template.typeId;
            scenarioName = template.name;
            scenarioIcon = template.medal;
            // IconDemand is the medal of the scenario just before this one in sorted order, or the
            // scenario's own medal when it is first.
            IconDemand = i > 0 ? scenarioModels[i - 1].mScenarioTemplate.medal : template.medal;
            lblScenarioName.text = template.name;
            lblScenarioDesc.text = template.description;

            if (DBMgr.instance.userData.unlockScenarios.Contains(scenarioId))
            {
                sprScenarioIcon.spriteName = template.medal;
                lblNext.text = DBMgr.instance.GetStrByName(nextText);
                // lockState decides whether BtnNext opens the building page (0) or the buy panel
                // (1).
                lockState = 0;
            }
            else
            {
                sprScenarioIcon.spriteName = template.medal + "_unlock";
                lblNext.text = DBMgr.instance.GetStrByName(unlockText);
                lockState = 1;
            }
        }
    }

    /// <summary>
    /// continue button, only while a saved game exists
    /// </summary>
    void ShowContinue()
    {
        Dictionary<uint, SaveOverviewProfile> saves = DBMgr.instance.saveFileList.saveFileList;
        if (saves.Count == 0)
        {
            btnContinue.SetActive(false);
            return;
        }

        btnContinue.SetActive(true);
        // Only the first entry is shown because of the break; SaveData keeps a single entry
        // anyway.
        foreach (KeyValuePair<uint, SaveOverviewProfile> pair in saves)
        {
            SaveOverviewProfile save = pair.Value;
            // Throws if the saved scenario id is missing from the loaded tables.
            btnContinue.transform.Find("Name").GetComponent<UILabel>().text = DBMgr.instance.scenarioModels[pair.Key].mScenarioTemplate.name;

            string lv = save.level;
            // The texts "0", "1" and "2" are replaced by the localized difficulty; any other value
            // is shown as saved.
            if (lv == "0")
            {
                lv = DBMgr.instance.GetStrByName("CODE_SceneLogin_simplet");
            }
            else if (lv == "1")
            {
                lv = DBMgr.instance.GetStrByName("CODE_SceneLogin_Normal");
            }
            else if (lv == "2")
            {
                lv = DBMgr.instance.GetStrByName("CODE_SceneLogin_difficult");
            }
            btnContinue.transform.Find("Level").GetComponent<UILabel>().text = lv;

            // time left in days
            int leftTime = int.Parse(save.leftTime);
            // Integer division splits days into years and days, e.g. 400 shows 1 year and 35 days.
            btnContinue.transform.Find("Time").GetComponent<UILabel>().text = leftTime / 365 + DBMgr.instance.GetStrByName("CODE_ORGANIZE_YEAR") + leftTime % 365 + DBMgr.instance.GetStrByName("CODE_ORGANIZE_DAY");
            break;
        }
    }

    /// <summary>
    /// the login screen makes no unlock effect of its own
    /// </summary>
    public void DestroyEffect()
    {
    }

    /// <summary>
    /// show or hide the cover after a delay
    /// </summary>
    public IEnumerator IsKeepOut(bool show, float delay)
    {
        // Runs only when started through StartCoroutine; the cover changes after the delay in
        // seconds.
        yield return new WaitForSeconds(delay);
        keepOut.SetActive(show);
    }

    #endregion

    #region 建筑页

    void ShowBuildingPage(bool isNew)
    {
        pageScenario.SetActive(false);
        pageBuilding.SetActive(true);
        pageDifficulty.SetActive(false);

        // With isNew false, as from the difficulty page's back button, the existing rows and
        // choices are kept.
        if (isNew)
        {
            CreateBuildings();
        }
    }

    void CreateBuildings()
    {
        // Rebuilding drops all earlier rows and selections, so choosing another scenario starts
        // the selection over.
        for (int i = 0; i < allBuildings.Count; i++)
        {
            Destroy(allBuildings[i]);
        }
        allBuildings.Clear();
        selectedBuildings.Clear();
        buildingNameToId.Clear();
        curBuilding = null;
        selectState = 0;
        selectLabel.text = DBMgr.instance.GetStrByName(selectText);
        uiSkill.gameObject.SetActive(false);

        ScenarioTemplate scenario = DBMgr.instance.scenarioModels[scenarioId].mScenarioTemplate;
        foreach (uint id in scenario.selectableBuildings)
        {
            BuildingTemplate template = DBMgr.instance.buildingTemplates[id];
            GameObject go = Instantiate<GameObject>(prefabBuilding);
            go.transform.SetParent(prefabBuilding.transform.parent);
            // Four per row, 130 units apart: the sixth building (index 5) goes one column right
            // and one row down.
            go.transform.localPosition = new Vector3(prefabBuilding.transform.localPosition.x + (allBuildings.Count % 4) * 130, prefabBuilding.transform.localPosition.y - (allBuildings.Count / 4) * 130, 0);
            go.transform.localScale = Vector3.one;
            go.name = template.name;
            go.transform.Find("Name").GetComponent<UILabel>().text = template.name;
            go.transform.Find("Choosen").gameObject.SetActive(false);
            go.transform.Find("Selected").gameObject.SetActive(false);
            // Locked buildings show the icon name with "_unlock" appended and cannot be chosen.
            if (DBMgr.instance.userData.unlockBuildings.Contains(template.typeId))
            {
                go.transform.Find("Icon").GetComponent<UISprite>().spriteName = template.icon;
            }
            else
            {
                go.transform.Find("Icon").GetComponent<UISprite>().spriteName = template.icon + "_unlock";
            }
            go.SetActive(true);
            // clones have no listener
            UIEventListener.Get(go).onClick = OnClick;
            allBuildings.Add(go);
            // The row's name doubles as its key, so a click can be resolved back to the building
            // id.
            buildingNameToId[go.name] = template.typeId;
        }

        // one slot per selectable building
        selectableNum = scenario.selectableNum;
        selectSlots.Clear();
        // Slots beyond selectableNum are hidden, e.g. selectableNum 3 with five slots shows Slot1
        // to Slot3.
        for (int i = 0; i < slotList.Count; i++)
        {
            slotList[i].gameObject.SetActive(i < selectableNum);
            if (i < selectableNum)
            {
                selectSlots.Add(slotList[i].gameObject);
            }
        }
        ShowSelectSlots();
    }

    void ChooseBuilding(GameObject go)
    {
        uint id = buildingNameToId[go.name];
        // A locked building only shows a tip; curBuilding and the highlights stay as they were.
        if (!DBMgr.instance.userData.unlockBuildings.Contains(id))
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_SceneLogin_BuildingLock"), 2f);
            return;
        }

        curBuilding = go;
        for (int i = 0; i < allBuildings.Count; i++)
        {
            allBuildings[i].transform.Find("Choosen").gameObject.SetActive(allBuildings[i] == go);
        }
        ShowSelectState();

        // its two skills
        BuildingTemplate template = DBMgr.instance.buildingTemplates[id];
        uiSkill.gameObject.SetActive(true);
        uiSkill.Find("Name").GetComponent<UILabel>().text = template.name;
        // Reads skillList[0] and [1], so every selectable building needs at least two skills in
        // its table row.
        for (int i = 0; i < 2; i++)
        {
            Transform skill = uiSkill.Find("Skill" + (i + 1));
            SkillTemplate skillTemplate = DBMgr.instance.skillTemplates[template.skillList[i]];
            skill.Find("Icon").GetComponent<UISprite>().spriteName = skillTemplate.skillIcon;
            skill.Find("Name").GetComponent<UILabel>().text = skillTemplate.skillName;
        }
    }

    // BtnChoose label: can the touched building be chosen
    void ShowSelectState()
    {
        // selectState 0 blocks SelectBuilding for a building already chosen; a null curBuilding
        // reports 1, but SelectBuilding rejects null separately.
        if (curBuilding != null && selectedBuildings.Contains(curBuilding))
        {
            selectState = 0;
            selectLabel.text = DBMgr.instance.GetStrByName("CODE_SceneLogin_Selected");
        }
        else
        {
            selectState = 1;
            selectLabel.text = DBMgr.instance.GetStrByName(selectText);
        }
    }

    void SelectBuilding()
    {
        if (curBuilding == null || selectState != 1)
        {
            return;
        }
        // Choices stop at selectableNum; e.g. with 3 of 3 already chosen, a tip is shown instead.
        if (selectedBuildings.Count >= selectableNum)
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_SceneLogin_SelectFull"), 2f);
            return;
        }

        selectedBuildings.Add(curBuilding);
        curBuilding.transform.Find("Selected").gameObject.SetActive(true);
        ShowSelectState();
        ShowSelectSlots();
    }

    /// <summary>
    /// redraw the slots from selectedBuildings
    /// </summary>
    public void ShowSelectSlots()
    {
        // Slot i shows selectedBuildings[i] in list order; empty slots get their SlotN name back
        // so no old building name stays on them.
        for (int i = 0; i < selectSlots.Count; i++)
        {
            GameObject bg = selectSlots[i].transform.Find("Bg").gameObject;
            if (i < selectedBuildings.Count)
            {
                // SlotDragItem finds the building by the slot's name
                selectSlots[i].name = selectedBuildings[i].name;
                bg.GetComponent<UISprite>().spriteName = DBMgr.instance.buildingTemplates[buildingNameToId[selectedBuildings[i].name]].icon;
                bg.SetActive(true);
            }
            else
            {
                selectSlots[i].name = "Slot" + (i + 1);
                bg.SetActive(false);
            }
        }
        // Shows chosen over required, e.g. "2/3".
        lblSelectCount.text = selectedBuildings.Count + "/" + selectableNum;

        AddSlotDragItems();
    }

    void AddSlotDragItems()
    {
        for (int i = 0; i < selectSlots.Count; i++)
        {
            GameObject bg = selectSlots[i].transform.Find("Bg").gameObject;
            // Adds a drag item only where none exists, so calling this every frame from OnUpdate
            // does not stack components.
            if (bg.GetComponent<SlotDragItem>() == null)
            {
                bg.AddComponent<SlotDragItem>();
            }
        }
    }

    #endregion

    #region 难度页

    void ShowDifficultyPage()
    {
        pageScenario.SetActive(false);
        pageBuilding.SetActive(false);
        pageDifficulty.SetActive(true);

        lblDifficultyScenario.text = scenarioName;
        // Reapplies the stored level, so returning keeps the last choice; the first visit shows
        // level 0.
        ChooseLevel(level);
    }

    void ChooseLevel(int lv)
    {
        level = lv;
        for (int i = 0; i < levelBtnList.Count; i++)
        {
            levelBtnList[i].transform.Find("Choosen").gameObject.SetActive(i == level);
        }
    }

    void StartNewGame()
    {
        // Blocks a second start while the first coroutine runs; the flag is not reset here.
        if (isStarting)
        {
            return;
        }
        isStarting = true;

        // Starts from a copy of the given buildings and appends chosen ones not already present,
        // e.g. given [1, 2] and chosen [2, 5] give [1, 2, 5].
        List<uint> buildingIds = new List<uint>(DBMgr.instance.scenarioModels[scenarioId].mScenarioTemplate.givenBuildings);
        for (int i = 0; i < selectedBuildings.Count; i++)
        {
            uint id = buildingNameToId[selectedBuildings[i].name];
            if (!buildingIds.Contains(id))
            {
                buildingIds.Add(id);
            }
        }
        StartCoroutine(GameMgr.instance.CreateNewGame(scenarioId, level, buildingIds));
    }

    #endregion

    void ClickButton(GameObject click)
    {
        Log.Debug("click " + click.name);
        // After a start or continue every click is ignored, before any sound or animation.
        if (isStarting)
        {
            return;
        }
        SoundMgr.instance.PlayClip(skinTransform.gameObject, "sound_btn_normal");
        // Every other button shrinks to 0.9 and springs back, 0.1 seconds each way.
        if (click.name != "DifficultyUIBtnNext" && click.name != "BtnContinue")
        {
            click.transform.DOScale(0.9f, 0.1f).OnComplete(() => {
                click.transform.DOScale(1f, 0.1f);
            });
        }
        // the guide follows these touches; before the scene may change
        DispatchUIClickEvent(EventMessage.Event_ClickUI, click);

        // scenario page
        if (click.name.StartsWith("BtnScenario"))
        {
            // IndexOf maps the clicked clone to its scenario by position; another object whose
            // name starts with BtnScenario gives -1 and is ignored.
            int index = scenarioBtnList.IndexOf(click);
            if (index >= 0)
            {
                ChooseScenario(scenarioModels[index].mScenarioTemplate.typeId);
            }
        }
        else if (click.name == "BtnNext")
        {
            if (lockState == 0)
            {
                ShowBuildingPage(true);
            }
            else
            {
                // On a locked scenario, BtnNext opens the same buy panel as BtnBuy but records
                // buyOpenedFrom 1.
                isOpenedByBtnBuy = false;
                buyOpenedFrom = 1;
                PanelMgr.Instance.ShowPanel(PanelType.PanelBuyScenario);
            }
        }
        else if (click.name == "BtnBuy")
        {
            isOpenedByBtnBuy = true;
            buyOpenedFrom = 0;
            PanelMgr.Instance.ShowPanel(PanelType.PanelBuyScenario);
        }
        else if (click.name == "BtnOption")
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelOptionMenu);
        }
        else if (click.name == "Information")
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsMain);
        }
        else if (click.name == "BtnContinue")
        {
            // Set here directly because this path does not go through StartNewGame, so continuing
            // also locks the screen.
            isStarting = true;
            StartCoroutine(GameMgr.instance.ContinueGame());
        }
        // building page
        else if (buildingNameToId.ContainsKey(click.name) && allBuildings.Contains(click))
        {
            // Both checks are needed because filled slots carry building names; only real rows in
            // allBuildings count as choosing a building.
            ChooseBuilding(click);
        }
        else if (click.name == "BtnChoose")
        {
            SelectBuilding();
        }
        else if (click.name == "SelectUIBtnNext")
        {
            // Fewer than selectableNum choices keep the player on this page with a tip.
            if (selectedBuildings.Count >= selectableNum)
            {
                ShowDifficultyPage();
            }
            else
            {
                TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_SceneLogin_SelectEnough"), 2f);
            }
        }
        else if (click.name == "SelectUIBtnBack")
        {
            // The cancel sound plays on top of the normal button sound played above.
            SoundMgr.instance.PlayClip(skinTransform.gameObject, "sound_btn_cancel");
            ShowScenarioPage();
        }
        else if (click.name == "InformationSelect")
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsSelect);
        }
        // difficulty page
        else if (click.name == "BtnEasy")
        {
            ChooseLevel(0);
        }
        else if (click.name == "BtnNormal")
        {
            ChooseLevel(1);
        }
        else if (click.name == "BtnHard")
        {
            ChooseLevel(2);
        }
        else if (click.name == "DifficultyUIBtnNext")
        {
            StartNewGame();
        }
        else if (click.name == "DifficultyUIBtnBack")
        {
            SoundMgr.instance.PlayClip(skinTransform.gameObject, "sound_btn_cancel");
            // Going back from difficulty keeps the current rows and choices.
            ShowBuildingPage(false);
        }
        else if (click.name == "InformationDifficulty")
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsDifficulty);
        }
        else if (click.name == "InformationCreateGame")
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsCreateGame);
        }
    }
}
