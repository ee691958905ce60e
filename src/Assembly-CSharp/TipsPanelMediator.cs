/*
 * Singleton mediator that answers each TipsPanel_ShowTextTips command by calling OpenNew and
 * passing the text to that TipsPanel, which destroys itself after its timer. It also stores the
 * player object received with PlayerInfo_Update.
 */
using System;
using UnityEngine;
using valsano.Core;

public class TipsPanelMediator : BaseMediator
{
    private static TipsPanelMediator _instance;

    public static TipsPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TipsPanelMediator();
            }

            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();

        Init("TipsPanel",null,null);
        Effect = DisplayEffect.None;

        Action<object> action = showTextTips;
        MainCommand.Register("TipsPanel_ShowTextTips", action);

        Action<object> b = updataData;
        MainCommand.Register("PlayerInfo_Update", b);
    }

    private PlayerInfo _playerInfo;
    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
    }

    public void showTextTips(object text)
    {
        // The tips canvas is found by name only once and kept as the UI root, so later tips skip
        // the scene search.
        if (UIRootSelf == null)
        {
            UIRootSelf = GameObject.Find("TipsCanvas");
        }
        var Go = OpenNew();
        // The payload goes through ToString, so any object can be sent as tip text.
        Go.GetComponent<TipsPanel>().ShowText(text.ToString());
    }
}
