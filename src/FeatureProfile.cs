/// <summary>
/// One feature's row, with its type, param, value and percent kept as strings.
/// </summary>
public struct FeatureProfile
{
	public string typeId;
	public string name;
	public string type;
	public string param;
	public string value;
	public string percent;
}
