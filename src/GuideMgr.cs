/*
 * Opens the guide panel at Start when the saved user is marked new.
 */
using UnityEngine;

/// <summary>
/// 新手引导 新用户进入登录界面时打开引导
/// </summary>
public class GuideMgr : MonoBehaviour
{
    void Start()
    {
        if (DBMgr.instance.userData.isNewUser)
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelGuide);
        }
    }
}
