/*
 * Runs a panel where the player watches a rewarded ad to gain a black card. Opening it shows the
 * panel, the shared backAll overlay and manage_temp.getHeikaTimes, and CheckOpenAdButton swaps the
 * ad button for its disabled twin once that count is zero.
 */
using valsano;
using valsano.Core;
using UnityEngine.UI;
using UnityEngine;
using Text = UnityEngine.UI.Text;

public class GainBlackCardAddKey : MonoBehaviour
{
    public Text textTalk;
    public GameObject tempObjParent;
    public GameManager manage_temp;

    //点击打开开启黑卡游戏面板
    public void OpenBlackCardPanel()
    {
        textTalk.text = "今日剩余次数：" + manage_temp.getHeikaTimes;
        tempObjParent.SetActive(true);
        EffectToolFuc.effectToolInstance.backAll.SetActive(true);
        
        CheckOpenAdButton();
    }
    //关闭开启黑卡游戏面板
    public void CloseBlackCardPanel()
    {
        tempObjParent.SetActive(false);
        EffectToolFuc.effectToolInstance.backAll.SetActive(false);
    }
    //看广告获得黑卡
    public void WatchAdGainBlackCard()
    {
        textTalk.text = "今日剩余次数：" + manage_temp.getHeikaTimes;
        // At zero no ad is shown, but the buttons are still refreshed so the disabled one appears.
        if (manage_temp.getHeikaTimes == 0) { CheckOpenAdButton();  return; }
        AdsControl.instanceAdsControl.ShowReward(1);

        // Runs right after ShowReward returns, so the buttons and text reflect getHeikaTimes as it
        // stands then.
        CheckOpenAdButton();
        textTalk.text = "今日剩余次数：" + manage_temp.getHeikaTimes;

    }
    /// <summary>
    /// 检查开启广告按钮
    /// </summary>
    public void CheckOpenAdButton()
    {
        if (manage_temp.getHeikaTimes == 0)
        {
            // Both child names must exist under tempObjParent, or Find returns null and gameObject
            // throws.
            tempObjParent.transform.Find("OpenAdButton").gameObject.SetActive(false);
            tempObjParent.transform.Find("UnOpenAdButton").gameObject.SetActive(true);
        }
        else
        {
            tempObjParent.transform.Find("OpenAdButton").gameObject.SetActive(true);
            tempObjParent.transform.Find("UnOpenAdButton").gameObject.SetActive(false);
        }
    }
}
