/*
 * Pulses the object's uniform scale between minSize and maxSize at speed units per second, holding
 * at the top until countTime reaches pauseTime; the scale returns to 1 when disabled.
 */
using UnityEngine;

public class Breath : MonoBehaviour
{
    public float speed; //流速
    private float speed1;
    public float maxSize; //最大值
    public float minSize; //最小值
    public float countTime; //计时
    public float pauseTime; //最大值暂停
    public float size = 0.75f;

    private void Update()
    {
        transform.localScale = new Vector3(size, size, size);
        size = size + speed1 * Time.deltaTime;

        if (size >= maxSize && countTime >= pauseTime)
        {
            speed1 = -speed;
        }

        if (size >= maxSize && countTime < pauseTime)
        {
            speed1 = 0;
        }

        // countTime resets only at minSize, so the hold is timed from the last minimum: with
        // pauseTime 2 and a 1.5 s climb, the top holds 0.5 s.
        countTime = countTime + Time.deltaTime;

        if (size <= minSize)
        {
            countTime = 0;
            speed1 = speed;
        }
    }

    private void OnDisable()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }
}
