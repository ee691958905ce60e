/*
 * Slides this object left with a per-frame speed change until it passes x = -1100, then moves it
 * to x = 1100 and disables itself.
 */
using UnityEngine;

public class ChooseMovieBack : MonoBehaviour
{
    public float MoveSpeed;
    public float MoveSpeedF;  //衰减

    void Update()
    {
        Vector3 StartPosition = transform.localPosition;
        GameObject Back = this.gameObject;   //背景不管  这个停止就行了

        if (Back.transform.localPosition.x < 1)   //这样回不回对面  它就只是停止到了两个碰撞框的大小  位置不对
        {
            Back.transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);

            // Subtracting the reset value -0.1 speeds it up: 1200, 1200.1, 1200.2 per frame.
            MoveSpeed -= MoveSpeedF;

            if (Back.transform.localPosition.x <= -1100)
            {
                Back.transform.localPosition = new Vector3(1100, StartPosition.y, StartPosition.z);
                this.GetComponent<ChooseMovieBack>().enabled = false;
                MoveSpeed = 1200;
                MoveSpeedF = -0.1f;
            }
        }
    }
}
