/*
 * Drives the player and social screens through Game.Play and checks two things: the screen text
 * each run returns, and the save read back through game.Prefs. Tests that need a late-game state
 * first let a quit-only run write a new save. They then rewrite its two burned-money entries and
 * play again. The entry pair reads as value × 10^multiple: "2","3" is the 2000 named below,
 * "1","4" is 1万, and "2","6" shows as 200.00万. The path constants name the cloned panels that
 * commands click and show. Count measures how many lines of a screen mention a node.
 */
using System.Linq;
using Xunit;

// Player and social: the player panel, title, settings and sound, rank, achievements, family hub.
// Money only grows through the shops; where a test needs more burned money, it edits the save between runs
// (cumulativeBurnedMoney = money burned over a long play).
public class SocialTests
{
    /// <summary>
    /// Paths of the cloned panels as they appear in the screen text. Commands and assertions build
    /// child paths by appending "/Name", so Loot and RankList depend on Rank's path.
    /// </summary>
    private const string Player = "Canvas/PlayerPanel(Clone)";
    private const string TitleUp = "Canvas/TitleUpPanel(Clone)";
    private const string RankingUp = "Canvas/RankingUpPanel(Clone)";
    private const string Hub = "Canvas/HaoMenPanel(Clone)";
    private const string Rank = "Canvas/RankPanel(Clone)";
    private const string RankList = Rank + "/RankVerticalLayoutGroup";
    private const string Loot = RankList + "/InformationNew(Clone)";
    private const string Achievements = "Canvas/SuccessEffortPanel(Clone)";

    /// <summary>A first run leaves a new player's save; then the save is left as a long play would leave it.</summary>
    private static void Burned(Game game, string value, string multiple, bool tutorialDone = false)
    {
        // This run does nothing but quit, which leaves the first-run save that the edits below
        // change.
        game.Play("quit");
        // The whole save is read, changed and assigned back. The tests never rely on the read
        // object alone reaching the game.
        var prefs = game.Prefs;
        prefs["cumulativeBurnedMoneyValue"] = value;
        prefs["cumulativeBurnedMoneyMultiple"] = multiple;
        // The tutorial entry is written only when asked for. Other tests keep the tutorial state
        // the quit run saved.
        if (tutorialDone) prefs["新手教程-6"] = 1;
        game.Prefs = prefs;
    }

    /// <summary>
    /// Counts lines rather than occurrences, so two mentions on one line count once. This tells how
    /// many shows listed a node, such as 2 when the name line follows both renames.
    /// </summary>
    private static int Count(string screen, string text) => screen.Split('\n').Count(l => l.Contains(text));

    [Fact]
    public void ThePlayerPanelFromTheTopBarChangesTheHeadAndTheName()
    {
        using var game = new Game();
        // The panel is shown once before any change, so that show's NameText still holds the
        // default name. The two later shows each follow a submit.
        string screen = game.Play(
            "click Canvas/TopPanel/HeadImg",
            "show " + Player,
            "click " + Player + "/ChangeBtn",
            "show Canvas/TopPanel/HeadImg",
            "click " + Player + "/NameChangeBtn",
            "type " + Player + "/PlayerNameInputField 败家子",
            "click " + Player + "/SubmitPlayerName",
            "show " + Player + "/NameText",
            "click " + Player + "/NameChangeBtn",
            "type " + Player + "/PlayerNameInputField ",
            "click " + Player + "/SubmitPlayerName",
            "show " + Player + "/NameText",
            "quit");

        Assert.Equal("富二代", Game.TextOf(screen, Player + "/NameText"));
        // 26 is the new player's rank, the same one the top bar shows at start.
        Assert.Equal("26", Game.TextOf(screen, Player + "/RankingText"));
        Assert.Contains(Player + "/TitleGridLayoutGroup/titleItem0/NowImage sprite=个人信息称号选中", screen);
        Assert.Contains("Canvas/TopPanel/HeadImg [button] sprite=人物头像2", screen);
        // Two lines: one after the real rename, and one after the empty submit left the name
        // unchanged.
        Assert.Equal(2, Count(screen, Player + "/NameText text=\"败家子\""));
        Assert.Equal("败家子", (string)game.Prefs["playerName"]);
        // A single ChangeBtn click leaves headImageIndex at 1 in the save, matching the top bar
        // sprite checked above.
        Assert.Equal(1, (int)game.Prefs["headImageIndex"]);
    }

    [Fact]
    public void MusicAndEffectsTurnedOffStayOffAfterARestart()
    {
        using var game = new Game();
        // Turns both sound switches off, then quits so the save holds them. MusicManager is shown
        // before the clicks, while the BGM still plays.
        string first = game.Play(
            "show MusicManager",
            "click Canvas/TopPanel/HeadImg",
            "click " + Player + "/SettingButton",
            "click Canvas/SettingPanel/MusicButton",
            "click Canvas/SettingPanel/MusicEffectButton",
            "quit");
        Assert.Contains("audio=十个亿BGM playing", first);

        // A second run over the same save. Both switches must come back off and no audio may be
        // playing.
        string again = game.Play(
            "click Canvas/TopPanel/HeadImg",
            "click " + Player + "/SettingButton",
            "show Canvas/SettingPanel",
            "show MusicManager",
            "quit");

        Assert.Contains("Canvas/SettingPanel/MusicButton/1 sprite=guan", again);
        Assert.Contains("Canvas/SettingPanel/MusicEffectButton/1 sprite=guan", again);
        // Searches the whole screen, so no audio node shown in this run may read playing.
        Assert.DoesNotContain("playing", again);
        Assert.Equal(0, (int)game.Prefs["canPlayMusic"]);
        Assert.Equal(0, (int)game.Prefs["canPlayMusicEffect"]);
    }

    [Fact]
    public void PassingATitleOpensTheTitleUpPanelWhoseAdGives30BlackCards()
    {
        using var game = new Game();
        // 200万 burned passes the 小有名气 threshold, so the title-up panel is open at start without
        // any click.
        Burned(game, "2", "6");
        string screen = game.Play(
            "show " + TitleUp,
            "click " + TitleUp + "/ADSButton",
            "wait 3",
            "show " + TitleUp,
            "show Canvas/TopPanel",
            "quit");

        Assert.Equal("小有名气", Game.TextOf(screen, TitleUp + "/TitleText"));
        Assert.Equal("200.00万", Game.TextOf(screen, TitleUp + "/FireText"));
        Assert.Equal(1, Count(screen, TitleUp + "/ADSButton")); // closed after the ad
        Assert.Equal("小有名气", Game.TextOf(screen, "Canvas/TopPanel/TitleText"));
        // The ad adds 30 black cards to a save that had 0.
        Assert.Equal("30", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("小有名气", (string)game.Prefs["currentTitle"]);
    }

    [Fact]
    public void ARivalsLootIsClaimedFromTheRankListAndStaysClaimedAfterARestart()
    {
        using var game = new Game();
        // On the default save the player is 26th, the top row is the unknown ？？？, and 孔小富 is in
        // row 24.
        string before = game.Play(
            "click Canvas/DownBtnPanel/JiaZuButon",
            "click " + Hub + "/RankingButton",
            "show " + Rank,
            "quit");
        Assert.Equal("26", Game.TextOf(before, Rank + "/MyRankingNumText"));
        Assert.Equal("孔小富", Game.TextOf(before, RankList + "/rankingItem24/NameText"));
        Assert.Equal("？？？", Game.TextOf(before, RankList + "/rankingItem0/NameText"));

        // 2000 burned: past 孔小富 (1000), who now shows below the player with his loot
        var prefs = game.Prefs;
        prefs["cumulativeBurnedMoneyValue"] = "2";
        prefs["cumulativeBurnedMoneyMultiple"] = "3";
        game.Prefs = prefs;
        // One command list serves both runs, so the second run reaches the same loot row,
        // rankingItem241.
        string[] openLoot =
        {
            "click Canvas/DownBtnPanel/JiaZuButon",
            "click " + Hub + "/RankingButton",
            "click " + RankList + "/rankingItem241/MoreButton",
            "show " + Loot,
            "show " + Rank + "/MyRankingNumText",
        };
        // The red tag appears once, in the show after the claim and not in the show before it.
        string claim = game.Play(openLoot.Concat(new[] { "click " + Loot + "/GetInfomationButton", "show " + Loot, "quit" }).ToArray());

        Assert.Equal("25", Game.TextOf(claim, Rank + "/MyRankingNumText"));
        Assert.Equal("存钱罐", Game.TextOf(claim, Loot + "/InfomationNameText"));
        Assert.Equal(1, Count(claim, Loot + "/GetRedTagImage"));
        Assert.Equal("存钱罐", (string)game.Prefs["alreadyReceivedInfomationInRankPanelPlayerList"]);

        // Claims again on a save that already lists 存钱罐. The list must stay a single entry and the
        // tag must still show.
        string again = game.Play(openLoot.Concat(new[] { "click " + Loot + "/GetInfomationButton", "quit" }).ToArray());
        Assert.Contains(Loot + "/GetRedTagImage", again);
        Assert.Equal("存钱罐", (string)game.Prefs["alreadyReceivedInfomationInRankPanelPlayerList"]);
    }

    [Fact]
    public void PassingARivalOpensTheRankUpPanel5BlackCardsOr50ByAd()
    {
        using var game = new Game();
        // 2000 burned passes 孔小富, so the rank-up panel is open at start. The tutorial entry is
        // marked done first.
        Burned(game, "2", "3", tutorialDone: true);
        string first = game.Play(
            "show " + RankingUp,
            "click " + RankingUp + "/CloseButton",
            "show Canvas/TipsCanvas",
            "show Canvas/TopPanel",
            "quit");

        // The two images carry the digits of the new rank, 2 and 5 for 25.
        Assert.Contains(RankingUp + "/RankingImageDoubleFirst sprite=2", first);
        Assert.Contains(RankingUp + "/RankingImageDoubleEnd sprite=5", first);
        Assert.Equal("获得黑卡X5", Game.TextOf(first, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Equal("5", Game.TextOf(first, "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("25", Game.TextOf(first, "Canvas/TopPanel/RankingText"));

        // 20000 burned: past 张大户 (10000) too
        var prefs = game.Prefs;
        prefs["cumulativeBurnedMoneyValue"] = "2";
        prefs["cumulativeBurnedMoneyMultiple"] = "4";
        game.Prefs = prefs;
        // The ad button pays 50, so 5 + 50 = 55. After the wait the panel is gone, and passing 张大户
        // takes the rank to 24.
        string second = game.Play(
            "click " + RankingUp + "/GetButton",
            "wait 3",
            "show " + RankingUp,
            "show Canvas/TopPanel",
            "quit");

        Assert.DoesNotContain(RankingUp, second);
        Assert.Equal("55", Game.TextOf(second, "Canvas/TopPanel/HeiKaText"));
        Assert.Equal("24", Game.TextOf(second, "Canvas/TopPanel/RankingText"));
    }

    [Fact]
    public void AchievementsShowByTabAndACompletedOneGivesItsTipAndBuffer()
    {
        using var game = new Game();
        // With 200万 burned, 小有积蓄 completes during this run, and its tip names its buffer.
        Burned(game, "2", "6");
        // The grid is shown three times: the default tab, then tab 3, then tab 4. The title and
        // progress lists below follow that order across all three shows.
        string screen = game.Play(
            "show Canvas/TipsCanvas",
            "click Canvas/MiddleTopLine/SuccessEffortButton",
            "show " + Achievements + "/GridLayoutGroup",
            "click " + Achievements + "/BarPanelButton3",
            "show " + Achievements + "/GridLayoutGroup",
            "click " + Achievements + "/BarPanelButton4",
            "show " + Achievements + "/GridLayoutGroup",
            "quit");

        string item = Achievements + "/GridLayoutGroup/SuccessEffortPanelItem(Clone)";
        Assert.Contains("Canvas/TipsCanvas/TargetTips(Clone)/TipsText text=\"成就：小有积蓄\n榴莲味香水店\n价格×2\"", screen);
        // Takes the quoted text from each TitleText line in screen order.
        string[] titles = screen.Split('\n').Where(l => l.StartsWith(item + "/TitleText")).Select(l => l.Split('"')[1]).ToArray();
        Assert.Equal(new[] { "开张大吉", "小有积蓄", "升级狂人", "广告达人", "富甲天下", "排行第一", "存钱罐", "金戒指", "招财猫" }, titles);
        string[] progress = screen.Split('\n').Where(l => l.StartsWith(item + "/ProgressText")).Select(l => l.Split('"')[1]).ToArray();
        // 已完成 marks the one achievement done. The rest show count/target, money burned against
        // 1.00京, or rank against first place.
        Assert.Equal(new[] { "0/3", "已完成", "0/50", "0/5", "200.00万/1.00京", "第22名/第1名", "0/1", "0/1", "0/1" }, progress);
        Assert.Contains(item + "/BufferText text=\"榴莲味香水店价格×2\"", screen);
        // Read from the save after quit, so the completion and both shop gains were written, not
        // only shown.
        Assert.Equal("102", (string)game.Prefs["alreadyCompletedSuccessEffortList"]);
        Assert.Equal("12", (string)game.Prefs["shop_ID2Gain_v"]);
        Assert.Equal("1.8", (string)game.Prefs["shop_ID3Gain_v"]);
    }

    [Fact]
    public void TheFamilyHubOpensAndItsButtonsLeadOn()
    {
        using var game = new Game();
        // A very large burned amount, 2 × 10^27, puts the player first and leaves the hub without
        // its SuoImage.
        Burned(game, "2", "27");
        string screen = game.Play(
            "click Canvas/DownBtnPanel/JiaZuButon",
            "show " + Hub,
            "click " + Hub + "/JiazuButton",
            "show Canvas/TipsCanvas",
            "click " + Hub + "/RankingButton",
            "show " + Rank + "/MyRankingNumText",
            "click " + Rank + "/CloseButton",
            "click " + Hub + "/SuccessButton",
            "show " + Achievements + "/CloseButton",
            "click " + Achievements + "/CloseButton",
            "click Canvas/DownBtnPanel/CompontButton",
            "show " + Hub,
            "quit");

        Assert.DoesNotContain(Hub + "/SuoImage", screen);
        Assert.Contains(Hub + "/RankingRedImage", screen);
        Assert.Equal("功能开发中，敬请期待！", Game.TextOf(screen, "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Equal("1", Game.TextOf(screen, Rank + "/MyRankingNumText"));
        Assert.Contains(Achievements + "/CloseButton", screen);
        Assert.Equal(1, Count(screen, Hub + "/IcoImage"));
    }

    [Fact]
    public void TitleAndRankAreChosenAtTheirThresholds()
    {
        using var game = new Game();
        (string value, string multiple, string title, string rank)[] cases =
        {
            ("1", "3", "默默无闻", "26"), // 1000: 孔小富's 1000 is not passed yet
            ("1", "4", "初露锋芒", "25"), // 1万: the title's threshold, 张大户's 1万 not passed
            ("5", "8", "街头阔少", "20"), // 5亿: several titles and rivals at once
        };
        // A single quit run writes the save. Each case then rewrites the burned entries of that
        // same save and starts a new run.
        game.Play("quit");
        foreach (var c in cases)
        {
            var prefs = game.Prefs;
            prefs["cumulativeBurnedMoneyValue"] = c.value;
            prefs["cumulativeBurnedMoneyMultiple"] = c.multiple;
            game.Prefs = prefs;
            string screen = game.Play("show Canvas/TopPanel", "quit");
            Assert.Equal(c.title, Game.TextOf(screen, "Canvas/TopPanel/TitleText"));
            Assert.Equal(c.rank, Game.TextOf(screen, "Canvas/TopPanel/RankingText"));
            // The rank is also kept in the save as a string under ranking.
            Assert.Equal(c.rank, (string)game.Prefs["ranking"]);
        }
    }

    [Fact]
    public void AnAchievementIsCompletedOnceOnly()
    {
        using var game = new Game();
        // 200万 burned, so 小有积蓄 completes during the first run.
        Burned(game, "2", "6");
        string first = game.Play(
            "show Canvas/TipsCanvas",
            "click Canvas/TopPanel/HeadImg",
            "click " + Player + "/ChangeBtn",
            "quit");
        Assert.Contains("成就：小有积蓄", first);
        Assert.Equal(1, Count(game.Log, "达成 成就：小有积蓄"));
        Assert.Equal("102", (string)game.Prefs["alreadyCompletedSuccessEffortList"]);
        Assert.Equal("12", (string)game.Prefs["shop_ID2Gain_v"]);

        string again = game.Play(
            "show Canvas/TipsCanvas",
            "click Canvas/TopPanel/HeadImg",
            "click " + Player + "/ChangeBtn",
            "quit");
        // No tip, no log line and an unchanged gain show the second run did not complete the
        // achievement again. The log check expects game.Log after this run to hold no completion
        // line.
        Assert.DoesNotContain("成就", again);
        Assert.DoesNotContain("达成 成就", game.Log);
        Assert.Equal("102", (string)game.Prefs["alreadyCompletedSuccessEffortList"]);
        Assert.Equal("12", (string)game.Prefs["shop_ID2Gain_v"]);
    }
}
