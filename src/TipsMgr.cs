/*
 * Shows tips by type, one per type. ShowTips closes any open tip of the same type, builds a new
 * GameObject named after the type and adds the mapped tip class. It then records the tip and
 * passes it the arguments. Like the other managers, the instance is found or made on the shared
 * _Controller object on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 提示管理器 同类型的提示只显示一个
/// </summary>
public class TipsMgr : MonoBehaviour
{
    public enum TipsShowStyle
    {
        Nomal
    }

    private static TipsMgr _instance;

    public static TipsMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject g = GameObject.Find("_Controller");
                if (g == null)
                {
                    g = new GameObject("_Controller");
                }
                _instance = g.AddComponent<TipsMgr>();
            }
            return _instance;
        }
    }

    public Dictionary<TipsType, TipsBase> tips = new Dictionary<TipsType, TipsBase>();

    private Dictionary<TipsType, Type> tipsList = new Dictionary<TipsType, Type>
    {
        { TipsType.TipsText, typeof(TipsText) },
        { TipsType.TipsTextWithBtn, typeof(TipsTextWithBtn) },
        { TipsType.TipsCity, typeof(TipsCity) },
        { TipsType.TipsSkill, typeof(TipsSkill) },
        { TipsType.TipsKing, typeof(TipsKing) },
        { TipsType.TipsSpy, typeof(TipsSpy) },
        { TipsType.TipsSceneHome, typeof(TipsSceneHome) },
        { TipsType.TipsCreateGame, typeof(TipsCreateGame) },
        { TipsType.TipsMain, typeof(TipsMain) },
        { TipsType.TipsSelect, typeof(TipsSelect) },
        { TipsType.TipsDifficulty, typeof(TipsDifficulty) },
        { TipsType.TipsTwoKing, typeof(TipsTwoKing) },
        { TipsType.TipsTextReward, typeof(TipsTextReward) }
    };

    public void ShowTips(TipsType type, params object[] args)
    {
        if (tips.ContainsKey(type))
        {
            // tips.Add below throws on a key that is already present, so this relies on Close
            // removing the old entry from tips.
            tips[type].Close();
        }
        GameObject go = new GameObject(type.ToString());
        TipsBase tip = go.AddComponent(tipsList[type]) as TipsBase;
        // The tip is recorded before Init, so code run during its Init already finds it in tips.
        tips.Add(type, tip);
        tip.Init(args);
    }
}
