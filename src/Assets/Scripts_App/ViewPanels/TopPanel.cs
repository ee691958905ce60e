/*
 * Shows player stats in the top bar and turns button clicks into MainCommand messages, most of
 * them followed by a second command. The mediator calls PlayerInfoDataUpdate to copy player fields
 * into the texts and head sprite and to pass the info on to the effect tool. It calls UpdataTime
 * on each timer tick to show the remaining double-speed time from the last stored info.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;

public class TopPanel : MonoBehaviour
{
    public Button HeadImg, TitleImg;
    public Text TitleText;
    public GameObject HekaImgBG;
    public Text HeiKaText;
    public GameObject GetHeikaImg;
    public Button RankImg;
    public Text RankingText;
    public GameObject BaijiaImg;
    public Text BaijiaText;
    public GameObject CoinImgBG;
    public Text CoinText;
    public Text PerScondsText;
    public GameObject BlackCardAdd;
    public Image RedTagImage;
    public GameObject MaskAll, Mask1, Mask2;
    public Button TaskButton, KuoZhangButton;
    public Button SupButton, DoubleButton;
    public Text DoubleTimeText;
    public Button UpButton;
    private PlayerInfo _playerInfo;
    private int[] arr = new int[2] { 0, 1 };
    /// <summary>
    /// Records whether the previous tick still had double-speed time left, so the end-of-buffer
    /// commands are sent once per expiry.
    /// </summary>
    private bool doubelspeed = false;
    // Use this for initialization
    void Start ()
    {
        HeadImg.onClick.AddListener(openPlayerPanel);
        TitleImg.onClick.AddListener(openPlayerPanelTitleImage);
        // BlackCardAdd must carry a Button component, or this line throws.
        BlackCardAdd.GetComponent<Button>().onClick.AddListener(()=>
        {
            MainCommand.Send("OpenBlackCard");
        });
        TaskButton.onClick.AddListener(() =>
        {
            MainCommand.Send("MiddleTopLine_TaskButton_Clicked");
            MainCommand.Send("确定");
        });
        KuoZhangButton.onClick.AddListener(()=> 
        {
            MainCommand.Send("MiddleTopLine_ExtensionButton_Clicked");
            MainCommand.Send("确定");
        });
        SupButton.onClick.AddListener(()=> 
        {
            MainCommand.Send("SUPPanel_Open");
            MainCommand.Send("确定");
        });
        DoubleButton.onClick.AddListener(() => 
        {
            MainCommand.Send("DownBtnPanel_DoubleOpenButton_Clicked");
            MainCommand.Send("确定");
        });

        UpButton.onClick.AddListener(() => 
        {
            MainCommand.Send("MiddleTopLine_BuyTimesBtn_Clicked");
            MainCommand.Send("点击音效2");
        });
    }

    private void openPlayerPanel()
    {
        MainCommand.Send("PlayerPanel_Open");
        MainCommand.Send("确定");
    }

    private void openPlayerPanelTitleImage()
    {
        MainCommand.Send("PlayerPanel_Open");
        MainCommand.Send("确定");
    }

    // Update is called once per frame
    void Update ()
    {
        
    }

    public void PlayerInfoDataUpdate(PlayerInfo info)
    {
        _playerInfo = info;

        TitleText.text = info.CurrentTitle;
        CoinText.text = info.CurrentBurnedMoney.ToViewString();
        HeiKaText.text = info.HeiKaNumber.ToString();
        RankingText.text = info.Ranking.ToString();
        BaijiaText.text = info.BaiJiaMoney.ToViewString();
        // HeadImageIndex must be a valid index into HeadSpriteList.
        HeadImg.image.sprite = info.HeadSpriteList[info.HeadImageIndex];
        PerScondsText.text = info.EarningsPerSecond.ToViewString() + "/s";

        EffectToolFuc.effectToolInstance.UpdateData(info);
    }

    public void UpdataTime()
    {
        // Before the first PlayerInfoDataUpdate there is nothing to count down, so the text is
        // left as it is.
        if (_playerInfo == null)
        {
            return;
        }
        // This is negative once the end time has passed; it is measured against the local clock.
        double time = (_playerInfo.DoubleSpeedEndDateTime - DateTime.Now).TotalSeconds;
        if (time >= 0)
        {
            long temp = 0;
            long hour = 0;
            long min = 0;
            // Fractional seconds are cut off; for example, 3725.6 becomes 3725, which gives 1
            // hour, 2 minutes and 5 seconds, shown as "01:02:05".
            long second = (long)time;
            temp = second % 60;
            min = second / 60 % 60;
            // Hours don't wrap at 24, so 90000 seconds shows as "25:00:00".
            hour = second / 3600;
            DoubleTimeText.text = hour.ToString("#00") + ":" + min.ToString("#00") + ":" + temp.ToString("#00");
            doubelspeed = true;
        }
        else
        {
            DoubleTimeText.text = "00:00:00";
            // The commands fire only when the previous tick was still running, so info that
            // arrives already expired sends nothing.
            if (doubelspeed)
            {
                doubelspeed = false;
                MainCommand.Send("DoubleSpeedPanel_DoubleSpeedBufferOver");
                MainCommand.Send("DoubleSpeedBtn_StartBreath");
            }
        }
    }
}
