/*
 * Rank-up reward popup. Closing grants heikanumber Heika directly. The get button plays a rewarded
 * video, and on completion it grants ten times that amount. UpdateData draws the player's ranking
 * with digit sprites, using one image for a single digit and two images otherwise.
 */
using valsano;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

public class RankingUpPanel : MonoBehaviour
{
    /// <summary>
    /// Filled by the mediator with ten sprites in which index equals digit.
    /// </summary>
    public Sprite[] NumberSprites;
    public Button CloseButton;
    public Button GetButton;
    public Image RankingImageSingle;
    public Image RankingImageDoubleFirst;
    public Image RankingImageDoubleEnd;
    PlayerInfo _playerInfo;
    /// <summary>
    /// The base reward used by both buttons; the video path gives 5 * 10 = 50.
    /// </summary>
    int heikanumber = 5;

    void Start()
    {
        RectTransform parentRT = transform.parent.GetComponent<RectTransform>();
        // Stretches to the parent's size once, at Start.
        GetComponent<RectTransform>().sizeDelta = new Vector2(parentRT.rect.width, parentRT.rect.height);
        CloseButton.onClick.AddListener(() =>
        {
            //增加5黑卡
            MainCommand.Send("PlayInfo_Add_Heika", (ulong)heikanumber);
            //--聚量内测
            JuLiangSDK.gt_get_coins("黑卡", "排名上升", heikanumber);
            //--聚量内测
            MainCommand.Send("RankingUpPanel_Close");
            MainCommand.Send("取消");
            MainCommand.Send("TipsPanel_ShowTextTips", "获得黑卡X" + heikanumber);
        });
        GetButton.onClick.AddListener(() =>
        {
            MainCommand.Send("确定");
            ADSData aDSData = new ADSData();
            aDSData.ads_type = "视频";
            aDSData.ads_position_type = "排名上升";
            aDSData.ads_position = "排名奖励领取";
            aDSData.ads_completedAction = () =>
            {
                var heika = heikanumber * 10;
                //播放完成需要执行的事
                //增加十倍黑卡
                MainCommand.Send("PlayInfo_Add_Heika", (ulong)heika);
                //--聚量内测
                JuLiangSDK.gt_get_coins("黑卡", "排名上升", heika);
                //--聚量内测
                MainCommand.Send("RankingUpPanel_Close");
                MainCommand.Send("TipsPanel_ShowTextTips", "获得黑卡X" + heika);
            };

            //--聚量内测
            JuLiangSDK.gt_ad_button_click(aDSData.ads_type, aDSData.ads_position_type, aDSData.ads_position);
            //--聚量内测
            MainCommand.Send("ADS_PlayVideo", aDSData);
        });
    }


    public void UpdateData(PlayerInfo playerInfo)
    {
        this._playerInfo = playerInfo;
        //玩家做排名变化
        //计算玩家排名的个位数和十位数的Sprite,排名不应多余十位数
        var rankingValue = _playerInfo.Ranking.ToString();
        if (rankingValue.Length == 1)
        {
            RankingImageSingle.gameObject.SetActive(true);
            // A single-digit ranking indexes the sprite array directly by its value.
            RankingImageSingle.sprite = NumberSprites[_playerInfo.Ranking];
            RankingImageDoubleFirst.gameObject.SetActive(false);
            RankingImageDoubleEnd.gameObject.SetActive(false);

        }
        else
        {
            RankingImageSingle.gameObject.SetActive(false);
            RankingImageDoubleFirst.gameObject.SetActive(true);
            RankingImageDoubleEnd.gameObject.SetActive(true);
            RankingImageDoubleFirst.sprite = NumberSprites[int.Parse(rankingValue.Substring(0, 1))];
            RankingImageDoubleEnd.sprite = NumberSprites[int.Parse(rankingValue.Substring(1, 1))];
        }
    }
}
