/*
 * Singleton mediator for a panel shown above a dimming overlay obtained from BlackPanelMediator.
 * Opening loads one texture bundle and moves the overlay and then the panel to the top. On first
 * bind it also loads a second bundle shared with the task panel to skin its buttons and icons. The
 * mediator reads TaskPanelMediator.isShowed in two places. It hides the task panel's overlay while
 * this panel opens. On close it keeps the shared bundle out of the release list while the task
 * panel is showing. PlayerInfo_Update sends a red point flag from BaijiaRoadPanelData and
 * refreshes the panel.
 */
using DG.Tweening;
using valsano.Core;
using System;
using UnityEngine;
using RenreVo.core.AssetManagement;


public class BaijiaRoadPanelMediator : BaseMediator
{
    static BaijiaRoadPanelMediator _instance;

    BaijiaRoadPanel _baijiaRoadPanel;

    PlayerInfo _playerInfo;

    /// <summary>
    /// Never assigned here. While it is null, updataData returns before sending the red point flag
    /// or refreshing.
    /// </summary>
    public BaijiaRoadPanelData BaijiaRoadPanelData;

    public static BaijiaRoadPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BaijiaRoadPanelMediator();       
            }
            return _instance;
        }
    }

    /// <summary>
    /// Created by BlackPanelMediator.OpenNew on the first successful open and reused while it stays
    /// non-null.
    /// </summary>
    public GameObject blackPanel;

    /// <summary>
    /// Set to true when Open starts, before the bundle finishes loading. Only the close action sets
    /// it back to false.
    /// </summary>
    public bool isShowed = false;
    public override void Init()
    {
        base.Init();

        Effect = DisplayEffect.None;
        Init("BaijiaRoadPanel");

        Action<object> updataDataHandle = updataData;
        MainCommand.Register("PlayerInfo_Update", updataDataHandle);



        MainCommand.Register("BaijiaRoadPanel_Open", () =>
        {
            
            Open();
            Debug.Log("败家之路界面打开");
        });

        MainCommand.Register("BaijiaRoadPanel_Close", () =>
        {
         
            Close();
            Debug.Log("败家之路界面关闭");
        });

        // Opening the task panel closes this one, so the two are not shown at the same time.
        MainCommand.Register("TaskPanel_Opened", () =>
        {
          
            Close();
            Debug.Log("败家之路界面关闭");
        });

        ClosedAction = ()=>
        {
            // Skips all cleanup, including resetting isShowed, when the panel was never bound,
            // e.g. when closed before the first load completed.
            if (_baijiaRoadPanel == null)
                return;                    
            blackPanel.SetActive(false);
            // While the task panel is showing, string.Empty takes the place of the shared bundle's
            // path in the list passed to Clear.
            Clear(new string[]
            {
                "Assets/Resources/Textures/败家之路",
                TaskPanelMediator.Instance.isShowed?string.Empty:"Assets/Resources/Textures/败家之路和每日任务通用"
            },
                new GameObject[]
                {
                    blackPanel.gameObject,
                    _baijiaRoadPanel.gameObject
                });
            isShowed = false;
        };
    }

    public override void Open()
    {
        //新的加载资源逻辑
        isShowed = true;
       AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家之路", delegate (AssetRequestAsync _ar)
        {
            // Only a completed, error-free callback does UI work. Progress calls just log.
            if (_ar.isDone)
            {
                if (string.IsNullOrEmpty(_ar.Error))
                {                    
                    if (CurrentUI == null)
                        CurrentUI = GameObject.Find("BaijiaRoadPanel");
                   
                    if (blackPanel == null)
                        blackPanel = BlackPanelMediator.Instance.OpenNew();                   
                    blackPanel.SetActive(true);
                    // Hides the task panel's overlay so only this panel's overlay is active
                    // beneath it.
                    if (TaskPanelMediator.Instance.isShowed)
                        TaskPanelMediator.Instance.blackPanel.SetActive(false);
                    base.Open();
                    // The overlay is moved to last sibling first and the panel after it, so the
                    // panel ends up above its own overlay.
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();

                    // Sprites are applied only on first bind. Later opens keep the ones already
                    // set.
                    if (_baijiaRoadPanel == null)
                    {
                        _baijiaRoadPanel = CurrentUI.GetComponent<BaijiaRoadPanel>();

                        _baijiaRoadPanel.ProgressImageParentRt.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("败家之路进度框");
                        _baijiaRoadPanel.ProgressImageRt.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = _ar.Get<Sprite>("败家之路进度条");
                        _baijiaRoadPanel.BaijiaTitleBGImage.sprite = _ar.Get<Sprite>("败家之路标题背景");

                        // This nested load is asynchronous, so the panel can be updated below
                        // before these sprites arrive.
                        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家之路和每日任务通用", delegate (AssetRequestAsync __ar) {
                            if (__ar.isDone)
                            {
                                if (string.IsNullOrEmpty(__ar.Error))
                                {
                                    _baijiaRoadPanel.TaskButton.image.sprite = __ar.Get<Sprite>("组 19");
                                    _baijiaRoadPanel.BaijiazhiluButton.image.sprite = __ar.Get<Sprite>("组 20");
                                    _baijiaRoadPanel.BaiJiaIco1Image.sprite = __ar.Get<Sprite>("打卡图标");
                                    _baijiaRoadPanel.BaiJiaIcoNameImage.sprite = __ar.Get<Sprite>("每日任务");
                                }
                                else
                                    Debug.LogError("加载每日任务和败家之路的依赖依赖失败！" + __ar.Error);
                            }
                            else
                            {
                                Debug.Log("正在加载每日任务和败家之路的依赖依赖...");
                            }
                        });

                    }
                    // Runs on every open, whether or not the shared bundle has finished loading.
                    _baijiaRoadPanel.UpdateData(_playerInfo, BaijiaRoadPanelData);
                }
                else
                {
                    Debug.LogError("败家之路依赖加载失败！");
                }
            }
            else
            {
                Debug.Log("正在加载败家之路依赖...");
            }
        });

    }





    void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;

        if (BaijiaRoadPanelData == null)
            return;

        // The flag is true only when progress equals exactly 1.0. For example, 0.99 sends false.
        MainCommand.Send("BaijiaRoad_SetRedPoint", BaijiaRoadPanelData.progress == 1.0d);


        if (_baijiaRoadPanel == null)
            return;

        _baijiaRoadPanel.UpdateData(_playerInfo, BaijiaRoadPanelData);

    }
}
