/*
 * Runs as a singleton mediator that owns the player panel's lifecycle and turns panel commands
 * into player-info commands. Init registers the command handlers and the cleanup that runs on
 * close. Load fetches the title row prefab, and Open loads the panel sprites, raises a backdrop
 * with the panel above it, then pushes the cached data. _playerInfoDataUpdate runs on Open and on
 * every "PlayerInfo_Update". It caches the player info, loads the title table once, and works out
 * which title the cumulative burned money reaches. It announces a title change, then refreshes the
 * panel only while it is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine.UI;

public class PlayerPanelMediator : BaseMediator
{
    /// <summary>
    /// Title table built on the first data update; the isPlayerSelf flags in it are updated in
    /// place afterwards.
    /// </summary>
    public List<PlayerPanelTitleData> _playerPanelTitleDataList;

    private static PlayerPanelMediator _instance;
    GameObject prefab;

    public static PlayerPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerPanelMediator();
            }

            return _instance;
        }
    }

    private PlayerPanel _playerPanel;
    private PlayerInfo _playerInfo;
    private PlayerInfo playerInfo
    {
        get { return _playerInfo; }
    }
    private GameObject blackPanel;

    public override void Init()
    {
        base.Init();

        Instance.Init("PlayerPanel", null, null);

        MainCommand.Register(
            "PlayerPanel_Open",
            () =>
            {
                Open();
                Debug.Log("玩家个人面板已打开！");
            }
        );

        MainCommand.Register(
            "PlayerPanel_Close",
            () =>
            {
                Close(true);
                Debug.Log("玩家个人面板已关闭！");
            }
        );

        //编辑玩家名称面板面板
        MainCommand.Register("PlayerPanel_OpenChangeNamePanel", () => {

            // This handler relies on _playerPanel, which is set only between Open and close. It
            // pre-fills the input with the name currently shown under NameImg's first child, so it
            // depends on that hierarchy.
            _playerPanel.ChangeNamePanel.SetActive(true);

            _playerPanel.ChangeNamePanel.transform.GetChild(0).GetChild(0).GetComponent<InputField>().text
                   = _playerPanel.NameImg.transform.GetChild(0).GetComponent<Text>().text;
                Debug.Log("编辑玩家名称面板打开了");
        }
        );


            //玩家头像点击事件
        MainCommand.Register("PlayerPanel_PalyerHeadImgChange",playerPanel_PalyerHeadImgChange);
         // The submit and update handlers take an object argument, so they are registered through
         // Action<object> variables.
         Action<object> submitPlayerNameCmd = submitPlayerName;
        MainCommand.Register("PlayerPanel_SubmitPlayerName", submitPlayerNameCmd);

        //数据
        Action<object> updatePlayerInfoCmd = _playerInfoDataUpdate;

        MainCommand.Register("PlayerInfo_Update", updatePlayerInfoCmd);

        
        
        // On close the backdrop is hidden, the sprite bundle and both objects go to Clear, and the
        // panel reference is dropped. Later data updates then skip the UI refresh but still run
        // the title check.
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
            Clear(new string[] {
                "Assets/Resources/Textures/个人信息"
            },
            blackPanel,
            _playerPanel.gameObject);

            _playerPanel = null;
        };
    }

    public override void Load(Action completed)
    {
        // completed is called on both success and failure, so loading never stalls; after a
        // failure prefab stays null. Progress callbacks with isDone false only log.
        base.Load(() =>
        {
            AssetManagement.LoadAssetAsync(
                "Assets/ks/Resources/Prefabs/UI",
                (ar) =>
                {
                    if (ar.isDone == false)
                    {
                        Debug.Log("正在加载 PlayerPanelTitleScrollItem url=" + ar.URL);
                    }

                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            prefab = ar.Get<GameObject>("PlayerPanelTitleScrollItem");
                            completed();
                        }
                        else
                        {
                            Debug.LogError("加载 PlayerPanelTitleScrollItem 失败：" + ar.Error + " url: " + ar.URL);
                        completed();
                        }
                    }
                });
        });
    }

    /// <summary>
    /// 提交玩家命
    /// </summary>
    /// <param name="newName"></param>
    private void submitPlayerName(object newName)
    {
        if (newName != null)
        {
            string playerName = newName.ToString();
            // An empty string leaves the name unchanged, but the rename panel is still closed
            // below.
            if (newName.ToString().Length != 0)//如果填入了玩家姓名
            {
                MainCommand.Send("PlayerInfo_Set_PlayName", playerName);
            }
        }
        _playerPanel.prefab = prefab;
        _playerPanel.ChangeNamePanel.SetActive(false);
        Debug.Log("编辑玩家名称面板关闭了");
    }

    /// <summary>
    /// 替换玩家头像
    /// </summary>
    private void playerPanel_PalyerHeadImgChange()
    {
        // Toggles between two heads: 0 becomes 1, and any other value, such as 1 or 2, becomes 0.
        // The panel is not touched here; it changes only when new data arrives through
        // "PlayerInfo_Update".
        int headIndex = playerInfo.HeadImageIndex;

        if (headIndex == 0)
        {
            headIndex = 1;
        }
        else
        {
            headIndex = 0;
        }
        MainCommand.Send("PlayerInfo_Set_HeadImageIndex",headIndex);
    }

    public override void Open()
    {
        AssetManagement.LoadAssetAsync(
                "Assets/Resources/Textures/个人信息",
                (ar) =>
                {
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            // The backdrop is created once and reused across opens. It is raised
                            // first and the panel after, so the panel ends up drawn above it.
                            if (blackPanel == null)
                            {
                                blackPanel = BlackPanelMediator.Instance.OpenNew();
                            }

                            blackPanel.SetActive(true);
                            base.Open();
                            blackPanel.transform.SetAsLastSibling();
                            CurrentUI.transform.SetAsLastSibling();

                            // The component is fetched again after a close, because ClosedAction
                            // resets it to null.
                            if (_playerPanel == null)
                            {
                                _playerPanel = CurrentUI.GetComponent<PlayerPanel>();
                            }

                            _playerPanel.prefab = prefab;
                            _playerInfoDataUpdate(playerInfo);

                        }
                        else
                        {
                            Debug.LogError("个人信息依赖加载失败！");
                        }
                    }
                    else
                    {
                        Debug.Log("正在个人信息之路依赖...");
                    }
                });
    }

    //数据更新(把数据设置到界面相应的位置)
    private void _playerInfoDataUpdate(object playerInfo)
    {
        // The argument must be a PlayerInfo; the as cast turns any other type into null, and the
        // title lookup below then reads from it.
        _playerInfo = playerInfo as PlayerInfo;

        if (_playerPanelTitleDataList == null || _playerPanelTitleDataList.Count == 0)
        {
            // The table loads only once; during the load, the entry whose title equals
            // CurrentTitle is flagged as the player's.
            _playerPanelTitleDataList = PlayerDataManager.LoadTitleXml(itedata =>
            {
                if (_playerInfo.CurrentTitle == itedata.title)
                {
                    itedata.isPlayerSelf = true;
                }
            });
        }

        // The scan picks the entry just before the first threshold above the money. With
        // thresholds 0, 100 and 1000, money 500 stops at i=2, giving index 1. Money 2000 never
        // breaks and keeps the last index, 2. Money below the first threshold gives −1, and
        // nothing changes.
        int currentIndex = _playerPanelTitleDataList.Count - 1;
        string currentName = string.Empty;
        for (int i = 0; i < _playerPanelTitleDataList.Count; i++)
        {
            PlayerPanelTitleData cell = _playerPanelTitleDataList[i];
            if (_playerInfo.CumulativeBurnedMoney < cell.coin)//把cell里的数据和me进行比较
            {
                currentIndex = i - 1;
                break;
            }
        }

        if (currentIndex >= 0)
        {
            currentName = _playerPanelTitleDataList[currentIndex].title;

            int currentNIndex = _playerPanelTitleDataList.FindIndex(data => data.title == _playerInfo.CurrentTitle);

            // A differing reached title moves the isPlayerSelf flag, then sends the change and
            // opens the title-up panel. It fires again on later updates as long as CurrentTitle
            // still differs.
            if (currentName != _playerInfo.CurrentTitle)
            {
                if (currentNIndex >= 0)
                {
                    _playerPanelTitleDataList[currentNIndex].isPlayerSelf = false;
                }
                _playerPanelTitleDataList[currentIndex].isPlayerSelf = true;

                MainCommand.Send("PlayerInfo_TitleChanged", currentName);
                MainCommand.Send("TitleUpPanel_Open");
            }
        }

        
        // The data and title work above runs even while the panel is closed; only the UI refresh
        // needs the panel.
        if (_playerPanel == null)
        {
            return;
        }
        _playerPanel.prefab = prefab;
        _playerPanel.PlayerInfoDataUpdate(_playerInfo);
        _playerPanel.PlayerInfoUpdateTitleScrollRect(_playerPanelTitleDataList);
    }
}
