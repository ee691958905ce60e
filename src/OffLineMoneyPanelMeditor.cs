/*
 * Manages the offline-earnings panel. Init registers command handlers. Each PlayerInfo_Update
 * stores the player info, but only the first one can compute earnings, while every pause command
 * can compute them again. Earnings are the per-second rate times the time since LastOffLineTime.
 * When they are positive and the panel is not visible, the open command is sent half a second
 * later. Open loads the textures, shows a shared black backdrop under the panel and passes it the
 * player info and money. Closing resets the money. ClosedAction hides the backdrop, clears the
 * assets and drops the panel reference that Showed reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using valsano.Core;
using RenreVo.core.AssetManagement;
public class OffLineMoneyPanelMeditor : BaseMediator
{
    /// <summary>
    /// Seconds since LastOffLineTime below this value produce no earnings and no panel.
    /// </summary>
    public float OffLineGetMoneyMinTime = 60;

    private static OffLineMoneyPanelMeditor _instance;

    public static OffLineMoneyPanelMeditor Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OffLineMoneyPanelMeditor();
            }

            return _instance;
        }
    }

    private OffLineMoneyPanel _offLineMoneyPanel;
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;
    /// <summary>
    /// Both updataData and pause add to this total, and only the close command resets it, so gains
    /// from several pauses add up until the panel is closed.
    /// </summary>
    private LargeValue offLineMoney = 0;

    public DateTime LoginTime;

    public override void Init()
    {
        base.Init();

        Init("OffLineMoneyPanel", null, null);

        Action<object> updataPlayerInfoCmd = updataData;
        MainCommand.Register("PlayerInfo_Update", updataPlayerInfoCmd);

        MainCommand.Register("OffLineMoneyPanel_Open", () =>
        {
            Open();
            Debug.Log("离线收益界面打开");
        });

        MainCommand.Register("OffLineMoneyPanel_Close", () =>
        {
            Close(true);
            // Reset after closing so the next computed gain starts from zero.
            offLineMoney = 0;
            Debug.Log("离线收益界面关闭");
        });

        MainCommand.Register("pause", pause);

        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
            // While DoubleSpeedPanelMediator reports Showed, the shared texture path is replaced
            // by an empty string so it is not passed to Clear.
            Clear(new string[] {
                "Assets/Resources/Textures/LineOffGetMoneyUI",
                DoubleSpeedPanelMediator.Instance.Showed ? "" : "Assets/Resources/Textures/离线收益和双倍加速通用"
            }, blackPanel.gameObject, _offLineMoneyPanel.gameObject);
            // Setting this to null makes Showed false and makes the next Open fetch and Load the
            // component again.
            _offLineMoneyPanel = null;
        };
    }

    public bool Showed
    {
        get
        {
            return _offLineMoneyPanel != null;
        }
    }

    public override void Open()
    {
        AssetManagement.LoadDepedencies(new string[] {
            "Assets/Resources/Textures/LineOffGetMoneyUI",
            "Assets/Resources/Textures/离线收益和双倍加速通用"
        }, (isdone, progress, error) =>
        {
            // The callback can arrive with isdone false while loading, and those calls only log
            // progress.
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
                    // The backdrop is moved last before the panel, so the panel ends up drawn
                    // above it.
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();

                    // Load runs once per panel instance, and later opens only refresh its data.
                    if (_offLineMoneyPanel == null)
                    {
                        _offLineMoneyPanel = CurrentUI.GetComponent<OffLineMoneyPanel>();
                        _offLineMoneyPanel.Load();
                    }

                    _offLineMoneyPanel.UpdateData(_playerInfo, offLineMoney);
                }
                else
                {
                    Debug.LogError("离线任务依赖加载失败：" + error);
                }
            }
            else
            {
                Debug.Log("正在加载离线任务依赖...");
            }
        });
    }

    bool canOpne = true;

    /// <summary>
    /// One-shot gate: the first update sets it false whatever its outcome, so later updates only
    /// refresh _playerInfo.
    /// </summary>
    bool canshow = true;

    private void updataData(object playerInfo)
    {
        // Stored before the gate check so that pause and Open always see the latest info.
        _playerInfo = (playerInfo as PlayerInfo);

        if (!canshow)
        {
            return;
        }

        if (!_playerInfo.Tutorial_6_IsCompleted)//未完成新手引导不显示
        {
            canshow = false;
            return;
        }

        if (_playerInfo.EarningsPerSecond == 0)//每秒收益为0不显示
        {
            canshow = false;   
            return;
        }

        // For example, at 5 per second and 120 seconds offline, 600 is added, while 30 seconds is
        // below the default 60 and adds nothing.
        TimeSpan timeSpan = DateTime.Now - _playerInfo.LastOffLineTime;

        if (timeSpan.TotalSeconds < OffLineGetMoneyMinTime)//小于60s不显示
        {
            canshow = false;
            return;
        }

        if (canshow)
        {
            canshow = false;            
            offLineMoney += _playerInfo.EarningsPerSecond * timeSpan.TotalSeconds;

            if (offLineMoney > 0)
            {
                // Opening is scheduled only when no panel exists or the existing one is inactive.
                if (_offLineMoneyPanel == null || !_offLineMoneyPanel.gameObject.activeSelf)
                {
                    Main.Instance.StartCoroutine(delayOpen());
                }
            }
        }
    }

    /// <summary>
    /// Repeats the updataData checks without the one-shot gate, so each pause can add earnings
    /// again, and it requires a PlayerInfo_Update to have set _playerInfo first.
    /// </summary>
    private void pause()
    {
        if (!_playerInfo.Tutorial_6_IsCompleted)//未完成新手引导不显示
        {
            return;
        }

        if (_playerInfo.EarningsPerSecond == 0)//每秒收益为0不显示
        {
            return;
        }

        TimeSpan timeSpan = DateTime.Now - _playerInfo.LastOffLineTime;

        if (timeSpan.TotalSeconds < OffLineGetMoneyMinTime)//小于60s不显示
        {
            return;
        }

        offLineMoney += _playerInfo.EarningsPerSecond * timeSpan.TotalSeconds;

        if (offLineMoney > 0)
        {
            if (_offLineMoneyPanel == null || !_offLineMoneyPanel.gameObject.activeSelf)
            {
                Main.Instance.StartCoroutine(delayOpen());
            }
        }
    }

   /// <summary>
   /// Waits 0.5 seconds on Main.Instance's coroutine runner, then goes through the open command so
   /// the registered handler calls Open.
   /// </summary>
   IEnumerator delayOpen()
    {
        yield return new WaitForSeconds(0.5f);
        MainCommand.Send("OffLineMoneyPanel_Open");
    }
}
