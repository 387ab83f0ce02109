/*
 * Links a scenario's game countries to the country objects of its world map prefab and draws
 * per-country UI and effects on that map. InitMap must run first: it creates the map from the
 * scenario's worldmapFile and fills two lookups between country typeId and map country id, which
 * every later GetCountry call depends on. Info elements, effects and event lines are parented
 * under the matching country transform. A touch-up listener opens the country once isClickCountry
 * has been set.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// 世界地图管理 游戏国家和地图国家的对应
/// </summary>
public class MapMgr : MonoBehaviour
{
    private static MapMgr _instance;

    public WorldMap map;
    /// <summary>
    /// Public request flag to open the country on the next touch-up; On_TouchUp clears it.
    /// </summary>
    public bool isClickCountry;
    public Dictionary<uint, int> gameCountryToMapCountry;
    public Dictionary<int, uint> mapCountryToGameCountry;

    private List<MapCountryInfoElement> countryInfoList = new List<MapCountryInfoElement>();

    public static MapMgr instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The handler is attached only while enabled; OnDisable removes it, so a disabled manager
    /// receives no touches.
    /// </summary>
    void OnEnable()
    {
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    // 点击国家后 抬起时打开国家
    void On_TouchUp(Gesture gesture)
    {
        if (isClickCountry)
        {
            // Cleared before ShowCountry, so a single click opens the country once.
            isClickCountry = false;
            SceneHome.instance.ShowCountry();
        }
    }

    public void InitMap(uint scenarioId)
    {
        ScenarioModel scenario = DBMgr.instance.scenarioModels[scenarioId];
        map = PoolMgr.instance.CreateGameObject(scenario.mScenarioTemplate.worldmapFile, false).GetComponent<WorldMap>();
        gameCountryToMapCountry = new Dictionary<uint, int>();
        mapCountryToGameCountry = new Dictionary<int, uint>();
        // Add throws on a repeated typeId or mapCountryId, so each game country must map to a
        // distinct map country.
        foreach (CountryTemplate country in scenario.mCountryTemplates.Values)
        {
            gameCountryToMapCountry.Add(country.typeId, country.mapCountryId);
            mapCountryToGameCountry.Add(country.mapCountryId, country.typeId);
        }
    }

    private Transform GetCountry(uint countryId)
    {
        // Finds the child Countries/<mapCountryId>, e.g. a country mapped to 12 resolves
        // Countries/12; an unmapped countryId throws from the dictionary.
        return map.transform.Find("Countries/" + gameCountryToMapCountry[countryId]);
    }

    public void ShowMapCountryInfo()
    {
        foreach (CountryModel country in GameMgr.instance.mCountryList.Values)
        {
            Transform trans = GetCountry(country.typeId);
            // One info element per country, placed at the country's origin and kept in
            // countryInfoList for ShowAll and HideAll.
            GameObject go = PoolMgr.instance.CreateGameObject("NewUI/Home/MapCountryInfo", true);
            go.transform.SetParent(trans);
            go.transform.localPosition = Vector3.zero;
            MapCountryInfoElement element = go.AddComponent<MapCountryInfoElement>();
            element.Init(country);
            countryInfoList.Add(element);
            // The country's block child is active only while it is destroyed.
            trans.Find("block").gameObject.SetActive(country.isDestroyed);
        }
    }

    public void ShowAllMapCountryInfo()
    {
        foreach (MapCountryInfoElement element in countryInfoList)
        {
            element.gameObject.SetActive(true);
        }
    }

    public void HideAllMapCountryInfo()
    {
        foreach (MapCountryInfoElement element in countryInfoList)
        {
            element.gameObject.SetActive(false);
        }
    }

    public void ShowCountryAlarm(CountryModel country)
    {
        country.mapCountryInfoElement.ShowEvent();
    }

    public void HideCountryAlarm(CountryModel country)
    {
        country.mapCountryInfoElement.HideEvent();
    }

    public void ShowMap()
    {
        map.gameObject.SetActive(true);
    }

    public void HideMap()
    {
        map.gameObject.SetActive(false);
    }

    public void FlyToCountry(int index, float duration = 1f)
    {
        map.FlyToCountry(index, duration, 0.2f);
    }

    public void BlinkCountry(int index)
    {
        map.BlinkCountry(index);
    }

    // 返回全图视角
    public void BackToView(int index)
    {
        // Same one-second flight as FlyToCountry, with a different third argument.
        map.FlyToCountry(index, 1f, 1f);
    }

    public GameObject CreateEffectMapElement(uint countryId, string effect)
    {
        GameObject go = PoolMgr.instance.CreateGameObject("Effect/Map/" + effect, true);
        go.transform.SetParent(GetCountry(countryId));
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>
    /// 事件在两国之间的路线
    /// </summary>
    public void CreateHistoryMapElement(HistoryType type, HistoryModel data)
    {
        CountryModel country = GameMgr.instance.mCountryList[data.templateData.country];
        List<Vector3> points = new List<Vector3>();
        points.Add(GetCountry(country.typeId).position);
        // Uses the ally list for the current difficulty level, and the break keeps only its first
        // ally, so the line has the country plus at most one ally point.
        foreach (uint ally in country.templateData.allyList[GameMgr.instance.gameData.level])
        {
            points.Add(GetCountry(ally).position);
            break;
        }
        VectorLine line = new VectorLine("line", points, 2f);
        GameObject go = PoolMgr.instance.CreateGameObject("Effect/Map/" + data.templateData.effect, true);
        go.transform.SetParent(map.transform);
        go.AddComponent<SpriteRenderer>();
        // HistoryWinBattle passes 1 to MapElement.Init and every other type passes 0.
        go.AddComponent<MapElement>().Init(line, type == HistoryType.HistoryWinBattle ? 1 : 0);
    }
}
