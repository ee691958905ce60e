/// <summary>
/// 店铺各等级花费表中的一级
/// </summary>
public class LevelData
{
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 升到本级的花费
    /// </summary>
    public valsano.Core.LargeValue UpgradeCost;

    /// <summary>
    /// 从 0 级累计到本级的花费
    /// </summary>
    public valsano.Core.LargeValue MaxUpgradeCost;
}
