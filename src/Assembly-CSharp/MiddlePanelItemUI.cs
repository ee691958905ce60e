/*
 * Drives one shop row in the middle panel: UpdateData takes the player and shop data and shows
 * either a locked view (unlock cost, target icon, bright or grey unlock button) or an unlocked
 * view (name, level, upgrade cost, gain, upgrade button state). Sprites for both views are loaded
 * asynchronously by asset path. Unlocked rows earn money in one of two modes chosen by CycleTime:
 * a one-second coroutine that sends EarningsPerSecond, or a DOTween bar fill whose completion sets
 * a flag that Update turns into a Gain message. Outgoing actions (unlock, upgrade, earnings, black
 * card checks) go through valsano.Core.MainCommand by command name. LoadProgress, invoked two
 * seconds after Start, re-renders from the stored playerInfo and shopData, so UpdateData must have
 * supplied them by then.
 */
using DG.Tweening;
using RenreVo.core.AssetManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using valsano;







public class MiddlePanelItemUI : MonoBehaviour
{
    public GameObject ItemBGImageObj;
    public Image CoinImagePerfabs;
    public GameObject CoinBin;
    public Text ShopNameText;
    public Text LevelText;
    public Text GainText;
    public Button UpgradeButton;
    public Button FakeUpBtn;
    public Text UpgradeCostText;
    public Text UpdaradeTimesText;
    public Text FakeLevelUpCoinText;
    public Text FakeLevelUpTimesText;
    public Image SpeedImage;
    public Image SpeedImageBGImage;
    public Animator SpeedImageAnimator;
    public Image UnLockBGImage;
    public Button UnLockButton;
    public Animator UnLockButtonAnimator;
    public Text UnLockNameText;
    public Text UnLockCoinText;
    public Image UnLockImage;
    
    public GameObject Progress;
    public GameObject Mask1;
    public GameObject Mask2;
    public GameObject Mask3_All;

    public GameObject BlackCard;
    public GameObject BlackCardPanel;

    /// <summary>
    /// Starts true; UpdateData sets it from data.IsLock, and UnlockButtonClicked acts only while it
    /// is true.
    /// </summary>
    private bool isLock = true;
    private PlayerInfo playerInfo;
    private ShopData shopData;
    /// <summary>
    /// Set by UpdateData when BaiJiaMoney covers DefaultGain; decides whether an unlock click sends
    /// the unlock command or the tip with canotUnLockReason.
    /// </summary>
    private bool canUnLock;
    private string canotUnLockReason = "败家币不够，无法解锁。";
    /// <summary>
    /// isRunMakeMoney and runMakeMoneyByPerSeconds mark which earning loop has been started;
    /// UpdateData sets one and clears the other, so a change of CycleTime across 1 starts the other
    /// loop once.
    /// </summary>
    private bool isRunMakeMoney;
    private bool runMakeMoneyByPerSeconds;
    /// <summary>
    /// Cached target icon; while it is null, each locked UpdateData shows the lock overlay and
    /// requests the icon and progress bar sprites again.
    /// </summary>
    private Sprite UnLockImageSprite;

    /// <summary>
    /// Stored by UpdateData and passed back into it by UpgradeButtonClicked and LoadProgress.
    /// </summary>
    private TargetDataManager _targetDataManager = new TargetDataManager();
    // Start is called before the first frame update
    void Start()
    {
        // Puts the fudai sprite from the shared texture bundle on the BlackCard image; a load
        // error leaves the image unchanged without logging.
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
           "Assets/Resources/Textures/通用", (ar) =>
           {
               //加载完成
               if (ar.isDone)
               {
                   //无错误信息
                   if (string.IsNullOrEmpty(ar.Error))
                   {

                       BlackCard.GetComponent<Image>().sprite = ar.Get<Sprite>("fudai");
                   
                   }
               }
           });
        UnLockButton.onClick.AddListener(UnlockButtonClicked);
        UpgradeButton.onClick.AddListener(UpgradeButtonClicked);
        // LoadProgress runs two seconds later and dereferences playerInfo and shopData, so an
        // UpdateData call must have set them before then.
        Invoke("LoadProgress",2);
        // Lets other code empty this row's progress bar by command name.
        valsano.Core.MainCommand.Register("ProgressInitialize", new System.Action(() => 
        {
            ProgressInitialize();
        }));

        // FakeUpBtn, shown by UpdateData when the upgrade is not affordable, only starts a
        // breathing effect handled elsewhere and schedules its stop 2.5 seconds later.
        FakeUpBtn.onClick.AddListener(() => 
        { 
            valsano.Core.MainCommand.Send("SUPButton_StartBreath");
            StartCoroutine(StopSUPButton_StopBreath());
        });

        // Shows the black card only on the row for shop ID 1 and only once tutorial 6 is complete;
        // LoadProgress sends this command. Both black card handlers read shopData, so they need
        // UpdateData to have run.
        valsano.Core.MainCommand.Register("CheckBlackCard", new System.Action(() => 
        {
            if (shopData.ID == 1 && playerInfo.Tutorial_6_IsCompleted == true)
            {
                BlackCard.SetActive(true);
            }
            else
            {
                BlackCard.SetActive(false);
            }
        }));

        // Same as CheckBlackCard but without the tutorial condition.
        valsano.Core.MainCommand.Register("CheckBlackCardImg", new System.Action(() => 
        {
            if (shopData.ID == 1)
            {
                BlackCard.SetActive(true);
            }
            else
            {
                BlackCard.SetActive(false);
            }
        }));

    }
    private IEnumerator StopSUPButton_StopBreath()
    {
        yield return new WaitForSeconds(2.5f);
        valsano.Core.MainCommand.Send("SUPButton_StopBreath");
        Debug.Log("延迟关闭呼吸效果");
    }

    /// <summary>
    /// canUnLock comes from the last UpdateData, so the money check is only as fresh as that call.
    /// </summary>
    public void UnlockButtonClicked()
    {
        if (isLock)
        {
            if (canUnLock)
            {
                // Hands the unlock off by shop ID; this class does not clear isLock itself, which
                // waits for the next UpdateData with IsLock false.
                valsano.Core.MainCommand.Send("MiddlePanel_UnLockButton_Clicked_CanUnLock", shopData.ID);
                valsano.Core.MainCommand.Send("确定");
            }
            else
            {
                Debug.Log("不能解锁: " + canotUnLockReason);
                valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", canotUnLockReason);
            }
        }
    }

    private int _count = 0;
    /// <summary>
    /// Starts the coin flight, asks for the upgrade with the current shopData, re-renders from the
    /// stored fields and refreshes the target progress bar, then hides the button.
    /// </summary>
    public void UpgradeButtonClicked()
    {
        coinDownAnimation();
        valsano.Core.MainCommand.Send("MiddlePanel_ShopUpgrade", shopData);
        valsano.Core.MainCommand.Send("投币");
        UpdateData(playerInfo, shopData, _targetDataManager);
        playerShopUpgrade(shopData);

        // Fades the button and its children at indexes 0 to 2 to alpha 0; the coin animation's
        // callback restores alpha 1 about 0.8 seconds later once CoinBin is empty. The children
        // are found by index, so reordering them under the button breaks these lookups.
        UpgradeButton.GetComponent<Image>().color = new Color(1,1,1,0);
        UpgradeButton.transform.GetChild(0).GetComponent<Text>().color = new Color(0.1960784f,0.1960784f,0.1960784f, 0);
        UpgradeButton.transform.GetChild(1).GetComponent<Image>().color = new Color(1,1,1,0);
        UpgradeButton.transform.GetChild(2).GetComponent<Text>().color = new Color(0.1960784f, 0.1960784f, 0.1960784f, 0);
    }

    public void LoadProgress()
    {
        UpdateData(playerInfo, shopData, _targetDataManager);
        
        playerShopUpgrade(shopData);
        // Restores BlackCardTime from PlayerPrefs, keeping the in-memory value when no key is
        // saved.
        playerInfo.BlackCardTime = PlayerPrefs.GetInt("BlackCardTime", playerInfo.BlackCardTime);
        valsano.Core.MainCommand.Send("CheckBlackCard");
    }

    /// <summary>
    /// Launches one 0.8 second coin flight; its callback restores full opacity only when CoinBin
    /// has no children left, so with overlapping clicks the button stays hidden until the last coin
    /// is gone.
    /// </summary>
    private void coinDownAnimation()
    {
        UpgradeButton.gameObject.SetActive(true);
        StartCoroutine(coinDownAnimation(3, 0.8f, () =>
        {
            UpgradeButton.gameObject.SetActive(true);
            if (CoinBin.transform.childCount <= 0)
            {
                UpgradeButton.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                UpgradeButton.transform.GetChild(0).GetComponent<Text>().color = new Color(0.1960784f, 0.1960784f, 0.1960784f, 1);
                UpgradeButton.transform.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                UpgradeButton.transform.GetChild(2).GetComponent<Text>().color = new Color(0.1960784f, 0.1960784f, 0.1960784f, 1);
            }
        }));
    }

    /// <summary>
    /// Clones the coin prefab into CoinBin at the prefab's sibling index and tweens its anchored
    /// position from where it spawned to the upgrade button's anchored position over time seconds,
    /// then destroys the clone and calls action. The getter returns the captured start v2, which
    /// DOTween reads when the tween starts.
    /// </summary>
    private IEnumerator coinDownAnimation(int count, float time, System.Action action)
    {
        _count++;
        GameObject coin = Instantiate(CoinImagePerfabs.gameObject, CoinBin.transform);
        coin.transform.SetSiblingIndex(CoinImagePerfabs.transform.GetSiblingIndex());
        coin.SetActive(true);
        RectTransform coinRT = coin.GetComponent<RectTransform>();
        Vector2 v2 = coinRT.anchoredPosition;
        DOTween.To(() => v2, _y => coinRT.anchoredPosition = _y,
            UpgradeButton.GetComponent<RectTransform>().anchoredPosition, time)
            .onComplete = () =>
            {
                // Destroyed immediately, before action runs, so the childCount check in the
                // callback no longer counts this coin.
                DestroyImmediate(coin);
                action();
            };

        yield return new WaitForSeconds(time / count);
    }

    /// <summary>
    /// Stores the references and re-renders the row; canUnLock, the upgrade button state and the
    /// earning mode are computed only here, so it must be called whenever money or shop data
    /// change. Sprite loads are asynchronous, so images may change after the texts.
    /// </summary>
    public void UpdateData(PlayerInfo info, ShopData data, TargetDataManager targetDataManager)
    {
        playerInfo = info;
        shopData = data;
        _targetDataManager = targetDataManager;
        
        // The Spine background is created once per row from the prefab named by the shop ID, e.g.
        // ID 3 loads asset "3" and names the instance itemBGImage3; SetAsFirstSibling places it
        // behind the other row elements.
        if (ItemBGImageObj == null)
        {
             RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
            "Assets/ks/Resources/Prefabs/UI/SkeletonGraphic", (ar) =>
            {
                //加载中
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 " + data.ID + " url=" + ar.URL);
                }
            //加载完成
            if (ar.isDone)
                {
                //无错误信息
                if (string.IsNullOrEmpty(ar.Error))
                    {
                        GameObject itemBGObj = ar.Get<GameObject>("" + data.ID);
                        ItemBGImageObj = Instantiate(itemBGObj, this.transform);
                        ItemBGImageObj.transform.SetAsFirstSibling();
                        ItemBGImageObj.name = "itemBGImage" + data.ID;
                        ItemBGImageObj.GetComponent<Spine.Unity.SkeletonGraphic>().material.shader = Shader.Find("Spine/SkeletonGraphic");
                    }
                //有错误信息
                else
                    {
                        Debug.LogError("加载 " + data.ID + " 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
               
        }

        if (data.IsLock)
        {
            isLock = true;
            if (UnLockImageSprite == null)
            {
                UnLockBGImage.gameObject.SetActive(true);
                RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
               "Assets/Resources/Textures/目标/目标提示", (ar) =>
               {
                   //加载中
                   if (!ar.isDone)
                   {
                       Debug.Log("正在加载 目标图标" + data.ID + " url=" + ar.URL);
                   }


                   //加载完成
                   if (ar.isDone)
                   {
                       //无错误信息
                       if (string.IsNullOrEmpty(ar.Error))
                       {
                           UnLockImageSprite = ar.Get<Sprite>("目标图标" + data.ID);
                           UnLockImage.sprite = UnLockImageSprite;
                           UnLockNameText.text = data.Name;
                           UnLockCoinText.text = data.DefaultGain.ToViewString();
                       }
                       //有错误信息
                       else
                       {
                           Debug.LogError("加载 " + data.ID + " 失败：" + ar.Error + " url: " + ar.URL);
                       }
                   }
               });

                RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
            "Assets/Resources/Textures/通用", (ar) =>
            {
                //加载中
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 目标图标" + data.ID + " url=" + ar.URL);
                }

                //加载完成
                if (ar.isDone)
                {
                    //无错误信息
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Progress.GetComponent<Image>().sprite = ar.Get<Sprite>("目标进度条2");
                        Progress.transform.parent.GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("目标进度条1");
                    }
                    //有错误信息
                    else
                    {
                        Debug.LogError("加载 " + data.ID + " 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
            }

            // The comparison is inclusive: with BaiJiaMoney 500 and DefaultGain 500 the row can
            // unlock.
            if (playerInfo.BaiJiaMoney >= data.DefaultGain)
            {
                canUnLock = true;
                // 是否可以解锁
                if (!UnLockButtonAnimator.enabled)
                {
                    // The animator's enabled flag doubles as the record of which unlock sprite is
                    // showing, so the bright sprite is loaded only when the state flips from grey.
                    UnLockButtonAnimator.enabled = true;
                    RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
                    "Assets/Resources/Textures/主界面", (ar) =>
                    {
                    //加载中
                    if (!ar.isDone)
                        {
                            Debug.Log("正在加载 项目解锁按钮亮" + " url=" + ar.URL);
                        }

                    //加载完成
                    if (ar.isDone)
                        {
                        //无错误信息
                        if (string.IsNullOrEmpty(ar.Error))
                            {
                                UnLockButton.image.sprite = ar.Get<Sprite>("项目解锁按钮亮");
                            }
                        //有错误信息
                        else
                            {
                                Debug.LogError("加载 项目解锁按钮亮" + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                        }
                    });
                }
            }
            else
            {
                canUnLock = false;

                // 是否可以解锁
                if (UnLockButtonAnimator.enabled)
                {
                    // Mirror case: disabling the animator marks the grey sprite, loaded only on a
                    // flip from bright.
                    UnLockButtonAnimator.enabled = false;
                    RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
                    "Assets/Resources/Textures/主界面", (ar) =>
                    {
                        //加载中
                        if (!ar.isDone)
                        {
                            Debug.Log("正在加载 项目解锁按钮灰" + " url=" + ar.URL);
                        }

                        //加载完成
                        if (ar.isDone)
                        {
                            //无错误信息
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                UnLockButton.image.sprite = ar.Get<Sprite>("项目解锁按钮灰");
                            }
                            //有错误信息
                            else
                            {
                                Debug.LogError("加载 项目解锁按钮灰" + " 失败：" + ar.Error + " url: " + ar.URL);
                            }
                        }
                    });
                }
            }
        }
        else
        {
            isLock = false;

            // Unlocked view: hides the lock overlay and writes name, cost and level; both upgrade
            // count texts show 升级+ followed by UpgradeTimes.
            UnLockBGImage.gameObject.SetActive(false);
            ShopNameText.text = data.Name;
            UpgradeCostText.text = data.UpgradeCost.ToViewString();
            FakeLevelUpCoinText.text = data.UpgradeCost.ToViewString();
            UpdaradeTimesText.text = "升级+" + data.UpgradeTimes.ToString();
            FakeLevelUpTimesText.text = "升级+" + data.UpgradeTimes.ToString();
            LevelText.text = "LV " + data.Level.ToString();

            // The upgrade is offered only when money covers UpgradeCost and UpgradeTimes is not
            // zero; e.g. money 1000, cost 800, UpgradeTimes 0 still takes the else branch.
            if (playerInfo.BaiJiaMoney >= data.UpgradeCost&&data.UpgradeTimes!=0)
            {
                
                // FakeUpBtn is toggled only when CoinBin is empty, so while a coin is in flight it
                // keeps its current visibility.
                if (CoinBin.transform.childCount <= 0)
                {
                    FakeUpBtn.gameObject.SetActive(false);
                }
                UpgradeButton.enabled = true;
                string spritename = "项目升级按钮";

                // Comparing the current sprite's name skips the reload; this reads
                // UpgradeButton.image.sprite, which must not be null here.
                if (UpgradeButton.image.sprite.name != spritename)
                {


                    RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
                    "Assets/Resources/Textures/主界面", (ar) =>
                    {
                    //加载中
                    if (!ar.isDone)
                        {
                            Debug.Log("正在加载 项目升级按钮" + " url=" + ar.URL);
                        }

                    //加载完成
                    if (ar.isDone)
                        {
                        //无错误信息
                        if (string.IsNullOrEmpty(ar.Error))
                            {
                                UpgradeButton.image.sprite = ar.Get<Sprite>("项目升级按钮");
                            }
                        //有错误信息
                        else
                            {
                                Debug.LogError("加载 项目升级按钮" + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                        }
                    });
                }
            }
            else
            {
                if (CoinBin.transform.childCount <= 0)
                {
                    FakeUpBtn.gameObject.SetActive(true);
                }
                UpgradeButton.enabled = false;
                string spritename = "项目升级按钮灰";

                if (UpgradeButton.image.sprite.name != spritename)
                {
                    RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
                    "Assets/Resources/Textures/主界面", (ar) =>
                    {
                    //加载中
                    if (!ar.isDone)
                        {
                            Debug.Log("正在加载 项目升级按钮灰" + " url=" + ar.URL);
                        }

                    //加载完成
                    if (ar.isDone)
                        {
                        //无错误信息
                        if (string.IsNullOrEmpty(ar.Error))
                            {
                                UpgradeButton.image.sprite = ar.Get<Sprite>("项目升级按钮灰");
                            }
                        //有错误信息
                        else
                            {
                                Debug.LogError("加载 项目升级按钮灰" + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                        }
                    });
                }
            }

            // CycleTime of 1 or less selects per-second earning; e.g. CycleTime 1 shows
            // EarningsPerSecond with a /s suffix, while CycleTime 5 shows Gain and fills the bar
            // over 5 seconds.
            if (data.CycleTime <= 1)
            {
                GainText.text = data.EarningsPerSecond.ToViewString() + "/s";
                SpeedImageAnimator.enabled = true;
                isRunMakeMoney = false;
                if (!runMakeMoneyByPerSeconds)
                {
                    //防止数值卡bug
                    {
                        // Sets the bar to the background's full width before the per-second loop
                        // starts.
                        SpeedImage.rectTransform.sizeDelta= new Vector2(SpeedImageBGImage.rectTransform.sizeDelta.x, SpeedImage.rectTransform.sizeDelta.y); 
                    }
                    runMakeMoneyByPerSeconds = true;
                    // Started only once; the flag is cleared by the cycle branch.
                    StartCoroutine(makeMoneyPerSeconds());
                }
            }
            else
            {
                // Clearing this flag makes a running cycle tween resume normal width updates and
                // lets its completion pay and continue.
                runMakeMoneyByPerSeconds = false;
                SpeedImageAnimator.enabled = false;
                if (SpeedImage.sprite.name != "项目进度条常规")
                {
                    RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
                "Assets/Resources/Textures/主界面", (ar) =>
                {
                    //加载中
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 项目进度条常规" + " url=" + ar.URL);
                    }

                    //加载完成
                    if (ar.isDone)
                    {
                        //无错误信息
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            SpeedImage.sprite = ar.Get<Sprite>("项目进度条常规");
                        }
                        //有错误信息
                        else
                        {
                            Debug.LogError("加载 项目进度条常规" + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                });
                }
               
                GainText.text = data.Gain.ToViewString();
                if (!isRunMakeMoney)
                {
                    //防止数值卡bug
                    {
                        // Each new cycle chain starts from an empty bar.
                        SpeedImage.rectTransform.sizeDelta = new Vector2(0, SpeedImage.rectTransform.sizeDelta.y);
                    }
                    isRunMakeMoney = true;
                    // isRunMakeMoney is cleared when the per-second branch runs, so a later switch
                    // back starts a new chain.
                    makeMoneyByCycle();
                }
            }
        }
    }

    /// <summary>
    /// Tweens the bar width from w to the background width over CycleTime seconds and, on
    /// completion, raises canAddMoney, resets the bar and calls itself for the next cycle. If
    /// per-second mode starts mid-cycle, the setter pins the bar to full width and completion ends
    /// the chain without paying.
    /// </summary>
    private void makeMoneyByCycle()
    {
        if (!runMakeMoneyByPerSeconds)
        {
            DOTween.To(() => w, _w =>
            {
                if (runMakeMoneyByPerSeconds)
                {
                    SpeedImage.rectTransform.sizeDelta 
                        = new Vector2(SpeedImageBGImage.rectTransform.rect.width, SpeedImage.rectTransform.sizeDelta.y);
                }
                else
                {
                    SpeedImage.rectTransform.sizeDelta = new Vector2(_w, SpeedImage.rectTransform.sizeDelta.y);
                }
            }, SpeedImageBGImage.rectTransform.rect.width, (float)shopData.CycleTime)
                .onComplete = () =>
                {
                    if (!runMakeMoneyByPerSeconds)
                    {
                        canAddMoney = true;
                        w = 0;
                        SpeedImage.rectTransform.sizeDelta = new Vector2(0, SpeedImage.rectTransform.sizeDelta.y);
                        makeMoneyByCycle();
                    }
                    else
                    {
                        SpeedImage.rectTransform.sizeDelta = new Vector2(SpeedImageBGImage.rectTransform.rect.width, SpeedImage.rectTransform.sizeDelta.y);
                    }
                };
        }
    }

    /// <summary>
    /// Start width read by the cycle tween's getter; only the completion handler writes it,
    /// resetting it to 0.
    /// </summary>
    private float w = 0;
    /// <summary>
    /// Set by the tween completion and consumed by Update, so each finished cycle sends Gain once,
    /// on the next frame.
    /// </summary>
    private bool canAddMoney;

    private void addMoney()
    {
        valsano.Core.MainCommand.Send("MiddlePanel_MakeMoney_Money", shopData.Gain);
    }

    /// <summary>
    /// Waits one second, sends EarningsPerSecond, then starts a new coroutine of itself to repeat.
    /// </summary>
    private IEnumerator makeMoneyPerSeconds()
    {
        yield return new WaitForSeconds(1);
        valsano.Core.MainCommand.Send("MiddlePanel_MakeMoney_Money", shopData.EarningsPerSecond);
        StartCoroutine(makeMoneyPerSeconds());
    }

    // Update is called once per frame
    void Update()
    {
        if (canAddMoney)
        {
            canAddMoney = false;
            addMoney();
        }
    }

    /// <summary>
    /// Sets Progress's x scale to where the shop level sits between target levels in the table
    /// chosen by ID: 1, 2, 3 to 8, or any other ID. It builds a fresh TargetDataManager on each
    /// call.
    /// </summary>
    private void playerShopUpgrade(object data)
    {   
        TargetDataManager manager = new TargetDataManager();
        ShopData _data = data as ShopData;
        int level = _data.Level;
        string targetShopName = _data.Name;
        List<Target_Shop_Data> dataTable = null;
        if (_data.ID == 1)
        {
            dataTable = manager.Target_ShopID1_DataList;
        }
        else if (_data.ID == 2)
        {
            dataTable = manager.Target_ShopID2_DataList;
        }
        else if(_data.ID >= 3 && _data.ID <= 8)
        {
            dataTable = manager.Target_ShopID_3_to_8_DataList;
        }
        else
        {
            dataTable = manager.Target_ShopID_9_10_DataList;
        }
        // Each index is checked in turn and the last write wins. Example with table levels 0, 25,
        // 50 and level 30: i 0 matches neither branch, i 1 brackets 30 and gives (30 - 25) / (50 -
        // 25) = 0.2, i 2 has no next entry and 30 is over 25, so the scale stays 0.2.
        for (int i = 0; i < dataTable.Count; i++)
        {
            if (i + 1 < dataTable.Count && dataTable[i].Level <= level && dataTable[i+1].Level > level)
            {
                Progress.transform.localScale = new Vector3(((float)level - dataTable[i].Level) / (dataTable[i+1].Level - dataTable[i].Level), 1, 1);
            }
            else if(level <= 25)
            {
                // For level 25 or less this writes level / 25, e.g. level 10 gives 0.4.
                Progress.transform.localScale = new Vector3(((float)level) / (25), 1, 1);
            }
        }
    }

    /// <summary>
    /// Empties the progress bar; also reached through the ProgressInitialize command registered in
    /// Start.
    /// </summary>
    public void ProgressInitialize()
    {
        Progress.transform.localScale = new Vector3(0, 1, 1);
    }

    public void OpenBlackCard()
    {
        valsano.Core.MainCommand.Send("OpenBlackCard");
    }
}
