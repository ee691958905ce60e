/*
 * Connects the entertainment panel to the command bus as a lazily created singleton: Init
 * registers handlers that open, close and update the panel and track two red-dot flags. Open loads
 * the panel's dependency bundle, finds and caches the GamePanel component, and pushes the current
 * PlayerInfo into it. The first successful Open also sends close commands and closes the panel
 * again, now and one frame later, and then recomputes the travel red dot. The combined red dot is
 * sent as the OR of the travel flag and the entertainment flag, each of which is updated by its
 * own command.
 */
using System;
using DG.Tweening;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;

public class GamePanelMediator : BaseMediator
{
    private static GamePanelMediator _instance;
    private GamePanel _gamePanel;
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;
    private bool treaPanelRed_isok;
    private bool yuleRed_isok;
    /// <summary>
    /// Created on first access and not guarded for threads; it is meant to be used from Unity's
    /// main thread.
    /// </summary>
    public static GamePanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GamePanelMediator();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Marks the first completed Open, which closes the panel straight away instead of leaving it
    /// on screen.
    /// </summary>
    bool isfirst = true;
    public override void Init()
    {
        base.Init();
        Init("GamePanel", null, null);
        Effect = DisplayEffect.None;
        // PlayerInfo updates come in as object and are cast inside updataData, which can also
        // trigger the first Open.
        Action<object> updataPlayerInfo = updataData;
        MainCommand.Register("PlayerInfo_Update", updataPlayerInfo);
        MainCommand.Register("DownBtnPanel_GameBtn_Clicked", () =>
        {
            Open();
            Debug.Log("娱乐业界面打开");
        });
        // Ignored until the panel component has been cached, so a close before the first Open does
        // nothing.
        MainCommand.Register("GamePanel_Close", () =>
        {
            if (_gamePanel == null)
            {
                return;
            }
            Close(true);
            Debug.Log("娱乐业界面关闭");
        });
        ClosedAction = () =>
        {
        };
   
        
        // Opening any of these other panels, or going home, closes this panel through the same
        // close command.
        MainCommand.Register("InvestPanel_Opened", () =>
        {
            MainCommand.Send("GamePanel_Close");
        });
        MainCommand.Register("FengHuiPanel_Opened", () =>
        {
            MainCommand.Send("GamePanel_Close");
        });
        MainCommand.Register("JiaZuPanel_Opened", () =>
        {
            MainCommand.Send("GamePanel_Close");
        });
        //底部按钮回到首页
        MainCommand.Register("DownBtnPanel_GoHomeButtonClicked", () =>
        {
            MainCommand.Send("GamePanel_Close");
        });

        Action<object> travTagAction = travRedTag;
        // This mediator both listens for and, in TravelButtonRedPoint, sends this command, so
        // every recomputation also updates the travel button text.
        MainCommand.Register("DownBtnPanelMediator_TravelButtonRedTagImage", travTagAction);
        MainCommand.Register("DownBtnPanelMediator_CheckTravelButtonRedTagImage",TravelButtonRedPoint);
        // Registers a second handler on the game-button command so a click also recomputes the
        // travel red dot.
        MainCommand.Register("DownBtnPanel_GameBtn_Clicked",() => 
        {
            TravelButtonRedPoint();
        });
    
        Action<object> YuLeRed = yuleRed;
        MainCommand.Register("YuLePanel_RedTag", YuLeRed);
    }


    public void travRedTag(object ok)
    {
        // The payload must be a boxed bool; anything else throws when cast, and null throws on
        // unboxing.
        var isok = (bool)ok;
        if (_gamePanel == null)
        {
            return;
        }
        _gamePanel.travRedTag(isok);
    }

    /// <summary>
    /// Stores the entertainment flag and resends the combined red dot using the travel flag as last
    /// computed.
    /// </summary>
    private void yuleRed(object ok)
    {
        yuleRed_isok = (bool)ok;
        valsano.Core.MainCommand.Send("GamePanel_RedPoint", yuleRed_isok || treaPanelRed_isok);
    }


    public void TravelButtonRedPoint() {
        if (_gamePanel == null)
        {
            return;
        }

        // redNum counts the false entries in roomCoinBool; the travel flag is set only when at
        // least one entry is true.
        var redNum = 0;
        var trav_iok = 0;
        for (int i = 0; i < Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool.Length; i++)
        {
                   
            if (Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool[i] == false)
            {
                redNum++;
            }
        }
        // For [false, true, false], 2 of 3 are false, so the flag becomes true; an empty array
        // gives 0 == 0 and leaves it false.
        if (redNum == Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool.Length)
        {//都不能领取
            treaPanelRed_isok =false;
        }
        else {
            treaPanelRed_isok = true;
            trav_iok = 1;
        }
       
        // From level 13 the cardBuild check and the travel button update are skipped, and only the
        // combined red dot is sent.
        if (Game_JsonWrite.gameSaveInstance.game_Status.roomLevel >= 13)
        {
            valsano.Core.MainCommand.Send("GamePanel_RedPoint", yuleRed_isok || treaPanelRed_isok);

            return;
        }
            // A cardBuild of at least 1 forces the flag on even when no room coin is true;
            // otherwise it stays false.
            if (Game_JsonWrite.gameSaveInstance.game_Status.cardBuild >=1)
        {
            treaPanelRed_isok = true;
        }
        else
        if (trav_iok ==0&& Game_JsonWrite.gameSaveInstance.game_Status.cardBuild < 1)
        {
            treaPanelRed_isok = false;
        }
      
       
        valsano.Core.MainCommand.Send("DownBtnPanelMediator_TravelButtonRedTagImage", treaPanelRed_isok);
        valsano.Core.MainCommand.Send("GamePanel_RedPoint", yuleRed_isok || treaPanelRed_isok);
    }


    public override void Open()
    {
        // The panel is looked up and shown only after the dependency bundle reports completion
        // without an error.
        AssetManagement.LoadDepedencies(new string[] { "Assets/Resources/Textures/06-娱乐" },
    (isdone, progress, error) => {
        if (isdone)
        {
            if (string.IsNullOrEmpty(error))
            {
                // The panel object is found by name in the scene when no instance is held yet, and
                // is renamed back to that name afterwards.
                if (CurrentUI == null)
                {
                    CurrentUI = GameObject.Find("GamePanel");
                }

                base.Open();

                // Moving it to the last sibling draws it above the other UI under the same parent.
                CurrentUI.transform.SetAsLastSibling();
                if (CurrentUI.name != "GamePanel")
                {
                    CurrentUI.name = "GamePanel";
                }

                if (_gamePanel == null)
                {
                    _gamePanel = CurrentUI.GetComponent<GamePanel>();
                }
                // Called after _gamePanel is cached, so updataData does not call Open again from
                // here.
                updataData(_playerInfo);
                if (isfirst)
                {
                    isfirst = false;
                    MainCommand.Send("GamePanel_LiveOpen", false);
                    MainCommand.Send("LivePanel_Close");
                    // The panel is closed immediately and again on the next frame; the red dot is
                    // computed one frame later.
                    Close(true);
                    Main.Instance.NextFrameRunAction(() => {
                        Close(true);
                    });

                    Main.Instance.NextFrameRunAction(() => {
                        TravelButtonRedPoint();
                    });
                }

            }
            else
            {
                Debug.LogError("加载娱乐业失败！" + error);
            }
        }
        else
        {
            Debug.Log("加载娱乐业中...");
        }
    });
    }
    /// <summary>
    /// The first update before the panel exists starts Open and returns; Open then passes the
    /// stored PlayerInfo to the panel.
    /// </summary>
    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
        if (_gamePanel == null)
        {
            Open();
            return;
        }
        _gamePanel.UpdateData(_playerInfo);
    }
}
