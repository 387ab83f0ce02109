using UnityEngine;

/// <summary>
/// 组织界面小地图的缩放拖动
/// </summary>
public class MapsShows : MonoBehaviour
{
}
