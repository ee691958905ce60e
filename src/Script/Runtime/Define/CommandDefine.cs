/// <summary>
/// 命令定义
/// </summary>
public class CommandDefine {

    /// <summary>
    /// 测试命令
    /// </summary>
    public const string TestCommand = "TestCommand";

    public const string Started = "Started";

    /// <summary>
    /// 游戏关闭
    /// </summary>
    public const string ApplicationQuit = "ApplicationQuit";

    /// <summary>
    /// 游戏焦点
    /// </summary>
    public const string ApplicationFocus = "ApplicationFocus";

    /// <summary>
    /// 游戏焦点
    /// </summary>
    public const string OnApplicationFocus = "OnApplicationFocus";

    /// <summary>
    /// 游戏暂停
    /// </summary>
    public const string OnApplicationPause = "OnApplicationPause";

    /// <summary>
    /// 主场景加载完成
    /// </summary>
    public const string MainScenceLoaded = "MainScenceLoaded";

    /// <summary>
    /// 游戏进入前台
    /// </summary>
    public const string ApplicationEnterForeground = "ApplicationEnterForeground";

    /// <summary>
    /// 游戏进入后台
    /// </summary>
    public const string ApplicationEnterBackground = "ApplicationEnterBackground";

    /// <summary>
    /// 玩家数据设置百家币
    /// </summary>
    public const string PlayInfo_Set_BaijiaMoney = "PlayInfo_Set_BaijiaMoney"; 

    /// <summary>
    /// 玩家锁数据设置百家币
    /// </summary>
    public const string PlayInfo_Add_BaijiaMoney = "PlayInfo_Add_BaijiaMoney";

    public const string PlayInfo_Add_Heika = "PlayInfo_Add_Heika";

    /// <summary>
    /// 玩家数据添加百家币和燃烧币
    /// </summary>
    public const string PlayInfo_Add_BaijiaMoney_And_BurnedMoney = "PlayInfo_Add_BaijiaMoney_And_BurnedMoney";

    /// <summary>
    /// 打开个人面板
    /// </summary>
    public const string PlayerPanel_Open = "PlayerPanel_Open";

    /// <summary>
    /// 关闭个人面板
    /// </summary>
    public const string PlayerPanel_Close = "PlayerPanel_Close";

    /// <summary>
    /// 个人面板的玩家头像改变
    /// </summary>
    public const string PlayerPanel_PalyerHeadImgChange = "PlayerPanel_PalyerHeadImgChange";

    /// <summary>
    /// 改变玩家名字的预设体显示
    /// </summary>
    public const string PlayerPanel_OpenChangeNamePanel = "PlayerPanel_OpenChangeNamePanel";

    /// <summary>
    /// 玩家提交了名字
    /// </summary>
    public const string PlayerPanel_SubmitPlayerName = "PlayerPanel_SubmitPlayerName";

    /// <summary>
    /// 玩家头像换了头像
    /// </summary>
    public const string PlayerInfo_Set_HeadImageIndex = "PlayerInfo_Set_HeadImageIndex";

    /// <summary>
    /// 玩家头像换了名字
    /// </summary>
    public const string PlayerInfo_Set_PlayName = "PlayerInfo_Set_PlayName";

    /// <summary>
    /// 打开设置面板
    /// </summary>
    public const string SettingPanel_Open = "SettingPanel_Open";

    /// <summary>
    /// 关闭设置面板
    /// </summary>
    public const string SettingPanel_Close = "SettingPanel_Close";

    /// <summary>
    /// 音乐打开
    /// </summary>
    public const string Music_Voice_Open = "Music_Voice_Open";

    /// <summary>
    /// 音乐关闭
    /// </summary>
    public const string Music_Voice_Close = "Music_Voice_Close";

    public const string MusicEffect_Voice_Open = "MusicEffect_Voice_Open";

    public const string MusicEffect_Voice_Close = "MusicEffect_Voice_Close";

    /// <summary>
    /// 玩家数据 - 获取
    /// </summary>
    public const string PlayerInfo_Get = "PlayerInfo_Get";


    /// <summary>
    /// 玩家锁数据更新
    /// </summary>
    public const string PlayerInfo_Update = "PlayerInfo_Update";

    /// <summary>
    /// 玩家锁有排名数据改变
    /// </summary>
    public const string PlayerInfo_RankingChanged = "PlayerInfo_RankingChanged";

    /// <summary>
    /// 玩家锁有头衔数据改变
    /// </summary>
    public const string PlayerInfo_TitleChanged = "PlayerInfo_TitleChanged";

    /// <summary>
    /// 打开排行榜面板
    /// </summary>
    public const string RankPanel_Open = "RankPanel_Open";

    /// <summary>
    /// 关闭排行榜面板
    /// </summary>
    public const string RankPanel_Close = "RankPanel_Close";

    /// <summary>
    /// 排行榜面板的Item 的更多排名按钮点击
    /// </summary>
    public const string RankPanel_Item_MoreButton_Clicked = "RankPanel_Item_MoreButton_Clicked";

    /// <summary>
    /// 排行榜面板的奖励面板的领取按钮点击
    /// </summary>
    public const string RankPanel_Infomation_GetButton_Clicked = "RankPanel_Infomation_GetButton_Clicked";

    /// <summary>
    /// 排行榜面板设置小红点状态
    /// </summary>
    public const string RankPanel_SetRedTag = "RankPanel_SetRedTag";

    /// <summary>
    /// 打开随机格子界面
    /// </summary>
    public const string RandomEventPanel_Open = "RandomEventPanel_Open";

    /// <summary>
    /// 随机格子界面的关闭按钮
    /// </summary>
    public const string RandomEventPanel_CloseButton_Clicked = "RandomEventPanel_CloseButton_Clicked";

    /// <summary>
    /// 随机格子界面的领取按钮 
    /// </summary>
    public const string RandomEventPanel_ReceiveButton_Clicked = "RandomEventPanel_ReceiveButton_Clicked";

    /// <summary>
    /// 随机格子界面的店铺等级改变
    /// </summary>
    public const string RandomEventPanel_ShopLevelChanged = "RandomEventPanel_ShopLevelChanged";

    public const string TaskPanel_AutoOpen = "TaskPanel_AutoOpen";

    /// <summary>
    /// 打开财富之海
    /// </summary>
    public const string MiddleTopLine_TaskButton_Clicked = "MiddleTopLine_TaskButton_Clicked";

    /// <summary>
    /// 打开扩张面板
    /// </summary>
    public const string MiddleTopLine_ExtensionButton_Clicked = "MiddleTopLine_ExtensionButton_Clicked";

    /// <summary>
    /// 顶部打开海天
    /// </summary>
    public const string MiddleTopLine_HaiTianButton_Clicked = "MiddleTopLine_HaiTianButton_Clicked";

    public const string MiddleTopLine_BuyTimesBtn_Clicked = "MiddleTopLine_BuyTimesBtn_Clicked";

    public const string FengHuiPanel_Opened = "FengHuiPanel_Opened";

    /// <summary>
    /// 打开任务面板
    /// </summary>
    public const string TaskPanel_Open_BaijiaRoadPanelClicked = "TaskPanel_Opne_BaijiaRoadPanelClicked";
    public const string TaskPanel_Opened = "TaskPanel_Opened";

    /// <summary>
    /// 关闭任务面板
    /// </summary>
    public const string TaskPanel_Close = "TaskPanel_Close";

    /// <summary>
    /// 任务面板的午后时分任务根签按钮点击
    /// </summary>
    public const string TaskPanel_LoginTaskButton_Clicked_NoonTask = "TaskPanel_LoginTaskButton_Clicked_NoonTask";

    /// <summary>
    /// 任务面板的灯火阑珊任务根签按钮点击
    /// </summary>
    public const string TaskPanel_LoginTaskButton_Clicked_EveningTask = "TaskPanel_LoginTaskButton_Clicked_EveningTask";

    /// <summary>
    /// 任务面板的领取 按钮点击
    /// </summary>
    public const string TaskPanel_TaskGetButton_Clicked = "TaskPanel_TaskGetButton_Clicked";

    /// <summary>
    /// 领取的离线收益
    /// </summary>
    public const string GetOffLineMoney = "GetOffLineMoney";

    /// <summary>
    /// 领取双倍离线收益
    /// </summary>
    public const string GetOffLineDoubleMoney = "GetOffLineDoubleMoney";

    /// <summary>
    /// 隔天可领取首日登陆
    /// </summary>
    public const string TaskPanel_CanGet = "TaskPanel_CanGet";

    /// <summary>
    /// 是新的一天了
    /// </summary>
    public const string TaskPanel_NewDay = "TaskPanel_NewDay";

    /// <summary>
    /// 中间面板的解锁按钮点击
    /// </summary>
    public const string MiddlePanel_UnLockButton_Clicked_CanUnLock = "MiddlePanel_UnLockButton_Clicked_CanUnLock";

    /// <summary>
    /// 中间面板的赚钱计算器
    /// </summary>
    public const string MiddlePanel_MakeMoney_Money = "MiddlePanel_MakeMoney_Money";

    /// <summary>
    /// 中间面板的店铺到了升级时间
    /// </summary>
    public const string MiddlePanel_ShopUpgrade = "MiddlePanel_ShopUpgrade";


    /// <summary>
    /// 游戏面板打开 - 等待游戏面板打开，就做一些特定的事情
    /// </summary>
    public const string GamePanel_Opened = "GamePanel_Opened";

     /// <summary>
    /// 下方面板打开游戏面板
    /// </summary>
    public const string DownBtnPanel_GameBtn_Clicked = "DownBtnPanel_GameBtn_Clicked";

    /// <summary>
    /// 打开逆转格子的面板
    /// </summary>
    public const string DownBtnPanel_InversButton_Clicked = "DownBtnPanel_InversButton_Clicked";

    /// <summary>
    /// 打开目标面板
    /// </summary>
    public const string DownBtnPanel_TargetButton_Clicked = "DownBtnPanel_TargetButton_Clicked";

    /// <summary>
    /// 打开财富旅途面板
    /// </summary>
    public const string DownBtnPanel_TravelButton_Clicked = "DownBtnPanel_TravelButton_Clicked";

    /// <summary>
    /// 打开补气
    /// </summary>
    public const string DownBtnPanel_DoubleOpenButton_Clicked = "DownBtnPanel_DoubleOpenButton_Clicked";

    /// <summary>
    /// 打开百家天团
    /// </summary>
    public const string DownBtnPanel_BaijiaTianTuanButton_Clicked = "DownBtnPanel_BaijiaTianTuanButton_Clicked";



    /// <summary>
    /// 打开目标面板
    /// </summary>
    public const string TargetPanel_Open = "TargetPanel_Open";

    public const string TargetPanel_Opened = "TargetPanel_Opened";

    /// <summary>
    /// 关闭目标面板
    /// </summary>
    public const string TargetPanel_Close = "TargetPanel_Close";

    public const string TargetPanel_Target_Completed = "TargetPanel_Target_Completed";

    /// <summary>
    /// 打开投资面板
    /// </summary>
    public const string InvestPanel_Open = "InvestPanel_Open";

    /// <summary>
    /// 投资面板已打开
    /// </summary>
    public const string InvestPanel_Opened = "InvestPanel_Opened";

    /// <summary>
    /// 关闭投资面板
    /// </summary>
    public const string InvestPanel_Close = "InvestPanel_Close";

    /// <summary>
    /// 投资面板的一键投资按钮
    /// </summary>
    public const string InvestPanel_AllInvestButton_Clicked = "InvestPanel_AllInvestButton_Clicked";

    /// <summary>
    /// 投资面板的投资按钮
    /// </summary>
    public const string InvestPanel_InvestButton_Clicked = "InvestPanel_InvestButton_Clicked";

    /// <summary>
    /// 投资面板的一键投资
    /// </summary>
    public const string InvestPanel_InvestAllButton_Clicked = "InvestPanel_InvestAllButton_Clicked";

    /// <summary>
    /// 提示面板的提示
    /// </summary>
    public const string TipsPanel_ShowTextTips = "TipsPanel_ShowTextTips";

    /// <summary>
    /// 通知小红点可以投资了
    /// </summary>
    public const string DownBtnPanel_CanInverst = "DownBtnPanel_CanInverst";

    public const string SUPPanel_Open = "SUPPanel_Open";


    public const string SUPPanel_Close = "SUPPanel_Close";

    /// <summary>
    /// SUP冷却更改
    /// </summary>
    public const string SUPPanel_SetIsOnCD = "SUPPanel_SetIsOnCD";

    /// <summary>
    /// SUP冷却设置
    /// </summary>
    public const string SUPPanel_SetCurrentCDTime = "SUPPanel_SetCurrentCDTime";

    /// <summary>
    /// SUP黑卡的数量设置
    /// </summary>
    public const string SUPPanel_SetHeiKaNum = "SUPPanel_SetHeiKaNum";

    /// <summary>
    /// 设置点击CD按钮，设置CD时间为0了
    /// </summary>
    public const string SUPPanel_FreeCDButtonClicked = "SUPPanel_FreeCDButtonClicked";

    public const string SUPPanel_FreeSUPButtonClicked = "SUPPanel_FreeSUPButtonClicked";

    public const string HaitianPanel_Close = "HaitianPanel_Close";

    public const string HaitianPanel_SureButtonClicked = "HaitianPanel_SureButtonClicked";

    public const string HaitianPanel_SetIsOnCD = "HaitianPanel_SetIsOnCD";

    public const string HaitianPanel_Result = "HaitianPanel_Result";

    public const string GamePanel_Close = "GamePanel_Close";


    public const string GamePanel_Open = "GamePanel_Open";

    /// <summary>
    /// 游戏面板的直播打开
    /// </summary>
    public const string GamePanel_LiveOpen = "GamePanel_LiveOpen";

    public const string LivePanel_Close = "LivePanel_Close";

    /// <summary>
    /// 直播后面的结果关闭面板
    /// </summary>
    public const string LivePanel_ResultClose = "LivePanel_ResultClose";

    /// <summary>
    /// 设置直播的百家是谁的头像
    /// </summary>
    public const string LivePanel_SetBaijia = "LivePanel_SetBaijia";

    /// <summary>
    /// 倍速关闭
    /// </summary>
    public const string DoubleSpeedPanel_Close = "DoubleSpeedPanel_Close";

    /// <summary>
    /// 婆娑树的按钮开启呼吸
    /// </summary>
    public const string DoubleSpeedBtn_StartBreath = "DoubleSpeedBtn_StartBreath";

    /// <summary>
    /// 婆娑树的按钮停止呼吸
    /// </summary>
    public const string DoubleSpeedBtn_StopBreath = "DoubleSpeedBtn_StopBreath";

    public const string DoubleSpeedPanel_DoubleSpeedBufferOver = "DoubleSpeedPanel_DoubleSpeedBufferOver";

    public const string BaiJiaTianTuanPanel_Close = "BaiJiaTianTuanPanel_Close";

    /// <summary>
    /// 百家天团的数量设置
    /// </summary>
    public const string BaiJiaTianTuanPanel_SetBaiJiaTianTuanNumber = "BaiJiaTianTuanPanel_SetBaiJiaTianTuanNumber";

    /// <summary>
    /// 百家天团的升级按钮点击
    /// </summary>
    public const string BaiJiaTianTuanPanel_Upgrade = "BaiJiaTianTuanPanel_Upgrade";

    /// <summary>
    /// 播放电影面板打开直播
    /// </summary>
    public const string PlayMoviePanel_LiveOpen = "PlayMoviePanel_LiveOpen";

    /// <summary>
    /// 播放电影面板直播关闭
    /// </summary>
    public const string PlayMoviePanel_LiveClose = "PlayMoviePanel_LiveClose";

    /// <summary>
    /// 财富旅途关闭 
    /// </summary>
    public const string TravelPanel_Close = "TravelPanel_Close";


    public const string ExpandPanel_Close = "ExpandPanel_Close";

    public const string ExpandPanel_AllAdd = "ExpandPanel_AllAdd";

    public const string DoubleSpeedPanel_DoubleButtonClicked = "DoubleSpeedPanel_DoubleButtonClicked";

    public const string OffLineMoneyPanel_Open = "OffLineMoneyPanel_Open";

    public const string OffLineMoneyPanel_Close = "OffLineMoneyPanel_Close";

    /// <summary>
    /// 设置离线时间
    /// </summary>
    public const string OffLineMoneyPanel_SetOffLineTime = "OffLineMoneyPanel_SetOffLineTime";


    /// <summary>
    /// 冲钱效果
    /// </summary>
    public const string AddMoneyEffectPanel_Open = "AddMoneyEffectPanel_Open";

    public const string AddMoneyEffectPanel_Close = "AddMoneyEffectPanel_Close";

    /// <summary>
    /// 百家之路
    /// </summary>
    public const string BaijiaRoadPanel_Open = "BaijiaRoadPanel_Open";

    /// <summary>
    /// 百家之路
    /// </summary>
    public const string BaijiaRoadPanel_Close = "BaijiaRoadPanel_Close";

    /// <summary>
    /// 领取完成了
    /// </summary>
    public const string BaijiaRoadPanel_Getd = "BaijiaRoadPanel_Getd";


    /// <summary>
    /// 教程打开
    /// </summary>
    public const string TutorialPanel_Open = "TutorialPanel_Open";

    /// <summary>
    /// 教程关闭
    /// </summary>
    public const string TutorialPanel_Close = "TutorialPanel_Close";

    /// <summary>
    /// 第一次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_1_Completed = "TutorialPanel_SetTutorial_1_Completed";

    /// <summary>
    /// 第二次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_2_Completed = "TutorialPanel_SetTutorial_2_Completed";

    /// <summary>
    /// 第三次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_3_Completed = "TutorialPanel_SetTutorial_3_Completed";

    /// <summary>
    /// 第四次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_4_Completed = "TutorialPanel_SetTutorial_4_Completed";

    /// <summary>
    /// 第五次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_5_Completed = "TutorialPanel_SetTutorial_5_Completed";

    /// <summary>
    /// 第六次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_6_Completed = "TutorialPanel_SetTutorial_6_Completed";

    /// <summary>
    /// 第八次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_8_Completed = "TutorialPanel_SetTutorial_8_Completed";

    /// <summary>
    /// 第九次引导结束点击
    /// </summary>
    public const string TutorialPanel_SetTutorial_9_Completed = "TutorialPanel_SetTutorial_9_Completed";

    /// <summary>
    /// 设置教程的引导进行到了第几步了
    /// </summary>
    public const string TutorialPanel_SetTutorial_index = "TutorialPanel_SetTutorial_index";


    /// <summary>
    /// 进去遮罩模式
    /// </summary>
    public const string MaskAll = "TopPanel_MaskAll";

    /// <summary>
    /// 顶部面板的 遮罩模式 - 点击了关闭按钮，关闭所有面板，其他界面都点击不会生效
    /// </summary>
    public const string TopPanel_Mask1 = "TopPanel_Mask1";

    /// <summary>
    /// 顶部面板的 遮罩模式 - 只有赚钱速度能点 - SUP有玩家点击生效
    /// </summary>
    public const string TopPanel_Mask2 = "TopPanel_Mask2";

    /// <summary>
    /// 中间面板的 遮罩模式 - 只有投资界面能点击 - 注视中间的十连击
    /// </summary>
    public const string MiddlePanel_Mask1 = "MiddlePanel_Mask1";

    /// <summary>
    /// 格子试用的格子的 遮罩模式 - 格子(有地产名)不能玩家不能点击
    /// </summary>
    public const string MiddlePanel_Item_Mask1 = "MiddlePanel_Item_Mask1";

    /// <summary>
    /// 中间面板的格子的 遮罩模式 - 所有的格子都只有点击底部解锁才能点击
    /// </summary>
    public const string MiddlePanel_Item_Mask2 = "MiddlePanel_Item_Mask2";

    /// <summary>
    /// 中间面板的格子的 遮罩模式 - 所有的格子都只有点击底部解锁才能点击 遮罩模式2完成
    /// </summary>
    public const string MiddlePanel_Item_Mask2_Completed = "MiddlePanel_Item_Mask2_Completed";

    /// <summary>
    /// 中间面板的格子的 遮罩模式 - 格子只有点击逆转才能起作用
    /// </summary>
    public const string MiddlePanel_Item_Mask3 = "MiddlePanel_Item_Mask3";

    /// <summary>
    /// 黑色遮罩打开
    /// </summary>
    public const string BlackPanel_Open = "BlackPanel_Open";

    /// <summary>
    /// 黑色遮罩关闭
    /// </summary>
    public const string BlackPanel_Close = "BlackPanel_Close";

    /// <summary>
    /// MP3声音 - 建造
    /// </summary>
    public const string PlayMusic_MusicName_建造 = "buildMusic";

    /// <summary>
    /// MP3声音 - 十个亿BGM
    /// </summary>
    public const string PlayMusic_MusicName_十个亿BGM = "十个亿BGM";

    /// <summary>
    /// MP3声音 - 取消
    /// </summary>
    public const string PlayMusic_MusicName_取消 = "取消";

    /// <summary>
    /// MP3声音 - 投币
    /// </summary>
    public const string PlayMusic_MusicName_投币 = "投币";

    /// <summary>
    /// MP3声音 - 点击音效2
    /// </summary>
    public const string PlayMusic_MusicName_点击音效2 = "点击音效2";

    /// <summary>
    /// MP3声音 - 确定
    /// </summary>
    public const string PlayMusic_MusicName_确定 = "确定";

    /// <summary>
    /// MP3声音 - 金币音效
    /// </summary>
    public const string PlayMusic_MusicName_金币音效 = "金币音效";

    /// <summary>
    /// MP3声音 - 养猪场
    /// </summary>
    public const string PlayMusic_MusicName_养猪场 = "养猪场";

    /// <summary>
    /// MP3声音 - 制冷
    /// </summary>
    public const string PlayMusic_MusicName_制冷 = "制冷";

    /// <summary>
    /// MP3声音 - 动物园
    /// </summary>
    public const string PlayMusic_MusicName_动物园 = "动物园";

    /// <summary>
    /// MP3声音 - 垃圾股
    /// </summary>
    public const string PlayMusic_MusicName_垃圾股 = "垃圾股";

    /// <summary>
    /// MP3声音 - 沙漠
    /// </summary>
    public const string PlayMusic_MusicName_沙漠 = "沙漠";

    /// <summary>
    /// MP3声音 - 火锅
    /// </summary>
    public const string PlayMusic_MusicName_火锅 = "火锅";

    /// <summary>
    /// MP3声音 - 理发店
    /// </summary>
    public const string PlayMusic_MusicName_理发店 = "理发店";

    /// <summary>
    /// MP3声音 - 电影院
    /// </summary>
    public const string PlayMusic_MusicName_电影院 = "电影院";

    /// <summary>
    /// MP3声音 - 香水
    /// </summary>
    public const string PlayMusic_MusicName_香水 = "香水";

    /// <summary>
    /// MP3声音 - 高尔夫
    /// </summary>
    public const string PlayMusic_MusicName_高尔夫 = "高尔夫";

    /// <summary>
    /// MP3声音 - 播放背景音乐
    /// </summary>
    public const string PlayBGMMusic = "PlayBGMMusic";

    /// <summary>
    /// MP3声音 - 停止背景音乐
    /// </summary>
    public const string StopBGMMusic = "StopBGMMusic";

    /// <summary>
    /// 播放视频
    /// </summary>
    public const string ADS_PlayVideo = "ADS_PlayVideo";

    /// <summary>
    /// 加载视频出错
    /// </summary>
    public const string ADS_LoadVideoError = "ADS_LoadVideoError";

    /// <summary>
    /// 播放视频 - 广告开始播放的的回调
    /// </summary>
    public const string ADS_PlayVideoOnShow = "ADS_PlayVideoOnShow";

    /// <summary>
    /// 播放视频 - 加载广告出错的回调
    /// </summary>
    public const string ADS_PlayVideoOnVideoError = "ADS_PlayVideoOnVideoError";

    /// <summary>
    /// 播放视频 - 广告关闭方的回调
    /// </summary>
    public const string ADS_PlayVideoOnAdClose = "ADS_PlayVideoOnAdClose";

    /// <summary>
    /// 播放视频 - 广告完成的回调
    /// </summary>
    public const string ADS_PlayVideoCompleted = "ADS_PlayVideoCompleted";

    public const string NewShopOpenPanel_Open = "NewShopOpenPanel_Open";

    public const string NewShopOpenPanel_Close = "NewShopOpenPanel_Close";

    public const string NewShopOpenPanel_Close_SecondVersion = "NewShopOpenPanel_Close_SecondVersion";

    public const string TitleUpPanel_Open = "TitleUpPanel_Open";

    public const string TitleUpPanel_Close = "TitleUpPanel_Close";


    public const string SuccessEffortPanel_Open = "SuccessEffortPanel_Open";

    public const string SuccessEffortPanel_Close = "SuccessEffortPanel_Close";



    public const string RankingUpPanel_Open = "RankingUpPanel_Open";

    public const string RankingUpPanel_Close = "RankingUpPanel_Close";

    public const string PlayInfo_AddNum_LookADSVideoTimesSum = "PlayInfo_AddNum_LookADSVideoTimesSum";

    public const string PlayInfo_AddNum_GetLiveMoveGainTimesSum = "PlayInfo_AddNum_GetLiveMoveGainTimesSum";

    public const string PlayInfo_AddNum_MoveGetTuiHeiSuTimesSum = "PlayInfo_AddNum_MoveGetTuiHeiSuTimesSum";

    public const string PlayInfo_AddNum_IntoLiveGameTimesSum = "PlayInfo_AddNum_IntoLiveGameTimesSum";

    public const string PlayInfo_AddNum_MoveLanFanQieTimeSum = "PlayInfo_AddNum_MoveLanFanQieTimeSum";

    public const string PlayInfo_AddNum_GetLiveGameFirstTimesSum = "PlayInfo_AddNum_GetLiveGameFirstTimesSum";

    public const string PlayInfo_AddNum_GetNoOneLifedInMoveTimeSum = "PlayInfo_AddNum_GetNoOneLifedInMoveTimeSum";

   
    /// <summary>
    /// 打开黑卡
    /// </summary>
    public const string OpenBlackCard = "OpenBlackCard";

    /// <summary>
    /// 关闭黑卡
    /// </summary>
    public const string CloseBlackCard = "CloseBlackCard";

    /// <summary>
    /// 检查黑卡是不是可以领取了
    /// </summary>
    public const string CheckBlackCard = "CheckBlackCard";

    public const string CheckBlackCardImg = "CheckBlackCardImg";

    public const string PlayInfo_SuccessEffortCompleted = "PlayInfo_SuccessEffortCompleted";


    public const string TargetTips_Open="TargetTips_Open";
    public const string TargetTips_Destory = "TargetTips_Destory";

    /// <summary>
    /// 更新解锁玩法
    /// </summary>
    public const string Update_UnLockNewFunction = "Update_UnLockNewFunction";

    /// <summary>
    /// 打开解锁玩法
    /// </summary>
    public const string Open_UnLockNewFunction = "Open_UnLockNewFunction";

    /// <summary>
    /// 关闭解锁玩法
    /// </summary>
    public const string Close_UnLockNewFunction = "Close_UnLockNewFunction";

    public const string Open_LiveRockTips = "Open_LiveRockTips";

    public const string Close_LiveRockTips = "Close_LiveRockTips";

    public const string CoinAn = "CoinAn";

    /// <summary>
    /// 初始化进度条
    /// </summary>
    public const string ProgressInitialize = "ProgressInitialize";

    /// <summary>
    /// 海天按钮的小红点
    /// </summary>
    public const string MiddleTopLineMediator_HaiTianButtonRedPoint = "MiddleTopLineMediator_HaiTianButtonRedPoint";

    /// <summary>
    /// 判断黑卡的倒计时，方便还原倒计时
    /// </summary>
    public const string BlackCardPanelMediator_JudgeBlackCardTime = "BlackCardPanelMediator_JudgeBlackCardTime";

    /// <summary>
    /// 百家天团按钮的小红点
    /// </summary>
    public const string DownBtnPanelMediator_BaijiaTianTuanButtonRedPoint = "DownBtnPanelMediator_BaijiaTianTuanButtonRedPoint";

    /// <summary>
    /// 财富旅途按钮的小红点
    /// </summary>
    public const string DownBtnPanelMediator_TravelButtonRedTagImage = "DownBtnPanelMediator_TravelButtonRedTagImage";

    /// <summary>
    /// 检查财富旅途按钮的小红点
    /// </summary>
    public const string DownBtnPanelMediator_CheckTravelButtonRedTagImage= "DownBtnPanelMediator_CheckTravelButtonRedTagImage";

    /// <summary>
    /// 触发按钮可以点击了，也触发呼吸接口
    /// </summary>
    public const string SUPButton_StartBreath = "SUPButton_StartBreath";

    /// <summary>
    /// 触发按钮不能点击，也触发停止呼吸接口
    /// </summary>
    public const string SUPButton_StopBreath = "SUPButton_StopBreath";

    public const string TopPanel_OpenBlackCardAdd = "TopPanel_OpenBlackCardAdd";

    public const string TopPanel_CloseBlackCardAdd = "TopPanel_CloseBlackCardAdd";

    public const string testForAn_1= "testForAn_1";

    /// <summary>
    /// 顶部的家按钮点击
    /// </summary>
    public const string DownBtnPanel_GoHomeButtonClicked = "DownBtnPanel_GoHomeButtonClicked";

    /// <summary>
    /// 顶部的家族按钮点击
    /// </summary>
    public const string DownBtnPanel_GoToJiaZuButtonClicked = "DownBtnPanel_GoToJiaZuButtonClicked";

    /// <summary>
    /// 打开的家族面板的时候
    /// </summary>
    public const string JiaZuPanel_Opened = "JiaZuPanel_Opened";

    /// <summary>
    /// 关闭家族面板的时候
    /// </summary>
    public const string JiaZuPanel_Close = "JiaZuPanel_Close";

    /// <summary>
    /// 豪门面板
    /// </summary>
    public const string HaoMengPanel_RedPoint = "HaoMengPanel_RedPoint";

    /// <summary>
    /// 下方面板
    /// </summary>
    public const string DownBtnPanel_Opened = "DownBtnPanel_Opened";

    /// <summary>
    /// 娱乐
    /// </summary>
    public const string YuLePanel_RedTag = "YuLePanel_RedTag";

    public const string GamePanel_RedPoint = "GamePanel_RedPoint";

    public const string BaijiaRoadPanel_Opend = "BaijiaRoadPanel_Opend";

    public const string BaijiaRoad_SetRedPoint = "BaijiaRoad_SetRedPoint";
}
