/*
 * Keeps one PlayerInfo object in memory, fills it at startup from PlayerPrefs and from CSV text
 * assets, writes it back to PlayerPrefs on save, and applies gameplay actions to it.
 * InitPlayInfoData reads the base values at once, then starts CSV parsing on Loom worker threads
 * and two sprite loads, counting each pending job in InitTaskCount. The wait method checks that
 * counter once per frame; when it reaches zero, wait restores the saved per-shop values, and one
 * step later it runs the completion callback. The action methods change shop levels or buffers,
 * rebuild a shop's gain, cycle time and earnings through setShopValues, and re-sum the player's
 * earnings over unlocked shops. Many of them defer calculationUpgradeTimes to the next frame, so
 * each shop's upgrade count and cost follow the new money and level.
 */
using valsano;
using valsano.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

public class PlayInfoDataManager
{
    /// <summary>
    /// The single PlayerInfo instance that every method here reads and changes. The PlayerInfo
    /// property returns this same reference, so callers see the live object and can change its
    /// members directly.
    /// </summary>
    private PlayerInfo _playerInfo = new PlayerInfo();

    public PlayerInfo PlayerInfo
    {
        get
        {
            return _playerInfo;
        }
    }

    /// <summary>
    /// Every read and write of initTaskCount through the InitTaskCount property takes this lock.
    /// The counter is changed both in code scheduled with NextFrameRunAction and in callbacks
    /// dispatched back from Loom worker threads.
    /// </summary>
    private object _initTaskCount_lock_obj = new object();
    /// <summary>
    /// 初始化任务数量
    /// </summary>
    private int InitTaskCount
    {
        get
        {
            lock (_initTaskCount_lock_obj)
            {
                return initTaskCount;
            }
        }
        set
        {
            lock (_initTaskCount_lock_obj)
            {
                initTaskCount = value;
            }
        }
    }

    /// <summary>
    /// Seconds from the start of InitPlayInfoData until wait sees the counter at -1. It is assigned
    /// once per initialisation and is only meaningful after the completion callback has been
    /// scheduled.
    /// </summary>
    public double AppInitDataDurtion;
    private UnityEngine.UI.Text TextLog;
    /// <summary>
    /// Fetched from Main.Instance's GameObject in InitPlayInfoData. Until then it and TextLog are
    /// null, so any method that reports progress needs InitPlayInfoData to have run first.
    /// </summary>
    public Loading Loading;
    /// <summary>
    /// Counter behind InitTaskCount. A positive value is the number of startup jobs still running,
    /// 0 means they have all finished, -2 marks the per-shop PlayerPrefs restore as started, and -1
    /// (reached by the increment at the end of that restore) means initialisation is complete.
    /// </summary>
    private int initTaskCount;
    /// <summary>
    /// The loading bar receives ProgressCount / ProgressMax / 2, so the value stays below one half.
    /// For example, after three finished jobs 3 / 14 / 2 gives about 0.107, and the final step
    /// gives 14 / 15 / 2, about 0.467.
    /// </summary>
    private float ProgressCount;
    private float ProgressMax;

    /// <summary>
    /// 初始化存档数据。
    /// 从PlayerPrefs本地读取存档，
    /// 并加载剩余初始化数据。
    /// </summary>
    /// <param name="completeAction"></param>
    public void InitPlayInfoData(Action completeAction)
    {
        //读取教程相关数据
        var tutorialStr = "新手教程-";
        // Each tutorial flag is stored as an int under the prefix plus the tutorial number. A
        // missing key reads as 0 and gives false, and any nonzero value gives true. Number 7 is
        // neither read here nor written by SavePlayInfoData.
        _playerInfo.Tutorial_1_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 1, 0) == 0 ? false : true;
        _playerInfo.Tutorial_2_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 2, 0) == 0 ? false : true;
        _playerInfo.Tutorial_3_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 3, 0) == 0 ? false : true;
        _playerInfo.Tutorial_4_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 4, 0) == 0 ? false : true;
        _playerInfo.Tutorial_5_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 5, 0) == 0 ? false : true;
        _playerInfo.Tutorial_6_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 6, 0) == 0 ? false : true;
        _playerInfo.Tutorial_8_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 8, 0) == 0 ? false : true;
        _playerInfo.Tutorial_9_IsCompleted = UnityEngine.PlayerPrefs.GetInt(tutorialStr + 9, 0) == 0 ? false : true;
        // The tutorial index is stored as a plain int and defaults to 0 when no save exists.
        _playerInfo.Tutorial_index = UnityEngine.PlayerPrefs.GetInt(tutorialStr + "index", 0);
        // The tutorial data list is loaded only while at least one of the eight flags is still
        // false. Once every tutorial is complete, TutorialDataList keeps whatever value PlayerInfo
        // gives it.
        if (!_playerInfo.Tutorial_3_IsCompleted || !_playerInfo.Tutorial_4_IsCompleted || !_playerInfo.Tutorial_2_IsCompleted || !_playerInfo.Tutorial_1_IsCompleted || !_playerInfo.Tutorial_5_IsCompleted || !_playerInfo.Tutorial_6_IsCompleted || !_playerInfo.Tutorial_8_IsCompleted || !_playerInfo.Tutorial_9_IsCompleted)
        {
            TutorialPanelDataManager m = new TutorialPanelDataManager();
            _playerInfo.TutorialDataList = m.LoadXml(null);
        }
        // Captured before the synchronous work starts, so AppInitDataDurtion also covers
        // initBaseData and the setup of the table loads.
        DateTime now = DateTime.Now;
        ProgressMax = 14f;
        // Requires a Loading component on the same GameObject as Main.Instance. Its LogText is
        // used below as an on-screen log of each initialisation step.
        Loading = Main.Instance.gameObject.GetComponent<Loading>();
        TextLog = Loading.LogText;
        TextLog.text = "初始化中, 1 初始化基础数据: InitTaskCount = " + InitTaskCount;
        // initBaseData runs on this thread before any shop data exists. Nothing in it depends on
        // the CSV tables.
        initBaseData();
       
        TextLog.text = "初始化中, 2 执行 initPlayInfoShopData()";
        // Increments the counter for every asynchronous job before scheduling that job. The
        // counter is therefore already positive when wait first checks it on the next frame.
        initPlayInfoShopData();
      
        //wait
        wait(now, completeAction);

        // The value and multiple are stored as two strings, with defaults "160" and "8". They are
        // parsed in the current culture, which matches the culture-free ToString used when saving.
        // HaitianPanel_Result divides by 250 times this value.
        _playerInfo.AfterPartyEarningsPerSecondWithoutInverst = new valsano.Core.LargeValue(double.Parse(UnityEngine.PlayerPrefs.GetString("AfterPartyEarningsPerSecondWithoutInverstValue", "160")), long.Parse(UnityEngine.PlayerPrefs.GetString("AfterPartyEarningsPerSecondWithoutInverstMultiple", "8")));

        UnityEngine.Debug.Log("等待任务线程结束..");

        // This red point counter is not read from PlayerPrefs, so it starts at zero on every
        // launch.
        _playerInfo.BaijiaTianTuanButtonRedPointTimes = 0;
    }

    private void wait(DateTime now, Action action)
    {
        // Each check is a fresh next-frame callback. Calling wait again re-schedules it rather
        // than recursing on the stack, so checking continues one frame at a time until the -1
        // state is seen.
        Main.Instance.NextFrameRunAction(() =>
        {
            // Zero means the shop table, the invest table, the road table, every shop's level
            // table and both head sprites have finished. Only then is it safe to restore per-shop
            // saved values, because those read LevelDataDic.
            if (InitTaskCount == 0)
            {
                // -2 is set before the restore, whose own InitTaskCount++ moves the counter to -1.
                // Without that increment the counter would stay at -2, and the else branch would
                // keep checking every frame forever.
                InitTaskCount = -2;
                TextLog.text = "初始化中, 5 执行 initCurrentShopDataDicByPlayerPrefs(): InitTaskCount = " + InitTaskCount;
                UnityEngine.Debug.Log(TextLog.text);
                ProgressCount = 13f;
                // 13 / 14 / 2 gives about 0.464 on the loading bar.
                Loading.SetLoadProgress(ProgressCount / ProgressMax / 2f);
                initCurrentShopDataDicByPlayerPrefs();
                wait(now, action);
            }
            else if (InitTaskCount == -1)
            {
                // TotalSeconds of the elapsed TimeSpan, as a fractional number of seconds.
                AppInitDataDurtion = (DateTime.Now - now).TotalSeconds;
                UnityEngine.Debug.Log("所有初始化加载任务已经完成，耗时:" + AppInitDataDurtion + "秒");
                TextLog.text = "初始化中, 6 执行初始化完成: InitTaskCount = " + InitTaskCount + "\n所有初始化加载任务已经完成，耗时:" + AppInitDataDurtion + "秒";
                UnityEngine.Debug.Log(TextLog.text);

                ProgressCount = 14f;
                // The divisor is ProgressMax + 1 here, so the last value is 14 / 15 / 2, about
                // 0.467, and not 0.5.
                Loading.SetLoadProgress(ProgressCount / (ProgressMax + 1f) / 2f);
                // The callback is deferred one more frame. calculationUpgradeTimes was queued by
                // initCurrentShopDataDicByPlayerPrefs in an earlier frame, so it has already run
                // when the callback starts.
                Main.Instance.NextFrameRunAction(action);
            }
            else
            {
                // Covers both a positive count and the transient -2 state; in both cases the check
                // is repeated next frame.
                wait(now, action);
            }
        });
    }
    //初始化
    private void initLevl(ShopData shop, string path)
    {
        // Builds one shop's LevelDataDic from its level CSV. The text asset is loaded on the
        // calling thread, and only its string is handed to a Loom worker thread for parsing. The
        // counter and progress bar are updated back on the main thread, and each completed call
        // decrements the count that initPlayInfoShopData added for this shop.
        TextLog.text = "初始化" + shop.Name + "各等级花费表: InitTaskCount = " + InitTaskCount;
        UnityEngine.Debug.Log(TextLog.text);
        // If no asset exists at this path, re is null and reading text throws before the worker
        // starts, so the count for this shop is never decremented.
        UnityEngine.TextAsset re = (UnityEngine.TextAsset)UnityEngine.Resources.Load("Config/CSV/" + path);
        string res = re.text;
        Loom.StartSingleThread((ThreadStart)delegate
        {
            // Running total of upgrade costs. For rows costing 10, 20 and 30, MaxUpgradeCost
            // becomes 10, 30 and 60. calculationUpgradeTimes subtracts two of these totals to
            // price several levels at once: 60 - 10 = 50 covers the rows for the second and third
            // levels.
            valsano.Core.LargeValue MaxUpgradeCost = 0;
            var strs = res.Split('\n');
            foreach (string str in strs)
            {
                //做除错处理
                var datas = str.Split(',');
                // Every line is parsed, including the first one. A line with fewer than three
                // comma fields, such as the empty string after a final newline, is skipped, and
                // any fields after the third are ignored.
                if (datas.Length < 3)
                {
                    continue;
                }
                string lvStr = datas[0];
                string valueStr = datas[1];
                string multipleStr = datas[2];
                LevelData levl = new LevelData();
                levl.Level = int.Parse(lvStr);
                // Only the value field is parsed with the invariant culture. The level and
                // multiple fields use int.Parse and long.Parse with the current culture.
                double value = double.Parse(valueStr, CultureInfo.InvariantCulture);
                long multiple = long.Parse(multipleStr);
                levl.UpgradeCost = new valsano.Core.LargeValue(value, multiple);
                MaxUpgradeCost += levl.UpgradeCost;
                levl.MaxUpgradeCost = MaxUpgradeCost;
                // At this point shop.Level is still the 0 set while parsing the shop table, so
                // this takes level 0's cost. The saved level and cost are applied later in
                // initCurrentShopDataDicByPlayerPrefs.
                if (levl.Level == shop.Level)
                {
                    shop.UpgradeCost = levl.UpgradeCost;
                }
                // A repeated level number replaces the earlier row, but both rows were already
                // added into the running MaxUpgradeCost total.
                shop.LevelDataDic[levl.Level] = levl;
            }
            Loom.DispatchToMainThread((Frankfort.Threading.ThreadDispatchDelegate)delegate
            {
                // Runs on the main thread. This decrement balances the one increment made for this
                // shop when its level table was scheduled.
                InitTaskCount--;
                TextLog.text = "初始化" + shop.Name + "各等级花费表完成: InitTaskCount = " + InitTaskCount;
                UnityEngine.Debug.Log(TextLog.text);
                ProgressCount += 1f;
                Loading.SetLoadProgress(ProgressCount / ProgressMax / 2f);
            }, false, true);
        }, ThreadPriority.Normal, true);
    }

    //初始化商铺
    private void initPlayInfoShopData()
    {
        // True only after savePlayInfoShopData has stored "shopflg" as 1. On a first run the
        // issave block at the end of this method is skipped, and PlayerInfo keeps its defaults.
        bool issave = UnityEngine.PlayerPrefs.GetInt("shopflg", 0) == 0 ? false : true;
        // Incremented before the load is deferred, so the job is counted even though its work
        // starts a frame later.
        InitTaskCount++;
        TextLog.text = "初始化中, 初始化各店铺赚钱速度: InitTaskCount = " + InitTaskCount;
        UnityEngine.Debug.Log(TextLog.text);

        Main.Instance.NextFrameRunAction(() =>
        {
            // The asset load is deferred to the next frame, and the parse then moves to a worker
            // thread with the highest priority.
            UnityEngine.TextAsset re1 = (UnityEngine.TextAsset)UnityEngine.Resources.Load("Config/CSV/各店铺赚钱速度初始表");
            string res1 = re1.text;
            Loom.StartSingleThread((ThreadStart)delegate 
        {
            var strs = res1.Split('\n');
            PlayerInfo player = _playerInfo;
            // Starting at index 1 skips the header row. Only rows with exactly six fields become
            // shops.
            for (int i = 1; i < strs.Length; i++)
            {
                string str = strs[i];
                var datas = str.Split(',');
                //做除错处理
                if (datas.Length != 6)
                {
                    continue;
                }
                ShopData shop = new ShopData();
                string IDStr = datas[0];
                string NameStr = datas[1];
                string GainStr = datas[2];
                string GainMultipleStr = datas[3];
                string CycleTimeStr = datas[4];
                string LevelMoney = datas[5];
                shop.ID = int.Parse(IDStr);
                shop.Name = NameStr;
                shop.CycleTime = float.Parse(CycleTimeStr, CultureInfo.InvariantCulture);
                // DefaultCycleTime keeps the table value. setShopValues recomputes CycleTime from
                // it every time, dividing by the speed buffers.
                shop.DefaultCycleTime = shop.CycleTime;
                shop.Level = 0;
                double value = double.Parse(GainStr, CultureInfo.InvariantCulture);
                long multiple = long.Parse(GainMultipleStr);
                shop.Gain = new valsano.Core.LargeValue(value, multiple);
                shop.DefaultGain = new valsano.Core.LargeValue(value, multiple);
                // LevelMoney is the amount by which each gained level raises DefaultGain in
                // ShopUpgrade and ShopLevelChanged, multiplied by the number of levels.
                shop.LevelMoney = new valsano.Core.LargeValue(LevelMoney);
                // Every shop starts locked with level 0. The saved IsLock and Level values replace
                // these in initCurrentShopDataDicByPlayerPrefs.
                shop.IsLock = true;

                // Keyed by shop ID, so a repeated ID keeps only the last row. The worker writes
                // the dictionary, and the main-thread step that loops over it is dispatched only
                // after parsing finishes.
                player.CurrentShopDataDic[shop.ID] = shop;
            }

            Loom.DispatchToMainThread((Frankfort.Threading.ThreadDispatchDelegate)delegate
            {
                // One count is added per shop before this job's own decrement, which is queued
                // after the loop. The counter therefore cannot reach zero while any level table is
                // still pending. Each lambda captures its own kv, because a foreach variable is
                // fresh on every pass.
                foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in player.CurrentShopDataDic)
                {
                    InitTaskCount++;
                    TextLog.text = "加载" + kv.Value.Name + "各等级花费表: InitTaskCount = " + InitTaskCount;
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        // The level asset name is the shop's Name plus a fixed suffix, so every
                        // shop row needs a matching level CSV under Config/CSV.
                        initLevl(kv.Value, kv.Value.Name + "各等级花费表");
                    });
                }

                // Scheduled after all the per-shop loads, so the shop table is counted as finished
                // only once its follow-up jobs are registered.
                Main.Instance.NextFrameRunAction(() =>
                {
                    InitTaskCount--;
                    TextLog.text = "初始化中, 初始化各店铺赚钱速度完成: InitTaskCount = " + InitTaskCount;
                    UnityEngine.Debug.Log(TextLog.text);
                    ProgressCount += 1f;
                    Loading.SetLoadProgress(ProgressCount / ProgressMax / 2f);
                });
            }, false, true);
        }, ThreadPriority.Highest, true);
        });


        //初始化投资表
        InitTaskCount++;
        TextLog.text = "初始化中, 初始化投资表: InitTaskCount = " + InitTaskCount;
        UnityEngine.Debug.Log(TextLog.text);

        Main.Instance.NextFrameRunAction(() =>
        {
            UnityEngine.TextAsset re1 = (UnityEngine.TextAsset)UnityEngine.Resources.Load("Config/CSV/Invest");
            string res1 = re1.text;
            Loom.StartSingleThread((ThreadStart)delegate
            {
                PlayerInfo player = _playerInfo;
                // key grows only for accepted rows, so the IDs invest_id_0, invest_id_1 and so on
                // are contiguous over the valid rows, whatever other lines the file contains.
                int key = 0;
                int Shop_Num = 0;
                var strs = res1.Split('\n');
                for (int i = 1; i < strs.Length; i++)
                {
                    string str = strs[i];
                    var datas = str.Split(',');
                    //做除错处理
                    if (datas.Length != 6)
                    {
                        continue;
                    }
                    string CostStr = datas[0];
                    string CostLevel = datas[1];
                    // The investment's buffer comes from the fourth field, and its cost comes from
                    // the first field (value) and the second field (multiple).
                    string earningsStr = datas[3];
                    string returnRateStr = datas[4];
                    string bufferStr = datas[5];
                    string K = "invest_id_" + key++;
                    InverstData invers = new InverstData();
                    // Coin keeps the raw cost text, while CoinLargeValue is the parsed amount that
                    // inverst compares against BaiJiaMoney.
                    invers.Coin = CostStr;
                    invers.CoinLargeValue = new valsano.Core.LargeValue(double.Parse(CostStr, CultureInfo.InvariantCulture), long.Parse(CostLevel));
                    invers.buffer = int.Parse(earningsStr);
                    Shop_Num++;
                    // The target shop cycles from 1 to 11 in row order: row 1 goes to shop 1, row
                    // 11 to shop 11 and row 12 back to shop 1. inverst treats shop ID 11 as
                    // applying to every shop.
                    if (Shop_Num > 11)
                    {
                        Shop_Num = 1;
                    }
                    invers.ShopID = Shop_Num;
                    invers.ID = K;
                    player.InverstDataDic[invers.ID] = invers;
                }

                Loom.DispatchToMainThread((Frankfort.Threading.ThreadDispatchDelegate)delegate
                {
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        // The IDs are rebuilt from enumeration position rather than read from
                        // kv.Value.ID. They line up with the IDs given during parsing as long as
                        // the dictionary is enumerated in insertion order.
                        int key1 = 0;
                        foreach (System.Collections.Generic.KeyValuePair<string, InverstData> kv in _playerInfo.InverstDataDic)
                        {
                            var id = "invest_id_" + key1++;
                            // A missing key reads as 0, so on a first run no investment is marked
                            // as made.
                            kv.Value.IsInversted = UnityEngine.PlayerPrefs.GetInt(id + "IsInversted", 0) == 0 ? false : true;
                        }
                        InitTaskCount--;
                        TextLog.text = "初始化中, 初始化投资表完成: InitTaskCount = " + InitTaskCount;
                        UnityEngine.Debug.Log(TextLog.text);
                        ProgressCount += 1f;
                        Loading.SetLoadProgress(ProgressCount / ProgressMax / 2f);
                    });
                }, false, true);
            }, ThreadPriority.Highest, true);
        });

        //初始化败家之路表
        InitTaskCount++;
        TextLog.text = "初始化中, 初始化败家之路表: InitTaskCount = " + InitTaskCount;
        UnityEngine.Debug.Log(TextLog.text);

        Main.Instance.NextFrameRunAction(() =>
        {
            PlayerInfo player = _playerInfo;
            UnityEngine.TextAsset re1 = (UnityEngine.TextAsset)UnityEngine.Resources.Load("Config/CSV/BaijiaRoad");
            string res1 = re1.text;
            Loom.StartSingleThread((ThreadStart)delegate
            {
                // The list is built on the worker thread and then replaces PlayerInfo's list in a
                // single assignment.
                List<BaijiaRoadPanelData> list = new List<BaijiaRoadPanelData>();
                var strs = res1.Split('\n');
                for (int i = 1; i < strs.Length; i++)
                {
                    string str = strs[i];
                    var datas = str.Split(',');
                    //做除错处理
                    if (datas.Length != 6)
                    {
                        continue;
                    }
                    string IDStr = datas[0];
                    string NameStr = datas[1];
                    string InformationStr = datas[2];
                    string ValueStr = datas[3];

                    BaijiaRoadPanelData info = new BaijiaRoadPanelData();
                    info.ID = int.Parse(IDStr);
                    info.Information = InformationStr;
                    info.Name = NameStr;
                    // Only the value field is parsed with the invariant culture. The ID uses
                    // int.Parse, and the name and description are kept as text.
                    info.Value = double.Parse(ValueStr, CultureInfo.InvariantCulture);

                    list.Add(info);
                }
                player.BaijiaRoadPanelDataList = list;

                Loom.DispatchToMainThread((Frankfort.Threading.ThreadDispatchDelegate)delegate
                {
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        var baijiarood = "败家之路-";
                        _playerInfo.BaijiaRoadPanelDataList.ForEach((item) =>
                        {
                            // The save key is the prefix plus the row's ID and Name, the same key
                            // SavePlayInfoData writes. Renaming a row in the CSV therefore loses
                            // its saved claim state.
                            item.IsGet = UnityEngine.PlayerPrefs.GetInt(baijiarood + item.ID + item.Name, 0) == 0 ? false : true;
                        });
                        InitTaskCount--;
                        TextLog.text = "初始化中, 初始化败家之路表完成: InitTaskCount = " + InitTaskCount;
                        UnityEngine.Debug.Log(TextLog.text);
                        ProgressCount += 1f;
                        Loading.SetLoadProgress(ProgressCount / ProgressMax / 2f);

                    });
                }, false, true);

            }, ThreadPriority.Highest, true);
        });
        //初始化头像相关
        _playerInfo.HeadImageIndex = UnityEngine.PlayerPrefs.GetInt("headImageIndex", 0);
        // Counted before the asynchronous request starts. The callback decrements the count when
        // the request reports done.
        InitTaskCount++;
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", delegate (RenreVo.core.AssetManagement.AssetRequestAsync ar)
        {
            // The callback may also be invoked while the request is still running; that case only
            // logs the URL.
            if (!ar.isDone)
            {
                UnityEngine.Debug.Log("正在加载 人物头像1 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                // Both success and error decrement the counter, so a failed sprite does not stop
                // initialisation; HeadSpriteList then holds one sprite fewer.
                if (string.IsNullOrEmpty(ar.Error))
                {
                    var headImage1 = ar.Get<UnityEngine.Sprite>("人物头像1");
                    // Sprites are appended in the order their callbacks complete, which sets their
                    // positions in HeadSpriteList.
                    _playerInfo.HeadSpriteList.Add(headImage1);
                    InitTaskCount--;
                }
                else
                {
                    UnityEngine.Debug.LogError("加载 人物头像1 失败：" + ar.Error + " url: " + ar.URL);
                    InitTaskCount--;
                }
            }
        });



        InitTaskCount++;
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", delegate (RenreVo.core.AssetManagement.AssetRequestAsync ar)
        {
            if (!ar.isDone)
            {
                UnityEngine.Debug.Log("正在加载 人物头像2 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    var headImage2 = ar.Get<UnityEngine.Sprite>("人物头像2");
                    _playerInfo.HeadSpriteList.Add(headImage2);
                    InitTaskCount--;
                }
                else
                {
                    UnityEngine.Debug.LogError("加载 人物头像2 失败：" + ar.Error + " url: " + ar.URL);
                    InitTaskCount--;
                }
            }
        });

        //运行期间会有新玩家的情况，所以如果没存过的要排除掉
        if (issave == true)
        {
            // Each read below uses the current in-memory value as its default, so a key missing
            // from an older save keeps PlayerInfo's initial value.
            _playerInfo.UpgradeStep = UnityEngine.PlayerPrefs.GetInt("UpgradeStep", 1);
            _playerInfo.UpgradeTimes = UnityEngine.PlayerPrefs.GetInt("UpgradeTimes", 1);
            // A new TargetBuffer is filled and then assigned as a whole. Its level defaults to the
            // current player TargetBuffer.Level, and its profit and speed default to the new
            // object's own values.
            TargetBuffer target = new TargetBuffer();
            target.Level = UnityEngine.PlayerPrefs.GetInt("TargetBuffer_Level", _playerInfo.TargetBuffer.Level);
            target.Profit = getLargValuePlayerPrefs("TargetBuffer_Profit", target.Profit);
            target.Speed = getLargValuePlayerPrefs("TargetBuffer_Speed", target.Speed);
            _playerInfo.TargetBuffer = target;
            _playerInfo.SUPTimes = UnityEngine.PlayerPrefs.GetInt("SUPTimes", _playerInfo.SUPTimes);
            _playerInfo.DoubleSpeedTimes = UnityEngine.PlayerPrefs.GetInt("DoubleSpeedTimes", _playerInfo.DoubleSpeedTimes);
            _playerInfo.OffMoneyTimes = UnityEngine.PlayerPrefs.GetInt("OffMoneyTimes", _playerInfo.OffMoneyTimes);
            _playerInfo.BuildTimes = UnityEngine.PlayerPrefs.GetInt("BuildTimes", _playerInfo.BuildTimes);
            _playerInfo.InverstTimes = UnityEngine.PlayerPrefs.GetInt("InverstTimes", _playerInfo.InverstTimes);
            _playerInfo.LicenseNumber = UnityEngine.PlayerPrefs.GetInt("LicenseNumber", _playerInfo.LicenseNumber);
            _playerInfo.MaxLevel = UnityEngine.PlayerPrefs.GetInt("MaxLevel", _playerInfo.MaxLevel);
            _playerInfo.AllLevelSum = UnityEngine.PlayerPrefs.GetInt("AllLevelSum", _playerInfo.AllLevelSum);
            _playerInfo.LookADSVideoTimesSum = UnityEngine.PlayerPrefs.GetInt("LookADSVideoTimesSum", _playerInfo.LookADSVideoTimesSum);
            _playerInfo.TargetCompletedTimesSum = UnityEngine.PlayerPrefs.GetInt("TargetCompletedTimesSum", _playerInfo.TargetCompletedTimesSum);
            _playerInfo.GetLiveMoveGainTimesSum = UnityEngine.PlayerPrefs.GetInt("GetLiveMoveGainTimesSum", _playerInfo.GetLiveMoveGainTimesSum);
            _playerInfo.MoveGetTuiHeiSuTimesSum = UnityEngine.PlayerPrefs.GetInt("MoveGetTuiHeiSuTimesSum", _playerInfo.MoveGetTuiHeiSuTimesSum);
            _playerInfo.IntoLiveGameTimesSum = UnityEngine.PlayerPrefs.GetInt("IntoLiveGameTimesSum", _playerInfo.IntoLiveGameTimesSum);
            _playerInfo.MoveLanFanQieTimeSum = UnityEngine.PlayerPrefs.GetInt("MoveLanFanQieTimeSum", _playerInfo.MoveLanFanQieTimeSum);
            _playerInfo.GetLiveGameFirstTimesSum = UnityEngine.PlayerPrefs.GetInt("GetLiveGameFirstTimesSum", _playerInfo.GetLiveGameFirstTimesSum);
            _playerInfo.GetNoOneLifedInMoveTimeSum = UnityEngine.PlayerPrefs.GetInt("GetNoOneLifedInMoveTimeSum", _playerInfo.GetNoOneLifedInMoveTimeSum);
            _playerInfo.Task_AllLevl = UnityEngine.PlayerPrefs.GetInt("Task_AllLevl", _playerInfo.Task_AllLevl);
            _playerInfo.Task_BuildTimesUseLicenseTimes = UnityEngine.PlayerPrefs.GetInt("Task_BuildTimesUseLicenseTimes", _playerInfo.Task_BuildTimesUseLicenseTimes);
            _playerInfo.Task_DoubleSpeedTimes = UnityEngine.PlayerPrefs.GetInt("Task_DoubleSpeedTimes", _playerInfo.Task_DoubleSpeedTimes);
            _playerInfo.Task_HaitianNumber = UnityEngine.PlayerPrefs.GetInt("Task_HaitianNumber", _playerInfo.Task_HaitianNumber);
            _playerInfo.Task_InvstTimes = UnityEngine.PlayerPrefs.GetInt("Task_InvstTimes", _playerInfo.Task_InvstTimes);
            _playerInfo.Task_Level = UnityEngine.PlayerPrefs.GetInt("Task_Level", _playerInfo.Task_Level);
            _playerInfo.Task_SUPTimes = UnityEngine.PlayerPrefs.GetInt("Task_SUPTimes", _playerInfo.Task_SUPTimes);
            _playerInfo.Task_OffLineDoubleMoneyTimes = UnityEngine.PlayerPrefs.GetInt("Task_OffLineDoubleMoneyTimes", _playerInfo.Task_OffLineDoubleMoneyTimes);
            // A bool is stored as an int. The default passes the current flag through as 1 or 0,
            // and any nonzero stored value gives true.
            _playerInfo.IsOnCD_In_SUP = UnityEngine.PlayerPrefs.GetInt("SUPPanel_IsOnCD", (_playerInfo.IsOnCD_In_SUP == true ? 1 : 0)) == 0 ? false : true;
            //取得时间标签数值并转化为 DateTime；  
            long timestamp = long.Parse(UnityEngine.PlayerPrefs.GetString("SUPPanel_SUP_StartCDTime", "0"));
            if (timestamp == 0)
            {
                _playerInfo.SUP_StartCDTime = System.DateTime.Now;
            }
            else
            {
                // Both save and load use the same local-time 1970 base, so a stored count of
                // seconds converts back to the same local time, except for the fraction dropped
                // when saving.
                DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                _playerInfo.SUP_StartCDTime = dt_1970.AddSeconds(timestamp);
            }
            _playerInfo.HaiTian_IsOnCD = UnityEngine.PlayerPrefs.GetInt("HaiTian_IsOnCD", (_playerInfo.HaiTian_IsOnCD == true ? 1 : 0)) == 0 ? false : true;
            timestamp = long.Parse(UnityEngine.PlayerPrefs.GetString("HaiTianPanel_StartCDTime", "0"));
            if (timestamp == 0)
            {
                _playerInfo.HaiTianReadyStartTime = System.DateTime.Now;
            }
            else
            {
                DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                _playerInfo.HaiTianReadyStartTime = dt_1970.AddSeconds(timestamp);
            }

            _playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum = UnityEngine.PlayerPrefs.GetInt("HaiTian_TimePanel_ReCDButtonClickedNum", _playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum);

            timestamp = long.Parse(UnityEngine.PlayerPrefs.GetString("LastLaunchTime", "0"));
            if (timestamp == 0)
            {
                _playerInfo.LastLaunchTime = System.DateTime.Now;
            }
            else
            {
                DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                _playerInfo.LastLaunchTime = dt_1970.AddSeconds(timestamp);
            }
            // A last launch on another calendar day resets the daily re-CD click count. For
            // example, a launch saved yesterday gives a different DayOfYear, so the count returns
            // to 0.
            if ((_playerInfo.LastLaunchTime.Year != System.DateTime.Now.Year) || (_playerInfo.LastLaunchTime.Month != System.DateTime.Now.Month) || (_playerInfo.LastLaunchTime.DayOfYear != System.DateTime.Now.DayOfYear))
            {
                _playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum = 0;
            }
            // Replaced with the current time, so the next save records this launch for the next
            // day-change check.
            _playerInfo.LastLaunchTime = System.DateTime.Now;


            _playerInfo.ExpandPanel_HelpString = UnityEngine.PlayerPrefs.GetString("ExpandPanel_HelpString", _playerInfo.ExpandPanel_HelpString);

            timestamp = long.Parse(UnityEngine.PlayerPrefs.GetString("DoubleSpeedEndDateTime", "0"));
            if (timestamp == 0)
            {
                _playerInfo.DoubleSpeedEndDateTime = System.DateTime.Now;
            }
            else
            {
                DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                _playerInfo.DoubleSpeedEndDateTime = dt_1970.AddSeconds(timestamp);
            }
            // Parsed with the current culture, matching the culture-free ToString used when
            // saving.
            _playerInfo.DoubleSpeedDur = double.Parse(UnityEngine.PlayerPrefs.GetString("DoubleSpeedDur", _playerInfo.DoubleSpeedDur.ToString()));
            // If the saved end time is still in the future, the double speed buffer is 2;
            // otherwise it is 1. For example, an end time 30 seconds ahead gives 2.
            _playerInfo.DoubleSpeedBuffer = (_playerInfo.DoubleSpeedEndDateTime - System.DateTime.Now).TotalSeconds > 0 ? 2 : 1;

            // With no saved value the offline time becomes the current time, so the offline
            // interval starts at zero.
            timestamp = long.Parse(UnityEngine.PlayerPrefs.GetString("LastOffLineTime", "0"));
            if (timestamp == 0)
            {
                _playerInfo.LastOffLineTime = System.DateTime.Now;
            }
            else
            {
                DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                _playerInfo.LastOffLineTime = dt_1970.AddSeconds(timestamp);
            }

        }
    }

    /// <summary>
    /// 初始化所投资的存储数据
    /// </summary>
    private void initCurrentShopDataDicByPlayerPrefs()
    {
        // Restores each shop's saved values on top of the CSV defaults. It needs the shop table
        // and every level table to be finished, which wait ensures by calling it only at counter
        // 0. Locked shops are restored but left out of the earning totals.
        var shop_str = "shop_ID";
        // Reset here because the loop below rebuilds both totals by adding unlocked shops.
        _playerInfo.EarningsPerSecond = 0;
        _playerInfo.EarningsPerSecondWithoutInverst = 0;
        foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
        {
            ShopData info = kv.Value;
            // Each default is the value already in memory from the CSV, so a shop that was never
            // saved keeps its table value. The _v and _m key suffixes here are separate from the
            // Value and Multiple suffixes used by getLargValuePlayerPrefs.
            var valueStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "DefaultGain_v", info.DefaultGain.Value.ToString());
            var multipleStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "DefaultGain_m", info.DefaultGain.Multiple.ToString());
            info.DefaultGain = new valsano.Core.LargeValue(double.Parse(valueStr), long.Parse(multipleStr));

            valueStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "EarningsPerSecond_v", info.EarningsPerSecond.Value.ToString());
            multipleStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "EarningsPerSecond_m", info.EarningsPerSecond.Multiple.ToString());
            info.EarningsPerSecond = new valsano.Core.LargeValue(double.Parse(valueStr), long.Parse(multipleStr));

            valueStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "EarningsPerSecondWithoutInverst_v", info.EarningsPerSecondWithoutInverst.Value.ToString());
            multipleStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "EarningsPerSecondWithoutInverst_m", info.EarningsPerSecondWithoutInverst.Multiple.ToString());
            info.EarningsPerSecondWithoutInverst = new valsano.Core.LargeValue(double.Parse(valueStr), long.Parse(multipleStr));

            valueStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "Gain_v", info.Gain.Value.ToString());
            multipleStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "Gain_m", info.Gain.Multiple.ToString());
            info.Gain = new valsano.Core.LargeValue(double.Parse(valueStr), long.Parse(multipleStr));

            valueStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "GainWithoutInverst_v", info.GainWithoutInverst.Value.ToString());
            multipleStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "GainWithoutInverst_m", info.GainWithoutInverst.Multiple.ToString());
            info.GainWithoutInverst = new valsano.Core.LargeValue(double.Parse(valueStr), long.Parse(multipleStr));

            // The saved level replaces the 0 from the table. The UpgradeCost restored just below
            // uses the level-0 cost from initLevl as its default.
            info.Level = UnityEngine.PlayerPrefs.GetInt(shop_str + info.ID + "Level", info.Level);

            valueStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "UpgradeCost_v", info.UpgradeCost.Value.ToString());
            multipleStr = UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "UpgradeCost_m", info.UpgradeCost.Multiple.ToString());
            info.UpgradeCost = new valsano.Core.LargeValue(double.Parse(valueStr), long.Parse(multipleStr));

            // Every shop takes the player-wide step, whatever per-shop step was saved.
            info.UpgradeStep = _playerInfo.UpgradeStep;
            // Defaults to 0 when nothing was saved for this shop.
            info.UpgradeTimes = UnityEngine.PlayerPrefs.GetInt(shop_str + info.ID + "UpgradeTimes", 0);

            int v = info.IsLock ? 1 : 0;
            // The default is the current IsLock value, true from the table, so a shop with no
            // saved state stays locked.
            info.IsLock = UnityEngine.PlayerPrefs.GetInt(shop_str + info.ID + "IsLock", v) == 0 ? false : true;

            info.TargetBuffer.ShopID = UnityEngine.PlayerPrefs.GetInt(shop_str + info.ID + "TargetButton_ShopID", info.TargetBuffer.ShopID);
            info.TargetBuffer.Level = UnityEngine.PlayerPrefs.GetInt(shop_str + info.ID + "TargetButton_Level", info.TargetBuffer.Level);
            info.TargetBuffer.Profit = getLargValuePlayerPrefs(shop_str + info.ID + "TargetButton_Profit", info.TargetBuffer.Profit);
            info.TargetBuffer.Speed = getLargValuePlayerPrefs(shop_str + info.ID + "TargetButton_Speed", info.TargetBuffer.Speed);
            // Restored and parsed in the current culture. setShopValues replaces it for unlocked
            // shops a few lines below.
            info.CycleTime = double.Parse(UnityEngine.PlayerPrefs.GetString(shop_str + info.ID + "CycleTime", info.CycleTime.ToString()));

            info.InverstBuffer = getLargValuePlayerPrefs(shop_str + info.ID + "InverstBuffer", info.InverstBuffer);
            info.SuccessEffortBuffer = getLargValuePlayerPrefs(shop_str + info.ID + "SuccessEffortBuffer", info.SuccessEffortBuffer);
            info.ExpandBuffer = getLargValuePlayerPrefs(shop_str + info.ID + "ExpandBuffer", info.ExpandBuffer);
            // A task entry is created for every shop, locked or not. savePlayInfoShopData and
            // NewDay both look shops up by ID in Task_ShopLevelDic.
            TaskAllShopLevel task = new TaskAllShopLevel();
            task.startLevel = UnityEngine.PlayerPrefs.GetInt("Task_ShopLevel_id_" + info.ID + "_startLevel", 0);
            task.currentAddLevel = UnityEngine.PlayerPrefs.GetInt("Task_ShopLevel_id_" + info.ID + "_currentAddLevel", 0);
            _playerInfo.Task_ShopLevelDic[info.ID] = task;
            // Locked shops keep their restored fields but are neither recomputed nor counted in
            // the earning totals.
            if (kv.Value.IsLock)
            {
                continue;
            }

            // Rebuilds gain, cycle time and earnings from the restored buffers, current popularity
            // and double speed buffer.
            setShopValues(kv.Value);

            _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
            _playerInfo.EarningsPerSecondWithoutInverst += kv.Value.EarningsPerSecondWithoutInverst;
        }

        // Moves the counter from -2 to -1, which is the state wait treats as complete.
        InitTaskCount++;
        // Upgrade counts need the restored levels and money, so they are computed on the next
        // frame, before the completion callback runs.
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
        TextLog.text = "初始化中, 5 initCurrentShopDataDicByPlayerPrefs()执行完成: InitTaskCount = " + InitTaskCount;
    }

    private void initBaseData()
    {
        // Stored as a string because the value is an unsigned 64-bit integer. The default is "0".
        _playerInfo.BaiJiaTianTuanNumber = ulong.Parse(UnityEngine.PlayerPrefs.GetString("baiJiaTianTuanNumber", "0"));

        //当前人气
        var CurrentHotValue_v = UnityEngine.PlayerPrefs.GetString("CurrentHotValue_v", _playerInfo.CurrentHotValue.Value.ToString());
        var CurrentHotValue_m = UnityEngine.PlayerPrefs.GetString("CurrentHotValue_m", _playerInfo.CurrentHotValue.Multiple.ToString());
        // Both parts are parsed in the current culture, with the in-memory popularity as the
        // default.
        _playerInfo.CurrentHotValue = new valsano.Core.LargeValue(double.Parse(CurrentHotValue_v), long.Parse(CurrentHotValue_m));

        // -1 only appears when the key has never been saved. In that case the value becomes 0 and
        // gt_leave is called once with (0, 1). After the first save the stored 0 or higher skips
        // this branch.
        _playerInfo.leave_first_lev = UnityEngine.PlayerPrefs.GetInt("leave_first_lev", -1);
        if (_playerInfo.leave_first_lev == -1)
        {
            _playerInfo.leave_first_lev = 0;
            JuLiangSDK.gt_leave(0, 1);
        }
        // Sound settings default to 1, meaning on. Only a stored 1 gives true, so any other saved
        // value turns the setting off.
        _playerInfo.canPlayMusic = UnityEngine.PlayerPrefs.GetInt("canPlayMusic", 1) == 1;
        _playerInfo.canPlayMusicEffect = UnityEngine.PlayerPrefs.GetInt("canPlayMusicEffect", 1) == 1;
        _playerInfo.PlayerName = UnityEngine.PlayerPrefs.GetString("playerName", "富二代");
        _playerInfo.CurrentTitle = UnityEngine.PlayerPrefs.GetString("currentTitle", "默默无闻");

        _playerInfo.HaiTianPartyNumber = ulong.Parse(UnityEngine.PlayerPrefs.GetString("haiTianPartyNumber", "0"));
        // Ranking defaults to 26 when no save exists.
        _playerInfo.Ranking = ulong.Parse(UnityEngine.PlayerPrefs.GetString("ranking", "26"));
        _playerInfo.HeiKaNumber = ulong.Parse(UnityEngine.PlayerPrefs.GetString("heiKaNumber", "0"));

        // The burned-money totals and BaiJiaMoney are each stored as a value string and a multiple
        // string. Their starting values are 50, 150 and 150, each with multiple 0.
        var currentBurnedMoney_v = UnityEngine.PlayerPrefs.GetString("cumulativeBurnedMoneyValue", "50");
        var currentBurnedMoney_m = UnityEngine.PlayerPrefs.GetString("cumulativeBurnedMoneyMultiple", "0");
        _playerInfo.CumulativeBurnedMoney = new valsano.Core.LargeValue(double.Parse(currentBurnedMoney_v), long.Parse(currentBurnedMoney_m));

        currentBurnedMoney_v = UnityEngine.PlayerPrefs.GetString("currentBurnedMoneyValue", "150");
        currentBurnedMoney_m = UnityEngine.PlayerPrefs.GetString("currentBurnedMoneyMultiple", "0");
        _playerInfo.CurrentBurnedMoney = new valsano.Core.LargeValue(double.Parse(currentBurnedMoney_v), long.Parse(currentBurnedMoney_m));

        var baiJiaMoney_v = UnityEngine.PlayerPrefs.GetString("baiJiaMoneyValue", "150");
        var baiJiaMoney_m = UnityEngine.PlayerPrefs.GetString("baiJiaMoneyMultiple", "0");
        _playerInfo.BaiJiaMoney = new valsano.Core.LargeValue(double.Parse(baiJiaMoney_v), long.Parse(baiJiaMoney_m));

        // Lists are stored as one string joined with '|'. An empty string means an empty list and
        // is skipped, because splitting it would give one empty element.
        var alreadyReceivedInfomationInRankPanelPlayerList = UnityEngine.PlayerPrefs.GetString("alreadyReceivedInfomationInRankPanelPlayerList", string.Empty);
        if (alreadyReceivedInfomationInRankPanelPlayerList != string.Empty)
        {
            var playerNames = alreadyReceivedInfomationInRankPanelPlayerList.Split('|');
            for (int i = 0; i < playerNames.Length; i++)
            {
                _playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Add(playerNames[i]);
            }
        }
        var alreadyCompletedSuccessEffortList = UnityEngine.PlayerPrefs.GetString("alreadyCompletedSuccessEffortList", string.Empty);
        if (alreadyCompletedSuccessEffortList != string.Empty)
        {
            var effortIds = alreadyCompletedSuccessEffortList.Split('|');
            for (int i = 0; i < effortIds.Length; i++)
            {
                // Each element must parse as an int, in the same form SavePlayInfoData wrote.
                _playerInfo.AlreadyCompletedSuccessEffortList.Add(int.Parse(effortIds[i]));
            }
        }

        var task_AlreadyReceiveTaskList = UnityEngine.PlayerPrefs.GetString("task_AlreadyReceiveTaskList", string.Empty);
        if (task_AlreadyReceiveTaskList != string.Empty)
        {
            var getData = task_AlreadyReceiveTaskList.Split('|');
            for (int i = 0; i < getData.Length; i++)
            {
                _playerInfo.Task_AlreadyReceiveTaskList.Add(int.Parse(getData[i]));
            }
        }

        // Daily login task flags: a missing key reads as 0 and gives false. NewDay clears them
        // again.
        _playerInfo.Task_isReceiveLoginTask_EveningTask = UnityEngine.PlayerPrefs.GetInt("task_isReceiveLoginTask_EveningTask", 0) == 0 ? false : true;
        _playerInfo.Task_isReceiveLoginTask_NoonTask = UnityEngine.PlayerPrefs.GetInt("task_isReceiveLoginTask_NoonTask", 0) == 0 ? false : true;

    }

    private void setLargValuePlayerPrefs(string key, valsano.Core.LargeValue lv)
    {
        // A LargeValue is stored as two strings: the key plus "Value", and the key plus
        // "Multiple". For example, "TargetBuffer_Profit" becomes "TargetBuffer_ProfitValue" and
        // "TargetBuffer_ProfitMultiple".
        UnityEngine.PlayerPrefs.SetString(key + "Value", lv.Value.ToString());
        UnityEngine.PlayerPrefs.SetString(key + "Multiple", lv.Multiple.ToString());
    }
    private valsano.Core.LargeValue getLargValuePlayerPrefs(string key, valsano.Core.LargeValue defaultLargValue)
    {
        // Mirrors setLargValuePlayerPrefs. Each missing part falls back to the matching part of
        // defaultLargValue, and both are parsed in the current culture.
        double value = double.Parse(UnityEngine.PlayerPrefs.GetString(key + "Value", defaultLargValue.Value.ToString()));
        long multiple = long.Parse(UnityEngine.PlayerPrefs.GetString(key + "Multiple", defaultLargValue.Multiple.ToString()));
        return new valsano.Core.LargeValue(value, multiple);
    }

    /// <summary>
    /// 存盘播放数据
    /// </summary>
    public void SavePlayInfoData()
    {
        DateTime now = DateTime.Now;
        // PlayerPrefs is only written from the main thread. A call from another thread re-queues
        // this method on the main thread and returns at once.
        if (!Loom.CheckIfMainThread())
        {
            Loom.DispatchToMainThread(SavePlayInfoData, true, true);
            return;
        }

        //本地存储部分
        //教程
        var tutorialStr = "新手教程-";
        // Flags are written as 1 or 0 under the same keys InitPlayInfoData reads.
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 1, _playerInfo.Tutorial_1_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 2, _playerInfo.Tutorial_2_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 3, _playerInfo.Tutorial_3_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 4, _playerInfo.Tutorial_4_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 5, _playerInfo.Tutorial_5_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 6, _playerInfo.Tutorial_6_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 8, _playerInfo.Tutorial_8_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + 9, _playerInfo.Tutorial_9_IsCompleted == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(tutorialStr + "index", _playerInfo.Tutorial_index);

        // Once saved, leave_first_lev is 0 or higher, so initBaseData no longer takes its
        // first-run branch.
        UnityEngine.PlayerPrefs.SetInt("leave_first_lev", _playerInfo.leave_first_lev);
        UnityEngine.PlayerPrefs.SetInt("canPlayMusic", _playerInfo.canPlayMusic == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt("canPlayMusicEffect", _playerInfo.canPlayMusicEffect == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetString("baiJiaTianTuanNumber", _playerInfo.BaiJiaTianTuanNumber.ToString());

        UnityEngine.PlayerPrefs.SetString("CurrentHotValue_v", _playerInfo.CurrentHotValue.Value.ToString());
        UnityEngine.PlayerPrefs.SetString("CurrentHotValue_m", _playerInfo.CurrentHotValue.Multiple.ToString());

        UnityEngine.PlayerPrefs.SetInt("headImageIndex", _playerInfo.HeadImageIndex);
        UnityEngine.PlayerPrefs.SetString("playerName", _playerInfo.PlayerName);
        UnityEngine.PlayerPrefs.SetString("currentTitle", _playerInfo.CurrentTitle);

        UnityEngine.PlayerPrefs.SetString("haiTianPartyNumber", _playerInfo.HaiTianPartyNumber.ToString());
        UnityEngine.PlayerPrefs.SetInt("HaiTian_TimePanel_ReCDButtonClickedNum", _playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum);

        //最后启动的时间
        DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Each time is stored as whole seconds since the local 1970 base, and the cast drops the
        // fraction. For example, 12.9 seconds is saved as 12. The loader rebuilds the time from
        // the same base.
        UnityEngine.PlayerPrefs.SetString("LastLaunchTime", ((long)((_playerInfo.LastLaunchTime - dt_1970).TotalSeconds)).ToString());
        UnityEngine.PlayerPrefs.SetString("LastOffLineTime", ((long)((_playerInfo.LastOffLineTime - dt_1970).TotalSeconds)).ToString());
        UnityEngine.PlayerPrefs.SetString("DoubleSpeedEndDateTime", ((long)((_playerInfo.DoubleSpeedEndDateTime - dt_1970).TotalSeconds)).ToString());
        UnityEngine.PlayerPrefs.SetString("DoubleSpeedDur", _playerInfo.DoubleSpeedDur.ToString());

        UnityEngine.PlayerPrefs.SetString("ranking", _playerInfo.Ranking.ToString());
        UnityEngine.PlayerPrefs.SetString("heiKaNumber", _playerInfo.HeiKaNumber.ToString());

        UnityEngine.PlayerPrefs.SetString("cumulativeBurnedMoneyValue", _playerInfo.CumulativeBurnedMoney.Value.ToString());
        UnityEngine.PlayerPrefs.SetString("cumulativeBurnedMoneyMultiple", _playerInfo.CumulativeBurnedMoney.Multiple.ToString());

        UnityEngine.PlayerPrefs.SetString("currentBurnedMoneyValue", _playerInfo.CurrentBurnedMoney.Value.ToString());
        UnityEngine.PlayerPrefs.SetString("currentBurnedMoneyMultiple", _playerInfo.CurrentBurnedMoney.Multiple.ToString());

        UnityEngine.PlayerPrefs.SetString("baiJiaMoneyValue", _playerInfo.BaiJiaMoney.Value.ToString());
        UnityEngine.PlayerPrefs.SetString("baiJiaMoneyMultiple", _playerInfo.BaiJiaMoney.Multiple.ToString());

        // Elements are joined with '|' and no trailing separator: the entries 3, 7 and 9 are saved
        // as "3|7|9", and an empty list is saved as "". initBaseData splits them the same way.
        var alreadyReceivedInfomationInRankPanelPlayerList = new System.Text.StringBuilder();
        for (int i = 0; i < _playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Count; i++)
        {
            alreadyReceivedInfomationInRankPanelPlayerList.Append(_playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList[i]);
            if (i != _playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Count - 1)
            {
                alreadyReceivedInfomationInRankPanelPlayerList.Append("|");
            }
        }
        UnityEngine.PlayerPrefs.SetString("alreadyReceivedInfomationInRankPanelPlayerList", alreadyReceivedInfomationInRankPanelPlayerList.ToString());

        var alreadyCompletedSuccessEffortList = new System.Text.StringBuilder();
        for (int i = 0; i < _playerInfo.AlreadyCompletedSuccessEffortList.Count; i++)
        {
            alreadyCompletedSuccessEffortList.Append(_playerInfo.AlreadyCompletedSuccessEffortList[i]);
            if (i != _playerInfo.AlreadyCompletedSuccessEffortList.Count - 1)
            {
                alreadyCompletedSuccessEffortList.Append("|");
            }
        }
        UnityEngine.PlayerPrefs.SetString("alreadyCompletedSuccessEffortList", alreadyCompletedSuccessEffortList.ToString());

        var task_AlreadyReceiveTaskList = new System.Text.StringBuilder();
        for (int i = 0; i < _playerInfo.Task_AlreadyReceiveTaskList.Count; i++)
        {
            task_AlreadyReceiveTaskList.Append(_playerInfo.Task_AlreadyReceiveTaskList[i]);
            if (i != _playerInfo.Task_AlreadyReceiveTaskList.Count - 1)
            {
                task_AlreadyReceiveTaskList.Append("|");
            }
        }
        UnityEngine.PlayerPrefs.SetString("task_AlreadyReceiveTaskList", task_AlreadyReceiveTaskList.ToString());
        UnityEngine.PlayerPrefs.SetInt("task_isReceiveLoginTask_NoonTask", _playerInfo.Task_isReceiveLoginTask_NoonTask == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt("task_isReceiveLoginTask_EveningTask", _playerInfo.Task_isReceiveLoginTask_EveningTask == true ? 1 : 0);

        UnityEngine.PlayerPrefs.SetInt("SUPTimes", _playerInfo.SUPTimes);
        UnityEngine.PlayerPrefs.SetInt("DoubleSpeedTimes", _playerInfo.DoubleSpeedTimes);
        UnityEngine.PlayerPrefs.SetInt("OffMoneyTimes", _playerInfo.OffMoneyTimes);
        UnityEngine.PlayerPrefs.SetInt("BuildTimes", _playerInfo.BuildTimes);
        UnityEngine.PlayerPrefs.SetInt("InverstTimes", _playerInfo.InverstTimes);
        UnityEngine.PlayerPrefs.SetInt("LicenseNumber", _playerInfo.LicenseNumber);
        UnityEngine.PlayerPrefs.SetInt("LicenseNumber", _playerInfo.LicenseNumber);
        UnityEngine.PlayerPrefs.SetInt("MaxLevel", _playerInfo.MaxLevel);
        UnityEngine.PlayerPrefs.SetInt("AllLevelSum", _playerInfo.AllLevelSum);
        UnityEngine.PlayerPrefs.SetInt("LookADSVideoTimesSum", _playerInfo.LookADSVideoTimesSum);
        UnityEngine.PlayerPrefs.SetInt("TargetCompletedTimesSum", _playerInfo.TargetCompletedTimesSum);
        UnityEngine.PlayerPrefs.SetInt("GetLiveMoveGainTimesSum", _playerInfo.GetLiveMoveGainTimesSum);
        UnityEngine.PlayerPrefs.SetInt("MoveGetTuiHeiSuTimesSum", _playerInfo.MoveGetTuiHeiSuTimesSum);
        UnityEngine.PlayerPrefs.SetInt("IntoLiveGameTimesSum", _playerInfo.IntoLiveGameTimesSum);
        UnityEngine.PlayerPrefs.SetInt("MoveLanFanQieTimeSum", _playerInfo.MoveLanFanQieTimeSum);
        UnityEngine.PlayerPrefs.SetInt("GetLiveGameFirstTimesSum", _playerInfo.GetLiveGameFirstTimesSum);
        UnityEngine.PlayerPrefs.SetInt("GetNoOneLifedInMoveTimeSum", _playerInfo.GetNoOneLifedInMoveTimeSum);
        UnityEngine.PlayerPrefs.SetInt("Task_AllLevl", _playerInfo.Task_AllLevl);
        UnityEngine.PlayerPrefs.SetInt("Task_BuildTimesUseLicenseTimes", _playerInfo.Task_BuildTimesUseLicenseTimes);
        UnityEngine.PlayerPrefs.SetInt("Task_DoubleSpeedTimes", _playerInfo.Task_DoubleSpeedTimes);
        UnityEngine.PlayerPrefs.SetInt("Task_HaitianNumber", _playerInfo.Task_HaitianNumber);
        UnityEngine.PlayerPrefs.SetInt("Task_InvstTimes", _playerInfo.Task_InvstTimes);
        UnityEngine.PlayerPrefs.SetInt("Task_Level", _playerInfo.Task_Level);
        UnityEngine.PlayerPrefs.SetInt("Task_SUPTimes", _playerInfo.Task_SUPTimes);
        UnityEngine.PlayerPrefs.SetInt("Task_OffLineDoubleMoneyTimes", _playerInfo.Task_OffLineDoubleMoneyTimes);

        UnityEngine.PlayerPrefs.SetString("ExpandPanel_HelpString", _playerInfo.ExpandPanel_HelpString);
        // Stored in the value and multiple form that InitPlayInfoData parses back with the
        // defaults 160 and 8.
        UnityEngine.PlayerPrefs.SetString("AfterPartyEarningsPerSecondWithoutInverstValue", _playerInfo.AfterPartyEarningsPerSecondWithoutInverst.Value.ToString());
        UnityEngine.PlayerPrefs.SetString("AfterPartyEarningsPerSecondWithoutInverstMultiple", _playerInfo.AfterPartyEarningsPerSecondWithoutInverst.Multiple.ToString());

        //保存败家之路
        var baijiarood = "败家之路-";
        // Each road entry's flag is saved under the prefix plus its ID and Name, the key the
        // loader rebuilds.
        for (int i = 0; i < _playerInfo.BaijiaRoadPanelDataList.Count; i++)
        {
            BaijiaRoadPanelData item = _playerInfo.BaijiaRoadPanelDataList[i];
            UnityEngine.PlayerPrefs.SetInt(baijiarood + item.ID + item.Name, item.IsGet == true ? 1 : 0);

        }
        //保存商铺存档
        savePlayInfoShopData();
    }

    private void savePlayInfoShopData()
    {
        // Marks that shop-level data exists, which lets the next InitPlayInfoData run its issave
        // restore block.
        UnityEngine.PlayerPrefs.SetInt("shopflg", 1);
        var shop_str = "shop_ID";
        UnityEngine.PlayerPrefs.SetInt("UpgradeStep", _playerInfo.UpgradeStep);
        UnityEngine.PlayerPrefs.SetInt("UpgradeTimes", _playerInfo.UpgradeTimes);
        UnityEngine.PlayerPrefs.SetInt("TargetBuffer_Level", _playerInfo.TargetBuffer.Level);
        setLargValuePlayerPrefs("TargetBuffer_Profit", _playerInfo.TargetBuffer.Profit);
        setLargValuePlayerPrefs("TargetBuffer_Speed", _playerInfo.TargetBuffer.Speed);
        UnityEngine.PlayerPrefs.SetInt("SUPPanel_IsOnCD", _playerInfo.IsOnCD_In_SUP == true ? 1 : 0);
        DateTime dt_1970 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // The same seconds-from-1970 encoding as in SavePlayInfoData.
        UnityEngine.PlayerPrefs.SetString("SUPPanel_SUP_StartCDTime", ((long)((_playerInfo.SUP_StartCDTime - dt_1970).TotalSeconds)).ToString());

        UnityEngine.PlayerPrefs.SetInt("HaiTian_IsOnCD", _playerInfo.HaiTian_IsOnCD == true ? 1 : 0);
        UnityEngine.PlayerPrefs.SetString("HaiTianPanel_StartCDTime", ((long)((_playerInfo.HaiTianReadyStartTime - dt_1970).TotalSeconds)).ToString());
        // Saves every shop, locked or not, under shop_ID plus the shop ID and a field suffix.
        // These are the keys initCurrentShopDataDicByPlayerPrefs reads.
        foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
        {
            ShopData info = kv.Value;
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "DefaultGain_v", info.DefaultGain.Value.ToString());
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "DefaultGain_m", info.DefaultGain.Multiple.ToString());

            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "EarningsPerSecond_v", info.EarningsPerSecond.Value.ToString());
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "EarningsPerSecond_m", info.EarningsPerSecond.Multiple.ToString());

            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "EarningsPerSecondWithoutInverst_v", info.EarningsPerSecondWithoutInverst.Value.ToString());
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "EarningsPerSecondWithoutInverst_m", info.EarningsPerSecondWithoutInverst.Multiple.ToString());

            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "Gain_v", info.Gain.Value.ToString());
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "Gain_m", info.Gain.Multiple.ToString());

            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "GainWithoutInverst_v", info.GainWithoutInverst.Value.ToString());
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "GainWithoutInverst_m", info.GainWithoutInverst.Multiple.ToString());
            UnityEngine.PlayerPrefs.SetInt(shop_str + info.ID + "Level", info.Level);
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "UpgradeCost_v", info.UpgradeCost.Value.ToString());
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "UpgradeCost_m", info.UpgradeCost.Multiple.ToString());
            UnityEngine.PlayerPrefs.SetInt(shop_str + info.ID + "UpgradeStep", info.UpgradeStep);
            UnityEngine.PlayerPrefs.SetInt(shop_str + info.ID + "UpgradeTimes", info.UpgradeTimes);
            int v = info.IsLock ? 1 : 0;
            UnityEngine.PlayerPrefs.SetInt(shop_str + info.ID + "IsLock", v);
            UnityEngine.PlayerPrefs.SetString(shop_str + info.ID + "CycleTime", info.CycleTime.ToString());


            UnityEngine.PlayerPrefs.SetInt(shop_str + info.ID + "TargetButton_ShopID", info.TargetBuffer.ShopID);
            UnityEngine.PlayerPrefs.SetInt(shop_str + info.ID + "TargetButton_Level", info.TargetBuffer.Level);
            setLargValuePlayerPrefs(shop_str + info.ID + "TargetButton_Profit", info.TargetBuffer.Profit);
            setLargValuePlayerPrefs(shop_str + info.ID + "TargetButton_Speed", info.TargetBuffer.Speed);

            setLargValuePlayerPrefs(shop_str + info.ID + "InverstBuffer", info.InverstBuffer);
            setLargValuePlayerPrefs(shop_str + info.ID + "SuccessEffortBuffer", info.SuccessEffortBuffer);
            setLargValuePlayerPrefs(shop_str + info.ID + "ExpandBuffer", info.ExpandBuffer);
            // Requires a Task_ShopLevelDic entry for every shop.
            // initCurrentShopDataDicByPlayerPrefs creates those entries, so saving needs
            // initialisation to have finished.
            TaskAllShopLevel task = _playerInfo.Task_ShopLevelDic[info.ID];
            UnityEngine.PlayerPrefs.SetInt("Task_ShopLevel_id_" + info.ID + "_startLevel", task.startLevel);
            UnityEngine.PlayerPrefs.SetInt("Task_ShopLevel_id_" + info.ID + "_currentAddLevel", task.currentAddLevel);
        }

        System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
        foreach (System.Collections.Generic.KeyValuePair<string, InverstData> kv in _playerInfo.InverstDataDic)
        {
            // Keyed by the invest ID plus a suffix, matching the IDs the loader rebuilds by
            // position.
            UnityEngine.PlayerPrefs.SetInt(kv.Value.ID + "IsInversted", kv.Value.IsInversted ? 1 : 0);
            if (kv.Value.IsInversted)
            {
                keys.Add(kv.Key);
            }
        }
    }

    /// <summary>
    /// 设置头像角标
    /// </summary>
    /// <param name="index"></param>
    public void SetHeadImageIndex(int index)
    {
        _playerInfo.HeadImageIndex = index;
    }

    public void SetPlayName(string name)
    {
        _playerInfo.PlayerName = name;
    }

    public void SetRankPanelGetMoreInfomationData(string name)
    {
        // Each name is kept at most once, so the saved '|' list has no repeats.
        if (!_playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Contains(name))
        {
            _playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Add(name);
        }
    }

    public void SaveTaskReceiveData(TaskData taskID)
    {
        // Rewards are granted only the first time a task ID is received; a repeated ID changes
        // nothing. NewDay clears the list.
        if (!_playerInfo.Task_AlreadyReceiveTaskList.Contains(taskID.ID))
        {
            JuLiangSDK.gt_dq(1, "dq_0" + taskID.ID);
            _playerInfo.Task_AlreadyReceiveTaskList.Add(taskID.ID);
            // The black card reward is cast to ulong before being added. The license reward also
            // goes into the cardBuild count of Game_JsonWrite's save object.
            _playerInfo.HeiKaNumber += (ulong)taskID.GetHeiKa;
            _playerInfo.LicenseNumber += taskID.GetLicense;
            Game_JsonWrite.gameSaveInstance.game_Status.cardBuild += taskID.GetLicense;
        }
    }

    /// <summary>
    /// Grants 10 black cards and twenty minutes of current earnings, 1200 seconds times
    /// EarningsPerSecond. The money goes through MakeMoney_Money, which also raises both
    /// burned-money totals.
    /// </summary>
    public void SaveLoginTaskReceive_NoonTask()
    {
        _playerInfo.Task_isReceiveLoginTask_NoonTask = true;
        _playerInfo.HeiKaNumber += 10;
        MakeMoney_Money(_playerInfo.EarningsPerSecond * 1200);
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void SaveLoginTaskReceive_EveningTask()
    {
        _playerInfo.Task_isReceiveLoginTask_EveningTask = true;
        _playerInfo.HeiKaNumber += 10;
        // Ten minutes of earnings, 600 seconds, are added to BaiJiaMoney only; unlike the noon
        // reward, the burned-money totals are not raised.
        _playerInfo.BaiJiaMoney += _playerInfo.EarningsPerSecond * 600;
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void UnLockShop(int shopID)
    {
        // Throws KeyNotFoundException when shopID is not in the shop table.
        ShopData shop = _playerInfo.CurrentShopDataDic[shopID];
        shop.IsLock = false;
        // The unlock price is the shop's DefaultGain. No affordability check is done here, so
        // callers check it before calling.
        _playerInfo.BaiJiaMoney = _playerInfo.BaiJiaMoney - shop.DefaultGain;
        shop.Level = shop.Level + 1;
        _playerInfo.AllLevelSum = _playerInfo.AllLevelSum + 1;
        _playerInfo.Task_AllLevl = _playerInfo.Task_AllLevl + 1;
        // Progress since the day started is the current level minus the level recorded by NewDay.
        _playerInfo.Task_ShopLevelDic[shop.ID].currentAddLevel = shop.Level - _playerInfo.Task_ShopLevelDic[shop.ID].startLevel;
        setShopValues(shop);
        _playerInfo.Task_Level = 0;
        // The shop's upgrade price and the player totals are recomputed next frame. Task_Level was
        // zeroed above and is rebuilt there as the largest daily level gain among unlocked shops.
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(shop, shop.Level);
            _playerInfo.EarningsPerSecond = 0;
            _playerInfo.EarningsPerSecondWithoutInverst = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
            {
                if (kv.Value.IsLock)
                {
                    continue;
                }
                if (_playerInfo.Task_ShopLevelDic[kv.Value.ID].currentAddLevel > _playerInfo.Task_Level)
                {
                    _playerInfo.Task_Level = _playerInfo.Task_ShopLevelDic[kv.Value.ID].currentAddLevel;
                }
                _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
                _playerInfo.EarningsPerSecondWithoutInverst += kv.Value.EarningsPerSecondWithoutInverst;
            }
        });
    }

    public void MakeMoney_Money(valsano.Core.LargeValue money)
    {
        // The amount is added to spendable money and to both burned-money totals.
        // HaitianPanel_Result uses CurrentBurnedMoney to size its multiplier.
        _playerInfo.BaiJiaMoney += money;
        _playerInfo.CurrentBurnedMoney += money;
        _playerInfo.CumulativeBurnedMoney += money;
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void SetBaijia(valsano.Core.LargeValue baijia)
    {
        // Only a changed amount schedules the next-frame recompute of upgrade counts.
        if (_playerInfo.BaiJiaMoney != baijia)
        {
            _playerInfo.BaiJiaMoney = baijia;
            Main.Instance.NextFrameRunAction(() =>
            {
                calculationUpgradeTimes(false);
            });
        }
    }

    public void ShopUpgrade(ShopData data)
    {
        // Affordability is checked against the upgrade cost carried by data, the price that
        // calculationUpgradeTimes last computed for its UpgradeTimes.
        valsano.Core.LargeValue money = _playerInfo.BaiJiaMoney - data.UpgradeCost;
        if (money < 0)
        {
            return;
        }

        ShopData shop = _playerInfo.CurrentShopDataDic[data.ID];
        // LevelDataDic.Count - 1 is treated as the highest level, which assumes level keys run
        // from 0 without gaps. A shop already at that level only shows the tip.
        if (shop.Level >= shop.LevelDataDic.Count - 1)
        {
            valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "已达到等级上限！");
            return;
        }
        _playerInfo.BaiJiaMoney = money;
        // Raises the level by the prepared number of levels and then clamps it to the top level.
        // For example, level 95 plus 10 on a table with 101 rows becomes 100.
        shop.Level = shop.Level + data.UpgradeTimes;
        if (shop.Level >= shop.LevelDataDic.Count - 1)
        {
            shop.Level = shop.LevelDataDic.Count - 1;
        }
        JuLiangSDK.gt_company(data.ID, data.Level);

        // For shop 1 a milestone index is derived from the level: 0 up to level 50, level / 50
        // from 51 to 1000, and 21 above 1000. For example, level 175 gives 3. The read uses
        // data.Level, which is the new level when data is the dictionary's own entry.
        if (data.ID == 1)
        {
            int leave = 0;
            if (data.Level > 1000)
            {
                leave = 21;
            }
            else if (data.Level <= 50)
            {
                leave = 0;
            }
            else
            {
                leave = data.Level / 50;
            }
            if (leave > _playerInfo.leave_first_lev)
            {
                long leave_mult;
                double leave_v;
                // The money's double value is split into a value and a multiple, and the stored
                // multiple is added. p is that combined multiple divided by 4, plus 1, and is
                // limited to 21. For example, a total multiple of 10 gives 3, and 80 gives 21.
                valsano.Core.LargeValue.GetValueAndMultipleOfDouble(_playerInfo.BaiJiaMoney.Value, out leave_v, out leave_mult);
                leave_mult += _playerInfo.BaiJiaMoney.Multiple;
                long p = leave_mult / 4 + 1;
                if (p > 20)
                {
                    p = 21;
                }
                // Every skipped milestone is reported in order, followed by the new one. Going
                // from 1 to 4 calls gt_leave for 2, 3 and 4, and leave_first_lev then stops any
                // milestone being reported twice.
                for (int i = _playerInfo.leave_first_lev + 1; i < leave; i++)
                {
                    JuLiangSDK.gt_leave(i, (int)p);
                }
                JuLiangSDK.gt_leave(leave, (int)p);
                _playerInfo.leave_first_lev = leave;
            }
        }

        // Base gain rises by LevelMoney for each level bought. For example, 10 levels with a
        // LevelMoney of 5 add 50.
        shop.DefaultGain = shop.DefaultGain + data.UpgradeTimes * data.LevelMoney;
        _playerInfo.Task_ShopLevelDic[shop.ID].currentAddLevel = shop.Level - _playerInfo.Task_ShopLevelDic[shop.ID].startLevel;
        setShopValues(shop);
        _playerInfo.Task_Level = 0;
        _playerInfo.EarningsPerSecond = 0;
        _playerInfo.EarningsPerSecondWithoutInverst = 0;
        _playerInfo.AllLevelSum = _playerInfo.AllLevelSum + data.UpgradeTimes;
        _playerInfo.Task_AllLevl = _playerInfo.Task_AllLevl + data.UpgradeTimes;
        // Rebuilds the player's earnings totals, MaxLevel and the daily Task_Level from unlocked
        // shops only.
        foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
        {
            if (kv.Value.IsLock)
            {
                continue;
            }
            if (kv.Value.Level > _playerInfo.MaxLevel)
            {
                _playerInfo.MaxLevel = kv.Value.Level;
            }
            if (_playerInfo.Task_ShopLevelDic[kv.Value.ID].currentAddLevel > _playerInfo.Task_Level)
            {
                _playerInfo.Task_Level = _playerInfo.Task_ShopLevelDic[kv.Value.ID].currentAddLevel;
            }
            _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
            _playerInfo.EarningsPerSecondWithoutInverst += kv.Value.EarningsPerSecondWithoutInverst;
        }
        Main.Instance.NextFrameRunAction(() =>
        {
            // With true, every unlocked shop's UpgradeTimes is reset to 1 before its count is
            // recomputed next frame.
            calculationUpgradeTimes(true);
        });
    }

    /// <summary>
    /// 重设shop数据
    /// </summary>
    /// <param name="shopdata"></param>
    private void setShopValues(ShopData shopdata)
    {
        // The shop's slot in BaijiaTianTuanLevel (ID - 1) is multiplied by slot 10, which acts on
        // every shop. Shop IDs 1 to 10 map to slots 0 to 9.
        shopdata.BaiJiaTianTuanBuffer = _playerInfo.BaijiaTianTuanLevel[shopdata.ID - 1] * _playerInfo.BaijiaTianTuanLevel[10];
        // Gain is the product of every buffer, the base gain and popularity. GainWithoutInverst is
        // the same product without InverstBuffer, so investments never change it.
        shopdata.Gain = shopdata.SuccessEffortBuffer * shopdata.InverstBuffer * shopdata.TargetBuffer.Profit * shopdata.ExpandBuffer * shopdata.BaiJiaTianTuanBuffer * shopdata.DefaultGain * _playerInfo.CurrentHotValue;
        shopdata.GainWithoutInverst = shopdata.ExpandBuffer * shopdata.SuccessEffortBuffer * shopdata.BaiJiaTianTuanBuffer * shopdata.TargetBuffer.Profit * shopdata.DefaultGain * _playerInfo.CurrentHotValue;
        // Cycle time is the base time divided by the target speed and the double speed buffer. For
        // example, 6 seconds with speed 1 and double speed 2 gives 3 seconds.
        shopdata.CycleTime = shopdata.DefaultCycleTime / (double)shopdata.TargetBuffer.Speed / _playerInfo.DoubleSpeedBuffer;
        // Cycles shorter than one second are clamped to 1, and the speed factors are applied to
        // the earnings instead. For example, 3 / 2 / 2 = 0.75 becomes 1, and earnings are Gain * 4
        // per second.
        if (shopdata.CycleTime <= 1)
        {
            shopdata.CycleTime = 1f;
            shopdata.EarningsPerSecond = shopdata.Gain * shopdata.TargetBuffer.Speed * _playerInfo.DoubleSpeedBuffer;
            shopdata.EarningsPerSecondWithoutInverst = shopdata.GainWithoutInverst * shopdata.TargetBuffer.Speed * _playerInfo.DoubleSpeedBuffer;
            return;
        }
        // Otherwise earnings per second are gain per cycle divided by cycle seconds; with the
        // 3-second cycle above, that is Gain / 3.
        shopdata.EarningsPerSecond = shopdata.Gain / shopdata.CycleTime;
        shopdata.EarningsPerSecondWithoutInverst = shopdata.GainWithoutInverst / shopdata.CycleTime;
    }

    public void TargetCompleted(TargetBuffer buffer)
    {
        this._playerInfo.TargetCompletedTimesSum++;
        // Shop ID 11 applies the reward to every shop and to the player-wide TargetBuffer. Every
        // shop's buffers change and are recomputed, but only unlocked shops are summed.
        if (buffer.ShopID == 11)
        {
            _playerInfo.TargetBuffer.Speed *= buffer.Speed;
            _playerInfo.TargetBuffer.Profit *= buffer.Profit;
            _playerInfo.TargetBuffer.Level = buffer.Level;
            _playerInfo.EarningsPerSecond = 0;
            _playerInfo.EarningsPerSecondWithoutInverst = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
            {
                kv.Value.TargetBuffer.Profit *= buffer.Profit;
                kv.Value.TargetBuffer.Speed *= buffer.Speed;
                setShopValues(kv.Value);
                if (kv.Value.IsLock)
                {
                    continue;
                }
                _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
                _playerInfo.EarningsPerSecondWithoutInverst += kv.Value.EarningsPerSecondWithoutInverst;
            }
        }
        else
        {
            ShopData shopData = _playerInfo.CurrentShopDataDic[buffer.ShopID];
            shopData.TargetBuffer.Level = buffer.Level;
            // Shop 1 rewards work differently. A Speed of 0 multiplies shop 1's own speed by the
            // Profit value. Any other Speed is taken as the ID of a shop whose profit is
            // multiplied. For example, Speed 3 with Profit 2 doubles shop 3's profit.
            if (buffer.ShopID == 1)
            {
                if (buffer.Speed == 0)
                {
                    shopData.TargetBuffer.Speed *= buffer.Profit;
                }
                else
                {
                    ShopData shopData2 = _playerInfo.CurrentShopDataDic[(int)(double)buffer.Speed];
                    shopData2.TargetBuffer.Profit *= buffer.Profit;
                    setShopValues(shopData2);
                }
            }
            else
            {
                // For the other shops, both buffers of the named shop are multiplied.
                shopData.TargetBuffer.Speed *= buffer.Speed;
                shopData.TargetBuffer.Profit *= buffer.Profit;
            }
            // The named shop is recomputed in every case, and the player totals are then rebuilt
            // from the unlocked shops.
            setShopValues(shopData);
            _playerInfo.EarningsPerSecond = 0;
            _playerInfo.EarningsPerSecondWithoutInverst = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv2 in _playerInfo.CurrentShopDataDic)
            {
                if (kv2.Value.IsLock)
                {
                    continue;
                }
                _playerInfo.EarningsPerSecond += kv2.Value.EarningsPerSecond;
                _playerInfo.EarningsPerSecondWithoutInverst += kv2.Value.EarningsPerSecondWithoutInverst;
            }
        }
    }

    public void SuccessEffortCompleted(SuccessEffortPanelData data)
    {
        // Each achievement id gives its buffer only once. Shop ID 11 multiplies the buffer of
        // every shop; any other ID multiplies only that shop's buffer.
        if (!PlayerInfo.AlreadyCompletedSuccessEffortList.Contains(data.id))
        {
            PlayerInfo.AlreadyCompletedSuccessEffortList.Add(data.id);
            if (data.shopID == 11)
            {
                _playerInfo.EarningsPerSecond = 0;
                _playerInfo.EarningsPerSecondWithoutInverst = 0;
                foreach (System.Collections.Generic.KeyValuePair<int, ShopData> item in _playerInfo.CurrentShopDataDic)
                {
                    item.Value.SuccessEffortBuffer *= data.buffer;
                    setShopValues(item.Value);
                    if (!item.Value.IsLock)
                    {
                        _playerInfo.EarningsPerSecond += item.Value.EarningsPerSecond;
                        _playerInfo.EarningsPerSecondWithoutInverst += item.Value.EarningsPerSecondWithoutInverst;
                    }
                }
                return;
            }
            ShopData shopData = _playerInfo.CurrentShopDataDic[data.shopID];
            shopData.SuccessEffortBuffer *= data.buffer;
            setShopValues(shopData);
            _playerInfo.EarningsPerSecond = 0;
            _playerInfo.EarningsPerSecondWithoutInverst = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, ShopData> item2 in _playerInfo.CurrentShopDataDic)
            {
                if (!item2.Value.IsLock)
                {
                    _playerInfo.EarningsPerSecond += item2.Value.EarningsPerSecond;
                    _playerInfo.EarningsPerSecondWithoutInverst += item2.Value.EarningsPerSecondWithoutInverst;
                }
            }
        }
    }

    /// <summary>
    /// 更换升级次数（花费购买模式）
    /// </summary>
    public void MiddleTopLine_ChangeBuyTimes()
    {
        // Steps cycle 1, 2, 3, 4 and back to 1. Steps 1 to 3 buy 1, 10 or 100 levels, and step 4
        // buys as many levels as the money covers.
        _playerInfo.UpgradeStep++;
        if (_playerInfo.UpgradeStep > 4) _playerInfo.UpgradeStep = 1;

        // Entering step 4 zeroes the player and shop counts, so the step-4 search in
        // calculationUpgradeTimes counts up from zero.
        if (_playerInfo.UpgradeStep == 4)
            _playerInfo.UpgradeTimes = 0;

        using (System.Collections.Generic.Dictionary<int, ShopData>.Enumerator enumerator = _playerInfo.CurrentShopDataDic.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                System.Collections.Generic.KeyValuePair<int, ShopData> kv = enumerator.Current;
                if (kv.Value.IsLock == false)
                {
                    // Each unlocked shop gets its own next-frame recompute. The lambda captures
                    // the kv declared inside this pass of the loop.
                    kv.Value.UpgradeTimes = 0;
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        calculationUpgradeTimes(kv.Value, kv.Value.Level);
                    });
                }
            }
        }
    }

    /// <summary>
    /// 计算能升级的次数（花费购买模式）
    /// </summary>
    public void calculationUpgradeTimes(bool clearTimes = false)
    {
        // Sets the player-wide count for steps 1 to 3. In step 4 the player count is left
        // unchanged, and each shop finds its own count.
        switch (_playerInfo.UpgradeStep)
        {
            case 1:
                _playerInfo.UpgradeTimes = 1;
                break;
            case 2:
                _playerInfo.UpgradeTimes = 10;
                break;
            case 3:
                _playerInfo.UpgradeTimes = 100;
                break;
            default:
                break;
        }
        using (System.Collections.Generic.Dictionary<int, ShopData>.Enumerator enumerator = _playerInfo.CurrentShopDataDic.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                System.Collections.Generic.KeyValuePair<int, ShopData> kv = enumerator.Current;
                if (!kv.Value.IsLock)
                {
                    // Seeding UpgradeTimes with 1 makes the step-4 search start two levels above
                    // the current one, with the first level assumed.
                    if (clearTimes)
                    {
                        kv.Value.UpgradeTimes = 1;
                    }
                    calculationUpgradeTimes(kv.Value, kv.Value.Level);
                }
            }
        }
    }

    /// <summary>
    /// 计算升级次数（花费购买模式）
    /// </summary>
    public void calculationUpgradeTimes(ShopData shop, int currentLevel)
    {
        // Handles a fixed step or step 4. A fixed step buys up to 1, 10 or 100 levels, clamped at
        // the top level. Step 4 walks upward while BaiJiaMoney covers the cumulative cost.
        shop.UpgradeStep = _playerInfo.UpgradeStep;
        if (_playerInfo.UpgradeStep != 4) //only step to 1 10 100
        {
            switch (_playerInfo.UpgradeStep)
            {
                case 1:
                    shop.UpgradeTimes = 1;
                    break;
                case 2:
                    shop.UpgradeTimes = 10;
                    break;
                case 3:
                    shop.UpgradeTimes = 100;
                    break;
                default:
                    break;
            }
            // For example, at level 5 with step 2 and a top level of 9, maxLvl is 15 and is
            // clamped to 9, so the shop buys 4 levels.
            int maxLvl = shop.Level + shop.UpgradeTimes;
            if (maxLvl > shop.LevelDataDic.Count - 1)
            {
                maxLvl = shop.LevelDataDic.Count - 1;
                shop.UpgradeTimes = maxLvl - shop.Level;
            }
            LevelData lvlData = shop.LevelDataDic[maxLvl];
            // The price is the difference of running totals, which covers the rows from Level + 1
            // through maxLvl.
            shop.UpgradeCost = lvlData.MaxUpgradeCost - shop.LevelDataDic[shop.Level].MaxUpgradeCost;

        }
        else
        {
            // buyTimes carries on from the existing count. The loop stops at the first level the
            // money cannot cover, or when LevelDataDic has no further key.
            int buyTimes = shop.UpgradeTimes;
            for (int key = currentLevel + 1 + shop.UpgradeTimes; shop.LevelDataDic.ContainsKey(key); key++)
            {
                LevelData lvlData = shop.LevelDataDic[key];
                valsano.Core.LargeValue u = lvlData.MaxUpgradeCost - shop.LevelDataDic[currentLevel].MaxUpgradeCost;
                // For example, at level 5 with money 100 and running totals of 50, 70, 100, 140
                // and 190 for levels 5 to 9, levels 6, 7 and 8 cost 20, 50 and 90 and are bought.
                // The check then fails at level 9, leaving 3 levels for 90.
                if (_playerInfo.BaiJiaMoney - u < 0f)
                {
                    // If even the previous level is out of reach, the shop falls back to one level
                    // at that level's own cost.
                    if (_playerInfo.BaiJiaMoney - (shop.LevelDataDic[key - 1].MaxUpgradeCost - shop.LevelDataDic[currentLevel].MaxUpgradeCost) < 0f)
                    {
                        shop.UpgradeTimes = 1;
                        shop.UpgradeCost = shop.LevelDataDic[currentLevel + 1].UpgradeCost;
                    }
                    break;
                }
                shop.UpgradeTimes = ++buyTimes;
                shop.UpgradeCost = u;

            }
            // Nothing was affordable from zero, so the shop shows one level at the next row's
            // cost. If no next row exists, the cost stays unchanged.
            if (buyTimes == 0)
            {
                shop.UpgradeTimes = 1;
                if (shop.LevelDataDic.ContainsKey(shop.Level + 1))
                {
                    shop.UpgradeCost = shop.LevelDataDic[shop.Level + 1].UpgradeCost;
                }
            }
        }
    }

    /// <summary>
    /// 投资选项
    /// </summary>
    /// <param name="inverstData"></param>
    /// <param name="earning"></param>
    public void inverst(InverstData inverstData, bool earning = true)
    {
        // Returns without any effect when the cost exceeds BaiJiaMoney. Otherwise counters rise
        // and the cost is deducted.
        valsano.Core.LargeValue money = _playerInfo.BaiJiaMoney - inverstData.CoinLargeValue;
        if (money < 0f)
        {
            return;
        }
        _playerInfo.InverstTimes++;
        _playerInfo.Task_InvstTimes++;
        _playerInfo.BaiJiaMoney = money;
        // Shop ID 11 applies the buffer to every shop; any other ID changes only that shop.
        if (inverstData.ShopID != 11)
        {
            ShopData shop = _playerInfo.CurrentShopDataDic[inverstData.ShopID];
            shop.InverstBuffer = shop.InverstBuffer * inverstData.buffer;
            setShopValues(shop);
            if (earning)
            {
                // Only EarningsPerSecond is rebuilt, because InverstBuffer is not a factor of
                // GainWithoutInverst. earning set to false skips the sum, so inversts can total
                // once at the end.
                _playerInfo.EarningsPerSecond = 0;
                foreach (System.Collections.Generic.KeyValuePair<int, ShopData> v in _playerInfo.CurrentShopDataDic)
                {
                    if (!v.Value.IsLock)
                    {
                        _playerInfo.EarningsPerSecond += v.Value.EarningsPerSecond;
                    }
                }
            }
        }
        else
        {
            if (earning)
            {
                _playerInfo.EarningsPerSecond = 0;
            }
            foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
            {
                ShopData value = kv.Value;
                value.InverstBuffer = value.InverstBuffer * inverstData.buffer;
                setShopValues(value);
                if (earning && !kv.Value.IsLock)
                {
                    _playerInfo.EarningsPerSecond = _playerInfo.EarningsPerSecond + kv.Value.EarningsPerSecond;
                }
            }
        }
        // Looked up through the dictionary by ID, so the stored entry is marked even when
        // inverstData is a different instance.
        _playerInfo.InverstDataDic[inverstData.ID].IsInversted = true;
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void inversts()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, InverstData> kv in _playerInfo.InverstDataDic)
        {
            if (kv.Value.IsInversted)
            {
                continue;
            }
            // Tries every investment not yet made, in dictionary order. Any that cannot be
            // afforded at that moment returns early and stays unmarked.
            inverst(kv.Value, false);
        }
        _playerInfo.EarningsPerSecond = 0;
        foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
        {
            if (!kv.Value.IsLock)
            {
                _playerInfo.EarningsPerSecond = _playerInfo.EarningsPerSecond + kv.Value.EarningsPerSecond;
            }
        }

        // A single full recompute with clearTimes set follows the batch.
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(true);
        });
    }

    /// <summary>
    /// 设置黑卡
    /// </summary>
    /// <param name="num"></param>
    public void SetHeiKaNum(ulong num)
    {
        _playerInfo.HeiKaNumber = num;
    }

    /// <summary>
    /// 设置入库按钮是否处于冷却状态
    /// </summary>
    public void SetSUPPanelIsOnCD(bool isOnCD)
    {
        // The flag is stored first. Until tutorial 8 is complete, nothing else happens.
        _playerInfo.IsOnCD_In_SUP = isOnCD;

        if ((_playerInfo.Tutorial_8_IsCompleted == false)) { return; }
        if (isOnCD == true)
        {
            _playerInfo.SUPTimes++;
            _playerInfo.Task_SUPTimes++;
            _playerInfo.SUP_StartCDTime = System.DateTime.Now;
            // Entering cooldown grants earnings for SUP_DefaultAddTimeDur seconds, also added to
            // both burned totals. For example, 50 per second over 7200 seconds adds 360000.
            _playerInfo.BaiJiaMoney += _playerInfo.EarningsPerSecond * _playerInfo.SUP_DefaultAddTimeDur;
            _playerInfo.CumulativeBurnedMoney += _playerInfo.EarningsPerSecond * _playerInfo.SUP_DefaultAddTimeDur;
            _playerInfo.CurrentBurnedMoney += _playerInfo.EarningsPerSecond * _playerInfo.SUP_DefaultAddTimeDur;
            Main.Instance.NextFrameRunAction(() =>
            {
                calculationUpgradeTimes(false);
            });
        }
    }

    public void SetHaiTianIsOnCD(bool isOnCD)
    {
        _playerInfo.HaiTian_IsOnCD = isOnCD;
        if (isOnCD == true)
        {
            // The start time is only reset when cooldown begins. Setting the flag to false leaves
            // the last start time in place.
            _playerInfo.HaiTianReadyStartTime = System.DateTime.Now;
        }
    }

    public void HaitianPanel_Result(int type)
    {
        valsano.Core.LargeValue p;
        // With zero earnings without investment, the multiplier is 1, type is ignored and levels
        // are not reset.
        if (_playerInfo.EarningsPerSecondWithoutInverst == 0)
        {
            p = 1f;
        }
        else
        {
            // Multiplier = burned money / (250 * earnings per second saved at the last party). For
            // example, 1000000 burned against the default 160 gives 1000000 / 40000 = 25.
            p = _playerInfo.CurrentBurnedMoney / (250 * _playerInfo.AfterPartyEarningsPerSecondWithoutInverst);
            UnityEngine.Debug.Log("renqi" + p.ToViewString());
            UnityEngine.Debug.Log("转生前每秒总收益" + _playerInfo.AfterPartyEarningsPerSecondWithoutInverst.ToViewString());
            UnityEngine.Debug.Log("烧钱数" + _playerInfo.CurrentBurnedMoney.ToViewString());

            if (type > 0)
            {
                // A positive type doubles the multiplier and keeps shop levels. Otherwise every
                // shop drops to level 1 and "ProgressInitialize" is sent.
                p *= 2;
            }
            else
            {
                foreach (System.Collections.Generic.KeyValuePair<int, ShopData> item in _playerInfo.CurrentShopDataDic)
                {
                    ShopData sd = item.Value;
                    sd.Level = 1;
                    UnityEngine.Debug.Log("商铺等级归零");
                    UnityEngine.Debug.Log((_playerInfo.EarningsPerSecond * p).ToViewString());
                }
                valsano.Core.MainCommand.Send("ProgressInitialize");
            }
        }
        // The saved earnings use EarningsPerSecond before the investment reset below, so the next
        // party's divisor includes this round's investment buffers.
        _playerInfo.AfterPartyEarningsPerSecondWithoutInverst = _playerInfo.EarningsPerSecond * p;
        UnityEngine.Debug.Log("每秒收益" + _playerInfo.EarningsPerSecond.ToViewString());
        UnityEngine.Debug.Log((250 * _playerInfo.AfterPartyEarningsPerSecondWithoutInverst).ToViewString());
        UnityEngine.Debug.Log("renqi" + p.ToViewString());
        _playerInfo.HaiTianRenqiAdded = p;
        UnityEngine.Debug.Log("CurrentHotValue" + _playerInfo.CurrentHotValue.ToViewString());
        // Popularity compounds: it is multiplied into every shop's gain through setShopValues, so
        // a multiplier of 25 makes later gains 25 times larger.
        _playerInfo.CurrentHotValue = _playerInfo.CurrentHotValue * p;
        UnityEngine.Debug.Log("CurrentHotValue" + _playerInfo.CurrentHotValue.ToViewString());
        _playerInfo.CurrentBurnedMoney = 0;
        var dic = _playerInfo.InverstDataDic;
        // Clears every investment so all can be bought again. Each shop's InverstBuffer goes back
        // to 1, the shops are recomputed, and EarningsPerSecond is rebuilt from unlocked shops.
        foreach (System.Collections.Generic.KeyValuePair<string, InverstData> kv in dic)
        {
            kv.Value.IsInversted = false;
        }
        _playerInfo.EarningsPerSecond = 0;
        foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
        {
            kv.Value.InverstBuffer = 1;
            setShopValues(kv.Value);
            if (!kv.Value.IsLock)
            {
                _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
            }
        }
        _playerInfo.HaiTianPartyNumber++;
        _playerInfo.Task_HaitianNumber++;
    }

    public void SetBaiJiaTianTuanNumber(int num)
    {
        _playerInfo.BaiJiaTianTuanNumber = (ulong)num;
    }

    //百家天团升级
    public void BaijiaTianTuanUpgrade(System.Collections.Generic.List<Figure> figures)
    {
        // Figure i maps to shop i + 1, and index 10 (shop 11) applies to every shop. setShopValues
        // recomputes BaiJiaTianTuanBuffer from BaijiaTianTuanLevel, so the figure level assigned
        // here only decides whether the shop is recomputed.
        for (int i = 0; i < figures.Count; i++)
        {
            int shopID = i + 1;
            if (shopID == 11)
            {
                _playerInfo.EarningsPerSecond = 0;
                _playerInfo.EarningsPerSecondWithoutInverst = 0;
                foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
                {
                    ShopData shopData = kv.Value;
                    shopData.BaiJiaTianTuanBuffer = figures[i].Level + 1;
                    if (shopData.BaiJiaTianTuanBuffer > 1)
                    {
                        setShopValues(shopData);
                    }
                    if (kv.Value.IsLock)
                    {
                        continue;
                    }
                    _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
                    _playerInfo.EarningsPerSecondWithoutInverst += kv.Value.EarningsPerSecondWithoutInverst;
                }
            }
            else
            {
                ShopData shopData2 = _playerInfo.CurrentShopDataDic[shopID];
                shopData2.BaiJiaTianTuanBuffer = figures[i].Level + 1;
                // A figure still at level 0 returns from the method, so the figures after it are
                // not processed in this call.
                if (shopData2.BaiJiaTianTuanBuffer <= 1)
                {
                    return;
                }
                setShopValues(shopData2);
                _playerInfo.EarningsPerSecond = 0;
                _playerInfo.EarningsPerSecondWithoutInverst = 0;
                foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv2 in _playerInfo.CurrentShopDataDic)
                {
                    if (!kv2.Value.IsLock)
                    {
                        _playerInfo.EarningsPerSecond += kv2.Value.EarningsPerSecond;
                        _playerInfo.EarningsPerSecondWithoutInverst += kv2.Value.EarningsPerSecondWithoutInverst;
                    }
                }
            }
        }
    }

    public void ExpandPanel_AllAddAction(int n)
    {
        _playerInfo.EarningsPerSecond = 0;
        _playerInfo.EarningsPerSecondWithoutInverst = 0;
        foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
        {
            ShopData shopData = kv.Value;
            // The expand buffer grows by adding, not by multiplying. For example, 1 + 2 = 3
            // triples every shop's gain.
            shopData.ExpandBuffer = shopData.ExpandBuffer + n;
            setShopValues(shopData);
            if (!kv.Value.IsLock)
            {
                _playerInfo.EarningsPerSecond = _playerInfo.EarningsPerSecond + kv.Value.EarningsPerSecond;
                _playerInfo.EarningsPerSecondWithoutInverst = _playerInfo.EarningsPerSecondWithoutInverst + kv.Value.EarningsPerSecondWithoutInverst;
            }
        }
    }

    public void DoubleSpeed()
    {
        // Each purchase adds one fifth of the maximum duration. A running boost is extended but
        // capped at the maximum from now. For example, with a maximum of 3600, 3000 seconds left
        // plus 720 is cut back to 3600.
        double cdOffTime = (_playerInfo.DoubleSpeedEndDateTime - System.DateTime.Now).TotalSeconds;
        if (cdOffTime <= 0)
        {
            _playerInfo.DoubleSpeedEndDateTime = System.DateTime.Now.AddSeconds(_playerInfo.DoubleSpeedMaxTimeDur / 5);
        }
        else
        {
            _playerInfo.DoubleSpeedEndDateTime = _playerInfo.DoubleSpeedEndDateTime.AddSeconds(_playerInfo.DoubleSpeedMaxTimeDur / 5);
            if ((_playerInfo.DoubleSpeedEndDateTime - System.DateTime.Now).TotalSeconds > _playerInfo.DoubleSpeedMaxTimeDur)
            {
                _playerInfo.DoubleSpeedEndDateTime = System.DateTime.Now.AddSeconds(_playerInfo.DoubleSpeedMaxTimeDur);
            }
        }
        _playerInfo.DoubleSpeedTimes++;
        // Shops read this buffer only when setShopValues next runs for them; this method does not
        // recompute them.
        _playerInfo.DoubleSpeedBuffer = 2;
        _playerInfo.Task_DoubleSpeedTimes++;
    }

    public void SetOffLineTime()
    {
        _playerInfo.LastOffLineTime = System.DateTime.Now;
    }

    public void SetBaijiaRoadPanel_Getd(BaijiaRoadPanelData item)
    {
        // Marks the first entry with the same ID as claimed. The 30 black cards are added whether
        // or not a match was found.
        for (int i = 0; i < _playerInfo.BaijiaRoadPanelDataList.Count; i++)
        {
            BaijiaRoadPanelData item2 = _playerInfo.BaijiaRoadPanelDataList[i];
            if (item2.ID == item.ID)
            {
                item2.IsGet = true;
                break;
            }
        }
        _playerInfo.HeiKaNumber += 30;
    }

    public void SetBaijiaMoney(valsano.Core.LargeValue m)
    {
        _playerInfo.BaiJiaMoney = m;
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void AddBaijiaMoney(valsano.Core.LargeValue m)
    {
        _playerInfo.BaiJiaMoney += m;
        // The result is clamped at zero, so subtracting more than the balance leaves 0 rather than
        // a negative amount.
        if (_playerInfo.BaiJiaMoney < 0)
        {
            _playerInfo.BaiJiaMoney = 0;
        }
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void GetOffLineMoney(valsano.Core.LargeValue m)
    {
        _playerInfo.BaiJiaMoney += m;
        _playerInfo.CurrentBurnedMoney += m;
        _playerInfo.CumulativeBurnedMoney += m;
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void GetOffLineDoubleMoney(valsano.Core.LargeValue m)
    {
        _playerInfo.BaiJiaMoney += m;
        _playerInfo.CurrentBurnedMoney += m;
        _playerInfo.CumulativeBurnedMoney += m;
        // Same as GetOffLineMoney, plus the lifetime and daily counters for the doubled claim.
        _playerInfo.OffMoneyTimes++;
        _playerInfo.Task_OffLineDoubleMoneyTimes++;
        Main.Instance.NextFrameRunAction(() =>
        {
            calculationUpgradeTimes(false);
        });
    }

    public void AddHeika(ulong n)
    {
        _playerInfo.HeiKaNumber += n;
    }

    public void TitleChanged(string title)
    {
        _playerInfo.CurrentTitle = title;
        // Only on Android: the title's position in the title list, counted from 1, is reported,
        // and 0 is reported when the title is not found.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            int lvl = 0;
            for (int i = 0; i < PlayerPanelMediator.Instance._playerPanelTitleDataList.Count; i++)
            {
                if (PlayerPanelMediator.Instance._playerPanelTitleDataList[i].title == title)
                {
                    lvl = i + 1;
                    break;
                }
            }
            JuLiangSDK.gt_levelup(lvl);
        }
    }

    public void ShopLevelChanged(RandomEventData data)
    {
        // Only shops 1 to 10 are affected. A shop already at the top level shows the tip and is
        // left unchanged.
        if (data.ShopID > 0 && data.ShopID < 11)
        {
            ShopData shopdata = _playerInfo.CurrentShopDataDic[data.ShopID];
            if (shopdata.Level >= shopdata.LevelDataDic.Count - 1)
            {
                valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "已达到等级上限！");
                return;
            }
            // The new level is kept at 1 or higher. When it is clamped, delta records the real
            // change: level 3 with an effect of -5 gives target 1 and delta -2.
            int target = shopdata.Level + data.LevelEffect;
            int delta = 0;
            if (target < 1)
            {
                target = 1;
                delta = 1 - shopdata.Level;
            }
            else
            {
                delta = data.LevelEffect;
            }
            // The upper clamp limits the level only; delta keeps the full LevelEffect.
            if (target >= shopdata.LevelDataDic.Count - 1)
            {
                target = shopdata.LevelDataDic.Count - 1;
            }
            shopdata.Level = target;
            _playerInfo.AllLevelSum += delta;
            _playerInfo.Task_AllLevl += delta;
            JuLiangSDK.gt_company(shopdata.ID, shopdata.Level);

            if (shopdata.ID == 1)
            {
                int leave = 0;
                if (shopdata.Level > 1000)
                {
                    leave = 21;
                }
                else if (shopdata.Level <= 50)
                {
                    leave = 0;
                }
                else
                {
                    leave = shopdata.Level / 50;
                }
                UnityEngine.Debug.Log("上报 gt_leave lev =" + leave);
                if (leave > _playerInfo.leave_first_lev)
                {
                    long leave_mult;
                    double leave_v;
                    valsano.Core.LargeValue.GetValueAndMultipleOfDouble(_playerInfo.BaiJiaMoney.Value, out leave_v, out leave_mult);
                    leave_mult += _playerInfo.BaiJiaMoney.Multiple;
                    long p = leave_mult / 4 + 1;
                    if (p > 20)
                    {
                        p = 21;
                    }
                    for (int i = _playerInfo.leave_first_lev + 1; i < leave; i++)
                    {
                        JuLiangSDK.gt_leave(i, (int)p);
                    }
                    JuLiangSDK.gt_leave(leave, (int)p);
                    _playerInfo.leave_first_lev = leave;
                }
            }

            // Base gain moves by delta levels of LevelMoney, so a negative delta lowers it.
            shopdata.DefaultGain += delta * shopdata.LevelMoney;
            _playerInfo.Task_ShopLevelDic[shopdata.ID].currentAddLevel = shopdata.Level - _playerInfo.Task_ShopLevelDic[shopdata.ID].startLevel;
            setShopValues(shopdata);
            _playerInfo.Task_Level = 0;
            _playerInfo.EarningsPerSecond = 0;
            _playerInfo.EarningsPerSecondWithoutInverst = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, ShopData> kv in _playerInfo.CurrentShopDataDic)
            {
                if (kv.Value.IsLock)
                {
                    continue;
                }
                if (kv.Value.Level > _playerInfo.MaxLevel)
                {
                    _playerInfo.MaxLevel = kv.Value.Level;
                }
                if (_playerInfo.Task_ShopLevelDic[kv.Value.ID].currentAddLevel > _playerInfo.Task_Level)
                {
                    _playerInfo.Task_Level = _playerInfo.Task_ShopLevelDic[kv.Value.ID].currentAddLevel;
                }
                _playerInfo.EarningsPerSecond += kv.Value.EarningsPerSecond;
                _playerInfo.EarningsPerSecondWithoutInverst += kv.Value.EarningsPerSecondWithoutInverst;
            }
            Main.Instance.NextFrameRunAction(() =>
            {
                // Only the affected shop's upgrade count and cost are recomputed, on the next
                // frame.
                calculationUpgradeTimes(shopdata, shopdata.Level);
            });
        }
    }

    public void NewDay()
    {
        // Resets the daily task state, for example the login flags, daily counters and received
        // task list.
        _playerInfo.Task_isReceiveLoginTask_EveningTask = false;
        _playerInfo.Task_isReceiveLoginTask_NoonTask = false;
        _playerInfo.BlackCardTime = 0;
        // These daily values are written to PlayerPrefs here, separately from SavePlayInfoData.
        UnityEngine.PlayerPrefs.SetInt("BlackCardTime", _playerInfo.BlackCardTime);
        _playerInfo.Task_HaitianNumber = 0;
        _playerInfo.Task_AllLevl = 0;
        _playerInfo.Task_Level = _playerInfo.MaxLevel;
        _playerInfo.Task_SUPTimes = 0;
        _playerInfo.Task_DoubleSpeedTimes = 0;
        _playerInfo.Task_OffLineDoubleMoneyTimes = 0;
        _playerInfo.Task_BuildTimesUseLicenseTimes = 0;
        _playerInfo.Task_InvstTimes = 0;
        _playerInfo.Task_AlreadyReceiveTaskList.Clear();
        foreach (System.Collections.Generic.KeyValuePair<int, TaskAllShopLevel> kv in _playerInfo.Task_ShopLevelDic)
        {
            // Each shop's daily start level becomes its current level, so currentAddLevel counts
            // only levels gained from now on. Every key here comes from the shop table, so the
            // lookup in CurrentShopDataDic finds each one.
            _playerInfo.Task_ShopLevelDic[kv.Key].startLevel = _playerInfo.CurrentShopDataDic[kv.Key].Level;
            _playerInfo.Task_ShopLevelDic[kv.Key].currentAddLevel = 0;
        }
        _playerInfo.Task_Level = 0;
        _playerInfo.DoubleTimeRewardTimes = 0;

        UnityEngine.PlayerPrefs.SetInt("DoubleTimeRewardTimes", _playerInfo.DoubleTimeRewardTimes);
        // Daily ad uses for the team button are set back to 3 and saved at once.
        _playerInfo.BaijiaTianTuanButtonAdTimes = 3;
        UnityEngine.PlayerPrefs.SetInt("BaijiaTianTuanButtonAdTimes", _playerInfo.BaijiaTianTuanButtonAdTimes);
    }
}
