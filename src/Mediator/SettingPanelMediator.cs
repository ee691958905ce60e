/*
 * Mediates the settings panel. Init registers open, close and PlayerInfo_Update handlers and a
 * close action that hides the overlay, releases the settings texture folder and drops the panel
 * reference. Open loads that folder, finds the panel by name if needed, puts the overlay and then
 * the panel on top, and pushes the cached player info into the SettingPanel component.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;

public class SettingPanelMediator : BaseMediator {

    private static SettingPanelMediator _instance;

    /// <summary>
    /// Lazily created single instance used by every registered command.
    /// </summary>
    public static SettingPanelMediator Instance
    {
        get {
            if (_instance == null)
            {
                _instance = new SettingPanelMediator();
            }
            return _instance;
        }
    }

    private SettingPanel _SettingPanel;

    private PlayerInfo _playerInfo;

    private GameObject blackPanel;

    public override void Init()
    {
        base.Init();
        Init("SettingPanel");

        //更新设置界面
        MainCommand.Register("PlayerInfo_Update", updataData);

        MainCommand.Register("SettingPanel_Open", () =>
        {
            Open();
            Debug.Log("设置界面打开");
        });

        //关闭设置界面
        MainCommand.Register("SettingPanel_Close", () =>
        {
            Close(true);
            Debug.Log("设置界面关闭");
        });

        ClosedAction = () => {
            blackPanel.SetActive(false);
            Clear(new[] { "Assets/Resources/Textures/12-设置" }, blackPanel.gameObject, _SettingPanel.gameObject);
            _SettingPanel = null;
        };
    }

    public override void Open()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/12-设置", ar =>
        {
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // If CurrentUI is not set yet, the scene object named "SettingPanel" is looked
                    // up before base.Open uses it.
                    if (CurrentUI == null)
                    {
                        CurrentUI = GameObject.Find("SettingPanel");
                    }

                    if (blackPanel == null)
                    {
                        blackPanel = BlackPanelMediator.Instance.OpenNew();
                    }
                    blackPanel.SetActive(true);
                    base.Open();
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();
                    // The background and copy-button sprites are assigned only when the component
                    // is fetched. Because the close action nulls _SettingPanel, this runs again on
                    // each reopen.
                    if (_SettingPanel == null)
                    {
                        _SettingPanel = CurrentUI.GetComponent<SettingPanel>();
                        _SettingPanel.BgImage.sprite = ar.Get<Sprite>("di");
                        _SettingPanel.CopyButton.image.sprite = ar.Get<Sprite>("fuz");
                    }
                    _SettingPanel.UpdataData(_playerInfo);
                }
                else
                {
                    Debug.LogError("设置依赖加载失败！");
                }
            }
            else
            {
                Debug.Log("正在加载设置依赖...");
            }

        });
    }

    /// <summary>
    /// Stores the info even while the panel is closed, so the next Open shows current settings. It
    /// refreshes the UI only when the panel component is held.
    /// </summary>
    private void updataData(object playerInfo)
    {
        this._playerInfo = playerInfo as PlayerInfo;
        if (this._SettingPanel == null)
        {
            return;
        }


        this._SettingPanel.UpdataData(this._playerInfo);
    }
    
}
