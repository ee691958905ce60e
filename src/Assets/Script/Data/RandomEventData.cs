/// <summary>
/// Plain record for one random event. ShopID 0 marks a coin event scaled by CoinEffect; any other
/// value marks a shop-level event.
/// </summary>
public class RandomEventData
{
    public int ID;
    public string Name;
    public string Content;
    public string Description;
    public int LevelEffect;
    public double CoinEffect;
    public int PicID;
    public float Weights;
    public int ShopID; 
    public string ShowCoinStr;
}
