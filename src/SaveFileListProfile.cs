/*
 * Save slot lists in two forms: string keys mapped to string-field overviews, and uint keys mapped
 * to the same overviews. The config data and config profile structs have identical fields.
 */
using System.Collections.Generic;

using LitJson;

public struct SaveFileListProfile
{
    public Dictionary<string,SaveOverviewProfile> saveFileList;
}

public struct SaveFileListTemplate
{
    public Dictionary<uint, SaveOverviewProfile> saveFileList;
}


public struct SaveGameConfigData
{
    public string version;
	public string language;
}

public struct SaveGameConfigProfile
{
	public string version;
	public string language;
}
