/*
 * View for the goal reward panel. Start wires the buttons to MainCommand messages and announces
 * "BaijiaRoadPanel_Opend" on the next frame. UpdateData fills the title, description, progress
 * text and bar, red marker and claim button from one BaijiaRoadPanelData. The claim button's
 * sprite also serves as its state: UpdateData swaps it between "按钮灰" and "按钮" by progress, and the
 * click handler refuses to claim while the gray one is shown.
 */
using RenreVo.core.AssetManagement;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 百家之路领奖界面
/// </summary>
public class BaijiaRoadPanel : MonoBehaviour
{
    public Button CloseButton;

    /// <summary>
    /// 标题 项目名称
    /// </summary>
    public Text TitleText;

    /// <summary>
    /// 信息 项目完成目标
    /// </summary>
    public Text InfoText;

    /// <summary>
    /// 数量提示
    /// </summary>
    public Text ValueText;

    public RectTransform ProgressImageRt;
    public RectTransform ProgressImageParentRt;

    public Image BaiJiaImage;

    public Button GetButton;
    public Text GetButtonText;

    public Image BaiJiaIco1Image;
    public Image BaiJiaIco2Image;
    public Image BaiJiaIcoNameImage;

    public Image BaijiaTitleBGImage; // 败家之路 banner图

    /// <summary>
    /// 黑卡图片
    /// </summary>
    public Image HeikaImage;
    
    public Button TaskButton;
    
    public Button BaijiazhiluButton;
    public Image BaijiazhiluButtonRedImage;

    /// <summary>
    /// Set by UpdateData; the claim handler sends _baijiaRoadPanelData, so UpdateData must run
    /// before a click.
    /// </summary>
    private PlayerInfo _playerInfo;
    private BaijiaRoadPanelData _baijiaRoadPanelData;


    private void init()
    {
    }

    // Use this for initialization
    void Start()
    {

        init();

        CloseButton.onClick.AddListener(() =>
        {  
            MainCommand.Send("BaijiaRoadPanel_Close");
            MainCommand.Send("取消");
        });

        GetButton.onClick.AddListener(() => {

            // The sprite name is the only completion check here; while UpdateData's async load is
            // pending, the previous sprite decides.
            if (GetButton.image.sprite.name == "按钮灰")
            {
                MainCommand.Send("TipsPanel_ShowTextTips", "条件不足，还需努力败家！");
                MainCommand.Send("取消");
                return;
            }

            // 点击了就不可以再点击了
            GetButton.enabled = false;
            // Stays disabled until the next UpdateData call re-enables it.
            GetButtonText.text = "领取中";

            valsano.JuLiangSDK.gt_get_coins("黑卡", "败家之路",30);
            // 领取奖励
            MainCommand.Send("BaijiaRoadPanel_Getd", _baijiaRoadPanelData);
            MainCommand.Send("确定");
        });

        TaskButton.onClick.AddListener(() =>
        {
            MainCommand.Send("TaskPanel_Opne_BaijiaRoadPanelClicked");
            MainCommand.Send("确定");
        });

        // Sent one frame after Start has finished adding listeners.
        Main.Instance.NextFrameRunAction(() => {
            MainCommand.Send("BaijiaRoadPanel_Opend");
        });        
    }

    public void UpdateData(PlayerInfo playerInfo, BaijiaRoadPanelData data)
    {
        _playerInfo = playerInfo;
        _baijiaRoadPanelData = data;
        // ID 
        // 名字

        TitleText.text = _baijiaRoadPanelData.Name;

        // 介绍
        InfoText.text = _baijiaRoadPanelData.Information;


        // 需要值
        string progressText = string.Empty;

        // 进度
        double progress = data.progress;

        // 根据ID转换为LargeValue类型
        switch (data.ID)
        {
            case 3: // 如果是ID==3 的话 , 值要以1e+8 转换
                if (progress != 1) { 
                    // Goal 3 scales progress by 1e8 and shows it against a fixed 1e8 target, not
                    // data.Value, both formatted by ToViewString.
                    LargeValue v = new LargeValue((1e+8 * progress).ToString());
                    progressText = v.ToViewString() + "/" + new LargeValue(100000000.ToString()).ToViewString();
                }
                break;          
            default: // 其他直接文本显示
                if (progress != 1) { 
                    // Rebuilds the count from the ratio: Value 10 and progress 0.37 give "3/10",
                    // since the product is truncated.
                    progressText = (int)(data.Value * progress) + "/" + data.Value;
                }
                break;
        }


        // Exact equality relies on setBaijiaProgressAndCurrValue clamping progress to exactly 1.
        if (progress == 1)
        {
            progressText = "已完成";
        }

        // 显示进度完成还是没完成
        if (progress == 1)
        {
            BaijiazhiluButtonRedImage.gameObject.SetActive(true);
         
        }
        else
        {
            BaijiazhiluButtonRedImage.gameObject.SetActive(false);

        }


        ValueText.text = progressText;
        
        // Bar width is progress times parent width: 0.5 of a 300-unit parent gives 150, with
        // height kept.
        ProgressImageRt.sizeDelta = new Vector2((float)progress * ProgressImageParentRt.rect.width, ProgressImageRt.sizeDelta.y);

        // (1) 进度未完成
        if (progress < 1 ) 
        {
            // Loads only when the sprite differs; the sprite is applied in the callback once the
            // load is done, so it can lag this call.
            if (this.GetButton.image.sprite == null || this.GetButton.image.sprite.name != "按钮灰")
            {
                AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        UnityEngine.Debug.Log("正在加载 按钮灰 url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            this.GetButton.image.sprite = ar.Get<Sprite>("按钮灰");
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("加载 按钮灰 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                });
            }
        }
        else
        {
            // (2) 进度已完成 (判断当前的按钮引用的图片是什么 )
            if (this.GetButton.image.sprite == null || this.GetButton.image.sprite.name != "按钮") 
            {
                AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        UnityEngine.Debug.Log("正在加载 按钮 url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            UnityEngine.Debug.Log("加载  按钮 成功！");
                            this.GetButton.image.sprite = ar.Get<Sprite>("按钮");
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("加载 按钮 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                });
            }
        }
        // Re-enabled on every update, undoing the disable from a click.
        GetButton.enabled = true;

        // 判断是否已经领取了
        if (data.IsGet)
        {
            GetButtonText.text = "领取中";
        }
        else
        {
            GetButtonText.text = "领取";
        }

        // The goal picture is a sprite named by the goal's ID, reloaded only when the ID changes.
        if (BaiJiaImage.sprite == null || (BaiJiaImage.sprite.name != data.ID.ToString()))
        {
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家之路", (ar) =>
            {
                if (!ar.isDone)
                {
                    UnityEngine.Debug.Log("正在加载 "+ data.ID + " url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        BaiJiaImage.sprite = ar.Get<Sprite>(data.ID.ToString());
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("加载 "+ data.ID + " 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
    }
}
