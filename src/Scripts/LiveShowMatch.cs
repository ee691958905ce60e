/*
 * Runs a simulated live-stream contest on a ten-row leaderboard under this object, where rows
 * Member1 to Member9 are computer entrants and Member10 is the player. Two coroutines, restarted
 * together by StartLiveShowMatch, drive it. One rewrites the nine computer scores every 2 seconds
 * from LiveShowMainCode.MatchTime and spawns computer gift tips. The other re-ranks all ten rows
 * every 3 seconds and refreshes the player row, prices and result panel. Scores and ranks live
 * only in each row's Text3 and Text1 texts and are parsed back from there, and StopLiveShowMatch
 * pays the reward set by the last ranking pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using valsano.Core;
using UnityEngine;
using valsano;
using UnityEngine.UI;
using Ease = DG.Tweening.Ease;
using Random = UnityEngine.Random;

public class LiveShowMatch : MonoBehaviour
{
    public LargeValue GiftPrice;
    public LargeValue CandyGiftPrice;
    /// <summary>
    /// Set by UpdateLiveShowResult from the player's current rank and paid out in
    /// StopLiveShowMatch; a rank text outside 1 to 10 leaves the previous value in place.
    /// </summary>
    public int BlackCardReward;
    /// <summary>
    /// The player's contest score: candy adds 1, a single gift 500 and the max gift 5000.
    /// UpdateGiftCost copies it into Member10's Text3, where ranking reads it, and
    /// StopLiveShowMatch sets it back to 0.
    /// </summary>
    public float GiftLevel;
    private PlayerInfo _playerInfo;
    /// <summary>
    /// Remaining single gifts; SingleGiftCost sells only while this is above 0 and takes one per
    /// sale.
    /// </summary>
    public float GiftNum;
    public GameObject objGiftNum;
    public GameObject SingleGiftBar;
    public GameObject MaxGiftBar;

    /// <summary>
    /// Must run before StartLiveShowMatch, because the ranking coroutine reads _playerInfo in its
    /// first step through UpdateGiftCost.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }
    
    /// <summary>
    /// Stopping by name first means a repeated call restarts the loops instead of running two
    /// copies. Both calls use the string overloads, since StopCoroutine(string) stops only
    /// coroutines that were started by name.
    /// </summary>
    public void StartLiveShowMatch()
    {
        StopCoroutine("LiveShowMatchAI");
        StopCoroutine("LiveShowMatchRank");
        StartCoroutine("LiveShowMatchAI");
        StartCoroutine("LiveShowMatchRank");
    }

    public void StopLiveShowMatch()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        StopCoroutine("LiveShowMatchAI");
        StopCoroutine("LiveShowMatchRank");
        
        #region 赠送奖励

        // Adds the reward fixed by the last ranking pass to the current black-card count, then
        // reports the same amount to the SDK.
        MainCommand.Send("SUPPanel_SetHeiKaNum", _playerInfo.HeiKaNumber + (ulong)BlackCardReward);
        JuLiangSDK.gt_get_coins("黑卡","直播大赛奖励", BlackCardReward);
        // The rank is read here, before the computer rows are zeroed below; int.Parse throws if
        // the player's rank text is not a whole number.
        int rankNum = int.Parse(transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content/Member10/Text1").GetComponent<Text>().text);
        // The fourth argument carries the final rank, while each gift method instead sends 1 in
        // one of the first three slots.
        JuLiangSDK.gt_am_tv(0,0,0,rankNum);

        #endregion
        
        MainCommand.Send("TipsPanel_ShowTextTips", "获得" + BlackCardReward + "黑卡！");
        // Only the computer rows are zeroed in the loop; Member10 picks up the reset GiftLevel of
        // 0 on the next UpdateGiftCost.
        GiftLevel = 0;
        for (int i = 1; i <= 9; i++)
        {
            content.transform.Find("Member" + i).transform.Find("Text3").transform.GetComponent<Text>().text = 0.ToString("f0");
        }
    }
    
    private IEnumerator LiveShowMatchRank()
    {
        UpdateGiftCost();
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        var PlayerPanel = transform.Find("Live/Match/MiddlePanel/Rank&Platform/PlayerPanel").gameObject;
        while (true)
        {
            int nowRank = 0;
            // Each pass runs inside a single frame, because nothing yields until all ten rows are
            // handled.
            for (int i = 1; i <= 10; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    // A row's rank is one plus the number of rows with a strictly higher score, so
                    // tied rows share a rank. For example, scores 900, 700, 700 and 400 give ranks
                    // 1, 2, 2 and 4.
                    if (int.Parse(content.transform.Find("Member" + i).transform.Find("Text3").transform
                            .GetComponent<Text>().text) <
                        int.Parse(content.transform.Find("Member" + j).transform.Find("Text3").transform
                            .GetComponent<Text>().text))
                    {
                        nowRank++;
                    }
                }
                // Moves the row to child index rank minus one. Rows are looked up by name, so
                // moving them does not disturb later lookups.
                content.transform.Find("Member" + i).transform.SetSiblingIndex(nowRank);
                content.transform.Find("Member" + i).transform.Find("Text1").transform
                    .GetComponent<Text>().text = (nowRank + 1).ToString("f0"); 
                nowRank = 0;
                // These calls sit inside the row loop, so colouring, the result panel and the
                // player row are refreshed ten times per pass.
                LiveShowRankChangeColor();
                
                UpdateLiveShowResult();
                
                content.transform.Find("Member10").transform.Find("Text2").transform
                    .GetComponent<Text>().text =_playerInfo.PlayerName; 
                content.transform.Find("Member10").transform.Find("FigureImg").transform.GetComponent<Image>().sprite
                    = _playerInfo.HeadSpriteList[_playerInfo.HeadImageIndex];

                UpdateGiftCost();
                
                // The PlayerPanel row mirrors Member10's avatar, name and score as copied from the
                // leaderboard.
                PlayerPanel.transform.Find("Member10").transform.Find("FigureImg").GetComponent<Image>().sprite =
                    content.transform.Find("Member10").transform.Find("FigureImg").transform.GetComponent<Image>().sprite;
                PlayerPanel.transform.Find("Member10").transform.Find("Text1").GetComponent<Text>().text =
                    content.transform.Find("Member" + i).transform.Find("Text1").transform.GetComponent<Text>().text;
                PlayerPanel.transform.Find("Member10").transform.Find("Text2").GetComponent<Text>().text =
                    content.transform.Find("Member10").transform.Find("Text2").transform.GetComponent<Text>().text;
                PlayerPanel.transform.Find("Member10").transform.Find("Text3").GetComponent<Text>().text =
                    content.transform.Find("Member10").transform.Find("Text3").transform.GetComponent<Text>().text;
            }
            // Barrages fire once per full pass, and the next pass starts 3 seconds later.
            GetComponent<LaunchBarrage>().LaunchBarrageAll();
            yield return new WaitForSeconds(3f);
        }
    }

    /// <summary>
    /// Maps the player's rank text to a black-card reward, from 300 for first down to 50 for tenth,
    /// and shows both the reward and the rank on the result panel.
    /// </summary>
    public void UpdateLiveShowResult()
    {
        var content = transform.Find("Live/Result/MiddlePanel").gameObject;
        switch(transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content/Member10/Text1").GetComponent<Text>().text)
        {
            case "1":
                BlackCardReward = 300;
                break;
            case "2":
                BlackCardReward = 200;
                break;
            case "3":
                BlackCardReward = 150;
                break;
            case "4":
                BlackCardReward = 100;
                break;
            case "5":
                BlackCardReward = 80;
                break;
            case "6":
                BlackCardReward = 70;
                break;
            case "7":
                BlackCardReward = 65;
                break;
            case "8":
                BlackCardReward = 60;
                break;
            case "9":
                BlackCardReward = 55;
                break;
            case "10":
                BlackCardReward = 50;
                break;
        }
        content.transform.Find("Reward/Text2").transform.GetComponent<Text>().text = BlackCardReward.ToString("f0");
        content.transform.Find("Rank/Text2").transform.GetComponent<Text>().text = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content/Member10/Text1").GetComponent<Text>().text;
    }

    /// <summary>
    /// Colours rows by their current child position, not by name, so it must run after
    /// SetSiblingIndex. The first three children each get their own colour and children 3 to 9 get
    /// black, which means Content needs at least ten children.
    /// </summary>
    public void LiveShowRankChangeColor()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        content.transform.GetChild(0).transform.Find("Text1").transform.GetComponent<Text>().color = new Color32(252, 43, 55, 255);
            content.transform.GetChild(0).transform.Find("Text2").transform.GetComponent<Text>().color = new Color32(252, 43, 55, 255);
                content.transform.GetChild(0).transform.Find("Text3").transform.GetComponent<Text>().color = new Color32(252, 43, 55, 255);
        content.transform.GetChild(1).transform.Find("Text1").transform.GetComponent<Text>().color = new Color32(255, 95, 42, 255);
            content.transform.GetChild(1).transform.Find("Text2").transform.GetComponent<Text>().color = new Color32(255, 95, 42, 255);
                content.transform.GetChild(1).transform.Find("Text3").transform.GetComponent<Text>().color = new Color32(255, 95, 42, 255);
        content.transform.GetChild(2).transform.Find("Text1").transform.GetComponent<Text>().color = new Color32(235, 141, 6, 255);
            content.transform.GetChild(2).transform.Find("Text2").transform.GetComponent<Text>().color = new Color32(235, 141, 6, 255);
                content.transform.GetChild(2).transform.Find("Text3").transform.GetComponent<Text>().color = new Color32(235, 141, 6, 255);
        for (int i = 3; i <= 9; i++)
        {
            content.transform.GetChild(i).transform.Find("Text1").transform.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
                content.transform.GetChild(i).transform.Find("Text2").transform.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
                    content.transform.GetChild(i).transform.Find("Text3").transform.GetComponent<Text>().color = new Color32(0, 0, 0, 255);
        }
    }
    
    IEnumerator LiveShowMatchAI()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        while (true)
        {
            // The wait comes before the first update, so the computer scores keep their old text
            // for the first 2 seconds.
            yield return new WaitForSeconds(2f);
            // Integer Random.Range excludes its upper bound, so the gift count is 1 to 19 and the
            // avatar number 1 to 7. The count appears only in the tip and is never added to any
            // score.
            AIGiveGift(Random.Range(1, 20), Random.Range(1, 8));
            var shop = _playerInfo.CurrentShopDataDic[10];//获取数据
            for (var i = 1; i <= 9; i++)
            {
                if (i == 1)
                {
                    // Each computer score is a base plus (259200 − MatchTime) over a divisor, so
                    // it depends only on MatchTime and grows as MatchTime falls. At MatchTime
                    // 259200 row 1 shows 5000, and at 0 it shows 5000 + 259200 / 2.35 ≈ 115298.
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (5000d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/2.35).ToString("f0");
                }
                if (i == 2)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (1000d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/3.24).ToString("f0");
                }
                if (i == 3)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (500d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/4.32).ToString("f0");
                }
                if (i == 4)
                {
                    // Several divisors split 259200 evenly, so at MatchTime 0 row 4 reaches 200 +
                    // 40000 = 40200 and row 9 reaches 20 + 5000 = 5020.
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (200d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/6.48).ToString("f0");
                }
                if (i == 5)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (100d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/10.36).ToString("f0");
                }
                if (i == 6)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (50d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/17.28).ToString("f0");
                }
                if (i == 7)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (40d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/20.73).ToString("f0");
                }
                if (i == 8)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (30d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/25.92).ToString("f0");
                }
                if (i == 9)
                {
                    content.transform.Find("Member" + i).transform.Find("Text3").transform
                        .GetComponent<Text>().text = (20d + (259200 - GetComponent<LiveShowMainCode>().MatchTime)/51.84).ToString("f0");
                }
            }
        }
    }
    
    /// <summary>
    /// Writes the contribution text and the player's avatar into the GiftTips template and then
    /// clones it under GiftTipsGarbage. Because the template itself is edited, every later clone
    /// starts from these settings.
    /// </summary>
    IEnumerator GiftTipsOnShow(int GiftNums)//玩家送礼物赚的声色犬马数量
    {
        var content = transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTips").gameObject;
        content.transform.Find("Text1").transform
            .GetComponent<Text>().text = "贡献值+" + GiftNums;
        content.transform.Find("MyImg/FigureImg").transform.GetComponent<Image>().sprite = _playerInfo.HeadSpriteList[_playerInfo.HeadImageIndex];
        content.transform.Find("MyImg/FigureImg").transform.GetComponent<Image>().SetNativeSize();
        content.transform.Find("MyImg/FigureImg").localScale = new Vector3(0.55f, 0.55f, 1);
        // SetNativeSize runs first, and this fixed 100 by 110 size together with the 0.55 scale
        // then replaces its result.
        content.transform.Find("MyImg/FigureImg").transform.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(100, 110);
        var obj = Instantiate(content,transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTipsGarbage").transform);
        obj.SetActive(true);
        yield return new WaitForSeconds(2f);
        // The clone stays 2 seconds, and the 1.5-second Destroy delay removes it about 3.5 seconds
        // after it appeared.
        Destroy(obj,1.5f);
    }

    /// <summary>
    /// Follows the same clone-and-destroy flow as GiftTipsOnShow for a computer gift, except that
    /// the avatar comes from an asynchronous asset load.
    /// </summary>
    IEnumerator GiftTipsOnShowAI(int AIGiftNums, int AIFigureImg)
    {
        var content = transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTipsAI").gameObject;
        content.transform.Find("Text1").transform
            .GetComponent<Text>().text = "贡献值+" + AIGiftNums;
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
            "Assets/Resources/Textures/直播大赛/LiveShowAIMember",//头像
            new Action<RenreVo.core.AssetManagement.AssetRequestAsync>(
                (ar) =>
                {
                    // The callback can arrive before loading has finished, so it only logs until
                    // isDone is set. On success it takes the sprite named after the avatar number,
                    // so 3 looks up "3".
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 Assets/Resources/Textures/直播大赛/LiveShowAIMember/ url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            Debug.Log("加载 Assets/Resources/Textures/直播大赛/LiveShowAIMember/ 成功！");
                            var icon = ar.Get<Sprite>(AIFigureImg.ToString());
                            content.transform.Find("MyImg/FigureImg").transform.GetComponent<Image>().sprite =icon;
                        }
                        else
                        {
                            Debug.LogError("加载 Assets/Resources/Textures/直播大赛/LiveShowAIMember/ 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                }));
        var obj = Instantiate(content,transform.Find("Live/Match/MiddlePanel/GiftTipsDisplay/GiftTipsGarbage").transform);
        obj.SetActive(true);
        yield return new WaitForSeconds(2f);
        Destroy(obj,1.5f);
    }

    public void AIGiveGift(int AIGiftNum, int AIFigureImg)
    {
        StartCoroutine(GiftTipsOnShowAI(AIGiftNum, AIFigureImg));
    }
    
    /// <summary>
    /// The price is ten times earnings per second and is recomputed on every press. With stock left
    /// the gift counts for the player; with none, only the restock tip is shown.
    /// </summary>
    public void SingleGiftCost()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        GiftPrice = _playerInfo.EarningsPerSecond*10;//单个
        transform.Find("Live/Match/DownPanel/SingleGift/Text2").transform
            .GetComponent<Text>().text = GiftPrice.ToViewString();
        if (GiftNum > 0)
        {
            // The text receives the score from before the +500 below; the ranking loop's
            // UpdateGiftCost writes the new total on its next pass.
            content.transform.Find("Member10").transform.Find("Text3").transform
                .GetComponent<Text>().text = GiftLevel.ToString("f0");
            GiftLevel += 500;
            // Sends the player's BaiJiaMoney plus the gift price as the new amount.
            MainCommand.Send("LivePanel_SetBaijia", _playerInfo.BaiJiaMoney + GiftPrice);
            GetComponent<LiveShowMainCode>().PlaySingleGiftAnimation();
            StartCoroutine(GiftTipsOnShow(500));
            GiftNum--;
            objGiftNum.GetComponent<Text>().text = GiftNum.ToString("f0");
            // The bar width is SingleGiftTime over 600.
            SingleGiftBar.transform.localScale = new Vector3(GetComponent<LiveShowMainCode>().SingleGiftTime/600,1,1);
            JuLiangSDK.gt_am_tv(0,1,0,0);
        }
        else
        {
            MainCommand.Send("TipsPanel_ShowTextTips", "正在补货中...");
        }
    }
    
    /// <summary>
    /// The price is earnings per second divided by 1000. Unlike the single gift there is no stock
    /// or timer check, so every press adds 1 to GiftLevel.
    /// </summary>
    public void CandyGiftCost()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        CandyGiftPrice = _playerInfo.EarningsPerSecond/1000;
        transform.Find("Live/Match/DownPanel/CandyGift/Text2").transform
            .GetComponent<Text>().text = CandyGiftPrice.ToViewString();
        content.transform.Find("Member10").transform.Find("Text3").transform
            .GetComponent<Text>().text = GiftLevel.ToString("f0");
        GiftLevel += 1;
        MainCommand.Send("LivePanel_SetBaijia", _playerInfo.BaiJiaMoney + CandyGiftPrice);
        GetComponent<LiveShowMainCode>().PlayCandyGiftAnimation();
        StartCoroutine(GiftTipsOnShow(1));
        JuLiangSDK.gt_am_tv(1,0,0,0);
    }
    
    public void MaxGiftCost()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        // The max gift needs MaxGiftTime to have reached 180. The value is clamped to 180, and the
        // reward waits for the video ad's completion callback.
        if (GetComponent<LiveShowMainCode>().MaxGiftTime >= 180f)
        {
            GetComponent<LiveShowMainCode>().MaxGiftTime = 180;
            ADSData adsData = new ADSData()
            {
                ads_type = "视频",
                ads_position_type = "娱乐业",
                ads_position = "直播跑车礼物",
                ads_completedAction = (() =>
                {
                    print("获得直播跑车礼物");
                    MainCommand.Send("PlayInfo_Add_Heika", 5UL);
                    JuLiangSDK.gt_get_coins("黑卡","直播跑车礼物", 5);  //矩量SDK打点
                    content.transform.Find("Member10").transform.Find("Text3").transform
                        .GetComponent<Text>().text = GiftLevel.ToString("f0");
                    GiftLevel += 5000;
                    GetComponent<LiveShowMainCode>().PlayMaxGiftAnimation();
                    StartCoroutine(GiftTipsOnShow(5000));
                    // Setting MaxGiftTime to 0 empties the max bar on the next UpdateGiftCost and
                    // closes this gate until it reaches 180 again.
                    GetComponent<LiveShowMainCode>().MaxGiftTime = 0;
                    JuLiangSDK.gt_am_tv(0,0,1,0);
                })
            };
            // The click is reported before the video request is sent, so it is recorded whether or
            // not the completion callback ever runs.
            JuLiangSDK.gt_ad_button_click(adsData.ads_type,adsData.ads_position_type,adsData.ads_position);
            MainCommand.Send("ADS_PlayVideo", adsData);
        }
        else
        {
            MainCommand.Send("TipsPanel_ShowTextTips", "正在补货中...");
        }
    }
    
    /// <summary>
    /// Refreshes the player row and the gift panel from current state, both at the start of
    /// LiveShowMatchRank and on each of its row steps. CandyGiftPrice is only displayed here, so it
    /// shows whatever CandyGiftCost last computed, or its initial value before any candy gift.
    /// </summary>
    public void UpdateGiftCost()
    {
        var content = transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").gameObject;
        content.transform.Find("Member10").transform.Find("Text3").transform
            .GetComponent<Text>().text = GiftLevel.ToString("f0");
        content.transform.Find("Member10").transform.Find("Text2").transform
            .GetComponent<Text>().text =_playerInfo.PlayerName; 
        GiftPrice = _playerInfo.EarningsPerSecond*10;
        transform.Find("Live/Match/DownPanel/SingleGift/Text2").transform
            .GetComponent<Text>().text = GiftPrice.ToViewString();
        transform.Find("Live/Match/DownPanel/CandyGift/Text2").transform
            .GetComponent<Text>().text = CandyGiftPrice.ToViewString();
        objGiftNum.GetComponent<Text>().text = GiftNum.ToString("f0")+ "个";
        SingleGiftBar.transform.localScale = new Vector3(GetComponent<LiveShowMainCode>().SingleGiftTime/600,1,1);
        // The max bar grows with MaxGiftTime and is capped at 1 from 180 on, the same threshold
        // MaxGiftCost requires. The single bar above has no such cap.
        var MaxGiftBarValue = GetComponent<LiveShowMainCode>().MaxGiftTime / 180;
        if (MaxGiftBarValue > 1)
        {
            MaxGiftBarValue = 1;
        }
        MaxGiftBar.transform.localScale = new Vector3(MaxGiftBarValue,1,1);
    }
}
