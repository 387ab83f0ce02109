/*
 * Wraps the saved list of current history pools in one struct.
 */
using System.Collections.Generic;
using LitJson;

public struct SaveHistoryProfile
{
	//所有事件的Dictionary，根据类型存储
	public List<SaveHistoryPoolProfile> curActionHistoryPools;
}
