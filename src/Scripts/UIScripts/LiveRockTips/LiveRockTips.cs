/*
 * Wires the close and open buttons of this tips view to MainCommand messages and keeps the last
 * PlayerInfo it is given.
 */
using RenreVo.core.AssetManagement;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;


public class LiveRockTips : MonoBehaviour
{
    public Button CloseButton;
    public Button OpenButton;


    private PlayerInfo _playerInfo;

    void Awake()
    {
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("Close_LiveRockTips");
            MainCommand.Send("取消");
        }); 
        // Sends the confirm command, closes this view and opens the game panel, then waits one
        // frame before sending GamePanel_LiveOpen with true, so that message comes after the frame
        // that handled GamePanel_Open.
        OpenButton.onClick.AddListener(() =>
        {
            MainCommand.Send("确定");
            MainCommand.Send("Close_LiveRockTips");
            MainCommand.Send("GamePanel_Open");
            Main.Instance.NextFrameRunAction(() =>
            {
                 MainCommand.Send("GamePanel_LiveOpen", true);
                }
                );
        });
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        this._playerInfo = playerInfo;
    }
}
