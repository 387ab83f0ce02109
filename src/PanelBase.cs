/*
 * Initializes a panel from its arguments, scaling the skin up from zero over 0.2 seconds for
 * CenterScaleBigNomal, and on close unregisters it from PanelMgr before destroying it.
 */
using DG.Tweening;
using UnityEngine;

public class PanelBase : UIBase
{
    protected PanelType _type;
    protected PanelMgr.PanelShowStyle _showStyle;

    public void Init(object[] panelArgs)
    {
        _args = panelArgs;
        Init();

        if (_showStyle == PanelMgr.PanelShowStyle.CenterScaleBigNomal)
        {
            skinTransform.localScale = Vector3.zero;
            skinTransform.DOScale(1f, 0.2f);
        }
    }

    public void Close()
    {
        PanelMgr.Instance.panels.Remove(_type);
        Destroy(gameObject);
    }
}
