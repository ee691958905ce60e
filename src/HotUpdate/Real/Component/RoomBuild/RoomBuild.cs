/*
 * Runs a resort-building screen in which the player spends build permits, one per click, to raise
 * thirteen rooms in a fixed order, and each finished room later produces collectable coins.
 * Progress lives in Game_JsonWrite's saved game_Status: cardBuild counts permits, roomLevel is the
 * index of the room under construction (13 once every room is built) and roomNowCardNum counts
 * permits already spent on that room. Awake binds scene objects by child index, Start rebuilds
 * rooms, slider and permit label from the save, and ButtonBuild then drives JudeLevelRoomVic,
 * which saves progress through RoomBuildSave. Coin timers per room are kept as time strings in
 * roomStrArrTime, and coins are shown once six hours (21600 seconds) have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System;
using System.Collections;
using Spine.Unity;
using valsano;
using valsano.Core;
using RenreVo.core.AssetManagement;
using System.Collections.Generic;

public class RoomBuild : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other code can reach this component statically, for example to call
    /// AddBuildCard.
    /// </summary>
    public static RoomBuild roomInstance;
    /// <summary>
    /// Permits needed per room, indexed by roomLevel; room 0 takes 1 and room 1 takes 5. The
    /// fourteenth entry keeps index 13 in range when the startup code reads it after all rooms are
    /// finished.
    /// </summary>
    private int[] roomCardLevelNumArr = new int[14] { 1, 5, 10, 10, 10, 20, 20, 20, 20, 20, 30, 30, 30, 999 };    //升级房间的需要次数
    public Slider slider_Room;                          //设计师物体：lineParent-line-滑动条
    private GameObject[] creatObjMoneyArr;              //小钱钱的集合
    private GameObject[] roomBuildObjArr;               //房间物体集合
    /// <summary>
    /// True for 0.1 s after an accepted click; SetTimeClick uses it to drop repeated clicks.
    /// </summary>
    private bool clickBool;                             //是否限制连续点击

    private Text lineText;                              //滑动条的标签
    private Transform contentTrans;                     //设计师物体：contentfull
    private GameObject travelAllObjParent;              //设计师物体：travelfull
    private GameObject buttoon_Build;                   //设计师物体：buttoon_Build

    /// <summary>
    /// Horizontal target, per room index 0 to 12, that AutoMoveSolider scrolls contentTrans to so
    /// the room being built comes into view.
    /// </summary>
    private int[] roomSoliderMovePos = new int[]
    {
        1052,1052,855,277,1056,-98,317,-630,-607,-1056,-675,-1056,-39  //设计师让这个移动的
    };

    private Text piaoText;
    private PlayInfoDataManager _playInfoDataManager = new PlayInfoDataManager();
    /// <summary>
    /// Room names indexed like roomBuildObjArr, shown in the unlock panel by ShowBuild_New.
    /// </summary>
    private string[] strNameArr = new string[13] { "我的黄金雕像", "游客中心", "美食街", "音乐红酒喷泉", "打靶摊", "碰碰车", "过山车", "镜子迷宫", "海盗船", "纪念品店", "金色沙滩", "钞票泳池", "钻石酒店" };

    /// <summary>
    /// Assigned only in updataData, when a PlayerInfo_Update message arrives.
    /// </summary>
    private PlayerInfo _playerInfo; // 玩家数据
    
    public GameObject ui_TravelShopEffect;
    // Test：弹出界面建筑升级
    public Text openRoomText;
    public Button openVidoeButton;
    public Button openCloseButton;
    public Image roomLogoImage;


    /// <summary>
    /// Every lookup here goes by child index, so reordering children in the hierarchy changes which
    /// objects get bound.
    /// </summary>
    private void Awake()
    {

        roomInstance = this;
        travelAllObjParent = transform.GetChild(0).gameObject;
        buttoon_Build = transform.GetChild(0).GetChild(1).gameObject;

        //设计师自己添加节点

        lineText = slider_Room.transform.parent.GetChild(1).GetComponent<Text>();

        //初始化房间：加载房间物体和赚钱物体
        roomBuildObjArr = new GameObject[13];
        creatObjMoneyArr = new GameObject[13];
        Transform roomObjparent = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(3);
        // Int_ButtonGetMoney takes the index as a parameter, so each click handler keeps its own
        // copy of the index rather than sharing the loop variable.
        for (int i = 0; i < roomBuildObjArr.Length; i++)
        {
            roomBuildObjArr[i] = roomObjparent.GetChild(i).gameObject;
            creatObjMoneyArr[i] = roomObjparent.GetChild(i).GetChild(0).gameObject;

            //绑定事件
            Int_ButtonGetMoney(i);
        }
        // Room 10, the beach, sits under a different parent, so its slot is replaced and its coin
        // button bound again.
        roomBuildObjArr[10] = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject; //沙滩不用在下面的层级
        creatObjMoneyArr[10] = roomBuildObjArr[10].transform.GetChild(0).gameObject;
        Int_ButtonGetMoney(10);

        //按钮的事件
        buttoon_Build.GetComponent<Button>().onClick.AddListener(ButtonBuild);

        contentTrans = transform.GetChild(0).GetChild(0).GetChild(0);

        //游乐园快捷入口的标签
        piaoText = transform.GetChild(0).GetChild(2).GetChild(5).GetChild(0).GetComponent<Text>();

    }

    private void Start()
    {
        // 初始化建筑
        IntSetOrigenRoom();
        // 功能—初始化游乐园升级界面功能
        Int_Set_OpenBuild();

        // 当点击度假村时--显示度假村数量 for-act-引导
        MainCommand.Register("OpenTravel", () =>
       {
           // Passing the saved count back through SetPiao refreshes the label, and it also saves
           // the game again.
           SetPiao(Game_JsonWrite.gameSaveInstance.game_Status.cardBuild);
           Debug.Log(Game_JsonWrite.gameSaveInstance.game_Status.cardBuild);
       });


        // The handler receives the player data object; see updataData.
        Action<object> _Action = updataData;
        MainCommand.Register("PlayerInfo_Update", _Action);
    }

    //游戏初始化建筑
    private void IntSetOrigenRoom()
    {
        // 读取——存储的数据
        int savePiao = Game_JsonWrite.gameSaveInstance.game_Status.cardBuild;
        int saveNowCardCost = Game_JsonWrite.gameSaveInstance.game_Status.roomNowCardNum;
        int levelRoomNow = Game_JsonWrite.gameSaveInstance.game_Status.roomLevel;
        // The saved level reaches 13 here when every room is built, which is why the cost table
        // has fourteen entries.
        int judgeLevelRoomCost = roomCardLevelNumArr[levelRoomNow];

        //show-room/time-line/piao
        SetPiao(savePiao);
        IntRoom(levelRoomNow, saveNowCardCost);
        IntTimeLine(levelRoomNow, saveNowCardCost);
    }
    // 设置票
    private void SetPiao(int piaoNum)
    {
        // Every call also persists the save, so the label, the saved value and the file stay in
        // step.
        piaoText.text = "x" + piaoNum;   //文本变化
        Game_JsonWrite.gameSaveInstance.game_Status.cardBuild = piaoNum;       //变量改变
        Game_JsonWrite.gameSaveInstance.Save_Game();
    }
    // 加建筑许可证的卡
    public void AddBuildCard(int cardNumAdd)
    {
        // Adds to the saved count first, then SetPiao rewrites the same total and saves.
        Game_JsonWrite.gameSaveInstance.game_Status.cardBuild += cardNumAdd;
        int savePiao = Game_JsonWrite.gameSaveInstance.game_Status.cardBuild;
        SetPiao(savePiao);
        Game_JsonWrite.gameSaveInstance.Save_Game();
    }
    // 初始化建筑
    private void IntRoom(int levelRoomNow, int saveNowCardCost)
    {
        JudgeBuildTimeMoney(); // 创建金币
        // Level 13 means all rooms are done: show all thirteen, and hide the slider and build
        // button for good.
        if (levelRoomNow == 13)     //为满级别，建的没动静了
        {
            for (int i = 0; i < levelRoomNow; i++)
            {
                roomBuildObjArr[i].SetActive(true);   //就全建造
            }
            SetSliderShow(false); // 时间轴失活
            buttoon_Build.SetActive(false);
            return;
        }
        // Nothing has been built yet, so no room is shown.
        if (levelRoomNow == 0 && saveNowCardCost == 0)    //第一次进入
        {

            return;
        }
        // A room already has permits spent on it, so it appears at half opacity as work in
        // progress.
        if (saveNowCardCost > 0 && levelRoomNow != 0)   //正在建设中
        {
            roomBuildObjArr[levelRoomNow].SetActive(true);   //就开启正在建设中
            RoomShowColorAph(levelRoomNow, 0.5f);
        }
        //正常时的显示：levelRoomNow != 13 or levelRoomNow==0 && saveNowCardCost>0 or levelRoomNow!=0 && saveNowCardCost>0
        levelRoomNow--;
        for (int i = 0; i <= levelRoomNow; i++)
        {
            roomBuildObjArr[i].SetActive(true);   //就全建造之前的 i～leveRoomNow
        }


    }
    // 初始化时间轴
    private void IntTimeLine(int levelRoomNow, int saveNowCardCost)
    {

        if (levelRoomNow == 13)     // 满级
        {
            return;
        }
        if (levelRoomNow == 0 && saveNowCardCost == 0)    //第一次进入
        {
            SetSliderShow(false);
            return;
        }
        // Places the slider over the room being built and restores its count, for example 3 of 5
        // for room 1.
        if (saveNowCardCost > 0)     //正在建设中
        {
            SetMaxSlider(roomBuildObjArr[levelRoomNow].transform.localPosition, levelRoomNow); //设置时间轴的在建筑的上面
            SetLineNum(saveNowCardCost);   // 设置时间轴的显示
        }

    }

    /******按钮点击方法******/
    //防止玩家连续点击
    private bool SetTimeClick()
    {
        // First click: lock and schedule the unlock. A return of true means the click arrived
        // inside the 0.1 s window and must be ignored.
        if (clickBool == false)
        {
            clickBool = true;
            // Started by name, so the coroutine must keep the method name ChangeBoolClick.
            StartCoroutine("ChangeBoolClick");
            return false;
        }
        return true;
    }
    private IEnumerator ChangeBoolClick()
    {
        yield return new WaitForSeconds(0.1f);
        clickBool = false;
    }

    //按钮建造
    private void ButtonBuild()
    {
        // These player counters are raised before the click lock and the permit check below.
        _playerInfo.BuildTimes++;
        _playerInfo.Task_BuildTimesUseLicenseTimes++;

        MainCommand.Send("buildMusic");
        //判断连续点击
        bool timeClick = SetTimeClick();
        if (timeClick)
        {
            return;
        }

        //点击OK：1、存储的数据传过来   2、判断能否建造
        int savePiao = Game_JsonWrite.gameSaveInstance.game_Status.cardBuild;
        int saveNowCardCost = Game_JsonWrite.gameSaveInstance.game_Status.roomNowCardNum;
        int levelRoomNow = Game_JsonWrite.gameSaveInstance.game_Status.roomLevel;
        int judgeLevelRoomCost = roomCardLevelNumArr[levelRoomNow];
        // With no permits left, a tip is shown and nothing changes.
        if (savePiao <= 0)
        {
            Debug.Log("不够");
            //建造不足：1、弹出提示  2、建议提示
            MainCommand.Send("TipsPanel_ShowTextTips", "许可证不足");
            return;
        }
        EffectToolFuc.effectToolInstance.DakaSet(7);

        // The local copy and the saved field are both decremented, so SetPiao writes the same
        // reduced value.
        savePiao--;
        Game_JsonWrite.gameSaveInstance.game_Status.cardBuild--;
        SetPiao(savePiao);


        // 1、存储的数据变化  2、判断建造
        saveNowCardCost++;
        bool upBool = JudeLevelRoomVic(levelRoomNow, saveNowCardCost, judgeLevelRoomCost);
        //当建造完成时
        if (upBool)
        {
            // Re-reads the level that RoomBuildSave stored, then NewRoomSaveTime stamps the room
            // just finished.
            levelRoomNow = Game_JsonWrite.gameSaveInstance.game_Status.roomLevel;   //重新获取值
            NewRoomSaveTime(levelRoomNow); //创建了新房间，存记录时间
        }

        //顺带更新度假村的数据
        JudgeBuildTimeMoney();
    }

    //判断建造胜利
    private bool JudeLevelRoomVic(int roomLeve, int nowCardCost, int judgeCostCard)
    {
        //1、房间移动标签||标签展示||间距改变 2、时间轴的控制 3、存储的数据存储
        //自动移动
        AutoMoveSolider(roomLeve);

        //建房：最大值以上卡包建造=真
        if (nowCardCost >= judgeCostCard)
        {
            // Spending starts again from zero on the next room.
            nowCardCost = 0;
            //去除时间显示+房间透明度增加
            RoomShowColorAph(roomLeve, 1f);

            //存取时间
            SetRoomOldTime(roomLeve);

            //小钱钱的判断
            if (roomLeve <= 12)
            {
                // Opens the unlock panel for the finished room before the level moves on.
                ShowBuild_New(roomLeve);
                roomLeve++;
                // Levels 1 to 12 move the slider to the next room; finishing room 12 gives level
                // 13, which hides the slider and button and saves level 13.
                if (roomLeve <= 12)
                {
                    //建造完一个房间
                    Vector3 tempV3 = roomBuildObjArr[roomLeve].transform.localPosition;
                    SetSoliderPos_RoomAct(tempV3, roomLeve);
                    Game_JsonWrite.gameSaveInstance.RoomBuildSave(roomLeve, nowCardCost);

                }
                else
                {
                    SetSliderShow(false);
                    buttoon_Build.SetActive(false);
                    //建造完最大房间
                    Game_JsonWrite.gameSaveInstance.RoomBuildSave(roomLeve, nowCardCost);
                    // Called with 13, the panel opens but returns before setting a name or icon.
                    ShowBuild_New(roomLeve);
                }
                
                return true;
            }
            else
            {
                // The level passed in is always within 0 to 12, so this branch runs only if a
                // larger level arrives.
                SetSliderShow(false);
                buttoon_Build.SetActive(false);
                //建造完最大房间
                Game_JsonWrite.gameSaveInstance.RoomBuildSave(roomLeve, nowCardCost);
                ShowBuild_New(roomLeve);
                _playerInfo.BuildLevel = roomLeve;
                return true;
            }
        }

        //不建：1.判断时间轴和当前房间的标记 2.设置时间轴
        AutoMoveSolider(roomLeve);
        // The first permit on a room shows it at half opacity and moves the slider above it; later
        // permits only update the count.
        if (nowCardCost == 1)
        {
            SetMaxSlider(roomBuildObjArr[roomLeve].transform.localPosition, roomLeve);
            roomBuildObjArr[roomLeve].SetActive(true);
            RoomShowColorAph(roomLeve, 0.5f);
        }
        SetLineNum(nowCardCost);
        // Saves the same level with the new count, for example level 1 with 3.
        Game_JsonWrite.gameSaveInstance.RoomBuildSave(roomLeve, nowCardCost);
        return false;
    }

    //创建新建筑时：1、记录时间 2、第一次钱钱动作
    private void SetRoomOldTime(int level)
    {
        // This timestamp is the start point for the six-hour coin wait in JudgeTime.
        Game_JsonWrite.gameSaveInstance.game_Status.roomStrArrTime[level] = ToolFunc.toolInstance.GetNowTimeStr();
    }

    //自动移动小人
    private void AutoMoveSolider(int roomLevel)
    {
        // Only x varies; y is zero, and the index must be 0 to 12 for the 13-entry table.
        Vector3 roomPosV3 = new Vector3(roomSoliderMovePos[roomLevel], 0);
        EffectToolFuc.effectToolInstance.StartMask(1);
        ToolFunc.toolInstance.ToTargetPoints(contentTrans, roomPosV3, 1, true);
    }

    //未建造完成：减弱未建造的颜色，增加标签
    private void RoomShowColorAph(int levelRoom, float ColorAph)
    {
        // At level 0 nothing is active yet, so the first room has to be turned on before it fades.
        if (levelRoom == 0)     //这里是可能的
        {
            roomBuildObjArr[0].SetActive(true);
        }
        Image roomImage = roomBuildObjArr[levelRoom].GetComponent<Image>();
        ToolFunc.toolInstance.ColorTo(roomImage, new Color(1, 1, 1, ColorAph), 0.3f);

    }

    //建造新时间轴时：1、设置时间关闭 2、小人orech的动作
    private void SetSoliderPos_RoomAct(Vector3 localPos, int LevelRoom)
    {

        // Hiding resets the slider until the next SetLineNum shows it again with a count.
        SetSliderShow(false);        //一开始关闭 ，游戏开始，时间轴活跃动作已经在starthand执行
        slider_Room.value = 0;              //为0
        SetMaxSlider(localPos, LevelRoom);  //重新设置时间轴的位置（在建筑物的上面）
    }

    //设置当前建筑，的标签的位置和滑动条最大值
    private void SetMaxSlider(Vector3 localPos, int LevelRoom)
    {

        // The beach lives outside the shared room parent, so its local position would not line up;
        // it uses a fixed spot instead.
        if (LevelRoom == 10)  //如果沙滩：忙右边
        {
            slider_Room.transform.parent.localPosition = new Vector3(1009f, 709f, 0);
        }
        else                           //如果非沙滩：忙标记物体（其他物体都在一个层级）
        {
            slider_Room.transform.parent.localPosition = localPos;
        }


        // The slider's range is this room's permit cost, so the value reads straight as permits
        // spent.
        slider_Room.maxValue = roomCardLevelNumArr[LevelRoom];
    }

    //设置版本的进度条
    private void SetLineNum(int value)
    {
        SetSliderShow(true);
        slider_Room.value = value;
        // Shows, for example, 建造中3/5 for three permits spent on room 1.
        lineText.text = "建造中" + value + "/" + slider_Room.maxValue;
    }

    //设置时间轴的显示
    private void SetSliderShow(bool showBool)
    {
        slider_Room.transform.parent.gameObject.SetActive(showBool);
    }

    //快捷入口的按钮入口动画
    public void ButtonTravle(bool open_bool)
    {
        //游玩场景的路灯显示
        int tempL = Game_JsonWrite.gameSaveInstance.game_Status.roomLevel;
        // Only built rooms are checked; rooms whose six hours have passed get their coin shown.
        for (int i = 0; i < tempL; i++)
        {
            if (JudgeTime(i) == true)
            {
                creatObjMoneyArr[i].SetActive(true);
            }
        }

        //面板的形式
        //进入时
        if (open_bool)
        {
            travelAllObjParent.SetActive(open_bool);
            // Opening activates the panel and scales it to 1 over 0.1 s; closing scales it to 0.8
            // over 0.2 s behind a mask.
            ToolFunc.toolInstance.ToTargetSocal(travelAllObjParent.transform,1,0.1f,true);
        }
        //退出时
        else
        {
            EffectToolFuc.effectToolInstance.StartMask(1);
            ToolFunc.toolInstance.ToTargetSocal(travelAllObjParent.transform, 0.8f, 0.2f,false);

        }
    }

    //判断游乐园钱钱的出现
    private void JudgeBuildTimeMoney()
    {
        int tempL = Game_JsonWrite.gameSaveInstance.game_Status.roomLevel;
        bool b;
        // For each built room: a saved coin flag restores a hidden coin, and otherwise the timer
        // decides.
        for (int i = 0; i < tempL; i++)
        {
            b = GetBoolBuildMoney(i);
            if (b == true)   //存储中为真
            {
                if (creatObjMoneyArr[i].activeInHierarchy == false)     //没动静时（关闭生成界面后）
                {
                    RoomCreatMoney(i, true);
                }
            }
            else
            {
                RoomCreatMoney(i, JudgeTime(i));
            }
        }
    }


    //得到建筑物的钱钱动画判断
    private bool GetBoolBuildMoney(int Num)
    {
        return Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool[Num];
    }

    //判断时间
    private bool JudgeTime(int tempOldTimeIndex)
    {

        string buildTimeStr = Game_JsonWrite.gameSaveInstance.game_Status.roomStrArrTime[tempOldTimeIndex];
        string nowTimeStr = ToolFunc.toolInstance.GetNowTimeStr();
        int timesSec = ToolFunc.toolInstance.JudgeTimeStrSec(nowTimeStr, buildTimeStr);

        // 21600 seconds is six hours since the timestamp. Reaching it sets the room's coin flag
        // and asks the bottom bar to show its red mark.
        if (timesSec >= 21600)
        {
            //更新钱钱动作的标签
            Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool[tempOldTimeIndex] = true;
            MainCommand.Send("DownBtnPanelMediator_TravelButtonRedTagImage", true);

            Debug.Log("判断度假村红点提示");
            return true;
        }
        return false;
    }

    //建造房间时，创建钞票
    private void RoomCreatMoney(int roomIndex, bool creatBool)
    {
        // False does nothing, so no coin is hidden here.
        if (creatBool)
        {
            //记录建筑物的钱钱状态
            Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool[roomIndex] = true;
            SetType(roomIndex);
            creatObjMoneyArr[roomIndex].SetActive(true);
            // This adds another listener on every call, alongside the one bound in Awake.
            creatObjMoneyArr[roomIndex].GetComponent<Button>().onClick.AddListener(() =>
            {
                MainCommand.Send("金币音效");
                MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);
            });

            // Saves at once so the coin flag survives a restart.
            SaveRoomCoin();
        }
    }

    //存储柜台钱钱的判断
    private void SaveRoomCoin()
    {
        Game_JsonWrite.gameSaveInstance.Save_Game();
    }

    //初始化点击获取金币事件
    public void Int_ButtonGetMoney(int index)
    {
        SetType(index);
        creatObjMoneyArr[index].GetComponent<Button>().onClick.AddListener(() =>
        {
            ButtonGetMoneyFunc(index);
        });//赚钱增加事件
        // Coins start hidden; JudgeBuildTimeMoney or ButtonTravle show them when due.
        creatObjMoneyArr[index].SetActive(false);//所有的都只能建一次
    }

    //按钮获取金币的功能
    public void ButtonGetMoneyFunc(int index)
    {
        // Clearing the flag and restamping the time starts a new six-hour wait for this room.
        SetSaveDateBoolChange(index, false);//存储记录变化
        creatObjMoneyArr[index].SetActive(false);

        //点击后建筑物：1.设置时间  2.金币增加动作（暂无注意判断次数）
        SetRoomOldTime(index);    //boolean的变化在外面就进行了，降低代码量
        EffectToolFuc.effectToolInstance.CoinAdd_Sec_Manage(1800);
    }
    //设置钱钱的类型
    private void SetType(int tempIndex)
    {
        //钱钱类型
        Image moneyImage = creatObjMoneyArr[tempIndex].GetComponent<Image>();
        // The random value from 1 to 11 is not used; the icon name is fixed.
        int type = GetTypeCreatMoney();
        SetImage(moneyImage, "大厅败家币图标");
    }

    //创建怪房间后的时间判断
    private int GetTypeCreatMoney()
    {
        return ToolFunc.toolInstance.RandomOneNumResult(1, 11);
    }

    //创建下一个房间
    private void NewRoomSaveTime(int indexRoom)
    {
        // After completion the saved level points at the next room, so one is subtracted to stamp
        // the room just finished.
        indexRoom--;
        SetRoomOldTime(indexRoom);
    }

    //加载图片资源
    private void SetImage(Image tempimage, string str)
    {
        // Loads the texture bundle and logs progress or errors; the loaded object is not applied
        // to the image.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", (AssetRequestAsync ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 " + str + " url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    GameObject loadedObj = ar.Get<GameObject>(str);
                }
                else
                {
                    Debug.LogError("加载  " + str + " 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }


    //这些玩家的存储数据，得外部方法操作。为防止bug的产生，要先在外部调用，内部再判断进行改变
    #region 钱钱动作：数据改变
    //正在建造过程的钱钱数据变化
    private void SetSaveDateBoolChange(int index_Temp, bool savebool)
    {
        // The coin flag for a room, written directly into the save.
        Game_JsonWrite.gameSaveInstance.game_Status.roomCoinBool[index_Temp] = savebool;
    }
    #endregion

    #region 房间操作：UI界面的功能实现：开启建筑/升级建筑
    // 按钮开启
    private void Int_Set_OpenBuild()
    {
        // Wires the unlock panel's two buttons once at startup.
        openVidoeButton.onClick.AddListener(VideoOpen_ButtonBuild);
        openCloseButton.onClick.AddListener(CloseOpen_ButtonBuild);
    }

    // 显示UI-建筑的UI
    public void ShowBuild_New(int typeNumRoom)
    {
        // The panel opens even for index 13, which then returns without content.
        ShowUIBuildOpen_parent(true);

        if (typeNumRoom > 12)
        {
            return;
        }
        openRoomText.text = strNameArr[typeNumRoom];
        // Icons are numbered from 1, so room 0 loads travel1 and room 12 loads travel13.
        int tempNum = typeNumRoom + 1;
        string spriteStr = "travel" + tempNum;
        EffectToolFuc.effectToolInstance.LoadSprite(spriteStr, (s) =>
        {
            roomLogoImage.sprite = s;
            roomLogoImage.SetNativeSize();
        });
    }

    // 关闭
    public void CloseOpen_ButtonBuild()
    {
        ShowUIBuildOpen_parent(false);
    }

    // 视频
    public void VideoOpen_ButtonBuild()
    {
        ADSData adsData = new ADSData();
        adsData.ads_type = "视频";
        adsData.ads_position_type = "度假村"; 
        adsData.ads_position = "新建筑"; 
        // Runs only when the video completes and sends ExpandPanel_AllAdd with 3.
        adsData.ads_completedAction = () =>
          {
              print("领取建筑解锁奖励");
              MainCommand.Send("ExpandPanel_AllAdd", 3);
          };
        // Reports the ad button click with the same three fields before requesting playback.
        JuLiangSDK.gt_ad_button_click(adsData.ads_type, adsData.ads_position_type, adsData.ads_position);
        MainCommand.Send("ADS_PlayVideo", adsData);

        CloseOpen_ButtonBuild();
        ShowUIBuildOpen_parent(false);
    }
    public void VideoOBuildFuncReal()
    {
        // Sends the player's current HeiKaNumber plus 5 to the SUP panel, then closes the unlock
        // panel.
        MainCommand.Send("SUPPanel_SetHeiKaNum", _playerInfo.HeiKaNumber + 5);
        ShowUIBuildOpen_parent(false);
    }

    // 显示父节点
    void ShowUIBuildOpen_parent(bool tempOpenBool)
    {
        ui_TravelShopEffect.SetActive(tempOpenBool);
        // Moving it to last sibling draws the panel above the other UI under the same parent.
        ui_TravelShopEffect.transform.SetAsLastSibling();
    }
    #endregion


    // 玩家信息
    private void updataData(object playerInfo) {
        _playerInfo = playerInfo as PlayerInfo;
        // Keeps the player data's build level in step with the saved room level.
        _playerInfo.BuildLevel = Game_JsonWrite.gameSaveInstance.game_Status.roomLevel;
    }
}
