/*
 * Carries the text, the logo and the auto-destroy choice for a requested tip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TargetTipsData
{
    public string TipsText;
    public Sprite TipsLogoSprite;
    public bool AutoDestroy;
}
