/*
 * Runs a timed live-show cycle whose phase is held in LiveShowType: 0 is a waiting countdown, 1 is
 * a 72-hour match and 2 is the result phase. Init either restores state from PlayerPrefs or resets
 * it, starts the coroutine for the current phase, and then saves every second. JoinMatch,
 * MatchTimeOver and GetLiveShowReward move between phases by stopping and restarting named
 * coroutines. UI and match work go to the sibling LiveShowMatch, LiveShowRandomMember and
 * OpenAndCloseLiveShow components. During a match the coroutine also adds a gift every ten
 * minutes, up to ten, and copies the count into the PlayerInfo passed to UpdateData.
 */
using DG.Tweening;
using valsano.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

// 直播主程序
public class LiveShowMainCode : MonoBehaviour
{
    public GameObject GamePanelLiveShow;                   // 游戏主界面里的LiveShow
    public GameObject WaitTimeCountDownText;               // 幕前等待时间倒计时
    public GameObject MatchTimeCountDownText;              // 直播比赛倒计时
    public GameObject text2;                               // 祝福UI

    /// <summary>
    /// Saved and restored as a string by Save and ReadSave, so any other value survives a reload
    /// but starts neither coroutine.
    /// </summary>
    public int LiveShowType;                               // 0幕前等待、1比赛中、2比赛结算
    public bool sssave;                                    // 继续直播读取存档，直播结束清楚存档
    public double BaiJiaBi;                                // 预留 价格比例
    public double GiftPrice;                               // 预留 礼物价格
    public int MaxGifts;                                   // 预留 满礼物限制数量
    public int MatchTime;                                  // 本次直播比赛剩余时间
    public int WaitTime;                                   // 距离下次直播剩余时间
    /// <summary>
    /// In this class the field is only reset to 0, saved and restored.
    /// </summary>
    public int BlackCardReward;                            // 每次抽到黑卡概率4/1000，抽到后次数设为0，计算概率提升 抽到的数值加7概率，如never抽到就是7/1000，7+1000就是第二次，本次奖励黑卡次数，
    public int NowRank;                                    // 当前排名
    public string TimeCount;                               // 显示时间
    public int LiveShowOfflineTime;                        // 玩家掉线时的时间
    public int LiveShowNowTime;                            // 玩家回来时的时间
    public Coroutine coroutine;

    public GameObject SingleGiftAnimation;                 // 回合礼物动画
    public GameObject MaxGiftAnimation;                    // 满500礼物动画
    public GameObject CandyGiftAnimation;                  // 中奖礼物动画

    private PlayerInfo _playerInfo;

    /// <summary>
    /// Both timers count whole seconds even though they are floats; the match coroutine clamps
    /// SingleGiftTime at 600 and MaxGiftTime at 180.
    /// </summary>
    public float SingleGiftTime;                           // 回合礼物倒计时
    public float MaxGiftTime;                              // 500礼物倒计时
    public GameObject SingleCountDown;                     // 总倒计时GameObject
    public GameObject MaxCountDown;                        // 500礼物倒计时GameObject

    public int LiveRockTipsTime;                           // 提示间隔时间

    public void Init()
    {
        // ReadSave already starts the coroutine for the loaded phase. The Stop/Start pairs below
        // then restart it by name, so only one copy keeps running.
        if (sssave)
        {
            ReadSave();
        }
        else
        {
            MatchTime = 0;
            // A fresh start waits 18000 seconds, shown as 05:00:00. It is saved at once so that a
            // later load with sssave finds these values.
            WaitTime = 18000;
            BlackCardReward = 0;
            NowRank = 10;
            LiveShowType = 0;
            Save();
        }

        if (LiveShowType == 0)
        {
            StopCoroutine("WaitTimeCountDown");
            StartCoroutine("WaitTimeCountDown");
        }
            
        if(LiveShowType == 1)
        {
            StopCoroutine("MatchTimeCountDown");
            StartCoroutine("MatchTimeCountDown");
            transform.GetComponent<LiveShowMatch>().StartLiveShowMatch();
            transform.GetComponent<LiveShowRandomMember>().ReadLivesShowMember();
        }

        // Writes PlayerPrefs once a second, starting after one second, so stored state lags the
        // fields by about a second at most.
        InvokeRepeating("Save", 1, 1);
        transform.GetComponent<OpenAndCloseLiveShow>().OpenGamePanelFF();

        LiveRockTipsTime = 0;

        // Assigned after the countdown has started; this is in time because the coroutine first
        // touches the text only after its one-second wait.
        GamePanelLiveShow = transform.parent.Find("GamePanel/LiveShow").gameObject;
        WaitTimeCountDownText = GamePanelLiveShow.transform.GetChild(0).gameObject;
    }

    // 保存数据
    public void Save()
    {
        PlayerPrefs.SetString("MatchTime", MatchTime.ToString());
        PlayerPrefs.SetString("WaitTime", WaitTime.ToString());
        PlayerPrefs.SetString("BlackCardReward", BlackCardReward.ToString());
        PlayerPrefs.SetString("NowRank", NowRank.ToString());
        // Every value is stored as a string and read back with int.Parse in ReadSave.
        PlayerPrefs.SetString("GiftLevel", transform.GetComponent<LiveShowMatch>().GiftLevel.ToString());
        PlayerPrefs.SetString("LiveShowType", LiveShowType.ToString());
        
        PlayerPrefs.SetString("GiftNum", transform.GetComponent<LiveShowMatch>().GiftNum.ToString());
         
        for (int i = 1; i <= 9; i++)
        {
            // The texts of Member1 to Member9 are stored under the keys MemberLevel1 to
            // MemberLevel9.
            PlayerPrefs.SetString("MemberLevel" + i, transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").transform.Find("Member" + i).transform.Find("Text3").transform.GetComponent<Text>().text.ToString());
        }
        // When AIOutput holds fewer than 5 entries, nothing is written and the earlier AIMember
        // keys stay as they were.
        if (transform.GetComponent<LiveShowRandomMember>().AIOutput.Length >= 5)
        {
            for (int i = 0; i < transform.GetComponent<LiveShowRandomMember>().AIOutput.Length; i++)
            {
                PlayerPrefs.SetString("AIMember" + i, transform.GetComponent<LiveShowRandomMember>().AIOutput[i].ToString("f0"));
            }
        }
    }

    // 读取数据
    public void ReadSave()
    {
        // Missing keys fall back to defaults: 300 seconds of waiting, rank 10 and GiftNum 1. A
        // stored string that is not an integer makes int.Parse throw.
        MatchTime = int.Parse(PlayerPrefs.GetString("MatchTime", "0"));
        WaitTime = int.Parse(PlayerPrefs.GetString("WaitTime", "300"));
        BlackCardReward = int.Parse(PlayerPrefs.GetString("BlackCardReward", "0"));
        NowRank = int.Parse(PlayerPrefs.GetString("NowRank", "10"));
        transform.GetComponent<LiveShowMatch>().GiftLevel = int.Parse(PlayerPrefs.GetString("GiftLevel", "0"));
        LiveShowType = int.Parse(PlayerPrefs.GetString("LiveShowType", "0"));
        transform.GetComponent<LiveShowMatch>().GiftNum = int.Parse(PlayerPrefs.GetString("GiftNum", "1"));
       

        if (LiveShowType == 0)
        {
            StopCoroutine("WaitTimeCountDown");
            StartCoroutine("WaitTimeCountDown");
        }
            
        if (LiveShowType == 1)
        {
            StopCoroutine("MatchTimeCountDown");
            StartCoroutine("MatchTimeCountDown");
            transform.GetComponent<LiveShowMatch>().StartLiveShowMatch();
        }

        for (int i = 1; i <= 9; i++)
        {
            // A missing key shows the member's own index, e.g. Member3 shows "3".
            transform.Find("Live/Match/MiddlePanel/Rank&Platform/Display/Content").transform.Find("Member" + i).transform.Find("Text3").transform.GetComponent<Text>().text = PlayerPrefs.GetString("MemberLevel" + i, i.ToString("f0"));
        }

        // The new array always has 9 entries, whatever length was saved; missing AIMember keys
        // become 0.
        transform.GetComponent<LiveShowRandomMember>().AIOutput = new int[9];
        
        for (int i = 0; i < transform.GetComponent<LiveShowRandomMember>().AIOutput.Length; i++)
        {
            transform.GetComponent<LiveShowRandomMember>().AIOutput[i] = int.Parse(PlayerPrefs.GetString("AIMember" + i, "0"));
        }
    }

    // 时间转换
    public void TimeTransform(int TimeNum)
    {
        // Example: 3725 gives hour 1, minute 2 and second 5, so the text is "01:02:05". Hours are
        // not capped, so a full match shows "72:00:00".
        int hour = TimeNum / 3600;
        int minute = (TimeNum - hour * 3600) / 60;
        int second = TimeNum - hour * 3600 - minute * 60;
        TimeCount = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
    }

    #region 计时器
    /// <summary>
    /// 幕前等待倒计时
    /// </summary>
    private IEnumerator WaitTimeCountDown()
    {
        while (true)
        {
            // The first decrement happens one second after start. At zero, WaitTimeOver stops this
            // coroutine, but the display below is still set to 00:00:00 before the next yield.
            yield return new WaitForSeconds(1);
            if (WaitTime > 0)
                WaitTime--;
            else
            {
                WaitTime = 0;
                WaitTimeOver();
            }
            TimeTransform(WaitTime);
            WaitTimeCountDownText.transform.GetComponent<Text>().text = TimeCount;
        }
    }
    /// <summary>
    /// 数据同步
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        // Must be called before a match adds its first gift, because MatchTimeCountDown writes
        // RockGiftNum through this reference.
        _playerInfo = playerInfo;
    }
    /// <summary>
    /// 幕后等待结束
    /// </summary>
    public void WaitTimeOver()
    {
        // Only stops the countdown; a match begins only when JoinMatch is called.
        StopCoroutine("WaitTimeCountDown");
    }

    // 加入比赛
    public void JoinMatch()
    {
        LiveShowType = 1;
        // 72 hours is 259200 seconds. GiftNum restarts at 1 for every new match.
        MatchTime = 72 * 3600;
        StopCoroutine("MatchTimeCountDown");
        StartCoroutine("MatchTimeCountDown");
        transform.GetComponent<LiveShowMatch>().GiftNum = 1;
        transform.GetComponent<LiveShowMatch>().StartLiveShowMatch();
        transform.GetComponent<OpenAndCloseLiveShow>().JoinCloseLiveShow();
        transform.GetComponent<OpenAndCloseLiveShow>().MatchOpenLiveShow();
    }
    /// <summary>
    /// 比赛结束倒计时
    /// </summary>
    private IEnumerator MatchTimeCountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            SingleGiftTime++;
            MaxGiftTime++;
            if (MaxGiftTime >= 3 * 60)
            {
                MaxGiftTime = 3 * 60;
            }
            if (SingleGiftTime >= 10 * 60)
            {
                SingleGiftTime = 10 * 60;
            }
            
            // Example: with SingleGiftTime at 75, 525 seconds remain, giving minute 8 and second
            // 45, so the text is "08:45".
            int Minute = (10 * 60 - (int)SingleGiftTime) / 60;
            int Second = 10 * 60 - (int)SingleGiftTime - Minute * 60;
            string _SingleTimeCount = Minute.ToString("D2") + ":" + Second.ToString("D2");
            SingleCountDown.transform.GetComponent<Text>().text = _SingleTimeCount;

            // This class never lowers MaxGiftTime, so once it reaches 180 this display stays at
            // "00:00" unless another component resets it.
            Minute = (3 * 60 - (int)MaxGiftTime) / 60;
            Second = 3 * 60 - (int)MaxGiftTime - Minute * 60;
            string _MaxGiftTime = Minute.ToString("D2") + ":" + Second.ToString("D2");
            MaxCountDown.transform.GetComponent<Text>().text = _MaxGiftTime;

            // After ten minutes a gift is added and the timer restarts. Once GiftNum reaches 10,
            // the timer stays clamped at 600 and its display stays at "00:00".
            if (SingleGiftTime >= 600 && transform.GetComponent<LiveShowMatch>().GiftNum < 10)
            {
                transform.GetComponent<LiveShowMatch>().GiftNum++;
                SingleGiftTime = 0;
                _playerInfo.RockGiftNum = transform.GetComponent<LiveShowMatch>().GiftNum;
                print("增加小火箭");
            }


            if (MatchTime > 0)
            {
                MatchTime--;
            }
            else
            {
                MatchTime = 0;
                MatchTimeOver();
            }
            TimeTransform(MatchTime);
            MatchTimeCountDownText.transform.GetComponent<Text>().text = TimeCount;
            // The game panel text also shows the match time, so during a match both panels show
            // the same countdown.
            WaitTimeCountDownText.transform.GetComponent<Text>().text = TimeCount;
        }
    }
    /// <summary>
    /// 比赛结束
    /// </summary>
    public void MatchTimeOver()
    {
        // When called from the coroutine MatchTime is already 0, so the check below depends only
        // on whether the Live child is active.
        LiveShowType = 2;
        StopCoroutine("MatchTimeCountDown");
        MainCommand.Send("TipsPanel_ShowTextTips", "直播已经结束了！快去查看结果吧！");
        if (this.MatchTime <= 0 && transform.Find("Live").gameObject.activeSelf)
        {
            transform.GetComponent<OpenAndCloseLiveShow>().OpenLiveShow(true);
        }
    }

    /// <summary>
    /// 获取直播结果
    /// </summary>
    public void GetLiveShowReward()
    {
        LiveShowType = 0;
        // The next wait is 3 hours, 10800 seconds, unlike the 5 hours set on a fresh start.
        WaitTime = 3 * 60 * 60;
        StopCoroutine("WaitTimeCountDown");
        StartCoroutine("WaitTimeCountDown");
        transform.GetComponent<LiveShowMatch>().StopLiveShowMatch();
        transform.GetComponent<OpenAndCloseLiveShow>().ResultCloseLiveShow();
    }
    #endregion

    // 礼物动画播放
    public void PlaySingleGiftAnimation()
    {
        // Screen.width is an int, so Random.Range picks an integer from 0 to width minus 1. Each
        // clone is destroyed after 2.8 seconds.
        float randomWidth = Random.Range(0, Screen.width);
        GameObject singleGift = Instantiate(SingleGiftAnimation, new Vector3(randomWidth, 1f, 1), new Quaternion(0, 0, 0, 0), transform.Find("Live/LiveShowAnimation/LiveShowCloneSingleAnimation"));
        singleGift.SetActive(true);
        Destroy(singleGift, 2.8f);
    }

    public void PlayMaxGiftAnimation()
    {
        // Allows only one max-gift animation at a time; a new one is skipped while the container
        // still holds a clone.
        if (transform.Find("Live/LiveShowAnimation/LiveShowCloneMaxAnimation").transform.childCount < 1)
        {
            GameObject maxGift = Instantiate(MaxGiftAnimation, transform.Find("Live/LiveShowAnimation/LiveShowCloneMaxAnimation"));
            maxGift.SetActive(true);
            Destroy(maxGift, 2f);
        }
    }

    public void PlayCandyGiftAnimation()
    {
        float randomWidth = Random.Range(0, Screen.width);
        // Integer ranges with an exclusive top: for a height of 1920 the value falls between 760
        // and 1719.
        float randomHeight = Random.Range(Screen.height / 2 - 200, Screen.height - 200);
        GameObject candyGift = Instantiate(CandyGiftAnimation, new Vector3(randomWidth, randomHeight, 1), new Quaternion(0, 0, 0, 0), transform.Find("Live/LiveShowAnimation/LiveShowCloneCandyAnimation"));
        candyGift.SetActive(true);
        Destroy(candyGift, 1.5f);
    }

    public  void GamePanelCloseLiveShow()
    {
        GamePanelLiveShow.SetActive(false);
    }

    public  void GamePanelOpenLiveShow()
    {
        GamePanelLiveShow.SetActive(true);
    }
}
