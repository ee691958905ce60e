/*
 * Slides its own transform along X between 0 and the panel's width with DOTween, and spins
 * CycleImage while the slide is running or the panel is out. Cycle moves it out and StopCycle
 * moves it back, each over one second, and each cancels the other's running tween first. Four
 * public flags record the state, and Update reads them. Both methods call Start themselves, so
 * maxX is set even before Unity runs Start.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大地图排行榜
/// </summary>
public class BaijiaRoadButton : MonoBehaviour
{
    public BaijiaRoadPanelData BaijiaRoadPanelData;

    public RectTransform Self;

    public Image CycleImage;

    public Image BaiImage;

    public Text Text;

    /// <summary>
    /// Width of Self, cached once by Start and used as the slide-out target.
    /// </summary>
    private float maxX;

    /// <summary>
    /// Makes Start run only once, whether Unity calls it or Cycle/StopCycle does.
    /// </summary>
    private bool startd;

    private TweenerCore<Vector3, Vector3, DG.Tweening.Plugins.Options.VectorOptions> tweenerCore;

    /// <summary>
    /// 是否显示完成
    /// </summary>
    public bool isShowed;

    /// <summary>
    /// 是正在继动画继续展开中
    /// </summary>
    public bool isShowCycling;

    private TweenerCore<Vector3, Vector3, DG.Tweening.Plugins.Options.VectorOptions> tweenerCoreHide;

    /// <summary>
    /// 是否正在收缩中
    /// </summary>
    public bool isHiding;

    /// <summary>
    /// 收缩完成
    /// </summary>
    public bool isHided=true;

    /// <summary>
    /// Degrees added about Z each frame, so at 60 frames per second the image turns 300 degrees a
    /// second.
    /// </summary>
    private float z = -5f;

    // Use this for initialization
    void Start()
    {
        if(startd)
        {
            return;
        }
        startd = true;
        maxX = Self.rect.width;
    }

    /// <summary>
    /// 显示循环
    /// </summary>
    public void Cycle()
    {
        if(!startd)
        {
            Start();
        }
        float _maxX = this.maxX;

        // Returns when already out or already sliding out, so repeated calls don't restart the
        // tween.
        if (Self.anchoredPosition.x >= _maxX || isShowCycling || isShowed || Self.anchoredPosition.x == _maxX)
        {
            return;
        }

        if(isHiding)
        {
            // Kill(false) skips the hide tween's OnComplete, so isHided is not set back to true.
            tweenerCoreHide.Kill(false);
            isHiding = false;
        }

        isHided = false;

        isShowCycling = true;
        tweenerCore = transform.DOMoveX(_maxX, 1).OnUpdate(() =>
        {
            if (Self.anchoredPosition.x >= _maxX)
            {
                // Kill(true) jumps the tween to its end and runs OnComplete, which sets isShowed
                // and clears isShowCycling.
                tweenerCore.Kill(true);
            }
        }).OnComplete(() => {
            isShowed = true;
            isShowCycling = false;
        });;
    }

    /// <summary>
    /// 停止循环
    /// </summary>
    public void StopCycle()
    {
        if(!startd)
        {
            Start();
        }

        if (Self.anchoredPosition.x <= 0 || isHiding || isHided || Self.anchoredPosition.x == 0)
        {
            return;
        }

        if (isShowCycling)
        {
            // Killed without OnComplete, so isShowed stays false.
            tweenerCore.Kill(false);
            isShowCycling = false;
        }

        isShowed = false;
        isHiding = true;
        tweenerCoreHide = transform.DOMoveX(0, 1).OnUpdate(() =>
        {
            if (Self.anchoredPosition.x <= 0)
            {
                tweenerCoreHide.Kill(true);
            }
        }).OnComplete(()=> {
            isHided = true;
            isHiding = false;
        }); ;
    }

    // Update is called once per frame
    void Update()
    {

        // 年伸缩中。展开中
        if (isShowCycling || isShowed || isHiding)
        {
            // The spin stops only once the hide has completed and isHided is set.
            this.CycleImage.rectTransform.Rotate(new Vector3(0f, 0f, z));
        }        
    }
}
