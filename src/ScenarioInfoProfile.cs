/// <summary>
/// One scenario's order and name, plus four point, hint and other string triples with fields
/// suffixed 1 to 4.
/// </summary>
public struct ScenarioInfoProfile
{
	public string typeId;
	public string order;
	public string name;

	public string point1;
	public string hint1;
	public string other1;

	public string point2;
	public string hint2;
	public string other2;

	public string point3;
	public string hint3;
	public string other3;

	public string point4;
	public string hint4;
	public string other4;
}
