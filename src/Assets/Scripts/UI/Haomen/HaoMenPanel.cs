/*
 * Wires the family panel's four buttons to command messages and, whenever player data arrives,
 * swaps button sprites to match unlock state. Start attaches the click handlers and sends
 * "JiaZuPanel_Opened" on the following frame through Main.Instance.NextFrameRunAction. UpdateData
 * stores the latest PlayerInfo, which the Baijiatiantuan click handler later writes to, so
 * UpdateData has to run before that button is clicked. Sprite names act as state: the
 * Baijiatiantuan button counts as locked while its sprite is named "4字灰", and UpdateData switches
 * it between "4字灰" and "4字广告" by loading the shared texture bundle asynchronously.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HaoMenPanel : MonoBehaviour
{
    public Image IcoImage;
    public Image IcoNameImage;
    public Image RankingSuccessBGImage;
    public Button RankingButton;
    public Image RankingRedImage;
    public Button SuccessButton;
    public Image BaijiaTiantuanBGImage;
    public Button BaijiatiantuanButton;
    public Image BaijiaTiantuanRedImage;
    public Button JiazuButton;
    public Image JiazuBGImage;
    public Image SuoImage;
    public Text TipsText;

    /// <summary>
    /// Set only by UpdateData; the Baijiatiantuan click handler writes its red-point counter.
    /// </summary>
    private PlayerInfo _playerInfo;

    private void Start()
    {

        JiazuButton.onClick.AddListener(() => {
            MainCommand.Send("取消");
            MainCommand.Send("TipsPanel_ShowTextTips", TipsText.text);
        });
        RankingButton.onClick.AddListener(() =>
        {

            MainCommand.Send("RankPanel_Open");
            MainCommand.Send("确定");
        });
        SuccessButton.onClick.AddListener(() =>
        {

            MainCommand.Send("SuccessEffortPanel_Open");
            MainCommand.Send("确定");
        });
        BaijiatiantuanButton.onClick.AddListener(() => {

            // The sprite name is the lock flag here, kept in step with shop state by UpdateData.
            if (BaijiatiantuanButton.image.sprite.name == "4字灰")
            {
                MainCommand.Send("TipsPanel_ShowTextTips", "开启所有产业后解锁");
                return;
            }
            // Setting this to 1 is what makes the mediator's BaijiaTianTuanButtonRedPoint clear
            // the red dot when the next command triggers it.
            _playerInfo.BaijiaTianTuanButtonRedPointTimes = 1;
            MainCommand.Send("DownBtnPanelMediator_BaijiaTianTuanButtonRedPoint");
            MainCommand.Send("DownBtnPanel_BaijiaTianTuanButton_Clicked");
            MainCommand.Send("确定");
        });
        // Sent on the following frame rather than directly inside Start.
        Main.Instance.NextFrameRunAction(() =>
        {
            MainCommand.Send("JiaZuPanel_Opened");
        });
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;

        // Runs only while the lock image is still visible, and hiding it here keeps the swap from
        // repeating for this panel instance.
        if (_playerInfo.Ranking==1 && SuoImage.gameObject.activeSelf)
        {
            SuoImage.gameObject.SetActive(false);
            TipsText.text = "功能开发中，敬请期待！";
            // The callback may fire before loading finishes; the sprite is applied only once the
            // load is done with no error, and a failure is logged.
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/00-通用", (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/00-通用 url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        JiazuButton.image.sprite = ar.Get<Sprite>("4字广告");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/00-通用 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }

        // Stays true when the shop dictionary is empty.
        var allShopsUnlocked =true;
        foreach (var kvp in _playerInfo.CurrentShopDataDic)
        {
            if (kvp.Value.IsLock == true)
            {
                allShopsUnlocked = false;
                break;
            }
        }
        // Each branch runs only when the sprite disagrees with shop state. For example, all shops
        // unlocked and sprite "4字灰" loads "4字广告", while one locked shop and sprite "4字广告" switches
        // it back to "4字灰". When sprite and state already agree, nothing is loaded.
        if (allShopsUnlocked==true && BaijiatiantuanButton.image.sprite.name== "4字灰")
        {
            //所有的店铺都解锁了
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/00-通用", (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/00-通用 url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        BaijiatiantuanButton.image.sprite = ar.Get<Sprite>("4字广告");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/00-通用 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
        else if (allShopsUnlocked == false && BaijiatiantuanButton.image.sprite.name == "4字广告")
        {
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/00-通用", (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/00-通用 url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        BaijiatiantuanButton.image.sprite = ar.Get<Sprite>("4字灰");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/00-通用 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
        
    }    
}
