/*
 * The guide tip for TipsType.TipsMain, with its skin at "NewUI/Guide/TipsMain". After the base
 * finishes setup it calls the InitData and InitUI hooks, which are empty here. Clicks go to the
 * base first and then to ClickButton.
 */
using UnityEngine;

public class TipsMain : TipsBase 
{

    public TipsMain()
    {
    }

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsMain");

        base.OnInitSkin();

        _type 		= TipsType.TipsMain;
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
    /// The name match is case-sensitive, and no other button is handled here.
    /// </summary>
    public void ClickButton(GameObject click)
    {
        if (click.name.Equals("BtnClose"))
        {
            Close();
        }
    }
}
