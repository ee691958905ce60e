/*
 * Lazily created singleton that sets up the main UI. Init adds the global components to the
 * Canvas, initialises every mediator and proxy in a fixed sequence, subscribes to MainScenceLoaded
 * and starts preloading four panels. The completed callback runs once all four preloads have
 * reported back. When the scene-loaded command arrives, the persistent panels are opened and the
 * first player-info update is sent.
 */
using System;
using UnityEngine;
using valsano.Core;

/// <summary>
/// 主界面：创建场景中的全局组件，初始化所有界面和数据代理，
/// 主场景加载完成后打开常驻界面
/// </summary>
public class MainUI
{
    private static MainUI _instance;

    public static MainUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MainUI();
            }
            return _instance;
        }
    }

    public void Init(Action completed)
    {
        //场景中的全局组件：存档（与时间UI在同一物体上）、特效工具、工具函数
        GameObject canvas = GameObject.Find("Canvas");
        canvas.AddComponent<Game_JsonWrite>();
        canvas.AddComponent<UITimeManage>();
        // EffectToolFuc and ToolFunc set their static instances in Awake, which Unity runs inside
        // AddComponent when the Canvas is active, so those instances exist before the Init calls
        // below.
        canvas.AddComponent<EffectToolFuc>();
        canvas.AddComponent<ToolFunc>();

        //黑色遮罩最先初始化，其它界面会用到它
        BlackPanelMediator.Instance.Init();
        TipsPanelMediator.Instance.Init();
        MusicProxy.Instance.Init();
        ADSProxy.Instance.Init();
        TopPanelMediator.Instance.Init();
        MiddleTopLineMediator.Instance.Init();
        DownBtnPanelMediator.Instance.Init();
        MiddlePanelMediator.Instance.Init();
        MiddlePanelProxy.Instance.Init();
        NewShopOpenPanelMediator.Instance.Init();
        TargetPanelMediator.Instance.Init();
        TargetTipsMediator.Instance.Init();
        AddMoneyEffectPanelMediator.Instance.Init();
        CoinAnMediator.Instance.Init();
        InvestPanelMediator.Instance.Init();
        PlayerPanelMediator.Instance.Init();
        TitleUpPanelMediator.Instance.Init();
        SettingPanelMediator.Instance.Init();
        RankPanelMediator.Instance.Init();
        RankingUpPanelMediator.Instance.Init();
        SuccessEffortPanelMediator.Instance.Init();
        HaoMenPanelMediator.Instance.Init();
        TaskPanelMediator.Instance.Init();
        BaijiaRoadButtonMediator.Instance.Init();
        BaijiaRoadPanelMediator.Instance.Init();
        OffLineMoneyPanelMeditor.Instance.Init();
        DoubleSpeedPanelMediator.Instance.Init();
        SUPMediator.Instance.Init();
        BlackCardPanelMediator.Instance.Init();
        ExpandPanelMediator.Instance.Init();
        FlyMoneyPanelMediator.Instance.Init();
        RandomPanelMediator.Instance.Init();
        HaitianPanelMediator.Instance.Init();
        BaiJiaTianTuanPanelMeidiator.Instance.Init();
        GamePanelMediator.Instance.Init();
        LivePanelMediator.Instance.Init();
        // LivePanel is loaded straight after its Init, outside the counted preload below, so its
        // loading does not hold back completed.
        LivePanelMediator.Instance.Load();
        LiveRockTipsMediator.Instance.Init();
        PlayMoviePanelMediator.Instance.Init();
        TravelPanelMediator.Instance.Init();
        TutorialPanelMediator.Instance.Init();
        UnLockNewFunctionMediator.Instance.Init();

        MainCommand.Register("MainScenceLoaded", onMainScenceLoaded);

        //需要预先加载资源的界面，全部加载完成后回调
        BaseMediator[] loadMediators = { InvestPanelMediator.Instance, PlayerPanelMediator.Instance, RankPanelMediator.Instance, SuccessEffortPanelMediator.Instance };
        // Countdown: each Load callback decrements count, and the one that brings it to zero
        // invokes completed, which is the fourth callback here. If any Load never calls back,
        // completed never runs.
        int count = loadMediators.Length;
        foreach (BaseMediator mediator in loadMediators)
        {
            mediator.Load(() =>
            {
                count--;
                if (count == 0)
                {
                    completed();
                }
            });
        }
    }

    /// <summary>
    /// 主场景加载完成：打开没有命令打开的常驻界面，发送第一次玩家数据
    /// </summary>
    private void onMainScenceLoaded()
    {
        TopPanelMediator.Instance.Open();
        MiddleTopLineMediator.Instance.Open();
        DownBtnPanelMediator.Instance.Open();
        MiddlePanelMediator.Instance.Open();
        BaijiaRoadButtonMediator.Instance.Open();
        FlyMoneyPanelMediator.Instance.Open();

        PlayerInfoProxy.Instance.SendPlayInfoUpdateCommand();
    }
}
