/*
 * Shows a reward tip with an icon and text, moves the skin to a local height and closes when the
 * move ends.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 奖励提示 参数：图标，文字，上移距离，时间
/// </summary>
public class TipsTextReward : TipsBase
{
    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsTextReward");

        base.OnInitSkin();

        _type 		= TipsType.TipsTextReward;
        _showStyle 	= TipsMgr.TipsShowStyle.Nomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        skinTransform.Find("Icon").GetComponent<UISprite>().spriteName = (string)args[0];
        skinTransform.Find("Label").GetComponent<UILabel>().text = (string)args[1];
        // These are unboxing casts: args[2] and args[3] must be boxed floats, and an int or double
        // throws InvalidCastException.
        skinTransform.DOLocalMoveY((float)args[2], (float)args[3]).OnComplete(Close);
    }
}
