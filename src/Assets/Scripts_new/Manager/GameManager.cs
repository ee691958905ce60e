/*
 * Holds the game's table data and a few timed UI routines. Each Load…Xml MonoBehaviour, in its
 * Awake, empties its own static list and refills it from an XML TextAsset under Resources. Each
 * matching element's attributes become one plain data object, so list order follows document
 * order. The GameManager part reads item and baijia entries by fixed index to update progress. It
 * also runs coroutines that tick once per second, for a countdown and a 29-tick movie run, plus
 * short timed UI effects, while ScrollingCanvas slides a banner text left and wraps it back to the
 * right.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// α
    /// </summary>
    public static List<Item> itemList = new List<Item>();
    /// <summary>
    /// These static lists belong to GameManager and are separate fields from the same-named lists
    /// on the loader classes below, so filling a loader's list does not change these. BaiJiaZhiLu
    /// reads itemList and baijiaList by fixed index, so itemList needs at least 10 entries and
    /// baijiaList at least 11 before it runs.
    /// </summary>
    public static List<ItemLevelUpOne> itemLevelUpOneList = new List<ItemLevelUpOne>();
    public static List<ItemLevelUpTwo> itemLevelUpTwoList = new List<ItemLevelUpTwo>();
    public static List<ItemLevelUpAll> itemLevelUpAllList = new List<ItemLevelUpAll>();
    public static List<ItemLevelUpNine> itemLevelUpNineList = new List<ItemLevelUpNine>();
    public static List<AllItemTarget> allItemTargetList = new List<AllItemTarget>();
    public static List<Invest> investList = new List<Invest>();
    public static List<Rank> rankList = new List<Rank>();
    public static List<Title> titleList = new List<Title>();
    public static List<MeiriTask> meiriTaskList = new List<MeiriTask>();
    public static List<baijia> baijiaList = new List<baijia>();
    public static List<random> randomList = new List<random>();
    public static List<MovieStar> movieStarList = new List<MovieStar>();
    public static List<MovieScore> movieScoreList = new List<MovieScore>();
    /// <summary>
    /// Sets the progress value nowRate of the entry whose index equals nowBaijiaNum, then calls
    /// baijiaUpdate. Level-based entries copy an item's level capped at a target: entry 8 follows
    /// itemList[6] up to 150, entry 3 follows itemList[0] up to 100, and entry 7 follows
    /// itemList[9] up to 50. For example, itemList[6].level 170 writes 150 and level 42 writes 42.
    /// Each check rereads nowBaijiaNum, in the order 8, 9, 3, 4, 5, 7, 10.
    /// </summary>
    public void BaiJiaZhiLu()
    {
        if (nowBaijiaNum == 8)
        {
            if (itemList[6].level < 150)
            {
                baijiaList[8].nowRate = itemList[6].level;
                baijiaUpdate();
            }
            else if (itemList[6].level >= 150)
            {
                baijiaList[8].nowRate = 150;
                baijiaUpdate();
            }
        }
        // Entry 9 is only marked done once the saved room level is at least 1; below that, nowRate
        // is left as it is and baijiaUpdate is not called.
        if (Game_JsonWrite.gameSaveInstance.game_Status.roomLevel >= 1)
        {
            if (nowBaijiaNum == 9)
            {
                baijiaList[9].nowRate = 1;
                baijiaUpdate();
            }
        }
        if (nowBaijiaNum == 3)
        {
            if (itemList[0].level < 100)
            {
                baijiaList[3].nowRate = itemList[0].level;
                baijiaUpdate();
            }
            else if (itemList[0].level >= 100)
            {
                baijiaList[3].nowRate = 100;
                baijiaUpdate();
            }
        }
        if (nowBaijiaNum == 4)
        {
            // There is no else branch, so while the item is still locked nothing is written and
            // baijiaUpdate is skipped; entry 5 follows the same rule for itemList[9].
            if (itemList[8].unLock == 1)
            {
                baijiaList[4].nowRate = 1;
                baijiaUpdate();
            }
        }
        if (nowBaijiaNum == 5)
        {
            if (itemList[9].unLock == 1)
            {
                baijiaList[5].nowRate = 1;
                baijiaUpdate();
            }
        }
        if (nowBaijiaNum == 7)
        {
            if (itemList[9].level < 50)
            {
                baijiaList[7].nowRate = itemList[9].level;
                baijiaUpdate();
            }
            else if (itemList[9].level >= 50)
            {
                baijiaList[7].nowRate = 50;
                baijiaUpdate();
            }
        }
        // A playerRank of 25 or lower counts as reached, and entry 10 is then filled to its own
        // loaded rate, so its progress equals its goal.
        if (playerRank <= 25)
        {
            if (nowBaijiaNum == 10)
            {
                baijiaList[10].nowRate = baijiaList[10].rate;
                baijiaUpdate();
            }
        }
    }
    /// <summary>
    /// CD
    /// </summary>
    /// <returns></returns>
    IEnumerator haitianCDUpdate()
    {
        // Counts nowHaitianCD down by one per second, refreshing the view after each step.
        // Starting at 3, it shows 2 at once, then 1 and 0 a second apart, and stops after the
        // third wait. A value of 0 or below at the start makes the loop do nothing.
        while (nowHaitianCD > 0)
        {
            nowHaitianCD -= 1;
            // The clamp stops the value from going below zero, so the last view update of a run
            // shows 0.
            if (nowHaitianCD < 0)
            {
                nowHaitianCD = 0;
            }
            haitianCDViewUpdate(nowHaitianCD);
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Plays a level-up effect on the item row for itemNum, which is 1-based: itemNum 1 uses
    /// itemGameObjectList[0]. The effect object is placed under the row's CoinAn child while the
    /// level-up button and its three child graphics use goldTransparent. After 0.45 seconds the
    /// effect object is destroyed.
    /// </summary>
    IEnumerator levelUpAnimation(int itemNum)
    {
        GameObject newLevelUp = Instantiate(levelUpAniPrefab);
        newLevelUp.transform.SetParent(itemGameObjectList[itemNum - 1].transform.Find("CoinAn"));
        newLevelUp.transform.SetSiblingIndex(itemGameObjectList[itemNum - 1].transform.childCount - 2);
        // SetParent keeps the world position by default, so local position and scale are set
        // afterwards to put the effect at a fixed offset inside CoinAn.
        newLevelUp.transform.localPosition = new Vector3(400, 130, 0);
        newLevelUp.transform.localScale = new Vector3(1, 1, 1);
        itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").gameObject.GetComponent<Image>().material = goldTransparent;
        itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpTimesText").GetComponent<Text>().material = goldTransparent;
        itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUPCoinImg").GetComponent<Image>().material = goldTransparent;
        itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpCoinText").GetComponent<Text>().material = goldTransparent;
        yield return new WaitForSeconds(0.45f);
        // Materials are reset only when CoinAn holds at most one child, so rapid repeated
        // level-ups keep the gold look until the last effect ends. With two effects started 0.2
        // seconds apart, the first finds two children at 0.45 seconds and keeps the gold; the
        // second finds one at 0.65 seconds and clears it. A null material makes a UI graphic use
        // its default material.
        if (itemGameObjectList[itemNum - 1].transform.Find("CoinAn").transform.childCount <= 1)
        {
            itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").gameObject.GetComponent<Image>().material = null;
            itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpTimesText").GetComponent<Text>().material = null;
            itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUPCoinImg").GetComponent<Image>().material = null;
            itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpCoinText").GetComponent<Text>().material = null;
        }
        Destroy(newLevelUp);
    }
    /// <summary>
    /// Ӱ
    /// </summary>
    /// <returns></returns>
    IEnumerator movieUpdate()
    {
        // Drives a movie run of 29 one-second ticks while isMovie is true. Every third tick calls
        // informationUpdate, which happens 9 times in a full run, at ticks 3 to 27. Both counters
        // are compared with ==, so they must start below 3 and 29 for the resets to fire.
        while (isMovie == true)
        {
            movieTime += 1;
            movieScoreTime += 1;
            // The 1.0f factor forces floating-point division, so the fill grows in steps of 1/29;
            // tick 10 gives about 0.345 instead of truncating to 0.
            nowMoviePanel.transform.Find("NowMovieImgBG").GetComponent<Image>().fillAmount = movieTime * 1.0f / 29;
            //Ӱ۸
            if (movieScoreTime == 3)
            {
                movieScoreTime = 0;
                informationUpdate();
            }
            // At tick 29 the run ends: the counters reset, and isMovie is cleared so the loop
            // exits after the following wait. The info entries are then destroyed, the fill is
            // emptied, and the panel switches to the result view before movieResultUpdate runs.
            if (movieTime == 29)
            {
                movieTime = 0;
                movieScoreTime = 0;
                isMovie = false;
                //Ϣ
                for (int i = 0; i < informationBG.transform.Find("InformationImg").transform.childCount; i++)
                {
                    // Destroy takes effect at the end of the frame, so childCount stays the same
                    // during this loop and every child is removed.
                    Destroy(informationBG.transform.Find("InformationImg").transform.GetChild(i).gameObject);
                }
                //ʱ
                nowMoviePanel.transform.Find("NowMovieImgBG").GetComponent<Image>().fillAmount = 0;
                //л
                nowMoviePanel.SetActive(false);
                resultMoviePanel.SetActive(true);
                movieResultUpdate();
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// ʾ
    /// </summary>
    /// <returns></returns>
    IEnumerator getRandomNext(string nowHelp)
    {
        // Shows nowHelp on helpImg for 2 seconds, then hides it. A second call within those 2
        // seconds replaces the text, but the first run still hides the image at its own 2-second
        // mark.
        helpImg.SetActive(true);
        helpImg.transform.Find("Text").GetComponent<Text>().text = nowHelp;
        yield return new WaitForSeconds(2f);
        helpImg.SetActive(false);
    }
}
/// <summary>
/// Լ
/// </summary>
public class LoadAllItemLevelXml : MonoBehaviour
{
    public static List<AllItemTarget> allItemTargetList = new List<AllItemTarget>();
    /// <summary>
    /// Clearing before loading keeps a second instance or a reloaded scene from appending another
    /// copy of the table. Awake of objects present at scene load runs before any Start, so other
    /// scripts can read the list from their Start.
    /// </summary>
    void Awake()
    {
        allItemTargetList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        // Resources.Load returns null when nothing loadable as a TextAsset exists at this path,
        // and reading xml.text then throws, leaving the list empty.
        TextAsset xml = Resources.Load("Xml/AllItemTarget") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        // GetElementsByTagName matches elements at any depth in document order, so a list index
        // follows the order of AllItemTarget elements in the file.
        XmlNodeList nodeList = document.GetElementsByTagName("AllItemTarget");
        foreach (XmlElement ele in nodeList)
        {
            AllItemTarget thisAllItemTarget = new AllItemTarget();
            // int.Parse uses the current culture and throws on a missing or non-integer attribute.
            // An exception here stops the loop, keeping only the entries added before it.
            thisAllItemTarget.level = int.Parse(ele.GetAttribute("level"));
            thisAllItemTarget.coin = int.Parse(ele.GetAttribute("coin"));
            allItemTargetList.Add(thisAllItemTarget);
        }
    }
}
public class AllItemTarget
{
    public int level;
    public int coin;
}
/// <summary>
/// ְ
/// </summary>
public class LoadBaijiaXml : MonoBehaviour
{
    public static List<baijia> baijiaList = new List<baijia>();
    /// <summary>
    /// Same clear-then-load pattern as the other loaders, here for Baijia elements.
    /// </summary>
    void Awake()
    {
        baijiaList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/Baijia") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("Baijia");
        foreach (XmlElement ele in nodeList)
        {
            baijia thisBaijiaList = new baijia();
            thisBaijiaList.ID = int.Parse(ele.GetAttribute("ID"));
            thisBaijiaList.name = ele.GetAttribute("name");
            thisBaijiaList.information = ele.GetAttribute("information");
            // rate and nowRate use InvariantCulture, so a value such as 2.5 parses the same on
            // devices whose locale writes decimals with a comma.
            thisBaijiaList.rate = double.Parse(ele.GetAttribute("rate"), CultureInfo.InvariantCulture);
            thisBaijiaList.nowRate = double.Parse(ele.GetAttribute("nowRate"), CultureInfo.InvariantCulture);
            thisBaijiaList.isGet = int.Parse(ele.GetAttribute("isGet"));
            baijiaList.Add(thisBaijiaList);
        }
    }
}
public class baijia
{
    public int ID;
    public string name;
    public string information;
    public double rate;
    public double nowRate;
    public int isGet;
}
/// <summary>
/// Ͷ
/// </summary>
public class LoadInvestXml : MonoBehaviour
{
    public static List<Invest> investList = new List<Invest>();
    void Awake()
    {
        investList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/Invest") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("Invest");
        foreach (XmlElement ele in nodeList)
        {
            Invest thisInvestList = new Invest();
            // coin is parsed as a double, which also accepts exponent form such as 1.5E+20, while
            // num, add, isInvest and isView must be plain integers.
            thisInvestList.coin = double.Parse(ele.GetAttribute("coin"), CultureInfo.InvariantCulture);
            thisInvestList.num = int.Parse(ele.GetAttribute("num"));
            thisInvestList.add = int.Parse(ele.GetAttribute("add"));
            thisInvestList.isInvest = int.Parse(ele.GetAttribute("isInvest"));
            thisInvestList.isView = int.Parse(ele.GetAttribute("isView"));
            investList.Add(thisInvestList);
        }
    }
}
public class Invest
{
    public double coin;
    public int num;
    public int add;
    public int isInvest;
    public int isView;
}
/// <summary>
/// Loads ItemLevelUpAll rows with the same clear-then-load pattern; time is a float read with
/// InvariantCulture and coin a long.
/// </summary>
public class LoadItemLevelUpAllXml : MonoBehaviour
{
    public static List<ItemLevelUpAll> itemLevelUpAllList = new List<ItemLevelUpAll>();
    void Awake()
    {
        itemLevelUpAllList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/ItemLevelUpAll") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("ItemLevelUpAll");
        foreach (XmlElement ele in nodeList)
        {
            ItemLevelUpAll thisItemLevelUpAll = new ItemLevelUpAll();
            thisItemLevelUpAll.level = int.Parse(ele.GetAttribute("level"));
            thisItemLevelUpAll.time = float.Parse(ele.GetAttribute("time"), CultureInfo.InvariantCulture);
            // long.Parse accepts only whole numbers, so a coin written with a decimal point or an
            // exponent stops the load.
            thisItemLevelUpAll.coin = long.Parse(ele.GetAttribute("coin"));
            itemLevelUpAllList.Add(thisItemLevelUpAll);
        }
    }
}
public class ItemLevelUpAll
{
    public int level;
    public float time;
    public long coin;
}
/// <summary>
/// Loads ItemLevelUpNine rows, with the same level, time and coin layout as ItemLevelUpAll but from
/// its own asset.
/// </summary>
public class LoadItemLevelUpNineXml : MonoBehaviour
{
    public static List<ItemLevelUpNine> itemLevelUpNineList = new List<ItemLevelUpNine>();
    void Awake()
    {
        itemLevelUpNineList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/ItemLevelUpNine") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("ItemLevelUpNine");
        foreach (XmlElement ele in nodeList)
        {
            ItemLevelUpNine thisItemLevelUpNineList = new ItemLevelUpNine();
            thisItemLevelUpNineList.level = int.Parse(ele.GetAttribute("level"));
            thisItemLevelUpNineList.time = float.Parse(ele.GetAttribute("time"), CultureInfo.InvariantCulture);
            thisItemLevelUpNineList.coin = long.Parse(ele.GetAttribute("coin"));
            itemLevelUpNineList.Add(thisItemLevelUpNineList);
        }
    }
}
public class ItemLevelUpNine
{
    public int level;
    public float time;
    public long coin;
}
/// <summary>
/// һĲ
/// </summary>
public class LoadItemLevelUpOneXml : MonoBehaviour
{
    public static List<ItemLevelUpOne> itemLevelUpOneList = new List<ItemLevelUpOne>();
    void Awake()
    {
        itemLevelUpOneList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        // Unlike the time-based level-up tables, this one stores an integer num and add for each
        // level.
        TextAsset xml = Resources.Load("Xml/ItemLevelUpOne") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("ItemLevelUpOne");
        foreach (XmlElement ele in nodeList)
        {
            ItemLevelUpOne thisItemLevelUpOne = new ItemLevelUpOne();
            thisItemLevelUpOne.level = int.Parse(ele.GetAttribute("level"));
            thisItemLevelUpOne.num = int.Parse(ele.GetAttribute("num"));
            thisItemLevelUpOne.add = int.Parse(ele.GetAttribute("add"));
            itemLevelUpOneList.Add(thisItemLevelUpOne);
        }
    }
}
public class ItemLevelUpOne
{
    public int level;
    public int num;
    public int add;
}
/// <summary>
/// Ĳ
/// </summary>
public class LoadItemLevelUpTwoXml : MonoBehaviour
{
    /// <summary>
    /// Holds ItemLevelUpTwo rows, which share the level, time and coin layout of ItemLevelUpAll and
    /// ItemLevelUpNine.
    /// </summary>
    public static List<ItemLevelUpTwo> itemLevelUpTwoList = new List<ItemLevelUpTwo>();
    void Awake()
    {
        itemLevelUpTwoList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/ItemLevelUpTwo") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("ItemLevelUpTwo");
        foreach (XmlElement ele in nodeList)
        {
            ItemLevelUpTwo thisItemLevelUpTwo = new ItemLevelUpTwo();
            thisItemLevelUpTwo.level = int.Parse(ele.GetAttribute("level"));
            thisItemLevelUpTwo.time = float.Parse(ele.GetAttribute("time"), CultureInfo.InvariantCulture);
            thisItemLevelUpTwo.coin = long.Parse(ele.GetAttribute("coin"));
            itemLevelUpTwoList.Add(thisItemLevelUpTwo);
        }
    }
}
public class ItemLevelUpTwo
{
    public int level;
    public float time;
    public long coin;
}
/// <summary>
/// ȡ
/// </summary>
public class LoadItemXml : MonoBehaviour
{
    /// <summary>
    /// Each Item element carries 17 attributes; id and name are kept as text, and the other 15 must
    /// all be present and parseable, or the load stops at that element.
    /// </summary>
    public static List<Item> itemList = new List<Item>();
    void Awake()
    {
        itemList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/Item") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("Item");
        foreach (XmlElement ele in nodeList)
        {
            Item thisItemData = new Item();
            thisItemData.id = ele.GetAttribute("id");
            thisItemData.name = ele.GetAttribute("name");
            thisItemData.unLock = int.Parse(ele.GetAttribute("unLock"));
            thisItemData.needTime = float.Parse(ele.GetAttribute("needTime"), CultureInfo.InvariantCulture);
            thisItemData.nowTime = float.Parse(ele.GetAttribute("nowTime"), CultureInfo.InvariantCulture);
            thisItemData.level = int.Parse(ele.GetAttribute("level"));
            thisItemData.maxBuyTimes = int.Parse(ele.GetAttribute("maxBuyTimes"));
            thisItemData.startLevelBaijia = long.Parse(ele.GetAttribute("startLevelBaijia"));
            // nowlevelUpBaijia is a double on Item but is parsed with long.Parse, so the XML value
            // must be a whole number, which is then widened to double.
            thisItemData.nowlevelUpBaijia = long.Parse(ele.GetAttribute("nowlevelUpBaijia"));
            thisItemData.baijiaFactor = float.Parse(ele.GetAttribute("baijiaFactor"), CultureInfo.InvariantCulture);
            thisItemData.startCoin = long.Parse(ele.GetAttribute("startCoin"));
            thisItemData.coin = double.Parse(ele.GetAttribute("coin"), CultureInfo.InvariantCulture);
            thisItemData.coinFactor = long.Parse(ele.GetAttribute("coinFactor"));
            thisItemData.timeMultiple = float.Parse(ele.GetAttribute("timeMultiple"), CultureInfo.InvariantCulture);
            thisItemData.coinMultiple = float.Parse(ele.GetAttribute("coinMultiple"), CultureInfo.InvariantCulture);
            thisItemData.investCoinMultiple = float.Parse(ele.GetAttribute("investCoinMultiple"), CultureInfo.InvariantCulture);
            thisItemData.meiriLevelUp = int.Parse(ele.GetAttribute("meiriLevelUp"));
            itemList.Add(thisItemData);
        }
    }
}
/// <summary>
/// ȡ
/// </summary>
public class Item
{
    public string id;
    public string name;
    public int unLock;
    public float needTime;
    public float nowTime;
    public int level;
    public int maxBuyTimes;
    public long startLevelBaijia;
    public double nowlevelUpBaijia;
    public float baijiaFactor;
    public long startCoin;
    public double coin;
    public long coinFactor;
    public float timeMultiple;
    public float coinMultiple;
    public float investCoinMultiple;
    public int meiriLevelUp;
}
/// <summary>
/// ƻ
/// </summary>
public class LoadMeiriTaskXml : MonoBehaviour
{
    public static List<MeiriTask> meiriTaskList = new List<MeiriTask>();
    void Awake()
    {
        meiriTaskList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/MeiriTask") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("MeiriTask");
        foreach (XmlElement ele in nodeList)
        {
            MeiriTask meiriTask = new MeiriTask();
            meiriTask.name = ele.GetAttribute("name");
            // heika and xuke are longs parsed with the current culture, so they must be plain
            // integers; the rate and flag fields are ints.
            meiriTask.heika = long.Parse(ele.GetAttribute("heika"));
            meiriTask.xuke = long.Parse(ele.GetAttribute("xuke"));
            meiriTask.needRate = int.Parse(ele.GetAttribute("needRate"));
            meiriTask.nowRate = int.Parse(ele.GetAttribute("nowRate"));
            meiriTask.canGet = int.Parse(ele.GetAttribute("canGet"));
            meiriTask.isGet = int.Parse(ele.GetAttribute("isGet"));
            meiriTaskList.Add(meiriTask);
        }
    }
}
public class MeiriTask
{
    public string name;
    public long heika;
    public long xuke;
    public int needRate;
    public int nowRate;
    public int canGet;
    public int isGet;
}
/// <summary>
/// Ӱ۸
/// </summary>
public class LoadMovieScoreXml : MonoBehaviour
{
    public static List<MovieScore> movieScoreList = new List<MovieScore>();
    void Awake()
    {
        movieScoreList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        // The path and tag use lowercase names; tag matching in GetElementsByTagName is
        // case-sensitive, so elements named MovieScore would not be read.
        TextAsset xml = Resources.Load("xml/movieScore") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("movieScore");
        foreach (XmlElement ele in nodeList)
        {
            MovieScore thisMovieScoreList = new MovieScore();
            thisMovieScoreList.type = int.Parse(ele.GetAttribute("type"));
            thisMovieScoreList.text = ele.GetAttribute("text");
            thisMovieScoreList.score = int.Parse(ele.GetAttribute("score"));
            movieScoreList.Add(thisMovieScoreList);
        }
    }
}
/// <summary>
/// Ӱ۸
/// </summary>
public class MovieScore
{
    public int type;
    public string text;
    public int score;
}
/// <summary>
/// Loads movieStar rows; money is an int, and grade is a float read with InvariantCulture.
/// </summary>
public class LoadMovieStarXml : MonoBehaviour
{
    public static List<MovieStar> movieStarList = new List<MovieStar>();
    void Awake()
    {
        movieStarList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("xml/movieStar") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("movieStar");
        foreach (XmlElement ele in nodeList)
        {
            MovieStar thismovieStarList = new MovieStar();
            thismovieStarList.name = ele.GetAttribute("name");
            thismovieStarList.money = int.Parse(ele.GetAttribute("money"));
            thismovieStarList.grade = float.Parse(ele.GetAttribute("grade"), CultureInfo.InvariantCulture);
            movieStarList.Add(thismovieStarList);
        }
    }
}
public class MovieStar
{
    public string name;
    public int money;
    public float grade;
}
public class LoadRandomXml : MonoBehaviour
{
    public static List<random> randomList = new List<random>();
    void Awake()
    {
        randomList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        // The asset path uses a lowercase xml folder while the element tag is Random.
        TextAsset xml = Resources.Load("xml/Random") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("Random");
        foreach (XmlElement ele in nodeList)
        {
            random thisRandomList = new random();
            thisRandomList.ID = int.Parse(ele.GetAttribute("ID"));
            thisRandomList.name = ele.GetAttribute("name");
            thisRandomList.information = ele.GetAttribute("information");
            thisRandomList.type = int.Parse(ele.GetAttribute("type"));
            thisRandomList.add = int.Parse(ele.GetAttribute("add"));
            thisRandomList.addNum = int.Parse(ele.GetAttribute("addNum"));
            randomList.Add(thisRandomList);
        }
    }
}
/// <summary>
/// The type name differs from System.Random only in case; C# names are case-sensitive, so the two
/// do not clash.
/// </summary>
public class random
{
    public int ID;
    public string name;
    public string information;
    public int type;
    public int add;
    public int addNum;
}
/// <summary>
/// ֳ
/// </summary>
public class LoadRankXml : MonoBehaviour
{
    public static List<Rank> rankList = new List<Rank>();
    void Awake()
    {
        rankList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        TextAsset xml = Resources.Load("Xml/Rank") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("Rank");
        foreach (XmlElement ele in nodeList)
        {
            Rank thisRankList = new Rank();
            thisRankList.num = int.Parse(ele.GetAttribute("num"));
            thisRankList.name = ele.GetAttribute("name");
            thisRankList.say = ele.GetAttribute("say");
            thisRankList.itemNum = int.Parse(ele.GetAttribute("itemNum"));
            thisRankList.itemName = ele.GetAttribute("itemName");
            thisRankList.itemSay = ele.GetAttribute("itemSay");
            thisRankList.isGet = int.Parse(ele.GetAttribute("isGet"));
            // coin is a double read with InvariantCulture, while num, itemNum and isGet are parsed
            // as integers.
            thisRankList.coin = double.Parse(ele.GetAttribute("coin"), CultureInfo.InvariantCulture);
            rankList.Add(thisRankList);
        }
    }
}
public class Rank
{
    public int num;
    public string name;
    public string say;
    public int itemNum;
    public string itemName;
    public string itemSay;
    public int isGet;
    public double coin;
}
/// <summary>
/// ϵ
/// </summary>
public class LoadTitleXml : MonoBehaviour
{
    public static List<Title> titleList = new List<Title>();
    void Awake()
    {
        titleList.Clear();
        LoadXml();
    }
    void Start()
    {
    }
    void LoadXml()
    {
        // Loads Title rows, each a text label and a double coin value, in file order.
        TextAsset xml = Resources.Load("Xml/Title") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);
        XmlNodeList nodeList = document.GetElementsByTagName("Title");
        foreach (XmlElement ele in nodeList)
        {
            Title thisTitleList = new Title();
            thisTitleList.title = ele.GetAttribute("title");
            thisTitleList.coin = double.Parse(ele.GetAttribute("coin"), CultureInfo.InvariantCulture);
            titleList.Add(thisTitleList);
        }
    }
}
public class Title
{
    public string title;
    public double coin;
}
public class BacKDoor : MonoBehaviour
{
    public GameObject ganmeManager;
    public void AddBlackCard()
    {
        // Passes 1000 to BlackAdd on the static EffectToolFuc.effectToolInstance; if that instance
        // is null, the call throws.
        EffectToolFuc.effectToolInstance.BlackAdd(1000);
    }

}
public class LoadFigure
{
    /// <summary>
    /// Unlike the MonoBehaviour loaders, this keeps no static list: each call parses FigureXml
    /// again and returns a new list.
    /// </summary>
    public static List<Figure> LoadXml()
    {
        List<Figure> figures = new List<Figure>();
        TextAsset xml = Resources.Load("Xml/FigureXml") as TextAsset;
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml.text);//ıxmlļɼڴ
        XmlNodeList nodeList = document.GetElementsByTagName("FigureXml");
        foreach (XmlElement ele in nodeList)
        {
            Figure figure = new Figure();
            figure.Level = int.Parse(ele.GetAttribute("Level"));
            figure.Name = ele.GetAttribute("Name");
            figure.Shop = ele.GetAttribute("Shop");
            figures.Add(figure);
        }
        return figures;
    }
}
public class Figure
{
    public int Level;
    public string Name;
    public string Shop;
}
/// <summary>
/// Moves the banner text object left every frame at speed, and jumps it back to x 2800 once it
/// reaches x -2700 in local space.
/// </summary>
public class ScrollingCanvas : MonoBehaviour
{
    //黬ƶٶ
    public float speed;
    //Ҫʾ
    private string Nonsense = "★招募你的败家天团，来提高你不靠谱产业的赚钱效率吧！★每天都三次免费广告招募机会哦！★获得已有的败家天团成员会使这名成员成员自动升级！★已经获得的败家天团成员可以在你拍的电影中客串助演哦";
    /// <summary>
    /// This is only a default start point; Start replaces its y and z with the text's own, so only
    /// the x of 2800 is used.
    /// </summary>
    private Vector3 position1 = new Vector3(2800, 706, 0);

    void Start()
    {
        GameObject texts = transform.Find("BaiJiaTianTuan/Banner/Text1").gameObject;
        // Keeping the text's own y and z means a wrap only resets the horizontal position, so one
        // pass covers 5500 local units, from 2800 to -2700.
        position1 = new Vector3(2800, texts.transform.localPosition.y, texts.transform.localPosition.z);
    }

    /// <summary>
    /// Looks up Text1 by path each frame and moves it left by speed times deltaTime, so the
    /// movement does not depend on frame rate: at speed 300 and 60 frames per second it moves 5
    /// units a frame. Translate applies the distance along the object's own axes in world units,
    /// while the wrap check reads localPosition.
    /// </summary>
    void Update()
    {
        //ı
        GameObject texts = transform.Find("BaiJiaTianTuan/Banner/Text1").gameObject;
        //ÿִ֡λƶ  
        texts.transform.Translate(Vector2.left * Time.deltaTime * speed);
        //عʱݹ1λ
        if (texts.transform.localPosition.x <= -2700)
        {
            //̫Ը
            texts.transform.localPosition = position1;

        }
    }
}
