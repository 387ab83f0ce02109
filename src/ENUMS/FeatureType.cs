/*
 * Groups feature kinds by tens. Stability uses 1 to 3, attention 10 to 13, counter 20 and skill
 * series 30 to 32. Resistance takes the implicit 0.
 */
namespace ENUMS
{
	public enum FeatureType
	{
		FeatureType_Resistance,
		FeatureType_MaxStability = 1,
		FeatureType_StabilityRecovery,
		FeatureType_StabilityPlus,
		FeatureType_MaxAttention = 10,
		FeatureType_MinAttention,
		FeatureType_AttentionRecovery,
		FeatureType_AttentionPlus,
		FeatureType_Counter = 20,
		FeatureType_SkillSeries1 = 30,
		FeatureType_SkillSeries2 = 31,
		FeatureType_SkillSeries3 = 32
	}
}
