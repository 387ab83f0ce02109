/*
 * Ties a home-page event row's GameObject to its data: one Init stores a HistoryModel, the other a
 * HistoryTriggerStruct, and each stores a sort index.
 */
using UnityEngine;

/// <summary>
/// 首页事件列表中的一条事件
/// </summary>
public class HistoryElement : MonoBehaviour
{
    public GameObject elementGo;
    public HistoryModel historyData;
    public HistoryTriggerStruct info;
    public int sortIndex;

    public void Init(GameObject go, HistoryModel data, int index)
    {
        elementGo = go;
        historyData = data;
        sortIndex = index;
    }

    public void Init(GameObject go, HistoryTriggerStruct data, int index)
    {
        elementGo = go;
        info = data;
        sortIndex = index;
    }
}
