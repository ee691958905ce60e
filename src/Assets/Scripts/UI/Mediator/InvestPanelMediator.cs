/*
 * Runs one invest panel through a singleton that is created on first use and driven by string
 * messages on MainCommand. Init registers the message handlers, and Load fetches the item prefab
 * before it completes. Open loads the panel's texture folder before showing the UI and refreshing
 * it. updataData caches each player update, broadcasts whether any investment is affordable, and
 * refreshes the panel only while it is open. Closing clears the panel's textures and object, so
 * the next Open fetches the component again.
 */
using System;
using System.Collections.Generic;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;

public class InvestPanelMediator:BaseMediator
{
    /// <summary>
    /// Created on the first read of Instance; the getter has no locking.
    /// </summary>
    private static InvestPanelMediator _instance;

    private InvestPanel _investPanel;
    private PlayerInfo _playerInfo;

    GameObject blackPanel;
    GameObject prefab;

    public static InvestPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new InvestPanelMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Effect = DisplayEffect.None;
        Init("InvestPanel", null, null);

        // Each PlayerInfo_Update payload is cached and re-checked here, even while the panel is
        // closed.
        Action<object> action = updataData;
        MainCommand.Register("PlayerInfo_Update", action);

        MainCommand.Register("InvestPanel_Open", () =>
        {
            Open();
            Debug.Log("投资界面打开");
        });
        // These panel events send InvestPanel_Close instead of calling Close directly, so the null
        // guard in that handler applies to all of them.
        MainCommand.Register("JiaZuPanel_Opened", () =>
        {
            MainCommand.Send("InvestPanel_Close");
           
        });

        MainCommand.Register("DownBtnPanel_GoHomeButtonClicked", () =>
        {
            MainCommand.Send("InvestPanel_Close");
        });
        MainCommand.Register("GamePanel_Opened", () =>
        {
            MainCommand.Send("InvestPanel_Close");
        });
        MainCommand.Register("TargetPanel_Opened", () =>
        {
            MainCommand.Send("InvestPanel_Close");
        });
        MainCommand.Register("FengHuiPanel_Opened", () =>
        {
            MainCommand.Send("InvestPanel_Close");
        });
        MainCommand.Register("InvestPanel_Close", () =>
        {
            // Skips closing when the panel was never opened or has already been cleared.
            if (_investPanel == null)
            {
                return;
            }
            Close(true);
            Debug.Log("投资界面关闭");
        });

        // Runs after closing: it releases the texture folder and the panel object, then drops the
        // reference so the next Open fetches the component again.
        ClosedAction = delegate
        {
           Clear(new string[] { "Assets/Resources/Textures/投资" }, new GameObject[] { _investPanel.gameObject });
            _investPanel = null;
            
        };
    }

    public override void Load(Action completed)
    {
        base.Load(delegate
        {
           
            // completed is called on both success and error, so loading does not stall; on error,
            // prefab keeps its earlier value.
            AssetManagement.LoadAssetAsync("Assets/ks/Resources/Prefabs/UI", (ar)=>{

                if (!ar.isDone) {
                    Debug.Log ("正在加载 InvestItem url=" + ar.URL);
                }
                if (ar.isDone) {
                    if (string.IsNullOrEmpty (ar.Error)) {
                        prefab = ar.Get<GameObject> ("InvestItem");
                        completed ();
                    } else {
                        Debug.LogError ("加载 InvestItem 失败：" + ar.Error + " url: " + ar.URL);
                        completed();
                    }
                }
            });

        });
    }

    public override void Open()
    {
         AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar)=> {
                if (!ar.isDone) {
                    Debug.Log ("正在加载 InvestItem url=" + ar.URL);
                }
                if (ar.isDone) {
                    if (string.IsNullOrEmpty (ar.Error)) {
                       
                            base.Open();

                            // Moving the panel to the end of its parent makes it draw above
                            // sibling UI.
                            CurrentUI.transform.SetAsLastSibling();

                            // Only the first open after a clear fetches the component and starts
                            // the icon load; later opens reuse both.
                            if (_investPanel == null)
                            {
                                _investPanel = CurrentUI.GetComponent<InvestPanel>();

                            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", (_ar)=> {
                                if (_ar.isDone) {
                                    if (string.IsNullOrEmpty (_ar.Error)) {
                                        _investPanel.IcoImage.sprite = _ar.Get<Sprite> ("投资图标");     
                                        _investPanel.IcoNameImage.sprite = _ar.Get<Sprite> ("投资标题");     
                                    } else {
                                        Debug.LogError ("加载投资资源失败：" + _ar.Error);
                                    }
                                }
                            });

                            }
                            // Refreshes with the most recently cached player data.
                            updataData(_playerInfo);
                    } else {
                        Debug.LogError ("加载 InvestItem 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
         });

    }

    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;

        // Set at the first investment that is not yet made, whose shop is unlocked, and which both
        // money values cover. For example, CoinLargeValue 500 with burned money 600 and BaiJia
        // money 400 does not qualify.
        bool lockerInProgress = false;
        foreach (KeyValuePair<string, InverstData> keyValue in _playerInfo.InverstDataDic)
        {
            var Inverst = keyValue.Value;
            if (Inverst.IsInversted)
            {
                continue;
            }
            
            // Only shops with an ID below 11 are looked up in the lock table; higher IDs skip the
            // lock check.
            if (keyValue.Value.ShopID < 11)
            {
                if (_playerInfo.CurrentShopDataDic[keyValue.Value.ShopID].IsLock)
                {
                    continue;
                }
            }
            if (_playerInfo.CurrentBurnedMoney >= Inverst.CoinLargeValue && _playerInfo.BaiJiaMoney >= Inverst.CoinLargeValue)
            {
                lockerInProgress = true;
                break;
            }
        }

        MainCommand.Send("DownBtnPanel_CanInverst", lockerInProgress);

        // The hint above is sent even while the panel is closed; only the panel refresh needs it
        // to be open.
        if (_investPanel == null)
        {
            return;
        }

        // Passes the prefab from Load so the panel can build its item rows.
        _investPanel.perfab = prefab;

        _investPanel.UpdateData(_playerInfo);
    }
}
