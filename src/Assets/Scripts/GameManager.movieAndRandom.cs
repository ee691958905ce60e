/*
 * Runs a film-making minigame and a timed random-event system on the shared GameManager state. In
 * the minigame, buttons toggle up to three stars, starting a film posts random review entries
 * whose running average becomes a half-star rating, and a result step compares ticket income with
 * costs before sureBtn settles the coins and resets the selection. The itemTimeUpdate coroutine
 * ticks every 0.05 seconds: it pays out item cycles, advances other progress and counts down to
 * random events, which pick an entry, show it and change coins or item levels. Many methods use
 * simplifyLongNum, which writes its result into the shared longNum field, so each caller reads
 * longNum right after the call and before the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Toggles a star button. movieStarNum1..3 hold 1-based button indices, with 0 meaning an empty
    /// slot. Slots are filled in order and kept packed: removing one shifts the later slots down.
    /// Example: with buttons 1 and 4 chosen (Num1 = 2, Num2 = 5), pressing button 1 again turns it
    /// white, sets Num1 = 5 and clears Num2. The pale yellow tint marks a selected button and white
    /// marks a free one.
    /// </summary>
    public void selectMovieStarBtn(int btnNum)
    {
        // Because slots stay packed, an empty first slot means nothing is selected at all.
        if (movieStarNum1 == 0)
        {
            // Storing btnNum + 1 keeps 0 free to mean "empty", so button 0 can still be stored.
            movieStarNum1 = btnNum + 1;
            movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 0.7058824f, 1f);
        }
        else if (movieStarNum1 != 0 && movieStarNum2 == 0)
        {
            // With one star chosen, a different button fills the second slot, and the same button
            // clears the selection.
            if (btnNum + 1 != movieStarNum1)
            {
                movieStarNum2 = btnNum + 1;
                movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 0.7058824f, 1f);
            }
            else if (btnNum + 1 == movieStarNum1)
            {
                movieStarNum1 = 0;
                movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
        }
        else if (movieStarNum1 != 0 && movieStarNum2 != 0 && movieStarNum3 == 0)
        {
            // With two chosen, a new button fills the third slot, and a chosen one is removed.
            if (btnNum + 1 != movieStarNum1 && btnNum + 1 != movieStarNum2)
            {
                movieStarNum3 = btnNum + 1;
                movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 0.7058824f, 1f);
            }
            else if (btnNum + 1 == movieStarNum1 || btnNum + 1 == movieStarNum2)
            {
                if (btnNum + 1 == movieStarNum1)
                {
                    movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    // The second star moves into slot 1 so that slot 1 is never empty while slot 2
                    // holds a value.
                    movieStarNum1 = movieStarNum2;
                    movieStarNum2 = 0;
                }
                else if (btnNum + 1 == movieStarNum2)
                {
                    movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    movieStarNum2 = 0;
                }
            }
        }
        else if (movieStarNum3 != 0)
        {
            // All three slots are full, so a fourth, unselected button is ignored.
            if (btnNum + 1 != movieStarNum1 && btnNum + 1 != movieStarNum2 && btnNum + 1 != movieStarNum3)
            {
                return;
            }
            else if (btnNum + 1 == movieStarNum1)
            {
                movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                // The remaining stars shift down one slot each to keep the slots packed.
                movieStarNum1 = movieStarNum2;
                movieStarNum2 = movieStarNum3;
                movieStarNum3 = 0;
            }
            else if (btnNum + 1 == movieStarNum2)
            {
                movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                movieStarNum2 = movieStarNum3;
                movieStarNum3 = 0;
            }
            else if (btnNum + 1 == movieStarNum3)
            {
                movieStarGameObjectList[btnNum].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                movieStarNum3 = 0;
            }
        }
    }

    /// <summary>
    /// Starts the film. The text typed in the MovieName field is used as the name, or, if the field
    /// is empty, the text of its helpText child is used. The method then clears the field and the
    /// button tints, switches panels, sets isMovie, posts the first review and starts the
    /// movieUpdate coroutine.
    /// </summary>
    public void startMovieBtn()
    {
        print(1);
        if (selectMovieImg.transform.Find("MovieName").GetComponent<InputField>().text != string.Empty)
        {
            movieName = (selectMovieImg.transform.Find("MovieName").GetComponent<InputField>().text);
        }
        else if (selectMovieImg.transform.Find("MovieName").GetComponent<InputField>().text == string.Empty)
        {
            movieName = (selectMovieImg.transform.Find("MovieName").transform.Find("helpText").GetComponent<Text>().text);
        }
        print(movieName);
        // The field is cleared only after its value has been copied into movieName, so the next
        // film starts with an empty field.
        selectMovieImg.transform.Find("MovieName").GetComponent<InputField>().text = string.Empty;
        for (int i = 0; i < movieStarGameObjectList.Count; i++)
        {
            movieStarGameObjectList[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
        startMoviePanel.SetActive(false);
        nowMoviePanel.SetActive(true);
        isMovie = true;
        informationUpdate();
        StartCoroutine(movieUpdate());
    }


    /// <summary>
    /// Adds one review entry and recomputes the rating. movieType selects a band of ten entries in
    /// movieScoreList: type 1 gives indices 0 to 9, type 2 gives 10 to 19 and type 3 gives 20 to
    /// 29, because the integer Random.Range excludes its upper bound. Any other type leaves num at
    /// 0.
    /// </summary>
    public void informationUpdate()
    {
        int num = 0;
        switch (movieType)
        {
            case 1:
                num = UnityEngine.Random.Range(0, 10);
                break;
            case 2:
                num = UnityEngine.Random.Range(10, 20);
                break;
            case 3:
                num = UnityEngine.Random.Range(20, 30);
                break;
        }
        GameObject information = Instantiate(informationPrefab);
        // SetParent keeps the world position by default, so the local position and scale are reset
        // afterwards to place the entry cleanly inside InformationImg.
        information.transform.SetParent(informationBG.transform.Find("InformationImg").transform);
        information.transform.localPosition = new Vector3(0, 0, 0);
        information.transform.localScale = new Vector3(1, 1, 1);
        information.transform.Find("ScoreText").GetComponent<Text>().text = "影片评分" + "\n" + movieScoreList[num].score + "分";
        information.transform.Find("InformationText").GetComponent<Text>().text = movieScoreList[num].text;
        // A vertical normalized position of 0 scrolls the ScrollRect to its bottom, where the new
        // entry has just been added.
        informationBG.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        allScore += movieScoreList[num].score;
        scoreNum++;
        // The sum is divided by scoreNum + 1 and the click penalty is subtracted. Example: after a
        // second review, allScore = 14 and scoreNum = 2, so 14 / 3 - 0.1 = 4.57. A result below 1
        // is raised to 1, so the rating never shows empty because of the penalty.
        nowScore = allScore * 1.0f / (scoreNum + 1) - clickScore;
        if (nowScore < 1)
        {
            nowScore = 1;
        }
        starUpdate();
    }

    /// <summary>
    /// Draws the rating on two star rows, the live panel and the result panel. Each whole point of
    /// nowScore fills half a star. The fractional part is truncated, so 7.8 becomes 7, which gives
    /// three full stars and a half fourth star. Any truncated value outside 1 to 10 leaves both
    /// rows empty after the reset loops.
    /// </summary>
    public void starUpdate()
    {
        // Both rows are cleared first because each case below only sets the stars it fills, so
        // stars left filled by a higher earlier score would otherwise stay lit.
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].GetComponent<Image>().fillAmount = 0f;
        }
        for (int i = 0; i < starResultList.Count; i++)
        {
            starResultList[i].GetComponent<Image>().fillAmount = 0f;
        }

        switch ((int)nowScore)
        {
            case 1:
                starList[0].GetComponent<Image>().fillAmount = 0.5f;
                starResultList[0].GetComponent<Image>().fillAmount = 0.5f;
                break;
            case 2:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                break;
            case 3:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 0.5f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 0.5f;
                break;
            case 4:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                break;
            case 5:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starList[2].GetComponent<Image>().fillAmount = 0.5f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                starResultList[2].GetComponent<Image>().fillAmount = 0.5f;
                break;
            case 6:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starList[2].GetComponent<Image>().fillAmount = 1.0f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                starResultList[2].GetComponent<Image>().fillAmount = 1f;
                break;
            case 7:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starList[2].GetComponent<Image>().fillAmount = 1.0f;
                starList[3].GetComponent<Image>().fillAmount = 0.5f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                starResultList[2].GetComponent<Image>().fillAmount = 1f;
                starResultList[3].GetComponent<Image>().fillAmount = 0.5f;
                break;
            case 8:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starList[2].GetComponent<Image>().fillAmount = 1.0f;
                starList[3].GetComponent<Image>().fillAmount = 1.0f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                starResultList[2].GetComponent<Image>().fillAmount = 1f;
                starResultList[3].GetComponent<Image>().fillAmount = 1f;
                break;
            case 9:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starList[2].GetComponent<Image>().fillAmount = 1.0f;
                starList[3].GetComponent<Image>().fillAmount = 1.0f;
                starList[4].GetComponent<Image>().fillAmount = 0.5f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                starResultList[2].GetComponent<Image>().fillAmount = 1f;
                starResultList[3].GetComponent<Image>().fillAmount = 1f;
                starResultList[4].GetComponent<Image>().fillAmount = 0.5f;
                break;
            case 10:
                starList[0].GetComponent<Image>().fillAmount = 1.0f;
                starList[1].GetComponent<Image>().fillAmount = 1.0f;
                starList[2].GetComponent<Image>().fillAmount = 1.0f;
                starList[3].GetComponent<Image>().fillAmount = 1.0f;
                starList[4].GetComponent<Image>().fillAmount = 1.0f;
                starResultList[0].GetComponent<Image>().fillAmount = 1f;
                starResultList[1].GetComponent<Image>().fillAmount = 1f;
                starResultList[2].GetComponent<Image>().fillAmount = 1f;
                starResultList[3].GetComponent<Image>().fillAmount = 1f;
                starResultList[4].GetComponent<Image>().fillAmount = 1f;
                break;
        }
    }

    /// <summary>
    /// Each click adds 0.05 to a penalty capped at 3, so the penalty reaches its cap after 60
    /// clicks. nowScore is then recomputed from allScore over scoreNum minus the penalty, with a
    /// floor of 1. starUpdate is not called here, so the stars change only when informationUpdate
    /// or movieResultUpdate next runs.
    /// </summary>
    public void clickScoreBtn()
    {
        clickScore += 0.05f;
        if (clickScore > 3)
        {
            clickScore = 3;
        }
        nowScore = allScore * 1.0f / scoreNum - clickScore;
        if (nowScore < 1)
        {
            nowScore = 1;
        }
    }

    /// <summary>
    /// Fills the result panel. The film-type sprite is loaded from Resources using movieType in the
    /// path. Ticket income is allSecCoin() × nowScore × 100. Cost is allSecCoin() × (290 + the
    /// money of each chosen star). The number of star terms follows which slots are filled, and
    /// this relies on the slots being packed.
    /// </summary>
    public void movieResultUpdate()
    {
        resultMoviePanel.transform.Find("MovieTypeImg").GetComponent<Image>().sprite = Resources.Load("Textures/拍电影/结算" + movieType, typeof(Sprite)) as Sprite;
        resultMoviePanel.transform.Find("MovieTypeImg").transform.Find("MovieNameText").GetComponent<Text>().text = movieName;
        starUpdate();
        // Both amounts scale with the current income per second, so the same rating is worth more
        // as the economy grows.
        ticketMoney = allSecCoin() *  nowScore * 100;
        simplifyLongNum(ticketMoney);
        resultMoviePanel.transform.Find("TicketImg").transform.Find("Text").GetComponent<Text>().text = longNum;
        if (movieStarNum3 != 0)
        {
            payMoney = allSecCoin() * (290 + movieStarList[movieStarNum1 - 1].money + movieStarList[movieStarNum2 - 1].money + movieStarList[movieStarNum3 - 1].money);
        }
        else if (movieStarNum2 != 0)
        {
            payMoney = allSecCoin() * (290 + movieStarList[movieStarNum1 - 1].money + movieStarList[movieStarNum2 - 1].money);
        }
        else
        {
            // This branch reads movieStarNum1 - 1, so it expects at least one star to be chosen.
            // With slot 1 at 0 the index is -1, and the list access throws.
            payMoney = allSecCoin() * (290 + movieStarList[movieStarNum1 - 1].money);
        }
        simplifyLongNum(payMoney);
        resultMoviePanel.transform.Find("PayImg").transform.Find("Text").GetComponent<Text>().text = longNum;
        // getMoney is cost minus income, so a positive value is a loss. Example: with allSecCoin()
        // = 10, nowScore = 5 and one star of money 10, the ticket income is 5000 and the cost is
        // 10 × 300 = 3000. getMoney is -2000, and the else branch shows a red "+" before 2000.
        getMoney = -(ticketMoney - payMoney);
        if (getMoney > 0)
        {
            simplifyLongNum(getMoney);
            resultMoviePanel.transform.Find("ResultImg").transform.Find("Text").GetComponent<Text>().text = "影片收益" + "\n" + "<color=green>" + "-" + longNum + "</color>";
        }
        else
        {
            // getMoney is negated so that simplifyLongNum formats a positive amount, and the sign
            // comes only from the prefix.
            simplifyLongNum(-getMoney);
            resultMoviePanel.transform.Find("ResultImg").transform.Find("Text").GetComponent<Text>().text = "影片收益" + "\n" + "<color=red>" + "+" + longNum + "</color>";
        }
    }

    /// <summary>
    /// Settles and closes the minigame. Passing -getMoney adds income minus cost to the coins,
    /// which is negative for a loss. The method then restores the start panel, clears the star
    /// slots and money fields, and sets movieType back to 1.
    /// </summary>
    public void sureBtn()
    {
        coinTextUpdate(-getMoney);
        startMoviePanel.SetActive(true);
        nowMoviePanel.SetActive(false);
        resultMoviePanel.SetActive(false);
        movieStarNum1 = 0;
        movieStarNum2 = 0;
        movieStarNum3 = 0;
        movieType = 1;
        ticketMoney = 0;
        payMoney = 0;
        getMoney = 0;
        clickScore = 0f;

        moviePanel.SetActive(false);
        StopCoroutine(movieUpdate());
    }

    /// <summary>
    /// Draws a float in [0, 10], where both ends are inclusive for the float Random.Range. An event
    /// fires when the draw is at most randomEventChance, so a chance of 3 fires about 30% of the
    /// time, and a chance of 10 or more always fires.
    /// </summary>
    public void randomEventStart()
    {
        float i = UnityEngine.Random.Range(0f, 10f);
        if (i <= randomEventChance)
        {
            getRandomEvent();
        }
    }

    /// <summary>
    /// Picks an event uniformly from randomList. An event with a nonzero type is tied to
    /// itemList[type - 1]. If that item is still locked, the method draws again by calling itself,
    /// so at least one event must be drawable or the recursion never ends. Only an accepted index
    /// is stored in nowRandomNum before the panel opens.
    /// </summary>
    public void getRandomEvent()
    {
        int randomNum = UnityEngine.Random.Range(0, randomList.Count);
        if (randomList[randomNum].type != 0)
        {
            if (itemList[randomList[randomNum].type - 1].unLock == 0)
            {
                getRandomEvent();
                return;
            }
        }
        nowRandomNum = randomNum;

        randomPanel.SetActive(true);
        blackPanel.SetActive(true);
        randomViewUpdate(nowRandomNum);
    }

    /// <summary>
    /// Fills the event panel. The button label depends only on add: 1 gives the first label and 0
    /// gives the second, whatever the type. The label reads nowRandomNum while the rest reads the
    /// parameter, and the only caller shown passes nowRandomNum, so both refer to the same entry.
    /// </summary>
    public void randomViewUpdate(int randomNum)
    {
        if (randomList[nowRandomNum].type == 0 && randomList[nowRandomNum].add == 0)
        {
            ChangeRandomText(0);
        }
        if (randomList[nowRandomNum].type >= 1 && randomList[nowRandomNum].add == 0)
        {
            ChangeRandomText(0);
        }
        if (randomList[nowRandomNum].type == 0 && randomList[nowRandomNum].add == 1)
        {
            ChangeRandomText(1);
        }
        if (randomList[nowRandomNum].type >= 1 && randomList[nowRandomNum].add == 1)
        {
            ChangeRandomText(1);
        }
        randomPanel.transform.Find("MiddlePanel").transform.Find("RandomNameBG").transform.Find("Text").GetComponent<Text>().text = randomList[randomNum].name;
        randomPanel.transform.Find("MiddlePanel").transform.Find("RandomImg").GetComponent<Image>().sprite = Resources.Load("Textures/随机事件/事件图/" + randomList[randomNum].ID, typeof(Sprite)) as Sprite;
        randomPanel.transform.Find("MiddlePanel").transform.Find("RandomText").GetComponent<Text>().text = randomList[randomNum].information;
        // Type 0 events change coins by allSecCoin() × addNum, with add choosing the gain or loss
        // wording. Other types change the level of itemList[type - 1], with text showing addNum
        // levels.
        if (randomList[randomNum].type == 0)
        {
            if (randomList[randomNum].add == 1)
            {
                simplifyLongNum(allSecCoin() * randomList[randomNum].addNum);
                randomPanel.transform.Find("MiddlePanel").transform.Find("RandomAddText").GetComponent<Text>().text = "获得" + longNum + "败家币";
            }
            else if (randomList[randomNum].add == 0)
            {
                simplifyLongNum(allSecCoin() * randomList[randomNum].addNum);
                randomPanel.transform.Find("MiddlePanel").transform.Find("RandomAddText").GetComponent<Text>().text = "失去" + longNum + "败家币";
            }
        }
        else if (randomList[randomNum].type != 0)
        {
            if (randomList[randomNum].add == 1)
            {
                randomPanel.transform.Find("MiddlePanel").transform.Find("RandomAddText").GetComponent<Text>().text = itemList[randomList[randomNum].type - 1].name + "提升" + randomList[randomNum].addNum + "级";
            }
            else if (randomList[randomNum].add == 0)
            {
                randomPanel.transform.Find("MiddlePanel").transform.Find("RandomAddText").GetComponent<Text>().text = itemList[randomList[randomNum].type - 1].name + "降低" + randomList[randomNum].addNum + "级";
            }
        }
    }

    /// <summary>
    /// Closes the event panel. Button 1 applies only outcomes with add 0, through RandomGainBaiJia
    /// for type 0 and RandomUpGrade for item types, while add-1 outcomes are applied through
    /// RandomFunTemp. Button 2 asks AdsControl to show rewarded ad 0 and returns early when it
    /// reports that nothing was shown.
    /// </summary>
    public void getRandomAdd(int btnNum)
    {
        randomPanel.SetActive(false);
        blackPanel.SetActive(false);

        if (btnNum == 1)
        {
            if (randomList[nowRandomNum].type == 0 && randomList[nowRandomNum].add == 0)
            {
                RandomGainBaiJia();
            }
            if (randomList[nowRandomNum].type >= 1 && randomList[nowRandomNum].add == 0)
            {
                RandomUpGrade();
            }
        }
        else if (btnNum == 2)
        {
            bool isShow = AdsControl.instanceAdsControl.ShowReward(0);
            if (!isShow)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Applies the add-1 outcome of the current event, either a coin gain for type 0 or an item
    /// level rise for the other types.
    /// </summary>
    public void RandomFunTemp()
    {
        if (randomList[nowRandomNum].type == 0 && randomList[nowRandomNum].add == 1)
        {
            RandomGainBaiJia();
        }
        if (randomList[nowRandomNum].type >= 1 && randomList[nowRandomNum].add == 1)
        {
            RandomUpGrade();
        }
    }

    /// <summary>
    /// Changes baijia by allSecCoin() × addNum, adding it when add is 1 and subtracting it when add
    /// is 0. baijiaTextUpdate keeps baijia at 0 or above. The message always formats the positive
    /// amount, and the wording carries the direction.
    /// </summary>
    public void RandomGainBaiJia()
    {
        if (randomList[nowRandomNum].type == 0)
        {
            if (randomList[nowRandomNum].add == 1)
            {
                baijiaTextUpdate(allSecCoin() * randomList[nowRandomNum].addNum);
                simplifyLongNum(allSecCoin() * randomList[nowRandomNum].addNum);
                StartCoroutine(getRandomNext("获得了" + longNum + "败家币"));
            }
            else if (randomList[nowRandomNum].add == 0)
            {
                baijiaTextUpdate(-allSecCoin() * randomList[nowRandomNum].addNum);
                simplifyLongNum(allSecCoin() * randomList[nowRandomNum].addNum);
                StartCoroutine(getRandomNext("失去了" + longNum + "败家币"));
            }
        }
    }

    /// <summary>
    /// Moves the item tied to the current event. The loops always run five steps, and each step
    /// calls the level-up or level-down challenge update for that single level. A fall stops at
    /// level 1: with level 3, the steps give 2, 1, 1, 1, 1.
    /// </summary>
    public void RandomUpGrade()
    {
        if (randomList[nowRandomNum].type != 0)
        {
            if (randomList[nowRandomNum].add == 1)
            {
                for (int i = 0; i < 5; i++)
                {
                    itemList[randomList[nowRandomNum].type - 1].level++;
                    itemLevelUpChallengeUpdate(randomList[nowRandomNum].type);
                }
                StartCoroutine(getRandomNext(itemList[randomList[nowRandomNum].type - 1].name + "提升了" + 5 + "级"));
                // The item views are refreshed once after all five steps, not once for each level.
                allItemViewUpdate();
            }
            else if (randomList[nowRandomNum].add == 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    itemList[randomList[nowRandomNum].type - 1].level--;
                    if (itemList[randomList[nowRandomNum].type - 1].level < 1)
                    {
                        itemList[randomList[nowRandomNum].type - 1].level = 1;
                    }
                    StartCoroutine(getRandomNext(itemList[randomList[nowRandomNum].type - 1].name + "降低了" + 5 + "级"));
                    itemLevelDownChallengeUpdate(randomList[nowRandomNum].type);
                }
                allItemViewUpdate();
            }
        }
    }



    /// <summary>
    /// Sets the event button label. A value of 1 gives the first label and 0 gives the second, and
    /// any other value leaves the current label unchanged.
    /// </summary>
    public void ChangeRandomText(int yesorno)
    {
        if (yesorno == 1)
        {
            randomPanel.transform.Find("ADBtn").transform.Find("Text").GetComponent<Text>().text = "领取";
        }
        if (yesorno == 0)
        {
            randomPanel.transform.Find("ADBtn").transform.Find("Text").GetComponent<Text>().text = "拒绝";
        }
    }

    /// <summary>
    /// Adds nowCoin, which may be negative, to both the spendable coin and the running total
    /// allCoin. While nowBaijiaNum is 1 and baijiaList[1] is not yet complete, the same amount
    /// advances its nowRate, capped at rate. The same amount is also added to baijia through
    /// baijiaTextUpdate.
    /// </summary>
    public void coinTextUpdate(double nowCoin)
    {
        coin += nowCoin;
        allCoin += nowCoin;
        if (nowBaijiaNum == 1 && baijiaList[1].nowRate < baijiaList[1].rate)
        {
            baijiaList[1].nowRate += nowCoin;
            if (baijiaList[1].nowRate > baijiaList[1].rate)
            {
                baijiaList[1].nowRate = baijiaList[1].rate;
            }
            baijiaUpdate();
        }
        baijiaTextUpdate(nowCoin);
        // talk moves from 0 to 1 to 2, so each threshold effect fires once, and only while
        // boolHaitianButton is false. The second check runs after talk has been set to 1, so one
        // large addition that crosses both thresholds fires both effects in the same call.
        if (coin > 50000000000 && !boolHaitianButton && talk == 0)
        {
            EffectToolFuc.effectToolInstance.OpenButton_Effect3(talk);
            talk = 1;
        }
        if (coin > 3000000000000 && !boolHaitianButton && talk == 1)
        {
            EffectToolFuc.effectToolInstance.OpenButton_EffectHaitian(talk);
            talk = 2;
        }
        simplifyLongNum(coin);
        topPanel.transform.Find("CoinImgBG").transform.Find("CoinText").GetComponent<Text>().text = longNum;

    }

    /// <summary>
    /// Adds to baijia with a floor of 0, then builds rich text that shows the total at size 72 and
    /// the income per second (allSecCoin()) at size 42 in white. The per-second string is saved
    /// first because formatting baijia overwrites longNum.
    /// </summary>
    public void baijiaTextUpdate(double nowBaijia)
    {
        baijia += nowBaijia;
        if (baijia < 0)
        {
            baijia = 0;
        }
        simplifyLongNum(allSecCoin());
        string perSecondText = longNum;
        perSecondText = "<size=42>" + perSecondText + "/s" + "</size>";
        perSecondText = "<color=#FFFFFF>" + perSecondText + "</color>";
        simplifyLongNum(baijia);
        topPanel.transform.Find("BaijiaText").GetComponent<Text>().text = "<size=72>" + longNum + "</size>" + "  " + perSecondText;
    }

    /// <summary>
    /// Adds to heika and mirrors the formatted value onto the expanded panel's text.
    /// </summary>
    public void heikaTextUpdate(long nowHeika)
    {
        heika += nowHeika;
        simplifyLongNum(heika);
        heikaText.text = longNum;
        heikaText_Expand.text = heikaText.text;
    }

    /// <summary>
    /// Grants 10 heika per call while getHeikaTimes is above 0, decrementing the count and
    /// refreshing both labels, which show the count out of 5. It returns 0 once the count reaches
    /// 0. The caller adds the returned amount.
    /// </summary>
    public int getHeika()
    {
        if (getHeikaTimes > 0)
        {
            getHeikaTimes--;
            int num = 10;
            topPanel.transform.Find("GetHeikaImg").transform.Find("Text").GetComponent<Text>().text = "广告黑卡" + "\n" + getHeikaTimes + "/5";
            EffectToolFuc.effectToolInstance.heikaAddText.text = "今日剩余次数：" + GameManager.instanceGameManager.getHeikaTimes;
            return num;
        }
        return 0;
    }

    /// <summary>
    /// Formats newNum into longNum without returning it. Values below 10000, including negatives,
    /// are printed as whole numbers. Above that, each band divides by its base and prints two
    /// decimals with a suffix: 万 for 10^4, 亿 for 10^8, 兆 for 10^12, and then single letters for
    /// larger bands. Example: 123456789 becomes 1.23亿. A value of 1e115 or more matches no branch
    /// and leaves longNum unchanged.
    /// </summary>
    public void simplifyLongNum(double newNum)
    {
        if (newNum < 10000)
        {
            longNum = newNum.ToString("f0");
        }
        else if (newNum >= 10000 && newNum < 100000000)
        {
            longNum = (newNum / 10000).ToString("f2") + "万";
        }
        else if (newNum >= 100000000 && newNum < 1000000000000)
        {
            longNum = (newNum / 100000000).ToString("f2") + "亿";
        }
        else if (newNum >= 1000000000000 && newNum < 10000000000000000)
        {
            longNum = (newNum / 1000000000000).ToString("f2") + "兆";
        }
        else if (newNum >= 10000000000000000 && newNum < 1e20)
        {
            longNum = (newNum / 10000000000000000).ToString("f2") + "a";
        }
        else if (newNum >= 1e20 && newNum < 1e24)
        {
            longNum = (newNum / 1e20).ToString("f2") + "b";
        }
        else if (newNum >= 1e24 && newNum < 1e28)
        {
            longNum = (newNum / 1e24).ToString("f2") + "c";
        }
        else if (newNum >= 1e28 && newNum < 1e32)
        {
            longNum = (newNum / 1e28).ToString("f2") + "d";
        }
        else if (newNum >= 1e31 && newNum < 1e35)
        {
            longNum = (newNum / 1e31).ToString("f2") + "f";
        }
        else if (newNum >= 1e35 && newNum < 1e39)
        {
            longNum = (newNum / 1e35).ToString("f2") + "g";
        }
        else if (newNum >= 1e39 && newNum < 1e43)
        {
            longNum = (newNum / 1e39).ToString("f2") + "h";
        }
        else if (newNum >= 1e43 && newNum < 1e47)
        {
            longNum = (newNum / 1e43).ToString("f2") + "j";
        }
        else if (newNum >= 1e47 && newNum < 1e51)
        {
            longNum = (newNum / 1e47).ToString("f2") + "k";
        }
        else if (newNum >= 1e51 && newNum < 1e55)
        {
            longNum = (newNum / 1e51).ToString("f2") + "l";
        }
        else if (newNum >= 1e55 && newNum < 1e59)
        {
            longNum = (newNum / 1e55).ToString("f2") + "m";
        }
        else if (newNum >= 1e59 && newNum < 1e63)
        {
            longNum = (newNum / 1e59).ToString("f2") + "n";
        }
        else if (newNum >= 1e63 && newNum < 1e67)
        {
            longNum = (newNum / 1e63).ToString("f2") + "o";
        }
        else if (newNum >= 1e67 && newNum < 1e71)
        {
            longNum = (newNum / 1e67).ToString("f2") + "p";
        }
        else if (newNum >= 1e71 && newNum < 1e75)
        {
            longNum = (newNum / 1e71).ToString("f2") + "q";
        }
        else if (newNum >= 1e75 && newNum < 1e79)
        {
            longNum = (newNum / 1e75).ToString("f2") + "q";
        }
        else if (newNum >= 1e79 && newNum < 1e83)
        {
            longNum = (newNum / 1e79).ToString("f2") + "r";
        }
        else if (newNum >= 1e83 && newNum < 1e87)
        {
            longNum = (newNum / 1e83).ToString("f2") + "x";
        }
        else if (newNum >= 1e87 && newNum < 1e91)
        {
            longNum = (newNum / 1e87).ToString("f2") + "t";
        }
        else if (newNum >= 1e91 && newNum < 1e95)
        {
            longNum = (newNum / 1e91).ToString("f2") + "u";
        }
        else if (newNum >= 1e95 && newNum < 1e99)
        {
            longNum = (newNum / 1e95).ToString("f2") + "v";
        }
        else if (newNum >= 1e99 && newNum < 1e103)
        {
            longNum = (newNum / 1e99).ToString("f2") + "w";
        }
        else if (newNum >= 1e103 && newNum < 1e107)
        {
            longNum = (newNum / 1e103).ToString("f2") + "x";
        }
        else if (newNum >= 1e107 && newNum < 1e111)
        {
            longNum = (newNum / 1e107).ToString("f2") + "y";
        }
        else if (newNum >= 1e111 && newNum < 1e115)
        {
            longNum = (newNum / 1e111).ToString("f2") + "z";
        }
    }
    /// <summary>
    /// Income per second for one item: coin per cycle times the global, invest, expand, renqi and
    /// doubleNum multipliers, divided by the cycle length needTime × timeMultiple. Example: coin
    /// 100, all multipliers 1, needTime 2 and timeMultiple 0.5 give 100 per second. The item views
    /// are refreshed before the values are read.
    /// </summary>
    public double secCoin(int itemNum)
    {
        allItemViewUpdate();
        return itemList[itemNum].coin * allItemMultiple * itemList[itemNum].investCoinMultiple * investAllItemMultiple * expandMultiple * renqi * doubleNum / (itemList[itemNum].needTime * itemList[itemNum].timeMultiple);
    }

    /// <summary>
    /// Same as secCoin but without the two invest multipliers.
    /// </summary>
    public double haitianSecCoin(int itemNum)
    {
        allItemViewUpdate();
        return itemList[itemNum].coin * allItemMultiple *  expandMultiple * renqi * doubleNum / (itemList[itemNum].needTime * itemList[itemNum].timeMultiple);
    }

    /// <summary>
    /// Sums secCoin over items with unLock set to 1. Each call refreshes the item views once here
    /// and again for each unlocked item inside secCoin.
    /// </summary>
    public double allSecCoin()
    {
        allItemViewUpdate();
        double num = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].unLock == 1)
            {
                num += secCoin(i);
            }
        }
        return num;
    }
    /// <summary>
    /// Same sum as allSecCoin, using haitianSecCoin for each unlocked item.
    /// </summary>
    public double haitianAllSecCoin()
    {
        allItemViewUpdate();
        double num = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].unLock == 1)
            {
                num += haitianSecCoin(i);
            }
        }
        return num;
    }

    /// <summary>
    /// Main tick coroutine, run every 0.05 seconds of scaled time. WaitForSeconds resumes on a
    /// frame, so a real tick can be longer than 0.05 seconds, while nowTime counts ticks rather
    /// than elapsed time.
    /// </summary>
    IEnumerator itemTimeUpdate()
    {
        while (true)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].unLock == 1)
                {
                    // The item advances by one tick, and it pays out one cycle's coin once nowTime
                    // reaches the cycle length. The payout uses the same product as the numerator
                    // in secCoin.
                    itemList[i].nowTime += 0.05f;
                    if (itemList[i].nowTime >= itemList[i].needTime * itemList[i].timeMultiple)
                    {
                        coinTextUpdate(itemList[i].coin * allItemMultiple * itemList[i].investCoinMultiple * investAllItemMultiple * expandMultiple * renqi * doubleNum);
                        // nowTime goes back to 0 rather than dropping by the cycle length.
                        // Example: a 0.12-second cycle pays at 0.15 seconds, and the extra 0.03
                        // seconds is not carried into the next cycle.
                        itemList[i].nowTime = 0;
                    }
                    allItemViewUpdate();
                    investUpdate();
                }
            }
            if (buyTimesType == 4)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    itemMaxLevelUpTimes(i + 1);
                }
            }
            if (nowBaijiaNum <= 11)
            {
                BaiJiaZhiLu();
            }
            // The event countdown pauses while the event panel is open, so events cannot stack.
            // The countdown is reset before randomEventStart, so a draw that does not fire still
            // starts a full new wait.
            if (randomPanel.activeSelf == false)
            {
                randomEventTime += 0.05f;
            }
            if (randomEventTime >= randomEventNeedTime)
            {
                randomEventTime = 0;
                print(1);
                randomEventStart();
            }

            yield return new WaitForSeconds(0.05f);
        }
    }
}
