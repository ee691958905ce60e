/*
 * Singleton mediator that owns the family panel's lifecycle and keeps its red-dot flags as fields,
 * so their values persist while the panel itself is closed and released. Init must run first: it
 * registers the handlers that open the panel, close it on other panels' events, and recompute red
 * dots. Open loads the family texture bundle, shows the UI through base.Open, fills the sprites
 * once per panel instance and pushes the stored PlayerInfo. Every red-dot update broadcasts the OR
 * of both flags through "HaoMengPanel_RedPoint" and, only if the panel exists, toggles its own dot
 * image. ClosedAction releases the bundle and panel object and resets _HaoMenPanel to null, so the
 * next Open fetches a fresh component.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;

public class HaoMenPanelMediator : BaseMediator
{
    /// <summary>
    /// Created lazily on first access through Instance.
    /// </summary>
    private static HaoMenPanelMediator _instance;
    /// <summary>
    /// Null whenever the panel is closed; every handler that touches the panel checks this first.
    /// </summary>
    private HaoMenPanel _HaoMenPanel;

    /// <summary>
    /// Last value received with "PlayerInfo_Update"; BaijiaTianTuanButtonRedPoint dereferences it,
    /// so it must be set before that method runs.
    /// </summary>
    private PlayerInfo _playerInfo;

    bool rankPanelRed_isok;//排行榜是否有红点提示，true代表有，false代表没有
    /// <summary>
    /// Same meaning as the ranking flag, but for the Baijiatiantuan button; recomputed only in
    /// BaijiaTianTuanButtonRedPoint.
    /// </summary>
    bool baijiatiantuanRed_isok;
    bool isCreated;
    public HaoMenPanelMediator()
    {

    }

    public static HaoMenPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HaoMenPanelMediator();
            }
            return _instance;
        }
    }

    GameObject blackPanel;
    public override void Init()
    {
        base.Init();
        Effect = DisplayEffect.None;
        Init("HaoMenPanel", null, null);
        MainCommand.Register("PlayerInfo_Update", updataData);

        MainCommand.Register("DownBtnPanel_GoToJiaZuButtonClicked", () =>
        {
            Open();
            Debug.Log("目标界面打开");
        });
        MainCommand.Register("InvestPanel_Opened", () =>
        {
            MainCommand.Send("JiaZuPanel_Close");
        });

        MainCommand.Register("DownBtnPanel_GoToJiaZuButtonClicked", () =>
        {
            MainCommand.Send("JiaZuPanel_Close");
        });

        MainCommand.Register("DownBtnPanel_GoHomeButtonClicked", () =>
        {
            MainCommand.Send("JiaZuPanel_Close");
        });

        MainCommand.Register("DownBtnPanel_GameBtn_Clicked", () =>
        {
            MainCommand.Send("JiaZuPanel_Close");
        });
        MainCommand.Register("FengHuiPanel_Opened", () =>
        {
            MainCommand.Send("JiaZuPanel_Close");
        });
        // The shared close path, guarded so that a close request with no panel open does nothing.
        MainCommand.Register("JiaZuPanel_Close", () =>
        {
            if (_HaoMenPanel == null)
            {
                return;
            }
            Close(true);
            Debug.Log("家族界面关闭");
        });
        
        // Runs after closing: releases the family texture bundle and the panel object, then nulls
        // the reference so the next Open looks up the component again.
        ClosedAction = () =>
        {
            Clear(
                new string[] {
                    "Assets/Resources/Textures/02-家族"
                },
                new GameObject[] { _HaoMenPanel.gameObject });
            _HaoMenPanel = null;
        };

        MainCommand.Register("RankPanel_SetRedTag", rankPanelSetRedtag);

        MainCommand.Register("DownBtnPanelMediator_BaijiaTianTuanButtonRedPoint", () =>
        {
            BaijiaTianTuanButtonRedPoint();
        });

        MainCommand.Register("DownBtnPanel_Opened", () =>
        {
            BaijiaTianTuanButtonRedPoint();
        });
    }

    private void rankPanelSetRedtag(object ok)
    {
        // The payload must be a boxed bool; unboxing anything else throws InvalidCastException.
        bool isOk =(bool) ok;
        rankPanelRed_isok = isOk;

        // The broadcast happens even while the panel is closed, so indicators elsewhere stay
        // current.
        MainCommand.Send("HaoMengPanel_RedPoint", rankPanelRed_isok|| baijiatiantuanRed_isok);

        if (_HaoMenPanel == null)
        {
            return;
        }
        _HaoMenPanel.RankingRedImage.gameObject.SetActive(isOk);
    }

    public void BaijiaTianTuanButtonRedPoint()
    {
        // Reads the stored count, defaulting to 3 when the key has never been saved.
        _playerInfo.BaijiaTianTuanButtonAdTimes = PlayerPrefs.GetInt("BaijiaTianTuanButtonAdTimes", 3);

        // Rules apply in order. AdTimes 3 with RedPointTimes 0 gives true; RedPointTimes 1 gives
        // false; any locked shop forces false over both. With AdTimes 0 and RedPointTimes 0, the
        // flag keeps its previous value.
        if (_playerInfo.BaijiaTianTuanButtonAdTimes != 0 && _playerInfo.BaijiaTianTuanButtonRedPointTimes == 0)
        {
            baijiatiantuanRed_isok = true;
        }

        if (_playerInfo.BaijiaTianTuanButtonRedPointTimes == 1)
        {
            baijiatiantuanRed_isok = false;
        }

        var allShopsUnlocked = true;
        foreach (var kvp in _playerInfo.CurrentShopDataDic)
        {
            if (kvp.Value.IsLock == true)
            {
                allShopsUnlocked = false;
                break;
            }
        }

        if (allShopsUnlocked == false)
        {
            baijiatiantuanRed_isok = false;
        }

        MainCommand.Send("HaoMengPanel_RedPoint", rankPanelRed_isok || baijiatiantuanRed_isok);

        if (_HaoMenPanel == null)
        {
            return;
        }
        _HaoMenPanel.BaijiaTiantuanRedImage.gameObject.SetActive(baijiatiantuanRed_isok);
    }

    /// <summary>
    /// Everything runs inside the load callback, so the panel shows only after the bundle loads
    /// without error.
    /// </summary>
    public override void Open()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/02-家族", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 家族界面 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    base.Open();
                    // Moves the panel last among its siblings so it draws above them.
                    CurrentUI.transform.SetAsLastSibling();
                    // Sprites and dot states are applied only when the component is newly fetched;
                    // reopening an existing panel just refreshes its data.
                    if (_HaoMenPanel == null)
                    {
                        _HaoMenPanel = CurrentUI.GetComponent<HaoMenPanel>();
                        _HaoMenPanel.IcoImage.sprite = ar.Get<Sprite>("家族");
                        _HaoMenPanel.IcoNameImage.sprite = ar.Get<Sprite>("家族1");
                        _HaoMenPanel.RankingSuccessBGImage.sprite = ar.Get<Sprite>("排行底");
                        _HaoMenPanel.RankingButton.image.sprite= ar.Get<Sprite>("排行榜");
                        _HaoMenPanel.SuccessButton.image.sprite= ar.Get<Sprite>("成就");
                        _HaoMenPanel.BaijiaTiantuanBGImage.sprite= ar.Get<Sprite>("败家天团");
                        _HaoMenPanel.JiazuBGImage.sprite= ar.Get<Sprite>("jiazu");
                        _HaoMenPanel.SuoImage.sprite = ar.Get<Sprite>("suo");
                        _HaoMenPanel.RankingRedImage.gameObject.SetActive(rankPanelRed_isok);
                        _HaoMenPanel.BaijiaTiantuanRedImage.gameObject.SetActive(baijiatiantuanRed_isok);
                    }
                    // Pushes the stored data so lock and sprite state match the current player.
                    updataData(_playerInfo);
                }
                else
                {
                    Debug.LogError("加载 家族界面 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }

    private void updataData(object playerInfo)
    {
        // The `as` cast yields null for a payload that is not a PlayerInfo.
        _playerInfo = playerInfo as PlayerInfo;
        // Red dots are recomputed before the null check, so the flags stay current while the panel
        // is closed.
        BaijiaTianTuanButtonRedPoint();

        if (_HaoMenPanel == null)
        {
            return;
        }
        _HaoMenPanel.UpdateData(_playerInfo);
    }
}
