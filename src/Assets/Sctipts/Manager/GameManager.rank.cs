/*
 * Drives the lobby's leaderboard, player-profile and check-in popups by writing GameManager's
 * shared fields (rankList, playerRank, playerName, allCoin, headImgNum, titleList) into UI objects
 * found by child path. rankUpdate copies the player's coins into the list, sorts it by coins and
 * renumbers it; rankViewUpdate then draws each row and hides rows more than two places above the
 * player. rankMoreBtn opens or toggles one detail panel under the list, tracked by
 * nowRankInformationNum, and getBtn claims that entry's loot. Formatted numbers are read from
 * longNum right after each simplifyLongNum call, so those two steps must stay paired.
 */
using UnityEngine;
using UnityEngine.UI;

//主界面排行玩家信息
public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// 排行榜开关按钮
    /// </summary>
    public void openRankBtn() {
        // The dim background and the panel open together, and the list is re-sorted and redrawn on
        // every open, so it reflects current coins.
        blackPanel.SetActive(true);
        rankPanel.SetActive(true);
        rankViewUpdate();
    }
    public void closeRankBtn() {
        blackPanel.SetActive(false);
        rankPanel.SetActive(false);
    }
    /// <summary>
    /// 显示排行榜
    /// </summary>
    public void rankViewUpdate() {//刷新排行榜玩家信息
        // Sorting first matters: every check below compares the 1-based rank in num with
        // playerRank, which rankUpdate recomputes.
        rankUpdate();
        for (int i = 0; i < rankList.Count; i++) {
            // Each row starts with its detail button shown, and the player's own row turns it off
            // again just below.
            rankGameObjectList[i].transform.Find("MoreBtn").gameObject.SetActive(true);
            if (rankList[i].num == playerRank) {//更新玩家头像信息
                rankGameObjectList[i].transform.Find("MoreBtn").gameObject.SetActive(false);
                rankGameObjectList[i].transform.Find("HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/主界面/大厅头像"+ headImgNum, typeof(Sprite)) as Sprite;
                rankList[i].name = playerName;
                rankGameObjectList[i].transform.Find("NameText").GetComponent<Text>().text = playerName;
                simplifyLongNum(rankList[i].coin);
                rankGameObjectList[i].transform.Find("CoinText").GetComponent<Text>().text = longNum;
            }
            // The marker on the detail button appears only for entries ranked below the player
            // whose loot is still unclaimed (isGet 0).
            if (rankList[i].num > playerRank && rankList[i].isGet == 0) {
                rankGameObjectList[i].transform.Find("MoreBtn/Image").gameObject.SetActive(true);
            } else {
                rankGameObjectList[i].transform.Find("MoreBtn/Image").gameObject.SetActive(false);
            }
            // Only rows from the fourth on get a numeric rank label; the first three keep whatever
            // their row objects already show.
            if(i > 2) {
                rankGameObjectList[i].transform.Find("RankText").GetComponent<Text>().text = (i+1).ToString();
            }
            // Entries are revealed from two places above the player downward. With playerRank 10,
            // i+1 > 7 reveals ranks 8 and up, while ranks 1 to 7 show "???" and the locked avatar.
            if (i+1 > (playerRank - 3)) {
                // The player's row keeps the name and coins written above and only refreshes the
                // avatar.
                if (rankList[i].num == playerRank) {//更新玩家头像信息
                    rankGameObjectList[i].transform.Find("HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/主界面/大厅头像" + headImgNum, typeof(Sprite)) as Sprite;
                } else {
                    rankGameObjectList[i].transform.Find("NameText").GetComponent<Text>().text = rankList[i].name;
                    simplifyLongNum(rankList[i].coin);
                    rankGameObjectList[i].transform.Find("CoinText").GetComponent<Text>().text = longNum;
                    rankGameObjectList[i].transform.Find("HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/排行榜/头像/" + rankList[i].itemNum, typeof(Sprite)) as Sprite;
                }
                
            } else {
                rankGameObjectList[i].transform.Find("NameText").GetComponent<Text>().text = "???";
                rankGameObjectList[i].transform.Find("CoinText").GetComponent<Text>().text = "???";
                rankGameObjectList[i].transform.Find("HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/排行榜/头像/" + "weijiesuo", typeof(Sprite)) as Sprite;
            }
        }
    }
    public void rankUpdate() {//更新排行榜玩家数据并排序
        for (int i = 0; i < rankList.Count; i++) {
            // The player's entry is matched by display name here but by itemName "player" when
            // ranks are assigned below.
            if (rankList[i].name == playerName) {
                rankList[i].coin = allCoin;
                simplifyLongNum(allCoin);
                rankGameObjectList[i].transform.Find("CoinText").GetComponent<Text>().text = longNum;
            }
        }
        Rank temp;
        // Bubble sort with descending coins; strict less-than means equal coins never swap, so
        // ties keep their previous order.
        for (int i = 0; i < rankList.Count - 1; i++)  // 外层循环控制排序趟数
        {
            for (int j = 0; j < rankList.Count - 1 - i; j++)  // 内层循环控制每一趟排序多少次
            {
                if (rankList[j].coin < rankList[j + 1].coin)  // 前面的值小于后面的值则交换
                {
                    temp = rankList[j];
                    rankList[j] = rankList[j + 1];
                    rankList[j + 1] = temp;
                }
            }
        }
        for (int i = 0; i < rankList.Count; i++) {
            // Ranks are 1-based positions after sorting, which is why other methods index rankList
            // with a rank minus one.
            rankList[i].num = i + 1;
            if (rankList[i].itemName == "player") {
                playerRank = i + 1;
                topPanel.transform.Find("RankImg/Text").GetComponent<Text>().text = string.Empty + playerRank + string.Empty;
            }
        }
        // The fixed summary strip at the bottom of the rank panel shows the player's own rank,
        // coins and name.
        rankPanel.transform.Find("PlayerBG/NumText").GetComponent<Text>().text = playerRank.ToString();
        simplifyLongNum(allCoin);
        rankPanel.transform.Find("PlayerBG/CoinText").GetComponent<Text>().text = longNum;
        rankPanel.transform.Find("PlayerBG/NameText").GetComponent<Text>().text = playerName;
    }
    /// <summary>
    /// 更多按钮
    /// </summary>
    /// <param name="btnNum"></param>
    public void rankMoreBtn(int btnNum) {
        // btnNum is a 1-based rank, accepted only for revealed entries other than the player (same
        // rule as the row reveal). nowRankInformationNum 0 means no detail panel is open.
        if (btnNum > playerRank-3 && btnNum != playerRank) {
            if (nowRankInformationNum != 0) {
                if (nowRankInformationNum != btnNum) {
                    Destroy(rankPanel.transform.Find("MiddlePanel").transform.Find("RankPanel").transform.GetChild(nowRankInformationNum).gameObject);
                } else if (nowRankInformationNum == btnNum) {
                    Destroy(rankPanel.transform.Find("MiddlePanel").transform.Find("RankPanel").transform.GetChild(nowRankInformationNum).gameObject);
                    nowRankInformationNum = 0;
                    return;
                }
            }
            GameObject temp = Instantiate(rankInformationImgPrefab);
            temp.transform.SetParent(rankPanel.transform.Find("MiddlePanel").transform.Find("RankPanel"));
            temp.transform.localPosition = new Vector3(0, 0, 0);
            temp.transform.localScale = new Vector3(1, 1, 1);
            // The panel is inserted as a sibling at index btnNum, so it sits after that many rows.
            // When the old panel was above, Destroy only takes effect at the end of the frame, so
            // it still holds an index and the new panel goes one further, at btnNum+1.
            if (btnNum < nowRankInformationNum || nowRankInformationNum == 0) {
                temp.transform.SetSiblingIndex(btnNum);
            }else if(btnNum>nowRankInformationNum && nowRankInformationNum != 0) {
                temp.transform.SetSiblingIndex(btnNum+1);
            }
            nowRankInformationNum = btnNum;
            temp.transform.Find("GoodImgBG/GetBtn").GetComponent<Button>().onClick.AddListener(getBtn);
            // The panel is filled from the entry at rank nowRankInformationNum, which is list
            // index nowRankInformationNum - 1.
            temp.transform.Find("GoodImgBG/GoodImg").GetComponent<Image>().sprite = Resources.Load("Textures/排行榜/战利品/" + rankList[nowRankInformationNum - 1].itemNum, typeof(Sprite)) as Sprite;
            temp.transform.Find("GoodImgBG/HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/排行榜/头像/" + "touxiang-" + rankList[nowRankInformationNum - 1].itemNum, typeof(Sprite)) as Sprite;
            temp.transform.Find("GoodImgBG/HeadImg/SayImgBG/Text").GetComponent<Text>().text = rankList[nowRankInformationNum - 1].say;
            temp.transform.Find("GoodImgBG/GoodNameBG/Text").GetComponent<Text>().text = rankList[nowRankInformationNum - 1].itemName;
            temp.transform.Find("GoodImgBG/GoodText").GetComponent<Text>().text = rankList[nowRankInformationNum - 1].itemSay;
            // The claimed mark is visible once the loot has been taken (isGet 1).
            if (rankList[nowRankInformationNum - 1].isGet == 0) {
                temp.transform.Find("GoodImgBG/GetBtn/GetImg").gameObject.SetActive(false);
            }else {
                temp.transform.Find("GoodImgBG/GetBtn/GetImg").gameObject.SetActive(true);
            }
            // The button is greyed when the loot is already claimed or the entry ranks above the
            // player. Only unclaimed entries ranked below the player get the active button.
            if (rankList[nowRankInformationNum - 1].isGet == 1 || rankList[nowRankInformationNum - 1].num < playerRank) {
                temp.transform.Find("GoodImgBG/GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/投资/投资按钮灰", typeof(Sprite)) as Sprite;
            } else {
                temp.transform.Find("GoodImgBG/GetBtn").GetComponent<Image>().sprite = Resources.Load("Textures/排行榜/排行榜领取按钮", typeof(Sprite)) as Sprite;
            }
        } else {
            return;
        }
    }
    /// <summary>
    /// 领取战利品商品按钮
    /// </summary>
    public void getBtn() {
        // The claim goes through under the same conditions that give the active button. Otherwise
        // the click only triggers the refresh below.
        if (rankList[nowRankInformationNum - 1].isGet == 0 && rankList[nowRankInformationNum - 1].num > playerRank) {
            rankList[nowRankInformationNum - 1].isGet = 1;
            // The open detail panel is looked up at child index nowRankInformationNum, and its
            // claimed mark is turned on directly.
            rankPanel.transform.Find("MiddlePanel").transform.Find("RankPanel").GetChild(nowRankInformationNum).transform.Find("GoodImgBG").transform.Find("GetBtn").transform.Find("GetImg").gameObject.SetActive(true);
        }
        // Redrawing hides the unclaimed marker on that entry's detail button, since isGet is now
        // 1.
        rankViewUpdate();
    }

    public void openPlayerBtn() {
        playerPanelUpdate();
        blackPanel.SetActive(true);
        playerPanel.SetActive(true);
        // The plain name label is shown and the name input is hidden, so the panel always opens in
        // display mode.
        playerPanel.transform.Find("NameImg/Text").gameObject.SetActive(true);
        playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").gameObject.SetActive(false);
    }
    public void closePlayerBtn() {
        blackPanel.SetActive(false);
        playerPanel.SetActive(false);
    }
    /// <summary>
    /// 个人信息更新
    /// </summary>
    public void playerPanelUpdate() {
        // Resetting isChangeName here means the next press of the rename button opens the input
        // again instead of committing.
        isChangeName = 0;
        simplifyLongNum(allCoin);
        playerPanel.transform.Find("InformationImg/CoinText/Text").GetComponent<Text>().text = longNum;
        playerPanel.transform.Find("InformationImg/HaitianText/Text").GetComponent<Text>().text = haitianNum.ToString();
        playerPanel.transform.Find("InformationImg/RankText/Text").GetComponent<Text>().text = playerRank.ToString();
        playerPanel.transform.Find("NameImg/Text").GetComponent<Text>().text = playerName;
        playerTitleViewUpdate();
        playerTitleUpdate();
    }
    /// <summary>
    /// maxNum ends as the last title in list order whose coin threshold allCoin meets, and defaults
    /// to index 0. With thresholds 0, 1000, 5000 and 3000 coins it becomes 1.
    /// </summary>
    public void playerTitleUpdate() {
        int maxNum = 0;
        for (int i = 0; i < titleList.Count; i++) {
            titleGameObjectList[i].transform.Find("NowImg").gameObject.SetActive(false);
            if (allCoin >= titleList[i].coin) {
                maxNum = i;
                playerTitleViewUpdate();
            }
        }
        // The title-reached popup fires only when a title beyond the first is reached and the top
        // bar does not already show it, so repeated refreshes do not announce the same title
        // again.
        if (maxNum > 0 && titleList[maxNum].title != topPanel.transform.Find("TitleImg/Text").GetComponent<Text>().text.ToString()) {
            simplifyLongNum(titleList[maxNum].coin);
            canvas.transform.Find("UpTitle").transform.GetComponent<UpTitle>().ReachTitle(titleList[maxNum].title, longNum);
        }
        // NowImg was cleared on every row in the loop, so exactly this one row ends up marked.
        titleGameObjectList[maxNum].transform.Find("NowImg").gameObject.SetActive(true);
        topPanel.transform.Find("TitleImg/Text").GetComponent<Text>().text = titleList[maxNum].title;
    }
    public void playerTitleViewUpdate() {
        for (int i = 0; i < titleList.Count; i++) {
            titleGameObjectList[i].transform.Find("TitleNameText").GetComponent<Text>().text = titleList[i].title;
            simplifyLongNum(titleList[i].coin);
            titleGameObjectList[i].transform.Find("CoinText").GetComponent<Text>().text = longNum;
        }
    }
    public void changeNameBtn() {//修改名字
        // The button toggles between two states: first press opens an empty input, second press
        // commits and closes it.
        if (isChangeName == 0) {
            isChangeName = 1;
            playerPanel.transform.Find("ChangeNamePanel").gameObject.SetActive(true);
            playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").gameObject.SetActive(true);
            playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").GetComponent<InputField>().text = string.Empty;
        } else if(isChangeName == 1) {
            isChangeName = 0;
            playerPanel.transform.Find("ChangeNamePanel").gameObject.SetActive(false);
            // Empty or single-space input leaves the name as it was.
            if(playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").GetComponent<InputField>().text == string.Empty ||
                playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").GetComponent<InputField>().text == " ") {
                playerName = playerName;
            } else {
                playerName = playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").GetComponent<InputField>().text;
            }
            playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").gameObject.SetActive(false);
            playerPanel.transform.Find("ChangeNamePanel/ChangeNameImg/ChangeName").GetComponent<InputField>().text = string.Empty;
            // Refreshing the profile also sets isChangeName back to 0 and shows the new name.
            playerPanelUpdate();
        }
    }
    public void headUpdate() {
        // The profile and top-bar avatars both use the "人物头像" set, while the player's leaderboard
        // row uses "大厅头像" with the same number.
        playerPanel.transform.Find("HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/主界面/人物头像" + headImgNum, typeof(Sprite)) as Sprite;
        topPanel.transform.Find("HeadImg").GetComponent<Image>().sprite = Resources.Load("Textures/主界面/人物头像" + headImgNum, typeof(Sprite)) as Sprite;
    }
    public void changeHeadImgBtn() {
        // The avatar alternates between 1 and 2, and any other stored value is reset to 1.
        if (headImgNum == 1) {
            headImgNum = 2;
        } else {
            headImgNum = 1;
        }
        headUpdate();
        if(playerName == "Ixrolor") {
            EffectToolEmptyObj.transform.Find("BackDoor").gameObject.SetActive(true);
        }
    }

    public void openDakaBtn() {
        blackPanel.SetActive(true);
        dakaPanel.SetActive(true);
        // The check-in panel's contents are refreshed each time it opens, just as the rank panel
        // is.
        dakaViewUpdate();
    }
    public void closeDakaBtn() {
        blackPanel.SetActive(false);
        dakaPanel.SetActive(false);
    }
}
