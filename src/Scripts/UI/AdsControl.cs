/*
 * Publishes its instance through a static field in Awake. ShowReward maps a reward number to the
 * tracking labels and completion action of an ADSData, logs the button click and sends the data as
 * ADS_PlayVideo. The completion action runs only if the handler plays the video to the end, and
 * the return value only reports whether that command has a registered handler.
 */
using UnityEngine;
using valsano;
using valsano.Core;

/// <summary>
/// 激励视频：按奖励编号播放视频，看完后发放对应的奖励
/// </summary>
public class AdsControl : MonoBehaviour
{
    public static AdsControl instanceAdsControl;   //当前脚本实例

    public MoveBoat moveBoat;   //海天盛筵的船：看完视频后开船
    public LargeValue conAddAdsFly;   //大飞钱看视频后领取的金币

    private void Awake()
    {
        instanceAdsControl = this;
    }

    /// <summary>
    /// 播放激励视频，看完后发放奖励。返回视频能否播放（游戏里有没有播放视频的处理）
    /// </summary>
    /// <param name="placement">奖励编号：0随机事件 1黑卡 2打卡宝箱 8大飞钱 9海天盛筵 10海天冷却 11拍电影次数</param>
    public bool ShowReward(int placement)
    {
        GameManager manage = GameManager.instanceGameManager;
        ADSData data = new ADSData();
        data.ads_type = "视频";
        switch (placement)
        {
            case 0:
                data.ads_position_type = "大新闻";
                data.ads_position = "随机事件领取";
                data.ads_completedAction = manage.RandomFunTemp;
                break;
            case 1:
                data.ads_position_type = "黑卡福袋";
                data.ads_position = "福袋领取";
                data.ads_completedAction = () =>
                {
                    manage.heikaTextUpdate(manage.getHeika());
                };
                break;
            case 2:
                data.ads_position_type = "每日任务";
                // The hour is read at click time: 13:59 gives the midday label, and 14:00 onward
                // gives the evening one.
                data.ads_position = System.DateTime.Now.Hour < 14 ? "午间登录领取" : "晚间登录领取";
                data.ads_completedAction = () =>
                {
                    //打卡宝箱的奖励由调用方（getDakaBtn）在这里返回真之后发放
                };
                break;
            case 8:
                LargeValue flyCoin = conAddAdsFly;
                data.ads_position_type = "大空投包";
                data.ads_position = "大空投包领取";
                data.ads_completedAction = () =>
                {
                    // Pays the value conAddAdsFly held when ShowReward ran; reassigning the field
                    // before the video ends does not change the payout.
                    EffectToolFuc.effectToolInstance.CoinAdd(flyCoin);
                };
                break;
            case 9:
                data.ads_position_type = "海天盛筵";
                data.ads_position = "豪华盛宴";
                data.ads_completedAction = () =>
                {
                    moveBoat.CompentShowHaitian(true);
                    manage.Ads_HaitianVideo();
                };
                break;
            case 10:
                data.ads_position_type = "海天盛筵";
                data.ads_position = "加速";
                data.ads_completedAction = () =>
                {
                    moveBoat.MoveStartBoat();
                    manage.haitianCdAds();
                };
                break;
            case 11:
                data.ads_position_type = "娱乐业";
                data.ads_position = "电影体力";
                data.ads_completedAction = manage.WatchMovie;
                break;
        }
        JuLiangSDK.gt_ad_button_click(data.ads_type, data.ads_position_type, data.ads_position);
        MainCommand.Send("ADS_PlayVideo", data);
        // This checks registration, not playback: it is true whenever a handler is registered for
        // ADS_PlayVideo, such as ADSProxy's after its Init, even if the video then fails.
        return MainCommand.Exists("ADS_PlayVideo");
    }
}
