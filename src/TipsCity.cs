/*
 * A tip window that loads its skin from "NewUI/Guide/TipsCity" and registers itself as
 * TipsType.TipsCity with the Nomal show style. Once setup is done it runs two empty init steps,
 * and it closes only when BtnClose is clicked.
 */
using UnityEngine;

public class TipsCity : TipsBase
{

    public TipsCity()
    {
    }

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsCity");

        base.OnInitSkin();

        _type 		= TipsType.TipsCity;
        _showStyle 	= TipsMgr.TipsShowStyle.Nomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        InitData();
        InitUI();
    }

    private void InitData()
    {

    }

    private void InitUI()
    {
        
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    /// <summary>
    /// Only a clicked object named exactly "BtnClose" closes the tip. Other names get just the base
    /// click handling.
    /// </summary>
    public void ClickButton(GameObject click)
    {
        if (click.name.Equals("BtnClose"))
        {
            Close();
        }
    }
}
