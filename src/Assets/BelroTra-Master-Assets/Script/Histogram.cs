/*
 * Grows this pillar's Y scale by MoveSpeed every 0.02 seconds until it passes MaxSize, then clamps
 * it and asks PlayMovieMain to start the next pillar, so pillars 1 to 10 grow one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Histogram : MonoBehaviour
{
    public float MoveSpeed;
    public float MaxSize;
    public int PillarNum;  //传入一个int值后控制它增长下一次
    public GameObject PlayMoviePanel;
    private Vector3 SizePillar = new Vector3(1, 0, 1);

    public void StartUpPillar(float _MoveSpeed, float _MaxSize, int _PillarNum)
    {
        SizePillar = new Vector3(1, 0, 1);   //重设大小
        MaxSize = _MaxSize;
        MoveSpeed = _MoveSpeed;
        PillarNum = _PillarNum;
        StartCoroutine("PillarUp");    //速度单位太大了用度量值做单位
    }

    IEnumerator PillarUp()
    {
        while (true)
        {
            // Uses <= so one more step is added at MaxSize: speed 0.25 and max 1 give 0.25, 0.5,
            // 0.75, 1, 1.25, then a clamp to 1.
            if (SizePillar.y <= MaxSize)
            {
                SizePillar.y += MoveSpeed;
                transform.localScale = SizePillar;
            }
            else
            {
                SizePillar.y = MaxSize;
                transform.localScale = SizePillar;
                this.transform.GetComponent<Histogram>().enabled = false;
                MaxSize = 0;
                MoveSpeed = 0;
                // Pillar 10 ends the chain.
                if (PillarNum < 10)
                    this.PlayMoviePanel.transform.GetComponent<PlayMovieMain>().StartUpPillar(PillarNum + 1);
                yield break;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    void Update()
    {
    }
}
