/*
 * Animates one tip. It sets the icon and text, slides the tip down by one and a half times
 * TipsRT's height over one second, and holds it for 1.5 seconds. If AutoDestory is set, it then
 * returns the tip to y 0, destroys it and sends TargetTips_Destory.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;

public class TargetTips : MonoBehaviour
{
    public Image BGImage;
    public Text TipsText;
    public Image TipsImage;
    public RectTransform TipsRectTranform;
    public RectTransform TipsRT;
    public bool AutoDestory = true;
    private float y;
    
	public void SetTips(Sprite sprite,string text)
	{
        TipsImage.sprite = sprite;
        TipsText.text = text;
        // The getter reads y, which is never assigned, so each tween starts from 0.
        DOTween.To(() => { return y; }, (_y) => {TipsRectTranform.anchoredPosition = new Vector2(0, _y); }, -TipsRT.rect.height * 1.5f, 1).onComplete = () => {
            DOTween.To(() => { return y; }, (_y) => {}, 0, 1.5f).onComplete = () => {
                if(!AutoDestory){return;}
                DOTween.To(() => { return y; }, (_y) => {TipsRectTranform.anchoredPosition = new Vector2(0, _y); }, 0, 0.5f).onComplete = () => {
                    Destroy(gameObject);
                    MainCommand.Send("TargetTips_Destory");
                }; ;
            }; ;
        };
    }
}
