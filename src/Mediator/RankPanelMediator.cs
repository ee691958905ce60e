/*
 * Mediates the ranking panel. Init registers command handlers for open, close, player-info updates
 * and the item "more" button, and sets a close action that hides the black overlay and releases
 * the three ranking texture folders. Load fetches the scroll-item prefab. Open loads the texture
 * dependencies, shows the overlay and the panel, gives the prefab to the RankPanel component, and
 * then calls rankUpdate with the last cached PlayerInfo. rankUpdate marks rewards the player has
 * already received, recomputes the player's rank from cumulative burned money, and raises the red
 * tag when a reward numbered from the current ranking up to 25 is still unclaimed.
 */
using System;
using System.Collections.Generic;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;

/// <summary>
/// 排行界面中介者
/// </summary>
public class RankPanelMediator : BaseMediator
{
    /// <summary>
    /// Lazily created single instance returned by Instance; Init and the registered commands all
    /// work through this object.
    /// </summary>
    private static RankPanelMediator _instance;

    public static RankPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RankPanelMediator();
            }
            return _instance;
        }
    }

    private RankPanel _rankPanel;
    /// <summary>
    /// Loaded once on the first rankUpdate and reused afterwards, so later updates only re-mark
    /// received entries and do not reread the data.
    /// </summary>
    private List <RankData> _rankList;
    private List<RankData> _newRankList = new List<RankData>();

    private PlayerInfo _playerInfo;      
    private bool needUpdateDate = false;              //判断本次操作是否为首次更新（目的：方便排行榜移动并定位的处理）
    private bool needUpdateRankListData = false;      //判断是否要求重新加载一次数据（目的：在显示截图或莫名情况下导致排名界面需要重新初始化一次）
    private bool isFirstRunning = true;

    private GameObject blackPanel;

    public override void Init()
    {
        base.Init();
        // Passes the panel name "RankPanel" to the singleton's Init overload. Open later reads the
        // RankPanel component from CurrentUI.
        RankPanelMediator.Instance.Init("RankPanel");

        #region 注册指令
        //打开排行榜
        MainCommand.Register("RankPanel_Open", () =>
        {
            Open();
            Debug.Log("排行榜已打开！");
        });

        //关闭排行榜
        MainCommand.Register("RankPanel_Close", () =>
        {
            Close(true);
            Debug.Log("排行榜已关闭！");
        });

        //更新排行榜界面
        MainCommand.Register("PlayerInfo_Update", rankUpdate);

        //点击更多按钮
        MainCommand.Register("RankPanel_Item_MoreButton_Clicked", rankItemMoreButtonClicked);
        #endregion


        // Runs when the panel closes. It releases the same three texture folders that Open loads
        // and nulls _rankPanel, so the next Open fetches the component again from CurrentUI.
        ClosedAction = () => {
            blackPanel.SetActive(false);
            Clear(new[] { "Assets/Resources/Textures/排行榜", "Assets/Resources/Textures/排行榜/头像", "Assets/Resources/Textures/排行榜/战利品" },
                blackPanel.gameObject, _rankPanel.gameObject);
            _rankPanel = null;
        };
    }

    public override void Load(Action completed)
    {
        base.Load(() =>
        {
            // The callback can fire while loading is still in progress (isDone false), and only
            // logs in that case. It acts only once the load reports done.
            AssetManagement.LoadAssetAsync("Assets/ks/Resources/Prefabs/UI", ar =>
            {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 RankPanelScrollItem url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        prefab = ar.Get<GameObject>("RankPanelScrollItem");
                        // completed is called on success and on failure alike, so the caller's
                        // loading sequence continues either way; on failure prefab stays null.
                        completed();
                    }
                    else
                    {
                        Debug.LogError("加载 RankPanelScrollItem 失败：" + ar.Error + " url: " + ar.URL);
                        completed();
                    }
                }
            });
        });
    }

    private GameObject prefab;

    public override void Open()
    {
        // The dependency callback reports progress until isdone is true. All panel setup waits for
        // a finished, error-free load.
        AssetManagement.LoadDepedencies(new[] { "Assets/Resources/Textures/排行榜", "Assets/Resources/Textures/排行榜/头像", "Assets/Resources/Textures/排行榜/战利品" },
            (bool isdone, float progress, string error) => {
                if (isdone)
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        if (blackPanel == null)
                        {
                            blackPanel = BlackPanelMediator.Instance.OpenNew();
                        }
                        blackPanel.SetActive(true);
                        base.Open();
                        // The overlay is moved to the end first and the panel second, so the panel
                        // is the last sibling and draws above the overlay.
                        blackPanel.transform.SetAsLastSibling();
                        CurrentUI.transform.SetAsLastSibling();
                        if (_rankPanel == null)
                        {
                            _rankPanel = CurrentUI.GetComponent<RankPanel>();
                        }
                        _rankPanel.prefab = prefab;
                        // Refreshes the newly opened panel with the player info cached by the last
                        // PlayerInfo_Update.
                        rankUpdate(_playerInfo);
                    }
                    else
                    {
                        Debug.LogError("加载 排行榜 失败 !" + error);
                    }
                }
                else
                {
                    Debug.Log("正在加载排行榜依赖..");
                }
            });
    }

    //更新数据
    public void rankUpdate(object info)
    {
        // Caches the info so that Open, which gets no argument, can reuse it.
        this._playerInfo = info as PlayerInfo;


        if (_rankList == null)
        {
            // The per-entry callback marks each entry whose itemName is in the player's received
            // list as already got, while the list is built.
            _rankList = RankDataManager.LoadRankXml(data =>
            {
                if (_playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Contains(data.itemName))
                {
                    data.isGet = true;
                }
            });
        }
        else
        {
            // isGet is only ever set to true here, never cleared, so a received entry stays marked
            // for the rest of the session.
            _rankList.ForEach(data =>
            {
                if (_playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Contains(data.itemName))
                {
                    data.isGet = true;
                }
            });
        }

        // The panel UI is touched only while it is open; the rank calculation below runs whether
        // or not it is shown.
        if (_rankPanel != null)
        {
            _rankPanel.prefab = this.prefab;
            _rankPanel.RankUpdateData(this._playerInfo, _rankList);


            // If the player row shows a different number from the current Ranking, the panel is
            // moved to the current ranking.
            if (_playerInfo.Ranking != _rankPanel._playerUI._rankItemData.num)
            {
                _rankPanel.ChangeRankUI(_playerInfo.Ranking);
            }
        }

        // Skips the rank scan when burned money has not changed since the last scan; pervalue
        // holds the value from that scan.
        if (pervalue != _playerInfo.CumulativeBurnedMoney)
        {
            pervalue = _playerInfo.CumulativeBurnedMoney;
            ulong rank = _playerInfo.Ranking;
            for (int i = 0; i < _rankList.Count; i++)
            {
                var data = _rankList[i];
                // Takes the first entry in list order whose coin is below the burned money.
                // Example: entries (num 1, coin 1000), (num 2, coin 500), (num 3, coin 100) and
                // burned money of 600 give rank 2. If no entry matches, the rank stays as it was.
                if (data.coin < _playerInfo.CumulativeBurnedMoney)
                {
                    rank = data.num;
                    break;
                }
            }


            // A changed rank is stored, broadcast, flagged with the red tag and shown on the open
            // panel. The rank-up popup opens only after tutorial 6 is completed.
            if (rank != _playerInfo.Ranking)
            {
                this._playerInfo.Ranking = rank;
                MainCommand.Send("PlayerInfo_RankingChanged", rank);
                MainCommand.Send("RankPanel_SetRedTag", true);//设置红点

                if (_rankPanel != null)
                {
                    _rankPanel.ChangeRankUI(rank);
                }

                if (_playerInfo.Tutorial_6_IsCompleted)
                {
                    MainCommand.Send("RankingUpPanel_Open");
                }
            }
        }

        //设置红点（如果有可领取的奖励）
        bool isShow = false;
        // Checks each rank number from the player's ranking up to 25. Example: Ranking 24 checks
        // entries 24 and 25, and Ranking 26 or higher checks none. Only the true tag is sent; this
        // method never clears it.
        for (ulong i = _playerInfo.Ranking; i < 26; i++)
        {
            var data = _rankList.Find(rd =>
            {
                return rd.num == i;
            });
            if (data != null && !isShow)
            {
                if (!data.isGet)
                {
                    isShow = true;
                    break;
                }
            }
        }

        if (isShow)
        {
            MainCommand.Send("RankPanel_SetRedTag", true);
        }
    }

    /// <summary>
    /// Burned-money value used by the last rank scan; it starts at the field's default value.
    /// </summary>
    LargeValue pervalue;

    /// <summary>
    /// Needs the panel to be open, because _rankPanel is null once the panel has closed.
    /// </summary>
    private void rankItemMoreButtonClicked(object itemData)
    {
        _rankPanel.AddMoreInfomationUI(itemData as RankData);
    }
}
