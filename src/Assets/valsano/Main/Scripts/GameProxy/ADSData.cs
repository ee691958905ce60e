/// <summary>
/// 激励视频广告请求：广告类型、位置类型、位置，以及看完视频后发放奖励的动作
/// </summary>
public class ADSData
{
    /// <summary>
    /// 广告类型
    /// </summary>
    public string ads_type;

    /// <summary>
    /// 广告位置类型
    /// </summary>
    public string ads_position_type;

    /// <summary>
    /// 广告位置
    /// </summary>
    public string ads_position;

    /// <summary>
    /// 视频看完后执行（发放奖励）
    /// </summary>
    public System.Action ads_completedAction;
}
