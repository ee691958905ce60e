/*
 * Singleton mediator, created with new on first access, that opens and closes ExpandPanel on
 * MainCommand messages and forwards PlayerInfo updates to it. Open loads assets in two steps: the
 * shared buy and cannot-buy sprites from the main-screen textures while BuySprite is still null,
 * then the panel's own textures. After that it opens the UI, fills in images and help text the
 * first time it binds the panel, and pushes the latest PlayerInfo. The PlayerInfo_Update handler
 * caches the info even while the panel is closed, so Open can apply it later. Closing clears the
 * panel's textures and object and drops the component reference, so the next Open binds again.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;

public class ExpandPanelMediator : BaseMediator
{
    /// <summary>
    /// Created by Instance with new, not looked up in the scene.
    /// </summary>
    private static ExpandPanelMediator _instance;

    /// <summary>
    /// Null until the first successful Open and again after close; updataData does not forward
    /// while it is null.
    /// </summary>
    private ExpandPanel _expandPanel;
    
    private PlayerInfo _playerInfo;

    /// <summary>
    /// Public so ExpandPanel.init can copy them; a null BuySprite is what makes Open load both.
    /// </summary>
    public Sprite BuySprite;       
    public Sprite CanotBuySprite;

    public static ExpandPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ExpandPanelMediator();
            }
            return _instance;
        }
    }


    public override void Init()
    {
        base.Init();
        Init("ExpandPanel");
        Effect = DisplayEffect.ExpandHorizontally;
        // Assigned to a typed delegate so Register gets the handler that receives the message
        // argument.
        System.Action<object> updataDataAction = updataData;
        MainCommand.Register("PlayerInfo_Update",updataDataAction);
        MainCommand.Register("MiddleTopLine_ExtensionButton_Clicked", () =>
        {
            Open();
            Debug.Log("扩张界面打开");
        });
        MainCommand.Register("ExpandPanel_Close",()=>
        {
            Close(true);
            Debug.Log("扩张村界面关闭");
        });
        // Runs after the panel closes: passes the panel's texture path and its object to Clear,
        // then nulls the reference so Open repeats the first-time setup.
        ClosedAction = () =>
        {
            Clear(new string[] { "Assets/Resources/Textures/扩张" }, new GameObject[]{_expandPanel.gameObject});
            _expandPanel = null;
        };
    }

    public override void Open()
    {
        System.Action action = ()=>
        {
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/扩张", (ar) =>
            {   
                if (!ar.isDone)
                {
                    Debug.Log($"正在加载 扩张 url={ar.URL}");
                }

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        // Looked up by name only when CurrentUI has not been set yet.
                        if (CurrentUI == null)
                        {
                            CurrentUI = GameObject.Find("ExpandPanel");
                        }

                        base.Open();
                        if (_expandPanel == null)
                        {
                            _expandPanel = CurrentUI.GetComponent<ExpandPanel>();
                            // Under child 0, the second child gets the icon and the third gets the
                            // title.
                            _expandPanel.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("扩张图标");
                            _expandPanel.transform.GetChild(0).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("扩张标题");
                            _expandPanel.HelpText.text = string.Format($"当前效果：全公司收益永久 × {_playerInfo.CurrentShopDataDic[1].ExpandBuffer.ToViewString()}");
                            _playerInfo.ExpandPanel_HelpString =
                                string.Format($"当前效果：全公司收益永久 × {_playerInfo.CurrentShopDataDic[1].ExpandBuffer.ToViewString()}");
                            Sprite sprite_1 = ar.Get<Sprite>("扩张获得收益");
                            Sprite sprite_2 = ar.Get<Sprite>("扩张永久收益");
                            // Children of transform child 1 are the tier rows in order: odd
                            // positions 1, 3 and 5 get the timed-reward background, and even
                            // positions 2, 4 and 6 get the permanent one. Position 4 gets 扩张永久收益2
                            // (4 / 2), and position 3 gets 扩张获取收益2 ((3 + 1) / 2).
                            for (int i = 0;i < _expandPanel.transform.GetChild(1).childCount;i++)
                            {
                                var childTransform = _expandPanel.transform.GetChild(1).GetChild(i);
                                var index = i + 1;
                                if (index%2 == 0)
                                {
                                    childTransform.GetComponent<Image>().sprite = sprite_2;
                                    childTransform.GetChild(2).GetComponent<Image>().sprite =
                                        ar.Get<Sprite>("扩张永久收益" + index / 2);
                                }
                                else
                                {
                                    childTransform.GetComponent<Image>().sprite = sprite_1;
                                    childTransform.GetChild(2).GetComponent<Image>().sprite =
                                        ar.Get<Sprite>("扩张获取收益" + ((index + 1) / 2));
                                }
                                
                            }
                        }
                        // Applies the cached PlayerInfo so the card count and button sprites match
                        // before the first update message.
                        updataData(_playerInfo);
                    }
                    else
                    {
                        Debug.LogError("加载 扩张 失败：" + ar.Error + $" url: {ar.URL}");
                    }
                }
            });
        };
        // The shared button sprites are loaded only once; later opens go straight to the panel
        // load.
        if (BuySprite == null)
        {
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/主界面", (ar) =>
            {   
                if (!ar.isDone)
                {
                    Debug.Log($"正在加载 扩张 url={ar.URL}");
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        CanotBuySprite = ar.Get<Sprite>("项目解锁按钮灰");
                        
                        BuySprite = ar.Get<Sprite>("项目解锁按钮亮");
                        // The panel load starts only after the sprites load without error; if that
                        // load fails, the panel does not open.
                        action.Invoke();
                    }
                    else
                    {
                        Debug.LogError("加载 扩张 失败：" + ar.Error + $" url: {ar.URL}");
                    }
                }
                return;
            });
        }
        else
        {
            action.Invoke();
        }
        
    }

    /// <summary>
    /// Always caches the argument, which becomes null through as if it is not a PlayerInfo, and
    /// forwards it only while a panel is bound.
    /// </summary>
    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;    
        if (_expandPanel == null)
        {
            return;
        }
        _expandPanel.UpdateData(_playerInfo);
    }
}
