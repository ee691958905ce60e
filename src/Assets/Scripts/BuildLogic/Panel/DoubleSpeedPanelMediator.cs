/*
 * Singleton mediator that opens and closes the double-speed panel on MainCommand messages, loading
 * its two texture bundles first and putting a black backdrop behind it. It keeps the latest
 * PlayerInfo from PlayerInfo_Update and hands it to the panel on open and on each later update,
 * while a one-second timer ticks the panel's countdown only while it is shown.
 */
using valsano.Core;
using UnityEngine;
using valsano;
using RenreVo.core.AssetManagement;

public class DoubleSpeedPanelMediator : BaseMediator
{
    private static DoubleSpeedPanelMediator _instance;

    private DoubleSpeedPanel _doubleSpeedPanel;

    private PlayerInfo _playerInfo;

    private GameObject blackPanel;

    public static DoubleSpeedPanelMediator Instance {
        get {
            if (_instance == null)
            {
                _instance = new DoubleSpeedPanelMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("DoubleSpeedPanel", null, null);
        MainCommand.Register("PlayerInfo_Update", updataData);
        MainCommand.Register("DownBtnPanel_DoubleOpenButton_Clicked", () =>
        {
            Open();
            Debug.Log("双倍加速界面打开");
        });
        MainCommand.Register("DoubleSpeedPanel_Close", () => {
            Close(true);
            Debug.Log("双倍加速界面关闭");
        });
        // timePerSecond does nothing while the panel reference is null, so ticks reach the panel
        // only while it is open.
        Main.Instance.AddTimer(1, timePerSecond);
        ClosedAction = () => {
            blackPanel.SetActive(false);
            // While the offline money panel is showing, the shared bundle's path is replaced by an
            // empty string and so left out of the clear list; nulling the panel reference makes
            // Showed false and stops the ticks.
            Clear(new string[] {"Assets/Resources/Textures/DoubleSpeedUp", OffLineMoneyPanelMeditor.Instance.Showed? string.Empty : "Assets/Resources/Textures/离线收益和双倍加速通用" }, new GameObject[]{ blackPanel.gameObject,_doubleSpeedPanel.gameObject});
            _doubleSpeedPanel = null;
        };
    }

    public bool Showed {
        get {
            return _doubleSpeedPanel != null;
        }
    }
    private void timePerSecond() {
        if (_doubleSpeedPanel)
        {
            _doubleSpeedPanel.UpdataTime();
        }
    }
    public override void Open()
    {
        // 双倍加速，离线的图集
        AssetManagement.LoadDepedencies(new string[] { "Assets/Resources/Textures/DoubleSpeedUp", "Assets/Resources/Textures/离线收益和双倍加速通用" },(isdone, progress, error)=> {
            if (isdone)
            {
                if (string.IsNullOrEmpty(error))
                {
                    if (CurrentUI == null)
                    {
                        CurrentUI = GameObject.Find("DoubleSpeedPanel");
                    }
                    if (blackPanel == null)
                    {
                        blackPanel = BlackPanelMediator.Instance.OpenNew();
                    }
                    blackPanel.SetActive(true);
                    base.Open();
                    // The backdrop is moved to the end of the sibling list first and then the
                    // panel, so the panel draws above the backdrop.
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();
                    if (_doubleSpeedPanel == null)
                    {
                        _doubleSpeedPanel = CurrentUI.GetComponent<DoubleSpeedPanel>();
                    }
                    // Passes the PlayerInfo cached by updataData, so a PlayerInfo_Update must have
                    // arrived before the first open.
                    _doubleSpeedPanel.UpdateData(_playerInfo);
                }
                else
                {
                    Debug.LogError("双百加速依赖加载失败：" + error);
                }
            }
            else
            {
                Debug.Log("正在加载双倍加速依赖...");
            }
        });
    }
    private void updataData(object playerInfo) {
        // Cached even while the panel is closed so that Open can use it; a payload that is not a
        // PlayerInfo becomes null.
        _playerInfo = playerInfo as PlayerInfo;
        if (_doubleSpeedPanel == null)
        {
            return;
        }
        _doubleSpeedPanel.UpdateData(_playerInfo);
    }
}
