/*
 * Saved buff on one country, keeping its arguments, finish time, spy text and feature ids as
 * strings.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveBuffProfile
{
	public string countryId;
	public string buffType;
	public string[] args;
	
	public string finishTime;

	public string spyDesc;
	public string spyIcon;
	public List<string> featureList;
	public string effectMapElement;
}
