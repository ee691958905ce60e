/*
 * Slides the object left along its own axis at MoveSpeed units per second.
 */
using UnityEngine;

public class BarrageLiveShow : MonoBehaviour
{
    public float MoveSpeed;

    void Update()
    {
        transform.Translate(Vector2.left * Time.deltaTime * MoveSpeed);
    }
}
