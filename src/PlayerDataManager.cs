/*
 * Reads the Title CSV from Resources and turns each valid row into a PlayerPanelTitleData, built
 * from a title and a LargeValue made of two columns.
 */
using valsano.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class PlayerDataManager
{
    /// <summary>
    /// 读取称号CSV数据
    /// </summary>
    /// <returns></returns>
    public static List<PlayerPanelTitleData> LoadTitleXml(Action<PlayerPanelTitleData> eachItem = null)
    {
        List<PlayerPanelTitleData> result = new List<PlayerPanelTitleData>();
        TextAsset txtasset = Resources.Load<TextAsset>("Config/CSV/Title");//数据加载
        string[] lines = txtasset.text.Split('\n');
        // Starting at 1 skips the header row.
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i];

            string[] strs = line.Split(',');

            // Rows without exactly three fields, such as a trailing blank line, are skipped.
            if (strs.Length != 3) //数据分割
            {
                continue;
            }

            string title = strs[0];
            string coin = strs[1];
            string pow = strs[2];

            PlayerPanelTitleData panelTitle = new PlayerPanelTitleData();
            panelTitle.title = title;

            // For example, the row "Boss,1.5,3" gives LargeValue(1.5, 3), and long.Parse accepts a
            // trailing '\r' from CRLF line endings.
            double big = double.Parse(coin, CultureInfo.InvariantCulture);  //数据类型转换
            long little = long.Parse(pow);
            panelTitle.coin = new LargeValue(big, little);

            // The callback sees each item before it is added to the list.
            if (eachItem != null)
            {
                eachItem(panelTitle);
            }

            result.Add(panelTitle);
        }

        return result;
    }
}
