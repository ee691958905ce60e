/*
 * Shows a list of level targets for the shop entry picked on a row of select buttons, or for the
 * combined "all" entry, and highlights the targets already reached. UpdataData supplies PlayerInfo
 * and TargetDataManager; on the first call it also wires the buttons, then refreshes their level
 * labels and the list. SelectButton components call SetSelectButton, which moves the highlight,
 * stores the chosen ID and redraws the list. The list fills a fixed set of child rows with a
 * window of the chosen target table positioned around the current level. Icons load asynchronously
 * from a bundle by the button ID.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using valsano;

public class TargetPanel : MonoBehaviour
{
    public Image IcoImage;
    public Image IcoNameImage;
    public Button CloseButton;
    public Transform EachSelectPanelTransform;
    public Button AllSelectButton;
    public Transform TargetPanelTransform;
    public Button SwitchInvstButton;
    public Button SwitchTargetButton;
    public Image MiddleBGImage;

    public Sprite TargetProjectBGSprite;
    public Sprite AllTargetProjectBGSprite;
    public Sprite TargetSelectedSprite;
    public Sprite AllTargetSelectedSprite;

    /// <summary>
    /// Holds the highlighted button; it stays null until initSelectButtons runs, which is how
    /// UpdataData decides whether setup is needed.
    /// </summary>
    SelectButton selectedButton;
    PlayerInfo _playerInfo;
    TargetDataManager _targetDataManager;

    /// <summary>
    /// Starts at 1, matching the first child, which initSelectButtons highlights by default.
    /// </summary>
    private int currentSelectID = 1;

    /// <summary>
    /// The level of the combined entry (ID 11). It is shown on AllSelectButton, and when it is 0
    /// every row in the combined view appears unreached.
    /// </summary>
    public int AllTargetLevel = 0;

    void Start()
    {
        CloseButton.onClick.AddListener(() =>
        {
            valsano.Core.MainCommand.Send("TargetPanel_Close");
            valsano.Core.MainCommand.Send("取消");
        });

        SwitchInvstButton.onClick.AddListener(() =>
        {
            //打开Invst面板
            valsano.Core.MainCommand.Send("InvestPanel_Open");
            valsano.Core.MainCommand.Send("确定");
        });

        // "TargetPanel_Opened" is sent one frame after Start rather than from inside it, through
        // Main.Instance.NextFrameRunAction.
        Main.Instance.NextFrameRunAction(() =>
        {
            valsano.Core.MainCommand.Send("TargetPanel_Opened");
        });
    }

    /// <summary>
    /// Gives each child button ID i + 1, in child order, plus references to its first three
    /// children, then does the same for AllSelectButton with ID 11. Each button's icon is loaded as
    /// "目标图标" plus its ID.
    /// </summary>
    void initSelectButtons()
    {
        SelectButton tempSelectButton;
        for (int i = 0; i < EachSelectPanelTransform.childCount; i++)
        {
            tempSelectButton = EachSelectPanelTransform.GetChild(i).GetComponent<SelectButton>();
            tempSelectButton.TargetPanel = this;
            tempSelectButton.SelectID = i + 1;
            tempSelectButton.SelectImage = tempSelectButton.transform.GetChild(0).GetComponent<Image>();
            tempSelectButton.ItemImage = tempSelectButton.transform.GetChild(1).GetComponent<Image>();
            tempSelectButton.ItemLevelText = tempSelectButton.transform.GetChild(2).GetComponent<Text>();

            tempSelectButton.SelectImage.enabled = false;
            tempSelectButton.GetComponent<Image>().sprite = TargetProjectBGSprite;
            tempSelectButton.SelectImage.sprite = TargetSelectedSprite;

            // tempSelectButton is declared outside the loop and reassigned, so each callback
            // captures this per-iteration copy; otherwise late callbacks would all see the last
            // button assigned.
            SelectButton tempTempSelectButton = tempSelectButton;

            //数据更新放在外部触发(通过data流转数据到updata方法确保，load成功后数据确定)
            //获取按钮上方当前shop的图片情况
            RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/目标/目标提示", (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 事件图 url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        var sprite = ar.Get<Sprite>("目标图标" + tempTempSelectButton.SelectID);
                        tempTempSelectButton.ItemImage.sprite = sprite;
                    }
                    else
                    {
                        Debug.LogError("加载 事件图 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

            tempSelectButton.ItemLevelText.text = "0";

            // Only the first child becomes the initial selection, with its highlight enabled.
            if (selectedButton == null)
            {
                selectedButton = tempSelectButton;
                tempSelectButton.SelectImage.enabled = true;
            }
        }
        tempSelectButton = AllSelectButton.GetComponent<SelectButton>();
        tempSelectButton.TargetPanel = this;
        // ID 11 is what updataTargetPanel treats as the combined view, with no shop lookup.
        tempSelectButton.SelectID = 11;
        tempSelectButton.SelectImage = tempSelectButton.transform.GetChild(0).GetComponent<Image>();
        tempSelectButton.ItemImage = tempSelectButton.transform.GetChild(1).GetComponent<Image>();
        tempSelectButton.ItemLevelText = tempSelectButton.transform.GetChild(2).GetComponent<Text>();

        tempSelectButton.SelectImage.enabled = false;
        tempSelectButton.GetComponent<Image>().sprite = AllTargetProjectBGSprite;
        tempSelectButton.SelectImage.sprite = AllTargetSelectedSprite;

        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/目标/目标提示", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 事件图 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    var sprite = ar.Get<Sprite>("目标图标" + tempSelectButton.SelectID);
                    tempSelectButton.ItemImage.sprite = sprite;
                }
                else
                {
                    Debug.LogError("加载 事件图 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }


    /// <summary>
    /// Reselecting the current button does nothing. Otherwise the highlight moves and the list is
    /// redrawn, which needs UpdataData to have set the data first.
    /// </summary>
    public void SetSelectButton(SelectButton sbutton)
    {
        if (sbutton != selectedButton)
        {
            if (selectedButton != null)
                selectedButton.SelectImage.enabled = false;
            selectedButton = sbutton;
            sbutton.SelectImage.enabled = true;
            currentSelectID = sbutton.SelectID;

            updataTargetPanel();
        }
    }

    public void UpdataData(PlayerInfo playerInfo, TargetDataManager targetDataManager)
    {
        _playerInfo = playerInfo;
        _targetDataManager = targetDataManager;

        // Setup runs only while no button is selected, so later calls just refresh the labels and
        // the list.
        if (selectedButton == null)
        {
            initSelectButtons();
        }

        updataEachSelectButtons();
        updataTargetPanel();
    }

    void updataEachSelectButtons()
    {
        for (int i = 0; i < EachSelectPanelTransform.childCount; i++)
        {
            SelectButton sbutton = EachSelectPanelTransform.GetChild(i).GetComponent<SelectButton>();
            // Each child's SelectID is used as the key into CurrentShopDataDic, so every child ID
            // needs an entry there.
            sbutton.ItemLevelText.text = _playerInfo.CurrentShopDataDic[sbutton.SelectID].Level.ToString();
        }
        AllSelectButton.GetComponent<SelectButton>().ItemLevelText.text = AllTargetLevel.ToString();
    }

    /// <summary>
    /// Picks the target table for currentSelectID, finds the first target above the current level,
    /// then fills the rows from a window of the table around that point.
    /// </summary>
    void updataTargetPanel()
    {
        List<Target_Shop_Data> Target_DataList;


        // IDs 3–8 share one table and 9–10 share another; any other ID, including 11, uses the
        // combined table.
        if (currentSelectID == 1) Target_DataList = _targetDataManager.Target_ShopID1_DataList;
        else if (currentSelectID == 2) Target_DataList = _targetDataManager.Target_ShopID2_DataList;
        else if (currentSelectID >= 3 && currentSelectID <= 8) Target_DataList = _targetDataManager.Target_ShopID_3_to_8_DataList;
        else if (currentSelectID >= 9 && currentSelectID <= 10) Target_DataList = _targetDataManager.Target_ShopID_9_10_DataList;
        else Target_DataList = _targetDataManager.Target_AllShopID_DataList;

        ShopData shopData = null;
        if (currentSelectID < 11)
        {
            shopData = _playerInfo.CurrentShopDataDic[currentSelectID];
        }
        int offsetIndex = 0;
        // For shop entries, the level compared against targets is the shop's level. The combined
        // entry keeps -1 unless AllTargetLevel is non-zero.
        int currentSelectedLevel = -1;//表格中显示等级设置为shop等级，而不是目标等级
        if (currentSelectID < 11)
        {
            currentSelectedLevel = shopData.Level;
        }
        if (currentSelectID == 11 && AllTargetLevel != 0)//如果在全体目标界面 且 全部目标的等级不为0 ，因为有可能全部的等级为0但是单个的等级不为0 此时就不能取单个的经验
        {
            currentSelectedLevel = AllTargetLevel;
        }
        bool hasSetIndex = false;
        // The first pass moves i and j so that the remaining iterations walk exactly as many
        // entries as there are rows, and offsetIndex maps each entry to row i - offsetIndex. An
        // empty table draws nothing.
        for (int i = 0, j = Target_DataList.Count; i < j; i++)
        {
            var data = Target_DataList[i];
            if (!hasSetIndex)////第一次 设置偏移量
            {
                if (data.Level > currentSelectedLevel || i == Target_DataList.Count - 1)
                {
                    // Near the end, the last rows' worth of entries is shown. With 20 entries, 5
                    // rows and the first unreached target at index 18, i becomes 14, so entries
                    // 15–19 fill rows 0–4.
                    if (i + TargetPanelTransform.childCount > Target_DataList.Count - 1)
                    {
                        i = Target_DataList.Count - TargetPanelTransform.childCount - 1;
                        j = Target_DataList.Count;
                    }
                    else if (i - 1 < 0)
                    {
                        // When the very first entry is already unreached, the window starts at
                        // entry 0.
                        i = -1;
                        j = TargetPanelTransform.childCount;
                    }
                    else
                    {
                        // Otherwise the window starts one entry before the first unreached one.
                        // With 5 rows, levels 10, 20, 30… and current level 25, index 2 matches
                        // and entries 1–5 (levels 20–60) fill rows 0–4.
                        i = i - 2;
                        j = TargetPanelTransform.childCount + i + 1;
                    }
                    offsetIndex = i + 1;
                    hasSetIndex = true;
                }

            }
            else//第二次开始
            {
                var item = TargetPanelTransform.GetChild(i - offsetIndex);

                // Every row reuses whatever icon sprite the selected button holds at this moment.
                item.GetChild(1).GetChild(0).GetComponent<Image>().sprite = selectedButton.ItemImage.sprite;

                item.GetChild(2).GetComponent<Text>().text = "LV " + data.Level;

                string str = string.Empty;
                // For ID 1, a value1 of 0 means the own shop's "速度" times value2; otherwise value1
                // names the shop whose "利润" is multiplied by value2.
                if (currentSelectID == 1)
                {
                    if (data.value1 == 0)
                    {
                        str = _playerInfo.CurrentShopDataDic[currentSelectID].Name + "速度" + "*" + data.value2;
                    }
                    else
                    {
                        str = _playerInfo.CurrentShopDataDic[data.value1].Name + "利润" + "*" + data.value2;
                    }

                }
                else if (currentSelectID < 11)
                {
                    // For other single shops, value1 is the "速度" factor unless it is 1, in which
                    // case value2 is the "利润" factor.
                    if (data.value1 != 1)
                    {
                        str = _playerInfo.CurrentShopDataDic[currentSelectID].Name + "速度" + "*" + data.value1;
                    }
                    else
                    {
                        str = _playerInfo.CurrentShopDataDic[currentSelectID].Name + "利润" + "*" + data.value2;
                    }
                }
                else
                {
                    str = "所有项目" + "利润" + "*" + data.value2;
                }
                item.GetChild(3).GetComponent<Text>().text = str;

                //判断是否达到
                Image targetItemImage = item.GetChild(0).GetComponent<Image>();
                // The reached marker is shown fully opaque for targets at or below the compared
                // level, and transparent otherwise, or for every row when the combined level is 0.
                if((currentSelectID == 11 && AllTargetLevel == 0))//如果在全部目标界面且目标等级为0
                {
                    targetItemImage.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
                }
                else if (data.Level <= currentSelectedLevel)
                {
                    targetItemImage.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    targetItemImage.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
                }
            }
        }
    }
}
