/*
 * xUnit creates a new EndTests object for each test, so the constructor points the console at a
 * fresh StringWriter and Logged counts lines of what the game wrote during that test alone;
 * Dispose points the console back at standard output. Start boots the game, seeds the random
 * numbers with 3 and begins an easy game with Chapel and Counting House, and it can clear the
 * first events. Fall forces one country to fall. The tests follow how events are delivered, a
 * country's fall with its rewards and mails, a victory whose score, rank and achievements are
 * saved, a defeat by counter or by time, score grading, and the weighted, cooled-down choice of
 * events from a pool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Events reaching the player, a country falling, victory and defeat, and the rules under them.
/// </summary>
public class EndTests : IDisposable
{
    // what the game logs, the Analytics stand-in included
    StringWriter log = new StringWriter();

    public EndTests()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        // A new writer over standard output replaces the StringWriter; AutoFlush makes each write
        // reach the console without a Flush call.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }

    static void Start(bool quiet = false)
    {
        GameHost.Boot();
        // Seeded after Boot, so the new game's draws from UnityEngine.Random follow the same
        // sequence on each run.
        UnityEngine.Random.InitState(3);
        GameHost.NewGame(0, "Chapel", "Counting House");
        if (quiet)
        {
            // the first events are read and no more come
            GameHost.Click("BtnConfirm");
            // Emptying the list and destroying the current action pools leaves nothing to deliver;
            // the half second lets the event panel close.
            HistoryMgr.instance.historyElementList.Clear();
            HistoryMgr.instance.curActionHistoryPools.ForEach(p => p.Destroy());
            Engine.Wait(0.5f);
        }
    }

    int Logged(string text)
    {
        // Counts matching lines, not occurrences. Splitting on '\n' leaves a '\r' at the end of
        // Windows lines, which does not affect Contains.
        return log.ToString().Split('\n').Count(line => line.Contains(text));
    }

    static bool Open(PanelType type)
    {
        return PanelMgr.Instance.panels.ContainsKey(type);
    }

    static string Label(string path)
    {
        // GameObject.Find gives null for a missing or inactive object, so a hidden label fails
        // here with a NullReferenceException.
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    // The country's stability is made to run out; its own timer brings it down, to the frame.
    static void Fall(uint id)
    {
        CountryModel country = GameMgr.instance.mCountryList[id];
        country.stability = 1;
        country.AddStabilityDamage(10, 0);
        GameMgr.instance.RestoreGame();
        // Up to 25 frames are run, stopping on the frame in which the country is destroyed, so the
        // caller's later waits count from the fall.
        for (int i = 0; i < 25 && !country.isDestroyed; i++)
        {
            Engine.Frame();
        }
        Assert.True(country.isDestroyed);
    }

    [Fact]
    public void EventsComeByTheEnvelopeOneAfterAnother()
    {
        Start();

        // the first event opened itself and paused the game; the second waits in the envelope
        Assert.True(Open(PanelType.PanelEventPre));
        Assert.True(GameMgr.instance.gameData.isPaused);
        // The envelope label counts the events that are waiting: one.
        Assert.Equal("x1", Label("SceneHome_en(Clone)/PanelEven/Label"));
        GameHost.Click("BtnConfirm");
        Engine.Wait(0.5f);
        Assert.False(Open(PanelType.PanelEventPre));
        Assert.False(GameMgr.instance.gameData.isPaused);

        // The envelope opens the waiting event, titled Inquisition, and hides itself once the list
        // is empty.
        GameHost.Click("Even");
        Assert.Equal("Inquisition", Label("PanelEventPre_en(Clone)/Tittle"));
        Assert.Empty(HistoryMgr.instance.historyElementList);
        Assert.False(SceneHome.instance.skinTransform.Find("PanelEven").gameObject.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AFallenCountryIsBlockedRewardedMailedAndMovesThePhaseOn()
    {
        Start(true);
        // With the first events cleared, phase 1 holds action pools of groups 1 and 2 and a fall
        // pool of group 7.
        Assert.Equal(new uint[] { 1, 2 }, HistoryMgr.instance.curActionHistoryPools.Select(p => p.groupId));
        Assert.Equal(new uint[] { 7 }, HistoryMgr.instance.curDestroyHistoryPools.Select(p => p.groupId));

        Fall(30000);
        // The fall moves the game to phase 2 and gives the player 5 action points.
        Assert.Equal(2, GameMgr.instance.gameData.phase);
        Assert.Equal(5u, GameMgr.instance.playerData.actionPoint);
        GameObject block = MapMgr.instance.map.transform.Find("Countries/1/block").gameObject;
        // The block is checked as off at 3.4 s and on at 3.6 s after the fall, which places its
        // appearance within that 0.2 s window.
        Engine.Wait(3.4f);
        Assert.False(block.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(block.activeSelf);
        Engine.Wait(0.6f);
        // First comes the reward tip (x3), then the fall tip two seconds later; the leading
        // [00ff00] is the label's colour markup.
        Assert.Equal("[00ff00]x3", Label("TipsTextReward_en(Clone)/Label"));
        Engine.Wait(2);
        Assert.Equal("[00ff00]Bohemia has fallen!", Label("TipsText_en(Clone)/Label"));

        // the pools of the next phase, then the fall and the ally mails
        Engine.Wait(1.5f);
        // After another 1.5 s, the pools are those of phase 2: action group 4 and fall group 8.
        Assert.Equal(new uint[] { 4 }, HistoryMgr.instance.curActionHistoryPools.Select(p => p.groupId));
        Assert.Equal(new uint[] { 8 }, HistoryMgr.instance.curDestroyHistoryPools.Select(p => p.groupId));
        Engine.Wait(1);
        Assert.True(Open(PanelType.PanelCountryDead));
        Transform dead = PanelMgr.Instance.panels[PanelType.PanelCountryDead].skinTransform;
        Assert.Equal("Allies of Bohemia tremble", dead.Find("Tittle").GetComponent<UILabel>().text);
        // Austria is listed as Bohemia's ally because 30001's ally list holds 30000, as BootTests
        // checks.
        Assert.Equal("Austria", dead.Find("SVText/PanelCountryList/AllyElement/Label").GetComponent<UILabel>().text);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void WinningShowsScoreRankAchievementsAndSavesTheScore()
    {
        Start(true);
        // The save folder in use is kept for the second start at the end.
        string folder = Application.persistentDataPath;
        Fall(30000);
        // 8.6 s lets the whole show of the first fall pass before the second country falls.
        Engine.Wait(8.6f);
        Fall(30001);
        // the last one runs out while the fall before it is still shown: the victory waits for its own fall
        CountryModel last = GameMgr.instance.mCountryList[30002];
        last.stability = 1;
        last.AddStabilityDamage(10, 0);
        Engine.Wait(8.6f);
        Assert.True(last.isDestroyed);
        // 8.6 s later the third country is destroyed but the victory panel is still waiting; 4.5 s
        // more bring its block and the panel.
        Assert.False(Open(PanelType.PanelVictory));
        Engine.Wait(4.5f);
        Assert.True(MapMgr.instance.map.transform.Find("Countries/3/block").gameObject.activeSelf);
        Assert.True(Open(PanelType.PanelVictory));
        Transform victory = PanelMgr.Instance.panels[PanelType.PanelVictory].skinTransform;
        // No stability was lost, so the score is 100. Since 90 is the lowest S in the grade test
        // below, the rank is S.
        Assert.Equal("100", victory.Find("LableScore/Num").GetComponent<UILabel>().text);
        Assert.Equal("S", victory.Find("LableScore/Rank").GetComponent<UILabel>().text);
        // rank S, the easy level, 50 stability and 200 days: four pop-ups, 50+20+30+30 cash
        Assert.Equal(4, PanelVictory.instance.achieveElementList.Count);
        // 130 is exactly the 50+20+30+30 of the four achievements, so the new user had no cash
        // before.
        Assert.Equal(130, DBMgr.instance.userData.cash);
        Assert.True(DBMgr.instance.userData.achievementList[10000][40003].isComplete);
        Assert.False(DBMgr.instance.userData.achievementList[10000][40002].isComplete);
        // 3.1 s later the achievement pop-ups are gone, and the finish has been logged once.
        Engine.Wait(3.1f);
        Assert.Empty(PanelVictory.instance.achieveElementList);
        Assert.Equal(1, Logged("Analytics Finish_Game scenarioId=10000 level=0 rank=S"));

        GameHost.Click("BtnClose");
        Assert.IsType<SceneLogin>(SceneMgr.instance.mCurrentScene);
        GameHost.Boot(folder);
        // After the second start, the score, the completion entry for 10000, the cash and the
        // achievement are all read back from the save.
        Assert.Equal(100, DBMgr.instance.userData.scenarioScores[10000]);
        Assert.Equal(0, DBMgr.instance.userData.scenarioComplete[10000]);
        Assert.Equal(130, DBMgr.instance.userData.cash);
        Assert.True(DBMgr.instance.userData.achievementList[10000][40003].isComplete);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LosingByTheCounterOrByTimeShowsTheLosePanelOnce(bool byCounter)
    {
        Start();
        // In the counter case the stability is 3 with a counter of 5; in the time case the finish
        // is 1.05 s away, which falls inside the 1.5 s waited.
        if (byCounter)
        {
            GameMgr.instance.playerData.stability = 3;
            GameMgr.instance.playerData.counter = 5;
        }
        else
        {
            GameMgr.instance.gameData.gameTime = GameMgr.instance.gameData.gameFinishTime - 1.05f;
        }
        GameMgr.instance.RestoreGame();
        Engine.Wait(1.5f);
        Assert.True(Open(PanelType.PanelLose));
        // Label3 shows only for a loss by the counter.
        Assert.Equal(byCounter, PanelMgr.Instance.panels[PanelType.PanelLose].skinTransform.Find("Label3").gameObject.activeSelf);
        Engine.Wait(2);
        // Two more seconds still give one Fail_Game line, so the loss is handled once.
        Assert.Equal(1, Logged("Analytics Fail_Game"));

        GameHost.Click("BtnClose");
        Assert.IsType<SceneLogin>(SceneMgr.instance.mCurrentScene);
        Assert.True(MapMgr.instance == null);
        // A loss records no score, and leaving returns to the login scene with the map manager
        // gone.
        Assert.Empty(DBMgr.instance.userData.scenarioScores);
    }

    [Fact]
    public void TheScoreIsTheStabilityLeftAndGradesAgainstTheScenarioRanks()
    {
        Start();
        // The stability keys are floats and the score is their int cast: 89.9 scores 89 and grades
        // A, while 90 gets S; 30 is the lowest C and 29 is a D.
        var grades = new Dictionary<float, string> { { 100, "S" }, { 90, "S" }, { 89.9f, "A" }, { 70, "A" }, { 50, "B" }, { 30, "C" }, { 29, "D" }, { 0, "D" } };
        foreach (var grade in grades)
        {
            GameMgr.instance.playerData.stability = grade.Key;
            Assert.Equal((int)grade.Key, GameMgr.instance.GetScore());
            Assert.Equal(grade.Value, GameMgr.instance.GetRank());
        }
    }

    // Fresh copies of the first phase's normal events (Bohemia 40, Austria 30, Bavaria 30) in a pool of their own.
    static List<HistoryModel> NormalEvents()
    {
        // Copies are made with new HistoryModel, so cooldowns set on them stay off the game's own
        // models and each call starts with none in cooldown.
        return HistoryMgr.instance.mPhaseHistoryModels[1].Where(m => m.templateData.eventId == 1)
            .Select(m => new HistoryModel(m.templateData)).ToList();
    }

    [Fact]
    public void ANormalPoolPicksOneEventByWeight()
    {
        Start();
        var picked = new Dictionary<uint, int> { { 30000, 0 }, { 30001, 0 }, { 30002, 0 } };
        for (int i = 0; i < 1000; i++)
        {
            List<HistoryModel> events = NormalEvents();
            // Each pick puts exactly one of the three events in cooldown, and that event is
            // counted under its country.
            new HistoryPoolModel(1, events, false).TriggerHistory(false);
            Assert.Single(events, e => e.isCd);
            picked[events.First(e => e.isCd).templateData.country]++;
        }
        // Weights of 40, 30 and 30 out of 100 give 400, 300 and 300 expected picks out of 1000;
        // each range allows 50 either way.
        Assert.InRange(picked[30000], 350, 450);
        Assert.InRange(picked[30001], 250, 350);
        Assert.InRange(picked[30002], 250, 350);
    }

    [Fact]
    public void AnEventInItsCoolDownIsNotPickedUntilTheCoolDownEnds()
    {
        Start(true);
        HistoryMgr.instance.curOnTimeHistoryPool.Destroy();
        List<HistoryModel> events = NormalEvents();
        HistoryPoolModel pool = new HistoryPoolModel(1, events, false);
        for (int i = 1; i <= 3; i++)
        {
            // Events in cooldown are passed over, so three triggers pick three different events:
            // one, then two, then three in cooldown.
            pool.TriggerHistory(false);
            Assert.Equal(i, events.Count(e => e.isCd));
        }
        // Each pick sets its cooldown to end 60 s of game time later; the times are compared to
        // two decimals.
        Assert.All(events, e => Assert.Equal(GameMgr.instance.gameData.gameTime + 60, e.cdFinishTime, 2));

        GameMgr.instance.RestoreGame();
        Engine.Wait(5.1f);
        Assert.All(events, e => Assert.True(e.isCd));
        GameMgr.instance.gameData.gameTime += 60;
        // Moving gameTime on by 60 passes the end of every cooldown, yet they read as cleared only
        // after another 5.1 s wait; the first 5.1 s wait shows that they do not clear early.
        Engine.Wait(5.1f);
        Assert.All(events, e => Assert.False(e.isCd));
    }
}
