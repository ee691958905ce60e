/*
 * Plain record for one leaderboard row and its loot item. Clone copies every field into a new
 * instance, and the head sprite is shared rather than duplicated.
 */
using valsano.Core;
using UnityEngine;

public class RankData
{
    public ulong num;//排名
    public string name;//排名后面人名字
    public string say;//排名排名人的话
    public int itemNum;//随机物品的ID
    public string itemName;//随机物品的名称
    public string itemSay;//随机物品的描述
    public bool isGet; //是否已经领取
    public LargeValue coin;
    public bool canShowRealData;
    public Sprite PlayerHeadSprite;
    public RankData Clone()
    {
        RankData data = new RankData();
        data.num = this.num;
        data.name = this.name;
        data.say = this.say;
        data.itemNum = this.itemNum;
        data.itemName = this.itemName;
        data.itemSay = this.itemSay;
        // The bool is copied, so claiming on a clone does not mark the source.
        data.isGet = this.isGet;
        data.coin = this.coin;
        data.canShowRealData = this.canShowRealData;
        data.PlayerHeadSprite = PlayerHeadSprite;
        return data;
    }
}
