/*
 * Tests that drive the game through scripted commands (click, show, wait, add, call, quit) with
 * Game.Play and check the text each show prints and the save left in Game.Prefs. Most tests first
 * call Save, which runs the game once so a new player's save exists, edits that JSON, and writes
 * it back so the next Play starts from it. Texts, Text and Money turn show output into strings and
 * numbers. The first group covers what the player does on the main screen. The second checks the
 * arithmetic behind it: level-cap costs, buffers that multiply, and targets that complete only
 * once.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// Shops and income on the main screen: unlock, upgrade, buy step, new-shop reward, targets, taps, invest;
// then the rules they rest on (upgrade cost at the level cap, income with buffers, a target completed once only).
public class ShopTests
{
    /// <summary>
    /// Prefix of each shop row; appending the shop id gives that shop, so Item + "1" is the first
    /// shop's row.
    /// </summary>
    private const string Item = "Canvas/MiddlePanel/ScrollRect/ItemPanel/item";

    /// <summary>Every text at the path in a show output, in order (one per show).</summary>
    private static string[] Texts(string screen, string path) =>
        screen.Split('\n').Where(l => l.StartsWith(path + " text=\"")).Select(l => l.Substring(path.Length + 7).TrimEnd('"')).ToArray();

    /// <summary>The text at the path in a show output, over several lines.</summary>
    private static string Text(string screen, string path)
    {
        // Finds only the first show of the path, unlike Texts, which returns every one.
        int start = screen.IndexOf(path + " text=\"");
        Assert.True(start >= 0, "no text at " + path + " in:\n" + screen);
        // Seven is the length of ` text="`, so start now points at the first character of the text
        // itself.
        start += path.Length + 7;
        // Reads up to a quote followed by a newline rather than to the line's end, so a multi-line
        // text such as a target tip comes back whole, with its inner newlines.
        return screen.Substring(start, screen.IndexOf("\"\n", start) - start);
    }

    /// <summary>A shown amount of money ("151.00", "19.91万", "1.00亿") as a number.</summary>
    private static double Money(string text)
    {
        // A trailing unit scales the number: "19.91万" gives 19.91 × 1e4 = 199100, "1.00亿" gives
        // 1e8, and "151.00" stays 151.
        double unit = text.EndsWith("万") ? 1e4 : text.EndsWith("亿") ? 1e8 : 1;
        return double.Parse(unit == 1 ? text : text.Substring(0, text.Length - 1), CultureInfo.InvariantCulture) * unit;
    }

    /// <summary>A new player's save (one run, then quit), the tutorial done unless told otherwise, changed before the next run.</summary>
    private static void Save(Game game, Action<JsonObject> change, bool tutorialDone = true)
    {
        // Quitting once makes the game write a fresh save, which is then read, edited and set back
        // before the test's own run.
        game.Play("quit");
        JsonObject prefs = game.Prefs;
        // Without these flags the tutorial changes what the screen offers; the new-shop reward
        // panel, for one, is not shown.
        if (tutorialDone) TutorialDone(prefs);
        change(prefs);
        game.Prefs = prefs;
    }

    /// <summary>In the save: the new-player tutorials done, as a player past them has it.</summary>
    private static void TutorialDone(JsonObject prefs)
    {
        foreach (int i in new[] { 1, 2, 3, 4, 5, 6, 8, 9 }) prefs["新手教程-" + i] = 1;
    }

    /// <summary>In the save: the shop unlocked at a level, with the base gain that level has.</summary>
    private static void Shop(JsonObject prefs, int id, int level, double defaultGain)
    {
        // Zero is the unlocked state; the first test expects 1 for a shop left locked.
        prefs["shop_ID" + id + "IsLock"] = 0;
        prefs["shop_ID" + id + "Level"] = level;
        // The gain is written in the invariant culture so a value such as 1.5 is never stored with
        // a comma.
        prefs["shop_ID" + id + "DefaultGain_v"] = defaultGain.ToString(CultureInfo.InvariantCulture);
        prefs["shop_ID" + id + "DefaultGain_m"] = "0";
    }

    /// <summary>
    /// Sets the player's money as a value and a power of ten, read back as value × 10^multiple, so
    /// ("1", "8") is 1e8. The burned-money keys get the same pair.
    /// </summary>
    private static void SetMoney(JsonObject prefs, string value, string multiple = "0")
    {
        prefs["baiJiaMoneyValue"] = value;
        prefs["baiJiaMoneyMultiple"] = multiple;
        prefs["currentBurnedMoneyValue"] = value;
        prefs["currentBurnedMoneyMultiple"] = multiple;
    }

    [Fact]
    public void UnlockingTheFirstShopTakesItsPriceAndStartsItsIncome_AShopTooDearStaysLocked()
    {
        // A new player starts with 150, as the new-shop reward test shows.
        using var game = new Game();
        string screen = game.Play(
            "click " + Item + "1/UnLockButton",
            "show Canvas/TopPanel/BaijiaText",
            "wait 2.5",
            "show Canvas/TopPanel",
            "show " + Item + "1",
            "click " + Item + "3/UnLockButton",
            "show Canvas/TipsCanvas",
            "quit");

        string[] money = Texts(screen, "Canvas/TopPanel/BaijiaText");
        // Unlocking the first shop costs 1, so 150 becomes 149.00 before any income.
        Assert.Equal("149.00", money[0]);
        // After 2.5 s at 1 a second, two or three more coins have arrived, giving 151 to 153.
        Assert.InRange(Money(money[1]), 151, 153);
        Assert.Equal("1.00/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
        Assert.Equal("光头理发店", Game.TextOf(screen, Item + "1/ShopNameText"));
        Assert.Equal("LV 1", Game.TextOf(screen, Item + "1/LevelText"));
        Assert.Equal("败家币不够，无法解锁。", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        // The refused unlock leaves shop 3 locked in the save, while shop 1 is saved as unlocked.
        Assert.Equal(1, (int)game.Prefs["shop_ID3IsLock"]);
        Assert.Equal(0, (int)game.Prefs["shop_ID1IsLock"]);
    }

    [Fact]
    public void UpgradingAShopAtTimesOneAndTimesTenTakesItsCostAndRaisesItsIncome()
    {
        using var game = new Game();
        // A level-1 shop earning 1 a second, with 100 to spend.
        Save(game, p => { Shop(p, 1, 1, 1); SetMoney(p, "100"); });
        string screen = game.Play(
            "wait 1",
            "show " + Item + "1/UpdaradeTimesText", "show " + Item + "1/UpgradeCostText", "show Canvas/TopPanel/BaijiaText",
            "click " + Item + "1/UpgradeButton",
            "show " + Item + "1/LevelText", "show Canvas/TopPanel/PerScondsText", "show Canvas/TopPanel/BaijiaText",
            "click Canvas/MiddleTopLine/BuyTimesBtn",
            "wait 1",
            "show " + Item + "1/UpdaradeTimesText", "show " + Item + "1/UpgradeCostText", "show Canvas/TopPanel/BaijiaText",
            "click " + Item + "1/UpgradeButton",
            "show " + Item + "1/LevelText", "show Canvas/TopPanel/PerScondsText", "show Canvas/TopPanel/BaijiaText",
            "quit");

        Assert.Equal(new[] { "升级+1", "升级+10" }, Texts(screen, Item + "1/UpdaradeTimesText"));
        // The ×1 cost is that of level 2 alone; the ×10 cost is the sum for levels 2 through 11.
        Assert.Equal(new[] { "4.58", "67.70" }, Texts(screen, Item + "1/UpgradeCostText"));
        Assert.Equal(new[] { "LV 2", "LV 12" }, Texts(screen, Item + "1/LevelText"));
        Assert.Equal(new[] { "2.00/s", "12.00/s" }, Texts(screen, "Canvas/TopPanel/PerScondsText"));
        double[] money = Texts(screen, "Canvas/TopPanel/BaijiaText").Select(Money).ToArray();
        // The difference between the two money shows can be short of the cost by up to about two
        // seconds of income; at ×10 that income is 12 a second.
        Assert.InRange(money[0] - money[1], 4.58 - 2 * 2, 4.58);      // the cost, less the income while the coins fall
        Assert.InRange(money[2] - money[3], 67.70 - 2 * 12, 67.70);
    }

    [Fact]
    public void TheBuyStepCyclesThroughTimesOneTenHundredAndWhatTheMoneyBuys()
    {
        using var game = new Game();
        // Income of 1 a second over the three waits brings the money to about 148 by the fourth
        // show, still short of 155.70, so the max step stays at 17.
        Save(game, p => { Shop(p, 1, 1, 1); SetMoney(p, "145"); });   // 17 levels cost 141.24, 18 cost 155.70
        string screen = game.Play(
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show Canvas/MiddleTopLine/BuyTimesImage", "show " + Item + "1/UpdaradeTimesText",
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show Canvas/MiddleTopLine/BuyTimesImage", "show " + Item + "1/UpdaradeTimesText",
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show Canvas/MiddleTopLine/BuyTimesImage", "show " + Item + "1/UpdaradeTimesText",
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show Canvas/MiddleTopLine/BuyTimesImage", "show " + Item + "1/UpdaradeTimesText",
            "quit");

        // Each click moves the step on by one and the fourth wraps back to the first, which is why
        // the save ends with UpgradeStep at 1.
        Assert.Equal(new[] { "Canvas/MiddleTopLine/BuyTimesImage sprite=购买次数2", "Canvas/MiddleTopLine/BuyTimesImage sprite=购买次数3",
                "Canvas/MiddleTopLine/BuyTimesImage sprite=购买次数4", "Canvas/MiddleTopLine/BuyTimesImage sprite=购买次数1" },
            screen.Split('\n').Where(l => l.StartsWith("Canvas/MiddleTopLine/BuyTimesImage")).ToArray());
        Assert.Equal(new[] { "升级+10", "升级+100", "升级+17", "升级+1" }, Texts(screen, Item + "1/UpdaradeTimesText"));
        Assert.Equal(1, (int)game.Prefs["UpgradeStep"]);
    }

    [Fact]
    public void OpeningANewShopOffersATenthOfTheNextShopsPriceWithTheAddMoneyEffect()
    {
        using var game = new Game();
        // The save is left as a new player's, except that the tutorial is done.
        Save(game, p => { });
        string screen = game.Play(
            "click " + Item + "2/UnLockButton",
            "show Canvas/NewShopOpenPanel(Clone)",
            "show Canvas/TopPanel/BaijiaText",
            "click Canvas/NewShopOpenPanel(Clone)/GetButton2",
            "show Canvas/TopPanel/BaijiaText",
            "show Canvas/TipsCanvas",
            "show Canvas",
            "quit");

        Assert.Equal("榴莲味香水店", Game.TextOf(screen, "Canvas/NewShopOpenPanel(Clone)/NewShopNameText"));
        // Only the first two shows are compared, because later dumps of the whole canvas can
        // contain more money texts.
        Assert.Equal(new[] { "90.00", "270.00" }, Texts(screen, "Canvas/TopPanel/BaijiaText").Take(2));   // 150 - 60, then + 1800 / 10
        Assert.Equal("获得败家币：180.00", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Contains("\nCanvas/AddMoney(Clone)\n", screen);
        // Searches only the last dump, the one made after the reward was taken, so the panel seen
        // open earlier does not count.
        Assert.DoesNotContain("\nCanvas/NewShopOpenPanel(Clone)\n", screen.Substring(screen.LastIndexOf("\nCanvas\n")));
    }

    [Fact]
    public void ANewShopsRewardIsTenfoldByAdForTheLaterShopsAndNotOfferedDuringTheTutorial()
    {
        using var game = new Game();
        // 1 × 10^8 in money, enough to open shop 6, with the tutorial still pending.
        Save(game, p => SetMoney(p, "1", "8"), tutorialDone: false);
        string screen = game.Play("click " + Item + "2/UnLockButton", "show Canvas", "quit");
        // During the tutorial the unlock goes ahead without the reward panel.
        Assert.DoesNotContain("NewShopOpenPanel", screen);

        // The second Play starts from the save the first run left behind, now with the tutorial
        // flags added.
        JsonObject prefs = game.Prefs;
        TutorialDone(prefs);
        game.Prefs = prefs;
        screen = game.Play(
            "click " + Item + "6/UnLockButton",
            "show Canvas/TopPanel/BaijiaText",
            "click Canvas/NewShopOpenPanel(Clone)/GetAdsButton",
            "wait 3",
            "show Canvas/TopPanel/BaijiaText",
            "quit");
        double[] money = Texts(screen, "Canvas/TopPanel/BaijiaText").Select(Money).ToArray();
        Assert.InRange(money[1] - money[0], 15e8 - 1e6, 15e8 + 1e6);   // 10 × (1.5e9 / 10), the next shop's price, and a little income
    }

    [Fact]
    public void ReachingATargetLevelShowsItsTipAndDoublesTheShopsSpeed()
    {
        using var game = new Game();
        // Level 24 with a gain of 24, one level short of the first target.
        Save(game, p => { Shop(p, 1, 24, 24); SetMoney(p, "1000"); });
        string screen = game.Play(
            "show Canvas/TopPanel/PerScondsText",
            "click " + Item + "1/UpgradeButton",
            "show Canvas/TipsCanvas",
            "show Canvas/TopPanel/PerScondsText",
            "quit");

        // A gain of 25 doubled by the target gives 50 a second.
        Assert.Equal(new[] { "24.00/s", "50.00/s" }, Texts(screen, "Canvas/TopPanel/PerScondsText"));   // level 25 gains 25, ×2 speed
        Assert.Equal("达成目标:LV25\n光头理发店\n速度×2.00", Text(screen, "Canvas/TipsCanvas/TargetTips(Clone)/TipsText"));
        // The save records the target level reached, so the same target is not met again.
        Assert.Equal(25, (int)game.Prefs["shop_ID1TargetButton_Level"]);
    }

    [Fact]
    public void TappingABuildingAddsAFifthOfASecondsIncome()
    {
        using var game = new Game();
        // Ten a second from a level-10 shop, starting at 100.
        Save(game, p => { Shop(p, 1, 10, 10); SetMoney(p, "100"); });
        string building = Item + "1/ItemBGImageObj";
        string screen = game.Play(
            "add " + building + " testForAn",   // the building's prefab holds it, its button calls TextForAn(shop id)
            "wait 1.5",
            "call " + building + " testForAn.TextForAn 1",
            "show " + Item + "1/AN/Text",
            "show Canvas/TopPanel/BaijiaText",
            "quit");

        // One fifth of 10 a second is the 2 shown over the tapped building.
        Assert.Equal("2.00", Game.TextOf(screen, Item + "1/AN/Text"));
        double money = Money(Game.TextOf(screen, "Canvas/TopPanel/BaijiaText"));
        // Whole seconds of income add multiples of 10 and the tap adds 2, so the remainder is 2;
        // for example 100 + 10 + 2 = 112 gives 12 % 10 = 2.
        Assert.Equal(2, (money - 100) % 10, 6);   // 10 a second, and the tap's 2
    }

    [Fact]
    public void TheInvestAndTargetsPanelsOpenFromTheScreenAndListTheTables()
    {
        using var game = new Game();
        var commands = new System.Collections.Generic.List<string>
        {
            "click Canvas/DownBtnPanel/InvesBtn",
            "show Canvas/InvestPanel(Clone)/InvestGridLayoutGroup",
            "click Canvas/InvestPanel(Clone)/SwitchTargetButton",
        };
        // the targets prefab's ten shop buttons and five rows
        for (int i = 1; i <= 10; i++) commands.Add("add Canvas/TargetPanel(Clone)/EachSelectPanelTransform/" + i + " SelectButton");
        // Five row objects given an Image each, so the panel has something to fill for each table
        // row.
        for (int i = 0; i < 5; i++) commands.Add("add Canvas/TargetPanel(Clone)/TargetPanelTransform/" + i + " Image");
        commands.AddRange(new[]
        {
            "click Canvas/MiddleTopLine/BuyTimesBtn",   // any update of the player's data refreshes the open panel
            "show Canvas/TargetPanel(Clone)/TargetPanelTransform",
            "click Canvas/TargetPanel(Clone)/AllSelectButton",
            "show Canvas/TargetPanel(Clone)/TargetPanelTransform",
            "click Canvas/TargetPanel(Clone)/SwitchInvstButton",
            "show Canvas",
            "quit",
        });
        string screen = game.Play(commands.ToArray());

        string row = "Canvas/TargetPanel(Clone)/TargetPanelTransform/";
        Assert.Equal("全体利润×3", Game.TextOf(screen, "Canvas/InvestPanel(Clone)/InvestGridLayoutGroup/InvestItem(Clone)/InfoText"));   // no shop open yet
        // Each row is shown twice, first for the single shop selected and then after
        // AllSelectButton, and both list LV 25.
        Assert.Equal(new[] { "LV 25", "LV 25" }, Texts(screen, row + "0/2"));
        Assert.Equal(new[] { "光头理发店速度*2", "所有项目利润*2" }, Texts(screen, row + "0/3"));
        Assert.Equal(new[] { "榴莲味香水店利润*3", "所有项目利润*3" }, Texts(screen, row + "2/3"));
        // The last full canvas dump is made after switching back, so it must show the invest panel
        // and no targets panel.
        string last = screen.Substring(screen.LastIndexOf("\nCanvas\n"));
        Assert.Contains("\nCanvas/InvestPanel(Clone)\n", last);
        Assert.DoesNotContain("TargetPanel(Clone)", last);
    }

    [Fact]
    public void InvestingInOneAndInAllMultipliesTheProfitOfTheShopsBought()
    {
        using var game = new Game();
        // Shop 1 gives 1 a second and shop 2 gives 60 every 3 seconds, which is 20 a second, so
        // the start is 21 a second.
        Save(game, p => { Shop(p, 1, 1, 1); Shop(p, 2, 1, 60); SetMoney(p, "12000"); });   // 1/s + 60 every 3 s
        string screen = game.Play(
            "show Canvas/TopPanel/PerScondsText",
            "click Canvas/DownBtnPanel/InvesBtn",
            "click Canvas/InvestPanel(Clone)/InvestGridLayoutGroup/InvestItem(Clone)/InvestButton",
            "show Canvas/TopPanel/PerScondsText",
            "show Canvas/TipsCanvas",
            "click Canvas/InvestPanel(Clone)/AllInvestBtn",
            "show Canvas/TopPanel/PerScondsText",
            "quit");

        // Investing in shop 1 doubles its 1 to 2, giving 22. The all-shops investment then doubles
        // every shop: 2 + 40 = 42.
        Assert.Equal(new[] { "21.00/s", "22.00/s", "42.00/s" }, Texts(screen, "Canvas/TopPanel/PerScondsText"));
        Assert.Equal("投资回报：光头理发店利润×2", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Equal(1, (int)game.Prefs["invest_id_0IsInversted"]);
        Assert.Equal(1, (int)game.Prefs["invest_id_1IsInversted"]);
        JsonObject prefs = game.Prefs;
        // Money is stored as a value and a power of ten, so this rebuilds the plain amount.
        double saved = double.Parse((string)prefs["baiJiaMoneyValue"], CultureInfo.InvariantCulture) * Math.Pow(10, double.Parse((string)prefs["baiJiaMoneyMultiple"]));
        Assert.InRange(saved, 1000, 1200);   // 12000 - 1000 - 10000, and income
    }

    // ---------------------------------------------------------------- the rules

    [Fact]
    public void UpgradeCostForEachBuyStepStopsAtTheLevelCapAndTheCapChargesNothing()
    {
        using var game = new Game();
        // Level 195 and 1e8 in money, so every step can pay for the remaining levels.
        Save(game, p => { Shop(p, 1, 195, 1); SetMoney(p, "1", "8"); });
        string times = Item + "1/UpdaradeTimesText", cost = Item + "1/UpgradeCostText";
        string screen = game.Play(
            "wait 1", "show " + times, "show " + cost,                                          // ×1
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show " + times, "show " + cost,     // ×10
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show " + times, "show " + cost,     // ×100
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show " + times, "show " + cost,     // max
            "click " + Item + "1/UpgradeButton",
            "show " + Item + "1/LevelText",
            "wait 1",
            "show Canvas/TopPanel/BaijiaText",
            "click " + Item + "1/UpgradeButton",                                               // at the cap
            "show Canvas/TopPanel/BaijiaText",
            "show Canvas/TipsCanvas/TipsPanel(Clone)",
            "click Canvas/MiddleTopLine/BuyTimesBtn", "wait 1", "show " + times, "show " + cost,     // ×1 at the cap
            "quit");

        // The cap is level 200, so from 195 every step past ×1 buys only the five levels left, and
        // at the cap the step shows +0.
        Assert.Equal(new[] { "升级+1", "升级+5", "升级+5", "升级+5", "升级+0" }, Texts(screen, times));
        // levels 196..200 cost 229.76万, 245.85万, 263.06万, 281.47万, 301.17万
        Assert.Equal(new[] { "229.76万", "1321.31万", "1321.31万", "1321.31万", "0" }, Texts(screen, cost));
        Assert.Equal("LV 200", Game.TextOf(screen, Item + "1/LevelText"));
        double[] money = Texts(screen, "Canvas/TopPanel/BaijiaText").Select(Money).ToArray();
        // At the cap a click must not take money; income can only make the second reading larger.
        Assert.True(money[1] >= money[0], "the capped upgrade took " + (money[0] - money[1]));
        Assert.Equal("已达到等级上限！", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Equal(200, (int)game.Prefs["shop_ID1Level"]);
    }

    [Fact]
    public void IncomeMultipliesTheExpandTargetAndInvestBuffersAndKeepsThemOverARestart()
    {
        using var game = new Game();
        Save(game, p =>
        {
            // A gain of 24 times the expand buffer of 3 gives the first 72 a second.
            Shop(p, 1, 24, 24);
            p["shop_ID1ExpandBufferValue"] = "3";   // as the expand panel leaves it
            SetMoney(p, "2000");
        });
        string screen = game.Play(
            "show Canvas/TopPanel/PerScondsText",
            "click " + Item + "1/UpgradeButton",                                          // level 25: gain 25, target speed ×2
            "show Canvas/TopPanel/PerScondsText",
            "click Canvas/DownBtnPanel/InvesBtn",
            "click Canvas/InvestPanel(Clone)/InvestGridLayoutGroup/InvestItem(Clone)/InvestButton",   // profit ×2
            "show Canvas/TopPanel/PerScondsText",
            "quit");
        // Level 25 gives 25 × 3 × 2 = 150, and the investment doubles that to 300.
        Assert.Equal(new[] { "72.00/s", "150.00/s", "300.00/s" }, Texts(screen, "Canvas/TopPanel/PerScondsText"));

        // A second run from the saved data must rebuild the same 300 from the stored buffers.
        screen = game.Play("show Canvas/TopPanel/PerScondsText", "quit");
        Assert.Equal("300.00/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
    }

    [Fact]
    public void ATargetIsCompletedOnceOnly_TheAllShopsTargetDoublesTheWholeIncomeOnce()
    {
        using var game = new Game();
        Save(game, p =>
        {
            int[] cycleTimes = { 1, 3, 8, 20, 45, 100, 220, 480, 1000, 2000 };   // the table's cycles
            for (int id = 1; id <= 10; id++)
            {
                // A shop's gain equal to its cycle length makes each of the ten earn 1 a second,
                // 10 in all.
                Shop(p, id, 25, cycleTimes[id - 1]);         // every shop earns 1 a second; its own level-25 target is taken
                p["shop_ID" + id + "TargetButton_Level"] = 25;
            }
            p["alreadyCompletedSuccessEffortList"] = "101|103|201";   // the achievements for shops and levels are taken too
        });
        string openTargets = "click Canvas/InvestPanel(Clone)/SwitchTargetButton";   // opening the targets checks the all-shops target
        string screen = game.Play(
            "show Canvas/TopPanel/PerScondsText",
            "click Canvas/DownBtnPanel/InvesBtn", openTargets,
            "show Canvas/TopPanel/PerScondsText",
            "show Canvas/TipsCanvas",
            "click Canvas/TargetPanel(Clone)/SwitchInvstButton", openTargets,
            "show Canvas/TopPanel/PerScondsText",
            "quit");
        // The first opening doubles 10 to 20; the second opening finds the target already complete
        // and leaves 20.
        Assert.Equal(new[] { "10.00/s", "20.00/s", "20.00/s" }, Texts(screen, "Canvas/TopPanel/PerScondsText"));
        Assert.Equal("达成目标:LV25\n全体公司\n利润×2.00", Text(screen, "Canvas/TipsCanvas/TargetTips(Clone)/TipsText"));

        screen = game.Play(
            "click Canvas/DownBtnPanel/InvesBtn", openTargets,
            "click " + Item + "1/UpgradeButton",            // level 26: gain 2, no target again
            "wait 1",
            "show Canvas/TopPanel/PerScondsText",
            "show Canvas/TipsCanvas",
            "quit");
        // Shop 1 at level 26 earns 2 instead of 1, so (9 + 2) × 2 = 22. Reopening the targets
        // neither doubles again nor shows a tip.
        Assert.Equal("22.00/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
        Assert.DoesNotContain("TargetTips", screen);
        // The completion count stays at 1 across both runs.
        Assert.Equal(1, (int)game.Prefs["TargetCompletedTimesSum"]);
    }
}
