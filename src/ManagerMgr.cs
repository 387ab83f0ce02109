/*
 * Start boots the game: it keeps the screen awake, creates DBMgr and loads its scenario data,
 * attaches the game, history and guide managers to this object, then switches to the login scene.
 * The splash methods chain through Invoke. ShowSplash fades the logo in over two seconds,
 * HideSplash fades it out three seconds later, and ShowOpening destroys it and loads TestOP
 * additively. The world map is added here as a MapMgr component; deleting it removes both the map
 * object and the component.
 */
using DG.Tweening;
using UnityEngine;

public class ManagerMgr : MonoBehaviour
{
    UITexture splash;
    public Texture tx;
    private static ManagerMgr _instance;

    public static ManagerMgr instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Log.Debug("创建数据管理器");
        // The new object is not stored. The next line reaches it through DBMgr.instance, and data
        // must be loaded before the managers are created.
        new DBMgr();
        Log.Debug("初始化剧本数据");
        DBMgr.instance.InitDB();
        Log.Debug("创建游戏控制器");
        CreateGameMgr();
        SceneMgr.instance.SwitchScene(SceneType.SceneLogin);
    }

    private void ShowSplash()
    {
        splash.color = new Color(1, 1, 1, 0);
        DOTween.To(() =>
        {
            return splash.color;
        }, (x) =>
        {
            splash.color = x;
        }, new Color(1, 1, 1, 1), 2).SetOptions(true);
        Log.Debug("显示logo " + Time.time);
        Invoke("HideSplash", 3);
    }

    public void HideSplash()
    {
        Log.Debug("隐藏logo " + Time.time);
        DOTween.To(() =>
        {
            return splash.color;
        }, (x) =>
        {
            splash.color = x;
        }, new Color(1, 1, 1, 0), 2).SetOptions(true);
        Invoke("ShowOpening", 3f);
    }

    public void ShowOpening()
    {
        Destroy(splash.gameObject);
        Application.LoadLevelAdditive("TestOP");
    }

    public void CreateWorldMap(uint scenarioId)
    {
        transform.gameObject.AddComponent<MapMgr>();
        MapMgr.instance.InitMap(scenarioId);
    }

    public void DeleteWorldMap()
    {
        Destroy(MapMgr.instance.map.gameObject);
        Destroy(transform.GetComponent<MapMgr>());
    }

    public void CreateGameMgr()
    {
        gameObject.AddComponent<GameMgr>();
        gameObject.AddComponent<HistoryMgr>();
        gameObject.AddComponent<GuideMgr>();
    }
}
