/*
 * View for the title-upgrade popup. UpdateData fills the player name, the formatted cumulative
 * burned money, and the current title. Close sends the close and cancel commands. The ad button
 * sends confirm, builds an ADSData for a rewarded video, reports the click to JuLiangSDK, then
 * requests playback.
 */
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;
using UnityEngine.Events;

public class TitleUpPanel : MonoBehaviour
{
    public Button CloseButton;
    public Text FireText;
    public Text NameText;
    public Text TitleText;
    public Button ADSButton;


    private PlayerInfo _playerInfo;

    private void Start()
    {
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("TitleUpPanel_Close");
            MainCommand.Send("取消");
        });

        ADSButton.onClick.AddListener(() =>
        {
            MainCommand.Send("确定");
            ADSData data = new ADSData();
            data.ads_type = "视频";
            data.ads_position_type = "称号提升";
            data.ads_position = "称号奖励领取";
            // Runs only when the video completes: grants 30 through PlayInfo_Add_Heika as a ulong
            // literal, reports the same 30 to the coin tracker, and closes the popup.
            data.ads_completedAction = () =>
            {
                valsano.Core.MainCommand.Send("PlayInfo_Add_Heika", 30ul);

                valsano.JuLiangSDK.gt_get_coins("黑卡", "称号提升", 30);

                valsano.Core.MainCommand.Send("TitleUpPanel_Close");
            };
            valsano.JuLiangSDK.gt_ad_button_click(data.ads_type, data.ads_position_type, data.ads_position);//广告开始点击_巨量

            MainCommand.Send("ADS_PlayVideo", data);
        });
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
        NameText.text = _playerInfo.PlayerName;
        FireText.text = _playerInfo.CumulativeBurnedMoney.ToViewString();
        TitleText.text = _playerInfo.CurrentTitle;
    }
}
