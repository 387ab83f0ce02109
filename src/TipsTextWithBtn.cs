/*
 * A confirm/cancel tip: shows a title and text and, when one of its buttons is clicked, closes and
 * then calls the matching callback if one is set.
 */
using UnityEngine;

/// <summary>
/// 带确定取消按钮的提示 参数：标题，文字
/// </summary>
public class TipsTextWithBtn : TipsBase
{
    public delegate void OnBtnEvent();
    /// <summary>
    /// Either callback may be left null; clicking that button then only closes the tip.
    /// </summary>
    public OnBtnEvent OnConfirm;
    public OnBtnEvent OnCancel;

    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsTextWithBtn");

        base.OnInitSkin();

        _type 		= TipsType.TipsTextWithBtn;
        _showStyle 	= TipsMgr.TipsShowStyle.Nomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        skinTransform.Find("Title").GetComponent<UILabel>().text = (string)args[0];
        skinTransform.Find("Label").GetComponent<UILabel>().text = (string)args[1];
    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);
        ClickButton(click);
    }

    public void ClickButton(GameObject click)
    {
        // Buttons are told apart by GameObject name; clicks on objects with any other name do
        // nothing.
        if (click.name.Equals("BtnConfirm"))
        {
            Close();
            if (OnConfirm != null)
            {
                OnConfirm();
            }
        }
        else if (click.name.Equals("BtnCancel"))
        {
            Close();
            if (OnCancel != null)
            {
                OnCancel();
            }
        }
    }
}
