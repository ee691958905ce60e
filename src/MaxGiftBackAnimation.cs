/*
 * Fades the object's Image in and then out, with AlphaTime tracking the phase: 0 raises Alpha
 * until it passes 1.1, and 1 lowers it.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 星级礼物隐藏动画
/// </summary>
public class MaxGiftBackAnimation : MonoBehaviour {
    public float Alpha;
    public float AlphaSpeed;
    public int AlphaTime;
    void Update() {
        // Running past 1 to 1.1 holds full opacity briefly before fading out.
        if (Alpha < 1.1 && AlphaTime == 0) {
            Alpha += AlphaSpeed * Time.deltaTime;
            transform.GetComponent<Image>().color = new Vector4(1, 1, 1, Alpha);
        }
        else {
            transform.GetComponent<Image>().color = new Vector4(1, 1, 1, Alpha);
            AlphaTime = 1;
        }

        if (AlphaTime == 1) {
            Alpha -= AlphaSpeed * Time.deltaTime;
            transform.GetComponent<Image>().color = new Vector4(1, 1, 1, Alpha);
            if (Alpha <= 0) {
                AlphaTime = 2;
            }
        }
    }
}
