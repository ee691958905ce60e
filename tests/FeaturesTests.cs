using System.Text.Json.Nodes;
using Xunit;

// The features: Haitian party, squad, game hub with the live show, movie and travel, the tutorial, unlocked functions.
// What a placeholder prefab cannot hold (its scripts on one object, their references, its texts) is placed with `add`
// (serialized values given before Awake) or set with `call ... set_text`, as the prefab would hold it.
public class FeaturesTests
{
    /// <summary>A save as a long play leaves it: first tutorial done, the barber shop open, the given values.</summary>
    private static void Save(Game game, params (string key, string value)[] values)
    {
        // Quitting once first makes the game write its default prefs, which are then overridden.
        game.Play("quit");
        JsonObject prefs = game.Prefs;
        prefs["新手教程-6"] = 1;
        prefs["shop_ID1IsLock"] = 0;
        prefs["shop_ID1Level"] = 10;
        foreach (var (key, value) in values)
        {
            // Keeps each key's stored kind: a key held as an int gets int.Parse(value), while any
            // other or absent key gets the string, which is why "heiKaNumber" is later read back
            // as a string.
            prefs[key] = prefs[key] is JsonValue v && v.TryGetValue(out int _) ? JsonValue.Create(int.Parse(value)) : JsonValue.Create(value);
        }
        game.Prefs = prefs;
    }

    // the panel hides the parents of these two, which in the prefab are its countdown rows, not the panel itself
    private static readonly string[] HaitianPrefab =
    {
        "add Canvas/HaitianPanel HaitianPanel HImage0=Canvas/HaitianPanel/Time/HImage0 " +
        "TimePanelUseHekaNumText=Canvas/HaitianPanel/TimePanel/UseHeika/TimePanelUseHekaNumText",
    };

    [Fact]
    public void HostingTheHaitianPartyMultipliesHotValueResetsBurnedMoneyAndStartsTheCooldown()
    {
        using var game = new Game();
        Save(game, ("新手教程-2", "1"), ("HaitianLock", "1"), ("currentBurnedMoneyValue", "5"), ("currentBurnedMoneyMultiple", "12"),
             ("cumulativeBurnedMoneyValue", "3"), ("cumulativeBurnedMoneyMultiple", "14"), ("shop_ID1DefaultGain_v", "10"),
             ("invest_id_0IsInversted", "1"));
        string screen = game.Play(HaitianPrefab.Concat(
            "click Canvas/DownBtnPanel/FenghuiButton", "show Canvas/HaitianPanel",
            "click Canvas/HaitianPanel/SureButton", "wait 3", "click Canvas/HaitianPanel/BlackPanelSureButton", "wait 5",
            "show Canvas/HaitianPanel/RenqiText", "show Canvas/TopPanel/PerScondsText", "quit"));

        // burned 5兆 against 250 × 160亿/s before the party: the multiplier is 1.25
        Assert.Contains("Canvas/HaitianPanel/GainRenQiText text=\"获得人气值\n0.25\"", screen);
        Assert.Contains("Canvas/HaitianPanel/RenqiText text=\"1.25\"", screen);
        Assert.Equal("12.50/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));   // the shop's 10/s × 1.25, not added on
        JsonObject prefs = game.Prefs;
        Assert.Equal(1, (int)prefs["HaiTian_IsOnCD"]);
        Assert.Equal("1", (string)prefs["haiTianPartyNumber"]);
        // The party sets the shop back to level 1.
        Assert.Equal(1, (int)prefs["shop_ID1Level"]);
        Assert.Equal(0, (int)prefs["invest_id_0IsInversted"]);   // the party takes the investments back
        // Value × 10^multiple must fall below 1000 after the reset.
        Assert.True(double.Parse((string)prefs["currentBurnedMoneyValue"]) * System.Math.Pow(10, double.Parse((string)prefs["currentBurnedMoneyMultiple"])) < 1000);
    }

    [Fact]
    public void TheHaitianPartyCannotBeHostedBeforeEnoughMoneyIsBurned()
    {
        using var game = new Game();
        Save(game, ("新手教程-2", "1"), ("HaitianLock", "1"), ("currentBurnedMoneyValue", "3"), ("currentBurnedMoneyMultiple", "12"),
             ("cumulativeBurnedMoneyValue", "3"), ("cumulativeBurnedMoneyMultiple", "14"));
        string screen = game.Play(HaitianPrefab.Concat(
            "click Canvas/DownBtnPanel/FenghuiButton", "click Canvas/HaitianPanel/SureButton", "wait 3",
            "show Canvas/HaitianPanel/SureButton", "show Canvas/HaitianPanel/NeedCoinText", "quit"));

        Assert.Contains("Canvas/HaitianPanel/SureButton [button] sprite=海天举办按钮灰", screen);
        // With 3兆 burned and 1兆 still needed, this save's threshold is 4兆.
        Assert.Contains("Canvas/HaitianPanel/NeedCoinText text=\"还需赚取\n1.00兆\"", screen);
        Assert.Equal(0, (int)game.Prefs["HaiTian_IsOnCD"]);
    }

    [Fact]
    public void TheFirstUnlockOfTheSummitShowsItsPopup()
    {
        using var game = new Game();
        // Burning 3 × 10^14 in all unlocks the summit.
        Save(game, ("cumulativeBurnedMoneyValue", "3"), ("cumulativeBurnedMoneyMultiple", "14"));
        string screen = game.Play("show Canvas/UnLockNewFunction", "click Canvas/UnLockNewFunction/CloseButton", "show Canvas/UnLockNewFunction", "quit");

        Assert.Equal("已解锁峰会", Game.TextOf(screen, "Canvas/UnLockNewFunction/UnLockText"));
        // The popup shows once, and closing it does not bring it back.
        Assert.Single(screen.Split('\n'), l => l.StartsWith("Canvas/UnLockNewFunction/UnLockText"));
        Assert.Equal(1, (int)game.Prefs["HaitianLock"]);
    }

    // the squad's scripts (the panel, the recruit buttons' WatchTianTuanAd, TianTuanEffect) share the panel's object
    private const string Squad = "Canvas/BaiJiaTianTuanPanel/BaiJiaTianTuan";

    [Fact]
    public void RecruitingASquadMemberCostsFiveHundredBlackCards()
    {
        using var game = new Game();
        Save(game, ("heiKaNumber", "600"));
        string screen = game.Play("click Canvas/DownBtnPanel/JiaZuButon", "click \"Canvas/HaoMenPanel(Clone)/BaijiatiantuanButton\"",
            "call Canvas/BaiJiaTianTuanPanel WatchTianTuanAd.TianTuanCostBlackCard",
            "show " + Squad, "show Canvas/TopPanel/HeiKaText",
            "call Canvas/BaiJiaTianTuanPanel WatchTianTuanAd.TianTuanCostBlackCard", "show Canvas/TipsCanvas", "quit");

        Assert.Equal("已招募1人", Game.TextOf(screen, Squad + "/TopPanel/Logo/Text"));
        string[] names = { "王小锤", "顾理", "小当家", "冯大缸", "唛兜", "旱泥拔", "大聪明", "冰雪女王", "钢筋侠", "朱一蛋", "了不起的盖瓷比" };
        int member = System.Array.IndexOf(names, Game.TextOf(screen, Squad + "/Gain/Title/Text"));
        Assert.True(member >= 0);
        Assert.Equal("1", Game.TextOf(screen, Squad + "/MiddlePanel/Display/Content/Member" + (member + 1) + "/Level/Number"));
        // 600 − 500 = 100 is too few for the second recruit, which shows the tip instead.
        Assert.Equal("100", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("剩余黑卡不足!", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        JsonObject prefs = game.Prefs;
        Assert.Equal("100", (string)prefs["heiKaNumber"]);
        // The prefs key is 0-based (Level0) while the UI row is 1-based (Member1). The stored
        // level is recruits + 1, so one recruit gives "2" while the row shows 1.
        Assert.Equal("2", (string)prefs["Level" + member]);
    }

    [Fact]
    public void ASquadMembersLevelMultipliesItsShopsIncome()
    {
        using var game = new Game();
        // the barber's member recruited twice (level 3: +200%), the whole company's once (level 2: +100%)
        Save(game, ("Level0", "3"), ("Level10", "2"));
        string screen = game.Play("click Canvas/MiddlePanel/ScrollRect/ItemPanel/item1/UpgradeButton", "show Canvas/TopPanel/PerScondsText", "quit");

        // the barber earns 2/s at its next level: × 3 × 2
        Assert.Equal("12.00/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
    }

    /// <summary>
    /// Live opens a quoted path, so each use must close it with \" after the rest of the path.
    /// </summary>
    private const string Live = "\"Canvas/LivePanel(Clone)";
    private const string Rank = Live + "/Live/Match/MiddlePanel/Rank&Platform/Display/Content";
    // the panel's clock of the time away: its own script on its object, which no field names
    private const string LiveClock = "add " + Live + "\" LiveShowOfflineTimeManager";
    private const string Tips = "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText";

    [Fact]
    public void TheLiveShowFromTheGameHubRanksTheGiftsAndRewardsByRank()
    {
        using var game = new Game();
        Save(game, ("shop_ID10IsLock", "0"), ("shop_ID10Level", "5"), ("YuLeYeLock", "1"), ("heiKaNumber", "10"));
        // the hosts rest five hours before a match
        string screen = game.Play(LiveClock, "click Canvas/DownBtnPanel/GameBtn", "click Canvas/GamePanel/LiveShowButton",
            "show Canvas/TipsCanvas", "show " + Live + "/Live\"", "quit");
        Assert.Equal("未到参赛时间！", Game.TextOf(screen, Tips));
        Assert.DoesNotContain("Canvas/LivePanel(Clone)/Live", screen);

        // back 80 hours later
        JsonObject prefs = game.Prefs;
        // Stored as DateTime.ToBinary text, and 80 hours is well past the 5-hour rest.
        prefs["LiveShowLastTime"] = System.DateTime.Now.AddHours(-80).ToBinary().ToString();
        game.Prefs = prefs;
        var script = new System.Collections.Generic.List<string>
        {
            LiveClock, "wait 1", "click Canvas/DownBtnPanel/GameBtn", "click Canvas/GamePanel/LiveShowButton", "show Canvas/TipsCanvas",
        };
        // the prefab's contest list starts with zero points
        for (int i = 1; i <= 9; i++) script.Add("call " + Rank + "/Member" + i + "/Text3\" Text.set_text 0");
        script.AddRange(new[]
        {
            "call " + Live + "\" LiveShowMainCode.JoinMatch",
            "call " + Live + "\" LiveShowMatch.CandyGiftCost",
            "call " + Live + "\" LiveShowMatch.SingleGiftCost",
            "wait 4", "show " + Rank + "/Member10\"",
            // the match's 72 hours pass: the clock's claim of the time away, as when the app comes back
            "call " + Live + "\" LiveShowOfflineTimeManager.GetOffLine", "wait 4", "show " + Live + "/Live\"",
            "click " + Live + "/SureButton\"", "show Canvas/TopPanel/HeiKaText", "show Canvas/TipsCanvas", "quit",
        });
        screen = game.Play(script.ToArray());

        Assert.DoesNotContain("未到参赛时间", screen);
        // a candy (1) and a rocket (500) against the hosts' 5000, 1000, 500, ... at the start: third
        Assert.Equal("501", Game.TextOf(screen, "Canvas/LivePanel(Clone)/Live/Match/MiddlePanel/Rank&Platform/Display/Content/Member10/Text3"));
        Assert.Equal("3", Game.TextOf(screen, "Canvas/LivePanel(Clone)/Live/Match/MiddlePanel/Rank&Platform/Display/Content/Member10/Text1"));
        // at the end the result shows instead of the match; the hosts have 5020 and more by then: last, 50 black cards
        string result = screen.Substring(screen.IndexOf("Canvas/LivePanel(Clone)/Live\n"));
        Assert.DoesNotContain("Canvas/LivePanel(Clone)/Live/Match", result);
        Assert.Equal("10", Game.TextOf(result, "Canvas/LivePanel(Clone)/Live/Result/MiddlePanel/Rank/Text2"));
        Assert.Equal("50", Game.TextOf(result, "Canvas/LivePanel(Clone)/Live/Result/MiddlePanel/Reward/Text2"));
        // The 10 black cards saved before plus the 50 reward.
        Assert.Equal("60", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("获得50黑卡！", Game.TextOf(screen, Tips));
        Assert.Equal("60", (string)game.Prefs["heiKaNumber"]);
    }

    // the panel's scripts (PlayMoviePanel, PlayMovieMain, PlayMovieLoad) share its object; no field names PlayMovieLoad,
    // so it is placed once the panel is open, as the prefab holds it, before it is first asked for
    private const string Movie = "Canvas/PlayMoviePanel";

    [Fact]
    public void AMovieIsChosenFilmedAndPaysItsBoxOffice()
    {
        using var game = new Game();
        Save(game, ("shop_ID10IsLock", "0"), ("shop_ID10Level", "5"), ("YuLeYeLock", "1"),
             ("baiJiaMoneyValue", "1"), ("baiJiaMoneyMultiple", "20"));
        var script = new System.Collections.Generic.List<string>
        {
            "click Canvas/DownBtnPanel/GameBtn", "show Canvas/GamePanel/Text1", "click Canvas/GamePanel/PlayMovieButton",
            "add " + Movie + " PlayMovieLoad",
            "call Canvas/PlayMoviePanel PlayMovieMain.ChooseMovie 1",
            "show " + Movie + "/PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Text1",
            "call Canvas/PlayMoviePanel PlayMovieMain.Filming",
        };
        // each day's bar starts the next one on the panel
        for (int i = 1; i <= 10; i++) script.Add("add " + Movie + "/Pillar" + i + " Histogram PlayMoviePanel=Canvas/PlayMoviePanel");
        script.AddRange(new[]
        {
            "call Canvas/PlayMoviePanel PlayMovieMain.StartUpPillar 1", "wait 13",
            "show " + Movie + "/PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1",
            "call Canvas/PlayMoviePanel PlayMovieMain.CheckResult",
            "call Canvas/PlayMoviePanel PlayMovieMain.GetMovieEarning 1", "show Canvas/TipsCanvas", "quit",
        });
        string screen = game.Play(script.ToArray());

        Assert.Equal("今日剩余 3次", Game.TextOf(screen, "Canvas/GamePanel/Text1"));
        Assert.NotEqual("", Game.TextOf(screen, Movie + "/PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Text1"));
        Assert.Equal("还将上<color=#ee4b13>0</color>天", Game.TextOf(screen, Movie + "/PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1"));
        Assert.StartsWith("获得败家币：", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        // One of the three daily free films was used.
        Assert.Equal("2", (string)game.Prefs["FreeMovieTime"]);
    }

    [Fact]
    public void ARoomOfTheResortIsBuiltWithALicenceAndNotWithout()
    {
        using var game = new Game();
        Save(game, ("shop_ID10IsLock", "0"), ("shop_ID10Level", "5"), ("YuLeYeLock", "1"), ("新手教程-3", "1"));
        string screen = game.Play(
            "add Canvas/TravelPanel RoomBuild slider_Room=Canvas/TravelPanel/travelfull/contentfull/lineParent/Slider",
            "click Canvas/DownBtnPanel/GameBtn", "click Canvas/GamePanel/Travel", "wait 2",
            "show Canvas/TravelPanel/travelfull/2/5/0", "click Canvas/TravelPanel/travelfull/1", "show Canvas/TravelPanel",
            "click Canvas/TravelPanel/travelfull/1", "show Canvas/TipsCanvas", "quit");

        Assert.Equal("x1", Game.TextOf(screen, "Canvas/TravelPanel/travelfull/2/5/0"));
        // Looked up after the first build: the one licence is spent, so the second click fails
        // with the tip.
        Assert.Equal("x0", Game.TextOf(screen.Substring(screen.IndexOf("Canvas/TravelPanel\n")), "Canvas/TravelPanel/travelfull/2/5/0"));
        Assert.Equal("我的黄金雕像", Game.TextOf(screen, "Canvas/TravelPanel/openRoomText"));
        Assert.Equal("许可证不足", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        // The build is written to GameFile.json in the data folder, not to the prefs.
        string file = System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataDir, "GameFile.json"));
        Assert.Contains("\"roomLevel\":1", file);
        Assert.Contains("\"cardBuild\":0", file);
    }

    [Fact]
    public void TheFirstTutorialLeadsThroughTheFirstShopsToItsEnd()
    {
        using var game = new Game();
        const string Item1 = "Canvas/MiddlePanel/ScrollRect/ItemPanel/item1";
        string screen = game.Play(
            "show Canvas/TutorialPanel/TalkText",
            "click Canvas/TutorialPanel/TalkButton", "click Canvas/TutorialPanel/TalkButton", "click Canvas/TutorialPanel/TalkButton",
            "click Canvas/TutorialPanel/TalkButton", "click Canvas/TutorialPanel/TalkButton",
            "click " + Item1 + "/UnLockButton", "click Canvas/TutorialPanel/TalkButton",
            "click " + Item1 + "/UpgradeButton", "click " + Item1 + "/UpgradeButton", "click " + Item1 + "/UpgradeButton", "click " + Item1 + "/UpgradeButton",
            "click Canvas/MiddlePanel/ScrollRect/ItemPanel/item2/UnLockButton",
            "show Canvas/TutorialPanel/TalkText",
            // the shop's building, as the shop item holds it; it learns the player's data from the next income
            "add " + Item1 + "/Building testForAn", "wait 1",
            "call " + Item1 + "/Building testForAn.TextForAn 1", "call " + Item1 + "/Building testForAn.TextForAn 1",
            "call " + Item1 + "/Building testForAn.TextForAn 1", "call " + Item1 + "/Building testForAn.TextForAn 1",
            "call " + Item1 + "/Building testForAn.TextForAn 1", "call " + Item1 + "/Building testForAn.TextForAn 1",
            "call " + Item1 + "/Building testForAn.TextForAn 1", "call " + Item1 + "/Building testForAn.TextForAn 1",
            "call " + Item1 + "/Building testForAn.TextForAn 1", "call " + Item1 + "/Building testForAn.TextForAn 1",
            "show Canvas/TutorialPanel/TalkText",
            "click Canvas/TutorialPanel/TalkButton", "show Canvas/TutorialPanel/TalkButton", "quit");

        Assert.Equal("少爷，老爷子给了你一笔零花钱，让你出来历练历练。", Game.TextOf(screen, "Canvas/TutorialPanel/TalkText"));
        Assert.Contains("点击店铺也能赚钱，<color=red>连续点击10次</color>试试！", screen);
        Assert.Contains("干得漂亮！接下来就看少爷你怎么败家了！", screen);
        Assert.Equal(1, (int)game.Prefs["新手教程-6"]);
        // the next start opens no tutorial
        Assert.DoesNotContain("Canvas/TutorialPanel/TalkText", game.Play("show Canvas/TutorialPanel"));
    }
}

internal static class ScriptExtensions
{
    /// <summary>
    /// Returns a new array, so the shared HaitianPrefab is never changed.
    /// </summary>
    public static string[] Concat(this string[] first, params string[] rest) => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(first, rest));
}
