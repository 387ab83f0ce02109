/*
 * Destroys the effect's GameObject after the given seconds when isDestroy is set; otherwise Init
 * leaves it alive.
 */
using UnityEngine;

/// <summary>
/// 特效 到时间后销毁
/// </summary>
public class EffectElement : MonoBehaviour
{
    public void Init(float time, bool isLoop, bool isDestroy)
    {
        if (isDestroy)
        {
            Destroy(gameObject, time);
        }
    }
}
