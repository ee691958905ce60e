/*
 * Animates a gift tip that slides right until its local x reaches -280, then stays at that x and
 * rises; the tip and its named children fade as the upward speed drops.
 */
using UnityEngine;

public class GiftTipsAnimation : MonoBehaviour
{
    public float RightMoveSpeed;
    public float UpMoveSpeed;
    public float RightMoveSpeedF;
    public float UpMoveSpeedF;

    void Update()
    {
        if (transform.localPosition.x < -280)
        {
            transform.Translate(Vector2.right * Time.deltaTime * RightMoveSpeed);
            // Both speeds drop by a fixed amount per frame, not per second, so the easing depends
            // on frame rate.
            RightMoveSpeed -= RightMoveSpeedF;
        }

        if (transform.localPosition.x >= -280)
        {
            transform.localPosition = new Vector2(-280, transform.localPosition.y);
            transform.Translate(Vector2.up * Time.deltaTime * UpMoveSpeed);
            UpMoveSpeed -= UpMoveSpeedF;
        }

        // Alpha is UpMoveSpeed / 2, e.g. an upward speed of 2 gives full opacity and 1 gives half.
        transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, UpMoveSpeed / 2);
        transform.Find("MyImg").transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, UpMoveSpeed / 2);
        transform.Find("MyImg/FigureImg").transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, UpMoveSpeed / 2);
        transform.Find("Text1").transform.GetComponent<UnityEngine.UI.Text>().color = new Color(1, 1, 1, UpMoveSpeed / 2);
    }
}
