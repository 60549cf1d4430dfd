/*
 * Drives the clicker screens with bench commands and checks cash, counts, label texts and animator
 * triggers after each step. Most prices are not read directly but worked out from the cash left
 * over, as the sums below show. Tests that check what a later run loads first sign in with As and
 * save, then call Restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The clicker, its shops and its screens.</summary>
public class GameTests : BenchTest
{
    [Fact]
    public void ClickingTheCharacterEarnsTheMultiplier()
    {
        // Each click adds the multiplier. Two clicks at the starting multiplier of 1 show $2.00,
        // and a third click at a multiplier of 3 brings the total to $5.00.
        Assert.Contains("CashText: Cash: $2.00", Run("click ClickDude YouClickedTheDude", "click ClickDude YouClickedTheDude"));
        Game.Multiplier = 3;
        Run("click ClickDude YouClickedTheDude");
        Assert.Equal("Cash: $5.00", Text("CashText"));
    }

    [Fact]
    public void MultiplierPriceRisesAndTheShopkeeperAngersWithoutCash()
    {
        // From 40, the first buy costs 15 and leaves 25, then the second costs 22.5 and leaves
        // 2.5. The third, now priced at 30, is refused and sets Angry instead of Purchase, so each
        // purchase raises the price by 7.5.
        Game.Cash = 40;
        Run("click ClickDude PurchaseMultiplier");
        Assert.Equal("Upgrade Multiplier: 22.5", Text("MultButtonTextUpgrade"));
        Run("click ClickDude PurchaseMultiplier", "click ClickDude PurchaseMultiplier");
        Assert.Equal((2.5, 3f), (Game.Cash, Game.Multiplier));
        Assert.Equal("Multiplier 3x", Text("MultText"));
        Assert.Equal("Upgrade Multiplier: 30", Text("MultButtonTextUpgrade"));
        Assert.Equal(new[] { "Purchase", "Purchase", "Angry" }, Triggers("Shopkeep"));
    }

    [Fact]
    public void EachDwarfCostsTenMoreThanTheLast()
    {
        // Dwarves cost 10, then 20, so 35 leaves 5 and the third, at 30, is refused.
        Game.Cash = 35;
        Run("click ClickDude PurchaseDwarves", "click ClickDude PurchaseDwarves", "click ClickDude PurchaseDwarves");
        Assert.Equal((5.0, 2), (Game.Cash, Game.Dwarves));
        Assert.Equal("Hire Dwarves: 30", Text("DwarfButtonTextUpgrade"));
        Assert.Equal("Dwarves: 2", Text("DwarfText"));
        Assert.Equal(new[] { "Purchase", "Purchase", "Angry" }, Triggers("Shopkeep"));
    }

    [Fact]
    public void TypedQuantityBuysThatMany()
    {
        // Three dwarves cost 10 + 20 + 30 = 60, which leaves 37.5, exactly the 15 + 22.5 for two
        // multipliers.
        Game.Cash = 97.5;
        Run("type BuyMultipleDwarves 3", "click BuyMultipleDwarves OnClick", "type BuyMultipleMultipliers 2", "click BuyMultipleMultipliers OnClick");
        Assert.Equal((0.0, 3, 3f), (Game.Cash, Game.Dwarves, Game.Multiplier));
        Game.Cash = 100;
        // A quantity of 0 buys nothing, and an empty box is printed as a FormatException; neither
        // changes cash or counts.
        var printed = Run("type BuyMultipleDwarves 0", "click BuyMultipleDwarves OnClick", "type BuyMultipleMultipliers", "click BuyMultipleMultipliers OnClick");
        Assert.Contains("FormatException", printed);
        Assert.Equal((100.0, 3, 3f), (Game.Cash, Game.Dwarves, Game.Multiplier));
    }

    [Fact]
    public void DwarvesMineEverySecondAndStandOnScreenUpToFifteen()
    {
        Assert.Equal(0, Bench.Get<Transform>("DwarfParent").childCount);
        // Each dwarf earns 1 per second, so 20 dwarves give 40 over 2 seconds.
        Game.Dwarves = 20;
        Run("wait 2");
        Assert.Equal(40, Game.Cash);
        // The saved 20 dwarves come back after Restart, but only 15 stand under DwarfParent.
        As("miner");
        Run("click SaveGameManually SaveDataClick");
        Restart();
        Assert.Equal(15, Bench.Get<Transform>("DwarfParent").childCount);
    }

    [Fact]
    public void ShopsUnlockForTheirPriceAndGreetOnce()
    {
        As("shopper");
        // 4999 cannot buy the costume shop; 15000 buys both shops and leaves exactly 0. Only one
        // Purchase trigger is recorded, and the refused try adds no Angry.
        Game.Cash = 4999;
        Run("click CheckIfCostumeShopUnlocked2 OnClickCostumeShop", "click ClickDude PurchaseCostumeShop");
        Assert.True(Shown("BuyCostumeShopButton"));
        Assert.False(Game.CostumeShopUnlocked);
        Game.Cash = 15000;
        Run("click CheckIfCostumeShopUnlocked2 OnClickCostumeShop", "click ClickDude PurchaseCostumeShop", "click CheckIfCostumeShopUnlocked2 OnClickHatShop", "click ClickDude PurchaseHatShop");
        Assert.False(Shown("BuyCostumeShopButton") || Shown("BuyHatShopButton"));
        Assert.True(Game.CostumeShopUnlocked && Game.HatShopUnlocked);
        Assert.Equal(0, Game.Cash);
        Assert.Equal(new[] { "Purchase" }, Triggers("Shopkeep"));

        // The unlocks come back and each shop greets once; the greetings stop only after a save,
        // so the greeted flags are saved data.
        Restart();
        Assert.True(Shown("CostumeShopButton") && Shown("HatShopButton"));
        Assert.False(Shown("BuyCostumeShopButton") || Shown("BuyHatShopButton"));
        Assert.Equal(new[] { "FirstTimeUnlock", "FirstTimeHatUnlock" }, Triggers("CheckIfCostumeShopUnlocked1"));
        Assert.Empty(Triggers("CheckIfCostumeShopUnlocked2"));
        Run("click SaveGameManually SaveDataClick");
        Restart();
        Assert.Empty(Triggers("CheckIfCostumeShopUnlocked1"));
    }

    /// <summary>A new copy of ClickDude starts as the character's screen does when it loads again.</summary>
    static ClickDude Reload()
    {
        // Instantiate clears the copies' started flags, so the frame run next starts the copied
        // scripts afresh.
        Object.Instantiate(Bench.Get<ClickDude>("ClickDude").gameObject, new Vector3(), Quaternion.identity, null);
        Engine.Frame(0);
        return Bench.Get<ClickDude>("ClickDude");
    }

    [Fact]
    public void CostumesAreBoughtThenEquippedAndWorn()
    {
        // Costume 2 costs 200, which is more than 150, so only costume 1 is bought, for 100;
        // clicking an owned costume equips it.
        Game.Cash = 150;
        Run("click SelectorCostumeShop2 OnClick", "click SelectorCostumeShop1 OnClick");
        Assert.Equal((50.0, false, true), (Game.Cash, Game.CostumesUnlocked[2], Game.CostumesUnlocked[1]));
        Assert.Equal("Costume 1: Equip", Text("SelectorCostumeShop1"));
        Assert.Equal("Costume 2: $200", Text("SelectorCostumeShop2"));
        Run("click SelectorCostumeShop1 OnClick");
        Assert.Equal("Costume 1: Equipped", Text("SelectorCostumeShop1"));
        // Clicking the locked limited costume only prints a notice and leaves costume 1 selected.
        Assert.Contains("LimitedCostumeShop: Not Unlocked!", Run("click LimitedCostumeShop OnClick"));
        Assert.Equal(1, Game.CurrentCostumeSelected);
        Game.CostumesUnlocked[7] = true;
        Run("click LimitedCostumeShop OnClick");
        Assert.Equal("Limited: Equipped", Text("LimitedCostumeShop"));
        var dude = Reload();
        Assert.Same(dude.Costumes[7], dude.Dude.GetComponent<Image>().sprite);
    }

    [Fact]
    public void HatsAreBoughtThenEquippedAndWorn()
    {
        // Hat 2 is refused and hat 1 costs all 500; the third click equips it.
        Game.Cash = 500;
        Run("click SelectorHatShop2 OnClick", "click SelectorHatShop1 OnClick", "click SelectorHatShop1 OnClick");
        Assert.Equal((0.0, false, 1), (Game.Cash, Game.HatsUnlocked[2], Game.CurrentHatSelected));
        Assert.Equal("Hat 1: Equipped", Text("SelectorHatShop1"));
        var dude = Reload();
        Assert.Same(dude.Hats[1], dude.HatImage.sprite);
    }

    [Fact]
    public void ScreensChangeAfterTheirTransitions()
    {
        Assert.Contains(Text("LoadScreenPassby"), Bench.Get<LoadScreenPassby>("LoadScreenPassby").LoadingStrings);
        Assert.Contains(Text("RandomJermaLine"), Bench.Get<RandomJermaLine>("RandomJermaLine").JermaWelcomeStrings);
        // A scene loads 0.25 seconds after its EndSceneAnim trigger, not with it.
        Assert.Contains("SceneTransition trigger EndSceneAnim", Run("wait 2"));
        Assert.Equal(-1, SceneManager.loadedScene);
        Assert.Contains("LoadScene 9", Run("wait 0.25"));
        Assert.DoesNotContain("LoadScene", Run("click GoToShop LoadScene"));
        Assert.Equal(new[] { "EndSceneAnim", "EndSceneAnim" }, Triggers("SceneTransition"));
        Assert.Contains("LoadScene 3", Run("wait 0.25"));
        Run("click RandomJermaLine ThanksForPurchase");
        Assert.Equal("Thanks for your purchase!", Text("RandomJermaLine"));
        bool quit = false;
        System.Action quitting = () => quit = true;
        // Application.quitting is a static event that outlives this test, so the handler is
        // removed again.
        Application.quitting += quitting;
        Run("click quitgame OnClick");
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void LinksOpenAndOnlyTheAccessCodeLoadsItsScene()
    {
        var printed = Run("click BugReport ReportBugClick", "click BugReport AddMeToTheGameClick", "click BugReport SubmissionBoxClick", "click AccessCode nocode");
        // Each of the four clicks, including the wrong code, opens one https link.
        Assert.Equal(4, printed.Split('\n').Count(line => line.StartsWith("OpenURL https://")));
        Run("type AccessCode letmein", "click AccessCode pass", "type AccessCode", "click AccessCode pass");
        Assert.Equal(-1, SceneManager.loadedScene);
    }
}
