/*
 * Runs the bottom navigation bar. A click highlights its button when allowed, then broadcasts
 * named commands through MainCommand for other panels to act on. Selection and lock state are kept
 * only in image alpha. A button's own image at alpha 1 marks it selected. For the Game and Fenghui
 * buttons, the first child image at alpha 1 marks them unlocked. UpdataData sets those unlock
 * marks from player data and stores one-time unlock notices in PlayerPrefs, so each popup fires
 * once across sessions.
 */
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DownBtnPanel : MonoBehaviour
{
    public Button CompontButton;
    public Image CompontRedImage;
    public Button FenghuiButton;
    public Image FenghuiRedImage;
    public Button GameBtn;
    public Image GameRedImage;
    public Button JiaZuButon;
    public Image JiaZuRedImage;
    public Button InvesBtn;
    public Image InvesBtnRedTagImage;

    /// <summary>
    /// Holds the PlayerInfo last passed to UpdataData, and is null until the first call.
    /// </summary>
    private PlayerInfo _playerInfo;
    private GameObject downMask;
    private void Start()
    {
        CompontButton.onClick.AddListener(() =>
        {
            // Alpha 1 means this tab is already selected, so a repeat click sends nothing.
            if (CompontButton.image.color.a != 1)
            {
                setButtonSelected(CompontButton);
                MainCommand.Send("DownBtnPanel_GoHomeButtonClicked");
                MainCommand.Send("确定");
            }
        });
        // Unlike the plain tabs, this button does not ignore repeat clicks. It checks its first
        // child's alpha, which UpdataData sets to 1 once the unlock rule holds, and otherwise
        // shows a tip.
        GameBtn.onClick.AddListener(() =>
        {
            // 判断是否解锁
            if (GameBtn.transform.GetChild(0).GetComponent<Image>().color.a == 1 )
            {
                setButtonSelected(GameBtn);
                valsano.Core.MainCommand.Send("DownBtnPanel_GameBtn_Clicked");
                MainCommand.Send("LivePanel_Close");
                MainCommand.Send("确定");
            }
            else
            {
                Debug.Log("未解锁娱乐业：沙漠房地产5级解锁");
                valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "沙漠房地产5级解锁");
            }
        });
        InvesBtn.onClick.AddListener(() =>
        {
            if (InvesBtn.image.color.a != 1)
            {
                setButtonSelected(InvesBtn);
                valsano.Core.MainCommand.Send("InvestPanel_Open");
                MainCommand.Send("确定");
            }
        });
        FenghuiButton.onClick.AddListener(() =>
        {
            // 判断是否解锁
            if (FenghuiButton.transform.GetChild(0).GetComponent<Image>().color.a == 1 )
            {
                setButtonSelected(FenghuiButton);
                valsano.Core.MainCommand.Send("MiddleTopLine_HaiTianButton_Clicked");
                MainCommand.Send("确定");
            }
            else
            {
                Debug.Log("未解锁海天盛筵：累计赚钱数到达240兆解锁");
                valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "累计赚钱数到达240兆解锁");
            }
        });
        JiaZuButon.onClick.AddListener(() =>
        {
            if (JiaZuButon.image.color.a != 1)
            {
                setButtonSelected(JiaZuButon);
                MainCommand.Send("DownBtnPanel_GoToJiaZuButtonClicked");
                MainCommand.Send("确定");
            }
        });
        // DownBtnPanel_Opened is sent one frame after Start rather than during it.
        Main.Instance.NextFrameRunAction(() =>
        {
            MainCommand.Send("DownBtnPanel_Opened");
        });
    }
    /// <summary>
    /// Sets every direct child's Button image to alpha 1 for the given button and 0 for the rest,
    /// so every child of this panel must carry a Button. Because alpha also marks selection, this
    /// decides which later clicks are ignored.
    /// </summary>
    private void setButtonSelected(Button button)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Button child = transform.GetChild(i).GetComponent<Button>();
            if (child != button)
            {
                child.image.color = new Color(1, 1, 1, 0);
            }
            else
            {
                child.image.color = new Color(1, 1, 1, 1);
            }
        }
    }
    private void init()
    {
        
    }
    private IEnumerator PlayerDownBtnPanelMediator_TravelButtonRedTagImage()
    {
        yield return new WaitForSeconds(3f);
        MainCommand.Send("DownBtnPanelMediator_TravelButtonRedTagImage");
        Debug.Log("判断度假村红点提示");
    }
    public void UpdataData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
        //判断娱乐业按钮解锁
        if (_playerInfo.CurrentShopDataDic[10].Level >= 5)
        {
            // Reached when the shop under key 10 is level 5 or higher, for example level 5 passes
            // and level 4 does not.
            _playerInfo.YuLeYeLock = PlayerPrefs.GetInt("YuLeYeLock", 0);
            // The popup also needs the button to be unselected and the saved flag to be 0, and
            // only this path sets the flag to 1.
            if (GameBtn.image.color.a != 1 && _playerInfo.YuLeYeLock == 0)
            {
                MainCommand.Send("Open_UnLockNewFunction");
                MainCommand.Send("Update_UnLockNewFunction", 1);
                _playerInfo.YuLeYeLock = 1;
                PlayerPrefs.SetInt("YuLeYeLock", 1);
                // 聚量SDK打点：解锁新功能
                valsano.JuLiangSDK.gt_function(1);
            }
            // The unlock mark is reapplied on every call past the threshold, whether or not the
            // popup fired.
            GameBtn.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        // 海天盛筵按钮解锁
        if (_playerInfo.CumulativeBurnedMoney >= new LargeValue(240d, 12L))
        {
            // This follows the Game button pattern, gated on CumulativeBurnedMoney reaching
            // LargeValue(240d, 12L), with key HaitianLock and popup code 3.
            _playerInfo.HaitianLock = PlayerPrefs.GetInt("HaitianLock", 0);
            if (FenghuiButton.image.color.a != 1 && _playerInfo.HaitianLock == 0)
            {
                MainCommand.Send("Open_UnLockNewFunction");
                MainCommand.Send("Update_UnLockNewFunction", 3);
                _playerInfo.HaitianLock = 1;
                PlayerPrefs.SetInt("HaitianLock", 1);
                // 聚量SDK打点：解锁新功能
                valsano.JuLiangSDK.gt_function(3);
            }
            FenghuiButton.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        // 判断所有业务是否到达解锁点位
        bool allShopsUnlocked = true;
        int baijialock= PlayerPrefs.GetInt("BaijiaLock", 0);
        // One locked shop ends the scan, and an empty dictionary leaves allShopsUnlocked true.
        foreach (var val in _playerInfo.CurrentShopDataDic)
        {
            if (val.Value.IsLock)
            {
                allShopsUnlocked = false;
                break;
            }
        }
        // 如果所有业务都到达解锁点位，则表示解锁百家
        if (allShopsUnlocked)
        {
            if(baijialock == 1)
            {
                // Already announced in an earlier call or session.
                return;
            }
            else
            {
                // Unlike the other two unlocks, this path checks no button state and makes no SDK
                // call before sending popup code 5.
                baijialock = 1;
                PlayerPrefs.SetInt("BaijiaLock", baijialock);
                // 弹出解锁百家
                MainCommand.Send("Open_UnLockNewFunction");
                MainCommand.Send("Update_UnLockNewFunction", 5);
            }
        }
    }
    public void UpdataTime()
    {

    }
}
