/*
 * Keeps each numbered item's income, upgrade price and on-screen card in step with the shared game
 * state. The item number is 1-based and always indexes itemList and itemGameObjectList at itemNum
 * - 1. itemViewUpdate recomputes the upgrade price (itemLevelUpUpdate) and income (itemUpdate),
 * then redraws the card. The button handlers change level, unLock and baijia, and then call
 * itemViewUpdate so the price shown matches the new level. Long numbers are formatted by
 * simplifyLongNum into the shared longNum field, so each call must come right before longNum is
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using Sequence = DG.Tweening.Sequence;

public partial class GameManager : MonoBehaviour
{
    #region //渲染更新

    //渲染单个item的more副视图
    public void itemViewUpdate(int itemNum)
    {

        // The talk stages are checked highest first, so one call advances talk by at most one
        // step: from 2 to 3 here and from 3 to 4 only on a later call. The && short-circuit means
        // itemList[5] and itemList[6] are only read while talk is 3 or 2.
        if (talk == 3 && itemList[5].level >= 300)
        {
            EffectToolFuc.effectToolInstance.OpenButton_Effect1(itemList[5].level, talk);
            talk = 4;
        }
        if (talk == 2 && itemList[6].level >= 150)
        {
            EffectToolFuc.effectToolInstance.OpenButton_Effect2(itemList[6].level, talk);
            talk = 3;
        }

        // Price and income are recomputed before any text is drawn, because the labels below read
        // nowlevelUpBaijia and coin.
        itemLevelUpUpdate(itemNum);
        itemUpdate(itemNum);
        allItemLevelTarget();

        //等级
        itemGameObjectList[itemNum - 1].transform.Find("LevelText").GetComponent<Text>().text =
            "LV  " + itemList[itemNum - 1].level;
        //名称
        itemGameObjectList[itemNum - 1].transform.Find("NameText").GetComponent<Text>().text =
            itemList[itemNum - 1].name + "";
        //进度条的速度
        if (itemList[itemNum - 1].needTime * itemList[itemNum - 1].timeMultiple > 1)
        {//如果总时间大于1，则集成生产速度
            // A slow cycle (total time above one second) shows a static bar filled to nowTime /
            // total time, plus the full payout per cycle.
            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("SpeedImg")
                .GetComponent<Animator>().enabled = false;
            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("SpeedImg")
                .GetComponent<Image>().sprite = Resources.Load("Textures/主界面/项目进度条常规", typeof(Sprite)) as Sprite;

            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("SpeedImg")
                .GetComponent<Image>().fillAmount = (float) (itemList[itemNum - 1].nowTime /
                                                             (itemList[itemNum - 1].needTime *
                                                              itemList[itemNum - 1].timeMultiple));
            // The payout is the item's coin times every global and item multiplier. It is
            // formatted here and read back from longNum on the next line.
            simplifyLongNum(itemList[itemNum - 1].coin * allItemMultiple *
                            itemList[itemNum - 1].investCoinMultiple *
                            investAllItemMultiple * expandMultiple * renqi * doubleNum);
            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("Text").GetComponent<Text>().text =
                 longNum;
        }
        else
        {//如果总时间小于1，则以单秒增量显示
            // A cycle of one second or less is too quick to show as progress, so the bar is filled
            // and animated, and the payout is scaled to per second. For example, a payout of 50
            // over a 0.5 s cycle shows "100/s".
            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("SpeedImg")
                .GetComponent<Animator>().enabled = true;
            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("SpeedImg")
                .GetComponent<Image>().fillAmount = 1;
            simplifyLongNum(itemList[itemNum - 1].coin * allItemMultiple *
                            itemList[itemNum - 1].investCoinMultiple *
                            investAllItemMultiple * expandMultiple * renqi * doubleNum /
                            (itemList[itemNum - 1].needTime * itemList[itemNum - 1].timeMultiple));
            itemGameObjectList[itemNum - 1].transform.Find("SpeedImgBG").transform.Find("Text").GetComponent<Text>().text
                        = longNum + "/s";
        }

        //解锁图片显示状态处理
        if (itemList[itemNum - 1].unLock == 0)
        {
            // A locked item shows the unlock overlay. The button is grey when baijia cannot cover
            // the unlock price or when the previous item is not yet unlocked. The itemNum > 1
            // guard keeps item 1 from reading index -1.
            itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").gameObject.SetActive(true);
            if (baijia < itemList[itemNum - 1].startLevelBaijia || (itemNum > 1
                                                                    && itemList[itemNum - 2].unLock != 1))
            {
                itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                    .GetComponent<Image>().sprite = Resources.Load("Textures/主界面/项目解锁按钮灰", typeof(Sprite)) as Sprite;
                itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                    .GetComponent<Animator>().enabled = false;
                // The scale is reset because the animator that is being switched off may have left
                // the button scaled mid-animation.
                itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                    .transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                    .GetComponent<Image>().sprite = Resources.Load("Textures/主界面/项目解锁按钮亮", typeof(Sprite)) as Sprite;
                itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                    .GetComponent<Animator>().enabled = true;
            }


            itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                .transform.Find("NameText").GetComponent<Text>().text = itemList[itemNum - 1].name;

            //解锁图标
            itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                .transform.Find("ItemImg").GetComponent<Image>().sprite =
                Resources.Load("Textures/目标/目标图标" + itemNum, typeof(Sprite)) as Sprite;

            //显示白家数量
            simplifyLongNum(itemList[itemNum - 1].startLevelBaijia);
            // The unlock price shown is startLevelBaijia, the same amount that itemUnlockBtn
            // checks and deducts.
            itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").transform.Find("UnLockBtn")
                .transform.Find("BaijiaText").GetComponent<Text>().text =
                longNum;
        }
        else if (itemList[itemNum - 1].unLock == 1)
        {
            // Once unlocked, the overlay is hidden and the level-up button greys out whenever
            // baijia is below the batch price computed by itemLevelUpUpdate.
            itemGameObjectList[itemNum - 1].transform.Find("UnLockImgBG").gameObject.SetActive(false);
            if (baijia < itemList[itemNum - 1].nowlevelUpBaijia)
            {
                itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").GetComponent<Image>().sprite =
                    Resources.Load("Textures/主界面/项目升级按钮灰", typeof(Sprite)) as Sprite;
            }
            else
            {
                itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").GetComponent<Image>().sprite =
                    Resources.Load("Textures/主界面/项目升级按钮", typeof(Sprite)) as Sprite;
            }

            // The label shows how many levels one press buys. Mode 4 uses the item's maxBuyTimes.
            switch (buyTimesType)
            {
                case 1:
                    itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpTimesText")
                        .GetComponent<Text>().text = "升级*" + 1;
                    break;
                case 2:
                    itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpTimesText")
                        .GetComponent<Text>().text = "升级*" + 10;
                    break;
                case 3:
                    itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpTimesText")
                        .GetComponent<Text>().text = "升级*" + 100;
                    break;
                case 4:
                    itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpTimesText")
                        .GetComponent<Text>().text = "升级*" + itemList[itemNum - 1].maxBuyTimes;
                    break;
            }

            // This is the total price for the whole batch, not the price of a single level.
            simplifyLongNum(itemList[itemNum - 1].nowlevelUpBaijia);
            itemGameObjectList[itemNum - 1].transform.Find("ItemLevelUpBtn").transform.Find("LevelUpCoinText")
                .GetComponent<Text>().text = longNum + "";
        }
    }

    //更新全部发现业务子视图
    public void allItemViewUpdate()
    {
        // Item numbers run from 1 to Count, matching the 1-based convention of itemViewUpdate.
        for (int i = 0; i < itemGameObjectList.Count; i++)
        {
            itemViewUpdate(i + 1);
        }
    }

    #endregion

    #region //更新
    //更新单个业物品消息
    public void itemUpdate(int itemNum)
    {
        // Income grows linearly with level. For example, with startCoin 10, coinFactor 2, level 3
        // and coinMultiple 1, coin is (10 + 2 * 2) * 1 = 14. The 1f keeps the product in floating
        // point.
        itemList[itemNum - 1].coin = (itemList[itemNum - 1].startCoin +
                                      (itemList[itemNum - 1].level - 1) * 1f *
                                      itemList[itemNum - 1].coinFactor) *
                                      itemList[itemNum - 1].coinMultiple;
    }

    //更新等级升级的单个业物品消息
    public void itemLevelUpUpdate(int itemNum)
    {

        // Every mode prices level L at startLevelBaijia * baijiaFactor^L. Each mode sums that
        // price over the levels that one press will buy.
        if (buyTimesType == 1)
        {//１次
            // One level costs start * factor^level. For example, with start 100, factor 1.1 and
            // level 2, the price is 100 * 1.21 = 121.
            float baijiaFactorUpdate = 1;
            for (int i = 0; i < itemList[itemNum - 1].level; i++)
            {
                baijiaFactorUpdate *= itemList[itemNum - 1].baijiaFactor;
            }

            itemList[itemNum - 1].nowlevelUpBaijia = itemList[itemNum - 1].startLevelBaijia * 1f * baijiaFactorUpdate;
        }
        else if (buyTimesType == 2)
        {//10次
            // Ten levels are priced as the sum of factor^i for i = level through level + 9,
            // rebuilding each power from 1.
            float baijiaFactorUpdate = 0;
            for (int i = itemList[itemNum - 1].level; i < itemList[itemNum - 1].level + 10; i++)
            {
                float baijiaFactorUpdate1 = 1;
                for (int j = 0; j < i; j++)
                {
                    baijiaFactorUpdate1 *= itemList[itemNum - 1].baijiaFactor;
                }

                baijiaFactorUpdate += baijiaFactorUpdate1;
            }

            itemList[itemNum - 1].nowlevelUpBaijia = itemList[itemNum - 1].startLevelBaijia * 1f * baijiaFactorUpdate;
        }
        else if (buyTimesType == 3)
        {//100次
            float baijiaFactorAllUpdate;
            //计算最后一次升级的白家价格
            float baijiaFactorUpdateFirst = 1;
            // This mode first builds the highest term, factor^(level + 99), with level + 99
            // multiplications.
            int levelTemp = itemList[itemNum - 1].level + 100;
            for (int i = 1; i < levelTemp; i++)
            {
                baijiaFactorUpdateFirst *= itemList[itemNum - 1].baijiaFactor;
            }

            baijiaFactorAllUpdate = baijiaFactorUpdateFirst;
            //100次升级的白家价格
            for (int i = levelTemp - 1; i > itemList[itemNum - 1].level; i--)
            {
                // The loop runs 99 times, each time dividing the current term by factor and adding
                // it. This walks down to factor^level, so the total covers 100 terms, the same
                // series as the 10-level mode. For example, with factor 2, level 1 and three
                // levels instead of 100, the total would be 8 + 4 + 2 = 14.
                baijiaFactorAllUpdate = baijiaFactorAllUpdate +
                                        baijiaFactorUpdateFirst / itemList[itemNum - 1].baijiaFactor;
                baijiaFactorUpdateFirst = baijiaFactorUpdateFirst / itemList[itemNum - 1].baijiaFactor;

            }

            itemList[itemNum - 1].nowlevelUpBaijia = itemList[itemNum - 1].startLevelBaijia * 1f *
                                                     baijiaFactorAllUpdate;
        }
        else if (buyTimesType == 4)
        {//自定义次
            float baijiaFactorAllUpdate;
            //计算最后一次升级的白家价格
            float baijiaFactorUpdateFirst = 1;
            // This works the same way as the 100-level mode, with the item's maxBuyTimes as the
            // number of levels. The terms run from factor^level to factor^(level + maxBuyTimes -
            // 1).
            int levelTemp = itemList[itemNum - 1].level + itemList[itemNum - 1].maxBuyTimes;
            for (int i = 1; i < levelTemp; i++)
            {
                baijiaFactorUpdateFirst *= itemList[itemNum - 1].baijiaFactor;
            }

            baijiaFactorAllUpdate = baijiaFactorUpdateFirst;
            //自定义次升级的白家价格
            for (int i = levelTemp - 1; i > itemList[itemNum - 1].level; i--)
            {
                baijiaFactorAllUpdate = baijiaFactorAllUpdate +
                                        baijiaFactorUpdateFirst / itemList[itemNum - 1].baijiaFactor;
                baijiaFactorUpdateFirst = baijiaFactorUpdateFirst / itemList[itemNum - 1].baijiaFactor;

            }

            itemList[itemNum - 1].nowlevelUpBaijia = itemList[itemNum - 1].startLevelBaijia * 1f *
                                                     baijiaFactorAllUpdate;
        }
    }


    #endregion

    #region //点击事件

    /// <summary>
    /// 单个项目升级按钮
    /// </summary>
    /// <param name="itemNum"></param>
    public void itemLevelUpBtn(int itemNum)
    {
        // The price being compared is the one itemViewUpdate last computed for the current
        // buyTimesType. If it is not affordable, nothing changes, not even the animation.
        if (baijia < itemList[itemNum - 1].nowlevelUpBaijia)
        {
            return;
        }
        // The animation starts before the state changes. How long it runs and what it shows is
        // decided inside levelUpAnimation.
        StartCoroutine(levelUpAnimation(itemNum));
        if (buyTimesType == 1)
        {//１次
            // Each purchased level reports task 3, counts one daily level-up and then reports task
            // 2, in that order.
            meiriTaskUpdate(3);
            itemList[itemNum - 1].meiriLevelUp += 1;
            meiriTaskUpdate(2);
            // The price is deducted before the level rises, since nowlevelUpBaijia was priced from
            // the old level.
            baijiaTextUpdate(-itemList[itemNum - 1].nowlevelUpBaijia);
            itemList[itemNum - 1].level += 1;

            // The guide step fires only when the first item reaches exactly level 5 in
            // single-level mode and guide flag 1 is still unset.
            if (itemNum==1&&itemList[itemNum-1].level == 5 && !Game_JsonWrite.gameSaveInstance.game_Status.guidianceBoolArr[1])//第一个项目最开始升级
            {
                NoviceGuide.instanceNovice.SetOpengameOne(1);
            }

            // Challenges are checked right after the level change. itemViewUpdate then reprices
            // from the new level.
            itemLevelUpChallengeUpdate(itemNum);
            itemViewUpdate(itemNum);
        }
        else if (buyTimesType == 2)
        {//10次
            // In batch modes the whole batch price is deducted once up front.
            baijiaTextUpdate(-itemList[itemNum - 1].nowlevelUpBaijia);
            // Levels are then added one at a time, so daily tasks and challenges see every level
            // in between, not just the final one.
            for (int i = 0; i < 10; i++)
            {
                meiriTaskUpdate(3);
                itemList[itemNum - 1].meiriLevelUp += 1;
                meiriTaskUpdate(2);
                itemList[itemNum - 1].level += 1;
                itemLevelUpChallengeUpdate(itemNum);
            }

            itemViewUpdate(itemNum);
        }
        else if (buyTimesType == 3)
        {//100次
            baijiaTextUpdate(-itemList[itemNum - 1].nowlevelUpBaijia);
            for (int i = 0; i < 100; i++)
            {
                meiriTaskUpdate(3);
                itemList[itemNum - 1].meiriLevelUp += 1;
                meiriTaskUpdate(2);
                itemList[itemNum - 1].level += 1;
                itemLevelUpChallengeUpdate(itemNum);
            }

            itemViewUpdate(itemNum);
        }
        else if (buyTimesType == 4)
        {//自定义
            baijiaTextUpdate(-itemList[itemNum - 1].nowlevelUpBaijia);
            for (int i = 0; i < itemList[itemNum - 1].maxBuyTimes; i++)
            {
                meiriTaskUpdate(3);
                itemList[itemNum - 1].meiriLevelUp += 1;
                meiriTaskUpdate(2);
                itemList[itemNum - 1].level += 1;
                itemLevelUpChallengeUpdate(itemNum);
            }

            itemViewUpdate(itemNum);
        }
    }

    /// <summary>
    /// 单个项目解锁按钮
    /// </summary>
    /// <param name="itemNum"></param>
    public void itemUnlockBtn(int itemNum)
    {

        // For item 1 the guide advances and its pointer is hidden even if the unlock then fails
        // for lack of baijia.
        if (itemNum == 1)
        {
            NoviceGuide.instanceNovice.SetOpengameOne(0);
            NoviceGuide.instanceNovice.figerIcon2.SetActive(false);
        }

        // The amount needed to unlock is startLevelBaijia, the same value that the card displays.
        if (baijia < itemList[itemNum - 1].startLevelBaijia)
        {
            print("败家不足");
            return;
        }
        // The effect plays before the previous-item check, so it is shown even when that check
        // then returns without unlocking.
        EffectToolFuc.effectToolInstance.ShowShop_OpenNew(itemNum);
        if (itemNum > 1 && itemList[itemNum - 2].unLock == 0)
        {
            print("上一个未解锁");
            return;
        }


        // Only while baijia stage 0 is unfinished, unlocking items 1 to 5 sets that stage's
        // progress to the item number and refreshes it. Other item numbers leave the progress as
        // it is.
        if (nowBaijiaNum == 0 && baijiaList[nowBaijiaNum].nowRate < baijiaList[nowBaijiaNum].rate)
        {
            switch (itemNum)
            {
                case 1:

                    baijiaList[nowBaijiaNum].nowRate = 1;
                    baijiaUpdate();
                    break;
                case 2:
                    baijiaList[nowBaijiaNum].nowRate = 2;
                    baijiaUpdate();
                    break;
                case 3:
                    baijiaList[nowBaijiaNum].nowRate = 3;
                    baijiaUpdate();
                    break;
                case 4:
                    baijiaList[nowBaijiaNum].nowRate = 4;
                    baijiaUpdate();
                    break;
                case 5:
                    baijiaList[nowBaijiaNum].nowRate = 5;
                    baijiaUpdate();
                    break;

            }
        }

        // Unlocking spends startLevelBaijia and sets unLock to 1, the value itemViewUpdate treats
        // as unlocked.
        baijiaTextUpdate(-itemList[itemNum - 1].startLevelBaijia);
        itemList[itemNum - 1].unLock = 1;
        itemViewUpdate(itemNum);
    }

    #endregion
}
