/*
 * On enable, chains three float tweens on the child Tips: it slides down by 1.5 times its height
 * over 1 s, holds for 1.5 s, slides back over 0.5 s, then destroys its GameObject.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 目标达成提示：复制出的 TargetTips 启用本脚本后，提示框滑下、停留、收回，然后删除自己
/// </summary>
public class TargetControl : MonoBehaviour
{
    private void OnEnable()
    {
        RectTransform tipsRT = transform.Find("Tips").GetComponent<RectTransform>();
        float startY = tipsRT.anchoredPosition.y;
        // For example, a height of 100 at y 0 drops the tip to y -150.
        float showY = startY - tipsRT.rect.height * 1.5f;
        //滑下
        DOTween.To(() => startY, (y) => { tipsRT.anchoredPosition = new Vector2(tipsRT.anchoredPosition.x, y); }, showY, 1).onComplete = () =>
        {
            //停留
            DOTween.To(() => showY, (y) => { }, showY, 1.5f).onComplete = () =>
            {
                //收回后删除
                DOTween.To(() => showY, (y) => { tipsRT.anchoredPosition = new Vector2(tipsRT.anchoredPosition.x, y); }, startY, 0.5f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
            };
        };
    }
}
