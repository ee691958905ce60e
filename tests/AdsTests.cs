using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Rewarded video: a reward behind a video (the title-up panel's +30 black cards) is paid when the video was watched
// to the end, not before, and not when the ad network fails.
public class AdsTests
{
    private const string TitleUp = "Canvas/TitleUpPanel(Clone)";

    /// <summary>A save whose burned money has passed the second title, so the title-up panel opens at the start.</summary>
    private static Game TitlePassed()
    {
        var game = new Game();
        game.Play("quit");
        var prefs = game.Prefs;
        // Money is value × 10^multiple, so 2 × 10^6 is burned in all.
        prefs["cumulativeBurnedMoneyValue"] = "2";
        prefs["cumulativeBurnedMoneyMultiple"] = "6";
        game.Prefs = prefs;
        return game;
    }

    [Fact]
    public void TheRewardIsPaidOnlyAfterTheVideoWasWatched()
    {
        using var game = TitlePassed();
        string screen = game.Play(
            "click " + TitleUp + "/ADSButton",
            "show RewardVideoAd",
            "show Canvas/TopPanel/HeiKaText",
            "wait 2",
            "show Canvas/TopPanel/HeiKaText",
            "show RewardVideoAd",
            "quit");

        // The count is 0 while the video plays and 30 after the two-second video has ended.
        string[] cards = Regex.Matches(screen, "HeiKaText text=\"(\\d+)\"").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "0", "30" }, cards);
        // Only the first look finds the ad screen, because it is destroyed once the video closes.
        Assert.Equal(1, screen.Split('\n').Count(l => l == "RewardVideoAd"));
        Assert.Equal(1, (int)game.Prefs["LookADSVideoTimesSum"]);
    }

    [Theory]
    [InlineData("load")]
    [InlineData("play")]
    public void AFailedVideoPaysNothing(string failure)
    {
        using var game = TitlePassed();
        game.Environment["AD_NETWORK_FAIL"] = failure;
        // Three seconds cover the one-frame delay plus the two-second video.
        string screen = game.Play("click " + TitleUp + "/ADSButton", "wait 3", "show Canvas/TopPanel/HeiKaText", "show " + TitleUp, "quit");

        Assert.Equal("0", Game.TextOf(screen, "Canvas/TopPanel/HeiKaText"));
        // The button stays, so the video can be tried again.
        Assert.Contains(TitleUp + "/ADSButton", screen);
        Assert.Equal(0, (int)game.Prefs["LookADSVideoTimesSum"]);
    }

    [Fact]
    public void TheMusicDoesNotComeBackWhileTheVideoShows()
    {
        using var game = TitlePassed();
        game.Play("click " + TitleUp + "/ADSButton", "pause", "resume", "wait 2", "pause", "resume", "quit");

        // once at the start, then only for the resume after the video closed
        Assert.Equal(2, Regex.Matches(game.Log, "背景音乐已播放").Count);
    }
}
