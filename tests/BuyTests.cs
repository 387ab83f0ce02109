/*
 * Each test starts a game, opens the buy panel, either with the login screen's buy button or by
 * choosing the locked second scenario and pressing Next, then clicks a way to pay. It checks the
 * tip, the list of unlocked scenarios and, after a second start on the same save, what was kept.
 * Store.AnswerPaid decides whether the store reports a payment. The tests switch it on only around
 * the paying clicks and switch it back off in finally, so a failed click cannot leave it on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Buying scenarios in PanelBuyScenario through the Store stand-in.
/// </summary>
public class BuyTests
{
    /// <summary>
    /// Reads the tips collection by key, so it works only while a TipsText tip is showing.
    /// </summary>
    static string Tip()
    {
        return TipsMgr.Instance.tips[TipsType.TipsText].skinTransform.Find("Label").GetComponent<UILabel>().text;
    }

    static void OpenFromNext()
    {
        // The first click closes the guide a new user gets. Then the locked second scenario is
        // chosen, and Next, whose label reads "Unlock" for that scenario, opens the buy panel,
        // which is given a second to appear.
        GameHost.Click("BtnCancel");
        GameHost.Click("BtnScenario2");
        GameHost.Click("BtnNext");
        Engine.Wait(1);
    }

    [Fact]
    public void TheStoreRefusesAndNothingIsUnlocked()
    {
        string folder = GameHost.Boot();
        OpenFromNext();

        // A scenario entry is picked by its shown name. With the store refusing, the single price
        // and the buy-all button both leave the same tip.
        GameHost.Click("Lexington 1775");
        GameHost.Click("BtnCash");
        Assert.Equal("Not paid: nothing was unlocked", Tip());
        GameHost.Click("BtnBuyAll");
        Assert.Equal("Not paid: nothing was unlocked", Tip());
        GameHost.Click("BtnBack");
        Engine.Wait(1);

        // Back closes the panel within a second. The list and the button label show that scenario
        // 10001 is still locked, and the second start below shows that nothing new was saved.
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelBuyScenario));
        Assert.Equal(new List<uint> { 10000 }, DBMgr.instance.userData.unlockScenarios);
        Assert.Equal("Unlock", GameHost.Text("PageScenario/BtnNext/Label"));
        GameHost.Boot(folder);
        Assert.Equal(new List<uint> { 10000 }, DBMgr.instance.userData.unlockScenarios);
    }

    [Fact]
    public void APaidScenarioIsUnlockedSavedAndPlayable()
    {
        string folder = GameHost.Boot();
        GameHost.Click("BtnCancel");
        // The login screen's own buy button opens the panel without a scenario being chosen first.
        GameHost.Click("BtnBuy");
        Engine.Wait(1);
        Store.AnswerPaid(true);
        try
        {
            GameHost.Click("BtnCash");
        }
        finally
        {
            Store.AnswerPaid(false);
        }
        // Ten seconds are enough for the panel to close by itself after the payment.
        Engine.Wait(10);

        // the panel closed by itself, and the cover over the login screen is gone again
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelBuyScenario));
        Assert.False(SceneLogin.instance.skinTransform.Find("KeepOut").gameObject.activeSelf);
        // At start this sprite is "medal_10001_unlock", as BootTests checks, so the new name shows
        // that the button was redrawn after the purchase.
        Assert.Equal("medal_10001", SceneLogin.instance.skinTransform.Find("PageScenario/ScenarioList/BtnScenario2/Background").GetComponent<UISprite>().spriteName);
        Assert.Equal(0, Engine.Errors);

        GameHost.Boot(folder);
        Assert.Contains(10001u, DBMgr.instance.userData.unlockScenarios);
        GameHost.Click("BtnScenario2");
        // After the second start, Next on scenario 2 goes on to the building page instead of the
        // buy panel.
        GameHost.Click("BtnNext");
        Assert.True(SceneLogin.instance.skinTransform.Find("PageBuilding").gameObject.activeSelf);
    }

    [Fact]
    public void BuyingAllUnlocksEveryScenarioAndMarksAll()
    {
        GameHost.Boot();
        OpenFromNext();
        Store.AnswerPaid(true);
        try
        {
            GameHost.Click("BtnBuyAll");
        }
        finally
        {
            Store.AnswerPaid(false);
        }
        Assert.StartsWith("All scenarios unlocked", Tip());
        Engine.Wait(2);

        // Buying all adds 10001 and 19999 after the 10000 that a new save holds, in that order.
        Assert.Equal(new List<uint> { 10000, 10001, 19999 }, DBMgr.instance.userData.unlockScenarios);
        GameHost.Click("BtnBack");
        Engine.Wait(1);
        // With everything bought, the label reads "Next" instead of "Unlock".
        Assert.Equal("Next", GameHost.Text("PageScenario/BtnNext/Label"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void WithoutNetworkTheStoreIsNotAsked()
    {
        GameHost.Boot();
        OpenFromNext();
        // The store would answer paid here, so a list that still holds only 10000 shows that
        // neither button asked the store while the network reads as unreachable.
        Application.internetReachability = NetworkReachability.NotReachable;
        Store.AnswerPaid(true);
        try
        {
            GameHost.Click("BtnCash");
            Assert.Equal("No network connection", Tip());
            GameHost.Click("BtnBuyAll");
        }
        finally
        {
            Store.AnswerPaid(false);
        }
        Assert.Equal(new List<uint> { 10000 }, DBMgr.instance.userData.unlockScenarios);
    }

    [Fact]
    public void PanelTipsForAnUnlockedScenarioAndTheFrontScenario()
    {
        GameHost.Boot();
        OpenFromNext();

        GameHost.Click("Prague 1618");
        // Prague 1618 is a scenario the user already has, and the tip for the front-scenario
        // button gives the condition for playing it; neither click changes the chosen scenario.
        Assert.Equal("This scenario is already unlocked", Tip());
        GameHost.Click("BtnFrontScenario");
        Assert.Equal("Win the previous scenario on Normal first.", Tip());
        Assert.Equal(10001u, SceneLogin.instance.scenarioId);
    }
}
