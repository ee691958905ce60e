/*
 * Hands each current shop's data to its matching item in the scroll view's list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面中间的店铺列表
/// </summary>
public class MiddlePanel : MonoBehaviour
{
    public ScrollRect ScrollRect;

    /// <summary>
    /// 把每个店铺的数据交给列表中对应的店铺项
    /// </summary>
    /// <param name="info"></param>
    public void MiddlePanelUpdate(PlayerInfo info)
    {
        foreach (var kv in info.CurrentShopDataDic)
        {
            // Shop key 3 looks up ItemPanel/item3; if no such child exists, Find returns null and
            // GetComponent throws.
            var item = ScrollRect.transform.Find("ItemPanel/item" + kv.Key).GetComponent<MiddlePanelItemUI>();
            item.UpdateData(info, kv.Value, info._targetDataManager);
        }
    }
}
