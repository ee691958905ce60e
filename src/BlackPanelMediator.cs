/*
 * Singleton mediator for the dimming overlay. Open finds the scene object named BlackPanel once
 * and shows it with no display effect.
 */
using valsano.Core;
using UnityEngine;
using DG.Tweening;
using RenreVo.core.AssetManagement;
using static valsano.Core.BaseMediator;

public class BlackPanelMediator : BaseMediator
{
    static BlackPanelMediator _instance;

    BlackPanel _blackPanel;

    PlayerInfo _playerInfo;

    /// <summary>
    /// Shared by needOpen and needClose. needClose closes only when count is 5 or less, resets it
    /// to 1 and then decrements it. For example, 3 becomes 0 after closing, while 7 becomes 6
    /// without closing.
    /// </summary>
    int count;

    public static BlackPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BlackPanelMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("BlackPanel");
        Effect = BaseMediator.DisplayEffect.None;
    }

    void needOpen() {
        count++;
        Open();
        Debug.Log("黑色透明遮罩打开");
    }

    void needClose() {

        if (count <= 5)
        {
            Close();
            Debug.Log("黑色透明遮罩关闭");
            count = 1;
        }

        count--;
    }

    public override void Open()
    {
        if (CurrentUI == null)
            CurrentUI = GameObject.Find("BlackPanel");

        base.Open();
    }

}
