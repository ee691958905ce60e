/*
 * Drives the older GameManager generation end to end. Each test seeds PlayerPrefs with Saved, then
 * runs the player process through Play, which puts the Scene commands ahead of the test's own
 * script. The printed show output is then read through Text, Baijia and Number. Script commands
 * add components, call methods (GM prefixes calls on GameManager), click, type, wait and show.
 * Some tests end with quit and then read Prefs or GameFile.json from the data folder. One Game can
 * Play more than once on the same save, so a test can change Prefs or Environment between runs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// The older generation: GameManager and its scene components, placed by the host as the older main scene held them.
public class OldGenerationTests
{
    /// <summary>
    /// The older main scene: GameManager with its Load*Xml components on one object (the save switched on, its lists of
    /// row objects as many as the rows), the ads with the Haitian boat, the guide, the sounds wired to the buttons, the
    /// black-card bag, the airdrop on the effect tool's flying-money object and the resort that daily tasks pay into.
    /// </summary>
    private static readonly string[] Scene =
    {
        "add GameManager LoadItemXml", "add GameManager LoadItemLevelUpOneXml", "add GameManager LoadItemLevelUpTwoXml",
        "add GameManager LoadItemLevelUpAllXml", "add GameManager LoadItemLevelUpNineXml", "add GameManager LoadAllItemLevelXml",
        "add GameManager LoadInvestXml", "add GameManager LoadRankXml", "add GameManager LoadTitleXml",
        "add GameManager LoadMeiriTaskXml", "add GameManager LoadBaijiaXml", "add GameManager LoadMovieStarXml",
        "add GameManager LoadMovieScoreXml", "add GameManager LoadRandomXml",
        "add AdsControl AdsControl moveBoat=GameManager/haitianPanel/MiddlePanel",
        "add GameManager GameManager SSSave=true itemGameObjectList=10 targetSelectItemGameObjectList=11 nowTargetItemGameObjectList=3"
        + " investGameObjectList=10 haitianTimeGameObjectList=6 rankGameObjectList=GameManager/rankPanel/MiddlePanel/RankPanel*26"
        + " titleGameObjectList=6 meiriTaskGameObjectList=GameManager/dakaPanel/MiddlePanel/MeiriBG/MeiriPanel*8"
        + " movieStarGameObjectList=6 starList=5 starResultList=5 expandRoomArr=3",
        "add NoviceGuide NoviceGuide manage_temp=GameManager",
        "add BackMusic BackMusic",
        "add SetMusic SetMusic GameManager=GameManager backmusic=BackMusic",
        "add SetMusic/Canvas/GainBlackCard GainBlackCardAddKey manage_temp=GameManager textTalk=Canvas/heikaAddText"
        + " tempObjParent=SetMusic/Canvas/GainBlackCard/BlackCardPanel",
        "add Canvas/flyMoneyObj FlyMoneyManage",
        "add SetMusic/Canvas/UI_Travel RoomBuild",
    };

    /// <summary>The opening dialogue of a new player (started by the scene, not by code): unlocking the first shop answers it.</summary>
    private const string StartGuide = "call NoviceGuide NoviceGuide.StartOrigenTalk 0";

    /// <summary>
    /// Followed by a method name and its arguments, this forms a call on the GameManager component
    /// of the GameManager object.
    /// </summary>
    private const string GM = "call GameManager GameManager.";
    /// <summary>
    /// The first shop row as the SetMusic canvas holds it; the last test clicks its buttons here
    /// instead of calling GameManager.
    /// </summary>
    private const string Item1 = "SetMusic/Canvas/MiddlePanel/ItemPanelBG/ItemPanel/ItemBG";

    private static string Play(Game game, params string[] commands)
    {
        // Each Play starts a fresh process, so the scene has to be built again at the front of
        // every run.
        string screen = game.Play(Scene.Concat(commands).ToArray());
        // Any command for which the player prints "error:" fails the test, even when the later
        // assertions would pass.
        Assert.DoesNotContain("error:", screen);
        return screen;
    }

    /// <summary>A player whose save holds these PlayerPrefs (string values; ints as numbers).</summary>
    private static Game Saved(params (string key, object value)[] prefs)
    {
        var game = new Game();
        // The Prefs setter writes its file straight into DataDir, so the folder has to be made
        // first.
        Directory.CreateDirectory(game.DataDir);
        var json = new JsonObject();
        // Ints go in as JSON numbers and every other value is cast to string, so passing any other
        // type throws.
        foreach (var (key, value) in prefs) json[key] = value is int i ? JsonValue.Create(i) : JsonValue.Create((string)value);
        game.Prefs = json;
        return game;
    }

    /// <summary>The whole text (it may span lines) of the Text at the path in a show output.</summary>
    private static string Text(string screen, string path, bool last = false)
    {
        // The leading newline lets the first line match the "\n"-prefixed key too. Each match
        // therefore begins a line, and a path that only ends with the one asked for is not taken.
        screen = "\n" + screen;
        string key = "\n" + path + " text=\"";
        // last picks the latest show of the path, for when one script shows the same Text before
        // and after a change.
        int start = last ? screen.LastIndexOf(key, StringComparison.Ordinal) : screen.IndexOf(key, StringComparison.Ordinal);
        Assert.True(start >= 0, "no text at " + path + " in:" + screen);
        start += key.Length;
        // The text runs to a quote followed by a line end, so line breaks inside it, as in the
        // three-line milestone tip, stay in the result.
        return screen.Substring(start, screen.IndexOf("\"\n", start, StringComparison.Ordinal) - start);
    }

    /// <summary>The spendable money on the older top bar.</summary>
    private static string Baijia(string screen) => Text(screen, "GameManager/topPanel/BaijiaText", true).Split('>')[1].Split('<')[0];

    private static double Number(string text)
    {
        // Only 万 (10⁴) and 亿 (10⁸) are known: "21.60万" gives 216000 and "350" gives 350, while any
        // other suffix makes Parse throw.
        double unit = text.EndsWith("万") ? 1e4 : text.EndsWith("亿") ? 1e8 : 1;
        return double.Parse(text.TrimEnd('万', '亿'), CultureInfo.InvariantCulture) * unit;
    }

    [Fact]
    public void AnUnlockedShopEarnsAndUpgradesForItsCost()
    {
        using var game = Saved(("baijia", "1000"));
        string screen = Play(game, StartGuide,
            "show GameManager/itemGameObjectList0", GM + "itemUnlockBtn 1", "show GameManager/itemGameObjectList0",
            "wait 6", "show GameManager/topPanel", GM + "itemLevelUpBtn 1", "show GameManager/itemGameObjectList0",
            GM + "itemUnlockBtn 2", "show GameManager/itemGameObjectList1", GM + "itemLevelUpBtn 2", "show GameManager/itemGameObjectList1",
            GM + "buyTimesTypeUpdate", "show GameManager/itemGameObjectList0", "show GameManager/topPanel/BaijiaText");
        // Splitting at each show header of the row leaves one piece per show, and Skip(1) drops
        // the text before the first. The shots are taken locked, unlocked, after one level up and
        // after buyTimesTypeUpdate.
        string[] shots = screen.Split("GameManager/itemGameObjectList0\n").Skip(1).ToArray();
        // shop2 holds the second row after its unlock and after its level up.
        string[] shop2 = screen.Split("GameManager/itemGameObjectList1\n").Skip(1).ToArray();

        Assert.Equal("4", Text(shots[0], "GameManager/itemGameObjectList0/UnLockImgBG/UnLockBtn/BaijiaText"));
        Assert.Equal("1/s", Text(shots[1], "GameManager/itemGameObjectList0/SpeedImgBG/Text"));
        Assert.Equal("4", Text(shots[1], "GameManager/itemGameObjectList0/ItemLevelUpBtn/LevelUpCoinText"));     // 4 × 1.07
        Assert.True(Number(Text(screen, "GameManager/topPanel/CoinImgBG/CoinText")) >= 3);                     // earned while waiting
        Assert.Equal("LV  2", Text(shots[2], "GameManager/itemGameObjectList0/LevelText"));
        Assert.Equal("2/s", Text(shots[2], "GameManager/itemGameObjectList0/SpeedImgBG/Text"));
        Assert.Equal("5", Text(shots[2], "GameManager/itemGameObjectList0/ItemLevelUpBtn/LevelUpCoinText"));     // 4 × 1.07²
        Assert.Equal("60", Text(shop2[0], "GameManager/itemGameObjectList1/SpeedImgBG/Text"));                 // a 3 s cycle shows its pay
        Assert.Equal("97", Text(shop2[0], "GameManager/itemGameObjectList1/ItemLevelUpBtn/LevelUpCoinText"));   // 90 × 1.08
        Assert.Equal("120", Text(shop2[1], "GameManager/itemGameObjectList1/SpeedImgBG/Text"));
        Assert.Equal("105", Text(shop2[1], "GameManager/itemGameObjectList1/ItemLevelUpBtn/LevelUpCoinText"));  // 90 × 1.08²
        Assert.Equal("升级*10", Text(shots[3], "GameManager/itemGameObjectList0/ItemLevelUpBtn/LevelUpTimesText"));
        Assert.Equal("63", Text(shots[3], "GameManager/itemGameObjectList0/ItemLevelUpBtn/LevelUpCoinText"));   // levels 2..11
        // The unrounded costs are taken off, 1000 − 4 − 4.28 − 90 − 97.2 = 804.52, with up to 20
        // more allowed.
        Assert.InRange(Number(Baijia(screen)), 1000 - 4 - 4.28 - 90 - 97.2, 1000 - 4 - 4.28 - 90 - 97.2 + 20);
    }

    [Fact]
    public void AMilestoneShowsItsTipAndDoublesTheSpeedOnce()
    {
        // unLock0 in the save opens the first shop without the guide. buyTimesTypeUpdate comes
        // first, so each press adds ten levels: 1 → 11 → 21 → 31.
        using var game = Saved(("baijia", "100000"), ("unLock0", "1"));
        string screen = Play(game, GM + "buyTimesTypeUpdate", GM + "itemLevelUpBtn 1", GM + "itemLevelUpBtn 1",
            "show GameManager/itemGameObjectList0/SpeedImgBG", GM + "itemLevelUpBtn 1", "show GameManager/itemGameObjectList0/SpeedImgBG",
            "show GameManager/canvas", "wait 4", "show GameManager/canvas");

        // speed[0] is the row at level 21; speed[1] is after the third press.
        string[] speed = screen.Split("GameManager/itemGameObjectList0/SpeedImgBG\n").Skip(1).ToArray();
        Assert.Equal("21/s", Text(speed[0], "GameManager/itemGameObjectList0/SpeedImgBG/Text"));
        Assert.Equal("62/s", Text(speed[1], "GameManager/itemGameObjectList0/SpeedImgBG/Text"));     // level 31, cycle halved at 25 once
        // canvas[0] is taken right after the level passes 25; canvas[1] follows the four-second
        // wait.
        string[] canvas = screen.Split("GameManager/canvas\n").Skip(1).ToArray();
        Assert.Equal("LV25\n光头理发店\n速度X2", Text(canvas[0], "GameManager/canvas/TargetTips(Clone)/Tips/Text"));
        Assert.DoesNotContain("TargetTips(Clone)", canvas[1]);                                         // the tip went away
    }

    [Fact]
    public void DailyCheckInAndTasksPayAndANewDayResetsThem()
    {
        using var game = Saved(("baijia", "100000"));
        string screen = Play(game, StartGuide, GM + "itemUnlockBtn 1", GM + "buyTimesTypeUpdate", GM + "itemLevelUpBtn 1",
            GM + "openDakaBtn", "show GameManager/dakaPanel", GM + "getMeiriBtn 2", GM + "getDakaBtn", "show GameManager/dakaPanel",
            "show GameManager/heikaText", "wait 1", "quit");
        // Row 1 of the daily task list. The one press of ten levels fills its 10/10, and
        // getMeiriBtn 2 claims this row.
        string task = "GameManager/dakaPanel/MiddlePanel/MeiriBG/MeiriPanel/1/";
        string[] shots = screen.Split("GameManager/dakaPanel\n").Skip(1).ToArray();
        Assert.Equal("10/10", Text(shots[0], task + "TaskRateBG/TaskRateText"));
        Assert.Equal("领取", Text(shots[0], task + "GetBtn/Text"));
        Assert.Equal("已领取", Text(shots[1], task + "GetBtn/Text"));
        // The check-in box adds 10 more only in the local hours 7–13 and 17–23, so the expected
        // count is worked out from the clock.
        int hour = DateTime.Now.Hour;
        bool boxOpen = (hour >= 7 && hour <= 13) || (hour >= 17 && hour <= 23);
        Assert.Equal(boxOpen ? "20" : "10", Text(screen, "GameManager/heikaText"));                    // task 10 (+ box 10)
        Assert.Contains("\"cardBuild\":2", File.ReadAllText(Path.Combine(game.DataDir, "GameFile.json")));  // + 1 licence

        JsonObject prefs = game.Prefs;
        // Day % 28 + 1 never equals today's day (28 gives 1, 31 gives 4), so the next run sees a
        // day other than the saved one.
        prefs["lastReDay"] = (DateTime.Now.Day % 28 + 1).ToString();
        game.Prefs = prefs;
        screen = Play(game, "wait 1.5", "show GameManager/dakaPanel");
        // On the second run of the same save, the counter back at 0 and the button claimable again
        // show that the tasks were reset.
        Assert.Equal("0/10", Text(screen, task + "TaskRateBG/TaskRateText"));
        Assert.Equal("领取", Text(screen, task + "GetBtn/Text"));
    }

    [Fact]
    public void TheFirstBaijiaRoadMilestonePaysWhenThreeShopsOpen()
    {
        using var game = Saved(("baijia", "100000"));
        string screen = Play(game, StartGuide, GM + "openBaijiaBtn", GM + "itemUnlockBtn 1", GM + "itemUnlockBtn 2",
            GM + "getBaijiaBtn", "show GameManager/baijiaPanel", GM + "itemUnlockBtn 3", "show GameManager/baijiaPanel",
            GM + "getBaijiaBtn", "show GameManager/baijiaPanel", "show GameManager/heikaText");
        // Three shows of the road panel: after two unlocks and a claim, after the third unlock,
        // and after the second claim.
        string[] shots = screen.Split("GameManager/baijiaPanel\n").Skip(1).ToArray();
        string road = "GameManager/baijiaPanel/MiddlePanel/";

        Assert.Equal("2/3", Text(shots[0], road + "BaijiaFillImgBG/Text"));                              // not yet: nothing paid
        Assert.Equal("3/3", Text(shots[1], road + "BaijiaFillImgBG/Text"));
        // After the third unlock the claim button carries the 按钮 sprite.
        Assert.Contains("GameManager/baijiaPanel/GetBtn sprite=按钮\n", shots[1]);
        Assert.Equal("到处烧钱", Text(shots[2], road + "BaijiaTitleBG/BaijiaTitleText"));
        // Only the second claim pays, 10 black cards; the claim at 2/3 paid none.
        Assert.Equal("10", Text(screen, "GameManager/heikaText"));
    }

    [Fact]
    public void AMovieIsShotAndItsResultIsPaid()
    {
        using var game = Saved(("baijia", "100000"), ("unLock0", "1"));
        // A star is picked and a name typed before startMovieBtn; the result panel is shown after
        // a 31-second wait.
        string screen = Play(game, GM + "openGameBtn", GM + "openMovieBtn", "show GameManager/gamePanel",
            GM + "selectMovieStarBtn 0", "type GameManager/selectMovieImg/MovieName 败家大片", GM + "startMovieBtn",
            "show GameManager/nowMoviePanel", "wait 31", "show GameManager/resultMoviePanel", "show GameManager/topPanel/CoinImgBG",
            GM + "sureBtn", "show GameManager/topPanel/CoinImgBG");

        // The count left for today is read from the game panel shown before the shoot starts.
        Assert.Equal("今日剩余  2次", Text(screen, "GameManager/gamePanel/StartMovieBG/Text"));
        Assert.Contains("GameManager/nowMoviePanel/NowMovieImgBG", screen);
        Assert.Equal("败家大片", Text(screen, "GameManager/resultMoviePanel/MovieTypeImg/MovieNameText"));
        double ticket = Number(Text(screen, "GameManager/resultMoviePanel/TicketImg/Text"));
        Assert.Equal("350", Text(screen, "GameManager/resultMoviePanel/PayImg/Text"));                   // (290 + 60) s of income
        string result = Text(screen, "GameManager/resultMoviePanel/ResultImg/Text");
        // The result is rich text, and the figure sits between the first '>' and the following
        // '<'.
        double profit = Number(result.Split('>')[1].Split('<')[0]);
        // Profit is the ticket sales less the 350 cost, rounded: a ticket of 1234.4 would give
        // 884.
        Assert.Equal(Math.Round(ticket - 350), profit);
        // One coin figure per CoinImgBG show, taken before and after sureBtn.
        double[] coins = screen.Split("GameManager/topPanel/CoinImgBG\n").Skip(1)
            .Select(s => Number(Text(s, "GameManager/topPanel/CoinImgBG/CoinText"))).ToArray();
        Assert.InRange(coins[1] - coins[0], profit - 1, profit + 2);                                    // the shown result, not its negative
    }

    [Fact]
    public void ARandomEventIsClaimedByAdOrTakenAsItComes()
    {
        using var game = Saved(("baijia", "100000"), ("unLock0", "1"), ("level0", "11"), ("unLock1", "1"), ("level1", "11"));
        var commands = new System.Collections.Generic.List<string>();
        // Four events in turn. Even rounds press getRandomAdd 1 and go on at once; odd rounds
        // press 2 and wait 2.2 s. Each round ends by showing helpImg and waiting 2.5 s.
        for (int i = 0; i < 4; i++)
        {
            commands.AddRange(new[] { GM + "getRandomEvent", "show GameManager/randomPanel", GM + "getRandomAdd " + (1 + i % 2),
                "wait " + (i % 2 == 1 ? "2.2" : "0"), "show GameManager/helpImg", "wait 2.5" });
        }
        string screen = Play(game, commands.ToArray());

        string[] events = screen.Split("GameManager/randomPanel\n").Skip(1).ToArray();
        Assert.Equal(4, events.Length);
        for (int i = 0; i < 4; i++)
        {
            string offer = Text(events[i], "GameManager/randomPanel/MiddlePanel/RandomAddText");
            // Whether an offer is good is read from its wording, and the ad button's text must
            // agree with it.
            bool good = offer.StartsWith("获得") || offer.Contains("提升");
            Assert.Equal(good ? "领取" : "拒绝", Text(events[i], "GameManager/randomPanel/ADBtn/Text"));
            bool taken = good == (i % 2 == 1);                                         // the ad claims a good one, the other button takes a bad one
            // Splitting at the helpImg text line leaves one piece when no help text was shown;
            // otherwise after[1] starts with that text.
            string[] after = events[i].Split("\nGameManager/helpImg/Text text=\"");
            // A taken event echoes the offer with 了 after each verb; an event not taken shows no
            // help text.
            if (!taken) Assert.Single(after);
            else Assert.Equal(offer.Replace("获得", "获得了").Replace("失去", "失去了").Replace("提升", "提升了").Replace("降低", "降低了"),
                after[1].Substring(0, after[1].IndexOf('"')));
        }
    }

    [Fact]
    public void AHaitianPartySailsRaisesPopularityAndItsCooldownIsSkippedByAd()
    {
        using var game = Saved(("baijia", "100000"), ("coin", "3000000000"), ("allCoin", "3000000000"), ("unLock0", "1"), ("level0", "10"));
        // MoveBoat.Move_Boat_Real is called directly so the boat comes now. The offer is shown 2.5
        // s later and the result 7 s after the choice.
        string screen = Play(game, GM + "openHaitianBtn", "show GameManager/haitianPanel/DownPanel",
            "call GameManager/haitianPanel/MiddlePanel MoveBoat.Move_Boat_Real", "wait 2.5", "show GameManager/haitianPanel/BlackPanel",
            GM + "sureHaitianBtn 1", "wait 7", "show GameManager/haitianPanel", GM + "closeHaitianResultBtn",
            "show GameManager/haitianPanel/MiddlePanel", GM + "returnHaitianCDBtn", "wait 3.5", "show GameManager/haitianPanel/MiddlePanel");
        string panel = "GameManager/haitianPanel/";

        Assert.Contains(panel + "DownPanel/SureBtn\n", screen);
        Assert.Contains(panel + "BlackPanel/ADPanel\n", screen);                                        // the boat brought the party offer
        Assert.Equal("强啊！海天盛筵盛况空前！赚钱速度飙升4倍！", Text(screen, panel + "BlackPanel/ResultPanel/HelpImg/Text"));
        Assert.Equal("当前人气值：5", Text(screen, panel + "BlackPanel/ResultPanel/NowRenqiText"));     // 1 + 1 + 3 (3 亿 / 1 亿)
        Assert.Equal("当前盈利\n<color=red>50/秒</color>", Text(screen, panel + "DownPanel/NowCoinText", true));  // 10/s × 5
        // One piece per MiddlePanel show: [^2] follows closeHaitianResultBtn, and [^1] comes 3.5 s
        // after returnHaitianCDBtn.
        string[] middle = screen.Split(panel + "MiddlePanel\n").Skip(1).ToArray();
        Assert.Contains(panel + "MiddlePanel/TimeBG\n", middle[^2]);                                    // the cooldown runs
        Assert.DoesNotContain(panel + "MiddlePanel/TimeBG\n", middle[^1]);                              // skipped by the ad
    }

    [Fact]
    public void TheRankListTitleAndPlayerPanelFollowTheMoneyEarned()
    {
        using var game = Saved(("coin", "2000000"), ("allCoin", "2000000"), ("baijia", "2000000"));
        // rankMoreBtn 26 opens the 26th row's detail, whose claim button is then clicked.
        // changeNameBtn is pressed once to open the name panel and again after the name is typed.
        string screen = Play(game, "wait 1.2", "show GameManager/canvas/UpTitle", "show GameManager/topPanel", GM + "openRankBtn",
            GM + "rankMoreBtn 26", "click GameManager/rankPanel/MiddlePanel/RankPanel/rankInformationImgPrefab(Clone)/GoodImgBG/GetBtn",
            "show GameManager/rankPanel/MiddlePanel/RankPanel", GM + "openPlayerBtn", GM + "changeNameBtn",
            "type GameManager/playerPanel/ChangeNamePanel/ChangeNameImg/ChangeName 阔少", GM + "changeNameBtn",
            "show GameManager/playerPanel", "wait 1", "quit");
        string rows = "GameManager/rankPanel/MiddlePanel/RankPanel/";

        Assert.Equal("小有名气", Text(screen, "GameManager/canvas/UpTitle/TitleNameText"));
        Assert.Equal("小有名气", Text(screen, "GameManager/topPanel/TitleImg/Text"));
        Assert.Equal("25", Text(screen, "GameManager/topPanel/RankImg/Text"));                          // passed the 26th's 100 万
        Assert.Equal("孔方兄", Text(screen, rows + "25/NameText"));
        Assert.Equal("金算盘", Text(screen, rows + "rankInformationImgPrefab(Clone)/GoodImgBG/GoodNameBG/Text"));
        Assert.Contains(rows + "rankInformationImgPrefab(Clone)/GoodImgBG/GetBtn/GetImg\n", screen);    // the loot is claimed
        Assert.Equal("阔少", Text(screen, "GameManager/playerPanel/NameImg/Text"));
        Assert.Equal("25", Text(screen, "GameManager/playerPanel/InformationImg/RankText/Text"));
        // After quit the saved prefs hold isGet25 as "1".
        Assert.Equal("1", (string)game.Prefs["isGet25"]);
    }

    [Fact]
    public void AnInvestmentDoublesAShopsProfit()
    {
        using var game = Saved(("baijia", "5000"), ("coin", "5000"), ("allCoin", "5000"), ("unLock0", "1"));
        // Offer 2 is pressed first, while it costs more than the 5000 held, and then offer 1.
        string screen = Play(game, GM + "openInvestBtn", "show GameManager/investGameObjectList0", GM + "sureInvestBtn 2",
            GM + "sureInvestBtn 1", "show GameManager/investGameObjectList0", "show GameManager/itemGameObjectList0/SpeedImgBG",
            "show GameManager/topPanel/BaijiaText");
        // slot[0] is the panel before any purchase and slot[1] after it.
        string[] slot = screen.Split("GameManager/investGameObjectList0\n").Skip(1).ToArray();

        Assert.Equal("光头理发店利润*2", Text(slot[0], "GameManager/investGameObjectList0/InformationgText"));
        Assert.Contains("InvestBtn sprite=投资按钮亮", slot[0]);
        Assert.Equal("榴莲味香水店利润*2", Text(slot[1], "GameManager/investGameObjectList0/InformationgText"));  // the next offer moves up
        // The first shop's 1/s at level 1 doubles to 2/s.
        Assert.Equal("2/s", Text(screen, "GameManager/itemGameObjectList0/SpeedImgBG/Text"));
        Assert.InRange(Number(Baijia(screen)), 4000, 4005);                                            // 1 万 was too dear: only 1000 spent
    }

    [Fact]
    public void ExpandingSpendsBlackCardsOnHoursOfIncomeOrAPermanentMultiplier()
    {
        using var game = Saved(("baijia", "100000"), ("heika", "1000"), ("unLock0", "1"), ("level0", "10"));
        string screen = Play(game, GM + "openExpandBtn", GM + "expandBtn 1", "show Canvas/TipsCanvas", "show GameManager/topPanel/CoinImgBG",
            GM + "expandBtn 4", GM + "expandBtn 6", "show Canvas/TipsCanvas", "show GameManager/expandPanel",
            "show GameManager/itemGameObjectList0/SpeedImgBG", "show GameManager/heikaText");

        // 21600 s at the level-10 shop's 10/s is 216000, shown as 21.60万.
        Assert.Contains("text=\"获得收益+21.60万\"", screen);                                             // 6 h of 10/s
        Assert.True(Number(Text(screen, "GameManager/topPanel/CoinImgBG/CoinText")) >= 216000);
        // expandBtn 1 and 4 together take 620 of the 1000 black cards, leaving 380, too few for
        // expandBtn 6.
        Assert.Contains("text=\"黑卡不够\"", screen);                                                     // 1500 wanted, 380 left
        Assert.Equal("当前效果：全公司收益*3", Text(screen, "GameManager/expandPanel/TopPanel/HelpImg/Text"));
        // 10/s at level 10 times the multiplier of 3.
        Assert.Equal("30/s", Text(screen, "GameManager/itemGameObjectList0/SpeedImgBG/Text"));
        Assert.Equal("380", Text(screen, "GameManager/heikaText"));
    }

    [Fact]
    public void AWatchedAdGivesBlackCardsAndAFailedOneNothing()
    {
        using var game = new Game();
        // The same script runs twice on one save: open the panel, watch an ad, wait 3.5 s and show
        // the counts.
        string[] watch = { "call SetMusic/Canvas/GainBlackCard GainBlackCardAddKey.OpenBlackCardPanel", "show Canvas/heikaAddText",
            "call SetMusic/Canvas/GainBlackCard GainBlackCardAddKey.WatchAdGainBlackCard", "wait 3.5", "show Canvas/heikaAddText",
            "show GameManager/heikaText", "show GameManager/topPanel/GetHeikaImg" };
        string screen = Play(game, watch);
        Assert.Contains("text=\"今日剩余次数：5\"", screen);
        Assert.Equal("今日剩余次数：4", Text(screen, "Canvas/heikaAddText", true));
        Assert.Equal("10", Text(screen, "GameManager/heikaText"));
        Assert.Equal("广告黑卡\n4/5", Text(screen, "GameManager/topPanel/GetHeikaImg/Text"));

        // Environment reaches only the following runs. With the ad failing to load, the 10 cards
        // kept from the first run stay at 10 and the count does not drop to 3.
        game.Environment["AD_NETWORK_FAIL"] = "load";
        screen = Play(game, watch);
        Assert.Equal("10", Text(screen, "GameManager/heikaText"));
        Assert.DoesNotContain("今日剩余次数：3", screen);
    }

    [Fact]
    public void TheGuideTalksTheNewPlayerThroughTheFirstShopAndTheTopBar()
    {
        using var game = new Game();
        // StartGuide opens the talk, and eight clicks bring it to the line that waits for the
        // first unlock.
        var commands = new System.Collections.Generic.List<string> { StartGuide };
        for (int i = 0; i < 8; i++) commands.AddRange(new[] { "click NoviceGuide/UI_TalkButton", "wait 0.5" });
        commands.AddRange(new[] { "show NoviceGuide/parentTalk", "show NoviceGuide/UI_TalkButton", GM + "itemUnlockBtn 1", "wait 0.5",
            "show NoviceGuide/parentTalk", "click NoviceGuide/UI_TalkButton", "wait 0.5" });
        // Four level ups of the first shop come before its speech bubble is shown; seven more
        // clicks then run the talk to its end.
        for (int i = 0; i < 4; i++) commands.Add(GM + "itemLevelUpBtn 1");
        commands.Add("show NoviceGuide/parentTalk/PeopleImage");
        for (int i = 0; i < 7; i++) commands.AddRange(new[] { "wait 0.5", "click NoviceGuide/UI_TalkButton" });
        commands.AddRange(new[] { "wait 0.5", "show NoviceGuide", "quit" });
        string screen = Play(game, commands.ToArray());
        // talks[0] is taken before the unlock and talks[1] after it.
        string[] talks = screen.Split("NoviceGuide/parentTalk\n").Skip(1).ToArray();

        Assert.Equal("现在解锁你的第一个不靠谱产业吧！", Text(talks[0], "NoviceGuide/parentTalk/PangbaiTalkCase/Text"));
        Assert.DoesNotContain("NoviceGuide/UI_TalkButton [button]", talks[0]);                           // waits for the unlock
        Assert.Equal("只需要放着不管就可以替你赚钱啦，很方便吧~", Text(talks[1], "NoviceGuide/parentTalk/PangbaiTalkCase/Text"));
        Assert.Equal("对了。这个我知道是被我烧掉的钱数。", Text(screen, "NoviceGuide/parentTalk/PeopleImage/PeopleTalkCase/Text"));
        // Only the text from the last NoviceGuide show on is checked, which comes after the final
        // click.
        string end = screen.Substring(screen.LastIndexOf("NoviceGuide\n", StringComparison.Ordinal));
        Assert.DoesNotContain("NoviceGuide/parentTalk/", end);                                           // the talk is over
        // The save written at quit marks the first two guide steps as done.
        Assert.Contains("\"guidianceBoolArr\":[true,true,", File.ReadAllText(Path.Combine(game.DataDir, "GameFile.json")));
    }

    [Fact]
    public void TheAirdropFliesInAndPaysSecondsOfIncome()
    {
        // Both prefs here are ints, so Saved stores them as JSON numbers.
        using var game = Saved(("shopflg", 1), ("shop_ID1IsLock", 0));                                  // a shop of 1.00/s
        // After 31 s an airdrop is up. Both flyers are clicked because either one may be the one
        // shown.
        string screen = Play(game, "wait 31", "show Canvas/flyMoneyObj", "show Canvas/TopPanel/BaijiaText",
            "click Canvas/flyMoneyObj/FlyMoneyObjMore", "click Canvas/flyMoneyObj/FlyMoneyObjLittle", "wait 2.5",
            "show Canvas/flyMoneyObj", "show Canvas/TopPanel/BaijiaText");
        string[] air = screen.Split("Canvas/flyMoneyObj\n").Skip(1).ToArray();

        // The flyer checked is whichever one the first show lists as a button.
        string flyer = air[0].Contains("FlyMoneyObjMore [button]") ? "FlyMoneyObjMore" : "FlyMoneyObjLittle";
        double amount = Number(Text(air[0], "Canvas/flyMoneyObj/" + flyer + "/0"));
        Assert.Equal(flyer == "FlyMoneyObjMore" ? 300 : 60, amount);                                     // big by ad: 300 s, little: 60 s
        Assert.DoesNotContain("Canvas/flyMoneyObj/" + flyer + " ", air[1]);
        Assert.DoesNotContain("Canvas/flyMoneyObj/" + flyer + "\n", air[1]);                             // caught
        // Each top-bar BaijiaText line is read as the text between its first two quotes. The first
        // two shows bracket the catch, allowing 5 more for income during the wait.
        double[] money = screen.Split('\n').Where(l => l.StartsWith("Canvas/TopPanel/BaijiaText")).Select(l => Number(l.Split('"')[1])).ToArray();
        Assert.InRange(money[1] - money[0], amount, amount + 5);
    }

    [Fact]
    public void TheSceneButtonsPlayTheirSoundsAndReachGameManager()
    {
        using var game = Saved(("baijia", "1000"));
        // The clicks go through the scene's own buttons and the wiring that carries them to
        // GameManager: an unlock and two level ups leave the first shop at level 3.
        string screen = Play(game, StartGuide, "click SetMusic/Canvas/TopPanel/HeadImg",
            "click " + Item1 + "/UnLockImgBG/UnLockBtn", "click " + Item1 + "/ItemLevelUpBtn", "click " + Item1 + "/ItemLevelUpBtn",
            "click SetMusic/Canvas/DakaPanel/MiddlePanel/DakaImg/GetBtn", "show GameManager/itemGameObjectList0/LevelText");

        Assert.Equal("LV  3", Text(screen, "GameManager/itemGameObjectList0/LevelText"));
    }
}
