/*
 * Reads the RandomEvent CSV from Resources into a list of RandomEventData with one entry per
 * well-formed data row, and can hand each parsed entry to a callback before adding it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


public class RandomEventDataManager
{
    public RandomEventDataManager()
    {
    }
    /// <summary>
    /// 加载随机事件数据
    /// </summary>
    public List<RandomEventData> LoadRandomEventXml(Action<RandomEventData> eachItem = null)
    {
        List<RandomEventData> itemList = new List<RandomEventData>();
        TextAsset textAsset = Resources.Load("Config/CSV/RandomEvent") as TextAsset;
        string[] contents = textAsset.text.Split('\n');
        // Starts at 1 to skip the header row. Any row that does not split into exactly nine
        // fields, such as an empty trailing line, is skipped.
        for (int i = 1; i < contents.Length; i++)
        {
            string lineStr = contents[i];
            string[] lineContents = lineStr.Split(',');
            if (lineContents.Length != 9)
            {
                continue;
            }
            string idStr = lineContents[0];
            string idName = lineContents[1];
            string idContent = lineContents[2];
            string idDescription = lineContents[3];
            string idLevelEffectStr = lineContents[4];
            string idCoinEffectStr = lineContents[5];
            string idPicIDStr = lineContents[6];
            string idWeights = lineContents[7];
            string idShopID = lineContents[8];
            RandomEventData data = new RandomEventData();
            data.ID = int.Parse(idStr);
            data.Name = idName;
            data.Content = idContent;
            data.Description = idDescription;
            // Columns are read by position, not in the order the fields are assigned: level effect
            // is column 4, coin effect 5, picture ID 6, weights 7 and shop ID 8. A non-numeric
            // value throws and stops the whole load.
            data.PicID = int.Parse(idPicIDStr);
            data.LevelEffect = int.Parse(idLevelEffectStr);
            // Invariant culture keeps '.' as the decimal separator whatever the device locale.
            data.CoinEffect = double.Parse(idCoinEffectStr, CultureInfo.InvariantCulture);
            data.ShopID = int.Parse(idShopID);
            data.Weights = float.Parse(idWeights, CultureInfo.InvariantCulture);
            if (eachItem != null)
            {
                eachItem(data);
            }
            itemList.Add(data);
        }
        return itemList;
    }
}
