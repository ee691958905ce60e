/*
 * Sets up the live-contest panel: Start initialises the live script, wires three buttons to pairs
 * of MainCommand messages, points two Spine graphics at the SkeletonGraphic shader, and starts six
 * asynchronous asset loads whose callbacks fill named Image children with sprites. The object is
 * then hidden for the rest of the frame and shown again on the next one, when the LiveShowMainCode
 * on the same GameObject is initialised. After setup, OpenLive forwards to OpenAndCloseLiveShow,
 * and UpdateData passes one PlayerInfo to LiveShowMainCode and liveShowMatch.
 */
using System;
using RenreVo.core.AssetManagement;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;


/// <summary>
/// The public references are meant to be set in the inspector; Start dereferences LiveShowMainCode
/// and the three buttons, so if any of these is unassigned Start throws before any asset load is
/// started.
/// </summary>
public class LivePanel : MonoBehaviour
{
    public Button CloseButton;
    public Button ResultCloseButton;

    public Button SureButton;

    // 直播脚本
    public LiveShowMainCode LiveShowMainCode;

    // 开关直播脚本
    public OpenAndCloseLiveShow OpenAndCloseLiveShow;

    // 比赛脚本
    public LiveShowMatch liveShowMatch;

    /// <summary>
    /// Holds the last PlayerInfo given to UpdateData; it is written and read back only within
    /// UpdateData.
    /// </summary>
    private PlayerInfo _playerInfo;

    /// <summary>
    /// Unity runs Start once per component lifetime, so the listeners and loads below are not
    /// repeated when the object is switched off and on at the end of this method.
    /// </summary>
    private void Start()
    {
        // The inspector-assigned LiveShowMainCode is initialised here, before any sprite has
        // loaded; a second Init on the component fetched from this GameObject follows on the next
        // frame.
        LiveShowMainCode.Init();


        // Each listener sends its panel command first and a shared answer command second:
        // ResultCloseButton and CloseButton both follow with "取消" and SureButton with "确定", so
        // whatever handles those two strings gets the same message whichever close button was
        // pressed.
        ResultCloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("LivePanel_ResultClose");
            MainCommand.Send("取消");
        });
        SureButton.onClick.AddListener(() =>
        {
            MainCommand.Send("LivePanel_ResultClose");
            MainCommand.Send("确定");
        });
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("LivePanel_Close");
            MainCommand.Send("取消");
        });

        {
            // Shader.Find returns null when the named shader is not included in the build, which
            // would leave these two Spine graphics without a usable shader; both child paths must
            // exist or transform.Find yields null and GetComponent throws.
            transform.Find("Live/Match/MiddlePanel/AN").GetComponent<SkeletonGraphic>().material.shader =
                Shader.Find("Spine/SkeletonGraphic");
            transform.Find("Live/Match/MiddlePanel/FigureImg").GetComponent<SkeletonGraphic>().material.shader =
                Shader.Find("Spine/SkeletonGraphic");
        }

        // The callback may run before loading has finished, so it only logs while isDone is false
        // and assigns sprites only once isDone is true and Error is empty; each sprite is taken
        // from the loaded asset by name through ar.Get. The paths in the log text are message text
        // only, and the asset requested is the first argument.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/娱乐业直播大赛拍电影通用",
            (ar) =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/拍电影/娱乐业图标.png url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载  Assets/Resources/Textures/拍电影/娱乐业图标.png 成功！");

                        // transform.Find returns null for a path that doesn't exist, and the
                        // following GetComponent then throws, which ends the callback and skips
                        // every later assignment in it; renaming a child in the hierarchy means
                        // updating its path here.
                        transform.Find("Live/Join/TopPanel/GameObject").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("娱乐业图标");
                        transform.Find("Live/Match/TopPanel/Icon").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("娱乐业图标");
                        transform.Find("Live/Result/TopPanel/Icon").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("娱乐业图标");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/拍电影/娱乐业图标.png 失败：" + ar.Error + " url: " +
                                       ar.URL);
                    }
                }
            });

        // One sprite name can feed several targets: for example "xinx" fills both
        // Join/Back/GameObject and Result/MiddlePanel/Reward, and "直播大赛" fills the title Text on
        // the Join, Match and Result panels.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/直播大赛",
            (ar) =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/直播大赛/直播大赛.png url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载  Assets/Resources/Textures/直播大赛/直播大赛.png 成功！");
                        transform.Find("Live/Join/TopPanel/Text").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("直播大赛");
                        transform.Find("Live/Join/Back/GameObject").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("xinx");
                        transform.Find("Live/Join/Back/GameObject (1)").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("baom 1");

                        transform.Find("Live/Join/MiddlePanel/Text").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("组 14");
                        transform.Find("Live/Match/TopPanel/Text1").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("直播大赛");
                        transform.Find("Live/Match/MiddlePanel/Rank&Platform").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("组 8");

                        transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTips").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("liwu");
                        transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTips/MyImg")
                            .GetComponent<Image>().sprite = ar.Get<Sprite>("touxiang");
                        transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTipsAI").GetComponent<Image>()
                            .sprite = ar.Get<Sprite>("liwu");
                        transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTipsAI/MyImg")
                            .GetComponent<Image>().sprite = ar.Get<Sprite>("touxiang");

                        transform.Find("Live/Match/MiddlePanel/Rank&Platform/TopPanel/Discription")
                            .GetComponent<Image>().sprite = ar.Get<Sprite>("形状 1");

                        transform.Find("Live/Match/DownPanel/SingleGift/GiftImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("SingleGift");


                        transform.Find("Live/Result/TopPanel/Text").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("直播大赛");
                        transform.Find("Live/Result/MiddlePanel/Reward").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("xinx");
                        transform.Find("Live/Result/MiddlePanel/Img").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("LiveShowResultImg");

                        transform.Find("Live/DiscriptionPanel/Back").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("bangz 1");

                        // The animation children get their sprites in this callback too; all four
                        // Car objects under MaxGiftAnimation/CCC share "dongh1", and each car
                        // needs its own line, so a fifth car would need a line added.
                        transform.Find("Live/LiveShowAnimation/SingleGiftAnimation/Rock").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("dongh");
                        transform.Find("Live/LiveShowAnimation/MaxGiftAnimation/Back").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("chedi");
                        transform.Find("Live/LiveShowAnimation/MaxGiftAnimation/CCC/Car").GetComponent<Image>()
                            .sprite = ar.Get<Sprite>("dongh1");
                        transform.Find("Live/LiveShowAnimation/MaxGiftAnimation/CCC/Car (1)").GetComponent<Image>()
                            .sprite = ar.Get<Sprite>("dongh1");
                        transform.Find("Live/LiveShowAnimation/MaxGiftAnimation/CCC/Car (2)").GetComponent<Image>()
                            .sprite = ar.Get<Sprite>("dongh1");
                        transform.Find("Live/LiveShowAnimation/MaxGiftAnimation/CCC/Car (3)").GetComponent<Image>()
                            .sprite = ar.Get<Sprite>("dongh1");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/直播大赛/直播大赛.png 失败：" + ar.Error + " url: " +
                                       ar.URL);
                    }
                }
            });


        // The same 通用 asset is requested three times, each with its own callback; no Image is
        // written by more than one of the six callbacks, so the order in which the loads complete
        // does not change the final sprites.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用",
            (ar) =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/通用/di.png url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载  Assets/Resources/Textures/通用/di.png 成功！");
                        transform.Find("Live/Join/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("di");
                        transform.Find("Live/Match/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("kuang");
                        transform.Find("Live/Result/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("di");

                        transform.Find("Live/DiscriptionPanel/CloseButton").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("gb");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/通用/di.png 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

        // The second 通用 request sets only the MaxGift icon and the result SureButton image; if it
        // fails, those two keep whatever sprite they already had.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用",
            (ar) =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Image_Ralsalix/ConsumeMoney/Video.png url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载  Assets/Image_Ralsalix/ConsumeMoney/Video.png 成功！");

                        transform.Find("Live/Match/DownPanel/MaxGift/Icon").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("Video");
                        transform.Find("Live/Result/MiddlePanel/SureButton").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("Buttonlittle");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Image_Ralsalix/ConsumeMoney/Video.png 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

        // The third 通用 request sets the black-card image under Reward and both images in each of
        // Rank1 to Rank4; every rank row gets the same pair, "大厅黑卡图标" in Img1 and "piao" in Img2.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用",
            (ar) =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Image_Ralsalix/blackCard.png url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载  Assets/Image_Ralsalix/blackCard.png 成功！");

                        transform.Find("Live/Result/MiddlePanel/Reward/BlackCardImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("大厅黑卡图标");
                        {
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank1/Img1").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("大厅黑卡图标");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank2/Img1").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("大厅黑卡图标");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank3/Img1").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("大厅黑卡图标");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank4/Img1").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("大厅黑卡图标");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank1/Img2").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("piao");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank2/Img2").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("piao");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank3/Img2").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("piao");
                            transform.Find("Live/DiscriptionPanel/MiddlePanel/Content/Rank4/Img2").GetComponent<Image>()
                                .sprite = ar.Get<Sprite>("piao");
                        }
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Image_Ralsalix/blackCard.png 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

        // Sets the gift-slot sprites for CandyGift, SingleGift and MaxGift; "aixin" is reused for
        // the heart and for every Progress/Img, and both Bar images use "jindu1".
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/直播大赛/直播比赛界面",
            (ar) =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 Assets/Resources/Textures/直播大赛/直播比赛界面/bangbang.png url=" + ar.URL);

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载  Assets/Resources/Textures/直播大赛/直播比赛界面/bangbang.png 成功！");
                        transform.Find("Live/Match/MiddlePanel/Rank&Platform/TopPanel/Heart").GetComponent<Image>()
                            .sprite = ar.Get<Sprite>("aixin");
                        transform.Find("Live/Match/DownPanel/CandyGift").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("bbt");
                        transform.Find("Live/Match/DownPanel/CandyGift/Progress/Img").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("aixin");
                        transform.Find("Live/Match/DownPanel/CandyGift/GiftImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("bangbang");
                        transform.Find("Live/Match/DownPanel/CandyGift/BaiJiaBiImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("baijia");

                        transform.Find("Live/Match/DownPanel/SingleGift").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("xhj");
                        transform.Find("Live/Match/DownPanel/SingleGift/Progress/Img").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("aixin");
                        transform.Find("Live/Match/DownPanel/SingleGift/BaiJiaBiImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("baijia");
                        transform.Find("Live/Match/DownPanel/SingleGift/Bar").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("jindu1");
                        transform.Find("Live/Match/DownPanel/MaxGift").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("lb");
                        transform.Find("Live/Match/DownPanel/MaxGift/GiftImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("che");
                        transform.Find("Live/Match/DownPanel/MaxGift/BaiJiaBiImg").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("heka");
                        transform.Find("Live/Match/DownPanel/MaxGift/Bar").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("jindu1");
                        transform.Find("Live/Match/DownPanel/MaxGift/Progress/Img").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("aixin");

                        transform.Find("Live/LiveShowAnimation/CandyGiftAnimation/Rock").GetComponent<Image>().sprite =
                            ar.Get<Sprite>("bangbang");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/直播大赛/直播比赛界面/bangbang.png 失败：" + ar.Error +
                                       " url: " + ar.URL);
                    }
                }
            });


        // Turning the object off and back on one frame later runs the OnDisable and OnEnable
        // handlers of this hierarchy; the deferred Init needs a LiveShowMainCode on this same
        // GameObject, or GetComponent returns null and the call throws.
        gameObject.SetActive(false);
        Main.Instance.NextFrameRunAction(() =>
        {
            gameObject.SetActive(true);
            transform.GetComponent<LiveShowMainCode>().Init();
        });
    }

    /// <summary>
    /// 打开直播界面脚本
    /// <param name="show">是否打开开始界面</param>
    /// </summary>
    public void OpenLive(bool show = false)
    {
        // Only forwards the call; show defaults to false and is passed on unchanged, and
        // OpenAndCloseLiveShow decides what it opens.
        OpenAndCloseLiveShow.OpenLiveShow(show);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="playerInfo"></param>
    public void UpdateData(PlayerInfo playerInfo)
    {
        // The same instance goes to LiveShowMainCode first and to liveShowMatch second; a null
        // playerInfo is stored and passed on as it is.
        this._playerInfo = playerInfo;
        LiveShowMainCode.UpdateData(this._playerInfo);
        liveShowMatch.UpdateData(this._playerInfo);
    }
}
