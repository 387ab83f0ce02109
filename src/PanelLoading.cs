/*
 * Shows a loading panel that closes itself 4 seconds after opening and, every frame, displays the
 * elapsed time as a percentage.
 */
using UnityEngine;
using DG.Tweening;

public class PanelLoading : PanelBase
{
    UILabel labelProcess;
    Tween twProcess;
    float startTime;

    public EventDelegate OnLoadingComplete;

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Common/PanelLoading");
        base.OnInitSkin();
        _type = PanelType.PanelLoading;
        _showStyle = PanelMgr.PanelShowStyle.Nomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();
        InitData();
    }

    void InitData()
    {
        labelProcess = skinTransform.Find("Label2").GetComponent<UILabel>();
        startTime = Time.time;
        Invoke("ClosePanel", 4);
    }

    void ClosePanel()
    {
        Close();
    }

    void Update()
    {
        // Elapsed seconds times 25 gives the percentage, which reaches about 100 % at the 4 s
        // close; for example, 2.5 s shows 62 %.
        labelProcess.text = (int)((Time.time - startTime) * 25 / 100 * 100) + " %";
    }
    

    public void SetProcess(float rate)
    {
        
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    public void ClickButton(GameObject click)
    {

    }
}
