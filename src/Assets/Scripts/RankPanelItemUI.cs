/*
 * Fills and drives one leaderboard row: rank text or badge, background, head image, name, coin
 * text and a button that asks for details. ItemUpdateData is the entry point RankPanel uses to
 * fill or refill a row. Ranks 1 to 3 get a badge and ranks 1 and 2 a different background. Real
 * data is hidden unless canShowRealData is set, and the player's own info replaces it when the
 * names match. Sprites come from asynchronous bundle loads, and red-tag state is reported upward
 * through RankPanel_SetRedTag commands, which ChangeMoreButtonStatus recomputes across sibling
 * rows.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RenreVo.core.AssetManagement;
using valsano;

public class RankPanelItemUI : MonoBehaviour {
    public Image RankingImage;
    public Text RankingText;
    public Image HeadImage;
    public Text NameText;
    public Text CoinText;
    public Button MoreButton;
    public Image MoreButtonRedTagImage;
    public Image SelfImage;

    /// <summary>
    /// The entry this row shows; RankPanel reads and changes it directly, and the button sends it
    /// with its click command.
    /// </summary>
    public RankData _rankItemData;

    /// <summary>
    /// Content height recorded at click time, compared one frame later to see whether the list
    /// grew.
    /// </summary>
    float contentHeight;

	// Use this for initialization
	void Start () {

        // Loads the expand-arrow sprite for the button once, when the row starts.
        AssetManagement.LoadAssetAsync(
            "Assets/Resources/Textures/排行榜",
            (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log($"正在加载 排行榜通用背景 url={ar.URL}");
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        MoreButton.image.sprite = ar.Get<Sprite>("排行榜扩展箭头");
                    }
                    else
                    {
                        Debug.LogError($"加载  排行榜通用背景 失败：{ar.Error} url: {ar.URL}");
                    }
                }
            });

        MoreButton.onClick.AddListener(() =>
        {
            Debug.Log("点击了更多信息按钮: 名次 " + _rankItemData.num + ", 玩家名 " + _rankItemData.name);
            // Recorded before sending the command, since handling that command can add a detail
            // panel and change the content height.
            contentHeight = transform.parent.GetComponent<RectTransform>().rect.height;
            // Copies the displayed head into the data so that receivers of the command get the
            // sprite currently shown.
            _rankItemData.PlayerHeadSprite = HeadImage.sprite;
            valsano.Core.MainCommand.Send("RankPanel_Item_MoreButton_Clicked", _rankItemData);

            valsano.Core.MainCommand.Send("点击音效2");

            // One frame later, if the content grew, the view moves down. When this row is second
            // to last, the added panel is last, so the view jumps to the bottom. Otherwise it
            // moves by one row height as a fraction of the content; for example, an 80-high row in
            // 1600 of content moves it by 0.05.
            Main.Instance.NextFrameRunAction(() =>
            {
                RectTransform content = transform.parent.GetComponent<RectTransform>();
                if (content.rect.height > contentHeight)
                {
                    ScrollRect scrollbar = transform.parent.parent.GetComponent<ScrollRect>();
                    if (transform.parent.GetChild(transform.parent.childCount - 2) == transform)
                    {
                        scrollbar.verticalNormalizedPosition = 0;
                    }
                    else
                    {
                        scrollbar.verticalNormalizedPosition -= GetComponent<RectTransform>().rect.height / content.rect.height;
                    }
                }
            });
        });
	}

    public void UpdateCoinText(string text)
    {
        CoinText.text = text;
    }

    /// <summary>
    /// Redraws the row from rankItemData and keeps it as _rankItemData. It chooses the rank
    /// display, background, visible or hidden details, and the player's own overrides, in that
    /// order, so later steps override earlier ones.
    /// </summary>
    public void ItemUpdateData(PlayerInfo _playerInfo, RankData rankItemData)
    {
        _rankItemData = rankItemData;

        // The badge sprite name is the prefix followed by the number, for example the prefix then
        // 2 for rank 2.
        string imagename = "排行榜名次" + rankItemData.num;
        if (rankItemData.num > 3)
        {
            RankingText.text = rankItemData.num.ToString();
            RankingText.gameObject.SetActive(true);
            RankingImage.gameObject.SetActive(false);
        }
        else
        {
            RankingText.gameObject.SetActive(false);
            RankingImage.gameObject.SetActive(true);
            // badgeName holds a fixed value for the callback. The lambda captures the variable
            // imagename itself, which this method reassigns below, so only the log messages use
            // it.
            string badgeName = imagename;
            // Skips the load when the badge already shown has the wanted name.
            if (RankingImage.sprite == null || RankingImage.sprite.name != imagename)
            {
                AssetManagement.LoadAssetAsync(
                "Assets/Resources/Textures/排行榜",
                (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log($"正在加载  {imagename} url={ar.URL}");
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            RankingImage.sprite = ar.Get<Sprite>(badgeName);
                        }
                        else
                        {
                            Debug.LogError($"加载  {imagename} 失败：{ar.Error} url: {ar.URL}");
                        }
                    }
                });
            }
        }

        // Ranks 1 and 2 get the top background, and every other rank gets the general one; bgName
        // keeps the name fixed for the callback.
        if (rankItemData.num <= 2)
        {
            imagename = "排行榜前二背景";
            string bgName = imagename;
            if (RankingImage.sprite == null || RankingImage.sprite.name != imagename)
            {
                AssetManagement.LoadAssetAsync(
                "Assets/Resources/Textures/排行榜",
                (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log($"正在加载 {imagename} url={ar.URL}");
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            SelfImage.sprite = ar.Get<Sprite>(bgName);
                        }
                        else
                        {
                            Debug.LogError($"加载 {imagename} 失败：{ar.Error} url: {ar.URL}");
                        }
                    }
                });
            }
        }
        else
        {
            imagename = "排行榜通用背景";
            string bgName = imagename;
            if (RankingImage.sprite == null || RankingImage.sprite.name != imagename)
            {
                AssetManagement.LoadAssetAsync(
                "Assets/Resources/Textures/排行榜",
                (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log($"正在加载 {imagename} url={ar.URL}");
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            SelfImage.sprite = ar.Get<Sprite>(bgName);
                        }
                        else
                        {
                            Debug.LogError($"加载 {imagename} 失败：{ar.Error} url: {ar.URL}");
                        }
                    }
                });
            }
        }

        // With real data, name, coin, button and head are filled in. A row whose number equals the
        // player's ranking skips all of that and keeps its old content until the name check below.
        if (rankItemData.canShowRealData)
        {
            if (_playerInfo.Ranking != rankItemData.num)
            {
                // The red tag shows only for unclaimed entries numbered after the player, and each
                // such row also reports a tag upward.
                if (rankItemData.isGet)
                {
                    MoreButtonRedTagImage.gameObject.SetActive(false);
                }
                else
                {
                    if (rankItemData.num > _playerInfo.Ranking)
                    {
                        MoreButtonRedTagImage.gameObject.SetActive(true);
                        valsano.Core.MainCommand.Send("RankPanel_SetRedTag", true);
                    }
                    else
                    {
                        MoreButtonRedTagImage.gameObject.SetActive(false);
                    }
                }

                MoreButton.enabled = true;
                MoreButton.gameObject.SetActive(true);
                NameText.text = rankItemData.name;
                CoinText.text = rankItemData.coin.ToViewString();
                // The head is reloaded only when the shown sprite is not already named with the
                // head prefix plus itemNum.
                if (HeadImage.sprite == null || HeadImage.sprite.name != "tou-" + rankItemData.itemNum)
                {
                    AssetManagement.LoadAssetAsync(
                    "Assets/Resources/Textures/排行榜/头像",
                    (ar) =>
                    {
                        if (!ar.isDone)
                        {
                            Debug.Log($"正在加载 tou-{rankItemData.itemNum} url={ar.URL}");
                        }
                        if (ar.isDone)
                        {
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                var sp = ar.Get<Sprite>("tou-"+rankItemData.itemNum);
                                HeadImage.sprite = sp;
                                var trans = HeadImage.GetComponent<RectTransform>();

                                // The width follows the texture's aspect ratio at the current
                                // height, for example 300x150 at height 40 gives a width of 80.
                                var width = (float)HeadImage.sprite.texture.width / (float)HeadImage.sprite.texture.height * trans.rect.height;
                                trans.sizeDelta = new Vector2(width, trans.rect.height);
                            }
                            else
                            {
                                Debug.LogError($"加载 tou- {rankItemData.itemNum} 失败：{ar.Error} url: {ar.URL}");
                            }
                        }
                    });
                }
            }
        }
        else
        {
            // A hidden entry gets a placeholder head and placeholder name and coin text. Its
            // button is disabled but left active, and its tag is hidden.
            imagename = "weijiesuo";
            AssetManagement.LoadAssetAsync(
                    "Assets/Resources/Textures/排行榜/头像",
                    (ar) =>
                    {
                        if (!ar.isDone)
                        {
                            Debug.Log($"正在加载 {imagename} url={ar.URL}");
                        }
                        if (ar.isDone)
                        {
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                var sp = ar.Get<Sprite>(imagename);
                                HeadImage.sprite = sp;
                                var trans = HeadImage.GetComponent<RectTransform>();

                                var width = (float)HeadImage.sprite.texture.width / (float)HeadImage.sprite.texture.height * trans.rect.height;
                                trans.sizeDelta = new Vector2(width, trans.rect.height);
                            }
                            else
                            {
                                Debug.LogError($"加载 {imagename} 失败：{ar.Error} url: {ar.URL}");
                            }
                        }
                    });
            NameText.text = "？？？";
            CoinText.text = NameText.text;
            MoreButton.enabled = false;
            MoreButtonRedTagImage.gameObject.SetActive(false);
        }
        // Any entry whose name equals the player's gets the player's head sprite from the data,
        // the player's coin and name, no button and the player background.
        if (_playerInfo.PlayerName == rankItemData.name)
        {     
            HeadImage.sprite = rankItemData.PlayerHeadSprite;
            var trans = HeadImage.GetComponent<RectTransform>();
            var width = (float)HeadImage.sprite.texture.width / (float)HeadImage.sprite.texture.height * trans.rect.height;
            trans.sizeDelta = new Vector2(width, trans.rect.height);
            CoinText.text = _playerInfo.CumulativeBurnedMoney.ToViewString();
            NameText.text = _playerInfo.PlayerName;
            MoreButton.gameObject.SetActive(false);
            
            
            AssetManagement.LoadAssetAsync(
            "Assets/Resources/Textures/排行榜",
            (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log($"正在加载 排行榜玩家背景 url={ar.URL}");
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        GetComponent<Image>().sprite = ar.Get<Sprite>("排行榜玩家背景");
                    }
                    else
                    {
                        Debug.LogError($"加载 排行榜玩家背景 失败：{ar.Error} url: {ar.URL}");
                    }
                }
            });
        }
    }

    /// <summary>
    /// Hides this row's tag, then after 0.1 seconds checks the other rows under the same parent. If
    /// any of them has both an active button and an active tag, it reports true; otherwise it
    /// reports false.
    /// </summary>
    public void ChangeMoreButtonStatus()
    {
        MoreButtonRedTagImage.gameObject.SetActive(false);
        Main.Instance.Delay(0.1f, () =>
        {
            bool noRedTag = true;
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                RankPanelItemUI rankPanelItemUI = transform.parent.GetChild(i).GetComponent<RankPanelItemUI>();
                if (rankPanelItemUI != null)
                {
                    if (rankPanelItemUI != this)
                    {
                        // This row is skipped because its tag was just hidden, and the check stops
                        // at the first row that still has a visible tag.
                        if (rankPanelItemUI.MoreButton.gameObject.activeSelf && rankPanelItemUI.MoreButtonRedTagImage.gameObject.activeSelf)
                        {
                            valsano.Core.MainCommand.Send("RankPanel_SetRedTag", true);

                            noRedTag = false;
                            break;
                        }
                    }
                }
            }
            if (noRedTag)
            {
                valsano.Core.MainCommand.Send("RankPanel_SetRedTag", false);
            }
        });
    }
}
