/*
 * Tests the timed rewards on a save that looks like a long play, with shops 1 and 2 earning 21/s,
 * so each reward can be checked as seconds of that income. PlayedGame writes the save before the
 * first run, and Save edits it between runs. SecondsFromNow writes saved times relative to the
 * real clock at the moment of the call. Runs insert Mark shows so that Parts can cut one run's
 * screen into pieces. TaskRow, Wan and Shows then pick rows, amounts and nodes out of that text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

// The timed rewards: daily tasks, the baijia road, offline earnings, double speed, SUP (撒币), the black-card bag,
// expand, the airdrop and the random events, each driven from the main screen of a started game.
public class TimedRewardsTests
{
    private const string Task = "Canvas/TaskPanel(Clone)";
    private const string Tips = "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText";
    private const string Random = "Canvas/RandomPanel(Clone)";

    /// <summary>A show that marks where the next part of a run's screen begins.</summary>
    private const string Mark = "show Canvas/TopPanel/TitleText";

    /// <summary>
    /// A game as a long play leaves it: every tutorial done, shops 1 and 2 open at level 1
    /// (1 per 1 s cycle + 60 per 3 s cycle: 21/s of income), with the given save entries changed.
    /// </summary>
    private static Game PlayedGame(params (string key, JsonNode value)[] changes)
    {
        // The data directory is created here so the save can be written before the game's first
        // run.
        var game = new Game();
        Directory.CreateDirectory(game.DataDir);
        var prefs = new JsonObject { ["shopflg"] = 1 };
        // Tutorial steps 1–6, 8 and 9 are marked done, and step 7 is left unset.
        foreach (int step in new[] { 1, 2, 3, 4, 5, 6, 8, 9 }) prefs["新手教程-" + step] = 1;
        foreach (int shop in new[] { 1, 2 })
        {
            // IsLock 0 opens a shop. Tests pass IsLock 1 for both shops when they need no income.
            prefs["shop_ID" + shop + "IsLock"] = 0;
            prefs["shop_ID" + shop + "Level"] = 1;
        }
        // Changes are applied last and override the defaults above; for example, ("新手教程-8", 0)
        // reopens that tutorial step.
        foreach (var (key, value) in changes) prefs[key] = value;
        game.Prefs = prefs;
        return game;
    }

    private static void Save(Game game, params (string key, JsonNode value)[] changes)
    {
        // Only the named keys change. The rest stay as the last run saved them.
        JsonObject prefs = game.Prefs;
        foreach (var (key, value) in changes) prefs[key] = value;
        game.Prefs = prefs;
    }

    /// <summary>A saved time, as the game saves it: seconds since 1970 as a string.</summary>
    private static JsonNode SecondsFromNow(long seconds) => (DateTimeOffset.Now.ToUnixTimeSeconds() + seconds).ToString();

    /// <summary>The path of the task row whose name is shown as the given text.</summary>
    private static string TaskRow(string screen, string name)
    {
        // First throws if no row shows that name. For a line such as X/TaskNameText text="疯狂撒币",
        // the result is X, the row's own path.
        string line = screen.Split('\n').First(l => l.EndsWith("/TaskNameText text=\"" + name + "\""));
        return line.Substring(0, line.IndexOf("/TaskNameText"));
    }

    /// <summary>The parts of a run's screen between the marks.</summary>
    private static string[] Parts(string screen) => Regex.Split(screen, "^Canvas/TopPanel/TitleText .*\n", RegexOptions.Multiline);

    /// <summary>An amount shown in 万.</summary>
    private static double Wan(string shown) => double.Parse(shown.TrimEnd('万'), System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Matches only the node's own line, either bare or followed by its attributes. A child line
    /// such as path + "/Text" does not count.
    /// </summary>
    private static bool Shows(string screen, string path) => screen.Split('\n').Any(l => l == path || l.StartsWith(path + " "));

    [Fact]
    public void ATaskDoneIsClaimedForBlackCardsAndALicence()
    {
        // no shop open: no income updates that would move the rows between the show and the tap;
        // the party task can be claimed, and a later task still shows its own count
        using var game = PlayedGame(("shop_ID1IsLock", 1), ("shop_ID2IsLock", 1), ("Task_HaitianNumber", 1), ("Task_AllLevl", 27));
        // The first grid show comes before the SUP, so the 疯狂撒币 row reads 0/1. The grid shown
        // after the mark reads done.
        string[] parts = Parts(game.Play(
            "click Canvas/TopPanel/TaskButton",
            "show " + Task + "/GridLayoutGroup",
            "click " + Task + "/CloseButton",
            "click Canvas/TopPanel/SupButton",
            "click Canvas/SUPPanel/LookVideoButton",
            "click Canvas/SUPPanel/CloseButton",
            "click Canvas/TopPanel/TaskButton",
            Mark,
            "show " + Task + "/GridLayoutGroup",
            "quit"));
        Assert.Equal("0/1", Game.TextOf(parts[0], TaskRow(parts[0], "疯狂撒币") + "/TaskRateText"));
        Assert.Equal("27/30", Game.TextOf(parts[0], TaskRow(parts[0], "今日累计升级30级") + "/TaskRateText"));
        // The row path is taken from the second part. The claim in the next run relies on that
        // path still naming the same row.
        string row = TaskRow(parts[1], "疯狂撒币");
        Assert.Equal("已完成", Game.TextOf(parts[1], row + "/TaskRateText"));

        // a new run opens the tasks as the last one did, so the row has the same path
        string screen = game.Play(
            "click Canvas/TopPanel/TaskButton",
            "click " + row + "/GetButton",
            "show " + Tips,
            "show Canvas/TopPanel/HeiKaText",
            "quit");
        Assert.Equal("黑卡+10 许可证+1", Game.TextOf(screen, Tips));
        Assert.Equal("10", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        // The claim also adds one licence and records the task as 4 in the received list.
        Assert.Equal(1, (int)game.Prefs["LicenseNumber"]);
        Assert.Equal("4", (string)game.Prefs["task_AlreadyReceiveTaskList"]);
    }

    [Fact]
    public void TheBaijiaRoadOpensFromTheTasksAndPaysAReachedMilestoneOnly()
    {
        using var game = PlayedGame();
        // The default rank 26 does not reach the first milestone, so the claim is refused with a
        // toast.
        string screen = game.Play(
            "click Canvas/TopPanel/TaskButton",
            "click " + Task + "/BaijiazhiluButton",
            "click Canvas/BaijiaRoadPanel/GetButton",
            "show " + Tips,
            "quit");
        Assert.Equal("条件不足，还需努力败家！", Game.TextOf(screen, Tips));

        // Rank 25 reaches the milestone: the tasks panel shows its red point, and the claim pays
        // 30 black cards from 0.
        Save(game, ("ranking", "25"));
        screen = game.Play(
            "click Canvas/TopPanel/TaskButton",
            "show " + Task + "/BaijiazhiluButtonRedPointImage",
            "click " + Task + "/BaijiazhiluButton",
            "show " + Task,
            "show Canvas/BaijiaRoadPanel",
            "click Canvas/BaijiaRoadPanel/GetButton",
            "show Canvas/TopPanel/HeiKaText",
            "quit");
        Assert.True(Shows(screen, Task + "/BaijiazhiluButtonRedPointImage"));
        Assert.False(Shows(screen, Task), "the baijia road closes the tasks");
        Assert.Equal("日赚万亿", Game.TextOf(screen, "Canvas/BaijiaRoadPanel/TitleText"));
        Assert.Equal("已完成", Game.TextOf(screen, "Canvas/BaijiaRoadPanel/ValueText"));
        Assert.Equal("30", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        // The milestone is saved under its own key with the value 1.
        Assert.Equal(1, (int)game.Prefs["败家之路-1日赚万亿"]);
    }

    [Fact]
    public void OfflineEarningsAreClaimedAndDoubledByAnAd()
    {
        // two hours away at 21/s: 15.12万, and a little more for the seconds the game takes to start
        const string amount = "Canvas/OffLineMoneyPanel(Clone)/BaijiaText";
        // LastOffLineTime is two hours back, so the panel is open after a second. Closing it pays
        // the shown amount and echoes it in the tip.
        using var game = PlayedGame(("LastOffLineTime", SecondsFromNow(-7200)));
        string screen = game.Play(
            "wait 1",
            "show " + amount,
            "click Canvas/OffLineMoneyPanel(Clone)/CloseButton",
            "show " + Tips,
            "quit");
        string shown = Game.TextOf(screen, amount);
        // The upper bound 15.14万 leaves room for about 9 s of start-up at 21/s (200 / 21).
        Assert.InRange(Wan(shown), 15.12, 15.14);
        Assert.Equal("获得离线收益：" + shown, Game.TextOf(screen, Tips));

        // The time away is written again so the second run also starts two hours after it.
        Save(game, ("LastOffLineTime", SecondsFromNow(-7200)));
        screen = game.Play(
            "wait 1",
            "show " + amount,
            "click Canvas/OffLineMoneyPanel(Clone)/DoubleGetButton",
            "wait 2",
            "show " + Tips,
            "show Canvas/OffLineMoneyPanel(Clone)",
            "quit");
        string tip = Game.TextOf(screen, Tips);
        double doubled = 2 * Wan(Game.TextOf(screen, amount));
        Assert.StartsWith("获得离线收益：", tip);
        // Substring(7) drops the seven characters of 获得离线收益：. The 0.01万 tolerance covers rounding
        // the doubled amount.
        Assert.InRange(Wan(tip.Substring(7)), doubled - 0.01, doubled + 0.01);
        Assert.False(Shows(screen, "Canvas/OffLineMoneyPanel(Clone)"));
        // One doubled claim counts once toward the offline-double task.
        Assert.Equal(1, (int)game.Prefs["Task_OffLineDoubleMoneyTimes"]);
    }

    [Fact]
    public void DoubleSpeedDoublesTheIncomeUntilItEnds()
    {
        using var game = PlayedGame();
        string screen = game.Play(
            "click Canvas/TopPanel/DoubleButton",
            "click Canvas/DoubleSpeedPanel/DoubleSpeedButton",
            "wait 2.5",
            "show Canvas/TopPanel",
            "quit");
        // 21/s doubled is 42/s, and the two-hour timer has run for about 2.5 s.
        Assert.Equal("42.00/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
        Assert.StartsWith("01:59:5", Game.TextOf(screen, "Canvas/TopPanel/DoubleTimeText"));

        // the end comes by the real clock: a run that starts before it and goes on after it
        Save(game, ("DoubleSpeedEndDateTime", SecondsFromNow(5)));
        // sleep 6 outlasts the 5 s left on the saved end, and the wait after it gives the game
        // time to act on the end.
        screen = game.Play(
            "wait 1",
            "show Canvas/TopPanel/PerScondsText",
            "sleep 6",
            "wait 2",
            Mark,
            "show Canvas/TopPanel/PerScondsText",
            "quit");
        // still doubled at the start; the end recalculates without the double
        Assert.Equal("42.00/s", Game.TextOf(Parts(screen)[0], "Canvas/TopPanel/PerScondsText"));
        Assert.Equal("21.00/s", Game.TextOf(Parts(screen)[1], "Canvas/TopPanel/PerScondsText"));

        // a cycle that a speed-up cut to the one-second floor comes back from the table's 3 s
        Save(game, ("shop_ID2CycleTime", "1"));
        // With the saved cycle at 1 s, shop 2 would give 1 + 60/s. Reading 21.00/s shows shop 2 is
        // back at 60 per 3 s.
        Assert.Equal("21.00/s", Game.TextOf(game.Play("show Canvas/TopPanel/PerScondsText", "quit"), "Canvas/TopPanel/PerScondsText"));
    }

    [Fact]
    public void SupIsFirstFreeThenCoolsDownAndBlackCardsSkipTheCooldown()
    {
        // 50 black cards is enough for one 30-card skip but not two.
        using var game = PlayedGame(("heiKaNumber", "50"));
        string[] parts = Parts(game.Play(
            "click Canvas/TopPanel/SupButton",
            "click Canvas/SUPPanel/LookVideoButton",
            "show " + Tips,
            "show Canvas/TopPanel/BaijiaText",
            "wait 1",
            "show Canvas/SUPPanel",
            Mark,
            "click Canvas/SUPPanel/HeiKaButton",
            "show Canvas/TopPanel/HeiKaText",
            "show Canvas/SUPPanel",
            Mark,
            "click Canvas/SUPPanel/LookVideoButton",
            "wait 3",
            "show Canvas/SUPPanel/TimeText",
            "click Canvas/SUPPanel/HeiKaButton",
            "show " + Tips,
            "show Canvas/TopPanel/HeiKaText",
            "quit"));
        // the free one: an hour of income, then three hours to wait or 30 black cards
        Assert.Equal("获得败家币：7.56万  获得建筑许可证+1", Game.TextOf(parts[0], Tips));
        // 3600 s × 21 = 7.56万 is added to a save that had almost nothing. The upper bound allows a
        // few more seconds of income.
        Assert.InRange(Wan(Game.TextOf(parts[0], "Canvas/TopPanel/BaijiaText")), 7.56, 7.6);
        Assert.Equal("03:00:00", Game.TextOf(parts[0], "Canvas/SUPPanel/TimeText"));
        // Three hours at one card per 6 minutes: 180 / 6 = 30.
        Assert.Equal("30", Game.TextOf(parts[0], "Canvas/SUPPanel/HeikaNumText"));
        // the black cards skip the wait
        Assert.Equal("20", Game.TextOf(parts[1], "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("疯狂撒币立即获取", Game.TextOf(parts[1], "Canvas/SUPPanel/DescText"));
        Assert.True(Shows(parts[1], "Canvas/SUPPanel/LookVideoButton"));
        // the next one is by ad; then 20 black cards are not enough to skip
        Assert.Equal("03:00:00", Game.TextOf(parts[2], "Canvas/SUPPanel/TimeText"));
        // 20 is below the 30-card cost, so the skip is refused and the count stays at 20.
        Assert.Equal("黑卡不足", Game.TextOf(parts[2], Tips));
        Assert.Equal("20", Game.TextOf(parts[2], "Canvas/TopPanel/HeiKaText"));
        // Two SUPs were taken, the free one and the ad one, and the second left the panel on
        // cooldown.
        Assert.Equal(2, (int)game.Prefs["Task_SUPTimes"]);
        Assert.Equal(1, (int)game.Prefs["SUPPanel_IsOnCD"]);
    }

    [Fact]
    public void TheSupTutorialOnARestartedSavePlaysToItsFreeSup()
    {
        // Only tutorial step 8 is reopened; the rest of the save is played.
        using var game = PlayedGame(("新手教程-8", 0));
        string screen = game.Play(
            "click Canvas/TopPanel/SupButton",
            "show Canvas/TutorialPanel/TalkText",
            "click Canvas/TutorialPanel/TalkButton", "click Canvas/TutorialPanel/TalkButton", "click Canvas/TutorialPanel/TalkButton",
            // the tutorial's cooldown is skipped for free, then the free SUP
            "click Canvas/SUPPanel/HeiKaButton", "click Canvas/SUPPanel/LookVideoButton",
            "show Canvas/TutorialPanel/TalkText",
            "click Canvas/TutorialPanel/TalkButton",
            "show Canvas/TopPanel/BaijiaText", "quit");

        // The first TalkText show comes right after the SUP button opens the tutorial.
        Assert.Equal("这里可以<color=red>撒币</color>，一次就能撒出一小时的收益！", Game.TextOf(screen, "Canvas/TutorialPanel/TalkText"));
        // the free SUP moves the tutorial on to its last line
        Assert.Contains("Canvas/TutorialPanel/TalkText text=\"好好享受撒钱的快乐吧！\"", screen);
        Assert.InRange(Wan(Game.TextOf(screen, "Canvas/TopPanel/BaijiaText")), 7.56, 7.6);
        // The step is saved as done once its last line is clicked.
        Assert.Equal(1, (int)game.Prefs["新手教程-8"]);
    }

    [Fact]
    public void TheBlackCardBagPaysOnceADayByAnAd()
    {
        using var game = PlayedGame();
        string screen = game.Play(
            "click Canvas/TopPanel/BlackCardAdd",
            "show Canvas/BlackCardPanel",
            "click Canvas/BlackCardPanel/Button",
            "wait 2",
            "show " + Tips,
            "show Canvas/TopPanel/HeiKaText",
            "click Canvas/TopPanel/BlackCardAdd",
            "show Canvas/BlackCardPanel",
            "quit");
        // bag[1] is the first show, before the ad, and bag[2] is the show after reopening.
        string[] bag = screen.Split("Canvas/BlackCardPanel\n");
        Assert.DoesNotContain("Canvas/BlackCardPanel/UnButton", bag[1]);                    // not yet taken today
        string tip = Game.TextOf(screen, Tips);
        Assert.StartsWith("获得黑卡：", tip);
        int cards = int.Parse(tip.Substring("获得黑卡：".Length));
        // The amount is random, so the test only bounds it to 20–99 and checks the top bar shows
        // exactly that many, starting from 0.
        Assert.InRange(cards, 20, 99);
        Assert.Equal(cards.ToString(), Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        Assert.Contains("Canvas/BlackCardPanel/UnButton", bag[2]);                           // taken: shown so on reopening
        // The new-day test expects this entry to return to 0.
        Assert.Equal(1, (int)game.Prefs["BlackCardTime"]);
    }

    [Fact]
    public void ExpandTradesBlackCardsForIncomeAndRefusesWithoutEnough()
    {
        // 720 = 120 + 500 + 100: the first two expands leave 100, which is short of a second 500.
        using var game = PlayedGame(("heiKaNumber", "720"));
        string[] parts = Parts(game.Play(
            "click Canvas/TopPanel/KuoZhangButton",
            "click Canvas/ExpandPanel/ExpandButton1",
            "show " + Tips,
            "show Canvas/AddMoney(Clone)",
            "show Canvas/CoinAn",
            "wait 2",
            Mark,
            "click Canvas/ExpandPanel/ExpandButton4",
            "show " + Tips,
            "show Canvas/ExpandPanel/HelpText",
            "show Canvas/TopPanel/PerScondsText",
            "show Canvas/TopPanel/HeiKaText",
            "wait 2",
            "click Canvas/ExpandPanel/ExpandButton4",
            Mark,
            "show " + Tips,
            "show Canvas/ExpandPanel/HeikaTextExpand",
            "quit"));
        // 120 black cards: six hours of 21/s, with the add-money and the coin effects
        Assert.Equal("获得败家币：45.36万", Game.TextOf(parts[0], Tips));
        Assert.True(Shows(parts[0], "Canvas/AddMoney(Clone)") && Shows(parts[0], "Canvas/CoinAn"));
        // 500: the income × 3 for good (the expand buffer goes from 1 to 4)
        Assert.Equal("全公司收益 × 3", Game.TextOf(parts[1], Tips));
        Assert.Equal("当前效果：全公司收益永久 × 4.00", Game.TextOf(parts[1], "Canvas/ExpandPanel/HelpText"));
        // 21 × 4 = 84 with the buffer at 4.
        Assert.Equal("84.00/s", Game.TextOf(parts[1], "Canvas/TopPanel/PerScondsText"));
        Assert.Equal("100", Game.TextOf(parts[1], "Canvas/TopPanel/HeiKaText"));
        // The refusal leaves the panel still showing 100 cards.
        Assert.Equal("黑卡不足", Game.TextOf(parts[2], Tips));
        Assert.Equal("100", Game.TextOf(parts[2], "Canvas/ExpandPanel/HeikaTextExpand"));
    }

    [Fact]
    public void ALittleAirdropIsCaughtForHalfAMinuteOfIncome()
    {
        using var game = PlayedGame();
        // After 35 s the little airdrop is on screen, worth 30 s of income: 30 × 21 = 630.00.
        string screen = game.Play(
            "wait 35",
            "show Canvas/FlyMoneyPanel(Clone)/LittleButton",
            "click Canvas/FlyMoneyPanel(Clone)/LittleButton",
            "show " + Tips,
            "quit");
        Assert.Equal("630.00", Game.TextOf(screen, "Canvas/FlyMoneyPanel(Clone)/LittleButton/0"));
        Assert.Equal("获得收益：630.00", Game.TextOf(screen, Tips));
    }

    [Fact]
    public void ARandomEventIsClaimedByAnAdOrRefusedAtItsCost()
    {
        // which event comes is random: each run claims one event and refuses the next, until a good one was
        // claimed and a bad one refused
        using var game = PlayedGame();
        // Runs continue until both cases have been seen, up to 12 runs.
        bool claimed = false, refused = false;
        for (int run = 0; run < 12 && !(claimed && refused); run++)
        {
            // wait 182 brings the first event and wait 301 the next. parts[0] holds the first
            // event and its tip, parts[1] the second event, and parts[2] what follows the close.
            string[] parts = Parts(game.Play(
                "wait 182",
                "show " + Random,
                "click " + Random + "/ReceiveButton",
                "wait 2",
                "show " + Tips,
                Mark,
                "wait 301",
                "show " + Random,
                "click " + Random + "/CloseButton",
                Mark,
                "show " + Tips,
                "show " + Random,
                "quit"));
            string first = parts[0], second = parts[1], afterClose = parts[2];

            string desc = Game.TextOf(first, Random + "/EventDescText");
            string tip = Game.TextOf(first, Tips);
            // 领取 marks a good event, and claiming it echoes its description, with 获得败家币 rewritten
            // as 败家币增加; Substring(5) drops those five characters. Any other button text is a bad
            // event, which the claim avoids.
            if (Game.TextOf(first, Random + "/ReciveButtonText") == "领取")
            {
                Assert.Equal(desc.StartsWith("获得败家币") ? "败家币增加" + desc.Substring(5) : desc, tip);
                claimed = true;
            }
            else
            {
                Assert.Equal("已经避免" + desc, tip);
            }

            desc = Game.TextOf(second, Random + "/EventDescText");
            Assert.False(Shows(afterClose, Random), "the event closes");
            // 拒绝 marks a bad event. Closing it applies its cost, and the tip rewrites 失去败家币 as
            // 败家币减少.
            if (Game.TextOf(second, Random + "/ReciveButtonText") == "拒绝")
            {
                Assert.Equal(desc.StartsWith("失去败家币") ? "败家币减少" + desc.Substring(5) : desc, Game.TextOf(afterClose, Tips));
                refused = true;
            }
            else
            {
                Assert.False(Shows(afterClose, Tips), "closing a good event gives nothing");
            }
        }
        // Fails if 12 runs never produced both a claimed good event and a refused bad one.
        Assert.True(claimed && refused);
    }

    [Fact]
    public void ANewDayResetsTheTasksOnce()
    {
        // The day tag is a day old, yesterday's SUP task is claimed, one SUP is counted and the
        // bag is taken. Both shops are shut so the rows stay put.
        using var game = PlayedGame(
            ("shop_ID1IsLock", 1), ("shop_ID2IsLock", 1),
            ("taskPanel_tagDataTime", SecondsFromNow(-86400)),
            ("task_AlreadyReceiveTaskList", "4"),
            ("Task_SUPTimes", 1),
            ("BlackCardTime", 1));
        // yesterday's claimed SUP task is open again; today's SUP stays counted seconds after the day changed
        string screen = game.Play(
            "wait 2",
            "click Canvas/TopPanel/SupButton",
            "click Canvas/SUPPanel/LookVideoButton",
            "click Canvas/SUPPanel/CloseButton",
            "wait 3",
            "click Canvas/TopPanel/TaskButton",
            "show " + Task + "/GridLayoutGroup",
            "quit");
        string row = TaskRow(screen, "疯狂撒币");
        // The count is 1, not 2: yesterday's SUP was cleared and the SUP in this run was counted.
        Assert.Equal("已完成", Game.TextOf(screen, row + "/TaskRateText"));
        Assert.Equal(1, (int)game.Prefs["Task_SUPTimes"]);
        // The new day empties the received list and reopens the bag.
        Assert.Equal("", (string)game.Prefs["task_AlreadyReceiveTaskList"]);
        Assert.Equal(0, (int)game.Prefs["BlackCardTime"]);

        // Claiming again pays 10 black cards from 0 and records 4 once more.
        screen = game.Play(
            "click Canvas/TopPanel/TaskButton",
            "click " + row + "/GetButton",
            "show Canvas/TopPanel/HeiKaText",
            "quit");
        Assert.Equal("10", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("4", (string)game.Prefs["task_AlreadyReceiveTaskList"]);
    }

    [Fact]
    public void OfflineEarningsWaitForAMinuteAwayAndSomeIncome()
    {
        const string panel = "Canvas/OffLineMoneyPanel(Clone)";
        using var game = PlayedGame(("LastOffLineTime", SecondsFromNow(-50)));
        // 50 s away is less than a minute, so no panel.
        Assert.False(Shows(game.Play("wait 1", "show Canvas", "quit"), panel));

        Save(game, ("LastOffLineTime", SecondsFromNow(-70)));
        // 70 s away is over a minute, so the panel opens.
        Assert.True(Shows(game.Play("wait 1", "show Canvas", "quit"), panel));

        // Two hours away but with both shops shut, so there is no income and no panel.
        Save(game, ("LastOffLineTime", SecondsFromNow(-7200)), ("shop_ID1IsLock", 1), ("shop_ID2IsLock", 1));
        Assert.False(Shows(game.Play("wait 1", "show Canvas", "quit"), panel));
    }

    [Fact]
    public void DoubleSpeedAddsTwoHoursAClickUpToTen()
    {
        // six clicks: the sixth stops at 10 h; passing 8 h with the panel open pays its 500 black cards
        using var game = PlayedGame();
        // Six clicks of 2 h would be 12 h, which the 10 h cap stops at the sixth.
        var commands = new List<string> { "click Canvas/TopPanel/DoubleButton" };
        for (int i = 0; i < 6; i++)
        {
            commands.Add("click Canvas/DoubleSpeedPanel/DoubleSpeedButton");
            commands.Add("wait 2.5");
        }
        commands.Add("show Canvas/TopPanel");
        commands.Add("quit");
        string screen = game.Play(commands.ToArray());
        // The timer reads just under ten hours, the last wait having run since the final click.
        Assert.StartsWith("09:59:5", Game.TextOf(screen, "Canvas/TopPanel/DoubleTimeText"));
        // Passing 8 h pays 500 black cards to a save that had 0.
        Assert.Equal("500", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        long end = long.Parse((string)game.Prefs["DoubleSpeedEndDateTime"]);
        // The saved end lies within 10 s of ten hours ahead of the real clock.
        Assert.InRange(end - DateTimeOffset.Now.ToUnixTimeSeconds(), 35990, 36000);
    }

    [Fact]
    public void SupCoolsDownForThreeHoursAtOneBlackCardPerSixMinutes()
    {
        // The cooldown began 3 h less 60 s ago, so about a minute is left.
        using var game = PlayedGame(("SUPPanel_IsOnCD", 1), ("SUPPanel_SUP_StartCDTime", SecondsFromNow(-10800 + 60)));
        string screen = game.Play("click Canvas/TopPanel/SupButton", "wait 1", "show Canvas/SUPPanel", "quit");
        // The 55–60 s range allows for start-up and the one-second wait.
        Assert.InRange(TimeSpan.Parse(Game.TextOf(screen, "Canvas/SUPPanel/TimeText")).TotalSeconds, 55, 60);
        // Under one 6-minute step left still costs 1 card.
        Assert.Equal("1", Game.TextOf(screen, "Canvas/SUPPanel/HeikaNumText"));
        Assert.Equal("充电中...", Game.TextOf(screen, "Canvas/SUPPanel/DescText"));

        // The cooldown began 3 h and 5 s ago, so it is over: the ad button is back and the saved
        // flag clears.
        Save(game, ("SUPPanel_SUP_StartCDTime", SecondsFromNow(-10800 - 5)));
        screen = game.Play("click Canvas/TopPanel/SupButton", "wait 1", "show Canvas/SUPPanel", "quit");
        Assert.True(Shows(screen, "Canvas/SUPPanel/LookVideoButton"));
        Assert.Equal("一小时收益", Game.TextOf(screen, "Canvas/SUPPanel/TimeText"));
        Assert.Equal(0, (int)game.Prefs["SUPPanel_IsOnCD"]);
    }
}
