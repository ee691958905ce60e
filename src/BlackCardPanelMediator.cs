/*
 * Singleton mediator for the BlackCardPanel panel, opened and closed by the OpenBlackCard and
 * CloseBlackCard commands, each of which also broadcasts a follow-up command. Open loads the
 * texture bundle, shows a reused overlay from BlackPanelMediator, stacks overlay then panel on top
 * and pushes the cached player info. JudgeBlackCardTime repeats the panel's UnButton toggle using
 * the mediator's own cached player info.
 */
using valsano.Core;
using System;
using UnityEngine;
using DG.Tweening;
using RenreVo.core.AssetManagement;

public class BlackCardPanelMediator : BaseMediator
{
    static BlackCardPanelMediator _instance;

    BlackCardPanel _BlackCardPanel;

    PlayerInfo _playerInfo;

    GameObject blackPanel;

    public static BlackCardPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BlackCardPanelMediator();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Caches the player info even while the panel is unbound, so the next Open can apply it.
    /// </summary>
    void updataData(object playerInfo)
    {

        _playerInfo = playerInfo as PlayerInfo;

        if (_BlackCardPanel == null)
        {
            return;
        }
        _BlackCardPanel.UpdateData(_playerInfo);
    }
    public override void Init()
    {
        base.Init();
        Init("BlackCardPanel");
        Action<object> updataDataHandle = updataData;
        MainCommand.Register("PlayerInfo_Update", updataDataHandle);

        MainCommand.Register("OpenBlackCard", () =>
        {
            Open();
            // Sent right after Open starts, before the asynchronous load has finished.
            MainCommand.Send("确定");
            Debug.Log("黑卡界面打开");
        });

        MainCommand.Register("CloseBlackCard", () =>
        {
            Close();
            MainCommand.Send("取消");
            Debug.Log("黑卡界面关闭");
        });

        MainCommand.Register("BlackCardPanelMediator_JudgeBlackCardTime", () =>
        {
            JudgeBlackCardTime();
        });

        // Hides the overlay and passes the bundle, overlay and panel to Clear. The panel reference
        // is then dropped so the next open rebinds it.
        ClosedAction = ()=>
        {
            blackPanel.SetActive(false);
            Clear(new string[] {
                "Assets/Resources/Textures/黑卡福袋" }, 
                new GameObject[]
                {
                    blackPanel.gameObject,
                    _BlackCardPanel.gameObject
                });
            _BlackCardPanel = null;
           
        };
    }

    public override void Open()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/黑卡福袋", delegate (AssetRequestAsync _ar)
        {
            if (_ar.isDone)
            {
                if (string.IsNullOrEmpty(_ar.Error))
                {
                    if (CurrentUI == null)
                        CurrentUI = GameObject.Find("BlackCardPanel");

                    if (blackPanel == null)
                        blackPanel = BlackPanelMediator.Instance.OpenNew();
                    blackPanel.SetActive(true);

                    base.Open();

                    // Overlay first and panel last, so the panel sits above its overlay in sibling
                    // order.
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();

                    if (CurrentUI.name != "BlackCardPanel")
                        CurrentUI.name = "BlackCardPanel";

                    if (_BlackCardPanel == null)
                    {
                        _BlackCardPanel = CurrentUI.GetComponent<BlackCardPanel>();
                    }
                    updataData(_playerInfo);
                }
                else
                {
                    Debug.LogError("黑卡福袋依赖加载失败！");
                }
            }
            else
            {
                Debug.Log("正在加载黑卡福袋依赖...");
            }
        });
    }

    /// <summary>
    /// Returns silently while the panel is unbound. A BlackCardTime other than 0 or 1 changes
    /// nothing.
    /// </summary>
    public void JudgeBlackCardTime()
    {
        if (_BlackCardPanel == null)
        {
            return;
        }

        if (_playerInfo.BlackCardTime == 0)
        {
            _BlackCardPanel.UnButton.SetActive(false);
        }

        if (_playerInfo.BlackCardTime == 1)
        {
            _BlackCardPanel.UnButton.SetActive(true);
        }
    }
}
