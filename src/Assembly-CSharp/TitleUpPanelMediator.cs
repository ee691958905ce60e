/*
 * Singleton mediator for the title-upgrade popup. Init caches each PlayerInfo_Update and registers
 * the open and close commands. Open waits for the title texture bundle to load. It then reuses or
 * requests a black overlay, opens the base UI, and moves the overlay and then the panel to the end
 * of their siblings so the panel sits on top. On the first build it assigns sprites, and every
 * time it fills the view from the cached player. ClosedAction hides the overlay, hands the bundle
 * and both objects to Clear, and nulls the panel, so the next Open assigns the sprites again.
 */
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;

public class TitleUpPanelMediator : BaseMediator
{
    private static TitleUpPanelMediator _instance;

    private TitleUpPanel _titleUpPanel;
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;

    public static TitleUpPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TitleUpPanelMediator();
            }

            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("TitleUpPanel", null, null);

        System.Action<object> updataPlayerInfoAction = updataData;
        MainCommand.Register("PlayerInfo_Update", updataPlayerInfoAction);

        MainCommand.Register("TitleUpPanel_Open", () =>
        {

            Open();
            Debug.Log($"玩家称号提升界面打开");
        });

        MainCommand.Register("TitleUpPanel_Close", () =>
        {
            Close();
            Debug.Log($"玩家称号提升界面关闭");
        });

        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
            Clear(new string[] { "Assets/Resources/Textures/称号提升" }, new GameObject[] { blackPanel.gameObject, _titleUpPanel.gameObject });
            _titleUpPanel = null;
        };
    }

    public override void Open()
    {
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/称号提升", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载称号提升依赖...");
                return;
            }

            if (string.IsNullOrEmpty(ar.Error))
            {
                if (blackPanel == null)
                {
                    blackPanel = BlackPanelMediator.Instance.OpenNew();
                }
                blackPanel.SetActive(true);

                base.Open();
                blackPanel.transform.SetAsLastSibling();
                CurrentUI.transform.SetAsLastSibling();
                if (_titleUpPanel == null)
                {
                    _titleUpPanel = CurrentUI.GetComponent<TitleUpPanel>();

                    // Images are found by fixed child indices, so this path must match the
                    // prefab's hierarchy; reordering children there changes which image receives
                    // which sprite, or throws when an index goes out of range.
                    _titleUpPanel.transform.GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("称号提升");
                    _titleUpPanel.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("称号提升2");
                    _titleUpPanel.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("称号提升1");
                    _titleUpPanel.transform.GetChild(1).GetChild(1).GetChild(4).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("yin");
                    _titleUpPanel.transform.GetChild(1).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("称号提升3");
                }

                // Fills the view with whatever player object the most recent PlayerInfo_Update
                // delivered.
                _titleUpPanel.UpdateData(_playerInfo);
            }
            else
            {
                Debug.LogError("称号提升依赖加载失败！");
            }
        });


    }

    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
    }
}
