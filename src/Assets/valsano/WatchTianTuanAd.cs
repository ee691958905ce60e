/*
 * Handles two ways to recruit a figure, a rewarded video ad and a 500 black card purchase. Each
 * picks a random figure from 1 to 11 and passes it to TianTuanEffect.UpLevel on the same object.
 * Also opens and closes the panel, and UpdateData must supply PlayerInfo before any of this runs.
 */
using valsano;
using valsano.Core;
using UnityEngine;
using Random = UnityEngine.Random;

public class WatchTianTuanAd : MonoBehaviour

{
    public static WatchTianTuanAd instanceWatchTianTuanAd;
    public int figureNumber;
    private PlayerInfo _playerInfo;

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }

    public void WatchBaiJiaTianTuanAd()
    {
        if (_playerInfo.BaijiaTianTuanButtonAdTimes == 0)
        {
            MainCommand.Send("TipsPanel_ShowTextTips", "剩余次数不足!");
            return;
        }

        ADSData adsData = new ADSData();
        adsData.ads_type = "视频";
        adsData.ads_position_type = "败家天团";
        adsData.ads_position = "免费召唤";
        // The reward runs only when this action is called after the video; the ad use is spent
        // inside UpLevel through type 0.
        adsData.ads_completedAction = () =>
        {
            print("领取败家天团");
            TianTuanAdSucceed();
        };
        JuLiangSDK.gt_ad_button_click(adsData.ads_type, adsData.ads_position_type, adsData.ads_position);
        MainCommand.Send("ADS_PlayVideo", adsData);
    }

    public void TianTuanAdSucceed()
    {
        // The integer Random.Range excludes 12, giving 1 to 11, the figures UpLevel handles.
        figureNumber = Random.Range(1, 12);
        transform.GetComponent<TianTuanEffect>().UpLevel(figureNumber, 0);
    }

    public void TianTuanCostBlackCard()
    {
        // Sent before the balance check, so it goes out even when the purchase is refused.
        MainCommand.Send("确定");

        if (_playerInfo.HeiKaNumber < 500)
        {
            MainCommand.Send("TipsPanel_ShowTextTips", "剩余黑卡不足!");
            return;
        }

        figureNumber = Random.Range(1, 12);
        transform.GetComponent<TianTuanEffect>().UpLevel(figureNumber, 1);
        // The balance change is sent as a message carrying the current count minus 500 rather than
        // written here.
        MainCommand.Send("SUPPanel_SetHeiKaNum", _playerInfo.HeiKaNumber - 500);
    }

    public void OpenBaiJiaTianTuan()
    {
        transform.Find("BaiJiaTianTuan/TopPanel/Kuang/BlackCard").transform.GetComponent<UnityEngine.UI.Text>().text =
            _playerInfo.HeiKaNumber.ToString("f0");
        transform.GetComponent<ScrollingCanvas>().enabled = true;
        transform.GetComponent<TianTuanEffect>().TianTuanUpDate();
        MainCommand.Send("DownBtnPanelMediator_BaijiaTianTuanButtonRedPoint");
    }

    public void CloseBaiJiaTianTuan()
    {
        transform.GetComponent<ScrollingCanvas>().enabled = false;
    }
}
