/// <summary>
/// One skill's settings, all strings: display text and icon, cost, result, attention, cd, duration,
/// effects and sound.
/// </summary>
public struct SkillProfile
{
	public string skillId;
	public string skillName;
	public string skillIcon;
	public string skillDescBoard;
	public string skillCost;
	public string skillResult;
    public string skillAttention;
	public string skillCd;
	public string duration;
	public string effect;
    public string uiEffect;
	public string sound;
}
