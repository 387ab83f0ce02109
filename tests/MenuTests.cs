/*
 * Plays the game through its menus by clicking named objects and advancing Engine time, then
 * compares player, country and scene state with values read before the action. Most tests begin
 * with Start, which boots into a fresh save folder, starts an easy game and clears pending event
 * panels. A save round trip boots again on the same folder and clicks BtnContinue. Held flattens
 * buffs and cool-downs into strings so that state before and after a reload can be compared as
 * lists. Most tests end by requiring Engine.Errors to be zero.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// This is read on each access, so after a second Boot it returns whatever GameMgr.instance is
    /// at that moment.
    /// </summary>
    static GameMgr Game { get { return GameMgr.instance; } }

    // A returning user's easy game with Chapel and Counting House (Barracks is given), events read.
    static string Start()
    {
        // With no folder given, Boot makes a new temp folder, so there is no Save.json yet.
        // Returning the folder lets save tests boot on it again.
        string folder = GameHost.Boot();
        GameHost.NewGame(0, "Chapel", "Counting House");
        // Opening events leave PanelEventPre panels on top, and these would stand in front of
        // later clicks.
        ReadEvents();
        return folder;
    }

    static void ReadEvents()
    {
        // Confirming one event can reveal another queued one, so this loops until none is
        // registered. The 0.3 second wait gives the next panel time to open. If a panel never
        // closes, the loop never ends.
        while (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelEventPre))
        {
            GameHost.Click("PanelEventPre_en(Clone)/BtnConfirm");
            Engine.Wait(0.3f);
        }
    }

    /// <summary>
    /// Opens the in-game menu, picks an item and accepts the tip box it raises. GameHost.Click
    /// asserts that each of the three objects exists.
    /// </summary>
    static void Confirm(string menuButton)
    {
        GameHost.Click("ScenarioLogo");
        GameHost.Click(menuButton);
        GameHost.Click("TipsTextWithBtn_en(Clone)/BtnConfirm");
    }

    static bool SaveExists(string folder)
    {
        // Whether a save exists is judged only by Save.json being present in the folder.
        return File.Exists(Path.Combine(folder, "Save.json"));
    }

    [Fact]
    public void OrganizeUnlocksASkillForItsPriceOnceAndBackLetsTheGameRunOn()
    {
        Start();
        GameHost.Click("Organize");
        Engine.Wait(1);
        // The skill is taken before unlocking so its flag can be read afterwards.
        SkillModel skill = Game.playerData.buildingList[0].skillList[0];
        // The game starts with 2 action points, and the unlock is expected to spend both, from 2
        // to 0.
        Assert.Equal(2u, Game.playerData.actionPoint);

        GameHost.Click("BuildingInfo/Skill1");
        GameHost.Click("Achieve");
        Engine.Wait(0.5f);
        // Full scale means the open animation finished within the half-second wait.
        Assert.Equal(Vector3.one, GameObject.Find("PanelAchieveOpen").transform.localScale);
        GameHost.Click("PanelMapClose/Map");
        GameHost.Click("BtnBack");
        // The time is read after BtnBack. More than 1.5 days passing in 2 seconds shows that the
        // clock runs again once Organize is left.
        float day = Game.gameData.gameTime;
        Engine.Wait(2);

        Assert.True(skill.isEnabled);
        Assert.Equal(0u, Game.playerData.actionPoint);
        Assert.Equal("0", GameHost.Text("PanelSpeed/Point/Label"));
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelOrganize));
        Assert.True(Game.gameData.gameTime > day + 1.5f);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void SaveAndQuitThenContinueBringsTheGameBack()
    {
        string folder = Start();
        // Ten seconds of play move time, gold and stability away from their starting values before
        // the save.
        Engine.Wait(10);
        ReadEvents();
        float time = Game.gameData.gameTime, gold = Game.playerData.gold;
        uint point = Game.playerData.actionPoint;
        List<uint> buildings = Game.playerData.buildingList.Select(b => b.typeId).ToList();
        // Type id and buff count are joined into one string, so the lists compare by value and in
        // order.
        var countries = Game.mCountryList.Values.Select(c => c.typeId + ":" + c.buffs.Count).ToList();
        var stabilities = Game.mCountryList.Values.Select(c => c.stability).ToList();

        Confirm("BtnSaving");
        Assert.IsType<SceneLogin>(SceneMgr.instance.mCurrentScene);
        // Booting on the same folder is what finds the save. The Continue button shows level 0 as
        // "Easy".
        GameHost.Boot(folder);
        Assert.Equal("Easy", GameHost.Text("BtnContinue/Level"));
        GameHost.Click("BtnContinue");

        Assert.IsType<SceneHome>(SceneMgr.instance.mCurrentScene);
        Assert.Equal(time, Game.gameData.gameTime);
        Assert.Equal(gold, Game.playerData.gold);
        Assert.Equal(point, Game.playerData.actionPoint);
        Assert.Equal(buildings, Game.playerData.buildingList.Select(b => b.typeId));
        Assert.Equal(countries, Game.mCountryList.Values.Select(c => c.typeId + ":" + c.buffs.Count));
        // a loaded country works out its status once, as a second of its timer would
        Assert.All(Game.mCountryList.Values.Zip(stabilities), p => Assert.InRange(p.First.stability, p.Second - 1, p.Second + 1));
        Engine.Wait(2);
        Assert.True(Game.gameData.gameTime > time + 1.5f);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AContinuedBuildingAsksTheNextUnlockPrice()
    {
        string folder = Start();
        GameHost.Click("Organize");
        // The first skill of building 0 is unlocked here, before saving.
        Engine.Wait(1);
        GameHost.Click("BuildingInfo/Skill1");
        GameHost.Click("BtnBack");
        Confirm("BtnSaving");
        GameHost.Boot(folder);
        GameHost.Click("BtnContinue");
        // Two points are set after loading. The assertions require that this is still not enough
        // to unlock the second skill.
        Game.playerData.actionPoint = 2;

        Assert.False(Game.playerData.buildingList[0].UnLockSkill(1));
        Assert.False(Game.playerData.buildingList[0].skillList[1].isEnabled);
    }

    [Fact]
    public void ReplayStartsTheSameScenarioLevelAndBuildingsAnew()
    {
        string folder = Start();
        Engine.Wait(5);
        ReadEvents();
        Confirm("BtnReplay");
        Engine.Wait(1);

        // Less than 1.5 days on the clock one second after replay shows that the game restarted
        // rather than continued.
        Assert.True(Game.gameData.gameTime < 1.5f);
        Assert.Equal(10000u, Game.gameData.scenarioId);
        Assert.Equal(0, Game.gameData.level);
        // The same three buildings come back, in the same order as in a new game.
        Assert.Equal(new uint[] { 60002, 60000, 60001 }, Game.playerData.buildingList.Select(b => b.typeId));
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelMenu));
        Assert.False(SaveExists(folder));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void SixtyDaysWriteTheSaveWhichContinues()
    {
        string folder = Start();
        // The game advances half a second at a time, reading events between steps, until day 59.5.
        // At that point no save may exist yet.
        while (Game.gameData.gameTime < 59.5f)
        {
            Engine.Wait(0.5f);
            ReadEvents();
        }
        Assert.False(SaveExists(folder));
        // Two more seconds pass day 60, and Save.json must then appear.
        Engine.Wait(2);
        Assert.True(SaveExists(folder));

        GameHost.Boot(folder);
        GameHost.Click("BtnContinue");
        // The cast truncates, so any resume time within day 60 passes.
        Assert.Equal(60, (int)Game.gameData.gameTime);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ANewUserConfirmsTheGuideAndItLeadsToTheHomeScreen()
    {
        GameHost.Boot();
        // BtnConfirm accepts the guide, where NewGame cancels it. Each wait lets a guide step
        // appear before its numbered close button (2, 4, 8) is clicked.
        GameHost.Click("BtnConfirm");
        GameHost.Click("BtnScenario1");
        Engine.Wait(2.5f);
        GameHost.Click("2/BtnClose");
        GameHost.Click("BtnNext");
        Engine.Wait(4.5f);
        GameHost.Click("4/BtnClose");
        foreach (string step in new[] { "Chapel", "BtnChoose", "Counting House", "BtnChoose", "SelectUIBtnNext" })
        {
            GameHost.Click(step);
        }
        Engine.Wait(1.5f);
        GameHost.Click("8/BtnClose");
        Engine.Wait(1.5f);
        GameHost.Click("BtnEasy");
        GameHost.Click("DifficultyUIBtnNext");
        Engine.Wait(1);

        PanelGuide guide = (PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide];
        Assert.IsType<SceneHome>(SceneMgr.instance.mCurrentScene);
        // After the difficulty page, the guide holds at phase 10 with step 10 shown and the game
        // paused.
        Assert.Equal(10, guide.phase);
        Assert.True(guide.skinTransform.Find("10").gameObject.activeSelf);
        Assert.True(Game.gameData.isPaused);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void OptionsTutorialOpensTheGuideAgain()
    {
        GameHost.Boot();
        GameHost.Click("BtnCancel");
        GameHost.Click("BtnOption");
        GameHost.Click("BtnTutorial");
        // One frame lets the options panel close and the guide open.
        Engine.Frame();

        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelOptionMenu));
        Assert.Equal(0, ((PanelGuide)PanelMgr.Instance.panels[PanelType.PanelGuide]).phase);
        GameHost.Click("0/BtnCancel");
        GameHost.Click("BtnOption");
        GameHost.Click("PanelOptionMenu_en(Clone)/BtnClose");
        Engine.Frame();
        // After the guide is cancelled and the options are closed, no panel may remain.
        Assert.Empty(PanelMgr.Instance.panels);
    }

    // Each country's buffs, each skill's cool-down and each action event's cool-down, as a save holds them.
    static List<string> Held()
    {
        List<string> held = new List<string>();
        foreach (CountryModel c in Game.mCountryList.Values)
        {
            // Fields are joined with spaces, and args and featureList with commas. Equal lists
            // therefore mean the same buffs, skills and events in the same order.
            held.AddRange(c.buffs.Select(b => c.typeId + " buff " + b.buffType + " " + string.Join(",", b.args) + " " + b.finishTime + " " + string.Join(",", b.featureList)));
        }
        held.AddRange(Game.playerData.buildingList.SelectMany(b => b.skillList).Select(k => "skill " + k.templateData.typeId + " " + k.isEnabled + " " + k.isCd + " " + k.cdFinishTime));
        held.AddRange(HistoryMgr.instance.curActionHistoryPools.SelectMany(p => p.historyData).Select(h => "event " + h.templateData.typeId + " " + h.isCd + " " + h.cdFinishTime));
        return held;
    }

    [Fact]
    public void ASaveHoldsAndRestoresBuffsAndCooldowns()
    {
        string folder = Start();
        SkillModel skill = Game.playerData.buildingList[1].skillList[0];
        // A buff is placed on country 30000 straight from the second building's first skill,
        // without any clicks.
        Game.mCountryList[30000].CreateBuff(skill);
        Engine.Wait(2);
        ReadEvents();
        List<string> held = Held();
        Assert.Contains(held, h => h.StartsWith("30000 buff 0 "));
        Assert.Contains(held, h => h.StartsWith("event ") && h.Contains(" True "));
        // The strings "False True" mean that skill 70000 is not enabled but is in cool-down, with
        // that finish time.
        Assert.Contains("skill 70000 False True " + skill.cdFinishTime, held);

        Confirm("BtnSaving");
        GameHost.Boot(folder);
        GameHost.Click("BtnContinue");

        // The whole list must match in order after reloading.
        Assert.Equal(held, Held());
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AnEndedGameLeavesNoSaveAndNoContinue()
    {
        // Three ways to end a game, each run on a fresh boot and folder.
        System.Action[] ends =
        {
            () => Confirm("BtnMainMenu"),
            () => Game.ExitGame(1),
            () => Game.ExitGame(2, 10000, 0),
        };
        foreach (System.Action end in ends)
        {
            string folder = GameHost.Boot();
            // No Continue button is shown while the folder has no save.
            Assert.Null(GameObject.Find("BtnContinue"));
            GameHost.NewGame(0, "Chapel", "Counting House");
            ReadEvents();
            // Forcing a save first means its absence afterwards shows that the ending removed it.
            DBMgr.instance.SaveData();
            Assert.True(SaveExists(folder));

            end();
            Engine.Frame();

            Assert.IsType<SceneLogin>(SceneMgr.instance.mCurrentScene);
            Assert.False(SaveExists(folder));
            Assert.Null(GameObject.Find("BtnContinue"));
        }
    }

    [Fact]
    public void SettingQuestAndNewGamePanelsOpenAndAnswerTheirButtons()
    {
        Start();
        // Panels are opened directly through PanelMgr, not through their buttons.
        PanelMgr.Instance.ShowPanel(PanelType.PanelQuest);
        GameHost.Click("Element3");
        // Clicking Element3 must bring up the Quests3 object.
        Assert.True(GameObject.Find("PanelQuest_en(Clone)/Quests3") != null);
        GameHost.Click("PanelQuest_en(Clone)/BtnClose");
        PanelMgr.Instance.ShowPanel(PanelType.PanelNewGame);
        GameHost.Click("PanelNewGame_en(Clone)/BtnClose");
        PanelMgr.Instance.ShowPanel(PanelType.PanelSetting);
        GameHost.Click("PanelSetting_en(Clone)/BtnCancel");
        // Cancelling the settings panel leaves no panel open.
        Assert.Empty(PanelMgr.Instance.panels);

        PanelMgr.Instance.ShowPanel(PanelType.PanelSetting);
        // Confirming the settings panel returns to the login scene.
        GameHost.Click("PanelSetting_en(Clone)/BtnConfirm");
        Assert.IsType<SceneLogin>(SceneMgr.instance.mCurrentScene);
        Assert.Equal(0, Engine.Errors);
    }
}
