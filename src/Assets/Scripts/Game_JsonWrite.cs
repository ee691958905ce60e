/*
 * Keeps the player's progress in one Game_Status object and mirrors it to a single-line JSON file
 * under Application.persistentDataPath. On Start it fills in defaults, then reads the file,
 * writing those defaults first when the file is missing or its first line is blank. The loaded
 * totals go to the UITimeManage on the same GameObject, and unlocked button states go to the
 * button objects held by EffectToolFuc. Each Save method changes part of game_Status and rewrites
 * the whole file; pausing or quitting first copies the UI time totals back.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 游戏存盘信息状态管理：用于理解管理游戏状态数据的管理代码
/// </summary>
[Serializable]
public class Game_Status
{
    ////最后一次操作的时间
    public string savelastTimeStr;
    //双倍时间存储
    public int saveDoubleTimeSec;//双击获得倍数时间总计能量
    //消耗时间总计：能量总计时间
    public int saveConsumeTimeSec;//能量总计时间
    /// <summary>
    /// Neither SetGameFirstNuM nor LoadStageInfoToGame touches this field; it reaches disk only as
    /// part of the whole-object JSON write.
    /// </summary>
    public int saveHaitianCdTime;//--------指示棋子   关卡场景

    //---------   建造场景
    public int roomLevel;//进度场景--------建造场景
    public int roomNowCardNum;//当前建造进度数--------建造场景
    /// <summary>
    /// Start allocates 13 slots, and both the loading loop and SetGameFirstNuM index exactly 13.
    /// </summary>
    public string[] roomStrArrTime;//建造场景--------建造场景：记录有一个时间，每个房间建造结束的时间
    public int cardBuild = 1; //到达 时的图片
    public bool[] roomCoinBool;//金币领取状态--------建造场景

    /// <summary>
    /// These three arrays hold 4 entries each, and an index here is also used as an index into the
    /// button object array when loading.
    /// </summary>
    public bool[] guidianceBoolArr = new bool[4];  //关卡场景：游戏引导
    public bool[] buttonEffectArr = new bool[4];//关卡场景：展示了小游戏按钮
    public bool[] buttonAlphaArr = new bool[4];   //关卡场景：解锁了小游戏按钮
}
public class Game_JsonWrite : MonoBehaviour    //游戏存盘级 全局 信息：保存游戏的数据挂脚本：关卡场景
{
    /// <summary>
    /// 存盘数据读取
    /// </summary>
    public static Game_JsonWrite gameSaveInstance;  //当前脚本实例
    public Game_Status game_Status;     //游戏状态
    private string savePath;  //存储存档使用的路径
    private UITimeManage timeUIGameManage;   //时间UI脚本
     private bool firstGameOpen = true;     //游戏刚打开：用于判断游戏时间巡逻
  
    private void Awake()
    {
        // Set in Awake so other scripts can reach the instance from their own Start; if several
        // instances exist, the last one to wake wins.
        gameSaveInstance = this;
    }

    private void Start()
    {
        //0初始化
        savePath = Application.persistentDataPath + "/GameFile.json";    //ios存储路径
        // Replaces any Game_Status values set in the Inspector, so defaults come only from
        // SetGameFirstNuM or from the file.
        game_Status = new Game_Status();    //游戏状态实例化
        game_Status.roomStrArrTime = new string[13];   // 游戏状态       room场景时间数组
        game_Status.roomCoinBool = new bool[13];   ////游戏状态：room场景bool数组
        // UITimeManage must sit on this same GameObject; otherwise this is null and every later
        // access to the time totals throws.
        timeUIGameManage = gameObject.GetComponent<UITimeManage>();    //获取时间UI脚本
        //1初始化存储
        SaveInitialize();   //初始化时err///////////用于排除一些出现时的报错问题（玩家正常游戏可无影响）
        ////2载入读取的 存盘文件 到游戏中
        Load_Game();
    }

    /// <summary>
    /// 退出游戏：尽量保证游戏退出后，所有实时存储都能保存之前数据
    /// </summary>
    private void OnApplicationQuit()
    {
        //记录当前的游戏数值
        SaveUItimeAll();
    }
    /// <summary>
    /// 保存所有的时间UI游戏状态存储
    /// </summary>
    private void SaveUItimeAll()
    {
        // Pulls the live totals from the UI manager before stamping the time, so the file matches
        // what the player last saw.
        game_Status.saveDoubleTimeSec = timeUIGameManage.totalDoubleTime;
        game_Status.saveConsumeTimeSec = timeUIGameManage.totalConsumeTime;
        SaveTimeLastNum();
        Save_Game();
    }

    private void OnApplicationPause(bool pause)
    {
      
        if (pause)
        {
            //记录当前的游戏数值
            SaveUItimeAll();
        }
        else
        {
            // The first resume notification is skipped, because Start has already run
            // TimeUnderLine through loading; only later resumes recalculate the elapsed time.
            if (firstGameOpen)
                firstGameOpen = false;
            else
                TimeUnderLine();    //索引
        }
    }
    public void Load_Game()
    {
        Game_Status loadedStatus = LoadJsonFormIosFile();    //读取存储到文件游戏进度信息
        // On a null result (failed parse or empty line) the defaults from SetGameFirstNuM stay in
        // place.
        if (loadedStatus != null)
            game_Status = loadedStatus;

        //载入游戏进度信息
        LoadStageInfoToGame(game_Status);
    }
    /// <summary>
    /// When called from Load_Game, the argument is game_Status itself, so the copies leave values
    /// unchanged and the effective work is pushing values into the time UI and the buttons.
    /// </summary>
    public void LoadStageInfoToGame(Game_Status playerStarte)       //调用载入游戏存储进度 信息
    {
        //比分------读取，返回时间，状态------读取
        game_Status.savelastTimeStr = playerStarte.savelastTimeStr;    //游戏状态===最后一次操作时间
        //双倍时间存储
        timeUIGameManage.totalDoubleTime = game_Status.saveDoubleTimeSec = playerStarte.saveDoubleTimeSec;   //游戏状态===双击时获得倍数时间能量
        //消耗时间总计
        timeUIGameManage.totalConsumeTime = game_Status.saveConsumeTimeSec = playerStarte.saveConsumeTimeSec;//游戏状态===扣除时间总计能量
        // Runs after both totals are pushed into the UI manager, so its recalculation starts from
        // the loaded values.
        TimeUnderLine();
        game_Status.roomLevel = playerStarte.roomLevel;     //游戏状态===建造场景====场景级数
        game_Status.roomNowCardNum = playerStarte.roomNowCardNum;     //游戏状态===建造场景====存储当前建造的序号
        game_Status.cardBuild = playerStarte.cardBuild;    //场景切换时候的图片序号
        // The argument's two room arrays must hold at least 13 entries, or this loop throws.
        for (int i = 0; i < 13; i++)
        {
            game_Status.roomStrArrTime[i] = playerStarte.roomStrArrTime[i];    //游戏状态===建造场景====场景时间数据中的时间：时间恢复
            game_Status.roomCoinBool[i] = playerStarte.roomCoinBool[i];   //游戏状态===建造场景====场景金币状态
        }
        //游戏引导
        for (int i = 0; i < playerStarte.guidianceBoolArr.Length; i++)
        {
            game_Status.guidianceBoolArr[i] = playerStarte.guidianceBoolArr[i];    //游戏状态===游戏关卡场景====游戏引导解锁
        }
        //平衡 是否解锁
        if (game_Status.guidianceBoolArr[0] == true && game_Status.guidianceBoolArr[1] != true)
        {
            game_Status.guidianceBoolArr[1] = true;    //一些引导状态，自动变化
        }

        //按钮的颜色过渡与放大效果
        //数组加载
        for (int i = 0; i < playerStarte.buttonEffectArr.Length; i++)
        {
            game_Status.buttonEffectArr[i] = playerStarte.buttonEffectArr[i];     //游戏状态=========关卡场景====小游戏按钮展示
            // A shown button has its placeholder hidden, turns white and plays its open effect
            // once during loading.
            if (game_Status.buttonEffectArr[i] == true)   //判断
            {
                //解锁游戏小按钮功能：载入存档时执行一次
                EffectToolFuc.effectToolInstance.objUnlockFuc.SetUnOpenButtonObjFalse(i);//在数组获取指定小按钮
                //奖勋转换为白色
                EffectToolFuc.effectToolInstance.objUnlockFuc.funcButtonObjArr[i].GetComponent<Image>().color = Color.white;
                EffectToolFuc.effectToolInstance.objUnlockFuc.OpenEffect(i);
            }
            game_Status.buttonAlphaArr[i] = playerStarte.buttonAlphaArr[i];//游戏状态===游戏关卡场景====游戏按钮状态
            // An unlocked button additionally gets its Button component enabled, so it can be
            // pressed directly.
            if (game_Status.buttonAlphaArr[i] == true)
            {//判断
                //解锁游戏小按钮功能：载入存档时执行一次
                EffectToolFuc.effectToolInstance.objUnlockFuc.SetUnOpenButtonObjFalse(i);//在数组获取指定小按钮

                //开启按钮：可直接进入
                EffectToolFuc.effectToolInstance.objUnlockFuc.funcButtonObjArr[i].GetComponent<Button>().enabled = true;

                EffectToolFuc.effectToolInstance.objUnlockFuc.funcButtonObjArr[i].GetComponent<Image>().color = Color.white;
            }
        }

    }
    /// <summary>
    /// 存储时间   作用
    /// </summary>
    public void SaveTimeLastNum()
    {
        // Stored as local time in the current culture's default DateTime format.
        game_Status.savelastTimeStr = System.DateTime.Now.ToString();
    }
    /// <summary>
    /// 存储双击时间
    /// </summary>
    public void DoubleTimeSave()
    {
        game_Status.saveDoubleTimeSec = timeUIGameManage.totalDoubleTime;
        SaveTimeLastNum();
        Save_Game();
    }
    /// <summary>
    /// 存储消耗时间
    /// </summary>
    public void ConsumeTimeSave()
    {
        game_Status.saveConsumeTimeSec = timeUIGameManage.totalConsumeTime;
        SaveTimeLastNum();
        Save_Game();
    }
    /// <summary>
    /// 增加存储房屋进度
    /// </summary>
    public void RoomBuildSave(int levelRoom, int buildStageCardNow)
    {
        //layer 层数 ：第几层 (room本身的变量)－－－－'存储数据
        game_Status.roomLevel = levelRoom;
        // Only the level and card number are written here; cardBuild is saved only when some other
        // call writes the file.
        game_Status.roomNowCardNum = buildStageCardNow;
        Save_Game();
    }
    /// <summary>
    /// 存储按钮是否解锁
    /// </summary>
    /// <param name="typeNum"></param>
    public void SaveEffectScaleBool(int typeNum, bool tempBool)   //按钮开启或关闭动画语句
    {
        // typeNum must be 0 to 3, the length of buttonEffectArr, or this throws.
        game_Status.buttonEffectArr[typeNum] = tempBool;    //游戏
        Save_Game();
    }
    /// <summary>
    /// 按钮不再透明
    /// </summary>
    /// <param name="typeNum"></param>
    public void SaveButtonAlphaEffect(int typeNum)
    {
        // This method can only set the flag; nothing here clears it again.
        game_Status.buttonAlphaArr[typeNum] = true;
        Save_Game();
    }
    /// <summary>
    /// JsonUtility.ToJson without pretty printing yields one line, which is what lets the loader
    /// read the whole object with a single ReadLine.
    /// </summary>
    public void Save_Game()
    {
        //把游戏对象转换成json格式的字符串
        var json = JsonUtility.ToJson(game_Status);
        //Application.persistentDataPath 相当很靠近根目录，在这里面创建文件
        string path = savePath;     //存储进度------json字符串
        //把json字符串写入到文件
        File.WriteAllText(path, json, Encoding.UTF8);
    }
    /// <summary>
    /// 游戏存储初始值：用于初始化游戏的存盘信息，游戏内没有读取到存盘码的时候，生成存盘文件使用，一般不使用
    /// </summary>
    public void SaveInitialize()
    {
        //游戏存储初始值：归1值
        SetGameFirstNuM();
    }
    /// <summary>
    /// 给存档增加 重置时间String
    /// </summary>
    private void SetGameFirstNuM()
    {
        //1：时间的存储
        game_Status.savelastTimeStr = System.DateTime.Now.ToString();     //游戏状态=====最后一次操作------时间初始化
        // The totals start at zero, and Load_Game then pushes them into the UI manager if no saved
        // file replaces them.
        game_Status.saveDoubleTimeSec = 0;     //游戏状态=====双倍时间点击【0】------时间初始化
        game_Status.saveConsumeTimeSec = 0;    //游戏状态=====消耗时间点击【0】-------时间初始化
        //2建造房屋进度归零
        game_Status.roomLevel = 0;     //游戏状态====建造场景====场景级数【0】
        game_Status.roomNowCardNum = 0;     //游戏状态=====建造场景====建造进度【0】
        game_Status.cardBuild = 1;     //游戏状态=====建造场景====建造图片【1】
        for (int i = 0; i < 13; i++)
        {
            // Each of the 13 room time slots gets the string returned by GetNowTimeStr.
            game_Status.roomStrArrTime[i] = ToolFunc.toolInstance.GetNowTimeStr();      //游戏状态=====建造场景====时间数组中时间【获取现在】
            game_Status.roomCoinBool[i] = false;      //游戏状态=====建造场景====时间数组中状态
        }
    }
    public Game_Status LoadJsonFormIosFile()
    {
        StreamReader sr;
        // For a missing file, the current in-memory state (normally the defaults) is written
        // first, so the open below always finds a file.
        if (File.Exists(savePath))
        {
            sr = File.OpenText(savePath);    //文本中有json数据
        }
        else
        {
            //当玩家第一次打开游戏，初始化存档时防止出bug       
            Save_Game();
            sr = File.OpenText(savePath);
        }
        string str = sr.ReadLine();   //读到的内容返回给str，里面包含了读到的内容
        // Only null or a single space triggers a rewrite; an empty line falls through to the
        // length test below and yields null.
        if (str == null || str == " ")   //插个小插曲，存档文件被删除了，检索不到内容
        {
            Debug.Log("str==空");
            sr.Close();
            sr.Dispose();
            Save_Game();    //调用保存存档的方法
            sr = File.OpenText(savePath);
            str = sr.ReadLine();   //读到的内容返回给str，里面包含了读到的内容
        }
        sr.Close();
        sr.Dispose();
        // A parse exception is logged and also ends in null, leaving Load_Game on the defaults.
        if (str.Length > 0)
            try
            {
                return JsonUtility.FromJson<Game_Status>(str);
            }
            catch (Exception)
            {
                Debug.LogError("json解析失败！");
            }
        return null;
    }
    private string GetMinute(double time)
    {
        // The cast applies before the division, so this is integer division: 125.5 gives 2,
        // formatted as "02:". Minutes are not capped, so 3600 gives "60:".
        int minute = (int)time / 60;
        string mintueStr;
        if (minute < 10)
            mintueStr = "0" + minute + ":";
        else
            mintueStr = minute + ":";
        return mintueStr;
    }
    private string GetSeceond(double time)
    {
        // 125.5 gives 125 % 60 = 5, formatted as "05:".
        int seceond = (int)time % 60;
        string seceondStr;
        if (seceond < 10)
            seceondStr = "0" + seceond + ":";
        else
            seceondStr = seceond + ":";
        return seceondStr;
    }
    private string GetMillisecond(double time)
    {
        // Takes hundredths from the fractional part: 125.5 gives 0.5 * 100 = 50, so
        // ShowTimeStr(125.5) is "02:05:50".
        int millisencond = (int)((time - (int)time) * 100);
        string millisencondStr;
        if (millisencond < 10)
            millisencondStr = "0" + millisencond;
        else
            millisencondStr = millisencond.ToString();
        return millisencondStr;
    }
    string ShowTimeStr(double time)
    {
        string tStr = GetMinute(time) + GetSeceond(time) + GetMillisecond(time);
        return tStr;
    }
    /// <summary>
    /// 用于读取存盘后的时间，与现在时间对比，来增加UI的游戏数值
    /// </summary>
    public void TimeUnderLine()
    {
        // Runs at load and on later resumes; the comparison of the saved time with the current
        // time happens inside UITimeManage.
        timeUIGameManage.IntUITimeNumAll();
    }
}
