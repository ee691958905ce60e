/*
 * Runs the game's tutorial flow by listening for MainCommand messages and choosing which step to
 * show on the TutorialPanel component. Each "PlayerInfo_Update" goes to updataData, which stores
 * the PlayerInfo, closes the black panel once, and opens tutorials according to the player's
 * completion flags and this class's running flags. OpenTutorial gathers the TutorialDataList
 * entries whose ID matches and hands them to the panel, either at once or after a short delay. The
 * other handlers react to UI events (unlock, shop upgrade, rank, double speed, invest, SUP,
 * achievements) by moving the panel forward with ButtonClicked while the matching tutorial is
 * unfinished. _tutorialPanel is only set in Open, and _playerInfo only in updataData, so the
 * handlers depend on both having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenreVo.core.AssetManagement;
using DG.Tweening;
using valsano;
using valsano.Core;


/// <summary>
/// Mediator for the tutorial panel; its state is the cached panel and player info plus one running
/// flag for each tutorial step.
/// </summary>
public class TutorialPanelMediator : valsano.Core.BaseMediator
{
    #region Public Methods
    /// <summary>
    /// 简易教程模式
    /// </summary>
    private bool isSimpleTutorial = true;  //新手

    /// <summary>
    /// Creates the single instance on first access and returns that same object afterwards.
    /// </summary>
    public static TutorialPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TutorialPanelMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        // Passes the panel name "TutorialPanel", the same name Open later looks up with
        // GameObject.Find.
        Init("TutorialPanel");


        Effect = DisplayEffect.None;
        // Player info updates drive the flow: every update re-checks which tutorial should be
        // opened.
        MainCommand.Register("PlayerInfo_Update", updataData);

        //教程界面
        MainCommand.Register("TutorialPanel_Open", openTutorial);
        MainCommand.Register("TutorialPanel_Close", () =>
        {
            Close(true);
            Debug.Log("新手教程界面关闭");
        });

        //指引金库升级
        MainCommand.Register("MiddlePanel_UnLockButton_Clicked_CanUnLock", middlePanel_UnLockButton_Clicked_CanUnLock);

        //指引卡池升级
        MainCommand.Register("MiddlePanel_ShopUpgrade", middlePanel_ShopUpgrade);

        //=指引排行榜升级==
        MainCommand.Register("RankPanel_Open", rankPanelOpen);

        //==双倍速度面板打开成功
        MainCommand.Register("DownBtnPanel_DoubleOpenButton_Clicked", doubleOpen);
        MainCommand.Register("DoubleSpeedPanel_DoubleButtonClicked", doubleClicked);
        //改成投入面板
        MainCommand.Register("InvestPanel_InvestButton_Clicked", investPanel_InvestButton_Clicked);
        // Invest All uses the same handler and passes null, because that handler never reads its
        // argument.
        MainCommand.Register("InvestPanel_InvestAllButton_Clicked", () => { investPanel_InvestButton_Clicked(null); });

        //测试代码
        MainCommand.Register("testForAn_1", testForAn_1);
       
       
        // SUP and achievement events set isSupOpend and isSuccessEffortPanelOpen, which updataData
        // reads before opening tutorials 8 and 9.
        MainCommand.Register("SUPPanel_Open", supOpend);
        MainCommand.Register("SUPPanel_FreeSUPButtonClicked", SUPPanel_FreeSUPButtonClicked);
        MainCommand.Register("PlayInfo_SuccessEffortCompleted", PlayInfo_SuccessEffortCompleted);
    }

    /// <summary>
    /// Marks the SUP panel as opened unless tutorial 8 is done or tutorial 9 is running, then
    /// re-runs updataData 0.01 s later so the tutorial 8 check sees the new flag.
    /// </summary>
    private void supOpend()
    {
        if (_playerInfo.Tutorial_8_IsCompleted) return;
        if (tutorial_9_running) return;
        isSupOpend = true;

        Main.Instance.Delay(0.01f, () =>
        {
            updataData(_playerInfo);
        });

    }
    private void SUPPanel_FreeCDButtonClicked()
    {
        if (_playerInfo.Tutorial_8_IsCompleted) return;
        _tutorialPanel.ButtonClicked();
    }
    /// <summary>
    /// During tutorial 8, a click on the free SUP button advances the tutorial panel by one step.
    /// </summary>
    private void SUPPanel_FreeSUPButtonClicked()
    {
        if (_playerInfo.Tutorial_8_IsCompleted) return;
        _tutorialPanel.ButtonClicked();
    }

    /// <summary>
    /// Shows an achievement tip once tutorial 6 is done, at least two achievements are complete and
    /// tutorial 8 is not running.
    /// </summary>
    private void PlayInfo_SuccessEffortCompleted(object _data)
    {
        if (_playerInfo.Tutorial_9_IsCompleted) return;

        if (_playerInfo.Tutorial_6_IsCompleted
            && _playerInfo.AlreadyCompletedSuccessEffortList.Count > 1
            && !tutorial_8_running
            && !isSuccessEffortPanelOpen)
        {
            // This flag is only ever set to true here, so the tip shows once per mediator, and the
            // next updataData can then open tutorial 9.
            isSuccessEffortPanelOpen = true;
            var data = _data as SuccessEffortPanelData;

            string _shopName = string.Empty;

            // Shop IDs below 11 are looked up in CurrentShopDataDic (for example, ID 3 gives shop
            // 3's Name, and a missing key throws KeyNotFoundException); IDs of 11 or more use one
            // fixed label for all shops.
            if (data.shopID < 11)
                _shopName = _playerInfo.CurrentShopDataDic[data.shopID].Name;
            else _shopName = "全体公司";

            // The tip text has three lines: the achievement title, the shop label, and the price
            // multiplier taken from data.buffer.
            string info = "成就：" + data.title
                 + "\n"
                 + _shopName
                 + "\n" + "价格×" + data.buffer;

            Main.Instance.Delay(0.1f, () =>
            {
                // Loads the icon asset asynchronously; the callback checks isDone and only acts
                // once loading has finished, then picks the sprite named by the achievement id.
                AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/SuccessEffort/图标", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 chengjiu url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            var sp = ar.Get<Sprite>(data.id.ToString());
                            // AutoDestroy is false, so the tip stays open until something else
                            // closes it.
                            MainCommand.Send("TargetTips_Open", new TargetTipsData { TipsText = info, TipsLogoSprite = sp, AutoDestroy = false });
                        }
                        else
                        {
                            Debug.LogError("加载 chengjiu 失败：" + ar.Error + " url: " + ar.URL);

                        }
                    }
                });
            });
        }
    }

    /// <summary>
    /// Counts calls and advances the panel on the tenth call and on every call after it. clickCount
    /// is never reset here, so call 11 also advances. Simple mode stops counting once tutorial 6 is
    /// done; the other mode stops once tutorial 5 is done.
    /// </summary>
    private void testForAn_1()
    {
        if (isSimpleTutorial == false)
        {
            if (_playerInfo.Tutorial_5_IsCompleted)
            {
                return;
            }

            clickCount = clickCount + 1;

            if (clickCount >= 10)
            {
                _tutorialPanel.ButtonClicked();
            }
        }
        else //简易模式
        {
            if (_playerInfo.Tutorial_6_IsCompleted)
            {
                return;
            }

            clickCount = clickCount + 1;

            if (clickCount >= 10)
            {
                _tutorialPanel.ButtonClicked();
            }
        }
    }

    //指引金库升级
    private void middlePanel_UnLockButton_Clicked_CanUnLock(object id)
    {
        // The id is unboxed as int, and only unlock ids 1 and 2 advance the panel. Outside simple
        // mode the handler stops only when both tutorial 5 and tutorial 6 are complete.
        if (isSimpleTutorial == false)
        {
            if (_playerInfo.Tutorial_5_IsCompleted && _playerInfo.Tutorial_6_IsCompleted)
            {
                return;
            }
            if ((int)id == 1 || (int)id == 2)
            {
                _tutorialPanel.ButtonClicked();
            }
        }
        else //简易模式
        {
            if (_playerInfo.Tutorial_6_IsCompleted)
            {
                return;
            }
            if ((int)id == 1 || (int)id == 2)
            {
                _tutorialPanel.ButtonClicked();
            }
        }
    }

    //指引卡池升级
    private void middlePanel_ShopUpgrade(object data)
    {
        // Advances the panel only when shop 1 reaches level 5 or higher: level 5 advances, level 4
        // does not.
        if (isSimpleTutorial == false)
        {
            if (_playerInfo.Tutorial_5_IsCompleted)
            {
                return;
            }
            ShopData shopData = data as ShopData;
            if (shopData.ID == 1 && shopData.Level >= 5)
            {
                _tutorialPanel.ButtonClicked();
            }
        }
        else //简易模式
        {
            if (_playerInfo.Tutorial_6_IsCompleted)
            {
                return;
            }
            ShopData shopData = data as ShopData;
            if (shopData.ID == 1 && shopData.Level >= 5)
            {
                _tutorialPanel.ButtonClicked();
            }
        }
    }

    //=指引排行榜升级==
    private void rankPanelOpen()
    {
        // Resets the mask, then one frame later finds ranking item 25 under the rank panel clone.
        // It shows that item's first child, puts the tutorial panel on top, and highlights the
        // item with the mask.
        if (_playerInfo == null || _playerInfo.Tutorial_5_IsCompleted) return;


        _tutorialPanel.MaskPanel.ResetMash();
        _tutorialPanel.MaskPanel.InitMaskPanel(null, null);

        _tutorialPanel.TalkButton.gameObject.SetActive(false);
        Main.Instance.NextFrameRunAction(() =>
        {
            ranking25 = GameObject.Find("Canvas/RankPanel(Clone)/MiddlePanel/RankPanel/rankingItem25").transform;
            ranking25.GetChild(0).gameObject.SetActive(true);
            _tutorialPanel.transform.SetAsLastSibling();
            _tutorialPanel.MaskPanel.ResetMash();
            _tutorialPanel.TalkButton.gameObject.SetActive(true);
            _tutorialPanel.PeopleImage.transform.parent.gameObject.SetActive(false);
            // Takes off the default ButtonClicked listener so that the next talk click runs the
            // custom handler added below.
            _tutorialPanel.TalkButton.onClick.RemoveListener(_tutorialPanel.ButtonClicked);

            _tutorialPanel.MaskPanel.InitMaskPanel(ranking25.GetComponent<RectTransform>(), (center) =>
            {
                _tutorialPanel.TalkButton.onClick.AddListener(() =>
                {
                    MainCommand.Send("RankPanel_Close");
                    _tutorialPanel.TalkButton.gameObject.SetActive(true);
                    // RemoveAllListeners clears the custom handler before ButtonClicked is added
                    // back, so after this click only the default listener remains.
                    _tutorialPanel.TalkButton.onClick.RemoveAllListeners();
                    _tutorialPanel.TalkButton.onClick.AddListener(_tutorialPanel.ButtonClicked);
                    _tutorialPanel.ButtonClicked();
                    _tutorialPanel.transform.SetAsLastSibling();
                    _tutorialPanel.PeopleImage.transform.parent.gameObject.SetActive(true);
                    // Collects the first child of every ranking row before destroying any of them,
                    // so the loop never walks a hierarchy while changing it.
                    Transform ranklist = ranking25.parent;
                    List<GameObject> gos = new List<GameObject>();
                    for (int i = 0; i < ranklist.childCount; i++)
                    {
                        gos.Add(ranklist.GetChild(i).GetChild(0).gameObject);
                    }
                    gos.ForEach((GameObject o) =>
                    {
                        GameObject.Destroy(o);
                    });
                });
            });
        });

    }

    /// <summary>
    /// While tutorial 6 is pending, resets the mask with no target when the double-speed panel
    /// opens.
    /// </summary>
    private void doubleOpen()
    {
        if (_playerInfo.Tutorial_6_IsCompleted)
        {
            return;
        }
        _tutorialPanel.MaskPanel.ResetMash();
        _tutorialPanel.MaskPanel.InitMaskPanel(null, null);

    }

    /// <summary>
    /// Closes the double-speed panel, shows the talk button again, advances the step and hides
    /// Shop3Panel.
    /// </summary>
    private void doubleClicked()
    {
        if (_playerInfo.Tutorial_6_IsCompleted)
        {
            return;
        }
        MainCommand.Send("DoubleSpeedPanel_Close");
        _tutorialPanel.TalkButton.gameObject.SetActive(true);
        _tutorialPanel.ButtonClicked();
        _tutorialPanel.Shop3Panel.SetActive(false);
    }

    /// <summary>
    /// Same pattern as the double-speed handler, for the invest panel; the data argument is not
    /// used.
    /// </summary>
    private void investPanel_InvestButton_Clicked(object data)
    {
        if (_playerInfo.Tutorial_6_IsCompleted)
        {
            return;
        }
        MainCommand.Send("InvestPanel_Close");
        _tutorialPanel.TalkButton.gameObject.SetActive(true);
        _tutorialPanel.ButtonClicked();
    }

    /// <summary>
    /// The scene object is looked up only on the first open. CurrentUI must be set before
    /// base.Open, and the TutorialPanel component is cached after it.
    /// </summary>
    public override void Open()
    {
        if (CurrentUI == null)
        {
            CurrentUI = GameObject.Find("TutorialPanel");
        }

        base.Open();

        if (_tutorialPanel == null)
        {
            _tutorialPanel = CurrentUI.GetComponent<TutorialPanel>();
        }
    }
   
    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// The command payload is unboxed to int; any other boxed type throws InvalidCastException.
    /// </summary>
    private void openTutorial(object _id)
    {
        OpenTutorial((int)_id);
    }


    #endregion

    /// <summary>
    /// Opens the panel, raises it above its siblings and passes the mode on. It then hands
    /// UpdateData every TutorialDataList entry whose ID equals id; an id with no matching entries,
    /// such as -1 if none exist, gives an empty list.
    /// </summary>
    private void OpenTutorial(int id)
    {
        Open();
        Debug.Log("新手教程界面打开" + ": id = " + id);
        CurrentUI.transform.SetAsLastSibling();

        _tutorialPanel.isSimpleTutorial = isSimpleTutorial;

        // Id 0 runs at once and sets the black panel to opaque black (Color's alpha defaults to
        // 1). Ids 8 and 9 wait one frame, and every other id waits 0.05 s.
        if (id == 0)
        {
            //显示新手界面
            GameObject.Find("BlackPanel").GetComponent<Image>().color = new Color(0, 0, 0);

            List<TutorialPanelData> list = new List<TutorialPanelData>();
            foreach (var item in _playerInfo.TutorialDataList)
            {
                if (item.ID == id)
                {
                    list.Add(item);
                }
            }
            _tutorialPanel.UpdateData(_playerInfo, list, id);
        }
        else if (id == 8 || id == 9)
        {
            Main.Instance.NextFrameRunAction(() =>
           {
               List<TutorialPanelData> list = new List<TutorialPanelData>();
               foreach (var item in _playerInfo.TutorialDataList)
               {
                   if (item.ID == id)
                   {
                       list.Add(item);
                   }
               }
               _tutorialPanel.UpdateData(_playerInfo, list, id);
           });
        }
        else
        {
            Main.Instance.Delay(0.05f, () =>
            {
                List<TutorialPanelData> list = new List<TutorialPanelData>();
                foreach (var item in _playerInfo.TutorialDataList)
                {
                    if (item.ID == id)
                    {
                        list.Add(item);
                    }
                }
                _tutorialPanel.UpdateData(_playerInfo, list, id);
            });
        }


    }

  
    /// <summary>
    /// Stores the player info and opens the next tutorial. Example in simple mode with a new
    /// player: the first update schedules the black panel to close, marks tutorials 1 and 5
    /// complete and opens tutorial 10. Once tutorial 6 is complete, a SUP open leads to tutorial 8.
    /// </summary>
    void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
        if (_playerInfo == null) return;

        // isBlackClose makes sure the black panel close is scheduled only once, 0.05 s after the
        // first qualifying update.
        if (isSimpleTutorial || _playerInfo.Tutorial_1_IsCompleted)
        {
            if (isBlackClose == false)
            {
                isBlackClose = true;
                Main.Instance.Delay(0.05f, () =>
                {
                    BlackPanelMediator.Instance.Close(true);
                });
            }
        }


        if (isSimpleTutorial == false)
        {
            // In full mode tutorial 1 is shown as id 0. Its running flag keeps repeated updates
            // from reopening it.
            if (_playerInfo.Tutorial_1_IsCompleted == false && tutorial_1_running == false)
            {
                tutorial_1_running = true;
                OpenTutorial(0);
            }

            if (_playerInfo.Tutorial_6_IsCompleted && !_playerInfo.Tutorial_8_IsCompleted && !tutorial_8_running && isSupOpend)
            {
                tutorial_8_running = true;
                OpenTutorial(8);
            }
            if (_playerInfo.Tutorial_6_IsCompleted && !_playerInfo.Tutorial_9_IsCompleted && !tutorial_9_running && isSuccessEffortPanelOpen)
            {
                tutorial_9_running = true;
                OpenTutorial(9);
            }

            //指引金库升级
            if (_playerInfo.Tutorial_1_IsCompleted == true && _playerInfo.Tutorial_5_IsCompleted == false && tutorial_5_running == false)
            {
                tutorial_5_running = true;
                OpenTutorial(5);
            }

            //指引杰森（卡池）升级、卡池满级解锁
            if (_playerInfo.Tutorial_5_IsCompleted && _playerInfo.Tutorial_6_IsCompleted == false && tutorial_6_running == false && _playerInfo.CurrentShopDataDic[3].IsLock == false)
            {
                // Tutorial 6 opens only once shop 3 is unlocked. While shop 3 is still locked, the
                // else branch opens id -1 once, guarded by tutorial_wait_running, which is never
                // cleared in this class.
                OpenTutorial(6);
                tutorial_6_running = true;
            }else if (_playerInfo.Tutorial_5_IsCompleted && _playerInfo.Tutorial_6_IsCompleted == false && tutorial_6_running == false && _playerInfo.CurrentShopDataDic[3].IsLock == true && tutorial_wait_running == false)
            {
                tutorial_wait_running = true;
                OpenTutorial(-1);
            }



        }
        else //简易模式
        {
            // Simple mode writes these completion flags directly onto the shared PlayerInfo
            // object, which skips tutorials 1 and 5.
            _playerInfo.Tutorial_1_IsCompleted = true;
            _playerInfo.Tutorial_5_IsCompleted = true;

            //指引杰森（卡池）升级、卡池满级解锁
            if (_playerInfo.Tutorial_6_IsCompleted == false && tutorial_6_running == false)
            {
                OpenTutorial(10);
                tutorial_6_running = true;
            }

            if (_playerInfo.Tutorial_6_IsCompleted && !_playerInfo.Tutorial_8_IsCompleted && !tutorial_8_running && isSupOpend)
            {
                tutorial_8_running = true;
                OpenTutorial(8);
            }
            if (_playerInfo.Tutorial_6_IsCompleted && !_playerInfo.Tutorial_9_IsCompleted && !tutorial_9_running && isSuccessEffortPanelOpen)
            {
                tutorial_9_running = true;
                OpenTutorial(9);
            }
        }

        // Each running flag is cleared once its tutorial is seen as complete; from then on the
        // completed flags above keep it from reopening.
        if (_playerInfo.Tutorial_1_IsCompleted)
        {
            tutorial_1_running = false;
        }
        if (_playerInfo.Tutorial_4_IsCompleted)
        {
            tutorial_4_running = false;
        }
        if (_playerInfo.Tutorial_5_IsCompleted)
        {
            tutorial_5_running = false;
        }
        if (_playerInfo.Tutorial_6_IsCompleted)
        {
            tutorial_6_running = false;
        }
        if (_playerInfo.Tutorial_8_IsCompleted)
        {
            tutorial_8_running = false;
        }
        if (_playerInfo.Tutorial_9_IsCompleted)
        {
            tutorial_9_running = false;
        }
    }

    #region Private Fields

    private static TutorialPanelMediator _instance;
    private TutorialPanel _tutorialPanel; //tutorial界面
    private PlayerInfo _playerInfo;

    private bool tutorial_1_running = false;
    private bool tutorial_2_running = false;
    private bool tutorial_3_running = false;
    private bool tutorial_4_running = false;//Sia说话结束
    private bool tutorial_5_running = false;
    private bool tutorial_6_running = false;//Sia说话结束
    private bool tutorial_8_running = false;//Sia说话结束
    private bool tutorial_9_running = false;//Sia说话结束
    private bool tutorial_wait_running = false;//等待杰森（卡池）满级时的标志//这是为了重启后，杰森满级后杰森也没有满级时，会出现卡池卡屏的bug，增加一个标志此退出，避免会循环。处理方法是利用updataData（）不断冲卡池开始。但是解决这个问题的时候要申请杰森指引开始提示提醒而不满级的标志
    /// <summary>
    /// Set by supOpend; tutorial 8 opens only after this becomes true.
    /// </summary>
    private bool isSupOpend = false;
    /// <summary>
    /// Set when the achievement tip first shows; tutorial 9 opens only after this becomes true.
    /// </summary>
    private bool isSuccessEffortPanelOpen = false;

    /// <summary>
    /// Counter used by testForAn_1; the panel advances once it reaches 10.
    /// </summary>
    private int clickCount = 0;
    private Transform ranking25; //排行榜第25名位置gameobject
    private Transform rankingtop; //排行榜true的GameOb
    /// <summary>
    /// Guards the one-time close of the black panel in updataData.
    /// </summary>
    private bool isBlackClose = false;

    #endregion Private Fields
}
