/*
 * Applies level-milestone rewards to the shop items in itemList, and announces each reward with a
 * pop-up tip on the canvas. itemLevelUpChallengeUpdate takes a 1-based item number and picks that
 * item's milestone table: one table for item 1, one for item 2, one shared by items 3 to 8 and one
 * shared by items 9 and 10. It compares the item's current level with every entry in that table.
 * Each matching entry changes timeMultiple and coinMultiple on the item objects, then clones the
 * TargetTips template under canvas, fills in an icon and a text, and enables the clone's
 * TargetControl. The level is read as it stands at call time, so the call belongs after the level
 * has been raised, and every call stacks its factors again.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    //目标情况更新
    public void itemLevelUpChallengeUpdate(int itemNum)
    {
        // itemNum is 1-based, so item n is read at itemList[n - 1]. A number outside 1 to 10
        // matches none of the four branches, and the call then changes nothing and shows no tip.
        // Item 1's table differs from the others: each entry carries a target item number (num)
        // and one factor (add), not separate time and coin factors.
        if (itemNum == 1)
        {
            // Every entry is checked and the loop never stops at the first hit. If two entries
            // share a level, both apply, and each spawns its own tip.
            for (int i = 0; i < itemLevelUpOneList.Count; i++)
            {
                // Only an exact level match triggers a reward. If the level jumps past a milestone
                // between calls, for example from 9 to 11 with a milestone at 10, that milestone
                // is never applied.
                if (itemList[itemNum - 1].level == itemLevelUpOneList[i].level)
                {
                    // num 0 marks a speed reward for item 1 itself. Any other num names, 1-based,
                    // the item whose profit is raised when item 1 reaches this level.
                    if (itemLevelUpOneList[i].num == 0)
                    {
                        // Dividing by add shortens item 1's cycle: add 2 halves timeMultiple, and
                        // add 1 leaves it unchanged. The tip text below always says X2, whatever
                        // add holds.
                        itemList[itemNum - 1].timeMultiple /= itemLevelUpOneList[i].add;
                        // Clones the TargetTips child of canvas and parents the clone to canvas,
                        // leaving the template as it is, so each reward gets its own pop-up. If
                        // canvas has no child named TargetTips, Find returns null and the
                        // .gameObject access throws.
                        GameObject target = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                        // The icon path ends in 1, so this tip uses item 1's icon. If
                        // Resources.Load finds no sprite at that path, the as-cast yields null and
                        // the image is left without a sprite.
                        target.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                        // The text has three lines: LV with the milestone level, the shop name,
                        // then the reward. For a level-10 entry the first line reads LV10.
                        target.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n光头理发店\n速度X2";
                        // TargetControl on the clone is enabled only after the icon and text have
                        // been written, so it is switched on for a tip that is already filled in.
                        target.GetComponent<TargetControl>().enabled = true;
                    }
                    else
                    {
                        // A cross-item reward: item num's profit multiplier is multiplied by add,
                        // so coinMultiple 2 with add 3 gives 6. num is used as index num - 1, so
                        // it has to lie within itemList.
                        itemList[itemLevelUpOneList[i].num - 1].coinMultiple *= itemLevelUpOneList[i].add;
                        // The switch only chooses the tip wording, because the multiplier has
                        // already been applied above. A num outside 1 to 10 still changes
                        // coinMultiple but shows no tip.
                        switch (itemLevelUpOneList[i].num)
                        {
                            // The ten cases differ only in the shop name in the text. All of them
                            // load icon 1 and show add as the profit factor.
                            case 1:
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n光头理发店\n利润X" + itemLevelUpOneList[i].add;
                                target1.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 2:
                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n榴莲味香水店\n利润X" + itemLevelUpOneList[i].add;
                                target2.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 3:
                                GameObject target3 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target3.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target3.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n伸手捞火锅城\n利润X" + itemLevelUpOneList[i].add;
                                target3.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 4:
                                GameObject target4 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target4.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target4.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n沼泽地高尔夫球场\n利润X" + itemLevelUpOneList[i].add;
                                target4.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 5:
                                GameObject target5 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target5.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target5.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n阳光养猪场\n利润X" + itemLevelUpOneList[i].add;
                                target5.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 6:
                                GameObject target6 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target6.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target6.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n手机屏幕电影院\n利润X" + itemLevelUpOneList[i].add;
                                target6.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 7:
                                GameObject target7 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target7.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target7.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n垃圾股投资公司\n利润X" + itemLevelUpOneList[i].add;
                                target7.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 8:
                                GameObject target8 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target8.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target8.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n南极制冷厂\n利润X" + itemLevelUpOneList[i].add;
                                target8.GetComponent<TargetControl>().enabled = true;
                                break;
                            case 9:
                                GameObject target9 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target9.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target9.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n火星动物园\n利润X" + itemLevelUpOneList[i].add;
                                target9.GetComponent<TargetControl>().enabled = true;
                                break;
                            // Case 10 is the highest num that gets a tip. It addresses
                            // itemList[9], so an entry with num 10 needs itemList to hold at least
                            // ten items.
                            case 10:
                                GameObject target10 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target10.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 1, typeof(Sprite)) as Sprite;
                                target10.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpOneList[i].level + "\n沙漠房地产\n利润X" + itemLevelUpOneList[i].add;
                                target10.GetComponent<TargetControl>().enabled = true;
                                break;
                        }
                    }
                }
            }
        }
        else if (itemNum == 2)
        {
            // Item 2 reads its own table. There each entry holds separate time and coin factors,
            // and both are applied on every match.
            for (int i = 0; i < itemLevelUpTwoList.Count; i++)
            {
                // Same exact-level test as for item 1, and every matching entry is applied, not
                // just the first.
                if (itemList[itemNum - 1].level == itemLevelUpTwoList[i].level)
                {
                    // A time factor of 1 leaves timeMultiple unchanged, which is how a profit-only
                    // entry is written. A time factor of 2 halves timeMultiple.
                    itemList[itemNum - 1].timeMultiple /= itemLevelUpTwoList[i].time;
                    // Profit is multiplied in the same step, so one entry can raise both at once.
                    // For example, time 2 with coin 3 both halves timeMultiple and triples
                    // coinMultiple.
                    itemList[itemNum - 1].coinMultiple *= itemLevelUpTwoList[i].coin;
                    // The tip is chosen from time alone: 2 announces speed and 1 announces profit.
                    // With time 2 and coin 3 both factors apply, but only the speed line is shown.
                    // A time other than 1 or 2 applies its factors and shows no tip.
                    if (itemLevelUpTwoList[i].time == 2)
                    {
                        // Item 2's tips load icon number 2. The clone, text and enable steps
                        // follow the item-1 pattern.
                        GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                        target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 2, typeof(Sprite)) as Sprite;
                        target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpTwoList[i].level + "\n榴莲味香水店\n速度X" + itemLevelUpTwoList[i].time;
                        target1.GetComponent<TargetControl>().enabled = true;
                    }
                    // This is a separate if rather than an else. Since time cannot be both 1 and
                    // 2, each entry still produces at most one tip.
                    if (itemLevelUpTwoList[i].time == 1)
                    {

                        GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                        target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + 2, typeof(Sprite)) as Sprite;
                        // The profit tip shows coin as its factor; with level 50 and coin 5 it
                        // reads LV50, the shop name, then the profit line with 5.
                        target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpTwoList[i].level + "\n榴莲味香水店\n利润X" + itemLevelUpTwoList[i].coin;
                        target2.GetComponent<TargetControl>().enabled = true;
                    }
                }
            }
        }
        else if (itemNum >= 3 && itemNum <= 8)
        {
            // Items 3 to 8 share itemLevelUpAllList, so a given level gives each of them the same
            // time and coin factors. Only the shop name and the icon differ between them.
            for (int i = 0; i < itemLevelUpAllList.Count; i++)
            {
                // The level compared is that of the item being updated, itemList[itemNum - 1],
                // which is what lets one shared table serve six items.
                if (itemList[itemNum - 1].level == itemLevelUpAllList[i].level)
                {
                    // Same time and coin update as for item 2, applied to whichever of items 3 to
                    // 8 was passed in.
                    itemList[itemNum - 1].timeMultiple /= itemLevelUpAllList[i].time;
                    itemList[itemNum - 1].coinMultiple *= itemLevelUpAllList[i].coin;
                    // This switch only builds the tip. Every case follows the same rule: time 2
                    // gives a speed tip, time 1 gives a profit tip, and any other time gives no
                    // tip.
                    switch (itemNum)
                    {
                        case 3://伸手捞
                            if (itemLevelUpAllList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                // The icon number is itemNum itself, so each of items 3 to 10
                                // loads a sprite named with its own number from the same Resources
                                // folder.
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n伸手捞火锅城\n速度X" + itemLevelUpAllList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            // As for item 2, the profit tip appears only when time is exactly 1,
                            // and it shows the coin factor.
                            if (itemLevelUpAllList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n伸手捞火锅城\n利润X" + itemLevelUpAllList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                        case 4://沼泽地
                            if (itemLevelUpAllList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n沼泽地高尔夫球场\n速度X" + itemLevelUpAllList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            if (itemLevelUpAllList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n沼泽地高尔夫球场\n利润X" + itemLevelUpAllList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                        case 5://养猪场
                            if (itemLevelUpAllList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n阳光养猪场\n速度X" + itemLevelUpAllList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            if (itemLevelUpAllList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n阳光养猪场\n利润X" + itemLevelUpAllList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                        case 6://手机屏幕
                            if (itemLevelUpAllList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n手机屏幕电影院\n速度X" + itemLevelUpAllList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            if (itemLevelUpAllList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n手机屏幕电影院\n利润X" + itemLevelUpAllList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                        case 7://垃圾股
                            if (itemLevelUpAllList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n垃圾股投资公司\n速度X" + itemLevelUpAllList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            if (itemLevelUpAllList[i].time == 1)
                            {
                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n垃圾股投资公司\n利润X" + itemLevelUpAllList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                        // Case 8 is the last item on the shared table. Items 9 and 10 use the
                        // separate table handled below.
                        case 8://南极制冷
                            if (itemLevelUpAllList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n南极制冷厂\n速度X" + itemLevelUpAllList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            if (itemLevelUpAllList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpAllList[i].level + "\n南极制冷厂\n利润X" + itemLevelUpAllList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;

                    }
                }

            }
        }
        else if (itemNum >= 9 && itemNum <= 10)
        {
            // Items 9 and 10 share itemLevelUpNineList. Its time and coin fields work the same way
            // as in the other two time/coin tables.
            for (int i = 0; i < itemLevelUpNineList.Count; i++)
            {
                // Every matching entry is applied. Calling again at the same level stacks the
                // factors: coin 2 applied twice turns a coinMultiple of 1 into 4.
                if (itemList[itemNum - 1].level == itemLevelUpNineList[i].level)
                {
                    // timeMultiple is divided by time and coinMultiple is multiplied by coin,
                    // exactly as in the branches for items 2 to 8.
                    itemList[itemNum - 1].timeMultiple /= itemLevelUpNineList[i].time;
                    itemList[itemNum - 1].coinMultiple *= itemLevelUpNineList[i].coin;
                    // Cases 9 and 10 differ only in the shop name, and the icon again comes from
                    // itemNum.
                    switch (itemNum)
                    {
                        case 9:
                            if (itemLevelUpNineList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpNineList[i].level + "\n火星动物园\n速度X" + itemLevelUpNineList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            if (itemLevelUpNineList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpNineList[i].level + "\n火星动物园\n利润X" + itemLevelUpNineList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                        // Item 10 is the highest number any branch handles; it reads itemList[9].
                        case 10:
                            if (itemLevelUpNineList[i].time == 2)
                            {
                                GameObject target1 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target1.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target1.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpNineList[i].level + "\n沙漠房地产\n速度X" + itemLevelUpNineList[i].time;
                                target1.GetComponent<TargetControl>().enabled = true;
                            }
                            // Profit tip for item 10, shown only when time is exactly 1. Entries
                            // with time 2 were announced as speed just above.
                            if (itemLevelUpNineList[i].time == 1)
                            {

                                GameObject target2 = Instantiate(canvas.transform.Find("TargetTips").gameObject, canvas.transform);
                                target2.transform.Find("Tips").transform.Find("Shop").GetComponent<Image>().sprite = Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;
                                target2.transform.Find("Tips").transform.Find("Text").GetComponent<Text>().text = "LV" + itemLevelUpNineList[i].level + "\n沙漠房地产\n利润X" + itemLevelUpNineList[i].coin;
                                target2.GetComponent<TargetControl>().enabled = true;
                            }
                            break;
                    }
                }
            }

        }
    }
}
