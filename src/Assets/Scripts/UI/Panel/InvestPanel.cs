/*
 * Shows a player's investment entries that are not yet invested as a grid of reusable item views,
 * and drives the "invest all" button. Start adjusts the middle panel on tall screens, wires the
 * buttons to string commands sent through MainCommand, and announces the panel one frame later.
 * UpdateData stores the player info and rebuilds the grid on the next frame, reusing, cloning or
 * hiding children. The invest-all handler reads the stored player info, so UpdateData must run
 * before that button is clicked.
 */
using RenreVo.core.AssetManagement;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

public class InvestPanel : MonoBehaviour
{
    /// <summary>
    /// Used as the row budget for tall screens and as the grid cap. The cap check breaks only once
    /// the count exceeds 6, so up to seven entries are filled.
    /// </summary>
    private int MaxChildCount = 6;

    public Button CloseButton;
    public Button AllInvestBtn;
    public GridLayoutGroup InvestGridLayoutGroup;

    public Button SwitchInvstButton;
    public Button SwitchTargetButton;

    public Image IcoImage;
    public Image IcoNameImage;
    public Image TopImage;
    public Image MiddlePanelImage;
    private PlayerInfo _playerInfo;
    private LargeValue allInverstCoin;
    /// <summary>
    /// Template for new grid items. UpdateData replaces it with the grid's first child whenever the
    /// grid has any children.
    /// </summary>
    public GameObject perfab;

    #region 初始化

    private void init()
    {
    }

    private void Start()
    {
        // On screens taller than 1920 px, this estimates the height of MaxChildCount-1 rows with
        // MaxChildCount-2 gaps plus the parent's offsets. For example, 200-high cells with spacing
        // 20 give 5*200 + 4*20 = 1080, plus the offsets.
        if (Screen.height > 1920)
        {
            var halfRT = InvestGridLayoutGroup.transform.parent.GetComponent<RectTransform>();

            var size = InvestGridLayoutGroup.cellSize;
            var offset = InvestGridLayoutGroup.spacing;

            var height = (size.y * (MaxChildCount - 1) + offset.y * (MaxChildCount - 2)) +
                         halfRT.offsetMin.y + halfRT.offsetMax.y;

            var rt = MiddlePanelImage.transform.GetComponent<RectTransform>();
            var rightHeight = (rt.rect.height) - height;
            // If the middle panel is more than 100 taller than that estimate, its bottom offset is
            // pinned at 100.
            if (rightHeight > 100f)
            {
                rt.offsetMin = new Vector2(rt.offsetMin.x, 100);
            }
        }

        init();

        CloseButton.onClick.AddListener(delegate
        {
            MainCommand.Send("InvestPanel_Close");
            MainCommand.Send("取消");
        });

        AllInvestBtn.onClick.AddListener(delegate
        {
            // When money minus allInverstCoin would go negative, the click does nothing.
            if (_playerInfo.BaiJiaMoney - allInverstCoin < (LargeValue)0)
            {
                return;
            }

            // The greyed sprite loads asynchronously, while the button is disabled at once so it
            // cannot be clicked again before the load finishes.
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar)=> {
                if (!ar.isDone) {
                    Debug.Log ("正在加载 投资按钮灰 url=" + ar.URL);
                }
                if (ar.isDone) {

                    if (string.IsNullOrEmpty (ar.Error)) {
                        AllInvestBtn.image.sprite = ar.Get<Sprite>("投资按钮灰");
                    } else {
                        Debug.LogError ("加载 投资按钮灰 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
            AllInvestBtn.enabled = false;

            Debug.Log("点击了一键投资按钮");
            MainCommand.Send("确定");
            MainCommand.Send("InvestPanel_InvestAllButton_Clicked");
            // A normalized vertical position of 1 is the top, so the list scrolls back to the top
            // one frame after the commands are sent.
            Main.Instance.NextFrameRunAction(() =>
            {
                InvestGridLayoutGroup.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
            });
        });


        SwitchTargetButton.onClick.AddListener(delegate
        {
            MainCommand.Send("TargetPanel_Open");
            MainCommand.Send("确定");
        });

        Main.Instance.NextFrameRunAction(() =>
        {
            MainCommand.Send("InvestPanel_Opened");
        });
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
        // The grid is rebuilt on the next frame, not during this call.
        Main.Instance.NextFrameRunAction(() =>
        {
            if (InvestGridLayoutGroup.transform.childCount != 0)
            {
                // Clones copy the first child's current state, so each reused or new item is
                // reactivated before it is filled.
                perfab = InvestGridLayoutGroup.transform.GetChild(0).gameObject;
            }

            var childCount = 0;
            bool lockerInProgress = false;
            foreach (var VARIABLE in _playerInfo.InverstDataDic)
            {
                if (VARIABLE.Value.IsInversted)
                {
                    continue;
                }

                // Only shop IDs below 11 are checked against the shop lock table; higher IDs
                // always pass this step.
                if (VARIABLE.Value.ShopID < 11)
                {
                    if (_playerInfo.CurrentShopDataDic[VARIABLE.Value.ShopID].IsLock)
                    {
                        continue;
                    }
                }

                if (childCount > MaxChildCount)
                {
                    break;
                }

                InverstPanelItem item = null;
                // An existing child at the current index is reused; a new clone is made only when
                // the grid runs out of children.
                if (childCount < InvestGridLayoutGroup.transform.childCount)
                {
                    item = InvestGridLayoutGroup.transform.GetChild(childCount).GetComponent<InverstPanelItem>();
                }
                else
                {
                    item = Instantiate(perfab,InvestGridLayoutGroup.transform).GetComponent<InverstPanelItem>();
                }

                item.gameObject.SetActive(true);
                item.UpdateData(VARIABLE.Value,_playerInfo);
                // The flag becomes true if any shown item can be invested in.
                if (item.CanInverst)
                {
                    lockerInProgress = true;
                }

                childCount++;
            }

            // Children beyond the filled count are hidden rather than destroyed, so later rebuilds
            // can reuse them.
            for (int i = childCount; i < InvestGridLayoutGroup.transform.childCount; i++)
            {
                InvestGridLayoutGroup.transform.GetChild(i).gameObject.SetActive(false);
            }

            var rt = InvestGridLayoutGroup.GetComponent<RectTransform>();
            if (childCount == 0)
            {
                rt.sizeDelta = new Vector2(rt.sizeDelta.x,0);
            }
            else
            {
                // The height is taken from the first child. For example, 3 items of height 150
                // with spacing 10 give 3*150 + 2*10 = 470; with no items, the height collapses to
                // 0.
                var itemheight = InvestGridLayoutGroup.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
                var height = itemheight * (childCount) +
                             (InvestGridLayoutGroup.spacing.y) * (childCount - 1);

                if (height != rt.sizeDelta.y)
                {
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, height);
                }
            }
            
            // The sprite, the enabled state and the bottom-panel notification all follow the same
            // flag.
            string filename = "投资按钮灰";
            if(lockerInProgress)
                filename = "投资一键投资";

            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar)=> {
                if (ar.isDone) {
                    
                    if (string.IsNullOrEmpty (ar.Error)) {
                        AllInvestBtn.image.sprite = ar.Get<Sprite>(filename);
                    }
                }
            });
            AllInvestBtn.enabled = lockerInProgress; 

            MainCommand.Send("DownBtnPanel_CanInverst", lockerInProgress);
        });
    }
    #endregion
}
