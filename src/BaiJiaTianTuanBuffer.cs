using UnityEngine;

public class BaiJiaTianTuanBuffer : MonoBehaviour
{
    public BaiJiaTianTuanBuffer()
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
