using System;
using System.Collections.Generic;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows achievements in a two-column grid, filtered by four tabs whose type strings are 奖状, 奖牌, 奖杯
/// and 战利品. Clicking a tab highlights that tab, dims the other three, builds that tab's filtered
/// list from the full list on first use, and redraws the grid. UpdateData stores the player info
/// and the full list, then redraws the current tab, which starts as 奖状. The grid reuses its
/// existing children, creates more from the prefab when needed, sets its height for the number of
/// rows, and hides leftover children.
/// </summary>
public class SuccessEffortPanel : MonoBehaviour
{

    public Button CloseButton;  //关闭按钮
    public GridLayoutGroup GridLayoutGroup;

    public Button BarPanelButton1;  //奖状按钮
    public Button BarPanelButton2;  //奖牌按钮
    public Button BarPanelButton3;  //奖杯按钮
    public Button BarPanelButton4;  //战利品按钮

    /// <summary>
    /// Current tab; it must match one of the four strings in UpdateData's switch, or that method
    /// redraws nothing.
    /// </summary>
    private string type = "奖状"; //奖状奖杯奖品的type
    private PlayerInfo _playerInfo;
    private List<SuccessEffortPanelData> _list;
    /// <summary>
    /// Filtered lists cached per tab. Once a tab's list is built it is kept, even if a later
    /// UpdateData passes a different full list.
    /// </summary>
    private List<SuccessEffortPanelData> btn1List;
    private List<SuccessEffortPanelData> btn2List;
    private List<SuccessEffortPanelData> btn3List;
    private List<SuccessEffortPanelData> btn4List;

    /// <summary>
    /// Index 0 holds the highlighted sprite and index 1 the dimmed one, in this array and in each
    /// tab's array; each array needs at least two entries.
    /// </summary>
    public Sprite[] bgSprites;
    public Sprite[] btn1Sprites;
    public Sprite[] btn2Sprites;
    public Sprite[] btn3Sprites;
    public Sprite[] btn4Sprites;

    public GameObject prefabs;

    private void Start()
    {
        //关闭按钮监听
        CloseButton.onClick.AddListener(() => {
            MainCommand.Send("SuccessEffortPanel_Close");
            MainCommand.Send("取消");
        });

        //奖状
        BarPanelButton1.onClick.AddListener(() =>
        {
            type = "奖状";
            setLightButton(BarPanelButton1, btn1Sprites);
            setDarkButton(BarPanelButton2, btn2Sprites);
            setDarkButton(BarPanelButton3, btn3Sprites);
            setDarkButton(BarPanelButton4, btn4Sprites);

            // getList reads _list, so UpdateData must have been called before the first tab click.
            if (this.btn1List == null)
            {
                this.btn1List = this.getList(this.type);
            }

            updateUI(btn1List);
        });

        //奖牌
        BarPanelButton2.onClick.AddListener(() =>
        {
            type = "奖牌";
            setLightButton(BarPanelButton2, btn2Sprites);
            setDarkButton(BarPanelButton1, btn1Sprites);
            setDarkButton(BarPanelButton3, btn3Sprites);
            setDarkButton(BarPanelButton4, btn4Sprites);

            if (this.btn2List == null)
            {
                this.btn2List = this.getList(this.type);
            }

            updateUI(btn2List);
        });

        //奖杯
        BarPanelButton3.onClick.AddListener(() =>
        {
            type = "奖杯";
            setLightButton(BarPanelButton3, btn3Sprites);
            setDarkButton(BarPanelButton1, btn1Sprites);
            setDarkButton(BarPanelButton2, btn2Sprites);
            setDarkButton(BarPanelButton4, btn4Sprites);

            if (this.btn3List == null)
            {
                this.btn3List = this.getList(this.type);
            }
            updateUI(btn3List);
        });

        //战利品
        BarPanelButton4.onClick.AddListener(() =>
        {
            type = "战利品";
            setLightButton(BarPanelButton4, btn4Sprites);
            setDarkButton(BarPanelButton1, btn1Sprites);
            setDarkButton(BarPanelButton2, btn2Sprites);
            setDarkButton(BarPanelButton3, btn3Sprites);

            if (this.btn4List == null)
            {
                this.btn4List = this.getList(this.type);
            }

            updateUI(btn4List);
        });
    }
    /// <summary>
    /// 设置亮按钮
    /// </summary>
    /// <param name="button"></param>
    /// <param name="sprites"></param>
    void setLightButton(Button button, Sprite[] sprites)
    {
        button.image.sprite = bgSprites[0];
        button.transform.GetChild(0).GetComponent<Image>().sprite = sprites[0];
    }
    /// <summary>
    /// 设置灰按钮
    /// </summary>
    /// <param name="button"></param>
    /// <param name="sprites"></param>
    void setDarkButton(Button button, Sprite[] sprites)
    {
        button.image.sprite = bgSprites[1];
        button.transform.GetChild(0).GetComponent<Image>().sprite = sprites[1];
    }

    /// <summary>
    /// 设置为针对与列表的更新界面
    /// </summary>
    /// <param name="list"></param>
    private void updateUI(List<SuccessEffortPanelData> list)
    {
        // Taken from the first item's RectTransform and then used as the row height for every row.
        float itemheight = 0;
        for (int i = 0; i < list.Count; i++)
        {
            SuccessEffortPanelItem item = null;
            // Grid children are reused by index, and new ones are created only past the current
            // child count.
            if (i < GridLayoutGroup.transform.childCount)
            {
                item = GridLayoutGroup.transform.GetChild(i).GetComponent<SuccessEffortPanelItem>();
            }
            else
            {
                if (prefabs == null)
                {

                    // Without a prefab, drawing stops here, and the height adjustment and hiding
                    // of extra children below are also skipped.
                    return;
                }
                item = Instantiate(prefabs, GridLayoutGroup.transform).GetComponent<SuccessEffortPanelItem>();

            }

            if (itemheight == 0)
            {
                itemheight = item.GetComponent<RectTransform>().rect.height;
            }
            item.UpdateData(_playerInfo, list[i]);
            // Reused children may have been hidden by an earlier, shorter list, so each one is
            // shown again.
            item.gameObject.SetActive(true);
        }
        //根据数据量调整Content高度
        int listCount = list.Count;
        // Two items per row, rounded up. Example: 5 items with height 100 and y spacing 10 give 3
        // rows and a height of 3×100 + 2×10 = 320.
        int itemCount = listCount / 2;
        //加奇数数量的时候，多出来一个
        if (listCount % 2 != 0)
        {
            itemCount += 1;
        }

        RectTransform gridrt = GridLayoutGroup.GetComponent<RectTransform>();
        float height = itemheight * itemCount + GridLayoutGroup.spacing.y * (itemCount - 1);
        // The size is written only when it changes, keeping the width as it is.
        if (height != gridrt.sizeDelta.y)
        {
            gridrt.sizeDelta = new Vector2(gridrt.sizeDelta.x, height);
        }

        // Children beyond the list length are deactivated, not destroyed, so a later longer list
        // can reuse them.
        if (list.Count < GridLayoutGroup.transform.childCount)
        {
            for (int i = list.Count; i < GridLayoutGroup.transform.childCount; i++)
            {
                GridLayoutGroup.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 更新数据进入面板
    /// </summary>
    /// <param name="playerInfo"></param>
    /// <param name="list"></param>
    public void UpdateData(PlayerInfo playerInfo, List<SuccessEffortPanelData> list)
    {
        // Stores the full list for getList, then redraws only the current tab.
        this._playerInfo = playerInfo;
        this._list = list;

        switch (this.type)
        {
            case "奖状":
                {
                    if (this.btn1List == null)
                    {
                        this.btn1List = this.getList(this.type);
                    }

                    updateUI(btn1List);
                }
                break;
            case "奖牌":
                {
                    if (this.btn2List == null)
                    {
                        this.btn2List = this.getList(this.type);
                    }
                    updateUI(btn2List);
                }
                break;
            case "奖杯":
                {
                    if (this.btn3List == null)
                    {
                        this.btn3List = this.getList(this.type);
                    }
                    updateUI(btn3List);
                }
                break;
            case "战利品":
                {
                    if (this.btn4List == null)
                    {
                        this.btn4List = this.getList(this.type);
                    }
                    updateUI(btn4List);
                }
                break;
        }
    }

    /// <summary>
    /// 通过type获取数量list
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private List<SuccessEffortPanelData> getList(string type)
    {
        List<SuccessEffortPanelData> list = new List<SuccessEffortPanelData>();
        foreach (var item in _list)
        {
            if (item.type == type)
            {
                list.Add(item);
            }
        }
        return list;
    }
}
