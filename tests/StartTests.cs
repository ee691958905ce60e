using Xunit;

// The start: the player's start scene runs Launch and Loading, loads the save and the data files, opens the main screen.
public class StartTests
{
    [Fact]
    public void TheStartShowsMoneyTitleAndRankOnTheTopBar()
    {
        using var game = new Game();
        string screen = game.Play("show Canvas/TopPanel");

        Assert.Equal("150.00", Game.TextOf(screen, "Canvas/TopPanel/BaijiaText"));
        Assert.Equal("默默无闻", Game.TextOf(screen, "Canvas/TopPanel/TitleText"));
        Assert.Equal("26", Game.TextOf(screen, "Canvas/TopPanel/RankingText"));
        Assert.Equal("0/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
    }

    [Fact]
    public void AButtonSoundReachesTheMusicManager()
    {
        using var game = new Game();
        string screen = game.Play("click Canvas/TopPanel/TaskButton", "show MusicManager");

        Assert.Contains("audio=十个亿BGM playing", screen);
        Assert.Contains("audio=确定", screen);
    }

    [Fact]
    public void AToastShowsAndIsGoneAfterOneAndAHalfSeconds()
    {
        using var game = new Game();
        string screen = game.Play("click Canvas/DownBtnPanel/GameBtn", "show Canvas/TipsCanvas", "wait 1.5", "show Canvas/TipsCanvas");

        string[] shows = screen.Split("Canvas/TipsCanvas\n");
        Assert.Equal("沙漠房地产5级解锁", Game.TextOf(shows[1], "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Equal("", shows[2]);
    }
}
