using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data for one achievement entry; the loader fills the CSV fields, and the remaining fields carry
/// per-player state.
/// </summary>
public class SuccessEffortPanelData
{
    public string title;
    public int id;
    public string type;
    public string desc;
    public int shopID;
    public int buffer;
    public bool isGet;
    public float progress;
    public double currnum;
    public double num;

    public LargeValue currnumLV;
}
