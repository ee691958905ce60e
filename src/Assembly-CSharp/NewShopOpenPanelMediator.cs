/*
 * Shows a popup for a newly opened shop, using a singleton mediator that is created on first use
 * and driven by MainCommand messages. Init wires the message handlers. An unlock click records the
 * shop id and sends the open message, whose handler loads two texture bundles and then a spine
 * prefab before it fills in the panel. A PlayerInfo must have arrived through PlayerInfo_Update
 * before the popup opens, because Open reads shop names and gains from it. Closing hides the
 * backdrop, releases the ShopOpen textures and drops the cached panel, so the next open rebuilds
 * it.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;

public class NewShopOpenPanelMediator : BaseMediator
{
    /// <summary>
    /// Shared instance, created on the first read of Instance.
    /// </summary>
    private static NewShopOpenPanelMediator _instance;
    /// <summary>
    /// Cached panel component: null until Open takes it from CurrentUI, and set back to null by
    /// ClosedAction.
    /// </summary>
    NewShopOpenPanel _newShopOpenPanel;   
    PlayerInfo _playerInfo;

    /// <summary>
    /// Backdrop drawn behind the popup; it is obtained from BlackPanelMediator once and reused on
    /// later opens.
    /// </summary>
    GameObject blackPanel;
    /// <summary>
    /// Shop id from the last unlock click; Open advances it by one unless it is 10, so after an
    /// open it holds the next shop's id.
    /// </summary>
    int shopid;

    /// <summary>
    /// Description lines, read at index id - 1, where id is the unlocked shop's id; for id 3 the
    /// panel shows the entry at index 2.
    /// </summary>
    string[] Introduction = new string[] { "", "", "倡导低碳环保，本店不提供任何餐具！", "打球一分钟，找球两小时！", "尖端科学喂养，猪猪逆向生长！", "什么？你说看不清？看不清你还来！", "股票逆着买，首富也跳海！", "没有意义？那就对了！", "就这地方开动物园，有人来算我输！", "昨天盖在这里的房子怎么今天就沉了？" };
    public static NewShopOpenPanelMediator Instance
    {
        get
        {
            if (_instance == null)
                _instance = new NewShopOpenPanelMediator();
            return _instance;
        }
    }
    public override void Init()
    {

        base.Init();
        Init("NewShopOpenPanel", null, null);

        System.Action<object> playerInfo_Update_Action = new System.Action<object>(updataData);
        MainCommand.Register("PlayerInfo_Update", playerInfo_Update_Action);

        MainCommand.Register("NewShopOpenPanel_Open", () => { Open(); Debug.Log("新店开张界面打开"); });
        MainCommand.Register("NewShopOpenPanel_Close", () => { Close(true); Debug.Log("新店开张界面关闭"); });
        // Closes only when the sprites on both reward buttons are named 4字灰; otherwise this
        // message does nothing.
        MainCommand.Register("NewShopOpenPanel_Close_SecondVersion", () =>
        {
            if (_newShopOpenPanel.GetButton.image.sprite.name == "4字灰" && _newShopOpenPanel.GetAdsButton.image.sprite.name == "4字灰")
            {
                MainCommand.Send("NewShopOpenPanel_Close");
                Debug.Log("新店开所有宝箱领取完毕");
            }
        });

        System.Action<object> middlePanel_UnLockButton_Clicked_CanUnLock_Action = new System.Action<object>(middlePanel_UnLockButton_Clicked_CanUnLock);
        MainCommand.Register("MiddlePanel_UnLockButton_Clicked_CanUnLock", middlePanel_UnLockButton_Clicked_CanUnLock_Action);

        // Runs on close: passes the ShopOpen texture path and the panel and backdrop objects to
        // Clear, then nulls the cached panel so the next Open fetches the component again and
        // reassigns its sprites.
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
            Clear(new string[] { "Assets/Resources/Textures/ShopOpen" }, new GameObject[] { _newShopOpenPanel.gameObject,blackPanel.gameObject});
            _newShopOpenPanel = null;
        };
    }

    void middlePanel_UnLockButton_Clicked_CanUnLock(object id)
    {
        // Before tutorial 6 is completed, unlock clicks leave shopid unchanged and never open the
        // popup.
        if (!_playerInfo.Tutorial_6_IsCompleted) return;
        shopid = (int)id;
        // Id 10 is still stored in shopid but does not open the popup.
        if ((int)id == 10)
        {
            return;
        }
        MainCommand.Send("NewShopOpenPanel_Open");

    }

    public override void Open()
    {
        // Loads three assets in a chain: the shared texture bundle, then the ShopOpen bundle, then
        // the spine prefab. A callback that fires before its load is done only logs progress, and
        // a failed step logs an error and does not start the next one.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/度假村和新店开张通用", (__ar) =>
        {
            if (!__ar.isDone)
            {
                Debug.Log("正在加载 度假村和新店开张通用 url=" + __ar.URL);
            }

            if (__ar.isDone)
            {
                if (string.IsNullOrEmpty(__ar.Error))
                {
                    AssetManagement.LoadAssetAsync("Assets/Resources/Textures/ShopOpen", (ar) =>
                    {
                        if (!ar.isDone)
                        {
                            Debug.Log("正在加载 新店开张 url=" + ar.URL);
                        }

                        if (ar.isDone)
                        {
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                // The backdrop is moved last and then the popup after it, so the
                                // popup draws above the backdrop.
                                if (blackPanel == null) blackPanel = BlackPanelMediator.Instance.OpenNew();
                                blackPanel.SetActive(true);
                                base.Open();
                                blackPanel.transform.SetAsLastSibling();
                                CurrentUI.transform.SetAsLastSibling();

                                // Background sprites are assigned only when the panel is fetched
                                // fresh, which happens on the first open and after each close.
                                if (_newShopOpenPanel == null)
                                {
                                    _newShopOpenPanel = CurrentUI.GetComponent<NewShopOpenPanel>();
                                    _newShopOpenPanel.DiImage.sprite = ar.Get<Sprite>("新店开张底");
                                    _newShopOpenPanel.SpineDiImage.sprite = ar.Get<Sprite>("spine底");
                                }

                                string name = _playerInfo.CurrentShopDataDic[shopid].Name;
                                LargeValue coin = 0;
                                Sprite sprite = null;
                                // Worked example: unlocking shop 3 takes the name from entry 3,
                                // moves shopid to 4, sets coin to entry 4's DefaultGain divided by
                                // 10, and sets id back to 3.
                                if (shopid != 10)
                                    shopid++;
                                coin = _playerInfo.CurrentShopDataDic[shopid].DefaultGain / 10;
                                _newShopOpenPanel.UpdateData(name, coin, sprite);
                                int id = shopid - 1;
                                Debug.Log(id);

                                // Shops with an id below 6 show only GetButton2; from 6 upward,
                                // the normal and ad reward buttons are shown instead.
                                if (id < 6)
                                {
                                    _newShopOpenPanel.GetButton.gameObject.SetActive(false);
                                    _newShopOpenPanel.GetAdsButton.gameObject.SetActive(false);
                                    _newShopOpenPanel.GetButton2.gameObject.SetActive(true);
                                } else
                                {
                                    _newShopOpenPanel.GetButton.gameObject.SetActive(true);
                                    _newShopOpenPanel.GetAdsButton.gameObject.SetActive(true);
                                    _newShopOpenPanel.GetButton2.gameObject.SetActive(false);
                                }

                                _newShopOpenPanel.NewShopNameText.text = _playerInfo.CurrentShopDataDic[id].Name;

                                AssetManagement.LoadAssetAsync("Assets/ks/Resources/Prefabs/UI/SkeletonGraphic", (_ar) =>
                                {
                                    if (!_ar.isDone)
                                    {
                                        Debug.Log("正在加载 " + id + " url=" + _ar.URL);
                                    }

                                    if (_ar.isDone)
                                    {
                                        if (string.IsNullOrEmpty(_ar.Error))
                                        {
                                            
                                            // The prefab is looked up by the shop id as a string,
                                            // such as "3". Its child named GameObject is hidden,
                                            // and a copy at 0.9 scale is centred on the spine
                                            // background.
                                            GameObject go = _ar.Get<GameObject>("" + id);
                                            go.transform.Find("GameObject").gameObject.SetActive(false);

                                            GameObject skeletonGraphic = GameObject.Instantiate<GameObject>(go, _newShopOpenPanel.SpineDiImage.transform);
                                            skeletonGraphic.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f,0.9f);
                                            skeletonGraphic.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                                        }
                                        else
                                        {
                                            Debug.LogError("加载 " + shopid + " 失败：" + _ar.Error + " url: " + _ar.URL);
                                        }
                                    }
                                });
                                // Set right after the spine load starts, so the description can
                                // appear before the animation does.
                                _newShopOpenPanel.NewShopDescText.text = Introduction[id - 1];
                            }
                            else
                            {
                                Debug.LogError("加载 新店开张 失败：" + ar.Error + " url: " + ar.URL);
                            }
                        }
                    });
                }
                else
                {
                    Debug.LogError("加载 新店开张 失败：" + __ar.Error + " url: " + __ar.URL);
                }
            }
        });
        
    }

    /// <summary>
    /// Handler for PlayerInfo_Update; a payload that is not a PlayerInfo leaves _playerInfo null.
    /// </summary>
    void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
    }
}
