/*
 * Drives the buttons along the top of the main screen, turning each click into a named MainCommand
 * message, usually followed by a second feedback command. Two buttons are gated by their image
 * alpha, and they count as unlocked only when that alpha is exactly 1. UpdataData receives a
 * PlayerInfo from outside and raises the SUP button to full alpha once the cumulative total
 * reaches its threshold. It also reloads the buy-times icon for the current upgrade step.
 */
using DG.Tweening;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiddleTopLine : MonoBehaviour
{
    public Button TaskButton;
    public Image TaskButtonRedTagImage;
    public Button ExtensionButton;
    public Button SuccessEffortButton;
    public Button HaiTianButton;
    public Image HaiTianButtonRedTagImage;
    public Button SUPButton;
    public Button BuyTimesBtn;
    public Image BuyTimesImage;
    public Button TestButton;
    public GameObject MaskAll;
    /// <summary>
    /// 保存接收信息
    /// </summary>
    private PlayerInfo _playerInfo;

    /// <summary>
    /// Loads the task and achievement button sprites. Each callback may run while loading is still
    /// in progress, so it only logs until isDone, then applies the sprite on success or logs the
    /// error.
    /// </summary>
    private void init()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/打卡", (ar) =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 DayGameIcon url=" + ar.URL);

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载 DayGameIcon 成功！");
                    TaskButton.image.sprite = ar.Get<Sprite>("DayGameIcon");
                    // The button is hidden and re-activated one frame later through
                    // Main.Instance.NextFrameRunAction, so the new sprite shows when the button
                    // becomes visible again.
                    TaskButton.gameObject.SetActive(false);
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        TaskButton.gameObject.SetActive(true); 
                    }
                    );
                }
                else
                {
                    Debug.LogError("加载 DayGameIcon 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/SuccessEffort", (ar) =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 chengjiu url=" + ar.URL);

            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载 chengjiu 成功！");
                    SuccessEffortButton.image.sprite = ar.Get<Sprite>("chengjiu");
                    SuccessEffortButton.gameObject.SetActive(false);
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        SuccessEffortButton.gameObject.SetActive(true);
                    }
                    );
                }
                else
                {
                    Debug.LogError("加载 chengjiu 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }
    void Start()
    {
        TaskButton.onClick.AddListener(() => { MainCommand.Send("MiddleTopLine_TaskButton_Clicked"); MainCommand.Send("确定"); });
        ExtensionButton.onClick.AddListener(() => { MainCommand.Send("MiddleTopLine_ExtensionButton_Clicked"); MainCommand.Send("确定"); });
        SuccessEffortButton.onClick.AddListener(() => { MainCommand.Send("SuccessEffortPanel_Open"); MainCommand.Send("确定"); });
        HaiTianButton.onClick.AddListener(() =>
        {
            // Alpha exactly 1 is the unlock marker. Nothing in this class raises this button's
            // alpha, so any other value sends the locked tip instead of the click command.
            if(HaiTianButton.image.color.a == 1f)
            {
                HaiTianButton.GetComponent<Breath>().enabled = false;
                MainCommand.Send("MiddleTopLine_HaiTianButton_Clicked");
                MainCommand.Send("确定");
            }
            else
            {
                Debug.Log("未解锁海天盛筵：累计赚钱数到达240兆解锁");
                MainCommand.Send("TipsPanel_ShowTextTips", "累计赚钱数到达240兆解锁");
            }
            
        }
        );
        SUPButton.onClick.AddListener(() => 
        {
            if (SUPButton.image.color.a == 1)
            {
                MainCommand.Send("SUPPanel_Open");
                MainCommand.Send("确定");
            }
            else
            {
                Debug.Log("未解锁撒币：累计赚钱数到达500亿");
                MainCommand.Send("TipsPanel_ShowTextTips", "累计赚钱数到达500亿解锁");
            }
        }
        );
        BuyTimesBtn.onClick.AddListener(() => { MainCommand.Send("MiddleTopLine_BuyTimesBtn_Clicked"); MainCommand.Send("点击音效2"); });
        TestButton.onClick.AddListener(() => 
        {
            // Each click instantiates a fresh copy of the testPanel prefab from Resources under
            // this object's parent, and the copies are not tracked.
            GameObject testPanel = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("testPanel"), transform.parent);
        }
        );

    }

    
    /// <summary>
    /// Caches the info, then applies it. The SUP unlock is one-way: the alpha is only ever raised
    /// here, and the check is skipped once the alpha is already 1.
    /// </summary>
    public void UpdataData(PlayerInfo playerInfo)
    {        
        _playerInfo = playerInfo;

        if (SUPButton.image.color.a != 1f && _playerInfo.CumulativeBurnedMoney >= new LargeValue(500, 8))
        {
            SUPButton.image.color = new Color(1f, 1f, 1f, 1f);
        }

        // Runs on every update, so each call starts a new asset load even when the step has not
        // changed.
        ChangeBuyUpgradeStep(_playerInfo.UpgradeStep);
    }

    //改变买手上限图片
    void ChangeBuyUpgradeStep(int step)
    {
        // Load failures are ignored silently. On success the sprite name is a fixed prefix plus
        // the step number, so step 3 selects the sprite whose name ends in 3.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", (ar) =>
        {
            if (ar.isDone && string.IsNullOrEmpty(ar.Error))
            {
                BuyTimesImage.sprite = ar.Get<Sprite>("购买次数" + step); 
            }
        });
    }

}
