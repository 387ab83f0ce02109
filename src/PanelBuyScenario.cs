/*
 * Shows a shop panel with one button per scenario, locked scenarios first, and lets the player
 * pick a locked scenario and buy it or buy every scenario through Store.Purchase. OnStart builds
 * lockScenarios from SceneLogin.instance.scenarioModels minus
 * DBMgr.instance.userData.unlockScenarios, orders them into sortedScenarios, clones one button per
 * entry, fills the header and loads the particle effects. Clicks go to ClickButton, and
 * SceneLogin.instance.scenarioId holds the current selection that BtnCash buys. The purchase
 * callbacks OnBuy and OnBuyAll store the new ids and save user data. They then run timed Invoke
 * calls and coroutines that swap sprites, advance the selection, slide buttons into place and
 * close the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
public class PanelBuyScenario : PanelBase
{
    #region 请求解锁修改
    float coin = 100.0f;
    float priceNumber = 5f;

    #endregion
    #region 变量声明
    Transform bttParent;
    string btt_Aud, return_Aud, unlock_Aud;
    AudioSource m_Audio;
    string boughtNames;
    /// <summary>
    /// Scenarios whose typeId is not in unlockScenarios, in scenarioModels order. FindLockScenarios
    /// rebuilds it, NextIconShow removes a bought entry and BoughtBttShow clears it.
    /// </summary>
    List<ScenarioModel> lockScenarios = new List<ScenarioModel>();
    /// <summary>
    /// Cloned buttons, each GameObject named after its scenario's template name. Every lookup below
    /// matches buttons to scenarios by that name.
    /// </summary>
    List<GameObject> scenarioBtts = new List<GameObject>();
    int unlockType;
    UILabel test;
    int index;
    bool Isbuy;
    string bttIconName;
    GameObject bttIcon;
    string lockText;
    UILabel unlockName;
    UISprite unlockIcon,IconDemand;
    /// <summary>
    /// Scenario id captured by InfoShow. BuySuccess checks it against unlockScenarios to pick the
    /// next-button text and lockState.
    /// </summary>
    uint ID;
    bool isOpenedByBtnBuy;
    /// <summary>
    /// Locked scenarios first, then unlocked ones. Index i here is button i, placed at x = -280 +
    /// 130 * i.
    /// </summary>
    List<ScenarioModel> sortedScenarios = new List<ScenarioModel>();
    GameObject prefabBtt, bttEffect, unlockEffect, panelTittle, btnCash, btnFrontScenario;
    List<GameObject> EffectList = new List<GameObject>();
    uint unlockId;
    #endregion
    #region 继承重载

    protected override void OnStart()
    {
        base.OnStart();
        // buylist collects the typeIds bought while this panel is open (see BuySuccess), so it
        // starts empty each time.
        SceneLogin.instance.buylist.Clear();

        //界面渐显
        UIPanel m_panel = skinTransform.gameObject.GetComponent<UIPanel>();
        // Fade in: alpha starts at 0 and tweens to 1 over 0.4 s.
        m_panel.alpha = 0;
        DOTween.To(() =>
        {
            return m_panel.alpha;
        }
        , (x) =>
        {
            m_panel.alpha = x;
        },
        1, 0.4f);


        // The order matters. SortScenarios and ScenarioBttShow both read lockScenarios, and
        // ScenarioBttShow needs sortedScenarios.
        FindLockScenarios();
        SortScenarios();
        ScenarioBttShow();

        InfoShowStart();
        // EffectLoading parents the effect to unlockIcon, which InfoShowStart assigns, so it must
        // run after it.
        EffectLoading();

        
        //声音
        m_Audio = skinTransform.GetComponent<AudioSource>();
        btt_Aud = "sound_btn_normal";
        return_Aud = "sound_btn_cancel";

        unlock_Aud = "sound_panelcity_skill_unlock";
        // bttParent must be set before BttEffectLoading parents the button effect to it.
        bttParent = skinTransform.Find("SVPanelSenario");
        BttEffectLoading();
        LockLabelShow();
        AllBoughtHide();

        // Runs last so its medal sprites override the ones ScenarioBttShow set.
        BttMedalShow();
    }

    void AudioPlay(string clip)
    {
        SoundMgr.instance.PlayClip(skinTransform.gameObject, clip);

    }
    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Common/PanelBuyScenario");
        _type = PanelType.PanelBuyScenario;
        _showStyle = PanelMgr.PanelShowStyle.Nomal;
        base.OnInitSkin();
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        // Panel clicks and the scenario buttons (wired via UIEventListener) both end up in
        // ClickButton.
        ClickButton(click);
    }
    #endregion
    #region 自定义  
    //按钮缩放动画
    void BttScNarrow(GameObject obj)
    {
        // Snap to 90% scale, then tween back to full size over 0.2 s.
        obj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        obj.transform.DOScale(Vector3.one, 0.2f);
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    void CloseAllBuy()
    {
        // Tells SceneLogin to show its scenario buttons before this panel closes.
        SceneLogin.instance.ShowScenarioBtns();
        Close();
    }

    /// <summary>
    /// 解锁按钮
    /// </summary>
    void BuySuccess()
    {
        // OnBuy has already added scenarioId to unlockScenarios, but lockScenarios is not rebuilt
        // yet, so the bought scenario is still found here at index i.
        for (int i = 0; i < lockScenarios.Count; i++)
        {
            if (lockScenarios[i].mScenarioTemplate.typeId == SceneLogin.instance.scenarioId)
            {
                bttEffect.SetActive(true);
                bttEffect.transform.Find("ji neng jiesuo").GetComponent<ParticleSystem>().Play();
                for (int j = 0; j < scenarioBtts.Count; j++)
                {
                    if (lockScenarios[i].mScenarioTemplate.name == scenarioBtts[j].name)

                    {
                        // Moves the shared button effect onto the bought scenario's button and
                        // remembers that button for LockIconShow.
                        bttEffect.transform.localPosition = scenarioBtts[j].gameObject.transform.localPosition;
                        bttIcon = scenarioBtts[j].gameObject;

                    }
                }
                lockText = lockScenarios[i].mScenarioTemplate.name;
                // The "0" suffix is the same sprite BttMedalShow uses for a scenario with no
                // scenarioComplete entry.
                bttIconName = lockScenarios[i].mScenarioTemplate.medal + "0";

                // Invoke by name: LockIconShow swaps the button sprite 1.8 s later, after the
                // particle effect has played.
                Invoke("LockIconShow", 1.8f);
                AudioPlay(unlock_Aud);

                unlockEffect.SetActive(true);
                unlockEffect.transform.Find("ji neng jiesuo").GetComponent<ParticleSystem>().Play();

                // Both coroutines get the same index i. UnlockIconShow reads it at 1.8 s, before
                // NextIconShow removes the entry at 2.5 s.
                StartCoroutine(UnlockIconShow(1.8f, i));
                SceneLogin.instance.buylist.Add(lockScenarios[i].mScenarioTemplate.typeId);
                StartCoroutine(NextIconShow(2.5f,i));
        
            }
        }
       

        // ID was set in InfoShow. If it is now unlocked, SceneLogin shows the next text with
        // lockState 0; otherwise it shows the unlock text with lockState 1.
        if (DBMgr.instance.userData.unlockScenarios.Contains(ID))
        {
            SceneLogin.instance.lblNext.text = DBMgr.instance.GetStrByName(SceneLogin.instance.nextText);
            SceneLogin.instance.lockState = 0;
        }
        else if (!DBMgr.instance.userData.unlockScenarios.Contains(ID))
        {
            SceneLogin.instance.lblNext.text = DBMgr.instance.GetStrByName(SceneLogin.instance.unlockText);
            SceneLogin.instance.lockState = 1;
        }
    }

    IEnumerator NextIconShow(float time, int i)
    {
        yield return new WaitForSeconds(time);
        // Moves the header and highlight to the next locked entry. Example: locked [A,B,C] and B
        // bought at i=1 selects C and makes C the new scenarioId.
        if (lockScenarios.Count > i+1)
        {
            unlockName.text = lockScenarios[i + 1].mScenarioTemplate.name;
            unlockIcon.spriteName = lockScenarios[i + 1].mScenarioTemplate.medal+"_unlock";
            for (int s = 0; s < scenarioBtts.Count; s++)
            {

                if (scenarioBtts[s].name == lockScenarios[i + 1].mScenarioTemplate.name)
                {

                    scenarioBtts[s].transform.Find("Choosen").gameObject.SetActive(true);
                }
            }

            SceneLogin.instance.scenarioId = lockScenarios[i + 1].mScenarioTemplate.typeId;
        }


        // Wrap case: the last entry was bought, so the header returns to entry 0. scenarioId is
        // not reassigned here. With one locked scenario this shows the one just bought.
        if(lockScenarios.Count <= i+1&&lockScenarios.Count >0) 
        {
            unlockName.text = lockScenarios[0].mScenarioTemplate.name;
            unlockIcon.spriteName = lockScenarios[0].mScenarioTemplate.medal + "_unlock";
            for (int s = 0; s < scenarioBtts.Count; s++)
            {

                if (scenarioBtts[s].name == lockScenarios[0].mScenarioTemplate.name)
                {

                    scenarioBtts[s].transform.Find("Choosen").gameObject.SetActive(true);
                }
            }
        }
        // IconDemand takes the "_unlock" medal of the scenario just bought, found by typeId in
        // scenarioModels.
        for (int s = 0; s < SceneLogin.instance.scenarioModels.Count;s++ )
        {
            if (lockScenarios.Count > 0 && SceneLogin.instance.scenarioModels[s].mScenarioTemplate.typeId == lockScenarios[i].mScenarioTemplate.typeId)
            {
                IconDemand.spriteName = SceneLogin.instance.scenarioModels[s].mScenarioTemplate.medal + "_unlock";
               
            }

        }
        // The bought button loses its highlight and shows Label, the same marker LockLabelShow
        // puts on unlocked scenarios.
        for (int t = 0; t < scenarioBtts.Count; t++)
        {
            if (lockScenarios[i].mScenarioTemplate.name == scenarioBtts[t].name)
            {
                scenarioBtts[t].transform.Find("Choosen").gameObject.SetActive(false);
                scenarioBtts[t].transform.Find("Label").gameObject.SetActive(true);
                
            }
        }
        // Drops the bought entry. FindLockScenarios then rebuilds the list from unlockScenarios,
        // which already holds this id.
        lockScenarios.Remove(lockScenarios[i]);
        // The tip joins localized text, an NGUI colour tag and the bought scenario's name.
        TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_BUYALL")+"[FF0400FF]" + lockText, 1f);
      
        FindLockScenarios();
        // BttMover re-sorts, so the bought button slides into the unlocked group.
        BttMover();
        // With nothing left to buy, the panel closes after 2 s. If buyOpenedFrom is 0, SceneLogin
        // also destroys its effect and toggles IsKeepOut on at 1 s and off at 4.7 s.
        if (lockScenarios.Count <= 0)
        {
            Invoke("CloseAllBuy", 2f);

            if (SceneLogin.instance.buyOpenedFrom == 0)
            {
                SceneLogin.instance.DestroyEffect();
                SceneLogin.instance.StartCoroutine(SceneLogin.instance.IsKeepOut(true, 1f));
                SceneLogin.instance.StartCoroutine(SceneLogin.instance.IsKeepOut(false, 4.7f));
            }
        }
    }
    /// <summary>
    /// 解锁图标
    /// </summary>
    void LockIconShow()
    {
        // Called through Invoke from BuySuccess and uses the bttIcon and bttIconName that
        // BuySuccess stored.
        bttIcon.transform.Find("Background").GetComponent<UISprite>().spriteName = bttIconName;
    }

    /// <summary>
    /// 解锁
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator UnlockIconShow(float time,int i)
    {
        yield return new WaitForSeconds(time);
        // Swaps the header icon from the "_unlock" sprite to the plain medal.
        unlockIcon.spriteName = lockScenarios[i].mScenarioTemplate.medal;
        // Runs on every single purchase, so the panel closes about 3.8 s after OnBuy whether or
        // not locked scenarios remain.
        Invoke("CloseAllBuy", 2f);
    }
    /// <summary>
    /// 解锁所有关卡
    /// </summary>
    void AllBuySuccess()
    {
        // boughtNames is built in OnBuyAll, with each name followed by a space.
        TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_UNLOCK_ALL_STAGES")+"[FBFF00FF]\n" + boughtNames, 1f);
         
        SceneLogin.instance.lblNext.text = DBMgr.instance.GetStrByName(SceneLogin.instance.nextText);
        SceneLogin.instance.lockState = 0;
    }

    /// <summary>
    /// 商店回复：购买所选剧本
    /// </summary>
    void OnBuy(bool paid)
    {
        // Nothing is stored when the store reports no payment; the player only sees a tip.
        if (!paid)
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_NOT_PAID"), 2f);
            return;
        }
        // scenarioId is the same id ClickButton sent to Store.Purchase. The purchase is saved
        // before any animation starts.
        DBMgr.instance.userData.unlockScenarios.Add(SceneLogin.instance.scenarioId);
        DBMgr.instance.userData.SaveUserData();
        BuySuccess();
    }

    /// <summary>
    /// 商店回复：购买所有剧本
    /// </summary>
    void OnBuyAll(bool paid)
    {
        if (!paid)
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_NOT_PAID"), 2f);
            return;
        }
        // Records every scenario still locked and builds the name list for the AllBuySuccess tip.
        for (int i = 0; i < lockScenarios.Count; i++)
        {
            DBMgr.instance.userData.unlockScenarios.Add(lockScenarios[i].mScenarioTemplate.typeId);
            boughtNames += lockScenarios[i].mScenarioTemplate.name + " ";
        }
        // 19999 is the product id passed to Store.Purchase for buy-all. ClickButton checks for it
        // to stop a second buy-all.
        DBMgr.instance.userData.unlockScenarios.Add(19999);
        DBMgr.instance.userData.SaveUserData();
        // Must run while lockScenarios still holds the bought entries. BoughtBttShow empties the
        // list 1.5 s later.
        EffectListLoading();
        AllBuySuccess();
    }

    void InfoShowStart()
    {
        // Caches the header widgets, which InfoShow, NextIconShow and ClickButton rewrite.
        unlockName = skinTransform.Find("PanelTittle/Name").GetComponent<UILabel>();
        unlockIcon = skinTransform.Find("PanelTittle/Icon").GetComponent<UISprite>();
        IconDemand = skinTransform.Find("BtnFrontScenario/Icon").GetComponent<UISprite>();
        InfoShow();
    }

    /// <summary>
    /// 信息显示
    /// </summary>
    void InfoShow()
    {

        isOpenedByBtnBuy = SceneLogin.instance.isOpenedByBtnBuy;
        // Opened from elsewhere: the header comes from SceneLogin's stored name, icon and demand
        // icon, and the matching locked button is highlighted.
        if (!isOpenedByBtnBuy)
        {
            unlockName.text = SceneLogin.instance.scenarioName;
            unlockIcon.spriteName = SceneLogin.instance.scenarioIcon + "_unlock";
            IconDemand.spriteName = SceneLogin.instance.IconDemand;          
            ID = SceneLogin.instance.scenarioId;

            for (int i = 0; i < lockScenarios.Count; i++)
            {
                if (SceneLogin.instance.scenarioId == lockScenarios[i].mScenarioTemplate.typeId)
                {
                    for (int s = 0; s < scenarioBtts.Count; s++)
                    {
                        if (scenarioBtts[s].name == lockScenarios[i].mScenarioTemplate.name)
                        {
                            scenarioBtts[s].transform.Find("Choosen").gameObject.SetActive(true);
                        }
                    }
                }
            }
        }


        // Opened by the buy button: the first locked scenario becomes the selection and the new
        // scenarioId.
        if (isOpenedByBtnBuy && lockScenarios.Count > 0)
        {
            unlockName.text = lockScenarios[0].mScenarioTemplate.name;
            unlockIcon.spriteName = lockScenarios[0].mScenarioTemplate.medal + "_unlock";
            IconDemand.spriteName = lockScenarios[0].mScenarioTemplate.medal;
            SceneLogin.instance.scenarioId = lockScenarios[0].mScenarioTemplate.typeId;
            ID = SceneLogin.instance.scenarioId;
            for (int s = 0; s < scenarioBtts.Count; s++)
            {
                if (scenarioBtts[s].name == lockScenarios[0].mScenarioTemplate.name)
                {
                    scenarioBtts[s].transform.Find("Choosen").gameObject.SetActive(true);
                }
            }

        }

        // Sets IconDemand to the medal of the model just before the first locked scenario that has
        // a predecessor. s starts at 1, so model 0 never matches. Example: models [A,B,C] and
        // locked [B,C] give A's medal. Locked [A] leaves IconDemand unchanged.
        for (int i = 0; i < lockScenarios.Count; i++)
        {
            for (int s = 1; s < SceneLogin.instance.scenarioModels.Count; s++)
            {
                if (lockScenarios[i].mScenarioTemplate.typeId == SceneLogin.instance.scenarioModels[s].mScenarioTemplate.typeId)
                {
                    IconDemand.spriteName = SceneLogin.instance.scenarioModels[s - 1].mScenarioTemplate.medal;
                    return;

                }

            }
        }




    }

    /// <summary>
    /// 未解锁的关卡
    /// </summary>
    void FindLockScenarios()
    {
        // Clearing first lets this run again after each purchase without duplicating entries.
        lockScenarios.Clear();
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {
            if (!DBMgr.instance.userData.unlockScenarios.Contains(SceneLogin.instance.scenarioModels[i].mScenarioTemplate.typeId))
            {

                lockScenarios.Add(SceneLogin.instance.scenarioModels[i]);

            }
        }
    }

    /// <summary>
    /// 动态加载按钮图标
    /// </summary>
    void ScenarioBttShow()
    {
        // Removes earlier clones before rebuilding the row.
        for (int i = 0; i < scenarioBtts.Count; i++)
        {
            Destroy(scenarioBtts[i].gameObject);
        }
        scenarioBtts.Clear();

        // Element1 is the template; each clone takes its parent, so they share SVPanelSenario's
        // local space.
        prefabBtt = skinTransform.Find("SVPanelSenario/Element1").gameObject;
        for (int i = 0; i < sortedScenarios.Count; i++)
        {
            GameObject BTT = GameObject.Instantiate(prefabBtt);
            BTT.transform.parent = prefabBtt.transform.parent;
            BTT.SetActive(true);
            // Spacing of 130 from x = -280. Example: i=0 gives -280, i=3 gives 110.
            BTT.transform.localPosition = new Vector3((-280 + 130 * i), 0);
            BTT.transform.localScale = Vector3.one;
            BTT.name = sortedScenarios[i].mScenarioTemplate.name;
            // Choosen and Label start hidden. InfoShow and LockLabelShow switch them on later.
            BTT.transform.Find("Choosen").gameObject.SetActive(false);
            BTT.transform.Find("Label").gameObject.SetActive(false);
            // Locked scenarios get the "_unlock" variant of their medal sprite.
            if (lockScenarios.Contains(sortedScenarios[i]))
            {
                BTT.transform.Find("Background").GetComponent<UISprite>().spriteName = sortedScenarios[i].mScenarioTemplate.medal + "_unlock";
            }
            else
            {
                BTT.transform.Find("Background").GetComponent<UISprite>().spriteName = sortedScenarios[i].mScenarioTemplate.medal;
            }
            UIEventListener.Get(BTT).onClick = ClickButton;

            scenarioBtts.Add(BTT);
        }
    }


    void BttMedalShow()
    {
        // The i == j test pairs sortedScenarios[i] with scenarioBtts[i], the order ScenarioBttShow
        // built them in.
        for (int i = 0; i < sortedScenarios.Count; i++)
        {
            for (int j = 0; j < scenarioBtts.Count; j++)
            {
                if(i == j)
                {
                    // scenarioComplete selects the suffix. Missing gives "0", 0 gives "1", 1 gives
                    // "2" and 2 gives the plain medal. Any other value leaves the sprite as it
                    // was.
                    if (!DBMgr.instance.userData.scenarioComplete.ContainsKey(sortedScenarios[i].mScenarioTemplate.typeId))
                    {
                       scenarioBtts[j].transform.Find("Background").GetComponent<UISprite>().spriteName =sortedScenarios[i].mScenarioTemplate.medal + "0";

                    }
                    else if (DBMgr.instance.userData.scenarioComplete[sortedScenarios[i].mScenarioTemplate.typeId]==0)
                    {
                       scenarioBtts[j].transform.Find("Background").GetComponent<UISprite>().spriteName = sortedScenarios[i].mScenarioTemplate.medal + "1";

                    }
                    else if (DBMgr.instance.userData.scenarioComplete[sortedScenarios[i].mScenarioTemplate.typeId] == 1)
                    {
                       scenarioBtts[j].transform.Find("Background").GetComponent<UISprite>().spriteName = sortedScenarios[i].mScenarioTemplate.medal + "2";

                    }
                    else if (DBMgr.instance.userData.scenarioComplete[sortedScenarios[i].mScenarioTemplate.typeId] == 2)
                    {
                       scenarioBtts[j].transform.Find("Background").GetComponent<UISprite>().spriteName = sortedScenarios[i].mScenarioTemplate.medal;

                    }
                    // Locked scenarios always end with the "_unlock" sprite, whatever their
                    // completion state.
                    if (!DBMgr.instance.userData.unlockScenarios.Contains(sortedScenarios[i].mScenarioTemplate.typeId))
                    {
                        scenarioBtts[j].transform.Find("Background").GetComponent<UISprite>().spriteName = sortedScenarios[i].mScenarioTemplate.medal + "_unlock";

                    }
                }
           
            }
 
        }
    }



    void SortScenarios()
    {
        // Two passes keep scenarioModels order within each group. Example: models [A,B,C,D] with B
        // and D locked give [B,D,A,C].
        sortedScenarios.Clear();
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {

            if (lockScenarios.Contains(SceneLogin.instance.scenarioModels[i]))
            {

                sortedScenarios.Add(SceneLogin.instance.scenarioModels[i]);

            }
        }
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {
            if (!lockScenarios.Contains(SceneLogin.instance.scenarioModels[i]))
            {

                sortedScenarios.Add(SceneLogin.instance.scenarioModels[i]);

            }
        }
    }

    /// <summary>
    /// 按钮移动
    /// </summary>
    void BttMover()
    {
        // Re-sorts against the updated lockScenarios, so each button finds its new index by name.
        SortScenarios();

        for (int i = 0; i < scenarioBtts.Count; i++)
        {
            for (int j = 0; j < sortedScenarios.Count; j++)
            {
                if (sortedScenarios[j].mScenarioTemplate.name == scenarioBtts[i].gameObject.name)
                {
                    // -280 - j * -130 equals -280 + 130 * j, the same layout as ScenarioBttShow.
                    // Example: A bought from locked [A,B,C] gives [B,C,A], and A slides from -280
                    // to -20 over 0.5 s.
                    scenarioBtts[i].transform.DOLocalMoveX(-280 - j * -130, 0.5f);

                }
            }

        }
 
    }
    /// <summary>
    /// 解锁框拉载
    /// </summary>
    void BttEffectLoading()
    {
        // Loads the effect from the pool, then instantiates a copy under the button row. It stays
        // hidden until BuySuccess or a click moves it.
        bttEffect = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");

        bttEffect = GameObject.Instantiate(bttEffect);
        bttEffect.SetActive(false);
        bttEffect.transform.parent = bttParent.transform;
        bttEffect.transform.localPosition = Vector3.zero;
        bttEffect.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 框内特效拉载
    /// </summary>
    void EffectLoading()
    {
        // The null check keeps repeat calls from creating a second header effect.
        if (unlockEffect == null)
        {

            unlockEffect = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");

            unlockEffect = GameObject.Instantiate(unlockEffect);
            unlockEffect.SetActive(false);
            unlockEffect.transform.parent = unlockIcon.transform;
            unlockEffect.transform.localPosition = Vector3.zero;
            unlockEffect.transform.localScale = Vector3.one;
        }

    }

    /// <summary>
    /// 全部解锁时特效快速拉载
    /// </summary>
    void EffectListLoading()
    {
        // One effect per locked scenario, so EffectList[i] belongs to lockScenarios[i] in the
        // positioning loop below.
        for(int i = 0;i < lockScenarios.Count;i++)
        {
            GameObject obj = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");
            
            obj = GameObject.Instantiate(obj);
            obj.SetActive(false);
            obj.transform.parent = bttParent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            EffectList.Add(obj);
        }


        for(int i = 0;i < lockScenarios.Count;i++)
        {
            for(int j = 0;j < scenarioBtts.Count; j++)
            {
                if(lockScenarios[i].mScenarioTemplate.name == scenarioBtts[j].name)
                {
                    EffectList[i].transform.localPosition = scenarioBtts[j].gameObject.transform.localPosition;
                    EffectList[i].SetActive(true);
                    EffectList[i].transform.Find("ji neng jiesuo").GetComponent<ParticleSystem>().Play();
                }
            }
        }
        // Button sprites swap 1.5 s later, after the particles have started.
        Invoke("BoughtBttShow", 1.5f);
    }

    void BoughtBttShow()
    {
        for(int i = 0; i< lockScenarios.Count; i++)
        {
            for(int j = 0;j < scenarioBtts.Count;j++)
            {
                if(lockScenarios[i].mScenarioTemplate.name == scenarioBtts[j].name)
                {
                    // Bought buttons take the "0" medal sprite, matching BuySuccess.
                    scenarioBtts[j].transform.Find("Background").GetComponent<UISprite>().spriteName = lockScenarios[i].mScenarioTemplate.medal + "0";
                }
            }
        }
        // After this, lockScenarios stays empty until FindLockScenarios runs again.
        lockScenarios.Clear();
    }

    void LockLabelShow()
    {
        // Shows the Label marker on every button whose scenario is already unlocked.
        for (int i = 0; i < sortedScenarios.Count; i++)
        {
            if (DBMgr.instance.userData.unlockScenarios.Contains(sortedScenarios[i].mScenarioTemplate.typeId))
            {
                for(int j = 0;j < scenarioBtts.Count;j++)
                {
                    if(scenarioBtts[j].name == sortedScenarios[i].mScenarioTemplate.name)
                    {
                        scenarioBtts[j].transform.Find("Label").gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 如果解锁关数为零将其他设为不显示
    /// </summary>
    void AllBoughtHide()
    {

        panelTittle = skinTransform.Find("PanelTittle").gameObject;
        btnCash = skinTransform.Find("BtnCash").gameObject;
        btnFrontScenario = skinTransform.Find("BtnFrontScenario").gameObject;
        // With nothing locked, the header, buy button and demand button are hidden, leaving only
        // the row of buttons.
        if (lockScenarios.Count <= 0)
        {
            panelTittle.SetActive(false);
            btnCash.SetActive(false);
            btnFrontScenario.SetActive(false);
        }

    }

    void ClickButton(GameObject click)
    {
        // Press feedback: scale to 0.9 and back to 1, 0.1 s each way.
        click.transform.DOScale(0.9f,0.1f).OnComplete(() =>
        {
            click.transform.DOScale(1f, 0.1f);
        });
        if (click.name == "BtnCash")
        {
            AudioPlay(btt_Aud);

            // No purchase starts without a network connection, and an already-owned scenarioId is
            // skipped.
            if (!GameMgr.instance.CheckNetwork())
            {
                return;
            }

            if (DBMgr.instance.userData.unlockScenarios.Contains(SceneLogin.instance.scenarioId))
            {
                return;
            }
            // The product id is the decimal text of scenarioId. OnBuy receives the result.
            Store.Purchase(SceneLogin.instance.scenarioId.ToString(), OnBuy);
        }
        else if (click.name == "BtnBack")
        {
            AudioPlay(return_Aud);

            // Fade out over 0.4 s and close at the same moment. The return skips the scenario-name
            // checks below.
            UIPanel m_panel = skinTransform.gameObject.GetComponent<UIPanel>();
            m_panel.alpha = 1;
            DOTween.To(() =>
            {
                return m_panel.alpha;
            }
            , (x) =>
            {
                m_panel.alpha = x;
            },
            0, 0.4f);
            Invoke("CloseAllBuy", 0.4f);
            return;
        }
        else if (click.name == "BtnBuyAll")
        {
            AudioPlay(btt_Aud);

            if (!GameMgr.instance.CheckNetwork())
            {
                return;
            }
 
            if (DBMgr.instance.userData.unlockScenarios.Contains(19999))
            {
                return;
            }
            Store.Purchase("19999", OnBuyAll);

        }
        //BUY_CONDITIONS  購買所需條件
        else if(click.name == "BtnFrontScenario")
        {
            AudioPlay(btt_Aud);
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_PASS_NORMAL"), 2f); 
        }

        // Scenario buttons are found by name. A locked one moves the highlight and the button
        // effect to itself and rewrites the header. An unlocked one only shows a tip.
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {
            if (click.name == SceneLogin.instance.scenarioModels[i].mScenarioTemplate.name)
            {
                if (lockScenarios.Contains(SceneLogin.instance.scenarioModels[i]))
                {
                    for (int j = 0; j < scenarioBtts.Count; j++)
                    {
                        scenarioBtts[j].transform.Find("Choosen").gameObject.SetActive(false);
                        if (SceneLogin.instance.scenarioModels[i].mScenarioTemplate.name == scenarioBtts[j].name)
                        {
                            bttEffect.transform.localPosition = scenarioBtts[j].gameObject.transform.localPosition;
                            bttIcon = scenarioBtts[j].gameObject;
                            scenarioBtts[j].transform.Find("Choosen").gameObject.SetActive(true);
                        }
                    }
                    unlockName.text = SceneLogin.instance.scenarioModels[i].mScenarioTemplate.name;
                    unlockIcon.spriteName = SceneLogin.instance.scenarioModels[i].mScenarioTemplate.medal + "_unlock";
                    // IconDemand shows the medal of the previous model in scenarioModels, or the
                    // clicked one's own medal for the first model.
                    if (i > 0)
                    {
                        IconDemand.spriteName = SceneLogin.instance.scenarioModels[i - 1].mScenarioTemplate.medal;
                    }
                    else
                    {
                        IconDemand.spriteName = SceneLogin.instance.scenarioModels[i].mScenarioTemplate.medal;
                    }
                    

                    if (DBMgr.instance.userData.unlockScenarios.Contains(SceneLogin.instance.scenarioModels[i].mScenarioTemplate.typeId))
                    {
                        Isbuy = true;
                    }
                    else
                    {
                        Isbuy = false;
                    }
                }
                else
                {
                    TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_SceneLogin_IsSceUnlock"), 1f);
                }

            }
        }

        // Makes the clicked locked scenario the one BtnCash will buy.
        for (int i = 0; i < lockScenarios.Count; i++)
        {
            if (click.name == lockScenarios[i].mScenarioTemplate.name)
            {

                SceneLogin.instance.scenarioId = lockScenarios[i].mScenarioTemplate.typeId;

            }
        }
    }
    #endregion


    
}
