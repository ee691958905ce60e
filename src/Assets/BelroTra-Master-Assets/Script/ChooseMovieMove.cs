/*
 * Slides this object left, slowing by MoveSpeedF each frame, until x reaches 0, then pins it at x
 * = 0 and disables itself.
 */
using UnityEngine;

public class ChooseMovieMove : MonoBehaviour
{
    public float MoveSpeed;
    public float MoveSpeedF;  //衰减

    void Update()
    {
        Vector3 StartPosition = transform.localPosition;
        GameObject Move = this.gameObject;   //背景不管  这个停止就行了
            
        if(Move.transform.localPosition.x >= 0)    
        {
            Move.transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);

            MoveSpeed -= MoveSpeedF;

            if (Move.transform.localPosition.x <= 0)
            {
                Move.transform.localPosition = new Vector3(0, StartPosition.y, StartPosition.z);
                this.GetComponent<ChooseMovieMove>().enabled = false;
                // Restored for the next enable; from 1200 less 0.1 a frame, speed is 1194 after 60
                // frames.
                MoveSpeed = 1200;
                MoveSpeedF = 0.1f;
            }
        }


    }
}
