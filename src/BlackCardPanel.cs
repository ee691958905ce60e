/*
 * Panel component that offers a video ad reward. Start applies sprites from a texture bundle to
 * child images chosen by fixed child indices, then wires the button to request an ad through
 * MainCommand. When the ad completes, OpenBlackCardAD grants a random amount, sets BlackCardTime
 * to 1, closes the panel by command, saves the flag and asks for a recheck. UpdateData shows
 * UnButton when BlackCardTime is 1 and hides it when it is 0.
 */
using System;
using UnityEngine;
using RenreVo.core.AssetManagement;

public class BlackCardPanel : MonoBehaviour
{
    public GameObject Button;
    public GameObject UnButton;

    PlayerInfo _playerInfo;

    void init()
    {
        // Sprites go to children by index (1, 2/1, 4, 6, 5/1), so reordering the prefab's children
        // changes which image gets which sprite. A failed load leaves the images unchanged.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/黑卡福袋", delegate (RenreVo.core.AssetManagement.AssetRequestAsync _ar)
        {
            if (_ar.isDone)
            {
                if (string.IsNullOrEmpty(_ar.Error))
                {
                    #region 获取资源
                    transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("di-1");
                    transform.GetChild(2).GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("heikafud");
                    transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("heikatu");
                    transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("suom");
                    transform.GetChild(5).GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("heikad");
                    #endregion
                }
            }
        });
    }
    void Start()
    {
        init();
        Button.transform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            ADSData aDSData = new ADSData();
            aDSData.ads_type = "视频";
            aDSData.ads_position_type = "黑卡福袋";
            aDSData.ads_position = "福袋领取";
            // Runs only when ad playback reports completion, so the reward comes after the video
            // rather than on the click.
            aDSData.ads_completedAction = delegate
            {
                print("领取黑卡福袋");
                OpenBlackCardAD();
            };
            valsano.JuLiangSDK.gt_ad_button_click(aDSData.ads_type, aDSData.ads_position_type, aDSData.ads_position);
            valsano.Core.MainCommand.Send("ADS_PlayVideo", aDSData);
        });
    }


    public void OpenBlackCardAD()
    {
        // The int overload of Random.Range excludes its maximum, so the amount is 20 to 99
        // inclusive.
        ulong HeikaNum = (ulong)UnityEngine.Random.Range(20, 100);

        valsano.JuLiangSDK.gt_get_coins("黑卡", "黑卡福袋", (int)HeikaNum);

        valsano.Core.MainCommand.Send("PlayInfo_Add_Heika", HeikaNum);
        // _playerInfo must already have been set by UpdateData, or this assignment throws.
        _playerInfo.BlackCardTime = 1;

        valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "获得黑卡：" + HeikaNum);

        CloseBlackCard();


        // Written after the close command is sent. The in-memory flag is already 1 by then.
        PlayerPrefs.SetInt("BlackCardTime", _playerInfo.BlackCardTime);
        valsano.Core.MainCommand.Send("CheckBlackCard");
    }

    public void CloseBlackCard()
    {
        valsano.Core.MainCommand.Send("CloseBlackCard");
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;

        // Values other than 0 and 1 leave UnButton as it was.
        if (_playerInfo.BlackCardTime == 0)
        {
            UnButton.SetActive(false);
        }
        if (_playerInfo.BlackCardTime == 1)
        {
            UnButton.SetActive(true);
        }
    }

}
