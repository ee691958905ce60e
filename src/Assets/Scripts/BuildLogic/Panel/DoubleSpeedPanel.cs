/*
 * Drives the double-speed panel: it wires the close and boost buttons to MainCommand messages,
 * fills its images from two texture bundles loaded asynchronously, and redraws a countdown and
 * progress line each time UpdataTime is called. UpdateData must run before UpdataTime, because the
 * countdown reads the PlayerInfo that UpdateData stores; the mediator calls it on open and then
 * ticks UpdataTime once per second. The countdown also grants a one-time 500 reward, with its flag
 * kept in PlayerPrefs, once the remaining time reaches 28800 seconds.
 */
using DG.Tweening;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using System;
using UnityEngine;
using UnityEngine.UI;


public class DoubleSpeedPanel : MonoBehaviour
{
    public Button CloseButton;
    public Button DoubleSpeedButton;
    public Text DoubleTimeText;
    public RectTransform LineRT;
    public RectTransform LineParentRT;
    public RectTransform IconParentRT;
    public GameObject BlackCardTreasure;
    private PlayerInfo _playerInfo;
    void Start()
    {
        CloseButton.onClick.AddListener(() => {
            MainCommand.Send("DoubleSpeedPanel_Close");
            MainCommand.Send("取消");
        });
        DoubleSpeedButton.onClick.AddListener(() =>
        {
          
            Debug.Log("双倍加速一次");
            // Child 2 is active only while Tutorial_6_IsCompleted is false (see UpdateData), so in
            // that state the boost starts at once, with no ad.
            if (DoubleSpeedButton.transform.GetChild(2).gameObject.activeSelf) {
                MainCommand.Send("DoubleSpeedPanel_DoubleButtonClicked");
                MainCommand.Send("TipsPanel_ShowTextTips", "已开启双倍加速，赚钱更快！");
                MainCommand.Send("确定");
                Debug.Log("免费召唤一次");
            }
            else
            {
                // The ad path sends the same three messages as the free path, but only from
                // ads_completedAction, so they go out after the video completes; the click is
                // reported to the SDK before the play request is sent.
                ADSData ads = new ADSData();
                ads.ads_type = "视频";
                ads.ads_position_type = "双倍加速";
                ads.ads_position = "双倍加速召唤";
                ads.ads_completedAction = new Action(()=> {
                    MainCommand.Send("DoubleSpeedPanel_DoubleButtonClicked");
                    MainCommand.Send("TipsPanel_ShowTextTips", "已开启双倍加速，赚钱更快！");
                    MainCommand.Send("确定");
                });
                // 聚量SDK打点：广告触发
                valsano.JuLiangSDK.gt_ad_button_click(ads.ads_type, ads.ads_position_type, ads.ads_position);
                MainCommand.Send("ADS_PlayVideo",ads);
            }
        });
        init();
    }
    /// <summary>
    /// Each bundle callback can run while loading is unfinished (isDone false) and again once done;
    /// sprites are set only on the finished call with no error, found by child path under
    /// PageParent, so a renamed child makes Find return null and the GetComponent call throw.
    /// </summary>
    private void init() {
        // 双倍加速图集
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/DoubleSpeedUp", (ar) => {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 DoubleSpeedUp url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error)) // 加载成功
                {
                    // The same sprite fills both the page image and the icon that rides on the
                    // progress line.
                    Sprite sfj = ar.Get<Sprite>("feij");
                    transform.Find("PageParent/Image").GetComponent<Image>().sprite = sfj;
                    transform.Find("PageParent/Title").GetComponent<Image>().sprite = ar.Get<Sprite>("Ttile");
                    transform.Find("PageParent/Back/People").GetComponent<Image>().sprite = ar.Get<Sprite>("tu");
                    transform.Find("PageParent/LineBackDouble").GetComponent<Image>().sprite = ar.Get<Sprite>("LineBack");
                    transform.Find("PageParent/LineBackDouble/Line").GetComponent<Image>().sprite = ar.Get<Sprite>("Line");
                    transform.Find("PageParent/LineBackDouble/IconParent/Image").GetComponent<Image>().sprite = sfj;
                    transform.Find("PageParent/BlackCardTreasure").GetComponent<Image>().sprite = ar.Get<Sprite>("500");
                }
                else
                {
                    // 加载失败，ar.Error 中有报错信息
                    Debug.LogError("加载 DoubleSpeedUp 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
        // 离线双倍通用图集
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/离线收益和双倍加速通用", (ar) => {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 通用 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error)) // 加载成功
                {
                    transform.Find("PageParent/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("PageBack");
                }
                else
                {
                    // 加载失败，ar.Error 中有报错信息
                    Debug.LogError("加载 通用 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
        // Button children 0–1 and 2–3 are shown in opposite states: before the tutorial is
        // complete only 2 and 3 show and the close button is hidden.
        if (!_playerInfo.Tutorial_6_IsCompleted)
        {
            DoubleSpeedButton.transform.GetChild(0).gameObject.SetActive(false);
            DoubleSpeedButton.transform.GetChild(1).gameObject.SetActive(false);
            DoubleSpeedButton.transform.GetChild(2).gameObject.SetActive(true);
            DoubleSpeedButton.transform.GetChild(3).gameObject.SetActive(true);
            CloseButton.gameObject.SetActive(false);
        }
        else {
            DoubleSpeedButton.transform.GetChild(0).gameObject.SetActive(true);
            DoubleSpeedButton.transform.GetChild(1).gameObject.SetActive(true);
            DoubleSpeedButton.transform.GetChild(2).gameObject.SetActive(false);
            DoubleSpeedButton.transform.GetChild(3).gameObject.SetActive(false);
            CloseButton.gameObject.SetActive(true);
        }
    }
    public void UpdataTime() {
        // Remaining boost time in seconds; it is negative once DoubleSpeedEndDateTime has passed,
        // which takes the reset branch.
        double time = (_playerInfo.DoubleSpeedEndDateTime - DateTime.Now).TotalSeconds;
        if (time >= 0)
        {
            valsano.Core.MainCommand.Send("DoubleSpeedBtn_StopBreath");
            long second = 0 % 60, minute = 0, hour = 0;
            // Truncates to whole seconds and splits them, e.g. 3725.8 gives 3725, second 5, minute
            // 62 % 60 = 2, hour 1, shown as 01:02:05; hours are not capped, so 100 hours prints
            // three digits.
            long intervalSeconds = (long)time;
            second = intervalSeconds % 60;
            minute = intervalSeconds / 60 % 60;
            hour = intervalSeconds / 3600;
            DoubleTimeText.text = hour.ToString("#00") + ":" + minute.ToString("#00") + ":" + second.ToString("#00");
            // Line width is the remaining share of DoubleSpeedMaxTimeDur times the parent width,
            // e.g. 1800 of 3600 seconds in a 400-wide parent gives 200; the icon is then moved to
            // the line's end.
            LineRT.sizeDelta = new Vector2((float)time / (float)_playerInfo.DoubleSpeedMaxTimeDur * LineParentRT.rect.width, LineRT.sizeDelta.y);
            IconParentRT.anchoredPosition = new Vector2(LineRT.sizeDelta.x, IconParentRT.anchoredPosition.y);
            // 连续五次双倍时间广告的奖励
            _playerInfo.DoubleTimeRewardTimes = PlayerPrefs.GetInt("DoubleTimeRewardTimes", 0);
            // 28800 seconds is eight hours remaining; the flag is set and saved before the reward
            // messages, so the next tick sees 1 and does not pay again.
            if (time >= 28800 && _playerInfo.DoubleTimeRewardTimes == 0)
            {
                print("连续看五次双倍时间广告");
                _playerInfo.DoubleTimeRewardTimes = 1;
                PlayerPrefs.SetInt("DoubleTimeRewardTimes", _playerInfo.DoubleTimeRewardTimes);
                MainCommand.Send("PlayInfo_Add_Heika", (ulong)500);
                MainCommand.Send("TipsPanel_ShowTextTips", "获得黑卡：" + 500);
                BlackCardTreasure.SetActive(false);
            }
            // The treasure icon shows only while the reward is unclaimed.
            if (_playerInfo.DoubleTimeRewardTimes == 0)
            {
                BlackCardTreasure.SetActive(true);
            }
            else
            {
                BlackCardTreasure.SetActive(false);
            }
        }
        else
        {
            // After expiry the text and line reset, but the treasure icon and the stored flag are
            // left as they were.
            DoubleTimeText.text = "00:00:00";
            LineRT.sizeDelta = new Vector2(0, LineRT.sizeDelta.y);
            IconParentRT.anchoredPosition = new Vector2(LineRT.sizeDelta.x, IconParentRT.anchoredPosition.y);
        }
    }
}
