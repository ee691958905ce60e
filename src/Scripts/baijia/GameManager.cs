/*
 * Drives several popup panels of a partial GameManager: a twice-daily check-in reward with a daily
 * task list, a sequential challenge chain, and a movie-shooting minigame with limited daily
 * attempts. In each area, button handlers change shared counters (firstTimeReward,
 * secondTimeReward, meiriTaskList, nowBaijiaNum, movieTimes, movieADTimes, movieType) and then
 * call a refresh method. The refresh method rebuilds the UI from that state by finding children by
 * name and loading sprites from Resources. The check-in claim handlers hide the badge on DakaBtn
 * before refreshing, so the refresh relights it while anything is still claimable. Rewards go out
 * through heikaTextUpdate, coinTextUpdate and RoomBuild.roomInstance.AddBuildCard, and ad-gated
 * actions go through AdsControl.instanceAdsControl.ShowReward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using DG.Tweening;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Rebuilds the check-in panel from the local clock and the claim flags. The day splits into
    /// four windows: 7–13 is the midday slot (firstTimeReward) and 17–23 is the evening slot
    /// (secondTimeReward). In 0–6 and 14–16 the panel previews the next slot with a closed box and
    /// a greyed button. This method only ever turns the DakaBtn badge on, so callers that want it
    /// off hide it before calling here.
    /// </summary>
    public void dakaViewUpdate(){
        // While the midday reward is unclaimed, the box shows open and the claim button is active.
        // Once it is claimed, the panel switches to previewing the evening slot.
        if(System.DateTime.Now.Hour >= 7 && System.DateTime.Now.Hour < 14){
            if(firstTimeReward == 0){
                topBtnPanel.transform.Find("DakaBtn").transform.Find("Image").gameObject.SetActive(true);
                dakaPanel.transform.Find("MiddlePanel").transform.Find("BoxImg").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡宝箱开",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TitleText").GetComponent<Text>().text = "午间登录";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TimeText").GetComponent<Text>().text = "7:00-14:00";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡登录领取",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "领取";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Image").GetComponent<Image>().gameObject.SetActive(true);
            }else{
                dakaPanel.transform.Find("MiddlePanel").transform.Find("BoxImg").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡宝箱关",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TitleText").GetComponent<Text>().text = "晚间登录";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TimeText").GetComponent<Text>().text = "17:00-24:00";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡登录领取灰",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "未到时间";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Image").GetComponent<Image>().gameObject.SetActive(false);
            }
        }else if(System.DateTime.Now.Hour >= 17 && System.DateTime.Now.Hour <= 24){
            if(secondTimeReward == 0){
                topBtnPanel.transform.Find("DakaBtn").transform.Find("Image").gameObject.SetActive(true);
                dakaPanel.transform.Find("MiddlePanel").transform.Find("BoxImg").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡宝箱开",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TitleText").GetComponent<Text>().text = "晚间登录";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TimeText").GetComponent<Text>().text = "17:00-24:00";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡登录领取",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "领取";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Image").GetComponent<Image>().gameObject.SetActive(true);
            }else{
                dakaPanel.transform.Find("MiddlePanel").transform.Find("BoxImg").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡宝箱关",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TitleText").GetComponent<Text>().text = "午间登录";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TimeText").GetComponent<Text>().text = "7:00-14:00";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡登录领取灰",typeof(Sprite))as Sprite;
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "未到时间";
                dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Image").GetComponent<Image>().gameObject.SetActive(false);
            }
        }else if(System.DateTime.Now.Hour >= 0 && System.DateTime.Now.Hour < 7){
            dakaPanel.transform.Find("MiddlePanel").transform.Find("BoxImg").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡宝箱关",typeof(Sprite))as Sprite;
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TitleText").GetComponent<Text>().text = "午间登录";
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TimeText").GetComponent<Text>().text = "7:00-14:00";
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡登录领取灰",typeof(Sprite))as Sprite;
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "未到时间";
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Image").GetComponent<Image>().gameObject.SetActive(false);
        }else if(System.DateTime.Now.Hour >= 14 && System.DateTime.Now.Hour < 17){
            dakaPanel.transform.Find("MiddlePanel").transform.Find("BoxImg").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡宝箱关",typeof(Sprite))as Sprite;
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TitleText").GetComponent<Text>().text = "晚间登录";
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("TimeText").GetComponent<Text>().text = "17:00-24:00";
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡登录领取灰",typeof(Sprite))as Sprite;
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "未到时间";
            dakaPanel.transform.Find("MiddlePanel").transform.Find("DakaImg").transform.Find("GetBtn").transform.Find("Image").GetComponent<Image>().gameObject.SetActive(false);
        }
        // Each task in meiriTaskList is paired by index with a row in meiriTaskGameObjectList, so
        // both lists must have the same length and order. The icon file is the 1-based index, e.g.
        // the task at index 0 loads icon "1".
        for (int i = 0; i < meiriTaskList.Count; i++) {
            // canGet 0 means the target is not reached yet: progress is shown with a grey button
            // and no dark overlay.
            if(meiriTaskList[i].canGet == 0){
                meiriTaskGameObjectList[i].transform.Find("TaskImg").transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/任务图标/"+(i + 1),typeof(Sprite))as Sprite;
                meiriTaskGameObjectList[i].transform.Find("TaskName").GetComponent<Text>().text = meiriTaskList[i].name;
                // Multiplying by 1f makes the bar a fraction, e.g. 3 of 5 fills 0.6 instead of
                // truncating to 0.
                meiriTaskGameObjectList[i].transform.Find("TaskRateBG").transform.Find("TaskRateImg").GetComponent<Image>().fillAmount = meiriTaskList[i].nowRate * 1f/meiriTaskList[i].needRate;
                meiriTaskGameObjectList[i].transform.Find("TaskRateBG").transform.Find("TaskRateText").GetComponent<Text>().text = meiriTaskList[i].nowRate + "/" + meiriTaskList[i].needRate;
                meiriTaskGameObjectList[i].transform.Find("HeikaText").GetComponent<Text>().text = "X" + meiriTaskList[i].heika;
                meiriTaskGameObjectList[i].transform.Find("XukeText").GetComponent<Text>().text = "X" + meiriTaskList[i].xuke;
                meiriTaskGameObjectList[i].transform.Find("BlackImg").gameObject.SetActive(false);
                meiriTaskGameObjectList[i].transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡任务按钮灰",typeof(Sprite))as Sprite;
                meiriTaskGameObjectList[i].transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "领取";
            }else{
                // A task that is reached but unclaimed lights the badge, gets the bright button,
                // and moves to sibling index 0 so it appears first in the list.
                if(meiriTaskList[i].isGet == 0){
                    topBtnPanel.transform.Find("DakaBtn").transform.Find("Image").gameObject.SetActive(true);
                    meiriTaskGameObjectList[i].transform.Find("TaskImg").transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/任务图标/"+(i + 1),typeof(Sprite))as Sprite;
                    meiriTaskGameObjectList[i].transform.Find("TaskName").GetComponent<Text>().text = meiriTaskList[i].name;
                    meiriTaskGameObjectList[i].transform.Find("TaskRateBG").transform.Find("TaskRateImg").GetComponent<Image>().fillAmount = meiriTaskList[i].nowRate * 1f/meiriTaskList[i].needRate;
                    meiriTaskGameObjectList[i].transform.Find("TaskRateBG").transform.Find("TaskRateText").GetComponent<Text>().text = meiriTaskList[i].nowRate + "/" + meiriTaskList[i].needRate;
                    meiriTaskGameObjectList[i].transform.Find("HeikaText").GetComponent<Text>().text = "X" + meiriTaskList[i].heika;
                    meiriTaskGameObjectList[i].transform.Find("XukeText").GetComponent<Text>().text = "X" + meiriTaskList[i].xuke;
                    meiriTaskGameObjectList[i].transform.Find("BlackImg").gameObject.SetActive(false);
                    meiriTaskGameObjectList[i].transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡任务按钮",typeof(Sprite))as Sprite;
                    meiriTaskGameObjectList[i].transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "领取";
                    meiriTaskGameObjectList[i].transform.SetSiblingIndex(0);
                }else{
                    meiriTaskGameObjectList[i].transform.Find("TaskImg").transform.Find("Image").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/任务图标/"+(i + 1),typeof(Sprite))as Sprite;
                    meiriTaskGameObjectList[i].transform.Find("TaskName").GetComponent<Text>().text = meiriTaskList[i].name;
                    meiriTaskGameObjectList[i].transform.Find("TaskRateBG").transform.Find("TaskRateImg").GetComponent<Image>().fillAmount = meiriTaskList[i].nowRate * 1f/meiriTaskList[i].needRate;
                    meiriTaskGameObjectList[i].transform.Find("TaskRateBG").transform.Find("TaskRateText").GetComponent<Text>().text = meiriTaskList[i].nowRate + "/" + meiriTaskList[i].needRate;
                    meiriTaskGameObjectList[i].transform.Find("HeikaText").GetComponent<Text>().text = "X" + meiriTaskList[i].heika;
                    meiriTaskGameObjectList[i].transform.Find("XukeText").GetComponent<Text>().text = "X" + meiriTaskList[i].xuke;
                    meiriTaskGameObjectList[i].transform.Find("BlackImg").gameObject.SetActive(true);
                    meiriTaskGameObjectList[i].transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/打卡/打卡任务按钮灰",typeof(Sprite))as Sprite;
                    meiriTaskGameObjectList[i].transform.Find("GetBtn").transform.Find("Text").GetComponent<Text>().text = "已领取";
                    meiriTaskGameObjectList[i].transform.SetSiblingIndex(meiriTaskGameObjectList.Count - 1);
                }
            }
        }
    }
    /// <summary>
    /// meiriNum is the 1-based task number. Task 2 is tracked as a maximum: its progress is raised
    /// to the highest meiriLevelUp found in itemList and is never lowered. Every other task gains
    /// one step per call until it reaches needRate.
    /// </summary>
    public void meiriTaskUpdate(int meiriNum){
        if(meiriNum == 2){ //升技能 meiriLevelUp当日最大值
            for (int i = 0; i < itemList.Count; i++) {
                if(itemList[i].meiriLevelUp > meiriTaskList[1].nowRate){
                    meiriTaskList[1].nowRate = itemList[i].meiriLevelUp;
                }
            }
        }else if(meiriTaskList[meiriNum - 1].nowRate < meiriTaskList[meiriNum - 1].needRate){
            meiriTaskList[meiriNum - 1].nowRate ++;
        }
        // Clamps every task to its target and marks it claimable the first time it gets there.
        // canGet is never reset here, so a task stays claimable until it is claimed. Example:
        // needRate 5 and a meiriLevelUp of 7 give nowRate 5 and canGet 1.
        for (int i = 0; i < meiriTaskList.Count; i++) {
            if(meiriTaskList[i].nowRate > meiriTaskList[i].needRate){
                meiriTaskList[i].nowRate = meiriTaskList[i].needRate;
            }
            if(meiriTaskList[i].nowRate == meiriTaskList[i].needRate && meiriTaskList[i].canGet == 0){
                meiriTaskList[i].canGet = 1;
            }
        }
        dakaViewUpdate();
    }
    /// <summary>
    /// btnNum is the 1-based task number. The reward is paid only when the task is claimable and
    /// not yet claimed; otherwise the call just clears the badge and refreshes the view.
    /// </summary>
    public void getMeiriBtn(int btnNum){
        if(meiriTaskList[btnNum - 1].isGet == 0 && meiriTaskList[btnNum - 1].canGet == 1){
            heikaTextUpdate(meiriTaskList[btnNum - 1].heika);
            // xuke is cast to int before being passed as the card count.
            RoomBuild.roomInstance.AddBuildCard((int)meiriTaskList[btnNum - 1].xuke);
            meiriTaskList[btnNum - 1].isGet = 1;
            // Sibling index 7 pushes the claimed row toward the bottom of its parent.
            meiriTaskGameObjectList[btnNum - 1].transform.SetSiblingIndex(7);
        }
        // The badge is cleared first so that dakaViewUpdate relights it only if another slot or
        // task is still claimable.
        topBtnPanel.transform.Find("DakaBtn").transform.Find("Image").gameObject.SetActive(false);
        dakaViewUpdate();
    }
    /// <summary>
    /// Hours 7–13 and 17–23 match the claim windows used by dakaViewUpdate. A slot pays out only if
    /// its flag is 0 and the rewarded ad call returns true.
    /// </summary>
    public void getDakaBtn(){
        bool adBool = false;
        if(System.DateTime.Now.Hour >= 7 && System.DateTime.Now.Hour <= 13){
            if(firstTimeReward == 0){
                adBool = AdsControl.instanceAdsControl.ShowReward(2);
                // A false result from ShowReward returns before the flag is set, so the slot stays
                // claimable and the badge is left as it was.
                if(adBool == false){
                    return;
                }
                firstTimeReward = 1;
                heikaTextUpdate(10);
                // The coin reward is 600 times allSecCoin(), e.g. a value of 5 pays 3000.
                coinTextUpdate(allSecCoin() * 60 * 10);
            }
        }else if(System.DateTime.Now.Hour >= 17 && System.DateTime.Now.Hour <= 23){
            if(secondTimeReward == 0){
                adBool = AdsControl.instanceAdsControl.ShowReward(2);
                if(adBool == false){
                    return;
                }
                secondTimeReward = 1;
                heikaTextUpdate(10);
                coinTextUpdate(allSecCoin() * 60 * 10);
            }
        }
        // Outside the windows, or when the slot is already claimed, this still clears the badge
        // and refreshes, which relights it for any claimable daily task.
        topBtnPanel.transform.Find("DakaBtn").transform.Find("Image").gameObject.SetActive(false);
        dakaViewUpdate();
    }

    //败家
    public void openBaijiaBtn(){
        // Shows the dimming backdrop together with the challenge panel, then fills the panel from
        // the current challenge.
        blackPanel.SetActive(true);
        baijiaPanel.SetActive(true);
        baijiaUpdate();
    }
    public void closeBaijiaBtn(){
        blackPanel.SetActive(false);
        baijiaPanel.SetActive(false);
    }
    /// <summary>
    /// nowBaijiaNum indexes the current challenge in baijiaList. When it equals the count, every
    /// challenge is finished and the panel keeps its previous contents.
    /// </summary>
    public void baijiaUpdate(){
        if(nowBaijiaNum == baijiaList.Count){
            print("全部挑战");
        }else{
            baijiaPanel.transform.Find("MiddlePanel").transform.Find("BaijiaImg").GetComponent<Image>().sprite = Resources.Load("Textures/败家之路/" + baijiaList[nowBaijiaNum].ID,typeof(Sprite))as Sprite;
            baijiaPanel.transform.Find("MiddlePanel").transform.Find("BaijiaTitleBG").transform.Find("BaijiaTitleText").GetComponent<Text>().text = baijiaList[nowBaijiaNum].name;
            baijiaPanel.transform.Find("MiddlePanel").transform.Find("BaijiaText").GetComponent<Text>().text = baijiaList[nowBaijiaNum].information;
            baijiaPanel.transform.Find("MiddlePanel").transform.Find("BaijiaFillImgBG").transform.Find("BaijiaFillImg").GetComponent<Image>().fillAmount = (float)(baijiaList[nowBaijiaNum].nowRate/baijiaList[nowBaijiaNum].rate);
            baijiaPanel.transform.Find("MiddlePanel").transform.Find("BaijiaFillImgBG").transform.Find("Text").GetComponent<Text>().text = baijiaList[nowBaijiaNum].nowRate + "/" + baijiaList[nowBaijiaNum].rate;

            print(baijiaList[2].nowRate);

            // While the challenge is incomplete the claim button is grey. Once it is complete,
            // BaijiaBtn slides to x = -350 over 1.5 seconds, keeping its y, and its Breath
            // animation is swapped for Cycle; getBaijiaBtn reverses both.
            if(baijiaList[nowBaijiaNum].nowRate < baijiaList[nowBaijiaNum].rate){
                baijiaPanel.transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/败家之路/按钮灰",typeof(Sprite))as Sprite;
            }else{
                canvas.transform.Find("BaijiaBtn").DOLocalMove(new Vector3(-350f,canvas.transform.Find("BaijiaBtn").localPosition.y,0),1.5f,false);
                baijiaPanel.transform.Find("GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/败家之路/按钮",typeof(Sprite))as Sprite;
                canvas.transform.Find("BaijiaBtn").transform.Find("Both").GetComponent<Breath>().enabled = false;
                canvas.transform.Find("BaijiaBtn").transform.Find("Both").transform.Find("cycle").GetComponent<Cycle>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Pays out only when progress equals the target exactly and the challenge is unclaimed. It
    /// then grants 10 heika, advances to the next challenge, slides BaijiaBtn back to x = -590 and
    /// restores Breath, then refreshes.
    /// </summary>
    public void getBaijiaBtn(){
        if(baijiaList[nowBaijiaNum].rate == baijiaList[nowBaijiaNum].nowRate && baijiaList[nowBaijiaNum].isGet == 0){
            baijiaList[nowBaijiaNum].isGet = 1;
            heikaTextUpdate(10);
            // After the last challenge is claimed, nowBaijiaNum reaches baijiaList.Count, which
            // baijiaUpdate treats as all done.
            if(nowBaijiaNum < baijiaList.Count){
                nowBaijiaNum ++;
            }
            canvas.transform.Find("BaijiaBtn").DOLocalMove(new Vector3(-590f,canvas.transform.Find("BaijiaBtn").localPosition.y,0),1.5f,false);
            canvas.transform.Find("BaijiaBtn").transform.Find("Both").GetComponent<Breath>().enabled = true;
            canvas.transform.Find("BaijiaBtn").transform.Find("Both").transform.Find("cycle").GetComponent<Cycle>().enabled = false;
            baijiaUpdate();
        }
    }

    //拍电影
    public void openGameBtn(){
        // Opens the dimming backdrop with the game panel and refreshes the attempt counter text.
        blackPanel.SetActive(true);
        gamePanel.SetActive(true);
        gamePanelUpdate();
    }
    public void closeGameBtn(){
        blackPanel.SetActive(false);
        gamePanel.SetActive(false);
    }
    /// <summary>
    /// The label shows, in order of priority, free attempts left, then ad-granted attempts left,
    /// then exhausted. If either counter is negative, no branch matches and the label keeps its
    /// previous text.
    /// </summary>
    public void gamePanelUpdate()
    {
        if(movieTimes > 0)
        {
            gamePanel.transform.Find("StartMovieBG").transform.Find("Text").GetComponent<Text>().text = "今日剩余  " + movieTimes + "次";
        }
        else  if(movieTimes == 0 && movieADTimes > 0)
        {
            // The label shows movieADTimes against a fixed total of 3.
            gamePanel.transform.Find("StartMovieBG").transform.Find("Text").GetComponent<Text>().text = "广告获得1次(" + movieADTimes + "/3";
        }
        else if(movieTimes == 0 && movieADTimes == 0)
        {
            gamePanel.transform.Find("StartMovieBG").transform.Find("Text").GetComponent<Text>().text = "广告次数已用完";
        }
    }
    /// <summary>
    /// A free attempt is spent before the movie panel opens. With no free attempts but ads left, it
    /// only requests rewarded ad 11 and leaves the counters as they are; WatchMovie and adMovieBtn
    /// perform the exchange of an ad attempt for a play.
    /// </summary>
    public void openMovieBtn(){
        if(movieTimes > 0){
            movieTimes--;
            moviePanel.SetActive(true);
            selectMovieUpdate();
            gamePanelUpdate();
        }else if(movieADTimes > 0 && movieTimes == 0){
            AdsControl.instanceAdsControl.ShowReward(11);
        }
    }
    /// <summary>
    /// Converts one ad attempt into one free attempt with no checks, so callers must make sure
    /// movieADTimes is above zero. adMovieBtn is the guarded form of the same exchange.
    /// </summary>
    public void WatchMovie()
    {
        movieTimes ++;
        movieADTimes --;
        gamePanelUpdate();
    }
    public void adMovieBtn()
    {
        if(movieADTimes > 0 && movieTimes == 0)
        {
            movieTimes ++;
            movieADTimes --;
            gamePanelUpdate();
        }
    }
    /// <summary>
    /// simplifyLongNum writes its result into the shared longNum field, which the next line reads,
    /// so the two calls must stay in this order. Each star's fee scales with allSecCoin(), rows
    /// match movieStarList by index, and each sprite is loaded by the star's name.
    /// </summary>
    public void selectMovieUpdate(){
        for (int i = 0;i < movieStarList.Count;i++){
            simplifyLongNum(allSecCoin() * movieStarList[i].money);
            movieStarGameObjectList[i].transform.Find("MoneyText").GetComponent<Text>().text = longNum;
            movieStarGameObjectList[i].transform.Find("NameText").GetComponent<Text>().text = movieStarList[i].name;
            movieStarGameObjectList[i].GetComponent<Image>().sprite = Resources.Load("Textures/拍电影/" + movieStarList[i].name, typeof(Sprite)) as Sprite;


        }
        // movieType is expected to be 1–3. Any other value leaves the genre and help text
        // unchanged, while the sprite path still uses the number.
        switch(movieType){
            case 1:
                selectMovieImg.transform.Find("Text").GetComponent<Text>().text = "喜剧";
                break;
            case 2:
                selectMovieImg.transform.Find("Text").GetComponent<Text>().text = "动作";
                break;
            case 3:
                selectMovieImg.transform.Find("Text").GetComponent<Text>().text = "爱情";
                break;
        }
        selectMovieImg.GetComponent<Image>().sprite = Resources.Load("Textures/拍电影/电影" + movieType, typeof(Sprite)) as Sprite;
        if(movieType == 1){
            selectMovieImg.transform.Find("MovieName").transform.Find("helpText").GetComponent<Text>().text = "花光十个亿";
        }else if(movieType == 2){
            selectMovieImg.transform.Find("MovieName").transform.Find("helpText").GetComponent<Text>().text = "败家者联盟";
        }else if(movieType == 3){
            selectMovieImg.transform.Find("MovieName").transform.Find("helpText").GetComponent<Text>().text = "海上偷情记";
        }
    }
    /// <summary>
    /// Cycles movieType 1 → 2 → 3 → 1 and then redraws the selection.
    /// </summary>
    public void changeMovieTypeBtn(){
        if(movieType == 3){
            movieType = 1;
        }else{
            movieType ++;
        }
        selectMovieUpdate();
    }
}
