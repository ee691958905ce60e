/*
 * Runs item upgrade milestones and the target, invest and expand panels for the game manager. Item
 * numbers are 1-based and index itemList as itemNum - 1. Items 1, 2, 3–8 and 9–10 each read their
 * own milestone table (itemLevelUpOneList, itemLevelUpTwoList, itemLevelUpAllList,
 * itemLevelUpNineList), and number 11 stands for all items. nowItemTarget counts the milestones an
 * item has reached, and the target panel uses that count to choose its rows. Investing and
 * expanding change shared multipliers and then call allItemViewUpdate to redraw. simplifyLongNum
 * writes the formatted text into longNum, so each caller reads longNum right after that call.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{   
    ///-----------------------------业务逻辑----------------------
    /// 项目讨价还价函数
    /// <param name="itemNum">项目对应的编号</param>
    public void itemLevelDownChallengeUpdate(int itemNum)
    {
        // A milestone applies only when the item's level exactly equals the entry's level, so this
        // must run once for each single level gained, after the level is raised, or a milestone
        // passed over is never applied. Item numbers outside 1–10 change nothing.
        if (itemNum == 1)
        {
            // In item 1's table, num == 0 speeds up item 1 itself. Any other num is the 1-based
            // number of an item whose coinMultiple is divided. Example: an entry {level 25, num 3,
            // add 2} halves item 3's coinMultiple when item 1 reaches level 25.
            for (int i = 0; i < itemLevelUpOneList.Count; i++)
            {
                if (itemList[itemNum - 1].level == itemLevelUpOneList[i].level)
                {
                    if (itemLevelUpOneList[i].num == 0)
                    {
                        itemList[itemNum - 1].timeMultiple *= itemLevelUpOneList[i].add;
                    }
                    else
                    {
                        itemList[itemLevelUpOneList[i].num - 1].coinMultiple /= itemLevelUpOneList[i].add;
                    }
                }
            }
        }
        else if (itemNum == 2)
        {
            for (int i = 0; i < itemLevelUpTwoList.Count; i++)
            {
                if (itemList[itemNum - 1].level == itemLevelUpTwoList[i].level)
                {
                    // Time and coin factors are both applied for each matching entry. An entry
                    // with time 1 or coin 1 leaves that side unchanged, which is how the display
                    // code tells speed entries from cost entries.
                    itemList[itemNum - 1].timeMultiple *= itemLevelUpTwoList[i].time;
                    itemList[itemNum - 1].coinMultiple /= itemLevelUpTwoList[i].coin;
                }
            }
        }
        else if (itemNum >= 3 && itemNum <= 8)
        {
            for (int i = 0; i < itemLevelUpAllList.Count; i++)
            {
                if (itemList[itemNum - 1].level == itemLevelUpAllList[i].level)
                {
                    itemList[itemNum - 1].timeMultiple *= itemLevelUpAllList[i].time;
                    itemList[itemNum - 1].coinMultiple /= itemLevelUpAllList[i].coin;
                }
            }
        }
        else if (itemNum >= 9 && itemNum <= 10)
        {
            for (int i = 0; i < itemLevelUpNineList.Count; i++)
            {
                if (itemList[itemNum - 1].level == itemLevelUpNineList[i].level)
                {
                    itemList[itemNum - 1].timeMultiple *= itemLevelUpNineList[i].time;
                    itemList[itemNum - 1].coinMultiple /= itemLevelUpNineList[i].coin;
                }
            }
        }
    }
    /// 项目满级所需次数赋值函数
    /// <param name="itemNum">项目对应的编号</param>
    public void itemMaxLevelUpTimes(int itemNum)
    {
        // Simulates buying one level after another. Level L costs startLevelBaijia *
        // baijiaFactor^L, and costs are added up until the total passes baijia. One less than the
        // count of steps is the number of levels affordable.
        double tempBaijia = 0;
        int itemMaxLevelUpTimes = 0;
        int tempLevel = itemList[itemNum - 1].level;

        // Because the test is <=, a total that exactly equals baijia still counts. Example: start
        // 10, factor 2, level 0, baijia 35: totals 10, 30, then 70 ends the loop with a count of
        // 3, so maxBuyTimes = 2.
        while (tempBaijia <= baijia)
        {
            float tempMultiple = 1;
            // The power is rebuilt by repeated float multiplication on every step, so cost grows
            // with tempLevel as it advances.
            for (int i = 0; i < tempLevel; i++)
            {
                tempMultiple *= itemList[itemNum - 1].baijiaFactor;
            }
            tempBaijia += itemList[itemNum - 1].startLevelBaijia * 1 * tempMultiple;

            itemMaxLevelUpTimes++;
            tempLevel++;
        }
        itemList[itemNum - 1].maxBuyTimes = itemMaxLevelUpTimes - 1;

        // Raised to 1 when not even one level is affordable, so a buy count of at least 1 is
        // always stored.
        if (itemList[itemNum - 1].maxBuyTimes == 0)
        {
            itemList[itemNum - 1].maxBuyTimes = 1;
        }
    }
    /// 购买次数按钮函数
    public void buyTimesTypeUpdate()
    {
        // Cycles the buy-quantity mode 1 → 2 → 3 → 4 → 1.
        if (buyTimesType != 4)
        {
            buyTimesType++;

        }
        else if (buyTimesType == 4)
        {
            buyTimesType = 1;
        }
        // The button sprite is picked by appending the mode number to the path. The item views are
        // then redrawn for the new mode.
        topBtnPanel.transform.Find("BuyTimesBtn").transform.Find("BuyTimesImg").GetComponent<Image>().sprite = Resources.Load("Textures/主界面/购买次数" + buyTimesType.ToString(), typeof(Sprite)) as Sprite;
        allItemViewUpdate();
    }

    ///-----------------------------目标界面函数------------------
    ///开启关闭目标界面按钮
    public void openTargetBtn()
    {
        // The dimming panel and the target panel open together and are filled straight away, so
        // the panel never shows stale rows.
        blackPanel.SetActive(true);
        targetPanel.SetActive(true);
        TargetPanelUpdate();
    }
    public void closeTargetBtn()
    {
        blackPanel.SetActive(false);
        targetPanel.SetActive(false);
    }
    ///目标界面显示
    public void TargetPanelUpdate()
    {
        // Slot index 10 is the all-items target. It shows the level of the next all-items target,
        // and Mathf.Min holds it on the last entry once every target is done. Example: 5 targets
        // and allItemLevelNum 5 gives index 4.
        targetSelectItemGameObjectList[10].transform.Find("ItemLevelText").GetComponent<Text>().text = allItemTargetList[Mathf.Min(allItemLevelNum, allItemTargetList.Count - 1)].level.ToString();

        for (int i = 0; i < targetSelectItemGameObjectList.Count; i++)
        {
            targetSelectItemGameObjectList[i].transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + (i + 1), typeof(Sprite)) as Sprite;
            // Only the first 10 slots match itemList entries. The eleventh slot's level text was
            // set above.
            if (i < 10)
            {
                targetSelectItemGameObjectList[i].transform.Find("ItemLevelText").GetComponent<Text>().text = itemList[i].level.ToString();
            }
            // Every selection marker is cleared first, so that only the slot of the current
            // itemTargetNum (1-based) stays marked.
            targetSelectItemGameObjectList[i].transform.Find("SelectImg").gameObject.SetActive(false);
        }
        targetSelectItemGameObjectList[itemTargetNum - 1].transform.Find("SelectImg").gameObject.SetActive(true);
        // The detail rows are redrawn for the selected target after the slot list is drawn.
        nowSelectTargetUpdate();
    }
    /// 判断目前升到的项目目标等级所对应的编号
    /// <param name="itemNum">项目编号</param>
    public int nowItemTarget(int itemNum)
    {
        // Returns how many table entries have a level at or below the item's level. With a table
        // in ascending level order, this is the 1-based position of the last milestone reached,
        // and 0 means none. Example: levels 25, 50, 100 with item level 60 give 2. Numbers outside
        // 1–10 return 0.
        int tempNum = 0;
        if (itemNum == 1)
        {
            for (int i = 0; i < itemLevelUpOneList.Count; i++)
            {
                if (itemList[itemNum - 1].level >= itemLevelUpOneList[i].level)
                {
                    tempNum = i + 1;
                }
            }
        }
        else if (itemNum == 2)
        {
            for (int i = 0; i < itemLevelUpTwoList.Count; i++)
            {
                if (itemList[itemNum - 1].level >= itemLevelUpTwoList[i].level)
                {
                    tempNum = i + 1;
                }
            }
        }
        else if (itemNum >= 3 && itemNum <= 8)
        {
            for (int i = 0; i < itemLevelUpAllList.Count; i++)
            {
                if (itemList[itemNum - 1].level >= itemLevelUpAllList[i].level)
                {
                    tempNum = i + 1;
                }
            }
        }
        else if (itemNum >= 9 && itemNum <= 10)
        {
            for (int i = 0; i < itemLevelUpNineList.Count; i++)
            {
                if (itemList[itemNum - 1].level >= itemLevelUpNineList[i].level)
                {
                    tempNum = i + 1;
                }
            }
        }
        return tempNum;
    }
    /// 全体项目目标达成
    public void allItemLevelTarget()
    {
        // Stops once every all-items target has been reached, which keeps
        // allItemTargetList[allItemLevelNum] in range.
        if (allItemLevelNum >= allItemTargetList.Count) return;
        var tempNum = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            // Only unlocked items (unLock == 1) at or above the next target level are counted.
            if (itemList[i].level >= allItemTargetList[allItemLevelNum].level && itemList[i].unLock == 1)
            {
                tempNum += 1;
            }
        }

        // Exactly 10 qualifying items are needed. A call completes at most one target, so several
        // thresholds passed at once are completed over later calls.
        if (tempNum == 10)
        {
            // Clones the TargetTips template under the canvas, fills in the all-items icon (number
            // 11) and the reward text, and enables the clone's TargetControl.
            GameObject instanceGameObject = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
            instanceGameObject.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 11, typeof(Sprite)) as Sprite;
            instanceGameObject.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + allItemTargetList[allItemLevelNum].level + "\n全体项目\n利润X" + allItemTargetList[allItemLevelNum].coin;
            instanceGameObject.GetComponent<TargetControl>().enabled=true;

            // The index is advanced first, so the reward multiplier is read from allItemLevelNum -
            // 1, the target just completed.
            allItemLevelNum++;
            allItemMultiple *= allItemTargetList[allItemLevelNum - 1].coin;
        }
    }
    /// 
    /// 更新目标具体内容的显示
    /// 
    public void nowSelectTargetUpdate()
    {
        // Fills the detail rows for the selected target. If no milestone has been reached, row i
        // shows table entry i, and the rows must then not outnumber the table entries. Otherwise
        // the rows start at the last milestone reached, row 0 is highlighted, and rows past the
        // end of the table are blanked. Example: 2 reached, 4 rows, 3 entries: rows 0–1 show
        // entries 1–2, and rows 2–3 are cleared.
        if (itemTargetNum == 1)
        {
            for (int i = 0; i < nowTargetItemGameObjectList.Count; i++)
            {
                nowTargetItemGameObjectList[i].transform.Find("SelectImg").gameObject.SetActive(false);
                nowTargetItemGameObjectList[i].transform.Find("ItemImgBG").transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemTargetNum, typeof(Sprite)) as Sprite;
                if (nowItemTarget(itemTargetNum) == 0)
                {
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpOneList[i].level.ToString();

                    // Item 1's table labels its entries by num. num 0 is a speed-up of item 1, and
                    // any other num is a cost change on the item that num names.
                    if (itemLevelUpOneList[i].num == 0)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpOneList[i].add;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemLevelUpOneList[i].num - 1].name + "消耗*" + itemLevelUpOneList[i].add;
                    }
                }
                else if (nowItemTarget(itemTargetNum) != 0)
                {
                    nowTargetItemGameObjectList[0].transform.Find("SelectImg").gameObject.SetActive(true);
                    // Checks the shifted index against the table length before any entry is read.
                    // continue skips the rest of the row.
                    if (nowItemTarget(itemTargetNum) - 1 + i >= itemLevelUpOneList.Count) { clearTargetRow(i); continue; }
                    // nowItemTarget(1) gives the same value as nowItemTarget(itemTargetNum),
                    // because this branch runs only when itemTargetNum is 1.
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpOneList[nowItemTarget(1) - 1 + i].level.ToString();

                    if (itemLevelUpOneList[nowItemTarget(1) - 1 + i].num == 0)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpOneList[nowItemTarget(itemTargetNum) - 1 + i].add;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemLevelUpOneList[nowItemTarget(itemTargetNum) - 1 + i].num - 1].name + "消耗*" + itemLevelUpOneList[nowItemTarget(1) - 1 + i].add;
                    }

                }
            }
        }
        else if (itemTargetNum == 2)
        {
            for (int i = 0; i < nowTargetItemGameObjectList.Count; i++)
            {
                nowTargetItemGameObjectList[i].transform.Find("SelectImg").gameObject.SetActive(false);
                nowTargetItemGameObjectList[i].transform.Find("ItemImgBG").transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemTargetNum, typeof(Sprite)) as Sprite;
                if (nowItemTarget(itemTargetNum) == 0)
                {
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpTwoList[i].level.ToString();
                    // For these tables, an entry whose time is not 1 is shown as a speed change
                    // with its time value, and any other entry as a cost change with its coin
                    // value. An entry that changes both shows only the speed part.
                    if (itemLevelUpTwoList[i].time != 1)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpTwoList[i].time;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "消耗*" + itemLevelUpTwoList[i].coin;
                    }

                }
                else if (nowItemTarget(itemTargetNum) != 0)
                {
                    nowTargetItemGameObjectList[0].transform.Find("SelectImg").gameObject.SetActive(true);
                    // Same offset scheme as item 1: row i shows entry nowItemTarget - 1 + i, and
                    // rows past the end are blanked.
                    if (nowItemTarget(itemTargetNum) - 1 + i >= itemLevelUpTwoList.Count) { clearTargetRow(i); continue; }
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpTwoList[nowItemTarget(itemTargetNum) - 1 + i].level.ToString();
                    if (itemLevelUpTwoList[nowItemTarget(itemTargetNum) - 1 + i].time != 1)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpTwoList[nowItemTarget(itemTargetNum) - 1 + i].time;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "消耗*" + itemLevelUpTwoList[nowItemTarget(itemTargetNum) - 1 + i].coin;
                    }
                }
            }
        }
        else if (itemTargetNum >= 3 && itemTargetNum <= 8)
        {
            for (int i = 0; i < nowTargetItemGameObjectList.Count; i++)
            {
                nowTargetItemGameObjectList[i].transform.Find("SelectImg").gameObject.SetActive(false);
                nowTargetItemGameObjectList[i].transform.Find("ItemImgBG").transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemTargetNum, typeof(Sprite)) as Sprite;
                if (nowItemTarget(itemTargetNum) == 0)
                {
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpAllList[i].level.ToString();
                    if (itemLevelUpAllList[i].time != 1)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpAllList[i].time;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "消耗*" + itemLevelUpAllList[i].coin;
                    }
                }
                else if (nowItemTarget(itemTargetNum) != 0)
                {
                    nowTargetItemGameObjectList[0].transform.Find("SelectImg").gameObject.SetActive(true);
                    // Items 3–8 share itemLevelUpAllList, so they show the same milestone levels
                    // and differ only in name and icon.
                    if (nowItemTarget(itemTargetNum) - 1 + i >= itemLevelUpAllList.Count) { clearTargetRow(i); continue; }
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpAllList[nowItemTarget(itemTargetNum) - 1 + i].level.ToString();

                    if (itemLevelUpAllList[nowItemTarget(itemTargetNum) - 1 + i].time != 1)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpAllList[nowItemTarget(itemTargetNum) - 1 + i].time;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "消耗*" + itemLevelUpAllList[nowItemTarget(itemTargetNum) - 1 + i].coin;
                    }
                }
            }
        }
        else if (itemTargetNum >= 9 && itemTargetNum <= 10)
        {
            for (int i = 0; i < nowTargetItemGameObjectList.Count; i++)
            {
                nowTargetItemGameObjectList[i].transform.Find("SelectImg").gameObject.SetActive(false);
                nowTargetItemGameObjectList[i].transform.Find("ItemImgBG").transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemTargetNum, typeof(Sprite)) as Sprite;
                if (nowItemTarget(itemTargetNum) == 0)
                {
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpNineList[i].level.ToString();
                    if (itemLevelUpNineList[i].time != 1)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpNineList[i].time;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "消耗*" + itemLevelUpNineList[i].coin;
                    }

                }
                else if (nowItemTarget(itemTargetNum) != 0)
                {
                    nowTargetItemGameObjectList[0].transform.Find("SelectImg").gameObject.SetActive(true);
                    // Items 9 and 10 share itemLevelUpNineList in the same way.
                    if (nowItemTarget(itemTargetNum) - 1 + i >= itemLevelUpNineList.Count) { clearTargetRow(i); continue; }
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + itemLevelUpNineList[nowItemTarget(itemTargetNum) - 1 + i].level.ToString();
                    if (itemLevelUpNineList[nowItemTarget(itemTargetNum) - 1 + i].time != 1)
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "速度*" + itemLevelUpNineList[nowItemTarget(itemTargetNum) - 1 + i].time;
                    }
                    else
                    {
                        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = itemList[itemTargetNum - 1].name + "消耗*" + itemLevelUpNineList[nowItemTarget(itemTargetNum) - 1 + i].coin;
                    }
                }
            }
        }
        else if (itemTargetNum == 11)
        {
            // Number 11 uses allItemLevelNum, the count of all-items targets completed, as its
            // offset, in place of nowItemTarget.
            for (int i = 0; i < nowTargetItemGameObjectList.Count; i++)
            {
                nowTargetItemGameObjectList[i].transform.Find("SelectImg").gameObject.SetActive(false);
                nowTargetItemGameObjectList[i].transform.Find("ItemImgBG").transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemTargetNum, typeof(Sprite)) as Sprite;
                if (allItemLevelNum == 0)
                {
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + allItemTargetList[i].level.ToString();
                    nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = "所有项目消耗*" + allItemTargetList[i].coin;
                }
                else if (allItemLevelNum != 0)
                {
                    nowTargetItemGameObjectList[0].transform.Find("SelectImg").gameObject.SetActive(true);
                    // The same end-of-list guard as the item rows, here applied to
                    // allItemTargetList.
                    if (allItemLevelNum - 1 + i >= allItemTargetList.Count) { clearTargetRow(i); continue; }
                    nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "Lv " + allItemTargetList[allItemLevelNum - 1 + i].level.ToString();
                    nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = "所有项目消耗*" + allItemTargetList[allItemLevelNum - 1 + i].coin;
                }
            }
        }
    }
    /// 
    /// 选择目标按键函数
    /// 
    /// <param name="itemNum">选择按键对应的项目编号</param>
    public void selectItemTargetBtn(int itemNum)
    {
        // Buttons pass a 1-based number from 1 to 11. It must stay in that range because
        // TargetPanelUpdate indexes the slot list with it.
        itemTargetNum = itemNum;
        TargetPanelUpdate();
    }

    ///-----------------------------投资界面函数------------------
    ///开启关闭投资界面按钮
    public void openInvestBtn()
    {
        // Opening the panel always rebuilds the offer list, so offers and affordability reflect
        // the current coins.
        blackPanel.SetActive(true);
        investPanel.SetActive(true);
        investUpdate();
    }
    public void closeInvestBtn()
    {
        blackPanel.SetActive(false);
        investPanel.SetActive(false);
    }
    /// 
    /// 投资界面更新
    /// 
    public void investUpdate()
    {
        // isView is reset for every entry. Each UI slot then takes the first entry that is neither
        // invested nor already shown, so the slots show the first uninvested entries in list
        // order.
        for (int i = 0; i < investList.Count; i++)
        {
            investList[i].isView = 0;
        }
        for (int i = 0; i < investGameObjectList.Count; i++)
        {
            for (int j = 0; j < investList.Count; j++)
            {
                if (investList[j].isInvest == 0 && investList[j].isView == 0)
                {
                    investList[j].isView = 1;
                    investGameObjectList[i].transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + investList[j].num, typeof(Sprite)) as Sprite;
                    // longNum must be read right after this call, since the next slot overwrites
                    // it.
                    simplifyLongNum(investList[j].coin);
                    investGameObjectList[i].transform.Find("CoinText").GetComponent<Text>().text = longNum;
                    // num 11 is the all-items offer. Any other num is a 1-based item number.
                    if (investList[j].num != 11)
                    {
                        investGameObjectList[i].transform.Find("InformationgText").GetComponent<Text>().text = itemList[investList[j].num - 1].name + "利润*" + investList[j].add;
                    }
                    else if (investList[j].num == 11)
                    {
                        investGameObjectList[i].transform.Find("InformationgText").GetComponent<Text>().text = "全体利润*" + investList[j].add;
                    }
                    // The button is lit only when both allCoin and baijia cover the cost.
                    if (allCoin >= investList[j].coin && investList[j].coin <= baijia)
                    {
                        investGameObjectList[i].transform.Find("InvestBtn").GetComponent<Image>().sprite = Resources.Load("Textures/投资/投资按钮亮", typeof(Sprite)) as Sprite;
                    }
                    else
                    {
                        investGameObjectList[i].transform.Find("InvestBtn").GetComponent<Image>().sprite = Resources.Load("Textures/投资/投资按钮灰", typeof(Sprite)) as Sprite;
                    }
                    // Moves on to the next slot once this one has its entry.
                    break;//跳出for循环
                }
            }
        }

        // Counts shown entries that cost more than allCoin, or at least baijia.
        var tempNum = 0;
        for (int i = 0; i < investList.Count; i++)
        {
            if ((investList[i].isView == 1 && investList[i].coin > allCoin) || (investList[i].isView == 1 && investList[i].coin >= baijia))
            {
                tempNum++;
            }
        }
        // With exactly 10 such entries, the marker on the bottom invest button is hidden and the
        // one-click button is greyed. Any other count shows the marker and the one-click sprite.
        if (tempNum == 10)
        {
            downBtnPanel.transform.Find("InvestBtn").transform.Find("Image").gameObject.SetActive(false);
            investPanel.transform.Find("AllInvestBtn").GetComponent<Image>().sprite = Resources.Load("Textures/投资/投资按钮灰", typeof(Sprite)) as Sprite;
        }
        else
        {
            downBtnPanel.transform.Find("InvestBtn").transform.Find("Image").gameObject.SetActive(true);
            investPanel.transform.Find("AllInvestBtn").GetComponent<Image>().sprite = Resources.Load("Textures/投资/投资一键投资", typeof(Sprite)) as Sprite;
        }
    }
    /// 
    /// 投资按钮函数
    /// 
    /// <param name="btnNum">投资按钮的编号</param>
    public void sureInvestBtn(int btnNum)
    {
        // Maps the 1-based button number to the btnNum-th shown, uninvested entry in list order.
        // This is the same order investUpdate used to fill the slots, so button n matches slot n.
        // temp stays -1 if no entry matches.
        int temp = -1;
        int tempNum = 0;
        for (int i = 0; i < investList.Count; i++)
        {
            if (investList[i].isInvest == 0 && investList[i].isView == 1)
            {
                tempNum++;
                if (tempNum == btnNum)
                {
                    temp = i;
                    break;
                }
            }
        }
        if (temp >= 0 && investList[temp].coin <= allCoin && investList[temp].coin <= baijia)
        {
            // A negative amount deducts the cost through baijiaTextUpdate.
            baijiaTextUpdate(-investList[temp].coin);

            //百家之战的投资累加
            if (baijiaList[2].nowRate< baijiaList[2].rate)
            {
                // baijiaList[2]'s progress goes up by one per investment and is held at its rate.
                // Once it reaches rate, further investments leave it and skip baijiaUpdate.
                baijiaList[2].nowRate++;
                if (baijiaList[2].nowRate>baijiaList[2].rate)
                {
                    baijiaList[2].nowRate = baijiaList[2].rate;
                }
                baijiaUpdate();
            }
            // Each investment also calls meiriTaskUpdate with 8.
            meiriTaskUpdate(8);

            // The entry is marked invested before investUpdate, so it drops out of the slots and
            // the next uninvested entry moves in.
            investList[temp].isInvest = 1;
            if (investList[temp].num != 11)
            {
                // An item offer multiplies that item's investCoinMultiple. Offer 11 multiplies
                // investAllItemMultiple, which is shared by all items.
                itemList[investList[temp].num - 1].investCoinMultiple *= investList[temp].add;
            }
            else
            {
                investAllItemMultiple *= investList[temp].add;
            }
            investUpdate();
            allItemViewUpdate();
        }
        else
        {
            return;
        }
    }
    /// 
    /// 一键投资函数
    /// 
    public void allInvestBtn()
    {
        // Buys every shown, affordable offer in a single pass, checking allCoin and baijia again
        // after each deduction. investUpdate runs after each purchase and marks further entries as
        // viewed, so offers later in the list that this reveals can be bought in the same pass.
        for (int i = 0; i < investList.Count; i++)
        {
            if (investList[i].isInvest == 0 && investList[i].isView == 1 && investList[i].coin <= allCoin && investList[i].coin <= baijia)
            {
                baijiaTextUpdate(-investList[i].coin);

                //百家之战的投资累加
                if (baijiaList[2].nowRate < baijiaList[2].rate)
                {
                    baijiaList[2].nowRate++;
                    if (baijiaList[2].nowRate > baijiaList[2].rate)
                    {
                        baijiaList[2].nowRate = baijiaList[2].rate;
                    }
                    baijiaUpdate();
                }
                meiriTaskUpdate(8);

                investList[i].isInvest = 1;
                if (investList[i].num != 11)
                {
                    itemList[investList[i].num - 1].investCoinMultiple *= investList[i].add;
                }
                else
                {
                    investAllItemMultiple *= investList[i].add;
                }
                investUpdate();
                allItemViewUpdate();
            }

        }
    }

    ///-----------------------------扩展函数----------------------
    ///开启关闭扩展界面按钮
    public void openExpandBtn()
    {
        // Copies the current heika text into the expand panel's own label before showing it.
        heikaText_Expand.text = heikaText.text;
        blackPanel.SetActive(true);
        expandPanel.SetActive(true);
        // Shows the current expandMultiple as the company-wide income factor.
        expandPanel.transform.Find("TopPanel/HelpImg/Text").GetComponent<Text>().text = "当前效果：全公司收益*" + expandMultiple;
    }
    public void closeExpandBtn()
    {
        blackPanel.SetActive(false);
        expandPanel.SetActive(false);
    }
    /// 扩展界面按钮函数
    public void expandBtn(int btnNum)
    {
        // Buttons 1–3 spend heika once for a lump sum, and buttons 4–6 raise expandMultiple for
        // good.
        var tempBool = false;
        if (btnNum <= 3)
        {
            switch (btnNum)
            {
                case 1:
                    // allSecCoin() * 60 * 6 * 60 is 21600 seconds, six hours of per-second income,
                    // for 120 heika. Buttons 2 and 3 give 12 and 24 hours for 200 and 300.
                    if (heika >= 120)//所有房间都会经过这里来收钱并加钱的     
                    {
                        coinTextUpdate(allSecCoin() * 60 * 6 * 60);
                        // Formats the same amount into longNum for the floating message.
                        simplifyLongNum(allSecCoin() * 60 * 6 * 60);
                        EffectToolFuc.effectToolInstance.FlyTalk("获得收益+" + longNum);

                        heikaTextUpdate(-120);
                        // The expand panel's heika label is copied again after the spend so both
                        // labels match.
                        heikaText_Expand.text = heikaText.text;

                        tempBool = true;
                    }
                    else
                    {
                        print("黑卡不足");
                        EffectToolFuc.effectToolInstance.FlyTalk("黑卡不够");
                    }
                    break;
                case 2:
                    if (heika >= 200)//所有房间都会经过这里来收钱并加钱的
                    {
                        coinTextUpdate(allSecCoin() * 60 * 12 * 60);
                        simplifyLongNum(allSecCoin() * 60 * 12 * 60);
                        EffectToolFuc.effectToolInstance.FlyTalk("获得收益+" + longNum);
                        heikaTextUpdate(-200);
                        heikaText_Expand.text = heikaText.text;
                        tempBool = true;

                    }
                    else
                    {
                        print("黑卡不足");
                        EffectToolFuc.effectToolInstance.FlyTalk("黑卡不够");
                    }
                    break;
                case 3:
                    if (heika >= 300)
                    {
                        coinTextUpdate(allSecCoin() * 60 * 24 * 60);
                        simplifyLongNum(allSecCoin() * 60 * 24 * 60);
                        EffectToolFuc.effectToolInstance.FlyTalk("获得收益+" + longNum);
                        heikaTextUpdate(-300);
                        heikaText_Expand.text = heikaText.text;
                        tempBool = true;
                    }
                    else
                    {
                        print("黑卡不足");
                        EffectToolFuc.effectToolInstance.FlyTalk("黑卡不够");
                    }
                    break;
            }
            // The effect plays at the room transform that matches the button, expandRoomArr[btnNum
            // - 1], and only after a purchase succeeded.
            if (tempBool)
            {
                //购买成功后的的特效
                EffectToolFuc.effectToolInstance.ShowGetMoney_Effect(expandRoomArr[btnNum - 1].localPosition);
            }
        }
        else
        {
            switch (btnNum)
            {
                case 4:
                    if (heika >= 500)
                    {
                        // The first purchase replaces the base of 1, which is why the message says
                        // +2. Later purchases add the full 3. Example: 1 → button 4 → 3 → button 5
                        // → 9.
                        if (expandMultiple == 1)
                        {
                            expandMultiple = 3;
                            EffectToolFuc.effectToolInstance.FlyTalk("获得永久收益+2");
                        }
                        else
                        {
                            expandMultiple += 3;
                            EffectToolFuc.effectToolInstance.FlyTalk("获得永久收益+3");
                        }
                        heikaTextUpdate(-500);
                        heikaText_Expand.text = heikaText.text;
                    }
                    else
                    {
                        print("黑卡不足");
                        EffectToolFuc.effectToolInstance.FlyTalk("黑卡不够");
                        // A failed permanent purchase returns before the label refresh. A failed
                        // lump-sum purchase still falls through to it, which leaves expandMultiple
                        // unchanged.
                        return;
                    }
                    break;
                case 5:
                    if (heika >= 900)
                    {
                        if (expandMultiple == 1)
                        {
                            expandMultiple = 6;
                            EffectToolFuc.effectToolInstance.FlyTalk("获得永久收益+5");

                        }
                        else
                        {
                            expandMultiple += 6;
                            EffectToolFuc.effectToolInstance.FlyTalk("获得永久收益+6");
                        }
                        heikaTextUpdate(-900);
                        heikaText_Expand.text = heikaText.text;
                    }
                    else
                    {
                        print("黑卡不足");
                        EffectToolFuc.effectToolInstance.FlyTalk("黑卡不够");
                        return;
                    }
                    break;
                case 6:
                    if (heika >= 1500)
                    {
                        if (expandMultiple == 1)
                        {
                            expandMultiple = 12;
                            EffectToolFuc.effectToolInstance.FlyTalk("获得永久收益+11");
                        }
                        else
                        {
                            expandMultiple += 12;
                            EffectToolFuc.effectToolInstance.FlyTalk("获得永久收益+12");
                        }
                        heikaTextUpdate(-1500);
                        heikaText_Expand.text = heikaText.text;
                    }
                    else
                    {
                        print("黑卡不足");
                        EffectToolFuc.effectToolInstance.FlyTalk("黑卡不够");
                        return;
                    }
                    break;
            }
        }
        // The multiplier label and all item views are refreshed after the purchase.
        expandPanel.transform.Find("TopPanel/HelpImg/Text").GetComponent<Text>().text = "当前效果：全公司收益*" + expandMultiple;
        allItemViewUpdate();
    }

    /// <summary>
    /// Blanks a detail row's level and description. The row's icon and marker are left as they are.
    /// </summary>
    private void clearTargetRow(int i)
    {
        nowTargetItemGameObjectList[i].transform.Find("TargetLevelText").GetComponent<Text>().text = "";
        nowTargetItemGameObjectList[i].transform.Find("Text").GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Allocates ten sprite slots and requests the sprites named "0" to "9" through LoadSprite.
    /// Each slot stays null until its callback runs.
    /// </summary>
    private void SetHaitianSpriteArr()
    {
        haiTianNumSpriteArr = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            // The copy j is captured in place of i. A C# for-loop variable is shared across
            // iterations, so callbacks that captured i could all write to the index the loop ended
            // on.
            int j = i;
            EffectToolFuc.effectToolInstance.LoadSprite(i.ToString(), (Sprite o) =>
            {
                haiTianNumSpriteArr[j] = o;
            });
        }
    }
}
