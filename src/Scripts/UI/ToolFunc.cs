/*
 * Assorted helpers on a MonoBehaviour whose instance is published through a static field in Awake.
 * They cover local-time strings and the seconds between them, random ints and coin flips, and
 * DOTween wrappers for local moves, scaling with a final show or hide, and Image colour fades.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工具函数：时间、随机数、移动缩放等常用方法
/// </summary>
public class ToolFunc : MonoBehaviour
{
    public static ToolFunc toolInstance;   //当前脚本实例

    private void Awake()
    {
        toolInstance = this;
    }

    /// <summary>
    /// 获取现在的时间字符串
    /// </summary>
    public string GetNowTimeStr()
    {
        return System.DateTime.Now.ToString();
    }

    /// <summary>
    /// 两个时间字符串相差的秒数（现在的时间 - 以前的时间）
    /// </summary>
    public int JudgeTimeStrSec(string nowTimeStr, string oldTimeStr)
    {
        // Both strings are parsed with the current culture, and an unparsable one throws. For
        // example, 12:00:30 minus 12:00:00 gives 30; an old time later than now gives a negative
        // count, and any fraction is truncated.
        return (int)(System.DateTime.Parse(nowTimeStr) - System.DateTime.Parse(oldTimeStr)).TotalSeconds;
    }

    /// <summary>
    /// 随机一个整数：包含最小值，不包含最大值
    /// </summary>
    public int RandomOneNumResult(int minNum, int maxNum)
    {
        // This is the int overload of Range: Range(1, 4) returns 1, 2 or 3.
        return Random.Range(minNum, maxNum);
    }

    /// <summary>
    /// 开关取反
    /// </summary>
    public bool Fuc_BoolChange(bool boolNow)
    {
        return !boolNow;
    }

    /// <summary>
    /// 随机正反：一半的机会为真
    /// </summary>
    public bool Fuc_PositiveAndNegative()
    {
        return Random.Range(0, 2) == 1;
    }

    /// <summary>
    /// 数值反向（速度掉头）
    /// </summary>
    public float ChangeNumDir(float num)
    {
        return -num;
    }

    /// <summary>
    /// 复制一份对话类型数组
    /// </summary>
    public int[] SetTalkTypeCopy(int[] talkTypeArr)
    {
        // Clone makes a shallow copy, which for an int array is fully independent of the original.
        return (int[])talkTypeArr.Clone();
    }

    /// <summary>
    /// 移动到目标点（本地坐标）
    /// </summary>
    /// <param name="snapping">是否按整数像素移动</param>
    public void ToTargetPoints(Transform moveTrans, Vector3 targetPos, float moveTime, bool snapping)
    {
        moveTrans.DOLocalMove(targetPos, moveTime, snapping);
    }

    /// <summary>
    /// 缩放到目标大小，结束后设置物体显示或隐藏
    /// </summary>
    /// <param name="showBool">缩放结束后物体是否显示（关闭界面时为假）</param>
    public void ToTargetSocal(Transform socalTrans, float socalNum, float socalTime, bool showBool)
    {
        // The show or hide happens only when the scale tween completes, so a tween killed without
        // completing leaves the active state unchanged.
        socalTrans.DOScale(new Vector3(socalNum, socalNum, socalNum), socalTime).OnComplete(() =>
        {
            socalTrans.gameObject.SetActive(showBool);
        });
    }

    /// <summary>
    /// 图片颜色渐变到目标颜色
    /// </summary>
    public void ColorTo(Image image, Color targetColor, float colorTime)
    {
        Color startColor = image.color;
        // Tweens a 0-to-1 factor and moves each channel from the colour read at call time; for
        // example, going from alpha 0.5 to 1, halfway gives 0.75.
        DOTween.To(() => 0f, (t) =>
        {
            image.color = new Color(startColor.r + (targetColor.r - startColor.r) * t,
                                    startColor.g + (targetColor.g - startColor.g) * t,
                                    startColor.b + (targetColor.b - startColor.b) * t,
                                    startColor.a + (targetColor.a - startColor.a) * t);
        }, 1f, colorTime);
    }
}
