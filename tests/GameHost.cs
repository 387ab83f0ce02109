using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game in the stand-in engine as Unity's first scene does, with its own save folder,
/// and touches it by name like the host.
/// </summary>
static class GameHost
{
    public static string Boot(string saveFolder = null)
    {
        // Clears the previous test's scene objects and error count.
        Engine.Reset();
        if (saveFolder == null)
        {
            // A new save folder for each boot unless one is given; passing back the returned
            // folder reboots onto the same save.
            saveFolder = Path.Combine(Path.GetTempPath(), "evilfaith-test-" + Guid.NewGuid().ToString("N"));
        }
        // Application.persistentDataPath follows this variable, so the save lands in the folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
        GameObject main = new GameObject("Main");
        main.AddComponent<AudioSource>();
        main.AddComponent<SoundMgr>();
        main.AddComponent<ManagerMgr>();
        // Two frames let ManagerMgr bring up the first scene.
        Engine.Run(2);
        return saveFolder;
    }

    public static void Click(string path)
    {
        // Fails with the path when nothing matches, then runs one frame so the click takes effect.
        Assert.True(UICamera.Click(path), "nothing to click at " + path);
        Engine.Frame();
    }

    public static void Map(int index)
    {
        MapMgr.instance.map.ClickCountry(index);
        Engine.Frame();
    }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// A new user ends the guide and starts scenario 10000 with the given buildings at a level, and waits for the home screen.
    /// </summary>
    public static void NewGame(int level, params string[] buildings)
    {
        Click("BtnCancel");
        Click("BtnScenario1");
        Click("BtnNext");
        foreach (string building in buildings)
        {
            Click(building);
            Click("BtnChoose");
        }
        Click("SelectUIBtnNext");
        // Level 0, 1 or 2 picks Easy, Normal or Hard; any other value throws.
        Click(new[] { "BtnEasy", "BtnNormal", "BtnHard" }[level]);
        Click("DifficultyUIBtnNext");
        // Five seconds for the home screen to load.
        Engine.Wait(5);
    }
}
