/*
 * Defines task records and loads them from the DailyTask CSV text resource, making one TaskData
 * for each well-formed row.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;

public class TaskData
{
	public int ID;
    public string Name;
    public int GetHeiKa;
    public int GetLicense;
    public bool isGet;
    public int MaxCount;
    public int CurrentCount;
}

public class TaskAllShopLevel
{
    public int startLevel;
    public int currentAddLevel;
}

public class TaskDataManager
{
    //读取任务
    public List<TaskData> LoadTaskXml(Action<TaskData> eachItem = null)
    {
        var _list = new List<TaskData>();
        var textAsset = Resources.Load("Config/CSV/DailyTask") as TextAsset;
        var lines = textAsset.text.Split('\n');
        // Starts at 1 to skip the header row.
        for (int i = 1; i < lines.Length; i++)
        {
            var line = lines[i];
            var items = line.Split(',');
            // Rows without exactly five comma-separated fields are skipped, such as a trailing
            // blank line or a name that contains a comma, and a non-numeric number field makes
            // int.Parse throw.
            if(items.Length != 5){continue;}
            var IDStr = items[0];
            var NameStr = items[1];
            var GetHeiKaStr = items[2];
            var GetLicenseStr = items[3];
            var MaxCountStr = items[4]; 
            var taskData = new TaskData();
            taskData.ID = int.Parse(IDStr);
            taskData.Name = NameStr;
            taskData.GetHeiKa = int.Parse(GetHeiKaStr);
            taskData.GetLicense = int.Parse(GetLicenseStr);
            taskData.MaxCount = int.Parse(MaxCountStr);
            // The callback sees each record before it is added, and the loader leaves isGet and
            // CurrentCount at their defaults.
            if (eachItem != null){eachItem(taskData);}
            _list.Add(taskData);
        }
        return _list;
    }
}
