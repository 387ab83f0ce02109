/*
 * One saved pool of history entries, together with its roll cd, type and group id.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveHistoryPoolProfile
{
	public List<SaveHistoryDataProfile> historyData;
	public string rollCd;

	public string type;
	public string groupId;
}
