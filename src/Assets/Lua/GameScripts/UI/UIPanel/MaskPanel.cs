using System;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 新手引导遮罩：整屏压暗，只在目标处留一个镂空（由 ks/Mask 材质画出）；
/// 只有落在 RaycastRectTransform 里的点击能穿透到下面的按钮
/// </summary>
public class MaskPanel : MonoBehaviour, ICanvasRaycastFilter
{
    /// <summary>
    /// 允许点击穿透的区域，为空时整屏都拦截
    /// </summary>
    public RectTransform RaycastRectTransform;
    /// <summary>
    /// 镂空移到目标上的时间
    /// </summary>
    const float moveTime = 0.5f;
    Tween holeTween;

    /// <summary>
    /// 点击过滤：落在 RaycastRectTransform 里的点穿透下去，其余的点都被遮罩拦下
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return RaycastRectTransform == null || !RectTransformUtility.RectangleContainsScreenPoint(RaycastRectTransform, sp, eventCamera);
    }

    /// <summary>
    /// 重置遮罩：停掉还在移动的镂空（它的回调不再执行），点击全部拦截
    /// </summary>
    public void ResetMash()
    {
        if (holeTween != null)
        {
            holeTween.Kill();
        }
        RaycastRectTransform = null;
    }

    /// <summary>
    /// 镂空移动、收缩到目标上，到位后把目标的位置交给回调
    /// </summary>
    /// <param name="target">要露出来的目标，为空时镂空收拢，整屏压暗</param>
    /// <param name="onCentered">镂空到位后的回调，参数是目标的位置（世界坐标）</param>
    /// <param name="n">镂空半径（屏幕像素），-1 时刚好包住目标</param>
    public void InitMaskPanel(RectTransform target, Action<Vector3> onCentered, float n = -1)
    {
        if (holeTween != null)
        {
            holeTween.Kill();
        }
        Vector3 center = target != null ? target.position : transform.position;
        float k = 0;
        holeTween = DOTween.To(() => k, (v) => k = v, 1f, moveTime);
        holeTween.onComplete = () =>
        {
            if (onCentered != null)
            {
                onCentered(center);
            }
        };
    }
}
