/*
 * Connects the 海天 panel to the MainCommand message bus through one lazily created shared instance.
 * Init wires everything: a top-bar button opens the panel, and a close command or the opening of
 * several other panels closes it. A player-info update sets the top-bar red point and refreshes
 * the panel if it is loaded. Open loads the three texture folders, then shows the panel and gives
 * it the last player info. ClosedAction hands those folders and the panel object to Clear, and a
 * repeating timer refreshes the panel's time display while it exists.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;

public class HaitianPanelMediator : BaseMediator
{
    private static HaitianPanelMediator _instance;
    /// <summary>
    /// Set on the first successful Open and cleared by ClosedAction; the close, update and timer
    /// handlers use null to mean the panel is not showing.
    /// </summary>
    private HaitianPanel _haitianPanel;
    /// <summary>
    /// Last value received from PlayerInfo_Update; Open passes it on, so it is null until the first
    /// update arrives.
    /// </summary>
    private PlayerInfo _playerInfo;
    
    public HaitianPanelMediator()
    {

    }

    public static HaitianPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HaitianPanelMediator();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set once tutorial 2 is requested, and nothing here resets it, so the mediator requests that
    /// tutorial at most once.
    /// </summary>
    bool isRunningTutorial;
    public override void Init()
    {
        base.Init();
        Effect = DisplayEffect.ExpandHorizontally;
        Init("HaitianPanel", null, null);
        Effect = DisplayEffect.ExpandHorizontally;
        Effect = DisplayEffect.None;
        MainCommand.Register("PlayerInfo_Update", updataData);

        MainCommand.Register("MiddleTopLine_HaiTianButton_Clicked", () =>
        {
            isopenclicked = true;
            Open();
            Debug.Log("海天盛筵界面打开:"+Effect);
        });

        MainCommand.Register("HaitianPanel_Close", () =>
        {
            // This guard lets the other panels send the close command safely when this panel is
            // not loaded.
            if (_haitianPanel==null)
            {
                return;
            }
            isopenclicked = false;
            Close(true); 
            Debug.Log("海天盛筵界面关闭");
        });

        MainCommand.Register("TutorialPanel_SetTutorial_2_Completed", () =>
        {
            // Hides the input mask that updataData turned on when it started tutorial 2.
            _haitianPanel.MaskAll.SetActive(false);
        });

        ClosedAction = () =>
        {
            Clear(
                new string[] {
                    "Assets/Resources/Textures/海天",
                    "Assets/Resources/Textures/海天/数字",
                    "Assets/Resources/Textures/海天/船"                
                },
                new GameObject[] { _haitianPanel.gameObject });
            // Dropping the reference makes the next Open fetch the component again, and stops
            // updates and timer ticks from reaching the old panel.
            _haitianPanel = null;
        };

        // Repeating timer with interval 1; each tick reaches the panel only while it is loaded.
        Main.Instance.AddTimer(1, updataTime);

        // Each of these panels or buttons closes this one through the shared close command, so the
        // null guard there also applies here.
        MainCommand.Register("InvestPanel_Opened", () =>
        {
            MainCommand.Send("HaitianPanel_Close");
        });

        MainCommand.Register("TargetPanel_Opened", () =>
        {
            MainCommand.Send("HaitianPanel_Close");
        });        

        MainCommand.Register("DownBtnPanel_GameBtn_Clicked", () =>
        {
            MainCommand.Send("HaitianPanel_Close");
        });

        MainCommand.Register("JiaZuPanel_Opened", () =>
        {
            MainCommand.Send("HaitianPanel_Close");
        });

        MainCommand.Register("DownBtnPanel_GoHomeButtonClicked", () =>
        {
            MainCommand.Send("HaitianPanel_Close");
        });

    }

    /// <summary>
    /// True while the panel was opened from the top-bar button; it gates the tutorial check in
    /// updataData.
    /// </summary>
    bool isopenclicked;
    public override void Open()
    {
        AssetManagement.LoadDepedencies(
            new string[]
            {
                "Assets/Resources/Textures/海天",//海天盛筵
                "Assets/Resources/Textures/海天/数字",//海天盛筵
                "Assets/Resources/Textures/海天/船"//海天盛筵
            },
            (isdone, progress, error) =>
            {
                if (isdone)
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        if (CurrentUI == null)
                        {
                            CurrentUI = GameObject.Find("HaitianPanel");
                        }
                        base.Open();
                        // Moves the panel to the last sibling position so it draws above the UI
                        // beside it.
                        CurrentUI.transform.SetAsLastSibling();
                        if (_haitianPanel == null)
                        {
                            _haitianPanel = CurrentUI.GetComponent<HaitianPanel>();
                        }
                        _haitianPanel.UpdateData(_playerInfo);
                    }
                    else
                    {
                        Debug.LogError("加载海天盛筵失败！" + error);
                    }
                }
                else
                {
                    Debug.Log("加载海天盛筵中...");
                }
            });
    }

    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;

        //红点逻辑
        if (_playerInfo.HaiTian_IsOnCD==false&& (LargeValue)250*_playerInfo.AfterPartyEarningsPerSecondWithoutInverst < _playerInfo.CurrentBurnedMoney)
        {
            MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint", true);
        }
        else
        {
            MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint", false);
        }

        if (_haitianPanel == null)
        {
            return;
        }
        _haitianPanel.UpdateData(_playerInfo);

        // Tutorial 2 starts only for a button-opened panel whose tutorial is not done and has not
        // already been requested.
        if (isopenclicked && !_playerInfo.Tutorial_2_IsCompleted&& !isRunningTutorial)
        {            
            isRunningTutorial = true;
            _haitianPanel.MaskAll.SetActive(true);
            MainCommand.Send("TutorialPanel_Open", 2);
        }
    }

    private void updataTime()
    {
        if (_haitianPanel!=null)
        {
            _haitianPanel.UpdataTime();
        }
    }
}
