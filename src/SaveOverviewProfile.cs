/// <summary>
/// Save slot summary held as strings; SaveOverviewTemplate holds the same four fields as uint and
/// int.
/// </summary>
public struct SaveOverviewProfile
{
	public string scenarioId;
	public string level;
	public string leftTime;
	public string maxTime;
}


public struct SaveOverviewTemplate
{
    public uint scenarioId;
    public int level;
    public int leftTime;
    public int maxTime;
}
