/// <summary>
/// 播放音乐的类型
/// </summary>
public enum MusicType
{
    /// <summary>
    /// 背景音乐
    /// </summary>
    BGM,
    /// <summary>
    /// 音效
    /// </summary>
    Effect,
}
