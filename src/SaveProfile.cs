/*
 * Root of a saved game, joining the game, player, per-country and history sections.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveProfile
{
    public SaveGameProfile gameData;
    public SavePlayerProfile playerData;
    public List<SaveCountryProfile> countryData;
	public SaveHistoryProfile historyData;
}
