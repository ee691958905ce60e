/*
 * Connects MiddleTopLine to the MainCommand message bus. Init registers handlers for player
 * updates, the task red tag and the SUP button's breathing effect, and Open resolves the
 * MiddleTopLine component from the scene. Player updates are cached even before Open, but they
 * reach the view only after it has been resolved.
 */
using valsano.Core;
using UnityEngine;

public class MiddleTopLineMediator : BaseMediator
{
    private static MiddleTopLineMediator _instance;

    /// <summary>
    /// Created lazily on first access and reused afterwards.
    /// </summary>
    public static MiddleTopLineMediator Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new MiddleTopLineMediator();
            }
            return _instance;
        }
    }

    MiddleTopLine _middleTopLine;

    PlayerInfo _playerInfo;
    public override void Init()
    {
        base.Init();
        Instance.Init("MiddleTopLine", GameObject.Find("MiddleTopLine"), null);
        Effect = DisplayEffect.None;

        System.Action<object> playerInfo_Update_Action = new System.Action<object>(updataData);
        MainCommand.Register("PlayerInfo_Update", playerInfo_Update_Action);

        System.Action<object> taskPanelCanGet_Action = new System.Action<object>(taskPanelCanGet);
        MainCommand.Register("TaskPanel_CanGet", taskPanelCanGet_Action);

        MainCommand.Register("SUPButton_StartBreath", () =>
        {
            // Breathing starts only when the cached player info says SUP is not on cooldown.
            if (!_playerInfo.IsOnCD_In_SUP)
            {
                _middleTopLine.SUPButton.transform.GetComponent<Breath>().enabled = true;
            }
        });

        MainCommand.Register("SUPButton_StopBreath", () =>
        {
            _middleTopLine.SUPButton.transform.GetComponent<Breath>().enabled = false;
            // Stopping also resets the scale and the Breath fields, so the next start begins from
            // a neutral state.
            _middleTopLine.SUPButton.transform.localScale = new Vector3(1, 1, 1);
            _middleTopLine.SUPButton.transform.GetComponent<Breath>().countTime = 5.0f;
            _middleTopLine.SUPButton.transform.GetComponent<Breath>().size = 1.0f;
        });
    }
    public override void Open()
    {
        if(CurrentUI == null)
            CurrentUI = GameObject.Find("MiddleTopLine");

        base.Open();

        if (_middleTopLine == null)
            _middleTopLine = CurrentUI.GetComponent<MiddleTopLine>();
    }

    void updataData(object info)
    {
        _playerInfo = info as PlayerInfo;
        if(_middleTopLine == null)
        {
            return;
        }
        _middleTopLine.UpdataData(_playerInfo);
    }

    void taskPanelCanGet(object canget)
    {
        // The payload is unboxed directly, so it must be a bool.
        bool get = (bool)canget;
        if(_middleTopLine != null)
            _middleTopLine.TaskButtonRedTagImage.gameObject.SetActive(get);
    }
}
