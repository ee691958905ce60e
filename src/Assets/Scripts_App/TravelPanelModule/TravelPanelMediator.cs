/*
 * Holds one lazily created mediator that links command-bus messages to showing, hiding and
 * refreshing the travel panel. Init registers the handlers: player-info updates cache the data and
 * refresh the panel, the travel button opens it, and a close message hides it and asks the bottom
 * bar to recheck its red marker. Open finds the scene object on first use, shows its first child
 * at full scale, then replays the cached player info. A refresh can start tutorial 3, masking the
 * whole panel until the tutorial-completed message hides the mask.
 */
using System;
using UnityEngine;
using valsano.Core;
using DG.Tweening;
using UnityEngine.UI;

public class TravelPanelMediator : BaseMediator
{
    private static TravelPanelMediator _instance;
    private TravelPanel _travelPanel;
    private PlayerInfo _playerInfo;

    private bool isRunningTutorial = false;


    public static TravelPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TravelPanelMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("TravelPanel");
        // The closed callback turns off only the first child, so Open must reactivate that child
        // each time.
        Effect = DisplayEffect.ExpandHorizontally;
        Action<object> act = updataData;
        MainCommand.Register("PlayerInfo_Update", act);
        MainCommand.Register("DownBtnPanel_TravelButton_Clicked", () =>
        {
            Open();
            Debug.Log("度假村界面打开");
        });
        MainCommand.Register("TravelPanel_Close", () =>
        {
            Close(false);
            Debug.Log("度假村界面关闭");
            MainCommand.Send("DownBtnPanelMediator_CheckTravelButtonRedTagImage");
            Debug.Log("判断度假村红点提示");
        });

        MainCommand.Register("TutorialPanel_SetTutorial_3_Completed", () =>
        {
            _travelPanel.MaskAll.SetActive(false);
        });

        ClosedAction = () =>
        {
            CurrentUI.transform.GetChild(0).gameObject.SetActive(false);
        };
        
    }

    public override void Open()
    {
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("TravelPanel");
        }
        base.Open();
        if (CurrentUI.name != "TravelPanel")
        {
            CurrentUI.name = "TravelPanel";
        }
        CurrentUI.transform.SetAsLastSibling();
        CurrentUI.transform.GetChild(0).gameObject.SetActive(true);
        CurrentUI.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
        if (_travelPanel == null)
        {
            _travelPanel = CurrentUI.GetComponent<TravelPanel>();
        }
        updataData(_playerInfo);

        
    }

    public override void Close(bool hideui = true)
    {
        base.Close(hideui);
    }

    private void updataData(object playerInfo)
    {
        // The info is cached even before the panel component is found, so Open can apply it later.
        _playerInfo = playerInfo as PlayerInfo;
        if (_travelPanel == null)
        {
            return;
        }
        _travelPanel.UpdateData(_playerInfo);

        // The flag is never reset here, so tutorial 3 is requested at most once per mediator,
        // however many updates arrive.
        if (_playerInfo != null && !_playerInfo.Tutorial_3_IsCompleted && !isRunningTutorial)
        {
            isRunningTutorial = true;
            _travelPanel.MaskAll.SetActive(true);
            MainCommand.Send("TutorialPanel_Open", 3);
        }
    }
}
