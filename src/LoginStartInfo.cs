/*
 * Keeps the scenario, country and difficulty chosen at login in static fields and exposes a
 * singleton that Awake overwrites. test only logs whether all three are set.
 */
using UnityEngine;

public class LoginStartInfo : MonoBehaviour
{


    public static string scenario;
    public static string country;
    public static string pattern;

    public static int ID;

    public LoginStartInfo()
    {
    }

    //单例模式
    static LoginStartInfo _instance = null;
    public static LoginStartInfo instance
    {
        get
        {
            // If no Awake has run yet, the getter makes an instance with new instead of through a
            // GameObject.
            if (_instance == null)
            {
                _instance = new LoginStartInfo();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    //测试三个数据是否载入成功
    public void test()
    {

        if (scenario == null || country == null || pattern == null)
        {
            Debug.Log("你可能还没有选择完所有选项");
        }
        else
        {
            Debug.Log("这是剧本" + scenario + "  这是国家" + country + "   这是难度" + pattern);
        }
    }
}
