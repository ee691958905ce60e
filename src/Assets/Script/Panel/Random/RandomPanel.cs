/*
 * Shows one random event and resolves it. RandomPanelUpdateData fills the texts and image. It
 * labels the receive button 拒绝 for a negative event and 领取 otherwise, and both buttons later read
 * that label to decide the outcome. Receive plays a rewarded video; only its completion callback
 * applies a positive event, or shows an avoided tip for a negative one. Close applies a negative
 * event at once. Coin events change money by CoinEffect times earnings per second, and shop events
 * are forwarded as a level-change message.
 */
using System;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

public class RandomPanel : MonoBehaviour
{
    public Button CloseButton;
    public Text EventTitleText;
    public Text EventContentText;
    public Text EventDescText;
    public Image EventImage;
    public Button ReceiveButton;
    public Text ReciveButtonText;
    /// <summary>
    /// Set by RandomPanelUpdateData, which must run before either button is clicked.
    /// </summary>
    public RandomEventData _randomEventData;
    PlayerInfo _playerInfo;

    void Start()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/随机事件", ar =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 随机事件框 url=" + ar.URL);
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    var s = ar.Get<Sprite>("随机事件框");
                    GetComponent<Image>().sprite = s;
                    // The child index path depends on the prefab hierarchy.
                    transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("随机事件名字");
                }
                else
                    Debug.LogError("加载 随机事件框 失败：" + ar.Error + " url: " + ar.URL);
            }
        });

        CloseButton.onClick.AddListener(() =>
        {
            //如果是反向情绪关闭
            if (ReciveButtonText.text == "拒绝")
                randomEventResult(_randomEventData);
            //点击关闭
            MainCommand.Send("RandomEventPanel_CloseButton_Clicked");
            MainCommand.Send("取消");
        });
        ReceiveButton.onClick.AddListener(() =>
        {
            string locationType;
            // This picks the ad position label. A ShopID of 0 uses the sign of CoinEffect, and any
            // other ShopID uses the sign of LevelEffect. Zero counts as negative, so a CoinEffect
            // of 0 gives 负面金币事件领取.
            if (_randomEventData.ShopID == 0)
            {//金币事件
                if (_randomEventData.CoinEffect > 0)
                    locationType = "正面金币事件领取";
                else
                    locationType = "负面金币事件领取";
            }
            else
            {//商店事件
                if (_randomEventData.LevelEffect > 0)
                    locationType = "正面等级事件领取";
                else
                    locationType = "负面等级事件领取";
            }
            // The close message for the receive path is sent only from this completion callback.
            ADSData aDSData = new ADSData
            {
                ads_type = "视频",
                ads_position_type = "大新闻",
                ads_position = locationType,
                ads_completedAction = () =>
                {
                    MainCommand.Send("确定");
                    //播放完成需要执行的事
                    if (ReciveButtonText.text != "拒绝")
                    {//如果是积极情绪就可以领取
                        randomEventResult(_randomEventData);
                        Debug.Log("随机事件领取按钮被点击 " + _randomEventData.Description);
                    }
                    else
                    {
                        // The negative event is skipped entirely; only a tip repeating the
                        // description text is shown.
                        MainCommand.Send("TipsPanel_ShowTextTips", "已经避免" + EventDescText.text);
                    }
                    //点击关闭
                    MainCommand.Send("RandomEventPanel_CloseButton_Clicked");
                }
            };
            //--聚量内测
            JuLiangSDK.gt_ad_button_click(aDSData.ads_type, aDSData.ads_position_type, aDSData.ads_position);
            //--聚量内测
            MainCommand.Send("ADS_PlayVideo", aDSData);
        });
    }
    void randomEventResult(RandomEventData data)
    {
        // Flying coins start from the receive button's position and appear only for positive coin
        // events.
        if (data.ShopID == 0 && data.CoinEffect > 0)
        {//如果是金币就有飘金币
            MainCommand.Send("AddMoneyEffectPanel_Open", ReceiveButton.GetComponent<RectTransform>().anchoredPosition);
            MainCommand.Send("金币音效");
        }
        if (data.ShopID == 0)
        {
            // The tip shows the magnitude and the add message carries the signed amount. For
            // example, CoinEffect -30 with EarningsPerSecond 100 shows 减少 with 3000 and sends
            // -3000, so losses go through the same add message.
            string showStr = ((LargeValue)Math.Abs(data.CoinEffect) * _playerInfo.EarningsPerSecond).ToViewString();
            MainCommand.Send("TipsPanel_ShowTextTips", "败家币" + (data.CoinEffect > 0 ? "增加" : "减少") + showStr);
            MainCommand.Send("PlayInfo_Add_BaijiaMoney", (LargeValue)data.CoinEffect * _playerInfo.EarningsPerSecond);
        }
        else
        {
            MainCommand.Send("TipsPanel_ShowTextTips", data.Description);
            // Sends the stored event; both callers pass that same object as data.
            MainCommand.Send("RandomEventPanel_ShopLevelChanged", _randomEventData);
        }
    }
    /// <summary>
    /// Caches the player and event, then fills the texts, loads the event image and sets the button
    /// label that decides both buttons' behavior.
    /// </summary>
    public void RandomPanelUpdateData(PlayerInfo playerInfo, RandomEventData randomEventData)
    {
        _playerInfo = playerInfo;
        _randomEventData = randomEventData;
        EventTitleText.text = randomEventData.Name;
        EventContentText.text = randomEventData.Content;
        string showCoinStr = string.Empty;
        if (randomEventData.ShopID == 0)
        {
            // The coin text is appended only for coin events.
            showCoinStr = randomEventData.ShowCoinStr;

        }
        EventDescText.text = randomEventData.Description + showCoinStr;
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/随机事件/事件图", ar =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 事件图 url=" + ar.URL);
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // The sprite is named by the event's PicID as a string.
                    EventImage.sprite = ar.Get<Sprite>(randomEventData.PicID.ToString());
                }
                else
                    Debug.LogError("加载 事件图 失败：" + ar.Error + " url: " + ar.URL);
            }
        });
        // The label becomes 拒绝 if either effect is negative.
        if (randomEventData.LevelEffect < 0 || randomEventData.CoinEffect < 0)
        {//如果是类型是效果是下降，按键文字更改
            ReciveButtonText.text = "拒绝";
        }
        else
        {
            ReciveButtonText.text = "领取";
        }
    }
}
