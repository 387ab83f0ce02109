/*
 * Each test starts the game with GameHost.Boot and checks what the start leaves behind: the login
 * scene with its scenario buttons, the guide for a new user, a save that a second start reads
 * back, an ended opening that no longer reacts to touches, and the tables' values as read into
 * templates. Boot returns the save folder it used, and passing that folder to a later Boot starts
 * the game again on the same save. Debug.LogError adds one to Engine.Errors, so a count of zero
 * means no error was logged during the start.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void StartShowsTheLoginScreenWithBothScenariosAndTheGuide()
    {
        GameHost.Boot();

        Assert.IsType<SceneLogin>(SceneMgr.instance.mCurrentScene);
        Transform list = SceneLogin.instance.skinTransform;
        Assert.Equal("medal_10000", list.Find("PageScenario/ScenarioList/BtnScenario1/Background").GetComponent<UISprite>().spriteName);
        Assert.Equal("medal_10001_unlock", list.Find("PageScenario/ScenarioList/BtnScenario2/Background").GetComponent<UISprite>().spriteName);
        // The guide panel is open after a first start; the next test finds it gone after a second
        // start on the same save, with isNewUser false.
        Assert.True(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ASecondStartReadsTheSavedUserBack()
    {
        string folder = GameHost.Boot();
        DBMgr.instance.userData.cash = 42;
        // The cash is set directly on the model and is read back after the second start, so it
        // must reach the save before then; this click, which closes the guide, is the only game
        // step in between.
        GameHost.Click("BtnCancel");

        GameHost.Boot(folder);

        Assert.Equal(42, DBMgr.instance.userData.cash);
        Assert.False(DBMgr.instance.userData.isNewUser);
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelGuide));
    }

    [Fact]
    public void AnOpeningThatEndedNoLongerAnswersTouches()
    {
        GameHost.Boot();
        GameObject opening = new GameObject("Opening");
        opening.AddComponent<SceneOpening>().Complete();
        UnityEngine.Object.Destroy(opening);
        Engine.Frame();
        // Application.LoadLevel here only writes "Application.LoadLevel" and the name to the
        // console, so capturing the console shows whether the touch made the ended opening load a
        // level.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);

        EasyTouch.RaiseTouchUp(new Gesture());

        Console.SetOut(console);
        Assert.DoesNotContain("LoadLevel", log.ToString());
    }

    [Fact]
    public void TablesReadTheSameWhereTheDecimalSeparatorIsAComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A copy of the invariant culture with a comma for decimals and a dot for groups; under
        // it, float.Parse with its default style reads "1.5" as 15, so the expected 1.5 shows that
        // the tables are read the same whatever the current culture is.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            GameHost.Boot();
        }
        finally
        {
            // The culture is put back in finally, because CultureInfo.CurrentCulture stays set on
            // this thread for the tests that run after this one.
            CultureInfo.CurrentCulture = culture;
        }

        Assert.Equal(new float[] { 2, 2, 1.5f }, DBMgr.instance.scenarioModels[10000].mScenarioTemplate.goldProduce);
    }

    [Fact]
    public void TablesAreReadIntoTemplates()
    {
        GameHost.Boot();
        ScenarioTemplate scenario = DBMgr.instance.scenarioModels[10000].mScenarioTemplate;
        CountryTemplate country = DBMgr.instance.scenarioModels[10000].mCountryTemplates[30001];

        Assert.Equal(new ushort[] { 1618, 5, 23 }, scenario.startDate);
        Assert.Equal(new uint[] { 60000, 60001, 60003 }, scenario.selectableBuildings);
        Assert.Equal(new float[] { 100, 80, 60 }, scenario.initGold);
        Assert.Equal(new uint[] { 30000, 30002 }, country.allyList[0]);
        Assert.Equal(new float[] { 120, 150, 180 }, country.maxComplete);
        Assert.Equal(2, country.mapCountryId);
        Assert.Equal(3, DBMgr.instance.scenarioModels[10000].mHistoryTemplates.Count);
        Assert.Equal(ENUMS.HistoryType.HistoryType_Group, DBMgr.instance.scenarioModels[10000].mHistoryTemplates[0][20003].type);
        // Compared to three decimals: the expected red is 240/255, about 0.941, and alpha comes
        // out at 1.
        Assert.Equal(240 / 255f, country.color.r, 3);
        Assert.Equal(1f, country.color.a, 3);
        Assert.Equal("Austria", country.name);
        // A name with no string entry comes back as the name itself.
        Assert.Equal("NO_SUCH_STRING", DBMgr.instance.GetStrByName("NO_SUCH_STRING"));
    }
}
