using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
public class PanelBuyScenario : PanelBase
{
    #region 请求解锁修改
    float coin = 100.0f;
    float priceMunber = 5f;

    #endregion
    #region 变量声明
    Transform BttPant;
    string btt_Aud, return_Aud, jiesuo;
    AudioSource m_Audio;
    string locksece;
    List<ScenarioModel> unlockScenen = new List<ScenarioModel>();
    List<GameObject> lockBtt = new List<GameObject>();
    int unlockType;
    UILabel test;
    int index;
    bool Isbuy;
    string bttIconName;
    GameObject bttIcon;
    string lockText;
    UILabel unlockName;
    UISprite unlockIcon,IconDemand;
    uint ID;
    bool isOpenedByBtnBuy;
    List<ScenarioModel> SceneSorting = new List<ScenarioModel>();
    GameObject bttlo, bttRffect, unlockEffect, TopIcon, MidIocn, LowIcon;
    List<GameObject> EffectList = new List<GameObject>();
    uint unlockId;
    #endregion
    #region 继承重载

    protected override void OnStart()
    {
        base.OnStart();
        SceneLogin.instance.buylist.Clear();

        //界面渐显
        UIPanel m_panle = skinTransform.gameObject.GetComponent<UIPanel>();
        m_panle.alpha = 0;
        DOTween.To(() =>
        {
            return m_panle.alpha;
        }
        , (x) =>
        {
            m_panle.alpha = x;
        },
        1, 0.4f);


        UnlockScenen();
        My_Scenen();
        UnlocKBttShow();

        InfoShowStarat();
        EffectLaoding();

        
        //声音
        m_Audio = skinTransform.GetComponent<AudioSource>();
        btt_Aud = "sound_btn_normal";
        return_Aud = "sound_btn_cancel";

        jiesuo = "sound_panelcity_skill_unlock";
        BttPant = skinTransform.Find("SVPanelSenario");
        BttEffectLaoding();
        LockLabelShow();
        OnAllBuy();

        BttMianUIShou2();
    }

    void AudoiPlay(string clip)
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
        ClickButton(click);
    }
    #endregion
    #region 自定义  
    //按钮缩放动画
    void BttScNarrow(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        obj.transform.DOScale(new Vector3(1, 1, 1), 0.2f);
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    void CloseAllBuy()
    {
        SceneLogin.instance.ShowScenarioBtns();
        Close();
    }

    /// <summary>
    /// 解锁按钮
    /// </summary>
    void BuySuccess()
    {
        for (int i = 0; i < unlockScenen.Count; i++)
        {
            if (unlockScenen[i].mScenarioTemplate.typeId == SceneLogin.instance.scenarioId)
            {
                bttRffect.SetActive(true);
                bttRffect.transform.Find("ji neng jiesuo").GetComponent<ParticleSystem>().Play();
                for (int j = 0; j < lockBtt.Count; j++)
                {
                    if (unlockScenen[i].mScenarioTemplate.name == lockBtt[j].name)

                    {
                        bttRffect.transform.localPosition = lockBtt[j].gameObject.transform.localPosition;
                        bttIcon = lockBtt[j].gameObject;

                    }
                }
                lockText = unlockScenen[i].mScenarioTemplate.name;
                bttIconName = unlockScenen[i].mScenarioTemplate.medal + "0";

                Invoke("LockIconShow", 1.8f);
                AudoiPlay(jiesuo);

                unlockEffect.SetActive(true);
                unlockEffect.transform.Find("ji neng jiesuo").GetComponent<ParticleSystem>().Play();

                StartCoroutine(UnlockMoer(1.8f, i));
                SceneLogin.instance.buylist.Add(unlockScenen[i].mScenarioTemplate.typeId);
                StartCoroutine(NextIconShow(2.5f,i));
        
            }
        }
       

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

    IEnumerator NextIconShow(float tiem, int i)
    {
        yield return new WaitForSeconds(tiem);
        if (unlockScenen.Count > i+1)
        {
            unlockName.text = unlockScenen[i + 1].mScenarioTemplate.name;
            unlockIcon.spriteName = unlockScenen[i + 1].mScenarioTemplate.medal+"_unlock";
            for (int s = 0; s < lockBtt.Count; s++)
            {

                if (lockBtt[s].name == unlockScenen[i + 1].mScenarioTemplate.name)
                {

                    lockBtt[s].transform.Find("Choosen").gameObject.SetActive(true);
                }
            }

            SceneLogin.instance.scenarioId = unlockScenen[i + 1].mScenarioTemplate.typeId;
        }


        if(unlockScenen.Count <= i+1&&unlockScenen.Count >0) 
        {
            unlockName.text = unlockScenen[0].mScenarioTemplate.name;
            unlockIcon.spriteName = unlockScenen[0].mScenarioTemplate.medal + "_unlock";
            for (int s = 0; s < lockBtt.Count; s++)
            {

                if (lockBtt[s].name == unlockScenen[0].mScenarioTemplate.name)
                {

                    lockBtt[s].transform.Find("Choosen").gameObject.SetActive(true);
                }
            }
        }
        for (int s = 0; s < SceneLogin.instance.scenarioModels.Count;s++ )
        {
            if (unlockScenen.Count > 0 && SceneLogin.instance.scenarioModels[s].mScenarioTemplate.typeId == unlockScenen[i].mScenarioTemplate.typeId)
            {
                IconDemand.spriteName = SceneLogin.instance.scenarioModels[s].mScenarioTemplate.medal + "_unlock";
               
            }

        }
        for (int t = 0; t < lockBtt.Count; t++)
        {
            if (unlockScenen[i].mScenarioTemplate.name == lockBtt[t].name)
            {
                lockBtt[t].transform.Find("Choosen").gameObject.SetActive(false);
                lockBtt[t].transform.Find("Label").gameObject.SetActive(true);
                
            }
        }
        unlockScenen.Remove(unlockScenen[i]);
        TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_BUYALL")+"[FF0400FF]" + lockText, 1f);
      
        UnlockScenen();
        BttMover();
        if (unlockScenen.Count <= 0)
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
        bttIcon.transform.Find("Background").GetComponent<UISprite>().spriteName = bttIconName;
    }

    /// <summary>
    /// 解锁
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator UnlockMoer(float time,int i)
    {
        yield return new WaitForSeconds(time);
        unlockIcon.spriteName = unlockScenen[i].mScenarioTemplate.medal;
        Invoke("CloseAllBuy", 2f);
    }
    /// <summary>
    /// 解锁所有关卡
    /// </summary>
    void AllBuySuccess()
    {
        TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_UNLOCK_ALL_STAGES")+"[FBFF00FF]\n" + locksece, 1f);
         
        SceneLogin.instance.lblNext.text = DBMgr.instance.GetStrByName(SceneLogin.instance.nextText);
        SceneLogin.instance.lockState = 0;
    }

    /// <summary>
    /// 商店回复：购买所选剧本
    /// </summary>
    void OnBuy(bool paid)
    {
        if (!paid)
        {
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_NOT_PAID"), 2f);
            return;
        }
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
        for (int i = 0; i < unlockScenen.Count; i++)
        {
            DBMgr.instance.userData.unlockScenarios.Add(unlockScenen[i].mScenarioTemplate.typeId);
            locksece += unlockScenen[i].mScenarioTemplate.name + " ";
        }
        DBMgr.instance.userData.unlockScenarios.Add(19999);
        DBMgr.instance.userData.SaveUserData();
        EffectListLaoding();
        AllBuySuccess();
    }

    void InfoShowStarat()
    {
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
        if (!isOpenedByBtnBuy)
        {
            unlockName.text = SceneLogin.instance.scenarioName;
            unlockIcon.spriteName = SceneLogin.instance.scenarioIcon + "_unlock";
            IconDemand.spriteName = SceneLogin.instance.IconDemand;          
            ID = SceneLogin.instance.scenarioId;

            for (int i = 0; i < unlockScenen.Count; i++)
            {
                if (SceneLogin.instance.scenarioId == unlockScenen[i].mScenarioTemplate.typeId)
                {
                    for (int s = 0; s < lockBtt.Count; s++)
                    {
                        if (lockBtt[s].name == unlockScenen[i].mScenarioTemplate.name)
                        {
                            lockBtt[s].transform.Find("Choosen").gameObject.SetActive(true);
                        }
                    }
                }
            }
        }


        if (isOpenedByBtnBuy && unlockScenen.Count > 0)
        {
            unlockName.text = unlockScenen[0].mScenarioTemplate.name;
            unlockIcon.spriteName = unlockScenen[0].mScenarioTemplate.medal + "_unlock";
            IconDemand.spriteName = unlockScenen[0].mScenarioTemplate.medal;
            SceneLogin.instance.scenarioId = unlockScenen[0].mScenarioTemplate.typeId;
            ID = SceneLogin.instance.scenarioId;
            for (int s = 0; s < lockBtt.Count; s++)
            {
                if (lockBtt[s].name == unlockScenen[0].mScenarioTemplate.name)
                {
                    lockBtt[s].transform.Find("Choosen").gameObject.SetActive(true);
                }
            }

        }

        for (int i = 0; i < unlockScenen.Count; i++)
        {
            for (int s = 1; s < SceneLogin.instance.scenarioModels.Count; s++)
            {
                if (unlockScenen[i].mScenarioTemplate.typeId == SceneLogin.instance.scenarioModels[s].mScenarioTemplate.typeId)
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
    void UnlockScenen()
    {
        unlockScenen.Clear();
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {
            if (!DBMgr.instance.userData.unlockScenarios.Contains(SceneLogin.instance.scenarioModels[i].mScenarioTemplate.typeId))
            {

                unlockScenen.Add(SceneLogin.instance.scenarioModels[i]);

            }
        }
    }

    /// <summary>
    /// 动态加载按钮图标
    /// </summary>
    void UnlocKBttShow()
    {
        for (int i = 0; i < lockBtt.Count; i++)
        {
            Destroy(lockBtt[i].gameObject);
        }
        lockBtt.Clear();

        bttlo = skinTransform.Find("SVPanelSenario/Element1").gameObject;
        for (int i = 0; i < SceneSorting.Count; i++)
        {
            GameObject BTT = GameObject.Instantiate(bttlo);
            BTT.transform.parent = bttlo.transform.parent;
            BTT.SetActive(true);
            BTT.transform.localPosition = new Vector3((-280 + 130 * i), 0);
            BTT.transform.localScale = Vector3.one;
            BTT.name = SceneSorting[i].mScenarioTemplate.name;
            BTT.transform.Find("Choosen").gameObject.SetActive(false);
            BTT.transform.Find("Label").gameObject.SetActive(false);
            if (unlockScenen.Contains(SceneSorting[i]))
            {
                BTT.transform.Find("Background").GetComponent<UISprite>().spriteName = SceneSorting[i].mScenarioTemplate.medal + "_unlock";
            }
            else
            {
                BTT.transform.Find("Background").GetComponent<UISprite>().spriteName = SceneSorting[i].mScenarioTemplate.medal;
            }
            UIEventListener.Get(BTT).onClick = ClickButton;

            lockBtt.Add(BTT);
        }
    }


    void BttMianUIShou2()
    {
        for (int i = 0; i < SceneSorting.Count; i++)
        {
            for (int j = 0; j < lockBtt.Count; j++)
            {
                if(i == j)
                {
                    if (!DBMgr.instance.userData.scenarioComplete.ContainsKey(SceneSorting[i].mScenarioTemplate.typeId))
                    {
                       lockBtt[j].transform.Find("Background").GetComponent<UISprite>().spriteName =SceneSorting[i].mScenarioTemplate.medal + "0";

                    }
                    else if (DBMgr.instance.userData.scenarioComplete[SceneSorting[i].mScenarioTemplate.typeId]==0)
                    {
                       lockBtt[j].transform.Find("Background").GetComponent<UISprite>().spriteName = SceneSorting[i].mScenarioTemplate.medal + "1";

                    }
                    else if (DBMgr.instance.userData.scenarioComplete[SceneSorting[i].mScenarioTemplate.typeId] == 1)
                    {
                       lockBtt[j].transform.Find("Background").GetComponent<UISprite>().spriteName = SceneSorting[i].mScenarioTemplate.medal + "2";

                    }
                    else if (DBMgr.instance.userData.scenarioComplete[SceneSorting[i].mScenarioTemplate.typeId] == 2)
                    {
                       lockBtt[j].transform.Find("Background").GetComponent<UISprite>().spriteName = SceneSorting[i].mScenarioTemplate.medal;

                    }
                    if (!DBMgr.instance.userData.unlockScenarios.Contains(SceneSorting[i].mScenarioTemplate.typeId))
                    {
                        lockBtt[j].transform.Find("Background").GetComponent<UISprite>().spriteName = SceneSorting[i].mScenarioTemplate.medal + "_unlock";

                    }
                }
           
            }
 
        }
    }



    void My_Scenen()
    {
        SceneSorting.Clear();
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {

            if (unlockScenen.Contains(SceneLogin.instance.scenarioModels[i]))
            {

                SceneSorting.Add(SceneLogin.instance.scenarioModels[i]);

            }
        }
        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {
            if (!unlockScenen.Contains(SceneLogin.instance.scenarioModels[i]))
            {

                SceneSorting.Add(SceneLogin.instance.scenarioModels[i]);

            }
        }
    }

    /// <summary>
    /// 按钮移动
    /// </summary>
    void BttMover()
    {
        My_Scenen();

        for (int i = 0; i < lockBtt.Count; i++)
        {
            for (int j = 0; j < SceneSorting.Count; j++)
            {
                if (SceneSorting[j].mScenarioTemplate.name == lockBtt[i].gameObject.name)
                {
                    lockBtt[i].transform.DOLocalMoveX(-280 - j * -130, 0.5f);

                }
            }

        }
 
    }
    /// <summary>
    /// 解锁框拉载
    /// </summary>
    void BttEffectLaoding()
    {
        bttRffect = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");

        bttRffect = GameObject.Instantiate(bttRffect);
        bttRffect.SetActive(false);
        bttRffect.transform.parent = BttPant.transform;
        bttRffect.transform.localPosition = new Vector3(0, 0, 0);
        bttRffect.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// 框内特效拉载
    /// </summary>
    void EffectLaoding()
    {
        if (unlockEffect == null)
        {

            unlockEffect = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");

            unlockEffect = GameObject.Instantiate(unlockEffect);
            unlockEffect.SetActive(false);
            unlockEffect.transform.parent = unlockIcon.transform;
            unlockEffect.transform.localPosition = new Vector3(0, 0, 0);
            unlockEffect.transform.localScale = new Vector3(1, 1, 1);
        }

    }

    /// <summary>
    /// 全部解锁时特效快速拉载
    /// </summary>
    void EffectListLaoding()
    {
        for(int i = 0;i < unlockScenen.Count;i++)
        {
            GameObject obj = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_unlock");
            
            obj = GameObject.Instantiate(obj);
            obj.SetActive(false);
            obj.transform.parent = BttPant.transform;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            EffectList.Add(obj);
        }


        for(int i = 0;i < unlockScenen.Count;i++)
        {
            for(int j = 0;j < lockBtt.Count; j++)
            {
                if(unlockScenen[i].mScenarioTemplate.name == lockBtt[j].name)
                {
                    EffectList[i].transform.localPosition = lockBtt[j].gameObject.transform.localPosition;
                    EffectList[i].SetActive(true);
                    EffectList[i].transform.Find("ji neng jiesuo").GetComponent<ParticleSystem>().Play();
                }
            }
        }
        Invoke("LckbttFeeShow", 1.5f);
    }

    void LckbttFeeShow()
    {
        for(int i = 0; i< unlockScenen.Count; i++)
        {
            for(int j = 0;j < lockBtt.Count;j++)
            {
                if(unlockScenen[i].mScenarioTemplate.name == lockBtt[j].name)
                {
                    lockBtt[j].transform.Find("Background").GetComponent<UISprite>().spriteName = unlockScenen[i].mScenarioTemplate.medal + "0";
                }
            }
        }
        unlockScenen.Clear();
    }

    void LockLabelShow()
    {
        for (int i = 0; i < SceneSorting.Count; i++)
        {
            if (DBMgr.instance.userData.unlockScenarios.Contains(SceneSorting[i].mScenarioTemplate.typeId))
            {
                for(int j = 0;j < lockBtt.Count;j++)
                {
                    if(lockBtt[j].name == SceneSorting[i].mScenarioTemplate.name)
                    {
                        lockBtt[j].transform.Find("Label").gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 如果解锁关数为零将其他设为不显示
    /// </summary>
    void OnAllBuy()
    {

        TopIcon = skinTransform.Find("PanelTittle").gameObject;
        MidIocn = skinTransform.Find("BtnCash").gameObject;
        LowIcon = skinTransform.Find("BtnFrontScenario").gameObject;
        if (unlockScenen.Count <= 0)
        {
            TopIcon.SetActive(false);
            MidIocn.SetActive(false);
            LowIcon.SetActive(false);
        }

    }

    void ClickButton(GameObject click)
    {
        click.transform.DOScale(0.9f,0.1f).OnComplete(() =>
        {
            click.transform.DOScale(1f, 0.1f);
        });
        if (click.name == "BtnCash")
        {
            AudoiPlay(btt_Aud);

            if (!GameMgr.instance.CheckNetwork())
            {
                return;
            }

            if (DBMgr.instance.userData.unlockScenarios.Contains(SceneLogin.instance.scenarioId))
            {
                return;
            }
            Store.Purchase(SceneLogin.instance.scenarioId.ToString(), OnBuy);
        }
        else if (click.name == "BtnBack")
        {
            AudoiPlay(return_Aud);

            UIPanel m_panle = skinTransform.gameObject.GetComponent<UIPanel>();
            m_panle.alpha = 1;
            DOTween.To(() =>
            {
                return m_panle.alpha;
            }
            , (x) =>
            {
                m_panle.alpha = x;
            },
            0, 0.4f);
            Invoke("CloseAllBuy", 0.4f);
            return;
        }
        else if (click.name == "BtnBuyAll")
        {
            AudoiPlay(btt_Aud);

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
            AudoiPlay(btt_Aud);
            TipsMgr.Instance.ShowTips(TipsType.TipsText, DBMgr.instance.GetStrByName("CODE_BUY_PASS_NORMAL"), 2f); 
        }

        for (int i = 0; i < SceneLogin.instance.scenarioModels.Count; i++)
        {
            if (click.name == SceneLogin.instance.scenarioModels[i].mScenarioTemplate.name)
            {
                if (unlockScenen.Contains(SceneLogin.instance.scenarioModels[i]))
                {
                    for (int j = 0; j < lockBtt.Count; j++)
                    {
                        lockBtt[j].transform.Find("Choosen").gameObject.SetActive(false);
                        if (SceneLogin.instance.scenarioModels[i].mScenarioTemplate.name == lockBtt[j].name)
                        {
                            bttRffect.transform.localPosition = lockBtt[j].gameObject.transform.localPosition;
                            bttIcon = lockBtt[j].gameObject;
                            lockBtt[j].transform.Find("Choosen").gameObject.SetActive(true);
                        }
                    }
                    unlockName.text = SceneLogin.instance.scenarioModels[i].mScenarioTemplate.name;
                    unlockIcon.spriteName = SceneLogin.instance.scenarioModels[i].mScenarioTemplate.medal + "_unlock";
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

        for (int i = 0; i < unlockScenen.Count; i++)
        {
            if (click.name == unlockScenen[i].mScenarioTemplate.name)
            {

                SceneLogin.instance.scenarioId = unlockScenen[i].mScenarioTemplate.typeId;

            }
        }
    }
    #endregion


    
}
