/*
 * Singleton mediator for the daily task panel. Init registers command handlers that open and close
 * the panel, receive player updates and the road panel's red-point flag, and starts a one-second
 * timer. taskUpdate copies progress counters from PlayerInfo into the task list, marks claimed
 * tasks, and broadcasts whether anything is pending. timeUpdata detects a new day through a
 * PlayerPrefs timestamp and works out the noon or evening login-reward window. _taskPanel is
 * non-null only while the panel is built, so updates skip view work when it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using valsano.Core;

public class TaskPanelMediator : BaseMediator
{
    private static TaskPanelMediator _instance;
    private TaskPanel _taskPanel;
    private TaskDataManager _taskDataManager = new TaskDataManager();
    
    /// <summary>
    /// Static list loaded on the first taskUpdate and reused after that. isGet flags stay set in it
    /// and are cleared only when timeUpdata detects a new day.
    /// </summary>
    private static List<TaskData> _taskDataList;
    private PlayerInfo _playerInfo;
    
    /// <summary>
    /// Nothing shown resets this flag, so TaskPanel_AutoOpen is sent at most once in this
    /// mediator's life.
    /// </summary>
    private bool opend;
    /// <summary>
    /// Holds the result of the last taskUpdate: whether any finished task is still unclaimed.
    /// </summary>
    private bool canGet;
    /// <summary>
    /// Set by timeUpdata when the current login window is open and its reward has not been taken.
    /// </summary>
    private bool loginButtonEnable;
    public GameObject blackPanel;
    public bool isShowed;

    /// <summary>
    /// Flag received through BaijiaRoad_SetRedPoint; it feeds into the combined red-point
    /// broadcast.
    /// </summary>
    private bool baijiazhiluRedPoint;
    private bool isInMainScene;
    private bool isTutorial_6_IsCompletedfalse;

    /// <summary>
    /// The instance is created on first access and reused after that.
    /// </summary>
    public static TaskPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskPanelMediator();
            }

            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();

        //产品加载
        Instance.Init("TaskPanel", null, null);

        Action<object> action = taskUpdate;
        MainCommand.Register("PlayerInfo_Update", action);

        MainCommand.Register("MainScenceLoaded", onMainSceneLoaded);

        // The two open commands differ only in effect: the top-line button opens with a scale
        // animation, while switching over from the road panel opens with none.
        MainCommand.Register("MiddleTopLine_TaskButton_Clicked", () =>
        {
            Effect = DisplayEffect.Scale;
            Open();
            Debug.Log($"每日任务界面打开了");
        });
        MainCommand.Register("TaskPanel_Opne_BaijiaRoadPanelClicked", () =>
        {
            Effect = DisplayEffect.None;
            Open();
            Debug.Log($"每日任务界面打开了");
        });
        MainCommand.Register("TaskPanel_Close",
            () =>
            {
                Close();
                Debug.Log($"每日任务界面关闭了");
            });
        // Opening the road panel closes this one, so the two panels never stay open together.
        MainCommand.Register("BaijiaRoadPanel_Opend",
           () =>
            {
                Close();
                Debug.Log($"每日任务界面关闭了");
            });

        Action<object> b = setBaijiazhiluRedPoint;
        MainCommand.Register("BaijiaRoad_SetRedPoint", b);

        //定时器
        Main.Instance.AddTimer(1f, timeUpdata);

        // Hides the overlay, hands both textures and objects to Clear, then nulls _taskPanel so
        // the next Open rebuilds the view and assigns its sprites again.
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
            // The shared texture bundle is replaced with string.Empty while the road panel is
            // showing, so its path is not handed to Clear while that panel may still be using it.
            Clear(new string[] { "Assets/Resources/Textures/打卡", BaijiaRoadPanelMediator.Instance.isShowed ? string.Empty : "Assets/Resources/Textures/败家之路和每日任务通用" }, new GameObject[] { blackPanel.gameObject, _taskPanel.gameObject });
            _taskPanel = null;
            isShowed = false;
        };
    }

    private void onMainSceneLoaded()
    {
        isInMainScene = true;
    }

    public override void Open()
    {
        // Set before loading and never reset in the code shown. From then on, an open login window
        // alone no longer lights the TaskPanel_CanGet red point.
        isOpendTaskPanel = true;
        isShowed = true;
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/打卡", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载每日任务依赖...");
                return;
            }

            if (string.IsNullOrEmpty(ar.Error))
            {
                if (blackPanel == null)
                {
                    blackPanel = BlackPanelMediator.Instance.OpenNew();
                }
                blackPanel.SetActive(true);
                // The road panel's own overlay is hidden so only one dark overlay shows.
                if (BaijiaRoadPanelMediator.Instance.isShowed)
                {
                    BaijiaRoadPanelMediator.Instance.blackPanel.SetActive(false);
                }

                base.Open();
                // The overlay is moved to the end of its siblings first and the panel after it, so
                // the panel draws above the overlay.
                blackPanel.transform.SetAsLastSibling();
                CurrentUI.transform.SetAsLastSibling();
                // Sprites are assigned only on the first build after each close; the shared bundle
                // is loaded with a nested callback of its own.
                if (_taskPanel == null)
                {
                    _taskPanel = CurrentUI.GetComponent<TaskPanel>();
                    _taskPanel.DiddlePanelImage.sprite = ar.Get<Sprite>("打卡背景");
                    _taskPanel.BoxImage.sprite = ar.Get<Sprite>("打卡宝箱开");
                    _taskPanel.DataImage.sprite = ar.Get<Sprite>("打卡宝箱背景");
                    _taskPanel.LoginButton.image.sprite = ar.Get<Sprite>("打卡登录领取");
                    _taskPanel.CantLoginButton.image.sprite = ar.Get<Sprite>("打卡登录领取灰");

                    RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家之路和每日任务通用", (_ar) =>
                    {
                        if (!_ar.isDone)
                        {
                            Debug.Log("正在加载每日任务和败家之路的依赖依赖...");
                            return;
                        }

                        if (string.IsNullOrEmpty(_ar.Error))
                        {
                            _taskPanel.TaskButton.image.sprite = _ar.Get<Sprite>("组 20");
                            _taskPanel.BaijiazhiluButton.image.sprite = _ar.Get<Sprite>("组 19");
                            _taskPanel.IcoImage.sprite = _ar.Get<Sprite>("打卡图标");
                            _taskPanel.NameImage.sprite = _ar.Get<Sprite>("每日任务");
                        }
                        else
                        {
                            Debug.LogError("加载每日任务和败家之路的依赖依赖失败！" + _ar.Error);
                        }
                    });
                }
                // Refills the list and player info now that the view exists, using the last player
                // received.
                taskUpdate(_playerInfo);
            }
            else
            {
                Debug.LogError("每日任务依赖加载失败！");
            }
        });

    }

    /// <summary>
    /// Loads task definitions from XML on the first call, marking each ID found in the player's
    /// claimed list, then re-marks on later calls. This method only ever sets isGet to true. The
    /// switch then copies one PlayerInfo counter into each task with IDs 1 to 8; any other ID keeps
    /// its CurrentCount.
    /// </summary>
    public void taskUpdate(object info) //load base confige
    {
        _playerInfo = info as PlayerInfo;

        if (_taskDataList == null)
        {
            _taskDataList = _taskDataManager.LoadTaskXml(data =>
            {
                if (_playerInfo.Task_AlreadyReceiveTaskList.Contains(data.ID))
                {
                    data.isGet = true;
                }
            });
        }
        else
        {
            _taskDataList.ForEach(data =>
            {
                if (_playerInfo.Task_AlreadyReceiveTaskList.Contains(data.ID))
                {
                    data.isGet = true;
                }
            });
        }

        // True if any task is unclaimed and CurrentCount >= MaxCount. For example, task 5 with
        // MaxCount 3 and three double-speed uses counts as pending.
        bool canget = false;
        for (int i = 0; i < _taskDataList.Count; i++)
        {
            TaskData Data = _taskDataList[i];
            switch (Data.ID)
            {
                //海星
                case 1:
                    Data.CurrentCount = _playerInfo.Task_HaitianNumber;
                    break;
                //当前最高等级
                case 2:
                    Data.CurrentCount = _playerInfo.Task_Level;
                    break;
                //累计升级
                case 3:
                    Data.CurrentCount = _playerInfo.Task_AllLevl;
                    break;
                //签到收使徒
                case 4:
                    Data.CurrentCount = _playerInfo.Task_SUPTimes;
                    break;
                //开启免费双倍
                case 5:
                    Data.CurrentCount = _playerInfo.Task_DoubleSpeedTimes;
                    break;
                //开启离线双倍
                case 6:
                    Data.CurrentCount = _playerInfo.Task_OffLineDoubleMoneyTimes;
                    break;
                //建造次数
                case 7:
                    Data.CurrentCount = _playerInfo.Task_BuildTimesUseLicenseTimes;
                    break;
                //拯救小动物提示,与每日任务数量无关
                case 8:
                    Data.CurrentCount = _playerInfo.Task_InvstTimes;
                    break;
            }
            if (Data.isGet == false && Data.CurrentCount >= Data.MaxCount)
            {

                canget = true;
            }
        }

        this.canGet = canget;
        // Red point = (login window open and panel not yet opened) or a claimable task or the road
        // panel's flag. For example, with the login window open after the panel was opened once,
        // no ready tasks, and no road flag, it sends false.
        MainCommand.Send("TaskPanel_CanGet", (loginButtonEnable && !isOpendTaskPanel) || canGet|| baijiazhiluRedPoint);
        // When the panel is not built, only the broadcast above happens.
        if (_taskPanel == null)
        {
            return;
        }
        _taskPanel.TaskPanelUpdatePlayInfo(_playerInfo);
        _taskPanel.TaskPanelUpdataList(_taskDataList);
    }

    /// <summary>
    /// Time of the previous tick, reloaded from PlayerPrefs on every tick, so a day change is still
    /// seen after a restart.
    /// </summary>
    private DateTime perDateTime = DateTime.Now;
    
    private bool isOpendTaskPanel;


    /// <summary>
    /// Returns until both a player and the main scene are known. A stored value of 0 means no
    /// earlier tick, so the first run never counts as a new day. Otherwise, if the stored date
    /// differs from now in year or day-of-year, all isGet flags are cleared, TaskPanel_NewDay is
    /// sent, and taskUpdate reruns. Example: a stored 23:59:59 on day 100 and a tick at 00:00:01 on
    /// day 101 triggers this once.
    /// </summary>
    private void timeUpdata()
    {
        if (_playerInfo == null)
        {
            return;
        }
        if (!isInMainScene)
        {
            return;
        }

        long oldTimeStamp = long.Parse(PlayerPrefs.GetString("taskPanel_tagDataTime", "0"));
        if (oldTimeStamp == 0)
        {
            perDateTime = DateTime.Now;
        }
        else
        {

            // Both the read and the write convert the Unix epoch to local time, so the stored
            // seconds follow local wall-clock time and the two stay consistent.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            perDateTime = startTime.AddSeconds(oldTimeStamp);
        }
        if (perDateTime.Year != DateTime.Now.Year || perDateTime.DayOfYear != DateTime.Now.DayOfYear)
        {
            _taskDataList.ForEach(d => d.isGet = false);
            MainCommand.Send("TaskPanel_NewDay");
            taskUpdate(_playerInfo);
        }
        //记录代码执行时间
        DateTime startTime_ = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Rewritten on every tick, so the next comparison is against about one second ago and the
        // rollover fires only once per day change.
        PlayerPrefs.SetString("taskPanel_tagDataTime", ((long)(System.DateTime.Now - startTime_).TotalSeconds).ToString());//存入计时
        // key is the login label, value is the window text, and isGeted is the button status
        // string; all three go to the panel.
        var key = string.Empty;
        var value = string.Empty;
        var isGeted = string.Empty;

        int n_hour = DateTime.Now.Hour;
        // Noon claimed: only the evening window is shown, and it is claimable from hour 17 if the
        // evening reward is still unclaimed.
        if (_playerInfo.Task_isReceiveLoginTask_NoonTask)
        {
            key = "晚间登录";
            value = "17:00-24:00";
            if (n_hour >= 17)
            {
                if (!_playerInfo.Task_isReceiveLoginTask_EveningTask)
                {
                    loginButtonEnable = true;
                }
                else
                {
                    loginButtonEnable = false;
                }

                if (loginButtonEnable)
                {
                    isGeted = "领取";
                }
                else
                {
                    isGeted = "未到";
                }

                // The first time the reward becomes claimable, the panel is auto-opened and the
                // method returns. That skips this tick's broadcast and view update; the next tick
                // performs them.
                if (loginButtonEnable && !opend)
                {
                    opend = true;
                    MainCommand.Send("TaskPanel_AutoOpen");
                    return;
                }
            }
            else
            {
                isGeted = "未到";
                loginButtonEnable = false;
            }
        }
        else if (_playerInfo.Task_isReceiveLoginTask_EveningTask)
        {
            // Evening claimed but noon not: the noon window is shown, and it is claimable for
            // hours 7 to 13.
            key = "午间登录";
            value = "07:00-14:00";
            if (n_hour < 14)
            {

                if (n_hour < 7)
                {
                    loginButtonEnable = false;
                }
                else if (!_playerInfo.Task_isReceiveLoginTask_NoonTask)
                {
                    loginButtonEnable = true;
                }
                else
                {
                    loginButtonEnable = false;
                }

                if (loginButtonEnable)
                {
                    isGeted = "领取";
                }
                else
                {
                    isGeted = "未到";
                }

                if (loginButtonEnable && !opend)
                {
                    opend = true;
                    MainCommand.Send("TaskPanel_AutoOpen");
                    return;
                }

            }
            else
            {
                isGeted = "未到";
                loginButtonEnable = false;
            }


        }
        else
        {
            // Neither reward claimed: the window is chosen by hour. At hour 10 noon is claimable;
            // at hour 15 the evening window is shown but disabled; from hour 17 it is claimable.
            if (n_hour < 14)
            {
                key = "午间登录";
                value = "07:00-14:00";
                if (n_hour < 7)
                {
                    loginButtonEnable = false;
                }
                else
                {
                    loginButtonEnable = true;
                }

                if (loginButtonEnable)
                {
                    isGeted = "领取";
                }
                else
                {
                    isGeted = "未到";
                }

                if (loginButtonEnable && !opend)
                {
                    opend = true;
                    MainCommand.Send("TaskPanel_AutoOpen");
                    return;
                }
            }
            else //n_hour >= 14
            {
                key = "晚间登录";
                value = "17:00-24:00";
                if (n_hour >= 17)
                {
                    loginButtonEnable = true;
                    isGeted = "领取";
                    if (loginButtonEnable && !opend)
                    {
                        opend = true;
                        MainCommand.Send("TaskPanel_AutoOpen");
                        return;
                    }
                }
                else
                {
                    loginButtonEnable = false;
                    isGeted = "未到";
                }
            }
        }

        // Same red-point formula as in taskUpdate, now using the freshly computed login state.
        MainCommand.Send("TaskPanel_CanGet", (loginButtonEnable && !isOpendTaskPanel) || canGet || baijiazhiluRedPoint);
        if (_taskPanel == null)
        {
            return;
        }
        _taskPanel.TaskPanelUpdateLoginData(key, value, isGeted, loginButtonEnable);
    }

    /// <summary>
    /// Stores the flag for the next broadcast and, if the panel is built, mirrors it onto the road
    /// button's red dot. The payload is unboxed with (bool), so the command must carry a bool.
    /// </summary>
    private void setBaijiazhiluRedPoint(object ok)
    {
        baijiazhiluRedPoint = (bool)ok;
        if (_taskPanel == null)
        {
            return;
        }
        _taskPanel.BaijiazhiluButtonRedPointImage.gameObject.SetActive((bool)ok);
    }

}
