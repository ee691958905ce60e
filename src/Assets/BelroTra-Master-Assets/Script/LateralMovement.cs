/*
 * Grows this object's X scale from 0 by MoveSpeed every 0.02 seconds until it passes MaxSize, then
 * clamps it there, disables the component and clears both speed values; unlike Histogram it starts
 * nothing afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LateralMovement : MonoBehaviour
{
    public float MoveSpeed;
    public float MaxSize;
    public int PillarNum;  //传入一个int值后控制它增长下一次
    private Vector3 SizePillar = new Vector3(0, 1, 1);

    public void StartUpPillar(float _MoveSpeed, float _MaxSize)
    {
        SizePillar = new Vector3(0, 1, 1);   //重设大小
        MaxSize = _MaxSize;
        MoveSpeed = _MoveSpeed;
        StartCoroutine("PillarUp");    //速度单位太大了用度量值做单位
    }

    IEnumerator PillarUp()
    {
        while (true)
        {
            // With MoveSpeed 0 the width never passes MaxSize and the coroutine keeps waiting
            // forever.
            if (SizePillar.x <= MaxSize)
            {
                SizePillar.x += MoveSpeed;
                transform.localScale = SizePillar;
            }
            else
            {
                SizePillar.x = MaxSize;
                transform.localScale = SizePillar;
                this.transform.GetComponent<LateralMovement>().enabled = false;
                MaxSize = 0;
                MoveSpeed = 0;
                yield break;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
}
