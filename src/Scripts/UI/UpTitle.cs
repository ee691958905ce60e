/*
 * Shows the object with the given title and coin texts, then hides it after two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 称号提升提示：显示新称号和达到它需要的金币，两秒后隐藏
/// </summary>
public class UpTitle : MonoBehaviour
{
    /// <summary>
    /// 达到新称号
    /// </summary>
    public void ReachTitle(string title, string coinText)
    {
        gameObject.SetActive(true);
        transform.Find("TitleNameText").GetComponent<Text>().text = title;
        transform.Find("CoinText").GetComponent<Text>().text = coinText;
        // Each call starts another coroutine, so an earlier call's timer can hide a newer title
        // early.
        StartCoroutine("HideTitle");
    }

    IEnumerator HideTitle()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}
