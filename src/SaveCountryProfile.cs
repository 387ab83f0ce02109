/*
 * Saved state of one country, with every scalar kept as a string. It holds the destroyed and
 * counter flags, features, buffs, and current stability and attention. Resistance is stored as two
 * dictionaries.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveCountryProfile
{
	public string typeId;
	public string isDestroyed;
	public string isCounter;
	public List<string> features;
	public List<SaveBuffProfile> buffs;

	public string stability;
	public string attention;
	public Dictionary<string,string> resistanceValue;
	public Dictionary<string,string> resistancePercent;
	
	/// <summary>
	/// Each modifier from here on is stored as a Value string and a Percent string; skill series
	/// use two lists instead.
	/// </summary>
	public string maxStabilityValue;
	public string maxStabilityPercent;
	public string stabilityDamageValue;
	public string stabilityDamagePercent;
	public string attentionRecoveryValue;
	public string attentionRecoveryPercent;
	public string maxAttentionPlusValue;
	public string maxAttentionPlusPercent;
	public string minAttentionPlusValue;
	public string minAttentionPlusPercent;
	public string counterPlusValue;
	public string counterPlusPercent;
	public List<string> skillSeriesPlusValue;
	public List<string> skillSeriesPlusPercent;
}
