/*
 * Runs the target panel. It opens and closes the panel in response to commands, loads its sprites
 * from asset bundles, and compares shop levels with the configured target lists. Each target that
 * is reached is sent as a TargetBuffer through TargetPanel_Target_Completed. PlayerInfo_Update
 * caches the player data that both the panel refresh and the checks read, so that data must arrive
 * before any check runs. Upgrades and unlocks queue the checks for the next frame, and the
 * all-shop check only compares levels once every shop is unlocked.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using valsano;
using valsano.Core;
using RenreVo.core.AssetManagement;

public class TargetPanelMediator : BaseMediator
{
    static TargetPanelMediator _instance;
    public static TargetPanelMediator Instance
    {
        get
        {
            if (_instance == null) {
                _instance = new TargetPanelMediator();
            }
            return _instance;
        }
    }

    //View
    TargetPanel _targetPanel;
    //Mode
    PlayerInfo _playerInfo;
    GameObject blackPanel;

    /// <summary>
    /// Holds the target lists that the checks walk through, and a matched entry is flagged isGet
    /// here, so the flag lives in this shared instance.
    /// </summary>
    public TargetDataManager _targetDataManager = new TargetDataManager();

    public bool IsShowed;

    //店铺是否全部解锁标记
    bool isAllShopOpend ;
    //全体店铺目标
    int allTargetLevel;

    public override void Init()
    {
        base.Init();
        Effect = DisplayEffect.None;
        Instance.Init("TargetPanel",null,null);
        MainCommand.Register("TargetPanel_Open",()=>{
            Open();
            Debug.Log("目标界面打开");
        });
        // This handler and the next ones forward to TargetPanel_Close, so opening those other
        // screens or pressing those buttons closes this panel.
        MainCommand.Register("InvestPanel_Opened",()=>{
            MainCommand.Send("TargetPanel_Close");
        });
        MainCommand.Register("DownBtnPanel_GoToJiaZuButtonClicked",()=>{
            MainCommand.Send("TargetPanel_Close");
        });
        MainCommand.Register("DownBtnPanel_GoHomeButtonClicked",()=>{
            MainCommand.Send("TargetPanel_Close");
        });
        MainCommand.Register("GamePanel_Opened",()=>{
            MainCommand.Send("TargetPanel_Close");
        });
        MainCommand.Register("FengHuiPanel_Opened",()=>{
            MainCommand.Send("TargetPanel_Close");
        });
        MainCommand.Register("TargetPanel_Close",()=>{
            if(_targetPanel == null){return;}
            Close(true);
            Debug.Log("目标界面关闭");
        });
        MainCommand.Register("PlayerInfo_Update",updataData);
        MainCommand.Register("MiddlePanel_ShopUpgrade",playerShopUpgrade);
        MainCommand.Register("MiddlePanel_UnLockButton_Clicked_CanUnLock",shopUnlock);
        // Runs after a close: it clears the bundle and destroys the panel object, and nulling
        // _targetPanel makes the next Open rebuild the reference and its sprites.
        ClosedAction = () =>
        {
            Clear(new string[]{"Assets/Resources/Textures/目标"},new GameObject[]{_targetPanel.gameObject});
            _targetPanel = null;
            IsShowed = false;
        };
    }

    public override void Open()
    {
        // Everything below runs inside the load callback, so the panel only opens once the bundle
        // has loaded without error, and a failed load leaves IsShowed as it was.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/目标", ar =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 新店开张 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    IsShowed = true;
                    base.Open();
                    CurrentUI.transform.SetAsLastSibling();
                    // Sprite setup only runs when the reference is missing, which is the first
                    // open or the first open after ClosedAction cleared it.
                    if (_targetPanel == null)
                    {
                        _targetPanel = CurrentUI.GetComponent<TargetPanel>();

                        // This load is separate, so the icon and title sprites may be set after
                        // the panel appears, and they stay unchanged if the load fails.
                        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", _ar =>
                        {
                            if (_ar.isDone)
                            {
                                if (string.IsNullOrEmpty(_ar.Error))
                                {
                                    _targetPanel.IcoImage.sprite =_ar.Get<Sprite>("投资图标") ;
                                    _targetPanel.IcoNameImage.sprite =_ar.Get<Sprite>("投资标题") ;
                                }
                                else
                                {
                                    Debug.LogError("加载投资资源失败：" + _ar.Error);
                                }
                            }
                        });
                        _targetPanel.TargetProjectBGSprite = ar.Get<Sprite>("wei3");
                        _targetPanel.AllTargetProjectBGSprite = ar.Get<Sprite>("wei1");
                        _targetPanel.TargetSelectedSprite = ar.Get<Sprite>("wei4");
                        _targetPanel.AllTargetSelectedSprite = ar.Get<Sprite>("wei2");
                        Sprite tipSprite = ar.Get<Sprite>("wei5"); 
                        Sprite tipBGSprite = ar.Get<Sprite>("wei6");
                        // Every child of TargetPanelTransform needs an Image, and so does its
                        // first child, and all of them get the same two sprites.
                        for (int i = 0; i < _targetPanel.TargetPanelTransform.childCount; i++)
                        {
							Transform _childTrans = _targetPanel.TargetPanelTransform.GetChild(i);
                            _childTrans.GetComponent<Image>().sprite = tipSprite; 
                            _childTrans.GetChild(0).GetComponent<Image>().sprite = tipBGSprite;
                        }
                    }
                    // The check is queued while updataData runs now, so the panel shows
                    // allTargetLevel from the previous check until the next update.
                    Main.Instance.NextFrameRunAction(allTargetCheck);
                    updataData(_playerInfo);
                }
                else
                {
                    Debug.LogError("加载 新店开张 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }
    /// <summary>
    /// Caches the data even while the panel is closed, so that Open and the checks can use it, but
    /// it only refreshes the panel while the panel exists.
    /// </summary>
    void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
        if(_targetPanel == null){return;}
        _targetPanel.AllTargetLevel = allTargetLevel;
        _targetPanel.UpdataData(_playerInfo,_targetDataManager);
    }
    /// <summary>
    /// Both checks are queued with NextFrameRunAction instead of running inside the command, so
    /// they read the shop data as it is on the following frame.
    /// </summary>
    private void playerShopUpgrade(object data)
    {
        //检查全店目标是否达成
        Main.Instance.NextFrameRunAction(allTargetCheck);
        ShopData _data = data as ShopData;
        Main.Instance.NextFrameRunAction(()=>{
            //检查店铺目标是否达成
            shopTargetTartgetCheck(_data);  
        });
    }
    void shopUnlock(object id)
    {
        Main.Instance.NextFrameRunAction(allTargetCheck);
    }

    //全部店铺目标检查
    void allTargetCheck()
    {
        // The flag latches: once every shop has been seen unlocked, the dictionary is not scanned
        // for locks again.
        if(!isAllShopOpend)
        {
            bool shopAllOpen = true;
            foreach (var item in _playerInfo.CurrentShopDataDic)
            {
                if(item.Value.IsLock)
                {
                    shopAllOpen = false;
                }
            }
            isAllShopOpend = shopAllOpen;
        }
        
        if(isAllShopOpend)
        {
            //小于该等级的autoList都装变达成
            int _level = -1;
            //寻找最低等级
            foreach (var item in _playerInfo.CurrentShopDataDic)
            {
                // -1 means no level has been taken yet, so the first shop sets the starting
                // minimum. For example, levels 12, 5 and 30 give allTargetLevel 5, and with no
                // shops the value stays -1.
                if(_level == -1)
                {
                    _level = item.Value.Level;
                }
                else
                {
                    if(item.Value.Level < _level)
                    {
                        _level = item.Value.Level;
                    }
                }
            }
            allTargetLevel = _level;

            List<Target_Shop_Data> _autoList = _targetDataManager.Target_AllShopID_DataList;
            for (int i = 0; i < _autoList.Count; i++)
            {
                // Fires each entry above the level already held in the player's TargetBuffer, up
                // to the lowest shop level. For example, a buffer level of 10, a lowest level of
                // 25 and entries 10, 25 and 50 fire only entry 25. ShopID 11 marks these all-shop
                // buffers.
                if(_autoList[i].Level > _playerInfo.TargetBuffer.Level && _autoList[i].Level <=allTargetLevel)
                {
                    TargetBuffer _buffer = new TargetBuffer();
                    _buffer.ShopID = 11;
                    _buffer.Level = _autoList[i].Level;
                    _buffer.Speed = _autoList[i].value1;
                    _buffer.Profit = _autoList[i].value2;
                    _autoList[i].isGet = true;
                    MainCommand.Send("TargetPanel_Target_Completed",_buffer);
                    Debug.Log("所有项目检测到达成目标: " + _buffer.Level );
                }

            }
        }
    }

    //个体店铺目标检查
    private void shopTargetTartgetCheck(ShopData _data)
    {
        // Picks the list by shop ID: IDs 1 and 2 each have their own list, IDs 3 to 8 share one,
        // and every other ID falls through to the list for 9 and 10.
        int _level = _data.Level;
        string _name = _data.Name;
        List<Target_Shop_Data> _autoList = null;
        if(_data.ID == 1)
        {
            _autoList = _targetDataManager.Target_ShopID1_DataList;
        }
        else if(_data.ID == 2)
        {
            _autoList = _targetDataManager.Target_ShopID2_DataList;
        }
        else if(_data.ID >= 3 && _data.ID <= 8)
        {
            _autoList = _targetDataManager.Target_ShopID_3_to_8_DataList;
        }
        else
        {
            _autoList = _targetDataManager.Target_ShopID_9_10_DataList;
        }
        List<int> ids = new List<int>();
        for (int i = 0; i < _autoList.Count; i++)
        {
            // Uses the same window as the all-shop check, but measured against this shop's own
            // TargetBuffer level and its current level.
            if(_autoList[i].Level > _data.TargetBuffer.Level)
            {
                if(_autoList[i].Level <= _level)
                {
                    TargetBuffer _buffer = new TargetBuffer();
                    _buffer.ShopID = _data.ID;
                    _buffer.Level = _autoList[i].Level;
                    _buffer.Speed = _autoList[i].value1;
                    _buffer.Profit = _autoList[i].value2;
                    _autoList[i].isGet = true;
                    MainCommand.Send("TargetPanel_Target_Completed",_buffer);
                    Debug.Log("店铺：" + _data.Name + " 检测到达成目标: " + _buffer.Level );
                }
            }
            else
            {
                //已完成目标
            }
        }
    }
}
