/*
 * Applies sprites to a Unity UI panel whose child hierarchy holds screens named ChoosePlay,
 * ChooseActors, MakingMovie, BestCombo, MovieResult and MovieReward, and passes player data on to
 * a PlayMovieMain. Start asks the PlayMovieMain on the same GameObject to run
 * Start_JudgeScenarioCost, then requests one icon sprite. init issues 27 separate
 * AssetManagement.LoadAssetAsync requests. Each callback, once its result reports done with no
 * error, finds child nodes by hierarchy path and sets their Image sprites by name; otherwise it
 * only logs. UpdateData stores a PlayerInfo and forwards it to the PlayMovieMain field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenreVo.core.AssetManagement;

/// <summary>
/// A MonoBehaviour, so Unity calls Start on it. Every node init styles is found through a
/// hard-coded path string relative to this object's transform, so the prefab hierarchy and these
/// strings must be kept in step by hand.
/// </summary>
public class PlayMoviePanel : MonoBehaviour
{

    public Button CloseButton;
    /// <summary>
    /// Target of UpdateData. This serialized reference is looked up separately from the
    /// GetComponent call in Start, so the two can point at different PlayMovieMain instances if the
    /// field is wired to another object. Leaving it unassigned makes UpdateData throw.
    /// </summary>
    public PlayMovieMain PlayMovieMain;

    /// <summary>
    /// Receives the 娱乐业图标 sprite in Start's callback; it must be assigned in the Inspector, or the
    /// success branch of that callback throws a NullReferenceException.
    /// </summary>
    public Image PlayMoveIcoImage;
    public Image PlayMoveResultIcoImage;

    /// <summary>
    /// Last PlayerInfo handed to UpdateData. It stays null until the first call, and each later
    /// call replaces it outright rather than merging into it.
    /// </summary>
    PlayerInfo _playerInfo;


    // Use this for initialization
    void Start()
    {
        // The call goes to the PlayMovieMain found on this same GameObject, not to the
        // PlayMovieMain field. If no such component exists, GetComponent returns null and this
        // line throws, which also stops the icon request below from ever being issued.
        transform.GetComponent<PlayMovieMain>().Start_JudgeScenarioCost();

        // The request names a folder-style path and the callback then picks one sprite out of the
        // result by name. Both must match the packed assets. Error is checked before Get is
        // called, so Error reflects only the load itself, not whether the sprite name exists.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/娱乐业直播大赛拍电影通用", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                // Progress branch: it only logs the request URL, and nothing on screen changes
                // here.
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/yule.png url={ar.URL}");
            }

            // A second if rather than an else; because isDone cannot be both false and true,
            // exactly one of the two branches runs on each invocation of the callback.
            if (ar.isDone)
            {
                // Both null and empty Error count as success; any other text is taken as failure
                // and routed to the LogError branch.
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // ar.Get<Sprite> looks the sprite up by name in the loaded result, so renaming
                    // the sprite in the assets means changing this string too.
                    PlayMoveIcoImage.sprite = ar.Get<Sprite>("娱乐业图标");
                }
                else
                {
                    // On failure the Image keeps whatever sprite the prefab gave it. The log
                    // carries both the error text and the URL, which is the only trace of the
                    // failure.
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/yule.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });
    }

    /// <summary>
    /// Applies the panel's art in one pass by firing independent asynchronous loads; init does not
    /// wait on any of them, so sprites appear only as each callback completes, in whatever order
    /// the loader reports them. Each callback reads only its own result, so one failed or throwing
    /// callback leaves just its own nodes unstyled and does not block the others. Calling init
    /// again issues every request again and reassigns the same sprites.
    /// </summary>
    void init()
    {
        // Top-bar icon for four screens in one callback: ChoosePlay, MakingMovie, MovieResult and
        // MovieReward each have a TopPanel/Icon. The ChooseActors icon is styled by a separate
        // request further down, from the same folder and with the same sprite name.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/yule.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // transform.Find takes a slash-separated path and also reaches inactive
                    // children, so hidden screens can be styled ahead of time. It returns null
                    // when any segment is missing, and GetComponent on that null throws, skipping
                    // every later line in this callback. The MakingMovie screen reuses the child
                    // name ChoosePlayPanel, so its path looks like ChoosePlay's.
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/TopPanel/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("yule");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/TopPanel/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("yule");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/TopPanel/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("yule");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/TopPanel/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("yule");
                }
                else
                {
                    // A failure here leaves all four top-bar icons at their prefab sprites; the
                    // other requests in init are unaffected.
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/yule.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // Same four TopPanel nodes, this time their Text child. Despite the name, it is styled as
        // an Image showing the paidiany sprite, so each Text node must carry an Image component.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/paidiany.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // If a Text node ever holds only a UI Text and no Image, GetComponent<Image>
                    // gives nothing usable and setting sprite throws, which aborts the assignments
                    // after it in this block.
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/TopPanel/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("paidiany");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/TopPanel/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("paidiany");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/TopPanel/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("paidiany");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/TopPanel/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("paidiany");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/paidiany.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // ChooseActors has its own TopPanel under ChooseActorsPanel, so it is styled here rather
        // than in the first request, using the same yule sprite from the same folder.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/yule.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/TopPanel/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("yule");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/yule.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // Counterpart of the request above for the ChooseActors TopPanel/Text, using the paidiany
        // sprite in the same way as the four-screen request.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/paidiany.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/TopPanel/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("paidiany");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/paidiany.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // Background frame for the three movie cards on the ChoosePlay screen. Movie1, Movie2 and
        // Movie3 are addressed by literal name, so a fourth card in the prefab would need its own
        // line here and in each later ChoosePlay request.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/dikuang.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1").GetComponent<Image>().sprite = ar.Get<Sprite>("dikuang");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2").GetComponent<Image>().sprite = ar.Get<Sprite>("dikuang");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3").GetComponent<Image>().sprite = ar.Get<Sprite>("dikuang");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/dikuang.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/btn.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // Each card's ChooseButton/Button gets btn. The three lines differ only in the
                    // card number, so a missing card throws at its own line and leaves the cards
                    // after it unstyled.
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("btn");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("btn");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("btn");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/btn.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // The UnButton sibling of each ChooseButton/Button takes 投资按钮灰 from the 投资 folder instead
        // of MakeFilms, so the two siblings carry distinct art loaded by separate requests.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/投资/投资按钮灰.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/UnButton").GetComponent<Image>().sprite = ar.Get<Sprite>("投资按钮灰");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/UnButton").GetComponent<Image>().sprite = ar.Get<Sprite>("投资按钮灰");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/UnButton").GetComponent<Image>().sprite = ar.Get<Sprite>("投资按钮灰");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/投资/投资按钮灰.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // ChooseButton/Icon on each card takes baijia from the 直播大赛/直播比赛界面 folder, the only
        // request here that reads that folder.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/直播大赛/直播比赛界面", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/直播大赛/直播比赛界面/baijia.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("baijia");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("baijia");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("baijia");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/直播大赛/直播比赛界面/baijia.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/wenbenk.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // GetChild(5) picks the sixth child of each card by position, not by name.
                    // Reordering children or inserting one above it in the prefab silently styles
                    // a different node, and a card with fewer than six children makes Unity throw
                    // an out-of-bounds exception here.
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1").GetChild(5).GetComponent<Image>().sprite = ar.Get<Sprite>("wenbenk");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2").GetChild(5).GetComponent<Image>().sprite = ar.Get<Sprite>("wenbenk");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3").GetChild(5).GetComponent<Image>().sprite = ar.Get<Sprite>("wenbenk");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/wenbenk.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/zhuti.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // Each card has two type slots, MovieType1 and MovieType2, and each slot's
                    // GameObject child gets zhuti: 3 cards × 2 slots = 6 assignments.
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/MovieType1/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/MovieType2/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/MovieType1/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/MovieType2/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/MovieType1/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/MovieType2/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/zhuti.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/btn.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // The ChooseActors ActionButton shares the btn sprite name used by the
                    // ChoosePlay card buttons but is filled by its own request, so either can fail
                    // without affecting the other.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ActionButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("btn");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/btn.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // This and the next several requests read the MakeFilms/2 folder, which supplies the art
        // for the ChooseActors screen.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/2/pianm.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // The InputField node under UpText/Name is styled through the Image component
                    // on that node itself, so that Image must stay on the same object as the input
                    // field.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/UpText/Name/InputField").GetComponent<Image>().sprite = ar.Get<Sprite>("pianm");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/2/pianm.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/2/xiugai.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // UpText/Icon gets xiugai; it sits beside the Name/InputField styled by the
                    // previous request, but the two loads are independent.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/UpText/Icon").GetComponent<Image>().sprite = ar.Get<Sprite>("xiugai");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/2/xiugai.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/2/xuanjue.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // Both list panels, MainActorList and SupportActorList, share the xuanjue
                    // backing on their Back child.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanjue");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanjue");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/2/xuanjue.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // One result, three sprites: juese, xuanz and juese-1 are all taken from the single
        // MakeFilms/2 load, even though the log text names only juese.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/2/juese.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // The main list has five slots, Member1 to Member5, each with Back, Mark and
                    // DownPanel/Back: 5 × 3 = 15 assignments. The slot count is fixed by these
                    // literal paths, so a slot added in the prefab stays unstyled until lines are
                    // added here.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member1/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member2/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member3/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member4/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member5/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member1/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member2/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member3/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member4/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member5/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member1/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member2/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member3/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member4/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member5/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");

                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/2/juese.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/2/juese.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // The supporting list has eleven slots: 11 × 3 = 33 assignments. All Back
                    // lines come first, then all Mark lines, then all DownPanel lines, so if
                    // Member7 is missing the throw at its Back line leaves Member1–6 backs set but
                    // every Mark and DownPanel unstyled.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member1/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member2/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member3/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member4/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member5/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member6/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member7/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member8/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member9/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member10/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member11/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member1/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member2/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member3/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member4/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member5/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member6/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member7/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member8/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member9/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member10/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member11/Mark").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanz");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member1/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member2/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member3/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member4/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member5/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member6/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member7/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member8/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member9/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member10/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member11/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("juese-1");

                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/2/juese.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家天团", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/败家天团 url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // Portraits for the eleven supporting slots come from the 败家天团 folder. Each
                    // line names its sprite literally rather than deriving it from the member
                    // number, so changing one slot's portrait means editing that slot's own line.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member1/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member2/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("2");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member3/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("3");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member4/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("4");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member5/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("5");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member6/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("6");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member7/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("7");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member8/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("8");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member9/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("111");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member10/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("10");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/SupportActorList/List/Content/Member11/Back/FigureImg").GetComponent<Image>().sprite = ar.Get<Sprite>("11");
                   
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/败家天团 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/2", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/2/zhuyan.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // The chosen-cast area. The one main-actor slot has four layers: Back1, Back2,
                    // Add and BackLight. Its Back1 gets zhuyan, while its Back2 gets weixuan, the
                    // same sprite the support slots below use for their Back1.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseMainActor/Member1/Back1").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuyan");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseMainActor/Member1/Back2").GetComponent<Image>().sprite = ar.Get<Sprite>("weixuan");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseMainActor/Member1/Add").GetComponent<Image>().sprite = ar.Get<Sprite>("jia");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseMainActor/Member1/BackLight").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanzhong");


                    // The support-area frame uses zhuyan-1, a different sprite from the main
                    // slot's zhuyan. It is followed by three support slots with three layers each:
                    // 3 × 3 = 9 assignments.
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuyan-1");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member1/Back1").GetComponent<Image>().sprite = ar.Get<Sprite>("weixuan");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member1/Add").GetComponent<Image>().sprite = ar.Get<Sprite>("jia");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member1/BackLight").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanzhong");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member2/Back1").GetComponent<Image>().sprite = ar.Get<Sprite>("weixuan");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member2/Add").GetComponent<Image>().sprite = ar.Get<Sprite>("jia");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member2/BackLight").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanzhong");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member3/Back1").GetComponent<Image>().sprite = ar.Get<Sprite>("weixuan");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member3/Add").GetComponent<Image>().sprite = ar.Get<Sprite>("jia");
                    transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/ChooseSupportActor/Content/Member3/BackLight").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanzhong");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/2/zhuyan.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // MakingMovie screen art from MakeFilms/3: the Roll image and caption in MiddlePanel, then
        // the DownPanel backing, the third type slot, the main-cast frame and three small-cast
        // frames.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/3", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/3/xuanzhuan.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // This and several later callbacks log a success line before assigning
                    // anything, so the log confirms the folder loaded even if a later Find in the
                    // same callback throws.
                    Debug.Log("加载  Assets/Resources/Textures/MakeFilms/3/xuanzhuan.png 成功！");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/MiddlePanel/Roll").GetComponent<Image>().sprite = ar.Get<Sprite>("xuanzhuan");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/MiddlePanel/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("paisz-1");

                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("bg");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType3/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuyan");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/Member1/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuyank");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/SmallMember/Member1/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("xiaokuang");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/SmallMember/Member2/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("xiaokuang");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/SmallMember/Member3/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("xiaokuang");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/3/xuanzhuan.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // zhuti and wenbenk are requested again from MakeFilms, this time for the MakingMovie
        // DownPanel and the MovieReward Movie1 card. The Movie1 nodes set here are the type slots,
        // Back and MovieIntroduction/Back. The MakeFilms/6 callback sets Movie1 itself and its
        // review layers, so these two callbacks can complete in either order.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/zhuti.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Resources/Textures/MakeFilms/zhuti.png 成功！");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType1/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieType2/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/MakingMovie/ChoosePlayPanel/DownPanel/MovieIntroduction/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("wenbenk");

                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieType1/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieType2/GameObject").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuti");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("0");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/MovieIntroduction/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("wenbenk");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/zhuti.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // Shared art from 通用: the two BestCombo backs, the MovieResult and MovieReward panel
        // backs, and their buttons. di and 4字黄 are each reused on both panels.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/通用/动效.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Resources/Textures/通用/动效.png 成功！");
                    transform.Find("PlayMovie/BestCombo/Combo1/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("动效");
                    transform.Find("PlayMovie/BestCombo/Combo2/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("动效");
                    // This di comes from 通用, while BestCombo's Text2/Img also takes a sprite named
                    // di but from MakeFilms/4. The same name in different folders is looked up per
                    // result, so the two need not be the same image.
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("di");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/DownButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("4字黄");

                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("di");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/ADSureButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("4字广告");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/SureButton/Button").GetComponent<Image>().sprite = ar.Get<Sprite>("4字黄");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/通用/动效.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // Grey sprite for the MovieResult UnButton, the sibling of the DownButton/Button that the
        // 通用 request styles with 4字黄.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家之路", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/败家之路/按钮灰.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Resources/Textures/败家之路/按钮灰.png 成功！");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/DownButton/UnButton").GetComponent<Image>().sprite = ar.Get<Sprite>("按钮灰");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/败家之路/按钮灰.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // BestCombo has two combo cards that differ only in their Title sprite, dapei versus
        // zhuhe; both get shuomt and di for their two text rows.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/4", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/4/dapei.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Resources/Textures/MakeFilms/4/dapei.png 成功！");
                    transform.Find("PlayMovie/BestCombo/Combo1/Title").GetComponent<Image>().sprite = ar.Get<Sprite>("dapei");
                    transform.Find("PlayMovie/BestCombo/Combo1/Text1/Img").GetComponent<Image>().sprite = ar.Get<Sprite>("shuomt");
                    transform.Find("PlayMovie/BestCombo/Combo1/Text2/Img").GetComponent<Image>().sprite = ar.Get<Sprite>("di");
                    transform.Find("PlayMovie/BestCombo/Combo2/Title").GetComponent<Image>().sprite = ar.Get<Sprite>("zhuhe");
                    transform.Find("PlayMovie/BestCombo/Combo2/Text1/Img").GetComponent<Image>().sprite = ar.Get<Sprite>("shuomt");
                    transform.Find("PlayMovie/BestCombo/Combo2/Text2/Img").GetComponent<Image>().sprite = ar.Get<Sprite>("di");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/4/dapei.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });
       

        // MovieResult middle panel from MakeFilms/5: a Cinema picture, five OnShow caption images
        // each with its own sprite, the ResultTable backing, and ten Pillar bars that all share
        // jindu. Ten is fixed by the literal paths Pillar1 to Pillar10.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/5", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/5/tup.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/Cinema").GetComponent<Image>().sprite = ar.Get<Sprite>("tup");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/OnShow/Text1").GetComponent<Image>().sprite = ar.Get<Sprite>("ying");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/OnShow/Text2").GetComponent<Image>().sprite = ar.Get<Sprite>("pian");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/OnShow/Text3").GetComponent<Image>().sprite = ar.Get<Sprite>("re");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/OnShow/Text4").GetComponent<Image>().sprite = ar.Get<Sprite>("yin");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/OnShow/Text5").GetComponent<Image>().sprite = ar.Get<Sprite>("zhong");
                    // bg here is read from the MakeFilms/5 result, while the MakingMovie
                    // DownPanel/Back bg comes from MakeFilms/3. Identical names resolve within
                    // their own folder.
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("bg");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar1").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar2").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar3").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar4").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar5").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar6").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar7").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar8").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar9").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.Find("PlayMovie/MovieResult/MovieResultPanel/MiddlePanel/ResultTable/Table/Pillar10").GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/5/tup.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        // MovieReward cards from MakeFilms/6. Movie1, Movie2 and Movie3 each get their own backing
        // first, then come Movie1's three review layers, Movie2's caption and result image, and
        // Movie3's two bars.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/MakeFilms/6", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Resources/Textures/MakeFilms/6/pg.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Resources/Textures/MakeFilms/6/pg.png 成功！");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1").GetComponent<Image>().sprite = ar.Get<Sprite>("pg");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2").GetComponent<Image>().sprite = ar.Get<Sprite>("piaof-bg");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie3").GetComponent<Image>().sprite = ar.Get<Sprite>("yingli-bg");
                  
                    // ReviewBack, ReviewBar and Review take xing4, xing3 and xing2 respectively.
                    // Which one appears in front depends on their sibling order in the prefab,
                    // since uGUI draws later siblings over earlier ones.
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/ReviewBack").GetComponent<Image>().sprite = ar.Get<Sprite>("xing4");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/ReviewBar").GetComponent<Image>().sprite = ar.Get<Sprite>("xing3");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie1/Review").GetComponent<Image>().sprite = ar.Get<Sprite>("xing2");
                   
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2/Text").GetComponent<Image>().sprite = ar.Get<Sprite>("zongpf");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie2/ResultImg").GetComponent<Image>().sprite = ar.Get<Sprite>("2");
                   
                    // The BoxOffice and Cost bars each have a Pillar and get different sprites,
                    // huang and lan, so the two bars look different side by side.
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie3/BoxOffice/Pillar").GetComponent<Image>().sprite = ar.Get<Sprite>("huang");
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie3/Cost/Pillar").GetComponent<Image>().sprite = ar.Get<Sprite>("lan");
                }
                else
                {
                    Debug.LogError($"加载 Assets/Resources/Textures/MakeFilms/6/pg.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Image_Ralsalix/LineOffGetMoneyUI/bai.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Image_Ralsalix/LineOffGetMoneyUI/bai.png 成功！");
                    // Movie3's CoinImg gets bai from the 主界面 folder, the only request in init that
                    // reads that folder.
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/MiddlePanel/Movie3/CoinImg").GetComponent<Image>().sprite = ar.Get<Sprite>("bai");

                }
                else
                {
                    Debug.LogError($"加载 Assets/Image_Ralsalix/LineOffGetMoneyUI/bai.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", (ar) =>
        {

            // 让你知道哪个 URL 正在加载（可选调试信息）
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 Assets/Image_Ralsalix/ConsumeMoney/Video.png url={ar.URL}");
            }

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  Assets/Image_Ralsalix/ConsumeMoney/Video.png 成功！");
                    // 通用 is requested a second time just for the Video icon on ADSureButton. The
                    // ADSureButton/Button sprite was set by the earlier 通用 request on a different
                    // node, so the two callbacks do not overwrite each other.
                    transform.Find("PlayMovie/MovieReward/MovieRewardPanel/ADSureButton/Video").GetComponent<Image>().sprite = ar.Get<Sprite>("Video");

                }
                else
                {
                    Debug.LogError($"加载 Assets/Image_Ralsalix/ConsumeMoney/Video.png 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });
    }

    /// <summary>
    /// Entry point for player data. It does not call init, so passing new data reloads no art.
    /// Nothing here checks for null: a null playerInfo is stored and forwarded unchanged.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;

        // Forwards through the serialized PlayMovieMain field, not the component Start looked up,
        // and throws if that field was never assigned.
        PlayMovieMain.UpdateData(_playerInfo);
    }


}
