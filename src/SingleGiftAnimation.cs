/*
 * Squashes and stretches the object's vertical scale. It shrinks at ScaleSpeed until below 0.5,
 * then grows at twice that rate until reaching 1. From 0.8 onward it drifts upward at MoveSpeed
 * indefinitely.
 */
using UnityEngine;
/// <summary>
/// 普通礼物出现动画
/// </summary>
public class SingleGiftAnimation : MonoBehaviour {
    public float ScaleSpeed;
    public float MoveSpeed;
    public float SingeGiftScale;
    private int ScaleTime;
    private int MoveType;
    void Update() {
        // ScaleTime 2 ends scaling, while MoveType stays 1 once set.
        if (ScaleTime == 1) {
            SingeGiftScale += ScaleSpeed * Time.deltaTime * 2;
            gameObject.transform.localScale = new Vector3(1, SingeGiftScale, 1);
            if (SingeGiftScale >= 1) {
                ScaleTime = 2;
            }
            if (SingeGiftScale >= 0.8) {
                MoveType = 1;
            }
        }
        else if (ScaleTime == 0) {
            SingeGiftScale -= ScaleSpeed * Time.deltaTime;
            gameObject.transform.localScale = new Vector3(1, SingeGiftScale, 1);
            if (SingeGiftScale < 0.5) {
                ScaleTime = 1;
            }
        }

        if (MoveType == 1) {
            transform.Translate(Vector2.up * Time.deltaTime * MoveSpeed);//向上移动
        }

    }
}
