/*
 * Runs a panel with six buttons that spend HeiKaNumber. The first three pay a lump sum worth a
 * fixed number of hours of EarningsPerSecond, and the last three send a permanent multiplier
 * through ExpandPanel_AllAdd. Each action goes out as MainCommand messages rather than writing
 * PlayerInfo directly, and the new card count is pushed through SUPPanel_SetHeiKaNum.
 * ExpandPanelMediator supplies the two button sprites that init copies and calls UpdateData with
 * the PlayerInfo that the click handlers and help text read. UpdateData refreshes the card count
 * and swaps each button between the buy and cannot-buy sprite, using the same thresholds the
 * handlers check.
 */
using DG.Tweening;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扩张界面
/// </summary>
public class ExpandPanel : MonoBehaviour
{
    public Button CloseButton;
    public Text HeikaTextExpand;
    public Text HelpText;
    public Button ExpandButton1;
    public Button ExpandButton2;
    public Button ExpandButton3;
    public Button ExpandButton4;
    public Button ExpandButton5;
    public Button ExpandButton6;
    
    /// <summary>
    /// Copied from ExpandPanelMediator.Instance in init; UpdateData skips the sprite swap while
    /// either one is null.
    /// </summary>
    private Sprite BuySprite;       
    private Sprite CanotBuySprite;
    
    /// <summary>
    /// Set only by UpdateData; the click handlers and the help text built in Start read it, so
    /// UpdateData has to run before them.
    /// </summary>
    private PlayerInfo _playerInfo;
    
    private void init()
    {
        // The mediator's Open loads these sprites before it loads and opens the panel, so they are
        // normally present by the time Start runs.
        CanotBuySprite = ExpandPanelMediator.Instance.CanotBuySprite;
        BuySprite = ExpandPanelMediator.Instance.BuySprite;
    }
    
    void Start()
    {
        init();
       

        // Closing sends the mediator's close message and then a second message named 取消.
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("ExpandPanel_Close");
            MainCommand.Send("取消");
        });
        ExpandButton1.onClick.AddListener(() =>
        {
            // The threshold matches the cost deducted below and the sprite check in UpdateData; on
            // a shortfall only a tip is shown and nothing is charged.
            if (_playerInfo.HeiKaNumber < 120)
            {
                MainCommand.Send("TipsPanel_ShowTextTips","黑卡不足");
                return;
            }
            MainCommand.Send("SUPPanel_SetHeiKaNum",_playerInfo.HeiKaNumber - 120);
            // The amount reported to the SDK is the balance after the spend, cast to int.
            JuLiangSDK.gt_cost_coins("黑卡", "扩张6小时收益", (int)(_playerInfo.HeiKaNumber - 120));
            // Reward is earnings per second times 6 hours in seconds, e.g. 10 per second gives 10
            // × 21600 = 216000.
            addMoney(_playerInfo.EarningsPerSecond * (LargeValue)6 * (LargeValue)60 * (LargeValue)60);
            // The effect is placed at the pointer position, expressed in the parent's local space
            // by getFingerPosition.
            MainCommand.Send("AddMoneyEffectPanel_Open", getFingerPosition());
            MainCommand.Send("CoinAn");
        });
        ExpandButton2.onClick.AddListener(() =>
        {
            if (_playerInfo.HeiKaNumber < 200)
            {
                MainCommand.Send("TipsPanel_ShowTextTips","黑卡不足");
                return;
            }
            MainCommand.Send("SUPPanel_SetHeiKaNum",_playerInfo.HeiKaNumber - 200);
            JuLiangSDK.gt_cost_coins("黑卡", "扩张12小时收益", (int)(_playerInfo.HeiKaNumber - 200));
            // 12 hours is 43200 seconds of earnings.
            addMoney(_playerInfo.EarningsPerSecond * (LargeValue)12 * (LargeValue)60 * (LargeValue)60);
            MainCommand.Send("AddMoneyEffectPanel_Open", getFingerPosition());
        });
        ExpandButton3.onClick.AddListener(() =>
        {
            if (_playerInfo.HeiKaNumber < 300)
            {
                MainCommand.Send("TipsPanel_ShowTextTips","黑卡不足");
                return;
            }
            JuLiangSDK.gt_cost_coins("黑卡", "扩张24小时收益", (int)(_playerInfo.HeiKaNumber - 300));
            MainCommand.Send("SUPPanel_SetHeiKaNum",_playerInfo.HeiKaNumber - 300);
            // 24 hours is 86400 seconds of earnings.
            addMoney(_playerInfo.EarningsPerSecond * (LargeValue)24 * (LargeValue)60 * (LargeValue)60);
            MainCommand.Send("AddMoneyEffectPanel_Open", getFingerPosition());
        });

        ExpandButton4.onClick.AddListener(() =>
        {
            if (_playerInfo.HeiKaNumber < 500)
            {
                MainCommand.Send("TipsPanel_ShowTextTips","黑卡不足");
                return;
            }
            // The permanent tiers pass only the multiplier; allAdd maps it back to its cost.
            allAdd(3);
        });
        ExpandButton5.onClick.AddListener(() =>
        {
            if (_playerInfo.HeiKaNumber < 900)
            {
                MainCommand.Send("TipsPanel_ShowTextTips","黑卡不足");
                return;
            }
            allAdd(6);
        });
        ExpandButton6.onClick.AddListener(() =>
        {
            if (_playerInfo.HeiKaNumber < 1500)
            {
                MainCommand.Send("TipsPanel_ShowTextTips","黑卡不足");
                return;
            }
            allAdd(12);
        });
        // Shows the multiplier stored on entry 1 of CurrentShopDataDic and caches the text on
        // PlayerInfo, where UpdateData checks whether any text was set.
        HelpText.text = string.Format("当前效果：全公司收益永久 × {0}", _playerInfo.CurrentShopDataDic[1].ExpandBuffer.ToViewString());
        _playerInfo.ExpandPanel_HelpString = HelpText.text;
    }

    private Vector2 getFingerPosition()
    {
        // Converts the mouse position to world space through the main camera, then into the
        // parent's local coordinates, so the result is relative to the panel's parent rather than
        // to the screen.
        Vector3 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 p =transform.parent.InverseTransformPoint(screenPos);
        return p;
    }
    
    /// <summary>
    /// Shared payout for the timed tiers: it adds the money through the middle panel, shows the
    /// amount as a tip and plays the coin sound.
    /// </summary>
    void addMoney(LargeValue money)
    {
        MainCommand.Send("MiddlePanel_MakeMoney_Money",money);
        MainCommand.Send("TipsPanel_ShowTextTips","获得败家币："+money.ToViewString());
        MainCommand.Send("金币音效");
    }

    /// <summary>
    /// Maps the multiplier to its cost: 6 costs 900, 12 costs 1500, and any other value, including
    /// 3, costs 500. The multiplier itself is applied by whatever handles ExpandPanel_AllAdd, and
    /// the help text is then rebuilt from ExpandBuffer.
    /// </summary>
    void allAdd(int n)
    {
        ulong useMoney = 500;
        if (n == 6)
        {
            useMoney = 900;
        }else if (n == 12)
        {
            useMoney = 1500;
        }
        MainCommand.Send("TipsPanel_ShowTextTips",string.Format(("全公司收益 × {0}"),n));
        JuLiangSDK.gt_cost_coins("黑卡", "扩张" + n + "倍永久收益", (int)(_playerInfo.HeiKaNumber - useMoney));
        MainCommand.Send("SUPPanel_SetHeiKaNum", _playerInfo.HeiKaNumber - useMoney);
        MainCommand.Send("ExpandPanel_AllAdd",n);
        MainCommand.Send("金币音效");
        HelpText.text = string.Format("当前效果：全公司收益永久 × {0}", _playerInfo.CurrentShopDataDic[1].ExpandBuffer.ToViewString());
        _playerInfo.ExpandPanel_HelpString = HelpText.text;
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        
        _playerInfo = playerInfo;
        // With no cached help text the label shows × 1; otherwise the existing text is left
        // unchanged.
        if (string.IsNullOrEmpty(_playerInfo.ExpandPanel_HelpString))
        {
            HelpText.text = string.Format("当前效果：全公司收益永久 × {0}", "1");
        }
        HeikaTextExpand.text = _playerInfo.HeiKaNumber.ToString();

        // Without both sprites the buttons keep their current images and only the card count is
        // refreshed.
        if (CanotBuySprite == null || BuySprite == null)
        {
            return;
        }
        // Each tier compares against the cost its click handler requires, e.g. 250 cards lights
        // buttons 1 and 2 and greys out buttons 3 to 6.
        if (_playerInfo.HeiKaNumber < 120)
        {
            ExpandButton1.image.sprite = CanotBuySprite;
        }
        else
        {
            ExpandButton1.image.sprite = BuySprite;
        }
        if (_playerInfo.HeiKaNumber < 200)
        {
            ExpandButton2.image.sprite = CanotBuySprite;
        }
        else
        {
            ExpandButton2.image.sprite = BuySprite;
        }
        if (_playerInfo.HeiKaNumber < 300)
        {
            ExpandButton3.image.sprite = CanotBuySprite;
        }
        else
        {
            ExpandButton3.image.sprite = BuySprite;
        }
        if (_playerInfo.HeiKaNumber < 500)
        {
            ExpandButton4.image.sprite = CanotBuySprite;
        }
        else
        {
            ExpandButton4.image.sprite = BuySprite;
        }
        if (_playerInfo.HeiKaNumber < 900)
        {
            ExpandButton5.image.sprite = CanotBuySprite;
        }
        else
        {
            ExpandButton5.image.sprite = BuySprite;
        }
        if (_playerInfo.HeiKaNumber < 1500)
        {
            ExpandButton6.image.sprite = CanotBuySprite;
        }
        else
        {
            ExpandButton6.image.sprite = BuySprite;
        }
    }
}
