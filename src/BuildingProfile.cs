/// <summary>
/// Holds one building's settings, including its group, order, price and skill list, all as strings.
/// </summary>
public struct BuildingProfile 
{
	public string typeId;
	public string groupId;
	public string scenarioId;
	public string order;
	public string name;
	public string icon;
	public string iconBg;
	public string price;
	public string skillUnlock;
	public string skillList;
}
