/*
 * Holds the game version and language setting, built fresh from a version string or from a saved
 * profile, and written through DBMgr whenever the language changes.
 */
using UnityEngine;

public class GameConfigModel:ModelBase
{
    public string version;
    public string language;

    public GameConfigModel(string ver)
    {
        version = ver;
		Log.Debug ("language = "+Application.systemLanguage);
		// A new config always starts in "en"; the system language is only logged.
		language = "en";
    }

	public GameConfigModel(SaveGameConfigProfile profile)
	{
		version = profile.version;
		language = profile.language;
		Log.Debug("ver = "+ version);
		Log.Debug("language = " + language);
		// Any saved language other than "cn" or "en" falls back to "en".
		if (language != "cn" && language != "en")
		{
			language = "en";
		}
	}

    public void Save()
    {
        DBMgr.instance.SaveGameConfigData(this);
    }

    public void ChangeLan(string lan)
    {
        language = lan;
        Log.Debug("change lan to " + lan);
        Save();
    }
}
