/*
 * Pairs a string name with a dictionary of its localized texts, keyed by string.
 */
using System.Collections.Generic;

public struct GameStringProfile
{
	public string stringName;
	public Dictionary<string,string> localString;
}
