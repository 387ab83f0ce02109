/*
 * Saved game clock, phase, speed, pause flag, uid index, level and scenario, all stored as
 * strings.
 */
using LitJson;

public struct SaveGameProfile
{
	public string gameTime;
	public string gameFinishTime;
	
	public string gamePhase;
	public string timeSpeed;
	public string isPaused;

	public string uidIndex;

	public string level;
	public string scenarioId;

    public string leftAds;
}
