/*
 * Mediator for the live-stream panel. Init registers command handlers for player-info updates,
 * opening, closing and closing after results. Open finds the panel object, raises a black backdrop
 * and the panel to the front, and applies the cached player info. Player info that arrives before
 * the panel exists is kept in _playerInfo and applied on the next Open. Offline time is read from
 * a binary DateTime stored in PlayerPrefs and converted into rock gifts.
 */
using System;
using System.Text;
using UnityEngine;
using RenreVo.core.AssetManagement;

public class LivePanelMediator : valsano.Core.BaseMediator
{
    /// <summary>
    /// Created on first access with new, so it is not a component on any GameObject.
    /// </summary>
    private static LivePanelMediator _instance;
    public LivePanel _livePanel;
    private PlayerInfo _playerInfo;

    private GameObject blackPanel;

    public static LivePanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LivePanelMediator();
            }

            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("LivePanel");
        valsano.Core.MainCommand.Register("PlayerInfo_Update", updataData);
        valsano.Core.MainCommand.Register("GamePanel_LiveOpen", GamePanel_LiveOpen);
        valsano.Core.MainCommand.Register("LivePanel_Close", () =>
        {
            Close(false);
            Debug.Log("直播界面关闭");
        });
        valsano.Core.MainCommand.Register("LivePanel_ResultClose", () =>
        {
            Debug.Log("结算和关闭结算界面");
            Close(false);
            _livePanel.LiveShowMainCode.GetLiveShowReward();
        });
        // Runs once the panel has closed and hides the backdrop that Open showed.
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
        };
    }

    //打开界面
    private void GamePanel_LiveOpen(object show)
    {
        // The payload must be a boxed bool, or the cast throws. After Open has shown the backdrop,
        // it stays visible only when this is true.
        var openedByPlayer = (bool)show;
        Open();
        blackPanel.SetActive(openedByPlayer);
        _livePanel.OpenLive(openedByPlayer);
        Debug.Log("直播界面打开");
    }

    public override void Open()
    {
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("LivePanel");
        }

        if (blackPanel == null)
        {
            // The backdrop is created once and reused on later opens.
            blackPanel = BlackPanelMediator.Instance.OpenNew();
        }
        blackPanel.SetActive(true);
        base.Open();

        // The backdrop is moved last first, then the panel, so the panel draws above the backdrop.
        blackPanel.transform.SetAsLastSibling();
        CurrentUI.transform.SetAsLastSibling();
        if (_livePanel == null)
            _livePanel = CurrentUI.GetComponent<LivePanel>();
        updataData(_playerInfo);
    }

    public override void Close(bool hideui = true)
    {
        base.Close(hideui);
        CurrentUI.transform.GetChild(0).gameObject.SetActive(false);
    }

    private void updataData(object playerInfo)
    {
        // A payload that is not PlayerInfo becomes null and replaces the cached info.
        _playerInfo = playerInfo as PlayerInfo;
        if (_livePanel == null)
        {
            return;
        }
        _livePanel.UpdateData(_playerInfo);
    }

    public void Load()
    {
        if (UIRootSelf)
        {
            CurrentUI = GameObject.Instantiate(UIPrefab, UIRootSelf.transform);
        }
        else
        {
            CurrentUI = GameObject.Instantiate(UIPrefab, UIRoot.transform);
        }

        CurrentUI.SetActive(false);
    }

    /// <summary>
    ///  时间返回类型枚举
    /// </summary>
    public enum TimeType { Hour, Minute, Second }

    /// <summary>
    /// 获取离线时间/时,分钟,秒数
    /// </summary>
    /// <param name="type">TimeType.Hour/TimeType.Minute/TimeType.Second</param>
    /// <returns></returns>
    public int GetOfflineTimeToInt(TimeType type = TimeType.Second)
    {
        var nowtime = DateTime.Now;
        // If the key is missing, the default is the current time, so the elapsed time is about
        // zero.
        long oldtimebin = Convert.ToInt64(PlayerPrefs.GetString("LiveShowLastTime", DateTime.Now.ToBinary().ToString()));
        var oldTime = DateTime.FromBinary(oldtimebin);
        var time = nowtime.Subtract(oldTime);
        switch (type)
        {
            case TimeType.Hour:
                return (int)time.TotalHours;
            case TimeType.Minute:
                return (int)time.TotalMinutes;
            case TimeType.Second:
                return (int)time.TotalSeconds;
            default:
                return (int)time.TotalMinutes;
        }
    }

    public void GetOffLine()
    {
        updataData(_playerInfo);
        // One gift per full 600 seconds, and the remainder is discarded, so 1799 seconds adds 2.
        _playerInfo.RockGiftNum += GetOfflineTimeToInt(TimeType.Second) / 600;
        // The tips open from 11 gifts upward.
        if (_playerInfo.RockGiftNum > 10)
        {
            valsano.Core.MainCommand.Send("Open_LiveRockTips");
        }
    }
}
