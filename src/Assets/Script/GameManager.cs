/*
 * Holds the game's shared state in one MonoBehaviour: currency, multipliers, cooldowns, movie and
 * random-event counters, and references to the UI panels. Awake publishes the instance through a
 * static field, resets the stored progress when SSSave is false, and copies the tables parsed by
 * the XML loader classes into this class's lists. Start sets in-memory defaults, loads the stored
 * values over them when SSSave is true, hides the panels and starts the repeating timers.
 * Persistence uses flat PlayerPrefs keys: save writes each value as a string once per second,
 * readSave parses them back with fallbacks, and reSave overwrites them with starting values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{
    public GameObject canvas;
    public GameObject topPanel;
    public GameObject downBtnPanel;
    public GameObject topBtnPanel;
    public GameObject targetPanel;
    public GameObject investPanel;
    public GameObject expandPanel;
    public GameObject haitianPanel;
    public GameObject blackPanel;
    public GameObject levelUpAniPrefab;
    public GameObject rankPanel;
    public GameObject rankInformationImgPrefab;
    public GameObject playerPanel;
    public GameObject dakaPanel;
    public GameObject baijiaPanel;
    public GameObject gamePanel;
    public GameObject moviePanel;
    public GameObject selectMovieImg;
    public GameObject startMovieBtnGameObject;
    public GameObject informationBG;
    public GameObject informationPrefab;
    public GameObject startMoviePanel;
    public GameObject nowMoviePanel;
    public GameObject resultMoviePanel;
    public GameObject randomPanel;
    public GameObject helpImg;
    /// <summary>
    /// When false, Awake overwrites the stored keys with starting values and Start skips loading,
    /// so the session runs on Start's defaults; when true, Start loads the stored values over those
    /// defaults.
    /// </summary>
    public bool SSSave;
    /// <summary>
    /// Starts at 1, but Start sets it to 0 before any load, and readSave then takes the stored int,
    /// which is 0 when the key is absent. It is the only value saved with SetInt rather than as a
    /// string.
    /// </summary>
    private int talk = 1;

    private double coin;
    private double allCoin;
    private double baijia;
    /// <summary>
    /// Inspector value that Start copies into heika; when SSSave is true, readSave then replaces
    /// heika with the stored value.
    /// </summary>
    public int BlackCard;
    public double heika;
    private int allItemLevelNum;
    private double allItemMultiple;
    private double investAllItemMultiple;
    private int buyTimesType;
    private int itemTargetNum;
    private double expandMultiple;
    private double renqi;
    private int firstHaitian;
    private double haitianCoin;
    private int haitianCD;
    /// <summary>
    /// Static, so other classes can read and change the running cooldown. Start resets it to 0 and
    /// readSave restores it; a value above 0 after loading restarts the haitianCDUpdate coroutine.
    /// </summary>
    public static int nowHaitianCD;
    private int reHaitianCD;
    private int haitianNum;
    private int isReDay;
    private int lastReDay;
    public int getHeikaTimes;
    private int playerRank;
    private int nowRankInformationNum;
    private int headImgNum;
    private int firstTimeReward;
    private int secondTimeReward;
    /// <summary>
    /// Static like nowHaitianCD; Start resets it to 1 and it is saved and loaded with the other
    /// values.
    /// </summary>
    public static int doubleNum;
    private int isChangeName;
    private string playerName;
    private int nowBaijiaNum;
    private int movieTimes;
    private int movieADTimes;
    private int movieStarNum1;
    private int movieStarNum2;
    private int movieStarNum3;
    private int movieType;
    private string movieName;
    private bool isMovie;
    private float allScore;
    private float nowScore;
    private int scoreNum;
    private int movieTime;
    private int movieScoreTime;
    private float clickScore;
    private double ticketMoney;
    private double payMoney;
    private double getMoney;
    private float randomEventTime;
    private float randomEventNeedTime;
    private int randomEventChance;
    private int nowRandomNum;
    public GameObject EffectToolEmptyObj;
    public Material goldTransparent;

    public string longNum;

    /// <summary>
    /// Created empty, so code that reads these lists before anything is added sees Count 0 rather
    /// than a null reference.
    /// </summary>
    public List<GameObject> itemGameObjectList=new List<GameObject>();
    public List<GameObject> targetSelectItemGameObjectList = new List<GameObject>();
    public List<GameObject> nowTargetItemGameObjectList = new List<GameObject>();
    public List<GameObject> investGameObjectList= new List<GameObject>();
    public List<GameObject> haitianTimeGameObjectList = new List<GameObject>();
    public List<GameObject> rankGameObjectList = new List<GameObject>();
    public List<GameObject> titleGameObjectList = new List<GameObject>();
    public List<GameObject> meiriTaskGameObjectList = new List<GameObject>();
    public List<GameObject> movieStarGameObjectList = new List<GameObject>();
    public List<GameObject> starList = new List<GameObject>();
    public List<GameObject> starResultList = new List<GameObject>();


    public Sprite renqiImage;
    public Sprite iconImag;
    public Image haitianIconObj;
    //TopPanel
    private Text renqiText;
    private Text renqiAddText;
    //DownPanel
    private Text needCoinText;
    private Text nowCoinText;
    //HaitianPanel
    private Text haitianResultRenqiText;
    private Text haitianResultCoinText;
    private GameObject tempHaitianImagefalse;
    private GameObject haitianImagetrue;
    private GameObject haitianAdsIcon;
    private GameObject haitianHeikaIcon;
    private GameObject haitianPalneBlack;
    private GameObject haitianPalneAD;
    private Vector3 haitianBoatOrigenPos;
    public GameObject haitianPalneResult;
    //HelpImg
    private Text helpText;
    private Sprite[] haiTianNumSpriteArr;
    private GameObject timeBgObj;
    private GameObject middlePanelObj;
    private GameObject boatObj;

    public bool novicGuidebool;



    public Transform[] expandRoomArr;
    public Text heikaText;
    public Text heikaText_Expand;



    /// <summary>
    /// Set in Awake; since Unity runs every Awake in a scene before any Start, other scripts can
    /// use it from their Start onward. If two GameManagers exist, the last one to wake is kept.
    /// </summary>
    public static GameManager instanceGameManager;

    public bool boolHaitianButton;

    void Awake()
    {
        // Assigned first, so the rest of Awake and anything it calls can already reach this object
        // through the static field.
        instanceGameManager = this;

        if (SSSave == false)
        {
            // Writes a starting value for each key, with the baijia key set to "10", so a later
            // readSave finds these strings instead of its own fallbacks.
            reSave();
        }
        // Takes the tables the loader classes have already parsed. save, readSave and reSave loop
        // over these lists, so their Count decides how many indexed keys exist.
        itemList = LoadItemXml.itemList;
        itemLevelUpOneList = LoadItemLevelUpOneXml.itemLevelUpOneList;
        itemLevelUpTwoList = LoadItemLevelUpTwoXml.itemLevelUpTwoList;
        itemLevelUpAllList = LoadItemLevelUpAllXml.itemLevelUpAllList;
        itemLevelUpNineList = LoadItemLevelUpNineXml.itemLevelUpNineList;
        allItemTargetList = LoadAllItemLevelXml.allItemTargetList;
        investList = LoadInvestXml.investList;
        rankList = LoadRankXml.rankList;
        titleList = LoadTitleXml.titleList;
        meiriTaskList = LoadMeiriTaskXml.meiriTaskList;
        baijiaList = LoadBaijiaXml.baijiaList;
        movieStarList = LoadMovieStarXml.movieStarList;
        movieScoreList = LoadMovieScoreXml.movieScoreList;
        randomList = LoadRandomXml.randomList;
    }



    void Start()
    {
        // Reset here so that a session without loading runs with 0; readSave replaces it when
        // SSSave is true.
        talk = 0;
        SetHaitianSpriteArr();
        intHaitianShowObj();


        // In-memory defaults. readSave overwrites only the saved subset; fields it does not touch,
        // such as buyTimesType, itemTargetNum, playerRank, isReDay and the movie score fields,
        // start each session with these values.
        coin = 0;
        allCoin = 0;
        baijia = 50;
        // Copies the Inspector value; readSave falls back to "0" for this key, not to BlackCard.
        heika = BlackCard;
        allItemLevelNum = 0;
        allItemMultiple = 1;
        investAllItemMultiple = 1;
        buyTimesType = 0;
        itemTargetNum = 1;
        expandMultiple = 1;
        renqi = 1;
        firstHaitian = 0;
        haitianCoin = 0;
        haitianCD = 10800;
        nowHaitianCD = 0;
        reHaitianCD = 0;
        haitianNum = 0;
        isReDay = 0;
        lastReDay = 0;
        getHeikaTimes = 5;
        playerRank = 26;
        nowRankInformationNum = 0;
        headImgNum = 1;
        firstTimeReward = 0;
        secondTimeReward = 0;
        doubleNum = 1;
        isChangeName = 0;
        playerName = "player";
        nowBaijiaNum = 0;
        movieTimes = 3;
        movieADTimes = 3;
        movieStarNum1 = 0;
        movieStarNum2 = 0;
        movieStarNum3 = 0;
        movieType = 1;
        movieName = string.Empty;
        isMovie = false;
        allScore = 5.5f;
        nowScore = 0;
        scoreNum = 0;
        movieTime = 0;
        movieScoreTime = 0;
        ticketMoney = 0;
        payMoney = 0;
        getMoney = 0;
        randomEventTime = 0;
        randomEventNeedTime = 300;
        randomEventChance = 7;
        nowRandomNum = 0;

        // Schedules allItemViewUpdate with no delay and a 0.5 second period. The direct call after
        // loading redraws the view with the loaded values instead of waiting for the schedule.
        InvokeRepeating("allItemViewUpdate", 0, 0.5f);
        if (SSSave == true)
        {
            readSave();
        }
        allItemViewUpdate();
        // Every listed panel starts hidden, so only the main view is visible until a button opens
        // one.
        targetPanel.SetActive(false);
        investPanel.SetActive(false);
        expandPanel.SetActive(false);
        haitianPanel.SetActive(false);
        rankPanel.SetActive(false);
        blackPanel.SetActive(false);
        playerPanel.SetActive(false);
        dakaPanel.SetActive(false);
        gamePanel.SetActive(false);
        nowMoviePanel.SetActive(false);
        resultMoviePanel.SetActive(false);
        moviePanel.SetActive(false);
        randomPanel.SetActive(false);
        helpImg.SetActive(false);

        // Called after readSave, so the texts and header are built from the loaded values rather
        // than the defaults.
        heikaTextUpdate(0);
        baijiaTextUpdate(0);
        buyTimesTypeUpdate();
        headUpdate();
        StartCoroutine(itemTimeUpdate());
        // Checked after the load, so a cooldown saved above 0 resumes counting; with 0 no
        // coroutine starts.
        if (nowHaitianCD > 0)
        {
            StartCoroutine(haitianCDUpdate());
        }
        // Each of these runs one second after Start and then once a second. save thus rewrites
        // every key, including one group per list entry, each second.
        InvokeRepeating("save", 1, 1);
        InvokeRepeating("haitianUpdate", 1, 1);
        InvokeRepeating("reDay", 1, 1);
        InvokeRepeating("dakaViewUpdate", 1, 1);
        InvokeRepeating("rankUpdate", 1, 1);
        InvokeRepeating("playerTitleUpdate", 1, 1);

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame: the start button shows only while movieStarNum1 is nonzero and the
        // name field's text differs from a single space, and hides otherwise. Find and
        // GetComponent are repeated on each check.
        if (movieStarNum1 != 0 && selectMovieImg.transform.Find("MovieName").GetComponent<InputField>().text != " ")
        {
            startMovieBtnGameObject.SetActive(true);
        }
        else
        {
            startMovieBtnGameObject.SetActive(false);
        }

    }
    /// <summary>
    /// PlayerPrefs has no setter for double, so every number is stored as its ToString text, and
    /// readSave must parse each key back with the matching type.
    /// </summary>
    public void save()
    {
        PlayerPrefs.SetString("coin", coin.ToString());
        PlayerPrefs.SetString("allCoin", allCoin.ToString());
        PlayerPrefs.SetString("baijia", baijia.ToString());
        PlayerPrefs.SetString("heika", heika.ToString());
        PlayerPrefs.SetString("allItemLevelNum", allItemLevelNum.ToString());
        PlayerPrefs.SetString("allItemMultiple", allItemMultiple.ToString());
        PlayerPrefs.SetString("investAllItemMultiple", investAllItemMultiple.ToString());
        PlayerPrefs.SetString("expandMultiple", expandMultiple.ToString());
        PlayerPrefs.SetString("renqi", renqi.ToString());
        PlayerPrefs.SetString("firstHaitian", firstHaitian.ToString());
        PlayerPrefs.SetString("haitianCoin", haitianCoin.ToString());
        PlayerPrefs.SetString("nowHaitianCD", nowHaitianCD.ToString());
        PlayerPrefs.SetString("reHaitianCD", reHaitianCD.ToString());
        PlayerPrefs.SetString("haitianNum", haitianNum.ToString());
        PlayerPrefs.SetString("lastReDay", lastReDay.ToString());
        PlayerPrefs.SetString("getHeikaTimes", getHeikaTimes.ToString());
        PlayerPrefs.SetString("firstTimeReward", firstTimeReward.ToString());
        PlayerPrefs.SetString("secondTimeReward", secondTimeReward.ToString());
        PlayerPrefs.SetString("doubleNum", doubleNum.ToString());
        PlayerPrefs.SetString("playerName", playerName);
        PlayerPrefs.SetString("nowBaijiaNum", nowBaijiaNum.ToString());
        PlayerPrefs.SetString("movieTimes", movieTimes.ToString());
        PlayerPrefs.SetString("movieADTimes", movieADTimes.ToString());
        PlayerPrefs.SetString("headImgNum", headImgNum.ToString());

        // Keys carry the list index, for example level0, level1, so stored entries line up with
        // table rows only while the XML tables keep their order and length.
        for (int i = 0; i < itemList.Count; i++)
        {
            PlayerPrefs.SetString("unLock" + i.ToString(), itemList[i].unLock.ToString());
            PlayerPrefs.SetString("level" + i.ToString(), itemList[i].level.ToString());
            PlayerPrefs.SetString("timeMultiple" + i.ToString(), itemList[i].timeMultiple.ToString());
            PlayerPrefs.SetString("coinMultiple" + i.ToString(), itemList[i].coinMultiple.ToString());
            PlayerPrefs.SetString("investCoinMultiple" + i.ToString(), itemList[i].investCoinMultiple.ToString());
        }
        for (int i = 0; i < investList.Count; i++)
        {
            PlayerPrefs.SetString("isInvest" + i.ToString(), investList[i].isInvest.ToString());
            PlayerPrefs.SetString("isView" + i.ToString(), investList[i].isView.ToString());
        }
        for (int i = 0; i < rankList.Count; i++)
        {
            PlayerPrefs.SetString("isGet" + i.ToString(), rankList[i].isGet.ToString());
        }
        for (int i = 0; i < meiriTaskList.Count; i++)
        {
            PlayerPrefs.SetString("meiriNowRate" + i.ToString(), meiriTaskList[i].nowRate.ToString());
            PlayerPrefs.SetString("meiriIsGet" + i.ToString(), meiriTaskList[i].isGet.ToString());
            PlayerPrefs.SetString("meiriCanGet" + i.ToString(), meiriTaskList[i].canGet.ToString());
        }
        for (int i = 0; i < GameManager.baijiaList.Count; i++)
        {
            PlayerPrefs.SetString("baijiaRate" + i.ToString(), GameManager.baijiaList[i].nowRate.ToString());
            PlayerPrefs.SetString("baijiaGet" + i.ToString(), GameManager.baijiaList[i].isGet.ToString());

        }
        // Stores the title label's current text from the UI rather than from a field; readSave
        // writes it straight back into the same label.
        PlayerPrefs.SetString("NowTitle", topPanel.transform.Find("TitleImg").transform.Find("Text").GetComponent<Text>().text.ToString());

        PlayerPrefs.SetInt("talk", talk);
    }
    public void readSave()
    {
        // Most fallbacks equal Start's defaults, so a missing key leaves the value Start set. A
        // stored string that is not a number makes Parse throw, which stops the rest of the load.
        coin = double.Parse(PlayerPrefs.GetString("coin", "0"));
        allCoin = double.Parse(PlayerPrefs.GetString("allCoin", "0"));
        baijia = double.Parse(PlayerPrefs.GetString("baijia", "50"));
        heika = double.Parse(PlayerPrefs.GetString("heika", "0"));
        allItemLevelNum = int.Parse(PlayerPrefs.GetString("allItemLevelNum", "0"));
        allItemMultiple = double.Parse(PlayerPrefs.GetString("allItemMultiple", "1"));
        investAllItemMultiple = double.Parse(PlayerPrefs.GetString("investAllItemMultiple", "1"));
        expandMultiple = double.Parse(PlayerPrefs.GetString("expandMultiple", "1"));
        renqi = double.Parse(PlayerPrefs.GetString("renqi", "1"));
        firstHaitian = int.Parse(PlayerPrefs.GetString("firstHaitian", "0"));
        haitianCoin = double.Parse(PlayerPrefs.GetString("haitianCoin", "0"));
        // Loaded before Start checks it, which is what lets the cooldown coroutine resume after a
        // restart.
        nowHaitianCD = int.Parse(PlayerPrefs.GetString("nowHaitianCD", "0"));
        reHaitianCD = int.Parse(PlayerPrefs.GetString("reHaitianCD", "0"));
        haitianNum = int.Parse(PlayerPrefs.GetString("haitianNum", "0"));
        lastReDay = int.Parse(PlayerPrefs.GetString("lastReDay", "0"));
        getHeikaTimes = int.Parse(PlayerPrefs.GetString("getHeikaTimes", "5"));
        firstTimeReward = int.Parse(PlayerPrefs.GetString("firstTimeReward", "0"));
        secondTimeReward = int.Parse(PlayerPrefs.GetString("secondTimeReward", "0"));
        doubleNum = int.Parse(PlayerPrefs.GetString("doubleNum", "1"));
        playerName = PlayerPrefs.GetString("playerName", "player");
        nowBaijiaNum = int.Parse(PlayerPrefs.GetString("nowBaijiaNum", "0"));
        movieTimes = int.Parse(PlayerPrefs.GetString("movieTimes", "3"));
        movieADTimes = int.Parse(PlayerPrefs.GetString("movieADTimes", "3"));
        headImgNum = int.Parse(PlayerPrefs.GetString("headImgNum", "1"));
        for (int i = 0; i < itemList.Count; i++)
        {
            // Fallbacks give a locked item at level 1 with all multipliers 1 when no entry was
            // saved for index i.
            itemList[i].unLock = int.Parse(PlayerPrefs.GetString("unLock" + i.ToString(), "0"));
            itemList[i].level = int.Parse(PlayerPrefs.GetString("level" + i.ToString(), "1"));
            // The three multipliers are parsed as float, so a stored value is read back at float
            // precision.
            itemList[i].timeMultiple = float.Parse(PlayerPrefs.GetString("timeMultiple" + i.ToString(), "1"));
            itemList[i].coinMultiple = float.Parse(PlayerPrefs.GetString("coinMultiple" + i.ToString(), "1"));
            itemList[i].investCoinMultiple = float.Parse(PlayerPrefs.GetString("investCoinMultiple" + i.ToString(), "1"));
        }
        for (int i = 0; i < investList.Count; i++)
        {
            investList[i].isInvest = int.Parse(PlayerPrefs.GetString("isInvest" + i.ToString(), "0"));
            investList[i].isView = int.Parse(PlayerPrefs.GetString("isView" + i.ToString(), "0"));
        }
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].isGet = int.Parse(PlayerPrefs.GetString("isGet" + i.ToString(), "0"));
        }
        for (int i = 0; i < meiriTaskList.Count; i++)
        {
            meiriTaskList[i].nowRate = int.Parse(PlayerPrefs.GetString("meiriNowRate" + i.ToString(), "0"));
            meiriTaskList[i].isGet = int.Parse(PlayerPrefs.GetString("meiriIsGet" + i.ToString(), "0"));
            meiriTaskList[i].canGet = int.Parse(PlayerPrefs.GetString("meiriCanGet" + i.ToString(), "0"));
        }
        for (int i = 0; i < GameManager.baijiaList.Count; i++)
        {
            // Parsed as double, unlike the int progress of the daily tasks above.
            GameManager.baijiaList[i].nowRate = double.Parse(PlayerPrefs.GetString("baijiaRate" + i.ToString(), "0"));
            GameManager.baijiaList[i].isGet = int.Parse(PlayerPrefs.GetString("baijiaGet" + i.ToString(), "0"));

        }
        // With no stored title the label shows "0".
        topPanel.transform.Find("TitleImg").transform.Find("Text").GetComponent<Text>().text = PlayerPrefs.GetString("NowTitle", "0");
        // GetInt without a default returns 0 when the key is missing.
        talk = PlayerPrefs.GetInt("talk");
    }
    /// <summary>
    /// Overwrites every per-value and per-entry key with a starting value. Unlike readSave's
    /// fallback of 50, baijia is reset to "10"; NowTitle and talk are not written, so they keep
    /// their stored values.
    /// </summary>
    public void reSave()
    {
        PlayerPrefs.SetString("coin", "0");
        PlayerPrefs.SetString("allCoin", "0");
        PlayerPrefs.SetString("baijia", "10");
        PlayerPrefs.SetString("heika", "0");
        PlayerPrefs.SetString("allItemLevelNum", "0");
        PlayerPrefs.SetString("allItemMultiple", "1");
        PlayerPrefs.SetString("investAllItemMultiple", "1");
        PlayerPrefs.SetString("expandMultiple", "1");
        PlayerPrefs.SetString("renqi", "1");
        PlayerPrefs.SetString("firstHaitian", "0");
        PlayerPrefs.SetString("haitianCoin", "0");
        PlayerPrefs.SetString("nowHaitianCD", "0");
        PlayerPrefs.SetString("reHaitianCD", "0");
        PlayerPrefs.SetString("haitianNum", "0");
        PlayerPrefs.SetString("lastReDay", "0");
        PlayerPrefs.SetString("getHeikaTimes", "5");
        PlayerPrefs.SetString("firstTimeReward", "0");
        PlayerPrefs.SetString("secondTimeReward", "0");
        PlayerPrefs.SetString("doubleNum", "1");
        PlayerPrefs.SetString("playerName", "player");
        PlayerPrefs.SetString("nowBaijiaNum", "0");
        PlayerPrefs.SetString("movieTimes", "3");
        PlayerPrefs.SetString("movieADTimes", "3");
        PlayerPrefs.SetString("headImgNum", "1");
        // Loops use the current table counts, so keys for indexes at or beyond Count keep whatever
        // they held before.
        for (int i = 0; i < itemList.Count; i++)
        {
            PlayerPrefs.SetString("unLock" + i.ToString(), "0");
            PlayerPrefs.SetString("level" + i.ToString(), "1");
            PlayerPrefs.SetString("timeMultiple" + i.ToString(), "1");
            PlayerPrefs.SetString("coinMultiple" + i.ToString(), "1");
            PlayerPrefs.SetString("investCoinMultiple" + i.ToString(), "1");
        }
        for (int i = 0; i < investList.Count; i++)
        {
            PlayerPrefs.SetString("isInvest" + i.ToString(), "0");
            PlayerPrefs.SetString("isView" + i.ToString(), "0");
        }
        for (int i = 0; i < rankList.Count; i++)
        {
            PlayerPrefs.SetString("isGet" + i.ToString(), "0");
        }
        for (int i = 0; i < meiriTaskList.Count; i++)
        {
            PlayerPrefs.SetString("meiriNowRate" + i.ToString(), "0");
            PlayerPrefs.SetString("meiriIsGet" + i.ToString(), "0");
            PlayerPrefs.SetString("meiriCanGet" + i.ToString(), "0");
        }
        for (int i = 0; i < GameManager.baijiaList.Count; i++)
        {
            PlayerPrefs.SetString("baijiaRate" + i.ToString(), "0");
            PlayerPrefs.SetString("baijiaGet" + i.ToString(), "0");

        }
    }
}
