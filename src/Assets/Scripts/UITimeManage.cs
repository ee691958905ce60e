/*
 * Keeps the double-time energy and consumed-time totals in seconds, and charges the seconds since
 * the saved time against the energy, never more than is left.
 */
using UnityEngine;

/// <summary>
/// 时间UI：双倍时间能量与已消耗时间的计数，与存档脚本挂在同一个物体上
/// </summary>
public class UITimeManage : MonoBehaviour
{
    public int totalDoubleTime;    //双倍时间总计能量（秒）
    public int totalConsumeTime;   //消耗时间总计（秒）

    /// <summary>
    /// 读取存盘后的时间，与现在时间对比：离线期间双倍时间照常消耗
    /// </summary>
    public void IntUITimeNumAll()
    {
        System.DateTime lastTime;
        if (!System.DateTime.TryParse(Game_JsonWrite.gameSaveInstance.game_Status.savelastTimeStr, out lastTime))
        {
            return;
        }
        int offLineSec = (int)(System.DateTime.Now - lastTime).TotalSeconds;
        if (offLineSec <= 0)
        {
            return;
        }
        // For example, 500 s offline with 300 s of energy gives consume 300, so energy drops to 0
        // and consumed grows by 300.
        int consume = System.Math.Min(offLineSec, totalDoubleTime);
        totalDoubleTime -= consume;
        totalConsumeTime += consume;
    }
}
