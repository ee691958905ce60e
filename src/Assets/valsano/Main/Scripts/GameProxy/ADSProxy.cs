/*
 * Lazily created singleton that, once Init has registered it for ADS_PlayVideo, shows a reward
 * video for the ADSData it receives and relays each stage of the ad as a command. The reward is
 * sent only when the ad closes, and only if the video-complete callback fired earlier for that
 * same show. The reward is the completed command, one more watched-video count and the data's
 * completion action.
 */
using System;
using valsano;
using valsano.Core;

/// <summary>
/// 激励视频：收到 ADS_PlayVideo 后向广告平台请求视频，
/// 视频完整看完并关闭后才发放奖励（执行 ads_completedAction）
/// </summary>
public class ADSProxy : BaseProxy
{
    private static ADSProxy _instance;

    public static ADSProxy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADSProxy();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();

        MainCommand.Register("ADS_PlayVideo", new Action<object>(playVideo));
    }

    private void playVideo(object d)
    {
        // A payload that is not ADSData becomes null, and the first access to data's fields
        // throws.
        ADSData data = d as ADSData;
        // This is a local in each call, so every show tracks its own completion; OnAdClose reads
        // what OnVideoComplete wrote.
        bool completed = false;

        RewardVideoAd.Show(data.ads_position, new RewardVideoAd.Listener
        {
            OnAdShow = () =>
            {
                JuLiangSDK.gt_ad_show(data.ads_type, data.ads_position_type, data.ads_position);
                MainCommand.Send("ADS_PlayVideoOnShow");
            },
            OnVideoComplete = () =>
            {
                completed = true;
            },
            OnVideoError = () =>
            {
                MainCommand.Send("ADS_PlayVideoOnVideoError");
            },
            OnAdClose = () =>
            {
                JuLiangSDK.gt_ad_show_end(data.ads_type, data.ads_position_type, data.ads_position, completed ? "完成" : "失败");
                MainCommand.Send("ADS_PlayVideoOnAdClose");
                // Closing before the video finished still reports the close, but grants nothing.
                if (!completed)
                {
                    return;
                }
                //视频看完，发放奖励
                MainCommand.Send("ADS_PlayVideoCompleted");
                MainCommand.Send("PlayInfo_AddNum_LookADSVideoTimesSum", 1);
                if (data.ads_completedAction != null)
                {
                    data.ads_completedAction();
                }
            },
            OnLoadError = (error) =>
            {
                UnityEngine.Debug.LogError("加载视频失败：" + error);
                MainCommand.Send("ADS_LoadVideoError");
            },
        });
    }
}
