/*
 * A tip that loads the TipsTwoKing skin and closes when its BtnClose object is clicked.
 */
using UnityEngine;

public class TipsTwoKing : TipsBase 
{

    public TipsTwoKing()
    {
    }

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsTwoKing");

        base.OnInitSkin();

        _type 		= TipsType.TipsTwoKing;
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

    /// <summary>
    /// Base click handling runs first; then the click is matched against the button name.
    /// </summary>
    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    public void ClickButton(GameObject click)
    {
        if (click.name.Equals("BtnClose"))
        {
            Close();
        }
    }
}
