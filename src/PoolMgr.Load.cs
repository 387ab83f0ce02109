/*
 * Loads resources by path and caches them when cache is true; a cached null fails the type check,
 * so a failed load is retried on the next call.
 */
using UnityEngine;

public partial class PoolMgr
{
    /*
     * 资源加载 cache为true时保留加载过的资源
     */
    public T Load<T>(string path, bool cache = true) where T : Object
    {
        if (hashTable.ContainsKey(path) && hashTable[path] is T)
        {
            return hashTable[path] as T;
        }
        T res = Resources.Load<T>(path);
        if (res == null)
        {
            Debug.LogError("从Res中加载资源失败，path=" + path);
        }
        if (cache)
        {
            hashTable[path] = res;
        }
        return res;
    }
}
