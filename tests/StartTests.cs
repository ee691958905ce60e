using Xunit;

// The start: the player's start scene runs Launch and Loading, loads the save and the data files, opens the main screen.
public class StartTests
{
    [Fact]
    public void TheStartShowsMoneyTitleAndRankOnTheTopBar()
    {
        using var game = new Game();
        string screen = game.Play("show TopPanel");

        Assert.Equal("150.00", Game.TextOf(screen, "TopPanel/BaijiaText"));
        Assert.Equal("默默无闻", Game.TextOf(screen, "TopPanel/TitleText"));
        Assert.Equal("26", Game.TextOf(screen, "TopPanel/RankingText"));
        Assert.Equal("0/s", Game.TextOf(screen, "TopPanel/PerScondsText"));
    }
}
