/*
 * Keeps the game's player state and connects it to the MainCommand message bus. Init registers
 * named handlers. Each handler unboxes its object payload, changes PlayerInfo directly or through
 * a PlayInfoDataManager method, and in most cases rebroadcasts the whole PlayerInfo as
 * "PlayerInfo_Update" so listeners can refresh. Data is saved on quit, on focus loss, after sound
 * toggles and login-task claims, and from a timer scheduled once loading completes. Init must run
 * before any of these commands are sent, because the handlers exist only after it registers them.
 */
using System;
using System.Collections.Generic;
using valsano;
using valsano.Core;
using UnityEngine;

public class PlayerInfoProxy : BaseProxy
{
    /// <summary>
    /// Created on first read of Instance. Every caller then shares this one object, and so the same
    /// data manager and PlayerInfo.
    /// </summary>
    private static PlayerInfoProxy _instance;

    /// <summary>
    /// Builds the instance lazily, so the constructor runs only when some code first asks for it.
    /// </summary>
    public static PlayerInfoProxy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerInfoProxy();
            }

            return _instance;
        }
    }

    private bool pause = false;

    /// <summary>
    /// Owns the PlayerInfo that every handler changes and that SendPlayInfoUpdateCommand
    /// broadcasts. It is public, so code outside the command handlers can change the same data
    /// without a broadcast following.
    /// </summary>
    public PlayInfoDataManager _playInfoDataManager = new PlayInfoDataManager();

    /// <summary>
    /// Saves on demand from outside the message bus, for example when a caller needs state written
    /// without waiting for the timer or a focus change.
    /// </summary>
    public void SavePlayData()
    {
        _playInfoDataManager.SavePlayInfoData();
    }

    public void Init(Action completedAction)
    {
        // The base initialisation runs first, before any command is registered on the bus.
        base.Init();

        // Saves without broadcasting, since the UI does not need refreshing while the application
        // quits.
        MainCommand.Register("ApplicationQuit", new Action(() =>
        {
            _playInfoDataManager.SavePlayInfoData();
            Debug.Log("程序数据已经保存");
        }));

        // The payload must be a boxed bool; applicationFocus saves only when focus is lost.
        MainCommand.Register("ApplicationFocus", new Action<object>(applicationFocus));
        
        // Runs the caller's callback synchronously and passes it no data, so the callback must
        // read the state it needs by itself.
        MainCommand.Register("PlayerInfo_Get", new Action<Action>(_playerInfoGet));

        MainCommand.Register("PlayerInfo_Set_HeadImageIndex", new Action<object>(setHeadImageIndex));
        MainCommand.Register("PlayerInfo_Set_PlayName", new Action<object>(setPlayName));

        MainCommand.Register("RankPanel_Infomation_GetButton_Clicked", new Action<object>(rankPanel_Infomation_GetButton_Clicked));

        MainCommand.Register("TaskPanel_TaskGetButton_Clicked", new Action<object>(taskPanel_TaskGetButton_Clicked));
        MainCommand.Register("TaskPanel_LoginTaskButton_Clicked_NoonTask",
            new Action(taskPanel_LoginTaskButton_Clicked_NoonTask));
        MainCommand.Register("TaskPanel_LoginTaskButton_Clicked_EveningTask",
            new Action(taskPanel_LoginTaskButton_Clicked_EveningTask));


        MainCommand.Register("MiddlePanel_UnLockButton_Clicked_CanUnLock",
            new Action<object>(middlePanel_UnLockButton_Clicked_CanUnLock));
        MainCommand.Register("MiddlePanel_MakeMoney_Money", new Action<object>(middlePanel_MakeMoney_Money));
        MainCommand.Register("MiddlePanel_ShopUpgrade", new Action<object>(middlePanel_ShopUpgrade));

        // Changes the buy count in the manager first, so the broadcast that follows already
        // carries the new value.
        MainCommand.Register("MiddleTopLine_BuyTimesBtn_Clicked", new Action(() =>
        {
            _playInfoDataManager.MiddleTopLine_ChangeBuyTimes();

            SendPlayInfoUpdateCommand();
        }));

        MainCommand.Register("TargetPanel_Target_Completed", new Action<object>(targetPanel_Target_Completed));

        MainCommand.Register("InvestPanel_InvestButton_Clicked", new Action<object>(investPanel_InvestButton_Clicked));
        MainCommand.Register("InvestPanel_InvestAllButton_Clicked",
            new Action(investPanel_InvestAllButton_Clicked));

        MainCommand.Register("SUPPanel_SetIsOnCD", new Action<object>(setSUPPanelIsOnCD));
        MainCommand.Register("SUPPanel_SetCurrentCDTime", new Action(setSUPPanelCurrentTime));

        MainCommand.Register("SUPPanel_SetHeiKaNum", new Action<object>(setHeiKaNum));


        MainCommand.Register("HaitianPanel_SetIsOnCD", new Action<object>(setHaiTianIsOnCD));
        MainCommand.Register("HaitianPanel_Result", new Action<object>(HaitianPanel_Result));

        MainCommand.Register("LivePanel_SetBaijia", new Action<object>(setBaijia));

        MainCommand.Register("BaiJiaTianTuanPanel_SetBaiJiaTianTuanNumber",
            new Action<object>(BaiJiaTianTuanPanel_SetBaiJiaTianTuanNumber));

        MainCommand.Register("BaiJiaTianTuanPanel_Upgrade", new Action<object>(BaijiaTianTuanUpgrade));

        MainCommand.Register("ExpandPanel_AllAdd", new Action<object>(ExpandPanel_AllAdd));
        // DoubleSpeed must run before the zero-amount expand call, because that call recomputes
        // shop income from the multiplier current at that moment.
        MainCommand.Register("DoubleSpeedPanel_DoubleButtonClicked", new Action(() =>
        {
            _playInfoDataManager.DoubleSpeed();
            _playInfoDataManager.ExpandPanel_AllAddAction(0);//按双倍系数重算各店收益
            SendPlayInfoUpdateCommand();
        }));
        MainCommand.Register("DoubleSpeedPanel_DoubleSpeedBufferOver", new Action(() =>
        {
            // The buffer has to return to 1 before the recompute on the next line, or shop income
            // would still be calculated with the doubled factor.
            _playInfoDataManager.PlayerInfo.DoubleSpeedBuffer = 1;
            _playInfoDataManager.ExpandPanel_AllAddAction(0);//双倍结束，重算各店收益
            SendPlayInfoUpdateCommand();
        }));

        MainCommand.Register("OffLineMoneyPanel_SetOffLineTime", new Action(() =>
        {
            // Records the offline time through the manager, then broadcasts so panels see it.
            _playInfoDataManager.SetOffLineTime();
            SendPlayInfoUpdateCommand();
        }));

        MainCommand.Register("BaijiaRoadPanel_Getd", new Action<object>(BaijiaRoadPanel_Getd));

        MainCommand.Register("TutorialPanel_SetTutorial_1_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_1_IsCompleted = true;
                
                // Completing tutorial 1 hides the black-card add entry. Tutorial 6 below shows it
                // again.
                MainCommand.Send("TopPanel_CloseBlackCardAdd");
                SendPlayInfoUpdateCommand();
            }));
        MainCommand.Register("TutorialPanel_SetTutorial_2_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_2_IsCompleted = true;
                SendPlayInfoUpdateCommand();
            }));
        MainCommand.Register("TutorialPanel_SetTutorial_3_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_3_IsCompleted = true;
                SendPlayInfoUpdateCommand();
            }));
        MainCommand.Register("TutorialPanel_SetTutorial_4_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_4_IsCompleted = true;

                SendPlayInfoUpdateCommand();
            }));
        MainCommand.Register("TutorialPanel_SetTutorial_5_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_5_IsCompleted = true;

                SendPlayInfoUpdateCommand();
            }));
        MainCommand.Register("TutorialPanel_SetTutorial_6_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_6_IsCompleted = true;
                
                // CheckBlackCard is sent before the add entry reopens, so the black-card check
                // happens ahead of the entry being shown again.
                MainCommand.Send("CheckBlackCard");
                MainCommand.Send("TopPanel_OpenBlackCardAdd");
                SendPlayInfoUpdateCommand();
            }));

        MainCommand.Register("TutorialPanel_SetTutorial_8_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_8_IsCompleted = true;
                SendPlayInfoUpdateCommand();
            }));

        MainCommand.Register("TutorialPanel_SetTutorial_9_Completed"
            , new Action(() =>
            {
                _playInfoDataManager.PlayerInfo.Tutorial_9_IsCompleted = true;
                SendPlayInfoUpdateCommand();
            }));

        MainCommand.Register("PlayInfo_Set_BaijiaMoney", new Action<object>(PlayInfo_Set_BaijiaMoney));
        MainCommand.Register("PlayInfo_Add_BaijiaMoney", new Action<object>(PlayInfo_Add_BaijiaMoney));
        MainCommand.Register("PlayInfo_Add_Heika", new Action<object>(PlayInfo_Add_Heika));
        MainCommand.Register("PlayerInfo_TitleChanged", new Action<object>(PlayerInfo_TitleChanged));
        MainCommand.Register("RandomEventPanel_ShopLevelChanged", new Action<object>(RandomEventPanel_ShopLevelChanged));
        MainCommand.Register("GetOffLineMoney", new Action<object>(GetOffLineMoney));
        MainCommand.Register("GetOffLineDoubleMoney", new Action<object>(GetOffLineDoubleMoney));

        MainCommand.Register("TaskPanel_NewDay", new Action(() =>
        {
            // Daily reset is left to the manager; this handler only broadcasts the result.
            _playInfoDataManager.NewDay();
            SendPlayInfoUpdateCommand();
        }));

        MainCommand.Register("PlayInfo_AddNum_GetLiveGameFirstTimesSum",
            new Action<object>(PlayInfo_AddNum_GetLiveGameFirstTimesSum));
        MainCommand.Register("PlayInfo_AddNum_GetLiveMoveGainTimesSum",
            new Action<object>(PlayInfo_AddNum_GetLiveMoveGainTimesSum));
        MainCommand.Register("PlayInfo_AddNum_GetNoOneLifedInMoveTimeSum",
            new Action<object>(PlayInfo_AddNum_GetNoOneLifedInMoveTimeSum));
        MainCommand.Register("PlayInfo_AddNum_IntoLiveGameTimesSum",
            new Action<object>(PlayInfo_AddNum_IntoLiveGameTimesSum));
        MainCommand.Register("PlayInfo_AddNum_LookADSVideoTimesSum",
            new Action<object>(PlayInfo_AddNum_LookADSVideoTimesSum));

        MainCommand.Register("PlayInfo_AddNum_MoveGetTuiHeiSuTimesSum",
            new Action<object>(PlayInfo_AddNum_MoveGetTuiHeiSuTimesSum));
        MainCommand.Register("PlayInfo_AddNum_MoveLanFanQieTimeSum", new Action<object>(PlayInfo_AddNum_MoveLanFanQieTimeSum));

        MainCommand.Register("PlayInfo_SuccessEffortCompleted", new Action<object>(PlayInfo_SuccessEffortCompleted));
        
        MainCommand.Register("PlayerInfo_RankingChanged",new Action<object>(PlayerInfo_RankingChanged));

        MainCommand.Register("PlayInfo_Add_BaijiaMoney_And_BurnedMoney", new Action<object>(PlayInfo_Add_BaijiaMoney_And_BurnedMoney));
        
        
        MainCommand.Register("MusicEffect_Voice_Open", new Action(() =>
        {
            // Sound settings are saved at once, so a toggle survives even if the application ends
            // before the next timed save.
            _playInfoDataManager.PlayerInfo.canPlayMusicEffect = true;
            
            _playInfoDataManager.SavePlayInfoData();
            SendPlayInfoUpdateCommand();
        }));
        
        MainCommand.Register("MusicEffect_Voice_Close", new Action(() =>
        {
            _playInfoDataManager.PlayerInfo.canPlayMusicEffect = false;
            
            _playInfoDataManager.SavePlayInfoData();
            SendPlayInfoUpdateCommand();
        }));
        
        
        MainCommand.Register("Music_Voice_Open", new Action(() =>
        {
            // Music toggles follow the same pattern: set the flag, save, then broadcast.
            _playInfoDataManager.PlayerInfo.canPlayMusic = true;
            
            _playInfoDataManager.SavePlayInfoData();
            SendPlayInfoUpdateCommand();
        }));
        
        MainCommand.Register("Music_Voice_Close", new Action(() =>
        {
            _playInfoDataManager.PlayerInfo.canPlayMusic = false;
            
            _playInfoDataManager.SavePlayInfoData();
            SendPlayInfoUpdateCommand();
        }));
        
        // The callback runs only when InitPlayInfoData reports completion. The save timer is
        // therefore scheduled after the data exists, and completedAction is signalled only after
        // that.
        _playInfoDataManager.InitPlayInfoData(() =>
        {
            Main.Instance.AddTimer(5f,new Action(() =>
            {
                _playInfoDataManager.SavePlayInfoData();
            }));
            completedAction();
        });


        // These three commands are registered after InitPlayInfoData is started. If that method
        // calls its callback synchronously, completedAction runs before they exist.
        MainCommand.Register("+赚钱数", new Action<object>(add_BreaMoney));
        
        MainCommand.Register("+所有商店等级", new Action<object>(add_shopLevel));
        MainCommand.Register("TutorialPanel_SetTutorial_index", new Action<object>(TutorialPanel_SetTutorial_index));
    }

    private void TutorialPanel_SetTutorial_index(object index)
    {
        // An unboxing cast needs the exact boxed type. A boxed long or short here throws
        // InvalidCastException instead of converting.
        _playInfoDataManager.PlayerInfo.Tutorial_index = (int) index;
        SendPlayInfoUpdateCommand();
    }

    private void PlayInfo_Add_BaijiaMoney_And_BurnedMoney(object v)
    {
        // Adds the same LargeValue to the spendable money and to both the current and the
        // cumulative burned totals. add_BreaMoney below leaves the spendable money unchanged.
        LargeValue value = (LargeValue)v;
        _playInfoDataManager.PlayerInfo.BaiJiaMoney += value;
        _playInfoDataManager.PlayerInfo.CurrentBurnedMoney += value;
        _playInfoDataManager.PlayerInfo.CumulativeBurnedMoney += value;

        // The upgrade count is recalculated on the next frame. The broadcast below therefore goes
        // out first, and listeners may see the previous upgrade times for one frame.
        Main.Instance.NextFrameRunAction(new Action(()=>{_playInfoDataManager.calculationUpgradeTimes(false);}));
        
        SendPlayInfoUpdateCommand();
    }

    void applicationFocus(object focus)
    {
        bool b = (bool)focus;
        
        if(!b)
        {
            // Only losing focus triggers a save. Regaining focus does nothing here.
            _playInfoDataManager.SavePlayInfoData();
        }
    }
    
    void add_BreaMoney(object m)
    {
        // The payload must be a boxed LargeValue. The amount is added to the burned totals only,
        // not to the money the player can spend.
        LargeValue money = (LargeValue) m;
        _playInfoDataManager.PlayerInfo.CurrentBurnedMoney += money;
        _playInfoDataManager.PlayerInfo.CumulativeBurnedMoney += money;
        
        SendPlayInfoUpdateCommand();
    }

    void add_shopLevel(object m)
    {
        // The level delta applies to every shop in CurrentShopDataDic. A negative value lowers
        // levels and income in the same way.
        int i = (int) m;
        
        foreach (KeyValuePair<int,ShopData> kv in _playInfoDataManager.PlayerInfo.CurrentShopDataDic)
        {
            kv.Value.Level += i;

            // Income rises linearly with the delta: with i = 2 and LevelMoney = 50, DefaultGain
            // grows by 100. The LevelMoney used is the one held before this call.
            kv.Value.DefaultGain += i * kv.Value.LevelMoney;
                
            // If the new level has no entry in LevelDataDic, UpgradeCost keeps its old value and
            // no recalculation is scheduled for that shop.
            if (kv.Value.LevelDataDic.ContainsKey(kv.Value.Level))
            {
                kv.Value.UpgradeCost = kv.Value.LevelDataDic[kv.Value.Level].UpgradeCost;

                // The lambda captures kv. Since C# 5 each foreach iteration has its own variable,
                // so every deferred action resets and recalculates its own shop, not the last one.
                Main.Instance.NextFrameRunAction(new Action(()=>
                {
                    kv.Value.UpgradeTimes = 0;
                    _playInfoDataManager.calculationUpgradeTimes(kv.Value, kv.Value.Level);
                }));
            }
            
            // This broadcast sits inside the loop, so one command sends PlayerInfo_Update once per
            // shop. It also goes out before the deferred upgrade recalculations run.
            SendPlayInfoUpdateCommand();
        }
    }

    
    void PlayerInfo_RankingChanged(object m)
    {
        // The payload must be a boxed ulong. A boxed int throws InvalidCastException here.
        ulong i = (ulong)m;

        _playInfoDataManager.PlayerInfo.Ranking = i;
        
        SendPlayInfoUpdateCommand();
    }
    
    void PlayInfo_SuccessEffortCompleted(object m)
    {
        // If the payload is of another type, "as" yields null, and that null is passed on to
        // SuccessEffortCompleted.
        SuccessEffortPanelData data = m as SuccessEffortPanelData;

        _playInfoDataManager.SuccessEffortCompleted(data);
        
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_AddNum_MoveLanFanQieTimeSum(object m)
    {
        // Each counter handler adds the boxed int to a running total, so a negative payload
        // reduces the count.
        _playInfoDataManager.PlayerInfo.MoveLanFanQieTimeSum += (int) m;
        
        SendPlayInfoUpdateCommand();
    }
    
    void PlayInfo_AddNum_MoveGetTuiHeiSuTimesSum(object m)
    {
        _playInfoDataManager.PlayerInfo.MoveGetTuiHeiSuTimesSum += (int) m;
        
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_AddNum_LookADSVideoTimesSum(object m)
    {
        // Counts ad views by the amount sent, so a sender reporting several views at once passes
        // that number.
        _playInfoDataManager.PlayerInfo.LookADSVideoTimesSum += (int) m;
        
        SendPlayInfoUpdateCommand();
    }


    void PlayInfo_AddNum_IntoLiveGameTimesSum(object m)
    {
        _playInfoDataManager.PlayerInfo.IntoLiveGameTimesSum += (int) m;
        
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_AddNum_GetLiveMoveGainTimesSum(object m)
    {
        _playInfoDataManager.PlayerInfo.GetLiveMoveGainTimesSum += (int) m;
        
        SendPlayInfoUpdateCommand();
    }


    void PlayInfo_AddNum_GetNoOneLifedInMoveTimeSum(object m)
    {
        _playInfoDataManager.PlayerInfo.GetNoOneLifedInMoveTimeSum += (int) m;
        
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_AddNum_GetLiveGameFirstTimesSum(object m)
    {
        // Like the other counters, this one is updated directly on PlayerInfo, not through a
        // manager method.
        _playInfoDataManager.PlayerInfo.GetLiveGameFirstTimesSum += (int) m;

        SendPlayInfoUpdateCommand();
    }

    void GetOffLineMoney(object m)
    {
        // The amount is unboxed here. How it is credited is left to the manager; this handler only
        // broadcasts afterwards.
        _playInfoDataManager.GetOffLineMoney((LargeValue) m);
        SendPlayInfoUpdateCommand();
    }

    void GetOffLineDoubleMoney(object m)
    {
        // The doubled offline reward goes through its own manager method, separate from the normal
        // offline reward.
        _playInfoDataManager.GetOffLineDoubleMoney((LargeValue) m);
        SendPlayInfoUpdateCommand();
    }

    void RandomEventPanel_ShopLevelChanged(object l)
    {
        // A direct cast is used, so a payload of the wrong type throws here instead of passing
        // null on as the "as" handlers do.
        _playInfoDataManager.ShopLevelChanged((RandomEventData)l);
        SendPlayInfoUpdateCommand();
    }

    void PlayerInfo_TitleChanged(object t)
    {
        // ToString on a null payload throws NullReferenceException. Any other object is accepted
        // and turned into text.
        _playInfoDataManager.TitleChanged(t.ToString());
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_Add_Heika(object n)
    {
        // The heika count must arrive as a boxed ulong. setHeiKaNum below replaces the count,
        // while this handler adds to it.
        _playInfoDataManager.AddHeika((ulong) n);
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_Add_BaijiaMoney(object m)
    {
        _playInfoDataManager.AddBaijiaMoney((LargeValue) m);
        SendPlayInfoUpdateCommand();
    }

    void PlayInfo_Set_BaijiaMoney(object m)
    {
        // Set replaces the money, while PlayInfo_Add_BaijiaMoney above adds to it. Both broadcast
        // afterwards.
        _playInfoDataManager.SetBaijiaMoney((LargeValue) m);
        SendPlayInfoUpdateCommand();
    }

    void BaijiaRoadPanel_Getd(object item)
    {
        // A payload of the wrong type reaches SetBaijiaRoadPanel_Getd as null.
        BaijiaRoadPanelData data = item as BaijiaRoadPanelData;
        _playInfoDataManager.SetBaijiaRoadPanel_Getd(data);
        SendPlayInfoUpdateCommand();
    }

    void setSUPPanelIsOnCD(object isOnCD)
    {
        bool onCD = (bool) isOnCD;
        _playInfoDataManager.SetSUPPanelIsOnCD(onCD);
        SendPlayInfoUpdateCommand();
    }

    void setSUPPanelCurrentTime()
    {
    }

    void BaiJiaTianTuanPanel_SetBaiJiaTianTuanNumber(object num)
    {
        // The number is unboxed as int before the manager stores it.
        int num1 = (int) num;
        _playInfoDataManager.SetBaiJiaTianTuanNumber(num1);
        SendPlayInfoUpdateCommand();
    }
    
    void BaijiaTianTuanUpgrade(object figures)
    {
        // The list is passed on as is. A payload that is not a List<Figure> becomes null.
        List<Figure> figureList = figures as List<Figure>;
        _playInfoDataManager.BaijiaTianTuanUpgrade(figureList);
        SendPlayInfoUpdateCommand();
    }

    void ExpandPanel_AllAdd(object n)
    {
        // A value of 0 leaves nothing to add but still lets the manager recompute. The
        // double-speed handlers rely on that.
        int num = (int) n;
        _playInfoDataManager.ExpandPanel_AllAddAction(num);
        SendPlayInfoUpdateCommand();
    }

    void HaitianPanel_Result(object type)
    {
        // The result type is an int code, interpreted by the manager's HaitianPanel_Result.
        int t = (int) type;
        _playInfoDataManager.HaitianPanel_Result(t);
        SendPlayInfoUpdateCommand();
    }

    void setHaiTianIsOnCD(object isOnCD)
    {
        // Same pattern as the SUP cooldown flag, but for the Haitian panel.
        bool onCD = (bool) isOnCD;
        _playInfoDataManager.SetHaiTianIsOnCD(onCD);
        SendPlayInfoUpdateCommand();
    }

    void setHeadImageIndex(object index)
    {
        _playInfoDataManager.SetHeadImageIndex((int) index);
        SendPlayInfoUpdateCommand();
    }
    void setPlayName(object name)
    {
        // The name is taken from ToString, so any non-null payload is accepted as text.
        _playInfoDataManager.SetPlayName(name.ToString());
        SendPlayInfoUpdateCommand();
    }

    /// <summary>
    /// Sends the manager's PlayerInfo object as the payload. Every state-changing handler calls
    /// this last, so listeners receive the state after the change.
    /// </summary>
    public void SendPlayInfoUpdateCommand()
    {
        MainCommand.Send("PlayerInfo_Update", _playInfoDataManager.PlayerInfo);
    }

    /// <summary>
    /// Matches the Action&lt;Action&gt; registration above: the payload is the callback itself.
    /// </summary>
    void _playerInfoGet(Action action)
    {
        action();
    }

    void rankPanel_Infomation_GetButton_Clicked(object name)
    {
        string _name = name.ToString();

        // The name string identifies which rank entry's extra information is recorded.
        _playInfoDataManager.SetRankPanelGetMoreInfomationData(_name);
        
        SendPlayInfoUpdateCommand();
    }

    void taskPanel_TaskGetButton_Clicked(object task)
    {
        TaskData data = task as TaskData;

        // A payload that is not a TaskData reaches SaveTaskReceiveData as null.
        _playInfoDataManager.SaveTaskReceiveData(data);
        
        SendPlayInfoUpdateCommand();
    }

    void taskPanel_LoginTaskButton_Clicked_NoonTask()
    {
        // Login-task claims are saved immediately after being recorded, so a claim is not lost if
        // the application ends before the timed save.
        _playInfoDataManager.SaveLoginTaskReceive_NoonTask();
        
        _playInfoDataManager.SavePlayInfoData();
        
        SendPlayInfoUpdateCommand();
    }

    void taskPanel_LoginTaskButton_Clicked_EveningTask()
    {
        _playInfoDataManager.SaveLoginTaskReceive_EveningTask();
        
        _playInfoDataManager.SavePlayInfoData();
        
        SendPlayInfoUpdateCommand();
    }

    void middlePanel_UnLockButton_Clicked_CanUnLock(object id)
    {
        // The shop id must be a boxed int.
        _playInfoDataManager.UnLockShop((int) id);
        
        SendPlayInfoUpdateCommand();
    }

    void middlePanel_MakeMoney_Money(object money)
    {
        LargeValue m = (LargeValue) money;
        // Earned money is passed to the manager as a LargeValue, which may hold amounts beyond the
        // built-in numeric types.
        _playInfoDataManager.MakeMoney_Money(m);
        
        SendPlayInfoUpdateCommand();
    }

    void setBaijia(object baijia)
    {
        LargeValue b = (LargeValue) baijia;
        
        _playInfoDataManager.SetBaijia(b);
        
        SendPlayInfoUpdateCommand();
    }

    void middlePanel_ShopUpgrade(object data)
    {
        // The ShopData object is handed to ShopUpgrade, which applies the upgrade to that shop's
        // data.
        ShopData sData = data as ShopData;

        _playInfoDataManager.ShopUpgrade(sData);
        
        SendPlayInfoUpdateCommand();
    }

    void targetPanel_Target_Completed(object buffer)
    {
        // The TargetBuffer describing the completed target's reward is passed on; a wrong type
        // arrives as null.
        TargetBuffer _buffer = buffer as TargetBuffer;

        _playInfoDataManager.TargetCompleted(_buffer);
        
        SendPlayInfoUpdateCommand();
    }

    void investPanel_InvestButton_Clicked(object data)
    {
        InverstData inveData = data as InverstData;

        // Invests in the single item described by the payload.
        _playInfoDataManager.inverst(inveData,true);
        
        SendPlayInfoUpdateCommand();
    }

    void investPanel_InvestAllButton_Clicked()
    {
        // Takes no payload; the manager decides which investments the invest-all button covers.
        _playInfoDataManager.inversts();
        
        SendPlayInfoUpdateCommand();
    }

    void setHeiKaNum(object num)
    {
        // Replaces the heika count with the unboxed ulong, which must be boxed as ulong and not as
        // int.
        ulong n = (ulong) num;
        _playInfoDataManager.SetHeiKaNum(n);
        SendPlayInfoUpdateCommand();
    }
    
}
