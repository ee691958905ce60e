/*
 * Runs the offline-earnings popup. UpdateData stores the earned amount and shows it in two text
 * fields, Load fills the popup's images from two texture bundles, and the two buttons claim the
 * reward through MainCommand messages. The close button claims the base amount at once. The double
 * button requests a rewarded video and claims twice the amount only when the ad reports
 * completion. UpdateData needs to run before either button is clicked, since both read the stored
 * amount.
 */
using valsano;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OffLineMoneyPanel : MonoBehaviour
{
    public Button CloseButton;
    public Button DoubleGetButton;
    public Text BaijiaText;
    public Text BurnMoneyText;

    /// <summary>
    /// 保存接收信息
    /// </summary>
    private PlayerInfo _playerInfo;
    /// <summary>
    /// Amount set by UpdateData and read by both claim paths; it keeps its default value until
    /// UpdateData runs.
    /// </summary>
    LargeValue offLineMoney;
    // Start is called before the first frame update
    void Start()
    {
        // Sends the close message first, then plays the coin effect at the panel's anchored
        // position and grants the single amount.
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("OffLineMoneyPanel_Close");
            Debug.Log("领取离线收益");

            MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);
            getMoney(offLineMoney);
        }
        );

        // The panel stays open here; getDoubleMoney, set as the ad's completion action, grants the
        // reward and closes the panel.
        DoubleGetButton.onClick.AddListener(() =>
        {
            Debug.Log("双倍领取离线收益");

            ADSData data = new ADSData();
            data.ads_type = "视频";
            data.ads_position_type = "离线收益";
            data.ads_position = "离线收益双倍领取";
            data.ads_completedAction = getDoubleMoney;

            JuLiangSDK.gt_ad_button_click(data.ads_type, data.ads_position_type, data.ads_position);
            MainCommand.Send("ADS_PlayVideo", data);
            
        }
        );

       
    }

    /// <summary>
    /// Starts two independent loads whose callbacks may finish in either order. Each one assigns
    /// sprites to children found by path, and leaves those images unchanged if its bundle fails to
    /// load.
    /// </summary>
    public void Load()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/LineOffGetMoneyUI", (ar) =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 Assets/Image_Ralsalix/LineOffGetMoneyUI url=" + ar.URL);

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载 Assets/Image_Ralsalix/LineOffGetMoneyUI 成功！");
                    transform.Find("PageParent/Title").transform.GetComponent<Image>().sprite = ar.Get<Sprite>("LineOffTitle");
                    transform.Find("PageParent/LineBack0").transform.GetComponent<Image>().sprite = ar.Get<Sprite>("LineOffBack");

                }
                else
                {
                    Debug.LogError("加载 Assets/Image_Ralsalix/LineOffGetMoneyUI 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/离线收益和双倍加速通用", (ar) =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 Assets/Image_Ralsalix/DoubleSpeedUp url=" + ar.URL);

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载 Assets/Image_Ralsalix/DoubleSpeedUp 成功！");
                    transform.Find("PageParent/Back").transform.GetComponent<Image>().sprite = ar.Get<Sprite>("PageBack");
                    transform.Find("PageParent/Clock").transform.GetComponent<Image>().sprite = ar.Get<Sprite>("Clock");
                    transform.Find("PageParent/Back/People").transform.GetComponent<Image>().sprite = ar.Get<Sprite>("people");
                }
                else
                {
                    Debug.LogError("加载 Assets/Image_Ralsalix/DoubleSpeedUp 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });

        
    }

    /// <summary>
    /// Single reward: sends the amount as GetOffLineMoney, then shows a text tip and plays the coin
    /// sound.
    /// </summary>
    void getMoney(LargeValue money)
    {
        MainCommand.Send("GetOffLineMoney", money);

        MainCommand.Send("TipsPanel_ShowTextTips", "获得离线收益：" + money.ToViewString());
        MainCommand.Send("金币音效");
    }

    void getDoubleMoney()
    {
        MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);

        // For example, a stored 500 becomes 1000 and is sent as GetOffLineDoubleMoney instead of
        // GetOffLineMoney.
        LargeValue money = offLineMoney * 2;
        MainCommand.Send("GetOffLineDoubleMoney", money);
        MainCommand.Send("TipsPanel_ShowTextTips", "获得离线收益：" + money.ToViewString());
        MainCommand.Send("金币音效");
        MainCommand.Send("OffLineMoneyPanel_Close");
    }

    public void UpdateData(PlayerInfo playerInfo,LargeValue money)
    {
        _playerInfo = playerInfo;
        //离线收益
        offLineMoney = money;

        BaijiaText.text = money.ToViewString();
        // Both texts show the same formatted amount.
        BurnMoneyText.text = BaijiaText.text;
    }
}
