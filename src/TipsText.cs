/*
 * Shows a text tip on its skin and schedules its own close.
 */
using UnityEngine;

/// <summary>
/// 文字提示 参数：文字，显示时间（默认2秒）
/// </summary>
public class TipsText : TipsBase
{
    protected override void OnInitSkin()
    {
        SetMainSkinPath("NewUI/Guide/TipsText");

        base.OnInitSkin();

        _type 		= TipsType.TipsText;
        _showStyle 	= TipsMgr.TipsShowStyle.Nomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        skinTransform.Find("Label").GetComponent<UILabel>().text = (string)args[0];
        // Convert.ToSingle accepts an int or double argument, e.g. 3 gives 3 seconds; Invoke calls
        // Close by name.
        float time = args.Length > 1 ? System.Convert.ToSingle(args[1]) : 2f;
        Invoke("Close", time);
    }
}
