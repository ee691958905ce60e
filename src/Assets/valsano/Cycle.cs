/*
 * Spins the object about its Z axis at speed degrees per second.
 */
using UnityEngine;

public class Cycle : MonoBehaviour
{
    public int speed = 10;

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
    }
}
