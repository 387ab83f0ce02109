/*
 * Gives lazy singleton access to a PoolMgr component on a GameObject named "_Controller".
 * CreateGameObject loads an asset through Load and returns an instantiated copy of it.
 */
using System.Collections;
using UnityEngine;

public partial class PoolMgr : MonoBehaviour {
	public static bool isDestroying = false;

	private Hashtable hashTable;

    private PoolMgr()
    {
        hashTable = new Hashtable();
    }
    private static PoolMgr _instance = null;
    /**
     * 提供单实例对象访问
     */
    public static  PoolMgr instance{
        get {
            // On first access, an existing "_Controller" object is reused or a new one is created,
            // and a new PoolMgr component is added to it.
            if (_instance == null) {
                GameObject g = GameObject.Find ("_Controller");
                if (g == null) {
                    g = new GameObject ("_Controller");
                }
                _instance = g.AddComponent<PoolMgr> ();
            }
            return _instance;
        }
    }


	/*
	 * 资源获取器 需要创建对象时调用此方法
	 */
	public GameObject CreateGameObject(string path, bool cache){
		GameObject go = Load<GameObject>(path,cache);

		GameObject returnGo = Instantiate(go);

		if(returnGo == null){
			Debug.LogError("从Res中创建游戏对象失败，path=" + path);
		}

        return returnGo;
    }
}
