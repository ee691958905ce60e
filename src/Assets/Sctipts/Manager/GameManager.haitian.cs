/*
 * Runs the Haitian feature of GameManager, which lets the player trade the coins earned so far for
 * renqi once coin reaches the haitianCoin threshold. intHaitianShowObj caches the panel's
 * children, and haitianUpdate then keeps the texts, icons, the open button and the cooldown
 * controls in step with coin, haitianCoin, nowHaitianCD and reHaitianCD. Either claim path,
 * sureHaitianBtn with 1 or Ads_HaitianVideo, adds renqi and then calls HaitianRealFunc. That
 * method resets coin and the investments, raises the threshold and starts the cooldown coroutine.
 * reDay restores the daily cooldown skip and other daily counters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {
    private void intHaitianShowObj() {
        // Finds every child by path under haitianPanel, so renaming or moving an object in the
        // hierarchy breaks these lookups.
        middlePanelObj = haitianPanel.transform.Find("MiddlePanel").gameObject;
        timeBgObj = middlePanelObj.transform.Find("TimeBG").gameObject;
        //关于摸鱼的显示物体
        renqiText = haitianPanel.transform.Find("InformationPanel/RenqiText").GetComponent<Text>();
        renqiAddText = haitianPanel.transform.Find("InformationPanel/RenqiAddText").GetComponent<Text>();
        // Each text below reads longNum right after a simplifyLongNum call on the value being
        // shown, so keep each call directly before the text that uses it.
        simplifyLongNum(renqi);
        renqiAddText.text = "收益加成:<color=#10B8CA>X" + longNum + "</color>";
        needCoinText = haitianPanel.transform.Find("DownPanel/NeedCoinText").GetComponent<Text>();
        needCoinText.text = "获得人气值\n<color=red>" + longNum + "</color>";
        nowCoinText = haitianPanel.transform.Find("DownPanel/NowCoinText").GetComponent<Text>();
        tempHaitianImagefalse = haitianPanel.transform.Find("DownPanel/FalseBtn").gameObject;
        haitianImagetrue = haitianPanel.transform.Find("DownPanel/SureBtn").gameObject;
        haitianAdsIcon = timeBgObj.transform.Find("ReCDBtn/AdsIcon").gameObject;
        haitianHeikaIcon = timeBgObj.transform.Find("ReCDBtn/HeikaIcon").gameObject;

        haitianPalneBlack = haitianPanel.transform.Find("BlackPanel").gameObject;
        haitianPalneAD = haitianPalneBlack.transform.Find("ADPanel").gameObject;
        haitianPalneResult = haitianPalneBlack.transform.Find("ResultPanel").gameObject;
        haitianResultRenqiText = haitianPalneResult.transform.Find("NowRenqiText").GetComponent<Text>();
        haitianResultCoinText = haitianPalneResult.transform.Find("NowCoinText").GetComponent<Text>();
        helpText = haitianPalneResult.transform.Find("HelpImg/Text").GetComponent<Text>();
        helpText.text = "强啊！海天盛筵盛况空前！赚钱速度飙升<color=red>" + longNum + "</color>倍！";

        boatObj = middlePanelObj.transform.Find("Boat").gameObject;
        haitianBoatOrigenPos = boatObj.transform.localPosition;
    }
    public void openHaitianBtn() {
        blackPanel.SetActive(true);
        haitianPanel.SetActive(true);
        haitianUpdate();//更新摸鱼窗口文字
        if (nowHaitianCD > 0) {
            timeBgObj.SetActive(true);
        } else {
            // With no cooldown running, the boat goes back to the local position cached at setup.
            boatObj.transform.localPosition = haitianBoatOrigenPos;
        }
    }
    public void closeHaitianBtn() {
        blackPanel.SetActive(false);
        haitianPanel.SetActive(false);
    }
    public void haitianUpdate() {
        // Before the first claim the threshold is fixed at one billion; afterwards HaitianRealFunc
        // sets it.
        if (firstHaitian == 0) {
            haitianCoin = 1000000000;
        }
        simplifyLongNum(renqi);
        renqiText.text = longNum;
        renqiAddText.text = "收益加成:<color=#10B8CA>X" + longNum + "</color>";
        // Once coin is above the threshold, shows the renqi to be gained with the renqi icon; e.g.
        // coin 2.5e9 and haitianCoin 1e9 show floor(2.5) = 2. Otherwise shows the coins still
        // needed with the coin icon.
        if (haitianCoin - coin < 0) {
            simplifyLongNum(System.Math.Floor(coin/haitianCoin));
            if (haitianIconObj.sprite != renqiImage) {
                haitianIconObj.sprite = renqiImage;
            }
            needCoinText.text = "获得人气值\n<color=red>" + longNum + "</color>";
        } else {
            simplifyLongNum(haitianCoin-coin);
            if (haitianIconObj.sprite != iconImag) {
                haitianIconObj.sprite = iconImag;
            }
            needCoinText.text = "还需赚取\n<color=red>" + longNum + "</color>";
        }
        simplifyLongNum(allSecCoin());
        nowCoinText.text = "当前盈利\n<color=red>"+ longNum + "/秒</color>";
        // The open button is only shown when coin reaches the threshold and no cooldown is
        // running; the activeSelf checks skip toggling when the state already matches.
        if (coin < haitianCoin || nowHaitianCD > 0) {
            if (tempHaitianImagefalse.activeSelf == false) {
                SetJubanHaitianBtn(false);
            }
        } else {
            if (haitianImagetrue.activeSelf == false) {
                SetJubanHaitianBtn(true);
            }
        }
        // No cooldown shows the boat and hides the timer. While a cooldown runs, reHaitianCD 0
        // offers a free ad skip, and any other value offers a heika skip with its cost tip.
        if (nowHaitianCD == 0) {
            boatObj.SetActive(true);
            timeBgObj.SetActive(false);
        }else if (reHaitianCD == 0) {
            if (haitianHeikaIcon.activeSelf) {
                haitianHeikaIcon.SetActive(false);
                haitianAdsIcon.SetActive(true);
                timeBgObj.transform.Find("ReCDBtn/CostTips").gameObject.SetActive(false);
            }
            
        } else {
            if (haitianHeikaIcon.activeSelf == false) {
                haitianHeikaIcon.SetActive(true);
                haitianAdsIcon.SetActive(false);
                timeBgObj.transform.Find("ReCDBtn/CostTips").gameObject.SetActive(true);
            }
        }
    }
    private void SetJubanHaitianBtn(bool showOpenBtn) {
        haitianImagetrue.SetActive(showOpenBtn);
        tempHaitianImagefalse.SetActive(!showOpenBtn);
    }
    public void SetResultHaitian() {
        haitianPalneBlack.SetActive(true);
        haitianPalneResult.SetActive(true);
    }
    /// <summary>
    /// The AD panel opens whether or not a claim is allowed; the open button is only switched on
    /// when coin meets the threshold and no cooldown runs.
    /// </summary>
    public void haitianBtn() {
        haitianPalneBlack.SetActive(true);
        haitianPalneAD.SetActive(true);
        haitianPalneResult.SetActive(false);
        if (coin < haitianCoin || nowHaitianCD > 0) {
            return;
        }
        SetJubanHaitianBtn(true);
        haitianPalneBlack.SetActive(true);
        haitianPalneAD.SetActive(true);
        haitianPalneResult.SetActive(false);
    }
    private void SetHaitianHelpText(string texts) {
        helpText.text = texts;
    }
    public void Ads_HaitianVideo() {
        // The ad reward doubles the floor part; e.g. coin 2.5e9 over haitianCoin 1e9 gives 1 + 2 *
        // 2 = 5, added to renqi and shown as 5x.
        simplifyLongNum(1 + 2 * System.Math.Floor(coin / haitianCoin));
        renqi = renqi + 1 + System.Math.Floor(coin / haitianCoin) * 2;
        SetHaitianHelpText("强啊！海天盛筵盛况空前！赚钱速度飙升" + longNum + "倍！");
        HaitianRealFunc();
    }
    /// <summary>
    /// Every button value clears the open button and calls meiriTaskUpdate(1), including the close
    /// value 0.
    /// </summary>
    public void sureHaitianBtn(int btnNum) {//0右上角X关闭，1获得,2看广告获得
        SetJubanHaitianBtn(false);
        meiriTaskUpdate(1);
        if (btnNum == 1) {
            AdsControl.instanceAdsControl.moveBoat.CompentShowHaitian(false);
            // The plain claim adds 1 + floor(coin / haitianCoin); with coin 2.5e9 and haitianCoin
            // 1e9 that is 3.
            simplifyLongNum(1+ System.Math.Floor(coin / haitianCoin));
            renqi = renqi + 1 + System.Math.Floor(coin / haitianCoin);
            SetHaitianHelpText("强啊！海天盛筵盛况空前！赚钱速度飙升"+longNum+"倍！");
            HaitianRealFunc();
        } else if (btnNum == 2) {
            bool a = AdsControl.instanceAdsControl.ShowReward(9);
        }
    }
    private void HaitianRealFunc() {
        // When baijia entry 6 or 11 is the current one, a claim moves its progress up by one,
        // capped at its rate.
        if (nowBaijiaNum == 6 && baijiaList[nowBaijiaNum].nowRate < baijiaList[nowBaijiaNum].rate) {
            baijiaList[nowBaijiaNum].nowRate += 1;
            if (baijiaList[nowBaijiaNum].nowRate > baijiaList[nowBaijiaNum].rate) {
                baijiaList[nowBaijiaNum].nowRate = baijiaList[nowBaijiaNum].rate;
            }
            baijiaUpdate();
        }
        if (nowBaijiaNum == 11 && baijiaList[nowBaijiaNum].nowRate < baijiaList[nowBaijiaNum].rate) {
            baijiaList[nowBaijiaNum].nowRate += 1;
            if (baijiaList[nowBaijiaNum].nowRate > baijiaList[nowBaijiaNum].rate) {
                baijiaList[nowBaijiaNum].nowRate = baijiaList[nowBaijiaNum].rate;
            }
            baijiaUpdate();
        }

        haitianPalneAD.SetActive(false);
        haitianPalneBlack.SetActive(false);
        if (firstHaitian == 0) {
            firstHaitian = 1;
        }
        // The new threshold is computed before coin is cleared, at 2000 times haitianAllSecCoin().
        haitianCoin = haitianAllSecCoin() * 2000;
        coin = 0;
        for(int i = 0; i < itemList.Count; i++) {
            itemList[i].investCoinMultiple = 1;
        }
        investAllItemMultiple = 1;
        for (int i = 0; i < investList.Count; i++) {
            investList[i].isInvest = 0;
            investList[i].isView = 0;
        }
        // The cooldown is set before haitianUpdate runs, so the refresh sees a running cooldown
        // and keeps the open button off.
        nowHaitianCD = haitianCD;
        allItemViewUpdate();
        investUpdate();
        haitianUpdate();
        StartCoroutine(haitianCDUpdate());//摸鱼CD更新
        simplifyLongNum(renqi);
        // These overwrite the texts haitianUpdate just wrote, and both use longNum from the
        // simplifyLongNum(renqi) call above.
        haitianResultRenqiText.text = renqiText.text = "当前人气值：" + longNum;
        haitianResultCoinText.text = nowCoinText.text = "全部收益加成:" + longNum;
    }
    public void closeADHaitianBtn() {
        haitianPalneBlack.SetActive(false);
        haitianPanel.transform.Find("BlackPanel").transform.Find("ADPanel").gameObject.SetActive(false);
    }
    public void closeHaitianResultBtn() {
        // Closing the result view shows the cooldown timer, since haitianUpdate hides it only when
        // nowHaitianCD is 0.
        timeBgObj.SetActive(true);
        blackPanel.gameObject.SetActive(false);
        haitianPalneAD.SetActive(false);
        haitianPalneResult.SetActive(false);
        haitianPanel.transform.Find("BlackPanel").gameObject.SetActive(false);
    }
    /// <summary>
    /// 六位数
    /// </summary>
    /// <param name="time"></param>
    public void haitianCDViewUpdate(int time) {
        // time is in seconds and shown as six digit images: a fixed 0, one hour digit, then two
        // digits each for minutes and seconds. E.g. 3725 gives 0 1 0 2 0 5. The hour indexes the
        // sprite array directly, so it stays one digit only while time is under 36000.
        int hour = time / 3600;
        int min = time % 3600 / 60;
        int second = time % 3600 % 60;
        haitianTimeGameObjectList[0].GetComponent<Image>().sprite = haiTianNumSpriteArr[0];
        haitianTimeGameObjectList[1].GetComponent<Image>().sprite = haiTianNumSpriteArr[hour];
        haitianTimeGameObjectList[2].GetComponent<Image>().sprite = haiTianNumSpriteArr[min / 10];
        haitianTimeGameObjectList[3].GetComponent<Image>().sprite = haiTianNumSpriteArr[min % 10];
        haitianTimeGameObjectList[4].GetComponent<Image>().sprite = haiTianNumSpriteArr[second / 10];
        haitianTimeGameObjectList[5].GetComponent<Image>().sprite = haiTianNumSpriteArr[second % 10];
        for(int i = 0; i < 6; i++) {
            // Resizes each image to its new sprite, since digit sprites may differ in size.
            haitianTimeGameObjectList[i].GetComponent<Image>().SetNativeSize();
        }
    }
    /// <summary>
    /// 每天重置内容
    /// </summary>
    public void reDay() {
        // Runs the reset when the novice guide flag is set, or when the save marks the guide as
        // done.
        if (novicGuidebool == false && !Game_JsonWrite.gameSaveInstance.game_Status.guidianceBoolArr[1]) {//以前完成过引导的存档也要每天重置
            return;
        }
        // Only the day of the month is compared, and lastReDay is updated first so the reset runs
        // once per day change.
        if (System.DateTime.Now.Day != lastReDay) {
            lastReDay = System.DateTime.Now.Day;
            reHaitianCD = 0;
            getHeikaTimes = 5;
            for (int i=0;i< meiriTaskList.Count; i++) {
                meiriTaskList[i].nowRate = 0;
                meiriTaskList[i].isGet = 0;
                meiriTaskList[i].canGet = 0;
                // Puts each daily task object back at its list index in the hierarchy.
                meiriTaskGameObjectList[i].transform.SetSiblingIndex(i);
            }
            openDakaBtn();
            firstTimeReward = 0;
            secondTimeReward = 0;
            movieTimes = 3;
            movieADTimes = 3;
        }
    }
    public void haitianCdAds() {
        reHaitianCD = 1;
        nowHaitianCD = 0;
    }
    public void returnHaitianCDBtn() {//摸鱼结束
        // The first skip of the day runs reward ad 10 and returns if ShowReward gives false. Once
        // reHaitianCD is 1, a skip costs 200 heika and does nothing when heika is below that.
        if (reHaitianCD == 0) {
            bool a = AdsControl.instanceAdsControl.ShowReward(10);
            if (a == false) {
                return;
            }
        } else {
            if (heika >= 200) {
                AdsControl.instanceAdsControl.moveBoat.MoveStartBoat();
                heikaTextUpdate(-200);
                nowHaitianCD = 0;
            } else {
                return;
            }
        } 
        haitianUpdate();
    }
}
