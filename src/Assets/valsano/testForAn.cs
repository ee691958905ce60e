/*
 * Responds to a tap on a Spine graphic by replaying the one-shot dianji animation and showing a
 * popup worth 0.2 × the player's earnings per second. A short-lived copy of the popup is spawned
 * at the pointer, then a sound or command message and a money-add message chosen by MusicNum are
 * sent. Start subscribes to PlayerInfo_Update for player data and loads the coin sprite into the
 * AN template, so later popups show it.
 */
using Spine.Unity;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;
using System;
using RenreVo.core.AssetManagement;

public class testForAn : MonoBehaviour
{
    private PlayerInfo _playerInfo;

    void Start()
    {
        // Until the first PlayerInfo_Update arrives, _playerInfo is null and TextForAn fails at
        // the earnings line, which the catch only logs.
        MainCommand.Register("PlayerInfo_Update", updataData);

        AssetManagement.LoadAssetAsync("Assets/ks/Resources/Texture",
            (ar) =>
            {
                //正在加载
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/ks/Resources/Texture/loding.png url=" + ar.URL);
                }
                else
                {
                    //加载完毕
                    //判断是否有错误
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        //成功
                        Sprite sprite = ar.Get<Sprite>("loding");
                        // The sprite goes into the AN/Coin template, so clones of AN made later
                        // include it.
                        transform.parent.Find("AN/Coin").GetComponent<Image>().sprite = sprite;
                    }
                    else
                    {
                        //失败
                        Debug.LogError("加载 Assets/ks/Resources/Texture/loding.png 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            }
        );
    }

    private void updataData(object info)
    {
        // as yields null when the payload is not a PlayerInfo.
        _playerInfo = info as PlayerInfo;
    }

    /// <summary>
    /// MusicNum 1 to 10 selects the message; any other value still plays the animation and popup
    /// but adds no money.
    /// </summary>
    public void TextForAn(int MusicNum)
    {
        try
        {
            Vector3 touchTemp = Input.mousePosition;
            SkeletonGraphic skeletonAnimation = GetComponent<SkeletonGraphic>();
            skeletonAnimation.mainTexture.wrapMode = TextureWrapMode.Mirror;
            // Clearing the tracks first restarts the animation from its first frame on every tap,
            // even mid-play.
            skeletonAnimation.AnimationState.ClearTracks();
            skeletonAnimation.AnimationState.SetAnimation(0, "dianji", false);
            // Example: 50 earnings per second gives a popup and a reward of 10.
            transform.parent.Find("AN/Text").GetComponent<Text>().text = (_playerInfo.EarningsPerSecond * (LargeValue)0.2).ToViewString();
            // The AN clone is parented under CoinPosition before CoinPosition is copied, so the
            // copy at the pointer includes it; both are destroyed after 0.9 s.
            GameObject tempObj = Instantiate(transform.parent.Find("AN").gameObject, transform.parent.Find("CoinPosition"));
            tempObj.gameObject.SetActive(true);
            // touchTemp is the screen pointer position, used directly as the copy's world
            // position.
            GameObject tempObj1 = Instantiate(transform.parent.Find("CoinPosition").gameObject, touchTemp,
                Quaternion.identity, transform.parent);
            tempObj1.gameObject.SetActive(true);
            Destroy(tempObj1, 0.9f);
            Destroy(tempObj, 0.9f);
            switch (MusicNum)
            {
                case 1:
                    MainCommand.Send("理发店");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    // Only case 1 also sends testForAn_1.
                    MainCommand.Send("testForAn_1");
                    break;
                case 2:
                    MainCommand.Send("香水");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 3:
                    MainCommand.Send("火锅");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 4:
                    MainCommand.Send("高尔夫");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 5:
                    MainCommand.Send("养猪场");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 6:
                    MainCommand.Send("电影院");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 7:
                    MainCommand.Send("垃圾股");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 8:
                    MainCommand.Send("制冷");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 9:
                    MainCommand.Send("动物园");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
                case 10:
                    MainCommand.Send("沙漠");
                    MainCommand.Send("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", _playerInfo.EarningsPerSecond * (LargeValue)0.2);
                    break;
            }
        }
        catch (Exception e)
        {
            // An exception at any step skips the rest, including the money message, and logs only
            // its message text.
            Debug.LogError(e.Message);
        }
    }
}
