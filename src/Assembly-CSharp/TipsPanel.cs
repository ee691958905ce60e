/*
 * Shows one text tip, then uses a DOTween tween with a no-op setter purely as a 1.5-second timer
 * that destroys the tip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsPanel : MonoBehaviour
{
    public Text TipsText;

    private float y;

    public void ShowText(string text)
    {
        TipsText.text = text;
        gameObject.SetActive(true);
        DOTween.To(() => y, _y => { }, 100f, 1.5f).onComplete = () => { Destroy(this.gameObject); };
    }
}
