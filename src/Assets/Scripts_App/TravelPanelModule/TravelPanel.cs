/*
 * Holds the travel panel's scene references; the close button sends a close command and then a
 * second command, and UpdateData only stores the given player info.
 */
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;

public class TravelPanel : MonoBehaviour
{
    public GameObject MaskAll;
    public Button CloseButton;
    public RoomBuild RoomBuild;

    private PlayerInfo _playerInfo;
    // Use this for initialization
    void Start ()
    {
        CloseButton.onClick.AddListener(()=> 
        {
            MainCommand.Send("TravelPanel_Close");
            MainCommand.Send("取消");
        });
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
