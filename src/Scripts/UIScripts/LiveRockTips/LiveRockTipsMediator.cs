/*
 * Lazily created singleton mediator for the LiveRockTips view: Init registers the open, close and
 * player-update commands along with a close hook, and Open finds the view, shows a shared black
 * backdrop under it and pushes the latest PlayerInfo into it.
 */
using UnityEngine;
using RenreVo.core.AssetManagement;
using Debug = UnityEngine.Debug;

public class LiveRockTipsMediator : valsano.Core.BaseMediator
{
    private static LiveRockTipsMediator _instance;
    private LiveRockTips _LiveRockTips;
    private PlayerInfo _playerInfo;

    private GameObject blackPanel;
    /// <summary>
    /// The instance is created on first access and reused; the commands below respond only after
    /// Init has been called on it.
    /// </summary>
    public static LiveRockTipsMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LiveRockTipsMediator();
            }

            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("LiveRockTips");
        valsano.Core.MainCommand.Register("PlayerInfo_Update", updataData);

        valsano.Core.MainCommand.Register("Open_LiveRockTips", () =>
        {
            Open();
            Debug.Log("直播火箭满仓提示界面打开");
        });
        valsano.Core.MainCommand.Register("Close_LiveRockTips", () =>
        {
            Close();
            Debug.Log("直播火箭满仓提示界面关闭");
        });

        Main.Instance.AddTimer(1, timerUpdate);
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
        };
    }

    private void timerUpdate()
    {
    }
    public override void Open()
    {
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("LiveRockTips");
        }

        // The backdrop is created once and then reused, and ClosedAction only hides it. Moving the
        // backdrop to the last sibling and then the view after it puts the view on top of the
        // backdrop.
        if (blackPanel == null)
        {
            blackPanel = BlackPanelMediator.Instance.OpenNew();
        }
        blackPanel.SetActive(true);
        base.Open();

        blackPanel.transform.SetAsLastSibling();
        CurrentUI.transform.SetAsLastSibling();
        if (CurrentUI.name != "LiveRockTips")
        {
            CurrentUI.name = "LiveRockTips";
        }
        if (_LiveRockTips == null)
            _LiveRockTips = CurrentUI.GetComponent<LiveRockTips>();
        updataData(_playerInfo);
    }
    /// <summary>
    /// A payload that is not a PlayerInfo becomes null through the as cast; before the view is
    /// first found, the value is only stored, and Open pushes it in later.
    /// </summary>
    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
        if (_LiveRockTips == null)
        {
            return;
        }

        _LiveRockTips.UpdateData(_playerInfo);
    }

    private bool isCheckd = false;
}
