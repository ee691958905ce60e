/*
 * Reads the BaijiaRoad CSV TextAsset from Resources and builds one BaijiaRoadPanelData object per
 * valid row. Each object is passed to the optional eachItem callback before it is added to the
 * list that the method returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 百家之路数据管理
/// </summary>
public class BaijiaRoadPanelDataManager  {
    public BaijiaRoadPanelDataManager()
    {

    }
    public List<BaijiaRoadPanelData> LoadData(Action<BaijiaRoadPanelData> eachItem)
    {
        List<BaijiaRoadPanelData> BaijiaRoadPanelDataList = new List<BaijiaRoadPanelData>();

        TextAsset textAsset = Resources.Load("Config/CSV/BaijiaRoad") as TextAsset;
        // Lines are split on '\n' only, so a trailing '\r' stays on the last field. Int32.Parse
        // accepts that as trailing whitespace.
        string[] lines = textAsset.text.Split('\n');

        // Starting at index 1 skips the header row.
        for (int index = 1; index < lines.Length; index++)
        {
            string line = lines[index];
            string[] strs = line.Split(',');
            // Blank lines, such as a trailing empty line, split into a single field and are
            // skipped here.
            if (strs.Length != 6) { continue; }
            string ID = strs[0];
            string Name = strs[1];
            string Information = strs[2];
            string Value = strs[3];
            string LargeValueStr = strs[4]; 
            string IsGet = strs[5];

            BaijiaRoadPanelData data = new BaijiaRoadPanelData();
            // A malformed number throws and ends the whole load, instead of skipping just that
            // row.
            data.ID = Int32.Parse(ID);
            data.Information = Information;
            data.Name = Name;
            data.Value = Double.Parse(Value);
            // Any nonzero value, for example "2", counts as true.
            data.IsGet = Int32.Parse(IsGet) == 0 ? false : true;
            if (eachItem != null)
            {
                eachItem(data);
            }
            BaijiaRoadPanelDataList.Add(data);
        }
        return BaijiaRoadPanelDataList;
    }
}
