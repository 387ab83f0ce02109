/*
 * A tip that is registered by type in TipsMgr and removes itself from that registry when it
 * closes.
 */
using UnityEngine;

public class TipsBase : UIBase
{
    protected TipsType _type;
    protected TipsMgr.TipsShowStyle _showStyle;

    public void Init(object[] tipsArgs)
    {
        _args = tipsArgs;
        Init();
    }

    public void Close()
    {
        // The entry is removed only if it still points to this tip, so a newer tip of the same
        // type stays registered.
        if (TipsMgr.Instance.tips.ContainsKey(_type) && TipsMgr.Instance.tips[_type] == this)
        {
            TipsMgr.Instance.tips.Remove(_type);
        }
        Destroy(gameObject);
    }
}
