/*
 * Lazily created singleton that opens and closes the PlayMoviePanel on MainCommand messages and
 * shows a shared black backdrop behind it. Player info arrives through PlayerInfo_Update and is
 * cached here, and it is pushed to the panel component once that component has been found. Open
 * pushes the cached value again, so the panel shows the latest data even if updates arrived while
 * it was closed. ClosedAction hides the backdrop.
 */
using UnityEngine;
using valsano.Core;
/// <summary>
/// 拍电影Panel
/// </summary>
public class PlayMoviePanelMediator : BaseMediator
{
    /// <summary>
    /// 拍电影Panel
    /// </summary>
    private static PlayMoviePanelMediator _instance;
    private PlayMoviePanel _PlayMoviePanel;
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;
    public static PlayMoviePanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayMoviePanelMediator();
            }
            return _instance;
        }
    }
    public override void Init()
    {
        base.Init();
        base.Init("PlayMoviePanel", null);
        MainCommand.Register("PlayerInfo_Update", updataData);
        MainCommand.Register("PlayMoviePanel_LiveOpen", () =>
        {
            Open();
            Debug.Log("拍电影界面打开");
        });
        MainCommand.Register("PlayMoviePanel_LiveClose", () =>
        {
            Close(false);
            Debug.Log("拍电影界面关闭");
        });
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
        };
    }
    public override void Open()
    {
        //黑色背景
        if (blackPanel == null)
        {
            // The backdrop is requested once and reused on later opens.
            blackPanel = BlackPanelMediator.Instance.OpenNew();
        }
        blackPanel.SetActive(true);
        if (CurrentUI == null)
        {
            // The panel is found by name in the scene if CurrentUI has not been set yet.
            CurrentUI = GameObject.Find("PlayMoviePanel");
        }
        base.Open();
        CurrentUI.transform.GetChild(0).gameObject.SetActive(true);
        // The backdrop is moved to the end first and then the panel, so the panel draws on top of
        // the backdrop.
        blackPanel.transform.SetAsLastSibling();
        CurrentUI.transform.SetAsLastSibling();
        if (_PlayMoviePanel == null)
        {
            _PlayMoviePanel = CurrentUI.GetComponent<PlayMoviePanel>();
        }
        // Passes whatever was cached last, which is null if no PlayerInfo_Update has arrived yet.
        updataData(_playerInfo);
    }
    private void updataData(object playerInfo)
    {
        // The as cast gives null for any payload that is not a PlayerInfo.
        _playerInfo = playerInfo as PlayerInfo;
        if (_PlayMoviePanel == null)
        {
            // Before the first Open the component is unknown, so the data is only cached.
            return;
        }
        _PlayMoviePanel.UpdateData(_playerInfo);
    }
}
