/*
 * Sends game events to Unity Analytics: the lazily made single instance turns each public field of
 * a data object into a name-value pair and sends them under the event type's name.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Analytics;

/// <summary>
/// 统计 把游戏事件发给Unity Analytics
/// </summary>
public class AnalysisMgr
{
    private static AnalysisMgr _instance;

    public static AnalysisMgr instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AnalysisMgr();
            }
            return _instance;
        }
    }

    public void CollectData(AnalysisEventType type, object data)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // Only public fields are read, not properties; a null data throws at GetType.
        foreach (FieldInfo field in data.GetType().GetFields())
        {
            eventData.Add(field.Name, field.GetValue(data));
        }
        Analytics.CustomEvent(type.ToString(), eventData);
    }
}
