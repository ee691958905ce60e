/*
 * Drives a Unity panel for a timed reward with a cooldown, and passes every state change to the
 * rest of the game as named commands on valsano.Core.MainCommand. UpdateData must run first,
 * because it stores the PlayerInfo that the click handlers and UpdataTime read. LookVideoButton
 * grants the reward at once on the free path, or from an ad's completion callback. The reward is
 * EarningsPerSecond * SUP_DefaultAddTimeDur plus one cardBuild, and granting it stamps
 * SUP_StartCDTime. UpdataTime turns the elapsed cooldown into a countdown, a progress bar and a
 * HeiKa cost. HeiKaButton spends that displayed cost to end the cooldown early.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SUPPanel : MonoBehaviour
{
    public Button CloseButton;
    public Button LookVideoButton;
    public Button HeiKaButton;
    public Image HeiKaImage;
    public Image CoinImage;
    public Text TimeText;
    public Text DescText;
    public Text HeikaNumText;
    public RectTransform LineBackRT;
    public RectTransform LineRT;
    public GameObject Construction;
    public Image IcoImage;
    public Image IcoNameImage;
    public Image LineBackImage;
    public Image LineImage;
    public Image PropleImage;
    public Image PageParentImage;
    private PlayerInfo _playerInfo;
    private bool isfirstsup;
    public Sprite Sprite撒币冷却;
    public Sprite ConsumIcon;

    void Start()
    {
        // Closing sends the panel-close command followed by the "取消" command.
        CloseButton.onClick.AddListener(() =>
        {
            valsano.Core.MainCommand.Send("SUPPanel_Close");
            valsano.Core.MainCommand.Send("取消");
        });
        LookVideoButton.onClick.AddListener(() =>
        {
            Debug.Log("点击了查看视频");
            // Child 2 of LookVideoButton is the marker that UpdataTime switches on for the free
            // use, so its visibility picks the path: an immediate grant here, or an ad otherwise.
            if (LookVideoButton.transform.GetChild(2).gameObject.activeSelf)
            {
                TimeText.text = "00:00:00";
                LineRT.sizeDelta = new Vector2(0, LineRT.sizeDelta.y);
                valsano.Core.MainCommand.Send("SUPPanel_SetIsOnCD",true);
                valsano.Core.MainCommand.Send("AddMoneyEffectPanel_Open",LookVideoButton.GetComponent<RectTransform>().anchoredPosition);
                // The tip shows the same amount as the money command below: for example, 50 per
                // second over a 3600 s add duration gives 180000, formatted with ToViewString.
                valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "获得败家币：" + (_playerInfo.EarningsPerSecond * _playerInfo.SUP_DefaultAddTimeDur).ToViewString() + "  获得建筑许可证+1");
                Game_JsonWrite.gameSaveInstance.game_Status.cardBuild++;
                valsano.Core.MainCommand.Send("金币音效");
                // Stamping SUP_StartCDTime is what UpdataTime measures the cooldown from, so it
                // must happen on every grant path.
                _playerInfo.SUP_StartCDTime = DateTime.Now;
                Debug.Log("免费获得一次");
                // After tutorial 8, FirstSup is bumped and saved to PlayerPrefs. UpdataTime reads
                // it back with a default of 1 and only shows the free marker while it equals 1, so
                // from the second click on (FirstSup 2) the ad path is taken.
                if (_playerInfo.Tutorial_8_IsCompleted)
                {
                    _playerInfo.FirstSup++;
                    PlayerPrefs.SetInt("FirstSup", _playerInfo.FirstSup);
                    // Hiding child 4 of HeiKaButton turns on the HeiKa deduction in the HeiKa
                    // click handler and the grey-out check in UpdataTime.
                    HeiKaButton.transform.GetChild(4).gameObject.SetActive(false);
                    HeiKaButton.transform.GetChild(0).gameObject.SetActive(true);
                    HeiKaButton.transform.GetChild(1).gameObject.SetActive(true);
                    HeiKaButton.transform.GetChild(2).gameObject.SetActive(true);
                    HeiKaButton.transform.GetChild(3).gameObject.SetActive(true);
                }
                else
                {
                    // Before tutorial 8 is done, the money is added through a command and the
                    // free-click command is sent; FirstSup is left unchanged.
                    valsano.Core.MainCommand.Send("PlayInfo_Add_BaijiaMoney", _playerInfo.EarningsPerSecond * _playerInfo.SUP_DefaultAddTimeDur);
                    valsano.Core.MainCommand.Send("SUPPanel_FreeSUPButtonClicked");
                }
            }
            else
            {
                // The ad path performs the same reward steps, but defers them into
                // ads_completedAction, which is handed to whatever handles ADS_PlayVideo.
                ADSData data = new ADSData();
                data.ads_type = "视频";
                data.ads_position_type = "撒币";
                data.ads_position = "获得";
                data.ads_completedAction = () => {
                    TimeText.text = "00:00:00";
                    LineRT.sizeDelta = new Vector2(0, LineRT.sizeDelta.y);
                    valsano.Core.MainCommand.Send("AddMoneyEffectPanel_Open",LookVideoButton.GetComponent<RectTransform>().anchoredPosition);
                    valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "获得败家币：" + (_playerInfo.EarningsPerSecond * _playerInfo.SUP_DefaultAddTimeDur).ToViewString() + "  获得建筑许可证+1");
                    Game_JsonWrite.gameSaveInstance.game_Status.cardBuild++;
                    valsano.Core.MainCommand.Send("金币音效");
                    _playerInfo.SUP_StartCDTime = DateTime.Now;
                    valsano.Core.MainCommand.Send("SUPPanel_SetIsOnCD",true);
                };
                // The click is reported to JuLiangSDK with the same type and position fields
                // before the video is requested.
                valsano.JuLiangSDK.gt_ad_button_click(data.ads_type, data.ads_position_type, data.ads_position);
                valsano.Core.MainCommand.Send("ADS_PlayVideo", data);
            }
        });
        HeiKaButton.onClick.AddListener(() =>
        {
            // The grey sprite name doubles as the "not enough HeiKa" flag that UpdataTime sets, so
            // this gate depends on that asynchronous sprite load having finished.
            if (HeiKaImage.sprite.name == "项目解锁按钮灰")
            {
                valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "黑卡不足");
                return;
            }
            LineRT.sizeDelta = new Vector2(0, LineRT.sizeDelta.y);
            // Sending SetIsOnCD false ends the cooldown; the next UpdateData then shows the reward
            // button again.
            valsano.Core.MainCommand.Send("SUPPanel_SetIsOnCD",false);
            valsano.Core.MainCommand.Send("确定");
            // The cost comes from HeikaNumText, which UpdataTime rewrites every tick, so it
            // charges whatever was last displayed.
            valsano.JuLiangSDK.gt_cost_coins("黑卡", "撒币重置CD", int.Parse(HeikaNumText.text));
            // HeiKa is only deducted once child 4 has been hidden, which the tutorial branch of
            // the free grant does; before that, the reset costs nothing.
            if (!HeiKaButton.transform.GetChild(4).gameObject.activeSelf)
            {
                valsano.Core.MainCommand.Send("SUPPanel_SetHeiKaNum",_playerInfo.HeiKaNumber - ulong.Parse( HeikaNumText.text));
            }
        });

    }
    /// <summary>
    /// Stores the PlayerInfo for later clicks and ticks, then lays out the cooldown view or the
    /// ready view from IsOnCD_In_SUP.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
        if (_playerInfo.IsOnCD_In_SUP)
        {
            LookVideoButton.gameObject.SetActive(false);
            CoinImage.gameObject.SetActive(false);
            Construction.SetActive(false);
            // This rewrites the text and sprite only when the text is not already one of the two
            // cooldown strings, so repeated calls keep the "已充满电" text that UpdataTime sets.
            if (DescText.text != "充电中..." && DescText.text != "已充满电")
            {
                DescText.text = "充电中...";
                // Sprites are compared by name, and reassigned only when different, to avoid
                // redundant sprite swaps.
                if (PropleImage.sprite == null || PropleImage.sprite.name != "撒币冷却")
                {
                    PropleImage.sprite = Sprite撒币冷却;
                }
            }
        }
        else
        {
            if (PropleImage.sprite == null || PropleImage.sprite.name != "ConsumIcon")
            {
                PropleImage.sprite = ConsumIcon;
            }
            DescText.text = "疯狂撒币立即获取";
            CoinImage.gameObject.SetActive(true);
            // HeiKaButton is hidden when off cooldown; UpdataTime shows it again while a cooldown
            // is running.
            HeiKaButton.gameObject.SetActive(false);
            LookVideoButton.gameObject.SetActive(true);
            Construction.SetActive(true);
            TimeText.text = "一小时收益";
        }
    }

    /// <summary>
    /// Meant to be called repeatedly. It resets the bar, refreshes the free-use marker, and while
    /// on cooldown updates the countdown, bar width, HeiKa cost and button sprite.
    /// </summary>
    public void UpdataTime()
    {
        LineRT.sizeDelta = new Vector2(0, LineRT.sizeDelta.y);
        // Before UpdateData has supplied a PlayerInfo there is nothing to show, so only the bar
        // reset above takes effect.
        if (_playerInfo == null)
        {
            return;
        }
        //免费字幕
        if (_playerInfo.Tutorial_8_IsCompleted)
        {
            _playerInfo.FirstSup = PlayerPrefs.GetInt("FirstSup", 1);
            if (_playerInfo.FirstSup == 1)
            {
                LookVideoButton.transform.GetChild(0).gameObject.SetActive(false);
                LookVideoButton.transform.GetChild(1).gameObject.SetActive(false);
                LookVideoButton.transform.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                LookVideoButton.transform.GetChild(0).gameObject.SetActive(true);
                LookVideoButton.transform.GetChild(1).gameObject.SetActive(true);
                LookVideoButton.transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        // Off cooldown, the ready layout from UpdateData stays as it is.
        if (!_playerInfo.IsOnCD_In_SUP)
            return;
        var diffTimeDouble = (DateTime.Now - _playerInfo.SUP_StartCDTime).TotalSeconds;
        // Once the elapsed time reaches the cooldown length, the bar is filled to LineBackRT's
        // width and the cooldown is ended by command.
        if (diffTimeDouble >= _playerInfo.SUP_DefaultCDTimeDur)
        {
            DescText.text = "已充满电";
            HeiKaButton.gameObject.SetActive(false);
            TimeText.text = "00:00:00";
            LineRT.sizeDelta = new Vector2(LineBackRT.rect.width, LineRT.sizeDelta.y);
            HeiKaButton.gameObject.SetActive(false);
            valsano.Core.MainCommand.Send("SUPPanel_SetIsOnCD",false);
        }
        else
        {
            DescText.text = "充电中...";
            HeiKaButton.gameObject.SetActive(true);
            long seconds = 0;
            long minutes = 0;
            long hours = 0;
            // Elapsed seconds are truncated before subtracting. With a 3600 s cooldown and 100.7 s
            // elapsed, 3500 s remain, which shows as 00:58:20.
            long remainingSeconds = _playerInfo.SUP_DefaultCDTimeDur - (long)diffTimeDouble;
            seconds = remainingSeconds % 60;
            minutes = remainingSeconds / 60 % 60;
            hours = remainingSeconds / 3600;
            TimeText.text = $"{hours.ToString("#00")}:{minutes.ToString("#00")}:{seconds.ToString("#00")}";
            // The bar width is the unrounded elapsed fraction of the back bar: 100.7 / 3600 of its
            // width.
            LineRT.sizeDelta = new Vector2(((float)(diffTimeDouble / _playerInfo.SUP_DefaultCDTimeDur)) * LineBackRT.rect.width, LineRT.sizeDelta.y);
            // The cost is one HeiKa per thirtieth of the cooldown still left, rounded up. For 3600
            // s, a unit is 120 s, and 3500 s left costs 29 with a remainder of 20, so 30.
            // Cooldowns under 30 s use a 1 s unit, so the cost then equals the seconds left.
            int costTimes = _playerInfo.SUP_DefaultCDTimeDur / 30;
            if(costTimes == 0)
            {
                costTimes = 1;
            }
            long heikaCost = remainingSeconds / costTimes;
            long temp = remainingSeconds % costTimes;
            if (temp != 0)
                heikaCost++;
            HeikaNumText.text = heikaCost.ToString();
            string filename = "项目解锁按钮亮";
            // The grey sprite is chosen only when the player holds fewer HeiKa than the cost,
            // tutorial 8 is complete, and the deduction is active (child 4 hidden).
            if ((long)_playerInfo.HeiKaNumber < heikaCost && _playerInfo.Tutorial_8_IsCompleted
                && !HeiKaButton.transform.GetChild(4).gameObject.activeSelf)
            {
                filename = "项目解锁按钮灰";
            }
            // The sprite is only reloaded from the "主界面" bundle when its name differs from the
            // wanted one, so a steady state triggers no loads.
            if (HeiKaImage.sprite.name != filename)
            {
                RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 " + filename + " url=" + ar.URL);
                    }

                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            var sprite = ar.Get<Sprite>(filename);
                            HeiKaImage.sprite = sprite;
                        }
                        else
                        {
                            Debug.LogError("加载 " + filename + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                });
            }
        }
    }

}
