/*
 * Builds achievement entries from the Resources text asset Config/CSV/SuccessEffort. It splits the
 * text into lines, skips the first (header) line, and reads seven comma-separated fields per line
 * in a fixed order. An optional callback can adjust each entry before it is added to the returned
 * list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using valsano.Core;
using UnityEngine;

public class SuccessEffortPanelDataManager
{

    public List<SuccessEffortPanelData> LoadXml(Action<SuccessEffortPanelData> action = null)
    {
        List<SuccessEffortPanelData> list = new List<SuccessEffortPanelData>();

        // Resources.Load returns null when the asset is missing, and the as-cast yields null when
        // it is not a TextAsset.
        TextAsset asset = Resources.Load("Config/CSV/SuccessEffort") as TextAsset;

        string[] datas = asset.text.Split('\n');
        for (int i = 1; i < datas.Length; i++)
        {
            string content = datas[i];
            string[] msgs = content.Split(',');
            // Rows without exactly seven fields are dropped. Example: an empty trailing line has
            // one field, and a description containing a comma gives eight.
            if (msgs.Length != 7) { continue; }
            string title = msgs[0];
            string id = msgs[1];
            string _type = msgs[2];
            string desc = msgs[3];
            string shopID = msgs[4];
            string buffer = msgs[5];
            string num = msgs[6];
            SuccessEffortPanelData data = new SuccessEffortPanelData();
            // int.Parse throws on a non-numeric field, which ends the whole load and does not skip
            // just that row.
            data.id = int.Parse(id);
            data.title = title;
            data.desc = desc;
            data.type = _type;
            // Invariant culture means "1.5" is read with a dot as the decimal separator on any
            // device locale.
            data.num = double.Parse(num, CultureInfo.InvariantCulture);

            data.buffer = int.Parse(buffer);
            data.shopID = int.Parse(shopID);
            if (action != null)
            {
                action(data);
            }
            list.Add(data);
        }
        return list;
    }

}
