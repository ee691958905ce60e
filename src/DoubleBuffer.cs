using UnityEngine;

public class DoubleBuffer : MonoBehaviour
{
    public DoubleBuffer()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
