/*
 * Controls the SUPPanel through a singleton mediator. Init subscribes to player updates and to the
 * open and close commands, and registers a one-second timer that ticks the panel's time display
 * while a panel is held. Open loads the ConsumeMoney textures, places the panel above a shared
 * black backdrop and skins it on first use. Closing clears the bundle and drops the panel
 * reference.
 */
using UnityEngine;
using valsano.Core;
using RenreVo.core.AssetManagement;
using System;

public class SUPMediator : BaseMediator
{
    static SUPMediator _instance;
    private SUPPanel _SUPPanel;
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;

    public static SUPMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SUPMediator();
            }
            return _instance;
        }
    }
    public override void Init()
    {
        base.Init();
        base.Init("SUPPanel", null, null);

        System.Action<object> upDataActionHandler = new System.Action<object>(updataData);
        MainCommand.Register("PlayerInfo_Update", upDataActionHandler);

        MainCommand.Register("SUPPanel_Open", () =>
        {
            Open();

            Debug.Log("撒币界面打开");
        });
        MainCommand.Register("SUPPanel_Close", () =>
        {
            Close();

            Debug.Log("撒币界面关闭");
        });
        base.ClosedAction = delegate()
        {
            this.blackPanel.SetActive(false);

            Clear(new string[]{"Assets/Resources/Textures/ConsumeMoney"}, new GameObject[]{blackPanel.gameObject,_SUPPanel.gameObject});
            _SUPPanel = null;
        };

        // Registered once here; timePerSecond ignores ticks while no panel is held.
        Main.Instance.AddTimer(1f, timePerSecond);
    }
    private void timePerSecond()
    {
        // Uses UnityEngine.Object's boolean test, so a destroyed panel also counts as absent.
        if (_SUPPanel)
        {
            _SUPPanel.UpdataTime();
        }
    }

    public override void Open()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/ConsumeMoney", ar =>
        {
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    
                    // If the base has no UI yet, it is looked up in the scene by the object name
                    // "SUPPanel".
                    if (CurrentUI == null)
                    {
                        CurrentUI = GameObject.Find("SUPPanel");
                    }
                    if (blackPanel == null)
                    {
                        blackPanel = BlackPanelMediator.Instance.OpenNew();
                    }
                    blackPanel.SetActive(true);
                    base.Open();
                    // The backdrop moves to the end first and the panel after it, so the panel
                    // draws on top.
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();
                    // Skinning happens only when no panel is held, i.e. on the first open and
                    // after a close has reset the reference.
                    if (_SUPPanel == null)
                    {
                        _SUPPanel = CurrentUI.GetComponent<SUPPanel>();
                        _SUPPanel.IcoImage.sprite = ar.Get<Sprite>("SUP");
                        _SUPPanel.IcoNameImage.sprite = ar.Get<Sprite>("TitleSabi");
                        _SUPPanel.LineBackImage.sprite = ar.Get<Sprite>("LineBackSabi");
                        _SUPPanel.LineImage.sprite = ar.Get<Sprite>("Line");
                        _SUPPanel.PageParentImage.sprite = ar.Get<Sprite>("BackPage");
                        _SUPPanel.Sprite撒币冷却 = ar.Get<Sprite>("撒币冷却");
                        _SUPPanel.ConsumIcon = ar.Get<Sprite>("ConsumIcon");
                    }
                    // Passes the PlayerInfo from the latest PlayerInfo_Update, which is still null
                    // if none has arrived yet.
                    _SUPPanel.UpdateData(_playerInfo);
                }
                else
                {
                    Debug.LogError("撒币依赖加载失败！");
                }
            }
            else
            {
                Debug.Log("正在加载撒币依赖...");
            }
        });
    }

    /// <summary>
    /// With no panel open this only caches the player; Open later passes that cached value.
    /// </summary>
    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;

        if (_SUPPanel == null)
        {
            return;
        }
        _SUPPanel.UpdateData(_playerInfo);
    }
}
