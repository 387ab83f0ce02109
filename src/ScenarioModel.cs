/*
 * Holds the template data for one scenario: the scenario itself, its countries, its features, and
 * one history-event table for each difficulty.
 */
using System.Collections.Generic;

public class ScenarioModel : ModelBase
{
    public ScenarioTemplate mScenarioTemplate;

    public Dictionary<uint, CountryTemplate> mCountryTemplates;

    //从简到难的历史事件 因为难度不同 所以事件也不同
    public List<Dictionary<uint, HistoryTemplate>> mHistoryTemplates;

    /// <summary>
    /// HistoryModel indexes mHistoryTemplates by the current game level, so the list position
    /// stands for the difficulty.
    /// </summary>
    public Dictionary<uint, FeatureTemplate> mFeatureTemplates;

    public ScenarioModel()
    {
        // Every container starts empty rather than null, so loaders can fill them straight away.
        mScenarioTemplate = new ScenarioTemplate();
        mCountryTemplates = new Dictionary<uint, CountryTemplate>();
        mHistoryTemplates = new List<Dictionary<uint, HistoryTemplate>>();
        mFeatureTemplates = new Dictionary<uint, FeatureTemplate>();
    }
}
