/*
 * Singleton mediator that opens and closes the unlock popup in response to command messages. It
 * stacks the popup above a shared black backdrop and forwards cached player info to the view. The
 * view is only found on the first Open, so player updates received earlier are cached and
 * delivered on the next Open.
 */
using UnityEngine;
using UnityEngine.UI;
using RenreVo.core.AssetManagement;
using DG.Tweening;
using valsano.Core;


public class UnLockNewFunctionMediator : valsano.Core.BaseMediator
{
    #region Private Fields
    private static UnLockNewFunctionMediator _instance;
    private UnLockNewFunction _UnLockNewFunction; //UnLockNewFunction界面
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;

    #endregion Private Fields

    #region Public Methods

    /// <summary>
    /// Created lazily on first access; later accesses return the same instance.
    /// </summary>
    public static UnLockNewFunctionMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UnLockNewFunctionMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("UnLockNewFunction");
        MainCommand.Register("PlayerInfo_Update", updataData);
        MainCommand.Register("Open_UnLockNewFunction", () =>
        {
            Open();
            Debug.Log("新功能解锁界面打开");

        });
        MainCommand.Register("Close_UnLockNewFunction", () =>
        {
            Close(true);

            Debug.Log("新功能解锁界面关闭");
        });

        // This hides the backdrop once the panel closes. It relies on Open having assigned
        // blackPanel first.
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);

        };
    }

    #endregion Public Methods

    public override void Open()
    {
        // The backdrop is requested once and reused on every later Open.
        if (blackPanel == null)

            blackPanel = BlackPanelMediator.Instance.OpenNew();


        blackPanel.SetActive(true);
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("UnLockNewFunction");

        }

        base.Open();
        // The backdrop goes to the end first and the popup after it, so the popup is drawn above
        // its backdrop.
        blackPanel.transform.SetAsLastSibling();
        CurrentUI.transform.SetAsLastSibling();
        // This keeps the object's name equal to the one GameObject.Find searches for above.
        if (CurrentUI.name != "UnLockNewFunction")
        {
            CurrentUI.name = "UnLockNewFunction";
        }

        if (_UnLockNewFunction == null)
        {
            _UnLockNewFunction = CurrentUI.GetComponent<UnLockNewFunction>();
        }

        // This pushes the latest cached info to the view, so it is refreshed on every Open.
        updataData(_playerInfo);
    }
    void updataData(object playerInfo)
    {
        // The `as` cast turns any payload that is not a PlayerInfo into null, and that null is
        // cached.
        _playerInfo = playerInfo as PlayerInfo;
        if (_UnLockNewFunction == null) return;
        _UnLockNewFunction.UpdateData(_playerInfo);
    }
}
