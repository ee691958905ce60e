/*
 * Slides the object right at MoveSpeed units per second and, while AlphaType is on, fades its
 * Image by lowering Alpha each frame.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 星级礼物移动动画
/// </summary>
public class MaxGiftAnimation : MonoBehaviour {
    public float MoveSpeed;
    public float Alpha;
    public float AlphaSpeed;
    public bool AlphaType;
    void Update() {
        transform.Translate(Vector2.right * Time.deltaTime * MoveSpeed);//向右移动

        if (AlphaType) {
            Alpha -= AlphaSpeed * Time.deltaTime;
            transform.GetComponent<Image>().color = new Vector4(1, 1, 1, Alpha);
        }
    }
}
