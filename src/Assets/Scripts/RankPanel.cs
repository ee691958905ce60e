/*
 * Builds and maintains a scrollable leaderboard inside a vertical layout group, with one row per
 * list entry plus a separate row for the local player. The first call to RankUpdateData builds
 * every row through RankUpdateList, and later calls only refresh the header and the player's row.
 * Start's delayed scroll reads _playerInfo, so RankUpdateData is expected to have run within a
 * second of Start. ChangeRankUI moves the player's row to a higher number by swapping row
 * contents, and AddMoreInfomationUI opens, replaces or closes a single detail panel in the same
 * list. Sprites and the detail prefab are loaded asynchronously, and the callbacks log progress
 * and errors.
 */
using DG.Tweening;
using RenreVo.core.AssetManagement;
using valsano;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : MonoBehaviour
{
    public Button CloseButton;
    public Text MyRankingNumText;
    public Text MyNameText;
    public Text MyCoinText;
    public VerticalLayoutGroup RankVerticalLayoutGroup;
    /// <summary>
    /// Detail-panel prefab, null until the first AddMoreInfomationUI load completes, then reused
    /// for every later panel.
    /// </summary>
    GameObject infomationPrefab = null;

    /// <summary>
    /// The one detail panel currently in the list and the entry it shows; addMoreInfo and
    /// ChangeRankUI set both together or clear both to null.
    /// </summary>
    GameObject infomationUIObj = null;
    RankData infomationUIObjRankData = null;

    public Image IcoImage;

    public Image IcoNameImage;

    public Image TopLineImage;
    public Image PlayerBGImage;

    /// <summary>
    /// Set by RankUpdateData; every method after that reads it without a null check.
    /// </summary>
    PlayerInfo _playerInfo;
    List<RankData> _list;

    /// <summary>
    /// The load callback may run before loading is done, in which case it only logs; the four
    /// header sprites are assigned only once isDone is true and Error is empty.
    /// </summary>
    void init()
    {
        AssetManagement.LoadAssetAsync(
        "Assets/Resources/Textures/排行榜",
        (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 di url={ar.URL}");
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log($"加载  di 成功！");

                    IcoImage.sprite = ar.Get<Sprite>("排行榜图标");
                    IcoNameImage.sprite = ar.Get<Sprite>("排行榜标题");
                    TopLineImage.sprite = ar.Get<Sprite>("排行榜顶部线");
                    PlayerBGImage.sprite = ar.Get<Sprite>("排行榜玩家背景");
                }
                else
                {
                    Debug.LogError($"加载 di 失败：{ar.Error} url: {ar.URL}");
                }
            }
        });
    }

    // Use this for initialization
    void Start()
    {
        init();
        // The close button sends two commands, in this order.
        CloseButton.onClick.AddListener(() =>
        {
            valsano.Core.MainCommand.Send("RankPanel_Close");
            valsano.Core.MainCommand.Send("取消");
        });
        // Runs one second later. Rank 1 scrolls to the top, and each rank below that lowers the
        // position by 1/25; for example, rank 6 gives 1 - 5/25 = 0.8.
        Main.Instance.Delay(1.0f, () =>
        {
            // The ScrollRect is on the layout group's parent, not on the layout group itself.
            var verticalScrollbar = RankVerticalLayoutGroup.transform.parent.GetComponent<ScrollRect>();
            if (_playerInfo.Ranking == 1)
            {
                verticalScrollbar.verticalNormalizedPosition = 1;
            }
            else
            {
                verticalScrollbar.verticalNormalizedPosition = 1 - (float)(_playerInfo.Ranking - 1) / 25;
            }
        });
    }

    /// <summary>
    /// Finds the first row whose entry number equals targetUI and swaps places with it. The
    /// player's old row takes that row's data, made visible and given the player's old number. The
    /// matched row becomes _playerUI, showing the player's data with number targetUI. If no row
    /// matches, nothing changes.
    /// </summary>
    public void ChangeRankUI(ulong targetUI)
    {
        for (int i = 0; i < RankVerticalLayoutGroup.transform.childCount; i++)
        {
            var item = RankVerticalLayoutGroup.transform.GetChild(i).GetComponent<RankPanelItemUI>();
            if (item != null && item._rankItemData.num == targetUI)
            {
                Debug.Log("需要提升排名到 " + targetUI);
                bool destory = false;
                // A detail panel directly after the matched row is removed with DestroyImmediate,
                // so it is gone from the hierarchy before the childCount loop below, and the
                // tracked panel fields are cleared.
                if (i + 1 < RankVerticalLayoutGroup.transform.childCount)
                {
                    var infomation = RankVerticalLayoutGroup.transform.GetChild(i + 1).GetComponent<InfomationPanel>();
                    if (infomation != null)
                    {
                        GameObject.DestroyImmediate(infomation.gameObject);
                        infomationUIObj = null;
                        infomationUIObjRankData = null;
                        destory = true;
                    }
                }
                RankData rankItemData = item._rankItemData.Clone();
                RankData selfRankItemData = _playerUI._rankItemData.Clone();
                rankItemData.canShowRealData = true;
                rankItemData.num = selfRankItemData.num;
                _playerUI.ItemUpdateData(_playerInfo, rankItemData);

          

                // Captured because _playerUI is reassigned below before this load can finish; the
                // callback must restyle the old row, not the new one.
                var oldPlayerUI = _playerUI;
                // Sprite2 caches the general row background after its first load, so later swaps
                // assign it without loading again.
                if (Sprite2 != null)
                {
                    _playerUI.GetComponent<Image>().sprite = Sprite2;
                }
                else
                {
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
                                Sprite2 = ar.Get<Sprite>("排行榜通用背景");
                                oldPlayerUI.GetComponent<Image>().sprite = Sprite2;
                            }
                            else
                            {
                                Debug.LogError($"加载 排行榜通用背景 失败：{ar.Error} url: {ar.URL}");
                            }
                        }
                    });
                }

                // The matched row now shows the player's data under the number it previously held.
                selfRankItemData.num = targetUI;
                item.ItemUpdateData(_playerInfo, selfRankItemData);
                _playerUI = item;


                _playerUI.HeadImage.sprite = selfRankItemData.PlayerHeadSprite;
                var trans1 = _playerUI.HeadImage.GetComponent<RectTransform>();
                // Keeps the head's aspect ratio at the current height; for example, a 200x100
                // texture at height 50 gives a width of 100.
                var width1 = (float)_playerUI.HeadImage.sprite.texture.width / (float)_playerUI.HeadImage.sprite.texture.height * trans1.rect.height;
                trans1.sizeDelta = new Vector2(width1, trans1.rect.height);

                _playerUI.MoreButton.gameObject.SetActive(false);
                // Sprite1 caches the player background. The callback reads _playerUI when it runs,
                // and by then it already refers to the new row.
                if (Sprite1 != null)
                {
                    _playerUI.GetComponent<Image>().sprite = Sprite1;
                }
                else
                {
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
                                Sprite1 = ar.Get<Sprite>("排行榜玩家背景");
                                _playerUI.GetComponent<Image>().sprite = Sprite1;
                            }
                            else
                            {
                                Debug.LogError($"加载 排行榜玩家背景 失败：{ar.Error} url: {ar.URL}");
                            }
                        }
                    });
                }
                // Redraws every row. Rows numbered at least targetUI - 2 are made visible; for
                // example, targetUI 10 reveals number 8 and above. targetUI is ulong, so for
                // targetUI 0 or 1 the subtraction wraps to a very large value and no row
                // qualifies.
                for (int k = 0; k < RankVerticalLayoutGroup.transform.childCount; k++)
                {
                    var itemUI = RankVerticalLayoutGroup.transform.GetChild(k).GetComponent<RankPanelItemUI>();
                    if (itemUI != null)
                    {
                        if (targetUI - 2  <= itemUI._rankItemData.num)
                        {
                            itemUI._rankItemData.canShowRealData = true;
                        }
                        itemUI.ItemUpdateData(_playerInfo, itemUI._rankItemData);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// The header texts are always updated. Only the first call builds the rows; later calls store
    /// the new list without rebuilding and refresh only the player's row from info.
    /// </summary>
    public void RankUpdateData(PlayerInfo info, List<RankData> list)
    {
        _playerInfo = info;
        _list = list;
        MyRankingNumText.text = info.Ranking.ToString();
        MyCoinText.text = info.CumulativeBurnedMoney.ToViewString();
        MyNameText.text = info.PlayerName;

        if (!initd)
        {
            initd = true;
            RankUpdateList();
        }
        else
        {
            if (_playerUI)
            {
                _playerUI.UpdateCoinText(_playerInfo.CumulativeBurnedMoney.ToViewString());
                // HeadImageIndex selects the player's head from HeadSpriteList; the same lookup is
                // used in playdata.
                _playerUI.HeadImage.sprite = _playerInfo.HeadSpriteList[_playerInfo.HeadImageIndex];
                _playerUI.NameText.text = _playerInfo.PlayerName;
                _playerUI._rankItemData.name = _playerInfo.PlayerName;
            }
        }
    }


    /// <summary>
    /// Cached player background (Sprite1) and general background (Sprite2), both null until
    /// ChangeRankUI first loads them.
    /// </summary>
    Sprite Sprite1;
    Sprite Sprite2;
    /// <summary>
    /// Set on the first RankUpdateData call so that RankUpdateList builds the rows only once.
    /// </summary>
    bool initd;
    [System.NonSerialized]
    public RankPanelItemUI _playerUI = null;
    /// <summary>
    /// Taken from the first row created and used for every row when sizing the content.
    /// </summary>
    float itemHeight = 0;
    public GameObject prefab;
    /// <summary>
    /// Creates one row per entry, then one extra row for the player. From the first entry whose
    /// number equals the player's ranking onward, entries are shown with their number plus one, and
    /// the player row is moved to that entry's sibling index. With ranking 5 and entries 1 to 10,
    /// entries 1 to 4 show unchanged, entries 5 to 10 show as 6 to 11, and the player row sits at
    /// index 4.
    /// </summary>
    public void RankUpdateList()
    {
        var count = RankVerticalLayoutGroup.transform.childCount;
        var itemPerfab = prefab;
        bool isInsert = false;
        GameObject insertTarget = null;
        for (int i = 0; i < _list.Count; i++)
        {
           
            var item = Object.Instantiate(itemPerfab, RankVerticalLayoutGroup.transform) as GameObject;
            item.name = "rankingItem" + i;
            var uiItem = item.GetComponent<RankPanelItemUI>();
            var d = _list[i];

            if (d.num == _playerInfo.Ranking)
            {
                isInsert = true;
                insertTarget = item;
            }

            // Reveals entries numbered at least ranking - 2; ranking 5 reveals 3 and above. This
            // flag is set on the list's own RankData object.
            if (d.num >= _playerInfo.Ranking - 2)
            {
                d.canShowRealData = true;
            }

            // Once the player's rank has been seen, isInsert stays true, so every later entry is
            // shifted by one.
            if (isInsert)
            {
                var newd = d.Clone();
                newd.num++;
                item.name = "rankingItem" + i + 1;
                uiItem.ItemUpdateData(_playerInfo,newd);
            }
            else
            {
                uiItem.ItemUpdateData(_playerInfo, d);
            }

            if (itemHeight == 0)
            {
                itemHeight = uiItem.GetComponent<RectTransform>().rect.height;
            }
        }

        // The player row is created only if none exists, so the layout keeps a single player row.
        if (_playerUI == null)
        {
            var item = prefab;
            var item1 = Object.Instantiate(item, RankVerticalLayoutGroup.transform) as GameObject;
            item1.name = "rankingItem" + _list.Count;

            var uiItem = item1.GetComponent<RankPanelItemUI>();
            _playerUI = uiItem;
            uiItem.ItemUpdateData(_playerInfo, playdata());
            if (isInsert)
            {
                item1.transform.SetSiblingIndex(insertTarget.transform.GetSiblingIndex());
            }
        }

        RectTransform contentRect = RankVerticalLayoutGroup.GetComponent<RectTransform>();
        // Content height is rows × itemHeight + (rows − 1) × spacing; for example, 11 rows of 80
        // with spacing 10 gives 880 + 100 = 980.
        float height = ((itemHeight * RankVerticalLayoutGroup.transform.childCount) + ((RankVerticalLayoutGroup.spacing) * (RankVerticalLayoutGroup.transform.childCount - 1)));
        contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, height);
    }

    /// <summary>
    /// Builds the player's own entry from _playerInfo, always visible and numbered with the
    /// player's ranking.
    /// </summary>
    private RankData playdata()
    {
        return new RankData
        {
            name = _playerInfo.PlayerName,
            coin = _playerInfo.CumulativeBurnedMoney,
            PlayerHeadSprite = _playerInfo.HeadSpriteList[_playerInfo.HeadImageIndex],
            canShowRealData = true,
            num = _playerInfo.Ranking
        };
    }

    /// <summary>
    /// On first use, loads the prefab and calls addMoreInfo from the callback. After that,
    /// addMoreInfo is called directly. While the first load is pending, infomationPrefab is still
    /// null, so another call starts another load.
    /// </summary>
    public void AddMoreInfomationUI(RankData rankData)
    {
        if (infomationPrefab == null)
        {
            AssetManagement.LoadAssetAsync(
                 "Assets/ks/Resources/Prefabs/UI",
                 (ar) =>
                 {
                     if (!ar.isDone)
                     {
                         Debug.Log($"正在加载 事件图 url={ar.URL}");
                     }
                     if (ar.isDone)
                     {
                         if (string.IsNullOrEmpty(ar.Error))
                         {
                             infomationPrefab = ar.Get<GameObject>("InformationNew");
                             addMoreInfo(rankData);
                         }
                         else
                         {
                             Debug.LogError($"加载 事件图 失败：{ar.Error} url: {ar.URL}");
                         }
                     }
                 });
        }
        else
        {
            addMoreInfo(rankData);
        }
    }

    /// <summary>
    /// Works as a toggle. With no panel open, it opens one for rankData. With one open, it closes
    /// it and opens a new one only when rankData has a different name from the open entry, so a
    /// second click on the same entry just closes the panel.
    /// </summary>
    void addMoreInfo(RankData rankData)
    {
        RankPanelItemUI rankPanelItemUI = null;
        if (infomationUIObj == null)
        {
            // Searches for the row with the matching number; if none matches, the variable keeps
            // the component of the last child checked.
            for (int i = 0; i < RankVerticalLayoutGroup.transform.childCount; i++)
            {
                rankPanelItemUI = RankVerticalLayoutGroup.transform.GetChild(i).GetComponent<RankPanelItemUI>();
                if (rankPanelItemUI._rankItemData.num == rankData.num)
                {
                    break;
                }
            }
            var obj = GameObject.Instantiate(infomationPrefab, RankVerticalLayoutGroup.transform);
            obj.GetComponent<InfomationPanel>().InfomationUpdateData(rankData);
            // The get-info button is enabled only for entries numbered after the player, matching
            // the rule for the row's red tag.
            if (rankData.num > _playerInfo.Ranking)
            {
                obj.GetComponent<InfomationPanel>().SetGetInfoButton(true);
            }
            else
            {
                obj.GetComponent<InfomationPanel>().SetGetInfoButton(false);
            }

            obj.GetComponent<InfomationPanel>().PanelItemUI = rankPanelItemUI;

            // Index num places the panel directly after the row for that number, when the row for
            // number n sits at index n - 1; for example, num 3 goes to index 3, after the row at
            // index 2.
            obj.transform.SetSiblingIndex((int)rankData.num);

            infomationUIObj = obj;
            infomationUIObjRankData = rankData;
        }
        else
        {
            bool diffPlayer = false;
            // Entries are told apart by name, not by number.
            if (rankData.name != infomationUIObjRankData.name)
            {
                diffPlayer = true;
            }

            // The old panel is destroyed before any search so that it does not shift the child
            // indexes used below.
            GameObject.DestroyImmediate(infomationUIObj);
            infomationUIObj = null;
            infomationUIObjRankData = null;

            if (diffPlayer)
            {
                for (int i = 0; i < RankVerticalLayoutGroup.transform.childCount; i++)
                {
                    rankPanelItemUI = RankVerticalLayoutGroup.transform.GetChild(i).GetComponent<RankPanelItemUI>();
                    if (rankPanelItemUI != null && rankPanelItemUI._rankItemData.num == rankData.num)
                    {
                        break;
                    }
                }
                var obj = GameObject.Instantiate(infomationPrefab, RankVerticalLayoutGroup.transform);
                obj.GetComponent<InfomationPanel>().InfomationUpdateData(rankData);
                if (rankData.num > _playerInfo.Ranking)
                {
                    obj.GetComponent<InfomationPanel>().SetGetInfoButton(true);
                }
                else
                {
                    obj.GetComponent<InfomationPanel>().SetGetInfoButton(false);
                }
                obj.GetComponent<InfomationPanel>().PanelItemUI = RankVerticalLayoutGroup.transform.GetChild((int)rankData.num).GetComponent<RankPanelItemUI>();

                obj.transform.SetSiblingIndex((int)rankData.num);

                obj.GetComponent<InfomationPanel>().PanelItemUI = rankPanelItemUI;
                infomationUIObj = obj;
                infomationUIObjRankData = rankData;
            }
        }
    }

    /// <summary>
    /// index counts every child of the layout group, including an open detail panel.
    /// </summary>
    public void ChangeMoreButtonStatus(int index)
    {
        RankPanelItemUI rankPanelItemUI = RankVerticalLayoutGroup.transform.GetChild(index).GetComponent<RankPanelItemUI>();
        rankPanelItemUI.ChangeMoreButtonStatus();
    }
}
