/*
 * Singleton mediator, created with new on first access, that binds FlyMoneyPanel on open and
 * forwards PlayerInfo updates to it. It opens on AddMoneyEffectPanel_Open and closes on
 * AddMoneyEffectPanel_Close, with no display effect. The info is cached even before a panel is
 * bound, and the first Open takes the component from CurrentUI.
 */
using valsano.Core;
using UnityEngine;

public class FlyMoneyPanelMediator : BaseMediator
{
    private static FlyMoneyPanelMediator _instance;

    private FlyMoneyPanel _flyMoneyPanel;
    
    private PlayerInfo _playerInfo;

    private bool isOpend = false;
    public static FlyMoneyPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FlyMoneyPanelMediator();
            }
            return _instance;
        }
    }
    

    public override void Init()
    {
        base.Init();
        Init("FlyMoneyPanel");
        Effect = DisplayEffect.None;
        System.Action<object> updataDataAction = updataData;
        MainCommand.Register("PlayerInfo_Update",updataDataAction);
        MainCommand.Register("AddMoneyEffectPanel_Open",() => {
            Open();
            Debug.Log("漂浮气球界面打开");
        });
        MainCommand.Register("AddMoneyEffectPanel_Close",()=>
        {
            Close(true);
            Debug.Log("漂浮气球界面关闭");
        });
    }

    public override void Open()
    {
        base.Open();
        if (isOpend == false)
        {
            isOpend = true;
        }
        
        // Bound once; later opens reuse the same component.
        if (_flyMoneyPanel == null)
        {
            _flyMoneyPanel = CurrentUI.GetComponent<FlyMoneyPanel>();
        }
    }

    void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;    
        // Forwards only after Open has bound the panel; Open itself does not push the cached
        // value.
        if (_flyMoneyPanel == null)
        {
            return;
        }
        _flyMoneyPanel.UpdateData(_playerInfo);
    }
}
