/*
 * Each test starts an easy game, or the level it passes, with the random numbers seeded. It then
 * touches a map country through GameHost.Map, clicks panel buttons by object name and lets game
 * time pass with Engine.Wait. Map(1) touches country 30000, as the first test checks against
 * PanelCity. The tests cover unlocking a skill with action points, using it for gold, its
 * cooldown, how country features change skill damage, attention at its maximum and a tip with
 * buttons. A zero Engine.Errors count means no error was logged along the way.
 */
using UnityEngine;
using Xunit;

public class CityTests
{
    // A new easy game with Chapel (skills 70000, 70001) and Counting House (70002, 70003) beside the given 60002
    // (70004, 70005); the first event's panel is put away so that the map can be touched.
    static PlayerModel StartGame(int level = 0)
    {
        GameHost.Boot();
        // Seeding after Boot replaces the static generator behind UnityEngine.Random, so the new
        // game's draws come in the same order on each run.
        UnityEngine.Random.InitState(4);
        GameHost.NewGame(level, "Chapel", "Counting House");
        if (PanelMgr.Instance.panels.ContainsKey(PanelType.PanelEventPre))
        {
            GameHost.Click("PanelEventPre_en(Clone)/BtnConfirm");
            Engine.Wait(1);
        }
        return GameMgr.instance.playerData;
    }

    static SkillModel Skill(uint id)
    {
        // Only the player's available skills are searched; an unknown id gives null, and reading a
        // member of that null then throws.
        return GameMgr.instance.playerData.GetAvailableSkills().Find(s => s.templateData.typeId == id);
    }

    static string Tip()
    {
        return GameHost.Text("TipsText/TipsText_en(Clone)/Label");
    }

    [Fact]
    public void UsingASkillOnACountryPaysGoldAndLowersItsStabilityWithTime()
    {
        PlayerModel player = StartGame();
        CountryModel country = GameMgr.instance.mCountryList[30000];
        // The bar's x scale is read before and after the action, to see the country's stability
        // drawn shorter.
        Transform slider = country.mapCountryInfoElement.transform.Find("slider_bg/slider_front");
        GameHost.Map(1);
        Assert.Same(country, PanelCity.instance.countryData);
        GameHost.Click("SkillElement#1");
        GameHost.Click("BtnUnlock");
        // Unlocking 70000 uses the 2 action points a new game has here (the unlock test below
        // keeps 2), which leaves 0.
        Assert.True(Skill(70000).isEnabled);
        Assert.Equal(0u, player.actionPoint);
        // Once the unlock show is over, gold income is set to 0, so the skill's price is the only
        // change in gold; that is what makes the exact gold - 30 check possible.
        Engine.Wait(2.5f);
        player.goldProduce = 0;
        float gold = player.gold, stability = country.stability, attention = country.attention, scale = slider.localScale.x;

        GameHost.Click("BtnAction");
        Assert.True(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelShotBlue));
        Engine.Wait(3.5f);
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelShotBlue));
        Assert.Equal(gold - 30, player.gold);
        Assert.True(Skill(70000).isCd);
        Engine.Wait(4);

        // The lowest allowed value matches the 40 damage that GetFinalDamage gives for 70000 on
        // Bohemia in the feature test, and the stability must have dropped by at least 20 by this
        // point.
        Assert.InRange(country.stability, stability - 40, stability - 20);
        Assert.True(country.attention > attention + 10);
        // The panel shows the stability cut to a whole number, as the int cast does: for example,
        // 57.8 is shown as 57.
        Assert.Equal(((int)country.stability).ToString(), GameHost.Text("PanelTwoKing/Complete/Label/Num"));
        Assert.True(slider.localScale.x < scale - 0.2f);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ASkillIsRefusedWithoutGoldAndWhileCoolingDown()
    {
        PlayerModel player = StartGame();
        GameHost.Map(1);
        GameHost.Click("SkillElement#1");
        GameHost.Click("BtnUnlock");
        Engine.Wait(2.5f);

        // 29 is one below the 30 that the skill costs in the first test, so the action is refused
        // and no shot panel opens.
        player.gold = 29;
        GameHost.Click("BtnAction");
        Assert.Equal("Not enough gold", Tip());
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelShotBlue));

        player.gold = 100;
        // A cooldown end five seconds ahead of game time puts the skill in cooldown. Gold is
        // sufficient, so the tip and the unchanged gold of 100 show that the cooldown alone stops
        // the action.
        Skill(70000).cdFinishTime = GameMgr.instance.gameData.gameTime + 5;
        GameHost.Click("BtnAction");
        Assert.Equal("The skill is cooling down", Tip());
        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelShotBlue));
        Assert.Equal(100, player.gold);
    }

    [Fact]
    public void UnlockingWithTooFewPointsGivesTheTipAndKeepsThePoints()
    {
        PlayerModel player = StartGame();
        GameHost.Map(1);
        GameHost.Click("SkillElement");

        // Here the unlock is refused: 70005 stays off and the 2 points are kept.
        GameHost.Click("BtnUnlock");

        Assert.Equal("Not enough action points", Tip());
        Assert.False(Skill(70005).isEnabled);
        Assert.Equal(2u, player.actionPoint);
    }

    [Fact]
    public void AnotherTabDuringTheUnlockShowLeavesTheNextUnlockAnswering()
    {
        StartGame();
        GameHost.Map(1);
        GameHost.Click("SkillElement#1");
        GameHost.Click("BtnUnlock");
        // The Country tab is chosen while the first unlock is still being shown. After it ends,
        // the next unlock must still respond, here with the tip, because the first unlock spent
        // both points.
        GameHost.Click("Country");
        Engine.Wait(2.5f);

        GameHost.Click("SkillElement#2");
        GameHost.Click("BtnUnlock");

        Assert.Equal("Not enough action points", Tip());
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void FeaturesChangeTheDamageOfSkillsTheyResistOrFavour()
    {
        StartGame();
        CountryModel bohemia = GameMgr.instance.mCountryList[30000];   // 70002 -20%
        CountryModel austria = GameMgr.instance.mCountryList[30001];   // 70000 +10
        CountryModel bavaria = GameMgr.instance.mCountryList[30002];   // group 1 +10%, group 2 -10%, group 3 -5

        // Worked from the features noted above: 70000 keeps its 40 on Bohemia, and 28 is 35 less
        // 20%, so 70002 does 35 before features; Austria adds 10 to 70000, which gives 50.
        Assert.Equal(40, bohemia.GetFinalDamage(Skill(70000)));
        Assert.Equal(28, bohemia.GetFinalDamage(Skill(70002)), 3);
        Assert.Equal(50, austria.GetFinalDamage(Skill(70000)));
        Assert.True(austria.CheckPlusResult(Skill(70000)));
        // Bavaria changes whole groups: 40 + 10% = 44 puts 70000 in group 1, and 35 - 10% = 31.5
        // puts 70002 in group 2. For 70004, 40 after minus 5 means 45 before.
        Assert.Equal(44, bavaria.GetFinalDamage(Skill(70000)), 3);
        Assert.Equal(31.5f, bavaria.GetFinalDamage(Skill(70002)), 3);
        Assert.Equal(40, bavaria.GetFinalDamage(Skill(70004)));
    }

    [Fact]
    public void TouchingACountryWhileATipIsUpDoesNothing()
    {
        StartGame();
        // Clicking the gold readout brings up a tip. While it shows, the touch on country 30001
        // (map index 2, as BootTests checks) opens no city panel and leaves isClickCountry false.
        GameHost.Click("PanelSpeed/Gold");

        GameHost.Map(2);

        Assert.False(PanelMgr.Instance.panels.ContainsKey(PanelType.PanelCity));
        Assert.False(MapMgr.instance.isClickCountry);
    }

    [Fact]
    public void AttentionAtItsMaximumStartsTheCounterAndThePlayersStabilityFalls()
    {
        PlayerModel player = StartGame(2);
        CountryModel country = GameMgr.instance.mCountryList[30000];
        float stability = player.stability;

        // Adding GetMaxAttention on top of what the country already has is enough to reach the
        // maximum.
        country.AddAttention(country.GetMaxAttention());

        Assert.True(country.isCounter);
        // With the counter on, the player's counter reads 2 and the home scene's alarm shows;
        // three seconds later the player's stability is 4 to 6 lower.
        Assert.Equal(2, player.counter);
        Assert.True(SceneHome.instance.skinTransform.Find("Alarm").gameObject.activeSelf);
        Engine.Wait(3);
        Assert.InRange(player.stability, stability - 6, stability - 4);
    }

    [Fact]
    public void ATipWithButtonsRunsTheChosenHandlerAndCloses()
    {
        GameHost.Boot();
        int confirmed = 0, cancelled = 0;
        TipsMgr.Instance.ShowTips(TipsType.TipsTextWithBtn, "Title", "Text");
        TipsTextWithBtn tip = (TipsTextWithBtn)TipsMgr.Instance.tips[TipsType.TipsTextWithBtn];
        // The handlers are added after ShowTips, because the tip object is in the dictionary only
        // once it is shown.
        tip.OnConfirm += () => confirmed++;
        tip.OnCancel += () => cancelled++;
        Assert.Equal("Text", GameHost.Text("TipsTextWithBtn_en(Clone)/Label"));

        // Cancel runs only OnCancel, once, and the tip's entry leaves the tips dictionary.
        GameHost.Click("TipsTextWithBtn_en(Clone)/BtnCancel");

        Assert.Equal(0, confirmed);
        Assert.Equal(1, cancelled);
        Assert.False(TipsMgr.Instance.tips.ContainsKey(TipsType.TipsTextWithBtn));
    }
}
