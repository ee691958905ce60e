/*
 * Unlocks a mini-game button by index: activates it, then pulses it to 1.2 scale over 0.3 s and
 * back to 1 over another 0.3 s.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 小游戏按钮的解锁效果
/// </summary>
public class ObjUnlockFuc : MonoBehaviour
{
    public GameObject[] funcButtonObjArr;   //小游戏按钮

    /// <summary>
    /// 解锁指定的小游戏按钮：显示按钮，去掉未开放的状态
    /// </summary>
    public void SetUnOpenButtonObjFalse(int typeNum)
    {
        funcButtonObjArr[typeNum].SetActive(true);
    }

    /// <summary>
    /// 按钮解锁的放大效果
    /// </summary>
    public void OpenEffect(int typeNum)
    {
        Transform button = funcButtonObjArr[typeNum].transform;
        button.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f).onComplete = () =>
        {
            button.DOScale(Vector3.one, 0.3f);
        };
    }
}
