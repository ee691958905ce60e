/*
 * Starts games and checks the main screen they open on: the top bar's figures, a button sound, and
 * how long a toast lasts. It also checks that the money at quit returns on the next start and how
 * the shop and level tables are read. Most tests run a single Play on a new save. The table test
 * first copies the shipped Resources folder into the game's data directory and rewrites two CSV
 * files there. It then points RESOURCES_DIR at the copy, so the run reads the altered tables.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The start: the player's start scene runs Launch and Loading, loads the save and the data files, opens the main screen.
public class StartTests
{
    [Fact]
    public void TheStartShowsMoneyTitleAndRankOnTheTopBar()
    {
        using var game = new Game();
        string screen = game.Play("show Canvas/TopPanel");

        // A new save starts with 150.00 and no open shop, so income is 0/s.
        Assert.Equal("150.00", Game.TextOf(screen, "Canvas/TopPanel/BaijiaText"));
        Assert.Equal("默默无闻", Game.TextOf(screen, "Canvas/TopPanel/TitleText"));
        Assert.Equal("26", Game.TextOf(screen, "Canvas/TopPanel/RankingText"));
        Assert.Equal("0/s", Game.TextOf(screen, "Canvas/TopPanel/PerScondsText"));
    }

    [Fact]
    public void AButtonSoundReachesTheMusicManager()
    {
        using var game = new Game();
        // Clicking the task button plays 确定 while the BGM goes on playing.
        string screen = game.Play("click Canvas/TopPanel/TaskButton", "show MusicManager");

        Assert.Contains("audio=十个亿BGM playing", screen);
        Assert.Contains("audio=确定", screen);
    }

    [Fact]
    public void AToastShowsAndIsGoneAfterOneAndAHalfSeconds()
    {
        using var game = new Game();
        // At this point the game button only raises its unlock toast, which the two shows catch
        // before and after 1.5 s.
        string screen = game.Play("click Canvas/DownBtnPanel/GameBtn", "show Canvas/TipsCanvas", "wait 1.5", "show Canvas/TipsCanvas");

        // Splitting on the show's header line puts the first show's lines in shows[1] and the
        // second's in shows[2]. shows[2] is empty once the toast is gone.
        string[] shows = screen.Split("Canvas/TipsCanvas\n");
        Assert.Equal("沙漠房地产5级解锁", Game.TextOf(shows[1], "Canvas/TipsCanvas/TipsPanel(Clone)/TipsText"));
        Assert.Equal("", shows[2]);
    }

    [Fact]
    public void TheMoneyAtQuitIsShownAtTheNextStart()
    {
        using var game = new Game();
        // The unlock spends money and 3 s of income follows, so the amount at quit differs from
        // 150.00.
        string first = game.Play("click Canvas/MiddlePanel/ScrollRect/ItemPanel/item1/UnLockButton", "wait 3", "show Canvas/TopPanel/BaijiaText", "quit");
        string next = game.Play("show Canvas/TopPanel/BaijiaText");

        string money = Game.TextOf(first, "Canvas/TopPanel/BaijiaText");
        Assert.NotEqual("150.00", money);
        Assert.Equal(money, Game.TextOf(next, "Canvas/TopPanel/BaijiaText"));
    }

    [Fact]
    public void TheShopTablesAreReadRowByRowSkippingMalformedRowsAndTheLevelTableCapsTheLevel()
    {
        using var game = new Game();
        string res = Path.Combine(game.DataDir, "res");
        // Copies every file under its relative path, so the same folder layout exists under res.
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(res, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        string csv = Path.Combine(res, "Config", "CSV");
        // Six cost rows: broken and 4,5 are too short, which leaves three-field rows for levels 0
        // to 3.
        File.WriteAllText(Path.Combine(csv, "光头理发店各等级花费表.csv"), "0,1,0\n1,2,0\nbroken\n2,3,0\n3,4,0\n4,5\n");
        var shops = File.ReadAllLines(Path.Combine(csv, "各店铺赚钱速度初始表.csv")).ToList();
        // Rewrites the row for shop 1 so that unlocking it costs 2, giving 150 − 2 = 148.00.
        shops[1] = "1,光头理发店,2,0,1,2";
        // Inserts a row for id 11 that is one field short, right after shop 1's row.
        shops.Insert(2, "11,缺一列的店,1,0,1");
        File.WriteAllText(Path.Combine(csv, "各店铺赚钱速度初始表.csv"), string.Join("\n", shops) + "\n");
        // Set before Play so the started game reads the edited copies.
        game.Environment["RESOURCES_DIR"] = res;

        const string item = "Canvas/MiddlePanel/ScrollRect/ItemPanel/item1/";
        string screen = game.Play(
            "click " + item + "UnLockButton", "show Canvas/TopPanel/BaijiaText", "wait 1", "show " + item + "UpgradeCostText",
            "click " + item + "UpgradeButton", "wait 1", "show " + item + "UpgradeCostText",
            "click " + item + "UpgradeButton", "click " + item + "UpgradeButton", "show " + item + "LevelText",
            "show Canvas/MiddlePanel/ScrollRect/ItemPanel/item11");

        Assert.Equal("148.00", Game.TextOf(screen, "Canvas/TopPanel/BaijiaText"));            // the price read from the shop table
        Assert.Equal(new[] { "3.00", "4.00" }, screen.Split('\n').Where(l => l.StartsWith(item + "UpgradeCostText"))
            .Select(l => l.Split('"')[1]).ToArray());                                              // level 2 costs 3, level 3 costs 4
        Assert.Equal("LV 3", Game.TextOf(screen, item + "LevelText"));                           // the last row is the cap
        Assert.DoesNotContain("item11", screen);                                                  // the row with five columns is no shop
    }
}
