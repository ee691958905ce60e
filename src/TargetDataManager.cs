/*
 * Reads shop target tables from CSV text assets under Resources at Config/CSV and turns each data
 * row into a Target_Shop_Data. Five properties each cache one list: the first read calls a loader
 * and stores its result, and later reads return that same list. Two loaders use fixed asset names,
 * load_Target_ShopID_Xml takes the name from its caller, and all three parse rows the same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One parsed row, where Level, value1 and value2 come from the first, second and third columns;
/// the loaders never set isGet, so it starts false.
/// </summary>
public class Target_Shop_Data
{
    public int Level;
    public int value1;
    public int value2;
    public bool isGet;
}
public class TargetDataManager
{
    /// <summary>
    /// Each cache stays null until its property is first read; because the check is on null, a
    /// loader that throws leaves it null and the next read tries again.
    /// </summary>
    List<Target_Shop_Data> target_ShopID1_DataList, 
                           target_ShopID2_DataList,
                           target_ShopID_3_to_8_DataList,
                           target_ShopID_9_10_DataList, 
                           target_AllShopID_DataList;
    public List<Target_Shop_Data> Target_ShopID1_DataList
    {
        get
        {
            if (target_ShopID1_DataList == null)
            {
                target_ShopID1_DataList = load_Target_ShopID1_Xml();
            }
            return target_ShopID1_DataList;
        }
    }
    public List<Target_Shop_Data> Target_ShopID2_DataList
    {
        get
        {
            if (target_ShopID2_DataList == null)
            {
                target_ShopID2_DataList = load_Target_ShopID2_Xml();
            }
            return target_ShopID2_DataList;
        }
    }
    /// <summary>
    /// The last three tables share one loader and differ only in the asset name they pass.
    /// </summary>
    public List<Target_Shop_Data> Target_ShopID_3_to_8_DataList
    {
        get
        {
            if (target_ShopID_3_to_8_DataList == null)
            {
                target_ShopID_3_to_8_DataList = load_Target_ShopID_Xml("店铺3-8目标表");
            }
            return target_ShopID_3_to_8_DataList;
        }
    }
    public List<Target_Shop_Data> Target_ShopID_9_10_DataList
    {
        get
        {
            if (target_ShopID_9_10_DataList == null)
            {
                target_ShopID_9_10_DataList = load_Target_ShopID_Xml("店铺9-10目标表");
            }
            return target_ShopID_9_10_DataList;
        }
    }
    public List<Target_Shop_Data> Target_AllShopID_DataList
    {
        get
        {
            if (target_AllShopID_DataList == null)
            {
                target_AllShopID_DataList = load_Target_ShopID_Xml("全体目标表");
            }
            return target_AllShopID_DataList;
        }
    }


    public List<Target_Shop_Data> load_Target_ShopID1_Xml()
    {
        List<Target_Shop_Data> myTargetshop_Data_List = new List<Target_Shop_Data>();
        // Resources.Load returns null when no asset exists at this path, and the as cast gives
        // null for a non-text asset; either way, reading text.text then throws.
        TextAsset text = Resources.Load("Config/CSV/光头理发店目标表") as TextAsset;
        string[] lines = text.text.Split('\n');
        // Starting at index 1 skips the header line.
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] entries = line.Split(',');
            // Rows without exactly three fields are dropped: a trailing empty line splits into one
            // entry, and a row like 3,100,200,9 gives four.
            if (entries.Length != 3) continue;

            string entryLevel = entries[0];
            string entry_Value1 = entries[1];
            string entry_Value2 = entries[2];

            Target_Shop_Data mySmallGoodshopData = new Target_Shop_Data();
            // int.Parse accepts trailing whitespace, so a carriage return left on the last field
            // by CRLF line endings still parses; a non-numeric field throws FormatException and
            // aborts the whole load.
            mySmallGoodshopData.Level = int.Parse(entryLevel);
            mySmallGoodshopData.value1 = int.Parse(entry_Value1);
            mySmallGoodshopData.value2= int.Parse(entry_Value2);

            myTargetshop_Data_List.Add(mySmallGoodshopData);
        }
        return myTargetshop_Data_List;
    }

    public List<Target_Shop_Data> load_Target_ShopID2_Xml()
    {
        List<Target_Shop_Data> myTargetshop_Data_List = new List<Target_Shop_Data>();
        TextAsset text = Resources.Load("Config/CSV/榴莲味香水店目标表") as TextAsset;
        string[] lines = text.text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] entries = line.Split(',');
            if (entries.Length != 3) continue;

            string entryLevel = entries[0];
            string entry_Value1 = entries[1];
            string entry_Value2 = entries[2];

            Target_Shop_Data mySmallGoodshopData = new Target_Shop_Data();
            mySmallGoodshopData.Level = int.Parse(entryLevel);
            mySmallGoodshopData.value1 = int.Parse(entry_Value1);
            mySmallGoodshopData.value2 = int.Parse(entry_Value2);

            myTargetshop_Data_List.Add(mySmallGoodshopData);
        }
        return myTargetshop_Data_List;
    }

    public List<Target_Shop_Data> load_Target_ShopID_Xml(string xmlFileName)
    {
        List<Target_Shop_Data> myTargetshop_Data_List = new List<Target_Shop_Data>();
        // The caller's name is appended to Config/CSV/ with no extension, as Resources.Load
        // expects.
        TextAsset text = Resources.Load("Config/CSV/" + xmlFileName) as TextAsset;
        string[] lines = text.text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i];
            string[] entries = line.Split(',');
            if (entries.Length != 3) continue;

            string entryLevel = entries[0];
            string entry_Value1 = entries[1];
            string entry_Value2 = entries[2];

            Target_Shop_Data mySmallGoodshopData = new Target_Shop_Data();
            mySmallGoodshopData.Level = int.Parse(entryLevel);
            mySmallGoodshopData.value1 = int.Parse(entry_Value1);
            mySmallGoodshopData.value2 = int.Parse(entry_Value2);

            // Rows keep their file order, so a list index follows line order rather than Level.
            myTargetshop_Data_List.Add(mySmallGoodshopData);
        }
        return myTargetshop_Data_List;
    }
}
