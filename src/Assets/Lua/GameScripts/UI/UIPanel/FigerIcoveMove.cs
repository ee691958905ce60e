/*
 * Swings the object along world x between its position at Start and 30 units to the right, at 60
 * units per second.
 */
using UnityEngine;
/// <summary>
/// 新手引导的手指：停到目标左边后朝目标来回移动，提示玩家点击。
/// TutorialPanel 在手指到位后挂上，换目标前销毁
/// </summary>
public class FigerIcoveMove : MonoBehaviour
{
    /// <summary>
    /// 来回移动的距离（屏幕像素）和速度（像素/秒）
    /// </summary>
    const float moveDistance = 30f;
    const float moveSpeed = 60f;
    Vector3 startPosition;
    float offset = 0;
    int dir = 1;

    private void Start()
    {
        //手指到位后才挂上，当前位置就是起点
        startPosition = transform.position;
    }

    void Update()
    {
        offset += dir * moveSpeed * Time.deltaTime;
        // Clamping at each end and flipping dir gives a one-second cycle, 30/60 = 0.5 s out and
        // 0.5 s back; a long frame snaps to the end instead of overshooting.
        if (offset >= moveDistance)
        {
            offset = moveDistance;
            dir = -1;
        }
        else if (offset <= 0)
        {
            offset = 0;
            dir = 1;
        }
        transform.position = startPosition + new Vector3(offset, 0, 0);
    }
}
