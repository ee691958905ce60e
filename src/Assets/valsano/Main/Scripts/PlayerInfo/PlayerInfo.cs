using valsano;
using valsano.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo
{
    public bool pause;
    public bool canPlayMusic;
    public bool canPlayMusicEffect;


    /// <summary>
    /// 开始计数
    /// </summary>

    //投资
    public int InverstTimes;

    //建造
    public int BuildTimes;
    public int BuildLevel;
    public int OffMoneyTimes;

    //加速
    public int DoubleSpeedTimes;

    /// <summary>
    /// 加速双倍
    /// </summary>
    public double DoubleSpeedDur = 0.0000;

    public float DoubleSpeedCount_UseToTimer = 0;

    public System.DateTime DoubleSpeedEndDateTime = System.DateTime.Now;
    public System.DateTime DoubleSpeedStartDateTime = System.DateTime.Now;
    public double DoubleSpeedMaxTimeDur = 36000;//10*60*60
    
    //节目人气
    public int SUPTimes;
    /// <summary>
    /// 今日上市证次数
    /// </summary>
    public int LicenseNumber;
    public const string DefaultTitle = "默默无闻";
    public string CurrentTitle = "默默无闻";

    /// <summary>
    /// 等级
    /// </summary>
    public int MaxLevel;
    public int AllLevelSum;
    public int FreeMovieTime = 0;
    public int LookADSVideoTimesSum;
    public int TargetCompletedTimesSum;
    public int GetLiveMoveGainTimesSum;
    public int MoveGetTuiHeiSuTimesSum;
    public int IntoLiveGameTimesSum;
    public int MoveLanFanQieTimeSum;
    public int GetLiveGameFirstTimesSum;
    public int GetNoOneLifedInMoveTimeSum;

    //支付的钱
    public int BlackCardTime;

    //玩家名字
    public const string DefaultPlayerName = "富二代";
    public string PlayerName = "富二代";

    //玩家头像
    public List<Sprite> HeadSpriteList = new List<Sprite>();


    public int HeadImageIndex;

    /// <summary>
    /// 任务
    /// </summary>

    public int Task_HaitianNumber;
    public int Task_Level;
    public int Task_AllLevl;
    public int Task_SUPTimes;
    public int Task_DoubleSpeedTimes;
    public int Task_OffLineDoubleMoneyTimes;
    public int Task_BuildTimesUseLicenseTimes;
    public int Task_InvstTimes;
    public List<int> Task_AlreadyReceiveTaskList = new List<int>();


    public bool Task_isReceiveLoginTask_NoonTask = false;
    public bool Task_isReceiveLoginTask_EveningTask = false;


    public valsano.Core.LargeValue BaiJiaMoney = 150;

    /// <summary>
    /// 海天连锁粉丝数
    /// </summary>
    public ulong HeiKaNumber;
    public ulong HaiTianPartyNumber;
    public bool IsOnCD_In_SUP;
    public bool HaiTian_IsOnCD;
    public int HaiTian_TimePanel_ReCDButtonClickedNum = 0;
    public valsano.Core.LargeValue CurrentBurnedMoney = 0;
    public valsano.Core.LargeValue CumulativeBurnedMoney = 0;
    public ulong Ranking = 26;

    public ulong BaiJiaTianTuanNumber;
    public valsano.Core.LargeValue EarningsPerSecond = (valsano.Core.LargeValue)0;
    public valsano.Core.LargeValue EarningsPerSecondWithoutInverst = (valsano.Core.LargeValue)0;
    public valsano.Core.LargeValue AfterPartyEarningsPerSecondWithoutInverst = 60000000000;

    public List<string> AlreadyReceivedInfomationInRankPanelPlayerList = new List<string>();

    public System.DateTime LastLaunchTime;
    public System.DateTime LastOffLineTime = System.DateTime.Now;

    public string ExpandPanel_HelpString;

    public Dictionary<int, ShopData> CurrentShopDataDic = new Dictionary<int, ShopData>();

    public TargetBuffer TargetBuffer = new TargetBuffer();

    /// <summary>
    /// 投资数据
    /// </summary>
    public Dictionary<string, InverstData> InverstDataDic = new Dictionary<string, InverstData>();


    /// <summary>
    /// 制冷
    /// </summary>
    public DateTime SUP_StartCDTime = DateTime.Now;
    public int SUP_DefaultCDTimeDur = 10800;
    public int SUP_DefaultAddTimeDur = 3600;


    /// <summary>
    /// 海天party
    /// </summary>
    public valsano.Core.LargeValue CurrentHotValue = 1 ;
    public valsano.Core.LargeValue HaiTianRenqiAdded;
    public DateTime HaiTianReadyStartTime = DateTime.Now;
    public int HaiTianDefaultCDTimeDur = 10800;

    /// <summary>
    /// 白家天团
    /// </summary>
    public int BaiJiaTianTuanLock = 0;

    /// <summary>
    /// 海天集团
    /// </summary>
    public int HaitianLock = 0;

    public int DuJiaCunLock = 0;
    public int YuLeYeLock = 0;
    public float RockGiftNum = 0;

    public List<BaijiaRoadPanelData> BaijiaRoadPanelDataList = new List<BaijiaRoadPanelData>();
    public List<TutorialPanelData> TutorialDataList = new List<TutorialPanelData>();

    public bool Tutorial_1_IsCompleted = false;
    public bool Tutorial_2_IsCompleted = false;
    public bool Tutorial_3_IsCompleted = false;
    public bool Tutorial_4_IsCompleted = false;
    public bool Tutorial_5_IsCompleted = false;
    public bool Tutorial_6_IsCompleted = false;
    public bool Tutorial_8_IsCompleted = false;
    public bool Tutorial_9_IsCompleted = false;

    public int Tutorial_index = 0;
    public int[] BaijiaTianTuanLevel = new int[11] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

    public TargetDataManager _targetDataManager = new TargetDataManager();

    public List<int> AlreadyCompletedSuccessEffortList = new List<int>();



    public int DoubleSpeedBuffer = 1;

    public Dictionary<int, TaskAllShopLevel> Task_ShopLevelDic = new Dictionary<int, TaskAllShopLevel>();

    public int DoubleTimeRewardTimes = 0;


    public int BaijiaTianTuanButtonRedPointTimes = 0;
    public int BaijiaTianTuanButtonAdTimes = 0;

    public int UpgradeTimes = 1;
    public int UpgradeStep = 1;
    public bool Player_FirstTimeOpendApp = false;


    public int leave_first_lev=0;
    public int FirstSup = 0;
}
