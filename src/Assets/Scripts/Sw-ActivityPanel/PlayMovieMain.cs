/*
 * Runs a movie-making activity panel. The player picks one of three scripts and pays its price,
 * then picks a main actor and up to three support actors. Genre matches and support groups build
 * the earnings multiplier MovieBuff. Filming starts a barrage loop, and StartUpPillar draws up to
 * ten box-office days into TotalEarning. The reward panel then pays EarningsPerSecond ×
 * TotalEarning × 120 × MovieBuff, either at once or doubled after a rewarded video. State moves
 * between steps only through fields (MovieOrder, MainActorNum, MovieBuff, _supportBuff,
 * TotalEarning) and the active state of Mark and BackLight objects, and every money change is sent
 * through MainCommand rather than written to _playerInfo here.
 */
using System;
using System.Collections;
using DG.Tweening;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every UI element is reached with Transform.Find and a hard-coded child path below this object.
/// Renaming or moving a child breaks the matching call at runtime, because Find returns null and
/// the member access that follows throws.
/// </summary>
public class PlayMovieMain : MonoBehaviour
{
    public static PlayMovieMain instancePlayMovieMain;
    /// <summary>
    /// Source for the balance, earning rate, support unlock levels and free-play count that are
    /// read throughout; it is assigned in the inspector or by UpdateData.
    /// </summary>
    public PlayerInfo _playerInfo;
    /// <summary>
    /// Chosen script slot, 1 to 3. ChooseMovie uses MovieOrder - 1 as an index into
    /// PlayMovieLoad.AnyMovie, uses MovieOrder + 2 for the second genre, and uses the number itself
    /// in the Scenario child path "Movie" + MovieOrder. The barrage loop also passes it on every
    /// tick.
    /// </summary>
    public int MovieOrder;
    /// <summary>
    /// Holds the script's default title written by ChooseMovie; ChangeName falls back to it when
    /// the rename input is empty.
    /// </summary>
    public Text MovieNameNow;
    /// <summary>
    /// Text of the rename input, where an empty string means keep the default title.
    /// </summary>
    public Text MovieChangeName;
    /// <summary>
    /// Main-actor genre display: ChooseMain puts the actor portrait under FigureImg, and
    /// SetMainType appends each matching genre to the Text2/Text child.
    /// </summary>
    public GameObject Combo1;
    /// <summary>
    /// Support group display: the three FigureImgContent images mirror support slots 1 to 3, and
    /// Text1/Text and Text2/Text receive the bonus label and group name from SetSupportType.
    /// </summary>
    public GameObject Combo2;
    /// <summary>
    /// Earnings multiplier used by the reward texts, the bars and the payout. SetMainType sets the
    /// base to 1, or to 2 when the main actor's genre list hits a script genre, and support groups
    /// add on top. Example: a genre match plus one pair group gives 2 + 1 = 3, shown as +200%.
    /// </summary>
    public float MovieBuff;
    /// <summary>
    /// Part of MovieBuff that comes from support groups. SetSupportType subtracts it to recover the
    /// base, recomputes the groups and stores the new difference. SetMainType resets the base and
    /// adds it back, so both parts stay consistent whichever method runs last.
    /// </summary>
    private float _supportBuff;

    public GameObject BackDoor;

    /// <summary>
    /// Script prices filled by MovieCost. ChooseMovie deducts the one matching MovieOrder, and
    /// JudgeScenarioCost compares all three with the balance every second.
    /// </summary>
    public LargeValue Moive1Cost;
    public LargeValue Moive2Cost;
    public LargeValue Moive3Cost;
    
    /// <summary>
    /// Main-actor prices filled by ActorCost and chosen by MainActorNum in Filming. Only
    /// MainActor3Cost decides whether the filming button is unlocked.
    /// </summary>
    public LargeValue MainActor1Cost;
    public LargeValue MainActor2Cost;
    public LargeValue MainActor3Cost;
    public LargeValue MainActor4Cost;
    public LargeValue MainActor5Cost;
    /// <summary>
    /// Selected main actor, 1 to 5; ChooseMovie sets it to 3 by default.
    /// </summary>
    public int MainActorNum;

    /// <summary>
    /// Slot highlights that also mark the slot being edited. BackLight1 is the main slot, and
    /// BackLight2 to BackLight4 are support slots Member1 to Member3 in ChooseSupport. ChooseActors
    /// keeps at most one of them on.
    /// </summary>
    public GameObject BackLight1;
    public GameObject BackLight2;
    public GameObject BackLight3;
    public GameObject BackLight4;

    /// <summary>
    /// Ten bars of the box-office histogram; StartUpPillar(n) animates Pillar n for day n.
    /// </summary>
    public GameObject Pillar1;
    public GameObject Pillar2;
    public GameObject Pillar3;
    public GameObject Pillar4;
    public GameObject Pillar5;
    public GameObject Pillar6;
    public GameObject Pillar7;
    public GameObject Pillar8;
    public GameObject Pillar9;
    public GameObject Pillar10;

    /// <summary>
    /// Scratch value overwritten by StartUpPillar, ShowAfterglowPillar and
    /// ShowEarningAndCostPillars; only the current call's value matters.
    /// </summary>
    public float PillarSize;
    /// <summary>
    /// Sum of the daily bar sizes, reset when day 1 is drawn. Each day adds 0.1 to 1, so ten days
    /// total between 1 and 10. Payouts multiply it by 120 and by EarningsPerSecond.
    /// </summary>
    public float TotalEarning;
    /// <summary>
    /// Shown box office: EarningsPerSecond × TotalEarning × 120, before MovieBuff is applied.
    /// </summary>
    public LargeValue TotalEarningBaijia;
    /// <summary>
    /// Review score rolled by GetScore; the range it falls in also picks the result icon.
    /// </summary>
    public float MovieScore;
    
    /// <summary>
    /// Horizontal bars on the reward panel (review afterglow, earnings and cost), each animated
    /// through its LateralMovement component.
    /// </summary>
    public  GameObject  ReviewBar;
    public  GameObject  EarningBar;
    public  GameObject  CostBar;


    /// <summary>
    /// Stores the PlayerInfo that later reads of balance, rate, unlock levels and free plays go
    /// through; nothing on the panel is redrawn here.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }




    private void Update()
    {
    }

    /// <summary>
    /// Starts with the multiplier at 1 and the UnButton child of every script's choose button
    /// active. The affordability loop launched at the end switches those children off on its first
    /// pass for each script the balance can pay for.
    /// </summary>
    private void Start()
    {
        MovieBuff = 1;
        transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/UnButton").gameObject.SetActive(true);
        transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail1/ChooseButton/UnButton").gameObject.SetActive(true);


        transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/UnButton").gameObject.SetActive(true);
        transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail2/ChooseButton/UnButton").gameObject.SetActive(true);


        transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/UnButton").gameObject.SetActive(true);
        transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail3/ChooseButton/UnButton").gameObject.SetActive(true);

        
        

        // A coroutine runs up to its first yield inside StartCoroutine, so _playerInfo is read
        // right here and must already be set.
        StartCoroutine(JudgeScenarioCost());
    }


    /// <summary>
    /// StartCoroutine does not stop an earlier instance, so each call adds another one-second check
    /// that runs alongside the loop Start launched.
    /// </summary>
    public void Start_JudgeScenarioCost()
    {
        StartCoroutine(JudgeScenarioCost());
    }

    /// <summary>
    /// Commits the player to script _MovieOrder (1 to 3). It charges the price, swaps the script
    /// picker for the actor picker and resets both multiplier parts. It then copies the script's
    /// name, genres, introduction and image into the filming, reward and result panels, and finally
    /// rebuilds the actor slots into a default state.
    /// </summary>
    public void ChooseMovie(int _MovieOrder)
    {
        MovieOrder = _MovieOrder;
        // The charge is sent as the new balance (current balance minus the price) through
        // MainCommand; an order value outside 1 to 3 charges nothing.
        if (MovieOrder == 1)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - Moive1Cost);
        }
        if (MovieOrder == 2)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - Moive2Cost);
        }
        if (MovieOrder == 3)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - Moive3Cost);
        }

        transform.Find("PlayMovie/ChoosePlay").gameObject.SetActive(false);
        transform.Find("PlayMovie/ChooseActors").gameObject.SetActive(true);
        // Both multiplier parts are reset before the slots are rebuilt below, so the first
        // SetSupportType call starts from base 1 with no support share to strip.
        _supportBuff = 0;

        MovieBuff = 1;
        
        {
            // AnyMovie maps the slot to an entry in the name, genre and introduction arrays. Slot
            // n uses AnyMovie[n - 1] for name, first genre and introduction, and AnyMovie[n + 2]
            // for the second genre, so AnyMovie needs at least six entries; slot 2, for example,
            // reads entries 1 and 4.
            MovieNameNow.text = transform.GetComponent<PlayMovieLoad>().MovieName[transform.GetComponent<PlayMovieLoad>().AnyMovie[MovieOrder-1]];            
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Text1").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().MovieName[transform.GetComponent<PlayMovieLoad>().AnyMovie[MovieOrder-1]];
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().MovieType[transform.GetComponent<PlayMovieLoad>().AnyMovie[MovieOrder-1]];
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().MovieType[transform.GetComponent<PlayMovieLoad>().AnyMovie[MovieOrder+2]];
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieIntroduction/Text").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().MovieIntroduction[transform.GetComponent<PlayMovieLoad>().AnyMovie[MovieOrder-1]];
            // The background is taken from the Scenario card's Movie{n}/MovieImg, the same child
            // the script picker shows.
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/MiddlePanel/Back").GetComponent<Image>().sprite = transform.GetComponent<PlayMovieLoad>().Scenario.transform.Find("Movie" + MovieOrder + "/MovieImg").transform.GetComponent<Image>().sprite; 
            
            // The reward card copies labels already written on the Scenario card, not the
            // PlayMovieLoad arrays used for the filming panel.
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieImg").GetComponent<Image>().sprite = transform.GetComponent<PlayMovieLoad>().Scenario.transform.Find("Movie" + MovieOrder + "/MovieImg").transform.GetComponent<Image>().sprite;
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieName").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().Scenario.transform.Find("Movie" + MovieOrder + "/MovieName").transform.GetComponent<Text>().text;
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieType1/Text").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().Scenario.transform.Find("Movie" + MovieOrder + "/MovieType1/Text").transform.GetComponent<Text>().text;
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieType2/Text").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().Scenario.transform.Find("Movie" + MovieOrder + "/MovieType2/Text").transform.GetComponent<Text>().text;
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieIntroduction/Text").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().Scenario.transform.Find("Movie" + MovieOrder + "/MovieIntroduction/Text").transform.GetComponent<Text>().text;
            
            // The result title is wrapped in 《》 brackets; ChangeName rewrites this same label.
            transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/Text").GetComponent<Text>().text ="《" + transform.GetComponent<PlayMovieLoad>().MovieName[transform.GetComponent<PlayMovieLoad>().AnyMovie[MovieOrder-1]] + "》";
        }
        // Each ChooseActors(k) lights one support slot, and the two ChooseSupport(1) calls toggle
        // support member 1 there. When member 1 starts unmarked, the first call marks it and puts
        // it in the lit slot, and the second finds it marked with its sprite in that slot and
        // empties the slot through CloseSupportFigureImg. Repeated for slots 1 to 3, this leaves
        // all three support slots empty.
        ChooseActors(2);
        ChooseSupport(1);    
        ChooseSupport(1);
                            
        ChooseActors(3);
        ChooseSupport(1);
        ChooseSupport(1);
                            
        ChooseActors(4);
        ChooseSupport(1);
        ChooseSupport(1);

        // Ends on the main slot with main actor 3 selected and the main list shown. ChooseMain(3)
        // also reruns genre matching against the genre labels written just above.
        ChooseActors(1);
        ChooseMain(3);
        ChooseMainPanel();
        
        UpdateSupportMember();
    }

    /// <summary>
    /// Shows each of the eleven support members whose BaijiaTianTuanLevel entry is above 1, so that
    /// array needs at least eleven entries, and members are only switched on here, never off. The
    /// scroll content height then grows in bands of three. Example: five unlocked gives j = 5,
    /// which falls in the 4 to 6 band and sets height 970.
    /// </summary>
    public void UpdateSupportMember()
    {
        var j = 0;
        // i runs from 1 to 11 to match the child names Member1 to Member11, while the level array
        // is read from index 0.
        for (var i = 1; i <= 11; i++)
        {
            if (_playerInfo.BaijiaTianTuanLevel[i-1] > 1)
            {
                transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member" + i).gameObject.SetActive(true);
                j++;
            }
        }
        GameObject Content;
        Content = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content").gameObject;
        // Width stays 924 in every band. Zero to three unlocked keeps 630, and ten or more uses
        // the tallest height, 1900.
        if (j >= 0 && j <=3)
        {
            Content.GetComponent<RectTransform>().sizeDelta = new Vector2(924, 630);
        }

        if (j >= 4 && j <=6)
        {
            Content.GetComponent<RectTransform>().sizeDelta = new Vector2(924, 970);
        }

        if (j >= 7 && j <=9)
        {
            Content.GetComponent<RectTransform>().sizeDelta = new Vector2(924, 1420);
        }

        if (j >= 10)
        {
            Content.GetComponent<RectTransform>().sizeDelta = new Vector2(924, 1900);
        }
    }

    /// <summary>
    /// Writes the rename input to the filming title, the reward card name and the bracketed result
    /// title. An empty input restores the default title that ChooseMovie stored in MovieNameNow.
    /// </summary>
    public void ChangeName()
    {
        if (MovieChangeName.text != string.Empty)
        {
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Text1").GetComponent<Text>().text = MovieChangeName.text;
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieName").GetComponent<Text>().text = MovieChangeName.text;
            transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/Text").GetComponent<Text>().text = "《" + MovieChangeName.text + "》";
        }
        else
        {
            transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Text1").GetComponent<Text>().text = MovieNameNow.text;
            transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieName").GetComponent<Text>().text = MovieNameNow.text;
            transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/Text").GetComponent<Text>().text = "《" + MovieNameNow.text + "》";

        }
    }
    
    /// <summary>
    /// Endless loop that runs once per second. For each script it switches off the UnButton child
    /// on both the list card and the detail card when the price is strictly below the balance, and
    /// switches it on otherwise, so a price equal to the balance counts as unaffordable. The
    /// filming button follows MainActor3Cost only, and swaps its label together with its UnButton.
    /// </summary>
    private IEnumerator JudgeScenarioCost()
    {
        while (true)
        {
            //电影1/2/3
            if (Moive1Cost < _playerInfo.BaiJiaMoney)
            {
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/UnButton").gameObject.SetActive(false);
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail1/ChooseButton/UnButton").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/UnButton").gameObject.SetActive(true);
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail1/ChooseButton/UnButton").gameObject.SetActive(true);
            }

            if (Moive2Cost < _playerInfo.BaiJiaMoney)
            {
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/UnButton").gameObject.SetActive(false);
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail2/ChooseButton/UnButton").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/UnButton").gameObject.SetActive(true);
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail2/ChooseButton/UnButton").gameObject.SetActive(true);
            }

            if (Moive3Cost < _playerInfo.BaiJiaMoney)
            {
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/UnButton").gameObject.SetActive(false);
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail3/ChooseButton/UnButton").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/UnButton").gameObject.SetActive(true);
                transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail3/ChooseButton/UnButton").gameObject.SetActive(true);
            }
            //主演
            if (MainActor3Cost < _playerInfo.BaiJiaMoney)
            {
                transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ActionButton/UnButton").gameObject.SetActive(false);
                transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ActionButton/Text").GetComponent<Text>().text = "拍摄";
            }
            else
            {
                transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ActionButton/UnButton").gameObject.SetActive(true);
                transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ActionButton/Text").GetComponent<Text>().text = "片酬不足";
            }

            
            
            
            
            
            // The one-second wait means balance changes made elsewhere reach the buttons within
            // about a second.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Charges the selected main actor's price (a MainActorNum outside 1 to 5 charges nothing),
    /// swaps the actor picker for the filming panel and restarts the barrage loop.
    /// </summary>
    public void Filming()
    {
        if (MainActorNum == 1)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - MainActor1Cost);
        }
        if (MainActorNum == 2)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - MainActor2Cost);
        }
        if (MainActorNum == 3)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - MainActor3Cost);
        }
        if (MainActorNum == 4)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - MainActor4Cost);
        }
        if (MainActorNum == 5)
        {
            MainCommand.Send("PlayInfo_Set_BaijiaMoney", _playerInfo.BaiJiaMoney - MainActor5Cost);
        }
        
        transform.Find("PlayMovie/ChooseActors").gameObject.SetActive(false);
        transform.Find("PlayMovie/MakingMovie").gameObject.SetActive(true);
        
        // Both calls use the string overload because StopCoroutine(string) only stops coroutines
        // started by name. Stopping first keeps a repeated Filming from running two barrage loops.
        StopCoroutine("LaunchBarrageMovie");
        StartCoroutine("LaunchBarrageMovie");
    }

    /// <summary>
    /// Swaps the filming panel for the reward panel, stops the barrage and animates the review and
    /// earning/cost bars. The earning bar reads TotalEarning and MovieBuff as they stand at this
    /// moment.
    /// </summary>
    public void CheckResult()
    {
        transform.Find("PlayMovie/MakingMovie").gameObject.SetActive(false);
        transform.Find("PlayMovie/MovieReward").gameObject.SetActive(true);
        
        StopCoroutine("LaunchBarrageMovie");
        
        //生成图标，电影余温
        ShowAfterglowPillar();
        //生成图标 盈利 和 制作成本
        ShowEarningAndCostPillars();
    }

    /// <summary>
    /// Draws fresh script prices from the earning rate. Integer Random.Range excludes its upper
    /// bound, so each roll is 25 to 34, and each price gets its own roll, with script 2 multiplied
    /// by 3 and script 3 by 5. Example: rate 100 with rolls 30, 28 and 33 gives 3000, 8400 and
    /// 16500.
    /// </summary>
    public void MovieCost()
    {
        
        Moive1Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(25, 35);
        Moive2Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(25, 35) * 3;
        Moive3Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(25, 35) * 5;
    }

    /// <summary>
    /// Draws the five main-actor prices, each from its own integer roll of 55 to 64 times the
    /// earning rate and the trailing factor.
    /// </summary>
    public void ActorCost()
    {
        MainActor1Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(55, 65) * 0;
        MainActor2Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(55, 65) * 0;
        MainActor3Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(55, 65) * 0;
        MainActor4Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(55, 65) * 0;
        MainActor5Cost = _playerInfo.EarningsPerSecond * UnityEngine.Random.Range(55, 65) * 0;
    }
    

    /// <summary>
    /// Shows the main-actor list and hides the support list; ChooseSupportPanel does the reverse.
    /// </summary>
    public void ChooseMainPanel()
    {
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList").gameObject.SetActive(true);
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList").gameObject.SetActive(false);
    }

    public void ChooseSupportPanel()
    {
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList").gameObject.SetActive(false);
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList").gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Selects main actor _MainNum (1 to 5). It moves the mark in the main list and fills the main
    /// slot, the Combo1 portrait and the filming panel's lead portrait and name. It then clears the
    /// Combo1 genre text and reapplies genre matching.
    /// </summary>
    public void ChooseMain(int _MainNum)
    {
        MainActorNum = _MainNum;
        {
            // These lookups are captured by the load callbacks below, so the callbacks write to
            // the same objects even if they run later.
            Transform ChooseMainActor = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseMainActor");
            Transform MainActorList = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content");
            Transform MakingMovie = transform.Find("PlayMovie/MakingMovie");

            for (var i = 1; i <= 5; i++)
            {
                // All five marks are cleared before the chosen one is set, so exactly one main
                // actor ends up marked; this needs 1 to 5 because child Member{n} must exist.
                MainActorList.Find("Member" + i + "/Mark").gameObject.SetActive(false);
            }
            MainActorList.Find("Member" + MainActorNum + "/Mark").gameObject.SetActive(true);

            // Hides the main slot's Add placeholder now that an actor fills it.
            ChooseMainActor.Find("Member1/Add").gameObject.SetActive(false);

            // All three loads request the same bundle and the sprite "Main" + MainActorNum. Each
            // callback reads the field MainActorNum when it runs, not when the load was requested.
            // A second ChooseMain before loading finishes therefore makes the earlier callbacks
            // show the newer actor. A callback with isDone false only logs.
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/2 url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/MakeFilms/2 成功！");
                        Sprite sprite = ar.Get<Sprite>("Main" + MainActorNum);
                        ChooseMainActor.Find("Member1/Back2/FigureImg").transform.GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载  Assets/Resources/Textures/MakeFilms/2 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
            // The portrait is shown at once, so it displays whatever sprite it already held until
            // the asynchronous load replaces it.
            ChooseMainActor.Find("Member1/Back2/FigureImg").gameObject.SetActive(true);
            
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/2 url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/MakeFilms/2 成功！");
                        Sprite sprite = ar.Get<Sprite>("Main" + MainActorNum);
                        Combo1.transform.Find("FigureImg").transform.GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/2 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/2 url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/MakeFilms/2 成功！");
                        Sprite sprite = ar.Get<Sprite>("Main" + MainActorNum);
                        MakingMovie.Find("ChoosePlayPanel/DownPanel/Member1/FigureImg").transform.GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/2 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
            // MainName is indexed from 0, hence MainActorNum - 1.
            MakingMovie.Find("ChoosePlayPanel/DownPanel/Member1/Text2").GetComponent<Text>().text = transform.GetComponent<PlayMovieLoad>().MainName[MainActorNum - 1];
            // Emptied here because SetMainType only appends to this text.
            Combo1.transform.Find("Text2/Text").GetComponent<Text>().text = string.Empty;
        }
        
        //类型 2倍加成
        SetMainType(MainActorNum);
    }

    //设置男演员种类
    public void SetMainType(int MainNum)
            {
                // Rebuilds the base multiplier for main actor MainNum. It starts at 1 and becomes
                // 2 when any entry of that actor's MainType array equals either genre label
                // written by ChooseMovie. Further matches keep it at 2, but each one appends its
                // genre, padded by four spaces, to Combo1's text. A MainNum outside 1 to 5 leaves
                // the base at 1.
                MovieBuff = 1;
                // The five cases differ only in which PlayMovieLoad MainType array is scanned.
                switch (MainNum)
                {
                    case 1:
                        for (var i = 1; i <= transform.GetComponent<PlayMovieLoad>().MainType1.Length; i++)
                        {
                            if (transform.GetComponent<PlayMovieLoad>().MainType1[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                      .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                            // Both genre labels are tested on every entry, so when the two labels
                            // hold the same genre one matching entry appends it twice.
                            if (transform.GetComponent<PlayMovieLoad>().MainType1[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                        }
                        break;
                    case 2:
                        for (var i = 1; i <= transform.GetComponent<PlayMovieLoad>().MainType2.Length; i++)
                        {
                            if (transform.GetComponent<PlayMovieLoad>().MainType2[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                            if (transform.GetComponent<PlayMovieLoad>().MainType2[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                        }
                        break;
                    case 3:
                        for (var i = 1; i <= transform.GetComponent<PlayMovieLoad>().MainType3.Length; i++)
                        {
                            if (transform.GetComponent<PlayMovieLoad>().MainType3[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                            if (transform.GetComponent<PlayMovieLoad>().MainType3[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                        }
                        break;
                    case 4:
                        for (var i = 1; i <= transform.GetComponent<PlayMovieLoad>().MainType4.Length; i++)
                        {
                            if (transform.GetComponent<PlayMovieLoad>().MainType4[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                            if (transform.GetComponent<PlayMovieLoad>().MainType4[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                        }
                        break;
                    case 5:
                        for (var i = 1; i <= transform.GetComponent<PlayMovieLoad>().MainType5.Length; i++)
                        {
                            if (transform.GetComponent<PlayMovieLoad>().MainType5[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                            if (transform.GetComponent<PlayMovieLoad>().MainType5[i - 1] ==
                                transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                    .GetComponent<Text>().text)
                            {
                                Combo1.transform.Find("Text2/Text").GetComponent<Text>().text =
                                    Combo1.transform.Find("Text2/Text").GetComponent<Text>().text +
                                    "    " + transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/Text")
                                        .GetComponent<Text>().text + "    ";
                                MovieBuff = 2;
                            }
                        }
                        break;
                }
                // Adds back the support share kept by SetSupportType. Example: a genre match and
                // one trio give 2 + 1.5 = 3.5.
                MovieBuff = MovieBuff + _supportBuff;
            }
    
    //设置组合方式、效果
    public void ChooseSupport(int SupportNum)
    {
        // Toggles support member SupportNum in the slot lit by BackLight2, 3 or 4. A marked member
        // is removed only when the lit slot shows its sprite. An unmarked member is marked, the
        // slot's current occupant is unmarked, and the member is copied into the slot, the filming
        // panel's small member and the Combo2 image, after which the groups are recomputed.
        // Matching is by sprite reference throughout.
        Transform ChooseSupportActor = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor");
        Transform SupportActorList = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content");
        Transform MakingMovie = transform.Find("PlayMovie/MakingMovie");
        
        // Refreshes the unlocked members before their marks are read.
        UpdateSupportMember();
        
        // A member's Mark child is its selected flag, and every branch below reads or sets it.
        if (SupportActorList.Find("Member" + SupportNum + "/Mark").gameObject.activeSelf == true)
        {
            // Removal touches only the lit slot; a member sitting in another slot stays where it
            // is.
            if (BackLight2.gameObject.activeSelf == true && ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").gameObject.activeSelf == true)
            {
                // The test compares sprite references, so the slot must hold the exact sprite
                // taken from this list entry.
                if (ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite ==
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite)
                {
                    CloseSupportFigureImg(1, SupportNum);
                }
            }
            if (BackLight3.gameObject.activeSelf == true && ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").gameObject.activeSelf == true)
            {
                if (ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite ==
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite)
                {
                    CloseSupportFigureImg(2, SupportNum);
                }
            }
            if (BackLight4.gameObject.activeSelf == true && ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").gameObject.activeSelf == true)
            {
                if (ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite ==
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite)
                {
                    CloseSupportFigureImg(3, SupportNum);
                }
            }
        }
        else
        {
            // When no support slot is lit, the member is still marked and the groups recomputed,
            // but no slot receives it.
            SupportActorList.Find("Member" + SupportNum + "/Mark").gameObject.SetActive(true);
            //添加选组合1    
            if (BackLight2.gameObject.activeSelf == true)
            {
                //清除重选
                if (SupportActorList.transform.Find("Member" + SupportNum + "/Back/FigureImg").transform.GetComponent<Image>().sprite !=
                    ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite)
                {
                    // Any list member whose sprite equals the slot's current sprite is unmarked,
                    // which releases the displaced actor. The loop expects the content children to
                    // be named Member1 up to Member{childCount}.
                    for (var i = 1; i <= SupportActorList.childCount; i++)
                    {
                        if (ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite == SupportActorList.transform.Find("Member"+i+"/Back/FigureImg").transform.GetComponent<Image>().sprite)
                        {
                            SupportActorList.transform.Find("Member"+i+"/Mark").gameObject.SetActive(false);
                        }
                    }
                }
                //设定状态
                ChooseSupportActor.transform.Find("Content/Member1/Add").gameObject.SetActive(false);
                ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite =
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
                ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").gameObject.SetActive(true);
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member1/Back/FigureImg").GetComponent<Image>().sprite =
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
                // SupportName is indexed from 0, hence SupportNum - 1.
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member1/Text").GetComponent<Text>().text =
                    transform.GetComponent<PlayMovieLoad>().SupportName[SupportNum - 1];
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member1").gameObject.SetActive(true);
                Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
                Combo2.transform.Find("FigureImgContent/FigureImg1").GetComponent<Image>().sprite = SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
            }
            //添加选组合2
            if (BackLight3.gameObject.activeSelf == true &&
                SupportActorList.transform.Find("Member" + SupportNum + "/Back/FigureImg").transform.GetComponent<Image>().sprite !=
                ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite)
            {
                // For slot 2 the sprite comparison is part of the entry condition, so when the
                // member's sprite already fills that slot the whole fill is skipped. For slots 1
                // and 3 the comparison only skips the eviction loop.
                for (var i = 1; i <= SupportActorList.childCount; i++)
                {
                    if (ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite == SupportActorList.transform.Find("Member"+i+"/Back/FigureImg").transform.GetComponent<Image>().sprite)
                    {
                        SupportActorList.transform.Find("Member"+i+"/Mark").gameObject.SetActive(false);
                    }
                }

                ChooseSupportActor.transform.Find("Content/Member2/Add").gameObject.SetActive(false);
                ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite =
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
                ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").gameObject.SetActive(true);
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member2/Back/FigureImg").GetComponent<Image>().sprite =
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member2/Text").GetComponent<Text>().text =
                    transform.GetComponent<PlayMovieLoad>().SupportName[SupportNum - 1];
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member2").gameObject.SetActive(true);
                Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
                Combo2.transform.Find("FigureImgContent/FigureImg2").GetComponent<Image>().sprite = SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
            }
            //添加选组合3
            if (BackLight4.gameObject.activeSelf == true)
            {
                if (SupportActorList.transform.Find("Member" + SupportNum + "/Back/FigureImg").transform.GetComponent<Image>().sprite !=
                    ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite)
                {
                    for (var i = 1; i <= SupportActorList.childCount; i++)
                    {
                        if (ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite == SupportActorList.transform.Find("Member"+i+"/Back/FigureImg").transform.GetComponent<Image>().sprite)
                        {
                            SupportActorList.transform.Find("Member"+i+"/Mark").gameObject.SetActive(false);
                        }
                    }
                }

                ChooseSupportActor.transform.Find("Content/Member3/Add").gameObject.SetActive(false);
                ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite =
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
                ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").gameObject.SetActive(true);
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member3/Back/FigureImg").GetComponent<Image>().sprite =
                    SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member3/Text").GetComponent<Text>().text =
                    transform.GetComponent<PlayMovieLoad>().SupportName[SupportNum - 1];
                MakingMovie.Find("ChoosePlayPanel/DownPanel/SmallMember/Member3").gameObject.SetActive(true);
                Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
                Combo2.transform.Find("FigureImgContent/FigureImg3").GetComponent<Image>().sprite = SupportActorList.Find("Member" + SupportNum + "/Back/FigureImg").GetComponent<Image>().sprite;
            }

            // Runs only on the add path. Removal through CloseSupportFigureImg leaves _supportBuff
            // and MovieBuff at their last computed values until the next add.
            SetSupportType();
        }
    }

    //特殊组合
    public void SetSupportType()
    {
        // Recomputes the support bonus from the marks in the support list. It strips the old share
        // to get the base, hides the three Combo2 images, adds 1 for each matching pair group and
        // 1.5 for each matching trio, then stores the new share. Groups are tested in sequence, so
        // several can add up, and the labels show the last group that matched.
        Transform SupportActorList = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content").transform;
        Transform ChooseSupportActor = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor").transform;
        // Example: MovieBuff 3 with share 1 gives base 2. If members 3, 5 and 8 are marked, the
        // result is 2 + 1.5 = 3.5 and the new share is 1.5.
        var baseBuff = MovieBuff - _supportBuff;
        MovieBuff = baseBuff;

        // With no group matched, all three images stay hidden and the Text1/Text2 labels keep
        // their previous text.
        Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(false);
        Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(false);
        Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(false);

        //憨批组
        if (SupportActorList.Find("Member1/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member5/Mark").gameObject.activeSelf == true)
        {
            // A pair group lights only the slots whose sprite name is one of the pair's member
            // numbers, so support sprites must be named by their member number. Each slot must
            // hold a sprite at this point, because its name is read.
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益100%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "憨批组";
            if (ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "1" || ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "5")
            {
                Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
            }
            else
            {
                Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(false);

            }
            if (ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "1" || ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "5")
            {
                Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
            }
            else
            {
                Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(false);

            }
            if (ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "1" || ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "5")
            {
                Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
            }
            else
            {
                Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(false);

            }
            // A pair group adds 1 to the multiplier, in line with its 100% label.
            MovieBuff = MovieBuff + 1;
        }
        //女王组
        if (SupportActorList.Find("Member2/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member8/Mark").gameObject.activeSelf == true)
        {
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益100%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "女王组";
            if (ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "2" || ChooseSupportActor.transform.Find("Content/Member1/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "8")
            {
                Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);

            }
            else
            {
                Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(false);

            }
            if (ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "2" || ChooseSupportActor.transform.Find("Content/Member2/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "8")
            {
                Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);

            }
            else
            {
                Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(false);

            }
            if (ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "2" || ChooseSupportActor.transform.Find("Content/Member3/Back1/FigureImg").transform.GetComponent<Image>().sprite.name == "8")
            {
                Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);

            }
            else
            {
                Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(false);

            }
            MovieBuff = MovieBuff + 1;
        }
        //动画组
        if (SupportActorList.Find("Member3/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member5/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member8/Mark").gameObject.activeSelf == true)
        {
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益150%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "动画组";
            // A trio group lights all three images without checking slot sprites and adds 1.5.
            Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
            MovieBuff = MovieBuff + 1.5F;
        }
        //富豪组
        if (SupportActorList.Find("Member7/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member9/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member10/Mark").gameObject.activeSelf == true)
        {
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益150%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "富豪组";
            Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
            MovieBuff = MovieBuff + 1.5F;
        }
        // Members 7, 9, 10 and 11 are tested as four separate trios. With all four marked, every
        // trio matches and the bonus is 4 × 1.5 = 6.
        if (SupportActorList.Find("Member11/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member9/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member10/Mark").gameObject.activeSelf == true)
        {
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益150%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "富豪组";
            Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
            MovieBuff = MovieBuff + 1.5F;
        }
        if (SupportActorList.Find("Member7/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member11/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member10/Mark").gameObject.activeSelf == true)
        {
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益150%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "富豪组";
            Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
            MovieBuff = MovieBuff + 1.5F;
        }
        if (SupportActorList.Find("Member7/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member9/Mark").gameObject.activeSelf == true && SupportActorList.Find("Member11/Mark").gameObject.activeSelf == true)
        {
            Combo2.transform.Find("Text1/Text").transform.GetComponent<Text>().text = "收益150%";
            Combo2.transform.Find("Text2/Text").transform.GetComponent<Text>().text = "富豪组";
            Combo2.transform.Find("FigureImgContent/FigureImg1").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg2").gameObject.SetActive(true);
            Combo2.transform.Find("FigureImgContent/FigureImg3").gameObject.SetActive(true);
            MovieBuff = MovieBuff + 1.5F;
        }
        // Stored so the next SetSupportType can strip it and SetMainType can add it back.
        _supportBuff = MovieBuff - baseBuff;
    }

    /// <summary>
    /// Empties support slot Num (1 to 3) and unmarks member SupportNum. It shows the slot's Add
    /// placeholder, hides the image and nulls its sprite, clears and hides the filming panel's
    /// small member, and hides Combo2 image Num.
    /// </summary>
    public void CloseSupportFigureImg(int Num, int SupportNum)
    {
        Transform ChooseSupportActor = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor");
        Transform SupportActorList = transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content");
        Transform MakingMovie = transform.Find("PlayMovie/MakingMovie");
        
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member" + Num +"/Add").gameObject.SetActive(true);
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member" + Num +"/Back1/FigureImg").gameObject.SetActive(false);
        transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member" + Num +"/Back1/FigureImg").transform.GetComponent<Image>().sprite = null;

        SupportActorList.Find("Member" + SupportNum + "/Mark").gameObject.SetActive(false);

        transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/SmallMember/Member" + Num +"/Back/FigureImg").GetComponent<Image>().sprite = null;
        transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/SmallMember/Member" + Num + "/Text").GetComponent<Text>().text = string.Empty ;
        transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/SmallMember/Member" + Num).gameObject.SetActive(false);
        
        Combo2.transform.Find("FigureImgContent/FigureImg" + Num).gameObject.SetActive(false);
    }
    //战队解锁情况
    public void ChooseActors(int Num)
    {
        // Chooses which slot the next pick edits: all four highlights go off and only
        // BackLight{Num} comes back on. A Num outside 1 to 4 leaves none lit, which makes
        // ChooseSupport mark a member without placing it.
        UpdateSupportMember();
        BackLight1.gameObject.SetActive(false);
        BackLight2.gameObject.SetActive(false);
        BackLight3.gameObject.SetActive(false);
        BackLight4.gameObject.SetActive(false);
        switch (Num)
        {
            case 1:
                BackLight1.gameObject.SetActive(true);
                break;
            case 2:
                BackLight2.gameObject.SetActive(true);
                break;
            case 3:
                BackLight3.gameObject.SetActive(true);
                break;
            case 4:
                BackLight4.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Enables the ChooseMovieMove component on detail card Num (1 to 3); other values do nothing.
    /// CloseIntroduction enables ChooseMovieBack the same way, and neither method disables the
    /// other component.
    /// </summary>
    public void OpenIntroduction(int Num)
    {
        

        GameObject MovieIntroduction;
        MovieIntroduction = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail1").gameObject;
        GameObject MovieIntroduction2;
        MovieIntroduction2 = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail2").gameObject;
        GameObject MovieIntroduction3;
        MovieIntroduction3 = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail3").gameObject;
        switch (Num)
        {
            case 1:
                MovieIntroduction.transform.GetComponent<ChooseMovieMove>().enabled = true;
                break;
            case 2:
                MovieIntroduction2.transform.GetComponent<ChooseMovieMove>().enabled = true;
                break;
            case 3:
                MovieIntroduction3.transform.GetComponent<ChooseMovieMove>().enabled = true;
                break;
        }
    }
    public void CloseIntroduction(int Num)
    {
        GameObject MovieIntroduction;
        MovieIntroduction = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail1").gameObject;
        GameObject MovieIntroduction2;
        MovieIntroduction2 = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail2").gameObject;
        GameObject MovieIntroduction3;
        MovieIntroduction3 = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail3").gameObject;
        switch (Num)
        {
            case 1:
                MovieIntroduction.transform.GetComponent<ChooseMovieBack>().enabled = true;
                break;
            case 2:
                MovieIntroduction2.transform.GetComponent<ChooseMovieBack>().enabled = true;
                break;
            case 3:
                MovieIntroduction3.transform.GetComponent<ChooseMovieBack>().enabled = true;
                break;
        }
    }

    /// <summary>
    /// Draws day Num of the run. A fresh size from 0.1 to 1 (float Random.Range includes both ends)
    /// animates Pillar Num through its Histogram and is added to TotalEarning. The days-left label,
    /// box office and reward texts are then rewritten and a new review score is rolled. Day 1
    /// resets the total, so days are meant to be drawn in order from 1.
    /// </summary>
    public void StartUpPillar(int Num)
    {
        PillarSize = UnityEngine.Random.Range(0.1f, 1f);
        // Switched on at every call and switched off only after day 10.
        transform.Find("PlayMovie/MovieResult/MovieResultPanel/DownButton/UnButton").gameObject.SetActive(true);
        // A Num above 10 stops here. A Num of 0 or below matches no case but still refreshes the
        // totals and the score.
        if (Num <= 10)
        {
        switch (Num)
        {
            case 1:
                TotalEarning = 0;
                Pillar1.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                // Num is a local copy, so the increment only feeds the label: after day 3 it shows
                // 11 - 4 = 7 days left, and after day 10 it shows 0.
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 2:
                Pillar2.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 3:
                Pillar3.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 4:
                Pillar4.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 5:
                Pillar5.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 6:
                Pillar6.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 7:
                Pillar7.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 8:
                Pillar8.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 9:
                Pillar9.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                break;
            case 10:
                Pillar10.transform.GetComponent<Histogram>().StartUpPillar(0.03f*PillarSize,PillarSize,Num);
                TotalEarning = TotalEarning + PillarSize;
                Num = Num + 1;
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text1").GetComponent<Text>().text = "还将上<color=#ee4b13>" + (11 - Num) + "</color>天";
                transform.Find("PlayMovie/MovieResult/MovieResultPanel/DownButton/UnButton").gameObject.SetActive(false);
                break;
        }
        
        // Example: day sizes summing to 2.5 give 2.5 × 120 = 300 seconds of earnings at the
        // current rate.
        TotalEarningBaijia = _playerInfo.EarningsPerSecond * (double)((TotalEarning * 120));

        transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Text2").GetComponent<Text>().text = ("当前票房 <color=#ee4b13>") + (TotalEarningBaijia).ToViewString() + ("</color>");

        transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2/EarningText").GetComponent<Text>().text = TotalEarningBaijia.ToViewString();
        // This line applies MovieBuff. The percent below is (MovieBuff - 1) × 100 cast to int, so
        // 3.5 shows 250% and a value like 2.555 shows 155%.
        transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie3/Text2").GetComponent<Text>().text = ("+") + (TotalEarningBaijia * MovieBuff).ToViewString();
        transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie3/Text1").GetComponent<Text>().text = ("盈利+") + ((int)((MovieBuff - 1)*100)).ToString() + ("%");
        
        GetScore();
        }
    }
    
    /// <summary>
    /// Pays out the movie. Num 1 adds EarningsPerSecond × TotalEarning × 120 × MovieBuff at once,
    /// with a tip and a coin effect. Num 2 asks for a rewarded video whose completion callback pays
    /// twice that. Afterwards one free play is used up whenever FreeMovieTime is above zero.
    /// </summary>
    public void GetMovieEarning(int Num)
    {
        if (Num == 1)
        {
            var Env = _playerInfo.BaiJiaMoney + _playerInfo.EarningsPerSecond * (TotalEarning * 120 *MovieBuff);
            MainCommand.Send("AddMoneyEffectPanel_Open", new Vector2(Screen.width / 2, Screen.height / 2));
            MainCommand.Send("TipsPanel_ShowTextTips", "获得败家币：" + (_playerInfo.EarningsPerSecond * (TotalEarning * 120 * MovieBuff)).ToViewString());
            MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", (_playerInfo.EarningsPerSecond * (TotalEarning * 120 * MovieBuff)));
        }
        if (Num == 2)
        {
            // For Num 2 the payout lives only in ads_completedAction, so nothing is added unless
            // the ad system invokes it. The amount is computed when the callback runs, from
            // TotalEarning and MovieBuff at that time.
            ADSData data = new ADSData();
            data.ads_type = "视频";
            data.ads_position_type = "电影收益翻倍";
            data.ads_position = "电影收益翻倍领取";
            data.ads_completedAction = () =>
            {
                var Env = _playerInfo.BaiJiaMoney + _playerInfo.EarningsPerSecond * (TotalEarning * 120 * MovieBuff * 2);
                MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", (_playerInfo.EarningsPerSecond * (TotalEarning * 120 * MovieBuff * 2)));
                MainCommand.Send("TipsPanel_ShowTextTips", "获得败家币：" + (_playerInfo.EarningsPerSecond * (TotalEarning * 120 * MovieBuff * 2)).ToViewString());
                MainCommand.Send("AddMoneyEffectPanel_Open", new Vector2(Screen.width / 2, Screen.height / 2));
                Debug.Log("电影收益翻倍领取");
            };
            // Reports the ad button click, with the same type and position strings, before the
            // video is requested.
            JuLiangSDK.gt_ad_button_click(data.ads_type, data.ads_position_type, data.ads_position);

            MainCommand.Send("ADS_PlayVideo", data);
        }
       
        // Runs for every Num, including 2 before the video has finished, and for values other than
        // 1 and 2.
        if (_playerInfo.FreeMovieTime > 0)
        {
            _playerInfo.FreeMovieTime--;
            // Saved under the FreeMovieTime key as a string with no decimals.
            PlayerPrefs.SetString("FreeMovieTime",_playerInfo.FreeMovieTime.ToString("f0"));
        }
    }

    /// <summary>
    /// Returns n distinct values from 0 to total - 1 in random order using a partial Fisher–Yates
    /// shuffle. Each pick takes a random slot from the unused prefix, then fills that slot with the
    /// last unused value. This needs n ≤ total. Example: total 5, n 2 and rolls 1 then 1 return [1,
    /// 4].
    /// </summary>
    public int[] GetRandomSequence2(int total,int n)
    {
        int[] arr1 = new int[total]; // 动态大小（需要的长度）
        int[] arr2 = new int[n]; // 动态大小（需要的长度）

        for (int i = 0; i < total; i++)
        {
            arr1[i] = i;
        }
        int lastIndex = total- 1;

        
        for (int i = 0; i < n; i++)
        {
            // 随机选出数组里面的一个值
            int index = UnityEngine.Random.Range(0, lastIndex + 1);
            arr2[i] = arr1[index];
            arr1[index] = arr1[lastIndex];
            lastIndex -= 1;
        }
        return arr2;
    }

    /// <summary>
    /// Rolls a review score and loads the matching result icon from bundle MakeFilms/6
    /// asynchronously. A first roll of 0 to 5 gives a score of 1 to 4 and sprite "1". A roll of 6
    /// to 99 gives 6 to 16 and sprite "2". The replaced score falls outside the ranges tested
    /// afterwards, so only one branch runs per call.
    /// </summary>
    public void GetScore()
    {
        // Integer overload, so the float field receives a whole number from 0 to 99.
        MovieScore = UnityEngine.Random.Range(0, 100);
        if (MovieScore <= 5)
        {
            MovieScore = UnityEngine.Random.Range(1, 5);
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/6", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/6 url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/MakeFilms/6 成功！");
                        Sprite sprite = ar.Get<Sprite>("1");
                        transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2/ResultImg").transform.GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/6 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
        if (MovieScore <= 99 && MovieScore > 5)
        {
            MovieScore = UnityEngine.Random.Range(6, 17);
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/6", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/6 url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/MakeFilms/6 成功！");
                        Sprite sprite = ar.Get<Sprite>("2");
                        transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2/ResultImg").transform.GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/6 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
        if (MovieScore <= 100 && MovieScore > 99)
        {
            MovieScore = UnityEngine.Random.Range(18, 20);
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/6", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/6 url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/MakeFilms/6 成功！");
                        Sprite sprite = ar.Get<Sprite>("3");
                        transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2/ResultImg").transform.GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/6 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
    }
    
    
    //开启发射子弹协程
        private IEnumerator LaunchBarrageMovie()
        {
            // Fires a barrage through the LaunchBarrageMovie component at once and then every
            // three seconds, passing the current script and main actor, until Filming or
            // CheckResult stops it by name.
            while (true)
            {
                transform.GetComponent<LaunchBarrageMovie>().LaunchBarrageAll(MovieOrder,MainActorNum);
                //等待时间
                yield return new WaitForSeconds(3f);
            }
        }
    
        /// <summary>
        /// Animates the review bar to a random fill of 0.1 to 1; the first argument is 3% of that
        /// fill, the same scaling the other bars use.
        /// </summary>
        public void ShowAfterglowPillar()
        {
            PillarSize = UnityEngine.Random.Range(0.1f,1f);
            ReviewBar.transform.GetComponent<LateralMovement>().StartUpPillar(0.03f*PillarSize,PillarSize);
        }

        public void ShowEarningAndCostPillars()
        {
            PillarSize = UnityEngine.Random.Range(0.8f,1f);
            // The fill is x / (x + 90), with x = TotalEarning × 120 × MovieBuff, so it is 0 when
            // no day was drawn and approaches 1 as earnings grow; the cost bar takes the
            // remainder. Example: TotalEarning 3 and MovieBuff 2 give x = 720, an earning fill of
            // 720 / 810 ≈ 0.89 and a cost fill of about 0.11.
            PillarSize = (TotalEarning * 120 *MovieBuff) / (TotalEarning * 120 *MovieBuff + 90);
            EarningBar.transform.GetComponent<LateralMovement>().StartUpPillar(0.03f*PillarSize,PillarSize);
            var TurnPillarSize = 1 - PillarSize;
            CostBar.transform.GetComponent<LateralMovement>().StartUpPillar(0.03f*TurnPillarSize,TurnPillarSize);
        }
}
