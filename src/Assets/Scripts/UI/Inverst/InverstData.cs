/*
 * Plain data record for one invest option.
 */
using valsano.Core;

public class InverstData 
{
    public string ID;
    public string Coin;
    public LargeValue CoinLargeValue;
    public int ShopID;
    public int buffer;
    public bool IsInversted;
}
