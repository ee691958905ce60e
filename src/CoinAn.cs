using UnityEngine;

public class CoinAn : MonoBehaviour
{
    PlayerInfo _playerInfo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }
}
