/*
 * Holds history event data in four parts. HistoryProfile is the config row, kept as strings. A
 * HistoryType enum numbers the event kinds. HistoryWinBattleData records one battle between two
 * CountryModel objects. HistoryTriggerStruct holds the text and icons shown when an event
 * triggers, for one country or for several.
 */
using System.Collections.Generic;

public struct HistoryProfile
{
    public string type;

    public string eventId;
    public string id;
    public string phase ;
    public string country; 
    public string weight;
    public string featureId;
    public string triggerEra;
    public string duration;
    public string cd;
    public string rollCd;

    public string icon;
    public string tittle;
    public string mailDesc;
    public string spyDesc;
    public string effect;
    public string sound;


    public string hint;

}

/// <summary>
/// This HistoryType sits in the global namespace and is separate from ENUMS.HistoryType; its values
/// start at 0 rather than 1.
/// </summary>
public enum HistoryType : uint
{
    HistoryGetGold = 0,
    HistoryWinBattle = 1,

    HistoryDisease = 2,
    HistoryEarthQuake = 3,
    HistoryRebel = 4,
    HistoryFire = 5,

    HistoryTreasure = 6
}

public struct HistoryWinBattleData
{
    public CountryModel attackCountry;
    public CountryModel defCountry;
    public bool isAttackWin;

    public int[] attackerStatic;
    public int[] defenserStatic;
}

public struct HistoryTriggerStruct
{
    public string countryName;
    public string countryIcon;
    public string historyName;
    public string title;
    public string desc;
    public string historyIcon;
    public uint gameCountryId;
    public int type;

    public List<string> countryIconList;
    public List<string> countryNameList;
}
