/*
 * Moves this object down each frame with a speed reduced by MoveSpeedF, and when it drops below
 * YPosition snaps it onto YPosition and reloads both speed fields from the Re values set in the
 * Inspector.
 */
using UnityEngine;

public class ChooseMovieDown : MonoBehaviour  //这个用Y轴方向上的缩放值来判断不太方便
{
    public float MoveSpeed;
    public float MoveSpeedF;  //衰减
    public float ReMoveSpeed;
    public float ReMoveSpeedF;
    public float YPosition;
    private int JudgeXView = 1;

    void OnEnable()
    {
    }

    void Update()
    {
        // Captured before the move so the snap keeps the x and z the object had this frame.
        Vector3 StartPosition = transform.localPosition;
        GameObject Down = this.gameObject;   //背景不管  这个停止就行了  
        if (Down.transform.localPosition.y >= -5000)
        {
            Down.transform.Translate(Vector3.down * Time.deltaTime * MoveSpeed);
            MoveSpeed -= MoveSpeedF;
            if (Down.transform.localPosition.y < YPosition)
            {
                Down.transform.localPosition = new Vector3(StartPosition.x, YPosition, StartPosition.z);
                this.GetComponent<ChooseMovieDown>().enabled = false;
                MoveSpeed = ReMoveSpeed;
                MoveSpeedF = ReMoveSpeedF;
            }

            if (this.gameObject.activeSelf)
            {
                this.GetComponent<ChooseMovieDown>().enabled = true;
            }
        }
    }

}
