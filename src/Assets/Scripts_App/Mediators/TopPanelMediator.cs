/*
 * Connects the top panel view to MainCommand messages. Init registers handlers for player-info
 * updates, black-card toggles and task availability, and starts a timer that drives the panel's
 * countdown. Open finds the "TopPanel" scene object and caches its TopPanel component. Until then,
 * the timer and task handlers skip their work, and player info is stored but not shown. Each
 * player-info update refreshes the panel and swaps the upgrade button sprite from an
 * asynchronously loaded asset.
 */
using valsano.Core;
using UnityEngine;
using System;
using RenreVo.core.AssetManagement;
using UnityEngine.UI;

public class TopPanelMediator : BaseMediator
{
    private static TopPanelMediator _instance;
    private TopPanel _topPanel;
    private PlayerInfo _playerInfo;

    public static TopPanelMediator Instance
    {
        get
        {
            // The single instance is created on first access.
            if (_instance == null)
            {
                _instance = new TopPanelMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Instance.Init("TopPanel");
        Effect = DisplayEffect.None;
        Action<object> act = _playerInfoDataUpdate;
        MainCommand.Register("PlayerInfo_Update", act);

        // Each tick does nothing until Open has cached the panel.
        Main.Instance.AddTimer(1, timePerSecond);

        MainCommand.Register("TopPanel_OpenBlackCardAdd", () =>
        {
            _topPanel.BlackCardAdd.gameObject.SetActive(true);
        });
        MainCommand.Register("TopPanel_CloseBlackCardAdd", () =>
        {
            _topPanel.BlackCardAdd.gameObject.SetActive(false);
        });
        Action<object> act2 = taskPanelCanGet;
        MainCommand.Register("TaskPanel_CanGet", act2);
    }

    private void timePerSecond()
    {
        if (_topPanel)
        {
            _topPanel.UpdataTime();
        }
    }

    private void taskPanelCanGet(object canget)
    {
        // The payload must be a boxed bool, or the cast throws.
        bool b = (bool)canget;
        if (_topPanel != null)
        {
            // Shows the task button's first child when b is true and hides it when false.
            _topPanel.TaskButton.transform.GetChild(0).gameObject.SetActive(b);
        }
    }

    public override void Open()
    {
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("TopPanel");
        }
        base.Open();
        if (_topPanel == null)
        {
            _topPanel = CurrentUI.GetComponent<TopPanel>();
        }
    }

    void _playerInfoDataUpdate(object playerInfo)
    {
        // The info is stored before the null check, so it is kept even when the panel isn't open
        // yet.
        _playerInfo = playerInfo as PlayerInfo;
        if (_topPanel == null)
        {
            return;
        }
        _topPanel.PlayerInfoDataUpdate(_playerInfo);
        ChangeBuyUpgradeStep(_playerInfo.UpgradeStep);
    }

    private void ChangeBuyUpgradeStep(int step)
    {
        // The sprite is assigned only if the load finished with no error; a failed load leaves the
        // old sprite.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/01-大厅", (ar)=> {
            if (ar.isDone && string.IsNullOrEmpty(ar.Error))
            {
                string str = "1";
                // Steps 1 to 4 map to sprite names "1", "10", "100" and "1000"; for example, step
                // 3 loads "100", and any other step keeps the default "1".
                switch (step)
                {
                    case 1:
                        str = "1";
                        break;
                    case 2:
                        str = "10";
                        break;
                    case 3:
                        str = "100";
                        break;
                    case 4:
                        str = "1000";
                        break;
                    default:
                        break;
                }

                _topPanel.UpButton.image.sprite = ar.Get<Sprite>(str);
                
            }
        });
    }
}
