/// <summary>
/// Holds one country's configuration with every field as a string. After the shared display, map,
/// music and icon fields come three parallel groups of the same thirteen fields. The groups differ
/// only by the suffix 1, 2 or 3, so code that reads a group has to pick field names by suffix. A
/// field added to one group must be added to the other two to keep the groups matching.
/// </summary>
public struct CountryProfile
{
    public string minimapCountry;//小地图的顺序

    public string typeId;
    public string order;
    public string name;
    public string image;
    public string color;
    public string bgmSuffix;
    public string cityIcon;
    public string kingIcon;
    public string mapId;


    public string desc1;
    public string descSpy1;
    public string features1;
    public string allyList1;
    public string allyConnect1;
    public string allyAttention1;
    public string eventDestroyID1;
    public string attentionFade1;
    public string completeRecovery1;
    public string attention1;
    public string complete1;
    public string counter1;
    public string kingDesc1;

    public string desc2;
    public string descSpy2;
    public string features2;
    public string allyList2;
    public string allyConnect2;
    public string allyAttention2;
    public string eventDestroyID2;
    public string attentionFade2;
    public string completeRecovery2;
    public string attention2;
    public string complete2;
    public string counter2;
    public string kingDesc2;

    public string desc3;
    public string descSpy3;
    public string features3;
    public string allyList3;
    public string allyConnect3;
    public string allyAttention3;
    public string eventDestroyID3;
    public string attentionFade3;
    public string completeRecovery3;
    public string attention3;
    public string complete3;
    public string counter3;
    public string kingDesc3;
}
