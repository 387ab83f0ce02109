/// <summary>
/// Holds one achievement's settings, all kept as strings that need parsing before numeric use.
/// </summary>
public struct AchievementProfile
{
    public string typeId;
    public string scenarioId;
    public string name;
    public string icon;
    public string desc;
    public string num;
    public string achieveType;
    public string target;
}
