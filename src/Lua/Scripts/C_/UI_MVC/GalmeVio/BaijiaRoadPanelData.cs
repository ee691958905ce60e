using valsano.Core;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 百家之路数据
/// </summary>
public  class BaijiaRoadPanelData
{
    /// <summary>
    /// 编号
    /// </summary>
    public  int ID;
    
    /// <summary>
    /// 目标名称
    /// </summary>
    public  string Name;
    
    /// <summary>
    /// 详细信息
    /// </summary>
    public  string Information;

    /// <summary>
    /// 奖励值
    /// </summary>
    public  double Value;

    /// <summary>
    /// 是否已经领取
    /// </summary>
    public  bool IsGet = false;

    /// <summary>
    /// 进度
    /// </summary>
    public  double progress = 0;

    /// <summary>
    /// 当前值
    /// </summary>
    public  LargeValue CurrentValue;
}
