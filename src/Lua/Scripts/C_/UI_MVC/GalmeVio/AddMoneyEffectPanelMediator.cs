/*
 * Lazily created singleton mediator for the "AddMoney" UI. Init names the UI, turns off the
 * display effect and registers three MainCommand handlers. These open the panel on
 * "AddMoneyEffectPanel_Open", close it on "AddMoneyEffectPanel_Close", and cache the latest
 * PlayerInfo on "PlayerInfo_Update". On first open, Open stores CurrentUI and sets its
 * SkeletonGraphic material shader to "Spine/Skeleton".
 */
using System;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加钱特效
/// </summary>
public class AddMoneyEffectPanelMediator : BaseMediator
{
    private static AddMoneyEffectPanelMediator _instance;

    public static AddMoneyEffectPanelMediator Instance { get { if (_instance == null)_instance = new AddMoneyEffectPanelMediator(); return _instance; } }    
    private PlayerInfo _playerInfo;
    private GameObject ui;

    public override void Init()
    {
        base.Init();
        Init("AddMoney");
        Effect = DisplayEffect.None;

        Action<object> action = new Action<object>(updataData);
        valsano.Core.MainCommand.Register("PlayerInfo_Update", action);
        Action<object> action2 =new Action<object>(OpenPosition);
        MainCommand.Register("AddMoneyEffectPanel_Open", action2);
    
        MainCommand.Register("AddMoneyEffectPanel_Close", () =>
        {
            Close();
            Debug.Log("加钱特效界面关闭");
        });
   
    }
 
    /// <summary>
    /// The command argument is ignored; only Open runs.
    /// </summary>
    public void OpenPosition(object p)
    {
        Debug.Log("加钱特效界面打开");
        Open();
    }
        

    public override void Open()
    {
        base.Open();

        if (ui == null)
        {
            ui = CurrentUI;
            CurrentUI.GetComponent<Spine.Unity.SkeletonGraphic>().material.shader = Shader.Find("Spine/Skeleton");
        }
    }

    private void updataData(object playerInfo)
    {
        _playerInfo = (playerInfo as PlayerInfo);       
    }
}
