/*
 * Defines the TipsSceneHome guide tip. It sets the skin path "NewUI/Guide/TipsSceneHome" before
 * the base skin setup, then records its type and the Nomal show style. Its only behaviour of its
 * own is closing on BtnClose.
 */
using UnityEngine;

public class TipsSceneHome : TipsBase 
{

    public TipsSceneHome()
    {
    }

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsSceneHome");

        base.OnInitSkin();

        _type 		= TipsType.TipsSceneHome;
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
    /// The base class handles the click first, and then this class checks for the close button.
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
