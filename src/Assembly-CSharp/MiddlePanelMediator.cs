/*
 * Singleton mediator that binds the scene's MiddlePanel object and forwards each PlayerInfo_Update
 * payload to MiddlePanel.MiddlePanelUpdate. Init registers the callback; Open finds the panel
 * component and replays the last cached PlayerInfo, so an update that arrives before Open is
 * applied then.
 */
using UnityEngine;
using valsano.Core;
using System;

public class MiddlePanelMediator : BaseMediator
{
    private static MiddlePanelMediator _instance;
    public static MiddlePanelMediator Instance
    {
        get
        {
            //if no instance, then create
            if (_instance == null)
            {
                _instance = new MiddlePanelMediator();
            }

            return _instance;
        }
    }

    private PlayerInfo _playerInfo;

    private MiddlePanel _middlePanel;
    /// <summary>
    /// Init() to do on game start
    /// </summary>
    public override void Init()
    {
        base.Init();
        Instance.Init("MiddlePanel", GameObject.Find("MiddlePanel"), null);
        Effect = DisplayEffect.None;
        Action<object> callback = middlePanel_Updated;
        MainCommand.Register("PlayerInfo_Update", callback);
    }

    /// <summary>
    /// Open() to do on eveytime UI open
    /// </summary>
    public override void Open()
    {
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("MiddlePanel");
        }

        base.Open();

        if (_middlePanel == null)
        {
            _middlePanel = CurrentUI.GetComponent<MiddlePanel>();
        }

        if (_playerInfo != null)
        {
            middlePanel_Updated(_playerInfo);
        }
        
    }

    /// <summary>
    /// Casts with as, so a payload that is not a PlayerInfo leaves _playerInfo null and fails at
    /// the tutorial check. Scrolling is turned off while tutorial 5 is incomplete and is not turned
    /// back on here.
    /// </summary>
    private void middlePanel_Updated(object info)
    {
        _playerInfo = info as PlayerInfo;

        if (_middlePanel == null)
        {
            return;
        }
        if (!_playerInfo.Tutorial_5_IsCompleted)
        {
            _middlePanel.ScrollRect.enabled = false;
        }
        _middlePanel.MiddlePanelUpdate(_playerInfo);
    }
}
