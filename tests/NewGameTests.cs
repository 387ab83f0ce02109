/*
 * Starts new games through GameHost and checks the home screen state, the clock under pause and
 * speed-up, and how the scenario pages refuse too few buildings or a locked scenario. Each test
 * boots into its own save folder.
 */
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void ANewGameRunsOnTheHomeScreenWithTheChosenBuildingsAndLevel()
    {
        GameHost.Boot();
        GameHost.NewGame(1, "Chapel", "Counting House");

        Assert.IsType<SceneHome>(SceneMgr.instance.mCurrentScene);
        // NewGame's index 1 clicks BtnNormal, which is stored as level 1.
        Assert.Equal(1, GameMgr.instance.gameData.level);
        Assert.Equal(new uint[] { 30000, 30001, 30002 }, GameMgr.instance.mCountryList.Keys);
        Assert.Equal(150, GameMgr.instance.mCountryList[30001].stability);
        // The chosen two buildings come with one more, listed first.
        Assert.Equal(new uint[] { 60002, 60000, 60001 }, GameMgr.instance.playerData.buildingList.ConvertAll(b => b.typeId));
        Assert.Equal(3, MapMgr.instance.gameCountryToMapCountry[30002]);
        Assert.Equal("1618.5", GameHost.Text("PanelSpeed/TimeYearMonth"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void PauseStopsTheClockAndSpeedUpRunsItThreeTimesAsFast()
    {
        GameHost.Boot();
        GameHost.NewGame(0, "Chapel", "Counting House");
        GameHost.Click("BtnPause");
        float day = GameMgr.instance.gameData.gameTime;
        float gold = GameMgr.instance.playerData.gold;

        Engine.Wait(10);
        // While paused, ten seconds move neither the day nor the gold.
        Assert.Equal(day, GameMgr.instance.gameData.gameTime);
        Assert.Equal(gold, GameMgr.instance.playerData.gold);

        GameHost.Click("BtnSpeedUp");
        Engine.Wait(10);
        // Ten seconds at speed-up must add 29 to 31 days, about three days per second. The gold
        // check requires about 2 gold per day.
        Assert.InRange(GameMgr.instance.gameData.gameTime - day, 29, 31);
        Assert.InRange(GameMgr.instance.playerData.gold - gold, 58, 62);
    }

    [Fact]
    public void TooFewBuildingsKeepTheBuildingPage()
    {
        GameHost.Boot();
        GameHost.Click("BtnCancel");
        GameHost.Click("BtnScenario1");
        GameHost.Click("BtnNext");
        GameHost.Click("Chapel");
        GameHost.Click("BtnChoose");
        GameHost.Click("SelectUIBtnNext");

        // With only Chapel chosen, a tip appears, the building page stays open and exactly one
        // building remains selected.
        Assert.True(TipsMgr.Instance.tips.ContainsKey(TipsType.TipsText));
        Assert.True(SceneLogin.instance.skinTransform.Find("PageBuilding").gameObject.activeSelf);
        Assert.Single(SceneLogin.instance.selectedBuildings);
    }

    [Fact]
    public void ALockedScenarioOffersItsPurchaseInsteadOfItsBuildings()
    {
        GameHost.Boot();
        GameHost.Click("BtnCancel");
        GameHost.Click("BtnScenario2");
        // The locked scenario's Next button reads "Unlock", and clicking it opens the purchase
        // panel instead of the building page.
        Assert.Equal("Unlock", GameHost.Text("BtnNext/Label"));

        GameHost.Click("BtnNext");
        Assert.True(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelBuyScenario));
        Assert.False(SceneLogin.instance.skinTransform.Find("PageBuilding").gameObject.activeSelf);
    }
}
