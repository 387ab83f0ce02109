/*
 * Saved player state: resources and stability as strings, a string-to-string progress map, and the
 * saved buildings.
 */
using System.Collections.Generic;
using LitJson;

public struct SavePlayerProfile
{
	public string gold;
	public string actionPoint;

	public string stability;

	public string counter;
	public string goldProduce;

	public Dictionary<string,string> progress;
	
	public List<SaveBuildingProfile> buildingList;
}
