/*
 * Loads the Rank CSV from Resources into a list of RankData with one entry per well-formed data
 * row, and can pass each entry to a callback before adding it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RankDataManager
{
    /// <summary>
    /// 加载排行榜数据
    /// </summary>
    public static List<RankData> LoadRankXml(Action<RankData> eachItem = null)
    {
        List<RankData> itemList = new List<RankData>();
        TextAsset textAsset = Resources.Load("Config/CSV/Rank") as TextAsset;
        string[] contents = textAsset.text.Split('\n');
        // Row 0 is the header. Rows that do not split into exactly nine fields are skipped, and a
        // non-numeric field throws and aborts the load.
        for (int i = 1; i < contents.Length; i++)
        {
            string lineStr = contents[i];
            string[] lineContents = lineStr.Split(',');
            if (lineContents.Length != 9)
            {
                continue;
            }
            string IdStr = lineContents[0];
            string IdName = lineContents[1];
            string IdSay = lineContents[2];
            string IdItemNum = lineContents[3];
            string IdItemName = lineContents[4];
            string IdItemSay = lineContents[5];
            // Column 6 is not read; the coin amount comes from columns 7 and 8.
            string IdCoinBase = lineContents[7];
            string IdCoinBaseUnit = lineContents[8];
            RankData data = new RankData();
            data.num = ulong.Parse(IdStr);
            data.name = IdName;
            data.say = IdSay;
            data.itemNum = int.Parse(IdItemNum);
            data.itemName = IdItemName;
            data.itemSay = IdItemSay;
            double coinBase = double.Parse(IdCoinBase, CultureInfo.InvariantCulture);
            long coinUnit = long.Parse(IdCoinBaseUnit);
            // Base and unit are parsed separately, the base with invariant culture, and then
            // combined into one LargeValue.
            data.coin = new valsano.Core.LargeValue(coinBase, coinUnit);
            if (eachItem != null)
            {
                eachItem(data);
            }
            itemList.Add(data);
        }
        return itemList;
    }
}
